/*
 * Gives the rest of ReportBuilder one-line static accessors for model data, report settings,
 * localized labels, privacy checks and a few file, string and XML operations. Most accessors take
 * a System.Object, cast it to the expected concrete type, and then either read one property, call
 * a helper in another namespace, or forward to another ReportBuilder member. None of them keeps
 * state, so each call reads the current value of the object, setting or resource. Results come
 * back as Object except where the value is a bool, int, double, enum or calendar date. Because the
 * casts are only checked at run time, a wrong argument type throws InvalidCastException. A null
 * argument to a property reader throws NullReferenceException.
 */
using Conversion;
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;

namespace Reports
{
    internal partial class ReportBuilder
    {
        /// <summary>
        /// Passes the argument unchanged to RelationshipPhrases.GetLowercaseTerm. There is no cast
        /// here, so any type check on the argument happens inside that helper.
        /// </summary>
        internal static System.Object ConvertValue(System.Object a) { return RelationshipPhrases.GetLowercaseTerm(a); }
        /// <summary>
        /// Path.GetFileNameWithoutExtension keeps only the last path segment and removes only the
        /// final extension. For example, "C:\pics\grandma.scan.jpg" gives "grandma.scan". A null
        /// string gives null, and a non-string argument fails the cast with InvalidCastException.
        /// </summary>
        internal static System.Object GetFileNameWithoutExtension(System.Object a) { return System.IO.Path.GetFileNameWithoutExtension(((System.String)(a))); }
        /// <summary>
        /// Casting null to string succeeds, so a null argument returns true, just as "" does. A
        /// string of spaces such as "  " returns false, because only null and the empty string
        /// count as empty.
        /// </summary>
        internal static System.Boolean IsNullOrEmptyString(System.Object a) { return System.String.IsNullOrEmpty(((System.String)(a))); }
        /// <summary>
        /// The living flag is read from the person as stored. Combine it with HideLivingInReports before
        /// deciding to suppress details.
        /// </summary>
        internal static System.Boolean IsPersonLiving(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).IsLiving; }
        /// <summary>
        /// Unlike GetFileNameWithoutExtension above, this keeps the extension: "C:\pics\photo.jpg"
        /// gives "photo.jpg". A path that ends in a directory separator gives an empty string.
        /// </summary>
        internal static System.Object GetFileName(System.Object a) { return System.IO.Path.GetFileName(((System.String)(a))); }
        /// <summary>
        /// Path.Combine adds a separator between parts where one is missing. If b or c is a rooted
        /// path, every part before it is discarded, so Combine("C:\out", "img", "D:\x.png") returns
        /// "D:\x.png". A null part throws ArgumentNullException.
        /// </summary>
        internal static System.Object CombinePaths(System.Object a, System.Object b, System.Object c) { return System.IO.Path.Combine(((System.String)(a)), ((System.String)(b)), ((System.String)(c))); }
        /// <summary>
        /// AddFirst inserts b ahead of any children a already has. Calling it repeatedly therefore
        /// leaves the children in the reverse order of the calls. b may be any content that
        /// XContainer accepts; a plain string becomes a text node.
        /// </summary>
        internal static void AddFirstChild(System.Object a, System.Object b) { ((System.Xml.Linq.XContainer)a).AddFirst(b); }
        /// <summary>
        /// Reads only the flag stored on the person. Whether an image file is actually present on
        /// disk is a separate question that FileExists below can answer.
        /// </summary>
        internal static System.Boolean PersonHasPrimaryImage(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).HasPrimaryImage; }
        /// <summary>
        /// File.Exists returns false instead of throwing for null, empty or malformed paths, for a
        /// directory path, and when the caller lacks permission. So a false result does not prove
        /// that the file is missing.
        /// </summary>
        internal static System.Boolean FileExists(System.Object a) { return System.IO.File.Exists(((System.String)(a))); }
        /// <summary>
        /// Returns the person's Biology object as Object. GetBiologySex further down reads Sex from
        /// it as a typed enum.
        /// </summary>
        internal static System.Object GetPersonBiology(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).Biology; }
        /// <summary>
        /// This accessor calls a method rather than reading a property, so each call asks the
        /// WebReportViewModel afresh whether notes can be exported.
        /// </summary>
        internal static System.Boolean CanExportNotes(System.Object a) { return ((Model.WebReportViewModel)a).CanExportNotes(); }
        /// <summary>
        /// The cast targets FileSystemInfo, the shared base class, so both FileInfo and
        /// DirectoryInfo are accepted. FullName is the absolute path.
        /// </summary>
        internal static System.Object GetFullName(System.Object a) { return ((System.IO.FileSystemInfo)a).FullName; }
        /// <summary>
        /// String.Replace(char, char) replaces every occurrence, not only the first: "a/b/c" with
        /// '/' and '\' gives "a\b\c". A new string is returned; the input string is left as it was.
        /// </summary>
        internal static System.Object ReplaceChar(System.Object a, System.Char b, System.Char c) { return ((System.String)(a)).Replace(b, c); }
        /// <summary>
        /// Both arguments are cast to string first, so == compares the text ordinally and
        /// case-sensitively rather than comparing object references. Two nulls are equal, while
        /// null and "" are not.
        /// </summary>
        internal static System.Boolean StringEquals(System.Object a, System.Object b) { return ((System.String)(a)) == ((System.String)(b)); }
        /// <summary>
        /// Splits on whole string separators. With RemoveEmptyEntries, "a;;b" split on ";" gives
        /// ["a","b"]; with None it gives ["a","","b"]. b must be a string[]; passing a single
        /// string fails the cast.
        /// </summary>
        internal static System.Object SplitString(System.Object a, System.Object b, System.StringSplitOptions c) { return ((System.String)(a)).Split(((System.String[])(b)), c); }
        /// <summary>
        /// Reads Name from a ReportAttribute. SetNameValueName, SetNameValueValue and
        /// GetNameValueValue further down read and write the same object's fields.
        /// </summary>
        internal static System.Object GetPairName(System.Object a) { return ((ReportBuilder.ReportAttribute)(a)).Name; }
        /// <summary>
        /// Passes the argument unchanged to TextNormalizer.NullIfEmpty, without a cast.
        /// </summary>
        internal static System.Object GetLookupValue(System.Object a) { return Text.TextNormalizer.NullIfEmpty(a); }
        /// <summary>
        /// XElement.Parse needs well-formed XML with exactly one root element. Malformed text, or
        /// text with two top-level elements, throws XmlException.
        /// </summary>
        internal static System.Object ParseXElement(System.Object a) { return System.Xml.Linq.XElement.Parse(((System.String)(a))); }
        /// <summary>
        /// This and the other settings accessors take the settings instance as their argument and
        /// read one property. The read is live, so a setting changed between two calls can give two
        /// different answers during a single report run.
        /// </summary>
        internal static System.Boolean GetReportsIncludeHusbandWife(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeHusbandWifeDetails; }
        /// <summary>
        /// Resource accessors take no argument. They read the resource property on every call;
        /// nothing is cached in this class.
        /// </summary>
        internal static System.Object GetReportsPersonResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Person; }
        internal static System.Object GetHusbandResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Husband; }
        internal static System.Object GetWifeResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Wife; }
        /// <summary>
        /// Returns the family's Wife as Object. GetFamilyHusband further down is the matching
        /// reader.
        /// </summary>
        internal static System.Object GetFamilyWife(System.Object a) { return ((Telvozo.MyFamilyTree.Family)a).Wife; }
        internal static System.Boolean GetReportsIncludeMarriage(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeMarriage; }
        /// <summary>
        /// Passes the value straight to SpouseRelationships2.GetStatusLabel.
        /// ConvertSpouseRelationshipType further down calls ParseRelationshipType on the same
        /// helper class but returns a typed enum.
        /// </summary>
        internal static System.Object ConvertSpouseRelationship(System.Object a) { return RelationshipTagging.SpouseRelationships2.GetStatusLabel(a); }
        internal static System.Boolean GetReportsIncludeChildren(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeChildren; }
        internal static System.Object GetReportsChildrenResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Children; }
        /// <summary>
        /// This flag is separate from Reports_FamilyIncludeChildren on the line before the children
        /// resource, so the two can be switched on independently.
        /// </summary>
        internal static System.Boolean GetReportsIncludeNonBiologicalChildren(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeNonBiologicalChildren; }
        internal static System.Object GetNonBiologicalChildrenResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NonBiologicalChildren; }
        internal static System.Object GetGrandChildrenResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_GrandChildren; }
        internal static System.Object GetGreatGrandChildrenResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_GreatGrandChildren; }
        internal static System.Boolean GetReportsIncludePhotos(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludePhotos; }
        internal static System.Object GetPhotosResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Photos; }
        internal static System.Boolean GetReportsIncludeStory(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeStory; }
        internal static System.Object GetStoryResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Story; }
        internal static System.Boolean GetReportsIncludeFacts(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeFacts; }
        internal static System.Object GetFactsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Facts; }
        /// <summary>
        /// Returns the family's SpouseRelationship as Object; the caller casts it to the type it
        /// needs.
        /// </summary>
        internal static System.Object GetFamilySpouseRelationship(System.Object a) { return ((Telvozo.MyFamilyTree.Family)a).SpouseRelationship; }
        /// <summary>
        /// Reads PrimaryMarriage from a SpouseLink. A non-SpouseLink argument fails the cast.
        /// </summary>
        internal static System.Object GetSpouseLinkPrimaryMarriage(System.Object a) { return ((Telvozo.MyFamilyTree.SpouseLink)a).PrimaryMarriage; }
        /// <summary>
        /// Both arguments go to the privacy filter in the same order they arrive, so callers must
        /// pass them in the order the filter expects.
        /// </summary>
        internal static System.Boolean IsSpouseFactVisible(System.Object a, System.Object b) { return PersonVisibility.PrivacyFilter.IsSpouseFactVisible(a, b); }
        internal static System.Object GetDateResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Date; }
        internal static System.Object GetPlaceResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Place; }
        /// <summary>
        /// Reads Description from a Place. A null place throws NullReferenceException rather than
        /// returning an empty text.
        /// </summary>
        internal static System.Object GetPlaceDescription(System.Object a) { return ((Telvozo.MyFamilyTree.Place)a).Description; }
        internal static System.Object GetNotesResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Notes; }
        internal static System.Object GetStatusResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Status; }
        /// <summary>
        /// Returns the status as a typed enum rather than boxing it into Object, so the result can
        /// be compared or switched on directly. GetFactDateStatus, GetTaskStatus, GetTaskPriority
        /// and the other enum accessors follow the same pattern.
        /// </summary>
        internal static Telvozo.MyFamilyTree.SpouseRelationshipStatus GetSpouseRelationshipStatus(System.Object a) { return ((Telvozo.MyFamilyTree.SpouseLink)a).SpouseRelationshipStatus; }
        /// <summary>
        /// True means the privacy filter lets this person's vital dates be shown. Callers show
        /// the age only when this returns true.
        /// </summary>
        internal static System.Boolean IsLifespanVisible(System.Object a) { return PersonVisibility.PrivacyFilter.IsLifespanVisible(a); }
        /// <summary>
        /// Returns the person's Birth object. GetBirthDateAndPlace a few lines below returns the
        /// separate BirthDateAndPlace property instead.
        /// </summary>
        internal static System.Object GetPersonBirth(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).Birth; }
        /// <summary>
        /// Forwards to the privacy filter's event-visibility check.
        /// </summary>
        internal static System.Boolean HasVisibleEvent(System.Object a, System.Object b) { return PersonVisibility.PrivacyFilter.HasVisibleEvent(a, b); }
        /// <summary>
        /// Reads BirthDateAndPlace from the person as stored. No privacy check is applied here, so
        /// any privacy filtering has to happen through the visibility accessors before this value
        /// is used.
        /// </summary>
        internal static System.Object GetBirthDateAndPlace(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).BirthDateAndPlace; }
        internal static System.Object GetNameResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Name; }
        internal static System.Object GetParentsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Parents; }
        /// <summary>
        /// Returns the family's Husband as Object, matching GetFamilyWife above.
        /// </summary>
        internal static System.Object GetFamilyHusband(System.Object a) { return ((Telvozo.MyFamilyTree.Family)a).Husband; }
        /// <summary>
        /// Unlike IsSpouseFactVisible, this takes a single argument and forwards it unchanged to
        /// the privacy filter.
        /// </summary>
        internal static System.Boolean IsSpouseLinkVisible(System.Object a) { return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(a); }
        internal static System.Object GetFactResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Fact; }
        internal static System.Object GetDetailsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Details; }
        internal static System.Object GetAddressResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Address; }
        internal static System.Object GetResponsibleAgencyResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ResponsibleAgency; }
        internal static System.Object GetCitationsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Citations; }
        /// <summary>
        /// Returns the fact's DateStatus as a typed LDSDateStatus value.
        /// </summary>
        internal static Telvozo.MyFamilyTree.LDSDateStatus GetFactDateStatus(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).DateStatus; }
        /// <summary>
        /// This and the following Fact accessors each read one property. None of them checks
        /// privacy, so that check must be made through the visibility accessors above.
        /// </summary>
        internal static System.Object GetFactTemple(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).Temple; }
        internal static System.Object GetFactPlaceDetails(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).PlaceDetails; }
        internal static System.Object GetFactNotes(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).Notes; }
        internal static System.Object GetDidNotHappenResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_DidNotHappen; }
        /// <summary>
        /// Returns FactDatePeriod as Object. Date formatting is left to whatever method receives
        /// it.
        /// </summary>
        internal static System.Object GetFactDatePeriod(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).FactDatePeriod; }
        /// <summary>
        /// Returns the fact's Citations as Object; the caller casts it to the collection type it
        /// needs.
        /// </summary>
        internal static System.Object GetFactCitations(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).Citations; }
        internal static System.Object GetFactDetails(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).Details; }
        internal static System.Object GetFactAddress(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).Address; }
        internal static System.Object GetFactCause(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).Cause; }
        /// <summary>
        /// Returns Ages_LifeExpectancy as an int straight from settings, with no default applied
        /// when the setting is zero.
        /// </summary>
        internal static System.Int32 GetLifeExpectancySetting(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Ages_LifeExpectancy; }
        /// <summary>
        /// Reads the static OnThisDayCache.Instance property; no cache object is created in this
        /// method.
        /// </summary>
        internal static System.Object GetCalendarInstance() { return OnThisDayData.OnThisDayCache.Instance; }
        /// <summary>
        /// Days is returned as a double, so a fractional day count reaches the caller unrounded.
        /// </summary>
        internal static System.Double GetOnThisDayDays(System.Object a) { return ((Telvozo.MyFamilyTree.OnThisDayEvent)a).Days; }
        internal static System.Object GetOnThisDayDescription(System.Object a) { return ((Telvozo.MyFamilyTree.OnThisDayEvent)a).Description; }
        /// <summary>
        /// Returns the entry's Calendar as a typed CalendarDescriptor, so it can go straight into
        /// AddCalendarDate or GetCalendarDescriptorName without another cast.
        /// </summary>
        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetCalendarDescriptor2(System.Object a) { return ((ReportBuilder.CalendarEntry)a).Calendar; }
        /// <summary>
        /// FirstDate is returned as a double. Its type matches the fixedDate parameter of
        /// AddCalendarDate, so the two can be chained without conversion.
        /// </summary>
        internal static System.Double GetCalendarFixedDate(System.Object a) { return ((ReportBuilder.CalendarEntry)a).FirstDate; }
        /// <summary>
        /// Years is a double, so fractional ages are kept. For example, 39.5 is below 40 when
        /// compared against a threshold of 40.
        /// </summary>
        internal static System.Double GetAgeYears(System.Object a) { return ((Telvozo.MyFamilyTree.Age)a).Years; }
        /// <summary>
        /// This, GetCalendarSpouse, GetCalendarTag and GetCalendarPlace each read one field of the
        /// same ReportBuilder.CalendarEntry.
        /// </summary>
        internal static System.Object GetCalendarPerson(System.Object a) { return ((ReportBuilder.CalendarEntry)a).Person; }
        internal static System.Object GetCalendarSpouse(System.Object a) { return ((ReportBuilder.CalendarEntry)a).Spouse; }
        /// <summary>
        /// Returns PrimaryName as Object. GetNamePrivacy below expects a Name, so its result can be
        /// passed on to that method.
        /// </summary>
        internal static System.Object GetPersonPrimaryName(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).PrimaryName; }
        /// <summary>
        /// True means the privacy filter lets the name be shown. Callers then format the name;
        /// otherwise the private-record checks follow.
        /// </summary>
        internal static System.Boolean IsNameVisible(System.Object a) { return PersonVisibility.PrivacyFilter.IsNameVisible(a); }
        /// <summary>
        /// The name's Privacy object is passed on to IsPrivacyPrivate. If Privacy is null, that
        /// next call throws NullReferenceException.
        /// </summary>
        internal static System.Object GetNamePrivacy(System.Object a) { return ((Telvozo.MyFamilyTree.Name)a).Privacy; }
        /// <summary>
        /// Reads IsPrivate from a Privacy object. This is the name-level flag, distinct from
        /// IsPersonPrivate, which reads the person's own flag.
        /// </summary>
        internal static System.Boolean IsPrivacyPrivate(System.Object a) { return ((Telvozo.MyFamilyTree.Privacy)a).IsPrivate; }
        /// <summary>
        /// Takes no argument and reads the filter's hide-private setting each time, so the answer
        /// can change between calls within the same run.
        /// </summary>
        internal static System.Boolean IsPrivacyEnabled() { return PersonVisibility.PrivacyFilter.GetHidePrivateInReports(); }
        internal static System.Object GetPrivateRecordResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord; }
        /// <summary>
        /// Like IsPrivacyEnabled, this reads a global filter setting on every call instead of
        /// taking it from the settings instance that the other accessors receive.
        /// </summary>
        internal static System.Boolean HideLivingInReports() { return PersonVisibility.PrivacyFilter.GetHideLivingInReports(); }
        /// <summary>
        /// Reads the person-level IsPrivate flag. The name-level flag is reached separately through
        /// GetNamePrivacy and IsPrivacyPrivate.
        /// </summary>
        internal static System.Boolean IsPersonPrivate(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).IsPrivate; }
        /// <summary>
        /// Forwards the argument unchanged to BuildFormattedTextElement, another ReportBuilder
        /// member.
        /// </summary>
        internal static System.Object GetDefaultValue(System.Object a) { return BuildFormattedTextElement(a); }
        /// <summary>
        /// XElement.IsEmpty is true only when the element has no content at all. An element that
        /// holds only text is not empty, yet HasXmlElements still returns false for it.
        /// </summary>
        internal static System.Boolean IsXmlElementEmpty(System.Object a) { return ((System.Xml.Linq.XElement)a).IsEmpty; }
        /// <summary>
        /// Takes System.Enum, so any enum value passed in is boxed. The text returned comes from
        /// EnumLocalization.LocalizedValue.
        /// </summary>
        internal static System.Object LocalizeEnumValue(System.Enum source) { return Enums.EnumLocalization.LocalizedValue(source); }
        /// <summary>
        /// This and the next six accessors read independent people-list flags. Any combination,
        /// including all of them off, can be returned.
        /// </summary>
        internal static System.Boolean ShowPeopleListPictures(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowPictures; }
        internal static System.Boolean ShowPeopleListBirthDate(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowBirthDate; }
        internal static System.Boolean ShowPeopleListBirthPlace(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowBirthPlace; }
        internal static System.Boolean ShowPeopleListDeathDate(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowDeathDate; }
        internal static System.Boolean ShowPeopleListDeathPlace(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowDeathPlace; }
        internal static System.Boolean ShowPeopleListFirstMarriageDate(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowFirstMarriageDate; }
        internal static System.Boolean ShowPeopleListFirstMarriagePlace(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowFirstMarriagePlace; }
        internal static System.Object GetBirthDateResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_BirthDate; }
        internal static System.Object GetBirthPlaceResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_BirthPlace; }
        internal static System.Object GetDeathDateResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_DeathDate; }
        internal static System.Object GetDeathPlaceResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_DeathPlace; }
        internal static System.Object GetFirstMarriageDateResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_FirstMarriageDate; }
        internal static System.Object GetPersonDeath(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).Death; }
        /// <summary>
        /// Returns which column to sort on. The direction comes separately from
        /// IsPeopleListSortDescending on the next line.
        /// </summary>
        internal static Telvozo.MyFamilyTree.PeopleListColumnSort GetPeopleListColumnSort(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListColumnSortOrder; }
        internal static System.Boolean IsPeopleListSortDescending(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListSortDescending; }
        /// <summary>
        /// Returns the Family property of a FamilyTreeContext. GetFamilyView further down calls a
        /// method on the same context type instead.
        /// </summary>
        internal static System.Object GetContextFamily(System.Object a) { return ((FamilyTree.Persistence.FamilyTreeContext)a).Family; }
        /// <summary>
        /// The cast accepts Collection&lt;Source&gt; and its subclasses, such as
        /// ObservableCollection&lt;Source&gt;. A List&lt;Source&gt; fails it, because List&lt;T&gt;
        /// does not derive from Collection&lt;T&gt;.
        /// </summary>
        internal static System.Int32 GetSourceCount(System.Object a) { return ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Source>)a).Count; }
        /// <summary>
        /// Passes the source to SourceTitleResolver.DisplayTitle. GetSourceTitle a few lines below
        /// reads the raw Title property instead.
        /// </summary>
        internal static System.Object GetSourceDisplayTitle(System.Object a) { return SourceTitles.SourceTitleResolver.DisplayTitle(a); }
        /// <summary>
        /// String concatenation treats null as empty: "Smith" + null + " (1900)" gives "Smith
        /// (1900)". A non-string argument fails the cast even if it has a usable ToString.
        /// </summary>
        internal static System.Object ConcatStrings(System.Object a, System.Object b, System.Object c) { return ((System.String)(a)) + ((System.String)(b)) + ((System.String)(c)); }
        internal static System.Object GetTitleResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Title; }
        internal static System.Object GetSourceTitle(System.Object a) { return ((Telvozo.MyFamilyTree.Source)a).Title; }
        /// <summary>
        /// Forwards all three arguments, in the same order, to AddLabeledValue and returns nothing.
        /// </summary>
        internal static void WriteValuePair(System.Object a, System.Object b, System.Object c) { AddLabeledValue(a, b, c); }
        internal static System.Object GetSourceAuthor(System.Object a) { return ((Telvozo.MyFamilyTree.Source)a).Author; }
        internal static System.Object GetSourcePublisher(System.Object a) { return ((Telvozo.MyFamilyTree.Source)a).Publisher; }
        internal static System.Object GetTextResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Text; }
        internal static System.Object GetSourceActualText(System.Object a) { return ((Telvozo.MyFamilyTree.Source)a).ActualText; }
        internal static System.Object GetSourceNotes(System.Object a) { return ((Telvozo.MyFamilyTree.Source)a).Notes; }
        internal static System.Object GetSourceDetailsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_SourceDetails; }
        /// <summary>
        /// Returns the event's Descriptor as a typed EventType value. Date and place come from the
        /// two accessors that follow.
        /// </summary>
        internal static Telvozo.MyFamilyTree.EventType GetSourceEventDescriptor(System.Object a) { return ((Telvozo.MyFamilyTree.SourceDataEvent)a).Descriptor; }
        internal static System.Object GetSourceEventDatePeriod(System.Object a) { return ((Telvozo.MyFamilyTree.SourceDataEvent)a).DatePeriod; }
        internal static System.Object GetSourceEventPlaceDetails(System.Object a) { return ((Telvozo.MyFamilyTree.SourceDataEvent)a).PlaceDetails; }
        internal static System.Object GetEventsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Events; }
        internal static System.Object GetSourceResponsibleAgency(System.Object a) { return ((Telvozo.MyFamilyTree.Source)a).ResponsibleAgency; }
        internal static System.Object GetSourceDataNotes(System.Object a) { return ((Telvozo.MyFamilyTree.Source)a).DataNotes; }
        /// <summary>
        /// Reads the Repository of a SourceRepositoryCitation. The call number and custom
        /// multimedia type are read from the same citation by the accessors below.
        /// </summary>
        internal static System.Object GetCitationRepository(System.Object a) { return ((Telvozo.MyFamilyTree.SourceRepositoryCitation)a).Repository; }
        internal static System.Object GetCallNumberResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_CallNumber; }
        internal static System.Object GetCitationCallNumber(System.Object a) { return ((Telvozo.MyFamilyTree.SourceRepositoryCitation)a).CallNumber; }
        internal static System.Object GetTypeResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Type; }
        internal static System.Object GetCitationCustomMultimediaType(System.Object a) { return ((Telvozo.MyFamilyTree.SourceRepositoryCitation)a).CustomMultimediaType; }
        /// <summary>
        /// HasElements is true when at least one child element exists. Text, comments or attributes
        /// alone leave it false.
        /// </summary>
        internal static System.Boolean HasXmlElements(System.Object a) { return ((System.Xml.Linq.XElement)a).HasElements; }
        /// <summary>
        /// Reads the same XElement.IsEmpty property as IsXmlElementEmpty, so the two give identical
        /// results for the same element.
        /// </summary>
        internal static System.Boolean IsXmlElementBlank(System.Object a) { return ((System.Xml.Linq.XElement)a).IsEmpty; }
        internal static System.Object GetSourceRepositoriesResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_SourceRepositories; }
        /// <summary>
        /// Reads Item.Id. For a row built by CreateRowFromValue from null, Item is null, so this
        /// throws NullReferenceException.
        /// </summary>
        internal static System.Object GetRowKey(System.Object a) { return ((ReportBuilder.ReportRow)a).Item.Id; }
        /// <summary>
        /// Builds a new ReportRow with only Item set; Type is left at its default. The cast rejects
        /// anything that is not an ObjectBase, but a null passes and leaves Item null.
        /// </summary>
        internal static System.Object CreateRowFromValue(System.Object a) { return new ReportBuilder.ReportRow { Item = (Telvozo.MyFamilyTree.ObjectBase)a }; }
        /// <summary>
        /// The label comes from the static ReportRow.GetItemName applied to the row's Item, not
        /// from a property stored on the row.
        /// </summary>
        internal static System.Object GetRowLabel(System.Object a) { return ReportBuilder.ReportRow.GetItemName(((ReportBuilder.ReportRow)a).Item); }
        /// <summary>
        /// Returns the row's Type field, which is exactly the value GetRowType on the next line
        /// also returns.
        /// </summary>
        internal static System.Object GetRowDescription(System.Object a) { return ((ReportBuilder.ReportRow)a).Type; }
        internal static System.Object GetRowType(System.Object a) { return ((ReportBuilder.ReportRow)a).Type; }
        /// <summary>
        /// The same cast rule as GetSourceCount applies here: Collection&lt;Repository&gt; or a
        /// subclass passes, while a List&lt;Repository&gt; does not.
        /// </summary>
        internal static System.Int32 GetRepositoryCount(System.Object a) { return ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Repository>)a).Count; }
        /// <summary>
        /// RuntimeHelpers.InitializeArray copies the static data identified by field handle b into
        /// array a. The array's element type and length must fit that data, otherwise the runtime
        /// throws.
        /// </summary>
        internal static void InitializeArrayFromHandle(System.Object a, System.RuntimeFieldHandle b) { System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray(((System.Array)a), b); }
        internal static System.Object GetRepositoryDisplayTitle(System.Object a) { return RepositoryTitles.RepositoryTitleResolver.DisplayTitle(a); }
        internal static System.Object GetRepositoryAddress(System.Object a) { return ((Telvozo.MyFamilyTree.Repository)a).Address; }
        /// <summary>
        /// Reads TextSummary from an Address. It is usually reached through GetRepositoryAddress or
        /// GetPersonAddress, so a null address from either throws here.
        /// </summary>
        internal static System.Object GetAddressTextSummary(System.Object a) { return ((Telvozo.MyFamilyTree.Address)a).TextSummary; }
        internal static System.Object GetRepositoryNotes(System.Object a) { return ((Telvozo.MyFamilyTree.Repository)a).Notes; }
        internal static System.Boolean ShowMarriageListChildren(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MarriageListShowChildren; }
        internal static System.Object GetSpousePartnerResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.SpousePartner; }
        internal static System.Object GetMarriagePlaceResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MarriagePlace; }
        /// <summary>
        /// Only reads the swap flag. Which spouse goes first is decided by the code that receives
        /// it.
        /// </summary>
        internal static System.Boolean IsMarriageListSwapOrder(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MarriageListSwapOrder; }
        internal static System.Object GetSpouseLinkPerson(System.Object a) { return ((Telvozo.MyFamilyTree.SpouseLink)a).Person; }
        /// <summary>
        /// Calls GetPartner on the link with b cast to Person. A non-Person argument fails the cast
        /// before the link is consulted.
        /// </summary>
        internal static System.Object GetRelationshipPartner(System.Object a, System.Object b) { return ((Telvozo.MyFamilyTree.RelationshipLink)a).GetPartner(((Telvozo.MyFamilyTree.Person)b)); }
        internal static System.Boolean IsMarriageListSortDescending(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_MarriageListSortDescending; }
        /// <summary>
        /// Unlike ConvertSpouseRelationship, which returns Object, this returns a typed
        /// SpouseRelationshipType from ParseRelationshipType.
        /// </summary>
        internal static Telvozo.MyFamilyTree.SpouseRelationshipType ConvertSpouseRelationshipType(System.Object a) { return RelationshipTagging.SpouseRelationships2.ParseRelationshipType(a); }
        internal static System.Object GetCategoryResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Category; }
        /// <summary>
        /// Returns the to-do list sort column as a typed enum, matching how the people-list sort
        /// column is returned.
        /// </summary>
        internal static Telvozo.MyFamilyTree.ToDoListColumnSort GetToDoListColumnSort(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_ToDoListColumnSortOrder; }
        internal static System.Boolean IsPlacesSortDescending(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesSortDescending; }
        internal static System.Object GetTaskTitle(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).Title; }
        internal static Telvozo.MyFamilyTree.TaskStatus GetTaskStatus(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).Status; }
        internal static System.Object GetTaskCustomStatus(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).CustomStatus; }
        /// <summary>
        /// Returns the stored repository id, not the repository itself. GetRepositoryTitle needs
        /// the Repository object.
        /// </summary>
        internal static System.Object GetTaskRepositoryId(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).RepositoryId; }
        internal static System.Object GetRepositoryTitle(System.Object a) { return ((Telvozo.MyFamilyTree.Repository)a).Title; }
        /// <summary>
        /// As with GetTaskRepositoryId, this is the stored id, not a Source object.
        /// </summary>
        internal static System.Object GetTaskSourceId(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).SourceId; }
        /// <summary>
        /// The value is cast to string, so null is stored as null, and any non-string argument
        /// throws before the attribute is changed.
        /// </summary>
        internal static void SetNameValueValue(System.Object a, System.Object b) { ((ReportBuilder.ReportAttribute)a).Value = ((System.String)(b)); }
        internal static void SetNameValueName(System.Object a, System.Object b) { ((ReportBuilder.ReportAttribute)a).Name = ((System.String)(b)); }
        internal static System.Object GetLocationResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Location; }
        internal static System.Object GetTaskLocation(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).Location; }
        internal static System.Object GetPriorityResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Priority; }
        internal static Telvozo.MyFamilyTree.TaskPriority GetTaskPriority(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).Priority; }
        /// <summary>
        /// Returns the free-text custom priority. GetTaskPriority on the line before returns the
        /// typed enum.
        /// </summary>
        internal static System.Object GetTaskCustomPriority(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).CustomPriority; }
        internal static System.Object GetTaskType(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).Type; }
        internal static System.Object GetResultsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Results; }
        internal static System.Object GetTaskResults(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).Results; }
        internal static System.Object GetReviewDateResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ReviewDate; }
        internal static System.Object GetClosedDateResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ClosedDate; }
        internal static System.Object GetTaskClosedDate(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).ClosedDate; }
        internal static System.Object GetCommentsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Comments; }
        internal static System.Object GetTaskComments(System.Object a) { return ((Telvozo.MyFamilyTree.Task)a).Comments; }
        internal static System.Object GetNameValueValue(System.Object a) { return ((ReportBuilder.ReportAttribute)a).Value; }
        internal static System.Object GetTreeResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Tree; }
        internal static System.Object GetPrimaryPersonResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PrimaryPerson; }
        /// <summary>
        /// Reads Person from a TreeViewModel. GetTreeViewCount on the next line reads Count from
        /// the same model as an int.
        /// </summary>
        internal static System.Object GetTreeViewPerson(System.Object a) { return ((Telvozo.MyFamilyTree.TreeViewModel)a).Person; }
        internal static System.Int32 GetTreeViewCount(System.Object a) { return ((Telvozo.MyFamilyTree.TreeViewModel)a).Count; }
        internal static System.Object GetFaxResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Fax; }
        internal static System.Object GetEmailResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Email; }
        internal static System.Object GetWebResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Web; }
        internal static System.Object GetPersonAddress(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).Address; }
        /// <summary>
        /// Resolved and unresolved places are separate flags, so both, either or neither may be
        /// set.
        /// </summary>
        internal static System.Boolean IsPlacesResolved(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesResolved; }
        internal static System.Boolean IsPlacesUnresolved(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesUnresolved; }
        /// <summary>
        /// Returns the grouping choice for the places report as a typed PlacesGroup value.
        /// </summary>
        internal static Telvozo.MyFamilyTree.PlacesGroup GetPlacesGroup(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesGroup; }
        /// <summary>
        /// This and the three accessors after it each call one RelationshipPhrases helper.
        /// ConvertSexToValue takes a typed Sex, so GetBiologySex's result can be passed to it
        /// without a cast.
        /// </summary>
        internal static System.Object ConvertBiologyValue(System.Object a) { return RelationshipPhrases.GetLocalizedTag(a); }
        internal static Telvozo.MyFamilyTree.Sex GetBiologySex(System.Object a) { return ((Telvozo.MyFamilyTree.Biology)a).Sex; }
        internal static System.Object ConvertSexToValue(Telvozo.MyFamilyTree.Sex a) { return RelationshipPhrases.GetOfPhrase(a); }
        internal static System.Object ConvertToStoredValue(System.Object a) { return RelationshipPhrases.GetOnDateText(a); }
        /// <summary>
        /// Takes a typed CalendarDescriptor and returns CalendarRegistry.GetCalendarSystem for it
        /// as Object.
        /// </summary>
        internal static System.Object GetCalendarDescriptorName(Telvozo.MyFamilyTree.CalendarDescriptor a) { return App.Calendars.CalendarRegistry.GetCalendarSystem(a); }
        /// <summary>
        /// Returns Reports_CalendarYear as an int straight from settings.
        /// </summary>
        internal static System.Int32 GetCalendarYearSetting(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_CalendarYear; }
        internal static System.Int32 GetYearOfDate(System.Object a) { return ((CalendarConversion2.CalendarConverter)a).GetMinimumEra(); }
        /// <summary>
        /// Forwards descriptor, fixedDate and the year, month and day values unchanged to
        /// DateHelper.Add, returning a typed CalendarDate.
        /// </summary>
        internal static Telvozo.MyFamilyTree.CalendarDate AddCalendarDate(Telvozo.MyFamilyTree.CalendarDescriptor descriptor, System.Double fixedDate, System.Int32 y, System.Int32 m, System.Int32 d) { return DateConversion.DateHelper.Add(descriptor, fixedDate, y, m, d); }
        /// <summary>
        /// The three birthday-calendar flags are read independently; all three may be off at once.
        /// </summary>
        internal static System.Boolean ShowBirthdayCalendarDeaths(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_BirthdayCalendarShowDeaths; }
        internal static System.Boolean ShowBirthdayCalendarBirthdays(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_BirthdayCalendarShowBirthdays; }
        internal static System.Boolean ShowBirthdayCalendarMarriages(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_BirthdayCalendarShowMarriages; }
        /// <summary>
        /// Reads only the HasFamilyCrest flag; GetFamilyCrest on the next line returns the crest
        /// itself.
        /// </summary>
        internal static System.Boolean PersonHasFamilyCrest(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).HasFamilyCrest; }
        internal static System.Object GetFamilyCrest(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).FamilyCrest; }
        internal static System.Object GetYearsSinceEventResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_YearsSinceEvent; }
        internal static System.Object GetCalendarTag(System.Object a) { return ((ReportBuilder.CalendarEntry)a).Tag; }
        /// <summary>
        /// The key is cast to string and passed to LocalizationManager.GetStringWithFallBack. A
        /// non-string key fails the cast.
        /// </summary>
        internal static System.Object GetLocalizedStringWithFallback(System.Object a) { return Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack(((System.String)(a))); }
        internal static System.Object GetCalendarPlace(System.Object a) { return ((ReportBuilder.CalendarEntry)a).Place; }
        /// <summary>
        /// Each distinctive-people flag below is read separately, so the report can include any
        /// subset of the categories.
        /// </summary>
        internal static System.Boolean ShowDistinctiveMoreThanFourChildren(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DistinctivePeopleMoreThanFourChildren; }
        internal static System.Boolean ShowDistinctiveDiedUnderTen(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DistinctivePeopleDiedUnderTen; }
        internal static System.Object GetPeopleDiedOver80Resource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleDiedOver80; }
        internal static System.Boolean ShowDistinctiveParentsOver40(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DistinctivePeopleParentsOver40; }
        internal static System.Object GetParentsOver40Resource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ParentsOver40; }
        internal static System.Boolean ShowDistinctiveMarriedUnder18(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DistinctivePeopleMarriedUnder18; }
        internal static System.Object GetMarriedUnder18Resource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MarriedUnder18; }
        internal static System.Boolean ShowDistinctiveMarriedOver40(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DistinctivePeopleMarriedOver40; }
        internal static System.Boolean ShowDistinctiveMoreThanTwoSpouses(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DistinctivePeopleMoreThanTwoSpouses; }
        internal static System.Object GetMoreThan2SpousesResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MoreThan2Spouses; }
        internal static System.Boolean ShowDistinctiveTwins(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_DistinctivePeopleTwins; }
        internal static System.Object GetBornSameDayResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PeopleBornOnSameDayAsASibling; }
        /// <summary>
        /// The phonetic-algorithm labels that follow are plain resource reads, matching the other
        /// resource accessors.
        /// </summary>
        internal static System.Object GetNysiisResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NYSIIS; }
        internal static System.Object GetCaverphone2002Resource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Caverphone2002; }
        internal static System.Object GetCaverphone2004Resource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Caverphone2004; }
        internal static System.Object GetMetaphoneResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Metaphone; }
        internal static System.Object GetDoubleMetaphoneResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Doublemetaphone; }
        internal static System.Object GetMetaphone3Resource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Metaphone3; }
        /// <summary>
        /// True when Count exceeds b, which for a non-negative b means index b exists. With 2
        /// entries, b = 1 gives true and b = 2 gives false. A negative b gives true even for an
        /// empty list, since 0 &gt; -1.
        /// </summary>
        internal static System.Boolean IsIndexSet(System.Object a, System.Int32 b) { return ((System.Collections.Generic.List<System.String>)a).Count > b; }
        /// <summary>
        /// Casts the word to string and passes it to Metaphone3.SetWord on the given instance.
        /// GetStringValue further down reads GetMetaphone from a Metaphone3 instance.
        /// </summary>
        internal static void SetStringValue(System.Object a, System.Object b) { ((Telvozo.MyFamilyTree.Metaphone3)a).SetWord(((System.String)(b))); }
        /// <summary>
        /// Adds the string as is; a null argument is stored as a null entry.
        /// </summary>
        internal static void AddStringEntry(System.Object a, System.Object b) { ((System.Collections.Generic.List<System.String>)a).Add(((System.String)(b))); }
        /// <summary>
        /// Clear empties the list in place. Any array already returned by GetEntries keeps its
        /// contents.
        /// </summary>
        internal static void ClearEntries(System.Object a) { ((System.Collections.Generic.List<System.String>)a).Clear(); }
        /// <summary>
        /// Passes the argument unchanged to PhoneticCoder.Encode, without a cast.
        /// </summary>
        internal static System.Object GetSerializedForm(System.Object a) { return Text.Phonetics.PhoneticCoder.Encode(a); }
        /// <summary>
        /// Passes the argument unchanged to Soundex.Encode.
        /// </summary>
        internal static System.Object GetDerivedValue(System.Object a) { return Telvozo.MyFamilyTree.Soundex.Encode(a); }
        /// <summary>
        /// Casts to string before calling Metaphone.GenerateMetaphone, so a non-string argument
        /// throws InvalidCastException here.
        /// </summary>
        internal static System.Object GenerateMetaphone(System.Object a) { return Telvozo.MyFamilyTree.Metaphone.GenerateMetaphone(((System.String)(a))); }
        internal static System.Object GetStringValue(System.Object a) { return ((Telvozo.MyFamilyTree.Metaphone3)a).GetMetaphone(); }
        /// <summary>
        /// ToArray makes a new array, so later AddStringEntry or ClearEntries calls on the list do
        /// not change it.
        /// </summary>
        internal static System.Object GetEntries(System.Object a) { return ((System.Collections.Generic.List<System.String>)a).ToArray(); }
        /// <summary>
        /// Trim removes leading and trailing white space as defined by char.IsWhiteSpace: "  Ann  "
        /// gives "Ann". A null argument throws NullReferenceException.
        /// </summary>
        internal static System.Object TrimString(System.Object a) { return ((System.String)(a)).Trim(); }
        internal static System.Object GetCountResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Count; }
        internal static System.Object GetMalesResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Males; }
        internal static System.Object GetFemalesResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Females; }
        internal static System.Object GetEarliestResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Earliest; }
        internal static System.Object GetMostRecentResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MostRecent; }
        /// <summary>
        /// Returns the Parent of a ParentChildLink; the child side is not read here.
        /// </summary>
        internal static System.Object GetParentChildLinkParent(System.Object a) { return ((Telvozo.MyFamilyTree.ParentChildLink)a).Parent; }
        /// <summary>
        /// Forwards the person and name type option unchanged to GetFormattedName.
        /// </summary>
        internal static System.Object GetNameByType(System.Object a, Telvozo.MyFamilyTree.NameTypeOption b) { return GetFormattedName(a, b); }
        internal static System.Object GetPreviewResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Preview; }
        internal static System.Object GetPropertiesResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Properties; }
        internal static System.Object GetTagsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Tags; }
        /// <summary>
        /// Calls GetFamilyView on the context each time instead of reading a stored property.
        /// </summary>
        internal static System.Object GetFamilyView(System.Object a) { return ((FamilyTree.Persistence.FamilyTreeContext)a).GetFamilyView(); }
        internal static System.Object GetFileNameResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_FileName; }
        /// <summary>
        /// Returns the PackagedFileProperties object. Title, description, place and date are then
        /// read from it by the accessors below.
        /// </summary>
        internal static System.Object GetPackagedFileProperties(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).Properties; }
        internal static System.Object GetPackagedPropertiesTitle(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Title; }
        internal static System.Object GetDescriptionResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Description; }
        internal static System.Object GetPackagedPropertiesDescription(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Description; }
        /// <summary>
        /// Returns the packaged file's Type as a typed PackagedFileType value.
        /// </summary>
        internal static Telvozo.MyFamilyTree.PackagedFileType GetPackagedFileType(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).Type; }
        internal static System.Object GetPackagedPropertiesPlaceDetails(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).PlaceDetails; }
        internal static System.Object GetPackagedPropertiesDate(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Date; }
        internal static System.Object GetPackagedFileSize(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).Size; }
        internal static System.Object GetDimensionsResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Dimensions; }
        internal static System.Object GetPackagedFileDimensions(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).Dimensions; }
        /// <summary>
        /// Reads IsResolved from the packaged file. It says nothing about whether a file exists on
        /// disk; FileExists is the separate check for that.
        /// </summary>
        internal static System.Boolean IsPackagedFileResolved(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).IsResolved; }
        /// <summary>
        /// Passes the argument unchanged to FileExtensionFilter.IsPrimaryExtension, without a cast.
        /// </summary>
        internal static System.Boolean IsValidValue(System.Object a) { return FileExtensions.FileExtensionFilter.IsPrimaryExtension(a); }
    }
}
