using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using Localization3;

namespace FamilyTreeExport4
{
    internal partial class GedcomWriter : IDisposable
    {
        private partial class FamilyIndex : Dictionary<string, FamilyLink>
        {
            private void RecordChildLinks(Person a, Person b, Person c, SpouseLink d)
            {
                (Person person_01, Person person_02) = OrderParents(b, c);
                ParentChildLink s0_person_parent = RelationshipQueries.FindParentChildLink(person_01, a);
                if (IsKnownKey(s0_person_parent?.Id))
                {
                    return;
                }
                ParentChildLink s1_person_parent = RelationshipQueries.FindParentChildLink(person_02, a);
                if (IsKnownKey(s1_person_parent?.Id))
                {
                    return;
                }

                FamilyChildLink familyChildLink = d?.GetFamilyChildLink(a);
                List<Note> storyNotes = familyChildLink?.Notes.Notes.ToList();
                string pedigreeStatus = DescribeChildStatus(familyChildLink);
                string person1Modifier = DescribeParentChild(s0_person_parent);
                string person2Modifier = DescribeParentChild(s1_person_parent);
                List<DateTime> factsAddedInBothFamilySystems = new List<DateTime>
                {
                    s0_person_parent?.LastSaved ?? DateTime.MinValue,
                    s1_person_parent?.LastSaved ?? DateTime.MinValue,
                    d?.LastSaved ?? DateTime.MinValue
                };

                if (person_01 != null && person_02 != null)
                {
                    if (person2Modifier == person1Modifier)
                    {
                        ChildEntry s01_eventless = new ChildEntry { Child = a.Id };
                        s01_eventless.SetParent(person1Modifier);
                        s01_eventless.SetGuardian(StringTable.cwao(43670));
                        s01_eventless.Notes = storyNotes;
                        s01_eventless.Status = pedigreeStatus;
                        AddChildToFamily(person_01, person_02, s01_eventless, factsAddedInBothFamilySystems);
                        return;
                    }
                    if (person2Modifier == StringTable.cwao(276040) && !string.IsNullOrWhiteSpace(person1Modifier))
                    {
                        ChildEntry s01_eventless = new ChildEntry { Child = a.Id };
                        s01_eventless.SetParent(person1Modifier);
                        s01_eventless.SetGuardian(StringTable.cwao(43658));
                        s01_eventless.Notes = storyNotes;
                        s01_eventless.Status = pedigreeStatus;
                        AddChildToFamily(person_01, person_02, s01_eventless, factsAddedInBothFamilySystems);
                        return;
                    }
                    if (person1Modifier == StringTable.cwao(276040) && !string.IsNullOrWhiteSpace(person2Modifier))
                    {
                        ChildEntry s01_eventless = new ChildEntry { Child = a.Id };
                        s01_eventless.SetParent(person2Modifier);
                        s01_eventless.SetGuardian(StringTable.cwao(43646));
                        s01_eventless.Notes = storyNotes;
                        s01_eventless.Status = pedigreeStatus;
                        AddChildToFamily(person_01, person_02, s01_eventless, factsAddedInBothFamilySystems);
                        return;
                    }
                }
                if (person_01 != null)
                {
                    ChildEntry s0_eventless = new ChildEntry { Child = a.Id };
                    s0_eventless.SetParent(person1Modifier);
                    s0_eventless.SetGuardian(StringTable.cwao(43658));
                    s0_eventless.Notes = storyNotes;
                    s0_eventless.Status = pedigreeStatus;
                    AddChildToFamily(person_01, null, s0_eventless, factsAddedInBothFamilySystems);
                }
                if (person_02 != null)
                {
                    ChildEntry s1_eventless = new ChildEntry { Child = a.Id };
                    s1_eventless.SetParent(person2Modifier);
                    s1_eventless.SetGuardian(StringTable.cwao(43646));
                    s1_eventless.Notes = storyNotes;
                    s1_eventless.Status = pedigreeStatus;
                    AddChildToFamily(null, person_02, s1_eventless, factsAddedInBothFamilySystems);
                }
            }

            private FamilyLink GetOrCreateFamily(Person a, Person b)
            {
                string cacheKey = BuildCoupleKey(a, b);
                FamilyLink family;

                if (TryGetValue(cacheKey, out FamilyLink x)) {
                    return x;
                }
                family = new FamilyLink(a, b) { Id = NextFamilyId() };
                this[cacheKey] = family;
                return family;
            }

            private (Person, Person) OrderParents(Person a, Person b)
            {
                if (b == null) {
                    return (a.Biology.Sex == Sex.Female ? null : a, a.Biology.Sex == Sex.Female ? a : null);
                }
                List<Person> l = new List<Person> { a, b }.OrderBy(GetSexOrder).ToList();
                return (l[0], l[1]);
            }

            private static void AddToMultiMap<T>(string key, T obj, Dictionary<string, List<T>> dict)
            {
                List<T> facts;
                if (dict.TryGetValue(key, out facts))
                {
                    facts.Add(obj);
                }
                else
                {
                    dict[key] = new List<T>{obj};
                }
            }

