/*
 * Holds the options for one print job as plain properties with no checks in their setters, so any
 * value is stored as given, including zero or negative page counts and a null title or font. The
 * constructor runs a static startup step before any property can be set. Until assigned, every
 * field keeps its default of false, zero or null.
 */
namespace App.Printing;

using Startup;

using System.Printing;
using System.Windows.Media;

internal class PrintSettings
{
    public PrintSettings()
    {
        // Runs on every construction, not once per type, so each new instance repeats the
        // Bootstrapper call.
        InitializeDependencies();
    }

    /// <summary>
    /// FitTo and AdjustTo are separate flags, and nothing here stops both from being true at once.
    /// </summary>
    internal bool FitTo
    {
        get => fitTo;

        set
        {
            fitTo = value;
        }
    }

    internal bool AdjustTo
    {
        get => adjustTo;

        set
        {
            adjustTo = value;
        }
    }

    internal int VerticalPages
    {
        get => verticalPages;

        set
        {
            verticalPages = value;
        }
    }
    internal int HorizontalPages
    {
        get
        {
            return horizontalPages;
        }
        set
        {
            horizontalPages = value;
        }
    }
    internal int Zoom
    {
        get => zoom;

        set
        {
            zoom = value;
        }
    }
    internal bool ShowCrest
    {
        get => showCrest;

        set
        {
            showCrest = value;
        }
    }
    internal string Title
    {
        get => title;

        set
        {
            title = value;
        }
    }
    /// <summary>
    /// From here on, the properties can be read outside the assembly but set only inside it.
    /// </summary>
    public bool ShowBorder
    {
        get
        {
            return showBorder;
        }
        internal set
        {
            showBorder = value;
        }
    }
    public FontFamily Font
    {
        get
        {
            return font;
        }
        internal set
        {
            font = value;
        }
    }
    public PageImageableArea ImageableArea
    {
        get
        {
            return imageableArea;
        }
        internal set
        {
            imageableArea = value;
        }
    }
    /// <summary>
    /// Stays null until assigned, which is distinct from a scale of zero.
    /// </summary>
    public double? MinScale
    {
        get
        {
            return minScale;
        }
        internal set
        {
            minScale = value;
        }
    }
    public double? MaxScale
    {
        get
        {
            return maxScale;
        }
        internal set
        {
            maxScale = value;
        }
    }
    private bool fitTo;
    private bool adjustTo;
    private int verticalPages;
    private int horizontalPages;
    private int zoom;
    private bool showCrest;
    private string title;
    private bool showBorder;
    private FontFamily font;
    private PageImageableArea imageableArea;
    private double? minScale;
    private double? maxScale;

    /// <summary>
    /// Being internal and static, it can also be called without an instance.
    /// </summary>
    internal static void InitializeDependencies()
    {
        Bootstrapper.cwdq();
    }
}
