/*
 * Thin static adapters give code that holds values as object access to three things: the GEDCOM
 * record model (Gedcom2.Gedcom5 types), the tree model (Telvozo.MyFamilyTree types), and the
 * parser state and import steps that RecordReader inherits. Most methods cast their object
 * arguments to one concrete type and then read a member, write a member, or forward to a single
 * call. A wrong runtime type therefore raises InvalidCastException, and a null item raises
 * NullReferenceException at the member access. Data moves from the GEDCOM side to the tree side in
 * pairs, such as GetTaskTitle on a ResearchTask followed by ApplyTaskTitle on a Task. Helpers that
 * take no argument and call static importer members depend on the importer's current static state,
 * so their result varies with where the importer is.
 */
namespace FamilyTreeExport
{
internal partial class RecordReader : Core.GedcomImporter<Core.Contexts.SpacedTextParser>
{
	/// <summary>
	/// Returns Individual.GetChangeRecord as object. The same GetChangeRecord read is offered for
	/// Source2, Family2, SharedNote, MultimediaRecord, Repository2, Submitter, RecordLink and
	/// ResearchTask further down.
	/// </summary>
	internal static object GetIndividualChangeRecord(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).GetChangeRecord();
	}

	/// <summary>
	/// This is a static method, so the unqualified ReadChangeRecord it calls must itself be static
	/// on RecordReader or its base; no reader instance is involved in any Run* wrapper.
	/// </summary>
	internal static void RunReadChangeRecord(object item)
	{
		ReadChangeRecord(item);
	}

	/// <summary>
	/// Takes no item, so whatever ReadCitation returns comes from state it reaches on its own
	/// rather than from an object supplied by the caller.
	/// </summary>
	internal static object RunReadCitation()
	{
		return ReadCitation();
	}

	/// <summary>
	/// The result is ParsedItem.GetIsEnabled unchanged; nothing is looked up in a hierarchy here.
	/// </summary>
	internal static bool HasHierarchyLink(object item)
	{
		return ((Parsing2.ParsedItem)item).GetIsEnabled();
	}

	/// <summary>
	/// Yields the ParsedItem's URL through GetUrl. GetHierarchyPath returns the same item's
	/// GetTitle and GetHierarchyTag returns its Tag.
	/// </summary>
	internal static object GetHierarchyName(object item)
	{
		return ((Parsing2.ParsedItem)item).GetUrl();
	}

	internal static object RunReadObjectLink(object item)
	{
		return ReadObjectLink(item);
	}

	/// <summary>
	/// The index goes to StringTable.cwao as is. Nothing here checks its range, so any bounds
	/// handling belongs to that call.
	/// </summary>
	internal static object CreateFromIndex(int index)
	{
		return Localization3.StringTable.cwao(index);
	}

