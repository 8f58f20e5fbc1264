using System;
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTree;

namespace App.SourceChanges
{
    // EventArgs description:
    // This class defines EventArgs object that holds Source class
    // which is used to convey Source information to event handler

    class SourceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Null until SetSource is called; GetSource returns exactly the reference last set.
        /// </summary>
        private Source source;

        public Source GetSource()
        {
            return source;
        }

        /// <summary>
        /// Accepts null and replaces any earlier value without checking it.
        /// </summary>
        public void SetSource(Source value)
        {
            source = value;
        }
    }
}
