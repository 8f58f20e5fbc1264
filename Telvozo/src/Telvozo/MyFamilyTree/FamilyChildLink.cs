/*
 * Records that a person is a child of a family, with a relationship status, optional custom status
 * text and notes. The XML form stores the child and family as id attributes, while XmlSerializer
 * ignores the object references. Setting Child or Family copies the referenced Id into the
 * matching id property, so a deserialized link has ids but no references.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public class FamilyChildLink : ObjectBase, INote
    {
        private Person child;
        private SpouseLink family;
        private FamilyChildStatus status;
        private string customStatus;

        private string childId;
        private string familyId;

        private NoteCollection notes;

        [XmlAttribute]
        public string ChildId
        {
            get => this.childId;
            set { this.childId = value; }
        }

        [XmlAttribute]
        public string FamilyId
        {
            get => this.familyId;
            set { this.familyId = value; }
        }

        [XmlIgnore]
        public Person Child
        {
            get => this.child;
            // A null child stores an empty ChildId rather than null; assigning ChildId directly
            // leaves Child unchanged, so the two can disagree.
            set { this.child = value; this.ChildId = value?.Id ?? string.Empty; }
        }

        [XmlIgnore]
        public SpouseLink Family
        {
            get => this.family;
            set { this.family = value; this.FamilyId = value?.Id ?? string.Empty; }
        }

        /// <summary>
        /// XmlSerializer leaves Status out of the output when it equals Blank.
        /// </summary>
        [DefaultValue(FamilyChildStatus.Blank)]
        public FamilyChildStatus Status
        {
            get => this.status;
            set { this.status = value; this.OnPropertyChanged(nameof(this.Status)); }
        }

        public string CustomStatus
        {
            get => this.customStatus;
            set { this.customStatus = value; this.OnPropertyChanged(nameof(this.CustomStatus)); }
        }

        public NoteCollection Notes
        {
            get => this.notes;
            set { this.notes = value; }
        }

        /// <summary>
        /// XmlSerializer calls this to decide whether to write Notes: a null or empty collection,
        /// or one whose notes are all blank (say a single note of "  "), is skipped.
        /// </summary>
        public bool ShouldSerializeNotes()
        {
            var notes = this.Notes;
            return notes is null ? false : notes.Notes.Any(n => !string.IsNullOrWhiteSpace(n.Text));
        }

        public FamilyChildLink()
        {
            this.notes = new NoteCollection();
        }

        public FamilyChildLink(Person child, SpouseLink family)
        {
            this.notes = new NoteCollection();
            this.Child = child;
            this.Family = family;
        }
    }
}
