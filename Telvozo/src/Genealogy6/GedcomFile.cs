/*
 * Defines plain in-memory records for a genealogy data model as classes nested inside GedcomFile:
 * dates, people, families, events, sources, citations, repositories, media, submitters, research
 * tasks and index data. Each class is a set of private fields exposed through either C# properties
 * or Get/Set method pairs, and both styles read and write the backing field directly, with no
 * validation, conversion or side effects, so no call order is required. GedcomDate is the one type
 * the others share: several records hold GedcomDate references, some created in constructors and
 * others left null until assigned. Because GedcomDate is a class, assigning one instance to two
 * records makes both see the same object, and a change through one shows in the other.
 */
using System;
using System.Collections.Generic;

namespace Genealogy6
{
	/// <summary>
	/// Holds no fields or methods of its own and acts only as a container for the nested record
	/// types, so nothing is shared between those types through it; each nested type is reached as
	/// GedcomFile.Name.
	/// </summary>
	internal class GedcomFile
	{
		/// <summary>
		/// Holds the parts of one date as separate integers plus flags. A new instance has Day,
		/// Month, Year, calendar, Type, date format and sort order all 0 and both flags false, and
		/// no setter checks ranges, so Month = 13 or Day = 0 is stored as given.
		/// </summary>
		internal class GedcomDate
		{
			private int day;

			private int month;

			private int year;

			/// <summary>
			/// Calendar, Type and date format are open integers; this class defines no named values
			/// for them and accepts any int.
			/// </summary>
			private int calendar;

			private int type;

			private int dateFormat;

			/// <summary>
			/// IsText and the approximate flag are independent of the numeric parts: setting either
			/// one leaves Day, Month and Year unchanged, so keeping them consistent falls to
			/// whoever sets them.
			/// </summary>
			private bool isText;

			private bool isApproximate;

			/// <summary>
			/// Stored on its own and never derived from Day, Month or Year; changing Year from 1850
			/// to 1851 leaves the sort order exactly as it was until SetSortOrder is called.
			/// </summary>
			private int sortOrder;

			public int Day
			{
				get => day;
				set => day = value;
			}

			public int Month
			{
				get => month;
				set => month = value;
			}

			public int Year
			{
				get => year;
				set => year = value;
			}

			/// <summary>
			/// Calendar, date format, the approximate flag and the sort order use Get/Set method
			/// pairs, while Day, Month, Year, Type and IsText use properties; the two styles behave
			/// the same and differ only in call syntax.
			/// </summary>
			public int GetCalendar() { return calendar; }

			public void SetCalendar(int value) { calendar = value; }

			public int Type
			{
				get => type;
				set => type = value;
			}

			public int GetDateFormat() { return dateFormat; }

			public void SetDateFormat(int value) { dateFormat = value; }

			public bool IsText
			{
				get => isText;
				set => isText = value;
			}

			public bool GetIsApproximate() { return isApproximate; }

			public void SetIsApproximate(bool value) { isApproximate = value; }

			public int GetSortOrder() { return sortOrder; }

			public void SetSortOrder(int value) { sortOrder = value; }
		}

		/// <summary>
		/// Contact record whose nine fields, names and email included, are all int rather than
		/// string; with no constructor every field starts at 0.
		/// </summary>
		internal class ContactDetails
		{
			private int firstName;

			private int surname;

			private int address1;

			private int address2;

			private int city;

			private int postalCode;

			private int phone;

			/// <summary>
			/// AFN is an int here but a string on Individual, so a value cannot move between the
			/// two records without an explicit conversion.
			/// </summary>
			private int afn;

			private int email;

			/// <summary>
			/// First name uses a Get/Set pair while Surname uses a property; both write straight
			/// through to their fields.
			/// </summary>
			public int GetFirstName() { return firstName; }

			public void SetFirstName(int value) { firstName = value; }

			public int Surname
			{
				get => surname;
				set => surname = value;
			}

			public int Address1
			{
				get => address1;
				set => address1 = value;
			}

			public int Address2
			{
				get => address2;
				set => address2 = value;
			}

			/// <summary>
			/// City and postal code use method pairs, unlike the Address and Phone properties
			/// around them.
			/// </summary>
			public int GetCity() { return city; }

			public void SetCity(int value) { city = value; }

			public int GetPostalCode() { return postalCode; }

			public void SetPostalCode(int value) { postalCode = value; }

			public int Phone
			{
				get => phone;
				set => phone = value;
			}

			public int AFN
			{
				get => afn;
				set => afn = value;
			}

			public int Email
			{
				get => email;
				set => email = value;
			}
		}

		/// <summary>
		/// Flat record for one person holding dates, year counters, ordering numbers, link numbers
		/// and flags. The constructor allocates only the birth, baptism, death and ordinance dates;
		/// the family, spouse, parent and child GedcomDate fields start null, Sex and AFN start
		/// null, ints start 0, bools false and both DateTime fields default(DateTime).
		/// </summary>
		internal class Individual
		{
			/// <summary>
			/// Free text with no allowed set of values enforced; null until assigned.
			/// </summary>
			private string sex;

			private string afn;

			/// <summary>
			/// Created by the constructor, so BirthDate is non-null on a new Individual unless a
			/// caller later assigns null to it.
			/// </summary>
			private GedcomFile.GedcomDate birthDate;

			private int nameSeq;

			private int parentId;

			private int childCount;

			/// <summary>
			/// Separate from spouseOrder2 further down; each has its own accessor pair, and setting
			/// one leaves the other unchanged.
			/// </summary>
			private int spouseOrder;

