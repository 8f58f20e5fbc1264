using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetObsoleteIsStartBC(object date, bool value)
        {
            ((CustomDate)date).ObsoleteIsStartBC = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetObsoleteIsEndBC(object date, bool value)
        {
            ((CustomDate)date).ObsoleteIsEndBC = value;
        }

        /// <summary>The characters a file name may not hold.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object InvalidFileNameChars()
        {
            return System.IO.Path.GetInvalidFileNameChars();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int IndexOfAnySeparator(object text, char[] separators)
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
        private sealed class CitationFilters
        {
            internal static readonly CitationFilters Instance = new CitationFilters();

            internal bool IsCitationToConvert(Citation citation)
            {
                return citation != null;
            }

            internal bool IsCitationToRenumber(Citation citation)
            {
                return citation != null;
            }
        }
    }
}
