/*
 * Splits an HTML string into tokens: text runs, start and end tag openings, names, equal signs,
 * values, tag closes and comments. It keeps a two-character window (current and next), and Advance
 * decodes numeric and named character references as it moves, flagging decoded characters through
 * isEntity so they are never taken as markup. Callers choose the read method by context: ReadNext
 * between tags, then ReadTag, ReadEquals and ReadQuotedValue inside a tag, reading Kind and Text
 * after each call. CDATA sections, declarations and processing instructions are skipped, and text
 * collapses each run of whitespace or control characters to one space.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using App.Markup;
using bc;
using Localization3;
using Startup;

namespace Markup
{
	internal class HtmlTokenizer
	{
		private readonly TextReader reader;
		/// <summary>
		/// Holds -1 once input is exhausted; after a character reference it holds the decoded value
		/// rather than the raw '&amp;'.
		/// </summary>
		private int currentCode;
		private char current;
		private int nextCode;
		private char next;
		private char previous;
		private bool lastWasSpace;
		/// <summary>
		/// True when current came from a character reference, so a decoded '&lt;', '&gt;' or quote
		/// counts as text.
		/// </summary>
		private bool isEntity;
		private readonly StringBuilder buffer;
		private TokenKind kind;

		internal TokenKind Kind
		{
			get { return kind; }
		}

		internal string Text
		{
			get { return buffer.ToString(); }
		}

		private bool IsEof
		{
			get { return currentCode == -1; }
		}

		private bool IsTagStart
		{
			// A '<' followed by a space is not a tag start, so "a < b" stays text.
			get { return current == '<' && (next == '/' || IsNameStartChar(next)) && !isEntity; }
		}

		private bool IsSpecialTagStart
		{
			get { return current == '<' && (next == '!' || next == '%') && !isEntity; }
		}

		internal HtmlTokenizer(string text)
		{
			Initialize();
			reader = new StringReader(text);
			// current starts as a space and next is primed with the first character; the Advance
			// below shifts that character into current. For an empty string nextCode is -1, so the
			// first ReadNext returns EndOfFile.
			currentCode = 0;
			current = ' ';
			nextCode = reader.Read();
			next = (char)nextCode;
			previous = ' ';
			lastWasSpace = true;
			buffer = new StringBuilder(100);
			kind = TokenKind.Text;
			Advance();
		}

		internal void ReadNext()
		{
			buffer.Length = 0;
			if (IsEof)
			{
				kind = TokenKind.EndOfFile;
				return;
			}
			if (IsTagStart)
			{
				Advance();
				if (current != '/')
				{
					kind = TokenKind.TagOpen;
					buffer.Append('<');
					// Setting lastWasSpace drops leading whitespace in text read after a start
					// tag, while after an end tag a following space is kept as one.
					lastWasSpace = true;
					return;
				}
				buffer.Append(StringTable.cwao(19932));
				kind = TokenKind.EndTagOpen;
				Advance();
				lastWasSpace = false;
				return;
			}
			if (IsSpecialTagStart)
			{
				Advance();
				// current is now '!' or '%', and next picks the construct: '[' for CDATA, '-' for
				// a comment, anything else for a declaration.
				if (next == '[')
				{
					SkipCData();
				}
				else if (next == '-')
				{
					ReadComment();
				}
				else
				{
					SkipDeclaration();
				}
				return;
			}
			kind = TokenKind.Text;
			while (!IsTagStart && !IsEof && !IsSpecialTagStart)
			{
				// Processing instructions inside text are skipped without ending the text token.
				if (current == '<' && !isEntity && next == '?')
				{
					SkipProcessingInstruction();
					continue;
				}
				if (current <= ' ')
				{
					if (!lastWasSpace)
					{
						buffer.Append(' ');
					}
					lastWasSpace = true;
				}
				else
				{
					buffer.Append(current);
					lastWasSpace = false;
				}
				Advance();
			}
		}

		internal void ReadTag()
		{
			buffer.Length = 0;
			if (IsEof)
			{
				kind = TokenKind.EndOfFile;
				return;
			}
			SkipWhitespace();
			if (current == '>' && !isEntity)
			{
				kind = TokenKind.TagClose;
				buffer.Append('>');
				Advance();
				return;
			}
			if (current == '/' && next == '>')
			{
				kind = TokenKind.EmptyTagClose;
				buffer.Append(StringTable.cwao(19940));
				Advance();
				Advance();
				lastWasSpace = false;
				return;
			}
			// Any other character becomes a one-character Value and is consumed, so a caller
			// looping on ReadTag still makes progress.
			if (!IsNameStartChar(current))
			{
				kind = TokenKind.Value;
				buffer.Append(current);
				Advance();
				return;
			}
			kind = TokenKind.Name;
			while (IsNameChar(current) && !IsEof)
			{
				buffer.Append(current);
				Advance();
			}
		}

		/// <summary>
		/// Always reports EqualSign with text "=", consuming an '=' only when one is present.
		/// </summary>
		internal void ReadEquals()
		{
			buffer.Length = 0;
			buffer.Append('=');
			kind = TokenKind.EqualSign;
			SkipWhitespace();
			if (current == '=')
			{
				Advance();
			}
		}

		internal void ReadQuotedValue()
		{
			buffer.Length = 0;
			SkipWhitespace();
			kind = TokenKind.Value;
			char first = current;
			// The quotes are not part of Text, and a decoded quote character does not end the
			// value.
			if ((first == '\'' || first == '"') && !isEntity)
			{
				char quote = current;
				Advance();
				while ((current != quote || isEntity) && !IsEof)
				{
					buffer.Append(current);
					Advance();
				}
				if (current == quote)
				{
					Advance();
				}
				return;
			}
			// An unquoted value runs until whitespace or '>'.
			while (!IsEof && !char.IsWhiteSpace(current) && current != '>')
			{
				buffer.Append(current);
				Advance();
			}
		}

		private void Advance()
		{
			if (currentCode == -1)
			{
				// Advancing past the end throws.
				throw new InvalidOperationException(StringTable.cwao(27422));
			}
			previous = current;
			current = next;
			currentCode = nextCode;
			isEntity = false;
			ReadNextChar();
			if (current != '&')
			{
				return;
			}
			if (next == '#')
			{
				int value = 0;
				ReadNextChar();
				// A numeric reference reads at most 7 digits; "&#65;" yields 'A' with isEntity
				// set.
				for (int digits = 0; digits < 7 && char.IsDigit(next); digits++)
				{
					value = 10 * value + (nextCode - 48);
					ReadNextChar();
				}
				if (next == ';')
				{
					ReadNextChar();
					currentCode = value;
					current = (char)currentCode;
					isEntity = true;
				}
				else
				{
					// Without a closing ';', as in "&#65x", the '&' and digits are dropped and
					// current becomes 'x'.
					current = next;
					currentCode = nextCode;
					ReadNextChar();
					isEntity = false;
				}
				return;
			}
			// A '&' not followed by a letter stays a literal '&'.
			if (!char.IsLetter(next))
			{
				return;
			}
			string name = string.Empty;
			// Named references read at most 10 letters or digits and must end with ';' and be
			// found in HtmlEntityTable.
			for (int length = 0; length < 10 && (char.IsLetter(next) || char.IsDigit(next)); length++)
			{
				name = string.Concat(name, next.ToString());
				ReadNextChar();
			}
			if (next != ';')
			{
				current = next;
				currentCode = nextCode;
				ReadNextChar();
				isEntity = false;
				return;
			}
			ReadNextChar();
			if (HtmlEntityTable.ContainsInEntityMap(name))
			{
				current = HtmlEntityTable.GetEntityChar(name);
				currentCode = current;
				isEntity = true;
				return;
			}
			// An unknown name ending in ';', as in "&foo;x", is dropped and current becomes 'x'.
			current = next;
			currentCode = nextCode;
			ReadNextChar();
			isEntity = false;
		}

		private void ReadNextChar()
		{
			// Once the end is reached, nextCode stays -1 and the reader is not read again.
			if (nextCode == -1)
			{
				return;
			}
			nextCode = reader.Read();
			next = (char)nextCode;
		}

		private void SkipWhitespace()
		{
			while (true)
			{
				// Inside a tag, "<?", "<!" and "<%" constructs are skipped as whitespace: "<!["
				// runs up to "]]>", the others up to '>'.
				if (current == '<' && (next == '?' || next == '!' || next == '%'))
				{
					Advance();
					if (next == '[')
					{
						while (!IsEof && !(previous == ']' && current == ']' && next == '>'))
						{
							Advance();
						}
					}
					else
					{
						while (!IsEof && current != '>')
						{
							Advance();
						}
					}
					if (current == '>')
					{
						Advance();
					}
				}
				if (!char.IsWhiteSpace(current))
				{
					return;
				}
				Advance();
			}
		}

		private bool IsNameStartChar(char c)
		{
			return c == '_' || char.IsLetter(c);
		}

		private bool IsNameChar(char c)
		{
			return IsNameStartChar(c)
				|| c == '.'
				|| c == '-'
				|| c == ':'
				|| char.IsDigit(c)
				|| IsNonSpacingMark(c)
				|| IsSpacingCombiningMark(c);
		}

		private bool IsNonSpacingMark(char c)
		{
			return char.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark;
		}

		private bool IsSpacingCombiningMark(char c)
		{
			return char.GetUnicodeCategory(c) == UnicodeCategory.SpacingCombiningMark;
		}

		private void SkipCData()
		{
			kind = TokenKind.Text;
			buffer.Length = 0;
			// Moves past "![", then discards everything up to and including "]>"; the token is an
			// empty Text.
			Advance();
			Advance();
			while ((current != ']' || next != '>') && !IsEof)
			{
				Advance();
			}
			if (!IsEof)
			{
				Advance();
				Advance();
			}
		}

		private void ReadComment()
		{
			kind = TokenKind.Comment;
			buffer.Length = 0;
			// Moves past "!--". The comment ends at "-->" or "!>"; a "--" not followed by '>' is
			// kept, so "a--b" yields "a--b".
			Advance();
			Advance();
			Advance();
			while (true)
			{
				if (!IsEof && !(current == '-' && next == '-') && !(current == '!' && next == '>'))
				{
					buffer.Append(current);
					Advance();
					continue;
				}
				if (IsEof)
				{
					return;
				}
				Advance();
				if (previous == '-' && current == '-' && next == '>')
				{
					Advance();
					Advance();
					return;
				}
				if (previous == '!' && current == '>')
				{
					Advance();
					return;
				}
				buffer.Append(previous);
			}
		}

		private void SkipDeclaration()
		{
			kind = TokenKind.Text;
			buffer.Length = 0;
			// Skips to the first '>' that did not come from a character reference, and consumes
			// it.
			Advance();
			while (!IsEof && (current != '>' || isEntity))
			{
				Advance();
			}
			if (!IsEof)
			{
				Advance();
			}
		}

		private void SkipProcessingInstruction()
		{
			// Skips "<?" and everything up to and including "?>" or "/>".
			Advance();
			Advance();
			while (true)
			{
				char c = current;
				if ((c == '?' || c == '/') && next == '>')
				{
					break;
				}
				if (IsEof)
				{
					break;
				}
				Advance();
			}
			if (!IsEof)
			{
				Advance();
				Advance();
			}
		}

		/// <summary>
		/// Runs once per construction, before the reader is created.
		/// </summary>
		internal static void Initialize()
		{
			Bootstrapper.cwdq();
		}
	}
}
