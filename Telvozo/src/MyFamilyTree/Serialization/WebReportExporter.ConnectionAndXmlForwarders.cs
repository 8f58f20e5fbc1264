/*
 * Forwards single calls from the report export code to report settings, family model objects,
 * localized resources, LINQ to XML, XmlWriter, GDI+ image saving and file helpers, with one static
 * method per call so callers can pass everything as Object. Each method casts its Object arguments
 * to the exact type it needs, so a wrong type throws InvalidCastException. A null argument passes
 * the cast and throws NullReferenceException wherever the forwarder then calls a member on it.
 * Every method is marked NoInlining, so each stays a separate call frame. The methods share no
 * state, and the three report builders are instance methods because they go through ReportTwin on
 * this exporter.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Printing;
using Telvozo.Services;
using Telvozo.MyFamilyTree;
using System.Globalization;

namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        /// <summary>
        /// The argument must be a WebReportSettings or a subclass, and the bool comes straight from
        /// ConcatHelper with nothing added. StartDistributedWatcher, ReadDistributedWatcher and
        /// ManageDistributedWatcher follow the same pattern for MapHelper, CountHelper and
        /// DisableHelper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool GetDistributedWatcher(Object a) { return ((Telvozo.Services.WebReportSettings)a).ConcatHelper(); }
        /// <summary>
        /// Returns IsPrinting as a typed bool rather than Object, so this path does no boxing,
        /// unlike the Object-returning forwarders further down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool SearchDistributedWatcher(Object a) { return ((Telvozo.Services.WebReportSettings)a).IsPrinting; }
        /// <summary>
        /// Width and height (next line) come back as double. Formatting them with the invariant
        /// culture from PushDistributedWatcher keeps the output stable: a width of 793.7 prints as
        /// 793.7 even when the user's locale uses a comma decimal separator.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static double SetupDistributedWatcher(Object a) { return ((Telvozo.Services.WebReportSettings)a).GetWidth(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static double ComputeDistributedWatcher(Object a) { return ((Telvozo.Services.WebReportSettings)a).GetHeight(); }
        /// <summary>
        /// Supplies the invariant culture as the IFormatProvider for FillDistributedWatcher. With
        /// it, 1234.5 formats as 1234.5 rather than 1234,5, whatever culture the thread runs under.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PushDistributedWatcher() { return CultureInfo.InvariantCulture; }
        /// <summary>
        /// Passes the Int32 unchanged to CustomerCustomer.DeleteGenericInitializer and returns that
        /// call's result as Object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RunDistributedWatcher(Int32 info_Y) { return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y); }
        /// <summary>
        /// Composite formatting with an explicit provider, where b is the format string and c is
        /// the argument array. Each {n} must index into c, so "{0}x{1}" with 800 and 600 gives
        /// "800x600", while "{2}" with two items throws FormatException. A null b throws
        /// ArgumentNullException, and a null provider falls back to the current culture.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object FillDistributedWatcher(Object a, Object b, Object c) { return String.Format((System.IFormatProvider)a, (System.String)b, (System.Object[])c); }
        /// <summary>
        /// Concatenates the array in order and treats null elements as empty, so "a", null, "b"
        /// yields "ab". A null array throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PrintDistributedWatcher(Object a) { return String.Concat((System.String[])a); }
        /// <summary>
        /// Constant true here and constant false on the next line; neither reads any input, so
        /// every call returns the same value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean SortDistributedWatcher() { return true; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean VisitDistributedWatcher() { return false; }
        /// <summary>
        /// Returns the application-wide generated Settings instance. LogoutDistributedWatcher,
        /// CancelDistributedVal, RestartDistributedVal and each Reports_Family flag reader cast
        /// their argument to this Settings type, so this is the object they accept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object SelectDistributedWatcher() { return Telvozo.MyFamilyTree.Properties.Settings.Default; }
        /// <summary>
        /// The descriptor read here has the same type as the parameter of SetDistributedWatcher, so
        /// it can be passed straight to that setter to copy it onto a WebReportSettings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Telvozo.MyFamilyTree.CalendarDescriptor LogoutDistributedWatcher(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_CalendarDescriptor; }
        /// <summary>
        /// Stores the descriptor on the connection; the connection must be cast-compatible with
        /// WebReportSettings or the assignment never happens.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void SetDistributedWatcher(Object a, Telvozo.MyFamilyTree.CalendarDescriptor ident) { ((Telvozo.Services.WebReportSettings)a).CalendarDescriptor = ident; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean StartDistributedWatcher(Object a) { return ((Telvozo.Services.WebReportSettings)a).MapHelper(); }
        /// <summary>
        /// Returns the storage path as Object. RemoveDistributedWatcher casts both of its arguments
        /// to string, so this value can serve as the base there only if it is a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ResolveDistributedWatcher() { return FileCaching.AppStorage.SecondaryStoragePath; }
        /// <summary>
        /// Produces a new random Guid on each call, so two calls yield distinct values in practice.
        /// The Guid is returned as a value type, not boxed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Guid NewDistributedWatcher() { return Guid.NewGuid(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void ReadDistributedWatcher(Object a, Object b) { ((Telvozo.Services.WebReportSettings)a).CountHelper((System.String)b); }
        /// <summary>
        /// Returns the resource as Object with no conversion. VerifyDistributedWatcher and
        /// CheckDistributedWatcher cast their first argument to System.Drawing.Image, so this icon
        /// and the others below can be saved through them only if they are Images.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object MapDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.male_icon; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ManageDistributedWatcher(Object a) { return ((Telvozo.Services.WebReportSettings)a).DisableHelper(); }
        /// <summary>
        /// Joins the two parts with a directory separator: "out" and "male.png" give out\male.png
        /// on Windows. If the second part is rooted, the first is dropped. A null part throws
        /// ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RemoveDistributedWatcher(Object a, Object b) { return Path.Combine((System.String)a, (System.String)b); }
        /// <summary>
        /// Saves with only a file name, so GDI+ takes the encoder from the image's own raw format
        /// and falls back to PNG when none exists. The extension in b does not choose the format.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void VerifyDistributedWatcher(Object a, Object b) { ((System.Drawing.Image)a).Save((System.String)b); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object LoginDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.female_icon; }
        /// <summary>
        /// Supplies the PNG descriptor for CheckDistributedWatcher. Unlike
        /// VerifyDistributedWatcher, that method forces this encoder whatever the image's raw
        /// format or the file name's extension.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object WriteDistributedWatcher() { return ImageFormat.Png; }
        /// <summary>
        /// Saves with an explicit format. A null format throws ArgumentNullException, and a target
        /// directory that does not exist makes GDI+ throw ExternalException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void CheckDistributedWatcher(Object a, Object b, Object c) { ((System.Drawing.Image)a).Save((System.String)b, (System.Drawing.Imaging.ImageFormat)c); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RateDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.other_icon; }
        /// <summary>
        /// Circle icons here and deceased circle icons a few lines down. Each forwarder returns a
        /// single fixed resource and makes no choice, so picking the gender, circle or deceased
        /// form happens in the calling code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object InstantiateDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.male_circle_icon; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ForgotDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.unknown_circle_icon; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CalculateDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.female_circle_icon; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object InvokeDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.other_circle_icon; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CountDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.male_circle_icon_deceased; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RegisterDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.other_circle_icon_deceased; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RevertDistributedWatcher() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.female_circle_icon_deceased; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object AssetDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.anniversary_icon; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PrepareDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.star_icon; }
        /// <summary>
        /// Adds every array item as content of the container. Elements and attributes attach as
        /// nodes, strings and other values become text, nested enumerables are flattened, and null
        /// items are skipped. A node that already has a parent is cloned rather than moved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void ChangeDistributedVal(Object a, Object b) { ((System.Xml.Linq.XContainer)a).Add((System.Object[])b); }
        /// <summary>
        /// Supplies the UTF-8 encoding object that DeleteDistributedVal assigns to the writer
        /// settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object DefineDistributedVal() { return System.Text.Encoding.UTF8; }
        /// <summary>
        /// This setter and the three after it must run before CompareDistributedVal creates the
        /// writer. XmlWriter.Create reads the settings at that moment, and later changes to the
        /// settings object do not reach a writer that already exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void DeleteDistributedVal(Object a, Object b) { ((System.Xml.XmlWriterSettings)a).Encoding = (System.Text.Encoding)b; }
        /// <summary>
        /// When true, no leading &lt;?xml ...?&gt; declaration is written, so the output begins at
        /// the root element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void PatchDistributedVal(Object a, Boolean b) { ((System.Xml.XmlWriterSettings)a).OmitXmlDeclaration = b; }
        /// <summary>
        /// When true, each child element goes on its own line, indented under its parent. When
        /// false, no layout whitespace is added between elements.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void StopDistributedVal(Object a, Boolean b) { ((System.Xml.XmlWriterSettings)a).Indent = b; }
        /// <summary>
        /// Controls ownership of the TextWriter. When true, disposing the XmlWriter through
        /// InterruptDistributedVal also closes the TextWriter, so it cannot be written to
        /// afterwards. When false, whoever created the TextWriter must close it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void ConcatDistributedVal(Object a, Boolean b) { ((System.Xml.XmlWriterSettings)a).CloseOutput = b; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void PostDistributedVal(Object a) { MyFamilyTree.Factories.MockServiceFactory.SortValue((Object)a); }
        /// <summary>
        /// Creates the XmlWriter over the TextWriter with the prepared settings; a null TextWriter
        /// throws ArgumentNullException. The writer returned here is the one CallDistributedVal,
        /// CreateDistributedVal and InterruptDistributedVal cast their argument to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CompareDistributedVal(Object a, Object b) { return System.Xml.XmlWriter.Create((System.IO.TextWriter)a, (System.Xml.XmlWriterSettings)b); }
        /// <summary>
        /// Writes the whole document into the writer. Output can stay buffered inside the writer
        /// until CreateDistributedVal flushes it or InterruptDistributedVal disposes it, so reading
        /// the TextWriter before either step can show partial text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void CallDistributedVal(Object a, Object b) { ((System.Xml.Linq.XDocument)a).Save((System.Xml.XmlWriter)b); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void CreateDistributedVal(Object a) { ((System.Xml.XmlWriter)a).Flush(); }
        /// <summary>
        /// Disposes any IDisposable, not only writers. For an XmlWriter, disposing also flushes
        /// pending output, and it closes the TextWriter when CloseOutput was set to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void InterruptDistributedVal(Object a) { ((System.IDisposable)a).Dispose(); }
        /// <summary>
        /// Passes its argument unchanged to DeleteFolderContents. AddDistributedVal on the next
        /// line does the same with DeleteFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void PublishDistributedVal(Object a) { Telvozo.Services.FileSystemHelper.DeleteFolderContents((Object)a); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void AddDistributedVal(Object a) { Telvozo.Services.FileSystemHelper.DeleteFile((Object)a); }
        /// <summary>
        /// The argument must be a Person. Values from PopDistributedVal, ResetDistributedVal or
        /// SetDistributedVal can be passed here only if they are Persons.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object InsertDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Person)a).PrimaryName; }
        /// <summary>
        /// Returns IsPersonVisible's answer as it is. IsPrivate, IsLiving,
        /// Reports_HidePrivateInformation and Reports_HideLivingPeople are each read by their own
        /// forwarder below, and none of these methods combines them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean CalcDistributedVal(Object a) { return MyFamilyTree.Licensing.PrivacyVisibility.IsPersonVisible((Object)a); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean OrderDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Person)a).IsPrivate; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean CancelDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_HidePrivateInformation; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CloneDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean EnableDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Person)a).IsLiving; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean RestartDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_HideLivingPeople; }
        /// <summary>
        /// Returns ReportType with its enum type, so a caller can switch on it without unboxing or
        /// casting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Telvozo.MyFamilyTree.WebReportType AwakeDistributedVal(Object a) { return ((Telvozo.Services.WebReportSettings)a).ReportType; }
        /// <summary>
        /// An instance method because it needs this exporter's ReportTwin() result. The two methods
        /// after it follow the same pattern for the task list and notes reports, each returning
        /// whatever its builder returns, as Object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal Object MoveDistributedVal() { return ReportTwin().BuildPhoneticSurnameReport(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal Object ListDistributedVal() { return ReportTwin().BuildTaskListReport(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal Object DestroyDistributedVal() { return ReportTwin().BuildNotesReport(); }
        /// <summary>
        /// SelectedPerson and SelectedFamily (UpdateDistributedVal) come back as Object. They must
        /// be cast to Person or Family before the readers below can use them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PopDistributedVal(Object a) { return ((Telvozo.Services.WebReportSettings)a).SelectedPerson; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ExcludeDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoData; }
        /// <summary>
        /// Returns the parameterless OrderHelper's result as Object. ViewDistributedVal and
        /// LogoutDistributedVal do the same for DeleteHelper and FindHelper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CustomizeDistributedVal() { return OrderHelper(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ViewDistributedVal() { return DeleteHelper(); }
        /// <summary>
        /// Adds a single content object. If that object is itself an array or other enumerable,
        /// XContainer.Add still flattens it, just as ChangeDistributedVal does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void InitDistributedVal(Object a, Object b) { ((System.Xml.Linq.XContainer)a).Add((System.Object)b); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void FindDistributedVal(Object a) { CustomizeHelper((Object)a); }
        /// <summary>
        /// The result feeds the Family readers only if it is a Family. ValidateDistributedVal reads
        /// its SpouseRelationship, ResetDistributedVal its Husband, and SetDistributedVal its Wife.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object UpdateDistributedVal(Object a) { return ((Telvozo.Services.WebReportSettings)a).SelectedFamily; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ValidateDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Family)a).SpouseRelationship; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean ReflectDistributedVal(Object a) { return MyFamilyTree.Licensing.PrivacyVisibility.IsRelationshipVisible((Object)a); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ResetDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Family)a).Husband; }
        /// <summary>
        /// Takes a SpouseRelationship, such as ValidateDistributedVal's result when it is one, and
        /// returns its PrimaryMarriage. ComputeDistributedVal reads SpouseModifier from the same
        /// kind of object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object IncludeDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.SpouseRelationship)a).PrimaryMarriage; }
        /// <summary>
        /// Passes both arguments to IsFactVisible in the order received, so swapping them changes
        /// what that check receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean QueryDistributedVal(Object a, Object b) { return MyFamilyTree.Licensing.PrivacyVisibility.IsFactVisible((Object)a, (Object)b); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ConnectDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Date; }
        /// <summary>
        /// FactDate comes back as Object. DisableDistributedVal casts its argument to CustomDate,
        /// so only a CustomDate value can be summarised through it, and a null one throws
        /// NullReferenceException there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object TestDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Fact)a).FactDate; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object DisableDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.CustomDate)a).TextSummary; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CollectDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Place; }
        /// <summary>
        /// PlaceDetails pairs with SortDistributedVal, which needs a Place and returns its
        /// Description unchanged as Object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object FlushDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Fact)a).PlaceDetails; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object SortDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Place)a).Description; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object VisitDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Notes; }
        /// <summary>
        /// Works for any ObjectBaseWithNote, so a Person, Family or Fact value is accepted only if
        /// it derives from that type. The notes can then go to SearchDistributedVal for GetAllText.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object GetDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.ObjectBaseWithNote)a).Notes; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object SearchDistributedVal(Object a) { return MyFamilyTree.Factories.StoryRichText.GetAllText((Object)a); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object SetupDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Status; }
        /// <summary>
        /// Returns SpouseModifier with its own type. PushDistributedVal takes an Enum, so a
        /// SpouseModifier value can go there only if SpouseModifier is an enum, in which case it is
        /// boxed into that parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Telvozo.MyFamilyTree.SpouseModifier ComputeDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.SpouseRelationship)a).SpouseModifier; }
        /// <summary>
        /// Calls the LocalizedValue extension as a plain static method and passes the Enum through
        /// without checking it for null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PushDistributedVal(Enum source) { return MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue((System.Enum)source); }
        /// <summary>
        /// Family report section flags. Each reads one bool from the Settings instance passed in,
        /// and none looks at any other. Each flag is followed by its heading resource: Person,
        /// Husband and Wife here, then Marriage, Children, NonBiologicalChildren, Photos, Story and
        /// Facts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean RunDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeHusbandWifeDetails; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object FillDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Person; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PrintDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Husband; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object SelectDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Wife; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object LogoutDistributedVal() { return FindHelper(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object SetDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Family)a).Wife; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean StartDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeMarriage; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ResolveDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Marriage; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean NewDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeChildren; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ReadDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Children; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean MapDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeNonBiologicalChildren; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ManageDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NonBiologicalChildren; }
        /// <summary>
        /// Grandchildren and great-grandchildren headings have no inclusion flag of their own among
        /// these forwarders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RemoveDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_GrandChildren; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object VerifyDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_GreatGrandChildren; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean LoginDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludePhotos; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object WriteDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Photos; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean CheckDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeStory; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RateDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Story; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean InstantiateDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_FamilyIncludeFacts; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ForgotDistributedVal() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Facts; }
        /// <summary>
        /// Returns IsLifespanVisible's answer as it is. The Birth, BirthDateAndPlace, Death and
        /// DeathDateAndPlace readers below do no visibility check of their own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Boolean CalculateDistributedVal(Object a) { return MyFamilyTree.Licensing.PrivacyVisibility.IsLifespanVisible((Object)a); }
        /// <summary>
        /// Birth and Death are returned separately from their preformatted DateAndPlace forms, and
        /// all four come back as Object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object InvokeDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Person)a).Birth; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CountDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Person)a).BirthDateAndPlace; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RegisterDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Person)a).Death; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object RevertDistributedVal(Object a) { return ((Telvozo.MyFamilyTree.Person)a).DeathDateAndPlace; }
        /// <summary>
        /// Label resources for person and fact tables. Each returns one localized value as Object
        /// with no formatting applied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object AssetDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Name; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PrepareDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Age; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ChangeDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Born; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object DefineDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Died; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object DeleteDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Parents; }
        /// <summary>
        /// Copies the static data named by the field handle into the array in one block. The array
        /// must have a primitive element type and the data must cover its length, or the runtime
        /// throws ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void PatchDistributedCreator(Object a, RuntimeFieldHandle b) { System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((Array)a, (RuntimeFieldHandle)b); }
        /// <summary>
        /// Further fact table headings: fact, details, address, cause and responsible agency, each
        /// returned as Object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object StopDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Fact; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object ConcatDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Details; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object PostDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Address; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CompareDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Cause; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static Object CallDistributedCreator() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_ResponsibleAgency; }
    }
}
