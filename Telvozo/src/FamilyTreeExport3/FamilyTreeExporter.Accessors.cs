/*
 * Provides static members that take and return object, cast each argument to a concrete model,
 * file, string, LiteDB storage or writer type, and then read or write one property or make one
 * library or helper call. With these, exporter code can move values between Person, Fact,
 * CustomDate, SpouseRelationship, Source, PackagedFile and similar records without naming those
 * types. The cast is the only check: an argument of another type throws InvalidCastException, and
 * a null record throws NullReferenceException wherever a member is used on it directly here, while
 * a null cast to string stays null and is passed on. This part declares no fields, and each
 * Run-prefixed member forwards its arguments in order to the same-named method without the prefix.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using App.Calendars;
using App.Merging;
using AppEnvironment;
using CalendarConversion2;
using Telvozo.MyFamilyTree;
using Comparers2;
using FileCaching;
using FileExtensions;
using FileIo;
using PackagedFileHelpers;
using RelationshipTagging;
using StoryText;
using StringExtensions;
using LiteDB;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// The cast to Address happens before the assignment, so an argument of the wrong type
        /// throws and the fact keeps its current Address.
        /// </summary>
        internal static void SetFactAddress(object fact, object address)
        {
            ((Fact)fact).Address = (Address)address;
        }

        /// <summary>
        /// Returns the Biology object itself as object; the Biology getters below expect exactly
        /// this kind of value.
        /// </summary>
        internal static object GetPersonBiology(object person)
        {
            return ((Person)person).Biology;
        }

        /// <summary>
        /// This getter and the eye and hair colour getters below each read one Obsolete-prefixed
        /// property of Biology and return it boxed as object, so the caller must cast the result
        /// back.
        /// </summary>
        internal static object GetBiologyBloodGroup(object biology)
        {
            return ((Biology)biology).ObsoleteBloodGroup;
        }

        /// <summary>
        /// Uses the string != operator, which is ordinal, case-sensitive and treats two nulls as
        /// equal: (null, null) gives false, ("Ab", "ab") gives true and ("x", null) gives true.
        /// </summary>
        internal static bool NotEqualStrings(object left, object right)
        {
            return (string)left != (string)right;
        }

        internal static object GetBiologyRightEyeColor(object biology)
        {
            return ((Biology)biology).ObsoleteRightEyeColor;
        }

        /// <summary>
        /// Details is written as a string, so a non-string argument throws before the fact is
        /// touched.
        /// </summary>
        internal static void SetFactDetails(object fact, object details)
        {
            ((Fact)fact).Details = (string)details;
        }

        internal static object GetBiologyLeftEyeColor(object biology)
        {
            return ((Biology)biology).ObsoleteLeftEyeColor;
        }

        internal static object GetBiologyHairColor(object biology)
        {
            return ((Biology)biology).ObsoleteHairColor;
        }

        /// <summary>
        /// Returns a DateTime rather than object, so the caller gets the value without unboxing;
        /// the item can be any type that derives from ObjectBase.
        /// </summary>
        internal static DateTime GetObjectBaseCreated(object item)
        {
            return ((ObjectBase)item).Created;
        }

        /// <summary>
        /// Forwards the item uncast to AddAutomatedRecordId, so that method does all type checks.
        /// </summary>
        internal static void RunAddAutomatedRecordId(object item)
        {
            AddAutomatedRecordId(item);
        }

        /// <summary>
        /// This getter and the next four each read one of the Address properties ObsoleteLine1,
        /// ObsoleteLine2, ObsoleteCity, ObsoleteState and ObsoletePostalCode, one property per
        /// call.
        /// </summary>
        internal static object GetAddressLine1(object address)
        {
            return ((Address)address).ObsoleteLine1;
        }

        internal static object GetAddressLine2(object address)
        {
            return ((Address)address).ObsoleteLine2;
        }

        internal static object GetAddressCity(object address)
        {
            return ((Address)address).ObsoleteCity;
        }

        internal static object GetAddressState(object address)
        {
            return ((Address)address).ObsoleteState;
        }

        internal static object GetAddressPostalCode(object address)
        {
            return ((Address)address).ObsoletePostalCode;
        }

        /// <summary>
        /// Writes only Address.Details; the Obsolete-prefixed line, city, state and postal code
        /// properties read above are left as they are.
        /// </summary>
        internal static void SetAddressDetails(object address, object details)
        {
            ((Address)address).Details = (string)details;
        }

        /// <summary>
        /// Asks CalendarRegistry for the calendar system that matches the descriptor and returns it
        /// as object, so callers must cast it before use.
        /// </summary>
        internal static object ConvertCalendarDescriptor(CalendarDescriptor calendar)
        {
            return CalendarRegistry.GetCalendarSystem(calendar);
        }

        /// <summary>
        /// The CustomDate era and month members return and take plain int values, so these four
        /// getters and their setters involve no boxing.
        /// </summary>
        internal static int GetCustomDateStartEra(object date)
        {
            return ((CustomDate)date).StartEra;
        }

        internal static int GetCustomDateStartMonth(object date)
        {
            return ((CustomDate)date).StartMonth;
        }

        internal static void SetCustomDateStartMonth(object date, int value)
        {
            ((CustomDate)date).StartMonth = value;
        }

        internal static int GetCustomDateEndEra(object date)
        {
            return ((CustomDate)date).EndEra;
        }

        internal static int GetCustomDateEndMonth(object date)
        {
            return ((CustomDate)date).EndMonth;
        }

        /// <summary>
        /// Returns the converter's IsLeapYear answer for value, so value is read as a year on that
        /// converter's calendar; the argument must be a CalendarConverter.
        /// </summary>
        internal static bool CheckValueInRange(object converter, int value)
        {
            return ((CalendarConverter)converter).IsLeapYear(value);
        }

        /// <summary>
        /// Returns ObsoleteCalendarType as a CalendarDescriptor, the same type that
        /// SetCustomDateStartCalendar and SetCustomDateEndCalendar accept, so one value read here
        /// can be written to both the start and the end of a date.
        /// </summary>
        internal static CalendarDescriptor GetCustomDateCalendarType(object date)
        {
            return ((CustomDate)date).ObsoleteCalendarType;
        }

        internal static void SetCustomDateStartCalendar(object date, CalendarDescriptor value)
        {
            ((CustomDate)date).StartCalendar = value;
        }

        internal static void SetCustomDateEndCalendar(object date, CalendarDescriptor value)
        {
            ((CustomDate)date).EndCalendar = value;
        }

        /// <summary>
        /// Returns the person's Names collection as object; AddNameToCollection expects it cast
        /// back to NameCollection.
        /// </summary>
        internal static object GetPersonNames(object person)
        {
            return ((Person)person).Names;
        }

        /// <summary>
        /// Both arguments are cast, so the collection must be a NameCollection and the item a Name.
        /// </summary>
        internal static void AddNameToCollection(object names, object name)
        {
            ((NameCollection)names).Add((Name)name);
        }

        /// <summary>
        /// Calls Person.FixPrimaryName and returns nothing, so any effect is seen only on the
        /// person object.
        /// </summary>
        internal static void RefreshPerson(object person)
        {
            ((Person)person).FixPrimaryName();
        }

        /// <summary>
        /// Works for any record deriving from ObjectBase and returns its Id as object.
        /// </summary>
        internal static object GetIdentifier(object item)
        {
            return ((ObjectBase)item).Id;
        }

        /// <summary>
        /// Empties the collection in place; the collection object stays the same and only its items
        /// are removed.
        /// </summary>
        internal static void ClearStringCollection(object collection)
        {
            ((Collection<string>)collection).Clear();
        }

        /// <summary>
        /// Returns the relationship from GetHusbandRelationship, not the Husband property;
        /// GetCoupleHusband reads that property, and GetCoupleSecond is the matching call on the
        /// wife's side.
        /// </summary>
        internal static object GetCoupleFirst(object pair)
        {
            return ((SpousePair)pair).GetHusbandRelationship();
        }

        internal static object GetRelationshipNotes(object relationship)
        {
            return ((Relationship)relationship).Notes;
        }

        /// <summary>
        /// Takes no arguments and returns the address comparer from ComparerRegistry as object;
        /// each call asks the registry again.
        /// </summary>
        internal static object GetProviderInstance()
        {
            return ComparerRegistry.GetAddressComparer();
        }

        /// <summary>
        /// Sets SpouseOrder on the relationship; SpouseLink has its own SpouseOrder and
        /// PersonOrder, written by SetSpouseLinkSpouseOrder and SetSpouseLinkPersonOrder.
        /// </summary>
        internal static void SetSpouseRelationshipOrder(object relationship, int value)
        {
            ((SpouseRelationship)relationship).SpouseOrder = value;
        }

        internal static object GetCoupleHusband(object pair)
        {
            return ((SpousePair)pair).Husband;
        }

        /// <summary>
        /// Returns the SpouseRelationshipStatus enum unboxed; SetSpouseRelationshipStatus writes
        /// the same property.
        /// </summary>
        internal static SpouseRelationshipStatus GetSpouseRelationshipStatus(object relationship)
        {
            return ((SpouseRelationship)relationship).SpouseRelationshipStatus;
        }

        internal static object GetSpouseRelationshipFacts(object relationship)
        {
            return ((SpouseRelationship)relationship).Facts;
        }

        /// <summary>
        /// SpouseLink and SpouseRelationship each expose Citations and Privacy, read by the getters
        /// in this group, so values can be copied from a link to a relationship through them.
        /// </summary>
        internal static object GetSpouseLinkCitations(object link)
        {
            return ((SpouseLink)link).Citations;
        }

        internal static object GetSpouseRelationshipCitations(object relationship)
        {
            return ((SpouseRelationship)relationship).Citations;
        }

        /// <summary>
        /// Adds every citation in source to target with CitationCollection.AddRange; source is cast
        /// too, so a plain list of Citation objects is rejected with InvalidCastException.
        /// </summary>
        internal static void AppendCitations(object target, object source)
        {
            ((CitationCollection)target).AddRange((CitationCollection)source);
        }

        internal static object GetSpouseLinkPrivacy(object link)
        {
            return ((SpouseLink)link).Privacy;
        }

        internal static object GetSpouseRelationshipPrivacy(object relationship)
        {
            return ((SpouseRelationship)relationship).Privacy;
        }

        /// <summary>
        /// Writes only IsPrivate; the separate IsReadOnly flag is read and written by
        /// GetPrivacyIsReadOnly and SetPrivacyIsReadOnly.
        /// </summary>
        internal static void SetPrivacyIsPrivate(object privacy, bool value)
        {
            ((Privacy)privacy).IsPrivate = value;
        }

        internal static bool GetPrivacyIsReadOnly(object privacy)
        {
            return ((Privacy)privacy).IsReadOnly;
        }

        internal static void SetPrivacyIsReadOnly(object privacy, bool value)
        {
            ((Privacy)privacy).IsReadOnly = value;
        }

        internal static int GetSpouseRelationshipOrder(object relationship)
        {
            return ((SpouseRelationship)relationship).SpouseOrder;
        }

        internal static void SetSpouseLinkPersonOrder(object link, int value)
        {
            ((SpouseLink)link).PersonOrder = value;
        }

        /// <summary>
        /// Returns the relationship from GetWifeRelationship; the Wife property itself is read by
        /// GetCoupleWife.
        /// </summary>
        internal static object GetCoupleSecond(object pair)
        {
            return ((SpousePair)pair).GetWifeRelationship();
        }

        internal static void SetSpouseLinkSpouseOrder(object link, int value)
        {
            ((SpouseLink)link).SpouseOrder = value;
        }

        /// <summary>
        /// The three ChildPair members return the Parent, the Child and the relationship from
        /// GetParentRelationship, each as object.
        /// </summary>
        internal static object GetParentChildParent(object pair)
        {
            return ((ChildPair)pair).Parent;
        }

        internal static object GetParentChildChild(object pair)
        {
            return ((ChildPair)pair).Child;
        }

        internal static object GetParentChildLink(object pair)
        {
            return ((ChildPair)pair).GetParentRelationship();
        }

        /// <summary>
        /// Returns the modifier enum unboxed, the same type that RunLinkParentAndChild takes as its
        /// last argument.
        /// </summary>
        internal static ParentChildModifier GetParentRelationshipModifier(object relationship)
        {
            return ((ParentRelationship)relationship).ParentChildModifier;
        }

        /// <summary>
        /// The cast is to ObservableCollectionBase&lt;Relationship&gt; exactly; generic classes are
        /// not variant, so a collection declared with a derived element type does not match it and
        /// throws InvalidCastException.
        /// </summary>
        internal static void ClearRelationships(object relationships)
        {
            ((ObservableCollectionBase<Relationship>)relationships).Clear();
        }

        internal static object GetFamilyHomePersonId(object properties)
        {
            return ((FamilyProperties)properties).HomePersonId;
        }

        /// <summary>
        /// Stores the id as a string; a null argument passes the cast and is assigned as null.
        /// </summary>
        internal static void SetFamilyHomePersonId(object properties, object personId)
        {
            ((FamilyProperties)properties).HomePersonId = (string)personId;
        }

        /// <summary>
        /// Forwards all four arguments uncast and in the same order to AddTaggedFact.
        /// </summary>
        internal static void RunAddTaggedFact(object first, object second, object third, object fourth)
        {
            AddTaggedFact(first, second, third, fourth);
        }

        internal static object GetSpouseRelationshipPrimaryMarriage(object relationship)
        {
            return ((SpouseRelationship)relationship).PrimaryMarriage;
        }

        /// <summary>
        /// Passes the value uncast to SpouseRelationships2.ParseRelationshipType;
        /// FormatSpouseRelationshipType returns the label for a type through the same helper class.
        /// </summary>
        internal static SpouseRelationshipType ParseSpouseRelationshipType(object value)
        {
            return SpouseRelationships2.ParseRelationshipType(value);
        }

        internal static object GetSpouseRelationshipModifier(object relationship)
        {
            return ((SpouseRelationship)relationship).ObsoleteSpouseModifier;
        }

        /// <summary>
        /// Calls Equals on text, so a null text throws NullReferenceException while a null other
        /// returns false; ("Married", "married") gives true with OrdinalIgnoreCase and false with
        /// Ordinal.
        /// </summary>
        internal static bool EqualsWithComparison(object text, object other, StringComparison comparison)
        {
            return ((string)text).Equals((string)other, comparison);
        }

        internal static object FormatSpouseRelationshipType(SpouseRelationshipType type)
        {
            return SpouseRelationships2.GetRelationshipTypeLabel(type);
        }

        internal static void SetSpouseRelationshipStatus(object relationship, SpouseRelationshipStatus value)
        {
            ((SpouseRelationship)relationship).SpouseRelationshipStatus = value;
        }

        internal static object GetFactTagType(object fact)
        {
            return ((Fact)fact).TagType;
        }

        /// <summary>
        /// A null text throws NullReferenceException and a null prefix throws
        /// ArgumentNullException; ("abcd", "AB") gives true with OrdinalIgnoreCase and false with
        /// Ordinal.
        /// </summary>
        internal static bool StartsWithComparison(object text, object prefix, StringComparison comparison)
        {
            return ((string)text).StartsWith((string)prefix, comparison);
        }

        internal static void SetFactTagType(object fact, object tagType)
        {
            ((Fact)fact).TagType = (string)tagType;
        }

        /// <summary>
        /// Calls Refresh on the FactCollection and returns nothing.
        /// </summary>
        internal static void RefreshFactCollection(object facts)
        {
            ((FactCollection)facts).Refresh();
        }

        /// <summary>
        /// The PackagedFile members from here on read and write IsResolved, RelativePath,
        /// OriginalFileName, the two fully qualified paths and ResolveInfo, each one property per
        /// call.
        /// </summary>
        internal static bool IsPackagedFileResolved(object file)
        {
            return ((PackagedFile)file).IsResolved;
        }

        internal static object GetPackagedFileRelativePath(object file)
        {
            return ((PackagedFile)file).RelativePath;
        }

        /// <summary>
        /// Returns true for null, for the empty string and for strings made only of whitespace,
        /// such as "  \t".
        /// </summary>
        internal static bool IsBlankString(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        /// <summary>
        /// Path.GetFileName keeps the extension and drops the directory part: "photos/a.jpg" gives
        /// "a.jpg", and null gives null.
        /// </summary>
        internal static object GetFileNameOf(object path)
        {
            return System.IO.Path.GetFileName((string)path);
        }

        /// <summary>
        /// Path.GetExtension returns only the last extension with its dot: "a.tar.gz" gives ".gz".
        /// </summary>
        internal static object GetFileExtensionOf(object path)
        {
            return System.IO.Path.GetExtension((string)path);
        }

        /// <summary>
        /// Path.Combine inserts the platform separator where needed, but if second is rooted it
        /// drops first: ("base", "sub") gives "base/sub" on Unix, while ("base", "/x") gives "/x";
        /// a null part throws ArgumentNullException.
        /// </summary>
        internal static object CombinePaths(object first, object second)
        {
            return System.IO.Path.Combine((string)first, (string)second);
        }

        internal static void SetPackagedFileRelativePath(object file, object relativePath)
        {
            ((PackagedFile)file).RelativePath = (string)relativePath;
        }

        /// <summary>
        /// Returns the result of AppEnvironment.GuidEncoder.NewGuidString as object; each call
        /// makes a fresh call to that helper.
        /// </summary>
        internal static object GetResourceProvider()
        {
            return AppEnvironment.GuidEncoder.NewGuidString();
        }

        /// <summary>
        /// Three-part Path.Combine: ("a", "b", "c") gives "a/b/c" on Unix and "a\b\c" on Windows,
        /// and a rooted later part discards the parts before it.
        /// </summary>
        internal static object CombinePathParts(object first, object second, object third)
        {
            return System.IO.Path.Combine((string)first, (string)second, (string)third);
        }

        internal static void SetPackagedFileOriginalFileName(object file, object fileName)
        {
            ((PackagedFile)file).OriginalFileName = (string)fileName;
        }

        internal static object GetPackagedFileOriginalPath(object file)
        {
            return ((PackagedFile)file).OriginalFullyQualifiedPath;
        }

        /// <summary>
        /// File.Exists does not throw; it returns false for null, invalid paths, directories and
        /// files the process cannot access.
        /// </summary>
        internal static bool FileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }

        internal static object GetPackagedFileFullPath(object file)
        {
            return ((PackagedFile)file).FullyQualifiedPath;
        }

        internal static void SetPackagedFileIsResolved(object file, bool value)
        {
            ((PackagedFile)file).IsResolved = value;
        }

        internal static void SetPackagedFileResolveInfo(object file, object resolveInfo)
        {
            ((PackagedFile)file).ResolveInfo = (string)resolveInfo;
        }

        /// <summary>
        /// Removes only the last extension: "report.final.pdf" gives "report.final".
        /// </summary>
        internal static object GetFileNameWithoutExtensionOf(object path)
        {
            return System.IO.Path.GetFileNameWithoutExtension((string)path);
        }

        /// <summary>
        /// Returned as object so it can be given straight to FormatWithProvider4 or
        /// FormatWithProvider5, which cast it to IFormatProvider.
        /// </summary>
        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Formats with the given provider, so with the invariant culture ("{0}_{1}", 1.5, 2) gives
        /// "1.5_2" whatever the machine culture; a placeholder index above {1} throws
        /// FormatException.
        /// </summary>
        internal static object FormatWithProvider4(object provider, object format, object arg0, object arg1)
        {
            return string.Format((IFormatProvider)provider, (string)format, arg0, arg1);
        }

        /// <summary>
        /// Same as FormatWithProvider4 with a third argument, so placeholders {0} to {2} are valid.
        /// </summary>
        internal static object FormatWithProvider5(object provider, object format, object arg0, object arg1, object arg2)
        {
            return string.Format((IFormatProvider)provider, (string)format, arg0, arg1, arg2);
        }

        internal static object GetCoupleWife(object pair)
        {
            return ((SpousePair)pair).Wife;
        }

        /// <summary>
        /// The argument must be a List&lt;Fact&gt; or derive from it; other fact collections fail
        /// the cast.
        /// </summary>
        internal static int GetFactListCount(object facts)
        {
            return ((List<Fact>)facts).Count;
        }

        /// <summary>
        /// Returns the converter's GetLeapMonthIndex result as an int; the argument must be a
        /// CalendarConverter.
        /// </summary>
        internal static int GetCheckedValueCount(object converter)
        {
            return ((CalendarConverter)converter).GetLeapMonthIndex();
        }

        /// <summary>
        /// Sets SuspendPropertyChangedEvent on any PropertyChangedBase object; nothing here
        /// restores the earlier value, so a caller that suspends events must reset the flag itself.
        /// </summary>
        internal static void SetPropertyChangedSuspended(object item, bool value)
        {
            ((PropertyChangedBase)item).SuspendPropertyChangedEvent = value;
        }

        /// <summary>
        /// The Author and Person members in this group read and write the Obsolete-prefixed
        /// ancestral and record file number properties as strings.
        /// </summary>
        internal static object GetAuthorAncestralFileNumber(object author)
        {
            return ((Author)author).ObsoleteAncestralFileNumber;
        }

        /// <summary>
        /// Forwards three arguments uncast and in order to AddUserReferenceId.
        /// </summary>
        internal static void RunAddUserReferenceId(object first, object second, object third)
        {
            AddUserReferenceId(first, second, third);
        }

        internal static object GetAuthorRecordFileNumber(object author)
        {
            return ((Author)author).ObsoleteRecordFileNumber;
        }

        internal static void SetAuthorAncestralFileNumber(object author, object number)
        {
            ((Author)author).ObsoleteAncestralFileNumber = (string)number;
        }

        internal static void SetAuthorRecordFileNumber(object author, object number)
        {
            ((Author)author).ObsoleteRecordFileNumber = (string)number;
        }

        internal static object GetPersonAncestralFileNumber(object person)
        {
            return ((Person)person).ObsoleteAncestralFileNumber;
        }

        internal static void SetPersonRecordFileNumber(object person, object number)
        {
            ((Person)person).ObsoleteRecordFileNumber = (string)number;
        }

        /// <summary>
        /// Returns the person's ObsoleteLDSFacts as object; GetSpouseRelationshipLdsFacts reads the
        /// same-named property on a spouse relationship.
        /// </summary>
        internal static object GetPersonLdsFacts(object person)
        {
            return ((Person)person).ObsoleteLDSFacts;
        }

        internal static void RunNormalizeAgeText(object item)
        {
            NormalizeAgeText(item);
        }

        internal static object GetSpouseRelationshipLdsFacts(object relationship)
        {
            return ((SpouseRelationship)relationship).ObsoleteLDSFacts;
        }

        /// <summary>
        /// Unlike most Run members this one returns a value, the result of ConvertToFact for the
        /// item.
        /// </summary>
        internal static object RunConvertToFact(object item)
        {
            return ConvertToFact(item);
        }

        /// <summary>
        /// Clears an ObservableCollectionBase&lt;Fact&gt; in place; as with ClearRelationships the
        /// element type must match exactly.
        /// </summary>
        internal static void ClearObservableFacts(object facts)
        {
            ((ObservableCollectionBase<Fact>)facts).Clear();
        }

        /// <summary>
        /// The date must be a CustomDate or null; a null passes the cast and is assigned.
        /// </summary>
        internal static void SetPackagedFilePropertiesDate(object properties, object date)
        {
            ((PackagedFileProperties)properties).Date = (CustomDate)date;
        }

        /// <summary>
        /// Passes target first and source second, both uncast, to ObjectMerger.MergeCustomDate, so
        /// swapping them changes which date is merged into which and all type checks happen in that
        /// method.
        /// </summary>
        internal static void StoreValue(object target, object source)
        {
            ObjectMerger.MergeCustomDate(target, source);
        }

        internal static void RunNormalizeStartAndEndParts(object item)
        {
            NormalizeStartAndEndParts(item);
        }

        internal static void RunToggleFlagPair(object item)
        {
            ToggleFlagPair(item);
        }

        internal static object GetStoryFileId(object story)
        {
            return ((Story)story).FileId;
        }

        /// <summary>
        /// The Story members below read and write FileId, AnnotationsFileId, StoryHash and
        /// AnnotationsHash; ids and hashes are written as strings.
        /// </summary>
        internal static object GetPersonStory(object person)
        {
            return ((Person)person).Story;
        }

        internal static object GetStoryAnnotationsFileId(object story)
        {
            return ((Story)story).AnnotationsFileId;
        }

        internal static void SetStoryHash(object story, object hash)
        {
            ((Story)story).StoryHash = (string)hash;
        }

        /// <summary>
        /// The argument must be a System.IO.Stream of any kind, such as FileStream or MemoryStream;
        /// the hash comes back as object and the hash setters cast it to string.
        /// </summary>
        internal static object ComputeStoryHash(object value)
        {
            return FileHashing.PathResolver.ComputeFileHash((System.IO.Stream)value);
        }

        internal static void SetStoryAnnotationsHash(object story, object hash)
        {
            ((Story)story).AnnotationsHash = (string)hash;
        }

        /// <summary>
        /// The storage must implement LiteDB's string-keyed ILiteStorage&lt;string&gt;, the same
        /// cast used by UploadStorageFile and DeleteStorageFile.
        /// </summary>
        internal static void BeginStorageBulkUpload(object storage)
        {
            ((LiteDB.ILiteStorage<string>)storage).StartBulkUpload();
        }

        internal static void SetStoryFileId(object story, object fileId)
        {
            ((Story)story).FileId = (string)fileId;
        }

        /// <summary>
        /// Passes both arguments uncast to StoryConverter.ExtractFormattedText and returns its
        /// result.
        /// </summary>
        internal static object JoinPaths(object first, object second)
        {
            return StoryConverter.ExtractFormattedText(first, second);
        }

        /// <summary>
        /// TextWriter.Write may keep the text in a buffer; FlushWriter must follow for it to reach
        /// the underlying stream.
        /// </summary>
        internal static void WriteTextToWriter(object writer, object text)
        {
            ((System.IO.TextWriter)writer).Write((string)text);
        }

        internal static void FlushWriter(object writer)
        {
            ((System.IO.TextWriter)writer).Flush();
        }

        /// <summary>
        /// File.ReadAllText reads the whole file at once, detects the encoding from a byte order
        /// mark and otherwise reads UTF-8; a missing file throws FileNotFoundException.
        /// </summary>
        internal static object ReadAllTextFromFile(object path)
        {
            return System.IO.File.ReadAllText((string)path);
        }

        /// <summary>
        /// Passes the id and the file name to ILiteStorage&lt;string&gt;.Upload and returns the
        /// stored file's info as object.
        /// </summary>
        internal static object UploadStorageFile(object storage, object id, object fileName)
        {
            return ((LiteDB.ILiteStorage<string>)storage).Upload((string)id, (string)fileName);
        }

        /// <summary>
        /// Returns Delete's result: true if a file with that id was found and removed, false
        /// otherwise.
        /// </summary>
        internal static bool DeleteStorageFile(object storage, object id)
        {
            return ((LiteDB.ILiteStorage<string>)storage).Delete((string)id);
        }

        /// <summary>
        /// The argument must be a LiteDatabase itself, not another storage type; Shrink's long
        /// result is returned unchanged.
        /// </summary>
        internal static long ShrinkDatabase(object database)
        {
            return ((LiteDB.LiteDatabase)database).Shrink();
        }

        internal static void SetPersonBiology(object person, object biology)
        {
            ((Person)person).Biology = (Biology)biology;
        }

        internal static object GetBiologyHaplogroupY(object biology)
        {
            return ((Biology)biology).ObsoleteHaplogroupY;
        }

        /// <summary>
        /// Haplogroups are stored as strings; SetMtDnaHaplogroup writes to a separate MtDNA object
        /// rather than to Biology.
        /// </summary>
        internal static void SetBiologyHaplogroupY(object biology, object haplogroup)
        {
            ((Biology)biology).ObsoleteHaplogroupY = (string)haplogroup;
        }

        internal static object GetBiologyHaplogroupM(object biology)
        {
            return ((Biology)biology).ObsoleteHaplogroupM;
        }

        internal static void SetMtDnaHaplogroup(object mtDna, object haplogroup)
        {
            ((MtDNA)mtDna).Haplogroup = (string)haplogroup;
        }

        internal static void SetBiologyHaplogroupM(object biology, object haplogroup)
        {
            ((Biology)biology).ObsoleteHaplogroupM = (string)haplogroup;
        }

        /// <summary>
        /// Forwards the item uncast to RewriteFactTypes.
        /// </summary>
        internal static void RunRewriteFactTypes(object item)
        {
            RewriteFactTypes(item);
        }

        /// <summary>
        /// Both FileProperties dates are returned as DateTime values, so IsDateBefore can take them
        /// without casts.
        /// </summary>
        internal static DateTime GetFilePropertiesLastSaved(object properties)
        {
            return ((FileProperties)properties).LastSavedDate;
        }

        internal static DateTime GetFilePropertiesCreated(object properties)
        {
            return ((FileProperties)properties).CreatedDate;
        }

        /// <summary>
        /// DateTime comparison uses Ticks only and ignores Kind, so a UTC value and a local value
        /// with the same clock reading are equal and neither is before the other.
        /// </summary>
        internal static bool IsDateBefore(DateTime first, DateTime second)
        {
            return first < second;
        }

        /// <summary>
        /// These three Run members each forward one item uncast to a date helper:
        /// ApplyTextOnlyDescriptor, ApplySpanDescriptor and ParseLegacyDateRange.
        /// </summary>
        internal static void RunApplyTextOnlyDescriptor(object item)
        {
            ApplyTextOnlyDescriptor(item);
        }

        internal static void RunApplySpanDescriptor(object item)
        {
            ApplySpanDescriptor(item);
        }

        internal static void RunParseLegacyDateRange(object item)
        {
            ParseLegacyDateRange(item);
        }

        internal static object GetObjectBaseCustomId(object item)
        {
            return ((ObjectBase)item).ObsoleteCustomId;
        }

        internal static void SetObjectBaseCustomId(object item, object customId)
        {
            ((ObjectBase)item).ObsoleteCustomId = (string)customId;
        }

        /// <summary>
        /// The Source members from here read the Obsolete-prefixed repository, repository note,
        /// call number, media type and data note, and write their values to
        /// SourceRepositoryCitation and CallNumber objects or back to Source.
        /// </summary>
        internal static object GetSourceRepository(object source)
        {
            return ((Source)source).ObsoleteRepository;
        }

        internal static void SetSourceRepositoryCitationRepository(object citation, object repository)
        {
            ((SourceRepositoryCitation)citation).Repository = (string)repository;
        }

        internal static object GetSourceRepositoryCitationNotes(object citation)
        {
            return ((SourceRepositoryCitation)citation).Notes;
        }

        internal static object GetSourceRepositoryNote(object source)
        {
            return ((Source)source).ObsoleteRepositoryNote;
        }

        internal static object GetSourceCallNumber(object source)
        {
            return ((Source)source).ObsoleteCallNumber;
        }

        internal static void SetCallNumberNumber(object callNumber, object number)
        {
            ((CallNumber)callNumber).ObsoleteNumber = (string)number;
        }

        internal static object GetSourceMediaType(object source)
        {
            return ((Source)source).ObsoleteMediaType;
        }

        /// <summary>
        /// Unboxes mediaType directly, so a null throws NullReferenceException here, while
        /// SetSourceMediaType below turns null into Blank.
        /// </summary>
        internal static void SetCallNumberMediaType(object callNumber, object mediaType)
        {
            ((CallNumber)callNumber).ObsoleteMediaType = (SourceMediaType)mediaType;
        }

        /// <summary>
        /// A null mediaType becomes SourceMediaType.Blank before unboxing, so clearing the value
        /// never throws; any non-null value must be a boxed SourceMediaType.
        /// </summary>
        internal static void SetSourceMediaType(object source, object mediaType)
        {
            ((Source)source).ObsoleteMediaType = (SourceMediaType)(mediaType ?? SourceMediaType.Blank);
        }

        internal static void SetSourceRepository(object source, object repository)
        {
            ((Source)source).ObsoleteRepository = (string)repository;
        }

        internal static void SetSourceCallNumber(object source, object callNumber)
        {
            ((Source)source).ObsoleteCallNumber = (string)callNumber;
        }

        internal static object GetSourceDataNotes(object source)
        {
            return ((Source)source).DataNotes;
        }

        internal static object GetSourceDataNote(object source)
        {
            return ((Source)source).ObsoleteDataNote;
        }

        internal static void SetSourceDataNote(object source, object note)
        {
            ((Source)source).ObsoleteDataNote = (string)note;
        }

        /// <summary>
        /// Works for any object implementing INote, whatever its class, and returns its Notes.
        /// </summary>
        internal static object GetINoteNotes(object item)
        {
            return ((INote)item).Notes;
        }

        internal static object GetRelationshipRelationTo(object relationship)
        {
            return ((Relationship)relationship).RelationTo;
        }

        internal static object GetPersonBirth(object person)
        {
            return ((Person)person).Birth;
        }

        internal static void SetAssociationPersonId(object association, object personId)
        {
            ((Association)association).PersonId = (string)personId;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent directories, does not fail
        /// when the directory already exists, and returns a DirectoryInfo as object.
        /// </summary>
        internal static object CreateDirectoryAt(object path)
        {
            return System.IO.Directory.CreateDirectory((string)path);
        }

        /// <summary>
        /// Directory.GetFiles lists only the top directory, returns full paths built from the given
        /// path, gives no ordering guarantee and throws DirectoryNotFoundException for a missing
        /// directory.
        /// </summary>
        internal static object GetFilesIn(object path)
        {
            return System.IO.Directory.GetFiles((string)path);
        }

        /// <summary>
        /// Passes the path uncast to FileExtensionFilter.IsPrimaryExtension; IsSupportedPath and
        /// IsAccessiblePath make the secondary and not-excluded checks through the same class.
        /// </summary>
        internal static bool IsSafePath(object path)
        {
            return FileExtensionFilter.IsPrimaryExtension(path);
        }

        internal static void SetObjectBaseId(object item, object id)
        {
            ((ObjectBase)item).Id = (string)id;
        }

        internal static object GetPackagedFileOriginalName(object file)
        {
            return ((PackagedFile)file).OriginalFileName;
        }

        internal static bool IsSupportedPath(object path)
        {
            return FileExtensionFilter.IsSecondaryExtension(path);
        }

        internal static bool IsAccessiblePath(object path)
        {
            return FileExtensionFilter.IsNotExcludedExtension(path);
        }

        internal static object GetIdPropertiesId(object properties)
        {
            return ((IdProperties)properties).Id;
        }

        internal static void SetIdPropertiesId(object properties, object id)
        {
            ((IdProperties)properties).Id = (string)id;
        }

        /// <summary>
        /// Passes the file uncast to PackagedFileUtil.LoadFileProperties; this method returns
        /// nothing.
        /// </summary>
        internal static void DisposeResource(object file)
        {
            PackagedFileUtil.LoadFileProperties(file);
        }

        /// <summary>
        /// Returns the photo's ObsoleteIsAvatar flag; SetPersonPrimaryImageId writes a string image
        /// id to the person.
        /// </summary>
        internal static bool IsPhotoAvatar(object photo)
        {
            return ((Photo)photo).ObsoleteIsAvatar;
        }

        internal static void SetPersonPrimaryImageId(object person, object imageId)
        {
            ((Person)person).PrimaryImageId = (string)imageId;
        }

        /// <summary>
        /// These three clears need collections typed with exactly Photo, Attachment and AudioVideo
        /// as the element type, and empty them in place.
        /// </summary>
        internal static void ClearPhotoCollection(object photos)
        {
            ((ObservableCollectionBase<Photo>)photos).Clear();
        }

        internal static void ClearAttachmentCollection(object attachments)
        {
            ((ObservableCollectionBase<Attachment>)attachments).Clear();
        }

        internal static void ClearAudioVideoCollection(object audioVideos)
        {
            ((ObservableCollectionBase<AudioVideo>)audioVideos).Clear();
        }

        /// <summary>
        /// Clears a List&lt;IdProperties&gt; in place; the list object itself is kept.
        /// </summary>
        internal static void ClearIdPropertiesList(object list)
        {
            ((List<IdProperties>)list).Clear();
        }

        /// <summary>
        /// Returns the RelationshipType enum unboxed, for branching without casts.
        /// </summary>
        internal static RelationshipType GetRelationshipType(object relationship)
        {
            return ((Relationship)relationship).RelationshipType;
        }

        internal static object GetSpouseRelationshipMarriage(object relationship)
        {
            return ((SpouseRelationship)relationship).ObsoleteMarriage;
        }

        /// <summary>
        /// The marriage must be a Fact or null; a null passes the cast and is assigned.
        /// </summary>
        internal static void SetSpouseRelationshipMarriage(object relationship, object marriage)
        {
            ((SpouseRelationship)relationship).ObsoleteMarriage = (Fact)marriage;
        }

        internal static void SetSpouseRelationshipModifier(object relationship, object modifier)
        {
            ((SpouseRelationship)relationship).ObsoleteSpouseModifier = (string)modifier;
        }

        internal static object GetSpouseRelationshipDivorce(object relationship)
        {
            return ((SpouseRelationship)relationship).ObsoleteDivorce;
        }

        /// <summary>
        /// Returns AppStorage.PrimaryStorageSubPath as object; there are no arguments.
        /// </summary>
        internal static object GetConfigurationProvider()
        {
            return AppStorage.PrimaryStorageSubPath;
        }

        internal static object GetPersonPrimaryName(object person)
        {
            return ((Person)person).PrimaryName;
        }

        internal static object GetNameNames(object name)
        {
            return ((Name)name).Names;
        }

        internal static object GetNameSurname(object name)
        {
            return ((Name)name).Surname;
        }

        /// <summary>
        /// String.Trim removes leading and trailing whitespace only: "  a b  " gives "a b"; a null
        /// text throws NullReferenceException.
        /// </summary>
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        /// <summary>
        /// Forwards the text uncast to StripInvalidFileNameChars and returns its result.
        /// </summary>
        internal static object RunStripInvalidFileNameChars(object text)
        {
            return StripInvalidFileNameChars(text);
        }

        internal static void SetAuthorAddress(object author, object address)
        {
            ((Author)author).Address = (Address)address;
        }

        internal static object GetRepositoryAddresses(object repository)
        {
            return ((Repository)repository).ObsoleteAddresses;
        }

        internal static void SetRepositoryAddress(object repository, object address)
        {
            ((Repository)repository).Address = (Address)address;
        }

        internal static object GetFactAddresses(object fact)
        {
            return ((Fact)fact).ObsoleteAddresses;
        }

        internal static object GetDataCollectionAuthor(object collection)
        {
            return ((DataCollection)collection).ObsoleteAuthor;
        }

        /// <summary>
        /// Like FileExists, Directory.Exists returns false instead of throwing for null or invalid
        /// paths.
        /// </summary>
        internal static bool DirectoryExists(object path)
        {
            return System.IO.Directory.Exists((string)path);
        }

        internal static object GetRelationshipPersonId(object relationship)
        {
            return ((Relationship)relationship).PersonId;
        }

        internal static void SetRelationshipPersonId(object relationship, object personId)
        {
            ((Relationship)relationship).PersonId = (string)personId;
        }

        internal static object GetFactAddress(object fact)
        {
            return ((Fact)fact).Address;
        }

        internal static object GetFactCitations(object fact)
        {
            return ((Fact)fact).Citations;
        }

        internal static object GetNameCitations(object name)
        {
            return ((Name)name).Citations;
        }

        /// <summary>
        /// Forwards the text uncast to StripUnsafeCharacters and returns its result.
        /// </summary>
        internal static object RunStripUnsafeCharacters(object text)
        {
            return StripUnsafeCharacters(text);
        }

        /// <summary>
        /// Passes both values uncast to FileHelpers.IsSamePath and returns its answer.
        /// </summary>
        internal static bool AreEqualValues(object first, object second)
        {
            return FileHelpers.IsSamePath(first, second);
        }

        /// <summary>
        /// With overwrite false an existing destination throws IOException; with true it is
        /// replaced. A missing source throws FileNotFoundException.
        /// </summary>
        internal static void CopyFileOverwrite(object source, object destination, bool overwrite)
        {
            System.IO.File.Copy((string)source, (string)destination, overwrite);
        }

        /// <summary>
        /// Clears a Dictionary&lt;string, string&gt; in place; the dictionary object stays the
        /// same.
        /// </summary>
        internal static void ClearStringDictionary(object dictionary)
        {
            ((Dictionary<string, string>)dictionary).Clear();
        }

        internal static void SetNameType(object name, NameType value)
        {
            ((Name)name).NameType = value;
        }

        /// <summary>
        /// Forwards the item uncast to PruneCitations; RunClearCustomDateValues does the same with
        /// ClearCustomDateValues.
        /// </summary>
        internal static void RunPruneCitations(object item)
        {
            PruneCitations(item);
        }

        internal static void RunClearCustomDateValues(object item)
        {
            ClearCustomDateValues(item);
        }

        internal static object GetCitationDate(object citation)
        {
            return ((Citation)citation).Date;
        }

        internal static object GetFactCitation(object fact)
        {
            return ((Fact)fact).ObsoleteCitation;
        }

        /// <summary>
        /// The collection must be a CitationCollection and the item a Citation.
        /// </summary>
        internal static void AddCitationToCollection(object citations, object citation)
        {
            ((CitationCollection)citations).Add((Citation)citation);
        }

        internal static void SetFactCitation(object fact, object citation)
        {
            ((Fact)fact).ObsoleteCitation = (Citation)citation;
        }

        /// <summary>
        /// ObsoleteName and ObsoleteAlternativeName are read as Name objects, and SetNameIsPrimary
        /// and SetNameType set the flags on such a name.
        /// </summary>
        internal static object GetPersonLegacyName(object person)
        {
            return ((Person)person).ObsoleteName;
        }

        internal static void SetNameIsPrimary(object name, bool value)
        {
            ((Name)name).IsPrimary = value;
        }

        internal static object GetPersonAlternativeName(object person)
        {
            return ((Person)person).ObsoleteAlternativeName;
        }

        internal static object GetNameCitation(object name)
        {
            return ((Name)name).ObsoleteCitation;
        }

        internal static void SetPersonAlternativeName(object person, object name)
        {
            ((Person)person).ObsoleteAlternativeName = (Name)name;
        }

        internal static object GetFactAddressText(object fact)
        {
            return ((Fact)fact).ObsoleteAddress;
        }

        internal static void SetFactAddressText(object fact, object address)
        {
            ((Fact)fact).ObsoleteAddress = (string)address;
        }

        internal static object GetRepositoryAddressText(object repository)
        {
            return ((Repository)repository).ObsoleteAddress;
        }

        internal static object GetAuthorAddress(object author)
        {
            return ((Author)author).Address;
        }

        internal static object GetObjectBaseRecordIdentifier(object item)
        {
            return ((ObjectBase)item).ObsoleteRecordIdentifier;
        }

        /// <summary>
        /// CustomUniqueId gets its Id and Type as strings, and its Kind through
        /// SetCustomUniqueIdKind as an IdKind.
        /// </summary>
        internal static void SetCustomUniqueIdId(object uniqueId, object id)
        {
            ((CustomUniqueId)uniqueId).Id = (string)id;
        }

        internal static void SetCustomUniqueIdType(object uniqueId, object type)
        {
            ((CustomUniqueId)uniqueId).Type = (string)type;
        }

        internal static void SetObjectBaseRecordIdentifier(object item, object recordIdentifier)
        {
            ((ObjectBase)item).ObsoleteRecordIdentifier = (string)recordIdentifier;
        }

        /// <summary>
        /// Returns ObsoleteType as object, while SetAgeAtEventKind takes a typed AgeAtEventKind
        /// value and SetAgeAtEventText a string.
        /// </summary>
        internal static object GetAgeAtEventType(object age)
        {
            return ((AgeAtEvent)age).ObsoleteType;
        }

        internal static void SetAgeAtEventKind(object age, AgeAtEventKind value)
        {
            ((AgeAtEvent)age).Kind = value;
        }

        internal static void SetAgeAtEventText(object age, object text)
        {
            ((AgeAtEvent)age).Text = (string)text;
        }

        internal static void SetCustomUniqueIdKind(object uniqueId, IdKind value)
        {
            ((CustomUniqueId)uniqueId).Kind = value;
        }

        internal static void SetFactReligiousAffiliation(object fact, object affiliation)
        {
            ((Fact)fact).ReligiousAffiliation = (string)affiliation;
        }

        internal static object GetLdsFactTempleCode(object fact)
        {
            return ((LDSFact)fact).TempleCode;
        }

        internal static object GetFactPlaceDetails(object fact)
        {
            return ((Fact)fact).PlaceDetails;
        }

        internal static object GetFactDate(object fact)
        {
            return ((Fact)fact).FactDate;
        }

        /// <summary>
        /// Sets DateStatus on any Fact; GetLdsEndowmentDateStatus reads EndowmentDateStatus, which
        /// is only on LDSEndowmentFact.
        /// </summary>
        internal static void SetFactDateStatus(object fact, LDSDateStatus value)
        {
            ((Fact)fact).DateStatus = value;
        }

        internal static object GetLdsEndowmentDateStatus(object fact)
        {
            return ((LDSEndowmentFact)fact).EndowmentDateStatus;
        }

        internal static void SetCustomDateEndMonth(object date, int value)
        {
            ((CustomDate)date).EndMonth = value;
        }

        /// <summary>
        /// The BC flags come back as bool and the eras are set as int, so the caller decides which
        /// era number each flag maps to.
        /// </summary>
        internal static bool IsCustomDateStartBc(object date)
        {
            return ((CustomDate)date).ObsoleteIsStartBC;
        }

        internal static void SetCustomDateStartEra(object date, int value)
        {
            ((CustomDate)date).StartEra = value;
        }

        internal static bool IsCustomDateEndBc(object date)
        {
            return ((CustomDate)date).ObsoleteIsEndBC;
        }

        internal static void SetCustomDateEndEra(object date, int value)
        {
            ((CustomDate)date).EndEra = value;
        }

        internal static void SetCustomDateDescriptor(object date, DateDescriptor value)
        {
            ((CustomDate)date).DateDescriptor = value;
        }

        /// <summary>
        /// ObsoleteIsTextDate comes back as bool and ObsoleteDescriptor as object, while
        /// SetCustomDateDescriptor takes a typed DateDescriptor.
        /// </summary>
        internal static bool IsCustomDateTextDate(object date)
        {
            return ((CustomDate)date).ObsoleteIsTextDate;
        }

        internal static object GetCustomDateDescriptor(object date)
        {
            return ((CustomDate)date).ObsoleteDescriptor;
        }

        /// <summary>
        /// Forwards three objects and the typed modifier in order to LinkParentAndChild.
        /// </summary>
        internal static void RunLinkParentAndChild(object first, object second, object third, ParentChildModifier modifier)
        {
            LinkParentAndChild(first, second, third, modifier);
        }

        internal static void SetBiologySex(object biology, Sex value)
        {
            ((Biology)biology).Sex = value;
        }

        /// <summary>
        /// Returns a new Person from Person.NewPersonWithEmptyName as object.
        /// </summary>
        internal static object CreatePersonWithEmptyName()
        {
            return Person.NewPersonWithEmptyName();
        }

        /// <summary>
        /// String.Remove drops count characters from startIndex: ("abcdef", 1, 2) gives "adef"; a
        /// range past the end throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object RemoveSubstring(object text, int startIndex, int count)
        {
            return ((string)text).Remove(startIndex, count);
        }

        /// <summary>
        /// Passes all three strings and the comparison to StringHelpers.ReplaceWith, so case
        /// handling follows the StringComparison passed in.
        /// </summary>
        internal static object ReplaceString(object text, object oldValue, object newValue, StringComparison comparison)
        {
            return StringHelpers.ReplaceWith((string)text, (string)oldValue, (string)newValue, comparison);
        }

        /// <summary>
        /// Returns a new char[] on each call, typed as object so IndexOfAnyChar can cast it back;
        /// the set is platform-specific, and on Unix it holds only the null character and '/'.
        /// </summary>
        internal static object GetInvalidFileNameChars()
        {
            return System.IO.Path.GetInvalidFileNameChars();
        }

        /// <summary>
        /// Returns the index of the first character found in the set or -1 if none: ("a|b", ['|'])
        /// gives 1; a null set throws ArgumentNullException.
        /// </summary>
        internal static int IndexOfAnyChar(object text, object characters)
        {
            return ((string)text).IndexOfAny((char[])characters);
        }

        internal static object GetCitationSource(object citation)
        {
            return ((Citation)citation).Source;
        }

        /// <summary>
        /// The source is written as a string; a null passes the cast and is assigned.
        /// </summary>
        internal static void SetCitationSource(object citation, object source)
        {
            ((Citation)citation).Source = (string)source;
        }

        /// <summary>
        /// Returns Length in UTF-16 code units; a null text throws NullReferenceException.
        /// </summary>
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        internal static void ClearCitationCollection(object citations)
        {
            ((CitationCollection)citations).Clear();
        }

        /// <summary>
        /// Sets the collection's Index property to the given int.
        /// </summary>
        internal static void SetCitationCollectionIndex(object citations, int value)
        {
            ((CitationCollection)citations).Index = value;
        }
    }
}
