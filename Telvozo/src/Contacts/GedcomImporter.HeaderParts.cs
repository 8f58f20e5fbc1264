/*
 * Reads the header section of a GEDCOM-style import into shared static state. The static
 * constructor runs Bootstrapper.Initialize, builds the CodeToLabel lookup and creates empty
 * dictionaries plus the contactSource header object. The Apply methods all walk the lines under
 * the current one in the same way and store what they find on contactSource; ApplyNameParts hands
 * CORP-style and data-style sublines to ApplyContactDetails and ApplyCopyrightNotice.
 * BuildEmptyRecord and BuildRecord return a new record built from the current line instead of
 * writing to shared state.
 */
using System.Collections.Generic;
using Gedcom.Schema;
using Gedcom3;
using Localization;
using Localization3;
using Startup;

namespace Contacts
{
    internal partial class GedcomImporter : Core.GedcomImporter<LocalizedTagParser>
    {
        static GedcomImporter()
        {
            // Initialization runs before any key or label below is fetched through ConvertToObject
            // or StringTable.GetString.
            Bootstrapper.Initialize();
            // The collection initializer calls Add for each pair, so two entries that resolve to
            // the same key string throw while the type is being initialized, and every later use
            // of GedcomImporter then fails with TypeInitializationException.
            CodeToLabel = new Dictionary<string, string>
            {
                { (string)ConvertToObject(37586), (string)ConvertToObject(45134) },
                { (string)ConvertToObject(37604), (string)ConvertToObject(45374) },
                { StringTable.GetString(37620), (string)ConvertToObject(45386) },
                { (string)ConvertToObject(37636), (string)ConvertToObject(45398) },
                { (string)ConvertToObject(37652), StringTable.GetString(45410) },
                { (string)ConvertToObject(37670), (string)ConvertToObject(45422) },
                { (string)ConvertToObject(37688), (string)ConvertToObject(45434) },
                { StringTable.GetString(37712), (string)ConvertToObject(45446) },
                { (string)ConvertToObject(37730), (string)ConvertToObject(45458) },
                { StringTable.GetString(37744), (string)ConvertToObject(45470) },
                { StringTable.GetString(37758), (string)ConvertToObject(45482) },
                { StringTable.GetString(37776), StringTable.GetString(45494) },
                { (string)ConvertToObject(37794), (string)ConvertToObject(45506) },
                { StringTable.GetString(37832), (string)ConvertToObject(45518) },
                { (string)ConvertToObject(37854), (string)ConvertToObject(45530) },
                { (string)ConvertToObject(37870), (string)ConvertToObject(45542) },
                { StringTable.GetString(37894), StringTable.GetString(45554) },
                { StringTable.GetString(37910), (string)ConvertToObject(45566) },
                { (string)ConvertToObject(37928), (string)ConvertToObject(45578) },
                { (string)ConvertToObject(37950), (string)ConvertToObject(45590) },
                { (string)ConvertToObject(37972), (string)ConvertToObject(45602) },
                { (string)ConvertToObject(37986), (string)ConvertToObject(45614) },
                { (string)ConvertToObject(38004), (string)ConvertToObject(45626) },
                { (string)ConvertToObject(38026), (string)ConvertToObject(45638) },
                { (string)ConvertToObject(38048), (string)ConvertToObject(45650) },
                { (string)ConvertToObject(38064), (string)ConvertToObject(45662) },
                { (string)ConvertToObject(38084), (string)ConvertToObject(45674) },
                { (string)ConvertToObject(38102), StringTable.GetString(45686) },
                { (string)ConvertToObject(38120), StringTable.GetString(45698) },
                { (string)ConvertToObject(38140), (string)ConvertToObject(45710) },
                { (string)ConvertToObject(38158), StringTable.GetString(45722) },
                { (string)ConvertToObject(38178), StringTable.GetString(45734) },
                { (string)ConvertToObject(38198), (string)ConvertToObject(45746) },
                { StringTable.GetString(38220), (string)ConvertToObject(45758) },
                { (string)ConvertToObject(38238), (string)ConvertToObject(45770) },
                { (string)ConvertToObject(38254), StringTable.GetString(45782) },
                { (string)ConvertToObject(38278), (string)ConvertToObject(45794) },
                { (string)ConvertToObject(38296), (string)ConvertToObject(45806) },
                { (string)ConvertToObject(38314), (string)ConvertToObject(45818) },
                { (string)ConvertToObject(38334), (string)ConvertToObject(45830) },
                { (string)ConvertToObject(38350), (string)ConvertToObject(45842) },
            };
            // These dictionaries are static, so every import through this type shares them;
            // nothing in this part clears them between imports.
            IndividualIds = new Dictionary<string, string>();
            SourceIds = new Dictionary<string, string>();
            RepositoryIds = new Dictionary<string, string>();
            FamilyIds = new Dictionary<string, string>();
            TaskIds = new Dictionary<string, string>();
            ValueListsByKey = new Dictionary<string, List<string>>();
            AliasNames = new Dictionary<string, string>();
            ItemsByKey = new Dictionary<string, List<GedcomTree.Link2>>();
            // contactSource is the header object that ApplyLevelFlags, ApplyNameParts,
            // ApplyContactDetails and ApplyCopyrightNotice fill in.
            contactSource = new GedcomTree.Header2();
            individualRecords = new Dictionary<string, GedcomTree.Individual>();
            sourceRecords = new Dictionary<string, GedcomTree.Source2>();
            repositoryRecords = new Dictionary<string, GedcomTree.Repository2>();
            multimediaRecords = new Dictionary<string, GedcomTree.MultimediaRecord>();
            familyRecords = new Dictionary<string, GedcomTree.Family2>();
            noteRecords = new Dictionary<string, GedcomTree.Annotation>();
            taskRecords = new Dictionary<string, GedcomTree.Task2>();
            submitterRecords = new Dictionary<string, GedcomTree.Submitter>();
        }

