/*
 * Gives callers typed access to family-tree records and framework calls through object-typed
 * parameters. Each static accessor casts its arguments to a concrete type from
 * Data2.FamilyTreeRoot, Telvozo.MyFamilyTree or the framework, then reads, sets or forwards a
 * single member. An argument of the wrong type throws InvalidCastException. The nested private
 * classes carry state in public fields (a reference record, an id, a byte prefix) and expose a
 * predicate that reads that state, so the fields must be assigned before the predicate runs. Every
 * nested class's construction goes through Startup.Bootstrapper.cwdq, either directly or via a
 * static Initialize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Accessors
{
	internal partial class Accessors2
	{
		/// <summary>
		/// Writes callNumber onto a SourceRepositoryCitation. A null callNumber casts to a null
		/// string, and that null is stored.
		/// </summary>
		internal static void SetCallNumber(object citation, object callNumber)
		{
			((Telvozo.MyFamilyTree.SourceRepositoryCitation)citation).CallNumber
				= (string)callNumber;

			return;
		}

		/// <summary>
		/// Forwards the three arguments unchanged to RowMapping.RowMapper.SplitDelimitedText and
		/// returns its result without a cast.
		/// </summary>
		internal static object InvokeMember(object a, int b, object c)
		{
			return RowMapping.RowMapper.SplitDelimitedText(
				a,
				b,
				c);
		}

		internal static void Initialize()
		{
			Startup.Bootstrapper.cwdq();

			return;
		}

		/// <summary>
		/// Returns the framework's shared ASCII encoding. It maps characters above 0x7F to '?' when
		/// encoding.
		/// </summary>
		internal static object GetAsciiEncoding()
		{
			return System.Text.Encoding.ASCII;
		}

		/// <summary>
		/// Fills array from the static data block named by fieldHandle. The array's element type
		/// and length must match that block, or the runtime throws.
		/// </summary>
		internal static void InitializeArray(
			object array,
			System.RuntimeFieldHandle fieldHandle)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray(
				(System.Array)array,
				fieldHandle);

			return;
		}

		/// <summary>
		/// Rounding is left entirely to MathHelpers.RoundToInt, so midpoint handling such as 2.5
		/// depends on that helper.
		/// </summary>
		internal static int ToInt(double value)
		{
			return App.MathUtilities.MathHelpers.RoundToInt(value);
		}

		/// <summary>
		/// Drops both the directory and the last extension, so "photos/scan.page1.jpg" becomes
		/// "scan.page1".
		/// </summary>
		internal static object GetBaseName(object path)
		{
			return Path.GetFileNameWithoutExtension((string)path);
		}

		/// <summary>
		/// Returns only the last extension including its dot, so "scan.page1.jpg" gives ".jpg".
		/// </summary>
		internal static object GetFileExtension(object path)
		{
			return Path.GetExtension((string)path);
		}

		/// <summary>
		/// The caller picks the comparison mode. For example, "Smith" starts with "sm" under
		/// OrdinalIgnoreCase but not under Ordinal.
		/// </summary>
		internal static bool StartsWithComparison(object text, object prefix, StringComparison comparison)
		{
			return ((string)text).StartsWith((string)prefix, comparison);
		}


		/// <summary>
		/// Formats with an explicit culture or provider and exactly three arguments. A placeholder
		/// index above {2} throws FormatException.
		/// </summary>
		internal static object FormatWith(
			object provider,
			object format,
			object arg0,
			object arg1,
			object arg2)
		{
			return string.Format((IFormatProvider)provider, (string)format, arg0, arg1, arg2);
		}

		/// <summary>
		/// Returns the citation's ReferenceRecordId.
		/// </summary>
		internal static int GetCitationNumber(object citation)
		{
			return ((Data2.FamilyTreeRoot.Citation)citation).ReferenceRecordId;
		}

		/// <summary>
		/// Returns the citation's SourceType value as an object.
		/// </summary>
		internal static object GetCitationText(object citation)
		{
			return ((Data2.FamilyTreeRoot.Citation)citation).SourceType;
		}

		/// <summary>
		/// Returns the multimedia record's RelationNumber.
		/// </summary>
		internal static int GetMediaOrdinal(object media)
		{
			return ((Data2.FamilyTreeRoot.Multimedia)media).RelationNumber;
		}

		internal static int GetMultimediaSourceId(object media)
		{
			return ((Data2.FamilyTreeRoot.Multimedia)media).SourceId;
		}

		internal static object GetMultimediaPath(object media)
		{
			// Returns the multimedia record's RelationType value as an object.
			return ((Data2.FamilyTreeRoot.Multimedia)media).RelationType;
		}

		/// <summary>
		/// Returns the multimedia record's EventId.
		/// </summary>
		internal static int GetMultimediaType2(object media)
		{
			return ((Data2.FamilyTreeRoot.Multimedia)media).EventId;
		}

		/// <summary>
		/// Holds one static Func slot per key selector and per identity selector for each record
		/// type, plus instance methods whose signatures match those slots. Each instance method
		/// forwards to a static object-typed helper that casts and reads one member.
		/// </summary>
		[System.Serializable]
		private sealed class CachedDelegates
		{

			public static readonly
				CachedDelegates Instance;

			public static System.Func<Data2.FamilyTreeRoot.Person, int> PersonKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.Person, Data2.FamilyTreeRoot.Person> PersonSelf;


			public static System.Func<Data2.FamilyTreeRoot.Person, int> PersonIdKey;

			public static System.Func<Data2.FamilyTreeRoot.Person, Data2.FamilyTreeRoot.Person> PersonCopy;


			public static System.Func<Data2.FamilyTreeRoot.Name, int> NameKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.Name, Data2.FamilyTreeRoot.Name> NameSelf;


			public static System.Func<Data2.FamilyTreeRoot.Event, int> EventKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.Event, Data2.FamilyTreeRoot.Event> EventSelf;


			public static System.Func<Data2.FamilyTreeRoot.Child, int> ChildKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.Child, Data2.FamilyTreeRoot.Child> ChildSelf;


			public static System.Func<Data2.FamilyTreeRoot.Source, int> SourceKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.Source, Data2.FamilyTreeRoot.Source> SourceSelf;


			public static System.Func<Data2.FamilyTreeRoot.Repository, int> RepositoryKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.Repository, Data2.FamilyTreeRoot.Repository> RepositorySelf;


			public static System.Func<Data2.FamilyTreeRoot.Place, int> PlaceKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.Place, Data2.FamilyTreeRoot.Place> PlaceSelf;


			public static System.Func<Data2.FamilyTreeRoot.EventType, int> EventTypeKeyOf;

			public static System.Func<Data2.FamilyTreeRoot.EventType, Data2.FamilyTreeRoot.EventType> EventTypeSelf;


			public static System.Func<Data2.FamilyTreeRoot.Person, int> PersonOrdinal;

			public static System.Func<Data2.FamilyTreeRoot.Person, int> PersonSortKey;


			public static System.Func<Data2.FamilyTreeRoot.Event, int> EventSortKey;

			public static System.Func<Data2.FamilyTreeRoot.Source, int> SourceSortKey;


			public static System.Func<KeyValuePair<int, Data2.FamilyTreeRoot.EventType>, bool> GroupedEntryFilter;

			public static System.Func<KeyValuePair<int, Data2.FamilyTreeRoot.EventType>, int> EntryTypeKey;


			public static System.Func<Data2.FamilyTreeRoot.Event, Telvozo.MyFamilyTree.Fact> EventToFact;

			public static System.Func<Telvozo.MyFamilyTree.Fact, bool> FactFilter;

			/// <summary>
			/// cwdq runs before Instance is created, and the instance constructor calls it again
			/// through Initialize, so it executes twice during type initialization.
			/// </summary>
			static CachedDelegates()
			{
				Startup.Bootstrapper.cwdq();

				Instance = new CachedDelegates();
			}


			public CachedDelegates()
			{
				Initialize();
			}


			internal int GetPersonKey(
				Data2.FamilyTreeRoot.Person person)
			{
				return PersonIdOf(
					person);
			}

			internal
				Data2.FamilyTreeRoot.Person IdentityPerson(
					Data2.FamilyTreeRoot.Person r)
			{
				return r;
			}


			internal int GetPersonId(
				Data2.FamilyTreeRoot.Person e)
			{
				return e.PersonId;
			}

			internal
				Data2.FamilyTreeRoot.Person IdentityPersonCopy(
					Data2.FamilyTreeRoot.Person r)
			{
				return r;
			}


			internal
				int GetNameId(
					Data2.FamilyTreeRoot.Name r)
			{
				return r.RecordNumber;
			}

			internal
				Data2.FamilyTreeRoot.Name IdentityName(
					Data2.FamilyTreeRoot.Name r)
			{
				return r;
			}


			internal
				int GetEventId(
					Data2.FamilyTreeRoot.Event r)
			{
				return r.RecordNumber;
			}

			internal
				Data2.FamilyTreeRoot.Event IdentityEvent(
					Data2.FamilyTreeRoot.Event r)
			{
				return r;
			}


			internal int GetChildId(
				Data2.FamilyTreeRoot.Child r)
			{
				return r.RecordNumber;
			}

			internal
				Data2.FamilyTreeRoot.Child IdentityChild(
					Data2.FamilyTreeRoot.Child r)
			{
				return r;
			}


			internal
				int GetSourceKey(
					Data2.FamilyTreeRoot.Source r)
			{
				return SourceIdOf(
					r);
			}

			internal
				Data2.FamilyTreeRoot.Source IdentitySource(
					Data2.FamilyTreeRoot.Source r)
			{
				return r;
			}


			internal
				int GetRepositoryKey(
					Data2.FamilyTreeRoot.Repository r)
			{
				return RepositoryIdOf(
					r);
			}

			internal
				Data2.FamilyTreeRoot.Repository IdentityRepository(
					Data2.FamilyTreeRoot.Repository r)
			{
				return r;
			}


			internal int GetPlaceId(
				Data2.FamilyTreeRoot.Place r)
			{
				return r.PlaceId;
			}

			internal
				Data2.FamilyTreeRoot.Place IdentityPlace(
					Data2.FamilyTreeRoot.Place r)
			{
				return r;
			}


			internal int GetEventTypeKey(
				Data2.FamilyTreeRoot.EventType r)
			{
				return EventTypeCodeOf(
					r);
			}

			internal Data2.FamilyTreeRoot.EventType IdentityEventType(
				Data2.FamilyTreeRoot.EventType r)
			{
				return r;
			}


			/// <summary>
			/// Gives the length of the person's BirthDate text, with null counted as 0. A BirthDate
			/// of "1850" gives 4. LengthOf casts the value to string, so a non-string value throws.
			/// </summary>
			internal int GetBirthDateLength(
				Data2.FamilyTreeRoot.Person p)
			{
				object birthDate = BirthDateOf(
					p);

				if (birthDate is not null)
				{
					return LengthOf(
						birthDate);
				}

				return 0;
			}


			/// <summary>
			/// Works the same way as the birth-date length but reads DeathDate, so a null DeathDate
			/// gives 0.
			/// </summary>
			internal int GetDeathDateLength(
				Data2.FamilyTreeRoot.Person p)
			{
				object deathDate = DeathDateOf(
					p);

				if (deathDate is not null)
				{
					return LengthOf(
						deathDate);
				}

				return 0;
			}


			/// <summary>
			/// Works the same way on Event.Date. For example, "12 MAR 1901" gives 11.
			/// </summary>
			internal int GetEventDateLength(
				Data2.FamilyTreeRoot.Event p)
			{
				object eventDate = EventDateOf(
					p);

				if (eventDate is not null)
				{
					return LengthOf(
						eventDate);
				}

				return 0;
			}


			/// <summary>
			/// Counts the pieces of the source's Info text when it is split on a separator fetched
			/// from the string table. StringSplitOptions.None keeps empty pieces, so text
			/// containing the separator twice yields 3. Text with no separator yields 1, and a null
			/// Info yields 0.
			/// </summary>
			internal int GetCallNumberPartCount(
				Data2.FamilyTreeRoot.Source s)
			{
				object callNumber = SourceCallNumberOf(
					s);

				if (callNumber is not null)
				{
					return ((System.Array)SplitText(
						callNumber,
						new string[]
							{
								(string)LookupText(
									155748)
							},
						StringSplitOptions.None)).Length;
				}

				return 0;
			}


			/// <summary>
			/// Returns true only when the event type's Group is 6 or 7. For group 6 the else branch
			/// sets excluded to false. For group 7 the expression !(7 == 7) is false. Any other
			/// group, such as 5, sets excluded to true, and the method returns false.
			/// </summary>
			internal bool IsIncludedEventGroup(
				KeyValuePair<int, Data2.FamilyTreeRoot.EventType> e)
			{
				decimal group = e.Value.Group;
		
				bool excluded = default;

				if (!(group == 6.0m))
				{
					excluded = !(group == 7.0m);
				}
				else
				{
					excluded = false;
				}
		
				return !excluded;
			}

			internal
				int GetEventTypeCode(
					KeyValuePair<int, Data2.FamilyTreeRoot.EventType> e)
			{
				return e.Value.Type;
			}


			/// <summary>
			/// Builds the fact through Accessors2.BuildFact, passing the event and the string-table
			/// entry 37224. The result is cast to Fact, so BuildFact must return a Fact or null.
			/// </summary>
			internal Telvozo.MyFamilyTree.Fact ToEventFact(
				Data2.FamilyTreeRoot.Event e)
			{
				return (Telvozo.MyFamilyTree.Fact)InvokeHelper(
					e,
					Localization3.StringTable.cwao(
						37224));
			}

			/// <summary>
			/// Compares fact.Tag with string-table entry 39118 using string ==, which is ordinal
			/// and case-sensitive. Two nulls compare equal.
			/// </summary>
			internal
				bool HasFactTag(
					Telvozo.MyFamilyTree.Fact fact)
			{
				return StringEquals(
					fact.Tag,
					Localization3.StringTable.cwao(
						39118));
			}


			internal static void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal static
				int PersonIdOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Person)a).PersonId;
			}

			internal static
				int SourceIdOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Source)a).SourceId;
			}


			internal
				static int RepositoryIdOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Repository)a).RepositoryId;
			}

			internal
				static int EventTypeCodeOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.EventType)a).Type;
			}


			internal static
				object BirthDateOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Person)a).BirthDate;
			}

			internal static
				int LengthOf(
					object a)
			{
				return ((string)a).Length;
			}


			internal
				static object DeathDateOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Person)a).DeathDate;
			}

			internal static
				object EventDateOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Event)a).Date;
			}


			internal static
				object SourceCallNumberOf(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Source)a).Info;
			}

			/// <summary>
			/// Every string-table lookup in this class goes through this helper, except in
			/// ToEventFact and HasFactTag, which call StringTable.cwao directly.
			/// </summary>
			internal
				static object LookupText(
					int a)
			{
				return Localization3.StringTable.cwao(
					a);
			}


			internal
				static object SplitText(
					object a,
					object b,
					StringSplitOptions c)
			{
				return ((string)a).Split(
					(string[])b,
					c);
			}


			internal static object InvokeHelper(
				object a,
				object b)
			{
				return Accessors2.BuildFact(
					a,
					b);
			}


			internal static
				bool StringEquals(
					object a,
					object b)
			{
				return (string)a == (string)b;
			}

			}

		/// <summary>
		/// Selects events that link two people and have an allowed type. ValidTypes must be
		/// assigned first, because Contains on a null list throws NullReferenceException.
		/// </summary>
		private sealed class EventFilter
		{
			public List<int> ValidTypes;

			public EventFilter()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal bool Matches(
				Data2.FamilyTreeRoot.Event e)
			{
				// An event with no first person is rejected before any other test.
				if (e.FirstPersonId == 0)
				{
					return false;
				}

				// GetEventOrdinal reads SecondPersonId, so an event without a second person is
				// also rejected.
				if (GetEventOrdinal(
						e) == 0)
				{
					return false;
				}

				return ValidTypes.Contains(
					e.Type);
			}


			internal static int GetEventOrdinal(
				object a)
			{
				return ((Data2.FamilyTreeRoot.Event)a).SecondPersonId;
			}

			}

		/// <summary>
		/// Matches events that join the same two people as Reference, in either order.
		/// </summary>
		private sealed class ChildFilter
		{
			public Data2.FamilyTreeRoot.Event Reference;

			public ChildFilter()
			{
				Initialize();
			}

			internal
				bool Matches(
					Data2.FamilyTreeRoot.Event e)
			{
				// Handles the same-order case. Reference (3, 8) matches an event whose
				// FirstPersonId is 3 and SecondPersonId is 8.
				if (GetEventGroup(
						e) == GetEventGroup(
							Reference)
					&& GetEventKind(
						e) == GetEventKind(
							Reference))
				{
					return true;
				}

				// Handles the swapped order. Reference (3, 8) also matches an event (8, 3): the
				// first person equals Reference's second, and the second person equals Reference's
				// first.
				if (GetEventGroup(
						e) == Reference.SecondPersonId)
				{
					return GetEventKind(
						e) == GetEventGroup(
							Reference);
				}

				return false;
			}

			internal static void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}


			internal static int GetEventGroup(
				object a)
			{
				return ((Data2.FamilyTreeRoot.Event)a).FirstPersonId;
			}

			internal static
				int GetEventKind(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Event)a).SecondPersonId;
			}

			}

		/// <summary>
		/// Matches name entries owned by PersonRef, comparing the name's PersonId with the person's
		/// PersonId.
		/// </summary>
		private sealed class NameMatcher
		{
			public Data2.FamilyTreeRoot.Person PersonRef;

			public NameMatcher()
			{
				Initialize();
			}

			internal
				bool Matches(
					KeyValuePair<int, Data2.FamilyTreeRoot.Name> n)
			{
				return n.Value.PersonId == PersonRef.PersonId;
			}

			internal
				static void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}

			}

		/// <summary>
		/// Accepts a source-repository link only when it points at SourceRef and is flagged
		/// IsPrimary.
		/// </summary>
		private sealed class ConversionContext
		{
			public Data2.FamilyTreeRoot.Source SourceRef;

			public ConversionContext()
			{
				Initialize();
			}

			internal bool Matches(
				Data2.FamilyTreeRoot.SourceRepositoryLink k)
			{
				if (GetLinkSourceId(
						k) != GetSourceId(
							SourceRef))
				{
					return false;
				}

				return k.IsPrimary;
			}

			internal static
				void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal static
				int GetLinkSourceId(
					object a)
			{
				return ((Data2.FamilyTreeRoot.SourceRepositoryLink)a).SourceId;
			}


			internal
				static int GetSourceId(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Source)a).SourceId;
			}

			}

		/// <summary>
		/// All three predicates have identical bodies. Each passes Fingerprint first and the
		/// entry's byte-array key second to ByteHelpers.StartsWithBytes, and the dictionary's
		/// string value is never read.
		/// </summary>
		private sealed class FingerprintFilter
		{
			public byte[] Fingerprint;

			public FingerprintFilter()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal
				bool MatchesFingerprint(
					KeyValuePair<byte[], string> i)
			{
				return ByteTools.ByteHelpers.StartsWithBytes(
					Fingerprint,
					i.Key);
			}

			internal
				bool MatchesFingerprintCopy(
					KeyValuePair<byte[], string> i)
			{
				return ByteTools.ByteHelpers.StartsWithBytes(
					Fingerprint,
					i.Key);
			}

			internal
				bool MatchesFingerprintRetry(
					KeyValuePair<byte[], string> i)
			{
				return ByteTools.ByteHelpers.StartsWithBytes(
					Fingerprint,
					i.Key);
			}
		}

		/// <summary>
		/// Accepts an event entry whose FirstPersonId equals ExpectedEventGroup and whose
		/// SecondPersonId is 0, meaning the event has only its first person.
		/// </summary>
		private sealed class EventFilter2
		{
			public int ExpectedEventGroup;

			public EventFilter2()
			{
				Initialize();
			}

			internal
				bool MatchesGroupWithZeroKind(
					KeyValuePair<int, Data2.FamilyTreeRoot.Event> e)
			{
				return e.Value.FirstPersonId == ExpectedEventGroup
					&&
						e.Value.SecondPersonId == 0;
			}

			internal
				static void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}
			}

		/// <summary>
		/// Selects participants attached to EventRef other than its two principal people.
		/// </summary>
		private sealed class PersonEventFilter
		{
			public Data2.FamilyTreeRoot.Event EventRef;

			public PersonEventFilter()
			{
				Initialize();
			}

			internal bool Matches(
				Data2.FamilyTreeRoot.EventParticipant e)
			{
				// The participant's GroupNumber must equal the event's RecordNumber, so
				// participants of other events fall out first.
				if (GetLinkRole(
						e) != EventRef.RecordNumber)
				{
					return false;
				}

				// Participants flagged IsPrimary are rejected.
				if (e.IsPrimary)
				{
					return false;
				}

				// The next two checks exclude the event's FirstPersonId and SecondPersonId. For
				// event (3, 8), participants 3 and 8 fail while participant 5 passes.
				if (GetPersonId(
						e) == GetEventGroup(EventRef))
				{
					return false;
				}

				return !(e.PersonId == GetEventKind(
					EventRef));
			}

			internal static
				void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}


			internal static
				int GetLinkRole(
					object a)
			{
				return ((Data2.FamilyTreeRoot.EventParticipant)a).GroupNumber;
			}


			internal static
				int GetPersonId(
					object a)
			{
				return ((Data2.FamilyTreeRoot.EventParticipant)a).PersonId;
			}


			internal static
				int GetEventGroup(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Event)a).FirstPersonId;
			}


			internal
				static int GetEventKind(
					object a)
			{
				return ((Data2.FamilyTreeRoot.Event)a).SecondPersonId;
			}
		}

		/// <summary>
		/// Keeps ObjectId and Owner so that each citation can be tested by
		/// Accessors2.MatchesFactKind, which decides the result.
		/// </summary>
		private sealed class CitationFilter
		{

			public int ObjectId;

			public Telvozo.MyFamilyTree.ObjectBase Owner;

			public CitationFilter()
			{
				Initialize();
			}

			internal
				bool Matches(
					Data2.FamilyTreeRoot.Citation m)
			{
				return MatchesCitation(
					m,
					ObjectId,
					Owner);
			}

			internal static
				void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}


			internal
				static bool MatchesCitation(
					object a,
					int b,
					object c)
			{
				return Accessors2.MatchesFactKind(
					a,
					b,
					c);
			}
		}

		/// <summary>
		/// Tests each multimedia entry's value together with ObjectId and Owner through
		/// Accessors2.MatchesRepositoryLink. The dictionary key is ignored.
		/// </summary>
		private sealed class MediaFilter
		{

			public int ObjectId;

			public Telvozo.MyFamilyTree.ObjectBase Owner;

			public MediaFilter()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal
				bool Matches(
					KeyValuePair<int, Data2.FamilyTreeRoot.Multimedia> m)
			{
				return Accessors2.MatchesRepositoryLink(
					m.Value,
					ObjectId,
					Owner);
			}
		}

		/// <summary>
		/// Finds the packaged file whose Id equals FileId by ordinal, case-sensitive string
		/// equality. A null FileId matches only a null Id.
		/// </summary>
		private sealed class MediaLink
		{

			public string FileId;

			public MediaLink()
			{
				Initialize();
			}

			internal
				bool Matches(
					Telvozo.MyFamilyTree.PackagedFile f)
			{
				return f.Id == FileId;
			}

			internal
				static void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		/// <summary>
		/// Matches every link for ExpectedSourceId, primary or not, unlike ConversionContext.
		/// </summary>
		private sealed class RepositoryFilter
		{

			public int ExpectedSourceId;

			public RepositoryFilter()
			{
				Initialize();
			}

			internal
				bool Matches(
					Data2.FamilyTreeRoot.SourceRepositoryLink k)
			{
				return GetLinkSourceId(
						k) == ExpectedSourceId;
			}

			internal
				static void Initialize()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal static
				int GetLinkSourceId(
					object a)
			{
				return ((Data2.FamilyTreeRoot.SourceRepositoryLink)a).SourceId;
			}
			}

		/// <summary>
		/// LayoutKind.Auto lets the runtime order fields, so this struct cannot be passed to native
		/// code that expects a fixed layout.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		private struct DbfSource
		{
			public string root;
			}
	}
}
