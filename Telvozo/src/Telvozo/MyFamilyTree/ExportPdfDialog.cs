using FileDialogs;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks for the PDF file the chart is exported to.
	/// </summary>
	internal class ExportPdfDialog : ExportFileDialog
	{
		public ExportPdfDialog()
			: base(LocalizedResources.ExportPdf_ExportPdf, LocalizedResources.ExportPdf_Export, LocalizedResources.ExportPdf_Cancel, FileDialogHelper.FileType.Pdf)
		{
		}
	}
}
