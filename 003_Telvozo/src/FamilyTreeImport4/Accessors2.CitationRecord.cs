namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// One 127-byte citation: the active flag, the actual text id, the page text, the date,
        /// the comments id, the media and source numbers, the number of the next citation of the
        /// chain (bnme), and two more numbers.
        /// </summary>
        private partial class CitationRecord
        {
            private static object currentDetail;

            private bool isActive;

            private int text;

            private string detail;

            private DateValue date;

            private int comments;

            private int multimedia;

            private int source;

            private int bnme;

            private int loanCount;

            private int personValue;

            public int Text
            {
                get
                {
                    return this.text;
                }
                set
                {
                    this.text = value;
                }
            }

            public string GetDetail()
            {
                return this.detail;
            }

            public void SetText(string value)
            {
                this.detail = value;
            }

            public DateValue Date
            {
                get
                {
                    return this.date;
                }
                set
                {
                    this.date = value;
                }
            }

            public int Comments
            {
                get
                {
                    return this.comments;
                }
                set
                {
                    this.comments = value;
                }
            }

            public int Multimedia
            {
                get
                {
                    return this.multimedia;
                }
                set
                {
                    this.multimedia = value;
                }
            }

            public int Source
            {
                get
                {
                    return this.source;
                }
                set
                {
                    this.source = value;
                }
            }

            public int GetRenewalCount()
            {
                return bnme;
            }
        }
    }
}
