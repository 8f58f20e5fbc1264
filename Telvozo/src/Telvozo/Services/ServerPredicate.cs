using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;
using System.Runtime.CompilerServices;

namespace Telvozo.Services
{
	class ServerPredicate : ObjectBase
	{
		#region enum

		public enum CallbackInvocationClass
		{
			FactEdit,
			FactAdd
		}

		#endregion

		#region singleton
		private static ServerPredicate s_Instance;

		/// <summary>
		/// Created on first read and not locked, so first use is assumed to come from a single
		/// thread.
		/// </summary>
		public static ServerPredicate Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return s_Instance ?? (s_Instance = new ServerPredicate());
			}
		}
		#endregion

		#region Properties
		private CallbackInvocationClass m_CurrentView;
		public CallbackInvocationClass CurrentView
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CurrentView;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Setting the same view again raises no change notice, so listeners hear only real
				// switches between adding and editing a fact.
				if (value == m_CurrentView)
				{
					return;
				}
				m_CurrentView = value;
				OnPropertyChanged((string)CustomerCustomer.DeleteGenericInitializer(29590));
			}
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloneSupportedCustomer()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
