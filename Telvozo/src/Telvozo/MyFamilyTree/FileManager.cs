using FileCommands;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The file commands of the keyboard shortcuts, handed on to the file workflow.
	/// </summary>
	internal static class FileManager
	{
		internal static void NewFile()
		{
			FileWorkflow.ConfirmDiscardChanges();
		}

		internal static void OpenFile()
		{
			FileWorkflow.Open();
		}

		internal static void SaveFile()
		{
			FileWorkflow.SaveCurrentFile();
		}

		internal static void SaveFileAs()
		{
			FileWorkflow.SaveFamily();
		}

		internal static void ImportFile()
		{
			FileWorkflow.ConfirmSaveBeforeClose();
		}

		internal static void ExportFile()
		{
			FileWorkflow.ShowExportGedcomDialog();
		}

		/// <summary>
		/// The workflow's pending state: IsChanged holds back a view switch while it is set.
		/// </summary>
		internal static class State
		{
			internal static bool IsChanged
			{
				get { return FileWorkflow.GetExportState().GetIsWorking(); }
			}
		}
	}
}
