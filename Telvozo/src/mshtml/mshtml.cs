/*
 * Declares delegate types for seven HTML document events, each receiving the event object as a
 * marshalled COM interface. The click, double-click and mouse-wheel handlers return bool; the
 * key-down and mouse down, move and up handlers return void. All seven share one TypeIdentifier
 * scope GUID for type equivalence.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;

    /// <summary>
    /// TypeIdentifier takes a scope GUID and a full type name; both must match the COM type's
    /// identity for the runtime to treat this delegate as equivalent, so renaming it breaks that
    /// match.
    /// </summary>
    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onclickEventHandler")]
    public delegate bool HTMLDocumentEvents2_onclickEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_ondblclickEventHandler")]
    public delegate bool HTMLDocumentEvents2_ondblclickEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onkeydownEventHandler")]
    public delegate void HTMLDocumentEvents2_onkeydownEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onmousedownEventHandler")]
    public delegate void HTMLDocumentEvents2_onmousedownEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onmousemoveEventHandler")]
    public delegate void HTMLDocumentEvents2_onmousemoveEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onmouseupEventHandler")]
    public delegate void HTMLDocumentEvents2_onmouseupEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onmousewheelEventHandler")]
    public delegate bool HTMLDocumentEvents2_onmousewheelEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
