using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree {
    /// <summary>
    /// Extension methods that walk a logical tree and style the text and links of a FlowDocument.
    /// </summary>
    public static class FlowDocumentHelper {
        /// <summary>
        /// Get all <see cref="DependencyObject"/>s in a logical tree by LINQ.
        /// </summary>
        /// <param name="root">Root node</param>
        /// <returns>The collection of <see cref="DependencyObject"/>s in the tree.</returns>
        internal static IEnumerable<DependencyObject> DependencyObjects(this DependencyObject root) {
            // Checked at the first MoveNext, not at the call, because the method is an iterator;
            // the same holds in Ancestors.
            if (root == null) throw new ArgumentNullException($"{nameof(root)} is null.");
            // The root is included in the iteration.
            yield return root;

            // Only logical children that are DependencyObjects are walked; plain strings in the
            // tree are skipped.
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>()) {
                // Traverse the logical children recursively
                foreach (var descendants in child.DependencyObjects())
                    yield return descendants;
            }
        }

        /// <summary>
        /// Gets a <see cref="DependencyObject"/> and all its ancestors in a logical tree.
        /// </summary>
        /// <param name="child">A child node.</param>
        /// <returns>The node itself followed by its ancestors' <see cref="DependencyObject"/>s in the tree.</returns>
        internal static IEnumerable<DependencyObject> Ancestors(this DependencyObject child) {
            if (child == null) throw new ArgumentNullException($"{nameof(child)} is null.");
            // Stops when GetParent returns null, so the last item is the logical root.
            for (; child != null; child = LogicalTreeHelper.GetParent(child))
                yield return child;
        }

        /// <summary>
        /// Sets all text colors of a <see cref="FlowDocument"/> specified.
        /// </summary>
        /// <param name="flowDoc"><see cref="FlowDocument"/> to set all text colors.</param>
        /// <param name="foreground"><see cref="TextElement.Foreground"/> to be applied.</param>
        internal static void SetForeground(this FlowDocument flowDoc, object foreground) {
            if (flowDoc == null) throw new ArgumentNullException($"{nameof(flowDoc)} is null.");
            var range = new TextRange(flowDoc.ContentStart, flowDoc.ContentEnd);
            // An empty document is left untouched.
            if (!range.IsEmpty) range.ApplyPropertyValue(TextElement.ForegroundProperty, foreground);
        }

        /// <summary>
        /// Changes the appearance of the text content in an element by applying a supplied property and value to the text selection.
        /// </summary>
        /// <param name="flowDoc"><see cref="FlowDocument"/> to set all hyperlinks' colors.</param>
        /// <param name="foreground"><see cref="TextElement.Foreground"/> to be applied to all hyperlinks.</param>
        internal static void SetHyperlinkForeground(this FlowDocument flowDoc, object foreground) {
            if (flowDoc == null) throw new ArgumentNullException($"{nameof(flowDoc)} is null.");
            // The hyperlinks are copied to an array before styling, so the loop works on a fixed
            // list while properties are being changed.
            var hyperlink = flowDoc.DependencyObjects().OfType<Hyperlink>().ToArray();
            for (int index = 0; index < hyperlink.Length; index++) {
                SetForeground(hyperlink[index], foreground);
            }
        }

        /// <summary>
        /// Sets <see cref="TextElement.Foreground"/> and <see cref="Hyperlink.NavigateUri"/> to a <see cref="Hyperlink"/>.
        /// </summary>
        /// <param name="hyperlink"><see cref="Hyperlink"/> to set foreground and URI.</param>
        /// <param name="foreground"><see cref="Brush"/> to apply.</param>
        static void SetForeground(object hyperlink, object foreground) {
            // The range is widened to the nearest insertion positions outside the hyperlink, so a
            // link whose own content is empty can still give a non-empty range when neighbouring
            // text is reached.
            var range = new TextRange((hyperlink as TextElement).ContentStart.GetInsertionPosition(LogicalDirection.Backward),
                (hyperlink as TextElement).ContentEnd.GetInsertionPosition(LogicalDirection.Forward));
            if (range.IsEmpty) return;

            // Set TextDecorations
            Run[] run = ((DependencyObject)hyperlink).DependencyObjects().OfType<Run>().ToArray();
            for (int index = 0; index < run.Length; index++) {
                Run item = run[index];
                // See https://stackoverflow.com/questions/661876/how-can-i-programatically-create-wpf-hyperlink-and-add-inlines
                item.Foreground = (Brush)foreground;
                // Each run gets an empty decoration set so that only the hyperlink's own underline
                // below shows, not a second one from the run.
                item.TextDecorations = new TextDecorationCollection();    // to be TextDecorations.Underline for underlined
            }

            // Set foreground
            (hyperlink as TextElement).Foreground = (Brush)foreground;

            (hyperlink as Inline).TextDecorations = new TextDecorationCollection();
            (hyperlink as Inline).TextDecorations = TextDecorations.Underline;

            // The address comes from the link's visible text; if that text does not parse as an
            // absolute or relative URI, the link keeps its old NavigateUri while its colour and
            // underline are still applied.
            if (!Uri.TryCreate(range.Text, UriKind.RelativeOrAbsolute, out Uri uri)) return;

            // Set URI
            (hyperlink as Hyperlink).NavigateUri = uri;
        }
    }
}