			private int generation;

			/// <summary>
			/// Baptism is kept twice, as this GedcomDate and as the int baptismYear below, and
			/// nothing links them: SetBaptismYear(1820) leaves GetBaptismDate().Year at whatever it
			/// held.
			/// </summary>
			private GedcomFile.GedcomDate baptismDate;

			private int baptismYear;

			private int burialOrder;

			private int cremationOrder;

			private int probateYear;

			private int emigrationYear;

			/// <summary>
			/// Allocated by the constructor like the birth date; deathAge, deathOrder and
			/// deathCount next to it are plain ints set independently.
			/// </summary>
			private GedcomFile.GedcomDate deathDate;

			private int deathAge;

			private int deathOrder;

			private int deathCount;

			private int endowmentYear;

			private int sealingYear;

			/// <summary>
			/// Allocated by the constructor, so GetOrdinanceDate returns an object rather than null
			/// on a new Individual.
			/// </summary>
			private GedcomFile.GedcomDate ordinanceDate;

			private int confirmationYear;

			private int initiatoryYear;

			private int cleanseYear;

			private int immigrationYear;

			private int censusYear;

			private int residenceYear;

			private int occupationYear;

			private int retirementYear;

			private int prefix;

			private int suffixYear;

			private int nickname;

			private int suffix;

			private int id;

			private int religionYear;

			private int naturalizationYear;

			/// <summary>
			/// Two DateTime fields with near-identical names: the CreatedDate property reads and
			/// writes this field, while GetCreatedDate and SetCreatedDate use createdDate below, so
			/// a value set through one route is not seen through the other.
			/// </summary>
			private System.DateTime created;

			private System.DateTime createdDate;

			private int changeYear;

			private int changeOrder;

			private int changeVersion;

			private int surname;

			/// <summary>
			/// Typed as GedcomDate yet, unlike the four dates above, not allocated by the
			/// constructor; GetFamilyRef returns null until SetFamilyRef is called, so callers must
			/// check before reading Day, Month or Year.
			/// </summary>
			private GedcomFile.GedcomDate familyRef;

			private int familyOrder;

			/// <summary>
			/// Starts null like familyRef; the same holds for parentRef and childRef further down.
			/// </summary>
			private GedcomFile.GedcomDate spouseRef;

			private int spouseOrder2;

			private GedcomFile.GedcomDate parentRef;

			private int parentOrder;

			private GedcomFile.GedcomDate childRef;

			private int childOrder;

			private bool isLiving;

			/// <summary>
			/// A byte, so it holds 0 to 255; an int value must be cast before being passed to
			/// SetPrivacyLevel.
			/// </summary>
			private byte privacyLevel;

			private int cause;

			private int causeYear;

			private int noteId;

			private int noteOrder;

			private int sourceId;

			private int sourceOrder;

			private int citationId;

			private int citationOrder;

			private int note;

			/// <summary>
			/// Exposed as the Event property rather than through a Get/Set pair; eventType and
			/// eventOrder2 below are separate values.
			/// </summary>
			private int eventId;

			private int eventOrder;

			private int eventType;

			private int eventOrder2;

			private bool isPrimary;

			private bool isPrivate;

			private int mediaId;

			private int multimedia;

			private int mediaOrder;

			private int marriage;

			/// <summary>
			/// Sex and AFN are the only string fields on this record; every other identifying value
			/// is an int.
			/// </summary>
			public string Sex
			{
				get => sex;
				set => sex = value;
			}

			public string AFN
			{
				get => afn;
				set => afn = value;
			}

			public GedcomFile.GedcomDate BirthDate
			{
				get => birthDate;
				set => birthDate = value;
			}

			public int GetNameSeq() { return nameSeq; }

			public void SetNameSeq(int value) { nameSeq = value; }

			public int GetParentId() { return parentId; }

			public void SetParentId(int value) { parentId = value; }

			public int GetChildCount() { return childCount; }

			public void SetChildCount(int value) { childCount = value; }

			public int GetSpouseOrder() { return spouseOrder; }

			public void SetSpouseOrder(int value) { spouseOrder = value; }

			public int GetGeneration() { return generation; }

			public void SetGeneration(int value) { generation = value; }

			public GedcomFile.GedcomDate GetBaptismDate() { return baptismDate; }

			public void SetBaptismDate(GedcomFile.GedcomDate value) { baptismDate = value; }

			public int GetBaptismYear() { return baptismYear; }

			public void SetBaptismYear(int value) { baptismYear = value; }

			public int GetBurialOrder() { return burialOrder; }

			public void SetBurialOrder(int value) { burialOrder = value; }

			public int GetCremationOrder() { return cremationOrder; }

			public void SetCremationOrder(int value) { cremationOrder = value; }

			public int GetProbateYear() { return probateYear; }

			public void SetProbateYear(int value) { probateYear = value; }

			public int GetEmigrationYear() { return emigrationYear; }

			public void SetEmigrationYear(int value) { emigrationYear = value; }

			public GedcomFile.GedcomDate DeathDate
			{
				get => deathDate;
				set => deathDate = value;
			}

			public int GetDeathAge() { return deathAge; }

			public void SetDeathAge(int value) { deathAge = value; }

			public int GetDeathOrder() { return deathOrder; }

			public void SetDeathOrder(int value) { deathOrder = value; }

			public int GetDeathCount() { return deathCount; }

			public void SetDeathCount(int value) { deathCount = value; }

			public int GetEndowmentYear() { return endowmentYear; }

