using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Implements an Id comparer
    /// </summary>
    internal sealed class IdComparer<T> : IEqualityComparer<T> where T : ObjectBase
    {
        /// <summary>Returns true if the object IDs equal each other, otherwise returns false</summary>
        /// <param name="a">The first object</param>
        /// <param name="b">The second object</param>
        /// <returns>true if the object IDs equal each other, otherwise returns false</returns>
        public bool Equals(T a, T b)
        {
            // Two ids match only when both objects exist, so null never equals null here either.
            return a != null && b != null && a.Id.EqualsOrBothEmpty(b.Id);
        }

        /// <summary>Gets the hash code from the object id</summary>
        /// <param name="a">The object</param>
        /// <returns>The hash code from the object Id</returns>
        public int GetHashCode(T a)
        {
            // Throws when the object or its Id is null, so callers must pass objects that have an
            // id.
            return a.Id.GetHashCode();
        }
    }
}
