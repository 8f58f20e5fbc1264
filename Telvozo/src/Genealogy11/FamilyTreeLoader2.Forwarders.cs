/*
 * Static forwarders that each take untyped object arguments, cast them to one concrete type and
 * then read or write a single member or call one method on it. Setters fill raw loader records
 * such as EventRecord, FamilyRecord, SourceRecord, MediaRecord and DateValue. Getters read those
 * records back so their values can be copied onto model objects such as Person, Fact, Source, Name
 * and Address. Other members are thin wrappers over the loader's own static steps, string and
 * format helpers, and a few application services. The nested DateValue part holds private date
 * fields plus one static field that every instance shares.
 */
using System;
using System.Globalization;
using Telvozo.MyFamilyTree;
namespace Genealogy11
{
	internal partial class FamilyTreeLoader2
	{
		/// <summary>
		/// Each EventRecord forwarder casts its first argument to EventRecord. A wrong type throws
		/// InvalidCastException, and null throws NullReferenceException at the member call. This
		/// one hands the DateValue to SetBirthPlaceRecord, and GetFactNameValue reads it back
		/// through GetBirthPlaceRecord. A null b passes the cast unchanged.
		/// </summary>
		internal static void SetFactDateValue(object a, object b)
		{
			((EventRecord)a).SetBirthPlaceRecord((DateValue)b);
		}

		/// <summary>
		/// The int reaches SetBirthPlaceCode with no range check, so any validation happens inside
		/// EventRecord.
		/// </summary>
		internal static void SetFactOrder(object a, int b)
		{
			((EventRecord)a).SetBirthPlaceCode(b);
		}

		/// <summary>
		/// Written through SetBirthPlaceSubCode. GetFactWeightValue reads it back with
		/// GetBirthPlaceSubCode.
		/// </summary>
		internal static void SetFactCount(object a, int b)
		{
			((EventRecord)a).SetBirthPlaceSubCode(b);
		}

		/// <summary>
		/// Assigns the DeathDate property directly, with no method call. GetFactDeathDate returns
		/// the same property.
		/// </summary>
		internal static void SetFactDeathDate(object a, object b)
		{
			((EventRecord)a).DeathDate = (DateValue)b;
		}

		/// <summary>
		/// Paired with GetFactSlot, which reads GetDeathDateCode.
		/// </summary>
		internal static void SetFactStatus(object a, int b)
		{
			((EventRecord)a).SetDeathDateCode(b);
		}

		/// <summary>
		/// Paired with GetFactSlotValue, which reads GetDeathDateSubCode.
		/// </summary>
		internal static void SetFactFlag(object a, int b)
		{
			((EventRecord)a).SetDeathDateSubCode(b);
		}

		/// <summary>
		/// Paired with GetFactOrderValue, which reads GetDeathPlaceCode.
		/// </summary>
		internal static void SetFactRank(object a, int b)
		{
			((EventRecord)a).SetDeathPlaceCode(b);
		}

		/// <summary>
		/// Paired with GetFactLengthValue, which reads GetDeathPlaceSubCode.
		/// </summary>
		internal static void SetFactLevel(object a, int b)
		{
			((EventRecord)a).SetDeathPlaceSubCode(b);
		}

		/// <summary>
		/// The DateValue goes to SetBurialRecord. GetFactRefObject returns it through
		/// GetBurialRecord.
		/// </summary>
		internal static void SetFactEndDateValue(object a, object b)
		{
			((EventRecord)a).SetBurialRecord((DateValue)b);
		}

		/// <summary>
		/// Paired with GetFactWidthValue, which reads GetBurialSubCode.
		/// </summary>
		internal static void SetFactWeight(object a, int b)
		{
			((EventRecord)a).SetBurialSubCode(b);
		}

		internal static void SetFactAvailable(object a, bool b)
		{
			((EventRecord)a).SetIsLiving(b);
		}

		/// <summary>
		/// The DateValue goes to SetBurialPlaceRecord. GetFactTypeObject returns it through
		/// GetBurialPlaceRecord.
		/// </summary>
		internal static void SetFactStartDateValue(object a, object b)
		{
			((EventRecord)a).SetBurialPlaceRecord((DateValue)b);
		}

		/// <summary>
		/// Paired with GetFactStatusValue, which reads GetBurialPlaceSubCode.
		/// </summary>
		internal static void SetFactLength(object a, int b)
		{
			((EventRecord)a).SetBurialPlaceSubCode(b);
		}

		internal static void SetFactLocked(object a, bool b)
		{
			((EventRecord)a).SetIsConfidential(b);
		}

		/// <summary>
		/// Sex is held as a string on the raw record, while SetBiologySex further down takes a Sex
		/// enum value.
		/// </summary>
		internal static void SetFactSex(object a, object b)
		{
			((EventRecord)a).Sex = (string)b;
		}

		/// <summary>
		/// FamilyRecord forwarders follow the same cast-then-assign pattern. Husband and Wife are
		/// plain ints, read back by GetFamilyHusband and GetFamilyWife.
		/// </summary>
		internal static void SetFamilyHusband(object a, int b)
		{
			((FamilyRecord)a).Husband = b;
		}

		internal static void SetFamilyWife(object a, int b)
		{
			((FamilyRecord)a).Wife = b;
		}

		/// <summary>
		/// The first, second and third numbers are written through separate methods. Only the
		/// fourth number, written by SetFamilyMarriageNumber, has a reader here,
		/// GetFamilyMarriageCode.
		/// </summary>
		internal static void SetFamilyMarriageCode(object a, int b)
		{
			((FamilyRecord)a).SetFirstNumber(b);
		}

		internal static void SetFamilyMarriageYear(object a, int b)
		{
			((FamilyRecord)a).SetSecondNumber(b);
		}

		internal static void SetFamilyMarriageMonth(object a, int b)
		{
			((FamilyRecord)a).SetThirdNumber(b);
		}

