/*
 * Builds XML report sections for the person selected in reportContext: a numbered ancestor list, a
 * person page made of optional sections, story and formatted-text elements, and helpers for
 * grouping people, ordering by birth date and filtering tasks. Most instance methods cast
 * reportContext to WebReportViewModel and read settings. They assemble output through
 * CreateElement and AddChildElement. Builders that have nothing to show return null, and callers
 * use that to skip the section heading. Both constructors run DelegateCache.InitializeLibrary
 * first, and the view-model constructor then sets the context that the other members depend on.
 */
using App.Comparers;
using Calculations;
using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using FamilyTree.Relations;
using Graphs;
using Localization3;
using Model;
using StoryText;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Reports;

internal partial class ReportBuilder
{
	/// <summary>
	/// Walks ancestors one generation at a time using Ahnentafel numbering, where the selected
	/// person is 1. A person numbered n gets father 2n and mother 2n+1, so person 3's parents
	/// become 6 and 7.
	/// </summary>
	private XElement BuildAhnentafelReport()
	{
		bool showPhotos = GetShowAhnentafelPhotos(GetSettings());
		// Maps each person's object id to the first number they received, so a repeated ancestor
		// is printed in full only once.
		Dictionary<string, int> numbers = new Dictionary<string, int>();
		List<Tuple<Person, int>> current = new List<Tuple<Person, int>>
		{
			Tuple.Create(((WebReportViewModel)reportContext).SelectedPerson, 1)
		};
		List<Tuple<Person, int>> next = new List<Tuple<Person, int>>();
		// The avatar column is shown only when photos are enabled; the number and details columns
		// are always shown.
		bool[] columnFlags = new bool[3] { true, showPhotos, true };
		string[] columnNames = new string[3]
		{
			StringTable.GetString(149198),
			StringTable.GetString(149226),
			string.Empty
		};
		XElement result = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
		int count = 0;
		// The loop stops at the configured generation limit, when no ancestors remain, or once
		// more than 32767 rows have been written.
		for (int generation = 1; generation <= GetAhnentafelGenerations(Telvozo.MyFamilyTree.Properties.Settings.Default); generation++)
		{
			if (count > 32767 || !current.Any())
			{
				return result;
			}
			AddChildElement(result, CreateElement(GetReportText(29572), (string)ConcatStrings(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Generation, GetReportText(19724), generation.ToString()), false, Array.Empty<ReportAttribute>()));
			XElement list = CreateElement(GetReportText(9844), "", false, new ReportAttribute[1] { (ReportAttribute)DefaultAttribute });
			foreach (Tuple<Person, int> entry in current)
			{
				if (count > 32767)
				{
					break;
				}
				object avatar = string.Empty;
				object details;
				int number;
				// A person seen before gets only a reference to their earlier number and no
				// avatar. Their parents are still queued below under the new number.
				if (numbers.TryGetValue((string)GetObjectId(entry.Item1), out number))
				{
					details = ConcatStrings(GetReportText(149252), number.ToString());
				}
				else
				{
					if (showPhotos)
					{
						avatar = BuildPersonAvatar(entry.Item1, (string)GetReportText(148704));
					}
					details = BuildPersonDetails(entry.Item1, false, false);
					numbers.Add((string)GetObjectId(entry.Item1), entry.Item2);
				}
				List<Person> relatives = RelationExtensions.GetPeopleByRelationKind9(entry.Item1).ToList();
				if (relatives.Any())
				{
					Person father = null;
					Person mother = null;
					// Takes at most two parents. A female fills the mother slot first, and any
					// other sex fills the father slot first. If two parents share a slot, the
					// second one goes to the free slot, so two male parents become father and
					// mother in list order.
					foreach (Person relative in relatives)
					{
						if (father != null && mother != null)
						{
							break;
						}
						Sex sex = GetBiologySex(GetPersonBiology(relative));
						switch (sex)
						{
						case Sex.Male:
						case Sex.Other:
						case Sex.Unknown:
						case Sex.NotYetKnown:
							if (father == null)
							{
								father = relative;
							}
							else if (mother == null)
							{
								mother = relative;
							}
							break;
						case Sex.Female:
							if (mother == null)
							{
								mother = relative;
							}
							else if (father == null)
							{
								father = relative;
							}
							break;
						}
					}
					if (father != null)
					{
						next.Add(Tuple.Create(father, entry.Item2 * 2));
					}
					if (mother != null)
					{
						next.Add(Tuple.Create(mother, entry.Item2 * 2 + 1));
					}
				}
				object[] row = new object[3]
				{
					entry.Item2.ToString((IFormatProvider)GetCurrentCulture()),
					avatar,
					details
				};
				AddChildElement(list, BuildListElement(row, columnFlags, columnNames, true));
				count++;
			}
			result.Add(list);
			// Order matters here: next's entries are copied into current before next is passed to
			// the same clearing call, so the copy must stay between the two calls.
			ClearPersonIntTuples(current);
			current.AddRange(next);
			ClearPersonIntTuples(next);
		}
		return result;
	}

