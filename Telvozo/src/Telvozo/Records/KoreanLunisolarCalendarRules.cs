/*
 * Supplies a lunisolar calendar rule set whose data is built once by the static constructor and
 * then handed out by the overrides. The constructor fills a calendar definition, day, month and
 * era name tables, two string arrays and two double-to-int dictionaries from numeric string ids,
 * then loads a table of shorts from an embedded resource. The overrides return those shared static
 * objects, the year bounds 1501 and 2400, or a value read from the short table, which holds four
 * entries per year. Every caller gets the same instances, so a change made through one caller is
 * seen by all.
 */
using System;
using System.Collections.Generic;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using MyFamilyTree;
using Telvozo.MyFamilyTree;
using Telvozo.Dispatcher;
using Telvozo.Authentication;
using Telvozo.Stubs;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Telvozo.Records
{
    class KoreanLunisolarCalendarRules : LunisolarCalendarRules
    {
        #region Supported Protocols and Message Descriptors

        /// <summary>
        /// Holds the CalendarDefinition typed as object; GetCalendarDefinition casts it back.
        /// </summary>
        private static readonly object s_ErrorList;

        /// <summary>
        /// Holds the one CalendarNameTables instance that both FillGenericPublisher and
        /// RemoveGenericPublisher return.
        /// </summary>
        private static readonly object s_Publisher;

        private static readonly object s_Messages;

        private static readonly object s_Descriptions;

        /// <summary>
        /// Both dictionaries use the same two keys, double.MinValue and -852065; this one maps both
        /// keys to 2333.
        /// </summary>
        private static readonly Dictionary<double, int> s_SpecialValues;

        /// <summary>
        /// Maps double.MinValue to 0 and -852065 to 1.
        /// </summary>
        private static readonly Dictionary<double, int> s_SpecialValueMessages;

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static short[] CheckBridge()
        {
            byte[] b = (byte[])Telvozo.MyFamilyTree.Properties.Resources.LY1501_2400_KOR;
            short[] s = new short[b.Length / 2];
            // The resource must have an even byte count, because an odd count leaves the short
            // array one byte too small and BlockCopy throws.
            Buffer.BlockCopy(b, 0, s, 0, b.Length);
            return s;
        }

        /// <summary>
        /// Every piece of text in this class comes from this id lookup, and the cast throws if the
        /// lookup returns a non-string.
        /// </summary>
        private static string LookupString(int id)
        {
            return (string)CustomerCustomer.DeleteGenericInitializer(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarDefinition GetCalendarDefinition()
        {
            return (CalendarDefinition)s_ErrorList;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarNameTables FillGenericPublisher()
        {
            return (CalendarNameTables)s_Publisher;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarNameTables RemoveGenericPublisher()
        {
            return (CalendarNameTables)s_Publisher;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> CreateGenericPublisher()
        {
            return s_SpecialValues;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> DestroyGenericPublisher()
        {
            return s_SpecialValueMessages;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string[] ViewGenericPublisher()
        {
            return (string[])s_Messages;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string[] AssetGenericPublisher()
        {
            return (string[])s_Descriptions;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string SelectGenericPublisher()
        {
            return LookupString(25048);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int StopGenericPublisher()
        {
            return m_FirstStatus;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int ResetGenericPublisher()
        {
            return m_LastStatus;
        }

        /// <summary>
        /// Year bounds read through StopGenericPublisher and ResetGenericPublisher, which
        /// LoginGenericPublisher uses to find a row in the short table.
        /// </summary>
        private readonly int m_FirstStatus = 1501;
        private readonly int m_LastStatus = 2400;
        private static readonly object s_Descriptors;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int LoginGenericPublisher(int indexasset, int sum_visitor)
        {
            int offset, baseIndex;
            offset = indexasset - this.StopGenericPublisher();
            // Offsets outside 0 to 900 fall back to row 0, so a year out of range reads the 1501
            // row rather than throwing.
            if (offset < 0 || offset > this.ResetGenericPublisher() - this.StopGenericPublisher() + 1)
            {
                offset = 0;
            }
            baseIndex = offset * 4;
            // sum_visitor is not checked, so only 0 to 3 stay inside the year's row; a larger
            // value reads into the next row or past the end of the array.
            return ((short[])s_Descriptors)[baseIndex + sum_visitor];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string PatchGenericPublisher(Date asset, Authentication.CalendarDateFormatter.ListOrderDispatcher col)
        {
            // The era index from the converted date picks an entry in the two-item era name array,
            // so it must be 0 or 1.
            UIDate uiDate = this.UpdateGenericPublisher(asset);
            return (string)((object[])this.FillGenericPublisher().GetEraNames())[uiDate.Era];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string VisitGenericPublisher(Date init, int ivk_X, string pool)
        {
            string result;
            result = string.Empty;
            return result;
        }

        #region Static constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        static KoreanLunisolarCalendarRules()
        {
            CalendarNameTables publisher;

            // Runs before any string lookup or table is built.
            ContextPublisherStub.VerifyFailureUtils();

            // Twelve months, or thirteen in a leap year, with twelve named months, which matches
            // the twelve names plus an empty slot 0 in the month arrays.
            CalendarDefinition errorList = new CalendarDefinition();
            errorList.Abbreviation = LookupString(25060);
            errorList.SetFirstMonthOfYear(1);
            errorList.SetFirstDayOfWeek(1);
            errorList.SetDaysInWeek(7);
            errorList.SetMonthsInYear(12);
            errorList.SetMonthsInLeapYear(13);
            errorList.SetNamedMonthsInYear(12);
            s_ErrorList = errorList;

            publisher = new CalendarNameTables();

            publisher.SetDayNames(new string[] {
                LookupString(25070),
                LookupString(25080),
                LookupString(25090),
                LookupString(25100),
                LookupString(25110),
                LookupString(25120),
                LookupString(25130)
            });

            publisher.SetAbbreviatedDayNames(new string[] {
                LookupString(25140),
                LookupString(25146),
                LookupString(25152),
                LookupString(25158),
                LookupString(25164),
                LookupString(25170),
                LookupString(25176)
            });

            // Slot 0 is empty, so these entries can be indexed directly by a value starting at 1.
            // This array and the one passed to SetAbbreviatedMonthNames hold the same ids and should be kept
            // alike.
            publisher.SetMonthNames(new string[] {
                string.Empty,
                LookupString(25182),
                LookupString(25190),
                LookupString(25198),
                LookupString(25206),
                LookupString(25214),
                LookupString(25222),
                LookupString(25230),
                LookupString(25238),
                LookupString(25246),
                LookupString(25254),
                LookupString(25264),
                LookupString(25274)
            });

            publisher.SetAbbreviatedMonthNames(new string[] {
                string.Empty,
                LookupString(25182),
                LookupString(25190),
                LookupString(25198),
                LookupString(25206),
                LookupString(25214),
                LookupString(25222),
                LookupString(25230),
                LookupString(25238),
                LookupString(25246),
                LookupString(25254),
                LookupString(25264),
                LookupString(25274)
            });

            // Only two era names exist, which limits the era values PatchGenericPublisher can
            // accept.
            publisher.SetEraNames(new string[] {
                LookupString(24258),
                LookupString(24268)
            });

            s_Publisher = publisher;

            // Slot 0 is empty and ten looked-up strings follow, so valid indexes run from 1 to 10.
            s_Messages = new string[] {
                string.Empty,
                LookupString(25284),
                LookupString(25290),
                LookupString(25296),
                LookupString(25302),
                LookupString(25308),
                LookupString(25314),
                LookupString(25320),
                LookupString(25326),
                LookupString(25332),
                LookupString(25338) };

            // Slot 0 is empty and twelve looked-up strings follow, so valid indexes run from 1 to
            // 12.
            s_Descriptions = new string[] {
                string.Empty,
                LookupString(25344),
                LookupString(25352),
                LookupString(25360),
                LookupString(25368),
                LookupString(25376),
                LookupString(25384),
                LookupString(25392),
                LookupString(25400),
                LookupString(25408),
                LookupString(25416),
                LookupString(25422),
                LookupString(25428) };

            s_SpecialValues = new Dictionary<double, int>() { { double.MinValue, 2333 }, { -852065d, 2333 } };

            s_SpecialValueMessages = new Dictionary<double, int>() { { double.MinValue, 0 }, { -852065d, 1 } };

            // The short table is loaded last, after all the string lookups, and
            // LoginGenericPublisher depends on it being set.
            s_Descriptors = CheckBridge();
        }
        #endregion
    }
}
