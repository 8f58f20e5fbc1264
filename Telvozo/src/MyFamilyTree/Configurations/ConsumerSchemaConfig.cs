/*
 * Stores two values of independent types, fixed at construction, and compares pairs by value.
 * ViewPublisher and SelectPublisher return the fields as stored. Equals, GetHashCode and ToString
 * read the same two fields, so pairs with equal contents compare equal and hash alike.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MyFamilyTree.Workers;
using Telvozo.Stubs;
using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Configurations {
    internal sealed class ConsumerSchemaConfig<T, TT> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly T _first;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private readonly TT _second;
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public T ViewPublisher() {
        return this._first;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public TT SelectPublisher() {
        return this._second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public ConsumerSchemaConfig(T first, TT second) {
        // Runs before either field is assigned, so if it throws, no instance is produced.
        ContextPublisherStub.VerifyFailureUtils();
        this._first = first;
        this._second = second;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override bool Equals(Object obj) {
        ConsumerSchemaConfig<T, TT> other = obj as ConsumerSchemaConfig<T, TT>;
        // Null, or any other type (including this class with other type arguments), fails the
        // as-cast and yields false. The second field is compared only when the first matches.
        return other != null
          && EqualityComparer<T>.Default.Equals(this._first, other._first)
          && EqualityComparer<TT>.Default.Equals(this._second, other._second);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override int GetHashCode() {
        // Computes (seed*M + h1)*M + h2 with M = -1521134295, where h1 and h2 are the two field
        // hashes. Unchecked lets the products wrap in 32 bits instead of throwing. A null field
        // hashes to 0.
        return unchecked((782784417 * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this._first)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this._second));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [DebuggerHidden]
      public override string ToString() {
        // A null field becomes a null argument, which string.Format prints as empty text.
        return string.Format(null, CustomerCustomer.DeleteGenericInitializer(6586), new object[2]{this._first?.ToString(), this._second?.ToString()});
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool WriteSupportedTemplate() {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool CheckSupportedTemplate() {
        return false;
      }
    }
}
