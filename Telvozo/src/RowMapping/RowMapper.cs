/*
 * Copies values from a data row into the properties of an entity object by reflection, guided by
 * the DbFieldAttribute on each property. Map reads a DataRow and MapFieldsToObject reads a
 * TableReader.Row. Both get candidate column names from GetPropertyFieldNames and pass the first
 * usable value to SetPropertyValue, which converts it according to the property's type. In SQLite
 * mode, string values go through NormalizeText, which rewrites the text in a fixed series of regex
 * passes, tag removals and replacements, and can replace it with a file's contents. Regex
 * patterns, format strings and comparison values come from LookupText rather than literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using App.Values;
using Telvozo.MyFamilyTree;
using hi;
using HtmlText;
using StringExtensions;
using TableFormat;

namespace RowMapping
{
    internal static class RowMapper
    {
        /// <summary>
        /// Culture used only for the exact-format fallback when parsing dates; its name is looked
        /// up once, when the class initializes.
        /// </summary>
        static readonly CultureInfo DateCulture = CultureInfo.CreateSpecificCulture(LookupText(88098));
        /// <summary>
        /// The six patterns are compiled once and shared; NormalizeText reads the same group name,
        /// looked up at its start, from matches of each of them.
        /// </summary>
        static readonly Regex PairRegex = new Regex(LookupText(135456), RegexOptions.Compiled);
        static readonly Regex SwappedPairRegex = new Regex(LookupText(135552), RegexOptions.Compiled);
        static readonly Regex HtmlRegex = new Regex(LookupText(135640), RegexOptions.Compiled);
        static readonly Regex InnerValueRegex = new Regex(LookupText(135732), RegexOptions.Compiled);
        static readonly Regex TailValueRegex = new Regex(LookupText(135828), RegexOptions.Compiled);
        static readonly Regex PlainValueRegex = new Regex(LookupText(135922), RegexOptions.Compiled);
        /// <summary>
        /// Separator for the Split calls that cut a matched value at its first ';' only, by passing
        /// a count of 2.
        /// </summary>
        static readonly char[] Delimiters = { ';' };

        /// <summary>
        /// Tries the property's mapped column names in attribute order and stops at the first one
        /// that exists in the row's table and holds a non-DBNull value; later names are fallbacks.
        /// If no name qualifies, the property keeps whatever value the entity already had.
        /// </summary>
        internal static void Map(Type type, object row, object prop, object entity, MappingMode dbType)
        {
            var dataRow = (DataRow)row;

            foreach (string name in GetPropertyFieldNames(type, ((MemberInfo)prop).Name))
            {
                // Blank names are skipped, and Columns.Contains avoids the exception that
                // DataRow's indexer throws for an unknown column.
                if (string.IsNullOrWhiteSpace(name) == false && dataRow.Table.Columns.Contains(name))
                {
                    object value = dataRow[name];
                    if (value != DBNull.Value)
                    {
                        SetPropertyValue(prop, entity, value, dbType);
                        // The first usable column wins: with names "A" and "B", where A is DBNull
                        // and B holds a value, B is mapped.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same first-match rule as Map, but over a TableReader.Row whose cells are
        /// found by exact name equality. A missing cell, a null value and DBNull all count as no
        /// value, so the loop moves on to the next name.
        /// </summary>
        internal static void MapFieldsToObject(Type type, object row, object prop, object entity, MappingMode dbType)
        {
            foreach (string name in GetPropertyFieldNames(type, ((MemberInfo)prop).Name))
            {
                if (string.IsNullOrWhiteSpace(name))
                    continue;

                // If several cells share a name, only the first is read.
                var cell = ((TableReader.Row)row).Cells.FirstOrDefault(c => c.Name == name);
                object value = null;
                if (cell != null)
                    value = cell.Value;

                if (value != null && value != DBNull.Value)
                {
                    SetPropertyValue(prop, entity, value, dbType);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one string of column names from every property that carries DbFieldAttribute,
        /// taking Map when it is set and otherwise the first entry of FieldNames, joined by a
        /// looked-up separator. A null type yields an empty string through the empty array. An
        /// attribute with a null Map needs at least one field name, because First throws on an
        /// empty sequence.
        /// </summary>
        internal static string JoinFieldNames(Type type)
        {
            return string.Join(
                LookupText(39638),
                     type?.GetProperties()
                    .Select(p => p.GetCustomAttributes(typeof(DbFieldAttribute), false).FirstOrDefault())
                    .OfType<DbFieldAttribute>()
                    .Select(a => a.Map ?? a.FieldNames.First())
                ?? Array.Empty<string>());
        }

        /// <summary>
        /// Returns the FieldNames of the first DbFieldAttribute declared on the named public
        /// property. A null type, an unknown property name or a property without the attribute all
        /// give an empty sequence, so callers loop zero times.
        /// </summary>
        internal static IEnumerable<string> GetPropertyFieldNames(Type type, object propertyName)
        {
            DbFieldAttribute attr = type?.GetProperty((string)propertyName)?.GetCustomAttributes(typeof(DbFieldAttribute), false).OfType<DbFieldAttribute>().FirstOrDefault();

            return attr?.FieldNames ?? Enumerable.Empty<string>();
        }

        /// <summary>
        /// Converts the value according to the property's declared type and assigns it; a property
        /// type not listed here is left untouched. Strictness differs by branch: int, long and byte
        /// use Parse with the invariant culture and throw on text they cannot read, while short,
        /// double and decimal use TryParse with the current culture and leave the property
        /// unchanged on failure.
        /// </summary>
        private static void SetPropertyValue(object property, object entity, object value, MappingMode dbType)
        {
            var prop = (PropertyInfo)property;
            string strValue;
            int startIndex;
            byte[] bvalue;
            byte[] buf;

            if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(Nullable<DateTime>))
            {
                if (value != null)
                {
                    // The current-culture parse runs first, and the exact looked-up format in
                    // DateCulture is tried only when it fails; if both fail, the property keeps
                    // its previous value.
                    if (DateTime.TryParse(value.ToString(), out var result))
                        prop.SetValue(entity, result);
                    else if (DateTime.TryParseExact(value.ToString(), LookupText(135038), DateCulture, DateTimeStyles.AssumeLocal, out result))
                        prop.SetValue(entity, result);
                }
                else
                {
                    prop.SetValue(entity, null);
                }
            }
            else if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(Nullable<bool>))
            {
                if (value != null)
                {
                    // Uppercasing with the invariant culture makes the comparison
                    // case-insensitive. Any text that equals none of the five looked-up values
                    // sets false rather than null.
                    strValue = value.ToString().ToUpperInvariant();
                    prop.SetValue(entity, strValue == LookupText(75790) || strValue == LookupText(43604) || strValue == LookupText(38596) || strValue == LookupText(43594) || strValue == LookupText(135026));
                }
                else
                {
                    prop.SetValue(entity, null);
                }
            }
            else if (prop.PropertyType == typeof(Guid))
            {
                // Falls back to an exact Guid format looked up from the table.
                if (Guid.TryParse(value.ToString(), out var result))
                    prop.SetValue(entity, result);
                else if (Guid.TryParseExact(value.ToString(), LookupText(91080), out result))
                    prop.SetValue(entity, result);
            }
            else if (prop.PropertyType == typeof(byte[]))
            {
                // A string is stored as its ASCII bytes, so characters outside ASCII become '?'.
                // Any other non-null value must already be a byte[] for the cast to succeed.
                strValue = value as string;
                if (value == null)
                    prop.SetValue(entity, null);
                else if (strValue != null)
                    prop.SetValue(entity, Encoding.ASCII.GetBytes(strValue));
                else
                    prop.SetValue(entity, (byte[])value);
            }
            else if (prop.PropertyType == typeof(string))
            {
                // drop the UTF-8 BOM if exists
                bvalue = value as byte[];
                if (bvalue != null)
                {
                    startIndex = 0;
                    // The check needs more than three bytes, so an array holding only the three
                    // BOM bytes is decoded whole.
                    if (bvalue.Length > 3 && bvalue[0] == 0xef && bvalue[1] == 0xbb && bvalue[2] == 0xbf)
                        startIndex = 3;

                    value = Encoding.UTF8.GetString(bvalue, startIndex, bvalue.Length - startIndex);
                }

                strValue = value as string;
                // Values that are neither byte[] nor string, such as numbers, leave a string
                // property unchanged. SQLite text goes through NormalizeText, while other sources
                // are only trimmed.
                if (strValue != null)
                {
                    if (dbType == MappingMode.SQLite)
                        prop.SetValue(entity, NormalizeText(strValue));
                    else
                        prop.SetValue(entity, strValue.Trim());
                }
            }
            else if (prop.PropertyType == typeof(TextValue))
            {
                buf = value as byte[];
                if (buf != null)
                {
                    // Uses the same BOM skip as the string branch; the text is wrapped without
                    // trimming or normalizing.
                    startIndex = buf.Length > 3 && buf[0] == 0xEF && buf[1] == 0xBB && buf[2] == 0xBF ? 3 : 0;
                    value = Encoding.UTF8.GetString(buf, startIndex, buf.Length - startIndex);
                }

                strValue = value as string;
                if (strValue != null)
                    prop.SetValue(entity, new TextValue { Value = strValue });
            }
            else if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(int?))
            {
                if (value != null)
                    prop.SetValue(entity, int.Parse(value.ToString(), CultureInfo.InvariantCulture));
                else
                    prop.SetValue(entity, null);
            }
            else if (prop.PropertyType == typeof(long) || prop.PropertyType == typeof(long?))
            {
                if (value != null)
                    prop.SetValue(entity, long.Parse(value.ToString(), CultureInfo.InvariantCulture));
                else
                    prop.SetValue(entity, null);
            }
            else if (prop.PropertyType == typeof(short) || prop.PropertyType == typeof(short?))
            {
                if (value != null)
                {
                    if (short.TryParse(value.ToString(), out var result))
                        prop.SetValue(entity, result);
                }
                else
                {
                    prop.SetValue(entity, null);
                }
            }
            else if (prop.PropertyType == typeof(byte) || prop.PropertyType == typeof(byte?))
            {
                if (value != null)
                    prop.SetValue(entity, byte.Parse(value.ToString(), CultureInfo.InvariantCulture));
                else
                    prop.SetValue(entity, null);
            }
            else if (prop.PropertyType == typeof(double) || prop.PropertyType == typeof(double?))
            {
                if (value != null)
                {
                    if (double.TryParse(value.ToString(), out var result))
                        prop.SetValue(entity, result);
                }
                else
                {
                    prop.SetValue(entity, null);
                }
            }
            else if (prop.PropertyType == typeof(decimal) || prop.PropertyType == typeof(decimal?))
            {
                if (value != null)
                {
                    if (decimal.TryParse(value.ToString(), out var result))
                        prop.SetValue(entity, result);
                }
                else
                {
                    prop.SetValue(entity, null);
                }
            }
        }

        /// <summary>
        /// Each pass collects the matches in the current text, then replaces them from last to
        /// first, so rewriting a later range cannot shift the Index of an earlier match. For
        /// example, with matches at 2 and 10, rewriting 10 first leaves 2 valid. Pass order
        /// matters, because each pass sees the output of the passes before it.
        /// </summary>
        private static string NormalizeText(string text)
        {
            var group = LookupText(135058);

            foreach (Match m in PairRegex.Matches(text).Cast<Match>().Reverse())
            {
                var value = m.Groups[group].Value;
                if (StringHelpers.IndexOfCharCompare(value, ';', StringComparison.Ordinal) > -1)
                {
                    // Cuts at the first ';' only: "a;b;c" gives "a" and "b;c", which fill the
                    // format's two slots in that order. A value without ';' replaces the match
                    // unchanged.
                    var parts = value.Split(Delimiters, 2);
                    value = string.Format(CultureInfo.InvariantCulture, LookupText(13608), parts[0], parts[1]);
                }

                text = (string)StringHelpers.ReplaceRange(text, m.Index, m.Length, value);
            }

            foreach (Match m in SwappedPairRegex.Matches(text).Cast<Match>().Reverse())
            {
                var value = m.Groups[group].Value;
                if (StringHelpers.IndexOfCharCompare(value, ';', StringComparison.Ordinal) > -1)
                {
                    var parts = value.Split(Delimiters, 2);
                    // Uses the same split as the first pass, but the two parts go into the format
                    // in reverse order.
                    value = string.Format(CultureInfo.InvariantCulture, LookupText(13608), parts[1], parts[0]);
                }

                text = (string)StringHelpers.ReplaceRange(text, m.Index, m.Length, value);
            }

            foreach (Match m in HtmlRegex.Matches(text).Cast<Match>().Reverse())
            {
                // HtmlToText converts the captured group to plain text before it replaces the
                // whole match.
                var value = HtmlToText.ToPlainText(m.Groups[group].Value);
                text = (string)StringHelpers.ReplaceRange(text, m.Index, m.Length, value);
            }

            foreach (Match m in TailValueRegex.Matches(text).Cast<Match>().Reverse())
            {
                var value = m.Groups[group].Value;
                if (StringHelpers.IndexOfCharCompare(value, ';', StringComparison.Ordinal) > -1)
                    value = value.Split(Delimiters, 2)[1];

                text = (string)StringHelpers.ReplaceRange(text, m.Index, m.Length, value);
            }

            foreach (Match m in PlainValueRegex.Matches(text).Cast<Match>().Reverse())
            {
                text = (string)StringHelpers.ReplaceRange(text, m.Index, m.Length, m.Groups[group].Value);
            }

            foreach (Match m in InnerValueRegex.Matches(text).Cast<Match>().Reverse())
            {
                text = (string)StringHelpers.ReplaceRange(text, m.Index, m.Length, m.Groups[group].Value);
            }

            StringBuilder sb = new StringBuilder(text);
            string[] tags =
            {
                LookupText(135072), LookupText(135084), LookupText(135096), LookupText(135106), LookupText(44924),
                LookupText(135116), LookupText(135126), LookupText(135136), LookupText(135148), LookupText(135160),
                LookupText(135176), LookupText(135188), LookupText(135202), LookupText(135216), LookupText(135230),
                LookupText(135244), LookupText(135258), LookupText(135272), LookupText(135286), LookupText(135300),
                LookupText(135314)
            };

            // Each tag is inserted into two looked-up templates, and every occurrence of each
            // result is removed from the whole text.
            foreach (var tag in tags)
            {
                sb.Replace(string.Format(CultureInfo.InvariantCulture, LookupText(135328), tag), string.Empty);
                sb.Replace(string.Format(CultureInfo.InvariantCulture, LookupText(135344), tag), string.Empty);
            }

            sb.Replace(LookupText(135360), LookupText(20156));
            sb.Replace(LookupText(135376), LookupText(135394));
            sb.Replace(LookupText(135400), LookupText(135416));
            sb.Replace(LookupText(135422), string.Empty);
            sb.Replace(LookupText(135432), string.Empty);

            int nameExStartIndex = 0;

            // Strips at most two leading '-' characters: "--x" and "-x" both become "x", while
            // "---x" becomes "-x".
            if (sb.Length >= 1 && sb[0] == '-')
            {
                if (sb.Length >= 2 && sb[1] == '-')
                    nameExStartIndex = 2;
                else
                    nameExStartIndex = 1;
            }

            var result = sb.ToString(nameExStartIndex, sb.Length - nameExStartIndex);

            // A result longer than one character that starts with '!' is read as a file reference.
            // The part before the first looked-up delimiter, minus the '!', is the path, and the
            // next part is an optional suffix added after a looked-up separator.
            if (result.Length > 1 && result[0] == '!')
            {
                // SplitDelimitedText pads to at least two entries, so parts[1] exists even when no
                // delimiter is present.
                var parts = SplitDelimitedText(result, 2, LookupText(135448));
                var fileName = parts[0].Substring(1, parts[0].Length - 1);
                var suffix = parts[1];

                // Any exception while checking or reading the file is swallowed, and the text is
                // returned without substitution. A path that does not exist also falls through, so
                // the leading '!' is kept.
                try
                {
                    if (File.Exists(fileName))
                    {
                        result = File.ReadAllText(fileName);

                        if (string.IsNullOrEmpty(suffix) == false)
                            result = string.Concat(result, LookupText(20128), suffix);

                        return result;
                    }
                }
                catch
                {
                    // the text is kept as it is
                }
            }

            return result;
        }

        /// <summary>
        /// Splits on every occurrence of the delimiter, using ordinal comparison. The count does
        /// not limit the number of pieces; it only pads the result with empty strings up to that
        /// length. For example, "a,b" with "," and a count of 3 gives ["a","b",""], while "a,b,c,d"
        /// with a count of 2 gives four entries. A null text yields count empty strings.
        /// </summary>
        internal static string[] SplitDelimitedText(object text, int count, object delimiter)
        {
            var s = (string)text;
            var separator = (string)delimiter;
            var list = new List<string>();
            int start = 0;

            while (s != null)
            {
                var end = s.IndexOf(separator, start, StringComparison.Ordinal);

                list.Add(s.Substring(start, end == -1 ? s.Length - start : end - start));

                if (end == -1)
                    break;

                // The search continues just past the separator, so adjacent separators produce an
                // empty piece.
                start = end + separator.Length;
            }

            int missing = count - list.Count;
            for (int i = 0; i < missing; i++)
                list.Add(string.Empty);

            return list.ToArray();
        }

        /// <summary>
        /// Resolves a numeric id to text through Localization3.StringTable.cwao.
        /// </summary>
        private static string LookupText(int id)
        {
            return Localization3.StringTable.cwao(id);
        }
    }
}
