/*
 * Builds one new TEntity per input record, from either a DataTable row or an INS_Line, and fills
 * only the properties marked with DataNamesAttribute. Each overload finds those properties once,
 * then hands every property of every record to PropertyMapHelper, which does the actual value
 * transfer. Empty input yields an empty list.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Maps the rows of a data table to entities
    /// </summary>
    public class DataNamesMapper<TEntity> where TEntity : class, new()
    {
        public IEnumerable<TEntity> Map(DataTable table)
        {
            var sourceNames = table.Columns.Cast<DataColumn>().Select(t => t.ColumnName).ToList();

            // Collected once per call and reused for every row; unmarked public properties are
            // never touched.
            var destinationProps = typeof(TEntity)
                    .GetProperties()
                    .Where(t => t.GetCustomAttributes(typeof(DataNamesAttribute), true).Any())
                    .ToList();


            var mapped = new List<TEntity>();
            foreach (DataRow row in table.Rows)
            {
                // A fresh instance per row, so unmapped properties keep whatever the parameterless
                // constructor sets.
                var instance = new TEntity();
                foreach (var prop in destinationProps)
                {
                    PropertyMapHelper.Map(typeof(TEntity), row, prop, instance);
                }
                mapped.Add(instance);
            }
            return mapped;
        }

        internal IEnumerable<TEntity> Map(List<INS_Line> table)
        {
            var mapped = new List<TEntity>();

            var firstRow = table.FirstOrDefault();
            // No lines means an empty result, returned before any reflection over TEntity.
            if (firstRow == null)
                return mapped;

            var sourceNames = firstRow.Attributes.Select(t => t.Name).ToList();

            var destinationProps = typeof(TEntity)
                    .GetProperties()
                    .Where(t => t.GetCustomAttributes(typeof(DataNamesAttribute), true).Any())
                    .ToList();

            foreach (var row in table)
            {
                var instance = new TEntity();
                foreach (var prop in destinationProps)
                {
                    PropertyMapHelper.MapRecord(typeof(TEntity), row, prop, instance);
                }
                mapped.Add(instance);
            }
            return mapped;
        }
    }

}
