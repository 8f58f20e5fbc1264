/*
 * Converts text in a 64-symbol alphabet (six bits per character) back into bytes and writes them
 * to a new file. Line breaks and tabs are stripped, the text is padded with null characters to
 * whole groups of four, and each group yields up to three bytes. On any failure it deletes a file
 * it created and returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telvozo.MyFamilyTree
{
	static class GedcomBlob
	{
		/// <summary>
		/// The -1 entry maps the null character used as padding in the last group.
		/// </summary>
		static readonly Dictionary<int, char> Encoding = new Dictionary<int, char>
		{
			{ -1, '\0' },
			{ 0, '.' },
			{ 1, '/' },
			{ 2, '0' },
			{ 3, '1' },
			{ 4, '2' },
			{ 5, '3' },
			{ 6, '4' },
			{ 7, '5' },
			{ 8, '6' },
			{ 9, '7' },
			{ 10, '8' },
			{ 11, '9' },
			{ 12, 'A' },
			{ 13, 'B' },
			{ 14, 'C' },
			{ 15, 'D' },
			{ 16, 'E' },
			{ 17, 'F' },
			{ 18, 'G' },
			{ 19, 'H' },
			{ 20, 'I' },
			{ 21, 'J' },
			{ 22, 'K' },
			{ 23, 'L' },
			{ 24, 'M' },
			{ 25, 'N' },
			{ 26, 'O' },
			{ 27, 'P' },
			{ 28, 'Q' },
			{ 29, 'R' },
			{ 30, 'S' },
			{ 31, 'T' },
			{ 32, 'U' },
			{ 33, 'V' },
			{ 34, 'W' },
			{ 35, 'X' },
			{ 36, 'Y' },
			{ 37, 'Z' },
			{ 38, 'a' },
			{ 39, 'b' },
			{ 40, 'c' },
			{ 41, 'd' },
			{ 42, 'e' },
			{ 43, 'f' },
			{ 44, 'g' },
			{ 45, 'h' },
			{ 46, 'i' },
			{ 47, 'j' },
			{ 48, 'k' },
			{ 49, 'l' },
			{ 50, 'm' },
			{ 51, 'n' },
			{ 52, 'o' },
			{ 53, 'p' },
			{ 54, 'q' },
			{ 55, 'r' },
			{ 56, 's' },
			{ 57, 't' },
			{ 58, 'u' },
			{ 59, 'v' },
			{ 60, 'w' },
			{ 61, 'x' },
			{ 62, 'y' },
			{ 63, 'z' },
		};

		/// <summary>
		/// Any character outside the table throws KeyNotFoundException, which the catch turns into
		/// false.
		/// </summary>
		static readonly Dictionary<char, int> Decoding = Encoding.ToDictionary(i => i.Value, i => i.Key);

		public static bool WriteToFile(object text, object path)
		{
			bool created = false;
			try
			{
				StringBuilder gedcomText = new StringBuilder((string)text);
				gedcomText.Replace(Environment.NewLine, string.Empty);
				gedcomText.Replace("\t", string.Empty);

				// Rounds up to a multiple of four; e.g. 6 characters give 10 - 2 = 8 slots, but 8
				// characters give 12, a whole extra group. Unfilled slots stay null.
				int length = gedcomText.Length + 4;
				length -= length % 4;
				char[] standardizedText = new char[length];
				gedcomText.CopyTo(0, standardizedText, 0, gedcomText.Length);

				// CreateNew throws if the file already exists, so an existing file is not
				// overwritten.
				using (FileStream targetFile = new FileStream((string)path, FileMode.CreateNew))
				{
					created = true;
					for (int i = 0; i < length; i += 4)
					{
						int d = Decoding[standardizedText[i]];
						int e = Decoding[standardizedText[i + 1]];
						int f = Decoding[standardizedText[i + 2]];
						int g = Decoding[standardizedText[i + 3]];
						// Packs the four six-bit values into 24 bits, split into three bytes.
						int highByte = (d & 63) << 2 | (e & 48) >> 4;
						int middleByte = (e & 15) << 4 | f >> 2;
						int lowestByte = (f & 3) << 6 | g & 63;
						// Only the final group can hold padding, so every earlier group writes
						// three bytes.
						if (i != length - 4)
						{
							targetFile.WriteByte((byte)highByte);
							targetFile.WriteByte((byte)middleByte);
							targetFile.WriteByte((byte)lowestByte);
							continue;
						}
						// An all-padding group, added when the length is already divisible by
						// four, writes nothing.
						if (d == -1)
							break;
						// Two padding characters leave one byte, e.g. 6 characters give 3 + 1
						// bytes.
						if (f == -1)
						{
							targetFile.WriteByte((byte)highByte);
							break;
						}
						targetFile.WriteByte((byte)highByte);
						targetFile.WriteByte((byte)middleByte);
						if (g != -1)
							targetFile.WriteByte((byte)lowestByte);
					}
				}
			}
			catch
			{
				// created is set only once the stream has opened, so a file that could not be
				// created is not deleted.
				if (created)
					IOHelper.DeleteFile((string)path);
				return false;
			}
			return true;
		}
	}
}
