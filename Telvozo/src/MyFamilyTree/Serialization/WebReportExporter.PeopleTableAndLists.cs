/*
 * Builds the people sections of a web report from the People collection of the FamilyTreeData
 * returned by CloneDistributedCreator. CalcHelper makes a table element: a header row, then one
 * row per person in a chosen sort order. The other five methods each filter or project People
 * through delegates cached on PageEvent. Each then passes the resulting sequence, a target element
 * and a caption to CheckHelper. Every delegate is cached in a static field on first use and reused
 * on later calls.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace MyFamilyTree.Serialization
{
	internal partial class WebReportExporter
	{
		/// <summary>
		/// When SortDistributedWatcher returns true and there are no people, this returns null
		/// before any element is built. Otherwise it returns peopleElement after every person has
		/// been appended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement CalcHelper()
		{
			// checks stays null unless the guarded branch runs. The same array is passed with
			// every row so that the cells line up with the header columns.
			bool[] checks = null;
			string[] texts;
			XElement peopleElement = null;
			Func<Person, object> sortKey;
			IEnumerator<Person> enumerator;
			SpouseRelationship spouseRelationship = null;
			VisitDistributedWatcher();
			if (SortDistributedWatcher())
			{
				if (!((FamilyTreeData)CloneDistributedCreator()).People.Any())
					return null;
				// There are eight flags, matched by position with the eight captions below and the
				// eight cells in each row. The second flag is fixed to true, so that column is
				// always on. The other seven are read from the object returned by
				// SelectDistributedWatcher.
				checks = new[] { EnableDistributedConnection(SelectDistributedWatcher()), true,
				RestartDistributedConnection(SelectDistributedWatcher()), AwakeDistributedConnection(SelectDistributedWatcher()),
				MoveDistributedConnection(SelectDistributedWatcher()), ListDistributedConnection(SelectDistributedWatcher()),
				DestroyDistributedConnection(SelectDistributedWatcher()), PopDistributedConnection(SelectDistributedWatcher())};
				texts = new[] { (string)WriteDistributedCreator(), (string)AssetDistributedCreator(), (string)RateDistributedCreator(),
				(string)InstantiateDistributedCreator(), (string)ForgotDistributedCreator(), (string)CalculateDistributedCreator(),
				(string)ExcludeDistributedConnection(), (string)CustomizeDistributedConnection()};
				// The header row goes in first, so the data rows added in the loop follow it in
				// sort order.
				peopleElement = PushHelper(RunDistributedWatcher(169200), "", false, new ListenerPrototypeFilter[0]);
				InitDistributedVal(peopleElement, ListHelper(texts, checks));
				// Each case assigns its key delegate to a static field the first time and reuses
				// it after that. Any value not listed falls to the default key.
				switch (ViewDistributedConnection(SelectDistributedWatcher()))
				{
					case PeopleListColumnSort.FirstName:
						{
							sortKey = WebReportExporter.PageEvent._ValueClient ?? (WebReportExporter.PageEvent._ValueClient = WebReportExporter.PageEvent.m_AttrEvent.RegisterRole);
							break;
						}
					case PeopleListColumnSort.LastName:
						{
							sortKey = WebReportExporter.PageEvent.m_DicClient ?? (WebReportExporter.PageEvent.m_DicClient = WebReportExporter.PageEvent.m_AttrEvent.PublishRole);
							break;
						}
					case PeopleListColumnSort.DisplayName:
						{
							sortKey = WebReportExporter.PageEvent._ListenerClient;
							if (sortKey == null)
							{
								// Only this case calls VisitDistributedWatcher again before it
								// caches its delegate.
								VisitDistributedWatcher();
								sortKey = WebReportExporter.PageEvent._ListenerClient = WebReportExporter.PageEvent.m_AttrEvent.ExcludeRole;
							}
							break;
						}
					case PeopleListColumnSort.BirthDate:
						{
							sortKey = WebReportExporter.PageEvent._CustomerClient ?? (WebReportExporter.PageEvent._CustomerClient = WebReportExporter.PageEvent.m_AttrEvent.SearchRole);
							break;
						}
					case PeopleListColumnSort.BirthPlace:
						{
							sortKey = WebReportExporter.PageEvent._RulesClient ?? (WebReportExporter.PageEvent._RulesClient = WebReportExporter.PageEvent.m_AttrEvent.ManageRole);
							break;
						}
					case PeopleListColumnSort.DeathDate:
						{
							sortKey = WebReportExporter.PageEvent._InterceptorClient ?? (WebReportExporter.PageEvent._InterceptorClient = WebReportExporter.PageEvent.m_AttrEvent.SortRole);
							break;
						}
					case PeopleListColumnSort.DeathPlace:
						{
							sortKey = WebReportExporter.PageEvent.m_SetterClient ?? (WebReportExporter.PageEvent.m_SetterClient = WebReportExporter.PageEvent.m_AttrEvent.GetRole);
							break;
						}
					default:
						{
							sortKey = WebReportExporter.PageEvent._ComparatorClient ?? (WebReportExporter.PageEvent._ComparatorClient = WebReportExporter.PageEvent.m_AttrEvent.CustomizeRole);
							break;
						}
				}
			}
			else
			{
				// This branch always reassigns the field that the BirthDate case uses, replacing
				// any cached delegate with the same SearchRole key.
				sortKey = WebReportExporter.PageEvent._CustomerClient = WebReportExporter.PageEvent.m_AttrEvent.SearchRole;
			}
			IEnumerable<Person> people;
			// InitDistributedConnection picks the sort direction. OrderBy and OrderByDescending
			// are both stable sorts, so people with equal keys keep their order from People.
			if (InitDistributedConnection(SelectDistributedWatcher()))
				people = ((FamilyTreeData)CloneDistributedCreator()).People.OrderByDescending(sortKey);
			else
				people = ((FamilyTreeData)CloneDistributedCreator()).People.OrderBy(sortKey);
			// The enumerator is driven by hand, and the finally block hands it to
			// InterruptDistributedVal even when building a row throws.
			enumerator = people.GetEnumerator();
			try
			{
				while (EnableDistributedCreator(enumerator))
				{
					Person person = enumerator.Current;
					// spouseRelationship is declared outside the loop. When
					// VisitDistributedWatcher returns true it is not reassigned, so the value from
					// the previous person is used.
					if (!VisitDistributedWatcher())
					{
						// Takes the first relationship in VerifyRole key order, or null when the
						// person has none.
						spouseRelationship = person.SpouseRelationships
							.OrderBy(WebReportExporter.PageEvent._PrinterClient ?? (WebReportExporter.PageEvent._PrinterClient = WebReportExporter.PageEvent.m_AttrEvent.VerifyRole))
							.FirstOrDefault();
					}
					// Each row has eight cells. Cells three to eight fall back to an empty string
					// when their visibility check fails or their value is null. The third and
					// fifth cells are the TextSummary of dates gated by IsBirthInformationVisible
					// and IsDeathInformationVisible. The fourth and sixth are gated by
					// QueryDistributedVal. The last two take the FactDate and PlaceDetails of the
					// PrimaryMarriage, and are empty when spouseRelationship or its
					// PrimaryMarriage is null.
					InitDistributedVal(peopleElement,
						TestHelper(new object[] { UpdateHelper(person, (string)RunDistributedWatcher(169222)),
						IncludeHelper(person, false, false),
						(!MyFamilyTree.Licensing.PrivacyVisibility.IsBirthInformationVisible(person, false)) ? System.String.Empty : ((CustomDate)InitDistributedCreator(person))?.TextSummary ?? string.Empty
						,
						(!QueryDistributedVal(person, InvokeDistributedVal(person))) ? System.String.Empty : SortDistributedVal(FlushDistributedVal(InvokeDistributedVal(person))) ?? string.Empty
						,
						(!MyFamilyTree.Licensing.PrivacyVisibility.IsDeathInformationVisible(person, false)) ? System.String.Empty : ((CustomDate)FindDistributedCreator(person))?.TextSummary ?? string.Empty
						,
						(!QueryDistributedVal(person, RegisterDistributedVal(person))) ? System.String.Empty : SortDistributedVal(FlushDistributedVal(RegisterDistributedVal(person))) ?? string.Empty
						,
						(!(ReflectDistributedVal(spouseRelationship)) || (!QueryDistributedVal(person, spouseRelationship == null ? null : spouseRelationship.PrimaryMarriage))) ? System.String.Empty : (spouseRelationship == null ? null : spouseRelationship.PrimaryMarriage == null ? null : DisableDistributedVal(spouseRelationship.PrimaryMarriage.FactDate)) ?? string.Empty
						,
						(!(ReflectDistributedVal(spouseRelationship)) || (!QueryDistributedVal(person, spouseRelationship == null ? null : spouseRelationship.PrimaryMarriage))) ? System.String.Empty : (spouseRelationship == null ? null : spouseRelationship.PrimaryMarriage == null ? null : SortDistributedVal(spouseRelationship.PrimaryMarriage.PlaceDetails)) ?? string.Empty
						}, checks, null, false));
				}
			} finally
			{
				// The null check guards the call, even though the enumerator is always assigned
				// before the try block.
				if (null != enumerator) InterruptDistributedVal(enumerator);
			}
			return peopleElement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareHelper(XElement first)
		{
			// The Select, Where, Select chain is deferred, so it runs only when CheckHelper
			// enumerates items. All five list methods pass true as the final argument.
			var items = ((FamilyTreeData)CloneDistributedCreator()).People.Select(WebReportExporter.PageEvent._RegCreator ?? (WebReportExporter.PageEvent._RegCreator = WebReportExporter.PageEvent.m_AttrEvent.PopException)).Where(WebReportExporter.PageEvent._ReaderCreator ?? (WebReportExporter.PageEvent._ReaderCreator = WebReportExporter.PageEvent.m_AttrEvent.CalcException)).Select(WebReportExporter.PageEvent.m_MerchantCreator ?? (WebReportExporter.PageEvent.m_MerchantCreator = WebReportExporter.PageEvent.m_AttrEvent.ResolveException));
			CheckHelper(ManageDistributedReader(SelectDistributedWatcher()), first, items, (string)RemoveDistributedReader(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DefineHelper(XElement value)
		{
			// This has the same shape as PrepareHelper, but uses its own three cached delegates
			// and its own setting and caption.
			var items = ((FamilyTreeData)CloneDistributedCreator()).People.Select(WebReportExporter.PageEvent._SingletonCreator ?? (WebReportExporter.PageEvent._SingletonCreator = WebReportExporter.PageEvent.m_AttrEvent.ConnectException)).Where(WebReportExporter.PageEvent.ruleCreator ?? (WebReportExporter.PageEvent.ruleCreator = WebReportExporter.PageEvent.m_AttrEvent.RestartException)).Select(WebReportExporter.PageEvent.m_IndexerCreator ?? (WebReportExporter.PageEvent.m_IndexerCreator = WebReportExporter.PageEvent.m_AttrEvent.AddException));
			CheckHelper(VerifyDistributedReader(SelectDistributedWatcher()), value, items, (string)LoginDistributedReader(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterHelper(XElement spec)
		{
			// SelectMany flattens a collection from each person, combining each element with its
			// person through the result selector. Each pair then goes through DestroyHelper, a
			// filter and a projection. Distinct drops repeated values using default equality, so
			// each entry appears once even when several people share it.
			var items = ((FamilyTreeData)CloneDistributedCreator()).People.SelectMany(WebReportExporter.PageEvent.m_ReponseCreator ?? (WebReportExporter.PageEvent.m_ReponseCreator = WebReportExporter.PageEvent.m_AttrEvent.PrintException), WebReportExporter.PageEvent.m_ParserCreator ?? (WebReportExporter.PageEvent.m_ParserCreator = WebReportExporter.PageEvent.m_AttrEvent.NewException)).Select(DestroyHelper).Where(WebReportExporter.PageEvent.mapperCreator ?? (WebReportExporter.PageEvent.mapperCreator = WebReportExporter.PageEvent.m_AttrEvent.MoveException)).Select(WebReportExporter.PageEvent.tagCreator ?? (WebReportExporter.PageEvent.tagCreator = WebReportExporter.PageEvent.m_AttrEvent.PrepareException)).Distinct();
			CheckHelper(WriteDistributedReader(SelectDistributedWatcher()), spec, items, (string)CheckDistributedReader(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PublishHelper(XElement spec)
		{
			// Filters only, so the Person objects themselves go to CheckHelper.
			var items = ((FamilyTreeData)CloneDistributedCreator()).People
						.Where(WebReportExporter.PageEvent.contextCreator ?? (WebReportExporter.PageEvent.contextCreator = WebReportExporter.PageEvent.m_AttrEvent.DefineException));
			CheckHelper(RateDistributedReader(SelectDistributedWatcher()), spec, items, (string)InstantiateDistributedReader(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExcludeHelper(XElement last)
		{
			// This works like PublishHelper, with a different cached filter, setting and caption.
			var items = ((FamilyTreeData)CloneDistributedCreator()).People
						.Where(WebReportExporter.PageEvent._ContainerCreator ?? (WebReportExporter.PageEvent._ContainerCreator = WebReportExporter.PageEvent.m_AttrEvent.RegisterException));
			CheckHelper(ForgotDistributedReader(SelectDistributedWatcher()), last, items, (string)CalculateDistributedReader(), true);
		}
	}
}
