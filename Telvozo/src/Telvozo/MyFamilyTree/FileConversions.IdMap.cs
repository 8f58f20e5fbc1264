using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        /// <summary>
        /// The id map of one conversion pass, handed by ref to ConvertId: NewIdsByOldId maps each old id to
        /// the new id it was given, so the same old id always gives the same new one.
        /// </summary>
        private struct IdMap
        {
            public Dictionary<string, string> NewIdsByOldId;
        }
    }
}
