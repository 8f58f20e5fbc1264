/*
 * Marks a property with a list of source column names, held in a mutable list that readers receive
 * by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DataNamesAttribute : Attribute
    {
        public DataNamesAttribute() => _valueNames = new List<string>();

        /// <summary>
        /// The params array is copied into a new list.
        /// </summary>
        public DataNamesAttribute(params string[] valueNames) => _valueNames = valueNames.ToList();


        protected List<string> _valueNames { get; set; }

        public List<string> ValueNames
        {
            get => _valueNames;
            set => _valueNames = value;
        }
    }
}
