/*
 * Turns notes attached to sources, repository citations, repositories, packaged files and person
 * relationships into RegSystem records of three strings: a text, a display title for the owner,
 * and a localized type label. For each kind of owner the methods chain by type, so each output
 * feeds the next one's input. One method returns the owner's notes, one pairs the owner with a
 * single note, one keeps the pair only when its Text is not blank, and one projects the pair to a
 * RegSystem. Checks through PrivacyVisibility and ConcatFailureField are there to filter files,
 * persons and relationships. The remaining members read or test values through helper calls and
 * cached dynamic member lookups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Telvozo.Dispatcher;
using Telvozo.Maps;
using Telvozo.MyFamilyTree;
using Telvozo.Shared;
using Telvozo.Listeners;
using Telvozo.Watchers;
using MyFamilyTree.Classes;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Serialization
{ 
    internal partial class WebReportExporter
    {
        private sealed partial class PageEvent
        {
            /// <summary>
            /// Labels an association note with three values: the Text reached through n, the
            /// FullNamesFullSurname of the primary name reached via WriteInitializer().Reader, and
            /// the localized association type label.
            /// </summary>
            internal RegSystem<string, string, string> PrintTests(ListErrorMessage<BridgeStubMap<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Association>, Telvozo.MyFamilyTree.Note> config)
            {
                return new RegSystem<string, string, string>(config.n.Text, config.WriteInitializer().Reader.PrimaryName.FullNamesFullSurname, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Association);
            }

            /// <summary>
            /// Reads the first of two note collections on a source. RegisterTests reads DataNotes
            /// instead, and both paths end in records with the same Source type label, so notes
            /// from either collection look alike in the output.
            /// </summary>
            internal IEnumerable<Telvozo.MyFamilyTree.Note> NewTests(Telvozo.MyFamilyTree.Source param)
            {
                return param.Notes.Notes;
            }

            /// <summary>
            /// Pairs a source with one of its notes, so the filter and projection steps after it
            /// can reach both values.
            /// </summary>
            internal ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note> MoveTests(Telvozo.MyFamilyTree.Source setup, Telvozo.MyFamilyTree.Note pred)
            {
                return new ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note>(setup, pred);
            }

            /// <summary>
            /// Drops pairs whose Text is null, empty or only whitespace, so blank notes never reach
            /// DefineTests. The same test is repeated for every owner kind below.
            /// </summary>
            internal bool PrepareTests(ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note> def)
            {
                return !string.IsNullOrWhiteSpace(def.n.Text);
            }

            /// <summary>
            /// The title comes from SourceTitleFormatter.DisplayTitle of the pair's s member, not
            /// from the Text, so every note on one source carries the same title.
            /// </summary>
            internal RegSystem<string, string, string> DefineTests(ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note> value)
            {
                return new RegSystem<string, string, string>(value.n.Text, SourceTitleFormatter.DisplayTitle(value.s), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Source);
            }

            internal IEnumerable<Telvozo.MyFamilyTree.Note> RegisterTests(Telvozo.MyFamilyTree.Source setup)
            {
                return setup.DataNotes.Notes;
            }

            /// <summary>
            /// This pair step and SearchTests serve the DataNotes path and match MoveTests and
            /// DefineTests step for step. Any change to the source label format has to be made in
            /// both DefineTests and SearchTests.
            /// </summary>
            internal ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note> PublishTests(Telvozo.MyFamilyTree.Source res, Telvozo.MyFamilyTree.Note cont)
            {
                return new ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note>(res, cont);
            }

            internal bool ExcludeTests(ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note> instance)
            {
                return !string.IsNullOrWhiteSpace(instance.n.Text);
            }

            internal RegSystem<string, string, string> SearchTests(ExporterSystem<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.Note> param)
            {
                return new RegSystem<string, string, string>(param.n.Text, SourceTitleFormatter.DisplayTitle(param.s), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Source);
            }

            /// <summary>
            /// Starts the repository-citation path: each citation listed on the source becomes one
            /// owner, whose notes GetTests then reads.
            /// </summary>
            internal IEnumerable<Telvozo.MyFamilyTree.SourceRepositoryCitation> SortTests(Telvozo.MyFamilyTree.Source first)
            {
                return first.Repositories;
            }

            /// <summary>
            /// Keeps the source alongside the citation, so later steps can still reach both.
            /// </summary>
            internal SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation> ManageTests(Telvozo.MyFamilyTree.Source last, Telvozo.MyFamilyTree.SourceRepositoryCitation visitor)
            {
                return new SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation>(last, visitor);
            }

            /// <summary>
            /// Notes come from the object returned by CollectSystem on the pair, not from the
            /// source itself.
            /// </summary>
            internal IEnumerable<Telvozo.MyFamilyTree.Note> GetTests(SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation> param)
            {
                return param.CollectSystem().Notes.Notes;
            }

            internal ListErrorMessage<SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation>, Telvozo.MyFamilyTree.Note> CustomizeTests(SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation> def, Telvozo.MyFamilyTree.Note cust)
            {
                return new ListErrorMessage<SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation>, Telvozo.MyFamilyTree.Note>(def, cust);
            }

            internal bool VerifyTests(ListErrorMessage<SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation>, Telvozo.MyFamilyTree.Note> info)
            {
                return !string.IsNullOrWhiteSpace(info.n.Text);
            }

            internal RegSystem<string, string, string> FlushTests(ListErrorMessage<SchemaStubMap<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.SourceRepositoryCitation>, Telvozo.MyFamilyTree.Note> value)
            {
                // The repository title is not stored on the citation. The Repository value from
                // WriteInitializer().CollectSystem() is looked up with Find in
                // FamilyTreeData.Instance.Repositories, and RepositoryTitleFormatter formats the
                // result. The label therefore depends on the shared family-tree data at the time
                // of the call.
                return new RegSystem<string, string, string>(value.n.Text, RepositoryTitleFormatter.DisplayTitle(FamilyTreeData.Instance.Repositories.Find(value.WriteInitializer().CollectSystem().Repository, null)), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Repository);
            }

            /// <summary>
            /// Reads notes attached directly to a repository, as opposed to those reached through a
            /// source's citation. Both paths use the Repository type label.
            /// </summary>
            internal IEnumerable<Telvozo.MyFamilyTree.Note> FillTests(Telvozo.MyFamilyTree.Repository init)
            {
                return init.Notes.Notes;
            }

            internal ErrorStubMap<Telvozo.MyFamilyTree.Repository, Telvozo.MyFamilyTree.Note> RemoveTests(Telvozo.MyFamilyTree.Repository res, Telvozo.MyFamilyTree.Note pred)
            {
                return new ErrorStubMap<Telvozo.MyFamilyTree.Repository, Telvozo.MyFamilyTree.Note>(res, pred);
            }

            internal bool CancelTests(ErrorStubMap<Telvozo.MyFamilyTree.Repository, Telvozo.MyFamilyTree.Note> key)
            {
                return !string.IsNullOrWhiteSpace(key.n.Text);
            }

            internal RegSystem<string, string, string> CalculateTests(ErrorStubMap<Telvozo.MyFamilyTree.Repository, Telvozo.MyFamilyTree.Note> config)
            {
                // Here the repository comes straight from RevertInitializer on the pair, with no
                // lookup in the shared data.
                return new RegSystem<string, string, string>(config.n.Text, RepositoryTitleFormatter.DisplayTitle(config.RevertInitializer()), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Repository);
            }

            /// <summary>
            /// Visibility gate for packaged files, delegated to PrivacyVisibility.IsFileVisible
            /// with its flag argument set to false.
            /// </summary>
            internal bool CollectTests(Telvozo.MyFamilyTree.PackagedFile last)
            {
                return PrivacyVisibility.IsFileVisible(last, false);
            }

            internal IEnumerable<Telvozo.MyFamilyTree.Note> ReadTests(Telvozo.MyFamilyTree.PackagedFile last)
            {
                return last.Notes.Notes;
            }

            internal FileAndNotePair<Telvozo.MyFamilyTree.PackagedFile, Telvozo.MyFamilyTree.Note> InstantiateTests(Telvozo.MyFamilyTree.PackagedFile instance, Telvozo.MyFamilyTree.Note cont)
            {
                return new FileAndNotePair<Telvozo.MyFamilyTree.PackagedFile, Telvozo.MyFamilyTree.Note>(instance, cont);
            }

            internal bool InterruptTests(FileAndNotePair<Telvozo.MyFamilyTree.PackagedFile, Telvozo.MyFamilyTree.Note> key)
            {
                return !string.IsNullOrWhiteSpace(key.n.Text);
            }

            internal RegSystem<string, string, string> CheckTests(FileAndNotePair<Telvozo.MyFamilyTree.PackagedFile, Telvozo.MyFamilyTree.Note> v)
            {
                // Uses the FileName reached through m as the title, so files are labeled by name
                // rather than by a title formatter.
                return new RegSystem<string, string, string>(v.n.Text, v.m.FileName, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_PackagedFile);
            }

            /// <summary>
            /// Person gate for the spouse path; LogoutTests applies the same ConcatFailureField
            /// test on the parent path.
            /// </summary>
            internal bool IncludeTests(Telvozo.MyFamilyTree.Person def)
            {
                return ConcatFailureField(def);
            }

            /// <summary>
            /// Each spouse relationship of the person becomes a separate owner of notes.
            /// </summary>
            internal IEnumerable<Telvozo.MyFamilyTree.SpouseRelationship> UpdateTests(Telvozo.MyFamilyTree.Person first)
            {
                return first.SpouseRelationships;
            }

            internal ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> CallTests(Telvozo.MyFamilyTree.Person v, Telvozo.MyFamilyTree.SpouseRelationship reg)
            {
                return new ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>(v, reg);
            }

            /// <summary>
            /// Spouse relationships pass two gates. This one checks the relationship itself, and
            /// InsertTests checks the person at its other end. The parent path has only the person
            /// check, in ViewTests.
            /// </summary>
            internal bool PushTests(ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> key)
            {
                return PrivacyVisibility.IsRelationshipVisible(key.CancelField());
            }

            internal bool InsertTests(ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> asset)
            {
                return PrivacyVisibility.IsPersonVisible(asset.CancelField().RelationTo);
            }

            /// <summary>
            /// Notes are the LinkNotes of the relationship returned by CancelField, not the
            /// person's own notes.
            /// </summary>
            internal IEnumerable<Telvozo.MyFamilyTree.Note> TestTests(ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> setup)
            {
                return setup.CancelField().LinkNotes.Notes;
            }

            internal ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.Note> ListTests(ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> ident, Telvozo.MyFamilyTree.Note cont)
            {
                return new ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.Note>(ident, cont);
            }

            internal bool DeleteTests(ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.Note> reference)
            {
                return !string.IsNullOrWhiteSpace(reference.n.Text);
            }

            internal RegSystem<string, string, string> FindTests(ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.Note> last)
            {
                // The title joins both persons' full names, using the separator string from
                // CustomerCustomer.DeleteGenericInitializer, after sorting them with the default
                // string comparer. The label is then the same whichever spouse the relationship
                // was reached from: starting from Smith Ann or from Brown Tom, Brown Tom comes
                // first. The key-selector delegate is built once and cached in _ItemCreator by the
                // ?? assignment.
                return new RegSystem<string, string, string>(last.n.Text, string.Join((string)CustomerCustomer.DeleteGenericInitializer(29346), new List<string> { last.WriteInitializer().p.PrimaryName.FullNamesFullSurname, last.WriteInitializer().CancelField().RelationTo.PrimaryName.FullNamesFullSurname }.OrderBy(_ItemCreator ?? (_ItemCreator = new Func<string, string>(m_AttrEvent.CompareTests)))), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Relationship);
            }

            /// <summary>
            /// Returns its input unchanged, the shape of an identity key selector such as the one
            /// FindTests passes to OrderBy.
            /// </summary>
            internal string CompareTests(string init)
            {
                return init;
            }

            internal bool LogoutTests(Telvozo.MyFamilyTree.Person last)
            {
                return ConcatFailureField(last);
            }

            /// <summary>
            /// Parent path: each parent relationship of the person becomes an owner of notes.
            /// </summary>
            internal IEnumerable<Telvozo.MyFamilyTree.ParentRelationship> CreateTests(Telvozo.MyFamilyTree.Person spec)
            {
                return spec.ParentRelationships;
            }

            internal ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship> DestroyTests(Telvozo.MyFamilyTree.Person spec, Telvozo.MyFamilyTree.ParentRelationship pol)
            {
                return new ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship>(spec, pol);
            }

            /// <summary>
            /// Only the person at the other end is checked here; this path has no
            /// relationship-level gate.
            /// </summary>
            internal bool ViewTests(ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship> asset)
            {
                return PrivacyVisibility.IsPersonVisible(asset.CancelField().RelationTo);
            }

            internal IEnumerable<Telvozo.MyFamilyTree.Note> AssetTests(ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship> first)
            {
                return first.CancelField().LinkNotes.Notes;
            }

            internal ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship>, Telvozo.MyFamilyTree.Note> SelectTests(ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship> last, Telvozo.MyFamilyTree.Note selection)
            {
                return new ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship>, Telvozo.MyFamilyTree.Note>(last, selection);
            }

            internal bool StopTests(ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship>, Telvozo.MyFamilyTree.Note> ident)
            {
                return !string.IsNullOrWhiteSpace(ident.n.Text);
            }

            internal RegSystem<string, string, string> ResetTests(ListErrorMessage<ListInvocationClass<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.ParentRelationship>, Telvozo.MyFamilyTree.Note> item)
            {
                // Builds the same kind of label as FindTests, from the parent relationship, with
                // its own delegate cached in _DispatcherCreator. Because of the sort, the two
                // names appear in string order, not in the order the list was built.
                return new RegSystem<string, string, string>(item.n.Text, string.Join((string)CustomerCustomer.DeleteGenericInitializer(29346), new List<string> { item.WriteInitializer().p.PrimaryName.FullNamesFullSurname, item.WriteInitializer().CancelField().RelationTo.PrimaryName.FullNamesFullSurname }.OrderBy(_DispatcherCreator ?? (_DispatcherCreator = new Func<string, string>(m_AttrEvent.LoginTests)))), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Relationship);
            }

            /// <summary>
            /// Identity function with the same shape as the sort key used in ResetTests.
            /// </summary>
            internal string LoginTests(string setup)
            {
                return setup;
            }

            /// <summary>
            /// Reduces a finished record to its Name and Note values.
            /// </summary>
            internal PrototypeStubMap<string, string> PatchTests(RegSystem<string, string, string> def)
            {
                return new PrototypeStubMap<string, string>(def.Name, def.Note);
            }

            /// <summary>
            /// Projects a record to its Name value alone.
            /// </summary>
            internal string VisitTests(RegSystem<string, string, string> spec)
            {
                return spec.Name;
            }

            /// <summary>
            /// Inverts MoveFailureField, so a string passes only when that helper returns false.
            /// </summary>
            internal bool ValidateTests(string instance)
            {
                return !MoveFailureField(instance);
            }

            /// <summary>
            /// Reads a member of any object through a dynamic GetMember call site;
            /// CreateFailureField produces the member name. The site is created on the first call
            /// and cached in a static field of TagBridgeID, so later calls skip the binder setup.
            /// StartTests, QueryTests, ConcatTests and InvokeTests follow the same pattern, each
            /// with its own cache slot and member name.
            /// </summary>
            internal object ChangeTests(object i)
            {
                if (TagBridgeID.m_ReaderPool == null)
                    TagBridgeID.m_ReaderPool = System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, (string)CreateFailureField(97052), typeof(PageEvent), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { (Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo)DisableFailureField(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                // The call site's Target performs the bound lookup; if the object has no such
                // member, the runtime binder throws here.
                return TagBridgeID.m_ReaderPool.Target(TagBridgeID.m_ReaderPool, i);
            }

            /// <summary>
            /// Same dynamic read with a different member name and cache slot; pairing a slot with
            /// the wrong name in any of these five methods would return the wrong member.
            /// </summary>
            internal object StartTests(object i)
            {
                if (TagBridgeID.merchantPool == null)
                    TagBridgeID.merchantPool = System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, (string)CreateFailureField(95074), typeof(PageEvent), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { (Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo)DisableFailureField(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                return TagBridgeID.merchantPool.Target(TagBridgeID.merchantPool, i);
            }

            internal object QueryTests(object i)
            {
                if (TagBridgeID._SingletonPool == null)
                    TagBridgeID._SingletonPool = System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, (string)CreateFailureField(92294), typeof(PageEvent), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { (Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo)DisableFailureField(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                return TagBridgeID._SingletonPool.Target(TagBridgeID._SingletonPool, i);
            }

            internal object ConcatTests(object i)
            {
                if (TagBridgeID.m_RulePool == null)
                    TagBridgeID.m_RulePool = System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, (string)CreateFailureField(91234), typeof(PageEvent), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { (Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo)DisableFailureField(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                return TagBridgeID.m_RulePool.Target(TagBridgeID.m_RulePool, i);
            }

            internal object InvokeTests(object i)
            {
                if (TagBridgeID.indexerPool == null)
                    TagBridgeID.indexerPool = System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, (string)CreateFailureField(89248), typeof(PageEvent), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { (Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo)DisableFailureField(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                return TagBridgeID.indexerPool.Target(TagBridgeID.indexerPool, i);
            }

            /// <summary>
            /// WriteTests, EnableTests and RateTests differ only in the CreateFailureField value
            /// they pass to FlushFailureField, together with CollectFailureField of the SNP. The
            /// bool result is returned as is.
            /// </summary>
            internal bool WriteTests(Telvozo.MyFamilyTree.MtDNASNP setup)
            {
                return FlushFailureField(CollectFailureField(setup), CreateFailureField(217534));
            }

            internal bool EnableTests(Telvozo.MyFamilyTree.MtDNASNP v)
            {
                return FlushFailureField(CollectFailureField(v), CreateFailureField(51134));
            }

            internal bool RateTests(Telvozo.MyFamilyTree.MtDNASNP info)
            {
                return FlushFailureField(CollectFailureField(info), CreateFailureField(51146));
            }

            /// <summary>
            /// MapTests, CloneTests and CountTests are identical: each casts SortFailureField's
            /// result for the SNP to string. A null result passes the cast, but a non-string object
            /// makes it throw.
            /// </summary>
            internal string MapTests(Telvozo.MyFamilyTree.MtDNASNP value)
            {
                return (string)SortFailureField(value);
            }

            /// <summary>
            /// ForgotTests and DisableTests both pass the same CreateFailureField value and their
            /// two strings to VisitFailureField, then cast the result to string.
            /// </summary>
            internal string ForgotTests(string first, string cfg)
            {
                return (string)VisitFailureField(CreateFailureField(40694), first, cfg);
            }

            internal string CloneTests(Telvozo.MyFamilyTree.MtDNASNP param)
            {
                return (string)SortFailureField(param);
            }

            internal string DisableTests(string spec, string cont)
            {
                return (string)VisitFailureField(CreateFailureField(40694), spec, cont);
            }

            internal string CountTests(Telvozo.MyFamilyTree.MtDNASNP instance)
            {
                return (string)SortFailureField(instance);
            }
        }
    }
}
