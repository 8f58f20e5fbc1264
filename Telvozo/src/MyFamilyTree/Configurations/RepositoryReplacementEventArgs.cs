/*
 * Gives event handlers two Repository references at once: one named as the repository to replace
 * and one as the repository itself, each behind its own get and set method pair. Construction runs
 * ContextPublisherStub.VerifyFailureUtils through CalcSupportedRequest before anything else.
 */
using System;

namespace MyFamilyTree.Configurations
{
	internal partial class RepositoryReplacementEventArgs : EventArgs
	{
		/// <summary>
		/// GetRepositoryToReplace and SetRepositoryToReplace use this field; GetRepository and SetRepository use the
		/// second one. Keep the pairs matched, or a handler reads the wrong repository.
		/// </summary>
		private Telvozo.MyFamilyTree.Repository accountAnnotation;
		/// <summary>
		/// Read only by GetRepository and written only by SetRepository; it keeps its default until
		/// SetRepository runs, whatever happens to the repository-to-replace field.
		/// </summary>
		private Telvozo.MyFamilyTree.Repository _WriterAnnotation;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Telvozo.MyFamilyTree.Repository GetRepositoryToReplace()
		{
			// Returns whatever SetRepositoryToReplace stored last; nothing compares it with
			// GetRepository, so both fields may hold the same object.
			return accountAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetRepositoryToReplace(Telvozo.MyFamilyTree.Repository res)
		{
			accountAnnotation = res;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Telvozo.MyFamilyTree.Repository GetRepository()
		{
			return _WriterAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetRepository(Telvozo.MyFamilyTree.Repository spec)
		{
			_WriterAnnotation = spec;
		}

		/// <summary>
		/// Returns a fixed true, and InsertSupportedRequest below a fixed false; neither looks at
		/// either repository field.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AddSupportedRequest()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool InsertSupportedRequest()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RepositoryReplacementEventArgs()
		{
			// This static call runs before the instance is handed to OrderSupportedRequest, so if
			// VerifyFailureUtils throws, construction fails and the caller gets no event args
			// object.
			CalcSupportedRequest();
			OrderSupportedRequest(this);
		}

		internal static void OrderSupportedRequest(object instance)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CalcSupportedRequest()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
