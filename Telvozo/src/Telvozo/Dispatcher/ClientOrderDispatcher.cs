/*
 * Holds four integers named Left, Top, Width and Height and reads them from ';'-separated text
 * such as "10;20;300;200". StartDic splits the text and drops empty pieces. It converts each piece
 * through a Converter built once over a private singleton and cached in a static field. The value
 * is built only when exactly four numbers result, and the constructor calls PopDistributedPrinter
 * before storing them, with numbers parsed and formatted using the invariant culture.
 */
using System;
using System.Windows;
using MyFamilyTree.Serialization;

namespace Telvozo.Dispatcher
{
    [Serializable]
    partial struct ClientOrderDispatcher
    {
        /// <summary>
        /// Left, Top, Width and Height take the first to fourth numbers of the text in that order.
        /// Nothing here checks their signs, so "0;0;-5;-5" is kept as parsed.
        /// </summary>
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public ClientOrderDispatcher(int vhigh, int next_caller, int serv_length, int mean_v2)
        {
            // Runs before the fields are assigned. The default value StartDic returns on a wrong
            // count never passes through this constructor.
            PopDistributedPrinter();
            Left = vhigh;
            Top = next_caller;
            Width = serv_length;
            Height = mean_v2;
        }

        public override string ToString()
        {
            // The four fields are passed as arguments 0 to 3 to the format string from
            // CustomerCustomer.DeleteGenericInitializer, using the invariant culture.
            return string.Format(ExcludeDistributedPrinter() as System.IFormatProvider, CustomizeDistributedPrinter(149114) as string, 
                Left, Top, Width, Height);
        }

        /// <summary>
        /// Examples: "10;20;300;200" gives Left 10, Top 20, Width 300, Height 200, and
        /// "10;;20;300;200;" gives the same since empty pieces are removed. "1;2;3" gives default,
        /// all zero. "1;2;3;y" throws FormatException, because every piece is converted before the
        /// count is checked.
        /// </summary>
        public static ClientOrderDispatcher StartDic(string res)
        {
            // The converter is stored in structDefinition on first use, so later calls reuse one
            // delegate bound to m_WriterDefinition.CalcState.
            int[] numbers = Array.ConvertAll<String, Int32>(
                    InitDistributedPrinter(res, new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) as String[], (AccountDefinition.structDefinition 
                    ?? (AccountDefinition.structDefinition = new Converter<string, Int32>(AccountDefinition.m_WriterDefinition.CalcState))));

            if (numbers.Length == 4)
            {
                return new ClientOrderDispatcher(numbers[0], numbers[1], numbers[2], numbers[3]);
            }

            return default(ClientOrderDispatcher);
        }

        [Serializable]
        private sealed partial class AccountDefinition
        {
            /// <summary>
            /// Created once by the static constructor, which calls TestFailureDic first; the
            /// instance constructor then calls TestFailureDic again.
            /// </summary>
            public static readonly AccountDefinition m_WriterDefinition;

            public static Converter<string, int> structDefinition;

            static AccountDefinition()
            {
                TestFailureDic();
                m_WriterDefinition = new AccountDefinition();
            }

            public AccountDefinition()
            {
                TestFailureDic();
                DisableFailureDic(this);
            }

            internal static void DisableFailureDic(object instance)
            {
            }

            internal int CalcState(String var1)
            {
                // Int32.Parse accepts surrounding whitespace and a leading sign, so " +7" becomes
                // 7, and a null text throws ArgumentNullException.
                return FlushFailureDic(var1 as String, CollectFailureDic() as IFormatProvider);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void TestFailureDic()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean QueryFailureDic()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean ConnectFailureDic()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Object CollectFailureDic()
            {
                return System.Globalization.CultureInfo.InvariantCulture;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Int32 FlushFailureDic(Object a, Object b)
            {
                // Out-of-range text such as "2147483648" throws OverflowException.
                return Int32.Parse(a as String, b as IFormatProvider);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PopDistributedPrinter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean ListDistributedPrinter()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean DestroyDistributedPrinter()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object ExcludeDistributedPrinter()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object CustomizeDistributedPrinter(Int32 info_Y)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object ViewDistributedPrinter(Object a, Object b, Object c)
        {
            return String.Format(a as IFormatProvider, b as String, c as Object[]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object InitDistributedPrinter(Object a, Object b, StringSplitOptions c)
        {
            // A null text throws NullReferenceException in the Split call.
            return (a as String).Split((Char[])b, c);
        }
    }    
}