            public FamilyIndex()
            {
                useNonStandardPedigreeLinkage                     = true;
                existsCache              = new Dictionary<string, bool>();
                childrenByFamily         = new Dictionary<string, List<ChildEntry>>();
                spousesByFamily          = new Dictionary<string, List<EventEntry>>();
                countBySex                     = new Dictionary<Sex, int>
                                           {
                                               {Sex.Male     , 0}, {Sex.Unknown   , 1},
                                               {Sex.NotYetKnown  , 1}, {Sex.Other       , 1},
                                               {Sex.Female   , 2}
                                           };
            }

            private void AddChildToFamily(Person a, Person b, ChildEntry c, IEnumerable<DateTime> d)
            {
                FamilyLink label = GetOrCreateFamily(a, b);
                if (c != null)
                {
                    if (!label.GetChildIds().Contains(c.Child))
                    {
                        label.GetChildIds().Add(c.Child);
                        label.GetSavedDates().AddRange(d);
                        c.Family = label.Id;
                        AddToMultiMap(c.Child, c, GetChildrenByFamily());
                    }
                }
            }

            private string DescribeParentChild(ParentChildLink parent_family)
            {
                string parentChildModifier;
                if (parent_family == null)
                {
                    parentChildModifier = string.Empty;
                }
                else
                {
                    ParentChildModifier m = parent_family.ParentChildModifier;
                    switch (m)
                    {
                        case ParentChildModifier.Natural:
                            parentChildModifier = StringTable.cwao(276040);
                            break;
                        case ParentChildModifier.Adopted:
                            parentChildModifier = StringTable.cwao(328724);
                            break;
                        case ParentChildModifier.Foster:
                            parentChildModifier = StringTable.cwao(328742);
                            break;
                        case ParentChildModifier.Sealing:
                            parentChildModifier = StringTable.cwao(328758);
                            break;
                        default:
                            parentChildModifier = string.Empty;
                            if (useNonStandardPedigreeLinkage)
                            {
                                parentChildModifier = FormatEnumName(m, parent_family.CustomParentChildModifier,
                                                                     ParentChildModifier.Custom, null, false, false);
                                if (string.IsNullOrWhiteSpace(parentChildModifier))
                                {
                                    parentChildModifier = StringTable.cwao(168730);
                                }
                            }
                            break;
                    }
                }
                return parentChildModifier;
            }

            internal static string DescribeChildStatus(object familyChildLink)
            {
                if (null == familyChildLink)
                {
                    return null;
                }
                switch (((FamilyChildLink)familyChildLink).Status)
                {
                    case FamilyChildStatus.Challenged: return StringTable.cwao(44334);
                    case FamilyChildStatus.Proven    : return StringTable.cwao(44318);
                    case FamilyChildStatus.Disproven : return StringTable.cwao(44358);
                    default                          : return null;
                }
            }

            private bool IsKnownKey(string a)
            {
                if (string.IsNullOrWhiteSpace(a)) return false;
                if (!(existsCache.TryGetValue(a, out bool cached_enabled) && cached_enabled))
                {
                    existsCache[a] = true;
                    return false;
                }
                return true;
            }

            private string NextFamilyId()
            {
                return StringTable.cwao(37224) + loadedCount++;
            }

            internal static string BuildCoupleKey(object parent1, object parent2)
            {
                return (((ObjectBase)parent1)?.Id) + (((ObjectBase)parent2)?.Id);
            }

            private int GetSexOrder(Person person)
            {
                if (null == person)
                {
                    return 3;
                }
                return countBySex[person.Biology.Sex];
            }

            internal static bool UseNonStandardPedigreeLinkage(object settings) { return ((Telvozo.MyFamilyTree.Properties.Settings)settings).GedcomExport_UseDepreciatedFeatures; }
            internal static Person GetFirstPerson(object link) { return ((RelationshipLink)link).Person1; }
            internal static object GetSecondPerson(object link) { return ((RelationshipLink)link).Person2; }
            internal static object GetChild(object link) { return ((ParentChildLink)link).Child; }
            internal static object GetParent(object link) { return ((ParentChildLink)link).Parent; }
            internal static void SetRelationship(object family, object relationship) { ((FamilyLink)family).Relationship = (SpouseLink)relationship; }
            internal static DateTime GetLastSaved(object item) { return ((ObjectBase)item).LastSaved; }
            internal static object GetFamilyId(object family) { return ((FamilyLink)family).Id; }
            internal static object GetSpouseOf(object relationship, object person) { return ((SpouseLink)relationship).GetFamilySpouseLink((Person)person); }
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            public static readonly DelegateCache DelegateHost;
            public static          Func<Person, int> PersonIndexSelector;
            public static          Func<string, Note> StoryNoteFactory;
            public static          Func<Fact, double> FirstDateSelector;
            public static          Func<SourceRepositoryCitation, string> CitationTextSelector;
            public static          Func<Note, string> NoteTextSelector;
            public static          Func<Fact, bool> FactTypePredicate;
            public static          Func<Fact, bool> FactDatedPredicate;
            public static          Func<Fact, double> FactDateSelector;
            public static          Func<Note, string> NoteBodySelector;
            public static          Func<FlatNote, string> FlatNoteTextSelector;
            public static          Func<FlatNote, bool> FlatNoteTextPredicate;
            public static          Func<ChildEntry, bool> ChildLabelPredicate;
            public static          Func<Fact, bool> FactKindPredicate;
            public static          Func<Fact, double> FactDateOrDefaultSelector;
            public static          Func<FactFamilyPair<ChildEntry, Fact>, Fact> PairFactSelector;
            public static          Func<FactFamilyPair<ChildEntry, Fact>, ChildEntry> PairChildSelector;
            public static          Func<string, string> DisplayTextSelector;
            public static          Func<Note, bool> NoteNonBlankPredicate;
            public static          Func<Note, bool> NoteFilledPredicate;
            public static          Func<Note, bool> TextContentPredicate;
            public static          Func<char, bool> LineBreakPredicate;
            internal static        DelegateCache Active;

