/*
 * Holds an issuer value of type T and a getter value of type TT in an immutable pair that exposes
 * them through DefineInitializer and PublishInitializer. The constructor calls
 * ContextPublisherStub.VerifyFailureUtils before it keeps both arguments. Equals and GetHashCode
 * are built from both members, so equal pairs can stand in for each other in hashed collections,
 * and ToString shows both members.
 */
namespace Telvozo.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class IssuerPublisherStub<T, TT>
    {
        /// <summary>
        /// Fixed at construction, and not listed in debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_IssuerSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT _GetterSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T DefineInitializer()
        {
            return this.m_IssuerSystem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TT PublishInitializer()
        {
            return this._GetterSystem;
        }
        /// <summary>
        /// Fields are assigned only after the check returns; a throw leaves no instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public IssuerPublisherStub(T issuer, TT getter)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this.m_IssuerSystem = issuer;
            this._GetterSystem = getter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object last)
        {
            // False for null or any other type; two null members count as equal under the default
            // comparers.
            IssuerPublisherStub<T, TT> that = last as IssuerPublisherStub<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this.m_IssuerSystem, that.m_IssuerSystem)
                && EqualityComparer<TT>.Default.Equals(this._GetterSystem, that._GetterSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Seed × -1521134295, plus the issuer hash, × -1521134295, plus the getter hash; a
            // null member contributes 0.
            return (unchecked(655807040 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this.m_IssuerSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this._GetterSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // The current culture is used, and a null member prints as empty text.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3772), new object[2]
            {
            this.m_IssuerSystem != null ? this.m_IssuerSystem.ToString() : null,
            this._GetterSystem != null ? this._GetterSystem.ToString() : null
            });
        }
        /// <summary>
        /// Constant true that uses no state; AssetSupportedTemplate below is constant false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RevertSupportedQueue()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AssetSupportedTemplate()
        {
            return false;
        }
    }
}
