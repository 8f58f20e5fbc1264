/*
 * Static adapters let the archive loader work on its record types through plain object references.
 * Each method casts its first argument to one concrete type from Genealogy6.GedcomFile or
 * Telvozo.MyFamilyTree, then reads one member, writes one member, or calls one method on it. The
 * Genealogy6 side is both written (RepositoryRecord, CitationRecord, MultimediaRecord,
 * SubmitterRecord, MediaFile, GedcomDate) and read (Individual, Family2, ResearchTask,
 * SourceRecord, IndexData and others), mostly as int values, while the Telvozo-side setters write
 * strings, dates, flags and enums onto Task, Person, Fact, Source, Repository, Address and DNATest
 * objects. A smaller group forwards unchanged to other ArchiveLoader members or to library helpers
 * for names, dates, places, facts, GUID strings, translation and string work. No field is declared
 * here, so the methods keep no state and impose no call order.
 */
namespace App.Archive {
    using System;
    
    
    internal partial class ArchiveLoader {
        /// <summary>
        /// Every accessor in this file casts a with an explicit cast. An object of another type
        /// throws InvalidCastException, and a null a throws NullReferenceException as soon as the
        /// member is reached. No accessor checks b for range or content, so zero, negative or
        /// oversized values are stored exactly as passed.
        /// </summary>
        internal static void SetAddress1(object a, int b) {
            ((Genealogy6.GedcomFile.RepositoryRecord)(a)).Address1 = b;
        }
        
        /// <summary>
        /// Address1 and Address2 are plain int properties on RepositoryRecord. GetAddress1Value
        /// later reads the same Address1 property back.
        /// </summary>
        internal static void SetAddress2(object a, int b) {
            ((Genealogy6.GedcomFile.RepositoryRecord)(a)).Address2 = b;
        }
        
        /// <summary>
        /// The value lands through RepositoryRecord.SetCity, not through a property.
        /// GetAddressCodeB reads it back through GetCity, so trace this value by those two method
        /// names.
        /// </summary>
        internal static void SetRegion(object a, int b) {
            ((Genealogy6.GedcomFile.RepositoryRecord)(a)).SetCity(b);
        }
        
        /// <summary>
        /// The int goes to RepositoryRecord.SetPostalCode, a method call rather than a property
        /// assignment.
        /// </summary>
        internal static void SetCountry(object a, int b) {
            ((Genealogy6.GedcomFile.RepositoryRecord)(a)).SetPostalCode(b);
        }
        
        /// <summary>
        /// The bool is handed to SetIsActive on the repository record. No int conversion or default
        /// is applied here.
        /// </summary>
        internal static void SetAddressFlag(object a, bool b) {
            ((Genealogy6.GedcomFile.RepositoryRecord)(a)).SetIsActive(b);
        }
        
        /// <summary>
        /// From here to SetPrivateText, each CitationRecord setter forwards b to one distinct
        /// setter or property. The numbered Order methods are separate members, so SetEventStatus
        /// (SetOrder), SetEventCode (SetOrder2) and SetEventRank (SetOrder8) each write a different
        /// slot.
        /// </summary>
        internal static void SetEventOrder(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetSequence(b);
        }
        
        internal static void SetEventStatus(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder(b);
        }
        
        internal static void SetEventCode(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder2(b);
        }
        
        internal static void SetEventRank(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder8(b);
        }
        
        /// <summary>
        /// b is cast to GedcomDate before it is assigned to Date1, so a b of any other type throws
        /// InvalidCastException. SetSecondDate fills Date2 the same way, and the two dates are set
        /// independently with no ordering check between them.
        /// </summary>
        internal static void SetFirstDate(object a, object b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).Date1 = ((Genealogy6.GedcomFile.GedcomDate)(b));
        }
        
        /// <summary>
        /// Duration, start, end and span go to SetOrder3, SetOrder5, SetOrder6 and SetOrder7, one
        /// method each, with no check that start comes before end.
        /// </summary>
        internal static void SetEventDuration(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder3(b);
        }
        
        internal static void SetEventStart(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder5(b);
        }
        
        internal static void SetEventEnd(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder6(b);
        }
        
        internal static void SetEventSpan(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder7(b);
        }
        
