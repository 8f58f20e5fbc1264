/*
 * Stores a fixed pair of values of types T and TT, returned by ConnectField and AddField. Two
 * instances are equal exactly when both values are equal under the default comparers, and
 * GetHashCode mixes the same two values to stay consistent with Equals.
 */
using Telvozo.Stubs;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Telvozo.Dispatcher
{
	internal sealed class ExpressionOrderDispatcher<T, TT>
	{
		/// <summary>
		/// First value, set only in the constructor; debugger views skip it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T _Param;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_Bridge;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T ConnectField()
		{
			return _Param;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TT AddField()
		{
			return m_Bridge;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public ExpressionOrderDispatcher(T info, TT attr)
		{
			// Invoked before any field is written, so a throw aborts construction outright.
			ContextPublisherStub.VerifyFailureUtils();
			_Param = info;
			m_Bridge = attr;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object i)
		{
			// Returns false for null or for any object that is not this exact closed generic type.
			ExpressionOrderDispatcher<T, TT> expressionOrderDispatcher = i as ExpressionOrderDispatcher<T, TT>;
			if (expressionOrderDispatcher == null)
			{
				return false;
			}
			// Default comparer handles nulls: null equals null, null never equals a non-null
			// value.
			if (!EqualityComparer<T>.Default.Equals(_Param, expressionOrderDispatcher._Param))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(m_Bridge, expressionOrderDispatcher.m_Bridge);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Multiply-add mix: (seed × M + hash of _Param) × M + hash of m_Bridge, with M =
			// -1521134295. Swapping the two values generally changes the result.
			return ((unchecked(-1046589881 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Param)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Bridge));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// The format is obtained from DeleteGenericInitializer(252); a null value is passed as
			// null instead of causing a NullReferenceException.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(252), new object[]{ _Param?.ToString(), m_Bridge?.ToString() });
		}
		/// <summary>
		/// Constant result, independent of instance state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SortSupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool VisitSupportedReponse()
		{
			return false;
		}
	}
}
