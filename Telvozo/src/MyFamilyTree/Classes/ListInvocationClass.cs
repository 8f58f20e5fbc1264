using System;
using System.Collections.Generic;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Classes {
  /// <summary>
  /// Representation of a pair of values.
  /// </summary>
  /// <typeparam name="T">
  /// Type parameter.
  /// </typeparam>
  /// <typeparam name="TT">
  /// Type parameter.
  /// </typeparam>
#pragma warning disable CS0693
#pragma warning disable CA1066, CA1033, CS1591
  internal sealed class ListInvocationClass<T, TT> {
    /// <summary>
    /// The strategy.
    /// </summary>
    private readonly T _Strategy;

    /// <summary>
    /// The importer.
    /// </summary>
    private readonly TT importer;

    /// <summary>
    /// Gets the p.
    /// </summary>
    public T p
    =>
      _Strategy;

    /// <summary>
    /// Returns the cancel field.
    /// </summary>
    /// <returns>
    /// A reference to a TT instance.
    /// </returns>
    public TT CancelField()
    =>
      importer;

    /// <summary>
    /// Initializes a new instance of the ListInvocationClass class.
    /// </summary>
    /// <param name="key">
    /// The key.
    /// </param>
    /// <param name="cust">
    /// The cust.
    /// </param>
    public ListInvocationClass(T key, TT cust) {
      // Placed first so that a throw from this call happens before either field is set and no
      // instance results.
      ContextPublisherStub.VerifyFailureUtils();

      // Stored without validation; a null key or value is legal, and ToString renders it as an
      // empty argument.
      this._Strategy = key;
      this.importer = cust;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="obj">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object obj) {
      // The sealed type means "as" succeeds only for this exact closed generic type; a swapped or
      // different pair of type arguments gives null.
      ListInvocationClass<T, TT> other = obj as ListInvocationClass<T, TT>;

      // Handles a null argument as well as any object of another type, returning false instead of
      // throwing.
      if (other == null) {
        return false;
      }

      // The default comparers call IEquatable when it is present and treat two nulls as equal. The
      // second comparison is skipped once the first fails. GetHashCode mixes these two fields with
      // the same comparers, so equal instances always share a hash.
      return EqualityComparer<T>.Default.Equals(this._Strategy, other._Strategy)
        && EqualityComparer<TT>.Default.Equals(this.importer, other.importer);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(1340155002 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Strategy)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(importer);

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(702), _Strategy?.ToString(), importer?.ToString());
    /// <summary>
    /// Determines whether the resolve-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the resolve-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool ResolveSupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the new-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the new-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool NewSupportedReponse()
    =>
      false;
  }
#pragma warning restore CS0693
#pragma warning restore CA1066, CA1033, CS1591
}
