namespace Telvozo.Mocks
{
    using System;
    using System.Linq;

    using System.Globalization;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using MyFamilyTree = Telvozo.MyFamilyTree;
    using Watchers = Telvozo.Watchers;
    using Telvozo.Authentication;


    internal partial class FtwTextReader
    {
        /// <summary>
        /// Every helper here is marked NoInlining, so each call keeps its own stack frame. Each
        /// helper casts an untyped target and throws InvalidCastException when the target is not
        /// the expected type.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object DisableSupportedRecord( object target )
        {
            // The target must be a GedcomLineBase. A null target throws NullReferenceException once
            // the member is called on it.
            return ( ( GedcomLineBase )target ).DefineSchema();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object ConnectSupportedRecord( object target )
        {
            return ( ( MyFamilyTree.Person )target ).Facts;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object IncludeSupportedRecord( object target )
        {
            return ( ( MyFamilyTree.Person )target ).Biology;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object LogoutSupportedRecord( object target )
        {
            return ( ( MyFamilyTree.Person )target ).LDSFacts;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object RemoveSupportedRecord( object target )
        {
            return ( ( MyFamilyTree.Person )target ).Citations;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object CheckSupportedRecord( object target )
        {
            return ( ( MyFamilyTree.Person )target ).ContactAddress;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object FlushSupportedRecord( object target )
        {
            // The object is handed to GedcomValueParser.ParseGedcomRestrictionNotice without a type check here, so that
            // routine decides what types it accepts.
            return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomRestrictionNotice( target );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object ResolveSupportedRecord( object target )
        {
            return ( ( MyFamilyTree.Name )target ).FullNamesFullSurname;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object VisitSupportedRecord( object target )
        {
            return ( ( MyFamilyTree.Person )target ).Names;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object VerifySupportedRecord( object target )
        {
            // This forwards to FlushAdapter without a type check, and the result is returned
            // unchanged.
            return FlushAdapter( target );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object RevertSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Address )target ).Phone;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object CalculateSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Address )target ).TextSummary;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object InitSupportedProcess( object target )
        {
            // The target may be any ObjectBaseWithNote, not only one particular record type.
            return ( ( MyFamilyTree.ObjectBaseWithNote )target ).Notes;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object InvokeSupportedProcess()
        {
            // This reads the localized resource string, so the text follows the current UI
            // culture.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_MultipleAddresses;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object PushSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Source )target ).DataNotes;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object SetSupportedRecord( object target, object value )
        {
            // Both arguments go to UpdateAdapter as they are, and its result is returned.
            return UpdateAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object SearchSupportedRecord( object target, object value )
        {
            // Both arguments go to InterruptAdapter as they are, and its result is returned.
            return InterruptAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object FillSupportedRecord( object target, object value )
        {
            // Both arguments go to CheckAdapter as they are, and its result is returned.
            return CheckAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object ValidateSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Repository )target ).FullAddress;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object InterruptSupportedProcess()
        {
            // The invariant culture is handed out so that callers format and parse text the same
            // way on every machine.
            return CultureInfo.InvariantCulture;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object QuerySupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Author )target ).LanguagePreference;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object IncludeSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Author )target ).FullAddress;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object ConnectSupportedProcess( object separator, object values )
        {
            // A null separator is treated as empty, and null elements join as empty text. A null
            // values array throws ArgumentNullException. The array must really be a string[], or
            // the cast throws InvalidCastException.
            return string.Join( ( string )separator, ( string[] )values );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object CollectSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.DataCollection )target ).AuthorCollection;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object PublishSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Note )target ).Text;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object InsertSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.Note )target ).Citations;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object RestartSupportedProcess( object target )
        {
            return ( ( Watchers.GedcomMediaObject )target ).Citations;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object DestroySupportedProcess( object target )
        {
            // The target may be any ObjectBase.
            return ( ( MyFamilyTree.ObjectBase )target ).RecordIdentifier;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object CustomizeSupportedProcess( object target )
        {
            return ( ( Watchers.GedcomMediaObject )target ).FileName;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void MoveSupportedProcess( object target, MyFamilyTree.SourceMediaType value )
        {
            ( ( Watchers.GedcomMediaObject )target ).MediaType = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object ListSupportedProcess( object target )
        {
            // This returns whatever GetMediaTitle produces on the target.
            return ( ( Watchers.GedcomMediaObject )target ).GetMediaTitle();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static System.DateTime PopSupportedProcess( object target )
        {
            return ( ( MyFamilyTree.ObjectBase )target ).LastSaved;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object CompareSupportedProcess( object target )
        {
            // The target must be the nested InterpreterErrorMessage type.
            return ( ( FtwTextReader.InterpreterErrorMessage )target ).Facts;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object CallSupportedProcess( object target )
        {
            return ( ( FtwTextReader.InterpreterErrorMessage )target ).CustomizeConfig();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object CreateSupportedProcess( object target )
        {
            return ( ( FtwTextReader.InterpreterErrorMessage )target ).Citations;
        }



        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static bool NewSupportedRecord( object text )
        {
            // Null, empty and all-whitespace text all count as blank here. A non-string argument
            // throws InvalidCastException rather than returning false.
            return string.IsNullOrWhiteSpace( ( string )text );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static bool StartSupportedRecord( object target )
        {
            // The target must be a GedcomLineBase. The bool result comes straight from ReadSchema.
            return ( ( GedcomLineBase )target ).ReadSchema();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static bool RemoveSupportedProcess( object text, object prefix )
        {
            // StartsWith with a single string argument compares using the current culture, so the
            // result can vary with the user's culture settings; null text throws
            // NullReferenceException and a null prefix throws ArgumentNullException.
            return ( ( string )text ).StartsWith( ( string )prefix );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static bool VerifySupportedProcess( object text, object suffix )
        {
            // EndsWith with one string argument is also culture-sensitive under the current
            // culture; null text throws NullReferenceException and a null suffix throws
            // ArgumentNullException.
            return ( ( string )text ).EndsWith( ( string )suffix );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static bool RegisterSupportedProcess( object left, object right )
        {
            // Both operands are cast to string, so the comparison is an ordinal value comparison,
            // not a reference one. Two nulls compare equal, and null differs from an empty string.
            // An argument that is not a string throws InvalidCastException.
            return ( string )left != ( string )right;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object VisitSupportedProcess( object text )
        {
            // The upper-casing uses invariant rules, so the result does not change with the user's
            // culture.
            return ( ( string )text ).ToUpperInvariant();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static int MapSupportedProcess( object text )
        {
            // The length counts UTF-16 code units, not visible characters. A null argument throws
            // NullReferenceException.
            return ( ( string )text ).Length;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static int LoginSupportedProcess( object text )
        {
            // This returns the same value as MapSupportedProcess. A null argument throws
            // NullReferenceException.
            return ( ( string )text ).Length;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static object WriteSupportedProcess( object text, int startIndex, int length )
        {
            // Throws ArgumentOutOfRangeException when startIndex or length is negative or
            // startIndex + length runs past the end. For "Smith", arguments 1 and 3 give "mit".
            return ( ( string )text ).Substring( startIndex, length );
        }







        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ResetSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.FamilyProperties )target ).LanguageOfText = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void PrepareSupportedProcess( object target, object value )
        {
            SortAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ChangeSupportedProcess( object target, object value )
        {
            ( ( FtwTextReader.InterpreterErrorMessage )target ).Facts = (MyFamilyTree.FactCollection)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void DefineSupportedProcess( object target, object value )
        {
            ( ( FtwTextReader.InterpreterErrorMessage )target ).VerifyConfig( ( MyFamilyTree.FactCollection )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void DeleteSupportedProcess( object target, object value )
        {
            ( ( FtwTextReader.InterpreterErrorMessage )target ).Privacy = ( MyFamilyTree.Privacy )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void PatchSupportedProcess( object target, object value )
        {
            ( ( FtwTextReader.InterpreterErrorMessage )target ).MoveConfig( ( string )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void StopSupportedProcess( object target, object value )
        {
            ( ( FtwTextReader.InterpreterErrorMessage )target ).RegisterConfig( ( string )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ConcatSupportedProcess( object target, object value )
        {
            ( ( FtwTextReader.InterpreterErrorMessage )target ).SearchConfig( ( string )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void QuerySupportedRecord( object target, MyFamilyTree.Gender value )
        {
            ( ( MyFamilyTree.Biology )target ).Gender = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CollectSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.ObjectBase )target ).Id = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SortSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.Person )target ).Privacy = (MyFamilyTree.Privacy)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void TestSupportedRecord( object target )
        {
            ( ( MyFamilyTree.FactCollection )target).AddDefaultFacts();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static MyFamilyTree.Gender GetSupportedRecord( object target )
        {
            // The object is handed to GedcomValueParser.ParseGedcomGender without a type check here. Its
            // Gender result is returned unchanged.
            return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomGender( target );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SetupSupportedRecord( object target, bool value )
        {
            ( ( MyFamilyTree.Fact )target ).IsPrimary = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ComputeSupportedRecord( object target, bool value )
        {
            ( ( MyFamilyTree.Person )target ).IsLiving = value;
        }



        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void PushSupportedRecord( object target, object value )
        {
            ListAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void RunSupportedRecord( object target, object value )
        {
            CompareAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void LoginSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.Person )target ).RecordFileNumber = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void WriteSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.Person )target ).AncestralFileNumber = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ReadSupportedRecord( object target, MyFamilyTree.NameType value )
        {
            ( ( MyFamilyTree.Name )target ).NameType = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void MapSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.ObjectBase )target ).RecordIdentifier = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ManageSupportedRecord( object target, object value )
        {
            SearchAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void PrintSupportedRecord( object target, object value )
        {
            ReadAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CountSupportedRecord( object target, object value )
        {
            ManageAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SelectSupportedRecord( object target, object value )
        {
            RemoveAdapter( target, value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ForgotSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.Source )target ).Author = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CalculateSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.Source )target ).Title = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void InvokeSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.Source )target ).Abbreviation = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void RegisterSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.CallNumber )target ).Number = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void RevertSupportedRecord( object target, object value )
        {
            ( ( MyFamilyTree.Source )target ).Publisher = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void AssetSupportedProcess( object target, object value )
        {
            ( ( MyFamilyTree.Source )target ).Text = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void RateSupportedRecord( object target )
        {
            CancelAdapter( target );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void InstantiateSupportedRecord( object target )
        {
            CalculateAdapter( target );
        }






        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SortSupportedProcess( object target, MyFamilyTree.LDSTempleCode value )
        {
            ( ( MyFamilyTree.FamilyProperties )target ).TempleCode = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void FindSupportedProcess( object first, object second, object third )
        {
            // The three arguments go to LogoutAdapter in the same order they were received.
            LogoutAdapter( first, second, third );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void AddSupportedProcess( object target, object value )
        {
            ( ( MyFamilyTree.Note )target ).Text = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CalcSupportedProcess( object target, long value )
        {
            ( ( Watchers.GedcomMediaObject )target ).SetImportLine( value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void OrderSupportedProcess( object target, object value )
        {
            ( ( Watchers.GedcomMediaObject )target ).SetMediaFile( ( string )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CancelSupportedProcess( object target, object value )
        {
            ( ( Watchers.GedcomMediaObject )target ).SetMediaForm( ( string )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CloneSupportedProcess( object target, object value )
        {
            ( ( Watchers.GedcomMediaObject )target ).SetMediaTitle( ( string )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void EnableSupportedProcess( object target, object value )
        {
            ( ( Watchers.GedcomMediaObject )target ).SetLinkedObjectId( ( string )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void AwakeSupportedProcess( object target, object value )
        {
            ( ( MyFamilyTree.CitationCollection )target ).Add( ( MyFamilyTree.Citation )value );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ViewSupportedProcess( object target, object value )
        {
            ( ( Watchers.GedcomMediaObject )target ).FileName = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void UpdateSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Repository)target).Title = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ReflectSupportedProcess( object target, bool value )
        {
            ((MyFamilyTree.Author)target).IsPrimary = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ResetSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Author)target).Name = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void TestSupportedProcess( object target, object value )
        {
            ( ( MyFamilyTree.Author )target ).LanguagePreference = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void DisableSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Author)target).RecordFileNumber = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void FlushSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.FamilyProperties)target).Submitter = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void GetSupportedProcess( object target, bool value )
        {
            ((MyFamilyTree.FamilyProperties)target).IsTempleReady = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SearchSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.CustomUniqueId)target).Id = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SetupSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.CustomUniqueId)target).Type = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ComputeSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Source)target).ResponsibleAgency = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void RunSupportedProcess( object target, object value )
        {
            ( ( MyFamilyTree.SourceRepositoryCitation )target ).Repository = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void FillSupportedProcess( object target, MyFamilyTree.SourceMediaType value )
        {
            ( ( MyFamilyTree.CallNumber )target ).MediaType = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void PrintSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Place)target).Description = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SelectSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Place)target).Latitude = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void LogoutSupportedProcess( object target, object value )
        {
            ( ( MyFamilyTree.Place )target ).Longitude = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void SetSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Citation)target).Source = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void StartSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Citation)target).Page = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ResolveSupportedProcess( object target )
        {
            FillAdapter( target );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static MyFamilyTree.Quality NewSupportedProcess( object target )
        {
            // The object is handed to GedcomValueParser.ParseGedcomQualityAssessment without a type check here. Its
            // Quality result is returned unchanged.
            return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomQualityAssessment( target );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ReadSupportedProcess( object target, MyFamilyTree.Quality value )
        {
            ((MyFamilyTree.Citation)target).Quality = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ManageSupportedProcess( object target, MyFamilyTree.CitationRole value )
        {
            ((MyFamilyTree.Citation)target).RoleInEvent = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CheckSupportedProcess( object target, object value )
        {
            ( ( MyFamilyTree.Citation )target ).CustomRole = ( string )value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void RateSupportedProcess( object target, Telvozo.MyFamilyTree.EventType value )
        {
            ( ( MyFamilyTree.Citation )target ).Event = value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void InstantiateSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Citation)target).Text = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ForgotSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Citation)target).Date = (MyFamilyTree.CustomDate)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void CountSupportedProcess( object target, object value )
        {
            ((MyFamilyTree.Address)target).Line1 = (string)value;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void PostSupportedProcess( object target )
        {
            DeleteAdapter( target );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static void ExcludeSupportedProcess( object target, System.DateTime value )
        {
            ( ( MyFamilyTree.ObjectBase )target ).LastSaved = value;
        }
    }
}
