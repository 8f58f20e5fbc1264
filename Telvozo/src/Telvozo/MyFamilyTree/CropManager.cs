#region Using Directives

using System;
using System.Windows;
using System.Windows.Documents;

#endregion

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// An attached behavior that allows attaching a <see cref="Crop"/> to a given element.
	/// </summary>
	public partial class CropManager : DependencyObject
	{
		#region Properties

		private UIElement theElement;

		private CropAdorner theAdorner;

		/// <summary>
		/// Identifies for the Crop dependency property.
		/// </summary>
		public static readonly DependencyProperty CropProperty =
			DependencyProperty.RegisterAttached("Crop", typeof(Crop), typeof(UIElement),
				new FrameworkPropertyMetadata(null, OnCropChanged));

		/// <summary>
		/// Sets the value for the Crop property.
		/// </summary>
		/// <param name="element">The element for which to set the value of the Crop dependency property.</param>
		/// <param name="value">The new value of the Crop dependency property.</param>
		public static void SetCrop(UIElement element, Crop value)
		{
			element.SetValue(CropProperty, value);
		}

		/// <summary>
		/// Gets the value for the Crop property.
		/// </summary>
		/// <param name="element">The element for which to get the value of the Crop dependency property.</param>
		/// <returns>The value of the Crop property.</returns>
		public static Crop GetCrop(UIElement element)
		{
			return (Crop)element.GetValue(CropProperty);
		}

		private static void OnCropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var element = d as UIElement;
			if (element == null)
				throw new ArgumentException("Target is not a UIElement.");

			// A new manager is created for each value, and each one keeps its own element and
			// adorner.
			new CropManager().Attach(element, e.NewValue as Crop);
		}

		private void Attach(UIElement element, Crop crop)
		{
			// A null value, such as when the property is cleared, attaches nothing.
			if (crop == null)
				return;

			theElement = element;

			crop.Target = theElement;
			// The adorner is created here but only enters the adorner layer later, in
			// EnsureAdornment.
			theAdorner = new CropAdorner(theElement, crop);
			crop.Frozen += OnCropFrozen;
		}

		private void OnCropFrozen(object sender, EventArgs e)
		{
			var crop = sender as Crop;

			// A frozen crop, or a sender that is not a Crop, hides the overlay. An unfrozen crop
			// shows it.
			if (crop == null || crop.IsFrozen)
				Thaw();
			else
				Freeze();
		}

		private void Freeze()
		{
			Crop element = GetCrop(theElement);

			// This checks the crop currently attached to the element, not the sender.
			if (element != null && element.IsFrozen)
				return;

			EnsureAdornment();

			theAdorner.Visibility = System.Windows.Visibility.Visible;
		}

		private bool EnsureAdornment()
		{
			// A non-null parent means the adorner is already in a layer, so it is not added twice.
			if (theAdorner.Parent != null)
				return true;
			var layer = AdornerLayer.GetAdornerLayer(theElement);
			// There is no layer until the element sits under an AdornerDecorator in a loaded tree.
			if (layer == null)
				return false;
			layer.Add(theAdorner);
			return true;
		}

		private void Thaw()
		{
			// An overlay that is already hidden is left alone, so Detach runs at most once per
			// showing.
			if (theAdorner.Visibility != Visibility.Visible)
				return;
			theAdorner.Visibility = Visibility.Collapsed;
			theAdorner.Detach();
		}

		#endregion
	}
}
