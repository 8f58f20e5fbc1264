/*
 * Turns parsed GEDCOM records into the family-tree model. LoadLookupTables builds id lookups for
 * six record kinds. ConvertMediaItems joins chained multimedia records into cached files and adds
 * them to those records' Files lists, which ConvertToPackagedFiles then walks. ConvertToTask and
 * ConvertToAuthor translate record ids through the same static maps that LoadLookupTables hands to
 * AssignIdentifiers. All of this state is static and shared across the partial class.
 */
namespace FamilyTreeExport
{
	internal partial class RecordReader : Core.GedcomImporter< Core.Contexts.SpacedTextParser >
	{
		/// <summary>
		/// Each call turns one record dictionary into a key-to-ObjectLink-list dictionary and lets
		/// AssignIdentifiers work with the matching id map. The selectors are built on first use
		/// through ?? and kept in CachedDelegates static fields. ToDictionary throws
		/// ArgumentException when two entries give the same key, which ends the whole load at that
		/// call.
		/// </summary>
		private static void LoadLookupTables ()
		{
			AssignIdentifiers ( System.Linq.Enumerable.ToDictionary ( individualsById , RecordReader.CachedDelegates.IndividualKeySelector ?? ( RecordReader.CachedDelegates.IndividualKeySelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Individual > , string > ( RecordReader.CachedDelegates.Instance.GetIndividualKey ) ) , RecordReader.CachedDelegates.IndividualChildrenSelector ?? ( RecordReader.CachedDelegates.IndividualChildrenSelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Individual > , System.Collections.Generic.List< Gedcom2.Gedcom5.ObjectLink > > ( RecordReader.CachedDelegates.Instance.GetIndividualChildren ) ) ) , personIdMap ) ;
			AssignIdentifiers ( System.Linq.Enumerable.ToDictionary ( sourcesById , RecordReader.CachedDelegates.SourceKeySelector ?? ( RecordReader.CachedDelegates.SourceKeySelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Source2 > , string > ( RecordReader.CachedDelegates.Instance.GetSourceKey ) ) , RecordReader.CachedDelegates.SourceChildrenSelector ?? ( RecordReader.CachedDelegates.SourceChildrenSelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Source2 > , System.Collections.Generic.List< Gedcom2.Gedcom5.ObjectLink > > ( RecordReader.CachedDelegates.Instance.GetSourceChildren ) ) ) , sourceIdMap ) ;
			AssignIdentifiers ( System.Linq.Enumerable.ToDictionary ( familiesById , RecordReader.CachedDelegates.FamilyKeySelector ?? ( RecordReader.CachedDelegates.FamilyKeySelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Family2 > , string > ( RecordReader.CachedDelegates.Instance.GetFamilyKey ) ) , RecordReader.CachedDelegates.FamilyChildrenSelector ?? ( RecordReader.CachedDelegates.FamilyChildrenSelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Family2 > , System.Collections.Generic.List< Gedcom2.Gedcom5.ObjectLink > > ( RecordReader.CachedDelegates.Instance.GetFamilyChildren ) ) ) , familyIdMap ) ;
			AssignIdentifiers ( System.Linq.Enumerable.ToDictionary ( repositoriesById , RecordReader.CachedDelegates.RepositoryKeySelector ?? ( RecordReader.CachedDelegates.RepositoryKeySelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Repository2 > , string > ( RecordReader.CachedDelegates.Instance.GetRepositoryKey ) ) , RecordReader.CachedDelegates.RepositoryChildrenSelector ?? ( RecordReader.CachedDelegates.RepositoryChildrenSelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Repository2 > , System.Collections.Generic.List< Gedcom2.Gedcom5.ObjectLink > > ( RecordReader.CachedDelegates.Instance.GetRepositoryChildren ) ) ) , repositoryIdMap ) ;
			// Submitters pair with authorIdMap, which ConvertToAuthor reads for both the author id
			// and the primary check.
			AssignIdentifiers ( System.Linq.Enumerable.ToDictionary ( submittersById , RecordReader.CachedDelegates.SubmitterKeySelector ?? ( RecordReader.CachedDelegates.SubmitterKeySelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Submitter > , string > ( RecordReader.CachedDelegates.Instance.GetSubmitterKey ) ) , RecordReader.CachedDelegates.SubmitterChildrenSelector ?? ( RecordReader.CachedDelegates.SubmitterChildrenSelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.Submitter > , System.Collections.Generic.List< Gedcom2.Gedcom5.ObjectLink > > ( RecordReader.CachedDelegates.Instance.GetSubmitterChildren ) ) ) , authorIdMap ) ;
			// The task map filled here is read by ConvertToTask when it sets each task's own id.
			AssignIdentifiers ( System.Linq.Enumerable.ToDictionary ( tasksById , RecordReader.CachedDelegates.TaskKeySelector ?? ( RecordReader.CachedDelegates.TaskKeySelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.ResearchTask > , string > ( RecordReader.CachedDelegates.Instance.GetTaskKey ) ) , RecordReader.CachedDelegates.TaskChildrenSelector ?? ( RecordReader.CachedDelegates.TaskChildrenSelector = new System.Func< System.Collections.Generic.KeyValuePair< string , Gedcom2.Gedcom5.ResearchTask > , System.Collections.Generic.List< Gedcom2.Gedcom5.ObjectLink > > ( RecordReader.CachedDelegates.Instance.GetTaskChildren ) ) ) , taskIdMap ) ;
		}
		private static void ConvertMediaItems ()
		{
			// @as keeps the records that pass IsNotBlankKey. The subsets a and b are both drawn
			// from it: each record in a starts a chain, and b holds the records that can be linked
			// onto a chain.
			var @as = System.Linq.Enumerable.ToList ( System.Linq.Enumerable.Where ( multimediaById.Values , RecordReader.CachedDelegates.IsNamedKey ?? ( RecordReader.CachedDelegates.IsNamedKey = new System.Func< Gedcom2.Gedcom5.MultimediaRecord , bool > ( RecordReader.CachedDelegates.Instance.IsNotBlankKey ) ) ) ) ;
			var a = System.Linq.Enumerable.ToList ( System.Linq.Enumerable.Where ( @as , RecordReader.CachedDelegates.IsNamedKeyAlternate ?? ( RecordReader.CachedDelegates.IsNamedKeyAlternate = new System.Func< Gedcom2.Gedcom5.MultimediaRecord , bool > ( RecordReader.CachedDelegates.Instance.HasBlankKey ) ) ) ) ;
			var b = System.Linq.Enumerable.ToList ( System.Linq.Enumerable.Where ( @as , RecordReader.CachedDelegates.IsNamedKeyPresent ?? ( RecordReader.CachedDelegates.IsNamedKeyPresent = new System.Func< Gedcom2.Gedcom5.MultimediaRecord , bool > ( RecordReader.CachedDelegates.Instance.IsNotBlankValue ) ) ) ) ;
			// Every candidate is flagged first, and only the record that ends a successful
			// conversion is cleared again. Failed or never-reached records keep the flag.
			foreach ( var c in @as )
			{
				SetFactFlag ( c , true ) ;
			}
			// This is declared outside the loop but overwritten by every FirstOrDefault call, so
			// no value carries from one chain to the next.
			Gedcom2.Gedcom5.MultimediaRecord p = null ;
			foreach ( var d in a )
			{
				var r = new RecordReader.ItemMatcher ( ) ;
				r.FilterValue = ( string ) GetFactId ( d ) ;
				string n = d.GetFileKind ( ) ;
				// Walks the chain one link at a time, prepending each found record's file kind to
				// n. For d then p1 then p2, n becomes JoinStrings(kind(p2), JoinStrings(kind(p1),
				// kind(d))). The filter moves to each found record's id, and the loop repeats
				// while some record in b still matches that id.
				do
				{
					p = System.Linq.Enumerable.FirstOrDefault ( b , new System.Func< Gedcom2.Gedcom5.MultimediaRecord , bool > ( r.MatchesValue ) ) ;
					if ( p != null )
					{
						n = ( string ) JoinStrings ( p.GetFileKind ( ) , n ) ;
						r.FilterValue = p.Id ;
					}
				}
				while ( System.Linq.Enumerable.Any ( b , new System.Func< Gedcom2.Gedcom5.MultimediaRecord , bool > ( r.MatchesValueEquals ) ) ) ;
				// The converted file attaches to the last record reached in the chain, or to d
				// itself when the first lookup found nothing.
				var i = p ?? d ;
				// When the record has no value text, a fixed table string is used, and that same
				// string also names the cache entry.
				string j = ( string ) ( GetFactValueText ( i ) ?? CreateFromIndex ( 43682 ) ) ;
				// The target path is the cache entry path, then a table separator string, then
				// only the file-name part of j, so any directories in j are dropped.
				string k = string.Concat ( FileCaching.AppStorage.ResolveCacheEntryPath ( CreateFromIndex ( 43682 ) , true ) , Localization3.StringTable.GetString ( 9712 ) , System.IO.Path.GetFileName ( j ) ) ;
				// On a failed conversion, a log entry keyed by the record's length is written and
				// the record gets no file, keeping its flag.
				if ( !FileTools.FileConverter.ConvertFileEncoding ( n , k , Config.FormatOptions.BlobDecodeMode ) )
				{
					AddLogEntry ( new System.Nullable< long > ( GetFactLength ( i ) ) , ( string ) GetInvalidBlobMessage ( ) ) ;
					continue ;
				}
				var l = new Gedcom2.Gedcom5.MediaFile ( ) ;
				// Size comes from record i, the reference is the cached path k, and the format is
				// derived from the name j.
				SetMediaSize ( l , i.GetFileSize ( ) ) ;
				SetMediaReference ( l , k ) ;
				SetMediaFormat ( l , j ) ;
				SetFactFlag ( i , false ) ;
				i.Files.Add ( l ) ;
			}
		}
		/// <summary>
		/// Builds a task from a ResearchTask, mapping its own id through taskIdMap with
		/// ResolveIdOrDefault. The linked repository and source go through ResolveIdOrNull instead.
		/// </summary>
		private static Telvozo.MyFamilyTree.Task ConvertToTask ( object a )
		{
			var b = new Telvozo.MyFamilyTree.Task ( ) ;
			SetObjectBaseId ( b , ResolveIdOrDefault ( GetTaskId ( a ) , taskIdMap ) ) ;
			ApplyTaskDescription ( b , ( ( Gedcom2.Gedcom5.ResearchTask ) a ).Description ) ;
			ApplyTaskComments ( b , GetTaskComments ( a ) ) ;
			b.Location = ( ( Gedcom2.Gedcom5.ResearchTask ) a ).Location ;
			ApplyTaskTitle ( b , GetTaskTitle ( a ) ) ;
			ApplyTaskCategory ( b , GetTaskCategory ( a ) ) ;
			ApplyTaskResults ( b , GetTaskResults ( a ) ) ;
			ApplyTaskType ( b , GetTaskType ( a ) ) ;
			ApplyTaskRepositoryId ( b , ResolveIdOrNull ( GetTaskRepository ( a ) , repositoryIdMap ) ) ;
			ApplyTaskSourceId ( b , ResolveIdOrNull ( GetTaskSource ( a ) , sourceIdMap ) ) ;
			// Open, closed and review dates all pass through ConvertToCustomDate; only the closed
			// date is assigned directly to the property.
			ApplyTaskOpenDate ( b , ConvertToCustomDate ( GetTaskOpenDate ( a ) ) ) ;
			b.ClosedDate = ( Telvozo.MyFamilyTree.CustomDate ) ConvertToCustomDate ( GetTaskClosedDate ( a ) ) ;
			ApplyTaskReviewDate ( b , ConvertToCustomDate ( GetTaskReviewDate ( a ) ) ) ;
			string d ;
			// NotStarted and Normal are passed as defaults, with Custom as the second enum
			// argument. The parsed value and the out string are stored separately: the string goes
			// to CustomPriority or CustomStatus.
			TryParseEnumValue < Telvozo.MyFamilyTree.TaskPriority > ( GetTaskPriority ( a ) , Telvozo.MyFamilyTree.TaskPriority.Normal , Telvozo.MyFamilyTree.TaskPriority.Custom , out var g , out d ) ;
			b.Priority = g ;
			ApplyTaskCustomPriority ( b , d ) ;
			TryParseEnumValue < Telvozo.MyFamilyTree.TaskStatus > ( GetTaskStatus ( a ) , Telvozo.MyFamilyTree.TaskStatus.NotStarted , Telvozo.MyFamilyTree.TaskStatus.Custom , out var e , out var f ) ;
			b.Status = e ;
			b.CustomStatus = f ;
			ApplyRecordDate ( GetTaskSummary ( a ) , b , null ) ;
			// Each linked person id is translated through personIdMap before it is added to the
			// task's People.
			AddMappedIdsToCollection ( ( ( Gedcom2.Gedcom5.ResearchTask ) a ).People , b.People , personIdMap ) ;
			return b ;
		}
		/// <summary>
		/// Returns the new packaged files for one multimedia record and registers each file's id in
		/// the record's media names. A record with the thumbnail flag set yields an empty list.
		/// </summary>
		private static System.Collections.Generic.List< Telvozo.MyFamilyTree.PackagedFile > ConvertToPackagedFiles ( object a )
		{
			var m = ( Gedcom2.Gedcom5.MultimediaRecord ) a ;
			var b = new System.Collections.Generic.List< Telvozo.MyFamilyTree.PackagedFile > ( ) ;
			if ( m.GetThumbnailFlag ( ) )
			{
				return b ;
			}
			foreach ( var c in m.Files )
			{
				var d = new RecordReader.FileContext ( ) ;
				d.FileReference = c ;
				var e = new RecordReader.PackageContext ( ) ;
				// A file whose reference cannot be packaged comes back null and is skipped. The
				// warning callback is only handed to the helper for that case.
				Telvozo.MyFamilyTree.PackagedFile f = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile ( d.FileReference.Reference , dataCollection , SearchPaths , null , new System.Action ( d.WriteReferenceWarning ) ) ;
				if ( f != null )
				{
					// The media type splits into a known type and custom text, which are stored
					// side by side.
					var ( g , i ) = MapMultimediaType ( d.FileReference.MediaType ) ;
					f . Properties . MultimediaType = g ;
					f . Properties . CustomMultimediaType = i ;
					f . Properties . Title = m.Title ;
					f . Properties . Date = ConvertDate ( m.Date ) ;
					f . Properties . Description = m.Description ;
					f . Properties . PlaceDetails . Description = m.Place ;
					f . Properties . Rating = m.Rating ;
					ConvertExtensions ( m.GetExtensions ( ) , f . CustomTags ) ;
					ConvertNotes ( m.Notes , f . Notes ) ;
					ConvertCitations ( m.Citations , f . Citations ) ;
					ApplyRecordDate ( m.GetChangeRecord ( ) , f , f . LastSavedNotes ) ;
					ConvertUniqueIds ( m.GetObjectLinks ( ) , f . Properties . CustomIds ) ;
					f . Privacy = ConvertPrivacy ( m.GetRestriction ( ) , m.IsPrivate , m.IsReadOnly ) ;
					e . ReferencePhoto = f as Telvozo.MyFamilyTree.Photo ;
					if ( e . ReferencePhoto != null )
					{
						// Photo handling depends on the source system named in the header of
						// currentContext. Two source values get crop and rotation applied, and a
						// third reuses photos already in the collection.
						string k = ( ( Gedcom2.Gedcom5.Header2 ) currentContext ).Source.Source ;
						if ( k == Localization3.StringTable.GetString ( 43694 ) || k == Localization3.StringTable.GetString ( 43704 ) )
						{
							// Missing heights, widths and crop sizes are passed as 0 through
							// GetValueOrDefault.
							App.Photos.PhotoRotator.ApplyPhotoOptions ( e . ReferencePhoto , m.GetHeight ( ).GetValueOrDefault ( ) , m.GetCropHeight ( ).GetValueOrDefault ( ) , m.GetWidth ( ).GetValueOrDefault ( ) , m.GetCropWidth ( ).GetValueOrDefault ( ) , m.GetOrientationType ( ).GetText ( ) , m.GetColorType ( ).GetText ( ) ) ;
						}
						else if ( k == Localization3.StringTable.GetString ( 43730 ) )
						{
							// When an existing packaged file matches, only its id is recorded and
							// the new photo is not returned. This keeps the output from holding
							// the same photo twice.
							var photo = System.Linq.Enumerable.FirstOrDefault ( ( ( Telvozo.MyFamilyTree.DataCollection ) dataCollection ) . PackagedFileCollection , new System.Func< Telvozo.MyFamilyTree.PackagedFile , bool > ( e . MatchesResolveInfo ) ) ;
							if ( photo == null )
							{
								m . GetMediaNames ( ) . Add ( e . ReferencePhoto . Id ) ;
								b . Add ( e . ReferencePhoto ) ;
							}
							else
							{
								m . GetMediaNames ( ) . Add ( photo . Id ) ;
							}
							// This photo is done here, and the loop moves on to any later files of
							// the same record.
							continue ;
						}
					}
					// Non-photos, and photos from any other source system, are registered and
					// returned here.
					m . GetMediaNames ( ) . Add ( f . Id ) ;
					b . Add ( f ) ;
				}
			}
			return b ;
		}
		/// <summary>
		/// Builds an author from a Submitter record. Its id is mapped through authorIdMap.
		/// </summary>
		private static Telvozo.MyFamilyTree.Author ConvertToAuthor ( object a )
		{
			var s = ( Gedcom2.Gedcom5.Submitter ) a ;
			var b = new Telvozo.MyFamilyTree.Author ( ) ;
			SetObjectBaseId ( b , ResolveIdOrDefault ( GetAgentId ( a ) , authorIdMap ) ) ;
			ApplyAuthorName ( b , GetAgentName ( a ) ) ;
			// Languages are appended to whatever the new author already holds.
			CollectionUtilities.CollectionExtensions.AddRange ( b . Languages , s.Languages ) ;
			ConvertAddress ( GetAgentAddress ( a ) , s.GetPhones ( ) , s.GetFaxes ( ) , s.GetEmails ( ) , s.GetWebsites ( ) , GetAuthorAddress ( b ) ) ;
			ConvertMultimediaLinks ( s.Multimedia , b . Multimedia ) ;
			ConvertNotes ( s.Notes , GetAuthorNotes ( b ) ) ;
			ConvertUniqueIds ( s.GetObjectLinks ( ) , b . CustomIds ) ;
			ApplyRecordDate ( GetAgentSummary ( a ) , b , ( Telvozo.MyFamilyTree.NoteCollection ) GetAuthorLastSavedNotes ( b ) ) ;
			// The author whose id equals the display name of currentContext is marked primary. All
			// other authors keep the default.
			if ( s.Id == ( string ) GetSourceDisplayName ( currentContext ) )
			{
				ApplyAuthorIsPrimary ( b , true ) ;
			}
			return b ;
		}
	}
}
