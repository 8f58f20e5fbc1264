/*
 * Converts raw GEDCOM tag values into the tree's model types: gender, name parts, name type,
 * privacy flags, quality and dates. Every lookup string comes from
 * CustomerCustomer.DeleteGenericInitializer, and matching is done against those returned values.
 * The methods are static and independent of each other, so they can be called in any order. The
 * date and time members hand their work to other parsers, and no state is shared between calls.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Telvozo.Stubs;
using Data = Telvozo.MyFamilyTree;
using MyFamilyTree.Factories;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Messages
{
    internal partial class GedcomValueParser
    {
        /// <summary>
        /// The tests run in order and the first prefix that matches wins, so a longer value sharing
        /// a prefix with an earlier entry resolves to the earlier gender. A null value, or a value
        /// that matches none of the prefixes, falls through to NotYetKnown. A non-string argument
        /// throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.Gender ParseGedcomGender(object value)
        {
            var text = (string)value;
            if (text != null)
            {
                string trimmed = text.Trim();
                if (trimmed.StartsWith((string)CustomerCustomer.DeleteGenericInitializer(160262), StringComparison.OrdinalIgnoreCase))
                {
                    return Telvozo.MyFamilyTree.Gender.Female;
                }
                if (trimmed.StartsWith((string)CustomerCustomer.DeleteGenericInitializer(59096), StringComparison.OrdinalIgnoreCase))
                {
                    return Telvozo.MyFamilyTree.Gender.Male;
                }
                if (trimmed.StartsWith((string)CustomerCustomer.DeleteGenericInitializer(160268), StringComparison.OrdinalIgnoreCase))
                {
                    return Telvozo.MyFamilyTree.Gender.NotYetKnown;
                }
                if (trimmed.StartsWith((string)CustomerCustomer.DeleteGenericInitializer(160274), StringComparison.OrdinalIgnoreCase))
                {
                    return Telvozo.MyFamilyTree.Gender.Unknown;
                }
                if (trimmed.StartsWith((string)CustomerCustomer.DeleteGenericInitializer(43198), StringComparison.OrdinalIgnoreCase))
                {
                    return Telvozo.MyFamilyTree.Gender.Other;
                }
            }
            return Telvozo.MyFamilyTree.Gender.NotYetKnown;
        }

        /// <summary>
        /// Splits the value around its first and last slash: the slash-delimited part becomes
        /// Surname, the text before it becomes Names, and the text after it becomes Suffix. For
        /// example, "John /Smith/ Jr" has first=5 and last=11, which gives Surname "Smith", Names
        /// "John" and Suffix "Jr". The value must be a non-null string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ParseGedcomName(object value, object name)
        {
            var text = (string)value;
            var target = (Data.Name)name;
            int first = text.IndexOf('/');
            int last = text.LastIndexOf('/');
            // With no slash both indexes are -1, and with a single slash they are equal. In either
            // case no surname can be delimited, so the whole text is stored as Names and Surname
            // is left untouched.
            if (last <= first)
            {
                target.Names = text;
                return;
            }

            // The substring keeps both slashes, which are trimmed before the whitespace so that "/
            // Smith /" yields "Smith".
            target.Surname = text.Substring(first, last - first + 1).Trim(new char[] { '/' }).Trim();
            string given = text.Substring(0, first).Trim(new char[] { '/' }).Trim();
            string suffix = text.Substring(last, text.Length - last).Trim(new char[] { '/' }).Trim();

            // Only non-empty parts are assigned. If the text before and after the slashes is both
            // empty, only Surname is set and Names and Suffix keep their previous values.
            if (string.IsNullOrEmpty(given) && !string.IsNullOrEmpty(suffix))
            {
                target.Suffix = suffix;
            }
            if (!string.IsNullOrEmpty(given) && !string.IsNullOrEmpty(suffix))
            {
                target.Names = given;
                target.Suffix = suffix;
            }
            if (!string.IsNullOrEmpty(given) && string.IsNullOrEmpty(suffix))
            {
                target.Names = given;
            }
        }

        /// <summary>
        /// Passes the value straight to GedcomDateParser.GedcomToDate with a fixed set of flags and
        /// returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.CustomDate ParseGedcomDate(object task)
        {
            return Telvozo.Records.GedcomDateParser.GedcomToDate(task, true, true, true, true, 1);
        }

        /// <summary>
        /// Passes both arguments to ApplyTimeRange in reverse order, with b first and spec second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertSetter(object spec, object b)
        {
            CustomDateTimeParser.ApplyTimeRange(b, spec);
        }

        /// <summary>
        /// Passes both arguments to ApplyStartTime in reverse order, with connection first and i
        /// second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderList(object i, object connection)
        {
            CustomDateTimeParser.ApplyStartTime(connection, i);
        }

        /// <summary>
        /// Each test compares the whole value, ignoring case, rather than just a prefix. Any value
        /// outside the five known types, including null, becomes Custom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.NameType ParseGedcomNameType(object param)
        {
            var text = (string)param;
            if (string.Compare(text, (string)CustomerCustomer.DeleteGenericInitializer(160280), StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Telvozo.MyFamilyTree.NameType.Aka;
            }
            if (string.Compare(text, (string)CustomerCustomer.DeleteGenericInitializer(160290), StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Telvozo.MyFamilyTree.NameType.Birth;
            }
            if (string.Compare(text, (string)CustomerCustomer.DeleteGenericInitializer(160304), StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Telvozo.MyFamilyTree.NameType.Immigrant;
            }
            if (string.Compare(text, (string)CustomerCustomer.DeleteGenericInitializer(160326), StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Telvozo.MyFamilyTree.NameType.Maiden;
            }
            if (string.Compare(text, (string)CustomerCustomer.DeleteGenericInitializer(160342), StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Telvozo.MyFamilyTree.NameType.Married;
            }
            return Telvozo.MyFamilyTree.NameType.Custom;
        }

        /// <summary>
        /// The value is upper-cased first, so it must be a non-null string. The first group of
        /// values sets both IsPrivate and IsReadOnly, the second sets only IsPrivate, and the third
        /// sets only IsReadOnly. A value in none of the groups returns the new Privacy without
        /// setting either flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.Privacy ParseGedcomRestrictionNotice(object param)
        {
            string text = ((string)param).ToUpperInvariant();
            var privacy = new Telvozo.MyFamilyTree.Privacy();
            if (text == CustomerCustomer.DeleteGenericInitializer(160422)
                || text == CustomerCustomer.DeleteGenericInitializer(157374))
            {
                privacy.IsPrivate = true;
                privacy.IsReadOnly = true;
            }
            else if (text == CustomerCustomer.DeleteGenericInitializer(160378)
                || text == CustomerCustomer.DeleteGenericInitializer(157410)
                || text == CustomerCustomer.DeleteGenericInitializer(45660)
                || text == CustomerCustomer.DeleteGenericInitializer(160360))
            {
                privacy.IsPrivate = true;
            }
            else if (text == CustomerCustomer.DeleteGenericInitializer(160406)
                || text == CustomerCustomer.DeleteGenericInitializer(157428))
            {
                privacy.IsReadOnly = true;
            }
            return privacy;
        }

        /// <summary>
        /// Each quality level accepts two alternative values after the input is upper-cased.
        /// Anything else gives Blank, and a null argument throws at ToUpperInvariant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.Quality ParseGedcomQualityAssessment(object instance)
        {
            string text = ((string)instance).ToUpperInvariant();
            if (text == CustomerCustomer.DeleteGenericInitializer(37602)
                || text == CustomerCustomer.DeleteGenericInitializer(160458))
            {
                return Telvozo.MyFamilyTree.Quality.Weak;
            }
            if (text == CustomerCustomer.DeleteGenericInitializer(29092)
                || text == CustomerCustomer.DeleteGenericInitializer(160470))
            {
                return Telvozo.MyFamilyTree.Quality.Satisfactory;
            }
            if (text == CustomerCustomer.DeleteGenericInitializer(29098)
                || text == CustomerCustomer.DeleteGenericInitializer(160498))
            {
                return Telvozo.MyFamilyTree.Quality.Good;
            }
            if (text == CustomerCustomer.DeleteGenericInitializer(29104)
                || text == CustomerCustomer.DeleteGenericInitializer(160510))
            {
                return Telvozo.MyFamilyTree.Quality.Excellent;
            }
            return Telvozo.MyFamilyTree.Quality.Blank;
        }

        /// <summary>
        /// Parses with a single exact format under the invariant culture, so the result does not
        /// depend on the machine's locale. A null value or any mismatch returns null instead of
        /// throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime? ParseGedcomJDate(object init)
        {
            DateTime a;
            if (DateTime.TryParseExact((string)init, (string)CustomerCustomer.DeleteGenericInitializer(156318), CultureInfo.InvariantCulture, DateTimeStyles.None, out a)) { return a; }
            return null;
        }

        /// <summary>
        /// The constructor calls ContextPublisherStub.VerifyFailureUtils first and then
        /// InitDistributedAccount on the new instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GedcomValueParser()
        {
            ContextPublisherStub.VerifyFailureUtils(); InitDistributedAccount(this);
        }

        internal static void InitDistributedAccount(object instance)
        {
        }
    }
}
