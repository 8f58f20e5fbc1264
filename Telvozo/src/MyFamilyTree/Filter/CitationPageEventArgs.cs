/*
 * Wraps one Citation for event handlers as a read-write property over a private field, with
 * NoInlining on both accessors so the JIT keeps each as a separate call. Constructing it calls
 * ContextPublisherStub.VerifyFailureUtils through AssetSupportedRequest.
 */
using System;

namespace MyFamilyTree.Filter
{
	internal partial class CitationPageEventArgs : EventArgs
	{
		private Telvozo.MyFamilyTree.Citation _ErrorAnnotation;

		/// <summary>
		/// Holds its default until assigned; setting it again overwrites the previous citation and
		/// notifies no one.
		/// </summary>
		public Telvozo.MyFamilyTree.Citation Citation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _ErrorAnnotation;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_ErrorAnnotation = value;
			}
		}

		/// <summary>
		/// Constant results: true here and false from RevertSupportedVisitor, whatever Citation
		/// holds.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool RegisterSupportedVisitor()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool RevertSupportedVisitor()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CitationPageEventArgs()
		{
			AssetSupportedRequest();
			PrepareSupportedRequest(this);
		}

		internal static void PrepareSupportedRequest(object instance)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AssetSupportedRequest()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
