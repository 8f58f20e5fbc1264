/*
 * Stores a fixed pair of values whose types the caller picks; the constructor checks first and
 * assigns after, InstantiateCode and CheckCode return the two values, and equality and hashing use
 * those values alone, so equal instances hash alike.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Telvozo.Stubs;

namespace Telvozo.States
{
	internal sealed class CodeCodeState<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_IssuerInitializer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT getterInitializer;

		public T InstantiateCode() => m_IssuerInitializer;

		public TT CheckCode() => getterInitializer;

		[DebuggerHidden]
		public CodeCodeState(T task, TT map)
		{
			// Runs first; if it throws, construction fails and the values are never stored.
			ContextPublisherStub.VerifyFailureUtils();

			m_IssuerInitializer = task;
			getterInitializer = map;
		}

		[DebuggerHidden]
		public override bool Equals(object last)
		{
			var message = last as CodeCodeState<T, TT>;
			return message != null
				&& EqualityComparer<T>.Default.Equals(m_IssuerInitializer, message.m_IssuerInitializer)
				&& EqualityComparer<TT>.Default.Equals(getterInitializer, message.getterInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = -319810648;
			// Each step multiplies by the same constant, wrapping on overflow in an unchecked
			// context, then adds one field's hash.
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_IssuerInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(getterInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(8130), m_IssuerInitializer?.ToString(), getterInitializer?.ToString());
		}

		internal static bool PopSupportedSetter() => true;

		internal static bool ExcludeSupportedSetter() => false;
	}
}