		internal static void SetFamilyEvent(object a, int b)
		{
			((FamilyRecord)a).Event = b;
		}

		internal static void SetFamilyNote(object a, int b)
		{
			((FamilyRecord)a).Note = b;
		}

		internal static void SetFamilyMarriageDate(object a, object b)
		{
			((FamilyRecord)a).MarriageDate = (DateValue)b;
		}

		internal static void SetFamilyMarriagePlace(object a, int b)
		{
			((FamilyRecord)a).MarriagePlace = b;
		}

		/// <summary>
		/// The DateValue goes to SetNoteDetail. GetFamilyMarriageDateObject returns it through
		/// GetNoteDetail.
		/// </summary>
		internal static void SetFamilyMarriageDateValue(object a, object b)
		{
			((FamilyRecord)a).SetNoteDetail((DateValue)b);
		}

		internal static void SetFamilyMarriageNumber(object a, int b)
		{
			((FamilyRecord)a).SetFourthNumber(b);
		}

		/// <summary>
		/// Paired with GetFamilyMarriageNumber, which reads GetNoteCode.
		/// </summary>
		internal static void SetFamilyMarriageSlot(object a, int b)
		{
			((FamilyRecord)a).SetNoteCode(b);
		}

		internal static void SetFamilyDivorcedFlag(object a, bool b)
		{
			((FamilyRecord)a).SetDivorcedFlag(b);
		}

		/// <summary>
		/// Divorced is a string kept apart from the boolean that SetFamilyDivorcedFlag writes.
		/// </summary>
		internal static void SetFamilyDivorced(object a, object b)
		{
			((FamilyRecord)a).Divorced = (string)b;
		}

		/// <summary>
		/// ChangeRecord setters. The source number is read back by GetLinkFlagValue, and the source
		/// text by GetLinkValue.
		/// </summary>
		internal static void SetLinkRank(object a, int b)
		{
			((ChangeRecord)a).SetSourceNumber(b);
		}

		internal static void SetLinkOrder(object a, int b)
		{
			((ChangeRecord)a).SetPageNumber(b);
		}

		internal static void SetLinkTarget(object a, int b)
		{
			((ChangeRecord)a).Link = b;
		}

		internal static void SetLinkType(object a, object b)
		{
			((ChangeRecord)a).LinkType = (string)b;
		}

		internal static void SetLinkName(object a, object b)
		{
			((ChangeRecord)a).SetSourceText((string)b);
		}

		/// <summary>
		/// FactEntry setters. End and start values, Person and the number are each written through
		/// their own member.
		/// </summary>
		internal static void SetPersonTextOrder(object a, int b)
		{
			((FactEntry)a).SetEndValue(b);
		}

		internal static void SetPersonTextIndex(object a, int b)
		{
			((FactEntry)a).SetStartValue(b);
		}

		internal static void SetPersonRef(object a, int b)
		{
			((FactEntry)a).Person = b;
		}

		internal static void SetPersonTextCount(object a, int b)
		{
			((FactEntry)a).SetNumber(b);
		}

		/// <summary>
		/// Reads the value that SetPersonTextCount stores with SetNumber.
		/// </summary>
		internal static int GetPersonTextValue(object a)
		{
			return ((FactEntry)a).GetNumber();
		}

		internal static void SetPersonText(object a, object b)
		{
			((FactEntry)a).Text = (string)b;
		}

		/// <summary>
		/// The string cast lets null through, so Text may be set to null.
		/// </summary>
		internal static void SetNoteText(object a, object b)
		{
			((AddressRecord)a).Text = (string)b;
		}

		internal static void SetTypedTextType(object a, int b)
		{
			((EventRecord2)a).Type = b;
		}

		internal static void SetTypedText(object a, object b)
		{
			((EventRecord2)a).Text = (string)b;
		}

		/// <summary>
		/// Offset is written as given, with no range check.
		/// </summary>
		internal static void SetOffset(object a, int b)
		{
			((NameRecord)a).Offset = b;
		}

		/// <summary>
		/// ChildRecord setters. Their readers are GetChildRef (Child), GetNoteObject (GetDate),
		/// GetNoteIndex (GetSequence), GetChildObject (GetSurname) and IsTextOnly (IsLiving).
		/// </summary>
		internal static void SetChildRef(object a, int b)
		{
			((ChildRecord)a).Child = b;
		}

		internal static void SetChildDateValue(object a, object b)
		{
			((ChildRecord)a).SetDate((DateValue)b);
		}

		internal static void SetChildIndex(object a, int b)
		{
			((ChildRecord)a).SetSequence(b);
		}

		internal static void SetChildName(object a, object b)
		{
			((ChildRecord)a).SetSurname((string)b);
		}

		internal static int GetChildRef(object a)
		{
			return ((ChildRecord)a).Child;
		}

		internal static object GetChildObject(object a)
		{
			return ((ChildRecord)a).GetSurname();
		}

		internal static object GetCalendarItem(int a)
		{
			// Passes the int straight to Localization3.StringTable.cwao and returns its result as
			// object.
			return Localization3.StringTable.cwao(a);
		}

		internal static void SetChildFlag(object a, bool b)
		{
			((ChildRecord)a).SetLiving(b);
		}

		/// <summary>
		/// CitationRecord setters for integer references and the date. GetSourceRef reads Source
		/// back.
		/// </summary>
		internal static void SetSourceActualText(object a, int b)
		{
			((CitationRecord)a).ActualText = b;
		}

		internal static void SetSourceDate(object a, object b)
		{
			((CitationRecord)a).Date = (DateValue)b;
		}

		internal static void SetSourceComments(object a, int b)
		{
			((CitationRecord)a).Comments = b;
		}

		internal static void SetSourceMultimedia(object a, int b)
		{
			((CitationRecord)a).Multimedia = b;
		}

