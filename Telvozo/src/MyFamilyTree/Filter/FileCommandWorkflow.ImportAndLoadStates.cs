/*
 * Takes a file path passed as an object and drives it through opening or importing, recording
 * progress as InvocationCodeState values through ResolveSupportedWriter. SetupTokenizer tests the
 * path against several resource strings. It then sends it to an FTW-text or GEDCOM import, a
 * password prompt, a direct open, the FHS import dialog or StopSupportedService. SetTokenizer
 * shows the loading state and attaches InitTokenizer to the FileLoader's event. InitTokenizer
 * detaches itself, turns the loader's result into Failed or Loaded, and shows any message.
 * AwakeTokenizer maps each state to a view or action, and the last two methods read and write the
 * shared _VisitorStub.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Shared;

namespace MyFamilyTree.Filter
{
    static partial class FileCommandWorkflow
    {
        /// <summary>
        /// Classifies path i and takes at most one route; every early exit that does not hand the
        /// file on sets Idle, and so does a path that matches none of the tests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SetupTokenizer(object i)
        {
            // If either check is true, the path is rejected before any kind test, and only the
            // Idle state is set.
            if (ReflectSupportedResolver(i) || LogoutSupportedProperty(i))
            {
                ResolveSupportedWriter(InvocationCodeState.Idle);
                return;
            }

            // When ReadSupportedProperty fails, i is handed to MapSupportedProperty with the value
            // from MoveSupportedProperty, and the state returns to Idle.
            if (!ReadSupportedProperty(i))
            {
                MapSupportedProperty(MoveSupportedProperty(), i);
                ResolveSupportedWriter(InvocationCodeState.Idle);
                return;
            }

            // All kind flags are computed up front, even though later branches return early.
            // isPackedFile also needs a second test on a value derived from i through
            // ManageSupportedProperty and RemoveSupportedProperty.
            bool isGedcomFile = TestSupportedResolver(i, AssetSupportedResolver(38708));
            bool isFhsFile = TestSupportedResolver(i, AssetSupportedResolver(38720));
            bool isPackedFile = TestSupportedResolver(i, AssetSupportedResolver(38732)) && CollectSupportedResolver(RemoveSupportedProperty(ManageSupportedProperty(i)), AssetSupportedResolver(38744));
            bool isOtherFile = TestSupportedResolver(i, AssetSupportedResolver(38768));
            bool isPasswordFile = TestSupportedResolver(i, AssetSupportedResolver(29352));
            // Precedence reads this as (A | isPasswordFile) || B, so any password file is also
            // direct; the password branch below comes first, so such files never reach the direct
            // branch.
            bool isDirectFile = TestSupportedResolver(i, AssetSupportedResolver(38542)) | isPasswordFile || TestSupportedResolver(i, AssetSupportedResolver(38690));

            // Tries the FTW text format first and falls back to GEDCOM; if no version group below
            // matches, control falls through to the later kind checks and can end at Idle.
            if (isGedcomFile)
            {
                try
                {
                    // A successful read means the file is FTW text. When VerifySupportedProperty
                    // rejects it, the flow stops at Idle; otherwise a warning is shown and the
                    // import proceeds with RateSupportedProperty's value.
                    FTWTextFileInfo textFile = FTWTextFileInfo.Read((string)i, null);
                    if (!VerifySupportedProperty(textFile))
                    {
                        InstantiateSupportedWriter(LoginSupportedProperty(), WriteSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        ResolveSupportedWriter(InvocationCodeState.Idle);
                        return;
                    }
                    InstantiateSupportedWriter(CheckSupportedProperty(), WriteSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    InstantiateSupportedProperty(i, RateSupportedProperty(textFile), AssetSupportedResolver(38780));
                    return;
                }
                catch (NotAFTWTextFileException)
                {
                }
                catch (GedcomFileAccessException)
                {
                    // An access failure stops the whole attempt here, so the GEDCOM read below is
                    // not tried.
                    InstantiateSupportedWriter(ForgotSupportedProperty(), WriteSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.None);
                    ResolveSupportedWriter(InvocationCodeState.Idle);
                    return;
                }

                // Reached only through the empty NotAFTWTextFileException catch: the same path is
                // re-read as GEDCOM.
                GedcomFileInfo gedcom;
                try
                {
                    gedcom = GedcomFileInfo.Read((string)i, null);
                }
                catch (NotAGedcomFileException)
                {
                    InstantiateSupportedWriter(CalculateSupportedProperty(), WriteSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    ResolveSupportedWriter(InvocationCodeState.Idle);
                    return;
                }
                catch (GedcomFileAccessException)
                {
                    InstantiateSupportedWriter(ForgotSupportedProperty(), WriteSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.None);
                    ResolveSupportedWriter(InvocationCodeState.Idle);
                    return;
                }

                // A GEDCOM file that fails InvokeSupportedProperty gets the same message as a
                // rejected FTW text file.
                if (!InvokeSupportedProperty(gedcom))
                {
                    InstantiateSupportedWriter(LoginSupportedProperty(), WriteSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    ResolveSupportedWriter(InvocationCodeState.Idle);
                    return;
                }

                // Passes RegisterSupportedProperty's value and whether the header value equals one
                // resource string to RevertSupportedProperty; value is then reused for
                // AssetSupportedService's result.
                string value = (string)CountSupportedProperty(gedcom);
                RevertSupportedProperty(RegisterSupportedProperty(), CollectSupportedResolver(value, AssetSupportedResolver(38790)));

                value = (string)AssetSupportedService(gedcom);
                // Ten values import after a warning that includes AssetSupportedService's value;
                // the next three import silently; one more imports after a different warning.
                if (CollectSupportedResolver(value, AssetSupportedResolver(38830)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38840)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38820)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38860)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38870)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38880)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38890)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38900)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38910)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38850)))
                {
                    InstantiateSupportedWriter(ForgotSupportedResolver(ChangeSupportedService(), AssetSupportedService(gedcom)), WriteSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    InstantiateSupportedProperty(i, DefineSupportedService(gedcom), AssetSupportedService(gedcom));
                    return;
                }
                if (CollectSupportedResolver(value, AssetSupportedResolver(38930)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38920)) ||
                    CollectSupportedResolver(value, AssetSupportedResolver(38944)))
                {
                    InstantiateSupportedProperty(i, DefineSupportedService(gedcom), AssetSupportedService(gedcom));
                    return;
                }
                if (CollectSupportedResolver(value, AssetSupportedResolver(38954)))
                {
                    InstantiateSupportedWriter(DeleteSupportedService(), PatchSupportedService(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    InstantiateSupportedProperty(i, DefineSupportedService(gedcom), AssetSupportedService(gedcom));
                    return;
                }
            }

            // Stores i through SetSupportedProperty so it can be opened after the password is
            // entered; AwakeTokenizer maps PasswordRequired to the password input view.
            if (isPasswordFile)
            {
                SetSupportedProperty(UpdateSupportedResolver(), i);
                ResolveSupportedWriter(InvocationCodeState.PasswordRequired);
                return;
            }

            if (isDirectFile)
            {
                // The null second argument is passed for the col-style parameter.
                ResolveSupportedProperty(i, null);
                return;
            }

            if (isFhsFile)
            {
                // The dialog is configured through CountSupportedResolver before ShowDialog, which
                // blocks until it closes; the state is not changed here.
                ImportFHSDialog importDialog = new ImportFHSDialog((string)i);
                CountSupportedResolver(importDialog, InvokeSupportedResolver(VisitSupportedResolver()));
                importDialog.ShowDialog();
                return;
            }

            if (isPackedFile)
            {
                // Packed files always use kind 2, while other files get a kind computed from i.
                StopSupportedService(i, 2);
                return;
            }

            if (isOtherFile)
            {
                int kind = ConcatSupportedService(i);
                StopSupportedService(i, kind);
                return;
            }

            ResolveSupportedWriter(InvocationCodeState.Idle);
        }

        /// <summary>
        /// Refuses to load unless PostSupportedService accepts init and LogoutSupportedProperty is
        /// false. Otherwise it shows LoadingScreen, then attaches InitTokenizer to the loader's
        /// event before CompareSupportedService receives the loader, ManageSupportedWriter's value,
        /// init and col.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetTokenizer(object init, object col)
        {
            if (!PostSupportedService(init) || LogoutSupportedProperty(init))
            {
                ResolveSupportedWriter(InvocationCodeState.Idle);
                return;
            }

            ResolveSupportedWriter(InvocationCodeState.LoadingScreen);
            ExcludeSupportedProperty();
            var loader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
            loader.CollectGetter((EventHandler<EventArgs>)VerifySupportedWriter(loader.CalculateGetter(), new EventHandler<EventArgs>(InitTokenizer)));
            CompareSupportedService(ReadSupportedWriter(NewSupportedWriter()), ManageSupportedWriter(NewSupportedWriter()), init, col);
        }

        /// <summary>
        /// Event handler for the FileLoader. It first detaches itself so one subscription yields
        /// one run. The first five checks are tried in order and the first match wins; each match
        /// sets Failed. Only the fifth shows no message and calls ExcludeSupportedProperty instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitTokenizer(object instance, object connection)
        {
            var loader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
            loader.CollectGetter((EventHandler<EventArgs>)LoginSupportedWriter(loader.CalculateGetter(), new EventHandler<EventArgs>(InitTokenizer)));

            if (CallSupportedService(ReadSupportedWriter(NewSupportedWriter())))
            {
                ResolveSupportedWriter(InvocationCodeState.Failed);
                InstantiateSupportedWriter(CreateSupportedService(), InterruptSupportedService(), MessageBoxButton.OK, MessageBoxImage.None);
            }
            else if (PublishSupportedService(ReadSupportedWriter(NewSupportedWriter())))
            {
                ResolveSupportedWriter(InvocationCodeState.Failed);
                InstantiateSupportedWriter(AddSupportedService(), InsertSupportedService(), MessageBoxButton.OK, MessageBoxImage.None);
            }
            else if (CalcSupportedService(ReadSupportedWriter(NewSupportedWriter())))
            {
                ResolveSupportedWriter(InvocationCodeState.Failed);
                InstantiateSupportedWriter(OrderSupportedService(), RateSupportedWriter(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else if (!WriteSupportedWriter(ReadSupportedWriter(NewSupportedWriter())))
            {
                ResolveSupportedWriter(InvocationCodeState.Failed);
                InstantiateSupportedWriter(CancelSupportedService(), RateSupportedWriter(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else if (!CloneSupportedService(AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter()))))
            {
                ResolveSupportedWriter(InvocationCodeState.Failed);
                ExcludeSupportedProperty();
            }
            else
            {
                // Success path: Loaded is set before the loaded data goes to
                // CustomizeSupportedProperty and ListSupportedProperty.
                ResolveSupportedWriter(InvocationCodeState.Loaded);
                CustomizeSupportedProperty(AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter())));
                ListSupportedProperty(MoveSupportedProperty(), AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter())));
                // The version dialog opens only after a successful load and takes its path as a
                // string from RestartSupportedService.
                if (EnableSupportedService(ReadSupportedWriter(NewSupportedWriter())))
                {
                    NewFileVersionDialogWindow versionDialog = new NewFileVersionDialogWindow((string)RestartSupportedService(ReadSupportedWriter(NewSupportedWriter())));
                    CountSupportedResolver(versionDialog, InvokeSupportedResolver(VisitSupportedResolver()));
                    versionDialog.ShowDialog();
                }
            }

            // Runs after every outcome, success or failure.
            ForgotSupportedWriter();
        }

        /// <summary>
        /// Maps a state to UI changes. Loaded, Failed and Idle all start with
        /// ValidateSupportedResolver. Idle shows Welcome only when the People collection counts
        /// zero. LoadingScreen only raises the Busy action, and any unlisted state shows Welcome.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AwakeTokenizer(InvocationCodeState i)
        {
            switch (i)
            {
                case InvocationCodeState.PasswordRequired:
                    TestSupportedProperty(ConnectSupportedProperty(), PasswordNavigation.PasswordView.PasswordInput);
                    DisableSupportedProperty(LogoutSupportedWriter(), ApplicationNavigation.AppView.Password);
                    return;
                case InvocationCodeState.Loaded:
                    ValidateSupportedResolver(UpdateSupportedResolver());
                    if (PushSupportedProperty(((FamilyTreeData)NewSupportedWriter()).People) == 0) ViewSupportedProperty(ApplicationNavigation.AppView.Welcome);
                    ViewSupportedProperty(ApplicationNavigation.AppView.Chart);
                    return;
                case InvocationCodeState.Failed:
                    ValidateSupportedResolver(UpdateSupportedResolver());
                    ExcludeSupportedProperty();
                    ViewSupportedProperty(ApplicationNavigation.AppView.Welcome);
                    return;
                case InvocationCodeState.LoadingScreen:
                    DeleteSupportedProperty(ApplicationNavigation.AppAction.Busy);
                    return;
                case InvocationCodeState.Idle:
                    ValidateSupportedResolver(UpdateSupportedResolver());
                    if (PushSupportedProperty(((FamilyTreeData)NewSupportedWriter()).People) == 0) ViewSupportedProperty(ApplicationNavigation.AppView.Welcome);
                    return;
                default:
                    ViewSupportedProperty(ApplicationNavigation.AppView.Welcome);
                    return;
            }
        }

        /// <summary>
        /// Returns AwakeSupportedService's answer for the current loader and i.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool RunTokenizer(object i)
        {
            return AwakeSupportedService(ReadSupportedWriter(NewSupportedWriter()), i);
        }

        /// <summary>
        /// Runs a fixed sequence on the current loader and data. It starts with the same
        /// ListSupportedProperty call as InitTokenizer's success path and ends with
        /// ForgotSupportedWriter, as InitTokenizer does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReflectTokenizer()
        {
            ListSupportedProperty(MoveSupportedProperty(), AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter())));
            MapSupportedWriter(ReadSupportedWriter(NewSupportedWriter()));
            RemoveSupportedWriter(ManageSupportedWriter(NewSupportedWriter()));
            RestartSupportedProperty();
            MoveSupportedService();
            ListSupportedService();
            ForgotSupportedWriter();
        }

        /// <summary>
        /// Calls DestroySupportedService before PopSupportedService.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PostTokenizer()
        {
            DestroySupportedService();
            PopSupportedService();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopTokenizer()
        {
            ExcludeSupportedService(ReadSupportedWriter(NewSupportedWriter()));
        }

        /// <summary>
        /// Returns the shared _VisitorStub value that SearchTokenizer sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ClassCodeWatcher ExcludeTokenizer()
        {
            return _VisitorStub;
        }

        /// <summary>
        /// The cast means a non-null object that is not a ClassCodeWatcher throws
        /// InvalidCastException and leaves the stored value unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchTokenizer(object init)
        {
            _VisitorStub = (ClassCodeWatcher)init;
        }
    }
}
