namespace Telvozo.Authentication
{
    using System;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    /// <summary>
    /// A custom panel that display items in a hierarchy within a wrapping layout
    /// and implements/provides view virtualization.
    /// </summary>
    internal partial class VirtualizingWrapPanel : VirtualizingPanel, IScrollInfo
    {
        /// <summary>
        /// This dependency property is used to indicate the height and the width of each child element.
        /// </summary>
        public static readonly DependencyProperty ChildSizeProperty = DependencyProperty.Register("ChildSize", typeof(double), typeof(VirtualizingWrapPanel), new FrameworkPropertyMetadata((double)75, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// A custom and supplied ScrollViewer for this VirtualizingPanel element.
        /// </summary>
        private ScrollViewer m_ScrollOwner;

        /// <summary>
        /// A boolean value to indicate that this VirtualizingPanel can scroll horizontally.
        /// </summary>
        private bool m_CanHorizontallyScroll = false;

        /// <summary>
        /// A boolean value to indicate that this VirtualizingPanel can scroll vertically.
        /// </summary>
        private bool m_CanVerticallyScroll = false;

        /// <summary>
        /// A TranslateTransform which takes care of the visible offset when scrolling.
        /// </summary>
        private readonly TranslateTransform m_Trans;

        /// <summary>
        /// The measured size of this VirtualizingPanel.
        /// </summary>
        private Size m_Extent;

        /// <summary>
        /// The viewport size of the current scroll area that contains this VirtualizingPanel.
        /// </summary>
        private Size m_Viewport;

        /// <summary>
        /// The current horizontal and vertical scroll offset location.
        /// </summary>
        private Point m_Offset;

        /// <summary>
        /// Initializes a new instance of the VirtualizingWrapPanel class.
        /// </summary>
        public VirtualizingWrapPanel()
        {
            // The extent and viewport start empty, so the first UpdateScrollInfo sees a change and
            // notifies the scroll owner.
            this.m_Extent = new Size(0, 0);
            this.m_Viewport = new Size(0, 0);
            this.m_Trans = new TranslateTransform();
            RevertDistributedMap(this);
            // Scrolling works by moving this transform instead of re-arranging the children at new
            // positions.
            this.RenderTransform = this.m_Trans;
        }

        internal static void RevertDistributedMap(object instance)
        {
        }

        /// <summary>
        /// When overridden in a derived class, Measures the size in layout required for child elements
        /// and determines a size for the FrameworkElement-derived class.
        /// </summary>
        /// <param name="availableSize">
        /// The available size that has been given by the layout system.
        /// </param>
        /// <returns>The size that the panel would like to have, given the input size limit.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // An infinite dimension is recorded as 0, so the extent and viewport stay finite. For
            // example, inside an unconstrained StackPanel the height becomes 0 and no rows count
            // as visible.
            Size resultSize = new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width, double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
            UpdateScrollInfo(resultSize);

            // Figure out the place where we have to start generating ---------------
            GetVisibleRange(out int start, out int stop);

            UIElementCollection children = InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;
            GeneratorPosition startPosition = generator.GeneratorPositionFromIndex(start);
            // A non-zero Offset means the start item has no container yet. Its new container then
            // goes just after the realized child at Index.
            int childIdx = (startPosition.Offset == 0) ? startPosition.Index : startPosition.Index + 1;
            // Passing true lets the generator start on an already realized item. GenerateNext then
            // returns the existing container with newlyRealized set to false.
            using (generator.StartAt(startPosition, GeneratorDirection.Forward, true))
            {
                for (int i = start; i <= stop; i++, childIdx++)
                {
                    if (generator.GenerateNext(out bool newlyRealized) is UIElement child)
                    {
                        if (newlyRealized)
                        {
                            // Insert at childIdx so InternalChildren stays in item order.
                            // ArrangeOverride maps each child position back to an item index.
                            if (childIdx >= children.Count)
                            {
                                AddInternalChild(child);
                            }
                            else
                            {
                                InsertInternalChild(childIdx, child);
                            }

                            // The container is prepared only after it joins the visual tree, so
                            // styles and templates from its ancestors can apply.
                            generator.PrepareItemContainer(child);
                        }

                        if (child is GroupItem)
                        {
                            // Group headers take the full available width and are 25 units taller
                            // than a tile.
                            child.Measure(new Size(availableSize.Width, 25 + this.ChildSize));
                        }
                        else
                        {
                            // Every tile gets the same square measure size, so the positions
                            // computed by the layout math stay consistent.
                            child.Measure(GetChildSize());
                        }
                    }
                }
            }

            // Remove unused containers ---------------
            CleanUpItems(start, stop);
            // The panel asks only for the space it was given. Scrolling is driven through the
            // extent and not through the desired size.
            return resultSize;
        }

        /// <summary>
        /// When overridden in a derived class, positions child elements and
        /// determines a size for a FrameworkElement derived class.
        /// </summary>
        /// <param name="finalSize">
        /// The final area within the parent that this object should use to arrange itself and its children.
        /// </param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            IItemContainerGenerator generator = this.ItemContainerGenerator;
            // The extent and viewport are refreshed with the final size, since arrange can get a
            // different size than measure did.
            UpdateScrollInfo(finalSize);

            UIElementCollection children = this.Children;
            for (int i = 0; i < children.Count; ++i)
            {
                UIElement child = children[i];
                // Child position i with offset 0 is a realized container. The generator turns it
                // into the item index used for the layout.
                int childIndex = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                ArrangeChild(childIndex, child, finalSize);
            }

            return finalSize;
        }

