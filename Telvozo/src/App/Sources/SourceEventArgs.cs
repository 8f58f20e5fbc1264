using System;
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTree;

namespace App.Sources
{
    // EventArgs description:
    // This class defines EventArgs object that holds Source class
    // which is used to convey Source information to event handler

    class SourceEventArgs : EventArgs
    {
        /// <summary>
        /// Null until SetSource is called; the args carry whatever reference was set, with no copy
        /// or check.
        /// </summary>
        private Source source;

        public Source GetSource()
        {
            return source;
        }

        /// <summary>
        /// Accepts null; handlers then receive null from GetSource.
        /// </summary>
        public void SetSource(Source value)
        {
            source = value;
        }
    }
}
