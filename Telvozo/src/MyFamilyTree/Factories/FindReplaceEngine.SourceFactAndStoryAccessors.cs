/*
 * Thin accessors let find-and-replace code read genealogy record fields, their localized labels
 * and stored story text through untyped object parameters. Each method casts its arguments to one
 * concrete type and performs a single member access or library call. A wrong argument type
 * therefore throws InvalidCastException at the cast, while a null record reaches the member access
 * and throws NullReferenceException there. Value getters often sit next to a getter for the
 * resource string that names the same field. The story helpers cover each step: reaching the
 * stories LiteDatabase and its file storage, moving file content through streams into and out of a
 * RichTextBox, and matching text with Regex into FindReplaceItem records. Setters at the end write
 * strings onto DNA test, SNP and STR objects, and every method is marked NoInlining so each stays
 * a separate call.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using LiteDB;

namespace MyFamilyTree.Factories
{
    internal static partial class FindReplaceEngine
    {
        /// <summary>
        /// Reads a Source's Abbreviation; the argument must be a Source or the cast throws, and a
        /// null argument throws at the property read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertDistributedStrategy(object a)
        {
            return ((Source)a).Abbreviation;
        }
        /// <summary>
        /// Label getter returning the localized Sources_ShortTitle string; it takes no argument, so
        /// a label is available without any record in hand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedStrategy()
        {
            return Resources.Sources_ShortTitle;
        }
        /// <summary>
        /// Reads Source.Author, whose label comes from CancelDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedStrategy(object a)
        {
            return ((Source)a).Author;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedStrategy()
        {
            return Resources.Sources_Author;
        }
        /// <summary>
        /// Reads Source.Publisher, labeled by the Sources_Publisher string from
        /// EnableDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneDistributedStrategy(object a)
        {
            return ((Source)a).Publisher;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableDistributedStrategy()
        {
            return Resources.Sources_Publisher;
        }
        /// <summary>
        /// Reads the Source's Text body; AwakeDistributedStrategy returns its Sources_Text label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartDistributedStrategy(object a)
        {
            return ((Source)a).Text;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeDistributedStrategy()
        {
            return Resources.Sources_Text;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedStrategy(object a)
        {
            return ((Source)a).Title;
        }
        /// <summary>
        /// Casts to CallNumber, a different type from Source, yet DestroyDistributedStrategy labels
        /// the value with a Sources_ resource, so call numbers are presented alongside source
        /// fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedStrategy(object a)
        {
            return ((CallNumber)a).Number;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedStrategy()
        {
            return Resources.Sources_CallNumber;
        }
        /// <summary>
        /// Returns Source.DataNotes as object without inspecting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopDistributedStrategy(object a)
        {
            return ((Source)a).DataNotes;
        }
        /// <summary>
        /// Reads the Place of a SourceDataEvent, labeled by the Sources_Place string from
        /// CustomizeDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedStrategy(object a)
        {
            return ((SourceDataEvent)a).Place;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeDistributedStrategy()
        {
            return Resources.Sources_Place;
        }
        /// <summary>
        /// The Name accessors from here through DisableDistributedStrategy alternate a value getter
        /// with a PersonDetails_ label getter for Names, Nickname, Prefix, Suffix, Surname and
        /// SurnamePrefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ViewDistributedStrategy(object a)
        {
            return ((Name)a).Names;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedStrategy()
        {
            return Resources.PersonDetails_Names;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindDistributedStrategy(object a)
        {
            return ((Name)a).Nickname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateDistributedStrategy()
        {
            return Resources.PersonDetails_Nickname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedStrategy(object a)
        {
            return ((Name)a).Prefix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedStrategy()
        {
            return Resources.PersonDetails_Prefix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedStrategy(object a)
        {
            return ((Name)a).Suffix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedStrategy()
        {
            return Resources.PersonDetails_Suffix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryDistributedStrategy(object a)
        {
            return ((Name)a).Surname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedStrategy()
        {
            return Resources.PersonDetails_Surname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestDistributedStrategy(object a)
        {
            return ((Name)a).SurnamePrefix;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableDistributedStrategy()
        {
            return Resources.PersonDetails_SurnamePrefix;
        }
        /// <summary>
        /// Returns the Name's Citations as object; unlike the text fields above, it has no label
        /// partner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedStrategy(object a)
        {
            return ((Name)a).Citations;
        }
        /// <summary>
        /// Returns Fact.FactType with its declared FactType type rather than object, so callers can
        /// use it without casting back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FactType FlushDistributedStrategy(object a)
        {
            return ((Fact)a).FactType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedStrategy(object a)
        {
            return ((Fact)a).Tag;
        }
        /// <summary>
        /// Compares two strings with the string != operator, which is ordinal and case-sensitive:
        /// "Birth" and "birth" give true, and two nulls give false. A non-string argument throws at
        /// the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VisitDistributedStrategy(object a, object b)
        {
            return (string)a != (string)b;
        }
        /// <summary>
        /// Equality counterpart of VisitDistributedStrategy with the same casts and rule, so for
        /// any pair of strings it returns the opposite result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetDistributedStrategy(object a, object b)
        {
            return (string)a == (string)b;
        }
        /// <summary>
        /// Reads Fact.Details, labeled by PersonDetails_Details from SetupDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedStrategy(object a)
        {
            return ((Fact)a).Details;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedStrategy()
        {
            return Resources.PersonDetails_Details;
        }
        /// <summary>
        /// Reads Fact.Cause; PushDistributedStrategy supplies its label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedStrategy(object a)
        {
            return ((Fact)a).Cause;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedStrategy()
        {
            return Resources.PersonDetails_Cause;
        }
        /// <summary>
        /// Reads Fact.ReligiousAffiliation; its label comes from FillDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunDistributedStrategy(object a)
        {
            return ((Fact)a).ReligiousAffiliation;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDistributedStrategy()
        {
            return Resources.PersonDetails_ReligiousAffiliation;
        }
        /// <summary>
        /// Reads Fact.CustomFactTag, which has no label getter beside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintDistributedStrategy(object a)
        {
            return ((Fact)a).CustomFactTag;
        }
        /// <summary>
        /// Reads Fact.ResponsibleAgency, paired with the label from LogoutDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedStrategy(object a)
        {
            return ((Fact)a).ResponsibleAgency;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutDistributedStrategy()
        {
            return Resources.PersonDetails_ResponsibleAgency;
        }
        /// <summary>
        /// PlaceDetails and FullAddress are separate Fact members, each returned by its own getter
        /// with no label pairing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedStrategy(object a)
        {
            return ((Fact)a).PlaceDetails;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartDistributedStrategy(object a)
        {
            return ((Fact)a).FullAddress;
        }
        /// <summary>
        /// Returns the Fact's Citations; the Citation getters below read members of individual
        /// Citation objects, not of this collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedStrategy(object a)
        {
            return ((Fact)a).Citations;
        }
        /// <summary>
        /// Returns the Citation's RoleInEvent as its declared CitationRole type rather than object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CitationRole NewDistributedStrategy(object a)
        {
            return ((Citation)a).RoleInEvent;
        }
        /// <summary>
        /// Reads Citation.CustomRole, labeled by Citations_CustomRole from MapDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadDistributedStrategy(object a)
        {
            return ((Citation)a).CustomRole;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapDistributedStrategy()
        {
            return Resources.Citations_CustomRole;
        }
        /// <summary>
        /// Reads Citation.Text; RemoveDistributedStrategy returns its Citations_Text label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageDistributedStrategy(object a)
        {
            return ((Citation)a).Text;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveDistributedStrategy()
        {
            return Resources.Citations_Text;
        }
        /// <summary>
        /// Packaged file metadata is read in two steps: this returns the PackagedFile's Properties.
        /// The next three getters expect that PackagedFileProperties object, not the PackagedFile
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifyDistributedStrategy(object a)
        {
            return ((PackagedFile)a).Properties;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginDistributedStrategy(object a)
        {
            return ((PackagedFileProperties)a).Title;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteDistributedStrategy(object a)
        {
            return ((PackagedFileProperties)a).Description;
        }
        /// <summary>
        /// Reads the properties' Place, whose label is Properties_Place from
        /// RateDistributedStrategy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckDistributedStrategy(object a)
        {
            return ((PackagedFileProperties)a).Place;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateDistributedStrategy()
        {
            return Resources.Properties_Place;
        }
        /// <summary>
        /// Returns Citations read directly from the PackagedFile, not from its Properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedStrategy(object a)
        {
            return ((PackagedFile)a).Citations;
        }
        /// <summary>
        /// True for null or zero-length text; a string holding only a space gives false, because
        /// string.IsNullOrEmpty does not trim.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ForgotDistributedStrategy(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        /// <summary>
        /// Returns FamilyTreeData.Instance as object; InvokeDistributedStrategy accepts that type
        /// to reach the stories database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedStrategy()
        {
            return FamilyTreeData.Instance;
        }
        /// <summary>
        /// Calls GetStoriesDb on the FamilyTreeData argument and returns the result untyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeDistributedStrategy(object a)
        {
            return ((FamilyTreeData)a).GetStoriesDb();
        }
        /// <summary>
        /// Returns the LiteDatabase's FileStorage, the LiteDB store for file content that
        /// RevertDistributedStrategy searches by id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedStrategy(object a)
        {
            return ((LiteDatabase)a).FileStorage;
        }
        /// <summary>
        /// Reads the Story's FileId; RevertDistributedStrategy takes a file id as a string, so this
        /// value must be a string to pass that cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedStrategy(object a)
        {
            return ((Story)a).FileId;
        }
        /// <summary>
        /// Looks up a stored file by its string id through LiteStorage.FindById and returns the
        /// file info untyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertDistributedStrategy(object a, object b)
        {
            return ((LiteStorage)a).FindById((string)b);
        }
        /// <summary>
        /// Copies the stored file's bytes into the given stream. A stream written this way ends
        /// positioned after the copied bytes, so reading it back requires moving its position to
        /// zero first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetDistributedPrototype(object a, object b)
        {
            ((LiteFileInfo)a).CopyTo((Stream)b);
        }
        /// <summary>
        /// Loads RichTextBox content from the stream in the given format, such as RichText for RTF
        /// data or PlainText for text; loading replaces whatever the box held.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareDistributedPrototype(object a, object b, RichTextBoxStreamType c)
        {
            ((RichTextBox)a).LoadFile((Stream)b, c);
        }
        /// <summary>
        /// Empties the box through TextBoxBase.Clear, so the same helper serves TextBox and
        /// RichTextBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeDistributedPrototype(object a)
        {
            ((TextBoxBase)a).Clear();
        }
        /// <summary>
        /// Reads a control's Text; for a RichTextBox this is the plain text, without RTF codes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineDistributedPrototype(object a)
        {
            return ((Control)a).Text;
        }
        /// <summary>
        /// Finds all matches of pattern b in text a with the given options. A null text or pattern
        /// throws ArgumentNullException, and an invalid pattern throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedPrototype(object a, object b, RegexOptions c)
        {
            return Regex.Matches((string)a, (string)b, c);
        }
        /// <summary>
        /// Returns a non-generic enumerator over the matches; the Current that
        /// StopDistributedPrototype reads is valid only after MoveNext has returned true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchDistributedPrototype(object a)
        {
            return ((MatchCollection)a).GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopDistributedPrototype(object a)
        {
            return ((IEnumerator)a).Current;
        }
        /// <summary>
        /// Returns the zero-based start of a capture in the searched text; pattern "ab" in "xxab"
        /// gives 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConcatDistributedPrototype(object a)
        {
            return ((Capture)a).Index;
        }
        /// <summary>
        /// Returns the larger int; for example, Max(2 - 5, 0) gives 0, which keeps a start computed
        /// by subtraction from going negative before it reaches Substring.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PostDistributedPrototype(int a, int b)
        {
            return Math.Max(a, b);
        }
        /// <summary>
        /// Returns a string's length; a null argument throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareDistributedPrototype(object a)
        {
            return ((string)a).Length;
        }
        /// <summary>
        /// Returns the smaller int; Min(10, 7) is 7, which can cap an end position at a text's
        /// length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallDistributedPrototype(int a, int b)
        {
            return Math.Min(a, b);
        }
        /// <summary>
        /// Sets the FindReplaceItem's Type; InterruptDistributedPrototype supplies the localized
        /// Type_Story string, one value this accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDistributedPrototype(object a, object b)
        {
            ((FindReplaceItem)a).Type = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedPrototype()
        {
            return Resources.Type_Story;
        }
        /// <summary>
        /// Sets DisplayType, a field separate from Type on the same item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishDistributedPrototype(object a, object b)
        {
            ((FindReplaceItem)a).DisplayType = (string)b;
        }
        /// <summary>
        /// Takes c characters from index b: "abcdef" with 1 and 3 gives "bcd". A start plus length
        /// past the end throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedPrototype(object a, int b, int c)
        {
            return ((string)a).Substring(b, c);
        }
        /// <summary>
        /// Formats string a with one argument in its {0} placeholder; a format that names {1}
        /// throws FormatException, since only one argument is supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertDistributedPrototype(object a, object b)
        {
            return string.Format((string)a, b);
        }
        /// <summary>
        /// Setters from here through AwakeDistributedPrototype record the matched text, its source
        /// record, its parent, the match index and length, and the story index on one
        /// FindReplaceItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcDistributedPrototype(object a, object b)
        {
            ((FindReplaceItem)a).OriginalText = (string)b;
        }
        /// <summary>
        /// Stores the record as ObjectBase, so only ObjectBase-derived arguments pass the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderDistributedPrototype(object a, object b)
        {
            ((FindReplaceItem)a).OriginalItem = (ObjectBase)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelDistributedPrototype(object a, object b)
        {
            ((FindReplaceItem)a).ParentItem = (ObjectBase)b;
        }
        /// <summary>
        /// Stores the start index; EnableDistributedPrototype returns the Capture.Length that
        /// matches it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneDistributedPrototype(object a, int value)
        {
            ((FindReplaceItem)a).Index = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int EnableDistributedPrototype(object a)
        {
            return ((Capture)a).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartDistributedPrototype(object a, int value)
        {
            ((FindReplaceItem)a).Length = value;
        }
        /// <summary>
        /// Sets StoryIndex, kept apart from Index on the same item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedPrototype(object a, int value)
        {
            ((FindReplaceItem)a).StoryIndex = value;
        }
        /// <summary>
        /// Reads back the OriginalText stored by CalcDistributedPrototype.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedPrototype(object a)
        {
            return ((FindReplaceItem)a).OriginalText;
        }
        /// <summary>
        /// Replaces every match of pattern b in text a with the string the MatchEvaluator returns
        /// for that match; a match the evaluator returns unchanged stays as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedPrototype(object a, object b, object c, RegexOptions d)
        {
            return Regex.Replace((string)a, (string)b, (MatchEvaluator)c, d);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedPrototype(object a)
        {
            return ((FindReplaceItem)a).OriginalItem;
        }
        /// <summary>
        /// Index and Length read back what CloneDistributedPrototype and
        /// RestartDistributedPrototype stored, the start and length pair that
        /// CustomizeDistributedPrototype takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PopDistributedPrototype(object a)
        {
            return ((FindReplaceItem)a).Index;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ExcludeDistributedPrototype(object a)
        {
            return ((FindReplaceItem)a).Length;
        }
        /// <summary>
        /// Selects c characters starting at b. ViewDistributedPrototype's SelectedText assignment
        /// replaces exactly the current selection, so the selection has to be made first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeDistributedPrototype(object a, int b, int c)
        {
            ((TextBoxBase)a).Select(b, c);
        }
        /// <summary>
        /// Replaces the current selection with the given text; with an empty selection it inserts
        /// at the caret.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewDistributedPrototype(object a, object b)
        {
            ((TextBoxBase)a).SelectedText = (string)b;
        }
        /// <summary>
        /// Opens a LiteDB write stream for the stored file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedPrototype(object a)
        {
            return ((LiteFileInfo)a).OpenWrite();
        }
        /// <summary>
        /// Writes the RichTextBox content to the stream in the given format, the reverse of
        /// PrepareDistributedPrototype's LoadFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindDistributedPrototype(object a, object b, RichTextBoxStreamType c)
        {
            ((RichTextBox)a).SaveFile((Stream)b, c);
        }
        /// <summary>
        /// Pushes any buffered bytes in the stream to its underlying store.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateDistributedPrototype(object a)
        {
            ((Stream)a).Flush();
        }
        /// <summary>
        /// Returns the exact text a capture matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedPrototype(object a)
        {
            return ((Capture)a).Value;
        }
        /// <summary>
        /// Reads back the Type set by CreateDistributedPrototype.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedPrototype(object a)
        {
            return ((FindReplaceItem)a).Type;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetDistributedPrototype(object a)
        {
            SetTag(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedPrototype(object a)
        {
            return SetupTag(a);
        }
        /// <summary>
        /// Setters from here to the end assign strings to DNA records: SNP differences, RSIDs,
        /// positions, genotypes and chromosomes, STR markers and repeats, and test and mtDNA
        /// descriptive fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QueryDistributedPrototype(object a, object b)
        {
            ((MtDNASNP)a).Difference = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectDistributedPrototype(object a, object b)
        {
            ((YDNASNP)a).RSID = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestDistributedPrototype(object a, object b)
        {
            ((YDNASNP)a).Position = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableDistributedPrototype(object a, object b)
        {
            ((YDNASNP)a).Genotype = (string)b;
        }
        /// <summary>
        /// AtDNASNP has its own RSID, Position and Genotype setters, separate from the YDNASNP ones
        /// above because the casts differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectDistributedPrototype(object a, object b)
        {
            ((AtDNASNP)a).RSID = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushDistributedPrototype(object a, object b)
        {
            ((AtDNASNP)a).Chromosome = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortDistributedPrototype(object a, object b)
        {
            ((AtDNASNP)a).Position = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitDistributedPrototype(object a, object b)
        {
            ((AtDNASNP)a).Genotype = (string)b;
        }
        /// <summary>
        /// Marker and Repeats are strings on both YDNASTR and AtDNASTR, and nothing here checks
        /// their content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetDistributedPrototype(object a, object b)
        {
            ((YDNASTR)a).Marker = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchDistributedPrototype(object a, object b)
        {
            ((YDNASTR)a).Repeats = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupDistributedPrototype(object a, object b)
        {
            ((AtDNASTR)a).Marker = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeDistributedPrototype(object a, object b)
        {
            ((AtDNASTR)a).Repeats = (string)b;
        }
        /// <summary>
        /// Sets DNATest.Name; the next method sets its Description.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushDistributedPrototype(object a, object b)
        {
            ((DNATest)a).Name = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunDistributedPrototype(object a, object b)
        {
            ((DNATest)a).Description = (string)b;
        }
        /// <summary>
        /// The MtDNA setters for Haplogroup, ReferenceSample and FullSequence accept any string,
        /// including null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillDistributedPrototype(object a, object b)
        {
            ((MtDNA)a).Haplogroup = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintDistributedPrototype(object a, object b)
        {
            ((MtDNA)a).ReferenceSample = (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectDistributedPrototype(object a, object b)
        {
            ((MtDNA)a).FullSequence = (string)b;
        }
    }
}
