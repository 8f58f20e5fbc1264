/*
 * Keeps two values, of types T and TT, fixed at construction and compared as a unit. Property p
 * returns the first and MapPublisher returns the second, both unchanged. Equals and GetHashCode
 * read the same two fields. Two instances built from equal arguments therefore compare equal and
 * produce the same hash.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MyFamilyTree.Workers;
using Telvozo.Stubs;
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.Dispatcher {
    internal sealed class RecordOrderDispatcher<T, TT> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T firstValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT _second;
      public T p {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.firstValue; }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public TT MapPublisher() {
        return this._second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public RecordOrderDispatcher(T first, TT second) {
        // Precedes both assignments, so an exception here stops construction before any field is
        // set.
        ContextPublisherStub.VerifyFailureUtils();
        this.firstValue = first;
        this._second = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        RecordOrderDispatcher<T, TT> other = obj as RecordOrderDispatcher<T, TT>;
        // False for null or a different type. Otherwise both fields must be equal under
        // EqualityComparer<T>.Default and EqualityComparer<TT>.Default, and the check
        // short-circuits on the first mismatch.
        return other != null
          && EqualityComparer<T>.Default.Equals(this.firstValue, other.firstValue)
          && EqualityComparer<TT>.Default.Equals(this._second, other._second);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // The negative seed -1585225890 is multiplied by -1521134295, the first hash is added, the
        // product is multiplied again and the second hash is added, all wrapping in 32 bits.
        return unchecked((-1585225890 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this.firstValue)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this._second));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // Formats the text for 7034 with both values; null becomes empty text.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(7034), new object[2]{this.firstValue?.ToString(), this._second?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool AssetSupportedSetter() {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool PrepareSupportedSetter() {
        return false;
      }
    }
}
