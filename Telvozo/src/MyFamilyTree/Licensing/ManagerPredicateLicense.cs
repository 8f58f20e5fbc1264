/*
 * Stores two values as a read-only pair whose equality and hash depend only on those values, so
 * equal pairs can act as dictionary keys; FlushCode and date expose the first and second value.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Telvozo.Stubs;

namespace MyFamilyTree.Licensing
{
	internal sealed class ManagerPredicateLicense<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T _ParameterInitializer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT strategyInitializer;

		public T FlushCode() => _ParameterInitializer;

		public TT date => strategyInitializer;

		[DebuggerHidden]
		public ManagerPredicateLicense(T def, TT cont)
		{
			// Runs before the fields are set; if it throws, no instance is created.
			ContextPublisherStub.VerifyFailureUtils();

			_ParameterInitializer = def;
			strategyInitializer = cont;
		}

		[DebuggerHidden]
		public override bool Equals(object reference)
		{
			var message = reference as ManagerPredicateLicense<T, TT>;
			return message != null
				&& EqualityComparer<T>.Default.Equals(_ParameterInitializer, message._ParameterInitializer)
				&& EqualityComparer<TT>.Default.Equals(strategyInitializer, message.strategyInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = 21367199;
			// Starts from a per-class seed and folds in each field's default-comparer hash; a null
			// field contributes 0, and overflow wraps in an unchecked context.
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(_ParameterInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(strategyInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// Null fields reach the format as null, which string.Format renders as empty text.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(7916), _ParameterInitializer?.ToString(), strategyInitializer?.ToString());
		}

		internal static bool AwakeSupportedSetter() => true;

		internal static bool MoveSupportedSetter() => false;
	}
}
