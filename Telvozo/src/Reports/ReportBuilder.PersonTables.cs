/*
 * Builds XML report tables for people and their facts: a table of several people sorted by birth
 * date, a block of labelled rows for one person, and a facts table in chronological order for the
 * selected person or family. The two table builders create a root element and add a header list
 * built from parallel arrays of column names and visibility flags. They then append one list
 * element per row through BuildListElement. Each privacy-dependent value is checked through
 * PrivacyFilter or a related visibility helper and falls back to an empty string, so rows keep
 * their column count. Builders that find nothing to show return null instead of an empty element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using CitationFormatting;
using Conversion;
using FamilyTree.Persistence;
using FamilyTree.Relations;
using Localization3;
using Model;
using PersonVisibility;
using RelationshipTagging;
using StringExtensions;

namespace Reports
{
    internal partial class ReportBuilder
    {
        /// <summary>
        /// Returns null for an empty sequence so the caller can leave the table out. Otherwise it
        /// returns one header row plus one row per person, each with seven cells that line up with
        /// the seven header names and flags.
        /// </summary>
        private XElement BuildPersonTable(IEnumerable<Person> people)
        {
            // materialize the collection
            people = people.ToList();

            // The sequence was materialized just above, so this Any() and the ordering below do
            // not enumerate the caller's source twice.
            if (!people.Any()) return null;

            // Flags and header names are parallel arrays, and every row array below must keep the
            // same length and order. All columns are shown here.
            bool[] showColumns = { true, true, true, true, true, true, true };
            string[] tableHeaderNames = { Resources.Reports_Image, Resources.Reports_Name, Resources.Reports_Age,
                Resources.Reports_BirthDate, Resources.Reports_BirthPlace, Resources.Reports_DeathDate, Resources.Reports_DeathPlace };

            // LINQ OrderBy is stable, so people with equal birth-date values keep their input
            // order.
            IEnumerable<Person> sortedPeople = people.OrderBy<Person, double>(GetBirthDateValue);

            // initialize the person array
            XElement people_xml = CreateElement(StringTable.cwao(9844), "", false, Array.Empty<ReportAttribute>());
            XElement header_xml = BuildStringListElement(tableHeaderNames, showColumns);
            people_xml.Add(header_xml);
            foreach (Person person in sortedPeople)
            {
                // Cells follow the header order: an avatar element, a details element, then five
                // strings. A hidden or missing value becomes an empty string rather than a dropped
                // cell, which would shift the later columns.
                object[] tableRow =
                {
                    BuildPersonAvatar(person, StringTable.cwao(148704)),
                    BuildPersonDetails(person, false, false),
                    (PrivacyFilter.IsLifespanVisible(person) ? person.Age.ToString() : string.Empty),
                    (PrivacyFilter.IsBirthInformationVisible(person, true) ? person.BirthDate?.TextSummary ?? string.Empty : string.Empty),
                    (PrivacyFilter.HasVisibleEvent(person, person.Birth) ? person.Birth.PlaceDetails.Description ?? string.Empty : string.Empty),
                    (PrivacyFilter.IsDeathInformationVisible(person, true) ? person.DeathDate?.TextSummary ?? string.Empty : string.Empty),
                    (PrivacyFilter.HasVisibleEvent(person, person.Death) ? person.Death.PlaceDetails.Description ?? string.Empty : string.Empty)
                };
                people_xml.Add(BuildListElement(tableRow, showColumns, null, false));
            }

            // table
            return people_xml;
        }

        /// <summary>
        /// Single-argument overload that builds a vertical block of rows for one person: name with
        /// image, age, birth, an optional death row, and parents. It returns null for a null
        /// person. It relies on the three-argument BuildPersonDetails overload for the name cell
        /// and for each parent.
        /// </summary>
        private XElement BuildPersonDetails(Person person)
        {
            if (person == null) return null;

            // The avatar is built first but is only placed later, in the image cell of the name
            // row.
            XElement image = BuildPersonAvatar(person, (string)GetReportText(148690));
            XElement details = BuildPersonDetails(person, false, false);

            // Age text appears only when the lifespan is visible. The age row itself is written
            // either way.
            string ageText = IsLifespanVisible(person) ? person.Age.ToString() : string.Empty;

            // The birth text appears only when the privacy filter allows it and HasVisibleEvent
            // matches the person against its birth event. Otherwise the row is still written, with
            // an empty value.
            string dates = PrivacyFilter.IsBirthInformationVisible(person, true) && HasVisibleEvent(person, GetPersonBirth(person))
                ? (string)GetBirthDateAndPlace(person) : string.Empty;
            // Death text needs both the death-visibility check and a visible death event. It is
            // only used if the person is not living, because the death row below depends on that.
            string dates2 = PrivacyFilter.IsDeathInformationVisible(person, true) && HasVisibleEvent(person, person.Death)
                ? person.DeathDateAndPlace : string.Empty;
            // format the rows

            XElement main_xml = CreateElement(GetReportText(9844), "", false, new ReportAttribute[] { (ReportAttribute)SlotKey02 });

            // name
            XElement name_row = CreateElement(GetReportText(19916), "", false, Array.Empty<ReportAttribute>());
            // The first child of each row carries the row's caption text, and the cells after it
            // carry the values.
            AddChildElement(name_row, CreateElement(GetReportText(29050), (string)GetNameResource(), false, Array.Empty<ReportAttribute>()));
            XElement name_cell = CreateElement(GetReportText(19924), "", false, Array.Empty<ReportAttribute>());
            AddChildElement(name_cell, details);
            AddChildElement(name_row, name_cell);

            // The same living check chooses between two report texts for this attribute and also
            // decides below whether a death row exists.
            string status = (string)(IsPersonLiving(person) ? GetReportText(44238) : GetReportText(80070));
            ReportAttribute statusAttribute = new ReportAttribute(StringTable.cwao(19584), status);
            // Unlike the other cells, the image cell gets null content and a status attribute, and
            // the avatar is then added as its child.
            XElement image_cell = CreateElement(StringTable.cwao(19924), null, false, new ReportAttribute[] { statusAttribute });
            image_cell.Add(image);
            name_row.Add(image_cell);
            AddChildElement(main_xml, name_row);

            // age
            XElement age_row = CreateElement(StringTable.cwao(19916), "", false, Array.Empty<ReportAttribute>());
            AddChildElement(age_row, CreateElement(StringTable.cwao(29050), (string)GetAgeTitle(), false, Array.Empty<ReportAttribute>()));
            AddChildElement(age_row, CreateElement(GetReportText(19924), ageText, false, Array.Empty<ReportAttribute>()));
            main_xml.Add(age_row);

            // birth
            XElement birth_row = CreateElement(GetReportText(19916), "", false, Array.Empty<ReportAttribute>());
            AddChildElement(birth_row, CreateElement(StringTable.cwao(29050), RelationshipPhrases.GetPersonSexPhrase(person, false, false), false, Array.Empty<ReportAttribute>()));
            AddChildElement(birth_row, CreateElement(StringTable.cwao(19924), dates, false, Array.Empty<ReportAttribute>()));
            AddChildElement(main_xml, birth_row);

            // death
            if (!IsPersonLiving(person))
            {
                // A living person gets no death row at all, while the birth row above is always
                // written, even when its value is empty.
                XElement death_row = CreateElement(GetReportText(19916), "", false, Array.Empty<ReportAttribute>());
                AddChildElement(death_row, CreateElement(GetReportText(29050), RelationshipPhrases.GetPersonSexLabel(person, false, false), false, Array.Empty<ReportAttribute>()));
                death_row.Add(CreateElement(StringTable.cwao(19924), dates2, false, Array.Empty<ReportAttribute>()));
                main_xml.Add(death_row);
            }

            // parents
            XElement parents_row = CreateElement(GetReportText(19916), "", false, Array.Empty<ReportAttribute>());
            parents_row.Add(CreateElement(StringTable.cwao(29050), (string)GetParentsResource(), false, Array.Empty<ReportAttribute>()));
            XElement parents_cell = CreateElement(StringTable.cwao(19924), "", false, Array.Empty<ReportAttribute>());
            // Each parent from this relation lookup is appended as a details element followed by
            // the element from GetDefaultValue. With no parents the cell stays empty, but the row
            // is still added.
            foreach (Person parent in RelationExtensions.GetPeopleByRelationKind9(person))
            {
                AddChildElement(parents_cell, BuildPersonDetails(parent, false, false));
                AddChildElement(parents_cell, GetDefaultValue());
            }
            parents_row.Add(parents_cell);
            AddChildElement(main_xml, parents_row);

            return main_xml;
        }

        /// <summary>
        /// Collects facts for the current report context. For a Family report it takes the couple's
        /// non-private facts, but only when the wife is visible, the husband is not empty and the
        /// spouse link is visible. For a Person report it takes all of the selected person's facts.
        /// Any other report type, or a failed check, leaves the list empty and the method returns
        /// null.
        /// </summary>
        internal XElement BuildFactsReport()
        {
            List<Fact> factsList = new List<Fact>();

            // format the columns
            bool[] showColumns = new bool[] { true, true, true, true, true, true, true, true, true };
            // Nine header names are paired with nine visibility flags, and each of the three row
            // shapes below supplies exactly nine cells in this order.
            string[] tableHeaderNames = {   (string)GetFactResource(), (string)GetDetailsResource(), Resources.Reports_Date,
                                            Resources.Reports_Place, (string)GetAddressResource(), Resources.Reports_Cause, (string)GetResponsibleAgencyResource(), (string)GetNotesResource(), (string)GetCitationsResource() };

            // load data
            WebReportType webReportType = GetReportType(reportContext);
            if (webReportType == WebReportType.Family)
            {
                if (PrivacyFilter.IsPersonVisible(GetFamilyWife(GetSelectedFamily(reportContext)))
                    && IsNotEmpty(GetFamilyHusband(GetSelectedFamily(reportContext)))
                    && IsSpouseLinkVisible(GetFamilySpouseRelationship(GetSelectedFamily(reportContext))))
                {
                    List<Fact> familyFacts = SpouseRelationships2.GetNonPrivateCoupleFacts(GetFamilySpouseRelationship(((WebReportViewModel)reportContext).SelectedFamily));
                    // A null or empty result from GetNonPrivateCoupleFacts adds nothing, and does not
                    // throw.
                    if (familyFacts != null && familyFacts.Any()) factsList.AddRange(familyFacts);
                }
            }
            else if (webReportType == WebReportType.Person)
            {
                Person person = (Person)GetSelectedPerson(reportContext);
                // ToList copies the facts into the working list, so the sort below works on that
                // snapshot rather than enumerating person.Facts again.
                factsList.AddRange(person.Facts.ToList()); // enumerate the facts
            }

            // don't add the table without facts
            if (!factsList.Any()) return null;

            // initialize the fact array
            XElement fact_xml = CreateElement(GetReportText(9844), "", false, Array.Empty<ReportAttribute>());
            AddChildElement(fact_xml, BuildStringListElement(tableHeaderNames, showColumns));
            // Facts are sorted by ChronologicalSortValue, and each one is written in one of three
            // row shapes, checked in order: LDS facts, then facts marked as not happened, then all
            // others. A fact that is both LDS and DidNotHappen takes the LDS shape because of the
            // continue.
            foreach (Fact fact in factsList.OrderBy(f => f.ChronologicalSortValue))
            {
                if (fact.IsLdsFact)
                {
                    // In an LDS row the second column holds the localized date status label, and
                    // the place column joins the temple and the place description with a separator
                    // text, skipping blank values. The address, cause and agency columns stay
                    // blank.
                    object[] ldsLine =
                    {
                        GetFactLocalizedTag(fact) ?? string.Empty,
                        GetEnumLabel((Enum)GetFactDateStatus(fact), null, null, LDSDateStatus.Blank) ?? string.Empty,
                        GetCustomDateSummary(GetFactDate(fact)) ?? string.Empty,
                        StringHelpers.JoinNonBlankValues(GetReportText(39638), new string[] { (string)GetFactTemple(fact), (string)GetPlaceDescription(GetFactPlaceDetails(fact)) }) ?? string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        BuildFormattedTextList(((NoteCollection)GetFactNotes(fact)).Notes),
                        CitationFormatter.FormatCitations(fact.Citations, ((FamilyTreeContext)GetDataInstance()).Sources) ?? string.Empty
                    };

                    AddChildElement(fact_xml, BuildListElement(ldsLine, showColumns, null, false));
                    continue;
                }

                if (fact.DidNotHappen)
                {
                    // In a not-happened row the tag and the did-not-happen text are combined
                    // through a culture-aware formatted message. Only the date period, notes and
                    // citations fill the other columns.
                    object[] familyLine =
                    {
                        FormatMessage4(GetCurrentCulture(), GetReportText(13608), fact.LocalizedTag, GetDidNotHappenResource()) ?? string.Empty,
                        string.Empty,
                        ((CustomDate)GetFactDatePeriod(fact)).TextSummary ?? string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        BuildFormattedTextList(((NoteCollection)GetFactNotes(fact)).Notes),
                        CitationFormatter.FormatCitations(GetFactCitations(fact), ((FamilyTreeContext)GetDataInstance()).Sources) ?? string.Empty
                    };

                    AddChildElement(fact_xml, BuildListElement(familyLine, showColumns, null, false));
                    continue;
                }

                // format family or individual events
                object[] factLine =
                {
                    fact.LocalizedTag ?? string.Empty,
                    GetFactDetails(fact) ?? string.Empty,
                    GetCustomDateSummary(GetFactDate(fact)) ?? string.Empty,
                    GetPlaceDescription(fact.PlaceDetails) ?? string.Empty,
                    ((Address)GetFactAddress(fact)).TextSummary ?? string.Empty,
                    GetFactCause(fact) ?? string.Empty,
                    fact.ResponsibleAgency ?? string.Empty,
                    BuildFormattedTextList(((NoteCollection)GetFactNotes(fact)).Notes),
                    CitationFormatter.FormatCitations(GetFactCitations(fact), FamilyTreeContext.Instance.Sources) ?? string.Empty
                };

                // A regular row fills all nine columns, and null summaries become empty strings so
                // the column count stays fixed.
                fact_xml.Add(BuildListElement(factLine, showColumns, null, false));
            }

            return fact_xml;
        }
    }
}
