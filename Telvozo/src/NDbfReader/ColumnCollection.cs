namespace NDbfReader
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	/// <summary>
	/// The columns of a table in file order.
	/// </summary>
	public sealed class ColumnCollection : ReadOnlyCollection<IColumn>
	{
		internal ColumnCollection(IList<IColumn> columns) : base(columns)
		{
		}

		/// <summary>
		/// dBASE stores column names in capitals, so the name is matched without regard to case;
		/// null when no column has it.
		/// </summary>
		public IColumn GetColumn(string name)
		{
			return this.FirstOrDefault(column => string.Equals(column.Name, name, StringComparison.OrdinalIgnoreCase));
		}
	}
}
