using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using ChartExport;
using ChartLabels;
using FamilyTree.Persistence;
using FanChart;
using Genealogy.Shell;
using Telvozo.Records;
using TreeDrawing;
using ChartModes = ChartViews.ChartViewModel;
using ChartOptions = FamilyTree.Charts.ChartViewModel;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Chart screen: the chart of the current person in the mode of
	/// <see cref="ChartModes.CurrentView"/>, laid out by the program's layout classes
	/// (FamilyChartBuilder: the family chart; AncestorsLogic: the ancestors chart; FanChartModel:
	/// the fan chart) and drawn onto the <see cref="Chart"/> as boxes, lines and wedges, coloured by
	/// TreeRenderer and labelled by PersonLabelFormatter. Clicking a person makes it current.
	/// Print and export go through ChartExporter; File > Print and Ctrl+P print while it is shown.
	/// </summary>
	public partial class ChartScreen : UserControl
	{
		private const double BoxWidth = 140, BoxHeight = 44, Gap = 12, Space = 60, Ring = 70;

		public ChartScreen()
		{
			InitializeComponent();
			OptionsPanel.DataContext = ChartOptions.Instance;
			Chart.MouseLeftButtonUp += OnChartClick;
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

		private Chart Chart
		{
			get { return Viewer.Chart; }
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			AppEventManager.Instance.PrintRequested += OnPrint;
			ApplicationHub.Instance.AddClosing(OnPrint);
			ApplicationHub.Instance.AddSorted(OnRedraw);
			ApplicationHub.Instance.AddMerged(OnRedraw);
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged += OnPeopleChanged;
			ChartModes.Instance.PropertyChanged += OnModeChanged;
			ChartOptions.Instance.PropertyChanged += OnOptionsChanged;
			OnOptionsChanged(null, null);
			Redraw();
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			AppEventManager.Instance.PrintRequested -= OnPrint;
			ApplicationHub.Instance.RemoveClosing(OnPrint);
			ApplicationHub.Instance.RemoveSorted(OnRedraw);
			ApplicationHub.Instance.RemoveMerged(OnRedraw);
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged -= OnPeopleChanged;
			ChartModes.Instance.PropertyChanged -= OnModeChanged;
			ChartOptions.Instance.PropertyChanged -= OnOptionsChanged;
		}

		private void OnPeopleChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ObservableCollectionBase<Person>.Current))
				Redraw();
		}

		private void OnModeChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ChartModes.CurrentView))
				Redraw();
		}

		/// <summary>
		/// In full screen (F11) the chart alone fills the window. The option's change notice has a
		/// hidden name, so any change is followed.
		/// </summary>
		private void OnOptionsChanged(object sender, PropertyChangedEventArgs e)
		{
			OptionsPanel.Visibility = ChartOptions.Instance.IsFullScreen ? Visibility.Collapsed : Visibility.Visible;
		}

		private void OnRedraw(object sender, EventArgs e)
		{
			Redraw();
		}

		private void OnFullScreenClick(object sender, RoutedEventArgs e)
		{
			ChartOptions.Instance.ToggleFullScreen();
		}

		private void OnPrint(object sender, EventArgs e)
		{
			ChartExporter.PrintChart(Viewer);
		}

		private void OnExportPdfClick(object sender, RoutedEventArgs e)
		{
			ChartExporter.ExportChartToPdf(Viewer);
		}

		private void OnExportImageClick(object sender, RoutedEventArgs e)
		{
			ChartExporter.ExportChartToImage(Viewer);
		}

		/// <summary>
		/// A click on a person's box, wedge or label makes that person current (each carries the
		/// person's id), which redraws the chart around it.
		/// </summary>
		private void OnChartClick(object sender, MouseButtonEventArgs e)
		{
			for (FrameworkElement element = e.OriginalSource as FrameworkElement; element != null && element != Chart; element = element.Parent as FrameworkElement)
			{
				Person person = element.Tag is string id ? FamilyTreeContext.Instance.People.Find(id) : null;
				if (person != null)
				{
					FamilyTreeContext.Instance.People.Current = person;
					return;
				}
			}
		}

		private void Redraw()
		{
			Chart.Children.Clear();
			Person person = FamilyTreeContext.Instance.People.Current;
			Size size = new Size();
			if (person != null)
			{
				switch (ChartModes.Instance.CurrentView)
				{
					case ChartModes.ChartMode.AncestorsChart:
						size = DrawAncestorsChart(person);
						break;
					case ChartModes.ChartMode.FanChart:
						size = DrawFanChart(person);
						break;
					default:
						size = DrawFamilyChart(person);
						break;
				}
			}
			// The canvas measures to its set size, which the export and print read.
			Chart.Width = size.Width;
			Chart.Height = size.Height;
			Chart.UpdateChart(true);
		}

		/// <summary>
		/// The person's row (siblings and spouses beside), then as many rows of children and of
		/// parents as the chart's generations allow; the first rows take in non-biological children
		/// and parents where the chart shows them. Parents' rows shrink by 0.9 a generation and
		/// relatives stand at 0.8, the sizes FamilyChartBuilder gives. Rows stand one under the
		/// other, each centred, its groups and nodes side by side.
		/// </summary>
		private Size DrawFamilyChart(Person person)
		{
			FamilyChartBuilder layout = new FamilyChartBuilder();
			FamilyRow primary = layout.CountContext(person, 1.0, 0.8);
			List<FamilyRow> rows = new List<FamilyRow> { primary };
			FamilyRow row = primary;
			for (int i = 0; row != null && i < ChartOptions.Instance.MaxDescendantGenerations; i++)
			{
				List<Person> children = layout.EnableContext(row);
				row = children.Any() ? layout.ComputeContext(children, layout.RateContext(row), 1.0, 0.8, i == 0) : null;
				if (row != null && row.Groups.Any())
					rows.Add(row);
				else
					row = null;
			}
			row = primary;
			double scale = 1.0;
			for (int i = 0; row != null && i < ChartOptions.Instance.MaxAncestorGenerations; i++)
			{
				scale *= 0.9;
				List<Person> parents = layout.InvokeContext(row);
				row = parents.Any() ? layout.RevertContext(parents, layout.WriteContext(row), scale, scale * 0.8, i == 0) : null;
				if (row != null && row.Groups.Any())
					rows.Insert(0, row);
				else
					row = null;
			}

			List<double> widths = new List<double>();
			foreach (FamilyRow familyRow in rows)
			{
				double x = 0;
				foreach (Group group in familyRow.Groups)
				{
					group.Location = new Point(x, 0);
					double nodeX = 0;
					foreach (GroupNode node in group.Nodes)
					{
						node.Location = new Point(nodeX, 0);
						nodeX += BoxWidth * node.Scale + Gap;
					}
					x += nodeX + Space / 2;
				}
				widths.Add(x);
			}
			double width = widths.Max();
			int primaryRow = rows.IndexOf(primary);
			for (int i = 0; i < rows.Count; i++)
				rows[i].Location = new Point(Gap + (width - widths[i]) / 2, Gap + i * (BoxHeight + Space));

			foreach (ChildFamilyConnector connector in layout.ResolveContainer())
			{
				Point from = connector.StartContainer.TopLeft, to = connector.EndContainer.TopLeft;
				from.Offset(BoxWidth * connector.StartContainer.Node.Scale / 2, BoxHeight * connector.StartContainer.Node.Scale);
				to.Offset(BoxWidth * connector.EndContainer.Node.Scale / 2, 0);
				double middle = (from.Y + to.Y) / 2;
				// Simple tree lines run down, across and down; otherwise straight from parent to child.
				Point[] points = connector.DisplaySimpleTreeLines ? new[] { from, new Point(from.X, middle), new Point(to.X, middle), to } : new[] { from, to };
				AddLine(points, connector.ParentChildModifier != ParentChildModifier.Natural);
			}
			foreach (MarriedFamilyConnector connector in layout.RestartContainer())
			{
				NodeContainer left = connector.StartContainer.TopLeft.X < connector.EndContainer.TopLeft.X ? connector.StartContainer : connector.EndContainer;
				NodeContainer right = left == connector.StartContainer ? connector.EndContainer : connector.StartContainer;
				Point from = left.TopLeft, to = right.TopLeft;
				from.Offset(BoxWidth * left.Node.Scale, BoxHeight * left.Node.Scale / 2);
				to.Offset(0, BoxHeight * right.Node.Scale / 2);
				AddLine(new[] { from, to }, connector.Relationship == null || !connector.Relationship.IsCurrent);
			}
			foreach (NodeContainer container in layout.GetNodes())
				AddBox(container, BoxWidth * container.Node.Scale, BoxHeight * container.Node.Scale, primaryRow - rows.IndexOf((FamilyRow)container.Row));
			return new Size(width + 2 * Gap, rows.Count * (BoxHeight + Space) - Space + 2 * Gap);
		}

		/// <summary>
		/// The person, then a column a generation of parent pairs (as many as the ancestors chart's
		/// generations), spaced by the NodeSpace and GroupSpace AncestorsLogic gives; the columns
		/// stand left to right, each centred, and lines join each pair to its child.
		/// </summary>
		private Size DrawAncestorsChart(Person person)
		{
			AncestorsLogic logic = new AncestorsLogic();
			List<AncestorsColumn> columns = new List<AncestorsColumn> { logic.CreateAncestorsColumn(person, 1.0) };
			int lastGeneration = ChartOptions.GetAncestorsGenerations() + 1;
			for (int generation = 1; generation < lastGeneration; generation++)
			{
				AncestorsColumn column = logic.CreateVerticalSpouseColumn(AncestorsLogic.ResolveSchenanigans(columns[generation - 1]), generation, lastGeneration);
				if (column == null)
					break;
				columns.Add(column);
			}

			List<double> heights = new List<double>();
			foreach (AncestorsColumn column in columns)
			{
				double y = 0;
				foreach (Group group in column.Groups)
				{
					group.Location = new Point(0, y);
					double nodeY = 0;
					foreach (GroupNode node in group.Nodes)
					{
						node.Location = new Point(0, nodeY);
						nodeY += NodeHeight(node) + group.NodeSpace;
					}
					y += nodeY - group.NodeSpace + column.GroupSpace;
				}
				heights.Add(y - column.GroupSpace);
			}
			double height = heights.Max();
			for (int i = 0; i < columns.Count; i++)
				columns[i].Location = new Point(Gap + i * (BoxWidth + Space), Gap + (height - heights[i]) / 2);

			foreach (MarriedFamilyChildConnector connector in logic.Connectors.OfType<MarriedFamilyChildConnector>())
			{
				Point from = connector.ChildContainer.TopLeft;
				from.Offset(BoxWidth, NodeHeight(connector.ChildContainer.Node) / 2);
				foreach (NodeContainer parent in new[] { connector.StartContainer, connector.EndContainer }.Where(c => !IsEmpty(c.Node)))
				{
					Point to = parent.TopLeft;
					to.Offset(0, NodeHeight(parent.Node) / 2);
					AddLine(new[] { from, new Point(to.X - Space / 2, from.Y), new Point(to.X - Space / 2, to.Y), to }, false);
				}
			}
			foreach (NodeContainer container in logic.Nodes.Where(c => !IsEmpty(c.Node)))
				AddBox(container, BoxWidth, NodeHeight(container.Node), columns.IndexOf((AncestorsColumn)container.Row));
			return new Size(columns.Count * (BoxWidth + Space) - Space + 2 * Gap, height + 2 * Gap);
		}

		/// <summary>
		/// The person in the middle, the ancestors of FanChartModel's rows in rings over the upper
		/// half (each person's part of the ring shared among its parents) and, below, the spouses
		/// and their children of its spouse rows, coloured by TreeRenderer's fan colours.
		/// </summary>
		private Size DrawFanChart(Person person)
		{
			double radius = Ring * (ChartOptions.GetFanGenerations() + 1);
			Point center = new Point(Gap + radius, Gap + radius);
			// Each person's part of its ring, as start and sweep angle (X and Y), by row key or id.
			Dictionary<string, Point> parts = new Dictionary<string, Point> { { person.Id, new Point(180, 180) } };
			Dictionary<string, int> placed = new Dictionary<string, int>();
			foreach (Tuple<int, int, int, string, string, string, string> row in FanChartModel.BuildAncestorRows().Where(r => r.Item1 < 0))
				parts[row.Item6] = AddWedge(center, -row.Item1, parts, placed, row.Item7, row.Item3, row.Item4, TreeRenderer.GetNodeBrush(-row.Item1, row.Item2));
			parts = new Dictionary<string, Point> { { person.Id, new Point(0, 180) } };
			placed.Clear();
			foreach (Tuple<int, int, int, string, string> row in FanChartModel.BuildSpouseRows().Where(r => parts.ContainsKey(r.Item5)))
				parts[row.Item4] = AddWedge(center, -row.Item1, parts, placed, row.Item5, row.Item3, row.Item4, TreeRenderer.GetNodeBrush(row.Item1, row.Item2));

			Ellipse middle = new Ellipse { Width = 2 * Ring, Height = 2 * Ring, Fill = TreeRenderer.GetNodeBrush(0, 0), Stroke = Brushes.Gray, Tag = person.Id };
			Place(middle, center.X - Ring, center.Y - Ring);
			AddLabel(person, center, Ring * 1.6);
			return new Size(2 * (radius + Gap), 2 * (radius + Gap));
		}

		/// <summary>
		/// One person's wedge in ring <paramref name="ring"/>: the next of <paramref name="count"/>
		/// equal shares of the part (start and sweep angle) of the person it stands for. Returns the
		/// wedge's own part.
		/// </summary>
		private Point AddWedge(Point center, int ring, Dictionary<string, Point> parts, Dictionary<string, int> placed, string of, int count, string personId, Brush fill)
		{
			Point part = parts[of];
			placed.TryGetValue(of + ring, out int index);
			placed[of + ring] = index + 1;
			double sweep = part.Y / count, start = part.X + index * sweep, inner = Ring * ring, outer = inner + Ring;
			PathFigure figure = new PathFigure { StartPoint = OnCircle(center, inner, start), IsClosed = true };
			figure.Segments.Add(new LineSegment(OnCircle(center, outer, start), true));
			figure.Segments.Add(new ArcSegment(OnCircle(center, outer, start + sweep), new Size(outer, outer), 0, sweep > 180, SweepDirection.Clockwise, true));
			figure.Segments.Add(new LineSegment(OnCircle(center, inner, start + sweep), true));
			figure.Segments.Add(new ArcSegment(OnCircle(center, inner, start), new Size(inner, inner), 0, sweep > 180, SweepDirection.Counterclockwise, true));
			Place(new Path { Data = new PathGeometry(new[] { figure }), Fill = fill, Stroke = Brushes.Gray, Tag = personId }, 0, 0);
			Person person = FamilyTreeContext.Instance.People.Find(personId);
			if (person != null)
				AddLabel(person, OnCircle(center, inner + Ring / 2, start + sweep / 2), Ring);
			return new Point(start, sweep);
		}

		private static Point OnCircle(Point center, double radius, double angle)
		{
			return new Point(center.X + radius * Math.Cos(angle * Math.PI / 180), center.Y + radius * Math.Sin(angle * Math.PI / 180));
		}

		private void AddLabel(Person person, Point center, double width)
		{
			PersonLabelFormatter.GetName(person, Chart.DisplayDate, out string name);
			TextBlock label = new TextBlock { Text = name, Width = width, FontSize = 10, TextAlignment = TextAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis, Tag = person.Id };
			Place(label, center.X - width / 2, center.Y - 7);
		}

		/// <summary>
		/// A person's box: the name and the life-dates line the chart options give, in the colour of
		/// the person's sex and generation; the current person's box has a thicker frame.
		/// </summary>
		private void AddBox(NodeContainer container, double width, double height, int generation)
		{
			Person person = container.Node.Person;
			PersonLabelFormatter.GetName(person, Chart.DisplayDate, out string name);
			PersonLabelFormatter.GetLifeDateLines(person, Chart.DisplayDate, out string dates, out string context);
			Border box = new Border
			{
				Width = width,
				Height = height,
				Background = TreeRenderer.GetPersonBrush(generation, person.Sex),
				BorderBrush = Brushes.Gray,
				BorderThickness = new Thickness(container.Node.NodeType == NodeType.Primary ? 3 : 1),
				CornerRadius = new CornerRadius(4),
				Tag = person.Id,
				Child = new TextBlock { Text = string.IsNullOrEmpty(dates) ? name : name + Environment.NewLine + dates, FontSize = 11, TextAlignment = TextAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis, VerticalAlignment = VerticalAlignment.Center }
			};
			Place(box, container.TopLeft.X, container.TopLeft.Y);
		}

		private void AddLine(Point[] points, bool dashed)
		{
			Polyline line = new Polyline { Points = new PointCollection(points), Stroke = Brushes.DimGray, StrokeThickness = ChartOptions.GetConnectorThickness() };
			if (dashed)
				line.StrokeDashArray = new DoubleCollection { 4, 2 };
			Place(line, 0, 0);
		}

		private void Place(UIElement element, double left, double top)
		{
			Canvas.SetLeft(element, left);
			Canvas.SetTop(element, top);
			Chart.Children.Add(element);
		}

		/// <summary>The small nodes of the ancestors chart's last generation take half a box.</summary>
		private static double NodeHeight(Node node)
		{
			return node.NodeType == NodeType.SmallRelated || node.NodeType == NodeType.SmallEmpty ? BoxHeight / 2 : BoxHeight;
		}

		/// <summary>The empty places of missing parents are left blank.</summary>
		private static bool IsEmpty(Node node)
		{
			return node.NodeType == NodeType.Empty || node.NodeType == NodeType.SmallEmpty;
		}
	}
}
