using System;
using System.Collections.Generic;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Messages {
  /// <summary>
  ///  Representation of a pair of values.
  /// </summary>
  ///  <typeparam name="T">Type parameter.</typeparam>
  ///  <typeparam name="TT">Type parameter.</typeparam>
#pragma warning disable CS0693
#pragma warning disable CA1720
#pragma warning disable CS1591
#pragma warning disable CA1819
  internal sealed class PersonItemPair<T, TT> {
    /// <summary>
    /// The broadcaster.
    /// </summary>
    private readonly T m_Broadcaster;

    /// <summary>
    /// The connection.
    /// </summary>
    private readonly TT connection;

    /// <summary>
    /// Gets the p.
    /// </summary>
    public T p
    =>
      m_Broadcaster;

    /// <summary>
    /// Gets the n.
    /// </summary>
    public TT n
    =>
      connection;

    /// <summary>
    /// Initializes a new instance of the PersonItemPair class.
    /// </summary>
    /// <param name="info">
    /// The info.
    /// </param>
    /// <param name="cust">
    /// The cust.
    /// </param>
    public PersonItemPair(T info, TT cust) {
      // Runs before either field is assigned, so if this call throws, the constructor leaves no
      // partly built pair behind.
      ContextPublisherStub.VerifyFailureUtils();

      // Both values are stored as given, with no null check; a null value is allowed and prints as
      // empty in ToString.
      this.m_Broadcaster = info;
      this.connection = cust;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="v">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object v) {
      // The class is sealed, so "as" matches only this exact closed type; a pair with other type
      // arguments or a null argument gives null here.
      PersonItemPair<T, TT> other = v as PersonItemPair<T, TT>;

      // Covers both a null argument and an object of any other type.
      if (other == null) {
        return false;
      }

      // The default comparers treat two nulls as equal and use IEquatable when a type has it. The
      // second value is compared only if the first matches. GetHashCode combines the same two
      // values through the same comparers, so equal pairs hash alike.
      return EqualityComparer<T>.Default.Equals(this.m_Broadcaster, other.m_Broadcaster)
        && EqualityComparer<TT>.Default.Equals(this.connection, other.connection);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(2000086046 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Broadcaster)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(connection);

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(606), m_Broadcaster?.ToString(), connection?.ToString());
    /// <summary>
    /// Determines whether the select-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the select-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool SelectSupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the logout-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the logout-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool LogoutSupportedReponse()
    =>
      false;
  }
}
