/*
 * Reads the machine's processor count once and derives the shared parallel-loop settings from it,
 * all held in static fields. Initialize stores the core count, stores twice that count separately,
 * creates a new ParallelOptions and then caps its MaxDegreeOfParallelism at the core count.
 * Callers read GetNumberOfCores, GetDoubledDegreeOfParallelism and Options afterwards; before
 * Initialize runs they return 0, 0 and null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
namespace MyFamilyTree.Workers
{
    internal partial class ParallelLoopOptions
    {
        /// <summary>
        /// Realizar los cálculos en paralalelo
        /// </summary>
        private static  int  instanceConnection ;

        /// <summary>
        /// Backing store for Options; it stays null until Initialize assigns a new instance.
        /// </summary>
        private static  ParallelOptions  m_ModelConnection ;

        /// <summary>
        /// Twice the core count, kept apart from Options, whose cap stays at the plain core count.
        /// </summary>
        private static  int  m_GlobalConnection ;

        internal static int GetNumberOfCores()
        {
            return instanceConnection;
        }

        private static void CustomizeReg(int instance_X)
        {
            instanceConnection = instance_X;
        }

        /// <summary>
        /// The options every parallel loop of the program runs with; Initialize sets them up.
        /// </summary>
        internal static ParallelOptions Options
        {
            get { return FlushReg(); }
            private set { FillReg(value); }
        }

        internal static ParallelOptions FlushReg()
        {
            return m_ModelConnection;
        }

        private static void FillReg(object v)
        {
            m_ModelConnection = (ParallelOptions)v;
        }

        internal static int GetDoubledDegreeOfParallelism()
        {
            return m_GlobalConnection;
        }

        private static void CancelReg(int index_res)
        {
            m_GlobalConnection = index_res;
        }

        internal static void Initialize()
        {
            // With 8 cores, this leaves GetNumberOfCores at 8, the doubled value at 16 and
            // Options.MaxDegreeOfParallelism at 8.
            RateDistributedRef(CheckDistributedRef());
            if (LoginDistributedRef())
            {
                // Reads the core count stored one step earlier, so this must follow
                // RateDistributedRef or it doubles 0.
                ForgotDistributedRef(InstantiateDistributedRef() * 2);
                CalculateDistributedRef(new ParallelOptions());
            }
            // Must run after the options are created: with Options still null, setting the
            // property in CountDistributedRef throws NullReferenceException.
            CountDistributedRef(InvokeDistributedRef(), CheckDistributedRef());
        }

		/// <summary>
		/// Runs the registration hook, then passes the new instance to RevertDistributedRef, which
		/// does nothing with it.
		/// </summary>
		public ParallelLoopOptions()
        {
            RegisterDistributedRef();
            RevertDistributedRef(this);
        }

        internal static void RevertDistributedRef(object instance)
        {
        }

        internal static int CheckDistributedRef()
        {
            return Environment.ProcessorCount;
        }

        internal static void RateDistributedRef(int instance_X)
        {
            CustomizeReg(instance_X);
        }

        internal static int InstantiateDistributedRef()
        {
            return GetNumberOfCores();
        }

        internal static void ForgotDistributedRef(int index_res)
        {
            CancelReg(index_res);
        }

        internal static void CalculateDistributedRef(object a)
        {
            Options = (ParallelOptions)a;
        }

        internal static object InvokeDistributedRef()
        {
            return Options;
        }

        internal static void CountDistributedRef(object a, int b)
        {
            ((ParallelOptions)a).MaxDegreeOfParallelism = b;
        }

        internal static bool LoginDistributedRef()
        {
            // This is a constant, so the branch in Initialize never skips.
            return true;
        }

        internal static bool WriteDistributedRef()
        {
            return false;
        }

        internal static void RegisterDistributedRef()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }




    }
}
