/*
 * Stores a first and a second value in readonly fields and treats instances with equal contents as
 * equal. ConcatPublisher returns the first value and WritePublisher the second; despite their
 * names, both only read a field. All three overrides derive their result from the two fields,
 * which keeps Equals and GetHashCode consistent.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MyFamilyTree.Workers;
using Telvozo.Stubs;
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.Shared {
    internal sealed class ProcSystem<T, TT> {
      /// <summary>
      /// Not shown in debugger views; ConcatPublisher returns it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T m_First;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT m_Second;
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public T ConcatPublisher() {
        return this.m_First;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public TT WritePublisher() {
        return this.m_Second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public ProcSystem(T first, TT second) {
        // Called first, so any exception prevents both fields from being stored.
        ContextPublisherStub.VerifyFailureUtils();
        this.m_First = first;
        this.m_Second = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        ProcSystem<T, TT> other = obj as ProcSystem<T, TT>;
        // Rejects null and other types. Otherwise the result is true only if both fields match,
        // with the second compared only after the first agrees.
        return other != null
          && EqualityComparer<T>.Default.Equals(this.m_First, other.m_First)
          && EqualityComparer<TT>.Default.Equals(this.m_Second, other.m_Second);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // Folds both hashes as (1545655807*M + h1)*M + h2 with M = -1521134295. Unchecked makes
        // overflow wrap, and a null field adds 0.
        return unchecked((1545655807 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this.m_First)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.m_Second));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // Passes both values to the text for 6926; nulls appear as empty strings.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(6926), new object[2]{this.m_First?.ToString(), this.m_Second?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool RegisterSupportedTemplate() {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool RevertSupportedTemplate() {
        return false;
      }
    }
}
