/*
 * Ranks how closely an incoming Task matches an existing one and returns the pair with that rank.
 * Rank 0 means TaskEqualityComparer finds the two equal. Otherwise description, summary and start
 * date are compared, and the rank rises as fewer of them agree, up to 10 when neither text field
 * matches. The comparer is created in the constructor and kept in a field, so GetMatchRank depends
 * on construction having run.
 */
namespace MyFamilyTree.Properties
{
    using global::Telvozo.MyFamilyTree;
    using global::Telvozo.States;
    using global::Telvozo.Stubs;
    using global::MyFamilyTree.Identifiers;
    using global::MyFamilyTree.Messages;
    using System;
    using System.Runtime.CompilerServices;

    internal partial class TaskMergeMatcher : IMergeMatcher<Task>
    {
        /// <summary>
        /// Typed as object and cast to ObjectBaseComparer&lt;Task&gt; on every call, so it must
        /// hold a comparer of that type.
        /// </summary>
        private object serverPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MergeMatch GetMatchRank(Task instance, Task result)
        {
            MergeMatch none;

            if (((ObjectBaseComparer<Task>) serverPrototype).Equals(instance, result))
            {
                none = new MergeMatch();
                none.Rank = 0;
                none.NewItem = instance;
                none.ExistingItem = result;
                return none;
            }

            bool flag = TextExtensions.AreEqual(WriteSupportedDatabase(instance), WriteSupportedDatabase(result), false);
            bool flag2 = TextExtensions.AreEqual(CheckSupportedDatabase(instance), CheckSupportedDatabase(result), false);

            DateTime? nullable = instance.StartDate;
            DateTime? nullable2 = result.StartDate;
            bool flag3;
            // Start dates agree when both are missing, or when both are present and equal; one
            // present and one missing is a mismatch.
            if (nullable.HasValue != nullable2.HasValue)
            {
                flag3 = false;
            }
            else if (nullable.HasValue)
            {
                flag3 = RateSupportedDatabase(nullable.GetValueOrDefault(), nullable2.GetValueOrDefault());
            }
            else
            {
                flag3 = true;
            }

            // Example: same summary, different description and both start dates null gives flag
            // false with flag2 and flag3 true, so rank 2. Both texts equal but dates differing
            // gives rank 3.
            int num = 10;
            if (flag && flag2 && flag3)
            {
                num = 1;
            }
            else if (flag && flag3)
            {
                num = 2;
            }
            else if (flag2 && flag3)
            {
                num = 2;
            }
            else if (flag || flag2)
            {
                num = 3;
            }

            none = new MergeMatch();
            none.Rank = num;
            none.NewItem = instance;
            none.ExistingItem = result;
            return none;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskMergeMatcher()
        {
            InstantiateSupportedDatabase();
            this.serverPrototype = new TaskEqualityComparer();
            ForgotSupportedDatabase(this);
        }

        internal static void ForgotSupportedDatabase(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteSupportedDatabase(object a)
        {
            return ((Task) a).TaskDescription;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckSupportedDatabase(object a)
        {
            return ((Task) a).TaskSummary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RateSupportedDatabase(DateTime a, DateTime b)
        {
            // DateTime equality compares ticks only, so values that differ only in Kind still
            // match.
            return a == b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedDatabase()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