		internal static void SetSourceRef(object a, int b)
		{
			((CitationRecord)a).Source = b;
		}

		/// <summary>
		/// Page and volume go through method calls, not property assignments.
		/// </summary>
		internal static void SetSourceIndex(object a, int b)
		{
			((CitationRecord)a).SetPage(b);
		}

		internal static void SetSourceCount(object a, int b)
		{
			((CitationRecord)a).SetVolume(b);
		}

		internal static int GetSourceRef(object a)
		{
			return ((CitationRecord)a).Source;
		}

		internal static void SetSourceFlag(object a, bool b)
		{
			((CitationRecord)a).SetPublished(b);
		}

		/// <summary>
		/// SourceRecord setters for strings and integer counts. GetSourceAuthor, GetSourceTitle,
		/// GetSourceCallNumber, GetSourceComments and GetSourceMultimedia read them.
		/// </summary>
		internal static void SetSourceAuthor(object a, object b)
		{
			((SourceRecord)a).Author = (string)b;
		}

		internal static void SetSourceTitle(object a, object b)
		{
			((SourceRecord)a).Title = (string)b;
		}

		internal static void SetSourceCallNumber(object a, object b)
		{
			((SourceRecord)a).CallNumber = (string)b;
		}

		internal static void SetSourceCommentCount(object a, int b)
		{
			((SourceRecord)a).Comments = b;
		}

		internal static void SetSourceRepository(object a, int b)
		{
			((SourceRecord)a).Repository = b;
		}

		internal static void SetSourceMultimediaCount(object a, int b)
		{
			((SourceRecord)a).Multimedia = b;
		}

		internal static void SetSourceActualCount(object a, int b)
		{
			((SourceRecord)a).ActualText = b;
		}

		internal static bool AreStringsEqual(object a, object b)
		{
			// The string == operator compares characters ordinally. Two nulls give true, null
			// against "" gives false, and "a" against "A" gives false. A non-string argument
			// throws InvalidCastException.
			return (string)a == (string)b;
		}

		internal static bool IsStringNullOrEmpty(object a)
		{
			// True for null or "", but false for " ". IsWhiteSpaceOnly treats " " as empty.
			return string.IsNullOrEmpty((string)a);
		}

		/// <summary>
		/// HasAuthor reads this flag back through IsCatalogued.
		/// </summary>
		internal static void SetSourceFlagValue(object a, bool b)
		{
			((SourceRecord)a).SetCatalogued(b);
		}

		/// <summary>
		/// RepositoryRecord setters. The city and fax values are read by GetRepositoryAddressValue
		/// and GetRepositoryAddressCode.
		/// </summary>
		internal static void SetRepositoryName(object a, object b)
		{
			((RepositoryRecord)a).Name = (string)b;
		}

		internal static void SetRepositoryAddress1(object a, object b)
		{
			((RepositoryRecord)a).Address1 = (string)b;
		}

		internal static void SetRepositoryAddress2(object a, object b)
		{
			((RepositoryRecord)a).Address2 = (string)b;
		}

		internal static void SetRepositoryAddressLine(object a, object b)
		{
			((RepositoryRecord)a).SetCity((string)b);
		}

		internal static void SetRepositoryAddressCode(object a, object b)
		{
			((RepositoryRecord)a).SetFax((string)b);
		}

		internal static void SetRepositoryPhone(object a, object b)
		{
			((RepositoryRecord)a).Phone = (string)b;
		}

		internal static bool AreStringsDifferent(object a, object b)
		{
			// The exact negation of AreStringsEqual, with the same null and casing results.
			return (string)a != (string)b;
		}

		/// <summary>
		/// HasRepositoryValue reads this flag back through IsPreferred.
		/// </summary>
		internal static void SetRepositoryFlag(object a, bool b)
		{
			((RepositoryRecord)a).SetPreferred(b);
		}

		/// <summary>
		/// EventRecord3 setters. SetEventCount writes the sort key and SetEventIndex2 writes the
		/// year.
		/// </summary>
		internal static void SetEventCount(object a, int b)
		{
			((EventRecord3)a).SetSortKey(b);
		}

		internal static void SetEventIndex2(object a, int b)
		{
			((EventRecord3)a).SetYear(b);
		}

		internal static void SetEventId(object a, int b)
		{
			((EventRecord3)a).Id = b;
		}

		internal static void SetEventDescription(object a, int b)
		{
			((EventRecord3)a).Description = b;
		}

		internal static void SetEventOrder(object a, int b)
		{
			((EventRecord3)a).SetPlaceCode(b);
		}

		internal static void SetEventDate(object a, object b)
		{
			((EventRecord3)a).Date = (DateValue)b;
		}

		internal static void SetEventPlace(object a, int b)
		{
			((EventRecord3)a).Place = b;
		}

		internal static void SetEventType(object a, object b)
		{
			((EventRecord3)a).Type = (string)b;
		}

		internal static void SetEventPrivate(object a, object b)
		{
			((EventRecord3)a).Private = (string)b;
		}

		/// <summary>
		/// AttributeRecord setters. SetTitleCode writes the Subtitle property.
		/// </summary>
		internal static void SetTitleValue(object a, int b)
		{
			((AttributeRecord)a).Title = b;
		}

		internal static void SetTitleId(object a, int b)
		{
			((AttributeRecord)a).Id = b;
		}

		internal static void SetTitleShort(object a, object b)
		{
			((AttributeRecord)a).ShortTitle = (string)b;
		}

		internal static void SetTitleAbbreviation(object a, object b)
		{
			((AttributeRecord)a).Abbreviation = (string)b;
		}

		internal static void SetTitleCode(object a, object b)
		{
			((AttributeRecord)a).Subtitle = (string)b;
		}

