/*
 * Holds the values of dated records as plain mutable objects nested in DatabaseFileReader. A
 * shared base type carries three integers, and five derived types each add their own dates and
 * text, so any of them can be passed where the base is expected and still keep those integers.
 * Every member only stores or returns a field, with no checks, conversion or required order of
 * calls, so values come back exactly as they were set. A field that is never set keeps its
 * default: zero for integers, null for strings, and the default of DateValue for dates.
 */
namespace FamilyTree.Import2
{
    partial class DatabaseFileReader
    {
        private partial class LinkedRecord
        {
            /// <summary>
            /// Reached only through GetCode and SetCode rather than a property, so any caller that
            /// reads or writes it must use that method pair.
            /// </summary>
            private int code;
            private int address;
            /// <summary>
            /// Stored as an integer, not text, so Comment holds a number and starts at zero like
            /// the other two fields.
            /// </summary>
            private int comment;

            public int GetCode()
            {
                return code;
            }

            /// <summary>
            /// Accepts any int, including zero or negative values, and overwrites the previous code
            /// with no check.
            /// </summary>
            public void SetCode(int a)
            {
                code = a;
            }

            /// <summary>
            /// Address is a plain read-write property; nothing keeps it in step with the code or
            /// comment values.
            /// </summary>
            public int Address
            {
                get
                {
                    return address;
                }

                set
                {
                    address = value;
                }
            }

            public int Comment
            {
                get
                {
                    return comment;
                }

                set
                {
                    comment = value;
                }
            }
        }

        /// <summary>
        /// Adds importance, a date with a separate status string, remark, place and sequence on top
        /// of the three inherited integers.
        /// </summary>
        private class DatedEventRecord : DatabaseFileReader.LinkedRecord
        {
            private int importance;
            private DatabaseFileReader.DateValue date;
            /// <summary>
            /// Kept apart from Date, so the status text and the DateValue can disagree; nothing
            /// here ties one to the other.
            /// </summary>
            private string dateStatus;
            private string remark;
            private string place;
            private int sequence;

            /// <summary>
            /// Importance accepts any int with no range check, so ordering or filtering by it is
            /// left to the code that reads it.
            /// </summary>
            public int Importance
            {
                get
                {
                    return importance;
                }

                set
                {
                    importance = value;
                }
            }

            public DatabaseFileReader.DateValue Date
            {
                get
                {
                    return date;
                }

                set
                {
                    date = value;
                }
            }

            public string DateStatus
            {
                get
                {
                    return dateStatus;
                }

                set
                {
                    dateStatus = value;
                }
            }

            /// <summary>
            /// Remark and sequence use Get/Set methods while the other fields here are properties,
            /// so an object initializer can set the properties but not these two.
            /// </summary>
            public string GetRemark()
            {
                return remark;
            }

            public void SetRemark(string a)
            {
                remark = a;
            }

            public string Place
            {
                get
                {
                    return place;
                }

                set
                {
                    place = value;
                }
            }

            /// <summary>
            /// Returns zero when SetSequence was never called, so an unset sequence cannot be told
            /// apart from an explicit zero.
            /// </summary>
            public int GetSequence()
            {
                return sequence;
            }

            public void SetSequence(int a)
            {
                sequence = a;
            }
        }

        /// <summary>
        /// Holds a start and end date plus level, tag, label and summary text; no check is made
        /// that the start comes before the end.
        /// </summary>
        private class ErrorBuffer : DatabaseFileReader.LinkedRecord
        {
            private DatabaseFileReader.DateValue start;
            private DatabaseFileReader.DateValue end;
            private string levelText;
            private string tag;
            private string label;
            private string summary;

            public DatabaseFileReader.DateValue StartDate
            {
                get
                {
                    return start;
                }

                set
                {
                    start = value;
                }
            }

            public DatabaseFileReader.DateValue EndDate
            {
                get
                {
                    return end;
                }

                set
                {
                    end = value;
                }
            }

            /// <summary>
            /// Level is stored as text rather than a number, so any string is accepted and null is
            /// returned when it was never set.
            /// </summary>
            public string Level
            {
                get
                {
                    return levelText;
                }

                set
                {
                    levelText = value;
                }
            }

            /// <summary>
            /// Tag, label and summary are reached only through method pairs, unlike the two dates
            /// and Level, which are properties.
            /// </summary>
            public string GetTag()
            {
                return tag;
            }

            public void SetTag(string a)
            {
                tag = a;
            }

            public string GetLabel()
            {
                return label;
            }

            public void SetLabel(string a)
            {
                label = a;
            }

            public string GetSummary()
            {
                return summary;
            }

            public void SetSummary(string a)
            {
                summary = a;
            }
        }

        /// <summary>
        /// Keeps a date range and one title string; each end is stored on its own, so either may
        /// stay at its default if only one is set.
        /// </summary>
        private class TitleRecord : DatabaseFileReader.LinkedRecord
        {
            private DatabaseFileReader.DateValue start;
            private DatabaseFileReader.DateValue end;
            private string titleText;

            public DatabaseFileReader.DateValue StartDate
            {
                get
                {
                    return start;
                }

                set
                {
                    start = value;
                }
            }

            public DatabaseFileReader.DateValue EndDate
            {
                get
                {
                    return end;
                }

                set
                {
                    end = value;
                }
            }

            public string Title
            {
                get
                {
                    return titleText;
                }

                set
                {
                    titleText = value;
                }
            }
        }

        /// <summary>
        /// Pairs a date range with rank and status text, all set independently, so a record can
        /// carry a rank with no dates or dates with no rank.
        /// </summary>
        private class MilitaryRecord : DatabaseFileReader.LinkedRecord
        {
            private DatabaseFileReader.DateValue start;
            private DatabaseFileReader.DateValue end;
            private string rankText;
            private string statusText;

            public DatabaseFileReader.DateValue StartDate
            {
                get
                {
                    return start;
                }

                set
                {
                    start = value;
                }
            }

            public DatabaseFileReader.DateValue EndDate
            {
                get
                {
                    return end;
                }

                set
                {
                    end = value;
                }
            }

            public string Rank
            {
                get
                {
                    return rankText;
                }

                set
                {
                    rankText = value;
                }
            }

            /// <summary>
            /// Status accepts any string, including null; nothing limits it to a fixed set of
            /// values.
            /// </summary>
            public string Status
            {
                get
                {
                    return statusText;
                }

                set
                {
                    statusText = value;
                }
            }
        }

        /// <summary>
        /// Period record for a diagnosis and its status. It has the same shape as MilitaryRecord, so code
        /// that handles one of these types can usually be mirrored for the other.
        /// </summary>
        private class DiagnosisPeriod : DatabaseFileReader.LinkedRecord
        {
            private DatabaseFileReader.DateValue start;
            private DatabaseFileReader.DateValue end;
            private string diagnosisText;
            private string statusText;

            public DatabaseFileReader.DateValue StartDate
            {
                get
                {
                    return start;
                }

                set
                {
                    start = value;
                }
            }

            public DatabaseFileReader.DateValue EndDate
            {
                get
                {
                    return end;
                }

                set
                {
                    end = value;
                }
            }

            public string Diagnosis
            {
                get
                {
                    return diagnosisText;
                }

                set
                {
                    diagnosisText = value;
                }
            }

            /// <summary>
            /// Like the other text fields, Status is stored and returned unchanged, with no
            /// trimming, case change or validation.
            /// </summary>
            public string Status
            {
                get
                {
                    return statusText;
                }

                set
                {
                    statusText = value;
                }
            }
        }
    }
}
