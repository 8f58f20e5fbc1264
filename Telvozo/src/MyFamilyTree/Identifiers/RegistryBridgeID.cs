/*
 * Holds an immutable pair of values of types T and TT with value equality. Two instances are equal
 * when both stored values compare equal under the default comparers, and the hash mixes both
 * values. The constructor runs a shared check before storing anything, and ToString fills a format
 * string, fetched by number, with the two values.
 */
using System;
using System.Collections.Generic;

namespace MyFamilyTree.Identifiers
{
    internal sealed class RegistryBridgeID<T, TT>
    {
        /// <summary>
        /// Readonly, so Equals and GetHashCode keep giving the same answer for the life of the
        /// instance, as long as the stored objects don't change themselves.
        /// </summary>
        private readonly T _ImporterSystem;
        private readonly TT _AuthenticationSystem;

        public T PrintInitializer() => _ImporterSystem;

        public TT MoveInitializer() => _AuthenticationSystem;

        /// <summary>
        /// Fixed true for every T and TT, and tied to no instance; RegisterSupportedQueue below is
        /// its fixed false counterpart.
        /// </summary>
        internal static bool CountSupportedQueue() => true;

        internal static bool RegisterSupportedQueue() => false;

        public RegistryBridgeID(T task, TT ord)
        {
            // Runs before either field is assigned, so if it throws, no instance is created.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            _ImporterSystem = task;
            _AuthenticationSystem = ord;
        }

        public override bool Equals(object spec)
        {
            // The type pattern rejects null and any other closed type, so a RegistryBridgeID<int,
            // string> never equals a RegistryBridgeID<string, string>. Two nulls in the same slot
            // count as equal.
            return spec is RegistryBridgeID<T, TT> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(_ImporterSystem, other._ImporterSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(_AuthenticationSystem, other._AuthenticationSystem);
        }

        public override int GetHashCode()
        {
            // Computed as (seed × multiplier + hash of first) × multiplier + hash of second; the
            // default comparer gives 0 for a null value.
            return (unchecked(1396791570 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(_ImporterSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(_AuthenticationSystem);
        }

        public override string ToString()
        {
            // A null field becomes a null argument, which string.Format writes as empty text; the
            // null provider selects the current culture.
            return string.Format(null, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3660), new object[2]
            {
                _ImporterSystem?.ToString(),
                _AuthenticationSystem?.ToString()
            });
        }
    }
}
