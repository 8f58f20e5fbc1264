/*
 * A WPF control that edits a FlatNoteCollection through its Value property and moves that
 * collection's current position with four routed commands: add, remove, next and previous. Whether
 * each command can run depends on IsReadOnly and on the collection's Count and Index. When Value
 * is replaced, the editor moves its handlers from the old collection and its notes to the new
 * ones. Any change to a note's properties then rebuilds Summary. The static constructor registers
 * the properties, the routed event and the class command bindings before any instance exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Telvozo.MyFamilyTree
{
    public class FlatNoteEditor : Control
    {
        public static readonly DependencyProperty IsReadOnlyProperty;
        public static readonly DependencyProperty ValueProperty;
        public static readonly RoutedEvent ValueChangedEvent;
        public static readonly DependencyProperty SummaryProperty;

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public FlatNoteCollection Value
        {
            get { return (FlatNoteCollection)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is FlatNoteEditor self) self.OnValueChanged((FlatNoteCollection)e.OldValue, (FlatNoteCollection)e.NewValue);
        }

        /// <summary>
        /// Called with Value already set to newValue, so Value and newValue are the same here.
        /// Handlers must come off the old collection and its notes first, or that collection would
        /// go on refreshing this editor's Summary after being replaced. Summary is rebuilt even
        /// when the new Value is null, and the bubbling ValueChanged event is raised last.
        /// </summary>
        protected virtual void OnValueChanged(FlatNoteCollection oldValue, FlatNoteCollection newValue)
        {
            if (oldValue != null) oldValue.FlatNotes.CollectionChanged -= FlatNotes_CollectionChanged;
            if (Value != null) Value.FlatNotes.CollectionChanged += FlatNotes_CollectionChanged;
            if (oldValue != null)
            {
                foreach (var oldFlatNote in oldValue.FlatNotes)
                {
                    oldFlatNote.PropertyChanged -= FlatNote_PropertyChanged;
                }
            }

            if (Value != null)
            {
                foreach (var flatNote in Value.FlatNotes)
                {
                    flatNote.PropertyChanged += FlatNote_PropertyChanged;
                }
            }

            Summary = FlatNoteCollection.GenerateSummaryStatic(Value);
            RaiseEvent(new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, ValueChangedEvent));
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }


        public string Summary
        {
            get { return (string)GetValue(SummaryProperty); }
            set { SetValue(SummaryProperty, value); }
        }

        /// <summary>
        /// Each of these is assigned once, in InitializeCommands, and shared by every editor.
        /// </summary>
        private static RoutedCommand _addNoteCommand;
        private static RoutedCommand _removeNoteCommand;
        private static RoutedCommand _nextNoteCommand;
        private static RoutedCommand _previousNoteCommand;

        public static RoutedCommand AddNoteCommand
        {
            get => _addNoteCommand;
            private set => _addNoteCommand = value;
        }

        public static RoutedCommand RemoveNoteCommand
        {
            get => _removeNoteCommand;
            private set => _removeNoteCommand = value;
        }

        public static RoutedCommand NextNoteCommand
        {
            get => _nextNoteCommand;
            private set => _nextNoteCommand = value;
        }

        public static RoutedCommand PreviousNoteCommand
        {
            get => _previousNoteCommand;
            private set => _previousNoteCommand = value;
        }

        /// <summary>
        /// Class-level bindings apply to every FlatNoteEditor. A command raised by an element
        /// inside the control's template routes up to the editor and is handled here, with no
        /// bindings added per instance.
        /// </summary>
        private static void InitializeCommands()
        {
            AddNoteCommand = new RoutedCommand($"Add{nameof(FlatNote)}", typeof(FlatNoteEditor));
            RemoveNoteCommand = new RoutedCommand($"Remove{nameof(FlatNote)}", typeof(FlatNoteEditor));
            NextNoteCommand = new RoutedCommand($"Next{nameof(FlatNote)}", typeof(FlatNoteEditor));
            PreviousNoteCommand = new RoutedCommand($"Previous{nameof(FlatNote)}", typeof(FlatNoteEditor));
            CommandManager.RegisterClassCommandBinding(typeof(FlatNoteEditor), new CommandBinding(AddNoteCommand, AddNote_Executed, AddNote_CanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(FlatNoteEditor), new CommandBinding(RemoveNoteCommand, RemoveNote_Executed, RemoveNote_CanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(FlatNoteEditor), new CommandBinding(NextNoteCommand, NextNote_Executed, NextNote_CanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(FlatNoteEditor), new CommandBinding(PreviousNoteCommand, PreviousNote_Executed, PreviousNote_CanExecute));
        }

        private static void AddNote_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!(sender is FlatNoteEditor self))
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = !self.IsReadOnly;
        }

        private static void RemoveNote_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!(sender is FlatNoteEditor self))
            {
                e.CanExecute = false;
                return;
            }

            // A null Value counts as zero notes, so Remove is enabled only on an editable editor
            // holding at least one note.
            e.CanExecute = !self.IsReadOnly && (self.Value?.Count ?? 0) > 0;
        }

        private static void NextNote_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!(sender is FlatNoteEditor self) || self.Value == null)
            {
                e.CanExecute = false;
                return;
            }

            // Next is enabled only before the last note. With Count 3, Index 1 gives 1 < 2, so
            // Next is enabled; Index 2 gives 2 < 2, so it is disabled.
            e.CanExecute = self.Value.Count > 1 && self.Value.Index < self.Value.Count - 1;

        }

        private static void PreviousNote_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!(sender is FlatNoteEditor self) || self.Value == null)
            {
                e.CanExecute = false;
                return;
            }

            // With Count 3, Index 0 disables Previous, while Index 1 or 2 enables it.
            e.CanExecute = self.Value.Count > 1 && self.Value.Index > 0;
        }

        private static void AddNote_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            FlatNoteEditor self = sender as FlatNoteEditor;

            // The IsReadOnly check lives only in AddNote_CanExecute. If Value is null, nothing is
            // added.
            self?.Value?.Add(new FlatNote());
        }
        private static void RemoveNote_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            FlatNoteEditor self = sender as FlatNoteEditor;
            if (self?.Value == null) return;
            // Summary is rebuilt right after removing the current note, because
            // FlatNotes_CollectionChanged only rewires the note handlers and never touches
            // Summary.
            self.Value.Remove(self.Value.Current);
            self.Summary = FlatNoteCollection.GenerateSummaryStatic(self.Value);
        }
        private static void NextNote_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            FlatNoteEditor self = sender as FlatNoteEditor;
            if (self?.Value == null) return;
            var index = self.Value.Index;
            // No bounds check is done here. The range is kept by NextNote_CanExecute, which WPF
            // checks before running the command.
            self.Value.Index = index + 1;
        }
        private static void PreviousNote_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            FlatNoteEditor self = sender as FlatNoteEditor;
            if (self?.Value == null) return;
            var index = self.Value.Index;
            self.Value.Index = index - 1;
        }



        static FlatNoteEditor()
        {
            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(FlatNoteEditor),
                new FrameworkPropertyMetadata(false));
            // BindsTwoWayByDefault lets a binding on Value write back to its source without
            // setting Mode explicitly. OnValuePropertyChanged forwards each change to
            // OnValueChanged.
            ValueProperty = DependencyProperty.Register("Value", typeof(FlatNoteCollection), typeof(FlatNoteEditor),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValuePropertyChanged));
            // Makes the control look up its default style and template by its own type, not by the
            // Control base type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlatNoteEditor), new FrameworkPropertyMetadata(typeof(FlatNoteEditor)));
            ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<object>), typeof(FlatNoteEditor));
            InitializeCommands();
            // Summary has no default value and no change callback. Its value is set only by this
            // class's own refresh code.
            SummaryProperty = DependencyProperty.Register("Summary", typeof(string), typeof(FlatNoteEditor));
        }



        public FlatNoteEditor()
        {
        }

        /// <summary>
        /// Rewires every note still in the collection. Removing a handler that was never attached
        /// does nothing, so removing before adding leaves each current note with exactly one
        /// handler. Example: two notes are subscribed and a third is added. The first loop
        /// unsubscribes the two and skips the third, and the second loop subscribes all three.
        /// </summary>
        private void FlatNotes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Value == null) return;

            foreach (var flatNote in Value.FlatNotes)
            {
                flatNote.PropertyChanged -= FlatNote_PropertyChanged;
            }

            foreach (var flatNote in Value.FlatNotes)
            {
                flatNote.PropertyChanged += FlatNote_PropertyChanged;
            }
        }

        /// <summary>
        /// Any property change on any note rebuilds the whole summary from the entire collection.
        /// </summary>
        private void FlatNote_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Summary = FlatNoteCollection.GenerateSummaryStatic(Value);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Gives screen readers a localized name for the control, read from the resource
            // strings.
            return new CustomNameAutomationPeer(this, MyFamilyTreeLocalization.Properties.Resources.Control_NoteEditor);
        }
    }
}
