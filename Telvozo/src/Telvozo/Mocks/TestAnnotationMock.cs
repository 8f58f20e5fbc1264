/*
 * Keeps two values of independent types as a read-only pair with value equality; CancelCode
 * returns the first and CollectCode the second, and the constructor must pass a shared check
 * before storing them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Telvozo.Stubs;

namespace Telvozo.Mocks
{
	internal sealed class TestAnnotationMock<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_ImporterInitializer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT _AuthenticationInitializer;

		public T CancelCode() => m_ImporterInitializer;

		public TT CollectCode() => _AuthenticationInitializer;

		[DebuggerHidden]
		public TestAnnotationMock(T reference, TT vis)
		{
			ContextPublisherStub.VerifyFailureUtils();

			// Fields are readonly, so these assignments are the only place the pair's values are
			// set.
			m_ImporterInitializer = reference;
			_AuthenticationInitializer = vis;
		}

		[DebuggerHidden]
		public override bool Equals(object res)
		{
			var message = res as TestAnnotationMock<T, TT>;
			// Two pairs are equal when both positions match; a null argument yields false rather
			// than throwing.
			return message != null
				&& EqualityComparer<T>.Default.Equals(m_ImporterInitializer, message.m_ImporterInitializer)
				&& EqualityComparer<TT>.Default.Equals(_AuthenticationInitializer, message._AuthenticationInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = 587157514;
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_ImporterInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(_AuthenticationInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// Each field's ToString is called only when the field is non-null; otherwise null is
			// passed to the format.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(8022), m_ImporterInitializer?.ToString(), _AuthenticationInitializer?.ToString());
		}

		internal static bool ListSupportedSetter() => true;

		internal static bool DestroySupportedSetter() => false;
	}
}
