/*
 * Wraps single member accesses of the family-tree model in static methods that take untyped object
 * arguments. Most of them cast the argument to one concrete type, such as a DNA record, Person,
 * FamilyUnit, Citation, media object, Fact, Name, Place or Address, then read one property, call
 * one method or assign one property. A few work on plain strings instead (value comparison, prefix
 * test, replace, lower-casing, concatenation, formatting), forward the argument unchanged to a
 * date formatter or to InstantiateRules, or compute a 32-bit hash. Every method is static and
 * marked NoInlining, so the JIT keeps each one as its own call. No fields or shared state are
 * involved and no call order is required, but the caller must pass the right runtime type.
 */
using System;

namespace MyFamilyTree.Identifiers
{
	internal partial class GedcomFileWriter : IDisposable
	{
		/// <summary>
		/// Reads the RSID of a Y-DNA SNP record passed as object. An argument of another type
		/// throws InvalidCastException at the cast, and null throws NullReferenceException when the
		/// property is read. Every single-argument accessor below follows this cast-then-read shape
		/// and fails in the same ways.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CustomizeDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.YDNASNP)a).RSID; }

		/// <summary>
		/// Position of the same YDNASNP type, read with the same cast as the RSID and Genotype
		/// readers on either side, so all three accept the same kind of object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ViewDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.YDNASNP)a).Position; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object InitDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.YDNASNP)a).Genotype; }

		/// <summary>
		/// Y-DNA STR readers: Marker here and Repeats below, both cast to YDNASTR, so an SNP record
		/// passed here fails at the cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FindDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.YDNASTR)a).Marker; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object UpdateDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.YDNASTR)a).Repeats; }

		/// <summary>
		/// Autosomal counterparts start here: RSID, Chromosome, Position and Genotype from an
		/// AtDNASNP, then Marker and Repeats from an AtDNASTR. They match the Y-DNA readers member
		/// for member, and only the cast decides which record type each one accepts.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ValidateDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.AtDNASNP)a).RSID; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ReflectDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.AtDNASNP)a).Chromosome; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ResetDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.AtDNASNP)a).Position; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object IncludeDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.AtDNASNP)a).Genotype; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object QueryDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.AtDNASTR)a).Marker; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ConnectDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.AtDNASTR)a).Repeats; }

		/// <summary>
		/// Facts of a Person and, on the next method, its LDSFacts. Both come back typed as object,
		/// so callers must cast again to the collection type they expect.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object TestDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Person)a).Facts; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object DisableDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Person)a).LDSFacts; }

		/// <summary>
		/// The cast to FamilyUnit here is the same one used by the Husband, Wife,
		/// Relationship and LastSaved accessors below, so those all expect the same object type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CollectDistributedProcess(object a) { return ((FamilyUnit)a).Id; }

		/// <summary>
		/// Calls GetModifier on a FamilyUnitChild and hands its result back unchanged as object;
		/// the Status and Notes readers below take the same FamilyUnitChild argument.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FlushDistributedProcess(object a) { return ((FamilyUnitChild)a).GetModifier(); }

