using System;
using System.Collections.Generic;
using System.Linq;
using Comparers.Address;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    ///Custom comparer for the Repository Class
    /// </summary>
    internal sealed class RepositoryComparer : ObjectBaseComparer<Repository>
    {
        private readonly AddressComparer AddressComparer;

        private readonly ObjectCollectionComparer<Note> Notes;

        /// <summary>Initializes a new instance of the <see cref="RepositoryComparer"/> class</summary>
        public RepositoryComparer()
        {
            this.AddressComparer = new AddressComparer();
            this.Notes = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };
        }

        /// <summary><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></summary>
        /// <param name="a">The first <see cref="ObjectBase"/> object</param>
        /// <param name="b">The second <see cref="ObjectBase"/> object</param>
        /// <returns><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></returns>
        public override bool Equals(Repository a, Repository b)
        {
            // Either side null gives false, so even two null repositories are not equal.
            if (a == null)
                return false;

            if (b == null)
                return false;

            if (!a.Title.StringIsMatched(b.Title))
                return false;

            // Addresses are compared through AddressComparer, which also supplies the matching
            // address hash below.
            if (!this.AddressComparer.Equals(a.FullAddress, b.FullAddress))
                return false;

            if (!this.IsIdEqual(a, b))
                return false;

            // Both repositories must have a non-null Notes holder; only the inner lists are
            // compared.
            if (!this.Notes.Equals(a.Notes.Notes, b.Notes.Notes))
                return false;

            return true;
        }

        /// <summary>Returns a hash code for this instance</summary>
        /// <param name="a">The <see cref="Repository"/> object</param>
        /// <returns>A hash generated from the members of the object</returns>
        public override int GetHashCode(Repository a)
        {
            int titleHash;
            int result = FNVHash.Offset;

            // A null or empty title hashes to 0.
            titleHash = String.IsNullOrEmpty(a.Title) ? 0 : a.Title.GetHashCode();

            // The fields hashed here are the id, title, address and notes, the same set that
            // Equals compares.
            this.GetIdHashCode(a, ref result);

            FNVHash.AddField(ref result, titleHash);

            FNVHash.AddField(ref result, this.AddressComparer.GetHashCode(a.FullAddress));

            FNVHash.AddField(ref result, this.Notes.GetHashCode(a.Notes.Notes));

            return result;
        }
    }
}
