using System;

namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// The accessors of the person record's later fields: the date at offset 196, the ints from
        /// offset 184 to 234, the created and changed times and the two texts at the end.
        /// </summary>
        private partial class PersonRecord
        {
            public void SetRecordNumber(int a)
            {
                this.recordNumber = a;
            }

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

            public int GetBirthYear2()
            {
                return this.intValue1;
            }

            public void SetBirthYear2(int a)
            {
                this.intValue1 = a;
            }

            public void SetDeathYear2(int a)
            {
                this.deathYear2 = a;
            }

            public void SetBurialYear2(int a)
            {
                this.intValue2 = a;
            }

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

            public string GetGivenName()
            {
                return this.givenName;
            }

            public void SetGivenName(string a)
            {
                this.givenName = a;
            }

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
