/*
 * Matches Note objects by id, IsChartNote and Text, and hashes those same parts; it is the item
 * comparer for note collections in the parent-relationship and repository-citation comparers.
 */
using Telvozo.MyFamilyTree;

namespace Telvozo.Listeners
{
    internal class ServicePrototype : ObjectBaseComparer<Note>
    {
        public override bool Equals(Note value, Note counter)
        {
            // Either argument being null yields false, even when both are null.
            if (value == null || counter == null) return false;

            if (!IsIdEqual(value, counter)) return false;
            if (value.IsChartNote != counter.IsChartNote) return false;
            if (!global::MyFamilyTree.Messages.TextExtensions.AreEqual(value.Text, counter.Text, false)) return false;

            return true;
        }

        public override int GetHashCode(Note instance)
        {
            var textHash = string.IsNullOrEmpty(instance.Text) ? 0 : instance.Text.GetHashCode();
            var ret = 0;
            GetIdHashCode(instance, ref ret);
            ret = ret ^ textHash;
            ret = ret ^ instance.IsChartNote.GetHashCode();

            return ret;
        }
    }
}
