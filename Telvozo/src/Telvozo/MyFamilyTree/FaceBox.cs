using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The rectangle of a face on a photo, in pixels.
    /// </summary>
    [Serializable]
    public class FaceBox
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
