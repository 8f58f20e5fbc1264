/*
 * Holds two values as an immutable pair with value equality, built after calling
 * ContextPublisherStub.VerifyFailureUtils like the other pair types; DefineCode and PublishCode
 * return the values, and ToString, Equals and GetHashCode use both fields in order.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Telvozo.Stubs
{
	internal sealed class AlgoPublisherStub<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T _ThreadInitializer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_ConnectionInitializer;

		public T DefineCode() => _ThreadInitializer;

		public TT PublishCode() => m_ConnectionInitializer;

		[DebuggerHidden]
		public AlgoPublisherStub(T ident, TT ivk)
		{
			ContextPublisherStub.VerifyFailureUtils();

			_ThreadInitializer = ident;
			m_ConnectionInitializer = ivk;
		}

		[DebuggerHidden]
		public override bool Equals(object item)
		{
			var message = item as AlgoPublisherStub<T, TT>;
			// The cast returns null for a null argument or another type, so such arguments compare
			// unequal instead of throwing.
			return message != null
				&& EqualityComparer<T>.Default.Equals(_ThreadInitializer, message._ThreadInitializer)
				&& EqualityComparer<TT>.Default.Equals(m_ConnectionInitializer, message.m_ConnectionInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = -1082682038;
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(_ThreadInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_ConnectionInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// The format text comes from DeleteGenericInitializer; each value is passed as null
			// when its field is null.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(7676), _ThreadInitializer?.ToString(), m_ConnectionInitializer?.ToString());
		}

		internal static bool CalcSupportedSetter() => true;

		internal static bool OrderSupportedSetter() => false;
	}
}
