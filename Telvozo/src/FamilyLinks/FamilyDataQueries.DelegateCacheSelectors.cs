/*
 * Supplies the small delegate bodies that query chains over family-tree data are built from. One
 * group tests DeferredSequence wrappers with ReadHidden, IsPrivate, IsReadOnly and
 * Item.DidNotHappen, and matching selectors return the wrapped Item once an entry has passed.
 * Other groups are identity functions and Multimedia.Any checks. The largest group works in steps:
 * an accessor returns a child collection, a pair method keeps the parent with each child, a second
 * accessor returns that child's citations or associations, and a factory turns each final pair
 * into a LinkViewModel. The signatures of these steps match the collection-selector and
 * result-selector parameters of Enumerable.SelectMany.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.XPath;
using System.IO.Packaging;
using System.Collections.Generic;

using LiteDB;
using System.Data.SQLite;
using System.Collections;
using Telvozo.MyFamilyTree;

namespace FamilyLinks {
internal partial class FamilyDataQueries {
  private sealed partial class DelegateCache {
    /// <summary>
    /// Keeps a wrapped citation only while ReadHidden returns false. After filtering,
    /// SelectCitation turns the surviving wrappers back into plain citations.
    /// </summary>
    internal bool CitationNotRemoved (DeferredSequence<Citation> i) {
      return !i.ReadHidden ();
    }

    internal Citation SelectCitation (DeferredSequence<Citation> i) {
      return i.Item;
    }

    /// <summary>
    /// An entry passes only when both flags are false, so a hidden citation or a private one is
    /// dropped. Because &amp;&amp; short-circuits, IsPrivate is read only after ReadHidden has
    /// returned false.
    /// </summary>
    internal bool CitationVisibleNotPrivate (DeferredSequence<Citation> i) {
      return !i.ReadHidden () && !i.IsPrivate;
    }

    internal Citation SelectCitationVisible (DeferredSequence<Citation> i) {
      return i.Item;
    }

    /// <summary>
    /// Same shape as CitationVisibleNotPrivate, but it tests IsReadOnly instead of IsPrivate. A
    /// citation that is private but not read-only passes here.
    /// </summary>
    internal bool CitationWritable (DeferredSequence<Citation> i) {
      return !i.ReadHidden () && !i.IsReadOnly;
    }

    internal Citation SelectCitationWritable (DeferredSequence<Citation> i) {
      return i.Item;
    }

    /// <summary>
    /// Unwraps Item with no test of its own, so any filtering has to come earlier in the chain.
    /// </summary>
    internal Citation SelectCitationEditable (DeferredSequence<Citation> i) {
      return i.Item;
    }

    /// <summary>
    /// DidNotHappen is read first, so Item must be non-null even for hidden entries. A fact whose
    /// DidNotHappen is true is dropped without ReadHidden being called.
    /// </summary>
    internal bool FactHappenedNotRemoved (DeferredSequence<Fact> i) {
      return !i.Item.DidNotHappen && !i.ReadHidden ();
    }

    internal Fact SelectFact (DeferredSequence<Fact> i) {
      return i.Item;
    }

    /// <summary>
    /// All three conditions must be false. For example, a fact that happened and is not hidden but
    /// has IsPrivate true gives false.
    /// </summary>
    internal bool FactHappenedVisible (DeferredSequence<Fact> i) {
      return !i.Item.DidNotHappen && !i.ReadHidden () && !i.IsPrivate;
    }

    internal Fact SelectFactVisible (DeferredSequence<Fact> i) {
      return i.Item;
    }

    /// <summary>
    /// Swaps the privacy test for IsReadOnly. A private fact that happened, is not hidden and is
    /// not read-only still passes.
    /// </summary>
    internal bool FactHappenedWritable (DeferredSequence<Fact> i) {
      return !i.Item.DidNotHappen && !i.ReadHidden () && !i.IsReadOnly;
    }

    internal Fact SelectFactWritable (DeferredSequence<Fact> i) {
      return i.Item;
    }

    /// <summary>
    /// Unlike FactHappenedNotRemoved, this ignores DidNotHappen, so facts marked as not having
    /// happened come through as long as they are not hidden.
    /// </summary>
    internal bool FactNotRemoved (DeferredSequence<Fact> i) {
      return !i.ReadHidden ();
    }

    internal Fact SelectFactLive (DeferredSequence<Fact> i) {
      return i.Item;
    }

    internal bool FactNotRemovedNotPrivate (DeferredSequence<Fact> i) {
      return !i.ReadHidden () && !i.IsPrivate;
    }

    internal Fact SelectFactPublic (DeferredSequence<Fact> i) {
      return i.Item;
    }

    internal bool FactNotRemovedWritable (DeferredSequence<Fact> i) {
      return !i.ReadHidden () && !i.IsReadOnly;
    }

    internal Fact SelectFactEditable (DeferredSequence<Fact> i) {
      return i.Item;
    }

    /// <summary>
    /// Returns its argument as is. The identity methods here fill selector slots where no
    /// projection is wanted.
    /// </summary>
    internal Fact IdentityFact (Fact f) {
      return f;
    }

    internal Person IdentityPerson (Person p) {
      return p;
    }

    internal Source IdentitySource (Source s) {
      return s;
    }

    internal Author IdentityAuthor (Author a) {
      return a;
    }

    internal SpouseLink IdentitySpouseLink (SpouseLink r) {
      return r;
    }

    internal Citation SelectCitationAlt (DeferredSequence<Citation> i) {
      return i.Item;
    }

    /// <summary>
    /// FactHappened and FactDidNotHappen are exact complements, so for any fact exactly one of them
    /// is true and together they split a sequence into two disjoint parts. Neither reads
    /// ReadHidden, so hidden entries reach both sides.
    /// </summary>
    internal bool FactHappened (DeferredSequence<Fact> i) {
      return !i.Item.DidNotHappen;
    }

    internal Fact SelectFactHappened (DeferredSequence<Fact> i) {
      return i.Item;
    }

    internal bool FactDidNotHappen (DeferredSequence<Fact> i) {
      return i.Item.DidNotHappen;
    }

    internal Fact SelectFactDidNotHappen (DeferredSequence<Fact> i) {
      return i.Item;
    }

    /// <summary>
    /// Unwraps Item with no predicate. Hidden, private and read-only entries all pass unless an
    /// earlier filter drops them.
    /// </summary>
    internal Fact SelectFactUnfiltered (DeferredSequence<Fact> i) {
      return i.Item;
    }

    internal Association SelectAssociation (DeferredSequence<Association> i) {
      return i.Item;
    }

    internal SpouseLink SelectSpouseLink (DeferredSequence<SpouseLink> i) {
      return i.Item;
    }

    internal bool SpouseLinkNotRemoved (DeferredSequence<SpouseLink> i) {
      return !i.ReadHidden ();
    }

    internal SpouseLink SelectSpouseLinkLive (DeferredSequence<SpouseLink> i) {
      return i.Item;
    }

    /// <summary>
    /// Any stops at the first element: an empty Multimedia collection gives false and one item is
    /// enough for true.
    /// </summary>
    internal bool SourceHasMultimedia (Source s) {
      return s.Multimedia.Any ();
    }

    internal bool PersonHasMultimedia (Person p) {
      return p.Multimedia.Any ();
    }

    internal bool FactHasMultimedia (Fact f) {
      return f.Multimedia.Any ();
    }

    internal bool SpouseLinkHasMultimedia (SpouseLink r) {
      return r.Multimedia.Any ();
    }

    internal bool CitationHasMultimedia (Citation c) {
      return c.Multimedia.Any ();
    }

    internal bool AuthorHasMultimedia (Author a) {
      return a.Multimedia.Any ();
    }

    /// <summary>
    /// Runs the same test as the HasMultimedia group above, so each pair of methods gives the same
    /// result for the same input.
    /// </summary>
    internal bool SourceHasMediaAny (Source s) {
      return s.Multimedia.Any ();
    }

    internal bool PersonHasMediaAny (Person p) {
      return p.Multimedia.Any ();
    }

    internal bool FactHasMediaAny (Fact f) {
      return f.Multimedia.Any ();
    }

    internal bool SpouseLinkHasMediaAny (SpouseLink r) {
      return r.Multimedia.Any ();
    }

    internal bool CitationHasMediaAny (Citation c) {
      return c.Multimedia.Any ();
    }

    internal bool AuthorHasMediaAny (Author a) {
      return a.Multimedia.Any ();
    }

    internal Source IdentitySourceCopy (Source s) {
      return s;
    }

    internal Person IdentityPersonCopy (Person p) {
      return p;
    }

    internal Fact IdentityFactCopy (Fact f) {
      return f;
    }

    internal SpouseLink IdentitySpouseLinkCopy (SpouseLink r) {
      return r;
    }

    internal Citation IdentityCitation (Citation c) {
      return c;
    }

    internal Author IdentityAuthorCopy (Author a) {
      return a;
    }

    /// <summary>
    /// Starts the name-to-citation chain. PairPersonName keeps the person with each name,
    /// PairNameCitations expands each pair into citations, and NameLinkViewModel builds one model
    /// per pair and citation. A person with two names, each cited three times, yields six models,
    /// and a name with no citations yields none.
    /// </summary>
    internal IEnumerable<Name> PersonNames (Person p) {
      return p.Names.Names;
    }

    internal PersonNamePair<Person, Name> PairPersonName (Person p, Name n) {
      return new PersonNamePair<Person, Name> (p, n);
    }

    internal IEnumerable<Citation> PairNameCitations (PersonNamePair<Person, Name> a) {
      return a.n.Citations.Citations;
    }

    /// <summary>
    /// Only Person, Citation, Name and the LinkName type are set. Fact, Association and
    /// Relationship stay unset.
    /// </summary>
    internal LinkViewModel NameLinkViewModel (PersonNamePair<Person, Name> a, Citation c) {
      return new LinkViewModel {
        Person = a.p,
        Citation = c,
        LinkType = LinkType.LinkName,
        Name = a.n
      };
    }

    /// <summary>
    /// The facts of a person come from cxle, and the facts of a spouse link come from
    /// GetCoupleFacts. The link-building code reaches both through these accessors.
    /// </summary>
    internal IEnumerable<Fact> PersonFacts (Person p) {
      // The list comes back unfiltered, so ReadHidden, privacy and DidNotHappen rules apply only
      // if a caller adds the predicates above.
      return p.AllIndividualFacts;
    }

    internal PersonFactPair<Person, Fact> PairPersonFact (Person p, Fact f) {
      return new PersonFactPair<Person, Fact> (p, f);
    }

    internal IEnumerable<Citation> PairFactCitations (PersonFactPair<Person, Fact> a) {
      return a.f.Citations.Citations;
    }

    /// <summary>
    /// Produces one model per citation of a fact, typed LinkFact and carrying both the owning
    /// person and the fact.
    /// </summary>
    internal LinkViewModel FactLinkViewModel (PersonFactPair<Person, Fact> a, Citation c) {
      return new LinkViewModel {
        Person = a.p,
        Citation = c,
        LinkType = LinkType.LinkFact,
        Fact = a.f
      };
    }

    internal IEnumerable<Fact> PersonFactList (Person p) {
      return p.AllIndividualFacts;
    }

    internal PersonFactPair<Person, Fact> PairPersonFactAlt (Person p, Fact f) {
      return new PersonFactPair<Person, Fact> (p, f);
    }

    internal IEnumerable<Association> PairFactAssociations (PersonFactPair<Person, Fact> a) {
      return a.f.Associations;
    }

    /// <summary>
    /// The triple nests the person–fact pair instead of flattening it. AssociationLinkViewModel
    /// therefore reads p and f through daa() while reading the association directly.
    /// </summary>
    internal PersonFactAssociationPair<PersonFactPair<Person, Fact>, Association> TripleAssociation (PersonFactPair<Person, Fact> b, Association a) {
      return new PersonFactAssociationPair<PersonFactPair<Person, Fact>, Association> (b, a);
    }

    internal IEnumerable<Citation> TripleAssociationCitations (PersonFactAssociationPair<PersonFactPair<Person, Fact>, Association> a) {
      return a.a.Citations.Citations;
    }

    /// <summary>
    /// Person, Fact and Association are all filled, so the model records the whole path from the
    /// person through the fact to the cited association.
    /// </summary>
    internal LinkViewModel AssociationLinkViewModel (PersonFactAssociationPair<PersonFactPair<Person, Fact>, Association> a, Citation c) {
      return new LinkViewModel {
        Person = a.daa().p,
        Citation = c,
        LinkType = LinkType.LinkAssociation,
        Fact = a.daa().f,
        Association = a.a
      };
    }

    /// <summary>
    /// Spouse facts come from GetCoupleFacts(r) and not from a fact list on the link. The order
    /// of these facts is the order that call returns.
    /// </summary>
    internal IEnumerable<Fact> SpouseLinkFacts (SpouseLink r) {
      // SpouseLinkFactList, SpouseLinkFactsB and SpouseLinkFactsC make this same call, so every
      // spouse fact chain sees the same facts.
      return RelationshipTagging.SpouseRelationships2.GetCoupleFacts (r);
    }

    internal SpouseFactPair<SpouseLink, Fact> PairSpouseLinkFact (SpouseLink r, Fact f) {
      return new SpouseFactPair<SpouseLink, Fact> (r, f);
    }

    internal IEnumerable<Citation> PairSpouseFactCitations (SpouseFactPair<SpouseLink, Fact> a) {
      return a.f.Citations.Citations;
    }

    /// <summary>
    /// Person is set to Person1 of the link. Only Relationship leads to the other partner.
    /// </summary>
    internal LinkViewModel SpouseFactLinkViewModel (SpouseFactPair<SpouseLink, Fact> a, Citation c) {
      return new LinkViewModel {
        Person = a.r.Person1,
        Relationship = a.r,
        Citation = c,
        LinkType = LinkType.LinkFact,
        Fact = a.f
      };
    }

    internal IEnumerable<Fact> SpouseLinkFactList (SpouseLink r) {
      return RelationshipTagging.SpouseRelationships2.GetCoupleFacts (r);
    }

    internal SpouseFactPair<SpouseLink, Fact> PairSpouseLinkFactAlt (SpouseLink r, Fact f) {
      return new SpouseFactPair<SpouseLink, Fact> (r, f);
    }

    internal IEnumerable<Association> PairSpouseFactAssociations (SpouseFactPair<SpouseLink, Fact> a) {
      return a.f.Associations;
    }

    internal PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association> TripleSpouseAssociation (SpouseFactPair<SpouseLink, Fact> b, Association a) {
      return new PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association> (b, a);
    }

    internal IEnumerable<Citation> TripleSpouseAssociationCitations (PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association> a) {
      return a.a.Citations.Citations;
    }

    /// <summary>
    /// Unlike SpouseFactLinkViewModel, this leaves Person unset. The target is identified only by
    /// Relationship, Fact, Association and Citation.
    /// </summary>
    internal LinkViewModel SpouseAssociationLinkViewModel (PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association> a, Citation c) {
      return new LinkViewModel {
        Relationship = a.daa().r,
        Citation = c,
        LinkType = LinkType.LinkAssociation,
        Fact = a.daa().f,
        Association = a.a
      };
    }

    /// <summary>
    /// Builds one LinkPerson model per citation attached directly to the person, and no models for
    /// a person with no citations.
    /// </summary>
    internal IEnumerable<Citation> PersonCitations (Person p) {
      return p.Citations.Citations;
    }

    internal LinkViewModel PersonLinkViewModel (Person p, Citation c) {
      return new LinkViewModel () {
        Person = p,
        Citation = c,
        LinkType = LinkType.LinkPerson
      };
    }

    internal IEnumerable<Association> PersonAssociations (Person p) {
      return p.Associations;
    }

    internal PersonAssociationPair<Person, Association> PairPersonAssociation (Person p, Association a) {
      return new PersonAssociationPair<Person, Association> (p, a);
    }

    internal IEnumerable<Citation> PairPersonAssociationCitations (PersonAssociationPair<Person, Association> a) {
      return a.a.Citations.Citations;
    }

    internal LinkViewModel PersonAssociationLinkViewModel (PersonAssociationPair<Person, Association> a, Citation c) {
      return new LinkViewModel {
        Person = a.p,
        Citation = c,
        LinkType = LinkType.LinkAssociation,
        Association = a.a
      };
    }

    internal IEnumerable<Citation> SpouseLinkCitations (SpouseLink r) {
      return r.Citations.Citations;
    }

    /// <summary>
    /// Copies Person1 into Person as well as setting Relationship. The citation-free
    /// SpouseLinkLinkViewModelB sets Relationship alone.
    /// </summary>
    internal LinkViewModel SpouseLinkLinkViewModel (SpouseLink r, Citation c) {
      return new LinkViewModel () {
        Person = r.Person1,
        Citation = c,
        LinkType = LinkType.LinkRelationship,
        Relationship = r
      };
    }

    internal IEnumerable<Association> SpouseLinkAssociations (SpouseLink r) {
      return r.Associations;
    }

    internal SpouseAssociationPair<SpouseLink, Association> PairSpouseLinkAssociation (SpouseLink r, Association a) {
      return new SpouseAssociationPair<SpouseLink, Association> (r, a);
    }

    internal IEnumerable<Citation> PairSpouseLinkAssociationCitations (SpouseAssociationPair<SpouseLink, Association> a) {
      return a.a.Citations.Citations;
    }

    /// <summary>
    /// Sets Person from Person1 but not Relationship. SpouseAssociationLinkViewModelB does the
    /// reverse, setting Relationship and no Person.
    /// </summary>
    internal LinkViewModel SpouseLinkAssociationLinkViewModel (SpouseAssociationPair<SpouseLink, Association> a, Citation c) {
      return new LinkViewModel {
        Person = a.r.Person1,
        Citation = c,
        LinkType = LinkType.LinkAssociation,
        Association = a.a
      };
    }

    internal IEnumerable<Citation> PackagedFileCitations (PackagedFile m) {
      return m.Citations.Citations;
    }

    /// <summary>
    /// Person, Relationship and Fact stay unset. The packaged file and the citation are the only
    /// targets.
    /// </summary>
    internal LinkViewModel PackagedFileLinkViewModel (PackagedFile m, Citation c) {
      return new LinkViewModel () {
        PackagedFile = m,
        Citation = c,
        LinkType = LinkType.LinkPackagedFile
      };
    }

    /// <summary>
    /// A null model gives a null LinkType? instead of throwing, so lists containing null entries
    /// can be projected.
    /// </summary>
    internal LinkType? LinkTypeOrNull (LinkViewModel p) {
      return p?.LinkType;
    }

    /// <summary>
    /// Behaves the same as p?.ToString(): null in gives null out.
    /// </summary>
    internal string LinkViewModelText (LinkViewModel p) {
      if (p != null) {
        return p.ToString ();
      } else {
        return null;
      }
    }

    /// <summary>
    /// From here on the factories take no Citation. They build one model per name, fact,
    /// association or object rather than one per citation.
    /// </summary>
    internal IEnumerable<Name> PersonNameList (Person p) {
      return p.Names.Names;
    }

    internal LinkViewModel PersonNameLinkViewModel (Person p, Name n) {
      return new LinkViewModel () {
        Person = p,
        LinkType = LinkType.LinkName,
        Name = n
      };
    }

    internal IEnumerable<Fact> PersonFactsList (Person p) {
      return p.AllIndividualFacts;
    }

    /// <summary>
    /// A fact with ten citations gives ten models in FactLinkViewModel but just one here.
    /// </summary>
    internal LinkViewModel PersonFactLinkViewModel (Person p, Fact f) {
      return new LinkViewModel {
        Person = p,
        LinkType = LinkType.LinkFact,
        Fact = f
      };
    }

    internal IEnumerable<Fact> PersonFactsOnly (Person p) {
      return p.AllIndividualFacts;
    }

    internal PersonFactPair<Person, Fact> PairPersonFactB (Person p, Fact f) {
      return new PersonFactPair<Person, Fact> (p, f);
    }

    internal IEnumerable<Association> PairFactAssociationsB (PersonFactPair<Person, Fact> a) {
      return a.f.Associations;
    }

    /// <summary>
    /// Receives the person–fact pair directly instead of through a triple, because no citation step
    /// follows.
    /// </summary>
    internal LinkViewModel PersonFactAssociationLinkViewModel (PersonFactPair<Person, Fact> b, Association a) {
      return new LinkViewModel {
        Person = b.p,
        LinkType = LinkType.LinkAssociation,
        Fact = b.f,
        Association = a
      };
    }

    internal IEnumerable<Fact> SpouseLinkFactsB (SpouseLink r) {
      return RelationshipTagging.SpouseRelationships2.GetCoupleFacts (r);
    }

    /// <summary>
    /// Neither Person nor Citation is set. The link is identified by Relationship and Fact only.
    /// </summary>
    internal LinkViewModel SpouseFactLinkViewModelB (SpouseLink r, Fact f) {
      return new LinkViewModel {
        Relationship = r,
        LinkType = LinkType.LinkFact,
        Fact = f
      };
    }

    internal IEnumerable<Fact> SpouseLinkFactsC (SpouseLink r) {
      return RelationshipTagging.SpouseRelationships2.GetCoupleFacts (r);
    }

    internal SpouseFactPair<SpouseLink, Fact> PairSpouseFactC (SpouseLink r, Fact f) {
      return new SpouseFactPair<SpouseLink, Fact> (r, f);
    }

    internal IEnumerable<Association> PairSpouseFactAssociationsB (SpouseFactPair<SpouseLink, Fact> a) {
      return a.f.Associations;
    }

    /// <summary>
    /// Same fields as SpouseAssociationLinkViewModel apart from Citation, which stays unset.
    /// </summary>
    internal LinkViewModel SpouseFactAssociationLinkViewModel (SpouseFactPair<SpouseLink, Fact> b, Association a) {
      return new LinkViewModel {
        Relationship = b.r,
        LinkType = LinkType.LinkAssociation,
        Fact = b.f,
        Association = a
      };
    }

    internal IEnumerable<Association> PersonAssociationsB (Person p) {
      return p.Associations;
    }

    internal LinkViewModel PersonAssociationLinkViewModelB (Person p, Association a) {
      return new LinkViewModel {
        Person = p,
        Association = a,
        LinkType = LinkType.LinkAssociation
      };
    }

    /// <summary>
    /// Citation-free counterpart of PersonLinkViewModel, setting only Person and the LinkPerson
    /// type.
    /// </summary>
    internal LinkViewModel PersonLinkViewModelB (Person p) {
      return new LinkViewModel {
        Person = p,
        LinkType = LinkType.LinkPerson
      };
    }

    /// <summary>
    /// Leaves Person unset, whereas SpouseLinkLinkViewModel copies Person1 into it.
    /// </summary>
    internal LinkViewModel SpouseLinkLinkViewModelB (SpouseLink r) {
      return new LinkViewModel {
        LinkType = LinkType.LinkRelationship,
        Relationship = r
      };
    }

    internal IEnumerable<Association> SpouseLinkAssociationsB (SpouseLink r) {
      return r.Associations;
    }

    internal LinkViewModel SpouseAssociationLinkViewModelB (SpouseLink r, Association a) {
      return new LinkViewModel {
        Relationship = r,
        LinkType = LinkType.LinkAssociation,
        Association = a
      };
    }

    /// <summary>
    /// Builds one model per packaged file, whatever its number of citations.
    /// </summary>
    internal LinkViewModel PackagedFileLinkViewModelB (PackagedFile m) {
      return new LinkViewModel {
        PackagedFile = m,
        LinkType = LinkType.LinkPackagedFile
      };
    }

    /// <summary>
    /// Same logic as LinkViewModelText: null in gives null out.
    /// </summary>
    internal string LinkViewModelTextB (LinkViewModel p) {
      if (p != null) {
        return p.ToString ();
      } else {
        return null;
      }
    }

    internal bool PersonIsFlagged (Person p) {
      return IsEligibleObject (p);
    }

    /// <summary>
    /// Starts the note report chain. Notes are paired with their person, NoteHasText drops notes
    /// whose Text is null, empty or whitespace only, and NoteReportForPerson builds a row for each
    /// note that remains. The pair type is PersonNamePair, reused here with Note as its second
    /// argument.
    /// </summary>
    internal IEnumerable<Note> PersonNotes (Person p) {
      return p.Notes.Notes;
    }

    internal PersonNamePair<Person, Note> PairPersonNote (Person p, Note n) {
      return new PersonNamePair<Person, Note> (p, n);
    }

    /// <summary>
    /// For example, notes whose Text is "" or "   " both give false and are left out of the report.
    /// </summary>
    internal bool NoteHasText (PersonNamePair<Person, Note> a) {
      return !string.IsNullOrWhiteSpace (a.n.Text);
    }

    /// <summary>
    /// Name comes from PrimaryName.FullNamesFullSurname, so PrimaryName must be non-null. Type is
    /// the localized Type_Person resource, which labels every row from this chain as a person note.
    /// </summary>
    internal NoteReportViewModel NoteReportForPerson (PersonNamePair<Person, Note> a) {
      return new NoteReportViewModel {
        Note = a.n,
        Name = a.p.PrimaryName.FullNamesFullSurname,
        Type = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Person
      };
    }

    /// <summary>
    /// This returns the result of IsPersonVisible unchanged, without negating it.
    /// </summary>
    internal bool PersonPassesCheck (Person p) {
      return PersonVisibility.PrivacyFilter.IsPersonVisible (p);
    }

    /// <summary>
    /// Returns AllIndividualFacts unfiltered, like PersonFacts, PersonFactList, PersonFactsList and
    /// PersonFactsOnly, with PairPersonFactC pairing each fact with its person.
    /// </summary>
    internal IEnumerable<Fact> PersonFactsC (Person p) {
      return p.AllIndividualFacts;
    }

    internal PersonFactPair<Person, Fact> PairPersonFactC (Person p, Fact f) {
      return new PersonFactPair<Person, Fact> (p, f);
    }
  }
}
}
