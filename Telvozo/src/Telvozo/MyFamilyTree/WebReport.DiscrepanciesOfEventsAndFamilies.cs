using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Xml.Linq;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Microsoft.Win32;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;

namespace Telvozo.MyFamilyTree
{
	partial class WebReport
	{
		private void reportDiscrepanciesEventsAfterDeath(XElement parentXElement)
		{
			if (!Settings.Default.Reports_DiscrepanciesEventsAfterDeath) return;
			XElement table;
			// Only people with an exact death date are checked. Facts must be individual, and
			// facts that may stand for a living person (not end-of-life facts). A fact is flagged only when its
			// exact date is strictly later than the death, and fuzzy dates are skipped. Results
			// are grouped so each person gets one row.
			var discrepancies = Data.Instance.People
				.Select(o => new { Person = o, DeathDate = o.Death != null ? o.Death.FactDate.FuzzyDate.ExactValue : null })
				.Where(o => o.DeathDate.HasValue)
				.SelectMany(o => o.Person.Facts, (o, p) => new { Entry = o, Fact = p })
				.Where(o => o.Fact.FactType == FactType.Individual
					&& o.Fact.IsLivingFact)
				.Select(o => new { Entry = o, FactDate = o.Fact.FactDate.FuzzyDate.ExactValue })
				.Where(o => o.FactDate.HasValue && o.Entry.Entry.DeathDate.Value < o.FactDate.Value)
				.GroupBy(o => o.Entry.Entry.Person, o => o.Entry.Fact)
				.Select(o => new { Person = o.Key, Facts = o.ToList() })
				.ToList();
			parentXElement.Add(HTMLOutput("h1", Resources.Reports_PeopleWithEventsAfterDeath, false, new HTMLAttribute[0]));
			if (discrepancies.Any())
			{
				table = HTMLOutput("div", "", false, new HTMLAttribute[0]);
				foreach (var item in discrepancies)
				{
					// Row
					table.Add(GetPersonText(item.Person, false, true));
					table.Add("\u00A0");
					int i = 1;
					string separator = "–";
					int totalEvents = item.Facts.Count();
					foreach (Fact fact in item.Facts)
					{
						// The last fact gets no separator, so the row does not end with a dash.
						if (i == totalEvents)
							separator = string.Empty;
						table.Add(string.Format(Resources.Facts_FormatEventWithNoParent, fact.LocalizedTag, fact.FactDate.TextSummary, separator));
						i++;
					}
					table.Add(HTMLLineBreak());
				}
				parentXElement.Add(table);
			}
			else
			{
				parentXElement.Add(HTMLOutput("div", Resources.Reports_NoResultsFound, false, new HTMLAttribute[0]));
			}
		}

		private void reportDiscrepanciesDeathEventsBeforeDeath(XElement parentXElement)
		{
			if (!Settings.Default.Reports_DiscrepanciesDeathEventsBeforeDeath) return;
			// End-of-life facts other than the death (burial, cremation, probate) imply death.
			// They are flagged when their exact date falls
			// strictly before an exact death date, and a same-day date is not flagged.
			var discrepancies = Data.Instance.People
				.Select(o => new { Person = o, DeathDate = o.Death != null ? o.Death.FactDate.FuzzyDate.ExactValue : null })
				.SelectMany(o => o.Person.Facts, (o, p) => new { Entry = o, Fact = p })
				.Where(o => !o.Fact.IsLivingFact && o.Fact.Tag != Person.DeathTag)
				.Select(o => new { Entry = o, FactDate = o.Fact.FactDate.FuzzyDate.ExactValue })
				.Where(o => o.Entry.Entry.DeathDate.HasValue && o.FactDate.HasValue && o.Entry.Entry.DeathDate.Value > o.FactDate.Value)
				.GroupBy(o => o.Entry.Entry.Person, o => o.Entry.Fact)
				.Select(o => new { Person = o.Key, Facts = o.ToList() })
				.ToList();
			parentXElement.Add(HTMLOutput("h1", Resources.Reports_PeopleWithDeceasedEventsBeforeDeath, false, new HTMLAttribute[0]));
			if (discrepancies.Any())
			{
				XElement table = HTMLOutput("div", "", false, new HTMLAttribute[0]);
				foreach (var item in discrepancies)
				{
					// Row
					table.Add(GetPersonText(item.Person, false, true));
					table.Add("\u00A0");
					int i = 1;
					string separator = "–";
					int totalEvents = item.Facts.Count();
					foreach (Fact fact in item.Facts)
					{
						// The last fact gets no separator, so the row does not end with a dash.
						if (i == totalEvents)
							separator = string.Empty;
						table.Add(string.Format(Resources.Facts_FormatEventWithNoParent, fact.LocalizedTag, fact.FactDate.TextSummary, separator));
						i++;
					}
					table.Add(HTMLLineBreak());
				}
				parentXElement.Add(table);
			}
			else
			{
				parentXElement.Add(HTMLOutput("div", Resources.Reports_NoResultsFound, false, new HTMLAttribute[0]));
			}
		}

