namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A person's node in the family chart, showing the photo when the chart shows photos.
    /// </summary>
    public class FamilyNode : GroupNode
    {
        public bool DisplayPhotos { get; set; }
    }
}
