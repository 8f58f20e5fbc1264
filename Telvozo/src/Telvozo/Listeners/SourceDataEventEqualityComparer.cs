/*
 * Compares SourceDataEvent records by value. Two events match when the inherited Id check passes,
 * their DatePeriod values match under a CustomDateEqualityComparer, their Descriptor event types
 * are equal and their Place strings agree through TextExtensions.AreEqual. GetHashCode folds the
 * Id, Place, Descriptor and DatePeriod hashes into a seed in that order. The date comparer is
 * built once in the constructor and stored as an object, so it is cast back before each use.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Stubs;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using System.Runtime.CompilerServices;

namespace Telvozo.Listeners
{
    internal partial class SourceDataEventEqualityComparer : ObjectBaseComparer<SourceDataEvent>
    {
        /// <summary>
        /// Holds the CustomDateEqualityComparer created in the constructor. Equals and GetHashCode
        /// both cast it to ObjectBaseComparer&lt;CustomDate&gt;, so it must be set before either
        /// one runs.
        /// </summary>
        private object fieldPredicate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(SourceDataEvent value, SourceDataEvent ivk)
        {
            if (value == null || ivk == null)
            {
                return false;
            }
            // Id equality from the base comparer is tested first, before any field of the event is
            // read.
            if (!IsIdEqual(value, ivk))
            {
                return false;
            }
            // Date periods are compared through the date comparer, and GetHashCode takes the date
            // hash from the same comparer, which keeps hashing in step with equality.
            if (!((ObjectBaseComparer<CustomDate>)fieldPredicate).Equals((CustomDate)ReflectSupportedStatus(value), (CustomDate)ReflectSupportedStatus(ivk)))
            {
                return false;
            }
            if (ResetSupportedStatus(value) != ResetSupportedStatus(ivk))
            {
                return false;
            }
            // Place is compared last, with false passed as the third argument to
            // TextExtensions.AreEqual.
            return TextExtensions.AreEqual(IncludeSupportedStatus(value), IncludeSupportedStatus(ivk), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(SourceDataEvent param)
        {
            // A null or empty Place contributes 0 instead of calling GetHashCode, which would
            // throw on null. For example, Place "" and Place null both yield 0 here.
            int srcObjectId = QuerySupportedStatus(IncludeSupportedStatus(param)) ? 0 : IncludeSupportedStatus(param).GetHashCode();
            int hashCode = ConnectSupportedStatus();
            // GetIdHashCode updates hashCode by reference, so the seed has to be assigned on the
            // line before.
            GetIdHashCode(param, ref hashCode);
            FnvHashFolding.FoldIn(ref hashCode, srcObjectId);
            FnvHashFolding.FoldIn(ref hashCode, ResetSupportedStatus(param).GetHashCode());
            FnvHashFolding.FoldIn(ref hashCode, ((ObjectBaseComparer<CustomDate>)fieldPredicate).GetHashCode((CustomDate)ReflectSupportedStatus(param)));
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SourceDataEventEqualityComparer()
        {
            TestSupportedStatus();
            // The date comparer is created after the stub check and before the empty instance
            // hook.
            fieldPredicate = new CustomDateEqualityComparer();
            DisableSupportedStatus(this);
        }

        internal static void DisableSupportedStatus(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectSupportedStatus(object a)
        {
            return ((SourceDataEvent)a).DatePeriod;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.EventType ResetSupportedStatus(object a)
        {
            return ((SourceDataEvent)a).Descriptor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeSupportedStatus(object a)
        {
            return ((SourceDataEvent)a).Place;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateSupportedStatus()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateSupportedStatus()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QuerySupportedStatus(object a)
        {
            // Casts to string, so Place must be a string or null; any other type throws
            // InvalidCastException.
            return string.IsNullOrEmpty((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectSupportedStatus()
        {
            return FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestSupportedStatus()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
