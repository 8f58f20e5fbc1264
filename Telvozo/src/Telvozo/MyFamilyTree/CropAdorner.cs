#region Using Directives

using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

#endregion

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Shows a <see cref="Crop"/> over the element it crops, sized to that element.
	/// </summary>
	internal class CropAdorner : Adorner
	{
		#region Properties

		private readonly Crop crop;

		private readonly VisualCollection visuals;

		protected override int VisualChildrenCount => visuals.Count;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an instance of the <see cref="CropAdorner"/> class; the crop becomes its only
		/// visual child.
		/// </summary>
		public CropAdorner(UIElement adornedElement, Crop crop)
			: base(adornedElement)
		{
			this.crop = crop;
			visuals = new VisualCollection(this);
			visuals.Add(crop);
		}

		#endregion

		#region Methods

		protected override Visual GetVisualChild(int index)
		{
			return visuals[index];
		}

		protected override Size MeasureOverride(Size constraint)
		{
			crop.Measure(AdornedElement.RenderSize);
			return AdornedElement.RenderSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			crop.Arrange(new Rect(finalSize));
			return finalSize;
		}

		/// <summary>
		/// Takes the adorner out of its adorner layer, so a later showing adds it again.
		/// </summary>
		internal void Detach()
		{
			(Parent as AdornerLayer)?.Remove(this);
		}

		#endregion
	}
}
