/*
 * Adapts untyped calls to a GEDCOM importer. The static helpers take Object arguments, cast them
 * to GEDCOM tree types, and then set one property or call one method. The nested classes hold the
 * state for a single comparison (a family, a parent, a file id, or a record with a file reference)
 * and expose instance predicates shaped for Func delegates. DelegateCache gathers stateless
 * selectors over dictionary entries for individuals, sources, families, repositories and tasks.
 * Each nested constructor calls Startup.Bootstrapper.Initialize first. A wrong argument type in
 * any cast throws InvalidCastException.
 */
namespace Contacts
{
    using System;
    using System.Collections.Generic;

    internal partial class GedcomImporter : Core.GedcomImporter<Localization.LocalizedTagParser>
	{
		/// <summary>
		/// The string goes through SetDisplayName rather than a direct field assignment, so a null
		/// b is passed on to that method unchanged.
		/// </summary>
		internal static void SetGivenNames(Object a, Object b)
		{
			((Gedcom3.GedcomTree.Name)(a)).SetDisplayName((System.String)(b));
		}

		internal static void SetNickname(Object a, Object b)
		{
			((Gedcom3.GedcomTree.Name)(a)).Nickname = (System.String)(b);
		}

		internal static void SetSuffix(Object a, Object b)
		{
			((Gedcom3.GedcomTree.Name)(a)).Suffix = (System.String)(b);
		}

		internal static void SetResponsibleAgency(Object a, Object b)
		{
			((Gedcom3.GedcomTree.SourceData)(a)).ResponsibleAgency = (System.String)(b);
		}

		internal static void SetRepositoryId2(Object a, Object b)
		{
			((Gedcom3.GedcomTree.RepositoryCitation)(a)).RepositoryId = (System.String)(b);
		}

		/// <summary>
		/// c is the only format argument, so the format string may use only {0}; a {1} placeholder
		/// makes String.Format throw FormatException. For example, a = invariant culture, b = "{0}
		/// items", c = 3 gives "3 items".
		/// </summary>
		internal static Object FormatText(Object a, Object b, Object c)
		{
			return System.String.Format((System.IFormatProvider)(a), (System.String)(b), c);
		}

		internal static void SetChild(Object a, Object b)
		{
			((Gedcom3.GedcomTree.ChildLink)(a)).Child = (System.String)(b);
		}

		/// <summary>
		/// This setter and the next two each cast a to Link2 and forward b to a single setter:
		/// SetSourceId here, then SetTag, then SetLabel.
		/// </summary>
		internal static void SetFactValue(Object a, Object b)
		{
			((Gedcom3.GedcomTree.Link2)(a)).SetSourceId((System.String)(b));
		}

		internal static void SetFactNote(Object a, Object b)
		{
			((Gedcom3.GedcomTree.Link2)(a)).SetTag((System.String)(b));
		}

		internal static void SetFactDate(Object a, Object b)
		{
			((Gedcom3.GedcomTree.Link2)(a)).SetLabel((System.String)(b));
		}

		/// <summary>
		/// The result of GetRestriction comes back as Object, so the caller must cast it to its
		/// real type.
		/// </summary>
		internal static Object ExtractChildren(Object a)
		{
			return ((Gedcom3.GedcomTree.Family2)(a)).GetRestriction();
		}

		/// <summary>
		/// The Func fields start out null. Each instance method has the signature of one field; for
		/// example, GetIndividualKey fits IndividualKeySelector and IsKindMatch fits
		/// KindMatchPredicate.
		/// </summary>
		[System.Serializable]
		private sealed class DelegateCache
		{
			public static readonly GedcomImporter.DelegateCache Instance;

			public static System.Func<Telvozo.MyFamilyTree.PackagedFile, System.String> PackagedFileIdSelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Individual>, System.String> IndividualKeySelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Individual>, List<Gedcom3.GedcomTree.Association2>> IndividualAssociationsSelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Source2>, System.String> SourceKeySelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Source2>, List<Gedcom3.GedcomTree.Association2>> SourceAssociationsSelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Family2>, System.String> FamilyKeySelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Family2>, List<Gedcom3.GedcomTree.Association2>> FamilyAssociationsSelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Repository2>, System.String> RepositoryKeySelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Repository2>, List<Gedcom3.GedcomTree.Association2>> RepositoryAssociationsSelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Task2>, System.String> TaskKeySelector;