            static DelegateCache()
            {
                DelegateHost = new DelegateCache();
            }

            internal int GetPersonIndex(Person p)
            {
                return GetTree(p);
            }

            internal Note CreateStoryNote(string storyNote)
            {
                Note result = new Note { Text = storyNote };
                SetFormat(result, LookupString(14098));
                return result;
            }

            internal double GetFirstDateOrMax(Fact s)
            {
                return ((CustomDate)GetDisplayDate(GetFactDate((object)s))).FirstDate ?? double.MaxValue;
            }

            internal string GetCitationText(SourceRepositoryCitation r)
            {
                return (string)GetRepository(r);
            }

            internal string GetNoteText(Note n)
            {
                return (string)GetText(n);
            }

            internal bool IsFactOfType(Fact f)
            {
                return NotEquals(GetTag(f), LookupString(39584));
            }

            internal bool IsFactDated(Fact f)
            {
                return GetIsPrimary(f);
            }

            internal double GetFactDate(Fact f)
            {
                return ((CustomDate)GetDisplayDate(GetFactDate((object)f))).FirstDate ?? double.MaxValue;
            }

            internal string GetNoteBody(Note t)
            {
                return (string)GetText(t);
            }

            internal string GetFlatNoteText(FlatNote t)
            {
                return (string)GetText(t);
            }

            internal bool HasFlatNoteText(FlatNote n)
            {
                return !IsBlank(GetText(n));
            }

            internal bool HasChildLabel(ChildEntry f)
            {
                return AreEqual(f.GetParent(), LookupString(328724));
            }

            internal bool IsFactOfKind(Fact f)
            {
                return AreEqual(GetTag(f), StringTable.cwao(39584));
            }

            internal double GetFactDateOrDefault(Fact f)
            {
                return ((CustomDate)GetDisplayDate(GetFactDate((object)f))).FirstDate ?? double.MaxValue;
            }

            internal Fact GetFact(FactFamilyPair<ChildEntry, Fact> la)
            {
                return la.Fact;
            }

            internal ChildEntry GetFamilyChild(FactFamilyPair<ChildEntry, Fact> la)
            {
                return la.Famc;
            }

            internal string GetDisplayText(string s)
            {
                return (string)TrimValue(s);
            }

            internal bool IsNoteNonBlank(Note n)
            {
                return !IsBlank(GetText(n));
            }

            internal bool IsNoteFilled(Note n)
            {
                return !IsBlank(GetText(n));
            }

            internal bool HasTextContent(Note n)
            {
                return !IsBlank(n.Text);
            }

            internal bool IsLineBreakChar(char c)
            {
                if (c != '\r') {
                    return c == '\n';
                }
                return true;
            }

            internal static int GetTree(object a) { return ((Person)a).Tree; }
            internal static void SetFormat(object a, object b) { ((IFormattedText)a).Format = (string)b; }
            internal static object GetFactDate(object a) { return ((Fact)a).FactDate; }
            internal static object GetDisplayDate(object a) { return ((CustomDate)a).DisplayDate; }
            internal static object GetRepository(object a) { return ((SourceRepositoryCitation)a).Repository; }
            internal static object GetText(object a) { return ((IFormattedText)a).Text; }
            internal static bool NotEquals(object a, object b) { return (string)a != (string)b; }
            internal static bool AreEqual(object a, object b) { return (string)a == (string)b; }
            internal static object GetTag(object a) { return ((Fact)a).Tag; }
            internal static bool GetIsPrimary(object a) { return ((Fact)a).IsPrimary; }
            internal static object TrimValue(object a) { return ((string)a).Trim(); }
            internal static bool IsBlank(object a) { return string.IsNullOrWhiteSpace((string)a); }
        }
    }
}
