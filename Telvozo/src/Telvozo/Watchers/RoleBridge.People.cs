/*
 * Builds one Person for each GetterAuthentication in testsBridge.Values and loads the finished
 * list into the people collection held by m_ParamSchema. For each item, the code records a string
 * key for the person in m_StubSchema, sets two empty date-and-place groups, and sets the gender.
 * It copies a second group only when PushProxy agrees. It then gathers up to five kinds of linked
 * DicPublisherStub records into one list and turns each into a Fact with a single Note, which it
 * adds to the person. When all people are built, the first recorded key goes to
 * CloneSupportedEvent(m_ParamSchema).
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Telvozo.MyFamilyTree;

namespace Telvozo.Watchers {
    internal partial class RoleBridge {
        /// <summary>
        /// NoInlining keeps this method as its own call frame, so the JIT never merges it into its
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckProxy() {
            // Both collections are presized from the same CreateSupportedProducer(testsBridge)
            // result. Both constructors accept it, so it serves as an int capacity. m_StubSchema
            // is replaced, not cleared, so entries from an earlier call are dropped.
            m_StubSchema = new Dictionary<int, string>(CreateSupportedProducer(testsBridge));
            // The people are gathered here and added in one batch after the loop, not one at a
            // time.
            List<Person> table = new List<Person>(CreateSupportedProducer(testsBridge));
            foreach (GetterAuthentication item in testsBridge.Values) {
                // The Person starts with two empty strings. Dictionary.Add throws
                // ArgumentException if two items give the same InterruptSupportedProducer key,
                // which stops the whole build with nothing added.
                Person add = new Person(string.Empty, string.Empty); m_StubSchema.Add(InterruptSupportedProducer(item), (string)PublishSupportedProducer(add));
                // A new Story and Biology are attached before any field is filled, because the
                // later calls read and write through the person.
                AddSupportedProducer(add, new Story()); InsertSupportedProducer(add, new Biology());
                CancelSupportedProducer(CalcSupportedProducer(add), OrderSupportedProducer(item));
                EnableSupportedProducer(CalcSupportedProducer(add), CloneSupportedProducer(item));
                string sex = (string)RestartSupportedProducer(item);
                // The comparisons run in order and the first match wins. A value that matches
                // neither comparand, including an unexpected one, falls through to
                // Gender.NotYetKnown.
                if (AwakeSupportedProducer(sex, RemoveSupportedInstance(25446))) ListSupportedProducer(MoveSupportedProducer(add), Gender.Male);
                else if (AwakeSupportedProducer(sex, RemoveSupportedInstance(42798))) ListSupportedProducer(MoveSupportedProducer(add), Gender.Female);
                else ListSupportedProducer(MoveSupportedProducer(add), Gender.NotYetKnown);
                // The cast below throws InvalidCastException if the object from
                // ViewSupportedProducer is not a CustomDate.
                CustomizeSupportedProducer(DestroySupportedProducer(add), ExcludeSupportedProducer(PopSupportedProducer(item)));
                ((CustomDate)ViewSupportedProducer(DestroySupportedProducer(add))).StartTime = FindSupportedProducer(InitSupportedProducer(item));
                // The next three statements fill the group from DestroySupportedProducer(add):
                // text, a date start time, and a value passed through ValidateSupportedProducer.
                ReflectSupportedProducer(ViewSupportedProducer(DestroySupportedProducer(add)), ValidateSupportedProducer(UpdateSupportedProducer(item)));
                // DeleteProxy gets the same nullable id twice. Selector 0 feeds the first group
                // directly, and selector 1 yields the Place that the optional second group may
                // reuse.
                IncludeSupportedProducer(DestroySupportedProducer(add), DeleteProxy((int?)ResetSupportedProducer(item), 0));
                // This place is read on the next line whether or not the second group is copied.
                Place place = DeleteProxy((int?)ResetSupportedProducer(item), 1);
                // PushProxy gets the query value and a one-element array holding the place's
                // ConnectSupportedProducer string. The second group is filled only when it returns
                // true.
                if (PushProxy(QuerySupportedProducer(item), new string[] { (string)ConnectSupportedProducer(place) })) {
                    // This branch mirrors the steps for the first group but reads other fields of
                    // the item and writes to TestSupportedProducer(add).
                    CustomizeSupportedProducer(TestSupportedProducer(add), ExcludeSupportedProducer(QuerySupportedProducer(item)));
                    ((CustomDate)ViewSupportedProducer(TestSupportedProducer(add))).StartTime = FindSupportedProducer(DisableSupportedProducer(item));
                    ReflectSupportedProducer(ViewSupportedProducer(TestSupportedProducer(add)), ValidateSupportedProducer(CollectSupportedProducer(item)));
                    // The Place from selector 1 is reused here instead of calling DeleteProxy
                    // again.
                    IncludeSupportedProducer(TestSupportedProducer(add), place);
                    // The second group is copied only inside this branch, so
                    // FlushSupportedProducer(add, false) runs only for people whose PushProxy
                    // check passed.
                    FlushSupportedProducer(add, false);
                }
                // A new list is made for each person, so records never carry over from one person
                // to the next.
                List<DicPublisherStub> list = new List<DicPublisherStub>();
                // The five InsertProxy calls add in a fixed order: CodeIssuer, ErrorIssuer,
                // ProcessIssuer, CollectionIssuer, RepositoryAuthentication. This order decides
                // the order of the facts added below.
                InsertProxy<CodeIssuer>((int?)SortSupportedProducer(item), initializerSchema, list);
                InsertProxy<ErrorIssuer>((int?)VisitSupportedProducer(item), publisherSchema, list);
                InsertProxy<ProcessIssuer>((int?)GetSupportedProducer(item), _CodeSchema, list);
                InsertProxy<CollectionIssuer>((int?)SearchSupportedProducer(item), annotationSchema, list);
                InsertProxy<RepositoryAuthentication>((int?)SetupSupportedProducer(item), m_SystemSchema, list);
                // Each stub yields exactly one Fact, added at the end of the loop body.
                foreach (DicPublisherStub stub in list) {
                    Note note;
                    // A default Attribute fact with one empty Note is built before the type test.
                    // Every path therefore reaches the Notes[0] reads below with a note in place,
                    // even for a null stub or one that matches no branch.
                    Fact died = new Fact(); ComputeSupportedProducer(died, FactType.Attribute);
                    PushSupportedProducer(died, RemoveSupportedInstance(52950)); RunSupportedProducer(died, true);
                    ((NoteCollection)FillSupportedProducer(died)).Notes.Add(new Note());
                    if (stub != null) {
                        CodeIssuer codeIssuer;
                        ErrorIssuer errorIssuer;
                        ProcessIssuer processIssuer;
                        CollectionIssuer collectionIssuer;
                        RepositoryAuthentication repository;
                        // The CodeIssuer, ErrorIssuer and RepositoryAuthentication branches
                        // replace the default fact with a new one. The ProcessIssuer and
                        // CollectionIssuer branches keep it and change it through
                        // RateSupportedProducer.
                        if ((codeIssuer = stub as CodeIssuer) != null) {
                            died = new Fact(); ComputeSupportedProducer(died, FactType.Attribute);
                            PushSupportedProducer(died, RemoveSupportedInstance(52962)); RunSupportedProducer(died, true);
                            ((NoteCollection)FillSupportedProducer(died)).Notes.Add(new Note());
                            CustomizeSupportedProducer(died, LogoutSupportedProducer(PrintSupportedProducer(codeIssuer), SelectSupportedProducer(codeIssuer)));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            // Each of these updates is the same pattern. If
                            // ResolveSupportedProducer returns false for the field,
                            // NewSupportedProducer builds a string from two constant strings and
                            // the field, and otherwise string.Empty is used. The result is then
                            // combined with the note's current text through
                            // VerifySupportedInstance and written back.
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(StartSupportedProducer(codeIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(52996), StartSupportedProducer(codeIssuer)) : string.Empty));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(MapSupportedProducer(codeIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(53030), MapSupportedProducer(codeIssuer)) : string.Empty));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(ManageSupportedProducer(codeIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(53030), ManageSupportedProducer(codeIssuer)) : string.Empty));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            // Notes[0] is fetched again before each update instead of being held
                            // across them.
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(RemoveSupportedProducer(codeIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(53048), RemoveSupportedProducer(codeIssuer)) : string.Empty));
                        } else if ((errorIssuer = stub as ErrorIssuer) != null) {
                            died = new Fact(); ComputeSupportedProducer(died, FactType.Attribute);
                            PushSupportedProducer(died, RemoveSupportedInstance(53108)); RunSupportedProducer(died, true);
                            ((NoteCollection)FillSupportedProducer(died)).Notes.Add(new Note());
                            CustomizeSupportedProducer(died, LogoutSupportedProducer(VerifySupportedProducer(errorIssuer), LoginSupportedProducer(errorIssuer)));
                            // This branch sets no note text; its last value goes through
                            // CheckSupportedProducer.
                            CheckSupportedProducer(died, WriteSupportedProducer(errorIssuer));
                        } else if ((processIssuer = stub as ProcessIssuer) != null) {
                            // The default Attribute fact from the top of the loop is reused here,
                            // so its first Note already exists for the reads that follow.
                            RateSupportedProducer(died, RemoveSupportedInstance(53120));
                            CustomizeSupportedProducer(died, LogoutSupportedProducer(InstantiateSupportedProducer(processIssuer), ForgotSupportedProducer(processIssuer)));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(CalculateSupportedProducer(processIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(53140), CalculateSupportedProducer(processIssuer)) : string.Empty));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(InvokeSupportedProducer(processIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(53152), InvokeSupportedProducer(processIssuer)) : string.Empty));
                        } else if ((collectionIssuer = stub as CollectionIssuer) != null) {
                            RateSupportedProducer(died, RemoveSupportedInstance(53168));
                            CustomizeSupportedProducer(died, LogoutSupportedProducer(CountSupportedProducer(collectionIssuer), RegisterSupportedProducer(collectionIssuer)));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(RevertSupportedProducer(collectionIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(53186), RevertSupportedProducer(collectionIssuer)) : string.Empty));
                            note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                            ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(AssetSupportedEvent(collectionIssuer)) ? NewSupportedProducer(RemoveSupportedInstance(52974), RemoveSupportedInstance(53152), AssetSupportedEvent(collectionIssuer)) : string.Empty));
                        } else if ((repository = stub as RepositoryAuthentication) != null) {
                            // This is the only branch that builds an Individual fact instead of an
                            // Attribute fact.
                            died = new Fact(); ComputeSupportedProducer(died, FactType.Individual);
                            PushSupportedProducer(died, RemoveSupportedInstance(29286)); RunSupportedProducer(died, true);
                            ((NoteCollection)FillSupportedProducer(died)).Notes.Add(new Note());
                            // The kind is checked against ten constant strings in order, and each
                            // match pushes its own replacement value. If none matches, the raw
                            // PrepareSupportedEvent value goes through CheckSupportedProducer
                            // instead.
                            string kind = (string)ChangeSupportedEvent(PrepareSupportedEvent(repository));
                            if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53260))) PushSupportedProducer(died, RemoveSupportedInstance(53500));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53242))) PushSupportedProducer(died, RemoveSupportedInstance(53488));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53364))) PushSupportedProducer(died, RemoveSupportedInstance(53560));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53278))) PushSupportedProducer(died, RemoveSupportedInstance(53512));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53348))) PushSupportedProducer(died, RemoveSupportedInstance(53548));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53314))) PushSupportedProducer(died, RemoveSupportedInstance(53536));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53222))) PushSupportedProducer(died, RemoveSupportedInstance(53478));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53296))) PushSupportedProducer(died, RemoveSupportedInstance(53524));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53334))) PushSupportedProducer(died, RemoveSupportedInstance(45648));
                            else if (AwakeSupportedProducer(kind, RemoveSupportedInstance(53208))) PushSupportedProducer(died, RemoveSupportedInstance(45636));
                            else CheckSupportedProducer(died, PrepareSupportedEvent(repository));
                            CustomizeSupportedProducer(died, ExcludeSupportedProducer(DeleteSupportedEvent(repository)));
                            ReflectSupportedProducer(ViewSupportedProducer(died), ValidateSupportedProducer(PatchSupportedEvent(repository)));
                            // A nonzero ConcatSupportedEvent id is resolved through DeleteProxy
                            // with selector 0. Zero uses PostSupportedEvent(repository) instead.
                            CompareSupportedEvent(StopSupportedEvent(died), ConcatSupportedEvent(repository) != 0 ? ConnectSupportedProducer(DeleteProxy((int?)ConcatSupportedEvent(repository), 0)) : PostSupportedEvent(repository));
                        }
                    }
                    // These closing steps run for every stub, including null and unmatched ones,
                    // so each fact gets the same final setup whatever branch built it.
                    CreateSupportedEvent(died, ListProxy((int?)CallSupportedEvent(stub)));
                    string id = TestProxy((int?)InterruptSupportedEvent(stub));
                    note = ((NoteCollection)FillSupportedProducer(died)).Notes[0];
                    // The id from TestProxy is merged into the first note only when
                    // ResolveSupportedProducer returns false for it.
                    ReadSupportedProducer(note, VerifySupportedInstance(SetSupportedProducer(note), !ResolveSupportedProducer(id) ? id : string.Empty));
                    ((Collection<Fact>)PublishSupportedEvent(add)).Add(died);
                }
                // The person's last two fields are set from the item only after all its facts are
                // added.
                CalcSupportedEvent(AddSupportedEvent(add), TestProxy((int?)InsertSupportedEvent(item)));
                CancelSupportedEvent(add, ListProxy((int?)OrderSupportedEvent(item)));
                table.Add(add);
            }

            ((DataCollection)m_ParamSchema).PeopleCollection.AddRangeWithoutUpdate(table);
            // FirstOrDefault gives the value of the first entry the dictionary enumerates. When
            // testsBridge is empty it returns the default pair, whose Value is null.
            EnableSupportedEvent(CloneSupportedEvent(m_ParamSchema), m_StubSchema.FirstOrDefault().Value);
            // The value passed in is read from the same CloneSupportedEvent(m_ParamSchema) result
            // it is then written to, so this runs after the batch add above.
            AwakeSupportedEvent(CloneSupportedEvent(m_ParamSchema), RestartSupportedEvent(CloneSupportedEvent(m_ParamSchema)));
        }
    }
}
