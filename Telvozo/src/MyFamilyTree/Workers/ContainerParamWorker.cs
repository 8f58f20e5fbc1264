using System;
using System.Collections.Generic;
using Telvozo.Stubs;

namespace MyFamilyTree.Workers {
  /// <summary>
  /// Representation of a worker.
  /// </summary>
  /// <typeparam name="T">
  /// Type parameter.
  /// </typeparam>
  /// <typeparam name="TT">
  /// Type parameter.
  /// </typeparam>
#pragma warning disable CS0693
#pragma warning disable CS1591, CA1051
  internal sealed class ContainerParamWorker<T, TT> {
    /// <summary>
    /// The authentication.
    /// </summary>
    private readonly T authentication;

    /// <summary>
    /// The issuer.
    /// </summary>
    private readonly TT _Issuer;

    /// <summary>
    /// Gets the p.
    /// </summary>
    public T p
    =>
      authentication;

    /// <summary>
    /// Returns the read field.
    /// </summary>
    /// <returns>
    /// A reference to a TT instance.
    /// </returns>
    public TT ReadField()
    =>
      this._Issuer;

    /// <summary>
    /// Initializes a new instance of the ContainerParamWorker class.
    /// </summary>
    /// <param name="def">
    /// The def.
    /// </param>
    /// <param name="visitor">
    /// The visitor.
    /// </param>
    public ContainerParamWorker(T def, TT visitor) {
      // Runs before assignment, so if it throws, construction stops with neither field set.
      ContextPublisherStub.VerifyFailureUtils();

      // Both values are accepted as they are, including null; ToString prints a null value as
      // empty instead of failing.
      authentication = def;
      this._Issuer = visitor;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="spec">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object spec) {
      // Only this exact sealed closed type passes the cast; null or a pair with other type
      // arguments becomes null.
      ContainerParamWorker<T, TT> other = spec as ContainerParamWorker<T, TT>;

      // Null and mismatched types are reported as unequal here rather than reaching the field
      // comparison.
      if (other == null) {
        return false;
      }

      // Two null values compare equal under the default comparers, which prefer IEquatable when a
      // type implements it. The second field is checked only if the first is equal. The hash code
      // is built from these same fields and comparers, keeping it in step with equality.
      return EqualityComparer<T>.Default.Equals(this.authentication, other.authentication)
        && EqualityComparer<TT>.Default.Equals(this._Issuer, other._Issuer);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(-792358576 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(authentication)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(_Issuer);

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(750), authentication?.ToString(), _Issuer?.ToString());
    /// <summary>
    /// Determines whether the read-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the read-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool ReadSupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the map-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the map-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool MapSupportedReponse()
    =>
      false;
  }
#pragma warning restore CS0693
#pragma warning restore CS1591, CA1051
}
