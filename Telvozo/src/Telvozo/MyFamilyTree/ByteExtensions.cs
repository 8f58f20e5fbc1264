/*
 * Reads single bits of a byte and renders byte arrays as text. IsBitSet numbers bits from the most
 * significant end, and ToFormattedString builds its text with format strings fetched by numeric id
 * through GetString, then trims the result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    internal static class ByteExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsBitSet(this byte value, int bitIndex)
        {
            int shift;
            byte mask;
            // Only indices 0 to 7 are accepted; the exception's arguments also come from
            // GetString.
            if (bitIndex < 0 || bitIndex > 7) throw new ArgumentOutOfRangeException((string)GetString(31582), (string)GetString(31596));
            // Index 0 is the high bit: for bitIndex 1 the shift is 6 and the mask 0x40, so value
            // 0x40 gives true and 0x20 gives false.
            shift = 7 - bitIndex;
            mask = (byte)(1 << shift);
            return (byte)(value & mask) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ToFormattedString(this object bytes)
        {
            StringBuilder builder; byte[] data; int index, current;
            // Reserves four characters per byte; the argument must be a byte array or the casts
            // throw.
            builder = new StringBuilder(((Array)bytes).Length * 4);
            data = (byte[])bytes;
            for (index = 0; index < data.Length; index++) {
                current = data[index];
                if (current < 256) {
                    AppendFormatted(builder, GetString(31654), current);
                    continue;
                }
                AppendFormatted(builder, GetString(31636), current);
            }
            // Strips leading and trailing whitespace from the joined text.
            return (string)TrimString(builder.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetString(int id) { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object AppendFormatted(object builder, object format, object value) { return ((StringBuilder)builder).AppendFormat((string)format, value); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object TrimString(object text) { return ((string)text).Trim(); }
    }
}
