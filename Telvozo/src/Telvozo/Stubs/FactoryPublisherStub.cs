/*
 * Holds a pair of values of types T and TT, assigned once in the constructor, and gives them value
 * equality. Property p returns the first value and property decade the second; neither has a
 * setter. Equals, GetHashCode and ToString use the same two fields, so equal pairs hash alike and
 * can serve as dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MyFamilyTree.Workers;
using System.Runtime.CompilerServices;

namespace Telvozo.Stubs {
    internal sealed class FactoryPublisherStub<T, TT> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T firstValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT secondValue;
      public T p {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.firstValue; }
      }
      public TT decade {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.secondValue; }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public FactoryPublisherStub(T first, TT second) {
        // Runs before assignment; if it throws, construction aborts with no instance.
        ContextPublisherStub.VerifyFailureUtils();
        this.firstValue = first;
        this.secondValue = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        FactoryPublisherStub<T, TT> other = obj as FactoryPublisherStub<T, TT>;
        // Null or a different type fails the as-cast and returns false. Both fields must then be
        // equal under their default comparers, so null matches only null.
        return other != null
          && EqualityComparer<T>.Default.Equals(this.firstValue, other.firstValue)
          && EqualityComparer<TT>.Default.Equals(this.secondValue, other.secondValue);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // Seed 596439130 times -1521134295, plus the first hash, times -1521134295 again, plus the
        // second hash, all wrapping in 32 bits. A null field hashes to 0.
        return unchecked((596439130 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this.firstValue)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.secondValue));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // Fills the text for 6868 with both values, printing null as empty.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(6868), new object[2]{this.firstValue?.ToString(), this.secondValue?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool InvokeSupportedTemplate() {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool CountSupportedTemplate() {
        return false;
      }
    }
}
