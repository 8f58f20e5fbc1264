using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTreeLocalization;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The report bodies GetMainHtmlTag and the person and family sections call, and the lists
    /// of the parent-child, spouse and dates-and-ages reports.
    /// </summary>
    internal partial class WebReport
    {
        #region Shared pieces

        /// <summary>
        /// The people a list may show: those PrivacyHelper lets the report show.
        /// </summary>
        private static IEnumerable<Person> VisiblePeople()
        {
            return Data.Instance.People.Where(p => PrivacyHelper.IsPersonVisible(p));
        }

        /// <summary>
        /// A table with a heading row of the labels and one row per line of values.
        /// </summary>
        private static XElement CreateTable(string[] labels, IEnumerable<object[]> rows)
        {
            XElement table = HTMLOutput("table", null, true, new HTMLAttribute("class", "table"));
            table.Add(GetHTMLHeaderRow(labels, null));
            foreach (object[] row in rows)
            {
                table.Add(GetHTMLRow(row, null, null, false));
            }
            return table;
        }

        /// <summary>
        /// A heading and a table of the rows under it, or the no-results notice when there are
        /// none.
        /// </summary>
        private static void AddTableSection(XElement lists, string heading, string[] labels, IEnumerable<object[]> rows)
        {
            List<object[]> list = rows.ToList();
            lists.Add(HTMLOutput("h2", heading, false));
            lists.Add(list.Any() ? CreateTable(labels, list) : HTMLOutput("div", Resources.Reports_NoResultsFound, false));
        }

        /// <summary>
        /// A heading and the people under it, each by name with an optional detail after it.
        /// </summary>
        private static void AddPeopleSection(XElement lists, string heading, IEnumerable<Person> people, Func<Person, string> detail = null)
        {
            AddTableSection(lists, heading,
                detail == null ? new[] { Resources.Reports_Name } : new[] { Resources.Reports_Name, Resources.Reports_Details },
                people.Distinct().Select(p => detail == null
                    ? new object[] { GetPersonText(p, false, false) }
                    : new object[] { GetPersonText(p, false, false), detail(p) ?? string.Empty }));
        }

        private static string Heading(string key)
        {
            return LocalizationManager.GetStringWithFallBack(key);
        }

        private static string DateText(CustomDate date)
        {
            return date?.TextSummary ?? string.Empty;
        }

        private static string PlaceText(Fact fact)
        {
            return fact?.PlaceDetails?.Description ?? string.Empty;
        }

        private static string AgeText(int? age)
        {
            return age.HasValue ? age.Value.ToString(LocalizationManager.CurrentUICulture) : string.Empty;
        }

        private static string NameOf(Person person)
        {
            return person == null ? string.Empty : GetName(person, false, false, false);
        }

        /// <summary>
        /// The people whose link to a parent has the given modifier, with the parent's name.
        /// </summary>
        private static void AddChildrenOfModifier(XElement lists, string heading, ParentChildModifier modifier)
        {
            var rows = VisiblePeople()
                .SelectMany(p => p.ParentRelationships.Where(r => r.ParentChildModifier == modifier), (p, r) => new object[] { GetPersonText(p, false, false), NameOf(r.RelationTo) });
            AddTableSection(lists, heading, new[] { Resources.Reports_Name, Resources.Reports_Parent }, rows);
        }

        /// <summary>
        /// The number of people in each group, in the order of the keys.
        /// </summary>
        private static void AddCountSection<TKey>(XElement lists, string heading, string keyLabel, IEnumerable<IGrouping<TKey, Person>> groups)
        {
            AddTableSection(lists, heading, new[] { keyLabel, Resources.Reports_Count },
                groups.OrderBy(g => g.Key).Select(g => new object[] { Convert.ToString(g.Key, LocalizationManager.CurrentUICulture), g.Count().ToString(LocalizationManager.CurrentUICulture) }));
        }

        #endregion

        #region Report bodies

        /// <summary>
        /// Birthdays and wedding anniversaries in the order of the year (month, then day), with
        /// the years since the event.
        /// </summary>
        private XElement GetAnniversaries()
        {
            var items = new List<Tuple<int, int, object, CustomDate, string>>();
            if (Settings.Default.Reports_BirthdayCalendarShowBirthdays)
            {
                items.AddRange(VisiblePeople().Where(p => PrivacyHelper.IsBirthInformationVisible(p, false) && p.BirthDate != null)
                    .Select(p => Tuple.Create(p.BirthDate.StartMonth, p.BirthDate.StartDay ?? 0, (object)GetPersonText(p, false, false), p.BirthDate, p.Birth.LocalizedTag)));
            }
            if (Settings.Default.Reports_BirthdayCalendarShowDeaths)
            {
                items.AddRange(VisiblePeople().Where(p => PrivacyHelper.IsDeathInformationVisible(p, false) && p.DeathDate != null)
                    .Select(p => Tuple.Create(p.DeathDate.StartMonth, p.DeathDate.StartDay ?? 0, (object)GetPersonText(p, false, false), p.DeathDate, p.Death.LocalizedTag)));
            }
            if (Settings.Default.Reports_BirthdayCalendarShowMarriages)
            {
                items.AddRange(Data.Instance.Family.AllFamilies
                    .Where(f => f.SpouseRelationship?.PrimaryMarriage?.FactDate != null && PrivacyHelper.IsRelationshipVisible(f.SpouseRelationship)
                        && PrivacyHelper.IsPersonVisible(f.Husband) && PrivacyHelper.IsPersonVisible(f.Wife))
                    .Select(f => Tuple.Create(f.SpouseRelationship.PrimaryMarriage.FactDate.StartMonth, f.SpouseRelationship.PrimaryMarriage.FactDate.StartDay ?? 0,
                        (object)string.Format("{0}, {2} {1}", NameOf(f.Husband), NameOf(f.Wife), Resources.Definitive_And),
                        f.SpouseRelationship.PrimaryMarriage.FactDate, f.SpouseRelationship.PrimaryMarriage.LocalizedTag)));
            }

            // Only dates that name a month and a day have an anniversary.
            var rows = items.Where(i => i.Item1 > 0 && i.Item2 > 0).OrderBy(i => i.Item1).ThenBy(i => i.Item2)
                .Select(i => new object[] { i.Item4.TextSummary, i.Item3, i.Item5,
                    i.Item4.StartYear.HasValue ? (DateTime.Now.Year - i.Item4.StartYear.Value).ToString(LocalizationManager.CurrentUICulture) : string.Empty })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Date, Resources.Reports_Name, Resources.Reports_Type, Resources.Reports_YearsSinceEvent }, rows);
        }

        /// <summary>
        /// The pictures and files of the tree the report may show, with their title, date,
        /// place and description.
        /// </summary>
        private XElement GetMultimediaList()
        {
            var rows = Data.Instance.Multimedia.Where(m => PrivacyHelper.IsFileVisible(m, _options.IsPrinting))
                .OrderBy(m => m.DisplayName)
                .Select(m => new object[]
                {
                    PackagedFile.IsImageFile(m) && !_options.IsTextOnly ? (object)InsertImage(m.FullyQualifiedPath, "", "", "") : string.Empty,
                    m.DisplayName ?? string.Empty,
                    m.FileName ?? string.Empty,
                    DateText(m.Properties?.Date),
                    m.Properties?.Place ?? string.Empty,
                    m.Properties?.Description ?? string.Empty
                })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Image, Resources.Reports_Title, Resources.Reports_FileName, Resources.Reports_Date, Resources.Reports_Place, Resources.Reports_Description }, rows);
        }

        private XElement GetRelativesList()
        {
            return CreatePersonRelativesContent();
        }

        /// <summary>
        /// The surnames of the tree with the number of people who bear each.
        /// </summary>
        private XElement GetSurnameList()
        {
            var closures = new QuerySelectors();
            var rows = VisiblePeople().Where(closures.HasSurname).GroupBy(closures.SurnameKey)
                .OrderBy(g => g.Key)
                .Select(g => new object[] { g.Key, closures.SurnameGroupCount(g).ToString(LocalizationManager.CurrentUICulture) })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Name, Resources.Reports_Count }, rows);
        }

        /// <summary>
        /// The surnames with their Soundex code, grouped by code so names that sound alike
        /// stand together.
        /// </summary>
        private XElement GetPhoneticSurnameList()
        {
            var closures = new QuerySelectors();
            var rows = VisiblePeople().Where(closures.HasSurname).Select(closures.SurnameKey).Distinct()
                .Select(s => new { Surname = s, Code = Soundex.Encode(s) })
                .OrderBy(s => s.Code).ThenBy(s => s.Surname)
                .Select(s => new object[] { s.Code, s.Surname })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Soundex, Resources.Reports_Name }, rows);
        }

        /// <summary>
        /// Every person with their father and mother.
        /// </summary>
        private XElement GetParentageList()
        {
            var rows = VisiblePeople().OrderBy(p => p.SortName)
                .Select(p => new object[] { GetPersonText(p, false, false), NameOf(PrivacyHelper.IsPersonVisible(p.Father) ? p.Father : null), NameOf(PrivacyHelper.IsPersonVisible(p.Mother) ? p.Mother : null) })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Name, Resources.Reports_FatherMale, Resources.Reports_MotherFemale }, rows);
        }

        /// <summary>
        /// The selected person's Y-chromosome, mitochondrial and autosomal tests.
        /// </summary>
        private XElement GetDNA()
        {
            Biology biology = _options.SelectedPerson?.Biology;
            if (biology == null)
            {
                return null;
            }
            XElement lists = HTMLOutput("div", "", false);
            string[] labels = { Resources.Reports_TestName, Resources.Reports_TestDescription };
            AddTableSection(lists, Resources.Reports_YChromosomeDNA, labels, biology.YDNA.Select(t => new object[] { t.TestName ?? string.Empty, t.TestDescription ?? string.Empty }));
            AddTableSection(lists, Resources.Reports_MitochondrialDNA, labels, biology.MtDNA.Select(t => new object[] { t.TestName ?? string.Empty, t.TestDescription ?? string.Empty }));
            AddTableSection(lists, Resources.Reports_AutosomalDNA, labels, biology.AtDNA.Select(t => new object[] { t.TestName ?? string.Empty, t.TestDescription ?? string.Empty }));
            return lists;
        }

        /// <summary>
        /// The people of the tree with their relationship to the selected person, as the
        /// relationship helper words it; people it finds no relationship for are left out.
        /// </summary>
        private XElement GetKinship()
        {
            Person selected = _options.SelectedPerson;
            var rows = VisiblePeople()
                .Select(p => new { Person = p, Text = RelationshipCalculationHelper.GetRelationshipString(selected, p) })
                .Select(a => new { a.Person, Text = string.IsNullOrEmpty(a.Text) ? RelationshipCalculationHelper.GetSpouseRelationshipString(selected, a.Person) : a.Text })
                .Where(a => !string.IsNullOrEmpty(a.Text))
                .OrderBy(a => a.Person.SortName)
                .Select(a => new object[] { GetPersonText(a.Person, false, false), a.Text })
                .ToList();
            if (Settings.Default.Reports_KinshipListSortDescending)
            {
                rows.Reverse();
            }
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Name, Resources.Reports_RelationshipToCurrentPerson }, rows);
        }

        /// <summary>
        /// The couples of the tree in the order of their marriage date, with date and place.
        /// </summary>
        private XElement GetMarriagesList()
        {
            var rows = Data.Instance.Family.AllFamilies
                .Where(f => f.SpouseRelationship != null && PrivacyHelper.IsRelationshipVisible(f.SpouseRelationship))
                .OrderBy(f => f.SpouseRelationship.PrimaryMarriage?.FactDate?.DisplayDate?.FirstDate ?? double.MaxValue)
                .Select(f =>
                {
                    Person first = Settings.Default.Reports_MarriageListSwapOrder ? f.Wife : f.Husband;
                    Person second = Settings.Default.Reports_MarriageListSwapOrder ? f.Husband : f.Wife;
                    Fact marriage = f.SpouseRelationship.PrimaryMarriage;
                    return new object[] { GetPersonText(first, false, false), GetPersonText(second, false, false), DateText(marriage?.FactDate), PlaceText(marriage) };
                })
                .ToList();
            if (Settings.Default.Reports_MarriageListSortDescending)
            {
                rows.Reverse();
            }
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Spouse, Resources.Reports_Spouse, Resources.Reports_MarriageDate, Resources.Reports_MarriagePlace }, rows);
        }

        /// <summary>
        /// Every note of the tree with text: those of people, facts, places, biology, names,
        /// relationships, associations, citations, authors, sources, repositories and files,
        /// each with its owner and kind.
        /// </summary>
        private XElement GetAllNotes()
        {
            var c = new QuerySelectors();
            IEnumerable<Person> people = Data.Instance.People;
            var entries = new List<db<string, string, string>>();
            entries.AddRange(people.Where(c.IsPersonVisible).SelectMany(c.PersonNotes, c.PairPersonNote).Where(c.PersonNoteHasText).Select(c.PersonNoteEntry));
            entries.AddRange(people.Where(c.IsFactNotePersonVisible).SelectMany(c.FactNotePersonFacts, c.PairFactNotePersonFact).SelectMany(c.FactNotes, c.PairFactNote).Where(c.FactNoteHasText).Select(c.FactNoteEntry));
            entries.AddRange(people.Where(c.IsPlaceNotePersonVisible).SelectMany(c.PlaceNotePersonFacts, c.PairPlaceNotePersonFact).SelectMany(c.PlaceNotes, c.PairPlaceNote).Where(c.PlaceNoteHasText).Select(c.PlaceNoteEntry));
            entries.AddRange(people.Where(c.IsBiologyNotePersonVisible).SelectMany(c.BiologyNotes, c.PairBiologyNote).Where(c.BiologyNoteHasText).Select(c.BiologyNoteEntry));
            entries.AddRange(people.Where(c.IsNameNotePersonVisible).SelectMany(c.PersonNames, c.PairPersonName).SelectMany(c.NameNotes, c.PairNameNote).Where(c.NameNoteHasText).Select(c.NameNoteEntry));
            entries.AddRange(people.Where(c.IsRelationshipNotePersonVisible).SelectMany(c.PersonRelationships, c.PairPersonRelationship).Where(c.IsVisibleNonSpouseRelationship).SelectMany(c.RelationshipNotes, c.PairRelationshipNote).Where(c.RelationshipNoteHasText).Select(c.RelationshipNoteEntry));
            entries.AddRange(people.Where(c.IsAssociationNotePersonVisible).SelectMany(c.PersonAssociations, c.PairPersonAssociation).SelectMany(c.AssociationNotes, c.PairAssociationNote).Where(c.AssociationNoteHasText).Select(c.AssociationNoteEntry));
            entries.AddRange(Data.Instance.Authors.SelectMany(c.AuthorNotes, c.PairAuthorNote).Where(c.AuthorNoteHasText).Select(c.AuthorNoteEntry));
            entries.AddRange(Data.Instance.Sources.SelectMany(c.SourceNotes, c.PairSourceNote).Where(c.SourceNoteHasText).Select(c.SourceNoteEntry));
            entries.AddRange(Data.Instance.Sources.SelectMany(c.SourceDataNotes, c.PairSourceDataNote).Where(c.SourceDataNoteHasText).Select(c.SourceDataNoteEntry));
            entries.AddRange(Data.Instance.Sources.SelectMany(c.SourceRepositories, c.PairSourceRepository).SelectMany(c.SourceRepositoryNotes, c.PairSourceRepositoryNote).Where(c.SourceRepositoryNoteHasText).Select(c.SourceRepositoryNoteEntry));
            entries.AddRange(Data.Instance.Repositories.SelectMany(c.RepositoryNotes, c.PairRepositoryNote).Where(c.RepositoryNoteHasText).Select(c.RepositoryNoteEntry));
            entries.AddRange(Data.Instance.Multimedia.Where(c.IsMediaVisible).SelectMany(c.MediaNotes, c.PairMediaNote).Where(c.MediaNoteHasText).Select(c.MediaNoteEntry));
            if (!entries.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Notes, Resources.Reports_Name, Resources.Reports_Type },
                entries.Select(e => new object[] { e.Text, e.Owner, e.Category }));
        }

        /// <summary>
        /// The research tasks of the chosen source and repository (any where blank), open ones only
        /// unless completed tasks are to be shown.
        /// </summary>
        private XElement GetToDoList()
        {
            var rows = Data.Instance.Tasks
                .Where(t => Settings.Default.Reports_ToDoListShowCompletedTasks || t.Status != TaskStatus.Completed)
                .Where(t => (string.IsNullOrWhiteSpace(_options.TaskSourceId) || t.SourceId == _options.TaskSourceId) && (string.IsNullOrWhiteSpace(_options.TaskRepositoryId) || t.RepositoryId == _options.TaskRepositoryId))
                .Select(t => new object[]
                {
                    t.Title ?? string.Empty,
                    t.Description ?? string.Empty,
                    t.Status == TaskStatus.Custom ? t.CustomStatus ?? string.Empty : t.Status.LocalizedValue(),
                    t.Priority.LocalizedValue(),
                    t.Category ?? string.Empty,
                    DateText(t.ReviewDate),
                    Settings.Default.Reports_ToDoListShowNotes ? NoteHelper.GetNotesText(t.Notes) : string.Empty
                })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Title, Resources.Reports_Description, Resources.Reports_Status, Resources.Reports_Priority, Resources.Reports_Category, Resources.Reports_ReviewDate, Resources.Reports_Notes }, rows);
        }

        /// <summary>
        /// The sources of the tree with their author, publisher and repositories.
        /// </summary>
        private XElement GetSources()
        {
            var rows = Data.Instance.Sources.OrderBy(s => s.Title)
                .Select(s => new object[]
                {
                    s.Title ?? string.Empty,
                    s.Author ?? string.Empty,
                    s.Publisher ?? string.Empty,
                    string.Join(", ", (s.Repositories ?? Enumerable.Empty<SourceRepositoryCitation>())
                        .Select(r => Data.Instance.Repositories.Find(r.RepositoryId)?.Title).Where(n => !string.IsNullOrEmpty(n)))
                })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Title, Resources.Reports_Author, Resources.Reports_Source, Resources.Reports_Repositories }, rows);
        }

        #endregion

        #region Person and family sections

        /// <summary>
        /// Birth, death and age of the person, as far as privacy lets them be shown.
        /// </summary>
        private XElement CreatePersonStatisticsContent(Person person)
        {
            if (person == null || !PrivacyHelper.IsPersonVisible(person))
            {
                return null;
            }
            var rows = new List<object[]>();
            if (PrivacyHelper.IsBirthInformationVisible(person, false))
            {
                rows.Add(new object[] { Resources.Reports_BirthDate, DateText(person.BirthDate) });
            }
            if (PrivacyHelper.IsFactVisible(person, person.Birth))
            {
                rows.Add(new object[] { Resources.Reports_BirthPlace, PlaceText(person.Birth) });
            }
            if (PrivacyHelper.IsDeathInformationVisible(person, false))
            {
                rows.Add(new object[] { Resources.Reports_DeathDate, DateText(person.DeathDate) });
            }
            if (PrivacyHelper.IsFactVisible(person, person.Death))
            {
                rows.Add(new object[] { Resources.Reports_DeathPlace, PlaceText(person.Death) });
            }
            if (PrivacyHelper.IsLifespanVisible(person))
            {
                rows.Add(new object[] { Resources.Reports_Age, AgeText(person.Age) });
            }
            if (!rows.Any())
            {
                return null;
            }
            XElement table = HTMLOutput("table", null, true, new HTMLAttribute("class", "table"));
            foreach (object[] row in rows)
            {
                table.Add(GetHTMLRow(row, null, null, true));
            }
            return table;
        }

        /// <summary>
        /// The selected person's parents, siblings, half-siblings, partners and children, each
        /// with the relationship word.
        /// </summary>
        private XElement CreatePersonRelativesContent()
        {
            Person person = _options.SelectedPerson;
            if (person == null)
            {
                return null;
            }
            bool[] columns =
            {
                Settings.Default.Reports_RelativesShowPictures && !_options.IsTextOnly, true, true,
                Settings.Default.Reports_RelativesShowBirthDate, Settings.Default.Reports_RelativesShowBirthPlace,
                Settings.Default.Reports_RelativesShowDeathDate, Settings.Default.Reports_RelativesShowDeathPlace
            };
            string[] labels = { Resources.Reports_Image, Resources.Reports_Name, Resources.Reports_RelationshipToCurrentPerson, Resources.Reports_BirthDate, Resources.Reports_BirthPlace, Resources.Reports_DeathDate, Resources.Reports_DeathPlace };
            var relatives = GetSourcePersonRelations(person).Where(r => PrivacyHelper.IsPersonVisible(r.Item1)).ToList();
            if (!relatives.Any())
            {
                return null;
            }
            XElement table = HTMLOutput("table", null, true, new HTMLAttribute("class", "table"));
            table.Add(GetHTMLHeaderRow(labels, columns));
            foreach (Tuple<Person, string> relative in relatives)
            {
                Person p = relative.Item1;
                table.Add(GetHTMLRow(new object[]
                {
                    columns[0] ? (object)InsertImage(p) : string.Empty,
                    GetPersonText(p, false, false),
                    relative.Item2,
                    PrivacyHelper.IsBirthInformationVisible(p, false) ? DateText(p.BirthDate) : string.Empty,
                    PrivacyHelper.IsFactVisible(p, p.Birth) ? PlaceText(p.Birth) : string.Empty,
                    PrivacyHelper.IsDeathInformationVisible(p, false) ? DateText(p.DeathDate) : string.Empty,
                    PrivacyHelper.IsFactVisible(p, p.Death) ? PlaceText(p.Death) : string.Empty
                }, columns, null, false));
            }
            return table;
        }

        /// <summary>
        /// A table of facts (person, fact, date, place) in date order; facts without a date come
        /// last. Facts hidden by privacy are left out.
        /// </summary>
        private static XElement CreateFactsTable(IEnumerable<Tuple<Person, Fact>> facts)
        {
            var rows = facts.Where(f => f.Item2 != null && PrivacyHelper.IsFactVisible(f.Item1, f.Item2))
                .OrderBy(f => f.Item2.FactDate?.DisplayDate?.FirstDate ?? double.MaxValue)
                .Select(f => new object[] { NameOf(f.Item1), f.Item2.LocalizedTag, DateText(f.Item2.FactDate), PlaceText(f.Item2) })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Name, Resources.Reports_Fact, Resources.Reports_Date, Resources.Reports_Place }, rows);
        }

        private XElement CreatePersonFactContent()
        {
            Person person = _options.SelectedPerson;
            if (person == null || !PrivacyHelper.IsPersonVisible(person))
            {
                return null;
            }
            return CreateFactsTable(person.AllIndividualFacts.Select(f => Tuple.Create(person, f)));
        }

        /// <summary>
        /// The facts of the family: the couple's own facts, then those of its members.
        /// </summary>
        private XElement GetBodyFacts()
        {
            Family family = _options.SelectedFamily;
            if (family == null)
            {
                return null;
            }
            var facts = new List<Tuple<Person, Fact>>();
            if (family.SpouseRelationship != null && PrivacyHelper.IsRelationshipVisible(family.SpouseRelationship))
            {
                facts.AddRange((family.SpouseRelationship.Facts ?? Enumerable.Empty<Fact>()).Select(f => Tuple.Create(family.Husband ?? family.Wife, f)));
            }
            List<Person> people = Settings.Default.Reports_FamilyIncludeNonBiologicalChildren ? family.AllPeopleAndNonBiological : family.AllPeople;
            facts.AddRange(people.Where(p => PrivacyHelper.IsPersonVisible(p)).SelectMany(p => p.AllIndividualFacts, (p, f) => Tuple.Create(p, f)));
            return CreateFactsTable(facts);
        }

        /// <summary>
        /// The people who witnessed the selected person's events.
        /// </summary>
        private XElement CreateWitnessesToEventsElement()
        {
            Person person = _options.SelectedPerson;
            var rows = person.AllIndividualFacts.Where(f => PrivacyHelper.IsFactVisible(person, f))
                .SelectMany(f => f.Witnesses, (f, w) => new { Fact = f, Witness = w, Person = Data.Instance.People.Find(w.PersonId) })
                .Where(a => a.Person != person && (a.Person == null || PrivacyHelper.IsPersonVisible(a.Person)))
                .Select(a => new object[] { a.Person != null ? (object)GetPersonText(a.Person, false, false) : a.Witness.PersonName ?? string.Empty, a.Witness.Type.LocalizedValue(), a.Fact.LocalizedTag, DateText(a.Fact.FactDate) })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Witness, Resources.Reports_Role, Resources.Reports_Fact, Resources.Reports_Date }, rows);
        }

        /// <summary>
        /// The events of other people that the selected person witnessed.
        /// </summary>
        private XElement CreateWitnessedEventsElement()
        {
            Person person = _options.SelectedPerson;
            var rows = VisiblePeople().Where(p => p != person)
                .SelectMany(p => p.AllIndividualFacts.Where(f => PrivacyHelper.IsFactVisible(p, f)), (p, f) => new { Person = p, Fact = f })
                .SelectMany(a => a.Fact.Witnesses.Where(w => StringExtensions.EqualsOrBothEmpty(w.PersonId, person.Id, false)), (a, w) => new object[] { GetPersonText(a.Person, false, false), w.Type.LocalizedValue(), a.Fact.LocalizedTag, DateText(a.Fact.FactDate) })
                .ToList();
            if (!rows.Any())
            {
                return null;
            }
            return CreateTable(new[] { Resources.Reports_Person, Resources.Reports_Role, Resources.Reports_Fact, Resources.Reports_Date }, rows);
        }

        /// <summary>
        /// The cell of one day of the calendar: the day's number, then each birthday or
        /// anniversary falling on that day in an earlier or the same year.
        /// </summary>
        private XElement CreateCalendarDayCell(Date day, CalendarDescriptor descriptor, IEnumerable<CalendarItem> items)
        {
            double fixedDate = DateHelpers.GetFixedDate(descriptor, day).Value;
            XElement cell = new XElement("td", new XElement("div", day.Day));
            foreach (CalendarItem item in items)
            {
                double eventDate = item.CalculateYearOffset();
                Date date = DateHelpers.GetDate(descriptor, eventDate);
                if (date.Month == day.Month && date.Day == day.Day && eventDate <= fixedDate)
                {
                    cell.Add(new XElement("div", CreateCalendarCell(item, fixedDate).Nodes()));
                }
            }
            return cell;
        }

        #endregion

        #region Parent-child relationships

        private static void AddParentChildCounts(XElement lists)
        {
            AddCountSection(lists, Heading("Reports_ParentChildCounts"), Resources.Reports_Children, VisiblePeople().GroupBy(p => p.Children.Count));
        }

        private static void AddChildlessPeople(XElement lists)
        {
            AddPeopleSection(lists, Heading("Reports_ChildlessPeople"), VisiblePeople().Where(p => !p.HasChildren));
        }

        /// <summary>
        /// The ten people with the most children.
        /// </summary>
        private static void AddLargestFamilies(XElement lists)
        {
            AddPeopleSection(lists, Heading("Reports_LargestFamilies"),
                VisiblePeople().Where(p => p.HasChildren).OrderByDescending(p => p.Children.Count).Take(10),
                p => p.Children.Count.ToString(LocalizationManager.CurrentUICulture));
        }

        private static void AddAdoptedChildren(XElement lists)
        {
            AddChildrenOfModifier(lists, Heading("Reports_AdoptedChildren"), ParentChildModifier.Adopted);
        }

        private static void AddStepChildren(XElement lists)
        {
            AddChildrenOfModifier(lists, Heading("Reports_StepChildren"), ParentChildModifier.Step);
        }

        private static void AddFosterChildren(XElement lists)
        {
            AddChildrenOfModifier(lists, Heading("Reports_FosterChildren"), ParentChildModifier.Foster);
        }

        private static void AddGuardianships(XElement lists)
        {
            AddChildrenOfModifier(lists, Heading("Reports_Guardianships"), ParentChildModifier.Guardian);
        }

        /// <summary>
        /// Each parent's age at the birth of the first and of the last child.
        /// </summary>
        private static void AddParentAges(XElement lists)
        {
            AddTableSection(lists, Heading("Reports_ParentAges"), new[] { Resources.Reports_Name, Resources.Reports_Age, Resources.Reports_Age },
                VisiblePeople().Where(p => p.HasChildren && PrivacyHelper.IsLifespanVisible(p) && p.AgeAtFirstChild.HasValue)
                    .Select(p => new object[] { GetPersonText(p, false, false), AgeText(p.AgeAtFirstChild), AgeText(p.AgeAtLastChild) }));
        }

        private static void AddChildrenWithoutParents(XElement lists)
        {
            AddPeopleSection(lists, Heading("Reports_ChildrenWithoutParents"), VisiblePeople().Where(p => !p.HasParents));
        }

        /// <summary>
        /// Parents who are the only natural parent recorded for one of their children.
        /// </summary>
        private static void AddSingleParents(XElement lists)
        {
            AddPeopleSection(lists, Heading("Reports_SingleParents"),
                VisiblePeople().Where(p => p.NaturalChildren.Any(c => c.NaturalParents.Count == 1)));
        }

        /// <summary>
        /// People born on the same day as a sibling, with those siblings.
        /// </summary>
        private static void AddMultipleBirths(XElement lists)
        {
            AddPeopleSection(lists, Resources.Reports_PeopleBornOnSameDayAsASibling, VisiblePeople().Where(p => p.HasTwin),
                p => string.Join(", ", p.Twins.Where(t => PrivacyHelper.IsPersonVisible(t)).Select(NameOf)));
        }

        #endregion

        #region Spouse relationships

        private static void AddSpouseCounts(XElement lists)
        {
            AddCountSection(lists, Heading("Reports_SpouseCounts"), Resources.Reports_Spouses, VisiblePeople().GroupBy(p => p.Spouses.Count));
        }

        private static void AddMarriageAges(XElement lists)
        {
            AddTableSection(lists, Heading("Reports_MarriageAges"), new[] { Resources.Reports_Name, Resources.Reports_Age, Resources.Reports_Age },
                VisiblePeople().Where(p => p.HasSpouse && PrivacyHelper.IsLifespanVisible(p) && p.AgeAtFirstMarriage().HasValue)
                    .OrderBy(p => p.AgeAtFirstMarriage())
                    .Select(p => new object[] { GetPersonText(p, false, false), AgeText(p.AgeAtFirstMarriage()), AgeText(p.AgeAtLastMarriage) }));
        }

        /// <summary>
        /// How long each marriage lasted: from the marriage to the divorce, to the first death of
        /// the two, or to today while both live.
        /// </summary>
        private void AddMarriageDurations(XElement lists)
        {
            var rows = Data.Instance.Family.AllFamilies
                .Where(f => f.Husband != null && f.Wife != null && f.SpouseRelationship?.PrimaryMarriage?.FactDate?.FirstDate != null
                    && PrivacyHelper.IsRelationshipVisible(f.SpouseRelationship) && PrivacyHelper.IsPersonVisible(f.Husband) && PrivacyHelper.IsPersonVisible(f.Wife))
                .Select(f =>
                {
                    CustomDate start = f.SpouseRelationship.PrimaryMarriage.FactDate;
                    CustomDate end = new[] { f.SpouseRelationship.PrimaryDivorce?.FactDate, f.Husband.DeathDate, f.Wife.DeathDate }
                        .Where(d => d?.FirstDate != null).OrderBy(d => d.FirstDate).FirstOrDefault();
                    Age duration = end != null
                        ? AgeCalculator.CalculateDifference(start, end, _options.CalendarDescriptor)
                        : AgeCalculator.CalculateDifference(DateHelpers.FromFirstDate(_options.CalendarDescriptor, start.FirstDate.Value),
                            DateHelpers.FromFirstDate(_options.CalendarDescriptor, DateHelpers.NowAsDouble()), _options.CalendarDescriptor);
                    return new { Family = f, Years = duration?.Years };
                })
                .Where(a => a.Years.HasValue)
                .OrderByDescending(a => a.Years)
                .Select(a => new object[] { string.Format("{0}, {2} {1}", NameOf(a.Family.Husband), NameOf(a.Family.Wife), Resources.Definitive_And), Math.Floor(a.Years.Value).ToString(LocalizationManager.CurrentUICulture) });
            AddTableSection(lists, Heading("Reports_MarriageDurations"), new[] { Resources.Reports_Spouses, Resources.Reports_Ages }, rows);
        }

        #endregion

        #region Dates and ages

        /// <summary>
        /// The ten oldest living people.
        /// </summary>
        private static void AddOldestLiving(XElement lists)
        {
            AddPeopleSection(lists, Heading("Reports_OldestLiving"),
                VisiblePeople().Where(p => p.IsLiving && p.Age.HasValue && PrivacyHelper.IsLifespanVisible(p)).OrderByDescending(p => p.Age).Take(10),
                p => AgeText(p.Age));
        }

        /// <summary>
        /// The ten deceased people who lived longest.
        /// </summary>
        private static void AddLongestLived(XElement lists)
        {
            AddPeopleSection(lists, Heading("Reports_LongestLived"),
                VisiblePeople().Where(p => !p.IsLiving && p.Age.HasValue && PrivacyHelper.IsLifespanVisible(p)).OrderByDescending(p => p.Age).Take(10),
                p => AgeText(p.Age));
        }

        /// <summary>
        /// The ten people who died youngest.
        /// </summary>
        private static void AddYoungestDeaths(XElement lists)
        {
            AddPeopleSection(lists, Heading("Reports_YoungestDeaths"),
                VisiblePeople().Where(p => !p.IsLiving && p.Age.HasValue && PrivacyHelper.IsLifespanVisible(p)).OrderBy(p => p.Age).Take(10),
                p => AgeText(p.Age));
        }

        private static void AddBirthDecades(XElement lists)
        {
            AddCountSection(lists, Heading("Reports_BirthDecades"), Resources.Reports_Born,
                VisiblePeople().Where(p => p.BirthDate?.Year != null && PrivacyHelper.IsBirthInformationVisible(p, false)).GroupBy(p => p.BirthDate.Year.Value / 10 * 10));
        }

        private static void AddDeathDecades(XElement lists)
        {
            AddCountSection(lists, Heading("Reports_DeathDecades"), Resources.Reports_Died,
                VisiblePeople().Where(p => p.DeathDate?.Year != null && PrivacyHelper.IsDeathInformationVisible(p, false)).GroupBy(p => p.DeathDate.Year.Value / 10 * 10));
        }

        /// <summary>
        /// The average age at death of all deceased people, of the men and of the women.
        /// </summary>
        private static void AddAverageLifespans(XElement lists)
        {
            List<Person> deceased = VisiblePeople().Where(p => !p.IsLiving && p.Age.HasValue && PrivacyHelper.IsLifespanVisible(p)).ToList();
            Func<IEnumerable<Person>, string> average = people => people.Any()
                ? Math.Round(people.Average(p => p.Age.Value), 1).ToString(LocalizationManager.CurrentUICulture)
                : string.Empty;
            AddTableSection(lists, Heading("Reports_AverageLifespans"), new[] { Resources.Reports_General, Resources.Reports_Males, Resources.Reports_Females },
                new[] { new object[] { average(deceased), average(deceased.Where(p => p.Gender == Gender.Male)), average(deceased.Where(p => p.Gender == Gender.Female)) } });
        }

        #endregion

        #region Discrepancies

        /// <summary>
        /// Finds the loops in the tree, where following natural children from a person leads
        /// back to that person. Each loop is listed once, as the people from one ancestor down
        /// to the last child, whose child is the first again.
        /// </summary>
        private static IEnumerable<IEnumerable<Person>> detectAncestralLoops()
        {
            var loops = new List<List<Person>>();
            var seen = new HashSet<string>();
            foreach (Person start in Data.Instance.People)
            {
                foreach (IEnumerable<Person> path in TreeHelper.EnumerateHierarchyPreorderDepthFirst(start, p => p.NaturalChildren))
                {
                    List<Person> line = path.ToList();
                    Person last = line[line.Count - 1];
                    if (line.Count > 1 && last.NaturalChildren.Contains(start))
                    {
                        // The same loop is found from each of its members; the sorted ids name it.
                        string key = string.Join("/", line.Select(p => p.Id).OrderBy(id => id, StringComparer.Ordinal));
                        if (seen.Add(key))
                        {
                            loops.Add(line);
                        }
                    }
                }
            }
            return loops;
        }

        /// <summary>
        /// A row of a fact's name and date, with the given class (empty for none).
        /// </summary>
        private static XElement WriteTableBodyRowsList(string tag, string date, string rowClass)
        {
            XElement row = GetHTMLRow(new object[] { tag ?? string.Empty, date ?? string.Empty }, null, null, false);
            if (!string.IsNullOrEmpty(rowClass))
            {
                row.SetAttributeValue("class", rowClass);
            }
            return row;
        }

        /// <summary>
        /// A link with the given text that leads to the person's entry in the page.
        /// </summary>
        private static XElement HTML_PersonLink(string text, string className, string href, string personId)
        {
            return HTMLOutput("a", text, false,
                new HTMLAttribute("class", className),
                new HTMLAttribute("href", string.IsNullOrEmpty(href) ? "#" + personId : href));
        }

        #endregion
    }
}
