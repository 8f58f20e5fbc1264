using System;

namespace Telvozo.MyFamilyTree
{
    partial class Paf4
    {
        // The record classes hold the PAF 3-4 fields as the loaders read them. Paf5 has records of
        // the same names, but they are private to Paf5 and carry Paf5's own DateRecord.

        class MarriageRecord
        {
            public int Spouse1Number { get; set; }
            public int Spouse2Number { get; set; }
            public DateRecord MarriageDate { get; set; }
            public string MarriagePlace { get; set; }
            public int MarriageCitation { get; set; }
            public DateRecord LDSSealingDate { get; set; }
            public string LDSSealingTemple { get; set; }
            public int LDSSealingCitation { get; set; }
            public string Type { get; set; }
            public int Note { get; set; }
            public int Citation { get; set; }
        }

        class NoteRecord
        {
            public int LastPart { get; set; }
            public int PersonId { get; set; }
        }

        class ChildFamilyLink
        {
            public int ChildNumber { get; set; }
            public int FamilyNumber { get; set; }
            public string Type { get; set; }
            public DateRecord SealedToParentsDate { get; set; }
            public string SealedToParentsTemple { get; set; }
            public int SealedToParentsCitation { get; set; }
        }

        class CitationRecord
        {
            public string Text { get; set; }
            public DateRecord Date { get; set; }
            public int Multimedia { get; set; }
            public int Source { get; set; }
            public int Person { get; set; }
        }

        class SourceRecord
        {
            public bool Archived { get; set; }
            public string Author { get; set; }
            public string Title { get; set; }
            public string Publishing { get; set; }
            public string CallNumber { get; set; }
            public int Repository { get; set; }
        }

        class RepositoryRecord
        {
            public bool Archived { get; set; }
            public int Id { get; set; }
            public string Name { get; set; }
            public string Line1 { get; set; }
            public string Line2 { get; set; }
            public string Line3 { get; set; }
            public string City { get; set; }
            public string Phone { get; set; }
        }

        class OtherEventRecord
        {
            public int Id { get; set; }
            public string Type { get; set; }
            public int Number { get; set; }
            public string Description { get; set; }
            public DateRecord Date { get; set; }
            public DateRecord EndDate { get; set; }
            public string DateModifier { get; set; }
            public string Place { get; set; }
            public int Citation { get; set; }
        }

        class FactRecord
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public string EventType { get; set; }
            public string Abbreviation { get; set; }
            public string Type { get; set; }
            /// <summary>
            /// 1 for a single date, 2 for a date range.
            /// </summary>
            public int DateType { get; set; }
        }

        class IndividualDataRecord
        {
            /// <summary>
            /// The file stores seconds counted from 1 January 1970, which the loader adds to this
            /// starting value.
            /// </summary>
            public DateTime DateModified { get; set; } = new DateTime(1970, 1, 1);
            public int Multimedia { get; set; }
            public int Contact { get; set; }
            public string Nickname { get; set; }
            public string Aka { get; set; }
            public string TitlePrefix { get; set; }
            public string CauseOfDeath { get; set; }
            public string MarriedName { get; set; }
            public string PhysicalDescription { get; set; }
            public string BaptismPlace { get; set; }
        }

        class ContactRecord
        {
            public string ContactName { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string PostalCode { get; set; }
            public string Country { get; set; }
            public string Phone { get; set; }
            public string Email { get; set; }
        }

        class MultimediaRecord
        {
            public int Link { get; set; }
            public string FileName { get; set; }
            public string Caption { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
        }
    }
}
