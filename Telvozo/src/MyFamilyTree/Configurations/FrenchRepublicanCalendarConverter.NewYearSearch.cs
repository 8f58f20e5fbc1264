/*
 * Locates the day on which a year begins by astronomy: a day qualifies once the solar longitude
 * reaches 180, measured at the next midnight at the location in utilsParam and converted to
 * universal time. SetterOrderDispatcher carries that test, and RemoveBroadcaster pairs it with a
 * start estimate for CalendarMath.Min.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

using Telvozo;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Watchers;

using MyFamilyTree.Configurations;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Configurations
{
    internal partial class FrenchRepublicanCalendarConverter : CalendarConverterBase
    {
        [Serializable]
        private sealed partial class SetterOrderDispatcher
        {
            /// <summary>
            /// A single shared instance whose RateInfo serves as the predicate; the static
            /// constructor builds it.
            /// </summary>
            public static readonly SetterOrderDispatcher _InfoImporter;
            /// <summary>
            /// A delegate cache that RemoveBroadcaster fills on first use and reuses afterwards.
            /// </summary>
            public static Func<Double, Boolean> m_IdentifierImporter;

            static SetterOrderDispatcher()
            {
                UpdateFailureBridge();
                _InfoImporter = new SetterOrderDispatcher();
            }
            public SetterOrderDispatcher()
            {
                UpdateFailureBridge();
                ValidateFailureBridge(this);
            }

            internal static void ValidateFailureBridge(object instance)
            {
            }

            /// <summary>
            /// True when the solar longitude at the start of the following day is 180 or more.
            /// </summary>
            internal Boolean RateInfo(Double dayNumber)
            {
                return (Double)180 <= ResetFailureBridge((Double)ReflectFailureBridge((Double)dayNumber));
            }

            internal static void UpdateFailureBridge() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
            internal static Boolean InitFailureBridge() { return true; }
            internal static Boolean FindFailureBridge() { return false; }
            internal static Double ReflectFailureBridge(Double value) { return FillBroadcaster(value); }
            internal static Double ResetFailureBridge(Double value) { return CalendarAstronomy.SolarLongitudeAt(value); }
        }

        /// <summary>
        /// Reads utilsParam, which the outer class's static constructor sets before any of its
        /// static methods can run.
        /// </summary>
        static Double FillBroadcaster(Double value) { return CallSupportedPrinter((Double)CompareSupportedPrinter((Double)(value + 1), (Object)utilsParam), (Object)utilsParam); }
        /// <summary>
        /// The start point is the floored prior estimate for longitude 180 before the next midnight
        /// of value, minus one day.
        /// </summary>
        static Double RemoveBroadcaster(Double value) { return CalendarMath.Min((Double)(PublishSupportedPrinter((Double)InterruptSupportedPrinter((Double)180, (Double)CreateSupportedPrinter(value))) - 1), (Func<Double, Boolean>)(SetterOrderDispatcher.m_IdentifierImporter ?? (SetterOrderDispatcher.m_IdentifierImporter = new Func<Double, Boolean>(SetterOrderDispatcher._InfoImporter.RateInfo)))); }
    }
}
