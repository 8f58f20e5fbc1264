/*
 * Holds the plain data records that the loader fills: DateValue keeps calendar codes, an end date,
 * a modifier and a flag; ContactInfo keeps one contact's name, address, phone, email and version;
 * EventRecord keeps a person's sex, event slots and bookkeeping values. Every accessor shown reads
 * or writes exactly one backing field, with no validation, conversion or side effects, so a value
 * comes back exactly as it was set. No call order is required. The only state shared across
 * instances is the static currentInstance on DateValue and cachedInstance on EventRecord.
 */
namespace Genealogy11
{
    using System;

    internal partial class FamilyTreeLoader2 
    { 
        private partial class DateValue 
        { 
            /// <summary>
            /// Stores the value as given, with no range or uniqueness check, so negative or
            /// repeated sort orders are kept.
            /// </summary>
            public void SetSortOrder(int a) 
            { 
                sortOrder = a; 
            }

            /// <summary>
            /// The start calendar lives in startTypeValue and the end calendar in endCalendarCode. The two
            /// are set independently, so one value can carry a different calendar code at each end.
            /// </summary>
            public int StartCalendar
            { 
                get 
                {  
                    return startTypeValue; 
                } 
                set 
                { 
                    startTypeValue = value; 
                } 
            }

            /// <summary>
            /// The end date is a double backed by endDateValue, stored unrounded and unchecked, so
            /// a fractional, negative or NaN value is returned exactly as set.
            /// </summary>
            public double EndDate
            { 
                get 
                {  
                    return endDateValue; 
                } 
                set 
                { 
                    endDateValue = value; 
                } 
            }

            /// <summary>
            /// GetStartDay reads endTypeValue, the same field SetStartDay writes, so a value set
            /// through one comes back through the other. Any other code that touches endTypeValue
            /// shares that same value.
            /// </summary>
            public int GetStartDay() 
            { 
                return endTypeValue; 
            }

            public void SetStartDay(int a) 
            { 
                endTypeValue = a; 
            }

            public int EndCalendar
            { 
                get 
                {  
                    return endCalendarCode; 
                } 
                set 
                { 
                    endCalendarCode = value; 
                } 
            }

            /// <summary>
            /// The modifier is a raw int stored in modifierValue. No set of allowed values is enforced here.
            /// </summary>
            public int GetDateModifier() 
            { 
                return modifierValue; 
            }

            public void SetDateModifier(int a) 
            { 
                modifierValue = a; 
            }

            /// <summary>
            /// Type is an int that reads and writes only extraValue.
            /// </summary>
            public int Type
            { 
                get 
                {  
                    return extraValue; 
                } 
                set 
                { 
                    extraValue = value; 
                } 
            }

            /// <summary>
            /// Text is an int, not a string, and is backed by countValue. A caller that needs text
            /// must format the value itself.
            /// </summary>
            public int Text
            { 
                get 
                {  
                    return countValue; 
                } 
                set 
                { 
                    countValue = value; 
                } 
            }

            /// <summary>
            /// Unlike the static check below, this flag belongs to the instance. It is false until
            /// SetFlagged is called.
            /// </summary>
            public bool IsFlagged() 
            { 
                return isFlagged; 
            }

            /// <summary>
            /// The setter is internal while IsFlagged is public, so only code in the same assembly
            /// can change the flag, but any caller can read it.
            /// </summary>
            internal void SetFlagged(bool a) 
            { 
                isFlagged = a; 
            }

