/*
 * Copies one value from a DataRow or a DataRecord into one property of an entity, converting it to
 * the property's type. Map and MapRecord both walk the candidate column names that
 * AttributeHelper.GetDataNames returns for the type and property. They skip blank names, names
 * with no column or field, and null or DBNull values. The first usable value goes to MapProperty,
 * and the loop then stops. MapProperty chooses a conversion by the property's declared type,
 * mostly by parsing the value's string form, and writes the result with SetValue; ParseBoolean is
 * also public for other callers.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Windows;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// 属性映射器。
    /// </summary>
    /// <remarks>
    /// 属性映射器负责把数据值写入实体属性。
    /// </remarks>
    public abstract class PropertyMapHelper
    {
        #region 方法

        /// <summary>
        /// 实体属性映射。
        /// </summary>
        /// <param name="type">类型。</param>
        /// <param name="row">数据行。</param>
        /// <param name="prop">属性映射。</param>
        /// <param name="entity">实体。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Map(Type type, DataRow row, PropertyInfo prop, object entity)
        {
            // Names are tried in the order GetDataNames yields them, so earlier names take
            // priority; if none qualifies, the property keeps whatever value it already had.
            foreach (var name in AttributeHelper.GetDataNames(type, prop.Name))
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }

                // Checking the column set first avoids the ArgumentException that DataRow's string
                // indexer throws for a column name the table lacks.
                if (!row.Table.Columns.Contains(name))
                {
                    continue;
                }

                // A DBNull cell is skipped rather than mapped, so a later candidate name can still
                // supply the value.
                if (row[name] == DBNull.Value)
                {
                    continue;
                }

                // 映射属性
                MapProperty(prop, entity, row[name]);
                // Returning here means later names are never read, even when MapProperty wrote
                // nothing because the value failed to parse.
                return;
            }
        }

        #region 映射属性

        /// <summary>
        /// 映射属性。
        /// </summary>
        /// <param name="prop">属性信息。</param>
        /// <param name="entity">实体。</param>
        /// <param name="value">数据值。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static void MapProperty(PropertyInfo prop, object entity, object value)
        {
            // 属性类型
            var propType = prop.PropertyType;

            // Branches are tested in sequence on the declared type; a type matching none of them,
            // such as float, an enum or long?, falls through and leaves the property unchanged.
            if (propType == typeof(string))
            {
                // 字符串
                var text = value as string;
                // Only cell values that are already strings are written; a numeric cell returns
                // here without touching a string property.
                if (text == null)
                {
                    return;
                }

                // Each Tag entry is removed wherever it occurs, in this order, and the remaining
                // text is trimmed of leading and trailing white space before assignment.
                var builder = new StringBuilder(text);
                builder.Replace(Tag.s29416, string.Empty);
                builder.Replace(Tag.s29428, string.Empty);
                builder.Replace(Tag.s16030, string.Empty);
                builder.Replace(Tag.s29394, string.Empty);
                builder.Replace(Tag.s29386, string.Empty);
                builder.Replace(Tag.s29402, string.Empty);
                builder.Replace(Tag.s29406, string.Empty);
                builder.Replace(Tag.s29410, string.Empty);

                prop.SetValue(entity, builder.ToString().Trim(), null);
                return;
            }

            // bool
            if (propType == typeof(bool) || propType == typeof(bool?))
            {
                if (value == null)
                {
                    prop.SetValue(entity, null, null);
                    return;
                }

                // The value is turned into text before ParseBoolean sees it; unrecognised text
                // gives false, including for a bool? property, rather than throwing.
                prop.SetValue(entity, ParseBoolean(value.ToString()), null);
                return;
            }

            // long
            if (propType == typeof(long))
            {
                // long.Parse throws FormatException or OverflowException to the caller for text
                // that is not an in-range integer, instead of skipping the property.
                prop.SetValue(entity, long.Parse(value.ToString()), null);
                return;
            }

            // int
            if (propType == typeof(int) || propType == typeof(int?))
            {
                if (value == null)
                {
                    prop.SetValue(entity, null, null);
                    return;
                }

                // int.Parse uses the current culture and accepts no fraction; for example, a
                // decimal cell of 12.0 becomes "12.0" and throws FormatException.
                prop.SetValue(entity, int.Parse(value.ToString()), null);
                return;
            }

            // byte
            if (propType == typeof(byte) || propType == typeof(byte?))
            {
                if (value == null)
                {
                    prop.SetValue(entity, null, null);
                    return;
                }

                // byte.Parse throws for out-of-range text; for example, "300" exceeds 255 and
                // raises OverflowException.
                prop.SetValue(entity, byte.Parse(value.ToString()), null);
                return;
            }

            // short
            if (propType == typeof(short) || propType == typeof(short?))
            {
                if (value == null)
                {
                    prop.SetValue(entity, null, null);
                    return;
                }

                short sValue;
                // TryParse failure leaves the property as it was; for example, "40000" exceeds
                // 32767 and nothing is written.
                if (short.TryParse(value.ToString(), out sValue))
                {
                    prop.SetValue(entity, sValue, null);
                }

                return;
            }

            // decimal
            if (propType == typeof(decimal) || propType == typeof(decimal?))
            {
                if (value == null)
                {
                    prop.SetValue(entity, null, null);
                    return;
                }

                decimal mValue;
                // Parsing uses the current culture's decimal separator, and unparseable text is
                // skipped silently.
                if (decimal.TryParse(value.ToString(), out mValue))
                {
                    prop.SetValue(entity, mValue, null);
                }

                return;
            }

            // double
            if (propType == typeof(double) || propType == typeof(double?))
            {
                if (value == null)
                {
                    prop.SetValue(entity, null, null);
                    return;
                }

                double dValue;
                if (double.TryParse(value.ToString(), out dValue))
                {
                    prop.SetValue(entity, dValue, null);
                }

                return;
            }

            // DateTime
            if (propType == typeof(DateTime) || propType == typeof(DateTime?))
            {
                if (value == null)
                {
                    prop.SetValue(entity, null, null);
                    return;
                }

                DateTime value1;
                // A general parse under the current culture is tried first; only if it fails is
                // the fixed pattern below attempted.
                if (DateTime.TryParse(value.ToString(), out value1))
                {
                    prop.SetValue(entity, value1, null);
                    return;
                }

                // The asterisks in the pattern are literal characters, so text such as
                // "2020*01*31" parses; AssumeLocal marks the result as local time.
                if (DateTime.TryParseExact(value.ToString(), "yyyy*MM*dd", new CultureInfo("zh-CN"), DateTimeStyles.AssumeLocal, out value1))
                {
                    prop.SetValue(entity, value1, null);
                }

                return;
            }

            // Guid
            if (propType == typeof(Guid))
            {
                Guid guid;
                // If neither parse succeeds, the Guid property is left unchanged; Guid? properties
                // match no branch at all.
                if (Guid.TryParse(value.ToString(), out guid))
                {
                    prop.SetValue(entity, guid, null);
                    return;
                }

                if (Guid.TryParseExact(value.ToString(), "D", out guid))
                {
                    prop.SetValue(entity, guid, null);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity")]
        public static bool ParseBoolean(object value)
        {
            // Null, DBNull and any text matching none of the Tag entries all give false; the input
            // is lowercased with invariant rules before the exact comparisons.
            if (value != null && value != DBNull.Value)
            {
                var text = value.ToString().ToLowerInvariant();

                // <c>true</c>
                if (text == Tag.ti46)
                {
                    return true;
                }

                if (text == Tag.s29420)
                {
                    return true;
                }

                if (text == Tag.p29746)
                {
                    return true;
                }

                if (text == Tag.s29398)
                {
                    return true;
                }

                // <c>false</c>
                if (text == Tag.s29424)
                {
                    // These explicit false matches return the same result as the fallthrough, so
                    // callers cannot tell a listed false value from unrecognised text.
                    return false;
                }

                if (text == Tag.t44332)
                {
                    return false;
                }
            }

            return false;
        }

        #endregion
        #region 计算映射

        /// <summary>
        /// 按记录字段映射实体属性。
        /// </summary>
        /// <param name="type">类型。</param>
        /// <param name="row">数据记录。</param>
        /// <param name="prop">属性映射。</param>
        /// <param name="entity">实体。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static void MapRecord(Type type, DataRecord row, PropertyInfo prop, object entity)
        {
            foreach (var name in AttributeHelper.GetDataNames(type, prop.Name))
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }

                // Fields are matched by exact, case-sensitive name, and GetFields is scanned again
                // for every candidate name; with duplicate names, the first field wins.
                var field = row.GetFields().FirstOrDefault(a => a.Name == name);
                if (field == null)
                {
                    continue;
                }

                // 映射属性
                object value = (field.Value != null) ? field.Value : DBNull.Value;
                // A null field value is turned into DBNull so that both cases skip to the next
                // candidate name, as Map does for DBNull cells.
                if (value == DBNull.Value)
                {
                    continue;
                }

                MapProperty(prop, entity, value);
                return;
            }
        }

        #endregion

        #endregion

    }
}
