namespace NDbfReader
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;

	/// <summary>
	/// The header of a dBASE table: record count and sizes, the language driver mark and the column
	/// descriptors, read from the start of the file.
	/// </summary>
	internal sealed class Header
	{
		private const byte DescriptorsEnd = 0x0D;

		internal int RecordCount { get; private set; }

		internal int HeaderSize { get; private set; }

		internal int RecordSize { get; private set; }

		internal byte LanguageDriver { get; private set; }

		internal List<Column> Columns { get; private set; }

		/// <summary>
		/// Reads the 32-byte table header and then one 32-byte descriptor a column up to the 0x0D
		/// mark; column offsets start at 1, after the record's deletion flag.
		/// </summary>
		internal static Header Read(Stream stream)
		{
			var reader = new BinaryReader(stream, Encoding.ASCII);
			byte[] head = reader.ReadBytes(32);
			if (head.Length < 32) throw new InvalidDataException();

			var header = new Header
			{
				RecordCount = BitConverter.ToInt32(head, 4),
				HeaderSize = BitConverter.ToInt16(head, 8),
				RecordSize = BitConverter.ToInt16(head, 10),
				LanguageDriver = head[29],
				Columns = new List<Column>()
			};

			int offset = 1;
			while (true)
			{
				int first = stream.ReadByte();
				if (first < 0 || first == DescriptorsEnd) break;
				byte[] descriptor = new byte[32];
				descriptor[0] = (byte)first;
				if (stream.Read(descriptor, 1, 31) < 31) throw new InvalidDataException();

				int nameLength = Array.IndexOf(descriptor, (byte)0, 0, 11);
				string name = Encoding.ASCII.GetString(descriptor, 0, nameLength < 0 ? 11 : nameLength);
				var column = new Column(name, descriptor[11], descriptor[16], descriptor[17], offset);
				header.Columns.Add(column);
				offset += column.Size;
			}

			return header;
		}
	}
}
