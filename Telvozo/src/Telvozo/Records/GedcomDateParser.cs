/*
 * GedcomToDate turns date text into a MyFamilyTree.CustomDate. It tries the gregorian, julian,
 * French republican and hebrew parsers in that fixed order, and the first one whose
 * InvokeDistributedWrapper test passes produces the result. When no calendar matches, it can retry
 * on reworked text, and otherwise it falls back to a text-only date. ForgotInterceptor builds a
 * CustomDate from the one or two parts a DateParser returns, which gives a single date or a range.
 * The other helpers normalise or rewrite strings, and RevertInterceptor re-reads the text against
 * format lists and culture providers held in static fields and writes it out in one output format.
 */
using System;
using System.Globalization;
using System.Linq;
namespace Telvozo.Records
{
    internal partial class GedcomDateParser
    {
        /// <summary>
        /// Each calendar field is given to InvokeDistributedWrapper as the test and to
        /// CountDistributedWrapper as the parser in GedcomToDate, so the same object both decides
        /// whether its calendar applies and reads the text.
        /// </summary>
        private static object gregorian;
        private static object julian;
        private static object hebrew;
        private static object frenchRepublican;
        /// <summary>
        /// Cast to IFormatProvider in RevertInterceptor, it parses the _ObserverThread formats and
        /// also formats every successful result, so all outputs share its conventions whichever
        /// format list matched.
        /// </summary>
        private static readonly object m_FactoryThread;
        /// <summary>
        /// This provider is used only while parsing the m_DefinitionThread formats in
        /// RevertInterceptor.
        /// </summary>
        private static readonly object m_AlgoThread;
        /// <summary>
        /// ForgotInterceptor passes this to CalcDistributedFacade with the input text to derive the
        /// interpretation text when the descriptor comes back as Interpreted.
        /// </summary>
        private static object _DispatcherThread;
        /// <summary>
        /// In ComputeInterceptor this is applied to every input, and what it selects is replaced by
        /// string.Empty.
        /// </summary>
        private static object iteratorThread;
        /// <summary>
        /// ComputeInterceptor applies this only when the text count is 11 or more, and it runs
        /// before the iteratorThread pass.
        /// </summary>
        private static object _ExpressionThread;
        private static object m_ProccesorThread;
        /// <summary>
        /// Each match that FindDistributedFacade yields for this field is rewritten in place by
        /// ComputeInterceptor.
        /// </summary>
        private static object _RecordThread;
        /// <summary>
        /// The three readonly fields below are cast to string[] and used as exact-format lists by
        /// DateTime.TryParseExact in RevertInterceptor.
        /// </summary>
        private static readonly object _TemplateThread;
        private static readonly object _ObserverThread;
        private static readonly object m_DefinitionThread;

