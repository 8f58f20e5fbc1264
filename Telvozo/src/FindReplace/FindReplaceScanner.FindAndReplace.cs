/*
 * Finds and replaces text across a family tree's records. FindAndReplace stores the regex options
 * and two option objects in static fields, empties the result collection, then hands each record
 * group to Process, passing the collection by ref. ReplaceItems later takes a chosen set of
 * results, sets CachedStateTwo and rewrites them one at a time through MapRecordFields, passing
 * each rewritten text on to the other matches in the same field. The remaining methods are
 * object-typed accessors that cast an argument and return one property, a find option flag or a
 * localized label, so a wrong argument type throws InvalidCastException at run time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using Localization3;
using Properties = Telvozo.MyFamilyTreeLocalization.Properties;

namespace FindReplace
{
    internal abstract partial class FindReplaceScanner
    {
        /// <summary>
        /// Copies findresults to a list once, so a lazy sequence is enumerated a single time and
        /// the same list serves both to fix the order and to find the other matches in a field. A
        /// null findresults throws ArgumentNullException from ToList, after CachedStateTwo has
        /// already been set.
        /// </summary>
        internal static void ReplaceItems(IEnumerable<FindReplaceItem> findresults, object findreplaceitem)
        {
            // Set before any item is handled, so this value is in place for every MapRecordFields
            // call in the loop below.
            CachedStateTwo = findreplaceitem;
            // Later matches are handled first, one call per item, and each rewritten field text is
            // handed to the other items of that field; an empty sequence only updates CachedStateTwo.
            List<FindReplaceItem> items = findresults.ToList();
            // Within one field, the match furthest into the text is rewritten first. A change
            // after an offset does not move the characters before it, so the stored Index of each
            // earlier match still points at its own text. For matches at 12 and 4 in one field, 12
            // is handled, its new text is copied to the item at 4, and then 4 is handled on that
            // text. Items with equal Index keep their list order, because OrderByDescending is a
            // stable sort.
            foreach (FindReplaceItem item in items.OrderByDescending(i => i.Index).ToList())
            {
                // The copy below passes on whatever item.OriginalText holds once this call
                // returns.
                MapRecordFields(item);
                // Items whose original record is a Story are still rewritten but pass no text on,
                // so other matches in the same story keep the OriginalText they were found with.
                if (GetFindReplaceOriginalItem(item) is Story) { continue; }
                // Walks the whole list, not only the items still to come, so items already handled
                // also receive the new text. A result list of N items costs N × N comparisons.
                foreach (FindReplaceItem other in items)
                {
                    // A field is identified by the pair of OriginalItem and Type; matches in
                    // another field of the same record, or in another record, are left as they
                    // are.
                    if (other != item && other.OriginalItem == item.OriginalItem && other.Type == item.Type) { other.OriginalText = item.OriginalText; }
                }
            }
        }

        /// <summary>
        /// Runs a fresh search over the open tree and leaves the matches in findresults. Because
        /// the collection is passed by ref, each Process call can hand back a different instance,
        /// and the caller sees whichever one the last call left.
        /// </summary>
        internal static void FindAndReplace(ref CustomObservableCollection<FindReplaceItem> findresults, object x, RegexOptions regexOptions, object findreplaceitem)
        {
            // The three static fields are assigned before any record is visited, so they hold this
            // search's values for the whole scan and keep them after it ends.
            FindReplaceScanner.regexOptions = regexOptions;
            CachedStateOne = x;
            Options = findreplaceitem;

            // Results of an earlier search are cleared first, so the collection ends up holding
            // only matches from this run.
            ClearFindReplaceItems(findresults);

            // Only people and multimedia files are filtered by the writable predicates. Sources,
            // repositories, tasks, authors, relationships and the family properties below go to
            // Process without a filter.
            foreach (Person person in FamilyTreeContext.Instance.People.Where(FilterPredicates.Instance.IsPersonWritable))
            {
                Process(person, ref findresults);
            }
            // Files that fail IsPackagedFileWritable are never scanned, so their text yields no
            // results.
            foreach (PackagedFile file in FamilyTreeContext.Instance.Multimedia.Where(FilterPredicates.Instance.IsPackagedFileWritable))
            {
                Process(file, ref findresults);
            }
            // GetTreeContext() is cast to FamilyTreeContext and used in the same way as
            // FamilyTreeContext.Instance in the other loops.
            foreach (Source source in ((FamilyTreeContext)GetTreeContext()).Sources)
            {
                Process(source, ref findresults);
            }
            foreach (Repository repository in FamilyTreeContext.Instance.Repositories)
            {
                Process(repository, ref findresults);
            }
            foreach (Task task in ((FamilyTreeContext)GetTreeContext()).Tasks)
            {
                Process(task, ref findresults);
            }
            // The author collection comes through object-typed helpers and is cast to
            // Collection<Author>; any other type throws InvalidCastException before a single
            // author is processed.
            foreach (Author author in (Collection<Author>)GetAuthorCollection(GetFamily(GetTreeContext())))
            {
                Process(author, ref findresults);
            }
            // OfType keeps only ParentChildLink entries and skips nulls and other link types.
            // SpouseLink entries are taken in a second pass over the same Relationships collection
            // in the next loop.
            foreach (ParentChildLink relationship in FamilyTreeContext.Instance.Relationships.OfType<ParentChildLink>())
            {
                Process(relationship, ref findresults);
            }
            foreach (SpouseLink relationship in ((FamilyTreeContext)GetTreeContext()).Relationships.OfType<SpouseLink>())
            {
                Process(relationship, ref findresults);
            }
            // The family properties are a single object, so they are processed once, after every
            // collection.
            Process((FamilyProperties)GetDataFamilyProperties(GetFamily(GetTreeContext())), ref findresults);
        }

        /// <summary>
        /// Object-typed wrappers over IEnumerator let the scan walk a sequence it holds as object.
        /// MoveNext returns false once the sequence is exhausted, and a non-enumerator argument
        /// throws InvalidCastException.
        /// </summary>
        internal static bool AdvanceEnumerator(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Person accessors return the property as object; the caller casts it back or passes it to
        /// another helper.
        /// </summary>
        internal static object GetPersonNames(object person)
        {
            return ((Person)person).Names;
        }

        /// <summary>
        /// Needs an enumerator that also implements IDisposable; for one that does not, the cast
        /// throws InvalidCastException.
        /// </summary>
        internal static void DisposeEnumerator(object enumerator)
        {
            ((IDisposable)enumerator).Dispose();
        }

        internal static object GetPersonStory(object person)
        {
            return ((Person)person).Story;
        }

        /// <summary>
        /// Find option flags are read from the FindReplaceOptions instance passed in, not from the
        /// static Options field, so the argument must be of that type.
        /// </summary>
        internal static bool GetIncludeBiology(object findreplaceoptions)
        {
            return ((FindReplaceOptions)findreplaceoptions).IncludeBiology;
        }

        internal static object GetPersonBiology(object person)
        {
            return ((Person)person).Biology;
        }

        internal static bool IsCurrentStateNull()
        {
            return CurrentState == null;
        }

        /// <summary>
        /// A null CurrentState casts to null, so this needs no prior IsCurrentStateNull check; only
        /// a non-null value of another type throws.
        /// </summary>
        internal static FindReplaceScanner GetCurrentState()
        {
            return (FindReplaceScanner)CurrentState;
        }

        /// <summary>
        /// DNA accessors cast to the exact test or marker type they name (DNATest, YDNA, YDNASTR,
        /// YDNASNP, MtDNA, MtDNASNP, AtDNASTR, AtDNASNP). Passing a different kind of test record
        /// throws InvalidCastException.
        /// </summary>
        internal static object GetDnaTestName(object test)
        {
            return ((DNATest)test).Name;
        }

        internal static object GetCatalogEntry(int index)
        {
            return StringTable.cwao(index);
        }

        internal static object GetDnaTestDescription(object test)
        {
            return ((DNATest)test).Description;
        }

        internal static object GetTestDescriptionResource()
        {
            // The accessors named Get…Resource return a label from the localization resources,
            // looked up on every call rather than cached here.
            return Properties.Resources.PersonDetails_TestDescription;
        }

        internal static object GetYdnaHaplogroup(object ydna)
        {
            return ((YDNA)ydna).Haplogroup;
        }

        internal static object GetYdnaStrRepeats(object ydnastr)
        {
            return ((YDNASTR)ydnastr).Repeats;
        }

        internal static object GetYdnaSnpRsid(object ydnasnp)
        {
            return ((YDNASNP)ydnasnp).RSID;
        }

        internal static object GetRsidResource()
        {
            return Properties.Resources.PersonDetails_RSID;
        }

        internal static object GetPositionResource()
        {
            return Properties.Resources.PersonDetails_Position;
        }

        internal static object GetYdnaSnpGenotype(object ydnasnp)
        {
            return ((YDNASNP)ydnasnp).Genotype;
        }

        internal static object GetGenotypeResource()
        {
            return Properties.Resources.PersonDetails_Genotype;
        }

        internal static object GetTestNameResource()
        {
            return Properties.Resources.PersonDetails_TestName;
        }

        internal static object GetMtDnaHaplogroup(object mtdna)
        {
            return ((MtDNA)mtdna).Haplogroup;
        }

        internal static object GetHaplogroupResource()
        {
            return Properties.Resources.PersonDetails_Haplogroup;
        }

        internal static object GetMtDnaSnpDifference(object mtdnasnp)
        {
            return ((MtDNASNP)mtdnasnp).Difference;
        }

        internal static object GetValueResource()
        {
            return Properties.Resources.PersonDetails_Value;
        }

        internal static object GetAtDnaStrMarker(object atdnastr)
        {
            return ((AtDNASTR)atdnastr).Marker;
        }

        internal static object GetAtDnaStrRepeats(object atdnastr)
        {
            return ((AtDNASTR)atdnastr).Repeats;
        }

        internal static object GetRepeatsResource()
        {
            return Properties.Resources.PersonDetails_Repeats;
        }

        internal static object GetAtDnaSnpChromosome(object atdnasnp)
        {
            return ((AtDNASNP)atdnasnp).Chromosome;
        }

        internal static object GetAtDnaSnpPosition(object atdnasnp)
        {
            return ((AtDNASNP)atdnasnp).Position;
        }

        internal static object GetAuthorsNameResource()
        {
            return Properties.Resources.Authors_Name;
        }

        internal static bool GetIncludeRelationships(object findreplaceoptions)
        {
            return ((FindReplaceOptions)findreplaceoptions).IncludeRelationships;
        }

        internal static object GetSpouseLinkFacts(object relationship)
        {
            return ((SpouseLink)relationship).Facts;
        }

        /// <summary>
        /// Enum-typed accessors such as this one return the value itself rather than object, so
        /// callers can compare it with enum members directly.
        /// </summary>
        internal static FamilyChildStatus GetFamilyChildStatus(object relationship)
        {
            return ((FamilyChildLink)relationship).Status;
        }

        internal static object GetFamilyChildCustomStatus(object relationship)
        {
            return ((FamilyChildLink)relationship).CustomStatus;
        }

        internal static ParentChildModifier GetParentChildModifier(object relationship)
        {
            return ((ParentChildLink)relationship).ParentChildModifier;
        }

        internal static object GetParentChildCustomModifier(object relationship)
        {
            return ((ParentChildLink)relationship).CustomParentChildModifier;
        }

        internal static object GetRelationshipStatusResource()
        {
            return Properties.Resources.PersonDetails_RelationshipStatus;
        }

        internal static bool GetIncludeFamilyProperties(object findreplaceoptions)
        {
            return ((FindReplaceOptions)findreplaceoptions).IncludeFamilyProperties;
        }

        internal static object GetFamilyPropertiesTitle(object properties)
        {
            return ((FamilyProperties)properties).Title;
        }

        internal static object GetPropertiesTitleResource()
        {
            return Properties.Resources.Properties_Title;
        }

        internal static object GetFamilyPropertiesComment(object properties)
        {
            return ((FamilyProperties)properties).Comment;
        }

        internal static object GetPropertiesDescriptionResource()
        {
            return Properties.Resources.Properties_Description;
        }

        internal static object GetPropertiesCopyrightResource()
        {
            return Properties.Resources.Properties_Copyright;
        }

        internal static object GetFamilyPropertiesLanguage(object properties)
        {
            return ((FamilyProperties)properties).Language;
        }

        internal static object GetPropertiesLanguageResource()
        {
            return Properties.Resources.Properties_Language;
        }

        internal static object GetPlacesLongitudeResource()
        {
            return Properties.Resources.Places_Longitude;
        }

        internal static object GetPlacesFormatResource()
        {
            return Properties.Resources.Places_Format;
        }

        internal static object GetPlaceLanguage(object place)
        {
            return ((Place)place).Language;
        }

        internal static object GetAddressDetails(object address)
        {
            return ((Address)address).Details;
        }

        internal static object GetAddressWebsite(object address)
        {
            return ((Address)address).Website;
        }

        internal static object GetAddressPhone(object address)
        {
            return ((Address)address).Phone;
        }

        internal static object GetAddressesPhoneResource()
        {
            return Properties.Resources.Addresses_Phone;
        }

        internal static object GetAddressesFaxResource()
        {
            return Properties.Resources.Addresses_Fax;
        }

        internal static object GetAddressEmail(object address)
        {
            return ((Address)address).Email;
        }

        /// <summary>
        /// Notes, citations and formatted text are reached through the INote, ICitation and
        /// IFormattedText interfaces, so these accessors work for any record type that implements
        /// them.
        /// </summary>
        internal static object GetNoteNotes(object note)
        {
            return ((INote)note).Notes;
        }

        internal static object GetCitationCitations(object citation)
        {
            return ((ICitation)citation).Citations;
        }

        internal static object GetFormattedTextLanguage(object text)
        {
            return ((IFormattedText)text).Language;
        }

        internal static object GetNotesLanguageResource()
        {
            return Properties.Resources.Notes_Language;
        }

        /// <summary>
        /// Compares string values with ordinal rules: two nulls are equal, null and empty differ,
        /// and case counts, so "Smith" and "smith" are not equal. A non-string argument throws
        /// InvalidCastException.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static object GetFormattedText(object text)
        {
            return ((IFormattedText)text).Text;
        }

        /// <summary>
        /// Uses the regexOptions argument, which hides the static field of the same name. An
        /// invalid pattern throws ArgumentException here and a null input or pattern throws
        /// ArgumentNullException, but the matches are found lazily as the returned collection is
        /// enumerated.
        /// </summary>
        internal static object MatchRegex(object input, object pattern, RegexOptions regexOptions)
        {
            return Regex.Matches((string)input, (string)pattern, regexOptions);
        }

        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        /// <summary>
        /// Index is the zero-based position of the match in the input: matching "an" in "Hannah"
        /// gives Index 1 and Length 2.
        /// </summary>
        internal static int GetCaptureIndex(object capture)
        {
            return ((Capture)capture).Index;
        }

        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Returns the smaller value, for example 3 for (7, 3); negative values pass through
        /// unchanged.
        /// </summary>
        internal static int GetMinimum(int first, int second)
        {
            return Math.Min(first, second);
        }

        internal static void SetFindReplaceItemType(object item, object type)
        {
            ((FindReplaceItem)item).Type = (string)type;
        }

        /// <summary>
        /// Read on each call, so a change to the thread's culture is seen by the next call; the
        /// CultureInfo is returned as object.
        /// </summary>
        internal static object GetCurrentCulture()
        {
            return CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Substring throws ArgumentOutOfRangeException when startIndex or length is negative or
        /// their sum runs past the end. For "Hannah", (1, 2) gives "an", but (5, 2) throws.
        /// </summary>
        internal static object Substring9(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        internal static void SetItemOriginalText(object item, object text)
        {
            ((FindReplaceItem)item).OriginalText = (string)text;
        }

        /// <summary>
        /// OriginalItem and PrimaryContext take an ObjectBase. A null argument is stored as null,
        /// and any other non-ObjectBase value throws InvalidCastException.
        /// </summary>
        internal static void SetItemOriginalItem(object item, object original)
        {
            ((FindReplaceItem)item).OriginalItem = (ObjectBase)original;
        }

        internal static void SetItemPrimaryContext(object item, object context)
        {
            ((FindReplaceItem)item).PrimaryContext = (ObjectBase)context;
        }

        /// <summary>
        /// Index, Length and SegmentIndex are stored as given, with no check against the length of
        /// OriginalText.
        /// </summary>
        internal static void SetItemIndex(object item, int value)
        {
            ((FindReplaceItem)item).Index = value;
        }

        internal static int GetCaptureLength(object capture)
        {
            return ((Capture)capture).Length;
        }

        internal static void SetItemLength(object item, int value)
        {
            ((FindReplaceItem)item).Length = value;
        }

        internal static void SetItemSegmentIndex(object item, int value)
        {
            ((FindReplaceItem)item).SegmentIndex = value;
        }

        /// <summary>
        /// Task and TaskStatus resolve to the imported family tree namespaces;
        /// System.Threading.Tasks is not imported in this file.
        /// </summary>
        internal static object GetTaskDescription(object task)
        {
            return ((Task)task).Description;
        }

        internal static object GetTasksDescriptionResource()
        {
            return Properties.Resources.Tasks_Description;
        }

        internal static object GetTaskComments(object task)
        {
            return ((Task)task).Comments;
        }

        internal static object GetTasksCommentsResource()
        {
            return Properties.Resources.Tasks_Comments;
        }

        internal static object GetTasksResultsResource()
        {
            return Properties.Resources.Tasks_Results;
        }

        internal static object GetTaskCategory(object task)
        {
            return ((Task)task).Category;
        }

        internal static object GetTasksCategoryResource()
        {
            return Properties.Resources.Tasks_Category;
        }

        internal static object GetTasksLocationResource()
        {
            return Properties.Resources.Tasks_Location;
        }

        internal static object GetTaskType(object task)
        {
            return ((Task)task).Type;
        }

        internal static object GetTasksTypeResource()
        {
            return Properties.Resources.Tasks_Type;
        }

        /// <summary>
        /// Status and CustomStatus are read by separate accessors, as are Priority and
        /// CustomPriority, so a caller that needs both makes two calls.
        /// </summary>
        internal static TaskStatus GetTaskStatus(object task)
        {
            return ((Task)task).Status;
        }

        internal static object GetTaskCustomStatus(object task)
        {
            return ((Task)task).CustomStatus;
        }

        internal static object GetTasksStatusResource()
        {
            return Properties.Resources.Tasks_Status;
        }

        internal static TaskPriority GetTaskPriority(object task)
        {
            return ((Task)task).Priority;
        }

        internal static object GetTaskCustomPriority(object task)
        {
            return ((Task)task).CustomPriority;
        }

        internal static object GetTasksPriorityResource()
        {
            return Properties.Resources.Tasks_Priority;
        }

        internal static object GetTaskClosedDate(object task)
        {
            return ((Task)task).ClosedDate;
        }

        internal static object GetTaskReviewDate(object task)
        {
            return ((Task)task).ReviewDate;
        }

        internal static bool GetIncludeRepositories(object findreplaceoptions)
        {
            return ((FindReplaceOptions)findreplaceoptions).IncludeRepositories;
        }

        internal static bool GetIncludeSources(object findreplaceoptions)
        {
            return ((FindReplaceOptions)findreplaceoptions).IncludeSources;
        }

        internal static object GetSourceAbbreviation(object source)
        {
            return ((Source)source).Abbreviation;
        }

        internal static object GetSourcesShortTitleResource()
        {
            return Properties.Resources.Sources_ShortTitle;
        }

        internal static object GetSourceAuthor(object source)
        {
            return ((Source)source).Author;
        }

        internal static object GetSourcesAuthorResource()
        {
            return Properties.Resources.Sources_Author;
        }

        internal static object GetSourcePublisher(object source)
        {
            return ((Source)source).Publisher;
        }

        internal static object GetSourcesPublisherResource()
        {
            return Properties.Resources.Sources_Publisher;
        }

        internal static object GetSourceTitle(object source)
        {
            return ((Source)source).Title;
        }

        internal static object GetSourcesTitleResource()
        {
            return Properties.Resources.Sources_Title;
        }

        internal static object GetSourceResponsibleAgency(object source)
        {
            return ((Source)source).ResponsibleAgency;
        }

        internal static object GetSourceActualText(object source)
        {
            return ((Source)source).ActualText;
        }

        internal static object GetSourcesTextResource()
        {
            return Properties.Resources.Sources_Text;
        }

        /// <summary>
        /// Casts to SourceRepositoryCitation rather than Source, so passing the Source itself
        /// throws InvalidCastException.
        /// </summary>
        internal static object GetRepositoryCitationCallNumber(object repositoryCitation)
        {
            return ((SourceRepositoryCitation)repositoryCitation).CallNumber;
        }

        internal static object GetSourcesCallNumberResource()
        {
            return Properties.Resources.Sources_CallNumber;
        }

        internal static object GetSourcesMediaTypeResource()
        {
            return Properties.Resources.Sources_MediaType;
        }

        internal static object GetSourceDataNotes(object source)
        {
            return ((Source)source).DataNotes;
        }

        internal static object GetDataEventPlaceDetails(object e)
        {
            return ((SourceDataEvent)e).PlaceDetails;
        }

        internal static object GetDataEventDatePeriod(object e)
        {
            return ((SourceDataEvent)e).DatePeriod;
        }

        internal static object GetNamePrivacy(object name)
        {
            return ((Name)name).Privacy;
        }

        internal static object GetNameNames(object name)
        {
            return ((Name)name).Names;
        }

        internal static object GetPersonDetailsNamesResource()
        {
            return Properties.Resources.PersonDetails_Names;
        }

        internal static object GetNameNickname(object name)
        {
            return ((Name)name).Nickname;
        }

        internal static object GetNamePrefix(object name)
        {
            return ((Name)name).Prefix;
        }

        internal static object GetPersonDetailsPrefixResource()
        {
            return Properties.Resources.PersonDetails_Prefix;
        }

        internal static object GetNameSurname(object name)
        {
            return ((Name)name).Surname;
        }

        internal static object GetPersonDetailsSurnameResource()
        {
            return Properties.Resources.PersonDetails_Surname;
        }

        internal static object GetNameSurnamePrefix(object name)
        {
            return ((Name)name).SurnamePrefix;
        }

        internal static object GetPersonDetailsSurnamePrefixResource()
        {
            return Properties.Resources.PersonDetails_SurnamePrefix;
        }

        internal static object GetNameCallName(object name)
        {
            return ((Name)name).CallName;
        }

        internal static object GetPersonDetailsCallNameResource()
        {
            return Properties.Resources.PersonDetails_CallName;
        }

        internal static object GetNamePatronymic(object name)
        {
            return ((Name)name).Patronymic;
        }

        internal static object GetPersonDetailsPatronymicResource()
        {
            return Properties.Resources.PersonDetails_Patronymic;
        }

        internal static object GetNameMatronymic(object name)
        {
            return ((Name)name).Matronymic;
        }

        internal static NameType GetNameType(object name)
        {
            return ((Name)name).NameType;
        }

        internal static bool GetIncludeFacts(object findreplaceoptions)
        {
            return ((FindReplaceOptions)findreplaceoptions).IncludeFacts;
        }

        internal static object GetFactPrivacy(object fact)
        {
            return ((Fact)fact).Privacy;
        }

        /// <summary>
        /// Reads IsReadOnly from the Privacy object that GetNamePrivacy or GetFactPrivacy returns
        /// as object; a null privacy throws NullReferenceException.
        /// </summary>
        internal static bool IsPrivacyReadOnly(object privacy)
        {
            return ((Privacy)privacy).IsReadOnly;
        }

        internal static object GetFactTemple(object fact)
        {
            return ((Fact)fact).Temple;
        }

        internal static object GetFactDate(object fact)
        {
            return ((Fact)fact).FactDate;
        }

        internal static object GetFactPlaceDetails(object fact)
        {
            return ((Fact)fact).PlaceDetails;
        }

        /// <summary>
        /// Returns a plain bool, unlike the object-typed fact accessors around it.
        /// </summary>
        internal static bool GetFactDidNotHappen(object fact)
        {
            return ((Fact)fact).DidNotHappen;
        }

        internal static object GetPersonDetailsDetailsResource()
        {
            return Properties.Resources.PersonDetails_Details;
        }

        internal static object GetFactDatePeriod(object fact)
        {
            return ((Fact)fact).FactDatePeriod;
        }

        internal static object GetFactTagType(object fact)
        {
            return ((Fact)fact).TagType;
        }

        internal static object GetFactCause(object fact)
        {
            return ((Fact)fact).Cause;
        }

        internal static object GetPersonDetailsCauseResource()
        {
            return Properties.Resources.PersonDetails_Cause;
        }

        /// <summary>
        /// Returned as object like the other fact text accessors; nothing here checks the value for
        /// null.
        /// </summary>
        internal static object GetFactReligiousAffiliation(object fact)
        {
            return ((Fact)fact).ReligiousAffiliation;
        }
    }
}
