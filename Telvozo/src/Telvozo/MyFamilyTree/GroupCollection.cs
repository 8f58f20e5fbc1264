using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The groups of one row or column of a chart, in order, with the space between them.
    /// </summary>
    public class GroupCollection : LocationElement
    {
        private readonly List<Group> groups = new List<Group>();

        public List<Group> Groups
        {
            get { return groups; }
        }

        public double GroupSpace { get; set; }

        public void Add(Group group)
        {
            groups.Add(group);
        }
    }
}
