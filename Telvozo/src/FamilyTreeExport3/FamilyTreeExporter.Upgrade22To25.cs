/*
 * Upgrades an older family-tree data collection in place, one format step per method. Each method
 * gets the collection as an untyped object and the file's version as a double, and returns at once
 * unless that version is below its threshold: 2.5, 2.4, 2.3 and 2.2. Apart from the renumbering
 * call, the steps change only the collection they are given and the objects inside it, plus story
 * files on disk.
 */
using System.Collections.Generic ;
using System.Collections.ObjectModel ;
using System.IO ;
using System.Linq ;
using Telvozo.MyFamilyTree ;
using FileIo ;
using Localization3 ;
namespace FamilyTreeExport3
{
internal abstract partial class FamilyTreeExporter
{
/// <summary>
/// Below version 2.5, this first runs AddFamilyMembers for each person with personal relations. It
/// then unlinks every sibling relationship and removes it, and finally renumbers IDs, passing 0 as
/// the version.
/// </summary>
private static void ClearObsoleteSiblings ( object a , object b , double c , object d )
{ if ( c >= 2.5 ) return ;
  foreach ( var person in ( ( DataCollection ) a ).PeopleCollection.Where ( DelegateCache.Selectors.HasPersonalRelations ).ToList ( ) )
    AddFamilyMembers ( a , person ) ;
  foreach ( var person in ( ( DataCollection ) a ).PeopleCollection )
    foreach ( var sibling in FactSource.GetSiblingRelationships ( person ).ToList ( ) )
      { sibling.RelationTo = null ;
        person.ObsoleteRelationships.Remove ( sibling ) ;
      }
  RunRenumberIds ( a , 0d , d ) ;
}

/// <summary>
/// Below version 2.4, each spouse relationship's single marriage fact is flagged primary, added to
/// its fact list, and then cleared from the old field.
/// </summary>
private static void MigrateSpouseFacts ( object a , double b )
{ if ( b >= 2.4 ) return ;
  foreach ( var person in ( ( DataCollection ) a ).PeopleCollection )
    foreach ( var relationship in person.ObsoleteRelationships )
      { if ( GetRelationshipType ( relationship ) != RelationshipType.Spouse ) continue ;
        var spouse = ( SpouseRelationship ) relationship ;
        SetFactPrimary ( GetSpouseRelationshipMarriage ( spouse ) , true ) ;
        ( ( Collection<Fact> ) GetSpouseRelationshipFacts ( spouse ) ).Add ( ( Fact ) GetSpouseRelationshipMarriage ( spouse ) ) ;
        SetSpouseRelationshipMarriage ( spouse , null ) ;
        // Only relationships whose modifier equals this localized text also move their divorce
        // fact the same way, and their modifier is replaced.
        if ( ! AreStringsEqual ( GetSpouseRelationshipModifier ( spouse ) , GetLocalizedText ( 85838 ) ) ) continue ;
        SetSpouseRelationshipModifier ( spouse , GetLocalizedText ( 105880 ) ) ;
        SetFactPrimary ( spouse.ObsoleteDivorce , true ) ;
        ( ( Collection<Fact> ) GetSpouseRelationshipFacts ( spouse ) ).Add ( ( Fact ) GetSpouseRelationshipDivorce ( spouse ) ) ;
        spouse.ObsoleteDivorce = null ;
      }
}

/// <summary>
/// Below version 2.3, each person's story file is copied into a fixed folder under the given base
/// path, and the story's relative path is repointed to the copy. Nothing happens if that folder is
/// missing.
/// </summary>
private static void CopyStoryMedia ( object a , double b , object c )
{ if ( b >= 2.3 ) return ;
  var folder = Path.Combine ( ( string ) c , StringTable.cwao ( 273250 ) ) ;
  if ( ! Directory.Exists ( folder ) ) return ;
  var files = ( string[] ) GetFilesIn ( folder ) ;
  foreach ( var person in ( ( DataCollection ) a ).PeopleCollection )
    { var filter = new StoryFilter ( ) ;
      filter.Person = person ;
      var story = GetPersonStory ( filter.Person ) ;
      var relativePath = story == null ? null : ( ( Story ) story ).ObsoleteRelativePath ;
      // Story lookups go through filter.Person because the filter.IsStoryFile predicate used below reads
      // the same filter instance.
      object source = IsBlankString ( relativePath ) ? null : CombinePaths ( GetConfigurationProvider ( ) , ( ( Story ) GetPersonStory ( filter.Person ) )?.ObsoleteRelativePath ) ;
      if ( IsBlankString ( source ) ) continue ;
      var file = files.FirstOrDefault ( filter.IsStoryFile ) ;
      if ( ! FileExists ( file ) ) continue ;
      // For example, given name Ann, surname Lee and ID 12 give trim(Ann+t1+Lee)+t2+12+t3, where
      // t1 to t3 are localized texts.
      var name = string.Concat ( ( string ) TrimString ( string.Concat ( ( string ) GetNameNames ( GetPersonPrimaryName ( filter.Person ) ) , ( string ) GetLocalizedText ( 19724 ) , ( string ) GetNameSurname ( GetPersonPrimaryName ( filter.Person ) ) ) ) , ( string ) GetLocalizedText ( 258076 ) , ( string ) GetObjectId ( filter.Person ) , ( string ) GetLocalizedText ( 274072 ) ) ;
      name = ( string ) RunStripInvalidFileNameChars ( name ) ;
      var target = ( string ) CombinePaths ( folder , name ) ;
      ( ( Story ) GetPersonStory ( filter.Person ) ).ObsoleteRelativePath = ( string ) CombinePaths ( GetLocalizedText ( 273250 ) , name ) ;
      if ( file == null || FileHelpers.IsSamePath ( file , target ) ) continue ;
      File.Copy ( file , target , true ) ;
      ReleaseResource ( file ) ;
    }
}

/// <summary>
/// Below version 2.2, the first matching address of the old author and of each repository, and the
/// first address of each fact, becomes that object's single address.
/// </summary>
private static void AssignAuthorAddresses ( object a , object b , double c )
{ if ( c >= 2.2 ) return ;
  var author = ( ( DataCollection ) a ).ObsoleteAuthor ;
  var authorAddresses = author?.ObsoleteAddresses.Addresses.Where ( DelegateCache.Selectors.HasAddress ).ToList ( ) ;
  if ( authorAddresses != null && authorAddresses.Any ( ) )
    SetAuthorAddress ( ( ( DataCollection ) a ).ObsoleteAuthor , authorAddresses.First ( ) ) ;
  foreach ( var repository in ( ( DataCollection ) a ).RepositoryCollection )
    { var addresses = ( ( AddressCollection ) GetRepositoryAddresses ( repository ) ).Addresses.Where ( DelegateCache.Selectors.HasAddressValue ).ToList ( ) ;
      if ( addresses.Any ( ) ) SetRepositoryAddress ( repository , addresses.First ( ) ) ;
    }
  foreach ( var fact in ( ( FactSource ) b ).GetFacts ( ) )
    { if ( ! ( ( AddressCollection ) GetFactAddresses ( fact ) ).Addresses.Any ( ) ) continue ;
      SetFactAddress ( fact , ( ( AddressCollection ) GetFactAddresses ( fact ) ).Addresses[0] ) ;
    }
  // When an author exists, it is added to the author collection and marked primary.
  if ( GetDataCollectionAuthor ( a ) == null ) return ;
  ( ( Collection<Author> ) GetAuthorCollection ( a ) ).Add ( ( Author ) GetDataCollectionAuthor ( a ) ) ;
  ( ( AuthorCollection ) GetAuthorCollection ( a ) ).SetAsPrimary ( ( Author ) GetDataCollectionAuthor ( a ) ) ;
}
}
}
