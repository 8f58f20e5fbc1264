/*
 * Groups each child's parent links into family records for GEDCOM export, keyed by the pair of
 * parent ids. AddFamilyLinks ranks the two parents by sex, skips links it has already handled,
 * derives role and status labels, and decides whether the child joins one shared family or
 * separate single-parent families. RecordChildInFamily then creates or reuses that family, adds
 * the child once and indexes the child record by child id. Static helpers wrap casts and
 * resource-string lookups. DelegateCache and FileIdMatcher hold selector and predicate methods for
 * ordering facts, filtering notes and matching packaged files by id.
 */
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;
using System.Collections;
using xl = System.Xml.Linq;
using static System.Windows.Media.Brushes;
using System.Windows.Interop;
using System.Windows.Controls;

namespace FamilyTreeExport2 {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Xml;
	using Telvozo.FamilyTreeQueries;
	using Telvozo.MyFamilyTree;
	using Localization3;
	internal partial class GedcomWriter: IDisposable {
		private partial class ExportSettings: Dictionary<string, FamilyLink> {
			/// <summary>
			/// Static, so one value is shared by every instance; IsCacheEmpty tests it for null and
			/// GetCachedIndex casts it back.
			/// </summary>
			private static object cachedIndex;
			public ExportSettings() {
				childFlags = new();
				childLinksByFamily = new();
				familyLinksByParent = new();
				// Sex ranks used by GetSexOrder: male 0, unknown, not-yet-known and other 1,
				// female 2, so an ascending sort puts a male first and a female last.
				sexCounts = new() { { Sex.Male, 0 }, { Sex.Unknown, 1}, { Sex.NotYetKnown, 1 }, { Sex.Other, 1}, { Sex.Female, 2}};
			}
			private void AddFamilyLinks(Person child, Person firstParent, Person secondParent, SpouseLink relationship) {
				var (primary, secondary) = OrderParents(firstParent, secondParent);
				var primaryLink = (ParentChildLink)ResolveLink(primary, child);
				// HasValidId marks an id the first time it sees it and returns true only on a
				// repeat, so an already handled link ends the call with nothing recorded. The
				// primary id is marked before the secondary one is checked.
				if (HasValidId(primaryLink?.Id)) {
					return;
				}
				var secondaryLink = (ParentChildLink)ResolveLink(secondary, child);
				if (HasValidId(secondaryLink?.Id)) {
					return;
				}
				FamilyChildLink familyChild = relationship?.GetFamilyChildLink(child);
				var notes = familyChild?.Notes.Notes.ToList();
				var (status, customStatus) = GetFamilyChildLabels(familyChild);
				var (primaryRole, primaryModifier) = GetParentChildLabels(primaryLink);
				var (secondaryRole, secondaryModifier) = GetParentChildLabels(secondaryLink);
				// A missing link or relationship contributes a default DateTime, so each list
				// always holds three entries; RecordChildInFamily appends them to the family.
				var savedDates = new List<DateTime>() { primaryLink?.LastSaved ?? new(), secondaryLink?.LastSaved ?? new(), relationship?.LastSaved ?? new() };
				var createdDates = new List<DateTime>() { primaryLink?.Created ?? new(), secondaryLink?.Created ?? new(), relationship?.Created ?? new() };
				if (primary != null && secondary != null) {
					// Both parents give the same role and modifier, so the child gets one joint
					// record in the couple's family.
					if (AreStringsEqual(secondaryRole, primaryRole) && primaryModifier == secondaryModifier) {
						var joint = new ChildRecord { Child = (string)GetObjectId(child) };
						SetParentRole(joint, primaryRole);
						SetChildRole(joint, primaryModifier);
						SetChildKind(joint, GetResourceString(43670));
						joint.Notes = notes;
						SetChildStatus(joint, status);
						SetCustomChildStatus(joint, customStatus);
						RecordChildInFamily(primary, secondary, joint, savedDates, createdDates);
						return;
					}
					// 38934 is the label GetParentChildLabels returns for Natural. For example,
					// with primary Adopted and secondary Natural, the record takes the primary's
					// role and modifier.
					if (AreStringsEqual(secondaryRole, GetResourceString(38934)) && !IsBlankString(primaryRole)) {
						var byPrimary = new ChildRecord { Child = (string)GetObjectId(child) };
						SetParentRole(byPrimary, primaryRole);
						SetChildRole(byPrimary, primaryModifier);
						SetChildKind(byPrimary, GetResourceString(43658));
						byPrimary.Notes = notes;
						SetChildStatus(byPrimary, status);
						SetCustomChildStatus(byPrimary, customStatus);
						RecordChildInFamily(primary, secondary, byPrimary, savedDates, createdDates);
						return;
					}
					// Mirror of the previous case: the primary is natural and the secondary has a
					// non-blank role, so the secondary's labels are used.
					if (AreStringsEqual(primaryRole, GetResourceString(38934)) && !IsBlankString(secondaryRole)) {
						var bySecondary = new ChildRecord { Child = (string)GetObjectId(child) };
						SetParentRole(bySecondary, secondaryRole);
						SetChildRole(bySecondary, secondaryModifier);
						SetChildKind(bySecondary, GetResourceString(43646));
						bySecondary.Notes = notes;
						SetChildStatus(bySecondary, status);
						SetCustomChildStatus(bySecondary, customStatus);
						RecordChildInFamily(primary, secondary, bySecondary, savedDates, createdDates);
						return;
					}
				}
				// Reached when a parent is missing, or when both are present but their roles
				// differ and neither has the natural label. In that case the child is recorded in
				// two single-parent families, one keyed by the primary alone and one by the
				// secondary alone.
				if (primary != null) {
					var primaryOnly = new ChildRecord { Child = (string)GetObjectId(child) };
					SetParentRole(primaryOnly, primaryRole);
					SetChildRole(primaryOnly, primaryModifier);
					SetChildKind(primaryOnly, GetResourceString(43658));
					primaryOnly.Notes = notes;
					primaryOnly.Status = status;
					SetCustomChildStatus(primaryOnly, customStatus);
					RecordChildInFamily(primary, null, primaryOnly, savedDates, createdDates);
				}
				if (secondary != null) {
					var secondaryOnly = new ChildRecord { Child = child.Id };
					SetParentRole(secondaryOnly, secondaryRole);
					SetChildRole(secondaryOnly, secondaryModifier);
					SetChildKind(secondaryOnly, GetResourceString(43646));
					secondaryOnly.Notes = notes;
					SetChildStatus(secondaryOnly, status);
					SetCustomChildStatus(secondaryOnly, customStatus);
					RecordChildInFamily(null, secondary, secondaryOnly, savedDates, createdDates);
				}
			}
			private FamilyLink GetOrCreateFamily(Person first, Person second) {
				// A missing parent adds an empty string. For example, ids "P1" and null give the
				// key "P1".
				var key = (string)ComposeKey(first, second);
				if (!TryGetValue(key, out var family)) {
					family = new(first, second);
					// The id is the resource prefix plus the counter. Because the counter is
					// post-incremented, each new family takes the next number.
					SetFamilyIdValue(family, NextFamilyId());
					base[key] = family;
				}
				return family;
			}
			private (Person, Person) OrderParents(Person first, Person second) {
				if (second == null) {
					// With a single parent, a female goes to the second slot and anyone else to
					// the first, matching the order that two-parent sorting would give.
					return (first.Biology.Sex == Sex.Female ? null : first, first.Biology.Sex == Sex.Female ? first : null);
				}
				// OrderBy is stable, so equal ranks keep their given order. For example, (Female,
				// Male) ranks 2 and 0, which gives (Male, Female).
				var ordered = new List<Person>{ first, second }.OrderBy(GetSexOrder).ToList();
				return (ordered[0], ordered[1]);
			}
			/// <summary>
			/// Appends to the key's existing list, or starts a new one-item list.
			/// </summary>
			private static void AddToListMap<T>(object key, T item, Dictionary<string, List<T>> map) {
				if (map.TryGetValue((string)key, out var list)) {
					list.Add(item);
				}
				else {
					map[(string)key] = new() { item };
				}
			}
			private void RecordChildInFamily(Person first, Person second, ChildRecord record, IEnumerable<DateTime> savedDates, IEnumerable<DateTime> createdDates) {
				// The family is created even when the record is null or the child is already
				// present.
				var family = GetOrCreateFamily(first, second);
				// A child already in this family is ignored entirely: no dates are appended and no
				// second index entry is made.
				if (record != null && !family.GetChildIds().Contains(record.Child)) {
					family.GetChildIds().Add(record.Child);
					family.GetSavedDates().AddRange(savedDates);
					family.GetCreatedDates().AddRange(createdDates);
					record.Family = family.Id;
					AddToListMap<ChildRecord>(record.Child, record, GetChildLinks());
				}
			}
			/// <summary>
			/// Returns a role label and a modifier. Step and Guardian share role 39032 and differ
			/// only in modifier. An unmatched modifier or a null link falls through to that same
			/// role with the custom modifier, which is null when the link is null.
			/// </summary>
			internal static (string, string) GetParentChildLabels(object link) {
				if (((ParentChildLink)link)?.ParentChildModifier is ParentChildModifier modifier) {
					switch (modifier) {
					case ParentChildModifier.Natural:
						return (StringTable.cwao(38934), null);
					case ParentChildModifier.Adopted:
						return (StringTable.cwao(38948), null);
					case ParentChildModifier.Foster:
						return (StringTable.cwao(44678), null);
					case ParentChildModifier.Step:
						return (StringTable.cwao(39032), StringTable.cwao(327380));
					case ParentChildModifier.Guardian:
						return (StringTable.cwao(39032), StringTable.cwao(327360));
					case ParentChildModifier.Sealing:
						return (StringTable.cwao(38966), null);
					}
				}
				return (StringTable.cwao(39032), ((ParentChildLink)link)?.CustomParentChildModifier);
			}
			/// <summary>
			/// A null link yields a null status and reaches the default arm, so it returns the same
			/// pair as Blank.
			/// </summary>
			internal static (string, string) GetFamilyChildLabels(object link) => ((FamilyChildLink)link)?.Status switch {
				FamilyChildStatus.Blank => (null, null),
				FamilyChildStatus.Challenged =>
					(StringTable.cwao(44334), ((FamilyChildLink)link).CustomStatus),
				FamilyChildStatus.Proven => (StringTable.cwao(44318), ((FamilyChildLink)link).CustomStatus),
				FamilyChildStatus.Disproven => (StringTable.cwao(44358), ((FamilyChildLink)link).CustomStatus),
				_ => (null, null)
			};
			private bool HasValidId(string id) {
				// Blank ids are never recorded, so they never count as already seen.
				if (string.IsNullOrWhiteSpace(id)) {
					return false;
				}
				if (childFlags.TryGetValue(id, out var seen) && seen) {
					return true;
				}
				childFlags[id] = true;
				return false;
			}
			private string NextFamilyId() => (string)ConcatStrings(GetResourceString(37224), (idCounter++).ToString());
			internal static string ComposeFamilyKey(object first, object second) => string.Concat(((ObjectBase)first)?.Id, ((ObjectBase)second)?.Id);
			/// <summary>
			/// A null person ranks 3, after every real sex rank.
			/// </summary>
			private int GetSexOrder(Person person) => person != null ? sexCounts[GetBiologySex(person.Biology)] : 3;
			internal static object GetPerson1(object link) => ((RelationshipLink)link).Person1;
			internal static object GetPerson2(object link) => ((RelationshipLink)link).Person2;
			internal static bool AdvanceEnumerator(object enumerator) => ((IEnumerator)enumerator).MoveNext();
			internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();
			internal static object GetParent(object link) => ((ParentChildLink)link).Parent;
			internal static bool IsCacheEmpty() => cachedIndex == null;
			internal static ExportSettings GetCachedIndex() => (ExportSettings)cachedIndex;
			internal static void SetFamilyRelationship(object family, object relationship) => ((FamilyLink)family).Relationship = (SpouseLink)relationship;
			internal static DateTime GetLastSaved(object item) => ((ObjectBase)item).LastSaved;
			internal static void SetFamilyId(object record, object id) => ((AttributeRecord)record).Family = (string)id;
			internal static object ResolveSpouse(object relationship, object person) => ((SpouseLink)relationship).GetFamilySpouseLink((Person)person);
			internal static object GetFamilyId(object family) => ((FamilyLink)family).Id;
			internal static object ResolveLink(object parent, object child) => RelationshipQueries.FindParentChildLink(parent, child);
			internal static bool AreStringsEqual(object first, object second) => (string)first == (string)second;
			internal static object GetObjectId(object item) => ((ObjectBase)item).Id;
			internal static void SetChildId(object record, object id) => ((ChildRecord)record).Child = (string)id;
			internal static void SetParentRole(object record, object role) => ((ChildRecord)record).SetRole((string)role);
			internal static void SetChildRole(object record, object role) => ((ChildRecord)record).SetSummary((string)role);
			internal static object GetResourceString(int id) => StringTable.cwao(id);
			internal static void SetChildKind(object record, object kind) => ((ChildRecord)record).SetOrigin((string)kind);
			internal static void SetChildStatus(object record, object status) => ((ChildRecord)record).Status = (string)status;
			internal static void SetCustomChildStatus(object record, object status) => ((ChildRecord)record).CustomStatus = (string)status;
			internal static bool IsBlankString(object text) => string.IsNullOrWhiteSpace((string)text);
			internal static object ComposeKey(object first, object second) => ComposeFamilyKey(first, second);
			internal static void SetFamilyIdValue(object family, object id) => ((FamilyLink)family).Id = (string)id;
			internal static object ConcatStrings(object first, object second) => string.Concat((string)first, (string)second);
			internal static Sex GetBiologySex(object biology) => ((Biology)biology).Sex;
		}
		[Serializable]
		private sealed partial class DelegateCache {
			/// <summary>
			/// A shared instance whose methods match the signatures of the static delegate fields
			/// below.
			/// </summary>
			public static readonly DelegateCache Shared = new();
			public static Func<Person, int> PersonTreeSelector;
			public static Func<string, Note> NoteFromString;
			public static Func<Fact, double> FactDateValue;
			public static Func<SourceRepositoryCitation, string> CitationSourceName;
			public static Func<Note, string> NoteTextOf;
			public static Func<Fact, bool> FactHasDate;
			public static Func<Fact, bool> FactIsDated;
			public static Func<Fact, double> FactSortValue;
			public static Func<Note, string> NoteContent;
			public static Func<FlatNote, string> FlatNoteText;
			public static Func<FlatNote, bool> FlatNoteNonEmpty;
			public static Func<ChildRecord, bool> ChildRecordHasFamily;
			public static Func<Fact, bool> FactIsValid;
			public static Func<Fact, double> FactSortKey;
			public static Func<FactPair<ChildRecord, Fact>, Fact> FactSelector;
			public static Func<FactPair<ChildRecord, Fact>, ChildRecord> FactOwnerSelector;
			public static Func<string, string> TrimText;
			public static Func<Note, bool> NoteIsFilled;
			public static Func<Note, bool> NoteHasText;
			public static Func<char, bool> IsNewlineChar;
			internal static DelegateCache Default;
			internal int GetTreeNumber(Person p) => p.Tree;
			/// <summary>
			/// Wraps story text in a Note and sets its format from resource 19960.
			/// </summary>
			internal Note CreateNote(string storyNote) {
				var note = new Note();
				SetNoteText(note, storyNote);
				SetNoteFormat(note, GetResourceString(19960));
				return note;
			}
			/// <summary>
			/// Undated facts get double.MaxValue, so they sort after dated ones in an ascending
			/// order.
			/// </summary>
			internal double GetEarliestDate(Fact fact) => ((CustomDate)GetDisplayDate(GetFactDate(fact))).FirstDate ?? double.MaxValue;
			internal string GetCitationName(SourceRepositoryCitation r) => (string)GetRepository(r);
			internal string GetNoteText(Note n) => (string)GetNoteText((object)n);
			/// <summary>
			/// True when the tag differs from resource 39584; HasTagValue is the exact inverse.
			/// </summary>
			internal bool HasDefaultTag(Fact f) => AreStringsNotEqual(f.Tag, GetResourceString(39584));
			internal bool IsPrimaryFact(Fact f) => f.IsPrimary;
			internal double GetFirstDateOrMax(Fact f) =>
				((CustomDate)GetDisplayDate(GetFactDate(f))).FirstDate ?? double.MaxValue;
			internal string ReadNoteText(Note t) => t.Text;
			internal string GetFlatNoteText(FlatNote t) => (string)GetNoteText((object)t);
			internal bool IsFlatNoteFilled(FlatNote n) => !IsBlankString(GetNoteText((object)n));
			/// <summary>
			/// Compares the record's role with 38948, the label GetParentChildLabels gives for
			/// Adopted.
			/// </summary>
			internal bool MatchesChildFamily(ChildRecord f) => AreStringsEqual(f.GetRole(), GetResourceString(38948));
			internal bool HasTagValue(Fact f) => (string)GetFactTag(f) == (string)GetResourceString(39584);
			internal double GetStartDateOrMax(Fact f) => ((CustomDate)GetDisplayDate(GetFactDate(f))).FirstDate ?? double.MaxValue;
			internal Fact GetFact(FactPair<ChildRecord, Fact> la) => la.Fact;
			internal ChildRecord GetFamilyChild(FactPair<ChildRecord, Fact> la) => la.Famc;
			internal string TrimmedText(string s) => (string)TrimString(s);
			internal bool HasNoteText(Note n) => !string.IsNullOrWhiteSpace((string)GetNoteText((object)n));
			internal bool HasNonBlankText(Note n) => !string.IsNullOrWhiteSpace(n.Text);
			/// <summary>
			/// Only carriage return and line feed count.
			/// </summary>
			internal bool IsNewline(char c) { switch (c) {
				case '\r': case '\n':
					return true;
			} return false; }
			/// <summary>
			/// Starts with a capacity of 256 characters and grows as needed.
			/// </summary>
			internal StringBuilder CreateBuilder() => new(256);
		}
		/// <summary>
		/// Matches packaged files whose id equals TargetId, compared as strings. Instance is static
		/// and shared.
		/// </summary>
		private sealed class FileIdMatcher {
			internal static FileIdMatcher Instance;
			public string TargetId;
			internal bool MatchesFile(PackagedFile t) => AreIdsEqual(ReadObjectId(t), TargetId);
			internal static bool HasNoInstance() => Instance == null;
			internal static FileIdMatcher GetInstance() => Instance;
			internal static object ReadObjectId(object item) => ((ObjectBase)item).Id;
			internal static bool AreIdsEqual(object first, object second) => (string)first == (string)second;
		}
	}
}
