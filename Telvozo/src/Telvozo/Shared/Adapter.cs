/*
 * Holds a readonly pair of values: the first is returned by PrepareField and the second by the
 * date property. Instances with equal values are equal and share a hash code, because both methods
 * read both fields in the same order.
 */
using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Telvozo.Shared
{
	internal sealed class Adapter<T, TT>
	{
		/// <summary>
		/// Debugger-hidden first value, returned by PrepareField.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T _Prototype;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT invocation;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T PrepareField()
		{
			return _Prototype;
		}
		public TT date
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return invocation;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public Adapter(T info, TT map)
		{
			// Precedes the assignments, so a failure here means neither value is stored.
			ContextPublisherStub.VerifyFailureUtils();
			_Prototype = info;
			invocation = map;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object obj)
		{
			// Null or a non-Adapter argument makes the cast null, giving false.
			Adapter<T, TT> adapter = obj as Adapter<T, TT>;
			if (adapter == null)
			{
				return false;
			}
			// Compared before the second value; unequal first values return false immediately.
			if (!EqualityComparer<T>.Default.Equals(_Prototype, adapter._Prototype))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(invocation, adapter.invocation);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Stays consistent with Equals: each value's default-comparer hash feeds the
			// multiply-add chain, first value before second.
			return ((unchecked(-1844099256 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Prototype)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(invocation));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// Format index 416 selects the text; each value is converted with ToString, or left
			// null.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(416), new object[]{ _Prototype?.ToString(), invocation?.ToString() });
		}
		/// <summary>
		/// Constant true, callable without an instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SetupSupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ComputeSupportedReponse()
		{
			return false;
		}
	}
}
