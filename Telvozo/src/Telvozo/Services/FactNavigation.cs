/*
 * Holds one shared FactNavigation that tracks which fact screen, edit or add, is current, and
 * reports changes to that choice through OnPropertyChanged.
 */
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;
using System.Runtime.CompilerServices;

namespace Telvozo.Services
{
	class FactNavigation : ObjectBase
	{
		#region enum

		public enum FactView
		{
			FactEdit,
			FactAdd
		}

		#endregion

		#region singleton
		private static FactNavigation s_Instance;

		public static FactNavigation Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Created on first access and reused after that.
				return s_Instance ?? (s_Instance = new FactNavigation());
			}
		}
		#endregion

		#region Properties
		private FactView m_CurrentView;
		public FactView CurrentView
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CurrentView;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Assigning the current view again returns early, so listeners are notified only
				// when the value changes.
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