		/// <summary>
		/// Compares two strings by content: after both casts the operands are statically String, so
		/// != is the string operator doing an ordinal value comparison, not a reference check.
		/// Example: two separate instances both holding "BIRT" give false, null against null gives
		/// false, and null against "" gives true. A non-string argument throws
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool SortDistributedProcess(object a, object b) { return (String) a != (String) b; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object VisitDistributedProcess(object a) { return ((FamilyUnitChild)a).Status; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetDistributedProcess(object a) { return ((FamilyUnitChild)a).Notes; }

		/// <summary>
		/// Husband is returned typed as Person rather than object, so callers can use it without
		/// another cast; the Wife reader below is typed the same way.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.Person SearchDistributedProcess(object a) { return ((FamilyUnit)a).Husband; }

		/// <summary>
		/// GetHusbandsNotes is a method call, not a property read, and its result is passed through
		/// as object; GetWifesNotes follows the Wife reader in the same way.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SetupDistributedProcess(object a) { return ((FamilyUnit)a).GetHusbandsNotes(); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.Person ComputeDistributedProcess(object a) { return ((FamilyUnit)a).Wife; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PushDistributedProcess(object a) { return ((FamilyUnit)a).GetWifesNotes(); }

		/// <summary>
		/// Passes a to GedcomDateFormatter.Write without any cast, so whatever type checking
		/// happens is inside Write; FillDistributedProcess below does the same with
		/// FormatDateTimes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object RunDistributedProcess(object a) { return MyFamilyTree.Properties.GedcomDateFormatter.Write(a); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FillDistributedProcess(object a) { return MyFamilyTree.Properties.GedcomDateFormatter.FormatDateTimes(a); }

		/// <summary>
		/// True when a begins with b. String.StartsWith(string) compares using the current culture
		/// rather than ordinally, so results can differ between machines for some characters. An
		/// empty b always gives true, a null b throws ArgumentNullException, and a null a throws
		/// NullReferenceException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool PrintDistributedProcess(object a, object b) { return ((String) a).StartsWith((String) b); }

		/// <summary>
		/// Citation readers run from here through Quality: Source, Page, Event, RoleInEvent,
		/// CustomRole, Date and Text. Event, RoleInEvent and Quality come back as their own enum
		/// types and the rest as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SelectDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).Source; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LogoutDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).Page; }

		/// <summary>
		/// Returning EventType directly lets callers switch on the value without unboxing it from
		/// object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.EventType SetDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).Event; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.CitationRole StartDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).RoleInEvent; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ResolveDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).CustomRole; }

		/// <summary>
		/// Formats with exactly one argument: b fills {0} in the format a. Because b is statically
		/// object, this overload is bound even when b holds an array, so the array counts as a
		/// single argument. A format using {1} or higher throws FormatException, and a null format
		/// throws ArgumentNullException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object NewDistributedProcess(object a, object b) { return String.Format((String) a, b); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ReadDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).Date; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object MapDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).Text; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.Quality ManageDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.Citation)a).Quality; }

		/// <summary>
		/// Forwards a unchanged to InstantiateRules, another member of this partial class, and
		/// returns its result as is.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object RemoveDistributedProcess(object a) { return InstantiateRules(a); }

		/// <summary>
		/// GedcomMediaObject access starts here: GetMediaTitle, Citations and MediaType are read,
		/// and the void wrappers that follow change the same object through its setters, so they
		/// have side effects unlike the readers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object VerifyDistributedProcess(object a) { return ((Telvozo.Watchers.GedcomMediaObject)a).GetMediaTitle(); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LoginDistributedProcess(object a) { return ((Telvozo.Watchers.GedcomMediaObject)a).Citations; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.SourceMediaType WriteDistributedProcess(object a) { return ((Telvozo.Watchers.GedcomMediaObject)a).MediaType; }

		/// <summary>
		/// Passes b on as a string. A non-string b throws InvalidCastException before the call is
		/// made. The same applies to the other GedcomMediaObject calls that take a string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CheckDistributedProcess(object a, object b) { ((Telvozo.Watchers.GedcomMediaObject)a).SetSourcePath((String) b); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RateDistributedProcess(object a, object b) { ((Telvozo.Watchers.GedcomMediaObject)a).SetMediaFile((String) b); }

		/// <summary>
		/// Reads FileExtension of a PackagedFile; Properties and Citations of the same type are
		/// read further down by CountDistributedProcess and DeleteDistributedDescriptor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object InstantiateDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).FileExtension; }

		/// <summary>
		/// Replaces every occurrence of b in a with c, matching ordinally. Example: a "photo.JPG",
		/// b ".JPG", c "" gives "photo". A null b throws ArgumentNullException, an empty b throws
		/// ArgumentException, and a null c removes the matches.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ForgotDistributedProcess(object a, object b, object c) { return ((String) a).Replace((String) b, (String) c); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CalculateDistributedProcess(object a) { return ((String) a).ToLowerInvariant(); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeDistributedProcess(object a, object b) { ((Telvozo.Watchers.GedcomMediaObject)a).SetMediaForm((String) b); }

		/// <summary>
		/// Returns the Properties object of a PackagedFile. The Title and MediaType readers below
		/// cast to PackagedFileProperties, so they must get this properties object, not the
		/// PackagedFile itself.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CountDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).Properties; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object RegisterDistributedProcess(object a) { return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Title; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RevertDistributedProcess(object a, object b) { ((Telvozo.Watchers.GedcomMediaObject)a).SetMediaTitle((String) b); }

		/// <summary>
		/// MediaType is typed as SourceMediaType, the same type PrepareDistributedDescriptor
		/// assigns to GedcomMediaObject.MediaType, so a value read here can be written there
		/// without a cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.SourceMediaType AssetDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).MediaType; }

		/// <summary>
		/// Only the cast of a can fail here; the value is already the typed SourceMediaType and is
		/// assigned directly to the property.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PrepareDistributedDescriptor(object a, Telvozo.MyFamilyTree.SourceMediaType task) { ((Telvozo.Watchers.GedcomMediaObject)a).MediaType = task; }

		/// <summary>
		/// Sets LastSaved on any object whose runtime type is ObjectBase or derives from it. The
		/// value is a typed DateTime, so only the cast of a can throw.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ChangeDistributedDescriptor(object a, System.DateTime res) { ((Telvozo.MyFamilyTree.ObjectBase)a).LastSaved = res; }

		/// <summary>
		/// Assigns FileName through the property rather than a Set method. A non-string b throws
		/// InvalidCastException before the assignment runs, so the object keeps its old file name.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DefineDistributedDescriptor(object a, object b) { ((Telvozo.Watchers.GedcomMediaObject)a).FileName = (String) b; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object DeleteDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).Citations; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PatchDistributedDescriptor(object a) { return ((FamilyUnit)a).Relationship; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.DateTime StopDistributedDescriptor(object a) { return ((FamilyUnit)a).LastSaved; }

		/// <summary>
		/// Child of a FamilyUnitChild; AddDistributedDescriptor further down calls ConnectConsumer
		/// on the same type and returns that result as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ConcatDistributedDescriptor(object a) { return ((FamilyUnitChild)a).Child; }

		/// <summary>
		/// SpouseRelationship readers: Facts here, then SpouseModifier, LDSFacts, Privacy and
		/// Citations below. SpouseModifier is the only one returned as its own type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PostDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.SpouseRelationship)a).Facts; }

		/// <summary>
		/// Tag is read from a Fact, not a SpouseRelationship, even though it sits among the
		/// relationship readers, so the argument here must be a fact.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CompareDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).Tag; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.SpouseModifier CallDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.SpouseRelationship)a).SpouseModifier; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CreateDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.SpouseRelationship)a).LDSFacts; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object InterruptDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.SpouseRelationship)a).Privacy; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PublishDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.SpouseRelationship)a).Citations; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object AddDistributedDescriptor(object a) { return ((FamilyUnitChild)a).ConnectConsumer(); }

		/// <summary>
		/// Name readers run from here through Citations: prefixes, given names, patronymic and
		/// matronymic, surname parts, suffix, type, nickname and call name. Only NameType comes
		/// back as its enum, and the rest come back as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object InsertDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Prefix; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CalcDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Names; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object OrderDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Patronymic; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CancelDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Matronymic; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CloneDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).SurnamePrefix; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object EnableDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Surname; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object RestartDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Suffix; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.NameType AwakeDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).NameType; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object MoveDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).CustomNameType; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ListDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Nickname; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object DestroyDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).CallName; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PopDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Name)a).Citations; }

		/// <summary>
		/// IsLivingFact of a Fact and, next, IsLiving of a Person, both returned as plain bool, so
		/// nothing is boxed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ExcludeDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).IsLivingFact; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CustomizeDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Person)a).IsLiving; }

		/// <summary>
		/// Casts a to ServiceServiceConfig and returns the bool from its StartConsumer call; any
		/// effect of that call happens on the object passed in.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ViewDistributedDescriptor(object a) { return ((ServiceServiceConfig)a).StartConsumer(); }

		/// <summary>
		/// Hashes a string to a uint in 32-bit FNV-1a style: a fixed seed, then for each character
		/// an XOR followed by a multiply. A null string returns 0, while an empty string returns
		/// the seed 2166136261, so the two cases stay distinct. A non-string argument throws
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static uint InitDistributedDescriptor(object a)
		{
			String text = (String) a;
			// Zero is the result for null input, so callers get a defined value instead of an
			// exception.
			uint hash = 0u;
			if (text != null)
			{
				// Seed for every non-null string. For an empty string the loop never runs and this
				// value is returned unchanged.
				hash = 2166136261u;
				for (int i = 0; i < text.Length; i++)
				{
					// Each UTF-16 char is widened to uint for the XOR, and then the product is
					// taken; in an unchecked context it wraps modulo 2^32 instead of overflowing.
					// XOR must come before the multiply. Example for "A" (65): 2166136261 XOR 65 =
					// 2166136196, and times 16777619 this wraps to 3289118412. Non-ASCII text
					// hashes per UTF-16 unit, not per UTF-8 byte.
					hash = (text[i] ^ hash) * 16777619u;
				}
			}
			return hash;
		}

		/// <summary>
		/// Fact readers run from here: Details, FactType, CustomFactTag, FactDate, PlaceDetails and
		/// FullAddress. AgeAtEvent, ResponsibleAgency, ReligiousAffiliation, Cause, Privacy and
		/// Citations follow after the AgeAtEvent type reader.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FindDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).Details; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.FactType UpdateDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).FactType; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ValidateDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).CustomFactTag; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ReflectDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).FactDate; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ResetDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).PlaceDetails; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object IncludeDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).FullAddress; }

		/// <summary>
		/// Casts to AgeAtEvent, not Fact. ConnectDistributedDescriptor reads such an object from a
		/// Fact, and the Prefix, Years, Months and Days readers below take the same type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.AgeAtEventType QueryDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Type; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ConnectDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).AgeAtEvent; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object TestDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).ResponsibleAgency; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object DisableDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).ReligiousAffiliation; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CollectDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).Cause; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FlushDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).Privacy; }

		/// <summary>
		/// FactWitness readers: PersonId comes back as object and Type as FactWitnessType.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SortDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.FactWitness)a).PersonId; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.FactWitnessType VisitDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.FactWitness)a).Type; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).Citations; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.AgeAtEventPrefix SearchDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Prefix; }

		/// <summary>
		/// Years, Months and Days come back as int, not boxed in object like most readers here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int SetupDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Years; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int ComputeDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Months; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int PushDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Days; }

		/// <summary>
		/// Spreads b across several placeholders: b must be an object[] whose elements fill {0},
		/// {1} and so on. Example: format "{0}y {1}m" with { 5, 3 } gives "5y 3m". A b that is not
		/// an object[] throws InvalidCastException, and an array shorter than the highest
		/// placeholder index throws FormatException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object RunDistributedDescriptor(object a, object b) { return String.Format((String) a, (object[]) b); }

		/// <summary>
		/// Place readers: Description, then GedcomLatitude and GedcomLongitude, all returned as
		/// object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FillDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Place)a).Description; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PrintDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Place)a).GedcomLatitude; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SelectDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Place)a).GedcomLongitude; }

		/// <summary>
		/// Each LDS date-status reader casts to its own fact subtype (baptism here, then endowment,
		/// spouse sealing and child sealing), so the argument must be that kind of fact; TempleCode
		/// is read from LDSFact instead.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.LDSBaptismDateStatus LogoutDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.LDSBaptismFact)a).BaptismDateStatus; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.LDSEndowmentDateStatus SetDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.LDSEndowmentFact)a).EndowmentDateStatus; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.LDSSpouseSealingDateStatus StartDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.LDSSpouseSealingFact)a).SpouseSealingDateStatus; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.LDSChildSealingDateStatus ResolveDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.LDSChildSealingFact)a).ChildSealingDateStatus; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Telvozo.MyFamilyTree.LDSTempleCode NewDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.LDSFact)a).TempleCode; }

		/// <summary>
		/// ParentId of a Fact, followed by OtherParentId, both returned as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ReadDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).ParentId; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object MapDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Fact)a).OtherParentId; }

		/// <summary>
		/// Concatenates two strings. String.Concat treats a null operand as empty, so null plus "x"
		/// gives "x" and two nulls give an empty string, never null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ManageDistributedDescriptor(object a, object b) { return String.Concat((String) a, (String) b); }

		/// <summary>
		/// Address readers run from here to the end: Line1, Line2, Line3, City and State.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object RemoveDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Address)a).Line1; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object VerifyDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Address)a).Line2; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LoginDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Address)a).Line3; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object WriteDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Address)a).City; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CheckDistributedDescriptor(object a) { return ((Telvozo.MyFamilyTree.Address)a).State; }
	}
}
