/*
 * Picks a WPF DataTemplate for a match entry, choosing among six templates exposed as ordinary
 * properties. A MatchViewModel is routed through a switch on its Type value, while a bare model
 * object is routed by its runtime type, with PackagedFile mapped to the Multimedia template.
 * Templates are stored only through the property setters and stay null until set, in which case
 * the selector returns null for that kind of entry.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using System.Windows;
using System.Windows.Controls;
namespace Telvozo.Dispatcher
{
	internal sealed partial class MatchDataTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Each of the six properties only stores and returns its backing field and raises no
		/// change notification.
		/// </summary>
		public DataTemplate PersonDataTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_PersonDataTemplate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_PersonDataTemplate = value;
			}
		}

		public DataTemplate SourceDataTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_SourceDataTemplate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_SourceDataTemplate = value;
			}
		}

		public DataTemplate TaskDataTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_TaskDataTemplate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_TaskDataTemplate = value;
			}
		}

		public DataTemplate RepositoryDataTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_RepositoryDataTemplate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_RepositoryDataTemplate = value;
			}
		}

		public DataTemplate AuthorDataTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_AuthorDataTemplate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_AuthorDataTemplate = value;
			}
		}

		/// <summary>
		/// Serves both view models of MatchType.Multimedia and bare PackagedFile items.
		/// </summary>
		public DataTemplate MultimediaDataTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_MultimediaDataTemplate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_MultimediaDataTemplate = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override DataTemplate SelectTemplate(object reference, DependencyObject attr)
		{
			object obj = reference;
			if (obj == null)
			{
				return null;
			}
			// View models are tested first, so a MatchViewModel is always routed by its Type and
			// never by its own runtime type.
			MatchViewModel matchViewModel = obj as MatchViewModel;
			if (matchViewModel != null)
			{
				// Example: Type MatchType.Source returns SourceDataTemplate, and a MatchType value
				// not listed in the switch falls through to null.
				MatchType matchType = MatchDataTemplateSelector.PublishSupportedInterceptor(matchViewModel);
				switch (matchType)
				{
				case MatchType.Author:
					return this.AuthorDataTemplate;
				case MatchType.Person:
					return this.PersonDataTemplate;
				case MatchType.Source:
					return this.SourceDataTemplate;
				case MatchType.Repository:
					return this.RepositoryDataTemplate;
				case MatchType.Multimedia:
					return this.MultimediaDataTemplate;
				case MatchType.Task:
					return this.TaskDataTemplate;
				}
				return null;
			}
			// For bare model objects the checks run in order and the first match wins; Author is
			// tested before Person here, unlike MatchItemTemplateSelector, which tests Person
			// first.
			if (obj is Author)
			{
				return this.AuthorDataTemplate;
			}
			if (obj is Person)
			{
				return this.PersonDataTemplate;
			}
			if (obj is Source)
			{
				return this.SourceDataTemplate;
			}
			if (obj is Repository)
			{
				return this.RepositoryDataTemplate;
			}
			if (obj is PackagedFile)
			{
				return this.MultimediaDataTemplate;
			}
			if (obj is Task)
			{
				return this.TaskDataTemplate;
			}
			return null;
		}

		/// <summary>
		/// Calls AddSupportedInterceptor and then the empty InsertSupportedInterceptor; all
		/// templates remain null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MatchDataTemplateSelector()
		{
			MatchDataTemplateSelector.AddSupportedInterceptor();
			MatchDataTemplateSelector.InsertSupportedInterceptor(this);
		}

		internal static void InsertSupportedInterceptor(object instance)
		{
		}

		/// <summary>
		/// Reads MatchViewModel.Type; the argument must be a MatchViewModel, or the cast throws
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static MatchType PublishSupportedInterceptor(object a)
		{
			return ((MatchViewModel)a).Type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSupportedInterceptor()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}

		private DataTemplate m_PersonDataTemplate;

		private DataTemplate m_SourceDataTemplate;

		private DataTemplate m_TaskDataTemplate;

		private DataTemplate m_RepositoryDataTemplate;

		private DataTemplate m_AuthorDataTemplate;

		private DataTemplate m_MultimediaDataTemplate;
	}
}
