/*
 * Sets up a family-tree file at startup and handles GEDCOM import and export through static
 * helpers shared with the rest of the partial class. CreateStruct and StartStruct share the
 * methodStub flag, so whichever finishes first blocks later runs of both. StopStruct attaches
 * ResetStruct to the loader before PrepareSupportedProperty starts loading, and ResetStruct
 * detaches it and reports Loaded or LoadFailed. GEDCOM export is split across static fields:
 * PatchStruct stores the key in paramsStub, VisitStruct writes the result to configurationStub,
 * and ValidateStruct reports the result and clears paramsStub.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Services;

namespace MyFamilyTree.Filter
{
    internal static partial class FileCommandWorkflow
    {
        /// <summary>
        /// Builds a FileLoader for the stored path and restores the current person. It then
        /// prepares the export selection and calls ReadSupportedResolver with true. StartStruct
        /// repeats these steps with different loader accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateStruct()
        {
            // methodStub is set only on the last line, so an exception part way through leaves it
            // false and the next call runs every step again.
            if (methodStub)
            {
                return;
            }
            SearchSupportedResolver(GetSupportedResolver(VisitSupportedResolver()), new Action(PostTokenizer), new object[0]);
            SearchSupportedResolver(GetSupportedResolver(VisitSupportedResolver()), new Action(PopTokenizer), new object[0]);
            // This one path goes to the FileLoader, RunSupportedResolver and
            // ReadSupportedResolver, so all three use the same file.
            var lastFilePath=(string)SetupSupportedResolver(string.Empty);
            ComputeSupportedResolver(new FileLoader(lastFilePath));
            PushSupportedResolver(RegisterSupportedWriter(), ManageSupportedWriter(NewSupportedWriter()));
            FindSupportedResolver(RunSupportedResolver(RegisterSupportedWriter(), lastFilePath));
            ((DataCollection)DefineSupportedResolver()).PeopleCollection.Current=((DataCollection)DefineSupportedResolver()).PeopleCollection.Find((string)ExcludeSupportedResolver(((FamilyTreeData)NewSupportedWriter()).People.Current), null);
            // Initialize runs only after Current has been looked up again by the key taken from
            // the previous People.Current.
            ExportPeopleHelper.Initialize((DataCollection)DefineSupportedResolver());
            if (PrintSupportedResolver(FillSupportedResolver(UpdateSupportedResolver())))
            {
                SelectSupportedResolver();
            }
            if (LogoutSupportedResolver(FillSupportedResolver(UpdateSupportedResolver())))
            {
                SetSupportedResolver();
            }
            var exportPeopleOption=StartSupportedResolver(FillSupportedResolver(UpdateSupportedResolver()));
            // Only SelectedPeople adds people to the helper; any other option leaves the result of
            // Initialize as it is.
            switch (exportPeopleOption)
            {
                case ExportPeopleOption.SelectedPeople:
                    ExportPeopleHelper.IncludePeople(((ExportPeopleOptions)FillSupportedResolver(UpdateSupportedResolver())).SelectedPeople);
                    break;
            }
            ResolveSupportedResolver();
            ReadSupportedResolver(lastFilePath, NewSupportedResolver(FillSupportedResolver(UpdateSupportedResolver())), true);
            methodStub=true;
        }

        /// <summary>
        /// First collects the keys of every person that ReflectSupportedResolver does not skip,
        /// taking two strings per person. It then copies the file from one loader to the other
        /// without overwriting. Last, it passes each stored file id that is not among those strings
        /// to RateSupportedResolver.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DestroyStruct()
        {
            var includedPeople=new List<string>();
            foreach (var person in ((DataCollection)DefineSupportedResolver()).PeopleCollection)
            {
                // A skipped person adds neither string, so stored ids that match only that person
                // are handled by the loop below.
                if (ReflectSupportedResolver(ManageSupportedResolver(MapSupportedResolver(person))))
                {
                    continue;
                }
                includedPeople.Add((string)ManageSupportedResolver(MapSupportedResolver(person)));
                includedPeople.Add((string)RemoveSupportedResolver(MapSupportedResolver(person)));
            }

            VerifySupportedResolver(ReadSupportedWriter(NewSupportedWriter()));
            VerifySupportedResolver(RegisterSupportedWriter());
            // The third argument, false, means CopyFile is asked not to overwrite an existing
            // target.
            FileSystemHelper.CopyFile(LoginSupportedResolver(ReadSupportedWriter(NewSupportedWriter())), LoginSupportedResolver(RegisterSupportedWriter()), false);
            WriteSupportedResolver(ReadSupportedWriter(NewSupportedWriter()));
            WriteSupportedResolver(RegisterSupportedWriter());

            IEnumerable<string> storedIds=null;
            var fileLoader=(FileLoader)RegisterSupportedWriter();
            if (fileLoader!=null)
            {
                var database=fileLoader.ExcludeGetter();
                if (database!=null)
                {
                    var storage=CheckSupportedResolver(database);
                    if (storage!=null)
                    {
                        // Select is deferred, so ids are projected only as the loop below walks
                        // them. If the loader, database or storage is null, storedIds stays null.
                        storedIds=System.Linq.Enumerable.Select(((LiteDB.ILiteStorage<string>)storage).FindAll(), file => file.Id);
                    }
                }
            }

            // A null storedIds becomes an empty list, so the loop does nothing. Contains scans the
            // list, so the cost grows with people times stored files.
            foreach (var id in storedIds??new List<string>())
            {
                if (includedPeople.Contains(id))
                {
                    continue;
                }
                var database=AwakeSupportedResolver(RegisterSupportedWriter());
                if (database==null)
                {
                    continue;
                }
                var storage=CheckSupportedResolver(database);
                if (storage!=null)
                {
                    RateSupportedResolver(storage, id);
                }
            }
        }

        /// <summary>
        /// Handler for the loader's event, taken as (object, object) so it can be wrapped as an
        /// EventHandler&lt;EventArgs&gt;. It first updates its own entry through
        /// LoginSupportedWriter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ViewStruct(object def, object pol)
        {
            var fileLoader=(FileLoader)RegisterSupportedWriter();
            fileLoader.RemoveGetter((EventHandler<EventArgs>)LoginSupportedWriter(fileLoader.FillGetter(), new EventHandler<EventArgs>(ViewStruct)));
            // The && short-circuits, so the OK/Cancel box appears only when PatchSupportedResolver
            // returns false. Only OK takes the early return; Cancel or a true result sets Ready.
            if (!PatchSupportedResolver(RegisterSupportedWriter()) && InstantiateSupportedWriter(ForgotSupportedResolver(InstantiateSupportedResolver(), ConnectSupportedResolver(UpdateSupportedResolver())), RateSupportedWriter(), MessageBoxButton.OKCancel, MessageBoxImage.Exclamation)==MessageBoxResult.OK)
            {
                CalculateSupportedResolver();
                return;
            }
            IncludeSupportedResolver(InvocationCodeState.Ready);
        }

        /// <summary>
        /// Plain accessor for the _QueueStub loader field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FileLoader DefineTokenizer()
        {
            return _QueueStub;
        }

        /// <summary>
        /// The cast throws if value is not a FileLoader; null is stored as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterTokenizer(object value)
        {
            _QueueStub=(FileLoader)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssetStruct()
        {
            // The GEDCOM file is chosen here and opened as any other file is.
            var fileNames=MyFamilyTree.Identifiers.FileChooser.ShowDialog(MyFamilyTree.Identifiers.FileChooser.FileChooserMode.Open, MyFamilyTree.Identifiers.FileChooser.FileType.Gedcom, WriteSupportedProperty(), String.Empty, null);
            // Only the first chosen name is passed on; a cancelled dialog passes null.
            StartSupportedProperty(fileNames != null ? fileNames[0] : null);
        }

        /// <summary>
        /// Resets the MSGFLT mode, then acts on the three-way answer from RevertSupportedResolver.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectStruct()
        {
            RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.MSGFLT_RESET);
            var buttonResult=RevertSupportedResolver();
            switch (buttonResult)
            {
                case MessageBoxResult.Yes:
                    break;
                case MessageBoxResult.No:
                    AssetSupportedProperty();
                    break;
                // Yes does nothing here. Cancel calls ValidateSupportedResolver, and any other
                // result, such as None, does nothing.
                default:
                    if (buttonResult==MessageBoxResult.Cancel)
                    {
                        ValidateSupportedResolver(UpdateSupportedResolver());
                    }
                    break;
            }
        }

        /// <summary>
        /// Starts loading a file. The app action is set to Loading before the StartSupportedWriter
        /// check, so an early return still leaves Loading set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopStruct(object def, object map, object proc)
        {
            SetSupportedWriter(LogoutSupportedWriter(), ApplicationNavigation.AppAction.Loading);
            if (StartSupportedWriter(def))
            {
                return;
            }
            ResolveSupportedWriter(InvocationCodeState.LoadingScreen);
            MapSupportedWriter(ReadSupportedWriter(NewSupportedWriter()));
            RemoveSupportedWriter(ManageSupportedWriter(NewSupportedWriter()));
            var fileLoader=(FileLoader)ReadSupportedWriter(NewSupportedWriter());
            // ResetStruct is attached before PrepareSupportedProperty starts, so a completion
            // raised during that call still reaches it.
            fileLoader.CollectGetter((EventHandler<EventArgs>)VerifySupportedWriter(fileLoader.CalculateGetter(), new EventHandler<EventArgs>(ResetStruct)));
            PrepareSupportedProperty(ReadSupportedWriter(NewSupportedWriter()), ManageSupportedWriter(NewSupportedWriter()), def, map, proc);
        }

        /// <summary>
        /// Loading-finished handler. It updates its own entry through LoginSupportedWriter, the
        /// combiner StopStruct's attach paired with VerifySupportedWriter. It then sets Loaded, or
        /// LoadFailed plus an error box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ResetStruct(object init, object b)
        {
            var fileLoader=(FileLoader)ReadSupportedWriter(NewSupportedWriter());
            fileLoader.CollectGetter((EventHandler<EventArgs>)LoginSupportedWriter(fileLoader.CalculateGetter(), new EventHandler<EventArgs>(ResetStruct)));
            switch (WriteSupportedWriter(ReadSupportedWriter(NewSupportedWriter())))
            {
                case true:
                    ResolveSupportedWriter(InvocationCodeState.Loaded);
                    break;
                default:
                    ResolveSupportedWriter(InvocationCodeState.LoadFailed);
                    InstantiateSupportedWriter(ChangeSupportedProperty(), RateSupportedWriter(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    break;
            }
            // Runs on both the success and the failure branch.
            ForgotSupportedWriter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginStruct()
        {
            // The dialog is modal and its result is not used here.
            var exportGedcomDialog=new ExportGedcomDialog(false);
            CountSupportedResolver(exportGedcomDialog, InvokeSupportedResolver(VisitSupportedResolver()));
            exportGedcomDialog.ShowDialog();
        }

        /// <summary>
        /// Stores key in paramsStub before the work starts, because VisitStruct reads the key only
        /// from that field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchStruct(object key)
        {
            DefineSupportedProperty();
            DeleteSupportedProperty(ApplicationNavigation.AppAction.Filtering);
            paramsStub=key;
            PatchSupportedProperty(new DoWorkEventHandler(VisitStruct), new RunWorkerCompletedEventHandler(ValidateStruct));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void VisitStruct(object param, object visitor)
        {
            // Runs as the DoWork handler. paramsStub is cast to string and passed to Export as the
            // second argument, and the bool result waits in configurationStub for ValidateStruct.
            configurationStub = new MyFamilyTree.Identifiers.GedcomFileWriter().Export((DataCollection)DefineSupportedResolver(), (string)paramsStub, NewSupportedResolver(FillSupportedResolver(UpdateSupportedResolver())), null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ValidateStruct(object task, object selection)
        {
            // paramsStub is cleared only after the worker is done, so VisitStruct always finds the
            // key still set.
            StopSupportedProperty(stateStub);
            paramsStub=null;
            if (!configurationStub)
            {
                InstantiateSupportedWriter(ConcatSupportedProperty(), PostSupportedProperty(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            IncludeSupportedResolver(InvocationCodeState.Ready);
        }

        /// <summary>
        /// Keeps the new worker in stateStub, which ValidateStruct later passes to
        /// StopSupportedProperty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ChangeStruct(object init, object vis)
        {
            stateStub = new BackgroundWorker();
            CompareSupportedProperty(stateStub, init);
            CallSupportedProperty(stateStub, vis);
            CreateSupportedProperty(stateStub);
        }

        /// <summary>
        /// Same sequence as CreateStruct, with three changes. The loader goes through
        /// InterruptSupportedProperty and PublishSupportedProperty, and the person key uses ?.Id,
        /// so a null current person gives a null key. ResolveSupportedResolver is not called, and
        /// ReadSupportedResolver gets false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StartStruct()
        {
            if (methodStub)
            {
                return;
            }
            SearchSupportedResolver(GetSupportedResolver(VisitSupportedResolver()), new Action(PostTokenizer), new object[0]);
            SearchSupportedResolver(GetSupportedResolver(VisitSupportedResolver()), new Action(PopTokenizer), new object[0]);
            var lastFilePath=(string)SetupSupportedResolver(string.Empty);
            InterruptSupportedProperty(new FileLoader(lastFilePath));
            PushSupportedResolver(PublishSupportedProperty(), ManageSupportedWriter(NewSupportedWriter()));
            FindSupportedResolver(RunSupportedResolver(PublishSupportedProperty(), lastFilePath));
            ((DataCollection)DefineSupportedResolver()).PeopleCollection.Current=((DataCollection)DefineSupportedResolver()).PeopleCollection.Find(((FamilyTreeData)NewSupportedWriter()).People.Current?.Id, null);
            ExportPeopleHelper.Initialize((DataCollection)DefineSupportedResolver());
            if (PrintSupportedResolver(FillSupportedResolver(UpdateSupportedResolver())))
            {
                SelectSupportedResolver();
            }
            if (LogoutSupportedResolver(FillSupportedResolver(UpdateSupportedResolver())))
            {
                SetSupportedResolver();
            }
            var exportPeopleOption=StartSupportedResolver(FillSupportedResolver(UpdateSupportedResolver()));
            switch (exportPeopleOption)
            {
                case ExportPeopleOption.SelectedPeople:
                    ExportPeopleHelper.IncludePeople(((ExportPeopleOptions)FillSupportedResolver(UpdateSupportedResolver())).SelectedPeople);
                    break;
            }
            ReadSupportedResolver(lastFilePath, NewSupportedResolver(FillSupportedResolver(UpdateSupportedResolver())), false);
            methodStub=true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QueryStruct()
        {
            // Passes the loader's path from AddSupportedProperty to WriteStruct.
            WriteStruct((string)AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter())));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatStruct()
        {
            // Same call as QueryStruct, but with an empty string in place of the loader's path.
            WriteStruct("");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeStruct(object asset)
        {
            // Only DELETE and UPDATE act; every other mode does nothing.
            switch (InsertSupportedProperty(UpdateSupportedResolver()))
            {
                case MSGFLT.MSGFLT_DELETE:
                    CalcSupportedProperty(ConnectSupportedResolver(UpdateSupportedResolver()), asset);
                    break;
                case MSGFLT.MSGFLT_UPDATE:
                    // The cast throws unless asset is a SecureString or null.
                    CompareStruct(ConnectSupportedResolver(UpdateSupportedResolver()), (System.Security.SecureString)asset);
                    break;
            }
        }
    }
}
