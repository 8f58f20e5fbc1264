using System;
using System.Management;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using System.Xml.Xsl;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree {
    /// <summary>
    /// Model for notes with report elements
    /// </summary>
    public class NoteReportViewModel {
        /// <summary>
        /// All fields start as null; the empty constructor sets nothing.
        /// </summary>
        IFormattedText _Note;
        string _Name;
        string _Type;

        /// <summary>
        /// Note 
        /// </summary>
        public IFormattedText Note {
            get { return _Note; }
            // The inequality check only skips a redundant assignment; no change notification is
            // raised, so bound views do not refresh when Note is replaced after binding.
            set { if (_Note != value) { _Note = value; } }
        }

        /// <summary>
        /// Note name
        /// </summary>
        public string Name {
            get { return _Name; }
            // For strings the comparison is by value, so assigning an equal string keeps the
            // existing instance.
            set { if (_Name != value) { _Name = value; } }
        }

        /// <summary>
        /// Note type
        /// </summary>
        public string Type {
            get { return _Type; }
            set { if (_Type != value) { _Type = value; } }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public NoteReportViewModel() {
        }
    }
}