            /// <summary>
            /// currentInstance is static, so this tests one value shared by every DateValue, not the state of
            /// this instance.
            /// </summary>
            internal static bool IsCurrentInstanceNull() { return currentInstance == null; }
            /// <summary>
            /// Casts the shared static currentInstance to DateValue. This returns null while currentInstance is null, and
            /// throws InvalidCastException if currentInstance holds any other type. Callers should check
            /// IsCurrentInstanceNull first when a null result would matter.
            /// </summary>
            internal static FamilyTreeLoader2.DateValue GetCurrentInstance() { return (FamilyTreeLoader2.DateValue)currentInstance; }
        }
        /// <summary>
        /// Holds one contact's fields. Strings start as null and versionNumber starts as 0 until
        /// set. No setter trims, validates or rejects null, so null and empty strings stay distinct
        /// and are returned as stored.
        /// </summary>
        private class ContactInfo 
        { 
            private string nameValue; 
            private string address1Value;
            private string address2Value; 
            private string cityValue; 
            private string state; 
            private string postalCode; 
            private string phoneValue; 
            private string afnCode; 
            private string emailValue; 
            private int versionNumber; 

            public string Name
            { 
                get 
                {  
                    return nameValue; 
                } 
                set 
                { 
                    nameValue = value; 
                } 
            }

            public string Address1
            { 
                get 
                {  
                    return address1Value; 
                } 
                set 
                { 
                    address1Value = value; 
                } 
            }

            public string Address2
            { 
                get 
                {  
                    return address2Value; 
                } 
                set 
                { 
                    address2Value = value; 
                } 
            }

            /// <summary>
            /// City, state and postal code use Get/Set method pairs rather than properties. They
            /// behave the same way, as plain reads and writes of their own fields.
            /// </summary>
            public string GetCity() 
            { 
                return cityValue; 
            }

            public void SetCity(string a) 
            { 
                cityValue = a; 
            }

            public string GetState() 
            { 
                return state; 
            }

            public void SetState(string a) 
            { 
                state = a; 
            }

            public string GetPostalCode() 
            { 
                return postalCode; 
            }

            public void SetPostalCode(string a) 
            { 
                postalCode = a; 
            }

            public string Phone
            { 
                get 
                {  
                    return phoneValue; 
                } 
                set 
                { 
                    phoneValue = value; 
                } 
            }

            /// <summary>
            /// The AFN is kept as a free string, with no format or length check.
            /// </summary>
            public string AFN
            { 
                get 
                {  
                    return afnCode; 
                } 
                set 
                { 
                    afnCode = value; 
                } 
            }

            public string Email
            { 
                get 
                {  
                    return emailValue; 
                } 
                set 
                { 
                    emailValue = value; 
                } 
            }

            /// <summary>
            /// The version is a plain int. Nothing here increments it on change, so it moves only
            /// when SetVersionNumber is called.
            /// </summary>
            public int GetVersionNumber() 
            { 
                return versionNumber; 
            }

            public void SetVersionNumber(int a) 
            { 
                versionNumber = a; 
            }
        }
        private partial class EventRecord 
        { 
            /// <summary>
            /// Each event is stored as a group of three fields: a DateValue reference plus a code
            /// int and a subcode int. Each field of a group is set independently of the others.
            /// </summary>
            private string sex; 
            private FamilyTreeLoader2.DateValue birthDate; 
            private int birthDateCode; 
            private int birthDateSubCode; 
            /// <summary>
            /// The place slots are typed DateValue, so birth, death and burial places are carried
            /// in the same type as dates.
            /// </summary>
            private FamilyTreeLoader2.DateValue birthPlaceRecord; 
            private int birthPlaceCode; 
            private int birthPlaceSubCode; 
            private FamilyTreeLoader2.DateValue deathDate; 
            private int deathDateCode; 
            private int deathDateSubCode; 
            private FamilyTreeLoader2.DateValue deathPlaceRecord; 
            private int deathPlaceCode; 
            private int deathPlaceSubCode; 
            private FamilyTreeLoader2.DateValue burialRecord; 
            private int burialCode; 
            private int burialSubCode; 
            /// <summary>
            /// The bool fields isLiving and isConfidential start as false. Their setters are
            /// internal while their getters are public.
            /// </summary>
            private bool isLiving; 
            private FamilyTreeLoader2.DateValue burialPlaceRecord; 
            private int burialPlaceCode; 
            private int burialPlaceSubCode; 
            private bool isConfidential; 
            private int sourceCode; 
            private int recordOrder; 
            /// <summary>
            /// Guid is a struct, so uniqueId always holds a value and is never null.
            /// </summary>
            private System.Guid uniqueId; 
            private int noteValue; 
            private int citationValue; 
            private int citationSubCode; 
            private int multimediaValue; 
            private int additionalValue; 
            private System.DateTime createdAt; 
            private System.DateTime modifiedAt; 
            /// <summary>
            /// Being static, this one slot is shared by every EventRecord rather than held per
            /// record. Because it is typed object, any reader must cast it to the type it expects.
            /// </summary>
            internal static object cachedInstance; 
            public string Sex
            { 
                get 
                {  
                    return sex; 
                } 
                set 
                { 
                    sex = value; 
                } 
            }

