/*
 * Coordinates file workflows for the family data, handing each step to the SupportedWriter and
 * SupportedResolver helpers. CallStruct and InsertStruct put the app into a loading state, attach
 * a completion handler to the FileLoader and start the work. When the loader signals, PushStruct
 * or TestStruct sets Ready or Error and then calls ForgotSupportedWriter. ListStruct runs up to
 * four optional export steps and counts failures, and its finally block resets shared state
 * whatever the outcome. DeleteStruct and FindStruct let the user pick a file and pass it on to
 * CompareStruct or FlushSupportedResolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows;
using static Telvozo.Listeners.ApplicationNavigation;
using Telvozo.MyFamilyTree;
using Telvozo.Services;
using LiteDB;
using MyFamilyTree.Classes;
using MyFamilyTree.Identifiers;

namespace MyFamilyTree.Filter
{
    internal static partial class FileCommandWorkflow
    {
        /// <summary>
        /// Returns whatever MoveTokenizer last stored, or null before any store.
        /// </summary>
        private static FileLoader NewTokenizer() => _UtilsStub;
        /// <summary>
        /// The cast throws InvalidCastException for a non-null def that is not a FileLoader, and it
        /// accepts null.
        /// </summary>
        private static void MoveTokenizer(object def) => _UtilsStub = (FileLoader)def;
        private static FileLoader _UtilsStub;
        /// <summary>
        /// Cleared in ListStruct's finally block, so it is false after every ListStruct call,
        /// including failed ones.
        /// </summary>
        private static bool methodStub;
        private static FileLoader _QueueStub;
        private static object stateStub;
        private static object paramsStub;
        private static bool configurationStub;

        private static ClassCodeWatcher _VisitorStub;
        /// <summary>
        /// connection is passed through unchanged to CustomizeIssuer, and null is its default.
        /// </summary>
        internal static void CallStruct(object def, Encoding connection = null)
        {
            // The Loading action is set before the early-return check, so it is recorded even when
            // StartSupportedWriter stops the call.
            SetSupportedWriter(LogoutSupportedWriter(), AppAction.Loading);
            // A true result ends the call before the loading screen appears or any handler is
            // attached.
            if (StartSupportedWriter(def))
                return;
            ResolveSupportedWriter(FileCommandWorkflow.InvocationCodeState.LoadingScreen);
            MapSupportedWriter(ReadSupportedWriter(NewSupportedWriter()));
            RemoveSupportedWriter(ManageSupportedWriter(NewSupportedWriter()));
            FileLoader loader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
            // PushStruct is attached before CustomizeIssuer starts the work, so it is in place
            // however quickly the loader signals.
            loader.CollectGetter((EventHandler<EventArgs>)VerifySupportedWriter(loader.CalculateGetter(),
                new EventHandler<EventArgs>(PushStruct)));
            ((FileLoader)ReadSupportedWriter(NewSupportedWriter())).CustomizeIssuer(
                (DataCollection)ManageSupportedWriter(NewSupportedWriter()), (string)def, connection);
        }
        /// <summary>
        /// Completion handler for CallStruct. Both arguments are ignored, and the outcome is read
        /// back from the loader instead.
        /// </summary>
        private static void PushStruct(object item, object map)
        {
            FileLoader loader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
            // Hands the loader's getter and this same handler to LoginSupportedWriter, where
            // CallStruct used VerifySupportedWriter, before the result is read.
            loader.CollectGetter((EventHandler<EventArgs>)LoginSupportedWriter(loader.CalculateGetter(),
                new EventHandler<EventArgs>(PushStruct)));
            // WriteSupportedWriter's verdict on the loader picks the branch: true gives Ready, and
            // false gives Error plus a message box.
            if (WriteSupportedWriter(ReadSupportedWriter(NewSupportedWriter())))
            {
                ResolveSupportedWriter(FileCommandWorkflow.InvocationCodeState.Ready);
            }
            else
            {
                ResolveSupportedWriter(FileCommandWorkflow.InvocationCodeState.Error);
                // Shows a modal box with only an OK button and the Hand (error) icon, using text
                // from CheckSupportedWriter and RateSupportedWriter.
                InstantiateSupportedWriter(CheckSupportedWriter(), RateSupportedWriter(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Runs on both branches, after the state and any message box.
            ForgotSupportedWriter();
        }
        /// <summary>
        /// Same start-up sequence as CallStruct, but it attaches TestStruct and starts the work
        /// through CalculateSupportedWriter, passing reference and nextconnection.
        /// </summary>
        internal static void InsertStruct(object reference, int nextconnection) 
        {
            SetSupportedWriter(LogoutSupportedWriter(), AppAction.Loading);
            if (StartSupportedWriter(reference))
                return;
            ResolveSupportedWriter(FileCommandWorkflow.InvocationCodeState.LoadingScreen);
            MapSupportedWriter(ReadSupportedWriter(NewSupportedWriter()));
            RemoveSupportedWriter(ManageSupportedWriter(NewSupportedWriter()));
            FileLoader loader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
            loader.CollectGetter((EventHandler<EventArgs>)VerifySupportedWriter(loader.CalculateGetter(),
                new EventHandler<EventArgs>(TestStruct)));
            CalculateSupportedWriter(ReadSupportedWriter(NewSupportedWriter()), ManageSupportedWriter(NewSupportedWriter()),
                reference, nextconnection);
        }

        /// <summary>
        /// Completion handler for InsertStruct. It matches PushStruct except that the error text
        /// comes from InvokeSupportedWriter.
        /// </summary>
        private static void TestStruct(object spec, object cont)
        {
            FileLoader loader = (FileLoader)ReadSupportedWriter(NewSupportedWriter());
            loader.CollectGetter((EventHandler<EventArgs>)LoginSupportedWriter(loader.CalculateGetter(),
                new EventHandler<EventArgs>(TestStruct)));
            if (WriteSupportedWriter(ReadSupportedWriter(NewSupportedWriter())))
            {
                ResolveSupportedWriter(FileCommandWorkflow.InvocationCodeState.Ready);
            }
            else
            {
                ResolveSupportedWriter(FileCommandWorkflow.InvocationCodeState.Error);
                InstantiateSupportedWriter(InvokeSupportedWriter(), RateSupportedWriter(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            ForgotSupportedWriter();
        }
        /// <summary>
        /// Returns true only when every enabled step succeeds and nothing throws. Steps run in a
        /// fixed order: comparerole, containsvalue3, isinit4, createkey2. With all four flags false
        /// it returns true.
        /// </summary>
        internal static bool ListStruct(object init, object pred, bool comparerole, bool createkey2, bool containsvalue3, bool isinit4)
        {
            bool success = false;
            // Failures in the comparerole and createkey2 steps are counted here rather than ending
            // the method. A failed file copy in the containsvalue3 step returns false at once.
            int errors = 0;
            try
            {
                CountSupportedWriter();
                if (comparerole)
                {
                    // The true and false calls bracket this step. An exception in between skips
                    // the false call.
                    RevertSupportedWriter(RegisterSupportedWriter(), true);
                    string libaryPath = (string)ChangeSupportedResolver(init,
                        PrepareSupportedResolver(pred, AssetSupportedResolver(38542)));
                    DeleteSupportedResolver(RegisterSupportedWriter(), DefineSupportedResolver(), libaryPath);
                    // A false result adds one error, and the later steps still run.
                    if (!PatchSupportedResolver(RegisterSupportedWriter()))
                        errors++;
                    RevertSupportedWriter(RegisterSupportedWriter(), false);
                }
                if (containsvalue3)
                {
                    var packagedFiles = ((DataCollection)DefineSupportedResolver()).PackagedFileCollection;
                    string workDir = (string)ChangeSupportedResolver(init, StopSupportedResolver());
                    ConcatSupportedResolver(workDir);
                    // Holds every output name already taken, so photo copies below can be given
                    // names that do not collide.
                    List<string> packagesList = packagedFiles.Select<PackagedFile, string>(
                        FileCommandWorkflow.ProcessCodeState.procStrategy.DisableInterpreter).ToList();
                    foreach (PackagedFile file in packagedFiles)
                    {
                        // A failed copy returns false right away. The finally block still runs,
                        // but the later steps and photo copies do not.
                        if (!FileSystemHelper.CopyFile(PostSupportedResolver(file),
                            ChangeSupportedResolver(workDir, CompareSupportedResolver(file)), false))
                            return false;
                        Photo image = file as Photo;
                        if (image == null)
                            continue;
                        // A false result skips the extra copy for this photo. The packaged file
                        // itself was already copied above.
                        if (!InterruptSupportedResolver(CallSupportedResolver(image), CreateSupportedResolver(image)))
                            continue;
                        ServicePredicateProperty predicate = new ServicePredicateProperty();
                        string name = (string)PublishSupportedResolver(CompareSupportedResolver(file));
                        string extension = (string)AddSupportedResolver(CompareSupportedResolver(file));
                        // First candidate name, built from the file's name, its extension and
                        // CalcSupportedResolver.
                        predicate._ObjectStrategy = (string)OrderSupportedResolver(InsertSupportedResolver(),
                            AssetSupportedResolver(38562), new object[] { name, extension, CalcSupportedResolver() });
                        int processIndex = 1;
                        // While any taken name matches the candidate, rebuild it with a counter.
                        // For example, if the first candidate and the one for counter 1 are both
                        // taken, the loop stops at counter 2.
                        while (packagesList.Any(predicate.CloneInterpreter))
                        {
                            predicate._ObjectStrategy = (string)OrderSupportedResolver(InsertSupportedResolver(),
                                AssetSupportedResolver(38588), new object[] { name, processIndex, extension, CalcSupportedResolver() });
                            processIndex++;
                        }
                        // Recording the chosen name makes later photos with the same base name
                        // move on to the next free counter.
                        packagesList.Add(predicate._ObjectStrategy);
                        if (!FileSystemHelper.CopyFile(
                            ChangeSupportedResolver(CancelSupportedResolver(), CallSupportedResolver(image)),
                            ChangeSupportedResolver(workDir, predicate._ObjectStrategy), false))
                            return false;
                    }
                }
                if (isinit4)
                {
                    // ToDictionary throws on a duplicate or null key. The catch below turns that
                    // into a logged failure and a false return.
                    Dictionary<string, Person> dic =
                        ((DataCollection)DefineSupportedResolver()).PeopleCollection
                            .Where<Person>(FileCommandWorkflow.ProcessCodeState.procStrategy.CountInterpreter)
                            .ToDictionary<Person, string, Person>(FileCommandWorkflow.ProcessCodeState.procStrategy.ComputeInterpreter,
                                FileCommandWorkflow.ProcessCodeState.procStrategy.RevertInterpreter);
                    string loadPath = (string)ChangeSupportedResolver(init, RestartSupportedResolver());
                    ConcatSupportedResolver(loadPath);
                    foreach (LiteFileInfo entry in ((LiteStorage)MoveSupportedResolver(AwakeSupportedResolver(RegisterSupportedWriter()))).FindAll())
                    {
                        // Stored entries whose key matches no selected person are skipped, not
                        // treated as errors.
                        if (!dic.ContainsKey((string)ListSupportedResolver(entry)))
                            continue;
                        Person person = dic[(string)ListSupportedResolver(entry)];
                        // The third argument is passed as true. The target name is built from the
                        // person through DestroySupportedResolver, PopSupportedResolver and
                        // ExcludeSupportedResolver.
                        ViewSupportedResolver(entry, ChangeSupportedResolver(loadPath,
                            CustomizeSupportedResolver(AssetSupportedResolver(38620),
                                PopSupportedResolver(DestroySupportedResolver(person)), ExcludeSupportedResolver(person))), true);
                    }
                }
                if (createkey2)
                {
                    string syncTablePath = (string)ChangeSupportedResolver(init, AssetSupportedResolver(38650));
                    ConcatSupportedResolver(syncTablePath);
                    GedcomFileWriter bridge = new GedcomFileWriter();
                    // A false result from Export counts as one error instead of stopping the
                    // export, so the remaining steps have already run.
                    errors += bridge.Export((DataCollection)DefineSupportedResolver(),
                        (string)ChangeSupportedResolver(syncTablePath, AssetSupportedResolver(38666)), true,
                        (string)InitSupportedResolver()) ? 0 : 1;
                }
                success = errors == 0;
            }
            catch (Exception e)
            {
                // Every exception from any step ends up here. It is logged with true and turned
                // into a false result rather than rethrown.
                global::Telvozo.MyFamilyTree.Logger.Log(e, true);
                success = false;
            }
            finally
            {
                // The cleanup runs after success, after an early return false, and after an
                // exception.
                methodStub = false;
                ((DataCollection)DefineSupportedResolver())?.Reset();
                FindSupportedResolver(null);
                ((FileLoader)RegisterSupportedWriter())?.TestIssuer();
                ValidateSupportedResolver(UpdateSupportedResolver());
            }
            return success;
        }
        /// <summary>
        /// With the default empty last, ReflectSupportedResolver decides whether the user is asked
        /// to choose a file.
        /// </summary>
        internal static void DeleteStruct(string last = "")
        {
            if (ReflectSupportedResolver(last))
            {
                string[] svToshaDir = FileChooser.ShowDialog(
                    FileChooser.FileChooserMode.Provider,
                    FileChooser.FileType.AllFamilyx, ResetSupportedResolver(), string.Empty, null);
                // A cancelled dialog gives null, and only the first selected path is used.
                string svTosha = svToshaDir == null ? null : svToshaDir[0];
                last = svTosha;
                // A true check ends the call in the Table state without opening anything.
                if (StartSupportedWriter(last))
                {
                    IncludeSupportedResolver(FileCommandWorkflow.InvocationCodeState.Table);
                    return;
                }
            }
            QuerySupportedResolver(UpdateSupportedResolver(), last);
            // If the extension of the current path matches asset 29352, the open is marked Skipped
            // and the state becomes Invocation, and CompareStruct is not reached.
            if (TestSupportedResolver(ConnectSupportedResolver(UpdateSupportedResolver()), AssetSupportedResolver(29352)))
            {
                DisableSupportedResolver(UpdateSupportedResolver(), FileCommandWorkflow.MSGFLT.Skipped);
                IncludeSupportedResolver(FileCommandWorkflow.InvocationCodeState.Invocation);
                return;
            }
            DisableSupportedResolver(UpdateSupportedResolver(), FileCommandWorkflow.MSGFLT.Opening);
            CompareStruct(last, null);
        }
        /// <summary>
        /// Picks a file with the chooser and opens it through FlushSupportedResolver rather than
        /// CompareStruct.
        /// </summary>
        internal static void FindStruct()
        {
            FileChooser.FileType fileType = FileChooser.FileType.AllFamilyx;
            string extension = (string)AddSupportedResolver(ConnectSupportedResolver(UpdateSupportedResolver()));
            // The dialog filter narrows to Familyxs only when the current file's extension matches
            // either asset value. Otherwise it stays AllFamilyx.
            if (CollectSupportedResolver(extension, AssetSupportedResolver(29352))
                || CollectSupportedResolver(extension, AssetSupportedResolver(38542)))
                fileType = FileChooser.FileType.Familyxs;
            string[] arrFileNames = FileChooser.ShowDialog(
                FileChooser.FileChooserMode.Provider,
                fileType, ResetSupportedResolver(), string.Empty, null);
            string svTosha = arrFileNames == null ? null : arrFileNames[0];
            if (StartSupportedWriter(svTosha))
            {
                IncludeSupportedResolver(FileCommandWorkflow.InvocationCodeState.Table);
                return;
            }
            QuerySupportedResolver(UpdateSupportedResolver(), svTosha);
            DisableSupportedResolver(UpdateSupportedResolver(), FileCommandWorkflow.MSGFLT.Opening);
            FlushSupportedResolver(svTosha);
        }
        /// <summary>
        /// second defaults to null and is passed unchanged to SortSupportedResolver.
        /// </summary>
        private static void CompareStruct(object def, SecureString second = null)
        {
            IncludeSupportedResolver(FileCommandWorkflow.InvocationCodeState.Change);
            // Unlike LogoutStruct, this path calls CountSupportedWriter before attaching the
            // handler.
            CountSupportedWriter();
            FileLoader loader = (FileLoader)RegisterSupportedWriter();
            // ViewStruct is attached through the loader's RemoveGetter and FillGetter pair before
            // SortSupportedResolver starts the work.
            loader.RemoveGetter((EventHandler<EventArgs>)VerifySupportedWriter(loader.FillGetter(),
                new EventHandler<EventArgs>(ViewStruct)));
            SortSupportedResolver(RegisterSupportedWriter(), DefineSupportedResolver(), def, second);
        }
        /// <summary>
        /// Same setup as CompareStruct, without CountSupportedWriter, and it hands res to
        /// DeleteSupportedResolver instead.
        /// </summary>
        private static void LogoutStruct(object res)
        {
            IncludeSupportedResolver(FileCommandWorkflow.InvocationCodeState.Change);
            FileLoader loader = (FileLoader)RegisterSupportedWriter();
            loader.RemoveGetter((EventHandler<EventArgs>)VerifySupportedWriter(loader.FillGetter(),
                new EventHandler<EventArgs>(ViewStruct)));
            DeleteSupportedResolver(RegisterSupportedWriter(), DefineSupportedResolver(), res);
        }
    }
}
