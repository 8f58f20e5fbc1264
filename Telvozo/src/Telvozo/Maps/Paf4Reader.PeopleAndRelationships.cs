/*
 * Turns the person and family rows held by Paf4Reader into the tree's people and relationships.
 * PrepareParameter must run first. It builds a Person for each person row whose gender value is
 * recognised and records that person in m_ConfigService under the row's 1-based number. It then
 * sets the home and current person: the mapped person for the number ValidateVal returns,
 * otherwise the first mapped person, or null when no row was kept. DefineParameter walks the
 * family rows and resolves partners and children through that map. It links them through
 * RegisterParameter for partners and PublishParameter for parents and children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;

namespace Telvozo.Maps
{
    /// <summary>Data gathering and processing logic of the application.</summary>
    internal partial class Paf4Reader
    {
        #region FillData

        /// <summary>
        /// Creates people from the person rows, keyed by their row number, and sets the home and current person.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PrepareParameter(List<Fact> facts)
        {
            // One context object serves the whole call. It holds the facts list and the row
            // counter, and caches the delegates bound to its methods so each delegate is built
            // once per call rather than once per row.
            ProcessPredicateProperty context = new ProcessPredicateProperty();

            context.facts = facts;
// The counter is incremented at the top of every row, before any skip, so it always equals the
// row's 1-based position in _MapperService. The infoService index, the m_ConfigService key and
// RecordIdentifier all rely on that position.
context.policyDispatcher = 0;

            // Maps row number to Person.Id, with capacity pre-sized to four times the row count.
            // DefineParameter finds people only through this map, so a row skipped here is
            // unreachable from family rows.
            m_ConfigService = new Dictionary<int, string>(_MapperService.Count * 4);

            foreach (var row in _MapperService)
            {
                context.policyDispatcher++;
                var person = new Person();

                // The gender value must equal one of three fixed values; any other value drops the
                // row.
                var gender = row.QueryVal();
                if (gender == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25446))
                {
                    person.Biology.Gender = Gender.Male;
                }
                else if (gender == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(42798))
                {
                    person.Biology.Gender = Gender.Female;
                }
                else if (gender == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73068))
                {
                    person.Biology.Gender = Gender.NotYetKnown;
                }
                else
                {
                    // The skip comes after the increment, so later rows keep their positions. For
                    // example, if row 2 is skipped, row 3 is still key 3 and still reads
                    // infoService[2].
                    continue;
                }

                // infoService is read as a list parallel to _MapperService. For the third row the
                // counter is 3 and the index is 2. This entry supplies the prefix, nickname, extra
                // names, cause of death, baptism place, multimedia and address.
                ExceptionAlgo ldsDataRow = infoService[context.policyDispatcher - 1];
                
                // The primary name combines values from both rows.
                var name = new Name
                {
                    IsInitialized = false,
                    Names = row.RateVal(),
                    Surname = row.Surname,
                    Prefix = ldsDataRow.ReadMapping(),
                    Suffix = row.CloneVal(),
                    Nickname = ldsDataRow.Nickname,
                    IsPrimary = true,
                };

                // IsInitialized stays false while the initializer assigns the other properties and
                // is switched on only afterwards; the extra names below follow the same pattern.
                name.IsInitialized = true;
                // VerifyParameter turns the LoginToken value into citations, which are appended to
                // the primary name.
                Mocks.CollectionHelpers.AddItems(name.Citations.Citations, VerifyParameter(row.LoginToken()));
                person.Names.Names.Add(name);

                // A Married name is added only when CallMapping returns non-blank text; a blank or
                // whitespace value adds nothing.
                if (!string.IsNullOrWhiteSpace(ldsDataRow.CallMapping()))
                {
                    var marriedName = new Name
                    {
                        IsInitialized = false,
                        Names = ldsDataRow.CallMapping(),
                        NameType = NameType.Married,
                    };
                    marriedName.IsInitialized = true;
                    person.Names.Names.Add(marriedName);
                }

                // The same rule applies to CancelMapping, whose text becomes an Aka name.
                if (!string.IsNullOrWhiteSpace(ldsDataRow.CancelMapping()))
                {
                    var marriedName = new Name
                    {
                        IsInitialized = false,
                        Names = ldsDataRow.CancelMapping(),
                        NameType = NameType.Aka,
                    };
                    marriedName.IsInitialized = true;
                    person.Names.Names.Add(marriedName);
                }

                person.LastSaved = row.QueryToken();

                // A custom id is stored only when non-blank, with a fixed type value.
                if (!string.IsNullOrWhiteSpace(row.CustomId))
                {
                    person.CustomIds.Add(new CustomUniqueId() { Id = row.CustomId, Type = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73074) });
                }

                person.AncestralFileNumber = row.RateToken();
                // The identifier is the counter as text, for example "3" for the third row, so it
                // matches this person's key in m_ConfigService.
                person.RecordIdentifier = context.policyDispatcher.ToString();

                // The attribute fact exists only when TestMapping returns non-blank text, which
                // becomes its Details.
                if (!string.IsNullOrWhiteSpace(ldsDataRow.TestMapping()))
                {
                    var attributeFact = new Fact
                    {
                        FactType = FactType.Attribute,
                        Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73118),
                        IsPrimary = true,
                    };
                    
                    attributeFact.Details = ldsDataRow.TestMapping();
                    person.Facts.Add(attributeFact);
                }

                // Birth and death are always filled, even from empty values, while the optional
                // events below are guarded by RemoveParameter.
                person.Birth.FactDate = CustomizeParameter(row.BirthDate);
                person.Birth.PlaceDetails.Description = row.BirthPlace;
                Mocks.CollectionHelpers.AddItems(person.Birth.Citations.Citations, VerifyParameter(row.SetToken()));

                person.Death.FactDate = CustomizeParameter(row.DeathDate);
                person.Death.PlaceDetails.Description = row.DeathPlace;
                Mocks.CollectionHelpers.AddItems(person.Death.Citations.Citations, VerifyParameter(row.DefineToken()));
                person.Death.Cause = ldsDataRow.CheckMapping();

                // IsLiving is cleared when RemoveParameter returns true for the death values or
                // for the trio that feeds the fact built further down; otherwise it keeps the
                // value Person gives it.
                if (RemoveParameter(row.DeathDate, row.DeathPlace, row.DefineToken(), "") || RemoveParameter(row.ExcludeToken(), row.ManageToken(), row.VerifyToken(), ""))
                {
                    person.IsLiving = false;
                }

                // Each optional event follows one pattern: its date, place and source values go to
                // RemoveParameter with an empty fourth argument, and the fact is built only when
                // that returns true.
                if (RemoveParameter(row.RunToken(), row.PopToken(), row.ConnectToken(), ""))
                {
                    var relationFact = new Fact
                    {
                        FactType = FactType.Individual,
                        Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(53478),
                        IsPrimary = true,
                    };
                    relationFact.FactDate = CustomizeParameter(row.RunToken());
                    relationFact.PlaceDetails.Description = row.PopToken();
                    Mocks.CollectionHelpers.AddItems(relationFact.Citations.Citations, VerifyParameter(row.ConnectToken()));
                    person.Facts.Add(relationFact);
                }

                if (RemoveParameter(row.ExcludeToken(), row.ManageToken(), row.VerifyToken(), ""))
                {
                    var occupationFact = new Fact
                    {
                        FactType = FactType.Individual,
                        Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(53560),
                        IsPrimary = true,
                    };

                    occupationFact.FactDate = CustomizeParameter(row.ExcludeToken());
                    occupationFact.PlaceDetails.Description = row.ManageToken();

                    Mocks.CollectionHelpers.AddItems(occupationFact.Citations.Citations, VerifyParameter(row.VerifyToken()));
                    person.Facts.Add(occupationFact);
                }

                if (RemoveParameter(row.UpdateToken(), row.InsertToken(), row.DeleteToken(), ""))
                {
                    var ldsFact = new LDSEndowmentFact
                    {
                        FactType = FactType.LDS,
                        Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59184),
                        IsPrimary = true,
                    };

                    ldsFact.FactDate = CustomizeParameter(row.UpdateToken());
                    // The temple code comes from CheckSupportedIdentifier on the place value. The
                    // status is the result of CollectSupportedIdentifier, given the Month of the
                    // same date and Blank, cast to the enum.
                    ldsFact.TempleCode = global::MyFamilyTree.Identifiers.Paf2Reader.CheckSupportedIdentifier(row.InsertToken());
                    ldsFact.EndowmentDateStatus = (LDSEndowmentDateStatus)global::MyFamilyTree.Identifiers.Paf2Reader.CollectSupportedIdentifier(row.UpdateToken().Month, LDSEndowmentDateStatus.Blank);
                    Mocks.CollectionHelpers.AddItems(ldsFact.Citations.Citations, VerifyParameter(row.DeleteToken()));
                    
                    person.LDSFacts.Add(ldsFact);
                }

                if (RemoveParameter(row.RemoveToken(), row.CollectToken(), row.InterruptToken(), ""))
                {
                    var ldsFact = new LDSBaptismFact
                    {
                        FactType = FactType.LDS,
                        Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59140),
                        IsPrimary = true,
                    };

                    ldsFact.FactDate = CustomizeParameter(row.RemoveToken());
                    ldsFact.TempleCode = global::MyFamilyTree.Identifiers.Paf2Reader.CheckSupportedIdentifier(row.CollectToken());
                    // Unlike the endowment, the baptism fact also takes a place description from
                    // the supplement row.
                    ldsFact.PlaceDetails.Description = ldsDataRow.FindMapping();
                    ldsFact.BaptismDateStatus = (LDSBaptismDateStatus)global::MyFamilyTree.Identifiers.Paf2Reader.CollectSupportedIdentifier(row.RemoveToken().Month, LDSBaptismDateStatus.Blank);
                    Mocks.CollectionHelpers.AddItems(ldsFact.Citations.Citations, VerifyParameter(row.InterruptToken()));

                    person.LDSFacts.Add(ldsFact);
                }

                // The `??` assignments create each delegate on first use and reuse it afterwards:
                // the filter is bound to this call's context, and the projection to the shared
                // AdapterDispatcher instance. ToList runs the query once, so both SelectMany calls
                // below read the same list.
                var familyIdsForChildId = _RefService.Where(context._RegistryDispatcher ?? (context._RegistryDispatcher = new Func<KeyValuePair<string, string>, bool>(context.IncludeSerializer))).Select(AdapterDispatcher._ProccesorDispatcher ?? (AdapterDispatcher._ProccesorDispatcher = new Func<KeyValuePair<string, string>, string>(AdapterDispatcher.m_FilterDispatcher.CancelSerializer))).ToList();
                // Each matching id is expanded into ordinary facts for Facts and, through a second
                // method, into facts for LDSFacts.
                Mocks.CollectionHelpers.AddItems(person.Facts, familyIdsForChildId.SelectMany(context._EventDispatcher ?? (context._EventDispatcher = new Func<string, IEnumerable<Fact>>(context.UpdateSerializer))));
                Mocks.CollectionHelpers.AddItems(person.LDSFacts, familyIdsForChildId.SelectMany(context.clientDispatcher ?? (context.clientDispatcher = new Func<string, IEnumerable<Fact>>(context.CallSerializer))));

                // A fresh Story replaces any existing one; its text comes from FillParameter on
                // Note. FlushParameter receives the supplement row's multimedia together with the
                // person.
                person.Story = new Story();
                person.Story.ImportText = FillParameter(row.Note);
                FlushParameter(ldsDataRow.Multimedia, person);

                person.ContactAddress = ManageParameter(ldsDataRow.CustomizeMapping());

                // The person is mapped and stored only after all facts are attached. Keys come
                // from the counter, which differs on every row, so Add never meets a duplicate
                // key.
                m_ConfigService.Add(context.policyDispatcher, person.Id);
                ((DataCollection)m_ProductService).PeopleCollection.Add(person);
            }

            ((DataCollection)m_ProductService).FamilyProperties.HomePersonId = m_ConfigService.ContainsKey(((RefAnnotationMock)m_ParserService).ValidateVal()) ? m_ConfigService[((RefAnnotationMock)m_ParserService).ValidateVal()] : m_ConfigService.FirstOrDefault().Value;
            ((DataCollection)m_ProductService).FamilyProperties.CurrentPersonId = ((DataCollection)m_ProductService).FamilyProperties.HomePersonId;
        }

        /// <summary>
        /// Builds partner relationships, placeholder partners, children's parent links and child
        /// sealings from the family rows, reading people only through m_ConfigService;
        /// PrepareParameter must already have filled that map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DefineParameter(List<Fact> facts)
        {
            DispatcherSchemaDeSerializer context = new DispatcherSchemaDeSerializer();

            context.facts = facts;
// Unlike PrepareParameter, this counter advances only for family rows that are kept.
context.valueDispatcher = 0;
            foreach (var row in tagService)
            {
                // A row with both partner numbers at 0 is skipped entirely, children included.
                if (row.ComputeToken() != 0 || row.SetupStatus() != 0)
                {
                    context.valueDispatcher++;

                    // A partner is null when its number is 0 or has no key in m_ConfigService, for
                    // example when it points at a person row that was skipped.
                    var husband = m_ConfigService.ContainsKey(row.ComputeToken()) && row.ComputeToken() != 0 ? ((DataCollection)m_ProductService).PeopleCollection.Find(m_ConfigService[row.ComputeToken()], null) : null;
                    var wife = m_ConfigService.ContainsKey(row.SetupStatus()) && row.SetupStatus() != 0 ? ((DataCollection)m_ProductService).PeopleCollection.Find(m_ConfigService[row.SetupStatus()], null) : null;

                    // These lists are shared by both partners; the LDS list is typed List<LDSFact>
                    // and passes as IEnumerable<Fact> through interface covariance.
                    var commonFacts = new List<Fact>();
                    var ldsCommonFacts = new List<LDSFact>();
                    if (RemoveParameter(row.PostStatus(), row.ResolveStatus(), row.AddStatus(), ""))
                    {
                        var relationFact = new Fact
                        {
                            FactType = FactType.Family,
                            Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(52838),
                            IsPrimary = true,
                        };
                        relationFact.FactDate = CustomizeParameter(row.PostStatus());
                        relationFact.PlaceDetails.Description = row.ResolveStatus();
                        Mocks.CollectionHelpers.AddItems(relationFact.Citations.Citations, VerifyParameter(row.AddStatus()));
                        commonFacts.Add(relationFact);
                    }
                    // The sealing follows the RemoveParameter pattern but goes into the LDS list
                    // rather than commonFacts.
                    if (RemoveParameter(row.RegisterStatus(), row.MoveStatus(), row.SearchStatus(), ""))
                    {
                        var ldsFact = new LDSSpouseSealingFact
                        {
                            FactType = FactType.FamilyLDS,
                            Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(29274),
                        };
                        ldsFact.FactDate = CustomizeParameter(row.RegisterStatus());
                        ldsFact.TempleCode = global::MyFamilyTree.Identifiers.Paf2Reader.CheckSupportedIdentifier(row.MoveStatus());
                        ldsFact.SpouseSealingDateStatus = (LDSSpouseSealingDateStatus)global::MyFamilyTree.Identifiers.Paf2Reader.CollectSupportedIdentifier(row.RegisterStatus().Month, LDSSpouseSealingDateStatus.Blank);
                        Mocks.CollectionHelpers.AddItems(ldsFact.Citations.Citations, VerifyParameter(row.SearchStatus()));
                        ldsCommonFacts.Add(ldsFact);
                    }

                    // The family ids found here are expanded into facts that join commonFacts, so
                    // they also count in the status decision below.
                    var matchingFamilyIds = _RefService.Where(context._DicDispatcher ?? (context._DicDispatcher = new Func<KeyValuePair<string, string>, bool>(context.TestSerializer))).Select(AdapterDispatcher.recordDispatcher ?? (AdapterDispatcher.recordDispatcher = new Func<KeyValuePair<string, string>, string>(AdapterDispatcher.m_FilterDispatcher.CalculateSerializer))).ToList();
                    commonFacts.AddRange(matchingFamilyIds.SelectMany(context._ListenerDispatcher ?? (context._ListenerDispatcher = new Func<string, IEnumerable<Fact>>(context.ListSerializer))));

                    // A missing partner becomes an unnamed placeholder with the matching gender,
                    // added to the collection, so every kept row has two partners to link.
                    if (husband == null)
                    {
                        husband = new Person(string.Empty, string.Empty) { Biology = { Gender = Gender.Male } };
                        ((DataCollection)m_ProductService).PeopleCollection.Add(husband);
                    }
                    if (wife == null)
                    {
                        wife = new Person(string.Empty, string.Empty) { Biology = { Gender = Gender.Female } };
                        ((DataCollection)m_ProductService).PeopleCollection.Add(wife);
                    }

                    // Order matters. No facts gives Unmarried. Otherwise a fact passing
                    // CollectSerializer, or the fixed CloneToken value, gives Divorced even if
                    // another fact would give Annulled. Next a fact passing ReadSerializer gives
                    // Annulled. Failing those, Engaged applies only when every fact passes
                    // InstantiateSerializer, and Current stays otherwise.
                    var modifier = SpouseModifier.Current;
                    if (!commonFacts.Any())
                    {
                        modifier = SpouseModifier.Unmarried;
                    }
                    else if (commonFacts.Any(AdapterDispatcher._TemplateDispatcher ?? (AdapterDispatcher._TemplateDispatcher = new Func<Fact, bool>(AdapterDispatcher.m_FilterDispatcher.CollectSerializer))) || row.CloneToken() == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(51194))
                    {
                        modifier = SpouseModifier.Divorced;
                    }
                    else if (commonFacts.Any(AdapterDispatcher.m_ObserverDispatcher ?? (AdapterDispatcher.m_ObserverDispatcher = new Func<Fact, bool>(AdapterDispatcher.m_FilterDispatcher.ReadSerializer))))
                    {
                        modifier = SpouseModifier.Annulled;
                    }
                    else if (commonFacts.Any())
                    {
                        if (commonFacts.All(AdapterDispatcher._DefinitionDispatcher ?? (AdapterDispatcher._DefinitionDispatcher = new Func<Fact, bool>(AdapterDispatcher.m_FilterDispatcher.InstantiateSerializer))))
                        {
                            modifier = SpouseModifier.Engaged;
                        }
                    }

                    // The call runs in both directions with the partners swapped and a different
                    // key value each time, giving each partner a relationship that points at the
                    // other.
                    RegisterParameter(husband, wife, commonFacts, ldsCommonFacts, modifier, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(53702));
                    RegisterParameter(wife, husband, commonFacts, ldsCommonFacts, modifier, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(53714));

                    // The filtered children are copied with ToList before any relationship
                    // changes.
                    foreach (AlgoSchemaDeSerializer child in containerService.Where(context._CustomerDispatcher ?? (context._CustomerDispatcher = new Func<AlgoSchemaDeSerializer, bool>(context.DeleteSerializer))).ToList())
                    {
                        // A child number must be positive and mapped; other entries are ignored.
                        if (child.DeleteStatus() > 0 && m_ConfigService.ContainsKey(child.DeleteStatus()))
                        {
                            var childPerson = ((DataCollection)m_ProductService).PeopleCollection.Find(m_ConfigService[child.DeleteStatus()], null);
                            if (childPerson != null)
                            {
                                var modifier2 = ParentChildModifier.Natural;
                                // The child Type is compared with two fixed values to choose
                                // Adopted or Guardian; anything else stays Natural.
                                if (child.Type == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73136))
                                {
                                    modifier2 = ParentChildModifier.Adopted;
                                }
                                else if (child.Type == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73142))
                                {
                                    modifier2 = ParentChildModifier.Guardian;
                                }

                                // Both parents are linked, placeholders included, with the same
                                // modifier.
                                PublishParameter(husband, childPerson, modifier2);
                                PublishParameter(wife, childPerson, modifier2);

                                // A child sealing is attached to the child, not to either parent.
                                if (RemoveParameter(child.DestroyStatus(), child.SelectStatus(), child.LoginStatus(), ""))
                                {
                                    var ldsFact = new LDSChildSealingFact
                                    {
                                        FactType = FactType.LDS,
                                        Tag = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59196),
                                        IsPrimary = true,
                                    };

                                    ldsFact.FactDate = CustomizeParameter(child.DestroyStatus());
                                    ldsFact.TempleCode = global::MyFamilyTree.Identifiers.Paf2Reader.CheckSupportedIdentifier(child.SelectStatus());
                                    ldsFact.ChildSealingDateStatus = (LDSChildSealingDateStatus)global::MyFamilyTree.Identifiers.Paf2Reader.CollectSupportedIdentifier(child.DestroyStatus().Month, LDSChildSealingDateStatus.Blank);
                                    childPerson.LDSFacts.Add(ldsFact);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an age entry for this person into each filtered fact, then gives person a spouse
        /// relationship carrying the shared facts and LDS facts, unless one to spouse already
        /// exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterParameter(object person, object spouse, IEnumerable<Fact> facts, IEnumerable<Fact> ldsFacts, SpouseModifier modifier, object spouseKey)
        {
            AttrInvocationClass context = new AttrInvocationClass();

            // spouseKey must be a string; any other non-null type makes the cast throw
            // InvalidCastException.
            context.m_SetterDispatcher = (string)spouseKey;
            // An array is reused as given; a list is copied with ToArray. The copy holds the same
            // Fact objects, so Ages edits and the facts added below are shared by both partners'
            // relationships.
            var commonFacts = (facts as Fact[]) ?? facts.ToArray();
            foreach (var marriageFact in commonFacts.Where(AdapterDispatcher.decoratorDispatcher ?? (AdapterDispatcher.decoratorDispatcher = new Func<Fact, bool>(AdapterDispatcher.m_FilterDispatcher.InterruptSerializer))))
            {
                // The cached predicate picks the first matching age entry. If its PersonId equals
                // the key, it is rewritten to this person's Id; otherwise a new entry for this
                // person is appended.
                var age = marriageFact.Ages.FirstOrDefault(context.m_ComparatorDispatcher ?? (context.m_ComparatorDispatcher = new Func<AgeAtEvent, bool>(context.CompareSerializer)));
                if (age != null && age.PersonId == context.m_SetterDispatcher)
                {
                    age.PersonId = ((ObjectBase)person).Id;
                }
                else
                {
                    marriageFact.Ages.Add(new AgeAtEvent() { PersonId = ((ObjectBase)person).Id });
                }
            }

            // The relationship is added only when none exists for this spouse, so a repeated pair
            // gains no second relationship, though the age step above still runs.
            if (((Person)person).GetSpouseRelationship((Person)spouse) == null)
            {
                var relationship = new SpouseRelationship((Person)spouse, modifier);
                ((Person)person).Relationships.Add(relationship);
                Mocks.CollectionHelpers.AddItems(relationship.Facts, commonFacts);
                Mocks.CollectionHelpers.AddItems(relationship.LDSFacts, ldsFacts);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PublishParameter(object parent, object child, ParentChildModifier modifier)
        {
            // Null people and a person linked to themself are ignored.
            if (parent == null || child == null || parent == child)
            {
                return;
            }

            ParentRelationship relationship = null;
            // When ConcatSupportedParam returns false, the parent gets a ChildRelationship and a
            // ParentRelationship is prepared for the child, both with the same modifier.
            if (!ConcatSupportedParam())
            {
                ((Person)parent).Relationships.Add(new ChildRelationship((Person)child, modifier));
                relationship = new ParentRelationship((Person)parent, modifier);
            }

            ((Person)child).Relationships.Add(relationship);
        }
        #endregion FillData
    }
}