		/// <summary>
		/// Setter and getter names in this AddressRecord2 group do not refer to the same members.
		/// For example, SetEmailOrder writes Code, while GetEmailOrder reads Floor, so match a pair
		/// by the member it touches.
		/// </summary>
		internal static void SetEmailOrder(object a, int b)
		{
			((AddressRecord2)a).Code = b;
		}

		internal static void SetEmailIndex(object a, int b)
		{
			((AddressRecord2)a).Zip = b;
		}

		internal static void SetEmailCount(object a, int b)
		{
			((AddressRecord2)a).Floor = b;
		}

		internal static void SetEmailRef(object a, int b)
		{
			((AddressRecord2)a).Room = b;
		}

		internal static void SetEmailSlot(object a, int b)
		{
			((AddressRecord2)a).Area = b;
		}

		internal static void SetEmailValue(object a, int b)
		{
			((AddressRecord2)a).Extension = b;
		}

		internal static void SetEmail(object a, int b)
		{
			((AddressRecord2)a).Email = b;
		}

		internal static void SetEmailLength(object a, int b)
		{
			((AddressRecord2)a).Priority = b;
		}

		internal static void SetEmailFlag(object a, bool b)
		{
			((AddressRecord2)a).Verified = b;
		}

		/// <summary>
		/// MediaRecord setters. Left is read by GetMediaFlagValue, Angle by GetMediaWidthValue,
		/// Visible by IsMediaFlagSet, and FileName and Caption by their named getters.
		/// </summary>
		internal static void SetMediaOrder(object a, int b)
		{
			((MediaRecord)a).Ordinal = b;
		}

		internal static void SetMediaIndex(object a, int b)
		{
			((MediaRecord)a).Left = b;
		}

		internal static void SetMediaCount(object a, int b)
		{
			((MediaRecord)a).Top = b;
		}

		internal static void SetMediaFileName(object a, int b)
		{
			((MediaRecord)a).FileName = b;
		}

		internal static void SetMediaCaption(object a, int b)
		{
			((MediaRecord)a).Caption = b;
		}

		internal static void SetMediaRef(object a, int b)
		{
			((MediaRecord)a).Scale = b;
		}

		internal static bool IsBitSet(byte a, int b)
		{
			// Forwards the byte and the int unchanged to ByteHelpers.TestBit and returns its
			// result.
			return ByteTools.ByteHelpers.TestBit(a, b);
		}

		internal static void SetMediaPrimary(object a, bool b)
		{
			((MediaRecord)a).Visible = b;
		}

		internal static void SetMediaHeight(object a, int b)
		{
			((MediaRecord)a).Height = b;
		}

		internal static void SetMediaSlot(object a, int b)
		{
			((MediaRecord)a).Depth = b;
		}

		internal static void SetMediaWidth(object a, int b)
		{
			((MediaRecord)a).Angle = b;
		}

		internal static void SetMediaLength(object a, int b)
		{
			((MediaRecord)a).Offset = b;
		}

		/// <summary>
		/// DateValue setters. The modifier written here is read back by GetDateValueCount.
		/// </summary>
		internal static void SetDateValueType(object a, int b)
		{
			((DateValue)a).SetDateModifier(b);
		}

		internal static void SetDateStartCalendar(object a, int b)
		{
			((DateValue)a).StartCalendar = b;
		}

		/// <summary>
		/// Goes through SetSortOrder in the part of DateValue not defined in this file.
		/// </summary>
		internal static void SetDateEndType(object a, int b)
		{
			((DateValue)a).SetSortOrder(b);
		}

		internal static void SetDateEndCalendar(object a, int b)
		{
			((DateValue)a).EndCalendar = b;
		}

		/// <summary>
		/// EndDate is a double. GetDateEndDate returns it unchanged.
		/// </summary>
		internal static void SetDateEndDate(object a, double b)
		{
			((DateValue)a).EndDate = b;
		}

		/// <summary>
		/// These four wrappers take no arguments and keep no state; each runs one loader step. The
		/// order of the steps is left to the caller.
		/// </summary>
		internal static void RunBuildRepositories()
		{
			BuildRepositories();
		}

		internal static void RunBuildSources()
		{
			BuildSources();
		}

		internal static void RunIndexFacts()
		{
			IndexFacts();
		}

		internal static void RunImportFamilies()
		{
			ImportFamilies();
		}

		/// <summary>
		/// Author and ContactInfo accessors. GetAddressCode returns GetCity, GetAddressCity returns
		/// GetState, and GetAddressState returns GetPostalCode.
		/// </summary>
		internal static void SetAuthorPrimary(object a, bool value)
		{
			((Author)a).IsPrimary = value;
		}

		internal static object GetAddressName(object a)
		{
			return ((ContactInfo)a).Name;
		}

		internal static void SetAuthorName(object a, object b)
		{
			((Author)a).Name = (string)b;
		}

		internal static object GetAuthorAddress(object a)
		{
			return ((Author)a).Address;
		}

		internal static object GetAddressLine1(object a)
		{
			return ((ContactInfo)a).Address1;
		}

		internal static object GetAddressLine2(object a)
		{
			return ((ContactInfo)a).Address2;
		}

		internal static object GetAddressCode(object a)
		{
			return ((ContactInfo)a).GetCity();
		}

		internal static object GetAddressCity(object a)
		{
			return ((ContactInfo)a).GetState();
		}

		internal static object GetAddressState(object a)
		{
			return ((ContactInfo)a).GetPostalCode();
		}

		/// <summary>
		/// Writes onto the model Address type, while the getters above read ContactInfo.
		/// </summary>
		internal static void SetAddressDetails(object a, object b)
		{
			((Address)a).Details = (string)b;
		}

		internal static object GetAddressPhone(object a)
		{
			return ((ContactInfo)a).Phone;
		}

		internal static void SetAddressPhone(object a, object b)
		{
			((Address)a).Phone = (string)b;
		}

		internal static object GetAddressAfn(object a)
		{
			return ((ContactInfo)a).AFN;
		}

