/*
 * Edits the list of person associations held by the bound Value. It shows them through the
 * Associations view models and offers a filtered picker over the tree's people
 * (AssociationListCvs). Commands, key presses and clicks change Value.Associations directly and
 * then call ReloadAssociations. That method rebuilds both lists, clears the selection and filter
 * text, and puts the shared ViewStateManager back to AssociationView. Switching that shared view
 * to AssociationAdd is how the editor moves from listing to adding. The control owns the
 * collection view source and disposes it, both when it is rebuilt and in Dispose.
 */
using FamilyTreeSearch;
using Genealogy.Shell;
using FamilyTree.Persistence;
using FamilyTree.Views;
using CollectionUtilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBox;
using System.Windows.Data;
using Telvozo.MyFamilyTreeLocalization.Properties;
using System.Windows.Media.Media3D;

namespace Telvozo.MyFamilyTree
{
	[TemplatePart(Name = PART_AssociationsListBox, Type = typeof(ListBox))]
	[TemplatePart(Name = PART_AddAssociationsListBox, Type = typeof(ListBox))]
	[TemplatePart(Name = PART_AssociationBox, Type = typeof(Border))]
    [TemplatePart(Name = PART_FilterTextControl, Type = typeof(FilterTextControl))]
    [TemplatePart(Name = PART_AssociationBoxButton, Type = typeof(Button))]
    public class AssociationEditor : Control, IDisposable
	{
		/// <summary>
		/// The same filter instance is handed to every picker source built, so the exclusions
		/// refilled in ReloadAssociations carry over when the source is replaced.
		/// </summary>
		private readonly NameFilter _allConceptsFilter = new NameFilter();

        // TemplateParts
        private const string PART_FilterTextControl = "PART_FilterTextControl";
        private const string PART_AssociationsListBox = "PART_AssociationsListBox";
		private const string PART_AddAssociationsListBox = "PART_AddAssociationsListBox";
		private const string PART_AssociationBox = "PART_AssociationBox";
        private const string PART_AssociationBoxButton = "PART_AssociationBoxButton";

		#region Dependency Properties

		public bool IsReadOnly
		{
			get { return (bool)GetValue(IsReadOnlyProperty); }
			set { SetValue(IsReadOnlyProperty, value); }
		}
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(AssociationEditor), new FrameworkPropertyMetadata(false));

		public IPrivacy ParentValue
		{
			get { return (IPrivacy)GetValue(ParentValueProperty); }
			set { SetValue(ParentValueProperty, value); }
		}
		public static readonly DependencyProperty ParentValueProperty = DependencyProperty.Register(nameof(ParentValue), typeof(IPrivacy), typeof(AssociationEditor), new FrameworkPropertyMetadata(null));