	private XElement BuildStoryElement()
	{
		// Returns null for an empty person or a story that resolves to nothing, which lets
		// BuildPersonReportSections omit the story heading.
		Person person = (Person)GetSelectedPerson(reportContext);
		if (!IsNotEmpty(person))
		{
			return null;
		}
		string story = (string)ResolveValue(person.Story, GetReportText(19960));
		if (IsNullOrEmptyString(story))
		{
			return null;
		}
		return (XElement)ToElement(story);
	}

	/// <summary>
	/// Wraps each non-null formatted-text element in one container. It returns null when no child
	/// was added, so an empty or all-blank input produces no empty container.
	/// </summary>
	private static XElement BuildFormattedTextList(IEnumerable<IFormattedText> a)
	{
		XElement xElement = CreateElement(StringTable.GetString(18218), "", false, Array.Empty<ReportAttribute>());
		using (IEnumerator<IFormattedText> enumerator = a.GetEnumerator())
		{
			while (((System.Collections.IEnumerator)enumerator).MoveNext())
			{
				XElement xElement2 = BuildFormattedTextElement(enumerator.Current);
				if (xElement2 != null)
				{
					xElement.Add(xElement2);
				}
			}
		}
		if (!xElement.HasElements)
		{
			return null;
		}
		return xElement;
	}

	/// <summary>
	/// Returns null for empty text. The two matched formats are converted to markup through
	/// StoryConverter and yield null if the result is whitespace. Any other format is placed as
	/// plain content inside a new container.
	/// </summary>
	private static XElement BuildFormattedTextElement(object a)
	{
		if (IsNullOrEmptyString(GetFormattedText(a)))
		{
			return null;
		}
		string format = (string)GetTextFormat(a);
		if (StringEquals(format, GetReportText(19960)) || StringEquals(format, StringTable.GetString(14098)))
		{
			string text = StoryConverter.ExtractFormattedText(a, GetReportText(19960));
			if (string.IsNullOrWhiteSpace(text))
			{
				return null;
			}
			return (XElement)ToElement(text);
		}
		XElement xElement = CreateElement(StringTable.GetString(18218), "", false, Array.Empty<ReportAttribute>());
		AddChildElement(xElement, GetFormattedText(a));
		return xElement;
	}

