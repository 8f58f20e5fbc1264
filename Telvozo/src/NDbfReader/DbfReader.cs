namespace NDbfReader
{
	using System;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Reads the records of a table one at a time, from the first, skipping deleted ones.
	/// </summary>
	public sealed class DbfReader
	{
		private const byte Deleted = 0x2A;
		private const byte EndOfFile = 0x1A;

		private readonly IDbfTable table;
		private readonly Header header;
		private readonly Encoding encoding;
		private readonly byte[] record;
		private int index;

		internal DbfReader(IDbfTable table, Header header, Encoding encoding)
		{
			this.table = table;
			this.header = header;
			this.encoding = encoding;
			record = new byte[header.RecordSize];
		}

		/// <summary>
		/// Moves to the next record that is not deleted; false after the last one.
		/// </summary>
		public bool Read()
		{
			table.EnsureOpen();
			Stream stream = table.GetStream();
			while (index < header.RecordCount)
			{
				stream.Position = header.HeaderSize + (long)index * header.RecordSize;
				index++;
				int read = 0;
				while (read < record.Length)
				{
					int n = stream.Read(record, read, record.Length - read);
					if (n <= 0) return false;
					read += n;
				}
				if (record[0] == EndOfFile) return false;
				if (record[0] != Deleted) return true;
			}
			return false;
		}

		public object GetValue(IColumn column)
		{
			if (column == null) throw new ArgumentNullException(nameof(column));
			var own = column as Column;
			if (own == null || !header.Columns.Contains(own)) throw new ArgumentOutOfRangeException(nameof(column));
			return own.ReadValue(record, encoding);
		}
	}
}