		private void reportDiscrepanciesPeopleWithNoParents(XElement parentXElement)
		{
			// Only people missing both natural parents are listed; having either parent is enough
			// to be left out.
			var enumerable = Data.Instance.People.Where(o => o.Father == null && o.Mother == null);
			RenderSection(Settings.Default.Reports_DiscrepanciesPeopleWithNoParents, parentXElement,
				enumerable, Resources.Reports_PeopleWithNoParents, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void reportDiscrepanciesParentalLoops(XElement parentXElement)
		{
			if (!Settings.Default.Reports_DiscrepanciesAncestralLoops) return;
			List<IEnumerable<Person>> detectLoops = detectAncestralLoops().ToList();
			parentXElement.Add(HTMLOutput("h1", Resources.Reports_AncestralLoops, false, new HTMLAttribute[0]));
			if (detectLoops.Any())
			{
				int i = 1;
				foreach (IEnumerable<Person> loop in detectLoops)
				{
					parentXElement.Add(HTMLOutput("h1",
						string.Format(Resources.Reports_AncestralLoopDescendant, Resources.Reports_AncestralLoop, i), false, new HTMLAttribute[0]));
					XElement operationTable = HTMLOutput("div", "", false, new HTMLAttribute[0]);
					List<Person> findLoop = loop.ToList();
					// The first line says the last person in the sequence is the parent of the
					// first, which closes the loop before walking the chain.
					Person last = findLoop.Last();
					// A loop with fewer than two people writes only its heading, because the body
					// never runs.
					for (int pos = 0; pos < findLoop.Count() - 1; pos++)
					{
						Person father = findLoop[pos];
						Person child = findLoop[pos + 1];
						if (pos == 0)
						{
							operationTable.Add(string.Format(Resources.Reports_AncestralLoopDescendant,
								GetName(last, false, false, true), DefiniteArticleHelper.IsThe(father.Biology.Gender, Resources.Definitive_Reports_IsTheParentOf)));
							operationTable.Add(HTMLLineBreak());
						}
						operationTable.Add(string.Format(Resources.Reports_AncestralLoopDescendant,
							GetName(father, false, false, true), DefiniteArticleHelper.IsThe(child.Biology.Gender, Resources.Definitive_Reports_WhoIsTheParentOf)));
						operationTable.Add(HTMLLineBreak());
						// On the final pair the child is written on its own line to end the chain.
						if (pos == findLoop.Count() - 2)
						{
							operationTable.Add(GetName(child, false, false, true));
							operationTable.Add(HTMLLineBreak());
						}
					}
					parentXElement.Add(operationTable);
					i++;
				}
			}
			else
			{
				parentXElement.Add(HTMLOutput("div", Resources.Reports_NoResultsFound, false, new HTMLAttribute[0]));
			}
		}

		private void reportDiscrepanciesPeopleWithDuplicatelyNamedChildren(XElement parentXElement)
		{
			// The section is skipped entirely, heading included, when no parent has two children
			// sharing a first given name (children sharing all given names share the first too),
			// even if the setting is on. The key joins parent ID and first given name with "/", so
			// the same name under different parents is never a duplicate.
			if (!Data.Instance.People
				.SelectMany(o => o.NaturalChildren.Where(p => p.PrimaryName.HasFirstGivenName), (o, p) => new { Parent = o, Child = p })
				.GroupBy(o => o.Parent.Id + "/" + o.Child.PrimaryName.FirstGivenName, o => o.Child)
				.Where(o => o.Count() >= 2)
				.Any()) return;
			if (!Settings.Default.Reports_DiscrepanciesPeopleWithDuplicatelyNamedChildren) return;
			parentXElement.Add(HTMLOutput("h1", Resources.Reports_PeopleWithDuplicatelyNamedChildren, false, new HTMLAttribute[0]));
			XElement table = HTMLOutput("div", "", false, new HTMLAttribute[0]);
			foreach (Person person in Data.Instance.People.Where(o => o.NaturalChildren.Any()))
			{
				// Finds any children with two or more occurrances of the child's given name
				List<IGrouping<string, Person>> offspringWithDuplicateNames = person.NaturalChildren.Where(o => o.PrimaryName.HasGivenName).GroupBy(o => o.PrimaryName.GivenName)
					.Where(o => o.Count() >= 2).ToList();
				// Finds any children with two or more occurrances of the same first given name
				offspringWithDuplicateNames.AddRange(person.NaturalChildren.Where(o => o.PrimaryName.HasFirstGivenName).GroupBy(o => o.PrimaryName.FirstGivenName)
					.Where(o => o.Count() >= 2));
				// If there's both kinds of discrepancies for a given child, they'll both be included (and kept apart because they come from different kinds of duplicates when entered above)
				// If there's duplicates of the same discrepancy (e.g. two children called John), they'll all be combined into the same list
				if (offspringWithDuplicateNames.Any())
				{
					foreach (IGrouping<string, Person> item in offspringWithDuplicateNames)
					{
						table.Add(GetPersonText(person, false, true));
						table.Add("\u00A0");
						int pos = 1;
						string separator = "–";
						foreach (Person child in item)
						{
							// The grouping is counted again on every pass, and the separator is
							// cleared for the last child so the row has no trailing dash.
							if (pos == item.Count())
								separator = string.Empty;
							table.Add(string.Format(Resources.Reports_DuplicateNamesChildren, child.PrimaryName.FullNamesFullSurname, separator));
							pos++;
						}
						table.Add(HTMLLineBreak());
					}
				}
			}
			parentXElement.Add(table);
		}

		private void reportDiscrepanciesMothersWhoBoreChildrenTooOld(XElement parentXElement)
		{
			// Max takes the latest birth year among the children, and children with no year are
			// ignored. If no child has a year the result is null and the person is dropped. No
			// gender is checked, so fathers qualify too. With a birth year of 1900, a latest child
			// in 1952 and a setting of 50, the gap of 52 is reported; a gap of exactly 50 is not.
			var enumerable = Data.Instance.People.Where(o => o.NaturalChildren.Any())
				.Select(o => new { Person = o, OldestChildBirthDate = o.NaturalChildren.Select(p => p.BirthDate.FuzzyDate.BestYear).Max() })
				.Where(o => o.Person.BirthDate.FuzzyDate.BestYear.HasValue && o.OldestChildBirthDate.HasValue
					&& (int)(o.OldestChildBirthDate.Value - o.Person.BirthDate.FuzzyDate.BestYear.Value) > Settings.Default.Reports_DiscrepanciesMothersWhoBoreChildrenTooOldAge).Select(o => o.Person);
			RenderSection(Settings.Default.Reports_DiscrepanciesMothersWhoBoreChildrenTooOld, parentXElement,
				enumerable, Resources.Reports_MothersWhoBoreChildrenTooOld, true);
		}
	}
}
