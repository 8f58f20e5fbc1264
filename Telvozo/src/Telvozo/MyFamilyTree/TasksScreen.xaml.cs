using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using Navigation;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The tree's research tasks, one <see cref="TaskViewModel"/> each, searched through
	/// <see cref="TaskFilters.TaskFilter"/>; a task is added to or deleted from the tree's tasks, and the
	/// selected one is edited beside the list.
	/// </summary>
	public partial class TasksScreen : UserControl
	{
		private readonly ObservableCollection<TaskViewModel> list;
		private readonly FilterSortCollectionViewSource tasks;

		public TasksScreen()
		{
			InitializeComponent();
			StatusBox.ItemsSource = Enum.GetValues(typeof(TaskStatus));
			PriorityBox.ItemsSource = Enum.GetValues(typeof(TaskPriority));
			list = new ObservableCollection<TaskViewModel>(FamilyTreeContext.Instance.Tasks.Select(t => new TaskViewModel(t)));
			TaskGrid.ItemsSource = list;
			tasks = new FilterSortCollectionViewSource(list, new TaskFilters.TaskFilter());
			Unloaded += (sender, e) => tasks.Dispose();
		}

		private void OnSearchChanged(object sender, TextChangedEventArgs e)
		{
			tasks.Search(((TextBox)sender).Text);
		}

		private void OnAddClick(object sender, RoutedEventArgs e)
		{
			Task task = new Task();
			FamilyTreeContext.Instance.Tasks.Add(task);
			TaskViewModel item = new TaskViewModel(task);
			list.Add(item);
			TaskGrid.SelectedItem = item;
		}

		private void OnDeleteClick(object sender, RoutedEventArgs e)
		{
			if (TaskGrid.SelectedItem is TaskViewModel item)
			{
				FamilyTreeContext.Instance.Tasks.Remove(item.Task);
				list.Remove(item);
			}
		}

		/// <summary>
		/// The main menu is off while the tasks show: Back is the way out.
		/// </summary>
		private void OnBackClick(object sender, RoutedEventArgs e)
		{
			ViewNavigator.GoBack();
		}
	}
}
