/*
 * Chooses between two templates for combo box content. DisplayTemplate is used when the item or
 * its container is a ContentPresenter whose templated parent is a ComboBox, as for the closed
 * box's selected-value area. ItemTemplate is used everywhere else, such as in the dropdown list.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.Maps
{
	/// <summary>
	/// Selects the display template for items presented inside a combo box.
	/// </summary>
	internal sealed class ComboBoxItemTemplateSelector : DataTemplateSelector
	{
		private DataTemplate _displayTemplate;

		public DataTemplate DisplayTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => _displayTemplate;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => _displayTemplate = value;
		}

		private DataTemplate _itemTemplate;

		public DataTemplate ItemTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => _itemTemplate;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => _itemTemplate = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The item is checked before the container. Either match returns DisplayTemplate, and
			// a null template leaves WPF to use its default.
			if (item is ContentPresenter itemPresenter && (itemPresenter.TemplatedParent is ComboBox))
				return DisplayTemplate;
			else if (container is ContentPresenter containerPresenter && (containerPresenter.TemplatedParent is ComboBox))
				return DisplayTemplate;
			return ItemTemplate;
		}
	}
}