	/// <summary>
	/// Adds sections in a fixed order: details, relatives, events, photos, world history, story and
	/// facts. Each section is gated by its own setting and is added only when its builder returns a
	/// non-null element. Each added section is followed by a spacer element.
	/// </summary>
	private XElement BuildPersonReportSections()
	{
		XElement result = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
		if (((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_PersonIncludeDetails)
		{
			XElement details = BuildPersonDetails(((WebReportViewModel)reportContext).SelectedPerson);
			if (details != null)
			{
				AddChildElement(result, CreateElement(StringTable.GetString(29572), (string)GetDetailsResource(), false, Array.Empty<ReportAttribute>()));
				result.Add(details);
				result.Add(GetDefaultValue());
			}
		}
		if (GetPersonIncludeRelatives(Telvozo.MyFamilyTree.Properties.Settings.Default))
		{
			XElement relatives = BuildRelativesElement();
			if (relatives != null)
			{
				result.Add(CreateElement(GetReportText(29572), (string)GetRelativesText(), false, Array.Empty<ReportAttribute>()));
				AddChildElement(result, relatives);
				result.Add(GetDefaultValue());
			}
		}
		if (((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_PersonIncludeAssociations)
		{
			// No heading is added here because BuildEventsSection writes its own headings.
			XElement events = BuildEventsSection();
			if (events != null)
			{
				AddChildElement(result, events);
				AddChildElement(result, GetDefaultValue());
			}
		}
		if (GetPersonIncludePhotos(Telvozo.MyFamilyTree.Properties.Settings.Default))
		{
			XElement photos = BuildMultimediaElement(new List<Person>
			{
				((WebReportViewModel)reportContext).SelectedPerson
			});
			if (photos != null)
			{
				result.Add(CreateElement(StringTable.GetString(29572), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Photos, false, Array.Empty<ReportAttribute>()));
				AddChildElement(result, photos);
				AddChildElement(result, GetDefaultValue());
			}
		}
		if (GetPersonIncludeWorldHistory(GetSettings()))
		{
			XElement onThisDay = BuildOnThisDayElement();
			if (onThisDay != null)
			{
				AddChildElement(result, CreateElement(StringTable.GetString(29572), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_WorldHistory, false, Array.Empty<ReportAttribute>()));
				result.Add(onThisDay);
				AddChildElement(result, BuildEmptyElement());
			}
		}
		if (GetPersonIncludeStory(Telvozo.MyFamilyTree.Properties.Settings.Default))
		{
			XElement story = BuildStoryElement();
			if (story != null)
			{
				AddChildElement(result, CreateElement(StringTable.GetString(29572), (string)GetStoryResource(), false, Array.Empty<ReportAttribute>()));
				AddChildElement(result, story);
				result.Add(BuildEmptyElement());
			}
		}
		if (Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_PersonIncludeFacts)
		{
			XElement facts = BuildFactsReport();
			if (facts != null)
			{
				AddChildElement(result, CreateElement(StringTable.GetString(29572), (string)GetFactsResource(), false, Array.Empty<ReportAttribute>()));
				result.Add(facts);
				AddChildElement(result, GetDefaultValue());
			}
		}
		return result;
	}

	private XElement BuildPersonTimeline()
	{
		// Passes the related people and the selected person from the view model to BuildTimeLine.
		return BuildTimeLine(((WebReportViewModel)reportContext).GetRelatedPeople(), ((WebReportViewModel)reportContext).SelectedPerson);
	}

	private XElement BuildEventsSection()
	{
		XElement personFacts = BuildPersonFactsReport();
		XElement allFacts = BuildAllFactsReport();
		// These four calls run for their effects only; their return values are not used in this
		// section.
		BuildAssociationsReport();
		BuildAssociationReport();
		BuildSpouseReport();
		BuildEventAssociationsReport();
		XElement result = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
		// Each block's heading is a format string filled with a section label and the selected
		// person's full primary name. A block is added only when its builder returned an element.
		if (personFacts != null)
		{
			XElement heading = CreateElement(GetReportText(29572), (string)FormatMessage4(GetCurrentCulture(), GetReportText(13630), GetAssociationsWithEventsText(), GetFullName2(GetPersonPrimaryName(GetSelectedPerson(reportContext)))), false, Array.Empty<ReportAttribute>());
			AddChildElement(result, heading);
			AddChildElement(result, GetDefaultValue());
			result.Add(personFacts);
			AddChildElement(result, BuildEmptyElement());
		}
		if (allFacts != null)
		{
			XElement heading = CreateElement(GetReportText(29572), (string)FormatMessage4(GetCurrentCulture(), StringTable.GetString(13630), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_EventsAssociatedWith, GetFullName2(GetPersonPrimaryName(GetSelectedPerson(reportContext)))), false, Array.Empty<ReportAttribute>());
			AddChildElement(result, heading);
			AddChildElement(result, GetDefaultValue());
			result.Add(allFacts);
			AddChildElement(result, BuildEmptyElement());
		}
		return result;
	}

	public ReportBuilder()
	{
		DelegateCache.InitializeLibrary();
	}

	/// <summary>
	/// A builder over a given view model, for callers that build single report bodies without
	/// ExportHtml (the export twin, WebReportExporter).
	/// </summary>
	internal ReportBuilder(WebReportViewModel viewModel) : this()
	{
		reportContext = viewModel;
	}

	/// <summary>
	/// Pairs the person pair with the age difference between the birth dates of p and s, using the
	/// view model's calendar.
	/// </summary>
	private PersonPairAge<PersonPair<Person, Person>, Age> CalculatePersonAge(PersonPair<Person, Person> a)
	{
		return new PersonPairAge<PersonPair<Person, Person>, Age>(a, Calculations.AgeCalculator.CalculateAgeDifference(a.p.BirthDate, a.s.BirthDate, ((WebReportViewModel)reportContext).CalendarDescriptor));
	}

	/// <summary>
	/// Expands every person in the tree level by level along their relations and collects each
	/// level as a list. The HashSet compares list references, so lists with equal contents are all
	/// kept there. Distinct then applies the comparer from ComparerRegistry to the collected
	/// groups.
	/// </summary>
	internal static IEnumerable<IEnumerable<Person>> GetPersonGroups()
	{
		HashSet<List<Person>> hashSet = new HashSet<List<Person>>();
		foreach (Person person in FamilyTreeContext.Instance.People)
		{
			foreach (IEnumerable<Person> item in GraphWalk.ExpandLevels<Person>(person, DelegateCache.PersonToPersons2 ?? (DelegateCache.PersonToPersons2 = new Func<Person, IEnumerable<Person>>(DelegateCache.SortKeySelectors.GetRelations))))
			{
				hashSet.Add(item.ToList());
			}
		}
		return hashSet.Distinct<IEnumerable<Person>>((IEqualityComparer<IEnumerable<Person>>)ComparerRegistry.GetPersonComparer());
	}

	/// <summary>
	/// Gives a numeric sort key. A person without a birth date, or whose display date has no first
	/// date, gets double.MaxValue and therefore sorts last in ascending order.
	/// </summary>
	internal static double GetBirthDateValue(object a)
	{
		CustomDate birthDate = ((Person)a).BirthDate;
		double? firstDate = birthDate?.DisplayDate.FirstDate;
		if (firstDate.HasValue)
		{
			return firstDate.GetValueOrDefault();
		}
		return double.MaxValue;
	}

	private bool IsTaskFromSource(Task a)
	{
		// With no source id set on the view model, every task passes. Otherwise the task's source
		// id must match the context's.
		if (string.IsNullOrWhiteSpace(((WebReportViewModel)reportContext).TaskSourceId))
		{
			return true;
		}
		return StringEquals(GetTaskSourceId(a), GetTaskSourceId2(reportContext));
	}

	private bool IsTaskDisplayable(Task a)
	{
		// With a blank repository id in the context, every task is shown. Otherwise only tasks
		// whose repository id matches are shown.
		if (IsBlank(GetTaskRepositoryId2(reportContext)))
		{
			return true;
		}
		return StringEquals(GetTaskRepositoryId(a), GetTaskRepositoryId2(reportContext));
	}
}
