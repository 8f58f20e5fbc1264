using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A number under which a repository keeps a source, with the medium it is kept on.
    /// </summary>
    [Serializable]
    public class CallNumber : ObjectBase
    {
        public string Number { get; set; }
        public SourceMediaType MediaType { get; set; }
        public string ObsoleteNumber { get; set; }
        public SourceMediaType ObsoleteMediaType { get; set; }
    }
}
