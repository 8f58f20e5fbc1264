/*
 * Derives a byte array of a requested length from a secret by running a keyed hash repeatedly in
 * counter mode. PrepareAttr keys the hash with the bytes from PolicyPublisherStub.InterruptAttr,
 * turns the label and context strings into UTF-8 bytes, and hands everything to DefineAttr.
 * DefineAttr builds one input block (counter, label, zero byte, context, bit length), rewrites
 * only the counter on each pass, and concatenates the hash outputs until enough bytes are
 * collected. The static UTF-8 encoder in valItem is shared by every call and is set up once by the
 * static constructor.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Telvozo.Authentication;
using Telvozo.Stubs;

namespace MyFamilyTree.Filter
{
    internal static class IssuerPrototypeFilter
    {
        /// <summary>
        /// UTF8Encoding(false, true) writes no byte-order mark and throws on invalid UTF-16 such as
        /// a lone surrogate, so a bad label or context raises an exception instead of being
        /// silently replaced.
        /// </summary>
        private static readonly object valItem;

        /// <summary>
        /// first supplies the key, selection_Y is the output length in bits, rule is the label and
        /// ord2 the context; a null or whitespace-only label or context is passed on as null and
        /// takes no bytes in the block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] PrepareAttr(object first, int selection_Y, object rule, object ord2)
        {
            byte[] retval;
            // The same keyed hash instance is reused for every block in DefineAttr; ComputeHash
            // resets its state after each call but keeps the key, and the using block disposes it
            // after the result is built.
            using (var hmac = IndexerItem.m_ParserItem())
            {
                VisitFailureMethod(hmac, SortFailureMethod(first));
                if (GetFailureMethod(rule))
                {
                    retval = null;
                }
                else
                {
                    retval = (byte[])SearchFailureMethod(valItem, rule);
                }
                // When ord2 is blank, retval (the label bytes, possibly null) is still passed, so
                // the label and context are handled independently.
                if (GetFailureMethod(ord2))
                {
                    return (byte[])SetupFailureMethod(hmac, retval, null, selection_Y);
                }
                else
                {
                    byte[] ord = (byte[])SearchFailureMethod(valItem, ord2);
                    return (byte[])SetupFailureMethod(hmac, retval, ord, selection_Y);
                }
            }
        }

        /// <summary>
        /// v is the keyed hash, counter holds the label bytes, proc the context bytes, and
        /// cfg2_length the output length in bits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] DefineAttr(object v, object counter, object proc, int cfg2_length)
        {
            int delim_lengthp1 = counter == null ? 0 : ((Array)counter).Length;
            int contentsz = proc == null ? 0 : ((Array)proc).Length;
            // The 9 extra bytes are 4 for the counter, 1 for the zero separator and 4 for the
            // length: a 3-byte label and a 5-byte context give 17 bytes, with the label at 4..6,
            // the zero at 7 (left from array initialisation), the context at 8..12 and the length
            // at 13..16.
            byte[] bytes = new byte[checked(9 + delim_lengthp1 + contentsz)];

            // block layout: counter (4) | label | 0x00 | context | output length in bits (4)
            if (delim_lengthp1 != 0)
            {
                PushFailureMethod(counter, 0, bytes, 4, delim_lengthp1);
            }
            if (contentsz != 0)
            {
                PushFailureMethod(proc, 0, bytes, checked(5 + delim_lengthp1), contentsz);
            }
            // The full bit count is encoded big-endian; because the cast sits inside checked, a
            // negative cfg2_length throws an OverflowException here.
            checked { RunFailureMethod((uint)cfg2_length, bytes, 5 + delim_lengthp1 + contentsz); }

            int offset = 0;
            // Integer division drops leftover bits: 260 bits gives 32 bytes, and any length from 0
            // to 7 gives an empty array with no hash computed.
            int extralen_size = cfg2_length / 8;
            byte[] extralen_arr = new byte[extralen_size];
            uint k = 1u;
            // Each pass hashes the whole block with the next counter value starting at 1; with a
            // 32-byte hash output, 512 bits need two passes with counters 1 and 2.
            while (extralen_size > 0)
            {
                // Only the first four bytes change between passes, so the label, context and
                // length stay fixed.
                RunFailureMethod(k, bytes, 0);
                byte[] content_arr = (byte[])FillFailureMethod(v, bytes);
                // The last pass copies only what is still needed: 40 bytes with a 32-byte hash
                // take 32 bytes, then 8.
                int contents_sz = PrintFailureMethod(extralen_size, content_arr.Length);
                PushFailureMethod(content_arr, 0, extralen_arr, offset, contents_sz);
                offset = checked(offset + contents_sz);
                extralen_size = checked(extralen_size - contents_sz);
                k = checked(k + 1u);
            }
            return extralen_arr;
        }

        /// <summary>
        /// Writes param most significant byte first into four bytes starting at temp_count; cfg
        /// must have room for all four or an IndexOutOfRangeException follows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterAttr(uint param, object cfg, int temp_count)
        {
            ((byte[])cfg)[temp_count] = (byte)(param >> 24);
            ((byte[])cfg)[temp_count + 1] = (byte)(param >> 16);
            ((byte[])cfg)[temp_count + 2] = (byte)(param >> 8);
            ((byte[])cfg)[temp_count + 3] = (byte)param;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static IssuerPrototypeFilter()
        {
            // ContextPublisherStub.VerifyFailureUtils runs before valItem is assigned, so whatever
            // it does must not depend on valItem.
            SelectFailureMethod();
            valItem = new UTF8Encoding(false, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SortFailureMethod(object value) { return PolicyPublisherStub.InterruptAttr(value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VisitFailureMethod(object algorithm, object key) { ((KeyedHashAlgorithm)algorithm).Key = (byte[])key; }

        /// <summary>
        /// Used for both the label and the context, so null, empty and whitespace-only strings all
        /// count as absent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetFailureMethod(object text) { return string.IsNullOrWhiteSpace((string)text); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SearchFailureMethod(object encoding, object text) { return ((Encoding)encoding).GetBytes((string)text); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetupFailureMethod(object hmac, object label, object context, int cfg2_length) { return DefineAttr(hmac, label, context, cfg2_length); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ComputeFailureMethod(object disposable) { ((IDisposable)disposable).Dispose(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CollectFailureMethod() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FlushFailureMethod() { return default(bool); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PushFailureMethod(object source, int sourceOffset, object destination, int destinationOffset, int count) { Buffer.BlockCopy((Array)source, sourceOffset, (Array)destination, destinationOffset, count); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunFailureMethod(uint param, object buffer, int temp_count) { RegisterAttr(param, buffer, temp_count); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FillFailureMethod(object algorithm, object data) { return ((HashAlgorithm)algorithm).ComputeHash((byte[])data); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int PrintFailureMethod(int first, int second) { return Math.Min(first, second); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectFailureMethod() { ContextPublisherStub.VerifyFailureUtils(); }
    }
}
