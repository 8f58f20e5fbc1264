/*
 * Parses one text line made of a level, an optional @-delimited cross-reference, a tag and a value
 * into the properties of the GedcomLineBase it extends. Parse first copies the line into a static
 * 4096-character buffer that every instance shares, dropping control characters on the way. It
 * then moves one cursor struct, passed by reference, through four token readers in a fixed order,
 * and each reader starts where the previous one stopped. Texts from base members are then parsed,
 * trimmed, normalized or rewritten and assigned to Level, Tag, Data and two setters. Parse finally
 * clears the used part of the buffer, and any exception is logged and turns into a false result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Telvozo.Authentication;
using Telvozo.Stubs;
using MyFamilyTree.Classes;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace Telvozo.Watchers
{
	internal class QueueCodeWatcher : GedcomLineBase
	{
		/// <summary>
		/// Typed as object, but the static constructor makes it a char[4096] and it holds nothing
		/// else. Because it is static, each Parse call overwrites the text left by any other
		/// instance.
		/// </summary>
		private static readonly object dispatcherService;

		/// <summary>
		/// Returns true after a full parse. On any exception it logs the error, clears the whole
		/// buffer and returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Parse(string param)
		{
			try
			{
				SetSchema();
				ProducerProcessException last = default(ProducerProcessException);
				// The returned count becomes the cursor's exclusive end. A line that keeps more
				// than 4096 characters makes the copy throw, and the catch below turns that into
				// false.
				last.m_ContainerGetter = TestSupportedAccount(param);
				last.contextGetter = 0;
				last.exporterGetter = (char[])dispatcherService;
				// These readers must run in this order, because each one reads from the position
				// the previous one left. For "0 @I1@ INDI" the level reader stops at 1, the xref
				// reader at 6 and the tag reader at 11, the end, so the value reader returns at
				// once.
				PostItem(ref last);
				PopItem(ref last);
				CalcItem(ref last);
				ResolveItem(ref last);
				AddItem();
				PrintItem();
				MoveItem();
				PrepareItem();
				DefineItem();
				int? level = Level;
				int num = 0;
				// The flag is true only when Level has a value equal to 0 and DefineSchema returns
				// a non-empty string. A null Level gives false.
				IncludeSchema(level.GetValueOrDefault() == num & level.HasValue && !DisableSupportedAccount(DefineSchema()));
				InstantiateSchema(!DisableSupportedAccount(ManageSchema()));
				// Only the characters this call wrote are zeroed, so the whole buffer is zero
				// again for the next line.
				CollectSupportedAccount(dispatcherService, 0, last.m_ContainerGetter);
				return true;
			}
			catch (Exception ex)
			{
				Telvozo.MyFamilyTree.Logger.Log(ex, true);
				// The cursor is not available here, so the full buffer length is cleared.
				CollectSupportedAccount(dispatcherService, 0, 4096);
				SetSchema();
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int ReflectItem(object reference)
		{
			// TrimStart with an empty array strips leading white space. Null input returns 0 and
			// leaves the buffer untouched.
			reference = (reference != null) ? FlushSupportedAccount(reference, new char[0]) : null;
			if (reference == null)
			{
				return 0;
			}
			int num = 0;
			string reference2 = (string)reference;
			for (int num2 = 0; num2 < VisitSupportedAccount(reference2); num2++)
			{
				char c = SortSupportedAccount(reference2, num2);
				// Characters 1 to 31 other than tab are dropped, as is DEL, but NUL is kept. A
				// byte order mark is stored as a word joiner. For "0", a bell character and "
				// HEAD", the bell is skipped and 6 is returned.
				if ((c >= '\u0001' && c <= '\u001f' && c != '\t') || c == '\u007f')
				{
					continue;
				}
				((char[])dispatcherService)[num++] = (c == '\ufeff') ? '\u2060' : c;
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QueueCodeWatcher()
		{
			GetSupportedAccount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static QueueCodeWatcher()
		{
			GetSupportedAccount();
			dispatcherService = new char[4096];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PostItem(ref ProducerProcessException reference)
		{
			// ReflectItem already removed leading white space, so the space-skipping loop normally
			// does not run here. For "0 HEAD" the token is "0" and the cursor stops on the space
			// at 1.
			if (reference.contextGetter >= reference.m_ContainerGetter)
			{
				return;
			}
			int num = reference.contextGetter;
			char c = reference.exporterGetter[reference.contextGetter];
			while (c == ' ' && reference.contextGetter < reference.m_ContainerGetter)
			{
				c = reference.exporterGetter[reference.contextGetter];
				reference.contextGetter++;
			}
			while (reference.contextGetter < reference.m_ContainerGetter && reference.exporterGetter[reference.contextGetter] != ' ')
			{
				reference.contextGetter++;
			}
			ReflectSchema(new string(reference.exporterGetter, num, reference.contextGetter - num));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PopItem(ref ProducerProcessException last)
		{
			if (last.contextGetter >= last.m_ContainerGetter)
			{
				return;
			}
			int num = last.contextGetter;
			char c = last.exporterGetter[last.contextGetter];
			while (c == ' ' && last.contextGetter < last.m_ContainerGetter)
			{
				c = last.exporterGetter[last.contextGetter];
				last.contextGetter++;
			}
			// When the first non-space character is not '@', the cursor is put back so the tag
			// reader sees the same text.
			if (c != '@')
			{
				last.contextGetter = num;
				return;
			}
			// The cursor moves past the character after the opening '@' before the search for the
			// closing one. Starting at 1 in "0 @I1@ INDI", the scan ends at 6 and SearchSchema
			// receives " @I1@", leading space included.
			last.contextGetter++;
			c = last.exporterGetter[last.contextGetter];
			last.contextGetter++;
			while (c != '@' && last.contextGetter < last.m_ContainerGetter)
			{
				c = last.exporterGetter[last.contextGetter];
				last.contextGetter++;
			}
			// If the scan reaches the end of the line, SetSchema is called instead of storing the
			// text. This happens when nothing follows the xref or no closing '@' exists.
			if (last.m_ContainerGetter != last.contextGetter)
			{
				SearchSchema(new string(last.exporterGetter, num, last.contextGetter - num));
			}
			else
			{
				SetSchema();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalcItem(ref ProducerProcessException line)
		{
			if (line.contextGetter >= line.m_ContainerGetter)
			{
				return;
			}
			int num = line.contextGetter;
			char c = line.exporterGetter[line.contextGetter];
			while (c == ' ' && line.contextGetter < line.m_ContainerGetter)
			{
				c = line.exporterGetter[line.contextGetter];
				line.contextGetter++;
			}
			// Unlike the level reader, this loop also consumes the space after the tag, so the
			// value reader starts on the value itself. For "1 NAME John" starting at 1, the token
			// is " NAME " and the cursor ends at 7.
			while (c != ' ' && line.contextGetter < line.m_ContainerGetter)
			{
				c = line.exporterGetter[line.contextGetter];
				line.contextGetter++;
			}
			ConnectSchema(new string(line.exporterGetter, num, line.contextGetter - num));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResolveItem(ref ProducerProcessException param)
		{
			if (param.contextGetter >= param.m_ContainerGetter)
			{
				return;
			}
			int num = ConnectItem(ref param);
			int num2 = RestartItem(ref param);
			// The value is treated as a pointer only when it is '@', at least one character, then
			// '@', ignoring trailing spaces, '*' and '?', and no further '@' occurs between the
			// delimiters. For "@I1@ *" the start is 0 and the end is 3.
			if (num2 - num > 1 && param.exporterGetter[num] == '@' && param.exporterGetter[num2] == '@' && SearchSupportedAccount(param.exporterGetter, num + 1, num2 - 1, '@') == 0)
			{
				// Both branches receive the whole rest of the line, trailing markers included.
				// Only the pointer branch also reports those markers.
				FillSchema(new string(param.exporterGetter, param.contextGetter, param.m_ContainerGetter - param.contextGetter));
				// Characters after the closing '@' are scanned from the end. Each '*' or '?'
				// causes one CalculateSchema call, so repeated markers give repeated calls.
				for (int num3 = param.m_ContainerGetter - 1; num3 > num2; num3--)
				{
					char c = param.exporterGetter[num3];
					if (c == '*')
					{
						CalculateSchema((string)SetupSupportedAccount(53806));
					}
					else if (c == '?')
					{
						CalculateSchema((string)SetupSupportedAccount(51128));
					}
				}
			}
			else
			{
				MoveSchema(new string(param.exporterGetter, param.contextGetter, param.m_ContainerGetter - param.contextGetter));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int ConnectItem(ref ProducerProcessException last)
		{
			// Returns the first non-space index at or after the cursor, or the cursor itself when
			// only spaces remain.
			for (int num = last.contextGetter; num < last.m_ContainerGetter; num++)
			{
				if (last.exporterGetter[num] != ' ')
				{
					return num;
				}
			}
			return last.contextGetter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int RestartItem(ref ProducerProcessException reference)
		{
			// If every remaining character is a space, '*' or '?', this returns end minus one. The
			// pointer test then fails, because the start character is not '@'.
			for (int num = reference.m_ContainerGetter - 1; num >= reference.contextGetter; num--)
			{
				char c = reference.exporterGetter[num];
				if (c != ' ' && c != '*' && c != '?')
				{
					return num;
				}
			}
			return reference.m_ContainerGetter - 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddItem()
		{
			int num;
			// TryParse fails on null or non-numeric text, and in that case Level keeps its old
			// value and SetSchema is called.
			if (int.TryParse(RunSchema(), out num))
			{
				Level = num;
			}
			else
			{
				SetSchema();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrintItem()
		{
			string text = ResolveSchema();
			// Null stays null. Otherwise the tag is trimmed and then normalized to composed form,
			// so tags written in different Unicode forms come out equal.
			object trimmed = (text != null) ? ComputeSupportedAccount(text) : null;
			Tag = (string)((trimmed != null) ? PushSupportedAccount(trimmed, NormalizationForm.FormC) : null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MoveItem()
		{
			string text = ExcludeSchema();
			// Leading and trailing spaces are trimmed before storing, and null is passed on
			// unchanged.
			RegisterSchema((text != null) ? ((string)ComputeSupportedAccount(text)) : null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareItem()
		{
			string text = FlushSchema();
			CustomizeSchema((text != null) ? ((string)ComputeSupportedAccount(text)) : null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DefineItem()
		{
			string text = NewSchema();
			// Unlike the other fields, the value is not trimmed, so its spacing is kept. Every
			// occurrence of one looked-up string is replaced by another.
			Data = ((text != null) ? ((string)RunSupportedAccount(text, SetupSupportedAccount(71616), SetupSupportedAccount(71624))) : null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int TestSupportedAccount(object text)
		{
			return ReflectItem(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DisableSupportedAccount(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CollectSupportedAccount(object array, int index, int length)
		{
			// Throws when index plus length is larger than the array.
			Array.Clear((Array)array, index, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FlushSupportedAccount(object text, object trimChars)
		{
			// An empty trimChars array makes TrimStart remove white space.
			return ((string)text).TrimStart((char[])trimChars);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char SortSupportedAccount(object text, int index)
		{
			return ((string)text)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int VisitSupportedAccount(object text)
		{
			return ((string)text).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void GetSupportedAccount()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int SearchSupportedAccount(object text, int startIndex, int endIndex, char value)
		{
			return TextExtensions.ConcatList(text, startIndex, endIndex, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SetupSupportedAccount(int id)
		{
			return CustomerCustomer.DeleteGenericInitializer(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeSupportedAccount(object text)
		{
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PushSupportedAccount(object text, NormalizationForm form)
		{
			return ((string)text).Normalize(form);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RunSupportedAccount(object text, object oldValue, object newValue)
		{
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		[StructLayout(LayoutKind.Auto)]
		private struct ProducerProcessException
		{
			public int contextGetter;

			public int m_ContainerGetter;

			public char[] exporterGetter;
		}
	}
}
