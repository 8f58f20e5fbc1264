/*
 * Equality comparer for TagViewModel. Two models count as equal when TextExtensions.AreEqual
 * accepts their ObjectBase Id values, and a model's hash comes from that same Id. The constructor
 * runs a shared stub check and then an empty hook.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Messages
{
    internal partial class TagViewModelFieldComparer : IEqualityComparer<TagViewModel>
    {
        public TagViewModelFieldComparer()
        {
            CustomizeSupportedDic();
            ViewSupportedDic(this);
        }

        internal static void ViewSupportedDic(object instance)
        {
        }

        #region Comparison

        //http://msdn.microsoft.com/en-us/library/dd382366.aspx 
        public bool Equals(TagViewModel config, TagViewModel ord)
        {
            //Check whether the compared objects exist.
            if (ReferenceEquals(config, null) || ReferenceEquals(ord, null))
            {
                // A null on either side, even on both, counts as not equal.
                return false;
            }
            return TextExtensions.AreEqual(ExcludeSupportedDic(config), ExcludeSupportedDic(ord), false);
        }
        public int GetHashCode(TagViewModel tag)
        {
            // Hashes the same Id value that Equals compares, so hash-based collections given this
            // comparer group models by Id.
            return ExcludeSupportedDic(tag).GetHashCode();//hashCode
        }
        #endregion

        internal static object ExcludeSupportedDic(object model)
        {
            return ((ObjectBase)model).Id;
        }

        internal static void CustomizeSupportedDic()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
