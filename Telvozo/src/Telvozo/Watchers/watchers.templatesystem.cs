/*
 * Stores an observer value of type T and a second value of type TT that the constructor sets after
 * calling ContextPublisherStub.VerifyFailureUtils and that cannot change afterwards.
 * CollectInitializer returns the observer and the Data property returns the second value. Equals,
 * GetHashCode and ToString all use both values, so instances with matching members are treated as
 * one value.
 */
namespace Telvozo.Watchers
{
    using Telvozo.Stubs;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class TemplateSystem<T, TT>
    {
        /// <summary>
        /// Readonly fields, set only by the constructor, and hidden from debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_ObserverSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT definitionSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T CollectInitializer()
        {
            return this.m_ObserverSystem;
        }
        /// <summary>
        /// Property access to the second member, matching what CollectInitializer does for the
        /// first.
        /// </summary>
        public TT Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.definitionSystem;
            }
        }
        /// <summary>
        /// The check runs before storage; if it throws, construction stops with nothing assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public TemplateSystem(T observer, TT second)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this.m_ObserverSystem = observer;
            this.definitionSystem = second;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object spec)
        {
            // A failed cast, from null or a foreign type, returns false; members are compared with
            // their default comparers, so null equals null.
            TemplateSystem<T, TT> that = spec as TemplateSystem<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this.m_ObserverSystem, that.m_ObserverSystem)
                && EqualityComparer<TT>.Default.Equals(this.definitionSystem, that.definitionSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Starts from seed × -1521134295, adds the observer hash, multiplies by -1521134295,
            // and adds the second hash; null members add 0, so member order affects the hash.
            return (unchecked(692024997 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this.m_ObserverSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.definitionSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Null members are passed as null and print as empty text under the current culture.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(4172), new object[2]
            {
            this.m_ObserverSystem != null ? this.m_ObserverSystem.ToString() : null,
            this.definitionSystem != null ? this.definitionSystem.ToString() : null
            });
        }
        /// <summary>
        /// Returns true every time and reads no state; PostSupportedTemplate returns false every
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConcatSupportedTemplate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PostSupportedTemplate()
        {
            return false;
        }
    }
}
