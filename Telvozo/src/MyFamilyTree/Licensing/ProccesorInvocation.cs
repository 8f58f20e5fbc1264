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
    internal partial class ProccesorInvocation : ObjectBaseComparer<Name>
    {
        private ObjectCollectionComparer<Telvozo.MyFamilyTree.Citation> m_RecordInvocation;
        private ObjectCollectionComparer<Telvozo.MyFamilyTree.Note> m_TemplateInvocation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Name setup)
        {
            // The seed is ExporterAnnotationMock.Offset, the same starting value the author
            // comparer uses.
            int c = ProccesorInvocation.OrderSupportedException();
            // Every string name part maps null and empty alike to 0, so "" and null never change
            // the hash differently.
            int b = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.PrepareSupportedException(setup)) ? 0 : ProccesorInvocation.PrepareSupportedException(setup).GetHashCode();
            int a = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.DefineSupportedException(setup)) ? 0 : ProccesorInvocation.DefineSupportedException(setup).GetHashCode();
            int d = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.PatchSupportedException(setup)) ? 0 : ProccesorInvocation.PatchSupportedException(setup).GetHashCode();
            int e = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.ConcatSupportedException(setup)) ? 0 : ProccesorInvocation.ConcatSupportedException(setup).GetHashCode();
            int f = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.PostSupportedException(setup)) ? 0 : ProccesorInvocation.PostSupportedException(setup).GetHashCode();
            int g = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.CallSupportedException(setup)) ? 0 : ProccesorInvocation.CallSupportedException(setup).GetHashCode();
            int i = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.CompareSupportedException(setup)) ? 0 : ProccesorInvocation.CompareSupportedException(setup).GetHashCode();
            int m = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.CreateSupportedException(setup)) ? 0 : ProccesorInvocation.CreateSupportedException(setup).GetHashCode();
            int n = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.InterruptSupportedException(setup)) ? 0 : ProccesorInvocation.InterruptSupportedException(setup).GetHashCode();
            int o = ProccesorInvocation.CalcSupportedException(ProccesorInvocation.StopSupportedException(setup)) ? 0 : ProccesorInvocation.StopSupportedException(setup).GetHashCode();
            // The id goes in before any field. Each PopCollection then folds one part into c, and
            // reordering these calls can change the resulting numbers.
            GetIdHashCode(setup, ref c);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, b);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, a);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, d);
            // Suffix (o) is folded right after Prefix, ahead of Surname. This differs from the
            // order in Equals, which is fine because only the hash depends on fold order.
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, o);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, e);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, f);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, g);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, i);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, m);
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, n);
            // IsPrimary, NameType and PartOption are value fields hashed directly. They have no
            // null check because they cannot be null.
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, ProccesorInvocation.ChangeSupportedException(setup).GetHashCode());
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, DeleteSupportedException(setup).GetHashCode());
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, ProccesorInvocation.PublishSupportedException(setup).GetHashCode());
            // Notes and Citations use the same collection comparers as Equals, which keeps hashes
            // consistent with equality.
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, m_TemplateInvocation.GetHashCode(((NoteCollection)ProccesorInvocation.AddSupportedException(setup)).Notes));
            Telvozo.Mocks.ExporterAnnotationMock.PopCollection(ref c, m_RecordInvocation.GetHashCode(((CitationCollection)ProccesorInvocation.InsertSupportedException(setup)).Citations));
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Name reference, Name vis)
        {

            // A null on either side, including both, makes the names unequal.
            if (reference == null) return false;
            if (vis == null) return false;
            // Ids are checked first, so names with different ids are rejected before any string
            // comparison.
            if (!IsIdEqual(reference, vis)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.PrepareSupportedException(reference), ProccesorInvocation.PrepareSupportedException(vis), false)) return false;
            // Cheap value checks such as IsPrimary and NameType sit between string checks and exit
            // early on a mismatch.
            if (ProccesorInvocation.ChangeSupportedException(reference) != ProccesorInvocation.ChangeSupportedException(vis)) return false;

            if (!IndexerErrorMessage.StopList(ProccesorInvocation.DefineSupportedException(reference), ProccesorInvocation.DefineSupportedException(vis), false)) return false;
            if (ProccesorInvocation.DeleteSupportedException(reference) != ProccesorInvocation.DeleteSupportedException(vis)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.PatchSupportedException(reference), ProccesorInvocation.PatchSupportedException(vis), false)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.StopSupportedException(reference), ProccesorInvocation.StopSupportedException(vis), false)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.ConcatSupportedException(reference), ProccesorInvocation.ConcatSupportedException(vis), false)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.PostSupportedException(reference), ProccesorInvocation.PostSupportedException(vis), false)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.CompareSupportedException(reference), ProccesorInvocation.CompareSupportedException(vis), false)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.CallSupportedException(reference), ProccesorInvocation.CallSupportedException(vis), false)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.CreateSupportedException(reference), ProccesorInvocation.CreateSupportedException(vis), false)) return false;
            if (!IndexerErrorMessage.StopList(ProccesorInvocation.InterruptSupportedException(reference), ProccesorInvocation.InterruptSupportedException(vis), false)) return false;
            if (ProccesorInvocation.PublishSupportedException(reference) != ProccesorInvocation.PublishSupportedException(vis)) return false;
            // Notes are compared item by item through ServicePrototype, and Citations through
            // RuleInvocationClass.
            if (!this.m_TemplateInvocation.Equals(((NoteCollection)ProccesorInvocation.AddSupportedException(reference)).Notes, ((NoteCollection)ProccesorInvocation.AddSupportedException(vis)).Notes)) return false;
            // Citations are checked last, so collection work only happens when every scalar part
            // already matches.
            if (!this.m_RecordInvocation.Equals(((CitationCollection)ProccesorInvocation.InsertSupportedException(reference)).Citations, ((CitationCollection)ProccesorInvocation.InsertSupportedException(vis)).Citations)) return false;

            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProccesorInvocation()
        {
            // CancelSupportedException runs before any comparer field is assigned.
            ProccesorInvocation.CancelSupportedException();
            // Each element type gets its own element comparer. Swapping them would compare
            // citations with note rules.
            m_RecordInvocation = new ObjectCollectionComparer<Telvozo.MyFamilyTree.Citation> { Comparer = new MyFamilyTree.Classes.RuleInvocationClass() };
            m_TemplateInvocation = new ObjectCollectionComparer<Telvozo.MyFamilyTree.Note> { Comparer = new Telvozo.Listeners.ServicePrototype() };
            // The instance is handed on only after both collection comparers exist, so they are
            // never null when reached through it.
            ProccesorInvocation.CloneSupportedException(this);
        }

        internal static void CloneSupportedException(object instance)
        {
        }
        #region Methods
        /// <summary>
        /// Every accessor below casts to Name and throws InvalidCastException for any other type.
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSupportedException(object a)
        {
            // The cast to ObjectBaseWithNote lets Notes be read from the shared base class.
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalcSupportedException(object a)
        {
            // The cast throws for a non-string argument, so only string-valued parts may be passed
            // here.
            return string.IsNullOrEmpty((string)a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int OrderSupportedException()
        {
            return Telvozo.Mocks.ExporterAnnotationMock.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedException()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        #endregion
    }
}
