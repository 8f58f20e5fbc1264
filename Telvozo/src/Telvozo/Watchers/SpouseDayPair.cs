/*
 * Pairs a Spouse value with a Day value, both readonly and set only by the constructor. Equals,
 * GetHashCode and ToString each use both values, so instances built from equal inputs are
 * interchangeable as keys.
 */
using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Telvozo.Watchers
{
	internal sealed class SpouseDayPair<T, TT>
	{
		/// <summary>
		/// Read through Spouse; hidden from debugger windows.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_Process;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT account;
		public T Spouse
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Process;
			}
		}
		public TT Day
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return account;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public SpouseDayPair(T first, TT second)
		{
			// Runs first; the values are stored only after it returns.
			ContextPublisherStub.VerifyFailureUtils();
			m_Process = first;
			account = second;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object ident)
		{
			// The cast fails to null for a null argument or any other type, including the same
			// generic with other type arguments.
			SpouseDayPair<T, TT> serializerCodeWatcher = ident as SpouseDayPair<T, TT>;
			if (serializerCodeWatcher == null)
			{
				return false;
			}
			// Checks Spouse before Day and exits early on the first difference.
			if (!EqualityComparer<T>.Default.Equals(m_Process, serializerCodeWatcher.m_Process))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(account, serializerCodeWatcher.account);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Spouse's hash enters before Day's, so swapping equal-typed values usually changes
			// the result.
			return ((unchecked(-2069043291 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Process)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(account));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// Format text comes from index 476; Spouse and Day appear as their ToString output, or
			// null.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(476), new object[]{ m_Process?.ToString(), account?.ToString() });
		}
		/// <summary>
		/// Constant true; no instance needed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PushSupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RunSupportedReponse()
		{
			return false;
		}
	}
}
