/*
 * Keeps an immutable pair of a T and a TT, exposed through SearchField and ManageField. Equality,
 * hash code and string form are all computed from both stored values.
 */
using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Telvozo.Listeners
{
	internal sealed class Writer<T, TT>
	{
		/// <summary>
		/// Never shown in debugger windows; SearchField returns it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_Struct;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_Tokenizer;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T SearchField()
		{
			return m_Struct;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TT ManageField()
		{
			return m_Tokenizer;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public Writer(T init, TT map)
		{
			// Executed first; the fields are assigned only if this call returns normally.
			ContextPublisherStub.VerifyFailureUtils();
			m_Struct = init;
			m_Tokenizer = map;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override bool Equals(object item)
		{
			// A failed cast, whether from null or from a foreign type, becomes null and yields
			// false.
			Writer<T, TT> writer = item as Writer<T, TT>;
			if (writer == null)
			{
				return false;
			}
			// Mismatch on the first value ends the comparison without touching the second.
			if (!EqualityComparer<T>.Default.Equals(m_Struct, writer.m_Struct))
			{
				return false;
			}
			return EqualityComparer<TT>.Default.Equals(m_Tokenizer, writer.m_Tokenizer);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Equal pairs give equal results because the same seed and order are used every time.
			// Only the seed product is explicitly unchecked.
			return ((unchecked(730446487 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Struct)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Tokenizer));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		public override string ToString()
		{
			// Text layout comes from DeleteGenericInitializer(538); null values reach
			// string.Format as null.
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(538), new object[]{ m_Struct?.ToString(), m_Tokenizer?.ToString() });
		}
		/// <summary>
		/// Fixed true, no instance required.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FillSupportedReponse()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PrintSupportedReponse()
		{
			return false;
		}
	}
}
