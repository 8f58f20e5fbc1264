using System;
using Telvozo.MyFamilyTree;

namespace App.Citations
{
    // EventArgs description:
    // This class defines EventArgs object that holds Citation class
    // which is used to convey Citation information to event handler

    class CitationEventArgs : EventArgs
    {
        /// <summary>
        /// The citation is null until a handler's sender assigns it, so handlers should check for
        /// null before use.
        /// </summary>
        private Citation citation;
        public Citation Citation
        {
            get { return citation; }
            set { citation = value; }
        }
    }
}
