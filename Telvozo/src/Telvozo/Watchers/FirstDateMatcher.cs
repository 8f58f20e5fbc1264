/*
 * Decides whether two custom dates share a first date by comparing the FirstDate of each one's
 * DisplayDate.
 */
using System.Runtime.CompilerServices;


namespace Telvozo.Watchers
{
    partial class FirstDateMatcher
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool HaveSameFirstDate(Telvozo.MyFamilyTree.CustomDate i, Telvozo.MyFamilyTree.CustomDate cust)
        {
            Telvozo.MyFamilyTree.CustomDate date = (Telvozo.MyFamilyTree.CustomDate)GetDisplayDate(i);
            Telvozo.MyFamilyTree.CustomDate otherDate = (Telvozo.MyFamilyTree.CustomDate)GetDisplayDate(cust);
            // A missing FirstDate on either side returns false, so two dates that both lack one do
            // not match.
            if (!date.FirstDate.HasValue)
            {
                return false;
            }
            if (!otherDate.FirstDate.HasValue)
            {
                return false;
            }
            // Both values are present here, so the nullable comparison compares the dates
            // themselves.
            return date.FirstDate == otherDate.FirstDate;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public FirstDateMatcher()
        {
            VerifyFailures();
            SetupSupportedTask(this);
        }

        internal static void SetupSupportedTask(object instance)
        {
        }

        /// <summary>
        /// Both arguments are compared through their DisplayDate, not through the objects passed to
        /// HaveSameFirstDate.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetDisplayDate(object date)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)date).DisplayDate;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void VerifyFailures()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
