// Stand-in for AvalonEdit's TextArea control (ICSharpCode.AvalonEdit.Editing, not served here). The
// program only names the control's type to change its class keyboard shortcuts.
using System.Windows.Controls;

namespace ICSharpCode.AvalonEdit.Editing {
	public class TextArea : Control {
	}
}
