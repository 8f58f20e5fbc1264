namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The typeface of the program's text: the default one or one of the fonts made for readers
    /// with dyslexia.
    /// </summary>
    public enum AppFont
    {
        Default,
        Adys,
        OpenDyslexic,
        OpenDyslexicAlta
    }
}
