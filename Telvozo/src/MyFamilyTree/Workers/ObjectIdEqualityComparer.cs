/*
 * Treats two ObjectBase-derived objects as equal when their Id values match under
 * TextExtensions.AreEqual, ignoring every other field.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Workers
{
    internal class ObjectIdEqualityComparer<T> : IEqualityComparer<T> where T : ObjectBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(T first, T selection)
        {
            // A null on either side, including both, gives false.
            return first != null &&
                selection != null &&
                TextExtensions.AreEqual(first.Id, selection.Id, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(T key)
        {
            // The hash uses only Id, consistent with Equals; a null key or null Id throws
            // NullReferenceException.
            return key.Id.GetHashCode();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectIdEqualityComparer()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
	}
}
