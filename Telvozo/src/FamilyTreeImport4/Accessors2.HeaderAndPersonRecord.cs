/*
 * Two private holder types nested in Accessors2 keep import data in fields reached only through
 * plain accessors. HeaderRecord holds name, address, contact and count values, and PersonRecord
 * holds sex, event dates, record numbers and timestamps. Neither type validates, converts or
 * derives anything, so each getter returns exactly what its setter last stored, or the field's
 * default if no setter ran. Some values sit behind C# properties and others behind Get/Set method
 * pairs, but both styles read or write one field each and behave the same. The two types share no
 * fields, and their calls can come in any order.
 */
using System;

namespace FamilyTreeImport4
{
	internal partial class Accessors2
	{
		/// <summary>
		/// Holds one person's contact details as plain fields. No setter checks or trims its value.
		/// Strings stay null until set, and the three numbers stay 0 until set.
		/// </summary>
		private class HeaderRecord
		{
			private string firstName;

			private string surname;

			private string address1;

			private string address2;

			private string addressLine3;

			private string country;

			private string phone;

			private string afn;

			private string email;

			/// <summary>
			/// The home person number is only stored here; nothing in this class links it to any
			/// PersonRecord record number.
			/// </summary>
			private int homePersonNumber;

			/// <summary>
			/// Both counts are stored values, not computed from any list, so changing one neither
			/// adds nor removes anything elsewhere in these types.
			/// </summary>
			private int dependentCount;

			private int marriageCount;

			public string GetFirstName()
			{
				return this.firstName;
			}

			public void SetFirstName(string a)
			{
				this.firstName = a;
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

			public string Address1
			{
				get
				{
					return this.address1;
				}
				set
				{
					this.address1 = value;
				}
			}

			public string Address2
			{
				get
				{
					return this.address2;
				}
				set
				{
					this.address2 = value;
				}
			}

			public string GetAddressLine3()
			{
				return this.addressLine3;
			}

			public void SetAddressLine3(string a)
			{
				this.addressLine3 = a;
			}

			public string GetCountry()
			{
				return this.country;
			}

			public void SetCountry(string a)
			{
				this.country = a;
			}

			public string Phone
			{
				get
				{
					return this.phone;
				}
				set
				{
					this.phone = value;
				}
			}

			/// <summary>
			/// AFN is kept as the exact string given, so leading zeros, spaces or separators in it
			/// are preserved.
			/// </summary>
			public string AFN
			{
				get
				{
					return this.afn;
				}
				set
				{
					this.afn = value;
				}
			}

			public string Email
			{
				get
				{
					return this.email;
				}
				set
				{
					this.email = value;
				}
			}

			/// <summary>
			/// No setter checks its value; negative values are kept as given.
			/// </summary>
			public int GetHomePersonNumber()
			{
				return this.homePersonNumber;
			}

			public void SetHomePersonNumber(int a)
			{
				this.homePersonNumber = a;
			}

			public int GetDependentCount()
			{
				return this.dependentCount;
			}

			public void SetDependentCount(int a)
			{
				this.dependentCount = a;
			}

			public int MarriageCount
			{
				get
				{
					return this.marriageCount;
				}
				set
				{
					this.marriageCount = value;
				}
			}
		}

		private partial class PersonRecord
		{
			/// <summary>
			/// Sex is a free string with no allowed-value check, so any text, including empty or
			/// null, is kept as given.
			/// </summary>
			private string sex;

			private int surname;

			/// <summary>
			/// Most events are stored as separate year, month and day ints, each 0 until set.
			/// Residence and emigration have only a year and a month.
			/// </summary>
			private int birthYear;

			private int birthMonth;

			private int birthDay;

			private int deathYear;

			/// <summary>
			/// Birth, baptism, death, marriage and probate also have DateValue fields, alongside or
			/// instead of the int parts. No accessor copies between a DateValue and its matching
			/// ints, so setting BirthDate leaves the birth year, month and day unchanged, and the
			/// reverse.
			/// </summary>
			private DateValue birthDate;

			private int deathMonth;

			private int deathDay;

			private int marriageYear;

			private int marriageMonth;

			private int marriageDay;

			private DateValue baptismDate;

			private int burialYear;

			private int burialMonth;

			private int burialDay;

			private int residenceYear;

			private int residenceMonth;

			private DateValue deathDate;

			private int emigrationYear;

			private int emigrationMonth;