			public static System.Func<KeyValuePair<System.String, Gedcom3.GedcomTree.Task2>, List<Gedcom3.GedcomTree.Association2>> TaskAssociationsSelector;

			public static System.Func<Gedcom3.GedcomTree.Association2, System.Boolean> KindMatchPredicate;

			public static System.Func<Gedcom3.GedcomTree.Name, System.Boolean> NameFilter;

			public static System.Func<Gedcom3.GedcomTree.Phone, System.String> PhoneFormatter;

			/// <summary>
			/// Starts null and is read only through IsInstanceNull and GetInstance.
			/// </summary>
			internal static GedcomImporter.DelegateCache CachedInstance;

			/// <summary>
			/// Initialize runs before Instance is built, and the instance constructor calls it
			/// again, so the first use of the class bootstraps twice.
			/// </summary>
			static DelegateCache()
			{
				InitializeContext();
				Instance = new GedcomImporter.DelegateCache();
			}

			public DelegateCache()
			{
				InitializeContext();
			}

			/// <summary>
			/// Reads the Id through an ObjectBase cast, so the file must be an ObjectBase or the
			/// cast throws.
			/// </summary>
			internal System.String GetPackagedFileId(Telvozo.MyFamilyTree.PackagedFile s)
			{
				return (System.String)(GetObjectId(s));
			}

			internal System.String GetIndividualKey(KeyValuePair<System.String, Gedcom3.GedcomTree.Individual> i)
			{
				return i.Key;
			}

			/// <summary>
			/// The association-list selectors for individuals, sources, families, repositories and
			/// tasks each return the list from the entry's own GetAssociations call, not a copy
			/// made here.
			/// </summary>
			internal List<Gedcom3.GedcomTree.Association2> GetIndividualAssociations(KeyValuePair<System.String, Gedcom3.GedcomTree.Individual> i)
			{
				return i.Value.GetAssociations();
			}

			internal System.String GetSourceKey(KeyValuePair<System.String, Gedcom3.GedcomTree.Source2> i)
			{
				return i.Key;
			}

			internal List<Gedcom3.GedcomTree.Association2> GetSourceAssociations(KeyValuePair<System.String, Gedcom3.GedcomTree.Source2> i)
			{
				return i.Value.GetAssociations();
			}

			internal System.String GetFamilyKey(KeyValuePair<System.String, Gedcom3.GedcomTree.Family2> i)
			{
				return i.Key;
			}

			internal List<Gedcom3.GedcomTree.Association2> GetFamilyAssociations(KeyValuePair<System.String, Gedcom3.GedcomTree.Family2> i)
			{
				return i.Value.GetAssociations();
			}

			internal System.String GetRepositoryKey(KeyValuePair<System.String, Gedcom3.GedcomTree.Repository2> i)
			{
				return i.Key;
			}

			internal List<Gedcom3.GedcomTree.Association2> GetRepositoryAssociations(KeyValuePair<System.String, Gedcom3.GedcomTree.Repository2> i)
			{
				return i.Value.GetAssociations();
			}

			internal System.String GetTaskKey(KeyValuePair<System.String, Gedcom3.GedcomTree.Task2> i)
			{
				return i.Key;
			}

			internal List<Gedcom3.GedcomTree.Association2> GetTaskAssociations(KeyValuePair<System.String, Gedcom3.GedcomTree.Task2> i)
			{
				return i.Value.GetAssociations();
			}

			/// <summary>
			/// Uses string ==, which is ordinal and case-sensitive, against table entry 43368. A
			/// null Kind matches only if that lookup also returns null.
			/// </summary>
			internal System.Boolean IsKindMatch(Gedcom3.GedcomTree.Association2 id)
			{
				return (System.String)(GetKind(id)) == (System.String)(LookupString(43368));
			}

