using System;
using System.Collections.Generic;
using System.Linq;
using Comparers.Address;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Custom comparer for the Author Class
    /// </summary>
    internal sealed class AuthorComparer : ObjectBaseComparer<Author>
    {
        /// <summary>
        /// Compares the full addresses of both authors, in Equals and in the hash.
        /// </summary>
        private readonly AddressComparer AddressComparer;

        private readonly StringCollectionComparer MultimediaComparer;

        private readonly ObjectCollectionComparer<Note> Notes;

        /// <summary>Initializes a new instance of the <see cref="AuthorComparer"/> class</summary>
        public AuthorComparer()
        {
            this.AddressComparer = new AddressComparer();

            // Note lists are compared element by element through NoteComparer, so two notes match
            // only when their contents match.
            this.Notes = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };

            this.MultimediaComparer = new StringCollectionComparer();
        }

        /// <summary><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></summary>
        /// <param name="a">The first <see cref="ObjectBase"/> object</param>
        /// <param name="b">The second <see cref="ObjectBase"/> object</param>
        /// <returns><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></returns>
        public override bool Equals(Author a, Author b)
        {
            // Either side null gives false, so even two null authors are not equal.
            if (a == null)
                return false;

            if (b == null)
                return false;

            // Cheap value checks run before the collection and address comparisons, so a mismatch
            // can return early.
            if (a.IsPrimary != b.IsPrimary)
                return false;

            if (!a.LanguagePreference.StringIsMatched(b.LanguagePreference))
                return false;

            // Both authors must have a non-null Notes holder; only the inner list is compared.
            if (!this.Notes.Equals(a.Notes.Notes, b.Notes.Notes))
                return false;

            if (!a.Name.StringIsMatched(b.Name))
                return false;

            if (!a.RecordFileNumber.StringIsMatched(b.RecordFileNumber))
                return false;

            if (!a.Multimedia.CollectionEquals(b.Multimedia))
                return false;

            if (!this.AddressComparer.Equals(a.FullAddress, b.FullAddress))
                return false;

            // Ids are checked last, so two records with the same contents but different ids are
            // still unequal.
            if (!this.IsIdEqual(a, b))
                return false;

            return true;
        }

        /// <summary>Returns a hash code for this instance</summary>
        /// <param name="a">The <see cref="Author"/> object</param>
        /// <returns>A hash generated from the members of the object</returns>
        public override int GetHashCode(Author a)
        {
            // Null and empty strings both hash to 0, so StringIsMatched must treat them as the
            // same for equal authors to keep equal hashes.
            int recordFileNumberHash, languageHash;
            int result = FNVHash.Offset;

            languageHash = String.IsNullOrEmpty(a.LanguagePreference) ? 0 : a.LanguagePreference.GetHashCode();
            recordFileNumberHash = String.IsNullOrEmpty(a.RecordFileNumber) ? 0 : a.RecordFileNumber.GetHashCode();

            // The id seeds the running hash before the other fields are folded in. Changing the
            // field order changes every resulting value.
            this.GetIdHashCode(a, ref result);

            FNVHash.AddField(ref result, languageHash);
            FNVHash.AddField(ref result, recordFileNumberHash);

            FNVHash.AddField(ref result, this.AddressComparer.GetHashCode(a.FullAddress));

            FNVHash.AddField(ref result, (a.IsPrimary).GetHashCode());

            // The argument must not be null, and neither must its Notes holder; neither is checked
            // here.
            FNVHash.AddField(ref result, this.Notes.GetHashCode(a.Notes.Notes));

            FNVHash.AddField(ref result, this.MultimediaComparer.GetHashCode(a.Multimedia));

            return result;
        }
    }
}
