/*
 * Builds three kinds of HTML report section as XElement trees: an Ahnentafel ancestor list, a
 * timeline of dated facts, and a list of facts grouped by place. The three timeline entry points
 * differ only in which people they pass to CreateTimeLine. The timeline and places reports first
 * flatten every person's facts into ReportDataItem records, then filter, group and sort them
 * before rendering. The timeline and places builders return null when filtering leaves nothing,
 * and the Ahnentafel builder returns an empty div if the generation setting is below one. Report
 * settings are read from Properties.Settings.Default and the selected person or family from the
 * WebReportOptions in _options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    internal partial class WebReport
    {
        /// <summary>
        /// Walks up the ancestry one generation at a time; rootLine holds every slot of the current
        /// generation and nextRootLine collects the slots of the next one. Every person, even a
        /// missing one, yields two slots, so generation g always has 2^(g-1) rows and the running
        /// descendantIndex keeps standard Ahnentafel numbering: slot n's father is 2n and mother
        /// 2n+1 (root 1, parents 2 and 3, grandparents 4 to 7).
        /// </summary>
        private XElement CreateAhnentafelReport()
        {
            List<Person> rootLine;
            Person currentPerson = ((WebReportOptions)_options).SelectedPerson;

            // Counts from 1 and is compared with the generation setting using >=, so a setting of
            // 3 renders generations 1, 2 and 3.
            int generationDepth = 1;
            int descendantIndex = 1;

            rootLine = new List<Person>();

            var nextRootLine = new List<Person>();

            rootLine.Add(currentPerson);

            // Column visibility matches the order of headers and of the values array built per
            // row: number, photo, summary.
            bool[] isColumnVisible = { true, Properties.Settings.Default.Reports_AhnentafelShowPhotos, true };

            string[] headers = {
                Resources.Reports_AhnentafelNumberHeader,
                Resources.Reports_PhotoHeader,
                String.Empty
            };

            // Maps a person Id to the first Ahnentafel number they received, so a person who
            // appears again in the pedigree is shown only as a reference to that number.
            Dictionary<string, int> peopleWithNumber = new Dictionary<string, int>();

            var answer = HTMLOutput(
                "div",
                "",
                false
            );

            var attributeList = new HTMLAttribute("class", "AhnentafelRoot");

            // Each pass emits a heading and one list item holding that generation's rows, then
            // swaps in the next generation.
            while (Properties.Settings.Default.Reports_AhnentafelNumberOfGenerations >= generationDepth)
            {
                answer.Add(
                    HTMLOutput(
                        "h2",
                        string.Format(Resources.Reports_Generation, generationDepth),
                        false
                    )
                );

                var innerElement = HTMLOutput(
                    "li",
                    null,
                    false,
                    attributeList
                );

                foreach (var person in rootLine)
                {
                    object photoSummary = String.Empty;
                    // A null slot keeps these defaults: no photo and a question mark in place of
                    // the person.
                    object fullSummary = Resources.QuestionMark;

                    if (person != null)
                    {
                        // A repeat appearance gets only the reference text and no photo, but its
                        // parents are still queued below so the numbering of later generations
                        // stays aligned.
                        if (peopleWithNumber.ContainsKey(person.Id))
                        {
                            fullSummary = string.Format(
                                Resources.Reports_AhnentafelDescendantOf,
                                peopleWithNumber[person.Id]
                            );
                        }
                        else
                        {
                            photoSummary = InsertImage(
                                person
                            );

                            fullSummary = GetPersonText(
                                person,
                                false,
                                false
                            );

                            peopleWithNumber.Add(person.Id, descendantIndex);
                        }

                        // FirstOrDefault yields null when no parent of that sex exists, which
                        // becomes an unknown slot in the next generation.
                        Person parentMale = person.NaturalParents.FirstOrDefault(
                            item => item.Biology.Sex == Sex.Male
                        );
                        Person parentFemale = person.NaturalParents.FirstOrDefault(
                            item => item.Biology.Sex == Sex.Female
                        );

                        nextRootLine.Add(parentMale);
                        nextRootLine.Add(parentFemale);
                    }
                    else
                    {
                        // An unknown person still occupies the father and mother positions so the
                        // numbers of later slots do not shift.
                        nextRootLine.Add(null);
                        nextRootLine.Add(null);
                    }

                    // Clears the photo even when the column is hidden via isColumnVisible, so no
                    // image content is added to the row.
                    if (!Properties.Settings.Default.Reports_AhnentafelShowPhotos)
                    {
                        photoSummary = String.Empty;
                    }

                    object[] values =
                    {
                        descendantIndex.ToString(LocalizationManager.CurrentUICulture),
                        photoSummary,
                        fullSummary
                    };
                    innerElement.Add(
                        GetHTMLRow(values, isColumnVisible, headers, true)
                    );

                    // Incremented for every slot, including unknown and repeated ones, since the
                    // number is defined by position rather than by who is present.
                    descendantIndex++;
                }

                answer.Add(innerElement);

                // Copies the collected parents before clearing nextRootLine; clearing it first
                // would lose the next generation.
                rootLine.Clear();
                rootLine.AddRange(nextRootLine);
                nextRootLine.Clear();

                generationDepth++;
            }

            return answer;
        }

        /// <summary>
        /// The setting chooses between the family's people with or without non-biological members
        /// before building the timeline.
        /// </summary>
        private XElement CreateFamilyTimeLine()
        {
            IEnumerable<Person> people = null;

            if (Properties.Settings.Default.Reports_FamilyIncludeNonBiologicalChildren)
            {
                people = ((WebReportOptions)_options).SelectedFamily.AllPeopleAndNonBiological;
            }
            else
            {
                people = ((WebReportOptions)_options).SelectedFamily.AllPeople;
            }

            return CreateTimeLine(people);
        }

        private XElement CreateAllPeopleTimeLine()
        {
            return CreateTimeLine(Data.Instance.People);
        }

        private XElement CreatePersonTimeLine()
        {
            return CreateTimeLine(new List<Person>() { ((WebReportOptions)_options).SelectedPerson });
        }

        /// <summary>
        /// Flattens the facts of all given people into dated items, optionally limits them to the
        /// last N decades, groups them by start day and renders one column per group followed by
        /// its entries; returns null when nothing is dated or nothing falls in range.
        /// </summary>
        private XElement CreateTimeLine(IEnumerable<Person> people)
        {
            // Negating the start value turns the ascending OrderBy into a descending sort: starts
            // 700000 and 710000 become -700000 and -710000, so 710000 comes first.
            int sortMultiplier = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_TimeLineSortDescending ? -1 : 1;

            // Only facts whose date has an AbsoluteDateRange survive, which is why the later Min,
            // Max and filter can read .Value without a null check.
            var allSummary = people
                .Where(item => (item.Facts != null))
                .SelectMany(
                    item => item.Facts,
                    (person, fact) => new
                    {
                        person = person,
                        fact = fact
                    }
                )
                .Where(
                        item => (item.fact.FactDate != null)
                )
                .Where(
                        item => (item.fact.FactDate.AbsoluteDateRange != null)
                )
                .Select(
                    item => new
                    {
                        item,
                        date = item.fact.FactDate
                    }
                )
                .OrderBy(
                    item => (double?)(item.date.AbsoluteDateRange.Value.Start * sortMultiplier)
                )
                .Select(
                    item => new ReportDataItem(
                        item.item.person,
                        item.item.fact.PlaceDetails,
                        item.item.fact.LocalizedTag,
                        item.item.fact.FactDate,
                        item.item.fact.FactDate
                    )
                )
                .ToList()
            ;

            // Returning null lets the caller tell an empty timeline apart from an empty div.
            if (!allSummary.Any())
            {
                return null;
            }

            // The span of all kept facts: earliest start to latest end, as fixed day numbers.
            double startFixed = allSummary.Min(item => (item.Date.AbsoluteDateRange.Value.Start));
            double endFixed = allSummary.Max(item => (item.Date.AbsoluteDateRange.Value.End));

            {
                // When not showing all decades, the start is moved to 1 January of the year lying
                // ten times the decade count before the latest end year; for example 3 decades and
                // a latest end in 1987 gives a start of 1 January 1957 in the current calendar.
                if (Properties.Settings.Default.Reports_TimeLineAllDecades == false)
                {
                    var calendarProxy = CalendarHelper.cym(DateFormatter.CurrentCalendarDescriptor);
                    var localNumberOfDecades = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_TimeLineNumberOfDecades;
                    var endDate = DateHelpers.GetDate(DateFormatter.CurrentCalendarDescriptor, endFixed);

                    var startDate = calendarProxy.Add(
                        -10 * localNumberOfDecades,
                        0,
                        0,
                        endDate
                    );

                    startFixed = (double)DateHelpers.GetFixedDate(
                        DateFormatter.CurrentCalendarDescriptor,
                        new Date(
                        startDate.Year,
                        1,
                        1,
                        startDate.Era,
                        false,
                        null
                        )
                    ).Value;
                }
            }

            // Keeps facts whose range overlaps the window; with all decades shown every fact
            // overlaps, since the window is the facts' own span.
            var hasTimeLine = allSummary
                .Where(
                    item =>
                        (item.Date.AbsoluteDateRange.Value.End >= startFixed) &&
                        (item.Date.AbsoluteDateRange.Value.Start <= endFixed)
                )
                .ToList();

            if (!hasTimeLine.Any())
            {
                return null;
            }

            // Groups by start year, month and day, with a missing day as 0; GroupBy keeps groups
            // in order of their first item, so the date sort above carries through to the columns.
            var timeLineData = hasTimeLine
                .GroupBy(
                    item => new Tuple<int, int?, int>(
                        item.Date.StartYear.Value,
                        item.Date.StartMonth,
                        item.Date.StartDay ?? 0
                    )
                )
                .Select(item => item)
                .ToList()
            ;

            var answer = HTMLOutput(
                "div",
                "",
                false
            );

            var attributeTimeline = new HTMLAttribute(
                "class",
                "Timeline"
            );

            var attributeTimelineHeadline = new HTMLAttribute(
                "class",
                "TimelineHeadline"
            );

            var attributeTimelineBody = new HTMLAttribute(
                "class",
                "TimelineBody"
            );

            // One summary-detail element is created here and added to every timeline column below.
            var attributeSummaryDetail = HTMLOutput(
                "div",
                "SummaryDetail",
                false,
                attributeTimelineBody
            );

            foreach (var key in timeLineData)
            {
                if (key.Key != null)
                {
                    // Only the group's month and year are passed, so groups that differ only in
                    // day render the same headline text but stay separate columns.
                    var dateHeadline = DateFormatter.FormatDateParts(
                        (int?)0,
                        0,
                        key.Key.Item2,
                        key.Key.Item1,
                        false,
                        false,
                        DateFormatter.CurrentCalendarDescriptor,
                        true,
                        1
                    );

                    var timelineColumn = HTMLOutput(
                        "div",
                        null,
                        false,
                        attributeTimeline
                    );

                    timelineColumn.Add(
                        attributeSummaryDetail
                    );

                    timelineColumn.Add(
                        HTMLOutput(
                            "h3",
                            dateHeadline,
                            false
                        )
                    );

                    // The column holds only the summary element and the headline; its entries are
                    // appended to answer as following siblings, not inside it.
                    answer.Add(timelineColumn);

                    // Distinct removes repeated items as ReportDataItem's equality defines them.
                    var distinctDateDescriptionPlace = key
                        .Distinct()
                        .ToList()
                    ;

                    foreach (var detail in distinctDateDescriptionPlace)
                    {
                        var timelineRow = HTMLOutput(
                            "div",
                            null,
                            false,
                            attributeTimelineHeadline
                        );

                        // The "{0:}" format has an empty format specifier and prints the value as
                        // "{0}" would; a null TextSummary prints as empty.
                        timelineRow.Add(
                            string.Format(
                                "{0:}",
                                detail.Date.TextSummary ?? string.Empty
                            )
                        );

                        // This option puts the person first ("Person: description"); otherwise the
                        // entry reads "description of person", with the "of" word chosen by the
                        // person's gender.
                        if (((WebReportOptions)_options).aioi())
                        {
                            timelineRow.Add(
                                GetPersonText(
                                    detail.Person,
                                    true,
                                    false
                                )
                            );

                            timelineRow.Add(
                                string.Format(
                                    ": {0}",
                                    DefiniteArticleHelper.LocalizedText(detail.Description)
                                )
                            );
                        }
                        else
                        {
                            timelineRow.Add(
                                string.Format(
                                    "{0}",
                                    DefiniteArticleHelper.LocalizedText(detail.Description)
                                )
                            );

                            timelineRow.Add(
                                string.Format(
                                    " {0} ",
                                    DefiniteArticleHelper.OfX(
                                        detail.Person.Biology.Gender,
                                        Resources.Definitive_Of
                                    )
                                )
                            );

                            timelineRow.Add(
                                GetPersonText(
                                    detail.Person,
                                    false,
                                    false
                                )
                            );
                        }

                        // Every entry, in either word order, ends with the place phrase, a full
                        // stop and a separate div element.
                        timelineRow.Add(
                            string.Format(
                                "{0}",
                                DefiniteArticleHelper.InPlace(detail.Place)
                            )
                        );

                        timelineRow.Add(
                            "."
                        );

                        timelineRow.Add(
                            HTMLOutput(
                                "div",
                                null,
                                true
                            )
                        );

                        answer.Add(timelineRow);
                    }
                }
            }

            return answer;
        }

        /// <summary>
        /// Lists facts that have place details, grouped by place or by one property of it, ordered
        /// by name or by number of facts; returns null when the resolved and unresolved filters
        /// leave nothing.
        /// </summary>
        private XElement CreatePlacesReport()
        {
            bool includeResolved = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_PlacesResolved;
            bool includeUnresolved = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_PlacesUnresolved;

            var fullSummary = Data.Instance.People
                .Where(item => (item.Facts != null))
                .SelectMany(
                    item => item.Facts,
                    (person, fact) => new
                    {
                        person = person,
                        fact = fact
                    }
                )
                .Where(
                    item =>
                        (item.fact.PlaceDetails != null) &&
                        (item.fact.PlaceDetails.HasValidCoordinates ? includeResolved : includeUnresolved)
                )
                .Select(
                    item => new ReportDataItem(
                        item.person,
                        item.fact.PlaceDetails,
                        item.fact.LocalizedTag,
                        item.fact.FactDate,
                        item.fact.FactDate
                    )
                )
                .ToList()
            ;

            if (!fullSummary.Any())
            {
                return null;
            }

            // The key is typed object so one OrderBy call can sort either by the group name string
            // or by the integer count.
            Func<IGrouping<string, ReportDataItem>, object> sortKey = null;

            if (Properties.Settings.Default.Reports_PlacesSortOrder == PlacesColumnSort.Place)
            {
                sortKey = item => item.Key;
            }
            else
            {
                sortKey = item => item.Count();
            }

            Func<ReportDataItem, string> resolvedKey = null;

            if (Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_PlacesGroup == PlacesGroup.None)
            {
                resolvedKey = item => item.Place == null ? string.Empty : item.Place.ToString();
            }
            else
            {
                // Reads, through reflection, the place property whose name equals the grouping
                // setting's enum member name, and groups by its text value.
                resolvedKey =
                    item =>
                        item.Place == null
                            ? string.Empty
                            : Convert.ToString(
                                item.Place
                                    .GetType()
                                    .GetProperty(Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_PlacesGroup.ToString())
                                    .GetValue(
                                        item.Place,
                                        null
                                    )
                            );
            }

            // The grouping and ordering stay deferred; they run when the foreach below enumerates
            // allSummary, and each key.Count() walks its group again.
            IEnumerable<IGrouping<string, ReportDataItem>> allSummary = fullSummary
                .GroupBy(
                    resolvedKey
                )
            ;

            if (Properties.Settings.Default.Reports_PlacesSortDescending)
            {
                allSummary = allSummary
                    .OrderByDescending(
                        sortKey
                    )
                ;
            }
            else
            {
                allSummary = allSummary
                    .OrderBy(
                        sortKey
                    )
                ;
            }

            var answer = HTMLOutput(
                "div",
                "",
                false
            );

            foreach (var key in allSummary)
            {
                // The count in the heading includes every fact in the group, including items that
                // Distinct removes from the listing below.
                answer.Add(
                    HTMLOutput(
                        "h2",
                        string.Format(
                            Resources.Reports_PlacesHeader,
                            key.Key,
                            key.Count()
                        ),
                        false
                    )
                );

                var placeColumn = HTMLOutput(
                    "div",
                    "",
                    false
                );

                // Facts within a place are listed by start date; items with no date or no absolute
                // range use 0 as their sort key.
                var orderedDetails = key
                    .Distinct()
                    .OrderBy(
                        item =>
                            (item.Date == null || item.Date.AbsoluteDateRange == null)
                                ? 0d
                                : item.Date.AbsoluteDateRange.Value.Start
                    );

                foreach (var detail in orderedDetails)
                {
                    // Same two word orders as in the timeline, but each entry here ends with the
                    // fact's date phrase instead of a place.
                    if (((WebReportOptions)_options).aioi())
                    {
                        placeColumn.Add(
                            GetPersonText(
                                detail.Person,
                                true,
                                false
                            )
                        );

                        placeColumn.Add(
                            string.Format(
                                ": {0}",
                                DefiniteArticleHelper.LocalizedText(detail.Description)
                            )
                        );
                    }
                    else
                    {
                        placeColumn.Add(
                            string.Format(
                                "{0}",
                                DefiniteArticleHelper.LocalizedText(detail.Description)
                            )
                        );

                        placeColumn.Add(
                            string.Format(
                                " {0} ",
                                DefiniteArticleHelper.OfX(detail.Person.Biology.Gender, Resources.Definitive_Of)
                            )
                        );

                        placeColumn.Add(
                            GetPersonText(
                                detail.Person,
                                false,
                                false
                            )
                        );
                    }

                    placeColumn.Add(
                        string.Format(
                            ": {0}",
                            DefiniteArticleHelper.OnDate(detail.Date)
                        )
                    );

                    placeColumn.Add(
                        HTMLOutput(
                            "div",
                            null,
                            true
                        )
                    );
                }

                answer.Add(
                    placeColumn
                );
            }

            return answer;
        }
    }
}
