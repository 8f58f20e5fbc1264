using FileDialogs;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks for the image file the chart is exported to.
	/// </summary>
	internal class ExportImageDialog : ExportFileDialog
	{
		public ExportImageDialog()
			: base(LocalizedResources.Dialogs_Export, LocalizedResources.ExportImage_Export, LocalizedResources.ExportImage_Cancel, FileDialogHelper.FileType.ExportImages)
		{
		}
	}
}
