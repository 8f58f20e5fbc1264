/*
 * Builds report sections as XElement trees for the web report export. ViewAttribute,
 * AssetAttribute and SelectAttribute each create an empty container and pass it through a fixed
 * chain of helpers. ResetAttribute builds a composite section by checking a series of flags read
 * from SelectDistributedWatcher(). For each enabled part it builds a body, and only when the body
 * is non-null it appends a header, the body and a trailing element from LogoutDistributedVal().
 * StopAttribute and LoginAttribute supply two of those bodies as tables, and both return null when
 * there is nothing to show, which makes the caller skip that part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using MyFamilyTree.Licensing;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Serialization {
	internal partial class WebReportExporter {
		/// <summary>
		/// Creates a container with PushHelper and then hands that same element to ten helpers and
		/// finally to FindDistributedVal. Because every call gets the same instance, whatever each
		/// one adds follows the order of these calls.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private XElement ViewAttribute() {
			XElement xElement = PushHelper(RunDistributedWatcher(169168), "", false, new ListenerPrototypeFilter[0]);
			CollectHelper(xElement);
			CalculateHelper(xElement);
			CancelHelper(xElement);
			RemoveHelper(xElement);
			FillHelper(xElement);
			FlushHelper(xElement);
			VerifyHelper(xElement);
			GetHelper(xElement);
			ExcludeHelper(xElement);
			PublishHelper(xElement);
			FindDistributedVal(xElement);
			return xElement;
		}
		/// <summary>
		/// Uses the same container pattern as ViewAttribute, but with three helpers in a fixed
		/// order.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private XElement AssetAttribute() {
			XElement xElement = PushHelper(RunDistributedWatcher(169168), "", false, new ListenerPrototypeFilter[0]);
			RegisterHelper(xElement);
			DefineHelper(xElement);
			PrepareHelper(xElement);
			return xElement;
		}
		/// <summary>
		/// Uses the same container pattern as ViewAttribute, but with six helpers in a fixed order.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private XElement SelectAttribute() {
			XElement xElement = PushHelper(RunDistributedWatcher(169168), "", false, new ListenerPrototypeFilter[0]);
			InterruptHelper(xElement);
			ReadHelper(xElement);
			InstantiateHelper(xElement);
			SearchHelper(xElement);
			SortHelper(xElement);
			ManageHelper(xElement);
			return xElement;
		}
		/// <summary>
		/// Returns a two-column table of four rows, or null when any of the three guards fails;
		/// ResetAttribute then leaves out this part together with its header.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private XElement StopAttribute() {
			// Each guard rebuilds the same call chain from exporterConnection instead of caching
			// it, so the null check here has to come before the later guards that use the chain's
			// result.
			if (ValidateDistributedVal(UpdateDistributedVal(exporterConnection)) == null)
			{
				return null;
			}
			if (!ReflectDistributedVal(ValidateDistributedVal(UpdateDistributedVal(exporterConnection))))
			{
				return null;
			}
			if (!QueryDistributedVal(ResetDistributedVal(UpdateDistributedVal(exporterConnection)), IncludeDistributedVal(ValidateDistributedVal(UpdateDistributedVal(exporterConnection)))))
			{
				return null;
			}
			// The single filter built from two keyed values is attached to the table element
			// itself, not to its rows.
			ListenerPrototypeFilter listenerPrototypeFilter = new ListenerPrototypeFilter((string)RunDistributedWatcher(169136), (string)RunDistributedWatcher(169184));
			XElement xElement = PushHelper(RunDistributedWatcher(169200), null, false, new ListenerPrototypeFilter[]
			{
				listenerPrototypeFilter
			});
			// This one flag array is shared by all four rows and has one entry per column.
			bool[] array = new bool[]
			{
				true,
				true
			};
			// Each row pairs a label with a value, and the ?? string.Empty turns a null value into
			// an empty cell so the row keeps both columns.
			string[] array2 = new string[]
			{
				(string)ConnectDistributedVal(),
				(string)(DisableDistributedVal(TestDistributedVal(IncludeDistributedVal(ValidateDistributedVal(UpdateDistributedVal(exporterConnection))))) ?? string.Empty)
			};
			string[] array4 = new string[]
			{
				(string)CollectDistributedVal(),
				(string)(SortDistributedVal(FlushDistributedVal(IncludeDistributedVal(ValidateDistributedVal(UpdateDistributedVal(exporterConnection))))) ?? string.Empty)
			};
			string[] array5 = new string[]
			{
				(string)VisitDistributedVal(),
				(string)(SearchDistributedVal(GetDistributedVal(IncludeDistributedVal(ValidateDistributedVal(UpdateDistributedVal(exporterConnection))))) ?? string.Empty)
			};
			// The value for this row comes from PushDistributedVal applied to an Enum, and unlike
			// the rows above it has no empty-string fallback.
			string[] array3 = new string[]
			{
				(string)SetupDistributedVal(),
				(string)PushDistributedVal((Enum)ComputeDistributedVal(ValidateDistributedVal(UpdateDistributedVal(exporterConnection))))
			};
			// Rows are added in the order of these calls, so the row built from array3 is last
			// even though its name suggests otherwise.
			InitDistributedVal(xElement, TestHelper(array2, array, null, true));
			InitDistributedVal(xElement, TestHelper(array4, array, null, true));
			InitDistributedVal(xElement, TestHelper(array5, array, null, true));
			InitDistributedVal(xElement, TestHelper(array3, array, null, true));
			return xElement;
		}
		/// <summary>
		/// Starts with an empty container and adds each optional part only when its flag is set and
		/// its body is non-null; every added part is a header, then the body, then the element from
		/// LogoutDistributedVal(). Parts that are skipped leave no trace, not even their header.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private XElement ResetAttribute() {
			XElement xElement = PushHelper(RunDistributedWatcher(169168), "", false, new ListenerPrototypeFilter[0]);
			// This flag covers the two parent parts: one person from ResetDistributedVal and one
			// from SetDistributedVal, each shown through PatchAttribute.
			if (RunDistributedVal(SelectDistributedWatcher()))
			{
				XElement xElement2 = PatchAttribute((Person)ResetDistributedVal(UpdateDistributedVal(exporterConnection)));
				if (xElement2 != null)
				{
					// The header starts with a default text and is replaced only for a known
					// gender. For example, a person whose Biology.Gender is Male gets the
					// PrintDistributedVal text, while a null person or a missing Biology keeps the
					// default because the null-conditional chain yields no value.
					string text = (string)FillDistributedVal();
					if (ValidateDistributedVal(UpdateDistributedVal(exporterConnection)) != null)
					{
						Gender? gender = ((Person)ResetDistributedVal(UpdateDistributedVal(exporterConnection)))?.Biology?.Gender;
						if (gender.HasValue)
						{
							if (gender.GetValueOrDefault() == Gender.Male)
							{
								text = (string)PrintDistributedVal();
							}
							else if (gender.GetValueOrDefault() == Gender.Female)
							{
								text = (string)SelectDistributedVal();
							}
						}
					}
					// The header, the body and the separator are added only inside the non-null
					// branch, so an empty parent part adds nothing.
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), text, false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement2);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
				// Reuses xElement2 for the second person and applies the same gender-based header
				// choice, this time reading the person through SetDistributedVal.
				xElement2 = PatchAttribute((Person)SetDistributedVal(UpdateDistributedVal(exporterConnection)));
				if (xElement2 != null)
				{
					string text2 = (string)FillDistributedVal();
					if (ValidateDistributedVal(UpdateDistributedVal(exporterConnection)) != null)
					{
						Gender? gender2 = ((Person)SetDistributedVal(UpdateDistributedVal(exporterConnection)))?.Biology?.Gender;
						if (gender2.HasValue)
						{
							if (gender2.GetValueOrDefault() == Gender.Male)
							{
								text2 = (string)PrintDistributedVal();
							}
							else if (gender2.GetValueOrDefault() == Gender.Female)
							{
								text2 = (string)SelectDistributedVal();
							}
						}
					}
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), text2, false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement2);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
			}
			// StopAttribute can return null when its guards fail, and in that case this part is
			// dropped along with its header.
			if (StartDistributedVal(SelectDistributedWatcher()))
			{
				XElement xElement3 = StopAttribute();
				if (xElement3 != null)
				{
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)ResolveDistributedVal(), false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement3);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
			}
			// The children parts use LoginAttribute, which returns null for an empty list, so a
			// generation with no members is omitted.
			if (NewDistributedVal(SelectDistributedWatcher()))
			{
				XElement xElement4 = LoginAttribute(((Family)UpdateDistributedVal(exporterConnection)).NaturalChildren);
				if (xElement4 != null)
				{
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)ReadDistributedVal(), false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement4);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
				// The same MapDistributedVal flag also chooses the people list further down, so
				// leaving out non-biological children here also leaves them out there.
				if (MapDistributedVal(SelectDistributedWatcher()))
				{
					XElement xElement5 = LoginAttribute(((Family)UpdateDistributedVal(exporterConnection)).NonBiologicalChildren);
					if (xElement5 != null)
					{
						InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)ManageDistributedVal(), false, new ListenerPrototypeFilter[0]));
						InitDistributedVal(xElement, xElement5);
						InitDistributedVal(xElement, LogoutDistributedVal());
					}
				}
				XElement xElement6 = LoginAttribute(((Family)UpdateDistributedVal(exporterConnection)).GrandChildren);
				if (xElement6 != null)
				{
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)RemoveDistributedVal(), false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement6);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
				XElement xElement7 = LoginAttribute(((Family)UpdateDistributedVal(exporterConnection)).GreatGrandChildren);
				if (xElement7 != null)
				{
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)VerifyDistributedVal(), false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement7);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
			}
			if (LoginDistributedVal(SelectDistributedWatcher()))
			{
				// With the flag set, the table covers AllPeopleAndNonBiological; otherwise it
				// covers AllPeople only.
				List<Person> people = MapDistributedVal(SelectDistributedWatcher())
					? ((Family)UpdateDistributedVal(exporterConnection)).AllPeopleAndNonBiological
					: ((Family)UpdateDistributedVal(exporterConnection)).AllPeople;
				XElement xElement8 = StartAttribute(people);
				if (xElement8 != null)
				{
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)WriteDistributedVal(), false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement8);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
			}
			if (CheckDistributedVal(SelectDistributedWatcher()))
			{
				XElement xElement9 = ConcatAttribute();
				if (xElement9 != null)
				{
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)RateDistributedVal(), false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement9);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
			}
			if (InstantiateDistributedVal(SelectDistributedWatcher()))
			{
				// This body comes from ReportTwin().BuildFactsReport(), not from a method in this
				// file, and it gets the same header and trailer framing.
				XElement xElement10 = ReportTwin().BuildFactsReport();
				if (xElement10 != null)
				{
					InitDistributedVal(xElement, PushHelper(RunDistributedWatcher(169214), (string)ForgotDistributedVal(), false, new ListenerPrototypeFilter[0]));
					InitDistributedVal(xElement, xElement10);
					InitDistributedVal(xElement, LogoutDistributedVal());
				}
			}
			return xElement;
		}
		/// <summary>
		/// Builds a seven-column people table with a header row and one row per person, or returns
		/// null when the sequence is empty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private XElement LoginAttribute(IEnumerable<Person> init) {
			// Copying to a list makes Any and OrderBy enumerate a fixed snapshot rather than
			// running the source twice.
			init = init.ToList();
			// Returning null here is what lets ResetAttribute skip the header for an empty
			// generation.
			if (!init.Any())
			{
				return null;
			}
			// There is one flag per column, so the seven entries must stay in step with the seven
			// headers and the seven cells in each row.
			bool[] fits = new bool[]
			{
			true,
			true,
			true,
			true,
			true,
			true,
			true
			};
			string[] headers = new string[]
			{
			Resources.Reports_Image,
			Resources.Reports_Name,
			Resources.Reports_Age,
			Resources.Reports_BirthDate,
			Resources.Reports_BirthPlace,
			Resources.Reports_DeathDate,
			Resources.Reports_DeathPlace
			};
			// The rows follow the order from this key selector, not the order of the input list.
			IEnumerable<Person> ordered = init.OrderBy(PageEvent.m_AttrEvent.EnableResolver);
			XElement xElement = PushHelper(CustomerCustomer.DeleteGenericInitializer(169200), "", false, new ListenerPrototypeFilter[0]);
			// The header row is added before any person rows, so it is always the first child.
			XElement xElement2 = ListHelper(headers, fits);
			xElement.Add((object)xElement2);
			foreach (Person person in ordered)
			{
				// Each cell stays empty unless its PrivacyVisibility check passes for
				// this person, so a hidden value leaves its column blank rather than shortening
				// the row.
				object[] rows = new object[7]
				{
				UpdateHelper(person, (string)CustomerCustomer.DeleteGenericInitializer(169222)),
				IncludeHelper(person, false, false),
				PrivacyVisibility.IsLifespanVisible(person) ? person.Age.ToString() : string.Empty,
				(!PrivacyVisibility.IsBirthInformationVisible(person, false)) ? string.Empty : (person.BirthDate?.TextSummary ?? string.Empty),
				(!PrivacyVisibility.IsFactVisible(person, person.Birth)) ? string.Empty : (person.Birth.PlaceDetails.Description ?? string.Empty),
				(!PrivacyVisibility.IsDeathInformationVisible(person, false)) ? string.Empty : (person.DeathDate?.TextSummary ?? string.Empty),
				(!PrivacyVisibility.IsFactVisible(person, person.Death)) ? string.Empty : (person.Death.PlaceDetails.Description ?? string.Empty)
				};
				// Each row goes in as it is built, so the table order matches the sorted sequence.
				xElement.Add((object)TestHelper(rows, fits, null, false));
			}
			return xElement;
		}
	}
}
