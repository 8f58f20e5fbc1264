namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The colour themes of the program, saved in the settings; the HC themes are the high
    /// contrast ones.
    /// </summary>
    public enum AppThemes
    {
        Light,
        Dark,
        HCWhite,
        HCBlack,
        HC1,
        HC2,
        Dyslexic,
        Autumn,
        Winter,
        BlueNGreen,
        WhiteNBlue,
        WhiteNGreen
    }
}