        /// <summary>
        /// Citation is a plain int property, written without any lookup of what the number refers
        /// to.
        /// </summary>
        internal static void SetCitation(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).Citation = b;
        }
        
        internal static void SetSecondDate(object a, object b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).Date2 = ((Genealogy6.GedcomFile.GedcomDate)(b));
        }
        
        /// <summary>
        /// Level and weight go through SetOrder11 and SetOrder15 on the citation record.
        /// </summary>
        internal static void SetEventLevel(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder11(b);
        }
        
        internal static void SetEventWeight(object a, int b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).SetOrder15(b);
        }
        
        /// <summary>
        /// A string b is stored as is, and that includes null. Any non-string b throws
        /// InvalidCastException before Type changes. SetPrivateText treats Private the same way.
        /// </summary>
        internal static void SetEventType(object a, object b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).Type = ((string)(b));
        }
        
        internal static void SetPrivateText(object a, object b) {
            ((Genealogy6.GedcomFile.CitationRecord)(a)).Private = ((string)(b));
        }
        
        /// <summary>
        /// The MultimediaRecord setters take int, byte or short to match each target member. C#
        /// will not narrow an int argument to byte or short implicitly, so any caller holding a
        /// wider number must cast it before calling.
        /// </summary>
        internal static void SetRecordFlag1(object a, int b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Flag1 = b;
        }
        
        internal static void SetRecordFlag2(object a, int b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Flag2 = b;
        }
        
        internal static void SetRecordFlag3(object a, int b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Flag3 = b;
        }
        
        /// <summary>
        /// ShortTitle and Abbreviation are int properties here, not strings.
        /// </summary>
        internal static void SetShortTitle(object a, int b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).ShortTitle = b;
        }
        
        internal static void SetAbbreviation(object a, int b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Abbreviation = b;
        }
        
        /// <summary>
        /// The value is stored through MultimediaRecord.SetOrder. GetRecordCodeA reads the same
        /// record type through GetOrder.
        /// </summary>
        internal static void SetRecordLimit(object a, int b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).SetOrder(b);
        }
        
        /// <summary>
        /// Privacy is a byte, so only 0 to 255 can reach it.
        /// </summary>
        internal static void SetPrivacy(object a, byte b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Privacy = b;
        }
        
        /// <summary>
        /// SetRecordDay writes the Date member, while SetRecordMonth goes through SetFlag4. Both
        /// take a byte.
        /// </summary>
        internal static void SetRecordDay(object a, byte b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Date = b;
        }
        
        internal static void SetRecordMonth(object a, byte b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).SetFlag4(b);
        }
        
        /// <summary>
        /// Type takes a string; null is stored as null, and a non-string throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetRecordType(object a, object b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Type = ((string)(b));
        }
        
        internal static void SetRecordFlag6(object a, byte b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Flag6 = b;
        }
        
        /// <summary>
        /// Id is a short. A caller that narrows an int in the default unchecked context gets
        /// wrap-around first, for example 40000 becomes -25536 before it arrives here.
        /// </summary>
        internal static void SetRecordId(object a, short b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Id = b;
        }
        
        internal static void SetRecordFlag9(object a, short b) {
            ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Flag9 = b;
        }
        
        /// <summary>
        /// SetContactPart1 to SetContactPart5 go to SetOrder through SetOrder5 in step.
        /// SetContactPart6 goes to SetOrder7, and no setter here calls SetOrder6 on a
        /// SubmitterRecord, while GetContactCodeD reads GetOrder6.
        /// </summary>
        internal static void SetContactPart1(object a, int b) {
            ((Genealogy6.GedcomFile.SubmitterRecord)(a)).SetOrder(b);
        }
        
        internal static void SetContactPart2(object a, int b) {
            ((Genealogy6.GedcomFile.SubmitterRecord)(a)).SetOrder2(b);
        }
        
        internal static void SetContactPart3(object a, int b) {
            ((Genealogy6.GedcomFile.SubmitterRecord)(a)).SetOrder3(b);
        }
        
        internal static void SetContactPart4(object a, int b) {
            ((Genealogy6.GedcomFile.SubmitterRecord)(a)).SetOrder4(b);
        }
        
        internal static void SetContactPart5(object a, int b) {
            ((Genealogy6.GedcomFile.SubmitterRecord)(a)).SetOrder5(b);
        }
        
        /// <summary>
        /// Email on SubmitterRecord is an int property.
        /// </summary>
        internal static void SetEmail(object a, int b) {
            ((Genealogy6.GedcomFile.SubmitterRecord)(a)).Email = b;
        }
        
        internal static void SetContactPart6(object a, int b) {
            ((Genealogy6.GedcomFile.SubmitterRecord)(a)).SetOrder7(b);
        }
        
        /// <summary>
        /// MediaFile part 1 uses SetSequence, and parts 2 to 6 use SetOrder, SetOrder2, SetOrder3,
        /// SetOrder4 and SetOrder6. FileName, Caption, Width and Height are plain properties
        /// instead.
        /// </summary>
        internal static void SetMediaPart1(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetSequence(b);
        }
        
        internal static void SetMediaPart2(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetOrder(b);
        }
        
        internal static void SetMediaPart3(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetOrder2(b);
        }
        
        /// <summary>
        /// FileName and Caption are ints. GetMediaCaption reads back the same Caption property.
        /// </summary>
        internal static void SetFileName(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).FileName = b;
        }
        
        internal static void SetCaption(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).Caption = b;
        }
        
        internal static void SetMediaPart4(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetOrder3(b);
        }
        
        /// <summary>
        /// MultimediaType accepts any string including null. Nothing checks it against a list of
        /// known types.
        /// </summary>
        internal static void SetMultimediaType(object a, object b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).MultimediaType = ((string)(b));
        }
        
        internal static void SetMediaPart5(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetOrder4(b);
        }
        
        /// <summary>
        /// These two bools reach MediaFile through SetIsReady and SetIsFlagged.
        /// </summary>
        internal static void SetMediaFlagA(object a, bool b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetIsReady(b);
        }
        
        internal static void SetMediaFlagB(object a, bool b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetIsFlagged(b);
        }
        
        /// <summary>
        /// Width and Height accept any int, including zero or negative values.
        /// </summary>
        internal static void SetWidth(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).Width = b;
        }
        
        internal static void SetHeight(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).Height = b;
        }
        
        internal static void SetMediaPart6(object a, int b) {
            ((Genealogy6.GedcomFile.MediaFile)(a)).SetOrder6(b);
        }
        
        /// <summary>
        /// IsText, Year, Month, Day and Type on GedcomDate are properties, and the calendar part
        /// goes through SetCalendar. The matching readers are GetDateIsText, GetDateYear,
        /// GetDateMonth, GetDateDay and GetDateCodeB (GetCalendar).
        /// </summary>
        internal static void SetIsText(object a, bool b) {
            ((Genealogy6.GedcomFile.GedcomDate)(a)).IsText = b;
        }
        
        /// <summary>
        /// Math.Floor rounds toward negative infinity, so 2.7 gives 2 and -2.3 gives -3. NaN and
        /// infinities come back unchanged. The result stays a double, and any conversion to int is
        /// left to the caller.
        /// </summary>
        internal static double FloorDouble(double a) {
            return System.Math.Floor(((double)(a)));
        }
        
        /// <summary>
        /// No calendar validation is done: a month of 13 or a day of 0 is stored as given.
        /// </summary>
        internal static void SetYear(object a, int b) {
            ((Genealogy6.GedcomFile.GedcomDate)(a)).Year = b;
        }
        
        internal static void SetMonth(object a, int b) {
            ((Genealogy6.GedcomFile.GedcomDate)(a)).Month = b;
        }
        
        internal static void SetDay(object a, int b) {
            ((Genealogy6.GedcomFile.GedcomDate)(a)).Day = b;
        }
        
        internal static void SetDateType(object a, int b) {
            ((Genealogy6.GedcomFile.GedcomDate)(a)).Type = b;
        }
        
        /// <summary>
        /// The int goes to GedcomDate.SetCalendar. GetDateCodeB reads it back through GetCalendar.
        /// </summary>
        internal static void SetDatePart(object a, int b) {
            ((Genealogy6.GedcomFile.GedcomDate)(a)).SetCalendar(b);
        }
        
        /// <summary>
        /// Forwards the int straight to GetText and returns its result typed as object. No record
        /// is built in this method, and whatever GetText does with an unknown code is what the
        /// caller sees.
        /// </summary>
        internal static object CreateRecordByCode(int a) {
            return GetText(a);
        }
        
        /// <summary>
        /// ResetStateA to ResetStateF each call one import or load step, with no arguments and no
        /// return value: ImportAuthors, ImportRepositories, ImportSources, ImportRecords,
        /// ImportRemaining and LoadTasks. The wrappers themselves enforce no sequence.
        /// </summary>
        internal static void ResetStateA() {
            ImportAuthors();
        }
        
        internal static void ResetStateB() {
            ImportRepositories();
        }
        
        internal static void ResetStateC() {
            ImportSources();
        }
        
        internal static void ResetStateD() {
            ImportRecords();
        }
        
        internal static void ResetStateE() {
            ImportRemaining();
        }
        
        internal static void ResetStateF() {
            LoadTasks();
        }
        
        /// <summary>
        /// The ResearchTask readers return raw ints such as Id, Item, Note, Comment, Location,
        /// Source and Category. They are handed back as-is, with no lookup or validation in this
        /// file.
        /// </summary>
        internal static int GetTaskId(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Id;
        }
        
        internal static int GetTaskItem(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Item;
        }
        
        /// <summary>
        /// Task setters take strings out of object. A null b sets the property to null rather than
        /// throwing; a non-string throws InvalidCastException.
        /// </summary>
        internal static void SetTaskTitle(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).Title = ((string)(b));
        }
        
        /// <summary>
        /// Returns ResearchTask.Date typed as object. GetTaskDateBoxed and SetTaskOpenDate are the
        /// other steps that deal with task dates.
        /// </summary>
        internal static object GetTaskDate(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Date;
        }
        
        /// <summary>
        /// Forwards to ConvertTaskDate, and whatever it returns is passed back untouched.
        /// </summary>
        internal static object GetTaskDateBoxed(object a) {
            return ConvertTaskDate(a);
        }
        
        /// <summary>
        /// b must be a CustomDate or null. OpenDate, ReviewDate and ClosedDate on Task are filled
        /// by three separate setters, with no check that they are in date order.
        /// </summary>
        internal static void SetTaskOpenDate(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).OpenDate = ((Telvozo.MyFamilyTree.CustomDate)(b));
        }
        
        /// <summary>
        /// Reads through ResearchTask.GetStartDate, a method call rather than the Date property.
        /// </summary>
        internal static object GetTaskDateDetail(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).GetStartDate();
        }
        
        internal static void SetTaskReviewDate(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).ReviewDate = ((Telvozo.MyFamilyTree.CustomDate)(b));
        }
        
        internal static void SetTaskClosedDate(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).ClosedDate = ((Telvozo.MyFamilyTree.CustomDate)(b));
        }
        
        internal static int GetTaskNote(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Note;
        }
        
        internal static void SetTaskDescription(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).Description = ((string)(b));
        }
        
        internal static int GetTaskComment(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Comment;
        }
        
        /// <summary>
        /// Forwards the int to ReadTaskText and returns its result typed as object. No task object
        /// is created here.
        /// </summary>
        internal static object CreateTaskBoxed(int a) {
            return ReadTaskText(a);
        }
        
        internal static void SetTaskResults(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).Results = ((string)(b));
        }
        
        internal static int GetTaskLocation(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Location;
        }
        
        internal static void SetTaskLocation(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).Location = ((string)(b));
        }
        
        /// <summary>
        /// Reads the ResearchTask value exposed through GetOrder.
        /// </summary>
        internal static int GetTaskCode(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).GetOrder();
        }
        
        /// <summary>
        /// Returns true for null, for an empty string and for a string of only spaces or tabs; " a
        /// " gives false. IsEmptyString differs by treating whitespace-only text as present.
        /// </summary>
        internal static bool IsBlankText(object a) {
            return string.IsNullOrWhiteSpace(((string)(a)));
        }
        
        /// <summary>
        /// CustomUniqueId.Id and Type are set from strings here, and SetUniqueIdKind sets the Kind
        /// enum. Each of the three is written on its own.
        /// </summary>
        internal static void SetUniqueIdValue(object a, object b) {
            ((Telvozo.MyFamilyTree.CustomUniqueId)(a)).Id = ((string)(b));
        }
        
        internal static void SetUniqueIdType(object a, object b) {
            ((Telvozo.MyFamilyTree.CustomUniqueId)(a)).Type = ((string)(b));
        }
        
        /// <summary>
        /// Completed is read as a bool directly, so no int-to-flag conversion is needed.
        /// </summary>
        internal static bool GetTaskCompleted(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Completed;
        }
        
        /// <summary>
        /// Takes the TaskPriority enum directly, while GetTaskPriority reads the source priority as
        /// a byte. This method does no conversion between the two.
        /// </summary>
        internal static void SetTaskPriority(object a, Telvozo.MyFamilyTree.TaskPriority value) {
            ((Telvozo.MyFamilyTree.Task)(a)).Priority = value;
        }
        
        internal static byte GetTaskPriority(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Priority;
        }
        
        /// <summary>
        /// Returns CultureInfo.InvariantCulture typed as object. That culture formats numbers the
        /// same way on every machine, so 1.5 prints as "1.5" regardless of the user's locale.
        /// </summary>
        internal static object GetInvariantCulture() {
            return System.Globalization.CultureInfo.InvariantCulture;
        }
        
        internal static void SetTaskCustomPriority(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).CustomPriority = ((string)(b));
        }
        
        internal static int GetTaskCategory(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Category;
        }
        
        /// <summary>
        /// Reads Category from a CategoryRecord, unlike GetTaskCategory, which reads it from a
        /// ResearchTask.
        /// </summary>
        internal static int GetTaskCategoryOfRecord(object a) {
            return ((Genealogy6.GedcomFile.CategoryRecord)(a)).Category;
        }
        
        internal static void SetTaskCategory(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).Category = ((string)(b));
        }
        
        /// <summary>
        /// PersonId comes from an AssociationRecord as an int.
        /// </summary>
        internal static int GetPersonId(object a) {
            return ((Genealogy6.GedcomFile.AssociationRecord)(a)).PersonId;
        }
        
        /// <summary>
        /// MoveNext returns false once the enumerator passes the last item, and for an empty
        /// sequence the first call already returns false. Current is only valid after a call that
        /// returned true. The non-generic IEnumerator cast accepts any enumerator.
        /// </summary>
        internal static bool AdvanceEnumerator(object a) {
            return ((System.Collections.IEnumerator)(a)).MoveNext();
        }
        
        /// <summary>
        /// Casts to IDisposable, so an enumerator that does not implement it throws
        /// InvalidCastException. Every generic IEnumerator&lt;T&gt; inherits IDisposable and
        /// passes.
        /// </summary>
        internal static void DisposeEnumerator(object a) {
            ((System.IDisposable)(a)).Dispose();
        }
        
        internal static object GetRepositoryTitle(object a) {
            return ((Telvozo.MyFamilyTree.Repository)(a)).Title;
        }
        
        /// <summary>
        /// RepositoryId on Task is a string; SetTaskSourceId writes SourceId the same way.
        /// </summary>
        internal static void SetTaskRepositoryId(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).RepositoryId = ((string)(b));
        }
        
        internal static int GetTaskSource(object a) {
            return ((Genealogy6.GedcomFile.ResearchTask)(a)).Source;
        }
        
        internal static object GetSourceTitle(object a) {
            return ((Telvozo.MyFamilyTree.Source)(a)).Title;
        }
        
        internal static void SetTaskSourceId(object a, object b) {
            ((Telvozo.MyFamilyTree.Task)(a)).SourceId = ((string)(b));
        }
        
        /// <summary>
        /// IsPrimary on Author is set from the bool as given. Nothing here clears the flag on other
        /// authors.
        /// </summary>
        internal static void SetAuthorIsPrimary(object a, bool value) {
            ((Telvozo.MyFamilyTree.Author)(a)).IsPrimary = value;
        }
        
        /// <summary>
        /// Reads through ContactDetails.GetFirstName, which returns an int rather than text.
        /// </summary>
        internal static int GetContactCode(object a) {
            return ((Genealogy6.GedcomFile.ContactDetails)(a)).GetFirstName();
        }
        
        /// <summary>
        /// Passes the three ints to GetName in the same order, part1 first, and returns its result
        /// typed as object.
        /// </summary>
        internal static object BuildNameFromParts(int part1, int part2, int part3) {
            return GetName(part1, part2, part3);
        }
        
        internal static void SetAuthorName(object a, object b) {
            ((Telvozo.MyFamilyTree.Author)(a)).Name = ((string)(b));
        }
        
        /// <summary>
        /// Returns the Author's Address typed as object. SetAddressEmail, SetAddressDetails and
        /// SetAddressPhone each need an Address for their first argument.
        /// </summary>
        internal static object GetAuthorAddress(object a) {
            return ((Telvozo.MyFamilyTree.Author)(a)).Address;
        }
        
        /// <summary>
        /// The ContactDetails readers (Address2, GetPostalCode, Phone, Email, AFN) all return ints.
        /// </summary>
        internal static int GetAddress2Value(object a) {
            return ((Genealogy6.GedcomFile.ContactDetails)(a)).Address2;
        }
        
        internal static int GetAddressCodeA(object a) {
            return ((Genealogy6.GedcomFile.ContactDetails)(a)).GetPostalCode();
        }
        
        internal static int GetPhone(object a) {
            return ((Genealogy6.GedcomFile.ContactDetails)(a)).Phone;
        }
        
        internal static int GetEmail(object a) {
            return ((Genealogy6.GedcomFile.ContactDetails)(a)).Email;
        }
        
        internal static void SetAddressEmail(object a, object b) {
            ((Telvozo.MyFamilyTree.Address)(a)).Email = ((string)(b));
        }
        
        internal static int GetAfnCode(object a) {
            return ((Genealogy6.GedcomFile.ContactDetails)(a)).AFN;
        }
        
        internal static void SetUniqueIdKind(object a, Telvozo.MyFamilyTree.IdKind value) {
            ((Telvozo.MyFamilyTree.CustomUniqueId)(a)).Kind = value;
        }
        
        /// <summary>
        /// Returns DataCollection.AuthorCollection typed as object.
        /// </summary>
        internal static object GetAuthorCollection(object a) {
            return ((Telvozo.MyFamilyTree.DataCollection)(a)).AuthorCollection;
        }
        
        /// <summary>
        /// Returns SourceRecord.GetIsPrivate, the same bool that is read here under this method's
        /// name.
        /// </summary>
        internal static bool HasOwnerFlag(object a) {
            return ((Genealogy6.GedcomFile.SourceRecord)(a)).GetIsPrivate();
        }
        
        /// <summary>
        /// The cast is to ObjectBase, so this works for any model object that derives from it.
        /// SetObjectId writes the same Id.
        /// </summary>
        internal static object GetObjectId(object a) {
            return ((Telvozo.MyFamilyTree.ObjectBase)(a)).Id;
        }
        
        /// <summary>
        /// SourceRecord readers return ints for Author, ShortTitle, ActualText, Comments,
        /// Repository and Multimedia.
        /// </summary>
        internal static int GetAuthorCode(object a) {
            return ((Genealogy6.GedcomFile.SourceRecord)(a)).Author;
        }
        
        internal static void SetSourceAuthor(object a, object b) {
            ((Telvozo.MyFamilyTree.Source)(a)).Author = ((string)(b));
        }
        
        internal static void SetSourceTitle(object a, object b) {
            ((Telvozo.MyFamilyTree.Source)(a)).Title = ((string)(b));
        }
        
        internal static void SetSourcePublisher(object a, object b) {
            ((Telvozo.MyFamilyTree.Source)(a)).Publisher = ((string)(b));
        }
        
        internal static int GetShortTitleCode(object a) {
            return ((Genealogy6.GedcomFile.SourceRecord)(a)).ShortTitle;
        }
        
        internal static void SetSourceAbbreviation(object a, object b) {
            ((Telvozo.MyFamilyTree.Source)(a)).Abbreviation = ((string)(b));
        }
        
        internal static int GetActualText(object a) {
            return ((Genealogy6.GedcomFile.SourceRecord)(a)).ActualText;
        }
        
        /// <summary>
        /// Forwards the int to CreateEvent and returns whatever it builds, typed as object.
        /// </summary>
        internal static object CreateBoxedEvent(int a) {
            return CreateEvent(a);
        }
        
        internal static object GetSourceNotes(object a) {
            return ((Telvozo.MyFamilyTree.Source)(a)).Notes;
        }
        
        internal static int GetComments(object a) {
            return ((Genealogy6.GedcomFile.SourceRecord)(a)).Comments;
        }
        
        /// <summary>
        /// Both arguments are cast before Add runs, so a non-Note b throws InvalidCastException and
        /// the collection is left unchanged.
        /// </summary>
        internal static void AddNoteToCollection(object a, object b) {
            ((Telvozo.MyFamilyTree.NoteCollection)(a)).Add(((Telvozo.MyFamilyTree.Note)(b)));
        }
        
        internal static int GetRepositoryCode(object a) {
            return ((Genealogy6.GedcomFile.SourceRecord)(a)).Repository;
        }
        
        /// <summary>
        /// CallNumber on SourceRepositoryCitation takes a string, and null is allowed.
        /// </summary>
        internal static void SetCitationCallNumber(object a, object b) {
            ((Telvozo.MyFamilyTree.SourceRepositoryCitation)(a)).CallNumber = ((string)(b));
        }
        
        internal static int GetMultimediaCode(object a) {
            return ((Genealogy6.GedcomFile.SourceRecord)(a)).Multimedia;
        }
        
        /// <summary>
        /// Forwards to SetEntry with the int first and the object second, the same argument order.
        /// </summary>
        internal static void SetEntryById(int a, object b) {
            SetEntry(a, b);
        }
        
        /// <summary>
        /// Reads Name from a RepositoryRecord, which is an int here.
        /// </summary>
        internal static int GetAddressName(object a) {
            return ((Genealogy6.GedcomFile.RepositoryRecord)(a)).Name;
        }
        
        internal static void SetRepositoryTitle(object a, object b) {
            ((Telvozo.MyFamilyTree.Repository)(a)).Title = ((string)(b));
        }
        
        internal static object GetRepositoryAddress(object a) {
            return ((Telvozo.MyFamilyTree.Repository)(a)).Address;
        }
        
        /// <summary>
        /// Reads the Address1 property that SetAddress1 writes.
        /// </summary>
        internal static int GetAddress1Value(object a) {
            return ((Genealogy6.GedcomFile.RepositoryRecord)(a)).Address1;
        }
        
        /// <summary>
        /// Reads back through GetCity, the method that SetRegion writes through.
        /// </summary>
        internal static int GetAddressCodeB(object a) {
            return ((Genealogy6.GedcomFile.RepositoryRecord)(a)).GetCity();
        }
        
        internal static void SetAddressDetails(object a, object b) {
            ((Telvozo.MyFamilyTree.Address)(a)).Details = ((string)(b));
        }
        
        internal static int GetAddressPhone(object a) {
            return ((Genealogy6.GedcomFile.RepositoryRecord)(a)).Phone;
        }
        
        internal static object GetRepositoryNotes(object a) {
            return ((Telvozo.MyFamilyTree.Repository)(a)).Notes;
        }
        
        internal static int GetNoteCode(object a) {
            return ((Genealogy6.GedcomFile.RepositoryRecord)(a)).Note;
        }
        
        /// <summary>
        /// Forwards the int to CreateAddress. IsAddressEmpty can then be used to test the Address
        /// it returns.
        /// </summary>
        internal static object CreateBoxedAddress(int a) {
            return CreateAddress(a);
        }
        
        /// <summary>
        /// Returns PackagedFile.Properties typed as object. SetPropertiesTitle and
        /// SetPropertiesDescription write onto it.
        /// </summary>
        internal static object GetPackagedFileProperties(object a) {
            return ((Telvozo.MyFamilyTree.PackagedFile)(a)).Properties;
        }
        
        internal static int GetMediaCaption(object a) {
            return ((Genealogy6.GedcomFile.MediaFile)(a)).Caption;
        }
        
        internal static void SetPropertiesTitle(object a, object b) {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)(a)).Title = ((string)(b));
        }
        
        /// <summary>
        /// Description is read as an int from MediaFile; no setter in this file writes it.
        /// </summary>
        internal static int GetMediaDescription(object a) {
            return ((Genealogy6.GedcomFile.MediaFile)(a)).Description;
        }
        
        internal static object GetFlatNoteText(object a) {
            return ((Telvozo.MyFamilyTree.FlatNote)(a)).Text;
        }
        
        internal static void SetPropertiesDescription(object a, object b) {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)(a)).Description = ((string)(b));
        }
        
        /// <summary>
        /// GetMediaCodeA, GetMediaCodeB and GetMediaCodeC read GetOrder8, GetOrder5 and GetOrder7.
        /// The MediaFile setters above reach SetOrder through SetOrder4 and SetOrder6 only.
        /// </summary>
        internal static int GetMediaCodeA(object a) {
            return ((Genealogy6.GedcomFile.MediaFile)(a)).GetOrder8();
        }
        
        internal static int GetMediaCodeB(object a) {
            return ((Genealogy6.GedcomFile.MediaFile)(a)).GetOrder5();
        }
        
        internal static int GetMediaCodeC(object a) {
            return ((Genealogy6.GedcomFile.MediaFile)(a)).GetOrder7();
        }
        
        /// <summary>
        /// Forwards all eight arguments in the same order to PhotoRotator.ApplyRotationState, with
        /// the two bools f and g in their original positions.
        /// </summary>
        internal static void AddRecordWithDetails(object a, int b, int c, int d, int e, bool f, bool g, int i) {
            App.Photos.PhotoRotator.ApplyRotationState(a, b, c, d, e, f, g, i);
        }
        
        /// <summary>
        /// Two person factories exist here: this one calls Person.NewPersonWithNoName, and
        /// CreateUnnamedPersonEmpty calls Person.NewPersonWithEmptyName.
        /// </summary>
        internal static object CreateUnnamedPerson() {
            return Telvozo.MyFamilyTree.Person.NewPersonWithNoName();
        }
        
        /// <summary>
        /// Returns Individual.Sex typed as object.
        /// </summary>
        internal static object GetSex(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).Sex;
        }
        
        /// <summary>
        /// Both sides are cast to string, so == compares contents, ordinal and case-sensitive: "M"
        /// equals "M" but not "m". Two nulls are equal, while null and "" are not. A non-string
        /// argument throws InvalidCastException.
        /// </summary>
        internal static bool AreStringsEqual(object a, object b) {
            return ((string)(a)) == ((string)(b));
        }
        
        /// <summary>
        /// Takes the Sex enum directly and writes it onto Biology. GetPersonBiology supplies the
        /// Biology object.
        /// </summary>
        internal static void SetBiologySex(object a, Telvozo.MyFamilyTree.Sex value) {
            ((Telvozo.MyFamilyTree.Biology)(a)).Sex = value;
        }
        
        internal static object GetPersonBiology(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Biology;
        }
        
        /// <summary>
        /// Reads through Individual.GetEventOrder2.
        /// </summary>
        internal static int GetSexCode(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetEventOrder2();
        }
        
        /// <summary>
        /// Returns AFN typed as object. ContactDetails.AFN, by contrast, is read as an int by
        /// GetAfnCode.
        /// </summary>
        internal static object GetAfnHandle(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).AFN;
        }
        
        /// <summary>
        /// Forwards the Guid to GuidEncoder.GuidToCompactString and returns the string typed as
        /// object.
        /// </summary>
        internal static object CreateFromGuid(System.Guid a) {
            return AppEnvironment.GuidEncoder.GuidToCompactString(a);
        }
        
        internal static void SetObjectId(object a, object b) {
            ((Telvozo.MyFamilyTree.ObjectBase)(a)).Id = ((string)(b));
        }
        
        /// <summary>
        /// Writes the bool to the Name's IsInitialized property.
        /// </summary>
        internal static void SetNameFlag(object a, bool value) {
            ((Telvozo.MyFamilyTree.Name)(a)).IsInitialized = value;
        }
        
        internal static int GetNameCodeA(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetChangeOrder();
        }
        
        internal static int GetNameCodeB(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetChangeVersion();
        }
        
        /// <summary>
        /// Name setters each write one string part: Names, Suffix, Prefix, Nickname and Surname.
        /// Null is stored as null.
        /// </summary>
        internal static void SetNameNames(object a, object b) {
            ((Telvozo.MyFamilyTree.Name)(a)).Names = ((string)(b));
        }
        
        internal static void SetNameSuffix(object a, object b) {
            ((Telvozo.MyFamilyTree.Name)(a)).Suffix = ((string)(b));
        }
        
        internal static int GetPrefixCode(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).Prefix;
        }
        
        internal static void SetNamePrefix(object a, object b) {
            ((Telvozo.MyFamilyTree.Name)(a)).Prefix = ((string)(b));
        }
        
        internal static int GetNicknameCode(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).Nickname;
        }
        
        internal static void SetNameNickname(object a, object b) {
            ((Telvozo.MyFamilyTree.Name)(a)).Nickname = ((string)(b));
        }
        
        internal static void SetNameSurname(object a, object b) {
            ((Telvozo.MyFamilyTree.Name)(a)).Surname = ((string)(b));
        }
        
        internal static object GetPersonNames(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Names;
        }
        
        /// <summary>
        /// GetNameCodeC and GetNameCodeD read GetOccupationYear and GetSuffixYear from the
        /// Individual.
        /// </summary>
        internal static int GetNameCodeC(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetOccupationYear();
        }
        
        /// <summary>
        /// Forwards to AddName with the NameType c in third place and d last.
        /// </summary>
        internal static void AddNameEntry(object a, object b, Telvozo.MyFamilyTree.NameType c, object d) {
            AddName(a, b, c, d);
        }
        
        internal static int GetNameCodeD(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetSuffixYear();
        }
        
        /// <summary>
        /// The DateTime is stored exactly as given, including its Kind. No conversion to UTC or
        /// local time happens here.
        /// </summary>
        internal static void SetLastSaved(object a, System.DateTime value) {
            ((Telvozo.MyFamilyTree.ObjectBase)(a)).LastSaved = value;
        }
        
        /// <summary>
        /// Fact setters write Tag, IsPrimary, Details, Cause, TagType, ReligiousAffiliation, Temple
        /// and IsFamily one at a time. None of them checks the others.
        /// </summary>
        internal static void SetFactTag(object a, object b) {
            ((Telvozo.MyFamilyTree.Fact)(a)).Tag = ((string)(b));
        }
        
        internal static void SetFactPrimary(object a, bool value) {
            ((Telvozo.MyFamilyTree.Fact)(a)).IsPrimary = value;
        }
        
        internal static void SetFactDetails(object a, object b) {
            ((Telvozo.MyFamilyTree.Fact)(a)).Details = ((string)(b));
        }
        
        internal static object GetPersonFacts(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Facts;
        }
        
        /// <summary>
        /// The lettered readers GetFactCodeA through GetFactCodeAh each return one Individual
        /// member. Go by the member each one calls, for example GetFactCodeK reads GetProbateYear,
        /// rather than by its letter.
        /// </summary>
        internal static int GetFactCodeA(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetNameSeq();
        }
        
        internal static int GetFactCodeB(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetChildCount();
        }
        
        internal static int GetFactCodeC(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetSpouseOrder();
        }
        
        internal static int GetFactCodeD(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetGeneration();
        }
        
        internal static int GetFactCodeE(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetDeathOrder();
        }
        
        internal static int GetFactCodeF(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetDeathCount();
        }
        
        internal static int GetFactCodeG(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetEndowmentYear();
        }
        
        /// <summary>
        /// Forwards the five ints to FormatFullName in the same order and returns its result typed
        /// as object.
        /// </summary>
        internal static object CreateDateFromParts(int a, int b, int c, int d, int e) {
            return FormatFullName(a, b, c, d, e);
        }
        
        internal static int GetFactCodeH(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetBaptismYear();
        }
        
        internal static int GetFactCodeI(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetBurialOrder();
        }
        
        internal static int GetFactCodeJ(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetCremationOrder();
        }
        
        internal static int GetFactCodeK(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetProbateYear();
        }
        
        internal static int GetFactCodeL(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetInitiatoryYear();
        }
        
        internal static int GetFactCodeM(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetCleanseYear();
        }
        
        internal static int GetFactCodeN(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetFamilyOrder();
        }
        
        internal static int GetFactCodeO(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetSpouseOrder2();
        }
        
        internal static int GetFactCodeP(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetChildOrder();
        }
        
        internal static int GetFactCodeQ(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetRetirementYear();
        }
        
        /// <summary>
        /// BirthDate and DeathDate come back typed as object; SetFactDate needs a CustomDate for b.
        /// </summary>
        internal static object GetBirthDate(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).BirthDate;
        }
        
        internal static void SetFactDate(object a, object b) {
            ((Telvozo.MyFamilyTree.Fact)(a)).FactDate = ((Telvozo.MyFamilyTree.CustomDate)(b));
        }
        
        /// <summary>
        /// Birth and Death on Person are returned typed as object, and GetFactPlaceDetails and
        /// GetFactCitations take a Fact.
        /// </summary>
        internal static object GetPersonBirth(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Birth;
        }
        
        internal static object GetFactPlaceDetails(object a) {
            return ((Telvozo.MyFamilyTree.Fact)(a)).PlaceDetails;
        }
        
        /// <summary>
        /// Description on Place takes a string, and null is allowed.
        /// </summary>
        internal static void SetPlaceDescription(object a, object b) {
            ((Telvozo.MyFamilyTree.Place)(a)).Description = ((string)(b));
        }
        
        internal static int GetFactCodeR(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetCause();
        }
        
        internal static object GetPersonDeath(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Death;
        }
        
        internal static object GetDeathDate(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).DeathDate;
        }
        
        internal static object GetFactCitations(object a) {
            return ((Telvozo.MyFamilyTree.Fact)(a)).Citations;
        }
        
        internal static int GetFactCodeS(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetNoteId();
        }
        
        internal static void SetFactCause(object a, object b) {
            ((Telvozo.MyFamilyTree.Fact)(a)).Cause = ((string)(b));
        }
        
        internal static int GetFactCodeT(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetNoteOrder();
        }
        
        /// <summary>
        /// IsLiving is set from the bool as given. Nothing here derives it from a death date.
        /// </summary>
        internal static void SetPersonIsLiving(object a, bool value) {
            ((Telvozo.MyFamilyTree.Person)(a)).IsLiving = value;
        }
        
        internal static int GetFactCodeU(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetCauseYear();
        }
        
        internal static int GetEventType(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).EventType;
        }
        
        /// <summary>
        /// Reads MultimediaRecord.GetOrder, while SetRecordLimit writes through SetOrder.
        /// </summary>
        internal static int GetRecordCodeA(object a) {
            return ((Genealogy6.GedcomFile.MultimediaRecord)(a)).GetOrder();
        }
        
        internal static int GetRecordTitle(object a) {
            return ((Genealogy6.GedcomFile.MultimediaRecord)(a)).Title;
        }
        
        internal static void SetFactTagType(object a, object b) {
            ((Telvozo.MyFamilyTree.Fact)(a)).TagType = ((string)(b));
        }
        
        /// <summary>
        /// GetFactCodeV, W, Y, Z, Ab and Ae return objects (dates or references) rather than ints,
        /// unlike the other lettered readers.
        /// </summary>
        internal static object GetFactCodeV(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetBaptismDate();
        }
        
        internal static object GetFactCodeW(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetOrdinanceDate();
        }
        
        internal static int GetFactCodeX(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetSourceOrder();
        }
        
        internal static void SetFactReligiousAffiliation(object a, object b) {
            ((Telvozo.MyFamilyTree.Fact)(a)).ReligiousAffiliation = ((string)(b));
        }
        
        internal static object GetFactCodeY(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetSpouseRef();
        }
        
        /// <summary>
        /// Forwards the int to CreateFact and returns whatever it builds, typed as object.
        /// </summary>
        internal static object CreateBoxedFact(int a) {
            return CreateFact(a);
        }
        
        internal static void SetFactTemple(object a, object b) {
            ((Telvozo.MyFamilyTree.Fact)(a)).Temple = ((string)(b));
        }
        
        internal static object GetFactCodeZ(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetChildRef();
        }
        
        internal static int GetFactCodeAa(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetCitationOrder();
        }
        
        internal static object GetFactCodeAb(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetParentRef();
        }
        
        internal static int GetFactCodeAc(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetCitationId();
        }
        
        internal static int GetFactCodeAd(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetParentOrder();
        }
        
        internal static object GetFactCodeAe(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetFamilyRef();
        }
        
        internal static int GetFactCodeAf(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetSourceId();
        }
        
        internal static int GetEventCode(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).Event;
        }
        
        internal static object GetPersonStory(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Story;
        }
        
        /// <summary>
        /// Returns the Story's Import member typed as object. SetFlatNoteText and SetFlatNoteFormat
        /// take a FlatNote for their first argument.
        /// </summary>
        internal static object GetStoryImport(object a) {
            return ((Telvozo.MyFamilyTree.Story)(a)).Import;
        }
        
        internal static int GetNoteCodeA(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).Note;
        }
        
        /// <summary>
        /// Text and Format are separate strings on FlatNote and are set independently.
        /// </summary>
        internal static void SetFlatNoteText(object a, object b) {
            ((Telvozo.MyFamilyTree.FlatNote)(a)).Text = ((string)(b));
        }
        
        internal static void SetFlatNoteFormat(object a, object b) {
            ((Telvozo.MyFamilyTree.FlatNote)(a)).Format = ((string)(b));
        }
        
        internal static int GetFactCodeAg(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetEventOrder();
        }
        
        /// <summary>
        /// Forwards the int to CreatePlace and returns its result typed as object.
        /// </summary>
        internal static object CreateBoxedPlace(int a) {
            return CreatePlace(a);
        }
        
        /// <summary>
        /// Returns Address.IsEmpty directly.
        /// </summary>
        internal static bool IsAddressEmpty(object a) {
            return ((Telvozo.MyFamilyTree.Address)(a)).IsEmpty;
        }
        
        internal static object GetPersonCitations(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Citations;
        }
        
        internal static int GetFactCodeAh(object a) {
            return ((Genealogy6.GedcomFile.Individual)(a)).GetMediaId();
        }
        
        /// <summary>
        /// GetDnaDate and GetDnaDateB read GetTimestamp and GetTimestamp2 as DateTime values, which
        /// IsFirstDateAfter can compare.
        /// </summary>
        internal static System.DateTime GetDnaDate(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetTimestamp();
        }
        
        /// <summary>
        /// DateTime &gt; compares ticks only and ignores Kind, so a UTC value and a local value
        /// with the same reading count as equal. Equal values give false, which makes this a strict
        /// "later than" test.
        /// </summary>
        internal static bool IsFirstDateAfter(System.DateTime a, System.DateTime b) {
            return a > b;
        }
        
        internal static int GetDnaCodeA(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetOrder7();
        }
        
        /// <summary>
        /// Haplogroup strings go to YDNA here and to MtDNA in SetMtDnaHaplogroup.
        /// </summary>
        internal static void SetYdnaHaplogroup(object a, object b) {
            ((Telvozo.MyFamilyTree.YDNA)(a)).Haplogroup = ((string)(b));
        }
        
        /// <summary>
        /// string.Concat treats null as empty: (null, "x") gives "x" and (null, null) gives "", so
        /// this never returns null.
        /// </summary>
        internal static object ConcatStrings(object a, object b) {
            return string.Concat(((string)(a)), ((string)(b)));
        }
        
        internal static object GetDnaTestNotes(object a) {
            return ((Telvozo.MyFamilyTree.DNATest)(a)).Notes;
        }
        
        /// <summary>
        /// The IndexData readers return ints through GetOrder, GetOrder3, GetOrder4, GetOrder5,
        /// GetOrder6, GetOrder7 and GetOrder8.
        /// </summary>
        internal static int GetDnaCodeB(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetOrder3();
        }
        
        internal static int GetDnaCodeC(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetOrder();
        }
        
        /// <summary>
        /// Description and Name on DNATest take strings, and null is allowed.
        /// </summary>
        internal static void SetDnaTestDescription(object a, object b) {
            ((Telvozo.MyFamilyTree.DNATest)(a)).Description = ((string)(b));
        }
        
        internal static System.DateTime GetDnaDateB(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetTimestamp2();
        }
        
        internal static int GetDnaCodeD(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetOrder8();
        }
        
        internal static void SetMtDnaHaplogroup(object a, object b) {
            ((Telvozo.MyFamilyTree.MtDNA)(a)).Haplogroup = ((string)(b));
        }
        
        internal static int GetDnaCodeE(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetOrder5();
        }
        
        internal static void SetDnaTestName(object a, object b) {
            ((Telvozo.MyFamilyTree.DNATest)(a)).Name = ((string)(b));
        }
        
        internal static int GetDnaCodeF(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetOrder6();
        }
        
        internal static int GetDnaCodeG(object a) {
            return ((Genealogy6.GedcomFile.IndexData)(a)).GetOrder4();
        }
        
        /// <summary>
        /// Husband and Wife are read as ints from Family2, and 0 or a negative value is returned
        /// unchanged.
        /// </summary>
        internal static int GetFamilyHusband(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).Husband;
        }
        
        internal static int GetFamilyWife(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).Wife;
        }
        
        /// <summary>
        /// Takes no input and returns GuidEncoder.NewGuidString typed as object. No family object
        /// is created here.
        /// </summary>
        internal static object CreateBoxedFamily() {
            return AppEnvironment.GuidEncoder.NewGuidString();
        }
        
        internal static int GetFamilyCodeA(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetChildCount();
        }
        
        internal static int GetFamilyCodeB(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetDivorceOrder();
        }
        
        internal static int GetFamilyCodeC(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetSealingOrder();
        }
        
        internal static int GetFamilyCodeD(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetSourceOrder();
        }
        
        internal static int GetFamilyCodeE(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetCitationOrder();
        }
        
        internal static void SetFactIsFamily(object a, bool value) {
            ((Telvozo.MyFamilyTree.Fact)(a)).IsFamily = value;
        }
        
        /// <summary>
        /// Returns GetDivorceDate typed as object; the other Family2 codes are ints.
        /// </summary>
        internal static object GetFamilyCodeF(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetDivorceDate();
        }
        
        internal static int GetFamilyCodeG(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetAnnulmentOrder();
        }
        
        internal static int GetFamilyCodeH(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).GetDivorceYear();
        }
        
        internal static int GetFamilyEvent(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).Event;
        }
        
        internal static int GetFamilyNote(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).Note;
        }
        
        internal static object CreateUnnamedPersonEmpty() {
            return Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
        }
        
        /// <summary>
        /// Private is a bool on Family2. SetPrivacyIsPrivate writes a bool onto a Privacy object.
        /// </summary>
        internal static bool GetFamilyPrivate(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).Private;
        }
        
        internal static void SetPrivacyIsPrivate(object a, bool value) {
            ((Telvozo.MyFamilyTree.Privacy)(a)).IsPrivate = value;
        }
        
        /// <summary>
        /// Returns Family2.Status typed as object.
        /// </summary>
        internal static object GetFamilyStatus(object a) {
            return ((Genealogy6.GedcomFile.Family2)(a)).Status;
        }
        
        /// <summary>
        /// LifeEvent readers return GetPlace and GetDate as objects, and GetOrder and GetPlaceOrder
        /// as ints.
        /// </summary>
        internal static object GetParentChildValue(object a) {
            return ((Genealogy6.GedcomFile.LifeEvent)(a)).GetPlace();
        }
        
        /// <summary>
        /// Forwards to ToParentChildModifier and returns the enum directly, not typed as object.
        /// </summary>
        internal static Telvozo.MyFamilyTree.ParentChildModifier GetParentChildModifier(object a) {
            return ToParentChildModifier(a);
        }
        
        /// <summary>
        /// Forwards to ToFamilyChildStatus and returns the FamilyChildStatus enum.
        /// </summary>
        internal static Telvozo.MyFamilyTree.FamilyChildStatus GetFamilyChildStatus(object a) {
            return ToFamilyChildStatus(a);
        }
        
        internal static int GetParentChildCodeA(object a) {
            return ((Genealogy6.GedcomFile.LifeEvent)(a)).GetOrder();
        }
        
        internal static object GetParentChildObject(object a) {
            return ((Genealogy6.GedcomFile.LifeEvent)(a)).GetDate();
        }
        
        internal static int GetParentChildCodeB(object a) {
            return ((Genealogy6.GedcomFile.LifeEvent)(a)).GetPlaceOrder();
        }
        
        /// <summary>
        /// Passes a to Localization2.TextMap.Translate and returns its result typed as object.
        /// </summary>
        internal static object TranslateText(object a) {
            return Localization2.TextMap.Translate(a);
        }
        
        /// <summary>
        /// The cast needs a List&lt;SubmitterRecord&gt; or a subclass of it. A list of another
        /// element type throws InvalidCastException because List&lt;T&gt; is not variant. An empty
        /// list gives 0.
        /// </summary>
        internal static int GetContactCount(object a) {
            return ((System.Collections.Generic.List<Genealogy6.GedcomFile.SubmitterRecord>)(a)).Count;
        }
        
        /// <summary>
        /// SubmitterRecord readers use GetSequence, GetOrder2, GetOrder4, GetOrder5, GetOrder6 and
        /// GetOrder7, plus the Phone property.
        /// </summary>
        internal static int GetContactCodeA(object a) {
            return ((Genealogy6.GedcomFile.SubmitterRecord)(a)).GetSequence();
        }
        
        internal static int GetContactCodeB(object a) {
            return ((Genealogy6.GedcomFile.SubmitterRecord)(a)).GetOrder2();
        }
        
        internal static int GetContactCodeC(object a) {
            return ((Genealogy6.GedcomFile.SubmitterRecord)(a)).GetOrder4();
        }
        
        internal static int GetContactCodeD(object a) {
            return ((Genealogy6.GedcomFile.SubmitterRecord)(a)).GetOrder6();
        }
        
        internal static int GetContactCodeE(object a) {
            return ((Genealogy6.GedcomFile.SubmitterRecord)(a)).GetOrder5();
        }
        
        internal static int GetContactPhone(object a) {
            return ((Genealogy6.GedcomFile.SubmitterRecord)(a)).Phone;
        }
        
        /// <summary>
        /// Phone on Address takes a string, and null is allowed.
        /// </summary>
        internal static void SetAddressPhone(object a, object b) {
            ((Telvozo.MyFamilyTree.Address)(a)).Phone = ((string)(b));
        }
        
        internal static int GetContactCodeF(object a) {
            return ((Genealogy6.GedcomFile.SubmitterRecord)(a)).GetOrder7();
        }
        
        /// <summary>
        /// Reads GedcomDate.GetSortOrder as an int.
        /// </summary>
        internal static int GetDateCodeA(object a) {
            return ((Genealogy6.GedcomFile.GedcomDate)(a)).GetSortOrder();
        }
        
        /// <summary>
        /// Forwards the int to CreateDate and returns its result typed as object.
        /// </summary>
        internal static object CreateBoxedDate(int a) {
            return CreateDate(a);
        }
        
        /// <summary>
        /// A string of spaces counts as non-empty here and returns false, unlike IsBlankText; only
        /// null and "" return true.
        /// </summary>
        internal static bool IsEmptyString(object a) {
            return string.IsNullOrEmpty(((string)(a)));
        }
        
        /// <summary>
        /// CustomDate.Text is a string, and DateDescriptor is set by SetCustomDateDescriptor as an
        /// enum.
        /// </summary>
        internal static void SetCustomDateText(object a, object b) {
            ((Telvozo.MyFamilyTree.CustomDate)(a)).Text = ((string)(b));
        }
        
        internal static void SetCustomDateDescriptor(object a, Telvozo.MyFamilyTree.DateDescriptor value) {
            ((Telvozo.MyFamilyTree.CustomDate)(a)).DateDescriptor = value;
        }
        
        internal static int GetDateMonth(object a) {
            return ((Genealogy6.GedcomFile.GedcomDate)(a)).Month;
        }
        
        internal static int GetDateDay(object a) {
            return ((Genealogy6.GedcomFile.GedcomDate)(a)).Day;
        }
        
        internal static bool GetDateIsText(object a) {
            return ((Genealogy6.GedcomFile.GedcomDate)(a)).IsText;
        }
        
        internal static int GetDateYear(object a) {
            return ((Genealogy6.GedcomFile.GedcomDate)(a)).Year;
        }
        
        /// <summary>
        /// Forwards the calendar descriptor and date to DateHelper.ToCustomDate and returns the
        /// result typed as object.
        /// </summary>
        internal static object CreateCalendarDate(Telvozo.MyFamilyTree.CalendarDescriptor a, Telvozo.MyFamilyTree.CalendarDate b) {
            return DateConversion.DateHelper.ToCustomDate(a, b);
        }
        
        internal static int GetDateCodeB(object a) {
            return ((Genealogy6.GedcomFile.GedcomDate)(a)).GetCalendar();
        }
        
        /// <summary>
        /// Counts a List&lt;MediaFile&gt; or a subclass; any other list type throws
        /// InvalidCastException.
        /// </summary>
        internal static int GetMediaCount(object a) {
            return ((System.Collections.Generic.List<Genealogy6.GedcomFile.MediaFile>)(a)).Count;
        }
        
        /// <summary>
        /// IsPrimary is read as a bool; GetMediaCodeD reads MediaFile.GetOrder.
        /// </summary>
        internal static bool GetMediaIsPrimary(object a) {
            return ((Genealogy6.GedcomFile.MediaFile)(a)).IsPrimary;
        }
        
        internal static int GetMediaCodeD(object a) {
            return ((Genealogy6.GedcomFile.MediaFile)(a)).GetOrder();
        }
        
        /// <summary>
        /// Counts a List&lt;WebLink&gt;; GetSourceCodeA reads each WebLink's GetSequence.
        /// </summary>
        internal static int GetSourceCount(object a) {
            return ((System.Collections.Generic.List<Genealogy6.GedcomFile.WebLink>)(a)).Count;
        }
        
        internal static int GetSourceCodeA(object a) {
            return ((Genealogy6.GedcomFile.WebLink)(a)).GetSequence();
        }
        
        /// <summary>
        /// Returns the same StringBuilder that was passed in, so calls can be chained. A null
        /// string appends nothing, and a non-string b throws InvalidCastException.
        /// </summary>
        internal static object AppendToStringBuilder(object a, object b) {
            return ((System.Text.StringBuilder)(a)).Append(((string)(b)));
        }
        
        /// <summary>
        /// Calls Startup.Bootstrapper.Reset with no arguments and returns nothing.
        /// </summary>
        internal static void ResetBootstrapper() {
            Startup.Bootstrapper.Reset();
        }
    }
}