        internal static void ApplyLevelFlags()
        {
            // The level of the line that opened this block marks its end: the loop stops at the
            // first later line that IsLevelAtOrBelow accepts for this saved level.
            byte? level = GetCurrentRecord().Level;
            // The loop also ends when input runs out or a top-level line is reached, so a
            // truncated block leaves the method without error.
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                // Example: with the block opened at level 1, level-2 lines are handled here, and
                // the next level-1 or level-0 line ends the block.
                if (IsLevelAtOrBelow(level))
                {
                    return;
                }
                TagSchema.TagEntry<TagSchema.DetailKind> entry;
                // Lines with no entry in the relation table for this level go to ReadRecords and
                // are not stored on the header.
                if (!HasMatchingLevel(TagSchema.GetRelationEntries(), level, out entry))
                {
                    ReadRecords();
                    continue;
                }
                TagSchema.DetailKind kind = entry.GetEntryValue();
                if (kind == TagSchema.DetailKind.Version)
                {
                    // Only the version and submitter tags write to contactSource; every other
                    // matched tag goes to ReadRecords in the final branch.
                    SetGedcomVersion(contactSource, ReadValue());
                }
                else if (kind == TagSchema.DetailKind.Submitter)
                {
                    ((GedcomTree.Header2)contactSource).SetSubmitter((string)GetImportErrors());
                }
                else
                {
                    ReadRecords();
                }
            }
        }

        internal static void ApplyNameParts()
        {
            // Saved before the header value is read, so the end-of-block test uses this line's
            // level.
            byte? level = GetCurrentRecord().Level;
            // The value on the opening line itself is stored first, before any subline is read.
            SetSubmitterSource(GetHeaderSource(contactSource), ReadSimpleValue());
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                if (IsLevelAtOrBelow(level))
                {
                    return;
                }
                TagSchema.TagEntry<TagSchema.PersonNameTag> entry;
                if (!HasMatchingLevel(TagSchema.GetPersonNameEntries(), level, out entry))
                {
                    ReadRecords();
                    continue;
                }
                switch (entry.GetEntryValue())
                {
                    case TagSchema.PersonNameTag.Corporation:
                        // Nested reader: it saves the level of the current line and reads that
                        // line's own sublines before control comes back to this loop.
                        ApplyContactDetails();
                        break;
                    case TagSchema.PersonNameTag.Data:
                        ApplyCopyrightNotice();
                        break;
                    case TagSchema.PersonNameTag.Version:
                        // Version and name both take the value returned by GetEmptyDate rather
                        // than reading further lines.
                        SetSubmitterVersion(GetHeaderSource(contactSource), GetEmptyDate());
                        break;
                    case TagSchema.PersonNameTag.Name:
                        SetSubmitterName(GetHeaderSource(contactSource), GetEmptyDate());
                        break;
                    // The product tag is matched but nothing is stored for it. Unlike the default
                    // branch, ReadRecords is not called.
                    case TagSchema.PersonNameTag.Product:
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }
        }

