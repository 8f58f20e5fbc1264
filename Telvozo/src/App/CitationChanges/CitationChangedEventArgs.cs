using System;
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTree;

namespace App.CitationChanges
{
    // EventArgs description:
    // This class defines EventArgs object that holds Citation class
    // which is used to convey Citation information to event handler

    class CitationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Null until SetCitation is called; GetCitation returns exactly the reference last set.
        /// </summary>
        private Citation citation;

        public Citation GetCitation()
        {
            return citation;
        }

        /// <summary>
        /// Accepts null and replaces any earlier value without checking it.
        /// </summary>
        public void SetCitation(Citation value)
        {
            citation = value;
        }
    }
}
