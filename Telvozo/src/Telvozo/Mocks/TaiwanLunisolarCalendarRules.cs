/*
 * Supplies one calendar's rule data: the static constructor builds a calendar definition, a set of
 * name tables, three label arrays, two double-keyed maps and a table of 16-bit values loaded from
 * an embedded resource, all held in static fields. Most overrides hand these shared objects
 * straight back. The formatting overrides convert a Date with UpdateGenericPublisher and use the
 * resulting era, month or the raw day as an index into those arrays. LoginGenericPublisher reads
 * the resource table as rows of four values, clamping the row by the bounds from
 * StopGenericPublisher and ResetGenericPublisher.
 */
using Telvozo.Authentication;
using Telvozo.Dispatcher;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;

namespace Telvozo.Mocks
{
    class TaiwanLunisolarCalendarRules : LunisolarCalendarRules
    {
        /// <summary>
        /// Held as object and cast back to their real types in the accessors, so a cast there must
        /// match what the static constructor stores.
        /// </summary>
        static readonly object m_StubCode, paramCode, bridgeCode, schemaCode, m_ServiceCode;
        static readonly Dictionary<double, int> _ErrorCode;
        static readonly Dictionary<double, int> _PrototypeCode;
        static readonly object predicateCode;
        /// <summary>
        /// Lower and upper row bounds that LoginGenericPublisher reads through StopGenericPublisher
        /// and ResetGenericPublisher.
        /// </summary>
        readonly int m_InvocationCode = 0, processCode = 9999;
        static TaiwanLunisolarCalendarRules()
        {
            // Runs before any table is built, so whatever it does happens once, ahead of the first
            // use of this type.
            ContextPublisherStub.VerifyFailureUtils();
            // Twelve named months but thirteen in a leap year, with weeks of seven days starting
            // at day 1 and the year starting at month 1.
            global::MyFamilyTree.Messages.CalendarDefinition orderBridge = new global::MyFamilyTree.Messages.CalendarDefinition();
            orderBridge.Abbreviation = Text(26216);
            orderBridge.SetFirstMonthOfYear(1);
            orderBridge.SetFirstDayOfWeek(1);
            orderBridge.SetDaysInWeek(7);
            orderBridge.SetMonthsInYear(12);
            orderBridge.SetMonthsInLeapYear(13);
            orderBridge.SetNamedMonthsInYear(12);
            m_StubCode = orderBridge;
            CalendarNameTables param = new CalendarNameTables();
            param.SetDayNames(new string[] { Text(26226), Text(26236), Text(26246), Text(26256), Text(26266), Text(26276), Text(26286) });
            param.SetAbbreviatedDayNames(new string[] { Text(26296), Text(26304), Text(26312), Text(26320), Text(26328), Text(26336), Text(26344) });
            // Index 0 is an empty string, so month numbers 1 to 12 index the arrays directly
            // without subtracting one; each of these month arrays has 13 entries.
            param.SetMonthNames(new string[] { string.Empty, Text(25620), Text(25628), Text(25636), Text(25644), Text(25652), Text(25660), Text(25668), Text(25676), Text(25684), Text(25692), Text(26352), Text(26360) });
            param.SetAbbreviatedMonthNames(new string[] { string.Empty, Text(25620), Text(25628), Text(25636), Text(25644), Text(25652), Text(25660), Text(25668), Text(25676), Text(25684), Text(25692), Text(26352), Text(26360) });
            param.SetupBridge(new string[] { string.Empty, Text(25720), Text(25726), Text(25732), Text(25738), Text(25744), Text(25750), Text(25756), Text(25762), Text(25768), Text(25774), Text(26368), Text(26374) });
            param.ComputeParam(new string[] { string.Empty, Text(25720), Text(25726), Text(25732), Text(25738), Text(25744), Text(25750), Text(25756), Text(25762), Text(25768), Text(25774), Text(26368), Text(26374) });
            param.SetEraNames(new string[] { Text(26380), Text(26390) });
            paramCode = param;
            // Eleven entries, index 0 empty, so the usable indexes are 1 to 10.
            bridgeCode = new string[] { string.Empty, Text(25848), Text(25854), Text(25860), Text(25866), Text(25872), Text(25878), Text(25884), Text(25890), Text(25896), Text(25902) };
            schemaCode = new string[] { string.Empty, Text(25908), Text(25914), Text(25920), Text(25926), Text(25932), Text(25938), Text(25944), Text(25950), Text(25956), Text(25962), Text(25968), Text(25974) };
            // Thirty-one entries with an empty index 0; TestGenericPublisher indexes this array by
            // day number, so only days 0 to 30 stay within it.
            m_ServiceCode = new string[] { string.Empty, Text(25980), Text(25988), Text(25996), Text(26004), Text(26012), Text(26020), Text(26028), Text(26036), Text(26044), Text(26052), Text(25780), Text(25788), Text(26060), Text(26068), Text(26076), Text(26084), Text(26092), Text(26100), Text(26108), Text(26116), Text(26124), Text(26132), Text(26140), Text(26148), Text(26156), Text(26164), Text(26172), Text(26180), Text(26188), Text(26196) };
            // Both keys map to the same value here, while the companion map below gives them
            // different values (0 and 1).
            _ErrorCode = new Dictionary<double, int> { { double.MinValue, -1911 }, { 698026, -1911 } };
            _PrototypeCode = new Dictionary<double, int> { { double.MinValue, 0 }, { 698026, 1 } };
            // Built last; LoginGenericPublisher depends on this array being set.
            predicateCode = UpdateBridge();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static short[] UpdateBridge()
        {
            byte[] abbreviation = (byte[])Telvozo.MyFamilyTree.Properties.Resources.chineseLunisolarCalendar();
            // Each pair of bytes becomes one short in the machine's byte order, so a 1,000-byte
            // resource gives 500 values; an odd byte count would ask BlockCopy for more bytes than
            // the array holds and it would throw.
            short[] d = new short[abbreviation.Length / 2];
            Buffer.BlockCopy(abbreviation, 0, d, 0, abbreviation.Length);
            return d;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override global::MyFamilyTree.Messages.CalendarDefinition GetCalendarDefinition()
        {
            // Returns the one shared instance, so a change made by a caller is seen by every later
            // caller.
            return (global::MyFamilyTree.Messages.CalendarDefinition)m_StubCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override CalendarNameTables FillGenericPublisher()
        {
            // Returns the same shared tables object as RemoveGenericPublisher.
            return (CalendarNameTables)paramCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override CalendarNameTables RemoveGenericPublisher()
        {
            // Same object as FillGenericPublisher, not a separate copy.
            return (CalendarNameTables)paramCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> CreateGenericPublisher()
        {
            return _ErrorCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> DestroyGenericPublisher()
        {
            return _PrototypeCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string[] ViewGenericPublisher()
        {
            return (string[])bridgeCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string[] AssetGenericPublisher()
        {
            return (string[])schemaCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string SelectGenericPublisher()
        {
            return Text(26204);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int StopGenericPublisher()
        {
            return m_InvocationCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int ResetGenericPublisher()
        {
            return processCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int LoginGenericPublisher(int ID_last, int ivk)
        {
            // Rows are counted from the lower bound; with a lower bound of 0 and ID_last 2024, val
            // is 2024, which passes the check against 9999 - 0 + 1 = 10000, so offset is 8096 and
            // the value read is at 8096 + ivk.
            int val = ID_last - StopGenericPublisher();
            if (val < 0 || val > ResetGenericPublisher() - StopGenericPublisher() + 1)
            {
                // Any out-of-range row, such as ID_last -5, falls back to row 0 and does not
                // throw.
                val = 0;
            }
            // Four shorts per row; ivk picks the column and is not checked, so only 0 to 3 stays
            // inside the chosen row.
            int offset = val * 4;
            return ((short[])predicateCode)[offset + ivk];
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string PatchGenericPublisher(Telvozo.MyFamilyTree.Date res, CalendarDateFormatter.ListOrderDispatcher ord)
        {
            Telvozo.MyFamilyTree.UIDate uIDate = UpdateGenericPublisher(res);
            // The era from the converted date indexes the label array directly, so the era must be
            // 0 or 1 to match the two strings passed to SetEraNames.
            return (string)(((object[])FillGenericPublisher().GetEraNames())[uIDate.Era]);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string TestGenericPublisher(Telvozo.MyFamilyTree.Date def, string map)
        {
            // The day is used as is, with no calendar conversion, unlike the other formatting
            // overrides.
            return (string)(((object[])m_ServiceCode)[(int)def.Day]);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string ListGenericPublisher(Telvozo.MyFamilyTree.Date instance, string reg, CalendarDateFormatter.ListOrderDispatcher pool)
        {
            // The converted month, not the stored one, drives the lookup, so every branch below
            // relies on UpdateGenericPublisher returning months 1 to 12.
            Telvozo.MyFamilyTree.UIDate uIDate = UpdateGenericPublisher(instance);
            // Each of the four format strings selects a different month-name array from the shared
            // tables; the comparison is an exact string match.
            if (reg == Text(25446))
            {
                return (string)(((object[])FillGenericPublisher().CountParam())[(int)uIDate.Month]);
            }
            if (reg == Text(25452))
            {
                return (string)(((object[])FillGenericPublisher().OrderBridge())[(int)uIDate.Month]);
            }
            if (reg == Text(25460))
            {
                return (string)(((object[])FillGenericPublisher().GetAbbreviatedMonthNames())[(int)uIDate.Month]);
            }
            if (reg == Text(25470))
            {
                return (string)(((object[])FillGenericPublisher().GetMonthNames())[(int)uIDate.Month]);
            }
            // A format string matching none of the four gives an empty string rather than an
            // error.
            return string.Empty;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string VisitGenericPublisher(Telvozo.MyFamilyTree.Date ident, int visitor_high, string state)
        {
            // Returns an empty string for every input.
            return string.Empty;
        }
        static string Text(int id)
        {
            // Every label in this class is fetched by numeric id through this call, and the result
            // is cast to string.
            return (string)CustomerCustomer.DeleteGenericInitializer(id);
        }
    }
}
