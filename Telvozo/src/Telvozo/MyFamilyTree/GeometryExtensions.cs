/*
 * Copies WPF geometry into a StreamGeometryContext figure by figure, turning each segment into the
 * matching context call with its stroke and smooth-join flags. It also measures a figure's length
 * by summing straight-line distances between successive points. Curved figures are flattened into
 * lines before measuring.
 */
using System.Windows;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
	public static class GeometryExtensions
	{
		internal static void WritePathGeometry(this StreamGeometryContext destination, Geometry source)
		{
			// A PathGeometry is used as is; any other Geometry is converted first so its figures
			// can be walked.
			PathGeometry pathGeometry = source as PathGeometry ?? PathGeometry.CreateFromGeometry(source);
			foreach (PathFigure figure in pathGeometry.Figures)
			{
				destination.WriteFigureSegments(figure);
			}
		}

		internal static void WriteFigureSegments(this StreamGeometryContext destination, PathFigure source)
		{
			// Each figure opens a new figure in the context with its own start point, fill and
			// close flags, before any of its segments are written.
			destination.BeginFigure(source.StartPoint, source.IsFilled, source.IsClosed);

			foreach (var segment in source.Segments)
			{
				if (segment is LineSegment lineSegment)
				{
					destination.LineTo(lineSegment.Point, lineSegment.IsStroked, lineSegment.IsSmoothJoin);
					continue;
				}

				if (segment is BezierSegment bezierSegment)
				{
					destination.BezierTo(bezierSegment.Point1, bezierSegment.Point2, bezierSegment.Point3, bezierSegment.IsStroked, bezierSegment.IsSmoothJoin);
					continue;
				}

				if (segment is QuadraticBezierSegment quadraticBezierSegment)
				{
					destination.QuadraticBezierTo(quadraticBezierSegment.Point1, quadraticBezierSegment.Point2, quadraticBezierSegment.IsStroked, quadraticBezierSegment.IsSmoothJoin);
					continue;
				}

				if (segment is PolyBezierSegment polyBezierSegment)
				{
					destination.PolyBezierTo(polyBezierSegment.Points, polyBezierSegment.IsStroked, polyBezierSegment.IsSmoothJoin);
					continue;
				}

				if (segment is PolyQuadraticBezierSegment polyQuadraticBezierSegment)
				{
					destination.PolyQuadraticBezierTo(polyQuadraticBezierSegment.Points, polyQuadraticBezierSegment.IsStroked, polyQuadraticBezierSegment.IsSmoothJoin);
					continue;
				}

				if (segment is PolyLineSegment polyLineSegment)
				{
					destination.PolyLineTo(polyLineSegment.Points, polyLineSegment.IsStroked, polyLineSegment.IsSmoothJoin);
					continue;
				}

				if (segment is ArcSegment arcSegment)
				{
					destination.ArcTo(arcSegment.Point, arcSegment.Size, arcSegment.RotationAngle, arcSegment.IsLargeArc, arcSegment.SweepDirection, arcSegment.IsStroked, arcSegment.IsSmoothJoin);
					continue;
				}
			}
		}

		/// <summary>
		/// Returns the length of the figure.
		/// </summary>
		/// <returns></returns>
		internal static double GetPathLength(this PathFigure source)
		{
			// A null figure counts as zero length instead of throwing.
			if (source == null) return 0d;

			bool linesOnly = true;
			foreach (PathSegment segment in source.Segments)
			{
				// One curve or arc is enough to require flattening, since only straight pieces can
				// be summed directly, so the scan stops there.
				if (!(segment is PolyLineSegment) && !(segment is LineSegment))
				{
					linesOnly = false;
					break;
				}
			}

			// Flattening replaces curves with line approximations, so lengths of curved figures
			// are approximate.
			PathFigure figure = linesOnly ? source : source.GetFlattenedPathFigure();

			double distance = 0;
			// Distances chain from the previous end point: start (0,0), a line to (3,4) adds 5,
			// then a polyline point (3,10) adds 6, giving 11; a closed figure's closing edge is
			// not added.
			Point lastPoint = figure.StartPoint;
			foreach (PathSegment segment in figure.Segments)
			{
				if (segment is LineSegment lineSegment)
				{
					Point point = lineSegment.Point;
					distance += (point - lastPoint).Length;
					lastPoint = point;
				}
				else if (segment is PolyLineSegment polyLineSegment)
				{
					foreach (Point point in polyLineSegment.Points)
					{
						distance += (point - lastPoint).Length;
						lastPoint = point;
					}
				}
			}
			return distance;
		}
	}
}