			public void SetEndowmentYear(int value) { endowmentYear = value; }

			public int GetSealingYear() { return sealingYear; }

			public void SetSealingYear(int value) { sealingYear = value; }

			public GedcomFile.GedcomDate GetOrdinanceDate() { return ordinanceDate; }

			public void SetOrdinanceDate(GedcomFile.GedcomDate value) { ordinanceDate = value; }

			public int GetConfirmationYear() { return confirmationYear; }

			public void SetConfirmationYear(int value) { confirmationYear = value; }

			public int GetInitiatoryYear() { return initiatoryYear; }

			public void SetInitiatoryYear(int value) { initiatoryYear = value; }

			public int GetCleanseYear() { return cleanseYear; }

			public void SetCleanseYear(int value) { cleanseYear = value; }

			public int GetImmigrationYear() { return immigrationYear; }

			public void SetImmigrationYear(int value) { immigrationYear = value; }

			public int GetCensusYear() { return censusYear; }

			public void SetCensusYear(int value) { censusYear = value; }

			public int GetResidenceYear() { return residenceYear; }

			public void SetResidenceYear(int value) { residenceYear = value; }

			public int GetOccupationYear() { return occupationYear; }

			public void SetOccupationYear(int value) { occupationYear = value; }

			public int GetRetirementYear() { return retirementYear; }

			public void SetRetirementYear(int value) { retirementYear = value; }

			public int Prefix
			{
				get => prefix;
				set => prefix = value;
			}

			public int GetSuffixYear() { return suffixYear; }

			public void SetSuffixYear(int value) { suffixYear = value; }

			public int Nickname
			{
				get => nickname;
				set => nickname = value;
			}

			public int Suffix
			{
				get => suffix;
				set => suffix = value;
			}

			public int ID
			{
				get => id;
				set => id = value;
			}

			public int GetReligionYear() { return religionYear; }

			public void SetReligionYear(int value) { religionYear = value; }

			public int GetNaturalizationYear() { return naturalizationYear; }

			public void SetNaturalizationYear(int value) { naturalizationYear = value; }

			/// <summary>
			/// Reads and writes the field created, not createdDate; see GetCreatedDate just below
			/// for the other one.
			/// </summary>
			public System.DateTime CreatedDate
			{
				get => created;
				set => created = value;
			}

			/// <summary>
			/// Returns createdDate, which the CreatedDate property above never touches.
			/// </summary>
			public System.DateTime GetCreatedDate() { return createdDate; }

			public void SetCreatedDate(System.DateTime value) { createdDate = value; }

			public int GetChangeYear() { return changeYear; }

			public void SetChangeYear(int value) { changeYear = value; }

			public int GetChangeOrder() { return changeOrder; }

			public void SetChangeOrder(int value) { changeOrder = value; }

			public int GetChangeVersion() { return changeVersion; }

			public void SetChangeVersion(int value) { changeVersion = value; }

			public int Surname
			{
				get => surname;
				set => surname = value;
			}

			public GedcomFile.GedcomDate GetFamilyRef() { return familyRef; }

			public void SetFamilyRef(GedcomFile.GedcomDate value) { familyRef = value; }

			public int GetFamilyOrder() { return familyOrder; }

			public void SetFamilyOrder(int value) { familyOrder = value; }

			public GedcomFile.GedcomDate GetSpouseRef() { return spouseRef; }

			public void SetSpouseRef(GedcomFile.GedcomDate value) { spouseRef = value; }

			public int GetSpouseOrder2() { return spouseOrder2; }

			public void SetSpouseOrder2(int value) { spouseOrder2 = value; }

			public GedcomFile.GedcomDate GetParentRef() { return parentRef; }

			public void SetParentRef(GedcomFile.GedcomDate value) { parentRef = value; }

			public int GetParentOrder() { return parentOrder; }

			public void SetParentOrder(int value) { parentOrder = value; }

			public GedcomFile.GedcomDate GetChildRef() { return childRef; }

			public void SetChildRef(GedcomFile.GedcomDate value) { childRef = value; }

			public int GetChildOrder() { return childOrder; }

			public void SetChildOrder(int value) { childOrder = value; }

			public bool GetIsLiving() { return isLiving; }

			public void SetIsLiving(bool value) { isLiving = value; }

			public byte GetPrivacyLevel() { return privacyLevel; }

			public void SetPrivacyLevel(byte value) { privacyLevel = value; }

			public int GetCause() { return cause; }

			public void SetCause(int value) { cause = value; }

			public int GetCauseYear() { return causeYear; }

			public void SetCauseYear(int value) { causeYear = value; }

			public int GetNoteId() { return noteId; }

			public void SetNoteId(int value) { noteId = value; }

			public int GetNoteOrder() { return noteOrder; }

			public void SetNoteOrder(int value) { noteOrder = value; }

			public int GetSourceId() { return sourceId; }

			public void SetSourceId(int value) { sourceId = value; }

			public int GetSourceOrder() { return sourceOrder; }

			public void SetSourceOrder(int value) { sourceOrder = value; }

			public int GetCitationId() { return citationId; }

			public void SetCitationId(int value) { citationId = value; }

			public int GetCitationOrder() { return citationOrder; }

			public void SetCitationOrder(int value) { citationOrder = value; }

			public int Note
			{
				get => note;
				set => note = value;
			}

			public int Event
			{
				get => eventId;
				set => eventId = value;
			}

			public int GetEventOrder() { return eventOrder; }

			public void SetEventOrder(int value) { eventOrder = value; }

			public int EventType
			{
				get => eventType;
				set => eventType = value;
			}

