/*
 * Decides whether two Citation objects hold the same data and gives a matching hash. Equals chains
 * id, multimedia, text, date, role, quality, event and note checks, while GetHashCode folds hashes
 * of the same values into one accumulator. The date and note checks and the multimedia hash go
 * through comparer fields that only the constructor sets, so both methods need an instance built
 * through it.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Stubs;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Classes
{
	partial class CitationEqualityComparer : ObjectBaseComparer<Citation>
	{
		private StringCollectionComparer m_MultimediaComparer;
		/// <summary>
		/// Compares and hashes Notes collections, using a ServicePrototype as its element Comparer.
		/// </summary>
		private Telvozo.MyFamilyTree.ObjectCollectionComparer<Note> m_NoteComparer;
		private ObjectBaseComparer<CustomDate> m_DateComparer;

		#region Equals
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(Citation x, Citation y)
		{
			// A null on either side yields false before any member is read.
			if (x == null || y == null)
			{
				return false;
			}

			// Because of &&, evaluation stops at the first member that differs, so later comparers
			// run only when everything before them matched.
			return IsIdEqual(x, y)
				&& EnumerableExtensions.MultisetEquals<string>(x.Multimedia, y.Multimedia)
				&& TextExtensions.AreEqual(x.Source, y.Source, false)
				&& TextExtensions.AreEqual(x.Page, y.Page, false)
				&& TextExtensions.AreEqual(x.Text, y.Text, false)
				&& m_DateComparer.Equals(x.Date, y.Date)
				&& TextExtensions.AreEqual(x.CustomRole, y.CustomRole, false)
				&& x.RoleInEvent == y.RoleInEvent
				&& x.Quality == y.Quality
				&& x.Event == y.Event
				&& m_NoteComparer.Equals(x.Notes.Notes, y.Notes.Notes);
		}
		#endregion

		#region GetHashCode
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode(Citation obj)
		{
			// Null and empty strings both contribute 0, so they hash alike.
			int sourceHash = string.IsNullOrEmpty(obj.Source) ? 0 : obj.Source.GetHashCode();
			int pageHash = string.IsNullOrEmpty(obj.Page) ? 0 : obj.Page.GetHashCode();
			int textHash = string.IsNullOrEmpty(obj.Text) ? 0 : obj.Text.GetHashCode();
			int customRoleHash = string.IsNullOrEmpty(obj.CustomRole) ? 0 : obj.CustomRole.GetHashCode();
			int eventHash = obj.Event.GetHashCode();

			// Starts from FnvHashFolding.Offset, and GetIdHashCode and each FoldIn then update
			// hash in place through ref.
			int hash = FnvHashFolding.Offset;
			GetIdHashCode(obj, ref hash);
			FnvHashFolding.FoldIn(ref hash, sourceHash);
			FnvHashFolding.FoldIn(ref hash, pageHash);
			FnvHashFolding.FoldIn(ref hash, textHash);
			FnvHashFolding.FoldIn(ref hash, eventHash);
			FnvHashFolding.FoldIn(ref hash, customRoleHash);
			FnvHashFolding.FoldIn(ref hash, m_DateComparer.GetHashCode(obj.Date));
			FnvHashFolding.FoldIn(ref hash, obj.Quality.GetHashCode());
			FnvHashFolding.FoldIn(ref hash, obj.RoleInEvent.GetHashCode());
			FnvHashFolding.FoldIn(ref hash, m_NoteComparer.GetHashCode(obj.Notes.Notes));
			FnvHashFolding.FoldIn(ref hash, m_MultimediaComparer.GetHashCode(obj.Multimedia));
			return hash;
		}
		#endregion

		#region ctor
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CitationEqualityComparer()
		{
			// The three comparer fields are set between CollectSupportedInfo and
			// FlushSupportedInfo, and Equals and GetHashCode dereference all three.
			CollectSupportedInfo();
			m_MultimediaComparer = new StringCollectionComparer();
			m_NoteComparer = new ObjectCollectionComparer<Note>() { Comparer = new ServicePrototype() };
			m_DateComparer = new CustomDateEqualityComparer();
			FlushSupportedInfo(this);
		}

		internal static void FlushSupportedInfo(object instance)
		{
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CollectSupportedInfo()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
