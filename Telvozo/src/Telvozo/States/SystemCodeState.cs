/*
 * Stores two values fixed at construction and returns them from OrderField and SetField. Equality
 * means both values match under the default comparers, and the hash combines both in the same
 * fixed order.
 */
using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Telvozo.States
{
	internal sealed class SystemCodeState<T, TT>
	{
		/// <summary>
		/// First value, hidden from debugger displays.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T _Field;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_System;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T OrderField()
		{
			return _Field;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TT SetField()
		{
			return m_System;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public SystemCodeState(T value, TT reg)
		{
			// Called before assignment, so a throw leaves nothing partly set.
			ContextPublisherStub.VerifyFailureUtils();
			_Field = value;
			m_System = reg;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object init)
		{
			// A null argument and a mismatched type both produce null here.
			SystemCodeState<T, TT> systemCodeState = init as SystemCodeState<T, TT>;
			if (systemCodeState == null)
			{
				return false;
			}
			// The default comparer calls IEquatable<T>.Equals when T implements it, otherwise
			// object.Equals.
			if (!EqualityComparer<T>.Default.Equals(_Field, systemCodeState._Field))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(m_System, systemCodeState.m_System);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// If both component hashes are 0, the result is the seed multiplied by -1521134295
			// twice.
			return ((unchecked(2082242603 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Field)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_System));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// Index 0 picks the format text; each value is rendered with ToString, or passed as
			// null.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(0), new object[]{ _Field?.ToString(), m_System?.ToString() });
		}
		/// <summary>
		/// Pure constant; no field is involved.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool QuerySupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ConnectSupportedReponse()
		{
			return false;
		}
	}
}