			public int GetEventOrder2() { return eventOrder2; }

			public void SetEventOrder2(int value) { eventOrder2 = value; }

			public bool GetIsPrimary() { return isPrimary; }

			public void SetIsPrimary(bool value) { isPrimary = value; }

			public bool GetIsPrivate() { return isPrivate; }

			public void SetIsPrivate(bool value) { isPrivate = value; }

			public int GetMediaId() { return mediaId; }

			public void SetMediaId(int value) { mediaId = value; }

			public int Multimedia
			{
				get => multimedia;
				set => multimedia = value;
			}

			public int GetMediaOrder() { return mediaOrder; }

			public void SetMediaOrder(int value) { mediaOrder = value; }

			public int Marriage
			{
				get => marriage;
				set => marriage = value;
			}

			/// <summary>
			/// Allocates exactly four dates, so only BirthDate, GetBaptismDate, DeathDate and
			/// GetOrdinanceDate are non-null on a new instance; each gets its own GedcomDate, so
			/// editing one never changes another.
			/// </summary>
			public Individual()
			{
				birthDate = new GedcomFile.GedcomDate();
				baptismDate = new GedcomFile.GedcomDate();
				deathDate = new GedcomFile.GedcomDate();
				ordinanceDate = new GedcomFile.GedcomDate();
			}
		}

		/// <summary>
		/// Record for a couple: Husband and Wife are ints, not object references, and the marriage
		/// and divorce dates are GedcomDate objects created in the constructor. Status starts null,
		/// Private and the locked flag start false, and the created date is default(DateTime).
		/// </summary>
		internal class Family2
		{
			private System.DateTime createdDate;

			private int husband;

			private int wife;

			/// <summary>
			/// Allocated in the constructor, so MarriageDate is non-null on a new Family2.
			/// </summary>
			private GedcomFile.GedcomDate marriageDate;

			private int childCount;

			private int divorceOrder;

			private int sealingOrder;

			private int noteOrder;

			private int sourceOrder;

			private int citationOrder;

			/// <summary>
			/// Allocated in the constructor like the marriage date; divorceYear below is a separate
			/// int that does not follow divorceDate.Year.
			/// </summary>
			private GedcomFile.GedcomDate divorceDate;

			private int divorceYear;

			private int annulmentOrder;

			private int eventId;

			private int note;

			private int citation;

			private int mediaOrder;

			/// <summary>
			/// Free text, null until set; this class attaches no fixed values to it.
			/// </summary>
			private string status;

			/// <summary>
			/// Exposed as the bool property Private, while CitationRecord has a string property of
			/// the same name, so the two records cannot share code that reads Private.
			/// </summary>
			private bool privateFlag;

			private bool isLocked;

			public System.DateTime GetCreatedDate() { return createdDate; }

			public void SetCreatedDate(System.DateTime value) { createdDate = value; }

			public int Husband
			{
				get => husband;
				set => husband = value;
			}

			public int Wife
			{
				get => wife;
				set => wife = value;
			}

			public GedcomFile.GedcomDate MarriageDate
			{
				get => marriageDate;
				set => marriageDate = value;
			}

			public int GetChildCount() { return childCount; }

			public void SetChildCount(int value) { childCount = value; }

			public int GetDivorceOrder() { return divorceOrder; }

			public void SetDivorceOrder(int value) { divorceOrder = value; }

			public int GetSealingOrder() { return sealingOrder; }

			public void SetSealingOrder(int value) { sealingOrder = value; }

			public int GetNoteOrder() { return noteOrder; }

			public void SetNoteOrder(int value) { noteOrder = value; }

			public int GetSourceOrder() { return sourceOrder; }

			public void SetSourceOrder(int value) { sourceOrder = value; }

			public int GetCitationOrder() { return citationOrder; }

			public void SetCitationOrder(int value) { citationOrder = value; }

			public GedcomFile.GedcomDate GetDivorceDate() { return divorceDate; }

			public void SetDivorceDate(GedcomFile.GedcomDate value) { divorceDate = value; }

			public int GetDivorceYear() { return divorceYear; }

			public void SetDivorceYear(int value) { divorceYear = value; }

			public int GetAnnulmentOrder() { return annulmentOrder; }

			public void SetAnnulmentOrder(int value) { annulmentOrder = value; }

			public int Event
			{
				get => eventId;
				set => eventId = value;
			}

			public int Note
			{
				get => note;
				set => note = value;
			}

			public int Citation
			{
				get => citation;
				set => citation = value;
			}

			public int GetMediaOrder() { return mediaOrder; }

			public void SetMediaOrder(int value) { mediaOrder = value; }

			public string Status
			{
				get => status;
				set => status = value;
			}

			public bool Private
			{
				get => privateFlag;
				set => privateFlag = value;
			}

			public bool GetIsLocked() { return isLocked; }

			public void SetIsLocked(bool value) { isLocked = value; }

			/// <summary>
			/// Creates two distinct GedcomDate objects so marriage and divorce dates never alias
			/// each other on a new record.
			/// </summary>
			public Family2()
			{
				marriageDate = new GedcomFile.GedcomDate();
				divorceDate = new GedcomFile.GedcomDate();
			}
		}

		/// <summary>
		/// Link record with three string fields and three int fields; with no constructor Tag, the
		/// link target and LinkType start null and the ints 0.
		/// </summary>
		internal class WebLink
		{
			private string tag;

			private int sequence;

			private int order;

			private int link;

			private string linkTarget;

			private string linkType;

