/*
 * Wraps an immutable pair whose two values are set once in the constructor and returned by
 * AwakeField and ReflectField. Equality and hashing combine both values in the same order, so
 * equal instances always yield equal hash codes.
 */
using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace MyFamilyTree.Messages
{
	internal sealed class ValueErrorMessage<T, TT>
	{
		/// <summary>
		/// Hidden from debugger views; the only reader is AwakeField.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_Initializer;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_Annotation;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T AwakeField()
		{
			return m_Initializer;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TT ReflectField()
		{
			return m_Annotation;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public ValueErrorMessage(T value, TT b)
		{
			// Called ahead of the assignments; an exception here leaves no half-built object
			// behind.
			ContextPublisherStub.VerifyFailureUtils();
			m_Initializer = value;
			m_Annotation = b;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object item)
		{
			// Non-matching types and null both fall through to the null check and return false.
			ValueErrorMessage<T, TT> valueErrorMessage = item as ValueErrorMessage<T, TT>;
			if (valueErrorMessage == null)
			{
				return false;
			}
			// Short-circuits on the first value; only when it matches is the second compared.
			if (!EqualityComparer<T>.Default.Equals(m_Initializer, valueErrorMessage.m_Initializer))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(m_Annotation, valueErrorMessage.m_Annotation);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// With both component hashes 0, the result is just the seed multiplied by -1521134295
			// twice. Arithmetic outside the unchecked part follows the project's overflow setting.
			return ((unchecked(657984066 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Initializer)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Annotation));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// Both values are passed as strings, and a null value stays null. The format string
			// itself is fetched by index 90.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(90), new object[]{ m_Initializer?.ToString(), m_Annotation?.ToString() });
		}
		/// <summary>
		/// Always true; it reads nothing from the class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TestSupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DisableSupportedReponse()
		{
			return false;
		}
	}
}
