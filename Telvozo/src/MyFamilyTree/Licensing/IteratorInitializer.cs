/*
 * Pairs two values of caller-chosen types into an immutable object with value equality: the
 * constructor runs a shared check, then stores both; p and TestCode return them, and Equals,
 * GetHashCode and ToString each use both fields in the same order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Telvozo.Stubs;

namespace MyFamilyTree.Licensing
{
	internal sealed class IteratorInitializer<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T _ExpressionInitializer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT proccesorInitializer;

		public T p => _ExpressionInitializer;

		public TT TestCode() => proccesorInitializer;

		[DebuggerHidden]
		public IteratorInitializer(T res, TT result)
		{
			ContextPublisherStub.VerifyFailureUtils();

			_ExpressionInitializer = res;
			proccesorInitializer = result;
		}

		[DebuggerHidden]
		public override bool Equals(object param)
		{
			var message = param as IteratorInitializer<T, TT>;
			// A null argument, or this class with other type arguments, fails the cast and gives
			// false.
			return message != null
				&& EqualityComparer<T>.Default.Equals(_ExpressionInitializer, message._ExpressionInitializer)
				&& EqualityComparer<TT>.Default.Equals(proccesorInitializer, message.proccesorInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = 218797914;
			// The first hash gets one more multiplication than the second, so swapped values
			// usually hash differently.
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(_ExpressionInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(proccesorInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(8242), _ExpressionInitializer?.ToString(), proccesorInitializer?.ToString());
		}

		internal static bool InitSupportedSetter() => true;

		internal static bool FindSupportedSetter() => false;
	}
}
