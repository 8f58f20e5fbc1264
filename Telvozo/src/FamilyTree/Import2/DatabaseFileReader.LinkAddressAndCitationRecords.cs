/*
 * Holds the values of several kinds of imported records as plain objects nested inside
 * DatabaseFileReader. Each class stores its own private fields and exposes them through matching
 * property accessors or Get/Set method pairs. No member converts, checks or links values, so a
 * read always returns the last value written. Before any write, a read returns the field's
 * default: 0 for an int, null for a string, and the default of DateValue. Instances share no
 * state, and their members can be called in any order.
 */
namespace FamilyTree.Import2
{
    internal partial class DatabaseFileReader
    {
        private partial class FamilyRecord
        {
            /// <summary>
            /// Stores the text in marriageNote as given and replaces any earlier value. A null or
            /// empty string is kept as it is.
            /// </summary>
            public void SetNoteText(string text)
            {
                this.marriageNote = text;
            }

            /// <summary>
            /// Returns the DateValue most recently assigned, or the default for DateValue if
            /// nothing has been set. The setter accepts any value without comparing it to other
            /// dates on the record.
            /// </summary>
            public DatabaseFileReader.DateValue DivorceDate
            {
                get
                {
                    return this.divorceDate;
                }
                set
                {
                    this.divorceDate = value;
                }
            }

            /// <summary>
            /// Reads divorceNote, which is the same field SetPlaceText writes, so text passed to
            /// SetPlaceText comes back here unchanged. This string is separate from the integer
            /// behind Place.
            /// </summary>
            public string GetPlaceText()
            {
                return this.divorceNote;
            }

            public void SetPlaceText(string text)
            {
                this.divorceNote = text;
            }

            /// <summary>
            /// Holds an integer code in placeCode with no range check. Because the field starts at
            /// 0, a record whose code was never set cannot be told apart from one set to 0.
            /// </summary>
            public int Place
            {
                get
                {
                    return this.placeCode;
                }
                set
                {
                    this.placeCode = value;
                }
            }
        }

        /// <summary>
        /// A small record holding two integer keys, Id and Link, plus an ordering number, a rank
        /// and free comment text. Nothing in the class relates Id to Link or checks either one.
        /// </summary>
        private class LinkRecord
        {
            public int Id
            {
                get
                {
                    return this.idValue;
                }
                set
                {
                    this.idValue = value;
                }
            }

            public int Link
            {
                get
                {
                    return this.linkValue;
                }
                set
                {
                    this.linkValue = value;
                }
            }

            /// <summary>
            /// The sequence number and rank are exposed only through Get/Set method pairs. Negative
            /// values are stored as given, and duplicate numbers on different records are not
            /// detected here.
            /// </summary>
            public int GetSequenceNumber()
            {
                return this.sequenceNumber;
            }

            public void SetSequenceNumber(int value)
            {
                this.sequenceNumber = value;
            }

            public int GetRank()
            {
                return this.rank;
            }

            public void SetRank(int value)
            {
                this.rank = value;
            }

            /// <summary>
            /// On this class Comment is a string. On ResidenceRecord and AddressRecord the member
            /// named Comment is an int, so code that copies between these types cannot assign one
            /// to the other directly.
            /// </summary>
            public string Comment
            {
                get
                {
                    return this.commentText;
                }
                set
                {
                    this.commentText = value;
                }
            }

            /// <summary>
            /// The int fields start at 0 and commentText starts as null until a setter runs.
            /// </summary>
            private int idValue;

            private int linkValue;

            private int sequenceNumber;

            private int rank;

            private string commentText;
        }

        /// <summary>
        /// Holds one residence-style entry: Id and Link keys, a sort order, an integer Comment, a
        /// start and end date, three integer settings (kind code, priority, weight), two address
        /// lines and region, city and country text. Address lines use properties, while the other
        /// text fields use Get/Set method pairs. Both forms simply read or write the field.
        /// </summary>
        private class ResidenceRecord
        {
            public int Id
            {
                get
                {
                    return this.idValue;
                }
                set
                {
                    this.idValue = value;
                }
            }

            public int Link
            {
                get
                {
                    return this.linkValue;
                }
                set
                {
                    this.linkValue = value;
                }
            }

