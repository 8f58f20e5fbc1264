using System;
using Telvozo;
using System.Text;
using System.Windows;
using System.Linq;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree {
    partial class Paf5 {

        internal static object lzs(object a1, object a2, int a3, int a4)
        {
            // Decodes a3..a3+a4 of the byte array with the given encoding; an index or count
            // outside the array throws rather than truncating.
            return ((Encoding)a1).GetString(((byte[])a2), a3, a4);
        }

        internal static int lzt(object a1)
        {
            return ((List<OtherEventRecord>)a1).Count;
        }

        internal static int lzu(object a1)
        {
            return ((List<SourceRecord>)a1).Count;
        }

        internal static bool lzv(object a1)
        {
            // True for null, empty or whitespace-only text, so callers can treat a blank field the
            // same as an absent one.
            return string.IsNullOrWhiteSpace((string)a1);
        }

        internal static int lzw(object a1)
        {
            return ((List<RepositoryRecord>)a1).Count;
        }

        internal static int lzx(object a1)
        {
            return ((List<MultimediaRecord>)a1).Count;
        }

        internal static object lzy(object a1)
        {
            return ((string)a1).Trim();
        }

        internal static object lzz(object a1)
        {
            // Invariant culture keeps case folding the same on every machine locale, so matching
            // uppercased text does not depend on the user's regional settings.
            return ((string)a1).ToUpperInvariant();
        }

        internal static int maa(object a1)
        {
            return ((string)a1).Length;
        }

        internal static bool mab(object a1, object a2)
        {
            return ((string)a1).Contains(((string)a2));
        }

        internal static object mac(object a1, object a2, StringSplitOptions a3)
        {
            // With RemoveEmptyEntries, runs of separators yield no empty pieces; with None, an
            // empty string comes back as one empty element.
            return ((string)a1).Split(((char[])a2), a3);
        }

        internal static object mad(object a1, object a2, object a3)
        {
            // A null argument is treated as empty, so the result is never null.
            return string.Concat(((string)a1), ((string)a2), ((string)a3));
        }

        internal static object mae(object a1, object a2)
        {
            // The object array fills placeholders {0}, {1} and so on; a placeholder past the array
            // length throws FormatException.
            return string.Format(((string)a1), ((object[])a2));
        }

        internal static object maf(object a1, object a2, object a3)
        {
            return string.Format(((string)a1), a2, a3);
        }

        internal static object mag(object a1, object a2)
        {
            return string.Format(((string)a1), a2);
        }

        internal static object mah(object a1, object a2)
        {
            // Returns the same builder so appends can be chained.
            return ((StringBuilder)a1).Append(((string)a2));
        }

        #region Nested Classes

        /// <summary>
        /// Holds a start and an end part, so a range or span keeps both ends; Text keeps the date
        /// as written.
        /// </summary>
        class DateRecord {
            public double StartDate {get; set;}
            public int StartMonth {get; set;}
            public int StartYear {get; set;}
            public double EndDate {get; set;}
            public int EndMonth {get; set;}
            public int EndYear {get; set;}
            public int Qualifier {get; set;}
            public int Type {get; set;}
            public string Text {get; set;}
            /// <summary>
            /// Only code inside this assembly can set IsValid; callers just read it.
            /// </summary>
            public bool IsValid {get; internal set;}
        }

        class HeaderRecord {
            public string Name {get; set;}
            public string Address1 {get; set;}
            public string Address2 {get; set;}
            public string City {get; set;}
            public string State {get; set;}
            public string Country {get; set;}
            public string Phone {get; set;}
            public string AFN {get; set;}
            public string Email {get; set;}
            public int Version {get; set;}
        }

        partial class IndividualRecord {
            private int otherPlaceId;
            private int parentFamilyId;
            private int spouseFamilyId;
            private string notes;
            private int sex;
            private int recordNumber;
            private int multimediaId;
            private int sourceId;
            private DateTime lastChanged;

            public string Name {get; set;}
            public DateRecord BirthDate {get; set;}
            public string BirthPlace {get; set;}
            public int BirthPlaceId {get; set;}
            public DateRecord ChristeningDate {get; set;}
            public string ChristeningPlace {get; set;}
            public int ChristeningPlaceId {get; set;}
            public DateRecord DeathDate {get; set;}
            public string DeathPlace {get; set;}
            public int DeathPlaceId {get; set;}
            public DateRecord BurialDate {get; set;}
            public string BurialPlace {get; set;}
            public int BurialPlaceId {get; set;}
            public DateRecord BaptismDate {get; set;}
            public string BaptismPlace {get; set;}
            public int BaptismPlaceId {get; set;}
            /// <summary>
            /// Only code inside this assembly can set IsPrivate.
            /// </summary>
            public bool IsPrivate {get; internal set;}
            public DateRecord OtherDate {get; set;}
            public string OtherPlace {get; set;}
        }
        #endregion
    }
}
