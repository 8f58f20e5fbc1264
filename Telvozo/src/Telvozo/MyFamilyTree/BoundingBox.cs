using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The area a place covers on the map, in decimal degrees (north and east positive), kept
    /// beside its coordinates and carried over when places merge.
    /// </summary>
    [Serializable]
    public class BoundingBox
    {
        public double South { get; set; }
        public double West { get; set; }
        public double North { get; set; }
        public double East { get; set; }
    }
}
