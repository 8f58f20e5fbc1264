/*
 * Supplies the per-item helpers that the web report exporter's queries use to sort persons and
 * gather notes. The helpers build sort keys, where a missing date becomes double.MaxValue, and run
 * sex and date lookups. Most groups gather notes in a fixed order of steps: a ConcatFailureField
 * gate on the person, a selector for a note-bearing collection, a constructor that pairs the owner
 * with each note, a whitespace filter, and a projection. That projection builds a RegSystem of
 * note text, owner label and localized type name. Persons, facts, places, biology, names and
 * relationships use this chain, and so do citations and authors, which skip the gate and are
 * labelled by title or name. Association notes are gated, paired and filtered here too. Each pair
 * type carries its owner forward so the last step can label the note without another lookup.
 */
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using LiteDB;
using MyFamilyTree.Classes;
using MyFamilyTree.Filter;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        private sealed partial class PageEvent
        {
            /// <summary>
            /// Sort key for a person: the first date of the display date of whatever
            /// InitFailureField returns, boxed as object. The object is cast to CustomDate, so it
            /// must be either null or a CustomDate.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object SortRole(Person asset)
            {
                object date = InitFailureField(asset);
                double? result;
                if (date != null)
                {
                    result = ((CustomDate)date).DisplayDate.FirstDate;
                }
                else
                {
                    // With no date object the key starts as null and takes the same fallback as an
                    // empty FirstDate below.
                    result = default(double?);
                }
                // Missing dates map to double.MaxValue, so in an ascending sort undated persons
                // come after every dated one. For example, a person with no date and one whose
                // date has a FirstDate of 1850.0 give the keys MaxValue and 1850.0, and the
                // undated person sorts last.
                return result ?? double.MaxValue;
            }

            /// <summary>
            /// Chains three accessors on the person and passes the value of each to the next.
            /// GetRole below differs only in its first step, ReflectFailureField, so the two share
            /// the same last two conversions.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object ManageRole(Person setup)
            {
                return ValidateFailureField(UpdateFailureField(FindFailureField(setup)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object GetRole(Person task)
            {
                return ValidateFailureField(UpdateFailureField(ReflectFailureField(task)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object CustomizeRole(Person info)
            {
                return CancelFailureField(info);
            }

            /// <summary>
            /// Sort key for a spouse relationship, built through a three-step chain and cast to
            /// CustomDate. Unlike SortRole, it reads FirstDate directly on the CustomDate rather
            /// than through DisplayDate. An empty FirstDate also falls back to double.MaxValue,
            /// which places such relationships last.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double VerifyRole(SpouseRelationship config)
            {
                return ((CustomDate)QueryFailureField(IncludeFailureField(ResetFailureField(config)))).FirstDate ?? double.MaxValue;
            }

            /// <summary>
            /// FlushRole and FillRole share the PopFailureField then ViewFailureField chain.
            /// FlushRole negates MoveFailureField applied to that value, while FillRole returns the
            /// same value cast to string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FlushRole(Person key)
            {
                return !MoveFailureField(ViewFailureField(PopFailureField(key)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string FillRole(Person param)
            {
                return (string)ViewFailureField(PopFailureField(param));
            }

            /// <summary>
            /// Size of one group, found by enumerating it. The key is not used.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal int RemoveRole(IGrouping<string, Person> first)
            {
                return first.Count<Person>();
            }

            /// <summary>
            /// CancelRole and CalculateRole test the same Gender value for Male and Female. A
            /// person with any other value passes neither test.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CancelRole(Person i)
            {
                return DestroyFailureField(ListFailureField(i)) == Gender.Male;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CalculateRole(Person param)
            {
                return DestroyFailureField(ListFailureField(param)) == Gender.Female;
            }

            /// <summary>
            /// Null-conditional access means a missing birth date, or a missing display date,
            /// yields null rather than throwing. ReadRole does the same for the death date.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? CollectRole(Person def)
            {
                return def.BirthDate?.DisplayDate?.FirstDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? ReadRole(Person res)
            {
                return res.DeathDate?.DisplayDate?.FirstDate;
            }

            /// <summary>
            /// ConcatFailureField is the person gate used at the start of each person-based note
            /// group. InstantiateRole, CallRole, CompareRole, StopRole, ValidateRole, EnableRole
            /// and PopTests all forward to it unchanged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InstantiateRole(Person ident)
            {
                return ConcatFailureField(ident);
            }

            /// <summary>
            /// Person's own notes: select them, pair each with its person (CheckRole), drop blank
            /// ones (IncludeRole), then label them (UpdateRole).
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> InterruptRole(Person init)
            {
                return init.Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PersonItemPair<Person, Note> CheckRole(Person value, Note cust)
            {
                return new PersonItemPair<Person, Note>(value, cust);
            }

            /// <summary>
            /// IsNullOrWhiteSpace is true for null, empty and whitespace-only text, so only notes
            /// with visible text reach the projection. The same test is repeated in every group
            /// below.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IncludeRole(PersonItemPair<Person, Note> res)
            {
                return !string.IsNullOrWhiteSpace(res.n.Text);
            }

            /// <summary>
            /// The triple is the note text, the person's full name with surname, and the localized
            /// Person type label. The pair's p member is the owner, and n is the note.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> UpdateRole(PersonItemPair<Person, Note> reference)
            {
                return new RegSystem<string, string, string>(reference.n.Text, reference.p.PrimaryName.FullNamesFullSurname, Resources.Type_Person);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CallRole(Person task)
            {
                return ConcatFailureField(task);
            }

            /// <summary>
            /// Fact notes: every individual fact is paired with its person, so the later label can
            /// use the person's name and not the fact.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> PushRole(Person config)
            {
                return config.AllIndividualFacts;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal BroadcasterPrototypeFilter<Person, Fact> InsertRole(Person config, Fact col)
            {
                return new BroadcasterPrototypeFilter<Person, Fact>(config, col);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> TestRole(BroadcasterPrototypeFilter<Person, Fact> first)
            {
                // Reads the notes attached to the fact itself (member f of the pair).
                return first.f.Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note> ListRole(BroadcasterPrototypeFilter<Person, Fact> value, Note reg)
            {
                return new ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note>(value, reg);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool DeleteRole(ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note> param)
            {
                return !string.IsNullOrWhiteSpace(param.n.Text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> FindRole(ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note> entry)
            {
                // WriteInitializer returns the inner person and fact pair, whose p member supplies
                // the owner's name. The type label is Fact, although the name is the person's.
                return new RegSystem<string, string, string>(entry.n.Text, entry.WriteInitializer().p.PrimaryName.FullNamesFullSurname, Resources.Type_Fact);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CompareRole(Person i)
            {
                return ConcatFailureField(i);
            }

            /// <summary>
            /// Place notes take the same person and fact pairing as fact notes, but read from each
            /// fact's PlaceDetails instead of the fact.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> LogoutRole(Person asset)
            {
                return asset.AllIndividualFacts;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal BroadcasterPrototypeFilter<Person, Fact> CreateRole(Person item, Fact token)
            {
                return new BroadcasterPrototypeFilter<Person, Fact>(item, token);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> DestroyRole(BroadcasterPrototypeFilter<Person, Fact> asset)
            {
                // The notes come from the place attached to the fact, so they are reached once for
                // each fact, not once for each place.
                return asset.f.PlaceDetails.Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note> ViewRole(BroadcasterPrototypeFilter<Person, Fact> instance, Note pred)
            {
                return new ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note>(instance, pred);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool AssetRole(ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note> last)
            {
                return !string.IsNullOrWhiteSpace(last.n.Text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> SelectRole(ListErrorMessage<BroadcasterPrototypeFilter<Person, Fact>, Note> param)
            {
                // Labelled with the person's name and the localized Place type.
                return new RegSystem<string, string, string>(param.n.Text, param.WriteInitializer().p.PrimaryName.FullNamesFullSurname, Resources.Type_Place);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool StopRole(Person last)
            {
                return ConcatFailureField(last);
            }

            /// <summary>
            /// Biology notes hang off the person's Biology member and follow the same pair, filter
            /// and label steps as the person's own notes.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> ResetRole(Person spec)
            {
                return spec.Biology.Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PersonItemPair<Person, Note> LoginRole(Person res, Note ord)
            {
                return new PersonItemPair<Person, Note>(res, ord);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PatchRole(PersonItemPair<Person, Note> first)
            {
                return !string.IsNullOrWhiteSpace(first.n.Text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> VisitRole(PersonItemPair<Person, Note> entry)
            {
                return new RegSystem<string, string, string>(entry.n.Text, entry.p.PrimaryName.FullNamesFullSurname, Resources.Type_Biology);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ValidateRole(Person config)
            {
                return ConcatFailureField(config);
            }

            /// <summary>
            /// Name notes: every name in the person's name list is visited, not only the primary
            /// one. The label in WriteRole still uses PrimaryName, so notes on alternate names
            /// appear under the primary name.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Name> ChangeRole(Person person)
            {
                return person.Names.Names;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PageParamWorker<Person, Name> StartRole(Person value, Name cont)
            {
                return new PageParamWorker<Person, Name>(value, cont);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> QueryRole(PageParamWorker<Person, Name> param)
            {
                // IncludeSystem returns the Name half of the pair, and its notes are the ones
                // gathered.
                return param.IncludeSystem().Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListErrorMessage<PageParamWorker<Person, Name>, Note> ConcatRole(PageParamWorker<Person, Name> asset, Note map)
            {
                return new ListErrorMessage<PageParamWorker<Person, Name>, Note>(asset, map);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InvokeRole(ListErrorMessage<PageParamWorker<Person, Name>, Note> item)
            {
                return !string.IsNullOrWhiteSpace(item.n.Text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> WriteRole(ListErrorMessage<PageParamWorker<Person, Name>, Note> last)
            {
                return new RegSystem<string, string, string>(last.n.Text, last.WriteInitializer().p.PrimaryName.FullNamesFullSurname, Resources.Type_Name);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool EnableRole(Person spec)
            {
                return ConcatFailureField(spec);
            }

            /// <summary>
            /// Relationship notes: each relationship is paired with its owning person and filtered
            /// by ForgotRole before its notes are read.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Relationship> RateRole(Person init)
            {
                return init.Relationships;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListInvocationClass<Person, Relationship> MapRole(Person person, Relationship cont)
            {
                return new ListInvocationClass<Person, Relationship>(person, cont);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ForgotRole(ListInvocationClass<Person, Relationship> asset)
            {
                // Spouse relationships are left out here, and so are relationships whose other
                // person fails the IsPersonVisible check, so their notes are not gathered
                // through this path.
                return asset.CancelField().RelationshipType != RelationshipType.Spouse && PrivacyVisibility.IsPersonVisible(asset.CancelField().RelationTo);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> CloneRole(ListInvocationClass<Person, Relationship> task)
            {
                // CancelField returns the Relationship half of the pair.
                return task.CancelField().Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListErrorMessage<ListInvocationClass<Person, Relationship>, Note> DisableRole(ListInvocationClass<Person, Relationship> relation, Note cfg)
            {
                return new ListErrorMessage<ListInvocationClass<Person, Relationship>, Note>(relation, cfg);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CountRole(ListErrorMessage<ListInvocationClass<Person, Relationship>, Note> key)
            {
                return !string.IsNullOrWhiteSpace(key.n.Text);
            }

            /// <summary>
            /// The label combines both people in the relationship, sorted and joined. This gives
            /// the same label whichever side the relationship was reached from. For example, the
            /// owner "Smith, Ann" with relation "Brown, Tom" and the reverse case both produce
            /// "Brown, Tom" then "Smith, Ann".
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> ComputeRole(ListErrorMessage<ListInvocationClass<Person, Relationship>, Note> ident)
            {
                List<string> values = new List<string>();
                values.Add(ident.WriteInitializer().p.PrimaryName.FullNamesFullSurname);
                values.Add(ident.WriteInitializer().CancelField().RelationTo.PrimaryName.FullNamesFullSurname);
                // OrderBy on strings uses the default string comparer, so the order follows the
                // current culture's comparison rules.
                IEnumerable<string> sorted = values.OrderBy((string task) => task);
                // The separator between the two names is a string fetched by id from
                // CustomerCustomer.DeleteGenericInitializer.
                return new RegSystem<string, string, string>(ident.n.Text, string.Join((string)Workers.CustomerCustomer.DeleteGenericInitializer(29346), sorted), Resources.Type_Relationship);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string RevertRole(string task)
            {
                return task;
            }

            /// <summary>
            /// Citation notes have no person gate. The label is the citation's DisplayTitle, with
            /// the Citation type label.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> OrderTests(Citation res)
            {
                return res.Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Telvozo.States.ReponseSystem<Citation, Note> SetupTests(Citation asset, Note caller)
            {
                return new Telvozo.States.ReponseSystem<Citation, Note>(asset, caller);
            }

            /// <summary>
            /// The same blank-text filter, applied to the citation and note pair.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SetTests(Telvozo.States.ReponseSystem<Citation, Note> param)
            {
                return !string.IsNullOrWhiteSpace(param.n.Text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> InitTests(Telvozo.States.ReponseSystem<Citation, Note> instance)
            {
                return new RegSystem<string, string, string>(instance.n.Text, instance.c.DisplayTitle, Resources.Type_Citation);
            }

            /// <summary>
            /// Author notes also skip the person gate. PostTests labels each note with the author's
            /// Name and the Author type.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> AwakeTests(Author reference)
            {
                return reference.Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.AuthorAndNotePair<Author, Note> RunTests(Author i, Note ivk)
            {
                return new Telvozo.Mocks.AuthorAndNotePair<Author, Note>(i, ivk);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ReflectTests(Telvozo.Mocks.AuthorAndNotePair<Author, Note> i)
            {
                return !string.IsNullOrWhiteSpace(i.n.Text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegSystem<string, string, string> PostTests(Telvozo.Mocks.AuthorAndNotePair<Author, Note> config)
            {
                return new RegSystem<string, string, string>(config.n.Text, config.a.Name, Resources.Type_Author);
            }

            /// <summary>
            /// Association notes start from the same person gate as the other person-based groups.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PopTests(Person config)
            {
                return ConcatFailureField(config);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Association> CalcTests(Person v)
            {
                return v.Associations;
            }

            /// <summary>
            /// Each association is paired with its person. The notes are then read from the pair's
            /// Merchant member.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Telvozo.Maps.BridgeStubMap<Person, Association> ResolveTests(Person setup, Association connection)
            {
                return new Telvozo.Maps.BridgeStubMap<Person, Association>(setup, connection);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Note> ConnectTests(Telvozo.Maps.BridgeStubMap<Person, Association> ident)
            {
                return ident.Merchant.Notes.Notes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ListErrorMessage<Telvozo.Maps.BridgeStubMap<Person, Association>, Note> RestartTests(Telvozo.Maps.BridgeStubMap<Person, Association> param, Note counter)
            {
                return new ListErrorMessage<Telvozo.Maps.BridgeStubMap<Person, Association>, Note>(param, counter);
            }

            /// <summary>
            /// Drops association notes whose text is null, empty or whitespace, like the other
            /// groups.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool AddTests(ListErrorMessage<Telvozo.Maps.BridgeStubMap<Person, Association>, Note> instance)
            {
                return !string.IsNullOrWhiteSpace(instance.n.Text);
            }
        }
    }
}