		public IAssociation Value
		{
			get { return (IAssociation)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}
		/// <summary>
		/// Binds two-way by default; every change rebuilds the lists through OnValueChanged.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(IAssociation), typeof(AssociationEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ValueChangedCallback));
		private static void ValueChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			if (obj is AssociationEditor ctrl)
			{
				ctrl.OnValueChanged((IAssociation)e.OldValue, (IAssociation)e.NewValue);
			}
		}
		/// <summary>
		/// The reload runs before the event is raised, so handlers already see lists that match the
		/// new value.
		/// </summary>
		protected virtual void OnValueChanged(IAssociation oldValue, IAssociation newValue)
		{
			ReloadAssociations();

			ViewStateManager.Instance.CurrentView = ViewStateManager.AssociationView.AssociationView;

			RaiseEvent(new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, ValueChangedEvent));
		}

		public string AddFilterText
		{
			get { return (string)GetValue(AddFilterTextProperty); }
			set { SetValue(AddFilterTextProperty, value); }
		}
		public static readonly DependencyProperty AddFilterTextProperty = DependencyProperty.Register(nameof(AddFilterText), typeof(string), typeof(AssociationEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnAddFilterTextChanged));
		private static void OnAddFilterTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			if (obj is AssociationEditor ctrl)
			{
				ctrl.OnAddFilterTextChanged((string)e.OldValue, (string)e.NewValue);
            }
        }
		/// <summary>
		/// Passes the new text to the picker source so the visible people are filtered again as the
		/// user types.
		/// </summary>
		protected virtual void OnAddFilterTextChanged(string oldValue, string newValue)
		{
			AddFilterText = newValue;
			AssociationListCvs.Refresh(newValue, false);
		}

        /// <summary>
        /// Plain CLR property with no change notification; the delete command and
        /// DeleteCurrentAssociation act on it, and ReloadAssociations resets it to null.
        /// </summary>
        public AssociationViewModel CurrentAssociation
        {
            get { return _currentAssociation; }
            set { _currentAssociation = value; }
        }
        AssociationViewModel _currentAssociation;

		/// <summary>
		/// Rebuilt as a whole from Value.Associations by ReloadAssociations rather than updated
		/// item by item.
		/// </summary>
		public ObservableCollection<AssociationViewModel> Associations { get; } = new ObservableCollection<AssociationViewModel>();

		/// <summary>
		/// The cast assumes the source's Data is a ListCollectionView; ReloadAssociations compares
		/// its SourceCollection with the tree's current People.
		/// </summary>
		public ListCollectionView AssociationList => (ListCollectionView)AssociationListCvs.Data;
		public CustomCollectionViewSource<Person> AssociationListCvs { get; private set; }

		#endregion

		#region Routed Events

		#region ValueChanged

		public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(AssociationEditor));
		public event RoutedPropertyChangedEventHandler<object> ValueChanged
		{
			add { AddHandler(ValueChangedEvent, value); }
			remove { RemoveHandler(ValueChangedEvent, value); }
		}

		#endregion

		#endregion

		#region Routed Commands

		public static RoutedCommand AddAssociationCommand { get; private set; }
		public static RoutedCommand AddEmptyAssociationCommand { get; private set; }
        public static RoutedCommand EditCommand { get; private set; }
        public static RoutedCommand DoneCommand { get; private set; }
		public static RoutedCommand DeleteAssociationCommand { get; private set; }

		/// <summary>
		/// Runs once from the static constructor; class bindings make every editor handle these
		/// commands with itself as sender. Add and Done register no CanExecute handler, so they
		/// stay enabled.
		/// </summary>
		private static void CreateRoutedCommands()
		{
			DeleteAssociationCommand = new RoutedCommand(MyFamilyTreeLocalization.Properties.Resources.Control_AssociationEditor_Delete, typeof(AssociationEditor));
			AddAssociationCommand = new RoutedCommand(MyFamilyTreeLocalization.Properties.Resources.Control_AssociationEditor_AddAssociation, typeof(AssociationEditor));
			AddEmptyAssociationCommand = new RoutedCommand(MyFamilyTreeLocalization.Properties.Resources.Control_AssociationEditor_AddEmptyAssociation, typeof(AssociationEditor));
			EditCommand = new RoutedCommand(MyFamilyTreeLocalization.Properties.Resources.Menu_Edit_Edit, typeof(AssociationEditor));
			DoneCommand = new RoutedCommand(MyFamilyTreeLocalization.Properties.Resources.Menu_Edit_Done, typeof(AssociationEditor));

			CommandManager.RegisterClassCommandBinding(typeof(AssociationEditor), new CommandBinding(AddAssociationCommand, AddAssociationCommand_Executed));
			CommandManager.RegisterClassCommandBinding(typeof(AssociationEditor), new CommandBinding(AddEmptyAssociationCommand, AddEmptyAssociationCommand_Executed, AddEmptyAssociationCommand_CanExecute));
			CommandManager.RegisterClassCommandBinding(typeof(AssociationEditor), new CommandBinding(EditCommand, OpenAddAssociationsMenu, EditCommand_CanExecute));
			CommandManager.RegisterClassCommandBinding(typeof(AssociationEditor), new CommandBinding(DoneCommand, CloseAddAssociationsMenu));
			CommandManager.RegisterClassCommandBinding(typeof(AssociationEditor), new CommandBinding(DeleteAssociationCommand, DeleteAssociation_Executed, DeleteAssociation_CanExecute));
		}

		/// <summary>
		/// Stays false when the sender is not an editor, when there is no Value, or when the editor
		/// is read-only.
		/// </summary>
		private static void AddEmptyAssociationCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = false;

			if (sender is AssociationEditor ctrl)
			{
				if (ctrl.Value == null)
				{
					return;
				}

				e.CanExecute = !ctrl.IsReadOnly;
			}
		}
		/// <summary>
		/// Edit also needs at least one person in the picker, since the add view would otherwise be
		/// empty.
		/// </summary>
		private static void EditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = false;

			if (sender is AssociationEditor ctrl && ctrl.Value != null)
			{
				e.CanExecute = ctrl.AssociationListCvs.HasItems && !ctrl.IsReadOnly;
			}
		}
		/// <summary>
		/// Depends only on the selected association; DeleteCurrentAssociation checks Value again
		/// before acting.
		/// </summary>
		private static void DeleteAssociation_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = false;

			if (sender is AssociationEditor ctrl)
			{
				if (ctrl.CurrentAssociation != null)
				{
					e.CanExecute = !ctrl.CurrentAssociation.IsReadOnly;
				}
			}
		}
        private static void DeleteAssociation_Executed(object sender, ExecutedRoutedEventArgs e)
		{
            if (sender is AssociationEditor ctrl)
			{
				ctrl.DeleteCurrentAssociation();
			}
		}
		private static void AddAssociationCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
            if (sender is AssociationEditor ctrl)
			{
				ctrl.AddSelectedPersons();
			}
		}
		private static void AddEmptyAssociationCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (sender is AssociationEditor ctrl)
			{
				ctrl.AddEmptyAssociation();
			}
		}
		private static void OpenAddAssociationsMenu(object sender, ExecutedRoutedEventArgs e)
		{
			ViewStateManager.Instance.CurrentView = ViewStateManager.AssociationView.AssociationAdd;
		}
		/// <summary>
		/// Clearing the picker selection keeps people picked earlier from still being selected when
		/// the add view opens again. The view is reset even when the sender is not an editor.
		/// </summary>
		private static void CloseAddAssociationsMenu(object sender, ExecutedRoutedEventArgs e)
		{
			if (sender is AssociationEditor ctrl)
			{
                if (ctrl.GetTemplateChild(PART_AssociationsListBox) is ListBox peopleListBox)
                {
                    peopleListBox.UnselectAll();
                }
			}

			ViewStateManager.Instance.CurrentView = ViewStateManager.AssociationView.AssociationView;
		}

		#endregion

		static AssociationEditor()
		{
			CreateRoutedCommands();

			DefaultStyleKeyProperty.OverrideMetadata(typeof(AssociationEditor), new FrameworkPropertyMetadata(typeof(AssociationEditor)));
		}

        /// <summary>
        /// The cast throws InvalidCastException if People is not an
        /// ObservableCollection&lt;Person&gt;. Visibility changes in both directions trigger a full
        /// reload.
        /// </summary>
        public AssociationEditor()
        {
            AssociationListCvs = new CustomCollectionViewSource<Person>((ObservableCollection<Person>)FamilyTreeContext.Instance.People, _allConceptsFilter, true, 40d);
			this.IsVisibleChanged += AssociationEditor_IsVisibleChanged;
        }

        private void AssociationEditor_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
			ReloadAssociations();
			ViewStateManager.Instance.CurrentView = ViewStateManager.AssociationView.AssociationView;
		}

		/// <summary>
		/// Template parts that are missing or of another type are simply not wired.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			if (GetTemplateChild(PART_AddAssociationsListBox) is ListBox a)
			{
				a.KeyDown += NewAssociationSearch_KeyDown;
			}

			if (GetTemplateChild(PART_AssociationBox) is UIElement d)
			{
				d.MouseLeftButtonDown += AssociationBox_MouseLeftButtonDown;
			}

			if (GetTemplateChild(PART_AssociationBoxButton) is Button e)
			{
				e.Click += AssociationBoxButton_Click;
			}
		}

		/// <summary>
		/// Keys act only without modifiers. Although attached to the add list box, adding reads its
		/// selection from the associations list box.
		/// </summary>
		private void NewAssociationSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
			{
				return;
			}

			if (e.Key == Key.Delete)
			{
				DeleteCurrentAssociation();
			}
			else if (e.Key == Key.Add || e.Key == Key.OemPlus)
			{
				AddSelectedPersons();
			}
		}

		private void AssociationBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			ViewStateManager.Instance.CurrentView = ViewStateManager.AssociationView.AssociationAdd;
		}

		private void AssociationBoxButton_Click(object sender, RoutedEventArgs e)
		{
			AddEmptyAssociation();
		}

		#region Methods

		/// <summary>
		/// Recreating the source is needed because a tree opened or imported replaces the People
		/// collection the old view wraps.
		/// </summary>
		private void ReloadAssociations()
		{
			// A tree opened or imported brings its own list of people (FileLoader), so the picker
			// is built again over the list the tree now has.
			if (AssociationList.SourceCollection != FamilyTreeContext.Instance.People)
			{
				// The old source is disposed before replacement. The ItemsSource binding is pushed
				// by hand because AssociationListCvs raises no change notification.
				AssociationListCvs.Dispose();
				AssociationListCvs = new CustomCollectionViewSource<Person>((ObservableCollection<Person>)FamilyTreeContext.Instance.People, _allConceptsFilter, true, 40d);
				(GetTemplateChild(PART_AssociationsListBox) as ListBox)?.GetBindingExpression(ItemsControl.ItemsSourceProperty)?.UpdateTarget();
			}

			// People are excluded only for Fact values. For example, a Fact associated with
			// persons 7 and 9 gives ExcludedIds {7, 9}, and the picker hides both after Refresh;
			// other kinds of value let the same person be picked again.
			_allConceptsFilter.ExcludedIds.Clear();
			AssociationListCvs.Clear();
			Associations.Clear();

			if (Value != null)
			{
				if (Value is Fact)
				{
					_allConceptsFilter.ExcludedIds.AddRange(Value.Associations.Select(x => x.PersonId));
				}

				CollectionUtilities.CollectionExtensions.AddRange(Associations, Value.Associations.Select(ConvertToAssociationViewModel));
			}

			// Setting the text refreshes through OnAddFilterTextChanged; the explicit Refresh then
			// applies the new exclusions even when the text was already empty.
			AddFilterText = string.Empty;
			AssociationListCvs.Refresh();

			if(GetTemplateChild(PART_AssociationsListBox) is ListBox peopleListBox)
			{
				peopleListBox.UnselectAll();
			}

            // The view models were replaced, so any earlier selection no longer refers to a listed
            // item.
            CurrentAssociation = null;
			ViewStateManager.Instance.CurrentView = ViewStateManager.AssociationView.AssociationView;
		}
		/// <summary>
		/// The selection is copied with ToList before adding. Null and read-only people are
		/// skipped, and a single reload follows all the additions.
		/// </summary>
		private void AddSelectedPersons()
		{
			if (Value == null) return;
			if (IsReadOnly) return;

			if (GetTemplateChild(PART_AssociationsListBox) is ListBox peopleListBox)
			{
				foreach (Person p in peopleListBox.SelectedItems.Cast<Person>().ToList())
				{
					if (p == null || p.IsReadOnly) continue;

					AddAssociation(p);
				}
			}

			ReloadAssociations();
		}
		/// <summary>
		/// The new association has no PersonId set, so its view model resolves Associate from the
		/// default id.
		/// </summary>
		private void AddEmptyAssociation()
		{
			if (Value == null) return;
			if (IsReadOnly) return;

			Value.Associations.Add(new Association());

			ReloadAssociations();
		}
		/// <summary>
		/// Neither reloads nor checks IsReadOnly; callers do both, so several people can be added
		/// before one reload.
		/// </summary>
		private void AddAssociation(Person p)
		{
			if (Value == null) return;
			if (p == null) return;

			Value.Associations.Add(new Association() { PersonId = p.Id });
		}
		/// <summary>
		/// Asks for confirmation first. If the current row resolved to a person, every association
		/// to that person goes. For example, A(person 5), B(person 5), C(no person) with A current
		/// leaves [C]. Otherwise only entries with the same association Id are removed.
		/// </summary>
		private void DeleteCurrentAssociation()
		{
			if (Value == null) return;
			if (CurrentAssociation == null) return;
			if (CurrentAssociation.IsReadOnly) return;

			if (MessageBox.WPFMessageBox.Show(MyFamilyTreeLocalization.Properties.Resources.Dialogs_ConfirmDeleteAssociation, MyFamilyTreeLocalization.Properties.Resources.Dialogs_Delete, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
			{
				return;
			}

			List<Association> remaining;
			if (CurrentAssociation.Associate != null)
			{
				remaining = Value.Associations.Where(ExcludeCurrentAssociate).ToList();
			}
			else
			{
				remaining = Value.Associations.Where(ExcludeCurrentAssociation).ToList();
			}
			// The filtered copy is written back into Value.Associations before the lists are
			// rebuilt from it.
			CollectionUtilities.CollectionExtensions.ReplaceAll(Value.Associations, remaining);

			ReloadAssociations();

            // For facts, ApplicationHub is notified after the removal with a null argument.
            if (Value is Fact)
			{
				ApplicationHub.Instance.RaiseActivated(null);
            }
		}

        /// <summary>
        /// Only the managed picker source needs releasing; there is no unmanaged state.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                AssociationListCvs.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Gives UI automation a localized name for the control.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CustomNameAutomationPeer(this, MyFamilyTreeLocalization.Properties.Resources.Control_AssociationEditor);
        }
		/// <summary>
		/// Associate is looked up in the tree's people by PersonId. Parent and Item carry the bound
		/// values so the row can reach its owner.
		/// </summary>
		private AssociationViewModel ConvertToAssociationViewModel(Association a)
		{
			var result = new AssociationViewModel
			{
				Parent = ParentValue,
				Associate = FamilyTreeContext.Instance.People.Find(a.PersonId, null),
				Item = Value,
				Association = a
			};
			return result;
		}

		/// <summary>
		/// Used when the current row has no resolved person; it matches on association Id.
		/// </summary>
		private bool ExcludeCurrentAssociation(Association a) => a.Id != CurrentAssociation.Association.Id;

		/// <summary>
		/// Keeps every association whose person differs from the current row's person.
		/// </summary>
		private bool ExcludeCurrentAssociate(Association a) => a.PersonId != CurrentAssociation.Associate.Id;
	}
}
