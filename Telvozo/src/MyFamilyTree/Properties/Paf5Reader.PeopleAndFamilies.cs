/*
 * Imports people and families into the shared DataCollection in two passes. LogoutItem walks
 * m_ExpressionService and builds one Person per accepted record, with names, events, LDS
 * ordinances, custom facts, story text, media and citations. It records each record number's
 * person Id in _DicService. DestroyItem must run afterwards: it walks proccesorService, finds
 * spouses and children through that map, adds placeholder spouses where needed, picks a spouse
 * modifier from the family events, and links everyone through AssetItem and StopItem. Per-record
 * text values come from m_TemplateService through CreateItem, keyed by the same running record
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.Extensions;
using Telvozo.MyFamilyTree;
using Telvozo.Dispatcher;
using MyFamilyTree.Workers;
using MyFamilyTree.Messages;
using Telvozo.Mocks;

namespace MyFamilyTree.Properties
{
    internal partial class Paf5Reader
    {
        /// <summary>
        /// Create individual entries that will be used to build the record from
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LogoutItem(List<Fact> setup)
        {
            // The factory carries the running record number and the fact definitions to the
            // ReflectVal, PostVal and PopVal delegates used for custom facts below, so
            // paramsFactory must be current before those delegates run.
            StateFactory factory = new StateFactory();
            factory.facts = setup;
            factory.paramsFactory = 0;
            // Maps each record number to the Id of the person imported from it. DestroyItem relies
            // on this map to resolve spouses and children, and the home person is chosen from it
            // after the loop.
            _DicService = new Dictionary<int, string>(m_ExpressionService.Count * 4);
            foreach (var item in m_ExpressionService)
            {
                Person indiv = new Person();
                // The counter advances before the gender check, so a skipped record still uses up
                // its number and numbering stays tied to position in m_ExpressionService. For
                // example, if the third record is skipped, the fourth record is read with number
                // 4, not 3.
                factory.paramsFactory++;
                // Only three codes are imported. Any other value reaches continue, so that record
                // gets no person and no map entry, and a family that refers to its number later
                // finds nothing.
                switch (item.InvokeRef())
                {
                    case string code when code == GlobalRes.CustomerCustomer.Unkn: indiv.Biology.Gender = Gender.Male; break;
                    case string code when code == GlobalRes.CustomerCustomer.Broker: indiv.Biology.Gender = Gender.Female; break;
                    case string code when code == GlobalRes.CustomerCustomer.PostOrders: indiv.Biology.Gender = Gender.NotYetKnown; break;
                    default: continue;
                }
                // CreateItem returns null when the (record, 11) key is missing, so a custom id is
                // added only when a non-blank value was stored.
                string no = CreateItem(factory.paramsFactory, 11);
                if (!string.IsNullOrWhiteSpace(no))
                {
                    indiv.CustomIds.Add(new CustomUniqueId()
                    {
                        Id = no,
                        Type = GlobalRes.CustomerCustomer.Identifier
                    });
                }
                indiv.AncestralFileNumber = CreateItem(factory.paramsFactory, 10);
                indiv.RecordIdentifier = factory.paramsFactory.ToString();

                // The Id is replaced only when LogoutList accepts the facade value; otherwise the
                // person keeps whatever Id the new Person already has.
                if (PoolOrderDispatcher.LogoutList(item.ViewFacade()))
                {
                    indiv.Id = PoolOrderDispatcher.CompareList(item.ViewFacade());
                }

                // The primary name stays marked uninitialized while its parts are filled, and is
                // set initialized only after parsing, prefix and nickname are in place. The
                // optional names below follow the same pattern.
                Name fname = new Name()
                {
                    IsInitialized = false,
                    IsPrimary = true
                };
                // ParseGedcomName fills fname from the value at key (record, 1). Prefix and
                // nickname are assigned afterwards from keys 4 and 7, so they take precedence over
                // anything the parse sets in those fields.
                GedcomValueParser.ParseGedcomName(CreateItem(factory.paramsFactory, 1), fname);
                fname.Prefix = CreateItem(factory.paramsFactory, 4);
                fname.Nickname = CreateItem(factory.paramsFactory, 7);
                fname.IsInitialized = true;
                indiv.Names.Names.Add(fname);
                // Each further name is added only when its value is non-blank. Keys 5 and 6 give
                // married and also-known-as names, and keys 3 and 2 both give custom names with
                // the same custom name type.
                string name1 = CreateItem(factory.paramsFactory, 5);
                if (!string.IsNullOrWhiteSpace(name1))
                {
                    Name lname = new Name()
                    {
                        IsInitialized = false,
                        Names = name1,
                        NameType = NameType.Married
                    };
                    lname.IsInitialized = true;
                    indiv.Names.Names.Add(lname);
                }
                string name2 = CreateItem(factory.paramsFactory, 6);
                if (!string.IsNullOrWhiteSpace(name2))
                {
                    Name lname = new Name()
                    {
                        IsInitialized = false,
                        Names = name2,
                        NameType = NameType.Aka
                    };
                    lname.IsInitialized = true;
                    indiv.Names.Names.Add(lname);
                }
                string name3 = CreateItem(factory.paramsFactory, 3);
                if (!string.IsNullOrWhiteSpace(name3))
                {
                    Name lname = new Name()
                    {
                        IsInitialized = false,
                        Names = name3,
                        NameType = NameType.Custom,
                        CustomNameType = GlobalRes.CustomerCustomer.SourceRecordIdentifier
                    };
                    lname.IsInitialized = true;
                    indiv.Names.Names.Add(lname);
                }
                string name4 = CreateItem(factory.paramsFactory, 2);
                if (!string.IsNullOrWhiteSpace(name4))
                {
                    Name lname = new Name()
                    {
                        IsInitialized = false,
                        Names = name4,
                        NameType = NameType.Custom,
                        CustomNameType = GlobalRes.CustomerCustomer.SourceRecordIdentifier
                    };
                    lname.IsInitialized = true;
                    indiv.Names.Names.Add(lname);
                }

                indiv.LastSaved = item.ConcatFacade();

                // A non-blank value at key 8 becomes a primary attribute fact with the MasterGen
                // tag and the value as its details.
                string occupation = CreateItem(factory.paramsFactory, 8);
                if (!string.IsNullOrWhiteSpace(occupation))
                {
                    Fact family = new Fact()
                    {
                        FactType = FactType.Attribute,
                        Tag = GlobalRes.CustomerCustomer.MasterGen,
                        IsPrimary = true
                    };
                    family.Details = occupation;
                    indiv.Facts.Add(family);
                }
                // Dates go through ValidateItem, places are stored as plain descriptions, and
                // StartItem supplies the citations. The death cause from key 9 is assigned even
                // when CreateItem returns null.
                indiv.Birth.FactDate = ValidateItem(item.BirthDate);
                indiv.Birth.PlaceDetails.Description = item.BirthPlace;
                CollectionHelpers.AddItems(indiv.Birth.Citations.Citations, StartItem(item.DisableRef()));
                indiv.Death.FactDate = ValidateItem(item.DeathDate);
                indiv.Death.PlaceDetails.Description = item.DeathPlace;
                CollectionHelpers.AddItems(indiv.Death.Citations.Citations, StartItem(item.RestartFacade()));
                indiv.Death.Cause = CreateItem(factory.paramsFactory, 9);
                // IsLiving is cleared when InvokeItem accepts either the death triple or the
                // NewFacade triple; otherwise it stays at the Person default. The same NewFacade
                // triple also produces the ManageFloat fact further down.
                if (InvokeItem(item.DeathDate, item.DeathPlace, item.RestartFacade()) ||
                    InvokeItem(item.NewFacade(), item.DefineFacade(), item.ExcludeFacade()))
                {
                    indiv.IsLiving = false;
                }
                // Each optional event follows one shape. InvokeItem over its date, place and
                // citation values decides whether the event exists; then the date is converted,
                // the place is stored and the citations are attached.
                if (InvokeItem(item.RevertRef(), item.SetFacade(), item.RunFacade()))
                {
                    Fact fact = new Fact()
                    {
                        FactType = FactType.Individual,
                        Tag = GlobalRes.CustomerCustomer.ClearFloat,
                        IsPrimary = true
                    };
                    fact.FactDate = ValidateItem(item.RevertRef());
                    fact.PlaceDetails.Description = item.SetFacade();
                    CollectionHelpers.AddItems(fact.Citations.Citations, StartItem(item.RunFacade()));
                    indiv.Facts.Add(fact);
                }
                if (InvokeItem(item.NewFacade(), item.DefineFacade(), item.ExcludeFacade()))
                {
                    Fact fact = new Fact()
                    {
                        FactType = FactType.Individual,
                        Tag = GlobalRes.CustomerCustomer.ManageFloat,
                        IsPrimary = true
                    };
                    fact.FactDate = ValidateItem(item.NewFacade());
                    fact.PlaceDetails.Description = item.DefineFacade();
                    CollectionHelpers.AddItems(fact.Citations.Citations, StartItem(item.ExcludeFacade()));
                    indiv.Facts.Add(fact);
                }
                if (InvokeItem(item.InterruptFacade(), item.UpdateFacade(), item.InsertFacade()))
                {
                    LDSEndowmentFact fact = new LDSEndowmentFact()
                    {
                        FactType = FactType.LDS,
                        Tag = "ENDL",
                        IsPrimary = true
                    };
                    fact.FactDate = ValidateItem(item.InterruptFacade());
                    // Temple codes go through PatchItem. The date status comes from ResetItem over
                    // the date's FillRef value, with Blank passed as the fallback, and is then
                    // cast to this ordinance's own status enum.
                    fact.TempleCode = PatchItem(item.UpdateFacade());
                    fact.EndowmentDateStatus = (LDSEndowmentDateStatus)ResetItem(item.InterruptFacade().FillRef(), LDSEndowmentDateStatus.Blank);
                    CollectionHelpers.AddItems(fact.Citations.Citations, StartItem(item.InsertFacade()));
                    indiv.LDSFacts.Add(fact);
                }
                if (InvokeItem(item.ManageFacade(), item.VerifyFacade(), item.RemoveFacade()))
                {
                    LDSBaptismFact fact = new LDSBaptismFact()
                    {
                        FactType = FactType.LDS,
                        Tag = GlobalRes.CustomerCustomer.UtilsGen,
                        IsPrimary = true
                    };
                    fact.FactDate = ValidateItem(item.ManageFacade());
                    fact.TempleCode = PatchItem(item.VerifyFacade());
                    // When CollectFacade is true, the place is left empty and the status comes
                    // from the date. When it is false, the VerifyFacade value serves both as
                    // temple-code input and as place, and the status is fixed at Infant.
                    fact.PlaceDetails.Description = item.CollectFacade() ? string.Empty : item.VerifyFacade();
                    fact.BaptismDateStatus = item.CollectFacade() ? (LDSBaptismDateStatus)ResetItem(item.ManageFacade().FillRef(), LDSBaptismDateStatus.Blank) : LDSBaptismDateStatus.Infant;
                    CollectionHelpers.AddItems(fact.Citations.Citations, StartItem(item.RemoveFacade()));
                    indiv.LDSFacts.Add(fact);
                }

                // import event facts
                List<string> importFields = m_CustomerService.Where(factory.ReflectVal).Select(WriterSystemListener._ProductFactory.RevertWatcher).ToList();
                // Each value selected from the definitions that ReflectVal accepts expands into
                // zero or more ordinary facts through PostVal and zero or more LDS facts through
                // PopVal.
                CollectionHelpers.AddItems(indiv.Facts, importFields.SelectMany(factory.PostVal));
                CollectionHelpers.AddItems(indiv.LDSFacts, importFields.SelectMany(factory.PopVal));
                indiv.Story = new Story();
                // ConcatItem turns the note reference into a Note, and only its Text is kept as
                // the story's import text. QueryItem then attaches the record's media to the
                // person.
                indiv.Story.ImportText = ConcatItem(item.Note).Text;
                QueryItem(item.Multimedia, indiv);

                indiv.ContactAddress = VisitItem(item.VisitFacade());
                CollectionHelpers.AddItems(indiv.Citations.Citations, StartItem(item.Citation));

                // Add cannot meet a duplicate key because paramsFactory grows with every record.
                // After the loop, the home person is the one mapped from StartRef if that number
                // was imported. Otherwise it is the Value of FirstOrDefault over the map, which is
                // null when no person was imported. The current person is set to the same Id.
                _DicService.Add(factory.paramsFactory, indiv.Id);
                ((DataCollection)m_RulesService).PeopleCollection.Add(indiv);
            }
            // set home and current person id
            ((DataCollection)m_RulesService).FamilyProperties.HomePersonId = _DicService.ContainsKey(((TokenizerCodeState)m_IteratorService).StartRef()) ? _DicService[((TokenizerCodeState)m_IteratorService).StartRef()] : _DicService.FirstOrDefault().Value;
            ((DataCollection)m_RulesService).FamilyProperties.CurrentPersonId = ((DataCollection)m_RulesService).FamilyProperties.HomePersonId;
        }

        /// <summary>
        /// Looks up the text stored for a record number and a second integer key. On a miss,
        /// TryGetValue leaves m null, so the result is null rather than an exception, and callers
        /// test the result for blank.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string CreateItem(int last_Low, int cust_Y)
        {
            StructFactory m;
            m_TemplateService.TryGetValue(Tuple.Create(last_Low, cust_Y), out m);
            return m?.Name;
        }

        /// <summary>
        ///     Create family entries
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DestroyItem(List<Fact> last)
        {
            // Builds families from proccesorService and must run after LogoutItem, because
            // husbands, wives and children are found only through _DicService. The factory carries
            // the family counter and the fact definitions to the ConnectVal, RestartVal and AddVal
            // delegates used below.
            ClassFactory factory = new ClassFactory();
            factory.facts = last;
            factory.m_ResolverFactory = 0;
            foreach (var item in proccesorService)
            {
                // A family whose two spouse numbers are both zero is skipped and does not advance
                // the counter. For example, with entries (0,0), (5,0) and (3,4), the second and
                // third entries get numbers 1 and 2.
                if (item.Husband != 0 || item.Wife != 0)
                {
                    factory.m_ResolverFactory++;
                    // A zero number, or one missing from the map, gives null here. Null spouses
                    // are replaced by placeholders further down, so husb and wife are never null
                    // when relationships are built.
                    Person husb = (item.Husband != 0 && _DicService.ContainsKey(item.Husband)) ? ((DataCollection)m_RulesService).PeopleCollection.Find(_DicService[item.Husband]) : null;
                    Person wife = (item.Wife != 0 && _DicService.ContainsKey(item.Wife)) ? ((DataCollection)m_RulesService).PeopleCollection.Find(_DicService[item.Wife]) : null;

                    List<Fact> fam = new List<Fact>();
                    List<LDSFact> fam2 = new List<LDSFact>();
                    if (InvokeItem(item.AwakeProduct(), item.PostProduct(), item.ResolveProduct()))
                    {
                        Fact fact = new Fact()
                        {
                            FactType = FactType.Family,
                            Tag = GlobalRes.CustomerCustomer.EndGen,
                            IsPrimary = true
                        };
                        fact.FactDate = ValidateItem(item.AwakeProduct());
                        fact.PlaceDetails.Description = item.PostProduct();
                        CollectionHelpers.AddItems(fact.Citations.Citations, StartItem(item.ResolveProduct()));
                        fam.Add(fact);
                    }
                    // The sealing fact goes into a separate LDS list and, unlike the marriage
                    // fact, is not marked primary.
                    if (InvokeItem(item.MoveProduct(), item.AddProduct(), item.RegisterProduct()))
                    {
                        LDSSpouseSealingFact fact = new LDSSpouseSealingFact()
                        {
                            FactType = FactType.FamilyLDS,
                            Tag = "SLGS"
                        };
                        fact.FactDate = ValidateItem(item.MoveProduct());
                        fact.TempleCode = PatchItem(item.AddProduct());
                        fact.SpouseSealingDateStatus = (LDSSpouseSealingDateStatus)ResetItem(item.MoveProduct().FillRef(), LDSSpouseSealingDateStatus.Blank);
                        CollectionHelpers.AddItems(fact.Citations.Citations, StartItem(item.RegisterProduct()));
                        fam2.Add(fact);
                    }
                    // import family facts
                    List<string> importFields = m_CustomerService.Where(factory.ConnectVal).Select(WriterSystemListener._ProductFactory.OrderVal).ToList();
                    fam.AddRange(importFields.SelectMany(factory.RestartVal));
                    // The citations and the note are built once per family and passed to both
                    // spouse relationships.
                    IEnumerable<Citation> c = StartItem(item.Citation);
                    Note n = ConcatItem(item.Note);

                    // A missing spouse becomes an empty, unnamed Person of the matching gender and
                    // is added to the people collection. This way a single-spouse family still has
                    // two relationship ends, and its children get two parents.
                    if (husb == null)
                    {
                        husb = new Person(string.Empty, string.Empty);
                        husb.Biology.Gender = Gender.Male;
                        ((DataCollection)m_RulesService).PeopleCollection.Add(husb);
                    }
                    if (wife == null)
                    {
                        wife = new Person(string.Empty, string.Empty);
                        wife.Biology.Gender = Gender.Female;
                        ((DataCollection)m_RulesService).PeopleCollection.Add(wife);
                    }

                    // Precedence runs top to bottom. No family facts, or FillRef of the
                    // AwakeProduct date equal to 12, gives Unmarried. Otherwise, a fact matching
                    // SetupVal or a CustomizeProduct value equal to RemoveEvent gives Divorced.
                    // Otherwise, SetVal gives Annulled. Otherwise, Engaged applies only when every
                    // fact matches InitVal, and in any remaining case Current stays.
                    var def = SpouseModifier.Current;
                    if (!fam.Any() || item.AwakeProduct().FillRef() == 12)
                    {
                        def = SpouseModifier.Unmarried;
                    }
                    else if (fam.Any(WriterSystemListener._ProductFactory.SetupVal) || item.CustomizeProduct() == GlobalRes.CustomerCustomer.RemoveEvent)
                    {
                        def = SpouseModifier.Divorced;
                    }
                    else if (fam.Any(WriterSystemListener._ProductFactory.SetVal))
                    {
                        def = SpouseModifier.Annulled;
                    }
                    else if (fam.Any())
                    {
                        if (fam.All(WriterSystemListener._ProductFactory.InitVal))
                        {
                            def = SpouseModifier.Engaged;
                        }
                    }

                    // The citations are materialized once, so both AssetItem calls receive the
                    // same array instead of enumerating StartItem's sequence twice.
                    var sel = c as Citation[] ?? c.ToArray();
                    // AssetItem is called from each side, with the other spouse and a different
                    // role value. Each call adds only its own direction of the spouse
                    // relationship, and both receive the same fam and fam2 fact instances.
                    AssetItem(husb, wife, fam, fam2, n, sel, def, GlobalRes.CustomerCustomer.VerifiedGender);
                    AssetItem(wife, husb, fam, fam2, n, sel, def, GlobalRes.CustomerCustomer.VerificationGender);

                    // process children
                    foreach (PolicyProcessException pol in _ObserverService.Where(factory.AddVal).ToList())
                    {
                        // Only children selected by AddVal are visited. An entry with a
                        // non-positive child number, or with the Customers status, is passed over.
                        if (pol.Child > 0)
                        {
                            if (pol.Status != GlobalRes.CustomerCustomer.Customers)
                            {
                                // A child record that was never imported resolves to null and is
                                // skipped. Find is reached only for mapped numbers.
                                Person child = _DicService.ContainsKey(pol.Child) ? ((DataCollection)m_RulesService).PeopleCollection.Find(_DicService[pol.Child]) : null;
                                if (child != null)
                                {
                                    ParentChildModifier modType = ParentChildModifier.Natural;
                                    // Any status not matched here keeps the Natural value it was
                                    // initialized with.
                                    switch (pol.Status)
                                    {
                                        case var _ when pol.Status == GlobalRes.CustomerCustomer.VerifiedPerson: modType = ParentChildModifier.Natural; break;
                                        case var _ when pol.Status == GlobalRes.CustomerCustomer.VerificationPerson: modType = ParentChildModifier.Adopted; break;
                                        case var _ when pol.Status == GlobalRes.CustomerCustomer.WorkerGen: modType = ParentChildModifier.Guardian; break;
                                        case var _ when pol.Status == GlobalRes.CustomerCustomer.m_SettingsGen:
                                        case var _ when pol.Status == GlobalRes.CustomerCustomer.ReceiverCustomer:
                                        case var _ when pol.Status == GlobalRes.CustomerCustomer.StatusPerson: modType = ParentChildModifier.Natural; break;
                                    }
                                    // The child is linked to both parents, including any
                                    // placeholder. StopItem does nothing when the parent and child
                                    // are the same person.
                                    StopItem(husb, child, modType);
                                    StopItem(wife, child, modType);

                                    // add ordinance to child
                                    if (InvokeItem(pol.ResetProduct(), pol.VisitProduct(), pol.StartProduct()))
                                    {
                                        LDSChildSealingFact fact = new LDSChildSealingFact()
                                        {
                                            IsPrimary = true,
                                            FactType = FactType.LDS,
                                            Tag = "SLGC"
                                        };
                                        fact.FactDate = ValidateItem(pol.ResetProduct());
                                        fact.TempleCode = PatchItem(pol.VisitProduct());
                                        fact.ChildSealingDateStatus = (LDSChildSealingDateStatus)ResetItem(pol.ResetProduct().FillRef(), LDSChildSealingDateStatus.Blank);
                                        CollectionHelpers.AddItems(fact.Citations.Citations, StartItem(pol.StartProduct()));
                                        child.LDSFacts.Add(fact);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Links last to b as a spouse and records last in the ages of the family facts. For each
        /// fact accepted by AwakeVal, the first age accepted by NewVal is re-pointed to last's Id
        /// when its PersonId still equals the role string passed as result6; otherwise a new
        /// AgeAtEvent for last is appended. The relationship, with citations, note, LDS facts and
        /// facts, is added only when last has no spouse relationship to b yet. Repeat calls for the
        /// same pair therefore add no second relationship, although the age step still runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssetItem(object last, object b, IEnumerable<Fact> filter, IEnumerable<Fact> ident2, object attr3, IEnumerable<Citation> selection4, SpouseModifier def5, object result6)
        {
            TaskFactory factory = new TaskFactory();
            factory._RepositoryFactory = (string)result6;
            // The facts are enumerated once into an array. That same array is what ends up in
            // husbWife.Facts, so the relationship holds the same Fact objects whose ages were just
            // updated.
            var ids = filter.ToArray();
            foreach (var fact in ids.Where(WriterSystemListener._ProductFactory.AwakeVal))
            {
                AgeAtEvent age = fact.Ages.FirstOrDefault(factory.NewVal);
                if (age != null && age.PersonId == factory._RepositoryFactory)
                {
                    age.PersonId = ((ObjectBase)last).Id;
                }
                else
                {
                    fact.Ages.Add(new AgeAtEvent()
                    {
                        PersonId = ((ObjectBase)last).Id
                    });
                }
            }

            if (((Person)last).GetSpouseRelationship((Person)b) == null)
            {
                SpouseRelationship husbWife = new SpouseRelationship((Person)b, def5);
                ((Person)last).Relationships.Add(husbWife);
                CollectionHelpers.AddItems(husbWife.Citations.Citations, selection4);
                husbWife.Notes.Add((Note)attr3);
                CollectionHelpers.AddItems(husbWife.LDSFacts, ident2);
                CollectionHelpers.AddItems(husbWife.Facts, ids);
            }
        }

        /// <summary>
        /// Adds a two-way parent-child link. The parent gets a ChildRelationship to the child, and
        /// the child gets a ParentRelationship back, both carrying the same modifier. It returns
        /// without changes when either argument is null or both are the same object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void StopItem(object setup, object caller, Telvozo.MyFamilyTree.ParentChildModifier comp)
        {
            if (setup == null || caller == null || setup == caller)
            {
                return;
            }

            ((Telvozo.MyFamilyTree.Person)setup).Relationships.Add(new Telvozo.MyFamilyTree.ChildRelationship((Telvozo.MyFamilyTree.Person)caller, comp));

            // add parent
            Telvozo.MyFamilyTree.ParentRelationship test = new Telvozo.MyFamilyTree.ParentRelationship((Telvozo.MyFamilyTree.Person)setup, comp);
            ((Telvozo.MyFamilyTree.Person)caller).Relationships.Add(test);
        }
    }
}
