/*
 * Parses Gregorian dates in genealogy record text. ParseMonth turns a month token into 1–12 by
 * trimming it, upper-casing it and hashing it, then confirming the match against a string fetched
 * by numeric id. CalcGenericAnnotation and ResolveGenericAnnotation pull out the day, month and
 * year with regexes held by the base class, and call ParseMonth through CustomizeFailureParams.
 * Both apply the same rule to slash years such as "1750/51" and may add one to the year. Most
 * other members are static one-call wrappers around string, Regex and culture APIs.
 * TagOrderDispatcher holds one static instance and tests strings for blank content.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Telvozo.Records
{
    internal partial class GedcomDateParser
    {
        internal abstract partial class DateParser
        {
            /// <summary>
            /// Wrappers that take and return object and cast to the real types inside, so a wrong
            /// argument type fails with InvalidCastException at the cast. Trim on a null string
            /// throws NullReferenceException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PostFailureParams(object value) {
                return ((string)value).Trim();
            }
            /// <summary>
            /// Gives the same hash that the month lookup in GregorianDateParser switches on, so a
            /// value hashed here can be compared against those case labels.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static uint CompareFailureParams(object value) {
                return StringHasher.ComputeStringHash((string)value);
            }
            /// <summary>
            /// Uses the string == operator, which compares ordinally and is case-sensitive. Two
            /// nulls compare equal.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CallFailureParams(object left, object right) {
                return (string)left == (string)right;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CreateFailureParams(object value) {
                return ((string)value).Trim();
            }
            /// <summary>
            /// Returns the index of the first character of text that appears in anyOf, or -1 when
            /// none does.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int InterruptFailureParams(object text, object anyOf) {
                return ((string)text).IndexOfAny((char[])anyOf);
            }
            /// <summary>
            /// Replaces every match of the regex in input with replacement and returns the new
            /// string. The input string itself is not changed.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PublishFailureParams(object regex, object input, object replacement) {
                return ((Regex)regex).Replace((string)input, (string)replacement);
            }
            /// <summary>
            /// StringBuilder.Replace changes the builder in place and returns the same builder, so
            /// the result and the builder argument are one object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object AddFailureParams(object builder, object oldValue, object newValue) {
                return ((System.Text.StringBuilder)builder).Replace((string)oldValue, (string)newValue);
            }
            /// <summary>
            /// Passes the value through to RegisterMessage and returns its result unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InsertFailureParams(object value) {
                return RegisterMessage(value);
            }

            /// <summary>
            /// Exposes one shared instance through observerCustomer, which the static constructor
            /// creates once.
            /// </summary>
            [System.Serializable]
            private sealed class TagOrderDispatcher
            {
                /// <summary>
                /// Assigned only in the static constructor, after GetFailureEvent has run.
                /// </summary>
                public static readonly GedcomDateParser.DateParser.TagOrderDispatcher observerCustomer;
                public static Func<string, bool> m_DefinitionCustomer;
                public static Func<string, bool> m_DecoratorCustomer;
                /// <summary>
                /// The static constructor calls GetFailureEvent before creating the shared
                /// instance. The instance constructor then calls it again, so it runs twice before
                /// observerCustomer is set.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                static TagOrderDispatcher() {
                    GetFailureEvent();
                    observerCustomer = new GedcomDateParser.DateParser.TagOrderDispatcher();
                }
                /// <summary>
                /// Every construction calls GetFailureEvent first and then hands the new instance
                /// to SearchFailureEvent.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public TagOrderDispatcher() {
                    GetFailureEvent();
                    SearchFailureEvent(this);
                }

                /// <summary>
                /// Has an empty body, so passing the instance here has no effect.
                /// </summary>
                internal static void SearchFailureEvent(object instance)
                {
                }
                /// <summary>
                /// Returns true only when the string has at least one non-whitespace character. It
                /// returns false for null, "" and "   ". CustomizeGenericInitializer below gives
                /// the same result.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal bool GetGenericInitializer(string reference) {
                    return !SetupFailureEvent(reference);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal bool CustomizeGenericInitializer(string param) {
                    return !SetupFailureEvent(param);
                }
                /// <summary>
                /// Forwards to ContextPublisherStub.VerifyFailureUtils and is called by both
                /// constructors.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static void GetFailureEvent() {
                    Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static bool SortFailureEvent() {
                    return true;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static bool VisitFailureEvent() {
                    return false;
                }
                /// <summary>
                /// Treats null, empty and whitespace-only strings alike as blank.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static bool SetupFailureEvent(object value) {
                    return string.IsNullOrWhiteSpace((string)value);
                }
            }
        }

        /// <summary>
        /// Gregorian version of the base parser. It overrides the month lookup and the two
        /// year-reading methods, and the helpers below wrap the library calls they use.
        /// </summary>
        internal class GregorianDateParser : DateParser
        {
            /// <summary>
            /// Returns 1–12 for a known month token and 0 for anything else. Callers treat 0 as "no
            /// month", and the dual-year rule accepts it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal override int ParseMonth(string monthName) {
                // A blank token returns 0 here, before Trim or the hash run. An empty regex
                // capture also ends up here.
                if (GregorianDateParser.EnableFailureParams(monthName))
                {
                    return 0;
                }
                // Trims first and then upper-cases with the invariant culture, so the lookup
                // ignores case and surrounding spaces: " abc " is looked up as "ABC".
                monthName = (string)GregorianDateParser.AwakeFailureParams(GregorianDateParser.RestartFailureParams(monthName));
                // The hash only picks a candidate case. The string comparison inside each case
                // confirms it, because different strings can share a hash. There are 24 cases.
                // Month 9 has three spellings, month 5 has one, and every other month has two.
                switch (GregorianDateParser.MoveFailureParams(monthName))
                {
                    case 100191296u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(215670)))
                        {
                            return 9;
                        }
                        break;
                    case 458854630u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72368)))
                        {
                            return 5;
                        }
                        break;
                    case 576297963u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72358)))
                        {
                            return 3;
                        }
                        break;
                    case 611404412u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72388)))
                        {
                            return 7;
                        }
                        break;
                    case 644959650u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72378)))
                        {
                            return 6;
                        }
                        break;
                    case 648211054u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72338)))
                        {
                            return 1;
                        }
                        break;
                    case 1192164083u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72438)))
                        {
                            return 12;
                        }
                        break;
                    case 1205678018u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72348)))
                        {
                            return 2;
                        }
                        break;
                    case 1291946287u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72408)))
                        {
                            return 9;
                        }
                        break;
                    case 1330134855u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(215704)))
                        {
                            return 10;
                        }
                        break;
                    case 1671875762u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(51974)))
                        {
                            return 4;
                        }
                        break;
                    case 1801298597u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(130424)))
                        {
                            return 6;
                        }
                        break;
                    case 1836076798u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(215742)))
                        {
                            return 12;
                        }
                        break;
                    case 2157882260u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72398)))
                        {
                            return 8;
                        }
                        break;
                    case 2203564095u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(130364)))
                        {
                            return 7;
                        }
                        break;
                    case 2232428695u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(215640)))
                        {
                            return 4;
                        }
                        break;
                    case 2594384147u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(115792)))
                        {
                            return 2;
                        }
                        break;
                    case 2850964612u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72428)))
                        {
                            return 11;
                        }
                        break;
                    case 2856220304u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(99278)))
                        {
                            return 3;
                        }
                        break;
                    case 2938968252u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(215654)))
                        {
                            return 8;
                        }
                        break;
                    case 3013250143u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(215722)))
                        {
                            return 11;
                        }
                        break;
                    case 3026939041u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(215692)))
                        {
                            return 9;
                        }
                        break;
                    case 3331647421u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(133124)))
                        {
                            return 1;
                        }
                        break;
                    case 4062278505u:
                        if (GregorianDateParser.ListFailureParams(monthName, GregorianDateParser.CloneFailureParams(72418)))
                        {
                            return 10;
                        }
                        break;
                }
                // Reached when the hash matches no case, or matches a case whose string comparison
                // fails.
                return 0;
            }
            /// <summary>
            /// Reads day, month and year from free text. It returns true for a plain year, and for
            /// a slash year that passes the dual-year rule, in which case year comes back raised by
            /// one. In every other slash case it returns false, with year holding the first part.
            /// Outputs that fail to parse are set to 0 by TryParse.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal override bool CalcGenericAnnotation(string text, int dualDateMode, out int year, out int day, out int month) {
                // Replaces the text with the result of PublishMessage before any regex runs, so
                // all three matches below see the same string.
                text = PublishMessage(text);
                // Uses the regex from ForgotMessage to find the day. If nothing matches, Value is
                // an empty string, not null.
                object dayText = GregorianDateParser.PopFailureParams(GregorianDateParser.DestroyFailureParams(ForgotMessage(), text));
                // Day is parsed with the default integer style, which accepts surrounding
                // whitespace and a sign. It falls back to 0 when no digits match.
                int.TryParse(dayText != null ? (string)GregorianDateParser.ExcludeFailureParams(dayText) : null, out day);
                // The text of the first Months match goes to ParseMonth through the virtual call.
                // With no match, the empty string gives month 0.
                month = GregorianDateParser.CustomizeFailureParams(this, GregorianDateParser.PopFailureParams(GregorianDateParser.DestroyFailureParams(Months, text)));
                // Year text comes from the regex returned by CountMessage and is not trimmed.
                string yearText = (string)GregorianDateParser.PopFailureParams(GregorianDateParser.DestroyFailureParams(CountMessage(), text));
                // Without a slash, the whole year text is parsed. The method returns true even if
                // parsing fails and year is 0.
                if (GregorianDateParser.ViewFailureParams(yearText, '/') < 0)
                {
                    // NumberStyles.None allows digits only, so a leading space or sign makes
                    // TryParse fail and leaves year at 0.
                    int.TryParse(yearText, NumberStyles.None, (IFormatProvider)GregorianDateParser.FindFailureParams(), out year);
                    return true;
                }
                // Since a slash is present, Split gives at least two parts. Any parts after the
                // second, as in "1700/01/02", are ignored.
                string[] parts = (string[])GregorianDateParser.InitFailureParams(yearText, new char[] { '/' });
                int alternateYear;
                int.TryParse(parts[0], NumberStyles.None, (IFormatProvider)GregorianDateParser.FindFailureParams(), out year);
                int.TryParse(parts[1], NumberStyles.None, (IFormatProvider)GregorianDateParser.FindFailureParams(), out alternateYear);
                // The last two digits of the first year, taken before any rule is checked. For
                // 1750 this is 50.
                int yearOfCentury = year % 100;
                // A mode of 0 turns off dual-year handling, so any slash year returns false here.
                if (dualDateMode == 0)
                {
                    return false;
                }
                // The second part must equal the next year's last two digits. For "1750/51", 50
                // becomes 51 and matches. For "1799/00", 99 wraps to 0, and "00" parses to 0 and
                // matches.
                if (GregorianDateParser.UpdateFailureParams(yearOfCentury) != alternateYear)
                {
                    return false;
                }
                // Passes only when month is 0, 1 or 2, or when month is 3 with a day below 25. For
                // example, 10 March passes, while 25 March and any April date return false.
                if (month != 0 && month != 1 && month != 2)
                {
                    if (month != 3 || day >= 25)
                    {
                        return false;
                    }
                }
                // Accepts only years from 1582 through 1922. Both 1581 and 1923 return false.
                if (year >= 1923 || year <= 1581)
                {
                    return false;
                }
                // Reports the later of the two years. "1750/51" in February gives 1751.
                year = year + 1;
                return true;
            }
            /// <summary>
            /// Applies the same dual-year rule to an already split token, taking month and day from
            /// def. A true hascontrol returns false before the rule is checked. token must contain
            /// '/', because parts[1] is read without a length check.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal override bool ResolveGenericAnnotation(string def, string token, bool hascontrol, out int year) {
                // Collects every Months match, but only the first is used for the month.
                MatchCollection monthMatches = (MatchCollection)GregorianDateParser.ValidateFailureParams(Months, def);
                object dayMatch = GregorianDateParser.DestroyFailureParams(Days, def);
                // If there are no matches, ParseMonth is skipped and month is 0.
                int month = GregorianDateParser.ReflectFailureParams(monthMatches) > 0 ? GregorianDateParser.CustomizeFailureParams(this, GregorianDateParser.PopFailureParams(GregorianDateParser.ResetFailureParams(monthMatches, 0))) : 0;
                int day;
                // An empty day match fails to parse and leaves day at 0, which passes the
                // before-25-March test when the month is 3.
                int.TryParse((string)GregorianDateParser.PopFailureParams(dayMatch), NumberStyles.None, (IFormatProvider)GregorianDateParser.FindFailureParams(), out day);
                string[] parts = (string[])GregorianDateParser.InitFailureParams(token, new char[] { '/' });
                int alternateYear;
                int.TryParse(parts[0], NumberStyles.None, (IFormatProvider)GregorianDateParser.FindFailureParams(), out year);
                int.TryParse(parts[1], NumberStyles.None, (IFormatProvider)GregorianDateParser.FindFailureParams(), out alternateYear);
                int yearOfCentury = year % 100;
                // Checked after the years are parsed, so year keeps the first part's value when
                // this returns false.
                if (hascontrol)
                {
                    return false;
                }
                // Same wrap rule as above: for "1699/00", 99 gives 0, and the second part also
                // parses to 0.
                if (GregorianDateParser.UpdateFailureParams(yearOfCentury) != alternateYear)
                {
                    return false;
                }
                // Same window as CalcGenericAnnotation: no month, January, February, or March
                // before the 25th.
                if (month != 0 && month != 1 && month != 2)
                {
                    if (month != 3 || day >= 25)
                    {
                        return false;
                    }
                }
                // The year bounds match the other method, 1582 through 1922 inclusive.
                if (year >= 1923 || year <= 1581)
                {
                    return false;
                }
                // Returns the second year of the pair. "1600/01" in January gives 1601.
                year = year + 1;
                return true;
            }
            /// <summary>
            /// Gives the last two digits of the following year: 49 gives 50, and 99 wraps to 0
            /// rather than 100.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static int InitConsumer(int yearOfCentury) {
                if (yearOfCentury != 99) {
                    return yearOfCentury + 1;
                }
                return 0;
            }
            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils, the same call the dispatcher
            /// constructors make.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CancelFailureParams() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            /// <summary>
            /// Fetches the string for a numeric id from CustomerCustomer.DeleteGenericInitializer.
            /// ParseMonth compares the normalized token against the result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CloneFailureParams(int stringId) {
                return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(stringId);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalcFailureParams() {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool OrderFailureParams() {
                return false;
            }
            /// <summary>
            /// Null, empty and whitespace-only tokens count as blank, which stops ParseMonth before
            /// Trim could throw on null.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool EnableFailureParams(object value) {
                return string.IsNullOrWhiteSpace((string)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RestartFailureParams(object value) {
                return ((string)value).Trim();
            }
            /// <summary>
            /// Uses the invariant culture so that upper-casing gives the same result whatever the
            /// current culture is.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object AwakeFailureParams(object value) {
                return ((string)value).ToUpperInvariant();
            }
            /// <summary>
            /// Hash used for the switch in ParseMonth. It must match the hash used to build the
            /// case labels, or every lookup falls through to 0.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static uint MoveFailureParams(object value) {
                return StringHasher.ComputeStringHash((string)value);
            }
            /// <summary>
            /// Ordinal, case-sensitive equality, which is why ParseMonth upper-cases the token
            /// before comparing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ListFailureParams(object left, object right) {
                return (string)left == (string)right;
            }
            /// <summary>
            /// Returns the first match only. A failed Match object still has an empty Value, which
            /// the callers rely on.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DestroyFailureParams(object regex, object input) {
                return ((Regex)regex).Match((string)input);
            }
            /// <summary>
            /// Works for both Match and Group because both derive from Capture.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PopFailureParams(object capture) {
                return ((Capture)capture).Value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ExcludeFailureParams(object value) {
                return ((string)value).Trim();
            }
            /// <summary>
            /// Dispatches virtually through the base type, so a subclass that overrides ParseMonth
            /// changes the month used by both year readers.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int CustomizeFailureParams(object policy, object monthName) {
                return ((GedcomDateParser.DateParser)policy).ParseMonth((string)monthName);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ViewFailureParams(object text, char value) {
                return ((string)text).IndexOf(value);
            }
            /// <summary>
            /// Splits on every separator character and keeps empty entries, so "1750/" gives two
            /// parts, the second of them empty.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InitFailureParams(object text, object separators) {
                return ((string)text).Split((char[])separators);
            }
            /// <summary>
            /// Supplies the invariant culture to every year parse, so the current culture does not
            /// affect the result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FindFailureParams() {
                return CultureInfo.InvariantCulture;
            }
            /// <summary>
            /// Forwards to InitConsumer. Both year readers use it to build the expected second part
            /// of a slash year.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int UpdateFailureParams(int yearOfCentury) {
                return InitConsumer(yearOfCentury);
            }
            /// <summary>
            /// Returns all matches, unlike DestroyFailureParams, so ResolveGenericAnnotation can
            /// check the count before indexing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ValidateFailureParams(object regex, object input) {
                return ((Regex)regex).Matches((string)input);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ReflectFailureParams(object matches) {
                return ((MatchCollection)matches).Count;
            }
            /// <summary>
            /// Indexes the collection directly. The only caller checks that the count is above 0
            /// before asking for index 0.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ResetFailureParams(object matches, int index) {
                return ((MatchCollection)matches)[index];
            }
        }
    }
}
