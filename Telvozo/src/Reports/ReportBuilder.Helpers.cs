using System.Linq;
using System.Runtime.CompilerServices;

namespace Reports
{
    internal partial class ReportBuilder
    {
        /// <summary>
        /// Call-site slots for the dynamic member reads in the DelegateCache; each is created on
        /// first use and then reused.
        /// </summary>
        private static class DynamicCallSites
        {
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite03;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite04;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite05;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite06;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite07;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite08;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite09;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite10;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite11;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite12;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite13;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite14;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite15;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite16;
        }

        private sealed partial class DelegateCache
        {
            /// <summary>
            /// The one shared instance, made by the static constructor; its methods serve the
            /// report queries as delegates.
            /// </summary>
            internal static readonly DelegateCache SortKeySelectors;

            // Parentage list: a person's parent links are grouped by the label of their modifier
            // (natural, adopted, ...), a custom modifier giving its own text.
            internal string GetParentChildDescription(Telvozo.MyFamilyTree.ParentChildLink l) { return GetEnumLabel(l.ParentChildModifier, l.CustomParentChildModifier, Telvozo.MyFamilyTree.ParentChildModifier.Custom); }
            internal string GetParentChildDescriptionAlt(Telvozo.MyFamilyTree.ParentChildLink l) { return GetEnumLabel(l.ParentChildModifier, l.CustomParentChildModifier, Telvozo.MyFamilyTree.ParentChildModifier.Custom); }

            // Birthday calendar, marriages of couples still together: the link with its two
            // people, then its primary marriage fact, then that fact's date.
            internal SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person> CreateSpouseLinkSelection(SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person> a) { return new SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>(a, a.relationship.Spouse); }
            internal MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact> CreateMarriageSelection(SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person> a) { return new MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>(a, a.link().relationship.PrimaryMarriage); }
            internal bool IsCurrentLivingCouple(MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact> a)
            {
                Telvozo.MyFamilyTree.SpouseLink relationship = a.couple().link().relationship;
                return relationship.SpouseRelationshipStatus == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current
                       && PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(relationship)
                       && a.couple().link().wife.IsLiving && a.couple().husband.IsLiving
                       && PersonVisibility.PrivacyFilter.IsPersonVisible(a.couple().link().wife)
                       && PersonVisibility.PrivacyFilter.IsPersonVisible(a.couple().husband)
                       && a.marriage != null
                       && PersonVisibility.PrivacyFilter.IsSpouseFactVisible(relationship, a.marriage);
            }
            internal PersonFactDatePair<MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate> CreateMarriageDateSelection(MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact> a) { return new PersonFactDatePair<MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate>(a, a.marriage?.FactDate?.DisplayDate); }
            internal CalendarEntry BuildHusbandWifeEvent(PersonFactDatePair<MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate> a)
            {
                CalendarEntry entry = new CalendarEntry
                {
                    Person = a.item().couple().link().wife,
                    Spouse = a.item().couple().husband,
                    Tag = a.item().marriage.Tag
                };
                entry.Date = a.startDate;
                return entry;
            }

            // Birthday calendar, marriages ended by a death: same steps, from the link's person.
            internal SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person> CreateSpouseLinkPairing(Telvozo.MyFamilyTree.SpouseLink relationship) { return new SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>(relationship, relationship.Person); }
            internal PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person> CreateSpouseLinkWithSpouse(SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person> a) { return new PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>(a, a.relationship.Spouse); }
            internal MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact> CreatePersonMarriageSelection(PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person> a) { return new MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>(a, a.link().relationship.PrimaryMarriage); }
            internal PersonFactDatePair<MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate> CreatePersonMarriageDateSelection(MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact> a) { return new PersonFactDatePair<MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate>(a, a.marriage?.FactDate?.DisplayDate); }
            internal CalendarEntry BuildPersonMarriageEvent(PersonFactDatePair<MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate> a)
            {
                CalendarEntry entry = new CalendarEntry
                {
                    Person = a.item().couple().link().husband,
                    Spouse = a.item().couple().wife,
                    Tag = a.item().marriage.Tag
                };
                entry.Date = a.startDate;
                return entry;
            }

            internal int GetMonthIndex(CalendarMonthValue<Telvozo.MyFamilyTree.CalendarDate, System.Xml.Linq.XElement> m) { return m.FirstDayOfMonth.Month; }

            internal static System.Func<Telvozo.MyFamilyTree.Person, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Person>> PersonToPersons2;