        /// <summary>
        /// The calendars are tried in a fixed order and the first match wins, so text that several
        /// parsers accept comes back gregorian. For example, with allowGregorian false and a julian
        /// match, the julian result is returned and tagged JulianCalendar. A gregorian result is
        /// returned without RegisterDistributedWrapper, while each of the other three is tagged
        /// with its calendar descriptor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MyFamilyTree.CustomDate GedcomToDate(object param, bool allowGregorian = true, bool allowJulian = true, bool allowFrenchRepublican = true, bool allowHebrew = true, int reworkMode = 0)
        {
            MyFamilyTree.CustomDate appearance;
            if (allowGregorian && InvokeDistributedWrapper(gregorian, param))
            {
                appearance = (MyFamilyTree.CustomDate)CountDistributedWrapper(param, gregorian);
                return appearance;
            }
            if (allowJulian && InvokeDistributedWrapper(julian, param))
            {
                appearance = (MyFamilyTree.CustomDate)CountDistributedWrapper(param, julian);
                // The calendar tag is set after parsing, so the same CustomDate type carries every
                // calendar.
                RegisterDistributedWrapper(appearance, MyFamilyTree.CalendarDescriptor.JulianCalendar);
                return appearance;
            }
            if (allowFrenchRepublican && InvokeDistributedWrapper(frenchRepublican, param))
            {
                appearance = (MyFamilyTree.CustomDate)CountDistributedWrapper(param, frenchRepublican);
                RegisterDistributedWrapper(appearance, MyFamilyTree.CalendarDescriptor.FrenchRepublicanCalendar);
                return appearance;
            }
            if (allowHebrew && InvokeDistributedWrapper(hebrew, param))
            {
                appearance = (MyFamilyTree.CustomDate)CountDistributedWrapper(param, hebrew);
                RegisterDistributedWrapper(appearance, MyFamilyTree.CalendarDescriptor.HebrewCalendar);
                return appearance;
            }
            // reworkMode picks a second attempt on reworked text: 1 goes through
            // RevertDistributedWrapper and 2 through AssetDistributedFacade. Any other value
            // leaves input empty, and the retry below is skipped.
            string input = string.Empty;
            if (reworkMode == 1)
            {
                input = (string)RevertDistributedWrapper(param);
            }
            else if (reworkMode == 2)
            {
                input = (string)AssetDistributedFacade(param);
            }
            // Only the gregorian parser is retried on the reworked text, and only when
            // PrepareDistributedFacade does not flag that text. A reworked string that would fit
            // another calendar is therefore not tried again.
            if (reworkMode > 0 && !PrepareDistributedFacade(input) && InvokeDistributedWrapper(gregorian, input))
            {
                appearance = (MyFamilyTree.CustomDate)CountDistributedWrapper(input, gregorian);
                return appearance;
            }
            // In the fallback, the text stored comes from the original param rather than the
            // reworked input, so the caller keeps what was supplied.
            MyFamilyTree.CustomDate transformed = new MyFamilyTree.CustomDate();
            ChangeDistributedFacade(transformed, MyFamilyTree.DateDescriptor.TextOnly);
            DeleteDistributedFacade(transformed, DefineDistributedFacade(param));
            return transformed;
        }