			private int immigrationYear;

			private int immigrationMonth;

			private int immigrationDay;

			private DateValue marriageDate;

			private int censusYear;

			private int censusMonth;

			private int censusDay;

			private int probateYear;

			private int probateMonth;

			private DateValue occupations;

			private int probateDay;

			private int recordNumber;

			private DateValue otherDate;

			private int generation;

			/// <summary>
			/// intValue1 to intValue4 are read and written through the BirthYear2, BurialYear2,
			/// Note and SortKey accessors, so look them up by the accessor that uses them.
			/// </summary>
			private int intValue1;

			private int deathYear2;

			private int intValue2;

			private int intValue3;

			private int intValue4;

			/// <summary>
			/// Both timestamps stay at DateTime.MinValue until set, and no accessor here sets them
			/// when other fields change.
			/// </summary>
			private DateTime createdAt;

			private DateTime updatedAt;

			private string givenName;

			private string extraText;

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

			/// <summary>
			/// Unlike HeaderRecord.Surname, this Surname is an int. Code that copies between the
			/// two holders cannot assign one to the other directly.
			/// </summary>
			public int Surname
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

			public int GetBirthYear()
			{
				return this.birthYear;
			}

			public void SetBirthYear(int a)
			{
				this.birthYear = a;
			}

			public int GetBirthMonth()
			{
				return this.birthMonth;
			}

			public void SetBirthMonth(int a)
			{
				this.birthMonth = a;
			}

			public int GetBirthDay()
			{
				return this.birthDay;
			}

			public void SetBirthDay(int a)
			{
				this.birthDay = a;
			}

			public int GetDeathYear()
			{
				return this.deathYear;
			}

			public void SetDeathYear(int a)
			{
				this.deathYear = a;
			}

			public DateValue BirthDate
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

			public int GetDeathMonth()
			{
				return this.deathMonth;
			}

			public void SetDeathMonth(int a)
			{
				this.deathMonth = a;
			}

			public int GetDeathDay()
			{
				return this.deathDay;
			}

			public void SetDeathDay(int a)
			{
				this.deathDay = a;
			}

			public int GetMarriageYear()
			{
				return this.marriageYear;
			}

			public void SetMarriageYear(int a)
			{
				this.marriageYear = a;
			}

			public int GetMarriageMonth()
			{
				return this.marriageMonth;
			}

			public void SetMarriageMonth(int a)
			{
				this.marriageMonth = a;
			}

			public int GetMarriageDay()
			{
				return this.marriageDay;
			}

			public void SetMarriageDay(int a)
			{
				this.marriageDay = a;
			}

			public DateValue GetBaptismDate()
			{
				return this.baptismDate;
			}

			public void SetBaptismDate(DateValue a)
			{
				this.baptismDate = a;
			}

			public int GetBurialYear()
			{
				return this.burialYear;
			}

			public void SetBurialYear(int a)
			{
				this.burialYear = a;
			}

			public int GetBurialMonth()
			{
				return this.burialMonth;
			}

			public void SetBurialMonth(int a)
			{
				this.burialMonth = a;
			}

			public int GetBurialDay()
			{
				return this.burialDay;
			}

			public void SetBurialDay(int a)
			{
				this.burialDay = a;
			}

			public int GetResidenceYear()
			{
				return this.residenceYear;
			}

			public void SetResidenceYear(int a)
			{
				this.residenceYear = a;
			}

			public int GetResidenceMonth()
			{
				return this.residenceMonth;
			}

			public void SetResidenceMonth(int a)
			{
				this.residenceMonth = a;
			}

			public DateValue DeathDate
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

			public int GetEmigrationYear()
			{
				return this.emigrationYear;
			}

			public void SetEmigrationYear(int a)
			{
				this.emigrationYear = a;
			}

			public int GetEmigrationMonth()
			{
				return this.emigrationMonth;
			}

			public void SetEmigrationMonth(int a)
			{
				this.emigrationMonth = a;
			}

			public int GetImmigrationYear()
			{
				return this.immigrationYear;
			}

			public void SetImmigrationYear(int a)
			{
				this.immigrationYear = a;
			}

			public int GetImmigrationMonth()
			{
				return this.immigrationMonth;
			}

			public void SetImmigrationMonth(int a)
			{
				this.immigrationMonth = a;
			}

			public int GetImmigrationDay()
			{
				return this.immigrationDay;
			}

