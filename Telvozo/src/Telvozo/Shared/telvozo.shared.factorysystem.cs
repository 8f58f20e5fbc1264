/*
 * Bundles one value of type T and one of type TT into an immutable pair, after the constructor has
 * first invoked ContextPublisherStub.VerifyFailureUtils. SearchInitializer returns the first
 * member and ManageInitializer the second. Equality holds when both members are equal by default
 * comparison, hashing folds in both members in order, and the string form fills a fetched format
 * string with their texts.
 */
namespace Telvozo.Shared
{
    using Telvozo.Stubs;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class FactorySystem<T, TT>
    {
        /// <summary>
        /// Set once in the constructor, and hidden from the debugger's variable views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T algoSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT dispatcherSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T SearchInitializer()
        {
            return this.algoSystem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TT ManageInitializer()
        {
            return this.dispatcherSystem;
        }
        /// <summary>
        /// A throw from the check aborts construction before either field is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public FactorySystem(T last, TT counter)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this.algoSystem = last;
            this.dispatcherSystem = counter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object key)
        {
            // The cast gives null for null or foreign types, so those return false; null members
            // on both sides count as equal.
            FactorySystem<T, TT> that = key as FactorySystem<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this.algoSystem, that.algoSystem)
                && EqualityComparer<TT>.Default.Equals(this.dispatcherSystem, that.dispatcherSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Combines first the seed and then each member hash, multiplying by -1521134295
            // between steps; a null member adds 0 and the order of members matters.
            return (unchecked(-229832071 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this.algoSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.dispatcherSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Null members are formatted as empty text under the current culture.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3894), new object[2]
            {
            this.algoSystem != null ? this.algoSystem.ToString() : null,
            this.dispatcherSystem != null ? this.dispatcherSystem.ToString() : null
            });
        }
        /// <summary>
        /// Returns true unconditionally, without reading any field; ChangeSupportedTemplate returns
        /// false the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareSupportedTemplate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeSupportedTemplate()
        {
            return false;
        }
    }
}