        /// <summary>
        /// An ItemsControl's ItemsSource-collection has changed.
        /// We need to refresh the GUI children.
        /// </summary>
        /// <param name="sender">A reference to the sender.</param>
        /// <param name="args">The arguments for the change event.</param>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    {
                        // These actions remove realized containers from the generator. The same
                        // range is dropped from the children so the positions stay matched.
                        RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                        break;
                    }
            }
        }

        /// <summary>
        /// Cleanup after scrolling or resizing.
        /// </summary>
        /// <param name="minDesiredGenerated">Start index.</param>
        /// <param name="maxDesiredGenerated">stop index.</param>
        private void CleanUpItems(int minDesiredGenerated, int maxDesiredGenerated)
        {
            UIElementCollection children = this.InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;
            // Walk backwards so removing a child does not shift the positions still to be visited.
            for (int i = children.Count - 1; i >= 0; --i)
            {
                GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
                int itemIndex = generator.IndexFromGeneratorPosition(childGeneratorPos);
                if (itemIndex > maxDesiredGenerated)
                {
                    // The generator drops the container before the visual child is removed, which
                    // keeps both collections aligned.
                    generator.Remove(childGeneratorPos, 1);
                    RemoveInternalChildRange(i, 1);
                }
                else if (itemIndex < minDesiredGenerated)
                {
                    generator.Remove(childGeneratorPos, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
        }

        /// <summary>
        /// Calculate the extent that is needed to hold the given number of items.
        /// </summary>
        /// <param name="availableSize">The available size.</param>
        /// <param name="itemCount">The number of items.</param>
        /// <returns>returns the new extent size.</returns>
        private Size CalculateExtent(Size availableSize, int itemCount)
        {
            int childrenPerRow = CalculateChildrenPerRow(availableSize);
            // For example, width 400 with ChildSize 75 gives 5 per row. Then 12 items need
            // ceil(12/5) = 3 rows, for an extent of 375 by 225.
            return new Size(childrenPerRow * ChildSize, ChildSize * Math.Ceiling(itemCount / (double)childrenPerRow));
        }

        /// <summary>
        /// Geta the visible viewport range.
        /// </summary>
        /// <param name="firstVisibleItemIndex">out: from this index.</param>
        /// <param name="lastVisibleItemIndex">out: To this index.</param>
        private void GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex)
        {
            int childrenPerRow = CalculateChildrenPerRow(m_Extent);
            // Visible rows are turned into item indexes. For example, with ChildSize 75, 5 per
            // row, offset 160 and viewport height 300: the first index is floor(160/75)*5 = 10 and
            // the last is ceil(460/75)*5-1 = 34, before clamping.
            firstVisibleItemIndex = (int)Math.Floor(m_Offset.Y / ChildSize) * childrenPerRow;
            lastVisibleItemIndex = ((int)Math.Ceiling((m_Offset.Y + m_Viewport.Height) / ChildSize) * childrenPerRow) - 1;

            var grid = ItemsControl.GetItemsOwner(this);
            // The item count comes from the owning ItemsControl, not from the children, because
            // only the visible items are realized.
            int itemCount = grid.HasItems ? grid.Items.Count : 0;
            if (lastVisibleItemIndex >= itemCount)
            {
                // Clamped to the last item. With no items this gives -1, so the generation loop in
                // MeasureOverride does not run.
                lastVisibleItemIndex = itemCount - 1;
            }
        }

        /// <summary>
        /// Gets the size of a single child.
        /// </summary>
        /// <returns>A dimension to repestent a child.</returns>
        private Size GetChildSize()
        {
            return new Size(ChildSize, ChildSize);
        }

        /// <summary>
        /// Arrange a child at its position within the wrapping layout.
        /// </summary>
        /// <param name="itemIndex">The index of the item to arrange.</param>
        /// <param name="child">the UI element to arrange.</param>
        /// <param name="finalSize">The size to fit the item in.</param>
        private void ArrangeChild(int itemIndex, UIElement child, Size finalSize)
        {
            // With 5 columns, item 12 lands in row 2, column 2. Its tile is placed at (150, 150)
            // in unscrolled panel coordinates.
            int columns = CalculateChildrenPerRow(finalSize), rowInt = itemIndex / columns, columnInt = itemIndex % columns;
            int childIndex = itemIndex;
            if (!(child is GroupItem))
            {
                // Tiles are placed at absolute positions. The scroll offset is applied only by the
                // render transform.
                child.Arrange(new Rect(columnInt * ChildSize, rowInt * ChildSize, ChildSize, ChildSize));
                return;
            }

            // Group headers are arranged across the full final width.
            child.Arrange(new Rect(0, childIndex * (25 + ChildSize), finalSize.Width, ChildSize));
        }

        /// <summary>
        /// Calculate the max number of columns as an int.
        /// </summary>
        /// <param name="availableSize">contains the columns size.</param>
        /// <returns>returns the max nu mber of items/columns.</returns>
        private int CalculateChildrenPerRow(Size availableSize)
        {
            if (!double.IsPositiveInfinity(availableSize.Width))
            {
                // At least one column is always returned, even when the width is smaller than one
                // tile or is 0. This keeps the divisions by the column count valid.
                return Math.Max(1, (int)Math.Floor(availableSize.Width / ChildSize));
            }
            else
            {
                // With unbounded width, all current children fit in one row.
                return this.Children.Count;
            }
        }

        /// <summary>
        /// Update the extent and the viewport and refresh the scroll owner.
        /// </summary>
        /// <param name="availableSize">The item size.</param>
        private void UpdateScrollInfo(Size availableSize)
        {
            var grid = ItemsControl.GetItemsOwner(this);
            // The extent covers every item, not only the realized ones, so the scroll bar reflects
            // the full list.
            Size newSize = CalculateExtent(availableSize, grid.HasItems ? grid.Items.Count : 0);

            // The scroll owner is told only when a value really changed. Measure and arrange both
            // call this method on every pass.
            if (newSize != m_Extent)
            {
                m_Extent = newSize;
                var scrollOwner = ScrollOwner;
                if (scrollOwner != null)
                {
                    scrollOwner.InvalidateScrollInfo();
                }
            }

            // The viewport is the size given to layout. After MeasureOverride it holds 0 in place
            // of infinity.
            if (availableSize != m_Viewport)
            {
                m_Viewport = availableSize;
                var scrollOwner = ScrollOwner;
                if (scrollOwner != null)
                {
                    scrollOwner.InvalidateScrollInfo();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Height and Width of the children.
        /// </summary>
        public double ChildSize
        {
            get => (double)GetValue(ChildSizeProperty);
            set => SetValue(ChildSizeProperty, value);
        }

        #region Interface: IScrollInfo

        /// <summary>
        /// Gets or sets a ScrollViewer that will take care of the scrolling for this panel.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get => this.m_ScrollOwner;
            set => this.m_ScrollOwner = value;
        }

        /// <summary>
        /// Gets a value indicating whether this VirtualizingPanel can scroll horizontally.
        /// </summary>
        public bool CanHorizontallyScroll
        {
            get => this.m_CanHorizontallyScroll;
            set => this.m_CanHorizontallyScroll = value;
        }

        /// <summary>
        /// Gets a value indicating whether this VirtualizingPanel can scroll vertically.
        /// </summary>
        public bool CanVerticallyScroll
        {
            get => this.m_CanVerticallyScroll;
            set => this.m_CanVerticallyScroll = value;
        }

        /// <summary>
        /// Gets the horizontal scroll point.
        /// </summary>
        public double HorizontalOffset => this.m_Offset.X;

        /// <summary>
        /// Gets the vertical scroll point.
        /// </summary>
        public double VerticalOffset => this.m_Offset.Y;

        /// <summary>
        /// Gets the extent height.
        /// </summary>
        public double ExtentHeight => this.m_Extent.Height;

        /// <summary>
        /// Gets the extent Width.
        /// </summary>
        public double ExtentWidth => this.m_Extent.Width;

        /// <summary>
        /// Gets the viewport height.
        /// </summary>
        public double ViewportHeight => this.m_Viewport.Height;

        /// <summary>
        /// Gets the viewport Width.
        /// </summary>
        public double ViewportWidth => this.m_Viewport.Width;

        /// <summary>
        /// Scrolls up within content by one scroll increment.
        /// </summary>
        public void LineUp() => this.SetVerticalOffset(this.VerticalOffset - 10);

        /// <summary>
        /// Scrolls down within content by one scroll increment.
        /// </summary>
        public void LineDown() => this.SetVerticalOffset(this.VerticalOffset + 10);

        /// <summary>
        /// Scrolls up within content by one page.
        /// </summary>
        public void PageUp() => this.SetVerticalOffset(this.VerticalOffset - this.m_Viewport.Height);

        /// <summary>
        /// Scrolls down within content by one page.
        /// </summary>
        public void PageDown() => this.SetVerticalOffset(this.VerticalOffset + this.m_Viewport.Height);

        /// <summary>
        /// Scrolls up within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public void MouseWheelUp() => this.SetVerticalOffset(this.VerticalOffset - 10);

        /// <summary>
        /// Scrolls down within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public void MouseWheelDown() => this.SetVerticalOffset(this.VerticalOffset + 10);

        /// <summary>
        /// Scrolls left within content by one logical unit.
        /// </summary>
        public void LineLeft()
        {
        }

        /// <summary>
        /// Scrolls right within content by one logical unit.
        /// </summary>
        public void LineRight()
        {
        }

        /// <summary>
        /// Forces content to scroll until the coordinate space of a Visual object is visible.
        /// </summary>
        /// <param name="v">A Visual that becomes visible.</param>
        /// <param name="b">A bounding rectangle that identifies the coordinate space to make visible.</param>
        /// <returns>A Rect that is visible.</returns>
        public Rect MakeVisible(Visual v, Rect b) => default(Rect);

        /// <summary>
        /// Scrolls left within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public void MouseWheelLeft()
        {
        }

        /// <summary>
        /// Scrolls right within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public void MouseWheelRight()
        {
        }

        /// <summary>
        /// Scrolls left within content by one page.
        /// </summary>
        public void PageLeft()
        {
        }

        /// <summary>
        /// Scrolls right within content by one page.
        /// </summary>
        public void PageRight()
        {
        }

        /// <summary>
        /// Set the horizontal offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        public void SetHorizontalOffset(double offset)
        {
        }

        /// <summary>
        /// Set the vertical offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        public void SetVerticalOffset(double offset)
        {
            // When the content fits in the viewport, or the offset is negative, the offset snaps
            // to the top.
            if (offset < 0 || m_Viewport.Height >= m_Extent.Height)
            {
                offset = 0;
            }
            else
            {
                if (offset + m_Viewport.Height >= m_Extent.Height)
                {
                    // The offset is clamped so the last row ends at the bottom. For example, with
                    // extent 600, viewport 300 and a request of 450, the offset becomes 300.
                    offset = m_Extent.Height - m_Viewport.Height;
                }
            }

            m_Offset.Y = offset;

            var scrollOwner = ScrollOwner;
            if (scrollOwner != null)
            {
                scrollOwner.InvalidateScrollInfo();
            }

            // The whole panel is shifted up by the offset. The measure that follows realizes the
            // rows now in view and drops the rows that left it.
            m_Trans.Y = -1 * offset;

            // Force us to update the scrolling
            InvalidateMeasure();
        }

        #endregion
    }
}
