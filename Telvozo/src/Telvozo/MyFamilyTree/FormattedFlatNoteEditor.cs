/*
 * Edits a FlatNoteCollection one note at a time in a rich text editor hosted in a popup, while a
 * viewer shows all notes as a summary. The popup's Opened and Closed events and four routed
 * commands all drive the same cycle: SaveNoteEditorValue exports the editor's document into the
 * collection's current note, the collection's contents or Index change, and SetNoteEditorValue
 * reloads the editor from the note that is now current. Both the save and load paths end in
 * ViewSummary, which refreshes the Status text and the summary document. The editor sits inside a
 * data template, so FindTextEditor looks it up lazily and caches it in a field shared by every
 * method.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FlowDocumentHelpers;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Represents a control used to navigate and modify a collection of <see cref="FlatNote"/> objects with formatting features.
    /// </summary>
    [TemplatePart(Name = PART_NoteControl, Type = typeof(ContentControl))]
    [TemplatePart(Name = PART_TextEditor, Type = typeof(RichTextEditor))]
    [TemplatePart(Name = PART_Popup, Type = typeof(TogglePopup))]
    [TemplatePart(Name = PART_Summary, Type = typeof(RichTextViewer))]
    public class FormattedFlatNoteEditor : Control
    {
        #region "PART Members"
        private const string PART_TextEditor = nameof(PART_TextEditor);
        private const string PART_NoteControl = nameof(PART_NoteControl);
        private const string PART_Popup = nameof(PART_Popup);
        private const string PART_Summary = nameof(PART_Summary);

        /// <summary>
        /// Cached by FindTextEditor once the template content exists; it stays null until then, and
        /// every save or load quietly skips the editor while it is null.
        /// </summary>
        private RichTextEditor editor { get; set; }
        /// <summary>
        /// Assigned in OnApplyTemplate; while it is null, ViewSummary still updates Status but
        /// leaves the summary document alone.
        /// </summary>
        private RichTextViewer summary { get; set; }

        #endregion

        #region "Dependency Properties"
        /// <summary>
        /// The <see cref="DependencyProperty"/> object for controlling whether the input control is read only.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(FormattedFlatNoteEditor), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// The <see cref="DependencyProperty"/> object for controlling whether the spell check is enabled.
        /// </summary>
        public static readonly DependencyProperty IsSpellCheckEnabledProperty = DependencyProperty.Register(nameof(IsSpellCheckEnabled), typeof(bool), typeof(FormattedFlatNoteEditor), (new FrameworkPropertyMetadata(true)));
        /// <summary>
        /// The <see cref="DependencyProperty"/> object for the flat note to be edited.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(FlatNoteCollection), typeof(FormattedFlatNoteEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
        /// <summary>
        /// The <see cref="DependencyProperty"/> object for the flat note editor control status.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register(nameof(Status), typeof(string), typeof(FormattedFlatNoteEditor));
        #endregion

        #region "Property Wrappers"
        /// <summary>
        /// Gets and sets whether the spell check is enabled.
        /// </summary>
        public bool IsSpellCheckEnabled
        {
            get => (bool)GetValue(IsSpellCheckEnabledProperty);
            set => SetValue(IsSpellCheckEnabledProperty, value);
        }
        /// <summary>
        /// Gets and sets whether the editor is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
        /// <summary>
        /// Gets or sets the flat note collection used in the flat note editor.
        /// </summary>
        public FlatNoteCollection Value
        {
            get => (FlatNoteCollection)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
        /// <summary>
        /// Static property-changed callback that forwards old and new collections to the
        /// overridable instance method; a value that is not a FlatNoteCollection arrives there as
        /// null.
        /// </summary>
        private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor)
            {
                editor.OnValueChanged(e.OldValue as FlatNoteCollection, e.NewValue as FlatNoteCollection);
            }
        }
        /// <summary>
        /// Invoked when the <see cref="ValueProperty"/> changes.
        /// </summary>
        protected virtual void OnValueChanged(FlatNoteCollection oldValue, FlatNoteCollection newValue)
        {
            // The outgoing collection's current note is saved only while the editor is visible, so
            // text typed for the old collection is written back to it before the editor is
            // reloaded.
            var editor = this.editor;
            if (editor is object && editor.IsVisible)
            {
                SaveNoteEditorValue(oldValue);
            }

            var value = this.editor;
            // When the editor is showing and the new collection has no notes, one blank note is
            // added so there is a current note to edit; inside this callback Value already returns
            // the new collection.
            if (value is object && value.IsVisible && newValue is object && !newValue.FlatNotes.Any())
            {
                var notes = Value;
                notes.Add(new FlatNote() { Format = FormattedTextHExtensionMethods.FormatString });
            }

            // Loads the new current note into the editor and refreshes the summary, whether or not
            // the editor could be found.
            SetNoteEditorValue(Value);
        }
        /// <summary>
        /// Gets and sets the flat note editor control status.
        /// </summary>
        public string Status
        {
            get => (string)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }
        #endregion

        #region "Commands"
        /// <summary>
        /// Represents a command that inserts a new <see cref="FlatNote"/> into the collection.
        /// </summary>
        public static RoutedCommand AddNoteCommand { get; private set; }
        /// <summary>
        /// Represents a command that removes the selected <see cref="FlatNote"/> from the collection.
        /// </summary>
        public static RoutedCommand RemoveNoteCommand { get; private set; }
        /// <summary>
        /// Represents a command that selects the next <see cref="FlatNote"/> in the collection.
        /// </summary>
        public static RoutedCommand NextNoteCommand { get; private set; }
        /// <summary>
        /// Represents a command that selects the previous <see cref="FlatNote"/> in the collection.
        /// </summary>
        public static RoutedCommand PreviousNoteCommand { get; private set; }

        #region " Initializer Private Methods for Commands"
        /// <summary>
        /// Runs once from the static constructor; class command bindings apply to every instance,
        /// and the handlers get that instance as sender.
        /// </summary>
        private static void Init_Commands()
        {
            AddNoteCommand = new RoutedCommand("AddNote", typeof(FormattedFlatNoteEditor));
            RemoveNoteCommand = new RoutedCommand("RemoveNote", typeof(FormattedFlatNoteEditor));
            NextNoteCommand = new RoutedCommand("NextNote", typeof(FormattedFlatNoteEditor));
            PreviousNoteCommand = new RoutedCommand("PreviousNote", typeof(FormattedFlatNoteEditor));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedFlatNoteEditor), new CommandBinding(AddNoteCommand, OnAddCommandExecuted, OnAddCommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedFlatNoteEditor), new CommandBinding(RemoveNoteCommand, OnRemoveCommandExecuted, OnRemoveCommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedFlatNoteEditor), new CommandBinding(NextNoteCommand, OnNextCommandExecuted, OnNextCommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedFlatNoteEditor), new CommandBinding(PreviousNoteCommand, OnPreviousCommandExecuted, OnPreviousCommandCanExecute));
        }

        #endregion
        #region " Private Execution Methods for Commands"
        private static void OnAddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor)
            {
                // Adding needs a collection and a writable editor; there is no upper limit on the
                // number of notes.
                e.CanExecute = !editor.IsReadOnly && editor.Value is object;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        private static void OnRemoveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor && !editor.IsReadOnly && editor.Value is object)
            {
                // If FlatNotes is null the lifted comparison yields false, so removal is disabled
                // rather than throwing.
                e.CanExecute = editor.Value.FlatNotes?.Count > 0;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        private static void OnNextCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor && editor.Value is object)
            {
                // Navigation ignores IsReadOnly. With 3 notes and Index 1, 1 < 2 enables Next; at
                // Index 2 it is disabled.
                e.CanExecute = editor.Value.FlatNotes.Count > 1 && editor.Value.Index < editor.Value.FlatNotes.Count - 1;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        private static void OnPreviousCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor && editor.Value is object)
            {
                // Enabled only when there is a note before the current one, e.g. Index 1 of 3, but
                // not at Index 0.
                e.CanExecute = editor.Value.FlatNotes.Count > 1 && editor.Value.Index > 0;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        private static void OnAddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor)
            {
                // The text being edited is saved into the current note first, so it is not lost
                // when the editor is reloaded after the add.
                editor.SaveNoteEditorValue(editor.Value);
                var value = new FlatNote() { Format = FormattedTextHExtensionMethods.FormatString };
                editor.Value.Add(value);
                // Reloads from whichever note the collection reports as current after the Add.
                editor.SetNoteEditorValue(editor.Value);
            }
        }
        private static void OnRemoveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Confirmation is asked before anything else; any answer other than Yes leaves the
            // collection unchanged.
            if (MessageBox.WPFMessageBox.Show(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_ConfirmDeleteNote, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Delete, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
            {
                return;
            }
            if (sender is FormattedFlatNoteEditor editor && editor.Value is object)
            {
                // The last remaining note is blanked rather than removed, so this command never
                // empties the collection.
                if (editor.Value.Count == 1)
                {
                    editor.Value.Current.Text = string.Empty;
                    editor.Value.Current.Format = FormattedTextHExtensionMethods.FormatString;
                }
                else
                {
                    editor.Value.Remove(editor.Value.Current);
                }
                // No save precedes this reload because the current note has just been cleared or
                // discarded.
                editor.SetNoteEditorValue(editor.Value);
            }
        }
        private static void OnPreviousCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor && editor.Value is object)
            {
                // Saving before the index moves writes the edits into the note being left; for
                // example, from Index 2 the text goes to note 2, and then note 1 is loaded.
                editor.SaveNoteEditorValue(editor.Value);
                var value = editor.Value.Index - 1;
                editor.Value.Index = value;
                editor.SetNoteEditorValue(editor.Value);
            }
        }
        private static void OnNextCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is FormattedFlatNoteEditor editor && editor.Value is object)
            {
                editor.SaveNoteEditorValue(editor.Value);
                var value = editor.Value.Index + 1;
                editor.Value.Index = value;
                editor.SetNoteEditorValue(editor.Value);
            }
        }
        #endregion
        #endregion

        #region "Constructors"
        /// <summary>
        /// Creates an instance of the <see cref="FormattedFlatNoteEditor"/> class.
        /// </summary>
        public FormattedFlatNoteEditor()
        {
        }

        static FormattedFlatNoteEditor()
        {
            // Points the default style key at this type so the theme's style and template apply,
            // then registers the commands once for the class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FormattedFlatNoteEditor), new FrameworkPropertyMetadata(typeof(FormattedFlatNoteEditor)));
            Init_Commands();
        }
        #endregion

        #region "Event Handlers"
        /// <summary>
        /// On close, edits are saved only for a writable, non-empty collection; the editor is then
        /// reset so the next open starts from a fresh document.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            if (Value is object && Value.FlatNotes.Any() && !IsReadOnly)
            {
                SaveNoteEditorValue(Value);
            }
            editor?.ResetDocument();
            editor?.RefreshAll();
        }
        private void OnOpened(object sender, EventArgs e)
        {
            // Opening a writable, empty collection adds a blank note first, so the editor always
            // has a current note to load in that case.
            if (Value is object && !Value.FlatNotes.Any() && !IsReadOnly)
            {
                Value.Add(new FlatNote() { Format = FormattedTextHExtensionMethods.FormatString });
            }
            SetNoteEditorValue(Value);
        }

        private void SetNoteEditorValue(FlatNoteCollection value)
        {
            // The editor may not exist until the popup content has been generated, so each load
            // tries to locate it first.
            FindTextEditor();
            if (editor is not null)
            {
                editor.ResetDocument();
                // The document is reset before loading; when the collection is null, null is
                // passed as the note to load.
                FlowDocumentExtensions.LoadFormattedText(editor.RichTextBox.Document, value?.Current);
                editor.RefreshAll();
            }
            ViewSummary(value);
        }
        private void SaveNoteEditorValue(FlatNoteCollection value)
        {
            FindTextEditor();
            // Nothing is written unless both the editor and a current note exist; the summary is
            // still refreshed afterwards.
            if (editor is not null && value?.Current is FlatNote note)
            {
                editor.CommitSelection();
                // The document is exported in the format named by FormatString, and the text and
                // format that come back replace the note's fields.
                var (text, format) = FlowDocumentExtensions.ExportDocument(editor.RichTextBox.Document, FormattedTextHExtensionMethods.FormatString);
                note.Text = text;
                note.Format = format;
                editor.RefreshDocument();
            }
            ViewSummary(value);
        }
        /// <summary>
        /// Locates the text editor inside the note control's template.
        /// </summary>
        private void FindTextEditor()
        {
            // Once found, the editor is reused and never looked up again, even if the template is
            // reapplied.
            if (editor is object)
            {
                return;
            }

            // FindResource throws if NoteEditorTemplate cannot be found, and the lookup happens
            // before the note control is checked.
            var template = (DataTemplate)FindResource("NoteEditorTemplate");
            if (!(this.GetTemplateChild(PART_NoteControl) is ContentControl control))
            {
                return;
            }
            // The ContentControl has no visual child until its content is generated; in that case
            // editor stays null and the lookup is retried on the next save or load.
            if (VisualTreeHelper.GetChildrenCount(control) > 0)
            {
                var content = (ContentPresenter)VisualTreeHelper.GetChild(control, 0);
                // FindName resolves the named element within the template instance whose templated
                // parent is the content presenter.
                editor = (RichTextEditor)template.FindName(PART_TextEditor, content);
            }
        }
        /// <summary>
        /// Invoked when the <see cref="Control.Template"/> property changes.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The popup handlers are attached each time the template is applied; without a popup
            // part, open and close never save or load.
            if (this.GetTemplateChild(PART_Popup) is TogglePopup toggle)
            {
                toggle.Closed += OnClosed;
                toggle.Opened += OnOpened;
            }
            // Without a summary part the method returns early, and ViewSummary will only update
            // Status.
            if (!(this.GetTemplateChild(PART_Summary) is RichTextViewer viewer))
            {
                return;
            }
            summary = viewer;
            if (Value is object)
            {
                ViewSummary(Value);
            }
        }
        #endregion

        #region "Methods"
        private void ViewSummary(FlatNoteCollection value)
        {
            // Status is blank for no collection or a single note; otherwise the position is
            // one-based, so Index 0 of 3 notes shows position 1 and count 3.
            if (value is null || value.Count <= 1)
            {
                Status = string.Empty;
            }
            else
            {
                Status = string.Format(CultureInfo.CurrentCulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Status_NoteFormat, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Notes_Note, value.Index + 1, value.Count);
            }
            if (summary is null)
            {
                return;
            }
            // The whole summary document is rebuilt from every note, bracketed by BeginUpdate and
            // EndUpdate; a null collection passes null notes.
            summary.BeginUpdate();
            FlowDocumentExtensions.FillDocumentFromNotes(summary.FlowDocumentViewer.Document, value?.FlatNotes);
            summary.EndUpdate();
        }

        /// <summary>
        /// Returns a <see cref="CustomNameAutomationPeer"/> for use by the UI automation framework.
        /// </summary>
        /// <returns>A <see cref="CustomNameAutomationPeer"/> for this <see cref="FormattedFlatNoteEditor"/>.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Gives UI automation a localized name for this control instead of a name derived from
            // its contents.
            return new CustomNameAutomationPeer(this, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Control_NoteEditor);
        }
        #endregion
    }
}
