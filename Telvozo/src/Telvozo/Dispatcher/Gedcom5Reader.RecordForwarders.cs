using System;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CalcDistributedExporter() { ReflectSetter(); }

        /// <summary>
        /// Each string setter below casts value with (string), so a null value stores null and a
        /// non-string throws InvalidCastException before the property is touched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void OrderDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.FamilyProperties)target).Destination = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CancelDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.FamilyProperties)target).LanguageOfText = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CloneDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.FamilyProperties)target).Title = (string)value; }

        /// <summary>
        /// The value must be a Photo or null; any other type throws on the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void EnableDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.FamilyProperties)target).FamilyCrest = (Telvozo.MyFamilyTree.Photo)value; }

        /// <summary>
        /// Reads the localized text at call time, so it follows the current UI culture of the
        /// thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object RestartDistributedExporter() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileNotFound; }

        /// <summary>
        /// Both arguments are cast to string first, so a non-string format throws
        /// InvalidCastException. A null format makes string.Format throw ArgumentNullException. A
        /// null argument formats as an empty string, so "Missing {0}" with null gives "Missing ".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object AwakeDistributedExporter(object format, object argument) { return string.Format((string)format, argument); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void MoveDistributedExporter() { SetupSetter(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object ListDistributedExporter(object target) { return ((Telvozo.MyFamilyTree.Person)target).Biology; }

        /// <summary>
        /// The gender is passed as a typed enum value, so no cast of value can fail here; only the
        /// target cast can.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void DestroyDistributedExporter(object target, Telvozo.MyFamilyTree.Gender value) { ((Telvozo.MyFamilyTree.Biology)target).Gender = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object PopDistributedExporter(object target) { return ((Telvozo.MyFamilyTree.Person)target).Facts; }

        /// <summary>
        /// Fills the given fact collection with its defaults; target must be a FactCollection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ExcludeDistributedExporter(object target) { ((Telvozo.MyFamilyTree.FactCollection)target).AddDefaultFacts(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object CustomizeDistributedExporter(object target) { return ((Telvozo.Authentication.GedcomLineBase)target).DefineSchema(); }

        /// <summary>
        /// Writes the Id on the shared base type, so this works for any record deriving from
        /// ObjectBase.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ViewDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.ObjectBase)target).Id = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object InitDistributedExporter(object target) { return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomRestrictionNotice(target); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void FindDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Person)target).Privacy = (Telvozo.MyFamilyTree.Privacy)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object UpdateDistributedExporter(object target) { return ((Telvozo.MyFamilyTree.Person)target).Names; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static Telvozo.MyFamilyTree.Gender ValidateDistributedExporter(object target) { return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomGender(target); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object ReflectDistributedExporter(object target, object value) { return DefineSetter(target, value); }

        /// <summary>
        /// IsPrimary here belongs to Fact; the Author flag of the same name is set elsewhere.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ResetDistributedExporter(object target, bool value) { ((Telvozo.MyFamilyTree.Fact)target).IsPrimary = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void IncludeDistributedExporter(object target, bool value) { ((Telvozo.MyFamilyTree.Person)target).IsLiving = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void QueryDistributedExporter(object target, object value) { CustomizeSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ConnectDistributedExporter(object target, object value) { FillSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object TestDistributedExporter(object target, object value) { return DefineSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void DisableDistributedExporter(object target, object value) { NewSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CollectDistributedExporter(object target, object value) { ConnectSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object FlushDistributedExporter(object target) { return ((Telvozo.MyFamilyTree.Person)target).LDSFacts; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object SortDistributedExporter(object target, object value) { return ExcludeSetter(target, value); }

        /// <summary>
        /// Hair colour, left eye and right eye are stored in separate fields, so each needs its own
        /// setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void VisitDistributedExporter(object target, Telvozo.MyFamilyTree.HairColor value) { ((Telvozo.MyFamilyTree.Biology)target).HairColor = value; }

        /// <summary>
        /// Sets only the left eye; the right eye keeps its old value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void GetDistributedExporter(object target, Telvozo.MyFamilyTree.EyeColor value) { ((Telvozo.MyFamilyTree.Biology)target).LeftEyeColor = value; }

        /// <summary>
        /// Sets only the right eye; the left eye keeps its old value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SearchDistributedExporter(object target, Telvozo.MyFamilyTree.EyeColor value) { ((Telvozo.MyFamilyTree.Biology)target).RightEyeColor = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SetupDistributedExporter(object target, Telvozo.MyFamilyTree.BloodGroup value) { ((Telvozo.MyFamilyTree.Biology)target).BloodGroup = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ComputeDistributedExporter(object target, object value) { InterruptSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void PushDistributedExporter(object target, object value) { ReadSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void RunDistributedExporter(object target, object value) { CancelSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static bool FillDistributedExporter(object target) { return ((Telvozo.Authentication.GedcomLineBase)target).ReadSchema(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object PrintDistributedExporter(object target) { return ((Telvozo.MyFamilyTree.Name)target).FullNamesFullSurname; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SelectDistributedExporter(object target, Telvozo.MyFamilyTree.NameType value) { ((Telvozo.MyFamilyTree.Name)target).NameType = value; }

        /// <summary>
        /// Reads the localized text at call time, so it follows the current UI culture of the
        /// thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object LogoutDistributedExporter() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Alias; }

        /// <summary>
        /// Sets RecordIdentifier on any ObjectBase, which is a separate field from Id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SetDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.ObjectBase)target).RecordIdentifier = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void StartDistributedExporter(object target, object value) { SetSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ResolveDistributedExporter(object target, object value) { InitSetter(target, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object NewDistributedExporter(object target) { return ((Telvozo.MyFamilyTree.Person)target).Citations; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object ReadDistributedExporter(object target) { return CalcSetter(target); }

        /// <summary>
        /// RecordFileNumber and AncestralFileNumber are distinct fields on Person and must not be
        /// swapped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void MapDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Person)target).RecordFileNumber = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ManageDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Person)target).AncestralFileNumber = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object RemoveDistributedExporter(object target) { return ((Telvozo.MyFamilyTree.Person)target).ContactAddress; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void VerifyDistributedExporter(object target) { RestartSetter(target); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void LoginDistributedExporter(object target) { AddSetter(target); }

        /// <summary>
        /// Text is cast and dereferenced, so a null text throws NullReferenceException. A null
        /// other just returns false. The comparison argument decides case and culture rules, so
        /// passing Ordinal versus OrdinalIgnoreCase changes whether "Smith" equals "SMITH".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static bool WriteDistributedExporter(object text, object other, StringComparison comparison) { return ((string)text).Equals((string)other, comparison); }

        /// <summary>
        /// Marks the person as an end of the tree; the flag is stored as given without checks here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CheckDistributedExporter(object target, bool value) { ((Telvozo.MyFamilyTree.Person)target).IsEndOfTree = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void RateDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Source)target).Author = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void InstantiateDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Source)target).Title = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ForgotDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Source)target).Abbreviation = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CalculateDistributedExporter(object target, object value) { RunSetter(target, value); }

        /// <summary>
        /// Target is a CallNumber, not a Source, even though it sits among the source setters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void InvokeDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.CallNumber)target).Number = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CountDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Source)target).Publisher = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void RegisterDistributedExporter(object target, object value) { ((Telvozo.MyFamilyTree.Source)target).Text = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void RevertDistributedExporter(object target, object value) { AwakeSetter(target, value); }

        /// <summary>
        /// Data, Tag and Level of a custom tag are each set as a plain string with no validation
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void AssetDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.CustomTag)target).Data = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void PrepareDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.CustomTag)target).Tag = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object ChangeDistributedPool(object target) { return ((Telvozo.Authentication.GedcomLineBase)target).RunSchema(); }

        /// <summary>
        /// Trim removes leading and trailing white space only, so "  Anna Maria  " becomes "Anna
        /// Maria". A null text throws NullReferenceException, and an all-space string becomes empty
        /// rather than null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object DefineDistributedPool(object text) { return ((string)text).Trim(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void DeleteDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.CustomTag)target).Level = int.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// Replaces the Facts reference of the CandidatePolicy itself, unlike the next helper,
        /// which passes the collection to CollectMap.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void PatchDistributedPool(object target, object value) { ((CandidatePolicy)target).Facts = (Telvozo.MyFamilyTree.FactCollection)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void StopDistributedPool(object target, object value) { ((CandidatePolicy)target).CollectMap((Telvozo.MyFamilyTree.FactCollection)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ConcatDistributedPool(object target, object value) { ((CandidatePolicy)target).Privacy = (Telvozo.MyFamilyTree.Privacy)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void PostDistributedPool(object target, object value) { ((CandidatePolicy)target).SearchMap((string)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CompareDistributedPool(object target, object value) { ((CandidatePolicy)target).GetMap((string)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CallDistributedPool(object target, object value) { ((CandidatePolicy)target).FlushMap((string)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CreateDistributedPool(object target) { VerifySetter(target); }

        /// <summary>
        /// Returns the Facts reference as stored, with no copy made here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object InterruptDistributedPool(object target) { return ((CandidatePolicy)target).Facts; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object PublishDistributedPool(object target) { return ((CandidatePolicy)target).CalculateMap(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object AddDistributedPool(object target) { return ((CandidatePolicy)target).Citations; }

        /// <summary>
        /// Returns the culture-independent format provider, so numbers and dates formatted with it
        /// look the same whatever the user's regional settings are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object InsertDistributedPool() { return System.Globalization.CultureInfo.InvariantCulture; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CalcDistributedPool(object target, bool value) { ((CandidatePolicy)target).ListMap(value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object OrderDistributedPool(object target) { return ((Telvozo.MyFamilyTree.Note)target).Text; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CancelDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.Note)target).Text = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object CloneDistributedPool(object target) { return ((Telvozo.MyFamilyTree.Note)target).Citations; }

        /// <summary>
        /// The value is a long passed straight through, so no boxing or casting of it occurs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void EnableDistributedPool(object target, long value) { ((Telvozo.Watchers.GedcomMediaObject)target).SetImportLine(value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void RestartDistributedPool(object target, object value) { ((Telvozo.Watchers.GedcomMediaObject)target).SetMediaFile((string)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void AwakeDistributedPool(object target, object value) { ((Telvozo.Watchers.GedcomMediaObject)target).SetMediaForm((string)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void MoveDistributedPool(object target, object value) { ((Telvozo.Watchers.GedcomMediaObject)target).SetMediaTitle((string)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ListDistributedPool(object target, object value) { ((Telvozo.Watchers.GedcomMediaObject)target).FileName = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void DestroyDistributedPool(object target, object value) { ((Telvozo.Watchers.GedcomMediaObject)target).SetLinkedObjectId((string)value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object PopDistributedPool(object target) { return ((Telvozo.Watchers.GedcomMediaObject)target).Citations; }

        /// <summary>
        /// Target is the citation collection and value the citation; a value of another type fails
        /// the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ExcludeDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.CitationCollection)target).Add((Telvozo.MyFamilyTree.Citation)value); }

        /// <summary>
        /// The media type is a typed enum value, so only the target cast can fail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CustomizeDistributedPool(object target, Telvozo.MyFamilyTree.SourceMediaType value) { ((Telvozo.Watchers.GedcomMediaObject)target).MediaType = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ViewDistributedPool(object target, object value) { ((Telvozo.Watchers.GedcomMediaObject)target).Description = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object InitDistributedPool(object target) { return ((Telvozo.Watchers.GedcomMediaObject)target).Description; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object FindDistributedPool(object target) { return ((Telvozo.Watchers.GedcomMediaObject)target).GetMediaTitle(); }

        /// <summary>
        /// Reads RecordIdentifier back from any ObjectBase; the result is returned as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object UpdateDistributedPool(object target) { return ((Telvozo.MyFamilyTree.ObjectBase)target).RecordIdentifier; }

        /// <summary>
        /// LastSaved is a DateTime, a value type, so the getter always returns a value and never
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static DateTime ValidateDistributedPool(object target) { return ((Telvozo.MyFamilyTree.ObjectBase)target).LastSaved; }

        /// <summary>
        /// LastSaved is written with the exact value passed, and its Kind is kept as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ReflectDistributedPool(object target, DateTime value) { ((Telvozo.MyFamilyTree.ObjectBase)target).LastSaved = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object ResetDistributedPool(object target) { return ((Telvozo.Watchers.GedcomMediaObject)target).FileName; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object IncludeDistributedPool(object target) { return ((Telvozo.MyFamilyTree.ObjectBaseWithNote)target).Notes; }

        /// <summary>
        /// Returns a long directly, so callers get no boxed object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static long QueryDistributedPool(object target) { return ((Telvozo.Watchers.GedcomMediaObject)target).GetImportLine(); }

        /// <summary>
        /// Passes all three arguments through unchanged and in the same order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ConnectDistributedPool(object first, object second, object third) { RemoveSetter(first, second, third); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void TestDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.Repository)target).Title = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object DisableDistributedPool(object target) { return ((Telvozo.MyFamilyTree.Repository)target).FullAddress; }

        /// <summary>
        /// IsPrimary here belongs to Author, not to Fact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void CollectDistributedPool(object target, bool value) { ((Telvozo.MyFamilyTree.Author)target).IsPrimary = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void FlushDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.Author)target).Name = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object SortDistributedPool(object target) { return ((Telvozo.MyFamilyTree.Author)target).FullAddress; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object VisitDistributedPool(object target) { return ((Telvozo.MyFamilyTree.Author)target).LanguagePreference; }

        /// <summary>
        /// Values must really be a string array; an object array holding strings still fails the
        /// cast with InvalidCastException. A null separator joins with nothing, and a null array
        /// throws ArgumentNullException. With separator ", " the values {"a","b"} give "a, b".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object GetDistributedPool(object separator, object values) { return string.Join((string)separator, (string[])values); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SearchDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.Author)target).LanguagePreference = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SetupDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.Author)target).RecordFileNumber = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object ComputeDistributedPool(object target) { return ((Telvozo.MyFamilyTree.DataCollection)target).AuthorCollection; }

        /// <summary>
        /// Submitter is stored as a plain string on the family properties.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void PushDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.FamilyProperties)target).Submitter = (string)value; }

        /// <summary>
        /// The temple code is a typed enum value, so only the target cast can fail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void RunDistributedPool(object target, Telvozo.MyFamilyTree.LDSTempleCode value) { ((Telvozo.MyFamilyTree.FamilyProperties)target).TempleCode = value; }

        /// <summary>
        /// ToUpperInvariant uses the invariant culture, so the result does not depend on the user's
        /// locale. For example "smith" becomes "SMITH" on every machine. A null text throws
        /// NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static object FillDistributedPool(object text) { return ((string)text).ToUpperInvariant(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void PrintDistributedPool(object target, bool value) { ((Telvozo.MyFamilyTree.FamilyProperties)target).IsTempleReady = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SelectDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.Task)target).TaskDescription = (string)value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void LogoutDistributedPool(object target, object value) { ((Telvozo.MyFamilyTree.Task)target).TaskSummary = (string)value; }

        /// <summary>
        /// Status and priority are typed enum values, so only the target cast can fail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void SetDistributedPool(object target, Telvozo.MyFamilyTree.TaskStatus value) { ((Telvozo.MyFamilyTree.Task)target).TaskStatus = value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void StartDistributedPool(object target, Telvozo.MyFamilyTree.TaskPriority value) { ((Telvozo.MyFamilyTree.Task)target).TaskPriority = value; }

        /// <summary>
        /// Target must be a Dictionary&lt;string, string&gt;, otherwise the cast throws. Clear
        /// empties it in place, so every holder of the same instance sees it empty afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] // prevent the method from being optimized
        internal static void ResolveDistributedPool(object target) { ((System.Collections.Generic.Dictionary<string, string>)target).Clear(); }
    }
}
