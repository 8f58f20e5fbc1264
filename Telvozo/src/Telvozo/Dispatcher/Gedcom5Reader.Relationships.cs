using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.Dispatcher
{
	internal partial class Gedcom5Reader
   {
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static void CallSetter(object info)
      {
         DataCollection collection = (DataCollection)info;
         // loop through list of spouse and parent-child relationships
         foreach (CandidatePolicy family in _StatusThread)
         {
            ConfigurationParamWorker worker = new ConfigurationParamWorker();
            worker.interpreterRegistry = family;
            // do relationship: save individuals as members of a marriage
            Person husband = !m_ServerThread.ContainsKey((string)(InstantiateDistributedCallback(family) ?? string.Empty)) || GetDistributedParser(InstantiateDistributedCallback(family)) ? null : collection.PeopleCollection.Find(m_ServerThread[(string)InstantiateDistributedCallback(family)], null),
                    wife = !m_ServerThread.ContainsKey((string)(ForgotDistributedCallback(family) ?? string.Empty)) || GetDistributedParser(ForgotDistributedCallback(family)) ? null : collection.PeopleCollection.Find(m_ServerThread[(string)ForgotDistributedCallback(family)], null);
            // create a spot for the husband if he was not exported
            if (husband == null && CalculateDistributedCallback(family))
            {
               // A blank person stands in for a missing spouse so the children still get two
               // parents; this only happens when the family asks for placeholders.
               husband = new Person(string.Empty, string.Empty);
               DestroyDistributedExporter(ListDistributedExporter(husband), Gender.Male);
               collection.PeopleCollection.Add(husband);
            }
            // create a spot for the wife if she was not exported
            if (wife == null && CalculateDistributedCallback(family))
            {
               wife = new Person(string.Empty, string.Empty);
               DestroyDistributedExporter(ListDistributedExporter(wife), Gender.Female);
               collection.PeopleCollection.Add(wife);
            }
            if (husband != null && wife != null)
            {
               // The marriage kind is worked out in priority order: no family events means
               // Unmarried, then any divorce-type event wins over annulment, and only when every
               // event is of the engagement type does the kind become Engaged.
               SpouseModifier modifier = InvokeDistributedCallback(family) ? SpouseModifier.Engaged : SpouseModifier.Married;
               if (!((IEnumerable<Fact>)InterruptDistributedPool(family)).Any())
                  modifier = SpouseModifier.Unmarried;
               else if (((IEnumerable<Fact>)InterruptDistributedPool(family)).Any(ThreadRegistry._ParameterRegistry ?? (ThreadRegistry._ParameterRegistry = ThreadRegistry.m_ConnectionRegistry.QueryMap)))
                  modifier = SpouseModifier.Divorced;
               else if (((IEnumerable<Fact>)InterruptDistributedPool(family)).Any(ThreadRegistry.strategyRegistry ?? (ThreadRegistry.strategyRegistry = ThreadRegistry.m_ConnectionRegistry.ConcatMap)))
                  modifier = SpouseModifier.Annulled;
               else if (((IEnumerable<Fact>)InterruptDistributedPool(family)).All(ThreadRegistry.m_ImporterRegistry ?? (ThreadRegistry.m_ImporterRegistry = ThreadRegistry.m_ConnectionRegistry.InvokeMap)))
                  modifier = SpouseModifier.Engaged;
               // The relationship is recorded from both sides, each with its own role value, so
               // either spouse can be found from the other.
               CountDistributedCallback(husband, wife, family, info, modifier, VerifyDistributedParser(53702));
               CountDistributedCallback(wife, husband, family, info, modifier, VerifyDistributedParser(53714));
            }
            // check for the existence of the child
            foreach (ConfigInvocationClass child in family.Children)
            {
               if (m_ServerThread.ContainsKey((string)CalcDistributedCallback(child)))
               {
                  Person childPerson = collection.PeopleCollection.Find(m_ServerThread[(string)CalcDistributedCallback(child)], null);
                  if (childPerson != null)
                  {
                     // Each matching entry names an event on the child; when the child has that
                     // event, both parents' ids are attached to it so the event age can be tied to
                     // the right person, and a missing parent passes a null id.
                     IEnumerator<KeyValuePair<string, ConfigInvocationClass>> entries = watcherThread.Where(worker.infoRegistry ?? (worker.infoRegistry = worker.IncludeClass)).GetEnumerator();
                     try
                     {
                        while (ComputeDistributedParser(entries))
                        {
                           ValuePrototypeFilter filter = new ValuePrototypeFilter();
                           filter.m_IdentifierRegistry = entries.Current;
                           Fact fact = childPerson.AllIndividualFacts.FirstOrDefault(filter.UpdateClass);
                           if (fact == null)
                              continue;
                           RegisterDistributedCallback(fact, husband?.Id);
                           RevertDistributedCallback(fact, wife?.Id);
                        }
                     }
                     finally
                     {
                        // The enumerator is released in finally so it is disposed even if linking
                        // an event throws.
                        if (entries != null)
                           PushDistributedParser(entries);
                     }
                     string familyKey = (string)AssetDistributedMapping(family);
                     string childKey = (string)SearchDistributedParser(childPerson);
                     // The parent-child record is keyed by child id combined with family id, so a
                     // child who appears in two families keeps separate notes, proof and relation
                     // for each; with no record, notes start empty and proof and relation are
                     // empty strings.
                     ConfigInvocationClass childRecord = managerThread.ContainsKey((string)PatchDistributedExporter(childKey, familyKey)) ? managerThread[(string)PatchDistributedExporter(childKey, familyKey)] : null;
                     NoteCollection notes = (NoteCollection)(childRecord != null ? IncludeDistributedPool(childRecord) : new NoteCollection());
                     string proof = (string)(childRecord != null ? PrepareDistributedMapping(childRecord) : string.Empty);
                     string relation = (string)(childRecord != null ? ChangeDistributedMapping(childRecord) : string.Empty);
                     // A child counts as adopted if an adoption entry exists for this child and
                     // family, if the child record itself is flagged, or if the relation text
                     // matches; adoption is checked before natural, guardian and foster, so it
                     // wins when several apply.
                     bool adopted = watcherThread.ContainsKey((string)DefineDistributedExporter(childKey, VerifyDistributedParser(53536), familyKey)) || DefineDistributedMapping(child) || LoginDistributedParser(relation, VerifyDistributedParser(59616));
                     bool natural = watcherThread.ContainsKey((string)DefineDistributedExporter(childKey, VerifyDistributedParser(45636), familyKey)) || LoginDistributedParser(relation, VerifyDistributedParser(55682));
                     bool guardian = watcherThread.ContainsKey((string)DefineDistributedExporter(childKey, VerifyDistributedParser(59196), familyKey)) || LoginDistributedParser(relation, VerifyDistributedParser(59634));
                     bool foster = LoginDistributedParser(relation, VerifyDistributedParser(59652));
                     ParentChildModifier wifeModifier = ParentChildModifier.Natural,
                                         husbandModifier = wifeModifier;
                     if (adopted)
                     {
                        // When the adoption entry is missing the default value is used, which
                        // falls through to marking both parents adopted; one matching value
                        // restricts adoption to the wife only, another to the husband only.
                        string adoptedBy = (string)(watcherThread.ContainsKey((string)DefineDistributedExporter(childKey, VerifyDistributedParser(53536), familyKey)) ? DeleteDistributedMapping(watcherThread[(string)DefineDistributedExporter(childKey, VerifyDistributedParser(53536), familyKey)]) : VerifyDistributedParser(59668));
                        if (LoginDistributedParser(adoptedBy, VerifyDistributedParser(53714)))
                           wifeModifier = ParentChildModifier.Adopted;
                        else if (LoginDistributedParser(adoptedBy, VerifyDistributedParser(53702)))
                           husbandModifier = ParentChildModifier.Adopted;
                        else if (LoginDistributedParser(adoptedBy, VerifyDistributedParser(59668)))
                           husbandModifier = wifeModifier = ParentChildModifier.Adopted;
                        else
                           husbandModifier = wifeModifier = ParentChildModifier.Adopted;
                     }
                     else if (natural)
                        husbandModifier = wifeModifier = ParentChildModifier.Natural;
                     else if (guardian)
                        husbandModifier = wifeModifier = ParentChildModifier.Guardian;
                     else if (foster)
                        husbandModifier = wifeModifier = ParentChildModifier.Foster;
                     else
                     {
                        // With no adoption, natural, guardian or foster signal, each parent's bond
                        // comes from the child's own per-parent value, so husband and wife can end
                        // up with different kinds.
                        husbandModifier = StopDistributedMapping(PatchDistributedMapping(child));
                        wifeModifier = StopDistributedMapping(ConcatDistributedMapping(child));
                     }
                     // Proof status stays Blank unless the proof text matches one of the three
                     // known values; an empty proof from a missing record therefore leaves it
                     // Blank.
                     ParentChildStatus status = ParentChildStatus.Blank;
                     if (LoginDistributedParser(proof, VerifyDistributedParser(59680)))
                        status = ParentChildStatus.Challenged;
                     else if (LoginDistributedParser(proof, VerifyDistributedParser(59704)))
                        status = ParentChildStatus.Disproven;
                     else if (LoginDistributedParser(proof, VerifyDistributedParser(59726)))
                        status = ParentChildStatus.Proven;
                     // save the relationships
                     if (wife != null)
                        PostDistributedMapping(wife, childPerson, wifeModifier, family, status, notes);
                     if (husband != null)
                        PostDistributedMapping(husband, childPerson, husbandModifier, family, status, notes);
                  }
               }
            }
         }
		}
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static ParentChildModifier PushSetter(object first)
      {
         // A null record gives a null relation, which matches none of the values and so defaults
         // to Natural.
         string relation = first != null ? (string)CompareDistributedMapping(first) : null;
         if (LoginDistributedParser(relation, VerifyDistributedParser(59616)))
            return ParentChildModifier.Adopted;
         else if (LoginDistributedParser(relation, VerifyDistributedParser(55682)))
            return ParentChildModifier.Natural;
         else if (LoginDistributedParser(relation, VerifyDistributedParser(59634)))
            return ParentChildModifier.Guardian;
         else if (LoginDistributedParser(relation, VerifyDistributedParser(59652)))
            return ParentChildModifier.Foster;
         // Any relation text that is not recognised is treated as a natural bond.
         return ParentChildModifier.Natural;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static void InsertSetter(object person, object spouse, object family, object dataCollection, SpouseModifier modifier, object role)
      {
         ServerRegistry registry = new ServerRegistry();
         registry.databaseRegistry = (string)role;
         // Notes that belong to this person within this family are looked up by person id combined
         // with family id; when none exist an empty collection is used.
         NoteCollection familyNotes = productThread.ContainsKey((string)PatchDistributedExporter(SearchDistributedParser(person), AssetDistributedMapping(family)))
            ? (NoteCollection)IncludeDistributedPool(productThread[(string)PatchDistributedExporter(SearchDistributedParser(person), AssetDistributedMapping(family))])
            : new NoteCollection();
         IEnumerator<Fact> facts = ((IEnumerable<Fact>)InterruptDistributedPool(family)).Where(ThreadRegistry.authenticationRegistry ?? (ThreadRegistry.authenticationRegistry = ThreadRegistry.m_ConnectionRegistry.WriteMap)).GetEnumerator();
         try
         {
            while (ComputeDistributedParser(facts))
            {
               Fact fact = facts.Current;
               AgeAtEvent age = fact.Ages.FirstOrDefault(registry.advisorRegistry ?? (registry.advisorRegistry = registry.CallClass));
               // If the event already has an age entry for this role, it is simply pointed at this
               // person; otherwise a new age entry is added, so each selected event ends up with
               // an age for this spouse.
               if (age != null && LoginDistributedParser(CallDistributedMapping(age), registry.databaseRegistry))
               {
                  MapDistributedMessage(age, SearchDistributedParser(person));
                  continue;
               }
               AgeAtEvent newAge = new AgeAtEvent();
               MapDistributedMessage(newAge, SearchDistributedParser(person));
               fact.Ages.Add(newAge);
            }
         }
         finally
         {
            if (facts != null)
               PushDistributedParser(facts);
         }
         // put in the spouse relationship
         SpouseRelationship relationship = (SpouseRelationship)CreateDistributedMapping(person, spouse);
         // Family data is copied only when the relationship is first created, so the second call
         // for the same couple does not duplicate facts, notes, media, authors or citations.
         if (relationship == null)
         {
            relationship = new SpouseRelationship((Person)spouse, modifier);
            ((Person)person).Relationships.Add(relationship);
            Telvozo.Mocks.CollectionHelpers.AddItems<Fact>((ICollection<Fact>)InterruptDistributedMapping(relationship), (IEnumerable<Fact>)PublishDistributedPool(family));
            Telvozo.Mocks.CollectionHelpers.AddItems<Fact>((ICollection<Fact>)PublishDistributedMapping(relationship), (IEnumerable<Fact>)InterruptDistributedPool(family));
            Telvozo.Mocks.CollectionHelpers.AddItems<Note>(((NoteCollection)IncludeDistributedPool(relationship)).Notes, ((NoteCollection)IncludeDistributedPool(family)).Notes);
            OrderDistributedMapping(AddDistributedMapping(relationship), CalcDistributedMapping(InsertDistributedMapping(family)));
            CloneDistributedMapping(AddDistributedMapping(relationship), CancelDistributedMapping(InsertDistributedMapping(family)));
            Telvozo.Mocks.CollectionHelpers.AddItems<string>(relationship.Multimedia, ((ObjectWithMultimediaItemBase)family).Multimedia);
            relationship.NumberOfChildren = ((CandidatePolicy)family).NumberOfChildren;
            Telvozo.Mocks.CollectionHelpers.AddItems<Note>(((NoteCollection)EnableDistributedMapping(relationship)).Notes, familyNotes.Notes);
            // The list is copied with ToList because new keys are added to the same dictionary
            // inside the loop.
            foreach (KeyValuePair<string, string> pair in baseThread.ToList())
            {
               // Keys are split on '|' and only those whose first part is this family's id are
               // copied under the new relationship's id; existing keys are not overwritten.
               if (!LoginDistributedParser(((object[])RestartDistributedMapping(pair.Key, new[] { '|' }))[0], SearchDistributedParser(family)))
                  continue;
               string key = (string)DefineDistributedExporter(SearchDistributedParser(relationship), VerifyDistributedParser(40724), pair.Value);
               if (!baseThread.ContainsKey(key))
                  baseThread.Add(key, pair.Value);
            }
            relationship.Authors.AddRange(((CandidatePolicy)family).Authors);
            // Citations are copied only when the family's citation collection passes the check.
            if (AwakeDistributedMapping(AddDistributedPool(family)))
               Telvozo.Mocks.CollectionHelpers.AddItems<Citation>(((CitationCollection)MoveDistributedMapping(relationship)).Citations, ((CitationCollection)AddDistributedPool(family)).Citations);
            ReflectDistributedPool(relationship, ValidateDistributedPool(family));
         }
		}
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static void TestSetter(object parent, object child, ParentChildModifier modifier, object family, ParentChildStatus status, object notes)
      {
         // A person is never linked as their own parent or child.
         if (parent == child)
            return;
         // put in the child relationship
         ChildRelationship childRelationship = new ChildRelationship((Person)child, modifier);
         ReflectDistributedPool(childRelationship, ValidateDistributedPool(family));
         ((Person)parent).Relationships.Add(childRelationship);
         ParentRelationship parentRelationship = new ParentRelationship((Person)parent, modifier);
         ReflectDistributedPool(parentRelationship, ValidateDistributedPool(family));
         // Proof status and the parent-child notes are stored only on the parent link, not on the
         // child link.
         ListDistributedMapping(parentRelationship, status);
         Telvozo.Mocks.CollectionHelpers.AddItems<Note>(((NoteCollection)DestroyDistributedMapping(parentRelationship)).Notes, ((NoteCollection)notes).Notes);
         ((Person)child).Relationships.Add(parentRelationship);
      }
	}
}