			public string Tag
			{
				get => tag;
				set => tag = value;
			}

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int Link
			{
				get => link;
				set => link = value;
			}

			/// <summary>
			/// Link target uses a Get/Set pair while Tag and LinkType are properties; all three
			/// accept null.
			/// </summary>
			public string GetLinkTarget() { return linkTarget; }

			public void SetLinkTarget(string value) { linkTarget = value; }

			public string LinkType
			{
				get => linkType;
				set => linkType = value;
			}
		}

		/// <summary>
		/// A piece of text with a start index, end index, offset, sequence and type. Nothing ties
		/// the indexes to Text: start may exceed end or point beyond the string's length, so any
		/// code that takes a substring with them must check bounds itself.
		/// </summary>
		internal class TextFragment
		{
			private int offset;

			private int sequence;

			/// <summary>
			/// Both indexes default to 0, so a new fragment describes an empty span until they are
			/// set.
			/// </summary>
			private int startIndex;

			private int endIndex;

			private int type;

			private string text;

			public int Offset
			{
				get => offset;
				set => offset = value;
			}

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int GetStartIndex() { return startIndex; }

			public void SetStartIndex(int value) { startIndex = value; }

			public int GetEndIndex() { return endIndex; }

			public void SetEndIndex(int value) { endIndex = value; }

			public int Type
			{
				get => type;
				set => type = value;
			}

			public string Text
			{
				get => text;
				set => text = value;
			}
		}

		/// <summary>
		/// Event record with one GedcomDate created in the constructor, plus string place, cause
		/// and status and several int and bool fields.
		/// </summary>
		internal class LifeEvent
		{
			private int marriage;

			private int child;

			private string status;

			private GedcomFile.GedcomDate date;

			private int order;

			private int placeOrder;

			/// <summary>
			/// Place and cause are strings here, whereas Individual keeps cause as an int, so
			/// values cannot be copied between them without conversion.
			/// </summary>
			private string place;

			private string cause;

			private bool isPrimary;

			private bool isPrivate;

			/// <summary>
			/// Flag1 is a property and flag2 uses a method pair; both are plain ints with no bit
			/// layout defined here.
			/// </summary>
			private int flag1;

			private int flag2;

			private bool isCompleted;

			public int Marriage
			{
				get => marriage;
				set => marriage = value;
			}

			public int Child
			{
				get => child;
				set => child = value;
			}

			public string Status
			{
				get => status;
				set => status = value;
			}

			public GedcomFile.GedcomDate GetDate() { return date; }

			public void SetDate(GedcomFile.GedcomDate value) { date = value; }

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int GetPlaceOrder() { return placeOrder; }

			public void SetPlaceOrder(int value) { placeOrder = value; }

			public string GetPlace() { return place; }

			public void SetPlace(string value) { place = value; }

			public string GetCause() { return cause; }

			public void SetCause(string value) { cause = value; }

			public bool GetIsPrimary() { return isPrimary; }

			public void SetIsPrimary(bool value) { isPrimary = value; }

			public bool GetIsPrivate() { return isPrivate; }

			public void SetIsPrivate(bool value) { isPrivate = value; }

			public int Flag1
			{
				get => flag1;
				set => flag1 = value;
			}

			public int GetFlag2() { return flag2; }

			public void SetFlag2(int value) { flag2 = value; }

			public bool GetIsCompleted() { return isCompleted; }

			public void SetIsCompleted(bool value) { isCompleted = value; }

			/// <summary>
			/// Allocates the date so GetDate never returns null on a new event unless SetDate(null)
			/// is called later.
			/// </summary>
			public LifeEvent()
			{
				date = new GedcomFile.GedcomDate();
			}
		}

		/// <summary>
		/// Citation record whose text, comments, media, source and reference are ints; only the
		/// date is an object, created in the constructor.
		/// </summary>
		internal class SourceCitation
		{
			private int actualText;

			private int sequence;

			private GedcomFile.GedcomDate date;

			private int comments;

			private int multimedia;

			private int source;

			private int order;

			private int order2;

			private bool isLinked;

			/// <summary>
			/// Quality is an open int with no range check.
			/// </summary>
			private int quality;

			private int reference;

			public int ActualText
			{
				get => actualText;
				set => actualText = value;
			}

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public GedcomFile.GedcomDate Date
			{
				get => date;
				set => date = value;
			}

			public int Comments
			{
				get => comments;
				set => comments = value;
			}

			public int Multimedia
			{
				get => multimedia;
				set => multimedia = value;
			}

			public int Source
			{
				get => source;
				set => source = value;
			}

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int GetOrder2() { return order2; }

			public void SetOrder2(int value) { order2 = value; }

			public bool GetIsLinked() { return isLinked; }

			public void SetIsLinked(bool value) { isLinked = value; }

			public int Quality
			{
				get => quality;
				set => quality = value;
			}

			public int Reference
			{
				get => reference;
				set => reference = value;
			}

			/// <summary>
			/// Allocates the one date so Date is non-null on a new citation.
			/// </summary>
			public SourceCitation()
			{
				date = new GedcomFile.GedcomDate();
			}
		}

		/// <summary>
		/// Source record of int fields and one bool; there is no constructor, so all fields start 0
		/// or false.
		/// </summary>
		internal class SourceRecord
		{
			private int author;

			private int title;

			private int publisher;

			private int callNumber;

			private int comments;

			private int repository;

			private int multimedia;

			private int actualText;

			private bool isPrivate;

			private int sequence;

			private int order;

			private int shortTitle;

			public int Author
			{
				get => author;
				set => author = value;
			}

