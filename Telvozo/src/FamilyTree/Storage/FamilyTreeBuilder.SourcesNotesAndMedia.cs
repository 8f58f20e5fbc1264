/*
 * Turns records from a compound-file family tree store, opened through OpenMcdf, into the app's
 * model objects: sources with a repository citation and attached media, facts with dates, place,
 * tag and citation, notes, and packaged media files. Static dictionaries built once in the static
 * constructor act as caches shared by every call and every instance. ReadSource reaches media
 * through ExtractMediaPath, and ExtractMedia records each file it exports in MediaPaths so the
 * same stored file is exported once. Note and media reading need CompoundFile to be open, and a
 * missing or corrupt stream gives an empty note or a null id rather than an exception. The many
 * small helpers take object parameters and cast them to concrete types, so a value of the wrong
 * type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Telvozo.MyFamilyTree;
using OpenMcdf;
using FamilyTree2 = App.Genealogy.FamilyTree2;

namespace FamilyTree.Storage
{
    internal partial class FamilyTreeBuilder
    {
        #region 构造函数
        /// <summary>
        /// Runs InitializeRuntime for each new instance. The static constructor has already called
        /// it once before the first instance is built, so it runs again here.
        /// </summary>
        public FamilyTreeBuilder()
        {
            InitializeRuntime();
        }

        /// <summary>
        /// Runs once, before the first use of the class, and creates the caches. Because they are
        /// static, entries from one load stay until the Clear helpers below empty them.
        /// </summary>
        static FamilyTreeBuilder()
        {
            InitializeRuntime();
            // Individuals, families, notes and titles are keyed by uint record address. Labels is
            // keyed by int fact kind and is read in CreateFact's default case. MediaPaths maps a
            // stored media file name to the id of its packaged file.
            IndividualsByAddress = new Dictionary<uint, FamilyTree2.Repository2>();
            FamilyByAddress = new Dictionary<uint, FamilyTree2.Submitter>();
            Labels = new Dictionary<int, string>();
            NotesByAddress = new Dictionary<uint, string>();
            TitlesByAddress = new Dictionary<uint, string>();
            MediaPaths = new Dictionary<string, string>();
            // Code page 1252 is the Windows Western European single-byte encoding.
            AnsiEncoding = GetEncodingByCodePage(1252);
        }
        #endregion

        /// <summary>
        /// A null sourceData casts to a null data, so every text field falls back to an empty
        /// string. The source still gets one repository citation, with a Blank media type and no
        /// attachments.
        /// </summary>
        private static Source ReadSource(object sourceData)
        {
            var source = new Source();
            var data = (FamilyTree2.Source)sourceData;

            SetSourceTitle(source, data?.Title ?? string.Empty);
            source.Author = data?.Author ?? string.Empty;
            // The publisher text comes from the record's Field4.
            SetSourcePublisher(source, data?.Field4() ?? string.Empty);
            // The record's comments become the flat text of the source's ActualText note.
            SetFlatNoteText(source.ActualText, data?.Comments ?? string.Empty);

            var repository = new SourceRepositoryCitation();
            SetRepositoryCallNumber(repository, data?.CallNumber ?? string.Empty);
            (MultimediaType mediaType, string customMediaType) = ParseMediaType(data?.Medium);
            SetRepositoryMultimediaType(repository, mediaType);
            SetRepositoryCustomMultimediaType(repository, customMediaType);
            // Each source gets exactly one repository entry.
            source.Repositories.Add(repository);

            // When data is null, attachments is null and is passed on as null.
            uint? attachments = data != null ? data.Attachments : null;
            foreach (var media in ReadCitationsFromList(attachments))
            {
                // ExtractMedia returns a packaged file id, or null when nothing could be
                // extracted. Blank results are skipped, so Multimedia holds only real ids.
                string path = (string)ExtractMediaPath(media);
                if (!IsBlankString(path))
                {
                    source.Multimedia.Add(path);
                }
            }

            return source;
        }

        /// <summary>
        /// Builds one Fact from record keys, or returns null when it has no date and no place. The
        /// kind value picks the localized tag, and owner marks family facts. A non-zero citation
        /// key adds one citation, and FactValidator runs on the finished fact before the citation
        /// is attached.
        /// </summary>
        private static Fact CreateFact(uint? dateKey1, uint? dateKey2, uint? placeKey, uint? citationKey, byte? flags, int kind, bool isPrimary, object owner)
        {
            Fact fact = new Fact
            {
                IsPrimary = isPrimary
            };

            // The key 2 is treated as "no date": both dates fall back to empty values instead of
            // being deserialized. Each date is gated on its own key, so dateKey2 is read only when
            // the second key is not 2.
            FamilyTree2.Date1 date1 = dateKey1 != 2u ? (FamilyTree2.Date1)Deserialize<FamilyTree2.Date1>(dateKey1) : new FamilyTree2.Date1();
            FamilyTree2.Date2 date2 = dateKey2 != 2u ? (FamilyTree2.Date2)Deserialize<FamilyTree2.Date2>(dateKey2) : new FamilyTree2.Date2();
            // ParseDate merges the two partial date records into a single fact date.
            fact.FactDate = ParseDate(date1, date2);
            // The place description is read before the emptiness check, so it is deserialized even
            // for facts that are then dropped.
            fact.PlaceDetails.Description = (string)Deserialize<string>(placeKey);

            // Facts are returned as null when there is no first date (null, 0 or 2), no second
            // date key and no place. For example, dateKey1 = 2, dateKey2 = null and placeKey = 0
            // give null. dateKey1 = 5 with the others at zero still gives a fact.
            if ((dateKey1 == null || dateKey1 == 0u || dateKey1 == 2u)
                && (dateKey2 ?? 0u) == 0u
                && (placeKey ?? 0u) == 0u)
            {
                return null;
            }

            // Each known kind maps to a fixed localized tag string. The numbers are compared as
            // they stand.
            switch (kind)
            {
                case 8:
                    fact.Tag = Localization3.StringTable.GetString(37236);
                    break;
                case 9:
                    fact.Tag = Localization3.StringTable.GetString(37248);
                    break;
                case 2048:
                    fact.Tag = Localization3.StringTable.GetString(39584);
                    break;
                case 2054:
                    fact.Tag = Localization3.StringTable.GetString(86468);
                    break;
                case 2060:
                    fact.Tag = Localization3.StringTable.GetString(39536);
                    break;
                case 2066:
                    fact.Tag = Localization3.StringTable.GetString(44464);
                    break;
                case 2072:
                    fact.Tag = Localization3.StringTable.GetString(57816);
                    // Some kinds also set ReligiousAffiliation. Every such case (2072, 2114, 2186,
                    // 2234, 2264 and 8228) uses the same string index.
                    fact.ReligiousAffiliation = Localization3.StringTable.GetString(38654);
                    break;
                case 2078:
                    fact.Tag = Localization3.StringTable.GetString(44404);
                    break;
                case 2084:
                    fact.Tag = Localization3.StringTable.GetString(39572);
                    break;
                case 2090:
                    fact.Tag = Localization3.StringTable.GetString(43558);
                    break;
                case 2096:
                    fact.Tag = Localization3.StringTable.GetString(39560);
                    break;
                case 2102:
                    fact.Tag = Localization3.StringTable.GetString(86512);
                    break;
                case 2108:
                    fact.Tag = Localization3.StringTable.GetString(44440);
                    break;
                case 2114:
                    fact.Tag = Localization3.StringTable.GetString(86556);
                    fact.ReligiousAffiliation = Localization3.StringTable.GetString(38654);
                    break;
                case 2120:
                    fact.Tag = Localization3.StringTable.GetString(86578);
                    break;
                case 2126:
                    fact.Tag = Localization3.StringTable.GetString(39608);
                    break;
                case 2132:
                    fact.Tag = Localization3.StringTable.GetString(44534);
                    break;
                case 2138:
                    fact.Tag = Localization3.StringTable.GetString(44488);
                    break;
                case 2144:
                    fact.Tag = Localization3.StringTable.GetString(44428);
                    break;
                case 2150:
                    fact.Tag = Localization3.StringTable.GetString(39596);
                    break;
                case 2156:
                    fact.Tag = Localization3.StringTable.GetString(13512);
                    break;
                case 2162:
                    fact.Tag = Localization3.StringTable.GetString(39526);
                    break;
                case 2168:
                    fact.Tag = Localization3.StringTable.GetString(44476);
                    break;
                case 2174:
                    fact.Tag = Localization3.StringTable.GetString(39548);
                    break;
                case 2180:
                    fact.Tag = Localization3.StringTable.GetString(44380);
                    break;
                case 2186:
                    fact.Tag = Localization3.StringTable.GetString(57828);
                    fact.ReligiousAffiliation = Localization3.StringTable.GetString(38654);
                    break;
                case 2192:
                    fact.Tag = Localization3.StringTable.GetString(44546);
                    break;
                case 2198:
                    fact.Tag = Localization3.StringTable.GetString(43916);
                    break;
                case 2204:
                    fact.Tag = Localization3.StringTable.GetString(44558);
                    break;
                case 2210:
                    fact.Tag = Localization3.StringTable.GetString(86608);
                    break;
                case 2216:
                    fact.Tag = Localization3.StringTable.GetString(37314);
                    break;
                case 2222:
                    fact.Tag = Localization3.StringTable.GetString(44392);
                    break;
                case 2228:
                    fact.Tag = Localization3.StringTable.GetString(44500);
                    break;
                case 2234:
                    fact.Tag = Localization3.StringTable.GetString(43582);
                    fact.ReligiousAffiliation = Localization3.StringTable.GetString(38654);
                    break;
                case 2246:
                    fact.Tag = Localization3.StringTable.GetString(44512);
                    break;
                case 2252:
                    fact.Tag = Localization3.StringTable.GetString(43570);
                    break;
                case 2264:
                    fact.Tag = Localization3.StringTable.GetString(57840);
                    fact.ReligiousAffiliation = Localization3.StringTable.GetString(38654);
                    break;
                case 2270:
                    fact.Tag = Localization3.StringTable.GetString(44416);
                    break;
                case 8192:
                    fact.Tag = Localization3.StringTable.GetString(44570);
                    break;
                case 8198:
                    fact.Tag = Localization3.StringTable.GetString(39278);
                    break;
                case 8204:
                    fact.Tag = Localization3.StringTable.GetString(44582);
                    break;
                case 8210:
                    fact.Tag = Localization3.StringTable.GetString(44594);
                    break;
                case 8216:
                    fact.Tag = Localization3.StringTable.GetString(44606);
                    break;
                case 8222:
                    fact.Tag = Localization3.StringTable.GetString(44618);
                    break;
                case 8228:
                    fact.Tag = Localization3.StringTable.GetString(57978);
                    fact.ReligiousAffiliation = Localization3.StringTable.GetString(38654);
                    break;
                case 14348:
                    fact.Tag = Localization3.StringTable.GetString(39118);
                    break;
                case 14432:
                    fact.Tag = Localization3.StringTable.GetString(39290);
                    break;
                case 14444:
                    fact.Tag = Localization3.StringTable.GetString(39130);
                    break;
                case 14468:
                    fact.Tag = Localization3.StringTable.GetString(86634);
                    break;
                default:
                    // Unknown kinds get a generic tag. TagType is filled only when Labels has an
                    // entry for the kind; otherwise it is left unchanged.
                    fact.Tag = Localization3.StringTable.GetString(38572);
                    if (Labels.TryGetValue(kind, out string tagType))
                    {
                        fact.TagType = tagType;
                    }
                    break;
            }

            // The owner must be a string or null. A null owner does not match, so the fact stays
            // non-family. Any other type throws on the cast.
            if ((string)owner == Localization3.StringTable.GetString(37218))
            {
                fact.IsFamily = true;
            }

            // Validation runs after the tag and family flag are set, because it sees the fact as
            // built so far.
            DistanceCalculators.FactValidator.Validate(fact, true);

            // A null citationKey also passes this test, since null != 0u is true. Deserialize is
            // then reached with null, and only a non-null result becomes a citation.
            if (citationKey != 0u)
            {
                FamilyTree2.Citation citationData = (FamilyTree2.Citation)Deserialize<FamilyTree2.Citation>(citationKey);
                if (citationData != null)
                {
                    Citation citation = BuildCitation(citationData);
                    fact.Citations.Add(citation);
                }
            }

            return fact;
        }

        /// <summary>
        /// Always returns a Note and never null. Text is read only when the file flags equal 2,
        /// from a root-storage stream named by the record's file name. Any other flag, a missing
        /// stream or a corrupt file gives an empty Note.
        /// </summary>
        private static Note ReadNote(object noteData)
        {
            try
            {
                if (GetFileFlags(noteData) == 2)
                {
                    // The text is read from offset 0 with no length limit, because the length
                    // argument is left as null.
                    string text = ReadString(GetStreamData(((CFStorage)GetRootStorage(CompoundFile)).GetStream((string)GetFileName(noteData))), 0, default(int?));
                    Note note = new Note();
                    SetFlatNoteText(note, text);
                    return note;
                }
            }
            catch (CFItemNotFound)
            {
            }
            catch (CFCorruptedFileException)
            {
            }

            return new Note();
        }

        /// <summary>
        /// Exports a stored media file to the app cache, wraps it as a PackagedFile in
        /// DataCollection and returns its id. It returns null when the flags show nothing to
        /// export, when packaging fails or when the compound file lacks the storage or streams.
        /// Only successful exports are cached.
        /// </summary>
        private static string ExtractMedia(object mediaData)
        {
            // A hit returns the id stored by an earlier successful call, and nothing is written
            // again.
            if (MediaPaths.TryGetValue(((FamilyTree2.Media2)mediaData).FileName, out string cachedId))
            {
                return cachedId;
            }

            try
            {
                ushort fileFlags = GetFileFlags(mediaData);
                // Flags 0, 1, 2 and 5 mean there is nothing to export. These return null without
                // caching, so they are checked again on the next call.
                if (fileFlags <= 2 || fileFlags == 5)
                {
                    return null;
                }

                // Each media file has its own sub-storage, named by the file name. Its content
                // stream and its original-path stream have fixed localized names.
                CFStorage storage = ((OpenMcdf.CompoundFile)CompoundFile).RootStorage.GetStorage((string)GetFileName(mediaData));
                byte[] fileData = (byte[])GetStreamData(storage.GetStream((string)LookupString(86668)));
                // The resolved cache path has no extension yet. The switch below may append one.
                string destinationPath = FileCaching.AppStorage.ResolveCacheEntryPath(string.Empty, true);
                // The stored original path starts at byte offset 42 of its stream.
                string originalPath = ReadString(((CFStream)GetStorageStream(storage, LookupString(86690))).GetData(), 42, default(int?));
                // Keeps the last backslash-separated segment. For example, "C:\pics\a.jpg" gives
                // "a.jpg"; a null path gives null.
                string originalFileName = originalPath != null
                    ? ((IEnumerable<string>)SplitString(originalPath, new char[] { '\\' })).LastOrDefault()
                    : null;

                string fileExtension = string.Empty;
                // Any exception while taking the name or extension resets both to empty. The file
                // is then written without an extension instead of the export failing.
                try
                {
                    originalFileName = Path.GetFileName(originalFileName);
                    fileExtension = (string)GetFileExtension(originalFileName);
                }
                catch
                {
                    originalFileName = string.Empty;
                    fileExtension = string.Empty;
                }

                // Field6 decides the extension. Kinds 3, 4, 7 and 8 append the original extension,
                // kind 6 appends a fixed localized suffix, and any other kind keeps the bare cache
                // path.
                switch (((FamilyTree2.Media2)mediaData).Field6())
                {
                    case 3:
                    case 4:
                    case 7:
                    case 8:
                        destinationPath += fileExtension;
                        break;
                    case 6:
                        destinationPath = (string)ConcatStrings(destinationPath, LookupString(86716));
                        break;
                }

                // WriteAllBytes creates the file or overwrites an existing one at that path.
                System.IO.File.WriteAllBytes(destinationPath, fileData);

                PackagedFile packagedFile = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(destinationPath, DataCollection, null, null, null);
                // On failure null is returned and nothing is added to MediaPaths.
                if (packagedFile == null)
                {
                    return null;
                }

                // Caption index 0 becomes the title and index 2 the description; index 1 is not
                // used here.
                if (GetFileCaption(mediaData) != 0u)
                {
                    string[] captions = (string[])Deserialize<string[]>(new uint?(GetFileCaption(mediaData)));
                    SetPropertiesTitle(GetPackagedFileProperties(packagedFile), GetPackagedItem(captions, 0));
                    SetPropertiesDescription(GetPackagedFileProperties(packagedFile), GetPackagedItem(captions, 2));
                }

                // As in CreateFact, a date key of 2 means no date, and an empty date record is
                // used instead.
                FamilyTree2.Date1 date1 = ((FamilyTree2.Media2)mediaData).Field3() != 2u
                    ? (FamilyTree2.Date1)Deserialize<FamilyTree2.Date1>(new uint?(((FamilyTree2.Media2)mediaData).Field3()))
                    : new FamilyTree2.Date1();
                // The second date is gated on the first date key too (GetFileFlagsB reads it), as
                // in CreateFact.
                FamilyTree2.Date2 date2 = GetFileFlagsB(mediaData) != 2u
                    ? (FamilyTree2.Date2)Deserialize<FamilyTree2.Date2>(new uint?(((FamilyTree2.Media2)mediaData).Field12()))
                    : new FamilyTree2.Date2();
                SetPropertiesDate(packagedFile.Properties, RunParseDate(date1, date2));

                // The packaged file's name is combined with the original file name, without its
                // extension, in the context of DataCollection.
                SetPackagedFileName(packagedFile, CombineValues(GetPackagedFileName(packagedFile), GetFileNameOnly(originalFileName), DataCollection));
                ((Telvozo.MyFamilyTree.DataCollection)DataCollection).PackagedFileCollection.Add(packagedFile);
                // Dictionary.Add throws on an existing key. The lookup at the start returns first
                // whenever FileName gives the same key.
                MediaPaths.Add((string)GetFileName(mediaData), (string)GetObjectId(packagedFile));
                return packagedFile.Id;
            }
            catch (CFItemNotFound)
            {
            }
            catch (CFCorruptedFileException)
            {
            }

            return null;
        }

        #region 静态方法
        /// <summary>
        /// Zero and null give null. Other values are cast to int, so, in an unchecked context,
        /// values above int.MaxValue wrap to negative numbers. For example, 5u gives 5, and 0u
        /// gives null.
        /// </summary>
        internal static int? ToNullableInt(uint? value) => value is not ((0 or < 1) or null) ? (int?)value.GetValueOrDefault() : null;

        /// <summary>
        /// The text is trimmed and uppercased, and a localized substring is removed before the enum
        /// parse. On success the custom text is null. On failure, a non-empty medium keeps its
        /// original, untrimmed text as Custom; a null or empty medium gives Blank. A non-string
        /// medium throws on the cast.
        /// </summary>
        internal static (MultimediaType, string) ParseMediaType(object medium) =>
            Enums.EnumLocalization.TryParseEnumValue<MultimediaType>(
                medium != null
                    ? StringExtensions.StringHelpers.ReplaceWith(StringExtensions.StringHelpers.TrimUpper((string)medium), Localization3.StringTable.GetString(19724), string.Empty, StringComparison.Ordinal)
                    : null,
                out var mediaType)
                ? (mediaType, null)
                : !string.IsNullOrEmpty((string)medium)
                    ? (MultimediaType.Custom, (string)medium)
                    : (MultimediaType.Blank, null);

        internal static void RunLoadSources()
        {
            LoadSources();
        }

        internal static void RunLoadNames() => LoadNames();

        /// <summary>
        /// The Clear helpers empty the shared static caches, so data from one load does not carry
        /// into the next.
        /// </summary>
        internal static void ClearTitles(object titles) => ((Dictionary<uint, string>)titles).Clear();

        internal static void ClearMediaPaths(object mediaPaths) => ((Dictionary<string, string>)mediaPaths).Clear();

        internal static void ClearEntities(object entities) => ((Dictionary<uint, FamilyTree2.Repository2>)entities).Clear();

        internal static void ClearFamilies(object families) => ((Dictionary<uint, FamilyTree2.Submitter>)families).Clear();

        internal static void ClearTagTypes(object tagTypes) => ((Dictionary<int, string>)tagTypes).Clear();

        /// <summary>
        /// Closing releases the compound file. ReadNote and ExtractMedia need it open.
        /// </summary>
        internal static void CloseCompoundFile(object file) => ((OpenMcdf.CompoundFile)file).Close();

        internal static object LookupString(int index) => Localization3.StringTable.GetString(index);

        internal static object GetStorageStream(object storage, object name) => ((CFStorage)storage).GetStream((string)name);

        /// <summary>
        /// BinaryReader reads little-endian values. ReadBytes can return fewer bytes than count at
        /// the end of the stream.
        /// </summary>
        internal static object ReadBytes2(object reader, int count) => ((BinaryReader)reader).ReadBytes(count);

        internal static ushort ReadUInt16Value(object reader) => ((BinaryReader)reader).ReadUInt16();

        /// <summary>
        /// Encoding.Unicode is UTF-16 in little-endian byte order.
        /// </summary>
        internal static object GetUnicodeEncoding() => Encoding.Unicode;

        internal static uint ReadUInt32Value(object reader) => ((BinaryReader)reader).ReadUInt32();

        internal static object GetRootStorage(object file) => ((OpenMcdf.CompoundFile)file).RootStorage;

        internal static object GetStreamData(object stream) => ((CFStream)stream).GetData();

        /// <summary>
        /// Each setter casts its target to the record type and writes one field. A record of any
        /// other type throws InvalidCastException.
        /// </summary>
        internal static void SetFamilyNumber(object family, uint value) => ((FamilyTree2.Submitter)family).SetField3(value);

        internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();

        internal static void SetIndividualNumber(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField2(value);

        internal static void SetIndividualAddress(object individual, uint value) => ((FamilyTree2.Repository2)individual).Address = value;

        internal static void SetIndividualOrder(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField7(value);

        internal static void SetIndividualBirth(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField11(value);

        internal static void SetIndividualDeath(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField12(value);

        internal static void SetIndividualMarriage(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField13(value);

        internal static void SetIndividualUpdate(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField15(value);

        internal static object GetIndividualStamp(object individual) => ((FamilyTree2.Repository2)individual).Field16();

        internal static void SetIndividualFlags(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField17(value);

        internal static void SetIndividualCount(object individual, ushort value) => ((FamilyTree2.Repository2)individual).SetField18(value);

        internal static void SetIndividualName(object individual, object value) => ((FamilyTree2.Repository2)individual).Name = (byte[])value;

        internal static void SetIndividualParent(object individual, uint value) => ((FamilyTree2.Repository2)individual).SetField14(value);

        /// <summary>
        /// The getters below cast in the same way and return the raw stored field without any
        /// conversion.
        /// </summary>
        internal static object GetFamilyChildren(object family) => ((FamilyTree2.Family2)family).Field3();

        internal static void SetChildLink(object link, uint value) => ((FamilyTree2.ChildLink)link).Child = value;

        internal static ushort GetFamilyStatusCode(object family) => ((FamilyTree2.Family2)family).Field13();

        internal static byte GetFamilyStatus(object family) => ((FamilyTree2.Family2)family).Status;

        internal static uint GetFamilyStamp(object family) => ((FamilyTree2.Family2)family).Field6();

        internal static uint GetFamilyOrder(object family) => ((FamilyTree2.Family2)family).Field8();

        internal static uint GetAttachments(object family) => ((FamilyTree2.Family2)family).Attachments;

        internal static uint GetHusband(object family) => ((FamilyTree2.Family2)family).Husband;

        internal static uint GetWife(object family) => ((FamilyTree2.Family2)family).Wife;

        internal static uint GetFactFirstKey(object fact) => ((FamilyTree2.Fact)fact).Field1();

        internal static uint GetFactSecondKey(object fact) => ((FamilyTree2.Fact)fact).Field2();

        internal static uint GetFactPlace(object fact) => ((FamilyTree2.Fact)fact).Place;

        internal static uint GetFactSource(object fact) => ((FamilyTree2.Fact)fact).Source;

        internal static byte GetFactKind(object fact) => ((FamilyTree2.Fact)fact).Field5();

        internal static bool IsPrimaryFact(object fact) => ((FamilyTree2.Fact)fact).IsPrimary;

        /// <summary>
        /// Counts the entries in a Media2 list, despite the helper's name.
        /// </summary>
        internal static int GetSourceCount(object mediaList) => ((List<FamilyTree2.Media2>)mediaList).Count;

        /// <summary>
        /// Gives ExtractMedia's result as an object, for callers such as ReadSource that cast it
        /// back to a string.
        /// </summary>
        internal static object ExtractMediaPath(object mediaData) => ExtractMedia(mediaData);

        /// <summary>
        /// Null, empty and whitespace-only strings all count as blank.
        /// </summary>
        internal static bool IsBlankString(object text) => string.IsNullOrWhiteSpace((string)text);

        internal static object CreateEmptyPerson() => Person.NewPersonWithEmptyName();

        internal static object GetPersonBiology(object person) => ((Person)person).Biology;

        /// <summary>
        /// Returns the label text that SpouseRelationships2 gives for the relationship type.
        /// </summary>
        internal static object MapSpouseType(SpouseRelationshipType type) => RelationshipTagging.SpouseRelationships2.GetRelationshipTypeLabel(type);

        internal static void SetFactTag(object fact, object tag) => ((Fact)fact).Tag = (string)tag;

        internal static void SetFactTagType(object fact, object tagType) => ((Fact)fact).TagType = (string)tagType;

        internal static uint GetChildLink(object link) => ((FamilyTree2.ChildLink)link).Child;

        internal static ushort GetIndividualKind(object individual) => ((FamilyTree2.Repository2)individual).Field18();

        internal static uint GetIndividualField(object individual) => ((FamilyTree2.Repository2)individual).Field12();

        /// <summary>
        /// Reads Field2 of a Union2 record as a single byte.
        /// </summary>
        internal static byte GetNoteFlag(object union) => ((FamilyTree2.Union2)union).Field2();

        /// <summary>
        /// These getters read the stored numeric fields of a Repository2 record as they stand.
        /// </summary>
        internal static uint GetIndividualSource(object individual) => ((FamilyTree2.Repository2)individual).Field1();
        internal static uint GetIndividualSourceCount(object individual) => ((FamilyTree2.Repository2)individual).Field3();
        internal static uint GetIndividualAddressValue(object individual) => ((FamilyTree2.Repository2)individual).Address;
        internal static uint GetIndividualAttachments(object individual) => ((FamilyTree2.Repository2)individual).Attachments;
        internal static uint GetIndividualSize(object individual) => ((FamilyTree2.Repository2)individual).Field7();
        #endregion
    }
}