            /// <summary>
            /// The sort order is stored as given. Ties and gaps between records are not resolved by
            /// this class.
            /// </summary>
            public int GetSortOrder()
            {
                return this.sortOrder;
            }

            public void SetSortOrder(int value)
            {
                this.sortOrder = value;
            }

            /// <summary>
            /// Stores an integer, not text, so any comment content has to be looked up through this
            /// number by other code.
            /// </summary>
            public int Comment
            {
                get
                {
                    return this.commentValue;
                }
                set
                {
                    this.commentValue = value;
                }
            }

            /// <summary>
            /// StartDate and EndDate are independent, and nothing checks that the start comes
            /// before the end. Either one may stay at its default while the other is set.
            /// </summary>
            public DatabaseFileReader.DateValue StartDate
            {
                get
                {
                    return this.startDateValue;
                }
                set
                {
                    this.startDateValue = value;
                }
            }

            public DatabaseFileReader.DateValue EndDate
            {
                get
                {
                    return this.endDateValue;
                }
                set
                {
                    this.endDateValue = value;
                }
            }

            /// <summary>
            /// The kind code, priority and weight are raw integers with no range check. For
            /// example, SetPriority(-5) stores -5 and GetPriority then returns -5.
            /// </summary>
            public int GetKindCode()
            {
                return this.kindCode;
            }

            public void SetKindCode(int value)
            {
                this.kindCode = value;
            }

            public int GetPriority()
            {
                return this.priority;
            }

            public void SetPriority(int value)
            {
                this.priority = value;
            }

            public int GetWeight()
            {
                return this.weight;
            }

            public void SetWeight(int value)
            {
                this.weight = value;
            }

            public string Address1
            {
                get
                {
                    return this.address1Text;
                }
                set
                {
                    this.address1Text = value;
                }
            }

            public string Address2
            {
                get
                {
                    return this.address2Text;
                }
                set
                {
                    this.address2Text = value;
                }
            }

            /// <summary>
            /// Region, city and country text are stored exactly as passed, including null.
            /// </summary>
            public string GetRegionText()
            {
                return this.regionText;
            }

            public void SetRegionText(string text)
            {
                this.regionText = text;
            }

            public string GetCityText()
            {
                return this.cityText;
            }

            public void SetCityText(string text)
            {
                this.cityText = text;
            }

            public string GetCountryText()
            {
                return this.countryText;
            }

            public void SetCountryText(string text)
            {
                this.countryText = text;
            }

            /// <summary>
            /// Every field starts at its default value: 0 for the ints, the DateValue default for
            /// the dates, and null for the strings.
            /// </summary>
            private int idValue;

            private int linkValue;

            private int sortOrder;

            private int commentValue;

            private DatabaseFileReader.DateValue startDateValue;

            private DatabaseFileReader.DateValue endDateValue;

            private int kindCode;

            private int priority;

            private int weight;

            private string address1Text;

            private string address2Text;

            private string regionText;

            private string cityText;

            private string countryText;
        }

        /// <summary>
        /// Holds an address-style entry. It shares Id, Link, an integer Comment, the date pair and
        /// the two address lines with ResidenceRecord. Unlike that class, it adds a phone number
        /// and a postal code and has a rank, but it has no sort order, kind, priority or weight.
        /// Its state name takes the place of ResidenceRecord's region text.
        /// </summary>
        private class AddressRecord
        {
            public int Id
            {
                get
                {
                    return this.idValue;
                }
                set
                {
                    this.idValue = value;
                }
            }

            public int Link
            {
                get
                {
                    return this.linkValue;
                }
                set
                {
                    this.linkValue = value;
                }
            }

            public int GetRank()
            {
                return this.rank;
            }

            public void SetRank(int value)
            {
                this.rank = value;
            }

            public int Comment
            {
                get
                {
                    return this.commentValue;
                }
                set
                {
                    this.commentValue = value;
                }
            }

            public DatabaseFileReader.DateValue StartDate
            {
                get
                {
                    return this.startDateValue;
                }
                set
                {
                    this.startDateValue = value;
                }
            }

            public DatabaseFileReader.DateValue EndDate
            {
                get
                {
                    return this.endDateValue;
                }
                set
                {
                    this.endDateValue = value;
                }
            }

