// Stand-in for mshtml's IHTMLEventObj (Microsoft.mshtml, the browser control's COM interface for an
// event), which Telvozo/src/mshtml/mshtml.cs names in its event handlers. The handlers read
// none of its members, so it declares none.
using System.Runtime.InteropServices;

namespace mshtml {
	[ComImport]
	[Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IHTMLEventObj {
	}
}
