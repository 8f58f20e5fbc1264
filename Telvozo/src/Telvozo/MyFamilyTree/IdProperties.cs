using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The properties of one multimedia file as files of older versions kept them: apart from the
    /// file, under its id (then its relative path).
    /// </summary>
    [Serializable]
    public class IdProperties
    {
        public string Id { get; set; }

        public PackagedFileProperties Properties { get; set; }
    }
}
