using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Names the column (or the columns, in the order they are tried) of an imported database table
    /// that fills the property. Map, when set, is the expression the column is selected with
    /// instead of its plain name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DbFieldAttribute : Attribute
    {
        public DbFieldAttribute(string fieldName)
        {
            this.FieldNames = new string[] { fieldName };
        }

        public DbFieldAttribute(string[] fieldNames)
        {
            this.FieldNames = fieldNames;
        }

        public string[] FieldNames { get; }

        public string Map { get; set; }
    }
}
