namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The colour filters the program can lay over its windows: none, inverted or grey colours,
    /// a simulated colour vision deficiency, or a tone of the user's chosen colour.
    /// </summary>
    public enum ColorFilters
    {
        None,
        Invert,
        Greyscale,
        GreyscaleInvert,
        Protanopia,
        Deuteranopia,
        Tritanopia,
        BlueConeMonochromacy,
        Achromatopsia,
        ColorTone
    }
}
