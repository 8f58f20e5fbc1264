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
            private int childLink;
            public void SetChildLink(int value) { childLink = value; }
        }

        class NoteRecord
        {
            public int LastPart { get; set; }
            public int PersonId { get; set; }
            public int Id { get; private set; }
            public void SetId(int value) { Id = value; }
            public string Text { get; private set; }
            public void SetText(string value) { Text = value; }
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
            private bool kind;
            private string quality;
            private int factId;
            public string Detail { get; private set; }
            public int NoteId { get; private set; }
            public void SetKind(bool value) { kind = value; }
            public void SetDetail(string value) { Detail = value; }
            public void SetQuality(string value) { quality = value; }
            public void SetNoteId(int value) { NoteId = value; }
            public void SetFactId(int value) { factId = value; }
        }

        class SourceRecord
        {
            public bool Archived { get; set; }
            public string Author { get; set; }
            public string Title { get; set; }
            public string Publishing { get; set; }
            public string CallNumber { get; set; }
            public int Repository { get; set; }
            // Two ints read at offsets 459 and 471 that nothing reads back.
            private int field459;
            private int field471;
            public void nmk(int value) { field459 = value; }
            public void nmm(int value) { field471 = value; }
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
            // Fields of the fact-type record that ReadFile stores and nothing reads back.
            private string field4;
            private string field8;
            private string field24;
            private string field37;
            private byte byte44;
            private byte byte45;
            public void npt(string value) { field4 = value; }
            public void npv(string value) { field8 = value; }
            public void npz(string value) { field24 = value; }
            public void nqb(string value) { field37 = value; }
            public void nqd(byte value) { byte44 = value; }
            public void nqf(byte value) { byte45 = value; }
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
            // The two address lines at offsets 8 and 12; the field at offset 40 is not read back.
            public string Address { get; private set; }
            public string AddressLine2 { get; private set; }
            private string field40;
            public void nrn(string value) { Address = value; }
            public void nrp(string value) { AddressLine2 = value; }
            public void nsd(string value) { field40 = value; }
        }

        class MultimediaRecord
        {
            public int Link { get; set; }
            public string FileName { get; set; }
            public string Caption { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            // Fields of the multimedia record that nothing reads back.
            private int field4;
            private int field8;
            private string field24;
            private bool flag29;
            public void nsu(int value) { field4 = value; }
            public void nsw(int value) { field8 = value; }
            public void nte(string value) { field24 = value; }
            public void nti(bool value) { flag29 = value; }
        }
    }
}
