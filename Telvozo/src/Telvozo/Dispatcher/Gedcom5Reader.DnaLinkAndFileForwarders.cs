using Telvozo.Authentication;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Services;
using Telvozo.Stubs;
using Telvozo.Watchers;
using LiteDB;
using Microsoft.Win32;
using MyFamilyTree;
using MyFamilyTree.Classes;
using MyFamilyTree.Serialization;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;

namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
        /// <summary>
        /// NoInlining keeps each forwarder a distinct JIT frame, so the call shows up under its own
        /// name in stack traces. Each one casts its untyped arguments back to the model type. A
        /// wrong runtime type throws InvalidCastException here rather than at the member it
        /// reaches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedCallback(object a, object b)
        {
            ((Gedcom5Reader.ConfigInvocationClass)a).PrepareMap((string)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MoveDistributedCallback(object a, object b)
        {
            ((WrapperPolicy)a).Spouse = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ListDistributedCallback(object a)
        {
            return ((Gedcom5Reader.WrapperPolicy)a).Spouse;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedCallback(object a)
        {
            return ((Telvozo.Watchers.GedcomMediaObject)a).GetMediaFile();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PopDistributedCallback(object a)
        {
            return global::MyFamilyTree.Classes.FileExtensionChecks.IsNotExcludedExtension(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedCallback()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileNotSupported;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CustomizeDistributedCallback(object a)
        {
            return Telvozo.MyFamilyTree.PackagedFile.ResolveInterceptor(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ViewDistributedCallback(object a)
        {
            return global::MyFamilyTree.Classes.FileExtensionChecks.IsSecondaryExtension(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFile)a).FileName = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FindDistributedCallback(object a)
        {
            // The result keeps the leading dot, so "tree.ged" gives ".ged". A name with no
            // extension gives an empty string, and a null path gives null.
            return Path.GetExtension((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object UpdateDistributedCallback(object a)
        {
            // The directory and only the last extension are dropped, so "C:\data\tree.old.ged"
            // gives "tree.old".
            return Path.GetFileNameWithoutExtension((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedCallback(object a, object b, object c)
        {
            // The cast to object[] binds c as the whole params array instead of wrapping it as one
            // argument. A null format string throws ArgumentNullException. A placeholder index
            // past the array length throws FormatException. Passing a null provider falls back to
            // the current culture.
            return string.Format((IFormatProvider)a, (string)b, (object[])c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedCallback(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)a).Properties;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResetDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Title = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void IncludeDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Description = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.SourceMediaType QueryDistributedCallback(object a)
        {
            return ((Telvozo.Watchers.GedcomMediaObject)a).MediaType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ConnectDistributedCallback(object a, Telvozo.MyFamilyTree.SourceMediaType v)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)a).MediaType = v;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TestDistributedCallback(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)a).Citations;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisableDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.NoteCollection)a).Add((Telvozo.MyFamilyTree.Note)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CollectDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.DNATest)a).Description = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FlushDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.DNATest)a).Name = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SortDistributedCallback(object a)
        {
            CollectSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VisitDistributedCallback(object a)
        {
            CalculateSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GetDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.AtDNASTR)a).Marker = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SearchDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.AtDNASTR)a).Repeats = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetupDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.AtDNASNP)a).RSID = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ComputeDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.AtDNASNP)a).Chromosome = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PushDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.AtDNASNP)a).Position = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.AtDNASNP)a).Genotype = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.MtDNA)a).Haplogroup = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PrintDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.MtDNA)a).FullSequence = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.MtDNA)a).ReferenceSample = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LogoutDistributedCallback(object a)
        {
            InstantiateSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.MtDNASNP)a).Difference = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.YDNA)a).Haplogroup = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResolveDistributedCallback(object a)
        {
            IncludeSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NewDistributedCallback(object a)
        {
            CheckSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.YDNASTR)a).Marker = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MapDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.YDNASTR)a).Repeats = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ManageDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.YDNASNP)a).RSID = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.YDNASNP)a).Position = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VerifyDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.YDNASNP)a).Genotype = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoginDistributedCallback(object a)
        {
            return FoldersManager.GenerateRandomFileFullName(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WriteDistributedCallback(object a)
        {
            return ((Telvozo.Watchers.GedcomMediaObject)a).GetMediaForm();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CheckDistributedCallback(object a, object b)
        {
            return Telvozo.MyFamilyTree.IOHelper.Move((string)a, (string)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RateDistributedCallback()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidBLOBDetected;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedCallback(object a)
        {
            return ((Gedcom5Reader.CandidatePolicy)a).ManageMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedCallback(object a)
        {
            return ((Gedcom5Reader.CandidatePolicy)a).VerifyMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CalculateDistributedCallback(object a)
        {
            return StopSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InvokeDistributedCallback(object a)
        {
            return ((Gedcom5Reader.CandidatePolicy)a).TestMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CountDistributedCallback(object a, object b, object c, object d, Telvozo.MyFamilyTree.SpouseModifier ord3, object e)
        {
            // All six arguments are forwarded in order. The spouse modifier sits fourth, between d
            // and e, so the argument order must match the setter.
            InsertSetter(a, b, c, d, ord3, e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RegisterDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)a).ParentId = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RevertDistributedCallback(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)a).OtherParentId = (string)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AssetDistributedMapping(object a)
        {
            return ((Gedcom5Reader.CandidatePolicy)a).ExcludeMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedMapping(object a)
        {
            return ((Gedcom5Reader.ConfigInvocationClass)a).Status;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedMapping(object a)
        {
            return ((Gedcom5Reader.ConfigInvocationClass)a).RevertConsumer();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DefineDistributedMapping(object a)
        {
            return ((Gedcom5Reader.ConfigInvocationClass)a).ResolveMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedMapping(object a)
        {
            return ((Gedcom5Reader.ConfigInvocationClass)a).MoveMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchDistributedMapping(object a)
        {
            return ((Gedcom5Reader.ConfigInvocationClass)a).PostMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.ParentChildModifier StopDistributedMapping(object a)
        {
            return PushSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedMapping(object a)
        {
            return ((Gedcom5Reader.ConfigInvocationClass)a).AwakeMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PostDistributedMapping(object a, object b, Telvozo.MyFamilyTree.ParentChildModifier rule, object c, Telvozo.MyFamilyTree.ParentChildStatus key3, object d)
        {
            // The rule and status values keep their fixed places among the object arguments.
            // Reordering the arguments would bind them to the wrong parameters.
            TestSetter(a, b, rule, c, key3, d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CompareDistributedMapping(object a)
        {
            // The invariant culture keeps the result the same on every machine locale. Under a
            // Turkish culture, "i" would otherwise upper-case to a dotted capital rather than "I".
            // A null argument throws NullReferenceException.
            return ((string)a).ToUpperInvariant();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CallDistributedMapping(object a)
        {
            return ((AgeAtEvent)a).PersonId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateDistributedMapping(object a, object b)
        {
            return ((Person)a).GetSpouseRelationship((Person)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedMapping(object a)
        {
            return ((SpouseRelationship)a).LDSFacts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PublishDistributedMapping(object a)
        {
            return ((SpouseRelationship)a).Facts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddDistributedMapping(object a)
        {
            return ((SpouseRelationship)a).Privacy;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InsertDistributedMapping(object a)
        {
            return ((Gedcom5Reader.CandidatePolicy)a).Privacy;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CalcDistributedMapping(object a)
        {
            // Reads the current flag value and does not change it.
            return ((Telvozo.MyFamilyTree.Privacy)a).IsPrivate;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void OrderDistributedMapping(object a, bool moveconfig)
        {
            ((Telvozo.MyFamilyTree.Privacy)a).IsPrivate = moveconfig;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CancelDistributedMapping(object a)
        {
            return ((Telvozo.MyFamilyTree.Privacy)a).IsReadOnly;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloneDistributedMapping(object a, bool canres)
        {
            ((Telvozo.MyFamilyTree.Privacy)a).IsReadOnly = canres;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object EnableDistributedMapping(object a)
        {
            return ((SpouseRelationship)a).LinkNotes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RestartDistributedMapping(object a, object b)
        {
            // A null separator array splits on whitespace. Empty entries are kept, so "a  b" split
            // on ' ' gives three parts, the middle one empty.
            return ((string)a).Split((char[])b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AwakeDistributedMapping(object a)
        {
            // This lets callers test for citations without listing them.
            return ((Telvozo.MyFamilyTree.CitationCollection)a).HasItems;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MoveDistributedMapping(object a)
        {
            return ((SpouseRelationship)a).Citations;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ListDistributedMapping(object a, Telvozo.MyFamilyTree.ParentChildStatus spec)
        {
            ((Telvozo.MyFamilyTree.ParentRelationship)a).Status = (Telvozo.MyFamilyTree.FamilyChildStatus)spec;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedMapping(object a)
        {
            return ((ParentRelationship)a).LinkNotes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int PopDistributedMapping()
        {
            // The int comes straight from the worker with no range check here.
            return ParallelLoopOptions.GetDoubledDegreeOfParallelism();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedMapping()
        {
            return ParallelLoopOptions.Options;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CustomizeDistributedMapping(object a)
        {
            return ((Citation)a).Source;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ViewDistributedMapping(object a)
        {
            return ((SourceRepositoryCitation)a).Repository;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InitDistributedMapping(object a)
        {
            return ((Association)a).PersonId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FindDistributedMapping(object a)
        {
            ((Dictionary<string, GedcomMediaObject>)a).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateDistributedMapping(object a)
        {
            ((Dictionary<string, Gedcom5Reader.ConfigInvocationClass>)a).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateDistributedMapping(object a)
        {
            ((Dictionary<string, WrapperPolicy>)a).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReflectDistributedMapping(object a)
        {
            ((Stack<string>)a).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResetDistributedMapping(object a)
        {
            // StringBuilder.Clear returns the same builder, so the caller can keep chaining
            // appends on the returned value.
            return ((StringBuilder)a).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void IncludeDistributedMapping(object a)
        {
            ((Stream)a).Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void QueryDistributedMapping()
        {
            GedcomEncodingChecker.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedMapping(object a)
        {
            // ReadLine returns null at end of input, so callers must treat null as the end of the
            // file, not as an empty line.
            return ((GedcomStringReader)a).ReadLine();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TestDistributedMapping(object a)
        {
            ResetSetter(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DisableDistributedMapping(object a, object b)
        {
            return ((GedcomLineBase)a).Parse((string)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CollectDistributedMapping(object a)
        {
            // Check this before each read so that a final partial line is still handled.
            return ((GedcomByteReader)a).EndOfStream;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FlushDistributedMapping(object a)
        {
            ((TextWriter)a).Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SortDistributedMapping(object a)
        {
            FileSystemHelper.DeleteFile(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object VisitDistributedMapping()
        {
            // Encoding.UTF8 reports a byte-order mark in its preamble. A writer built on it may
            // emit that mark at the start of the log.
            return Encoding.UTF8;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDistributedMapping()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Gedcom_ImportLog;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SearchDistributedMapping(object a, object b)
        {
            ((TextWriter)a).WriteLine((string)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetupDistributedMapping(object a)
        {
            ((TextWriter)a).WriteLine();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedMapping()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileInformation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PushDistributedMapping()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RunDistributedMapping(object a)
        {
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)a).Path;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillDistributedMapping(object a, object b, object c, object d)
        {
            ((TextWriter)a).WriteLine((string)b, c, d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrintDistributedMapping()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Gedcom_Encoding;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SelectDistributedMapping(object a)
        {
            return EncodingNameTable.NameOfEncoding(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LogoutDistributedMapping(object a)
        {
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)a).IsEncodingUncertain;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetDistributedMapping()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Gedcom_Uncertain;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartDistributedMapping(object a, object b, object c, object d, object e)
        {
            ((TextWriter)a).WriteLine((string)b, c, d, e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedMapping()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Gedcom_Version;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NewDistributedMapping(object a)
        {
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)a).Version;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadDistributedMapping()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long ManageDistributedMapping(object a)
        {
            // The position is a byte offset into the stream as a long, so offsets in files over 2
            // GB stay exact.
            return ((GedcomByteReader)a).Position;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RemoveDistributedMapping(long setupend)
        {
            // The byte offset is passed on whole as a long, with no narrowing to int.
            return GedcomEncodingChecker.ReadString(setupend);
        }
    }
}
