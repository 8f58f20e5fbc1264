/*
 * Compares two Person objects member by member and computes a hash code over the same members,
 * acting as an ObjectBaseComparer<Person>. The constructor builds one comparer for each nested
 * part of a person. Names, citations, facts, relationships, notes and associations each get a
 * collection comparer, and these also receive the id-checking flag. Biology, story, privacy and
 * the contact address get single-object comparers. Equals and GetHashCode reach each Person member
 * through small static accessors that take and return Object, then cast back to the concrete types
 * where the values are used. Both methods depend on the comparer fields the constructor fills.
 */
using System;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.States;
using Telvozo.Stubs;
using Telvozo.Records;
using MyFamilyTree.Serialization;
using MyFamilyTree.Factories;
using MyFamilyTree.Licensing;
using MyFamilyTree.Classes;
using MyFamilyTree.Messages;

namespace Telvozo.Listeners
{
	internal partial class OrderSystemListener
		: ObjectBaseComparer<Person>
	{
		/// <summary>
		/// comparei sets the inherited CheckId on this comparer through ValidateSupportedPrototype,
		/// and CheckId on the element comparer inside each of the eight collection comparers. The
		/// biology, story, privacy and address comparers are built without it, and the default is
		/// false.
		/// </summary>
		public OrderSystemListener(bool comparei = false)
		{
			// Runs the stub call before any comparer is created.
			FindSupportedPrototype();
			// These four comparers are stored as Object, so every use in Equals and GetHashCode
			// casts them back, either inline or through the static helpers.
			m_AuthenticationInvocation = new BiologyEqualityComparer() { };
			_IssuerInvocation = new StoryEqualityComparer() { };
			m_GetterInvocation = new PrivacyEqualityComparer() { };
			// This instance is later cast to ObjectBaseComparer<Address> and serves as the contact
			// address comparer. An explicit cast to a type it does not derive from would throw
			// InvalidCastException.
			_FactoryInvocation = new ThreadInvocation() { };
			// Only GetHashCode reads this string list comparer.
			algoInvocation = new StringCollectionComparer() { };
			UpdateSupportedPrototype(this);
			// Casts this to ObjectBaseComparer<Person> and sets its inherited CheckId.
			ValidateSupportedPrototype(this, comparei);
			m_AdapterInvocation = new ObjectCollectionComparer<Fact>() { Comparer = new FactEqualityComparer() { CheckId = comparei } };
			_ProxyInvocation = new ObjectCollectionComparer<Citation>() { Comparer = new CitationEqualityComparer() { CheckId = comparei } };
			m_ItemInvocation = new ObjectCollectionComparer<ParentRelationship>() { Comparer = new ParentRelationshipEqualityComparer() { CheckId = comparei } };
			parameterInvocation = new ObjectCollectionComparer<ChildRelationship>() { Comparer = new ChildRelationshipEqualityComparer() { CheckId = comparei } };
			_ImporterInvocation = new ObjectCollectionComparer<Association>() { Comparer = new AssociationEqualityComparer() { CheckId = comparei } };
			filterInvocation = new ObjectCollectionComparer<SpouseRelationship>() { Comparer = new SpouseRelationshipEqualityComparer() { CheckId = comparei } };
			strategyInvocation = new ObjectCollectionComparer<Note>() { Comparer = new ServicePrototype() { CheckId = comparei } };
			_ConnectionInvocation = new ObjectCollectionComparer<Name>() { Comparer = new NameFieldComparer() { CheckId = comparei } };
		}
		/// <summary>
		/// Returns false whenever either person is null, even when both are, so a null person never
		/// equals anything here. Otherwise every check in the chain must pass. Because &amp;&amp;
		/// stops at the first failure, the id comparison runs first and the later checks are
		/// skipped once any part differs.
		/// </summary>
		public override bool Equals(Person param, Person selection)
		{
			if (param != null && selection != null)
			{
				// Names, citations and notes are cast to their collection types so their inner
				// lists can be compared. The file numbers go through TextExtensions.AreEqual,
				// while the two flags and BirthOrder use plain ==.
				if (IsIdEqual(param, selection) && _ConnectionInvocation.Equals(((NameCollection)FlushSupportedPrototype(param)).Names, ((NameCollection)FlushSupportedPrototype(selection)).Names) && _ProxyInvocation.Equals(((CitationCollection)SortSupportedPrototype(param)).Citations, ((CitationCollection)SortSupportedPrototype(selection)).Citations) && m_AdapterInvocation.Equals(param.AllIndividualFacts, selection.AllIndividualFacts) && filterInvocation.Equals(param.SpouseRelationships, selection.SpouseRelationships) && parameterInvocation.Equals(param.ChildRelationships, selection.ChildRelationships) && m_ItemInvocation.Equals(param.ParentRelationships, selection.ParentRelationships) && strategyInvocation.Equals(((NoteCollection)VisitSupportedPrototype(param)).Notes, ((NoteCollection)VisitSupportedPrototype(selection)).Notes) && _ImporterInvocation.Equals(param.Associations, selection.Associations) && SearchSupportedPrototype(m_GetterInvocation, GetSupportedPrototype(param), GetSupportedPrototype(selection)) && ComputeSupportedPrototype(m_AuthenticationInvocation, SetupSupportedPrototype(param), SetupSupportedPrototype(selection)) && ((ObjectBaseComparer<Address>)_FactoryInvocation).Equals((Address)PushSupportedPrototype(param), (Address)PushSupportedPrototype(selection)) && FillSupportedPrototype(_IssuerInvocation, RunSupportedPrototype(param), RunSupportedPrototype(selection)) && EnumerableExtensions.MultisetEquals<String>(param.Multimedia, selection.Multimedia) && EnumerableExtensions.MultisetEquals<String>(param.Authors, selection.Authors) && EnumerableExtensions.MultisetEquals<String>(param.AncestralInterests, selection.AncestralInterests) && EnumerableExtensions.MultisetEquals<String>(param.DescendantInterests, selection.DescendantInterests) && PrintSupportedPrototype(param) == PrintSupportedPrototype(selection) && SelectSupportedPrototype(param) == SelectSupportedPrototype(selection) && TextExtensions.AreEqual(LogoutSupportedPrototype(param), LogoutSupportedPrototype(selection), false) && TextExtensions.AreEqual(SetSupportedPrototype(param), SetSupportedPrototype(selection), false) && StartSupportedPrototype(param) == StartSupportedPrototype(selection))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Covers the same members Equals checks: the id, BirthOrder, both flags, all collections,
		/// the four string lists, story, privacy, biology, address and both file numbers.
		/// </summary>
		public override int GetHashCode(Person v)
		{
			// The file number hashes are worked out before the fold starts, so they can be folded
			// in last.
			Int32 value = default, recordFileHash = default, ancestralFileHash = default, hash = default;
			// A null or empty RecordFileNumber contributes 0, so these two cases hash alike. Any
			// other value contributes the string's own hash.
			if (ResolveSupportedPrototype(LogoutSupportedPrototype(v)))
			{
				value = 0;
			}
			else
			{
				value = LogoutSupportedPrototype(v).GetHashCode();
			}
			recordFileHash = value;
			// Same rule for AncestralFileNumber: null or empty gives 0.
			if (ResolveSupportedPrototype(SetSupportedPrototype(v)))
			{
				value = 0;
			}
			else
			{
				value = SetSupportedPrototype(v).GetHashCode();
			}
			ancestralFileHash = value;
			// The hash starts from the shared FnvHashFolding.Offset. Each FoldIn
			// call then mixes one more value into it by ref.
			hash = NewSupportedPrototype();
			// GetIdHashCode mixes the inherited id part into hash by ref before any other member
			// is added.
			GetIdHashCode(v, ref hash);
			// BirthOrder and the two booleans are folded in through their own GetHashCode values.
			FnvHashFolding.FoldIn(ref hash, StartSupportedPrototype(v).GetHashCode());
			FnvHashFolding.FoldIn(ref hash, SelectSupportedPrototype(v).GetHashCode());
			FnvHashFolding.FoldIn(ref hash, PrintSupportedPrototype(v).GetHashCode());
			FnvHashFolding.FoldIn(ref hash, filterInvocation.GetHashCode(v.SpouseRelationships));
			FnvHashFolding.FoldIn(ref hash, m_ItemInvocation.GetHashCode(v.ParentRelationships));
			FnvHashFolding.FoldIn(ref hash, parameterInvocation.GetHashCode(v.ChildRelationships));
			// The string lists are hashed with the StringCollectionComparer built in the
			// constructor. Equals compares the same lists through EnumerableExtensions.MultisetEquals.
			FnvHashFolding.FoldIn(ref hash, ((StringCollectionComparer)algoInvocation).GetHashCode(v.Multimedia));
			FnvHashFolding.FoldIn(ref hash, ((StringCollectionComparer)algoInvocation).GetHashCode(v.Authors));
			FnvHashFolding.FoldIn(ref hash, ((StringCollectionComparer)algoInvocation).GetHashCode(v.AncestralInterests));
			FnvHashFolding.FoldIn(ref hash, ((StringCollectionComparer)algoInvocation).GetHashCode(v.DescendantInterests));
			// Names, citations and notes are hashed through the same inner lists that Equals
			// compares.
			FnvHashFolding.FoldIn(ref hash, _ConnectionInvocation.GetHashCode(((NameCollection)FlushSupportedPrototype(v)).Names));
			FnvHashFolding.FoldIn(ref hash, _ProxyInvocation.GetHashCode(((CitationCollection)SortSupportedPrototype(v)).Citations));
			FnvHashFolding.FoldIn(ref hash, m_AdapterInvocation.GetHashCode(v.AllIndividualFacts));
			FnvHashFolding.FoldIn(ref hash, strategyInvocation.GetHashCode(((NoteCollection)VisitSupportedPrototype(v)).Notes));
			// The story, privacy and biology hashes come from the same comparer objects Equals
			// uses, reached through helpers that cast the Object fields.
			FnvHashFolding.FoldIn(ref hash, ReadSupportedPrototype(_IssuerInvocation, RunSupportedPrototype(v)));
			FnvHashFolding.FoldIn(ref hash, MapSupportedPrototype(m_GetterInvocation, GetSupportedPrototype(v)));
			FnvHashFolding.FoldIn(ref hash, ManageSupportedPrototype(m_AuthenticationInvocation, SetupSupportedPrototype(v)));
			FnvHashFolding.FoldIn(ref hash, ((ObjectBaseComparer<Address>)_FactoryInvocation).GetHashCode((Address)PushSupportedPrototype(v)));
			FnvHashFolding.FoldIn(ref hash, _ImporterInvocation.GetHashCode(v.Associations));
			// The two file number hashes computed at the start go in last.
			FnvHashFolding.FoldIn(ref hash, recordFileHash);
			FnvHashFolding.FoldIn(ref hash, ancestralFileHash);
			return hash;
		}
		/// <summary>
		/// Calls ContextPublisherStub.VerifyFailureUtils. The constructor runs this before building
		/// any comparer.
		/// </summary>
		internal static void FindSupportedPrototype()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}
		/// <summary>
		/// Casts comparer to ObjectBaseComparer&lt;Person&gt; and sets CheckId. Any other kind of
		/// object throws InvalidCastException.
		/// </summary>
		internal static void ValidateSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<Person>)comparer).CheckId = checkId;
		}

		/// <summary>
		/// The obfuscator's instance hook; it reads and changes nothing.
		/// </summary>
		internal static void UpdateSupportedPrototype(Object instance)
		{
		}

		/// <summary>
		/// This and the next seven helpers follow the same cast-and-set pattern, one per element
		/// type: Name, Citation, Fact, SpouseRelationship, ParentRelationship, ChildRelationship,
		/// Note and Association.
		/// </summary>
		internal static void ReflectSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<Name>)comparer).CheckId = checkId;
		}

		internal static void ResetSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<Citation>)comparer).CheckId = checkId;
		}

		internal static void IncludeSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<Fact>)comparer).CheckId = checkId;
		}

		internal static void QuerySupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<SpouseRelationship>)comparer).CheckId = checkId;
		}

		internal static void ConnectSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<ParentRelationship>)comparer).CheckId = checkId;
		}

		internal static void TestSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<ChildRelationship>)comparer).CheckId = checkId;
		}

		internal static void DisableSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<Note>)comparer).CheckId = checkId;
		}

		internal static void CollectSupportedPrototype(Object comparer, Boolean checkId)
		{
			((ObjectBaseComparer<Association>)comparer).CheckId = checkId;
		}
		/// <summary>
		/// Returns a constant true; the next helper returns a constant false.
		/// </summary>
		internal static Boolean ViewSupportedPrototype()
		{
			return true;
		}
		internal static Boolean InitSupportedPrototype()
		{
			return false;
		}
		/// <summary>
		/// Compares Names lists, using NameFieldComparer for the elements.
		/// </summary>
		private ObjectCollectionComparer<Name> _ConnectionInvocation;
		/// <summary>
		/// Returns the person's Names object, which callers cast to NameCollection before reading
		/// its Names list. A non-Person argument throws InvalidCastException.
		/// </summary>
		internal static Object FlushSupportedPrototype(Object person)
		{
			return ((Person)person).Names;
		}
		private ObjectCollectionComparer<Citation> _ProxyInvocation;
		internal static Object SortSupportedPrototype(Object person)
		{
			return ((Person)person).Citations;
		}
		private ObjectCollectionComparer<Fact> m_AdapterInvocation;
		/// <summary>
		/// Unlike the other accessors, this takes any ObjectBaseWithNote, not only a Person. It
		/// returns the Notes object, which callers cast to NoteCollection.
		/// </summary>
		internal static Object VisitSupportedPrototype(Object item)
		{
			return ((ObjectBaseWithNote)item).Notes;
		}
		private ObjectCollectionComparer<SpouseRelationship> filterInvocation;
		internal static Object GetSupportedPrototype(Object person)
		{
			return ((Person)person).Privacy;
		}
		/// <summary>
		/// Casts both sides and delegates to PrivacyEqualityComparer.Equals, so comparer must be
		/// the privacy comparer held in m_GetterInvocation.
		/// </summary>
		internal static Boolean SearchSupportedPrototype(Object comparer, Object first, Object second)
		{
			return ((PrivacyEqualityComparer)comparer).Equals((Privacy)first, (Privacy)second);
		}
		private ObjectCollectionComparer<ParentRelationship> m_ItemInvocation;
		internal static Object SetupSupportedPrototype(Object person)
		{
			return ((Person)person).Biology;
		}
		private ObjectCollectionComparer<ChildRelationship> parameterInvocation;
		/// <summary>
		/// Same pattern for Biology, using the comparer held in m_AuthenticationInvocation.
		/// </summary>
		internal static Boolean ComputeSupportedPrototype(Object comparer, Object first, Object second)
		{
			return ((BiologyEqualityComparer)comparer).Equals((Biology)first, (Biology)second);
		}
		internal static Object PushSupportedPrototype(Object person)
		{
			return ((Person)person).ContactAddress;
		}
		internal static Object RunSupportedPrototype(Object person)
		{
			return ((Person)person).Story;
		}
		/// <summary>
		/// Same pattern for Story, using the comparer held in _IssuerInvocation.
		/// </summary>
		internal static Boolean FillSupportedPrototype(Object comparer, Object first, Object second)
		{
			return ((StoryEqualityComparer)comparer).Equals((Story)first, (Story)second);
		}
		/// <summary>
		/// Holds the StoryEqualityComparer typed as Object. FillSupportedPrototype and
		/// ReadSupportedPrototype cast it back.
		/// </summary>
		private Object _IssuerInvocation;
		internal static Boolean PrintSupportedPrototype(Object person)
		{
			return ((Person)person).IsEndOfTree;
		}
		internal static Boolean SelectSupportedPrototype(Object person)
		{
			return ((Person)person).IsLiving;
		}
		/// <summary>
		/// RecordFileNumber is returned as Object. ResolveSupportedPrototype later casts it to
		/// String, so there it must be a string or null.
		/// </summary>
		internal static Object LogoutSupportedPrototype(Object person)
		{
			return ((Person)person).RecordFileNumber;
		}
		internal static Object SetSupportedPrototype(Object person)
		{
			return ((Person)person).AncestralFileNumber;
		}
		private ObjectCollectionComparer<Note> strategyInvocation;
		private ObjectCollectionComparer<Association> _ImporterInvocation;
		/// <summary>
		/// Holds the ThreadInvocation instance. It is read only through a cast to
		/// ObjectBaseComparer&lt;Address&gt;.
		/// </summary>
		private Object _FactoryInvocation;
		internal static Int32 StartSupportedPrototype(Object person)
		{
			return ((Person)person).BirthOrder;
		}
		/// <summary>
		/// Holds the StringCollectionComparer. Equals does not read it and compares the string
		/// lists another way.
		/// </summary>
		private Object algoInvocation;
		/// <summary>
		/// True for null or empty strings. The (String) cast throws InvalidCastException for any
		/// non-null value that is not a string.
		/// </summary>
		internal static Boolean ResolveSupportedPrototype(Object value)
		{
			return String.IsNullOrEmpty((String)value);
		}
		/// <summary>
		/// Holds the BiologyEqualityComparer, used through ComputeSupportedPrototype and
		/// ManageSupportedPrototype.
		/// </summary>
		private Object m_AuthenticationInvocation;
		internal static Int32 NewSupportedPrototype()
		{
			return FnvHashFolding.Offset;
		}
		/// <summary>
		/// Holds the PrivacyEqualityComparer, used through SearchSupportedPrototype and
		/// MapSupportedPrototype.
		/// </summary>
		private Object m_GetterInvocation;
		/// <summary>
		/// This and the next two helpers are the hash counterparts of the story, privacy and
		/// biology equality helpers. Each casts the comparer and the value, then returns that
		/// comparer's GetHashCode.
		/// </summary>
		internal static Int32 ReadSupportedPrototype(Object comparer, Object value)
		{
			return ((StoryEqualityComparer)comparer).GetHashCode((Story)value);
		}
		internal static Int32 MapSupportedPrototype(Object comparer, Object value)
		{
			return ((PrivacyEqualityComparer)comparer).GetHashCode((Privacy)value);
		}
		internal static Int32 ManageSupportedPrototype(Object comparer, Object value)
		{
			return ((BiologyEqualityComparer)comparer).GetHashCode((Biology)value);
		}
	}
}
