#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Represents a control for cropping the content of another UIElement.
	/// </summary>
	public class Crop : Control
	{
		#region Properties

		/// <summary>
		/// Identifies the IsFrozen dependency property.
		/// </summary>
		public static readonly DependencyProperty IsFrozenProperty = DependencyProperty.Register("IsFrozen", typeof(bool), typeof(Crop),
			new FrameworkPropertyMetadata(true, OnIsFrozenChanged));

		/// <summary>
		/// Gets or sets whether the crop region is frozen.
		/// </summary>
		public bool IsFrozen
		{
			// Default is true, so a new Crop starts frozen and its overlay hidden.
			get { return (bool)GetValue(IsFrozenProperty); }
			set { SetValue(IsFrozenProperty, value); }
		}

		private static void OnIsFrozenChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var c = (Crop)o;
			// The cast holds because IsFrozen is registered on Crop only. Forwarding to a virtual
			// instance method lets subclasses react to the change.
			c.OnIsFrozenChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		/// <summary>
		/// Invoked when the value of the IsFrozen dependency property changes.
		/// </summary>
		/// <param name="oldValue">Old value</param>
		/// <param name="newValue">New value</param>
		protected virtual void OnIsFrozenChanged(bool oldValue, bool newValue)
		{
			// Old and new values are ignored, so every change of IsFrozen raises Frozen, in either
			// direction.
			OnFrozen();
		}

		/// <summary>
		/// Raised when IsFrozen changes.
		/// </summary>
		internal event EventHandler Frozen;

		/// <summary>
		/// Raises the Frozen event and resets the crop region.
		/// </summary>
		internal void OnFrozen()
		{
			// Copying to a local first means a handler removed between the null check and the call
			// cannot cause a null reference.
			EventHandler handler = Frozen;
			if (handler != null)
				handler(this, EventArgs.Empty);
			// The region is cleared after the handlers run, so handlers still see the region from
			// before the change.
			CropRegion = new Rect();
		}

		/// <summary>
		/// Identifies the CropRegion dependency property.
		/// </summary>
		public static readonly DependencyProperty CropRegionProperty =
			DependencyProperty.Register("CropRegion", typeof(Rect), typeof(Crop), new FrameworkPropertyMetadata(new Rect()));

		/// <summary>
		/// Gets or sets the region used for cropping.
		/// </summary>
		public Rect CropRegion
		{
			get { return (Rect)GetValue(CropRegionProperty); }
			set { SetValue(CropRegionProperty, value); }
		}

		/// <summary>
		/// Identifies the Target dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetProperty =
			DependencyProperty.Register("Target", typeof(UIElement), typeof(Crop));


		/// <summary>
		/// Gets or sets the element being cropped.
		/// </summary>
		public UIElement Target
		{
			get { return (UIElement)GetValue(TargetProperty); }
			set { SetValue(TargetProperty, value); }
		}

		#endregion

		#region Constructors

		static Crop()
		{
			// This points default style lookup at the theme style keyed by Crop rather than the
			// one for Control.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Crop), new FrameworkPropertyMetadata(typeof(Crop)));
		}

		/// <summary>
		/// Initializes an instance of the <see cref="Crop"/> class.
		/// </summary>
		public Crop()
		{
		}
		#endregion
	}
}
