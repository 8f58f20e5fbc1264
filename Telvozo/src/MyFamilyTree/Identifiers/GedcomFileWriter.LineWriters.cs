/*
 * Writes lines made of a number, a tag and an optional value. Each line is built from a pattern
 * returned by CallDistributedRecord plus an argument array, and handed to listenerThread through
 * PatchDistributedParser. VisitRules is the central path: it prepares a value, measures it against
 * a fixed 255 budget, then writes it on one line or spreads it over extra lines at the next
 * number. SelectRules, PatchRules, AssetRules and the three small line writers all end in this
 * same PatchDistributedParser call. The constructors fill the id caches, lookup tables, flags and
 * culture the writers share. The static accessors at the end read export options from the
 * application settings and the shared family tree data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Telvozo.Dispatcher;
using Telvozo.Watchers;
using MyFamilyTree.Messages;

namespace MyFamilyTree.Identifiers
{

#pragma warning disable 1591

    internal partial class GedcomFileWriter : IDisposable
    {
        /// <summary>
        /// Returns without output when PatchDistributedRecord accepts task. Otherwise it maps task
        /// through m_RegistryThread to a key and writes one line at selection carrying a stored tag
        /// and that key. valueThread keeps only the first task seen for each key, so a later task
        /// giving the same key leaves the entry unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssetRules(string task, int selection)
        {
            if (PatchDistributedRecord(task))
            {
                return;
            }

            string key = (string)CountDistributedFacade(m_RegistryThread, task);
            if (!valueThread.ContainsKey(key))
            {
                valueThread.Add(key, task);
            }

            LoginRules(selection, (string)CallDistributedRecord(55426), key);
        }

        /// <summary>
        /// Writes nothing unless DeleteDistributedParser accepts param against DateTime.MinValue.
        /// ToLocalTime converts a Utc or Unspecified value and leaves a Local one as it is. Both
        /// parts are formatted with a culture created with useUserOverride false, so the machine's
        /// regional settings cannot change the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectRules(DateTime param, int column_result)
        {
            if (!DeleteDistributedParser(param, System.DateTime.MinValue))
            {
                return;
            }

            DateTime dte = param.ToLocalTime();
            string part1 = (string)AwakeDistributedRecord(dte.ToString((string)CallDistributedRecord(154088), (System.IFormatProvider)new System.Globalization.CultureInfo((string)CallDistributedRecord(148618), false)));
            string part2 = (string)AwakeDistributedRecord(dte.ToString((string)CallDistributedRecord(157462), (System.IFormatProvider)new System.Globalization.CultureInfo((string)CallDistributedRecord(148618), false)));

            ResetRules(column_result, (string)CallDistributedRecord(157482));
            // Both parts use the default budget of 255 and striptoken3 false, so an empty part
            // writes no line even though the header at column_result has already been written.
            VisitRules(column_result + 1, (string)CallDistributedRecord(54042), part1, 255, false);
            VisitRules(column_result + 2, (string)CallDistributedRecord(55618), part2, 255, false);
        }

        /// <summary>
        /// Builds one line from a stored pattern and the three arguments, the same way as
        /// ResetRules and LoginRules; the three differ only in pattern and argument count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopRules(int info_High, string connection, string c)
        {
            PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), (object)(string)CallDistributedRecord(157494), new object[] { info_High, connection, c }));
        }

        /// <summary>
        /// Two-argument form, a tag line with no value. VisitRules calls it for an empty value only
        /// when striptoken3 is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetRules(int row_last, string map)
        {
            PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), (object)(string)CallDistributedRecord(29816), new object[] { row_last, map }));
        }

        /// <summary>
        /// Three-argument line used by AssetRules to write the key it obtained from
        /// m_RegistryThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginRules(int last, string ord, string filter)
        {
            PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), (object)(string)CallDistributedRecord(157524), new object[] { last, ord, filter }));
        }

        /// <summary>
        /// The tag passed on is itself built from cust and dir through a stored pattern; pred2 then
        /// goes through the full VisitRules path at number setupmax.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PatchRules(int setupmax, string cust, string dir, string pred2)
        {
            VisitRules(setupmax, (string)CloneDistributedRecord(AddDistributedRecord(), (object)(string)CallDistributedRecord(157554), new object[] { cust, dir }), pred2, 255, false);
        }

        /// <summary>
        /// When DefineDistributedRecord accepts temp the method stops early. It writes the bare tag
        /// line only if striptoken3 is true, so by default such a value produces no output. result2
        /// affects the width limit only when ruleThread is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VisitRules(int column_key, string result, string temp, int result2 = 255, bool striptoken3 = false)
        {
            if (DefineDistributedRecord(temp))
            {
                if (striptoken3)
                {
                    ResetRules(column_key, result);
                }
                return;
            }

            // From here the working copy in str is what gets measured and written. The original
            // temp is still used for the two PublishDistributedParser checks below.
            StringBuilder str = (StringBuilder)StopDistributedParser(temp);
            ConcatDistributedParser(str, CallDistributedRecord(71624), CallDistributedRecord(71616));
            ConcatDistributedParser(str, CallDistributedRecord(157576), CallDistributedRecord(157608));
            ConcatDistributedParser(str, CallDistributedRecord(157636), CallDistributedRecord(157670));
            ConcatDistributedParser(str, CallDistributedRecord(157700), CallDistributedRecord(157728));
            ConcatDistributedParser(str, CallDistributedRecord(157752), CallDistributedRecord(157780));

            // Tag, number and separator are measured with the same helper and
            // CheckDistributedFacade() argument as the value. All four lengths are therefore in
            // one unit and can be subtracted from the fixed 255 total.
            int tagLength = PostDistributedParser(CheckDistributedFacade(), ManageDistributedDescriptor(result, CallDistributedRecord(35294)));
            int levelLength = PostDistributedParser(CheckDistributedFacade(), ManageDistributedDescriptor(column_key.ToString((IFormatProvider)AddDistributedRecord()), CallDistributedRecord(35294)));
            int separatorLength = PostDistributedParser(CheckDistributedFacade(), CallDistributedRecord(57972));

            char[] chars = new char[CompareDistributedParser(str)];
            CallDistributedParser(str, 0, chars, 0, CompareDistributedParser(str));
            int valueLength = CreateDistributedParser(CheckDistributedFacade(), chars);

            // For example, a tag of length 4, a number of length 1 and a separator of length 1
            // leave 255 - 4 - 1 - 1 = 249. With ruleThread set, the whole 249 is the limit;
            // otherwise InterruptDistributedParser combines 249 with result2.
            int available = 255 - tagLength - levelLength - separatorLength;
            int limit = ruleThread ? available : InterruptDistributedParser(available, result2);

            // One line is written only when the value is strictly shorter than the limit and temp
            // passes neither PublishDistributedParser check. Failing any of the three sends even a
            // short value down the splitting path.
            if (valueLength < limit
                && !PublishDistributedParser(temp, CallDistributedRecord(58618))
                && !PublishDistributedParser(temp, CallDistributedRecord(29346)))
            {
                PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), CallDistributedRecord(29834), new object[] { column_key, result, str }));
                return;
            }

            // The builder text is cut at every '\n' and '\r'. TextExtensions.ChangeList then
            // breaks each piece into parts sized from the number, the tag, the separator length
            // and result2.
            string[] lines = (string[])StopDistributedProcess(str.ToString(), new char[] { '\n', '\r' });
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                List<string> parts = Enumerable.ToList<string>(TextExtensions.ChangeList(lines[lineIndex], column_key, result, string.Empty, separatorLength, result2));

                // A piece that yields no parts still produces a line at column_key + 1 with stored
                // string 70904 and an empty value, so a blank line in the value is kept. The loop
                // below then does nothing for that piece.
                if (ConcatDistributedProcess(parts) == 0)
                {
                    PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), CallDistributedRecord(29834), new object[] { column_key + 1, CallDistributedRecord(70904), string.Empty }));
                }

                int partIndex = 0;
                foreach (string part in parts)
                {
                    // The very first part carries the caller's tag at column_key. The first part
                    // of each later piece uses stored string 70904 at column_key + 1, unless
                    // DefineDistributedRecord accepts it after PostDistributedProcess. Every other
                    // part, including such a rejected first part, uses stored string 157804 at
                    // column_key + 1. For two pieces of two parts each the tags run: caller tag,
                    // 157804, 70904, 157804.
                    if (lineIndex == 0 && partIndex == 0)
                    {
                        PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), CallDistributedRecord(29834), new object[] { column_key, result, part }));
                    }
                    else if (lineIndex != 0 && partIndex == 0 && !DefineDistributedRecord(PostDistributedProcess(part)))
                    {
                        PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), CallDistributedRecord(29834), new object[] { column_key + 1, CallDistributedRecord(70904), part }));
                    }
                    else
                    {
                        PatchDistributedParser(listenerThread, CloneDistributedRecord(AddDistributedRecord(), CallDistributedRecord(29834), new object[] { column_key + 1, CallDistributedRecord(157804), part }));
                    }
                    partIndex++;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StringBuilder ValidateRules(object instance)
        {
            StringBuilder s = new StringBuilder();
            bool leadingLines = true;
            string props = (string)instance;

            for (int j = 0; j < CalcDistributedParser(props); j++)
            {
                char c = AddDistributedParser(props, j);

                if (c == '\n' || c == '\r')
                {
                    if (!leadingLines)
                    {
                        InsertDistributedParser(s, c);
                    }
                    continue;
                }

                if ((c > '\0' && c < ' ' && c != '\t') || c == '\u007F')
                {
                    continue;
                }

                leadingLines = false;
                InsertDistributedParser(s, c == '\uFEFF' ? '\u2060' : c);
            }

            return s;
        }

        /// <summary>
        /// Acts only when called with true and listenerThread is not null. A call with false does
        /// nothing at all.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool setreference)
        {
            if (setreference)
            {
                object listener = listenerThread;
                if (listener == null)
                {
                    return;
                }
                OrderDistributedParser(listener);
            }
        }

        /// <summary>
        /// Calls Dispose(bool) with true through CancelDistributedParser, then passes this to
        /// CloneDistributedParser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            CancelDistributedParser(this, true);
            CloneDistributedParser(this);
        }

        /// <summary>
        /// EnableDistributedParser is called first, as in the static constructor, before any stored
        /// string is read. Each of the seven PrefixedIdCache instances gets its own stored prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GedcomFileWriter()
        {
            EnableDistributedParser();
            decoratorThread = new PrefixedIdCache((string)CallDistributedRecord(44202));
            _ProducerThread = new PrefixedIdCache((string)CallDistributedRecord(42812));
            m_PolicyThread = new PrefixedIdCache((string)CallDistributedRecord(95074));
            m_RegistryThread = new PrefixedIdCache((string)CallDistributedRecord(42824));
            m_EventThread = new PrefixedIdCache((string)CallDistributedRecord(25446));
            _ClientThread = new PrefixedIdCache((string)CallDistributedRecord(73068));
            creatorThread = new PrefixedIdCache((string)CallDistributedRecord(42792));
            _PoolThread = new FamilyUnitMap();
            valueThread = new Dictionary<string, string>();
            _DicThread = new Dictionary<string, GedcomMediaObject>();
            // _ComparatorThread holds the stored strings that ChangeRules matches against.
            _ComparatorThread = new List<string> { (string)CallDistributedRecord(157816), (string)CallDistributedRecord(157838), (string)CallDistributedRecord(157858), (string)CallDistributedRecord(157884), (string)CallDistributedRecord(157902), (string)CallDistributedRecord(157928), (string)CallDistributedRecord(157942), (string)CallDistributedRecord(157958), (string)CallDistributedRecord(156002), (string)CallDistributedRecord(157972), (string)CallDistributedRecord(157994), (string)CallDistributedRecord(158014), (string)CallDistributedRecord(158032), (string)CallDistributedRecord(158050), (string)CallDistributedRecord(158066), (string)CallDistributedRecord(158082), (string)CallDistributedRecord(158102), (string)CallDistributedRecord(158124), (string)CallDistributedRecord(158146), (string)CallDistributedRecord(158170), (string)CallDistributedRecord(158188), (string)CallDistributedRecord(158206), (string)CallDistributedRecord(158230), (string)CallDistributedRecord(158246), (string)CallDistributedRecord(158268), (string)CallDistributedRecord(158284), (string)CallDistributedRecord(158308), (string)CallDistributedRecord(158328), (string)CallDistributedRecord(158352), (string)CallDistributedRecord(158368), (string)CallDistributedRecord(158386), (string)CallDistributedRecord(158404), (string)CallDistributedRecord(158422), (string)CallDistributedRecord(158440), (string)CallDistributedRecord(158456), (string)CallDistributedRecord(158474), (string)CallDistributedRecord(158490), (string)CallDistributedRecord(158510), (string)CallDistributedRecord(158530), (string)CallDistributedRecord(158554), (string)CallDistributedRecord(158572), (string)CallDistributedRecord(158584), (string)CallDistributedRecord(158606), (string)CallDistributedRecord(158624), (string)CallDistributedRecord(158646), (string)CallDistributedRecord(158676), (string)CallDistributedRecord(158690), (string)CallDistributedRecord(158710), (string)CallDistributedRecord(158724), (string)CallDistributedRecord(158744), (string)CallDistributedRecord(158760), (string)CallDistributedRecord(158774), (string)CallDistributedRecord(158794), (string)CallDistributedRecord(158812), (string)CallDistributedRecord(158826), (string)CallDistributedRecord(158844), (string)CallDistributedRecord(158860), (string)CallDistributedRecord(158876), (string)CallDistributedRecord(158886), (string)CallDistributedRecord(158910), (string)CallDistributedRecord(158930), (string)CallDistributedRecord(158952), (string)CallDistributedRecord(158972), (string)CallDistributedRecord(158992), (string)CallDistributedRecord(159010), (string)CallDistributedRecord(159026), (string)CallDistributedRecord(159042), (string)CallDistributedRecord(159056), (string)CallDistributedRecord(159072), (string)CallDistributedRecord(159084), (string)CallDistributedRecord(159102), (string)CallDistributedRecord(159120), (string)CallDistributedRecord(159138), (string)CallDistributedRecord(159152), (string)CallDistributedRecord(159176), (string)CallDistributedRecord(159194), (string)CallDistributedRecord(159214), (string)CallDistributedRecord(159226), (string)CallDistributedRecord(159244), (string)CallDistributedRecord(159258), (string)CallDistributedRecord(159274), (string)CallDistributedRecord(159286), (string)CallDistributedRecord(159304), (string)CallDistributedRecord(159326), (string)CallDistributedRecord(159338), (string)CallDistributedRecord(159362) };
            m_AttributeThread = new Telvozo.MyFamilyTree.StringCollectionComparer();
            _HelperThread = true;
            regThread = true;
            _ReaderThread = true;
            merchantThread = true;
            singletonThread = true;
            _IndexerThread = true;
            reponseThread = true;
            m_ParserThread = true;
            mapperThread = true;
            tagThread = true;
            // Holds nine entries. In two of them a key maps to another key's value: 159410 takes
            // 159400's string and 159452 takes 159442's, so each lookup gives the same result as
            // its partner. The rest map to themselves. A duplicate key added here would throw
            // ArgumentException during construction.
            containerThread = new Dictionary<string, string>
            {
                { (string)CallDistributedRecord(159380), (string)CallDistributedRecord(159380) },
                { (string)CallDistributedRecord(159390), (string)CallDistributedRecord(159390) },
                { (string)CallDistributedRecord(159400), (string)CallDistributedRecord(159400) },
                { (string)CallDistributedRecord(159410), (string)CallDistributedRecord(159400) },
                { (string)CallDistributedRecord(159422), (string)CallDistributedRecord(159422) },
                { (string)CallDistributedRecord(159432), (string)CallDistributedRecord(159432) },
                { (string)CallDistributedRecord(159442), (string)CallDistributedRecord(159442) },
                { (string)CallDistributedRecord(159452), (string)CallDistributedRecord(159442) },
                { (string)CallDistributedRecord(159464), (string)CallDistributedRecord(159464) }
            };
            RestartDistributedParser(this);
        }

        internal static void RestartDistributedParser(object instance)
        {
        }

        /// <summary>
        /// Runs once for the type. m_PrinterThread uses the same stored culture name, 148618, that
        /// SelectRules uses, also with user overrides turned off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static GedcomFileWriter()
        {
            EnableDistributedParser();
            m_PrinterThread = new System.Globalization.CultureInfo((string)CallDistributedRecord(148618), false);
        }

        /// <summary>
        /// info passes through PostDistributedProcess before matching. List.Contains uses default
        /// string equality, so the match is ordinal and case-sensitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ChangeRules(string info)
        {
            return _ComparatorThread.Contains((string)PostDistributedProcess(info));
        }

        /// <summary>
        /// Returns the application settings object that each accessor below expects as its
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedFacade()
        {
            return Telvozo.MyFamilyTree.Properties.Settings.Default;
        }

        /// <summary>
        /// Each accessor here and below casts its argument to the settings type and returns one
        /// flag. Any other type throws InvalidCastException, and null throws NullReferenceException
        /// when the property is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ComputeDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseDepreciatedFeatures;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PushDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseAncestralFileFeatures;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseLDSOrdinances;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FillDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseXSexValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseNSexValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseLongLineValues;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseLongLineValuesForMultimediaFileReference;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseFileExtensionsForMultimediaFormat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_Use55EventYFlagBehaviour;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseIndiEvenLineValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NewDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseStructuredOnlyAddresses;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadDistributedFacade(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).EnableLDSEditor;
        }

        /// <summary>
        /// Returns the shared family tree data instance, the argument ManageDistributedFacade
        /// expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapDistributedFacade()
        {
            return Telvozo.Listeners.FamilyTreeData.Instance;
        }

        /// <summary>
        /// Same cast rule as the settings accessors; returns the FileLoader of the instance from
        /// MapDistributedFacade.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageDistributedFacade(object a)
        {
            return ((Telvozo.Listeners.FamilyTreeData)a).FileLoader;
        }
    }
}
