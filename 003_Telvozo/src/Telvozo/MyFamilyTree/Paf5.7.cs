using LiteDB;

namespace Telvozo.MyFamilyTree
{
    partial class Paf5
    {
        partial class ContactRecord
        {
            /// <summary>
            /// Each property passes its value straight to its backing field without trimming or
            /// validation, so null or empty strings are kept as given.
            /// </summary>
            public string City { get { return mpv; } set { mpv = value; } }
            public string State { get { return mpw; } set { mpw = value; } }
            public string PostalCode { get { return mpx; } set { mpx = value; } }
            public string Country { get { return mpy; } set { mpy = value; } }
            public string Phone { get { return mpz; } set { mpz = value; } }
            public string Email { get { return mqa; } set { mqa = value; } }
            public string ContactFor { get { return mqb; } set { mqb = value; } }
            public bool IsActive { get { return mqc; } set { mqc = value; } }
        }
        /// <summary>
        /// Until assigned, the int properties read zero and the string properties read null, so a
        /// missing value and an explicit zero look the same.
        /// </summary>
        class MultimediaRecord
        {
            public int Link { get; set; }
            public int Sort { get; set; }
            public int MultimediaType { get; set; }
            public string FileName { get; set; }
            public string Caption { get; set; }
            public string Description { get; set; }
            public string PhotoTag360 { get; set; }
            public string PhotoTag360Back { get; set; }
            public int LinkType { get; set; }
        }
    }
}
