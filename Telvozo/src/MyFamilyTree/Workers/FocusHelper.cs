/*
 * Moves keyboard focus and the default-button flag around WPF dialogs, and pushes the text of a
 * focused TextBox into its binding source. The three entry points walk the visual tree through the
 * recursive GetChildOfType enumerator. They route property reads and writes through one-line
 * wrappers that cast an object argument to the needed WPF type. Those wrappers keep no state; the
 * code changes only the global keyboard focus, caret and selection, and each Button's IsDefault
 * flag. Each wrapper casts directly, so an element of the wrong type throws InvalidCastException
 * instead of being skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using MyFamilyTree.Classes;

namespace MyFamilyTree.Workers
{
  internal static class FocusHelper
  {
    #region :: static void CommitFocusedTextBox()
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CommitFocusedTextBox()
    {
      // Only a TextBox that holds keyboard focus is handled; any other focused element, or no
      // focus at all, gives null and ends the call.
      TextBox tb = CountSupportedRequest() as TextBox;
      if (tb == null)
      {
        return;
      }
      //Es soll verhindert werden, dass TextBox-Controls, deren IsVisible-Eigenschaft == false ist bzw..
      //IsEnabled-Eigenschaft == false sind, unnötigerweise einen Update auf ihr Binding durchführen.
      //Wenn die TextBox-Controls invisible bzw. disabled sind, dann steht deren ErrorTemplate sowieso
      // nicht zur Auswertung bereit, sodass es zu keiner separaten Anzeige in der WPF-GUI kommen kann.
      if (!RegisterSupportedRequest(tb))
      {
        return;
      }
      // Disabled boxes are skipped for the same reason as invisible ones.
      if (!RevertSupportedRequest(tb))
      {
        return;
      }
      // A read-only box holds no user edit, so nothing is written back and the selection is left
      // as it is.
      if (AssetSupportedIndexer(tb))
      {
        return;
      }
      // Pushing Text into the source explicitly commits an edit that a LostFocus trigger would
      // otherwise write only when focus leaves the box; a Text without binding gives null and is
      // just skipped.
      object binding = PrepareSupportedIndexer(tb, TextBox.TextProperty);
      if (binding != null)
      {
        ChangeSupportedIndexer(binding);
      }
      // Select(0, 0) clears any selection and puts the caret at the start, also when no binding
      // was found.
      DefineSupportedIndexer(tb, 0, 0);
    }

    #endregion // static void CommitFocusedTextBox()

    #region :: static void FocusFirstTextBoxOrButton(object)
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FocusFirstTextBoxOrButton(object asset)
    {
      // The container is focused first, so focus at least lands on it when no child below
      // qualifies and the container can take focus.
      DeleteSupportedIndexer(asset);
      // The search is depth first in visual-tree order, so the first visible, enabled TextBox wins
      // over any Button, even one that comes earlier in the tree.
      foreach (TextBox tb in GetChildOfType<TextBox>(asset))
      {
        if (!RegisterSupportedRequest(tb))
        {
          continue;
        }
        if (!RevertSupportedRequest(tb))
        {
          continue;
        }
        DeleteSupportedIndexer(tb);
        // The caret goes after the last character: for Text "Ann" the length 3 sets CaretIndex to
        // 3, so typing appends.
        ConcatSupportedIndexer(tb, StopSupportedIndexer(PatchSupportedIndexer(tb)));
        return;
      }
      // Buttons are tried only when no usable TextBox exists; a Button must be visible and
      // Focusable, but its IsEnabled is not checked here.
      foreach (Button b in GetChildOfType<Button>(asset))
      {
        if (!RegisterSupportedRequest(b))
        {
          continue;
        }
        if (!CallSupportedIndexer(b))
        {
          continue;
        }
        DeleteSupportedIndexer(b);
        return;
      }
    }

    #endregion // static void FocusFirstTextBoxOrButton(object)

    #region :: static void FocusDefaultButton(object)
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FocusDefaultButton(object config)
    {
      // The first visible PasswordBox takes focus, and unlike FocusFirstTextBoxOrButton the method
      // then goes on to the buttons.
      foreach (PasswordBox pb in GetChildOfType<PasswordBox>(config))
      {
        if (!RegisterSupportedRequest(pb))
        {
          continue;
        }
        DeleteSupportedIndexer(pb);
        break;
      }
      // Every Button is cleared first, so at most one ends up as default; if no candidate follows,
      // none is default.
      foreach (Button b in GetChildOfType<Button>(config))
      {
        CreateSupportedIndexer(b, false);
      }
      foreach (Button b in GetChildOfType<Button>(config))
      {
        if (!RegisterSupportedRequest(b))
        {
          continue;
        }
        // Buttons with null Content are passed over; the first visible one with content becomes
        // the default that Enter activates.
        if (InterruptSupportedIndexer(b) == null)
        {
          continue;
        }
        CreateSupportedIndexer(b, true);
        return;
      }
    }

    #endregion // static void FocusDefaultButton(object)

    #region :: static IEnumerable<T> GetAllControls<T>(DependencyObject)
    /// <summary>
    /// Yields each descendant of type T in depth-first pre-order: a child comes before its own
    /// descendants, then its later siblings follow, with one nested iterator per tree level.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static IEnumerable<T> GetChildOfType<T>(object ident)
      where T : DependencyObject
    {
      // A null argument passes the cast and gives an empty sequence; a non-DependencyObject
      // throws.
      DependencyObject depObj = (DependencyObject)ident;
      if (depObj == null)
      {
        yield break;
      }
      // The child count is read again on each pass, so it reflects the tree at that step.
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
        T control = child as T;
        if (control != null)
        {
          yield return control;
        }
        foreach (T childControl in GetChildOfType<T>(child))
        {
          yield return childControl;
        }
      }
    }

    #endregion // static IEnumerable<T> GetAllControls<T>(DependencyObject)

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CountSupportedRequest()
    {
      // Null when no element holds keyboard focus.
      return Keyboard.FocusedElement;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RegisterSupportedRequest(object a)
    {
      return ((UIElement)a).IsVisible;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RevertSupportedRequest(object a)
    {
      return ((UIElement)a).IsEnabled;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AssetSupportedIndexer(object a)
    {
      return ((TextBoxBase)a).IsReadOnly;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PrepareSupportedIndexer(object a, object b)
    {
      return ((FrameworkElement)a).GetBindingExpression((DependencyProperty)b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ChangeSupportedIndexer(object a)
    {
      ((BindingExpressionBase)a).UpdateSource();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DefineSupportedIndexer(object a, int b, int c)
    {
      ((TextBox)a).Select(b, c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CalculateSupportedRequest()
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool InvokeSupportedRequest()
    {
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DeleteSupportedIndexer(object a)
    {
      // False when the element cannot take focus, for example when it is not Focusable or not
      // visible.
      return ((UIElement)a).Focus();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PatchSupportedIndexer(object a)
    {
      return ((TextBox)a).Text;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int StopSupportedIndexer(object a)
    {
      return ((string)a).Length;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ConcatSupportedIndexer(object a, int b)
    {
      ((TextBox)a).CaretIndex = b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PostSupportedIndexer(object a)
    {
      return ((IEnumerator)a).MoveNext();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CompareSupportedIndexer(object a)
    {
      ((IDisposable)a).Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CallSupportedIndexer(object a)
    {
      return ((UIElement)a).Focusable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CreateSupportedIndexer(object a, bool b)
    {
      ((Button)a).IsDefault = b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InterruptSupportedIndexer(object a)
    {
      return ((ContentControl)a).Content;
    }
  }
}
