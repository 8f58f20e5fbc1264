/*
 * Extension methods on object that cast their arguments to WPF types and work with rich text. One
 * group moves FlowDocument content in and out as RTF or XAML through TextRange. It uses
 * StoryConverter to turn formatted-text objects into RTF and back, and builds one document from
 * several notes. GetLogicalDescendants and GetLogicalAncestors walk the logical tree and feed most
 * of the other methods. The styling methods first copy each inline's background, foreground and
 * font family into attached cache properties, then overwrite them;
 * RestoreDescendantInlineProperties copies the cached values back. GetPointerAtOffset maps a plain
 * character count onto a TextPointer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using App.Theming;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using FontCatalogs;
using StoryText;

namespace FlowDocumentHelpers
{
    /// <summary>
    /// Every public entry point takes object and casts inside, so passing the wrong type fails with
    /// InvalidCastException at the cast rather than at compile time.
    /// </summary>
    internal static class FlowDocumentExtensions
    {
        /// <summary>
        /// Parses the provided XAML swatch into the inlines of a <see cref="TextBlock" />.  Supported root elements are <see cref="Span" /> and <see cref="Section" />.
        /// </summary>
        internal static void LoadXamlIntoTextBlock(this object target, object swatch)
        {
            // The swatch must be a XAML string; the XmlReader over a StringReader is disposed once
            // the parsed elements have been moved into the TextBlock.
            using (XmlReader reader = XmlReader.Create(new StringReader((string)swatch)))
            {
                object parsed = System.Windows.Markup.XamlReader.Load(reader);
                // A Span root is added whole as one inline, keeping its nested formatting.
                if (parsed is Span span)
                {
                    ((TextBlock)target).Inlines.Add(span);
                    return;
                }

                // Root types other than Span or Section fall through both checks and add nothing
                // to the TextBlock.
                if (parsed is Section section)
                {
                    // GetLogicalDescendants walks depth-first with the parent before its children,
                    // so paragraphs nested in lists or other blocks are also collected, in
                    // document order.
                    var sectionParagraphs = section.GetLogicalDescendants().OfType<Paragraph>().ToList();
                    int pIndex = 1;
                    foreach (var paragraph in sectionParagraphs)
                    {
                        // The post-increment makes the first paragraph skip the separator: three
                        // paragraphs give the sequence paragraph, break, paragraph, break,
                        // paragraph.
                        if (pIndex++ > 1)
                            ((TextBlock)target).Inlines.Add(new LineBreak()); // Add line breaks between paragraphs!
                        ((TextBlock)target).Inlines.AddRange(paragraph.Inlines.ToList());
                    }
                }
            }
        }


        /// <summary>
        /// Replaces the content of a <see cref="FlowDocument"/> with the RTF or XAML content of a stream.
        /// </summary>
        internal static void LoadStreamIntoDocument(this object target, object content, object format)
        {
            if (target == null)
                return;

            var document = (FlowDocument)target;
            // Blocks are cleared before the content is checked, so a null or zero-length stream,
            // or an unrecognised format, leaves an empty document.
            document.Blocks.Clear();

            var range = new TextRange(document.ContentStart, document.ContentEnd);
            if (content != null && ((Stream)content).Length > 0)
            {
                try
                {
                    // The format is matched by exact, case-sensitive string comparison; any value
                    // other than "Rtf" or "Xaml" loads nothing.
                    if ((string)format == "Rtf")
                    {
                        range.Load((Stream)content, DataFormats.Rtf);
                    }
                    else if ((string)format == "Xaml")
                    {
                        range.Load((Stream)content, DataFormats.Xaml);
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// Writes the content of a <see cref="FlowDocument"/> to a stream as RTF or XAML.
        /// </summary>
        internal static void SaveDocumentToStream(this object target, object content, object format)
        {
            if (target == null)
                return;

            var document = (FlowDocument)target;
            var range = new TextRange(document.ContentStart, document.ContentEnd);
            // A null stream returns without writing; the range built above then goes unused.
            if (content == null)
                return;

            try
            {
                if ((string)format == "Rtf")
                {
                    // The third argument asks TextRange to keep text element structure in the
                    // output rather than only the plain formatting.
                    range.Save((Stream)content, DataFormats.Rtf, true);
                }
                else if ((string)format == "Xaml")
                {
                    range.Save((Stream)content, DataFormats.Xaml, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Replaces the content of a <see cref="FlowDocument"/> with the RTF form of a formatted text.
        /// </summary>
        internal static void LoadFormattedText(this object target, object content)
        {
            if (target == null || content == null)
                return;

            var document = (FlowDocument)target;
            document.Blocks.Clear();

            // Content is checked as IFormattedText; blank text leaves the freshly cleared document
            // empty without calling the converter.
            if (string.IsNullOrWhiteSpace(((IFormattedText)content).Text))
                return;

            string rtf = StoryConverter.ExtractFormattedText(content, "Rtf");
            if (string.IsNullOrWhiteSpace(rtf))
                return;

            // The RTF string is turned back into UTF-8 bytes because TextRange.Load reads from a
            // stream, not from a string.
            using (var formatted = new MemoryStream(Encoding.UTF8.GetBytes(rtf)))
            {
                new TextRange(document.ContentStart, document.ContentEnd).Load(formatted, DataFormats.Rtf);
            }
        }


        /// <summary>
        /// Fills a <see cref="FlowDocument"/> with the notes given, headed by a numbered title when more than one note holds text.
        /// </summary>
        internal static void FillDocumentFromNotes(this object target, IEnumerable<IFormattedText> rtfs)
        {
            // Font size and family are set on the document itself so inlines without their own
            // values inherit them.
            if (target == null || rtfs == null)
                return;

            ((FlowDocument)target).Blocks.Clear();
            ((FlowDocument)target).FontSize = 12;
            ((FlowDocument)target).FontFamily = FontCatalog.LegacyFont;

            // Materialising once lets the later count and the loop share one pass over the source,
            // and reuses an array if one was passed.
            var flatNotes = rtfs as IFormattedText[] ?? rtfs.ToArray();
            int totalCount = flatNotes.Length;
            int index = 1;
            int itemsWritten = 0;

            // Headings are shown only when at least two notes carry non-blank text; null entries
            // count as blank.
            bool isDisplayingMultiple = flatNotes.Count(n => !String.IsNullOrWhiteSpace(n?.Text)) > 1;

            foreach (var flat in flatNotes)
            {
                // index advances for every entry, blank or not, so the numbering follows position
                // in the input. For entries [A, blank, B] with totalCount 3, the headings read 1/3
                // and 3/3.
                if (!String.IsNullOrWhiteSpace(flat?.Text))
                {
                    string rtf = StoryConverter.ExtractFormattedText(flat, "Rtf");
                    if (!String.IsNullOrWhiteSpace(rtf))
                    {
                        using (var rtfBuffer = new MemoryStream(Encoding.UTF8.GetBytes(rtf)))
                        {
                            var temp = new FlowDocument();
                            // Each note is parsed into its own scratch document so its blocks can
                            // be margin-adjusted before they join the target.
                            new TextRange(temp.ContentStart, temp.ContentStart).Load(rtfBuffer, DataFormats.Rtf);

                            if (isDisplayingMultiple)
                            {
                                // itemsWritten > 0 asks for a spacer line break above every
                                // heading except the first written note.
                                var headline = CreateNumberedNoteBlock(index, totalCount, itemsWritten > 0);
                                ((FlowDocument)target).Blocks.Add(headline);
                            }

                            // Paragraph margins are zeroed so consecutive notes and headings sit
                            // flush, matching the zero margin of the headings.
                            foreach (var para in temp.Blocks.OfType<Paragraph>())
                                para.Margin = new Thickness(0);
                            ((FlowDocument)target).Blocks.AddRange(temp.Blocks.ToArray());
                        }
                        // Only notes whose conversion produced RTF count as written, so a note
                        // whose converter output is blank does not trigger a spacer on the next
                        // heading.
                        itemsWritten++;
                    }
                }

                index++;
            }
        }

        /// <summary>
        /// Returns the content of a <see cref="FlowDocument"/> in the requested format, together with that format.
        /// </summary>
        internal static (string, string) ExportDocument(this object target, object format)
        {
            // A null document yields an empty string tagged as RTF whatever format was requested.
            if (target == null)
                return (string.Empty, DataFormats.Rtf);

            using (var formatted = new MemoryStream())
            {
                var range = new TextRange(((FlowDocument)target).ContentStart, ((FlowDocument)target).ContentEnd);
                // Whitespace-only content also yields an empty string tagged as RTF, not the
                // requested format.
                if (string.IsNullOrWhiteSpace(range.Text))
                    return (string.Empty, DataFormats.Rtf);

                // The document is always saved as RTF first; other formats are derived from that
                // RTF.
                range.Save(formatted, DataFormats.Rtf);
                var rtf = Encoding.UTF8.GetString(formatted.ToArray());

                // For any format other than "Rtf", the RTF is wrapped in a FlatNote and passed to
                // StoryConverter, which produces the requested format.
                if ((string)format != "Rtf")
                    rtf = StoryConverter.ExtractFormattedText(new FlatNote { Text = rtf, Format = "Rtf" }, (string)format);

                // Return the same format as requested
                return (rtf, (string)format);
            }
        }

        /// <summary>
        /// Adjust text pointer according to character count instead of elements.
        /// </summary>
        internal static TextPointer GetPointerAtOffset(this object target, int count)
        {
            // Aims to shadow GetPositionAtOffset(count, LogicalDirection.Forward) except leveraging
            // logical characters rather than UI elements.

            var document = (FlowDocument)target;
            // itemComplete counts logical characters passed so far: text characters, one per
            // embedded element and two per paragraph end.
            int itemComplete = 0;

            var cursor = document.ContentStart;

            // The loop stops at the document end, so a count beyond the content returns the
            // position at or near ContentEnd.
            while (cursor != null && cursor.CompareTo(document.ContentEnd) < 0)
            {
                // Element starts fall through every branch without counting and the cursor steps
                // past them one symbol at a time.
                var context = cursor.GetPointerContext(LogicalDirection.Forward);

                if (context == TextPointerContext.Text)
                {
                    // Character-wise length
                    int length = cursor.GetTextRunLength(LogicalDirection.Forward);

                    // Whole runs are skipped only while the count lies strictly beyond them;
                    // otherwise the run is walked one character at a time. With count 2 in
                    // "Hello", the counter reaches 1, then 2, then 3 and breaks, leaving the
                    // cursor before the second "l".
                    if (length > 0 && length + itemComplete < count)
                    {
                        itemComplete += length;     // Count lies beyond this run, skip it whole
                        cursor = cursor.GetPositionAtOffset(length);
                        continue;
                    }

                    // Counts the single character about to be stepped over; the step itself
                    // happens at the end of the loop.
                    itemComplete++;
                }
                else if (context == TextPointerContext.EmbeddedElement)
                    itemComplete++;     // Unknown pointer, count as one character...
                else if (context == TextPointerContext.ElementEnd)
                {
                    // At an element end the adjacent forward element is the one closing, so only
                    // closing paragraphs add their two characters; closing runs and spans add
                    // none.
                    if (cursor.GetAdjacentElement(LogicalDirection.Forward) is Paragraph)
                        itemComplete += 2;  // Line break or new paragraph
                }

                // Breaking before the step leaves the cursor just before the character that pushed
                // the total past count.
                if (itemComplete > count) break;    // The pointer is already ahead

                cursor = cursor.GetPositionAtOffset(1, LogicalDirection.Forward);
            }

            // The result can be null if stepping forward fails, which also ends the loop.
            return cursor;
        }

        /// <summary>
        /// Enumerates an element and all of its logical descendants.
        /// </summary>
        internal static IEnumerable<DependencyObject> GetLogicalDescendants(this object parent)
        {
            // Because this is an iterator, the cast and the null check run only when enumeration
            // starts, not when the method is called.
            var root = (DependencyObject)parent;
            if (root == null)
                throw new ArgumentNullException(nameof(parent));

            // Pre-order: the root comes first, then each child's subtree in LogicalTreeHelper
            // order. Non-DependencyObject children such as plain strings are filtered out.
            yield return root;
            foreach (var c in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                foreach (var grandChild in c.GetLogicalDescendants())
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// Enumerates an element and its logical ancestors.
        /// </summary>
        internal static IEnumerable<DependencyObject> GetLogicalAncestors(this object child)
        {
            // As with GetLogicalDescendants, the null check is deferred until the sequence is
            // first enumerated.
            var current = (DependencyObject)child;
            if (current == null)
                throw new ArgumentNullException(nameof(child));

            yield return current;
            // The walk ends when LogicalTreeHelper.GetParent returns null at the top of the
            // logical tree.
            while (current != null)
            {
                yield return current;
                current = LogicalTreeHelper.GetParent(current);
            }
        }

        /// <summary>
        /// Restores the cached colours and fonts of all inlines within the element.
        /// </summary>
        internal static void RestoreDescendantInlineProperties(this object target)
        {
            // Restores every inline below the target, including the target itself if it is an
            // inline; values come from the last Cache call on each inline.
            var enumerator = target.GetLogicalDescendants().OfType<Inline>().ToArray();

            RestoreInlineValues(enumerator);
        }

        /// <summary>
        /// Caches the current values of all inlines, then applies the given colours, typography and hyperlink style.
        /// </summary>
        internal static void ApplyInlineStyles(this object target, object foreground, object markedBackground, object markedForeground, object hyperlinkBrush)
        {
            // Caching happens before any change, so RestoreDescendantInlineProperties can later
            // undo this call. Calling this again re-caches the already styled values.
            var inlines = target.GetLogicalDescendants().OfType<Inline>().ToArray();
            CacheInlineValues(inlines);

            for (int i = 0; i < inlines.Length; i++)
            {
                // Colours depend on each inline's own background or that of an ancestor inline;
                // see ApplyInlineColors.
                ApplyInlineColors(inlines[i], foreground, markedBackground, markedForeground);
                ApplyTypography(inlines[i]);
            }

            // Hyperlinks are styled last so the hyperlink brush overrides the foreground just
            // applied to them.
            ApplyUnderlineToHyperlinks(target, hyperlinkBrush);
        }

        /// <summary>
        /// Caches the current values of all inlines, applies the given colours when high contrast is in use, then typography and hyperlink style.
        /// </summary>
        internal static void ApplyInlineStylesUnlessHighContrast(this object target, object foreground, object markedBackground, object markedForeground, object hyperlinkBrush)
        {
            // Values are cached whether or not colours end up changing, so a later restore always
            // has data.
            var inlines = target.GetLogicalDescendants().OfType<Inline>().ToArray();
            CacheInlineValues(inlines);

            for (int i = 0; i < inlines.Length; i++)
            {
                // Colours are replaced only when ThemeManager reports UseHighContrast as true;
                // typography is applied in both cases.
                if (global::App.Theming.ThemeManager.Instance.UseHighContrast)
                    ApplyInlineColors(inlines[i], foreground, markedBackground, markedForeground);
                ApplyTypography(inlines[i]);
            }

            ApplyUnderlineToHyperlinks(target, hyperlinkBrush);
        }

        /// <summary>
        /// Caches the current values of all inlines, then applies typography and hyperlink style.
        /// </summary>
        internal static void ApplyInlineTypography(this object target, object hyperlinkBrush)
        {
            // Caches then adjusts only super- and subscript font families, leaving colours as they
            // are.
            var inlines = target.GetLogicalDescendants().OfType<Inline>().ToArray();
            CacheInlineValues(inlines);

            for (int i = 0; i < inlines.Length; i++)
                ApplyTypography(inlines[i]);

            ApplyUnderlineToHyperlinks(target, hyperlinkBrush);
        }

        /// <summary>
        /// Sets font size, font family and foreground on all inlines, clears their background and underlines hyperlinks.
        /// </summary>
        internal static void ApplyInlineFontStyle(this object target, double fontSize, object defaultFont, object defaultForecolor, object defaultBackcolor, object accent, object hyperlinkBrush)
        {
            // No values are cached here, so RestoreDescendantInlineProperties cannot undo this
            // call beyond whatever an earlier Apply call cached.
            var enumerator = target.GetLogicalDescendants().OfType<Inline>().ToArray();

            for (int i = 0; i < enumerator.Length; i++)
            {
                var inline = enumerator[i];
                // SetCurrentValue changes the effective value without replacing the property's
                // value source, unlike the SetValue used by the restore path.
                inline.SetCurrentValue(TextElement.FontSizeProperty, fontSize);
                inline.SetCurrentValue(TextElement.FontFamilyProperty, defaultFont);
                inline.SetCurrentValue(TextElement.ForegroundProperty, defaultForecolor);
                // Clearing background means a later ApplyInlineColors will no longer treat these
                // inlines as marked.
                inline.SetCurrentValue(TextElement.BackgroundProperty, null);
                ApplyTypography(inline);
            }

            var hyperlinks = target.GetLogicalDescendants().OfType<Hyperlink>().ToArray();
            for (int i = 0; i < hyperlinks.Length; i++)
                ApplyUnderlineDecoration(hyperlinks[i], hyperlinkBrush);
        }


        /// <summary>
        /// Only a SolidColorBrush counts as a mark; other brush types fall through to the ancestor
        /// check or to plain foreground.
        /// </summary>
        private static void ApplyInlineColors(object target, object foreground, object markedBackground, object markedForeground)
        {
            var inline = (DependencyObject)target;

            // An inline with its own background gets the marked colours for both background and foreground
            if (inline.GetValue(TextElement.BackgroundProperty) is SolidColorBrush)
            {
                inline.SetCurrentValue(TextElement.BackgroundProperty, markedBackground);
                inline.SetCurrentValue(TextElement.ForegroundProperty, markedForeground);
                return;
            }

            // An inline within a coloured span keeps readable text on that background
            var ancestors = target.GetLogicalAncestors().OfType<Inline>().ToArray();
            for (int i = 0; i < ancestors.Length; i++)
            {
                if (ancestors[i].GetValue(TextElement.BackgroundProperty) is SolidColorBrush)
                {
                    inline.SetCurrentValue(TextElement.ForegroundProperty, markedForeground);
                    return;
                }
            }

            // Reached only when neither the inline nor any ancestor inline has a solid background.
            inline.SetCurrentValue(TextElement.ForegroundProperty, foreground);
        }

        private static void ApplyTypography(object target)
        {
            var variants = ((TextElement)target).Typography.Variants;
            // Only exact Superscript or Subscript variants switch the font family to the selected
            // catalogue font; other variants are left alone.
            if (variants == FontVariants.Superscript || variants == FontVariants.Subscript)
                ((DependencyObject)target).SetValue(TextElement.FontFamilyProperty, (object)FontCatalog.SelectedFont);
        }

        /// <summary>
        /// Underlines all hyperlinks within the element in the given brush.
        /// </summary>
        internal static void ApplyUnderlineToHyperlinks(this object target, object brush)
        {
            // The explicit check here throws at the call, before the deferred check inside
            // GetLogicalDescendants would.
            if (target == null)
                throw new ArgumentNullException(nameof(target));

            var hyperlinks = target.GetLogicalDescendants().OfType<Hyperlink>().ToArray();
            for (int i = 0; i < hyperlinks.Length; i++)
                ApplyUnderlineDecoration(hyperlinks[i], brush);
        }

        /// <summary>
        /// Colours a non-empty inline and its children with the given brush and underlines it.
        /// </summary>
        internal static void ApplyUnderlineDecoration(object target, object brush)
        {
            var element = (Inline)target;
            // Insertion positions snap the range onto positions where text could sit, so an inline
            // holding no characters yields an empty range.
            var range = new TextRange(element.ContentStart.GetInsertionPosition(LogicalDirection.Backward),
                element.ContentEnd.GetInsertionPosition(LogicalDirection.Forward));
            if (range.IsEmpty)
                return;

            // Children get a fresh, empty decoration collection so only the outer element draws
            // the underline; the list includes the element itself, which is reset again below.
            var children = target.GetLogicalDescendants().OfType<Inline>().ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                children[i].Foreground = (Brush)brush;
                children[i].TextDecorations = new TextDecorationCollection();
            }

            element.Foreground = (Brush)brush;
            element.TextDecorations = new TextDecorationCollection();

            var underline = new TextDecoration();
            underline.Location = TextDecorationLocation.Underline;
            // The underline pen uses the same brush as the text, one device-independent unit
            // thick.
            underline.Pen = new Pen((Brush)brush, 1D);
            element.TextDecorations.Add(underline);
        }

        /// <summary>
        /// Expects an Inline array; any other type fails at the cast.
        /// </summary>
        private static void CacheInlineValues(object target)
        {
            var container = (Inline[])target;
            for (int i = 0; i < container.Length; i++)
            {
                // The cached background lets RestoreInlineValues put back an explicit null, so
                // unmarked inlines stay unmarked after restore.
                CacheProperty<Brush>(TextElement.BackgroundProperty, Telvozo.MyFamilyTree.TextElementAttachedProperties.CachedBackgroundProperty, container[i]);
                CacheProperty<Brush>(TextElement.ForegroundProperty, Telvozo.MyFamilyTree.TextElementAttachedProperties.CachedForegroundProperty, container[i]);
                CacheProperty<FontFamily>(TextElement.FontFamilyProperty, Telvozo.MyFamilyTree.TextElementAttachedProperties.CachedFontFamilyProperty, container[i]);
            }
        }

        /// <summary>
        /// Restores foreground first; the order among the three properties does not affect the
        /// result, since each uses its own cache.
        /// </summary>
        private static void RestoreInlineValues(object target)
        {
            var container = (Inline[])target;
            for (int i = 0; i < container.Length; i++)
            {
                // A missing cached foreground falls back to black, and a missing background to
                // null; a missing font family leaves the current font.
                RestoreProperty<Brush>(TextElement.ForegroundProperty, Telvozo.MyFamilyTree.TextElementAttachedProperties.CachedForegroundProperty, container[i], Brushes.Black);
                RestoreProperty<Brush>(TextElement.BackgroundProperty, Telvozo.MyFamilyTree.TextElementAttachedProperties.CachedBackgroundProperty, container[i], null);
                RestoreProperty<FontFamily>(TextElement.FontFamilyProperty, Telvozo.MyFamilyTree.TextElementAttachedProperties.CachedFontFamilyProperty, container[i], null);
            }
        }

        /// <summary>
        /// Creates the numbered heading placed above each note when several notes are shown.
        /// </summary>
        internal static Block CreateNumberedNoteBlock(int index, int totalCount, bool spacer)
        {
            // With index 2 and totalCount 3 this gives the localised note label followed by "
            // (2/3)", formatted with the current culture.
            var title = new Run(String.Format(CultureInfo.CurrentCulture, "{0} ({1}/{2})",
                Resources.Notes_Note, index, totalCount));
            title.FontWeight = FontWeights.SemiBold;
            title.FontSize = 12D;
            title.FontFamily = FontCatalog.LegacyFont;

            var heading = new Paragraph(title);
            heading.Margin = new Thickness(0);

            // The spacer is a LineBreak inside the same paragraph, giving a blank line above the
            // title while the margin stays zero.
            if (spacer)
                heading.Inlines.InsertBefore(title, new LineBreak());

            return heading;
        }


        /// <summary>
        /// Copies the live value into the cache property.
        /// </summary>
        internal static void CacheProperty<T>(object live, object cache, object target)
        {
            var fromLive = ((DependencyObject)target).GetValue((DependencyProperty)live);
            // For the reference types used here, Brush and FontFamily, default(T) is null, so the
            // value is copied even when it is null; only value types skip null.
            if (default(T) == null || fromLive != null)
                ((DependencyObject)target).SetValue((DependencyProperty)cache, fromLive);
        }

        /// <summary>
        /// Revert values back to items cached.
        /// </summary>
        internal static void RestoreProperty<T>(object live, object cache, object target, object fallback)
        {
            // SetValue writes a local value, overriding any style or inherited value the live
            // property had.
            var fromCache = ((DependencyObject)target).GetValue((DependencyProperty)cache);
            if (fromCache != null)
                ((DependencyObject)target).SetValue((DependencyProperty)live, fromCache);
            else if (typeof(T) == typeof(Brush))
                ((DependencyObject)target).SetValue((DependencyProperty)live, fallback);
        }
    }
}
