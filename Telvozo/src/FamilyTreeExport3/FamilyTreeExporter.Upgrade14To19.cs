/*
 * Upgrades a loaded family tree from older file versions in three passes, each of which returns at
 * once when the given version is at or above its threshold of 1.4, 1.6 or 1.9. Each pass walks the
 * people in the data collection, and two also walk the facts from the fact source, rewriting
 * names, citations, dates and relationships in place. A version of 1.5, for example, skips the
 * name migration but runs the other two passes.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// Runs only for versions below 1.9. For each person it drops duplicate relationships,
        /// removes some names and sets the rest to the birth type.
        /// </summary>
        private static void RestoreRelationships(object data, Double version)
        {
            if (version >= 1.9)
            {
                return;
            }

            foreach (Person person in ((DataCollection)data).PeopleCollection)
            {
                PersonContext2 context = new PersonContext2();
                context.person = person;

                // The key joins the related object's id with the relationship type. Two
                // relationships to the same person with the same type give one key, so only the
                // first one met is kept.
                var relationships = new Dictionary<string, Tuple<Relationship, Person>>();
                foreach (Relationship relationship in context.person.ObsoleteRelationships)
                {
                    // A relationship with no related object never enters the dictionary, so it is
                    // lost when the list is rebuilt below.
                    if (GetRelationshipRelationTo(relationship) == null)
                    {
                        continue;
                    }
                    string key = (string)ConcatStrings(GetObjectId(GetRelationshipRelationTo(relationship)), GetRelationshipType(relationship).ToString());
                    if (relationships.ContainsKey(key))
                    {
                        continue;
                    }
                    relationships.Add(key, Tuple.Create(relationship, (Person)GetRelationshipRelationTo(relationship)));
                }

                // The list is cleared before the kept relationships are re-added, so each survivor
                // appears once, with RelationTo set from the stored Person.
                context.person.ObsoleteRelationships.Clear();
                foreach (KeyValuePair<string, Tuple<Relationship, Person>> pair in relationships)
                {
                    pair.Value.Item1.RelationTo = pair.Value.Item2;
                    context.person.ObsoleteRelationships.Add(pair.Value.Item1);
                }

                // The matches are copied with ToList before any removal, since removing from the
                // collection while the query still enumerates it would throw. A name is removed
                // only if it passes all three filters.
                List<Name> removedNames = ((NameCollection)GetPersonNames(context.person)).Names
                    .Where(context.ciao)
                    .Where(DelegateCache.Selectors.HasUnknownName)
                    .Where(DelegateCache.Selectors.HasNoCitations)
                    .ToList();
                foreach (Name name in removedNames)
                {
                    context.person.Names.Names.Remove(name);
                }

                // This runs after the removal, so only the names that were kept are set to the
                // birth type.
                foreach (Name name in ((NameCollection)GetPersonNames(context.person)).Names)
                {
                    SetNameType(name, NameType.Birth);
                }
            }
        }

        /// <summary>
        /// Runs only for versions below 1.6.
        /// </summary>
        private static void UpgradeToVersion16(object data, object factSource, Double version)
        {
            if (version >= 1.6)
            {
                return;
            }

            foreach (Fact fact in ((FactSource)factSource).GetFacts())
            {
                // Citations are pruned before their dates are cleared, so the loop below sees the
                // collection as pruning left it.
                RunPruneCitations(GetFactCitations(fact));
                RunClearCustomDateValues(fact.FactDate);
                // Fact dates and their citation dates have their custom values cleared here, the
                // name citation dates below through ClearCustomDateValues itself.
                foreach (Citation citation in ((CitationCollection)GetFactCitations(fact)).Citations)
                {
                    RunClearCustomDateValues(GetCitationDate(citation));
                }
            }

            foreach (Person person in ((DataCollection)data).PeopleCollection)
            {
                foreach (Name name in person.Names.Names)
                {
                    RunPruneCitations(GetNameCitations(name));
                    foreach (Citation citation in name.Citations.Citations)
                    {
                        ClearCustomDateValues(GetCitationDate(citation));
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for versions below 1.4 and moves single citation and name fields into their
        /// collections.
        /// </summary>
        private static void MigrateObsoleteNames(object data, object factSource, Double version)
        {
            if (version >= 1.4)
            {
                return;
            }

            // Each fact's single citation is added to its citation collection, and the single
            // field is then set to null even when it was already null.
            foreach (Fact fact in ((FactSource)factSource).GetFacts())
            {
                if (GetFactCitation(fact) != null)
                {
                    AddCitationToCollection(fact.Citations, GetFactCitation(fact));
                }
                SetFactCitation(fact, null);
            }

            foreach (Person person in ((DataCollection)data).PeopleCollection)
            {
                // The legacy name is marked primary and its citation moved before ObsoleteName is
                // cleared, because those steps read it. It is appended to Names ahead of the
                // alternative name.
                if (GetPersonLegacyName(person) != null)
                {
                    SetNameIsPrimary(GetPersonLegacyName(person), true);
                    if (((Name)GetPersonLegacyName(person)).ObsoleteCitation != null)
                    {
                        AddCitationToCollection(GetNameCitations(person.ObsoleteName), person.ObsoleteName.ObsoleteCitation);
                    }
                    AddNameToCollection(person.Names, GetPersonLegacyName(person));
                    person.ObsoleteName = null;
                }

                // A person without an alternative name skips the rest of the loop body.
                if (person.ObsoleteAlternativeName == null)
                {
                    continue;
                }

                if (GetNameCitation(GetPersonAlternativeName(person)) != null)
                {
                    AddCitationToCollection(((Name)GetPersonAlternativeName(person)).Citations, GetNameCitation(GetPersonAlternativeName(person)));
                }
                AddNameToCollection(GetPersonNames(person), person.ObsoleteAlternativeName);
                SetPersonAlternativeName(person, null);
            }
        }
    }
}
