/*
 * Provides the small closure and helper classes that the writer uses as LINQ predicates and
 * selectors when it decides which facts, families and files to export. Each class holds its
 * captured values in public fields. The caller fills these fields before passing a method to
 * Where, Any, Select or FirstOrDefault, so they must be set first. Several classes read the
 * writer's familyLinks and dataCollection through a Context field, to tie a fact's FamilyId to a
 * known relationship or a citation's Source to a stored source. DelegateCache collects static
 * casting wrappers over object arguments, and two of its delegates are created once and then
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport2
{
    internal partial class GedcomWriter : IDisposable
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Both arguments are cast before the assignment, so a first argument that is not a
            /// FlatNote throws InvalidCastException.
            /// </summary>
            internal static void SetNoteText(object a, object b)
            {
                ((FlatNote)a).Text = (string)b;
            }

            /// <summary>
            /// Returns the localized table entry for the index. The tag comparisons in the checkers
            /// below test fact tags against entries fetched this way.
            /// </summary>
            internal static object GetResourceString(int a)
            {
                return Localization3.StringTable.cwao(a);
            }

            internal static void SetNoteFormat(object a, object b)
            {
                ((FlatNote)a).Format = (string)b;
            }

            internal static object GetFactDate(object a)
            {
                return ((Fact)a).FactDate;
            }

            internal static object GetDisplayDate(object a)
            {
                return ((CustomDate)a).DisplayDate;
            }

            internal static object GetRepository(object a)
            {
                return ((SourceRepositoryCitation)a).Repository;
            }

            internal static object GetNoteText(object a)
            {
                return ((FlatNote)a).Text;
            }

            /// <summary>
            /// String operators compare by value, so two nulls count as equal and this returns
            /// false for them.
            /// </summary>
            internal static bool AreStringsNotEqual(object a, object b)
            {
                return (string)a != (string)b;
            }

            /// <summary>
            /// Null, empty and whitespace-only strings all return true.
            /// </summary>
            internal static bool IsBlankString(object a)
            {
                return string.IsNullOrWhiteSpace((string)a);
            }

            internal static bool AreStringsEqual(object a, object b)
            {
                return (string)a == (string)b;
            }

            internal static object GetFactTag(object a)
            {
                return ((Fact)a).Tag;
            }

            /// <summary>
            /// Trim is called on the cast value, so a null argument throws NullReferenceException.
            /// </summary>
            internal static object TrimString(object a)
            {
                return ((string)a).Trim();
            }
        }

        /// <summary>
        /// Spouse must be set before IsNotSpouseOf runs. A fact passes the predicate only when the
        /// permission call on that spouse and fact returns false.
        /// </summary>
        private sealed class SpouseFilter
        {
            public SpouseLink Spouse;

            internal bool IsNotSpouseOf(Fact fact)
            {
                return !AreEqual(Spouse, fact);
            }

            internal static bool AreEqual(object a, object b)
            {
                return AccessControl.RecordPermissions.CanAccessSpouseRecord(a, b);
            }
        }

        /// <summary>
        /// The person field must be set before ComputeDistance is used, because each call reads
        /// that person's death date again.
        /// </summary>
        private sealed class DeathAgeCalculator
        {
            public Person person;

            public Func<Fact, double> DistanceSelector;

            internal double ComputeDistance(Fact f)
            {
                // The death date is cast to CustomDate, so the sort value for every fact is
                // measured against the same person's death date.
                return DistanceCalculators.FactValidator.GetSortValue(f, (CustomDate)GetDeathDate(person));
            }

            internal static object GetDeathDate(object a)
            {
                return ((Person)a).DeathDate;
            }
        }

        /// <summary>
        /// Matches a packaged file when its Id equals TargetId by ordinal value. A null TargetId
        /// matches only a file whose Id is null.
        /// </summary>
        private sealed class MultimediaState
        {
            public string TargetId;

            internal bool MatchesPackagedFile(PackagedFile f)
            {
                return AreIdsEqual(GetId(f), TargetId);
            }

            internal static object GetId(object a)
            {
                return ((ObjectBase)a).Id;
            }

            internal static bool AreIdsEqual(object a, object b)
            {
                return (string)a == (string)b;
            }
        }

        /// <summary>
        /// Keeps a packaged file only if its Id is in the multimedia set, so each check is a hash
        /// lookup rather than a scan.
        /// </summary>
        private sealed class MultimediaFilter
        {
            public ObservableHashSet<string> multimedia;

            internal bool ContainsPackagedFile(PackagedFile f)
            {
                return multimedia.Contains((string)GetId(f));
            }

            internal static object GetId(object a)
            {
                return ((ObjectBase)a).Id;
            }
        }

        private sealed class FactFamilyMatcher
        {
            public List<ChildRecord> Families;

            public GedcomWriter Context;

            public Func<ChildRecord, bool> FamilyFilter;

            /// <summary>
            /// Pairs the given fact with every family in Families that passes FamilyFilter. The
            /// result is lazy, so filtering runs only when it is enumerated.
            /// </summary>
            internal IEnumerable<FactPair<ChildRecord, Fact>> GetFamilyFactPairs(Fact aFact)
            {
                FactPairSelector selector = new FactPairSelector();
                selector.Fact = aFact;
                // The first call stores HasMatchingRelation in FamilyFilter, and later calls reuse
                // that delegate. A filter assigned beforehand is used instead.
                return Families.Where(FamilyFilter ?? (FamilyFilter = new Func<ChildRecord, bool>(HasMatchingRelation))).Select(new Func<ChildRecord, FactPair<ChildRecord, Fact>>(selector.CreatePair));
            }

            /// <summary>
            /// A family counts when any writer family link points at it. One SpouseMatchChecker is
            /// built for each family tested.
            /// </summary>
            internal bool HasMatchingRelation(ChildRecord aFam)
            {
                SpouseMatchChecker checker = new SpouseMatchChecker();
                checker.Family2 = aFam;
                return Context.familyLinks.Values.Any(new Func<FamilyLink, bool>(checker.IsSpouseOf));
            }
        }

        private sealed class FactPairSelector
        {
            public Fact Fact;

            internal FactPair<ChildRecord, Fact> CreatePair(ChildRecord d)
            {
                return new FactPair<ChildRecord, Fact>(d, Fact);
            }
        }

        private sealed class SpouseMatchChecker
        {
            public ChildRecord Family2;

            internal bool IsSpouseOf(FamilyLink i)
            {
                // The null-conditional chain gives null for a missing link or relationship. Such a
                // link matches a family whose Family value is also null.
                return AreStringsEqual(i?.Relationship?.Id, GetFamily(Family2));
            }

            internal static object GetFamily(object a)
            {
                return ((ChildRecord)a).Family;
            }

            internal static bool AreStringsEqual(object a, object b)
            {
                return (string)a == (string)b;
            }
        }

        /// <summary>
        /// Fact, Context, person and SpousePerson must be set before HasFactData runs. ExcludeTag
        /// makes the family-link test count as satisfied.
        /// </summary>
        private sealed class CheckableItem
        {
            public Fact Fact;

            public GedcomWriter Context;

            public bool ExcludeTag;

            public Person person;

            public Person SpousePerson;

            internal bool HasFactData()
            {
                // Formats the date three ways, and any non-blank result counts as a date.
                bool hasDate = !string.IsNullOrWhiteSpace((string)DateFormatting.DateFormatter.FormatCustomDate(Fact.FactDate))
                    || !string.IsNullOrWhiteSpace((string)DateFormatting.DateFormatter.FormatDateSummary(Fact.FactDate))
                    || !string.IsNullOrWhiteSpace((string)DateParsing3.DateParser.FormatDate(Fact.FactDate));
                bool hasPlace = !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Description)
                    || !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Longitude)
                    || !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Latitude);
                bool hasDetails = !string.IsNullOrWhiteSpace(Fact.Details) || Fact.NumberDetails.HasValue;
                bool hasTagType = !string.IsNullOrWhiteSpace(Fact.TagType) || RelationshipTagging.SpouseRelationships2.IsDivorceTagVisible(Fact);
                bool hasAgency = !string.IsNullOrWhiteSpace(Fact.ResponsibleAgency);
                bool hasReligion = !string.IsNullOrWhiteSpace(Fact.ReligiousAffiliation);
                bool hasCause = !string.IsNullOrWhiteSpace(Fact.Cause);
                // The note predicate is built on first use and cached in DelegateCache for every
                // later fact.
                bool hasNotes = ((NoteCollection)Fact.Notes).Notes.Any(DelegateCache.NoteIsFilled ?? (DelegateCache.NoteIsFilled = new Func<Note, bool>(DelegateCache.Shared.HasNoteText)));
                // A citation counts only when its Source names a source that exists in the data
                // collection.
                bool hasCitations = ((CitationCollection)Fact.Citations).Citations.Any(new Func<Citation, bool>(HasSourceCitation));
                bool hasAddress = !Fact.Address.IsEmpty;
                // A fact marked private or read-only counts as having data even when every field
                // is empty.
                bool isPrivate = Fact.Privacy.IsPrivate || Fact.Privacy.IsReadOnly;
                bool hasAssociations = Fact.Associations.Any();
                bool hasMultimedia = Fact.Multimedia.Any();

                bool isRelated;
                // With ExcludeTag set, the family-link test is skipped and treated as true, so
                // HasFactData returns true.
                if (ExcludeTag)
                {
                    isRelated = true;
                }
                else
                {
                    string tag = Fact.Tag;
                    // Only the two tags from the string table get the family-link test. Any other
                    // tag leaves isRelated false.
                    if (tag == (string)Localization3.StringTable.cwao(37236) || tag == (string)Localization3.StringTable.cwao(39526))
                    {
                        isRelated = Context.familyLinks.Values.Any(new Func<FamilyLink, bool>(IsRelatedToFamily));
                    }
                    else
                    {
                        isRelated = false;
                    }
                }

                bool hasAge = false;
                if (Fact.IsFamily)
                {
                    AgeAtEvent personAge = Fact.Ages.FirstOrDefault(new Func<AgeAtEvent, bool>(IsPersonEvent));
                    // Only an age entry for this person whose Kind is not the default counts as
                    // data. So a family fact with no age rows reports hasAge as false.
                    if (personAge != null && personAge.Kind != default(AgeAtEventKind))
                    {
                        hasAge = true;
                    }
                    AgeAtEvent spouseAge = Fact.Ages.FirstOrDefault(new Func<AgeAtEvent, bool>(IsSpouseEvent));
                    if (spouseAge != null && spouseAge.Kind != default(AgeAtEventKind))
                    {
                        hasAge = true;
                    }
                }
                else
                {
                    // A non-family fact has a single age, and it counts only when its Kind is not
                    // the default.
                    hasAge = Fact.AgeAtEvent.Kind != default(AgeAtEventKind);
                }

                // Every check has already been computed, including the source lookups, so this
                // only ORs the results. For example, a fact with just a note returns true.
                return isRelated | hasDate | hasPlace | hasDetails | hasTagType | hasAgency | hasReligion | hasAge | hasCause | hasNotes | hasCitations | hasAddress | isPrivate | hasAssociations | hasMultimedia;
            }

            /// <summary>
            /// A blank Source returns false without a lookup. An unknown source id also returns
            /// false because Find returns null.
            /// </summary>
            internal bool HasSourceCitation(Citation c)
            {
                if (string.IsNullOrWhiteSpace(c.Source))
                {
                    return false;
                }
                return ((DataCollection)Context.dataCollection).SourceCollection.Find(c.Source, null) != null;
            }

            /// <summary>
            /// A link with no relationship never matches, so facts without a matching link stay
            /// unrelated.
            /// </summary>
            internal bool IsRelatedToFamily(FamilyLink r)
            {
                if (r.Relationship == null)
                {
                    return false;
                }
                return r.Relationship.Id == Fact.FamilyId;
            }

            /// <summary>
            /// If person is null, this matches an age row whose PersonId is null.
            /// </summary>
            internal bool IsPersonEvent(AgeAtEvent a)
            {
                return a.PersonId == person?.Id;
            }

            internal bool IsSpouseEvent(AgeAtEvent a)
            {
                return a.PersonId == SpousePerson?.Id;
            }

            internal bool IsFamilyRelated(FamilyLink r)
            {
                if (r.Relationship == null)
                {
                    return false;
                }
                return r.Relationship.Id == Fact.FamilyId;
            }

            internal bool IsPersonEventById(AgeAtEvent a)
            {
                return a.PersonId == person?.Id;
            }

            internal bool IsSpouseEventById(AgeAtEvent a)
            {
                return a.PersonId == SpousePerson?.Id;
            }
        }

        /// <summary>
        /// Applies a shorter data check than CheckableItem: one date format, place, temple, date
        /// status, notes, citations and, for one tag, a family link.
        /// </summary>
        private sealed class FactDataChecker
        {
            public Fact Fact;

            public GedcomWriter Context;

            internal bool HasDataFlags()
            {
                bool hasDate = !string.IsNullOrWhiteSpace((string)FamilyTreeDates.DateFormatter.FormatDate(Fact.FactDate));
                bool hasPlace = !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Description)
                    || !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Longitude)
                    || !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Latitude);
                bool hasTemple = !string.IsNullOrWhiteSpace(Fact.Temple);
                // Any date status other than Blank counts as data, even when no date is present.
                bool hasStatus = Fact.DateStatus != LDSDateStatus.Blank;
                bool hasNotes = ((NoteCollection)Fact.Notes).Notes.Any(DelegateCache.NoteHasText ?? (DelegateCache.NoteHasText = new Func<Note, bool>(DelegateCache.Shared.HasNonBlankText)));
                bool hasCitations = ((CitationCollection)Fact.Citations).Citations.Any(new Func<Citation, bool>(HasSourceCitation));

                bool isRelated;
                // Only facts whose tag equals this string-table entry are tested against the
                // writer's family links.
                if (Fact.Tag == (string)Localization3.StringTable.cwao(43582))
                {
                    isRelated = Context.familyLinks.Values.Any(new Func<FamilyLink, bool>(IsPersonRelated));
                }
                else
                {
                    isRelated = false;
                }

                // The result is true when at least one check holds. An empty fact with a blank
                // status and another tag returns false.
                return isRelated | hasDate | hasPlace | hasTemple | hasStatus | hasNotes | hasCitations;
            }

            internal bool HasSourceCitation(Citation c)
            {
                if (string.IsNullOrWhiteSpace(c.Source))
                {
                    return false;
                }
                return ((DataCollection)Context.dataCollection).SourceCollection.Find(c.Source, null) != null;
            }

            internal bool IsPersonRelated(FamilyLink r)
            {
                // A null link or relationship yields null, so it matches only when the fact's
                // FamilyId is also null.
                return r?.Relationship?.Id == Fact.FamilyId;
            }

            internal bool IsFamilyRelated(FamilyLink r)
            {
                return (string)((ObjectBase)r.Relationship).Id == Fact.FamilyId;
            }
        }
    }
}