        /// <summary>
        /// Builds a CustomDate from text through the DateParser passed as counter. Text flagged by
        /// PrepareDistributedFacade gives a blank result. Text opening and closing with the two
        /// markers, each matched ignoring case, is kept as text only, with CompareDistributedFacade
        /// given start 1 and length count minus 2. For a count of 7 these arguments are 1 and 5.
        /// Otherwise, one parsed part gives a single date, two parts give a range, and any other
        /// part count returns the blank result unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MyFamilyTree.CustomDate ForgotInterceptor(object instance, object counter)
        {
            MyFamilyTree.CustomDate result = new MyFamilyTree.CustomDate();
            if (PrepareDistributedFacade(instance))
            {
                return result;
            }
            if (StopDistributedFacade(instance, PatchDistributedFacade(58476), StringComparison.OrdinalIgnoreCase)
                && ConcatDistributedFacade(instance, PatchDistributedFacade(58482), StringComparison.OrdinalIgnoreCase))
            {
                DeleteDistributedFacade(result, CompareDistributedFacade(instance, 1, PostDistributedFacade(instance) - 2));
                ChangeDistributedFacade(result, MyFamilyTree.DateDescriptor.TextOnly);
                return result;
            }
            SchemaServiceConfig[] server = ((DateParser)counter).PrepareMessage((string)instance).ToArray();
            if (server.Length == 1)
            {
                // A part for which CallDistributedFacade is not flagged carries free text. The
                // result stores that text, and its descriptor becomes TextOnly unless
                // CreateDistributedFacade flags the result, in which case the current descriptor
                // stays.
                if (!PrepareDistributedFacade(CallDistributedFacade(server[0])))
                {
                    DeleteDistributedFacade(result, DefineDistributedFacade(CallDistributedFacade(server[0])));
                    ChangeDistributedFacade(result, !PrepareDistributedFacade(CreateDistributedFacade(result)) ? MyFamilyTree.DateDescriptor.TextOnly : InterruptDistributedFacade(result));
                    return result;
                }
                result.StartDay = server[0]?.Day;
                int? month = server[0]?.Month;
                PublishDistributedFacade(result, month.Value);
                result.StartYear = server[0]?.Year;
                // A missing part or era falls back to era 1.
                AddDistributedFacade(result, server[0]?.Era ?? 1);
                // The true argument marks a single date. The range branch passes false, so
                // InsertDistributedFacade can pick a descriptor that suits each shape.
                ChangeDistributedFacade(result, InsertDistributedFacade(counter, instance, true));
                // An Interpreted descriptor needs the interpretation text as well. It is derived
                // from the _DispatcherThread match on the input and then passed through
                // OrderDistributedFacade.
                if (InterruptDistributedFacade(result) == MyFamilyTree.DateDescriptor.Interpreted)
                {
                    string interpretation = (string)OrderDistributedFacade(CalcDistributedFacade(_DispatcherThread, instance));
                    CancelDistributedFacade(result, DefineDistributedFacade(interpretation));
                }
                return result;
            }
            if (server.Length == 2)
            {
                // The text path is taken only when both parts carry text, and even then only the
                // first part's text is stored.
                if (!PrepareDistributedFacade(CallDistributedFacade(server[0])) && !PrepareDistributedFacade(CallDistributedFacade(server[1])))
                {
                    DeleteDistributedFacade(result, DefineDistributedFacade(CallDistributedFacade(server[0])));
                    ChangeDistributedFacade(result, !PrepareDistributedFacade(CreateDistributedFacade(result)) ? MyFamilyTree.DateDescriptor.TextOnly : InterruptDistributedFacade(result));
                    return result;
                }
                result.StartDay = server[0]?.Day;
                int? startMonth = server[0]?.Month;
                PublishDistributedFacade(result, startMonth.Value);
                result.StartYear = server[0]?.Year;
                AddDistributedFacade(result, server[0]?.Era ?? 1);
                result.EndDay = server[1]?.Day;
                // A missing end month falls back to 0 and a missing end era to 1, so the end of a
                // range can stay partial.
                CloneDistributedFacade(result, server[1]?.Month ?? 0);
                result.EndYear = server[1]?.Year;
                EnableDistributedFacade(result, server[1]?.Era ?? 1);
                ChangeDistributedFacade(result, InsertDistributedFacade(counter, instance, false));
            }
            return result;
        }

        /// <summary>
        /// Returns def unchanged when RestartDistributedFacade flags it, or when it is not wrapped
        /// in the same pair of markers ForgotInterceptor checks. Wrapped text loses its first and
        /// last positions (start 1, length count minus 2), and the inner part goes through
        /// AwakeDistributedFacade.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string CloneInterceptor(object def)
        {
            if (RestartDistributedFacade(def))
            {
                return (string)def;
            }
            if (StopDistributedFacade(def, PatchDistributedFacade(58476), StringComparison.OrdinalIgnoreCase)
                && ConcatDistributedFacade(def, PatchDistributedFacade(58482), StringComparison.OrdinalIgnoreCase))
            {
                return (string)AwakeDistributedFacade(CompareDistributedFacade(def, 1, PostDistributedFacade(def) - 2));
            }
            return (string)def;
        }

        /// <summary>
        /// A null input stays null and is then flagged, giving string.Empty. Any other input goes
        /// through MoveDistributedFacade and then ListDistributedFacade before the flag check, so
        /// the check applies to the normalised form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string DisableInterceptor(object first)
        {
            first = first != null ? ListDistributedFacade(MoveDistributedFacade(first)) : null;
            return PrepareDistributedFacade(first) ? string.Empty : (string)DestroyDistributedFacade(first);
        }

