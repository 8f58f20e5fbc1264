/*
 * Maps loosely typed object arguments onto family-tree records. Almost every member casts its
 * first argument to one concrete type (a FamilyTreeRoot record, a Telvozo.MyFamilyTree object, a
 * string, a regex result or a collection) and reads, writes or clears one member, so a wrong
 * argument type surfaces as an InvalidCastException at that call. A few members carry real logic.
 * ResolveMediaPath turns a fingerprint, an optional file name and a kind code into a cache path.
 * MatchesFactKind and MatchesRepositoryLink decide whether a citation or multimedia record belongs
 * to an owner, given the owner object's type and a numeric id. The only static state read directly
 * here is instance and the three fingerprint-keyed tables searched by ResolveMediaPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using Data2;
using FileCaching;
using FileExtensions;
using Localization3;
using RelationshipTagging;
using StringExtensions;

namespace Accessors
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Builds the cache path for a media item: a is its fingerprint bytes, b an optional
        /// original file name, and c a kind code. The base name comes from b when b is usable and
        /// otherwise stays a string-table default. The extension is taken from b first, then from
        /// the table chosen by c, and finally from a string-table default. The parts are formatted
        /// and handed to AppStorage.ResolveCacheEntryPath.
        /// </summary>
        internal static string ResolveMediaPath(object a, object b, int c)
        {
            // The filter carries the fingerprint into the predicates passed to FirstOrDefault
            // below, so its Fingerprint must be set before any of the table searches run.
            var filter = new Accessors2.FingerprintFilter();
            filter.Fingerprint = (byte[]) a;
            // Defaults used when b is blank, unusable or lacks an extension; they are replaced
            // only by the steps below.
            string baseName = (string) LookupText(156204);
            string extension = (string) LookupText(43682);
            bool hasExtension = false;

            // IsBlank treats null, empty and whitespace-only names alike, so all three keep both
            // defaults; any other b must be a string, as the casts below require.
            if (!IsBlank(b))
            {
                // An ArgumentException from the name handling is swallowed and keeps whatever was
                // set before it. If GetBaseName succeeded and Path.HasExtension then threw, the
                // base name comes from b but the extension stays the default and hasExtension
                // stays false, so the switch below still runs.
                try
                {
                    baseName = (string) GetBaseName(b);
                    // Path.HasExtension is true only when a period after the last directory
                    // separator is followed by at least one character, so a name ending in a bare
                    // period falls through to the kind-based lookup.
                    if (Path.HasExtension((string) b))
                    {
                        extension = (string) GetFileExtension(b);
                        hasExtension = true;
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            // The kind code is consulted only when b supplied no extension; a name with its own
            // extension wins whatever c is.
            if (!hasExtension)
            {
                // Any c other than 1 to 4 keeps the default extension from the string table.
                switch (c)
                {
                    // Kind 1 uses a fixed string-table text and ignores the fingerprint entirely.
                    case 1:
                        extension = (string) LookupText(156224);
                        break;
                    case 2:
                    {
                        // FirstOrDefault returns the first entry the filter's predicate accepts;
                        // on no match it yields default(KeyValuePair), whose Value is null, and
                        // the check below then keeps the default extension. A matching entry that
                        // holds a null value is treated the same way.
                        KeyValuePair<byte[], string> keyValuePair = binaryKeyNames.FirstOrDefault(new Func<KeyValuePair<byte[], string>, bool>(filter.MatchesFingerprint));
                        if (keyValuePair.Value != null)
                        {
                            extension = keyValuePair.Value;
                        }

                        break;
                    }
                    // Same search as kind 2, but against binaryKeyPaths with
                    // MatchesFingerprintCopy; if several entries match, only the first in the
                    // table's enumeration order is used.
                    case 3:
                    {
                        KeyValuePair<byte[], string> keyValuePair2 = binaryKeyPaths.FirstOrDefault(new Func<KeyValuePair<byte[], string>, bool>(filter.MatchesFingerprintCopy));
                        if (keyValuePair2.Value != null)
                        {
                            extension = keyValuePair2.Value;
                        }

                        break;
                    }
                    // Same search again, against binaryKeyTitles with MatchesFingerprintRetry.
                    case 4:
                    {
                        KeyValuePair<byte[], string> keyValuePair3 = binaryKeyTitles.FirstOrDefault(new Func<KeyValuePair<byte[], string>, bool>(filter.MatchesFingerprintRetry));
                        if (keyValuePair3.Value != null)
                        {
                            extension = keyValuePair3.Value;
                        }

                        break;
                    }
                }
            }

            // The separator text from entry 9712 is inserted only when the extension doesn't
            // already begin with it (ordinal comparison), so an extension that starts with it
            // never gets a second copy. Formatting uses the invariant culture so the path does not
            // vary with the user's culture, and the false argument is passed straight to
            // ResolveCacheEntryPath.
            return AppStorage.ResolveCacheEntryPath(FormatWith(
                GetInvariantCulture(),
                LookupText(56512),
                baseName,
                !StartsWithComparison(extension, LookupText(9712), StringComparison.Ordinal) ? StringTable.GetString(9712) : string.Empty,
                extension), false);
        }

        /// <summary>
        /// Tests whether citation record a belongs to owner c with number b. The owner's runtime
        /// type picks which string-table text the citation's type field must equal, and
        /// GetCitationNumber(a) must also equal b. Types are tested in the order shown and the
        /// first match decides; a null owner or any other type returns false. All text comparisons
        /// are ordinal and case-sensitive.
        /// </summary>
        internal static bool MatchesFactKind(object a, int b, object c)
        {
            // Because && short-circuits, GetCitationNumber runs only after the text matches; the
            // direct cast throws InvalidCastException when a is not a FamilyTreeRoot.Citation.
            if (c is Telvozo.MyFamilyTree.Name)
            {
                return StringEquals(((FamilyTreeRoot.Citation) a).SourceType, StringTable.GetString(38602)) && GetCitationNumber(a) == b;
            }

            if (c is Fact)
            {
                // Casting both sides to string and using == is the same ordinal test that
                // StringEquals performs in the other branches.
                return (string) GetCitationText(a) == (string) LookupText(85582) && GetCitationNumber(a) == b;
            }

            if (c is Telvozo.MyFamilyTree.Source)
            {
                return StringEquals(GetCitationText(a), StringTable.GetString(37218)) && GetCitationNumber(a) == b;
            }

            // A ParentChildLink owner reads SourceType directly, as the Name branch does, while
            // the Fact and Source branches go through GetCitationText.
            if (c is ParentChildLink)
            {
                return StringEquals(((FamilyTreeRoot.Citation) a).SourceType, LookupText(37224)) && GetCitationNumber(a) == b;
            }

            return false;
        }

        /// <summary>
        /// Multimedia counterpart of MatchesFactKind: a is a multimedia record, b the owner's
        /// number and c the owner. Each branch first compares a number read from a with b and
        /// returns false on a mismatch, and only then checks a text field against string-table
        /// entries. A null c or any type not listed returns false.
        /// </summary>
        internal static bool MatchesRepositoryLink(object a, int b, object c)
        {
            if (c is Telvozo.MyFamilyTree.Person)
            {
                if (GetMediaOrdinal(a) != b)
                {
                    return false;
                }

                // A person link accepts either of two relation-type texts, so entries 153382 and
                // 153376 both count as a match for the same person number.
                string relationType = ((FamilyTreeRoot.Multimedia) a).RelationType;
                return StringEquals(relationType, StringTable.GetString(153382)) || relationType == StringTable.GetString(153376);
            }

            // Source links compare GetMultimediaSourceId instead of the ordinal used for people.
            // They then require GetMultimediaPath to equal the same text (entry 37218) that
            // MatchesFactKind expects for source citations.
            if (c is Telvozo.MyFamilyTree.Source)
            {
                if (GetMultimediaSourceId(a) != b)
                {
                    return false;
                }

                return StringEquals(GetMultimediaPath(a), StringTable.GetString(37218));
            }

            // Fact links use GetMultimediaType2 as the number and require the same relation text
            // (entry 85582) that MatchesFactKind uses for fact citations.
            if (c is Fact)
            {
                if (GetMultimediaType2(a) != b)
                {
                    return false;
                }

                return ((FamilyTreeRoot.Multimedia) a).RelationType == (string) LookupText(85582);
            }

            // Repository links read RepositoryId straight from the record rather than through a
            // helper.
            if (c is Telvozo.MyFamilyTree.Repository)
            {
                if (((FamilyTreeRoot.Multimedia) a).RepositoryId != b)
                {
                    return false;
                }

                return StringEquals(GetMultimediaPath(a), LookupText(55508));
            }

            return false;
        }

        internal static void ReleaseValue(object a)
        {
            LoadDatabase(a);
        }

        /// <summary>
        /// Each Reset method forwards to a single other member, with no arguments and no checks of
        /// its own.
        /// </summary>
        internal static void ResetPrimary()
        {
            CopyRepositories();
        }

        internal static void ResetSecondary()
        {
            CopyMultimediaFiles();
        }

        internal static void ResetFallback()
        {
            CopyPeople();
        }

        internal static void ResetCache()
        {
            CopyTasks();
        }

        internal static void ResetIndex()
        {
            BuildFamilyFacts();
        }

        internal static void ReleaseEntries(object a)
        {
            ClearSession(a);
        }

        /// <summary>
        /// Each Clear method casts its argument to one exact collection type before calling Clear.
        /// A collection with other type arguments throws InvalidCastException, and null throws
        /// NullReferenceException. The collection object itself is kept, so other holders of the
        /// same reference see it emptied.
        /// </summary>
        internal static void ClearStringMap(object a)
        {
            ((Dictionary<int, string>) a).Clear();
        }

        internal static void ClearPersonMap(object a)
        {
            ((Dictionary<int, FamilyTreeRoot.Person>) a).Clear();
        }

        internal static void ClearNameMap(object a)
        {
            ((Dictionary<int, FamilyTreeRoot.Name>) a).Clear();
        }

        internal static void ClearEventParticipantList(object a)
        {
            ((List<FamilyTreeRoot.EventParticipant>) a).Clear();
        }

        internal static void ClearChildMap(object a)
        {
            ((Dictionary<int, FamilyTreeRoot.Child>) a).Clear();
        }

        internal static void ClearCitationList(object a)
        {
            ((List<FamilyTreeRoot.Citation>) a).Clear();
        }

        internal static void ClearSourceMap(object a)
        {
            ((Dictionary<int, FamilyTreeRoot.Source>) a).Clear();
        }

        internal static void ClearRepositoryMap(object a)
        {
            ((Dictionary<int, FamilyTreeRoot.Repository>) a).Clear();
        }

        internal static void ClearRepositoryLinkList(object a)
        {
            ((List<FamilyTreeRoot.SourceRepositoryLink>) a).Clear();
        }

        internal static void ClearTableLockList(object a)
        {
            ((List<FamilyTreeRoot.TableLock>) a).Clear();
        }

        internal static void ClearMultimediaMap(object a)
        {
            ((Dictionary<int, FamilyTreeRoot.Multimedia>) a).Clear();
        }

        internal static void ClearResearchTaskList(object a)
        {
            ((List<FamilyTreeRoot.ResearchTask>) a).Clear();
        }

        /// <summary>
        /// Only the outer map is emptied; the inner dictionaries are not cleared, and any other
        /// reference to them still sees their entries.
        /// </summary>
        internal static void ClearNestedMap(object a)
        {
            ((Dictionary<int, Dictionary<string, string>>) a).Clear();
        }

        /// <summary>
        /// Stays true until instance is assigned; in that state GetInstance below returns null
        /// rather than throwing.
        /// </summary>
        internal static bool IsUnset()
        {
            return instance == null;
        }

        /// <summary>
        /// The cast throws InvalidCastException if instance holds an object of another type.
        /// </summary>
        internal static Accessors2 GetInstance()
        {
            return (Accessors2) instance;
        }

        internal static int GetLength(object a)
        {
            return ((string) a).Length;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when b or c is negative or b + c exceeds the length;
        /// for "abcdef", Substring6(s, 2, 3) returns "cde".
        /// </summary>
        internal static object Substring6(object a, int b, int c)
        {
            return ((string) a).Substring(b, c);
        }

        /// <summary>
        /// The string comes back typed as object, which is why callers in this file cast it to
        /// string before comparing or formatting.
        /// </summary>
        internal static object LookupText(int a)
        {
            return StringTable.GetString(a);
        }

        /// <summary>
        /// Equality here is whatever FileExtensionFilter.MatchesExtension decides, not a plain
        /// string comparison.
        /// </summary>
        internal static bool ValuesEqual(object a, object b)
        {
            return FileExtensionFilter.MatchesExtension(a, b);
        }

        /// <summary>
        /// File.Exists returns false instead of throwing for null, empty or invalid paths and when
        /// access is denied, so false does not prove the file is absent.
        /// </summary>
        internal static bool FileExists(object a)
        {
            return System.IO.File.Exists((string) a);
        }

        internal static void SetMultimediaIndex(object a, int b)
        {
            ((FamilyTreeRoot.Multimedia) a).ExhibitId = b;
        }

        internal static int GetMultimediaIndex(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).ExhibitId;
        }

        internal static object GetEventTypeValue(object a)
        {
            return ((FamilyTreeRoot.EventType) a).Sentence;
        }

        /// <summary>
        /// Regex.Matches returns a MatchCollection that is filled lazily as it is enumerated; a
        /// null input throws ArgumentNullException.
        /// </summary>
        internal static object MatchRegex(object a, object b)
        {
            return ((Regex) a).Matches((string) b);
        }

        internal static object GetMatchGroups(object a)
        {
            return ((Match) a).Groups;
        }

        /// <summary>
        /// An unknown group name does not throw; the indexer returns a group whose Success is false
        /// and whose Value is empty.
        /// </summary>
        internal static object GetGroupByName(object a, object b)
        {
            return ((System.Text.RegularExpressions.GroupCollection) a)[(string) b];
        }

        internal static object GetCaptureValue(object a)
        {
            return ((Capture) a).Value;
        }

        /// <summary>
        /// Throws InvalidCastException if a does not implement IDisposable, and
        /// NullReferenceException if a is null.
        /// </summary>
        internal static void DisposeObject(object a)
        {
            ((IDisposable) a).Dispose();
        }

        /// <summary>
        /// ResolveObject, ResolveChild, ResolveCitation, ResolveFact and ResolveEvent each forward
        /// a unchanged to a single other member and add no checks.
        /// </summary>
        internal static object ResolveObject(object a)
        {
            return CreateRepository(a);
        }

        internal static object GetObjectBaseId(object a)
        {
            return ((ObjectBase) a).Id;
        }

        internal static object ResolveChild(object a)
        {
            return BuildTask(a);
        }

        internal static object ResolveCitation(object a)
        {
            return ExtractMediaFile(a);
        }

        internal static object ResolveFact(object a)
        {
            return CreateSource(a);
        }

        internal static object CreateNewId()
        {
            return AppEnvironment.GuidEncoder.NewGuidString();
        }

        internal static object ResolveEvent(object a)
        {
            return ReadPerson(a);
        }

        /// <summary>
        /// Reads FirstPersonId, while GetEventYearEnd below reads SecondPersonId; together they
        /// give the event record's two person ids as stored, with no lookup.
        /// </summary>
        internal static int GetEventYearStart(object a)
        {
            return ((FamilyTreeRoot.Event) a).FirstPersonId;
        }

        internal static int GetEventYearEnd(object a)
        {
            return ((FamilyTreeRoot.Event) a).SecondPersonId;
        }

        internal static object FormatSpouseRelationship(SpouseRelationshipType a)
        {
            return SpouseRelationships2.GetRelationshipTypeLabel(a);
        }

        internal static void SetFactTag(object a, object b)
        {
            ((Fact) a).Tag = (string) b;
        }

        /// <summary>
        /// The first call positions the enumerator on the first element; false means the sequence
        /// is exhausted.
        /// </summary>
        internal static bool MoveNext3(object a)
        {
            return ((IEnumerator) a).MoveNext();
        }

        internal static int GetChildOrder(object a)
        {
            return ((FamilyTreeRoot.Child) a).ChildId;
        }

        internal static int GetChildRank(object a)
        {
            return ((FamilyTreeRoot.Child) a).ParentId;
        }

        internal static int GetChildType(object a)
        {
            return ((FamilyTreeRoot.Child) a).Type;
        }

        internal static int GetEventKind(object a)
        {
            return ((FamilyTreeRoot.EventType) a).Type;
        }

        internal static object CreateEmptyPerson()
        {
            return Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
        }

        internal static int GetPersonId(object a)
        {
            return ((FamilyTreeRoot.Person) a).PersonId;
        }

        internal static void SetObjectId(object a, object b)
        {
            ((ObjectBase) a).Id = (string) b;
        }

        /// <summary>
        /// Uses ==, which is ordinal and case-sensitive: two nulls are equal, and null never equals
        /// a non-null string. Both arguments must be strings or null, or the cast throws
        /// InvalidCastException. The matchers above rely on this for most of their text tests.
        /// </summary>
        internal static bool StringEquals(object a, object b)
        {
            return (string) a == (string) b;
        }

        internal static object GetPersonBiology(object a)
        {
            return ((Telvozo.MyFamilyTree.Person) a).Biology;
        }

        internal static void SetBiologySex(object a, Sex value)
        {
            ((Biology) a).Sex = value;
        }

        internal static bool IsPersonLiving(object a)
        {
            return ((FamilyTreeRoot.Person) a).IsLiving;
        }

        internal static int GetPersonOrdinal(object a)
        {
            return ((FamilyTreeRoot.Person) a).ReferenceId;
        }

        internal static void SetCustomUniqueIdValue(object a, object b)
        {
            ((CustomUniqueId) a).Id = (string) b;
        }

        internal static void SetCustomUniqueIdType(object a, object b)
        {
            ((CustomUniqueId) a).Type = (string) b;
        }

        internal static void SetCustomUniqueIdKind(object a, IdKind value)
        {
            ((CustomUniqueId) a).Kind = value;
        }

        internal static object GetBirthOrder(object a)
        {
            return ((FamilyTreeRoot.Person) a).BirthOrder;
        }

        internal static object GetPersonFacts(object a)
        {
            return ((Telvozo.MyFamilyTree.Person) a).Facts;
        }

        internal static void RefreshPerson(object a)
        {
            ((Telvozo.MyFamilyTree.Person) a).ResetState();
        }

        internal static bool IsNamePrimary(object a)
        {
            return ((FamilyTreeRoot.Name) a).IsPrimary;
        }

        internal static object GetPrimaryName(object a)
        {
            return ((Telvozo.MyFamilyTree.Person) a).PrimaryName;
        }

        internal static void SetNamePrimary(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Name) a).IsPrimary = value;
        }

        internal static object GetPersonNames(object a)
        {
            return ((Telvozo.MyFamilyTree.Person) a).Names;
        }

        /// <summary>
        /// b must be a Telvozo.MyFamilyTree.Name; the FamilyTreeRoot.Name records read elsewhere in
        /// this file are a different type and would fail the cast.
        /// </summary>
        internal static void AddName(object a, object b)
        {
            ((NameCollection) a).Add((Telvozo.MyFamilyTree.Name) b);
        }

        /// <summary>
        /// Forwards a, b and c in the same order to ImportMultimedia.
        /// </summary>
        internal static void StoreEntry(int a, object b, object c)
        {
            ImportMultimedia(a, b, c);
        }

        internal static System.DateTime GetPersonUpdated(object a)
        {
            return ((FamilyTreeRoot.Person) a).LastEdited;
        }

        internal static void SetLastSaved(object a, System.DateTime value)
        {
            ((ObjectBase) a).LastSaved = value;
        }

        /// <summary>
        /// Throws IndexOutOfRangeException when b is negative or not less than the string length.
        /// </summary>
        internal static char GetCharAt(object a, int b)
        {
            return ((string) a)[b];
        }

        internal static void SetDateDescriptor(object a, DateDescriptor value)
        {
            ((CustomDate) a).DateDescriptor = value;
        }

        internal static void SetDateText(object a, object b)
        {
            ((CustomDate) a).Text = (string) b;
        }

        internal static void SetStartMonth(object a, int value)
        {
            ((CustomDate) a).StartMonth = value;
        }

        internal static void SetStartYearDual(object a, bool value)
        {
            ((CustomDate) a).IsStartYearDual = value;
        }

        /// <summary>
        /// Start dates are parsed by ParseDateQualifier and end dates, below, by
        /// ParseDateQualifierExtended; each receives a and b unchanged.
        /// </summary>
        internal static DateDescriptor ParseStartDate(object a, int b)
        {
            return ParseDateQualifier(a, b);
        }

        internal static DateDescriptor ParseEndDate(object a, int b)
        {
            return ParseDateQualifierExtended(a, b);
        }

        internal static void SetEndMonth(object a, int value)
        {
            ((CustomDate) a).EndMonth = value;
        }

        internal static object GetPlaceCode(object a)
        {
            return ((FamilyTreeRoot.Place) a).PlaceName;
        }

        internal static void SetPlaceDescription(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Place) a).Description = (string) b;
        }

        internal static object GetPlaceNote(object a)
        {
            return ((FamilyTreeRoot.Place) a).Note;
        }

        /// <summary>
        /// Forwards both arguments to ImportNotes unchanged.
        /// </summary>
        internal static void StorePlace(object a, object b)
        {
            ImportNotes(a, b);
        }

        internal static void SetAddressDetails(object a, object b)
        {
            ((Address) a).Details = (string) b;
        }

        internal static object GetSourceTitle(object a)
        {
            return ((FamilyTreeRoot.Source) a).Title;
        }

        internal static object GetSourceAbbreviation(object a)
        {
            return ((FamilyTreeRoot.Source) a).Abbreviation;
        }

        internal static void SetSourceAbbreviation(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Source) a).Abbreviation = (string) b;
        }

        internal static object GetSourceText(object a)
        {
            return ((FamilyTreeRoot.Source) a).Text;
        }

        internal static int GetSourceId(object a)
        {
            return ((FamilyTreeRoot.Source) a).SourceId;
        }

        internal static object GetSourceAuthor(object a)
        {
            return ((FamilyTreeRoot.Source) a).SecondForm;
        }

        internal static object GetSourceLocation(object a)
        {
            return ((FamilyTreeRoot.Source) a).Info;
        }

        /// <summary>
        /// a is the separator and b the array. A null separator acts as an empty one and null
        /// elements become empty strings, while a null array throws ArgumentNullException.
        /// </summary>
        internal static object JoinStrings(object a, object b)
        {
            return string.Join((string) a, (string[]) b);
        }

        internal static int GetRepositoryRefId(object a)
        {
            return ((FamilyTreeRoot.SourceRepositoryLink) a).RepositoryId;
        }

        internal static object GetRepositoryNote(object a)
        {
            return ((FamilyTreeRoot.Repository) a).Note;
        }

        internal static object GetRepositoryName(object a)
        {
            return ((FamilyTreeRoot.Repository) a).Name;
        }

        internal static int GetRepositoryKind(object a)
        {
            return ((FamilyTreeRoot.Repository) a).Address;
        }

        internal static object GetAddressSummary(object a)
        {
            return ((Address) a).TextSummary;
        }

        /// <summary>
        /// Returns the string replacement from StringHelpers.ReplaceWith using the given
        /// comparison.
        /// </summary>
        internal static object ReplaceWith(object a, object b, object c, StringComparison d)
        {
            return StringHelpers.ReplaceWith((string)a, (string)b, (string)c, d);
        }

        internal static object GetCallNumber(object a)
        {
            return ((FamilyTreeRoot.SourceRepositoryLink) a).CallNumber;
        }

        internal static object GetSourceDate(object a)
        {
            return ((FamilyTreeRoot.Source) a).BibliographyForm;
        }

        internal static object GetSourcePlace(object a)
        {
            return ((FamilyTreeRoot.Source) a).FirstForm;
        }

        /// <summary>
        /// Removes leading and trailing whitespace only; whitespace between words stays.
        /// </summary>
        internal static object TrimText(object a)
        {
            return ((string) a).Trim();
        }

        internal static void SetSourcePublisher(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Source) a).Publisher = (string) b;
        }

        internal static int GetSourcePages(object a)
        {
            return ((FamilyTreeRoot.Source) a).ReferenceId;
        }

        internal static void SetRepositoryTitle(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Repository) a).Title = (string) b;
        }

        internal static object ResolveRepository(object a)
        {
            return ReadAddress(a);
        }

        internal static int GetRepositoryCount(object a)
        {
            return ((FamilyTreeRoot.Repository) a).ReferenceId;
        }

        /// <summary>
        /// ResolveMediaPath passes this as the format provider, so culture-sensitive values in the
        /// path do not vary with the user's culture.
        /// </summary>
        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        internal static object GetCitationDate(object a)
        {
            return ((FamilyTreeRoot.Citation) a).SubSource;
        }

        /// <summary>
        /// ResolveMediaPath uses this to decide whether its name argument can supply the base name.
        /// </summary>
        internal static bool IsBlank(object a)
        {
            return string.IsNullOrWhiteSpace((string) a);
        }

        internal static void SetCitationPage(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Citation) a).Page = (string) b;
        }

        internal static object GetCitationNote(object a)
        {
            return ((FamilyTreeRoot.Citation) a).Note;
        }

        internal static int GetCitationSourceId(object a)
        {
            return ((FamilyTreeRoot.Citation) a).SourceId;
        }

        internal static void SetCitationSource(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Citation) a).Source = (string) b;
        }

        internal static object GetCitationSnippet(object a)
        {
            return ((FamilyTreeRoot.Citation) a).CitationReference;
        }

        internal static object GetCitationExtra(object a)
        {
            return ((FamilyTreeRoot.Citation) a).NameCertainty;
        }

        internal static object GetCitationSecondary(object a)
        {
            return ((FamilyTreeRoot.Citation) a).SourceCertainty;
        }

        internal static object GetCitationTertiary(object a)
        {
            return ((FamilyTreeRoot.Citation) a).DateCertainty;
        }

        internal static object GetCitationQuaternary(object a)
        {
            return ((FamilyTreeRoot.Citation) a).FactCertainty;
        }

        /// <summary>
        /// Unlike the other citation getters, this derives its value through ComputeQuality instead
        /// of reading a single field.
        /// </summary>
        internal static Quality GetCitationQuality(object a)
        {
            return ComputeQuality(a);
        }

        internal static void SetCitationQuality(object a, Quality value)
        {
            ((Telvozo.MyFamilyTree.Citation) a).Quality = value;
        }

        internal static int GetEventType(object a)
        {
            return ((FamilyTreeRoot.Event) a).Type;
        }

        internal static object GetEventTypeName(object a)
        {
            return ((FamilyTreeRoot.EventType) a).GedcomTag;
        }

        internal static object GetEventDate(object a)
        {
            return ((FamilyTreeRoot.Event) a).Date;
        }

        internal static void SetFactDate(object a, object b)
        {
            ((Fact) a).FactDate = (CustomDate) b;
        }

        internal static object GetEventTypeDescription(object a)
        {
            return ((FamilyTreeRoot.EventType) a).EventTypeName;
        }

        /// <summary>
        /// Delegates to StringHasher.ComputeStringHash; a 32-bit hash can coincide for different
        /// strings.
        /// </summary>
        internal static uint ComputeHash(object a)
        {
            return StringHasher.ComputeStringHash((string) a);
        }

        internal static void SetFactTagType(object a, object b)
        {
            ((Fact) a).TagType = (string) b;
        }

        internal static object ResolveEventOrFact(object a)
        {
            return ReadPlace(a);
        }

        internal static void SetFactPlace(object a, object b)
        {
            ((Fact) a).PlaceDetails = (Telvozo.MyFamilyTree.Place) b;
        }

        internal static int GetEventSortKey(object a)
        {
            return ((FamilyTreeRoot.Event) a).PlaceNumber;
        }

        internal static object GetFactPlace(object a)
        {
            return ((Fact) a).PlaceDetails;
        }

        internal static object GetFactCitations(object a)
        {
            return ((Fact) a).Citations;
        }

        internal static int GetEventSequence(object a)
        {
            return ((FamilyTreeRoot.Event) a).RecordNumber;
        }

        /// <summary>
        /// Forwards all three arguments to ImportAssociations unchanged.
        /// </summary>
        internal static void StoreLink(object a, object b, object c)
        {
            ImportAssociations(a, b, c);
        }

        internal static void SetFactIsFamily(object a, bool value)
        {
            ((Fact) a).IsFamily = value;
        }

        internal static object GetEventNote(object a)
        {
            return ((FamilyTreeRoot.Event) a).Note;
        }

        internal static int GetMultimediaType(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).Type;
        }

        internal static int GetMultimediaSize(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).TextLocation;
        }

        internal static object GetMultimediaHash(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).TextContent;
        }

        internal static object GetMultimediaFileName(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).FileName;
        }

        /// <summary>
        /// Takes the same arguments in the same order as ResolveMediaPath; see that method for how
        /// the base name and extension are chosen.
        /// </summary>
        internal static object ResolveMediaPathAlias(object a, object b, int c)
        {
            return ResolveMediaPath(a, b, c);
        }

        internal static int GetMultimediaOrder(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).ImageLocation;
        }

        internal static object GetMultimediaExtra(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).Image;
        }

        /// <summary>
        /// a is a code page number; Encoding.GetEncoding throws for a number outside 0 to 65535 or
        /// one the platform does not support.
        /// </summary>
        internal static object GetEncoding(int a)
        {
            return Encoding.GetEncoding(a);
        }

        /// <summary>
        /// Characters the encoding cannot represent go through its fallback, which for encodings
        /// from GetEncoding(int) replaces them rather than throwing.
        /// </summary>
        internal static object EncodeText(object a, object b)
        {
            return ((Encoding) a).GetBytes((string) b);
        }

        internal static int GetMultimediaHeight(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).AudioLocation;
        }

        internal static object GetMultimediaSecondary(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).Audio;
        }

        internal static object GetMultimediaTertiary(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).ThumbnailFileName;
        }

        internal static object GetMultimediaReference(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).ImageFileName;
        }

        internal static object GetMultimediaLocator(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).AudioFileName;
        }

        internal static object GetFileProperties(object a)
        {
            return ((PackagedFile) a).Properties;
        }

        internal static object GetMultimediaCaption(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).Caption;
        }

        internal static void SetPropertiesTitle(object a, object b)
        {
            ((PackagedFileProperties) a).Title = (string) b;
        }

        internal static object GetMultimediaDescriptor(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).Reference;
        }

        internal static object GetTaskDescription(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Description;
        }

        internal static void SetTaskDescription(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task) a).Description = (string) b;
        }

        internal static object GetTaskNote(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Note;
        }

        internal static void SetTaskResults(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task) a).Results = (string) b;
        }

        internal static object GetTaskReference(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Begun;
        }

        internal static object ResolveTask(object a)
        {
            return ReadCustomDate(a);
        }

        internal static void SetTaskOpenDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task) a).OpenDate = (CustomDate) b;
        }

        internal static object GetTaskStatus(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Progress;
        }

        internal static void SetTaskReviewDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task) a).ReviewDate = (CustomDate) b;
        }

        internal static object GetTaskPriority(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Completed;
        }

        internal static void SetTaskClosedDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task) a).ClosedDate = (CustomDate) b;
        }

        internal static object GetTaskCategory(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Reference;
        }

        internal static int GetTaskSourceId(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).SourceId;
        }

        internal static void SetTaskSourceId(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task) a).SourceId = (string) b;
        }

        internal static int GetTaskPersonId(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).PersonId;
        }

        internal static int GetTaskSequence(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).LinkedPersonId2;
        }

        internal static object GetTaskLabel(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Designed;
        }

        internal static decimal GetTaskExpenses(object a)
        {
            return ((FamilyTreeRoot.ResearchTask) a).Expenses;
        }

        /// <summary>
        /// Decimal division throws DivideByZeroException when b is zero. A result needing more
        /// digits is rounded to decimal's 28 to 29 significant digits, so 1m / 3m gives
        /// 0.3333333333333333333333333333.
        /// </summary>
        internal static decimal DivideDecimal(decimal a, decimal b)
        {
            return a / b;
        }

        internal static object GetDateSummary(object a)
        {
            return ((CustomDate) a).TextSummary;
        }

        internal static object GetTaskOpenDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Task) a).OpenDate;
        }

        internal static object GetTaskReviewDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Task) a).ReviewDate;
        }

        internal static object GetTaskClosedDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Task) a).ClosedDate;
        }

        /// <summary>
        /// a is the format provider, b the format and c the argument array. A format item whose
        /// index is not below c's length throws FormatException, so "{0}-{1}" needs at least two
        /// arguments, and with "x" and "y" it returns "x-y".
        /// </summary>
        internal static object FormatText(object a, object b, object c)
        {
            return string.Format((IFormatProvider) a, (string) b, (object[]) c);
        }

        internal static void SetObsoleteNote(object a, object b)
        {
            ((ObjectBase) a).ObsoleteNote = (string) b;
        }

        internal static object GetNameReference(object a)
        {
            return ((FamilyTreeRoot.Name) a).NameValue;
        }

        internal static void SetNameNames(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Name) a).Names = (string) b;
        }

        internal static object GetNameNote(object a)
        {
            return ((FamilyTreeRoot.Name) a).Note;
        }

        internal static object GetNameDate(object a)
        {
            return ((FamilyTreeRoot.Name) a).Date;
        }

        internal static object GetNameCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.Name) a).Citations;
        }

        /// <summary>
        /// Forwards the int and both objects unchanged to ImportCitations.
        /// </summary>
        internal static void StoreAssociation(int a, object b, object c)
        {
            ImportCitations(a, b, c);
        }

        internal static System.DateTime GetNameTimestamp(object a)
        {
            return ((FamilyTreeRoot.Name) a).LastEdited;
        }

        internal static object GetNotes(object a)
        {
            return ((INote) a).Notes;
        }

        internal static object GetAssociationRole(object a)
        {
            return ((FamilyTreeRoot.EventParticipant) a).Role;
        }

        internal static void SetAssociationRole(object a, Role value)
        {
            ((Association) a).Role = value;
        }

        internal static void SetAssociationCustomRole(object a, object b)
        {
            ((Association) a).CustomRole = (string) b;
        }

        internal static int GetAssociationPersonId(object a)
        {
            return ((FamilyTreeRoot.EventParticipant) a).PersonId;
        }

        internal static void SetAssociationPersonId(object a, object b)
        {
            ((Association) a).PersonId = (string) b;
        }

        internal static int GetAssociationOrder(object a)
        {
            return ((FamilyTreeRoot.EventParticipant) a).NameRecord;
        }

        internal static int GetNamePersonId(object a)
        {
            return ((FamilyTreeRoot.Name) a).PersonId;
        }

        internal static object GetNameFullName(object a)
        {
            return ((Telvozo.MyFamilyTree.Name) a).FullNamesFullSurname;
        }

        internal static void SetAssociationPersonName(object a, object b)
        {
            ((Association) a).PersonName = (string) b;
        }

        internal static object GetAssociationNote(object a)
        {
            return ((FamilyTreeRoot.EventParticipant) a).Note;
        }

        /// <summary>
        /// Like AddName, this accepts only the Telvozo.MyFamilyTree model type, not a
        /// FamilyTreeRoot record.
        /// </summary>
        internal static void AddCitation(object a, object b)
        {
            ((CitationCollection) a).Add((Telvozo.MyFamilyTree.Citation) b);
        }

        internal static bool IsMultimediaPrimary(object a)
        {
            return ((FamilyTreeRoot.Multimedia) a).IsPrimary;
        }

        internal static void SetPersonPrimaryImageId(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Person) a).PrimaryImageId = (string) b;
        }

        internal static void SetRepositoryLink(object a, object b)
        {
            ((SourceRepositoryCitation) a).Repository = (string) b;
        }
    }
}
