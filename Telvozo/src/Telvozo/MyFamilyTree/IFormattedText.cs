namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A text with the format it is written in and its language.
    /// </summary>
    public interface IFormattedText
    {
        string Text { get; set; }
        string Format { get; set; }
        string Language { get; set; }
    }
}