		internal static bool IsWhiteSpaceOnly(object a)
		{
			// True for null, "" and strings made only of whitespace, such as " \t".
			return string.IsNullOrWhiteSpace((string)a);
		}

		/// <summary>
		/// CustomUniqueId takes a string Type here, an IdKind through SetUniqueIdKind and a string
		/// Id through SetUniqueIdValue.
		/// </summary>
		internal static void SetUniqueIdType(object a, object b)
		{
			((CustomUniqueId)a).Type = (string)b;
		}

		internal static void SetUniqueIdKind(object a, IdKind value)
		{
			((CustomUniqueId)a).Kind = value;
		}

		internal static object GetAuthorCollection(object a)
		{
			return ((DataCollection)a).AuthorCollection;
		}

		internal static bool HasAuthor(object a)
		{
			return ((SourceRecord)a).IsCatalogued();
		}

		internal static object GetObjectId(object a)
		{
			// Returns the Id of any ObjectBase as object.
			return ((ObjectBase)a).Id;
		}

		internal static object GetSourceAuthor(object a)
		{
			return ((SourceRecord)a).Author;
		}

		/// <summary>
		/// Setters in this region write the model Source, while the matching getters read the raw
		/// SourceRecord. The author, for instance, moves from GetSourceAuthor to
		/// SetSourceAuthorName.
		/// </summary>
		internal static void SetSourceAuthorName(object a, object b)
		{
			((Source)a).Author = (string)b;
		}

		internal static object GetSourceTitle(object a)
		{
			return ((SourceRecord)a).Title;
		}

		internal static object GetSourceCallValue(object a)
		{
			return ((SourceRecord)a).GetSubject();
		}

		internal static void SetSourcePublisher(object a, object b)
		{
			((Source)a).Publisher = (string)b;
		}

		/// <summary>
		/// SourceRepositoryCitation takes the repository and call number as strings.
		/// </summary>
		internal static void SetCitationRepository(object a, object b)
		{
			((SourceRepositoryCitation)a).Repository = (string)b;
		}

		internal static object GetSourceCallNumber(object a)
		{
			return ((SourceRecord)a).CallNumber;
		}

		internal static void SetCitationCallNumber(object a, object b)
		{
			((SourceRepositoryCitation)a).CallNumber = (string)b;
		}

		internal static int GetSourceMultimedia(object a)
		{
			return ((SourceRecord)a).Multimedia;
		}

		internal static void SetGlobalValue(int a, object b)
		{
			// Despite its name, this only forwards both arguments to AttachMedia.
			AttachMedia(a, b);
		}

		internal static object GetSourceNotes(object a)
		{
			return ((Source)a).Notes;
		}

		internal static int GetSourceComments(object a)
		{
			return ((SourceRecord)a).Comments;
		}

		internal static void AddNoteToCollection(object a, object b)
		{
			((NoteCollection)a).Add((Note)b);
		}

		internal static void SetSourceFlatNote(object a, object b)
		{
			((Source)a).ActualText = (FlatNote)b;
		}

		internal static bool HasRepositoryValue(object a)
		{
			return ((RepositoryRecord)a).IsPreferred();
		}

		internal static object GetRepositoryName(object a)
		{
			return ((RepositoryRecord)a).Name;
		}

		internal static object GetRepositoryAddress(object a)
		{
			// Reads the model Repository, not RepositoryRecord.
			return ((Repository)a).Address;
		}

		internal static object GetRepositoryAddressLine1(object a)
		{
			return ((RepositoryRecord)a).Address1;
		}

		internal static object GetRepositoryAddressValue(object a)
		{
			return ((RepositoryRecord)a).GetCity();
		}

		internal static object GetRepositoryAddressCode(object a)
		{
			return ((RepositoryRecord)a).GetFax();
		}

		internal static object GetRepositoryPhone(object a)
		{
			return ((RepositoryRecord)a).Phone;
		}

		internal static int GetMediaFileName(object a)
		{
			return ((MediaRecord)a).FileName;
		}

		internal static object GetGlobalItem(int a)
		{
			// Calls the loader's static GetTextValue(int). This is not DateValue's instance
			// GetTextValue, which takes no arguments.
			return GetTextValue(a);
		}

		internal static int GetMediaCaption(object a)
		{
			return ((MediaRecord)a).Caption;
		}

		/// <summary>
		/// PackagedFileProperties setters, with GetPackagedProperties reaching the properties of a
		/// PackagedFile.
		/// </summary>
		internal static void SetPackagedTitle(object a, object b)
		{
			((PackagedFileProperties)a).Title = (string)b;
		}

		internal static object GetPackagedProperties(object a)
		{
			return ((PackagedFile)a).Properties;
		}

		internal static int GetMediaDescription(object a)
		{
			return ((MediaRecord)a).Description;
		}

		internal static void SetPackagedDescription(object a, object b)
		{
			((PackagedFileProperties)a).Description = (string)b;
		}

		internal static int GetMediaHeightValue(object a)
		{
			// Returns Opacity. GetMediaLengthValue returns Version, and IsMediaPrimary returns
			// Hidden.
			return ((MediaRecord)a).Opacity;
		}

		internal static int GetMediaWidthValue(object a)
		{
			return ((MediaRecord)a).Angle;
		}

		internal static bool IsMediaFlagSet(object a)
		{
			return ((MediaRecord)a).Visible;
		}

		internal static bool IsMediaPrimary(object a)
		{
			return ((MediaRecord)a).Hidden;
		}

		internal static int GetMediaLengthValue(object a)
		{
			return ((MediaRecord)a).Version;
		}

		internal static void ApplyFormatting(object a, int b, int c, int d, int e, bool f, bool g, int i)
		{
			// Casts only the first argument to Photo and passes all eight values in the same order
			// to ApplyRotationState.
			App.Photos.PhotoRotator.ApplyRotationState((Telvozo.MyFamilyTree.Photo)a, b, c, d, e, f, g, i);
		}

