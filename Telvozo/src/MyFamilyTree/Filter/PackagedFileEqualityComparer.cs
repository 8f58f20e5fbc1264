/*
 * Defines PackagedFile equality by id and file name only, and builds the hash from those same two
 * inputs. Equals rejects either null argument, then checks ids through the base IsIdEqual and
 * names through TextExtensions.AreEqual. GetHashCode starts from FnvHashFolding.Offset, folds in
 * the base id hash, then folds in the name hash. Static helpers do the casts and the empty-name
 * test. The constructor calls ContextPublisherStub.VerifyFailureUtils and then an empty hook.
 */
namespace MyFamilyTree.Filter
{
    using global::Telvozo.Mocks;
    using global::Telvozo.MyFamilyTree;
    using global::Telvozo.Stubs;
    using global::MyFamilyTree.Messages;
    using System.Runtime.CompilerServices;

    internal partial class PackagedFileEqualityComparer : ObjectBaseComparer<PackagedFile>
    {
        /// <summary>
        /// Two files count as equal only when both are non-null, their ids match and their file
        /// names match under AreEqual.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(PackagedFile info, PackagedFile cont)
        {
            if (info == null)
            {
                return false;
            }
            if (cont == null)
            {
                return false;
            }
            // Ids are checked first, so files with different ids are rejected before any name is
            // read.
            if (!IsIdEqual(info, cont))
            {
                return false;
            }
            return TextExtensions.AreEqual(TestSupportedInterceptor(info), TestSupportedInterceptor(cont), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(PackagedFile config)
        {
            // A null or empty file name contributes 0, so the two hash alike; otherwise the
            // string's own hash is used.
            int attributeCode = DisableSupportedInterceptor(TestSupportedInterceptor(config)) ? 0 : TestSupportedInterceptor(config).GetHashCode();
            int hashCode = CollectSupportedInterceptor();
            GetIdHashCode(config, ref hashCode);
            FnvHashFolding.FoldIn(ref hashCode, attributeCode);
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackagedFileEqualityComparer()
        {
            FlushSupportedInterceptor();
            SortSupportedInterceptor(this);
        }

        internal static void SortSupportedInterceptor(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestSupportedInterceptor(object a)
        {
            // A null argument throws NullReferenceException here, so GetHashCode needs a non-null
            // file.
            return ((PackagedFile)a).FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DisableSupportedInterceptor(object a)
        {
            return string.IsNullOrEmpty((string) a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CollectSupportedInterceptor()
        {
            return FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushSupportedInterceptor()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
