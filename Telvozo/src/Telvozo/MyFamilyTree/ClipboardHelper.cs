using System.Windows;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Provides general helper functions for manipulating the clipboard.
	/// </summary>
	internal abstract class ClipboardHelper
    {
		internal static void CopyText(string text, TextDataFormat format = TextDataFormat.UnicodeText)
		{
			// Clipboard access can fail when another process holds it open; the copy is then
			// silently dropped.
			try
			{
				System.Windows.Clipboard.SetText(text, format);
			}
			catch
			{ }
		}
    }
}
