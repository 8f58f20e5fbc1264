/*
 * Builds parts of a report as LINQ to XML elements: a timeline of dated facts grouped under period
 * headings, plus helpers that add labelled values, formatted text, person lists, privacy-aware
 * names and enum labels. BuildTimeLine turns people into sorted ReportDataItem values through a
 * filter object, narrows them to a date range, groups them and writes one heading per group
 * followed by one styled element per item. The shared ReportItemFilter carries the reference
 * person, the sort sign and the range bounds between the pipeline stages. The helpers each add an
 * element to a caller's parent, or return a string, and skip blank input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using App.Calendars;
using CalendarConversion2;
using Telvozo.MyFamilyTree;
using Conversion;
using DateConversion;
using DateDisplay;
using Enums;
using FamilyTree.Relations;
using Model;
using StringExtensions;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;
using StringTable = Localization3.StringTable;

namespace Reports
{
    internal partial class ReportBuilder
    {
        private XElement BuildTimeLine(
            IEnumerable<Person> people, Person referencePerson = null)
        {
            // The filter holds the state that later delegates read: the reference person used for
            // relationships, the sort sign, and the range bounds set further down.
            ReportItemFilter filter = new ReportItemFilter();
            filter.rootPerson = referencePerson;
            // The sign flips with the descending setting, and GetScaledStart, which orders the
            // items below, is given access to it.
            filter.scale = Settings.Default.Reports_TimeLineSortDescending ? -1 : 1;

            // Each person is expanded into person-fact pairs, and a pair is kept only where every
            // Where predicate returns true. It then gets a display date, is ordered and becomes a
            // report item. ToList materialises the result once, so Any, Min, Max and the range
            // filter below all read the same list without rerunning the chain.
            List<ReportDataItem> items = people
                .Where(DelegateCache.SortKeySelectors.IsPersonIncluded)
                .SelectMany(DelegateCache.SortKeySelectors.SelectPersonFacts, DelegateCache.SortKeySelectors.PairPersonWithFact)
                .Where(DelegateCache.SortKeySelectors.FactDidHappen)
                .Where(DelegateCache.SortKeySelectors.IsReportableAttributeFact)
                .Where(DelegateCache.SortKeySelectors.IsFactDateExcluded)
                .Select(DelegateCache.SortKeySelectors.PairFactWithDisplayDate)
                .OrderBy(filter.GetScaledStart)
                .Select(filter.BuildReportItem)
                .ToList();

            // With no items there is nothing to render, and the early return also keeps Min and
            // Max from running on an empty list.
            if (!items.Any())
            {
                return null;
            }

            // The range starts at the earliest item's fixed date and ends at the latest item's
            // sort date.
            filter.RangeStart = items.Min(DelegateCache.SortKeySelectors.SelectFixedDate);
            filter.RangeEnd = items.Max(DelegateCache.SortKeySelectors.SelectFixedSortDate);

            // When only a set number of decades is wanted, RangeStart is replaced outright,
            // whatever the earliest item was. For example, with 3 decades and a last date in June
            // 1987, Add moves the date back by 30 in its first field, and the start becomes 1
            // January 1957 as a fixed date.
            if (!Settings.Default.Reports_TimeLineAllDecades)
            {
                CalendarConverter calendar = CalendarRegistry.GetCalendarSystem(DateFormatting2.GetCurrentCalendarDescriptor());
                int decades = Settings.Default.Reports_TimeLineNumberOfDecades;
                CalendarDate lastDate = DateHelper.ToCalendarDate(DateFormatting2.GetCurrentCalendarDescriptor(), filter.RangeEnd);

                CalendarDate firstDate = calendar.Add(-10 * decades, 0, 0, lastDate);

                // Only the year and era of the shifted date are kept, so the range always opens on
                // the first day of a year.
                filter.RangeStart = (double)DateHelper.ToFixedDate(DateFormatting2.GetCurrentCalendarDescriptor(), new CalendarDate(firstDate.Year, 1, 1, firstDate.Era, false)).Value;
            }

            List<ReportDataItem> itemsInRange = items.Where(filter.IsInRange).ToList();

            // A second empty check is needed because the range narrowing can leave no items.
            if (!itemsInRange.Any())
            {
                return null;
            }

            // GroupBy yields groups in the order their keys first appear, and items keep their
            // order inside each group, so the sort above carries into the headings as long as the
            // projection keeps that order.
            List<IGrouping<Tuple<int, int?, int>, ReportDataItem>> groups = itemsInRange
                .GroupBy(DelegateCache.SortKeySelectors.SelectDecade)
                .Select(DelegateCache.SortKeySelectors.SelectDecadeGroup)
                .ToList();

            XElement timeLine = CreateElement(StringTable.cwao(18218), "", false);
            // One separator element serves every heading. XContainer.Add clones an element that
            // already has a parent, so each heading after the first gets its own copy.
            XElement separator = CreateElement(StringTable.cwao(18052), StringTable.cwao(91312), false, (ReportAttribute)ReferenceStyle);
            // This culture test runs once, before the loop, and picks between the two phrasing
            // styles in the attribute branch.
            bool cultureMatches = StringHelpers.Contains(CultureInfo.CurrentCulture.Name, StringTable.cwao(148954), StringComparison.Ordinal);

            foreach (IGrouping<Tuple<int, int?, int>, ReportDataItem> group in groups)
            {
                // A group whose key is null writes no heading, and its items are left out of the
                // output.
                if (group.Key != null)
                {
                    string dateText = DateFormatting2.FormatDateFields(0, 0, group.Key.Item2, group.Key.Item1, false, false, false, DateFormatting2.GetCurrentCalendarDescriptor(), true);

                    XElement heading = CreateElement(StringTable.cwao(18108), "", false, (ReportAttribute)SlotKey12);
                    heading.Add(separator);

                    heading.Add(CreateElement(StringTable.cwao(17728), dateText, false));

                    timeLine.Add(heading);

                    // Distinct drops items that ReportDataItem equality treats as the same, so
                    // each repeated item is listed once.
                    foreach (ReportDataItem item in group.Distinct().ToList())
                    {
                        bool hasRelationship = (referencePerson != null && !string.IsNullOrWhiteSpace(item.Relationship));

                        // Attribute items produce output only for the two tags tested below. Any
                        // other tag, or a matching tag with no usable text, reaches a continue,
                        // and the element built here is dropped without being added.
                        if (item.IsAttribute)
                        {
                            XElement element = CreateElement(StringTable.cwao(18108), "", false, (ReportAttribute)DetailStyle);
                            element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(148962), item.Date.TextSummary ?? string.Empty));
                            element.Add(BuildPersonDetails(item.Person, false, false));

                            if (referencePerson != null && !string.IsNullOrWhiteSpace(item.Relationship))
                            {
                                element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(14754), item.Relationship));
                            }

                            string details = !string.IsNullOrWhiteSpace(item.Details) ? item.Details : null;
                            string place = !string.IsNullOrWhiteSpace(item.Place) ? item.Place : null;

                            string tag = item.Tag;
                            if (tag == StringTable.cwao(13512))
                            {
                                // Outside the matching culture the description and details are
                                // written together. Inside it, the details are lowercased and
                                // written alone. Both forms are then followed by the place phrase.
                                if (details != null && !cultureMatches)
                                {
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(148980), item.Description, details));
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(56196), RelationshipPhrases.GetInPlaceText(place)));
                                }
                                else if (details != null)
                                {
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149006), details.ToLower(CultureInfo.CurrentCulture)));
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(56196), RelationshipPhrases.GetInPlaceText(place)));
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (tag == StringTable.cwao(37314))
                            {
                                // Details take precedence over place through the null-coalescing
                                // operator, so the place is shown only when the details are blank.
                                if ((details != null || place != null) && !cultureMatches)
                                {
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(148980), item.Description, details ?? place));
                                }
                                else if (details != null || place != null)
                                {
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149042), RelationshipPhrases.GetInPlaceText(details ?? place)));
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }

                            // Every emitted entry ends with the same closing string-table text and
                            // an empty element, which separates consecutive entries.
                            element.Add(StringTable.cwao(9712));
                            element.Add(BuildEmptyElement());
                            timeLine.Add(element);
                        }
                        else
                        {
                            XElement element = CreateElement(StringTable.cwao(18108), "", false, (ReportAttribute)DetailStyle);
                            element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(148962), item.Date.TextSummary ?? string.Empty));

                            // This cast requires reportContext to be a WebReportViewModel; any
                            // other type throws InvalidCastException.
                            if (((WebReportViewModel)reportContext).IsCompact)
                            {
                                // Compact layout puts the relationship first, then the short
                                // person details, then the localized tag.
                                if (referencePerson != null && !string.IsNullOrWhiteSpace(item.Relationship))
                                {
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149070), item.Relationship));
                                }

                                element.Add(BuildPersonDetails(item.Person, true, false));
                                element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149084), RelationshipPhrases.GetLocalizedTag(item.Description)));
                            }
                            else
                            {
                                element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(56196), RelationshipPhrases.GetLocalizedTag(item.Description)));

                                // The "to" phrase is used only for a relationship tag whose
                                // subject is among the reference person's relatives returned by
                                // GetPeopleByRelationKind1. Every other case uses the "of" phrase,
                                // chosen by the person's sex.
                                if (DistanceCalculators.FactValidator.IsRelationshipTag(item.Tag) && referencePerson != null && RelationExtensions.GetPeopleByRelationKind1(referencePerson).Any(relative => relative.IsSameRecordAs(item.Person)))
                                {
                                    // This is an exact match on the culture name, unlike the
                                    // ordinal substring test above, and it replaces the phrase
                                    // with fixed text.
                                    if (CultureInfo.CurrentCulture.Name == StringTable.cwao(149096))
                                    {
                                        element.Add(StringTable.cwao(149110));
                                    }
                                    else
                                    {
                                        element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149124), RelationshipPhrases.GetToPhrase(item.Person.Biology.Sex)));
                                    }
                                }
                                else
                                {
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149124), RelationshipPhrases.GetOfPhrase(item.Person.Biology.Sex)));
                                }

                                if (hasRelationship)
                                {
                                    element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149070), item.Relationship));
                                }

                                element.Add(BuildPersonDetails(item.Person, false, false));

                                // The extra string-table text goes between the person details and
                                // the place phrase only when both a relationship and a place
                                // exist.
                                if (hasRelationship && !string.IsNullOrWhiteSpace(item.Place))
                                {
                                    element.Add(StringTable.cwao(34662));
                                }
                            }

                            // The place phrase is added to every event entry, whatever the layout,
                            // and is not skipped when the place is empty.
                            element.Add(string.Format(CultureInfo.CurrentCulture, StringTable.cwao(56196), RelationshipPhrases.GetInPlaceText(item.Place)));
                            element.Add(StringTable.cwao(9712));
                            element.Add(BuildEmptyElement());
                            timeLine.Add(element);
                        }
                    }
                }
            }

            return timeLine;
        }

        /// <summary>
        /// Chooses a name's form through checks taken in order, and the first that applies wins. A
        /// diagnostic call or a visible name gives the plain formatted name. A private person or
        /// private primary name, with privacy enabled, gives the private-record resource. A living
        /// person, with living people hidden, gives FormattedName with its third argument set to
        /// true. Anything else falls back to the plain name. The casts assume the object is a
        /// Person.
        /// </summary>
        private static string GetName(object person, bool shortName = false, bool isPossessive = false, bool isDiagnostic = false)
        {
            NameTypeOption option = shortName ? NameTypeOption.Short : NameTypeOption.Full;

            if (isDiagnostic)
            {
                return NameFormatter.FormattedName((Name)GetPersonPrimaryName(person), option, false, isPossessive, "");
            }

            if (IsNameVisible(person))
            {
                return NameFormatter.FormattedName((Name)GetPersonPrimaryName(person), option, false, isPossessive, "");
            }

            if ((((Person)person).IsPrivate || IsPrivacyPrivate(GetNamePrivacy(((Person)person).PrimaryName))) && IsPrivacyEnabled())
            {
                return (string)GetPrivateRecordResource();
            }

            if (IsPersonLiving(person) && HideLivingInReports())
            {
                return NameFormatter.FormattedName((Name)GetPersonPrimaryName(person), option, true, isPossessive, "");
            }

            return NameFormatter.FormattedName((Name)GetPersonPrimaryName(person), option, false, isPossessive, "");
        }

        /// <summary>
        /// Uses the same decision order as GetName, without the possessive and diagnostic options.
        /// The privacy case returns Resources.PrivateRecord directly, and the final fallback
        /// formats Person.PrimaryName rather than the value from GetPersonPrimaryName.
        /// </summary>
        private static string GetFormattedName(object person, NameTypeOption option)
        {
            if (PersonVisibility.PrivacyFilter.IsNameVisible(person))
            {
                return NameFormatter.FormattedName((Name)GetPersonPrimaryName(person), option, false, false, "");
            }

            if ((IsPersonPrivate(person) || IsPrivacyPrivate(GetNamePrivacy(((Person)person).PrimaryName))) && IsPrivacyEnabled())
            {
                return Resources.PrivateRecord;
            }

            if (IsPersonLiving(person) && HideLivingInReports())
            {
                return NameFormatter.FormattedName((Name)GetPersonPrimaryName(person), option, true, false, "");
            }

            return NameFormatter.FormattedName(((Person)person).PrimaryName, option, false, false, "");
        }

        private void AddPersonList(bool show, XElement parent, IEnumerable<Person> people, string heading, bool isPossessive = false)
        {
            // Duplicates are removed and the list is materialised before the show check, so the
            // sequence is enumerated once even when nothing is shown.
            people = people.Distinct().ToList();
            if (show)
            {
                XElement list = CreateElement(StringTable.cwao(18108), "", false);
                // The title is added whenever show is true, so an empty list still gets its
                // heading, followed by the no-results element.
                XElement title = CreateElement(StringTable.cwao(29572), heading, false);
                parent.Add(title);
                if (people.Any())
                {
                    foreach (Person person in people)
                    {
                        list.Add(BuildPersonDetails(person, false, isPossessive));
                        list.Add(BuildEmptyElement());
                    }
                    parent.Add(list);
                }
                else
                {
                    parent.Add(CreateElement(StringTable.cwao(18108), Resources.Reports_NoResultsFound, false));
                }
            }
        }

        /// <summary>
        /// Blank or whitespace values add nothing. The label is formatted through string-table
        /// entry 149138. A value containing any character that matches IsLineBreakChar is laid out
        /// as a trimmed label above the text; any other value is placed beside the label, followed
        /// by the default value element.
        /// </summary>
        private static void AddLabeledValue(object parent, object label, object value)
        {
            string text = (string)value;
            if (!string.IsNullOrWhiteSpace(text))
            {
                XElement element = CreateElement(StringTable.cwao(18218), "", false);
                string labelText = (string)FormatMessage3(GetCurrentCulture(), GetReportText(149138), label);

                if (text.Any(DelegateCache.SortKeySelectors.IsLineBreakChar))
                {
                    AddChildElement(element, CreateElement(GetReportText(18218), labelText.TrimEnd(), false, (ReportAttribute)HeadingStyle));
                    AddChildElement(element, CreateElement(GetReportText(18218), text, false));
                }
                else
                {
                    AddChildElement(element, CreateElement(GetReportText(18052), labelText, false, (ReportAttribute)HeadingStyle));
                    AddChildElement(element, CreateElement(GetReportText(18052), text, false));
                    AddChildElement(element, GetDefaultValue());
                }

                AddChildElement(parent, element);
            }
        }

        private void AddFormattedText(XElement parent, string label, IFormattedText text)
        {
            // Nothing is added when the converted content is null or IsXmlElementEmpty reports it
            // as empty, so a blank text leaves no orphan label.
            XElement content = (XElement)GetDefaultValue(text);

            if (content != null && !IsXmlElementEmpty(content))
            {
                XElement element = CreateElement(GetReportText(18218), "", false);
                string labelText = (string)FormatMessage3(CultureInfo.CurrentCulture, GetReportText(149138), label);
                AddChildElement(element, CreateElement(GetReportText(18218), labelText, false, (ReportAttribute)HeadingStyle));
                AddChildElement(element, content);
                AddChildElement(parent, element);
            }
        }

        private void AddFormattedSection(XElement parent, string label, IEnumerable<IFormattedText> texts)
        {
            XElement content = BuildFormattedTextList(texts);
            // A null list gives null, which is not equal to false, so both a null list and an
            // element with no content skip the section.
            if (content?.IsEmpty == false)
            {
                XElement element = CreateElement(StringTable.cwao(18218), "", false);
                string labelText = string.Format(CultureInfo.CurrentCulture, StringTable.cwao(149138), label);
                element.Add(CreateElement(StringTable.cwao(18218), labelText, false, (ReportAttribute)HeadingStyle));
                element.Add(content);
                parent.Add(element);
            }
        }

        /// <summary>
        /// Returns an empty string for null. Values are matched by their ToString names, so a value
        /// from another enum type with the same name still counts as a match. The custom value is
        /// tested before the hidden one: if one value is passed as both, the custom label wins. A
        /// blank custom label falls back to EnumLocalization, and any other value goes through
        /// LocalizeEnumValue.
        /// </summary>
        private static string GetEnumLabel(Enum value, string customLabel = null, Enum customValue = null, Enum hiddenValue = null)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (customValue != null && value.ToString() == customValue.ToString())
            {
                return !string.IsNullOrWhiteSpace(customLabel) ? customLabel : EnumLocalization.LocalizedValue(value);
            }

            if (hiddenValue != null && StringEquals(value.ToString(), hiddenValue.ToString()))
            {
                return string.Empty;
            }

            return (string)LocalizeEnumValue(value);
        }
    }
}
