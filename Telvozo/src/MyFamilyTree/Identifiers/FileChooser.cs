/*
 * Shows a modal open, save or multi-select image file dialog for a caller-chosen file type and
 * returns the chosen paths. A static table, built once, maps each FileType to a FileTypeInfo that
 * holds display filters and an optional default extension. ShowDialog reads the entry for the
 * requested type, turns its filters into the dialog's Filter string and DefaultExt, and attaches a
 * FileOk check for save and open. SaveDialogProfile carries the title and file type into the save
 * check, which uses ChosenExtensionCheck to refuse a name whose extension matches no filter
 * pattern. InvocationServiceConfig holds one shared instance and lazily cached delegates for the
 * projections and the open check, and FileDialogViewState is switched to FileDialogShow around the
 * modal call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using MyFamilyTree.Configurations;
using Telvozo.Services;
using System.ComponentModel;

namespace MyFamilyTree.Identifiers
{
    internal static partial class FileChooser
    {
        /// <summary>
        /// Returns null when the user does not accept the dialog or when the mode matches no case.
        /// Otherwise it returns one path for OpenFile and SaveFile, or every selected path for
        /// OpenImages. state becomes the dialog title and the caption of the save error, and
        /// instance2 becomes the initial folder. token must be a type registered in the static
        /// table, because the lookup below throws KeyNotFoundException for any other.
        /// </summary>
        internal static string[] ShowDialog(FileChooser.FileChooserMode last, FileType token, object state, object instance2, Window cont3 = null)
        {
            SaveDialogProfile a = default;
            FileDialog b = default;
            List<string> c = default;
            DialogFileFilter[] d = default;
            int e = default;
            DialogFileFilter f = default;
            bool? g = default;

            // The profile outlives this call. Its OnSaveFileDialogOk is subscribed to FileOk below
            // and reads both fields when the user confirms a save.
            a = new SaveDialogProfile();
            a.m_ConsumerListener = (string)state;

            // With no owner given, the application's main window owns the modal dialog.
            if (cont3 == null)
            {
                cont3 = (Window)MoveDistributedProc(AwakeDistributedProc());
            }

            b = null;
            // Only OpenImages turns on Multiselect, which is why only that mode reads FileNames at
            // the end.
            switch (last)
            {
                case FileChooserMode.OpenFile:
                    b = new OpenFileDialog();
                    break;
                case FileChooserMode.SaveFile:
                    b = new SaveFileDialog();
                    break;
                case FileChooserMode.OpenImages:
                    b = new OpenFileDialog();
                    ListDistributedProc((OpenFileDialog)(object)b, true);
                    break;
                default:
                    break;
            }

            // Guarded because an unknown mode leaves b null. That case still runs the table lookup
            // and the filter loop below before it returns null.
            if (b != null)
            {
                DestroyDistributedProc(b, a.m_ConsumerListener);
                PopDistributedProc(b, instance2);
            }

            // Stored on the profile as well, because the save check reads the filters from there
            // after this method has handed control to the dialog.
            a._MessageListener = m_DescriptorFilter[token];

            // c collects strings in pairs, display name first and then the joined pattern list,
            // matching the description and pattern pair layout of FileDialog.Filter. With two
            // filters, e runs 0 and 1 and c ends with four entries.
            c = new List<string>();
            d = (DialogFileFilter[])ExcludeDistributedProc(a._MessageListener);
            e = 0;

            while (e < d.Length)
            {
                f = d[e];
                c.Add((string)CustomizeDistributedProc(f));
                // StopGenericSystem puts a looked-up string before each extension, and the
                // prefixed extensions are joined with another looked-up separator into one pattern
                // entry. The projection delegate is created on first use and cached in
                // roleListener.
                c.Add((string)ViewDistributedProc(RevertDistributedGlobal(161804), ((IEnumerable<string>)f.GetExtensions()).Select(FileChooser.InvocationServiceConfig.roleListener ?? (FileChooser.InvocationServiceConfig.roleListener = new Func<string, string>(FileChooser.InvocationServiceConfig._DescriptorListener.StopGenericSystem))).ToArray()));
                e++;
            }

            // Reached only when the mode matched no case, so there is no dialog to show.
            if (b == null)
            {
                return null;
            }

            // All pairs are joined into the single Filter string, so the entry order in the table
            // is the order the user sees. The first entry is the one selected when the dialog
            // opens, since FilterIndex starts at 1.
            FindDistributedProc(b, ViewDistributedProc(RevertDistributedGlobal(40724), InitDistributedProc(c)));
            // DefaultExt becomes the prefix from lookup 16402 plus the type's default extension,
            // or the empty string when the type set none. DiffersFromChosen puts the same lookup
            // 16402 before each pattern, so both places build extensions the same way.
            ResetDistributedProc(b, !ValidateDistributedProc(UpdateDistributedProc(a._MessageListener)) ? ReflectDistributedProc(RevertDistributedGlobal(16402), UpdateDistributedProc(a._MessageListener)) : string.Empty);
            // The save check runs when the user confirms a name, and cancelling FileOk keeps the
            // dialog open. The handler is an instance method of this call's profile, so each save
            // dialog checks against its own file type.
            if (last == FileChooserMode.SaveFile)
            {
                IncludeDistributedProc(b, new System.ComponentModel.CancelEventHandler(a.OnSaveFileDialogOk));
            }

            // The open check keeps no per-call state, so one cached handler on the shared instance
            // is reused for every open dialog.
            if (last == FileChooserMode.OpenFile)
            {
                IncludeDistributedProc(b, FileChooser.InvocationServiceConfig.m_InitializerCustomer ?? (FileChooser.InvocationServiceConfig.m_InitializerCustomer = new System.ComponentModel.CancelEventHandler(FileChooser.InvocationServiceConfig._DescriptorListener.PatchGenericSystem)));
            }

            // FileDialogViewState.Instance reports FileDialogShow while the modal dialog is up and
            // is set back to None once ShowDialog returns.
            ConnectDistributedProc(QueryDistributedProc(), MyFamilyTree.Configurations.FileDialogViewState.FileDialogViewKind.FileDialogShow);
            // Blocks until the dialog closes. Any FileOk handler attached above runs inside this
            // call, possibly several times if it cancels.
            g = b.ShowDialog(cont3);
            ConnectDistributedProc(QueryDistributedProc(), MyFamilyTree.Configurations.FileDialogViewState.FileDialogViewKind.None);

            // The single-file modes wrap FileName in a one-element array, so every mode shares the
            // string[] return type.
            if (last == FileChooserMode.OpenFile || last == FileChooserMode.SaveFile)
            {
                if (g.Value)
                {
                    return new string[] { (string)TestDistributedProc(b) };
                }
                return null;
            }

            // With Multiselect on, FileNames holds each selected path.
            if (last == FileChooserMode.OpenImages && g.Value)
            {
                return (string[])DisableDistributedProc(b);
            }
            return null;
        }

        /// <summary>
        /// Filled once in the static constructor and only read after that. A type with no key here
        /// makes ShowDialog throw.
        /// </summary>
        static readonly Dictionary<FileType, FileChooser.FileTypeInfo> m_DescriptorFilter;

        /// <summary>
        /// Builds one FileTypeInfo per registered type. Each gets one or more filters, whose
        /// display name comes from localized resources and whose pattern comes from a numbered
        /// lookup, and some also get a default extension. AllFiles, AllMyFamilyTreeFiles,
        /// AllFamilyx, Familyx, Familyxs, Images and AllMultimedia set none, so their dialogs get
        /// an empty DefaultExt.
        /// </summary>
        static FileChooser()
        {
            FileChooser.FileTypeInfo a = default;

            CountDistributedGlobal();
            m_DescriptorFilter = new Dictionary<FileChooser.FileType, FileChooser.FileTypeInfo>();

            a = new FileChooser.FileTypeInfo();
            // A single entry, so the dialog offers exactly one filter pair for this type.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)RegisterDistributedGlobal(), (string)RevertDistributedGlobal(193218), true) });
            m_DescriptorFilter[FileType.AllFiles] = a;

            a = new FileChooser.FileTypeInfo();
            // Four entries give this type four pairs in the Filter string. The all-supported entry
            // comes first, so it is the one selected when the dialog opens.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)PrepareDistributedProc(), (string)RevertDistributedGlobal(193228), true),
                                  new DialogFileFilter((string)ChangeDistributedProc(), (string)RevertDistributedGlobal(193336), true),
                                  new DialogFileFilter((string)DefineDistributedProc(), (string)RevertDistributedGlobal(193382), true),
                                  new DialogFileFilter((string)DeleteDistributedProc(), (string)RevertDistributedGlobal(193410), true) });
            m_DescriptorFilter[FileType.AllMyFamilyTreeFiles] = a;

            a = new FileChooser.FileTypeInfo();
            // Merge uses the all-supported display name with its own pattern lookup and, unlike
            // AllMyFamilyTreeFiles, sets a default extension.
            PatchDistributedProc(a, RevertDistributedGlobal(38542));
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)PrepareDistributedProc(), (string)RevertDistributedGlobal(193424), true) });
            m_DescriptorFilter[FileType.Merge] = a;

            a = new FileChooser.FileTypeInfo();
            // Combines the two entries that Familyx and Familyxs each use alone, with the same
            // pattern lookups.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)ChangeDistributedProc(), (string)RevertDistributedGlobal(193466), true),
                                  new DialogFileFilter((string)StopDistributedProc(), (string)RevertDistributedGlobal(193488), true) });
            m_DescriptorFilter[FileType.AllFamilyx] = a;

            a = new FileChooser.FileTypeInfo();
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)ChangeDistributedProc(), (string)RevertDistributedGlobal(193466), true) });
            m_DescriptorFilter[FileType.Familyx] = a;

            a = new FileChooser.FileTypeInfo();
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)StopDistributedProc(), (string)RevertDistributedGlobal(193488), true) });
            m_DescriptorFilter[FileType.Familyxs] = a;

            a = new FileChooser.FileTypeInfo();
            PatchDistributedProc(a, RevertDistributedGlobal(38708));
            // One filter plus a default extension, so a save name typed without an extension can
            // receive it from the dialog.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)ConcatDistributedProc(), (string)RevertDistributedGlobal(193512), true) });
            m_DescriptorFilter[FileType.Gedcom] = a;

            a = new FileChooser.FileTypeInfo();
            PatchDistributedProc(a, RevertDistributedGlobal(38768));
            // Paf and Fhs reuse the third and fourth entries of AllMyFamilyTreeFiles, each with
            // its own default extension.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)DefineDistributedProc(), (string)RevertDistributedGlobal(193382), true) });
            m_DescriptorFilter[FileType.Paf] = a;

            a = new FileChooser.FileTypeInfo();
            PatchDistributedProc(a, RevertDistributedGlobal(38720));
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)DeleteDistributedProc(), (string)RevertDistributedGlobal(193410), true) });
            m_DescriptorFilter[FileType.Fhs] = a;

            a = new FileChooser.FileTypeInfo();
            // No default extension is set here, so DefaultExt stays empty for this type.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)PostDistributedProc(), (string)RevertDistributedGlobal(193526), true) });
            m_DescriptorFilter[FileType.Images] = a;

            a = new FileChooser.FileTypeInfo();
            // Five entries, one per image format. The save check accepts an extension from any of
            // them, not only from the filter selected in the dialog.
            PatchDistributedProc(a, RevertDistributedGlobal(9638));
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)CompareDistributedProc(), (string)RevertDistributedGlobal(193642), true),
                                  new DialogFileFilter((string)CallDistributedProc(), (string)RevertDistributedGlobal(193656), true),
                                  new DialogFileFilter((string)CreateDistributedProc(), (string)RevertDistributedGlobal(193686), true),
                                  new DialogFileFilter((string)InterruptDistributedProc(), (string)RevertDistributedGlobal(193700), true),
                                  new DialogFileFilter((string)PublishDistributedProc(), (string)RevertDistributedGlobal(193714), true) });
            m_DescriptorFilter[FileType.ExportImages] = a;

            a = new FileChooser.FileTypeInfo();
            // Reuses the AllFiles pattern lookup with a different display name.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)AddDistributedProc(), (string)RevertDistributedGlobal(193218), true) });
            m_DescriptorFilter[FileType.AllMultimedia] = a;

            a = new FileChooser.FileTypeInfo();
            PatchDistributedProc(a, RevertDistributedGlobal(137452));
            // Html has one filter and a default extension from lookup 137452.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)InsertDistributedProc(), (string)RevertDistributedGlobal(193744), true) });
            m_DescriptorFilter[FileType.Html] = a;

            // Kml gets a second filter entry only when CalcDistributedProc returns true. Both
            // branches set the same default extension.
            if (!CalcDistributedProc())
            {
                a = new FileChooser.FileTypeInfo();
                PatchDistributedProc(a, RevertDistributedGlobal(166884));
                AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)OrderDistributedProc(), (string)RevertDistributedGlobal(193760), true) });
            }
            else
            {
                a = new FileChooser.FileTypeInfo();
                PatchDistributedProc(a, RevertDistributedGlobal(166884));
                AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)OrderDistributedProc(), (string)RevertDistributedGlobal(193760), true),
                                      new DialogFileFilter((string)CancelDistributedProc(), (string)RevertDistributedGlobal(193774), true) });
            }
            m_DescriptorFilter[FileType.Kml] = a;

            a = new FileChooser.FileTypeInfo();
            PatchDistributedProc(a, RevertDistributedGlobal(75068));
            // Xps, Txt and Csv each follow the same pattern: one default extension and one
            // matching filter.
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)CloneDistributedProc(), (string)RevertDistributedGlobal(193788), true) });
            m_DescriptorFilter[FileType.Xps] = a;

            a = new FileChooser.FileTypeInfo();
            PatchDistributedProc(a, RevertDistributedGlobal(42064));
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)EnableDistributedProc(), (string)RevertDistributedGlobal(193802), true) });
            m_DescriptorFilter[FileType.Txt] = a;

            a = new FileChooser.FileTypeInfo();
            PatchDistributedProc(a, RevertDistributedGlobal(75104));
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)RestartDistributedProc(), (string)RevertDistributedGlobal(193816), true) });
            m_DescriptorFilter[FileType.Csv] = a;

            a = new FileChooser.FileTypeInfo();
            // Png repeats the default extension and the first filter of ExportImages.
            PatchDistributedProc(a, RevertDistributedGlobal(9638));
            AssetDistributedProc(a, new DialogFileFilter[] { new DialogFileFilter((string)CompareDistributedProc(), (string)RevertDistributedGlobal(193642), true) });
            m_DescriptorFilter[FileType.Png] = a;
        }

        internal static void CountDistributedGlobal()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static object RegisterDistributedGlobal()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_AllFiles;
        }

        /// <summary>
        /// Resolves a numbered string through CustomerCustomer.DeleteGenericInitializer. Every
        /// pattern, separator and default extension in this file comes from this method or from the
        /// two identical lookups in the nested classes.
        /// </summary>
        internal static object RevertDistributedGlobal(int info_Y)
        {
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        /// <summary>
        /// Stores the array itself and not a copy, so the filter list read later is the very array
        /// built in the static constructor.
        /// </summary>
        internal static void AssetDistributedProc(object a, object b)
        {
            ((FileChooser.FileTypeInfo)a).SetAllowedFilters((Telvozo.Services.DialogFileFilter[])b);
        }

        internal static object PrepareDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_AllSupportedFiles;
        }

        internal static object ChangeDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_MyFamilyTreeFile;
        }

        internal static object DefineDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_PAFFiles;
        }

        internal static object DeleteDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_FHSFiles;
        }

        internal static void PatchDistributedProc(object a, object b)
        {
            ((FileChooser.FileTypeInfo)a).SetDefaultExtension((string)b);
        }

        internal static object StopDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_MyFamilyTreeFileEncrypted;
        }
        internal static object ConcatDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomFiles;
        }

        internal static object PostDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_ImageFiles;
        }

        internal static object CompareDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_PngFiles;
        }

        internal static object CallDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_JpgFiles;
        }

        internal static object CreateDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_BmpFiles;
        }

        internal static object InterruptDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GifFiles;
        }

        internal static object PublishDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_TiffFiles;
        }

        internal static object AddDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_MultimediaFiles;
        }

        internal static object InsertDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_HtmlFiles;
        }

        /// <summary>
        /// Read once during type initialization, so its result is fixed into the Kml entry for the
        /// life of the process.
        /// </summary>
        internal static bool CalcDistributedProc()
        {
            return Telvozo.Maps.ResolverStub.ReadTokenizer();
        }

        internal static object OrderDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_KmlFiles;
        }

        internal static object CancelDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_KmzFiles;

        }

        internal static object CloneDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_XpsFiles;
        }

        internal static object EnableDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_TxtFiles;
        }

        internal static object RestartDistributedProc()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_CsvFiles;
        }

        internal static bool CalculateDistributedGlobal()
        {
            return true;
        }

        internal static bool InvokeDistributedGlobal()
        {
            return false;
        }

        internal static object AwakeDistributedProc()
        {
            return Application.Current;
        }

        internal static object MoveDistributedProc(object a)
        {
            return ((Application)a).MainWindow;
        }

        /// <summary>
        /// Called only for OpenImages, so the other modes keep the dialog's default single
        /// selection.
        /// </summary>
        internal static void ListDistributedProc(object a, bool b)
        {
            ((OpenFileDialog)a).Multiselect = b;
        }

        internal static void DestroyDistributedProc(object a, object b)
        {
            ((FileDialog)a).Title = (string)b;
        }

        internal static void PopDistributedProc(object a, object b)
        {
            ((FileDialog)a).InitialDirectory = (string)b;
        }

        /// <summary>
        /// Returns the stored array, which ShowDialog then indexes directly.
        /// </summary>
        internal static object ExcludeDistributedProc(object a)
        {
            return ((FileChooser.FileTypeInfo)a).GetAllowedFilters();
        }

        internal static object CustomizeDistributedProc(object a)
        {
            return ((DialogFileFilter)a).DisplayName;
        }

        /// <summary>
        /// Joins with the first argument as the separator. It is used both for the patterns of one
        /// filter and for the whole Filter string.
        /// </summary>
        internal static object ViewDistributedProc(object a, object b)
        {
            return string.Join((string)a, (string[])b);
        }

        internal static object InitDistributedProc(object a)
        {
            return ((List<string>)a).ToArray();
        }

        internal static void FindDistributedProc(object a, object b)
        {
            ((FileDialog)a).Filter = (string)b;
        }

        internal static object UpdateDistributedProc(object a)
        {
            return ((FileChooser.FileTypeInfo)a).GetDefaultExtension();
        }

        /// <summary>
        /// True for null or empty, so a type without a default extension gets DefaultExt set to the
        /// empty string rather than to the bare prefix.
        /// </summary>
        internal static bool ValidateDistributedProc(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        internal static object ReflectDistributedProc(object a, object b)
        {
            return string.Concat((string)a, (string)b);
        }

        internal static void ResetDistributedProc(object a, object b)
        {
            ((FileDialog)a).DefaultExt = (string)b;
        }

        /// <summary>
        /// Adds a FileOk handler and never replaces one. Each ShowDialog call creates a new dialog,
        /// so each dialog carries one handler.
        /// </summary>
        internal static void IncludeDistributedProc(object a, object b)
        {
            ((FileDialog)a).FileOk += (System.ComponentModel.CancelEventHandler)b;
        }

        internal static object QueryDistributedProc()
        {
            return FileDialogViewState.Instance;
        }

        internal static void ConnectDistributedProc(object a, FileDialogViewState.FileDialogViewKind config)
        {
            ((FileDialogViewState)a).CurrentView = config;
        }

        /// <summary>
        /// In single-select dialogs this is the one chosen path.
        /// </summary>
        internal static object TestDistributedProc(object a)
        {
            return ((FileDialog)a).FileName;
        }

        /// <summary>
        /// Holds every selected path, in the order the dialog reports them.
        /// </summary>
        internal static object DisableDistributedProc(object a)
        {
            return ((FileDialog)a).FileNames;
        }

        partial class FileTypeInfo
        {
            /// <summary>
            /// The default extension without its prefix. It stays null unless SetDefaultExtension
            /// is called.
            /// </summary>
            string _VisitorListener;

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            internal string GetDefaultExtension()
            {
                return _VisitorListener;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            internal void SetDefaultExtension(string last)
            {
                _VisitorListener = last;
            }

            /// <summary>
            /// The filter entries in display order. This stays null until SetAllowedFilters is
            /// called, and ShowDialog would then fail on d.Length.
            /// </summary>
            DialogFileFilter[] propertyListener;

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            internal DialogFileFilter[] GetAllowedFilters()
            {
                return propertyListener;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            internal void SetAllowedFilters(DialogFileFilter[] def)
            {
                propertyListener = def;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public FileTypeInfo()
            {
                // DefineFailureInstance has an empty body, so construction leaves both fields null
                // until the setters run.
                ChangeFailureInstance();
                DefineFailureInstance(this);
            }

            internal static void DefineFailureInstance(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AssetFailureInstance()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PrepareFailureInstance()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ChangeFailureInstance()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        sealed partial class SaveDialogProfile
        {
            /// <summary>
            /// The file type entry of the dialog this profile belongs to, set by ShowDialog after
            /// construction. The save check reads its filters from here.
            /// </summary>
            public FileTypeInfo _MessageListener;

            /// <summary>
            /// The dialog title, also used as the caption of the invalid-extension message.
            /// </summary>
            public string m_ConsumerListener;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SaveDialogProfile()
            {
                StopFailureInstance();
                ConcatFailureInstance(this);
            }

            internal static void ConcatFailureInstance(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void OnSaveFileDialogOk(object config, System.ComponentModel.CancelEventArgs b)
            {
                ChosenExtensionCheck a = default;
                a = new ChosenExtensionCheck();
                // config is the dialog raising FileOk. A sender of any other type gives a null
                // extension, which differs from every pattern because string.Concat never returns
                // null, so the save is refused.
                a.resolverListener = (string)CompareFailureInstance(config is Microsoft.Win32.SaveFileDialog ? PostFailureInstance((Microsoft.Win32.SaveFileDialog)config) : null);
                // The save check passes only if the chosen extension equals at least one pattern
                // of the current filter after the fixed prefix is added. DiffersFromChosen
                // returns true for a mismatch, so All being true means nothing matched. The
                // comparison is ordinal and case-sensitive. An empty pattern list makes All true,
                // so every save is refused.
                if (System.Linq.Enumerable.All<string>(System.Linq.Enumerable.SelectMany<DialogFileFilter, string>((System.Collections.Generic.IEnumerable<DialogFileFilter>)CallFailureInstance(_MessageListener), FileChooser.InvocationServiceConfig._SystemCustomer ?? (FileChooser.InvocationServiceConfig._SystemCustomer = new System.Func<DialogFileFilter, System.Collections.Generic.IEnumerable<string>>(FileChooser.InvocationServiceConfig._DescriptorListener.ResetGenericSystem))), new System.Func<string, bool>(a.DiffersFromChosen)))
                {
                    // The message is Dialogs_NotAValidExtension formatted with the rejected
                    // extension as argument 0 and captioned with the dialog title.
                    PublishFailureInstance(InterruptFailureInstance(CreateFailureInstance(), a.resolverListener), m_ConsumerListener, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    // Setting Cancel keeps the save dialog open, so ShowDialog does not return
                    // until an accepted name is chosen or the user cancels.
                    AddFailureInstance(b, true);
                }

            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void StopFailureInstance()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DeleteFailureInstance()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PatchFailureInstance()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PostFailureInstance(object a)
            {
                return ((Microsoft.Win32.FileDialog)a).FileName;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CompareFailureInstance(object a)
            {
                // Returns the extension with its dot, or an empty string when the name has none.
                return System.IO.Path.GetExtension((string)a);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallFailureInstance(object a)
            {
                return ((FileChooser.FileTypeInfo)a).GetAllowedFilters();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CreateFailureInstance()
            {
                return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_NotAValidExtension;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InterruptFailureInstance(object a, object b)
            {
                // The resource string is used as the format, so its placeholders receive the
                // extension.
                return string.Format((string)a, b);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.MessageBoxResult PublishFailureInstance(object a, object b, System.Windows.MessageBoxButton c, System.Windows.MessageBoxImage d)
            {
                return MessageBox.WPFMessageBox.Show((string)a, (string)b, c, d);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AddFailureInstance(object a, bool b)
            {
                ((System.ComponentModel.CancelEventArgs)a).Cancel = b;
            }
        }

        sealed partial class ChosenExtensionCheck
        {
            /// <summary>
            /// The extension of the chosen file name, set once before the filter patterns are
            /// tested against it.
            /// </summary>
            public string resolverListener;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ChosenExtensionCheck()
            {
                OrderFailureInstance();
                CancelFailureInstance(this);
            }

            internal static void CancelFailureInstance(object instance)
            {
            }

            /// <summary>
            /// Returns true when the prefix plus res differs from the stored extension. The prefix
            /// comes from lookup 16402, the same one ShowDialog puts before DefaultExt.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool DiffersFromChosen(string res)
            {
                return RestartFailureInstance(EnableFailureInstance(CloneFailureInstance(16402), res), resolverListener);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void OrderFailureInstance()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InsertFailureInstance()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalcFailureInstance()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CloneFailureInstance(int info_Y)
            {
                return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object EnableFailureInstance(object a, object b)
            {
                return string.Concat((string)a, (string)b);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RestartFailureInstance(object a, object b)
            {
                // The string != operator compares by value, ordinally.
                return (string)a != (string)b;
            }
        }

        [System.Serializable]
        sealed partial class InvocationServiceConfig
        {
            /// <summary>
            /// One shared instance whose methods back every cached delegate below. It is created in
            /// the static constructor.
            /// </summary>
            public static readonly FileChooser.InvocationServiceConfig _DescriptorListener;

            /// <summary>
            /// Each delegate field is created on first use and reused afterwards, through the ??
            /// assignment at each call site.
            /// </summary>
            public static System.Func<string, string> roleListener;
            public static System.Func<System.Collections.Generic.IEnumerable<string>, System.Collections.Generic.IEnumerable<string>> _FieldCustomer;
            public static System.Func<DialogFileFilter, System.Collections.Generic.IEnumerable<string>> _SystemCustomer;
            public static System.ComponentModel.CancelEventHandler m_InitializerCustomer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static InvocationServiceConfig()
            {
                ListFailureInstance();
                _DescriptorListener = new FileChooser.InvocationServiceConfig();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public InvocationServiceConfig()
            {
                ListFailureInstance();
                DestroyFailureInstance(this);
            }

            internal static void DestroyFailureInstance(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string StopGenericSystem(string v)
            {
                // Builds one pattern by putting the string from lookup 147752 before the
                // extension. It is applied to every extension of every filter in ShowDialog.
                return (string)ExcludeFailureInstance(PopFailureInstance(147752), v);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<string> ResetGenericSystem(DialogFileFilter def)
            {
                // Gives the extensions of one filter to the save check. GetExtensions is split by
                // SplitRoundRobin with 59, each group is materialized by LoginGenericSystem, and
                // the groups are flattened back into one sequence.
                return System.Linq.Enumerable.SelectMany<System.Collections.Generic.IEnumerable<string>, string>(MyFamilyTree.Licensing.EnumerableExtensions.SplitRoundRobin<string>(def.GetExtensions(), 59), _FieldCustomer ?? (_FieldCustomer = new System.Func<System.Collections.Generic.IEnumerable<string>, System.Collections.Generic.IEnumerable<string>>(_DescriptorListener.LoginGenericSystem)));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<string> LoginGenericSystem(System.Collections.Generic.IEnumerable<string> ident)
            {
                // A null group is passed through as null, and any other group is copied into a new
                // list.
                if (ident == null)
                {
                    return null;
                }

                return System.Linq.Enumerable.ToList<string>(ident);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PatchGenericSystem(object reference, System.ComponentModel.CancelEventArgs pol)
            {
                string a = default;
                Microsoft.Win32.OpenFileDialog b = default;
                b = reference as Microsoft.Win32.OpenFileDialog;
                object c = null;
                // For any other sender c stays null, and Path.GetFileName of null returns null.
                if (reference is Microsoft.Win32.OpenFileDialog)
                {
                    c = CustomizeFailureInstance(b);
                }
                a = (string)ViewFailureInstance(c);
                if (InitFailureInstance(a, PopFailureInstance(38732)))
                {
                    object d = null;
                    // ToUpperInvariant is skipped for a null name, so d stays null for the
                    // comparison.
                    if (a != null)
                    {
                        d = FindFailureInstance(a);
                    }
                    if (UpdateFailureInstance(d, PopFailureInstance(38744)))
                    {
                        ValidateFailureInstance(pol, true);

                    }
                }

            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ListFailureInstance()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AwakeFailureInstance()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool MoveFailureInstance()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PopFailureInstance(int info_Y)
            {
                return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ExcludeFailureInstance(object a, object b)
            {
                return string.Concat((string)a, (string)b);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CustomizeFailureInstance(object a)
            {
                return ((Microsoft.Win32.FileDialog)a).FileName;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ViewFailureInstance(object a)
            {
                // Drops the directory part and keeps the name with its extension.
                return System.IO.Path.GetFileName((string)a);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InitFailureInstance(object a, object b)
            {
                return MyFamilyTree.Classes.FileExtensionChecks.MatchesExtension(a, b);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FindFailureInstance(object a)
            {
                // The invariant culture keeps the upper-casing the same whatever the current
                // culture is.
                return ((string)a).ToUpperInvariant();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool UpdateFailureInstance(object a, object b)
            {
                // Value inequality, so a null name differs from any non-null string.
                return (string)a != (string)b;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ValidateFailureInstance(object a, bool b)
            {
                ((System.ComponentModel.CancelEventArgs)a).Cancel = b;
            }
        }

        /// <summary>
        /// The numeric values are fixed and may be stored or passed elsewhere, so do not renumber
        /// them. Only the types registered in the static constructor can be passed to ShowDialog.
        /// </summary>
        internal enum FileType
        {
            AllFiles = 0,
            /// <summary>
            /// Has no entry in the table, so ShowDialog throws KeyNotFoundException for it.
            /// </summary>
            AllFamilyTreeFiles = 1,
            AllMyFamilyTreeFiles = 2,
            AllFamilyx = 3,
            Familyx = 4,
            Familyxs = 5,
            Fhs = 6,
            Paf = 7,
            /// <summary>
            /// Has no entry in the table, so ShowDialog throws KeyNotFoundException for it.
            /// </summary>
            Family = 8,
            Gedcom = 9,
            /// <summary>
            /// Has no entry in the table, so ShowDialog throws KeyNotFoundException for it.
            /// </summary>
            AudioVideo = 10,
            Images = 11,
            ExportImages = 12,
            Html = 13,
            Kml = 14,
            Xps = 15,
            Merge = 16,
            Txt = 17,
            Csv = 18,
            Png = 19,
            AllMultimedia = 20
        }
    }
}