		internal static object CreateNewPerson()
		{
			// CreateEmptyPerson further down calls a different factory, NewPersonWithEmptyName.
			return Person.NewPersonWithNoName();
		}

		internal static object GetFactSex(object a)
		{
			return ((EventRecord)a).Sex;
		}

		internal static void SetBiologySex(object a, Sex value)
		{
			((Biology)a).Sex = value;
		}

		internal static object GetPersonBiology(object a)
		{
			return ((Person)a).Biology;
		}

		internal static object GetFormattedItem(int a, int b)
		{
			// Forwards both ints, in order, to GetFactText.
			return GetFactText(a, b);
		}

		internal static void SetUniqueIdValue(object a, object b)
		{
			((CustomUniqueId)a).Id = (string)b;
		}

		internal static object GetInvariantCulture()
		{
			// The invariant culture formats numbers and dates the same way whatever the current
			// culture is.
			return CultureInfo.InvariantCulture;
		}

		internal static System.Guid GetFactGuid(object a)
		{
			// GetGuidObject turns this Guid into a compact string through GuidEncoder.
			return ((EventRecord)a).GetUniqueId();
		}

		internal static object GetGuidObject(System.Guid a)
		{
			return AppEnvironment.GuidEncoder.GuidToCompactString(a);
		}

		/// <summary>
		/// Name setters. Every string setter passes null through unchanged.
		/// </summary>
		internal static void SetNameFlag(object a, bool value)
		{
			((Name)a).IsInitialized = value;
		}

		internal static void SetNameIsPrimary(object a, bool value)
		{
			((Name)a).IsPrimary = value;
		}

		internal static void SetNameNickname(object a, object b)
		{
			((Name)a).Nickname = (string)b;
		}

		internal static void SetNamePrefix(object a, object b)
		{
			((Name)a).Prefix = (string)b;
		}

		internal static void SetNameGivenNames(object a, object b)
		{
			((Name)a).Names = (string)b;
		}

		internal static void SetNameSurname(object a, object b)
		{
			((Name)a).Surname = (string)b;
		}

		internal static void SetNameSuffix(object a, object b)
		{
			((Name)a).Suffix = (string)b;
		}

		internal static object GetPersonNames(object a)
		{
			return ((Person)a).Names;
		}

		internal static void SetNameOfType(object a, object b, NameType c, object d)
		{
			// Forwards to AddPersonName with the NameType unchanged.
			AddPersonName(a, b, c, d);
		}

		internal static void SetLastSaved(object a, DateTime value)
		{
			((ObjectBase)a).LastSaved = value;
		}

		internal static void SetFactTag(object a, object b)
		{
			((Fact)a).Tag = (string)b;
		}

		internal static void SetFactIsPrimary(object a, bool value)
		{
			((Fact)a).IsPrimary = value;
		}

		internal static void SetFactDetails(object a, object b)
		{
			((Fact)a).Details = (string)b;
		}

		internal static int GetFactPlaceCount(object a)
		{
			// EventRecord getters in this region read the code and record members written by the
			// setters near the top.
			return ((EventRecord)a).GetBirthDateCode();
		}

		internal static object GetNameForOwner(int owner, int type)
		{
			// Forwards owner and type, in that order, to GetName.
			return GetName(owner, type);
		}

		internal static int GetFactSlot(object a)
		{
			return ((EventRecord)a).GetDeathDateCode();
		}

		internal static int GetFactOrderValue(object a)
		{
			return ((EventRecord)a).GetDeathPlaceCode();
		}

		internal static int GetFactRankValue(object a)
		{
			return ((EventRecord)a).GetBurialCode();
		}

		internal static int GetFactLevelValue(object a)
		{
			return ((EventRecord)a).GetBurialPlaceCode();
		}

		internal static object GetPersonBirth(object a)
		{
			return ((Person)a).Birth;
		}

		internal static object GetFactBirthDate(object a)
		{
			return ((EventRecord)a).BirthDate;
		}

		internal static object RunBuildDate(object a)
		{
			// Returns BuildDate's result as object. SetFactDateObject then expects it to be a
			// CustomDate and casts accordingly.
			return BuildDate(a);
		}

		internal static void SetFactDateObject(object a, object b)
		{
			((Fact)a).FactDate = (CustomDate)b;
		}

		internal static object GetFactPlaceDetails(object a)
		{
			return ((Fact)a).PlaceDetails;
		}

		internal static int GetFactPlaceValue(object a)
		{
			return ((EventRecord)a).GetBirthDateSubCode();
		}

		internal static object GetPersonDeath(object a)
		{
			return ((Person)a).Death;
		}

		internal static object GetFactCitations(object a)
		{
			return ((Fact)a).Citations;
		}

		internal static int GetFactSlotValue(object a)
		{
			return ((EventRecord)a).GetDeathDateSubCode();
		}

		internal static void SetFactCause(object a, object b)
		{
			((Fact)a).Cause = (string)b;
		}

		internal static object GetFactDeathDate(object a)
		{
			return ((EventRecord)a).DeathDate;
		}

		internal static object GetFactValueObject(object a)
		{
			return ((EventRecord)a).GetDeathPlaceRecord();
		}

		internal static int GetFactLengthValue(object a)
		{
			return ((EventRecord)a).GetDeathPlaceSubCode();
		}

		internal static void SetPersonIsLiving(object a, bool value)
		{
			((Person)a).IsLiving = value;
		}

		internal static object GetFactNameValue(object a)
		{
			return ((EventRecord)a).GetBirthPlaceRecord();
		}

		internal static int GetFactWeightValue(object a)
		{
			return ((EventRecord)a).GetBirthPlaceSubCode();
		}

		internal static void SetPlaceDescription(object a, object b)
		{
			((Place)a).Description = (string)b;
		}

