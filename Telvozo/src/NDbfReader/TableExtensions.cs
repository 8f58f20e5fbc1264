namespace NDbfReader
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// <see cref="Table"/> extensions.
	/// </summary> 
	public static class TableExtensions
	{
		#region DataTable

		/// <summary>
		/// Converts the specified <see cref="Table"/> to a <see cref="DataTable"/>.
		/// </summary>
		/// <param name="table">
		///		The table.
		/// </param>
		/// <param name="bufferRecords">
		///		<see langword="true"/> to read the records with the default encoding; 
		///		otherwise, <see langword="false"/>.
		/// </param>
		/// <returns>
		///		The corresponding <see cref="DataTable"/>.
		/// </returns>
		internal static DataTable ToDataTable(this Table table, bool bufferRecords = true)
		{
			// Only the table is checked here; a reader is always opened, so a null encoding is
			// handed straight to OpenReader when bufferRecords is false.
			if (table == null) throw new ArgumentNullException(nameof(table));

			// The columns are built before any record is read, so an empty table still yields a
			// DataTable with the full schema and no rows.
			DataTable dataTable = table.Columns.CreateTable();
			// The flag only chooses the encoding passed to OpenReader: Table.DefaultEncoding when
			// true, null when false.
			FillTable(table.Columns, dataTable, bufferRecords ? table.OpenReader(Table.DefaultEncoding) : table.OpenReader(null));

			return dataTable;
		}

		/// <summary>
		/// Converts the specified <see cref="Table"/> to a <see cref="DataTable"/> using the specified 
		/// character encoding.
		/// </summary>
		/// <param name="table">
		///		The table.
		/// </param>
		/// <param name="encoding">
		///		The character encoding to use.
		/// </param>
		/// <returns>
		///		The corresponding <see cref="DataTable"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///		<paramref name="table"/> is <see langword="null"/> -or-<br/>
		///		<paramref name="encoding"/> is <see langword="null"/>.
		/// </exception>
		internal static DataTable ToDataTableWithEncoding(this Table table, Encoding encoding)
		{
			if (table == null) throw new ArgumentNullException(nameof(table));
			if (encoding == null) throw new ArgumentNullException(nameof(encoding));

			// Same column-then-rows order as ToDataTable, but the caller's encoding is used and
			// null is rejected up front.
			DataTable dataTable = table.Columns.CreateTable();
			FillTable(table.Columns, dataTable, table.OpenReader(encoding));

			return dataTable;
		}

		/// <summary>
		/// Converts the specified <see cref="Table"/> to a <see cref="DataTable"/> containing
		/// only the specified columns.
		/// </summary>
		/// <param name="table">
		///		The table.
		/// </param>
		/// <param name="columnNames">
		///		A list containing the names of the columns to include into the resulting
		///		<see cref="DataTable"/>.
		/// </param>
		/// <returns>
		///		The corresponding <see cref="DataTable"/>.
		/// </returns>
		internal static DataTable ToDataTableColumns(this Table table, params String[] columnNames)
		{
			// No null check here; ToDataTableSelected validates the table and throws if no column
			// names are given.
			return table.ToDataTableSelected(Table.DefaultEncoding, columnNames);
		}

		/// <summary>
		/// Converts the specified <see cref="Table"/> to a <see cref="DataTable"/> containing
		/// only the specified columns.
		/// </summary>
		/// <param name="table">
		///		The table.
		/// </param>
		/// <param name="encoding">
		///		The character encoding to use.
		/// </param>
		/// <param name="columnNames">
		///		A list containing the names of the columns to include into the resulting
		///		<see cref="DataTable"/>.
		/// </param>
		/// <returns>
		///		The corresponding <see cref="DataTable"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///		<paramref name="table"/> is <see langword="null"/> -or-<br/>
		///		<paramref name="encoding"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="ArgumentException">
		///		<paramref name="columnNames"/> is empty.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		///		<paramref name="columnNames"/> contains a name that does not correspond
		///		to a column in <paramref name="table"/>. 
		/// </exception>
		internal static DataTable ToDataTableSelected(this Table table, Encoding encoding, params String[] columnNames)
		{
			if (table == null) throw new ArgumentNullException(nameof(table));
			if (encoding == null) throw new ArgumentNullException(nameof(encoding));
			// An empty name list would give a table with no columns, so it is rejected; a null
			// array would fail here with a NullReferenceException instead.
			if (columnNames.Length == 0) throw new ArgumentException(null, nameof(columnNames));

			// Names are resolved before the DataTable is built, so an unknown name throws before
			// any record is read.
			List<IColumn> columnList = ParseColumnNames(table, columnNames);
			DataTable dataTable = columnList.CreateTable();

			FillTable(columnList, dataTable, table.OpenReader(encoding));

			return dataTable;
		}

		/// <summary>
		/// Converts the specified columns to a <see cref="DataTable"/>.
		/// </summary>
		/// <param name="columns">
		///		The columns.
		/// </param>
		/// <returns>
		///		The corresponding <see cref="DataTable"/>.
		/// </returns>
		private static DataTable CreateTable(this IEnumerable<IColumn> columns)
		{
			// The locale follows the current culture, which affects sorting and string comparison
			// on the resulting table.
			DataTable dataTable = new DataTable {Locale = CultureInfo.CurrentCulture};

			foreach (IColumn column in columns)
			{
				// DataTable columns cannot be typed as Nullable<T>, so the underlying type is used
				// and nulls are stored as DBNull instead.
				Type columnType = Nullable.GetUnderlyingType(column.Type) ?? column.Type;
				dataTable.Columns.Add(column.Name, columnType);
			}

			return dataTable;
		}

		#endregion

		#region Utilities

		/// <summary>
		/// Fills the specified <see cref="DataTable"/>.
		/// </summary>
		/// <param name="columns">
		///		The collection of columns that must be copied.
		/// </param>
		/// <param name="dataTable">
		///		The <see cref="DataTable"/> to fill.
		/// </param>
		/// <param name="reader">
		///		The <see cref="DbfReader"/> to retrieve data from.
		/// </param>
		static void FillTable(IEnumerable<IColumn> columns, DataTable dataTable, DbfReader reader)
		{
			// The columns are materialised once so each record does not enumerate the source
			// again.
			List<IColumn> columnList = columns.ToList();

			// Rows are appended in the order the reader returns records; no filtering happens
			// here.
			while (reader.Read())
			{
				dataTable.Rows.Add(CreateRow(dataTable, columnList, reader));
			}
		}

		/// <summary>
		/// Parses the specified column names and looks up the corresponding <see cref="DbfColumn"/>.
		/// </summary>
		/// <param name="table">
		///		The <see cref="Table"/> to get data from.
		/// </param>
		/// <param name="columnNames">
		///		The column names.
		/// </param>
		/// <returns>
		///		The corresponding list of columns.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		///		<paramref name="columnNames"/> contains a name that does not correspond
		///		to a column in <paramref name="table"/>. 
		/// </exception>
		private static List<IColumn> ParseColumnNames(Table table, String[] columnNames)
		{
			// Duplicate names are kept, and the later DataTable.Columns.Add would then throw for
			// the repeated name.
			List<IColumn> columns = new List<IColumn>(columnNames.Length);

			foreach (String columnName in columnNames)
			{
				// Lookup relies on GetColumn returning null for a name that is not in the table.
				IColumn column = table.Columns.GetColumn(columnName);

				if (column == null)
				{
					throw new ArgumentOutOfRangeException(nameof(columnNames), columnName, strings._33);
				}

				columns.Add(column);
			}

			return columns;
		}

		/// <summary>
		/// Creates a <see cref="DataRow"/> for the specified columns.
		/// </summary>
		/// <param name="dataTable">
		///		The <see cref="DataTable"/> to add the row to.
		/// </param>
		/// <param name="columns">
		///		The collection of columns.
		/// </param>
		/// <returns>
		///		The created row.
		/// </returns>
		private static DataRow CreateRow(DataTable dataTable, IEnumerable<IColumn> columns, DbfReader reader)
		{
			// NewRow only creates the row with the table's schema; FillTable adds it to Rows.
			DataRow row = dataTable.NewRow();

			foreach (IColumn column in columns)
			{
				// A null value from the reader is stored as DBNull.Value, the DataRow marker for a
				// missing value.
				row[column.Name] = reader.GetValue(column) ?? DBNull.Value;
			}

			return row;
		}
		#endregion
	}
}
