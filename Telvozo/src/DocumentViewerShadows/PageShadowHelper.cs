/*
 * Hides the drop shadows a WPF DocumentViewer draws around its pages and gives each page border an
 * outline brush instead. Setting the attached boolean property to true on a DocumentViewer
 * subscribes a handler to PageViewsChanged, and setting it to false unsubscribes it. Each time the
 * page views change, the handler reads the viewer's grid through stored FieldInfo objects and
 * walks its visual children. Children of the stored page type get the shared outline brush on
 * their border, and both shadow rectangles are made hidden and zero-sized. The brush is static
 * state filled by ApplyOutlineBrush; until that runs, borders receive a null brush.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DocumentViewerShadows
{
	internal abstract class PageShadowHelper
	{
		/// <summary>
		/// Compared by exact Type equality, so subclasses of the page type are not matched.
		/// </summary>
		private static readonly Type pageType;

		private static readonly Type gridType;

		/// <summary>
		/// These reflection fields are typed as object and cast to FieldInfo where read; a null
		/// field skips the lookup that uses it.
		/// </summary>
		private static readonly object gridField;

		private static readonly object childrenField;

		private static readonly object firstShadowField;

		private static readonly object secondShadowField;

		private static readonly object borderField;

		private static SolidColorBrush outlineBrush;

		public static readonly object ShadowsHiddenProperty;

		internal static SolidColorBrush GetOutlineBrush()
		{
			return outlineBrush;
		}

		private static void SetOutlineBrush(object value)
		{
			outlineBrush = (SolidColorBrush)value;
		}

		public static void SetShadowsHidden(object element, bool hidden)
		{
			SetDependencyValue(element, ShadowsHiddenProperty, hidden);
		}

		public static bool GetShadowsHidden(object element)
		{
			return (bool)GetDependencyValue(element, ShadowsHiddenProperty);
		}

		/// <summary>
		/// Ignores non-bool values and any sender that is not a DocumentViewer, so the property has
		/// no effect on other elements.
		/// </summary>
		private static void OnShadowsHiddenChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			object newValue = e.NewValue;
			if (!(newValue is bool))
			{
				return;
			}
			bool hidden = (bool)newValue;
			DocumentViewer viewer = sender as DocumentViewer;
			if (viewer == null)
			{
				return;
			}
			if (hidden)
			{
				AddPageViewsChanged(viewer, new EventHandler(OnPageViewsChanged));
			}
			else
			{
				// A fresh delegate still unsubscribes the earlier one, because delegates to the
				// same static method compare equal.
				RemovePageViewsChanged(viewer, new EventHandler(OnPageViewsChanged));
			}
		}

		private static void OnPageViewsChanged(object sender, object e)
		{
			DocumentViewer viewer = sender as DocumentViewer;
			if (viewer != null)
			{
				HidePageShadowsFor(viewer);
			}
		}

		private static void HidePageShadows(object viewer)
		{
			object grid = gridField != null ? GetFieldValue(gridField, viewer) : null;
			object children = childrenField != null ? ((FieldInfo)childrenField).GetValue(grid) : null;
			VisualCollection visuals = children as VisualCollection;
			if (visuals == null)
			{
				return;
			}
			// Only the direct children of the grid are walked, not deeper descendants.
			VisualCollection.Enumerator enumerator = GetVisualEnumerator(visuals);
			while (enumerator.MoveNext())
			{
				Visual visual = enumerator.Current;
				if (!IsSameType(visual.GetType(), pageType))
				{
					continue;
				}
				Border border = (Border)(borderField != null ? GetFieldValue(borderField, visual) : null);
				if (border != null)
				{
					SetBorderBrush(border, GetOutlineBrushValue());
				}
				Rectangle firstShadow = (Rectangle)(firstShadowField != null ? ((FieldInfo)firstShadowField).GetValue(visual) : null);
				if (firstShadow != null)
				{
					// Hidden still reserves layout space, so width and height are also set to zero
					// to remove that space.
					SetVisibility(firstShadow, Visibility.Hidden);
					SetWidth(firstShadow, 0.0);
					SetHeight(firstShadow, 0.0);
				}
				Rectangle secondShadow = (Rectangle)(secondShadowField != null ? GetFieldValue(secondShadowField, visual) : null);
				if (secondShadow != null)
				{
					SetVisibility(secondShadow, Visibility.Hidden);
					SetWidth(secondShadow, 0.0);
					SetHeight(secondShadow, 0.0);
				}
			}
		}

		internal static void ApplyOutlineBrush()
		{
			// Falls back to DimGray when the resource is missing or is not a SolidColorBrush.
			SolidColorBrush solidColorBrush = TryFindResourceValue(GetCurrentApplication(), Localization3.StringTable.cwao(76554)) as SolidColorBrush;
			if (solidColorBrush == null)
			{
				solidColorBrush = Brushes.DimGray;
			}
			StoreOutlineBrush(solidColorBrush);
		}

		/// <summary>
		/// This and the wrappers below cast their object arguments; wrong types throw
		/// InvalidCastException.
		/// </summary>
		internal static void SetDependencyValue(object a, object b, object c)
		{
			((DependencyObject)a).SetValue((DependencyProperty)b, c);
		}

		internal static object GetDependencyValue(object a, object b)
		{
			return ((DependencyObject)a).GetValue((DependencyProperty)b);
		}

		/// <summary>
		/// Each call adds another subscription, so the same handler added twice runs twice per
		/// change.
		/// </summary>
		internal static void AddPageViewsChanged(object a, object b)
		{
			((DocumentViewerBase)a).PageViewsChanged += (EventHandler)b;
		}

		internal static void RemovePageViewsChanged(object a, object b)
		{
			((DocumentViewerBase)a).PageViewsChanged -= (EventHandler)b;
		}

		internal static void HidePageShadowsFor(object a)
		{
			HidePageShadows(a);
		}

		internal static object GetFieldValue(object a, object b)
		{
			return ((FieldInfo)a).GetValue(b);
		}

		internal static VisualCollection.Enumerator GetVisualEnumerator(object a)
		{
			return ((VisualCollection)a).GetEnumerator();
		}

		/// <summary>
		/// Reference equality of Type objects: an exact match only.
		/// </summary>
		internal static bool IsSameType(Type a, Type b)
		{
			return a == b;
		}

		internal static object GetOutlineBrushValue()
		{
			return GetOutlineBrush();
		}

		internal static void SetBorderBrush(object a, object b)
		{
			((Border)a).BorderBrush = (Brush)b;
		}

		internal static void SetVisibility(object a, Visibility b)
		{
			((UIElement)a).Visibility = b;
		}

		internal static void SetWidth(object a, double b)
		{
			((FrameworkElement)a).Width = b;
		}

		internal static void SetHeight(object a, double b)
		{
			((FrameworkElement)a).Height = b;
		}

		internal static object GetCurrentApplication()
		{
			return Application.Current;
		}

		internal static object TryFindResourceValue(object a, object b)
		{
			return ((Application)a).TryFindResource(b);
		}

		internal static void StoreOutlineBrush(object a)
		{
			SetOutlineBrush(a);
		}

		internal static void RunStartup()
		{
			Startup.Bootstrapper.cwdq();
		}

		internal static object LookupResource(int a)
		{
			return Localization3.StringTable.cwao(a);
		}

		/// <summary>
		/// This overload returns null rather than throwing when the name cannot be resolved.
		/// </summary>
		internal static Type GetTypeByName(object a)
		{
			return Type.GetType((string)a);
		}

		internal static Type ToType(RuntimeTypeHandle a)
		{
			return Type.GetTypeFromHandle(a);
		}

		/// <summary>
		/// Arguments are the property name, property type, owner type and metadata, in that order.
		/// </summary>
		internal static object RegisterAttachedProperty(object a, Type b, Type c, object d)
		{
			return DependencyProperty.RegisterAttached((string)a, b, c, (PropertyMetadata)d);
		}
	}
}
