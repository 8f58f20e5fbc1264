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
  internal sealed class Getter<T, TT> {
    /// <summary>
    /// The factory.
    /// </summary>
    private readonly T m_Factory;

    /// <summary>
    /// The dispatcher.
    /// </summary>
    private readonly TT m_Dispatcher;

    /// <summary>
    /// Gets the f.
    /// </summary>
    public T f
    =>
      m_Factory;

    /// <summary>
    /// Returns the check field.
    /// </summary>
    /// <returns>
    /// A reference to a TT instance.
    /// </returns>
    public TT CheckField()
    =>
      this.m_Dispatcher;

    /// <summary>
    /// Initializes a new instance of the Getter class.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="attr">
    /// The attr.
    /// </param>
    public Getter(T item, TT attr) {
      // Called before the fields are assigned, so an exception here leaves no instance with
      // partial state.
      ContextPublisherStub.VerifyFailureUtils();

      // No null checks; either value may be null, and ToString then formats it as an empty
      // argument.
      this.m_Factory = item;
      this.m_Dispatcher = attr;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="task">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object task) {
      // With the class sealed, the cast matches only this exact closed generic type; anything
      // else, or null, gives null.
      Getter<T, TT> other = task as Getter<T, TT>;

      // Both a null argument and a different type end here as false.
      if (other == null) {
        return false;
      }

      // The default comparers treat null against null as equal and use IEquatable where available.
      // Comparison stops at the first mismatch. GetHashCode hashes the same fields with the same
      // comparers, so equal instances hash the same.
      return EqualityComparer<T>.Default.Equals(this.m_Factory, other.m_Factory)
        && EqualityComparer<TT>.Default.Equals(this.m_Dispatcher, other.m_Dispatcher);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(-306611830 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Factory)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(m_Dispatcher);

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(804), m_Factory?.ToString(), m_Dispatcher?.ToString());
    /// <summary>
    /// Determines whether the manage-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the manage-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool ManageSupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the remove-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the remove-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool RemoveSupportedReponse()
    =>
      false;
  }
}
