/*
 * Collects small static helpers for FindReplaceScanner. Readers cast an object argument to one
 * model type and return a single property, label readers return localized strings from Resources,
 * and setters cast a target and a value and write one string field. The rest are thin wrappers
 * over string, regex, encoding and Math calls. Every parameter is typed object, so a wrong
 * argument type fails at run time with InvalidCastException, and a null target fails with
 * NullReferenceException on member access. Three nested classes each call
 * Startup.Bootstrapper.Initialize on construction: FilterPredicates tests writability by Privacy,
 * WalkState filters spouse facts, and ReplaceState builds text for each regex match.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace FindReplace
{
    internal abstract partial class FindReplaceScanner
    {
        /// <summary>
        /// Label readers like this one take no arguments and return the Resources property typed as
        /// object, so the text follows the resource lookup for the current UI culture rather than a
        /// fixed literal.
        /// </summary>
        internal static object GetReligiousAffiliationLabel()
        {
            return Resources.PersonDetails_ReligiousAffiliation;
        }

        /// <summary>
        /// Value readers cast the argument first; a null argument passes the cast and then throws
        /// when the property is read.
        /// </summary>
        internal static object GetFactResponsibleAgency(object a)
        {
            return ((Fact)a).ResponsibleAgency;
        }

        internal static object GetResponsibleAgencyLabel()
        {
            return Resources.PersonDetails_ResponsibleAgency;
        }

        /// <summary>
        /// The argument must be an AgeAtEvent; any other record type throws InvalidCastException
        /// before Text is read.
        /// </summary>
        internal static object GetAgeAtEventText(object a)
        {
            return ((AgeAtEvent)a).Text;
        }

        internal static object GetAgeAtEventLabel()
        {
            return Resources.PersonDetails_AgeAtEvent;
        }

        /// <summary>
        /// Returns whatever DistanceCalculators.FactValidator.IsValid reports for the argument,
        /// unchanged and with no casting of its own.
        /// </summary>
        internal static bool IsObjectValid(object a)
        {
            return DistanceCalculators.FactValidator.IsValid(a);
        }

        internal static object GetFactDetails(object a)
        {
            return ((Fact)a).Details;
        }

        /// <summary>
        /// Unlike most readers here, this one returns the concrete DateDescriptor type instead of
        /// object, so callers can compare it without casting.
        /// </summary>
        internal static DateDescriptor GetDateDescriptor(object a)
        {
            return ((CustomDate)a).DateDescriptor;
        }

        internal static object GetCustomDateText(object a)
        {
            return ((CustomDate)a).Text;
        }

        internal static object GetDatesTextLabel()
        {
            return Resources.Dates_Text;
        }

        internal static object GetInterpretedDateText(object a)
        {
            return ((CustomDate)a).InterpretedText;
        }

        internal static object GetDatesSourceTextLabel()
        {
            return Resources.Dates_SourceText;
        }

        /// <summary>
        /// Reads an option flag from a FindReplaceOptions instance; the bool comes back unboxed, so
        /// it can be used directly in a condition.
        /// </summary>
        internal static bool GetIncludeCitations(object a)
        {
            return ((FindReplaceOptions)a).IncludeCitations;
        }

        /// <summary>
        /// Returns the ActualTexts member as it stands, typed object; the helper does not enumerate
        /// or copy it.
        /// </summary>
        internal static object GetCitationActualTexts(object a)
        {
            return ((Citation)a).ActualTexts;
        }

        internal static object GetCitationsTextLabel()
        {
            return Resources.Citations_Text;
        }

        /// <summary>
        /// Role and EventType come back typed, unlike the string-like members of Citation that are
        /// returned as object.
        /// </summary>
        internal static Role GetCitationRole(object a)
        {
            return ((Citation)a).Role;
        }

        internal static EventType GetCitationEvent(object a)
        {
            return ((Citation)a).Event;
        }

        internal static object GetCitationCustomRole(object a)
        {
            return ((Citation)a).CustomRole;
        }

        internal static object GetCitationCustomReference(object a)
        {
            return ((Citation)a).CustomReference;
        }

        internal static object GetCitationDate(object a)
        {
            return ((Citation)a).Date;
        }

        internal static Role GetAssociationRole(object a)
        {
            return ((Association)a).Role;
        }

        internal static object GetAssociationCustomRole(object a)
        {
            return ((Association)a).CustomRole;
        }

        internal static object GetPersonTypeLabel()
        {
            return Resources.PersonDetails_Type;
        }

        internal static object GetAssociationPersonId(object a)
        {
            return ((Association)a).PersonId;
        }

        /// <summary>
        /// Casting null to string succeeds, so a null argument returns true; for example "   "
        /// gives true here but false from IsEmptyString, and a non-string argument throws
        /// InvalidCastException.
        /// </summary>
        internal static bool IsBlankString(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        internal static object GetAssociationPersonName(object a)
        {
            return ((Association)a).PersonName;
        }

        internal static object GetPersonNameLabel()
        {
            return Resources.PersonDetails_Name;
        }

        internal static bool GetIncludeMultimedia(object a)
        {
            return ((FindReplaceOptions)a).IncludeMultimedia;
        }

        /// <summary>
        /// Reads the Privacy of the file itself, while the readers that follow read from a
        /// PackagedFileProperties instance, so the caller must pass the Properties value rather
        /// than the file.
        /// </summary>
        internal static object GetPackagedFilePrivacy(object a)
        {
            return ((PackagedFile)a).Privacy;
        }

        internal static object GetPackagedFileProperties(object a)
        {
            return ((PackagedFile)a).Properties;
        }

        /// <summary>
        /// Expects the object returned by GetPackagedFileProperties, not a PackagedFile.
        /// </summary>
        internal static object GetPackagedFileTitle(object a)
        {
            return ((PackagedFileProperties)a).Title;
        }

        internal static object GetPackagedFileDescription(object a)
        {
            return ((PackagedFileProperties)a).Description;
        }

        internal static object GetPackagedFilePlaceDetails(object a)
        {
            return ((PackagedFileProperties)a).PlaceDetails;
        }

        internal static MultimediaType GetPackagedFileMultimediaType(object a)
        {
            return ((PackagedFileProperties)a).MultimediaType;
        }

        internal static object GetPackagedFileCustomMultimediaType(object a)
        {
            return ((PackagedFileProperties)a).CustomMultimediaType;
        }

        internal static object GetMediaTypeLabel()
        {
            return Resources.Properties_MediaType;
        }

        internal static object GetPackagedFileDate(object a)
        {
            return ((PackagedFileProperties)a).Date;
        }

        /// <summary>
        /// Only null and "" count as empty here; whitespace such as " " returns false, unlike
        /// IsBlankString.
        /// </summary>
        internal static bool IsEmptyString(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        /// <summary>
        /// Forwards both arguments unchanged to StoryText.StoryConverter.ReadStoryText and returns
        /// its result.
        /// </summary>
        internal static object InvokeBinaryOperation(object a, object b)
        {
            return StoryText.StoryConverter.ReadStoryText(a, b);
        }

        /// <summary>
        /// The argument must be a MatchCollection; the returned enumerator yields Match objects in
        /// the order they occur in the input.
        /// </summary>
        internal static object GetMatchEnumerator(object a)
        {
            return ((MatchCollection)a).GetEnumerator();
        }

        /// <summary>
        /// For example LargerOf(3, 7) and LargerOf(7, 3) both return 7; equal inputs return that
        /// value.
        /// </summary>
        internal static int LargerOf(int a, int b)
        {
            return Math.Max(a, b);
        }

        internal static object GetStoryTypeLabel()
        {
            return Resources.Type_Story;
        }

        /// <summary>
        /// Setters cast the value with (string), so null is stored as null and a non-string value
        /// throws InvalidCastException before anything is written.
        /// </summary>
        internal static void SetFindReplaceDisplayType(object a, object b)
        {
            ((FindReplaceItem)a).DisplayType = (string)b;
        }

        /// <summary>
        /// Only one format argument is passed, so a format string that uses {1} or higher throws
        /// FormatException; for example "{0} found" with 5 under the invariant culture gives "5
        /// found".
        /// </summary>
        internal static object FormatWithProvider(object a, object b, object c)
        {
            return string.Format((IFormatProvider)a, (string)b, c);
        }

        /// <summary>
        /// The value must be an ObjectBase or null; any other type throws InvalidCastException.
        /// </summary>
        internal static void SetFindReplaceSecondaryContext(object a, object b)
        {
            ((FindReplaceItem)a).SecondaryContext = (ObjectBase)b;
        }

        /// <summary>
        /// Returns the record stored on the item, typed object, so callers cast it back to its
        /// model type.
        /// </summary>
        internal static object GetFindReplaceOriginalItem(object a)
        {
            return ((FindReplaceItem)a).OriginalItem;
        }

        internal static object GetFlatNoteFormat(object a)
        {
            return ((FlatNote)a).Format;
        }

        /// <summary>
        /// Index and Length are returned as ints and give the position and extent recorded on the
        /// item; ReplaceState.ReplaceMatch uses the same Index.
        /// </summary>
        internal static int GetFindReplaceIndex(object a)
        {
            return ((FindReplaceItem)a).Index;
        }

        internal static int GetFindReplaceLength(object a)
        {
            return ((FindReplaceItem)a).Length;
        }

        /// <summary>
        /// Returns the shared Encoding.UTF8 instance, which replaces invalid byte sequences with
        /// U+FFFD instead of throwing.
        /// </summary>
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// The first argument must be an Encoding and the second a byte array; an empty array
        /// decodes to "", while a null array throws ArgumentNullException.
        /// </summary>
        internal static object DecodeBytes(object a, object b)
        {
            return ((Encoding)a).GetString((byte[])b);
        }

        internal static object GetFindReplaceOriginalText(object a)
        {
            return ((FindReplaceItem)a).OriginalText;
        }

        /// <summary>
        /// Match and Group both derive from Capture, so this returns the matched text for a whole
        /// match or for a single group.
        /// </summary>
        internal static object GetCaptureValue(object a)
        {
            return ((Capture)a).Value;
        }

        /// <summary>
        /// Does nothing itself but forward the argument to ApplyReplaceToStory.
        /// </summary>
        internal static void ResetCachedItem(object a)
        {
            ApplyReplaceToStory(a);
        }

        /// <summary>
        /// The setters from here on each write exactly one string property of one model type and
        /// return nothing; a null target throws before the assignment.
        /// </summary>
        internal static void SetParentChildModifier(object a, object b)
        {
            ((ParentChildLink)a).CustomParentChildModifier = (string)b;
        }

        internal static object GetFindReplaceType(object a)
        {
            return ((FindReplaceItem)a).Type;
        }

        /// <summary>
        /// The DNA setters that follow each cast the target to its exact type, so passing an object
        /// of one marker or test type to another type's setter throws.
        /// </summary>
        internal static void SetMtDnaSnpDifference(object a, object b)
        {
            ((MtDNASNP)a).Difference = (string)b;
        }

        internal static void SetYDnaSnpRsid(object a, object b)
        {
            ((YDNASNP)a).RSID = (string)b;
        }

        internal static void SetYDnaSnpPosition(object a, object b)
        {
            ((YDNASNP)a).Position = (string)b;
        }

        internal static void SetAtDnaSnpRsid(object a, object b)
        {
            ((AtDNASNP)a).RSID = (string)b;
        }

        internal static void SetAtDnaSnpChromosome(object a, object b)
        {
            ((AtDNASNP)a).Chromosome = (string)b;
        }

        internal static void SetAtDnaSnpPosition(object a, object b)
        {
            ((AtDNASNP)a).Position = (string)b;
        }

        internal static void SetYDnaStrMarker(object a, object b)
        {
            ((YDNASTR)a).Marker = (string)b;
        }

        internal static void SetYDnaStrRepeats(object a, object b)
        {
            ((YDNASTR)a).Repeats = (string)b;
        }

        internal static void SetAtDnaStrMarker(object a, object b)
        {
            ((AtDNASTR)a).Marker = (string)b;
        }

        internal static void SetAtDnaStrRepeats(object a, object b)
        {
            ((AtDNASTR)a).Repeats = (string)b;
        }

        internal static void SetDnaTestName(object a, object b)
        {
            ((DNATest)a).Name = (string)b;
        }

        internal static void SetMtDnaHaplogroup(object a, object b)
        {
            ((MtDNA)a).Haplogroup = (string)b;
        }

        internal static void SetMtDnaFullSequence(object a, object b)
        {
            ((MtDNA)a).FullSequence = (string)b;
        }

        internal static void SetDnaTestDescription(object a, object b)
        {
            ((DNATest)a).Description = (string)b;
        }

        internal static void SetYDnaHaplogroup(object a, object b)
        {
            ((YDNA)a).Haplogroup = (string)b;
        }

        internal static void SetAuthorName(object a, object b)
        {
            ((Author)a).Name = (string)b;
        }

        /// <summary>
        /// Latitude and Longitude are stored as strings exactly as given; no parsing or range check
        /// happens at this point.
        /// </summary>
        internal static void SetPlaceLatitude(object a, object b)
        {
            ((Place)a).Latitude = (string)b;
        }

        internal static void SetPlaceLongitude(object a, object b)
        {
            ((Place)a).Longitude = (string)b;
        }

        internal static void SetPlaceFormat(object a, object b)
        {
            ((Place)a).Format = (string)b;
        }

        internal static void SetPlaceLanguage(object a, object b)
        {
            ((Place)a).Language = (string)b;
        }

        internal static void SetAssociationPersonName(object a, object b)
        {
            ((Association)a).PersonName = (string)b;
        }

        internal static void SetAssociationCustomRole(object a, object b)
        {
            ((Association)a).CustomRole = (string)b;
        }

        internal static void SetAddressDetails(object a, object b)
        {
            ((Address)a).Details = (string)b;
        }

        internal static void SetAddressWebsite(object a, object b)
        {
            ((Address)a).Website = (string)b;
        }

        internal static void SetAddressPhone(object a, object b)
        {
            ((Address)a).Phone = (string)b;
        }

        internal static void SetAddressEmail(object a, object b)
        {
            ((Address)a).Email = (string)b;
        }

        internal static void SetFamilyLanguage(object a, object b)
        {
            ((FamilyProperties)a).Language = (string)b;
        }

        internal static void SetFamilyPlaceFormat(object a, object b)
        {
            ((FamilyProperties)a).PlaceFormat = (string)b;
        }

        /// <summary>
        /// Each Name setter replaces a single part of the name and leaves the other parts as they
        /// are.
        /// </summary>
        internal static void SetNameNames(object a, object b)
        {
            ((Name)a).Names = (string)b;
        }

        internal static void SetNameNickname(object a, object b)
        {
            ((Name)a).Nickname = (string)b;
        }

        internal static void SetNamePrefix(object a, object b)
        {
            ((Name)a).Prefix = (string)b;
        }

        internal static void SetNameSuffix(object a, object b)
        {
            ((Name)a).Suffix = (string)b;
        }

        internal static void SetNameSurname(object a, object b)
        {
            ((Name)a).Surname = (string)b;
        }

        internal static void SetNameSurnamePrefix(object a, object b)
        {
            ((Name)a).SurnamePrefix = (string)b;
        }

        internal static void SetNameCallName(object a, object b)
        {
            ((Name)a).CallName = (string)b;
        }

        internal static void SetNameMatronymic(object a, object b)
        {
            ((Name)a).Matronymic = (string)b;
        }

        internal static void SetNamePatronymic(object a, object b)
        {
            ((Name)a).Patronymic = (string)b;
        }

        internal static void SetNameCustomType(object a, object b)
        {
            ((Name)a).CustomNameType = (string)b;
        }

        /// <summary>
        /// Writes only Text; the note's Format, read by GetFlatNoteFormat, is left unchanged.
        /// </summary>
        internal static void SetFlatNoteText(object a, object b)
        {
            ((FlatNote)a).Text = (string)b;
        }

        internal static void SetCitationPage(object a, object b)
        {
            ((Citation)a).Page = (string)b;
        }

        internal static void SetCitationCustomRole(object a, object b)
        {
            ((Citation)a).CustomRole = (string)b;
        }

        internal static void SetCitationCustomReference(object a, object b)
        {
            ((Citation)a).CustomReference = (string)b;
        }

        internal static void SetSourceRepositoryCallNumber(object a, object b)
        {
            ((SourceRepositoryCitation)a).CallNumber = (string)b;
        }

        internal static void SetSourceRepositoryCustomMultimediaType(object a, object b)
        {
            ((SourceRepositoryCitation)a).CustomMultimediaType = (string)b;
        }

        internal static void SetSourceAbbreviation(object a, object b)
        {
            ((Source)a).Abbreviation = (string)b;
        }

        internal static void SetSourceAuthor(object a, object b)
        {
            ((Source)a).Author = (string)b;
        }

        internal static void SetSourcePublisher(object a, object b)
        {
            ((Source)a).Publisher = (string)b;
        }

        internal static void SetSourceTitle(object a, object b)
        {
            ((Source)a).Title = (string)b;
        }

        internal static void SetSourceResponsibleAgency(object a, object b)
        {
            ((Source)a).ResponsibleAgency = (string)b;
        }

        /// <summary>
        /// The Fact setters write the same members that some readers above expose, so a read
        /// followed by a write goes through one cast each time.
        /// </summary>
        internal static void SetFactDetails(object a, object b)
        {
            ((Fact)a).Details = (string)b;
        }

        internal static void SetFactCause(object a, object b)
        {
            ((Fact)a).Cause = (string)b;
        }

        internal static void SetFactTagType(object a, object b)
        {
            ((Fact)a).TagType = (string)b;
        }

        internal static void SetFactResponsibleAgency(object a, object b)
        {
            ((Fact)a).ResponsibleAgency = (string)b;
        }

        internal static void SetFactReligiousAffiliation(object a, object b)
        {
            ((Fact)a).ReligiousAffiliation = (string)b;
        }

        internal static void SetRepositoryTitle(object a, object b)
        {
            ((Repository)a).Title = (string)b;
        }

        /// <summary>
        /// Task here is the model type imported from the project's namespaces, not
        /// System.Threading.Tasks.Task, which this file does not import.
        /// </summary>
        internal static void SetTaskComments(object a, object b)
        {
            ((Task)a).Comments = (string)b;
        }

        internal static void SetTaskResults(object a, object b)
        {
            ((Task)a).Results = (string)b;
        }

        internal static void SetTaskCategory(object a, object b)
        {
            ((Task)a).Category = (string)b;
        }

        internal static void SetTaskType(object a, object b)
        {
            ((Task)a).Type = (string)b;
        }

        internal static void SetTaskCustomStatus(object a, object b)
        {
            ((Task)a).CustomStatus = (string)b;
        }

        internal static void SetTaskCustomPriority(object a, object b)
        {
            ((Task)a).CustomPriority = (string)b;
        }

        /// <summary>
        /// The target is the PackagedFileProperties object, not the PackagedFile that owns it.
        /// </summary>
        internal static void SetPackagedFileTitle(object a, object b)
        {
            ((PackagedFileProperties)a).Title = (string)b;
        }

        internal static void SetPackagedFileCustomMultimediaType(object a, object b)
        {
            ((PackagedFileProperties)a).CustomMultimediaType = (string)b;
        }

        /// <summary>
        /// Writes InterpretedText only; the Text member returned by GetCustomDateText is left
        /// unchanged.
        /// </summary>
        internal static void SetCustomDateInterpretedText(object a, object b)
        {
            ((CustomDate)a).InterpretedText = (string)b;
        }

        internal static void SetAgeAtEventText(object a, object b)
        {
            ((AgeAtEvent)a).Text = (string)b;
        }

        /// <summary>
        /// Clear goes through Collection&lt;T&gt;.ClearItems, so a derived collection that
        /// overrides ClearItems runs its override, for example raising a reset notification.
        /// </summary>
        internal static void ClearFindReplaceItems(object a)
        {
            ((System.Collections.ObjectModel.Collection<FindReplaceItem>)a).Clear();
        }

        /// <summary>
        /// Returns the shared FamilyTreeContext.Instance; GetFamily then reads Family from it, and
        /// the DataCollection readers below expect a DataCollection instance.
        /// </summary>
        internal static object GetTreeContext()
        {
            return FamilyTreeContext.Instance;
        }

        internal static object GetFamily(object a)
        {
            return ((FamilyTreeContext)a).Family;
        }

        internal static object GetAuthorCollection(object a)
        {
            return ((DataCollection)a).AuthorCollection;
        }

        internal static object GetDataFamilyProperties(object a)
        {
            return ((DataCollection)a).FamilyProperties;
        }

        /// <summary>
        /// Holds writability tests for names, people and packaged files; each returns true only
        /// when the record's Privacy is not read-only, and a null Privacy throws.
        /// </summary>
        [Serializable]
        private sealed class FilterPredicates
        {
            /// <summary>
            /// Created once in the static constructor, after the bootstrapper call there has
            /// finished.
            /// </summary>
            public static readonly FindReplaceScanner.FilterPredicates Instance;
            /// <summary>
            /// These three delegate fields are static, so every instance and every caller shares
            /// the same values; nothing in this class assigns them.
            /// </summary>
            public static Func<Name, bool> NameFilter;
            public static Func<Person, bool> PersonFilter;
            public static Func<PackagedFile, bool> PackagedFileFilter;

            /// <summary>
            /// Creating Instance runs the instance constructor, so Bootstrapper.Initialize is
            /// called twice when the type is first used and once more for each later instance.
            /// </summary>
            static FilterPredicates()
            {
                EnsureInitialized();
                Instance = new FindReplaceScanner.FilterPredicates();
            }

            public FilterPredicates()
            {
                EnsureInitialized();
            }

            /// <summary>
            /// GetNamePrivacy returns object, so the result is cast to Privacy before IsReadOnly is
            /// read; a Privacy of another type throws InvalidCastException.
            /// </summary>
            internal bool IsNameWritable(Name n)
            {
                return !((Privacy)GetNamePrivacy(n)).IsReadOnly;
            }

            /// <summary>
            /// Reads Privacy straight from the Person and hands it to IsReadOnlyPrivacy, which does
            /// the cast.
            /// </summary>
            internal bool IsPersonWritable(Person i)
            {
                return !IsReadOnlyPrivacy(i.Privacy);
            }

            /// <summary>
            /// Reads the Privacy of the file itself, not of its PackagedFileProperties.
            /// </summary>
            internal bool IsPackagedFileWritable(PackagedFile i)
            {
                return !IsReadOnlyPrivacy(GetFilePrivacy(i));
            }

            /// <summary>
            /// Shared by both constructors so that the bootstrapper has been called before any
            /// predicate runs.
            /// </summary>
            internal static void EnsureInitialized()
            {
                Startup.Bootstrapper.Initialize();
            }

            internal static object GetNamePrivacy(object a)
            {
                return ((Name)a).Privacy;
            }

            internal static bool IsReadOnlyPrivacy(object a)
            {
                return ((Privacy)a).IsReadOnly;
            }

            internal static object GetFilePrivacy(object a)
            {
                return ((PackagedFile)a).Privacy;
            }
        }

        /// <summary>
        /// Carries the spouse link and fact filter used while walking records; IsNotSpouseFact
        /// reads Spouse, so Spouse has to be set before the method is called.
        /// </summary>
        private sealed class WalkState
        {
            /// <summary>
            /// Passed as-is to both checks in IsNotSpouseFact; if it was never assigned they
            /// receive null.
            /// </summary>
            public SpouseLink Spouse;
            /// <summary>
            /// Shares the Func&lt;Fact, bool&gt; shape of IsNotSpouseFact, so that method can be
            /// stored here as a filter.
            /// </summary>
            public Func<Fact, bool> FactFilter;

            /// <summary>
            /// Calls Startup.Bootstrapper.Initialize through InitializeSettings whenever a
            /// WalkState is created.
            /// </summary>
            public WalkState()
            {
                InitializeSettings();
            }

            /// <summary>
            /// Returns false whenever CanAccessSpouseRecord accepts Spouse with this fact. Only
            /// when it refuses is IsSpouseFactReadOnly consulted, and the result is then true only if
            /// that check also refuses. The order matters because the second check is skipped once
            /// the first passes.
            /// </summary>
            internal bool IsNotSpouseFact(Fact rf)
            {
                if (CanAccessSpouseRecord(Spouse, rf))
                {
                    return false;
                }
                return !PrivacyControl.PrivacyRules.IsSpouseFactReadOnly((object)Spouse, (object)rf);
            }

            internal static void InitializeSettings()
            {
                Startup.Bootstrapper.Initialize();
            }

            /// <summary>
            /// Forwards both arguments to AccessControl.RecordPermissions.CanAccessSpouseRecord
            /// unchanged; IsNotSpouseFact calls this check first.
            /// </summary>
            internal static bool CanAccessSpouseRecord(object a, object b)
            {
                return AccessControl.RecordPermissions.CanAccessSpouseRecord(a, b);
            }
        }

        /// <summary>
        /// Builds replacement text for each regex match against the single FindReplaceItem held in
        /// Item.
        /// </summary>
        private sealed class ReplaceState
        {
            /// <summary>
            /// Must be set before ReplaceMatch runs; a null Item throws when its Index is read.
            /// </summary>
            public FindReplaceItem Item;

            public ReplaceState()
            {
                Startup.Bootstrapper.Initialize();
            }

            /// <summary>
            /// Has the MatchEvaluator shape (Match in, string out), so it can be passed to
            /// Regex.Replace and is then called once per match.
            /// </summary>
            internal string ReplaceMatch(Match match)
            {
                Match a = match;
                // CachedStateTwo is a member of the outer class and is read again on every match,
                // so a change to it affects the matches processed after that change.
                object b = FindReplaceScanner.CachedStateTwo;
                if (b == null)
                {
                    // A null cached value is passed on as "", so SelectTextAtIndex never receives
                    // null from this method.
                    b = string.Empty;
                }
                // The same Item.Index is passed for every match, so each call depends on the match
                // itself and the cached text but not on which match in the sequence it is.
                return FindReplaceScanner.SelectTextAtIndex(a, b, Item.Index);
            }
        }
    }
}
