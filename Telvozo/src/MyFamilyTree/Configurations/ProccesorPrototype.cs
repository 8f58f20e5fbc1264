using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using System.Windows;
using System.Windows.Controls;
namespace MyFamilyTree.Configurations
{
	internal sealed partial class ProccesorPrototype : DataTemplateSelector
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate RateImporter()
		{
			return this.m_PersonTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void MapImporter(DataTemplate spec)
		{
			this.m_PersonTemplate = spec;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate CloneImporter()
		{
			return this.m_SourceTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void DisableImporter(DataTemplate value)
		{
			this.m_SourceTemplate = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate ComputeImporter()
		{
			return this.m_TaskTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void RevertImporter(DataTemplate ident)
		{
			this.m_TaskTemplate = ident;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate SetupAuthentication()
		{
			return this.m_RepositoryTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetAuthentication(DataTemplate first)
		{
			this.m_RepositoryTemplate = first;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate AwakeAuthentication()
		{
			return this.m_AuthorTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void RunAuthentication(DataTemplate task)
		{
			this.m_AuthorTemplate = task;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate PostAuthentication()
		{
			return this.m_PackagedFileTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void PopAuthentication(DataTemplate v)
		{
			this.m_PackagedFileTemplate = v;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override DataTemplate SelectTemplate(object first, DependencyObject token)
		{
			// A null item gets no template.
			if (first == null)
			{
				return null;
			}
			// Checks run in a fixed order, so an object matching more than one type gets the
			// template of the first match. Person comes before Author and Source.
			if (first is Person)
			{
				return this.RateImporter();
			}
			if (first is Author)
			{
				return this.AwakeAuthentication();
			}
			if (first is Source)
			{
				return this.CloneImporter();
			}
			if (first is Repository)
			{
				return this.SetupAuthentication();
			}
			if (first is Task)
			{
				return this.ComputeImporter();
			}
			if (first is PackagedFile)
			{
				return this.PostAuthentication();
			}
			// Types not listed here get no template, so WPF falls back to its default display.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProccesorPrototype()
		{
			// The static check runs before the per-instance setup call.
			ProccesorPrototype.CompareSupportedInterceptor();
			ProccesorPrototype.CallSupportedInterceptor(this);
		}

		internal static void CallSupportedInterceptor(object instance)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CompareSupportedInterceptor()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}

		/// <summary>
		/// Each field stays null until set, and a null template is returned as is.
		/// </summary>
		private DataTemplate m_PersonTemplate;

		private DataTemplate m_SourceTemplate;

		private DataTemplate m_TaskTemplate;

		private DataTemplate m_RepositoryTemplate;

		private DataTemplate m_AuthorTemplate;

		private DataTemplate m_PackagedFileTemplate;
	}
}
