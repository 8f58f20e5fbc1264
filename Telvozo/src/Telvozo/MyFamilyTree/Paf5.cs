/*
 * Turns the fixed-width binary records of a family-tree file into record objects, then converts
 * those records into the data collection. Each Read method walks a byte buffer of back-to-back
 * records of one width and builds one object per record. It reads each field at a fixed offset
 * inside the record and adds the object to a shared static list. Text is either stored inline and
 * cut at the first zero byte, or stored as a 4-byte value that points to a zero-terminated string
 * in the stream. LoadHeader reads the 12288-byte header, LoadBlock reads the 8192-byte pages after
 * it, and ConvertData then runs the conversion steps in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
	partial class Paf5
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ReadCitations(object data)
		{
			// The record count uses integer division, so trailing bytes that do not fill a whole
			// record are ignored: a 300-byte buffer gives 2 records and 10 unused bytes.
			for (int i = 0; i < ((Array)data).Length / 145; i++) {
				var x = new CitationRecord();
				x.Id = GetIntFromArray(data, 0, i, 145);
				x.Details = GetStringFromArray(data, 4, 91, i, 145);
				x.Date = GetDateFromArray(data, 97, i, 145);
				x.Quality = GetIntFromArray(data, 108, i, 145);
				x.Multimedia = GetIntFromArray(data, 112, i, 145);
				x.Source = GetIntFromArray(data, 116, i, 145);
				x.Owner = GetIntFromArray(data, 120, i, 145);
				x.OwnerType = GetIntFromArray(data, 124, i, 145);
				// Any citation whose Source field is 0 is marked private.
				x.IsPrivate = x.Source == 0;
				citations.Add(x);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ReadSources(object data)
		{
			for (int i = 0; i < ((Array)data).Length / 507; i++) {
				var x = new SourceRecord();
				x.Author = GetStringFromArray(data, 0, 121, i, 507);
				x.Title = GetStringFromArray(data, 124, 121, i, 507);
				x.Publication = GetStringFromArray(data, 248, 121, i, 507);
				x.CallNumber = GetStringFromArray(data, 372, 91, i, 507);
				x.Id = GetIntFromArray(data, 464, i, 507);
				x.Repository = GetIntFromArray(data, 480, i, 507);
				x.Multimedia = GetIntFromArray(data, 484, i, 507);
				x.Note = GetIntFromArray(data, 488, i, 507);
				// The source is private if either the test on the one-byte field at offset 492 or
				// the test on Title is true.
				x.IsPrivate = lzi(GetStringFromArray(data, 492, 1, i, 507), lzh(64834)) || lzj(x.Title);
				sources.Add(x);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ReadRepositories(object data)
		{
			for (int i = 0; i < ((Array)data).Length / 497; i++) {
				var x = new RepositoryRecord();
				x.Name = GetStringFromArray(data, 1, 84, i, 497);
				x.Address = GetStringFromArray(data, 93, 83, i, 497);
				x.City = GetStringFromArray(data, 135, 83, i, 497);
				x.State = GetStringFromArray(data, 177, 83, i, 497);
				x.PostalCode = GetStringFromArray(data, 219, 83, i, 497);
				x.Phone = GetStringFromArray(data, 420, 51, i, 497);
				x.IsPrivate = lzk(GetStringFromArray(data, 484, 1, i, 497), lzh(52130));
				repositories.Add(x);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ReadOtherEvents(object data)
		{
			// Unlike the other readers, this one adds only records whose Id is not zero.
			for (int i = 0; i < ((Array)data).Length / 59; i++) {
				var x = new OtherEventRecord();
				x.Id = GetIntFromArray(data, 8, i, 59);
				x.Description = GetStringFromArray(data, 12, i, 59);
				x.Individual = GetIntFromArray(data, 16, i, 59);
				x.Date = GetDateFromArray(data, 20, i, 59);
				x.Place = GetStringFromArray(data, 32, i, 59);
				x.Citation = GetIntFromArray(data, 40, i, 59);
				x.Type = GetStringFromArray(data, 44, 1, i, 59);
				x.Note = GetStringFromArray(data, 45, 1, i, 59);
				// Records with a zero Id are dropped here, so otherEvents holds only the records
				// that have one.
				if (x.Id != 0)
					otherEvents.Add(x);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ReadFacts(object data)
		{
			for (int i = 0; i < ((Array)data).Length / 143; i++) {
				var x = new FactRecord();
				// Title is read through a 4-byte value at offset 0 that points into the stream,
				// while the fields below are read inline with fixed lengths.
				x.Title = GetStringFromArray(data, 0, i, 143);
				x.Id = GetIntFromArray(data, 12, i, 143);
				x.Description = GetStringFromArray(data, 64, 9, i, 143);
				x.Type = GetStringFromArray(data, 84, 1, i, 143);
				x.Abbreviation = GetStringFromArray(data, 85, 2, i, 143);
				x.Sentence = GetStringFromArray(data, 94, 4, i, 143);
				facts.Add(x);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ReadContacts(object data)
		{
			for (int i = 0; i < ((Array)data).Length / 57; i++) {
				var x = new ContactRecord();
				// Each text field below is a 4-byte value, 4 bytes after the previous one, and is
				// resolved through the stream.
				x.ContactName = GetStringFromArray(data, 4, i, 57);
				x.Address = GetStringFromArray(data, 8, i, 57);
				x.AddressLine2 = GetStringFromArray(data, 12, i, 57);
				x.City = GetStringFromArray(data, 16, i, 57);
				x.State = GetStringFromArray(data, 20, i, 57);
				x.PostalCode = GetStringFromArray(data, 24, i, 57);
				x.Country = GetStringFromArray(data, 28, i, 57);
				x.Phone = GetStringFromArray(data, 32, i, 57);
				x.Email = GetStringFromArray(data, 36, i, 57);
				x.ContactFor = GetStringFromArray(data, 40, i, 57);
				x.IsActive = lzk(GetStringFromArray(data, 44, 1, i, 57), lzh(52130));
				contacts.Add(x);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ReadMultimedia(object data)
		{
			for (int i = 0; i < ((Array)data).Length / 62; i++) {
				var x = new MultimediaRecord();
				x.Link = GetIntFromArray(data, 0, i, 62);
				x.Sort = GetIntFromArray(data, 4, i, 62);
				x.MultimediaType = GetIntFromArray(data, 8, i, 62);
				x.FileName = GetStringFromArray(data, 12, i, 62);
				x.Caption = GetStringFromArray(data, 16, i, 62);
				x.Description = GetStringFromArray(data, 20, i, 62);
				x.PhotoTag360 = GetStringFromArray(data, 24, i, 62);
				x.PhotoTag360Back = GetStringFromArray(data, 28, 1, i, 62);
				// LinkType is the raw byte at offset 29 of the 62-byte record, so data must really
				// be a byte[] or the cast throws.
				x.LinkType = ((byte[])data)[29 + (62 * i)];
				multimedia.Add(x);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void LoadHeader()
		{
			byte[] buffer;
			buffer = (byte[])lyi(bufferPool, 12288);
			lze(stream, 0L, SeekOrigin.Begin);
			// Offsets below are absolute within this buffer, because index and size are both 0 and
			// so add nothing.
			lzg(stream, buffer, 0, 12288);
			((HeaderRecord)header).Version = GetIntFromArray(buffer, 730, 0, 0);
			((HeaderRecord)header).Name = GetStringFromArray(buffer, 734, 60, 0, 0);
			((HeaderRecord)header).Address1 = GetStringFromArray(buffer, 818, 60, 0, 0);
			((HeaderRecord)header).Address2 = GetStringFromArray(buffer, 902, 60, 0, 0);
			((HeaderRecord)header).City = GetStringFromArray(buffer, 986, 60, 0, 0);
			((HeaderRecord)header).State = GetStringFromArray(buffer, 1070, 60, 0, 0);
			((HeaderRecord)header).Country = GetStringFromArray(buffer, 1154, 60, 0, 0);
			((HeaderRecord)header).Phone = GetStringFromArray(buffer, 1238, 25, 0, 0);
			((HeaderRecord)header).AFN = GetStringFromArray(buffer, 1290, 12, 0, 0);
			((HeaderRecord)header).Email = GetStringFromArray(buffer, 1318, 60, 0, 0);
			// The stream is set back to offset 0 so that later reads start from a known position.
			lze(stream, 0L, SeekOrigin.Begin);
			// The buffer is handed back to bufferPool after use.
			lyj(bufferPool, buffer);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void LoadBlock(int page, object buffer)
		{
			// Pages are counted from the end of the 12288-byte header, so page 0 starts at byte
			// 12288 and page 1 at byte 20480; buffer must hold at least 8192 bytes.
			lze(stream, 12288 + (page * 8192), SeekOrigin.Begin);
			lzg(stream, buffer, 0, 8192);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static string GetStringFromArray(object data, int offset, int index, int size)
		{
			int n;
			n = GetIntFromArray(data, offset, index, size);
			// The stored value plus 13 gives the stream position of a zero-terminated string. This
			// moves the shared stream and reuses auxiliaryResource1, so two calls must not
			// overlap.
			lze(stream, n + 13, SeekOrigin.Begin);
			lzb(auxiliaryResource1);
			// Stops at the first zero byte or when the stream position passes fileLength, whichever comes
			// first, so an unterminated string cannot read beyond that bound.
			while (lzn(stream) <= fileLength && lzo(reader) > 0) {
				lzm(auxiliaryResource1, lzl(reader));
			}
			// Only the text before the first '\0' is returned.
			return ((string[])lzp(auxiliaryResource1.ToString(), new[] { '\0' }))[0];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static int GetIntFromArray(object data, int offset, int index, int size)
		{
			// j is the absolute byte position: the field offset plus the width of every earlier
			// record.
			int j = offset + (size * index);
			if (BitConverter.IsLittleEndian) {
				// The bytes at j, j+1, j+2 and j+3 go from least to most significant, so the bytes
				// 01 02 00 00 give 513. A top byte of 128 or more gives a negative result.
				return (((byte[])data)[j + 3] << 24) + (((byte[])data)[j + 2] << 16) + (((byte[])data)[j + 1] << 8) + ((byte[])data)[j];
			}
			else {
				return (((byte[])data)[j] << 24) + (((byte[])data)[j + 1] << 16) + (((byte[])data)[j + 2] << 8) + ((byte[])data)[j + 3];
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static string GetGuidFromArray(object data, int offset, int index, int size)
		{
			// The first four bytes are reversed and the next two pairs are swapped, because the
			// Guid(byte[]) constructor reads those groups as little-endian. Bytes 8 to 15 are
			// copied in order.
			return new Guid((byte[])((new List<byte> { ((byte[])data)[offset + 3], ((byte[])data)[offset + 2], ((byte[])data)[offset + 1], ((byte[])data)[offset], ((byte[])data)[offset + 5], ((byte[])data)[offset + 4], ((byte[])data)[offset + 7], ((byte[])data)[offset + 6], ((byte[])data)[offset + 8], ((byte[])data)[offset + 9], ((byte[])data)[offset + 10], ((byte[])data)[offset + 11], ((byte[])data)[offset + 12], ((byte[])data)[offset + 13], ((byte[])data)[offset + 14], ((byte[])data)[offset + 15] }).ToArray())).ToString();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static string GetStringFromArray(object data, int offset, int length, int index, int size)
		{
			// This reads at most length bytes starting at the record's absolute position, and
			// keeps only the text before the first '\0' separator.
			return ((string[])lzp(lzs(lzr(), data, offset + (size * index), length), new[] { '\0' }))[0];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static DateRecord GetDateFromArray(object data, int offset, int index, int size)
		{
			DateRecord x;
			int i = offset + (size * index);
			x = new DateRecord();
			x.Type = ((byte[])data)[i];
			x.Qualifier = ((byte[])data)[i + 1];
			x.IsValid = ByteExtensions.IsBitSet(((byte[])data)[i + 3], 3);
			x.StartYear = ((byte[])data)[i + 2];
			// The month is the top three bits of byte 3: 0xA8 masked with 224 gives 0xA0, and
			// shifting right by 5 gives 5. Values therefore range from 0 to 7.
			x.StartMonth = (((byte[])data)[i + 3] & 224) >> 5;
			// StartDate is a 24-bit value with byte 4 lowest, so the bytes 0x10 0x00 0x01 give
			// 0x010010, which is 65552.
			x.StartDate = (((byte[])data)[i + 6] << 16) + (((byte[])data)[i + 5] << 8) + ((byte[])data)[i + 4];
			x.EndYear = ((byte[])data)[i + 7];
			x.EndMonth = (((byte[])data)[i + 8] & 224) >> 5;
			x.EndDate = (((byte[])data)[i + 11] << 16) + (((byte[])data)[i + 10] << 8) + ((byte[])data)[i + 9];
			// For type 34, bytes 2 to 5 are read instead as a pointer to a text date in the
			// stream, overlapping the start year and month fields filled above.
			if (x.Type == 34)
				x.Text = GetStringFromArray(data, offset + 2, index, size);
			return x;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void ConvertData()
		{
			AddAuthor();
			LoadMultimedia();
			LoadRepositories();
			LoadSources();
			// The same facts list is passed to the next three steps, so any change one step makes
			// to it is seen by the steps after it.
			var facts = new List<Fact>(lzt(otherEvents));
			LoadFactTypes(facts);
			LoadIndividuals(facts);
			ProcessRelationships(facts);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void AddAuthor()
		{
			// The author is built only from header fields, so LoadHeader must run before this
			// method or these fields hold whatever header contained before.
			var x = new Author();
			x.IsPrimary = true;
			x.Name = ((HeaderRecord)header).Name;
			x.FullAddress.Line1 = ((HeaderRecord)header).Address1;
			x.FullAddress.Line2 = ((HeaderRecord)header).Address2;
			x.FullAddress.Line3 = ((HeaderRecord)header).City;
			x.FullAddress.City = ((HeaderRecord)header).State;
			x.FullAddress.Country = ((HeaderRecord)header).Country;
			x.FullAddress.Phone = ((HeaderRecord)header).Phone;
			x.FullAddress.Email = ((HeaderRecord)header).Email;
			((DataCollection)dataCollection).AuthorCollection.Add(x);
		}
	}
}
