/*
 * Brings a loaded family collection and its fact source up to date, in place, when the file
 * version is below 11.1. It first clears a home person id that no longer resolves to a person and
 * strips spouse relationship facts down to one fact type. Then it runs steps picked by exact
 * version: status-based facts for 10.8, not-married retagging for 10.8 and 10.9, tag casing for
 * 11, and filling missing primary marriage tags for 10.8 through 11. The steps run in that order,
 * so each later step sees the facts and tags written by the earlier ones.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        private static void UpgradeToVersion111(object collection, object source, double fileversion)
        {
            // Newer files need nothing. Older versions are matched with exact double equality, so
            // a version such as 10.85 gets only the home person and fact-type steps.
            if (fileversion >= 11.1)
            {
                return;
            }
            // If the stored home person id finds no person in the people collection, the id is set
            // to null.
            if (((DataCollection)collection).PeopleCollection.Find((string)GetFamilyHomePersonId(GetFamilyProperties(collection)), null) == null)
            {
                SetFamilyHomePersonId(GetFamilyProperties(collection), null);
            }
            FactSource factSource = (FactSource)source;
            foreach (SpouseRelationship relationship in factSource.GetSpouseRelationships())
            {
                // The facts are copied to a list first because the loop removes items from the
                // same collection it walks.
                foreach (Fact fact in ((IEnumerable<Fact>)GetSpouseRelationshipFacts(relationship)).ToList())
                {
                    // Only facts whose type equals this localized string are kept on each spouse
                    // relationship.
                    if ((string)GetFactType(fact) != Localization3.StringTable.cwao(96948))
                    {
                        ((ObservableCollectionBase<Fact>)GetSpouseRelationshipFacts(relationship)).Remove(fact);
                    }
                }
            }
            if (fileversion == 10.8)
            {
                foreach (SpousePair pair in factSource.GetDistinctSpousePairs())
                {
                    SpouseRelationship first = (SpouseRelationship)GetCoupleFirst(pair);
                    SpouseRelationship second = (SpouseRelationship)GetCoupleSecond(pair);
                    // The status is read from the first side of the pair only. Statuses with no
                    // case here add no facts.
                    switch (GetSpouseRelationshipStatus(GetCoupleFirst(pair)))
                    {
                        case SpouseRelationshipStatus.Engaged:
                            RunAddTaggedFact(pair, first, second, GetLocalizedText(39278));
                            break;

                        case SpouseRelationshipStatus.Current:
                        case SpouseRelationshipStatus.Deceased:
                            AddTaggedFact(pair, first, second, GetLocalizedText(39118));
                            break;

                        case SpouseRelationshipStatus.Separated:
                            AddTaggedFact(pair, first, second, Localization3.StringTable.cwao(39118));
                            RunAddTaggedFact(pair, first, second, GetLocalizedText(86634));
                            break;

                        case SpouseRelationshipStatus.Divorced:
                            AddTaggedFact(pair, first, second, Localization3.StringTable.cwao(39118));
                            AddTaggedFact(pair, first, second, GetLocalizedText(39130));
                            break;

                        case SpouseRelationshipStatus.Annulled:
                            RunAddTaggedFact(pair, first, second, GetLocalizedText(39118));
                            RunAddTaggedFact(pair, first, second, GetLocalizedText(39290));
                            break;
                    }
                }
            }
            // The modifier is read from the husband's side. It must match one of two localized
            // texts. The status must be Current, and the primary marriage tag must parse to
            // Marriage. Only then are both sides retagged as NotMarried.
            if (fileversion == 10.8 || fileversion == 10.9)
            {
                foreach (SpousePair pair in factSource.GetDistinctSpousePairs())
                {
                    SpouseRelationship first = (SpouseRelationship)GetCoupleFirst(pair);
                    SpouseRelationship second = (SpouseRelationship)GetCoupleSecond(pair);
                    SpouseRelationshipStatus status = GetSpouseRelationshipStatus(first);
                    SpouseRelationshipType type = ParseSpouseRelationshipType(GetFactTag(GetSpouseRelationshipPrimaryMarriage(first)));
                    string modifier = (string)GetSpouseRelationshipModifier(pair.GetHusbandRelationship());
                    // Sides that have already been retagged to NotMarried parse to a different
                    // type, so running this step again changes nothing.
                    if ((AreStringsEqual(modifier, GetLocalizedText(273756)) || AreStringsEqual(modifier, GetLocalizedText(105814))) && status == SpouseRelationshipStatus.Current && type == SpouseRelationshipType.Marriage)
                    {
                        SetFactTag(GetSpouseRelationshipPrimaryMarriage(first), RelationshipTagging.SpouseRelationships2.GetRelationshipTypeLabel(SpouseRelationshipType.NotMarried));
                        SetFactTag(GetSpouseRelationshipPrimaryMarriage(second), RelationshipTagging.SpouseRelationships2.GetRelationshipTypeLabel(SpouseRelationshipType.NotMarried));
                    }
                }
            }
            if (fileversion == 11)
            {
                // The canonical tags are the keys of the individual custom tags, followed by the
                // keys of the family custom tags.
                List<string> tags = new List<string>();
                tags.AddRange(DistanceCalculators.FactValidator.IndividualCustomTags.Select(x => x.Key));
                tags.AddRange(DistanceCalculators.FactValidator.FamilyCustomTags.Select(x => x.Key));
                foreach (Fact fact in factSource.GetFacts().ToList())
                {
                    foreach (string tag in tags)
                    {
                        // A case-insensitive match rewrites the fact's tag to the canonical
                        // casing, so "MYTAG" becomes "MyTag". The loop does not break, so if two
                        // keys differ only in case, the later key in the list wins.
                        if (EqualsWithComparison(tag, GetFactTag(fact), StringComparison.OrdinalIgnoreCase))
                        {
                            SetFactTag(fact, tag);
                        }
                    }
                }
            }
            if (fileversion == 10.8 || fileversion == 10.9 || fileversion == 11)
            {
                foreach (SpousePair pair in factSource.GetDistinctSpousePairs())
                {
                    SpouseRelationship first = (SpouseRelationship)GetCoupleFirst(pair);
                    SpouseRelationship second = (SpouseRelationship)GetCoupleSecond(pair);
                    // Only the first side's tag is checked, but the tags on both sides are set.
                    if (GetFactTag(GetSpouseRelationshipPrimaryMarriage(first)) == null)
                    {
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(39118));
                        ((Fact)GetSpouseRelationshipPrimaryMarriage(first)).Tag = (string)FormatSpouseRelationshipType(SpouseRelationshipType.NotMarried);
                        SetFactTag(GetSpouseRelationshipPrimaryMarriage(second), FormatSpouseRelationshipType(SpouseRelationshipType.NotMarried));
                    }
                }
            }
        }

        /// <summary>
        /// Adds one family event with the tag to the couple: the same fact goes on both sides of
        /// the pair, with an age entry for each spouse.
        /// </summary>
        private static void AddTaggedFact(object pair, object first, object second, object tag)
        {
            Fact fact = new Fact((string)tag, FactType.Family);
            // The null-conditional reads give a null PersonId when the husband or wife is missing,
            // so the fact still gets two age entries.
            fact.Ages.Add(new AgeAtEvent { PersonId = ((SpousePair)pair).Husband?.Id });
            fact.Ages.Add(new AgeAtEvent { PersonId = ((SpousePair)pair).Wife?.Id });
            ((SpouseRelationship)first).Facts.Add(fact);
            ((SpouseRelationship)second).Facts.Add(fact);
        }
    }
}
