/*
 * Decides whether two Task objects hold the same data and builds a matching hash. Equals compares
 * the id, description, summary, start and completed dates, note, priority and status. GetHashCode
 * folds the same fields into one FNV-style value. Static accessors read each field from an object
 * argument, so Equals and GetHashCode see the same values.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Identifiers
{
    internal partial class TaskEqualityComparer : ObjectBaseComparer<Task>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Task ident, Task pol)
        {
            // Either argument null gives false, so Equals(null, null) is false. A task that
            // matches in every field except priority fails only at the priority test, after all
            // the text and date checks have run.
            if (ident != null &&
                pol != null &&
                IsIdEqual(ident, pol) &&
                TextExtensions.AreEqual(ListSupportedException(ident), ListSupportedException(pol), false) &&
                TextExtensions.AreEqual(DestroySupportedException(ident), DestroySupportedException(pol), false) &&
                ident.StartDate == pol.StartDate &&
                ident.CompletedDate == pol.CompletedDate &&
                TextExtensions.AreEqual(ExcludeSupportedException(ident), ExcludeSupportedException(pol), false) &&
                CustomizeSupportedException(ident) == CustomizeSupportedException(pol) &&
                ViewSupportedException(ident) == ViewSupportedException(pol))
            {
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Task param)
        {
            int descriptionHash;

            // Each text field that is null or empty adds 0 to the hash instead of calling
            // GetHashCode on it. The value must be a string or null, or the string cast in
            // InitSupportedException throws InvalidCastException.
            if (InitSupportedException(ListSupportedException(param)))
                descriptionHash = 0;
            else
                descriptionHash = ListSupportedException(param).GetHashCode();

            int summaryHash;

            if (InitSupportedException(DestroySupportedException(param)))
                summaryHash = 0;
            else
                summaryHash = DestroySupportedException(param).GetHashCode();

            int notesHash;

            if (InitSupportedException(ExcludeSupportedException(param)))
                notesHash = 0;
            else
                notesHash = ExcludeSupportedException(param).GetHashCode();

            // The folding starts at FnvHashFolding.Offset. After the id come the three text
            // hashes, then the two dates. Status is folded before priority, the reverse of the
            // order in Equals. Each field in Equals adds to the hash, so equal tasks fold in equal
            // values.
            var hash = FindSupportedException();

            GetIdHashCode(param, ref hash);
            FnvHashFolding.FoldIn(ref hash, descriptionHash);
            FnvHashFolding.FoldIn(ref hash, summaryHash);
            FnvHashFolding.FoldIn(ref hash, notesHash);
            FnvHashFolding.FoldIn(ref hash, param.StartDate.GetHashCode());
            FnvHashFolding.FoldIn(ref hash, param.CompletedDate.GetHashCode());
            FnvHashFolding.FoldIn(ref hash, ViewSupportedException(param).GetHashCode());
            FnvHashFolding.FoldIn(ref hash, CustomizeSupportedException(param).GetHashCode());

            return hash;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TaskEqualityComparer()
		{
			UpdateSupportedException();
			ValidateSupportedException(this);
		}

		internal static void ValidateSupportedException(object instance)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ListSupportedException(object a)
		{
			return ((Task)a).TaskDescription;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DestroySupportedException(object a)
		{
			return ((Task)a).TaskSummary;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExcludeSupportedException(object a)
		{
			// Reads Note through the ObjectBase base type, not through Task.
			return ((ObjectBase)a).Note;
		}

		/// <summary>
		/// Priority and status are compared with == in Equals and hashed with their own
		/// GetHashCode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.TaskPriority CustomizeSupportedException(object a)
		{
			return ((Task)a).TaskPriority;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.TaskStatus ViewSupportedException(object a)
		{
			return ((Task)a).TaskStatus;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool InitSupportedException(object a)
		{
			return string.IsNullOrEmpty((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int FindSupportedException()
		{
			return FnvHashFolding.Offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void UpdateSupportedException()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
