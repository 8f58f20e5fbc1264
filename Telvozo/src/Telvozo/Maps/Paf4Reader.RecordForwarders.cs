/*
 * Static helpers on the Paf4Reader partial class that each take untyped object arguments, cast
 * them to one concrete type and forward to a single property, method or library call on it.
 * Callers can therefore set fields on record objects, read from streams and build strings without
 * naming those types. The setters are grouped by target type: each group casts target to the same
 * class, string values arrive as object and are cast, while int, bool and DateTime values pass
 * through already typed. The remaining methods wrap Stream, BinaryReader, StringBuilder,
 * string.Split and Encoding calls, four parameterless calls into other Paf4Reader members, and a
 * count of a List of GlobalAlgo. None of them keeps state, so each result or side effect is
 * exactly that of the forwarded member.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {
        /// <summary>
        /// Every method here carries NoInlining, so the JIT keeps it as its own call frame instead
        /// of folding it into the caller. A target of the wrong runtime type throws
        /// InvalidCastException before anything is forwarded. A null target fails with
        /// NullReferenceException at the member access. A null value cast to string passes through
        /// as null, so null handling is left to the callee.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedTokenizer(object target, object value)
        {
            ((ReaderAlgo)target).CallStatus((string)value);
        }

        /// <summary>
        /// The AlgoSchemaDeSerializer group starts here; its int arguments are typed parameters
        /// rather than boxed objects, so only the target cast can throw, never an unboxing of the
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedTokenizer(object target, int previouslast)
        {
            ((AlgoSchemaDeSerializer)target).TestStatus(previouslast);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedTokenizer(object target, int num_instance)
        {
            ((AlgoSchemaDeSerializer)target).FindStatus(num_instance);
        }

        /// <summary>
        /// The value must be a ContainerInitializerAuth, the same type whose IsText, Text, Year,
        /// Month and Day are set by the forwarders near the end of this file. An object filled in
        /// there can be handed on here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedTokenizer(object target, object value)
        {
            ((AlgoSchemaDeSerializer)target).ViewStatus((ContainerInitializerAuth)value);
        }

        /// <summary>
        /// The string goes to StopStatus unchanged; an empty string and null are passed as they
        /// are, with no trimming or check in between.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitSupportedTokenizer(object target, object value)
        {
            ((AlgoSchemaDeSerializer)target).StopStatus((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindSupportedTokenizer(object target, int previous_asset)
        {
            ((AlgoSchemaDeSerializer)target).PatchStatus(previous_asset);
        }

        /// <summary>
        /// Unlike its neighbours this takes no target: it returns the result of a static call
        /// elsewhere, typed only as object, so the caller must cast it to whatever it expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateSupportedTokenizer(int info_Y)
        {
            // The global:: prefix makes the name resolve from the root namespace, so a same-named
            // type or namespace under Telvozo.Maps cannot capture it.
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateSupportedTokenizer(object first, object second)
        {
            // Both arguments are cast to string, so != is the string operator, an ordinal value
            // comparison rather than a reference check. "A" and "A" give false, "A" and "a" give
            // true, two nulls give false, and null against "" gives true. A non-string argument
            // throws InvalidCastException.
            return (string)first != (string)second;
        }

        /// <summary>
        /// The HelperOrderDispatcher group starts here and covers the forwarders down to
        /// SortSupportedTokenizer; the bool goes straight to PostWorker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectSupportedTokenizer(object target, bool ineeded)
        {
            ((HelperOrderDispatcher)target).PostWorker(ineeded);
        }

        /// <summary>
        /// This assigns the property directly, so any check on the text happens inside the Text
        /// setter, not in this forwarder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetSupportedTokenizer(object target, object value)
        {
            ((HelperOrderDispatcher)target).Text = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeSupportedTokenizer(object target, object value)
        {
            ((HelperOrderDispatcher)target).QueryStatus((string)value);
        }

        /// <summary>
        /// The value is cast to ContainerInitializerAuth; passing a string or other object here
        /// throws rather than converting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QuerySupportedTokenizer(object target, object value)
        {
            ((HelperOrderDispatcher)target).Date = (ContainerInitializerAuth)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectSupportedTokenizer(object target, object value)
        {
            ((HelperOrderDispatcher)target).RateStatus((string)value);
        }

        /// <summary>
        /// Plain int assignment with no range check: a negative or zero value reaches Multimedia as
        /// given, and the same holds for Source and Person below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestSupportedTokenizer(object target, int spec_offset)
        {
            ((HelperOrderDispatcher)target).Multimedia = spec_offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableSupportedTokenizer(object target, int max_task)
        {
            ((HelperOrderDispatcher)target).Source = max_task;
        }

        /// <summary>
        /// RevertStatus and SetWorker receive the int unchanged; whatever bounds they need are
        /// enforced, if at all, by those methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectSupportedTokenizer(object target, int assetPtr)
        {
            ((HelperOrderDispatcher)target).RevertStatus(assetPtr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushSupportedTokenizer(object target, int version_last)
        {
            ((HelperOrderDispatcher)target).SetWorker(version_last);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortSupportedTokenizer(object target, int first_min)
        {
            ((HelperOrderDispatcher)target).Person = first_min;
        }

        /// <summary>
        /// The EventProcessException group starts here and covers the forwarders down to
        /// FillSupportedTokenizer: one bool, four strings and three ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitSupportedTokenizer(object target, bool explicitsetup)
        {
            ((EventProcessException)target).VerifyWorker(explicitsetup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetSupportedTokenizer(object target, object value)
        {
            ((EventProcessException)target).Author = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchSupportedTokenizer(object target, object value)
        {
            ((EventProcessException)target).Title = (string)value;
        }

        /// <summary>
        /// PrintWorker is the only method call among the string forwarders of this group; Author,
        /// Title and CallNumber are set as properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupSupportedTokenizer(object target, object value)
        {
            ((EventProcessException)target).PrintWorker((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedTokenizer(object target, object value)
        {
            ((EventProcessException)target).CallNumber = (string)value;
        }

        /// <summary>
        /// RegisterWorker and SearchWorker take the int as a method argument, while Repository
        /// below receives one by assignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedTokenizer(object target, int v_counter)
        {
            ((EventProcessException)target).RegisterWorker(v_counter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunSupportedTokenizer(object target, int indexOfspec)
        {
            ((EventProcessException)target).SearchWorker(indexOfspec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillSupportedTokenizer(object target, int asset_Ptr)
        {
            ((EventProcessException)target).Repository = asset_Ptr;
        }

        /// <summary>
        /// The ValAlgo group starts here and runs to ReadSupportedTokenizer; the bool goes to
        /// LogoutWorker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintSupportedTokenizer(object target, bool configopen)
        {
            ((ValAlgo)target).LogoutWorker(configopen);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectSupportedTokenizer(object target, object value)
        {
            ((ValAlgo)target).Name = (string)value;
        }

        /// <summary>
        /// ReadWorker, CheckWorker, CallWorker and TestWorker each receive one string, each
        /// forwarded through its own method so every call stays a separate frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedTokenizer(object target, object value)
        {
            ((ValAlgo)target).ReadWorker((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportedTokenizer(object target, object value)
        {
            ((ValAlgo)target).CheckWorker((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedTokenizer(object target, object value)
        {
            ((ValAlgo)target).CallWorker((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedTokenizer(object target, object value)
        {
            ((ValAlgo)target).TestWorker((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedTokenizer(object target, object value)
        {
            ((ValAlgo)target).Phone = (string)value;
        }

        /// <summary>
        /// The int becomes the ValAlgo Id as is; no uniqueness or sign check is done here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadSupportedTokenizer(object target, int endtask)
        {
            ((ValAlgo)target).Id = endtask;
        }

        /// <summary>
        /// The GlobalAlgo group starts here; its Id setter pairs with ForgotSupportedTokenizer
        /// below, which reads the same property back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapSupportedTokenizer(object target, int referenceend)
        {
            ((GlobalAlgo)target).Id = referenceend;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageSupportedTokenizer(object target, object value)
        {
            ((GlobalAlgo)target).Type = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedTokenizer(object target, object value)
        {
            ((GlobalAlgo)target).Description = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifySupportedTokenizer(object target, int spec_start)
        {
            ((GlobalAlgo)target).PatchWorker(spec_start);
        }

        /// <summary>
        /// Date and EndDate below both take a ContainerInitializerAuth, so one such object could be
        /// assigned to both; whether they then share an instance depends on that type being a
        /// class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedTokenizer(object target, object value)
        {
            ((GlobalAlgo)target).Date = (ContainerInitializerAuth)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSupportedTokenizer(object target, object value)
        {
            ((GlobalAlgo)target).Place = (string)value;
        }

        /// <summary>
        /// Citation is given an int, not a string, unlike the text fields of this group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckSupportedTokenizer(object target, int idx_first)
        {
            ((GlobalAlgo)target).Citation = idx_first;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateSupportedTokenizer(object target, object value)
        {
            ((GlobalAlgo)target).EndDate = (ContainerInitializerAuth)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedTokenizer(object target, object value)
        {
            ((GlobalAlgo)target).MapWorker((string)value);
        }

        /// <summary>
        /// This is the only getter in the GlobalAlgo group. A value written through
        /// MapSupportedTokenizer is read back here unless the Id property itself changes it:
        /// setting 7 and then calling this returns 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ForgotSupportedTokenizer(object target)
        {
            return ((GlobalAlgo)target).Id;
        }

        /// <summary>
        /// The MethodPredicateLicense group starts here and continues past the change of name
        /// suffix to DeleteSupportedWatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateSupportedTokenizer(object target, object value)
        {
            ((MethodPredicateLicense)target).Title = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedTokenizer(object target, object value)
        {
            ((MethodPredicateLicense)target).OrderMapping((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedTokenizer(object target, object value)
        {
            ((MethodPredicateLicense)target).InitMapping((string)value);
        }

        /// <summary>
        /// The int start_def becomes the Id directly, in the same way as the Id setters of ValAlgo
        /// and GlobalAlgo above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedTokenizer(object target, int start_def)
        {
            ((MethodPredicateLicense)target).Id = start_def;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertSupportedTokenizer(object target, object value)
        {
            ((MethodPredicateLicense)target).PopMapping((string)value);
        }

        /// <summary>
        /// The suffix switches from Tokenizer to Watcher here while the target type stays
        /// MethodPredicateLicense, so the suffix does not mark a new group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedWatcher(object target, object value)
        {
            ((MethodPredicateLicense)target).Abbreviation = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedWatcher(object target, object value)
        {
            ((MethodPredicateLicense)target).ConnectMapping((string)value);
        }

        /// <summary>
        /// PrintMapping and PrepareMapping take ints, while the other mapping methods of this class
        /// take strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedWatcher(object target, int positionreference)
        {
            ((MethodPredicateLicense)target).PrintMapping(positionreference);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineSupportedWatcher(object target, int indexOfdef)
        {
            ((MethodPredicateLicense)target).PrepareMapping(indexOfdef);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedWatcher(object target, object value)
        {
            ((MethodPredicateLicense)target).Type = (string)value;
        }

        /// <summary>
        /// The ExceptionAlgo group starts here. DateTime is a value type, so the caller receives
        /// its own copy and changing it does not affect the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime PatchSupportedWatcher(object target)
        {
            return ((ExceptionAlgo)target).ExcludeMapping();
        }

        /// <summary>
        /// This is the write side of the DateTime pair: the value goes into SearchMapping, while
        /// PatchSupportedWatcher above reads one out through ExcludeMapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopSupportedWatcher(object target, DateTime value)
        {
            ((ExceptionAlgo)target).SearchMapping(value);
        }

        /// <summary>
        /// Multimedia is assigned directly here, as it is on HelperOrderDispatcher, but the two
        /// setters belong to different classes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatSupportedWatcher(object target, int key_low)
        {
            ((ExceptionAlgo)target).Multimedia = key_low;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostSupportedWatcher(object target, int setup_High)
        {
            ((ExceptionAlgo)target).VerifyMapping(setup_High);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedWatcher(object target, object value)
        {
            ((ExceptionAlgo)target).Nickname = (string)value;
        }

        /// <summary>
        /// CalculateMapping, InstantiateMapping, IncludeMapping, PushMapping, ListMapping and
        /// CompareMapping each take one string through an identical cast-and-call shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedWatcher(object target, object value)
        {
            ((ExceptionAlgo)target).CalculateMapping((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateSupportedWatcher(object target, object value)
        {
            ((ExceptionAlgo)target).InstantiateMapping((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedWatcher(object target, object value)
        {
            ((ExceptionAlgo)target).IncludeMapping((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishSupportedWatcher(object target, object value)
        {
            ((ExceptionAlgo)target).PushMapping((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSupportedWatcher(object target, object value)
        {
            ((ExceptionAlgo)target).ListMapping((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedWatcher(object target, object value)
        {
            ((ExceptionAlgo)target).CompareMapping((string)value);
        }

        /// <summary>
        /// The ParamsSystemRecord group starts here: nine string fields, all passed as object and
        /// cast, ending with CloneMapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).ContactName = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).AssetMapping((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).ResetMapping((string)value);
        }

        /// <summary>
        /// City, State, PostalCode and Country are set independently, with no cross-check between
        /// them at this level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).City = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).State = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).PostalCode = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).Country = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).Phone = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).Email = (string)value;
        }

        /// <summary>
        /// CloneMapping is the only method call in this group; the other eight are property
        /// assignments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedWatcher(object target, object value)
        {
            ((ParamsSystemRecord)target).CloneMapping((string)value);
        }

        /// <summary>
        /// The TaskStubService group starts here and runs to ReflectSupportedWatcher; Link gets the
        /// int as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedWatcher(object target, int position)
        {
            ((TaskStubService)target).Link = position;
        }

        /// <summary>
        /// OrderSerializer and InitSerializer take ints by method call, while FileName, Caption,
        /// Description and Type below are string properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedWatcher(object target, int specZ)
        {
            ((TaskStubService)target).OrderSerializer(specZ);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedWatcher(object target, int max_v)
        {
            ((TaskStubService)target).InitSerializer(max_v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedWatcher(object target, object value)
        {
            ((TaskStubService)target).FileName = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitSupportedWatcher(object target, object value)
        {
            ((TaskStubService)target).Caption = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindSupportedWatcher(object target, object value)
        {
            ((TaskStubService)target).Description = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateSupportedWatcher(object target, object value)
        {
            ((TaskStubService)target).RestartSerializer((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateSupportedWatcher(object target, object value)
        {
            ((TaskStubService)target).Type = (string)value;
        }

        /// <summary>
        /// The bool goes straight to PrepareSerializer with no conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectSupportedWatcher(object target, bool acceptsetup)
        {
            ((TaskStubService)target).PrepareSerializer(acceptsetup);
        }

        /// <summary>
        /// Stream.Read returns the number of bytes actually read. That can be less than count even
        /// before the end, and is 0 only at end of stream, so a caller that needs exactly count
        /// bytes must loop. Asking for 128 bytes may return 64, leaving bytes from offset plus 64
        /// onward untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResetSupportedWatcher(object stream, object buffer, int offset, int count)
        {
            return ((Stream)stream).Read((byte[])buffer, offset, count);
        }

        /// <summary>
        /// The RefAnnotationMock group starts here and runs to GetSupportedWatcher: one int to
        /// ChangeVal, then strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeSupportedWatcher(object target, int last_High)
        {
            ((RefAnnotationMock)target).ChangeVal(last_High);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QuerySupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).IncludeVal((string)value);
        }

        /// <summary>
        /// Surname, Country, Phone, AFN and Email are plain property sets, while IncludeVal,
        /// TestVal, FindVal and CreateVal are method calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).Surname = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).TestVal((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).FindVal((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).CreateVal((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).Country = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).Phone = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).AFN = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetSupportedWatcher(object target, object value)
        {
            ((RefAnnotationMock)target).Email = (string)value;
        }

        /// <summary>
        /// The library helpers start here and run to FillSupportedWatcher, each casting its
        /// arguments to a BCL type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char SearchSupportedWatcher(object reader)
        {
            // ReadChar decodes one character with the reader's encoding, so it can consume more
            // than one byte, and it throws EndOfStreamException once the stream is exhausted.
            return ((BinaryReader)reader).ReadChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupSupportedWatcher(object builder, char character)
        {
            // Append returns the same builder it was called on, boxed here as object, so the
            // caller can ignore the result or keep appending to it.
            return ((StringBuilder)builder).Append(character);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long ComputeSupportedWatcher(object stream)
        {
            // Position is the current byte offset in the stream; streams that cannot seek throw
            // NotSupportedException here.
            return ((Stream)stream).Position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PushSupportedWatcher(object reader)
        {
            // PeekChar returns the next character as an int without advancing, or -1 when no
            // character is available or the stream cannot seek. A caller must test for -1 before
            // casting to char, or end of input would turn into the char U+FFFF.
            return ((BinaryReader)reader).PeekChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedWatcher(object text, object separators)
        {
            // Split breaks on any listed character and keeps empty entries, so "a,,b" split on ','
            // gives "a", "" and "b". A null or empty separator array splits on white space
            // instead. The string array comes back as object.
            return ((string)text).Split((char[])separators);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillSupportedWatcher(object encoding, object bytes, int index, int count)
        {
            // GetString decodes count bytes starting at index. If index plus count runs past the
            // array, it throws ArgumentOutOfRangeException. With a single-byte encoding, index 4
            // and count 10 give ten characters from bytes 4 to 13.
            return ((Encoding)encoding).GetString((byte[])bytes, index, count);
        }

        /// <summary>
        /// The ContainerInitializerAuth group starts here. This setter and SelectSupportedWatcher
        /// below read and write the same IsText flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintSupportedWatcher(object target, bool isText)
        {
            ((ContainerInitializerAuth)target).IsText = isText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectSupportedWatcher(object target)
        {
            return ((ContainerInitializerAuth)target).IsText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedWatcher(object target, object value)
        {
            ((ContainerInitializerAuth)target).Text = (string)value;
        }

        /// <summary>
        /// Year, Month and Day are set separately with no range check, so a month of 13 or a day of
        /// 0 reaches the properties unchanged; any validation is left to that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportedWatcher(object target, int indexOf_value)
        {
            ((ContainerInitializerAuth)target).Year = indexOf_value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedWatcher(object target, int indexreference)
        {
            ((ContainerInitializerAuth)target).Month = indexreference;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedWatcher(object target, int idx_item)
        {
            ((ContainerInitializerAuth)target).Day = idx_item;
        }

        /// <summary>
        /// GetVal, FlushVal and CancelVal each receive one int, forwarded without any conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedWatcher(object target, int first)
        {
            ((ContainerInitializerAuth)target).GetVal(first);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadSupportedWatcher(object target, int info_counter)
        {
            ((ContainerInitializerAuth)target).FlushVal(info_counter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapSupportedWatcher(object target, int lastPtr)
        {
            ((ContainerInitializerAuth)target).CancelVal(lastPtr);
        }

        /// <summary>
        /// The four parameterless forwarders each call one static member of this class, adding
        /// nothing but the separate call frame. They must be static, because they are called here
        /// without an instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageSupportedWatcher()
        {
            RestartParameter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedWatcher()
        {
            NewParameter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifySupportedWatcher()
        {
            PrintParameter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedWatcher()
        {
            AddParameter();
        }

        /// <summary>
        /// Count is the number of stored elements, not Capacity: an empty list gives 0, and any
        /// list other than a List of GlobalAlgo throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int WriteSupportedWatcher(object list)
        {
            return ((List<GlobalAlgo>)list).Count;
        }
    }
}
