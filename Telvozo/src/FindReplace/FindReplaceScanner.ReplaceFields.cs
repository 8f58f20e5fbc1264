/*
 * Writes one find-and-replace result back into the record it was found in. MapRecordFields unwraps
 * the FindReplaceItem, fetches the original record through GetFindReplaceOriginalItem and builds
 * the new text with ApplyReplaceItem. It then tests the record's runtime type against a fixed list
 * of record classes. Inside the matching branch, the item's field label is compared with catalog
 * or string-table entries, and the first equal label picks the setter or property that receives
 * the text. Story records are handled first and never receive text; at most their cached item is
 * reset.
 */
using Telvozo.MyFamilyTree;

namespace FindReplace
{
    internal abstract partial class FindReplaceScanner
    {
        /// <summary>
        /// Takes object rather than FindReplaceItem, so the cast below throws InvalidCastException
        /// for any other argument. Nothing is returned; callers see the result only as a changed
        /// record. Every branch calls at most one setter or property before returning, so one call
        /// writes at most one field.
        /// </summary>
        private static void MapRecordFields(object item)
        {
            FindReplaceItem replaceItem = (FindReplaceItem) item;
            // The Story test comes before ApplyReplaceItem, so no replacement text is produced for
            // stories. When the label matches the 58856 entry, the cached item is reset instead,
            // and any other label leaves the story alone.
            if (GetFindReplaceOriginalItem(item) is Story)
            {
                if (AreStringsEqual(replaceItem.Type, Localization3.StringTable.cwao(58856)))
                    ResetCachedItem(item);
                return;
            }

            // Computed once, before any type test, so ApplyReplaceItem runs for every non-story
            // item, even when no branch below ends up writing the text.
            string text = ApplyReplaceItem(item);
            // A direct cast: an original item that is neither a Story nor an ObjectBase throws
            // here. A null original gives a null target, so every as-test below fails and the
            // method ends without a write.
            ObjectBase target = (ObjectBase) GetFindReplaceOriginalItem(item);
            // Reused by most branches to hold the label from GetFindReplaceType(item), cast to
            // string; that cast throws when the value is not a string.
            string field;

            // The type tests run in this fixed order and the first hit returns. If one of these
            // classes derives from another, an object of the subclass is caught by whichever test
            // comes first, so a branch for a subclass belongs above its base class.
            ParentChildLink parentChildLink = target as ParentChildLink;
            if (parentChildLink != null)
            {
                // Some branches compare labels with ==, which for strings is ordinal and
                // case-sensitive, while most use AreStringsEqual. Switching a test from one form
                // to the other can change which labels match.
                if (replaceItem.Type == (string) GetCatalogEntry(140536))
                    SetParentChildModifier(parentChildLink, text);
                return;
            }

            FamilyChildLink familyChildLink = target as FamilyChildLink;
            if (familyChildLink != null)
            {
                // Only one label is accepted here; a FamilyChildLink with any other field label
                // returns without a write.
                if (AreStringsEqual(GetFindReplaceType(item), GetCatalogEntry(140590)))
                    familyChildLink.CustomStatus = text;
                return;
            }

            MtDNASNP mtDnaSnp = target as MtDNASNP;
            if (mtDnaSnp != null)
            {
                if (AreStringsEqual(GetFindReplaceType(item), GetCatalogEntry(181100)))
                    SetMtDnaSnpDifference(mtDnaSnp, text);
                return;
            }

            // Ids 180896, 180932 and 180952 are tested in both this branch and the AtDNASNP
            // branch, so the record's type, not the label alone, picks the setter.
            YDNASNP yDnaSnp = target as YDNASNP;
            if (yDnaSnp != null)
            {
                // Example: a YDNASNP item whose label equals the 180932 entry fails the first test
                // and calls SetYDnaSnpPosition. A label equal to none of the three entries falls
                // out of the chain, and nothing is written.
                field = (string) GetFindReplaceType(item);
                if (field == (string) GetCatalogEntry(180896))
                    SetYDnaSnpRsid(yDnaSnp, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180932)))
                    SetYDnaSnpPosition(yDnaSnp, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180952)))
                    yDnaSnp.Genotype = text;
                return;
            }

            AtDNASNP atDnaSnp = target as AtDNASNP;
            if (atDnaSnp != null)
            {
                // AtDNASNP has one label that the Y branch lacks, 180908, which is looked up
                // through Localization3.StringTable.cwao rather than GetCatalogEntry.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(180896)))
                    SetAtDnaSnpRsid(atDnaSnp, text);
                else if (field == Localization3.StringTable.cwao(180908))
                    SetAtDnaSnpChromosome(atDnaSnp, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(180932)))
                    SetAtDnaSnpPosition(atDnaSnp, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180952)))
                    atDnaSnp.Genotype = text;
                return;
            }

            YDNASTR yDnaStr = target as YDNASTR;
            if (yDnaStr != null)
            {
                // Only two labels are recognised. A field matching neither returns without
                // writing, and later type tests such as AtDNASTR are not reached.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(180990)))
                    SetYDnaStrMarker(yDnaStr, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180972)))
                    SetYDnaStrRepeats(yDnaStr, text);
                return;
            }

            AtDNASTR atDnaStr = target as AtDNASTR;
            if (atDnaStr != null)
            {
                field = (string) GetFindReplaceType(item);
                if (field == (string) GetCatalogEntry(180990))
                    SetAtDnaStrMarker(atDnaStr, text);
                else if (field == (string) GetCatalogEntry(180972))
                    SetAtDnaStrRepeats(atDnaStr, text);
                return;
            }

            MtDNA mtDna = target as MtDNA;
            if (mtDna != null)
            {
                // The three DNA test branches share ids 50098 and 49730: MtDNA accepts five
                // labels, YDNA three and AtDNA two. For 49730, this branch assigns Description
                // directly, while YDNA and AtDNA call SetDnaTestDescription.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(50098)))
                    SetDnaTestName(mtDna, text);
                else if (AreStringsEqual(field, GetCatalogEntry(49730)))
                    mtDna.Description = text;
                else if (AreStringsEqual(field, GetCatalogEntry(156430)))
                    SetMtDnaHaplogroup(mtDna, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181034)))
                    mtDna.ReferenceSample = text;
                else if (AreStringsEqual(field, GetCatalogEntry(181006)))
                    SetMtDnaFullSequence(mtDna, text);
                return;
            }

            YDNA yDna = target as YDNA;
            if (yDna != null)
            {
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(50098)))
                    SetDnaTestName(yDna, text);
                else if (field == (string) GetCatalogEntry(49730))
                    SetDnaTestDescription(yDna, text);
                else if (AreStringsEqual(field, GetCatalogEntry(156430)))
                    SetYDnaHaplogroup(yDna, text);
                return;
            }

            AtDNA atDna = target as AtDNA;
            if (atDna != null)
            {
                field = (string) GetFindReplaceType(item);
                // Unlike the MtDNA and YDNA branches, both labels here are looked up through
                // Localization3.StringTable.cwao, and the first is compared with ==.
                if (field == Localization3.StringTable.cwao(50098))
                    SetDnaTestName(atDna, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(49730)))
                    SetDnaTestDescription(atDna, text);
                return;
            }

            Author author = target as Author;
            if (author != null)
            {
                // Author uses replaceItem.Type, not GetFindReplaceType(item), so only the match type decides
                // whether csho is called.
                if (AreStringsEqual(replaceItem.Type, Localization3.StringTable.cwao(50098)))
                    SetAuthorName(author, text);
                return;
            }

            Place place = target as Place;
            if (place != null)
            {
                // Five labels are handled. Id 140422 is shared with FamilyProperties and FlatNote,
                // and 49730 with the DNA, Task and PackagedFile branches; each time it lands on a
                // different setter or property.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(261992)))
                    SetPlaceLatitude(place, text);
                else if (field == (string) GetCatalogEntry(262012))
                    SetPlaceLongitude(place, text);
                else if (field == Localization3.StringTable.cwao(49730))
                    place.Description = text;
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(261976)))
                    SetPlaceFormat(place, text);
                else if (AreStringsEqual(field, GetCatalogEntry(140422)))
                    SetPlaceLanguage(place, text);
                return;
            }

            Association association = target as Association;
            if (association != null)
            {
                // Id 181256 is also tested in the Citation branch, where it goes to
                // SetCitationCustomRole instead.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(181220)))
                    SetAssociationPersonName(association, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181256)))
                    SetAssociationCustomRole(association, text);
                return;
            }

            Address address = target as Address;
            if (address != null)
            {
                // Id 49532 also appears in the Fact branch. Here it reaches SetAddressDetails with
                // no IsObjectValid check, unlike the Fact case.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(49532)))
                    SetAddressDetails(address, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(156384)))
                    SetAddressWebsite(address, text);
                else if (field == (string) GetCatalogEntry(49272))
                    SetAddressPhone(address, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(262066)))
                    address.Fax = text;
                else if (AreStringsEqual(field, GetCatalogEntry(49286)))
                    SetAddressEmail(address, text);
                return;
            }

            FamilyProperties familyProperties = target as FamilyProperties;
            if (familyProperties != null)
            {
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(168640)))
                    familyProperties.Title = text;
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(257126)))
                    familyProperties.Copyright = text;
                else if (field == (string) GetCatalogEntry(140422))
                    SetFamilyLanguage(familyProperties, text);
                else if (AreStringsEqual(field, GetCatalogEntry(274498)))
                    SetFamilyPlaceFormat(familyProperties, text);
                return;
            }

            Name name = target as Name;
            if (name != null)
            {
                // Ten labels are checked in sequence, and the first equal one wins. If two of
                // these entries ever resolved to equal text, only the earlier setter would run. A
                // label matching none ends the method without a write.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(257332)))
                    SetNameSuffix(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257378)))
                    SetNameMatronymic(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257348)))
                    SetNameSurnamePrefix(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257298)))
                    SetNameNames(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257426)))
                    SetNameCallName(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257402)))
                    SetNamePatronymic(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181204)))
                    SetNamePrefix(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257312)))
                    SetNameNickname(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(49412)))
                    SetNameSurname(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257446)))
                    SetNameCustomType(name, text);
                return;
            }

            FlatNote note = target as FlatNote;
            if (note != null)
            {
                // The 49782 label goes through SetFlatNoteText here. The same id assigns Text
                // directly on CustomDate and calls SetAgeAtEventText on AgeAtEvent.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(49782)))
                    SetFlatNoteText(note, text);
                else if (AreStringsEqual(field, GetCatalogEntry(140422)))
                    note.Language = text;
                return;
            }

            Citation citation = target as Citation;
            if (citation != null)
            {
                // CustomEvent is assigned directly; the other three labels go through setters.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(154028)))
                    SetCitationPage(citation, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181256)))
                    SetCitationCustomRole(citation, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(257512)))
                    citation.CustomEvent = text;
                else if (AreStringsEqual(field, GetCatalogEntry(257478)))
                    SetCitationCustomReference(citation, text);
                return;
            }

            SourceRepositoryCitation sourceRepositoryCitation = target as SourceRepositoryCitation;
            if (sourceRepositoryCitation != null)
            {
                // Like the Story, ParentChildLink and Author branches, this one takes the label
                // from replaceItem.Type instead of GetFindReplaceType(item).
                field = replaceItem.Type;
                // The first label is compared with == against the string-table entry, and the
                // second goes through GetCatalogEntry and AreStringsEqual. A label equal to
                // neither leaves the citation untouched.
                if (field == Localization3.StringTable.cwao(154004))
                    SetSourceRepositoryCallNumber(sourceRepositoryCitation, text);
                else if (AreStringsEqual(field, GetCatalogEntry(182740)))
                    SetSourceRepositoryCustomMultimediaType(sourceRepositoryCitation, text);
                return;
            }

            Source source = target as Source;
            if (source != null)
            {
                // Ids 168640 and 213066 are shared with other branches: 168640 with
                // FamilyProperties, Repository, Task and PackagedFile, and 213066 with Fact.
                field = (string) GetFindReplaceType(item);
                if (field == Localization3.StringTable.cwao(257218))
                    SetSourceAbbreviation(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(153448)))
                    SetSourceAuthor(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(153642)))
                    SetSourcePublisher(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(168640)))
                    SetSourceTitle(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(213066)))
                    SetSourceResponsibleAgency(source, text);
                return;
            }

            Fact fact = target as Fact;
            if (fact != null)
            {
                field = (string) GetFindReplaceType(item);
                // The field for id 49532 is written only when IsObjectValid(fact) returns true. Otherwise
                // the match is dropped, and the other Fact labels are not tried because this is an
                // else-if chain.
                if (AreStringsEqual(field, GetCatalogEntry(49532)))
                {
                    if (IsObjectValid(fact))
                        SetFactDetails(fact, text);
                }
                else if (AreStringsEqual(field, GetCatalogEntry(213148)))
                    SetFactCause(fact, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(212772)))
                    SetFactTagType(fact, text);
                else if (AreStringsEqual(field, GetCatalogEntry(213066)))
                    SetFactResponsibleAgency(fact, text);
                else if (AreStringsEqual(field, GetCatalogEntry(213104)))
                    SetFactReligiousAffiliation(fact, text);
                return;
            }

            Repository repository = target as Repository;
            if (repository != null)
            {
                // Only the 168640 label is handled, compared with == against the string-table
                // entry. Any other label returns without a write.
                if ((string) GetFindReplaceType(item) == Localization3.StringTable.cwao(168640))
                    SetRepositoryTitle(repository, text);
                return;
            }

            Task task = target as Task;
            if (task != null)
            {
                // The longest chain, nine labels. Title, Location and Description are assigned
                // directly, and the rest go through setters. Id 140590 is the same label
                // FamilyChildLink accepts, where it sets CustomStatus.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(168640)))
                    task.Title = text;
                else if (AreStringsEqual(field, GetCatalogEntry(257166)))
                    SetTaskComments(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(153664)))
                    task.Location = text;
                else if (field == Localization3.StringTable.cwao(49730))
                    task.Description = text;
                else if (AreStringsEqual(field, GetCatalogEntry(257186)))
                    SetTaskCustomPriority(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257148)))
                    SetTaskResults(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(302792)))
                    SetTaskCategory(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181140)))
                    SetTaskType(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(140590)))
                    SetTaskCustomStatus(task, text);
                return;
            }

            PackagedFile file = target as PackagedFile;
            if (file != null)
            {
                field = (string) GetFindReplaceType(item);
                // The title and description go through GetPackagedFileProperties(file), but the 182740 field is written
                // to file.Properties directly. The description path also casts csfy's result to
                // PackagedFileProperties and throws if it is anything else.
                if (AreStringsEqual(field, GetCatalogEntry(168640)))
                    SetPackagedFileTitle(GetPackagedFileProperties(file), text);
                else if (AreStringsEqual(field, GetCatalogEntry(49730)))
                    ((PackagedFileProperties) GetPackagedFileProperties(file)).Description = text;
                else if (AreStringsEqual(field, GetCatalogEntry(182740)))
                    SetPackagedFileCustomMultimediaType(file.Properties, text);
                return;
            }

            CustomDate customDate = target as CustomDate;
            if (customDate != null)
            {
                // 166492 is tested before 49782; this is the only branch that tests 166492.
                field = (string) GetFindReplaceType(item);
                if (AreStringsEqual(field, GetCatalogEntry(166492)))
                    SetCustomDateInterpretedText(customDate, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(49782)))
                    customDate.Text = text;
                return;
            }

            AgeAtEvent ageAtEvent = target as AgeAtEvent;
            if (ageAtEvent != null)
            {
                // The last test needs no return because the method ends here. An object matching
                // none of the types, or an AgeAtEvent with another label, leaves the record
                // unchanged even though ApplyReplaceItem has already run.
                if (AreStringsEqual(GetFindReplaceType(item), GetCatalogEntry(49782)))
                    SetAgeAtEventText(ageAtEvent, text);
            }
        }
    }
}
