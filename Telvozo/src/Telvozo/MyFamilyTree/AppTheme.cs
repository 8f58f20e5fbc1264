namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The colour themes of the program as the theme manager applies them; the HC themes are the
    /// high contrast ones.
    /// </summary>
    public enum AppTheme
    {
        Light,
        Dark,
        HCWhite,
        HCBlack,
        HC1,
        HC2,
        Aquatic,
        Desert,
        Dusk,
        NightSky
    }
}
