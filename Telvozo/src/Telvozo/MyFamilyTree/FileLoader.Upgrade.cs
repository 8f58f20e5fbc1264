namespace Telvozo.MyFamilyTree
{
    public partial class FileLoader
    {
        /// <summary>
        /// Upgrades a tree of an older file version in the working folder.
        /// </summary>
        partial void Upgrade(DataCollection family, double version)
        {
            global::FamilyTreeExport3.FamilyTreeExporter.UpgradeTree(family, this, version, this.workingFolder);
        }
    }
}
