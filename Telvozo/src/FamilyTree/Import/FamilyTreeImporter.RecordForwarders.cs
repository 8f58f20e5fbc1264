#pragma warning disable 109

namespace FamilyTree.Import
{
    internal partial class FamilyTreeImporter
    {
        /// <summary>
        /// The source-record setters through SetSourceSetting require a
        /// Genealogy7.GedcomFile.SourceRecord; the int is stored as given, with no range check in
        /// these forwarders.
        /// </summary>
        internal static void SetSourceShortTitle(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).ShortTitle = value;
        }

        /// <summary>
        /// Read back elsewhere only through SourceRecord's own members; nothing here validates the
        /// value, so zero or negative numbers pass straight through.
        /// </summary>
        internal static void SetSourceRepository(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).Repository = value;
        }

        internal static void SetSourceCallNumber(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).CallNumber = value;
        }

        /// <summary>
        /// Pairs with GetSourceRecordTitle, which reads the same Title property back from a
        /// SourceRecord.
        /// </summary>
        internal static void SetSourceTitle(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).Title = value;
        }

        /// <summary>
        /// Pairs with GetSourceRecordActualText, which returns this same int property.
        /// </summary>
        internal static void SetSourceActualText(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).ActualText = value;
        }

        internal static void SetSourceComments(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).Comments = value;
        }

        internal static void SetSourceMultimedia(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).Multimedia = value;
        }

        /// <summary>
        /// This setter calls SourceRecord.SetVolume rather than assigning a property, so any
        /// handling of the value is whatever SetVolume does.
        /// </summary>
        internal static void SetSourceSetting(object record, int value)
        {
            ((Genealogy7.GedcomFile.SourceRecord)record).SetVolume(value);
        }

        /// <summary>
        /// The address setters take a Genealogy7.GedcomFile.PlaceRecord, not a
        /// MyFamilyTree.Address; passing an Address here throws InvalidCastException.
        /// </summary>
        internal static void SetAddressLine1(object record, int value)
        {
            ((Genealogy7.GedcomFile.PlaceRecord)record).Address1 = value;
        }

        /// <summary>
        /// Read back by GetAddressLine2, which returns the same PlaceRecord.Address2 int.
        /// </summary>
        internal static void SetAddressLine2(object record, int value)
        {
            ((Genealogy7.GedcomFile.PlaceRecord)record).Address2 = value;
        }

        /// <summary>
        /// Routes the value to PlaceRecord.SetCity; GetAddressField1 reads it back through GetCity.
        /// </summary>
        internal static void SetAddressValue(object record, int value)
        {
            ((Genealogy7.GedcomFile.PlaceRecord)record).SetCity(value);
        }

        /// <summary>
        /// Read back by GetAddressNote from the same PlaceRecord.Note property.
        /// </summary>
        internal static void SetAddressNote(object record, int value)
        {
            ((Genealogy7.GedcomFile.PlaceRecord)record).Note = value;
        }

        /// <summary>
        /// Goes through SetIsVerified; IsAddressFlagSet reads the same state back via
        /// GetIsVerified.
        /// </summary>
        internal static void SetAddressFlag(object record, bool value)
        {
            ((Genealogy7.GedcomFile.PlaceRecord)record).SetIsVerified(value);
        }

        /// <summary>
        /// Every SetCitationField* method and SetCitationText requires a
        /// Genealogy7.GedcomFile.EventRecord despite the Citation prefix; the numbers follow
        /// declaration order, so Field1 reaches SetSequence, Field2 SetStartYear and Field3
        /// SetEndYear.
        /// </summary>
        internal static void SetCitationField1(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetSequence(value);
        }

        /// <summary>
        /// The int goes to EventRecord.SetStartYear unchanged; no check on the year happens in this
        /// forwarder.
        /// </summary>
        internal static void SetCitationField2(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetStartYear(value);
        }

        /// <summary>
        /// Paired with Field2 on the same EventRecord: start and end years are set by separate
        /// calls, so the caller decides their order and consistency.
        /// </summary>
        internal static void SetCitationField3(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetEndYear(value);
        }

        /// <summary>
        /// Forwards to SetScore with the int as given.
        /// </summary>
        internal static void SetCitationField4(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetScore(value);
        }

        internal static void SetCitationField5(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetCount(value);
        }

        /// <summary>
        /// Forwards to SetFlags; the whole int is passed, so any bit packing is left to
        /// EventRecord.
        /// </summary>
        internal static void SetCitationField6(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetFlags(value);
        }

        internal static void SetCitationField7(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetScale(value);
        }

        internal static void SetCitationField8(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetOffset(value);
        }

        internal static void SetCitationField9(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetLimit(value);
        }

        /// <summary>
        /// Unlike the numbered neighbours, this one assigns the Citation property directly instead
        /// of calling a Set method.
        /// </summary>
        internal static void SetCitationText(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).Citation = value;
        }

        /// <summary>
        /// Numbering resumes at Field10 after SetCitationText; this one calls SetExtra.
        /// </summary>
        internal static void SetCitationField10(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetExtra(value);
        }

        internal static void SetCitationField11(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetTally(value);
        }

        /// <summary>
        /// Last of the EventRecord setters; the int reaches SetTotal untouched.
        /// </summary>
        internal static void SetCitationField12(object record, int value)
        {
            ((Genealogy7.GedcomFile.EventRecord)record).SetTotal(value);
        }

        /// <summary>
        /// All SetEvent* methods, including SetEventId and SetEventType, write to a
        /// Genealogy7.GedcomFile.HeaderRecord, not to an EventRecord.
        /// </summary>
        internal static void SetEventTitle(object record, int value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Title = value;
        }

        /// <summary>
        /// Calls HeaderRecord.SetSequence; GetEventRecordField reads a different member, GetSerial,
        /// from the same record type.
        /// </summary>
        internal static void SetEventField1(object record, int value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).SetSequence(value);
        }

        /// <summary>
        /// Flag1 through Flag3 take int while Flag5 through Flag7 take byte, so the caller must
        /// pass the width that matches each flag.
        /// </summary>
        internal static void SetEventFlag1(object record, int value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Flag1 = value;
        }

        internal static void SetEventFlag2(object record, int value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Flag2 = value;
        }

        internal static void SetEventFlag3(object record, int value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Flag3 = value;
        }

        internal static void SetEventAbbreviation(object record, int value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Abbreviation = value;
        }

        /// <summary>
        /// The parameter is a byte (0 to 255): an int argument needs an explicit cast at the call
        /// site, and in an unchecked context (byte)256 arrives as 0.
        /// </summary>
        internal static void SetEventPrivacy(object record, byte value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Privacy = value;
        }

        /// <summary>
        /// Date is byte-typed on HeaderRecord; a value such as 300 cast unchecked becomes 44 before
        /// it gets here.
        /// </summary>
        internal static void SetEventDate(object record, byte value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Date = value;
        }

        internal static void SetEventPlaces(object record, byte value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Places = value;
        }

        /// <summary>
        /// Goes through SetLevel with a byte, unlike the int-based SetEventField1.
        /// </summary>
        internal static void SetEventField2(object record, byte value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).SetLevel(value);
        }

        /// <summary>
        /// The value is cast to string: null is stored as null, and any non-string object throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetEventType(object record, object value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Type = (string)value;
        }

        /// <summary>
        /// Flag5 to Flag7 are byte-typed; there is no Flag4 or Flag8 setter in this set.
        /// </summary>
        internal static void SetEventFlag5(object record, byte value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Flag5 = value;
        }

        internal static void SetEventFlag6(object record, byte value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Flag6 = value;
        }

        internal static void SetEventFlag7(object record, byte value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Flag7 = value;
        }

        /// <summary>
        /// The parameter is short (-32768 to 32767); an unchecked (short)40000 arrives as -25536.
        /// </summary>
        internal static void SetEventId(object record, short value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Id = value;
        }

        /// <summary>
        /// Also short-typed, so the same wrap-around applies to values outside the short range.
        /// </summary>
        internal static void SetEventFlag9(object record, short value)
        {
            ((Genealogy7.GedcomFile.HeaderRecord)record).Flag9 = value;
        }

        /// <summary>
        /// ContactRecord has both an Id property, set here, and a SetId method used by
        /// SetContactField1; they are separate members and the caller chooses which one to write.
        /// </summary>
        internal static void SetContactId(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).Id = value;
        }

        /// <summary>
        /// Setter and getter numbers differ for ContactRecord: SetContactField1 pairs with
        /// GetContactField1 through SetId/GetId, but SetContactField4 (SetCount) pairs with
        /// GetContactField2.
        /// </summary>
        internal static void SetContactField1(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetId(value);
        }

        /// <summary>
        /// SetPriority has no matching getter among these accessors.
        /// </summary>
        internal static void SetContactField2(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetPriority(value);
        }

        internal static void SetContactField3(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetRank(value);
        }

        /// <summary>
        /// Read back by GetContactField2 via GetCount.
        /// </summary>
        internal static void SetContactField4(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetCount(value);
        }

        /// <summary>
        /// Read back by GetContactField3 via GetMark.
        /// </summary>
        internal static void SetContactField5(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetMark(value);
        }

        /// <summary>
        /// Read back by GetContactField5 via GetSlot.
        /// </summary>
        internal static void SetContactField6(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetSlot(value);
        }

        /// <summary>
        /// Read back by GetContactField4 via GetIndex.
        /// </summary>
        internal static void SetContactField7(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetIndex(value);
        }

        /// <summary>
        /// Phone and Email are plain int properties, read back by GetContactPhone and
        /// GetContactEmail.
        /// </summary>
        internal static void SetContactPhone(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).Phone = value;
        }

        internal static void SetContactEmail(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).Email = value;
        }

        /// <summary>
        /// Read back by GetContactField6 via GetPage.
        /// </summary>
        internal static void SetContactField8(object record, int value)
        {
            ((Genealogy7.GedcomFile.ContactRecord)record).SetPage(value);
        }

        /// <summary>
        /// MediaFile setters are numbered in declaration order; the matching getters use other
        /// numbers, for example SetMediaFileField2 (SetSerial) is read by GetMediaFileField6.
        /// </summary>
        internal static void SetMediaFileField1(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetOrdinal(value);
        }

        internal static void SetMediaFileField2(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetSerial(value);
        }

        /// <summary>
        /// SetSize has no matching getter among these accessors.
        /// </summary>
        internal static void SetMediaFileField3(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetSize(value);
        }

        /// <summary>
        /// Assigns the property that GetMediaFileDescription reads back.
        /// </summary>
        internal static void SetMediaFileDescription(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).Description = value;
        }

        internal static void SetMediaFileLinkType(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).LinkType = value;
        }

        /// <summary>
        /// Read back by GetMediaFileField4 via GetRotation, and that getter feeds the rotation
        /// argument list in ForwardToExternalHandler.
        /// </summary>
        internal static void SetMediaFileField4(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetRotation(value);
        }

        /// <summary>
        /// Flag1 sets IsLocal, but IsMediaFileFlagSet1 reads IsEmbedded; the local flag is read by
        /// IsMediaFileFlagSet2.
        /// </summary>
        internal static void SetMediaFileFlag1(object record, bool value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetIsLocal(value);
        }

        /// <summary>
        /// Flag2 sets IsEmbedded, which IsMediaFileFlagSet1 reads back.
        /// </summary>
        internal static void SetMediaFileFlag2(object record, bool value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetIsEmbedded(value);
        }

        /// <summary>
        /// Width and Height are direct int properties with no getter among these accessors.
        /// </summary>
        internal static void SetMediaFileWidth(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).Width = value;
        }

        internal static void SetMediaFileHeight(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).Height = value;
        }

        /// <summary>
        /// Read back by GetMediaFileField2 via GetDpi.
        /// </summary>
        internal static void SetMediaFileField5(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetDpi(value);
        }

        /// <summary>
        /// Read back by GetMediaFileField3 via GetScale.
        /// </summary>
        internal static void SetMediaFileField6(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetScale(value);
        }

        internal static void SetMediaFileField7(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetFrames(value);
        }

        /// <summary>
        /// Read back by GetMediaFileField1 via GetQuality.
        /// </summary>
        internal static void SetMediaFileField8(object record, int value)
        {
            ((Genealogy7.GedcomFile.MediaFile)record).SetQuality(value);
        }

        /// <summary>
        /// GedcomDate setters; this one calls SetOffset, which GetDateRecordField1 reads back via
        /// GetOffset.
        /// </summary>
        internal static void SetDateField1(object record, int value)
        {
            ((Genealogy7.GedcomFile.GedcomDate)record).SetOffset(value);
        }

        /// <summary>
        /// Plain bool property; GetDateRecordIsText returns it unchanged.
        /// </summary>
        internal static void SetDateIsText(object record, bool value)
        {
            ((Genealogy7.GedcomFile.GedcomDate)record).IsText = value;
        }

        /// <summary>
        /// SetCalendar has no getter counterpart among these accessors.
        /// </summary>
        internal static void SetDateField2(object record, int value)
        {
            ((Genealogy7.GedcomFile.GedcomDate)record).SetCalendar(value);
        }

        /// <summary>
        /// Rounds toward negative infinity and keeps the double type, so 3.7 gives 3.0 and -3.2
        /// gives -4.0; NaN and infinities come back unchanged.
        /// </summary>
        internal static double FloorValue(double value)
        {
            return System.Math.Floor(value);
        }

        /// <summary>
        /// Year and Month are direct int properties; GetDateRecordYear reads Year back.
        /// </summary>
        internal static void SetDateYear(object record, int value)
        {
            ((Genealogy7.GedcomFile.GedcomDate)record).Year = value;
        }

        internal static void SetDateMonth(object record, int value)
        {
            ((Genealogy7.GedcomFile.GedcomDate)record).Month = value;
        }

        /// <summary>
        /// GetDateRecordType returns this same Type property.
        /// </summary>
        internal static void SetDateType(object record, int value)
        {
            ((Genealogy7.GedcomFile.GedcomDate)record).Type = value;
        }

        /// <summary>
        /// Written through SetPrecision and read back by GetDateField4 through GetPrecision.
        /// </summary>
        internal static void SetDateField3(object record, int value)
        {
            ((Genealogy7.GedcomFile.GedcomDate)record).SetPrecision(value);
        }

        /// <summary>
        /// Returns the value stored by SetDateField3, as the same GedcomDate's GetPrecision reports
        /// it.
        /// </summary>
        internal static int GetDateField4(object record)
        {
            return ((Genealogy7.GedcomFile.GedcomDate)record).GetPrecision();
        }

        /// <summary>
        /// Despite the name, the int is not boxed directly; the returned object is whatever
        /// GetNoteText produces for it.
        /// </summary>
        internal static object BoxIntValue(int value)
        {
            return GetNoteText(value);
        }

        /// <summary>
        /// Each Run* method is a parameterless pass-through to the import routine of the same stem,
        /// so the wrapped routine's own order requirements still apply.
        /// </summary>
        internal static void RunImportAuthors()
        {
            ImportAuthors();
        }

        /// <summary>
        /// Pass-through to ImportPackagedFiles; it adds no state or checks of its own.
        /// </summary>
        internal static void RunImportPackagedFiles()
        {
            ImportPackagedFiles();
        }

        /// <summary>
        /// Pass-through to ImportSources.
        /// </summary>
        internal static void RunImportSources()
        {
            ImportSources();
        }

        /// <summary>
        /// Pass-through to ImportPeople.
        /// </summary>
        internal static void RunImportPeople()
        {
            ImportPeople();
        }

        /// <summary>
        /// Pass-through to ImportTasks.
        /// </summary>
        internal static void RunImportTasks()
        {
            ImportTasks();
        }

        /// <summary>
        /// Task getters read a Genealogy7.GedcomFile.TaskRecord; the Set/Task methods write a
        /// Telvozo.MyFamilyTree.Task, so the two sides need different objects.
        /// </summary>
        internal static int GetTaskId(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Id;
        }

        internal static int GetTaskItem(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Item;
        }

        /// <summary>
        /// The value must be a string or null; null is stored as null.
        /// </summary>
        internal static void SetTaskTitle(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Task)target).Title = (string)value;
        }

        /// <summary>
        /// The object goes straight to ParseCustomDate and its result is returned unchanged.
        /// </summary>
        internal static object WrapValue(object value)
        {
            return ParseCustomDate(value);
        }

        /// <summary>
        /// GetDueDate's result comes back typed as object, so a value-type result is boxed.
        /// </summary>
        internal static object GetTaskValue(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).GetDueDate();
        }

        /// <summary>
        /// The value must be a Telvozo.MyFamilyTree.CustomDate at run time; any other type throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetTaskReviewDate(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Task)target).ReviewDate = (Telvozo.MyFamilyTree.CustomDate)value;
        }

        /// <summary>
        /// GetStartDate's result is returned as object, like GetTaskValue.
        /// </summary>
        internal static object GetTaskDetail(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).GetStartDate();
        }

        /// <summary>
        /// The int goes to BuildText and its result is returned unchanged.
        /// </summary>
        internal static object ConvertIntToValue(int value)
        {
            return BuildText(value);
        }

        internal static void SetTaskDescription(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Task)target).Description = (string)value;
        }

        /// <summary>
        /// Comment, Location and the GetRank result come back as raw ints from the TaskRecord.
        /// </summary>
        internal static int GetTaskComment(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Comment;
        }

        internal static int GetTaskLocation(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Location;
        }

        internal static int GetTaskField(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).GetRank();
        }

        /// <summary>
        /// string.IsNullOrWhiteSpace rules: null, "" and " \t" give true, " a " gives false; a
        /// non-string argument throws InvalidCastException.
        /// </summary>
        internal static bool IsBlankString(object value)
        {
            return string.IsNullOrWhiteSpace((string)value);
        }

        /// <summary>
        /// The target must be a Telvozo.MyFamilyTree.CustomUniqueId; Id, Type and Kind on it are
        /// set by three separate calls.
        /// </summary>
        internal static void SetUniqueId(object target, object value)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)target).Id = (string)value;
        }

        internal static void SetUniqueIdType(object target, object value)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)target).Type = (string)value;
        }

        /// <summary>
        /// Completed is read as a plain bool from the TaskRecord.
        /// </summary>
        internal static bool IsTaskCompleted(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Completed;
        }

        /// <summary>
        /// The enum is typed, so only the target is cast; no conversion from the record's raw
        /// values happens here.
        /// </summary>
        internal static void SetTaskStatus(object target, Telvozo.MyFamilyTree.TaskStatus value)
        {
            ((Telvozo.MyFamilyTree.Task)target).Status = value;
        }

        internal static void SetTaskPriority(object target, Telvozo.MyFamilyTree.TaskPriority value)
        {
            ((Telvozo.MyFamilyTree.Task)target).Priority = value;
        }

        /// <summary>
        /// Returns the raw byte (0 to 255); turning it into a TaskPriority for SetTaskPriority is
        /// up to the caller.
        /// </summary>
        internal static byte GetTaskPriorityLevel(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Priority;
        }

        /// <summary>
        /// Returns the shared read-only CultureInfo.InvariantCulture typed as object; callers must
        /// cast it back to CultureInfo or IFormatProvider.
        /// </summary>
        internal static object GetInvariantCulture()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Category on a TaskRecord; GetCategoryCode reads the same-named property from a
        /// CategoryRecord instead.
        /// </summary>
        internal static int GetTaskCategory(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Category;
        }

        internal static int GetCategoryCode(object record)
        {
            return ((Genealogy7.GedcomFile.CategoryRecord)record).Category;
        }

        /// <summary>
        /// The record must be a Genealogy7.GedcomFile.AssociationRecord.
        /// </summary>
        internal static int GetPersonLinkId(object record)
        {
            return ((Genealogy7.GedcomFile.AssociationRecord)record).PersonId;
        }

        /// <summary>
        /// The target must implement System.IDisposable; an object that does not throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        internal static void DisposeObject(object target)
        {
            ((System.IDisposable)target).Dispose();
        }

        /// <summary>
        /// Returns the raw Repository int; the Repository title is read separately from a model
        /// object by GetRepositoryTitle.
        /// </summary>
        internal static int GetTaskRepository(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Repository;
        }

        /// <summary>
        /// The target is a Telvozo.MyFamilyTree.Repository; Title comes back as object.
        /// </summary>
        internal static object GetRepositoryTitle(object target)
        {
            return ((Telvozo.MyFamilyTree.Repository)target).Title;
        }

        /// <summary>
        /// RepositoryId takes a string; a non-string value throws InvalidCastException.
        /// </summary>
        internal static void SetTaskRepositoryId(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Task)target).RepositoryId = (string)value;
        }

        internal static int GetTaskSource(object record)
        {
            return ((Genealogy7.GedcomFile.TaskRecord)record).Source;
        }

        /// <summary>
        /// Reads Source.Title, not a separate heading member.
        /// </summary>
        internal static object GetSourceHeading(object target)
        {
            return ((Telvozo.MyFamilyTree.Source)target).Title;
        }

        /// <summary>
        /// The target must be a Telvozo.MyFamilyTree.Author.
        /// </summary>
        internal static void SetAuthorIsPrimary(object target, bool value)
        {
            ((Telvozo.MyFamilyTree.Author)target).IsPrimary = value;
        }

        /// <summary>
        /// Author getters read a Genealogy7.GedcomFile.PersonContact; this one calls GetGiven.
        /// </summary>
        internal static int GetAuthorField1(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).GetGiven();
        }

        internal static int GetAuthorSurname(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).Surname;
        }

        /// <summary>
        /// The three ints go to GetName in the same order, so swapping arguments at the call site
        /// changes the result.
        /// </summary>
        internal static object ComposeName(int part1, int part2, int part3)
        {
            return GetName(part1, part2, part3);
        }

        internal static int GetAuthorAddressLine1(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).Address1;
        }

        internal static int GetAuthorAddressLine2(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).Address2;
        }

        /// <summary>
        /// City and region come through GetCity and GetRegion methods, while address lines and
        /// phone are plain properties.
        /// </summary>
        internal static int GetAuthorField2(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).GetCity();
        }

        internal static int GetAuthorField3(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).GetRegion();
        }

        /// <summary>
        /// The target is a Telvozo.MyFamilyTree.Address, such as the one GetAuthorAddress or
        /// GetRepositoryAddress returns.
        /// </summary>
        internal static void SetAddressDetails(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Address)target).Details = (string)value;
        }

        /// <summary>
        /// Returns the Author's Address object itself, so later setters on it change that author's
        /// address.
        /// </summary>
        internal static object GetAuthorAddress(object target)
        {
            return ((Telvozo.MyFamilyTree.Author)target).Address;
        }

        internal static int GetAuthorPhone(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).Phone;
        }

        internal static int GetAuthorEmail(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).Email;
        }

        /// <summary>
        /// Returns the AFN property as an int; GetPersonRecordAfn reads an AFN from an Individual
        /// and returns it as object.
        /// </summary>
        internal static int GetAuthorAfn(object record)
        {
            return ((Genealogy7.GedcomFile.PersonContact)record).AFN;
        }

        /// <summary>
        /// Kind takes a typed Telvozo.MyFamilyTree.IdKind, unlike Id and Type, which take strings.
        /// </summary>
        internal static void SetUniqueIdKind(object target, Telvozo.MyFamilyTree.IdKind value)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)target).Kind = value;
        }

        /// <summary>
        /// The target is a Telvozo.MyFamilyTree.DataCollection.
        /// </summary>
        internal static object GetAuthorCollection(object target)
        {
            return ((Telvozo.MyFamilyTree.DataCollection)target).AuthorCollection;
        }

        /// <summary>
        /// The result comes from SourceRecord.GetIsComplete.
        /// </summary>
        internal static bool HasSourceFlag(object record)
        {
            return ((Genealogy7.GedcomFile.SourceRecord)record).GetIsComplete();
        }

        /// <summary>
        /// Accepts any object whose type derives from Telvozo.MyFamilyTree.ObjectBase; the Id comes
        /// back as object.
        /// </summary>
        internal static object GetObjectId(object target)
        {
            return ((Telvozo.MyFamilyTree.ObjectBase)target).Id;
        }

        internal static int GetSourceRecordAuthor(object record)
        {
            return ((Genealogy7.GedcomFile.SourceRecord)record).Author;
        }

        /// <summary>
        /// Source setters take strings; each value is cast, so null passes and other types throw.
        /// </summary>
        internal static void SetSourceAuthor(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Source)target).Author = (string)value;
        }

        internal static int GetSourceRecordTitle(object record)
        {
            return ((Genealogy7.GedcomFile.SourceRecord)record).Title;
        }

        internal static int GetSourceRecordPublisher(object record)
        {
            return ((Genealogy7.GedcomFile.SourceRecord)record).Publisher;
        }

        internal static void SetSourcePublisher(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Source)target).Publisher = (string)value;
        }

        internal static int GetSourceRecordShortTitle(object record)
        {
            return ((Genealogy7.GedcomFile.SourceRecord)record).ShortTitle;
        }

        internal static void SetSourceAbbreviation(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Source)target).Abbreviation = (string)value;
        }

        internal static int GetSourceRecordActualText(object record)
        {
            return ((Genealogy7.GedcomFile.SourceRecord)record).ActualText;
        }

        /// <summary>
        /// ActualText needs a Telvozo.MyFamilyTree.FlatNote, not a string as the other Source
        /// setters take.
        /// </summary>
        internal static void SetSourceNoteText(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Source)target).ActualText = (Telvozo.MyFamilyTree.FlatNote)value;
        }

        /// <summary>
        /// Returns the Source's Notes object itself, which AddNoteToCollection can then add to.
        /// </summary>
        internal static object GetSourceNotes(object target)
        {
            return ((Telvozo.MyFamilyTree.Source)target).Notes;
        }

        /// <summary>
        /// Returns BuildNote's result for the int; the object is not a NoteCollection unless
        /// BuildNote makes it one.
        /// </summary>
        internal static object CreateNoteCollection(int value)
        {
            return BuildNote(value);
        }

        /// <summary>
        /// The target must be a NoteCollection and the value a Telvozo.MyFamilyTree.Note; whatever
        /// Add does with duplicates applies.
        /// </summary>
        internal static void AddNoteToCollection(object target, object value)
        {
            ((Telvozo.MyFamilyTree.NoteCollection)target).Add((Telvozo.MyFamilyTree.Note)value);
        }

        /// <summary>
        /// The target is a Telvozo.MyFamilyTree.SourceRepositoryCitation.
        /// </summary>
        internal static void SetRepositoryCitationCallNumber(object target, object value)
        {
            ((Telvozo.MyFamilyTree.SourceRepositoryCitation)target).CallNumber = (string)value;
        }

        /// <summary>
        /// Passes both arguments to AttachMultimedia in the same order.
        /// </summary>
        internal static void ApplyConfiguredStep(int value, object target)
        {
            AttachMultimedia(value, target);
        }

        /// <summary>
        /// Returns the state that SetAddressFlag writes through SetIsVerified.
        /// </summary>
        internal static bool IsAddressFlagSet(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).GetIsVerified();
        }

        /// <summary>
        /// Name has no setter among these accessors.
        /// </summary>
        internal static int GetAddressName(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).Name;
        }

        internal static void SetRepositoryTitle(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Repository)target).Title = (string)value;
        }

        internal static int GetAddressLine1(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).Address1;
        }

        internal static int GetAddressLine2(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).Address2;
        }

        internal static int GetAddressField1(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).GetCity();
        }

        internal static int GetAddressField2(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).GetRegion();
        }

        /// <summary>
        /// Returns the Repository's Address object itself; setters such as SetAddressPhone then
        /// change it in place.
        /// </summary>
        internal static object GetRepositoryAddress(object target)
        {
            return ((Telvozo.MyFamilyTree.Repository)target).Address;
        }

        internal static int GetAddressPhone(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).Phone;
        }

        /// <summary>
        /// The target is a Telvozo.MyFamilyTree.Address, so a PlaceRecord passed here throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetAddressPhone(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Address)target).Phone = (string)value;
        }

        /// <summary>
        /// Returns the Repository's Notes object itself.
        /// </summary>
        internal static object GetRepositoryNotes(object target)
        {
            return ((Telvozo.MyFamilyTree.Repository)target).Notes;
        }

        internal static int GetAddressNote(object record)
        {
            return ((Genealogy7.GedcomFile.PlaceRecord)record).Note;
        }

        /// <summary>
        /// FileName and Caption have no setters among these accessors.
        /// </summary>
        internal static int GetMediaFileName(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).FileName;
        }

        /// <summary>
        /// Returns the PackagedFile's Properties object itself, which the two
        /// SetPackagedFileProperties* setters then write to.
        /// </summary>
        internal static object GetPackagedFileProperties(object target)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)target).Properties;
        }

        internal static int GetMediaFileCaption(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).Caption;
        }

        internal static void SetPackagedFilePropertiesTitle(object target, object value)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)target).Title = (string)value;
        }

        internal static int GetMediaFileDescription(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).Description;
        }

        /// <summary>
        /// Casts to the Telvozo.MyFamilyTree.IFormattedText interface, so any implementing type
        /// works; SetFlatNoteText writes the same Text property.
        /// </summary>
        internal static object GetFlatNoteText(object target)
        {
            return ((Telvozo.MyFamilyTree.IFormattedText)target).Text;
        }

        internal static void SetPackagedFilePropertiesDescription(object target, object value)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)target).Description = (string)value;
        }

        /// <summary>
        /// Reads GetQuality, which SetMediaFileField8 writes.
        /// </summary>
        internal static int GetMediaFileField1(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).GetQuality();
        }

        internal static int GetMediaFileField2(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).GetDpi();
        }

        internal static int GetMediaFileField3(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).GetScale();
        }

        /// <summary>
        /// Reads GetIsEmbedded, which SetMediaFileFlag2 writes.
        /// </summary>
        internal static bool IsMediaFileFlagSet1(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).GetIsEmbedded();
        }

        /// <summary>
        /// Reads GetIsLocal, which SetMediaFileFlag1 writes.
        /// </summary>
        internal static bool IsMediaFileFlagSet2(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).GetIsLocal();
        }

        internal static int GetMediaFileField4(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).GetRotation();
        }

        /// <summary>
        /// The target must be a Telvozo.MyFamilyTree.Photo; the seven remaining arguments reach
        /// PhotoRotator.ApplyRotationState unchanged and in the same order.
        /// </summary>
        internal static void ForwardToExternalHandler(object target, int first, int second, int third, int fourth, bool firstFlag, bool secondFlag, int fifth)
        {
            App.Photos.PhotoRotator.ApplyRotationState((Telvozo.MyFamilyTree.Photo)target, first, second, third, fourth, firstFlag, secondFlag, fifth);
        }

        /// <summary>
        /// Factory call through Person.NewPersonWithNoName; CreatePersonWithEmptyName uses a
        /// different factory, NewPersonWithEmptyName.
        /// </summary>
        internal static object CreatePersonWithNoName()
        {
            return Telvozo.MyFamilyTree.Person.NewPersonWithNoName();
        }

        /// <summary>
        /// Sex comes back as object while SetBiologySex takes a Telvozo.MyFamilyTree.Sex, so the
        /// caller must convert between them.
        /// </summary>
        internal static object GetPersonRecordSex(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).Sex;
        }

        /// <summary>
        /// Returns the Person's Biology object itself for SetBiologySex to write.
        /// </summary>
        internal static object GetPersonBiology(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Biology;
        }

        internal static void SetBiologySex(object target, Telvozo.MyFamilyTree.Sex value)
        {
            ((Telvozo.MyFamilyTree.Biology)target).Sex = value;
        }

        /// <summary>
        /// Returns the Individual's ID property; the model object's string Id is set separately by
        /// SetObjectId.
        /// </summary>
        internal static int GetPersonRecordId(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).ID;
        }

        internal static int GetPersonRecordField1(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetScale();
        }

        internal static object GetPersonRecordAfn(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).AFN;
        }

        /// <summary>
        /// Works on any ObjectBase-derived target; the value must be a string or null.
        /// </summary>
        internal static void SetObjectId(object target, object value)
        {
            ((Telvozo.MyFamilyTree.ObjectBase)target).Id = (string)value;
        }

        /// <summary>
        /// Sets the Name's IsInitialized property.
        /// </summary>
        internal static void SetNameFlagValue(object target, bool value)
        {
            ((Telvozo.MyFamilyTree.Name)target).IsInitialized = value;
        }

        internal static void SetNameIsPrimary(object target, bool value)
        {
            ((Telvozo.MyFamilyTree.Name)target).IsPrimary = value;
        }

        internal static int GetPersonRecordField2(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetSequence();
        }

        internal static int GetPersonRecordField3(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetOffset();
        }

        /// <summary>
        /// Name setters need a Telvozo.MyFamilyTree.Name target and string values.
        /// </summary>
        internal static void SetNameNames(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Name)target).Names = (string)value;
        }

        internal static int GetPersonRecordSuffix(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).Suffix;
        }

        internal static void SetNameSuffix(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Name)target).Suffix = (string)value;
        }

        internal static int GetPersonRecordPrefix(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).Prefix;
        }

        internal static void SetNameNickname(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Name)target).Nickname = (string)value;
        }

        internal static int GetPersonRecordSurname(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).Surname;
        }

        internal static void SetNameSurname(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Name)target).Surname = (string)value;
        }

        /// <summary>
        /// Passes all four arguments to AddName in the same order, with the NameType as a typed
        /// enum.
        /// </summary>
        internal static void CreateNameWithParts(object person, object names, Telvozo.MyFamilyTree.NameType nameType, object surname)
        {
            AddName(person, names, nameType, surname);
        }

        internal static int GetPersonRecordField4(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetCode();
        }

        /// <summary>
        /// GetModifiedDate returns a DateTime; it can be compared with IsLaterThan and stored with
        /// SetLastSaved.
        /// </summary>
        internal static System.DateTime GetPersonRecordDate(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetModifiedDate();
        }

        /// <summary>
        /// Works on any ObjectBase-derived target.
        /// </summary>
        internal static void SetLastSaved(object target, System.DateTime value)
        {
            ((Telvozo.MyFamilyTree.ObjectBase)target).LastSaved = value;
        }

        internal static int GetPersonRecordField5(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetPosition();
        }

        /// <summary>
        /// Fact setters need a Telvozo.MyFamilyTree.Fact target; the string values are cast, so
        /// null passes.
        /// </summary>
        internal static void SetFactTag(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).Tag = (string)value;
        }

        internal static void SetFactIsPrimary(object target, bool value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).IsPrimary = value;
        }

        internal static void SetFactDetails(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).Details = (string)value;
        }

        /// <summary>
        /// Returns the Person's Facts object itself.
        /// </summary>
        internal static object GetPersonFacts(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Facts;
        }

        internal static int GetPersonRecordField6(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetRank();
        }

        internal static int GetPersonRecordField7(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetIndex();
        }

        internal static int GetPersonRecordField8(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetCount();
        }

        /// <summary>
        /// The four ints go to FormatPlaceWithNote in the same order.
        /// </summary>
        internal static object FormatPlaceParts(int first, int second, int third, int fourth)
        {
            return FormatPlaceWithNote(first, second, third, fourth);
        }

        internal static int GetPersonRecordField9(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetReserved();
        }

        internal static int GetPersonRecordField10(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetVersion();
        }

        internal static int GetPersonRecordField11(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetCounter();
        }

        internal static int GetPersonRecordField12(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetScore();
        }

        internal static int GetPersonRecordField13(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetDepth();
        }

        internal static int GetPersonRecordField14(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetWeight();
        }

        internal static int GetPersonRecordField15(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetSlot();
        }

        internal static int GetPersonRecordField16(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetBucket();
        }

        /// <summary>
        /// Returns the Person's Birth object itself, so Fact setters called on it change that
        /// person.
        /// </summary>
        internal static object GetPersonBirth(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Birth;
        }

        /// <summary>
        /// BirthDate comes back as object; DeathDate is read the same way.
        /// </summary>
        internal static object GetPersonRecordBirthDate(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).BirthDate;
        }

        /// <summary>
        /// Returns the Fact's Citations object itself.
        /// </summary>
        internal static object GetFactCitations(object target)
        {
            return ((Telvozo.MyFamilyTree.Fact)target).Citations;
        }

        internal static int GetPersonRecordField17(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetSpan();
        }

        internal static object GetPersonDeath(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Death;
        }

        internal static object GetPersonRecordDeathDate(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).DeathDate;
        }

        /// <summary>
        /// The value must be a Telvozo.MyFamilyTree.CustomDate at run time.
        /// </summary>
        internal static void SetFactDate(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).FactDate = (Telvozo.MyFamilyTree.CustomDate)value;
        }

        /// <summary>
        /// The target must be a Telvozo.MyFamilyTree.Place, not a PlaceRecord.
        /// </summary>
        internal static void SetPlaceDescription(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Place)target).Description = (string)value;
        }

        internal static int GetPersonRecordField18(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetMass();
        }

        internal static void SetFactCause(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).Cause = (string)value;
        }

        /// <summary>
        /// GetUpdateDate's result is returned as object, so a value type would be boxed.
        /// </summary>
        internal static object GetPersonRecordField19(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetUpdateDate();
        }

        internal static int GetPersonRecordField20(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetPivot();
        }

        /// <summary>
        /// Plain bool assignment on the Person.
        /// </summary>
        internal static void SetPersonIsLiving(object target, bool value)
        {
            ((Telvozo.MyFamilyTree.Person)target).IsLiving = value;
        }

        internal static object GetPersonRecordField21(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetEventDate();
        }

        internal static int GetPersonRecordField22(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetGap();
        }

        /// <summary>
        /// EventType is a plain int property, unlike the method-based numbered fields around it.
        /// </summary>
        internal static int GetPersonRecordEventType(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).EventType;
        }

        /// <summary>
        /// Despite the Event prefix, this reads GetSerial from a
        /// Genealogy7.GedcomFile.HeaderRecord.
        /// </summary>
        internal static int GetEventRecordField(object record)
        {
            return ((Genealogy7.GedcomFile.HeaderRecord)record).GetSerial();
        }

        internal static void SetFactTagType(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).TagType = (string)value;
        }

        /// <summary>
        /// Returns the Fact's PlaceDetails object itself.
        /// </summary>
        internal static object GetFactPlaceDetails(object target)
        {
            return ((Telvozo.MyFamilyTree.Fact)target).PlaceDetails;
        }

        internal static object GetPersonRecordField23(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetLastSeen();
        }

        internal static int GetPersonRecordField24(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetRatio();
        }

        /// <summary>
        /// The int goes to ReadTemple and its result is returned unchanged.
        /// </summary>
        internal static object ConvertIntToPlaceObject(int value)
        {
            return ReadTemple(value);
        }

        internal static object GetPersonRecordField25(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetFirstSeen();
        }

        /// <summary>
        /// ReligiousAffiliation and Temple are separate string properties on Fact.
        /// </summary>
        internal static void SetFactReligiousAffiliation(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).ReligiousAffiliation = (string)value;
        }

        internal static void SetFactTemple(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).Temple = (string)value;
        }

        internal static int GetPersonRecordNote(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).Note;
        }

        /// <summary>
        /// Writes Text through the IFormattedText interface, matching GetFlatNoteText.
        /// </summary>
        internal static void SetFlatNoteText(object target, object value)
        {
            ((Telvozo.MyFamilyTree.IFormattedText)target).Text = (string)value;
        }

        /// <summary>
        /// Returns the Person's Story object itself.
        /// </summary>
        internal static object GetPersonStory(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Story;
        }

        internal static int GetPersonRecordField26(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetExtent();
        }

        /// <summary>
        /// Reports the Address's own IsEmpty property.
        /// </summary>
        internal static bool IsAddressEmpty(object target)
        {
            return ((Telvozo.MyFamilyTree.Address)target).IsEmpty;
        }

        /// <summary>
        /// The value must be a Telvozo.MyFamilyTree.Address at run time.
        /// </summary>
        internal static void SetFactAddress(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).Address = (Telvozo.MyFamilyTree.Address)value;
        }

        /// <summary>
        /// Returns the Person's Citations object itself.
        /// </summary>
        internal static object GetPersonCitations(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Citations;
        }

        internal static int GetPersonRecordField27(object record)
        {
            return ((Genealogy7.GedcomFile.Individual)record).GetTally();
        }

        /// <summary>
        /// DateTime comparison uses ticks only and ignores Kind, so equal instants give false and a
        /// Utc value is not converted before comparing with a Local one.
        /// </summary>
        internal static bool IsLaterThan(System.DateTime first, System.DateTime second)
        {
            return first > second;
        }

        /// <summary>
        /// The DNA getters read a Genealogy7.GedcomFile.ChangeLog record; the dates come from
        /// GetTimestamp and GetLastUpdated.
        /// </summary>
        internal static System.DateTime GetDnaRecordDate(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetTimestamp();
        }

        internal static int GetDnaRecordField1(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetCursor();
        }

        /// <summary>
        /// YDNA and MtDNA each have their own Haplogroup setter and need the matching target type.
        /// </summary>
        internal static void SetYdnaHaplogroup(object target, object value)
        {
            ((Telvozo.MyFamilyTree.YDNA)target).Haplogroup = (string)value;
        }

        internal static int GetDnaRecordField2(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetFloor();
        }

        /// <summary>
        /// Returns the DNATest's Notes object itself.
        /// </summary>
        internal static object GetDnaTestNotes(object target)
        {
            return ((Telvozo.MyFamilyTree.DNATest)target).Notes;
        }

        internal static int GetDnaRecordField3(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetCeiling();
        }

        internal static System.DateTime GetDnaRecordSecondDate(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetLastUpdated();
        }

        internal static int GetDnaRecordField4(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetBias();
        }

        internal static void SetMtDnaHaplogroup(object target, object value)
        {
            ((Telvozo.MyFamilyTree.MtDNA)target).Haplogroup = (string)value;
        }

        internal static int GetDnaRecordField5(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetSpread();
        }

        /// <summary>
        /// string.Concat treats null as empty: (null, "x") gives "x" and (null, null) gives "";
        /// non-string arguments throw InvalidCastException.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// DNATest Name and Description take strings.
        /// </summary>
        internal static void SetDnaTestName(object target, object value)
        {
            ((Telvozo.MyFamilyTree.DNATest)target).Name = (string)value;
        }

        internal static int GetDnaRecordField6(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetTail();
        }

        internal static int GetDnaRecordField7(object record)
        {
            return ((Genealogy7.GedcomFile.ChangeLog)record).GetAnchor();
        }

        internal static void SetDnaTestDescription(object target, object value)
        {
            ((Telvozo.MyFamilyTree.DNATest)target).Description = (string)value;
        }

        /// <summary>
        /// Family getters read a Genealogy7.GedcomFile.Family2; Wife and Husband are plain int
        /// properties.
        /// </summary>
        internal static int GetFamilyWife(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).Wife;
        }

        /// <summary>
        /// Nothing is cached, so every call asks AppEnvironment.GuidEncoder.NewGuidString for a new
        /// value.
        /// </summary>
        internal static object CreateDefaultValue()
        {
            return AppEnvironment.GuidEncoder.NewGuidString();
        }

        internal static int GetFamilyHusband(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).Husband;
        }

        internal static int GetFamilyField1(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).GetQuorum();
        }

        internal static int GetFamilyField2(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).GetWeight();
        }

        internal static int GetFamilyField3(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).GetGap();
        }

        internal static int GetFamilyField4(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).GetTally();
        }

        /// <summary>
        /// MarriageDate comes back as object, like the Individual date getters.
        /// </summary>
        internal static object GetFamilyMarriageDate(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).MarriageDate;
        }

        internal static int GetFamilyField5(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).GetRank();
        }

        /// <summary>
        /// Marks a Fact as belonging to a family rather than a person.
        /// </summary>
        internal static void SetFactIsFamily(object target, bool value)
        {
            ((Telvozo.MyFamilyTree.Fact)target).IsFamily = value;
        }

        /// <summary>
        /// GetLastChange's result is returned as object.
        /// </summary>
        internal static object GetFamilyField6(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).GetLastChange();
        }

        internal static int GetFamilyField7(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).GetShift();
        }

        internal static int GetFamilyNote(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).Note;
        }

        /// <summary>
        /// Uses Person.NewPersonWithEmptyName, a different factory from CreatePersonWithNoName.
        /// </summary>
        internal static object CreatePersonWithEmptyName()
        {
            return Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
        }

        /// <summary>
        /// The target must be a Telvozo.MyFamilyTree.Privacy.
        /// </summary>
        internal static void SetPrivacyIsPrivate(object target, bool value)
        {
            ((Telvozo.MyFamilyTree.Privacy)target).IsPrivate = value;
        }

        /// <summary>
        /// Status comes back as object; a value like this can be given to ResolveChildStatus.
        /// </summary>
        internal static object GetFamilyStatus(object record)
        {
            return ((Genealogy7.GedcomFile.Family2)record).Status;
        }

        /// <summary>
        /// Child-link getters read a Genealogy7.GedcomFile.FamilyEvent; this one returns
        /// GetIsHidden.
        /// </summary>
        internal static bool IsChildLinkFlagSet(object record)
        {
            return ((Genealogy7.GedcomFile.FamilyEvent)record).GetIsHidden();
        }

        internal static object GetChildLinkField1(object record)
        {
            return ((Genealogy7.GedcomFile.FamilyEvent)record).GetPlace();
        }

        /// <summary>
        /// Returns ParseChildStatus's result as a typed FamilyChildStatus.
        /// </summary>
        internal static Telvozo.MyFamilyTree.FamilyChildStatus ResolveChildStatus(object value)
        {
            return ParseChildStatus(value);
        }

        internal static int GetChildLinkField2(object record)
        {
            return ((Genealogy7.GedcomFile.FamilyEvent)record).GetOrder();
        }

        internal static object GetChildLinkField3(object record)
        {
            return ((Genealogy7.GedcomFile.FamilyEvent)record).GetEventDate();
        }

        internal static int GetChildLinkField4(object record)
        {
            return ((Genealogy7.GedcomFile.FamilyEvent)record).GetSerial();
        }

        /// <summary>
        /// The value goes through Localization2.TextMap.Translate unchanged, and the result is
        /// returned as object.
        /// </summary>
        internal static object ProcessThroughTranslator(object value)
        {
            return Localization2.TextMap.Translate(value);
        }

        /// <summary>
        /// The cast needs exactly List&lt;Genealogy7.GedcomFile.ContactRecord&gt;; an array or
        /// another list type throws InvalidCastException.
        /// </summary>
        internal static int GetContactListCount(object list)
        {
            return ((System.Collections.Generic.List<Genealogy7.GedcomFile.ContactRecord>)list).Count;
        }

        internal static int GetContactField1(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).GetId();
        }

        internal static int GetContactField2(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).GetCount();
        }

        internal static int GetContactField3(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).GetMark();
        }

        internal static int GetContactField4(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).GetIndex();
        }

        internal static int GetContactField5(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).GetSlot();
        }

        internal static int GetContactEmail(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).Email;
        }

        /// <summary>
        /// Writes Email on a Telvozo.MyFamilyTree.Address, not on a ContactRecord.
        /// </summary>
        internal static void SetAddressEmail(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Address)target).Email = (string)value;
        }

        internal static int GetContactPhone(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).Phone;
        }

        internal static int GetContactField6(object record)
        {
            return ((Genealogy7.GedcomFile.ContactRecord)record).GetPage();
        }

        /// <summary>
        /// Date getters read a Genealogy7.GedcomFile.GedcomDate; Day has a getter here but no
        /// setter.
        /// </summary>
        internal static int GetDateRecordField1(object record)
        {
            return ((Genealogy7.GedcomFile.GedcomDate)record).GetOffset();
        }

        /// <summary>
        /// The int goes to ResolveCodeName; the result is returned unchanged.
        /// </summary>
        internal static object ConvertIntToDateObject(int value)
        {
            return ResolveCodeName(value);
        }

        /// <summary>
        /// The target must be a Telvozo.MyFamilyTree.CustomDate.
        /// </summary>
        internal static void SetCustomDateDescriptor(object target, Telvozo.MyFamilyTree.DateDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).DateDescriptor = value;
        }

        internal static int GetDateRecordDay(object record)
        {
            return ((Genealogy7.GedcomFile.GedcomDate)record).Day;
        }

        internal static bool GetDateRecordIsText(object record)
        {
            return ((Genealogy7.GedcomFile.GedcomDate)record).IsText;
        }

        internal static void SetCustomDateText(object target, object value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).Text = (string)value;
        }

        internal static int GetDateRecordYear(object record)
        {
            return ((Genealogy7.GedcomFile.GedcomDate)record).Year;
        }

        /// <summary>
        /// Both typed arguments go to DateConversion.DateHelper.ToCustomDate and its result comes
        /// back as object.
        /// </summary>
        internal static object ResolveCalendarDate(Telvozo.MyFamilyTree.CalendarDescriptor descriptor, Telvozo.MyFamilyTree.CalendarDate date)
        {
            return DateConversion.DateHelper.ToCustomDate(descriptor, date);
        }

        internal static int GetDateRecordType(object record)
        {
            return ((Genealogy7.GedcomFile.GedcomDate)record).Type;
        }

        /// <summary>
        /// PrimaryImageId takes a string, such as an Id read back with GetObjectId.
        /// </summary>
        internal static void SetPersonPrimaryImageId(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Person)target).PrimaryImageId = (string)value;
        }

        /// <summary>
        /// Reads GetSerial, which SetMediaFileField2 writes.
        /// </summary>
        internal static int GetMediaFileField6(object record)
        {
            return ((Genealogy7.GedcomFile.MediaFile)record).GetSerial();
        }

        /// <summary>
        /// StringBuilder.Clear sets Length to 0 and returns the same builder, so calls can be
        /// chained.
        /// </summary>
        internal static object ClearStringBuilder(object builder)
        {
            return ((System.Text.StringBuilder)builder).Clear();
        }

        /// <summary>
        /// The cast needs exactly List&lt;Genealogy7.GedcomFile.LinkRecord&gt;.
        /// </summary>
        internal static int GetNoteRecordListCount(object list)
        {
            return ((System.Collections.Generic.List<Genealogy7.GedcomFile.LinkRecord>)list).Count;
        }

        internal static int GetNoteRecordField1(object record)
        {
            return ((Genealogy7.GedcomFile.LinkRecord)record).GetLinkId();
        }

        /// <summary>
        /// GetLinkText's result is returned as object; AppendToStringBuilder expects a string.
        /// </summary>
        internal static object GetNoteRecordField2(object record)
        {
            return ((Genealogy7.GedcomFile.LinkRecord)record).GetLinkText();
        }

        /// <summary>
        /// Appending a null string adds nothing, and the same builder is returned for chaining.
        /// </summary>
        internal static object AppendToStringBuilder(object builder, object value)
        {
            return ((System.Text.StringBuilder)builder).Append((string)value);
        }

        /// <summary>
        /// Calls Startup.Bootstrapper.ResetData with no arguments.
        /// </summary>
        internal static void InvokeDataReset()
        {
            Startup.Bootstrapper.ResetData();
        }

        /// <summary>
        /// NameType is typed here, while CreateNameWithParts passes a NameType through AddName
        /// instead.
        /// </summary>
        internal static void SetNameNameType(object target, Telvozo.MyFamilyTree.NameType value)
        {
            ((Telvozo.MyFamilyTree.Name)target).NameType = value;
        }
    }
}
