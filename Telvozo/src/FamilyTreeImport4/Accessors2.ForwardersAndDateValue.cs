   /*
    * Static one-line accessors on the partial Accessors2 class. Each takes its record or model
    * object typed as object, casts it to one concrete type and reads or writes a single member or
    * calls one method. On the read side the casts go to the Accessors2 record types (header,
    * source, repository, file, person, family, address, event and date records). On the write side
    * they go to the Telvozo.MyFamilyTree model types (Author, Source, Name, Fact, CustomDate,
    * Address and so on), so a caller can move a value from one to the other through a getter and
    * setter pair. Other members wrap library calls on strings, cultures, streams and
    * StringBuilder, start the import steps, or hold date parts in the nested DateValue, whose only
    * static state is sharedInstance.
    */
   namespace FamilyTreeImport4 {
      
      
      internal partial class Accessors2 {
         
         /// <summary>
         /// Every forwarder here uses a direct cast, so an argument of the wrong type throws
         /// InvalidCastException, and a null target throws NullReferenceException once its member
         /// is reached. This one sends the int to Abbreviation2.SetVolumeNumber unchanged, with no
         /// range check.
         /// </summary>
         internal static void SetTypedValueIndex(object a, int b) {       ((Accessors2.Abbreviation2)a).SetVolumeNumber(b);
                   }
         
         /// <summary>
         /// The string cast lets a null b through, so Type becomes null. A non-string b, such as a
         /// boxed int, throws InvalidCastException instead of being converted.
         /// </summary>
         internal static void SetTypedValueType(object a, object b) {       ((Accessors2.Abbreviation2)a).Type = ((string)(b));
                   }
         
         /// <summary>
         /// The DateTime is passed by value exactly as given. Its Kind and time zone are not
         /// changed here.
         /// </summary>
         internal static void SetEventRecordDate(object a, System.DateTime b) {       ((Accessors2.EventRecord2)a).SetTimestamp(b);
                   }
         
         /// <summary>
         /// Event and Nickname are written through plain properties, while the other EventRecord2
         /// setters below go through Set methods. In both cases whatever int arrives is stored
         /// without validation.
         /// </summary>
         internal static void SetEventRecordEvent(object a, int b) {       ((Accessors2.EventRecord2)a).Event = b;
                   }
         
         internal static void SetEventRecordNickname(object a, int b) {       ((Accessors2.EventRecord2)a).Nickname = b;
                   }
         
         /// <summary>
         /// The flags, mode, priority, status, count and score setters pass b straight to the
         /// matching EventRecord2 method. Any checking would happen inside those methods, not here.
         /// </summary>
         internal static void SetEventRecordFlags(object a, int b) {       ((Accessors2.EventRecord2)a).SetFlags(b);
                   }
         
         internal static void SetEventRecordMode(object a, int b) {       ((Accessors2.EventRecord2)a).SetMode(b);
                   }
         
         internal static void SetEventRecordPriority(object a, int b) {       ((Accessors2.EventRecord2)a).SetPriority(b);
                   }
         
         internal static void SetEventRecordStatus(object a, int b) {       ((Accessors2.EventRecord2)a).SetStatus(b);
                   }
         
         internal static void SetEventRecordCount(object a, int b) {       ((Accessors2.EventRecord2)a).SetCount(b);
                   }
         
         internal static void SetEventRecordScore(object a, int b) {       ((Accessors2.EventRecord2)a).SetScore(b);
                   }
         
         /// <summary>
         /// The AddressRecord setters mix Set methods and direct properties (Phone, Email). The
         /// matching getters further down read the same members back, so a value written here
         /// returns unchanged unless the record's own methods alter it.
         /// </summary>
         internal static void SetAddressRecordGroupCode(object a, int b) {       ((Accessors2.AddressRecord)a).SetGroupCode(b);
                   }
         
         internal static void SetAddressRecordSortKey(object a, int b) {       ((Accessors2.AddressRecord)a).SetSortKey(b);
                   }
         
         internal static void SetAddressRecordWeight(object a, int b) {       ((Accessors2.AddressRecord)a).SetWeight(b);
                   }
         
         internal static void SetAddressRecordTier(object a, int b) {       ((Accessors2.AddressRecord)a).SetTier(b);
                   }
         
         internal static void SetAddressRecordBucket(object a, int b) {       ((Accessors2.AddressRecord)a).SetBucket(b);
                   }
         
         internal static void SetAddressRecordPhone(object a, int b) {       ((Accessors2.AddressRecord)a).Phone = b;
                   }
         
         internal static void SetAddressRecordEmail(object a, int b) {       ((Accessors2.AddressRecord)a).Email = b;
                   }
         
         internal static void SetAddressRecordMarker(object a, int b) {       ((Accessors2.AddressRecord)a).SetMarker(b);
                   }
         
         /// <summary>
         /// Despite its name, this returns the value stored by SetAddressRecordGroupCode through
         /// GetGroupCode. It is not the length of any list, so the result is whatever int was last
         /// written there.
         /// </summary>
         internal static int GetContactInfoCount(object a) {
            return ((Accessors2.AddressRecord)(a)).GetGroupCode();
         }
         
         /// <summary>
         /// The FileRecord setters forward anchor, offset, margin, padding, depth and size values
         /// one for one. Caption, Description, LinkType, Width and Height are plain properties, and
         /// the rest go through Set methods.
         /// </summary>
         internal static void SetFileRecordAnchorX(object a, int b) {       ((Accessors2.FileRecord)a).SetAnchorX(b);
                   }
         
         internal static void SetFileRecordAnchorY(object a, int b) {       ((Accessors2.FileRecord)a).SetAnchorY(b);
                   }
         
         internal static void SetFileRecordOffsetX(object a, int b) {       ((Accessors2.FileRecord)a).SetOffsetX(b);
                   }
         
         internal static void SetFileRecordCaption(object a, int b) {       ((Accessors2.FileRecord)a).Caption = b;
                   }
         
         internal static void SetFileRecordDescription(object a, int b) {       ((Accessors2.FileRecord)a).Description = b;
                   }
         
         internal static void SetFileRecordOffsetY(object a, int b) {       ((Accessors2.FileRecord)a).SetOffsetY(b);
                   }
         
         internal static void SetFileRecordLinkType(object a, int b) {       ((Accessors2.FileRecord)a).LinkType = b;
                   }
         
         internal static void SetFileRecordMarginLeft(object a, int b) {       ((Accessors2.FileRecord)a).SetMarginLeft(b);
                   }
         
         /// <summary>
         /// The byte and the int are handed to ByteHelpers.TestBit unchanged. How b selects a bit
         /// is decided there, not here.
         /// </summary>
         internal static bool TestByteFlag(byte a, int b) {
            return ByteTools.ByteHelpers.TestBit(a, b);
         }
         
         /// <summary>
         /// SetIsVisible goes through a method, while IsPrimary below is a direct property.
         /// GetMediaFlagA and GetFileRecordIsPrimary read the two back separately.
         /// </summary>
         internal static void SetFileRecordIsVisible(object a, bool b) {       ((Accessors2.FileRecord)a).SetIsVisible(b);
                   }
         
         internal static void SetFileRecordIsPrimary(object a, bool b) {       ((Accessors2.FileRecord)a).IsPrimary = b;
                   }
         
         internal static void SetFileRecordWidth(object a, int b) {       ((Accessors2.FileRecord)a).Width = b;
                   }
         
         internal static void SetFileRecordHeight(object a, int b) {       ((Accessors2.FileRecord)a).Height = b;
                   }
         
         internal static void SetFileRecordMarginTop(object a, int b) {       ((Accessors2.FileRecord)a).SetMarginTop(b);
                   }
         
         internal static void SetFileRecordPaddingTop(object a, int b) {       ((Accessors2.FileRecord)a).SetPaddingTop(b);
                   }
         
         internal static void SetFileRecordPaddingLeft(object a, int b) {       ((Accessors2.FileRecord)a).SetPaddingLeft(b);
                   }
         
         internal static void SetFileRecordDepth(object a, int b) {       ((Accessors2.FileRecord)a).SetDepth(b);
                   }
         
         /// <summary>
         /// Returns the stream's new position; for example, Seek(16, SeekOrigin.Begin) on a
         /// seekable stream returns 16. A stream that cannot seek throws NotSupportedException from
         /// Stream.Seek.
         /// </summary>
         internal static long SeekStream(object a, long b, System.IO.SeekOrigin c) {
            return ((System.IO.Stream)(a)).Seek(b, c);
         }
         
         /// <summary>
         /// The HeaderRecord setters store header fields. MarriageCount is a direct property, and
         /// the home person number goes through SetHomePersonNumber and is read back by
         /// GetRootHomePersonNumber.
         /// </summary>
         internal static void SetRootMarriageCount(object a, int b) {       ((Accessors2.HeaderRecord)a).MarriageCount = b;
                   }
         
         internal static void SetRootHomePersonNumber(object a, int b) {       ((Accessors2.HeaderRecord)a).SetHomePersonNumber(b);
                   }
         
         /// <summary>
         /// The string setters for the header cast b with a reference cast, so a null b stores null
         /// rather than an empty string.
         /// </summary>
         internal static void SetRootFirstName(object a, object b) {       ((Accessors2.HeaderRecord)a).SetFirstName(((string)(b)));
                   }
         
         internal static void SetRootSurname(object a, object b) {       ((Accessors2.HeaderRecord)a).Surname = ((string)(b));
                   }
         
         internal static void SetRootAddress1(object a, object b) {       ((Accessors2.HeaderRecord)a).Address1 = ((string)(b));
                   }
         
         internal static void SetRootAddress2(object a, object b) {       ((Accessors2.HeaderRecord)a).Address2 = ((string)(b));
                   }
         
         internal static void SetRootCountry(object a, object b) {       ((Accessors2.HeaderRecord)a).SetCountry(((string)(b)));
                   }
         
         internal static void SetRootPhone(object a, object b) {       ((Accessors2.HeaderRecord)a).Phone = ((string)(b));
                   }
         
         internal static void SetRootAFN(object a, object b) {       ((Accessors2.HeaderRecord)a).AFN = ((string)(b));
                   }
         
         internal static void SetRootEmail(object a, object b) {       ((Accessors2.HeaderRecord)a).Email = ((string)(b));
                   }
         
         /// <summary>
         /// ExtraRecord takes an int end through SetEnd and a string Text. The two are set
         /// independently, and neither setter checks that the other was set.
         /// </summary>
         internal static void SetExtraRecordEnd(object a, int b) {       ((Accessors2.ExtraRecord)a).SetEnd(b);
                   }
         
         internal static void SetExtraRecordText(object a, object b) {       ((Accessors2.ExtraRecord)a).Text = ((string)(b));
                   }
         
         /// <summary>
         /// IsText and the IsTextFlag set by the next method are separate fields in DateValue.
         /// Setting one leaves the other unchanged, so a caller that needs both must set both.
         /// </summary>
         internal static void SetDateValueIsText(object a, bool b) {       ((Accessors2.DateValue)a).IsText = b;
                   }
         
         internal static void SetDateValueIsTextFlag(object a, bool b) {       ((Accessors2.DateValue)a).SetIsTextFlag(b);
                   }
         
         /// <summary>
         /// Reads the IsText property only, not the separate flag that GetDateValueIsTextFlag
         /// returns.
         /// </summary>
         internal static bool GetTextualDateIsText(object a) {
            return ((Accessors2.DateValue)(a)).IsText;
         }
         
         /// <summary>
         /// Text is an int, not a string. It is stored as given and returned by GetDateValueText.
         /// </summary>
         internal static void SetDateValueText(object a, int b) {       ((Accessors2.DateValue)a).Text = b;
                   }
         
         internal static void SetDateValueYear(object a, int b) {       ((Accessors2.DateValue)a).Year = b;
                   }
         
         internal static void SetDateValueMonth(object a, int b) {       ((Accessors2.DateValue)a).Month = b;
                   }
         
         internal static void SetDateValueDay(object a, int b) {       ((Accessors2.DateValue)a).Day = b;
                   }
         
         /// <summary>
         /// The start era, start month and end era go through Set methods, while year, month and
         /// day above use properties. All of them write plain fields of DateValue.
         /// </summary>
         internal static void SetDateValueStartEra(object a, int b) {       ((Accessors2.DateValue)a).SetStartEra(b);
                   }
         
         internal static void SetDateValueStartMonth(object a, int b) {       ((Accessors2.DateValue)a).SetStartMonth(b);
                   }
         
         internal static void SetDateValueEndEra(object a, int b) {       ((Accessors2.DateValue)a).SetEndEra(b);
                   }
         
         /// <summary>
         /// The RunImport wrappers each start one import step. Sources may refer to repositories
         /// and authors, so when they are chained the earlier steps should run before ImportSources
         /// and ImportPeople.
         /// </summary>
         internal static void RunImportAuthors() {   ImportAuthors();
               }
         
         /// <summary>
         /// Like the other RunImport wrappers, this takes no arguments and returns nothing. Any
         /// exception thrown by the import step reaches the caller unchanged.
         /// </summary>
         internal static void RunImportMedia() {   ImportMedia();
               }
         
         internal static void RunImportRepositories() {   ImportRepositories();
               }
         
         internal static void RunImportSources() {   ImportSources();
               }
         
         internal static void RunImportPeople() {   ImportPeople();
               }
         
         /// <summary>
         /// The Author setters write model objects rather than import records. IsPrimary and Name
         /// are assigned directly.
         /// </summary>
         internal static void SetAuthorIsPrimary(object a, bool value) {       ((Telvozo.MyFamilyTree.Author)(a)).IsPrimary = value;
                   }
         
         /// <summary>
         /// Returns the same HeaderRecord.Surname that SetRootSurname writes, boxed as object, so
         /// the caller casts it back to string.
         /// </summary>
         internal static object GetHouseholdSurname(object a) {
            return ((Accessors2.HeaderRecord)(a)).Surname;
         }
         
         /// <summary>
         /// TrimEnd removes only trailing characters found in the array. For example, "Smith, "
         /// with { ',', ' ' } becomes "Smith". A null or empty array makes TrimEnd remove trailing
         /// white space instead.
         /// </summary>
         internal static object TrimEndChars(object a, object b) {
            return ((string)(a)).TrimEnd(((char[])(b)));
         }
         
         internal static void SetAuthorName(object a, object b) {       ((Telvozo.MyFamilyTree.Author)(a)).Name = ((string)(b));
                   }
         
         internal static object GetHouseholdAddress1(object a) {
            return ((Accessors2.HeaderRecord)(a)).Address1;
         }
         
         /// <summary>
         /// The third address line and the country are read through methods. No setter in this
         /// class writes the third line.
         /// </summary>
         internal static object GetHouseholdAddressLine3(object a) {
            return ((Accessors2.HeaderRecord)(a)).GetAddressLine3();
         }
         
         internal static object GetHouseholdCountry(object a) {
            return ((Accessors2.HeaderRecord)(a)).GetCountry();
         }
         
         internal static object GetHouseholdPhone(object a) {
            return ((Accessors2.HeaderRecord)(a)).Phone;
         }
         
         /// <summary>
         /// The Address cast here is to a class: assigning a member on a cast value type would not
         /// compile. So this changes the Address object it is given.
         /// </summary>
         internal static void SetAddressPhone(object a, object b) {       ((Telvozo.MyFamilyTree.Address)(a)).Phone = ((string)(b));
                   }
         
         /// <summary>
         /// Returns the Author's Address as object. That object is the kind SetAddressPhone,
         /// SetAddressEmail, SetAddressDetails and SetAddressWebsite expect as their first
         /// argument.
         /// </summary>
         internal static object GetAuthorAddress(object a) {
            return ((Telvozo.MyFamilyTree.Author)(a)).Address;
         }
         
         internal static object GetHouseholdEmail(object a) {
            return ((Accessors2.HeaderRecord)(a)).Email;
         }
         
         internal static void SetAddressEmail(object a, object b) {       ((Telvozo.MyFamilyTree.Address)(a)).Email = ((string)(b));
                   }
         
         internal static object GetHouseholdAfn(object a) {
            return ((Accessors2.HeaderRecord)(a)).AFN;
         }
         
         /// <summary>
         /// True for null, for "" and for text made only of white space, such as "  \t". It is
         /// false as soon as any other character is present.
         /// </summary>
         internal static bool IsBlankText(object a) {
            return string.IsNullOrWhiteSpace(((string)(a)));
         }
         
         /// <summary>
         /// The CustomUniqueId members Kind, Type and Id are set by three separate forwarders. None
         /// of them checks that the others were set.
         /// </summary>
         internal static void SetCustomUniqueIdKind(object a, Telvozo.MyFamilyTree.IdKind value) {       ((Telvozo.MyFamilyTree.CustomUniqueId)(a)).Kind = value;
                   }
         
         internal static object GetAuthorCollection(object a) {
            return ((Telvozo.MyFamilyTree.DataCollection)(a)).AuthorCollection;
         }
         
         /// <summary>
         /// Returns SourceRecord.GetIsAvailable; the flag name differs from the method it reads.
         /// </summary>
         internal static bool HasSourceFlag(object a) {
            return ((Accessors2.SourceRecord)(a)).GetIsAvailable();
         }
         
         internal static object GetObjectBaseId(object a) {
            return ((Telvozo.MyFamilyTree.ObjectBase)(a)).Id;
         }
         
         /// <summary>
         /// The SourceRecord getters pair with the Source setters that follow, letting a caller
         /// copy title, subject, publisher and author fields from the import record into the model.
         /// </summary>
         internal static object GetSourceTitle(object a) {
            return ((Accessors2.SourceRecord)(a)).Title;
         }
         
         internal static void SetSourceTitle2(object a, object b) {       ((Telvozo.MyFamilyTree.Source)(a)).Title = ((string)(b));
                   }
         
         internal static object GetSourceNames(object a) {
            return ((Accessors2.SourceRecord)(a)).GetSubject();
         }
         
         internal static void SetSourcePublisher(object a, object b) {       ((Telvozo.MyFamilyTree.Source)(a)).Publisher = ((string)(b));
                   }
         
         internal static object GetSourceAuthor(object a) {
            return ((Accessors2.SourceRecord)(a)).Author;
         }
         
         internal static void SetSourceAuthor2(object a, object b) {       ((Telvozo.MyFamilyTree.Source)(a)).Author = ((string)(b));
                   }
         
         /// <summary>
         /// Reads an int Repository, while SetCitationRepository below takes a string. The caller
         /// must turn the number into text between the two calls, or a boxed int reaching the
         /// setter throws InvalidCastException.
         /// </summary>
         internal static int GetCitationRepository(object a) {
            return ((Accessors2.SourceRecord)(a)).Repository;
         }
         
         internal static void SetCitationRepository(object a, object b) {       ((Telvozo.MyFamilyTree.SourceRepositoryCitation)(a)).Repository = ((string)(b));
                   }
         
         internal static object GetCitationCallNumber(object a) {
            return ((Accessors2.SourceRecord)(a)).CallNumber;
         }
         
         internal static void SetCitationCallNumber(object a, object b) {       ((Telvozo.MyFamilyTree.SourceRepositoryCitation)(a)).CallNumber = ((string)(b));
                   }
         
         /// <summary>
         /// Returns RepositoryRecord.GetIsPreferred; the flag name differs from the method it
         /// reads.
         /// </summary>
         internal static bool HasRepositoryFlag(object a) {
            return ((Accessors2.RepositoryRecord)(a)).GetIsPreferred();
         }
         
         internal static void SetRepositoryTitle(object a, object b) {       ((Telvozo.MyFamilyTree.Repository)(a)).Title = ((string)(b));
                   }
         
         internal static object GetRepositoryAddress1(object a) {
            return ((Accessors2.RepositoryRecord)(a)).Address1;
         }
         
         internal static object GetRepositoryAddress2(object a) {
            return ((Accessors2.RepositoryRecord)(a)).Address2;
         }
         
         /// <summary>
         /// Despite the names, GetRepositoryNameA returns the record's email and GetRepositoryNameB
         /// its fax, both through methods.
         /// </summary>
         internal static object GetRepositoryNameA(object a) {
            return ((Accessors2.RepositoryRecord)(a)).GetEmail();
         }
         
         internal static object GetRepositoryNameB(object a) {
            return ((Accessors2.RepositoryRecord)(a)).GetFax();
         }
         
         internal static object GetRepositoryAddress(object a) {
            return ((Telvozo.MyFamilyTree.Repository)(a)).Address;
         }
         
         /// <summary>
         /// Caption and Description are ints on FileRecord, while SetPackagedDescription stores a
         /// string. Some conversion must come between reading and writing.
         /// </summary>
         internal static int GetMediaCaption(object a) {
            return ((Accessors2.FileRecord)(a)).Caption;
         }
         
         internal static object GetPackagedFileProperties(object a) {
            return ((Telvozo.MyFamilyTree.PackagedFile)(a)).Properties;
         }
         
         internal static int GetMediaDescription(object a) {
            return ((Accessors2.FileRecord)(a)).Description;
         }
         
         internal static void SetPackagedDescription(object a, object b) {       ((Telvozo.MyFamilyTree.PackagedFileProperties)(a)).Description = ((string)(b));
                   }
         
         /// <summary>
         /// GetMediaLinkA to D return padding-left, depth, margin-top and margin-left, in that
         /// order, each read through its getter method on FileRecord.
         /// </summary>
         internal static int GetMediaLinkA(object a) {
            return ((Accessors2.FileRecord)(a)).GetPaddingLeft();
         }
         
         internal static int GetMediaLinkB(object a) {
            return ((Accessors2.FileRecord)(a)).GetDepth();
         }
         
         internal static int GetMediaLinkC(object a) {
            return ((Accessors2.FileRecord)(a)).GetMarginTop();
         }
         
         internal static bool GetMediaFlagA(object a) {
            return ((Accessors2.FileRecord)(a)).GetIsVisible();
         }
         
         internal static bool GetMediaFlagB(object a) {
            return ((Accessors2.FileRecord)(a)).GetIsLocked();
         }
         
         internal static int GetMediaLinkD(object a) {
            return ((Accessors2.FileRecord)(a)).GetMarginLeft();
         }
         
         /// <summary>
         /// Casts a to Photo and passes the remaining seven values to
         /// PhotoRotator.ApplyRotationState in the same order. Swapping two of the int or bool
         /// arguments at a call site goes unnoticed by the compiler.
         /// </summary>
         internal static void CallArhm(object a, int b, int c, int d, int e, bool f, bool g, int i) {
            App.Photos.PhotoRotator.ApplyRotationState((Telvozo.MyFamilyTree.Photo)a, b, c, d, e, f, g, i);
         }
         
         /// <summary>
         /// Uses string equality, which compares characters exactly and is case-sensitive: "Ann"
         /// and "ann" differ. Two nulls compare equal, and null against any string is false.
         /// </summary>
         internal static bool StringEquals(object a, object b) {
            return ((string)(a)) == ((string)(b));
         }
         
         internal static void SetBiologySex(object a, Telvozo.MyFamilyTree.Sex value) {       ((Telvozo.MyFamilyTree.Biology)(a)).Sex = value;
                   }
         
         /// <summary>
         /// Returns Person.Biology as object. That object is what SetBiologySex expects as its
         /// target.
         /// </summary>
         internal static object GetPersonBiology(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Biology;
         }
         
         /// <summary>
         /// Counts a List&lt;EventRecord2&gt;, although the name says typed value. A null list
         /// throws NullReferenceException.
         /// </summary>
         internal static int GetTypedValueListCount(object a) {
            return ((System.Collections.Generic.List<Accessors2.EventRecord2>)(a)).Count;
         }
         
         /// <summary>
         /// Despite its name, this writes Name.IsInitialized.
         /// </summary>
         internal static void SetNameFlagCxlb(object a, bool value) {       ((Telvozo.MyFamilyTree.Name)(a)).IsInitialized = value;
                   }
         
         internal static void SetNameIsPrimary(object a, bool value) {       ((Telvozo.MyFamilyTree.Name)(a)).IsPrimary = value;
                   }
         
         /// <summary>
         /// GetNameFieldA, B and C return the PersonRecord's birth year, month and day, each as an
         /// int read through its getter method.
         /// </summary>
         internal static int GetNameFieldA(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBirthYear();
         }
         
         internal static int GetNameFieldB(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBirthMonth();
         }
         
         internal static int GetNameFieldC(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBirthDay();
         }
         
         internal static void SetNameNames(object a, object b) {       ((Telvozo.MyFamilyTree.Name)(a)).Names = ((string)(b));
                   }
         
         /// <summary>
         /// PersonRecord.Surname is an int, while SetNameSurname takes a string. The int is not
         /// usable directly as the surname text.
         /// </summary>
         internal static int GetNameSurnameIndex(object a) {
            return ((Accessors2.PersonRecord)(a)).Surname;
         }
         
         internal static void SetNameSurname(object a, object b) {       ((Telvozo.MyFamilyTree.Name)(a)).Surname = ((string)(b));
                   }
         
         internal static int GetNameFieldD(object a) {
            return ((Accessors2.PersonRecord)(a)).GetDeathYear();
         }
         
         internal static void SetNameSuffix(object a, object b) {       ((Telvozo.MyFamilyTree.Name)(a)).Suffix = ((string)(b));
                   }
         
         internal static void SetNameNickname(object a, object b) {       ((Telvozo.MyFamilyTree.Name)(a)).Nickname = ((string)(b));
                   }
         
         internal static object GetNameCitations(object a) {
            return ((Telvozo.MyFamilyTree.Name)(a)).Citations;
         }
         
         /// <summary>
         /// Adds the Name to the NameCollection. Any duplicate handling is up to
         /// NameCollection.Add.
         /// </summary>
         internal static void AddNameToCollection(object a, object b) {       ((Telvozo.MyFamilyTree.NameCollection)(a)).Add(((Telvozo.MyFamilyTree.Name)(b)));
                   }
         
         /// <summary>
         /// Passes its four arguments to AddName in the same order, with the NameType kept typed
         /// rather than boxed.
         /// </summary>
         internal static void AddNameOfType(object a, object b, Telvozo.MyFamilyTree.NameType c, object d) {
            AddName(a, b, c, d);
         }
         
         internal static void SetObjectBaseLastSaved(object a, System.DateTime value) {       ((Telvozo.MyFamilyTree.ObjectBase)(a)).LastSaved = value;
                   }
         
         /// <summary>
         /// GetNameFieldE and F return the person's given name and surname as object through
         /// methods, unlike the int Surname member read by GetNameSurnameIndex.
         /// </summary>
         internal static object GetNameFieldE(object a) {
            return ((Accessors2.PersonRecord)(a)).GetGivenName();
         }
         
         internal static void SetCustomUniqueIdType(object a, object b) {       ((Telvozo.MyFamilyTree.CustomUniqueId)(a)).Type = ((string)(b));
                   }
         
         internal static object GetNameFieldF(object a) {
            return ((Accessors2.PersonRecord)(a)).GetSurname();
         }
         
         internal static void SetCustomUniqueIdId(object a, object b) {       ((Telvozo.MyFamilyTree.CustomUniqueId)(a)).Id = ((string)(b));
                   }
         
         /// <summary>
         /// The invariant culture here and the current culture below are the usual providers for
         /// FormatWithProvider. The invariant one gives the same output on every machine, while the
         /// current one follows the user's settings.
         /// </summary>
         internal static object GetInvariantCulture() {
            return System.Globalization.CultureInfo.InvariantCulture;
         }
         
         /// <summary>
         /// The Fact setters write tag, primary flag, details, cause, religious affiliation, temple
         /// and address onto one Fact. They are independent, so any order of calls gives the same
         /// result.
         /// </summary>
         internal static void SetFactTag(object a, object b) {       ((Telvozo.MyFamilyTree.Fact)(a)).Tag = ((string)(b));
                   }
         
         internal static void SetFactIsPrimary(object a, bool value) {       ((Telvozo.MyFamilyTree.Fact)(a)).IsPrimary = value;
                   }
         
         internal static void SetFactDetails(object a, object b) {       ((Telvozo.MyFamilyTree.Fact)(a)).Details = ((string)(b));
                   }
         
         internal static object GetPersonFacts(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Facts;
         }
         
         /// <summary>
         /// The PersonRecord date-part getters return ints one field at a time, such as the death
         /// day, marriage month or burial year. A caller builds a full date by combining the year,
         /// month and day getters for the same event.
         /// </summary>
         internal static int GetPersonDeathMonth(object a) {
            return ((Accessors2.PersonRecord)(a)).GetDeathMonth();
         }
         
         internal static int GetPersonDeathDay(object a) {
            return ((Accessors2.PersonRecord)(a)).GetDeathDay();
         }
         
         internal static int GetPersonMarriageYear(object a) {
            return ((Accessors2.PersonRecord)(a)).GetMarriageYear();
         }
         
         internal static int GetPersonMarriageMonth(object a) {
            return ((Accessors2.PersonRecord)(a)).GetMarriageMonth();
         }
         
         internal static int GetPersonEmigrationYear(object a) {
            return ((Accessors2.PersonRecord)(a)).GetEmigrationYear();
         }
         
         internal static int GetPersonEmigrationMonth(object a) {
            return ((Accessors2.PersonRecord)(a)).GetEmigrationMonth();
         }
         
         internal static int GetPersonImmigrationYear(object a) {
            return ((Accessors2.PersonRecord)(a)).GetImmigrationYear();
         }
         
         internal static int GetPersonBurialYear(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBurialYear();
         }
         
         internal static int GetPersonBurialMonth(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBurialMonth();
         }
         
         internal static int GetPersonBurialDay(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBurialDay();
         }
         
         internal static int GetPersonResidenceYear(object a) {
            return ((Accessors2.PersonRecord)(a)).GetResidenceYear();
         }
         
         internal static int GetPersonCensusMonth(object a) {
            return ((Accessors2.PersonRecord)(a)).GetCensusMonth();
         }
         
         internal static int GetPersonProbateDay(object a) {
            return ((Accessors2.PersonRecord)(a)).GetProbateDay();
         }
         
         internal static int GetPersonGeneration(object a) {
            return ((Accessors2.PersonRecord)(a)).GetGeneration();
         }
         
         /// <summary>
         /// Returns the Person's Birth member boxed as object. GetPersonDeath does the same for
         /// Death.
         /// </summary>
         internal static object GetPersonBirth(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Birth;
         }
         
         /// <summary>
         /// Returns ParseDate applied to the record.
         /// </summary>
         internal static object ParseRecordDate(object a) {
            // SetFactDate accepts only a CustomDate or null, so a result meant for it must be one
            // of those or the cast there throws.
            return ParseDate(a);
         }
         
         /// <summary>
         /// A null b stores a null FactDate, because the CustomDate cast lets null through.
         /// </summary>
         internal static void SetFactDate(object a, object b) {       ((Telvozo.MyFamilyTree.Fact)(a)).FactDate = ((Telvozo.MyFamilyTree.CustomDate)(b));
                   }
         
         internal static object GetFactPlaceDetails(object a) {
            return ((Telvozo.MyFamilyTree.Fact)(a)).PlaceDetails;
         }
         
         internal static object GetFactCitations(object a) {
            return ((Telvozo.MyFamilyTree.Fact)(a)).Citations;
         }
         
         internal static int GetPersonMarriageDay(object a) {
            return ((Accessors2.PersonRecord)(a)).GetMarriageDay();
         }
         
         internal static object GetPersonDeath(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Death;
         }
         
         internal static int GetPersonImmigrationDay(object a) {
            return ((Accessors2.PersonRecord)(a)).GetImmigrationDay();
         }
         
         internal static void SetFactCause(object a, object b) {       ((Telvozo.MyFamilyTree.Fact)(a)).Cause = ((string)(b));
                   }
         
         internal static void SetPersonIsLiving(object a, bool value) {       ((Telvozo.MyFamilyTree.Person)(a)).IsLiving = value;
                   }
         
         /// <summary>
         /// Unlike the neighbouring int getters, the baptism and probate dates come back as objects
         /// from PersonRecord methods.
         /// </summary>
         internal static object GetPersonBaptismDate(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBaptismDate();
         }
         
         internal static int GetPersonResidenceMonth(object a) {
            return ((Accessors2.PersonRecord)(a)).GetResidenceMonth();
         }
         
         internal static void SetPlaceDescription(object a, object b) {       ((Telvozo.MyFamilyTree.Place)(a)).Description = ((string)(b));
                   }
         
         internal static int GetPersonProbateMonth(object a) {
            return ((Accessors2.PersonRecord)(a)).GetProbateMonth();
         }
         
         internal static int GetPersonBirthYear2(object a) {
            return ((Accessors2.PersonRecord)(a)).GetBirthYear2();
         }
         
         internal static void SetFactReligiousAffiliation(object a, object b) {       ((Telvozo.MyFamilyTree.Fact)(a)).ReligiousAffiliation = ((string)(b));
                   }
         
         /// <summary>
         /// Returns whatever GetEvents gives, boxed as object, with no copy or conversion made
         /// here.
         /// </summary>
         internal static object GetPersonEvents(object a) {
            return ((Accessors2.PersonRecord)(a)).GetEvents();
         }
         
         /// <summary>
         /// Passes the int to GetText as a non-null int?, so GetText never sees a null index from
         /// this path.
         /// </summary>
         internal static object GetPlaceByIndex(int a) {
            return GetText((int?)a);
         }
         
         internal static void SetFactTemple(object a, object b) {       ((Telvozo.MyFamilyTree.Fact)(a)).Temple = ((string)(b));
                   }
         
         internal static object GetPersonProbateDate(object a) {
            return ((Accessors2.PersonRecord)(a)).GetProbateDate();
         }
         
         internal static int GetPersonRecordNumber(object a) {
            return ((Accessors2.PersonRecord)(a)).GetRecordNumber();
         }
         
         internal static object GetPersonStory(object a) {
            return ((Telvozo.MyFamilyTree.Person)(a)).Story;
         }
         
         /// <summary>
         /// Reads Story.Import. It is reached by first calling GetPersonStory on a Person.
         /// </summary>
         internal static object GetStoryImport(object a) {
            return ((Telvozo.MyFamilyTree.Story)(a)).Import;
         }
         
         /// <summary>
         /// PersonRecord.Note is an int, while SetFlatNoteText stores a string, so the note text
         /// must be produced between the two calls.
         /// </summary>
         internal static int GetFlatNoteValue(object a) {
            return ((Accessors2.PersonRecord)(a)).Note;
         }
         
         internal static void SetFlatNoteText(object a, object b) {       ((Telvozo.MyFamilyTree.FlatNote)(a)).Text = ((string)(b));
                   }
         
         internal static void SetFlatNoteFormat(object a, object b) {       ((Telvozo.MyFamilyTree.FlatNote)(a)).Format = ((string)(b));
                   }
         
         /// <summary>
         /// IsEmpty lets a caller skip SetFactAddress when an Address has nothing in it.
         /// </summary>
         internal static bool IsAddressEmpty(object a) {
            return ((Telvozo.MyFamilyTree.Address)(a)).IsEmpty;
         }
         
         internal static void SetFactAddress(object a, object b) {       ((Telvozo.MyFamilyTree.Fact)(a)).Address = ((Telvozo.MyFamilyTree.Address)(b));
                   }
         
         /// <summary>
         /// Reads back the value SetRootHomePersonNumber stored, through the matching get method.
         /// </summary>
         internal static int GetRootHomePersonNumber(object a) {
            return ((Accessors2.HeaderRecord)(a)).GetHomePersonNumber();
         }
         
         internal static object GetFamilyProperties(object a) {
            return ((Telvozo.MyFamilyTree.DataCollection)(a)).FamilyProperties;
         }
         
         /// <summary>
         /// FamilyProperties takes the last-saved and home person ids as strings, while the header
         /// holds the home person as an int, so the number must be turned into an id string first.
         /// </summary>
         internal static void SetFamilyLastSavedPersonId(object a, object b) {       ((Telvozo.MyFamilyTree.FamilyProperties)(a)).LastSavedPersonId = ((string)(b));
                   }
         
         internal static void SetFamilyHomePersonId(object a, object b) {       ((Telvozo.MyFamilyTree.FamilyProperties)(a)).HomePersonId = ((string)(b));
                   }
         
         /// <summary>
         /// Husband and Wife are ints on FamilyRecord, read as stored.
         /// </summary>
         internal static int GetMarriageHusband(object a) {
            return ((Accessors2.FamilyRecord)(a)).Husband;
         }
         
         internal static int GetMarriageWife(object a) {
            return ((Accessors2.FamilyRecord)(a)).Wife;
         }
         
         internal static int GetFamilyPartnerCount(object a) {
            return ((Accessors2.FamilyRecord)(a)).GetPartnerCount();
         }
         
         internal static int GetFamilyPageNumber(object a) {
            return ((Accessors2.FamilyRecord)(a)).GetPageNumber();
         }
         
         /// <summary>
         /// MarriageDate is returned as object, unlike the int end day and end month read through
         /// methods.
         /// </summary>
         internal static object GetMarriageDate(object a) {
            return ((Accessors2.FamilyRecord)(a)).MarriageDate;
         }
         
         internal static int GetFamilyEndDay(object a) {
            return ((Accessors2.FamilyRecord)(a)).GetEndDay();
         }
         
         /// <summary>
         /// IsFamily is a plain bool on Fact, set directly.
         /// </summary>
         internal static void SetFactIsFamily(object a, bool value) {       ((Telvozo.MyFamilyTree.Fact)(a)).IsFamily = value;
                   }
         
         internal static int GetFamilyChangeCount(object a) {
            return ((Accessors2.FamilyRecord)(a)).GetChangeCount();
         }
         
         internal static object GetFamilyLocation(object a) {
            return ((Accessors2.FamilyRecord)(a)).GetLocation();
         }
         
         internal static int GetFamilyEndMonth(object a) {
            return ((Accessors2.FamilyRecord)(a)).GetEndMonth();
         }
         
         internal static int GetFamilyEvent(object a) {
            return ((Accessors2.FamilyRecord)(a)).Event;
         }
         
         /// <summary>
         /// Forwards to the static Person.NewPersonWithEmptyName and returns its result as object.
         /// </summary>
         internal static object NewPersonWithEmptyName() {
            return Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
         }
         
         /// <summary>
         /// These getters cast to EventRecord, a different type name from the EventRecord2 used by
         /// the setters at the top. Passing an EventRecord2 here succeeds only if it is also an
         /// EventRecord.
         /// </summary>
         internal static bool GetEventIsPrimary(object a) {
            return ((Accessors2.EventRecord)(a)).GetIsPrimary();
         }
         
         internal static object GetEventRemark(object a) {
            return ((Accessors2.EventRecord)(a)).GetRemark();
         }
         
         internal static int GetEventRelationCode(object a) {
            return ((Accessors2.EventRecord)(a)).GetRelationCode();
         }
         
         internal static object GetEventParent(object a) {
            return ((Accessors2.EventRecord)(a)).GetParent();
         }
         
         internal static int GetEventSortIndex(object a) {
            return ((Accessors2.EventRecord)(a)).GetSortIndex();
         }
         
         /// <summary>
         /// Passes the value to TextMap.Translate and returns its result unchanged.
         /// </summary>
         internal static object GetLocalizedValue(object a) {
            return Localization2.TextMap.Translate(a);
         }
         
         /// <summary>
         /// Counts a List&lt;AddressRecord&gt;. A null list throws NullReferenceException.
         /// </summary>
         internal static int GetContactListCount(object a) {
            return ((System.Collections.Generic.List<Accessors2.AddressRecord>)(a)).Count;
         }
         
         internal static int GetAddressRecordSortKey(object a) {
            return ((Accessors2.AddressRecord)(a)).GetSortKey();
         }
         
         internal static int GetAddressRecordWeight(object a) {
            return ((Accessors2.AddressRecord)(a)).GetWeight();
         }
         
         internal static int GetAddressRecordTier(object a) {
            return ((Accessors2.AddressRecord)(a)).GetTier();
         }
         
         /// <summary>
         /// GetSlot and GetRegion have no matching setters in this class; the other AddressRecord
         /// getters read back values the setters above wrote.
         /// </summary>
         internal static int GetAddressRecordSlot(object a) {
            return ((Accessors2.AddressRecord)(a)).GetSlot();
         }
         
         internal static int GetAddressRecordRegion(object a) {
            return ((Accessors2.AddressRecord)(a)).GetRegion();
         }
         
         internal static int GetAddressRecordBucket(object a) {
            return ((Accessors2.AddressRecord)(a)).GetBucket();
         }
         
         internal static void SetAddressDetails(object a, object b) {       ((Telvozo.MyFamilyTree.Address)(a)).Details = ((string)(b));
                   }
         
         internal static int GetContactEmailValue(object a) {
            return ((Accessors2.AddressRecord)(a)).Email;
         }
         
         internal static int GetContactPhoneValue(object a) {
            return ((Accessors2.AddressRecord)(a)).Phone;
         }
         
         internal static int GetAddressRecordMarker(object a) {
            return ((Accessors2.AddressRecord)(a)).GetMarker();
         }
         
         internal static void SetAddressWebsite(object a, object b) {       ((Telvozo.MyFamilyTree.Address)(a)).Website = ((string)(b));
                   }
         
         /// <summary>
         /// DateDescriptor is returned and taken as the typed enum-like value, not boxed, in both
         /// this getter and SetCustomDateDescriptor.
         /// </summary>
         internal static Telvozo.MyFamilyTree.DateDescriptor GetCustomDateDescriptor(object a) {
            return ((Telvozo.MyFamilyTree.CustomDate)(a)).DateDescriptor;
         }
         
         internal static object GetFormattedDate(object a) {
            return FamilyTreeDates.DateFormatter.FormatDate(a);
         }
         
         internal static void SetCustomDateDescriptor(object a, Telvozo.MyFamilyTree.DateDescriptor value) {       ((Telvozo.MyFamilyTree.CustomDate)(a)).DateDescriptor = value;
                   }
         
         internal static object GetCurrentCulture() {
            return System.Globalization.CultureInfo.CurrentCulture;
         }
         
         /// <summary>
         /// Returns the culture's TextInfo as object. The caller casts it back before using casing
         /// methods such as ToTitleCase.
         /// </summary>
         internal static object GetCultureTextInfo(object a) {
            return ((System.Globalization.CultureInfo)(a)).TextInfo;
         }
         
         /// <summary>
         /// Joins with a as the separator; a null separator is treated as empty. For example, ", "
         /// with { "Mary", "Ann" } gives "Mary, Ann". A null array throws ArgumentNullException.
         /// </summary>
         internal static object JoinStrings(object a, object b) {
            return string.Join(((string)(a)), ((string[])(b)));
         }
         
         /// <summary>
         /// The CustomDate setters take text, start and end month, and start and end era. Each
         /// writes one member, so a partly copied date keeps its earlier values in the members not
         /// written.
         /// </summary>
         internal static void SetCustomDateText(object a, object b) {       ((Telvozo.MyFamilyTree.CustomDate)(a)).Text = ((string)(b));
                   }
         
         internal static void SetCustomDateEndMonth(object a, int value) {       ((Telvozo.MyFamilyTree.CustomDate)(a)).EndMonth = value;
                   }
         
         internal static int GetCustomDateStartEra(object a) {
            return ((Telvozo.MyFamilyTree.CustomDate)(a)).StartEra;
         }
         
         internal static void SetCustomDateEndEra(object a, int value) {       ((Telvozo.MyFamilyTree.CustomDate)(a)).EndEra = value;
                   }
         
         /// <summary>
         /// The DateValue getters mirror the setters above, so a DateValue filled by those setters
         /// can be read back field by field into a CustomDate.
         /// </summary>
         internal static int GetDateValueText(object a) {
            return ((Accessors2.DateValue)(a)).Text;
         }
         
         internal static int GetDateValueMonth(object a) {
            return ((Accessors2.DateValue)(a)).Month;
         }
         
         internal static void SetCustomDateStartMonth(object a, int value) {       ((Telvozo.MyFamilyTree.CustomDate)(a)).StartMonth = value;
                   }
         
         internal static bool GetDateValueIsTextFlag(object a) {
            return ((Accessors2.DateValue)(a)).GetIsTextFlag();
         }
         
         internal static void SetCustomDateStartEra(object a, int value) {       ((Telvozo.MyFamilyTree.CustomDate)(a)).StartEra = value;
                   }
         
         internal static int GetDateValueYear(object a) {
            return ((Accessors2.DateValue)(a)).Year;
         }
         
         internal static int GetDateValueDay(object a) {
            return ((Accessors2.DateValue)(a)).Day;
         }
         
         internal static int GetDateValueStartEra(object a) {
            return ((Accessors2.DateValue)(a)).GetStartEra();
         }
         
         internal static int GetDateValueEndEra(object a) {
            return ((Accessors2.DateValue)(a)).GetEndEra();
         }
         
         /// <summary>
         /// Formats exactly two arguments with the given provider. For example, the invariant
         /// culture with "{0}/{1}", 3 and 1850 gives "3/1850". A format that refers to {2} throws
         /// FormatException.
         /// </summary>
         internal static object FormatWithProvider(object a, object b, object c, object d) {
            return string.Format(((System.IFormatProvider)(a)), ((string)(b)), c, d);
         }
         
         internal static int GetDateValueStartMonth(object a) {
            return ((Accessors2.DateValue)(a)).GetStartMonth();
         }
         
         internal static int GetCustomDateStartMonth(object a) {
            return ((Telvozo.MyFamilyTree.CustomDate)(a)).StartMonth;
         }
         
         /// <summary>
         /// The FileRecord list count comes before scanning for the entry whose IsPrimary is set.
         /// That entry's id can then go to SetPersonPrimaryImageId.
         /// </summary>
         internal static int GetFileRecordListCount(object a) {
            return ((System.Collections.Generic.List<Accessors2.FileRecord>)(a)).Count;
         }
         
         internal static bool GetFileRecordIsPrimary(object a) {
            return ((Accessors2.FileRecord)(a)).IsPrimary;
         }
         
         internal static void SetPersonPrimaryImageId(object a, object b) {       ((Telvozo.MyFamilyTree.Person)(a)).PrimaryImageId = ((string)(b));
                   }
         
         internal static int GetFileRecordAnchorY(object a) {
            return ((Accessors2.FileRecord)(a)).GetAnchorY();
         }
         
         /// <summary>
         /// The NamePart order and full name are read separately. The caller sorts by order and
         /// appends the names through AppendToBuilder.
         /// </summary>
         internal static int GetNamePartListCount(object a) {
            return ((System.Collections.Generic.List<Accessors2.NamePart>)(a)).Count;
         }
         
         internal static int GetNamePartOrder(object a) {
            return ((Accessors2.NamePart)(a)).GetNameOrder();
         }
         
         internal static object GetNamePartFullName(object a) {
            return ((Accessors2.NamePart)(a)).GetFullName();
         }
         
         /// <summary>
         /// Returns the same StringBuilder after appending, so calls can be chained. A null string
         /// appends nothing.
         /// </summary>
         internal static object AppendToBuilder(object a, object b) {
            return ((System.Text.StringBuilder)(a)).Append(((string)(b)));
         }
         
         /// <summary>
         /// Runs Bootstrapper.Initialize directly. The DateValue constructor makes the same call
         /// each time it runs.
         /// </summary>
         internal static void RunStartupF() {   Startup.Bootstrapper.Initialize();
               }
         
         /// <summary>
         /// NameType and CustomNameType are separate members of Name and are set by separate calls.
         /// </summary>
         internal static void SetNameNameType(object a, Telvozo.MyFamilyTree.NameType value) {       ((Telvozo.MyFamilyTree.Name)(a)).NameType = value;
                   }
         
         internal static void SetNameCustomNameType(object a, object b) {       ((Telvozo.MyFamilyTree.Name)(a)).CustomNameType = ((string)(b));
                   }
         
         /// <summary>
         /// A mutable holder of one date's parts: year, month and day, start and end eras, a start
         /// month, two separate text flags and an int text value. It has no checks, so any ints may
         /// be stored, including out-of-calendar values such as a month of 13.
         /// </summary>
         private class DateValue {
            
            /// <summary>
            /// Year, month and day are exposed as properties. The era and start-month fields below
            /// have only get and set methods.
            /// </summary>
            private int year;
            
            private int month;
            
            private int day;
            
            private int startEra;
            
            private int startMonth;
            
            private int endEra;
            
            /// <summary>
            /// isText and isTextFlag are independent. Nothing in the class keeps them in step.
            /// </summary>
            private bool isText;
            
            private bool isTextFlag;
            
            /// <summary>
            /// Text is an int held alongside the flags.
            /// </summary>
            private int text;
            
            /// <summary>
            /// One static slot shared by the whole class and typed as object. It is read only
            /// through the two static methods below.
            /// </summary>
            internal static object sharedInstance;
            
            public int Year {
               get {
                  return this.year;
               }
               set {   this.year = value;
               }
            }
            
            public int Month {
               get {
                  return this.month;
               }
               set {   this.month = value;
               }
            }
            
            public int Day {
               get {
                  return this.day;
               }
               set {   this.day = value;
               }
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public int GetStartEra() {
               return this.startEra;
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            internal void SetStartEra(int a) {
               this.startEra = a;
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public int GetStartMonth() {
               return this.startMonth;
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void SetStartMonth(int a) {
               this.startMonth = a;
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public int GetEndEra() {
               return this.endEra;
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void SetEndEra(int a) {
               this.endEra = a;
            }
            
            public bool IsText {
               get {
                  return this.isText;
               }
               set {   this.isText = value;
               }
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public bool GetIsTextFlag() {
               return this.isTextFlag;
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void SetIsTextFlag(bool a) {
               this.isTextFlag = a;
            }
            
            public int Text {
               get {
                  return this.text;
               }
               set {   this.text = value;
               }
            }
            
            /// <summary>
            /// Each construction calls Bootstrapper.Initialize before the fields are used. Creating
            /// a DateValue therefore has that side effect every time.
            /// </summary>
            public DateValue() {   Startup.Bootstrapper.Initialize();
               }
            
            /// <summary>
            /// Returns true exactly while sharedInstance is null, and false once anything has been
            /// stored.
            /// </summary>
            internal static bool HasSharedInstance() {
               return (Accessors2.DateValue.sharedInstance == null);
            }
            
            /// <summary>
            /// Casts the stored object back to DateValue. When nothing is stored it returns null,
            /// and an object of another type throws InvalidCastException.
            /// </summary>
            internal static Accessors2.DateValue GetSharedInstance() {
               return ((Accessors2.DateValue)(Accessors2.DateValue.sharedInstance));
            }
         }
      }
   }
