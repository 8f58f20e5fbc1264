using Telvozo.MyFamilyTree;

namespace dm
{
    /// <summary>
    /// A node of the fan chart, marked with what it shows.
    /// </summary>
    internal class FanNode : Node
    {
        internal FanNodeType Type { get; set; }
    }
}
