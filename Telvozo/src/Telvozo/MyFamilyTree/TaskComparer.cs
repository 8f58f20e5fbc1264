using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Custom comparer for the Task Class
    /// </summary>
    internal sealed class TaskComparer : ObjectBaseComparer<Task>
    {
        /// <summary>Initializes a new instance of the <see cref="TaskComparer"/> class</summary>
        public TaskComparer()
        {
            // Nothing else to do
        }

        /// <summary><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></summary>
        /// <param name="a">The first <see cref="ObjectBase"/> object</param>
        /// <param name="b">The second <see cref="ObjectBase"/> object</param>
        /// <returns><c>true</c> if the contents of the objects are equal, otherwise <c>false</c></returns>
        public override bool Equals(Task a, Task b)
        {
            // Either side null gives false, so even two null tasks are not equal.
            if (a == null)
                return false;

            if (b == null)
                return false;

            if (!a.TaskSummary.StringIsMatched(b.TaskSummary))
                return false;

            if (!a.TaskDescription.StringIsMatched(b.TaskDescription))
                return false;

            // The dates are compared with the type's own equality operator, and the hash below
            // uses the same dates. Equal dates therefore give equal hash contributions.
            if (a.StartDate != b.StartDate)
                return false;

            if (a.CompletedDate != b.CompletedDate)
                return false;

            // Note here is a single string, not a note collection as on the other records.
            if (!a.Note.StringIsMatched(b.Note))
                return false;

            if (a.TaskStatus != b.TaskStatus)
                return false;

            if (a.TaskPriority != b.TaskPriority)
                return false;

            // The id is checked only after all content fields match.
            if (!this.IsIdEqual(a, b))
                return false;

            return true;
        }

        /// <summary>Returns a hash code for this instance</summary>
        /// <param name="a">The <see cref="Task"/> object</param>
        /// <returns>A hash generated from the members of the object</returns>
        public override int GetHashCode(Task a)
        {
            // Null and empty text fields both hash to 0, so a missing description and an empty one
            // give the same hash.
            int summaryHash, descriptionHash, noteHash;
            int result = FNVHash.Offset;

            descriptionHash = String.IsNullOrEmpty(a.TaskDescription) ? 0 : a.TaskDescription.GetHashCode();

            summaryHash = String.IsNullOrEmpty(a.TaskSummary) ? 0 : a.TaskSummary.GetHashCode();

            noteHash = String.IsNullOrEmpty(a.Note) ? 0 : a.Note.GetHashCode();

            // The id seeds the hash, and the fields then follow in a fixed order; reordering them
            // changes every value produced.
            this.GetIdHashCode(a, ref result);

            FNVHash.AddField(ref result, descriptionHash);

            FNVHash.AddField(ref result, summaryHash);

            FNVHash.AddField(ref result, noteHash);

            FNVHash.AddField(ref result, a.StartDate.GetHashCode());

            FNVHash.AddField(ref result, a.CompletedDate.GetHashCode());

            FNVHash.AddField(ref result, a.TaskStatus.GetHashCode());

            FNVHash.AddField(ref result, a.TaskPriority.GetHashCode());

            return result;
        }
    }
}
