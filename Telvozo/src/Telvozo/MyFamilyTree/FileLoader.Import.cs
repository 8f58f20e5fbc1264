using System.IO;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    public partial class FileLoader
    {
        /// <summary>
        /// Reads a file of another program into the family by the reader of its type; read tells
        /// whether it did.
        /// </summary>
        partial void ReadFile(string fileName, DatabaseFileType fileType, Encoding encoding, string logName, DataCollection family, ref bool read)
        {
            switch (fileType)
            {
                case DatabaseFileType.Gedcom1:
                    read = global::GedcomImport3.GedcomImporter.ImportFile(fileName, encoding, family, logName);
                    break;
                case DatabaseFileType.Zedcom:
                    read = global::Contacts.GedcomImporter.ImportFile(fileName, Path.GetDirectoryName(fileName), family, encoding, logName);
                    break;
                case DatabaseFileType.Gedcom:
                case DatabaseFileType.Gedcom2:
                case DatabaseFileType.Gedcom21to54:
                case DatabaseFileType.Gedcom55:
                case DatabaseFileType.Gedcom551:
                case DatabaseFileType.Gedcom555:
                case DatabaseFileType.Gedcom56:
                case DatabaseFileType.GedcomUnknown:
                    read = global::FamilyTreeExport.RecordReader.ImportGedcom(fileName, encoding, family, logName);
                    break;
                case DatabaseFileType.FTWText:
                    // The reader needs an encoding; without one it is detected as for a GEDCOM header.
                    read = FTWTextImport.Import(fileName, encoding ?? GedcomEncodingHelper.DetectEncoding(fileName).DetectedEncoding, family, logName);
                    break;
                case DatabaseFileType.Gedcom70:
                case DatabaseFileType.GedZip:
                case DatabaseFileType.GedcomMyFamilyTree:
                    read = global::Gedcom.Export.GedcomImporter.TryImport(fileName, encoding, family, logName);
                    break;
                case DatabaseFileType.Paf2:
                    read = Paf2.ImportPaf2(fileName, family);
                    break;
                case DatabaseFileType.Paf3to4:
                    read = global::FamilyTreeImport4.Accessors2.LoadDatabase(fileName, family);
                    break;
                case DatabaseFileType.Paf5:
                    read = Paf5.ReadFile(fileName, family);
                    break;
                case DatabaseFileType.Aq2:
                case DatabaseFileType.Aq3to11:
                case DatabaseFileType.Aq12to15:
                case DatabaseFileType.Aq16:
                    read = global::FamilyTree.Import.FamilyTreeImporter.Load(fileName, family);
                    break;
                case DatabaseFileType.Aft9:
                    read = global::App.Genealogy2.FamilyTreeImporter.LoadFile(fileName, family);
                    break;
                case DatabaseFileType.FamilyTreeBuilder8:
                    read = global::Importer.DatabaseImporter.Import(fileName, family);
                    break;
                case DatabaseFileType.RootsMagic4to7:
                case DatabaseFileType.RootsMagic8:
                    read = global::FamilyTreeImport3.FamilyTreeImporter.Import(fileName, family);
                    break;
                case DatabaseFileType.FamilyOrigins4to7:
                    read = global::FamilyTreeImport.FamilyTreeImporter.Import(fileName, family);
                    break;
                case DatabaseFileType.TMG5to9:
                case DatabaseFileType.TMG1to4:
                    read = global::Accessors.Accessors2.Import(fileName, family);
                    break;
                case DatabaseFileType.Legacy:
                    read = global::Genealogy10.RecordTypes.Import(fileName, family);
                    break;
                case DatabaseFileType.Fhs:
                    read = global::FamilyTree.Import2.DatabaseFileReader.TryLoadFiles(fileName, family, encoding);
                    break;
                case DatabaseFileType.FTW:
                    read = global::FamilyTree.Storage.FamilyTreeBuilder.LoadFamilyTree(fileName, family, encoding);
                    break;
                case DatabaseFileType.FamilyShow1to2:
                    read = global::FamilyShowImport.FamilyArchiveImporter.ImportFamilyArchive(fileName, this.workingFolder, 2, family, this.database);
                    break;
                case DatabaseFileType.FamilyShow3:
                    read = global::FamilyShowImport.FamilyArchiveImporter.ImportFamilyArchive(fileName, this.workingFolder, 3, family, this.database);
                    break;
                case DatabaseFileType.Gaia:
                    read = global::FamilyTreeImport2.FamilyTreeImporter.ImportFamilyTree(fileName, family);
                    break;
                default:
                    read = false;
                    break;
            }
        }
    }
}
