/*
 * Hands a single Citation to handlers of a citation-links event, stored in one private field
 * behind GetCitation and SetCitation. The constructor calls InterruptSupportedRequest, which
 * forwards to ContextPublisherStub.VerifyFailureUtils, and then passes the new instance to
 * PublishSupportedRequest.
 */
using System;

namespace Telvozo.Authentication
{
	internal partial class CitationLinksUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// GetCitation returns exactly what SetCitation stored last, including null, and the
		/// field's default before any SetCitation call.
		/// </summary>
		private Telvozo.MyFamilyTree.Citation m_ProcessAnnotation;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Telvozo.MyFamilyTree.Citation GetCitation()
		{
			return m_ProcessAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetCitation(Telvozo.MyFamilyTree.Citation init)
		{
			m_ProcessAnnotation = init;
		}

		/// <summary>
		/// CallSupportedRequest always yields true and CreateSupportedRequest always false; both
		/// are static and touch no citation.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CallSupportedRequest()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CreateSupportedRequest()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CitationLinksUpdatedEventArgs()
		{
			InterruptSupportedRequest();
			PublishSupportedRequest(this);
		}

		internal static void PublishSupportedRequest(object instance)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InterruptSupportedRequest()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