			public int Title
			{
				get => title;
				set => title = value;
			}

			public int Publisher
			{
				get => publisher;
				set => publisher = value;
			}

			public int CallNumber
			{
				get => callNumber;
				set => callNumber = value;
			}

			public int Comments
			{
				get => comments;
				set => comments = value;
			}

			public int Repository
			{
				get => repository;
				set => repository = value;
			}

			public int Multimedia
			{
				get => multimedia;
				set => multimedia = value;
			}

			public int ActualText
			{
				get => actualText;
				set => actualText = value;
			}

			public bool GetIsPrivate() { return isPrivate; }

			public void SetIsPrivate(bool value) { isPrivate = value; }

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int ShortTitle
			{
				get => shortTitle;
				set => shortTitle = value;
			}
		}

		/// <summary>
		/// Repository record with the same address-field layout as ContactDetails, all ints, plus a
		/// note and an active flag that starts false.
		/// </summary>
		internal class RepositoryRecord
		{
			private int name;

			private int address1;

			private int address2;

			private int city;

			private int postalCode;

			private int phone;

			private int note;

			private bool isActive;

			public int Name
			{
				get => name;
				set => name = value;
			}

			public int Address1
			{
				get => address1;
				set => address1 = value;
			}

			public int Address2
			{
				get => address2;
				set => address2 = value;
			}

			public int GetCity() { return city; }

			public void SetCity(int value) { city = value; }

			public int GetPostalCode() { return postalCode; }

			public void SetPostalCode(int value) { postalCode = value; }

			public int Phone
			{
				get => phone;
				set => phone = value;
			}

			public int Note
			{
				get => note;
				set => note = value;
			}

			public bool GetIsActive() { return isActive; }

			public void SetIsActive(bool value) { isActive = value; }
		}

		/// <summary>
		/// Citation record with two GedcomDate fields but only date1 allocated by the constructor:
		/// Date1 is non-null on a new instance and Date2 is null until assigned. Type and Private
		/// are strings and start null.
		/// </summary>
		internal class CitationRecord
		{
			private int sequence;

			private int order;

			private int order2;

			private string type;

			private GedcomFile.GedcomDate date1;

			private int order3;

			private int order4;

			private int order5;

			private int order6;

			private int order7;

			private int citation;

			/// <summary>
			/// The string backing the Private property; Family2 has a bool property by the same
			/// name.
			/// </summary>
			private string privateValue;

			private int eventType;

			private int order8;

			private int order9;

			private int order10;

			private GedcomFile.GedcomDate date2;

			private int order11;

			private int order12;

			private int order13;

			private int order14;

			private int order15;

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int GetOrder2() { return order2; }

			public void SetOrder2(int value) { order2 = value; }

			public string Type
			{
				get => type;
				set => type = value;
			}

			public GedcomFile.GedcomDate Date1
			{
				get => date1;
				set => date1 = value;
			}

			public int GetOrder3() { return order3; }

			public void SetOrder3(int value) { order3 = value; }

			public int GetOrder4() { return order4; }

			public void SetOrder4(int value) { order4 = value; }

			public int GetOrder5() { return order5; }

			public void SetOrder5(int value) { order5 = value; }

			public int GetOrder6() { return order6; }

			public void SetOrder6(int value) { order6 = value; }

			public int GetOrder7() { return order7; }

			public void SetOrder7(int value) { order7 = value; }

			public int Citation
			{
				get => citation;
				set => citation = value;
			}

			public string Private
			{
				get => privateValue;
				set => privateValue = value;
			}

			public int EventType
			{
				get => eventType;
				set => eventType = value;
			}

			public int GetOrder8() { return order8; }

			public void SetOrder8(int value) { order8 = value; }

			public int GetOrder9() { return order9; }

			public void SetOrder9(int value) { order9 = value; }

			public int GetOrder10() { return order10; }

			public void SetOrder10(int value) { order10 = value; }

			/// <summary>
			/// Written in one-line property form but behaves like the other properties; reading
			/// Date2.Year on a new record throws NullReferenceException.
			/// </summary>
			public GedcomFile.GedcomDate Date2 { get => date2; set => date2 = value; }

			public int GetOrder11() { return order11; }

			public void SetOrder11(int value) { order11 = value; }

			public int GetOrder12() { return order12; }

			public void SetOrder12(int value) { order12 = value; }

			public int GetOrder13() { return order13; }

			public void SetOrder13(int value) { order13 = value; }

			public int GetOrder14() { return order14; }

			public void SetOrder14(int value) { order14 = value; }

			public int GetOrder15() { return order15; }

			public void SetOrder15(int value) { order15 = value; }

			/// <summary>
			/// Allocates only date1; a caller needing Date2 must assign one first.
			/// </summary>
			public CitationRecord()
			{
				date1 = new GedcomFile.GedcomDate();
			}
		}

		/// <summary>
		/// Media record mixing int, string, byte and short fields, with no constructor. Its Date
		/// member is a byte, not a GedcomDate, so it cannot be handed to code expecting the shared
		/// date type.
		/// </summary>
		internal class MultimediaRecord
		{
			private int title;

			private int sequence;

			private int abbreviation;

			private int shortTitle;

			private int order;

			private string type;

			/// <summary>
			/// Byte fields hold 0 to 255; assigning a larger int needs a cast, which wraps it (300
			/// becomes 44).
			/// </summary>
			private byte privacy;

			private byte date;

			private byte places;

			private byte flag4;

			private byte flag5;

			private byte flag6;

			private byte flag7;

