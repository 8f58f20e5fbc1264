/*
 * Reads a binary family-tree file made of fixed-size 8192-byte pages and fills typed record
 * collections from it, then calls ConvertData. ReadFile opens the file and ReadPageMap builds a
 * table mapping each page number to a type byte. LoadHeader runs next, and then each page is read
 * into a pooled buffer and passed to the reader for its type, which cuts the page into fixed-width
 * records. Name records differ: ReadNames follows chains of file positions directly through the
 * stream. All state is held in static fields shared by these methods, so ReadFile calls must not
 * overlap, and the finally block clears that state whether the read succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	internal partial class Paf5
	{
		static object header;
		static List<IndividualRecord> individuals;
		static List<MarriageRecord> marriages;
		static List<NoteRecord> notes;
		/// <summary>
		/// Keyed by the (person, type) pair taken from each name entry; adding a second entry with
		/// the same pair throws.
		/// </summary>
		static Dictionary<Tuple<int, int>, NameRecord> names;
		static List<ChildFamilyLink> childLinks;
		static List<CitationRecord> citations;
		static List<SourceRecord> sources;
		static List<RepositoryRecord> repositories;
		static List<OtherEventRecord> otherEvents;
		static List<FactRecord> facts;
		static List<ContactRecord> contacts;
		static List<MultimediaRecord> multimedia;
		/// <summary>
		/// Maps a global page index to the type byte read from the page map; ReadFile uses the type
		/// to choose the reader for each page.
		/// </summary>
		static Dictionary<int, int> pageTypes;
		static Dictionary<int, string> stringLookup1;
		static Dictionary<int, string> stringLookup2;
		static Dictionary<int, string> stringLookup3;
		static Dictionary<int, string> stringLookup4;
		static Dictionary<string, string> stringMap;

		static object filePath, dataCollection, encoding, stream, reader;
		static long fileLength;
		static object auxiliaryResource1, auxiliaryResource2;
		static readonly ArrayPool<byte> bufferPool = new ArrayPool<byte>();

		static object tag;

		static readonly object lockObject1 = new object();
		static readonly object lockObject2 = new object();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ReadFile(object fileName, object target)
		{
			byte[] buffer;
			int pageType;
			try
			{
				// When the helper returns false, ReadFile returns false at once, but the finally
				// block below still runs and clears the static state.
				if (!OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(fileName))
				{
					return false;
				}

				filePath = fileName;
				dataCollection = target;
				encoding = lyg();
				// FileShare.ReadWrite lets other processes keep the file open for writing while it
				// is being read here.
				stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				fileLength = lyh(stream);
				// The reader wraps the same stream, so reader reads and stream seeks share one
				// file position.
				reader = new BinaryReader((Stream)stream, (Encoding)encoding);
				// ReadPageMap needs stream, reader and fileLength, which are set above, and the
				// capacity estimates below need pageTypes, so these steps must stay in this order.
				ReadPageMap();
				LoadHeader();
				// Capacity is pages of the type times records per page; for example, 3 type-2
				// pages give 3 * 8192 / 221 = 111 slots.
				individuals = new List<IndividualRecord>(pageTypes.Count(e => e.Value == 2) * 8192 / 221);
				marriages = new List<MarriageRecord>(pageTypes.Count(e => e.Value == 3) * 8192 / 106);
				notes = new List<NoteRecord>(pageTypes.Count(e => e.Value == 4) * 8192 / 256);
				childLinks = new List<ChildFamilyLink>(pageTypes.Count(e => e.Value == 5) * 8192 / 46);
				citations = new List<CitationRecord>(pageTypes.Count(e => e.Value == 6) * 8192 / 145);
				sources = new List<SourceRecord>(pageTypes.Count(e => e.Value == 7) * 8192 / 507);
				repositories = new List<RepositoryRecord>(pageTypes.Count(e => e.Value == 8) * 8192 / 497);
				names = new Dictionary<Tuple<int, int>, NameRecord>(pageTypes.Count(e => e.Value == 10) * 8192 / 16);
				otherEvents = new List<OtherEventRecord>(pageTypes.Count(e => e.Value == 12) * 8192 / 59);
				facts = new List<FactRecord>(pageTypes.Count(e => e.Value == 13) * 8192 / 143);
				contacts = new List<ContactRecord>(pageTypes.Count(e => e.Value == 17) * 8192 / 57);
				multimedia = new List<MultimediaRecord>(pageTypes.Count(e => e.Value == 20) * 8192 / 62);

				// Pages whose type has no case below, for example 0 or 9, are still loaded into a
				// buffer but contribute no records.
				foreach (var kvp in pageTypes)
				{
					buffer = (byte[])lyi(bufferPool, 8192);
					LoadBlock(kvp.Key, buffer);
					pageType = kvp.Value;

					switch (pageType)
					{
						case 2:
							ReadIndividuals(buffer);
							break;
						case 3:
							ReadMarriages(buffer);
							break;
						case 4:
							ReadNotes(buffer);
							break;
						case 5:
							ReadChildLinks(buffer);
							break;
						case 10:
							ReadNames(buffer);
							break;

						case 6:
							ReadCitations(buffer);
							break;
						case 7:
							ReadSources(buffer);
							break;
						case 8:
							ReadRepositories(buffer);
							break;
						case 12:
							ReadOtherEvents(buffer);
							break;
						case 13:
							ReadFacts(buffer);
							break;
						case 17:
							ReadContacts(buffer);
							break;
						case 20:
							ReadMultimedia(buffer);
							break;
					}

					// The buffer goes back to the pool after every page, including ignored ones,
					// so each iteration can reuse it.
					lyj(bufferPool, buffer);
				}

				// ConvertData runs inside the try, so an exception from it also leads to the
				// catch, and ReadFile returns false.
				ConvertData();
			}
			catch (Exception ex)
			{
				// On any failure the error is logged, the target collection is reset and false is
				// returned; partly read records are not kept.
				Logger.Log(ex, true);
				((DataCollection)dataCollection).Reset();
				dataCollection = null;
				return false;
			}
			finally
			{
				// The finally block runs on every exit path, including success, so every static
				// collection is released before ReadFile returns and ConvertData must already have
				// used what it needs.
				lyk(pageTypes);
				lyl(stringLookup1);
				lyl(stringLookup2);
				lyl(stringLookup3);
				lyl(stringLookup4);
				lym(stringMap);
				lyn(individuals);
				lyo(marriages);
				lyp(notes);
				lyq(names);
				lyr(childLinks);
				lys(citations);
				lyt(sources);
				lyu(repositories);
				lyv(otherEvents);
				lyw(facts);
				lyx(contacts);
				lyy(multimedia);

				dataCollection = null;
				filePath = null;
				// Header gets a fresh empty HeaderRecord instead of null.
				header = new HeaderRecord();

				// Reader and stream can still be null if the failure happened before they were
				// created.
				if (reader != null)
					lyz(reader);
				reader = null;
				if (stream != null)
					lza(stream);
				stream = null;
				fileLength = 0;

				lzb(auxiliaryResource1);
				lzb(auxiliaryResource2);
			}

			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void ReadPageMap()
		{
			// 67108864 is 8192 entries per map page times 8192 bytes per page; for a
			// 1,000,000-byte file, (1,000,000 - 12288) / 67108864 = 0, and the loop still reads
			// one map page.
			long mapPageCount = (fileLength - 12288) / 67108864;
			int pageNumber = 0;

			// Capacity assumes up to (mapPageCount + 1) * 8192 entries, multiplied by 4; with one
			// map page that gives 32768.
			pageTypes = new Dictionary<int, int>((int)(mapPageCount + 1) * 8192 * 4);

			for (int mapPage = 0; mapPage <= mapPageCount; mapPage++)
			{
				// Map page n starts at 12288 + n * 8192; when that offset lies past the end of the
				// file, no seek happens and reading continues from the current position.
				if ((12288 + mapPage * 8192) < fileLength)
					lze(stream, 12288 + mapPage * 8192, SeekOrigin.Begin);

				for (int entry = 0; entry < 8192; entry++)
				{
					byte pageType = lzf(reader);
					// pageNumber keeps counting across map pages, so each key is a unique global
					// page index and Add cannot collide.
					pageTypes.Add(pageNumber, pageType);
					pageNumber++;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void ReadIndividuals(byte[] page)
		{
			// 8192 / 221 gives 37 records per page; the last 35 bytes of each page are never read.
			for (int index = 0; index < page.Length / 221; index++)
			{
				var record = new IndividualRecord();
				// A field's byte lies at index * recordSize + offset, as the IsPrivate line shows;
				// for record 2, IsPrivate is byte 2 * 221 + 180 = 622.
				record.mft(GetIntFromArray(page, 4, index, 221));
				record.mfv(GetIntFromArray(page, 8, index, 221));
				record.Note = GetIntFromArray(page, 12, index, 221);
				record.Citation = GetIntFromArray(page, 16, index, 221);
				// The stored int is a count of seconds, added to the base DateTime that mgg
				// returns.
				record.mgh(record.mgg().AddSeconds(GetIntFromArray(page, 20, index, 221)));
				record.Multimedia = GetIntFromArray(page, 32, index, 221);
				record.mgd(GetIntFromArray(page, 36, index, 221));
				record.mfx(GetGuidFromArray(page, 48, index, 221));
				record.BirthDate = GetDateFromArray(page, 64, index, 221);
				record.BirthPlace = GetStringFromArray(page, 76, index, 221);
				record.BirthPlaceId = GetIntFromArray(page, 84, index, 221);
				record.ChristeningDate = GetDateFromArray(page, 88, index, 221);
				record.ChristeningPlace = GetStringFromArray(page, 100, index, 221);
				record.ChristeningPlaceId = GetIntFromArray(page, 108, index, 221);
				record.DeathDate = GetDateFromArray(page, 112, index, 221);
				record.DeathPlace = GetStringFromArray(page, 124, index, 221);
				record.DeathPlaceId = GetIntFromArray(page, 132, index, 221);
				record.BurialDate = GetDateFromArray(page, 136, index, 221);
				record.BurialPlace = GetStringFromArray(page, 148, index, 221);
				record.BurialPlaceId = GetIntFromArray(page, 156, index, 221);
				record.BaptismDate = GetDateFromArray(page, 160, index, 221);
				record.BaptismPlace = GetStringFromArray(page, 172, index, 221);
				record.BaptismPlaceId = GetIntFromArray(page, 176, index, 221);
				record.IsPrivate = page[index * 221 + 180] == 1;
				record.OtherDate = GetDateFromArray(page, 181, index, 221);
				record.OtherPlace = GetStringFromArray(page, 193, index, 221);
				record.mfr(GetIntFromArray(page, 197, index, 221));
				// This overload reads a string of the given length, here a single byte at offset
				// 202.
				record.Name = GetStringFromArray(page, 202, 1, index, 221);
				individuals.Add(record);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void ReadMarriages(byte[] page)
		{
			// 106-byte records give 77 per page (8162 bytes); the remaining 30 bytes are skipped.
			for (int index = 0; index < page.Length / 106; index++)
			{
				var record = new MarriageRecord();
				record.mhb(record.mha().AddSeconds(GetIntFromArray(page, 0, index, 106)));
				record.Husband = GetIntFromArray(page, 4, index, 106);
				record.Wife = GetIntFromArray(page, 8, index, 106);
				record.mhh(GetIntFromArray(page, 12, index, 106));
				record.Note = GetIntFromArray(page, 28, index, 106);
				record.Citation = GetIntFromArray(page, 32, index, 106);
				record.mhj(GetGuidFromArray(page, 36, index, 106));
				record.mhl(GetDateFromArray(page, 52, index, 106));
				record.mhn(GetStringFromArray(page, 64, index, 106));
				record.mhp(GetIntFromArray(page, 72, index, 106));
				record.mhr(GetStringFromArray(page, 76, index, 106));
				record.mht(GetDateFromArray(page, 88, index, 106));
				record.mhv(GetIntFromArray(page, 92, index, 106));
				record.mib(GetStringFromArray(page, 97, 1, index, 106));
				marriages.Add(record);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void ReadNotes(byte[] page)
		{
			// 32 notes of 256 bytes fill a page exactly, and the text runs from offset 13 for 243
			// bytes, up to the end of the record.
			for (int index = 0; index < page.Length / 256; index++)
			{
				var record = new NoteRecord();
				record.mim(GetIntFromArray(page, 0, index, 256));
				record.mio(GetIntFromArray(page, 4, index, 256));
				record.Link = GetIntFromArray(page, 8, index, 256);
				record.LinkType = GetStringFromArray(page, 12, 1, index, 256);
				record.mis(GetStringFromArray(page, 13, 243, index, 256));

				notes.Add(record);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void ReadNames(byte[] page)
		{
			for (int index = 0; index < page.Length / 16; index++)
			{
				// Each 16-byte slot holds, at offset 12, the file position of the first entry in a
				// name chain.
				int position = GetIntFromArray(page, 12, index, 16);

				// Each entry stores the position of the next one in its first four bytes; a value
				// below 1 ends the chain, and a slot that already holds 0 is skipped.
				while (position >= 1)
				{
					lze(stream, position, SeekOrigin.Begin);

					var entry = new byte[15];
					lzg(stream, entry, 0, 15);
					position = GetIntFromArray(entry, 0, 0, 0);

					// The text length is one byte, so a name is at most 255 bytes, and its text
					// follows straight after the 15-byte entry.
					var length = entry[13];
					var text = new byte[length];
					lzg(stream, text, 0, length);

					var record = new NameRecord();
					record.Person = GetIntFromArray(entry, 8, 0, 0);
					record.Type = entry[12];
					record.Name = GetStringFromArray(text, 0, length, 0, 0);

					// A duplicate (person, type) pair makes Add throw, which reaches ReadFile's
					// catch and fails the whole read.
					names.Add(Tuple.Create(record.Person, record.Type), record);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void ReadChildLinks(byte[] page)
		{
			// 46-byte records give 178 per page (8188 bytes).
			for (int index = 0; index < page.Length / 46; index++)
			{
				var record = new ChildFamilyLink();
				record.mju(GetIntFromArray(page, 0, index, 46));
				record.Child = GetIntFromArray(page, 12, index, 46);
				record.mka(GetDateFromArray(page, 16, index, 46));
				record.mkc(GetStringFromArray(page, 28, index, 46));
				record.mke(GetIntFromArray(page, 32, index, 46));
				record.Status = GetStringFromArray(page, 37, 1, index, 46);
				// The value passed to mkg is computed from Status, so this line must come after
				// Status is set.
				record.mkg(lzi(record.Status, lzh(64834)));

				childLinks.Add(record);
			}
		}

		// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
		internal static string lzh(int id)
		{
			// The (string) cast throws if appo returns something other than a string or null.
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
	}
}
