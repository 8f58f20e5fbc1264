using System;

namespace MyFamilyTree.Configurations
{
	internal partial class ClassSchemaConfig : EventArgs
	{
		/// <summary>
		/// InitService and AwakeService use this field; ReflectService and PostService use the
		/// second one. Keep the pairs matched, or a handler reads the wrong repository.
		/// </summary>
		private Telvozo.MyFamilyTree.Repository accountAnnotation;
		private Telvozo.MyFamilyTree.Repository _WriterAnnotation;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Telvozo.MyFamilyTree.Repository InitService()
		{
			return accountAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void AwakeService(Telvozo.MyFamilyTree.Repository res)
		{
			accountAnnotation = res;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Telvozo.MyFamilyTree.Repository ReflectService()
		{
			return _WriterAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void PostService(Telvozo.MyFamilyTree.Repository spec)
		{
			_WriterAnnotation = spec;
		}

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
		public ClassSchemaConfig()
		{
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
