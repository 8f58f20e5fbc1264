/*
 * Keeps a pair of values, one of type T and one of type TT, that cannot change after construction
 * and that CustomizeInitializer and FlushInitializer return. Construction calls
 * ContextPublisherStub.VerifyFailureUtils before the fields are set. Equals and GetHashCode treat
 * two instances with matching members as the same value, which lets them act as dictionary keys,
 * and ToString formats both members.
 */
namespace Telvozo.Services
{
    using Telvozo.Stubs;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    internal sealed class CandidateStubService<T, TT>
    {
        /// <summary>
        /// Readonly, set only by the constructor, and not shown in debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T _IteratorSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT _ExpressionSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public T CustomizeInitializer()
        {
            return this._IteratorSystem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TT FlushInitializer()
        {
            return this._ExpressionSystem;
        }
        /// <summary>
        /// Assignment happens only after the verification call returns normally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public CandidateStubService(T param, TT selection)
        {
            ContextPublisherStub.VerifyFailureUtils();
            this._IteratorSystem = param;
            this._ExpressionSystem = selection;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object ident)
        {
            // Returns false for null or for any object that is not this exact closed type; member
            // comparison uses EqualityComparer default instances.
            CandidateStubService<T, TT> that = ident as CandidateStubService<T, TT>;
            return that != null
                && EqualityComparer<T>.Default.Equals(this._IteratorSystem, that._IteratorSystem)
                && EqualityComparer<TT>.Default.Equals(this._ExpressionSystem, that._ExpressionSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // The seed is multiplied by -1521134295, the first hash is added, the sum is
            // multiplied by -1521134295 again, and the second hash is added; a null member
            // contributes 0.
            return (unchecked(480764375 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(this._IteratorSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(this._ExpressionSystem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Both members are turned to text first, and a null one is passed as null, which
            // prints as empty text.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(4008), new object[2]
            {
            this._IteratorSystem != null ? this._IteratorSystem.ToString() : null,
            this._ExpressionSystem != null ? this._ExpressionSystem.ToString() : null
            });
        }
        /// <summary>
        /// Ignores all state and always returns true; the next method always returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineSupportedTemplate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteSupportedTemplate()
        {
            return false;
        }
    }
}
