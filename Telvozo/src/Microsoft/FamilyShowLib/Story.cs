namespace Microsoft.FamilyShowLib;

/// <summary>
/// A person's story file, by its full path.
/// </summary>
public class Story
{
    public string AbsolutePath { get; set; }
}