	/// <summary>
	/// Hair color is read as the HairColor property. Eye color below goes through GetEyeColor, and
	/// GetPersonRelations further down reads GetSkinColor from the same Individual.
	/// </summary>
	internal static object GetHairColor(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).HairColor;
	}

	internal static object GetIndividualEyeColor(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).GetEyeColor();
	}

	internal static void RunReadEntryList(object item)
	{
		ReadEntryList(item);
	}

	internal static void RunReadFeatures(object item)
	{
		ReadFeatures(item);
	}

	/// <summary>
	/// Writes the flag on the GEDCOM Individual. ApplyPersonIsEndOfTree sets the flag of the same
	/// name on a tree Person.
	/// </summary>
	internal static void SetIsEndOfTree(object item, bool value)
	{
		((Gedcom2.Gedcom5.Individual)item).IsEndOfTree = value;
	}

	/// <summary>
	/// The value is stored through Individual.SetRestrictionText, and GetDeathText reads it back
	/// through GetRestrictionText. A non-string value throws on the cast; null passes through as a
	/// null string.
	/// </summary>
	internal static void SetDeathText(object item, object value)
	{
		((Gedcom2.Gedcom5.Individual)item).SetRestrictionText((string)value);
	}

	internal static object GetPersonId(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Id;
	}

	/// <summary>
	/// Like the other setters here, Source2 setters cast with (string). Null is stored as null, and
	/// any non-string object throws InvalidCastException before the property is touched.
	/// </summary>
	internal static void SetCitationId(object item, object value)
	{
		((Gedcom2.Gedcom5.Source2)item).Id = (string)value;
	}

	internal static void SetCitationAuthor(object item, object value)
	{
		((Gedcom2.Gedcom5.Source2)item).Author = (string)value;
	}

	internal static void SetCitationTitle(object item, object value)
	{
		((Gedcom2.Gedcom5.Source2)item).Title = (string)value;
	}

	internal static void SetCitationAbbreviation(object item, object value)
	{
		((Gedcom2.Gedcom5.Source2)item).Abbreviation = (string)value;
	}

	/// <summary>
	/// The cast targets the concrete List&lt;RepositoryCitation&gt;, so any other list type, even
	/// another IList, throws. A null list throws on Count.
	/// </summary>
	internal static int GetRepositoryCitationCount(object item)
	{
		return ((System.Collections.Generic.List<Gedcom2.Gedcom5.RepositoryCitation>)item).Count;
	}

	/// <summary>
	/// The target is a SourceCallNumber, not a Source2, so the item passed here is a different
	/// object from the one the citation setters receive.
	/// </summary>
	internal static void SetCallNumber(object item, object value)
	{
		((Gedcom2.Gedcom5.SourceCallNumber)item).CallNumber = (string)value;
	}

	internal static void SetCitationPublisher(object item, object value)
	{
		((Gedcom2.Gedcom5.Source2)item).Publisher = (string)value;
	}

	/// <summary>
	/// Returns Source2.Text as object, without trimming or copying anything here.
	/// </summary>
	internal static object GetCitationText(object item)
	{
		return ((Gedcom2.Gedcom5.Source2)item).Text;
	}

	internal static void RunReadSourceData(object item)
	{
		ReadSourceData(item);
	}

	internal static object GetCitationSummary(object item)
	{
		return ((Gedcom2.Gedcom5.Source2)item).GetChangeRecord();
	}

	internal static void SetExtensionTag(object item, object value)
	{
		((Gedcom2.Gedcom5.Extension)item).Tag = (string)value;
	}

	internal static object GetHierarchyPath(object item)
	{
		return ((Parsing2.ParsedItem)item).GetTitle();
	}

	internal static void SetExtensionData(object item, object value)
	{
		((Gedcom2.Gedcom5.Extension)item).Data = (string)value;
	}

	/// <summary>
	/// Source2.Date takes plain text. Structured Gedcom Date objects are written instead through
	/// SetDateValue, SetEventDateValue, SetDateTime, SetDateTicks and SetDateText.
	/// </summary>
	internal static void SetCitationDate(object item, object value)
	{
		((Gedcom2.Gedcom5.Source2)item).Date = (string)value;
	}

	internal static object GetCitationId(object item)
	{
		return ((Gedcom2.Gedcom5.Source2)item).Id;
	}

	/// <summary>
	/// No argument is passed; the result is whatever ReadChildLink returns.
	/// </summary>
	internal static object RunReadChildLink()
	{
		return ReadChildLink();
	}

	/// <summary>
	/// GetWrapperTag and GetWrapperValue read Tag and Description from a
	/// TagDefinition&lt;RecordTag&gt;. Only that exact generic instantiation passes the cast.
	/// </summary>
	internal static object GetWrapperTag(object item)
	{
		return ((Graph.TagTables.TagDefinition<Graph.TagTables.RecordTag>)item).Tag;
	}

	internal static object GetWrapperValue(object item)
	{
		return ((Graph.TagTables.TagDefinition<Graph.TagTables.RecordTag>)item).Description;
	}

	/// <summary>
	/// Both arguments go to ReadOrdinance in order: the flag first, then the item.
	/// </summary>
	internal static object RunReadOrdinance(bool flag, object item)
	{
		return ReadOrdinance(flag, item);
	}

	/// <summary>
	/// Returns the family's change record, not a computed key.
	/// </summary>
	internal static object GetFamilyUnitKey(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).GetChangeRecord();
	}

	/// <summary>
	/// Family2.GetRestriction is returned here. GetFactStatus and GetPersonSummaryText make the
	/// same GetRestriction read on MultimediaRecord and Individual.
	/// </summary>
	internal static object GetFamilyUnitLabel(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).GetRestriction();
	}

	/// <summary>
	/// These privacy flags are read back by GetFamilyIsPrivate and GetFamilyIsReadOnly further
	/// down.
	/// </summary>
	internal static void SetFamilyIsPrivate(object item, bool value)
	{
		((Gedcom2.Gedcom5.Family2)item).IsPrivate = value;
	}

	internal static void SetFamilyIsReadOnly(object item, bool value)
	{
		((Gedcom2.Gedcom5.Family2)item).IsReadOnly = value;
	}

	/// <summary>
	/// Header2.Source is read here, while GetMediaSource reads SendingSystem.Source.
	/// SetSourceInfoSource writes the SendingSystem one.
	/// </summary>
	internal static object GetSourceReference(object item)
	{
		return ((Gedcom2.Gedcom5.Header2)item).Source;
	}

	internal static object GetMediaSource(object item)
	{
		return ((Gedcom2.Gedcom5.SendingSystem)item).Source;
	}

	/// <summary>
	/// The casts make C# pick string's operator ==, which compares contents ordinally and
	/// case-sensitively. For example, "ABC" and "abc" give false, two nulls give true, and null
	/// against "" gives false. Without the casts the comparison would be by object reference.
	/// </summary>
	internal static bool AreStringsEqual(object first, object second)
	{
		return (string)first == (string)second;
	}

	/// <summary>
	/// Returns the NCHI entry of the generated resource class, read when the method runs.
	/// </summary>
	internal static object GetNchiLabel()
	{
		return Telvozo.MyFamilyTreeLocalization.Properties.Resources.NCHI;
	}

	/// <summary>
	/// Read back by GetFamilyNotMarried and GetFamilyStatus. Status is a plain string.
	/// </summary>
	internal static void SetFamilyNotMarried(object item, bool value)
	{
		((Gedcom2.Gedcom5.Family2)item).NotMarried = value;
	}

	internal static void SetFamilyStatus(object item, object value)
	{
		((Gedcom2.Gedcom5.Family2)item).Status = (string)value;
	}

	/// <summary>
	/// Reports the importer's static GetIsTopLevel flag; it takes no context argument.
	/// </summary>
	internal static bool HasActiveContext()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.GetIsTopLevel();
	}

	/// <summary>
	/// Sets the SharedNote record's fields. GetNoteId and GetNoteText read them back.
	/// </summary>
	internal static void SetNoteId(object item, object value)
	{
		((Gedcom2.Gedcom5.SharedNote)item).Id = (string)value;
	}

	internal static void SetNoteText(object item, object value)
	{
		((Gedcom2.Gedcom5.SharedNote)item).Text = (string)value;
	}

	/// <summary>
	/// Meant to pair with FormatWithProvider so numbers format the same on any machine. For
	/// example, 1.5 becomes "1.5" even where the current culture would write "1,5".
	/// </summary>
	internal static object GetInvariantCulture()
	{
		return System.Globalization.CultureInfo.InvariantCulture;
	}

	internal static object GetNoteText(object item)
	{
		return ((Gedcom2.Gedcom5.SharedNote)item).Text;
	}

	/// <summary>
	/// Returns GetCurrentData from the static importer; no store or key table is consulted.
	/// </summary>
	internal static object GetDefaultStoreKey()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.GetCurrentData();
	}

	/// <summary>
	/// string.Concat treats null as empty. For example, "I1" and null give "I1", and two nulls give
	/// "" rather than null.
	/// </summary>
	internal static object JoinStrings(object first, object second)
	{
		return string.Concat((string)first, (string)second);
	}

	/// <summary>
	/// SharedNote's GetChangeRecord is returned; no formatting happens here.
	/// </summary>
	internal static object GetNoteFormatted(object item)
	{
		return ((Gedcom2.Gedcom5.SharedNote)item).GetChangeRecord();
	}

	internal static object GetNoteId(object item)
	{
		return ((Gedcom2.Gedcom5.SharedNote)item).Id;
	}

	/// <summary>
	/// Returns the importer's current line number as a long. WriteRecord stamps the same value onto
	/// a TypedValue.
	/// </summary>
	internal static long GetStoreCounter()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.GetLineNumber();
	}

	/// <summary>
	/// Stores the number through MultimediaRecord.SetFileSize, and GetFactLength reads it back
	/// through GetFileSize.
	/// </summary>
	internal static void SetFactOrdinal(object item, long value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).SetFileSize(value);
	}

	internal static void SetFactId(object item, object value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).Id = (string)value;
	}

	/// <summary>
	/// This size goes to a MediaFile, a separate object from the MultimediaRecord that
	/// SetFactOrdinal writes.
	/// </summary>
	internal static void SetMediaSize(object item, long value)
	{
		((Gedcom2.Gedcom5.MediaFile)item).SetFileSize(value);
	}

	internal static void SetMediaFormat(object item, object value)
	{
		((Gedcom2.Gedcom5.MediaFile)item).Format = (string)value;
	}

	/// <summary>
	/// Stores the text through SetFileLocation, and GetFactValueText reads it back through
	/// GetFileLocation.
	/// </summary>
	internal static void SetFactValue(object item, object value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).SetFileLocation((string)value);
	}

	internal static object GetMediaType(object item)
	{
		return ((Gedcom2.Gedcom5.MediaFile)item).MediaType;
	}

	internal static void SetFactTitle(object item, object value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).Title = (string)value;
	}

	/// <summary>
	/// Writes through SetFileKind. The next method, SetFactNotes, writes through SetMediaKind, so
	/// the two fill different fields of the record.
	/// </summary>
	internal static void SetFactDescription(object item, object value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).SetFileKind((string)value);
	}

	internal static void SetFactNotes(object item, object value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).SetMediaKind((string)value);
	}

	/// <summary>
	/// Returns the MultimediaRecord's change record, not the location that SetFactValue stored.
	/// </summary>
	internal static object GetFactValue(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).GetChangeRecord();
	}

	/// <summary>
	/// ObjectLink takes Type here and Id and Kind further down, all as strings.
	/// </summary>
	internal static void SetLinkType(object item, object value)
	{
		((Gedcom2.Gedcom5.ObjectLink)item).Type = (string)value;
	}

	/// <summary>
	/// Returns the record's Date object, which the Date setters below can then fill.
	/// </summary>
	internal static object GetFactDate(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).Date;
	}

	/// <summary>
	/// Writes the text as the Date's phrase through SetPhrase. SetEventDateValue writes a zone into
	/// the same kind of object instead.
	/// </summary>
	internal static void SetDateValue(object item, object value)
	{
		((Gedcom2.Gedcom5.Date)item).SetPhrase((string)value);
	}

	/// <summary>
	/// Place on a MultimediaRecord is a plain string, unlike the Gedcom Place object that
	/// SetPlaceDescription and its neighbours fill.
	/// </summary>
	internal static void SetFactPlace(object item, object value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).Place = (string)value;
	}

	internal static object GetHierarchyTag(object item)
	{
		return ((Parsing2.ParsedItem)item).Tag;
	}

	/// <summary>
	/// Removes leading and trailing white space, so "  Smith " becomes "Smith". A null string
	/// throws NullReferenceException.
	/// </summary>
	internal static object TrimText(object item)
	{
		return ((string)item).Trim();
	}

	internal static void SetExtensionLevel(object item, object value)
	{
		((Gedcom2.Gedcom5.Extension)item).Level = (string)value;
	}

	internal static void SetFactIsPrimary(object item, bool value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).IsPrimary = value;
	}

	/// <summary>
	/// The restriction value is read, as in GetFamilyUnitLabel.
	/// </summary>
	internal static object GetFactStatus(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).GetRestriction();
	}

	internal static void SetFactIsReadOnly(object item, bool value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).IsReadOnly = value;
	}

	internal static void SetFactIsPrivate(object item, bool value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).IsPrivate = value;
	}

	internal static object GetFactId(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).Id;
	}

	/// <summary>
	/// Repository2 setters take strings. GetContactAddress returns the Address object for the
	/// Gedcom Address setters further down.
	/// </summary>
	internal static void SetContactId(object item, object value)
	{
		((Gedcom2.Gedcom5.Repository2)item).Id = (string)value;
	}

	internal static void SetContactName(object item, object value)
	{
		((Gedcom2.Gedcom5.Repository2)item).Name = (string)value;
	}

	internal static object GetContactAddress(object item)
	{
		return ((Gedcom2.Gedcom5.Repository2)item).Address;
	}

	internal static object GetContactSummary(object item)
	{
		return ((Gedcom2.Gedcom5.Repository2)item).GetChangeRecord();
	}

	internal static object GetContactId(object item)
	{
		return ((Gedcom2.Gedcom5.Repository2)item).Id;
	}

	/// <summary>
	/// Submitter takes Id and Name here; GetAgentName further down reads Name back for
	/// ApplyAuthorName.
	/// </summary>
	internal static void SetAgentId(object item, object value)
	{
		((Gedcom2.Gedcom5.Submitter)item).Id = (string)value;
	}

	internal static void SetAgentName(object item, object value)
	{
		((Gedcom2.Gedcom5.Submitter)item).Name = (string)value;
	}

	internal static object GetAgentAddress(object item)
	{
		return ((Gedcom2.Gedcom5.Submitter)item).Address;
	}

	internal static object GetAgentSummary(object item)
	{
		return ((Gedcom2.Gedcom5.Submitter)item).GetChangeRecord();
	}

	internal static object GetAgentId(object item)
	{
		return ((Gedcom2.Gedcom5.Submitter)item).Id;
	}

	/// <summary>
	/// Nothing is created here. The result is the importer's static ReadCurrentKey.
	/// </summary>
	internal static object CreateDefaultSettings()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadCurrentKey();
	}

	/// <summary>
	/// Only the Id of a RecordLink is set here; its change record is read by
	/// GetRecordReferenceText.
	/// </summary>
	internal static void SetRecordReferenceId(object item, object value)
	{
		((Gedcom2.Gedcom5.RecordLink)item).Id = (string)value;
	}

	internal static object GetRecordReferenceText(object item)
	{
		return ((Gedcom2.Gedcom5.RecordLink)item).GetChangeRecord();
	}

	/// <summary>
	/// The ResearchTask setters store strings, including OpenDate and ReviewDate. Those two only
	/// become CustomDate values when copied to a Task through ConvertToCustomDate.
	/// </summary>
	internal static void SetTaskId(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Id = (string)value;
	}

	internal static void SetTaskDescription(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Description = (string)value;
	}

	internal static void SetTaskCategory(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Category = (string)value;
	}

	internal static void SetTaskComments(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Comments = (string)value;
	}

	internal static void SetTaskResults(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Results = (string)value;
	}

	internal static void SetTaskType(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Type = (string)value;
	}

	internal static void SetTaskLocation(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Location = (string)value;
	}

	internal static void SetTaskTitle(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Title = (string)value;
	}

	internal static void SetTaskOpenDate(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).OpenDate = (string)value;
	}

	internal static void SetTaskReviewDate(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).ReviewDate = (string)value;
	}

	/// <summary>
	/// Status and Priority are returned as stored on the ResearchTask; no setter for them appears
	/// in this class.
	/// </summary>
	internal static object GetTaskStatus(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Status;
	}

	internal static object GetTaskPriority(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Priority;
	}

	internal static object GetTaskSummary(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).GetChangeRecord();
	}

	internal static void SetTaskRepository(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Repository = (string)value;
	}

	internal static void SetTaskSource(object item, object value)
	{
		((Gedcom2.Gedcom5.ResearchTask)item).Source = (string)value;
	}

	/// <summary>
	/// Returns GuidEncoder.NewGuidString; no template is read.
	/// </summary>
	internal static object LoadDefaultTemplate()
	{
		return AppEnvironment.GuidEncoder.NewGuidString();
	}

	/// <summary>
	/// Returns the record's GetColorType. GetFactSortKey returns GetOrientationType from the same
	/// record.
	/// </summary>
	internal static object GetFactDisplayText(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).GetColorType();
	}

	internal static object GetFactSortKey(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).GetOrientationType();
	}

	internal static void RunReadCrop(object item)
	{
		ReadCrop(item);
	}

	/// <summary>
	/// StringBuilder.AppendLine adds Environment.NewLine and returns the same builder, so calls can
	/// be chained on the result.
	/// </summary>
	internal static object AppendLineBreak(object item)
	{
		return ((System.Text.StringBuilder)item).AppendLine();
	}

	/// <summary>
	/// Returns the same builder. Appending a null string adds nothing and does not throw.
	/// </summary>
	internal static object AppendText(object item, object value)
	{
		return ((System.Text.StringBuilder)item).Append((string)value);
	}

	/// <summary>
	/// Works on a Gedcom Note, a separate type from SharedNote and from the tree model's Note.
	/// </summary>
	internal static void SetNoteIsChartNote(object item, bool value)
	{
		((Gedcom2.Gedcom5.Note)item).IsChartNote = value;
	}

	/// <summary>
	/// The bool goes through Note.SetFlagValue.
	/// </summary>
	internal static void SetNoteVisibility(object item, bool value)
	{
		((Gedcom2.Gedcom5.Note)item).SetFlagValue(value);
	}

	internal static void SetNoteBody(object item, object value)
	{
		((Gedcom2.Gedcom5.Note)item).Text = (string)value;
	}

	/// <summary>
	/// SourceCitation takes Id, Page and CustomReference as strings, while Data, Quality, Role and
	/// Event are only read.
	/// </summary>
	internal static void SetMediaItemId(object item, object value)
	{
		((Gedcom2.Gedcom5.SourceCitation)item).Id = (string)value;
	}

	internal static void SetMediaItemPage(object item, object value)
	{
		((Gedcom2.Gedcom5.SourceCitation)item).Page = (string)value;
	}

	internal static object GetMediaItemData(object item)
	{
		return ((Gedcom2.Gedcom5.SourceCitation)item).Data;
	}

	internal static void RunReadEventDetail(object item)
	{
		ReadEventDetail(item);
	}

	internal static object GetMediaItemQuality(object item)
	{
		return ((Gedcom2.Gedcom5.SourceCitation)item).Quality;
	}

	internal static object GetMediaItemRole(object item)
	{
		return ((Gedcom2.Gedcom5.SourceCitation)item).Role;
	}

	internal static void SetMediaItemReference(object item, object value)
	{
		((Gedcom2.Gedcom5.SourceCitation)item).CustomReference = (string)value;
	}

	internal static object GetMediaItemEvent(object item)
	{
		return ((Gedcom2.Gedcom5.SourceCitation)item).Event;
	}

	internal static void SetLinkId(object item, object value)
	{
		((Gedcom2.Gedcom5.ObjectLink)item).Id = (string)value;
	}

	internal static void SetLinkKind(object item, object value)
	{
		((Gedcom2.Gedcom5.ObjectLink)item).Kind = (string)value;
	}

	/// <summary>
	/// True for null, "" and text made only of white space such as "   ". Compare IsEmptyText,
	/// which returns false for "   ".
	/// </summary>
	internal static bool IsBlankText(object item)
	{
		return string.IsNullOrWhiteSpace((string)item);
	}

	/// <summary>
	/// Tag, TagType and IsFamily are the same three values that RunReadEvent passes to ReadEvent.
	/// </summary>
	internal static void SetEventTag(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).Tag = (string)value;
	}

	internal static void SetEventTagType(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).TagType = (string)value;
	}

	internal static void SetEventIsFamily(object item, bool value)
	{
		((Gedcom2.Gedcom5.Event)item).IsFamily = value;
	}

	internal static object GetEventTag(object item)
	{
		return ((Gedcom2.Gedcom5.Event)item).Tag;
	}

	/// <summary>
	/// Takes a string, not an Event, and returns StringHelpers.TrimUpper of it. A non-string item
	/// throws on the cast.
	/// </summary>
	internal static object GetEventLabel(object item)
	{
		return StringExtensions.StringHelpers.TrimUpper((string)item);
	}

	/// <summary>
	/// Always the negation of AreStringsEqual for the same pair, with the same ordinal,
	/// case-sensitive rules. For example, null and "" give true.
	/// </summary>
	internal static bool AreStringsDifferent(object first, object second)
	{
		return (string)first != (string)second;
	}

	/// <summary>
	/// The text is stored through Event.SetDescriptor.
	/// </summary>
	internal static void SetEventValue(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).SetDescriptor((string)value);
	}

	internal static void SetEventType(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).Type = (string)value;
	}

	/// <summary>
	/// Returns the Event's Place object, which RunReadPlace can then fill.
	/// </summary>
	internal static object GetEventPlace(object item)
	{
		return ((Gedcom2.Gedcom5.Event)item).Place;
	}

	internal static void RunReadPlace(object item)
	{
		ReadPlace(item);
	}

	internal static void SetEventAgency(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).ResponsibleAgency = (string)value;
	}

	internal static void SetEventAffiliation(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).ReligiousAffiliation = (string)value;
	}

	internal static void SetEventCause(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).Cause = (string)value;
	}

	internal static object RunBuildLabel()
	{
		return BuildLabel();
	}

	/// <summary>
	/// Returns GetStartAge, and GetEventSortKey returns GetEndAge; neither formats nor sorts
	/// anything here.
	/// </summary>
	internal static object GetEventDisplayText(object item)
	{
		return ((Gedcom2.Gedcom5.Event)item).GetStartAge();
	}

	internal static object GetEventSortKey(object item)
	{
		return ((Gedcom2.Gedcom5.Event)item).GetEndAge();
	}

	internal static void RunReadSpouseAge(object item)
	{
		ReadSpouseAge(item);
	}

	/// <summary>
	/// The Event's GetQualityType is returned.
	/// </summary>
	internal static object GetEventSummary(object item)
	{
		return ((Gedcom2.Gedcom5.Event)item).GetQualityType();
	}

	internal static void SetEventIsPrimary(object item, bool value)
	{
		((Gedcom2.Gedcom5.Event)item).IsPrimary = value;
	}

	internal static object GetEventDate(object item)
	{
		return ((Gedcom2.Gedcom5.Event)item).Date;
	}

	/// <summary>
	/// Writes the text into the Gedcom Date through SetZone.
	/// </summary>
	internal static void SetEventDateValue(object item, object value)
	{
		((Gedcom2.Gedcom5.Date)item).SetZone((string)value);
	}

	/// <summary>
	/// The format is applied with the given provider. For example, the invariant culture, "{0:0.0}"
	/// and 2.25 give "2.3" under .NET Core rounding. A null format throws ArgumentNullException,
	/// and a provider that is not an IFormatProvider throws on the cast.
	/// </summary>
	internal static object FormatWithProvider(object provider, object format, object arg)
	{
		return string.Format((System.IFormatProvider)provider, (string)format, arg);
	}

	/// <summary>
	/// Event.Family is a plain string; SetOrdinanceFamily fills the matching field on an Ordinance.
	/// </summary>
	internal static void SetEventFamily(object item, object value)
	{
		((Gedcom2.Gedcom5.Event)item).Family = (string)value;
	}

	internal static void RunReadAdoptionFamily(object item)
	{
		ReadAdoptionFamily(item);
	}

	internal static void SetEventIsReadOnly(object item, bool value)
	{
		((Gedcom2.Gedcom5.Event)item).IsReadOnly = value;
	}

	/// <summary>
	/// DidNotHappen is a separate flag from IsReadOnly.
	/// </summary>
	internal static void SetEventDidNotHappen(object item, bool value)
	{
		((Gedcom2.Gedcom5.Event)item).DidNotHappen = value;
	}

	/// <summary>
	/// Ordinance mirrors Event for Tag, IsFamily, Date, Place and Family, and adds Temple.
	/// </summary>
	internal static void SetOrdinanceTag(object item, object value)
	{
		((Gedcom2.Gedcom5.Ordinance)item).Tag = (string)value;
	}

	internal static void SetOrdinanceIsFamily(object item, bool value)
	{
		((Gedcom2.Gedcom5.Ordinance)item).IsFamily = value;
	}

	internal static object GetOrdinanceDate(object item)
	{
		return ((Gedcom2.Gedcom5.Ordinance)item).Date;
	}

	/// <summary>
	/// ReadDate receives the Date object, for example the one returned by GetOrdinanceDate.
	/// </summary>
	internal static void RunReadDate(object item)
	{
		ReadDate(item);
	}

	internal static void SetDateTime(object item, object value)
	{
		((Gedcom2.Gedcom5.Date)item).Time = (string)value;
	}

	internal static object GetOrdinancePlace(object item)
	{
		return ((Gedcom2.Gedcom5.Ordinance)item).Place;
	}

	internal static void SetOrdinanceTemple(object item, object value)
	{
		((Gedcom2.Gedcom5.Ordinance)item).Temple = (string)value;
	}

	internal static void RunReadOrdinanceStatus(object item)
	{
		ReadOrdinanceStatus(item);
	}

	/// <summary>
	/// Returns Ordinance.GetFamilyType.
	/// </summary>
	internal static object GetOrdinanceSummary(object item)
	{
		return ((Gedcom2.Gedcom5.Ordinance)item).GetFamilyType();
	}

	internal static object GetOrdinanceTag(object item)
	{
		return ((Gedcom2.Gedcom5.Ordinance)item).Tag;
	}

	internal static void SetOrdinanceFamily(object item, object value)
	{
		((Gedcom2.Gedcom5.Ordinance)item).Family = (string)value;
	}

	/// <summary>
	/// Details and Address2 are direct properties, while City, State, PostalCode and Country go
	/// through setter methods on the Gedcom Address.
	/// </summary>
	internal static void SetAddressDetails(object item, object value)
	{
		((Gedcom2.Gedcom5.Address)item).Details = (string)value;
	}

	internal static void SetAddressLine2(object item, object value)
	{
		((Gedcom2.Gedcom5.Address)item).Address2 = (string)value;
	}

	internal static void SetAddressCity(object item, object value)
	{
		((Gedcom2.Gedcom5.Address)item).SetCity((string)value);
	}

	internal static void SetAddressState(object item, object value)
	{
		((Gedcom2.Gedcom5.Address)item).SetState((string)value);
	}

	internal static void SetAddressPostalCode(object item, object value)
	{
		((Gedcom2.Gedcom5.Address)item).SetPostalCode((string)value);
	}

	internal static void SetAddressCountry(object item, object value)
	{
		((Gedcom2.Gedcom5.Address)item).SetCountry((string)value);
	}

	/// <summary>
	/// The cast is to ChangeRecord, not Address, so the item here must be a change record. The
	/// result is its GetChangeTime.
	/// </summary>
	internal static object GetAddressSummary(object item)
	{
		return ((Gedcom2.Gedcom5.ChangeRecord)item).GetChangeTime();
	}

	/// <summary>
	/// TimeStamp takes Date and Time as strings, and SetSourceDateText writes its zone through
	/// SetZone.
	/// </summary>
	internal static void SetSourceDate(object item, object value)
	{
		((Gedcom2.Gedcom5.TimeStamp)item).Date = (string)value;
	}

	internal static void SetSourceTime(object item, object value)
	{
		((Gedcom2.Gedcom5.TimeStamp)item).Time = (string)value;
	}

	internal static void SetSourceDateText(object item, object value)
	{
		((Gedcom2.Gedcom5.TimeStamp)item).SetZone((string)value);
	}

	/// <summary>
	/// The long goes into the Date through SetSerialDay.
	/// </summary>
	internal static void SetDateTicks(object item, long value)
	{
		((Gedcom2.Gedcom5.Date)item).SetSerialDay(value);
	}

	internal static void SetDateText(object item, object value)
	{
		((Gedcom2.Gedcom5.Date)item).SetDateText((string)value);
	}

	internal static void SetPlaceDescription(object item, object value)
	{
		((Gedcom2.Gedcom5.Place)item).Description = (string)value;
	}

	internal static void SetPlaceLatitude(object item, object value)
	{
		((Gedcom2.Gedcom5.Place)item).Latitude = (string)value;
	}

	internal static void SetPlaceLongitude(object item, object value)
	{
		((Gedcom2.Gedcom5.Place)item).Longitude = (string)value;
	}

	/// <summary>
	/// The name is stored through Place.SetForm.
	/// </summary>
	internal static void SetPlaceName(object item, object value)
	{
		((Gedcom2.Gedcom5.Place)item).SetForm((string)value);
	}

	/// <summary>
	/// Phonetic is assigned from ReadValue3, which reads the importer's simple value. The result
	/// therefore depends on the importer's current line, not on anything inside the Place.
	/// </summary>
	internal static void ClearPlaceCache(object item)
	{
		((Gedcom2.Gedcom5.Place)item).Phonetic = (string)ReadValue3();
	}

	/// <summary>
	/// The text goes into the TypedValue through SetText, the same slot WriteRecord fills and
	/// GetNameTypeValue reads.
	/// </summary>
	internal static void SetAssetPath(object item, object value)
	{
		((Gedcom2.Gedcom5.TypedValue)item).SetText((string)value);
	}

	internal static void FillIdMaps()
	{
		// Each helper below runs one import step. The step that runs is the one
		// named in its body, so check the callee before reordering calls.
		LoadLookupTables();
	}

	internal static void JoinMediaFragments()
	{
		ConvertMediaItems();
	}

	internal static void AddRepositories()
	{
		ReadRepositories();
	}

	internal static void AddSources()
	{
		ReadSources();
	}

	internal static void AddPeople()
	{
		ImportPeople();
	}

	internal static void AddFamilies()
	{
		ImportFamilies();
	}

	internal static void AddTasks()
	{
		ReadTasks();
	}

	internal static void SetFamilyProperties()
	{
		ReadFamilyProperties();
	}

	/// <summary>
	/// Returns the DataCollection's FamilyProperties, whose Comment, Title and PlaceFormat are
	/// reached through the next helpers.
	/// </summary>
	internal static object GetFamilyProperties(object item)
	{
		return ((Telvozo.MyFamilyTree.DataCollection)item).FamilyProperties;
	}

	internal static object GetFamilyComment(object item)
	{
		return ((Telvozo.MyFamilyTree.FamilyProperties)item).Comment;
	}

	internal static void SetFlatNoteFormat(object item, object value)
	{
		((Telvozo.MyFamilyTree.FlatNote)item).Format = (string)value;
	}

	/// <summary>
	/// Header2 is read here for Language and Title. Further down it is read for
	/// GetTransmissionTime, GetPlaceForm and GetFileName.
	/// </summary>
	internal static object GetSourceLanguage(object item)
	{
		return ((Gedcom2.Gedcom5.Header2)item).Language;
	}

	internal static object GetSourceTitle(object item)
	{
		return ((Gedcom2.Gedcom5.Header2)item).Title;
	}

	internal static void SetFamilyTitle(object item, object value)
	{
		((Telvozo.MyFamilyTree.FamilyProperties)item).Title = (string)value;
	}

	internal static object GetSourceAuthorLine(object item)
	{
		return ((Gedcom2.Gedcom5.Header2)item).GetTransmissionTime();
	}

	internal static void SetFamilyPlaceFormat(object item, object value)
	{
		((Telvozo.MyFamilyTree.FamilyProperties)item).PlaceFormat = (string)value;
	}

	internal static object GetFileProperties(object item)
	{
		return ((Telvozo.MyFamilyTree.DataCollection)item).FileProperties;
	}

	/// <summary>
	/// CreatedDate is typed as DateTime, so no string parsing happens in this setter.
	/// </summary>
	internal static void SetFileCreatedDate(object item, System.DateTime value)
	{
		((Telvozo.MyFamilyTree.FileProperties)item).CreatedDate = value;
	}

	internal static object GetSourceSummary(object item)
	{
		return ((Gedcom2.Gedcom5.Header2)item).GetPlaceForm();
	}

	/// <summary>
	/// Returns whatever ConvertToTask builds from the item. ConvertToAuthor and MapRepository below
	/// follow the same pattern.
	/// </summary>
	internal static object RunConvertToTask(object item)
	{
		return ConvertToTask(item);
	}

	internal static object RunConvertToAuthor(object item)
	{
		return ConvertToAuthor(item);
	}

	internal static object GetAuthorCollection(object item)
	{
		return ((Telvozo.MyFamilyTree.DataCollection)item).AuthorCollection;
	}

	internal static object RunMapRepository(object item)
	{
		return MapRepository(item);
	}

	/// <summary>
	/// Husband and Wife are returned as stored on Family2; nothing here resolves them to people.
	/// </summary>
	internal static object GetFamilyId(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).Id;
	}

	internal static object GetFamilyHusband(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).Husband;
	}

	internal static object GetFamilyWife(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).Wife;
	}

	/// <summary>
	/// Two distinct factories exist: this one calls NewPersonWithEmptyName, and
	/// CreatePersonWithNoName calls NewPersonWithNoName.
	/// </summary>
	internal static object CreateEmptyPerson()
	{
		return Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
	}

	internal static object GetPersonBiology(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).Biology;
	}

	internal static bool RunHasRecordContent(object item)
	{
		return HasRecordContent(item);
	}

	/// <summary>
	/// Takes the Sex value directly, for example the result of GetSexValue, which converts a GEDCOM
	/// sex through ConvertSex.
	/// </summary>
	internal static void SetBiologySex(object item, Telvozo.MyFamilyTree.Sex value)
	{
		((Telvozo.MyFamilyTree.Biology)item).Sex = value;
	}

	/// <summary>
	/// True only for null and "". A value of "  " counts as not empty here, unlike IsBlankText.
	/// </summary>
	internal static bool IsEmptyText(object item)
	{
		return string.IsNullOrEmpty((string)item);
	}

	internal static bool GetFamilyIsPrivate(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).IsPrivate;
	}

	internal static bool GetFamilyIsReadOnly(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).IsReadOnly;
	}

	/// <summary>
	/// SpouseLink exposes Citations and Facts, and RelationshipLink exposes Notes.
	/// </summary>
	internal static object GetSpouseCitations(object item)
	{
		return ((Telvozo.MyFamilyTree.SpouseLink)item).Citations;
	}

	internal static object GetRelationshipNotes(object item)
	{
		return ((Telvozo.MyFamilyTree.RelationshipLink)item).Notes;
	}

	/// <summary>
	/// ObjectBase Id is read here and written by SetObjectBaseId.
	/// </summary>
	internal static object GetObjectBaseId(object item)
	{
		return ((Telvozo.MyFamilyTree.ObjectBase)item).Id;
	}

	internal static object GetSpouseFacts(object item)
	{
		return ((Telvozo.MyFamilyTree.SpouseLink)item).Facts;
	}

	/// <summary>
	/// These setters work on the tree Fact, not the Gedcom Event, even though both have Tag and
	/// IsFamily.
	/// </summary>
	internal static void SetFactTag(object item, object value)
	{
		((Telvozo.MyFamilyTree.Fact)item).Tag = (string)value;
	}

	internal static void SetFactIsFamily(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Fact)item).IsFamily = value;
	}

	internal static bool GetFamilyNotMarried(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).NotMarried;
	}

	internal static object GetFamilyStatus(object item)
	{
		return ((Gedcom2.Gedcom5.Family2)item).Status;
	}

	internal static object GetChildLink(object item)
	{
		return ((Gedcom2.Gedcom5.ChildLink)item).Child;
	}

	/// <summary>
	/// Returns ChildLink.GetNonBirthFlag.
	/// </summary>
	internal static bool IsChildLinked(object item)
	{
		return ((Gedcom2.Gedcom5.ChildLink)item).GetNonBirthFlag();
	}

	/// <summary>
	/// Returns ChildLink.GetPrimaryFlag.
	/// </summary>
	internal static bool IsChildAdopted(object item)
	{
		return ((Gedcom2.Gedcom5.ChildLink)item).GetPrimaryFlag();
	}

	internal static object GetChildRelation(object item)
	{
		return ((Gedcom2.Gedcom5.ChildLink)item).GetRelationType();
	}

	internal static object RunMapPerson(object item)
	{
		return MapPerson(item);
	}

	/// <summary>
	/// The bool is stored through MultimediaRecord.SetThumbnailFlag.
	/// </summary>
	internal static void SetFactFlag(object item, bool value)
	{
		((Gedcom2.Gedcom5.MultimediaRecord)item).SetThumbnailFlag(value);
	}

	internal static object GetFactValueText(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).GetFileLocation();
	}

	internal static void SetMediaReference(object item, object value)
	{
		((Gedcom2.Gedcom5.MediaFile)item).Reference = (string)value;
	}

	internal static long GetFactLength(object item)
	{
		return ((Gedcom2.Gedcom5.MultimediaRecord)item).GetFileSize();
	}

	/// <summary>
	/// Returns the Gedcom_InvalidBLOBDetected resource text.
	/// </summary>
	internal static object GetInvalidBlobMessage()
	{
		return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidBLOBDetected;
	}

	/// <summary>
	/// The task accessors below alternate: a Get reads the ResearchTask and the matching Apply
	/// writes the tree Task. Repository and Source land in RepositoryId and SourceId.
	/// </summary>
	internal static object GetTaskId(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Id;
	}

	internal static void SetObjectBaseId(object item, object value)
	{
		((Telvozo.MyFamilyTree.ObjectBase)item).Id = (string)value;
	}

	internal static void ApplyTaskDescription(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).Description = (string)value;
	}

	internal static object GetTaskComments(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Comments;
	}

	internal static void ApplyTaskComments(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).Comments = (string)value;
	}

	internal static object GetTaskTitle(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Title;
	}

	internal static void ApplyTaskTitle(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).Title = (string)value;
	}

	internal static object GetTaskCategory(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Category;
	}

	internal static void ApplyTaskCategory(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).Category = (string)value;
	}

	internal static object GetTaskResults(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Results;
	}

	internal static void ApplyTaskResults(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).Results = (string)value;
	}

	internal static object GetTaskType(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Type;
	}

	internal static void ApplyTaskType(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).Type = (string)value;
	}

	internal static object GetTaskRepository(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Repository;
	}

	internal static void ApplyTaskRepositoryId(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).RepositoryId = (string)value;
	}

	internal static object GetTaskSource(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).Source;
	}

	internal static void ApplyTaskSourceId(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).SourceId = (string)value;
	}

	internal static object GetTaskOpenDate(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).OpenDate;
	}

	/// <summary>
	/// The result of DateParser.ParseDate is returned as object. ApplyTaskOpenDate and
	/// ApplyTaskReviewDate cast it to CustomDate, so anything else throws there; null passes
	/// through.
	/// </summary>
	internal static object ConvertToCustomDate(object item)
	{
		return DateParsing3.DateParser.ParseDate(item);
	}

	internal static void ApplyTaskOpenDate(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).OpenDate = (Telvozo.MyFamilyTree.CustomDate)value;
	}

	/// <summary>
	/// ClosedDate is returned as stored on the ResearchTask.
	/// </summary>
	internal static object GetTaskClosedDate(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).ClosedDate;
	}

	internal static object GetTaskReviewDate(object item)
	{
		return ((Gedcom2.Gedcom5.ResearchTask)item).ReviewDate;
	}

	internal static void ApplyTaskReviewDate(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).ReviewDate = (Telvozo.MyFamilyTree.CustomDate)value;
	}

	/// <summary>
	/// CustomPriority takes a string.
	/// </summary>
	internal static void ApplyTaskCustomPriority(object item, object value)
	{
		((Telvozo.MyFamilyTree.Task)item).CustomPriority = (string)value;
	}

	internal static object GetAgentName(object item)
	{
		return ((Gedcom2.Gedcom5.Submitter)item).Name;
	}

	internal static void ApplyAuthorName(object item, object value)
	{
		((Telvozo.MyFamilyTree.Author)item).Name = (string)value;
	}

	internal static object GetAuthorAddress(object item)
	{
		return ((Telvozo.MyFamilyTree.Author)item).Address;
	}

	internal static object GetAuthorNotes(object item)
	{
		return ((Telvozo.MyFamilyTree.Author)item).Notes;
	}

	internal static object GetAuthorLastSavedNotes(object item)
	{
		return ((Telvozo.MyFamilyTree.Author)item).LastSavedNotes;
	}

	internal static object GetSourceDisplayName(object item)
	{
		return ((Gedcom2.Gedcom5.Header2)item).GetFileName();
	}

	/// <summary>
	/// IsPrimary on the tree Author is set by the caller; nothing here derives it.
	/// </summary>
	internal static void ApplyAuthorIsPrimary(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Author)item).IsPrimary = value;
	}

	internal static object CreatePersonWithNoName()
	{
		return Telvozo.MyFamilyTree.Person.NewPersonWithNoName();
	}

	/// <summary>
	/// Returns the person's Facts; ClearFactCollection empties such an
	/// ObservableCollectionBase&lt;Fact&gt; through its Clear.
	/// </summary>
	internal static object GetPersonFacts(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).Facts;
	}

	internal static void ClearFactCollection(object item)
	{
		((Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Fact>)item).Clear();
	}

	/// <summary>
	/// Returns the Individual's raw Sex, ready for GetSexValue, which converts it through
	/// ConvertSex.
	/// </summary>
	internal static object GetPersonSex(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Sex;
	}

	internal static Telvozo.MyFamilyTree.Sex GetSexValue(object item)
	{
		return ConvertSex(item);
	}

	internal static object GetPersonSummaryText(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).GetRestriction();
	}

	internal static bool IsPersonPrivate(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).IsPrivate;
	}

	internal static bool IsPersonReadOnly(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).IsReadOnly;
	}

	/// <summary>
	/// The two flags can come from IsPersonPrivate and IsPersonReadOnly, or from the family
	/// getters, and are passed in that order.
	/// </summary>
	internal static object RunConvertPrivacy(object item, bool isPrivate, bool isReadOnly)
	{
		return ConvertPrivacy(item, isPrivate, isReadOnly);
	}

	internal static object GetPersonNotes(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).Notes;
	}

	internal static object GetPersonCitations(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).Citations;
	}

	/// <summary>
	/// GetPersonFlagN reads a flag from the Gedcom Individual and ApplyPersonFlagN sets the flag of
	/// the same number on the tree Person.
	/// </summary>
	internal static void ApplyPersonFlag1(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).Flag1 = value;
	}

	internal static bool GetPersonFlag2(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag2;
	}

	internal static void ApplyPersonFlag2(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).Flag2 = value;
	}

	internal static bool GetPersonFlag3(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag3;
	}

	internal static bool GetPersonFlag4(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag4;
	}

	internal static bool GetPersonFlag5(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag5;
	}

	internal static bool GetPersonFlag6(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag6;
	}

	internal static void ApplyPersonFlag6(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).Flag6 = value;
	}

	internal static bool GetPersonFlag7(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag7;
	}

	internal static void ApplyPersonFlag7(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).Flag7 = value;
	}

	internal static bool GetPersonFlag8(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag8;
	}

	internal static void ApplyPersonFlag8(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).Flag8 = value;
	}

	internal static bool GetPersonFlag9(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).Flag9;
	}

	internal static void ApplyPersonFlag9(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).Flag9 = value;
	}

	internal static void ApplyPersonIsEndOfTree(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).IsEndOfTree = value;
	}

	/// <summary>
	/// Both IDs are plain strings. GetPersonPrimaryImageId reads the image ID back.
	/// </summary>
	internal static void ApplyPersonFamilyCrestId(object item, object value)
	{
		((Telvozo.MyFamilyTree.Person)item).FamilyCrestId = (string)value;
	}

	internal static void ApplyPersonPrimaryImageId(object item, object value)
	{
		((Telvozo.MyFamilyTree.Person)item).PrimaryImageId = (string)value;
	}

	internal static object GetPersonPrimaryImageId(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).PrimaryImageId;
	}

	/// <summary>
	/// FaceBox coordinates are ints. ApplyPersonFace attaches the box to a Person, casting it to
	/// FaceBox.
	/// </summary>
	internal static void ApplyFaceBoxX(object item, int value)
	{
		((Telvozo.MyFamilyTree.FaceBox)item).X = value;
	}

	internal static void ApplyFaceBoxY(object item, int value)
	{
		((Telvozo.MyFamilyTree.FaceBox)item).Y = value;
	}

	internal static void ApplyFaceBoxHeight(object item, int value)
	{
		((Telvozo.MyFamilyTree.FaceBox)item).Height = value;
	}

	internal static void ApplyPersonFace(object item, object value)
	{
		((Telvozo.MyFamilyTree.Person)item).Face = (Telvozo.MyFamilyTree.FaceBox)value;
	}

	/// <summary>
	/// Returns FormatOptions.GetSpacingFlag, while IsStoreConnected returns
	/// FormatOptions.GetBlobFlag.
	/// </summary>
	internal static bool IsStoreAvailable()
	{
		return Config.FormatOptions.GetSpacingFlag();
	}

	internal static bool IsStoreConnected()
	{
		return Config.FormatOptions.GetBlobFlag();
	}

	/// <summary>
	/// Story, its Import, and a FlatNote's Text and Format are returned as stored.
	/// </summary>
	internal static object GetPersonStory(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).Story;
	}

	internal static object GetFlatNoteText(object item)
	{
		return ((Telvozo.MyFamilyTree.FlatNote)item).Text;
	}

	internal static object GetStoryImport(object item)
	{
		return ((Telvozo.MyFamilyTree.Story)item).Import;
	}

	internal static object GetFlatNoteFormat(object item)
	{
		return ((Telvozo.MyFamilyTree.FlatNote)item).Format;
	}

	/// <summary>
	/// Membership is checked before Remove runs, so the result shows whether the note was present.
	/// Checking after Remove would report false for a note that was just removed. A note that is
	/// not present yields false.
	/// </summary>
	internal static bool RemoveNoteFromCollection(object item, object value)
	{
		bool found = ((Telvozo.MyFamilyTree.NoteCollection)item).Notes.Contains((Telvozo.MyFamilyTree.Note)value);
		((Telvozo.MyFamilyTree.NoteCollection)item).Remove((Telvozo.MyFamilyTree.Note)value);
		return found;
	}

	/// <summary>
	/// This is the tree model's Address, a different type from the Gedcom Address that
	/// SetAddressCity and its neighbours fill.
	/// </summary>
	internal static void ApplyFactAddress(object item, object value)
	{
		((Telvozo.MyFamilyTree.Fact)item).Address = (Telvozo.MyFamilyTree.Address)value;
	}

	internal static void ApplyFactDetails(object item, object value)
	{
		((Telvozo.MyFamilyTree.Fact)item).Details = (string)value;
	}

	/// <summary>
	/// Returns the Individual's GetSkinColor.
	/// </summary>
	internal static object GetPersonRelations(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).GetSkinColor();
	}

	internal static object GetPersonBloodGroup(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).BloodGroup;
	}

	/// <summary>
	/// IsPersonLiving reads this flag back from the same Person.
	/// </summary>
	internal static void ApplyPersonIsLiving(object item, bool value)
	{
		((Telvozo.MyFamilyTree.Person)item).IsLiving = value;
	}

	internal static object GetPersonDeath(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).Death;
	}

	/// <summary>
	/// Reads back the text that SetDeathText stored through SetRestrictionText.
	/// </summary>
	internal static object GetDeathText(object item)
	{
		return ((Gedcom2.Gedcom5.Individual)item).GetRestrictionText();
	}

	internal static void ApplyFactCause(object item, object value)
	{
		((Telvozo.MyFamilyTree.Fact)item).Cause = (string)value;
	}

	internal static bool IsPersonLiving(object item)
	{
		return ((Telvozo.MyFamilyTree.Person)item).IsLiving;
	}

	/// <summary>
	/// Returns the Fact's FactDate, whose Text GetCustomDateText reads and whose DateDescriptor
	/// ApplyCustomDateDescriptor sets.
	/// </summary>
	internal static object GetFactDateValue(object item)
	{
		return ((Telvozo.MyFamilyTree.Fact)item).FactDate;
	}

	internal static object GetCustomDateText(object item)
	{
		return ((Telvozo.MyFamilyTree.CustomDate)item).Text;
	}

	internal static void ApplyCustomDateDescriptor(object item, Telvozo.MyFamilyTree.DateDescriptor value)
	{
		((Telvozo.MyFamilyTree.CustomDate)item).DateDescriptor = value;
	}

	/// <summary>
	/// Returns the importer's HasMoreLines; no item queue is kept here.
	/// </summary>
	internal static bool HasPendingItems()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.HasMoreLines();
	}

	/// <summary>
	/// Calls the importer's ReadNextRecord; nothing is flushed.
	/// </summary>
	internal static void FlushItem()
	{
		Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadNextRecord();
	}

	internal static void AdvanceCursor()
	{
		// The line is handed to the log of unsupported lines; its subordinate lines are not in
		// the caller's tag table either, so they follow it there one by one.
		Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadRecords();
	}

	/// <summary>
	/// ReadNextValue, ReadValue3, ReadCurrentValue and ReadTitle call four different importer reads
	/// (ReadValue, ReadSimpleValue, ReadFullValue and ReadCurrentName). Pick the one whose callee
	/// fits the need.
	/// </summary>
	internal static object ReadNextValue()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadValue();
	}

	internal static object ReadValue3()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadSimpleValue();
	}

	internal static object ReadCurrentValue()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadFullValue();
	}

	internal static object ReadTitle()
	{
		return Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadCurrentName();
	}

	internal static object RunReadNote()
	{
		return ReadNote();
	}

	/// <summary>
	/// The three values reach ReadEvent in the same order. SetEventIsFamily, SetEventTag and
	/// SetEventTagType set these fields on an Event.
	/// </summary>
	internal static object RunReadEvent(bool isFamily, object tag, object tagType)
	{
		return ReadEvent(isFamily, tag, tagType);
	}

	/// <summary>
	/// Name setters store strings as given; no splitting or trimming happens here.
	/// </summary>
	internal static void SetNamePrefix(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Prefix = (string)value;
	}

	internal static void SetNameNickname(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Nickname = (string)value;
	}

	internal static void SetNameSurname(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Surname = (string)value;
	}

	internal static void SetNameSurnamePrefix(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).SurnamePrefix = (string)value;
	}

	internal static void SetNamePatronymic(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Patronymic = (string)value;
	}

	internal static void SetNameMatronymic(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Matronymic = (string)value;
	}

	internal static void SetNameCallName(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).CallName = (string)value;
	}

	internal static void SetNameFirstName(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).FirstName = (string)value;
	}

	internal static void SetNameNames(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Names = (string)value;
	}

	internal static void SetNameSuffix(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Suffix = (string)value;
	}

	/// <summary>
	/// The value must be a Gedcom TypedValue, for example one filled by WriteRecord; other types
	/// throw on the cast.
	/// </summary>
	internal static void SetNameType(object item, object value)
	{
		((Gedcom2.Gedcom5.Name)item).Type = (Gedcom2.Gedcom5.TypedValue)value;
	}

	internal static void SetNameIsReadOnly(object item, bool value)
	{
		((Gedcom2.Gedcom5.Name)item).IsReadOnly = value;
	}

	/// <summary>
	/// The bool is stored through Name.SetPrimaryFlag.
	/// </summary>
	internal static void SetNameFlag(object item, bool value)
	{
		((Gedcom2.Gedcom5.Name)item).SetPrimaryFlag(value);
	}

	/// <summary>
	/// DnaTest fields are plain strings, and DnaMarker below takes its marker data the same way.
	/// </summary>
	internal static void SetDnaDescription(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaTest)item).Description = (string)value;
	}

	internal static void SetDnaName(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaTest)item).Name = (string)value;
	}

	internal static void SetDnaHaplogroup(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaTest)item).Haplogroup = (string)value;
	}

	internal static void SetDnaFullSequence(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaTest)item).FullSequence = (string)value;
	}

	internal static void SetDnaReferenceSample(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaTest)item).ReferenceSample = (string)value;
	}

	internal static void SetDnaMarkerMarker(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaMarker)item).Marker = (string)value;
	}

	internal static void SetDnaMarkerRepeats(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaMarker)item).Repeats = (string)value;
	}

	internal static void SetDnaMarkerDifference(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaMarker)item).Difference = (string)value;
	}

	internal static void SetDnaMarkerRsid(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaMarker)item).RSID = (string)value;
	}

	internal static void SetDnaMarkerChromosome(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaMarker)item).Chromosome = (string)value;
	}

	internal static void SetDnaMarkerGenotype(object item, object value)
	{
		((Gedcom2.Gedcom5.DnaMarker)item).Genotype = (string)value;
	}

	internal static void SetDestination(object item, object value)
	{
		((Gedcom2.Gedcom5.Header2)item).Destination = (string)value;
	}

	/// <summary>
	/// Stores the text through Header2.SetSubmitterLink.
	/// </summary>
	internal static void SetHeaderFirstValue(object item, object value)
	{
		((Gedcom2.Gedcom5.Header2)item).SetSubmitterLink((string)value);
	}

	internal static void SetCopyright(object item, object value)
	{
		((Gedcom2.Gedcom5.Header2)item).Copyright = (string)value;
	}

	/// <summary>
	/// SetLanguage and SetHeaderLanguage both write Header2.Language, so either one replaces the
	/// other's value.
	/// </summary>
	internal static void SetLanguage(object item, object value)
	{
		((Gedcom2.Gedcom5.Header2)item).Language = (string)value;
	}

	internal static void SetHeaderEncoding(object item, object value)
	{
		((Gedcom2.Gedcom5.Header2)item).Encoding = (string)value;
	}

	internal static void SetHeaderLanguage(object item, object value)
	{
		((Gedcom2.Gedcom5.Header2)item).Language = (string)value;
	}

	internal static void SetSourceInfoSource(object item, object value)
	{
		((Gedcom2.Gedcom5.SendingSystem)item).Source = (string)value;
	}

	internal static void SetSourceInfoVersion(object item, object value)
	{
		((Gedcom2.Gedcom5.SendingSystem)item).Version = (string)value;
	}

	internal static void SetSourceInfoName(object item, object value)
	{
		((Gedcom2.Gedcom5.SendingSystem)item).Name = (string)value;
	}

	/// <summary>
	/// The vendor text is stored through SendingSystem.SetCorporation.
	/// </summary>
	internal static void SetSourceInfoVendor(object item, object value)
	{
		((Gedcom2.Gedcom5.SendingSystem)item).SetCorporation((string)value);
	}

	internal static void SetSourceInfoData(object item, object value)
	{
		((Gedcom2.Gedcom5.SendingSystem)item).Data = (string)value;
	}

	internal static void SetSourceInfoCopyright(object item, object value)
	{
		((Gedcom2.Gedcom5.SendingSystem)item).Copyright = (string)value;
	}

	internal static object GetSourceInfoAddress(object item)
	{
		return ((Gedcom2.Gedcom5.SendingSystem)item).Address;
	}

	internal static object GetSourceInfoDate(object item)
	{
		return ((Gedcom2.Gedcom5.SendingSystem)item).Date;
	}

	internal static object GetHeaderDate(object item)
	{
		return ((Gedcom2.Gedcom5.Header2)item).Date;
	}

	/// <summary>
	/// All seven Clear*Map helpers do the same thing: they cast to the non-generic IDictionary,
	/// which Dictionary&lt;TKey,TValue&gt; implements, and empty it in place. Callers that hold the
	/// same map see the change.
	/// </summary>
	internal static void ClearStringMap(object map)
	{
		((System.Collections.IDictionary)map).Clear();
	}

	internal static void ClearSourceMap(object map)
	{
		((System.Collections.IDictionary)map).Clear();
	}

	internal static void ClearSharedNoteMap(object map)
	{
		((System.Collections.IDictionary)map).Clear();
	}

	internal static void ClearMultimediaMap(object map)
	{
		((System.Collections.IDictionary)map).Clear();
	}

	internal static void ClearRepositoryMap(object map)
	{
		((System.Collections.IDictionary)map).Clear();
	}

	internal static void ClearFamilyMap(object map)
	{
		((System.Collections.IDictionary)map).Clear();
	}

	internal static void ClearTaskMap(object map)
	{
		((System.Collections.IDictionary)map).Clear();
	}

	/// <summary>
	/// Reads back the two parts that WriteRecord stores: GetText here and GetNumber in
	/// GetNameTypeCode.
	/// </summary>
	internal static object GetNameTypeValue(object item)
	{
		return ((Gedcom2.Gedcom5.TypedValue)item).GetText();
	}

	internal static long GetNameTypeCode(object item)
	{
		return ((Gedcom2.Gedcom5.TypedValue)item).GetNumber();
	}

	internal static object GetNameType(object item)
	{
		return ((Gedcom2.Gedcom5.Name)item).Type;
	}

	/// <summary>
	/// Returns ReadPrivacyFlag's result unchanged.
	/// </summary>
	internal static bool RunReadPrivacyFlag()
	{
		return ReadPrivacyFlag();
	}

	/// <summary>
	/// Stamps the line number before reading the value; GetNameTypeCode and GetNameTypeValue read
	/// the two parts back.
	/// </summary>
	internal static void WriteRecord(object item)
	{
		// The line number is kept with the text, so a value that maps to no known option can be
		// reported against its line later.
		((Gedcom2.Gedcom5.TypedValue)item).SetNumber(Core.GedcomImporter<Core.Contexts.SpacedTextParser>.GetLineNumber());
		((Gedcom2.Gedcom5.TypedValue)item).SetText(Core.GedcomImporter<Core.Contexts.SpacedTextParser>.ReadValue());
	}
}
}
