/*
 * Compares AtDNA records by value. Two records match when their id, Name, Description, STR and SNP
 * collections and notes all match. GetHashCode folds those same fields into an FNV hash. The
 * collections are handled by ObjectCollectionComparer instances that the constructor creates, so
 * both Equals and GetHashCode depend on that setup having run.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    class AtDNAComparer : ObjectBaseComparer<AtDNA>
    {
        /// <summary>
        /// Built once in the constructor and reused by every Equals and GetHashCode call on this
        /// instance.
        /// </summary>
        private ObjectCollectionComparer<AtDNASNP> _SNPComparer;
        private ObjectCollectionComparer<AtDNASTR> _STRComparer;
        private ObjectCollectionComparer<Note> _NotesComparer;

        public override bool Equals(AtDNA a, AtDNA b)
        {
            // A null on either side, including both null, yields false. Otherwise the chain stops
            // at the first field that differs, checking the id first and the notes last, and it
            // reads Notes.Notes on both records.
            if (a != null && b != null) {
                return !(!IsIdEqual(a, b) || !StringExtensions.EqualsOrBothEmpty(a.Name, b.Name, false) || !StringExtensions.EqualsOrBothEmpty(a.Description, b.Description, false) || !this._STRComparer.Equals(a.STRs, b.STRs) || !this._SNPComparer.Equals(a.SNPs, b.SNPs) || !this._NotesComparer.Equals(a.Notes.Notes, b.Notes.Notes));
            } else {
                return false;
            }
        }

        public override int GetHashCode(AtDNA a)
        {
            int num;
            int num2;
            int hash = FNVHash.Offset;
            // Null and empty strings both contribute 0, so they hash alike.
            num = (String.IsNullOrEmpty(a.Name)) ? 0 : a.Name.GetHashCode();
            num2 = (String.IsNullOrEmpty(a.Description)) ? 0 : a.Description.GetHashCode();
            GetIdHashCode(a, ref hash);
            FNVHash.FNVHashNextWord(ref hash, num);
            FNVHash.FNVHashNextWord(ref hash, num2);
            FNVHash.FNVHashNextWord(ref hash, this._STRComparer.GetHashCode(a.STRs));
            FNVHash.FNVHashNextWord(ref hash, this._SNPComparer.GetHashCode(a.SNPs));
            FNVHash.FNVHashNextWord(ref hash, this._NotesComparer.GetHashCode(a.Notes.Notes));
            return hash;
        }

        public AtDNAComparer()
        {
            this._SNPComparer = new ObjectCollectionComparer<AtDNASNP>() {
                Comparer = new AtDNASNPComparer()
            };
            this._STRComparer = new ObjectCollectionComparer<AtDNASTR>() {
                Comparer = new AtDNASTRComparer()
            };
            this._NotesComparer = new ObjectCollectionComparer<Note>() {
                Comparer = new NoteComparer()
            };
        }
    }
}
