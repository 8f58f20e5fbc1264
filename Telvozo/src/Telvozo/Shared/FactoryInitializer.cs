/*
 * Combines two values into an immutable pair that compares by content: the constructor calls a
 * shared check and then stores both, p and CallCode give them back, and ToString passes both to a
 * format text obtained from DeleteGenericInitializer.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Telvozo.Stubs;

namespace Telvozo.Shared
{
	internal sealed class FactoryInitializer<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_AlgoInitializer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT _DispatcherInitializer;

		public T p => m_AlgoInitializer;

		public TT CallCode() => _DispatcherInitializer;

		[DebuggerHidden]
		public FactoryInitializer(T i, TT cfg)
		{
			ContextPublisherStub.VerifyFailureUtils();

			m_AlgoInitializer = i;
			_DispatcherInitializer = cfg;
		}

		[DebuggerHidden]
		public override bool Equals(object ident)
		{
			var message = ident as FactoryInitializer<T, TT>;
			// Two distinct instances holding equal values compare equal.
			return message != null
				&& EqualityComparer<T>.Default.Equals(m_AlgoInitializer, message.m_AlgoInitializer)
				&& EqualityComparer<TT>.Default.Equals(_DispatcherInitializer, message._DispatcherInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = -1702621844;
			// A null value contributes 0 through the default comparer, so null fields still hash
			// without throwing.
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_AlgoInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(_DispatcherInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(8192), m_AlgoInitializer?.ToString(), _DispatcherInitializer?.ToString());
		}

		/// <summary>
		/// Both static members return constants and read no state.
		/// </summary>
		internal static bool CustomizeSupportedSetter() => true;

		internal static bool ViewSupportedSetter() => false;
	}
}
