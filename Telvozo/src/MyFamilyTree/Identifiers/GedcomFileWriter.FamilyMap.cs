/*
 * Groups each person's parents into family units, so that each couple or lone parent becomes one
 * dictionary entry with an "@"-prefixed id and a set of child links. ProcessParents ranks the
 * parents by gender with the table built in the constructor. It turns each parent relationship
 * into a one-letter modifier and a status text, then hands one or two child links to
 * ProcessCouple. ProcessCouple creates the unit the first time its key is seen and adds each child
 * once. The map keeps one id counter across calls, so unit ids follow the order in which persons
 * are processed. The file also holds a note filter that compares text against one string, and a
 * class of static delegate fields with one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteDB;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telvozo.MyFamilyTree;
using Telvozo.Maps;
using Telvozo.Mocks;
using Telvozo.Stubs;

namespace MyFamilyTree.Identifiers
{
    internal partial class GedcomFileWriter : IDisposable
    {
        private partial class FamilyUnitMap : Dictionary<string, FamilyUnit> {

            /// <summary>
            /// This function returns 0 for male, and 2 for female. It's so we can order the parents by gender.
            /// </summary>
            /// <param name="person"></param>
            /// <returns></returns>
            int CheckConsumer(Person person) {
                // Reads the rank from the table set in the constructor, where Unknown, NotYetKnown
                // and Other all rank 1, between male and female. A gender absent from that table
                // makes the dictionary indexer throw.
                return _SingletonPolicy[person.Biology.Gender];
            }

            /// <summary>
            /// This function returns 0 for male, and 2 for female. It's so we can order the parents by gender.
            /// </summary>
            /// <param name="person"></param>
            /// <returns></returns>
            int IncludeConsumer(Person person) {
                // Same lookup as CheckConsumer; this is the one ProcessParents passes to OrderBy.
                return _SingletonPolicy[person.Biology.Gender];
            }

            /// <summary>
            /// Puts the child into the unit of its parent pair, or into one single-parent unit per
            /// parent when their modifiers cannot be merged. The left parent's relationship drives
            /// rpcmod1, statuslhs and noteslhs, and the right parent's drives rpcmod0, statusrhs
            /// and notesrhs.
            /// </summary>
            void ProcessParents(Person child, ICollection<Person> parents) {
                Person lhs = null;
                Person rhs = null;

                // With one parent, a female goes right and anyone else goes left. With two, they
                // are sorted by rank. With any other count both sides stay null.
                switch (parents.Count) {
                    case 1:
                        rhs = parents.FirstOrDefault(g => g.Biology.Gender == Gender.Female);
                        lhs = parents.FirstOrDefault(g => g.Biology.Gender != Gender.Female);
                        break;
                    case 2:
                        // OrderBy is stable, so two parents of equal rank keep their collection
                        // order; a male and a female always come out male left, female right.
                        var listParents = parents.OrderBy(IncludeConsumer).ToList();
                        lhs = listParents[0];
                        rhs = listParents[1];
                        break;
                    default:

                        break;
                }

                // A null relationship gives an empty modifier and an empty status, because both
                // helpers use ?. and fall back to string.Empty.
                var leftFamilyRel = child.GetParentRelationship(lhs);
                var rightParRel = child.GetParentRelationship(rhs);

                var noteslhs = leftFamilyRel?.LinkNotes;
                var notesrhs = rightParRel?.LinkNotes;

                var statusrhs = GetStatus(rightParRel);
                var statuslhs = GetStatus(leftFamilyRel);

                var rpcmod1 = GetParentChildModifier(leftFamilyRel);
                var rpcmod0 = GetParentChildModifier(rightParRel);

                //If they're the same, this is easy - just add them to the parent for either
                //sex since everything is the same.
                if (rpcmod0 == rpcmod1) {
                    var tempPrd = new FamilyUnitChild { Child = child };
                    tempPrd.SetModifier(rpcmod0);
                    tempPrd.RestartConsumer("B");
                    tempPrd.Notes = noteslhs;
                    tempPrd.Status = statuslhs;
                    ProcessCouple(lhs, rhs, tempPrd);
                } else if(rpcmod0 == "B" && !String.IsNullOrWhiteSpace(rpcmod1)) {
                    //it's a sub-case where we know one rel is (B) and the other is not.
                    var tempPrd = new FamilyUnitChild { Child = child };
                    // Right side is natural and left has a real code: one shared link carries the
                    // left code, is marked "N", and takes the left notes and status.
                    tempPrd.SetModifier(rpcmod1);
                    tempPrd.RestartConsumer("N");
                    tempPrd.Notes = noteslhs;
                    tempPrd.Status = statuslhs;
                    ProcessCouple(lhs, rhs, tempPrd);
                } else if(rpcmod1 == "B" && !String.IsNullOrWhiteSpace(rpcmod0)) {
                    //the other sub-case where we know one rel is (B) and the other is not.
                    var tempPrd = new FamilyUnitChild { Child = child };
                    // Mirror case, with the left side natural: the link carries the right code but
                    // still takes the left notes and status.
                    tempPrd.SetModifier(rpcmod0);
                    tempPrd.RestartConsumer("N");
                    tempPrd.Notes = noteslhs;
                    tempPrd.Status = statuslhs;
                    ProcessCouple(lhs, rhs, tempPrd);
                } else {
                    //Now this is the general case. It won't catch everything like three 
                    //parents.
                    if(lhs != null) {
                        // Reached when the codes differ and neither merge rule applies. For
                        // example, left "A" and right "G" give two single-parent units. A lone
                        // natural mother (rpcmod0 "B", rpcmod1 "") also lands here, because the
                        // whitespace test rejects branch two. She gets a unit keyed by her own Id,
                        // with modifier B marked "N".
                        var tempPrd = new FamilyUnitChild { Child = child };
                        tempPrd.SetModifier(rpcmod1);
                        tempPrd.RestartConsumer("N");
                        tempPrd.Notes = noteslhs;
                        tempPrd.Status = statuslhs;
                        ProcessCouple(lhs, null, tempPrd);
                    }
                    if(rhs != null) {
                        var tempPrd = new FamilyUnitChild { Child = child };
                        tempPrd.SetModifier(rpcmod0);
                        tempPrd.RestartConsumer("N");
                        tempPrd.Notes = notesrhs;
                        tempPrd.Status = statusrhs;
                        ProcessCouple(null, rhs, tempPrd);
                    }
                }

            }

            /// <summary>
            /// This function adds the child link to the entry for this pair of parents,
            /// creating the entry for the pair when it doesn't exist yet.
            /// </summary>
            /// <param name="left"></param>
            /// <param name="right"></param>
            /// <param name="link"></param>
            void ProcessCouple(Person left, Person right, FamilyUnitChild link = null) {

                // Also shields GetCoupleKey, which would read Id from a null second argument.
                if (left == null && right == null) {
                    return;
                }

                string key = GetCoupleKey(left, right);

                if (ContainsKey(key) == false) {
                    var par = new FamilyUnit(left, right);
                    // The counter is shared by every unit in this map: if it holds 5, this unit
                    // becomes "@5" and the next new one "@6".
                    par.Id = "@" + merchantPolicy;
                    merchantPolicy = merchantPolicy + 1;
                    // Only a couple gets a spouse relationship and notes. The husband's notes come
                    // from the left person's view of the marriage, the wife's from the right
                    // person's view.
                    if (left != null && right != null) {
                        par.Relationship = left.GetSpouseRelationship(right);
                        CollectionHelpers.AddItems(par.GetHusbandsNotes().Notes, left.GetSpouseRelationship(right)?.LinkNotes.Notes);
                        CollectionHelpers.AddItems(par.GetWifesNotes().Notes, right.GetSpouseRelationship(left)?.LinkNotes.Notes);
                    }
                    this[key] = par;
                }

                // The first link stored for a child Id in a unit wins; later links for the same
                // child and pair are ignored.
                if (link != null && this[key].Children.ContainsKey(link.Child.Id) == false) {
                    this[key].Children.Add(link.Child.Id, link);
                }

            }  

            /// <summary>
            /// This function returns a short code for the kind of parent-child relationship.
            /// </summary>
            /// <param name="relationship"></param>
            /// <returns></returns>
            static string GetParentChildModifier(dynamic relationship) {
                string textRpcmod = null;
                // Bound at run time through dynamic, so any object exposing ParentChildModifier
                // works, and a null relationship yields no value.
                ParentChildModifier? rpcmodpub = relationship?.ParentChildModifier;
                if (!rpcmodpub.HasValue)
                { }
                else
                {
                    var rpcmod = rpcmodpub.GetValueOrDefault();

                    // Foster maps to "?", Natural to "B", Adopted to "A", Guardian to "G"; any
                    // other value leaves the text null.
                    switch (rpcmod) {
                        case ParentChildModifier.Foster:
                            textRpcmod = "?";
                            break;
                        case ParentChildModifier.Natural:
                            textRpcmod = "B";
                            break;
                        case ParentChildModifier.Adopted:
                            textRpcmod = "A";
                            break;
                        case ParentChildModifier.Guardian:
                            textRpcmod = "G";
                            break;
                        default:

                            break;
                    }
                }
                // Null from a missing relationship or an unmatched value becomes "", which
                // ProcessParents treats as "no code".
                return textRpcmod ?? string.Empty;
            }  

            /// <summary>
            /// This function returns the proper text status of the parentchild status in text form
            /// so it can be directly output.
            /// </summary>
            /// <param name="relationship"></param>
            /// <returns></returns>
            static string GetStatus(dynamic relationship) {
                string pcsts = null;
                ParentChildStatus? f = relationship?.Status;
                if (!f.HasValue)
                { }
                else
                {
                    var pcst = f.GetValueOrDefault();

                    // Proven yields "", the same as having no status; only Disproven and
                    // Challenged produce visible markers.
                    switch (pcst) {
                        case ParentChildStatus.Proven:
                            pcsts = "";
                            break;
                        case ParentChildStatus.Disproven:
                            pcsts = "{!}";
                            break;
                        case ParentChildStatus.Challenged:
                            pcsts = "{?}";
                            break;
                        default:

                            break;
                    }
                }

                return pcsts ?? string.Empty;
            }

            static string GetCoupleKey(dynamic first, dynamic second) {
                string stringBuilder = null;
                if (first != null) {
                    // Orders the two Ids case-insensitively so (a,b) and (b,a) share a key. For
                    // example, ordinal comparison puts "I10" before "I2" because '1' sorts before
                    // '2', so the key is "I10I2".
                    stringBuilder = (second != null) 
                        ? (string.Compare(first.Id, second.Id, StringComparison.OrdinalIgnoreCase) < 0)
                        ? first.Id + second.Id : second.Id + first.Id : first.Id;
                } else
                    stringBuilder = second.Id;

                return stringBuilder;
            }

            public FamilyUnitMap() {
                ContextPublisherStub.VerifyFailureUtils();
                // Male sorts before the three undetermined genders, which sort before Female.
                _SingletonPolicy = new Dictionary<Gender, int> {
                    { Gender.Male, 0 },
                    { Gender.Unknown, 1 },
                    { Gender.NotYetKnown, 1 },
                    { Gender.Other, 1 },
                    { Gender.Female, 2 }
                };
                InsertFailureSystem(this);
            }

            internal static void InsertFailureSystem(object instance)
            {
            }
        }

        private sealed class SpecificationServiceFactory
        {
            /// <summary>
            /// Text that UpdateConsumer compares each note against.
            /// </summary>
            public string rulePolicy;

            public SpecificationServiceFactory() {
                ContextPublisherStub.VerifyFailureUtils();
                RestartFailureSystem(this);
            }

            internal static void RestartFailureSystem(object instance)
            {
            }

            /// <summary>
            /// True when the note text differs from rulePolicy. While rulePolicy is unset (null),
            /// any note with non-null text passes.
            /// </summary>
            internal bool UpdateConsumer(Note note) => note.Text != rulePolicy;
        }

        [Serializable]
        private sealed partial class CodeParamService
        {
            /// <summary>
            /// Single shared instance, created once by the static constructor.
            /// </summary>
            public static readonly CodeParamService _IndexerPolicy;

            /// <summary>
            /// Predicate over a Fact.
            /// </summary>
            public static Func<Fact, bool> _ReponsePolicy;

            /// <summary>
            /// Maps a Fact to a number.
            /// </summary>
            public static Func<Fact, double> parserPolicy;

            public static Func<Fact, double> mapperPolicy;

            public static Func<Fact, double> _TagPolicy;

            public static Func<Fact, double> _ContextPolicy;

            public static Func<Fact, bool> m_ContainerPolicy;

            public static Func<Fact, double> exporterPolicy;

            /// <summary>
            /// Predicate over a string.
            /// </summary>
            public static Func<string, bool> _PagePolicy;

            public static Func<string, bool> m_AttrPolicy;

            /// <summary>
            /// Picks a Fact from a map of units, child links and facts.
            /// </summary>
            public static Func<ServiceStubMap<FamilyUnit, FamilyUnitChild, Fact>, Fact> callbackPolicy;

            /// <summary>
            /// Picks a unit and child-link pair from the same kind of map.
            /// </summary>
            public static Func<ServiceStubMap<FamilyUnit, FamilyUnitChild, Fact>, FamilyChildPair<FamilyUnit, FamilyUnitChild>> _InterpreterPolicy;

            /// <summary>
            /// Predicate over a Note.
            /// </summary>
            public static Func<Note, bool> m_InfoPolicy;

            /// <summary>
            /// Maps a Note to a string.
            /// </summary>
            public static Func<Note, string> identifierPolicy;

            static CodeParamService() {
                PopFailureSystem();
                // Runs once, on first use of the class, after PopFailureSystem is called.
                _IndexerPolicy = new CodeParamService();
            }

            public CodeParamService() {
                PopFailureSystem();
                ExcludeFailureSystem(this);
            }

            internal static void ExcludeFailureSystem(object instance)
            {
            }
        }
    }
}