            /// <summary>
            /// The phone number is kept as a plain string and is not parsed or reformatted.
            /// </summary>
            public string Phone
            {
                get
                {
                    return this.phoneNumber;
                }
                set
                {
                    this.phoneNumber = value;
                }
            }

            public string Address1
            {
                get
                {
                    return this.address1Text;
                }
                set
                {
                    this.address1Text = value;
                }
            }

            public string Address2
            {
                get
                {
                    return this.address2Text;
                }
                set
                {
                    this.address2Text = value;
                }
            }

            public string GetCityName()
            {
                return this.cityName;
            }

            public void SetCityName(string text)
            {
                this.cityName = text;
            }

            /// <summary>
            /// The postal code is kept as a string, so characters such as leading zeros or letters
            /// come back exactly as they were set.
            /// </summary>
            public string GetPostalCode()
            {
                return this.postalCode;
            }

            public void SetPostalCode(string text)
            {
                this.postalCode = text;
            }

            public string GetStateName()
            {
                return this.stateName;
            }

            public void SetStateName(string text)
            {
                this.stateName = text;
            }

            public string GetCountryName()
            {
                return this.countryName;
            }

            public void SetCountryName(string text)
            {
                this.countryName = text;
            }

            /// <summary>
            /// The ints default to 0 and the strings to null, and the dates take DateValue's
            /// default until they are assigned.
            /// </summary>
            private int idValue;

            private int linkValue;

            private int rank;

            private int commentValue;

            private DatabaseFileReader.DateValue startDateValue;

            private DatabaseFileReader.DateValue endDateValue;

            private string phoneNumber;

            private string address1Text;

            private string address2Text;

            private string cityName;

            private string postalCode;

            private string stateName;

            private string countryName;
        }

        /// <summary>
        /// Pairs a source text with a citation text under the usual Id and Link keys. The two
        /// strings are independent, so either can be set without the other.
        /// </summary>
        private class CitationRecord
        {
            public int Id
            {
                get
                {
                    return this.idValue;
                }
                set
                {
                    this.idValue = value;
                }
            }

            public int Link
            {
                get
                {
                    return this.linkValue;
                }
                set
                {
                    this.linkValue = value;
                }
            }

            public string GetSourceText()
            {
                return this.sourceText;
            }

            public void SetSourceText(string text)
            {
                this.sourceText = text;
            }

            public string GetCitationText()
            {
                return this.citationText;
            }

            public void SetCitationText(string text)
            {
                this.citationText = text;
            }

            private int idValue;

            private int linkValue;

            private string sourceText;

            private string citationText;
        }

        /// <summary>
        /// Holds an event entry with Id, Link, a sequence number and a place string. Here Place is
        /// text, whereas FamilyRecord.Place is an integer code.
        /// </summary>
        private class EventRecord
        {
            public int Id
            {
                get
                {
                    return this.idValue;
                }
                set
                {
                    this.idValue = value;
                }
            }

            public int Link
            {
                get
                {
                    return this.linkValue;
                }
                set
                {
                    this.linkValue = value;
                }
            }

            /// <summary>
            /// The sequence number is stored unchecked, and its default is 0 until SetSequence is
            /// called.
            /// </summary>
            public int GetSequence()
            {
                return this.sequence;
            }

            public void SetSequence(int value)
            {
                this.sequence = value;
            }

            public string Place
            {
                get
                {
                    return this.placeText;
                }
                set
                {
                    this.placeText = value;
                }
            }

            private int idValue;

            private int linkValue;

            private int sequence;

            private string placeText;
        }

        private partial class LinkedRecord
        {
            /// <summary>
            /// Gives LinkedRecord the same Id and Link pair of integer keys found on the other
            /// record classes, each backed by its own field.
            /// </summary>
            public int Id
            {
                get
                {
                    return this.idValue;
                }
                set
                {
                    this.idValue = value;
                }
            }

            public int Link
            {
                get
                {
                    return this.linkValue;
                }
                set
                {
                    this.linkValue = value;
                }
            }

            /// <summary>
            /// Both keys start at 0 until they are assigned.
            /// </summary>
            private int idValue;

            private int linkValue;
        }
    }
}