			/// <summary>
			/// Returns whatever GetIsPreferred reports for the name; no other field of the name is
			/// checked.
			/// </summary>
			internal System.Boolean IsNameComplete(Gedcom3.GedcomTree.Name gN)
			{
				return gN.GetIsPreferred();
			}

			internal System.String FormatPhone(Gedcom3.GedcomTree.Phone p)
			{
				// Puts the phone type before the number and joins them through JoinNonBlankValues.
				// The separator comes from table entry 37564.
				return (System.String)(StringExtensions.StringHelpers.JoinNonBlankValues((System.String)LookupString(37564), new System.String[] { (System.String)(GetPhoneType(p)), (System.String)(GetPhoneText(p)) }));
			}

			internal static void InitializeContext()
			{
				Startup.Bootstrapper.Initialize();
			}

			internal static System.Boolean IsInstanceNull()
			{
				return CachedInstance == null;
			}

			internal static GedcomImporter.DelegateCache GetInstance()
			{
				return CachedInstance;
			}

			internal static Object GetObjectId(Object a)
			{
				return ((Telvozo.MyFamilyTree.ObjectBase)(a)).Id;
			}

			internal static Object GetKind(Object a)
			{
				return ((Gedcom3.GedcomTree.Association2)(a)).Kind;
			}

			/// <summary>
			/// Returns the StringTable entry for the numeric key typed as Object, so callers cast
			/// it to String before comparing or joining.
			/// </summary>
			internal static Object LookupString(System.Int32 a)
			{
				return Localization3.StringTable.GetString(a);
			}

			internal static Object GetPhoneType(Object a)
			{
				return ((Gedcom3.GedcomTree.Phone)(a)).Type;
			}

			internal static Object GetPhoneText(Object a)
			{
				return ((Gedcom3.GedcomTree.Phone)(a)).GetNumber();
			}
		}

		/// <summary>
		/// ReferenceEntry must be set before IsReferenceMatch runs. Otherwise GetEntryId reads Id
		/// from a null Family2 and throws NullReferenceException.
		/// </summary>
		private sealed class FamilyRecordState
		{
			public Gedcom3.GedcomTree.Family2 ReferenceEntry;

			public System.Func<Gedcom3.GedcomTree.Attribute2, System.Boolean> MatchPredicate;

			internal static GedcomImporter.FamilyRecordState CachedInstance;

			public FamilyRecordState()
			{
				InitializeContext();
			}

			/// <summary>
			/// Compares the attribute's GetValue result with the family's Id using string equality,
			/// so "F1" does not match "f1".
			/// </summary>
			internal System.Boolean IsReferenceMatch(Gedcom3.GedcomTree.Attribute2 s)
			{
				return (System.String)(GetIdentifier(s)) == (System.String)(GetEntryId(ReferenceEntry));
			}

			internal static void InitializeContext()
			{
				Startup.Bootstrapper.Initialize();
			}

			internal static System.Boolean IsInstanceNull()
			{
				return CachedInstance == null;
			}

			internal static GedcomImporter.FamilyRecordState GetInstance()
			{
				return CachedInstance;
			}

			internal static Object GetIdentifier(Object a)
			{
				return ((Gedcom3.GedcomTree.Attribute2)(a)).GetValue();
			}

			internal static Object GetEntryId(Object a)
			{
				return ((Gedcom3.GedcomTree.Family2)(a)).Id;
			}

			/// <summary>
			/// Casts both values to String before using ==, so two nulls count as equal and a
			/// non-string argument throws.
			/// </summary>
			internal static System.Boolean AreEqual(Object a, Object b)
			{
				return (System.String)(a) == (System.String)(b);
			}
		}

		private sealed class FileReferenceWarning
		{
			public Gedcom3.GedcomTree.MultimediaRecord Record;

			public System.String FileReference;

			private static GedcomImporter.FileReferenceWarning CachedInstance;

