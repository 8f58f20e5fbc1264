using System;
using System.Collections.Generic;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Filter {
  /// <summary>
  ///  representation of a prototype filter.
  /// </summary>
  /// <typeparam name="T">
  /// Type parameter.
  /// </typeparam>
  /// <typeparam name="TT">
  /// Type parameter.
  /// </typeparam>
  internal sealed class BroadcasterPrototypeFilter<T, TT> {
    /// <summary>
    ///  The filter.
    /// </summary>
    private readonly T m_Filter;

    /// <summary>
    ///  The parameter.
    /// </summary>
    private readonly TT parameter;

    /// <summary>
    /// Gets the p.
    /// </summary>
    public T p
    =>
      m_Filter;

    /// <summary>
    /// Gets the f.
    /// </summary>
    public TT f
    =>
      parameter;

    /// <summary>
    /// Initializes a new instance of the BroadcasterPrototypeFilter class.
    /// </summary>
    /// <param name="v">
    /// The v.
    /// </param>
    /// <param name="visitor">
    /// The visitor.
    /// </param>
    public BroadcasterPrototypeFilter(T v, TT visitor) {
      // Called ahead of the field assignments, so an exception here stops construction before any
      // value is kept.
      ContextPublisherStub.VerifyFailureUtils();

      // Values are kept exactly as passed; nulls are accepted, and ToString then formats them as
      // empty through the null-conditional call.
      this.m_Filter = v;
      this.parameter = visitor;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="reference">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object reference) {
      // Because the class is sealed, only this exact closed generic type casts successfully; null
      // or any other type yields null.
      BroadcasterPrototypeFilter<T, TT> other =
        reference as BroadcasterPrototypeFilter<T, TT>;

      // A null argument and a foreign type both end here as not equal, never as an exception.
      if (other == null) {
        return false;
      }

      // Null on both sides counts as equal under the default comparers. If the first values
      // differ, the second pair is not compared. The hash code uses these same comparers on the
      // same fields, so it stays consistent with this test.
      return EqualityComparer<T>.Default.Equals(this.m_Filter, other.m_Filter)
        && EqualityComparer<TT>.Default.Equals(this.parameter, other.parameter);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(504133126 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Filter)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(parameter);

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(654), m_Filter?.ToString(), parameter?.ToString());
    /// <summary>
    /// Determines whether the set-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the set-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool SetSupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the start-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the start-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool StartSupportedReponse()
    =>
      false;
  }
#pragma warning restore CS0693
#pragma warning restore CA1720
#pragma warning restore CS1591
#pragma warning restore CA1819
}
