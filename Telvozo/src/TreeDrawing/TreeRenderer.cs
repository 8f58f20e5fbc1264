/*
 * Draws chart text and chooses the brushes and pens for a family-tree chart, and numbers the
 * current person's ancestors. The two text helpers push the given transforms, draw at the origin
 * and pop the same number. Matrix transforms are kept only when the UI flows right to left. Brush
 * colours come from HSV values derived from generation and index. In high-contrast mode, or while
 * printing or exporting, brushes and pens are instead looked up in the chart's dictionaries by
 * formatted keys.
 */
using App.MathUtilities;
using App.Theming;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using ColorUtilities;
using FamilyTree.Charts;
using FamilyTree.Persistence;
using FamilyTree.Relations;
using Localization3;
using Navigation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace TreeDrawing
{
	internal class TreeRenderer
	{
		/// <summary>
		/// Text is always drawn here, so its placement comes only from the pushed transforms.
		/// </summary>
		internal static readonly Point OriginPoint = new Point(0.0, 0.0);

		internal static void DrawTextWithTransforms(
			DrawingContext drawingContext,
			FormattedText text,
			params Transform[] transforms
		)
		{
			List<Transform> transformList;
			if ( drawingContext == null )
				return;
			// A null transforms array becomes an empty list, so nothing is pushed or popped.
			transformList = transforms?.ToList() ?? new List<Transform>();
			if ( LocalizationManager.CurrentUIFlowDirection != FlowDirection.RightToLeft )
				transformList = transformList.Where(t => !(t is MatrixTransform)).ToList();
			foreach (var transform in transformList)
				drawingContext.PushTransform(transform);
			drawingContext.DrawText(text, OriginPoint);
			// Pops once per pushed transform, leaving the drawing context's stack as it was before
			// the call.
			foreach (var transform in transformList)
				drawingContext.Pop();
		}

		internal static void DrawGeometryWithTransforms(
			DrawingContext drawingContext,
			FormattedText text,
			Brush fill,
			Brush outline,
			params Transform[] transforms
		)
		{
			List<Transform> transformList;
			Geometry geometry;
			if ( drawingContext == null )
				return;
			transformList = transforms?.ToList() ?? new List<Transform>();
			if ( LocalizationManager.CurrentUIFlowDirection != FlowDirection.RightToLeft )
				transformList = transformList.Where(t => !(t is MatrixTransform)).ToList();
			foreach (var transform in transformList)
				drawingContext.PushTransform(transform);
			geometry = text.BuildGeometry(OriginPoint);
			// The 1.0-wide outline is drawn first and the fill over it, so the fill covers the
			// inner half of the stroke.
			drawingContext.DrawGeometry(null, new Pen(outline, 1.0), geometry);
			drawingContext.DrawGeometry(fill, null, geometry);
			foreach (var transform in transformList)
				drawingContext.Pop();
		}

		internal static Brush GetPersonBrush(
			int generation,
			Sex sex
		)
		{
			// Example: generation 3 gives 3*0.06+0.24 = 0.42; generation -10 gives 0.84; from
			// magnitude 12 up, the result clamps to 0.9.
			double saturation = MathHelpers.Clamp(Math.Abs(generation * 0.06) + 0.24, 0.2, 0.9);
			switch ( sex )
			{
				case Sex.Male:
					return new SolidColorBrush(ColorUtilities.ColorExtensions.FromHsv(242, saturation, 0.93));
				case Sex.Female:
					return new SolidColorBrush(ColorUtilities.ColorExtensions.FromHsv(317, saturation, 0.93));
				case Sex.Other:
					return new SolidColorBrush(ColorUtilities.ColorExtensions.FromHsv(32, saturation, 0.93));
			}
			// Sexes without a case here get a light grey.
			return new SolidColorBrush(ColorUtilities.ColorExtensions.FromHsv(0, 0, 0.9));
		}

		internal static Brush GetNodeBrush(
			int generation,
			int index,
			double offset = 0
		)
		{
			// IsActionIdle is true only during print or export, so high-contrast brushes apply on
			// screen only.
			if ( global::App.Theming.ThemeManager.Instance.UseHighContrast && !IsActionIdle() )
			{
				return GetHighContrastBrush(generation, index);
			}
			return GetGenerationBrush(generation, index, offset);
		}

		private static Brush GetGenerationBrush(
			int generation,
			int index,
			double offset = 0
		)
		{
			if ( generation == 0 )
				return new SolidColorBrush(Color.FromRgb(0xdd, 0xdd, 0xdd));
			var saturation = MathHelpers.Clamp(generation * 0.15, 0.25, 0.9);
			// Generation 3 gives 8>>1 = 4; negative generations give (int)0.5 or less, which
			// becomes 0, and then the floor of 1.
			var count = Math.Max((int)Math.Pow(2, generation) >> 1, 1);
			var step = MathHelpers.CeilingModulo(index + 1, count) - 1; // -1 da, weil sonst die unterste Stufe mit dem Anfang der darüberiegenden überlappt
			if ( generation < 0 )
				return new SolidColorBrush(ColorUtilities.ColorExtensions.FromHsv(280 - offset * 80, MathHelpers.Clamp(Math.Abs(generation * 0.1) + 0.12, 0.12, 1.0), 0.99));
			// Indexes below count take the band starting at hue 190; the rest take the band
			// starting at 48.
			if ( index < count )
				return new SolidColorBrush(ColorUtilities.ColorExtensions.FromHsv(190 - step * 105 / count, saturation, 0.93));
			return new SolidColorBrush(ColorUtilities.ColorExtensions.FromHsv(48 - (step + 0.25) * 60 / count, saturation, 1.0));
		}

		private static Brush GetHighContrastBrush(
			int generation,
			int index
		)
		{
			// The slot is clamped to 0..7. Above generation 3 the index is scaled to it:
			// generation 5, index 20 gives floor(160/32) = 5.
			if ( generation >= 0 )
				return FindBrush(string.Format(CultureInfo.InvariantCulture, GetResourceString(263722), MathHelpers.Clamp(generation, 0, 3), MathHelpers.Clamp(generation > 3 ? Math.Floor(index * 8 / Math.Pow(2, generation)) : index, 0.0, 7.0)), false);
			return FindBrush(string.Format(CultureInfo.InvariantCulture, GetResourceString(263704), MathHelpers.Clamp(Math.Abs(generation), 1, 7)), false);
		}

		private static string GetResourceKey(
			object key
		)
		{
			if ( IsActionIdle() )
				return string.Format(CultureInfo.InvariantCulture, GetResourceString(263744), key);
			// Outside print and export, the key must already be a string, or the cast throws.
			return (string)key;
		}

		internal static Brush FindBrush(
			object key,
			bool mapKey = true
		)
		{
			// The dictionary indexer throws if the key is missing.
			if ( mapKey )
				return ChartViewModel.GetBrushDictionary()[GetResourceKey(key)];
			return ChartViewModel.GetBrushDictionary()[(string)key];
		}

		internal static Pen FindPen(
			object key,
			bool mapKey = true
		)
		{
			// Returns a clone, so callers can change the pen without altering the shared
			// dictionary entry.
			if ( mapKey )
				return ChartViewModel.GetPenDictionary()[GetResourceKey(key)].Clone();
			return ChartViewModel.GetPenDictionary()[(string)key].Clone();
		}

		internal static bool IsActionIdle()
		{
			var action = ViewNavigator.Instance.CurrentAction;
			if
			(
				action == ViewNavigator.ActionKind.Print ||
				action == ViewNavigator.ActionKind.ExportImage ||
				action == ViewNavigator.ActionKind.ExportPdf
			)
				return true;
			return false;
		}

		/// <summary>
		/// Numbers ancestors with root 1, father 2n and mother 2n+1. For example, the mother's
		/// father is 6. Generations of 0 or less return an empty dictionary.
		/// </summary>
		internal static Dictionary<int, string> BuildAncestorIds(
			int generations
		)
		{
			var ids = new Dictionary<int, string>();
			var current = new List<Tuple<Person, int>>
			{
				Tuple.Create(FamilyTreeContext.Instance.People.Current, 1)
			};
			var next = new List<Tuple<Person, int>>();
			for ( int generation = 1; generation <= generations; generation++ )
			{
				foreach ( var entry in current )
				{
					string existing;
					// If a number is reached twice, the first person stored keeps it.
					if ( !ids.TryGetValue(entry.Item2, out existing) )
						ids.Add(entry.Item2, entry.Item1.Id);
					var parents = RelationExtensions.GetPeopleByRelationKind9(entry.Item1).ToList();
					if ( parents.Any() )
					{
						Person father = null;
						Person mother = null;
						foreach ( var parent in parents )
						{
							if ( father != null && mother != null )
								break;
							bool fatherSlotFirst;
							// Males take the father slot first unless sexes are reversed, females
							// only when reversed, and other or unknown sexes always do. A second
							// parent for the same slot overflows into the other one.
							switch ( parent.Biology.Sex )
							{
								case Sex.Male:
									fatherSlotFirst = !ChartViewModel.GetReverseSexes();
									break;
								case Sex.Female:
									fatherSlotFirst = ChartViewModel.GetReverseSexes();
									break;
								case Sex.Other:
								case Sex.Unknown:
								case Sex.NotYetKnown:
									fatherSlotFirst = true;
									break;
								default:
									continue;
							}
							if ( fatherSlotFirst )
							{
								if ( father == null )
								{
									father = parent;
								}
								else
								{
									mother = parent;
								}
								continue;
							}
							if ( mother == null )
							{
								mother = parent;
								continue;
							}
							// Here the mother slot is taken, so this parent fills the father slot,
							// replacing any earlier one.
							father = parent;
						}
						if ( father != null )
						{
							next.Add(Tuple.Create(father, entry.Item2 * 2));
						}
						if ( mother != null )
						{
							next.Add(Tuple.Create(mother, entry.Item2 * 2 + 1));
						}
					}
				}
				// Parents gathered in the last pass are never stored, because the loop ends first.
				current.Clear();
				current.AddRange(next);
				next.Clear();
			}
			return ids;
		}

		private static string GetResourceString(
			int id
		)
		{
			return StringTable.cwao(id);
		}
	}
}