            // A person takes part in the date checks only when the day in question is known.
            internal bool HasBirthDay(PersonBirthDay<Telvozo.MyFamilyTree.Person, double?> a) { return a.day.HasValue; }
            internal bool HasBirthDay(PersonAge2<Telvozo.MyFamilyTree.Person, double?> a) { return a.day.HasValue; }
            internal bool HasDeathDay(PersonBirthDay<Telvozo.MyFamilyTree.Person, double?> a) { return a.day.HasValue; }
            internal bool HasChildBirthDay(PersonAge2<Telvozo.MyFamilyTree.Person, double?> a) { return a.day.HasValue; }
            internal bool HasParentDeathDay(PersonBirthDay<Telvozo.MyFamilyTree.Person, double?> a) { return a.day.HasValue; }
            internal bool HasSiblingBirthDay(PersonBirthDay<Telvozo.MyFamilyTree.Person, double?> a) { return a.day.HasValue; }
            internal bool HasDateValue(double? d) { return d.HasValue; }

            // Parentage list sort keys: the person, the joined parent names, the link description.
            internal object GetFullNameDisplay(System.Tuple<Telvozo.MyFamilyTree.Person, string, string> t) { return t.Item1.DisplayName; }
            internal object GetTupleFirst(System.Tuple<Telvozo.MyFamilyTree.Person, string, string> t) { return t.Item2; }
            internal object GetTupleSecond(System.Tuple<Telvozo.MyFamilyTree.Person, string, string> t) { return t.Item3; }
            internal object GetSortNameDisplay(System.Tuple<Telvozo.MyFamilyTree.Person, string, string> t) { return t.Item1.SortName; }

            // Descendant numbering: entries sort by their number text, and the depth is one more
            // than the number of dots in it.
            internal string GetTupleText(System.Tuple<Telvozo.MyFamilyTree.Person, string, bool> t) { return t.Item2; }
            internal bool IsDotChar(char c) { return c == '.'; }

            // Distinctive people: each list first narrows to the people the test can apply to.
            internal bool IsFeaturedPerson(Telvozo.MyFamilyTree.Person p) { return p.HasChildren; }
            internal bool HasManyRelations(Telvozo.MyFamilyTree.Person p) { return p.Children.Count() > 4; }
            internal bool IsFeaturedPersonForList(Telvozo.MyFamilyTree.Person p) { return !p.IsLiving; }
            internal bool IsOverEighty(Telvozo.MyFamilyTree.Person p) { return p.Age > 80; }
            internal bool IsLivingPerson(Telvozo.MyFamilyTree.Person p) { return !p.IsLiving; }
            internal bool IsUnderTen(Telvozo.MyFamilyTree.Person p) { return p.Age < 10; }
            // Young parents are judged by the age at the first child, older parents by the age at
            // the last child, so one person can be in both lists.
            internal bool IsFeaturedPersonForGrid(Telvozo.MyFamilyTree.Person p) { return p.HasChildren; }
            internal PersonAge<Telvozo.MyFamilyTree.Person, int?> CreateAgeRecord(Telvozo.MyFamilyTree.Person p) { return new PersonAge<Telvozo.MyFamilyTree.Person, int?>(p, Calculations.AgeCalculator.GetFirstChildAgeYears(p)); }
            internal bool IsMinor(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.age < 18; }
            internal Telvozo.MyFamilyTree.Person GetPersonFromAge(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.p; }
            internal bool IsLivingPersonForAge(Telvozo.MyFamilyTree.Person p) { return p.HasChildren; }
            internal PersonAge<Telvozo.MyFamilyTree.Person, int?> CreateAgeRecordWithDelta(Telvozo.MyFamilyTree.Person p) { return new PersonAge<Telvozo.MyFamilyTree.Person, int?>(p, Calculations.AgeCalculator.GetLastChildAgeYears(p)); }
            internal bool IsOverForty(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.age > 40; }
            internal Telvozo.MyFamilyTree.Person GetPersonFromAgeRecord(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.p; }
            internal bool IsLivingPersonForAgeCheck(Telvozo.MyFamilyTree.Person p) { return p.HasSpouse; }
            internal PersonAge<Telvozo.MyFamilyTree.Person, int?> CreateAgeRecordWithSecondary(Telvozo.MyFamilyTree.Person p) { return new PersonAge<Telvozo.MyFamilyTree.Person, int?>(p, Calculations.AgeCalculator.GetFirstSpouseAgeYears(p)); }
            internal bool IsUnderEighteen(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.age < 18; }
            internal Telvozo.MyFamilyTree.Person GetPersonFromAgeSecond(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.p; }
            internal bool IsFeaturedPersonForAge(Telvozo.MyFamilyTree.Person p) { return p.HasSpouse; }
            internal PersonAge<Telvozo.MyFamilyTree.Person, int?> CreateAgeRecordSecondary(Telvozo.MyFamilyTree.Person p) { return new PersonAge<Telvozo.MyFamilyTree.Person, int?>(p, Calculations.AgeCalculator.GetLastSpouseAgeYears(p)); }
            internal bool IsOverFortySecond(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.age > 40; }
            internal Telvozo.MyFamilyTree.Person GetPersonFromAgeThird(PersonAge<Telvozo.MyFamilyTree.Person, int?> a) { return a.p; }
            internal bool IsFeaturedPersonForSpouse(Telvozo.MyFamilyTree.Person p) { return p.HasSpouse; }
            internal bool HasMoreThanTwoRelations2(Telvozo.MyFamilyTree.Person p) { return p.HasMoreThanTwoSpouses; }
            internal bool IsFeaturedPersonForAgeGroup(Telvozo.MyFamilyTree.Person p) { return p.HasSiblings; }
            internal bool IsSurnamed(Telvozo.MyFamilyTree.Person p) { return p.HasTwin; }

