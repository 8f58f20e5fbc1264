/*
 * Represents an immutable two-member value with generic member types. The first member comes back
 * through ListInitializer and the second through the id property. Construction calls
 * ContextPublisherStub.VerifyFailureUtils before storing either argument. Equality, hashing and
 * formatting all use both members, so two instances built from equal arguments behave as the same
 * value.
 */
namespace Telvozo.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class GetterPublisherStub<T, TT>
    {
        /// <summary>
        /// Readonly fields, written only in the constructor, and hidden from debugger variable
        /// windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_ClientSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT m_CreatorSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T ListInitializer()
        {
            return this.m_ClientSystem;
        }
        /// <summary>
        /// Exposes the second member as a property, while the first is reached through
        /// ListInitializer.
        /// </summary>
        public TT id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_CreatorSystem;
            }
        }
        /// <summary>
        /// The verification call runs first; if it throws, nothing is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public GetterPublisherStub(T key, TT pred)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this.m_ClientSystem = key;
            this.m_CreatorSystem = pred;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object def)
        {
            // Null or any type other than this exact closed generic fails the cast and returns
            // false; otherwise both members must match under the default comparers.
            GetterPublisherStub<T, TT> that = def as GetterPublisherStub<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this.m_ClientSystem, that.m_ClientSystem)
                && EqualityComparer<TT>.Default.Equals(this.m_CreatorSystem, that.m_CreatorSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // ((seed × -1521134295) + first hash) × -1521134295 + second hash; null members hash
            // to 0, and swapping the members generally alters the result.
            return (unchecked(815355885 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this.m_ClientSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this.m_CreatorSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // A null member is handed to string.Format as null and comes out as empty text.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(4408), new object[2]
            {
            this.m_ClientSystem != null ? this.m_ClientSystem.ToString() : null,
            this.m_CreatorSystem != null ? this.m_CreatorSystem.ToString() : null
            });
        }
        /// <summary>
        /// Always true, reads nothing; AddSupportedTemplate is always false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PublishSupportedTemplate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AddSupportedTemplate()
        {
            return false;
        }
    }
}
