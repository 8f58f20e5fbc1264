/*
 * Wraps two values in a sealed, immutable pair with value semantics: after the constructor's
 * shared check both values are fixed, GetCode and decade return them, and Equals and GetHashCode
 * agree, since both use each field's default comparer.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Telvozo.Stubs;

namespace Telvozo.Mocks
{
	internal sealed class TagAnnotationMock<T, TT>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_FilterInitializer;

		/// <summary>
		/// Hidden from debugger variable windows along with the first field, so the values are seen
		/// through the accessors.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TT m_ItemInitializer;

		public T GetCode() => m_FilterInitializer;

		public TT decade => m_ItemInitializer;

		[DebuggerHidden]
		public TagAnnotationMock(T param, TT result)
		{
			ContextPublisherStub.VerifyFailureUtils();

			m_FilterInitializer = param;
			m_ItemInitializer = result;
		}

		[DebuggerHidden]
		public override bool Equals(object res)
		{
			var message = res as TagAnnotationMock<T, TT>;
			return message != null
				&& EqualityComparer<T>.Default.Equals(m_FilterInitializer, message.m_FilterInitializer)
				&& EqualityComparer<TT>.Default.Equals(m_ItemInitializer, message.m_ItemInitializer);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			int hashCode = 1861854372;
			// The seed is multiplied before the first hash is added and again before the second,
			// so (a, b) and (b, a) generally hash differently.
			hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_FilterInitializer);
			hashCode = hashCode * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_ItemInitializer);
			return hashCode;
		}

		[DebuggerHidden]
		public override string ToString()
		{
			return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(7852), m_FilterInitializer?.ToString(), m_ItemInitializer?.ToString());
		}

		internal static bool EnableSupportedSetter() => true;

		internal static bool RestartSupportedSetter() => false;
	}
}
