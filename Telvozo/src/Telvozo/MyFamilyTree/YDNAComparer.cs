/*
 * Compares YDNA records by id, Name, Description, Haplogroup, STR and SNP collections and notes.
 * Equals returns false as soon as one differs or either record is null. GetHashCode folds the same
 * fields, in the same order, into an FNV hash. The three collection comparers are created in the
 * constructor and reused, so one instance can serve many comparisons.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    class YDNAComparer : ObjectBaseComparer<YDNA>
    {
        private ObjectCollectionComparer<YDNASTR> _STRComparer;
        private ObjectCollectionComparer<YDNASNP> _SNPComparer;
        private ObjectCollectionComparer<Note> _NotesComparer;

        public override bool Equals(YDNA a, YDNA b)
        {
            // Once the earlier fields match, both records need a non-null Notes, because
            // Notes.Notes is read on each.
            return !(a == null || b == null || (!IsIdEqual(a, b) || !StringExtensions.EqualsOrBothEmpty(a.Name, b.Name, false) || !StringExtensions.EqualsOrBothEmpty(a.Description, b.Description, false) || !StringExtensions.EqualsOrBothEmpty(a.Haplogroup, b.Haplogroup, false) || !this._STRComparer.Equals(a.STRs, b.STRs) || !this._SNPComparer.Equals(a.SNPs, b.SNPs) || !this._NotesComparer.Equals(a.Notes.Notes, b.Notes.Notes)));
        }

        public override int GetHashCode(YDNA a)
        {
            int num;
            int num2;
            int num3;
            int hash = FNVHash.Offset;
            num = (String.IsNullOrEmpty(a.Name)) ? 0 : a.Name.GetHashCode();
            num2 = (String.IsNullOrEmpty(a.Description)) ? 0 : a.Description.GetHashCode();
            num3 = (String.IsNullOrEmpty(a.Haplogroup)) ? 0 : a.Haplogroup.GetHashCode();
            // The id goes into the hash before any string word. Each FNV step depends on the
            // previous value, so moving a call changes every hash.
            GetIdHashCode(a, ref hash);
            FNVHash.FNVHashNextWord(ref hash, num);
            FNVHash.FNVHashNextWord(ref hash, num2);
            FNVHash.FNVHashNextWord(ref hash, num3);
            FNVHash.FNVHashNextWord(ref hash, this._STRComparer.GetHashCode(a.STRs));
            FNVHash.FNVHashNextWord(ref hash, this._SNPComparer.GetHashCode(a.SNPs));
            FNVHash.FNVHashNextWord(ref hash, this._NotesComparer.GetHashCode(a.Notes.Notes));
            return hash;
        }

        public YDNAComparer()
        {
            // Each collection comparer is paired with the element comparer for its item type:
            // YDNASTRComparer, YDNASNPComparer and NoteComparer.
            this._STRComparer = new ObjectCollectionComparer<YDNASTR>() {
                Comparer = new YDNASTRComparer()
            };
            this._SNPComparer = new ObjectCollectionComparer<YDNASNP>() {
                Comparer = new YDNASNPComparer()
            };
            this._NotesComparer = new ObjectCollectionComparer<Note>() {
                Comparer = new NoteComparer()
            };
        }
    }
}
