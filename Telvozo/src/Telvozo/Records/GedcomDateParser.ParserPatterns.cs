/*
 * Builds the regular expressions a date parser uses to recognise date phrases, stores them, and
 * then uses them to test and read date text. Each Regex slot is a pair of accessors over its own
 * dictionary, keyed by the string that MapFailureObject(ReadFailureObject(this)) returns, so
 * patterns are looked up by that key instead of sitting in plain fields. PrintMessage fills the
 * slots, and if nothing has been stored under the key a getter returns null. NewMessage tests a
 * string against the stored patterns. PostGenericAnnotation reads a day, month and year from the
 * text after a prefix match. PrepareMessage turns a string into a list of dates through
 * CalcGenericAnnotation and AddDate.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvozo.Records
{
    internal partial class GedcomDateParser
    {
        internal abstract partial class DateParser
        {
            /// <summary>
            /// Passes straight through to importerPolicy; PostGenericAnnotation hands this value to
            /// DefineFailureParams and DeleteFailureParams, so whatever is set here decides those
            /// calendar checks.
            /// </summary>
            internal global::MyFamilyTree.Messages.CalendarConverterBase Calendar
            {
                get { return importerPolicy; }
                set { importerPolicy = value; }
            }
            /// <summary>
            /// Every Regex accessor in this class has this shape. The getter uses TryGetValue, so a
            /// missing key gives null instead of an exception, and the setter overwrites any
            /// earlier entry under the same key. Each slot has its own dictionary, so two slots
            /// never share a pattern even though the key is computed the same way each time.
            /// </summary>
            public Regex CallMessage()
            {
                Regex regex;
                return getterPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void PushMessage(Regex item)
            {
                getterPolicy[(string)MapFailureObject(ReadFailureObject(this))] = item;
            }
            public Regex TestMessage()
            {
                Regex regex;
                return factoryPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void ListMessage(Regex info)
            {
                factoryPolicy[(string)MapFailureObject(ReadFailureObject(this))] = info;
            }
            public Regex Descriptor
            {
                get
                {
                    Regex regex;
                    return templatePolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
                }
                set { templatePolicy[(string)MapFailureObject(ReadFailureObject(this))] = value; }
            }
            public Regex Interpreted
            {
                get
                {
                    Regex regex;
                    return recordPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
                }
                set { recordPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value; }
            }
            public Regex DestroyMessage()
            {
                Regex regex;
                return _AlgoPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void ViewMessage(Regex value)
            {
                _AlgoPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value;
            }
            public Regex SelectMessage()
            {
                Regex regex;
                return m_DispatcherPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void StopMessage(Regex value)
            {
                m_DispatcherPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value;
            }
            public Regex From
            {
                get
                {
                    Regex regex;
                    return proccesorPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
                }
                set { proccesorPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value; }
            }
            public Regex To
            {
                get
                {
                    Regex regex;
                    return _ExpressionPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
                }
                set { _ExpressionPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value; }
            }
            public Regex ChangeMessage()
            {
                Regex regex;
                return _IteratorPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void StartMessage(Regex key)
            {
                _IteratorPolicy[(string)MapFailureObject(ReadFailureObject(this))] = key;
            }
            public Regex Months
            {
                get
                {
                    Regex regex;
                    return m_ObserverPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
                }
                set { m_ObserverPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value; }
            }
            public Regex Year
            {
                get
                {
                    Regex regex;
                    return _DefinitionPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
                }
                set { _DefinitionPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value; }
            }
            public Regex Days
            {
                get
                {
                    Regex regex;
                    return m_DecoratorPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
                }
                set { m_DecoratorPolicy[(string)MapFailureObject(ReadFailureObject(this))] = value; }
            }
            public Regex ForgotMessage()
            {
                Regex regex;
                return _ProducerPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void CloneMessage(Regex ident)
            {
                _ProducerPolicy[(string)MapFailureObject(ReadFailureObject(this))] = ident;
            }
            public Regex CountMessage()
            {
                Regex regex;
                return m_PolicyPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void ComputeMessage(Regex init)
            {
                m_PolicyPolicy[(string)MapFailureObject(ReadFailureObject(this))] = init;
            }
            public Regex OrderConsumer()
            {
                Regex regex;
                return m_RegistryPolicy.TryGetValue((string)MapFailureObject(ReadFailureObject(this)), out regex) ? regex : null;
            }
            public void SetupConsumer(Regex init)
            {
                m_RegistryPolicy[(string)MapFailureObject(ReadFailureObject(this))] = init;
            }

            /// <summary>
            /// Runs ManageFailureObject first and then RemoveFailureObject, whose body is empty, so
            /// only the first call has any effect here.
            /// </summary>
            protected DateParser()
            {
                ManageFailureObject();
                RemoveFailureObject(this);
            }

            internal static void RemoveFailureObject(object instance)
            {
            }

            /// <summary>
            /// Builds every pattern and stores it in its slot. The shared date fragment is
            /// assembled first because eight of the composite patterns embed it. Calling this again
            /// replaces each stored pattern under the current key.
            /// </summary>
            internal void PrintMessage()
            {
                string date;
                string call;
                string test;
                string view;
                string select;
                string start;
                string from;
                string to;
                string interpreted;
                string setup;

                // These two are written to fields directly, not through the keyed slots.
                // issuerPolicy later sets the yearless flag in PostGenericAnnotation and the
                // calendar flag in PrepareMessage.
                m_AuthenticationPolicy = new Regex((string)VerifyFailureObject(213322),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                issuerPolicy = new Regex((string)VerifyFailureObject(213348),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);

                // date combines the fragments from ManageMessage and VerifyMessage. Those are the
                // same sources used alone for Months and Year below, so changing either method
                // changes both the standalone and the embedded patterns.
                date = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213418),
                    ManageMessage(),
                    (string)VerifyFailureObject(213508),
                    VerifyMessage(),
                    (string)VerifyFailureObject(58482)
                });

                // Each composite begins with the fragment from 213516 followed by
                // ExcludeMessage(), then a fragment of its own, then date. All but interpreted
                // close with the fragment from 213676.
                call = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213522),
                    date,
                    (string)VerifyFailureObject(213676)
                });

                // test and start embed date twice, separated by their own middle fragment, so they
                // need two date portions in the text to match.
                test = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213682),
                    date,
                    (string)VerifyFailureObject(213744),
                    date,
                    (string)VerifyFailureObject(213676)
                });

                view = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213770),
                    date,
                    (string)VerifyFailureObject(213676)
                });

                select = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213822),
                    date,
                    (string)VerifyFailureObject(213676)
                });

                start = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213866),
                    date,
                    (string)VerifyFailureObject(213884),
                    date,
                    (string)VerifyFailureObject(213676)
                });

                // from shares its leading fragment with start but holds only one date; NewMessage
                // tries start (ChangeMessage) before From.
                from = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213866),
                    date,
                    (string)VerifyFailureObject(213676)
                });

                to = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213900),
                    date,
                    (string)VerifyFailureObject(213676)
                });

                // interpreted closes with its own fragment instead of the shared closing one.
                interpreted = (string)LoginFailureObject(new[]
                {
                    (string)VerifyFailureObject(213516),
                    ExcludeMessage(),
                    (string)VerifyFailureObject(213914),
                    date,
                    (string)VerifyFailureObject(213968)
                });

                // setup wraps VerifyMessage() between the fragments 58476 and 58482, the same pair
                // MoveMessage compares against. It is stored through SetupConsumer and read back
                // through OrderConsumer in PrepareMessage.
                setup = (string)WriteFailureObject(VerifyFailureObject(58476), VerifyMessage(), VerifyFailureObject(58482));

                // Every pattern here uses Compiled and IgnoreCase, so matching does not depend on
                // letter case.
                Descriptor = new Regex((string)VerifyFailureObject(213996),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                // The method pairs do not share names with the strings: call goes to CallMessage,
                // test to TestMessage, view to DestroyMessage, select to SelectMessage and start
                // to ChangeMessage.
                PushMessage(new Regex(call,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
                ListMessage(new Regex(test,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
                ViewMessage(new Regex(view,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
                StopMessage(new Regex(select,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
                StartMessage(new Regex(start,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
                To = new Regex(to,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                From = new Regex(from,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                Interpreted = new Regex(interpreted,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                Months = new Regex(ManageMessage(),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                Year = new Regex(VerifyMessage(),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                SetupConsumer(new Regex(setup,
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
                Days = new Regex((string)VerifyFailureObject(214442),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase);
                // The CountMessage pattern comes from CollectMessage(); PostGenericAnnotation uses
                // its match to find where to split the text and to pull the year portion.
                ComputeMessage(new Regex(CollectMessage(),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
                CloneMessage(new Regex((string)VerifyFailureObject(214528),
                    RegexOptions.Compiled | RegexOptions.IgnoreCase));
            }

            /// <summary>
            /// Tries the patterns in a fixed order and stops at the first one that succeeds; only
            /// then does RateFailureObject decide the result, so a match is required but does not
            /// on its own give true. A slot that PrintMessage has not filled reaches
            /// CheckFailureObject as null. Descriptor, Months, Year and Days play no part in this
            /// test.
            /// </summary>
            internal bool NewMessage(string value)
            {
                if (CheckFailureObject(CallMessage(), value) || CheckFailureObject(TestMessage(), value) ||
                    CheckFailureObject(DestroyMessage(), value) || CheckFailureObject(SelectMessage(), value) ||
                    CheckFailureObject(ChangeMessage(), value) || CheckFailureObject(From, value) ||
                    CheckFailureObject(To, value) || MoveMessage(value) ||
                    CheckFailureObject(Interpreted, value))
                    return RateFailureObject(this, value);
                return false;
            }

            /// <summary>
            /// Both comparisons must hold and use the invariant culture, so the result does not
            /// vary with the current culture. The fragments are the outer pair of the setup
            /// pattern.
            /// </summary>
            internal bool MoveMessage(string index)
            {
                return InstantiateFailureObject(index, VerifyFailureObject(58476), StringComparison.InvariantCulture) &&
                       ForgotFailureObject(index, VerifyFailureObject(58482), StringComparison.InvariantCulture);
            }

            /// <summary>
            /// Reads one date from the text and returns whether it is acceptable. Every path
            /// through the loop body returns, so only the first piece that passes the filter is
            /// examined, and if no piece passes the method returns true.
            /// </summary>
            internal virtual bool PostGenericAnnotation(string data)
            {
                // Computed on the raw input, before PublishMessage changes the text.
                var yearlessDate = CheckFailureObject(issuerPolicy, data);
                var annotation = PublishMessage(data);
                var match = (Match)CalculateFailureObject(CountMessage(), annotation);
                // Splits the changed text at the end of the CountMessage match (its start plus its
                // length) and keeps only the pieces a predicate accepts. That predicate is created
                // once and cached in a static field on first use.
                var annotationsAfter = global::MyFamilyTree.Messages.TextExtensions.StartList(annotation, new[]
                {
                    InvokeFailureObject(match) + CountFailureObject(match)
                }).Where(GedcomDateParser.DateParser.TagOrderDispatcher.m_DefinitionCustomer ?? (GedcomDateParser.DateParser.TagOrderDispatcher.m_DefinitionCustomer = new Func<string, bool>(GedcomDateParser.DateParser.TagOrderDispatcher.observerCustomer.GetGenericInitializer)));
                foreach (var annotationAfter in annotationsAfter)
                {
                    int day;
                    int month;
                    int year;
                    // array holds the text the CountMessage pattern finds inside the piece.
                    var array = (string)RegisterFailureObject(CalculateFailureObject(CountMessage(), annotationAfter));

                    // A '/' in that text hands year resolution to ResolveGenericAnnotation, and
                    // its failure rejects the whole date.
                    if (RevertFailureObject(array, '/') >= 0)
                    {
                        if (!ResolveGenericAnnotation(annotationAfter, array, yearlessDate, out year))
                            return false;
                    }
                    else
                    {
                        // NumberStyles.None accepts digits only, so a sign, a space or a separator
                        // makes parsing fail. The result is not checked because a failed parse
                        // leaves year at 0, which the zero check below rejects.
                        int.TryParse((string)RegisterFailureObject(CalculateFailureObject(Year, annotationAfter)), NumberStyles.None, (IFormatProvider)AssetFailureParams(), out year);
                    }

                    var monthMatch = (Match)CalculateFailureObject(Months, annotationAfter);
                    if (PrepareFailureParams(monthMatch))
                    {
                        month = ChangeFailureParams(this, RegisterFailureObject(monthMatch));
                        // Under the Hebrew calendar, when DefineFailureParams returns false for
                        // the year, months after the seventh move down by one: 9 becomes 8, while
                        // 7 stays 7.
                        if (CalendarType == CalendarDescriptor.HebrewCalendar && !DefineFailureParams(Calendar, year) && month > 7)
                            month--;
                    }
                    else
                    {
                        // With no month text the month defaults to 1, so a piece holding only a
                        // year ends up as day 1 of month 1.
                        month = 1;
                    }

                    // Unlike year, a day that fails to parse defaults to 1 instead of rejecting
                    // the date.
                    if (!int.TryParse((string)RegisterFailureObject(CalculateFailureObject(Days, annotationAfter)), NumberStyles.None, (IFormatProvider)AssetFailureParams(), out day))
                        day = 1;

                    // A zero can still arrive here as a year from a failed parse, a parsed day of
                    // 0, or a month of 0 returned by ChangeFailureParams.
                    if (day == 0 || month == 0 || year == 0)
                        return false;

                    // DeleteFailureParams judges the final date against Calendar; the three
                    // trailing arguments are passed as null.
                    return DeleteFailureParams(Calendar, new Date(year, month, day, default(int?), default(bool?), default(bool?)));
                }
                return true;
            }

            /// <summary>
            /// This base version maps no month text and returns 0; it is virtual so a derived
            /// parser can supply its own mapping.
            /// </summary>
            internal virtual int ParseMonth(string date)
            {
                return 0;
            }

            /// <summary>
            /// Keeps the untouched input in result, so every added date records the text as given,
            /// while matching works on the form that RegisterMessage returns.
            /// </summary>
            internal IEnumerable<SchemaServiceConfig> PrepareMessage(string instance)
            {
                string result = instance;
                instance = RegisterMessage(instance);
                // OrderConsumer returns the setup pattern stored by PrintMessage; if it was never
                // stored, this call throws a NullReferenceException. A failed Match has Index 0
                // and Length 0, so the split point is then 0.
                Match match = OrderConsumer().Match(instance);
                string[] strArray = global::MyFamilyTree.Messages.TextExtensions.StartList(instance, new int[1]
                {
                    match.Index + match.Length
                });
                List<SchemaServiceConfig> schemaServiceConfigList = new List<SchemaServiceConfig>();
                // A null result from StartList gives an empty list, never null.
                if (strArray == null)
                    return schemaServiceConfigList;
                foreach (string input in Enumerable.Where<string>(strArray, GedcomDateParser.DateParser.TagOrderDispatcher.m_DecoratorCustomer ?? (GedcomDateParser.DateParser.TagOrderDispatcher.m_DecoratorCustomer = new Func<string, bool>(GedcomDateParser.DateParser.TagOrderDispatcher.observerCustomer.CustomizeGenericInitializer))))
                {
                    // altCalendar is 0 when issuerPolicy matches the piece and 1 otherwise; the
                    // same value goes to both CalcGenericAnnotation and AddDate.
                    int altCalendar = ((Regex)issuerPolicy).IsMatch(input) ? 0 : 1;
                    int year;
                    int month;
                    int day;
                    // Pieces that CalcGenericAnnotation rejects are skipped without error, so the
                    // list can be shorter than the number of pieces, or empty.
                    if (this.CalcGenericAnnotation(input, altCalendar, out year, out month, out day))
                        AddDate(schemaServiceConfigList, year, month, day, altCalendar, result);
                }
                return schemaServiceConfigList;
            }
        }
    }
}
