/*
 * Holds two values of independent types, fixed at construction and read back through Child and
 * Day. Equals, GetHashCode and ToString all use both values, so instances holding equal values
 * compare equal and hash alike.
 */
using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace MyFamilyTree.Configurations
{
	internal sealed class Schema<T, TT>
	{
		/// <summary>
		/// Hidden from debugger variable windows; read through Child.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T _Service;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT error;
		public T Child
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _Service;
			}
		}
		public TT Day
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return error;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public Schema(T def, TT second)
		{
			// Runs before either field is set, so if it throws, no instance exists.
			ContextPublisherStub.VerifyFailureUtils();
			_Service = def;
			error = second;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object init)
		{
			// `as` gives null both for a null argument and for any other type, including a Schema
			// with different type arguments.
			Schema<T, TT> schema = init as Schema<T, TT>;
			if (schema == null)
			{
				return false;
			}
			// The first value is compared first and a mismatch returns at once; the default
			// comparer counts two nulls as equal.
			if (!EqualityComparer<T>.Default.Equals(_Service, schema._Service))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(error, schema.error);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Seed times multiplier, plus the first hash, times the multiplier again, plus the
			// second hash. Only the constant product is marked unchecked.
			return ((unchecked(1112858732 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Service)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(error));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// The format text comes by index from CustomerCustomer.DeleteGenericInitializer; a
			// null value goes in as null rather than throwing.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(356), new object[]{ _Service?.ToString(), error?.ToString() });
		}
		/// <summary>
		/// Returns a constant and needs no instance or state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetSupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SearchSupportedReponse()
		{
			return false;
		}
	}
}
