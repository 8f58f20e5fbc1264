/*
 * Walks a family-tree record and the notes, citations, addresses and place details nested in it,
 * handing each searchable value to Match. Each Search method first checks its own Include flag on
 * m_DispatcherFilter and returns before reading the record when that flag is off, so turning off a
 * parent kind also hides every child reached only through it. Child records are searched by
 * calling the matching Search method, which checks its own flag again. The result collection is
 * passed by ref down every call, so each Match call in one walk gets the variable the first caller
 * supplied.
 */
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Factories {
	internal static partial class FindReplaceEngine {
		/// <summary>
		/// Has no Include flag of its own, so it runs whenever the caller's flag allowed it; only
		/// its notes are gated again, by IncludeNotes inside SearchNote. rule must be null or an
		/// ObjectBase, or the casts throw InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchPlaceDetails(object owner, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> cfg, object rule) {
			// Each Match call here, as elsewhere, takes a value read from the record, the shared
			// collection, the result of StopDistributedRules for a fixed number, a second value,
			// the record itself and the outer record in the last slot.
			Match(FillDistributedRules(owner), ref cfg, StopDistributedRules(37186), PrintDistributedRules(), owner, (ObjectBase)rule);
			Match(SelectDistributedRules(owner), ref cfg, StopDistributedRules(141104), LogoutDistributedRules(), owner, (ObjectBase)rule);
			Match(SetDistributedRules(owner), ref cfg, StopDistributedRules(141084), StartDistributedRules(), owner, (ObjectBase)rule);
			// Notes are searched with the place details object as their owner, not the outer
			// record passed in rule.
			foreach (Note note in ((NoteCollection)PrepareDistributedRules(owner)).Notes) {
				SearchNote(note, ref cfg, owner);
			}
		}

		/// <summary>
		/// Returns at once unless IncludeAddresses is set, even when a repository or fact search
		/// called it. Twelve address fields are then matched in a fixed order, each with the outer
		/// record in tag as the last argument, so tag must be null or an ObjectBase.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchAddress(object setup, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> caller, object tag) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeAddresses) {
				return;
			}
			Match(ResolveDistributedRules(setup), ref caller, StopDistributedRules(134762), NewDistributedRules(), setup, (ObjectBase)tag);
			Match(ReadDistributedRules(setup), ref caller, StopDistributedRules(134788), MapDistributedRules(), setup, (ObjectBase)tag);
			Match(ManageDistributedRules(setup), ref caller, StopDistributedRules(134802), RemoveDistributedRules(), setup, (ObjectBase)tag);
			Match(VerifyDistributedRules(setup), ref caller, StopDistributedRules(134816), LoginDistributedRules(), setup, (ObjectBase)tag);
			Match(WriteDistributedRules(setup), ref caller, StopDistributedRules(134830), CheckDistributedRules(), setup, (ObjectBase)tag);
			Match(RateDistributedRules(setup), ref caller, StopDistributedRules(134842), InstantiateDistributedRules(), setup, (ObjectBase)tag);
			Match(ForgotDistributedRules(setup), ref caller, StopDistributedRules(134856), CalculateDistributedRules(), setup, (ObjectBase)tag);
			Match(InvokeDistributedRules(setup), ref caller, StopDistributedRules(55288), CountDistributedRules(), setup, (ObjectBase)tag);
			Match(RegisterDistributedRules(setup), ref caller, StopDistributedRules(141182), RevertDistributedRules(), setup, (ObjectBase)tag);
			Match(AssetDistributedStrategy(setup), ref caller, StopDistributedRules(141172), PrepareDistributedStrategy(), setup, (ObjectBase)tag);
			Match(ChangeDistributedStrategy(setup), ref caller, StopDistributedRules(141158), DefineDistributedStrategy(), setup, (ObjectBase)tag);
			Match(DeleteDistributedStrategy(setup), ref caller, StopDistributedRules(141196), PatchDistributedStrategy(), setup, (ObjectBase)tag);
		}

		/// <summary>
		/// config is the note itself and temp is the record that owns it; temp goes in as Match's
		/// last argument.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchNote(object config, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> result, object temp) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeNotes) {
				return;
			}
			Match(StopDistributedStrategy(config), ref result, StopDistributedRules(22538), ConcatDistributedStrategy(), config, (ObjectBase)temp);
		}

		/// <summary>
		/// Tasks are top-level in this walk: both Match calls pass null as the last argument, as do
		/// SearchRepository, the direct fields in SearchSource, SearchName and SearchMediaFile.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchTask(object init, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> visitor) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeTasks) {
				return;
			}
			// The same number, 37186, is also passed to StopDistributedRules in SearchPlaceDetails
			// and SearchMediaFile.
			Match(PostDistributedStrategy(init), ref visitor, StopDistributedRules(37186), CompareDistributedStrategy(), init, null);
			Match(CallDistributedStrategy(init), ref visitor, StopDistributedRules(35198), CreateDistributedStrategy(), init, null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchRepository(object ident, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> pol) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeRepositories) {
				return;
			}
			Match(InterruptDistributedStrategy(ident), ref pol, StopDistributedRules(37172), PublishDistributedStrategy(), ident, null);
			// Repository notes take the repository as owner and still need IncludeNotes.
			foreach (Note note in ((NoteCollection)PrepareDistributedRules(ident)).Notes) {
				SearchNote(note, ref pol, ident);
			}
			// The repository's address is searched with the repository as owner, and only if
			// IncludeAddresses is also set, since SearchAddress checks that flag.
			SearchAddress(AddDistributedStrategy(ident), ref pol, ident);
		}

		/// <summary>
		/// Casts task to Source, so anything else that is not null throws InvalidCastException at
		/// the first repository loop.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchSource(object task, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> counter) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeSources) {
				return;
			}
			Match(InsertDistributedStrategy(task), ref counter, StopDistributedRules(134874), CalcDistributedStrategy(), task, null);
			Match(OrderDistributedStrategy(task), ref counter, StopDistributedRules(82084), CancelDistributedStrategy(), task, null);
			Match(CloneDistributedStrategy(task), ref counter, StopDistributedRules(134902), EnableDistributedStrategy(), task, null);
			Match(RestartDistributedStrategy(task), ref counter, StopDistributedRules(22538), AwakeDistributedStrategy(), task, null);
			Match(MoveDistributedStrategy(task), ref counter, StopDistributedRules(37172), PublishDistributedStrategy(), task, null);
			// Call numbers are matched once per repository citation, with that citation rather
			// than the source as the last argument.
			foreach (SourceRepositoryCitation repository in ((Source)task).Repositories) {
				foreach (CallNumber callNumber in repository.CallNumbers) {
					Match(ListDistributedStrategy(callNumber), ref counter, StopDistributedRules(191208), DestroyDistributedStrategy(), callNumber, repository);
				}
				// Notes on each repository citation are searched with the source as owner, not the
				// citation.
				foreach (Note note in ((NoteCollection)PrepareDistributedRules(repository)).Notes) {
					SearchNote(note, ref counter, task);
				}
			}
			// Two separate note collections are read from the source, one through
			// PopDistributedStrategy and one through PrepareDistributedRules; both are searched
			// with the source as owner.
			foreach (Note note in ((NoteCollection)PopDistributedStrategy(task)).Notes) {
				SearchNote(note, ref counter, task);
			}
			foreach (Note note in ((NoteCollection)PrepareDistributedRules(task)).Notes) {
				SearchNote(note, ref counter, task);
			}
			// Each data event is matched with the source, cast to ObjectBase, as its last
			// argument.
			foreach (SourceDataEvent dataEvent in ((Source)task).DataEvents) {
				Match(ExcludeDistributedStrategy(dataEvent), ref counter, StopDistributedRules(134924), CustomizeDistributedStrategy(), dataEvent, (ObjectBase)task);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchName(object config, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> vis) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeNames) {
				return;
			}
			// Six name fields are matched in order with null as the last argument.
			Match(ViewDistributedStrategy(config), ref vis, StopDistributedRules(134938), InitDistributedStrategy(), config, null);
			Match(FindDistributedStrategy(config), ref vis, StopDistributedRules(134952), UpdateDistributedStrategy(), config, null);
			Match(ValidateDistributedStrategy(config), ref vis, StopDistributedRules(51368), ReflectDistributedStrategy(), config, null);
			Match(ResetDistributedStrategy(config), ref vis, StopDistributedRules(8660), IncludeDistributedStrategy(), config, null);
			Match(QueryDistributedStrategy(config), ref vis, StopDistributedRules(134972), ConnectDistributedStrategy(), config, null);
			Match(TestDistributedStrategy(config), ref vis, StopDistributedRules(134990), DisableDistributedStrategy(), config, null);
			// Notes and citations of the name are gated by their own flags, so IncludeNames alone
			// does not bring them in; both take the name as owner.
			foreach (Note note in ((NoteCollection)PrepareDistributedRules(config)).Notes) {
				SearchNote(note, ref vis, config);
			}
			foreach (Citation citation in ((CitationCollection)CollectDistributedStrategy(config)).Citations) {
				SearchCitation(citation, ref vis, config);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchFact(object instance, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> connection, object template) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeFacts) {
				return;
			}
			// Notes are searched before any field of the fact; with IncludeFacts off none of them
			// are reached, whatever IncludeNotes says.
			foreach (Note note in ((NoteCollection)PrepareDistributedRules(instance)).Notes) {
				SearchNote(note, ref connection, instance);
			}
			// The field from SearchDistributedStrategy is matched when FlushDistributedStrategy
			// returns 0 and VisitDistributedStrategy on the SortDistributedStrategy value is true,
			// or when GetDistributedStrategy on that same value is true. Because of
			// short-circuiting, Visit runs only when Flush is 0, and Get runs whenever the first
			// part is false. Example: Flush returns 1, so Visit is skipped and the field is
			// matched only if Get returns true.
			if ((FlushDistributedStrategy(instance) == 0 && VisitDistributedStrategy(SortDistributedStrategy(instance), StopDistributedRules(58756)))
				|| GetDistributedStrategy(SortDistributedStrategy(instance), StopDistributedRules(29286))) {
				Match(SearchDistributedStrategy(instance), ref connection, StopDistributedRules(90454), SetupDistributedStrategy(), instance, (ObjectBase)template);
			}
			Match(ComputeDistributedStrategy(instance), ref connection, StopDistributedRules(90584), PushDistributedStrategy(), instance, (ObjectBase)template);
			Match(RunDistributedStrategy(instance), ref connection, StopDistributedRules(90540), FillDistributedStrategy(), instance, (ObjectBase)template);
			// Reuses SetupDistributedStrategy() as the fourth argument, the same value as the
			// conditional match above.
			Match(PrintDistributedStrategy(instance), ref connection, StopDistributedRules(90396), SetupDistributedStrategy(), instance, (ObjectBase)template);
			Match(SelectDistributedStrategy(instance), ref connection, StopDistributedRules(90502), LogoutDistributedStrategy(), instance, (ObjectBase)template);
			// Place details and the address are handed off with the fact as owner; place details
			// has no flag of its own, while the address still needs IncludeAddresses.
			SearchPlaceDetails(SetDistributedStrategy(instance), ref connection, instance);
			SearchAddress(StartDistributedStrategy(instance), ref connection, instance);
			// Citations take the fact as owner and still need IncludeCitations.
			foreach (Citation citation in ((CitationCollection)ResolveDistributedStrategy(instance)).Citations) {
				SearchCitation(citation, ref connection, instance);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchCitation(object citation, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> pred, object temp) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeCitations) {
				return;
			}
			foreach (Note note in ((NoteCollection)PrepareDistributedRules(citation)).Notes) {
				SearchNote(note, ref pred, citation);
			}
			// The field from ReadDistributedStrategy is matched only when the citation's role is
			// CitationRole.Custom; every other role skips it.
			if (NewDistributedStrategy(citation) == CitationRole.Custom) {
				Match(ReadDistributedStrategy(citation), ref pred, StopDistributedRules(135072), MapDistributedStrategy(), citation, (ObjectBase)temp);
			}
			// This match runs for every role, after the citation's notes.
			Match(ManageDistributedStrategy(citation), ref pred, StopDistributedRules(22538), RemoveDistributedStrategy(), citation, (ObjectBase)temp);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SearchMediaFile(object item, ref Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem> second) {
			if (!FindReplaceEngine.m_DispatcherFilter.IncludeMultimedia) {
				return;
			}
			// VerifyDistributedStrategy(item) is called afresh for each of the three matches and
			// the field is read from its result, while item itself stays the fifth argument.
			Match(LoginDistributedStrategy(VerifyDistributedStrategy(item)), ref second, StopDistributedRules(37172), VisitDistributedRules(), item, null);
			Match(WriteDistributedStrategy(VerifyDistributedStrategy(item)), ref second, StopDistributedRules(37186), SearchDistributedRules(), item, null);
			Match(CheckDistributedStrategy(VerifyDistributedStrategy(item)), ref second, StopDistributedRules(134924), RateDistributedStrategy(), item, null);
			foreach (Note note in ((NoteCollection)PrepareDistributedRules(item)).Notes) {
				SearchNote(note, ref second, item);
			}
			// Citations take the media item as owner and still need IncludeCitations.
			foreach (Citation citation in ((CitationCollection)InstantiateDistributedStrategy(item)).Citations) {
				SearchCitation(citation, ref second, item);
			}
		}
	}
}
