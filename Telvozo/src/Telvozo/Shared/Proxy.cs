/*
 * Carries an immutable pair whose first value is read by PopField and whose second is read through
 * date. Equals and GetHashCode agree because both rely on the default comparers for the two stored
 * values.
 */
using Telvozo.Stubs;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Telvozo.Shared
{
	internal sealed class Proxy<T, TT>
	{
		/// <summary>
		/// Not browsable in the debugger; PopField returns it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_Stub;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T PopField()
		{
			return order;
		}
		public TT date
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Stub;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public Proxy(T param, TT second)
		{
			// Any exception here stops construction before the fields are set.
			ContextPublisherStub.VerifyFailureUtils();
			order = param;
			m_Stub = second;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object info)
		{
			// Other types and null are rejected by the same null test.
			Proxy<T, TT> proxy = info as Proxy<T, TT>;
			if (proxy == null)
			{
				return false;
			}
			// Order matters only for speed: the first value is checked, then the second.
			if (!EqualityComparer<T>.Default.Equals(order, proxy.order))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(m_Stub, proxy.m_Stub);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Result = (seed × M + h(order)) × M + h(m_Stub), where M = -1521134295; wrapping on
			// overflow depends on the project's checked setting.
			return ((unchecked(-1762477820 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(order)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Stub));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// The format is looked up by index 190; a null value is forwarded unconverted.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(190), new object[]{ order?.ToString(), m_Stub?.ToString() });
		}
		/// <summary>
		/// Returns true without reading any state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CollectSupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FlushSupportedReponse()
		{
			return false;
		}
	}
}
