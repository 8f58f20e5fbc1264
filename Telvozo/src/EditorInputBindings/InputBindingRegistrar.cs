/*
 * Sets up WPF class-level keyboard shortcuts for text and document controls, and dispatches
 * application shortcuts from a preview key-down handler. Both depend on the current culture's
 * name. RegisterEditorBindings first reads CommandManager's private class-binding table through
 * reflection and shadows selected built-in gestures with NotACommand. It then registers localized
 * select-all, redo and rich-text formatting gestures, chosen by comparing
 * CultureInfo.CurrentCulture.Name against looked-up strings. HandlePreviewKeyDown reads the
 * culture again on each call and routes Control and function-key presses to zoom settings, view
 * changes, and FileWorkflow, ApplicationHub and ChartViewModel operations, mostly through the
 * one-line static helpers at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Editing;
using App.Theming;
using FamilyTree.Charts;
using FamilyTree.Persistence;
using FileCommands;
using Genealogy.Shell;
using Localization3;
using Navigation;
using AppSettings = Telvozo.MyFamilyTree.Properties.Settings;

namespace EditorInputBindings
{
    /// <summary>
    /// Abstract and made only of static members, so it cannot be instantiated directly and is
    /// reached only through its static methods.
    /// </summary>
    internal abstract class InputBindingRegistrar
    {
        /// <summary>
        /// Class input bindings are process-wide per type, so each call adds another full set on
        /// top of earlier ones. The culture is sampled once here, so a later culture change only
        /// takes effect after another call.
        /// </summary>
        internal static void RegisterEditorBindings()
        {
            // Removal runs before registration because the removal helpers match on command names;
            // run afterwards, they would also shadow any newly added binding whose command name is
            // in these lists. RichTextBox has the longest list and is the only type that receives
            // the formatting gestures below.
            RemoveBindings<RichTextBox>((string)LookupText(158568), (string)LookupText(158580), (string)LookupText(158602), (string)LookupText(158624), (string)LookupText(158648), (string)LookupText(158676), (string)LookupText(158702), (string)LookupText(158726), (string)LookupText(158754), (string)LookupText(158788), (string)LookupText(158830));
            RemoveBindings<TextBox>((string)LookupText(158568), (string)LookupText(158580));
            RemoveBindings<TextArea>((string)LookupText(158580));
            RemoveBindings<TextEditor>((string)LookupText(158580));
            RemoveBindings<PasswordBox>((string)LookupText(158568), (string)LookupText(158580));
            RemoveBindings<DocumentViewer>((string)LookupText(158580));
            RemoveBindings<FlowDocumentScrollViewer>((string)LookupText(158580));
            // DocumentViewerBase is abstract, so it cannot satisfy the new() constraint of
            // RemoveBindings and goes through the unconstrained copy instead.
            RemoveBindingsForBaseType<DocumentViewerBase>((string)LookupText(158580));
            // TextEditor, ListBox and DocumentViewerBase are only shadowed here;
            // RegisterEditingShortcuts registers nothing for them.
            RemoveBindings<ListBox>((string)LookupText(158580));

            // Each branch compares the culture name by exact, case-sensitive string equality, so
            // only an exact match selects a layout; any other name falls through to the final
            // else.
            string cultureName = (string)GetCultureName(GetCurrentCulture());

            // Exactly one of eleven RegisterEditingShortcuts calls runs. Each passes the
            // select-all and redo keys, always paired with Control, plus nine complete gestures in
            // this order: align left, right, justify, center, bold, italic, underline, increase
            // indent and decrease indent.
            if (StringEquals(cultureName, LookupText(158886)))
            {
                RegisterEditingShortcuts(Key.A, 159008, Key.Y, 158944,
                    Gesture(Key.L, ModifierKeys.Control, 159884),
                    Gesture(Key.R, ModifierKeys.Control, 158976),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.E, ModifierKeys.Control, 158928),
                    Gesture(Key.G, ModifierKeys.Control, 159024),
                    Gesture(Key.I, ModifierKeys.Control, 159040),
                    Gesture(Key.U, ModifierKeys.Control, 159430),
                    Gesture(Key.T, ModifierKeys.Control, 158960),
                    Gesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift, 159900));
            }
            else if (StringEquals(cultureName, LookupText(158872)))
            {
                // Differs from the previous layout only in align left and right, which move to
                // Ctrl+Shift+G and Ctrl+Shift+D, and in the display text ids for those two and for
                // decrease indent.
                RegisterEditingShortcuts(Key.A, 159008, Key.Y, 158944,
                    Gesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift, 159366),
                    Gesture(Key.D, ModifierKeys.Control | ModifierKeys.Shift, 159390),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.E, ModifierKeys.Control, 158928),
                    Gesture(Key.G, ModifierKeys.Control, 159024),
                    Gesture(Key.I, ModifierKeys.Control, 159040),
                    Gesture(Key.U, ModifierKeys.Control, 159430),
                    Gesture(Key.T, ModifierKeys.Control, 158960),
                    Gesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift, 159446));
            }
            else if (StringEquals(cultureName, LookupText(76488)))
            {
                // With select all on Ctrl+E, align center becomes Ctrl+T, alignment left and right
                // use Ctrl+Q and Ctrl+D, and indentation uses Ctrl+M and Ctrl+Shift+M.
                RegisterEditingShortcuts(Key.E, 158928, Key.Y, 158944,
                    Gesture(Key.Q, ModifierKeys.Control, 159720),
                    Gesture(Key.D, ModifierKeys.Control, 159736),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.T, ModifierKeys.Control, 158960),
                    Gesture(Key.G, ModifierKeys.Control, 159024),
                    Gesture(Key.K, ModifierKeys.Control, 159752),
                    Gesture(Key.S, ModifierKeys.Control, 159056),
                    Gesture(Key.M, ModifierKeys.Control, 159072),
                    Gesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift, 159768));
            }
            else if (StringEquals(cultureName, LookupText(76446)))
            {
                // Here Ctrl+A is align center rather than select all, which is Ctrl+E; justify is
                // Ctrl+F.
                RegisterEditingShortcuts(Key.E, 158928, Key.Y, 158944,
                    Gesture(Key.T, ModifierKeys.Control, 158960),
                    Gesture(Key.R, ModifierKeys.Control, 158976),
                    Gesture(Key.F, ModifierKeys.Control, 158992),
                    Gesture(Key.A, ModifierKeys.Control, 159008),
                    Gesture(Key.G, ModifierKeys.Control, 159024),
                    Gesture(Key.I, ModifierKeys.Control, 159040),
                    Gesture(Key.S, ModifierKeys.Control, 159056),
                    Gesture(Key.M, ModifierKeys.Control, 159072),
                    Gesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift, 159088));
            }
            else if (StringEquals(cultureName, LookupText(76432)))
            {
                // Select all is Ctrl+T, so indentation moves to Ctrl+M and Ctrl+Shift+M, and bold
                // is Ctrl+N.
                RegisterEditingShortcuts(Key.T, 158960, Key.Y, 158944,
                    Gesture(Key.L, ModifierKeys.Control, 159884),
                    Gesture(Key.R, ModifierKeys.Control, 158976),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.E, ModifierKeys.Control, 158928),
                    Gesture(Key.N, ModifierKeys.Control, 159796),
                    Gesture(Key.I, ModifierKeys.Control, 159040),
                    Gesture(Key.U, ModifierKeys.Control, 159430),
                    Gesture(Key.M, ModifierKeys.Control, 159072),
                    Gesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift, 159856));
            }
            else if (StringEquals(cultureName, LookupText(76418)))
            {
                // This is the only layout whose redo key is not Y. Select all is Ctrl+T and redo
                // is Ctrl+R, Ctrl+Y becomes align center, and align right uses Ctrl+H.
                RegisterEditingShortcuts(Key.T, 158960, Key.R, 158976,
                    Gesture(Key.E, ModifierKeys.Control, 158928),
                    Gesture(Key.H, ModifierKeys.Control, 159840),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.Y, ModifierKeys.Control, 158944),
                    Gesture(Key.N, ModifierKeys.Control, 159796),
                    Gesture(Key.I, ModifierKeys.Control, 159040),
                    Gesture(Key.S, ModifierKeys.Control, 159056),
                    Gesture(Key.M, ModifierKeys.Control, 159072),
                    Gesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift, 159856));
            }
            else if (StringEquals(cultureName, LookupText(76460)))
            {
                // Same keys as the other Ctrl+E select-all layout with Ctrl+Q/Ctrl+D alignment,
                // except that bold is Ctrl+N instead of Ctrl+G; the decrease-indent display text
                // id also differs.
                RegisterEditingShortcuts(Key.E, 158928, Key.Y, 158944,
                    Gesture(Key.Q, ModifierKeys.Control, 159720),
                    Gesture(Key.D, ModifierKeys.Control, 159736),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.T, ModifierKeys.Control, 158960),
                    Gesture(Key.N, ModifierKeys.Control, 159796),
                    Gesture(Key.K, ModifierKeys.Control, 159752),
                    Gesture(Key.S, ModifierKeys.Control, 159056),
                    Gesture(Key.M, ModifierKeys.Control, 159072),
                    Gesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift, 159812));
            }
            else if (StringEquals(cultureName, LookupText(149096)))
            {
                // Bold, italic and underline combine Control with Shift (F, K and U), while
                // justify is plain Ctrl+B. Every display text id in this call appears in no other
                // layout.
                RegisterEditingShortcuts(Key.A, 159118, Key.Y, 159134,
                    Gesture(Key.L, ModifierKeys.Control, 159150),
                    Gesture(Key.R, ModifierKeys.Control, 159166),
                    Gesture(Key.B, ModifierKeys.Control, 159182),
                    Gesture(Key.E, ModifierKeys.Control, 159198),
                    Gesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift, 159214),
                    Gesture(Key.K, ModifierKeys.Control | ModifierKeys.Shift, 159248),
                    Gesture(Key.U, ModifierKeys.Control | ModifierKeys.Shift, 159282),
                    Gesture(Key.T, ModifierKeys.Control, 159316),
                    Gesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift, 159332));
            }
            else if (StringEquals(cultureName, LookupText(158900)) || StringEquals(cultureName, LookupText(158914)) || StringEquals(cultureName, LookupText(17244)))
            {
                // Three culture names share this branch; its keys match the fallback layout, and
                // only some display text ids differ.
                RegisterEditingShortcuts(Key.A, 159008, Key.Y, 158944,
                    Gesture(Key.L, ModifierKeys.Control, 159884),
                    Gesture(Key.R, ModifierKeys.Control, 158976),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.E, ModifierKeys.Control, 158928),
                    Gesture(Key.B, ModifierKeys.Control, 158992),
                    Gesture(Key.I, ModifierKeys.Control, 159752),
                    Gesture(Key.U, ModifierKeys.Control, 159430),
                    Gesture(Key.T, ModifierKeys.Control, 158960),
                    Gesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift, 159928));
            }
            else if (StringEquals(cultureName, LookupText(76474)))
            {
                // Same keys as the Ctrl+N-bold layout above, with a separate set of display text
                // ids. Its culture name is grouped with that layout's name under one flag in
                // HandlePreviewKeyDown.
                RegisterEditingShortcuts(Key.E, 159470, Key.Y, 159492,
                    Gesture(Key.Q, ModifierKeys.Control, 159514),
                    Gesture(Key.D, ModifierKeys.Control, 159536),
                    Gesture(Key.J, ModifierKeys.Control, 159558),
                    Gesture(Key.T, ModifierKeys.Control, 159580),
                    Gesture(Key.N, ModifierKeys.Control, 159602),
                    Gesture(Key.K, ModifierKeys.Control, 159624),
                    Gesture(Key.S, ModifierKeys.Control, 159646),
                    Gesture(Key.M, ModifierKeys.Control, 159668),
                    Gesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift, 159690));
            }
            else
            {
                // Fallback for any unmatched culture name: Ctrl+A select all, Ctrl+Y redo,
                // Ctrl+L/R/J/E alignment, Ctrl+B/I/U formatting, and Ctrl+T and Ctrl+Shift+T
                // indentation.
                RegisterEditingShortcuts(Key.A, 159008, Key.Y, 158944,
                    Gesture(Key.L, ModifierKeys.Control, 159884),
                    Gesture(Key.R, ModifierKeys.Control, 158976),
                    Gesture(Key.J, ModifierKeys.Control, 159414),
                    Gesture(Key.E, ModifierKeys.Control, 158928),
                    Gesture(Key.B, ModifierKeys.Control, 159956),
                    Gesture(Key.I, ModifierKeys.Control, 159040),
                    Gesture(Key.U, ModifierKeys.Control, 159430),
                    Gesture(Key.T, ModifierKeys.Control, 158960),
                    Gesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift, 159900));
            }
        }

        /// <summary>
        /// The text id supplies only the display string for the gesture. Every gesture built in
        /// this class carries Control, which KeyGesture requires for letter keys; without it the
        /// constructor throws NotSupportedException.
        /// </summary>
        private static KeyGesture Gesture(Key key, ModifierKeys modifiers, int textId)
        {
            return new KeyGesture(key, modifiers, (string)LookupText(textId));
        }

        /// <summary>
        /// Select all and redo are built with Control alone from a key and a text id. The nine
        /// formatting gestures arrive prebuilt, so they can include Shift.
        /// </summary>
        private static void RegisterEditingShortcuts(Key selectAllKey, int selectAllText, Key redoKey, int redoText,
            KeyGesture alignLeft, KeyGesture alignRight, KeyGesture alignJustify, KeyGesture alignCenter,
            KeyGesture bold, KeyGesture italic, KeyGesture underline, KeyGesture increaseIndent, KeyGesture decreaseIndent)
        {
            // Select all is registered for six control types, redo for three and the formatting
            // commands only for RichTextBox.
            RegisterBinding(typeof(TextArea), new InputBinding((ICommand)GetSelectAllCommand(), Gesture(selectAllKey, ModifierKeys.Control, selectAllText)));
            RegisterBinding(typeof(DocumentViewer), new InputBinding((ICommand)GetSelectAllCommand(), Gesture(selectAllKey, ModifierKeys.Control, selectAllText)));
            RegisterBinding(typeof(FlowDocumentScrollViewer), new InputBinding((ICommand)GetSelectAllCommand(), Gesture(selectAllKey, ModifierKeys.Control, selectAllText)));
            // Redo goes only to TextBox, PasswordBox and RichTextBox; TextArea and the two viewers
            // above get select all alone.
            RegisterBinding(typeof(TextBox), new InputBinding((ICommand)GetRedoCommand(), Gesture(redoKey, ModifierKeys.Control, redoText)));
            RegisterBinding(typeof(TextBox), new InputBinding((ICommand)GetSelectAllCommand(), Gesture(selectAllKey, ModifierKeys.Control, selectAllText)));
            RegisterBinding(typeof(PasswordBox), new InputBinding((ICommand)GetRedoCommand(), Gesture(redoKey, ModifierKeys.Control, redoText)));
            RegisterBinding(typeof(PasswordBox), new InputBinding((ICommand)GetSelectAllCommand(), Gesture(selectAllKey, ModifierKeys.Control, selectAllText)));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetRedoCommand(), Gesture(redoKey, ModifierKeys.Control, redoText)));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetSelectAllCommand(), Gesture(selectAllKey, ModifierKeys.Control, selectAllText)));
            // Each formatting gesture is a single KeyGesture instance bound once to RichTextBox in
            // the parameter order fixed by the callers.
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetAlignLeftCommand(), alignLeft));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetAlignRightCommand(), alignRight));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetAlignJustifyCommand(), alignJustify));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetAlignCenterCommand(), alignCenter));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetToggleBoldCommand(), bold));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetToggleItalicCommand(), italic));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetToggleUnderlineCommand(), underline));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetIncreaseIndentCommand(), increaseIndent));
            RegisterBinding(typeof(RichTextBox), new InputBinding((ICommand)GetDecreaseIndentCommand(), decreaseIndent));
        }

        /// <summary>
        /// Reads CommandManager's non-public static class-binding table, a HybridDictionary keyed
        /// by element type, and shadows each existing binding whose RoutedUICommand name is in
        /// commands. If reflection finds no such field, it returns silently, so the removal is
        /// best-effort.
        /// </summary>
        private static void RemoveBindings<T0>(params string[] commands) where T0 : new()
        {
            // GetField with NonPublic and Static looks only at CommandManager itself; the field
            // name comes from the string table.
            var field = typeof(CommandManager).GetField((string)LookupText(159972), BindingFlags.NonPublic | BindingFlags.Static);
            if (field == null) { return; }
            // HybridDictionary's indexer yields null for a type with no registered class bindings,
            // and the check below turns that into a no-op.
            var bindings = (InputBindingCollection)((HybridDictionary)field.GetValue(null))[typeof(T0)];
            if (bindings != null)
            {
                // Matches are collected first because the registration below adds to this same
                // per-type collection, which must not change while it is being enumerated.
                var matches = new List<InputBinding>();
                foreach (var item in bindings)
                {
                    var binding = item as InputBinding;
                    if (binding != null)
                    {
                        // Only RoutedUICommand bindings are considered. Names are compared
                        // exactly, and an empty commands array matches nothing.
                        var command = binding.Command as RoutedUICommand;
                        if (command != null && commands.Any(name => name == command.Name)) { matches.Add(binding); }
                    }
                }
                // Existing bindings stay in the collection; for each match, a binding of the same
                // gesture to ApplicationCommands.NotACommand is added for the type. A name
                // repeated in commands still yields one shadow per matching binding.
                foreach (var match in matches) { CommandManager.RegisterClassInputBinding(typeof(T0), new InputBinding(ApplicationCommands.NotACommand, match.Gesture)); }
            }
        }

        /// <summary>
        /// Identical in behavior to RemoveBindings but without the new() constraint, so abstract
        /// types can be passed. The lookup uses the exact type key, so bindings registered on
        /// derived types are not touched.
        /// </summary>
        private static void RemoveBindingsForBaseType<T0>(params string[] commands)
        {
            var field = typeof(CommandManager).GetField((string)LookupText(159972), BindingFlags.NonPublic | BindingFlags.Static);
            if (field == null) { return; }
            var bindings = (InputBindingCollection)((HybridDictionary)field.GetValue(null))[typeof(T0)];
            if (bindings != null)
            {
                var matches = new List<InputBinding>();
                foreach (var item in bindings)
                {
                    var binding = item as InputBinding;
                    if (binding != null)
                    {
                        var command = binding.Command as RoutedUICommand;
                        if (command != null && commands.Any(name => name == command.Name)) { matches.Add(binding); }
                    }
                }
                foreach (var match in matches) { CommandManager.RegisterClassInputBinding(typeof(T0), new InputBinding(ApplicationCommands.NotACommand, match.Gesture)); }
            }
        }

        /// <summary>
        /// Expects a KeyEventArgs, since args is cast to KeyboardEventArgs, KeyEventArgs and
        /// RoutedEventArgs; anything else throws InvalidCastException. The checks run in this
        /// order: Control-only zoom and font keys, the main-menu gate, function keys without exact
        /// Control, then Control letter shortcuts chosen by culture flags.
        /// </summary>
        internal static void HandlePreviewKeyDown(object args)
        {
            // Culture names that set no flag, including the three that have their own layout in
            // RegisterEditorBindings, get the default letter mappings below.
            string cultureName = (string)GetCultureName(GetCurrentCulture());
            bool isCultureA = StringEquals(cultureName, LookupText(76432));
            bool isCultureB = StringEquals(cultureName, LookupText(76418));
            bool isCultureC = StringEquals(cultureName, LookupText(76488));
            // The two culture names that share flag D are the same pair that share a key layout in
            // RegisterEditorBindings.
            bool isCultureD = StringEquals(cultureName, LookupText(76460)) || StringEquals(cultureName, LookupText(76474));
            bool isCultureE = StringEquals(cultureName, LookupText(76446));
            bool isCultureF = StringEquals(cultureName, LookupText(17244));
            // Uses == directly instead of StringEquals; both compare string values in the same
            // way.
            bool isCultureG = cultureName == (string)LookupText(158900);
            bool isCultureH = cultureName == (string)LookupText(158914);

            // The modifiers must equal Control exactly, so Ctrl+Shift or Ctrl+Alt skip this block.
            // It runs before the main-menu gate, so zoom and Ctrl+D work even while the menu is
            // disabled; any other Control key falls out of the switch and continues below.
            if (GetModifiers(GetKeyboardDevice(args)) == ModifierKeys.Control)
            {
                Key zoomKey = GetKey(args);
                switch (zoomKey)
                {
                    // Ctrl+0 resets zoom to 0, the bottom of the 0 to 10 range that the plus and
                    // minus cases maintain.
                    case Key.D0:
                    case Key.NumPad0:
                        ((RoutedEventArgs)args).Handled = true;
                        SetDisplayZoom(AppSettings.Default, 0);
                        return;
                    // Ctrl+D calls ThemeManager.RestoreFontPreference.
                    case Key.D:
                        SetHandled(args, true);
                        InvokeSharedAction();
                        return;
                    // The zoom is incremented only while below 10. For example, 9 becomes 10, and
                    // later presses are still marked handled but leave it at 10.
                    case Key.Add:
                    case Key.OemPlus:
                        SetHandled(args, true);
                        if (((AppSettings)GetSettings()).Themes_DisplayZoom < 10)
                        {
                            AppSettings settings = AppSettings.Default;
                            int zoom = settings.Themes_DisplayZoom;
                            SetDisplayZoom(settings, zoom + 1);
                        }
                        return;
                    case Key.Subtract:
                    case Key.OemMinus:
                        SetHandled(args, true);
                        // The zoom is decremented only while above 0. For example, 1 becomes 0,
                        // and at 0 the key is consumed with no change.
                        if (((AppSettings)GetSettings()).Themes_DisplayZoom <= 0) { return; }
                        object current = GetSettings();
                        int value = GetDisplayZoom(current);
                        ((AppSettings)current).Themes_DisplayZoom = value - 1;
                        return;
                }
            }

            // While ViewNavigator reports that the main menu cannot be enabled, every remaining
            // shortcut, function keys included, is ignored and the event is left unhandled.
            if (!IsMainMenuEnabled(ViewNavigator.Instance)) { return; }

            // Any modifier state other than exactly Control, including none, Shift or Ctrl+Shift,
            // reaches only these function keys and then returns, so letter keys never trigger
            // actions without Control.
            if (GetModifiers(GetKeyboardDevice(args)) != ModifierKeys.Control)
            {
                Key functionKey = GetKey(args);
                if (functionKey == Key.F5)
                {
                    // F5 acts only in the Multimedia and PersonPhotosAndStoryView views; in any
                    // other view it stays unhandled and keeps routing.
                    ViewNavigator.ViewName view = ((ViewNavigator)GetMainViewInstance()).CurrentView;
                    if (view == ViewNavigator.ViewName.Multimedia || view == ViewNavigator.ViewName.PersonPhotosAndStoryView)
                    {
                        SetHandled(args, true);
                        RefreshSession(GetSessionInstance());
                    }
                }
                else if (functionKey == Key.F7)
                {
                    // F7 is handled in every view and calls ApplicationHub.RaiseOpened.
                    SetHandled(args, true);
                    CloseSession(GetSessionInstance());
                }
                else if (functionKey == Key.F11)
                {
                    // F11 calls ChartViewModel.ToggleFullScreen, and only when the chart view is
                    // current.
                    if (GetCurrentView(GetMainViewInstance()) == ViewNavigator.ViewName.Chart)
                    {
                        SetHandled(args, true);
                        ProcessAst(GetAstInstance());
                    }
                }
                else if (functionKey == Key.F12)
                {
                    ((RoutedEventArgs)args).Handled = true;
                    // F12 is consumed even when the file is protected, and FileWorkflow.SaveFamily
                    // runs only for an unprotected file. Ctrl+F12 instead reaches the letter
                    // switch below.
                    if (!IsFileProtected(((FamilyTreeContext)GetDocumentHostInstance()).FileLoader)) { ExecuteSenaryAction(); }
                }
                // Returning here keeps keys pressed without exact Control out of the Control
                // letter switch.
                return;
            }

            // From here the modifiers are exactly Control and the main menu is enabled. A case
            // whose flags select no action returns without marking the event handled.
            Key key = GetKey(args);
            switch (key)
            {
                // Ctrl+A opens a file only for cultures D, C and A; for the rest it is left
                // unhandled.
                case Key.A:
                    if (isCultureD | isCultureC | isCultureA)
                    {
                        SetHandled(args, true);
                        OpenEditor();
                    }
                    return;
                // Ctrl+B opens find/replace for D, F, G and H, and saves for A.
                case Key.B:
                    if (isCultureD | isCultureF | isCultureG | isCultureH)
                    {
                        ShowFindReplace(args);
                    }
                    else if (isCultureA)
                    {
                        SaveIfNotProtected(args);
                    }
                    return;
                // Ctrl+E is consumed for every culture, even when the file is protected; for an
                // unprotected file it calls FileWorkflow.ShowExportGedcomDialog.
                case Key.E:
                    SetHandled(args, true);
                    if (((Telvozo.MyFamilyTree.FileLoader)GetFileLoader(GetDocumentHostInstance())).IsProtected) { return; }
                    ExecuteQuinaryAction();
                    return;
                // Because the test is negated, Ctrl+F opens find/replace only for culture C and
                // for cultures with no flag set.
                case Key.F:
                    if (!(isCultureE | isCultureD | isCultureF | isCultureG | isCultureH | isCultureB | isCultureA))
                    {
                        ShowFindReplace(args);
                    }
                    return;
                // Ctrl+G saves only for D and C, because the S case excludes them from Ctrl+S.
                case Key.G:
                    if (isCultureD | isCultureC)
                    {
                        SaveIfNotProtected(args);
                    }
                    return;
                case Key.I:
                    SetHandled(args, true);
                    ExecuteTertiaryAction();
                    return;
                // Ctrl+L opens find/replace for B and A.
                case Key.L:
                    if (isCultureB | isCultureA)
                    {
                        ShowFindReplace(args);
                    }
                    return;
                // Ctrl+N calls ConfirmDiscardChanges except for D and A, which reach the same call
                // through Ctrl+U and Ctrl+O.
                case Key.N:
                    if (!isCultureD && !isCultureA)
                    {
                        SetHandled(args, true);
                        ExecuteSecondaryAction();
                    }
                    return;
                // Trace: culture A fails the negated test because A is listed in it, then matches
                // the else-if and calls ConfirmDiscardChanges. Cultures E, D and C get nothing,
                // and every other culture opens a file.
                case Key.O:
                    if (!(isCultureE | isCultureD | isCultureC | isCultureA))
                    {
                        SetHandled(args, true);
                        OpenEditor();
                    }
                    else if (isCultureA)
                    {
                        SetHandled(args, true);
                        ExecuteSecondaryAction();
                    }
                    return;
                // Ctrl+P calls ApplicationHub.RaiseClosing for every culture.
                case Key.P:
                    SetHandled(args, true);
                    ApplySession(GetSessionInstance());
                    return;
                // Ctrl+S saves unless the culture is D, C or A; those three save with Ctrl+G or
                // Ctrl+B instead.
                case Key.S:
                    if (!(isCultureD | isCultureC | isCultureA))
                    {
                        SaveIfNotProtected(args);
                    }
                    return;
                // Ctrl+T opens find/replace only for E, which the F case excludes.
                case Key.T:
                    if (isCultureE)
                    {
                        ShowFindReplace(args);
                    }
                    return;
                case Key.U:
                    if (isCultureD)
                    {
                        SetHandled(args, true);
                        ExecuteSecondaryAction();
                    }
                    return;
                // Ctrl+W and Ctrl+F4 both call FileWorkflow.CloseToWelcome for every culture.
                case Key.W:
                case Key.F4:
                    SetHandled(args, true);
                    ExecutePrimaryAction();
                    return;
                // Ctrl+F12 opens a file only for culture E, whose Ctrl+O does nothing.
                case Key.F12:
                    if (isCultureE)
                    {
                        SetHandled(args, true);
                        OpenEditor();
                    }
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Marks the event handled before switching ViewNavigator to the FindReplace view.
        /// </summary>
        private static void ShowFindReplace(object args)
        {
            SetHandled(args, true);
            ((ViewNavigator)GetMainViewInstance()).CurrentView = ViewNavigator.ViewName.FindReplace;
        }

        /// <summary>
        /// Marks the event handled first, so the key is consumed even when the loaded file is
        /// protected and no save happens.
        /// </summary>
        private static void SaveIfNotProtected(object args)
        {
            ((RoutedEventArgs)args).Handled = true;
            if (!IsFileProtected(GetFileLoader(GetDocumentHostInstance()))) { ExecuteQuaternaryAction(); }
        }

        /// <summary>
        /// Returns the string-table entry as object; callers cast it to string, either directly or
        /// through StringEquals.
        /// </summary>
        internal static object LookupText(Int32 a) { return StringTable.GetString(a); }
        internal static Object GetCurrentCulture() { return CultureInfo.CurrentCulture; }
        internal static Object GetCultureName(Object a) { return ((System.Globalization.CultureInfo)a).Name; }
        /// <summary>
        /// Casts both sides to string and uses ==, which compares values ordinally and
        /// case-sensitively. Two nulls compare equal, and a non-string argument throws
        /// InvalidCastException.
        /// </summary>
        internal static Boolean StringEquals(Object a, Object b) { return (String)a == (String)b; }
        internal static Object GetSelectAllCommand() { return System.Windows.Input.ApplicationCommands.SelectAll; }
        /// <summary>
        /// Adds to CommandManager's process-wide class bindings for the type; an earlier binding
        /// for the same gesture stays registered.
        /// </summary>
        internal static void RegisterBinding(Type a, Object b) { System.Windows.Input.CommandManager.RegisterClassInputBinding(a, (System.Windows.Input.InputBinding)b); }
        internal static Object GetRedoCommand() { return System.Windows.Input.ApplicationCommands.Redo; }
        internal static Object GetAlignLeftCommand() { return System.Windows.Documents.EditingCommands.AlignLeft; }
        internal static Object GetAlignRightCommand() { return System.Windows.Documents.EditingCommands.AlignRight; }
        internal static Object GetAlignJustifyCommand() { return System.Windows.Documents.EditingCommands.AlignJustify; }
        internal static Object GetAlignCenterCommand() { return System.Windows.Documents.EditingCommands.AlignCenter; }
        internal static Object GetToggleBoldCommand() { return System.Windows.Documents.EditingCommands.ToggleBold; }
        internal static Object GetToggleItalicCommand() { return System.Windows.Documents.EditingCommands.ToggleItalic; }
        internal static Object GetDecreaseIndentCommand() { return System.Windows.Documents.EditingCommands.DecreaseIndentation; }
        internal static Object GetToggleUnderlineCommand() { return System.Windows.Documents.EditingCommands.ToggleUnderline; }
        internal static Object GetIncreaseIndentCommand() { return System.Windows.Documents.EditingCommands.IncreaseIndentation; }
        internal static Object GetKeyboardDevice(Object a) { return ((System.Windows.Input.KeyboardEventArgs)a).KeyboardDevice; }
        /// <summary>
        /// Reports the modifier keys held when called, as a flag set that the callers compare for
        /// exact equality.
        /// </summary>
        internal static System.Windows.Input.ModifierKeys GetModifiers(Object a) { return ((System.Windows.Input.KeyboardDevice)a).Modifiers; }
        internal static System.Windows.Input.Key GetKey(Object a) { return ((System.Windows.Input.KeyEventArgs)a).Key; }
        internal static void SetHandled(Object a, Boolean b) { ((System.Windows.RoutedEventArgs)a).Handled = b; }
        internal static void InvokeSharedAction() { ThemeManager.RestoreFontPreference(); }
        internal static Object GetSettings() { return AppSettings.Default; }
        /// <summary>
        /// Only assigns the property; nothing here saves the settings.
        /// </summary>
        internal static void SetDisplayZoom(Object a, Int32 value) { ((AppSettings)a).Themes_DisplayZoom = value; }
        internal static Int32 GetDisplayZoom(Object a) { return ((AppSettings)a).Themes_DisplayZoom; }
        /// <summary>
        /// The gate checked before every shortcut in HandlePreviewKeyDown except the Control-only
        /// zoom and font keys.
        /// </summary>
        internal static bool IsMainMenuEnabled(Object a) { return ((ViewNavigator)a).CanEnableMainMenu; }
        internal static void ExecutePrimaryAction() { FileWorkflow.CloseToWelcome(); }
        internal static Object GetMainViewInstance() { return ViewNavigator.Instance; }
        internal static void OpenEditor() { FileWorkflow.Open(); }
        internal static void ExecuteSecondaryAction() { FileWorkflow.ConfirmDiscardChanges(); }
        internal static void ExecuteTertiaryAction() { FileWorkflow.ConfirmSaveBeforeClose(); }
        internal static Object GetDocumentHostInstance() { return FamilyTreeContext.Instance; }
        internal static Object GetFileLoader(Object a) { return ((FamilyTreeContext)a).FileLoader; }
        /// <summary>
        /// Read by the save paths and F12; the Ctrl+E case reads the same property inline.
        /// </summary>
        internal static Boolean IsFileProtected(Object a) { return ((Telvozo.MyFamilyTree.FileLoader)a).IsProtected; }
        internal static void ExecuteQuaternaryAction() { FileWorkflow.SaveCurrentFile(); }
        internal static void ExecuteQuinaryAction() { FileWorkflow.ShowExportGedcomDialog(); }
        internal static object GetSessionInstance() { return ApplicationHub.Instance; }
        internal static void ApplySession(Object a) { ((ApplicationHub)a).RaiseClosing(); }
        internal static void ExecuteSenaryAction() { FileWorkflow.SaveFamily(); }
        internal static void RefreshSession(Object a) { ((ApplicationHub)a).RaiseReset(); }
        internal static void CloseSession(Object a) { ((ApplicationHub)a).RaiseOpened(); }
        internal static ViewNavigator.ViewName GetCurrentView(Object a) { return ((ViewNavigator)a).CurrentView; }
        internal static Object GetAstInstance() { return ChartViewModel.Instance; }
        /// <summary>
        /// F11's handler passes ChartViewModel.Instance here only when the chart view is current.
        /// </summary>
        internal static void ProcessAst(Object a) { ((ChartViewModel)a).ToggleFullScreen(); }
    }
}