            // Surname list: people are grouped by the surname of their primary name.
            internal bool HasNonEmptyName(Telvozo.MyFamilyTree.Person p) { return !string.IsNullOrWhiteSpace(p.PrimaryName.Surname); }
            internal string GetNameString(Telvozo.MyFamilyTree.Person p) { return p.PrimaryName.Surname; }
            internal int CountGroupMembers(System.Linq.IGrouping<string, Telvozo.MyFamilyTree.Person> g) { return g.Count(); }
            internal bool IsMalePerson(Telvozo.MyFamilyTree.Person p) { return p.Biology.Sex == Telvozo.MyFamilyTree.Sex.Male; }
            internal bool IsFemalePerson2(Telvozo.MyFamilyTree.Person p) { return p.Biology.Sex == Telvozo.MyFamilyTree.Sex.Female; }
            internal double? GetMinDate(Telvozo.MyFamilyTree.Person p) { return p.BirthDate?.DisplayDate?.FirstDate; }
            internal double? GetMaxDate(Telvozo.MyFamilyTree.Person p) { return p.DeathDate?.DisplayDate?.FirstDate; }
        }

        internal static System.String GetReportText(System.Int32 a) { return Localization3.StringTable.GetString(a); }
        internal static void AddChildElement(System.Object a, System.Object b) { ((System.Xml.Linq.XContainer)a).Add(b); }
        internal static System.Object GetSettings() { return Telvozo.MyFamilyTree.Properties.Settings.Default; }
        internal static System.Object GetDataInstance() { return global::FamilyTree.Persistence.FamilyTreeContext.Instance; }
        internal static System.Object GetCurrentCulture() { return System.Globalization.CultureInfo.CurrentCulture; }
        internal static System.Object GetInvariantCulture() { return System.Globalization.CultureInfo.InvariantCulture; }
        internal static System.Object GetSelectedPerson(System.Object a) { return ((Model.WebReportViewModel)a).SelectedPerson; }
        internal static System.Object GetSelectedFamily(System.Object a) { return ((Model.WebReportViewModel)a).SelectedFamily; }
        internal static Telvozo.MyFamilyTree.WebReportType GetReportType(System.Object a) { return ((Model.WebReportViewModel)a).ReportType; }
        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetCalendarDescriptorOf(System.Object a) { return ((Model.WebReportViewModel)a).CalendarDescriptor; }
        internal static void SetCalendarDescriptor(System.Object a, System.Object b) { ((Model.WebReportViewModel)a).CalendarDescriptor = (Telvozo.MyFamilyTree.CalendarDescriptor)b; }
        internal static System.Boolean IsReportEmpty(System.Object a) { return ((Model.WebReportViewModel)a).IncludeChildren; }
        internal static System.Boolean IsReportEnabled(System.Object a) { return ((Model.WebReportViewModel)a).IncludeSources; }
        internal static System.Object GetReportId(System.Object a) { return ((Model.WebReportViewModel)a).ReportSubtitle; }
        internal static System.Double GetReportValue(System.Object a) { return ((Model.WebReportViewModel)a).DpiScaleY; }
        internal static void ShowReport(System.Object a) { Telvozo.MyFamilyTree.OneDriveFilesOnDemandHelper.MakeDirectory((System.String)a); }
        internal static void OpenReportFile(System.Object a) { FileIo.FileHelpers.DeleteFilesRecursively(a); }
        internal static void CloseReportFile(System.Object a) { FileIo.FileHelpers.DeleteFileIfNotBlank(a); }
        internal static System.Object GetCalendarDescriptor(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_CalendarDescriptor; }
        internal static System.Object FormatMessage3(System.Object a, System.Object b, System.Object c) { return string.Format((System.IFormatProvider)a, (string)b, c); }
        internal static System.Object FormatMessage4(System.Object a, System.Object b, System.Object c, System.Object d) { return string.Format((System.IFormatProvider)a, (string)b, c, d); }
        internal static System.Object FormatMessage5(System.Object a, System.Object b, System.Object c, System.Object d, System.Object e) { return string.Format((System.IFormatProvider)a, (string)b, c, d, e); }
        internal static System.Boolean IsBlank(System.Object a) { return string.IsNullOrWhiteSpace((string)a); }
        internal static System.Object CombinePath(System.Object a, System.Object b) { return System.IO.Path.Combine((string)a, (string)b); }
        internal static System.Object GetFactDate(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).FactDate; }
        internal static System.Object GetCustomDateSummary(System.Object a) { return ((Telvozo.MyFamilyTree.CustomDate)a).TextSummary; }
        internal static System.Object GetFactLocalizedTag(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).LocalizedTag; }
        internal static System.Object GetObjectId(System.Object a) { return ((Telvozo.MyFamilyTree.ObjectBase)a).Id; }
        internal static System.Object GetBirthDate(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).BirthDate; }
        internal static System.Object GetDeathDate(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).DeathDate; }
        internal static System.Object ToXName(System.Object a) { return (System.Xml.Linq.XName)(string)a; }
        internal static System.Object GetDefaultValue() { return BuildEmptyElement(); }
        internal static System.Boolean MoveEnumerator(System.Object a) { return ((System.Collections.IEnumerator)a).MoveNext(); }
        internal static void DisposeEnumerator(System.Object a) { ((System.IDisposable)a).Dispose(); }
        internal static System.Boolean IsNotEmpty(System.Object a) { return a != null; }
        internal static System.Object GetFullPath(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).FullyQualifiedPath; }
        internal static System.Object GetNoDataTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoData; }
        internal static System.Object GetNoResultsTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoResultsFound; }
        internal static System.Boolean GetNoParentsEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesPeopleWithNoParents; }
        internal static System.Boolean GetTooYoungMotherEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesMothersWhoBoreChildrenTooYoung; }
        internal static System.Boolean GetTooOldMotherEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesMothersWhoBoreChildrenTooOld; }
        internal static System.Boolean GetChildAfterMotherDeathEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesChildrenBornAfterMothersDeath; }
        internal static System.Boolean GetChildBeforeMotherBirthEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesChildrenBornBeforeMothersBirth; }
        internal static System.Boolean GetParentsBornAfterChildrenEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesParentsBornAfterHavingChildren; }
        internal static System.Boolean GetDeceasedTooOldEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesDeceasedPeopleWhoseAgeIsTooLarge; }
        internal static System.Boolean GetBornAfterDeathEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesPeopleBornAfterTheyDied; }
        internal static System.Boolean GetMarriedVeryOldEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesPeopleMarriedVeryOld; }
        internal static System.Boolean GetMarriedVeryYoungEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesPeopleMarriedVeryYoung; }
        internal static System.Boolean GetMuchOlderSpouseEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesPeopleMuchOlderThanTheirSpouse; }
        internal static System.Boolean GetMoreThanTwoParentsEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesPeopleWithMoreThan2NaturalParents; }
        internal static System.Boolean GetOnlyOneParentEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesPeopleWithOnlyOneParent; }
        internal static System.Boolean GetEventsAfterDeathEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesEventsAfterDeath; }
        internal static System.Boolean GetEventsBeforeBirthEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesEventsBeforeBirth; }
        internal static System.Boolean GetLivingMayBeDeceasedEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesLivingPeopleWhoMayBeDeceased; }
        internal static System.Boolean GetAncestralLoopsEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DiscrepanciesAncestralLoops; }
        internal static System.Boolean GetShowCrestEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_ShowFamilyCrest; }
        internal static System.Boolean GetShowDateEnabled(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_ShowDate; }
        internal static System.Object GetNoParentsTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleWithNoParents; }
        internal static System.Object GetTooYoungMotherTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MothersWhoBoreChildrenTooYoung; }
        internal static System.Object GetTooOldMotherTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MothersWhoBoreChildrenTooOld; }
        internal static System.Object GetChildAfterMotherDeathTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ChildrenBornAfterMothersDeath; }
        internal static System.Object GetChildBeforeMotherBirthTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ChildrenBornBeforeMothersBirth; }
        internal static System.Object GetParentsBornAfterChildrenTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ParentsBornAfterHavingChildren; }
        internal static System.Object GetDeceasedTooOldTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_DeceasedPeopleWhoseAgeIsTooLarge; }
        internal static System.Object GetBornAfterDeathTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleBornAfterTheyDied; }
        internal static System.Object GetMarriedVeryOldTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleMarriedVeryOld; }
        internal static System.Object GetMarriedVeryYoungTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleMarriedVeryYoung; }
        internal static System.Object GetMuchOlderSpouseTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleMuchOlderThanTheirSpouse; }
        internal static System.Object GetMoreThanTwoParentsTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleWithMoreThan2NaturalParents; }
        internal static System.Object GetOnlyOneParentTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleWithOnlyOneParent; }
        internal static System.Object GetEventsAfterDeathTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleWithEventsAfterDeath; }
        internal static System.Object GetEventsBeforeBirthTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleWithEventsBeforeBirth; }
        internal static System.Object GetAncestralLoopsTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_AncestralLoops; }
        internal static System.Object GetAncestralLoopTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_AncestralLoop; }
        internal static System.Object GetDuplicateChildNamesTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleWithDuplicatelyNamedChildren; }
        internal static System.Object GetDeceasedEventsBeforeDeathTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleWithDeceasedEventsBeforeDeath; }
        internal static System.Object GetMotherDiedBeforeChildrenTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MothersWhoDiedBeforeHavingChildren; }
        internal static System.Object GetAgeTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Age; }
        internal static System.Int32 GetMinMarriageAge(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MinMarriageAge; }
        internal static System.Int32 GetMaxMarriageAge(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MaxMarriageAge; }
        internal static System.Int32 GetMinParentAge(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MinParentAge; }
        internal static System.Int32 GetMaxParentAge(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MaxParentAge; }
        internal static System.Int32 GetMaxSiblingAgeDifference(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MaxSiblingAgeDifference; }
        internal static System.Int32 GetLifeExpectancy(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_LifeExpectancy; }
        internal static System.Int32 GetPersonCount(System.Object a) { return ((System.Collections.ICollection)a).Count; }
        internal static void AddChildren(System.Object a, System.Object b) { ((System.Xml.Linq.XContainer)a).Add(b); }
        internal static System.Int32 GetFactCount(System.Object a) { return ((System.Collections.ICollection)a).Count; }
        internal static System.Object ConcatStrings(System.Object a, System.Object b) { return ((System.String)(a)) + ((System.String)(b)); }
        internal static System.Object NewGuid() { return System.Guid.NewGuid(); }
        internal static System.Object GetCultureName(System.Object a) { return ((System.Globalization.CultureInfo)a).Name; }
        internal static System.Object ToLowerWithCulture(System.Object a, System.Object b) { return ((System.String)a).ToLower((System.Globalization.CultureInfo)b); }
        internal static System.Object RemoveFromIndex(System.Object a, System.Int32 b) { return ((System.String)a).Remove(b); }
        internal static void SetAttributeValue2(System.Object a, System.Xml.Linq.XName b, System.Object c) { ((System.Xml.Linq.XElement)a).SetAttributeValue(b, c); }
        internal static void SetOmitXmlDeclaration(System.Object a, System.Boolean b) { ((System.Xml.XmlWriterSettings)a).OmitXmlDeclaration = b; }
        internal static void SetIndent(System.Object a, System.Boolean b) { ((System.Xml.XmlWriterSettings)a).Indent = b; }
        internal static void SetCloseOutput(System.Object a, System.Boolean b) { ((System.Xml.XmlWriterSettings)a).CloseOutput = b; }
        internal static System.Object CreateXmlWriter(System.Object a, System.Object b) { return System.Xml.XmlWriter.Create((System.IO.TextWriter)a, (System.Xml.XmlWriterSettings)b); }
        internal static void SaveDocument(System.Object a, System.Object b) { ((System.Xml.Linq.XDocument)a).Save((System.Xml.XmlWriter)b); }
        internal static void FlushWriter(System.Object a) { ((System.Xml.XmlWriter)a).Flush(); }
        internal static System.Object ConcatAll(System.Object a) { return string.Concat((System.String[])a); }
        internal static System.Boolean InsertAt(System.Object a, System.Int32 b, System.Object c) { return Imaging.ImageHelper.ExportImage(a, b, c); }
        internal static System.Object GetCrestInstance() { return App.Theming.ThemeManager.Instance; }
    }
}