		internal static object GetPersonFacts(object a)
		{
			return ((Person)a).Facts;
		}

		internal static int GetFactStatusValue(object a)
		{
			return ((EventRecord)a).GetBurialPlaceSubCode();
		}

		internal static void SetFactReligiousAffiliation(object a, object b)
		{
			((Fact)a).ReligiousAffiliation = (string)b;
		}

		internal static object GetFactTypeObject(object a)
		{
			return ((EventRecord)a).GetBurialPlaceRecord();
		}

		internal static int GetFactWidthValue(object a)
		{
			return ((EventRecord)a).GetBurialSubCode();
		}

		internal static object GetFactRefObject(object a)
		{
			return ((EventRecord)a).GetBurialRecord();
		}

		internal static object GetFactByIndex(int a)
		{
			// Forwards to GetTemple. SetFactTemple stores a string on Fact.
			return GetTemple(a);
		}

		internal static void SetFactTemple(object a, object b)
		{
			((Fact)a).Temple = (string)b;
		}

		internal static int GetFactEvent(object a)
		{
			return ((EventRecord)a).Event;
		}

		internal static object GetPersonStory(object a)
		{
			return ((Person)a).Story;
		}

		internal static object GetStoryImport(object a)
		{
			return ((Story)a).Import;
		}

		internal static int GetFactNote(object a)
		{
			return ((EventRecord)a).Note;
		}

		internal static object RunLoadNote(int a)
		{
			// Returns LoadNote's result. FlatNote accessors below read and write its Text and
			// Format.
			return LoadNote(a);
		}

		internal static object GetFlatNoteText(object a)
		{
			return ((FlatNote)a).Text;
		}

		internal static void SetFlatNoteText(object a, object b)
		{
			((FlatNote)a).Text = (string)b;
		}

		internal static void SetFlatNoteFormat(object a, object b)
		{
			((FlatNote)a).Format = (string)b;
		}

		internal static int GetFactRefValue(object a)
		{
			return ((EventRecord)a).GetCitationSubCode();
		}

		internal static object RunBuildAddress(int a)
		{
			// The result can be tested with IsAddressEmpty before it is assigned through
			// SetFactAddress.
			return BuildAddress(a);
		}

		internal static bool IsAddressEmpty(object a)
		{
			return ((Address)a).IsEmpty;
		}

		internal static void SetFactAddress(object a, object b)
		{
			((Fact)a).Address = (Address)b;
		}

		internal static int GetFactCitation(object a)
		{
			return ((EventRecord)a).Citation;
		}

		internal static int GetAddressIndex(object a)
		{
			// Returns GetVersionNumber from ContactInfo.
			return ((ContactInfo)a).GetVersionNumber();
		}

		internal static void SetFamilyPropertiesPersonId(object a, object b)
		{
			((FamilyProperties)a).LastSavedPersonId = (string)b;
		}

		internal static object GetFamilyProperties(object a)
		{
			// FamilyProperties is reached from a DataCollection. SetFamilyPropertiesPersonId
			// writes LastSavedPersonId on it.
			return ((DataCollection)a).FamilyProperties;
		}

		internal static int GetFamilyHusband(object a)
		{
			return ((FamilyRecord)a).Husband;
		}

		internal static int GetFamilyWife(object a)
		{
			return ((FamilyRecord)a).Wife;
		}

		internal static int GetFamilyMarriagePlace(object a)
		{
			return ((FamilyRecord)a).MarriagePlace;
		}

		internal static int GetFamilyMarriageCode(object a)
		{
			return ((FamilyRecord)a).GetFourthNumber();
		}

		internal static int GetFamilyMarriageValue(object a)
		{
			// Reads GetCitationCode, which no setter here writes.
			return ((FamilyRecord)a).GetCitationCode();
		}

		internal static object GetFamilyMarriageDate(object a)
		{
			return ((FamilyRecord)a).MarriageDate;
		}

		internal static object GetFamilyMarriageDateObject(object a)
		{
			return ((FamilyRecord)a).GetNoteDetail();
		}

		internal static int GetFamilyMarriageNumber(object a)
		{
			return ((FamilyRecord)a).GetNoteCode();
		}

		internal static void SetFactIsFamily(object a, bool value)
		{
			((Fact)a).IsFamily = value;
		}

		internal static int GetFamilyEvent(object a)
		{
			return ((FamilyRecord)a).Event;
		}

		internal static int GetFamilyCitation(object a)
		{
			return ((FamilyRecord)a).Citation;
		}

		internal static int GetFamilyNote(object a)
		{
			return ((FamilyRecord)a).Note;
		}

		internal static object CreateEmptyPerson()
		{
			return Person.NewPersonWithEmptyName();
		}

		internal static bool IsTextOnly(object a)
		{
			// Returns the living flag written by SetChildFlag.
			return ((ChildRecord)a).IsLiving();
		}

		internal static int GetNoteIndex(object a)
		{
			return ((ChildRecord)a).GetSequence();
		}

		internal static object GetNoteObject(object a)
		{
			return ((ChildRecord)a).GetDate();
		}

		internal static int GetNoteCount(object a)
		{
			return ((ChildRecord)a).GetRank();
		}

		internal static int GetEmailListCount(object a)
		{
			// The cast needs a List<AddressRecord2> or a subclass. An empty list gives 0.
			return ((System.Collections.Generic.List<AddressRecord2>)a).Count;
		}

		internal static int GetEmailOrder(object a)
		{
			return ((AddressRecord2)a).Floor;
		}

		internal static int GetEmailIndex(object a)
		{
			return ((AddressRecord2)a).Room;
		}

		internal static int GetEmailCount(object a)
		{
			return ((AddressRecord2)a).Area;
		}

		internal static int GetEmailRef(object a)
		{
			return ((AddressRecord2)a).Extension;
		}

		internal static int GetEmailSlot(object a)
		{
			// Returns Region, which no setter here writes.
			return ((AddressRecord2)a).Region;
		}

