/*
 * Collects static adapters that take loosely typed object arguments, cast them to a concrete type,
 * and then do one thing: assign a property, call one method with the value, or return a property.
 * This lets a caller that holds only object references fill records such as PrototypeFactory,
 * StructFactory, RegistryProcessException, ExpressionFactory, FactorySchemaDeSerializer,
 * InfoFactory, TokenizerCodeState and ContextInitializerAuth. A second group wraps Stream,
 * BinaryReader, StringBuilder, List<byte>, string and Encoding calls for reading bytes and
 * characters, collecting them and decoding UTF-8. None of the methods keeps state, so they can be
 * called in any order. The contract is that each argument's runtime type matches its cast. A
 * mismatch throws InvalidCastException before anything is changed, and a null target throws
 * NullReferenceException at the member access.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace MyFamilyTree.Properties
{
    internal partial class Paf5Reader
    {
        /// <summary>
        /// Every helper below is marked NoInlining, so the JIT keeps each one as its own frame, and
        /// an exception from a cast or from the called member shows this helper in the stack trace.
        /// The value is cast to string, so a null value reaches VerifyProduct as null. A value of
        /// any other type throws InvalidCastException before VerifyProduct runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedIterator(object target, object value)
        {
            ((SpecificationParamWorker)target).VerifyProduct((string)value);
        }

        /// <summary>
        /// Passes the int straight to RemoveProduct with no range check, so any limits on the value
        /// are left to PrototypeFactory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedIterator(object target, int value)
        {
            ((PrototypeFactory)target).RemoveProduct(value);
        }

        /// <summary>
        /// Same shape as the previous adapter but forwards to CollectProduct; the int parameter
        /// needs no cast, so only the cast of the target can fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateSupportedIterator(object target, int value)
        {
            ((PrototypeFactory)target).CollectProduct(value);
        }

        /// <summary>
        /// Writes the int to the Link property of the PrototypeFactory target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedIterator(object target, int value)
        {
            ((PrototypeFactory)target).Link = value;
        }

        /// <summary>
        /// LinkType here receives a string, whereas InfoFactory's LinkType in DefineSupportedModel
        /// receives an int, so the two adapters cannot be swapped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedIterator(object target, object value)
        {
            ((PrototypeFactory)target).LinkType = (string)value;
        }

        /// <summary>
        /// The string is handed to IncludeProduct as is; empty and null strings are not filtered
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedIterator(object target, object value)
        {
            ((PrototypeFactory)target).IncludeProduct((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RevertSupportedIterator(object stream, object buffer, int offset, int count)
        {
            // Returns the number of bytes actually read, which can be fewer than count and is 0
            // only at the end of the stream, so a caller that needs exactly count bytes must loop.
            // The buffer must hold offset plus count bytes or Stream.Read throws; for example, a
            // 16-byte buffer with offset 10 accepts a count of at most 6.
            return ((Stream)stream).Read((byte[])buffer, offset, count);
        }

        /// <summary>
        /// The StructFactory adapters pair up: this one and PrepareSupportedComposer write Person
        /// and Type, and DefineSupportedComposer and DeleteSupportedComposer read the same two
        /// properties back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedComposer(object target, int value)
        {
            ((StructFactory)target).Person = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedComposer(object target, int value)
        {
            ((StructFactory)target).Type = value;
        }

        /// <summary>
        /// Name takes a string; a null value is stored as null because the string cast lets null
        /// through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedComposer(object target, object value)
        {
            ((StructFactory)target).Name = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DefineSupportedComposer(object target)
        {
            // Returns Person as a plain int, so unlike the getters that return object, the caller
            // needs no unboxing.
            return ((StructFactory)target).Person;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeleteSupportedComposer(object target)
        {
            // Reads back the int that PrepareSupportedComposer writes to Type.
            return ((StructFactory)target).Type;
        }

        /// <summary>
        /// PolicyProcessException is used here only as a record target: the adapters pass data to
        /// it and never throw it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchSupportedComposer(object target, int value)
        {
            ((PolicyProcessException)target).CreateProduct(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopSupportedComposer(object target, int value)
        {
            ((PolicyProcessException)target).Child = value;
        }

        /// <summary>
        /// The value must be a ContextInitializerAuth or null. That same type is the target of the
        /// adapters near the end, so an instance can be filled there and then passed here to
        /// LoginProduct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatSupportedComposer(object target, object value)
        {
            ((PolicyProcessException)target).LoginProduct((ContextInitializerAuth)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostSupportedComposer(object target, object value)
        {
            ((PolicyProcessException)target).ValidateProduct((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedComposer(object target, int value)
        {
            ((PolicyProcessException)target).QueryProduct(value);
        }

        /// <summary>
        /// CallSupportedComposer writes Status and CreateSupportedComposer reads it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedComposer(object target, object value)
        {
            ((PolicyProcessException)target).Status = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSupportedComposer(object target)
        {
            // Status comes back typed as object, so a caller comparing it must cast back to
            // string, which PublishSupportedComposer and FlushSupportedComposer do.
            return ((PolicyProcessException)target).Status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptSupportedComposer(int value)
        {
            // Forwards the int to CustomerCustomer.DeleteGenericInitializer and returns its result
            // unchanged as object.
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PublishSupportedComposer(object left, object right)
        {
            // Both operands are cast to string, so == compares characters ordinally instead of
            // object references. Two nulls are equal, null and "" are not, and "a" differs from
            // "A". Without the casts, two equal strings held in different instances could compare
            // unequal.
            return (string)left == (string)right;
        }

        /// <summary>
        /// WriteProduct receives the bool unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSupportedComposer(object target, bool value)
        {
            ((PolicyProcessException)target).WriteProduct(value);
        }

        /// <summary>
        /// This adapter and the ones up to ListSupportedComposer all target
        /// RegistryProcessException. They pass it int, string, bool and ContextInitializerAuth
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedComposer(object target, int value)
        {
            ((RegistryProcessException)target).MapProduct(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedComposer(object target, object value)
        {
            ((RegistryProcessException)target).DisableProduct((string)value);
        }

        /// <summary>
        /// Date takes a ContextInitializerAuth object, the same type that BaseAnnotationMock.Date
        /// takes in SetupSupportedComposer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedComposer(object target, object value)
        {
            ((RegistryProcessException)target).Date = (ContextInitializerAuth)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedComposer(object target, int value)
        {
            ((RegistryProcessException)target).SetupManager(value);
        }

        /// <summary>
        /// RegistryProcessException and ExpressionFactory both expose an int Multimedia; this
        /// adapter writes only the RegistryProcessException one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneSupportedComposer(object target, int value)
        {
            ((RegistryProcessException)target).Multimedia = value;
        }

        /// <summary>
        /// EnableSupportedComposer writes Source and MoveSupportedComposer reads it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedComposer(object target, int value)
        {
            ((RegistryProcessException)target).Source = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartSupportedComposer(object target, int value)
        {
            ((RegistryProcessException)target).PopManager(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedComposer(object target, int value)
        {
            ((RegistryProcessException)target).ConnectManager(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MoveSupportedComposer(object target)
        {
            return ((RegistryProcessException)target).Source;
        }

        /// <summary>
        /// PrintManager receives the bool unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedComposer(object target, bool value)
        {
            ((RegistryProcessException)target).PrintManager(value);
        }

        /// <summary>
        /// The ExpressionFactory adapters set Author, Title and CallNumber as strings and
        /// Repository and Multimedia as ints. The remaining values go through ExcludeManager,
        /// CustomizeManager, CollectManager and InterruptManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedComposer(object target, object value)
        {
            ((ExpressionFactory)target).Author = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedComposer(object target, object value)
        {
            ((ExpressionFactory)target).Title = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedComposer(object target, object value)
        {
            ((ExpressionFactory)target).ExcludeManager((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedComposer(object target, object value)
        {
            ((ExpressionFactory)target).CallNumber = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedComposer(object target, int value)
        {
            ((ExpressionFactory)target).CustomizeManager(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitSupportedComposer(object target, int value)
        {
            ((ExpressionFactory)target).Repository = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindSupportedComposer(object target, int value)
        {
            ((ExpressionFactory)target).Multimedia = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateSupportedComposer(object target, int value)
        {
            ((ExpressionFactory)target).CollectManager(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateSupportedComposer(object target)
        {
            // Returns Title typed as object; the result can be passed to ReflectSupportedComposer
            // to test it for null or empty.
            return ((ExpressionFactory)target).Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectSupportedComposer(object text)
        {
            // Returns true for null and for "", and false for any other string, including one made
            // only of spaces: " " gives false. A non-string argument throws InvalidCastException
            // instead of returning false.
            return string.IsNullOrEmpty((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetSupportedComposer(object target, bool value)
        {
            ((ExpressionFactory)target).InterruptManager(value);
        }

        /// <summary>
        /// The GetterSchemaDeSerializer adapters assign Name and Phone directly. They pass other
        /// strings to PushManager, ListManager, CompareManager and DestroyManager, and a bool to
        /// ResetManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeSupportedComposer(object target, object value)
        {
            ((GetterSchemaDeSerializer)target).Name = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QuerySupportedComposer(object target, object value)
        {
            ((GetterSchemaDeSerializer)target).PushManager((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectSupportedComposer(object target, object value)
        {
            ((GetterSchemaDeSerializer)target).ListManager((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestSupportedComposer(object target, object value)
        {
            ((GetterSchemaDeSerializer)target).CompareManager((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableSupportedComposer(object target, object value)
        {
            ((GetterSchemaDeSerializer)target).DestroyManager((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectSupportedComposer(object target, object value)
        {
            ((GetterSchemaDeSerializer)target).Phone = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushSupportedComposer(object left, object right)
        {
            // The negation of PublishSupportedComposer, again comparing by string content. Null
            // against "" gives true, and two equal strings give false.
            return (string)left != (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortSupportedComposer(object target, bool value)
        {
            ((GetterSchemaDeSerializer)target).ResetManager(value);
        }

        /// <summary>
        /// Id written here is the value PrintSupportedComposer reads back from the same
        /// BaseAnnotationMock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitSupportedComposer(object target, int value)
        {
            ((BaseAnnotationMock)target).Id = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetSupportedComposer(object target, object value)
        {
            ((BaseAnnotationMock)target).Description = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchSupportedComposer(object target, int value)
        {
            ((BaseAnnotationMock)target).InvokeManager(value);
        }

        /// <summary>
        /// Date is set to a ContextInitializerAuth instance or null, the type filled by the
        /// adapters at the end of this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupSupportedComposer(object target, object value)
        {
            ((BaseAnnotationMock)target).Date = (ContextInitializerAuth)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedComposer(object target, object value)
        {
            ((BaseAnnotationMock)target).Place = (string)value;
        }

        /// <summary>
        /// Citation is an int, while the other text fields on BaseAnnotationMock are strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedComposer(object target, int value)
        {
            ((BaseAnnotationMock)target).Citation = value;
        }

        /// <summary>
        /// Type is a string on BaseAnnotationMock. StructFactory.Type and
        /// ContextInitializerAuth.Type take ints, so the adapters that write Type are not
        /// interchangeable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunSupportedComposer(object target, object value)
        {
            ((BaseAnnotationMock)target).Type = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillSupportedComposer(object target, object value)
        {
            ((BaseAnnotationMock)target).ComputeManager((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PrintSupportedComposer(object target)
        {
            // Returns Id as a plain int.
            return ((BaseAnnotationMock)target).Id;
        }

        /// <summary>
        /// The ExceptionStubService adapters assign Title, Type and Abbreviation as strings and Id
        /// as an int. The remaining strings go to PostWatcher and ResolveWatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectSupportedComposer(object target, object value)
        {
            ((ExceptionStubService)target).Title = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedComposer(object target, int value)
        {
            ((ExceptionStubService)target).Id = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportedComposer(object target, object value)
        {
            ((ExceptionStubService)target).PostWatcher((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedComposer(object target, object value)
        {
            ((ExceptionStubService)target).Type = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedComposer(object target, object value)
        {
            ((ExceptionStubService)target).Abbreviation = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedComposer(object target, object value)
        {
            ((ExceptionStubService)target).ResolveWatcher((string)value);
        }

        /// <summary>
        /// FactorySchemaDeSerializer receives ContactName, City, State, PostalCode, Country, Phone
        /// and Email as direct string properties. PrepareWatcher, PublishWatcher and
        /// InstantiateWatcher take strings, and IncludeWatcher takes a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).ContactName = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).PrepareWatcher((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).PublishWatcher((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).City = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifySupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).State = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).PostalCode = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).Country = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).Phone = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).Email = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedComposer(object target, object value)
        {
            ((FactorySchemaDeSerializer)target).InstantiateWatcher((string)value);
        }

        /// <summary>
        /// The only FactorySchemaDeSerializer adapter whose value is a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedComposer(object target, bool value)
        {
            ((FactorySchemaDeSerializer)target).IncludeWatcher(value);
        }

        /// <summary>
        /// On InfoFactory, Link and LinkType are both ints. FileName, Caption and Description are
        /// strings, and ResetWatcher and VisitWatcher take strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateSupportedComposer(object target, int value)
        {
            ((InfoFactory)target).Link = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedComposer(object target, int value)
        {
            ((InfoFactory)target).TestWatcher(value);
        }

        /// <summary>
        /// FindWatcher receives the int unchanged, as TestWatcher does in the previous adapter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedComposer(object target, int value)
        {
            ((InfoFactory)target).FindWatcher(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedComposer(object target, object value)
        {
            ((InfoFactory)target).FileName = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertSupportedComposer(object target, object value)
        {
            ((InfoFactory)target).Caption = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedModel(object target, object value)
        {
            ((InfoFactory)target).Description = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedModel(object target, object value)
        {
            ((InfoFactory)target).ResetWatcher((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedModel(object target, object value)
        {
            ((InfoFactory)target).VisitWatcher((string)value);
        }

        /// <summary>
        /// LinkType takes an int here, unlike PrototypeFactory.LinkType in CountSupportedIterator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineSupportedModel(object target, int value)
        {
            ((InfoFactory)target).LinkType = value;
        }

        /// <summary>
        /// On TokenizerCodeState, QueryRef is the only member given an int. Name, Country, Phone,
        /// AFN and Email are strings, and InsertRef, DeleteRef, LogoutRef and ViewRef take strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedModel(object target, int value)
        {
            ((TokenizerCodeState)target).QueryRef(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).Name = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).InsertRef((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).DeleteRef((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).LogoutRef((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).ViewRef((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).Country = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).Phone = (string)value;
        }

        /// <summary>
        /// AFN is assigned the string exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).AFN = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishSupportedModel(object target, object value)
        {
            ((TokenizerCodeState)target).Email = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char AddSupportedModel(object reader)
        {
            // Reads one character and advances the stream by however many bytes the reader's
            // encoding uses for it, so the position can move by more than one byte. At the end of
            // the stream it throws EndOfStreamException rather than returning a marker value.
            return ((BinaryReader)reader).ReadChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertSupportedModel(object builder, char value)
        {
            // Append changes the builder in place and returns that same StringBuilder. The
            // returned object can be ignored or used for chaining.
            return ((StringBuilder)builder).Append(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long CalcSupportedModel(object stream)
        {
            // Position is a long byte offset from the start of the stream; a stream that cannot
            // seek throws NotSupportedException here.
            return ((Stream)stream).Position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int OrderSupportedModel(object reader)
        {
            // Returns the next character as an int without consuming it. It returns -1 when no
            // more characters remain or the stream cannot seek, so callers must test for -1 before
            // casting to char.
            return ((BinaryReader)reader).PeekChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelSupportedModel(object text, object separators)
        {
            // Splits on any one of the separator characters and keeps empty entries. For example,
            // "a,,b" with ',' gives three items, "a", "" and "b", and text with no separator comes
            // back as a one-element array. A null text throws NullReferenceException.
            return ((string)text).Split((char[])separators);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneSupportedModel(object bytes)
        {
            // ToArray copies the list into a new byte[] of exactly Count elements, so later
            // changes to the list do not reach the returned array; an empty list gives an empty
            // array.
            return ((List<byte>)bytes).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableSupportedModel()
        {
            // Returns the shared Encoding.UTF8 instance as object, which matches the encoding
            // argument that RestartSupportedModel casts back to Encoding.
            return Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartSupportedModel(object encoding, object bytes, int index, int count)
        {
            // Decodes count bytes starting at index; for example, index 2 and count 3 on a 10-byte
            // array decode bytes 2, 3 and 4. With Encoding.UTF8, invalid byte sequences become
            // U+FFFD instead of throwing. An index plus count past the array length throws
            // ArgumentOutOfRangeException.
            return ((Encoding)encoding).GetString((byte[])bytes, index, count);
        }

        /// <summary>
        /// On ContextInitializerAuth, Type is an int and StartDate a double. RemoveRef, RegisterRef
        /// and MoveRef take ints, and CheckRef takes a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedModel(object target, int value)
        {
            ((ContextInitializerAuth)target).Type = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSupportedModel(object target, int value)
        {
            ((ContextInitializerAuth)target).RemoveRef(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ListSupportedModel(byte value, int argument)
        {
            // Passes the byte and the int to GlobalStub.CancelStruct and returns its bool result
            // unchanged.
            return MyFamilyTree.Licensing.GlobalStub.CancelStruct(value, argument);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedModel(object target, bool value)
        {
            ((ContextInitializerAuth)target).CheckRef(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedModel(object target, int value)
        {
            ((ContextInitializerAuth)target).RegisterRef(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedModel(object target, int value)
        {
            ((ContextInitializerAuth)target).MoveRef(value);
        }

        /// <summary>
        /// StartDate is the only ContextInitializerAuth value passed as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedModel(object target, double value)
        {
            ((ContextInitializerAuth)target).StartDate = value;
        }
    }
}
