/*
 * Ranks two PackagedFile objects for a merge on file name alone. If TextExtensions.AreEqual with
 * the flag false reports the names equal, the MergeMatch has rank 0; otherwise it has rank 10,
 * with nothing in between. The new and existing items are passed into the result unchanged either
 * way.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.States;

namespace MyFamilyTree.Messages
{
    partial class PackagedFileMergeMatcher : IMergeMatcher<PackagedFile>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MergeMatch GetMatchRank(PackagedFile task, PackagedFile result)
        {
            MergeMatch returnValue;
            // This is a plain two-way split: identical names give 0, and any name difference gives
            // 10, whatever else the files hold.
            if (TextExtensions.AreEqual(CountSupportedDatabase(task), CountSupportedDatabase(result), false))
            {
                returnValue = new MergeMatch
                {
                    Rank = 0,
                    NewItem = task,
                    ExistingItem = result
                };
            }
            else
            {
                returnValue = new MergeMatch
                {
                    Rank = 10,
                    NewItem = task,
                    ExistingItem = result
                };
            }

            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackagedFileMergeMatcher()
        {
            RegisterSupportedDatabase();
            RevertSupportedDatabase(this);
        }

        internal static void RevertSupportedDatabase(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountSupportedDatabase(object item)
        {
            // Casting the object argument means anything other than a PackagedFile throws
            // InvalidCastException here.
            return ((PackagedFile)item).FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalculateSupportedDatabase()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InvokeSupportedDatabase()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedDatabase()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