			public FileReferenceWarning()
			{
				InitializeContext();
			}

			/// <summary>
			/// The message is formatted under the current culture from the
			/// Gedcom_FileReferenceNotSupported resource, with FileReference as {0}. It is then
			/// logged with the long that GetRecordNumber reads from Record, wrapped as a nullable.
			/// </summary>
			internal void WriteFileReferenceWarning()
			{
				Core.GedcomImporter<Localization.LocalizedTagParser>.AddLogEntry(new System.Nullable<System.Int64>(GetRecordNumber(Record)), (System.String)(FormatText(GetCurrentCulture(), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileReferenceNotSupported, FileReference)));
			}

			internal static void InitializeContext()
			{
				Startup.Bootstrapper.Initialize();
			}

			internal static System.Boolean IsInstanceNull()
			{
				return CachedInstance == null;
			}

			internal static GedcomImporter.FileReferenceWarning GetInstance()
			{
				return CachedInstance;
			}

			/// <summary>
			/// Returns Record's GetFileSize value. Record must be set before the warning is
			/// written, or this cast-and-call throws NullReferenceException.
			/// </summary>
			internal static System.Int64 GetRecordNumber(Object a)
			{
				return ((Gedcom3.GedcomTree.MultimediaRecord)(a)).GetFileSize();
			}

			internal static Object GetCurrentCulture()
			{
				return System.Globalization.CultureInfo.CurrentCulture;
			}

			internal static Object FormatText(Object a, Object b, Object c)
			{
				return System.String.Format((System.IFormatProvider)(a), (System.String)(b), c);
			}
		}

		private sealed class ParentMatchClosure
		{
			public Gedcom3.GedcomTree.Individual Parent;

			private static GedcomImporter.ParentMatchClosure CachedInstance;

			public ParentMatchClosure()
			{
				InitializeContext();
			}

			/// <summary>
			/// Compares the link's GetRole string with Parent.Id, so Parent must be assigned first;
			/// otherwise reading Id throws NullReferenceException.
			/// </summary>
			internal System.Boolean IsParentMatch(Gedcom3.GedcomTree.Link2 l)
			{
				return (System.String)(GetLinkedKey(l)) == Parent.Id;
			}

			internal static void InitializeContext()
			{
				Startup.Bootstrapper.Initialize();
			}

			internal static System.Boolean IsInstanceNull()
			{
				return CachedInstance == null;
			}

			internal static GedcomImporter.ParentMatchClosure GetInstance()
			{
				return CachedInstance;
			}

			internal static Object GetLinkedKey(Object a)
			{
				return ((Gedcom3.GedcomTree.Link2)(a)).GetRole();
			}

			internal static System.Boolean AreEqual(Object a, Object b)
			{
				return (System.String)(a) == (System.String)(b);
			}
		}

		private sealed class FileMatch
		{
			public System.String TargetId;

			private static GedcomImporter.FileMatch CachedInstance;

			public FileMatch()
			{
				InitializeContext();
			}

			/// <summary>
			/// Uses ordinal string equality on Id. With TargetId left null, only files whose Id is
			/// also null match.
			/// </summary>
			internal System.Boolean IsTargetMatch(Telvozo.MyFamilyTree.PackagedFile f)
			{
				return (System.String)(GetObjectId(f)) == TargetId;
			}

			internal static void InitializeContext()
			{
				Startup.Bootstrapper.Initialize();
			}

			internal static System.Boolean IsInstanceNull()
			{
				return CachedInstance == null;
			}

			internal static GedcomImporter.FileMatch GetInstance()
			{
				return CachedInstance;
			}

			internal static Object GetObjectId(Object a)
			{
				return ((Telvozo.MyFamilyTree.ObjectBase)(a)).Id;
			}

			/// <summary>
			/// Same string equality as above: two nulls are equal, and any non-string argument
			/// throws InvalidCastException.
			/// </summary>
			internal static System.Boolean AreEqual(Object a, Object b)
			{
				return (System.String)(a) == (System.String)(b);
			}
		}
	}
}
