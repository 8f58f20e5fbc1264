/*
 * Builds HTML for a web report: a sortable table of all people, plus discrepancy sections that
 * flag people by marriage age, spouse age gap, natural parent count or facts dated before birth.
 * The table reads column visibility and sort order from application settings, applies privacy
 * checks to every cell and adds one row per person through shared row helpers. Five of the
 * discrepancy methods build a lazy query over Data.Instance.People and hand it to RenderSection
 * with a settings flag and a heading. The events-before-birth method checks its own flag and
 * writes its heading, a no-results note or per-person fact tables straight into the given list
 * element.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Manages the display of family tree information as interconnected web pages
    /// </summary>
    internal partial class WebReport
    {
        #region Html

        /// <summary>
        /// Returns null when there are no people, so callers must handle null rather than an empty
        /// table. The labels, columns and values arrays line up by index, so a new column needs an
        /// entry in all three.
        /// </summary>
        XElement CreatePeopleList()
        {
            string[] labels = new[] 
            {
                // Image
                Resources.Reports_Image,

                // Name
                Resources.Reports_Name,

                // Birth details
                Resources.Reports_BirthDate,
                Resources.Reports_BirthPlace, 

                // Death details
                Resources.Reports_DeathDate,
                Resources.Reports_DeathPlace, 

                // Marriage details
                Resources.Reports_FirstMarriageDate,
                Resources.Reports_FirstMarriagePlace
            };

            // The name column is hard-coded to true, so it is always enabled. Each flag at index i
            // goes with label i and value i.
            var columns = new[]
            {
                Properties.Settings.Default.Reports_PeopleListShowPictures, // Column 1: Image
                true,                                                       // Column 2: Name
                Properties.Settings.Default.Reports_PeopleListShowBirthDate,   // Column 3: Birth date
                Properties.Settings.Default.Reports_PeopleListShowBirthPlace,  // Column 4: Birth place
                Properties.Settings.Default.Reports_PeopleListShowDeathDate,   // Column 5: Death date
                Properties.Settings.Default.Reports_PeopleListShowDeathPlace,  // Column 6: Death place
                Properties.Settings.Default.Reports_PeopleListShowFirstMarriageDate,  // Column 7: Marriage date
                Properties.Settings.Default.Reports_PeopleListShowFirstMarriagePlace  // Column 8: Marriage place
            };

            if (Data.Instance.People.Any() == false)
            {
                // There are no people to display
                return null;
            }

            XElement table = HTMLOutput("table", "", false);
            XElement head = GetHTMLHeaderRow(labels, columns);
            table.Add(head);

            // The key is typed object so that numeric date keys and string keys can share one
            // selector. OrderBy then compares the boxed values with the default comparer.
            Func<Person, object> sortExpression = null; // using anonymous functions

            switch (Properties.Settings.Default.Reports_PeopleListSortOrder)
            {
                case PeopleListColumnSort.BirthDate:            // Sort by birth date
                    // A person with no birth date gets double.MaxValue, so they sort after every
                    // dated person in ascending order and first in descending order.
                    sortExpression = person => person.BirthDate?.DisplayDate.FirstDate ?? double.MaxValue; break;

                case PeopleListColumnSort.BirthPlace:           // Sort by birth place
                    // A hidden place uses an empty string as its key, so it sorts before named
                    // places in ascending order.
                    sortExpression = person => PrivacyHelper.IsFactVisible(person, person.Birth) ? person.Birth.PlaceDetails.Description : string.Empty; break;

                case PeopleListColumnSort.DeathDate:            // Sort by death date
                    sortExpression = person => person.DeathDate?.DisplayDate.FirstDate ?? double.MaxValue; break;

                case PeopleListColumnSort.DeathPlace:           // Sort by death place
                    sortExpression = person => PrivacyHelper.IsFactVisible(person, person.Death) ? person.Death.PlaceDetails.Description : string.Empty; break;

                case PeopleListColumnSort.FirstName:           // Sort by first name
                    sortExpression = person => person.FirstName; break;

                case PeopleListColumnSort.DisplayName:                // Sort by display name
                    sortExpression = person => person.DisplayName; break;

                case PeopleListColumnSort.LastName:                // Sort by last name
                    sortExpression = person => person.LastName; break;

                // Any other setting value falls back to display name, the same as the DisplayName
                // case.
                default:
                    sortExpression = person => person.DisplayName; break;
            }

            IOrderedEnumerable<Person> sortedPeople;

            // OrderBy and OrderByDescending are stable sorts. People with equal keys keep the
            // order they have in Data.Instance.People.
            if (Properties.Settings.Default.Reports_PeopleListSortDescending == false)
            {
                sortedPeople = Data.Instance.People.OrderBy(sortExpression);
            }
            else
            {
                sortedPeople = Data.Instance.People.OrderByDescending(sortExpression);
            }

            // Step 2: Determine the HTML contents of each row in the table
            foreach (Person person in sortedPeople)
            {
                // Determine partner of this person
                SpouseRelationship spouseRelation = person.SpouseRelationships
                    .OrderBy(sr => sr.SpouseOrder)
                    .FirstOrDefault();

                // Marriage cells use the spouse relationship with the lowest SpouseOrder, which is
                // null when the person has no spouse; the ?. chains then yield empty strings. All
                // eight values are computed even for disabled columns, and columns is passed with
                // them to GetHTMLRow. Any value hidden by privacy or missing becomes an empty
                // string.
                object[] values = new object[]
                {
                    // Image
                    InsertImage(person),

                    // Name
                    GetPersonText(person, false, false),

                    // Birth details
                    PrivacyHelper.IsBirthInformationVisible(person, false) ? person.BirthDate?.TextSummary ?? string.Empty : string.Empty,
                    PrivacyHelper.IsFactVisible(person, person.Birth) ? person.Birth.PlaceDetails.Description ?? string.Empty : string.Empty,

                    // Death details
                    PrivacyHelper.IsDeathInformationVisible(person, false) ? person.DeathDate?.TextSummary ?? string.Empty : string.Empty,
                    PrivacyHelper.IsFactVisible(person, person.Death) ? person.Death.PlaceDetails.Description ?? string.Empty : string.Empty,

                    // Marriage details
                    PrivacyHelper.IsRelationshipVisible(spouseRelation) && PrivacyHelper.IsFactVisible(person, spouseRelation?.PrimaryMarriage) ? spouseRelation?.PrimaryMarriage?.FactDate.TextSummary ?? string.Empty : string.Empty,
                    PrivacyHelper.IsRelationshipVisible(spouseRelation) && PrivacyHelper.IsFactVisible(person, spouseRelation?.PrimaryMarriage) ? spouseRelation?.PrimaryMarriage?.PlaceDetails.Description ?? string.Empty : string.Empty
                };

                // Step 3: Add all body rows to the table
                table.Add(GetHTMLRow(values, columns, null, false));
            }
            return table;
        }

        #region Discrepancies

        /// <summary>
        /// For people who are not living, the age at first marriage is compared; for living people,
        /// their current Age is compared instead. For example, with a maximum of 60, a deceased
        /// person first married at 65 is listed, and so is a living 70-year-old whatever their
        /// marriage age.
        /// </summary>
        void CreateDiscrepanciesPeopleMarriedVeryOld(XElement ul)
        {
            // The query is deferred and runs only when it is enumerated. AgeAtFirstMarriage is
            // evaluated for every person, including living ones where the filter ignores it.
            var people = Data.Instance.People.Select(person => new
            {
                Person = person,
                AgeAtFirstMarriage = person.AgeAtFirstMarriage()
            })
            .Where(person => (person.Person.IsLiving == false ? person.AgeAtFirstMarriage : person.Person.Age) >= Properties.Settings.Default.Reports_MaxMarriageAge)
            .Select(person => person.Person);
            RenderSection(Properties.Settings.Default.Reports_DiscrepanciesPeopleMarriedVeryOld, ul, people, Resources.Reports_PeopleMarriedVeryOld, true);
        }

        /// <summary>
        /// Mirrors the very-old check using &lt;= against the minimum. With a minimum of 16, a
        /// person first married at 15 or 16 is listed. A living person is compared by current age,
        /// so a living 10-year-old is listed too.
        /// </summary>
        void CreateDiscrepanciesPeopleMarriedVeryYoung(XElement ul)
        {
            var people = Data.Instance.People.Select(person => new
            {
                Person = person,
                AgeAtFirstMarriage = person.AgeAtFirstMarriage()
            })
            .Where(person => (person.Person.IsLiving == false ? person.AgeAtFirstMarriage : person.Person.Age) <= Properties.Settings.Default.Reports_MinMarriageAge)
            .Select(person => person.Person);
            RenderSection(Properties.Settings.Default.Reports_DiscrepanciesPeopleMarriedVeryYoung, ul, people, Resources.Reports_PeopleMarriedVeryYoung, true);
        }

        void CreateDiscrepanciesPeopleMuchOlderThanTheirSpouse(XElement ul)
        {
            // Pairs each person with each of their spouses and measures the gap between their
            // birth dates in the report's calendar. Pairs whose difference is null are dropped.
            // Distinct keeps a person only once even when several spouses meet the threshold.
            var people = Data.Instance.People
                .SelectMany(person => person.Spouses, (person, spouse) => new { Person = person, Spouse = spouse })
                .Select(pair => new
                {
                    Pair = pair,
                    Difference = AgeCalculator.CalculateDifference(pair.Person.BirthDate, pair.Spouse.BirthDate, _options.CalendarDescriptor)
                })
                .Where(item => item.Difference != null && item.Difference.Years >= Properties.Settings.Default.Reports_MaxSpouseAgeDifference)
                .Select(item => item.Pair.Person)
                .Distinct();
            
            RenderSection(Properties.Settings.Default.Reports_DiscrepanciesPeopleMuchOlderThanTheirSpouse, ul, people, Resources.Reports_PeopleMuchOlderThanTheirSpouse, true);
        }

        void CreateDiscrepanciesPeopleWithMoreThan2NaturalParents(XElement ul)
        {
            // Cast<Person> throws InvalidCastException if any returned parent is not a Person.
            var people = Data.Instance.People.Where(p => p.GetNaturalParents().Cast<Person>().Count() > 2);

            RenderSection(Properties.Settings.Default.Reports_DiscrepanciesPeopleWithMoreThan2NaturalParents, ul, people, Resources.Reports_PeopleWithMoreThan2NaturalParents, true);
        }

        void CreateDiscrepanciesPeopleWithOnlyOneParent(XElement ul)
        {
            // Only exactly one natural parent counts; people with no natural parents are not
            // listed.
            var people = Data.Instance.People.Where(p => p.GetNaturalParents().Cast<Person>().Count() == 1);

            RenderSection(Properties.Settings.Default.Reports_DiscrepanciesPeopleWithOnlyOneParent, ul, people, Resources.Reports_PeopleWithOnlyOneParent, true);
        }

        void CreateDiscrepanciesEventsBeforeBirth(XElement ul)
        {
            // Unlike its sibling methods, this method checks its setting itself and adds nothing
            // at all when the setting is off.
            if (Properties.Settings.Default.Reports_DiscrepanciesEventsBeforeBirth == false)
            {
                return;
            }

            // Works in two passes. The first keeps people whose earliest dated fact year is before
            // their birth year. The second expands those people into their facts, keeps only facts
            // dated before the birth year, and groups them per person. Example: born 1900 with
            // facts in 1895 and 1920, the person is kept and only the 1895 fact is listed. ToList
            // runs the query once, so the Any check and the loop do not repeat it.
            var people = Data.Instance.People
                .Select(person => new { Person = person, EarliestFactDate = person.Facts.Where(fact => fact.FactDate != null && fact.FactDate.Year != null).Min(fact => (int?)fact.FactDate.Year) })
                .Where(person => person.Person.BirthDate != null && person.Person.Birth != null && person.Person.BirthDate.HasYear && person.EarliestFactDate != null && person.EarliestFactDate.Value < person.Person.BirthDate.Year)
                .SelectMany(person => person.Person.Facts, (person, fact) => new { person.Person, Fact = fact })
                .Where(person => person.Fact != null && person.Fact.FactDate != null && person.Fact.FactDate.HasYear && person.Person != null && person.Person.BirthDate != null && person.Person.BirthDate.HasYear && person.Fact.FactDate.Year < person.Person.BirthDate.Year)
                .GroupBy(person => person.Person, person => person.Fact)
                .Select(personFact => new { Person = personFact.Key, Facts = personFact.ToList() })
                .ToList();

            // The heading is added even when there are no results, and the no-results note follows
            // it.
            ul.Add(HTMLOutput("li", Resources.Reports_PeopleWithEventsBeforeBirth, false));

            if (people.Any() == false)
            {
                // There are no people to display
                ul.Add(HTMLOutput("div", Resources.Reports_NoResultsFound, false));
                return;
            }

            XElement list = HTMLOutput("div", "", false);

            foreach (var discrepancy in people)
            {
                list.Add(GetPersonText(discrepancy.Person, false, true));
                // A null columns array is passed, so this header has no column settings applied.
                list.Add(GetHTMLHeaderRow(new[] { Resources.Reports_Fact, Resources.Reports_Date }, null));

                int rowNumber = 1;
                string tableRowClass = "AltEntry";

                foreach (Fact fact in discrepancy.Facts)
                {
                    // The post-increment compares before it adds one. With three facts, rows one
                    // and two get "AltEntry" and the last row gets an empty class.
                    if (rowNumber++ == discrepancy.Facts.Count)
                    {
                        tableRowClass = string.Empty;
                    }

                    XElement row = WriteTableBodyRowsList(fact.LocalizedTag,
                                                            fact.FactDate.TextSummary,
                                                            tableRowClass);

                    list.Add(row);
                }
                // A line break separates one person's block from the next.
                list.Add(HTMLLineBreak());
            }

            // The collected blocks are added to ul in a single div after the loop.
            ul.Add(list);
        }
        #endregion

        #endregion
    }
}
