namespace Telvozo.Effects
{
    /// <summary>
    /// The colour vision deficiencies the daltonize shaders simulate; the member's number is the
    /// index the shader reads, Normal (0) meaning no simulation.
    /// </summary>
    public enum ColorDeficiency
    {
        Normal,
        Protanopia,
        Deuteranopia,
        Tritanopia,
        BlueConeMonochromacy,
        Achromatopsia
    }
}
