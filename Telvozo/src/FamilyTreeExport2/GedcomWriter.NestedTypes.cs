/*
 * Holds the small record types the GEDCOM writer fills while indexing a family tree, and builds
 * the family index from the tree's relationships. ExportSettings maps string keys to FamilyLink
 * objects. BuildIndex makes two passes over the relationship collection. The first pass takes
 * spouse links: each one is indexed into a FamilyLink, gets an AttributeRecord per parent, and has
 * its shared children attached. The second pass takes parent-child links and attaches each child
 * with a single parent. The record classes are mostly plain field holders with no validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport2
{
    internal partial class GedcomWriter : IDisposable
    {
        private partial class MediaRecord
        {
            /// <summary>
            /// The given value is stored in the caption field.
            /// </summary>
            internal void SetFilePath(string value)
            {
                this.caption = value;
            }
            /// <summary>
            /// Backed by the detail field. The setter is internal, so only code in this assembly
            /// can change it.
            /// </summary>
            public string MultimediaType
            {
                get
                {
                    return this.detail;
                }
                internal set
                {
                    this.detail = value;
                }
            }
            public string GetDescription()
            {
                return this.description;
            }
            internal void SetDescription(string value)
            {
                this.description = value;
            }
        }
        /// <summary>
        /// Plain holder for one child's link data, keyed by the Family and Child strings. Notes has
        /// no default and stays null until assigned.
        /// </summary>
        private class ChildRecord
        {
            private string familyName;
            private string childName;
            private string role;
            private string summary;
            private string origin;
            private string status;
            private string customStatus;
            private List<Note> notes;
            public string Family
            {
                get
                {
                    return this.familyName;
                }
                set
                {
                    this.familyName = value;
                }
            }
            public string Child
            {
                get
                {
                    return this.childName;
                }
                set
                {
                    this.childName = value;
                }
            }
            public string GetRole()
            {
                return this.role;
            }
            public void SetRole(string value)
            {
                this.role = value;
            }
            public string GetSummary()
            {
                return this.summary;
            }
            public void SetSummary(string value)
            {
                this.summary = value;
            }
            public string GetOrigin()
            {
                return this.origin;
            }
            public void SetOrigin(string value)
            {
                this.origin = value;
            }
            public string Status
            {
                get
                {
                    return this.status;
                }
                set
                {
                    this.status = value;
                }
            }
            public string CustomStatus
            {
                get
                {
                    return this.customStatus;
                }
                set
                {
                    this.customStatus = value;
                }
            }
            public List<Note> Notes
            {
                get
                {
                    return this.notes;
                }
                set
                {
                    this.notes = value;
                }
            }
        }
        /// <summary>
        /// One per parent per spouse link, pointing at a family id. IndexSpouseLink sets Notes to
        /// null when no spouse link resolves for that parent.
        /// </summary>
        private class AttributeRecord
        {
            private string familyName;
            private List<Note> notes;
            public string Family
            {
                get
                {
                    return this.familyName;
                }
                set
                {
                    this.familyName = value;
                }
            }
            public List<Note> Notes
            {
                get
                {
                    return this.notes;
                }
                set
                {
                    this.notes = value;
                }
            }
        }
        /// <summary>
        /// Husband and wife are fixed at construction, while Id and Relationship are assigned
        /// afterwards. The constructor creates the child-id set and both date lists, so their
        /// getters never return null.
        /// </summary>
        private class FamilyLink
        {
            private string recordId;
            private readonly Person husband;
            private readonly Person wife;
            private SpouseLink relationship;
            private readonly HashSet<string> childIds;
            private readonly List<DateTime> savedDates;
            private readonly List<DateTime> createdDates;
            public string Id
            {
                get
                {
                    return this.recordId;
                }
                set
                {
                    this.recordId = value;
                }
            }
            public Person Husband
            {
                get
                {
                    return this.husband;
                }
            }
            public Person Wife
            {
                get
                {
                    return this.wife;
                }
            }
            public SpouseLink Relationship
            {
                get
                {
                    return this.relationship;
                }
                set
                {
                    this.relationship = value;
                }
            }
            /// <summary>
            /// Returns the live set, so ids added by callers land directly in this link, and a
            /// repeated id is kept only once.
            /// </summary>
            public HashSet<string> GetChildIds()
            {
                return this.childIds;
            }
            /// <summary>
            /// Sorts the saved dates ascending and takes the last one, which is the latest. For
            /// example, entries t2 and t1 with t1 &lt; t2 give t2. An empty list gives
            /// default(DateTime), which is DateTime.MinValue.
            /// </summary>
            public DateTime LastSaved
            {
                get
                {
                    return Enumerable.LastOrDefault(Enumerable.OrderBy(this.GetSavedDates(), d => d));
                }
            }
            public List<DateTime> GetSavedDates()
            {
                return this.savedDates;
            }
            /// <summary>
            /// Uses the same ascending sort and last-element rule, so it also returns the latest
            /// created date, or DateTime.MinValue when the list is empty.
            /// </summary>
            public DateTime CreatedDate
            {
                get
                {
                    return Enumerable.LastOrDefault(Enumerable.OrderBy(this.GetCreatedDates(), d => d));
                }
            }
            public List<DateTime> GetCreatedDates()
            {
                return this.createdDates;
            }
            /// <summary>
            /// Neither spouse is checked, so either one may be null.
            /// </summary>
            public FamilyLink(Person husband, Person wife)
            {
                this.childIds = new HashSet<string>();
                this.savedDates = new List<DateTime>();
                this.createdDates = new List<DateTime>();
                this.husband = husband;
                this.wife = wife;
            }
        }
        private partial class ExportSettings : Dictionary<string, FamilyLink>
        {
            private int idCounter;
            private readonly Dictionary<string, bool> childFlags;
            /// <summary>
            /// Maps a key to every ChildRecord under it. A list grows with each addition rather
            /// than replacing earlier records.
            /// </summary>
            private readonly Dictionary<string, List<ChildRecord>> childLinksByFamily;
            /// <summary>
            /// Keyed by a person's Id. IndexSpouseLink appends one AttributeRecord for each spouse
            /// link the person belongs to, so someone with two partners gets two records.
            /// </summary>
            private readonly Dictionary<string, List<AttributeRecord>> familyLinksByParent;
            private readonly Dictionary<Sex, int> sexCounts;
            /// <summary>
            /// Returns the live dictionary, so callers' changes are visible to this index.
            /// </summary>
            internal Dictionary<string, List<ChildRecord>> GetChildLinks()
            {
                return this.childLinksByFamily;
            }
            internal Dictionary<string, List<AttributeRecord>> GetSpouseFamilyLinks()
            {
                return this.familyLinksByParent;
            }
            /// <summary>
            /// The order of the two passes is fixed. Every spouse link is indexed before any
            /// parent-child link is attached.
            /// </summary>
            public void BuildIndex(DataCollection data)
            {
                foreach (SpouseLink spouseLink in Enumerable.OfType<SpouseLink>(data.RelationshipCollection))
                {
                    this.IndexSpouseLink(spouseLink);
                    // For each spouse link, children shared with the other parent are attached
                    // along with both parents and the link itself.
                    foreach (Person child in RelationshipQueries.GetChildrenOfOtherParent(GetPerson1(spouseLink), spouseLink.Person2, true))
                    {
                        this.AddFamilyLinks(child, spouseLink.Person1, (Person)GetPerson2(spouseLink), spouseLink);
                    }
                }
                foreach (ParentChildLink parentChildLink in Enumerable.OfType<ParentChildLink>(data.RelationshipCollection))
                {
                    // A parent-child link carries only one parent, so the second parent and the
                    // relationship are passed as null.
                    this.AddFamilyLinks(parentChildLink.Child, (Person)GetParent(parentChildLink), null, null);
                }
            }
            /// <summary>
            /// Orders the two persons, then finds or creates their FamilyLink and stores this
            /// relationship on it. After that it appends one AttributeRecord for each parent. If
            /// the same pair appears in several spouse links, each link adds another saved date and
            /// another pair of records.
            /// </summary>
            private void IndexSpouseLink(SpouseLink relationship)
            {
                System.ValueTuple<Person, Person> parents = this.OrderParents(relationship.Person1, (Person)GetPerson2(relationship));
                Person firstParent = parents.Item1;
                Person secondParent = parents.Item2;
                FamilyLink family = this.GetOrCreateFamily(firstParent, secondParent);
                SetFamilyRelationship(family, relationship);
                // Every spouse link for a pair adds its own saved date, which lets LastSaved
                // report the newest one among them.
                family.GetSavedDates().Add(GetLastSaved(relationship));

                AttributeRecord firstRecord = new AttributeRecord();
                SetFamilyId(firstRecord, family.Id);
                object firstSpouseLink = ResolveSpouse(relationship, firstParent);
                // If no spouse link resolves for this parent, Notes stays null. Otherwise ToList
                // copies the notes into a new list, so later changes to the source collection do
                // not show up here.
                firstRecord.Notes = (firstSpouseLink == null) ? null : Enumerable.ToList<Note>(((FamilySpouseLink)firstSpouseLink).Notes.Notes);
                AddToListMap<AttributeRecord>(firstParent.Id, firstRecord, this.GetSpouseFamilyLinks());

                AttributeRecord secondRecord = new AttributeRecord();
                SetFamilyId(secondRecord, GetFamilyId(family));
                object secondSpouseLink = ResolveSpouse(relationship, secondParent);
                // Applies the same null-or-copied-list rule to the second parent.
                secondRecord.Notes = (secondSpouseLink == null) ? null : Enumerable.ToList<Note>(((FamilySpouseLink)secondSpouseLink).Notes.Notes);
                AddToListMap<AttributeRecord>(secondParent.Id, secondRecord, this.GetSpouseFamilyLinks());
            }
        }
    }
}
