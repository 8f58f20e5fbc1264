/*
 * Assembles an XML report page. The page holds a body with an optional header, a header element,
 * content chosen by the report type, and an optional print footer. BuildReport reads the report
 * type from reportContext and dispatches to one builder per type. It then replaces the content
 * with a no-data element when a required selection is missing or nothing was produced.
 * BuildReportHeader and BuildPrintFooter produce the framing elements. BuildPersonDetails renders
 * one person as a name element with an id attribute, optional birth, death and age text, and an
 * optional portrait file element.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Conversion;
using DateDisplay;
using FamilyTree.Persistence;
using Localization3;
using Model;

namespace Reports
{
    internal partial class ReportBuilder
    {
        /// <summary>
        /// The page element wraps a single body element, whose children are added in a fixed order:
        /// header, header element, content, closing. Report types that need a selected person or
        /// family leave content null when the selection is missing, so the no-data fallback below
        /// fills it.
        /// </summary>
        private XElement BuildReport()
        {
            XElement page = CreateElement(GetReportText(29442), "", false, Array.Empty<ReportAttribute>());
            XElement body = CreateElement(GetReportText(18218), "", false, new ReportAttribute[] { (ReportAttribute)SlotKey19 });
            XElement header = BuildReportHeader();
            XElement content = null;

            // Each case sets content or leaves it null. WebReportType.None and any value not
            // listed also leave content null.
            WebReportType reportType = GetReportType(reportContext);
            switch (reportType)
            {
                case WebReportType.People:
                    content = BuildPeopleReport();
                    break;
                case WebReportType.Family:
                    if (GetSelectedFamily(reportContext) != null)
                    {
                        content = BuildFamilyMembersSection();
                    }
                    break;
                case WebReportType.Progeny:
                    if (GetSelectedPerson(reportContext) != null)
                    {
                        content = BuildNarrative();
                    }
                    break;
                case WebReportType.TreeTimeline:
                    content = BuildTreeTimeline();
                    break;
                case WebReportType.Sources:
                    content = BuildSourcesReport();
                    break;
                case WebReportType.MarriageList:
                    content = BuildMarriageListReport();
                    break;
                case WebReportType.ToDoList:
                    content = BuildTaskListReport();
                    break;
                case WebReportType.Places:
                    content = BuildPlacesReport();
                    break;
                // The calendar report is the only type that drops the page header, so its body
                // starts directly with the header element.
                case WebReportType.AnniversariesCalendar:
                    content = BuildCalendar();
                    header = null;
                    break;
                case WebReportType.Anniversaries:
                    content = BuildAnniversariesReport();
                    break;
                // Ahnentafel and DNA read SelectedPerson straight from the view model cast, while
                // the other person-based types go through GetSelectedPerson.
                case WebReportType.Ahnentafel:
                    if (((WebReportViewModel)reportContext).SelectedPerson != null)
                    {
                        content = BuildAhnentafelReport();
                    }
                    break;
                case WebReportType.Relatives:
                    if (GetSelectedPerson(reportContext) != null)
                    {
                        content = BuildRelativesReport();
                    }
                    break;
                case WebReportType.DistinctivePeople:
                    content = BuildDistinctivePeopleReport();
                    break;
                case WebReportType.Story:
                    if (GetSelectedPerson(reportContext) != null)
                    {
                        content = BuildStoryElement();
                    }
                    break;
                case WebReportType.Person:
                    if (GetSelectedPerson(reportContext) != null)
                    {
                        content = BuildPersonReportSections();
                    }
                    break;
                case WebReportType.PersonTimeline:
                    content = BuildPersonTimeline();
                    break;
                case WebReportType.PhoneticSurnameList:
                    content = BuildPhoneticSurnameReport();
                    break;
                case WebReportType.FamilyTimeline:
                    if (GetSelectedFamily(reportContext) != null)
                    {
                        content = BuildFamilyTimeline();
                    }
                    break;
                case WebReportType.SurnameList:
                    content = BuildSurnameReport();
                    break;
                case WebReportType.ParentageList:
                    content = BuildParentageReport();
                    break;
                case WebReportType.MultimediaList:
                    content = BuildMultimediaReport();
                    break;
                case WebReportType.None:
                    break;
                case WebReportType.AllNotes:
                    content = BuildNotesReport();
                    break;
                case WebReportType.Kinship:
                    if (GetSelectedPerson(reportContext) != null)
                    {
                        content = BuildKinshipReport();
                    }
                    break;
                case WebReportType.Associations:
                    if (GetSelectedPerson(reportContext) != null)
                    {
                        content = BuildEventsSection();
                    }
                    break;
                case WebReportType.DatesAges:
                    content = BuildRelationsSection();
                    break;
                case WebReportType.ParentChildRelationships:
                    content = BuildPeopleSection();
                    break;
                case WebReportType.SpouseRelationships:
                    content = BuildFactsSection();
                    break;
                case WebReportType.DNA:
                    if (((WebReportViewModel)reportContext).SelectedPerson != null)
                    {
                        content = BuildDnaReport();
                    }
                    break;
                case WebReportType.TreeList:
                    content = BuildTreeReport();
                    break;
                case WebReportType.ContactAddressList:
                    content = BuildPeopleReport2();
                    break;
            }

            // The report type is read again here, after the switch, so this check uses whatever
            // GetReportType returns at this point.
            reportType = GetReportType(reportContext);
            // PersonTimeline is in this list but has no selection guard in the switch. For it,
            // this check is the only thing that swaps its content for the no-data title when no
            // person is selected.
            bool needsPerson = reportType == WebReportType.Ahnentafel
                || reportType == WebReportType.Relatives
                || reportType == WebReportType.Story
                || reportType == WebReportType.Person
                || reportType == WebReportType.PersonTimeline
                || reportType == WebReportType.Kinship
                || reportType == WebReportType.Associations
                || reportType == WebReportType.DNA;
            // This runs after the switch, so it overwrites any content already built whenever
            // IsNotEmpty rejects the selected person.
            if (needsPerson && !IsNotEmpty(GetSelectedPerson(reportContext)))
            {
                content = CreateElement(GetReportText(18108), (string)GetNoDataTitle(), false, Array.Empty<ReportAttribute>());
            }

            // This is the general fallback: any case that produced nothing, including None, shows
            // the Reports_NoData resource text.
            if (content == null)
            {
                content = CreateElement(GetReportText(18108), Resources.Reports_NoData, false, Array.Empty<ReportAttribute>());
            }

            XElement closing = BuildPrintFooter();
            // When IsReportEmpty is true, the print footer is built and then discarded, so the
            // body gets a null closing slot.
            if (IsReportEmpty(reportContext))
            {
                closing = null;
            }

            AddChildren(body, new object[] { header, BuildHeaderElement(), content, closing });
            AddChildElement(page, body);
            return page;
        }

        /// <summary>
        /// The header's children end up in this order: optional crest, title, optional current-date
        /// element, subtitle, then a trailing GetDefaultValue item.
        /// </summary>
        private XElement BuildReportHeader()
        {
            string title = ((WebReportViewModel)reportContext).ReportTitle;
            // Titles longer than 500 characters are passed to RemoveFromIndex at index 501. Blank
            // or shorter titles are used unchanged.
            if (!string.IsNullOrWhiteSpace(title) && title.Length > 500)
            {
                title = (string)RemoveFromIndex(title, 501);
            }

            XElement header = CreateElement(StringTable.GetString(18218), "", false, new ReportAttribute[] { (ReportAttribute)NoArgument });

            // The crest is added only when the current person has a family crest and the crest
            // setting is enabled. Its path is resolved through GetFullPath before BuildFileElement
            // wraps it.
            if (FamilyTreeContext.Instance.People.Current.HasFamilyCrest && GetShowCrestEnabled(Telvozo.MyFamilyTree.Properties.Settings.Default))
            {
                XElement crest = BuildFileElement((string)GetFullPath(GetFamilyCrest(((FamilyTreeContext)GetDataInstance()).People.Current)), (string)GetReportText(148564), (string)GetReportText(148590), "");
                AddChildElement(header, crest);
            }

            XElement titleElement = CreateElement(GetReportText(29556), title, false, Array.Empty<ReportAttribute>());
            // The subtitle is built here but appended only after the optional date, so the date
            // sits between the title and the subtitle.
            XElement subtitleElement = CreateElement(GetReportText(29564), ((WebReportViewModel)reportContext).BuildSubtitle(), false, Array.Empty<ReportAttribute>());
            header.Add(titleElement);

            if (GetShowDateEnabled(GetSettings()))
            {
                // The current Julian day is formatted with the report context's calendar
                // descriptor, so the shown date follows that calendar rather than the system one.
                double now = CalendarConversion2.CalendarConverter.GetCurrentJulianDay();
                XElement dateElement = CreateElement(GetReportText(18108), DateFormatting2.FormatJulianDay(new double?(now), GetCalendarDescriptorOf(reportContext), false, false, false), false, new ReportAttribute[] { (ReportAttribute)TimestampStyle });
                AddChildElement(header, dateElement);
            }

            AddChildElement(header, subtitleElement);
            header.Add(GetDefaultValue());
            return header;
        }

        private static XElement BuildPrintFooter()
        {
            XElement footer = CreateElement(StringTable.GetString(18108), "", false, new ReportAttribute[] { (ReportAttribute)CalendarItemConverter });
            AddChildElement(footer, GetDefaultValue());
            footer.Add(Resources.Printing_Footer);
            AddChildElement(footer, GetDefaultValue());
            AddChildElement(footer, FormatMessage3(CultureInfo.CurrentCulture, Resources.Printing_Copyright, DateTime.Now.Year));
            return footer;
        }

        /// <summary>
        /// The name text comes from GetName, honouring fullName and includeDates. Dates are added
        /// only when includeDates is true. The portrait is added only under the folder conditions
        /// checked near the end.
        /// </summary>
        private XElement BuildPersonDetails(Person person, bool fullName = false, bool includeDates = false)
        {
            string name = GetName(person, false, fullName, includeDates);
            XElement element = new XElement((XName)ToXName(GetReportText(18052)), name);

            // The id attribute's name depends on whether the report is empty, while its value is
            // always the person's object id.
            object attributeName = IsReportEmpty(reportContext) ? GetReportText(20680) : StringTable.GetString(148618);
            SetAttributeValue2(element, (XName)(string)attributeName, GetObjectId(person));

            if (includeDates)
            {
                string details = string.Empty;

                // Each phrase is added only when its date has a non-blank TextSummary. For
                // example, with a birth date and an age of 42 but no death date, details becomes
                // the birth phrase, then the separator, then the age phrase.
                object birthDate = GetBirthDate(person);
                string birthText = birthDate != null ? ((CustomDate)birthDate).TextSummary : null;
                if (!IsBlank(birthText))
                {
                    string sexPhrase = RelationshipPhrases.GetPersonSexPhrase(person, false, false);
                    string sexPhraseLower = sexPhrase != null ? sexPhrase.ToLower((CultureInfo)GetCurrentCulture()) : null;
                    // The birth date is fetched again here rather than reusing birthDate. Both
                    // reads feed the same TextSummary into the format.
                    object birth = GetBirthDate(person);
                    string birthSummary = birth != null ? ((CustomDate)birth).TextSummary : null;
                    details = (string)ConcatStrings(details, string.Format((IFormatProvider)GetCurrentCulture(), (string)GetReportText(13630), sexPhraseLower, birthSummary));
                }

                object deathDate = GetDeathDate(person);
                string deathText = deathDate != null ? ((CustomDate)deathDate).TextSummary : null;
                if (!string.IsNullOrWhiteSpace(deathText))
                {
                    // A separator is placed before the death phrase only when a birth phrase
                    // already started details.
                    string separator = IsBlank(details) ? string.Empty : StringTable.GetString(39638);
                    string sexLabel = RelationshipPhrases.GetPersonSexLabel(person, false, false);
                    object sexLabelLower = sexLabel != null ? ToLowerWithCulture(sexLabel, GetCurrentCulture()) : null;
                    object death = GetDeathDate(person);
                    string deathSummary = death != null ? ((CustomDate)death).TextSummary : null;
                    details = string.Concat(details, (string)FormatMessage5(GetCurrentCulture(), StringTable.GetString(148638), separator, sexLabelLower, deathSummary));
                }

                // Age is appended only when person.Age has a value. It is formatted with the
                // current culture, but the raw person.Age is what goes into the message.
                int? age = person.Age;
                string ageText = age.HasValue ? age.GetValueOrDefault().ToString((IFormatProvider)GetCurrentCulture()) : null;
                if (!IsBlank(ageText))
                {
                    object separator = string.IsNullOrWhiteSpace(details) ? (object)string.Empty : GetReportText(39638);
                    details = string.Concat(details, (string)FormatMessage5(GetCurrentCulture(), StringTable.GetString(148638), separator, ConvertValue(GetAgeTitle()), person.Age));
                }

                // All the collected phrases are wrapped by one further format string and appended
                // after the name text as a single piece.
                if (!IsBlank(details))
                {
                    element.Add(FormatMessage3(CultureInfo.CurrentCulture, StringTable.GetString(148662), details));
                }
            }

            // The portrait depends on two values: the directory of the report id and the
            // subtitle's file name without extension.
            string folder = Path.GetDirectoryName((string)GetReportId(reportContext));
            string subfolder = (string)GetFileNameWithoutExtension(((WebReportViewModel)reportContext).ReportSubtitle);
            // When the report id has a directory part, the element is returned without a portrait.
            if (!IsNullOrEmptyString(folder))
            {
                return element;
            }

            // A blank subtitle also means no portrait. A portrait is reached only with an empty
            // folder and a non-blank subfolder.
            if (string.IsNullOrWhiteSpace(subfolder))
            {
                return element;
            }

            string portrait = string.Empty;
            // The portrait file name is chosen by sex and by whether the person is living, giving
            // two variants per case. Unknown and NotYetKnown share one pair. Any other Sex value
            // leaves portrait empty, so only the folder and subfolder are combined.
            switch (person.Biology.Sex)
            {
                case Sex.Male:
                    portrait = IsPersonLiving(person)
                        ? (string)GetFileName(StringTable.GetString(147744))
                        : (string)GetFileName(GetReportText(148010));
                    break;
                case Sex.Female:
                    portrait = IsPersonLiving(person)
                        ? (string)GetFileName(GetReportText(147804))
                        : (string)GetFileName(GetReportText(148106));
                    break;
                case Sex.Other:
                    portrait = IsPersonLiving(person)
                        ? Path.GetFileName((string)GetReportText(147934))
                        : Path.GetFileName(StringTable.GetString(148308));
                    break;
                case Sex.Unknown:
                case Sex.NotYetKnown:
                    portrait = IsPersonLiving(person)
                        ? Path.GetFileName((string)GetReportText(147870))
                        : (string)GetFileName(GetReportText(148208));
                    break;
            }

            // The folder, subfolder and file name are joined into one path for the file element.
            // The element then gets a leading string and, through AddFirstChild, a file element
            // tagged with the person's object id.
            portrait = (string)CombinePaths(folder, subfolder, portrait);
            element.AddFirst(StringTable.GetString(19724));
            AddFirstChild(element, BuildFileElement(portrait, (string)GetReportText(148680), string.Empty, (string)GetObjectId(person)));
            return element;
        }
    }
}
