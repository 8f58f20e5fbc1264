/*
 * Passes one Source to handlers of an edit request through GetSource and SetSource over a single
 * private field. The constructor runs ContextPublisherStub.VerifyFailureUtils via
 * PostSupportedRequest, then hands the instance to CompareSupportedRequest.
 */
using System;

namespace Telvozo.Services
{
	internal partial class EditSourceRequestedEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the field's default until SetSource is called; each later call overwrites it.
		/// </summary>
		private Telvozo.MyFamilyTree.Source invocationAnnotation;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Telvozo.MyFamilyTree.Source GetSource()
		{
			return invocationAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetSource(Telvozo.MyFamilyTree.Source value)
		{
			invocationAnnotation = value;
		}

		/// <summary>
		/// Returns true on every call, while ConcatSupportedRequest always returns false; neither
		/// depends on the stored Source.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool StopSupportedRequest()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ConcatSupportedRequest()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EditSourceRequestedEventArgs()
		{
			// If this call throws, the constructor never reaches CompareSupportedRequest and the
			// caller gets no instance.
			PostSupportedRequest();
			CompareSupportedRequest(this);
		}

		internal static void CompareSupportedRequest(object instance)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PostSupportedRequest()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
