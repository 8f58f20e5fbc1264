/*
 * Decides whether two Name records hold the same data, and gives hash codes that agree with that
 * test, so names can be matched by content. Equals and GetHashCode read each field through a small
 * static accessor that casts its object argument to Name, or to ObjectBaseWithNote for notes. Text
 * fields pass through CalcSupportedException, so null and empty text both hash as 0. The two
 * collection comparers built in the constructor are shared by both methods and compare the note
 * and citation lists, so the constructor must finish before either method is called.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Properties;
using System.Runtime.CompilerServices;
using MyFamilyTree.Messages;
using MyFamilyTree.Classes;
using Telvozo.Stubs;

namespace MyFamilyTree.Licensing
{
    internal partial class NameFieldComparer : ObjectBaseComparer<Name>
    {
        /// <summary>
        /// Compares the citation lists. It is set once in the constructor with
        /// CitationEqualityComparer as the per-item comparer, and both Equals and GetHashCode read
        /// it.
        /// </summary>
        private ObjectCollectionComparer<Telvozo.MyFamilyTree.Citation> m_RecordInvocation;
        /// <summary>
        /// Compares the note lists. It is set once in the constructor, and both hash and equality
        /// dereference it with no null check.
        /// </summary>
        private ObjectCollectionComparer<Telvozo.MyFamilyTree.Note> m_TemplateInvocation;

        /// <summary>
        /// Folds the id into one running value, then ten text parts, then IsPrimary, NameType,
        /// PartOption, the notes and the citations. A text part becomes 0 when it is null or empty,
        /// so a name with no Nickname and one whose Nickname is "" hash the same. Any non-empty
        /// text adds its own GetHashCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Name setup)
        {
            // The seed is FnvHashFolding.Offset, the same starting value the author
            // comparer uses.
            int c = NameFieldComparer.OrderSupportedException();
            // Each accessor is called twice, once for the empty check and once for the hash. The
            // value must be a string or null, or the cast inside CalcSupportedException throws
            // InvalidCastException.
            int b = NameFieldComparer.CalcSupportedException(NameFieldComparer.PrepareSupportedException(setup)) ? 0 : NameFieldComparer.PrepareSupportedException(setup).GetHashCode();
            int a = NameFieldComparer.CalcSupportedException(NameFieldComparer.DefineSupportedException(setup)) ? 0 : NameFieldComparer.DefineSupportedException(setup).GetHashCode();
            int d = NameFieldComparer.CalcSupportedException(NameFieldComparer.PatchSupportedException(setup)) ? 0 : NameFieldComparer.PatchSupportedException(setup).GetHashCode();
            int e = NameFieldComparer.CalcSupportedException(NameFieldComparer.ConcatSupportedException(setup)) ? 0 : NameFieldComparer.ConcatSupportedException(setup).GetHashCode();
            int f = NameFieldComparer.CalcSupportedException(NameFieldComparer.PostSupportedException(setup)) ? 0 : NameFieldComparer.PostSupportedException(setup).GetHashCode();
            int g = NameFieldComparer.CalcSupportedException(NameFieldComparer.CallSupportedException(setup)) ? 0 : NameFieldComparer.CallSupportedException(setup).GetHashCode();
            int i = NameFieldComparer.CalcSupportedException(NameFieldComparer.CompareSupportedException(setup)) ? 0 : NameFieldComparer.CompareSupportedException(setup).GetHashCode();
            int m = NameFieldComparer.CalcSupportedException(NameFieldComparer.CreateSupportedException(setup)) ? 0 : NameFieldComparer.CreateSupportedException(setup).GetHashCode();
            int n = NameFieldComparer.CalcSupportedException(NameFieldComparer.InterruptSupportedException(setup)) ? 0 : NameFieldComparer.InterruptSupportedException(setup).GetHashCode();
            int o = NameFieldComparer.CalcSupportedException(NameFieldComparer.StopSupportedException(setup)) ? 0 : NameFieldComparer.StopSupportedException(setup).GetHashCode();
            // The id goes in before any field. Each FoldIn then folds one part into c, and
            // reordering these calls can change the resulting numbers.
            GetIdHashCode(setup, ref c);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, b);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, a);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, d);
            // Suffix (o) is folded right after Prefix, not in the order its local was filled in.
            // Equals checks Suffix in that same place.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, o);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, e);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, f);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, g);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, i);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, m);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, n);
            // The bool and the two enum values are hashed directly with no empty check, since a
            // value type is never null.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, NameFieldComparer.ChangeSupportedException(setup).GetHashCode());
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, DeleteSupportedException(setup).GetHashCode());
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, NameFieldComparer.PublishSupportedException(setup).GetHashCode());
            // The notes are cast to NoteCollection and the citations to CitationCollection. Any
            // other runtime type throws InvalidCastException, and a null collection throws
            // NullReferenceException when .Notes or .Citations is read.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, m_TemplateInvocation.GetHashCode(((NoteCollection)NameFieldComparer.AddSupportedException(setup)).Notes));
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref c, m_RecordInvocation.GetHashCode(((CitationCollection)NameFieldComparer.InsertSupportedException(setup)).Citations));
            return c;
        }

        /// <summary>
        /// Returns false when either argument is null, so two nulls never count as equal here.
        /// Otherwise it checks the id and then each field, stopping at the first difference. The
        /// two collection comparisons run last, only after every scalar and text field has matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Name reference, Name vis)
        {

            if (reference == null) return false;
            if (vis == null) return false;
            if (!IsIdEqual(reference, vis)) return false;
            // The text fields checked here are the same ten that GetHashCode folds in, which keeps
            // equal names hashing alike.
            if (!TextExtensions.AreEqual(NameFieldComparer.PrepareSupportedException(reference), NameFieldComparer.PrepareSupportedException(vis), false)) return false;
            if (NameFieldComparer.ChangeSupportedException(reference) != NameFieldComparer.ChangeSupportedException(vis)) return false;

            if (!TextExtensions.AreEqual(NameFieldComparer.DefineSupportedException(reference), NameFieldComparer.DefineSupportedException(vis), false)) return false;
            if (NameFieldComparer.DeleteSupportedException(reference) != NameFieldComparer.DeleteSupportedException(vis)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.PatchSupportedException(reference), NameFieldComparer.PatchSupportedException(vis), false)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.StopSupportedException(reference), NameFieldComparer.StopSupportedException(vis), false)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.ConcatSupportedException(reference), NameFieldComparer.ConcatSupportedException(vis), false)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.PostSupportedException(reference), NameFieldComparer.PostSupportedException(vis), false)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.CompareSupportedException(reference), NameFieldComparer.CompareSupportedException(vis), false)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.CallSupportedException(reference), NameFieldComparer.CallSupportedException(vis), false)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.CreateSupportedException(reference), NameFieldComparer.CreateSupportedException(vis), false)) return false;
            if (!TextExtensions.AreEqual(NameFieldComparer.InterruptSupportedException(reference), NameFieldComparer.InterruptSupportedException(vis), false)) return false;
            if (NameFieldComparer.PublishSupportedException(reference) != NameFieldComparer.PublishSupportedException(vis)) return false;
            // Notes are compared item by item through ServicePrototype, and Citations through
            // CitationEqualityComparer.
            if (!this.m_TemplateInvocation.Equals(((NoteCollection)NameFieldComparer.AddSupportedException(reference)).Notes, ((NoteCollection)NameFieldComparer.AddSupportedException(vis)).Notes)) return false;
            if (!this.m_RecordInvocation.Equals(((CitationCollection)NameFieldComparer.InsertSupportedException(reference)).Citations, ((CitationCollection)NameFieldComparer.InsertSupportedException(vis)).Citations)) return false;

            return true;
        }
        /// <summary>
        /// Runs the ContextPublisherStub check first. It then builds both collection comparers and
        /// only after that passes the finished instance to CloneSupportedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NameFieldComparer()
        {
            NameFieldComparer.CancelSupportedException();
            m_RecordInvocation = new ObjectCollectionComparer<Telvozo.MyFamilyTree.Citation> { Comparer = new MyFamilyTree.Classes.CitationEqualityComparer() };
            m_TemplateInvocation = new ObjectCollectionComparer<Telvozo.MyFamilyTree.Note> { Comparer = new Telvozo.Listeners.ServicePrototype() };
            NameFieldComparer.CloneSupportedException(this);
        }

        internal static void CloneSupportedException(object instance)
        {
        }
        #region Methods
        /// <summary>
        /// Each accessor below casts its argument to Name, so anything else throws
        /// InvalidCastException. The text accessors return object so their results can go straight
        /// into CalcSupportedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareSupportedException(object a)
        {
            return ((Name)a).Names;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeSupportedException(object a)
        {
            return ((Name)a).IsPrimary;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineSupportedException(object a)
        {
            return ((Name)a).Nickname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NameType DeleteSupportedException(object a)
        {
            return ((Name)a).NameType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchSupportedException(object a)
        {
            return ((Name)a).Prefix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopSupportedException(object a)
        {
            return ((Name)a).Suffix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedException(object a)
        {
            return ((Name)a).Surname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSupportedException(object a)
        {
            return ((Name)a).SurnamePrefix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareSupportedException(object a)
        {
            return ((Name)a).Matronymic;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallSupportedException(object a)
        {
            return ((Name)a).Patronymic;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSupportedException(object a)
        {
            return ((Name)a).CallName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptSupportedException(object a)
        {
            return ((Name)a).CustomDisplayFormat;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NamePartOption PublishSupportedException(object a)
        {
            return ((Name)a).PartOption;
        }
        /// <summary>
        /// Reads Notes through ObjectBaseWithNote, so the cast succeeds only for objects of that
        /// type or a type derived from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSupportedException(object a)
        {
            return ((ObjectBaseWithNote)a).Notes;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertSupportedException(object a)
        {
            return ((Name)a).Citations;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RevertSupportedPrototype()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AssetSupportedException()
        {
            return false;
        }
        /// <summary>
        /// Decides whether a text part hashes as 0. It returns true for null or "" and false for
        /// any other string, including whitespace such as " ".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalcSupportedException(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        /// <summary>
        /// Supplies the starting value for the hash; returning another value would change the hash
        /// of every Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int OrderSupportedException()
        {
            return Telvozo.Mocks.FnvHashFolding.Offset;
        }

        /// <summary>
        /// Called first in the constructor, before either comparer field is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedException()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        #endregion
    }
}
