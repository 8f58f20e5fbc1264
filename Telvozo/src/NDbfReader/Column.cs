namespace NDbfReader
{
	using System;
	using System.Globalization;
	using System.Text;

	/// <summary>
	/// One column of a dBASE table: its descriptor, its place in the record and how its bytes turn
	/// into a value.
	/// </summary>
	internal sealed class Column : IColumn
	{
		internal Column(string name, byte nativeType, int size, int decimalCount, int offset)
		{
			Name = name;
			NativeType = nativeType;
			Size = size;
			DecimalCount = decimalCount;
			Offset = offset;
		}

		public string Name { get; private set; }

		public int Size { get; private set; }

		internal byte NativeType { get; private set; }

		internal int DecimalCount { get; private set; }

		internal int Offset { get; private set; }

		public Type Type
		{
			get
			{
				switch (NativeType)
				{
					case NativeColumnType.Date: return typeof(DateTime?);
					case NativeColumnType.Float:
					case NativeColumnType.Numeric: return typeof(decimal?);
					case NativeColumnType.Logical: return typeof(bool?);
					case NativeColumnType.Long: return typeof(int);
					default: return typeof(string);
				}
			}
		}

		/// <summary>
		/// Blank dates, numbers and unknown logicals ('?') read as null; text loses its trailing
		/// padding. A memo column holds only a block number of a separate memo file, which is not
		/// read: its value is null.
		/// </summary>
		internal object ReadValue(byte[] record, Encoding encoding)
		{
			switch (NativeType)
			{
				case NativeColumnType.Long:
					return BitConverter.ToInt32(record, Offset);
				case NativeColumnType.Memo:
					return null;
			}

			string text = encoding.GetString(record, Offset, Size);
			switch (NativeType)
			{
				case NativeColumnType.Date:
					DateTime date;
					return DateTime.TryParseExact(text.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
				case NativeColumnType.Float:
				case NativeColumnType.Numeric:
					decimal number;
					return decimal.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : (decimal?)null;
				case NativeColumnType.Logical:
					switch (char.ToUpperInvariant(text.Length > 0 ? text[0] : '?'))
					{
						case 'T':
						case 'Y': return true;
						case 'F':
						case 'N': return false;
						default: return null;
					}
				default:
					return text.TrimEnd(' ', '\0');
			}
		}
	}
}
