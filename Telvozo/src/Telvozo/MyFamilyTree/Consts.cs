using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What OPCUtility packs a tree's folder with: the extensions never packed or extracted (upper
    /// case, with the dot), the extension of the temporary decrypted copy, the content type of the
    /// parts and the type of the package's relationships to them. Every value is a hidden string,
    /// the same ones Packaging.Bundling.PackageHelper packs the tree with.
    /// </summary>
    internal static class Consts
    {
        internal static readonly IEnumerable<string> ExcludedFileExtensions = global::Packaging.Bundling.PackageHelper.ExcludedExtensions;

        internal static readonly string ExtTemp = Get(66676);
        internal static readonly string PackageBasePath = Get(283634);
        internal static readonly string PackageRelationshipType = Get(283754);

        private static string Get(int id)
        {
            return (string)global::Packaging.Bundling.PackageHelper.ResolveString(id);
        }
    }
}
