/*
 * Supplies the helper layer for converting and exporting family-tree data. Relationship builders
 * pair two spouses with mirrored spouse links. A person with no parents receives either a
 * sibling's parents or a new married placeholder couple. Id helpers rewrite object and citation
 * ids through a map kept in a RenumberContext, so each old id resolves to one replacement. Other
 * helpers prune citations, reduce undated custom dates to text-only, and strip characters that are
 * not allowed in file names. The remaining members forward to upgrade steps or act as thin typed
 * accessors over object arguments; these throw InvalidCastException when given the wrong type.
 */
using LiteDB;
namespace FamilyTreeExport3
{
    abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// Makes two people spouses of each other with the given status. Each person gets a
        /// SpouseRelationship that points at the other, and both links receive the same list of
        /// facts. The collection argument is not read here.
        /// </summary>
        internal static void AddSpouseRelationship(object collection, object firstSpouse, object secondSpouse,
        global::Telvozo.MyFamilyTree.SpouseRelationshipStatus status,
        global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Fact> sharedFacts)
        {
            // Enumerates sharedFacts once into a list, so a lazy sequence is not evaluated
            // separately for each link.
            global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.Fact>
            facts = global::System.Linq.Enumerable.ToList(sharedFacts);
            foreach (global::Telvozo.MyFamilyTree.Fact fact in facts)
            {
                // For facts whose type matches the string looked up for id 96948, one AgeAtEvent
                // entry is added per spouse. AddFamilyMembers builds its marriage fact with that
                // same id, so its placeholder couple always gets these two entries.
                if (fact.ObsoleteFactType == global::Localization3.StringTable.cwao(96948))
                {
                    fact.Ages.Add(new global::Telvozo.MyFamilyTree.AgeAtEvent() { PersonId =
                    ((global::Telvozo.MyFamilyTree.ObjectBase)firstSpouse).Id });
                    fact.Ages.Add(new global::Telvozo.MyFamilyTree.AgeAtEvent() { PersonId =
                    ((global::Telvozo.MyFamilyTree.ObjectBase)secondSpouse).Id });
                }
            }
            // This link targets the second spouse but is stored on the first spouse's
            // relationships, and linkToFirst mirrors it. Both use SpouseModifier.Current whatever
            // the status is.
            global::Telvozo.MyFamilyTree.SpouseRelationship
            linkToSecond = new global::Telvozo.MyFamilyTree.SpouseRelationship((global::Telvozo.MyFamilyTree.Person)secondSpouse, global::Telvozo.MyFamilyTree.SpouseModifier.Current) { SpouseRelationshipStatus = status };
            global::CollectionUtilities.CollectionExtensions.AddRange(linkToSecond.Facts, facts);
            global::Telvozo.MyFamilyTree.SpouseRelationship linkToFirst =
            new global::Telvozo.MyFamilyTree.SpouseRelationship((global::Telvozo.MyFamilyTree.Person)firstSpouse, global::Telvozo.MyFamilyTree.SpouseModifier.Current) { SpouseRelationshipStatus = status };
            global::CollectionUtilities.CollectionExtensions.AddRange(linkToFirst.Facts, facts);
            ((global::Telvozo.MyFamilyTree.Person)firstSpouse).ObsoleteRelationships.Add(linkToSecond);
            ((global::Telvozo.MyFamilyTree.Person)secondSpouse).ObsoleteRelationships.Add(linkToFirst);
        }
        /// <summary>
        /// Gives a parentless person some parents. It does nothing for null or for someone who
        /// already has parents. Otherwise it borrows the parents of the first sibling accepted by
        /// the HasLinkedPersons filter. When no sibling qualifies, it creates a male and a female
        /// placeholder with empty names, marries them, and links both to the person as natural
        /// parents.
        /// </summary>
        internal static void AddFamilyMembers(object collection, object person)
        {
            if (person == null)
                return;
            // Any existing parent stops the method, so calling it again for the same person adds
            // nothing more.
            if (global::System.Linq.Enumerable.Any(FactSource.GetParents(person)))
                return;
            // The filter delegate is cached in DelegateCache on first use, so later calls reuse
            // the same instance.
            global::Telvozo.MyFamilyTree.Person sibling =
            global::System.Linq.Enumerable.FirstOrDefault(FactSource.GetSiblingsFiltered(person),
            DelegateCache.PersonFilterAlt ?? (DelegateCache.PersonFilterAlt = DelegateCache.Selectors.HasLinkedPersons));
            if (sibling != null)
            {
                // The sibling's parents are copied with ToList first, so the loop runs over a
                // fixed snapshot even if linking changes parent relations. Each parent is linked
                // as Natural.
                foreach (global::Telvozo.MyFamilyTree.Person parent in global::System.Linq.Enumerable.ToList(FactSource.GetParentsFiltered(sibling)))
                {
                    RunLinkParentAndChild(collection, parent, person, global::Telvozo.MyFamilyTree.ParentChildModifier.Natural);
                }
                // Returning here means placeholders are created only when no qualifying sibling
                // exists.
                return;
            }
            // The two placeholders are added to PeopleCollection before any relationship or
            // parent-child link refers to them.
            global::Telvozo.MyFamilyTree.Person father = global::Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
            father.Biology.Sex = global::Telvozo.MyFamilyTree.Sex.Male;
            global::Telvozo.MyFamilyTree.Person mother = (global::Telvozo.MyFamilyTree.Person)CreatePersonWithEmptyName();
            mother.Biology.Sex = global::Telvozo.MyFamilyTree.Sex.Female;
            ((global::Telvozo.MyFamilyTree.DataCollection)collection).PeopleCollection.AddWithoutUpdate(father);
            ((global::Telvozo.MyFamilyTree.DataCollection)collection).PeopleCollection.AddWithoutUpdate(mother);
            // The marriage fact is typed with id 96948 and tagged with id 39118, and it is marked
            // primary.
            global::Telvozo.MyFamilyTree.Fact marriage =
            new global::Telvozo.MyFamilyTree.Fact() { ObsoleteFactType =
            (string)global::Localization3.StringTable.cwao(96948) };
            marriage.Tag = (string)global::Localization3.StringTable.cwao(39118);
            marriage.IsPrimary = true;
            // Passing the marriage in an array makes it the single shared fact on both spouse
            // links.
            AddSpouseRelationship(collection, father, mother, global::Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current, new global::Telvozo.MyFamilyTree.Fact[] {
				marriage
			});
            // Father and mother are linked in turn, each with the Natural modifier.
            RunLinkParentAndChild(collection, father, person,
            global::Telvozo.MyFamilyTree.ParentChildModifier.Natural);
            RunLinkParentAndChild(collection, mother, person,
            global::Telvozo.MyFamilyTree.ParentChildModifier.Natural);
        }
        /// <summary>
        /// Removes every file-name-invalid character and then every occurrence of the string for id
        /// 19700. For example, "a:b?c" becomes "abc" where ':' and '?' are invalid. The invalid set
        /// comes from Path.GetInvalidFileNameChars, so it depends on the platform. Null text throws
        /// when IndexOfAny is called.
        /// </summary>
        internal static string StripInvalidFileNameChars(object text)
        {
            char[] invalidChars = global::System.IO.Path.GetInvalidFileNameChars();
            int index;
            // Each pass removes only the first remaining invalid character and searches again from
            // the start. The loop ends once IndexOfAny returns -1.
            while ((index = ((string)text).IndexOfAny(invalidChars)) != -1)
            {
                text = ((string)text).Remove(index, 1);
            }
            // The id 19700 removal happens after the character pass, using an ordinal comparison.
            text = ReplaceString(text, global::Localization3.StringTable.cwao(19700), string.Empty, global::System.StringComparison.Ordinal);
            return (string)text;
        }
        /// <summary>
        /// Performs the same steps as StripInvalidFileNameChars through the class helpers.
        /// GetLocalizedText(19700) returns the same lookup as StringTable.cwao(19700).
        /// </summary>
        internal static string StripUnsafeCharacters(object text)
        {
            char[] invalidChars = (char[])GetInvalidFileNameChars();
            int index;
            while ((index = IndexOfAnyChar(text, invalidChars)) != -1)
            {
                text = RemoveSubstring(text, index, 1);
            }
            text = ReplaceString(text, GetLocalizedText(19700), string.Empty, global::System.StringComparison.Ordinal);
            return (string)text;
        }
        /// <summary>
        /// Rewrites the Id and the source reference of each citation accepted by the HasCitation
        /// filter. Both values pass through the same context, so a source id that was already
        /// remapped resolves to the same replacement.
        /// </summary>
        private static void AssignCitationIds(object citations, ref RenumberContext context)
        {
            foreach (global::Telvozo.MyFamilyTree.Citation citation in global::System.Linq.Enumerable.Where(((global::Telvozo.MyFamilyTree.CitationCollection)citations).Citations,
            DelegateCache.CitationFilter ?? (DelegateCache.CitationFilter = DelegateCache.Selectors.HasCitation)))
            {
                citation.Id = ResolveStableId(citation.Id, ref context);
                // The source reference is read, resolved and written back. A blank reference stays
                // as it is.
                SetCitationSource(citation, ResolveStableId(GetCitationSource(citation), ref context));
            }
        }
        /// <summary>
        /// Replaces one object's Id with its resolved value, sharing the caller's context so
        /// repeated ids stay consistent.
        /// </summary>
        private static void AssignObjectId(object item, ref RenumberContext context)
        {
            SetObjectBaseId(item, ResolveStableId(((global::Telvozo.MyFamilyTree.ObjectBase)item).Id, ref context));
        }
        /// <summary>
        /// Maps an id to its stable form, decided by length. Null or whitespace ids are returned
        /// unchanged. Ids already in IdMap return their earlier result. Ids of length 22 are kept
        /// as they are. Ids of length 36 are parsed as a GUID and turned into compact form. Any
        /// other length is given a brand-new GUID string. Results for the last two cases are
        /// stored, so a repeated id always yields the same value.
        /// </summary>
        private static string ResolveStableId(object id, ref RenumberContext context)
        {
            if (string.IsNullOrWhiteSpace(((string)id)))
            {
                return (string)id;
            }
            string known;
            // Checking the map first ensures each original id is converted only once per context,
            // even when it occurs in several objects.
            if (context.IdMap.TryGetValue(((string)id), out known))
            {
                return known;
            }
            int length = ((string)id).Length;
            // Length-22 ids are returned without being recorded in IdMap; they come back unchanged
            // on every call anyway.
            if (length == 22)
            {
                return (string)id;
            }
            // For example, a 10-character legacy id receives a fresh generated string, and every
            // later occurrence maps to that same string.
            if (length != 36)
            {
                string fresh = global::AppEnvironment.GuidEncoder.NewGuidString();
                context.IdMap.Add(((string)id), fresh);
                return fresh;
            }
            // A 36-character string that is not a valid GUID makes the Guid constructor throw
            // FormatException.
            string compact = global::AppEnvironment.GuidEncoder.GuidToCompactString(new global::System.Guid(((string)id)));
            context.IdMap.Add(((string)id), compact);
            return compact;
        }
        /// <summary>
        /// Keeps only the citations accepted by HasCitationValue and rebuilds the collection from
        /// them in their original order.
        /// </summary>
        internal static void PruneCitations(object citations)
        {
            // ToList runs the filter completely before the collection is cleared. A lazy Where
            // over Citations would otherwise read a collection that is being emptied.
            global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.Citation> kept =
            global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Where(((global::Telvozo.MyFamilyTree.CitationCollection)citations).Citations,
            DelegateCache.CitationFilterAlt ?? (DelegateCache.CitationFilterAlt = DelegateCache.Selectors.HasCitationValue)));
            ClearCitationCollection(citations);
            // The collection index is reset to 0 before the kept citations are added back.
            SetCitationCollectionIndex(citations, 0);
            foreach (global::Telvozo.MyFamilyTree.Citation citation in kept)
            {
                AddCitationToCollection(citations, citation);
            }
        }
        /// <summary>
        /// Turns a custom date that has text but no actual date into a text-only date. Nothing
        /// changes when a start date is set, or when a double date has an end date, or when the
        /// text is blank. Otherwise the descriptor becomes TextOnly, both times are cleared and
        /// both BC flags are set to false.
        /// </summary>
        internal static void ClearCustomDateValues(object customDate)
        {
            global::System.DateTime? date;
            date = ((global::Telvozo.MyFamilyTree.CustomDate)customDate).ObsoleteStartDate;
            if (date.HasValue)
            {
                return;
            }
            // The end date is checked only for double dates. A single date with only an end value
            // still becomes text-only.
            if (IsDoubleDate(customDate))
            {
                date = ((global::Telvozo.MyFamilyTree.CustomDate)customDate).ObsoleteEndDate;
                if (date.HasValue)
                {
                    return;
                }
            }
            // A blank text with no dates is left untouched, so empty dates keep their current
            // descriptor.
            if (IsBlankString(GetText(customDate)))
            {
                return;
            }
            SetCustomDateDescriptor(customDate, global::Telvozo.MyFamilyTree.DateDescriptor.TextOnly);
            ((global::Telvozo.MyFamilyTree.CustomDate)customDate).StartTime = null;
            ((global::Telvozo.MyFamilyTree.CustomDate)customDate).EndTime = null;
            SetObsoleteIsStartBC(customDate, false);
            SetObsoleteIsEndBC(customDate, false);
        }
        /// <summary>
        /// Each Run method passes its arguments unchanged to the upgrade step of the same name. The
        /// parameter order follows the callee's signature, which differs from step to step.
        /// </summary>
        internal static void RunConvertAuthorAndRepositoryAddresses(object source, object target, double value)
        {
            ConvertAuthorAndRepositoryAddresses(source, target, value);
        }
        internal static void RunMigrateObsoleteNames(object source, object target, double value)
        {
            MigrateObsoleteNames(source, target, value);
        }
        internal static void RunRestoreRelationships(object source, double value)
        {
            RestoreRelationships(source, value);
        }
        internal static void RunRenumberIds(object source, double value, object target)
        {
            RenumberIds(source, value, target);
        }
        internal static void RunAssignAuthorAddresses(object source, object target, double value)
        {
            AssignAuthorAddresses(source, target, value);
        }
        internal static void RunCopyStoryMedia(object source, double value, object target)
        {
            CopyStoryMedia(source, value, target);
        }
        /// <summary>
        /// This wrapper and the ones for UpgradeToVersion108 and ReuploadFileStorage also forward a
        /// fourth argument.
        /// </summary>
        internal static void RunClearObsoleteSiblings(object source, object target, double value, object extra)
        {
            ClearObsoleteSiblings(source, target, value, extra);
        }
        internal static void RunConvertLegacyPackagedFiles(object source, double value, object target)
        {
            ConvertLegacyPackagedFiles(source, value, target);
        }
        internal static void RunChangeFrom5_1To6(object source, object target, double value)
        {
            ChangeFrom5_1To6(source, target, value);
        }
        internal static void RunConvertDateAccuracy(object source, object target, double value)
        {
            ConvertDateAccuracy(source, target, value);
        }
        internal static void RunConvertUncertainDate(object source, object target, double value)
        {
            ConvertUncertainDate(source, target, value);
        }
        internal static void RunConvertPhotoPaths(object source, double value)
        {
            ConvertPhotoPaths(source, value);
        }
        internal static void RunConvertFactLDSType(object source, double value)
        {
            ConvertFactLDSType(source, value);
        }
        internal static void RunConvertDnaFormat(object source, double value)
        {
            ConvertDnaFormat(source, value);
        }
        internal static void RunLoadStories(object source, double value, object target)
        {
            LoadStories(source, value, target);
        }
        internal static void RunUpConvertAddFactsAndCitationsToSmartDates(object source, object target, double value)
        {
            UpConvertAddFactsAndCitationsToSmartDates(source, target, value);
        }
        internal static void RunUpgradeToVersion89(object source, object target, double value)
        {
            UpgradeToVersion89(source, target, value);
        }
        internal static void RunUpgradeToVersion91(object source, double value)
        {
            UpgradeToVersion91(source, value);
        }
        internal static void RunPruneAssociations(object source, double value)
        {
            PruneAssociations(source, value);
        }
        internal static void RunNormalizeFamilyData(object source, object target, double value)
        {
            NormalizeFamilyData(source, target, value);
        }
        internal static void RunCollectSpouseFacts(object source, object target, double value)
        {
            CollectSpouseFacts(source, target, value);
        }
        internal static void RunMergeSpouseFacts(object source, object target, double value)
        {
            MergeSpouseFacts(source, target, value);
        }
        internal static void RunUpgradeToVersion108(object source, object target, double value, object extra)
        {
            UpgradeToVersion108(source, target, value, extra);
        }
        internal static void RunUpgradeToVersion111(object source, object target, double value)
        {
            UpgradeToVersion111(source, target, value);
        }
        internal static void RunUpgradeToVersion113(object source, object target, double value)
        {
            UpgradeToVersion113(source, target, value);
        }
        internal static void RunUpgradeToVersion115(object source, object target, double value)
        {
            UpgradeToVersion115(source, target, value);
        }
        internal static void RunReuploadFileStorage(object source, object target, double value, object extra)
        {
            ReuploadFileStorage(source, target, value, extra);
        }
        internal static void RunUpgradeToVersion120(object source, object target, double value)
        {
            UpgradeToVersion120(source, target, value);
        }
        internal static void RunUpgradeToVersion121(object source, object target, double value)
        {
            UpgradeToVersion121(source, target, value);
        }
        internal static void RunUpgradeToVersion124(object source, object target, double value)
        {
            UpgradeToVersion124(source, target, value);
        }
        internal static void RunUpgradeToVersion126(object source, object target, double value)
        {
            UpgradeToVersion126(source, target, value);
        }
        internal static void RunUpgradeToVersion140(object source, object target, double value)
        {
            UpgradeToVersion140(source, target, value);
        }
        /// <summary>
        /// The accessors from here on cast their object argument to the concrete model, LiteDB or
        /// interface type. Each one reads or writes a single member.
        /// </summary>
        internal static object GetFileProperties(object collection)
        {
            return ((global::Telvozo.MyFamilyTree.DataCollection)collection).FileProperties;
        }
        internal static object GetLocalizedText(int id)
        {
            return global::Localization3.StringTable.cwao(id);
        }
        internal static void SetVersion(object properties, object version)
        {
            ((global::Telvozo.MyFamilyTree.FileProperties)properties).Version = (string)version;
        }
        /// <summary>
        /// Reports whether ActiveState is currently null.
        /// </summary>
        internal static bool IsActiveStateNull()
        {
            return ActiveState == null;
        }
        /// <summary>
        /// Returns null when ActiveState is null, because a cast of null succeeds.
        /// </summary>
        internal static FamilyTreeExporter GetActiveState()
        {
            return (FamilyTreeExporter)ActiveState;
        }
        internal static object GetFactTag(object fact)
        {
            return ((global::Telvozo.MyFamilyTree.Fact)fact).Tag;
        }
        internal static void SetFactTag(object fact, object tag)
        {
            ((global::Telvozo.MyFamilyTree.Fact)fact).Tag = (string)tag;
        }
        /// <summary>
        /// A null item throws NullReferenceException when Dispose is called.
        /// </summary>
        internal static void DisposeObject(object item)
        {
            ((global::System.IDisposable)item).Dispose();
        }
        internal static object GetNoteText(object note)
        {
            return ((global::Telvozo.MyFamilyTree.FlatNote)note).Text;
        }
        internal static object GetNoteFormat(object note)
        {
            return ((global::Telvozo.MyFamilyTree.FlatNote)note).Format;
        }
        /// <summary>
        /// The setters cast to IFormattedText, while the getters above require FlatNote, so the
        /// setters accept any object implementing that interface.
        /// </summary>
        internal static void SetNoteFormat(object note, object format)
        {
            ((global::Telvozo.MyFamilyTree.IFormattedText)note).Format = (string)format;
        }
        internal static void AddNote(object notes, object note)
        {
            ((global::Telvozo.MyFamilyTree.NoteCollection)notes).Add((global::Telvozo.MyFamilyTree.Note)note);
        }
        /// <summary>
        /// Works on the non-generic IEnumerator, so any enumerator can be advanced here.
        /// </summary>
        internal static bool MoveNextEnumerator(object enumerator)
        {
            return ((global::System.Collections.IEnumerator)enumerator).MoveNext();
        }
        internal static object GetLastSavedNotes(object item)
        {
            return ((global::Telvozo.MyFamilyTree.ILastSaved)item).LastSavedNotes;
        }
        internal static void SetNoteText(object note, object text)
        {
            ((global::Telvozo.MyFamilyTree.IFormattedText)note).Text = (string)text;
        }
        internal static object GetFamilyProperties(object collection)
        {
            return ((global::Telvozo.MyFamilyTree.DataCollection)collection).FamilyProperties;
        }
        internal static object GetFamilyComment(object properties)
        {
            return ((global::Telvozo.MyFamilyTree.FamilyProperties)properties).Comment;
        }
        internal static object GetFamilyDescription(object properties)
        {
            return ((global::Telvozo.MyFamilyTree.FamilyProperties)properties).ObsoleteDescription;
        }
        internal static object GetCustomTagValue(object customTag)
        {
            return ((global::Telvozo.MyFamilyTree.CustomTag)customTag).Tag;
        }
        /// <summary>
        /// Both arguments are cast to string and compared by value with ordinal rules. Two nulls
        /// count as equal.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }
        internal static object GetCustomTagData(object customTag)
        {
            return ((global::Telvozo.MyFamilyTree.CustomTag)customTag).Data;
        }
        internal static object GetSpouseLinkFacts(object link)
        {
            return ((global::Telvozo.MyFamilyTree.SpouseLink)link).Facts;
        }
        internal static void SetFactFamily(object fact, bool value)
        {
            ((global::Telvozo.MyFamilyTree.Fact)fact).IsFamily = value;
        }
        internal static object GetWitnessPersonId(object witness)
        {
            return ((global::Telvozo.MyFamilyTree.FactWitness)witness).PersonId;
        }
        internal static object GetWitnessPersonName(object witness)
        {
            return ((global::Telvozo.MyFamilyTree.FactWitness)witness).PersonName;
        }
        internal static void SetAssociationPersonName(object association, object name)
        {
            ((global::Telvozo.MyFamilyTree.Association)association).PersonName = (string)name;
        }
        internal static global::Telvozo.MyFamilyTree.Role GetWitnessRole(object witness)
        {
            return ((global::Telvozo.MyFamilyTree.FactWitness)witness).Role;
        }
        internal static object GetWitnessCustomRole(object witness)
        {
            return ((global::Telvozo.MyFamilyTree.FactWitness)witness).CustomRole;
        }
        internal static void SetAssociationCustomRole(object association, object role)
        {
            ((global::Telvozo.MyFamilyTree.Association)association).CustomRole = (string)role;
        }
        internal static object GetAssociationCitations(object association)
        {
            return ((global::Telvozo.MyFamilyTree.Association)association).Citations;
        }
        internal static void MergeCitations(object target, object source)
        {
            ((global::Telvozo.MyFamilyTree.CitationCollection)target).AddRange((global::Telvozo.MyFamilyTree.CitationCollection)source);
        }
        internal static object GetAssociationNotes(object association)
        {
            return ((global::Telvozo.MyFamilyTree.Association)association).Notes;
        }
        internal static void ClearWitnesses(object witnesses)
        {
            ((global::System.Collections.ObjectModel.Collection<global::Telvozo.MyFamilyTree.FactWitness>)witnesses).Clear();
        }
        internal static object GetCitationText(object citation)
        {
            return ((global::Telvozo.MyFamilyTree.Citation)citation).ObsoleteText;
        }
        internal static object GetCitationTexts(object citation)
        {
            return ((global::Telvozo.MyFamilyTree.Citation)citation).ActualTexts;
        }
        internal static object GetSourceText(object source)
        {
            return ((global::Telvozo.MyFamilyTree.Source)source).ActualText;
        }
        internal static object GetSourceLegacyText(object source)
        {
            return ((global::Telvozo.MyFamilyTree.Source)source).ObsoleteText;
        }
        internal static object GetFamilyCrest(object properties)
        {
            return ((global::Telvozo.MyFamilyTree.FamilyProperties)properties).ObsoleteFamilyCrest;
        }
        internal static object GetPackagedFileName(object file)
        {
            return ((global::Telvozo.MyFamilyTree.PackagedFile)file).FileName;
        }
        internal static void SetPackagedFileName(object file, object fileName)
        {
            ((global::Telvozo.MyFamilyTree.PackagedFile)file).FileName = (string)fileName;
        }
        internal static object GetObjectId(object item)
        {
            return ((global::Telvozo.MyFamilyTree.ObjectBase)item).Id;
        }
        internal static void SetPersonCrestId(object person, object crestId)
        {
            ((global::Telvozo.MyFamilyTree.Person)person).FamilyCrestId = (string)crestId;
        }
        internal static object GetEventPlaceDetails(object sourceEvent)
        {
            return ((global::Telvozo.MyFamilyTree.SourceDataEvent)sourceEvent).PlaceDetails;
        }
        internal static object GetEventLegacyPlace(object sourceEvent)
        {
            return ((global::Telvozo.MyFamilyTree.SourceDataEvent)sourceEvent).ObsoletePlace;
        }
        internal static void SetPlaceDescription(object place, object description)
        {
            ((global::Telvozo.MyFamilyTree.Place)place).Description = (string)description;
        }
        internal static object GetPropertiesPlaceDetails(object properties)
        {
            return ((global::Telvozo.MyFamilyTree.PackagedFileProperties)properties).PlaceDetails;
        }
        internal static object GetPropertiesLegacyPlace(object properties)
        {
            return ((global::Telvozo.MyFamilyTree.PackagedFileProperties)properties).ObsoletePlace;
        }
        internal static object GetAuthorCollection(object collection)
        {
            return ((global::Telvozo.MyFamilyTree.DataCollection)collection).AuthorCollection;
        }
        internal static object GetPackagedProperties(object file)
        {
            return ((global::Telvozo.MyFamilyTree.PackagedFile)file).Properties;
        }
        internal static object GetLegacyMediaType(object properties)
        {
            return ((global::Telvozo.MyFamilyTree.PackagedFileProperties)properties).ObsoleteMediaType;
        }
        internal static global::Telvozo.MyFamilyTree.MultimediaType GetMultimediaType(object mediaType)
        {
            return ParseMultimediaType(mediaType);
        }
        internal static void SetMultimediaType(object properties, global::Telvozo.MyFamilyTree.MultimediaType value)
        {
            ((global::Telvozo.MyFamilyTree.PackagedFileProperties)properties).MultimediaType = value;
        }
        internal static object GetCitationLegacyMediaType(object citation)
        {
            return ((global::Telvozo.MyFamilyTree.SourceRepositoryCitation)citation).ObsoleteMediaType;
        }
        internal static void SetCitationMultimediaType(object citation, global::Telvozo.MyFamilyTree.MultimediaType value)
        {
            ((global::Telvozo.MyFamilyTree.SourceRepositoryCitation)citation).MultimediaType = value;
        }
        internal static object GetFactType(object fact)
        {
            return ((global::Telvozo.MyFamilyTree.Fact)fact).ObsoleteFactType;
        }
        internal static object GetCitationLegacyRole(object citation)
        {
            return ((global::Telvozo.MyFamilyTree.Citation)citation).ObsoleteRoleInEvent;
        }
        /// <summary>
        /// Returns the result of StringHasher.ComputeStringHash for the text.
        /// </summary>
        internal static uint ComputeStringHash(object text)
        {
            return global::StringHasher.ComputeStringHash((string)text);
        }
        internal static void SetCitationRole(object citation, global::Telvozo.MyFamilyTree.Role value)
        {
            ((global::Telvozo.MyFamilyTree.Citation)citation).Role = value;
        }
        internal static void SetWitnessRole(object witness, global::Telvozo.MyFamilyTree.Role value)
        {
            ((global::Telvozo.MyFamilyTree.FactWitness)witness).Role = value;
        }
        internal static object GetWitnessLegacyType(object witness)
        {
            return ((global::Telvozo.MyFamilyTree.FactWitness)witness).ObsoleteCustomType;
        }
        internal static void SetWitnessCustomRole(object witness, object role)
        {
            ((global::Telvozo.MyFamilyTree.FactWitness)witness).CustomRole = (string)role;
        }
        internal static object GetPersonFacts(object person)
        {
            return ((global::Telvozo.MyFamilyTree.Person)person).Facts;
        }
        internal static object GetFamilyId(object collection)
        {
            return ((global::Telvozo.MyFamilyTree.DataCollection)collection).FamilyId;
        }
        internal static object CreateDefaultInstance()
        {
            return global::FamilyIds.FamilyIdHelper.Default();
        }
        internal static object LoadFileContent(object loader)
        {
            return ((global::Telvozo.MyFamilyTree.FileLoader)loader).bsdo();
        }
        /// <summary>
        /// string.Concat treats a null argument as an empty string.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }
        internal static void SetRepairMode(object storage, bool value)
        {
            ((global::LiteDB.ILiteStorage<string>)storage).UseRepairMode = value;
        }
        /// <summary>
        /// Returns the LiteDatabase's string-keyed file storage, which the upload, repair-mode and
        /// bulk-upload helpers below operate on.
        /// </summary>
        internal static object GetFileStorage(object database)
        {
            return ((global::LiteDB.LiteDatabase)database).FileStorage;
        }
        /// <summary>
        /// The ordinal comparer is case-sensitive and culture-independent.
        /// </summary>
        internal static object GetOrdinalComparer()
        {
            return global::System.StringComparer.Ordinal;
        }
        internal static object GetFileId(object fileInfo)
        {
            return ((global::LiteDB.LiteFileInfo<string>)fileInfo).Id;
        }
        /// <summary>
        /// Opens a read stream on the stored LiteDB file. The caller owns that stream and should
        /// dispose it.
        /// </summary>
        internal static object OpenFileForRead(object fileInfo)
        {
            return ((global::LiteDB.LiteFileInfo<string>)fileInfo).OpenRead();
        }
        /// <summary>
        /// Uploads the stream under the given id and file name and returns what the storage's
        /// Upload call returns.
        /// </summary>
        internal static object UploadFile(object storage, object id, object fileName, object stream)
        {
            return ((global::LiteDB.ILiteStorage<string>)storage).Upload((string)id, (string)fileName, (global::System.IO.Stream)stream);
        }
        internal static void EndBulkUpload3(object storage)
        {
            ((global::LiteDB.ILiteStorage<string>)storage).EndBulkUpload();
        }
        /// <summary>
        /// Passes the path to FileHelpers.DeleteFileIfNotBlank.
        /// </summary>
        internal static void ReleaseResource(object path)
        {
            global::FileIo.FileHelpers.DeleteFileIfNotBlank(path);
        }
        /// <summary>
        /// Returns the result of FileHelpers.TryMoveFile from source to destination.
        /// </summary>
        internal static bool CompareItems(object source, object destination)
        {
            return global::FileIo.FileHelpers.TryMoveFile(source, destination);
        }
        internal static void SetFactLegacyType(object fact, object factType)
        {
            ((global::Telvozo.MyFamilyTree.Fact)fact).ObsoleteFactType = (string)factType;
        }
        internal static void SetFactPrimary(object fact, bool value)
        {
            ((global::Telvozo.MyFamilyTree.Fact)fact).IsPrimary = value;
        }
        internal static object GetLinkPerson1Id(object link)
        {
            return ((global::Telvozo.MyFamilyTree.RelationshipLink)link).Person1Id;
        }
        internal static void SetAgePersonId(object age, object personId)
        {
            ((global::Telvozo.MyFamilyTree.AgeAtEvent)age).PersonId = (string)personId;
        }
        internal static object GetContactAddress(object person)
        {
            return ((global::Telvozo.MyFamilyTree.Person)person).ObsoleteContactAddress;
        }
    }
}