			/// <summary>
			/// Id is a short, range -32768 to 32767, unlike the int Id on SubmitterRecord and
			/// ResearchTask.
			/// </summary>
			private short id;

			private short flag9;

			private int flag1;

			private int flag2;

			private int flag3;

			public int Title
			{
				get => title;
				set => title = value;
			}

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int Abbreviation
			{
				get => abbreviation;
				set => abbreviation = value;
			}

			public int ShortTitle
			{
				get => shortTitle;
				set => shortTitle = value;
			}

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public string Type
			{
				get => type;
				set => type = value;
			}

			public byte Privacy
			{
				get => privacy;
				set => privacy = value;
			}

			public byte Date
			{
				get => date;
				set => date = value;
			}

			public byte Places
			{
				get => places;
				set => places = value;
			}

			public byte GetFlag4() { return flag4; }

			public void SetFlag4(byte value) { flag4 = value; }

			public byte Flag5
			{
				get => flag5;
				set => flag5 = value;
			}

			public byte Flag6
			{
				get => flag6;
				set => flag6 = value;
			}

			public byte Flag7
			{
				get => flag7;
				set => flag7 = value;
			}

			public short Id
			{
				get => id;
				set => id = value;
			}

			public short Flag9
			{
				get => flag9;
				set => flag9 = value;
			}

			public int Flag1
			{
				get => flag1;
				set => flag1 = value;
			}

			public int Flag2
			{
				get => flag2;
				set => flag2 = value;
			}

			public int Flag3
			{
				get => flag3;
				set => flag3 = value;
			}
		}

		/// <summary>
		/// Submitter record of int fields only, mixing Id, Phone and Email properties with numbered
		/// Get/Set pairs; all start at 0.
		/// </summary>
		internal class SubmitterRecord
		{
			private int id;

			private int sequence;

			private int order;

			private int order2;

			private int order3;

			private int order4;

			private int order5;

			private int order6;

			private int phone;

			private int email;

			private int order7;

			public int Id
			{
				get => id;
				set => id = value;
			}

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int GetOrder2() { return order2; }

			public void SetOrder2(int value) { order2 = value; }

			public int GetOrder3() { return order3; }

			public void SetOrder3(int value) { order3 = value; }

			public int GetOrder4() { return order4; }

			public void SetOrder4(int value) { order4 = value; }

			public int GetOrder5() { return order5; }

			public void SetOrder5(int value) { order5 = value; }

			public int GetOrder6() { return order6; }

			public void SetOrder6(int value) { order6 = value; }

			public int Phone
			{
				get => phone;
				set => phone = value;
			}

			public int Email
			{
				get => email;
				set => email = value;
			}

			public int GetOrder7() { return order7; }

			public void SetOrder7(int value) { order7 = value; }
		}

		/// <summary>
		/// Media file entry with int file name, caption and description, a string type and width,
		/// height and flag fields, all settable independently.
		/// </summary>
		internal class MediaFile
		{
			private int sequence;

			private int order;

			private int order2;

			private int fileName;

			private int caption;

			private int description;

			private int order3;

			private string multimediaType;

			private int linkType;

			private bool isFlagged;

			private bool isReady;

			private int order4;

			private int order5;

			private int order6;

			private int order7;

			private int order8;

			/// <summary>
			/// Width and height accept any int, zero and negative included; nothing checks them.
			/// </summary>
			private int width;

			private int height;

			private bool isPrimary;

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int GetOrder2() { return order2; }

			public void SetOrder2(int value) { order2 = value; }

			public int FileName
			{
				get => fileName;
				set => fileName = value;
			}

			public int Caption
			{
				get => caption;
				set => caption = value;
			}

			public int Description
			{
				get => description;
				set => description = value;
			}

			public int GetOrder3() { return order3; }

			public void SetOrder3(int value) { order3 = value; }

			public string MultimediaType
			{
				get => multimediaType;
				set => multimediaType = value;
			}

			public int LinkType
			{
				get => linkType;
				set => linkType = value;
			}

			public bool GetIsFlagged() { return isFlagged; }

			public void SetIsFlagged(bool value) { isFlagged = value; }

			public bool GetIsReady() { return isReady; }

			public void SetIsReady(bool value) { isReady = value; }

			public int GetOrder4() { return order4; }

			public void SetOrder4(int value) { order4 = value; }

			public int GetOrder5() { return order5; }

			public void SetOrder5(int value) { order5 = value; }

			public int GetOrder6() { return order6; }

			public void SetOrder6(int value) { order6 = value; }

			public int GetOrder7() { return order7; }

			public void SetOrder7(int value) { order7 = value; }

			public int GetOrder8() { return order8; }

			public void SetOrder8(int value) { order8 = value; }

			public int Width
			{
				get => width;
				set => width = value;
			}

			public int Height
			{
				get => height;
				set => height = value;
			}

			public bool IsPrimary
			{
				get => isPrimary;
				set => isPrimary = value;
			}
		}

		/// <summary>
		/// Index record combining ints, two timestamps and two lists. The constructor creates both
		/// lists, so GetPairs and GetIndexes return empty, non-null lists on a new instance.
		/// </summary>
		internal class IndexData
		{
			private int sequence;

			private int order;

			private int order2;

			private int order3;

			private System.DateTime timestamp;

			/// <summary>
			/// Each entry pairs an int with a short; Tuple items are read-only, so changing an
			/// entry means replacing the whole tuple in the list.
			/// </summary>
			private System.Collections.Generic.List<System.Tuple<int, short>>
				pairs;

			private int order4;

