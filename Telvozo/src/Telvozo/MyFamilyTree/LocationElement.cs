using System.Threading;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A layout element of the tree view that knows its own position; each element gets its own
    /// id when created, so node containers can tell rows and groups apart.
    /// </summary>
    public class LocationElement : FrameworkElement
    {
        private static int lastId;

        public int Id { get; }

        /// <summary>The element's top-left corner within its parent.</summary>
        public Point Location { get; set; }


        public LocationElement()
        {
            Id = Interlocked.Increment(ref lastId);
        }
    }
}
