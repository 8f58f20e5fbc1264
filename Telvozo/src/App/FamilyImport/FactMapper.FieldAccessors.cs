/*
 * Static helpers that each take their operands as object, cast them to one concrete type and do a
 * single step. Each step is one of these: empty a record collection, read one field of a
 * Data2.FamilyTreeRoot record, write one property of a Telvozo.MyFamilyTree object, call a
 * framework string, regex, path, file or encoding routine, or pass arguments on to another
 * FactMapper method such as ImportMultimedia or ConvertDate. Because every cast is explicit, an
 * argument of the wrong runtime type throws InvalidCastException at the call. A null target object
 * passes the cast but throws NullReferenceException when its member is used. The only static state
 * read here is Instance, through IsInstanceUnset and GetInstance.
 */
namespace App.FamilyImport
{
    internal partial class FactMapper
    {
        /// <summary>
        /// Each Clear helper casts its argument to one concrete collection type and empties it in
        /// place, so every reference a caller holds to that collection sees it empty afterwards.
        /// The cast decides the type, not the method name. This one expects Dictionary&lt;int,
        /// string&gt;, and any other collection, even one with the same key type, throws
        /// InvalidCastException before anything is cleared.
        /// </summary>
        internal static void ClearIntStringDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, string>)collection).Clear(); }
        internal static void ClearPersonDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.Person>)collection).Clear(); }
        /// <summary>
        /// Requires a List&lt;SourceEntry&gt;, not a dictionary. After Clear, Count is zero and any
        /// index a caller kept from before is out of range.
        /// </summary>
        internal static void ClearPlainRecordList(object collection) { ((System.Collections.Generic.List<Data2.FamilyTreeRoot.SourceEntry>)collection).Clear(); }
        internal static void ClearExtraRecordDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.DatabaseSource>)collection).Clear(); }
        internal static void ClearDnaTestDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.DnaTest>)collection).Clear(); }
        internal static void ClearAssociationList(object collection) { ((System.Collections.Generic.List<Data2.FamilyTreeRoot.EventParticipant>)collection).Clear(); }
        internal static void ClearChildDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.Child>)collection).Clear(); }
        internal static void ClearEventDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.Event>)collection).Clear(); }
        internal static void ClearSourceDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.Source>)collection).Clear(); }
        internal static void ClearNameDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.Name>)collection).Clear(); }
        internal static void ClearValueRecordDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.TagValue>)collection).Clear(); }
        internal static void ClearCountRecordDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.TypedValue>)collection).Clear(); }
        internal static void ClearOrderRecordList(object collection) { ((System.Collections.Generic.List<Data2.FamilyTreeRoot.IdentifierRecord>)collection).Clear(); }
        /// <summary>
        /// Clears a dictionary of PersonGroup records keyed by int. The cast accepts only that
        /// value type, whatever the name suggests.
        /// </summary>
        internal static void ClearDateRecordDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.PersonGroup>)collection).Clear(); }
        internal static void ClearKeyValueRecordDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.KeyedValue>)collection).Clear(); }
        internal static void ClearRangeRecordList(object collection) { ((System.Collections.Generic.List<Data2.FamilyTreeRoot.LinkRecord>)collection).Clear(); }
        internal static void ClearRepositoryDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.Repository>)collection).Clear(); }
        internal static void ClearCitationList(object collection) { ((System.Collections.Generic.List<Data2.FamilyTreeRoot.Citation>)collection).Clear(); }
        /// <summary>
        /// Clears a dictionary of DisplayStyle records. Lists of LinkRecord are emptied by
        /// ClearRangeRecordList instead, and would throw InvalidCastException here.
        /// </summary>
        internal static void ClearLinkRecordDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.DisplayStyle>)collection).Clear(); }
        internal static void ClearEventTypeDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, Data2.FamilyTreeRoot.EventType>)collection).Clear(); }
        internal static void ClearDecimalRecordList(object collection) { ((System.Collections.Generic.List<Data2.FamilyTreeRoot.ElementGroup>)collection).Clear(); }
        internal static void ClearItemRecordList(object collection) { ((System.Collections.Generic.List<Data2.FamilyTreeRoot.PersonPair>)collection).Clear(); }
        /// <summary>
        /// Only the outer dictionary is emptied. The inner Dictionary&lt;string, string&gt;
        /// instances are removed from it but not cleared, so any other reference to one of them
        /// still sees its entries.
        /// </summary>
        internal static void ClearNestedStringDictionary(object collection) { ((System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>)collection).Clear(); }
        /// <summary>
        /// True while the static Instance holds null. Checking this first lets a caller avoid
        /// receiving null from GetInstance.
        /// </summary>
        internal static bool IsInstanceUnset() { return Instance == null; }
        /// <summary>
        /// Casts Instance to FactMapper. A null Instance gives null rather than an exception, while
        /// an Instance of any other type makes the cast throw InvalidCastException.
        /// </summary>
        internal static FactMapper GetInstance() { return (FactMapper)(Instance); }
        /// <summary>
        /// Counts UTF-16 code units, so a character outside the Basic Multilingual Plane counts as
        /// two.
        /// </summary>
        internal static int GetStringLength(object text) { return ((string)text).Length; }
        /// <summary>
        /// Takes a start index and a length, not an end index: "abcdef" with 2 and 3 gives "cde". A
        /// start plus length beyond the string's length throws ArgumentOutOfRangeException, and a
        /// length of 0 yields an empty string.
        /// </summary>
        internal static object GetSubstring(object text, int startIndex, int length) { return ((string)text).Substring(startIndex, length); }
        /// <summary>
        /// Passes the numeric code straight to StringTable.GetString and returns its result typed
        /// as object, so it can be handed to the object-typed setters here.
        /// </summary>
        internal static object LookupCodeName(int code) { return (object)(Localization3.StringTable.GetString(code)); }
        /// <summary>
        /// Returns the record's Sentence property, not a number. The integer kind of an event type
        /// is read by GetEventTypeKind instead.
        /// </summary>
        internal static object GetEventTypeCode(object eventType) { return ((Data2.FamilyTreeRoot.EventType)eventType).Sentence; }
        /// <summary>
        /// Returns a MatchCollection typed as object. The collection is filled lazily as it is
        /// enumerated, so the input is scanned while the caller walks the matches, for example by
        /// calling AdvanceEnumerator on its enumerator.
        /// </summary>
        internal static object MatchRegexPattern(object regex, object input) { return ((System.Text.RegularExpressions.Regex)regex).Matches((string)input); }
        internal static object GetMatchGroups(object match) { return ((System.Text.RegularExpressions.Match)match).Groups; }
        /// <summary>
        /// A name the pattern does not define does not throw. It returns a group whose Success is
        /// false and whose Value is empty, so Value alone cannot tell a missing group from an empty
        /// capture.
        /// </summary>
        internal static object GetGroupByName(object groups, object groupName) { return (object)(((System.Text.RegularExpressions.GroupCollection)groups)[(string)groupName]); }
        /// <summary>
        /// Accepts a Match, a Group or a Capture, since all derive from Capture. Chained after
        /// GetMatchGroups and GetGroupByName, it yields the text of a named group.
        /// </summary>
        internal static object GetCaptureValue(object capture) { return ((System.Text.RegularExpressions.Capture)capture).Value; }
        /// <summary>
        /// Accepts any object implementing IDisposable. An object that does not implement it throws
        /// InvalidCastException instead of being skipped.
        /// </summary>
        internal static void DisposeResource(object resource) { ((System.IDisposable)resource).Dispose(); }
        /// <summary>
        /// Returns the Encoding for a numeric code page, ready for ReadFileLines or ReadFileText. A
        /// code page the runtime does not support throws rather than falling back to a default.
        /// </summary>
        internal static object GetEncodingByCodePage(int codePage) { return (object)(System.Text.Encoding.GetEncoding(codePage)); }
        /// <summary>
        /// Reads the whole file at once into a string array, one element per line with the CR, LF
        /// or CRLF terminators removed. A byte order mark at the start of the file takes precedence
        /// over the encoding passed in. A missing file throws FileNotFoundException.
        /// </summary>
        internal static object ReadFileLines(object path, object encoding) { return (object)(System.IO.File.ReadAllLines((string)path, (System.Text.Encoding)encoding)); }
        /// <summary>
        /// Removes only leading and trailing white space: "  a b  " becomes "a b", and inner spaces
        /// stay.
        /// </summary>
        internal static object TrimText(object text) { return ((string)text).Trim(); }
        /// <summary>
        /// The Author and Address setters below each cast the value argument to string. A null
        /// value is stored as null, and a value that is not a string throws InvalidCastException.
        /// </summary>
        internal static void SetAuthorIsPrimary(object author, bool value) { ((Telvozo.MyFamilyTree.Author)author).IsPrimary = value; }
        internal static void SetAuthorName(object author, object name) { ((Telvozo.MyFamilyTree.Author)author).Name = (string)name; }
        internal static void SetAddressDetails(object address, object details) { ((Telvozo.MyFamilyTree.Address)address).Details = (string)details; }
        internal static void SetAddressPhone(object address, object phone) { ((Telvozo.MyFamilyTree.Address)address).Phone = (string)phone; }
        internal static void SetAddressEmail(object address, object email) { ((Telvozo.MyFamilyTree.Address)address).Email = (string)email; }
        internal static void SetAuthorAddress(object author, object address) { ((Telvozo.MyFamilyTree.Author)author).Address = ((Telvozo.MyFamilyTree.Address)address); }
        internal static object GetAuthorCollection(object data) { return (object)(((Telvozo.MyFamilyTree.DataCollection)data).AuthorCollection); }
        internal static object GetFamilyComment(object properties) { return ((Telvozo.MyFamilyTree.FamilyProperties)properties).Comment; }
        /// <summary>
        /// Replaces everything after the last dot of the file name: "tree.ged" with ".txt" gives
        /// "tree.txt". An extension given without a dot gets one added, and a null extension
        /// removes the existing one.
        /// </summary>
        internal static object ChangeFileExtension(object path, object extension) { return ((System.IO.Path.ChangeExtension((string)path, (string)extension))); }
        /// <summary>
        /// Reads the file into one string. As with ReadFileLines, a byte order mark in the file
        /// overrides the encoding passed in.
        /// </summary>
        internal static object ReadFileText(object path, object encoding) { return ((System.IO.File.ReadAllText((string)path, (System.Text.Encoding)encoding))); }
        internal static void SetFlatNoteText(object note, object text) { ((Telvozo.MyFamilyTree.FlatNote)note).Text = (string)text; }
        internal static object GetFamilyProperties(object data) { return (object)(((Telvozo.MyFamilyTree.DataCollection)data).FamilyProperties); }
        /// <summary>
        /// LastSavedPersonId and HomePersonId both take the person identifier as a string. A number
        /// passed as object would throw InvalidCastException, so callers convert it first.
        /// </summary>
        internal static void SetLastSavedPersonId(object properties, object personId) { ((Telvozo.MyFamilyTree.FamilyProperties)properties).LastSavedPersonId = (string)personId; }
        internal static void SetHomePersonId(object properties, object personId) { ((Telvozo.MyFamilyTree.FamilyProperties)properties).HomePersonId = (string)personId; }
        /// <summary>
        /// Reads the string Id carried by any ObjectBase. Together with SetObjectId it copies
        /// identifiers from one target object to another.
        /// </summary>
        internal static object GetObjectId(object item) { return ((Telvozo.MyFamilyTree.ObjectBase)item).Id; }
        /// <summary>
        /// Passes its argument unchanged to ConvertTask and returns the result typed as object.
        /// </summary>
        internal static object GetForwardedValue(object task) { return (object)(ConvertTask(task)); }
        /// <summary>
        /// Each call returns a fresh value from GuidEncoder.NewGuidString. Despite the name, no
        /// object is built here; only that encoder's output is returned.
        /// </summary>
        internal static object CreateFactoryObject() { return (AppEnvironment.GuidEncoder.NewGuidString()); }
        /// <summary>
        /// Reads FirstPersonId of an event record. GetEventSecondaryOrdinal reads SecondPersonId of
        /// the same record, so the two give both person ids stored on one event.
        /// </summary>
        internal static int GetEventOrdinal(object record) { return ((Data2.FamilyTreeRoot.Event)record).FirstPersonId; }
        internal static int GetEventSecondaryOrdinal(object record) { return ((Data2.FamilyTreeRoot.Event)record).SecondPersonId; }
        /// <summary>
        /// Maps a SpouseRelationshipType to the label from
        /// SpouseRelationships2.GetRelationshipTypeLabel, returned as object.
        /// </summary>
        internal static object TranslateSpouseRelationship(Telvozo.MyFamilyTree.SpouseRelationshipType type) { return (RelationshipTagging.SpouseRelationships2.GetRelationshipTypeLabel(type)); }
        internal static void SetFactTag(object fact, object tag) { ((Telvozo.MyFamilyTree.Fact)fact).Tag = (string)tag; }
        /// <summary>
        /// Returns false once the enumerator has moved past the last element, and a caller needs a
        /// true result before reading Current. Changing a List or Dictionary while enumerating it
        /// makes their enumerators throw InvalidOperationException on the next call.
        /// </summary>
        internal static bool AdvanceEnumerator(object enumerator) { return ((System.Collections.IEnumerator)enumerator).MoveNext(); }
        internal static int GetChildOrdinal(object child) { return ((Data2.FamilyTreeRoot.Child)child).ChildId; }
        /// <summary>
        /// Returns the integer Type of an event type record, unlike GetEventTypeCode, which returns
        /// its Sentence.
        /// </summary>
        internal static int GetEventTypeKind(object eventType) { return ((Data2.FamilyTreeRoot.EventType)eventType).Type; }
        /// <summary>
        /// Builds a target Person through Person.NewPersonWithEmptyName. The id, name, sex and
        /// living setters here then fill it in.
        /// </summary>
        internal static object CreateEmptyPerson() { return (object)(Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName()); }
        internal static void SetObjectId(object item, object id) { ((Telvozo.MyFamilyTree.ObjectBase)item).Id = (string)id; }
        /// <summary>
        /// Reads Sex from a source person record. SetBiologySex takes a Telvozo.MyFamilyTree.Sex
        /// value, so the caller converts between the two before writing it.
        /// </summary>
        internal static object GetPersonSex(object person) { return ((Data2.FamilyTreeRoot.Person)person).Sex; }
        /// <summary>
        /// Uses the string equality operator, which compares ordinally and case-sensitively:
        /// "Smith" and "smith" are unequal, two nulls are equal, and null and an empty string are
        /// unequal. An argument that is not a string throws InvalidCastException.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second) { return ((string)first == (string)second); }
        internal static object GetPersonBiology(object person) { return ((Telvozo.MyFamilyTree.Person)person).Biology; }
        internal static void SetBiologySex(object biology, Telvozo.MyFamilyTree.Sex value) { ((Telvozo.MyFamilyTree.Biology)biology).Sex = value; }
        /// <summary>
        /// IsPersonLiving reads the living flag from a source record, and SetPersonIsLiving writes
        /// it to a target person.
        /// </summary>
        internal static bool IsPersonLiving(object person) { return ((Data2.FamilyTreeRoot.Person)person).IsLiving; }
        internal static void SetPersonIsLiving(object person, bool value) { ((Telvozo.MyFamilyTree.Person)person).IsLiving = value; }
        /// <summary>
        /// Returns ReferenceId of a source person, a different field from PersonId, which
        /// GetPersonId reads.
        /// </summary>
        internal static int GetPersonOrdinal(object person) { return ((Data2.FamilyTreeRoot.Person)person).ReferenceId; }
        /// <summary>
        /// A CustomUniqueId is filled by separate writes. Id and Type take strings, and Kind takes
        /// an IdKind value through SetCustomUniqueIdKind.
        /// </summary>
        internal static void SetCustomUniqueId(object uniqueId, object id) { ((Telvozo.MyFamilyTree.CustomUniqueId)uniqueId).Id = (string)id; }
        internal static void SetCustomUniqueIdType(object uniqueId, object type) { ((Telvozo.MyFamilyTree.CustomUniqueId)uniqueId).Type = (string)type; }
        internal static void SetCustomUniqueIdKind(object uniqueId, Telvozo.MyFamilyTree.IdKind value) { ((Telvozo.MyFamilyTree.CustomUniqueId)uniqueId).Kind = value; }
        internal static object GetPersonBirthOrder(object person) { return ((Data2.FamilyTreeRoot.Person)person).BirthOrder; }
        /// <summary>
        /// Calls Reinitialize on the target person; what it resets is decided by the Person class.
        /// </summary>
        internal static void ReinitializePerson(object person) { ((Telvozo.MyFamilyTree.Person)person).Reinitialize(); }
        /// <summary>
        /// IsNamePrimary reads the flag from a source name, and SetNameIsPrimary writes it on a
        /// target name. AddNameToCollection then appends that name to the NameCollection returned
        /// by GetPersonNames.
        /// </summary>
        internal static bool IsNamePrimary(object name) { return ((Data2.FamilyTreeRoot.Name)name).IsPrimary; }
        internal static void SetNameIsPrimary(object name, bool value) { ((Telvozo.MyFamilyTree.Name)name).IsPrimary = value; }
        internal static object GetPersonNames(object person) { return ((Telvozo.MyFamilyTree.Person)person).Names; }
        internal static void AddNameToCollection(object names, object name) { ((Telvozo.MyFamilyTree.NameCollection)names).Add((Telvozo.MyFamilyTree.Name)name); }
        internal static int GetPersonId(object person) { return ((Data2.FamilyTreeRoot.Person)person).PersonId; }
        /// <summary>
        /// Passes its three arguments, in the same order, to ImportMultimedia. ForwardTwoArgs does
        /// the same with ImportBiology.
        /// </summary>
        internal static void ForwardThreeArgs(int id, object first, object second) { ImportMultimedia(id, first, second); }
        internal static void ForwardTwoArgs(int id, object target) { ImportBiology(id, target); }
        /// <summary>
        /// Stores the DateTime as given; its Kind, local, UTC or unspecified, is not changed here.
        /// </summary>
        internal static void SetObjectLastSaved(object item, System.DateTime value) { ((Telvozo.MyFamilyTree.ObjectBase)item).LastSaved = value; }
        /// <summary>
        /// The CustomDate setters each write one part of a date: the descriptor, the text, the
        /// start month as an int, and the dual start year flag.
        /// </summary>
        internal static void SetCustomDateDescriptor(object date, Telvozo.MyFamilyTree.DateDescriptor value) { ((Telvozo.MyFamilyTree.CustomDate)date).DateDescriptor = value; }
        internal static void SetCustomDateText(object date, object text) { ((Telvozo.MyFamilyTree.CustomDate)date).Text = (string)text; }
        internal static void SetCustomDateStartMonth(object date, int value) { ((Telvozo.MyFamilyTree.CustomDate)date).StartMonth = value; }
        /// <summary>
        /// Indexes by UTF-16 code unit. For "1850" the valid indexes are 0 to 3, and any index
        /// below zero or at or past the length throws IndexOutOfRangeException.
        /// </summary>
        internal static char GetCharAt(object text, int index) { return (((string)text)[index]); }
        internal static void SetCustomDateIsStartYearDual(object date, bool value) { ((Telvozo.MyFamilyTree.CustomDate)date).IsStartYearDual = value; }
        /// <summary>
        /// Passes the text and a position to ParseDateDescriptor and returns the descriptor it
        /// finds there.
        /// </summary>
        internal static Telvozo.MyFamilyTree.DateDescriptor GetDateDescriptorAt(object text, int index) => ParseDateDescriptor(text, index);
        /// <summary>
        /// GetRangeStart returns the UniqueId of a link record, and GetRangeEnd returns the LinkId
        /// of the same record.
        /// </summary>
        internal static int GetRangeStart(object link) { return ((Data2.FamilyTreeRoot.LinkRecord)link).UniqueId; }
        internal static int GetRangeEnd(object link) { return ((Data2.FamilyTreeRoot.LinkRecord)link).LinkId; }
        internal static int GetIndexValue(object setting) { return ((Data2.FamilyTreeRoot.SettingValue)setting).Id; }
        internal static object GetKeyValueValue(object entry) { return (((Data2.FamilyTreeRoot.KeyedValue)entry).Value); }
        /// <summary>
        /// True for null, for an empty string, or for white space only such as " \t". False as soon
        /// as any other character appears.
        /// </summary>
        internal static bool IsBlankText(object text) { return (string.IsNullOrWhiteSpace((string)text)); }
        /// <summary>
        /// Splits on whole separator strings rather than single characters: "a, b,,c" with {","}
        /// gives "a", " b", "", "c". With RemoveEmptyEntries the "" is dropped, while the leading
        /// space of " b" is kept either way.
        /// </summary>
        internal static object SplitTextWithOptions(object text, object separators, System.StringSplitOptions options) { return ((string)text).Split((string[])separators, options); }
        internal static void SetPlaceDescription(object place, object description) { ((Telvozo.MyFamilyTree.Place)place).Description = (string)description; }
        /// <summary>
        /// Strips any of the given characters from the start only: "00123" with {'0'} gives "123".
        /// A null or empty array strips leading white space instead.
        /// </summary>
        internal static object TrimTextStart(object text, object trimChars) { return ((string)text).TrimStart((char[])trimChars); }
        /// <summary>
        /// Splits on single characters and keeps empty entries: "a;;b" with {';'} gives "a", "",
        /// "b". SplitTextByCharacterSet does exactly the same.
        /// </summary>
        internal static object SplitTextByChars(object text, object separators) { return ((string)text).Split((char[])separators); }
        internal static void SetPlaceLatitude(object place, object latitude) { ((Telvozo.MyFamilyTree.Place)place).Latitude = (string)latitude; }
        /// <summary>
        /// Returns what TextMap.Translate gives for the value, unchanged.
        /// </summary>
        internal static object ConvertValue(object value) { return ((Localization2.TextMap.Translate(value))); }
        internal static object GetPlaceNote(object place) { return ((Data2.FamilyTreeRoot.Place)place).Note; }
        /// <summary>
        /// Passes both arguments, in order, to ImportNoteCollection.
        /// </summary>
        internal static void ForwardTwoValues(object source, object target) => ImportNoteCollection(source, target);
        internal static void SetSourceTitle(object source, object title) { ((Telvozo.MyFamilyTree.Source)source).Title = (string)title; }
        internal static void SetSourceAbbreviation(object source, object abbreviation) { ((Telvozo.MyFamilyTree.Source)source).Abbreviation = (string)abbreviation; }
        internal static object GetSourceText(object source) { return ((Data2.FamilyTreeRoot.Source)source).Text; }
        /// <summary>
        /// The lettered getters return source record fields: A is BibliographyForm, B FirstForm, C
        /// SecondForm, D UncitedField, and E, further on, Reminders.
        /// </summary>
        internal static object GetSourceUnitA(object source) { return ((Data2.FamilyTreeRoot.Source)source).BibliographyForm; }
        internal static object GetSourceUnitB(object source) { return ((Data2.FamilyTreeRoot.Source)source).FirstForm; }
        internal static object GetSourceUnitC(object source) { return ((Data2.FamilyTreeRoot.Source)source).SecondForm; }
        internal static object GetSourceUnitD(object source) { return ((Data2.FamilyTreeRoot.Source)source).UncitedField; }
        /// <summary>
        /// Reads GroupNumber as a decimal for ConvertDecimalToInt.
        /// </summary>
        internal static decimal GetDecimalRecordAmount(object group) { return ((Data2.FamilyTreeRoot.ElementGroup)group).GroupNumber; }
        /// <summary>
        /// Truncates toward zero, so 3.9 gives 3 and -3.9 gives -3. A value outside the int range
        /// throws OverflowException whether or not the code runs checked.
        /// </summary>
        internal static int ConvertDecimalToInt(decimal value) { return ((int)value); }
        internal static object GetSourceTitle(object source) { return ((Data2.FamilyTreeRoot.Source)source).Title; }
        /// <summary>
        /// Puts the separator only between elements: {"a","b","c"} with ", " gives "a, b, c". Null
        /// elements become empty, a single element is returned alone, and a null array throws
        /// ArgumentNullException.
        /// </summary>
        internal static object JoinTextValues(object separator, object values) { return ((string.Join((string)separator, (string[])values))); }
        /// <summary>
        /// A SourceRepositoryLink carries both the repository id read here and the CallNumber read
        /// by GetRepositoryCallNumber.
        /// </summary>
        internal static int GetRepositoryLinkId(object link) => ((Data2.FamilyTreeRoot.SourceRepositoryLink)link).RepositoryId;
        internal static object GetRepositoryNote(object repository) { return ((Data2.FamilyTreeRoot.Repository)repository).Note; }
        internal static object GetRepositoryName(object repository) { return ((Data2.FamilyTreeRoot.Repository)repository).Name; }
        /// <summary>
        /// Passes the repository record to ConvertAddress and returns the result as object.
        /// GetAddressTextSummary can then read its TextSummary.
        /// </summary>
        internal static object ResolveRepositoryValue(object repository) { return (object)(ConvertAddress(repository)); }
        internal static object GetAddressTextSummary(object address) { return ((Telvozo.MyFamilyTree.Address)address).TextSummary; }
        internal static object GetRepositoryCallNumber(object link) { return ((Data2.FamilyTreeRoot.SourceRepositoryLink)link).CallNumber; }
        internal static void SetSourcePublisher(object source, object publisher) { ((Telvozo.MyFamilyTree.Source)source).Publisher = (string)publisher; }
        internal static object GetSourceUnitE(object source) { return ((Data2.FamilyTreeRoot.Source)source).Reminders; }
        internal static int GetSourceId(object source) { return ((Data2.FamilyTreeRoot.Source)source).SourceId; }
        /// <summary>
        /// Passes the id and the source, in order, to ImportRepositoryCitations.
        /// </summary>
        internal static void ForwardSourceValue(int id, object source) { ImportRepositoryCitations(id, source); }
        internal static void SetRepositoryTitle(object repository, object title) { ((Telvozo.MyFamilyTree.Repository)repository).Title = (string)title; }
        internal static int GetRepositoryOrdinal(object repository) { return ((Data2.FamilyTreeRoot.Repository)repository).ReferenceId; }
        /// <summary>
        /// Returns the invariant culture, for use as the provider in FormatTextWithProvider or
        /// FormatTextWithArguments, so numbers and dates format the same whatever the user's
        /// locale.
        /// </summary>
        internal static object GetInvariantCulture() { return (System.Globalization.CultureInfo.InvariantCulture); }
        internal static object GetCitationUnitA(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).SubSource; }
        internal static void SetCitationPage(object citation, object page) { ((Telvozo.MyFamilyTree.Citation)citation).Page = (string)page; }
        internal static object GetCitationNote(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).Note; }
        internal static int GetCitationSourceId(object citation) => ((Data2.FamilyTreeRoot.Citation)citation).SourceId;
        internal static void SetCitationSource(object citation, object source) { ((Telvozo.MyFamilyTree.Citation)citation).Source = (string)source; }
        internal static int GetCitationUnitB(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).CitationId; }
        internal static object GetCitationUnitC(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).CitationReference; }
        internal static object GetCitationUnitD(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).NameCertainty; }
        internal static object GetCitationUnitE(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).SourceCertainty; }
        internal static object GetCitationUnitF(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).DateCertainty; }
        internal static object GetCitationUnitG(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).PlaceCertainty; }
        internal static object GetCitationUnitH(object citation) { return ((Data2.FamilyTreeRoot.Citation)citation).FactCertainty; }
        /// <summary>
        /// The quality is worked out by ComputeQuality from the citation record. SetCitationQuality
        /// stores a Quality value on a target citation.
        /// </summary>
        internal static Telvozo.MyFamilyTree.Quality GetCitationQuality(object citation) => ComputeQuality(citation);
        internal static void SetCitationQuality(object citation, Telvozo.MyFamilyTree.Quality value) { ((Telvozo.MyFamilyTree.Citation)citation).Quality = value; }
        internal static int GetEventType(object record) { return ((Data2.FamilyTreeRoot.Event)record).Type; }
        internal static object GetEventDate(object record) { return ((Data2.FamilyTreeRoot.Event)record).Date; }
        /// <summary>
        /// Passes the raw date read by GetEventDate to ConvertDate. SetFactDate casts its value to
        /// CustomDate, so only that type can be stored on a fact.
        /// </summary>
        internal static object ResolveEventDate(object date) => ConvertDate(date);
        internal static void SetFactDate(object fact, object date) { ((Telvozo.MyFamilyTree.Fact)fact).FactDate = (Telvozo.MyFamilyTree.CustomDate)date; }
        internal static object GetFactTag(object fact) { return ((Telvozo.MyFamilyTree.Fact)fact).Tag; }
        /// <summary>
        /// A is the EventTypeName and B the GedcomTag of an event type record.
        /// </summary>
        internal static object GetEventTypeUnitA(object eventType) { return ((Data2.FamilyTreeRoot.EventType)eventType).EventTypeName; }
        internal static object GetEventTypeUnitB(object eventType) { return ((Data2.FamilyTreeRoot.EventType)eventType).GedcomTag; }
        /// <summary>
        /// Returns the uint from StringHasher.ComputeStringHash. Many strings share each 32-bit
        /// value, so a matching hash alone does not prove the strings are equal.
        /// </summary>
        internal static uint ComputeTextHash(object text) { return ((StringHasher.ComputeStringHash((string)text))); }
        /// <summary>
        /// A is the PlaceNumber of an event record, and B further on is its RecordNumber.
        /// </summary>
        internal static int GetEventUnitA(object record) { return ((Data2.FamilyTreeRoot.Event)record).PlaceNumber; }
        internal static void SetFactPlaceDetails(object fact, object place) { ((Telvozo.MyFamilyTree.Fact)fact).PlaceDetails = ((Telvozo.MyFamilyTree.Place)place); }
        /// <summary>
        /// The temple is stored on the fact as a plain string, while place details and address take
        /// typed objects.
        /// </summary>
        internal static void SetFactTemple(object fact, object temple) { ((Telvozo.MyFamilyTree.Fact)fact).Temple = (string)temple; }
        internal static void SetFactAddress(object fact, object address) { ((Telvozo.MyFamilyTree.Fact)fact).Address = ((Telvozo.MyFamilyTree.Address)address); }
        internal static int GetEventUnitB(object record) { return ((Data2.FamilyTreeRoot.Event)record).RecordNumber; }
        internal static object GetFactPlaceDetails(object fact) { return (object)(((Telvozo.MyFamilyTree.Fact)fact).PlaceDetails); }
        internal static object GetFactCitations(object fact) { return (object)(((Telvozo.MyFamilyTree.Fact)fact).Citations); }
        /// <summary>
        /// Passes its three arguments, in order, to ImportAssociations.
        /// </summary>
        internal static void ForwardFactValues(object first, object second, object third) => ImportAssociations(first, second, third);
        internal static void SetFactIsFamily(object fact, bool value) { ((Telvozo.MyFamilyTree.Fact)fact).IsFamily = value; }
        /// <summary>
        /// The multimedia letters are A TextContent, B Image, C Audio and D Video. E to G are the
        /// image, audio and video file names, H is Reference, I ExhibitId, J PlaceId and K EventId.
        /// </summary>
        internal static object GetMultimediaProperties(object media) => ((Data2.FamilyTreeRoot.Multimedia)media).Properties;
        /// <summary>
        /// Passes the text to StringHelpers.SplitWords and returns its result.
        /// </summary>
        internal static object FormatValue(object text) { return ((StringExtensions.StringHelpers.SplitWords((string)text))); }
        /// <summary>
        /// Keeps only the part after the last directory separator: "C:\Photos\grave.jpg" gives
        /// "grave.jpg". A path that ends in a separator gives an empty string.
        /// </summary>
        internal static object GetFileNameOnly(object path) { return System.IO.Path.GetFileName((string)path); }
        internal static object GetMultimediaUnitA(object media) { return ((Data2.FamilyTreeRoot.Multimedia)media).TextContent; }
        /// <summary>
        /// Passes both values and the index to BuildMediaReference and returns its result.
        /// </summary>
        internal static object ResolveMultimediaValue(object first, object second, int index) => BuildMediaReference(first, second, index);
        /// <summary>
        /// Creates or overwrites the file with the whole text. With no encoding given, it is
        /// written as UTF-8 without a byte order mark.
        /// </summary>
        internal static void WriteFileText(object path, object contents) { System.IO.File.WriteAllText((string)path, (string)contents); }
        internal static object GetMultimediaUnitB(object media) { return ((Data2.FamilyTreeRoot.Multimedia)media).Image; }
        /// <summary>
        /// Encodes the text with the given encoding. With the ASCII encoding from GetAsciiEncoding,
        /// each character above U+007F becomes '?', so "é" becomes the single byte 0x3F.
        /// </summary>
        internal static object GetEncodedBytes(object encoding, object text) { return ((System.Text.Encoding)encoding).GetBytes((string)text); }
        /// <summary>
        /// Creates or overwrites the file with exactly these bytes and adds nothing before them.
        /// </summary>
        internal static void WriteFileBytes(object path, object bytes) { System.IO.File.WriteAllBytes((string)path, (byte[])bytes); }
        internal static object GetMultimediaUnitC(object media) { return ((Data2.FamilyTreeRoot.Multimedia)media).Audio; }
        internal static object GetMultimediaUnitD(object media) { return ((Data2.FamilyTreeRoot.Multimedia)media).Video; }
        internal static object GetMultimediaUnitE(object media) { return ((Data2.FamilyTreeRoot.Multimedia)media).ImageFileName; }
        internal static object GetMultimediaUnitF(object media) { return ((Data2.FamilyTreeRoot.Multimedia)media).AudioFileName; }
        internal static object GetMultimediaUnitG(object media) { return ((Data2.FamilyTreeRoot.Multimedia)media).VideoFileName; }
        internal static object GetPackagedFileProperties(object file) { return (((Telvozo.MyFamilyTree.PackagedFile)file).Properties); }
        internal static object GetMultimediaDescription(object media) { return (((Data2.FamilyTreeRoot.Multimedia)media).Description); }
        /// <summary>
        /// Description and title are written to the PackagedFileProperties returned by
        /// GetPackagedFileProperties, not to the packaged file itself.
        /// </summary>
        internal static void SetPackagedFileDescription(object properties, object description) { ((Telvozo.MyFamilyTree.PackagedFileProperties)properties).Description = (string)description; }
        internal static object GetMultimediaCaption(object media) { return (((Data2.FamilyTreeRoot.Multimedia)media).Caption); }
        internal static void SetPackagedFileTitle(object properties, object title) { ((Telvozo.MyFamilyTree.PackagedFileProperties)properties).Title = (string)title; }
        internal static object GetMultimediaUnitH(object media) { return (((Data2.FamilyTreeRoot.Multimedia)media).Reference); }
        /// <summary>
        /// The research task letters are A Begun, B Progress, C and D the two linked person ids, E
        /// LinkEdited and F Designed.
        /// </summary>
        internal static object GetTaskRecordDescription(object task) => ((Data2.FamilyTreeRoot.ResearchTask)task).Description;
        internal static void SetTaskDescription(object task, object description) { ((Telvozo.MyFamilyTree.Task)task).Description = (string)description; }
        internal static object GetTaskRecordNote(object task) => ((Data2.FamilyTreeRoot.ResearchTask)task).Note;
        internal static void SetTaskResults(object task, object results) { ((Telvozo.MyFamilyTree.Task)task).Results = (string)results; }
        internal static object GetTaskRecordUnitA(object task) => ((Data2.FamilyTreeRoot.ResearchTask)task).Begun;
        /// <summary>
        /// The target Task takes its open, review and closed dates as CustomDate. A value of any
        /// other type throws InvalidCastException.
        /// </summary>
        internal static void SetTaskOpenDate(object task, object date) { ((Telvozo.MyFamilyTree.Task)task).OpenDate = ((Telvozo.MyFamilyTree.CustomDate)date); }
        internal static object GetTaskRecordUnitB(object task) => ((Data2.FamilyTreeRoot.ResearchTask)task).Progress;
        internal static void SetTaskReviewDate(object task, object date) { ((Telvozo.MyFamilyTree.Task)task).ReviewDate = ((Telvozo.MyFamilyTree.CustomDate)date); }
        internal static void SetTaskClosedDate(object task, object date) { ((Telvozo.MyFamilyTree.Task)task).ClosedDate = ((Telvozo.MyFamilyTree.CustomDate)date); }
        internal static int GetTaskRecordRepositoryId(object task) => ((Data2.FamilyTreeRoot.ResearchTask)task).RepositoryId;
        /// <summary>
        /// RepositoryId is an int on the source task but a string on the target Task, so the caller
        /// must turn the number into a string before this call.
        /// </summary>
        internal static void SetTaskRepositoryId(object task, object repositoryId) { ((Telvozo.MyFamilyTree.Task)task).RepositoryId = (string)repositoryId; }
        internal static int GetTaskRecordPersonId(object task) => ((Data2.FamilyTreeRoot.ResearchTask)task).PersonId;
        internal static int GetTaskRecordUnitC(object task) { return ((Data2.FamilyTreeRoot.ResearchTask)task).LinkedPersonId1; }
        internal static int GetTaskRecordUnitD(object task) { return ((Data2.FamilyTreeRoot.ResearchTask)task).LinkedPersonId2; }
        internal static object GetTaskRecordComments(object task) { return ((Data2.FamilyTreeRoot.ResearchTask)task).Comments; }
        internal static object GetTaskRecordUnitE(object task) { return ((Data2.FamilyTreeRoot.ResearchTask)task).LinkEdited; }
        internal static object GetTaskRecordUnitF(object task) { return ((Data2.FamilyTreeRoot.ResearchTask)task).Designed; }
        /// <summary>
        /// Divides in decimal arithmetic: 10 by 4 gives exactly 2.5. A divisor of zero throws
        /// DivideByZeroException, and a quotient beyond the decimal range throws OverflowException.
        /// </summary>
        internal static decimal DivideDecimals(decimal dividend, decimal divisor) { return ((dividend / divisor)); }
        internal static object GetTaskRecordKeywords(object task) { return ((Data2.FamilyTreeRoot.ResearchTask)task).Keywords; }
        internal static object GetTaskOpenDate(object task) { return ((Telvozo.MyFamilyTree.Task)task).OpenDate; }
        /// <summary>
        /// Reads TextSummary from a CustomDate, such as one returned by GetTaskOpenDate or
        /// GetTaskReviewDate.
        /// </summary>
        internal static object GetCustomDateTextSummary(object date) { return ((Telvozo.MyFamilyTree.CustomDate)date).TextSummary; }
        internal static object GetTaskReviewDate(object task) { return ((Telvozo.MyFamilyTree.Task)task).ReviewDate; }
        /// <summary>
        /// Formats with the given provider, so 1.5 gives "1.5" under the invariant culture and
        /// "1,5" under German. A placeholder with no matching element, such as {2} for a
        /// two-element array, throws FormatException.
        /// </summary>
        internal static object FormatTextWithProvider(object provider, object format, object args) { return ((string.Format((System.IFormatProvider)provider, (string)format, (object[])args))); }
        /// <summary>
        /// UniqueId is A and IdentifierId is B of an identifier record.
        /// </summary>
        internal static int GetOrderRecordUnitA(object record) { return ((Data2.FamilyTreeRoot.IdentifierRecord)record).UniqueId; }
        internal static int GetOrderRecordUnitB(object record) { return ((Data2.FamilyTreeRoot.IdentifierRecord)record).IdentifierId; }
        internal static int GetCountRecordUnit(object record) { return ((Data2.FamilyTreeRoot.TypedValue)record).Id; }
        internal static object GetValueRecordValue(object record) { return ((Data2.FamilyTreeRoot.TagValue)record).Value; }
        /// <summary>
        /// The Name setters write one string part each: prefix, surname prefix, surname, suffix or
        /// nickname.
        /// </summary>
        internal static void SetNamePrefix(object name, object prefix) { ((Telvozo.MyFamilyTree.Name)name).Prefix = (string)prefix; }
        internal static void SetNameSurnamePrefix(object name, object surnamePrefix) { ((Telvozo.MyFamilyTree.Name)name).SurnamePrefix = (string)surnamePrefix; }
        internal static void SetNameSurname(object name, object surname) { ((Telvozo.MyFamilyTree.Name)name).Surname = (string)surname; }
        internal static void SetNameSuffix(object name, object suffix) { ((Telvozo.MyFamilyTree.Name)name).Suffix = (string)suffix; }
        internal static void SetNameNickname(object name, object nickname) { ((Telvozo.MyFamilyTree.Name)name).Nickname = (string)nickname; }
        /// <summary>
        /// Sets IsInitialized on the target name.
        /// </summary>
        internal static void SetNameUnitFlag(object name, bool value) { ((Telvozo.MyFamilyTree.Name)name).IsInitialized = value; }
        internal static object GetNameNote(object name) { return ((Data2.FamilyTreeRoot.Name)name).Note; }
        internal static void SetFactDetails(object fact, object details) { ((Telvozo.MyFamilyTree.Fact)fact).Details = (string)details; }
        internal static object GetNameDate(object name) { return ((Data2.FamilyTreeRoot.Name)name).Date; }
        internal static object GetPersonFacts(object person) { return ((Telvozo.MyFamilyTree.Person)person).Facts; }
        internal static int GetNameUnitA(object name) { return ((Data2.FamilyTreeRoot.Name)name).RecordNumber; }
        internal static object GetNameCitations(object name) { return (object)(((Telvozo.MyFamilyTree.Name)name).Citations); }
        /// <summary>
        /// Passes the id and both values, in order, to ImportCitations.
        /// </summary>
        internal static void ForwardNameValues(int id, object first, object second) { ImportCitations(id, first, second); }
        /// <summary>
        /// Accepts any object implementing INote, not just one class, and returns its Notes.
        /// </summary>
        internal static object GetNoteCollectionNotes(object item) { return (object)(((Telvozo.MyFamilyTree.INote)item).Notes); }
        /// <summary>
        /// A is the WitnessSentence of a participant. SetAssociationRole takes a Role value, while
        /// SetAssociationCustomRole takes free text.
        /// </summary>
        internal static object GetAssociationUnitA(object participant) { return ((Data2.FamilyTreeRoot.EventParticipant)participant).WitnessSentence; }
        internal static object GetAssociationRole(object participant) { return ((Data2.FamilyTreeRoot.EventParticipant)participant).Role; }
        internal static void SetAssociationRole(object association, Telvozo.MyFamilyTree.Role value) { ((Telvozo.MyFamilyTree.Association)association).Role = value; }
        internal static void SetAssociationCustomRole(object association, object customRole) { ((Telvozo.MyFamilyTree.Association)association).CustomRole = (string)customRole; }
        internal static int GetAssociationPersonId(object participant) => ((Data2.FamilyTreeRoot.EventParticipant)participant).PersonId;
        /// <summary>
        /// PersonId is an int on the participant record but a string on the Association, so the
        /// caller converts it first.
        /// </summary>
        internal static void SetAssociationPersonId(object association, object personId) { ((Telvozo.MyFamilyTree.Association)association).PersonId = (string)personId; }
        internal static int GetNamePersonId(object name) => ((Data2.FamilyTreeRoot.Name)name).PersonId;
        /// <summary>
        /// Returns FullNamesFullSurname of a target name, which SetAssociationPersonName can then
        /// store as the association's person name.
        /// </summary>
        internal static object GetNameFullName(object name) { return ((Telvozo.MyFamilyTree.Name)name).FullNamesFullSurname; }
        internal static void SetAssociationPersonName(object association, object personName) { ((Telvozo.MyFamilyTree.Association)association).PersonName = (string)personName; }
        /// <summary>
        /// Passes the citation to ConvertCitation and returns its result.
        /// </summary>
        internal static object ResolveAssociationValue(object citation) => ConvertCitation(citation);
        internal static void AddCitationToCollection(object citations, object citation) { ((Telvozo.MyFamilyTree.CitationCollection)citations).Add((Telvozo.MyFamilyTree.Citation)citation); }
        internal static int GetMultimediaUnitI(object media) => ((Data2.FamilyTreeRoot.Multimedia)media).ExhibitId;
        /// <summary>
        /// IsMultimediaPrimary marks a source media item as primary, and SetPersonPrimaryImageId
        /// stores an image id on a target person as a string.
        /// </summary>
        internal static bool IsMultimediaPrimary(object media) => ((Data2.FamilyTreeRoot.Multimedia)media).IsPrimary;
        internal static void SetPersonPrimaryImageId(object person, object imageId) { ((Telvozo.MyFamilyTree.Person)person).PrimaryImageId = (string)imageId; }
        internal static void SetSourceRepositoryCitationRepository(object citation, object repository) { ((Telvozo.MyFamilyTree.SourceRepositoryCitation)citation).Repository = (string)repository; }
        internal static object GetDnaTestResult(object test) => ((Data2.FamilyTreeRoot.DnaTest)test).Result;
        internal static object SplitTextByCharacterSet(object text, object separators) { return ((string)text).Split((char[])separators); }
        /// <summary>
        /// The test type is read from the field named TYPE, in capitals, on the source record.
        /// </summary>
        internal static object GetDnaTestType(object test) => ((Data2.FamilyTreeRoot.DnaTest)test).TYPE;
        internal static void SetDnaTestName(object test, object name) { ((Telvozo.MyFamilyTree.DNATest)test).Name = (string)name; }
        internal static object GetDnaTestNotes(object test) => ((Telvozo.MyFamilyTree.DNATest)test).Notes;
        internal static object GetDnaTestNote(object test) => ((Data2.FamilyTreeRoot.DnaTest)test).Note;
        internal static void AddNoteToCollection(object notes, object note) { ((Telvozo.MyFamilyTree.NoteCollection)notes).Add((Telvozo.MyFamilyTree.Note)note); }
        internal static void SetYdnaStrMarker(object marker, object name) { ((Telvozo.MyFamilyTree.YDNASTR)marker).Marker = (string)name; }
        /// <summary>
        /// Inserts without replacing anything: "1215" with index 2 and "." gives "12.15". An index
        /// equal to the length appends, and a larger one throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object InsertTextAt(object text, int index, object value) { return ((string)text).Insert(index, (string)value); }
        internal static void SetYdnaStrRepeats(object marker, object repeats) { ((Telvozo.MyFamilyTree.YDNASTR)marker).Repeats = (string)repeats; }
        internal static void SetDnaTestDescription(object test, object description) { ((Telvozo.MyFamilyTree.DNATest)test).Description = (string)description; }
        internal static void SetMtDnaHaplogroup(object test, object haplogroup) { ((Telvozo.MyFamilyTree.MtDNA)test).Haplogroup = (string)haplogroup; }
        /// <summary>
        /// Passes the text, the index and the separator to RowMapper.SplitDelimitedText and returns
        /// its result.
        /// </summary>
        internal static object ForwardTextOperation(object text, int index, object separator) { return ((RowMapping.RowMapper.SplitDelimitedText(text, index, separator))); }
        /// <summary>
        /// Returns the shared ASCII encoding, which maps characters above U+007F to '?' when
        /// encoding.
        /// </summary>
        internal static object GetAsciiEncoding() { return System.Text.Encoding.ASCII; }
        /// <summary>
        /// Fills the given array by copying raw data from the static field the handle identifies,
        /// rather than assigning elements one by one. The array's element type must be a primitive
        /// value type.
        /// </summary>
        internal static void InitializeArrayFromHandle(object array, System.RuntimeFieldHandle fieldHandle) { System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((System.Array)array, fieldHandle); }
        /// <summary>
        /// Rounding is left to MathHelpers.RoundToInt.
        /// </summary>
        internal static int RoundToInt(double value) { return App.MathUtilities.MathHelpers.RoundToInt(value); }
        /// <summary>
        /// Drops the directory and the last extension only: "C:\Photos\grave.site.jpg" gives
        /// "grave.site".
        /// </summary>
        internal static object GetBaseFileName(object path) { return System.IO.Path.GetFileNameWithoutExtension((string)path); }
        /// <summary>
        /// Uses the comparison passed in: "Photo" starts with "ph" under OrdinalIgnoreCase but not
        /// under Ordinal. An empty prefix always matches.
        /// </summary>
        internal static bool TextStartsWith(object text, object prefix, System.StringComparison comparison) { return ((string)text).StartsWith((string)prefix, comparison); }
        /// <summary>
        /// Works like FormatTextWithProvider with exactly three arguments: "{0}/{1}/{2}" with 1, 2
        /// and 1850 gives "1/2/1850", and a {3} placeholder throws FormatException.
        /// </summary>
        internal static object FormatTextWithArguments(object provider, object format, object first, object second, object third) { return string.Format((System.IFormatProvider)provider, (string)format, first, second, third); }
        internal static object GetCitationUnitI(object citation) => ((Data2.FamilyTreeRoot.Citation)citation).SourceType;
        internal static int GetCitationUnitJ(object citation) => ((Data2.FamilyTreeRoot.Citation)citation).ReferenceRecordId;
        /// <summary>
        /// These read the PlaceId, SourceId, EventId and RepositoryId links of a multimedia record,
        /// each as an int.
        /// </summary>
        internal static int GetMultimediaUnitJ(object media) => ((Data2.FamilyTreeRoot.Multimedia)media).PlaceId;
        internal static int GetMultimediaSourceId(object media) => ((Data2.FamilyTreeRoot.Multimedia)media).SourceId;
        internal static int GetMultimediaUnitK(object media) => ((Data2.FamilyTreeRoot.Multimedia)media).EventId;
        internal static int GetMultimediaRepositoryId(object media) => ((Data2.FamilyTreeRoot.Multimedia)media).RepositoryId;
    }
}
