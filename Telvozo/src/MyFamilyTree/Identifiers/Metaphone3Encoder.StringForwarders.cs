/*
 * Wraps single string and StringBuilder operations behind static methods that take and return
 * object. The wrapping methods cast their arguments back to string or StringBuilder on entry, so
 * an argument of the wrong runtime type throws InvalidCastException there. The other methods pass
 * their arguments straight on to other members. Every method is marked NoInlining, so each stays a
 * real call. No state is shared between them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace MyFamilyTree.Identifiers
{
    internal partial class Metaphone3Encoder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestDistributedRepository()
        {
            // Takes no input and returns a constant false.
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedRepository(object text) {
            // The conversion follows the current culture's casing rules. A null text passes the
            // cast but then throws NullReferenceException.
            return ((string)text).ToUpper(); }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SortDistributedRepository(object text) {
            return ((string)text).Length; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char VisitDistributedRepository(object text, int index) {
            // The index must lie in 0..Length-1, or IndexOutOfRangeException is thrown.
            return ((string)text)[index]; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedRepository(object text, int start) {
            // A start equal to Length yields an empty string; a start past Length throws
            // ArgumentOutOfRangeException.
            return ((string)text).Substring(start); }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedRepository(object first, object second) {
            return VisitProccesor(first, second); }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedRepository(object builder, object text) {
            // Returns the same builder, so calls can be chained. A null text appends nothing.
            return ((StringBuilder)builder).Append((string)text); }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedRepository(int value) {
            return Workers.CustomerCustomer.DeleteGenericInitializer(value); }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PushDistributedRepository(char first) {
            return ComputeProccesor(first); }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunDistributedRepository(object first, object second) {
            // Concat treats null as empty, so null and "ab" give "ab".
            return string.Concat((string)first, (string)second);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FillDistributedRepository(object text, object other) {
            // The comparison is ordinal and case-sensitive. A null text throws, while a null other
            // gives false.
            return ((string)text).Equals((string)other);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintDistributedRepository(object text, int start, int length) {
            // start+length must not exceed Length, so "abcd", 1, 2 gives "bc".
            return ((string)text).Substring(start, length);
        }
        
        /// <summary>
        /// Setting a smaller length truncates the builder; setting a larger one pads it with '\0'
        /// characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectDistributedRepository(object builder, int length) {
            ((StringBuilder)builder).Length = length; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int LogoutDistributedRepository(object builder) {
            return ((StringBuilder)builder).Length;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetDistributedRepository(object first, object second) {
            return InitRecord(first, second);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char StartDistributedRepository(object builder, int index) {
            return ((StringBuilder)builder)[index];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResolveDistributedRepository(object text, object value,
                                                         StringComparison comparison) {
            // Returns -1 when value is absent and 0 when value is empty.
            return ((string)text).IndexOf((string)value, comparison);
        }
    }
}
