// Stand-in for AvalonEdit's TextEditor control (ICSharpCode.AvalonEdit, not served here). The
// program only names the control's type to change its class keyboard shortcuts.
using System.Windows.Controls;

namespace ICSharpCode.AvalonEdit {
	public class TextEditor : Control {
	}
}
