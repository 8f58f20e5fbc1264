/*
 * Gives the GEDCOM importer a flat set of static helpers typed on object, so a caller holding
 * untyped values can read or write one property at a time. Most helpers cast the item to one
 * concrete type and touch one property. Getters mostly read from parsed records under GedcomFile
 * or from ParsedItem. Setters mostly write to tree model types such as Person, Task, Source, Place
 * and FamilyProperties, or fill GedcomFile records. The remaining helpers forward to other
 * importer methods, to DateParser or to Bootstrapper, and keep no state of their own here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telvozo.MyFamilyTree;
using GedcomFile = Genealogy3.GedcomFile;
using ParsedItem = Parsing2.ParsedItem;
using DateParser = DateParsing.DateParser;
using Bootstrapper = Startup.Bootstrapper;

namespace Gedcom.Export {
    internal partial class GedcomImporter : global::Core.GedcomImporter<global::Core.Contexts.SpacedTextParser> {

        /// <summary>
        /// Reads Citation.Data through an explicit cast. An item that is not a GedcomFile.Citation
        /// throws InvalidCastException, and a null item throws NullReferenceException at the
        /// property access. The other cast-and-read getters below follow the same rule.
        /// </summary>
        internal static object GetCitationData(object item) => ((GedcomFile.Citation)item).Data;

        internal static object GetCitationQuality(object item) => ((GedcomFile.Citation)item).Quality;

        /// <summary>
        /// Setters take the value as object and cast it to string. A null value passes the cast and
        /// is stored as null. A non-string value, such as a boxed number, throws
        /// InvalidCastException instead of being converted with ToString.
        /// </summary>
        internal static void SetCitationReference(object item, object value) => ((GedcomFile.Citation)item).Reference = (string)value;

        internal static object GetMultimediaItem(object item) => ((GedcomFile.MultimediaLink)item).Multimedia;

        internal static object GetMultimediaLinks(object item) => ((GedcomFile.MultimediaLink)item).Qualifiers;

        internal static void SetMultimediaTitle(object item, object value) => ((GedcomFile.MultimediaLink)item).Title = (string)value;

        /// <summary>
        /// SetMediaId, SetMediaKind and SetMediaType all write to GedcomFile.ReferenceRecord. Each
        /// sets only its own property, so one record can be filled by calling the three in any
        /// order.
        /// </summary>
        internal static void SetMediaId(object item, object value) => ((GedcomFile.ReferenceRecord)item).Id = (string)value;

        internal static void SetMediaKind(object item, object value) => ((GedcomFile.ReferenceRecord)item).Kind = (string)value;

        internal static void SetMediaType(object item, object value) => ((GedcomFile.ReferenceRecord)item).Type = (string)value;

        internal static void SetEventTag(object item, object value) => ((GedcomFile.Event)item).Tag = (string)value;

        /// <summary>
        /// Casting both sides to string makes == compare text rather than object references. Two
        /// separately built strings "BIRT" and "BIRT" are equal here, while == on the raw objects
        /// would compare references. Both null gives true, one null gives false, and a non-string
        /// argument throws InvalidCastException.
        /// </summary>
        internal static bool AreStringsEqual(object left, object right) => (string)left == (string)right;

        internal static void AddEventNote(object item, object value) => ((GedcomFile.Event)item).Value = (string)value;

        /// <summary>
        /// True for null, for "" and for whitespace-only text such as "  \t", and false for " x ".
        /// Because null counts as blank, this test can run before ToUpperText or TrimText, which
        /// throw on null.
        /// </summary>
        internal static bool IsBlankString(object text) => string.IsNullOrWhiteSpace((string)text);

        /// <summary>
        /// Uses the invariant culture, so the result does not depend on the current thread culture:
        /// "birt" becomes "BIRT" on every machine. Null text throws NullReferenceException after
        /// the cast.
        /// </summary>
        internal static object ToUpperText(object text) => ((string)text).ToUpperInvariant();

        /// <summary>
        /// The exact negation of AreStringsEqual for the same inputs, null cases included. Null and
        /// null give false, and null and "" give true.
        /// </summary>
        internal static bool AreStringsDifferent(object left, object right) => (string)left != (string)right;

        internal static void SetEventType2(object item, object value) => ((GedcomFile.Event)item).Type = (string)value;

        internal static object GetEventPlace(object item) => ((GedcomFile.Event)item).Place;

        /// <summary>
        /// Adds no logic of its own: the item goes to ApplyPlaceDetails unchanged, so any
        /// requirement that method puts on the item applies here as well.
        /// </summary>
        internal static void ResetPlaceCache(object item) => ApplyPlaceDetails(item);

        internal static void SetEventAgency(object item, object value) => ((GedcomFile.Event)item).ResponsibleAgency = (string)value;

        internal static void SetEventReligion(object item, object value) => ((GedcomFile.Event)item).ReligiousAffiliation = (string)value;

        internal static void SetEventCause(object item, object value) => ((GedcomFile.Event)item).Cause = (string)value;

        internal static object GetEventAddress(object item) => ((GedcomFile.Event)item).Address;

        internal static object GetEventAge(object item) => ((GedcomFile.Event)item).Age;

        /// <summary>
        /// Forwards the item to ProcessLevelEntries unchanged. No cast happens here, so a wrong
        /// item type is only caught inside that method.
        /// </summary>
        internal static void ClearEventLinks(object item) => ProcessLevelEntries(item);

        internal static object GetEventNotes(object item) => ((GedcomFile.Event)item).Wife;

        internal static object GetEventTag(object item) => ((GedcomFile.Event)item).Tag;

        internal static object GetEventFamily(object item) => ((GedcomFile.Event)item).Family;

        internal static void ClearEventCitations(object item) => WriteEventInfo(item);

        internal static object GetEventSources(object item) => ((GedcomFile.Event)item).Qualifiers;

        internal static object GetEventSortDate(object item) => ((GedcomFile.Event)item).SortDate;

        /// <summary>
        /// The flag arrives as bool, so only the item needs a cast, to
        /// GedcomFile.FamilyEventRecord.
        /// </summary>
        internal static void SetFamilyFlag(object item, bool value) => ((GedcomFile.FamilyEventRecord)item).IsFamily = value;

        internal static object GetFamilyType(object item) => ((GedcomFile.FamilyEventRecord)item).Type;

        internal static object GetFamilyDate(object item) => ((GedcomFile.FamilyEventRecord)item).Date;

        /// <summary>
        /// ParsedItem is the parser node type, distinct from the GedcomFile records around it. This
        /// helper and GetTaggedItemData read that node's Tag and Data properties.
        /// </summary>
        internal static object GetTaggedItemTag(object item) => ((ParsedItem)item).Tag;

        /// <summary>
        /// SetPersonTag through GetPersonFamily all cast to GedcomFile.OrdinanceEvent, despite the
        /// Person in their names. Passing a model Person throws InvalidCastException.
        /// </summary>
        internal static void SetPersonTag(object item, object value) => ((GedcomFile.OrdinanceEvent)item).Tag = (string)value;

        internal static void SetPersonFamilyFlag(object item, bool value) => ((GedcomFile.OrdinanceEvent)item).IsFamily = value;

        internal static object GetPersonDate(object item) => ((GedcomFile.OrdinanceEvent)item).Date;

        internal static object GetPersonPlace(object item) => ((GedcomFile.OrdinanceEvent)item).Place;

        internal static void SetPersonTemple(object item, object value) => ((GedcomFile.OrdinanceEvent)item).Temple = (string)value;

        internal static object GetPersonFamily(object item) => ((GedcomFile.OrdinanceEvent)item).Family;

        internal static void ClearPersonLinks(object item) => ProcessStatusEntries(item);

        /// <summary>
        /// Writes to GedcomFile.Place, the parsed-record type, not to the model Place used by
        /// SetPlaceDescription and the other place setters further down.
        /// </summary>
        internal static void SetPlaceName2(object item, object value) => ((GedcomFile.Place)item).Name = (string)value;

        internal static void AddPlaceNote(object item, object value) => ((GedcomFile.Place)item).LanguageTag = (string)value;

        /// <summary>
        /// Returns a new record from ReadPlaceName on every call. Callers own the result, and
        /// nothing is cached here.
        /// </summary>
        internal static object RunReadPlaceName() => ReadPlaceName();

        /// <summary>
        /// Reads from GedcomFile.Association, returning Person and Role as object without any
        /// lookup or conversion.
        /// </summary>
        internal static object GetAssociationPerson(object item) => ((GedcomFile.Association)item).Person;

        internal static object GetAssociationRole(object item) => ((GedcomFile.Association)item).Role;

        /// <summary>
        /// The seven Address setters each write one string onto a GedcomFile.Address, and none
        /// checks the format. A postal code such as "AB1 2CD" is stored exactly as given, and null
        /// is stored as null.
        /// </summary>
        internal static void SetAddressDetails(object item, object value) => ((GedcomFile.Address)item).Details = (string)value;

        internal static void SetAddressLine1(object item, object value) => ((GedcomFile.Address)item).Address1 = (string)value;

        internal static void SetAddressLine2(object item, object value) => ((GedcomFile.Address)item).Address2 = (string)value;

        internal static void AddAddressCity(object item, object value) => ((GedcomFile.Address)item).City = (string)value;

        internal static void AddAddressState(object item, object value) => ((GedcomFile.Address)item).State = (string)value;

        internal static void AddAddressCountry(object item, object value) => ((GedcomFile.Address)item).Country = (string)value;

        internal static void AddAddressPostal(object item, object value) => ((GedcomFile.Address)item).PostalCode = (string)value;

        /// <summary>
        /// GetRecordValue and GetSourceValue both return a Date property, but from different record
        /// types: LineageInfo and ChangeRecord. Passing one type to the other's getter throws
        /// InvalidCastException.
        /// </summary>
        internal static object GetRecordValue(object item) => ((GedcomFile.LineageInfo)item).Date;

        internal static object GetSourceValue(object item) => ((GedcomFile.ChangeRecord)item).Date;

        internal static void SetTimeValue(object item, object value) => ((GedcomFile.ChangeStamp)item).Time = (string)value;

        /// <summary>
        /// Sortkey is a long, so the value is passed without boxing. GetDateTicks reads the same
        /// GedcomDate.Sortkey property.
        /// </summary>
        internal static void SetTicksValue(object item, long value) => ((GedcomFile.GedcomDate)item).Sortkey = value;

        internal static void SetTextValue2(object item, object value) => ((GedcomFile.GedcomDate)item).DateString = (string)value;

        internal static void SetCountValue(object item, long value) => ((GedcomFile.TypeCode)item).Sort = value;

        internal static object GetTaggedItemData(object item) => ((ParsedItem)item).Data;

        internal static void SetItemKey(object item, object value) => ((GedcomFile.TypeCode)item).Formal = (string)value;

        internal static void SetItemValue(object item, object value) => ((GedcomFile.TypeCode)item).Original = (string)value;

        /// <summary>
        /// Forwards to SetContinuationPending, and GetSharedFlag reads the flag through
        /// GetContinuationPending. Neither helper takes an item, so the flag belongs to whatever
        /// state those two methods keep, not to a record argument.
        /// </summary>
        internal static void SetSharedFlag(bool value) => SetContinuationPending(value);

        /// <summary>
        /// Returns GetLineNumber's long as is. No item is involved, so the result depends only on
        /// when the call is made relative to the parsing that method tracks.
        /// </summary>
        internal static long GetSharedTicks() => GetLineNumber();

        /// <summary>
        /// GedcomFile.ValueRecord holds a long Value beside its Text. SetNodeTicks and SetNodeText
        /// write the two separately, and GetNodeTicks and GetNodeValue2 read them.
        /// </summary>
        internal static void SetNodeTicks(object item, long value) => ((GedcomFile.ValueRecord)item).Value = value;

        internal static void SetNodeText(object item, object value) => ((GedcomFile.ValueRecord)item).Text = (string)value;

        /// <summary>
        /// GedcomFile.DateText pairs a long Sortkey with a DateValue string. GetMediaTicks and
        /// GetMediaItems further down read those same two properties.
        /// </summary>
        internal static void SetRangeTicks(object item, long value) => ((GedcomFile.DateText)item).Sortkey = value;

        internal static void SetRangeText(object item, object value) => ((GedcomFile.DateText)item).DateValue = (string)value;

        internal static void SetLinkUrl(object item, object value) => ((GedcomFile.Link)item).Type = (string)value;

        internal static bool GetSharedFlag() => GetContinuationPending();

        /// <summary>
        /// Returns the same StringBuilder that was passed in, so calls can be nested:
        /// AppendText(AppendText(sb, "a"), "b") leaves "ab" in sb. Null text appends nothing, while
        /// a null builder throws.
        /// </summary>
        internal static object AppendText(object builder, object text) => ((StringBuilder)builder).Append((string)text);

        /// <summary>
        /// The five Run helpers below each forward to one import step and add no logic of their
        /// own. Any order they depend on comes from their callers.
        /// </summary>
        internal static void RunBuildTagMaps() => BuildTagMaps();

        internal static void RunImportFiles() => ImportFiles();

        internal static void RunLinkFamilies() => LinkFamilies();

        internal static void RunImportAuthors() => ImportAuthors();

        internal static void RunImportTasks() => ImportTasks();

        /// <summary>
        /// Reads from the model-side DataCollection. The FamilyProperties object it returns is what
        /// the SetFamilyProperties helpers below expect as their item.
        /// </summary>
        internal static object GetFamilyProperties(object item) => ((DataCollection)item).FamilyProperties;

        internal static object GetHeaderTitle(object item) => ((GedcomFile.FileHeader)item).Title;

        /// <summary>
        /// Builds a new FlatNote from the Note's Text, Format and Language instead of storing the
        /// Note itself, so Comment is a different object from the value passed in. The value is
        /// cast three times: null throws NullReferenceException, and a non-Note value throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetFamilyPropertiesComment(object item, object value) => ((FamilyProperties)item).Comment = new FlatNote { Text = ((Note)value).Text, Format = ((Note)value).Format, Language = ((Note)value).Language };

        internal static object GetHeaderLanguage(object item) => ((GedcomFile.FileHeader)item).Language;

        internal static void SetFamilyPropertiesLanguage(object item, object value) => ((FamilyProperties)item).Language = (string)value;

        internal static object GetHeaderFormat(object item) => ((GedcomFile.FileHeader)item).RepositoryRef;

        internal static void SetFamilyPropertiesPlaceFormat(object item, object value) => ((FamilyProperties)item).PlaceFormat = (string)value;

        /// <summary>
        /// DateTime is a value type and is passed as is, so only the item is cast, to
        /// FileProperties.
        /// </summary>
        internal static void SetFileCreatedDate(object item, DateTime value) => ((FileProperties)item).CreatedDate = value;

        internal static object GetAuthorsByKey(object item) => CreateAuthor(item);

        internal static object GetAuthorCollection(object item) => ((DataCollection)item).AuthorCollection;

        /// <summary>
        /// RunReadTask, RunReadRepository and RunReadSource each return the matching Read method's
        /// result unchanged, typed as object.
        /// </summary>
        internal static object RunReadTask(object item) => ReadTask(item);

        internal static object RunReadRepository(object item) => ReadRepository(item);

        internal static object RunReadSource(object item) => ReadSource(item);

        internal static object GetLinkOwner(object item) => ((GedcomFile.Link)item).Href;

        internal static object GetNotesByKey(object item) => FindPersonById(item);

        internal static bool IsNotesEmpty(object item) => HasLinkedData(item);

        /// <summary>
        /// Calls Person.NewPersonWithEmptyName. CreateUnnamedPerson further down calls
        /// Person.NewPersonWithNoName, a separate factory.
        /// </summary>
        internal static object CreateNamelessPerson() => Person.NewPersonWithEmptyName();

        internal static object GetPersonBiology(object item) => ((Person)item).Biology;

        /// <summary>
        /// Sex arrives typed, so only the Biology item is cast. GetPersonBiology supplies the
        /// Biology object to write into.
        /// </summary>
        internal static void SetBiologySex(object item, Sex value) => ((Biology)item).Sex = value;

        /// <summary>
        /// Casts to ObjectBase, so SetObjectId, GetObjectId and SetObjectLastSaved work on any
        /// model object derived from it.
        /// </summary>
        internal static void SetObjectId(object item, object value) => ((ObjectBase)item).Id = (string)value;

        internal static object RunImportPrivacy(object item) => ImportPrivacy(item);

        /// <summary>
        /// The value is cast to Privacy, so null is stored as null, and a value of another type
        /// throws InvalidCastException.
        /// </summary>
        internal static void SetSpouseLinkPrivacy(object item, object value) => ((SpouseLink)item).Privacy = (Privacy)value;

        internal static object GetSpouseLinkCitations(object item) => ((SpouseLink)item).Citations;

        internal static object GetRelationshipNotes(object item) => ((RelationshipLink)item).Notes;

        internal static object GetSpouseLastSavedNotes(object item) => ((SpouseLink)item).LastSavedNotes;

        /// <summary>
        /// Passes its three arguments to ImportChangeRecord in the same order. All three are typed
        /// object, so swapped record and target arguments are not caught here.
        /// </summary>
        internal static void RunImportChangeRecord(object item, object record, object target) => ImportChangeRecord(item, record, target);

        internal static void AddLinkEntry(object item, object record) => ApplyCreatedDate(item, record);

        internal static object GetObjectId(object item) => ((ObjectBase)item).Id;

        internal static object GetSpouseLinkFacts(object item) => ((SpouseLink)item).Facts;

        internal static object GetIndexMun(object item) => ((GedcomFile.FamilyRecord)item).Restriction;

        internal static object GetNodeTags(object item) => ((GedcomFile.TypeCode)item).Original;

        internal static object RunReadPerson(object item) => ReadPerson(item);

        /// <summary>
        /// The AgentRecord getters read Name, Submitter and Id from the parsed record.
        /// SetAuthorName writes only Name onto the model Author.
        /// </summary>
        internal static object GetAuthorRecordName(object item) => ((GedcomFile.AgentRecord)item).Name;

        internal static void SetAuthorName(object item, object value) => ((Author)item).Name = (string)value;

        internal static object GetAuthorNotes(object item) => ((Author)item).Notes;

        internal static object GetAuthorNdq(object item) => ((GedcomFile.AgentRecord)item).Submitter;

        internal static object GetAuthorLastSavedNotes(object item) => ((Author)item).LastSavedNotes;

        internal static object GetAuthorRecordId(object item) => ((GedcomFile.AgentRecord)item).Id;

        /// <summary>
        /// Task getters read from GedcomFile.ResearchTask, and task setters write to the model
        /// Task. Text fields move as plain strings, while dates and status go through their own
        /// typed setters.
        /// </summary>
        internal static object GetTaskId(object item) => ((GedcomFile.ResearchTask)item).Id;

        internal static void SetTaskTitle(object item, object value) => ((Task)item).Title = (string)value;

        internal static object GetTaskDescription(object item) => ((GedcomFile.ResearchTask)item).Description;

        internal static void SetTaskDescription(object item, object value) => ((Task)item).Description = (string)value;

        internal static object GetTaskComments(object item) => ((GedcomFile.ResearchTask)item).Comments;

        internal static object GetTaskResults(object item) => ((GedcomFile.ResearchTask)item).Results;

        internal static void SetTaskResults(object item, object value) => ((Task)item).Results = (string)value;

        internal static void SetTaskComments(object item, object value) => ((Task)item).Comments = (string)value;

        internal static object GetTaskLocation(object item) => ((GedcomFile.ResearchTask)item).Location;

        internal static void SetTaskLocation(object item, object value) => ((Task)item).Location = (string)value;

        internal static object GetTaskCategory(object item) => ((GedcomFile.ResearchTask)item).Category;

        internal static void SetTaskCategory(object item, object value) => ((Task)item).Category = (string)value;

        internal static object GetTaskType(object item) => ((GedcomFile.ResearchTask)item).Type;

        /// <summary>
        /// OpenDate, ClosedDate and ReviewDate each take a CustomDate. A null value is stored as
        /// null, and any other type throws InvalidCastException.
        /// </summary>
        internal static void SetTaskOpenDate(object item, object value) => ((Task)item).OpenDate = (CustomDate)value;

        /// <summary>
        /// Does not read a property. It hands the GedcomDate to DateParser.ToCustomDate and returns
        /// the converted date as object. A non-GedcomDate item throws InvalidCastException before
        /// the parser is reached.
        /// </summary>
        internal static object GetTaskDateText(object item) => DateParser.ToCustomDate((Genealogy3.GedcomFile.GedcomDate)item);

        internal static void SetTaskClosedDate(object item, object value) => ((Task)item).ClosedDate = (CustomDate)value;

        internal static object GetTaskReviewDate(object item) => ((GedcomFile.ResearchTask)item).ReviewDate;

        internal static void SetTaskReviewDate(object item, object value) => ((Task)item).ReviewDate = (CustomDate)value;

        internal static object GetTaskStatus(object item) => ((GedcomFile.ResearchTask)item).Status;

        /// <summary>
        /// Status takes a TaskStatus value directly, and SetTaskCustomStatus beside it takes a
        /// free-text string.
        /// </summary>
        internal static void SetTaskStatusValue(object item, TaskStatus value) => ((Task)item).Status = value;

        internal static void SetTaskCustomStatus(object item, object value) => ((Task)item).CustomStatus = (string)value;

        internal static object GetTaskSource(object item) => ((GedcomFile.ResearchTask)item).Source;

        internal static object GetTaskRepository(object item) => ((GedcomFile.ResearchTask)item).Repository;

        internal static void SetTaskRepositoryId(object item, object value) => ((Task)item).RepositoryId = (string)value;

        internal static object GetTaskLastSavedNotes(object item) => ((Task)item).LastSavedNotes;

        internal static object CreateUnnamedPerson() => Person.NewPersonWithNoName();

        internal static object GetPersonFacts(object item) => ((Person)item).Facts;

        /// <summary>
        /// Empties the collection object itself rather than replacing it, so any reference taken
        /// earlier from GetPersonFacts sees the empty collection.
        /// </summary>
        internal static void ClearFacts(object item) => ((ObservableCollectionBase<Fact>)item).Clear();

        internal static void SetPersonPrivacy(object item, object value) => ((Person)item).Privacy = (Privacy)value;

        internal static object GetPersonNotes(object item) => ((Person)item).Notes;

        internal static object GetPersonLastSavedNotes(object item) => ((Person)item).LastSavedNotes;

        /// <summary>
        /// The IndividualRecord getters and Person setters in this run each move one bool and
        /// convert nothing. Which getter feeds which setter is decided by the caller.
        /// </summary>
        internal static bool GetIsEndOfTree(object item) => ((GedcomFile.IndividualRecord)item).IsEndOfTree;

        internal static void SetPersonEndOfTree(object item, bool value) => ((Person)item).IsEndOfTree = value;

        internal static bool GetFlag1Value(object item) => ((GedcomFile.IndividualRecord)item).Lds;

        internal static void SetPersonFlag1(object item, bool value) => ((Person)item).Flag1 = value;

        internal static void SetPersonFlag2(object item, bool value) => ((Person)item).Flag2 = value;

        internal static bool GetFlag3Value(object item) => ((GedcomFile.IndividualRecord)item).IsOkToCombine;

        internal static bool GetFlag4Value(object item) => ((GedcomFile.IndividualRecord)item).IsOkToCombineIfSelected;

        internal static void SetPersonFlag4(object item, bool value) => ((Person)item).Flag4 = value;

        internal static bool GetFlag5Value(object item) => ((GedcomFile.IndividualRecord)item).ShowMergeProposal;

        internal static void SetPersonFlag5(object item, bool value) => ((Person)item).Flag5 = value;

        internal static bool GetFlag6Value(object item) => ((GedcomFile.IndividualRecord)item).IsChangedAndNotSavedOnServer;

        internal static void SetPersonFlag7(object item, bool value) => ((Person)item).Flag7 = value;

        internal static void SetPersonFlag8(object item, bool value) => ((Person)item).Flag8 = value;

        internal static object GetSourceTitle(object item) => ((GedcomFile.SourceRecord)item).Title;

        internal static void SetSourceTitle2(object item, object value) => ((Source)item).Title = (string)value;

        internal static void SetSourceAuthor(object item, object value) => ((Source)item).Author = (string)value;

        internal static void SetSourcePublisher(object item, object value) => ((Source)item).Publisher = (string)value;

        internal static object RunReadFlatNote(object item) => ReadFlatNote(item);

        /// <summary>
        /// ActualText takes a FlatNote, not plain text. Build one first, for example with
        /// RunReadFlatNote.
        /// </summary>
        internal static void SetSourceActualText(object item, object value) => ((Source)item).ActualText = (FlatNote)value;

        internal static object GetSourceAgency(object item) => ((GedcomFile.SourceData)item).ResponsibleAgency;

        internal static object GetSourceDataNotes(object item) => ((Source)item).DataNotes;

        /// <summary>
        /// Reads Events from GedcomFile.EventDetail. GetSourceEventDate and GetSourceEventLocation
        /// read Date and Place from the same record type.
        /// </summary>
        internal static object GetSourceEvents(object item) => ((GedcomFile.EventDetail)item).Events;

        internal static object GetMediaItems(object item) => ((GedcomFile.DateText)item).DateValue;

        /// <summary>
        /// Splits on each listed separator and keeps empty entries: "a,,b" with [','] gives ["a",
        /// "", "b"]. With a null or empty separator array, string.Split splits on whitespace
        /// instead.
        /// </summary>
        internal static object SplitText(object text, object separators) => ((string)text).Split((char[])separators);

        /// <summary>
        /// Descriptor takes an EventType directly. The other SourceDataEvent setters take objects
        /// produced by RunImportCustomDate and RunImportPlace, which they cast to CustomDate and
        /// Place.
        /// </summary>
        internal static void SetSourceEventDescriptor(object item, EventType value) => ((SourceDataEvent)item).Descriptor = value;

        internal static object GetSourceEventDate(object item) => ((GedcomFile.EventDetail)item).Date;

        internal static object RunImportCustomDate(object item) => ImportCustomDate(item);

        internal static void SetSourceEventDatePeriod(object item, object value) => ((SourceDataEvent)item).DatePeriod = (CustomDate)value;

        internal static object GetSourceEventLocation(object item) => ((GedcomFile.EventDetail)item).Place;

        /// <summary>
        /// Returns ImportPlace's result unchanged. SetSourceEventPlaceDetails casts that result to
        /// Place, so it must be a Place or null for the two to work together.
        /// </summary>
        internal static object RunImportPlace(object item) => ImportPlace(item);

        internal static void SetSourceEventPlaceDetails(object item, object value) => ((SourceDataEvent)item).PlaceDetails = (Place)value;

        internal static object GetRepositoryCitationId(object item) => ((GedcomFile.RepositoryCitation)item).Id;

        internal static void SetRepositoryCitationRepository(object item, object value) => ((SourceRepositoryCitation)item).Repository = (string)value;

        internal static object GetCallNumber(object item) => ((GedcomFile.CallNumberRecord)item).CallNumber;

        internal static object GetRepositoryType(object item) => ((GedcomFile.CallNumberRecord)item).Type;

        /// <summary>
        /// MultimediaType is passed as a typed value. SetRepositoryCustomMultimediaType stores a
        /// separate free-text string on the same citation.
        /// </summary>
        internal static void SetRepositoryMultimediaType(object item, MultimediaType value) => ((SourceRepositoryCitation)item).MultimediaType = value;

        internal static void SetRepositoryCustomMultimediaType(object item, object value) => ((SourceRepositoryCitation)item).CustomMultimediaType = (string)value;

        internal static object GetRepositoryCitationNotes(object item) => ((SourceRepositoryCitation)item).Notes;

        internal static object GetSourceNotes(object item) => ((Source)item).Notes;

        internal static object GetSourceLastSavedNotes(object item) => ((Source)item).LastSavedNotes;

        internal static object GetRepositoryRecordId(object item) => ((GedcomFile.SubmitterRecord)item).Id;

        internal static object GetRepositoryRecordName(object item) => ((GedcomFile.SubmitterRecord)item).Name;

        internal static void SetRepositoryTitle(object item, object value) => ((Repository)item).Title = (string)value;

        internal static object GetRepositoryAddress(object item) => ((Repository)item).Address;

        internal static object GetRepositoryNotes(object item) => ((Repository)item).Notes;

        internal static object GetNoteText2(object item) => ((GedcomFile.TextBlock2)item).Text;

        internal static object GetNoteParts(object item) => ((GedcomFile.TextBlock2)item).Lang;

        internal static object GetPlaceText(object item) => ResolveNoteFormat(item);

        internal static void SetFlatNoteLanguage(object item, object value) => ((FlatNote)item).Language = (string)value;

        /// <summary>
        /// LastSaved takes a DateTime directly, and the cast to ObjectBase makes this work on any
        /// model object derived from it.
        /// </summary>
        internal static void SetObjectLastSaved(object item, DateTime value) => ((ObjectBase)item).LastSaved = value;

        internal static void SetFactFamilyId(object item, object value) => ((Fact)item).FamilyId = (string)value;

        /// <summary>
        /// Getters in this group read from GedcomFile.Place, while the setters write to the model
        /// Place. Passing a model Place to GetPlaceName throws InvalidCastException.
        /// </summary>
        internal static object GetPlaceName(object item) => ((GedcomFile.Place)item).Name;

        internal static void SetPlaceDescription(object item, object value) => ((Place)item).Description = (string)value;

        internal static object GetPlaceLatitude(object item) => ((GedcomFile.Place)item).Latitude;

        internal static void SetPlaceLatitude(object item, object value) => ((Place)item).Latitude = (string)value;

        internal static object GetPlaceLongitude(object item) => ((GedcomFile.Place)item).Longitude;

        internal static void SetPlaceLongitude(object item, object value) => ((Place)item).Longitude = (string)value;

        internal static object GetPlaceParts(object item) => ((GedcomFile.Place)item).LanguageTag;

        internal static void SetPlaceFormat(object item, object value) => ((Place)item).Format = (string)value;

        internal static object GetPlaceLanguage(object item) => ((GedcomFile.Place)item).Language;

        internal static object GetNameRecordName(object item) => ((GedcomFile.PlaceName)item).Name;

        internal static object GetNameRecordLanguage(object item) => ((GedcomFile.PlaceName)item).Language;

        internal static object GetPlaceNotes(object item) => ((Place)item).Notes;

        internal static long GetDateTicks(object item) => ((GedcomFile.GedcomDate)item).Sortkey;

        internal static object GetDateValue(object item) => ((GedcomFile.GedcomDate)item).Date;

        /// <summary>
        /// Removes only leading and trailing whitespace: "  Paris  " becomes "Paris", and the inner
        /// spaces in "New  York" stay. Null throws after the cast, so test with IsBlankString first
        /// when the value may be missing.
        /// </summary>
        internal static object TrimText(object text) => ((string)text).Trim();

        /// <summary>
        /// Privacy flags are set one at a time as bools, and SetPrivacyIsReadOnly changes only
        /// IsReadOnly.
        /// </summary>
        internal static void SetPrivacyIsPrivate(object item, bool value) => ((Privacy)item).IsPrivate = value;

        internal static void SetPrivacyIsReadOnly(object item, bool value) => ((Privacy)item).IsReadOnly = value;

        internal static long GetMediaTicks(object item) => ((GedcomFile.DateText)item).Sortkey;

        internal static long GetNodeTicks(object item) => ((GedcomFile.ValueRecord)item).Value;

        internal static object GetNodeValue2(object item) => ((GedcomFile.ValueRecord)item).Text;

        /// <summary>
        /// Each Clear helper casts to one exact Dictionary type. Generic types must match exactly,
        /// so a Dictionary&lt;string, object&gt; passed here throws InvalidCastException instead of
        /// being cleared.
        /// </summary>
        internal static void ClearStringDictionary(object dictionary) => ((Dictionary<string, string>)dictionary).Clear();

        internal static void ClearSourceDictionary(object dictionary) => ((Dictionary<string, GedcomFile.SourceRecord>)dictionary).Clear();

        internal static void ClearLinkDictionary(object dictionary) => ((Dictionary<string, GedcomFile.RepositoryRecord>)dictionary).Clear();

        internal static void ClearRepositoryDictionary(object dictionary) => ((Dictionary<string, GedcomFile.SubmitterRecord>)dictionary).Clear();

        internal static void ClearAuthorDictionary(object dictionary) => ((Dictionary<string, GedcomFile.AgentRecord>)dictionary).Clear();

        internal static void ClearMediaDictionary(object dictionary) => ((Dictionary<string, GedcomFile.TextRecord>)dictionary).Clear();

        internal static void ClearIndexDictionary(object dictionary) => ((Dictionary<string, GedcomFile.FamilyRecord>)dictionary).Clear();

        internal static void ClearTaskDictionary(object dictionary) => ((Dictionary<string, GedcomFile.ResearchTask>)dictionary).Clear();

        /// <summary>
        /// ResetSharedState and ResetProgramState forward to different methods, ResetImportState
        /// and Bootstrapper.ResetState. Neither wrapper calls the other's target.
        /// </summary>
        internal static void ResetSharedState() => ResetImportState();

        internal static void ResetProgramState() => Bootstrapper.ResetState();

        internal static object GetHeaderSource(object item) => ((GedcomFile.FileHeader)item).Source;

        /// <summary>
        /// The Publication setters each write one string onto GedcomFile.Publication. GetNoteDate
        /// reads that record's Date.
        /// </summary>
        internal static void SetNoteSource(object item, object value) => ((GedcomFile.Publication)item).Source = (string)value;

        internal static void ResetNoteCache() => WriteContactFields();

        internal static void SetNoteName(object item, object value) => ((GedcomFile.Publication)item).Name = (string)value;

        internal static void AddNoteText(object item, object value) => ((GedcomFile.Publication)item).Corporation = (string)value;

        internal static void SetNoteData(object item, object value) => ((GedcomFile.Publication)item).Data = (string)value;

        internal static void SetNoteCopyright(object item, object value) => ((GedcomFile.Publication)item).Copyright = (string)value;

        internal static object GetNoteDate(object item) => ((GedcomFile.Publication)item).Date;

        /// <summary>
        /// Writes FileHeader.RepositoryRef, the same property GetHeaderFormat reads.
        /// </summary>
        internal static void AddHeaderEntry(object item, object value) => ((GedcomFile.FileHeader)item).RepositoryRef = (string)value;

        internal static void SetRecordName(object item, object value) => ((GedcomFile.NameRecord)item).Name = (string)value;

        /// <summary>
        /// RunReadNamePart, RunReadPersonName, RunParseEvent and RunReadRootNode take no item and
        /// return the forwarded method's result as object.
        /// </summary>
        internal static object RunReadNamePart() => ReadNamePart();

        internal static object GetRecordType(object item) => ((GedcomFile.NameRecord)item).Type;

        internal static object RunReadPersonName() => ReadPersonName();

        internal static object GetRecordParts(object item) => ((GedcomFile.NameRecord)item).Qualifiers;

        internal static void SetAgentName(object item, object value) => ((GedcomFile.NameDetail)item).Name = (string)value;

        internal static void SetAgentLanguage(object item, object value) => ((GedcomFile.NameDetail)item).Language = (string)value;

        internal static void AddStatusValue(object item, object value) => ((GedcomFile.TaskRecord)item).Id = (string)value;

        internal static object GetStatusValue(object item) => ((GedcomFile.TaskRecord)item).Ref;

        internal static object GetStatusState(object item) => ((GedcomFile.TaskRecord)item).Status;

        internal static object RunParseEvent() => ParseEvent();

        internal static void SetEventAgencyName(object item, object value) => ((GedcomFile.SourceData)item).ResponsibleAgency = (string)value;

        internal static object RunReadRootNode() => ReadRootNode();

        internal static void SetRepositoryCallNumber(object item, object value) => ((GedcomFile.CallNumberRecord)item).CallNumber = (string)value;

        /// <summary>
        /// AddMediaTitle and SetMediaTitleText both assign MediaFile.Title, so whichever runs last
        /// sets the value. SetMediaLocation and AddMediaLocation share Location in the same way.
        /// </summary>
        internal static void AddMediaTitle(object item, object value) => ((GedcomFile.MediaFile)item).Title = (string)value;

        internal static void ClearMediaLinks(object item) => WriteLevelInfo(item);

        internal static void SetMediaTitleText(object item, object value) => ((GedcomFile.MediaFile)item).Title = (string)value;

        internal static object GetMediaDate(object item) => ((GedcomFile.MediaFile)item).Date;

        internal static void SetMediaLocation(object item, object value) => ((GedcomFile.MediaFile)item).Location = (string)value;

        internal static void AddMediaLocation(object item, object value) => ((GedcomFile.MediaFile)item).Location = (string)value;

        internal static object GetMediaMediaType(object item) => ((GedcomFile.MediaFile)item).MediaType;

        /// <summary>
        /// AddCitationPart and AddCitationNote cast to GedcomFile.MediaReference, not Citation, and
        /// assign LanguageRef and Name.
        /// </summary>
        internal static void AddCitationPart(object item, object value) => ((GedcomFile.MediaReference)item).LanguageRef = (string)value;

        internal static void ClearCitationParts(object item) => WriteMediaType(item);

        internal static void AddCitationNote(object item, object value) => ((GedcomFile.MediaReference)item).Name = (string)value;

        internal static object GetCitationDate(object item) => ((GedcomFile.DataRecord)item).Date;

        internal static object GetCitationEvent(object item) => ((GedcomFile.Citation)item).Event;

        internal static object GetCitationRole(object item) => ((GedcomFile.Citation)item).Role;

        /// <summary>
        /// Reads StatusDate from GedcomFile.OrdinanceEvent, the same record type the SetPerson
        /// ordinance helpers above write to.
        /// </summary>
        internal static object GetPersonStatusDate(object item) => ((GedcomFile.OrdinanceEvent)item).StatusDate;

        internal static void SetNameRecordName(object item, object value) => ((GedcomFile.PlaceName)item).Name = (string)value;

        internal static void SetNameRecordLanguage(object item, object value) => ((GedcomFile.PlaceName)item).Language = (string)value;

        /// <summary>
        /// Writes the raw longitude string to GedcomFile.Place, the parsed-record side.
        /// SetPlaceLongitude writes to the model Place, a different type with the same short name.
        /// </summary>
        internal static void SetPlaceLongitudeText(object item, object value) => ((GedcomFile.Place)item).Longitude = (string)value;
    }
}
