/*
 * Apart from LoadTableRows, every method in this part of RecordTypes is a one-statement
 * pass-through, so callers can reach private import routines, settings, streams, strings and model
 * properties through internal static calls. LoadTableRows is the only place that touches the
 * database directly: it checks that a table name appears in the given LineHolder, fills a DataSet
 * from the held OLE DB connection, and maps the rows into a list of T. The forwarders hold no
 * state of their own, so each one's result and side effects are exactly those of the member it
 * wraps. Many accessor names differ from the fields they read, so check the returned member before
 * relying on a name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Values;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using DataMapping;
using Localization2;
using Localization3;
using RelationshipTagging;
using StringExtensions;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace Genealogy10
{
    internal partial class RecordTypes
    {
        /// <summary>
        /// Returns the rows of one named table as a list of T. It returns an empty list in three
        /// cases: lines.Lines is null, it does not contain tableName, or filling fails. For
        /// example, with Lines holding only "Individuals", asking for "Notes" runs no query and
        /// returns an empty list. Both ref parameters are only read here and are never reassigned.
        /// </summary>
        private static List<T> LoadTableRows<T>(string tableName, ref ConnectionHolder holder, ref LineHolder lines) where T : class, new()
        {
            // A fresh DataSet is created on each call, so tables filled by earlier calls never
            // show up in this mapping.
            DataSet dataSet = new DataSet();
            // The null-conditional with "?? false" treats a null Lines collection as "table not
            // listed", so no query is built and the method falls through to the empty result.
            if (lines.Lines?.Contains(tableName) ?? false)
            {
                // The resource string is formatted with the table name under the invariant
                // culture, and the result becomes the adapter's select command text on
                // holder.Connection. The using block disposes the adapter before the rows are
                // mapped, and the DataSet keeps the filled data after that.
                using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(string.Format(CultureInfo.InvariantCulture, StringTable.GetString(134956), tableName), holder.Connection))
                {
                    try
                    {
                        // Fill names the resulting DataTable tableName, which is the same key the
                        // mapping step looks up. Passing a different name here would make
                        // dataSet.Tables[tableName] return null.
                        oleDbDataAdapter.Fill(dataSet, tableName);
                    }
                    catch
                    {
                        // Every exception type from Fill is caught and turned into an empty list,
                        // so a caller sees the same result for an unreadable table as for a table
                        // with no rows.
                        return new List<T>();
                    }
                }
                // The mapping mode is the enum's default value. ToList materializes the mapped
                // sequence into a concrete List<T> before returning.
                return EntityMapper<T>.Map(dataSet.Tables[tableName], default(hi.MappingMode)).ToList<T>();
            }
            return new List<T>();
        }

        /// <summary>
        /// Path.GetDirectoryName drops the last path segment, so "C:\data\family.db" gives
        /// "C:\data". It returns null for a null path or a root such as "C:\".
        /// </summary>
        internal static string GetDirectoryPath(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// This Run forwarder and the ones like it pass their argument through unchanged, typed as
        /// object, to a private routine of the same base name. That gives other code an internal
        /// entry point without widening the routine's own access.
        /// </summary>
        internal static void RunLoadHeaderFile(object filename)
        {
            LoadHeaderFile(filename);
        }

        /// <summary>
        /// True only when the current process runs with 64-bit pointers. It reflects the process,
        /// not the operating system, so a 32-bit process on a 64-bit OS returns false.
        /// </summary>
        internal static bool IsProcess64Bit()
        {
            return Environment.Is64BitProcess;
        }

        /// <summary>
        /// Returns the shared Settings.Default instance. Any change made through
        /// SetLegacyJetDriverFlag on this object is seen by every later reader of Settings.Default
        /// in the process.
        /// </summary>
        internal static Settings GetSettingsObject()
        {
            return Settings.Default;
        }

        internal static bool GetLegacyJetDriverFlag(Settings st)
        {
            return st.Legacy_UseMicrosoftJetOLEDBDriver;
        }

        internal static void RunLoadReferenceTables(object source)
        {
            LoadReferenceTables(source);
        }

        internal static void RunLoadTables(object source)
        {
            LoadTables(source);
        }

        /// <summary>
        /// Returns TryOpenConnection's result unchanged. The result depends entirely on that
        /// routine, for the source object passed in.
        /// </summary>
        internal static bool RunTryOpenConnection(object source)
        {
            return TryOpenConnection(source);
        }

        internal static void RunApplyNameFlags()
        {
            ApplyNameFlags();
        }

        internal static void RunInitialize()
        {
            Initialize();
        }

        /// <summary>
        /// Writes the flag on whichever Settings object is passed. Only the object returned by
        /// GetSettingsObject affects the shared default settings.
        /// </summary>
        internal static void SetLegacyJetDriverFlag(Settings st, bool value)
        {
            st.Legacy_UseMicrosoftJetOLEDBDriver = value;
        }

        /// <summary>
        /// This Clear helper and the ones after it each empty the given dictionary in place, so
        /// every holder of the same reference sees a Count of zero. Dictionary.Clear keeps the
        /// allocated capacity, so refilling to a similar size does not reallocate.
        /// </summary>
        internal static void ClearStringMap(Dictionary<int, string> dic)
        {
            dic.Clear();
        }

        internal static void ClearPairStringMap(Dictionary<Tuple<int, int>, string> dic)
        {
            dic.Clear();
        }

        internal static void ClearAddressMap(Dictionary<int, AddressRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearImagePathMap(Dictionary<int, ImagePathRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearPictureRelationMap(Dictionary<int, PictureRelationRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearPersonCategoryMap(Dictionary<int, PersonCategoryRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearEventRecordMap(Dictionary<int, EventEntry> dic)
        {
            dic.Clear();
        }

        internal static void ClearChildRecordMap(Dictionary<int, ChildRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearCodeRecordMap(Dictionary<int, CodeRecord> dic)
        {
            dic.Clear();
        }

        /// <summary>
        /// Despite the name, the dictionary cleared here holds EffectRecord values keyed by int.
        /// </summary>
        internal static void ClearLinkRecordMap(Dictionary<int, EffectRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearFamilySearchLinkMap(Dictionary<int, FamilySearchLink> dic)
        {
            dic.Clear();
        }

        internal static void ClearPersonMap(Dictionary<int, PersonRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearFactMap(Dictionary<int, EventRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearSurnameMap(Dictionary<int, SurnameRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearNameMap(Dictionary<int, NameRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearGivenNameMap(Dictionary<int, GivenNameRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearRoleMap(Dictionary<int, RoleRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearSourceMap(Dictionary<int, SourceRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearCategoryMap(Dictionary<int, CategoryRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearTaskMap(Dictionary<int, ToDoRecord> dic)
        {
            dic.Clear();
        }

        internal static void ClearLocationMap(Dictionary<int, LocalityRecord> dic)
        {
            dic.Clear();
        }

        /// <summary>
        /// The dictionary cleared here holds Address3 values.
        /// </summary>
        internal static void ClearTemplateMap(Dictionary<int, Address3> dic)
        {
            dic.Clear();
        }

        /// <summary>
        /// The dictionary cleared here holds Contact values.
        /// </summary>
        internal static void ClearRepoMap(Dictionary<int, Contact> dic)
        {
            dic.Clear();
        }

        internal static void ClearAreaMap(Dictionary<int, AreaRecord> dic)
        {
            dic.Clear();
        }

        /// <summary>
        /// True while the static Instance field is still unset. Use it to decide whether
        /// GetInstance would return null.
        /// </summary>
        internal static bool IsInstanceMissing()
        {
            return Instance == null;
        }

        /// <summary>
        /// The cast returns null when Instance is null. It throws InvalidCastException when
        /// Instance holds an object that is not a RecordTypes.
        /// </summary>
        internal static RecordTypes GetInstance()
        {
            return (RecordTypes)Instance;
        }

        /// <summary>
        /// Returns the stream's new absolute position. For example, seeking 16 from Begin returns
        /// 16, and seeking -4 from End on a 100-byte stream returns 96. Streams that cannot seek
        /// throw NotSupportedException.
        /// </summary>
        internal static long SeekStream(Stream str, long pos, SeekOrigin origin)
        {
            return str.Seek(pos, origin);
        }

        /// <summary>
        /// BinaryReader.ReadBytes returns a shorter array near the end of the stream. Asking for 10
        /// bytes with 4 left yields a 4-byte array, and at the end it yields an empty array. A
        /// negative count throws.
        /// </summary>
        internal static byte[] ReadBytesFrom(BinaryReader br, int count)
        {
            return br.ReadBytes(count);
        }

        internal static void DisposeObject(IDisposable disposable)
        {
            disposable.Dispose();
        }

        /// <summary>
        /// Looks up a localized string by its numeric resource id. LoadTableRows uses the same
        /// table for its select-command format.
        /// </summary>
        internal static string GetResourceString(int resourceId)
        {
            return StringTable.GetString(resourceId);
        }

        internal static CultureInfo GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Opens the connection. LoadTableRows and GetOleDbSchema need it open before they run
        /// their queries.
        /// </summary>
        internal static void OpenConnection(DbConnection conn)
        {
            conn.Open();
        }

        /// <summary>
        /// DbConnection.Close may be called on a connection that is already closed without
        /// throwing.
        /// </summary>
        internal static void CloseConnection(DbConnection conn)
        {
            conn.Close();
        }

        /// <summary>
        /// Formats with exactly one argument, so a format such as "Table {0}" with "Notes" gives
        /// "Table Notes". A placeholder {1} throws FormatException.
        /// </summary>
        internal static string FormatWithProvider(IFormatProvider provider, string format, object arg)
        {
            return string.Format(provider, format, arg);
        }

        /// <summary>
        /// Each entry in restrictions filters the matching restriction column of the chosen schema
        /// rowset, and a null entry leaves that column unfiltered. The connection must already be
        /// open.
        /// </summary>
        internal static DataTable GetOleDbSchema(OleDbConnection connection, Guid guid, object[] restrictions)
        {
            return connection.GetOleDbSchemaTable(guid, restrictions);
        }

        /// <summary>
        /// Throws IndexOutOfRangeException when i is negative or not less than the string's length.
        /// </summary>
        internal static char GetCharAt(string str, int i)
        {
            return str[i];
        }

        /// <summary>
        /// This import forwarder and the three after it take no arguments and run their private
        /// routines, which work on whatever class-level state those routines use.
        /// </summary>
        internal static void RunImportAuthors()
        {
            ImportAuthors();
        }

        internal static void RunImportMediaFiles()
        {
            ImportMediaFiles();
        }

        internal static void RunImportFamilies()
        {
            ImportFamilies();
        }

        internal static void RunImportTasks()
        {
            ImportTasks();
        }

        /// <summary>
        /// These author and address setters write straight through to the model objects, with no
        /// trimming or validation.
        /// </summary>
        internal static void SetAuthorIsPrimary(Author auth, bool value)
        {
            auth.IsPrimary = value;
        }

        internal static void SetAuthorName(Author auth, string name)
        {
            auth.Name = name;
        }

        internal static void SetAddressPhone(Address add, string property)
        {
            add.Phone = property;
        }

        internal static Address GetAuthorAddress(Author auth)
        {
            return auth.Address;
        }

        internal static void SetAddressEmail(Address add, string property)
        {
            add.Email = property;
        }

        internal static void SetAddressWebsite(Address add, string property)
        {
            add.Website = property;
        }

        /// <summary>
        /// Forwards to AddNotes with the target as an untyped object, so the target's type is
        /// checked only inside AddNotes.
        /// </summary>
        internal static void SaveText(object target, TextValue text)
        {
            AddNotes(target, text);
        }

        internal static object GetAuthorCollection(DataCollection dc)
        {
            return dc.AuthorCollection;
        }

        internal static FamilyProperties GetFamilyProperties(DataCollection dc)
        {
            return dc.FamilyProperties;
        }

        /// <summary>
        /// Removes leading and trailing white space, so "  Smith " becomes "Smith". A null string
        /// throws NullReferenceException.
        /// </summary>
        internal static string TrimText(string property)
        {
            return property.Trim();
        }

        internal static void SetFamilyTitle(FamilyProperties fp, string property)
        {
            fp.Title = property;
        }

        internal static TextValue GetTaskNotesText(ToDoRecord tr)
        {
            return tr.ToDoName;
        }

        /// <summary>
        /// Takes a text value, not an id, and returns ApplyTextReplacements' result for it.
        /// </summary>
        internal static object LoadTaskById(object text)
        {
            return ApplyTextReplacements(text);
        }

        internal static void SetTaskTitle(Task task, string title)
        {
            task.Title = title;
        }

        internal static void SetTaskReviewDate(Task task, CustomDate cd)
        {
            task.ReviewDate = cd;
        }

        /// <summary>
        /// Returns the ClosedDate field boxed as object. A caller that needs a CustomDate must
        /// convert it before calling SetTaskClosedDate.
        /// </summary>
        internal static object GetTaskClosedDate(ToDoRecord tr)
        {
            return tr.ClosedDate;
        }

        internal static void SetTaskClosedDate(Task task, CustomDate cd)
        {
            task.ClosedDate = cd;
        }

        internal static TextValue GetTaskDescription(ToDoRecord tr)
        {
            return tr.Description;
        }

        /// <summary>
        /// Returns the record's TaskLinkId field.
        /// </summary>
        internal static int GetTaskSortIndex(ToDoRecord tr)
        {
            return tr.TaskLinkId;
        }

        /// <summary>
        /// Returns BuildPlace's result for the id as object, so callers cast it before using Place
        /// members.
        /// </summary>
        internal static object RunBuildPlace(int id)
        {
            return BuildPlace(id);
        }

        internal static string GetPlaceDescription(Place place)
        {
            return place.Description;
        }

        /// <summary>
        /// Returns the task record's FilingRef field.
        /// </summary>
        internal static TextValue GetTaskNoteText(ToDoRecord tr)
        {
            return tr.FilingRef;
        }

        /// <summary>
        /// True for null, for "" and for white-space-only text such as " \t". Compare
        /// IsNullOrEmptyString, which returns false for " ".
        /// </summary>
        internal static bool IsBlankString(string property)
        {
            return string.IsNullOrWhiteSpace(property);
        }

        internal static void SetUniqueIdValue(CustomUniqueId cui, string prop)
        {
            cui.Id = prop;
        }

        internal static void SetUniqueIdType(CustomUniqueId cui, string prop)
        {
            cui.Type = prop;
        }

        internal static byte GetTaskFlagByte(ToDoRecord tr)
        {
            return tr.ToDoType;
        }

        internal static void SetTaskType(Task task, string prop)
        {
            task.Type = prop;
        }

        internal static byte GetTaskStatus(ToDoRecord tr)
        {
            return tr.Status;
        }

        /// <summary>
        /// Task status and priority are stored on the record as bytes but set on the model as
        /// enums, so the byte-to-enum conversion happens in the caller.
        /// </summary>
        internal static void SetTaskStatus(Task task, TaskStatus item)
        {
            task.Status = item;
        }

        internal static byte GetTaskPriority(ToDoRecord tr)
        {
            return tr.Priority;
        }

        internal static void SetTaskPriority(Task task, TaskPriority tp)
        {
            task.Priority = tp;
        }

        /// <summary>
        /// Returns the record's TaskCategoryId field.
        /// </summary>
        internal static int GetTaskOrder(ToDoRecord tr)
        {
            return tr.TaskCategoryId;
        }

        internal static TextValue GetCategoryText(CategoryRecord cr)
        {
            return cr.Category;
        }

        internal static void SetTaskCategory(Task task, string prop)
        {
            task.Category = prop;
        }

        internal static TextValue GetTaskLocationText(LocalityRecord br)
        {
            return br.Locality;
        }

        internal static void SetTaskLocation(Task task, string location)
        {
            task.Location = location;
        }

        /// <summary>
        /// Returns the record's ArchiveRefId field.
        /// </summary>
        internal static int GetTaskRepoIndex(ToDoRecord tr)
        {
            return tr.ArchiveRefId;
        }

        internal static void SetTaskRepositoryId(Task task, string id)
        {
            task.RepositoryId = id;
        }

        /// <summary>
        /// Returns the address record's Notes2 field.
        /// </summary>
        internal static TextValue GetAddressLine3Text(AddressRecord ar)
        {
            return ar.Notes2;
        }

        internal static object GetObjectId(ObjectBase ob)
        {
            return ob.Id;
        }

        /// <summary>
        /// The source accessors below are numbered by position. Each comment names the field it
        /// actually returns.
        /// </summary>
        internal static int GetSourceIndex(SourceRecord sr)
        {
            return sr.SourceId;
        }

        /// <summary>
        /// Returns SrcAuthor.
        /// </summary>
        internal static TextValue GetSourceFirstText(SourceRecord sr)
        {
            return sr.SrcAuthor;
        }

        /// <summary>
        /// Returns SrcName.
        /// </summary>
        internal static TextValue GetSourceSecondText(SourceRecord sr)
        {
            return sr.SrcName;
        }

        /// <summary>
        /// Returns SrcPublisher.
        /// </summary>
        internal static TextValue GetSourceThirdText(SourceRecord sr)
        {
            return sr.SrcPublisher;
        }

        internal static void SetSourcePublisher(Source source, string prop)
        {
            source.Publisher = prop;
        }

        /// <summary>
        /// Returns SrcText.
        /// </summary>
        internal static TextValue GetSourceFourthText(SourceRecord sr)
        {
            return sr.SrcText;
        }

        /// <summary>
        /// Takes a text value, not an id, and returns ToFlatNote's result for it. That result can
        /// be cast and passed to SetSourceText.
        /// </summary>
        internal static object LoadSourceById(object text)
        {
            return ToFlatNote(text);
        }

        internal static void SetSourceText(Source source, FlatNote fn)
        {
            source.ActualText = fn;
        }

        /// <summary>
        /// Returns FilingRef.
        /// </summary>
        internal static TextValue GetSourceFifthText(SourceRecord sr)
        {
            return sr.FilingRef;
        }

        /// <summary>
        /// Returns SrcNote.
        /// </summary>
        internal static TextValue GetSourceSixthText(SourceRecord sr)
        {
            return sr.SrcNote;
        }

        /// <summary>
        /// Returns Contents.
        /// </summary>
        internal static TextValue GetSourceSeventhText(SourceRecord sr)
        {
            return sr.Contents;
        }

        /// <summary>
        /// Forwards to StringHelpers.ReplaceWith with the caller's comparison mode, unlike
        /// string.Replace's default ordinal matching.
        /// </summary>
        internal static string ReplaceWith(string text, string oldValue, string newValue, StringComparison comparison)
        {
            return StringHelpers.ReplaceWith(text, oldValue, newValue, comparison);
        }

        /// <summary>
        /// Returns the source record's ArchiveId field.
        /// </summary>
        internal static int GetSourceCount(SourceRecord sr)
        {
            return sr.ArchiveId;
        }

        /// <summary>
        /// Returns SrcCallNumber.
        /// </summary>
        internal static TextValue GetSourceEighthText(SourceRecord sr)
        {
            return sr.SrcCallNumber;
        }

        internal static void SetCitationCallNumber(SourceRepositoryCitation citation, string prop)
        {
            citation.CallNumber = prop;
        }

        /// <summary>
        /// Returns the person record's IndividualRef field.
        /// </summary>
        internal static int GetPersonRank(PersonRecord prr)
        {
            return prr.IndividualRef;
        }

        /// <summary>
        /// Returns the IntelliShareCode field.
        /// </summary>
        internal static object GetPersonRecord(PersonRecord prr)
        {
            return prr.IntelliShareCode;
        }

        /// <summary>
        /// Loads nothing. It only converts the Guid to GuidEncoder's compact string form and
        /// returns that text.
        /// </summary>
        internal static string LoadPersonByGuid(Guid guid)
        {
            return AppEnvironment.GuidEncoder.GuidToCompactString(guid);
        }

        /// <summary>
        /// Uses Person.NewPersonWithNoName. CreatePersonWithBlankName further down uses
        /// NewPersonWithEmptyName instead.
        /// </summary>
        internal static Person CreateEmptyPerson()
        {
            return Person.NewPersonWithNoName();
        }

        /// <summary>
        /// Returns the raw sex byte. Mapping it to the Sex value set by SetBiologySex happens in
        /// the caller.
        /// </summary>
        internal static byte GetPersonSex(PersonRecord prr)
        {
            return prr.Sex;
        }

        internal static Biology GetPersonBiology(Person person)
        {
            return person.Biology;
        }

        internal static void SetBiologySex(Biology biology, Sex sex)
        {
            biology.Sex = sex;
        }

        /// <summary>
        /// Returns the record's Living field.
        /// </summary>
        internal static bool GetPersonFlagZ(PersonRecord prr)
        {
            return prr.Living;
        }

        internal static void SetPersonIsLiving(Person person, bool living)
        {
            person.IsLiving = living;
        }

        /// <summary>
        /// Returns UserReference.
        /// </summary>
        internal static TextValue GetPersonTextC(PersonRecord prr)
        {
            return prr.UserReference;
        }

        /// <summary>
        /// Returns AncestralReference.
        /// </summary>
        internal static TextValue GetPersonTextD(PersonRecord prr)
        {
            return prr.AncestralReference;
        }

        internal static void SetUniqueIdKind(CustomUniqueId cui, IdKind kind)
        {
            cui.Kind = kind;
        }

        /// <summary>
        /// Returns the link's FSID field as object.
        /// </summary>
        internal static object GetTagValue(FamilySearchLink link)
        {
            return link.FSID;
        }

        /// <summary>
        /// The record stores privacy as a byte while Privacy.IsPrivate is a bool, so the caller
        /// decides which byte values count as private.
        /// </summary>
        internal static byte GetPersonPrivate(PersonRecord prr)
        {
            return prr.Private;
        }

        internal static void SetPrivacyIsPrivate(Privacy privacy, bool listed)
        {
            privacy.IsPrivate = listed;
        }

        /// <summary>
        /// Forwards the person object and the level to ImportNames unchanged.
        /// </summary>
        internal static void RunImportNames(object person, int level)
        {
            ImportNames(person, level);
        }

        /// <summary>
        /// Returns NameNote.
        /// </summary>
        internal static TextValue GetPersonTextI(PersonRecord prr)
        {
            return prr.NameNote;
        }

        internal static void SetNameFlag(Name name, bool prop)
        {
            name.IsPrivate = prop;
        }

        internal static void SetNameIsPrimary(Name name, bool prop)
        {
            name.IsPrimary = prop;
        }

        internal static void SetNamePrefix(Name name, string prop)
        {
            name.Prefix = prop;
        }

        /// <summary>
        /// Returns the person record's GivenName field.
        /// </summary>
        internal static TextValue GetPersonPrefixText(PersonRecord prr)
        {
            return prr.GivenName;
        }

        /// <summary>
        /// Returns the Surname field.
        /// </summary>
        internal static TextValue GetPersonSurnameText(PersonRecord prr)
        {
            return prr.Surname;
        }

        internal static void SetNameSuffix(Name name, string prop)
        {
            name.Suffix = prop;
        }

        internal static void AddNameToCollection(NameCollection nc, Name name)
        {
            nc.Add(name);
        }

        /// <summary>
        /// Returns the name record's IDNR field, not a count.
        /// </summary>
        internal static int GetNamePartCount(NameRecord nr)
        {
            return nr.IDNR;
        }

        /// <summary>
        /// Returns the IDGR field.
        /// </summary>
        internal static int GetNamePartIndex(NameRecord nr)
        {
            return nr.IDGR;
        }

        /// <summary>
        /// Returns the name record's Order field.
        /// </summary>
        internal static short GetNamePartShort(NameRecord nr)
        {
            return nr.Order;
        }

        internal static void SetNameNames(Name name, string prop)
        {
            name.Names = prop;
        }

        internal static void SetNameSurname(Name name, string prop)
        {
            name.Surname = prop;
        }

        internal static TextValue GetNameSuffixText(NameRecord nr)
        {
            return nr.Suffix;
        }

        internal static object GetNameCitations(Name name)
        {
            return name.Citations;
        }

        /// <summary>
        /// Returns the IDNX field.
        /// </summary>
        internal static int GetNamePartRank(NameRecord nr)
        {
            return nr.IDNX;
        }

        internal static object GetPersonNames(Person person)
        {
            return person.Names;
        }

        /// <summary>
        /// Returns the person record's UpdatedTimestamp as object.
        /// </summary>
        internal static object GetPersonCollection(PersonRecord prr)
        {
            return prr.UpdatedTimestamp;
        }

        /// <summary>
        /// Takes four parameters but formats only two values: "{0} of {1}" with 3 and 10 gives "3
        /// of 10".
        /// </summary>
        internal static string FormatWithFourArguments(IFormatProvider provider, string message, object format, object format2)
        {
            return string.Format(provider, message, format, format2);
        }

        /// <summary>
        /// Culture-independent, read-only date formatting data, so parsing or formatting with it
        /// gives the same text on every machine locale.
        /// </summary>
        internal static DateTimeFormatInfo GetInvariantDateInfo()
        {
            return DateTimeFormatInfo.InvariantInfo;
        }

        /// <summary>
        /// Sets LastSaved on any ObjectBase.
        /// </summary>
        internal static void SetLastSaved(ObjectBase ob, DateTime date)
        {
            ob.LastSaved = date;
        }

        /// <summary>
        /// Returns the record's ID field.
        /// </summary>
        internal static int GetPersonId(PersonRecord prr)
        {
            return prr.ID;
        }

        internal static byte GetFactKind(EventRecord fr)
        {
            return fr.Kind;
        }

        internal static void SetFactIsPrimary(Fact fact, bool prop)
        {
            fact.IsPrimary = prop;
        }

        /// <summary>
        /// Returns the fact record's Value field.
        /// </summary>
        internal static TextValue GetFactValueText(EventRecord fr)
        {
            return fr.Value;
        }

        internal static void SetFactDetails(Fact fact, string prop)
        {
            fact.Details = prop;
        }

        internal static object GetPersonFacts(Person person)
        {
            return person.Facts;
        }

        /// <summary>
        /// Returns Medical.
        /// </summary>
        internal static TextValue GetPersonMedicalText(PersonRecord prr)
        {
            return prr.Medical;
        }

        internal static void SetFactTag(Fact fact, string prop)
        {
            fact.Tag = prop;
        }

        /// <summary>
        /// Despite the Count names, this getter and those that follow return id fields. This one
        /// returns ChristeningPlaceId.
        /// </summary>
        internal static int GetPersonCountA(PersonRecord prr)
        {
            return prr.ChristeningPlaceId;
        }

        /// <summary>
        /// Returns BurialPlaceId.
        /// </summary>
        internal static int GetPersonCountB(PersonRecord prr)
        {
            return prr.BurialPlaceId;
        }

        /// <summary>
        /// Returns BaptismTranscriptId.
        /// </summary>
        internal static int GetPersonCountC(PersonRecord prr)
        {
            return prr.BaptismTranscriptId;
        }

        /// <summary>
        /// Returns GetDescription's result for the id.
        /// </summary>
        internal static object LoadPersonById(int id)
        {
            return GetDescription(id);
        }

        /// <summary>
        /// Returns ConfirmationTranscriptId.
        /// </summary>
        internal static int GetPersonCountD(PersonRecord prr)
        {
            return prr.ConfirmationTranscriptId;
        }

        /// <summary>
        /// Returns InitiatoryTempleId.
        /// </summary>
        internal static int GetPersonCountE(PersonRecord prr)
        {
            return prr.InitiatoryTempleId;
        }

        /// <summary>
        /// Returns the DeathCause field.
        /// </summary>
        internal static object GetPersonFlagObject(PersonRecord prr)
        {
            return prr.DeathCause;
        }

        internal static object GetPersonBirth(Person person)
        {
            return person.Birth;
        }

        internal static void SetFactPlace(Fact fact, Place place)
        {
            fact.PlaceDetails = place;
        }

        /// <summary>
        /// Returns BirthAddressId.
        /// </summary>
        internal static int GetPersonCountF(PersonRecord prr)
        {
            return prr.BirthAddressId;
        }

        /// <summary>
        /// Returns LoadAddress's result for the id as object. Cast it to Address before calling
        /// SetFactAddress.
        /// </summary>
        internal static object LoadFactById(int id)
        {
            return LoadAddress(id);
        }

        internal static void SetFactAddress(Fact fact, Address ad)
        {
            fact.Address = ad;
        }

        internal static object GetFactCitations(Fact fact)
        {
            return fact.Citations;
        }

        /// <summary>
        /// Returns BirthNote.
        /// </summary>
        internal static TextValue GetPersonTextJ(PersonRecord prr)
        {
            return prr.BirthNote;
        }

        /// <summary>
        /// Forwards the target and three integers to AddAssociations in the same order.
        /// </summary>
        internal static void SaveThreeInts(object target, int first, int second, int third)
        {
            AddAssociations(target, first, second, third);
        }

        internal static object GetPersonDeath(Person person)
        {
            return person.Death;
        }

        /// <summary>
        /// Returns DeathDate.
        /// </summary>
        internal static object GetPersonDeathDate(PersonRecord prr)
        {
            return prr.DeathDate;
        }

        /// <summary>
        /// Returns DeathAddressId.
        /// </summary>
        internal static int GetPersonCountG(PersonRecord prr)
        {
            return prr.DeathAddressId;
        }

        internal static void SetFactCause(Fact fact, string prop)
        {
            fact.Cause = prop;
        }

        internal static Place GetFactPlace(Fact fact)
        {
            return fact.PlaceDetails;
        }

        /// <summary>
        /// Returns the ChristeningDate field.
        /// </summary>
        internal static object GetPersonPlaces(PersonRecord prr)
        {
            return prr.ChristeningDate;
        }

        /// <summary>
        /// Returns ChristeningAddressId.
        /// </summary>
        internal static int GetPersonCountH(PersonRecord prr)
        {
            return prr.ChristeningAddressId;
        }

        /// <summary>
        /// Returns ChristeningNote.
        /// </summary>
        internal static TextValue GetPersonTextK(PersonRecord prr)
        {
            return prr.ChristeningNote;
        }

        /// <summary>
        /// Returns BurialDate.
        /// </summary>
        internal static object GetPersonCwpo(PersonRecord prr)
        {
            return prr.BurialDate;
        }

        internal static void SetFactDate(Fact fact, CustomDate cd)
        {
            fact.FactDate = cd;
        }

        /// <summary>
        /// Returns BurialNote.
        /// </summary>
        internal static TextValue GetPersonTextL(PersonRecord prr)
        {
            return prr.BurialNote;
        }

        /// <summary>
        /// Returns EndowDate.
        /// </summary>
        internal static object GetPersonCwqo(PersonRecord prr)
        {
            return prr.EndowDate;
        }

        /// <summary>
        /// Returns EndowmentStatus.
        /// </summary>
        internal static byte GetPersonByteB(PersonRecord prr)
        {
            return prr.EndowmentStatus;
        }

        /// <summary>
        /// Returns TextMap.Translate's result for the value.
        /// </summary>
        internal static object SerializeObject(object value)
        {
            return TextMap.Translate(value);
        }

        internal static void SetFactTemple(Fact fact, string prop)
        {
            fact.Temple = prop;
        }

        /// <summary>
        /// Returns BaptismDate.
        /// </summary>
        internal static object GetPersonCwqa(PersonRecord prr)
        {
            return prr.BaptismDate;
        }

        internal static void SetFactAffiliation(Fact fact, string prop)
        {
            fact.ReligiousAffiliation = prop;
        }

        /// <summary>
        /// Returns LdsBaptismStatus.
        /// </summary>
        internal static byte GetPersonByteC(PersonRecord prr)
        {
            return prr.LdsBaptismStatus;
        }

        /// <summary>
        /// Returns BaptismKind.
        /// </summary>
        internal static byte GetPersonByteD(PersonRecord prr)
        {
            return prr.BaptismKind;
        }

        /// <summary>
        /// Returns BaptismNote.
        /// </summary>
        internal static TextValue GetPersonTextM(PersonRecord prr)
        {
            return prr.BaptismNote;
        }

        /// <summary>
        /// Returns InitiatoryDate.
        /// </summary>
        internal static object GetPersonCwqk(PersonRecord prr)
        {
            return prr.InitiatoryDate;
        }

        /// <summary>
        /// Returns InitiatoryNotes.
        /// </summary>
        internal static TextValue GetPersonTextN(PersonRecord prr)
        {
            return prr.InitiatoryNotes;
        }

        /// <summary>
        /// Returns ConfirmationDate.
        /// </summary>
        internal static object GetPersonCwqf(PersonRecord prr)
        {
            return prr.ConfirmationDate;
        }

        /// <summary>
        /// Returns InitiatoryStatus.
        /// </summary>
        internal static byte GetPersonByteE(PersonRecord prr)
        {
            return prr.InitiatoryStatus;
        }

        /// <summary>
        /// Returns ConfirmationNote.
        /// </summary>
        internal static TextValue GetPersonTextO(PersonRecord prr)
        {
            return prr.ConfirmationNote;
        }

        /// <summary>
        /// Returns BuildStory's result for the id. Cast it to Story before calling SetPersonStory.
        /// </summary>
        internal static object RunBuildStory(int id)
        {
            return BuildStory(id);
        }

        internal static void SetPersonStory(Person person, Story story)
        {
            person.Story = story;
        }

        /// <summary>
        /// Returns SourceReferences.
        /// </summary>
        internal static TextValue GetPersonTextP(PersonRecord prr)
        {
            return prr.SourceReferences;
        }

        /// <summary>
        /// Returns PersonAncestralRecordId.
        /// </summary>
        internal static int GetPersonCountI(PersonRecord prr)
        {
            return prr.PersonAncestralRecordId;
        }

        /// <summary>
        /// Lets callers skip attaching an Address that holds nothing.
        /// </summary>
        internal static bool IsAddressEmpty(Address ad)
        {
            return ad.IsEmpty;
        }

        internal static object GetPersonCitations(Person person)
        {
            return person.Citations;
        }

        /// <summary>
        /// Forwards the person and record objects to ImportDnaData unchanged.
        /// </summary>
        internal static void RunImportDnaData(object person, object record)
        {
            ImportDnaData(person, record);
        }

        /// <summary>
        /// The flag getters read CustomFlagN from the record, and the setters write FlagN on the
        /// Person model.
        /// </summary>
        internal static bool GetPersonFlag1(PersonRecord prr)
        {
            return prr.CustomFlag1;
        }

        internal static bool GetPersonFlag2(PersonRecord prr)
        {
            return prr.CustomFlag2;
        }

        internal static void SetPersonFlag2(Person person, bool prop)
        {
            person.Flag2 = prop;
        }

        internal static bool GetPersonFlag3(PersonRecord prr)
        {
            return prr.CustomFlag3;
        }

        internal static void SetPersonFlag3(Person person, bool prop)
        {
            person.Flag3 = prop;
        }

        internal static bool GetPersonFlag4(PersonRecord prr)
        {
            return prr.CustomFlag4;
        }

        internal static void SetPersonFlag4(Person person, bool prop)
        {
            person.Flag4 = prop;
        }

        internal static bool GetPersonFlag5(PersonRecord prr)
        {
            return prr.CustomFlag5;
        }

        internal static void SetPersonFlag6(Person person, bool prop)
        {
            person.Flag6 = prop;
        }

        internal static bool GetPersonFlag7(PersonRecord prr)
        {
            return prr.CustomFlag7;
        }

        internal static void SetPersonFlag7(Person person, bool prop)
        {
            person.Flag7 = prop;
        }

        internal static bool GetPersonFlag8(PersonRecord prr)
        {
            return prr.CustomFlag8;
        }

        internal static void SetPersonFlag8(Person person, bool prop)
        {
            person.Flag8 = prop;
        }

        /// <summary>
        /// Environment.GetFolderPath returns an empty string when the requested special folder does
        /// not exist on the machine.
        /// </summary>
        internal static string GetSpecialFolderPath(Environment.SpecialFolder ed)
        {
            return Environment.GetFolderPath(ed);
        }

        /// <summary>
        /// Joins with a separator only when needed, so ("C:\data", "img\a.jpg") gives
        /// "C:\data\img\a.jpg". If the second part is rooted, the first is discarded.
        /// </summary>
        internal static string CombinePaths(string strFile, string str)
        {
            return Path.Combine(strFile, str);
        }

        /// <summary>
        /// Returns the picture record's Caption field.
        /// </summary>
        internal static TextValue GetPackageCaption(PictureRelationRecord pfr)
        {
            return pfr.Caption;
        }

        internal static void SetPackageTitle(PackagedFileProperties pfp, string prop)
        {
            pfp.Title = prop;
        }

        internal static PackagedFileProperties GetPackageProperties(PackagedFile file)
        {
            return file.Properties;
        }

        internal static TextValue GetPackageDescription(PictureRelationRecord pfr)
        {
            return pfr.Description;
        }

        internal static void SetPackageDescription(PackagedFileProperties pfp, string prop)
        {
            pfp.Description = prop;
        }

        /// <summary>
        /// Returns FilingRef.
        /// </summary>
        internal static TextValue GetPackageTextU(PictureRelationRecord pfr)
        {
            return pfr.FilingRef;
        }

        /// <summary>
        /// Returns the Date field.
        /// </summary>
        internal static object GetPackageDate(PictureRelationRecord pfr)
        {
            return pfr.Date;
        }

        internal static void SetPackageDate(PackagedFileProperties pfp, CustomDate cd)
        {
            pfp.Date = cd;
        }

        /// <summary>
        /// Returns the picture record's Id field.
        /// </summary>
        internal static int GetPackageCount(PictureRelationRecord pfr)
        {
            return pfr.Id;
        }

        /// <summary>
        /// Returns false once the enumerator has moved past the last element. After that, Current
        /// is no longer valid.
        /// </summary>
        internal static bool MoveNextEnumerator(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        /// <summary>
        /// These FamilyRecord getters return id fields despite their Count names. This one returns
        /// HusbandRecordId.
        /// </summary>
        internal static int GetMarriageCountA(FamilyRecord mr)
        {
            return mr.HusbandRecordId;
        }

        /// <summary>
        /// Returns WifeRecordId.
        /// </summary>
        internal static int GetMarriageCountB(FamilyRecord mr)
        {
            return mr.WifeRecordId;
        }

        /// <summary>
        /// Returns SourceId.
        /// </summary>
        internal static int GetMarriageCountC(FamilyRecord mr)
        {
            return mr.SourceId;
        }

        /// <summary>
        /// Returns the MarStatus field.
        /// </summary>
        internal static object GetMarriageItem(MaritalStatusRecord fe)
        {
            return fe.MarStatus;
        }

        /// <summary>
        /// Uses string ==, which compares ordinally and is case-sensitive. Two nulls are equal, and
        /// "a" against "A" is false.
        /// </summary>
        internal static bool AreStringsEqual(string initialString, string testValue)
        {
            return initialString == testValue;
        }

        /// <summary>
        /// Returns SealingTempleId.
        /// </summary>
        internal static int GetMarriageCountD(FamilyRecord mr)
        {
            return mr.SealingTempleId;
        }

        internal static object GetMarriageDate(FamilyRecord mr)
        {
            return mr.MarriageDate;
        }

        internal static void SetFactIsFamily(Fact fact, bool value)
        {
            fact.IsFamily = value;
        }

        /// <summary>
        /// Returns the display label for the spouse relationship type from SpouseRelationships2.
        /// </summary>
        internal static object FormatSpouseRelationship(SpouseRelationshipType srt)
        {
            return SpouseRelationships2.GetRelationshipTypeLabel(srt);
        }

        /// <summary>
        /// Returns FamilyAncestralRecordId.
        /// </summary>
        internal static int GetMarriageCountE(FamilyRecord mr)
        {
            return mr.FamilyAncestralRecordId;
        }

        /// <summary>
        /// Returns MarriageRecordId.
        /// </summary>
        internal static int GetMarriageCountF(FamilyRecord mr)
        {
            return mr.MarriageRecordId;
        }

        internal static TextValue GetMarriageNotes(FamilyRecord mr)
        {
            return mr.Notes;
        }

        /// <summary>
        /// Returns the SealingDate field.
        /// </summary>
        internal static object GetMarriageRecord(FamilyRecord mr)
        {
            return mr.SealingDate;
        }

        /// <summary>
        /// Returns SealingStatus.
        /// </summary>
        internal static byte GetMarriageByte(FamilyRecord mr)
        {
            return mr.SealingStatus;
        }

        /// <summary>
        /// Returns SealingNotes.
        /// </summary>
        internal static TextValue GetMarriageTextQ(FamilyRecord mr)
        {
            return mr.SealingNotes;
        }

        /// <summary>
        /// Returns the family record's ID field.
        /// </summary>
        internal static int GetMarriageId(FamilyRecord mr)
        {
            return mr.ID;
        }

        /// <summary>
        /// Uses Person.NewPersonWithEmptyName, which differs from the factory used by
        /// CreateEmptyPerson.
        /// </summary>
        internal static Person CreatePersonWithBlankName()
        {
            return Person.NewPersonWithEmptyName();
        }

        internal static bool IsNotMarried(FamilyRecord mr)
        {
            return mr.NotMarried;
        }

        /// <summary>
        /// These EventEntry getters return id fields despite their Count names. This one returns
        /// IDIR.
        /// </summary>
        internal static int GetFamilyCountA(EventEntry ee)
        {
            return ee.IDIR;
        }

        /// <summary>
        /// Returns IDCS.
        /// </summary>
        internal static int GetFamilyCountB(EventEntry ee)
        {
            return ee.IDCS;
        }

        /// <summary>
        /// Returns the result of the GetNoteText overload that takes an int id, not the NameRecord
        /// overload below.
        /// </summary>
        internal static object LoadFamilyById(int id)
        {
            return GetNoteText(id);
        }

        /// <summary>
        /// Returns IDCPDad.
        /// </summary>
        internal static int GetFamilyCountC(EventEntry ee)
        {
            return ee.IDCPDad;
        }

        /// <summary>
        /// Returns IDCPMom.
        /// </summary>
        internal static int GetFamilyCountD(EventEntry ee)
        {
            return ee.IDCPMom;
        }

        /// <summary>
        /// Returns IDTRParSeal.
        /// </summary>
        internal static int GetFamilyCountE(EventEntry ee)
        {
            return ee.IDTRParSeal;
        }

        /// <summary>
        /// Returns the ParSealD field.
        /// </summary>
        internal static object GetFamilyRecord(EventEntry ee)
        {
            return ee.ParSealD;
        }

        /// <summary>
        /// Returns LDSP.
        /// </summary>
        internal static byte GetFamilyByte(EventEntry ee)
        {
            return ee.LDSP;
        }

        /// <summary>
        /// Returns ParSealNote.
        /// </summary>
        internal static TextValue GetFamilyTextF(EventEntry ee)
        {
            return ee.ParSealNote;
        }

        internal static TextValue GetNamePrefixText(NameRecord nr)
        {
            return nr.Prefix;
        }

        internal static TextValue GetNameSurnameText(NameRecord nr)
        {
            return nr.Surname;
        }

        internal static TextValue GetNoteText(NameRecord nr)
        {
            return nr.Note;
        }

        /// <summary>
        /// Splitting keeps empty entries, so "a;;b" split on ';' gives "a", "" and "b". A null or
        /// empty separator array splits on white space.
        /// </summary>
        internal static string[] SplitValueText(string str, char[] chArr)
        {
            return str.Split(chArr);
        }

        internal static void SetYdnaHaplogroup(YDNA ydna, string prop)
        {
            ydna.Haplogroup = prop;
        }

        internal static string GetDnaTestName(DNATest test)
        {
            return test.Name;
        }

        internal static void SetDnaTestName(DNATest test, string prop)
        {
            test.Name = prop;
        }

        internal static object GetDnaNotes(DNATest test)
        {
            return test.Notes;
        }

        internal static void SetFlatNoteText(FlatNote fn, string prop)
        {
            fn.Text = prop;
        }

        internal static void AddNoteToCollection(NoteCollection nc, Note note)
        {
            nc.Add(note);
        }

        /// <summary>
        /// The + operator treats null as empty, so (null, "-", "x") gives "-x".
        /// </summary>
        internal static string ConcatThreeStrings(string property, string sep, string propVal)
        {
            return property + sep + propVal;
        }

        internal static void SetDnaDescription(DNATest test, string prop)
        {
            test.Description = prop;
        }

        /// <summary>
        /// Same splitting rules as SplitValueText, including empty entries between adjacent
        /// separators.
        /// </summary>
        internal static string[] SplitIdentifierText(string prop, char[] chArr)
        {
            return prop.Split(chArr);
        }

        internal static object GetPlaceLatitude(Place place)
        {
            return place.Latitude;
        }

        internal static object GetPlaceNotes(Place place)
        {
            return place.Notes;
        }

        /// <summary>
        /// Returns the Location field.
        /// </summary>
        internal static object GetPlaceLocation(PlaceRecord pr)
        {
            return pr.Location;
        }

        internal static void SetPlaceDescription(Place place, string prop)
        {
            place.Description = prop;
        }

        /// <summary>
        /// Coordinates are read from the place record as doubles but set on Place as strings, so
        /// the caller does the formatting.
        /// </summary>
        internal static double GetLatitude(PlaceRecord pr)
        {
            return pr.Latitude;
        }

        internal static double GetLongitude(PlaceRecord pr)
        {
            return pr.Longitude;
        }

        internal static void SetPlaceLongitude(Place place, string prop)
        {
            place.Longitude = prop;
        }

        internal static TextValue GetPlaceNoteText(PlaceRecord pr)
        {
            return pr.Notes;
        }

        /// <summary>
        /// Takes a text value and returns ToNote's result for it.
        /// </summary>
        internal static object LoadPlaceEntry(object text)
        {
            return ToNote(text);
        }

        /// <summary>
        /// Returns the Address3 record's Temple field.
        /// </summary>
        internal static object GetTemplateText(Address3 tr)
        {
            return tr.Temple;
        }

        /// <summary>
        /// Returns MapCodeToName's result for the numeric code.
        /// </summary>
        internal static object LoadStoreById(int code)
        {
            return MapCodeToName(code);
        }

        /// <summary>
        /// True only for null or "". White space such as " " returns false.
        /// </summary>
        internal static bool IsNullOrEmptyString(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        internal static int GetStringLength(string substr)
        {
            return substr.Length;
        }

        internal static void SetDateDescriptor(CustomDate cd, DateDescriptor dd)
        {
            cd.DateDescriptor = dd;
        }

        internal static void SetInterpretedText(CustomDate cd, string prop)
        {
            cd.InterpretedText = prop;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when index + count exceeds the length. For example,
        /// ("18500312", 0, 4) gives "1850".
        /// </summary>
        internal static string GetSubstring(string substr, int index, int count)
        {
            return substr.Substring(index, count);
        }

        internal static void SetDateText(CustomDate cd, string prop)
        {
            cd.Text = prop;
        }

        internal static void SetEndEra(CustomDate cd, int endEra)
        {
            cd.EndEra = endEra;
        }

        /// <summary>
        /// Ordinal, case-sensitive inequality, the exact negation of AreStringsEqual.
        /// </summary>
        internal static bool AreStringsDifferent(string initialString, string testValue)
        {
            return initialString != testValue;
        }

        /// <summary>
        /// int.Parse throws FormatException for non-numeric text and OverflowException outside the
        /// int range. "07" parses to 7.
        /// </summary>
        internal static int ParseInt(string str, IFormatProvider ifp)
        {
            return int.Parse(str, ifp);
        }

        internal static void SetStartMonth(CustomDate cd, int month)
        {
            cd.StartMonth = month;
        }

        internal static void SetEndMonth(CustomDate cd, int endMonth)
        {
            cd.EndMonth = endMonth;
        }

        internal static DateDescriptor GetDateDescriptor(CustomDate cd)
        {
            return cd.DateDescriptor;
        }

        internal static TextValue GetAddress1Text(AddressRecord ar)
        {
            return ar.Address1;
        }

        internal static TextValue GetAddress2Text(AddressRecord ar)
        {
            return ar.Address2;
        }

        /// <summary>
        /// Returns the address record's City field.
        /// </summary>
        internal static TextValue GetAddressRegionText(AddressRecord aa)
        {
            return aa.City;
        }

        /// <summary>
        /// Returns the State field.
        /// </summary>
        internal static TextValue GetAddressPostalText(AddressRecord aa)
        {
            return aa.State;
        }

        /// <summary>
        /// Returns the Country field.
        /// </summary>
        internal static TextValue GetAddressCountryText(AddressRecord aa)
        {
            return aa.Country;
        }

        /// <summary>
        /// Returns the ZipCode field.
        /// </summary>
        internal static TextValue GetAddressStateText(AddressRecord aa)
        {
            return aa.ZipCode;
        }

        internal static void SetAddressDetails(Address add, string property)
        {
            add.Details = property;
        }

        /// <summary>
        /// Returns Phone1.
        /// </summary>
        internal static TextValue GetAddressLine4Text(AddressRecord ar)
        {
            return ar.Phone1;
        }

        /// <summary>
        /// Returns Phone2.
        /// </summary>
        internal static TextValue GetContactPrimary(AddressRecord ar)
        {
            return ar.Phone2;
        }

        /// <summary>
        /// Returns HomePage.
        /// </summary>
        internal static TextValue GetContactSecondary(AddressRecord ar)
        {
            return ar.HomePage;
        }

        internal static TextValue GetContactEmail(AddressRecord ar)
        {
            return ar.Email;
        }

        /// <summary>
        /// Same behavior as TrimText: surrounding white space is removed, and null throws.
        /// </summary>
        internal static string TrimText2(string property)
        {
            return property.Trim();
        }

        /// <summary>
        /// Returns the area record's IDWS field.
        /// </summary>
        internal static int GetCountedIndex(AreaRecord ar)
        {
            return ar.IDWS;
        }

        /// <summary>
        /// Returns the contact's StoryTitle field.
        /// </summary>
        internal static TextValue GetEventDate(Contact c)
        {
            return c.StoryTitle;
        }

        /// <summary>
        /// Returns StoryD.
        /// </summary>
        internal static string GetEventPlace(Contact c)
        {
            return c.StoryD;
        }

        /// <summary>
        /// Returns IDLRStory.
        /// </summary>
        internal static int GetEventOrder(Contact c)
        {
            return c.IDLRStory;
        }

        /// <summary>
        /// Returns the Story field.
        /// </summary>
        internal static TextValue GetEventStory(Contact c)
        {
            return c.Story;
        }

        internal static string GetDateSummary(CustomDate cd)
        {
            return cd.TextSummary;
        }

        internal static FlatNote GetStoryImport(Story story)
        {
            return story.Import;
        }

        /// <summary>
        /// Overloads by note type, so the compile-time type of the argument picks the FlatNote or
        /// Note version.
        /// </summary>
        internal static void SetNoteFormat(FlatNote fn, string format)
        {
            fn.Format = format;
        }

        internal static void SetNoteFormat(Note note, string format)
        {
            note.Format = format;
        }

        internal static void SetFlatNoteText(Note note, string prop)
        {
            note.Text = prop;
        }

        internal static void SetAssociationRole(Association association, Role role)
        {
            association.Role = role;
        }

        internal static string GetLinkRole(RoleRecord ar)
        {
            return ar.Role;
        }

        /// <summary>
        /// These private NameRecord2 accessors return IDIR, Given and Surname respectively.
        /// </summary>
        private static int GetNameIndex(NameRecord2 nr)
        {
            return nr.IDIR;
        }

        internal static void SetAssociationPersonId(Association association, string personId)
        {
            association.PersonId = personId;
        }

        private static TextValue GetNameSortKey(NameRecord2 nr)
        {
            return nr.Given;
        }

        private static TextValue GetNameSurname(NameRecord2 nr)
        {
            return nr.Surname;
        }

        /// <summary>
        /// Null elements become empty strings, so (" ", ["John", "Paul"]) gives "John Paul".
        /// </summary>
        internal static string JoinStrings(string separator, string[] values)
        {
            return string.Join(separator, values);
        }

        internal static void SetAssociationPersonName(Association association, string name)
        {
            association.PersonName = name;
        }

        private static TextValue GetCitationPage(CitationRecord cr)
        {
            return cr.Page;
        }

        /// <summary>
        /// The cast throws InvalidCastException when page is not a string, while null is stored as
        /// null.
        /// </summary>
        internal static void SetCitationPage(Citation citation, object page)
        {
            citation.Page = (string)page;
        }

        private static TextValue GetCitationText(CitationRecord cr)
        {
            return cr.ActualText;
        }

        internal static FlatNoteCollection GetCitationTexts(Citation citation)
        {
            return citation.ActualTexts;
        }

        /// <summary>
        /// The cast throws InvalidCastException unless note is a FlatNote or null.
        /// </summary>
        internal static void AddNoteToCollection2(FlatNoteCollection fnc, object note)
        {
            fnc.Add((FlatNote)note);
        }

        internal static void SetCitationDate(Citation citation, CustomDate cd)
        {
            citation.Date = cd;
        }

        /// <summary>
        /// Returns EnteredDate, which is already a string.
        /// </summary>
        private static string GetCitationValue(CitationRecord cr)
        {
            return cr.EnteredDate;
        }

        internal static void SetCitationSource(Citation citation, string sourceId)
        {
            citation.Source = sourceId;
        }

        /// <summary>
        /// Returns the citation record's SourceRef.
        /// </summary>
        private static int GetCitationIndex(CitationRecord cr)
        {
            return cr.SourceRef;
        }

        private static TextValue GetCitationReference(CitationRecord cr)
        {
            return cr.FilingRef;
        }

        /// <summary>
        /// The quality byte is converted to the Quality value set by SetCitationQuality in the
        /// caller.
        /// </summary>
        private static byte GetCitationQuality(CitationRecord cr)
        {
            return cr.Quality;
        }

        internal static void SetCitationQuality(Citation citation, Quality quality)
        {
            citation.Quality = quality;
        }

        /// <summary>
        /// Returns DetailId.
        /// </summary>
        private static int GetCitationOrder(CitationRecord cr)
        {
            return cr.DetailId;
        }

        private static TextValue GetCitationNote(CitationRecord cr)
        {
            return cr.Note;
        }

        private static TextValue GetCitationContent(CitationRecord cr)
        {
            return cr.Content;
        }

        internal static bool IsImagePrimary(PictureRelationRecord ir)
        {
            return ir.IsPrimary;
        }

        internal static void SetPersonPrimaryImageId(Person person, string imageId)
        {
            person.PrimaryImageId = imageId;
        }

        /// <summary>
        /// Calls Startup.Bootstrapper.cwdq with no arguments and returns nothing.
        /// </summary>
        internal static void RefreshApplicationState()
        {
            Startup.Bootstrapper.cwdq();
        }

    }
}
