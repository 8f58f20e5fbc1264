/*
 * Holds the mutable record types that a database import fills in: people, families, dates and
 * locations. It also holds static helpers that take the record as a plain object, cast it to the
 * concrete record type, and read or write one field. This lets a caller that works with untyped
 * objects fill records field by field. Each record constructor, and InitializeRuntime, calls
 * Startup.Bootstrapper.cwdq first. Fields left untouched keep their defaults: zero for numbers,
 * null for strings and nested records, and false for flags.
 */
namespace FamilyTree.Import2
{
	internal partial class DatabaseFileReader
	{
		/// <summary>
		/// Every member is a plain get or set with no checks. Any int, string or reference is
		/// stored as given, so a zero id and a missing link look the same.
		/// </summary>
		private class PersonRecord
		{
			private int id;
			private int fatherId;
			private int motherId;
			private int child;
			private int spouseId;
			private int siblingId;
			private int place;
			private int marriage;
			private int address;
			private int comment;
			private int sourceId;
			private int ownerId;
			private int military;
			private int medical;
			private int eventId;
			private string sex;
			/// <summary>
			/// Holds a reference, not a copy. A DateValue returned by BirthDate and then changed
			/// also changes this record's birth date, and the same holds for deathDate and both
			/// locations.
			/// </summary>
			private DatabaseFileReader.DateValue birthDate;
			private DatabaseFileReader.Location2 birthLocation;
			private string birthNote;
			private DatabaseFileReader.DateValue deathDate;
			private DatabaseFileReader.Location2 deathLocation;
			private string occupation;
			private string name;
			private string surname;
			private bool isLiving;
			private bool isVerified;

			public int Id
			{
				get
				{
					return this.id;
				}
				set
				{
					this.id = value;
				}
			}