        internal static void ApplyContactDetails()
        {
            // Same loop shape as the other Apply methods; the end test uses this saved level.
            byte? level = GetCurrentRecord().Level;
            // The opening line's value is stored on the header's Source before any subline is
            // handled.
            SetSubmitterLanguage(((GedcomTree.Header2)contactSource).Source, GetImportErrors());
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                if (IsLevelAtOrBelow(level))
                {
                    return;
                }
                TagSchema.TagEntry<TagSchema.AddressTag> entry;
                if (!HasMatchingLevel(TagSchema.GetPostalEntries(), level, out entry))
                {
                    ReadRecords();
                    continue;
                }
                switch (entry.GetEntryValue())
                {
                    case TagSchema.AddressTag.Address:
                        // The address subtree is handed to ReadAddress, which fills the submitter
                        // address object in place.
                        ReadAddress(GetSubmitterAddress(GetHeaderSource(contactSource)));
                        break;
                    case TagSchema.AddressTag.Phone:
                        // Every phone subline adds a new element, so repeated phone tags are all
                        // kept.
                        GedcomTree.Phone phone = (GedcomTree.Phone)NewRepository();
                        ((GedcomTree.Header2)contactSource).Source.GetPhones().Add(phone);
                        break;
                    case TagSchema.AddressTag.Fax:
                        // The fax, website and email values are declared without braces; all
                        // switch sections share one scope, so any new case must use a different
                        // local name.
                        string fax = (string)GetImportErrors();
                        ((GedcomTree.HeaderSource)GetHeaderSource(contactSource)).GetFaxes().Add(fax);
                        break;
                    case TagSchema.AddressTag.Website:
                        string website = (string)GetImportErrors();
                        ((GedcomTree.HeaderSource)GetHeaderSource(contactSource)).GetWebsites().Add(website);
                        break;
                    case TagSchema.AddressTag.Email:
                        string email = (string)GetImportErrors();
                        ((GedcomTree.HeaderSource)GetHeaderSource(contactSource)).GetEmails().Add(email);
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }
        }

        internal static void ApplyCopyrightNotice()
        {
            byte? level = GetCurrentRecord().Level;
            // The opening line's value is stored before the loop reads any subline.
            SetSubmitterData(GetHeaderSource(contactSource), GetImportErrors());
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                if (IsLevelAtOrBelow(level))
                {
                    return;
                }
                TagSchema.TagEntry<TagSchema.HeaderInfoTag> entry;
                if (!HasMatchingLevel(TagSchema.GetHeaderInfoEntries(), level, out entry))
                {
                    ReadRecords();
                    continue;
                }
                TagSchema.HeaderInfoTag tag = entry.GetEntryValue();
                if (tag == TagSchema.HeaderInfoTag.Date)
                {
                    // The date subtree is handed to ReadChangeDate, which fills the submitter date
                    // object.
                    ReadChangeDate(GetSubmitterDate(GetHeaderSource(contactSource)));
                }
                else if (tag == TagSchema.HeaderInfoTag.Copyright)
                {
                    SetSubmitterCopyright(GetHeaderSource(contactSource), GetEmptyDate());
                }
                else
                {
                    ReadRecords();
                }
            }
        }

        /// <summary>
        /// Builds an alias linked to the current line without reading any further lines, so the
        /// reader position is left unchanged.
        /// </summary>
        internal static GedcomTree.Alias BuildEmptyRecord()
        {
            GedcomTree.Alias alias = new GedcomTree.Alias();
            SetLinkedReference(alias, GetCurrentLine());
            return alias;
        }

        /// <summary>
        /// Builds an attribute record from the current line and its sublines; only the priority
        /// subline sets a value, and every other subline goes to ReadRecords.
        /// </summary>
        internal static GedcomTree.Attribute2 BuildRecord()
        {
            // Saved before any read so that this record's own level ends the loop.
            byte? level = GetCurrentRecord().Level;
            GedcomTree.Attribute2 record = new GedcomTree.Attribute2();
            // The text from the opening line is set before sublines are read, so the record
            // already carries it even when no sublines follow.
            SetLinkedText(record, GetCurrentLine());
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                if (IsLevelAtOrBelow(level))
                {
                    // Returning here or falling out of the loop gives back the same record,
                    // whether the block ends at a new line or the input ends.
                    return record;
                }
                TagSchema.TagEntry<TagSchema.SortKey> entry;
                if (!HasMatchingLevel(TagSchema.GetDurationEntries(), level, out entry))
                {
                    ReadRecords();
                    continue;
                }
                if (entry.GetEntryValue() == TagSchema.SortKey.Priority)
                {
                    // The priority value is read into the object returned by GetPriority, so the
                    // record is changed in place.
                    ReadGedcomValue(record.GetPriority());
                }
                else
                {
                    ReadRecords();
                }
            }
            return record;
        }
    }
}
