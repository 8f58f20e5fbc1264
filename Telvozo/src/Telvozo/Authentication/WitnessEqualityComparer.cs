/*
 * Equality comparer for WitnessViewModel. Two models count as equal when TextExtensions.AreEqual
 * accepts their ObjectBase Id values, and a model's hash comes from that same Id. The constructor
 * runs a shared stub check and then an empty hook.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace Telvozo.Authentication
{
    internal partial class WitnessEqualityComparer : IEqualityComparer<WitnessViewModel>
    {
        public WitnessEqualityComparer()
        {
            MoveSupportedDic();
            ListSupportedDic(this);
        }

        internal static void ListSupportedDic(object instance)
        {
        }

        #region Comparison

        //http://msdn.microsoft.com/en-us/library/dd382366.aspx 
        public bool Equals(WitnessViewModel info, WitnessViewModel pred)
        {
            //Check whether the compared objects exist.
            if (ReferenceEquals(info, null) || ReferenceEquals(pred, null))
            {
                // A null on either side, including both at once, is treated as not equal.
                return false;
            }
            return global::MyFamilyTree.Messages.TextExtensions.AreEqual(AwakeSupportedDic(info), AwakeSupportedDic(pred), false);
        }
        public int GetHashCode(WitnessViewModel last)
        {
            // Uses the Id that Equals compares, so a hash-based collection given this comparer
            // sorts witnesses into buckets by Id.
            return AwakeSupportedDic(last).GetHashCode();//hashCode
        }
        #endregion

        internal static object AwakeSupportedDic(object model)
        {
            return ((ObjectBase)model).Id;
        }

        internal static void MoveSupportedDic()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
