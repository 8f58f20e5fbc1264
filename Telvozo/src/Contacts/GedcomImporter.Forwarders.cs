/*
 * Static helpers for a GEDCOM importer. Most methods take untyped object arguments, cast them to a
 * concrete GEDCOM tree type or application model type, and then read a property, set a property or
 * call one importer routine, so callers can work without naming those types. Four methods hold
 * real logic. FindPerson maps a cross-reference to a Person in the cached tree. MapPrimaryKeys
 * gives each record key a unique compact identifier. AddPackagedFile builds a packaged file from a
 * multimedia record. AddPersonNames turns parsed GEDCOM names into model names with one marked
 * primary. Each cast throws InvalidCastException when the runtime type differs, while a null
 * reference passes through a reference-type cast.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using HtmlText;
using Localization;
using Localization3;
using NameParsing;
using PackagedFileHelpers;
using Parsing2;
using Startup;
using StringExtensions;
using Schema = Gedcom.Schema.TagSchema;
using Tree = Gedcom3.GedcomTree;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace Contacts
{
    internal partial class GedcomImporter : Core.GedcomImporter<LocalizedTagParser>
    {
        /// <summary>
        /// Looks up a person through IndividualIds and then cachedRoot's people collection. The
        /// xref must be a string or null, because any other type fails the cast before the blank
        /// check runs.
        /// </summary>
        internal static Person FindPerson(object xref)
        {
            string id;
            // The blank check runs before the dictionary lookup, because TryGetValue throws
            // ArgumentNullException on a null key. Whitespace-only references are also rejected
            // without a lookup.
            if (!string.IsNullOrWhiteSpace((string)xref) && IndividualIds.TryGetValue((string)xref, out id))
                return ((DataCollection)cachedRoot).PeopleCollection.Find(id, null);

            // This is reached for a null, empty or whitespace xref and for one with no entry in
            // IndividualIds. Callers such as GetPersonByXref must therefore expect null.
            return null;
        }

        /// <summary>
        /// Fills primaryKeys with one value for every key of associationsByKey that lacks one.
        /// Where possible it reuses the GUID carried by a matching association, written in compact
        /// form. Otherwise it uses a freshly generated GUID string, so no two keys end up with the
        /// same value.
        /// </summary>
        internal static void MapPrimaryKeys(Dictionary<string, List<Tree.Association2>> associationsByKey, Dictionary<string, string> primaryKeys)
        {
            foreach (KeyValuePair<string, List<Tree.Association2>> pair in associationsByKey)
            {
                // An existing mapping is kept untouched. This makes a repeated call leave earlier
                // keys alone and guarantees that the Add below never meets a duplicate key.
                if (primaryKeys.ContainsKey(pair.Key))
                    continue;

                // FirstOrDefault yields null when the list is empty or no association passes
                // IsKindMatch. In both cases the key falls through to a new GUID.
                Tree.Association2 association = pair.Value.FirstOrDefault(DelegateCache.Instance.IsKindMatch);
                string key = string.Empty;
                bool reused = false;
                Guid guid;
                // The association's Id must parse as a GUID. An unparseable Id is treated like a
                // missing association, and key stays empty until it is replaced.
                if (association != null && AppEnvironment.GuidEncoder.TryParseGuid(association.Id, out guid))
                {
                    key = AppEnvironment.GuidEncoder.GuidToCompactString(guid);
                    // ContainsValue scans every value already stored, so this check costs time
                    // linear in the map size for each key. For example, if keys A and B both carry
                    // associations with the same GUID, A (enumerated first) gets the compact form
                    // of that GUID. B then finds that value already present and receives a new
                    // GUID instead.
                    if (!primaryKeys.ContainsValue(key))
                    {
                        // Only an association whose id is actually reused is flagged with
                        // SetIsPrivate(true). An association rejected as a duplicate keeps its
                        // current flag.
                        association.SetIsPrivate(true);
                        reused = true;
                    }
                }

                // This covers three cases: no matching association, an Id that is not a GUID, and
                // a compact value already taken by an earlier key.
                if (!reused)
                    key = AppEnvironment.GuidEncoder.NewGuidString();

                // This cannot collide, because pair.Key comes from a dictionary and keys already
                // mapped were skipped above.
                primaryKeys.Add(pair.Key, key);
            }
        }

        /// <summary>
        /// Creates a packaged file for one file reference of a multimedia record and appends it to
        /// files. The record must be a Tree.MultimediaRecord and the reference a string.
        /// </summary>
        internal static void AddPackagedFile(List<PackagedFile> files, object record, object fileReference)
        {
            // The warning object carries the record and the reference, so its
            // WriteFileReferenceWarning callback, passed into CreatePackagedFile below, can report
            // against both.
            FileReferenceWarning warning = new FileReferenceWarning();
            warning.Record = (Tree.MultimediaRecord)record;
            warning.FileReference = (string)fileReference;

            // A null result means no file could be created for the reference. In that case nothing
            // is added to files and no metadata is copied.
            PackagedFile file = PackagedFileUtil.CreatePackagedFile(warning.FileReference, cachedRoot, ignoredTags, null, warning.WriteFileReferenceWarning);
            if (file != null)
            {
                file.FileName = file.FileName;
                // The title, date, place and notes come from the multimedia record, not from the
                // file itself, so every file created from one record shares the same values.
                file.Properties.Title = warning.Record.Title;
                // The record's date text goes through ParseCustomDate rather than being copied as
                // a string.
                file.Properties.Date = ParseCustomDate(warning.Record.Date);
                file.Properties.PlaceDetails.Description = warning.Record.Place;
                CopyNotes(warning.Record.Notes, file.Notes);
                // The record's creation date is passed to SetDateProperty together with the file
                // and its LastSavedNotes collection.
                SetDateProperty(warning.Record.GetCreationDate(), file, file.LastSavedNotes);
                // Custom ids are taken from the record's associations, the same kind of data
                // MapPrimaryKeys works from.
                CopyCustomIds(warning.Record.GetAssociations(), file.Properties.CustomIds);
                // The file is appended only after every property has been copied, so files never
                // holds a half-filled entry.
                files.Add(file);
            }
        }

        /// <summary>
        /// Converts each GEDCOM name into a model Name on the target, which must be a Person. It
        /// then makes sure the person has at least one name and marks the first name in the
        /// collection as primary.
        /// </summary>
        internal static void AddPersonNames(List<Tree.Name> names, object target)
        {
            Person person = (Person)target;

            // OrderBy is stable, so names with equal IsNameComplete keys keep their file order.
            // This order decides which imported name can become primary.
            foreach (Tree.Name source in names.OrderBy(DelegateCache.Instance.IsNameComplete))
            {
                // IsInitialized stays false while the fields below are filled and becomes true
                // only once everything, including notes and citations, has been copied.
                Name name = new Name() { IsInitialized = false };
                string givenNames, surname, suffix, nickname;
                // The full name text is split into parts that serve only as fallbacks. Each field
                // below prefers the explicit GEDCOM value and uses the parsed part only when that
                // value is null. An explicit empty string is kept, because the ?? operator does
                // not replace it.
                NameParser.ParseFullName(source.Names, out givenNames, out surname, out suffix, out nickname);
                // The display name from the source wins. The parsed given names are used only when
                // GetDisplayName returns null.
                name.Names = source.GetDisplayName() ?? givenNames;
                name.Surname = source.Surname ?? surname;
                name.Suffix = source.Suffix ?? suffix;
                name.Nickname = source.Nickname ?? nickname;
                // The surname prefix and the name prefix have no parsed fallback and may stay
                // null.
                name.SurnamePrefix = source.SurnamePrefix;
                name.Prefix = source.Prefix;
                // The boolean private flag becomes a Privacy value through the same ConvertPrivacy
                // used by ConvertPrivacy2.
                name.Privacy = ConvertPrivacy(source.IsPrivate);
                NameType nameType;
                string customNameType;
                // The raw type value goes to TryParseEnumValue together with NameType.Birth and
                // NameType.Custom. Both the enum result and any custom type text come back through
                // out parameters and are stored on the name.
                TryParseEnumValue<NameType>(source.Type, NameType.Birth, NameType.Custom, out nameType, out customNameType);
                name.NameType = nameType;
                name.CustomNameType = customNameType;
                CopyNotes(source.Notes, name.Notes);
                CopyCitations(source.Citations, name.Citations);
                // The name is marked initialized only after its notes and citations are in place,
                // and it is added to the person only after that.
                name.IsInitialized = true;
                person.Names.Add(name);
            }

            // Any() counts every name the person holds, including names present before this call.
            // The blank placeholder is added only when the collection is still empty, for example
            // when names was empty.
            if (!person.Names.Names.Any())
                person.Names.Add(new Name(string.Empty, string.Empty, false));

            // First() is the earliest name in the whole collection. If the person already had
            // names, that earlier name becomes primary rather than the first imported one.
            // IsPrimary on the other names is not cleared here.
            person.Names.Names.First().IsPrimary = true;
            // RefreshNames runs after the primary flag is set, so whatever it derives already sees
            // the primary name.
            person.RefreshNames();
        }

        /// <summary>
        /// Clears cached import data through ResetCaches. It takes no arguments, so any state it
        /// resets is static.
        /// </summary>
        internal static void ClearCache()
        {
            ResetCaches();
        }

        /// <summary>
        /// Returns the shared Encoding.UTF8 instance boxed as object, ready to be passed as the
        /// encoding argument of OpenDatabase.
        /// </summary>
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// The file name and password must be strings or null, and the encoding must be an
        /// Encoding. The boolean result of ImportFile is passed back unchanged.
        /// </summary>
        internal static bool OpenDatabase(object fileName, object encoding, object password, DatabaseFileType fileType)
        {
            return ImportFile((string)fileName, (Encoding)encoding, (string)password, fileType);
        }

        /// <summary>
        /// Looks up a string by integer id through StringTable.GetString and returns it untyped.
        /// </summary>
        internal static object ConvertToObject(int id)
        {
            return StringTable.GetString(id);
        }

        /// <summary>
        /// The parser must be a LocalizedTagParser, the parser type this importer is built on. Any
        /// other parser object throws on the cast.
        /// </summary>
        internal static void SetLanguage(object parser, object language)
        {
            ((LocalizedTagParser)parser).Language = (string)language;
        }

        /// <summary>
        /// This parameterless forwarder and the ones after it up to FlushImport each call one
        /// static importer routine and pass no arguments. Any state they read or change is
        /// therefore held statically. Here the routine is ImportRecords.
        /// </summary>
        internal static void InitializeDatabase()
        {
            ImportRecords();
        }

        /// <summary>
        /// Runs ImportIntoTree.
        /// </summary>
        internal static void RunCleanup()
        {
            ImportIntoTree();
        }

        /// <summary>
        /// Runs WriteLog.
        /// </summary>
        internal static void ResetImport()
        {
            WriteLog();
        }

        /// <summary>
        /// Returns true exactly when the static instance field is null.
        /// </summary>
        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        /// <summary>
        /// Returns null when no instance is set. It throws when instance holds an object that is
        /// not a GedcomImporter.
        /// </summary>
        internal static GedcomImporter GetInstance()
        {
            return (GedcomImporter)instance;
        }

        /// <summary>
        /// Returns the result of HasMoreLines.
        /// </summary>
        internal static bool IsImporting()
        {
            return HasMoreLines();
        }

        /// <summary>
        /// Calls ReadNextRecord.
        /// </summary>
        internal static void StopImport()
        {
            ReadNextRecord();
        }

        /// <summary>
        /// Passes the flag to SetIsTopLevel. IsEndOfFile reads the same setting back through
        /// GetIsTopLevel.
        /// </summary>
        internal static void SetImportMode(bool isTopLevel)
        {
            SetIsTopLevel(isTopLevel);
        }

        /// <summary>
        /// Calls ImportIndividual.
        /// </summary>
        internal static void ProcessIndividual()
        {
            ImportIndividual();
        }

        /// <summary>
        /// Calls ReadSourceRecord.
        /// </summary>
        internal static void ProcessSource()
        {
            ReadSourceRecord();
        }

        /// <summary>
        /// Calls the parameterless ImportHeader. This is distinct from the ImportHeader(object)
        /// overload declared in this class.
        /// </summary>
        internal static void ProcessHeader()
        {
            ImportHeader();
        }

        internal static void ProcessRepository()
        {
            ReadRepositoryRecord();
        }

        /// <summary>
        /// Calls ReadTaskRecord.
        /// </summary>
        internal static void ProcessTask()
        {
            ReadTaskRecord();
        }

        internal static void ProcessSubmitter()
        {
            ReadSubmitterRecord();
        }

        /// <summary>
        /// Calls SetLevelBounds.
        /// </summary>
        internal static void ProcessSubmission()
        {
            SetLevelBounds();
        }

        /// <summary>
        /// Calls ReadRecords.
        /// </summary>
        internal static void FlushImport()
        {
            ReadRecords();
        }

        /// <summary>
        /// Returns the value produced by ReadFullValue, typed as object.
        /// </summary>
        internal static object GetImportState()
        {
            return ReadFullValue();
        }

        /// <summary>
        /// Returns the value produced by ReadValue, typed as object.
        /// </summary>
        internal static object GetImportErrors()
        {
            return ReadValue();
        }

        /// <summary>
        /// The Tree.Header2 setters in this class store the string value directly on the header. A
        /// header of any other type throws.
        /// </summary>
        internal static void SetCopyright(object header, object value)
        {
            ((Tree.Header2)header).Copyright = (string)value;
        }

        /// <summary>
        /// This overload takes a header object and hands it to ReadChangeDate. Overload resolution
        /// separates it from the parameterless ImportHeader.
        /// </summary>
        internal static void ImportHeader(object header)
        {
            ReadChangeDate(header);
        }

        internal static object GetLanguage(object header)
        {
            return ((Tree.Header2)header).Language;
        }

        /// <summary>
        /// The line must be a string and separators a char array. With a null or empty array, Split
        /// breaks on white-space characters. Adjacent separators produce empty entries, because no
        /// option removes them.
        /// </summary>
        internal static object SplitLine(object line, object separators)
        {
            return ((string)line).Split((char[])separators);
        }

        /// <summary>
        /// Trims leading and trailing white space. A null value throws NullReferenceException
        /// instead of returning null.
        /// </summary>
        internal static object TrimValue(object value)
        {
            return ((string)value).Trim();
        }

        internal static void SetEncoding(object header, object value)
        {
            ((Tree.Header2)header).Encoding = (string)value;
        }

        /// <summary>
        /// Returns the result of ReadCurrentName.
        /// </summary>
        internal static object GetCurrentLine()
        {
            return ReadCurrentName();
        }

        /// <summary>
        /// The value is stored on the header through SetFileName. GetCharacterSet reads it back
        /// through GetFileName.
        /// </summary>
        internal static void SetCharacterSet(object header, object value)
        {
            ((Tree.Header2)header).SetFileName((string)value);
        }

        /// <summary>
        /// Returns the flag set through SetImportMode.
        /// </summary>
        internal static bool IsEndOfFile()
        {
            return GetIsTopLevel();
        }

        internal static void SetIndividualId(object individual, object value)
        {
            ((Tree.Individual)individual).Id = (string)value;
        }

        /// <summary>
        /// Returns the result of HasRestrictionTag.
        /// </summary>
        internal static bool HasMoreRecords()
        {
            return HasRestrictionTag();
        }

        internal static void SetIndividualPrivate(object individual, bool value)
        {
            ((Tree.Individual)individual).IsPrivate = value;
        }

        internal static object GetIndividualSex(object individual)
        {
            return ((Tree.Individual)individual).Sex;
        }

        /// <summary>
        /// Hands the individual to ReadGedcomValue.
        /// </summary>
        internal static void ReadIndividual(object individual)
        {
            ReadGedcomValue(individual);
        }

        /// <summary>
        /// Hands the individual to ReadName.
        /// </summary>
        internal static void ResetIndividual(object individual)
        {
            ReadName(individual);
        }

        /// <summary>
        /// The entry must be a TagEntry keyed by IndividualTag. GetRecordTag is the FamilyTag
        /// counterpart, and the two are not interchangeable.
        /// </summary>
        internal static object GetNodeTag(object entry)
        {
            return ((Schema.TagEntry<Schema.IndividualTag>)entry).Tag;
        }

        /// <summary>
        /// The family flag, tag and value are passed unchanged to ReadEvent, and its result is
        /// returned untyped.
        /// </summary>
        internal static object CreateNode(bool isFamily, object tag, object value)
        {
            return ReadEvent(isFamily, tag, value);
        }

        internal static object GetNodeValue(object entry)
        {
            // Returns the entry's GetDescription result.
            return ((Schema.TagEntry<Schema.IndividualTag>)entry).GetDescription();
        }

        /// <summary>
        /// Returns the object built by BuildRecord.
        /// </summary>
        internal static object NewNodeList()
        {
            return BuildRecord();
        }

        /// <summary>
        /// Returns the individual's change date.
        /// </summary>
        internal static object GetIndividualName(object individual)
        {
            return ((Tree.Individual)individual).GetChangeDate();
        }

        /// <summary>
        /// Returns the result of ReadCitation.
        /// </summary>
        internal static object CreateFamilyNode()
        {
            return ReadCitation();
        }

        /// <summary>
        /// Returns the result of ReadLink for the given value.
        /// </summary>
        internal static object ReadFamily(object value)
        {
            return ReadLink(value);
        }

        internal static object GetIndividualId(object individual)
        {
            return ((Tree.Individual)individual).Id;
        }

        /// <summary>
        /// The Tree.Source2 setters here cast the value to string, so a null value clears the field
        /// and a non-string throws.
        /// </summary>
        internal static void SetSourceId(object source, object value)
        {
            ((Tree.Source2)source).Id = (string)value;
        }

        internal static void SetSourceAuthor(object source, object value)
        {
            ((Tree.Source2)source).Author = (string)value;
        }

        internal static void SetSourceTitle(object source, object value)
        {
            ((Tree.Source2)source).Title = (string)value;
        }

        internal static void SetSourceAbbreviation(object source, object value)
        {
            ((Tree.Source2)source).Abbreviation = (string)value;
        }

        /// <summary>
        /// Returns the result of ReadRepositoryCitation.
        /// </summary>
        internal static object NewSourceRecord()
        {
            return ReadRepositoryCitation();
        }

        internal static void SetSourcePublisher(object source, object value)
        {
            ((Tree.Source2)source).Publisher = (string)value;
        }

        internal static void SetSourceText(object source, object value)
        {
            ((Tree.Source2)source).Text = (string)value;
        }

        internal static object GetSourceId(object source)
        {
            return ((Tree.Source2)source).Id;
        }

        /// <summary>
        /// The family setters store cross-reference strings as given. No lookup or check is made
        /// here.
        /// </summary>
        internal static void SetFamilyId(object family, object value)
        {
            ((Tree.Family2)family).Id = (string)value;
        }

        internal static void SetFamilyHusband(object family, object value)
        {
            ((Tree.Family2)family).Husband = (string)value;
        }

        internal static void SetFamilyWife(object family, object value)
        {
            ((Tree.Family2)family).Wife = (string)value;
        }

        /// <summary>
        /// Returns the result of ReadHeader.
        /// </summary>
        internal static object NewFamilyRecord()
        {
            return ReadHeader();
        }

        /// <summary>
        /// Works on TagEntry&lt;FamilyTag&gt; entries. GetRecordValue below reads the description
        /// of the same entry type.
        /// </summary>
        internal static object GetRecordTag(object entry)
        {
            return ((Schema.TagEntry<Schema.FamilyTag>)entry).Tag;
        }

        internal static object GetRecordValue(object entry)
        {
            return ((Schema.TagEntry<Schema.FamilyTag>)entry).GetDescription();
        }

        /// <summary>
        /// Returns the family's change date.
        /// </summary>
        internal static object GetFamilyChildren(object family)
        {
            return ((Tree.Family2)family).GetChangeDate();
        }

        /// <summary>
        /// Returns the result of ReadNote.
        /// </summary>
        internal static object NewNoteRecord()
        {
            return ReadNote();
        }

        /// <summary>
        /// Returns the result of GetLineNumber as a long.
        /// </summary>
        internal static long GetFileSize()
        {
            return GetLineNumber();
        }

        /// <summary>
        /// Stores the value on the record through SetFileSize.
        /// </summary>
        internal static void SetFileOffset(object record, long value)
        {
            ((Tree.MultimediaRecord)record).SetFileSize(value);
        }

        internal static void SetFileId(object record, object value)
        {
            ((Tree.MultimediaRecord)record).Id = (string)value;
        }

        internal static void SetFileName(object record, object value)
        {
            ((Tree.MultimediaRecord)record).FileName = (string)value;
        }

        /// <summary>
        /// Stores the format string through SetFormat. GetFileEntries reads it back through
        /// GetFormat.
        /// </summary>
        internal static void SetFileFormat(object record, object value)
        {
            ((Tree.MultimediaRecord)record).SetFormat((string)value);
        }

        /// <summary>
        /// Returns the record's creation date, the same value AddPackagedFile passes to
        /// SetDateProperty.
        /// </summary>
        internal static object GetFileNotes(object record)
        {
            return ((Tree.MultimediaRecord)record).GetCreationDate();
        }

        internal static void SetFileTitle(object record, object value)
        {
            ((Tree.MultimediaRecord)record).Title = (string)value;
        }

        internal static void SetFilePlace(object record, object value)
        {
            ((Tree.MultimediaRecord)record).Place = (string)value;
        }

        internal static object GetFileDate(object record)
        {
            return ((Tree.MultimediaRecord)record).Date;
        }

        /// <summary>
        /// Hands the record to ReadDate.
        /// </summary>
        internal static void ReadFileRecord(object record)
        {
            ReadDate(record);
        }

        /// <summary>
        /// Hands the record to ReadLinks.
        /// </summary>
        internal static void ResetFileRecord(object record)
        {
            ReadLinks(record);
        }

        internal static object GetFileId(object record)
        {
            return ((Tree.MultimediaRecord)record).Id;
        }

        internal static void SetRepositoryId(object repository, object value)
        {
            ((Tree.Repository2)repository).Id = (string)value;
        }

        internal static void SetRepositoryName(object repository, object value)
        {
            ((Tree.Repository2)repository).Name = (string)value;
        }

        /// <summary>
        /// Returns the result of ReadPhone.
        /// </summary>
        internal static object NewRepository()
        {
            return ReadPhone();
        }

        internal static object GetRepositoryAddress(object repository)
        {
            return ((Tree.Repository2)repository).Address;
        }

        /// <summary>
        /// Hands the value to ReadAddress.
        /// </summary>
        internal static void ReadRepository(object value)
        {
            ReadAddress(value);
        }

        internal static object GetRepositoryNotes(object repository)
        {
            // Returns the repository's change date.
            return ((Tree.Repository2)repository).GetChangeDate();
        }

        internal static void SetNoteId(object annotation, object value)
        {
            ((Tree.Annotation)annotation).Id = (string)value;
        }

        /// <summary>
        /// The item must be a ParsedItem, and its Data is returned untyped.
        /// </summary>
        internal static object GetNodeData(object item)
        {
            return ((ParsedItem)item).Data;
        }

        /// <summary>
        /// Returns CultureInfo.InvariantCulture, suitable as the provider argument of FormatText.
        /// </summary>
        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        internal static object GetNoteText(object annotation)
        {
            return ((Tree.Annotation)annotation).Text;
        }

        /// <summary>
        /// Returns the result of GetCurrentData.
        /// </summary>
        internal static object GetDefaultFormat()
        {
            return GetCurrentData();
        }

        /// <summary>
        /// Formats with exactly two arguments under the given provider. A format string that refers
        /// to index 2 or higher throws FormatException.
        /// </summary>
        internal static object FormatText(object provider, object format, object arg0, object arg1)
        {
            return string.Format((IFormatProvider)provider, (string)format, arg0, arg1);
        }

        internal static void SetNoteText(object annotation, object value)
        {
            ((Tree.Annotation)annotation).Text = (string)value;
        }

        /// <summary>
        /// Stores the value through SetContent, separately from the Text property set by
        /// SetNoteText.
        /// </summary>
        internal static void SetNoteSource(object annotation, object value)
        {
            ((Tree.Annotation)annotation).SetContent((string)value);
        }

        /// <summary>
        /// Sets the privacy flag through SetIsPrivate, the same call MapPrimaryKeys makes on reused
        /// associations.
        /// </summary>
        internal static void SetNoteIsPrivate(object annotation, bool value)
        {
            ((Tree.Annotation)annotation).SetIsPrivate(value);
        }

        internal static object GetNoteId(object annotation)
        {
            return ((Tree.Annotation)annotation).Id;
        }

        internal static void SetTaskId(object task, object value)
        {
            ((Tree.Task2)task).Id = (string)value;
        }

        /// <summary>
        /// Returns the raw GEDCOM status. The model Task status is set separately through
        /// SetTaskStatus.
        /// </summary>
        internal static object GetTaskStatus(object task)
        {
            return ((Tree.Task2)task).Status;
        }

        internal static object GetTaskPriority(object task)
        {
            return ((Tree.Task2)task).Priority;
        }

        /// <summary>
        /// The association setters store Type, Id and Kind as given. MapPrimaryKeys later filters
        /// associations by kind through IsKindMatch.
        /// </summary>
        internal static void SetCitationType(object association, object value)
        {
            ((Tree.Association2)association).Type = (string)value;
        }

        internal static void SetTaskTitle(object task, object value)
        {
            ((Tree.Task2)task).Title = (string)value;
        }

        internal static void SetTaskText(object task, object value)
        {
            ((Tree.Task2)task).Text = (string)value;
        }

        /// <summary>
        /// These three methods work on Tree.Submitter records and read or write its Id, Name and
        /// Address.
        /// </summary>
        internal static void SetPlaceId(object submitter, object value)
        {
            ((Tree.Submitter)submitter).Id = (string)value;
        }

        internal static void SetPlaceName(object submitter, object value)
        {
            ((Tree.Submitter)submitter).Name = (string)value;
        }

        internal static object GetPlaceAddress(object submitter)
        {
            return ((Tree.Submitter)submitter).Address;
        }

        internal static void SetNoteRecordId(object note, object value)
        {
            ((Tree.Note)note).Id = (string)value;
        }

        /// <summary>
        /// Returns the same builder after the append, so calls can be chained.
        /// </summary>
        internal static object AppendNewLine(object builder)
        {
            return ((StringBuilder)builder).AppendLine();
        }

        /// <summary>
        /// The value must be a string or null. Appending a null string leaves the builder
        /// unchanged.
        /// </summary>
        internal static object AppendText(object builder, object value)
        {
            return ((StringBuilder)builder).Append((string)value);
        }

        internal static void SetNoteRecordText(object note, object value)
        {
            ((Tree.Note)note).Text = (string)value;
        }

        internal static void SetMediaId(object citation, object value)
        {
            ((Tree.Citation2)citation).Id = (string)value;
        }

        /// <summary>
        /// Returns the citation's Data property.
        /// </summary>
        internal static object GetMediaData(object citation)
        {
            return ((Tree.Citation2)citation).Data;
        }

        /// <summary>
        /// Hands the value to ReadNotes.
        /// </summary>
        internal static void ResetMedia(object value)
        {
            ReadNotes(value);
        }

        internal static object GetMediaQuality(object citation)
        {
            return ((Tree.Citation2)citation).Quality;
        }

        internal static void SetCitationId(object association, object value)
        {
            ((Tree.Association2)association).Id = (string)value;
        }

        internal static void SetCitationKind(object association, object value)
        {
            ((Tree.Association2)association).Kind = (string)value;
        }

        /// <summary>
        /// True for null, empty or whitespace-only strings. A non-string argument throws on the
        /// cast.
        /// </summary>
        internal static bool IsBlank(object value)
        {
            return string.IsNullOrWhiteSpace((string)value);
        }

        internal static void SetEventTagType(object gedcomEvent, object value)
        {
            ((Tree.Event)gedcomEvent).TagType = (string)value;
        }

        internal static void SetEventIsFamily(object gedcomEvent, bool value)
        {
            ((Tree.Event)gedcomEvent).IsFamily = value;
        }

        internal static object GetEventTag(object gedcomEvent)
        {
            return ((Tree.Event)gedcomEvent).Tag;
        }

        /// <summary>
        /// Uses string equality, which compares characters ordinally. Two nulls are equal and null
        /// differs from an empty string.
        /// </summary>
        internal static bool AreEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static void SetEventValue(object gedcomEvent, object value)
        {
            ((Tree.Event)gedcomEvent).SetValue((string)value);
        }

        internal static object GetEventSource(object value)
        {
            // Returns the value passed through StringHelpers.TrimUpper.
            return StringHelpers.TrimUpper((string)value);
        }

        /// <summary>
        /// The exact negation of AreEqual, under the same null rules.
        /// </summary>
        internal static bool AreNotEqual(object first, object second)
        {
            return (string)first != (string)second;
        }

        internal static void SetEventType(object gedcomEvent, object value)
        {
            ((Tree.Event)gedcomEvent).Type = (string)value;
        }

        internal static void SetEventCause(object gedcomEvent, object value)
        {
            ((Tree.Event)gedcomEvent).Cause = (string)value;
        }

        internal static object GetEventDate(object gedcomEvent)
        {
            return ((Tree.Event)gedcomEvent).Date;
        }

        internal static void SetEventPlace(object gedcomEvent, object value)
        {
            ((Tree.Event)gedcomEvent).Place = (string)value;
        }

        internal static object GetEventAddress(object gedcomEvent)
        {
            return ((Tree.Event)gedcomEvent).Address;
        }

        internal static void SetEventIsPrivate(object gedcomEvent, bool value)
        {
            ((Tree.Event)gedcomEvent).IsPrivate = value;
        }

        internal static void SetAddressLine1(object address, object value)
        {
            ((Tree.Address)address).Address1 = (string)value;
        }

        internal static void SetAddressLine2(object address, object value)
        {
            ((Tree.Address)address).Address2 = (string)value;
        }

        /// <summary>
        /// The value is stored through SetCity.
        /// </summary>
        internal static void SetAddressCity(object address, object value)
        {
            ((Tree.Address)address).SetCity((string)value);
        }

        /// <summary>
        /// The value is stored through SetPostalCode.
        /// </summary>
        internal static void SetAddressState(object address, object value)
        {
            ((Tree.Address)address).SetPostalCode((string)value);
        }

        /// <summary>
        /// The value is stored through SetCountry.
        /// </summary>
        internal static void SetAddressPostalCode(object address, object value)
        {
            ((Tree.Address)address).SetCountry((string)value);
        }

        /// <summary>
        /// Stores the number through SetNumber and the type through the Type property.
        /// </summary>
        internal static void SetPhoneNumber(object phone, object value)
        {
            ((Tree.Phone)phone).SetNumber((string)value);
        }

        internal static void SetPhoneType(object phone, object value)
        {
            ((Tree.Phone)phone).Type = (string)value;
        }

        /// <summary>
        /// The change-date date and time are kept as separate strings, with no parsing here.
        /// </summary>
        internal static void SetTimestampDate(object changeDate, object value)
        {
            ((Tree.ChangeDate)changeDate).Date = (string)value;
        }

        internal static void SetTimestampTime(object changeDate, object value)
        {
            ((Tree.ChangeDate)changeDate).Time = (string)value;
        }

        /// <summary>
        /// The value is stored as ticks through SetTicks. GetDateTicks reads it back through
        /// GetTicks.
        /// </summary>
        internal static void SetDateTicks(object date, long value)
        {
            ((Tree.Date)date).SetTicks(value);
        }

        internal static void SetDateText(object date, object value)
        {
            ((Tree.Date)date).SetValue((string)value);
        }

        /// <summary>
        /// Sets the numeric part of a GedcomValue. SetDateFormat sets its string part through
        /// SetValue.
        /// </summary>
        internal static void SetDateValue(object gedcomValue, long value)
        {
            ((Tree.GedcomValue)gedcomValue).SetNumericValue(value);
        }

        /// <summary>
        /// Returns the result of ReadSimpleValue.
        /// </summary>
        internal static object GetEmptyDate()
        {
            return ReadSimpleValue();
        }

        internal static void SetDateFormat(object gedcomValue, object value)
        {
            ((Tree.GedcomValue)gedcomValue).SetValue((string)value);
        }

        /// <summary>
        /// These six forwarders each call one import step: BuildLookups, ImportPackagedFiles,
        /// ImportPeople, ImportPeopleAndFamilies, ImportFileMetadata and ImportAuthors, in that
        /// order of declaration. Nothing here enforces the order in which they run.
        /// </summary>
        internal static void ImportEvents()
        {
            BuildLookups();
        }

        internal static void ImportCitations()
        {
            ImportPackagedFiles();
        }

        internal static void ImportFacts()
        {
            ImportPeople();
        }

        internal static void ImportPlaces()
        {
            ImportPeopleAndFamilies();
        }

        internal static void ImportSourcesList()
        {
            ImportFileMetadata();
        }

        internal static void ImportAddresses()
        {
            ImportAuthors();
        }

        /// <summary>
        /// The tree must be a DataCollection, and its FamilyProperties object is returned untyped
        /// for the family setters below.
        /// </summary>
        internal static object GetFamilyProperties(object tree)
        {
            return ((DataCollection)tree).FamilyProperties;
        }

        internal static void SetFlatNoteText(object note, object value)
        {
            ((FlatNote)note).Text = (string)value;
        }

        internal static object GetCopyright(object header)
        {
            return ((Tree.Header2)header).Copyright;
        }

        internal static void SetFamilyCopyright(object properties, object value)
        {
            ((FamilyProperties)properties).Copyright = (string)value;
        }

        internal static void SetFamilyLanguage(object properties, object value)
        {
            ((FamilyProperties)properties).Language = (string)value;
        }

        internal static object GetFileProperties(object tree)
        {
            return ((DataCollection)tree).FileProperties;
        }

        internal static object GetHeaderDate(object header)
        {
            return ((Tree.Header2)header).Date;
        }

        /// <summary>
        /// Returns the result of ConvertAuthor for the value.
        /// </summary>
        internal static object ReadHeaderSourceName(object value)
        {
            return ConvertAuthor(value);
        }

        internal static object GetAuthorCollection(object tree)
        {
            return ((DataCollection)tree).AuthorCollection;
        }

        /// <summary>
        /// Returns the record's GetIsPrivate result.
        /// </summary>
        internal static bool IsFileValid(object record)
        {
            return ((Tree.MultimediaRecord)record).GetIsPrivate();
        }

        /// <summary>
        /// Returns the result of BuildRepository for the value.
        /// </summary>
        internal static object GetNoteCollection(object value)
        {
            return BuildRepository(value);
        }

        /// <summary>
        /// Untyped wrapper over FindPerson, with the same null result for blank or unknown
        /// references.
        /// </summary>
        internal static object GetPersonByXref(object xref)
        {
            return FindPerson(xref);
        }

        /// <summary>
        /// Returns the result of HasRecords for the value.
        /// </summary>
        internal static bool IsUnusedPerson(object value)
        {
            return HasRecords(value);
        }

        /// <summary>
        /// Creates a person through NewPersonWithEmptyName. CreateUnnamedPerson uses
        /// NewPersonWithNoName instead.
        /// </summary>
        internal static object CreateEmptyNamePerson()
        {
            return Person.NewPersonWithEmptyName();
        }

        internal static object GetPersonBiology(object person)
        {
            return ((Person)person).Biology;
        }

        /// <summary>
        /// The privacy argument must unbox to Privacy. The value from ConvertPrivacy2 does so.
        /// </summary>
        internal static void SetSpouseLinkPrivacy(object spouseLink, object privacy)
        {
            ((SpouseLink)spouseLink).Privacy = (Privacy)privacy;
        }

        internal static object GetRelationshipNotes(object link)
        {
            return ((RelationshipLink)link).Notes;
        }

        internal static object GetObjectId(object item)
        {
            return ((ObjectBase)item).Id;
        }

        internal static object GetSpouseFacts(object spouseLink)
        {
            return ((SpouseLink)spouseLink).Facts;
        }

        internal static void SetFactTag(object fact, object value)
        {
            ((Fact)fact).Tag = (string)value;
        }

        internal static bool IsNotMarried(object family)
        {
            return ((Tree.Family2)family).NotMarried;
        }

        internal static object GetFamilyStatus(object family)
        {
            return ((Tree.Family2)family).Status;
        }

        /// <summary>
        /// Returns the Child property of a Tree.ChildLink.
        /// </summary>
        internal static object GetChildLink(object childLink)
        {
            return ((Tree.ChildLink)childLink).Child;
        }

        /// <summary>
        /// Returns the result of ConvertPerson for the value.
        /// </summary>
        internal static object GetChildren(object value)
        {
            return ConvertPerson(value);
        }

        /// <summary>
        /// Returns the link's GetLabel result.
        /// </summary>
        internal static object GetSourceLinks(object link)
        {
            return ((Tree.Link2)link).GetLabel();
        }

        /// <summary>
        /// Returns the link's GetRole result.
        /// </summary>
        internal static object GetRepositoryLinks(object link)
        {
            return ((Tree.Link2)link).GetRole();
        }

        internal static object GetTaskId(object task)
        {
            return ((Tree.Task2)task).Id;
        }

        internal static void SetObjectId(object item, object value)
        {
            ((ObjectBase)item).Id = (string)value;
        }

        internal static object GetTaskTitle(object task)
        {
            return ((Tree.Task2)task).Title;
        }

        /// <summary>
        /// The model Task setters take their values from the matching Tree.Task2 getters. The
        /// description is read from Text but written to Description.
        /// </summary>
        internal static void SetTaskRecordTitle(object task, object value)
        {
            ((Task)task).Title = (string)value;
        }

        internal static object GetTaskLocation(object task)
        {
            return ((Tree.Task2)task).Location;
        }

        internal static void SetTaskLocation(object task, object value)
        {
            ((Task)task).Location = (string)value;
        }

        internal static object GetTaskDescription(object task)
        {
            return ((Tree.Task2)task).Text;
        }

        internal static void SetTaskDescription(object task, object value)
        {
            ((Task)task).Description = (string)value;
        }

        /// <summary>
        /// Returns the string part of a GedcomValue. GetDateValue returns its numeric part.
        /// </summary>
        internal static object GetDateOriginal(object gedcomValue)
        {
            return ((Tree.GedcomValue)gedcomValue).GetValue();
        }

        /// <summary>
        /// Status and priority are typed enums here, while the GEDCOM getters return the raw
        /// values.
        /// </summary>
        internal static void SetTaskStatus(object task, TaskStatus value)
        {
            ((Task)task).Status = value;
        }

        internal static void SetTaskPriority(object task, TaskPriority value)
        {
            ((Task)task).Priority = value;
        }

        internal static object CreateUnnamedPerson()
        {
            return Person.NewPersonWithNoName();
        }

        internal static object GetPersonFacts(object person)
        {
            return ((Person)person).Facts;
        }

        /// <summary>
        /// Clears a fact collection in place. Facts held elsewhere are not removed.
        /// </summary>
        internal static void ClearFacts(object facts)
        {
            ((ObservableCollectionBase<Fact>)facts).Clear();
        }

        /// <summary>
        /// Returns the Sex value produced by ConvertSex.
        /// </summary>
        internal static Sex GetSex(object value)
        {
            return ConvertSex(value);
        }

        internal static bool IsIndividualPrivate(object individual)
        {
            return ((Tree.Individual)individual).IsPrivate;
        }

        /// <summary>
        /// Boxes the Privacy from ConvertPrivacy, ready for SetPersonPrivacy or
        /// SetSpouseLinkPrivacy.
        /// </summary>
        internal static object ConvertPrivacy2(bool isPrivate)
        {
            return ConvertPrivacy(isPrivate);
        }

        internal static void SetPersonPrivacy(object person, object privacy)
        {
            ((Person)person).Privacy = (Privacy)privacy;
        }

        internal static object GetPersonNotes(object person)
        {
            return ((Person)person).Notes;
        }

        internal static object GetPersonCitations(object person)
        {
            return ((Person)person).Citations;
        }

        internal static object GetPersonLastSavedNotes(object person)
        {
            return ((Person)person).LastSavedNotes;
        }

        internal static object GetPersonStory(object person)
        {
            return ((Person)person).Story;
        }

        internal static object GetStoryImport(object story)
        {
            return ((Story)story).Import;
        }

        internal static object GetFlatNoteText(object note)
        {
            return ((FlatNote)note).Text;
        }

        internal static object GetFlatNoteFormat(object note)
        {
            return ((FlatNote)note).Format;
        }

        /// <summary>
        /// Checks membership before removing, so the result reports whether the note was present.
        /// Remove is called in either case.
        /// </summary>
        internal static bool RemoveNote(object notes, object note)
        {
            bool found = ((NoteCollection)notes).Notes.Contains((Note)note);
            ((NoteCollection)notes).Remove((Note)note);
            return found;
        }

        /// <summary>
        /// Returns the individual's GetRestriction result.
        /// </summary>
        internal static object GetIndividualXref(object individual)
        {
            return ((Tree.Individual)individual).GetRestriction();
        }

        /// <summary>
        /// Returns the record's GetFormat result.
        /// </summary>
        internal static object GetFileEntries(object record)
        {
            return ((Tree.MultimediaRecord)record).GetFormat();
        }

        internal static void SetPrimaryImageId(object person, object value)
        {
            ((Person)person).PrimaryImageId = (string)value;
        }

        /// <summary>
        /// Returns the link's GetFormat result.
        /// </summary>
        internal static object GetAssociations(object link)
        {
            return ((Tree.Link2)link).GetFormat();
        }

        /// <summary>
        /// Returns the link's GetLanguage result.
        /// </summary>
        internal static object GetNoteLinks(object link)
        {
            return ((Tree.Link2)link).GetLanguage();
        }

        /// <summary>
        /// Returns the link's GetTag result.
        /// </summary>
        internal static object GetEventLinks(object link)
        {
            return ((Tree.Link2)link).GetTag();
        }

        internal static void SetPersonHasFace(object person, bool value)
        {
            ((Person)person).HasFace = value;
        }

        /// <summary>
        /// The face box coordinates and size are plain integers, assigned without range checks.
        /// </summary>
        internal static void SetFaceBoxX(object faceBox, int value)
        {
            ((FaceBox)faceBox).X = value;
        }

        internal static void SetFaceBoxY(object faceBox, int value)
        {
            ((FaceBox)faceBox).Y = value;
        }

        internal static void SetFaceBoxHeight(object faceBox, int value)
        {
            ((FaceBox)faceBox).Height = value;
        }

        internal static void SetFaceBoxWidth(object faceBox, int value)
        {
            ((FaceBox)faceBox).Width = value;
        }

        internal static object GetPlaceId(object submitter)
        {
            return ((Tree.Submitter)submitter).Id;
        }

        internal static object GetPlaceName(object submitter)
        {
            return ((Tree.Submitter)submitter).Name;
        }

        internal static void SetAuthorName(object author, object value)
        {
            ((Author)author).Name = (string)value;
        }

        internal static object GetAuthorAddress(object author)
        {
            return ((Author)author).Address;
        }

        /// <summary>
        /// Reads back the value stored by SetCharacterSet.
        /// </summary>
        internal static object GetCharacterSet(object header)
        {
            return ((Tree.Header2)header).GetFileName();
        }

        internal static void SetAuthorIsPrimary(object author, bool value)
        {
            ((Author)author).IsPrimary = value;
        }

        internal static object GetSourceAbbreviation(object source)
        {
            return ((Tree.Source2)source).Abbreviation;
        }

        internal static void SetSourceRecordAbbreviation(object source, object value)
        {
            ((Source)source).Abbreviation = (string)value;
        }

        internal static object GetSourceTitle(object source)
        {
            return ((Tree.Source2)source).Title;
        }

        internal static void SetSourceRecordAuthor(object source, object value)
        {
            ((Source)source).Author = (string)value;
        }

        internal static object GetSourcePublisher(object source)
        {
            return ((Tree.Source2)source).Publisher;
        }

        internal static void SetSourceRecordPublisher(object source, object value)
        {
            ((Source)source).Publisher = (string)value;
        }

        internal static object GetSourceText(object source)
        {
            return ((Tree.Source2)source).Text;
        }

        /// <summary>
        /// The value must be a FlatNote, not a string.
        /// </summary>
        internal static void SetSourceActualText(object source, object value)
        {
            ((Source)source).ActualText = (FlatNote)value;
        }

        /// <summary>
        /// Reads the responsible agency from Tree.SourceData.
        /// </summary>
        internal static object GetResponsibleAgency(object sourceData)
        {
            return ((Tree.SourceData)sourceData).ResponsibleAgency;
        }

        internal static object GetRepositoryCitationId(object citation)
        {
            return ((Tree.RepositoryCitation)citation).RepositoryId;
        }

        /// <summary>
        /// The repository citation setters store the repository reference and call number as
        /// strings.
        /// </summary>
        internal static void SetCitationRepository(object citation, object value)
        {
            ((SourceRepositoryCitation)citation).Repository = (string)value;
        }

        internal static void SetCitationCallNumber(object citation, object value)
        {
            ((SourceRepositoryCitation)citation).CallNumber = (string)value;
        }

        internal static object GetSourceNotes(object source)
        {
            return ((Source)source).Notes;
        }

        internal static object GetSourceCitations(object source)
        {
            // Returns the source's change date.
            return ((Tree.Source2)source).GetChangeDate();
        }

        internal static object GetSourceLastSavedNotes(object source)
        {
            return ((Source)source).LastSavedNotes;
        }

        internal static object GetRepositoryId(object repository)
        {
            return ((Tree.Repository2)repository).Id;
        }

        internal static object GetRepositoryName(object repository)
        {
            return ((Tree.Repository2)repository).Name;
        }

        internal static void SetRepositoryTitle(object repository, object value)
        {
            ((Repository)repository).Title = (string)value;
        }

        internal static object GetRepositoryRecordAddress(object repository)
        {
            return ((Repository)repository).Address;
        }

        internal static object GetRepositoryRecordNotes(object repository)
        {
            return ((Repository)repository).Notes;
        }

        internal static object GetRepositoryLastSavedNotes(object repository)
        {
            return ((Repository)repository).LastSavedNotes;
        }

        /// <summary>
        /// Passes the html object to HtmlToText.ToPlainText and returns its result.
        /// </summary>
        internal static object GetEncodedText(object html)
        {
            return HtmlToText.ToPlainText(html);
        }

        /// <summary>
        /// Sets LastSaved on any ObjectBase-derived model object.
        /// </summary>
        internal static void SetLastSaved(object item, DateTime value)
        {
            ((ObjectBase)item).LastSaved = value;
        }

        internal static void SetPlaceDescription(object place, object value)
        {
            ((Place)place).Description = (string)value;
        }

        /// <summary>
        /// Reads back the ticks stored by SetDateTicks.
        /// </summary>
        internal static long GetDateTicks(object date)
        {
            return ((Tree.Date)date).GetTicks();
        }

        internal static object GetDateText(object date)
        {
            return ((Tree.Date)date).GetValue();
        }

        internal static long GetDateValue(object gedcomValue)
        {
            return ((Tree.GedcomValue)gedcomValue).GetNumericValue();
        }

        /// <summary>
        /// Each Clear method below needs the exact generic Dictionary type named in its cast. A
        /// dictionary with other type arguments throws, even when it is empty.
        /// </summary>
        internal static void ClearXrefIndex(object index)
        {
            ((Dictionary<string, string>)index).Clear();
        }

        internal static void ClearStringListIndex(object index)
        {
            ((Dictionary<string, List<string>>)index).Clear();
        }

        internal static void ClearIndividualIndex(object index)
        {
            ((Dictionary<string, Tree.Individual>)index).Clear();
        }

        internal static void ClearSourceIndex(object index)
        {
            ((Dictionary<string, Tree.Source2>)index).Clear();
        }

        internal static void ClearFileIndex(object index)
        {
            ((Dictionary<string, Tree.MultimediaRecord>)index).Clear();
        }

        internal static void ClearRepositoryIndex(object index)
        {
            ((Dictionary<string, Tree.Repository2>)index).Clear();
        }

        internal static void ClearFamilyIndex(object index)
        {
            ((Dictionary<string, Tree.Family2>)index).Clear();
        }

        internal static void ClearNoteIndex(object index)
        {
            ((Dictionary<string, Tree.Annotation>)index).Clear();
        }

        internal static void ClearTaskIndex(object index)
        {
            ((Dictionary<string, Tree.Task2>)index).Clear();
        }

        /// <summary>
        /// Calls Bootstrapper.ResetCounters.
        /// </summary>
        internal static void ResetCounters()
        {
            Bootstrapper.ResetCounters();
        }

        internal static void SetGedcomVersion(object header, object value)
        {
            ((Tree.Header2)header).GedcomVersion = (string)value;
        }

        internal static object GetHeaderSource(object header)
        {
            return ((Tree.Header2)header).Source;
        }

        /// <summary>
        /// The Tree.HeaderSource setters store strings on the header source. The language value is
        /// stored through SetCorporation.
        /// </summary>
        internal static void SetSubmitterSource(object headerSource, object value)
        {
            ((Tree.HeaderSource)headerSource).Source = (string)value;
        }

        /// <summary>
        /// Calls ApplyCopyrightNotice.
        /// </summary>
        internal static void ResetHeader()
        {
            ApplyCopyrightNotice();
        }

        internal static void SetSubmitterName(object headerSource, object value)
        {
            ((Tree.HeaderSource)headerSource).Name = (string)value;
        }

        internal static void SetSubmitterVersion(object headerSource, object value)
        {
            ((Tree.HeaderSource)headerSource).Version = (string)value;
        }

        internal static void SetSubmitterLanguage(object headerSource, object value)
        {
            ((Tree.HeaderSource)headerSource).SetCorporation((string)value);
        }

        internal static object GetSubmitterAddress(object headerSource)
        {
            return ((Tree.HeaderSource)headerSource).Address;
        }

        internal static void SetSubmitterData(object headerSource, object value)
        {
            ((Tree.HeaderSource)headerSource).Data = (string)value;
        }

        internal static object GetSubmitterDate(object headerSource)
        {
            return ((Tree.HeaderSource)headerSource).Date;
        }

        internal static void SetSubmitterCopyright(object headerSource, object value)
        {
            ((Tree.HeaderSource)headerSource).Copyright = (string)value;
        }

        /// <summary>
        /// Stores the value on a Tree.Alias through SetName.
        /// </summary>
        internal static void SetLinkedReference(object alias, object value)
        {
            ((Tree.Alias)alias).SetName((string)value);
        }

        /// <summary>
        /// Stores the value on a Tree.Attribute2 through SetValue.
        /// </summary>
        internal static void SetLinkedText(object attribute, object value)
        {
            ((Tree.Attribute2)attribute).SetValue((string)value);
        }

        internal static void SetPersonNames(object name, object value)
        {
            ((Tree.Name)name).Names = (string)value;
        }

        internal static void SetPersonSurname(object name, object value)
        {
            ((Tree.Name)name).Surname = (string)value;
        }

        /// <summary>
        /// The type value must be a Tree.GedcomValue, not a string. It becomes the Type that
        /// AddPersonNames passes to TryParseEnumValue.
        /// </summary>
        internal static void SetNameType(object name, object value)
        {
            ((Tree.Name)name).Type = (Tree.GedcomValue)value;
        }

        /// <summary>
        /// Sets the flag on a Tree.Name through SetIsPreferred.
        /// </summary>
        internal static void SetNameIsPrimary(object name, bool value)
        {
            ((Tree.Name)name).SetIsPreferred(value);
        }
    }
}
