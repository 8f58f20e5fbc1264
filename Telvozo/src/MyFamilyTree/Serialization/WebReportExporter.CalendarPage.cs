/*
 * Builds an XML calendar page: a root element holding one block per month of a year, each with a
 * heading, an optional title and a month table. ForgotAttribute collects calendar items from
 * people and families into a shared DefinitionPool, then turns each month's first day into content
 * that is appended to the root in a fixed order. CloneAttribute lays out one month as a grid:
 * leading cells, one cell per day, trailing cells, a header row of column labels, and body rows
 * cut into batches of poolPool cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Watchers;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Serialization
{
	internal partial class WebReportExporter
	{
		/// <summary>
		/// Returns the root element holding every month of the year derived from the start date,
		/// with calendar items included only when the person or family switches allow it and
		/// skipItems is false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		XElement ForgotAttribute()
		{
			// compareEvent is shared by every lambda below; m_PolicyPool collects the items and
			// m_DecoratorPool holds the fixed date of the year's first month.
			var compareEvent = new DefinitionPool();
			compareEvent.producerPool = this;
			compareEvent.m_PolicyPool = new List<CalendarItem>();

			bool skipItems = RestartDistributedVal(SelectDistributedWatcher());
			var message = (CalendarConverterBase)PrepareDistributedIdentifier(
				IncludeDistributedCreator(exporterConnection));
			// Only the year of this start date is used below, through FirstDaysOfMonths.
			Date start = message.IncludeGenericPublisher(
				(double)ChangeDistributedIdentifier(SelectDistributedWatcher()),
				1d, 1d, DefineDistributedIdentifier(message), false, false);
			List<Date> days = CalendarDateHelpers.FirstDaysOfMonths(
				IncludeDistributedCreator(exporterConnection), (int)start.Year).ToList();
			compareEvent.m_DecoratorPool = CalendarDateHelpers.GetFixedDate(
				IncludeDistributedCreator(exporterConnection), days.First());

			// Person items are read, mapped and filtered through compareEvent.IncludeTask before
			// being added; if skipItems is true or the switch is off, nothing is added.
			if (DeleteDistributedIdentifier(SelectDistributedWatcher()) && !skipItems)
			{
				var personItems = ((FamilyTreeData)CloneDistributedCreator()).People
					.Where(PageEvent.m_AttrEvent.FillDescriptor)
					.Select(PageEvent.m_AttrEvent.RemoveDescriptor)
					.Where(compareEvent.IncludeTask)
					.Select(PageEvent.m_AttrEvent.CancelDescriptor);
				compareEvent.m_PolicyPool.AddRange(personItems);
			}

			// Family items pass through a longer chain of mappings and filters, with
			// compareEvent.UpdateTask deciding which ones are kept.
			if (PatchDistributedIdentifier(SelectDistributedWatcher()) && !skipItems)
			{
				var familyItems = ((DataCollection)StopDistributedIdentifier(CloneDistributedCreator()))
					.PublishCustomer()
					.Select(PageEvent.m_AttrEvent.CalculateDescriptor)
					.Select(PageEvent.m_AttrEvent.CollectDescriptor)
					.Select(PageEvent.m_AttrEvent.ReadDescriptor)
					.Select(PageEvent.m_AttrEvent.InstantiateDescriptor)
					.Where(PageEvent.m_AttrEvent.InterruptDescriptor)
					.Select(PageEvent.m_AttrEvent.CheckDescriptor)
					.Where(compareEvent.UpdateTask)
					.Select(PageEvent.m_AttrEvent.IncludeDescriptor);
				compareEvent.m_PolicyPool.AddRange(familyItems);
			}

			// The query is lazy, so CallTask runs during the loop below, after m_PolicyPool has
			// been filled by both blocks above.
			var months = days
				.Select(compareEvent.CallTask)
				.Select(PageEvent.m_AttrEvent.UpdateDescriptor);

			// The root element gets one separator first, then five appends per month.
			XElement root = PushHelper(RunDistributedWatcher(169168), "", false,
				new ListenerPrototypeFilter[0]);
			InitDistributedVal(root, LogoutDistributedVal());

			// The enumerator is released in the finally block even if building a month throws.
			var enumerator = months.GetEnumerator();
			try
			{
				while (EnableDistributedCreator(enumerator))
				{
					var month = enumerator.Current;
					var filter = new ListenerPrototypeFilter(
						(string)RunDistributedWatcher(169136),
						(string)RunDistributedWatcher(169472));
					XElement monthElement = PushHelper(RunDistributedWatcher(169168), null, false,
						new[] { filter });

					// The title is added only when both checks pass; otherwise the month element
					// has just its header.
					if (PostDistributedIdentifier(ConcatDistributedIdentifier(
							StopDistributedIdentifier(CloneDistributedCreator())))
						&& CompareDistributedIdentifier(SelectDistributedWatcher()))
					{
						XElement title = CallHelper(
							(string)CreateDistributedIdentifier(CallDistributedIdentifier(
								ConcatDistributedIdentifier(
									StopDistributedIdentifier(CloneDistributedCreator())))),
							(string)RunDistributedWatcher(169488),
							(string)RunDistributedWatcher(169514),
							"");
						InitDistributedVal(monthElement, title);
					}

					// The month's year, month, era and leap flag are kept and the day is set to 1,
					// so the heading shows the first day of that month.
					double? firstDay = CalendarDateHelpers.GetFixedDate(
						IncludeDistributedCreator(exporterConnection),
						new Date(month.CollectInitializer().Year,
							month.CollectInitializer().Month,
							1d,
							month.CollectInitializer().Era,
							month.CollectInitializer().IsLeapMonth,
							default(bool?)));
					XElement header = PushHelper(RunDistributedWatcher(169542),
						CalendarDateFormatter.FormatEpoch(firstDay,
							IncludeDistributedCreator(exporterConnection), false, true, 1),
						false, new ListenerPrototypeFilter[0]);
					InitDistributedVal(monthElement, header);

					// The order is: month element, two separators, the month's data, one more
					// separator. Changing it moves the parts on the page.
					InitDistributedVal(root, monthElement);
					InitDistributedVal(root, LogoutDistributedVal());
					InitDistributedVal(root, LogoutDistributedVal());
					InitDistributedVal(root, month.Data);
					InitDistributedVal(root, LogoutDistributedVal());
				}
			}
			finally
			{
				if (enumerator != null)
				{
					InterruptDistributedVal(enumerator);
				}
			}

			return root;
		}

		/// <summary>
		/// Builds one month table for the calendar ivk around the date state, handing the items in
		/// key to the cell callbacks through the ValErrorMessage helper.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		XElement CloneAttribute(IEnumerable<CalendarItem> key,
			CalendarDescriptor ivk, Date state)
		{
			var forAging = new ValErrorMessage
			{
				_RegistryPool = ivk,
				m_EventPool = key,
				m_ClientPool = this,
				valuePool = state
			};
			forAging.creatorPool = CalendarDateHelpers.MonthCount(forAging._RegistryPool);
			forAging.poolPool = CalendarDateHelpers.DaysInMonth(forAging._RegistryPool,
				(int)forAging.valuePool.Month, (int)forAging.valuePool.Year);

			// The list must not be empty, because First and Last throw otherwise. Its first and
			// last entries give the padding counts below.
			var map =
				CalendarDateHelpers.DaysToEndOfMonth(forAging._RegistryPool,
					forAging.valuePool).ToList();

			double? groupPool =
				CalendarDateHelpers.GetFixedDate(forAging._RegistryPool,
					map.First());
			double? relatedPool =
				CalendarDateHelpers.GetFixedDate(forAging._RegistryPool,
					map.Last());
			// GetFixedDate must return a value for both ends, because .Value throws on null.
			int createdPool = CalendarDateHelpers.YearOfFixedDate(
				forAging._RegistryPool, groupPool.Value);
			int annotatedPool = CalendarDateHelpers.YearOfFixedDate(
				forAging._RegistryPool, relatedPool.Value);

			// Leading blank cells before the first day: the first week day minus the calendar's
			// first day of the week, wrapped by Modulo into 0..week length-1, so a
			// month starting on the first weekday gets no padding.
			var paperwork = Enumerable.Range(0,
					(int)CalendarMath.Modulo(
						createdPool - forAging.creatorPool,
						forAging.poolPool))
				.Select(forAging.PushTask);

			var queue = map.Select(forAging.InsertTask);

			// The trailing count is (poolPool - annotatedPool + creatorPool - 1) mod poolPool. For
			// example, with poolPool 7, creatorPool 1 and annotatedPool 5, that is (7 - 5 + 1 - 1)
			// mod 7 = 2 cells.
			var strategy = Enumerable.Range(0,
					(int)CalendarMath.Modulo(
						forAging.poolPool - annotatedPool + forAging.creatorPool - 1,
						forAging.poolPool))
				.Select(forAging.FindTask);

			// Order matters: leading blanks, the month's days, then trailing blanks, so the total
			// is a whole number of weeks before SplitIntoBatches cuts it into rows of poolPool cells.
			var cells = paperwork.Concat(queue).Concat(strategy);

			// One label per column, poolPool in total, matching the row width used by the body.
			var equality = Enumerable.Range(0, forAging.poolPool)
				.Select(forAging.CompareTask)
				.Select(forAging.LogoutTask);

			var header = new XElement(
				(XName)CustomerCustomer.DeleteGenericInitializer(169550),
				new XElement(
					(XName)CustomerCustomer.DeleteGenericInitializer(169268),
					equality.Select(PageEvent.m_AttrEvent.PushDescriptor)));

			// Each batch becomes one row. The last row is shorter if the cell count is not a
			// multiple of poolPool.
			var body = new XElement(
				(XName)CustomerCustomer.DeleteGenericInitializer(169564),
				CollectionHelpers.SplitIntoBatches(cells, forAging.poolPool)
					.Select(PageEvent.m_AttrEvent.InsertDescriptor));

			// The table element carries a single attribute and then the header before the body.
			return new XElement(
				(XName)CustomerCustomer.DeleteGenericInitializer(169200),
				new XAttribute(
					(XName)CustomerCustomer.DeleteGenericInitializer(169136),
					CustomerCustomer.DeleteGenericInitializer(169578)),
				header, body);
		}
	}
}