		internal static void SetAddressEmail(object a, object b)
		{
			((Address)a).Email = (string)b;
		}

		internal static int GetEmailValue(object a)
		{
			return ((AddressRecord2)a).Priority;
		}

		internal static int GetDateValueType(object a)
		{
			// Type is read as a property, separately from the modifier that GetDateValueCount
			// returns.
			return ((DateValue)a).Type;
		}

		internal static int GetDateValueCount(object a)
		{
			return ((DateValue)a).GetDateModifier();
		}

		internal static object GetDateByIndex(int a)
		{
			// Forwards to GetEventName.
			return GetEventName(a);
		}

		internal static void SetCustomDateText(object a, object b)
		{
			((CustomDate)a).Text = (string)b;
		}

		internal static void SetCustomDateDescriptor(object a, DateDescriptor value)
		{
			((CustomDate)a).DateDescriptor = value;
		}

		internal static int GetDateText(object a)
		{
			// Text on DateValue is an int.
			return ((DateValue)a).Text;
		}

		internal static int GetDateValueMonth(object a)
		{
			// GetTextValue returns DateValue's private sortOrder field.
			return ((DateValue)a).GetTextValue();
		}

		internal static object CreateCalendarDate(double a, int b)
		{
			// Forwards the double and the int, in order, to DateFromJulian.
			return DateFromJulian(a, b);
		}

		internal static int GetCustomDateStartEra(object a)
		{
			return ((CustomDate)a).StartEra;
		}

		internal static object FormatWithProvider(object a, object b, object c, object d)
		{
			// Two format arguments. FormatWithProvider(InvariantCulture, "{0}-{1}", 1.5, 2) yields
			// "1.5-2". A format that refers to {2} throws FormatException, and a null format
			// throws ArgumentNullException.
			return string.Format((System.IFormatProvider)a, (string)b, c, d);
		}

		internal static object FormatTextWithProvider(object a, object b, object c)
		{
			// Single-argument form. FormatTextWithProvider(InvariantCulture, "[{0}]", 7) yields
			// "[7]".
			return string.Format((System.IFormatProvider)a, (string)b, c);
		}

		internal static int GetCustomDateStartMonth(object a)
		{
			return ((CustomDate)a).StartMonth;
		}

		internal static void SetCustomDateStartMonth(object a, int value)
		{
			((CustomDate)a).StartMonth = value;
		}

		internal static void SetCustomDateStartEra(object a, int value)
		{
			((CustomDate)a).StartEra = value;
		}

		internal static double GetDateEndDate(object a)
		{
			return ((DateValue)a).EndDate;
		}

		internal static int GetDateEndValue(object a)
		{
			// Returns GetStartDay, not EndDate.
			return ((DateValue)a).GetStartDay();
		}

		internal static void SetCustomDateEndMonth(object a, int value)
		{
			((CustomDate)a).EndMonth = value;
		}

		internal static void SetCustomDateEndEra(object a, int value)
		{
			((CustomDate)a).EndEra = value;
		}

		internal static int GetMediaListCount(object a)
		{
			// Same cast rule as GetEmailListCount, for List<MediaRecord>.
			return ((System.Collections.Generic.List<MediaRecord>)a).Count;
		}

		internal static bool IsMediaPrimaryValue(object a)
		{
			return ((MediaRecord)a).IsPrimary;
		}

		internal static void SetPersonPrimaryImageId(object a, object b)
		{
			((Person)a).PrimaryImageId = (string)b;
		}

		internal static int GetMediaFlagValue(object a)
		{
			return ((MediaRecord)a).Left;
		}

		internal static object GetLinkValue(object a)
		{
			return ((ChangeRecord)a).GetSourceText();
		}

		internal static object AppendToBuilder(object a, object b)
		{
			// StringBuilder.Append returns the same builder, so calls can be chained. A null
			// string appends nothing.
			return ((System.Text.StringBuilder)a).Append((string)b);
		}

		internal static int GetLinkListCount(object a)
		{
			return ((System.Collections.Generic.List<ChangeRecord>)a).Count;
		}

		internal static int GetLinkFlagValue(object a)
		{
			return ((ChangeRecord)a).GetSourceNumber();
		}

		internal static void RefreshDefaults()
		{
			// Calls Startup.Bootstrapper.cwdq with no arguments and returns nothing.
			Startup.Bootstrapper.cwdq();
		}

		internal static void AddNameToCollection(object a, object b)
		{
			((NameCollection)a).Add((Name)b);
		}

		internal static object ConvertCalendarDate(CalendarDescriptor a, double b)
		{
			// Passes the CalendarDescriptor and the double, in order, to
			// DateHelper.FromFixedDateToCustom.
			return DateConversion.DateHelper.FromFixedDateToCustom(a, b);
		}

		private partial class DateValue
		{
			/// <summary>
			/// Read and written only through the StartDate property in this part of DateValue.
			/// </summary>
			private double startDateValue;

			/// <summary>
			/// GetTextValue returns this field.
			/// </summary>
			private int sortOrder;

			private int startTypeValue;

			private double endDateValue;

			private int endTypeValue;

			private int endCalendarCode;

			private int modifierValue;

			private int extraValue;

			private int countValue;

			private bool isFlagged;

			/// <summary>
			/// Static, so one value is shared by every DateValue and by any thread that touches it.
			/// </summary>
			internal static object currentInstance;

			/// <summary>
			/// Stores any double unchanged, including NaN or infinity, because there is no
			/// validation.
			/// </summary>
			public double StartDate
			{
				get
				{
					return startDateValue;
				}

				set
				{
					startDateValue = value;
				}
			}

			/// <summary>
			/// GetDateValueMonth in the enclosing class reads sortOrder through this method.
			/// </summary>
			public int GetTextValue()
			{
				return sortOrder;
			}
		}
	}
}
