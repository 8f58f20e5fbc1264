using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Reads a GEDCOM file line by line as raw bytes, so each line can be checked or decoded on
	/// its own. A line ends at CR, LF, CR LF or LF CR (as the encoding writes them); Position is
	/// the count of bytes read so far, line ends and byte order mark included.
	/// </summary>
	public class GedcomByteReader : IDisposable
	{
		private readonly Stream stream;
		private readonly Encoding encoding;
		private readonly byte[] carriageReturn;
		private readonly byte[] lineFeed;
		private readonly List<byte> pending = new List<byte>();
		private long position;

		public GedcomByteReader(Stream stream, Encoding encoding, bool detectEncodingFromByteOrderMarks)
		{
			this.stream = stream;
			this.encoding = encoding;
			this.carriageReturn = encoding.GetBytes("\r");
			this.lineFeed = encoding.GetBytes("\n");
			if (detectEncodingFromByteOrderMarks)
			{
				SkipPreamble();
			}
		}

		public Encoding Encoding => this.encoding;

		public long Position => this.position;

		public bool EndOfStream => !Fill(1);

		/// <summary>
		/// The bytes of the next line without its line end, or null at the end of the file.
		/// </summary>
		public byte[] ReadLineBytes()
		{
			if (EndOfStream)
			{
				return null;
			}
			List<byte> line = new List<byte>();
			int unit = this.lineFeed.Length;
			while (Fill(unit))
			{
				if (StartsWith(this.carriageReturn))
				{
					Take(unit);
					if (Fill(unit) && StartsWith(this.lineFeed))
					{
						Take(unit);
					}
					return line.ToArray();
				}
				if (StartsWith(this.lineFeed))
				{
					Take(unit);
					if (Fill(unit) && StartsWith(this.carriageReturn))
					{
						Take(unit);
					}
					return line.ToArray();
				}
				line.AddRange(Take(unit));
			}
			// A last line without a line end, or a trailing part shorter than one character.
			line.AddRange(Take(this.pending.Count));
			return line.ToArray();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.stream.Dispose();
			}
		}

		private void SkipPreamble()
		{
			byte[] preamble = this.encoding.GetPreamble();
			if (preamble.Length == 0)
			{
				preamble = Encoding.UTF8.GetPreamble();
			}
			if (Fill(preamble.Length) && StartsWith(preamble))
			{
				Take(preamble.Length);
			}
		}

		private bool Fill(int count)
		{
			while (this.pending.Count < count)
			{
				int next = this.stream.ReadByte();
				if (next < 0)
				{
					return false;
				}
				this.pending.Add((byte)next);
			}
			return true;
		}

		private bool StartsWith(byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
			{
				if (this.pending[i] != bytes[i])
				{
					return false;
				}
			}
			return true;
		}

		private byte[] Take(int count)
		{
			byte[] taken = this.pending.GetRange(0, count).ToArray();
			this.pending.RemoveRange(0, count);
			this.position += count;
			return taken;
		}
	}
}
