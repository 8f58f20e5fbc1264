namespace Telvozo.Mocks
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;
    using Telvozo.Watchers;
    using global::MyFamilyTree.Classes;
    using global::MyFamilyTree.Messages;
    using global::MyFamilyTree.Serialization;
    using MyFamilyTreeLocalization.Properties;
    using Telvozo.Listeners;
    using Telvozo.Maps;
    using Microsoft.CSharp.RuntimeBinder;
    using System.IO;

    /// <summary>
    /// Callback annotation mock
    /// </summary>
    internal partial class FtwTextReader
    {
        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AssetSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).Phone = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrepareSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Address)target).Fax;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).Fax = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DefineSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Address)target).Email;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).Email = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Address)target).WWW;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StopSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).WWW = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Address)target).Line1;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PostSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).Line2 = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CompareSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).Line3 = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).City = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CreateSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).State = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).PostalCode = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PublishSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Address)target).Country = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="value">Value</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AddSupportedDescriptor(object text, object value) => ((string)text).Contains((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="separators">Separators</param>
        /// <param name="options">Options</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InsertSupportedDescriptor(object text, object separators, StringSplitOptions options) => ((string)text).Split((char[])separators, options);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalcSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Address)target).Line2;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OrderSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Address)target).Line3;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="builder">Builder</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CancelSupportedDescriptor(object builder) => ((StringBuilder)builder).AppendLine();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="builder">Builder</param>
        /// <param name="value">Value</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CloneSupportedDescriptor(object builder, object value) => ((StringBuilder)builder).Append((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="builder">Builder</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object EnableSupportedDescriptor(object builder) => ((StringBuilder)builder).Clear();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestartSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).Tag = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="last">last</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedDescriptor(object target, Telvozo.MyFamilyTree.FactType last) => ((Telvozo.MyFamilyTree.Fact)target).FactType = last;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MoveSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Fact)target).Tag;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ListSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).Details = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DestroySupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).CustomFactTag = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PopSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).FactDate = (Telvozo.MyFamilyTree.CustomDate)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExcludeSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Fact)target).FactDate;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CustomizeSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.CustomDate)target).IsDoubleDate;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="param">Param</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ViewSupportedDescriptor(object target, Telvozo.MyFamilyTree.DateDescriptor param) => ((Telvozo.MyFamilyTree.CustomDate)target).DateDescriptor = param;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.DateDescriptor InitSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.CustomDate)target).DateDescriptor;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FindSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Fact)target).PlaceDetails;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateSupportedDescriptor(object target, object value) => CustomizeAdapter(target, value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).ResponsibleAgency = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReflectSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).Cause = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResetSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Fact)target).Citations;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object IncludeSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Fact)target).FullAddress;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object QuerySupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Fact)target).AgeAtEvent;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ConnectSupportedDescriptor(object target) => IncludeAdapter(target);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TestSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.AgeAtEvent)target).PersonId = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisableSupportedDescriptor(object target, object value) => FindAdapter(target, value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CollectSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).Privacy = (Telvozo.MyFamilyTree.Privacy)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FlushSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Fact)target).ReligiousAffiliation = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="init">Init</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SortSupportedDescriptor(object target, Telvozo.MyFamilyTree.AgeAtEventType init) => ((Telvozo.MyFamilyTree.AgeAtEvent)target).Type = init;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.AgeAtEventType VisitSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.AgeAtEvent)target).Type;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="regex">Regex</param>
        /// <param name="input">Input</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetSupportedDescriptor(object regex, object input) => ((Regex)regex).IsMatch((string)input);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="init">Init</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SearchSupportedDescriptor(object target, Telvozo.MyFamilyTree.AgeAtEventPrefix init) => ((Telvozo.MyFamilyTree.AgeAtEvent)target).Prefix = init;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="input">Input</param>
        /// <param name="pattern">Pattern</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetupSupportedDescriptor(object input, object pattern) => Regex.Match((string)input, (string)pattern);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="capture">Capture</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ComputeSupportedDescriptor(object capture) => ((Capture)capture).Value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PushSupportedDescriptor(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="maxi">Maxi</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunSupportedDescriptor(object target, int maxi) => ((Telvozo.MyFamilyTree.AgeAtEvent)target).Years = maxi;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="lastend">Lastend</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillSupportedDescriptor(object target, int lastend) => ((Telvozo.MyFamilyTree.AgeAtEvent)target).Months = lastend;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="key">Key</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PrintSupportedDescriptor(object target, int key) => ((Telvozo.MyFamilyTree.AgeAtEvent)target).Days = key;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="token">Token</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle SelectSupportedDescriptor(int token) => DispatcherStubMap.LoginFailureUtils(token);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="handle">Handle</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type LogoutSupportedDescriptor(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="flags">Flags</param>
        /// <param name="name">Name</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetSupportedDescriptor(CSharpArgumentInfoFlags flags, object name) => CSharpArgumentInfo.Create(flags, (string)name);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.LDSTempleCode StartSupportedDescriptor() => CallAdapter();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="flags">Flags</param>
        /// <param name="type">Type</param>
        /// <param name="context">Context</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResolveSupportedDescriptor(CSharpBinderFlags flags, Type type, Type context) => Binder.Convert(flags, type, context);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="text">Text</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NewSupportedDescriptor(object text) => ((string)text).Trim();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Association)target).PersonId = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MapSupportedDescriptor(object target, object value) => ((Telvozo.MyFamilyTree.Association)target).Type = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ManageSupportedDescriptor(object target) => ((Telvozo.MyFamilyTree.Association)target).Citations;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedDescriptor(object target, object value) => GedcomValueParser.RevertSetter(target, value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool VerifySupportedDescriptor(object target) => CalendarDateHelpers.IsSingleDay(target);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime LoginSupportedDescriptor() => DateTime.UtcNow;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteSupportedDescriptor(object target, object value) => ((ParserInitializerAuth)target).EnableMock((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CheckSupportedDescriptor(object target, object value) => ((ParserInitializerAuth)target).ConcatMock((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RateSupportedDescriptor(object target, object value) => ((ParserInitializerAuth)target).ForgotMock((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedDescriptor(object target, object value) => ((ParserInitializerAuth)target).Status = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ForgotSupportedDescriptor(object target) => ((ParserInitializerAuth)target).QueryMock();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedDescriptor(object target) => ((ParserInitializerAuth)target).WriteMock();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedDescriptor(object target, object value) => ((ParserInitializerAuth)target).RevertMock((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CountSupportedDescriptor(object target, object value) => ((ParserInitializerAuth)target).SetConfig((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="issetup">Issetup</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedDescriptor(object target, bool issetup) => ((ParserInitializerAuth)target).RunConfig(issetup);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RevertSupportedDescriptor(object target, object value) => ((ParserInitializerAuth)target).PopConfig((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AssetSupportedParser(object target, object value) => ((ParserInitializerAuth)target).ConnectConfig((string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedParser(object target, object value) => ((WorkerParamWorker)target).Spouse = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedParser(object target) => ((WorkerParamWorker)target).Spouse;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DefineSupportedParser(object target) => ((GedcomMediaObject)target).GetMediaFile();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DeleteSupportedParser(object target) => FileExtensionChecks.IsNotExcludedExtension(target);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchSupportedParser() => Resources.Gedcom_FileNotSupported;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="format">Format</param>
        /// <param name="arg">Argument</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StopSupportedParser(object format, object arg) => string.Format((string)format, arg);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedParser() => Resources.Gedcom_FileNotFound;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PostSupportedParser(object target) => global::Telvozo.MyFamilyTree.PackagedFile.ResolveInterceptor(target);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CompareSupportedParser(object target) => FileExtensionChecks.IsSecondaryExtension(target);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="path">Path</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CallSupportedParser(object path) => Path.GetExtension((string)path);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="path">Path</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateSupportedParser(object path) => Path.GetFileNameWithoutExtension((string)path);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="provider">Provider</param>
        /// <param name="format">Format</param>
        /// <param name="args">Arguments</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InterruptSupportedParser(object provider, object format, object args) => string.Format((IFormatProvider)provider, (string)format, (object[])args);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PublishSupportedParser(object target, object value) => ((global::Telvozo.MyFamilyTree.PackagedFile)target).FileName = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddSupportedParser(object target) => ((global::Telvozo.MyFamilyTree.PackagedFile)target).Properties;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InsertSupportedParser(object target, object value) => ((global::Telvozo.MyFamilyTree.PackagedFileProperties)target).Title = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalcSupportedParser(object target) => ((GedcomMediaObject)target).Description;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void OrderSupportedParser(object target, object value) => ((global::Telvozo.MyFamilyTree.PackagedFileProperties)target).Description = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::Telvozo.MyFamilyTree.SourceMediaType CancelSupportedParser(object target) => ((GedcomMediaObject)target).MediaType;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="v">Mediatype</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloneSupportedParser(object target, global::Telvozo.MyFamilyTree.SourceMediaType v) => ((global::Telvozo.MyFamilyTree.PackagedFileProperties)target).MediaType = v;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object EnableSupportedParser(object target) => ((global::Telvozo.MyFamilyTree.PackagedFile)target).Citations;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestartSupportedParser(object target, object value) => ((global::Telvozo.MyFamilyTree.NoteCollection)target).Add((global::Telvozo.MyFamilyTree.Note)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AwakeSupportedParser(object target) => Telvozo.MyFamilyTree.FoldersManager.GenerateRandomFileFullName(target);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MoveSupportedParser(object target) => ((GedcomMediaObject)target).GetMediaForm();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ListSupportedParser(object target, object value) => Telvozo.MyFamilyTree.IOHelper.Move((string)target, (string)value);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DestroySupportedParser() => Resources.Gedcom_InvalidBLOBDetected;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long PopSupportedParser(object target) => ((GedcomMediaObject)target).GetImportLine();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExcludeSupportedParser(object target) => ((InterpreterErrorMessage)target).DefineConfig();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CustomizeSupportedParser(object target) => ((InterpreterErrorMessage)target).ExcludeConfig();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ViewSupportedParser(object target) => ConcatAdapter(target);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitSupportedParser(object target) => ((InterpreterErrorMessage)target).InterruptConfig();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="first">First</param>
        /// <param name="second">Second</param>
        /// <param name="third">Third</param>
        /// <param name="fourth">Fourth</param>
        /// <param name="config3">Config3</param>
        /// <param name="fifth">Fifth</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FindSupportedParser(object first, object second, object third, object fourth, global::Telvozo.MyFamilyTree.SpouseModifier config3, object fifth) => AssetAdapter(first, second, third, fourth, config3, fifth);

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateSupportedParser(object target, object value) => ((global::Telvozo.MyFamilyTree.Fact)target).ParentId = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="value">Value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateSupportedParser(object target, object value) => ((global::Telvozo.MyFamilyTree.Fact)target).OtherParentId = (string)value;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReflectSupportedParser(object target) => ((InterpreterErrorMessage)target).NewConfig();

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResetSupportedParser(object target) => ((ParserInitializerAuth)target).Status;

        /// <summary>
        /// Noninlining.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>Value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object IncludeSupportedParser(object target) => ((ParserInitializerAuth)target).MapMock();
    }
}
