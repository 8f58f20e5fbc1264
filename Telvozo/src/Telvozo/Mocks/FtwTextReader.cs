using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace Telvozo.Mocks
{
    internal partial class FtwTextReader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddAdapter(object instance)
        {
            Person person = new Person();
            // Gender starts as NotYetKnown. It changes only when the gender tag below is read, so
            // a record without that tag keeps this value.
            QuerySupportedRecord(IncludeSupportedRecord(person), Gender.NotYetKnown);
            TestSupportedRecord(ConnectSupportedRecord(person));
            // The level of the line that opened this record. Any later line at this level or
            // shallower starts the next record, and the loop stops there.
            int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
            bool hasFirstFact = false;
            bool hasSecondFact = false;
            Fact firstFact = null;
            Fact secondFact = null;

            while (ChangeSupportedRecord())
            {
                // The flag can be set during reading and ends this record early. The person
                // gathered so far is still added to the collection.
                if (m_ComposerSchema)
                    break;

                // A matching line at level 0 carries the record's file ID. A repeated ID reuses
                // the stored value, so every reference to that ID resolves to the same person. A
                // new ID is stored with the value taken from this person.
                if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(55386)))
                {
                    int? rootLevel = ((GedcomLineBase)_WorkerSchema).Level;
                    if (rootLevel == 0)
                    {
                        string id = (string)DisableSupportedRecord(_WorkerSchema);
                        if (_DatabaseSchema.ContainsKey(id))
                            CollectSupportedRecord(person, _DatabaseSchema[id]);
                        else
                            _DatabaseSchema.Add(id, (string)CalculateSupportedFacade(person));
                    }
                }

                // Advance to the next line before reading its level. The level checks below always
                // test the new line, never the one already handled.
                DefineSupportedRecord();
                int? level = ((GedcomLineBase)_WorkerSchema).Level;
                // A null level never compares as less or equal, so a line without a level does not
                // end the record here.
                if (level <= startLevel)
                    break;

                int? currentLevel = ((GedcomLineBase)_WorkerSchema).Level;
                // Only level-1 lines are dispatched by tag. Deeper lines here are skipped, so
                // nested data under an unhandled tag never leaks into the person.
                if (currentLevel != 1)
                {
                    // Skip the deeper line and move on to the next one.
                    ChangeAdapter("", null);
                    continue;
                }

                string tag = (string)DeleteSupportedRecord(_WorkerSchema);

                if (ConcatSupportedRecord(tag, StopSupportedRecord(55744))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56080))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(53314))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55770))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56022))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56044))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55718))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55128))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55916))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55854))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55816))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(53348))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56056))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(53242))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55940))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55996))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55972))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55790))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55882)))
                {
                    ((Collection<Fact>)ConnectSupportedRecord(person)).Add((Fact)SearchSupportedRecord(instance, person));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56546))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56666))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56688))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56598))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56630))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56572)))
                {
                    ((Collection<Fact>)LogoutSupportedRecord(person)).Add((Fact)SetSupportedRecord(instance, person));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56528))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56266))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56406))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56162))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56342))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56490))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56288))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56428))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56476))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56386))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56226))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(52950))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56316))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56194))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56366))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56240)))
                {
                    ((Collection<Fact>)ConnectSupportedRecord(person)).Add((Fact)FillSupportedRecord(instance, person));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(57246))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55264))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(57172))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(57200))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(57236))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(57214)))
                {
                    // These tags act on the object returned by CheckSupportedRecord, not on the
                    // fact lists.
                    RateSupportedRecord(CheckSupportedRecord(person));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(57000))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56968)))
                {
                    // Only lines that pass StartSupportedRecord add an interest. Other lines under
                    // this tag are skipped.
                    if (StartSupportedRecord(_WorkerSchema))
                    {
                        // Keys are cached in m_ProductSchema, so a key seen twice maps to the same
                        // stored string and UpdateSupportedRecord is called only once per key.
                        if (!m_ProductSchema.ContainsKey((string)FindSupportedRecord(_WorkerSchema)))
                            m_ProductSchema.Add((string)FindSupportedRecord(_WorkerSchema), (string)UpdateSupportedRecord());
                        person.DescendantInterests.Add(m_ProductSchema[(string)FindSupportedRecord(_WorkerSchema)]);
                    }
                    else
                    {
                        // Skip the line and its children.
                        ChangeAdapter("", null);
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56896))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56928)))
                {
                    // Same rule as above, for ancestral interests.
                    if (StartSupportedRecord(_WorkerSchema))
                    {
                        // Same cache as for descendant interests. An ancestral interest and a
                        // descendant interest with the same key share one entry.
                        if (!m_ProductSchema.ContainsKey((string)FindSupportedRecord(_WorkerSchema)))
                            m_ProductSchema.Add((string)FindSupportedRecord(_WorkerSchema), (string)UpdateSupportedRecord());
                        person.AncestralInterests.Add(m_ProductSchema[(string)FindSupportedRecord(_WorkerSchema)]);
                    }
                    else
                    {
                        // Skip the line and its children.
                        ChangeAdapter("", null);
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55478)))
                {
                    // Same rule as above, for authors.
                    if (StartSupportedRecord(_WorkerSchema))
                    {
                        // Authors use the same cache, so duplicate keys across authors and
                        // interests resolve to one value.
                        if (!m_ProductSchema.ContainsKey((string)FindSupportedRecord(_WorkerSchema)))
                            m_ProductSchema.Add((string)FindSupportedRecord(_WorkerSchema), (string)UpdateSupportedRecord());
                        person.Authors.Add(m_ProductSchema[(string)FindSupportedRecord(_WorkerSchema)]);
                    }
                    else
                    {
                        // Skip the line and its children.
                        ChangeAdapter("", null);
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56860))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56838)))
                {
                    ManageSupportedRecord(person, ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55672)))
                {
                    QuerySupportedRecord(IncludeSupportedRecord(person), GetSupportedRecord(ListSupportedRecord(_WorkerSchema)));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56772))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(56802)))
                {
                    MapSupportedRecord(person, ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(53364))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(55696)))
                {
                    // ComputeSupportedRecord is called with false before the fact is added. This
                    // happens every time one of these two tags appears, not only the first time.
                    ComputeSupportedRecord(person, false);
                    ((Collection<Fact>)ConnectSupportedRecord(person)).Add((Fact)SearchSupportedRecord(instance, person));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(53334)))
                {
                    // Runs before the fact is built, the same as for the two tags above.
                    ComputeSupportedRecord(person, false);
                    // Only the first line with this tag replaces slot 1 and is marked by
                    // SetupSupportedRecord. Later lines with the same tag are appended, so slot 1
                    // always holds the earliest one. The indexer needs at least two entries in the
                    // collection, or Collection<T> throws ArgumentOutOfRangeException.
                    secondFact = (Fact)SearchSupportedRecord(instance, person);
                    if (hasSecondFact)
                    {
                        ((Collection<Fact>)ConnectSupportedRecord(person)).Add(secondFact);
                    }
                    else
                    {
                        SetupSupportedRecord(secondFact, true);
                        hasSecondFact = true;
                        ((Collection<Fact>)ConnectSupportedRecord(person))[1] = secondFact;
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55682)))
                {
                    // Same scheme as above, for slot 0. The first matching fact overwrites the
                    // entry at index 0, and any repeats are appended. The collection must already
                    // hold an entry at index 0.
                    firstFact = (Fact)SearchSupportedRecord(instance, person);
                    if (hasFirstFact)
                    {
                        ((Collection<Fact>)ConnectSupportedRecord(person)).Add(firstFact);
                    }
                    else
                    {
                        SetupSupportedRecord(firstFact, true);
                        hasFirstFact = true;
                        ((Collection<Fact>)ConnectSupportedRecord(person))[0] = firstFact;
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(instance, person);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55646)))
                {
                    SortSupportedRecord(person, FlushSupportedRecord(ListSupportedRecord(_WorkerSchema)));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(57256)))
                {
                    InstantiateSupportedRecord(CheckSupportedRecord(person));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56132)))
                {
                    RunSupportedRecord(instance, person);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(57126))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(57116)))
                {
                    WriteSupportedRecord(person, ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56104)))
                {
                    PushSupportedRecord(instance, person);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(54000)))
                {
                    ((CitationCollection)RemoveSupportedRecord(person)).Citations.Add((Citation)VerifySupportedRecord(instance));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(57076))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(57042)))
                {
                    LoginSupportedRecord(person, ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56734)))
                {
                    if (StartSupportedRecord(_WorkerSchema))
                    {
                        // When StartSupportedRecord is true, the line is skipped with a fixed
                        // value instead of an empty one, and no names are read.
                        ChangeAdapter((string)StopSupportedRecord(57274), null);
                    }
                    else
                    {
                        // The enumerator is disposed in the finally block, even if adding a name
                        // throws.
                        IEnumerator<Name> names = VerifyAdapter(instance).GetEnumerator();
                        try
                        {
                            while (CheckSupportedFacade(names))
                            {
                                Name name = names.Current;
                                // When this check is true, the rest of the line is skipped and no
                                // later names from this line are added. Names added before that
                                // point stay on the person.
                                if (NewSupportedRecord(ResolveSupportedRecord(name)))
                                {
                                    ChangeAdapter("", null);
                                    break;
                                }
                                // Every name gathered under this tag is typed as Aka before it is
                                // added, whatever type it was read with.
                                ReadSupportedRecord(name, NameType.Aka);
                                ((NameCollection)VisitSupportedRecord(person)).Names.Add(name);
                            }
                        }
                        finally
                        {
                            if (names != null)
                                RateSupportedFacade(names);
                        }
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56718)))
                {
                    TestAdapter(person);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55438)))
                {
                    SelectSupportedRecord(instance, person);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(53988)))
                {
                    // Every name read here is added as it stands, with no type change and no early
                    // stop, unlike the Aka branch.
                    CollectionHelpers.AddItems<Name>(((NameCollection)VisitSupportedRecord(person)).Names, VerifyAdapter(instance));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56748)))
                {
                    // Only lines that pass StartSupportedRecord go to InsertAdapter. Others are
                    // skipped with their children.
                    if (StartSupportedRecord(_WorkerSchema))
                        InsertAdapter(instance, person);
                    else
                        ChangeAdapter("", null);
                }
                else
                {
                    // Unknown tags are skipped together with their nested lines, so the file can
                    // hold tags this reader does not handle.
                    ChangeAdapter("", null);
                }
            }

            ((DataCollection)instance).PeopleCollection.Add(person);
        }
    }
}
