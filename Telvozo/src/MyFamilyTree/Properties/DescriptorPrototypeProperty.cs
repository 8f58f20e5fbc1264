/*
 * Wraps two values, one of type T and one of TT, set only in the constructor and never reassigned.
 * Property p exposes the first value and LoginPublisher returns the second without side effects.
 * Equality, hashing and text output all derive from those two fields, so instances with matching
 * contents are interchangeable as dictionary keys or set entries.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MyFamilyTree.Workers;
using Telvozo.Stubs;
using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Properties {
    internal sealed class DescriptorPrototypeProperty<T, TT> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T m_First;
      /// <summary>
      /// Hidden from debugger variable views; LoginPublisher is its reader.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT secondValue;
      public T p {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.m_First; }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public TT LoginPublisher() {
        return this.secondValue;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public DescriptorPrototypeProperty(T first, TT second) {
        // Invoked ahead of field assignment; throwing here leaves no partially built object
        // visible to callers.
        ContextPublisherStub.VerifyFailureUtils();
        this.m_First = first;
        this.secondValue = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        DescriptorPrototypeProperty<T, TT> other = obj as DescriptorPrototypeProperty<T, TT>;
        // The as-cast rejects null and every other type, returning false. Otherwise the first
        // fields decide, and the second fields are compared only if the first fields agree.
        return other != null
          && EqualityComparer<T>.Default.Equals(this.m_First, other.m_First)
          && EqualityComparer<TT>.Default.Equals(this.secondValue, other.secondValue);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // Hash = (1946870016*M + h1)*M + h2 with M = -1521134295, wrapping in 32 bits. Field order
        // matters, and a null field contributes 0.
        return unchecked((1946870016 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this.m_First)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.secondValue));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // Null fields are passed as null and appear as empty within the text for 6698.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(6698), new object[2]{this.m_First?.ToString(), this.secondValue?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool RateSupportedTemplate() {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool InstantiateSupportedTemplate() {
        return false;
      }
    }
}