			/// <summary>
			/// The get/set pairs here are methods rather than properties, so callers write
			/// GetFatherId() and SetFatherId(v). A search for a property name will not find them.
			/// </summary>
			[System.Runtime.CompilerServices.SpecialName]
			public int GetFatherId()
			{
				return this.fatherId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetFatherId(int value)
			{
				this.fatherId = value;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetMotherId()
			{
				return this.motherId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetMotherId(int value)
			{
				this.motherId = value;
			}

			public int Child
			{
				get
				{
					return this.child;
				}
				set
				{
					this.child = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetSpouseId()
			{
				return this.spouseId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetSpouseId(int value)
			{
				this.spouseId = value;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetSiblingId()
			{
				return this.siblingId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetSiblingId(int value)
			{
				this.siblingId = value;
			}

			public int Place
			{
				get
				{
					return this.place;
				}
				set
				{
					this.place = value;
				}
			}

			public int Marriage
			{
				get
				{
					return this.marriage;
				}
				set
				{
					this.marriage = value;
				}
			}

			public int Address
			{
				get
				{
					return this.address;
				}
				set
				{
					this.address = value;
				}
			}

			public int Comment
			{
				get
				{
					return this.comment;
				}
				set
				{
					this.comment = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetSourceId()
			{
				return this.sourceId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetSourceId(int value)
			{
				this.sourceId = value;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetOwnerId()
			{
				return this.ownerId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetOwnerId(int value)
			{
				this.ownerId = value;
			}

			public int Military
			{
				get
				{
					return this.military;
				}
				set
				{
					this.military = value;
				}
			}

			public int Medical
			{
				get
				{
					return this.medical;
				}
				set
				{
					this.medical = value;
				}
			}

			public int Event
			{
				get
				{
					return this.eventId;
				}
				set
				{
					this.eventId = value;
				}
			}

			public string Sex
			{
				get
				{
					return this.sex;
				}
				set
				{
					this.sex = value;
				}
			}

			public DatabaseFileReader.DateValue BirthDate
			{
				get
				{
					return this.birthDate;
				}
				set
				{
					this.birthDate = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public DatabaseFileReader.Location2 GetBirthLocation()
			{
				return this.birthLocation;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetBirthLocation(DatabaseFileReader.Location2 value)
			{
				this.birthLocation = value;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public string GetBirthNote()
			{
				return this.birthNote;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetBirthNote(string value)
			{
				this.birthNote = value;
			}

			public DatabaseFileReader.DateValue DeathDate
			{
				get
				{
					return this.deathDate;
				}
				set
				{
					this.deathDate = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public DatabaseFileReader.Location2 GetDeathLocation()
			{
				return this.deathLocation;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetDeathLocation(DatabaseFileReader.Location2 value)
			{
				this.deathLocation = value;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public string GetOccupation()
			{
				return this.occupation;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetOccupation(string value)
			{
				this.occupation = value;
			}

			public string Name
			{
				get
				{
					return this.name;
				}
				set
				{
					this.name = value;
				}
			}

			public string Surname
			{
				get
				{
					return this.surname;
				}
				set
				{
					this.surname = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public bool GetIsLiving()
			{
				return this.isLiving;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetIsLiving(bool value)
			{
				this.isLiving = value;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public bool GetIsVerified()
			{
				return this.isVerified;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetIsVerified(bool value)
			{
				this.isVerified = value;
			}

			/// <summary>
			/// The cwdq call runs before the object is handed back, so every field still holds its
			/// default value at that point.
			/// </summary>
			public PersonRecord()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		/// <summary>
		/// Year, month and day are stored separately with no range check, so invalid values such as
		/// month 13 or day 0 are kept as given. A part that is never set reads as 0; for example,
		/// setting only SetDateYear(d, 1850) leaves the value as 1850, 0, 0.
		/// </summary>
		private class DateValue
		{
			private int year;
			private int month;
			private int day;

			public int Year
			{
				get
				{
					return this.year;
				}
				set
				{
					this.year = value;
				}
			}

			public int Month
			{
				get
				{
					return this.month;
				}
				set
				{
					this.month = value;
				}
			}

			public int Day
			{
				get
				{
					return this.day;
				}
				set
				{
					this.day = value;
				}
			}

			public DateValue()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		/// <summary>
		/// Holds two int codes. The primary code has a static helper, SetLocationPrimaryCode; the
		/// secondary code can only be set through SetSecondaryCode on an instance.
		/// </summary>
		private class Location2
		{
			private int primaryCode;
			private int secondaryCode;

			[System.Runtime.CompilerServices.SpecialName]
			public int GetPrimaryCode()
			{
				return this.primaryCode;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetPrimaryCode(int value)
			{
				this.primaryCode = value;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetSecondaryCode()
			{
				return this.secondaryCode;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetSecondaryCode(int value)
			{
				this.secondaryCode = value;
			}

			public Location2()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		private partial class FamilyRecord
		{
			/// <summary>
			/// The Id property reads and writes this field, and Wife and Husband map to wifeId and
			/// husbandId. Search by field name as well as by property name when tracing where these
			/// values change.
			/// </summary>
			private int unionId;
			private int wifeId;
			private int familyLinkId;
			private int husbandId;
			private int familyRoleId;
			private int addressId;
			private int commentId;
			/// <summary>
			/// Stored by reference, like the person dates. An unset date stays null, so readers
			/// must check for null before reading Year, Month or Day.
			/// </summary>
			private DatabaseFileReader.DateValue marriageDate;
			private string marriageNote;
			private DatabaseFileReader.DateValue divorceDate;
			private string divorceNote;
			private int placeCode;

			public int Id
			{
				get
				{
					return this.unionId;
				}
				set
				{
					this.unionId = value;
				}
			}

			public int Wife
			{
				get
				{
					return this.wifeId;
				}
				set
				{
					this.wifeId = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetFamilyLinkId()
			{
				return this.familyLinkId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetFamilyLinkId(int value)
			{
				this.familyLinkId = value;
			}

			public int Husband
			{
				get
				{
					return this.husbandId;
				}
				set
				{
					this.husbandId = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public int GetFamilyRoleId()
			{
				return this.familyRoleId;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void SetFamilyRoleId(int value)
			{
				this.familyRoleId = value;
			}

			public int Address
			{
				get
				{
					return this.addressId;
				}
				set
				{
					this.addressId = value;
				}
			}

			public int Comment
			{
				get
				{
					return this.commentId;
				}
				set
				{
					this.commentId = value;
				}
			}

			public DatabaseFileReader.DateValue MarriageDate
			{
				get
				{
					return this.marriageDate;
				}
				set
				{
					this.marriageDate = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public string GetMarriageNote()
			{
				return this.marriageNote;
			}
		}

		/// <summary>
		/// Each static setter below casts its target to one record type. It throws
		/// InvalidCastException if the target is another type, and NullReferenceException if the
		/// target is null. A null value passes the cast and is stored as null.
		/// </summary>
		internal static void SetEnrollmentStart(object target, object value)
		{
			((DatabaseFileReader.MilitaryRecord)target).StartDate = (DatabaseFileReader.DateValue)value;
		}

		internal static void SetEnrollmentEnd(object target, object value)
		{
			((DatabaseFileReader.MilitaryRecord)target).EndDate = (DatabaseFileReader.DateValue)value;
		}

		internal static void SetEnrollmentRank(object target, object value)
		{
			((DatabaseFileReader.MilitaryRecord)target).Rank = (string)value;
		}

		internal static void SetEnrollmentStatus(object target, object value)
		{
			((DatabaseFileReader.MilitaryRecord)target).Status = (string)value;
		}

		/// <summary>
		/// Same pattern as the enrollment setters, aimed at DiagnosisPeriod records for start date,
		/// end date and diagnosis text.
		/// </summary>
		internal static void SetTreatmentStart(object target, object value)
		{
			((DatabaseFileReader.DiagnosisPeriod)target).StartDate = (DatabaseFileReader.DateValue)value;
		}

		internal static void SetTreatmentEnd(object target, object value)
		{
			((DatabaseFileReader.DiagnosisPeriod)target).EndDate = (DatabaseFileReader.DateValue)value;
		}

		internal static void SetTreatmentDiagnosis(object target, object value)
		{
			((DatabaseFileReader.DiagnosisPeriod)target).Diagnosis = (string)value;
		}

		/// <summary>
		/// The visit helpers write to an EventRecord. Id and Link take the int as it is, with no
		/// boxing.
		/// </summary>
		internal static void SetVisitId(object target, int value)
		{
			((DatabaseFileReader.EventRecord)target).Id = value;
		}

		internal static void SetVisitLink(object target, int value)
		{
			((DatabaseFileReader.EventRecord)target).Link = value;
		}

		/// <summary>
		/// The helper name and the member it writes differ: the value is stored through
		/// EventRecord.SetSequence, not through a member called Code.
		/// </summary>
		internal static void SetVisitCode(object target, int value)
		{
			((DatabaseFileReader.EventRecord)target).SetSequence(value);
		}

		internal static void SetVisitPlace(object target, object value)
		{
			((DatabaseFileReader.EventRecord)target).Place = (string)value;
		}

		/// <summary>
		/// Reads back the Id written by SetVisitId, with the same cast and the same exceptions on a
		/// wrong or null target.
		/// </summary>
		internal static int GetVisitId(object target)
		{
			return ((DatabaseFileReader.EventRecord)target).Id;
		}

		/// <summary>
		/// Person id setters take an int directly. The text, date and location setters take an
		/// object and cast it, so passing the wrong type fails only at run time.
		/// </summary>
		internal static void SetPersonId(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).Id = value;
		}

		/// <summary>
		/// Only some person fields have a static helper. The father id, for example, is set only
		/// through PersonRecord.SetFatherId on an instance.
		/// </summary>
		internal static void SetPersonMotherId(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).SetMotherId(value);
		}

		internal static void SetPersonChild(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).Child = value;
		}

		internal static void SetPersonSiblingId(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).SetSiblingId(value);
		}

		internal static void SetPersonPlace(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).Place = value;
		}

		internal static void SetPersonMarriage(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).Marriage = value;
		}

		internal static void SetPersonComment(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).Comment = value;
		}

		internal static void SetPersonSourceId(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).SetSourceId(value);
		}

		internal static void SetPersonOwnerId(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).SetOwnerId(value);
		}

		internal static void SetPersonMilitary(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).Military = value;
		}

		internal static void SetPersonMedical(object target, int value)
		{
			((DatabaseFileReader.PersonRecord)target).Medical = value;
		}

		/// <summary>
		/// A value that is not a string throws InvalidCastException. A null value is stored and
		/// later returned as null.
		/// </summary>
		internal static void SetPersonSex(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).Sex = (string)value;
		}

		/// <summary>
		/// Passes the buffer and offset to ReadPackedDate unchanged and returns its result as an
		/// object. The caller must cast that result to whatever type ReadPackedDate produces.
		/// </summary>
		internal static object ReadPersonField(object buffer, int offset)
		{
			return DatabaseFileReader.ReadPackedDate(buffer, offset);
		}

		internal static void SetPersonBirthLocation(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).SetBirthLocation((DatabaseFileReader.Location2)value);
		}

		/// <summary>
		/// Passes buffer, offset and length straight to ReadText and returns its result as an
		/// object.
		/// </summary>
		internal static object ReadPersonRange(object buffer, int offset, int length)
		{
			return DatabaseFileReader.ReadText(buffer, offset, length);
		}

		internal static void SetPersonBirthNote(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).SetBirthNote((string)value);
		}

		/// <summary>
		/// Casts the value to DateValue and stores the reference. A later change to that DateValue
		/// shows up in the person's death date.
		/// </summary>
		internal static void SetPersonDeathDate(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).DeathDate = (DatabaseFileReader.DateValue)value;
		}

		internal static void SetPersonDeathLocation(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).SetDeathLocation((DatabaseFileReader.Location2)value);
		}

		internal static void SetPersonOccupation(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).SetOccupation((string)value);
		}

		/// <summary>
		/// The flag setters take bool directly. A person whose flags are never set reads as not
		/// living and not verified, because both fields default to false.
		/// </summary>
		internal static void SetPersonIsLiving(object target, bool value)
		{
			((DatabaseFileReader.PersonRecord)target).SetIsLiving(value);
		}

		internal static void SetPersonIsVerified(object target, bool value)
		{
			((DatabaseFileReader.PersonRecord)target).SetIsVerified(value);
		}

		/// <summary>
		/// Name and Surname are stored separately, with no trimming or joining. A null value stays
		/// null.
		/// </summary>
		internal static void SetPersonName(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).Name = (string)value;
		}

		internal static void SetPersonSurname(object target, object value)
		{
			((DatabaseFileReader.PersonRecord)target).Surname = (string)value;
		}

		/// <summary>
		/// No range check is made, so the year is stored exactly as given, including zero or
		/// negative values.
		/// </summary>
		internal static void SetDateYear(object target, int value)
		{
			((DatabaseFileReader.DateValue)target).Year = value;
		}

		internal static void SetDateMonth(object target, int value)
		{
			((DatabaseFileReader.DateValue)target).Month = value;
		}

		/// <summary>
		/// As with month and year, no check ties the day to the month. Storing month 2 with day 31
		/// keeps both values.
		/// </summary>
		internal static void SetDateDay(object target, int value)
		{
			((DatabaseFileReader.DateValue)target).Day = value;
		}

		/// <summary>
		/// Only the primary code has a static helper; the secondary code must go through the
		/// instance method.
		/// </summary>
		internal static void SetLocationPrimaryCode(object target, int value)
		{
			((DatabaseFileReader.Location2)target).SetPrimaryCode(value);
		}

		/// <summary>
		/// Returns whatever ByteTools.ByteHelpers.TestBit reports for the byte and bit index, with
		/// no checks of its own.
		/// </summary>
		internal static bool TestBit(byte value, int bit)
		{
			return ByteTools.ByteHelpers.TestBit(value, bit);
		}

		/// <summary>
		/// Makes the same cwdq call that every record constructor here makes, and is usable without
		/// creating a record.
		/// </summary>
		internal static void InitializeRuntime()
		{
			Startup.Bootstrapper.cwdq();
		}

		/// <summary>
		/// Returns the System.Text.Encoding for the code page, typed as object, so callers must
		/// cast it back. Encoding.GetEncoding throws ArgumentOutOfRangeException for a code page
		/// outside 0 to 65535, and NotSupportedException for one the platform does not support. For
		/// example, 65001 resolves to UTF-8.
		/// </summary>
		internal static object ResolveEncoding(int codePage)
		{
			return System.Text.Encoding.GetEncoding(codePage);
		}
	}
}
