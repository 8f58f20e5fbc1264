/*
 * Keeps one lazily created TouchHelper and reads the system digitizer metric to report whether
 * multi-touch input is available.
 */
using System.Windows.Forms;

namespace Telvozo.MyFamilyTree
{
    partial class TouchHelper
    {
        static TouchHelper Instance_Field;

        /// <summary>
        /// Creates TouchHelper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TouchHelper()
        {
            InitializeTouch(this);
        }

        internal static void InitializeTouch(object instance)
        {
        }

        /// <summary>
        /// The used TouchHelper object
        /// </summary>
        public static TouchHelper Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The first access creates the object, and later calls return that same stored
                // instance.
                if (Instance_Field == null)
                    Instance_Field = new TouchHelper();
                return Instance_Field;
            }
        }

        /// <summary>
        /// System's state for multi-touch input recognition.
        /// </summary>
        internal static DigitizerStatus Status
        {
            // GetSystemMetrics returns the digitizer capability bits as an integer, which are read
            // as DigitizerStatus flags.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (DigitizerStatus)qc.NativeMethods.GetSystemMetrics(DigitizerIndex.SM_DIGITIZER); }
        }

        /// <summary>
        /// Does the system capable of multi-touch input recognition?
        /// </summary>
        public static bool IsMultiTouchReady
        {
            // The two flags are combined into one mask, so this is true when either bit is set;
            // for example, a status with only Ready set still gives true.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (Status & (DigitizerStatus.MultiInput | DigitizerStatus.Ready)) != 0; }
        }
    }
}
