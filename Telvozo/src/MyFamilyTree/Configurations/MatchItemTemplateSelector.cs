/*
 * Picks a WPF DataTemplate for a bound item by the item's runtime type, choosing among six
 * templates held in private fields. Each template is stored and read through a Get/Set method
 * pair, and these pairs must be filled before WPF calls SelectTemplate. SelectTemplate tests the
 * item against Person, Author, Source, Repository, Task and PackagedFile in that order and returns
 * the template of the first match. A template that was never set stays null.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using System.Windows;
using System.Windows.Controls;
namespace MyFamilyTree.Configurations
{
	internal sealed partial class MatchItemTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Getter half of a SpecialName Get/Set pair; it returns whatever SetPersonDataTemplate
		/// last stored, or null if nothing was stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate GetPersonDataTemplate()
		{
			return this.m_PersonTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetPersonDataTemplate(DataTemplate spec)
		{
			this.m_PersonTemplate = spec;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate GetSourceDataTemplate()
		{
			return this.m_SourceTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetSourceDataTemplate(DataTemplate value)
		{
			this.m_SourceTemplate = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate GetTaskDataTemplate()
		{
			return this.m_TaskTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetTaskDataTemplate(DataTemplate ident)
		{
			this.m_TaskTemplate = ident;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate GetRepositoryDataTemplate()
		{
			return this.m_RepositoryTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetRepositoryDataTemplate(DataTemplate first)
		{
			this.m_RepositoryTemplate = first;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate GetAuthorDataTemplate()
		{
			return this.m_AuthorTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetAuthorDataTemplate(DataTemplate task)
		{
			this.m_AuthorTemplate = task;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public DataTemplate GetPackagedFileDataTemplate()
		{
			return this.m_PackagedFileTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetPackagedFileDataTemplate(DataTemplate v)
		{
			this.m_PackagedFileTemplate = v;
		}

		/// <summary>
		/// WPF calls this for each item: first is the data item and token is its container, which
		/// is never consulted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override DataTemplate SelectTemplate(object first, DependencyObject token)
		{
			// A null item, such as an empty content slot, gets no template.
			if (first == null)
			{
				return null;
			}
			// The is-checks run in order and the first match wins, so an object matching more than
			// one of these types receives the template of the earliest check.
			if (first is Person)
			{
				return this.GetPersonDataTemplate();
			}
			if (first is Author)
			{
				return this.GetAuthorDataTemplate();
			}
			if (first is Source)
			{
				return this.GetSourceDataTemplate();
			}
			if (first is Repository)
			{
				return this.GetRepositoryDataTemplate();
			}
			if (first is Task)
			{
				return this.GetTaskDataTemplate();
			}
			if (first is PackagedFile)
			{
				return this.GetPackagedFileDataTemplate();
			}
			// Any other type yields null, and so does a matched type whose template was never set.
			return null;
		}

		/// <summary>
		/// Runs CompareSupportedInterceptor and then the empty CallSupportedInterceptor; no
		/// template is assigned here, so all six start null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MatchItemTemplateSelector()
		{
			MatchItemTemplateSelector.CompareSupportedInterceptor();
			MatchItemTemplateSelector.CallSupportedInterceptor(this);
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
		/// Backing fields for the Get/Set pairs; each is read only by its own getter.
		/// </summary>
		private DataTemplate m_PersonTemplate;

		private DataTemplate m_SourceTemplate;

		private DataTemplate m_TaskTemplate;

		private DataTemplate m_RepositoryTemplate;

		private DataTemplate m_AuthorTemplate;

		private DataTemplate m_PackagedFileTemplate;
	}
}
