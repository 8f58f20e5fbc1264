/*
 * Holds a readonly pair of values that the constructor sets once and that are compared by value.
 * The first value is read through property p and the second through DeletePublisher, which only
 * returns the field and alters nothing. Equals and GetHashCode use both fields, so instances that
 * are equal also have equal hashes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MyFamilyTree.Workers;
using Telvozo.Stubs;
using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Factories {
    internal sealed class VisitorSystem<T, TT> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T _first;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT _second;
      public T p {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this._first; }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public VisitorSystem(T first, TT second) {
        // Called before the fields are stored; an exception here means the constructor produces no
        // object.
        ContextPublisherStub.VerifyFailureUtils();
        this._first = first;
        this._second = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        VisitorSystem<T, TT> other = obj as VisitorSystem<T, TT>;
        // Equal only when obj is exactly this closed generic type and both fields match under
        // their default comparers, so IEquatable or overridden Equals on T and TT take effect.
        return other != null
          && EqualityComparer<T>.Default.Equals(this._first, other._first)
          && EqualityComparer<TT>.Default.Equals(this._second, other._second);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // Seed 214455349 and multiplier -1521134295 fold the two hashes in field order, so swapped
        // values usually hash differently. Overflow wraps rather than throws.
        return unchecked((214455349 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this._first)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this._second));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // Fills the format text for 6410 with both values; null values show as empty.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(6410), new object[2]{this._first?.ToString(), this._second?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public TT DeletePublisher() {
        return this._second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ManageSupportedTemplate() {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool RemoveSupportedTemplate() {
        return false;
      }
    }
}
