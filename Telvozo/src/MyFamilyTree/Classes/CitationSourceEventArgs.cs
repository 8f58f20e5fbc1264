/*
 * Carries one Source from the code that raises an event to its handlers, through an EventArgs
 * subclass with a get and set method pair over one private field. The constructor calls
 * ContextPublisherStub.VerifyFailureUtils, via DeleteSupportedRequest, before it returns, so each
 * new instance depends on that call completing.
 */
using System;

namespace MyFamilyTree.Classes
{
	internal partial class CitationSourceEventArgs : EventArgs
	{
		/// <summary>
		/// GetSource returns the field's default until SetSource runs, and each later SetSource
		/// replaces the earlier value.
		/// </summary>
		private Telvozo.MyFamilyTree.Source prototypeAnnotation;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Telvozo.MyFamilyTree.Source GetSource()
		{
			return prototypeAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetSource(Telvozo.MyFamilyTree.Source instance)
		{
			prototypeAnnotation = instance;
		}

		/// <summary>
		/// Both flag methods return constants and read no instance state, so the result is the same
		/// for every instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ChangeSupportedRequest()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool DefineSupportedRequest()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CitationSourceEventArgs()
		{
			DeleteSupportedRequest();
			PatchSupportedRequest(this);
		}

		internal static void PatchSupportedRequest(object instance)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DeleteSupportedRequest()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