            /// <summary>
            /// The getter returns the stored reference itself, so changes made through the returned
            /// DateValue appear in this record and in any other holder of the same object.
            /// </summary>
            public FamilyTreeLoader2.DateValue BirthDate
            { 
                get 
                {  
                    return birthDate; 
                } 
                set 
                { 
                    birthDate = value; 
                } 
            }

            /// <summary>
            /// Setting the birth code does not touch birthDateSubCode or the BirthDate reference.
            /// Keeping a group consistent is up to the caller.
            /// </summary>
            public int GetBirthDateCode() 
            { 
                return birthDateCode; 
            }

            public void SetBirthDateCode(int a) 
            { 
                birthDateCode = a; 
            }

            public int GetBirthDateSubCode() 
            { 
                return birthDateSubCode; 
            }

            public void SetBirthDateSubCode(int a) 
            { 
                birthDateSubCode = a; 
            }

            public FamilyTreeLoader2.DateValue GetBirthPlaceRecord() 
            { 
                return birthPlaceRecord; 
            }

            public void SetBirthPlaceRecord(FamilyTreeLoader2.DateValue a) 
            { 
                birthPlaceRecord = a; 
            }

            public int GetBirthPlaceCode() 
            { 
                return birthPlaceCode; 
            }

            public void SetBirthPlaceCode(int a) 
            { 
                birthPlaceCode = a; 
            }

            public int GetBirthPlaceSubCode() 
            { 
                return birthPlaceSubCode; 
            }

            public void SetBirthPlaceSubCode(int a) 
            { 
                birthPlaceSubCode = a; 
            }

            /// <summary>
            /// DeathDate is a property while the other death fields use method pairs. Both forms
            /// are plain stores of their own fields.
            /// </summary>
            public FamilyTreeLoader2.DateValue DeathDate
            { 
                get 
                {  
                    return deathDate; 
                } 
                set 
                { 
                    deathDate = value; 
                } 
            }

            public int GetDeathDateCode() 
            { 
                return deathDateCode; 
            }

            public void SetDeathDateCode(int a) 
            { 
                deathDateCode = a; 
            }

            public int GetDeathDateSubCode() 
            { 
                return deathDateSubCode; 
            }

            public void SetDeathDateSubCode(int a) 
            { 
                deathDateSubCode = a; 
            }

            public FamilyTreeLoader2.DateValue GetDeathPlaceRecord() 
            { 
                return deathPlaceRecord; 
            }

            public void SetDeathPlaceRecord(FamilyTreeLoader2.DateValue a) 
            { 
                deathPlaceRecord = a; 
            }

            public int GetDeathPlaceCode() 
            { 
                return deathPlaceCode; 
            }

            public void SetDeathPlaceCode(int a) 
            { 
                deathPlaceCode = a; 
            }

            public int GetDeathPlaceSubCode() 
            { 
                return deathPlaceSubCode; 
            }

            public void SetDeathPlaceSubCode(int a) 
            { 
                deathPlaceSubCode = a; 
            }

