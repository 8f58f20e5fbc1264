/*
 * Compares CallNumber objects by id, Number text and MediaType, and hashes the same three parts so
 * that matching items hash alike; SourceRepositoryCitationEqualityComparer uses it as the item
 * comparer for its call-number lists.
 */
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Filter
{
    internal class CallNumberEqualityComparer : ObjectBaseComparer<CallNumber>
    {
        public override bool Equals(CallNumber first, CallNumber ord)
        {
            if (first == null || ord == null) return false;

            if (!IsIdEqual(first, ord)) return false;
            if (!Messages.TextExtensions.AreEqual(first.Number, ord.Number, false)) return false;
            if (first.MediaType != ord.MediaType) return false;

            return true;
        }

        public override int GetHashCode(CallNumber key)
        {
            // A null or empty Number adds 0 to the hash, and key itself must not be null because
            // its members are read directly.
            var numberHash = string.IsNullOrEmpty(key.Number) ? 0 : key.Number.GetHashCode();
            var ret = 0;
            GetIdHashCode(key, ref ret);
            ret = ret ^ numberHash;
            ret = ret ^ key.MediaType.GetHashCode();

            return ret;
        }
    }
}
