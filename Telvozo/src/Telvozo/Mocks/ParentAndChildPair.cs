using System;
using System.Collections.Generic;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace Telvozo.Mocks {
  /// <summary>
  ///  representation of an argument.
  /// </summary>
  /// <typeparam name="T">
  /// Type parameter.
  /// </typeparam>
  /// <typeparam name="TT">
  /// Type parameter.
  /// </typeparam>
#pragma warning disable CS0693
#pragma warning disable CA1001, CA1051
  internal sealed class ParentAndChildPair<T, TT> {
    /// <summary>
    /// The iterator.
    /// </summary>
    private readonly T m_Iterator;

    /// <summary>
    /// The expression.
    /// </summary>
    private readonly TT m_Expression;

    /// <summary>
    /// Gets the p.
    /// </summary>
    public T p
    =>
      m_Iterator;

    /// <summary>
    /// Gets the c.
    /// </summary>
    public TT c
    =>
      m_Expression;

    /// <summary>
    /// Initializes a new instance of the ParentAndChildPair class.
    /// </summary>
    /// <param name="instance">
    /// The instance.
    /// </param>
    /// <param name="ord">
    /// The ord.
    /// </param>
    public ParentAndChildPair(T instance, TT ord) {
      // Executed first, so if it throws, neither field is ever assigned and no object is returned.
      ContextPublisherStub.VerifyFailureUtils();

      // Values are stored unchanged and may be null; ToString turns a null value into an empty
      // argument.
      this.m_Iterator = instance;
      this.m_Expression = ord;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="res">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object res) {
      // Since the type is sealed, only this exact closed generic type casts; null or another type,
      // including swapped type arguments, yields null.
      ParentAndChildPair<T, TT> other = res as ParentAndChildPair<T, TT>;

      // Rejects null and foreign types with false instead of an exception.
      if (other == null) {
        return false;
      }

      // Under the default comparers two nulls are equal, and IEquatable is used when present. The
      // second field is compared only after the first matches. The hash code combines these same
      // fields through the same comparers, so it agrees with this method.
      return EqualityComparer<T>.Default.Equals(this.m_Iterator, other.m_Iterator)
        && EqualityComparer<TT>.Default.Equals(this.m_Expression, other.m_Expression);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(308629175 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Iterator)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(m_Expression);
    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(858), m_Iterator?.ToString(), m_Expression?.ToString());
    /// <summary>
    /// Determines whether the verify-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the verify-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool VerifySupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the login-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the login-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool LoginSupportedReponse()
    =>
      false;
  }
#pragma warning restore CS0693
#pragma warning restore CA1001, CA1051
}
