using System;
using System.Collections.Generic;
using MyFamilyTree.Workers;
using MyFamilyTree.Messages;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.MyFamilyTree;
using System.Threading.Tasks;
using MyFamilyTree.Licensing;

namespace Telvozo.Stubs
{
    partial class LivingPeopleUpdater
    {
        /// <summary>
        /// Limits are fixed for the whole run: the configured maximum living age plus the constants
        /// 16, 30, 12, 51, 5 and 40, in the order DeceasedStatusCalculator expects them. One
        /// SchemaGetter, and so one DeceasedStatusCalculator, is shared by all parallel batches, so
        /// IsDeceased must not change shared state between calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateLivingPeople(ObservableCollectionBase<Person> init)
        {
            var worker = new SchemaGetter();
            worker.serviceGetter = new DeceasedStatusCalculator(Settings.Default.MaxLivingAge, 16, 30, 12, 51, 5, 40);

            // The people are split into batches by SplitRoundRobin and each batch runs on a pool
            // thread under ParallelLoopOptions.Options. Parallel.ForEach returns only after all
            // batches finish, and a failure in any batch surfaces as an AggregateException.
            Parallel.ForEach(EnumerableExtensions.SplitRoundRobin<Person>(init, ParallelLoopOptions.GetDoubledDegreeOfParallelism()), ParallelLoopOptions.Options, new Action<IEnumerable<Person>>(worker.CalcBase));
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LivingPeopleUpdater()
        {
            AwakeSupportedExporter();
            MoveSupportedExporter(this);
        }

        internal static void MoveSupportedExporter(object instance)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedExporter()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool EnableSupportedExporter()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RestartSupportedExporter()
        {
            return false;
        }

        private sealed class SchemaGetter
        {
            public DeceasedStatusCalculator serviceGetter;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SchemaGetter()
            {
                PostFailureSpecification();
                CompareFailureSpecification(this);
            }

            internal static void CompareFailureSpecification(object instance)
            {
            }

            /// <summary>
            /// Each batch writes IsLiving only on its own people. Running batches in parallel stays
            /// consistent as long as no person appears in two batches.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CalcBase(IEnumerable<Person> config)
            {
                foreach (var set in config)
                {
                    // A person counts as living exactly when IsDeceased returns false, so a
                    // true result from the age-limit check marks them deceased. Any previous
                    // IsLiving value is overwritten.
                    set.IsLiving = !serviceGetter.IsDeceased(set);
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PostFailureSpecification()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StopFailureSpecification()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConcatFailureSpecification()
            {
                return false;
            }
        }
    }
}
