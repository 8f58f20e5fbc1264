/*
 * Holds a pair of integers and reads it from ';'-separated text such as "4;7", with the first
 * number going to X and the second to serverTokenizer. QueryDic splits the text and drops empty
 * pieces. It converts each piece through a Converter that is built once over a private singleton
 * and cached in a static field. The pair is built only when exactly two numbers result, and
 * numbers are parsed and formatted with the invariant culture.
 */
using System;
using System.Windows;

namespace MyFamilyTree.Serialization
{
    [Serializable]
    partial struct ProxySchemaDeSerializer
    {
        public int X;
        public int serverTokenizer;

        /// <summary>
        /// ValidateDistributedPrinter runs before the fields are set. The
        /// default(ProxySchemaDeSerializer) that QueryDic returns on a wrong count bypasses this
        /// constructor and that call.
        /// </summary>
        public ProxySchemaDeSerializer(int res_low, int version_attr)
        {
            ValidateDistributedPrinter();
            X = res_low;
            serverTokenizer = version_attr;
        }

        public override string ToString()
        {
            // The format string comes from CustomerCustomer.DeleteGenericInitializer by key and
            // receives X and serverTokenizer as arguments 0 and 1.
            return string.Format(ReflectDistributedPrinter() as System.IFormatProvider, ResetDistributedPrinter(149148) as string, 
                X, serverTokenizer);
        }

        /// <summary>
        /// Examples: "4;7" and ";4;;7;" both give (4, 7), and "4;7;9" or "" gives default (0, 0).
        /// "4;x" throws FormatException, because conversion runs before the count check, and a null
        /// text throws in the split.
        /// </summary>
        public static ProxySchemaDeSerializer QueryDic(string info)
        {
            // The ?? creates the converter on first use and stores it, so later calls reuse one
            // delegate bound to _TokenizerDefinition.ResolveState.
            int[] numbers = Array.ConvertAll<string, int>(QueryDistributedPrinter(info, new char[] {';'}, StringSplitOptions.RemoveEmptyEntries) as String[], RecordSchemaDeSerializer.collectionDefinition 
                ?? (RecordSchemaDeSerializer.collectionDefinition= new Converter<string, int>(RecordSchemaDeSerializer._TokenizerDefinition.ResolveState)));

            if (numbers.Length == 2)
            {
                return new ProxySchemaDeSerializer(numbers[0], numbers[1]);
            }

            return default(ProxySchemaDeSerializer);
        }

        [Serializable]
        private sealed partial class RecordSchemaDeSerializer
        {
            /// <summary>
            /// Created once by the static constructor and used only as the target of the cached
            /// converter.
            /// </summary>
            public static readonly RecordSchemaDeSerializer _TokenizerDefinition;

            public static System.Converter<string, int> collectionDefinition;

            /// <summary>
            /// GetFailureDic runs here and again in the instance constructor, so initialising the
            /// class calls it twice.
            /// </summary>
            static RecordSchemaDeSerializer()
            {
                GetFailureDic();
                _TokenizerDefinition = new RecordSchemaDeSerializer();
            }

            public RecordSchemaDeSerializer()
            {
                GetFailureDic();
                SearchFailureDic(this);
            }

            internal static void SearchFailureDic(object instance)
            {
            }

            /// <summary>
            /// Int32.Parse with its default style accepts surrounding whitespace and a leading
            /// sign, so " -3" becomes -3.
            /// </summary>
            internal int ResolveState(String param)
            {
                return ComputeFailureDic(param as String, SetupFailureDic() as IFormatProvider);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void GetFailureDic()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean SortFailureDic()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean VisitFailureDic()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Object SetupFailureDic()
            {
                return System.Globalization.CultureInfo.InvariantCulture;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Int32 ComputeFailureDic(Object a, Object b)
            {
                // Throws FormatException for non-numeric text and OverflowException outside the
                // Int32 range.
                return Int32.Parse(a as String, b as IFormatProvider);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateDistributedPrinter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean FindDistributedPrinter()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean UpdateDistributedPrinter()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object ReflectDistributedPrinter()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object ResetDistributedPrinter(Int32 info_Y)
        {
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object IncludeDistributedPrinter(Object a, Object b, Object c)
        {
            return String.Format(a as IFormatProvider, b as String, c as Object[]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object QueryDistributedPrinter(Object a, Object b, StringSplitOptions c)
        {
            // Empty pieces are dropped only when the caller passes
            // StringSplitOptions.RemoveEmptyEntries, as QueryDic does.
            return (a as String).Split((Char[])b, c);
        }
    }
}