        /// <summary>
        /// Normalises as DisableInterceptor does, then reads fixed positions chosen by the text
        /// count. Every recognised layout maps to one of the same four outcome pairs passed to
        /// ExcludeDistributedFacade with the 153790 value, and only the appended piece (root, hash
        /// or tail) differs. Text that fits no layout goes through DestroyDistributedFacade.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string CountInterceptor(object first)
        {
            first = first != null ? ListDistributedFacade(MoveDistributedFacade(first)) : null;
            if (PrepareDistributedFacade(first))
            {
                return string.Empty;
            }
            int total = PostDistributedFacade(first);
            if (total >= 16)
            {
                // The one position at index 5 decides between two 16-or-more layouts. A match
                // reads 3 positions at 7 as the group and the first 4 as the root. Otherwise the
                // first 11 positions form the series and 4 positions from 12 form the hash.
                if (PopDistributedFacade(ListDistributedFacade(CompareDistributedFacade(first, 5, 1)), PatchDistributedFacade(97064)))
                {
                    string group = (string)ListDistributedFacade(CompareDistributedFacade(first, 7, 3));
                    string root = (string)ListDistributedFacade(CompareDistributedFacade(first, 0, 4));
                    if (PopDistributedFacade(group, PatchDistributedFacade(72338)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72338), PatchDistributedFacade(72358), root);
                    }
                    if (PopDistributedFacade(group, PatchDistributedFacade(51974)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(51974), PatchDistributedFacade(72378), root);
                    }
                    if (PopDistributedFacade(group, PatchDistributedFacade(72388)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72388), PatchDistributedFacade(72408), root);
                    }
                    if (PopDistributedFacade(group, PatchDistributedFacade(72418)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72418), PatchDistributedFacade(72438), root);
                    }
                }
                else
                {
                    string series = (string)ListDistributedFacade(CompareDistributedFacade(first, 0, 11));
                    string hash = (string)ListDistributedFacade(CompareDistributedFacade(first, 12, 4));
                    // Each outcome in this layout accepts either of two series values, and both
                    // values lead to the same pair.
                    if (PopDistributedFacade(series, PatchDistributedFacade(153840)) || PopDistributedFacade(series, PatchDistributedFacade(153866)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72338), PatchDistributedFacade(72358), hash);
                    }
                    if (PopDistributedFacade(series, PatchDistributedFacade(153892)) || PopDistributedFacade(series, PatchDistributedFacade(153918)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(51974), PatchDistributedFacade(72378), hash);
                    }
                    if (PopDistributedFacade(series, PatchDistributedFacade(153944)) || PopDistributedFacade(series, PatchDistributedFacade(153970)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72388), PatchDistributedFacade(72408), hash);
                    }
                    if (PopDistributedFacade(series, PatchDistributedFacade(153996)) || PopDistributedFacade(series, PatchDistributedFacade(154022)))
                    {
                        return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72418), PatchDistributedFacade(72438), hash);
                    }
                }
            }
            // This block is not an else, so a text of 16 or more that matched nothing above is
            // tested again here. For a count of 16 with no match, the first 3 positions become the
            // body and 4 positions from index 4 become the tail.
            if (total >= 8)
            {
                string body = (string)ListDistributedFacade(CompareDistributedFacade(first, 0, 3));
                string tail = (string)ListDistributedFacade(CompareDistributedFacade(first, 4, 4));
                if (PopDistributedFacade(body, PatchDistributedFacade(154048)))
                {
                    return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72338), PatchDistributedFacade(72358), tail);
                }
                if (PopDistributedFacade(body, PatchDistributedFacade(154058)))
                {
                    return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(51974), PatchDistributedFacade(72378), tail);
                }
                if (PopDistributedFacade(body, PatchDistributedFacade(154068)))
                {
                    return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72388), PatchDistributedFacade(72408), tail);
                }
                if (PopDistributedFacade(body, PatchDistributedFacade(154078)))
                {
                    return (string)ExcludeDistributedFacade(PatchDistributedFacade(153790), PatchDistributedFacade(72418), PatchDistributedFacade(72438), tail);
                }
            }
            return (string)DestroyDistributedFacade(first);
        }

        /// <summary>
        /// After MoveDistributedFacade, flagged text gives string.Empty. A count of 11 or more
        /// first loses its _ExpressionThread matches and then has spaces and commas trimmed by
        /// InitDistributedFacade. Every input then loses its iteratorThread matches, and each
        /// _RecordThread match is replaced by what ReflectDistributedFacade returns for that
        /// match's text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ComputeInterceptor(object def)
        {
            def = def != null ? MoveDistributedFacade(def) : null;
            if (PrepareDistributedFacade(def))
            {
                return string.Empty;
            }
            if (PostDistributedFacade(def) >= 11)
            {
                def = InitDistributedFacade(ViewDistributedFacade(_ExpressionThread, def, string.Empty), new[] { ' ', ',' });
            }
            def = ViewDistributedFacade(iteratorThread, def, string.Empty);
            // Matches are taken from the text as it stood before the loop, while
            // ResetDistributedFacade rewrites def on each pass.
            System.Collections.IEnumerator matches = (System.Collections.IEnumerator)UpdateDistributedFacade(FindDistributedFacade(_RecordThread, def));
            try
            {
                while (IncludeDistributedFacade(matches))
                {
                    object holder = ValidateDistributedFacade(matches);
                    def = ResetDistributedFacade(def, holder.ToString(), ReflectDistributedFacade(holder.ToString()));
                }
            }
            finally
            {
                // The finally block disposes the enumerator through QueryDistributedFacade even
                // when a replacement throws, and only if it implements IDisposable.
                IDisposable disposable = matches as IDisposable;
                if (disposable != null)
                {
                    QueryDistributedFacade(disposable);
                }
            }
            return (string)ConnectDistributedFacade(def);
        }

        /// <summary>
        /// Tries two exact-format sets, each with its own provider, and leading or trailing
        /// whitespace is tolerated. When only one set matches, that reading is used. When both
        /// match, the text is ambiguous and is accepted only if the first reading has equal month
        /// and day: month 4 with day 4 is returned, while month 4 with day 5 falls through. The
        /// _TemplateThread formats with the provider from TestDistributedFacade are the last
        /// attempt, and text that fails them all comes back as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string RevertInterceptor(object setup)
        {
            DateTime firstDate, secondDate, fallbackDate;
            bool firstMatched = DateTime.TryParseExact((string)setup, (string[])_ObserverThread, (IFormatProvider)m_FactoryThread, DateTimeStyles.AllowWhiteSpaces, out firstDate);
            bool secondMatched = DateTime.TryParseExact((string)setup, (string[])m_DefinitionThread, (IFormatProvider)m_AlgoThread, DateTimeStyles.AllowWhiteSpaces, out secondDate);
            if (firstMatched && secondMatched)
            {
                if (firstDate.Month == firstDate.Day)
                {
                    // Every success is written with the same output format and the m_FactoryThread
                    // provider and then passed through ListDistributedFacade, so callers get one
                    // layout whichever input format matched.
                    return (string)ListDistributedFacade(firstDate.ToString((string)PatchDistributedFacade(154088), (IFormatProvider)m_FactoryThread));
                }
            }
            else if (firstMatched)
            {
                return (string)ListDistributedFacade(firstDate.ToString((string)PatchDistributedFacade(154088), (IFormatProvider)m_FactoryThread));
            }
            else if (secondMatched)
            {
                return (string)ListDistributedFacade(secondDate.ToString((string)PatchDistributedFacade(154088), (IFormatProvider)m_FactoryThread));
            }
            if (DateTime.TryParseExact((string)setup, (string[])_TemplateThread, (IFormatProvider)TestDistributedFacade(), DateTimeStyles.AllowWhiteSpaces, out fallbackDate))
            {
                return (string)ListDistributedFacade(fallbackDate.ToString((string)PatchDistributedFacade(154088), (IFormatProvider)m_FactoryThread));
            }
            return (string)setup;
        }
    }
}
