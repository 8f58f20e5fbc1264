/*
 * Holds two values of independent generic types as an immutable pair with value semantics. The
 * constructor runs ContextPublisherStub.VerifyFailureUtils first and then stores both arguments,
 * and the two accessors return them unchanged. Equals, GetHashCode and ToString each read both
 * fields, so pairs with equal members compare equal, hash alike and print alike.
 */
namespace MyFamilyTree.Configurations
{
    using Telvozo.Stubs;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class DecoratorSystem<T, TT>
    {
        /// <summary>
        /// Assigned only in the constructor, and hidden from the debugger's variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_ProducerSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT policySystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T InterruptInitializer()
        {
            return this.m_ProducerSystem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TT IncludeInitializer()
        {
            return this.policySystem;
        }
        /// <summary>
        /// If the check call throws, neither field is assigned and no instance is produced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public DecoratorSystem(T reference, TT caller)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this.m_ProducerSystem = reference;
            this.policySystem = caller;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object setup)
        {
            // The as-cast maps null, another type, or other type arguments to null, which gives
            // false; two null members count as equal.
            DecoratorSystem<T, TT> that = setup as DecoratorSystem<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this.m_ProducerSystem, that.m_ProducerSystem)
                && EqualityComparer<TT>.Default.Equals(this.policySystem, that.policySystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Seed times -1521134295, plus the first hash, times -1521134295, plus the second
            // hash; a null member adds 0, so swapping members changes the result.
            return (unchecked(-1543310157 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this.m_ProducerSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.policySystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // A null member is passed as null, which string.Format prints as empty text.
            return string.Format(null, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(4254), new object[2]
            {
            this.m_ProducerSystem != null ? this.m_ProducerSystem.ToString() : null,
            this.policySystem != null ? this.policySystem.ToString() : null
            });
        }
        /// <summary>
        /// Reads no state and always returns true, while the method below always returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CompareSupportedTemplate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallSupportedTemplate()
        {
            return false;
        }
    }
}
