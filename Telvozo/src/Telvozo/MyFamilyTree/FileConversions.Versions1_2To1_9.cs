/*
 * Upgrades a family-tree model read from older file versions by moving values out of obsolete
 * fields into their current collections. Each method casts its object arguments to DataCollection
 * or IMyConverter and returns at once when the file version is at or above its own threshold (1.9,
 * 1.6, 1.4 or 1.2), so a file only gets the migrations it predates. All changes are made in place
 * on the shared people, fact, repository and source collections.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using OpenMcdf;
using static System.FormattableString;
namespace Telvozo.MyFamilyTree;

public abstract partial class FileConversions
{
    private static void ConvertBirthMarriedToNameType(object dataCollection, double version)
    {
        if (version >= 1.9) return;

        foreach (Person person in ((DataCollection)dataCollection).PeopleCollection)
        {
            // The key joins the related person's Id with the relationship type, so repeated
            // relationships to the same person with the same type collapse to the first one seen.
            Dictionary<string, Tuple<Relationship, Person>> spouses = new(); // person.Id + relationship type, tuple relationship, spouse

            foreach (Relationship relationship in person.Relationships)
            {
                // Relationships with no person never enter the dictionary, so the Clear below
                // drops them.
                if (relationship.Person == null) continue;

                string index = relationship.Person.Id + relationship.RelationshipType;

                if (!spouses.ContainsKey(index))
                    spouses.Add(index, Tuple.Create(relationship, relationship.Person));
            }

            // Clearing and re-adding rebuilds the list without duplicates, in the dictionary's
            // enumeration order.
            person.Relationships.Clear();

            foreach (KeyValuePair<string, Tuple<Relationship, Person>> item in spouses)
            {
                item.Value.Item1.ObolsoleteUpdateName(item.Value.Item2);
                person.Relationships.Add(item.Value.Item1);
            }

            // ToList takes a snapshot of the married names, so removing from Names in the loop
            // does not change the sequence being enumerated; only married names linked to no
            // relationship are removed.
            foreach (Name name in person.Names.Names.Where(x=> x.ObsoleteNameType == NameType.Married).ToList().Where(x => !x.Relationships.Any()))
            {
                person.Names.Names.Remove(name);
            }

            // Every remaining name is reset to Birth, including married names that still have
            // relationships.
            foreach (Name n in person.Names.Names)
            {
                n.ObsoleteNameType = NameType.Birth;
            }
        }
    }

    private static void ConvertFamilyNamesToNames(object dataCollection, object factStore, double version)
    {
        if (version >= 1.6) return;

        foreach (Fact fact in ((IMyConverter)factStore).GetAllFactsEnumerable())
        {
            // Facts and names get the same citation renumbering and obsolete date conversion;
            // facts also have their own date converted.
            RenumberCitations(fact.Citations);
            ConvertObsoleteDate(fact.FactDate);
            foreach (Citation citation in fact.Citations.Citations)
                ConvertObsoleteDate(citation.Date);
        }

        foreach (Person person in ((DataCollection)dataCollection).PeopleCollection)
            foreach (Name name in person.Names.Names)
            {
                RenumberCitations(name.Citations);
                foreach (Citation citation in name.Citations.Citations)
                    ConvertObsoleteDate(citation.Date);
            }
    }

    private static void ApplyV13FactDate(object dataCollection, object factStore, double version)
    {
        if (version >= 1.4) return;

        foreach (Fact iterator in ((IMyConverter)factStore).GetAllFactsEnumerable())
        {
            // The single obsolete citation becomes an entry in the newer citation list.
            if (iterator.ObsoleteCitation != null)
                iterator.Citations.Citations.Add(iterator.ObsoleteCitation);
        }

        foreach (Person person in ((DataCollection)dataCollection).PeopleCollection)
        {
            if (person.ObsoleteName != null)
            {
                // The old single name is marked primary before it joins Names, and the family name
                // is added after it without that flag.
                person.ObsoleteName.IsPrimary = true;
                if (person.ObsoleteName.ObsoleteCitation != null)
                    person.ObsoleteName.Citations.Citations.Add(person.ObsoleteName.ObsoleteCitation);
                person.Names.Names.Add(person.ObsoleteName);
            }

            if (person.ObsoleteFamilyName != null)
            {
                if (person.ObsoleteFamilyName.ObsoleteCitation != null)
                    person.ObsoleteFamilyName.Citations.Citations.Add(person.ObsoleteFamilyName.ObsoleteCitation);
                person.Names.Names.Add(person.ObsoleteFamilyName);
            }
        }
    }

    private static void ConvertAuthorAndRepositoryAddressses(object dataCollection, object factStore, double version)
    {
        DataCollection data = (DataCollection)dataCollection;
        if (version >= 1.2) return;

        // ToList takes a snapshot of the matching facts before their ObsoleteAddress is cleared in
        // the loop.
        foreach (Fact fact in ((IMyConverter)factStore).GetAllFactsEnumerable().Where(x => !string.IsNullOrEmpty(x.ObsoleteAddress)).ToList())
        {
            ConvertAddress(fact.FullAddress, fact.ObsoleteAddress);
            // Clearing the old field after conversion leaves only FullAddress holding the address.
            fact.ObsoleteAddress = null;
        }

        foreach (Repository repository in data.RepositoryCollection.Where(x => !string.IsNullOrEmpty(x.ObsoleteAddress)))
        {
            ConvertAddress(repository.FullAddress, repository.ObsoleteAddress);
            repository.ObsoleteAddress = null;
        }

        // The null-conditional skips both a missing author and an empty address.
        if (!string.IsNullOrEmpty(data.ObsoleteAuthor?.ObsoleteAddress))
        {
            ConvertAddress(data.ObsoleteAuthor.FullAddress, data.ObsoleteAuthor.ObsoleteAddress);
            data.ObsoleteAuthor.ObsoleteAddress = null;
        }

        // A source whose obsolete repository Id matches no repository in the collection has that
        // reference blanked.
        foreach (Source source in data.SourceCollection.Where(x => !string.IsNullOrEmpty(x.ObsoleteRepository) && !data.RepositoryCollection.Any(r => r.Id == x.ObsoleteRepository)))
            source.ObsoleteRepository = string.Empty;
    }
}
