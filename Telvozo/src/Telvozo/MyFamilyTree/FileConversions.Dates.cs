using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void bhsd(object date, bool value)
        {
            ((CustomDate)date).ObsoleteIsStartBC = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void bhse(object date, bool value)
        {
            ((CustomDate)date).ObsoleteIsEndBC = value;
        }

        /// <summary>The characters a file name may not hold.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object bhru()
        {
            return System.IO.Path.GetInvalidFileNameChars();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int bhrx(object text, char[] separators)
        {
            return ((string)text).IndexOfAny(separators);
        }

        /// <summary>The old address text becomes the details of the structured address.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ConvertAddress(object address, object text)
        {
            ((Address)address).Details = (string)text;
        }

        /// <summary>The citation filters of the conversions: a null entry is skipped.</summary>
        private sealed class btn
        {
            internal static readonly btn bhth = new btn();

            internal bool bhyi(Citation citation)
            {
                return citation != null;
            }

            internal bool bhym(Citation citation)
            {
                return citation != null;
            }
        }
    }
}