			private int order5;

			private int order6;

			private System.DateTime timestamp2;

			private System.Collections.Generic.List<int> indexes;

			private int order7;

			private int order8;

			public int GetSequence() { return sequence; }

			public void SetSequence(int value) { sequence = value; }

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int GetOrder2() { return order2; }

			public void SetOrder2(int value) { order2 = value; }

			public int GetOrder3() { return order3; }

			public void SetOrder3(int value) { order3 = value; }

			public System.DateTime GetTimestamp() { return timestamp; }

			public void SetTimestamp(System.DateTime value) { timestamp = value; }

			/// <summary>
			/// Returns the list object itself, not a copy, so adding to or removing from the result
			/// changes this record's contents directly.
			/// </summary>
			public System.Collections.Generic.List<System.Tuple<int, short>>
				GetPairs()
			{ return pairs; }

			/// <summary>
			/// Replaces the stored list with the one passed in, which may be null, and later
			/// GetPairs calls return that object.
			/// </summary>
			public void SetPairs(System.Collections.Generic.List<System.Tuple<int, short>>
				value)
			{ pairs = value; }

			public int GetOrder4() { return order4; }

			public void SetOrder4(int value) { order4 = value; }

			public int GetOrder5() { return order5; }

			public void SetOrder5(int value) { order5 = value; }

			public int GetOrder6() { return order6; }

			public void SetOrder6(int value) { order6 = value; }

			public System.DateTime GetTimestamp2() { return timestamp2; }

			public void SetTimestamp2(System.DateTime value) { timestamp2 = value; }

			/// <summary>
			/// Like GetPairs, returns the live list, so edits through the result are edits to the
			/// record.
			/// </summary>
			public System.Collections.Generic.List<int> GetIndexes()
				{ return indexes; }

			public void SetIndexes(System.Collections.Generic.List<int> value)
			{ indexes = value; }

			public int GetOrder7() { return order7; }

			public void SetOrder7(int value) { order7 = value; }

			public int GetOrder8() { return order8; }

			public void SetOrder8(int value) { order8 = value; }

			/// <summary>
			/// The capacities 128 and 192 only set the initial storage size; both lists start with
			/// Count 0 and grow past those sizes as items are added.
			/// </summary>
			public IndexData()
			{
				pairs = new
					System.Collections.Generic.List<System.Tuple<int,
					short>> (128);
				indexes = new
					System.Collections.Generic.List<int>(192);
			}
		}

		/// <summary>
		/// Association record holding a string type, an int person id and three more ints; no
		/// constructor, so Type starts null.
		/// </summary>
		internal class AssociationRecord
		{
			private string type;

			private int personId;

			private int flag2;

			private int order;

			private int flag3;

			public string Type
			{
				get => type;
				set => type = value;
			}

			public int PersonId
			{
				get => personId;
				set => personId = value;
			}

			public int Flag2
			{
				get => flag2;
				set => flag2 = value;
			}

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int Flag3
			{
				get => flag3;
				set => flag3 = value;
			}
		}

		/// <summary>
		/// Research task record with status flags, an int priority stored as a byte, reference ints
		/// and three GedcomDate fields. None of the dates is allocated, so Date, GetStartDate and
		/// GetEndDate return null on a new task, unlike LifeEvent whose date is created up front.
		/// </summary>
		internal class ResearchTask
		{
			private string type;

			/// <summary>
			/// Completed and the active flag are independent bools; setting one does not change the
			/// other.
			/// </summary>
			private bool completed;

			/// <summary>
			/// A byte, so priorities run from 0 to 255.
			/// </summary>
			private byte priority;

			private bool isActive;

			private int id;

			private int repository;

			private int source;

			private int item;

			private GedcomFile.GedcomDate date;

			private GedcomFile.GedcomDate startDate;

			private GedcomFile.GedcomDate endDate;

			private int category;

			private int order;

			private int note;

			private int comment;

			private int location;

			public string Type
			{
				get => type;
				set => type = value;
			}

			public bool Completed
			{
				get => completed;
				set => completed = value;
			}

			public byte Priority
			{
				get => priority;
				set => priority = value;
			}

			public bool GetIsActive() { return isActive; }

			public void SetIsActive(bool value) { isActive = value; }

			public int Id
			{
				get => id;
				set => id = value;
			}

			public int Repository
			{
				get => repository;
				set => repository = value;
			}

			public int Source
			{
				get => source;
				set => source = value;
			}

			public int Item
			{
				get => item;
				set => item = value;
			}

			public GedcomFile.GedcomDate Date
			{
				get => date;
				set => date = value;
			}

			public GedcomFile.GedcomDate GetStartDate() { return startDate; }

			public void SetStartDate(GedcomFile.GedcomDate value) { startDate = value; }

			public GedcomFile.GedcomDate GetEndDate() { return endDate; }

			public void SetEndDate(GedcomFile.GedcomDate value) { endDate = value; }

			public int Category
			{
				get => category;
				set => category = value;
			}

			public int GetOrder() { return order; }

			public void SetOrder(int value) { order = value; }

			public int Note
			{
				get => note;
				set => note = value;
			}

			public int Comment
			{
				get => comment;
				set => comment = value;
			}

			public int Location
			{
				get => location;
				set => location = value;
			}
		}

		/// <summary>
		/// Holds a single int behind one property, with no constructor or other state; a new
		/// instance reports Category 0.
		/// </summary>
		internal class CategoryRecord
		{
			private int category;

			public int Category
			{
				get => category;
				set => category = value;
			}
		}
	}
}
