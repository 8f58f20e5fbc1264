/*
 * Holds an immutable two-value pair whose identity for Equals and GetHashCode is its contents
 * rather than its reference. VisitPublisher returns the first value and property decade returns
 * the second, both unchanged. The constructor calls ContextPublisherStub.VerifyFailureUtils before
 * storing either value, so a failure there yields no instance.
 */
using System;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Telvozo.Mocks {
    internal sealed class MapperAnnotationMock<T, TT> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T firstValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT m_Second;
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public T VisitPublisher() {
        return this.firstValue;
      }
      /// <summary>
      /// Read-only property over the second field; there is no setter.
      /// </summary>
      public TT decade {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.m_Second; }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public MapperAnnotationMock(T first, TT second) {
        ContextPublisherStub.VerifyFailureUtils();
        this.firstValue = first;
        this.m_Second = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        MapperAnnotationMock<T, TT> other = obj as MapperAnnotationMock<T, TT>;
        // The cast fails for null or other types, giving false. Each field is then checked with
        // its type's default comparer, so null equals null.
        return other != null
          && EqualityComparer<T>.Default.Equals(this.firstValue, other.firstValue)
          && EqualityComparer<TT>.Default.Equals(this.m_Second, other.m_Second);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // Example: if both field hashes are 0, the result is -567646469 * -1521134295 *
        // -1521134295 wrapped to 32 bits. A first-field hash h1 is scaled by -1521134295 once more
        // before the second-field hash is added.
        return unchecked((-567646469 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this.firstValue)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.m_Second));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // Each value is converted with ToString, or left null and printed empty, then placed into
        // the text for 6758.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(6758), new object[2]{this.firstValue?.ToString(), this.m_Second?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ForgotSupportedTemplate() {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool CalculateSupportedTemplate() {
        return false;
      }
    }
}
