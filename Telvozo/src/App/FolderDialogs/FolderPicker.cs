/*
 * Shows an OpenFileDialog through members reached by reflection and records the names it returns.
 * ShowFolderDialog picks an owner window, falling back to the application's main window, and
 * passes that window's handle to ShowVistaDialog. ShowVistaDialog switches ViewManager's current
 * view while the dialog is open, adds an option bit and, on a positive result, stores the returned
 * names. FolderName and GetFolderNames then read those names.
 */
using App.Views;
using Localization3;
using Microsoft.Win32;
using Startup;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;

namespace App.FolderDialogs
{
    internal class FolderPicker
    {
        /// <summary>
        /// Created once in the constructor, so every show reuses the same instance and its
        /// InitialDirectory.
        /// </summary>
        private readonly object dialog;
        /// <summary>
        /// Stays null until a show succeeds; a later cancelled or failed show keeps the earlier
        /// names.
        /// </summary>
        private string[] folderNames;

        public FolderPicker()
        {
            Bootstrapper.cwdq();
            dialog = new OpenFileDialog();
        }

        internal string GetInitialDirectory()
        {
            return ((FileDialog)dialog).InitialDirectory;
        }

        internal void SetInitialDirectory(string directory)
        {
            object obj;
            // Null, empty or whitespace falls back to the process's current directory, so this
            // method never sets a blank directory.
            if (string.IsNullOrWhiteSpace(directory))
                obj = Environment.CurrentDirectory;
            else
                obj = directory;
            ((FileDialog)dialog).InitialDirectory = (string)obj;
        }

        internal string FolderName
        {
            get
            {
                // Gives the first stored name, or null before any successful show.
                string[] names = this.GetFolderNames();
                if (names != null)
                {
                    return names[0];
                }
                return null;
            }
        }

        internal string[] GetFolderNames()
        {
            return this.folderNames;
        }

        private void SetFolderNames(string[] names)
        {
            this.folderNames = names;
        }

        public bool ShowFolderDialog(Window owner = null)
        {
            if (owner == null)
            {
                owner = Application.Current.MainWindow;
            }
            // Returns false without opening anything when no main window exists either, leaving
            // stored names unchanged.
            if (owner == null)
            {
                return false;
            }
            IntPtr handle = new WindowInteropHelper(owner).Handle;
            return this.ShowVistaDialog(handle);
        }

        private bool ShowVistaDialog(IntPtr ownerHandle)
        {
            ViewManager.Instance.CurrentView = ViewManager.ViewKind.FileDialogShow;
            bool flag = false;
            BindingFlags bindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Each lookup is guarded, so a missing member leaves a null and later steps are
            // skipped rather than throwing.
            MethodInfo createDialog = typeof(OpenFileDialog).GetMethod(StringTable.cwao(172444), bindingAttr);
            MethodInfo processFiles = typeof(OpenFileDialog).GetMethod(StringTable.cwao(172482), bindingAttr);
            Type dialogType = createDialog != null ? createDialog.ReturnType : null;
            MethodInfo getOptions = dialogType != null ? dialogType.GetMethod(StringTable.cwao(172520), bindingAttr) : null;
            MethodInfo setOptions = dialogType != null ? dialogType.GetMethod(StringTable.cwao(172544), bindingAttr) : null;
            MethodInfo show = dialogType != null ? dialogType.GetMethod(StringTable.cwao(172568), bindingAttr) : null;
            // Invoked on the stored dialog; the returned object's type is where the options and
            // show members were looked up.
            object vistaDialog = createDialog != null ? createDialog.Invoke(dialog, new object[0]) : null;
            if (getOptions != null)
            {
                // The existing option bits are kept and 32 is ORed in, e.g. 0x40 becomes 0x60.
                uint options = (uint)getOptions.Invoke(vistaDialog, new object[0]);
                if (setOptions != null)
                {
                    setOptions.Invoke(vistaDialog, new object[]
                    {
                        options | 32u
                    });
                }
            }
            object showResult = show != null ? show.Invoke(vistaDialog, new object[]
            {
                ownerHandle
            }) : null;
            PropertyInfo property = showResult != null ? showResult.GetType().GetProperty(StringTable.cwao(172580)) : null;
            // Only a true boolean result stores names and returns true.
            if (property != null && (bool)property.GetValue(showResult, new object[0]))
            {
                // Invoked on the stored dialog with the created object as its argument, and its
                // result is cast to string[].
                this.SetFolderNames((string[])((processFiles != null) ? processFiles.Invoke(dialog, new object[]
                {
                    vistaDialog
                }) : null));
                flag = true;
            }
            // Set to Projects on both outcomes, whatever view was current before.
            ViewManager.Instance.CurrentView = ViewManager.ViewKind.Projects;
            return flag;
        }
    }
}
