namespace MyFamilyTree.Identifiers
{
    /// <summary>
    /// The GEDCOM tags and values the GEDCOM writer (GedcomFileWriter) puts on its lines, as its
    /// plain-named twin Telvozo.MyFamilyTree.GedcomExport writes them.
    /// </summary>
    internal static class Strings
    {
        internal const string Age = "AGE";
        internal const string Infant = "INFANT";
        internal const string Stillborn = "STILLBORN";
        internal const string Child = "CHILD";
        internal const string GreaterThanAgetAtEventPrefixText = ">";
        internal const string LessThanAgeAtEventPrefixText = "<";
        /// <summary>Prefix, years, months and days: ">5y 3m 0d".</summary>
        internal const string AgeAtEventFormat = "{0}{1}y {2}m {3}d";

        internal const string Place = "PLAC";
        internal const string Coordinates = "MAP";
        internal const string Latitude = "LATI";
        internal const string Longitude = "LONG";

        internal const string LdsBaptismTag = "BAPL";
        internal const string LdsConfirmationTag = "CONL";
        internal const string LdsEndowmentTag = "ENDL";
        internal const string LdsInitiatoryTag = "_ENDL";
        internal const string LdsSpouseSealingTag = "SLGS";
        internal const string LdsChildSealingTag = "SLGC";
        /// <summary>The name of the "none" member of the LDS status and temple enums.</summary>
        internal const string StatusNone = "None";
        internal const string TempleNone = "None";
        internal const string Status = "STAT";
        internal const string Temple = "TEMP";
        internal const string Date = "DATE";
        internal const string StatusDateFormat = "dd MMM yyyy";
        internal const string StatusDateCulture = "en-US";
        /// <summary>The child-to-family link of a child sealing.</summary>
        internal const string Person = "FAMC";

        /// <summary>Put before the address and contact tags of a current address.</summary>
        internal const string CurrentAddress = "_";
        internal const string Address = "ADDR";
        internal const string Continued = "CONT";
        internal const string Line1 = "ADR1";
        internal const string Line2 = "ADR2";
        internal const string Line3 = "ADR3";
        internal const string City = "CITY";
        internal const string StateProvinceTerritory = "STAE";
        internal const string PostalCode = "POST";
        internal const string Country = "CTRY";
        internal const string ContactName = "_CONTACT";
        internal const string Phone = "PHON";
        internal const string Email = "EMAIL";
        internal const string Fax = "FAX";
        internal const string Website = "WWW";

        internal const string Sex = "SEX";
        internal const string SexMale = "MALE";
        internal const string SexFemale = "FEMALE";
        internal const string SexUnknown = "UNKNOWN";
        internal const string SexOther = "OTHER";
        internal const string SexIntersex = "INTERSEX";

        internal const string Privacy = "RESN";
        internal const string Private = "privacy";
        internal const string ReadOnly = "locked";
        internal const string PrivateAndReadOnly = "confidential";

        /// <summary>The note line, one level below a chart note, that links it to the chart note record.</summary>
        internal const string Attachment = "NOTE";
        internal const string AttachmentValue = "@N1@";
    }
}
