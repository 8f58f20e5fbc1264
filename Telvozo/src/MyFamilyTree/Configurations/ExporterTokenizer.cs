/*
 * Parses a '|'-delimited record of six fields into three integers, two integer pairs and one group
 * of four integers, and formats such a value with a format string fetched at run time. ChangeDic
 * checks the field count first. It then parses fields one to three with Int32.Parse, passes fields
 * four and five to ProxySchemaDeSerializer.QueryDic, and passes field six to
 * ClientOrderDispatcher.StartDic. Parsing and formatting both use the invariant culture.
 */
using System;
using System.Windows;
using Telvozo.Dispatcher;
using Microsoft.Win32;
using MyFamilyTree.Serialization;

namespace MyFamilyTree.Configurations
{    
    [Serializable]
    struct ExporterTokenizer
    {
        /// <summary>
        /// The three integer fields take the first, second and third '|' fields of the text given
        /// to ChangeDic, in that order.
        /// </summary>
        public int pageTokenizer;
        public int attrTokenizer;
        public int m_CallbackTokenizer;
        /// <summary>
        /// Fields four and five become ';'-separated pairs such as "1;2", and m_IdentifierTokenizer
        /// takes field six, a group of four such as "5;6;7;8".
        /// </summary>
        public ProxySchemaDeSerializer _InterpreterTokenizer;
        public ProxySchemaDeSerializer _InfoTokenizer;
        public ClientOrderDispatcher m_IdentifierTokenizer;

        public override string ToString()
        {
            // The six fields are passed as format arguments in declaration order.
            return string.Format(OrderDistributedPrinter() as System.IFormatProvider, CancelDistributedPrinter(149064) as string, 
                pageTokenizer, attrTokenizer, m_CallbackTokenizer, _InterpreterTokenizer, _InfoTokenizer, m_IdentifierTokenizer);
        }

        /// <summary>
        /// Returns default, with every integer zero, unless the text splits into exactly six
        /// fields. The count is checked before any parsing, so a wrong count never throws, while a
        /// bad number in a field does. For example "10|20|30|1;2|3;4|5;6;7;8" yields 10, 20, 30,
        /// the pairs (1,2) and (3,4), and the group (5,6,7,8).
        /// </summary>
        internal static ExporterTokenizer ChangeDic(string first)
        {
            // Empty entries are kept, so an empty first to third field makes Int32.Parse throw. An
            // empty fourth to sixth field gives a default nested value instead, because those
            // parsers drop empty pieces and then fail their own count check.
            string[] infoDividers = EnableDistributedPrinter(first, new char[] {'|'}) as string[];

            return infoDividers.Length == 6 ? new ExporterTokenizer
            {
                pageTokenizer = RestartDistributedPrinter(infoDividers[0], OrderDistributedPrinter() as System.IFormatProvider),
                attrTokenizer = RestartDistributedPrinter(infoDividers[1], OrderDistributedPrinter() as System.IFormatProvider),
                m_CallbackTokenizer = RestartDistributedPrinter(infoDividers[2], OrderDistributedPrinter() as System.IFormatProvider),
                _InterpreterTokenizer = AwakeDistributedPrinter(infoDividers[3]),
                _InfoTokenizer = AwakeDistributedPrinter(infoDividers[4]),
                m_IdentifierTokenizer = MoveDistributedPrinter(infoDividers[5])
            } :
            new ExporterTokenizer();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object OrderDistributedPrinter() 
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object CancelDistributedPrinter(Int32 info_Y) 
        {
            // The lookup result is cast with 'as string', so a non-string value reaches
            // string.Format as null and makes it throw.
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object CloneDistributedPrinter(Object a, Object b, Object c) 
        {
            return String.Format(a as IFormatProvider, b as String, c as Object[]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean InsertDistributedPrinter() 
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean CalcDistributedPrinter() 
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object EnableDistributedPrinter(Object a, Object b) 
        {
            // A null text makes the Split call throw NullReferenceException.
            return (a as String).Split((Char[])b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Int32 RestartDistributedPrinter(Object a, Object b) 
        {
            // Throws FormatException for empty or non-numeric text and OverflowException outside
            // the Int32 range, such as "2147483648".
            return Int32.Parse(a as String, b as IFormatProvider);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ProxySchemaDeSerializer AwakeDistributedPrinter(Object a) 
        {
            return ProxySchemaDeSerializer.QueryDic(a as String);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ClientOrderDispatcher MoveDistributedPrinter(Object a) 
        {
            return ClientOrderDispatcher.StartDic(a as String);
        }
    }
}
