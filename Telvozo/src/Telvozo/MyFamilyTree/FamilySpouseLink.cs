/*
 * Records that a person is a spouse in a family, with attached notes. XmlSerializer ignores Spouse
 * and Family and writes the SpouseId and FamilyId attributes kept in step with them, so a
 * deserialized link carries ids but no object references.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public class FamilySpouseLink : ObjectBase, INote
    {
        private Person spouse;
        private SpouseLink family;

        private string spouseId;
        private string familyId;

        private NoteCollection notes;

        [XmlAttribute]
        public string SpouseId
        {
            get => this.spouseId;
            set { this.spouseId = value; }
        }

        [XmlAttribute]
        public string FamilyId
        {
            get => this.familyId;
            set { this.familyId = value; }
        }

        [XmlIgnore]
        public Person Spouse
        {
            get => this.spouse;
            // A null spouse stores an empty SpouseId, not null; setting SpouseId alone leaves
            // Spouse as it was.
            set { this.spouse = value; this.SpouseId = value?.Id ?? string.Empty; }
        }

        [XmlIgnore]
        public SpouseLink Family
        {
            get => this.family;
            set { this.family = value; this.FamilyId = value?.Id ?? string.Empty; }
        }

        public NoteCollection Notes
        {
            get => this.notes;
            set { this.notes = value; }
        }

        /// <summary>
        /// Notes are written if the collection is non-null and holds at least one note with
        /// non-whitespace text; empty or blank-only collections are left out.
        /// </summary>
        public bool ShouldSerializeNotes()
        {
            var notes = this.Notes;
            return notes is null ? false : notes.Notes.Any(n => !string.IsNullOrWhiteSpace(n.Text));
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it starts Notes empty so callers can
        /// add notes without a null check.
        /// </summary>
        public FamilySpouseLink()
        {
            this.notes = new NoteCollection();
        }

        /// <summary>
        /// Setting Spouse and Family through their properties fills SpouseId and FamilyId too.
        /// </summary>
        public FamilySpouseLink(Person spouse, SpouseLink family)
        {
            this.notes = new NoteCollection();
            this.Spouse = spouse;
            this.Family = family;
        }
    }
}
