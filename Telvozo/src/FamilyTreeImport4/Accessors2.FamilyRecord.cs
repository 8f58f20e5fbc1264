namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// One 110-byte family record of the file: the husband and wife numbers, the marriage date,
        /// the sealing date and the place, source and note numbers read beside them. Every field
        /// stays at its default until the reader sets it.
        /// </summary>
        private class FamilyRecord
        {
            private int husband;
            public int Husband
            {
                get
                {
                    return husband;
                }
                set
                {
                    husband = value;
                }
            }
            private int wife;
            public int Wife
            {
                get
                {
                    return wife;
                }
                set
                {
                    wife = value;
                }
            }
            private int order;
            public int GetOrder()
            {
                return order;
            }
            public void SetOrder(int a)
            {
                order = a;
            }
            private DateValue marriageDate;
            public DateValue MarriageDate
            {
                get
                {
                    return marriageDate;
                }
                set
                {
                    marriageDate = value;
                }
            }
            private int partnerCount;
            public int GetPartnerCount()
            {
                return partnerCount;
            }
            public void SetPartnerCount(int a)
            {
                partnerCount = a;
            }
            private int pageNumber;
            public int GetPageNumber()
            {
                return pageNumber;
            }
            public void SetPageNumber(int a)
            {
                pageNumber = a;
            }
            private int childCount;
            public int GetChildCount()
            {
                return childCount;
            }
            public void SetChildCount(int a)
            {
                childCount = a;
            }
            private int startDay;
            public int GetStartDay()
            {
                return startDay;
            }
            public void SetStartDay(int a)
            {
                startDay = a;
            }
            private int endDay;
            public int GetEndDay()
            {
                return endDay;
            }
            public void SetEndDay(int a)
            {
                endDay = a;
            }
            private int endMonth;
            public int GetEndMonth()
            {
                return endMonth;
            }
            public void SetEndMonth(int a)
            {
                endMonth = a;
            }
            private DateValue location;
            public DateValue GetLocation()
            {
                return location;
            }
            public void SetLocation(DateValue a)
            {
                location = a;
            }
            private int changeCount;
            public int GetChangeCount()
            {
                return changeCount;
            }
            public void SetChangeCount(int a)
            {
                changeCount = a;
            }
            private int eventValue;
            public int Event
            {
                get
                {
                    return eventValue;
                }
                set
                {
                    eventValue = value;
                }
            }
            private int citation;
            public int Citation
            {
                get
                {
                    return citation;
                }
                set
                {
                    citation = value;
                }
            }
            private string divorced;
            public string Divorced
            {
                get
                {
                    return divorced;
                }
                set
                {
                    divorced = value;
                }
            }
            private int note;
            public int Note
            {
                get
                {
                    return note;
                }
                set
                {
                    note = value;
                }
            }
        }
    }
}
