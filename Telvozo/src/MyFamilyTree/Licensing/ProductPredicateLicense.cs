/*
 * Combines a first and a second value of separate generic types into an immutable object with
 * structural equality. ComparePublisher returns the first value and CreatePublisher the second;
 * neither computes anything. The constructor calls ContextPublisherStub.VerifyFailureUtils and
 * then stores both arguments. The fields are readonly, so the stored values or references never
 * change afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MyFamilyTree.Workers;
using Telvozo.Stubs;
using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Licensing {
    internal sealed class ProductPredicateLicense<T, TT> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T m_First;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT _second;
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public T ComparePublisher() {
        return this.m_First;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public TT CreatePublisher() {
        return this._second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public ProductPredicateLicense(T first, TT second) {
        ContextPublisherStub.VerifyFailureUtils();
        this.m_First = first;
        this._second = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        ProductPredicateLicense<T, TT> other = obj as ProductPredicateLicense<T, TT>;
        // Each side uses the default comparer for its type, so two null fields count as equal, and
        // a null beside a non-null does not.
        return other != null
          && EqualityComparer<T>.Default.Equals(this.m_First, other.m_First)
          && EqualityComparer<TT>.Default.Equals(this._second, other._second);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // Example: with both field hashes 0, the result is 1714928315 * -1521134295 * -1521134295
        // wrapped to 32 bits. A nonzero first hash is multiplied by -1521134295 once more before
        // the second is added.
        return unchecked((1714928315 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this.m_First)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this._second));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // Both values go to the text for 6472; a null value is rendered as empty.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(6472), new object[2]{this.m_First?.ToString(), this._second?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool VerifySupportedTemplate() {
        // Fixed true, independent of type arguments and fields.
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool LoginSupportedTemplate() {
        return false;
      }
    }
}
