/*
 * Builds the HTML fragments of a web report's person page and several related sections as XElement
 * trees. CreatePersonSection takes the selected person from the report options. For each part
 * switched on in the user settings, it calls a builder and adds that builder's output only when
 * the result is non-null, so null means "nothing to show". The world-history builder works out a
 * date range from birth and death dates, using the life-expectancy setting to fill a missing end,
 * and lists events from the shared OnThisDayManager. The other builders gather images linked to
 * people, group people by notable traits, and render a family's relationship notes after privacy
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTree.Properties;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    partial class WebReport
    {
        /// <summary>
        /// Sections appear in a fixed order: details, relatives, witnesses, photos, world history,
        /// story, facts. Each enabled section that yields content gets a heading, its body and a
        /// trailing break. The wrapper is always returned, even when every section is off or empty.
        /// </summary>
        XElement CreatePersonSection()
        {
            // The cast throws InvalidCastException if _options holds any other options type.
            WebReportOptions options = (WebReportOptions)_options;
            XElement section = HTMLOutput(GetString(162242), "", false, new HTMLAttribute[0]);

            if (Settings.Default.Reports_PersonIncludeDetails)
            {
                XElement details = CreatePersonStatisticsContent(options.SelectedPerson);

                if (details != null)
                {
                    AddChild(section, HTMLOutput(GetString(162288), Resources.Reports_Details, false, new HTMLAttribute[0]));
                    AddChild(section, details);
                    AddChild(section, HTMLBreak());
                }
            }

            if (Settings.Default.Reports_PersonIncludeRelatives)
            {
                XElement relatives = CreatePersonRelativesContent();

                if (relatives != null)
                {
                    AddChild(section, HTMLOutput(GetString(162288), Resources.Reports_Relatives, false, new HTMLAttribute[0]));
                    AddChild(section, relatives);
                    AddChild(section, HTMLBreak());
                }
            }

            if (Settings.Default.Reports_PersonIncludeWitnesses)
            {
                // The witnesses element is added without a heading from this method, unlike the
                // other sections.
                XElement witnesses = CreateWitnessesElement();

                if (witnesses != null)
                {
                    AddChild(section, witnesses);
                    AddChild(section, HTMLBreak());
                }
            }

            if (Settings.Default.Reports_PersonIncludePhotos)
            {
                // The person is wrapped in a one-element list because the image builder accepts a
                // set of people.
                XElement photos = CreatePersonImageContent(new List<Person>() { options.SelectedPerson });

                if (photos != null)
                {
                    AddChild(section, HTMLOutput(GetString(162288), Resources.Reports_Photos, false, new HTMLAttribute[0]));
                    AddChild(section, photos);
                    AddChild(section, HTMLBreak());
                }
            }

            if (Settings.Default.Reports_PersonIncludeWorldHistory)
            {
                XElement worldHistory = CreateWorldHistoryContent();

                if (worldHistory != null)
                {
                    AddChild(section, HTMLOutput(GetString(162288), Resources.Reports_WorldHistory, false, new HTMLAttribute[0]));
                    AddChild(section, worldHistory);
                    AddChild(section, HTMLBreak());
                }
            }

            if (Settings.Default.Reports_PersonIncludeStory)
            {
                XElement story = CreateMainElement();

                if (story != null)
                {
                    AddChild(section, HTMLOutput(GetString(162288), Resources.Reports_Story, false, new HTMLAttribute[0]));
                    AddChild(section, story);
                    AddChild(section, HTMLBreak());
                }
            }

            if (Settings.Default.Reports_PersonIncludeFacts)
            {
                XElement facts = CreatePersonFactContent();

                if (facts != null)
                {
                    AddChild(section, HTMLOutput(GetString(162288), Resources.Reports_Facts, false, new HTMLAttribute[0]));
                    AddChild(section, facts);
                    AddChild(section, HTMLBreak());
                }
            }

            return section;
        }

        /// <summary>
        /// Returns null when the person, their birth information or their death information is
        /// hidden by privacy rules, or when neither date is known. Otherwise it returns the event
        /// rows followed by a source row.
        /// </summary>
        XElement CreateWorldHistoryContent()
        {
            WebReportOptions options = (WebReportOptions)_options;
            WorldHistoryDateRange dateRange = new WorldHistoryDateRange();

            if (!PrivacyHelper.IsPersonVisible(options.SelectedPerson))
            {
                return null;
            }

            if (!PrivacyHelper.IsBirthInformationVisible(options.SelectedPerson, false))
            {
                return null;
            }

            if (!PrivacyHelper.IsDeathInformationVisible(options.SelectedPerson, false))
            {
                return null;
            }

            // A missing birth or death event leaves the matching bound null through the
            // null-conditional chain. Bounds are day counts, so years are converted at 365.2524
            // days each.
            dateRange.startdate = options.SelectedPerson.BirthDate ?.DisplayDate.FirstDate;
            dateRange.endDate = options.SelectedPerson.DeathDate ?.DisplayDate.FirstDate;

            if (dateRange.startdate == null && dateRange.endDate == null)
            {
                return null;
            }

            // Only the birth is known. A living person's range ends today. For someone not living,
            // the end is filled only when Age exceeds the expectancy. For example, with expectancy
            // 70, age 90 and start 10000, the end is 10000 + 70 × 365.2524 = 35567.668. A null Age
            // makes the lifted comparison false, so endDate stays null.
            if (dateRange.startdate != null && dateRange.endDate == null)
            {
                if (options.SelectedPerson.IsLiving)
                {
                    dateRange.endDate = DateHelpers.NowAsDouble();
                }
                else
                {
                    int? age = options.SelectedPerson.Age;
                    int expectancy = Settings.Default.LifeExpectancy;

                    if (age > expectancy)
                    {
                        dateRange.endDate = dateRange.startdate + Settings.Default.LifeExpectancy * 365.2524;
                    }
                }
            }

            // Only the death is known, so the start is placed one life expectancy before it.
            // endDate cannot be null here, because the case where both bounds are null returned
            // earlier.
            if (dateRange.startdate == null)
            {
                dateRange.startdate = dateRange.endDate - Settings.Default.LifeExpectancy * 365.2524;
            }

            XElement content = HTMLOutput(GetString(162242), "", false, new HTMLAttribute[0]);

            // Events inside the range are sorted by day, and only the ten earliest are kept. Each
            // becomes a row holding a styled marker, the formatted date, a break and the
            // description.
            foreach (OnThisDayEvent evt in OnThisDayManager.Instance.Events.Where(dateRange.CheckPoint).OrderBy((a) => a.Days).Take(10).OrderBy((a) => a.Days))
            {
                XElement tr = HTMLOutput(GetString(162252), "", false, new HTMLAttribute[0]);
                HTMLAttribute markerAttribute = new HTMLAttribute((string)GetString(162210), (string)GetString(162376));
                XElement marker = HTMLOutput(GetString(162388), (string)GetString(162400), false, new HTMLAttribute[] { markerAttribute });

                AddChild(tr, marker);
                AddChild(tr, DateFormatter.FormatEpoch(evt.Days, options.CalendarDescriptor, false, false, 1));
                AddChild(tr, HTMLBreak());
                AddChild(tr, evt.Description);
                AddChild(content, tr);
            }

            // The source row is appended even when no event matched, so a visible person with at
            // least one date always gets a non-null element.
            HTMLAttribute sourceAttribute = new HTMLAttribute((string)GetString(162210), (string)GetString(162406));
            XElement source = HTMLOutput(GetString(162252), null, false, new HTMLAttribute[] { sourceAttribute });

            AddChild(source, GetString(162422));
            AddChild(content, source);

            return content;
        }

        /// <summary>
        /// Pairs every image file in the shared multimedia list with every given person and keeps
        /// images whose Id appears in that person's Multimedia list. Results follow the multimedia
        /// list order, and an image linked to two of the given people is listed twice. Returns null
        /// when nothing matches.
        /// </summary>
        XElement CreatePersonImageContent(IEnumerable<Person> people)
        {
            List<PackagedFile> portraits = Data.Instance.Multimedia.Where(PackagedFile.IsImageFile).SelectMany((a) => people, (a, p) => new { i = a, pp = p }).Where((a) => a.pp.Multimedia != null && a.pp.Multimedia.Contains(a.i.Id)).Select((a) => a.i).ToList();

            if (!portraits.Any())
            {
                return null;
            }

            XElement content = HTMLOutput(GetString(162252), "", false, new HTMLAttribute[0]);

            foreach (PackagedFile portrait in portraits)
            {
                // Each image is inserted from its fully qualified path, so the report links to the
                // file location rather than embedding data here.
                content.Add(InsertImage(portrait.FullyQualifiedPath, (string)GetString(162312), string.Empty, ""));
            }

            return content;
        }

        /// <summary>
        /// Builds one block per enabled trait group, drawn from every person in the shared data.
        /// The queries are lazy and run only when enumerated by RenderSection. The rendering order
        /// differs from the declaration order: died-under-ten comes before died-over-80. The
        /// wrapper is returned even when every group is off.
        /// </summary>
        XElement CreateDistinctivePeopleContent()
        {
            IEnumerable<Person> moreThanFourChildren = Data.Instance.People.Where((p) => p.HasChildren).Where((p) => p.Children.Count() > 4);
            // Thresholds are strict, so someone who died at exactly 80 is not counted. A null Age
            // compares false, which excludes that person.
            IEnumerable<Person> diedOver80 = Data.Instance.People.Where((p) => !p.IsLiving).Where((p) => p.Age > 80);
            IEnumerable<Person> diedUnderTen = Data.Instance.People.Where((p) => !p.IsLiving).Where((p) => p.Age < 10);
            // The age at the first or last child is used in place of current age. A null value is
            // excluded by the lifted comparison, as with the age checks above.
            IEnumerable<Person> parentsUnder18 = Data.Instance.People.Where((p) => p.HasChildren).Select((p) => new { Person = p, Age = p.AgeAtFirstChild }).Where((a) => a.Age < 18).Select((a) => a.Person);
            IEnumerable<Person> parentsOver40 = Data.Instance.People.Where((p) => p.HasChildren).Select((p) => new { Person = p, Age = p.AgeAtLastChild }).Where((a) => a.Age > 40).Select((a) => a.Person);
            // AgeAtFirstMarriage is a method call, unlike the property used for the last marriage.
            // A person is evaluated again each time the sequence is enumerated.
            IEnumerable<Person> marriedUnder18 = Data.Instance.People.Where((p) => p.HasSpouse).Select((p) => new { Person = p, Age = p.AgeAtFirstMarriage() }).Where((a) => a.Age < 18).Select((a) => a.Person);
            IEnumerable<Person> marriedOver40 = Data.Instance.People.Where((p) => p.HasSpouse).Select((p) => new { Person = p, Age = p.AgeAtLastMarriage }).Where((a) => a.Age > 40).Select((a) => a.Person);
            IEnumerable<Person> moreThanTwoSpouses = Data.Instance.People.Where((p) => p.HasSpouse).Where((p) => p.HasMoreThanTwoSpouses);
            // This group is rendered under the label for people born on the same day as a sibling.
            IEnumerable<Person> twins = Data.Instance.People.Where((p) => p.HasSiblings).Where((p) => p.HasTwin);

            XElement content = HTMLOutput(GetString(162242), "", false, new HTMLAttribute[0]);

            RenderSection(Settings.Default.Reports_DistinctivePeopleMoreThanFourChildren, content, moreThanFourChildren, Resources.Reports_MoreThan4Children, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleDiedUnderTen, content, diedUnderTen, Resources.Reports_ChildrenDiedUnder10, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleDiedOver80, content, diedOver80, Resources.Reports_PeopleDiedOver80, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleParentsUnder18, content, parentsUnder18, Resources.Reports_ParentsUnder18, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleParentsOver40, content, parentsOver40, Resources.Reports_ParentsOver40, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleMarriedUnder18, content, marriedUnder18, Resources.Reports_MarriedUnder18, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleMarriedOver40, content, marriedOver40, Resources.Reports_MarriedOver40, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleMoreThanTwoSpouses, content, moreThanTwoSpouses, Resources.Reports_MoreThan2Spouses, true);
            RenderSection(Settings.Default.Reports_DistinctivePeopleTwins, content, twins, Resources.Reports_PeopleBornOnSameDayAsASibling, true);

            return content;
        }

        /// <summary>
        /// Returns the selected family's relationship notes as one element. It returns null when
        /// the relationship is hidden or the note text is null or empty.
        /// </summary>
        XElement CreateFamilyStoryContent()
        {
            WebReportOptions options = (WebReportOptions)_options;
            Family f = options.SelectedFamily;

            // The note text is read before the privacy check. A null family passes null notes to
            // GetNotesText.
            string note = NoteHelper.GetNotesText(f == null ? null : f.SpouseRelationship?.Notes);

            if (!PrivacyHelper.IsRelationshipVisible(options.SelectedFamily ?.SpouseRelationship))
            {
                return null;
            }

            if (String.IsNullOrEmpty(note))
            {
                return null;
            }

            // The whole note text goes into a single element, with no attributes.
            return HTMLOutput(GetString(162536), note, false, new HTMLAttribute[0]);
        }
    }
}
