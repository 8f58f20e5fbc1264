/*
 * Static forwarders here mostly take untyped object arguments, cast them to a concrete genealogy
 * or library type, and then read or write one member or call one library method. Callers can
 * therefore handle Repository2, Media2, FileHeader, Union2, BitArray, strings and the MyFamilyTree
 * model types through object-typed values. Getters return the member boxed as object or as a raw
 * uint, ushort or int, and setters cast the incoming value to string or to the member's type
 * before assigning it. A wrong runtime type makes a cast throw InvalidCastException, and a null
 * target throws NullReferenceException at member access. Two nested classes hold predicate methods
 * for matching submitter entries, facts and unions.
 */
namespace FamilyTree.Storage
{
    internal partial class FamilyTreeBuilder
    {
        /// <summary>
        /// Reads Field8 of a Repository2. The letter in the Tag A–J getters does not give the field
        /// number: TagE reads Field13, TagF Field15, TagG Field14, TagH Field2 and TagJ Field17, so
        /// check the body before reusing one.
        /// </summary>
        internal static uint GetNodeTagA(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field8();
        }
        internal static uint GetNodeTagB(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field9();
        }
        internal static uint GetNodeTagC(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field10();
        }
        internal static uint GetNodeTagD(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field11();
        }
        internal static uint GetNodeTagE(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field13();
        }
        internal static uint GetNodeTagF(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field15();
        }
        /// <summary>
        /// The only Repository2 getter here that returns a reference value (Name, boxed as object)
        /// rather than a uint.
        /// </summary>
        internal static object GetNodeName(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Name;
        }
        internal static uint GetNodeTagG(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field14();
        }
        internal static uint GetNodeTagH(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field2();
        }
        internal static uint GetNodeTagI(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field4();
        }
        /// <summary>
        /// Passes its argument unchanged to ReadNote and returns that result; RunBuildAddress,
        /// RunBuildCitation, RunReadSource and RunParseDate follow the same pattern with their own
        /// targets.
        /// </summary>
        internal static object RunReadNote(object a)
        {
            return ReadNote(a);
        }
        internal static object GetStoryImport(object a)
        {
            return ((Telvozo.MyFamilyTree.Story)
            a).Import;
        }
        internal static object GetFlatNoteText(object a)
        {
            return ((Telvozo.MyFamilyTree.FlatNote)
            a).Text;
        }
        /// <summary>
        /// Casting a null b to string succeeds, so null is assigned as-is; a non-string b throws
        /// InvalidCastException before Text is touched.
        /// </summary>
        internal static void SetFlatNoteText(object a, object b)
        {
            ((Telvozo.MyFamilyTree.FlatNote)
            a).Text = (string)
            b;
        }
        internal static object GetPersonStory(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)
            a).Story;
        }
        internal static void SetFlatNoteFormat(object a, object b)
        {
            ((Telvozo.MyFamilyTree.FlatNote)
            a).Format = (string)
            b;
        }
        internal static object RunBuildAddress(object a)
        {
            return BuildAddress(a);
        }
        /// <summary>
        /// The bool is passed directly, so no unboxing or cast applies to the value, only to the
        /// Fact target.
        /// </summary>
        internal static void SetFactIsPrimary(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Fact)
            a).IsPrimary = value;
        }
        internal static object GetPersonFacts(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)
            a).Facts;
        }
        internal static object GetPersonPrimaryName(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)
            a).PrimaryName;
        }
        /// <summary>
        /// Returned as object so it can be handed to FormatWithFourArgs or FormatWithThreeArgs,
        /// which cast their first argument back to IFormatProvider; invariant formatting keeps
        /// numbers and dates independent of the machine's culture.
        /// </summary>
        internal static object GetInvariantCulture()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }
        /// <summary>
        /// Takes a provider, a format and three values; with format "{0}-{1}-{2}" and values 1, 2,
        /// 3 the result is "1-2-3", while a placeholder above {2} makes string.Format throw
        /// FormatException.
        /// </summary>
        internal static object FormatWithFourArgs(object a, object b, object c, object d, object e)
        {
            return string.Format(
            (System.IFormatProvider)
            a, (string)
            b, c, d, e);
        }
        /// <summary>
        /// Removes leading and trailing white space only, so "  Smith " becomes "Smith" and inner
        /// spaces stay.
        /// </summary>
        internal static object TrimString(object a)
        {
            return ((string)
            a).Trim();
        }
        internal static void SetNameNames(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Name)
            a).Names = (string)
            b;
        }
        internal static void SetNameSuffix(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Name)
            a).Suffix = (string)
            b;
        }
        internal static object GetNameCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)
            a).Citations;
        }
        internal static object RunBuildCitation(object a)
        {
            return BuildCitation(a);
        }
        /// <summary>
        /// b must be a Citation; the cast runs before Add, so a wrong type leaves the collection
        /// unchanged.
        /// </summary>
        internal static void AddCitation(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CitationCollection)
            a).Add((Telvozo.MyFamilyTree.Citation)
            b);
        }
        internal static void SetNameSurname(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Name)
            a).Surname = (string)
            b;
        }
        internal static void SetNameType(object a, Telvozo.MyFamilyTree.NameType value)
        {
            ((Telvozo.MyFamilyTree.Name)
            a).NameType = value;
        }
        internal static object GetPersonNames(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)
            a).Names;
        }
        /// <summary>
        /// Despite the forwarder's name, the member written is Name.IsInitialized.
        /// </summary>
        internal static void SetNameFlag(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Name)
            a).IsInitialized = value;
        }
        internal static void SetPersonBiology(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Person)
            a).Biology = (Telvozo.MyFamilyTree.Biology)
            b;
        }
        internal static void SetBiologySex(object a, Telvozo.MyFamilyTree.Sex value)
        {
            ((Telvozo.MyFamilyTree.Biology)
            a).Sex = value;
        }
        internal static object GetPersonBirth(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)
            a).Birth;
        }
        internal static object GetFactDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)
            a).FactDate;
        }
        internal static object GetFactPlaceDetails(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)
            a).PlaceDetails;
        }
        internal static void SetFactPlaceDetails(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)
            a).PlaceDetails = (Telvozo.MyFamilyTree.Place)
            b;
        }
        internal static object GetFactCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)
            a).Citations;
        }
        internal static void SetPersonIsLiving(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Person)
            a).IsLiving = value;
        }
        internal static object GetPersonDeath(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)
            a).Death;
        }
        /// <summary>
        /// Appends the citations held by collection b to collection a.
        /// </summary>
        internal static void MergeCitations(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CitationCollection)
            a).AddRange((Telvozo.MyFamilyTree.CitationCollection)
            b);
        }
        internal static void SetUniqueId(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)
            a).Id = (string)
            b;
        }
        internal static void SetUniqueIdType(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)
            a).Type = (string)
            b;
        }
        internal static void SetUniqueIdKind(object a, Telvozo.MyFamilyTree.IdKind value)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)
            a).Kind = value;
        }
        internal static void SetFactDetails(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)
            a).Details = (string)
            b;
        }
        /// <summary>
        /// Single-value form: format "{0}" with value 5 gives "5"; any placeholder above {0} throws
        /// FormatException.
        /// </summary>
        internal static object FormatWithThreeArgs(object a, object b, object c)
        {
            return string.Format(
            (System.IFormatProvider)
            a, (string)
            b, c);
        }
        /// <summary>
        /// Casts to ObjectBase, so any model type derived from it can be passed.
        /// </summary>
        internal static object GetObjectId(object a)
        {
            return ((Telvozo.MyFamilyTree.ObjectBase)
            a).Id;
        }
        internal static object RunReadSource(object a)
        {
            return ReadSource(a);
        }
        /// <summary>
        /// FileHeader exposes Field3 as uint and Field1 as int; the two getters keep those types.
        /// </summary>
        internal static uint GetPackedUIntA(object a)
        {
            return ((App.Genealogy.FamilyTree2.FileHeader)
            a).Field3();
        }
        internal static int GetPackedIntA(object a)
        {
            return ((App.Genealogy.FamilyTree2.FileHeader)
            a).Field1();
        }
        internal static uint GetNodeTagJ(object a)
        {
            return ((App.Genealogy.FamilyTree2.Repository2)
            a).Field17();
        }
        /// <summary>
        /// An index below zero or at or above the BitArray's length throws
        /// ArgumentOutOfRangeException; SetBitAt has the same range.
        /// </summary>
        internal static bool GetBitAt(object a, int b)
        {
            return
            ((System.Collections.BitArray)
            a)[b];
        }
        internal static void SetBitAt(object a, int b, bool c)
        {
            ((System.Collections.BitArray)
            a)[b] = c;
        }
        /// <summary>
        /// Copies every bit into array b starting at element c; BitArray.CopyTo accepts bool, int
        /// or byte arrays, so 40 bits need two int elements or five byte elements from c onward.
        /// </summary>
        internal static void CopyBitsTo(object a, object b, int c)
        {
            ((System.Collections.BitArray)
            a).CopyTo((System.Array)
            b, c);
        }
        /// <summary>
        /// b must lie in 0 to Length minus 1, otherwise the string indexer throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static char GetCharAt(object a, int b)
        {
            return ((string)
            a)[b];
        }
        internal static void SetDateStartMonth(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)
            a).StartMonth = value;
        }
        internal static void SetDateEndMonth(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)
            a).EndMonth = value;
        }
        internal static void SetDateDescriptor(object a, Telvozo.MyFamilyTree.DateDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)
            a).DateDescriptor = value;
        }
        internal static object GetCitationActualTexts(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)
            a).ActualTexts;
        }
        internal static void AddFlatNote(object a, object b)
        {
            ((Telvozo.MyFamilyTree.FlatNoteCollection)
            a).Add((Telvozo.MyFamilyTree.FlatNote)
            b);
        }
        internal static void SetCitationPage(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Citation)
            a).Page = (string)
            b;
        }
        internal static void SetCitationCustomReference(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Citation)
            a).CustomReference = (string)
            b;
        }
        internal static void SetAddressDetails(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)
            a).Details = (string)
            b;
        }
        internal static void SetAddressPhone(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)
            a).Phone = (string)
            b;
        }
        internal static void SetAddressEmail(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)
            a).Email = (string)
            b;
        }
        internal static void SetSourceTitle(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Source)
            a).Title = (string)
            b;
        }
        internal static void SetSourcePublisher(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Source)
            a).Publisher = (string)
            b;
        }
        internal static void SetRepositoryCallNumber(object a, object b)
        {
            ((Telvozo.MyFamilyTree.SourceRepositoryCitation)
            a).CallNumber = (string)
            b;
        }
        internal static void SetRepositoryMultimediaType(object a, Telvozo.MyFamilyTree.MultimediaType value)
        {
            ((Telvozo.MyFamilyTree.SourceRepositoryCitation)
            a).MultimediaType = value;
        }
        internal static void SetRepositoryCustomMultimediaType(object a, object b)
        {
            ((Telvozo.MyFamilyTree.SourceRepositoryCitation)
            a).CustomMultimediaType = (string)
            b;
        }
        /// <summary>
        /// Media2 exposes Field6 as ushort, while GetFileFlagsB reads Field3 as uint and
        /// GetFileCaption returns Caption as a uint rather than text.
        /// </summary>
        internal static ushort GetFileFlags(object a)
        {
            return ((App.Genealogy.FamilyTree2.Media2)
            a).Field6();
        }
        internal static object GetFileName(object a)
        {
            return ((App.Genealogy.FamilyTree2.Media2)
            a).FileName;
        }
        /// <summary>
        /// Adjacent separators yield empty entries, so "a;;b" split on ';' gives "a", "", "b"; a
        /// null or empty separator array splits on white space instead.
        /// </summary>
        internal static object SplitString(object a, object b)
        {
            return ((string)
            a).Split((char[])
            b);
        }
        /// <summary>
        /// "scan/photo.jpg" gives ".jpg" with the period included; a path without an extension
        /// gives an empty string and null gives null.
        /// </summary>
        internal static object GetFileExtension(object a)
        {
            return System.IO.Path.GetExtension((string)
            a);
        }
        /// <summary>
        /// string.Concat treats a null part as empty, so "a" joined with null gives "a".
        /// </summary>
        internal static object ConcatStrings(object a, object b)
        {
            return string.Concat(
            (string)
            a, (string)
            b);
        }
        internal static uint GetFileCaption(object a)
        {
            return ((App.Genealogy.FamilyTree2.Media2)
            a).Caption;
        }
        internal static object GetPackagedFileProperties(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)
            a).Properties;
        }
        /// <summary>
        /// Passes both arguments unchanged to GetStringAt and returns its result.
        /// </summary>
        internal static object GetPackagedItem(object a, int b)
        {
            return GetStringAt(a, b);
        }
        internal static void SetPropertiesTitle(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)
            a).Title = (string)
            b;
        }
        internal static void SetPropertiesDescription(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)
            a).Description = (string)
            b;
        }
        internal static uint GetFileFlagsB(object a)
        {
            return ((App.Genealogy.FamilyTree2.Media2)
            a).Field3();
        }
        internal static object RunParseDate(object a, object b)
        {
            return ParseDate(a, b);
        }
        internal static void SetPropertiesDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)
            a).Date = (Telvozo.MyFamilyTree.CustomDate)
            b;
        }
        internal static object GetPackagedFileName(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)
            a).FileName;
        }
        /// <summary>
        /// Drops any directory part: "folder/scan.tif" gives "scan.tif".
        /// </summary>
        internal static object GetFileNameOnly(object a)
        {
            return System.IO.Path.GetFileName((string)
            a);
        }
        /// <summary>
        /// Forwards all three values in order to PackagedFileUtil.ResolveFileName and returns its
        /// result unchanged.
        /// </summary>
        internal static object CombineValues(object a, object b, object c)
        {
            return PackagedFileHelpers.PackagedFileUtil.ResolveFileName(a, b, c);
        }
        internal static void SetPackagedFileName(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFile)
            a).FileName = (string)
            b;
        }
        /// <summary>
        /// Calls Startup.Bootstrapper.cwdq with no arguments; the nested classes make the same call
        /// from their constructors.
        /// </summary>
        internal static void InitializeRuntime()
        {
            Startup.Bootstrapper.cwdq();
        }
        /// <summary>
        /// Encoding.GetEncoding throws for a code page the runtime does not provide, while 65001
        /// returns UTF-8.
        /// </summary>
        internal static object GetEncodingByCodePage(int a)
        {
            return System.Text.Encoding.GetEncoding(a);
        }
        /// <summary>
        /// Holds one submitter entry and matches unions against its key. Entry must be set before
        /// MatchesMarriage is used, since a default KeyValuePair has key 0 and would match any
        /// union whose Marriage is 0.
        /// </summary>
        private sealed class MarriageFilter
        {
            public System.Collections.Generic.KeyValuePair<uint, App.Genealogy.FamilyTree2.Submitter> Entry;
            public System.Func<App.Genealogy.FamilyTree2.Union2, bool> Matcher;
            public MarriageFilter()
            {
                Startup.Bootstrapper.cwdq();
            }
            /// <summary>
            /// Has the Func&lt;Union2, bool&gt; shape of the Matcher field. With Entry.Key 12, a
            /// union whose Marriage is 12 gives true and one with 13 gives false.
            /// </summary>
            internal bool MatchesMarriage(App.Genealogy.FamilyTree2.Union2 pml)
            {
                return this.
                Entry
                .Key == GetMarriage(pml);
            }
            internal static uint GetMarriage(object a)
            {
                return ((App.Genealogy.FamilyTree2.Union2)
                a).Marriage;
            }
        }
        /// <summary>
        /// Static holder whose instance methods match the signatures of its static Func fields, so
        /// each can be bound to Instance. Those fields start null and are not assigned in this
        /// class.
        /// </summary>
        [System.Serializable]
        private sealed class DelegateCache
        {
            public static readonly FamilyTreeBuilder.DelegateCache Instance;
            public static System.Func<System.Collections.Generic.KeyValuePair<uint, App.Genealogy.FamilyTree2.Submitter>, bool
            > Kind115Filter;
            public static System.Func<Telvozo.MyFamilyTree.Fact, bool> TaggedFactFilter;
            public static System.Func<System.Collections.Generic.KeyValuePair<uint, App.Genealogy.FamilyTree2.Submitter>, bool
            > Kind185Filter;
            public static System.Func<System.Collections.Generic.KeyValuePair<uint, App.Genealogy.FamilyTree2.Submitter>, bool
            > Kind198Filter;
            public static System.Func<string, string> TrimNullsFunc;
            /// <summary>
            /// Runs once before the first static member access; cwdq is called before Instance is
            /// built, and the instance constructor calls it again through EnsureRuntime.
            /// </summary>
            static DelegateCache()
            {
                Startup.Bootstrapper.cwdq();
                Instance = new FamilyTreeBuilder.DelegateCache();
            }
            public DelegateCache()
            {
                EnsureRuntime();
            }
            /// <summary>
            /// True only when the submitter value's Field2() returns 115; IsKind185 differs only in
            /// the constant.
            /// </summary>
            internal bool IsKind115(System.Collections.Generic.KeyValuePair<uint, App.Genealogy.FamilyTree2.Submitter> i)
            {
                return i.
                Value
                .Field2() == 115;
            }
            /// <summary>
            /// Looks up string 39118 from the string table on every call and compares it with
            /// ordinal, case-sensitive ==; a null Tag matches only if the lookup also returns null.
            /// </summary>
            internal bool HasTag(Telvozo.MyFamilyTree.Fact fact)
            {
                return fact.
                Tag == (string)
                GetLocalizedString(39118);
            }
            internal bool IsKind185(System.Collections.Generic.KeyValuePair<uint, App.Genealogy.FamilyTree2.Submitter> i)
            {
                return i.
                Value
                .Field2() == 185;
            }
            /// <summary>
            /// The &amp;&amp; order means Data is indexed only when Field2() is 198; it then needs
            /// at least two bytes and requires the first to be 70 and the second 76.
            /// </summary>
            internal bool IsKind198WithFlMarker(System.Collections.Generic.KeyValuePair<uint, App.Genealogy.FamilyTree2.Submitter> i)
            {
                return i.
                Value
                .Field2() == 198 && i.
                Value.
                Data[0]
                == 70 && i.
                Value.
                Data[1]
                == 76;
            }
            /// <summary>
            /// new char[1] holds a single '\0', so only leading and trailing null characters are
            /// removed: "Smith\0\0" becomes "Smith" and inner nulls stay.
            /// </summary>
            internal string TrimNulls(string p)
            {
                return (string)
                TrimChars(p, new char[1]);
            }
            internal static void EnsureRuntime()
            {
                Startup.Bootstrapper.cwdq();
            }
            internal static object GetLocalizedString(int a)
            {
                return Localization3.StringTable.cwao(a);
            }
            /// <summary>
            /// Trim with the given characters; a null or empty array would trim white space
            /// instead.
            /// </summary>
            internal static object TrimChars(object a, object b)
            {
                return ((string)
                a).Trim((char[])
                b);
            }
        }
    }
}
