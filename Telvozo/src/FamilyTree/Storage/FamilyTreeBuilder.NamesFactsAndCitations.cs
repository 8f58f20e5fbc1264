/*
 * Turns raw records held in FamilyByAddress into sources, labels, person names, facts, citations
 * and parent-child modifiers for the import. ReadRecord is the shared decoder: given an address
 * and a target type, it parses the stored bytes field by field. The other methods call it,
 * together with Deserialize, to follow addresses from one record to the next. LoadSources,
 * LoadNames and LoadPersonNames fill shared static state (DataCollection, TitlesByAddress, Labels
 * and importMessages), while the remaining methods return values to their callers. ReadFacts walks
 * a linked chain of eight-entry nodes and assigns a computed fact type to each fact it collects.
 */
using App.Genealogy;
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FamilyTree.Storage
{
    internal partial class FamilyTreeBuilder
    {
        /// <summary>
        /// Loads each record whose Field2 is 185 as a source. The record is read as a Revision and
        /// deserialized from its Field1 address, converted by RunReadSource and added to the data
        /// collection. TitlesByAddress then maps the record's address to the new source's Id so
        /// later lookups by address can find it.
        /// </summary>
        private static void LoadSources()
        {
            // ToList fixes the set of matching pairs before the body runs, so the loop enumerates
            // a copy of the matches.
            foreach (var item in FamilyByAddress.Where(pair => pair.Value.Field2() == 185).ToList())
            {
                var revision = (FamilyTree2.Revision)ReadRecord<FamilyTree2.Revision>(item.Key);
                // Revisions whose Field3 equals 1 are passed over, so neither the collection nor
                // TitlesByAddress gets an entry for that address.
                if (revision.Field3() == 1U)
                {
                    continue;
                }
                // The source is built from the payload at the revision's Field1 address, not from
                // the revision bytes themselves.
                var source = (Telvozo.MyFamilyTree.Source)RunReadSource(Deserialize<FamilyTree2.Source>(revision.Field1()));
                ((Telvozo.MyFamilyTree.DataCollection)DataCollection).SourceCollection.Add(source);
                TitlesByAddress.Add(item.Key, source.Id);
            }
        }

        /// <summary>
        /// Fills Labels with strings from records whose Field2 is 198, keyed by a packed integer
        /// from each record's header. When isLegacyFormat is set nothing is loaded and Labels keeps
        /// whatever it held.
        /// </summary>
        private static void LoadNames()
        {
            if (isLegacyFormat)
            {
                return;
            }
            foreach (var item in FamilyByAddress.Where(pair => pair.Value.Field2() == 198).ToList())
            {
                var fileHeader = (FamilyTree2.FileHeader)ReadRecord<FamilyTree2.FileHeader>(item.Key);
                // GetPackedUIntA supplies the address of the string payload.
                var text = (string)Deserialize<string>(GetPackedUIntA(fileHeader));
                // The key comes from GetPackedIntA; a later record with the same key replaces the
                // text stored for an earlier one.
                Labels[GetPackedIntA(fileHeader)] = text;
            }
        }

        /// <summary>
        /// Decodes a packed name into four parts and returns the full name text. The 46-byte short
        /// form is always copied; when nameOverflow is non-null and non-zero, 60 more bytes from
        /// that address follow it, filling a 106-byte buffer. A null shortName yields empty strings
        /// for the result and all four out values. shortName must be a byte array of at least 46
        /// bytes and the overflow payload at least 60 bytes, or Array.Copy throws.
        /// </summary>
        private static string GetName(object shortName, uint? nameOverflow, out string firstName, out string middleName, out string lastName, out string suffix)
        {
            if (shortName == null)
            {
                firstName = string.Empty;
                middleName = string.Empty;
                lastName = string.Empty;
                suffix = string.Empty;
                return string.Empty;
            }
            // Without an overflow payload the last 60 bytes stay zero, so only 38 bytes of
            // character data after the range words come from the record.
            var array = new byte[106];
            Array.Copy((byte[])shortName, 0, array, 0, 46);
            if (nameOverflow.HasValue && nameOverflow != 0U)
            {
                Array.Copy((byte[])Deserialize<byte[]>(nameOverflow), 0, array, 46, 60);
            }
            using (var reader = new BinaryReader(new MemoryStream(array)))
            {
                // The buffer starts with four 16-bit range words, one per part, and 98 bytes of
                // two-byte characters follow; 8 + 98 uses the whole 106 bytes.
                var firstRange = reader.ReadUInt16();
                var middleRange = reader.ReadUInt16();
                var lastRange = reader.ReadUInt16();
                var suffixRange = reader.ReadUInt16();
                var data = reader.ReadBytes(98);
                // Each range word keeps a start index in its low six bits and an inclusive end
                // index in bits 6 to 11. For example, 0x0142 gives start 2 and end 5. Both count
                // characters, so they are doubled to get byte offsets.
                var firstStart = firstRange & 63;
                var firstEnd = (firstRange & 4032) >> 6;
                var middleStart = middleRange & 63;
                var middleEnd = (middleRange & 4032) >> 6;
                var lastStart = lastRange & 63;
                var lastEnd = (lastRange & 4032) >> 6;
                var suffixStart = suffixRange & 63;
                var suffixEnd = (suffixRange & 4032) >> 6;
                // With start 2 and end 5 this reads 8 bytes from offset 4, four characters in all;
                // an end one below the start gives a length of zero.
                firstName = ReadString(data, firstStart * 2, (firstEnd - firstStart + 1) * 2);
                middleName = ReadString(data, middleStart * 2, (middleEnd - middleStart + 1) * 2);
                lastName = ReadString(data, lastStart * 2, (lastEnd - lastStart + 1) * 2);
                suffix = ReadString(data, suffixStart * 2, (suffixEnd - suffixStart + 1) * 2);
                // Only the first and middle names go through NameFormatter; the last name and
                // suffix keep their stored form, and the returned full name is read fresh from the
                // raw data.
                firstName = NameFormatter.Format(firstName);
                middleName = NameFormatter.Format(middleName);
                // The full-name span runs from offset 0 through the suffix's final character,
                // since the end is inclusive. A suffixEnd of 0 reads one character.
                return ReadString(data, 0, (suffixEnd + 1) * 2);
            }
        }

        /// <summary>
        /// Builds a Fact from optional values, each null becoming 0 through GetValueOrDefault.
        /// factType goes into Field6, the same slot ReadFacts fills with the type it computes.
        /// </summary>
        private static FamilyTree2.Fact CreateFact(uint? date, uint? sortOrder, uint? place, uint? source, int factType, bool isPrimary = false)
        {
            var fact = new FamilyTree2.Fact
            {
                Place = place.GetValueOrDefault(),
                Source = source.GetValueOrDefault(),
                IsPrimary = isPrimary
            };
            fact.SetField1(date.GetValueOrDefault());
            fact.SetField2(sortOrder.GetValueOrDefault());
            fact.SetField6(factType);
            return fact;
        }

        /// <summary>
        /// Collects facts by walking a chain of nodes starting at address, where each node holds
        /// eight entries that each point at a fact list. A null or zero address yields an empty
        /// list. The walk ends when a node links to 0. It also returns early, with what was
        /// gathered so far, at the first entry whose Field2 is 0 or whose target record has Field2
        /// 113.
        /// </summary>
        private static List<FamilyTree2.Fact> ReadFacts(uint? address)
        {
            var list = new List<FamilyTree2.Fact>();
            if (!address.HasValue)
            {
                return list;
            }
            var nextIndex = address;
            while (nextIndex != 0U)
            {
                // The parameter is reused to hold the next node's address: it is reset here, set
                // from the header on each inner pass, and taken by the while loop after all eight
                // entries.
                address = 0U;
                for (var i = 0; i < 8; i++)
                {
                    // Header2 and Container are two views of the same stored bytes; the Container
                    // layout skips the first eight bytes, which Header2 reads as Field1 and
                    // Field2. Both are reread from the current node on every inner pass.
                    var header = (FamilyTree2.Header2)ReadRecord<FamilyTree2.Header2>(nextIndex);
                    var container = (FamilyTree2.Container)ReadRecord<FamilyTree2.Container>(nextIndex);
                    address = header.Field1();
                    var entry = container.Entries()[i];
                    // A zero entry address ends the whole walk, not just this node, so later
                    // entries and nodes are never read.
                    if (entry.Field2() == 0U)
                    {
                        return list;
                    }
                    FamilyTree2.Submitter record;
                    // Entries whose address is not in FamilyByAddress are skipped, and the walk
                    // continues with the next entry.
                    if (FamilyByAddress.TryGetValue(entry.Field2(), out record))
                    {
                        // A target record with Field2 of 113 ends the walk at once, returning the
                        // facts gathered so far.
                        if (record.Field2() == 113)
                        {
                            return list;
                        }
                        // Field2 of the Header2 at the entry's own address, divided by 17, gives
                        // how many facts to keep; integer division drops the remainder, so 51
                        // keeps three and 50 keeps two.
                        var count = ((FamilyTree2.Header2)ReadRecord<FamilyTree2.Header2>(entry.Field2())).Field2() / 17U;
                        var factId = entry.Fact;
                        int factType;
                        // Maps the stored id to a fact type: ids 0 to 14 add 8 (3 becomes 11), and
                        // 15 and 18 add 70 (85 and 88). Ids 19 and 20 subtract 19 (0 and 1), and
                        // 65534 becomes 0. Every other id is scaled as (id - 2048) * 6 + 2048, so
                        // 2050 becomes 2060. Ids 16 and 17 keep their value here and are replaced
                        // per fact below.
                        if (factId < 15)
                        {
                            factType = factId + 8;
                        }
                        else if (factId == 16 || factId == 17)
                        {
                            factType = factId;
                        }
                        else if (factId < 19)
                        {
                            factType = 70 + factId;
                        }
                        else if (factId < 21)
                        {
                            factType = factId - 19;
                        }
                        else if (factId == 65534)
                        {
                            factType = 0;
                        }
                        else
                        {
                            factType = (factId - 2048) * 6 + 2048;
                        }
                        var facts = (List<FamilyTree2.Fact>)Deserialize<FamilyTree2.Fact>(entry.Field2());
                        foreach (var fact in facts)
                        {
                            // For ids 16 and 17 the type depends on each fact's own Field5: id 16
                            // with Field5 of 1 gives (2048 + 1) * 6 + 2048 = 14342, and id 17 uses
                            // base 2064, giving 14438. Because factType is overwritten, every fact
                            // in the list gets its own value.
                            switch (factId)
                            {
                            case 16:
                                factType = (2048 + fact.Field5()) * 6 + 2048;
                                break;
                            case 17:
                                factType = (2064 + fact.Field5()) * 6 + 2048;
                                break;
                            }
                            fact.SetField6(factType);
                        }
                        // Every deserialized fact has its type set, but only the first count are
                        // added; a list shorter than count is added in full.
                        list.AddRange(facts.Take((int)count));
                    }
                }
                nextIndex = address;
            }
            return list;
        }

        /// <summary>
        /// Returns the Media2 records referenced by the Claim list stored at address, in claim
        /// order. Null or zero addresses give an empty list. Claims whose Field1 is 0 are skipped,
        /// and a Field1 that ReadRecord cannot resolve is dropped rather than added as null.
        /// </summary>
        private static List<FamilyTree2.Media2> ReadCitations(uint? address)
        {
            var list = new List<FamilyTree2.Media2>();
            if (!address.HasValue || address == 0U)
            {
                return list;
            }
            foreach (var item in (List<FamilyTree2.Claim>)Deserialize<FamilyTree2.Claim>(address))
            {
                if (item.Field1() == 0U)
                {
                    continue;
                }
                var media = (FamilyTree2.Media2)ReadRecord<FamilyTree2.Media2>(item.Field1());
                if (media != null)
                {
                    list.Add(media);
                }
            }
            return list;
        }

        /// <summary>
        /// Gives the same kind of result as ReadCitations, but the references come from Field4 of a
        /// Pointer deserialized at address. A null Pointer gives an empty list, and zero or
        /// unresolved Field1 values are skipped the same way.
        /// </summary>
        private static List<FamilyTree2.Media2> ReadCitationsFromList(uint? address)
        {
            var list = new List<FamilyTree2.Media2>();
            if (!address.HasValue || address == 0U)
            {
                return list;
            }
            var pointer = (FamilyTree2.Pointer)Deserialize<FamilyTree2.Pointer>(address);
            if (pointer == null)
            {
                return list;
            }
            foreach (var item in pointer.Field4())
            {
                if (item.Field1() == 0U)
                {
                    continue;
                }
                var media = (FamilyTree2.Media2)ReadRecord<FamilyTree2.Media2>(item.Field1());
                if (media != null)
                {
                    list.Add(media);
                }
            }
            return list;
        }

        /// <summary>
        /// Maps a stored relationship kind to a modifier and optional label. Kinds 1 to 4 give
        /// Natural, Adopted, Foster and Step with no label. Kinds 0, 5 and 6 all give Custom, each
        /// with its own localized string from the string table, so only the label tells those three
        /// apart. Any other value falls back to Natural with no label.
        /// </summary>
        private static (ParentChildModifier Modifier, string AdoptedText) GetParentChildModifier(int kind)
        {
            string adoptedText;
            ParentChildModifier modifier;
            switch (kind)
            {
            case 1:
                modifier = ParentChildModifier.Natural;
                adoptedText = null;
                break;
            case 2:
                modifier = ParentChildModifier.Adopted;
                adoptedText = null;
                break;
            case 3:
                modifier = ParentChildModifier.Foster;
                adoptedText = null;
                break;
            case 4:
                modifier = ParentChildModifier.Step;
                adoptedText = null;
                break;
            case 0:
                modifier = ParentChildModifier.Custom;
                adoptedText = Localization3.StringTable.GetString(9522);
                break;
            case 5:
                modifier = ParentChildModifier.Custom;
                adoptedText = Localization3.StringTable.GetString(86414);
                break;
            case 6:
                modifier = ParentChildModifier.Custom;
                adoptedText = Localization3.StringTable.GetString(86444);
                break;
            default:
                modifier = ParentChildModifier.Natural;
                adoptedText = null;
                break;
            }
            return (modifier, adoptedText);
        }

        /// <summary>
        /// Adds the full name of each individual in IndividualsByAddress to importMessages, in
        /// enumeration order, with backslashes replaced by spaces; individuals that are hidden or
        /// blank are skipped.
        /// </summary>
        private static void LoadPersonNames()
        {
            foreach (var item in IndividualsByAddress)
            {
                var repository = item.Value;
                // The bit with value 16 in the individual kind causes a skip; a kind of 0x12 has
                // it set, 0x02 does not.
                var isHidden = (GetIndividualKind(repository) & 16) != 0;
                // An individual counts as blank only when every check holds at once. The source
                // and Field2 must equal 2, every other listed getter and field must return 0, the
                // first four stamp elements must be 0, and so must the name's first byte. One
                // non-zero value keeps the individual.
                var isEmpty = GetIndividualSource(repository) == 2U
                    && repository.Field2() == 2U
                    && GetIndividualSourceCount(repository) == 0U
                    && GetNodeTagI(repository) == 0U
                    && GetIndividualAddressValue(repository) == 0U
                    && GetIndividualAttachments(repository) == 0U
                    && GetIndividualSize(repository) == 0U
                    && GetNodeTagA(repository) == 0U
                    && GetNodeTagB(repository) == 0U
                    && GetNodeTagC(repository) == 0U
                    && repository.Field11() == 0U
                    && repository.Field12() == 0U
                    && GetNodeTagE(repository) == 0U
                    && GetNodeTagF(repository) == 0U
                    && ((uint[])GetIndividualStamp(repository))[0] == 0U
                    && repository.Field16()[1] == 0U
                    && ((uint[])GetIndividualStamp(repository))[2] == 0U
                    && repository.Field16()[3] == 0U
                    && GetNodeTagJ(repository) == 0U
                    && ((byte[])GetNodeName(repository))[0] == 0
                    && GetNodeTagG(repository) == 0U;
                if (isHidden || isEmpty)
                {
                    continue;
                }
                // Only the returned full name is used; the four parts are discarded, so the
                // NameFormatter step inside GetName does not affect this output.
                var text = GetName(repository?.Name, repository?.Field7(), out _, out _, out _, out _);
                importMessages.Add(text?.Replace('\\', ' '));
            }
        }

        /// <summary>
        /// Parses the record at address into the layout chosen by T0 and returns it as object for
        /// the caller to cast. A null or zero address, an address missing from FamilyByAddress, or
        /// an unsupported T0 returns null. BinaryReader reads little-endian values in a fixed
        /// order, so the order of reads below is the layout. A record too short makes the
        /// fixed-size reads throw EndOfStreamException, while ReadBytes just returns fewer bytes;
        /// trailing extra bytes are ignored.
        /// </summary>
        private static object ReadRecord<T0>(uint? address)
        {
            if (!address.HasValue || address == 0U)
            {
                return null;
            }
            FamilyTree2.Submitter data;
            if (!FamilyByAddress.TryGetValue(address.Value, out data))
            {
                return null;
            }
            object result;
            using (var reader = new BinaryReader(new MemoryStream(data.Data)))
            {
                // Types are compared by exact equality, so a class derived from any listed type
                // gets the null result.
                var type = typeof(T0);
                if (type == typeof(FamilyTree2.FileHeader))
                {
                    // FileHeader covers 59 bytes: four 16-bit words, a 32-bit value, another
                    // 16-bit word, five 32-bit values and 25 trailing bytes.
                    var fileHeader = new FamilyTree2.FileHeader();
                    fileHeader.SetField1(reader.ReadUInt16());
                    fileHeader.Version = reader.ReadUInt16();
                    fileHeader.SetField3(reader.ReadUInt16());
                    fileHeader.Fact = reader.ReadUInt16();
                    fileHeader.SetField5(reader.ReadInt32());
                    fileHeader.SetField6(reader.ReadUInt16());
                    fileHeader.SetField7(reader.ReadUInt32());
                    fileHeader.SetField8(reader.ReadInt32());
                    fileHeader.SetField9(reader.ReadInt32());
                    fileHeader.SetField10(reader.ReadInt32());
                    fileHeader.Show = reader.ReadInt32();
                    fileHeader.SetField12(reader.ReadBytes(25));
                    result = fileHeader;
                }
                else if (type == typeof(FamilyTree2.Header2))
                {
                    // Header2 takes two 32-bit words followed by 17 * 3 = 51 raw bytes, 59 bytes
                    // in all.
                    var header = new FamilyTree2.Header2();
                    header.SetField1(reader.ReadUInt32());
                    header.SetField2(reader.ReadUInt32());
                    header.Data = reader.ReadBytes(17 * 3);
                    result = header;
                }
                else if (type == typeof(FamilyTree2.Container))
                {
                    var container = new FamilyTree2.Container();
                    // These eight bytes are the two words Header2 exposes as Field1 and Field2,
                    // which is why ReadFacts can read both views from one address.
                    reader.ReadUInt32();
                    reader.ReadUInt32();
                    container.SetField1(reader.ReadByte());
                    // One byte after Field1 is skipped, then each of the eight entries is a 16-bit
                    // fact id and a 32-bit address, 48 bytes in all.
                    reader.ReadByte();
                    for (var i = 0; i < 8; i++)
                    {
                        var value = new FamilyTree2.Annotation
                        {
                            Fact = reader.ReadUInt16()
                        };
                        value.SetField2(reader.ReadUInt32());
                        container.Entries()[i] = value;
                    }
                    result = container;
                }
                else if (type == typeof(FamilyTree2.Media2))
                {
                    // Media2 spans 36 bytes: five 32-bit words, then 16-, 16-, 32- and 16-bit
                    // values, two single bytes and a final 32-bit word. The file key's 16-bit high
                    // part is stored before its 32-bit low part.
                    var media = new FamilyTree2.Media2();
                    media.SetField1(reader.ReadUInt32());
                    media.Caption = reader.ReadUInt32();
                    media.SetField3(reader.ReadUInt32());
                    media.Height = reader.ReadUInt32();
                    media.Width = reader.ReadUInt32();
                    media.SetField6(reader.ReadUInt16());
                    media.SetFileKeyHigh(reader.ReadUInt16());
                    media.SetFileKeyLow(reader.ReadUInt32());
                    media.SetField9(reader.ReadUInt16());
                    media.SetField10(reader.ReadByte());
                    media.Contrast = reader.ReadByte();
                    media.SetField12(reader.ReadUInt32());
                    result = media;
                }
                else if (type == typeof(FamilyTree2.Family2))
                {
                    // Family2 reads husband and wife, four words into Field3, then eight 32-bit
                    // words including Attachments, a status byte and a 16-bit word, 59 bytes in
                    // all. Field3 is written by index, so it must already hold at least four
                    // elements.
                    var family = new FamilyTree2.Family2
                    {
                        Husband = reader.ReadUInt32(),
                        Wife = reader.ReadUInt32()
                    };
                    family.Field3()[0] = reader.ReadUInt32();
                    family.Field3()[1] = reader.ReadUInt32();
                    family.Field3()[2] = reader.ReadUInt32();
                    family.Field3()[3] = reader.ReadUInt32();
                    family.SetField4(reader.ReadUInt32());
                    family.SetField5(reader.ReadUInt32());
                    family.SetField6(reader.ReadUInt32());
                    family.SetField7(reader.ReadUInt32());
                    family.SetField8(reader.ReadUInt32());
                    family.Attachments = reader.ReadUInt32();
                    family.SetField10(reader.ReadUInt32());
                    family.SetField11(reader.ReadUInt32());
                    family.Status = reader.ReadByte();
                    family.SetField13(reader.ReadUInt16());
                    result = family;
                }
                else if (type == typeof(FamilyTree2.Revision))
                {
                    // Revision is three 32-bit words; LoadSources uses Field1 as a payload address
                    // and Field3 to pass over entries.
                    var revision = new FamilyTree2.Revision();
                    revision.SetField1(reader.ReadUInt32());
                    revision.SetField2(reader.ReadUInt32());
                    revision.SetField3(reader.ReadUInt32());
                    result = revision;
                }
                else if (type == typeof(FamilyTree2.Ordinance))
                {
                    // Ordinance, Pedigree and Census all take fourteen consecutive 32-bit words
                    // (56 bytes); Pedigree names its thirteenth word Attachments.
                    var ordinance = new FamilyTree2.Ordinance();
                    ordinance.SetField1(reader.ReadUInt32());
                    ordinance.SetField2(reader.ReadUInt32());
                    ordinance.SetField3(reader.ReadUInt32());
                    ordinance.SetField4(reader.ReadUInt32());
                    ordinance.SetField5(reader.ReadUInt32());
                    ordinance.SetField6(reader.ReadUInt32());
                    ordinance.SetField7(reader.ReadUInt32());
                    ordinance.SetField8(reader.ReadUInt32());
                    ordinance.SetField9(reader.ReadUInt32());
                    ordinance.SetField10(reader.ReadUInt32());
                    ordinance.SetField11(reader.ReadUInt32());
                    ordinance.SetField12(reader.ReadUInt32());
                    ordinance.SetField13(reader.ReadUInt32());
                    ordinance.SetField14(reader.ReadUInt32());
                    result = ordinance;
                }
                else if (type == typeof(FamilyTree2.Pedigree))
                {
                    var pedigree = new FamilyTree2.Pedigree();
                    pedigree.SetField1(reader.ReadUInt32());
                    pedigree.SetField2(reader.ReadUInt32());
                    pedigree.SetField3(reader.ReadUInt32());
                    pedigree.SetField4(reader.ReadUInt32());
                    pedigree.SetField5(reader.ReadUInt32());
                    pedigree.SetField6(reader.ReadUInt32());
                    pedigree.SetField7(reader.ReadUInt32());
                    pedigree.SetField8(reader.ReadUInt32());
                    pedigree.SetField9(reader.ReadUInt32());
                    pedigree.SetField10(reader.ReadUInt32());
                    pedigree.SetField11(reader.ReadUInt32());
                    pedigree.SetField12(reader.ReadUInt32());
                    pedigree.Attachments = reader.ReadUInt32();
                    pedigree.SetField14(reader.ReadUInt32());
                    result = pedigree;
                }
                else if (type == typeof(FamilyTree2.Census))
                {
                    var census = new FamilyTree2.Census();
                    census.SetField1(reader.ReadUInt32());
                    census.SetField2(reader.ReadUInt32());
                    census.SetField3(reader.ReadUInt32());
                    census.SetField4(reader.ReadUInt32());
                    census.SetField5(reader.ReadUInt32());
                    census.SetField6(reader.ReadUInt32());
                    census.SetField7(reader.ReadUInt32());
                    census.SetField8(reader.ReadUInt32());
                    census.SetField9(reader.ReadUInt32());
                    census.SetField10(reader.ReadUInt32());
                    census.SetField11(reader.ReadUInt32());
                    census.SetField12(reader.ReadUInt32());
                    census.SetField13(reader.ReadUInt32());
                    census.SetField14(reader.ReadUInt32());
                    result = census;
                }
                else if (type == typeof(FamilyTree2.Geography))
                {
                    // Geography holds six 32-bit words, two single-precision floats read with
                    // ReadSingle, 24 raw bytes and a 16-bit word, 58 bytes in all.
                    var geography = new FamilyTree2.Geography();
                    geography.SetField1(reader.ReadUInt32());
                    geography.SetField2(reader.ReadUInt32());
                    geography.SetField3(reader.ReadUInt32());
                    geography.SetField4(reader.ReadUInt32());
                    geography.Medical = reader.ReadUInt32();
                    geography.SetField6(reader.ReadUInt32());
                    geography.Height = reader.ReadSingle();
                    geography.SetField8(reader.ReadSingle());
                    geography.SetField9(reader.ReadBytes(24));
                    geography.SetField10(reader.ReadUInt16());
                    result = geography;
                }
                else if (type == typeof(FamilyTree2.Alias))
                {
                    // AKA takes 23 * 2 = 46 raw bytes between a leading word and two trailing
                    // words, 58 bytes in all.
                    var alias = new FamilyTree2.Alias();
                    alias.SetField1(reader.ReadUInt32());
                    alias.AKA = reader.ReadBytes(23 * 2);
                    alias.SetField3(reader.ReadUInt32());
                    alias.SetField4(reader.ReadUInt32());
                    result = alias;
                }
                else if (type == typeof(FamilyTree2.Rating))
                {
                    // Rating is seven 32-bit words followed by a 16-bit word, 30 bytes.
                    var rating = new FamilyTree2.Rating();
                    rating.SetField1(reader.ReadUInt32());
                    rating.SetField2(reader.ReadUInt32());
                    rating.Facts = reader.ReadUInt32();
                    rating.SetField4(reader.ReadUInt32());
                    rating.SetField5(reader.ReadUInt32());
                    rating.Rank = reader.ReadUInt32();
                    rating.SetField7(reader.ReadUInt32());
                    rating.SetField8(reader.ReadUInt16());
                    result = rating;
                }
                else if (type == typeof(FamilyTree2.Schedule))
                {
                    // Schedule is thirteen 32-bit words, 52 bytes.
                    var schedule = new FamilyTree2.Schedule();
                    schedule.SetField1(reader.ReadUInt32());
                    schedule.SetField2(reader.ReadUInt32());
                    schedule.SetField3(reader.ReadUInt32());
                    schedule.SetField4(reader.ReadUInt32());
                    schedule.SetField5(reader.ReadUInt32());
                    schedule.SetField6(reader.ReadUInt32());
                    schedule.SetField7(reader.ReadUInt32());
                    schedule.SetField8(reader.ReadUInt32());
                    schedule.SetField9(reader.ReadUInt32());
                    schedule.SetField10(reader.ReadUInt32());
                    schedule.SetField11(reader.ReadUInt32());
                    schedule.SetField12(reader.ReadUInt32());
                    schedule.SetField13(reader.ReadUInt32());
                    result = schedule;
                }
                else if (type == typeof(FamilyTree2.Association2))
                {
                    // Association2 is three 32-bit words, 12 bytes.
                    var association = new FamilyTree2.Association2();
                    association.SetField1(reader.ReadUInt32());
                    association.SetField2(reader.ReadUInt32());
                    association.SetField3(reader.ReadUInt32());
                    result = association;
                }
                else if (type == typeof(FamilyTree2.Correspondence))
                {
                    // Correspondence has four words, 24 raw bytes, four more words starting with
                    // Attachments, and a 16-bit word, 58 bytes in all.
                    var correspondence = new FamilyTree2.Correspondence();
                    correspondence.SetField1(reader.ReadUInt32());
                    correspondence.SetField2(reader.ReadUInt32());
                    correspondence.SetField3(reader.ReadUInt32());
                    correspondence.SetField4(reader.ReadUInt32());
                    correspondence.SetField5(reader.ReadBytes(24));
                    correspondence.Attachments = reader.ReadUInt32();
                    correspondence.SetField7(reader.ReadUInt32());
                    correspondence.SetField8(reader.ReadUInt32());
                    correspondence.SetField9(reader.ReadUInt32());
                    correspondence.SetField10(reader.ReadUInt16());
                    result = correspondence;
                }
                else if (type == typeof(FamilyTree2.Certification))
                {
                    // Certification is three 32-bit words, the third being Facts.
                    var certification = new FamilyTree2.Certification();
                    certification.SetField1(reader.ReadUInt32());
                    certification.SetField2(reader.ReadUInt32());
                    certification.Facts = reader.ReadUInt32();
                    result = certification;
                }
                else if (type == typeof(byte[]))
                {
                    // byte[] skips parsing and returns the record's Data, whatever its length.
                    result = data.Data;
                }
                else
                {
                    // Any other T0 yields null rather than an exception, so a wrong type argument
                    // surfaces as a null at the caller.
                    result = null;
                }
            }
            return result;
        }
    }
}
