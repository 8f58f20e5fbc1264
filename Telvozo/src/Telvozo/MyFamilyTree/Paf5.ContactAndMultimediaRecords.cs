/*
 * Gives the nested contact record property accessors over its backing fields and defines a
 * multimedia record as a plain bag of settable values; neither type has logic or validation here.
 */
using LiteDB;

namespace Telvozo.MyFamilyTree
{
    partial class Paf5
    {
        partial class ContactRecord
        {
            public string AddressLine2 { get { return addressLine2; } set { addressLine2 = value; } }
            public string City { get { return city; } set { city = value; } }
            public string State { get { return state; } set { state = value; } }
            public string PostalCode { get { return postalCode; } set { postalCode = value; } }
            public string Country { get { return country; } set { country = value; } }
            public string Phone { get { return phone; } set { phone = value; } }
            public string Email { get { return email; } set { email = value; } }
            /// <summary>
            /// ContactFor reads and writes the note field, so setting it changes that same stored
            /// value.
            /// </summary>
            public string ContactFor { get { return note; } set { note = value; } }
            public bool IsActive { get { return isPrivate; } set { isPrivate = value; } }
        }
        /// <summary>
        /// Every property is an unchecked auto-property, so a null string or any integer is stored
        /// exactly as given.
        /// </summary>
        class MultimediaRecord
        {
            /// <summary>
            /// Link and LinkType are independent integers; nothing here ties them together or
            /// limits their range.
            /// </summary>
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
