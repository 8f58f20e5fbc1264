/*
 * Static accessors that let callers reach the family-tree model, LiteDB storage, string formatting
 * and the file system through loosely typed arguments. Most parameters are declared as object;
 * each method casts its arguments to one concrete type and then does a single property read, a
 * property write, a Clear, or a single library call. Reference results come back as object, so
 * callers cast them again or pass them straight into another accessor here, such as a
 * LiteDatabase's FileStorage into UploadStream. The class holds no state and needs no call order,
 * but subtype-specific accessors throw InvalidCastException when handed the wrong type. Every
 * method is marked NoInlining, so the JIT keeps each one as its own call.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using LiteDB;

namespace Telvozo.MyFamilyTree
{
	public abstract partial class FileConversions
	{
		#region Facts
		/// <summary>
		/// Clear goes through the ObservableCollectionBase&lt;Fact&gt; cast, so the argument must
		/// be that type or derive from it. Any other object throws InvalidCastException, and a null
		/// argument throws NullReferenceException before anything is removed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearFactCollection(object facts)
		{
			((ObservableCollectionBase<Fact>)facts).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFactTag(object fact)
		{
			return ((Fact)fact).Tag;
		}
		/// <summary>
		/// The tag is cast with (string), which lets a null pass through and be stored, while a
		/// non-string value throws InvalidCastException; the same rule holds for every string
		/// setter in this class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFactTag(object fact, object tag)
		{
			((Fact)fact).Tag = (string)tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCustomFactTag(object fact, object tag)
		{
			((Fact)fact).CustomFactTag = (string)tag;
		}
		/// <summary>
		/// The property is returned as object, so callers cast it back to AgeAtEvent or pass it
		/// straight to SetAgeAtEventPersonId, which does the cast itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAgeAtEvent(object fact)
		{
			return ((Fact)fact).AgeAtEvent;
		}
		/// <summary>
		/// FactType comes back as the enum value itself rather than as object, so callers can
		/// switch on it directly; SetFactType writes such a value back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static FactType GetFactType(object fact)
		{
			return ((Fact)fact).FactType;
		}
		/// <summary>
		/// This casts to the framework Collection&lt;AgeAtEvent&gt; rather than
		/// ObservableCollectionBase, so the object passed must derive from Collection&lt;T&gt;.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearAgeAtEventCollection(object ages)
		{
			((Collection<AgeAtEvent>)ages).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAgeAtEvent(object fact, object ageAtEvent)
		{
			((Fact)fact).AgeAtEvent = (AgeAtEvent)ageAtEvent;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFactType(object fact, FactType value)
		{
			((Fact)fact).FactType = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAgeAtEventPersonId(object ageAtEvent, object personId)
		{
			((AgeAtEvent)ageAtEvent).PersonId = (string)personId;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFactIsPrimary(object fact, bool value)
		{
			((Fact)fact).IsPrimary = value;
		}
		/// <summary>
		/// AddressesHaveItems accepts the value returned here only if it is an AddressCollection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFactObsoleteAddresses(object fact)
		{
			return ((Fact)fact).ObsoleteAddresses;
		}
		#endregion

		#region Person
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteLdsFacts(object person)
		{
			return ((Person)person).ObsoleteLDSFacts;
		}
		/// <summary>
		/// The facts argument is cast to FactCollection, so null is stored as null, while a
		/// collection of any other type throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetObsoleteLdsFacts(object person, object facts)
		{
			((Person)person).ObsoleteLDSFacts = (FactCollection)facts;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPersonNames(object person)
		{
			return ((Person)person).Names;
		}
		/// <summary>
		/// SetNames writes a single string onto a Name, while GetPersonNames reads the Names member
		/// of a Person. The two share a member name but take different owner types, so GetNames,
		/// not GetPersonNames, is the reader that matches this setter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNames(object name, object names)
		{
			((Name)name).Names = (string)names;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNameType(object name, NameType value)
		{
			((Name)name).NameType = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNameIsPrimary(object name, bool value)
		{
			((Name)name).IsPrimary = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPrimaryImageId(object person, object imageId)
		{
			((Person)person).PrimaryImageId = (string)imageId;
		}
		/// <summary>
		/// GetNames and GetSurname cast their argument to Name, so the value returned here works
		/// with them only if it is a Name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPrimaryName(object person)
		{
			return ((Person)person).PrimaryName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNames(object name)
		{
			return ((Name)name).Names;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSurname(object name)
		{
			return ((Name)name).Surname;
		}
		#endregion

		#region Biology
		/// <summary>
		/// Biology is read and replaced as a whole object. A null value from here makes the Biology
		/// accessors below throw NullReferenceException, so callers check it before using them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBiology(object person)
		{
			return ((Person)person).Biology;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBiology(object person, object biology)
		{
			((Person)person).Biology = (Biology)biology;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteHaplogroupY(object biology)
		{
			return ((Biology)biology).ObsoleteHaplogroupY;
		}
		/// <summary>
		/// This takes a YDNA object, not a Biology, and stores the haplogroup string exactly as
		/// given, including null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetYDnaHaplogroup(object yDna, object haplogroup)
		{
			((YDNA)yDna).Haplogroup = (string)haplogroup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetObsoleteHaplogroupY(object biology, object value)
		{
			((Biology)biology).ObsoleteHaplogroupY = (string)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteHaplogroupM(object biology)
		{
			return ((Biology)biology).ObsoleteHaplogroupM;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetObsoleteHaplogroupM(object biology, object value)
		{
			((Biology)biology).ObsoleteHaplogroupM = (string)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSex(object biology, Sex value)
		{
			((Biology)biology).Sex = value;
		}
		#endregion

		#region ObjectBase
		/// <summary>
		/// Id is read through the ObjectBase cast, so this works for any model type derived from
		/// ObjectBase; SetObjectId overwrites it with the given string or null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObjectId(object item)
		{
			return ((ObjectBase)item).Id;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetObjectId(object item, object id)
		{
			((ObjectBase)item).Id = (string)id;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCustomId(object item)
		{
			return ((ObjectBase)item).CustomId;
		}
		/// <summary>
		/// Writes the Id on a CustomUniqueId object, such as one obtained from GetCustomId when
		/// that member holds one; it does not change ObjectBase.Id.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCustomUniqueIdValue(object customId, object id)
		{
			((CustomUniqueId)customId).Id = (string)id;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNote(object item)
		{
			return ((ObjectBase)item).Note;
		}
		/// <summary>
		/// GetNote casts to ObjectBase but GetNotes casts to ObjectBaseWithNote, so GetNotes throws
		/// InvalidCastException for items that derive only from ObjectBase.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNotes(object item)
		{
			return ((ObjectBaseWithNote)item).Notes;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNoteText(object note, object text)
		{
			((Note)note).Text = (string)text;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetIdPropertiesId(object properties)
		{
			return ((IdProperties)properties).Id;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetIdPropertiesId(object properties, object id)
		{
			((IdProperties)properties).Id = (string)id;
		}
		/// <summary>
		/// Returns the runtime type, which callers can test before choosing a subtype-specific
		/// accessor such as the ParentRelationship or SpouseRelationship ones; a null item throws
		/// NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Type GetObjectType(object item)
		{
			return item.GetType();
		}
		#endregion

		#region Collections
		/// <summary>
		/// Collection&lt;string&gt;.Clear removes the items in place, so every holder of the same
		/// instance sees it empty afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearStringCollection(object strings)
		{
			((Collection<string>)strings).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearPhotoCollection(object photos)
		{
			((ObservableCollectionBase<Photo>)photos).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearAttachmentCollection(object attachments)
		{
			((ObservableCollectionBase<Attachment>)attachments).Clear();
		}
		#endregion

		#region Source
		/// <summary>
		/// The Source accessors in this region only read; nothing here writes those members back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteRepository(object source)
		{
			return ((Source)source).ObsoleteRepository;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteRepositoryNote(object source)
		{
			return ((Source)source).ObsoleteRepositoryNote;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SourceMediaType GetObsoleteMediaType(object source)
		{
			return ((Source)source).ObsoleteMediaType;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDataNotes(object source)
		{
			return ((Source)source).DataNotes;
		}
		#endregion

		#region Relationships
		/// <summary>
		/// RelationTo is read and written through the Relationship base cast, so these two work for
		/// any relationship subtype, while the modifier, marriage and divorce accessors below need
		/// a specific subtype.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRelationTo(object relationship)
		{
			return ((Relationship)relationship).RelationTo;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRelationTo(object relationship, object person)
		{
			((Relationship)relationship).RelationTo = (Person)person;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RelationshipType GetRelationshipType(object relationship)
		{
			return ((Relationship)relationship).RelationshipType;
		}
		/// <summary>
		/// Casts to ParentRelationship, so a SpouseRelationship argument throws
		/// InvalidCastException; callers match the subtype first, for example with
		/// GetRelationshipType or GetObjectType.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ParentChildModifier GetParentChildModifier(object relationship)
		{
			return ((ParentRelationship)relationship).ParentChildModifier;
		}
		/// <summary>
		/// The spouse accessors cast to SpouseRelationship, and ObsoleteMarriage and
		/// ObsoleteDivorce are held as Fact, so a null fact passed to a setter is stored as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteMarriage(object relationship)
		{
			return ((SpouseRelationship)relationship).ObsoleteMarriage;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetObsoleteMarriage(object relationship, object fact)
		{
			((SpouseRelationship)relationship).ObsoleteMarriage = (Fact)fact;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SpouseModifier GetSpouseModifier(object relationship)
		{
			return ((SpouseRelationship)relationship).SpouseModifier;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteDivorce(object relationship)
		{
			return ((SpouseRelationship)relationship).ObsoleteDivorce;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetObsoleteDivorce(object relationship, object fact)
		{
			((SpouseRelationship)relationship).ObsoleteDivorce = (Fact)fact;
		}
		#endregion

		#region DataCollection
		/// <summary>
		/// The accessors that follow take the FamilyProperties object returned here, not the
		/// DataCollection itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFamilyProperties(object data)
		{
			return ((DataCollection)data).FamilyProperties;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetHomePersonId(object familyProperties)
		{
			return ((FamilyProperties)familyProperties).HomePersonId;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHomePersonId(object familyProperties, object personId)
		{
			((FamilyProperties)familyProperties).HomePersonId = (string)personId;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool HasFamilyCrest(object familyProperties)
		{
			return ((FamilyProperties)familyProperties).HasFamilyCrest;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFamilyCrest(object familyProperties)
		{
			return ((FamilyProperties)familyProperties).FamilyCrest;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentPersonId(object familyProperties)
		{
			return ((FamilyProperties)familyProperties).CurrentPersonId;
		}
		/// <summary>
		/// These two take a FileProperties object, a different type from the FamilyProperties used
		/// above, so passing FamilyProperties throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetLastSavedDate(object fileProperties)
		{
			return ((FileProperties)fileProperties).LastSavedDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetCreationDate(object fileProperties)
		{
			return ((FileProperties)fileProperties).CreationDate;
		}
		/// <summary>
		/// The DateTime &lt; operator compares Ticks alone and ignores Kind, so a local and a UTC
		/// value with the same clock reading count as equal. For example, 10:00 against 11:00 on
		/// the same day gives true, and two equal values give false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsEarlier(DateTime first, DateTime second)
		{
			return first < second;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetObsoleteAuthor(object data)
		{
			return ((DataCollection)data).ObsoleteAuthor;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAuthorAddress(object author, object address)
		{
			((Author)author).FullAddress = (Address)address;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRepositoryObsoleteAddresses(object repository)
		{
			return ((Repository)repository).ObsoleteAddresses;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRepositoryAddress(object repository, object address)
		{
			((Repository)repository).FullAddress = (Address)address;
		}
		/// <summary>
		/// HasItems is read from an AddressCollection, so the ObsoleteAddresses of a fact or
		/// repository can be passed here only if it is that type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AddressesHaveItems(object addresses)
		{
			return ((AddressCollection)addresses).HasItems;
		}
		/// <summary>
		/// The collection's own SetAsPrimary decides how the author becomes primary; this method
		/// only casts both arguments and forwards the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPrimaryAuthor(object authors, object author)
		{
			((AuthorCollection)authors).SetAsPrimary((Author)author);
		}
		#endregion

		#region PackagedFile
		/// <summary>
		/// Properties is returned as object, and SetPackagedFileDate expects it back as
		/// PackagedFileProperties, with the date given as a CustomDate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPackagedFileProperties(object file)
		{
			return ((PackagedFile)file).Properties;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPackagedFileDate(object properties, object date)
		{
			((PackagedFileProperties)properties).Date = (CustomDate)date;
		}
		/// <summary>
		/// The path getters return the stored strings as object. They can go straight into
		/// CombinePath, GetFileName or FileExists, which cast to string themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOriginalFullyQualifiedPath(object file)
		{
			return ((PackagedFile)file).OriginalFullyQualifiedPath;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetOriginalFileName(object file, object fileName)
		{
			((PackagedFile)file).OriginalFileName = (string)fileName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOriginalFileName(object file)
		{
			return ((PackagedFile)file).OriginalFileName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRelativePath(object file)
		{
			return ((PackagedFile)file).RelativePath;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFileName(object file, object fileName)
		{
			((PackagedFile)file).FileName = (string)fileName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRelativePath(object file, object relativePath)
		{
			((PackagedFile)file).RelativePath = (string)relativePath;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFullyQualifiedPath(object file)
		{
			return ((PackagedFile)file).FullyQualifiedPath;
		}
		#endregion

		#region Story
		/// <summary>
		/// Story keeps file ids and hashes as strings. The setters store whatever string is given,
		/// including null, and do not check that an id matches a stored file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStory(object person)
		{
			return ((Person)person).Story;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStory(object person, object story)
		{
			((Person)person).Story = (Story)story;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStoryFileId(object story)
		{
			return ((Story)story).FileId;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStoryFileId(object story, object fileId)
		{
			((Story)story).FileId = (string)fileId;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAnnotationsFileId(object story)
		{
			return ((Story)story).AnnotationsFileId;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStoryHash(object story, object hash)
		{
			((Story)story).StoryHash = (string)hash;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAnnotationsHash(object story, object hash)
		{
			((Story)story).AnnotationsHash = (string)hash;
		}
		#endregion

		#region LiteDB
		/// <summary>
		/// FileStorage is returned as object, and UploadStream, UploadFile and EndBulkUpload cast
		/// it back to LiteStorage.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFileStorage(object database)
		{
			return ((LiteDatabase)database).FileStorage;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLiteFileId(object fileInfo)
		{
			return ((LiteFileInfo)fileInfo).Id;
		}
		/// <summary>
		/// The stream from OpenRead goes to the caller, who owns it and must dispose it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object OpenLiteFileRead(object fileInfo)
		{
			return ((LiteFileInfo)fileInfo).OpenRead();
		}
		/// <summary>
		/// The key is cast to SecureString, so a plain string argument throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChangeDatabaseKey(object database, object key)
		{
			((LiteDatabase)database).ChangeDatabaseKey((SecureString)key);
		}
		/// <summary>
		/// Uploads from the given Stream under the given id and file name. Reading starts at the
		/// stream's current position, so callers rewind with SetStreamPosition when the stream has
		/// already been read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object UploadStream(object storage, object id, object fileName, object stream)
		{
			return ((LiteStorage)storage).Upload((string)id, (string)fileName, (Stream)stream);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object UploadFile(object storage, object id, object fileName)
		{
			return ((LiteStorage)storage).Upload((string)id, (string)fileName);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EndBulkUpload(object storage)
		{
			((LiteStorage)storage).EndBulkUpload();
		}
		/// <summary>
		/// Returns the long value that Shrink reports, unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static long ShrinkDatabase(object database)
		{
			return ((LiteDatabase)database).Shrink();
		}
		#endregion

		#region Strings
		/// <summary>
		/// The string == operator compares contents ordinally and case-sensitively, so "Smith" and
		/// "smith" differ, two nulls are equal, and null never equals "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringsEqual(object first, object second)
		{
			return (string)first == (string)second;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringsDiffer(object first, object second)
		{
			return (string)first != (string)second;
		}
		/// <summary>
		/// Formats with the current culture, and a placeholder above {2} throws FormatException;
		/// for example, "{0}/{1}/{2}" with 3, 7 and 1990 gives "3/7/1990".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatWithThreeArguments(object format, object arg0, object arg1, object arg2)
		{
			return string.Format((string)format, arg0, arg1, arg2);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatWithTwoArguments(object format, object arg0, object arg1)
		{
			return string.Format((string)format, arg0, arg1);
		}
		/// <summary>
		/// Passing GetInvariantCulture's result as the provider gives culture-independent output;
		/// for example, 1.5 formats as "1.5" even where the current culture would write "1,5".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatWithProvider(object provider, object format, object arg0, object arg1, object arg2)
		{
			return string.Format((IFormatProvider)provider, (string)format, arg0, arg1, arg2);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvariantCulture()
		{
			return CultureInfo.InvariantCulture;
		}
		/// <summary>
		/// Substring throws ArgumentOutOfRangeException when startIndex plus length runs past the
		/// end; for example, "Johnson" with 0 and 4 gives "John".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSubstring(object text, int startIndex, int length)
		{
			return ((string)text).Substring(startIndex, length);
		}
		/// <summary>
		/// string.Concat treats a null argument as empty, so null plus "x" gives "x" instead of
		/// throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatFourStrings(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}
		/// <summary>
		/// Trim removes only leading and trailing white space; a null text throws
		/// NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimString(object text)
		{
			return ((string)text).Trim();
		}
		/// <summary>
		/// Enum.GetName returns null when the value matches no named member, and throws
		/// ArgumentException if enumType is not an enum.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumName(System.Type enumType, object value)
		{
			return Enum.GetName(enumType, value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteText(object writer, object text)
		{
			((TextWriter)writer).Write((string)text);
		}
		#endregion

		#region FilesAndPaths
		/// <summary>
		/// File.Exists returns false instead of throwing for a null, empty or invalid path, and
		/// also when the path names a directory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object path)
		{
			return File.Exists((string)path);
		}
		/// <summary>
		/// If the second part is rooted, Path.Combine drops the first and returns the second.
		/// Otherwise "photos" and "a.jpg" give "photos", the separator, then "a.jpg".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CombinePath(object first, object second)
		{
			return Path.Combine((string)first, (string)second);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CombineThreePaths(object first, object second, object third)
		{
			return Path.Combine((string)first, (string)second, (string)third);
		}
		/// <summary>
		/// Setting Position on a stream that cannot seek throws NotSupportedException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStreamPosition(object stream, long position)
		{
			((Stream)stream).Position = position;
		}
		/// <summary>
		/// ReadAllText loads the whole file into memory, taking the encoding from a byte order mark
		/// and otherwise using UTF-8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadAllText(object path)
		{
			return File.ReadAllText((string)path);
		}
		/// <summary>
		/// The extension includes its leading dot, so "scan.jpg" gives ".jpg", while a path without
		/// one gives an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExtension(object path)
		{
			return Path.GetExtension((string)path);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFileName(object path)
		{
			return Path.GetFileName((string)path);
		}
		/// <summary>
		/// CreateDirectory also creates any missing parent folders, does not fail when the folder
		/// already exists, and returns a DirectoryInfo as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDirectory(object path)
		{
			return Directory.CreateDirectory((string)path);
		}
		/// <summary>
		/// GetFiles lists only the folder's top level and returns paths that begin with the given
		/// folder path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFiles(object path)
		{
			return Directory.GetFiles((string)path);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object path)
		{
			return Directory.Exists((string)path);
		}
		/// <summary>
		/// With overwrite false, File.Copy throws IOException if the destination exists; with true
		/// it replaces the destination.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CopyFile(object sourcePath, object destinationPath, bool overwrite)
		{
			File.Copy((string)sourcePath, (string)destinationPath, overwrite);
		}
		#endregion
	}
}
