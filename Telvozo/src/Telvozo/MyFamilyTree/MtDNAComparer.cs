/*
 * Compares MtDNA records by id, Name, Description, Haplogroup, ReferenceSample, the SNP collection
 * and the notes. GetHashCode builds an FNV hash from the same fields in that order. The SNP and
 * note collections go through ObjectCollectionComparer instances that the constructor sets up,
 * with MtDNASNPComparer and NoteComparer as element comparers.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    class MtDNAComparer : ObjectBaseComparer<MtDNA>
    {
        private ObjectCollectionComparer<MtDNASNP> _SNPComparer;
        private ObjectCollectionComparer<Note> _NotesComparer;

        public override bool Equals(MtDNA a, MtDNA b)
        {
            if (a != null && b != null) {
                // Returns false when either side is null. Once the earlier fields match, it reads
                // a.Notes.Notes and b.Notes.Notes directly, so both records need a Notes object.
                return !(!IsIdEqual(a, b) || !StringExtensions.EqualsOrBothEmpty(a.Name, b.Name, false) || !StringExtensions.EqualsOrBothEmpty(a.Description, b.Description, false) || !StringExtensions.EqualsOrBothEmpty(a.Haplogroup, b.Haplogroup, false) || !StringExtensions.EqualsOrBothEmpty(a.ReferenceSample, b.ReferenceSample, false) || !this._SNPComparer.Equals(a.SNPs, b.SNPs) || !this._NotesComparer.Equals(a.Notes.Notes, b.Notes.Notes));
            } else {
                return false;
            }
        }

        public override int GetHashCode(MtDNA a)
        {
            int num;
            int num2;
            int num3;
            int hash = FNVHash.Offset;
            // Each string maps null or empty to 0 before it is folded in, so a null field and an
            // empty field give the same hash.
            num = (String.IsNullOrEmpty(a.Name)) ? 0 : a.Name.GetHashCode();
            num2 = (String.IsNullOrEmpty(a.Description)) ? 0 : a.Description.GetHashCode();
            num3 = (String.IsNullOrEmpty(a.Haplogroup)) ? 0 : a.Haplogroup.GetHashCode();
            GetIdHashCode(a, ref hash);
            FNVHash.FNVHashNextWord(ref hash, num);
            FNVHash.FNVHashNextWord(ref hash, num2);
            FNVHash.FNVHashNextWord(ref hash, num3);
            FNVHash.FNVHashNextWord(ref hash, (String.IsNullOrEmpty(a.ReferenceSample)) ? 0 : a.ReferenceSample.GetHashCode());
            // The collection hashes come last, after the id and the four strings; keep this order
            // to keep hash values stable.
            FNVHash.FNVHashNextWord(ref hash, this._SNPComparer.GetHashCode(a.SNPs));
            FNVHash.FNVHashNextWord(ref hash, this._NotesComparer.GetHashCode(a.Notes.Notes));
            return hash;
        }

        public MtDNAComparer()
        {
            this._SNPComparer = new ObjectCollectionComparer<MtDNASNP>() {
                Comparer = new MtDNASNPComparer()
            };
            this._NotesComparer = new ObjectCollectionComparer<Note>() {
                Comparer = new NoteComparer()
            };
        }
    }
}
