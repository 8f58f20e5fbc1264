namespace FamilyTreeExport3
{
    using Telvozo.MyFamilyTree;

    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// The person whose multimedia list ConvertFactLDSType rebuilds, with the test that a
        /// packaged file was tagged with the person's id.
        /// </summary>
        private sealed class PersonContext
        {
            public Person Person;

            internal bool BelongsToPerson(PackagedFile file)
            {
                return file.Properties != null && file.Properties.ObsoleteTags.Contains(Person.Id);
            }
        }

        /// <summary>
        /// The new packaged file whose old property record is looked up by id.
        /// </summary>
        private sealed class IdPropertiesMatchContext
        {
            public PackagedFile File;

            internal bool HasFileId(IdProperties properties)
            {
                return properties.Id == File.Id;
            }
        }

        /// <summary>
        /// The new id of an old file, matched against the new packaged files.
        /// </summary>
        private sealed class PackagedFileMatchContext
        {
            public string NewId;

            internal bool HasNewId(PackagedFile file)
            {
                return file.Id == NewId;
            }
        }

        /// <summary>
        /// The person whose old story file CopyStoryMedia looks for among the story folder's files.
        /// </summary>
        private sealed class StoryFilter
        {
            public Person Person;

            internal bool IsStoryFile(string file)
            {
                string relativePath = Person.Story?.ObsoleteRelativePath;
                return !string.IsNullOrWhiteSpace(relativePath)
                    && string.Equals(System.IO.Path.GetFileName(file), System.IO.Path.GetFileName(relativePath), System.StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The old id of a person whose story file RenumberIds renames.
        /// </summary>
        private sealed class NameMatcher
        {
            public string PersonId;

            internal bool Matches(string file)
            {
                return string.Equals(System.IO.Path.GetFileNameWithoutExtension(file), PersonId, System.StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The tree ConvertAuthorAndRepositoryAddresses works on, with the test for a source whose old repository
        /// id names no repository of the tree.
        /// </summary>
        private sealed class UpgradeState
        {
            public DataCollection Data;

            internal bool HasMissingRepository(Source source)
            {
                return !string.IsNullOrEmpty(source.ObsoleteRepository)
                    && !System.Linq.Enumerable.Any(Data.RepositoryCollection, repository => repository.Id == source.ObsoleteRepository);
            }
        }

        /// <summary>
        /// A media id of a spouse relationship, matched against the packaged files.
        /// </summary>
        private sealed class PackagedFileMatcher
        {
            public string tag;

            internal bool MatchesTag(PackagedFile file)
            {
                return file.Id == tag;
            }
        }

        /// <summary>
        /// Keeps the relationships of one kind that point at a person.
        /// </summary>
        private sealed class RelationFilter<TRelationship> where TRelationship : Relationship
        {
            internal static readonly RelationFilter<TRelationship> Instance = new RelationFilter<TRelationship>();
            internal static System.Func<TRelationship, bool> RelationPredicate;

            internal bool HasRelationTo(TRelationship relationship)
            {
                return relationship.RelationTo != null;
            }
        }

        /// <summary>
        /// A spouse relationship, matched against the other spouse's relationships back to its owner.
        /// </summary>
        private sealed class SpouseFilter
        {
            public PersonRelationPair<Person, SpouseRelationship> Source;

            internal bool MatchesSpouse(SpouseRelationship relationship)
            {
                return relationship.RelationTo == Source.p;
            }
        }

        /// <summary>
        /// A child relationship, matched against the child's parent relationships back to its owner.
        /// </summary>
        private sealed class ParentFilter
        {
            public PersonRelationPair<Person, ChildRelationship> Source;

            internal bool MatchesParent(ParentRelationship relationship)
            {
                return relationship.RelationTo == Source.p;
            }
        }

        /// <summary>
        /// A parent relationship, matched against the parent's child relationships back to its owner.
        /// </summary>
        private sealed class ChildFilter
        {
            public PersonRelationPair<Person, ParentRelationship> Source;

            internal bool MatchesChild(ChildRelationship relationship)
            {
                return relationship.RelationTo == Source.p;
            }
        }

        /// <summary>
        /// The spouse relationship a SpousePair is built from, with the test for the other side.
        /// </summary>
        private sealed class SpouseLinkBuilder
        {
            public PersonRelationPair<Person, SpouseRelationship> SpouseLinks;

            internal bool MatchesSpouse(SpouseRelationship relationship)
            {
                return relationship.RelationTo == SpouseLinks.p;
            }
        }

        /// <summary>
        /// The child relationship a ChildPair is built from, with the test for the parent side.
        /// </summary>
        private sealed class ChildLinkBuilder
        {
            public PersonRelationPair<Person, ChildRelationship> ChildLinks;

            internal bool MatchesParent(ParentRelationship relationship)
            {
                return relationship.RelationTo == ChildLinks.p;
            }
        }

        /// <summary>
        /// The person RestoreRelationships works on, with the test that keeps the primary name
        /// out of the names it drops.
        /// </summary>
        private sealed class PersonContext2
        {
            public Person person;

            internal bool ciao(Name name)
            {
                return name != person.PrimaryName;
            }
        }
    }
}
