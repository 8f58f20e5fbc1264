using System;
using System.Collections.Generic;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace Telvozo.Maps {
  /// <summary>
  /// Representation of an observer.
  /// </summary>
  /// <typeparam name="T">
  /// Type parameter.
  /// </typeparam>
  /// <typeparam name="TT">
  /// Type parameter.
  /// </typeparam>
#pragma warning disable CS0693
#pragma warning disable CS1591
  internal sealed class ParamStubMap<T, TT> {
    /// <summary>
    ///  representation of an observer.
    /// </summary>
    private readonly T observer;

    /// <summary>
    ///  representation of a definition.
    /// </summary>
    private readonly TT m_Definition;

    /// <summary>
    /// Gets the c.
    /// </summary>
    public T c
    =>
      observer;

    /// <summary>
    /// Gets the s.
    /// </summary>
    public TT s
    =>
      m_Definition;

    /// <summary>
    /// Initializes a new instance of the ParamStubMap class.
    /// </summary>
    /// <param name="param">
    /// The param.
    /// </param>
    /// <param name="result">
    /// The result.
    /// </param>
    public ParamStubMap(T param, TT result) {
      // Called before any field is set, so a throw here ends construction with nothing stored.
      ContextPublisherStub.VerifyFailureUtils();

      // Stored without checks; null is a valid value for either field and prints as empty in
      // ToString.
      this.observer = param;
      this.m_Definition = result;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="first">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object first) {
      // Only this exact sealed closed generic type survives the cast; null, other types and
      // swapped type arguments give null.
      ParamStubMap<T, TT> other = first as ParamStubMap<T, TT>;

      // Treats both null and a non-matching type as unequal without throwing.
      if (other == null) {
        return false;
      }

      // Two nulls are equal under the default comparers, which use IEquatable when it exists. The
      // second comparison runs only if the first succeeds. The hash code mixes these same two
      // fields with the same comparers, keeping it consistent with equality.
      return EqualityComparer<T>.Default.Equals(this.observer, other.observer)
        && EqualityComparer<TT>.Default.Equals(this.m_Definition, other.m_Definition);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(-1519343910 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(observer)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(m_Definition);

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(958), observer?.ToString(), m_Definition?.ToString());
    /// <summary>
    /// Determines whether the rate-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the rate-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool RateSupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the instantiate-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the instantiate-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool InstantiateSupportedReponse()
    =>
      false;
  }
#pragma warning restore CS0693
#pragma warning restore CS1591
}
