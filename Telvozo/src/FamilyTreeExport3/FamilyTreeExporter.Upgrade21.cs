/*
 * Gives every repository, source, person, relationship, fact, name and task in a DataCollection a
 * new id, for data saved before file version 2.1. All old ids go through ResolveStableId with one
 * RenumberContext, passed by ref, so its IdMap is shared by every call in a run. The map is
 * cleared at the end. For each person, a story file that matches the person's old id is copied to
 * a file named from the person's id, and the story's relative path is updated to point at it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Telvozo.MyFamilyTree;
using Localization3;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// Returns at once for file versions 2.1 or later, so only older data is rewritten; for
        /// example, 2.0 is processed and 2.1 is left unchanged.
        /// </summary>
        private static void RenumberIds(object data, double fileversion, object files)
        {
            if (fileversion >= 2.1)
            {
                return;
            }

            // Throws InvalidCastException if data is not a DataCollection.
            DataCollection collection = (DataCollection)data;
            RenumberContext context = default(RenumberContext);
            context.IdMap = new Dictionary<string, string>();

            string storiesFolder = (string)CombinePaths(files, GetLocalizedText(273250));
            // When the stories folder is missing this stays null, and the story step is then
            // skipped for every person.
            string[] storyFiles = DirectoryExists(storiesFolder) ? Directory.GetFiles(storiesFolder) : null;

            foreach (Repository repository in collection.RepositoryCollection)
            {
                SetObjectBaseId(repository, ResolveStableId(GetObjectId(repository), ref context));
            }

            foreach (Source source in collection.SourceCollection)
            {
                SetObjectBaseId(source, ResolveStableId(GetObjectId(source), ref context));
                // Runs after all repositories have been renumbered, so the source's repository
                // link goes through the same shared map as the repository ids.
                source.ObsoleteRepository = ResolveStableId(GetSourceRepository(source), ref context);
            }

            foreach (Person person in collection.PeopleCollection)
            {
                NameMatcher matcher = new NameMatcher();
                // The matcher takes the id before it is replaced on the next line, so story files
                // named under the old id can still be found.
                matcher.PersonId = (string)GetObjectId(person);
                person.Id = ResolveStableId(GetObjectId(person), ref context);

                foreach (Relationship relationship in person.ObsoleteRelationships)
                {
                    SetRelationshipPersonId(relationship, ResolveStableId(GetRelationshipPersonId(relationship), ref context));
                    // The relationship's own id is set to the person id it has just resolved, so
                    // the two stay equal.
                    SetObjectBaseId(relationship, GetRelationshipPersonId(relationship));
                }

                // LDS facts and ordinary facts each have their own id, citations and address
                // renumbered.
                foreach (Fact fact in (Collection<Fact>)GetPersonLdsFacts(person))
                {
                    SetObjectBaseId(fact, ResolveStableId(fact.Id, ref context));
                    AssignCitationIds(fact.Citations, ref context);
                    AssignObjectId(GetFactAddress(fact), ref context);
                }

                foreach (Fact fact in (Collection<Fact>)GetPersonFacts(person))
                {
                    SetObjectBaseId(fact, ResolveStableId(GetObjectId(fact), ref context));
                    AssignCitationIds(GetFactCitations(fact), ref context);
                    AssignObjectId(fact.Address, ref context);
                }

                // Spouse relationships get the same fact handling, for both their LDS facts and
                // their ordinary facts.
                foreach (SpouseRelationship spouseRelationship in FactSource.GetSpouseRelationships(person))
                {
                    foreach (Fact fact in (Collection<Fact>)GetSpouseRelationshipLdsFacts(spouseRelationship))
                    {
                        fact.Id = ResolveStableId(GetObjectId(fact), ref context);
                        AssignCitationIds(GetFactCitations(fact), ref context);
                        AssignObjectId(fact.Address, ref context);
                    }

                    foreach (Fact fact in spouseRelationship.Facts)
                    {
                        SetObjectBaseId(fact, ResolveStableId(fact.Id, ref context));
                        AssignCitationIds(fact.Citations, ref context);
                        AssignObjectId(fact.Address, ref context);
                    }
                }

                foreach (Name name in ((NameCollection)GetPersonNames(person)).Names)
                {
                    name.Id = ResolveStableId(name.Id, ref context);
                    AssignCitationIds(GetNameCitations(name), ref context);
                }

                object story = GetPersonStory(person);
                string relativePath = story == null ? null : ((Story)story).ObsoleteRelativePath;
                string storyPath = IsBlankString(relativePath)
                    ? null
                    : (string)CombinePaths(GetConfigurationProvider(), ((Story)story).ObsoleteRelativePath);

                // Skips the story step when there is no story folder or the story has no relative
                // path.
                if (storyFiles == null || IsBlankString(storyPath))
                {
                    continue;
                }

                // Uses the first file in the stories folder that the matcher accepts, or null if
                // none is accepted.
                string sourceFile = storyFiles.FirstOrDefault(matcher.Matches);
                if (!FileExists(sourceFile))
                {
                    continue;
                }

                string fileName = (string)ConcatStrings(GetObjectId(person), StringTable.GetString(197866));
                fileName = (string)RunStripUnsafeCharacters(fileName);
                // The story's relative path is changed to the new file name even when no copy
                // follows.
                string targetFile = (string)CombinePaths(storiesFolder, fileName);
                ((Story)story).ObsoleteRelativePath = (string)CombinePaths(GetLocalizedText(273250), fileName);

                // Copies only when the source differs from the target, overwriting any existing
                // target, so a story already at its target name is not copied onto itself.
                if (sourceFile != null && !AreEqualValues(sourceFile, targetFile))
                {
                    CopyFileOverwrite(sourceFile, targetFile, true);
                    ReleaseResource(sourceFile);
                }
            }

            // Tasks are renumbered last, through the same map.
            foreach (Task task in collection.TaskCollection)
            {
                SetObjectBaseId(task, ResolveStableId(task.Id, ref context));
            }

            // Empties the map once every collection has been processed.
            ClearStringDictionary(context.IdMap);
        }
    }
}
