/*
 * Stores two generically typed values as a readonly pair. The first value is read back through
 * RemoveInitializer and the second through the data property. Before storing, the constructor
 * calls ContextPublisherStub.VerifyFailureUtils. Two instances are equal when both members match
 * under the default comparers, and the hash and text output use the same two members.
 */
namespace MyFamilyTree.Messages
{
    using Telvozo.Stubs;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class SetterErrorMessage<T, TT>
    {
        /// <summary>
        /// Both fields are fixed at construction and hidden from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_ProccesorSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT _RecordSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T RemoveInitializer()
        {
            return this.m_ProccesorSystem;
        }
        /// <summary>
        /// A property getter rather than a method, yet it returns the second stored member just as
        /// the accessor above returns the first.
        /// </summary>
        public TT data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._RecordSystem;
            }
        }
        /// <summary>
        /// The check runs first; if it throws, the arguments are never stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public SetterErrorMessage(T config, TT connection)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this.m_ProccesorSystem = config;
            this._RecordSystem = connection;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object value)
        {
            // Null or a value of any other type fails the cast and returns false, while two null
            // members compare equal.
            SetterErrorMessage<T, TT> that = value as SetterErrorMessage<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this.m_ProccesorSystem, that.m_ProccesorSystem)
                && EqualityComparer<TT>.Default.Equals(this._RecordSystem, that._RecordSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Order-sensitive mix: seed × -1521134295, add the first hash, multiply by
            // -1521134295, add the second hash; null members hash to 0.
            return (unchecked(1425899060 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this.m_ProccesorSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this._RecordSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // A null member reaches string.Format as null and is printed as empty text; the null
            // provider means the current culture.
            return string.Format(null, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(4110), new object[2]
            {
            this.m_ProccesorSystem != null ? this.m_ProccesorSystem.ToString() : null,
            this._RecordSystem != null ? this._RecordSystem.ToString() : null
            });
        }
        /// <summary>
        /// Constant true with no state read; StopSupportedTemplate is its constant-false partner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PatchSupportedTemplate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StopSupportedTemplate()
        {
            return false;
        }
    }
}
