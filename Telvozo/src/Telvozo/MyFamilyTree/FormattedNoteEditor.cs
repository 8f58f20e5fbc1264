/*
 * Edits a collection of notes in a popup: one rich text editor shows the collection's current
 * note, and commands move between notes, add them, remove them or mark the chart note. Each change
 * follows a fixed order. SetValue first writes the editor's document back into the current note,
 * then the collection is changed, then ShowValue loads the new current note and recomputes the
 * status text and the summary viewer. The editor instance is looked up lazily inside a data
 * template. Until it is found, SetValue and ShowValue skip the document steps and only update
 * status. Opening the popup adds a blank note to an empty, editable collection, and closing it
 * saves the edited text.
 */
using Telvozo.MyFamilyTreeLocalization.Properties;
using FlowDocumentHelpers;
using Localization3;
using MessageBox;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The text editor part is not taken from this control's own template; ResetContentControl
    /// finds it inside the DefaultNoteTemplate shown by the note control. A missing popup or
    /// summary part only disables what depends on it, through null checks.
    /// </summary>
    [TemplatePart(Name = PART_TextEditor, Type = typeof(RichTextEditor))]
    [TemplatePart(Name = PART_NoteControl, Type = typeof(ContentControl))]
    [TemplatePart(Name = PART_Summary, Type = typeof(RichTextViewer))]
    [TemplatePart(Name = PART_Popup, Type = typeof(TogglePopup))]
    public class FormattedNoteEditor : Control
    {
        private const string PART_TextEditor = "PART_TextEditor";
        private const string PART_NoteControl = "PART_NoteControl";
        private const string PART_Popup = "PART_Popup";
        private const string PART_Summary = "PART_Summary";

        /// <summary>
        /// Stays null until ResetContentControl finds it; once set it is never looked up again, so
        /// every use checks it for null first.
        /// </summary>
        private RichTextEditor textEditor;                  // receives the note text from the UI
        /// <summary>
        /// Captured in OnApplyTemplate; ResetStatus refills its document with all notes each time
        /// status is recomputed.
        /// </summary>
        private RichTextViewer summaryViewer;               // view the summary of the note collection

        /// <summary>
        /// Assigned in the static constructor, which must run before any instance reads or writes
        /// them.
        /// </summary>
        public static readonly DependencyProperty IsChartNoteEditorProperty;
        public static readonly DependencyProperty ValueProperty;
        public static readonly DependencyProperty IsReadOnlyProperty;
        public static readonly DependencyProperty IsSpellCheckEnabledProperty;
        public static readonly DependencyProperty SummaryCountProperty;
        public static readonly DependencyProperty StatusProperty;

        #region Instance properties

        public bool IsChartNoteEditor
        {
            get { return (bool)GetValue(IsChartNoteEditorProperty); }
            set { SetValue(IsChartNoteEditorProperty, value); }
        }

        public bool IsSpellCheckEnabled
        {
            get { return (bool)GetValue(IsSpellCheckEnabledProperty); }
            set { SetValue(IsSpellCheckEnabledProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Binds two-way by default; assigning a different collection runs OnValueChanged, which
        /// saves the edited text into the collection being replaced.
        /// </summary>
        public NoteCollection Value
        {
            get { return (NoteCollection)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region Instance event handler

        private static void OnValueChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = sender as FormattedNoteEditor;
            if (ctrl != null)
                ctrl.OnValueChanged((NoteCollection)e.OldValue, (NoteCollection)e.NewValue);
        }

        /// <summary>
        /// While the editor is visible, its document still holds the old collection's current note,
        /// so it is saved into oldValue before anything new is loaded; loading first would
        /// overwrite that note's edits. An empty new collection then gets one blank note so there
        /// is something to edit. Value already holds newValue at this point.
        /// </summary>
        protected virtual void OnValueChanged(NoteCollection oldValue, NoteCollection newValue)
        {
            if (textEditor != null && textEditor.IsVisible)
                SetValue(oldValue);

            if (textEditor != null && textEditor.IsVisible)
            {
                if (newValue != null && newValue.Notes.Any() == false)
                {
                    Value.Add(new Note { Format = StringTable.GetString(14098) });
                }
            }

            // Runs even when the editor is hidden, so status and summary stay in step with the new
            // collection.
            ShowValue(Value);
        }
        #endregion

        #region Instance properties

        /// <summary>
        /// Empty when there are no notes or only one blank note; otherwise text such as " | 3
        /// notes".
        /// </summary>
        public string SummaryCount
        {
            get { return (string)GetValue(SummaryCountProperty); }
            set { SetValue(SummaryCountProperty, value); }
        }

        /// <summary>
        /// Set only when there are at least two notes; empty otherwise.
        /// </summary>
        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }
        #endregion

        #region Commands
        public static RoutedCommand AddNoteCommand { get; private set; }
        public static RoutedCommand RemoveNoteCommand { get; private set; }
        public static RoutedCommand NextNoteCommand { get; private set; }
        public static RoutedCommand PreviousNoteCommand { get; private set; }
        public static RoutedCommand ToggleChartNoteNoteCommand { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Registers the commands as class bindings, so every instance handles them without its own
        /// CommandBindings, and each handler receives the editor as sender.
        /// </summary>
        static FormattedNoteEditor()
        {
            #region Dependency & routed command definitions

            // Changes to notes inside the collection do not reach OnValueChanged; the command
            // handlers call ShowValue themselves after changing it.
            ValueProperty = DependencyProperty.Register(
                "Value", typeof(NoteCollection), typeof(FormattedNoteEditor),
                new FrameworkPropertyMetadata(default(NoteCollection), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

            IsReadOnlyProperty = DependencyProperty.Register(
                "IsReadOnly", typeof(bool), typeof(FormattedNoteEditor),
                new FrameworkPropertyMetadata(false));

            IsChartNoteEditorProperty = DependencyProperty.Register(
                "IsChartNoteEditor", typeof(bool), typeof(FormattedNoteEditor),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            // Spell checking defaults to on, unlike the other flags.
            IsSpellCheckEnabledProperty = DependencyProperty.Register(
                "IsSpellCheckEnabled", typeof(bool), typeof(FormattedNoteEditor),
                new FrameworkPropertyMetadata(true));

            SummaryCountProperty = DependencyProperty.Register(
                "SummaryCount", typeof(string), typeof(FormattedNoteEditor));

            StatusProperty = DependencyProperty.Register(
                "Status", typeof(string), typeof(FormattedNoteEditor));

            AddNoteCommand = new RoutedCommand("AddNoteCommand", typeof(FormattedNoteEditor));

            RemoveNoteCommand = new RoutedCommand("RemoveNoteCommand", typeof(FormattedNoteEditor));

            NextNoteCommand = new RoutedCommand("NextNoteCommand", typeof(FormattedNoteEditor));

            PreviousNoteCommand = new RoutedCommand("PreviousNoteCommand", typeof(FormattedNoteEditor));

            ToggleChartNoteNoteCommand = new RoutedCommand("ToggleChartNoteNoteCommand", typeof(FormattedNoteEditor));

            CommandManager.RegisterClassCommandBinding(typeof(FormattedNoteEditor), new CommandBinding(RemoveNoteCommand, OnRemoveNoting, OnCanRemoveNoting));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedNoteEditor), new CommandBinding(NextNoteCommand, OnNextNoting, OnCanNextNoting));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedNoteEditor), new CommandBinding(PreviousNoteCommand, OnPreviousNoting, OnCanPreviousNoting));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedNoteEditor), new CommandBinding(ToggleChartNoteNoteCommand, OnToggleChartNote, OnCanToggleChartNote));
            CommandManager.RegisterClassCommandBinding(typeof(FormattedNoteEditor), new CommandBinding(AddNoteCommand, OnAddNoting, OnCanAddNoting));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(FormattedNoteEditor), new FrameworkPropertyMetadata(typeof(FormattedNoteEditor)));
            #endregion
        }

        public FormattedNoteEditor()
        {
        }
        #endregion

        /// <summary>
        /// Wires the popup events and captures the summary viewer, then computes status so it is
        /// correct before the popup first opens. The text editor is not looked up here;
        /// ResetContentControl finds it on demand.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var popup = GetTemplateChild(PART_Popup) as TogglePopup;
            if (popup != null)
            {
                popup.Opened += OnPopupOpened;
                popup.Closed += OnPopupClosed;
            }

            var summaryViewer = GetTemplateChild(PART_Summary) as RichTextViewer;
            if (summaryViewer != null)
                this.summaryViewer = summaryViewer;

            ResetStatus(Value);
        }

        #region Instance event handler

        /// <summary>
        /// Saves the edited document into the current note when editable and at least one note
        /// exists, then clears the editor. The next ShowValue reloads it from the collection.
        /// </summary>
        private void OnPopupClosed(object sender, EventArgs e)
        {
            var value = Value;
            if ((value != null) && (value.Notes.Any() == true) && (IsReadOnly == false))
                SetValue(Value);

            if (textEditor != null)
            {
                textEditor.ResetDocument();
                textEditor.RefreshAll();
            }
        }

        /// <summary>
        /// When editable, an empty collection gets a blank note before loading, so the editor opens
        /// on a real note.
        /// </summary>
        private void OnPopupOpened(object sender, EventArgs e)
        {
            var value = Value;
            if ((value != null) && (value.Notes.Any() == false) && (IsReadOnly == false))
                Value.Add(new Note { Format = StringTable.GetString(14098) });

            ShowValue(Value);
        }

        /// <summary>
        /// Loads collection.Current into the editor and replaces whatever the document held, so
        /// unsaved edits are lost unless SetValue ran first; that is why the add and navigation
        /// handlers call SetValue before changing the collection. A null collection passes null to
        /// the loader.
        /// </summary>
        private void ShowValue(NoteCollection collection)
        {
            ResetContentControl();

            if (textEditor != null)
            {
                textEditor.ResetDocument();
                FlowDocumentExtensions.LoadFormattedText(textEditor.RichTextBox.Document, collection?.Current);
                textEditor.RefreshAll();
            }

            ResetStatus(collection);
        }

        /// <summary>
        /// Writes the editor's document back into the current note as a text and a format string. A
        /// null collection or current note saves nothing but still refreshes status.
        /// </summary>
        private void SetValue(NoteCollection collection)
        {
            ResetContentControl();

            if (textEditor != null && collection?.Current != null)
            {
                textEditor.CommitSelection();

                (string text, string format) = FlowDocumentExtensions.ExportDocument(textEditor.RichTextBox.Document, StringTable.GetString(14098));
                collection.Current.Text = text;
                collection.Current.Format = format;

                textEditor.RefreshDocument();
            }

            ResetStatus(collection);
        }

        /// <summary>
        /// Finds the RichTextEditor once. It lives in the DefaultNoteTemplate presented by the note
        /// control, so it is reached through that control's first visual child, a ContentPresenter,
        /// and FindName on the template. If the presenter has not been generated yet, textEditor
        /// stays null and the lookup is retried on the next call.
        /// </summary>
        private void ResetContentControl()
        {
            if (textEditor != null)
                return;

            // FindResource throws if no DefaultNoteTemplate is in scope, unlike the missing-part
            // checks that follow.
            DataTemplate dataTemplate = (DataTemplate)FindResource("DefaultNoteTemplate");

            var noteControl = (ContentControl)GetTemplateChild(PART_NoteControl);

            if (noteControl == null)
                return;

            if (VisualTreeHelper.GetChildrenCount(noteControl) <= 0)
                return;

            var noteControlContentPresenter = (ContentPresenter)VisualTreeHelper.GetChild(noteControl, 0);

            textEditor = (RichTextEditor)dataTemplate.FindName(PART_TextEditor, noteControlContentPresenter);
        }

        /// <summary>
        /// Example: with Index 0 and Count 3, Status formats the note label with 1 and 3, and
        /// SummaryCount becomes " | 3 notes". A null collection clears both.
        /// </summary>
        private void ResetStatus(NoteCollection collection)
        {
            Status = (collection?.Count > 1) ? String.Format(CultureInfo.CurrentCulture, StringTable.GetString(14512), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Notes_Note, collection.Index + 1, collection.Count) : string.Empty;

            // The single-note branch reads Current.Text, so a one-note collection is expected to
            // have a current note.
            object summary = ((collection == null) || (collection.Count <= 0) || ((collection.Count == 1) && String.IsNullOrWhiteSpace(collection.Current.Text)))
                            ? string.Empty
                            : String.Format(CultureInfo.CurrentCulture, " | {0} notes", collection.Count);

            SummaryCount = summary as string;

            // The summary viewer shows every note, not just the current one, and the refill is
            // bracketed by BeginUpdate and EndUpdate.
            if (summaryViewer != null)
            {
                summaryViewer.BeginUpdate();
                FlowDocumentExtensions.FillDocumentFromNotes(summaryViewer.FlowDocumentViewer.Document, collection?.Notes);
                summaryViewer.EndUpdate();
            }
        }
        #endregion

        #region Instance storage

        /// <summary>
        /// Gives accessibility clients a localized control name.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CustomNameAutomationPeer(this, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Control_NoteEditor);
        }
        #endregion

        #region Instance implementation

        /// <summary>
        /// Adding a note is allowed whenever the editor is editable and Value is not null.
        /// OnAddNoting relies on this, since it dereferences Value.
        /// </summary>
        private static void OnCanAddNoting(object sender, CanExecuteRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor;
            if (editor == null)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = editor.IsReadOnly == false && editor.Value != null;
        }

        /// <summary>
        /// Enabled only in chart-note mode, when editable and when there is a current note;
        /// CanExecute starts false, so each early return leaves it disabled.
        /// </summary>
        private static void OnCanToggleChartNote(object sender, CanExecuteRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            e.CanExecute = false;

            var editor = sender as FormattedNoteEditor;
            if (editor == null || editor.Value == null || editor.IsChartNoteEditor == false)
                return;

            e.CanExecute = editor.IsReadOnly == false
                && editor.Value.Current != null;
        }

        /// <summary>
        /// Needs at least two notes and an index above 0. For example, Index 0 of 3 is disabled and
        /// Index 2 of 3 is enabled. Read-only mode does not block navigation.
        /// </summary>
        private static void OnCanPreviousNoting(object sender, CanExecuteRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor;
            if (editor == null)
            {
                e.CanExecute = false;
                return;
            }

            bool canexecute2 = editor.Value != null;

            var canexecute3 = canexecute2
                && editor.Value.Notes.Count > 1
                && editor.Value.Index > 0;

            e.CanExecute = canexecute3 == true;
        }

        /// <summary>
        /// The index must be below Count minus 1, so with 3 notes Index 2 disables it.
        /// </summary>
        private static void OnCanNextNoting(object sender, CanExecuteRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor;
            if (editor == null)
            {
                e.CanExecute = false;
                return;
            }

            bool canexecute2 = editor.Value != null;

            var canexecute3 = canexecute2
                && ((editor.Value.Notes.Count) > 1)
                && (editor.Value.Index < (editor.Value.Notes.Count - 1));

            e.CanExecute = canexecute3 == true;
        }

        /// <summary>
        /// Also enabled with a single note; OnRemoveNoting then blanks that note instead of
        /// removing it.
        /// </summary>
        private static void OnCanRemoveNoting(object sender, CanExecuteRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor;
            if (editor == null)
            {
                e.CanExecute = false;
                return;
            }

            bool canexecute = editor.IsReadOnly == false;

            var canexecute2 = canexecute
                && editor.Value != null
                && editor.Value.Notes?.Count > 0;

            e.CanExecute = canexecute2;
        }

        /// <summary>
        /// Saves the current note's edits before adding a blank note, then shows whatever
        /// Value.Current is after Add.
        /// </summary>
        private static void OnAddNoting(object sender, ExecutedRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor;
            if (editor != null)
            {
                editor.SetValue(editor.Value);

                (sender as FormattedNoteEditor).Value.Add(new Note() { Format = StringTable.GetString(14098) });
                (sender as FormattedNoteEditor).ShowValue((sender as FormattedNoteEditor).Value);
            }
        }

        /// <summary>
        /// Asks for confirmation first, and a No leaves the collection untouched. The last
        /// remaining note is blanked rather than removed, so at least one note stays, and it takes
        /// a different table format than a newly added note. The editor is not saved before the
        /// change, so edits to the current note are discarded.
        /// </summary>
        private static void OnRemoveNoting(object sender, ExecutedRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            if (MessageBox.WPFMessageBox.Show(
                Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_ConfirmDeleteNote,
                Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Delete,
                MessageBoxButton.YesNo,
                MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
            {
                return;
            }

            var editor = sender as FormattedNoteEditor;
            if (editor != null && editor.Value != null)
            {
                if (editor.Value.Count == 1)
                {
                    editor.Value.Current.Text = String.Empty;
                    editor.Value.Current.Format = StringTable.GetString(14472);
                }
                else
                {
                    editor.Value.Remove(editor.Value.Current);
                }

                editor.ShowValue(editor.Value);
            }
        }

        /// <summary>
        /// Saves before moving, so edits to the note being left are kept. The index is not
        /// range-checked here; OnCanNextNoting keeps it below Count minus 1, so Index 0 of 3
        /// becomes 1.
        /// </summary>
        private static void OnNextNoting(object sender, ExecutedRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor ;
            if (editor != null && editor.Value != null)
            {
                editor.SetValue(editor.Value);
                int index = (editor.Value.Index);
                editor.Value.Index = index + 1;
                editor.ShowValue(editor.Value);
            }
        }

        /// <summary>
        /// Same order as next-note; OnCanPreviousNoting keeps the index above 0 before it is
        /// decremented.
        /// </summary>
        private static void OnPreviousNoting(object sender, ExecutedRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor;
            if (editor != null && editor.Value != null)
            {
                editor.SetValue(editor.Value);
                int index = (editor.Value.Index);
                editor.Value.Index = index - 1;
                editor.ShowValue(editor.Value);
            }
        }

        /// <summary>
        /// Togges the current note that is displayed as a summary.
        /// </summary>
        /// <param name="sender">The object invoking the command.</param>
        /// <param name="e">The command's event arguments.</param>
        private static void OnToggleChartNote(object sender, ExecutedRoutedEventArgs e)
        {
            Debug.Assert(sender != null, "Command sender is null!");

            var editor = sender as FormattedNoteEditor;

            if (editor != null && editor.Value != null && editor.IsChartNoteEditor)
            {
                if (editor.Value.Current == null)
                    return;

                // The old flag is read before all flags are cleared. Toggling the chart note turns
                // it off, and toggling any other note makes it the only chart note.
                bool isChartNote = editor.Value.Current.IsChartNote;

                foreach (var item in editor.Value.Notes)
                {
                    item.IsChartNote = false;
                }

                editor.Value.Current.IsChartNote = !isChartNote;
                // Raises a change notification on the collection after the item flags change,
                // using a property name from the string table.
                editor.Value.OnPropertyChanged(StringTable.GetString(14662));
            }
        }
        #endregion
    }
}