			public void SetImmigrationDay(int a)
			{
				this.immigrationDay = a;
			}

			public DateValue GetMarriageDate()
			{
				return this.marriageDate;
			}

			public void SetMarriageDate(DateValue a)
			{
				this.marriageDate = a;
			}

			public int GetCensusYear()
			{
				return this.censusYear;
			}

			public void SetCensusYear(int a)
			{
				this.censusYear = a;
			}

			public int GetCensusMonth()
			{
				return this.censusMonth;
			}

			public void SetCensusMonth(int a)
			{
				this.censusMonth = a;
			}

			public int GetCensusDay()
			{
				return this.censusDay;
			}

			public void SetCensusDay(int a)
			{
				this.censusDay = a;
			}

			public int GetProbateYear()
			{
				return this.probateYear;
			}

			public void SetProbateYear(int a)
			{
				this.probateYear = a;
			}

			public int GetProbateMonth()
			{
				return this.probateMonth;
			}

			public void SetProbateMonth(int a)
			{
				this.probateMonth = a;
			}

			/// <summary>
			/// Stores the probate DateValue in the field named occupations, so a search for a
			/// probate field will not find where it is kept.
			/// </summary>
			public DateValue GetProbateDate()
			{
				return this.occupations;
			}

			public void SetProbateDate(DateValue a)
			{
				this.occupations = a;
			}

			public int GetProbateDay()
			{
				return this.probateDay;
			}

			public void SetProbateDay(int a)
			{
				this.probateDay = a;
			}

			public int GetRecordNumber()
			{
				return this.recordNumber;
			}

			public void SetRecordNumber(int a)
			{
				this.recordNumber = a;
			}

			/// <summary>
			/// GetEvents and SetEvents hold a single DateValue in otherDate, not a collection, so
			/// each SetEvents call replaces the previous value.
			/// </summary>
			public DateValue GetEvents()
			{
				return this.otherDate;
			}

			public void SetEvents(DateValue a)
			{
				this.otherDate = a;
			}

			public int GetGeneration()
			{
				return this.generation;
			}

			public void SetGeneration(int a)
			{
				this.generation = a;
			}

			/// <summary>
			/// Reads intValue1, which is independent of birthYear: SetBirthYear does not change it,
			/// and SetBirthYear2 does not change birthYear.
			/// </summary>
			public int GetBirthYear2()
			{
				return this.intValue1;
			}

			public void SetBirthYear2(int a)
			{
				this.intValue1 = a;
			}

			/// <summary>
			/// Writes deathYear2, a field separate from deathYear, so SetDeathYear leaves this
			/// value as it was.
			/// </summary>
			public void SetDeathYear2(int a)
			{
				this.deathYear2 = a;
			}

			/// <summary>
			/// Writes intValue2, not burialYear, so GetBurialYear does not see this value.
			/// </summary>
			public void SetBurialYear2(int a)
			{
				this.intValue2 = a;
			}

			/// <summary>
			/// Note is an int held in intValue3, so it stores a number, not text.
			/// </summary>
			public int Note
			{
				get
				{
				    return this.intValue3;
				}
				set
				{
				    this.intValue3 = value;
				}
			}

			/// <summary>
			/// Returns intValue4 as stored. Nothing here computes it from names or dates, so it
			/// stays 0 until SetSortKey is called.
			/// </summary>
			public int GetSortKey()
			{
				return this.intValue4;
			}

			public void SetSortKey(int a)
			{
				this.intValue4 = a;
			}

			public void SetCreatedAt(DateTime a)
			{
				this.createdAt = a;
			}

			public DateTime GetUpdatedAt()
			{
				return this.updatedAt;
			}

			public void SetUpdatedAt(DateTime a)
			{
				this.updatedAt = a;
			}

			/// <summary>
			/// givenName is independent of HeaderRecord's first name, and nothing in these types
			/// copies between them.
			/// </summary>
			public string GetGivenName()
			{
				return this.givenName;
			}

			public void SetGivenName(string a)
			{
				this.givenName = a;
			}

			/// <summary>
			/// GetSurname and SetSurname use the string field extraText, which is separate from the
			/// int Surname property. Setting one leaves the other unchanged, so a record can hold
			/// both a numeric and a text surname at once.
			/// </summary>
			public string GetSurname()
			{
				return this.extraText;
			}

			public void SetSurname(string a)
			{
				this.extraText = a;
			}
		}
	}
}
