/*
 * Decides whether two Name records hold the same content and produces a hash from the same fields.
 * Equals compares the primary flag, each name-part string, the two enum values, then the note and
 * citation collections, and finally the Id through the base class's IsIdEqual. It returns false at
 * the first mismatch. GetHashCode starts from FNVHash.Offset, folds in the Id through
 * GetIdHashCode, then adds each string, enum, flag and collection hash. The two collection
 * comparers are built once in the constructor and reused by both methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Custom comparer for the Name Class 
    /// </summary>
    internal sealed class NameComparer : ObjectBaseComparer<Name>
    {
        private readonly ObjectCollectionComparer<Citation> Citations;

        private readonly ObjectCollectionComparer<Note> Notes;

        /// <summary>Initializes a new instance of the <see cref="NameComparer"/> class</summary>
        public NameComparer()
        {
            // Each citation is compared with CitationComparer, so element equality follows that
            // class rather than the Citation type's own equality.
            this.Citations = new ObjectCollectionComparer<Citation>() { Comparer = new CitationComparer() };

            // Notes get the same wrapping with NoteComparer.
            this.Notes = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };
        }

        /// <summary><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></summary>
        /// <param name="a">The first <see cref="ObjectBase"/> object</param>
        /// <param name="b">The second <see cref="ObjectBase"/> object</param>
        /// <returns><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></returns>
        public override bool Equals(Name a, Name b)
        {
            // A null on either side, including both null, counts as not equal.
            if (a == null)
                return false;

            if (b == null)
                return false;

            // The boolean and enum checks run before the string and collection checks, and the Id
            // check runs last.
            if (a.IsPrimary != b.IsPrimary)
                return false;

            if (!a.Names.StringIsMatched(b.Names))
                return false;

            if (!a.Surname.StringIsMatched(b.Surname))
                return false;

            if (!a.Prefix.StringIsMatched(b.Prefix))
                return false;

            if (!a.Suffix.StringIsMatched(b.Suffix))
                return false;

            if (!a.Patronymic.StringIsMatched(b.Patronymic))
                return false;

            if (!a.Matronymic.StringIsMatched(b.Matronymic))
                return false;

            if (!a.Nickname.StringIsMatched(b.Nickname))
                return false;

            if (!a.SurnamePrefix.StringIsMatched(b.SurnamePrefix))
                return false;

            if (!a.CustomDisplayFormat.StringIsMatched(b.CustomDisplayFormat))
                return false;

            if (a.PartOption != b.PartOption)
                return false;

            if (a.NameType != b.NameType)
                return false;

            // The Notes and Citations properties are containers, and the lists themselves sit in
            // their inner Notes and Citations properties.
            if (!this.Notes.Equals(a.Notes.Notes, b.Notes.Notes))
                return false;

            if (!this.Citations.Equals(a.Citations.Citations, b.Citations.Citations))
                return false;

            if (!this.IsIdEqual(a, b))
                return false;

            return true;
        }

        /// <summary>Returns a hash code for this instance</summary>
        /// <param name="a">The <see cref="Name"/> object</param>
        /// <returns>A hash generated from the members of the object</returns>
        public override int GetHashCode(Name a)
        {
            // The method reads members of a directly with no null check, so a must not be null.
            int namesHash, preffixHash, suffixHash, patronymicHash, surnameHash, matronymicHash, nickNameHash, surnamePrefix, customDisplayFormat;
            int result = FNVHash.Offset;

            // A null string and an empty string both add 0, so they give the same hash value.
            namesHash = String.IsNullOrEmpty(a.Names) ? 0 : a.Names.GetHashCode();

            nickNameHash = String.IsNullOrEmpty(a.Nickname) ? 0 : a.Nickname.GetHashCode();

            preffixHash = String.IsNullOrEmpty(a.Prefix) ? 0 : a.Prefix.GetHashCode();

            suffixHash = String.IsNullOrEmpty(a.Suffix) ? 0 : a.Suffix.GetHashCode();

            surnameHash = String.IsNullOrEmpty(a.Surname) ? 0 : a.Surname.GetHashCode();

            surnamePrefix = String.IsNullOrEmpty(a.SurnamePrefix) ? 0 : a.SurnamePrefix.GetHashCode();

            patronymicHash = String.IsNullOrEmpty(a.Patronymic) ? 0 : a.Patronymic.GetHashCode();

            matronymicHash = String.IsNullOrEmpty(a.Matronymic) ? 0 : a.Matronymic.GetHashCode();

            customDisplayFormat = String.IsNullOrEmpty(a.CustomDisplayFormat) ? 0 : a.CustomDisplayFormat.GetHashCode();

            // GetIdHashCode updates result in place through ref, so the Id is folded in before any
            // other field.
            this.GetIdHashCode(a, ref result);

            FNVHash.AddField(ref result, namesHash);

            FNVHash.AddField(ref result, nickNameHash);

            FNVHash.AddField(ref result, preffixHash);

            FNVHash.AddField(ref result, suffixHash);

            FNVHash.AddField(ref result, surnameHash);

            FNVHash.AddField(ref result, surnamePrefix);

            FNVHash.AddField(ref result, patronymicHash);

            FNVHash.AddField(ref result, matronymicHash);

            FNVHash.AddField(ref result, customDisplayFormat);

            // Boolean and enum values are added through their own GetHashCode.
            FNVHash.AddField(ref result, (a.IsPrimary).GetHashCode());

            FNVHash.AddField(ref result, (a.NameType).GetHashCode());

            FNVHash.AddField(ref result, (a.PartOption).GetHashCode());

            // The collection hashes come from the same comparers that Equals uses, so the hash is
            // built from the same fields that Equals compares.
            FNVHash.AddField(ref result, this.Notes.GetHashCode(a.Notes.Notes));

            FNVHash.AddField(ref result, this.Citations.GetHashCode(a.Citations.Citations));

            return result;
        }
    }
}
