using System;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A postal address with phone, e-mail, fax and web site; multi-line values keep their lines.
    /// </summary>
    [Serializable]
    public class Address : ObjectBase
    {
        /// <summary>The address lines as one text.</summary>
        public string Details { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Website { get; set; }
        [XmlIgnore]
        public string WWW { get => Website; set => Website = value; }
        public string ContactName { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string ObsoleteContactName { get; set; }
        public string ObsoleteLine1 { get; set; }
        public string ObsoleteLine2 { get; set; }
        public string ObsoleteLine3 { get; set; }
        public string ObsoleteCity { get; set; }
        public string ObsoleteState { get; set; }
        public string ObsoleteCountry { get; set; }
        public string ObsoletePostalCode { get; set; }

        private string[] Parts => new[] { ContactName, Details, Line1, Line2, Line3, City, State, PostalCode, Country, Phone, Email, Fax, Website };

        /// <summary><c>true</c> when no field holds more than white space.</summary>
        [XmlIgnore]
        public bool IsEmpty => Parts.All(string.IsNullOrWhiteSpace);

        /// <summary>
        /// The non-blank fields on one line, separated by commas; the lines of a multi-line field
        /// are joined the same way.
        /// </summary>
        [XmlIgnore]
        public string TextSummary => string.Join(", ", Parts.Where(p => !string.IsNullOrWhiteSpace(p))
            .SelectMany(p => p.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            .Select(p => p.Trim()).Where(p => p.Length > 0));
    }
}
