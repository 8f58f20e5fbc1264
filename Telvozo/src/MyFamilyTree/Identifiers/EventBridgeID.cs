/*
 * Pairs a first value of type T with a second of type TT, both fixed once the constructor has
 * stored them after calling ContextPublisherStub.VerifyFailureUtils. CallInitializer and
 * InsertInitializer return the stored pair members. Equality, hashing and the string form all
 * depend on both members, and on nothing else.
 */
namespace MyFamilyTree.Identifiers
{
    using Telvozo.Stubs;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class EventBridgeID<T, TT>
    {
        /// <summary>
        /// Readonly and hidden from debugger variable windows; set once per instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_RegistrySystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT m_EventSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T CallInitializer()
        {
            return this.m_RegistrySystem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TT InsertInitializer()
        {
            return this.m_EventSystem;
        }
        /// <summary>
        /// The verification call comes before any assignment, so a throw there leaves no partly
        /// built object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public EventBridgeID(T last, TT cfg)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this.m_RegistrySystem = last;
            this.m_EventSystem = cfg;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object def)
        {
            // Any argument that is not exactly this closed generic type, null included, yields
            // false; otherwise both members are compared with their default comparers.
            EventBridgeID<T, TT> that = def as EventBridgeID<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this.m_RegistrySystem, that.m_RegistrySystem)
                && EqualityComparer<TT>.Default.Equals(this.m_EventSystem, that.m_EventSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Built as ((seed × -1521134295) + hash1) × -1521134295 + hash2, with a different seed
            // than the sibling pair types; equal pairs hash alike because the same default
            // comparers are used.
            return (unchecked(1876283108 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this.m_RegistrySystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.m_EventSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Uses the current culture; a null member becomes empty text in the output.
            return string.Format(null, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(4306), new object[2]
            {
            this.m_RegistrySystem != null ? this.m_RegistrySystem.ToString() : null,
            this.m_EventSystem != null ? this.m_EventSystem.ToString() : null
            });
        }
        /// <summary>
        /// Always returns true and touches no state; its partner below always returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CreateSupportedTemplate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InterruptSupportedTemplate()
        {
            return false;
        }
    }
}
