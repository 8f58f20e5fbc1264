/*
 * Reads one attribute record from a GEDCOM-style line stream into a new Fact and fills an
 * AgeAtEvent from an age line. ReadAttributeFact starts on the record's own line held in the
 * shared currentLine. It maps the tag, reads the record's value, then walks the child lines one
 * level deeper and hands each to a helper that reads into the fact. ParseAgeAtEvent reads only
 * currentLine and does not move on to other lines. The loop also stops when the shared
 * levelZeroReached flag is set.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
namespace Telvozo.MyFamilyTree
{
	internal partial class FTWTextImport
	{
		[ MethodImpl( MethodImplOptions.NoInlining ) ]
		private static Fact ReadAttributeFact( object a, object b )
		{
			Fact fact = new Fact();
			// The record's level is captured before any line is read, because the loop below
			// compares every later line against it to find where the record ends.
			int? level = ( ( GedcomLine )currentLine ).Level;
			fact.Tag = ( ( GedcomLine )currentLine ).Tag;
			string tag = fact.Tag;

			// The first matching branch wins; a tag that matches no branch keeps its raw value
			// from the file.
			if ( StringEquals( tag, koo( 49590 ) ) )
				fact.Tag = koo( 52226 );
			else if ( StringEquals( tag, koo( 49778 ) ) )
				fact.Tag = koo( 52284 );
			else if ( StringEquals( tag, koo( 49830 ) ) )
			{
				// These branches store a fixed CustomFactTag, but a matching child line handled
				// further down can overwrite it.
				fact.Tag = koo( 46116 );
				fact.CustomFactTag = koo( 52296 );
			}
			else if ( StringEquals( tag, koo( 49668 ) ) )
				fact.Tag = koo( 52250 );
			else if ( StringEquals( tag, koo( 49618 ) ) )
				fact.Tag = koo( 52238 );
			else if ( StringEquals( tag, koo( 46116 ) ) )
				fact.Tag = koo( 46116 );
			else if ( StringEquals( tag, koo( 49644 ) ) )
				fact.Tag = koo( 46274 );
			else if ( StringEquals( tag, koo( 49464 ) ) )
				fact.Tag = koo( 52180 );
			else if ( StringEquals( tag, koo( 49730 ) ) )
				fact.Tag = koo( 52274 );
			else if ( StringEquals( tag, koo( 49496 ) ) )
				fact.Tag = koo( 52190 );
			else if ( StringEquals( tag, koo( 49542 ) ) )
				fact.Tag = koo( 52214 );
			else if ( StringEquals( tag, koo( 49528 ) ) )
				fact.Tag = koo( 52202 );
			else if ( StringEquals( tag, koo( 49792 ) ) )
			{
				fact.Tag = koo( 46116 );
				fact.CustomFactTag = koo( 46286 );
			}
			else if ( StringEquals( tag, koo( 49568 ) ) )
				fact.Tag = koo( 46128 );
			else if ( StringEquals( tag, koo( 49688 ) ) )
				fact.Tag = koo( 52262 );
			else if ( StringEquals( tag, koo( 49708 ) ) )
				fact.Tag = koo( 52058 );

			// This test uses the mapped fact.Tag, not the raw tag from the file, so it still works
			// after the mapping above has renamed the tag.
			if ( StringEquals( fact.Tag, koo( 52180 ) ) || StringEquals( fact.Tag, koo( 52190 ) ) )
			{
				int number;
				// Only unsigned digits in the range 0 to 999 are taken as NumberDetails; a sign,
				// blank data or 1000 and above goes to WriteLog instead.
				if ( int.TryParse( ( ( GedcomLine )currentLine ).Data, NumberStyles.None, ( IFormatProvider )GetInvariantCulture(), out number ) && number >= 0 && number < 1000 )
					fact.NumberDetails = new int?( number );
				else
					WriteLog( "", null );
			}
			else
				fact.Details = ReadText();

			// The loop ends when lines run out, when levelZeroReached is set, or at the first line
			// whose level is at most the record's own. For a record at level 1, level 2 lines are
			// handled, level 3 lines are skipped, and the next level 1 line ends the loop.
			while ( HasMoreLines() )
			{
				if ( levelZeroReached )
					break;
				// Moving to the next line before the level test means the first pass leaves the
				// record's own line behind.
				MoveToNextLine();
				if ( LevelAtMost( level ) )
					break;
				if ( level + 1 != ( ( GedcomLine )currentLine ).Level )
					continue;

				tag = ( ( GedcomLine )currentLine ).Tag;
				if ( StringEquals( tag, koo( 50502 ) ) || StringEquals( tag, koo( 48496 ) ) || StringEquals( tag, koo( 50548 ) ) || StringEquals( tag, koo( 50538 ) ) || StringEquals( tag, koo( 50474 ) ) || StringEquals( tag, koo( 50516 ) ) )
					ParseGedcomAddress( fact.FullAddress );
				else if ( StringEquals( tag, koo( 50558 ) ) )
					ParseGedcomRepository( fact.FullAddress );
				else if ( StringEquals( tag, koo( 51308 ) ) )
					fact.CustomFactTag = StringEquals( fact.Tag, ( ( GedcomLine )currentLine ).Data ) ? string.Empty : ( ( GedcomLine )currentLine ).Data;
				else if ( StringEquals( tag, koo( 48740 ) ) )
					ReadMultimedia( a, fact );
				else if ( StringEquals( tag, koo( 52136 ) ) )
					fact.Cause = ReadText();
				else if ( StringEquals( tag, koo( 52150 ) ) )
					ParseAgeAtEvent( fact.AgeAtEvent );
				else if ( StringEquals( tag, koo( 48728 ) ) )
					ParseGedcomNotes( a, fact );
				else if ( StringEquals( tag, koo( 49688 ) ) )
					fact.ReligiousAffiliation = ReadText();
				else if ( StringEquals( tag, koo( 47178 ) ) )
					fact.Citations.Citations.Add( ReadSourceCitation( a ) );
				else if ( StringEquals( tag, koo( 47220 ) ) )
				{
					// The parsed date is normalised in this order: a double date becomes Span,
					// After becomes FromOnly, and Before becomes ToOnly. A date already set to
					// Span matches neither of the later tests.
					fact.FactDate = GedcomTypeHelper.ParseGedcomDate( ( ( GedcomLine )currentLine ).Data );
					if ( fact.FactDate.IsDoubleDate )
						fact.FactDate.DateDescriptor = DateDescriptor.Span;
					if ( fact.FactDate.DateDescriptor == DateDescriptor.After )
						fact.FactDate.DateDescriptor = DateDescriptor.FromOnly;
					if ( fact.FactDate.DateDescriptor == DateDescriptor.Before )
						fact.FactDate.DateDescriptor = DateDescriptor.ToOnly;
				}
				else if ( StringEquals( tag, koo( 48898 ) ) )
					ReadPlace( a, fact.PlaceDetails );
				else if ( StringEquals( tag, koo( 48948 ) ) )
					fact.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice( ( ( GedcomLine )currentLine ).Data );
				else if ( StringEquals( tag, koo( 51434 ) ) )
					fact.ResponsibleAgency = ReadText();
				else if ( StringEquals( tag, koo( 52160 ) ) )
					WriteLog( "", null );
				else
					WriteLog( "", null );
			}

			// The second argument is used only here: null gives an individual fact, and any other
			// value gives a family fact.
			fact.FactType = b == null ? FactType.Individual : FactType.Family;
			return fact;
		}

		[ MethodImpl( MethodImplOptions.NoInlining ) ]
		private static void ParseAgeAtEvent( object a )
		{
			AgeAtEvent age = ( AgeAtEvent )a;
			// The uppercased copy is used only for the three keyword tests. The regex and the
			// prefix tests below read the original data.
			string ageText = ( string )ToUpperInvariant( ( ( GedcomLine )currentLine ).Data );

			// A keyword match sets only the Type and returns, leaving Prefix, Years, Months and
			// Days untouched.
			if ( StringEquals( ageText, koo( 52312 ) ) )
			{
				age.Type = AgeAtEventType.Stillborn;
				return;
			}
			if ( StringEquals( ageText, koo( 50932 ) ) )
			{
				age.Type = AgeAtEventType.Child;
				return;
			}
			if ( StringEquals( ageText, koo( 52334 ) ) )
			{
				age.Type = AgeAtEventType.Infant;
				return;
			}

			// Calculated is the Type that stays when the data fails ageRegex. Only a match moves
			// on to Custom and fills the numbers.
			age.Type = AgeAtEventType.Calculated;
			if ( !RegexIsMatch( ageRegex, ( ( GedcomLine )currentLine ).Data ) )
			{
				WriteLog( "", null );
				return;
			}

			age.Type = AgeAtEventType.Custom;
			if ( TrimmedStartsWith( ( ( GedcomLine )currentLine ).Data, koo( 46960 ) ) )
				age.Prefix = AgeAtEventPrefix.LessThan;
			else if ( TrimmedStartsWith( ( ( GedcomLine )currentLine ).Data, koo( 46966 ) ) )
				age.Prefix = AgeAtEventPrefix.GreaterThan;
			else
				age.Prefix = AgeAtEventPrefix.Blank;

			int years, months, days;
			// With NumberStyles.None, any text left after the replacement makes TryParse fail and
			// output 0. A component that is absent from the data therefore ends up as 0 rather
			// than as an error.
			int.TryParse( ( string )ReplaceText( GetMatchValue( MatchIgnoreCase( ( ( GedcomLine )currentLine ).Data, koo( 52350 ) ) ), koo( 38846 ), string.Empty ), NumberStyles.None, ( IFormatProvider )GetInvariantCulture(), out years );
			int.TryParse( ( string )ReplaceText( GetMatchValue( MatchIgnoreCase( ( ( GedcomLine )currentLine ).Data, koo( 52374 ) ) ), koo( 52398 ), string.Empty ), NumberStyles.None, ( IFormatProvider )GetInvariantCulture(), out months );
			int.TryParse( ( string )ReplaceText( GetMatchValue( MatchIgnoreCase( ( ( GedcomLine )currentLine ).Data, koo( 52404 ) ) ), koo( 38922 ), string.Empty ), NumberStyles.None, ( IFormatProvider )GetInvariantCulture(), out days );
			age.Years = years;
			age.Months = months;
			age.Days = days;
		}
	}
}
