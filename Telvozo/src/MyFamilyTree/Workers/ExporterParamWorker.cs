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
#pragma warning disable CS1591, CS0693
  internal sealed class ExporterParamWorker<T, TT> {
    /// <summary>
    /// The proccesor.
    /// </summary>
    private readonly T m_Proccesor;

    /// <summary>
    /// The record.
    /// </summary>
    private readonly TT record;

    /// <summary>
    /// Returns the push field.
    /// </summary>
    /// <returns>
    /// A reference to a T instance.
    /// </returns>
    public T PushField()
    =>
      m_Proccesor;

    /// <summary>
    /// Returns the test field.
    /// </summary>
    /// <returns>
    /// A reference to a TT instance.
    /// </returns>
    public TT TestField()
    =>
      this.record;

    /// <summary>
    /// Initializes a new instance of the ExporterParamWorker class.
    /// </summary>
    /// <param name="spec">
    /// The spec.
    /// </param>
    /// <param name="counter">
    /// The counter.
    /// </param>
    public ExporterParamWorker(T spec, TT counter) {
      // Runs ahead of the assignments, so an exception from it prevents any partly initialised
      // instance.
      ContextPublisherStub.VerifyFailureUtils();

      // Both arguments are kept as passed, nulls included; ToString formats a null value as empty.
      this.m_Proccesor = spec;
      this.record = counter;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified
    /// object.
    /// </summary>
    /// <param name="asset">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// A value indicating whether this instance is equal to a specified object.
    /// </returns>
    public override bool Equals(Object asset) {
      // The sealed class lets "as" succeed only for this exact closed type; other type arguments
      // or a null argument give null.
      ExporterParamWorker<T, TT> other = asset as ExporterParamWorker<T, TT>;

      // A null argument or an object of another type is simply unequal and never throws.
      if (other == null) {
        return false;
      }

      // The default comparers count two nulls as equal and call IEquatable when the type has it.
      // If the first values differ, the second are not compared. GetHashCode uses the same two
      // fields and comparers, so equal pairs produce equal hashes.
      return EqualityComparer<T>.Default.Equals(this.m_Proccesor, other.m_Proccesor)
        && EqualityComparer<TT>.Default.Equals(this.record, other.record);
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    =>
      ((unchecked(-1216403195 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Proccesor)) * -1521134295) + EqualityComparer<TT>.Default.GetHashCode(record);
    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The formatted values of this instance.
    /// </returns>
    public override string ToString()
    =>
      string.Format(null, CustomerCustomer.DeleteGenericInitializer(906), m_Proccesor?.ToString(), record?.ToString());
    /// <summary>
    /// Determines whether the write-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the write-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool WriteSupportedReponse()
    =>
      true;

    /// <summary>
    /// Determines whether the check-supported-reponse .
    /// </summary>
    /// <returns>
    /// true if the check-supported-reponse; otherwise, false.
    /// </returns>
    internal static bool CheckSupportedReponse()
    =>
      false;
  }
#pragma warning restore CS1591, CS0693
}
