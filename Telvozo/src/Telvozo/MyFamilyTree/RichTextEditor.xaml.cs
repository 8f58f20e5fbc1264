/*
 * Hosts a WPF RichTextBox with a formatting toolbar made of toggle buttons, font and size combo
 * boxes, and colour and highlight drop-downs that share static palettes. Edits that restyle text
 * are bracketed by StartApply, which runs a restore pass over the whole document, and EndApply,
 * which reapplies inline styles using the control's brush properties. A paste opens that pair in
 * the pasting handler and closes it in the TextChanged that follows. After selection, text or
 * command changes, UpdateRichTextToolbar reads the selection and sets the toolbar state under the
 * _synchronizing flag, so those updates are not written back as formatting. ResetDocument and
 * RefreshAll surround outside content loads with a static guard that suspends the TextChanged and
 * SelectionChanged handlers of every instance until RefreshAll runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using FlowDocumentHelpers;
using Helpers;
using Localization3;
using Markup2;
using StoryText;
using Theming2;

namespace Telvozo.MyFamilyTree;

public partial class RichTextEditor : UserControl
{
	/// <summary>
	/// True while the toolbar or a colour drop-down is being set from the selection; the combo box
	/// and colour handlers check it so that showing the selection's state is not applied back to
	/// the text as new formatting.
	/// </summary>
	private bool _synchronizing;
	/// <summary>
	/// Static, so it is shared by every editor instance: while ResetDocument has it set,
	/// TextChanged and SelectionChanged in all editors skip toolbar updates and paste finishing
	/// until RefreshAll clears it.
	/// </summary>
	private static bool _recursionGuard;
	/// <summary>
	/// Re-entry flag for StartApply and EndApply; while either pass runs, a nested call to either
	/// method returns without doing anything.
	/// </summary>
	private bool _applyingStyles;
	/// <summary>
	/// Colour last picked from the foreground list; a click on the combo box face outside its
	/// toggle button applies it again.
	/// </summary>
	private SolidColorBrush _foregroundColor;
	private SolidColorBrush _highlightColor;
	private readonly int _maxRecentColors;
	private readonly int _maxRecentHighlights;
	/// <summary>
	/// Set when a paste is accepted in RichTextBox_Paste and cleared by the next unguarded
	/// TextChanged, which then runs EndApply once the pasted content is in the document.
	/// </summary>
	private bool _pasted;
	/// <summary>
	/// Serves both as the last foreground palette entry and as the fallback when no foreground can
	/// be read, so that fallback selects an entry already in the list.
	/// </summary>
	private static readonly SolidColorBrush NoColor = Brushes.Black;
	/// <summary>
	/// This same instance is the highlight palette's clearing entry; ApplyHighlightColor compares
	/// against it by reference to remove the background instead of painting it.
	/// </summary>
	private static readonly SolidColorBrush Transparent = Brushes.Transparent;
	/// <summary>
	/// Static, so every editor shares this list and any colour appended to it;
	/// FontColorComboBox_DropDownOpened may add one colour beyond these 30 entries.
	/// </summary>
	private static readonly List<SolidColorBrush> RecentForeground = new List<SolidColorBrush>
	{
		new SolidColorBrush(Color.FromRgb(0x51, 0xa7, 0xfa)),
		new SolidColorBrush(Color.FromRgb(0x6f, 0xc0, 0x40)),
		new SolidColorBrush(Color.FromRgb(0xf4, 0xd5, 0x25)),
		new SolidColorBrush(Color.FromRgb(0xf3, 0x8f, 0x1d)),
		new SolidColorBrush(Color.FromRgb(0xed, 0x5c, 0x57)),
		new SolidColorBrush(Color.FromRgb(0xb4, 0x6a, 0xe3)),
		new SolidColorBrush(Color.FromRgb(0x0c, 0x63, 0xc0)),
		new SolidColorBrush(Color.FromRgb(0x0c, 0x88, 0x2a)),
		new SolidColorBrush(Color.FromRgb(0xdc, 0xbe, 0x22)),
		new SolidColorBrush(Color.FromRgb(0xde, 0x69, 0x19)),
		new SolidColorBrush(Color.FromRgb(0xc8, 0x25, 0x12)),
		new SolidColorBrush(Color.FromRgb(0x75, 0x3e, 0x9b)),
		new SolidColorBrush(Color.FromRgb(0x17, 0x4e, 0x86)),
		new SolidColorBrush(Color.FromRgb(0x0f, 0x5b, 0x1a)),
		new SolidColorBrush(Color.FromRgb(0xc4, 0x95, 0x1f)),
		new SolidColorBrush(Color.FromRgb(0xbe, 0x5b, 0x17)),
		new SolidColorBrush(Color.FromRgb(0x86, 0x11, 0x07)),
		new SolidColorBrush(Color.FromRgb(0x5e, 0x32, 0x7d)),
		new SolidColorBrush(Color.FromRgb(0x00, 0x24, 0x51)),
		new SolidColorBrush(Color.FromRgb(0x06, 0x40, 0x0d)),
		new SolidColorBrush(Color.FromRgb(0xa2, 0x75, 0x18)),
		new SolidColorBrush(Color.FromRgb(0x92, 0x45, 0x11)),
		new SolidColorBrush(Color.FromRgb(0x57, 0x06, 0x05)),
		new SolidColorBrush(Color.FromRgb(0x3b, 0x20, 0x4d)),
		new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)),
		new SolidColorBrush(Color.FromRgb(0xcc, 0xcc, 0xcc)),
		new SolidColorBrush(Color.FromRgb(0x99, 0x99, 0x99)),
		new SolidColorBrush(Color.FromRgb(0x66, 0x66, 0x66)),
		new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33)),
		NoColor,
	};
	/// <summary>
	/// Highlight counterpart with 18 entries, trimmed and extended the same way by
	/// FontHighlightColorComboBox_DropDownOpened.
	/// </summary>
	private static readonly List<SolidColorBrush> RecentHighlights = new List<SolidColorBrush>
	{
		new SolidColorBrush(Color.FromRgb(0x01, 0xff, 0xff)),
		new SolidColorBrush(Color.FromRgb(0x00, 0xff, 0x01)),
		new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0x01)),
		new SolidColorBrush(Color.FromRgb(0xff, 0x7f, 0x00)),
		new SolidColorBrush(Color.FromRgb(0xfb, 0x02, 0x00)),
		new SolidColorBrush(Color.FromRgb(0xfb, 0x02, 0x00)),
		new SolidColorBrush(Color.FromRgb(0x81, 0xff, 0xfe)),
		new SolidColorBrush(Color.FromRgb(0x81, 0xff, 0x81)),
		new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0x81)),
		new SolidColorBrush(Color.FromRgb(0xff, 0xc0, 0x80)),
		new SolidColorBrush(Color.FromRgb(0xff, 0x80, 0x81)),
		new SolidColorBrush(Color.FromRgb(0xfe, 0x80, 0xfe)),
		Transparent,
		new SolidColorBrush(Color.FromRgb(0xcc, 0xcc, 0xcc)),
		new SolidColorBrush(Color.FromRgb(0x99, 0x99, 0x99)),
		new SolidColorBrush(Color.FromRgb(0x66, 0x66, 0x66)),
		new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33)),
		new SolidColorBrush(Color.FromRgb(0x00, 0x00, 0x00))
	};
	/// <summary>
	/// Binds two-way by default, so a bound source follows the paragraph direction that
	/// UpdateRichTextToolbar writes here.
	/// </summary>
	public static readonly DependencyProperty SelectedFlowDirectionProperty =
		DependencyProperty.Register("SelectedFlowDirection", typeof(FlowDirection), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(FlowDirection.LeftToRight, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
	public FlowDirection SelectedFlowDirection
	{
		get => (FlowDirection)GetValue(SelectedFlowDirectionProperty);
		set => SetValue(SelectedFlowDirectionProperty, value);
	}
	public static readonly DependencyProperty IsReadOnlyProperty =
		DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(false));
	public bool IsReadOnly
	{
		get => (bool)GetValue(IsReadOnlyProperty);
		set => SetValue(IsReadOnlyProperty, value);
	}
	public static readonly DependencyProperty IsSpellCheckEnabledProperty =
		DependencyProperty.Register("IsSpellCheckEnabled", typeof(bool), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(true));
	public bool IsSpellCheckEnabled
	{
		get => (bool)GetValue(IsSpellCheckEnabledProperty);
		set => SetValue(IsSpellCheckEnabledProperty, value);
	}
	/// <summary>
	/// TextForeground, HighlightBrush, HighlightTextBrush and HyperlinkBrush are what EndApply
	/// passes to the document styling pass, so a change to them shows on the next EndApply.
	/// </summary>
	public static readonly DependencyProperty TextForegroundProperty =
		DependencyProperty.Register("TextForeground", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(SystemColors.ControlTextBrush));
	public Brush TextForeground
	{
		get => (Brush)GetValue(TextForegroundProperty);
		set => SetValue(TextForegroundProperty, value);
	}
	public static readonly DependencyProperty TextBackgroundProperty =
		DependencyProperty.Register("TextBackground", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(SystemColors.ControlBrush));
	public Brush TextBackground
	{
		get => (Brush)GetValue(TextBackgroundProperty);
		set => SetValue(TextBackgroundProperty, value);
	}
	public static readonly DependencyProperty SelectionBrushProperty =
		DependencyProperty.Register("SelectionBrush", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(SystemColors.HighlightBrush));
	public Brush SelectionBrush
	{
		get => (Brush)GetValue(SelectionBrushProperty);
		set => SetValue(SelectionBrushProperty, value);
	}
	public static readonly DependencyProperty SelectionTextBrushProperty =
		DependencyProperty.Register("SelectionTextBrush", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(SystemColors.HighlightTextBrush));
	public Brush SelectionTextBrush
	{
		get => (Brush)GetValue(SelectionTextBrushProperty);
		set => SetValue(SelectionTextBrushProperty, value);
	}
	public static readonly DependencyProperty HighlightBrushProperty =
		DependencyProperty.Register("HighlightBrush", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(SystemColors.HighlightBrush));
	public Brush HighlightBrush
	{
		get => (Brush)GetValue(HighlightBrushProperty);
		set => SetValue(HighlightBrushProperty, value);
	}
	public static readonly DependencyProperty HighlightTextBrushProperty =
		DependencyProperty.Register("HighlightTextBrush", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(SystemColors.HighlightTextBrush));
	public Brush HighlightTextBrush
	{
		get => (Brush)GetValue(HighlightTextBrushProperty);
		set => SetValue(HighlightTextBrushProperty, value);
	}
	// Hyperlinks
	public static readonly DependencyProperty HyperlinkHoverBrushProperty =
		DependencyProperty.Register("HyperlinkHoverBrush", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(SystemColors.HotTrackBrush));
	/// <summary>
	/// Used to underline a link while the mouse is over it; HyperlinkBrush restores the normal
	/// underline on leave.
	/// </summary>
	public Brush HyperlinkHoverBrush
	{
		get => (Brush)GetValue(HyperlinkHoverBrushProperty);
		set => SetValue(HyperlinkHoverBrushProperty, value);
	}
	public static readonly DependencyProperty HyperlinkBrushProperty =
		DependencyProperty.Register("HyperlinkBrush", typeof(Brush), typeof(RichTextEditor),
		new FrameworkPropertyMetadata(Brushes.Blue));
	public Brush HyperlinkBrush
	{
		get => (Brush)GetValue(HyperlinkBrushProperty);
		set => SetValue(HyperlinkBrushProperty, value);
	}

	public RichTextEditor()
	{
		// The maxima are the lengths of the palettes above, so an opening drops only the one
		// colour appended past them.
		_maxRecentColors = 30;
		_maxRecentHighlights = 18;
		InitializeComponent();
		// FontFamily and int items, as UpdateRichTextToolbar selects them.
		FontFamilyComboBox.ItemsSource = FontHelper.GetSystemFontFamilies();
		FontSizeComboBox.ItemsSource = new int[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
		// Both handlers return early while the static recursion guard is set.
		RichTextBox.TextChanged += RichTextBox_TextChanged;
		RichTextBox.SelectionChanged += RichTextBox_SelectionChanged;
		// The pasting handler runs before the content is inserted, so it can replace the data and
		// choose the format.
		DataObject.AddPastingHandler(RichTextBox, RichTextBox_Paste);
		// These events are static; both handlers return early when this editor is not visible.
		ThemeManager.FontChanged += ResetSelection;
		ThemeManager.ThemeChanged += Theme_Changed;
	}

	private void RichTextBox_Paste(object sender, DataObjectPastingEventArgs e)
	{
		// HTML is converted to RTF first, and the event's data object is replaced by one holding
		// only that RTF, so the RTF branch below then selects it.
		if (e.DataObject.GetDataPresent(DataFormats.Html))
		{
			_pasted = true;

			string html = XmlTreeBuilder.ExtractField(e.DataObject.GetData(DataFormats.Html) as string);

			FlatNote note = new FlatNote { Text = html };
			note.Format = StringTable.GetString(19960);
			string rtf = StoryConverter.ExtractFormattedText(note, StringTable.GetString(14098));

			DataObject data = new DataObject();
			data.SetData(DataFormats.Rtf, rtf);
			e.DataObject = data;
		}

		// RTF is preferred over plain text; when neither is present, FormatToApply is left as it
		// was.
		if (e.DataObject.GetDataPresent(DataFormats.Rtf))
		{
			_pasted = true;
			e.FormatToApply = DataFormats.Rtf;
		}
		else if (e.DataObject.GetDataPresent(DataFormats.UnicodeText))
		{
			_pasted = true;
			e.FormatToApply = DataFormats.UnicodeText;
		}

		// StartApply runs the restore pass before the content lands; the matching EndApply runs in
		// RichTextBox_TextChanged after insertion.
		if (_pasted)
		{
			StartApply();
		}
	}

	/// <summary>
	/// Event handler for the hyperlink clicked in the document content. This will open the link.
	/// If the control key is not pressed when the link is clicked, this will do nothing.
	/// </summary>
	/// <param name="sender">The Hyperlink that was clicked</param>
	/// <param name="e">The routedeventargs from the click.</param>
	private void RichTextBoxHyperlink_Click(object sender, RoutedEventArgs e)
	{
		if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
		{
			Hyperlink? link = sender as Hyperlink;
			InternetHelper.NavigateToWebsite(link?.NavigateUri.OriginalString);	// Open the URL that was in the link's NavigateUri property.
		}
	}

	private void RichTextBoxHyperlink_MouseEnter(object sender, MouseEventArgs e)
	{
		if (sender is Hyperlink link)
		{
			link.ForceCursor = true;
			link.Cursor = Cursors.Hand;

			// If the tooltip is a ToolTip object, its Tag receives the link address; tooltips are
			// enabled only while hovering and are switched off again in MouseLeave.
			ToolTip? tooltip = link.ToolTip as ToolTip;

			if (tooltip != null)
			{
				tooltip.Tag = link.NavigateUri.OriginalString;
			}

			ToolTipService.SetIsEnabled(link, true);
			FlowDocumentExtensions.ApplyUnderlineDecoration(link, HyperlinkHoverBrush);
		}
	}

	private void RichTextBoxHyperlink_MouseLeave(object sender, MouseEventArgs e)
	{
		if (sender is Hyperlink link)
		{
			// Undoes MouseEnter: the text cursor returns, the tooltip is switched off, and the
			// underline goes back to the normal hyperlink brush.
			link.ForceCursor = false;
			link.Cursor = Cursors.IBeam;
			ToolTipService.SetIsEnabled(link, false);
			FlowDocumentExtensions.ApplyUnderlineDecoration(link, HyperlinkBrush);
		}
	}

	private void ResetSelection(object sender, EventArgs e)
	{
		if (!IsVisible)
		{
			return;
		}
		// Collapses the selection to an empty range at the document start.
		RichTextBox.Selection.Select(RichTextBox.Document.ContentStart, RichTextBox.Document.ContentStart);
	}

	private void Theme_Changed(object sender, ThemeChangedEventArgs e)
	{
		if (!IsVisible)
		{
			return;
		}
		// A start and end pair with no edit between them reruns the styling pass with the current
		// brush properties; the selection is then collapsed to the start.
		StartApply();
		EndApply();
		RichTextBox.Selection.Select(RichTextBox.Document.ContentStart, RichTextBox.Document.ContentStart);
	}

	private void RichTextBox_SelectionChanged(object sender, RoutedEventArgs e)
	{
		if (_recursionGuard)
		{
			return;
		}
		UpdateRichTextToolbar();
	}

	private void RichTextBox_TextChanged(object sender, TextChangedEventArgs e)
	{
		if (!_recursionGuard)
		{
			// Finishes a paste: the TextChanged raised by the inserted content runs the EndApply
			// that pairs with StartApply in RichTextBox_Paste, and the flag is cleared first so
			// later edits do not repeat it.
			if (_pasted)
			{
				_pasted = false;
				EndApply();
			}
			UpdateRichTextToolbar();
		}
	}

	private void FontFamilyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (_synchronizing)
		{
			return;
		}
		TextSelection selection = RichTextBox.Selection;
		// SelectedValue is one of the FontHelper family items, applied inside the same
		// StartApply/EndApply pair as other styling edits.
		object fontFamily = FontFamilyComboBox.SelectedValue;
		StartApply();
		selection.ApplyPropertyValue(TextElement.FontFamilyProperty, fontFamily);
		EndApply();
	}

	private void FontSizeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (_synchronizing)
		{
			return;
		}
		// The int item is passed in its string form.
		RichTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, FontSizeComboBox.SelectedValue.ToString());
	}

	private void TextForegroundStyleSetterPreviewMouseDown_Handler(object sender, MouseButtonEventArgs e)
	{
		if (_synchronizing)
		{
			return;
		}
		// The clicked item's content is the palette brush itself, so that instance is kept for
		// later reapplication.
		_foregroundColor = (SolidColorBrush)((ComboBoxItem)sender).Content;
		ApplyForegroundColor();
	}

	private void FontColorComboBox_DropDownOpened(object? sender, EventArgs e)
	{
		_synchronizing = true;
		// With the 30-entry palette plus one appended colour, Count is 31, so the appended entry
		// is removed before the current colour is looked up again.
		if (RecentForeground.Count > _maxRecentColors)
		{
			RecentForeground.RemoveAt(RecentForeground.Count - 1);
		}
		// A mixed selection can yield UnsetValue, which is not a SolidColorBrush, so the list and
		// the selected item stay unchanged; a null result falls back to black.
		object sel = GetEffectiveValue(RichTextBox, TextElement.ForegroundProperty, TextElementAttachedProperties.CachedForegroundProperty) ?? NoColor;
		SolidColorBrush? foregroundColor = sel as SolidColorBrush;
		if (foregroundColor != null)
		{
			// Matching by colour rather than by reference reuses the palette instance so that
			// SelectedItem finds it; a colour missing from the palette is appended, e.g. Count
			// goes from 30 to 31.
			SolidColorBrush brush = RecentForeground.FirstOrDefault((SolidColorBrush b) => b.Color == foregroundColor.Color) ?? foregroundColor;
			if (RecentForeground.All((SolidColorBrush b) => b.Color != brush.Color))
			{
				RecentForeground.Add(brush);
			}
			// List<T> raises no change notifications, so the source is cleared and set again to
			// make the combo box show an appended entry.
			FontColorComboBox.ItemsSource = null;
			FontColorComboBox.ItemsSource = RecentForeground;
			FontColorComboBox.SelectedItem = brush;
		}
		_synchronizing = false;
	}

	private void FontColorComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
	{
		// A press inside the drop-down's ToggleButton only opens the list; a press anywhere else
		// on the combo box applies the last picked colour again.
		if (e.OriginalSource is FrameworkElement element && VisualTreeFinder.FindAncestorOfTypeDirect<ToggleButton>(element) != null)
		{
			return;
		}
		ApplyForegroundColor();
	}

	private void TextHighlightingStyleSetterPreviewMouseDown_Handler(object sender, MouseButtonEventArgs e)
	{
		if (_synchronizing)
		{
			return;
		}
		// Same as the foreground handler: the item content is the highlight brush that gets
		// applied.
		_highlightColor = (SolidColorBrush)((ComboBoxItem)sender).Content;
		ApplyHighlightColor();
	}

	private void FontHighlightColorComboBox_DropDownOpened(object? sender, EventArgs e)
	{
		_synchronizing = true;
		// Same trimming as the foreground list: with 18 entries plus one appended, the extra one
		// is dropped here.
		if (RecentHighlights.Count > _maxRecentHighlights)
		{
			RecentHighlights.RemoveAt(RecentHighlights.Count - 1);
		}
		object sel = GetEffectiveValue(RichTextBox, TextElement.BackgroundProperty, TextElementAttachedProperties.CachedBackgroundProperty) ?? Transparent;
		SolidColorBrush? highlightColor = sel as SolidColorBrush;
		if (highlightColor != null)
		{
			SolidColorBrush brush = RecentHighlights.FirstOrDefault((SolidColorBrush b) => b.Color == highlightColor.Color) ?? highlightColor;
			if (RecentHighlights.All((SolidColorBrush b) => b.Color != brush.Color))
			{
				RecentHighlights.Add(brush);
			}
			FontHighlightColorComboBox.ItemsSource = null;
			FontHighlightColorComboBox.ItemsSource = RecentHighlights;
			FontHighlightColorComboBox.SelectedItem = brush;
		}
		_synchronizing = false;
	}

	private void FontHighlightColorComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
	{
		if (e.OriginalSource is FrameworkElement element && VisualTreeFinder.FindAncestorOfTypeDirect<ToggleButton>(element) != null)
		{
			return;
		}
		ApplyHighlightColor();
	}

	private void ApplyForegroundColor()
	{
		StartApply();
		RichTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, _foregroundColor);
		EndApply();
	}

	private void ApplyHighlightColor()
	{
		if (_synchronizing)
		{
			return;
		}
		StartApply();
		RichTextBox.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, _highlightColor);
		// A reference check against the shared Transparent instance: picking that entry clears the
		// local background to null rather than leaving a transparent one.
		if (_highlightColor == Transparent)
		{
			RichTextBox.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, null);
		}
		EndApply();
	}

	/// <summary>
	///  Event handler for command's CanExecute, always allow the command to execute in the rich text box.
	/// </summary>
	private void Command_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		if (sender is RichTextBox rtb)
		{
			// CanExecute is set to true only when the sender is a RichTextBox; other senders leave
			// it unchanged.
			e.CanExecute = true;
		}
	}

	/// <summary>
	/// Event handler for command's Executed to clear the selection's formatting.
	/// </summary>
	private void CommandClearFormatting_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		StartApply();
		// The properties are cleared inside the pair so that the styling pass runs again on the
		// now unformatted text.
		RichTextBox.Selection.ClearAllProperties();
		EndApply();
	}

	/// <summary>
	/// Event handler for command's Executed to toggle superscript button.
	/// </summary>
	private void CommandToggleSuperscript_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		StartApply();
		// Superscript and Subscript share Typography.Variants, so turning one on replaces the
		// other.
		ApplyTypographyVariant(RichTextBox, Typography.VariantsProperty, FontVariants.Superscript, FontVariants.Normal);
		EndApply();
	}

	/// <summary>
	/// Event handler for command's Executed to toggle subscript button.
	/// </summary>
	private void CommandToggleSubscript_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		StartApply();
		ApplyTypographyVariant(RichTextBox, Typography.VariantsProperty, FontVariants.Subscript, FontVariants.Normal);
		EndApply();
	}

	/// <summary>
	/// Event handler for command's Executed to toggle strikethrough button.
	/// </summary>
	private void CommandToggleStrikethrough_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		ToggleTextDecoration(TextDecorations.Strikethrough);
		// The toolbar is refreshed here so the Strikethrough button shows the new state.
		UpdateRichTextToolbar();
	}

	/// <summary>
	/// Event handler for command's Executed to set the selection's direction to left to right.
	/// </summary>
	private void CommandClearDirection_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		((TextRange)RichTextBox.Selection).ApplyPropertyValue(FlowDocument.FlowDirectionProperty, FlowDirection.LeftToRight);
		UpdateRichTextToolbar();
	}

	/// <summary>
	/// Event handler for command's Executed to set the selection's direction to right to left.
	/// </summary>
	private void CommandClearRight_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		((TextRange)RichTextBox.Selection).ApplyPropertyValue(FlowDocument.FlowDirectionProperty, FlowDirection.RightToLeft);
		UpdateRichTextToolbar();
	}

	/// <summary>
	/// Toggles the provided decorations on the selection.
	/// </summary>
	private void ToggleTextDecoration(TextDecorationCollection decorations)
	{
		// A mixed selection gives UnsetValue, which the cast turns into null, so the whole
		// selection receives just the given decorations.
		TextDecorationCollection? textDecorations = RichTextBox.Selection.GetPropertyValue(Inline.TextDecorationsProperty) as TextDecorationCollection;
		TextDecorationCollection result;
		if (textDecorations == null || !textDecorations.Any())
		{
			result = decorations;
		}
		else if (!RemoveDecorations(textDecorations, decorations, out result))
		{
			// For example, with the selection underlined, toggling strikethrough removes nothing
			// from the clone of [Underline], so the result is [Underline, Strikethrough]; toggling
			// again removes it and leaves [Underline].
			result.Add(decorations);
		}
		RichTextBox.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, result);
	}

	// *****************************
	// Helpers
	// *****************************
	/// <summary>
	/// Clears the blocks of the rich text box document. TextChanged and SelectionChanged are ignored until RefreshAll is called.
	/// </summary>
	internal void ResetDocument()
	{
		// This will prevent TextChanged event processed recursively
		_recursionGuard = true;

		var document = RichTextBox.Document;
		// The guard stays set after this returns; RefreshAll must be called to re-enable event
		// handling in every editor.
		document?.Blocks.Clear();
	}

	internal void RefreshAll()
	{
		// Styling and the toolbar update run while the guard is still set; only after them are
		// TextChanged and SelectionChanged handled again.
		EndApply();
		UpdateRichTextToolbar();
		_recursionGuard = false;
	}

	internal void CommitSelection()
	{
		// CommitSelection and RefreshDocument expose StartApply and EndApply so that outside code
		// can bracket its own document edits the same way.
		StartApply();
	}

	internal void RefreshDocument()
	{
		EndApply();
	}

	/// <summary>
	/// Look at the styles on the current selection and update the various toolbar button's UI to match.
	/// This method is called from event handlers when the selection changes, text changes, etc.
	/// </summary>
	internal void UpdateRichTextToolbar()
	{
		// While this is set, the combo box SelectionChanged handlers ignore the values assigned
		// below instead of applying them to the text.
		_synchronizing = true;

		UpdateToggleState(RichTextBox, BoldButton, TextElement.FontWeightProperty, FontWeights.Bold);
		UpdateToggleState(RichTextBox, ItalicButton, TextElement.FontStyleProperty, FontStyles.Italic);

		// Decorations are checked by location rather than by equality (see
		// UpdateDecorationToggle).
		UpdateDecorationToggle(RichTextBox, UnderlineButton, Inline.TextDecorationsProperty, TextDecorations.Underline);
		UpdateDecorationToggle(RichTextBox, StrikethroughButton, Inline.TextDecorationsProperty, TextDecorations.Strikethrough);

		UpdateToggleState(RichTextBox, SubscriptButton, Typography.VariantsProperty, FontVariants.Subscript);
		UpdateToggleState(RichTextBox, SuperscriptButton, Typography.VariantsProperty, FontVariants.Superscript);

		// Direction comes only from the paragraph at the selection start; outside a paragraph it
		// is null, and the direction and alignment buttons keep their state.
		object? paragraphFlowDirection = RichTextBox.Selection.Start?.Paragraph?.GetValue(FrameworkElement.FlowDirectionProperty);
		if (paragraphFlowDirection is FlowDirection valuefd)
		{
			SelectedFlowDirection = valuefd;
			bool right = valuefd == FlowDirection.LeftToRight;
			RtlButton.IsChecked = new bool?(!right);
			LtrButton.IsChecked = new bool?(right);
			// In a right-to-left paragraph the left and right buttons swap targets: RightToLeft
			// makes right false, so AlignLeftButton is checked for TextAlignment.Right and
			// AlignRightButton for TextAlignment.Left.
			UpdateToggleState(RichTextBox, AlignLeftButton, Block.TextAlignmentProperty, right ? TextAlignment.Left : TextAlignment.Right);
			UpdateToggleState(RichTextBox, AlignCenterButton, Block.TextAlignmentProperty, TextAlignment.Center);
			UpdateToggleState(RichTextBox, AlignRightButton, Block.TextAlignmentProperty, right ? TextAlignment.Right : TextAlignment.Left);
			UpdateToggleState(RichTextBox, AlignFullButton, Block.TextAlignmentProperty, TextAlignment.Justify);
		}

		object fontSize = RichTextBox.Selection.GetPropertyValue(TextElement.FontSizeProperty);
		// Mixed sizes give UnsetValue rather than a double and leave the combo box as it is; a
		// size of 10.5 is truncated to 10 to match an int item.
		if (fontSize is double size)
		{
			FontSizeComboBox.SelectedItem = (int)size;
		}

		var fontFamily = GetEffectiveValue(RichTextBox, TextElement.FontFamilyProperty, TextElementAttachedProperties.CachedFontFamilyProperty);
		if (fontFamily is FontFamily family)
		{
			// Only the first name of a fallback list is kept, so a source of "A, B" becomes "A".
			FontFamilyComboBox.SelectedItem = new FontFamily((family.Source.Split(new char[] { ',' })[0]));
		}

		ApplyListStyle();

		_synchronizing = false;
	}

	private void ApplyListStyle()
	{
		// Walks up the logical tree from the selection start; the nearest ListItem decides the
		// state and the walk stops there.
		foreach (DependencyObject ancestor in FlowDocumentExtensions.GetLogicalAncestors(RichTextBox.Selection.Start.Parent))
		{
			if (ancestor is ListItem parentListItem)
			{
				// A ListItem that is not inside a List returns without touching the buttons.
				if (parentListItem.List is null)
				{
					return;
				}

				TextMarkerStyle style = parentListItem.List.MarkerStyle;
				switch (style)
				{
					case TextMarkerStyle.Disc:
					case TextMarkerStyle.Circle:
					case TextMarkerStyle.Square:
					case TextMarkerStyle.Box:
						BulletsButton.IsChecked = new bool?(true);
						NumberingButton.IsChecked = new bool?(false);
						break;
					case TextMarkerStyle.LowerRoman:
					case TextMarkerStyle.UpperRoman:
					case TextMarkerStyle.LowerLatin:
					case TextMarkerStyle.UpperLatin:
					case TextMarkerStyle.Decimal:
						NumberingButton.IsChecked = new bool?(true);
						BulletsButton.IsChecked = new bool?(false);
						break;
					case TextMarkerStyle.None:
					default:
						NumberingButton.IsChecked = new bool?(false);
						BulletsButton.IsChecked = new bool?(false);
						break;
				}
				return;
			}
		}

		// Not in a list item so reset
		BulletsButton.IsChecked = new bool?(false);
		NumberingButton.IsChecked = new bool?(false);
	}

	/// <summary>
	/// Sets the selection's DependencyProperty to the value provided, or to the normal value when the
	/// selection already has the value or its value is mixed.
	/// </summary>
	private static void ApplyTypographyVariant(RichTextBox richTextBox, DependencyProperty dependency, object value, object normalValue)
	{
		// Example: with Normal selected, it is not equal to Superscript, so Superscript is
		// applied; pressing again matches and sets Normal; a mixed selection (UnsetValue) also
		// gets Normal.
		object getValue = richTextBox.Selection.GetPropertyValue(dependency);
		if (getValue != DependencyProperty.UnsetValue && getValue != null && !getValue.Equals(value))
		{
			richTextBox.Selection.ApplyPropertyValue(dependency, value);
			return;
		}
		richTextBox.Selection.ApplyPropertyValue(dependency, normalValue);
	}

	/// <summary>
	/// Reads the cached value from the run at the start of the selection or from its parent span,
	/// falling back to the selection's value of the provided property.
	/// </summary>
	private static object GetEffectiveValue(RichTextBox richTextBox, DependencyProperty dependency, DependencyProperty cachedDependency)
	{
		// Cached values are looked up only when the selection starts inside a Run; a null on the
		// run tries its parent Span, then the selection's own value, which can be UnsetValue when
		// mixed.
		if (richTextBox.Selection.Start?.Parent is Run run)
		{
			object value = run.GetValue(cachedDependency);
			if (value != null)
			{
				return value;
			}
			value = (LogicalTreeHelper.GetParent(run) as Span)?.GetValue(cachedDependency);
			if (value != null)
			{
				return value;
			}
		}
		return richTextBox.Selection.GetPropertyValue(dependency);
	}

	private static void UpdateDecorationToggle(RichTextBox richTextBox, ToggleButton button, DependencyProperty dependency, TextDecorationCollection value)
	{
		TextDecorationCollection? textDecorations = richTextBox.Selection.GetPropertyValue(dependency) as TextDecorationCollection;
		if (textDecorations != null && textDecorations.Any())
		{
			// Matching is by Location only, so any decoration at the underline location counts as
			// underlined, whatever its pen.
			button.IsChecked = new bool?(textDecorations.Any((TextDecoration t) => value.Any((TextDecoration v) => v.Location == t.Location)));
			return;
		}

		// With no decorations on the selection, the parent of the start's text element is checked,
		// e.g. a Run inside an underlined Span.
		object? getValue = ((richTextBox.Selection.Start.Parent as TextElement)?.Parent)?.GetValue(dependency);
		TextDecorationCollection? getParentValue = getValue as TextDecorationCollection;
		if (getParentValue != null && getParentValue.Any())
		{
			button.IsChecked = new bool?(getParentValue.Any((TextDecoration t) => value.Any((TextDecoration v) => v.Location == t.Location)));
			return;
		}
		button.IsChecked = new bool?(false);
	}

	/// <summary>
	/// Extracts the selection's value of the provided property to determine if it matches the provided value
	/// and sets the provided button's IsChecked property to a state matching the result.
	/// </summary>
	private static void UpdateToggleState(RichTextBox richTextBox, ToggleButton button, DependencyProperty dependency, object matchValue)
	{
		object getValue = richTextBox.Selection.GetPropertyValue(dependency);
		// Mixed (UnsetValue) or null values leave the button unchecked.
		bool flag = getValue != DependencyProperty.UnsetValue && getValue != null && getValue.Equals(matchValue);
		button.IsChecked = new bool?(flag);
	}

	private void StartApply()
	{
		if (_applyingStyles)
		{
			return;
		}
		_applyingStyles = true;
		// The flag is set around the pass, so any call to StartApply or EndApply that the pass
		// triggers returns at once.
		FlowDocumentExtensions.RestoreDescendantInlineProperties(RichTextBox.Document);
		_applyingStyles = false;
	}

	private void EndApply()
	{
		if (_applyingStyles)
		{
			return;
		}
		_applyingStyles = true;
		FlowDocumentExtensions.ApplyInlineStylesUnlessHighContrast(RichTextBox.Document, TextForeground, HighlightBrush, HighlightTextBrush, HyperlinkBrush);
		_applyingStyles = false;
	}

	internal static bool RemoveDecorations(TextDecorationCollection source, IEnumerable<TextDecoration> decorations, out TextDecorationCollection result)
	{
		if (decorations == null)
		{
			throw new ArgumentNullException(StringTable.GetString(156638));
		}
		bool removed = false;
		// Clone gives a modifiable copy, so the source collection is left unchanged.
		result = source.Clone();
		foreach (TextDecoration decoration in decorations)
		{
			// The loop runs backwards so that RemoveAt does not shift entries not yet visited;
			// every entry at a matching location is removed, not just the first.
			for (int i = result.Count - 1; i >= 0; i--)
			{
				if (result[i].Location == decoration.Location)
				{
					result.RemoveAt(i);
					removed = true;
				}
			}
		}
		// True when at least one entry was removed; ToggleTextDecoration then applies the reduced
		// copy, and otherwise adds the decorations to it.
		return removed;
	}
}