            /// <summary>
            /// The burial slot follows the same three-field pattern, backed by burialRecord,
            /// burialCode and burialSubCode.
            /// </summary>
            public FamilyTreeLoader2.DateValue GetBurialRecord() 
            { 
                return burialRecord; 
            }

            public void SetBurialRecord(FamilyTreeLoader2.DateValue a) 
            { 
                burialRecord = a; 
            }

            public int GetBurialCode() 
            { 
                return burialCode; 
            }

            public void SetBurialCode(int a) 
            { 
                burialCode = a; 
            }

            public int GetBurialSubCode() 
            { 
                return burialSubCode; 
            }

            public void SetBurialSubCode(int a) 
            { 
                burialSubCode = a; 
            }

            /// <summary>
            /// The result is only the stored flag and is not derived from DeathDate or the burial
            /// fields, so it can disagree with them if they are set inconsistently.
            /// </summary>
            public bool GetIsLiving() 
            { 
                return isLiving; 
            }

            internal void SetIsLiving(bool a) 
            { 
                isLiving = a; 
            }

            public FamilyTreeLoader2.DateValue GetBurialPlaceRecord() 
            { 
                return burialPlaceRecord; 
            }

            public void SetBurialPlaceRecord(FamilyTreeLoader2.DateValue a) 
            { 
                burialPlaceRecord = a; 
            }

            public int GetBurialPlaceCode() 
            { 
                return burialPlaceCode; 
            }

            public void SetBurialPlaceCode(int a) 
            { 
                burialPlaceCode = a; 
            }

            public int GetBurialPlaceSubCode() 
            { 
                return burialPlaceSubCode; 
            }

            public void SetBurialPlaceSubCode(int a) 
            { 
                burialPlaceSubCode = a; 
            }

            /// <summary>
            /// Confidentiality is read from the stored flag alone. Nothing in this record acts on
            /// it.
            /// </summary>
            public bool GetIsConfidential() 
            { 
                return isConfidential; 
            }

            internal void SetIsConfidential(bool a) 
            { 
                isConfidential = a; 
            }

            /// <summary>
            /// The source code is a raw int, stored without any lookup or range check.
            /// </summary>
            public int GetSourceCode() 
            { 
                return sourceCode; 
            }

            public void SetSourceCode(int a) 
            { 
                sourceCode = a; 
            }

            /// <summary>
            /// The record order is a plain int with no uniqueness check, so two records can share
            /// the same order.
            /// </summary>
            public int GetRecordOrder() 
            { 
                return recordOrder; 
            }

            public void SetRecordOrder(int a) 
            { 
                recordOrder = a; 
            }

            public System.Guid GetUniqueId() 
            { 
                return uniqueId; 
            }

            public void SetUniqueId(System.Guid a) 
            { 
                uniqueId = a; 
            }

            /// <summary>
            /// Note, Citation and Multimedia are ints rather than object references, so each one
            /// holds a number and not the linked item.
            /// </summary>
            public int Note
            { 
                get 
                {  
                    return noteValue; 
                } 
                set 
                { 
                    noteValue = value; 
                } 
            }

            public int Citation
            { 
                get 
                {  
                    return citationValue; 
                } 
                set 
                { 
                    citationValue = value; 
                } 
            }

            /// <summary>
            /// The citation subcode is stored separately from Citation. Changing one leaves the
            /// other as it was.
            /// </summary>
            public int GetCitationSubCode() 
            { 
                return citationSubCode; 
            }

            public void SetCitationSubCode(int a) 
            { 
                citationSubCode = a; 
            }

            /// <summary>
            /// Multimedia is a plain int property backed by multimediaValue, stored exactly as
            /// given.
            /// </summary>
            public int Multimedia
            { 
                get 
                {  
                    return multimediaValue; 
                } 
                set 
                { 
                    multimediaValue = value; 
                } 
            }
        } 
    }
}
