using Telvozo.MyFamilyTree;
using hi;
using RowMapping;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using TableFormat;

namespace DataMapping
{
	/// <summary>
	/// Helper class for mapping objects, resolving the method depending on the arguments.
	/// </summary>
	/// <typeparam name="T">Type of class to be mapped.</typeparam>
	internal class EntityMapper<T> where T : class, new()
	{
		/// <summary>
		/// Maps a set of DataRow objects to this class.
		/// </summary>
		/// <param name="table">Procured DataTable.</param>
		/// <param name="dbType">Type of database.</param>
		/// <returns>Mapped objects.</returns>
		internal static IEnumerable<T> Map(DataTable table, MappingMode dbType = MappingMode.Unset)
		{
			var columns = table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
			// Only public properties carrying DbFieldAttribute, including an inherited one, are
			// filled. Every other property keeps the value its parameterless constructor gives it.
			var properties = typeof(T).GetProperties().Where(x => x.GetCustomAttributes(typeof(DbFieldAttribute), true).Any()).ToList();

			List<T> buffer = new List<T>();
			foreach (DataRow row in table.Rows)
			{
				// Each row gets a fresh instance, so the returned objects never share state with
				// one another.
				var temp = new T();
				foreach (var prop in properties)
				{
					RowMapper.Map(typeof(T), row, prop, temp, dbType);
				}
				buffer.Add(temp);
			}

			// The list is built in full before returning, so an empty table gives an empty list.
			return buffer;
		}

		/// <summary>
		/// Maps a set of parsed table rows to this class.
		/// </summary>
		/// <param name="table">Parsed table rows.</param>
		/// <param name="dbType">Type of database.</param>
		/// <returns>Mapped objects.</returns>
		internal static IEnumerable<T> Map(List<TableReader.Row> table, MappingMode dbType = MappingMode.Unset)
		{
			var buffer = new List<T>();
			// FirstOrDefault yields null for an empty list, so the column names are read only when
			// a first row exists.
			var row = table.FirstOrDefault();
			if (row != null)
			{
				var columns = row.Cells.Select(x => x.Name).ToList();
			}

			var properties = typeof(T).GetProperties().Where(x => x.GetCustomAttributes(typeof(DbFieldAttribute), true).Any()).ToList();

			foreach (var line in table)
			{
				var temp = new T();
				foreach (var prop in properties)
				{
					// Each property is filled from this parsed line rather than from a DataRow,
					// unlike the other overload.
					RowMapper.MapFieldsToObject(typeof(T), line, prop, temp, dbType);
				}
				buffer.Add(temp);
			}

			return buffer;
		}
	}
}
