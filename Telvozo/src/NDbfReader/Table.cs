namespace NDbfReader
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// A dBASE table file, opened for reading: its header is read at once, its records through a
	/// <see cref="DbfReader"/>.
	/// </summary>
	public sealed class Table : IDisposable, IDbfTable
	{
		private Stream stream;
		private readonly Header header;

		/// <summary>
		/// The encoding of ToDataTable's buffered read.
		/// </summary>
		public static readonly Encoding DefaultEncoding = Encoding.ASCII;

		private Table(Stream stream)
		{
			this.stream = stream;
			header = Header.Read(stream);
			Columns = new ColumnCollection(header.Columns.Cast<IColumn>().ToList());
		}

		public ColumnCollection Columns { get; private set; }

		Header IDbfTable.Header => header;

		public static Table Open(string path)
		{
			if (path == null) throw new ArgumentNullException(nameof(path));
			var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			try
			{
				return new Table(stream);
			}
			catch
			{
				stream.Dispose();
				throw;
			}
		}

		/// <summary>
		/// With no encoding, the one the table's language driver mark names is used, else the
		/// system's default.
		/// </summary>
		public DbfReader OpenReader(Encoding encoding)
		{
			EnsureOpen();
			return new DbfReader(this, header, encoding ?? EncodingOf(header.LanguageDriver));
		}

		Stream IDbfTable.GetStream() => stream;

		public void EnsureOpen()
		{
			if (stream == null) throw new ObjectDisposedException(nameof(Table));
		}

		public void Dispose()
		{
			stream?.Dispose();
			stream = null;
		}

		private static Encoding EncodingOf(byte languageDriver)
		{
			switch (languageDriver)
			{
				case 0x01: return Encoding.GetEncoding(437);
				case 0x02: return Encoding.GetEncoding(850);
				case 0x03:
				case 0x57: return Encoding.GetEncoding(1252);
				case 0x64: return Encoding.GetEncoding(852);
				case 0x65: return Encoding.GetEncoding(866);
				case 0xC8: return Encoding.GetEncoding(1250);
				case 0xC9: return Encoding.GetEncoding(1251);
				default: return Encoding.Default;
			}
		}
	}
}
