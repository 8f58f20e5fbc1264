/*
 * Collects one-step static forwarders for the web report exporter. Each method either casts its
 * object argument to a concrete type and returns one member, or returns a Resources string, a
 * singleton, the current time, or the result of one string, Path, XML or calendar helper call.
 * Every method is marked NoInlining, so the JIT keeps each as its own call instead of folding its
 * body into callers. None of the methods keeps state; values are read when called and not cached.
 * Because arguments are typed object, a wrong runtime type throws InvalidCastException inside the
 * forwarder, and a null target throws NullReferenceException.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Telvozo.Dispatcher;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Services;
using Telvozo.Watchers;
using MyFamilyTree.Factories;
using MyFamilyTree.Messages;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDistributedCreator(){
        // Parameterless resource getter: the property is read on every call and nothing is cached,
        // so the result is whatever Resources.Reports_Citations yields at that moment.
        return Resources.Reports_Citations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedCreator(object target){
        // The Fact forwarders through CancelDistributedCreator each need a Fact target. They
        // return the member boxed as object, so callers must cast the result back to its real
        // type.
        return ((Fact)target).LocalizedTag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishDistributedCreator(object target){
        return ((Fact)target).Details;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedCreator(object target){
        return ((Fact)target).FullAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertDistributedCreator(object target){
        // Unlike its neighbours, this one casts to Address, so passing a Fact here throws
        // InvalidCastException.
        return ((Address) target).TextSummary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedCreator(object target){
        return ((Fact)target).Cause;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedCreator(object target){
        return ((Fact)target).ResponsibleAgency;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedCreator(object target){
        return ((Fact)target).Citations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FamilyTreeData CloneDistributedCreator(){
        // Typed as FamilyTreeData rather than object, so callers can use the result without a
        // cast. It returns whatever FamilyTreeData.Instance yields at call time.
        return FamilyTreeData.Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EnableDistributedCreator(object target){
        // Advances a non-generic IEnumerator one step and returns false once it has moved past the
        // last element. Generic enumerators also work, because IEnumerator<T> derives from
        // IEnumerator.
        return ((IEnumerator)target).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RestartDistributedCreator(object target){
        // The bool Settings getters read one report option flag from the Settings instance passed
        // in. Since nothing is cached, a flag changed between two calls is seen by the second
        // call.
        return ((Settings)target).Reports_PersonIncludeDetails;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AwakeDistributedCreator(object target){
        return ((Settings)target).Reports_PersonIncludeRelatives;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedCreator(){
        return Resources.Reports_Relatives;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ListDistributedCreator(object target){
        return ((Settings)target).Reports_PersonIncludeWitnesses;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DestroyDistributedCreator(object target){
        return ((Settings)target).Reports_PersonIncludePhotos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PopDistributedCreator(object target){
        return ((Settings)target).Reports_PersonIncludeWorldHistory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedCreator(){
        return Resources.Reports_WorldHistory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CustomizeDistributedCreator(object target){
        return ((Settings)target).Reports_PersonIncludeStory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ViewDistributedCreator(object target){
        return ((Settings)target).Reports_PersonIncludeFacts;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedCreator(object target){
        // The birth and death date forwarders return the Person member as object without any
        // conversion.
        return ((Person)target).BirthDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindDistributedCreator(object target){
        return ((Person)target).DeathDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double UpdateDistributedCreator(){
        // Returns CalendarDateHelpers.Today() as a double, with no conversion or rounding here.
        return CalendarDateHelpers.Today();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ValidateDistributedCreator(object target){
        // Returns the int LifeExpectancy from the Settings target unchanged.
        return ((Settings)target).LifeExpectancy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedCreator(){
        // Returns the OnThisDayEvents singleton as object, so callers must cast before using it.
        return OnThisDayEvents.Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ResetDistributedCreator(object target){
        // Reads Days from an OnThisDayEvent target as a double.
        return ((OnThisDayEvent)target).Days;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CalendarDescriptor IncludeDistributedCreator(object target){
        // The return type is CalendarDescriptor, so the result can go straight into
        // PrepareDistributedIdentifier and DestroyDistributedIdentifier, which both take that
        // type.
        return ((WebReportSettings)target).CalendarDescriptor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryDistributedCreator(object target){
        return ((OnThisDayEvent)target).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectDistributedCreator(object target){
        // From here through SetDistributedCreator the methods come in nine adjacent pairs with
        // matching names: a Settings flag getter followed by a parameterless Resources getter. For
        // example, ConnectDistributedCreator reads Reports_DistinctivePeopleMoreThanFourChildren
        // and TestDistributedCreator returns Reports_MoreThan4Children.
        return ((Settings)target).Reports_DistinctivePeopleMoreThanFourChildren;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestDistributedCreator(){
        return Resources.Reports_MoreThan4Children;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DisableDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleDiedUnderTen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedCreator(){
        return Resources.Reports_ChildrenDiedUnder10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleDiedOver80;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedCreator(){
        return Resources.Reports_PeopleDiedOver80;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VisitDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleParentsUnder18;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedCreator(){
        return Resources.Reports_ParentsUnder18;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SearchDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleParentsOver40;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedCreator(){
        return Resources.Reports_ParentsOver40;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ComputeDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleMarriedUnder18;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedCreator(){
        return Resources.Reports_MarriedUnder18;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleMarriedOver40;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDistributedCreator(){
        return Resources.Reports_MarriedOver40;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleMoreThanTwoSpouses;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedCreator(){
        return Resources.Reports_MoreThan2Spouses;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutDistributedCreator(object target){
        return ((Settings)target).Reports_DistinctivePeopleTwins;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedCreator(){
        return Resources.Reports_PeopleBornOnSameDayAsASibling;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartDistributedCreator(object text){
        // Null, "" and whitespace-only text such as "  \t" all give true. This differs from
        // ReadDistributedCreator, where "  " gives false. A non-null argument that is not a string
        // throws InvalidCastException.
        return string.IsNullOrWhiteSpace((string) text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedCreator(object target){
        // Returns the Person's Story as object.
        return ((Person)target).Story;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewDistributedCreator(object source){
        // Passes source to StoryRichText.GetAllText without any cast, so what the argument must be
        // is decided by that helper.
        return StoryRichText.GetAllText(source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadDistributedCreator(object text){
        // Only null and "" give true here; a whitespace-only string such as "   " gives false.
        return string.IsNullOrEmpty((string) text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapDistributedCreator(object target){
        // These five flags (pictures, birth date and place, death date and place) are separate
        // Settings properties, each read independently.
        return ((Settings)target).Reports_RelativesShowPictures;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ManageDistributedCreator(object target){
        return ((Settings)target).Reports_RelativesShowBirthDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RemoveDistributedCreator(object target){
        return ((Settings)target).Reports_RelativesShowBirthPlace;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyDistributedCreator(object target){
        return ((Settings)target).Reports_RelativesShowDeathDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LoginDistributedCreator(object target){
        return ((Settings)target).Reports_RelativesShowDeathPlace;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteDistributedCreator(){
        // The parameterless getters through InvokeDistributedCreator each return one Resources
        // string, read at call time.
        return Resources.Reports_Image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckDistributedCreator(){
        return Resources.Reports_RelationshipToCurrentPerson;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateDistributedCreator(){
        return Resources.Reports_BirthDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedCreator(){
        return Resources.Reports_BirthPlace;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedCreator(){
        return Resources.Reports_DeathDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedCreator(){
        return Resources.Reports_DeathPlace;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeDistributedCreator(){
        return Resources.Reports_WitnessesToEventsInvolving;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedCreator(object target){
        // Casts the target to Name and returns FullNamesFullSurname.
        return ((Name)target).FullNamesFullSurname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedCreator(object format,object arg0,object arg1){
        // Formats with exactly two arguments: the format "{0} ({1})" with "Ann" and "1900" gives
        // "Ann (1900)". A placeholder {2} throws FormatException, a null format throws
        // ArgumentNullException, and null arguments render as empty text.
        return string.Format((string) format,arg0,arg1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertDistributedCreator(){
        return Resources.Reports_EventsWitnessedBy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetDistributedIdentifier(){
        return Resources.Reports_Witness;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedIdentifier(CalendarDescriptor task){
        // Passes the descriptor to Licensing.CalendarConverters.GetConverter and returns the
        // result as object. DefineDistributedIdentifier expects a CalendarConverterBase target.
        return Licensing.CalendarConverters.GetConverter(task);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ChangeDistributedIdentifier(object target){
        // Returns the int Reports_CalendarYear setting unchanged.
        return ((Settings)target).Reports_CalendarYear;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DefineDistributedIdentifier(object target){
        // Calls WriteGenericPublisher on a CalendarConverterBase target and returns its int
        // result.
        return ((CalendarConverterBase)target).WriteGenericPublisher();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteDistributedIdentifier(object target){
        return ((Settings)target).Reports_BirthdayCalendarShowBirthdays;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PatchDistributedIdentifier(object target){
        return ((Settings)target).Reports_BirthdayCalendarShowMarriages;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopDistributedIdentifier(object target){
        // The target must be a FamilyTreeData, such as the instance returned by the accessor
        // above. Family is read at call time, so it follows the current family.
        return ((FamilyTreeData)target).Family;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedIdentifier(object target){
        // Reads FamilyProperties from a DataCollection target.
        return ((DataCollection)target).FamilyProperties;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PostDistributedIdentifier(object target){
        // HasFamilyCrest on the family data and Reports_ShowFamilyCrest in Settings are read by
        // separate forwarders; neither method combines the two.
        return ((FamilyProperties)target).HasFamilyCrest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CompareDistributedIdentifier(object target){
        return ((Settings)target).Reports_ShowFamilyCrest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallDistributedIdentifier(object target){
        // Returns the FamilyCrest member of a FamilyProperties target as object.
        return ((FamilyProperties)target).FamilyCrest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDistributedIdentifier(object target){
        // Returns FullyQualifiedPath from a PackagedFile target.
        return ((PackagedFile)target).FullyQualifiedPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedIdentifier(object target){
        // The CalendarItem forwarders (Tag, FindResolver, Person, Spouse, Place) each cast the
        // target to CalendarItem.
        return ((CalendarItem) target).Tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PublishDistributedIdentifier(object left,object right){
        // Uses string equality, which is ordinal and case-sensitive: "A" and "a" give false, two
        // nulls give true, and null against "" gives false.
        return (string) left == (string) right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double AddDistributedIdentifier(object target){
        // Calls FindResolver on a CalendarItem target and returns its double result.
        return ((CalendarItem) target).FindResolver();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double InsertDistributedIdentifier(object target){
        // Returns Years from an Age target as a double.
        return ((Age)target).Years;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedIdentifier(object format,object arg0){
        // One-argument format: "{0} years" with 42 gives "42 years", and a {1} placeholder throws
        // FormatException.
        return string.Format((string) format,arg0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedIdentifier(object target){
        return ((CalendarItem) target).Person;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedIdentifier(object target){
        // Returns FirstNameSurname, a different member from the FullNamesFullSurname read by
        // CountDistributedCreator.
        return ((Name)target).FirstNameSurname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneDistributedIdentifier(object path){
        // For @"C:\Reports\crest.png" this returns "crest.png". A null path returns null, and a
        // path ending in a separator returns "".
        return Path.GetFileName((string) path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableDistributedIdentifier(object target){
        return ((CalendarItem) target).Spouse;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartDistributedIdentifier(object name){
        // Uses the string-to-XName conversion: "item" becomes a local name with no namespace,
        // "{urn:x}item" puts item in namespace urn:x, and null gives null.
        return (XName) (string) name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeDistributedIdentifier(object path){
        // For @"C:\Reports\crest.png" this returns @"C:\Reports", and a root path such as @"C:\"
        // returns null.
        return Path.GetDirectoryName((string) path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedIdentifier(object path){
        // For @"C:\Reports\crest.png" this returns "crest".
        return Path.GetFileNameWithoutExtension((string) path);
        }

        /// <summary>
        /// AddFirst inserts the content ahead of any existing children of the container, which must
        /// be an XContainer such as an XElement or XDocument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListDistributedIdentifier(object container,object content){
        ((XContainer) container).AddFirst(content);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Date DestroyDistributedIdentifier(CalendarDescriptor descriptor,double fixedDate,int y,int m,int d){
        // All five values are passed to CalendarDateHelpers.Add unchanged; any range checks on y,
        // m and d happen there.
        return CalendarDateHelpers.Add(descriptor,fixedDate,y,m,d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PopDistributedIdentifier(object target){
        // Reads Reports_BirthdayCalendarShowDeaths, a separate flag from the birthday and marriage
        // flags above.
        return ((Settings)target).Reports_BirthdayCalendarShowDeaths;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedIdentifier(){
        return Resources.Reports_YearsSinceEvent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeDistributedIdentifier(){
        // Returns LocalizationManager.CurrentUICulture boxed as object.
        return LocalizationManager.CurrentUICulture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ViewDistributedIdentifier(object key){
        // Casts the key to string and looks it up through
        // LocalizationManager.GetStringWithFallBack.
        return LocalizationManager.GetStringWithFallBack((string) key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedIdentifier(object target){
        return ((CalendarItem) target).Place;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindDistributedIdentifier(object target){
        // Reads Reports_MarriageListShowChildren; the swap-order flag below is read separately.
        return ((Settings)target).Reports_MarriageListShowChildren;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateDistributedIdentifier(object target){
        return ((Settings)target).Reports_MarriageListSwapOrder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedIdentifier(){
        return Resources.SpousePartner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedIdentifier(){
        return Resources.Reports_MarriageDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedIdentifier(){
        return Resources.Reports_MarriagePlace;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedIdentifier(object target){
        // Returns RelationTo from a Relationship target.
        return ((Relationship)target).RelationTo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryDistributedIdentifier(object target){
        // Returns ReportTitle from a WebReportSettings target.
        return ((WebReportSettings)target).ReportTitle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectDistributedIdentifier(object text){
        // "Tree" gives 4, and a null text throws NullReferenceException.
        return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestDistributedIdentifier(object text,int startIndex){
        // Keeps the first startIndex characters, so "Family Tree" with 6 gives "Family". If
        // startIndex equals the length, the whole string comes back; a negative value or one
        // greater than the length throws ArgumentOutOfRangeException.
        return ((string) text).Remove(startIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableDistributedIdentifier(object target){
        // Calls GetReportHeading on a WebReportSettings target.
        return ((WebReportSettings)target).GetReportHeading();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectDistributedIdentifier(object target){
        // Returns the Reports_ShowDate flag from the Settings target.
        return ((Settings)target).Reports_ShowDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedIdentifier(){
        return Resources.Printing_Footer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedIdentifier(){
        return Resources.Printing_Copyright;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime VisitDistributedIdentifier(){
        // Returns local time (Kind Local), and each call takes a fresh reading, so two calls made
        // during one export can differ.
        return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetDistributedIdentifier(object target){
        // Reads Reports_ToDoListShowNotes from the Settings target.
        return ((Settings)target).Reports_ToDoListShowNotes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedIdentifier(){
        // The last two methods return the Reports_Summary and Reports_Priority resource strings,
        // read at call time.
        return Resources.Reports_Summary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedIdentifier(){
        return Resources.Reports_Priority;
        }
    }
}
