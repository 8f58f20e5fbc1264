/*
 * Rebuilds genealogy records from chained binary blocks and converts them into the application's
 * citation, address and date objects. Deserialize follows a chain of blocks in FamilyByAddress
 * starting at an address, joins their payloads into one buffer, and then decodes that buffer by
 * the requested type T. The decoding uses ReadStringArray, GetStringAt, ReadFieldBytes and
 * DecodeBitfield, which all depend on the shared textEncoding and on double-zero separators
 * between fields. ParseDate, BuildCitation and BuildAddress then map the decoded FamilyTree2
 * records onto Telvozo.MyFamilyTree objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using App.Genealogy;
using Telvozo.MyFamilyTree;
using Localization3;
using StringExtensions;
using Address = Telvozo.MyFamilyTree.Address;
using Citation = Telvozo.MyFamilyTree.Citation;
using CustomDate = Telvozo.MyFamilyTree.CustomDate;

namespace FamilyTree.Storage
{
	internal partial class FamilyTreeBuilder
	{
		/// <summary>
		/// Returns null for a missing or zero address; otherwise returns a decoded record, a list,
		/// a string or string array, or the raw joined bytes when T matches no branch.
		/// </summary>
		private static object Deserialize<T>(uint? address)
		{
			if (!address.HasValue || address.GetValueOrDefault() == 0u)
			{
				return null;
			}
			// targetCount comes from the first block's second uint and is later used as the byte
			// length of string decoding; a zero here means it has not been read yet.
			uint targetCount = 0u;
			uint blocksize = 0u;
			byte[] datasplit = Array.Empty<byte>();
			uint index;
			// Each block starts with the next block's address, so the loop ends when that address
			// is 0 or is not found in FamilyByAddress.
			while (!(address == 0u) && FamilyByAddress.TryGetValue(address.Value, out var value))
			{
				using (BinaryReader binaryReader = new BinaryReader(new MemoryStream(value.Data)))
				{
					// Reassigning address here is what advances the chain; once the loop ends,
					// address holds the last link that was read.
					address = binaryReader.ReadUInt32();
					if (targetCount == 0)
					{
						targetCount = binaryReader.ReadUInt32();
					}
					if (blocksize == 0)
					{
						blocksize = value.Field2();
					}
					// The buffer grows by a fixed 50 bytes per block, taken from offset 8 past the
					// two uint header words. For example, a chain of two blocks gives a 100-byte
					// datasplit.
					byte[] previous = new byte[datasplit.Length];
					Buffer.BlockCopy(datasplit, 0, previous, 0, datasplit.Length);
					index = 50u;
					datasplit = new byte[previous.Length + index];
					Buffer.BlockCopy(previous, 0, datasplit, 0, previous.Length);
					Buffer.BlockCopy(value.Data, 8, datasplit, previous.Length, 50);
				}
			}
			Type requestedType = typeof(T);
			// Pointer layout: a uint, the source uint, a ushort claim count, then one uint per
			// claim.
			if (requestedType == typeof(FamilyTree2.Pointer))
			{
				FamilyTree2.Pointer pointer = new FamilyTree2.Pointer();
				using (BinaryReader reader = new BinaryReader(new MemoryStream(datasplit.ToArray())))
				{
					pointer.SetField3(reader.ReadUInt32());
					pointer.Source = reader.ReadUInt32();
					pointer.SetField2(reader.ReadUInt16());
					for (int i = 0; i < pointer.Field2(); i++)
					{
						FamilyTree2.Claim claim = new FamilyTree2.Claim();
						claim.SetField1(reader.ReadUInt32());
						pointer.Field4().Add(claim);
					}
				}
				return pointer;
			}
			if (requestedType == typeof(FamilyTree2.Citation))
			{
				// The first four fields are strings. Fields 4 to 6 are 8-byte bitfields located by
				// counting double-zero separators over the same targetCount bytes.
				string[] fields = ReadStringArray(datasplit, 0, (int)targetCount);
				FamilyTree2.Citation citation = new FamilyTree2.Citation();
				citation.SetField1(GetStringAt(fields, 0));
				citation.Text = GetStringAt(fields, 1);
				citation.Page = GetStringAt(fields, 2);
				// The flag is true only when field 3 equals the looked-up table string exactly.
				citation.SetField4(GetStringAt(fields, 3) == StringTable.cwao(86462));
				citation.Source = DecodeBitfield(ReadFieldBytes(datasplit, 0, 4, (int)targetCount));
				// Attachments are decoded only when the format supports them, and PersonId only
				// for the two version flags, so fields that are absent stay 0.
				if (!attachmentsUnsupported)
				{
					citation.Attachments = DecodeBitfield(ReadFieldBytes(datasplit, 0, 5, (int)targetCount));
				}
				if (isVersion37 || isVersion38)
				{
					citation.PersonId = DecodeBitfield(ReadFieldBytes(datasplit, 0, 6, (int)targetCount));
				}
				return citation;
			}
			if (requestedType == typeof(FamilyTree2.Source))
			{
				string[] fields = ReadStringArray(datasplit, 0, (int)targetCount);
				FamilyTree2.Source source = new FamilyTree2.Source
				{
					Title = GetStringAt(fields, 0),
					Author = GetStringAt(fields, 1)
				};
				source.SetField4(GetStringAt(fields, 2));
				source.CallNumber = GetStringAt(fields, 3);
				source.Location = GetStringAt(fields, 4);
				source.Comments = GetStringAt(fields, 5);
				source.Quality = GetStringAt(fields, 6);
				source.Medium = GetStringAt(fields, 7);
				source.Attachments = DecodeBitfield(ReadFieldBytes(datasplit, 0, 8, (int)targetCount));
				return source;
			}
			if (requestedType == typeof(FamilyTree2.Address))
			{
				string[] fields = ReadStringArray(datasplit, 0, (int)targetCount);
				FamilyTree2.Address address2 = new FamilyTree2.Address();
				address2.SetField1(GetStringAt(fields, 0));
				address2.SetField2(GetStringAt(fields, 1));
				address2.SetField3(GetStringAt(fields, 2));
				address2.SetField4(GetStringAt(fields, 3));
				address2.SetField5(GetStringAt(fields, 4));
				address2.SetField6(GetStringAt(fields, 5));
				address2.Phone = GetStringAt(fields, 6);
				address2.Email = GetStringAt(fields, 7);
				return address2;
			}
			// Date1 unpacks the value left in address: bits 0-2 give the qualifier, 3-8 the day,
			// 9-15 the month and 16-31 the year. For example, 0x07E80A89 gives qualifier 1, day
			// 17, month 5 and year 2024.
			if (requestedType == typeof(FamilyTree2.Date1))
			{
				FamilyTree2.Date1 date = new FamilyTree2.Date1();
				date.SetField1((ushort)(address.Value & 7u));
				date.Day = (ushort)((address.Value & 504u) >> 3);
				date.Month = (ushort)((address.Value & 65024u) >> 9);
				date.Year = (ushort)(address.Value >> 16 & 65535u);
				date.SetField6((ushort)(address.Value >> 4 & 4095u));
				date.SetField5((ushort)(address.Value >> 20 & 4095u));
				return date;
			}
			// Date2 uses the same day and year bits as Date1, but takes only four bits for the
			// month.
			if (requestedType == typeof(FamilyTree2.Date2))
			{
				return new FamilyTree2.Date2
				{
					Day = (ushort)(address.Value >> 3 & 63u),
					Month = (ushort)(address.Value >> 9 & 15u),
					Year = (ushort)(address.Value >> 16 & 65535u)
				};
			}
			if (requestedType == typeof(FamilyTree2.Marriage2))
			{
				List<FamilyTree2.Marriage2> list = new List<FamilyTree2.Marriage2>();
				using (BinaryReader reader = new BinaryReader(new MemoryStream(datasplit)))
				{
					// Records are 4 bytes each, and the count is the buffer length divided by 4,
					// so trailing bytes that do not fill a whole record are ignored.
					for (int i = 0; i < datasplit.Length / 4; i++)
					{
						FamilyTree2.Marriage2 marriage = new FamilyTree2.Marriage2
						{
							Marriage = reader.ReadUInt32()
						};
						list.Add(marriage);
					}
				}
				return list;
			}
			if (requestedType == typeof(FamilyTree2.Union2))
			{
				List<FamilyTree2.Union2> list = new List<FamilyTree2.Union2>();
				using (BinaryReader reader = new BinaryReader(new MemoryStream(datasplit)))
				{
					// Each Union2 record is 5 bytes: a uint marriage id followed by one byte.
					for (int i = 0; i < datasplit.Length / 5; i++)
					{
						FamilyTree2.Union2 union = new FamilyTree2.Union2
						{
							Marriage = reader.ReadUInt32()
						};
						union.SetField2(reader.ReadByte());
						list.Add(union);
					}
				}
				return list;
			}
			if (requestedType == typeof(FamilyTree2.Fact))
			{
				List<FamilyTree2.Fact> list = new List<FamilyTree2.Fact>();
				using (BinaryReader reader = new BinaryReader(new MemoryStream(datasplit)))
				{
					// Each Fact record is 17 bytes: four uints followed by one byte.
					for (int i = 0; i < datasplit.Length / 17; i++)
					{
						FamilyTree2.Fact fact = new FamilyTree2.Fact();
						fact.SetField1(reader.ReadUInt32());
						fact.SetField2(reader.ReadUInt32());
						fact.Place = reader.ReadUInt32();
						fact.Source = reader.ReadUInt32();
						fact.SetField5(reader.ReadByte());
						list.Add(fact);
					}
				}
				return list;
			}
			if (requestedType == typeof(FamilyTree2.Claim))
			{
				List<FamilyTree2.Claim> list = new List<FamilyTree2.Claim>();
				using (BinaryReader reader = new BinaryReader(new MemoryStream(datasplit)))
				{
					for (int i = 0; i < datasplit.Length / 4; i++)
					{
						FamilyTree2.Claim claim = new FamilyTree2.Claim();
						claim.SetField1(reader.ReadUInt32());
						list.Add(claim);
					}
				}
				return list;
			}
			if (requestedType == typeof(FamilyTree2.ChildLink))
			{
				List<FamilyTree2.ChildLink> list = new List<FamilyTree2.ChildLink>();
				using (BinaryReader reader = new BinaryReader(new MemoryStream(datasplit)))
				{
					for (int i = 0; i < datasplit.Length / 4; i++)
					{
						FamilyTree2.ChildLink childLink = new FamilyTree2.ChildLink
						{
							Child = reader.ReadUInt32()
						};
						// Child ids of zero are skipped, so the list holds only nonzero links.
						if (childLink.Child > 0u)
						{
							list.Add(childLink);
						}
					}
				}
				return list;
			}
			if (requestedType == typeof(string))
			{
				return ReadString(datasplit, 0, (int)targetCount);
			}
			if (requestedType == typeof(string[]))
			{
				return ReadStringArray(datasplit, 0, (int)targetCount);
			}
			return datasplit;
		}

		/// <summary>
		/// Walks the buffer two bytes at a time and treats each aligned zero pair as the end of a
		/// field. It returns the bytes of field fieldIndex only when that field is exactly 8 bytes
		/// long; otherwise it returns an empty array. A null length makes the loop bound -1, so
		/// nothing is scanned.
		/// </summary>
		private static byte[] ReadFieldBytes(object data, int offset, int fieldIndex, int? length)
		{
			if (data == null)
			{
				return Array.Empty<byte>();
			}
			int field = 0;
			int start = 0;
			for (int position = 0; position < length.GetValueOrDefault() - 1; position += 2)
			{
				if (((byte[])data)[position] == 0 && ((byte[])data)[position + 1] == 0)
				{
					if (field == fieldIndex)
					{
						if (position - start != 8)
						{
							break;
						}
						byte[] array = new byte[position - start];
						Array.Copy((Array)data, start, array, 0, position - start);
						return array;
					}
					// The next field begins just past the two separator bytes.
					start = position + 2;
					field++;
				}
			}
			return Array.Empty<byte>();
		}

		/// <summary>
		/// Any input that is not exactly 8 bytes yields 0. Otherwise it takes the low four bits of
		/// each byte and swaps each pair of bytes. For example, bytes 01 02 03 04 00 00 00 00 give
		/// 0x3412.
		/// </summary>
		private static uint DecodeBitfield(object data)
		{
			if (((Array)data).Length != 8)
			{
				return 0u;
			}
			BitArray bits = new BitArray((byte[])data);
			BitArray decoded = new BitArray(32);
			decoded[0] = bits[8];
			decoded[1] = bits[9];
			decoded[2] = bits[10];
			decoded[3] = bits[11];
			decoded[4] = bits[0];
			decoded[5] = bits[1];
			decoded[6] = bits[2];
			decoded[7] = bits[3];
			decoded[8] = bits[24];
			decoded[9] = bits[25];
			decoded[10] = bits[26];
			decoded[11] = bits[27];
			decoded[12] = bits[16];
			decoded[13] = bits[17];
			decoded[14] = bits[18];
			decoded[15] = bits[19];
			decoded[16] = bits[40];
			decoded[17] = bits[41];
			decoded[18] = bits[42];
			decoded[19] = bits[43];
			decoded[20] = bits[32];
			decoded[21] = bits[33];
			decoded[22] = bits[34];
			decoded[23] = bits[35];
			decoded[24] = bits[56];
			decoded[25] = bits[57];
			decoded[26] = bits[58];
			decoded[27] = bits[59];
			decoded[28] = bits[48];
			decoded[29] = bits[49];
			decoded[30] = bits[50];
			decoded[31] = bits[51];
			// BitArray.CopyTo packs bit 0 into the least significant bit of the int.
			int[] array = new int[1];
			decoded.CopyTo(array, 0);
			return (uint)array[0];
		}

		/// <summary>
		/// For code pages 1200 and 1201 (UTF-16 little and big endian) it returns the text up to
		/// the first NUL char. For other encodings it stops at the first pair of NUL chars at an
		/// even index and strips any single NULs left.
		/// </summary>
		private static string ReadString(object data, int offset = 0, int? count = null)
		{
			if (data == null)
			{
				return string.Empty;
			}
			string text = ((Encoding)textEncoding).GetString((byte[])data, offset, count ?? (((Array)data).Length - offset));
			switch (((Encoding)textEncoding).CodePage)
			{
			case 1200:
			case 1201:
			{
				string[] array = text.Split('\0');
				return array.FirstOrDefault().Trim('\0');
			}
			default:
			{
				for (int i = 0; i < text.Length - 1; i += 2)
				{
					if (text[i] == '\0' && text[i + 1] == '\0')
					{
						return DecodeText(text, 0, i);
					}
				}
				return DecodeText(text, 0, text.Length);
			}
			}
		}

		/// <summary>
		/// Splits decoded text into fields, following the same two code-page paths as ReadString.
		/// In the non-UTF-16 path, text after the last double-NUL pair is not added, so an
		/// unterminated final field is dropped.
		/// </summary>
		private static string[] ReadStringArray(object data, int offset = 0, int? count = null, bool reserved = false)
		{
			if (data == null)
			{
				return Array.Empty<string>();
			}
			string text = ((Encoding)textEncoding).GetString((byte[])data, offset, count ?? (((Array)data).Length - offset));
			switch (((Encoding)textEncoding).CodePage)
			{
			case 1200:
			case 1201:
			{
				string[] array = text.Split('\0');
				Func<string, string> selector = part => part.Trim('\0');
				return array.Select(selector).ToArray();
			}
			default:
			{
				List<string> list = new List<string>();
				int start = 0;
				for (int i = 0; i < text.Length - 1; i += 2)
				{
					if (text[i] == '\0' && text[i + 1] == '\0')
					{
						list.Add(DecodeText(text, start, i - start));
						start = i + 2;
					}
				}
				return list.ToArray();
			}
			}
		}

		/// <summary>
		/// Out-of-range indexes and null entries both become empty strings, so callers can read
		/// fixed field positions without checking how many fields were decoded.
		/// </summary>
		private static string GetStringAt(object values, int index)
		{
			if (((Array)values).Length <= index)
			{
				return string.Empty;
			}
			object value = ((object[])values)[index];
			if (value != null)
			{
				return (string)value;
			}
			return string.Empty;
		}

		/// <summary>
		/// Copies the segment without any NUL chars, so the result can be shorter than length.
		/// </summary>
		private static string DecodeText(object text, int start, int length)
		{
			string segment = ((string)text).Substring(start, length);
			char[] buffer = new char[length];
			int count = 0;
			for (int i = 0; i < length; i++)
			{
				char current = segment[i];
				if (current != '\0')
				{
					buffer[count++] = current;
				}
			}
			return new string(buffer, 0, count);
		}

		/// <summary>
		/// A null start or end date leaves that day and year null and passes month 0 to the
		/// setters.
		/// </summary>
		private static CustomDate ParseDate(object startDate, object endDate)
		{
			CustomDate customDate = new CustomDate();
			customDate.StartDay = ToNullableInt((startDate != null) ? new uint?(((FamilyTree2.Date1)startDate).Day) : null);
			SetDateStartMonth(customDate, (startDate != null) ? ((FamilyTree2.Date1)startDate).Month : 0);
			customDate.StartYear = ToNullableInt((startDate != null) ? new uint?(((FamilyTree2.Date1)startDate).Year) : null);
			customDate.EndDay = ToNullableInt((endDate != null) ? new uint?(((FamilyTree2.Date2)endDate).Day) : null);
			SetDateEndMonth(customDate, (endDate != null) ? ((FamilyTree2.Date2)endDate).Month : 0);
			customDate.EndYear = ToNullableInt((endDate != null) ? new uint?(((FamilyTree2.Date2)endDate).Year) : null);
			ushort? qualifier = (startDate != null) ? new ushort?(((FamilyTree2.Date1)startDate).Field1()) : null;
			// Qualifiers 0, 1, 3, 4-5 and 7 map to Before, About, After, Range and Span. Values 2
			// and 6 leave the descriptor unchanged.
			if (qualifier.HasValue)
			{
				switch (qualifier.GetValueOrDefault())
				{
				case 0:
					SetDateDescriptor(customDate, DateDescriptor.Before);
					break;
				case 1:
					SetDateDescriptor(customDate, DateDescriptor.About);
					break;
				case 3:
					customDate.DateDescriptor = DateDescriptor.After;
					break;
				case 4:
				case 5:
					SetDateDescriptor(customDate, DateDescriptor.Range);
					break;
				case 7:
					SetDateDescriptor(customDate, DateDescriptor.Span);
					break;
				}
			}
			return customDate;
		}

		private static Citation BuildCitation(object source)
		{
			FamilyTree2.Citation item = (FamilyTree2.Citation)source;
			Citation citation = new Citation();
			// The title is looked up by source address; a null citation or an unknown address
			// leaves Source null.
			TitlesByAddress.TryGetValue(item?.Source ?? 0u, out string title);
			citation.Source = title;
			// Non-blank citation text is stored as a FlatNote in the citation's actual-texts
			// collection.
			if (!IsBlankString(item?.Text))
			{
				object actualTexts = GetCitationActualTexts(citation);
				FlatNote flatNote = new FlatNote();
				SetFlatNoteText(flatNote, item.Text);
				AddFlatNote(actualTexts, flatNote);
			}
			SetCitationPage(citation, item?.Page ?? string.Empty);
			SetCitationCustomReference(citation, item?.Field1() ?? string.Empty);
			uint? attachments = (item != null) ? new uint?(item.Attachments) : null;
			// Attachment media are resolved from the attachments bitfield, and media with a blank
			// path are skipped.
			foreach (FamilyTree2.Media2 media in ReadCitationsFromList(attachments))
			{
				string path = (string)ExtractMediaPath(media);
				if (!string.IsNullOrWhiteSpace(path))
				{
					citation.Multimedia.Add(path);
				}
			}
			return citation;
		}

		private static Address BuildAddress(object source)
		{
			FamilyTree2.Address item = (FamilyTree2.Address)source;
			Address address = new Address();
			// The six address lines are joined with the looked-up separator string by
			// JoinNonBlankValues.
			object separator = LookupString(20150);
			string[] parts = new string[6];
			parts[0] = item?.Field1();
			parts[1] = item?.Field2();
			parts[2] = item?.Field3();
			parts[3] = item?.Field4();
			parts[4] = item?.Field5();
			parts[5] = item?.Field6();
			SetAddressDetails(address, StringHelpers.JoinNonBlankValues((string)separator, parts));
			SetAddressPhone(address, item?.Phone);
			SetAddressEmail(address, item?.Email);
			return address;
		}
	}
}
