/*
 * Parses one line of text into the fields of a ParsedItem. Parse first copies the line, minus
 * control characters, into a static char buffer shared by all instances. A CursorState then walks
 * four space-separated fields in fixed order: title, an optional @-delimited path, summary, and
 * the remaining value. Those fields become Level, Tag, notes, url and Data, which in turn set the
 * visible and enabled flags. Any exception is logged, the buffer zeroed and the item cleared.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using ErrorReporting;
using Localization3;
using Parsing2;
using Startup;
using StringExtensions;

namespace Core.Contexts
{
    internal class SpacedTextParser : ParsedItem
    {
        static readonly Regex GroupSplitter;
        /// <summary>
        /// Its capacity is kept in ParsedItem's revision value and doubles on demand.
        /// </summary>
        static char[] buffer;
        bool dq;
        internal bool FixConcatenationSpacing
        {
            get => dq;
            set => dq = value;
        }
        /// <summary>
        /// InitializeHelpers runs before the string table is read for the regex pattern.
        /// </summary>
        static SpacedTextParser()
        {
            InitializeHelpers();
            GroupSplitter = new Regex( LookupString( 277648 ), RegexOptions.Compiled );
            buffer = new char[GetBufferLimit()];
        }
        public SpacedTextParser()
        {
            InitializeHelpers();
        }
        public override bool Parse( string a )
        {
            try
            {
                Clear();
                var i = new CursorState();
                // Length counts the valid chars written, not the array size.
                i.Length = GetVisibleLength( a );
                i.Position = 0;
                i.Chars = buffer;
                // Order matters: each read starts where the previous one left the cursor.
                ReadTitle( ref i );
                ReadPath( ref i );
                ReadSummary( ref i );
                ReadValue( ref i );
                ParseLevel();
                ParseTag();
                ParseNotes();
                ParseUrl();
                ParseData();
                var k = Level;
                // Level is widened to int?, so the test is true only when Level is present and
                // zero; title "0" with a non-empty path makes the item visible.
                var fq = k.HasValue ? (int?)k.GetValueOrDefault() : null;
                var h = 0;
                SetIsVisible( ( fq == h & fq != null ) && !string.IsNullOrEmpty( GetNotes() ) );
                SetIsEnabled( !string.IsNullOrEmpty( GetUrl() ) );
                Array.Clear( buffer, 0, i.Length );
                // Succeeds only when the title parsed as a byte (0–255) and the summary gave a
                // non-blank tag.
                return Level.HasValue && !string.IsNullOrWhiteSpace( Tag );
            }
            catch( Exception a3 )
            {
                ReportingService.SubmitLog( a3, true, null, null, null, null );
                // Clears the whole capacity, since the written length is unknown here.
                Array.Clear( buffer, 0, ParsedItem.GetRevision() );
                Clear();
            }
            return false;
        }
        static int GetVisibleLength( string a )
        {
            if( a == null )
            {
                return 0;
            }
            var c = a.TrimStart();
            var b = 0;
            for( var d = 0; d < c.Length; d++ )
            {
                var e = c[d];
                // When the write index reaches capacity, a doubled array keeps the written chars
                // and the new capacity is recorded.
                if( b >= ParsedItem.GetRevision() )
                {
                    var f = new char[GetBufferLimit() * 2];
                    Array.Copy( buffer, 0, f, 0, GetBufferLimit() );
                    SetBufferLimit( GetBufferLimit() * 2 );
                    buffer = f;
                }
                if( e == '\u007F' || ( e >= '\u0001' && e <= '\u001F' && e != '\t' ) )
                {
                    continue;
                }
                buffer[b++] = e == '\uFEFF' ? '\u2060' : e;
            }
            return b;
        }
        /// <summary>
        /// The slice ends just past the space after the token, so "12 x" gives title "12 " and
        /// leaves the cursor on "x"; byte.TryParse accepts the trailing space.
        /// </summary>
        void ReadTitle( ref CursorState a )
        {
            if( a.Position >= a.Length )
            {
                return;
            }
            var e = a.Position;
            var c = a.Chars[a.Position];
            while( c == ' ' && a.Position < a.Length )
            {
                c = a.Chars[a.Position++];
            }
            while( c != ' ' && a.Position < a.Length )
            {
                c = a.Chars[a.Position++];
            }
            SetTitle( new string( a.Chars, e, a.Position - e ) );
        }
        void ReadPath( ref CursorState a )
        {
            if( a.Position >= a.Length )
            {
                return;
            }
            var e = a.Position;
            var c = a.Chars[a.Position];
            while( c == ' ' && a.Position < a.Length )
            {
                c = a.Chars[a.Position++];
            }
            if( c != '@' )
            {
                a.Position = e;
                return;
            }
            a.Position++;
            c = a.Chars[a.Position];
            a.Position++;
            while( c != '@' && a.Position < a.Length )
            {
                c = a.Chars[a.Position++];
            }
            while( c != ' ' && a.Position < a.Length )
            {
                c = a.Chars[a.Position++];
            }
            // Nothing follows the path, so the item is cleared; with the cursor at the end, the
            // later reads return at once.
            if( a.Length == a.Position )
            {
                Clear();
                return;
            }
            SetPath( new string( a.Chars, e, a.Position - e ) );
        }
        void ReadSummary( ref CursorState a )
        {
            if( a.Position >= a.Length )
            {
                return;
            }
            var b = a.Position;
            var c = a.Chars[a.Position];
            while( c == ' ' && a.Position < a.Length )
            {
                c = a.Chars[a.Position++];
            }
            while( c != ' ' && a.Position < a.Length )
            {
                c = a.Chars[a.Position++];
            }
            SetSummary( new string( a.Chars, b, a.Position - b ) );
        }
        void ReadValue( ref CursorState a )
        {
            if( a.Position >= a.Length )
            {
                return;
            }
            var d = SkipSpaces( ref a );
            var c = FindLastNonSpace( ref a );
            if( c - d > 1 && a.Chars[d] == '@' && a.Chars[c] == '@'
                && StringHelpers.CountCharBetween( a.Chars, d + 1, c - 1, '@' ) == 0 )
            {
                SetCode( new string( a.Chars, a.Position, a.Length - a.Position ) );
                return;
            }
            SetGroup( new string( a.Chars, a.Position, a.Length - a.Position ) );
        }
        /// <summary>
        /// If only spaces remain, the cursor position is returned.
        /// </summary>
        static int SkipSpaces( ref CursorState a )
        {
            var b = a.Position;
            while( b < a.Length )
            {
                if( a.Chars[b] != ' ' )
                {
                    return b;
                }
                b++;
            }
            return a.Position;
        }
        static int FindLastNonSpace( ref CursorState a )
        {
            for( var b = a.Length - 1; b >= a.Position; b-- )
            {
                if( a.Chars[b] != ' ' )
                {
                    return b;
                }
            }
            return a.Length - 1;
        }
        void ParseLevel()
        {
            if( byte.TryParse( GetTitle(), out var b ) )
            {
                Level = b;
                return;
            }
            Clear();
        }
        void ParseTag()
        {
            // FormC makes composed and decomposed spellings compare equal in ParseData.
            Tag = GetSummary()?.Trim()?.Normalize( NormalizationForm.FormC );
        }
        void ParseNotes()
        {
            SetNotes( GetPath()?.Trim() );
        }
        void ParseUrl()
        {
            SetUrl( GetCode()?.Trim() );
        }
        /// <summary>
        /// One tag appends each regex-split piece; two others append the group, after a separator
        /// when FixConcatenationSpacing is set; other tags overwrite Data.
        /// </summary>
        void ParseData()
        {
            var a = Tag;
            if( a == LookupString( 46232 ) )
            {
                foreach( var e in GroupSplitter.Split( GetGroup() ?? string.Empty ) )
                {
                    Data = Data + ReplaceMarkers( e );
                }
                return;
            }
            if( a == LookupString( 46546 ) || a == LookupString( 93150 ) )
            {
                if( FixConcatenationSpacing )
                {
                    Data = Data + LookupString( 19724 );
                }
                Data = Data + ReplaceMarkers( GetGroup() );
                return;
            }
            Data = ReplaceMarkers( GetGroup() );
        }
        /// <summary>
        /// Null stays null; the replacement matches ordinally.
        /// </summary>
        static string ReplaceMarkers( string a )
        {
            if( a == null )
            {
                return null;
            }
            return (string)StringHelpers.ReplaceWith( a, LookupString( 57794 ), LookupString( 55490 ), StringComparison.Ordinal );
        }
        static int GetBufferLimit()
        {
            return ParsedItem.GetRevision();
        }
        static void SetBufferLimit( int a )
        {
            ParsedItem.SetRevision( a );
        }
        static void InitializeHelpers()
        {
            Bootstrapper.cwdq();
        }
        static string LookupString( int a )
        {
            return (string)StringTable.cwao( a );
        }
        private struct CursorState
        {
            public int Position;
            public int Length;
            public char[] Chars;
        }
    }
}
