/*
 * Edits one formatted note with a templated WPF control. The template's viewer shows the stored
 * text, and a rich text editor inside a popup changes it. Opening the popup loads Value into the
 * editor. Closing it writes the editor's text and format back into that same Value object, unless
 * the control is read-only, and then clears the editor. The editor is not a template part: it is
 * found lazily inside the note content control's presented data template. A summary viewer is
 * refreshed after every load or save.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Telvozo.MyFamilyTreeLocalization.Properties;
using FlowDocumentHelpers;

namespace Telvozo.MyFamilyTree
{
    /// <exclude />
    [TemplatePart(Name = PART_Summary, Type = typeof(RichTextViewer))]
    [TemplatePart(Name = PART_TextEditor, Type = typeof(RichTextEditor))]
    [TemplatePart(Name = PART_NoteControl, Type = typeof(ContentControl))]
    [TemplatePart(Name = PART_Popup, Type = typeof(TogglePopup))]
    public class FormattedSingleFlatNoteEditor : Control
    {
        /// <summary>
        /// These names must match the named elements in the control template, because
        /// GetTemplateChild looks them up by these strings.
        /// </summary>
        private const string PART_TextEditor = "PART_TextEditor";

        private const string PART_NoteControl = "PART_NoteControl";

        private const string PART_Popup = "PART_Popup";

        private const string PART_Summary = "PART_Summary";

        /// <summary>
        /// Stays null until UpdateAdornerLayer finds the editor in the rendered data template; once
        /// set, it is never looked up again.
        /// </summary>
        private RichTextEditor textEditor;
        private RichTextViewer summary;

        public static readonly DependencyProperty IsReadOnlyProperty
            = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(FormattedSingleFlatNoteEditor),
                new FrameworkPropertyMetadata(false));
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public static readonly DependencyProperty IsSpellCheckEnabledProperty
            = DependencyProperty.Register(nameof(IsSpellCheckEnabled), typeof(bool), typeof(FormattedSingleFlatNoteEditor),
                new FrameworkPropertyMetadata(true));
        public bool IsSpellCheckEnabled
        {
            get { return (bool)GetValue(IsSpellCheckEnabledProperty); }
            set { SetValue(IsSpellCheckEnabledProperty, value); }
        }

        public static readonly DependencyProperty MinViewerHeightProperty
            = DependencyProperty.Register("MinViewerHeight", typeof(double), typeof(FormattedSingleFlatNoteEditor),
                new FrameworkPropertyMetadata((double)22));
        public double MinViewerHeight
        {
            get { return (double)GetValue(MinViewerHeightProperty); }
            set { SetValue(MinViewerHeightProperty, value); }
        }

        public static readonly DependencyProperty MaxViewerHeightProperty
            = DependencyProperty.Register("MaxViewerHeight", typeof(double), typeof(FormattedSingleFlatNoteEditor),
                new FrameworkPropertyMetadata((double)22));
        public double MaxViewerHeight
        {
            get { return (double)GetValue(MaxViewerHeightProperty); }
            set { SetValue(MaxViewerHeightProperty, value); }
        }

        /// <summary>
        /// Binds two-way by default, but saving changes the Text and Format of the existing object
        /// rather than assigning a new one, so a save does not raise ValueChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty
            = DependencyProperty.Register(nameof(Value), typeof(IFormattedText), typeof(FormattedSingleFlatNoteEditor),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ValueChanged));

        public IFormattedText Value
        {
            get { return (IFormattedText)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        /// <summary>
        /// Casts both old and new values to FlatNote before handing them to the instance handler.
        /// </summary>
        static void ValueChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is FormattedSingleFlatNoteEditor editor)
                editor.OnValueChanged((FlatNote)e.OldValue, (FlatNote)e.NewValue);
        }
        /// <summary>
        /// The save must come before the load, because UpdateContent resets the editor document and
        /// would otherwise discard edits made against the old note. The load uses the current
        /// Value.
        /// </summary>
        protected virtual void OnValueChanged(FlatNote oldValue, FlatNote newValue)
        {
            // if the editor is visible, keep the pending edits of the old value
            if (textEditor != null && textEditor.IsVisible)
                SaveContent(oldValue);

            UpdateContent(Value);
        }

        /// <summary>
        /// Makes the control pick up its default themed style, which supplies the template and its
        /// parts.
        /// </summary>
        static FormattedSingleFlatNoteEditor() => DefaultStyleKeyProperty.OverrideMetadata(typeof(FormattedSingleFlatNoteEditor),
            new FrameworkPropertyMetadata(typeof(FormattedSingleFlatNoteEditor)));

        public FormattedSingleFlatNoteEditor() { }

        /// <summary>
        /// Reloads the editor from Value on each opening, so it starts from the stored text and not
        /// from an earlier editing session.
        /// </summary>
        void PopupMenu_Opened(object sender, EventArgs e) => UpdateContent(Value);

        /// <summary>
        /// Commits edits on close only when there is a note and editing is allowed; the editor is
        /// reset either way.
        /// </summary>
        void PopupMenu_Closed(object sender, EventArgs e)
        {
            if (Value != null && !IsReadOnly)
                SaveContent(Value);

            if (textEditor != null)
            {
                textEditor.ResetDocument();
                textEditor.RefreshAll();
            }
        }

        /// <summary>
        /// Tries to resolve the editor first, since it may not exist until the popup content is
        /// rendered; if it is still null, only the viewer is refreshed.
        /// </summary>
        void UpdateContent(IFormattedText content)
        {
            UpdateAdornerLayer();

            //update TextEditor
            if (textEditor != null)
            {
                textEditor.ResetDocument();
                FlowDocumentExtensions.LoadFormattedText(textEditor.RichTextBox.Document, content);
                textEditor.RefreshAll();
            }

            UpdateViewer(content);
        }

        /// <summary>
        /// Exports the editor document as a text and format pair and stores both on the given
        /// object, so every holder of that reference sees the change. The viewer then re-renders
        /// from the updated content.
        /// </summary>
        void SaveContent(IFormattedText content)
        {
            UpdateAdornerLayer();

            if (textEditor != null && content != null)
            {
                textEditor.CommitSelection();
                var (text, format) = FlowDocumentExtensions.ExportDocument(textEditor.RichTextBox.Document, "");
                content.Text = text;
                content.Format = format;
                textEditor.RefreshDocument();
            }

            UpdateViewer(content);
        }

        /// <summary>
        /// Does nothing before OnApplyTemplate has found the viewer. BeginUpdate and EndUpdate
        /// bracket the reload.
        /// </summary>
        void UpdateViewer(IFormattedText content)
        {
            //update TextViewer
            if (summary != null)
            {
                summary.BeginUpdate();
                FlowDocumentExtensions.LoadFormattedText(summary.FlowDocumentViewer.Document, content);
                summary.EndUpdate();
            }
        }

        /// <summary>
        /// Returns at once once the editor is known. If the content control has no visual child
        /// yet, the field stays null and the lookup is retried on the next load or save.
        /// </summary>
        void UpdateAdornerLayer()
        {
            if (textEditor != null) return;

            // FindResource throws if no resource with this key is reachable from the control.
            var dataTemplate = (System.Windows.DataTemplate)this.FindResource("CachedDataTemplate");
            ContentControl contentCtr = (ContentControl)this.GetTemplateChild(PART_NoteControl);
            if (contentCtr is null) return;
            int childrendCount = VisualTreeHelper.GetChildrenCount(contentCtr);
            if (childrendCount > 0)
            {
                // The first visual child is the presenter that hosts the data template, and
                // FindName needs that presenter as the template's owner.
                var contentPresenter = (ContentPresenter)VisualTreeHelper.GetChild(contentCtr, 0);
                textEditor = (RichTextEditor)dataTemplate.FindName("TheRichTextEditor", contentPresenter);
            }
        }

        /// <summary>
        /// Runs whenever the template is applied: it hooks the popup's open and close events, finds
        /// the viewer, and shows the current Value.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //init popup with event handler
            if (GetTemplateChild(PART_Popup) is TogglePopup popupMenu)
            {
                popupMenu.Opened += PopupMenu_Opened;
                popupMenu.Closed += PopupMenu_Closed;
            }

            //init viewer
            if (GetTemplateChild(PART_Summary) is RichTextViewer)
                summary = (RichTextViewer)GetTemplateChild(PART_Summary);

            this.UpdateViewer(Value);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Gives the control a localized accessible name through a custom automation peer.
            return new CustomNameAutomationPeer(this, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Control_NoteEditor);
        }
    }
}
