/*
 * Upgrades a loaded family-tree data collection from file versions before 2.5, with each step
 * acting only when the file version is below its own threshold. The 2.2 step fills the new
 * single-address fields and registers the obsolete author. The 2.3 step renames story files per
 * person. The 2.4 step turns embedded marriage and divorce records into shared facts, and the 2.5
 * step replaces sibling links with parent sets. Arguments arrive as object and are cast, so
 * callers must pass a DataCollection, a folder string and, for 2.2, an IMyConverter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Miscellaneous methods for various routine data collection adjustments that will be needed
	/// from time to time, as features are added or modified.
	/// </summary>
	public abstract partial class FileConversions
	{
		#region Towards 2.5 Release

		/// <summary>
		/// Siblings become people who share parents. A parentless person takes the natural parents
		/// of the first linked sibling that has any; otherwise it gets a new blank male and female
		/// couple who are current spouses.
		/// </summary>
		static void TowardV2_5( object dataCollection, double fileVersion, object folder )
		{
			DataCollection data = (DataCollection)dataCollection;

			if ( fileVersion < 2.5 )
			{
				// Copied into a list because the loop adds new people to PeopleCollection.
				List<Person> peopleWithSiblings = data.PeopleCollection.Where( p => p.Relationships.Any( r => r.Type == RelationshipType.Sibling ) ).ToList();
				foreach ( Person person in peopleWithSiblings )
				{
					if ( person.HasParents )
						continue;
					Person parent = person.Relationships
						.Where( r => r.Type == RelationshipType.Sibling )
						.Where( r => r.RelationTo != null )
						.Select( r => r.RelationTo )
						.ToList()
						.FirstOrDefault( p => p.HasParents );
					if ( parent != null )
					{
						RelationshipBuilder.AddParents( data.PeopleCollection, person, parent.NaturalParents, ParentChildModifier.Natural );
						continue;
					}
					Person male = new Person( string.Empty, string.Empty );
					male.Sex = Sex.Male;
					Person female = new Person( string.Empty, string.Empty );
					female.Sex = Sex.Female;
					ParentSet couple = new ParentSet( male, female );
					data.PeopleCollection.Add( male );
					data.PeopleCollection.Add( female );
					RelationshipBuilder.AddSpouse( data.PeopleCollection, male, female, SpouseModifier.Current );
					RelationshipBuilder.AddParentSet( data.PeopleCollection, person, couple, ParentChildModifier.Natural );
				}

				// Sibling links are gathered first and removed afterwards, so Relationships is not
				// changed while it is being enumerated.
				foreach ( Person person in data.PeopleCollection )
				{
					List<Relationship> siblings = new List<Relationship>();
					foreach ( Relationship relationship in person.Relationships )
						if ( relationship.Type == RelationshipType.Sibling )
						{
							relationship.RelationTo = null;
							siblings.Add( relationship );
						}
					foreach ( Relationship relationship in siblings )
						person.Relationships.Remove( relationship );
				}

				SetDataVersion( (DataCollection)dataCollection, 0d, (string)folder );
			}
		}

		static void TowardV2_4( object dataCollection, double fileVersion )
		{
			DataCollection data = (DataCollection)dataCollection;

			if ( fileVersion < 2.4 )
				foreach ( Person person in data.PeopleCollection )
					foreach ( Relationship relationship in person.Relationships )
						if ( relationship.Type == RelationshipType.Spouse )
						{
							// Each spouse relationship must be a SpouseRelationship with a
							// non-null ObsoleteMarriage. A Former spouse must also carry a
							// non-null ObsoleteDivorce.
							SpouseRelationship s = (SpouseRelationship)relationship;
							s.ObsoleteMarriage.IsShared = true;
							s.Facts.Add( s.ObsoleteMarriage );
							s.ObsoleteMarriage = null;
							if ( s.SpouseModifier == SpouseModifier.Former )
							{
								s.SpouseModifier = SpouseModifier.Divorced;
								s.ObsoleteDivorce.IsShared = true;
								s.Facts.Add( s.ObsoleteDivorce );
								s.ObsoleteDivorce = null;
							}
						}
		}

		static void TowardV2_3( object dataCollection, double fileVersion, object folder )
		{
			DataCollection data = (DataCollection)dataCollection;

			if ( fileVersion < 2.3 )
			{
				string storiesFolder = Path.Combine( (string)folder, @"/data/repositories/story[1]" );
				if ( !Directory.Exists( storiesFolder ) )
					return;
				string[] items = Directory.GetFiles( storiesFolder );
				foreach ( Person person in data.PeopleCollection )
				{
					string oldPath = string.IsNullOrEmpty( person.Story?.ObsoleteRelativePath )
						? null
						: Path.Combine( FoldersManager.ApplicationDirectory, person.Story?.ObsoleteRelativePath );
					if ( string.IsNullOrEmpty( oldPath ) )
						continue;
					// When no file name ends with the old path, item is null, File.Exists returns
					// false and the person is skipped.
					string item = items.FirstOrDefault( i => i.EndsWith( person.Story.ObsoleteRelativePath ) );
					if ( !File.Exists( item ) )
						continue;
					// For example, Ann, Lee and Id 7 give Ann_Lee_7] before RemoveSeparators, if
					// CleanupFileName leaves Ann_Lee unchanged.
					string fileName = IOHelper.CleanupFileName( person.Name.FirstName + "_" + person.Name.LastName ) + "_" + person.Id + "]";
					fileName = RemoveSeparators( fileName );
					string target = Path.Combine( storiesFolder, fileName );
					person.Story.ObsoleteRelativePath = Path.Combine( @"/data/repositories/story[1]", fileName );
					// Copying with overwrite and then deleting acts as a move. The same-path check
					// stops the only copy from being deleted.
					if ( item != null && !FileIo.FileHelpers.IsSamePath( item, target ) )
					{
						File.Copy( item, target, true );
						File.Delete( item );
					}
				}
			}
		}

		static void TowardV2_2( object dataCollection, object factSource, double fileVersion )
		{
			DataCollection data = (DataCollection)dataCollection;

			if ( fileVersion < 2.2 )
			{
				// Only the first non-null obsolete address is kept. A null author leaves the list
				// null and skips the assignment.
				List<Address> addresses = data.ObsoleteAuthor?.ObsoleteAddresses.Addresses.Where( a => a != null ).ToList();
				if ( addresses != null && addresses.Any() )
					data.ObsoleteAuthor.FullAddress = addresses.First();
				foreach ( Repository repository in data.RepositoryCollection )
				{
					List<Address> repositoryAddresses = repository.ObsoleteAddresses.Addresses.Where( a => a != null ).ToList();
					if ( repositoryAddresses.Any() )
						repository.FullAddress = repositoryAddresses.First();
				}
				foreach ( Fact fact in ( (IMyConverter)factSource ).GetAllFactsEnumerable() )
					if ( fact.ObsoleteAddresses.Addresses.Count > 0 )
						fact.FullAddress = fact.ObsoleteAddresses.Addresses[ 0 ];
				if ( data.ObsoleteAuthor != null )
				{
					// The obsolete author becomes both a member and the current author of the
					// author collection.
					data.AuthorCollection.Add( data.ObsoleteAuthor );
					data.AuthorCollection.CurrentAuthor = data.ObsoleteAuthor;
				}
			}
		}

		#endregion
	}
}
