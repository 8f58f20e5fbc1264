/*
 * Wraps two values of types T and TT in an immutable object that exposes them through the
 * properties p and age. Equality and hashing are structural over both values, using the default
 * comparers. Every construction first calls a shared check, and ToString uses a format string
 * looked up by number, with one argument per stored value.
 */
using System;
using System.Collections.Generic;

namespace MyFamilyTree.Properties
{
    internal sealed class TokenizerSystem<T, TT>
    {
        /// <summary>
        /// Readonly, so the pair cannot change once built, and its hash stays the same.
        /// </summary>
        private readonly T collectionSystem;
        private readonly TT _BroadcasterSystem;

        public T p => collectionSystem;

        public TT age => _BroadcasterSystem;

        /// <summary>
        /// Constant true regardless of type arguments; WriteSupportedQueue returns constant false.
        /// </summary>
        internal static bool LoginSupportedQueue() => true;

        internal static bool WriteSupportedQueue() => false;

        public TokenizerSystem(T asset, TT caller)
        {
            // Precedes the assignments, so a throw here leaves no object behind.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            collectionSystem = asset;
            _BroadcasterSystem = caller;
        }

        public override bool Equals(object obj)
        {
            // Requires exactly TokenizerSystem<T, TT> with the same type arguments; a null obj
            // fails the pattern. Null values are equal only to null.
            return obj is TokenizerSystem<T, TT> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(collectionSystem, other.collectionSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(_BroadcasterSystem, other._BroadcasterSystem);
        }

        public override int GetHashCode()
        {
            // Same shape as the other pairs: seed × multiplier plus the first hash, times the
            // multiplier, plus the second hash. A null value hashes to 0.
            return (unchecked(1337187349 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(collectionSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(_BroadcasterSystem);
        }

        public override string ToString()
        {
            // The two values fill the format string's placeholders; a null value prints as empty
            // text.
            return string.Format(null, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3396), new object[2]
            {
                collectionSystem?.ToString(),
                _BroadcasterSystem?.ToString()
            });
        }
    }
}
