/*
 * Collects static one-line helpers. Each takes its inputs as object, casts them to a concrete
 * settings, task, media, person, culture or DNA type, and returns one property, one localized
 * resource string, or the result of one library or helper call. No helper keeps state or calls
 * another, so they can be used in any order, and each result is read from its argument or a static
 * property at the moment of the call. Every helper is marked NoInlining, so the JIT keeps each as
 * its own call instead of folding its body into callers. A wrong argument type fails at the cast
 * with InvalidCastException, and a null argument to any helper that reads or sets a member of it
 * ends in a NullReferenceException.
 */
using System;
using System.Globalization;
using Telvozo.States;
using Microsoft.CSharp.RuntimeBinder;

namespace MyFamilyTree.Serialization
{
  internal partial class WebReportExporter
  {
    /// <summary>
    /// Reads the to-do list sort order from a Settings object. The return type is the enum itself
    /// rather than object, so callers get the typed value with no cast back.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.ToDoListColumnSort ComputeDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_ToDoListSortOrder;
    }

    /// <summary>
    /// Returns the Settings flag for descending places sorting as a plain bool. Passing any object
    /// that is not a Settings, such as a Task, throws InvalidCastException at the cast before the
    /// property is read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool PushDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesSortDescending;
    }

    /// <summary>
    /// Returns the task's summary typed as object, whatever its declared type, so a caller that
    /// needs a string must cast the result back. A null summary is passed through unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RunDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.Task)a).TaskSummary;
    }

    /// <summary>
    /// Returns the task's description typed as object. Nothing here replaces null with an empty
    /// value, so callers building report text must handle a missing description themselves.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object FillDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.Task)a).TaskDescription;
    }

    /// <summary>
    /// Priority and status come back as their own enum types, not as object, so they can be
    /// compared or switched on without unboxing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.TaskPriority PrintDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.Task)a).TaskPriority;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.TaskStatus SelectDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.Task)a).TaskStatus;
    }

    /// <summary>
    /// Returns one localized resource string typed as object. Nothing here caches it: each call
    /// reads the static resource property afresh, and the same holds for every resource reader
    /// below that takes no arguments.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object LogoutDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Preview;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SetDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Properties;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object StartDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Tags;
    }

    /// <summary>
    /// Returns the Properties object of a PackagedFile. The title, description and place readers
    /// below cast to PackagedFileProperties, not PackagedFile, so passing them the file itself
    /// fails the cast.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ResolveDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFile)a).Properties;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object NewDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_FileName;
    }

    /// <summary>
    /// Stores b as the ContextEvent's Property. The string cast accepts null, so a null b clears
    /// the property, but a non-string b such as a boxed number 5 throws InvalidCastException rather
    /// than being turned into "5".
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ReadDistributedIdentifier(object a, object b)
    {
      ((WebReportExporter.ContextEvent)a).Property = (string)b;
    }

    /// <summary>
    /// Returns the packaged file's name typed as object; the value is handed back as read, with no
    /// trimming or path handling here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object MapDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFile)a).FileName;
    }

    /// <summary>
    /// Stores b as the ContextEvent's Content under the same cast rule as
    /// ReadDistributedIdentifier: null is accepted, while any non-string value throws.
    /// RevertDistributedIdentifier reads the same Content property back.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ManageDistributedIdentifier(object a, object b)
    {
      ((WebReportExporter.ContextEvent)a).Content = (string)b;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RemoveDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Title;
    }

    /// <summary>
    /// Reads Title from a PackagedFileProperties object. It shares that argument type with
    /// WriteDistributedIdentifier and RateDistributedIdentifier, which read Description and Place
    /// from it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object VerifyDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Title;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object LoginDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Description;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object WriteDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Description;
    }

    /// <summary>
    /// Returns the packaged file's Type as its enum type, which lets a caller branch on the kind of
    /// file without an unbox step.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.PackagedFileType CheckDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFile)a).Type;
    }

    /// <summary>
    /// Reads Place from a PackagedFileProperties object and returns it typed as object, whatever
    /// its declared type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RateDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Place;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object InstantiateDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Rating;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ForgotDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Size;
    }

    /// <summary>
    /// Size is returned typed as object, so a numeric size arrives boxed and no formatting or unit
    /// conversion happens here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CalculateDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFile)a).Size;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object InvokeDistributedIdentifier()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Dimensions;
    }

    /// <summary>
    /// Dimensions is returned typed as object as read from the file, with no formatting applied.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CountDistributedIdentifier(object a)
    {
      return ((Telvozo.MyFamilyTree.PackagedFile)a).Dimensions;
    }

    /// <summary>
    /// Reads back the Property last set on a ContextEvent, for example by
    /// ReadDistributedIdentifier.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RegisterDistributedIdentifier(object a)
    {
      return ((WebReportExporter.ContextEvent)a).Property;
    }

    /// <summary>
    /// Reads back the ContextEvent's Content, the property that ManageDistributedIdentifier sets.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RevertDistributedIdentifier(object a)
    {
      return ((WebReportExporter.ContextEvent)a).Content;
    }
    
    /// <summary>
    /// Hands the object to PackagedFile.ResolveInterceptor uncast and returns its bool. Because no
    /// cast happens here, an argument of the wrong type or null does not fail in this method, and
    /// its handling is left to ResolveInterceptor.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool AssetDistributedConnection(object a)
    {
      return Telvozo.MyFamilyTree.PackagedFile.ResolveInterceptor(a);
    }

    /// <summary>
    /// Reads the Ahnentafel show-photos flag from Settings; its cast and null behaviour match the
    /// other Settings readers.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool PrepareDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_AhnentafelShowPhotos;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ChangeDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Generation;
    }

    /// <summary>
    /// string.Concat(object, object, object) turns each argument into text with ToString and treats
    /// null as empty. For example, ("Gen", null, 3) gives "Gen3". The new string is returned typed
    /// as object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object DefineDistributedConnection(object a, object b, object c)
    {
      return string.Concat(a, b, c);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object DeleteDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
    }

    /// <summary>
    /// Reads Id through the ObjectBase cast, so an instance of any class derived from ObjectBase
    /// passes, and the Id is returned typed as object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object PatchDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.ObjectBase)a).Id;
    }

    /// <summary>
    /// Two-argument form of the same concatenation: ("#", 12) yields "#12", and (null, null) yields
    /// the empty string rather than null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object StopDistributedConnection(object a, object b)
    {
      return string.Concat(a, b);
    }

    /// <summary>
    /// Empties the Person list in place. Count drops to 0 while the capacity is kept, and every
    /// holder of the same list reference sees it empty afterwards, so callers still iterating it
    /// would get an exception on their next step.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ConcatDistributedConnection(object a)
    {
      ((System.Collections.Generic.List<Telvozo.MyFamilyTree.Person>)a).Clear();
    }

    /// <summary>
    /// Returns the Ahnentafel generation count exactly as stored, as an int. No range check or
    /// clamping happens here, so zero or negative values reach the caller unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int PostDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_AhnentafelNumberOfGenerations;
    }

    /// <summary>
    /// The resolved and unresolved places flags are read separately, so both, either or neither can
    /// be true; this helper reads only the resolved one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool CompareDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesResolved;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool CallDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesUnresolved;
    }

    /// <summary>
    /// Returns the places sort column as its enum type; the sort direction is a separate flag read
    /// by PushDistributedIdentifier.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.PlacesColumnSort CreateDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesSortOrder;
    }

    /// <summary>
    /// Returns the places grouping choice from Settings as its enum type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.PlacesGroup InterruptDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PlacesGroup;
    }

    /// <summary>
    /// Unlike the Settings readers, this calls a method on a WebReportSettings object instead of
    /// reading a property, so SetupReg runs again on each call and its bool result is returned as
    /// is.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool PublishDistributedConnection(object a)
    {
      return ((Telvozo.Services.WebReportSettings)a).SetupReg();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object AddDistributedConnection(object a)
    {
      // The object is passed to the licensing helper uncast, so any type checks are left to
      // LocalizedText.
      return Licensing.DefiniteArticleText.LocalizedText(a);
    }

    /// <summary>
    /// Returns the person's Biology typed as object, as read, with null passed through unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object InsertDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Person)a).Biology;
    }

    /// <summary>
    /// Reads Gender from a Biology object. A Person passed directly fails the cast, so a caller
    /// holding a Person needs its Biology object first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.Gender CalcDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Biology)a).Gender;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object OrderDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_Of;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CancelDistributedConnection(Telvozo.MyFamilyTree.Gender last, object a)
    {
      // The gender value is passed by value and goes first, ahead of the object, matching the
      // OfX parameter order.
      return Licensing.DefiniteArticleText.OfX(last, a);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CloneDistributedConnection(object a)
    {
      // This forwards the object to the licensing helper OnDate without changing it.
      return Licensing.DefiniteArticleText.OnDate(a);
    }

    /// <summary>
    /// Returns the people-list show-pictures flag. This and the Settings readers after it each
    /// return one people-list column flag as a bool, with the same cast and null behaviour as the
    /// other Settings readers.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool EnableDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowPictures;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool RestartDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowBirthDate;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool AwakeDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowBirthPlace;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool MoveDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowDeathDate;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ListDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowDeathPlace;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool DestroyDistributedConnection(object a)
    {
      // The first-marriage date and place flags are read independently, so a report can show
      // either column without the other.
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowFirstMarriageDate;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool PopDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListShowFirstMarriagePlace;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ExcludeDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_FirstMarriageDate;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CustomizeDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_FirstMarriagePlace;
    }

    /// <summary>
    /// Returns the people-list sort column as its enum type. InitDistributedConnection supplies the
    /// direction, so a full people-list sort takes both values.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Telvozo.MyFamilyTree.PeopleListColumnSort ViewDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListSortOrder;
    }

    /// <summary>
    /// Returns the people-list descending flag: true means descending, false means ascending.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool InitDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_PeopleListSortDescending;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object FindDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Count;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object UpdateDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Males;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ValidateDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Females;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ReflectDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Earliest;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ResetDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MostRecent;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object IncludeDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Type;
    }

    /// <summary>
    /// Returns the DataCollection's AuthorCollection typed as object. The collection is not copied
    /// here, so a caller gets whatever AuthorCollection returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object QueryDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.DataCollection)a).AuthorCollection;
    }

    /// <summary>
    /// Returns the culture's Name. For the invariant culture this is the empty string, and for a
    /// specific culture it is a tag such as "en-US".
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ConnectDistributedConnection(object a)
    {
      return ((CultureInfo)a).Name;
    }

    /// <summary>
    /// string.Contains(string) is an ordinal, case-sensitive test: "en-US" contains "US" but not
    /// "us". A null b throws ArgumentNullException, and a null a throws NullReferenceException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool TestDistributedConnection(object a, object b)
    {
      return ((string)a).Contains((string)b);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object DisableDistributedConnection(object a, object b)
    {
      // This forwards both values, in order, to RelationshipTermFormatter.FormatSelf.
      return RelationshipTermFormatter.FormatSelf(a, b);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CollectDistributedConnection(object a, object b)
    {
      // This forwards both values, in order, to RelationshipTermFormatter.FormatSpouse.
      return RelationshipTermFormatter.FormatSpouse(a, b);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object FlushDistributedConnection(Messages.CRCounts info, Messages.CRCounts result, Messages.CRCounts state, Messages.CRCounts last2, object a, object b)
    {
      // The four message arguments are passed in the same order they are received. Swapping them
      // would change which message goes in which slot of FormatRelationship.
      return RelationshipTermFormatter.FormatRelationship(info, result, state, last2, a, b);
    }

    /// <summary>
    /// Returns the localized not-related text as object, read from the resources at each call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SortDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.RelationshipCalculator_NotRelated;
    }

    /// <summary>
    /// Returns the person's YearOfBirth typed as object, exactly as read, with no range check or
    /// formatting here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object VisitDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.Person)a).YearOfBirth;
    }

    /// <summary>
    /// ToLower with no argument follows the current culture's casing rules, so the result can vary
    /// by culture: under Turkish culture "I" becomes a dotless "ı". A null a throws
    /// NullReferenceException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetDistributedConnection(object a)
    {
      return ((string)a).ToLower();
    }

    /// <summary>
    /// Maps an int token to a RuntimeTypeHandle through DispatcherStubMap.LoginFailureUtils.
    /// SetupDistributedConnection turns such a handle into a Type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle SearchDistributedConnection(int token)
    {
      return Telvozo.Maps.DispatcherStubMap.LoginFailureUtils(token);
    }

    /// <summary>
    /// Type.GetTypeFromHandle returns the Type object that corresponds to the given handle.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Type SetupDistributedConnection(RuntimeTypeHandle a)
    {
      return Type.GetTypeFromHandle(a);
    }

    /// <summary>
    /// Builds one argument descriptor for the C# runtime binder from the flags and a name. b must
    /// be a string or null, and a null name is used for an argument passed by position rather than
    /// by name.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ComputeDistributedConnection(CSharpArgumentInfoFlags a, object b)
    {
      return Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(a, (string)b);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object PushDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_MitochondrialDNA;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RunDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_TestName;
    }

    /// <summary>
    /// Reads the DNA test's Name; PrintDistributedConnection's caption goes with the description
    /// that SelectDistributedConnection reads from the same DNATest.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object FillDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.DNATest)a).Name;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object PrintDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_TestDescription;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SelectDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.DNATest)a).Description;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object LogoutDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Haplogroup;
    }

    /// <summary>
    /// Reads Haplogroup from an MtDNA object. PatchDistributedReader reads a Haplogroup of the same
    /// name from YDNA, but the two casts differ, so each accepts only its own type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SetDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.MtDNA)a).Haplogroup;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object StartDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Region;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ResolveDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_HVR1;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object NewDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_HVR2;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ReadDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_CodingRegion;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object MapDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_DifferencesFrom;
    }

    /// <summary>
    /// Reads ReferenceSample from MtDNA, typed as object, with null passed through unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ManageDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.MtDNA)a).ReferenceSample;
    }

    /// <summary>
    /// Returns the MtDNA FullSequence as stored, typed as object; its length is not limited or
    /// checked here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RemoveDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.MtDNA)a).FullSequence;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object VerifyDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_FullSequence;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object LoginDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_AutosomalDNA;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object WriteDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_SingleNucleotidePolymorphisms;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CheckDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_RSID;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RateDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Chromosome;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object InstantiateDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Position;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ForgotDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Genotype;
    }

    /// <summary>
    /// Reads the RSID of an AtDNASNP. This reader and the three after it share that argument type
    /// and return RSID, Chromosome, Position and Genotype, each typed as object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CalculateDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.AtDNASNP)a).RSID;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object InvokeDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.AtDNASNP)a).Chromosome;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CountDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.AtDNASNP)a).Position;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RegisterDistributedConnection(object a)
    {
      return ((Telvozo.MyFamilyTree.AtDNASNP)a).Genotype;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object RevertDistributedConnection()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ShortTandemRepeats;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object AssetDistributedReader()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Marker;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object PrepareDistributedReader()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Repeats;
    }

    /// <summary>
    /// Reads Marker from an AtDNASTR object; DefineDistributedReader reads Repeats from the same
    /// type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ChangeDistributedReader(object a)
    {
      return ((Telvozo.MyFamilyTree.AtDNASTR)a).Marker;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object DefineDistributedReader(object a)
    {
      // Repeats is returned typed as object, so a numeric repeat count arrives boxed.
      return ((Telvozo.MyFamilyTree.AtDNASTR)a).Repeats;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object DeleteDistributedReader()
    {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_YChromosomeDNA;
    }

    /// <summary>
    /// Reads the Y-DNA Haplogroup. An MtDNA object passed here fails the cast even though it also
    /// has a Haplogroup.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object PatchDistributedReader(object a)
    {
      return ((Telvozo.MyFamilyTree.YDNA)a).Haplogroup;
    }

    /// <summary>
    /// YDNASNP is its own type, so an AtDNASNP passed to this reader or the two after it fails the
    /// cast, even though both types expose RSID, Chromosome and Position.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object StopDistributedReader(object a)
    {
      return ((Telvozo.MyFamilyTree.YDNASNP)a).RSID;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ConcatDistributedReader(object a)
    {
      return ((Telvozo.MyFamilyTree.YDNASNP)a).Chromosome;
    }

    /// <summary>
    /// Returns the Y-DNA SNP Position typed as object, as read, with no range check.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object PostDistributedReader(object a)
    {
      return ((Telvozo.MyFamilyTree.YDNASNP)a).Position;
    }
  }
}
