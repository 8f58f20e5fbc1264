namespace Microsoft.FamilyShowLib;

/// <summary>
/// A person's photo by its full path; IsAvatar marks the one shown for the person.
/// </summary>
public class Photo
{
    public string FullyQualifiedPath { get; set; }
    public bool IsAvatar { get; set; }
}
