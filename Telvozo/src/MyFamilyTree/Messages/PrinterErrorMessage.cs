/*
 * Holds an immutable pair whose two values, of caller-chosen types, are set once by the
 * constructor after a shared check; SearchCode and decade read them, and equality, hashing and
 * text output all compare or print both values in constructor order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Telvozo.Stubs;

namespace MyFamilyTree.Messages
{
	internal sealed class PrinterErrorMessage<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_ProxyInitializer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_AdapterInitializer;

		public T SearchCode() => m_ProxyInitializer;

		public TT decade => m_AdapterInitializer;

		[DebuggerHidden]
		public PrinterErrorMessage(T item, TT counter)
		{
			ContextPublisherStub.VerifyFailureUtils();

			m_ProxyInitializer = item;
			m_AdapterInitializer = counter;
		}

		[DebuggerHidden]
		public override bool Equals(object spec)
		{
			var message = spec as PrinterErrorMessage<T, TT>;
			// Both fields must match under their type's default comparer; the second is compared
			// only when the first matches.
			return message != null
				&& EqualityComparer<T>.Default.Equals(m_ProxyInitializer, message.m_ProxyInitializer)
				&& EqualityComparer<TT>.Default.Equals(m_AdapterInitializer, message.m_AdapterInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = -1526144762;
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_ProxyInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_AdapterInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// Formats with a null provider, so the current culture applies; the format text comes
			// from DeleteGenericInitializer.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(7742), m_ProxyInitializer?.ToString(), m_AdapterInitializer?.ToString());
		}

		internal static bool CancelSupportedSetter() => true;

		internal static bool CloneSupportedSetter() => false;
	}
}
