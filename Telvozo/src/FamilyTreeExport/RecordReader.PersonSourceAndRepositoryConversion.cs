/*
 * Converts parsed GEDCOM individual, source and repository records into the family-tree model's
 * Person, Source and Repository objects. Each Map method casts an untyped node to its GEDCOM
 * record type, resolves the record id through a shared id map (personIdMap, sourceIdMap,
 * repositoryIdMap), copies scalar fields, and hands nested lists to the shared Convert and Apply
 * helpers. MapPerson also assembles the person's fact list in a set order: residence facts, then
 * attribute facts, then event and ordinance facts once they have been merged and pruned. After
 * that it normalises the death date, but only for people not marked living.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using Core;
using Core.Contexts;
using DistanceCalculators;
using Localization3;
using StringExtensions;
using Gedcom = Gedcom2.Gedcom5;

namespace FamilyTreeExport
{
    internal partial class RecordReader : GedcomImporter<SpacedTextParser>
    {
        /// <summary>
        /// The node must be a GEDCOM Individual, or the cast throws. The person starts with no
        /// name, and its fact collection is cleared, so it holds only the facts this method adds.
        /// </summary>
        private static Person MapPerson( object n ) {
            var individual = (Gedcom2.Gedcom5.Individual)n;
            var person = (Person)CreatePersonWithNoName();
            // facts is the person's own collection and not a copy, so everything added to it below
            // lands on the person.
            var facts = (Collection<Fact>)GetPersonFacts( person );
            ClearFactCollection( facts );
            // The GEDCOM id is translated through personIdMap. The interest and alias lists below
            // go through the same map, so their links match the ids of the converted people.
            SetObjectBaseId( person, ResolveIdOrDefault( GetPersonId( n ), personIdMap ) );
            SetBiologySex( GetPersonBiology( person ), GetSexValue( GetPersonSex( n ) ) );
            // Privacy comes from three inputs together: the summary text, the private flag and the
            // read-only flag.
            person.Privacy = (Privacy)RunConvertPrivacy( GetPersonSummaryText( n ), IsPersonPrivate( n ), IsPersonReadOnly( n ) );
            CopyNames( individual.Names, person );
            ConvertMultimediaLinks( individual.Multimedia, person.Multimedia );
            ConvertNotes( individual.Notes, GetPersonNotes( person ) );
            ConvertCitations( individual.Citations, GetPersonCitations( person ) );
            ConvertUniqueIds( individual.GetObjectLinks(), person.CustomIds );
            ApplyRecordDate( GetIndividualChangeRecord( n ), person, person.LastSavedNotes );
            // Each list is translated id by id through the map passed in. Authors use authorIdMap;
            // the other three lists use personIdMap.
            AddMappedIdsToCollection( individual.GetReservations(), person.AncestralInterests, personIdMap );
            AddMappedIdsToCollection( individual.GetFamilyNames(), person.DescendantInterests, personIdMap );
            AddMappedIdsToCollection( individual.GetNicknames(), person.Aliases, personIdMap );
            AddMappedIdsToCollection( individual.GetTitles(), person.Authors, authorIdMap );
            ConvertAssociations( individual.Associations, person.Associations );
            ApplyPersonFlag1( person, individual.Flag1 );
            ApplyPersonFlag2( person, GetPersonFlag2( n ) );
            person.Flag3 = GetPersonFlag3( n );
            person.Flag4 = GetPersonFlag4( n );
            person.Flag5 = GetPersonFlag5( n );
            ApplyPersonFlag6( person, GetPersonFlag6( n ) );
            ApplyPersonFlag7( person, GetPersonFlag7( n ) );
            ApplyPersonFlag8( person, GetPersonFlag8( n ) );
            ApplyPersonFlag9( person, GetPersonFlag9( n ) );
            ApplyPersonIsEndOfTree( person, individual.IsEndOfTree );

            // A missing crest id is replaced by an empty string, so the lookup never receives
            // null. Only the first media name is used, and a record with no names gives null.
            if ( multimediaById.TryGetValue( individual.FamilyCrest ?? String.Empty, out var familyCrest ) )
                ApplyPersonFamilyCrestId( person, ((IEnumerable<string>)familyCrest.GetMediaNames()).FirstOrDefault() );

            // The crest source record sets the primary image. A face box is built only when that
            // image id is not blank and the individual is flagged as having a face.
            if ( multimediaById.TryGetValue( individual.GetCrestSource() ?? String.Empty, out var crestSource ) ) {
                ApplyPersonPrimaryImageId( person, ((IEnumerable<string>)crestSource.GetMediaNames()).FirstOrDefault() );
                if ( !IsBlankText( GetPersonPrimaryImageId( person ) ) && individual.HasFace ) {
                    person.HasFace = true;
                    var faceBox = new FaceBox();
                    ApplyFaceBoxX( faceBox, individual.GetDeathYear().Value );
                    ApplyFaceBoxY( faceBox, individual.GetBirthYear().Value );
                    faceBox.Width = individual.GetBurialYear().Value;
                    ApplyFaceBoxHeight( faceBox, individual.GetMarriageYear().Value );
                    ApplyPersonFace( person, faceBox );
                }
            }

            // Fallback image: when the store is available and no primary image was set above, the
            // first multimedia entry whose packaged file is an image becomes the primary image.
            if ( IsStoreAvailable() && IsBlankText( person.PrimaryImageId ) ) {
                var primaryImageId = person.Multimedia.FirstOrDefault( x => PackagedFile.IsImageFile( ((DataCollection)dataCollection).PackagedFileCollection.Find( x ) ) );
                if ( !IsBlankText( primaryImageId ) )
                    ApplyPersonPrimaryImageId( person, primaryImageId );
            }

            // Only the first note is looked at. If its text is not blank, its flat text and format
            // move into the story import and the note is removed, so the text is not kept in two
            // places.
            if ( IsStoreConnected() && ((NoteCollection)GetPersonNotes( person )).Notes.Any() ) {
                var note = ((NoteCollection)GetPersonNotes( person )).Notes[0];
                if ( !IsBlankText( note.Text ) ) {
                    ((Story)GetPersonStory( person )).Import.Text = (string)GetFlatNoteText( note );
                    SetFlatNoteFormat( GetStoryImport( GetPersonStory( person ) ), GetFlatNoteFormat( note ) );
                    RemoveNoteFromCollection( GetPersonNotes( person ), note );
                }
            }

            ConvertDnaTests( individual.GetDnaSamples(), individual.GetDnaReferences(), individual.GetDnaTests(), GetPersonBiology( person ) );
            // Events and ordinances go into their own list, so the merge and remove steps below
            // touch only them and not the residence or attribute facts added directly to facts.
            var events = new List<Fact>();
            ConvertEvents( individual.Facts, events, null, null );
            ConvertOrdinances( individual.GetOrdinances(), events );

            // Each GEDCOM address becomes its own residence fact. The occupation, religion,
            // education and military-service lists are passed along with every address.
            foreach ( var gedcomAddress in individual.GetAddresses() ) {
                var address = new Address();
                ConvertAddress( gedcomAddress, individual.GetOccupations(), individual.GetReligions(), individual.GetEducations(), individual.GetMilitaryServices(), address );
                var residence = new Fact();
                SetFactTag( residence, CreateFromIndex( 37260 ) );
                ApplyFactAddress( residence, address );
                facts.Add( residence );
            }

            // ParseEnumValue falls back to NotYetKnown, so a missing or unrecognised value adds no
            // fact.
            var hairColor = ParseEnumValue( GetHairColor( n ), HairColor.NotYetKnown );
            if ( hairColor != HairColor.NotYetKnown )
                facts.Add( new Fact { Tag = (string)CreateFromIndex( 37378 ), Details = hairColor.ToString() } );

            // Same pattern as hair colour: a fact is added only for a recognised value.
            var eyeColor = ParseEnumValue( individual.GetEyeColor(), EyeColor.NotYetKnown );
            if ( eyeColor != EyeColor.NotYetKnown ) {
                var eyeColorFact = new Fact();
                SetFactTag( eyeColorFact, CreateFromIndex( 43784 ) );
                ApplyFactDetails( eyeColorFact, eyeColor.ToString() );
                facts.Add( eyeColorFact );
            }

            // The relations value is parsed against the EyeColor enum and stored under its own
            // tag.
            var relationColor = ParseEnumValue( GetPersonRelations( n ), EyeColor.NotYetKnown );
            if ( relationColor != EyeColor.NotYetKnown ) {
                var relationColorFact = new Fact();
                SetFactTag( relationColorFact, CreateFromIndex( 43824 ) );
                ApplyFactDetails( relationColorFact, relationColor.ToString() );
                facts.Add( relationColorFact );
            }

            // This fact is added through person.Facts rather than the local facts variable.
            var bloodGroup = ParseEnumValue( GetPersonBloodGroup( n ), BloodGroup.NotYetKnown );
            if ( bloodGroup != BloodGroup.NotYetKnown ) {
                var bloodGroupFact = new Fact();
                SetFactTag( bloodGroupFact, CreateFromIndex( 43862 ) );
                ApplyFactDetails( bloodGroupFact, bloodGroup.ToString() );
                person.Facts.Add( bloodGroupFact );
            }

            // Facts sharing each of the first two tags are merged, and facts with the last two
            // tags are dropped. The remaining events are then appended after the residence and
            // attribute facts.
            FactValidator.MergeFactsWithTag( events, StringTable.GetString( 37236 ), true );
            FactValidator.MergeFactsWithTag( events, CreateFromIndex( 37248 ), true );
            FactValidator.RemoveFactsWithTag( events, CreateFromIndex( 13512 ) );
            FactValidator.RemoveFactsWithTag( events, StringTable.GetString( 37260 ) );
            facts.AddRange( events );

            // The living flag is applied only when the record states it; otherwise the person
            // keeps whatever value it had.
            if ( individual.IsLiving.HasValue )
                ApplyPersonIsLiving( person, individual.IsLiving.Value );

            // Non-blank restriction text always marks the person as not living and sets the death
            // cause. Because it runs after the explicit flag, it overrides a living flag from the
            // record.
            if ( !IsBlankText( individual.GetRestrictionText() ) ) {
                person.IsLiving = false;
                ApplyFactCause( GetPersonDeath( person ), GetDeathText( n ) );
            }

            // Living people return here, so the death-date handling below applies only to people
            // who are not living.
            if ( IsPersonLiving( person ) )
                return person;

            // Each check compares the death date's custom text with a fixed string. On a match,
            // the descriptor becomes Exact and the text is cleared. Later checks compare against
            // the text as it stands after any earlier clearing.
            var deathDate = GetFactDateValue( GetPersonDeath( person ) );
            if ( AreStringsEqual( GetCustomDateText( deathDate ), CreateFromIndex( 37198 ) ) ) {
                ApplyCustomDateDescriptor( deathDate, DateDescriptor.Exact );
                ((CustomDate)deathDate).Text = String.Empty;
            }

            // Besides normalising the date, this match adds a new primary fact under a separate
            // tag. For example, matching text leaves an Exact date with empty text plus one extra
            // primary fact in facts.
            if ( AreStringsEqual( GetCustomDateText( deathDate ), CreateFromIndex( 43896 ) ) ) {
                ((CustomDate)deathDate).DateDescriptor = DateDescriptor.Exact;
                ((CustomDate)deathDate).Text = String.Empty;
                var primaryFact = new Fact();
                SetFactTag( primaryFact, CreateFromIndex( 43916 ) );
                primaryFact.IsPrimary = true;
                facts.Add( primaryFact );
            }

            // Same as the previous block, with a different marker text and a different
            // primary-fact tag.
            if ( AreStringsEqual( GetCustomDateText( deathDate ), StringTable.GetString( 43928 ) ) ) {
                ApplyCustomDateDescriptor( deathDate, DateDescriptor.Exact );
                ((CustomDate)deathDate).Text = String.Empty;
                var primaryFact = new Fact();
                SetFactTag( primaryFact, CreateFromIndex( 39608 ) );
                primaryFact.IsPrimary = true;
                facts.Add( primaryFact );
            }

            return person;
        }

        /// <summary>
        /// The node must be a GEDCOM Source2. Scalar fields are copied as they are, and the text is
        /// converted through ConvertFlatNote.
        /// </summary>
        private static Source MapSource( object n ) {
            var gedcomSource = (Gedcom2.Gedcom5.Source2)n;
            var source = new Source();
            SetObjectBaseId( source, ResolveIdOrDefault( GetCitationId( n ), sourceIdMap ) );
            source.Abbreviation = gedcomSource.Abbreviation;
            source.Title = gedcomSource.Title;
            source.Author = gedcomSource.Author;
            source.Publisher = gedcomSource.Publisher;
            source.ActualText = ConvertFlatNote( gedcomSource.Text );
            source.ResponsibleAgency = gedcomSource.Data.ResponsibleAgency;
            var data = gedcomSource.Data;
            ConvertNotes( data.Notes, source.DataNotes );

            // A data event's type may hold several comma-separated names. Each name builds its own
            // descriptor and becomes a separate SourceDataEvent with the same date and place. For
            // example, a type value of "A,B" yields two data events.
            foreach ( var sourceEvent in data.Events ) {
                var typeNames = ((string)GetNameTypeValue( sourceEvent.Type )).Split( ',' );
                foreach ( var eventType in typeNames.Select( typeName => new DescriptorBuilder { Source = sourceEvent }.BuildDescriptor( typeName ) ) ) {
                    var dataEvent = new SourceDataEvent();
                    dataEvent.Descriptor = MapEventType( eventType );
                    dataEvent.DatePeriod = ConvertDateOrEmpty( sourceEvent.Date );
                    dataEvent.PlaceDetails.Description = sourceEvent.Place;
                    source.DataEvents.Add( dataEvent );
                }
            }

            // One SourceRepositoryCitation is made per call number, so a repository citation with
            // no call numbers adds nothing. Each instance gets its own converted copy of the
            // citation's notes.
            foreach ( var repositoryCitation in gedcomSource.RepositoryCitations ) {
                foreach ( var callNumber in repositoryCitation.GetCallNumbers() ) {
                    var repositoryCitationInstance = new SourceRepositoryCitation();
                    // An unmapped repository id yields null rather than a default id.
                    repositoryCitationInstance.Repository = ResolveIdOrNull( repositoryCitation.Id, repositoryIdMap );
                    repositoryCitationInstance.CallNumber = callNumber.CallNumber;
                    // The mapped multimedia value comes back as a pair: the standard type and the
                    // custom type text.
                    var (type, location) = MapMultimediaType( callNumber.Type );
                    repositoryCitationInstance.MultimediaType = type;
                    repositoryCitationInstance.CustomMultimediaType = location;
                    ConvertNotes( repositoryCitation.Notes, repositoryCitationInstance.Notes );
                    source.Repositories.Add( repositoryCitationInstance );
                }
            }

            ConvertMultimediaLinks( gedcomSource.Multimedia, source.Multimedia );
            ConvertNotes( gedcomSource.Notes, source.Notes );
            ConvertUniqueIds( gedcomSource.GetObjectLinks(), source.CustomIds );
            ApplyRecordDate( GetCitationSummary( n ), source, source.LastSavedNotes );
            ConvertExtensions( gedcomSource.GetExtensions(), source.CustomTags );

            // Runs only when the source has a date. It joins the publisher with the date formatted
            // under the invariant culture, using the separator string.
            if ( !IsEmptyText( gedcomSource.Date ) )
                StringHelpers.JoinNonBlankValues( (string)CreateFromIndex( 20128 ), new[] { source.Publisher, (string)FormatWithProvider( GetInvariantCulture(), StringTable.GetString( 43944 ), gedcomSource.Date ) } );

            return source;
        }

        /// <summary>
        /// The node must be a GEDCOM Repository2. Its name becomes the title. Phones, faxes, emails
        /// and websites go into the repository's address together with the contact address.
        /// </summary>
        private static Telvozo.MyFamilyTree.Repository MapRepository( object n ) {
            var gedcomRepository = (Gedcom2.Gedcom5.Repository2)n;
            var repository = new Telvozo.MyFamilyTree.Repository();
            SetObjectBaseId( repository, ResolveIdOrDefault( GetContactId( n ), repositoryIdMap ) );
            repository.Title = gedcomRepository.Name;
            ConvertAddress( GetContactAddress( n ), gedcomRepository.GetPhones(), gedcomRepository.GetFaxes(), gedcomRepository.GetEmails(), gedcomRepository.GetWebsites(), repository.Address );
            ConvertNotes( gedcomRepository.Notes, repository.Notes );
            ConvertUniqueIds( gedcomRepository.GetObjectLinks(), repository.CustomIds );
            ApplyRecordDate( GetContactSummary( n ), repository, repository.LastSavedNotes );
            return repository;
        }
    }
}
