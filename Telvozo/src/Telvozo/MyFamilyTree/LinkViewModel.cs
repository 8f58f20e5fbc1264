using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One place a citation is used: the record it is linked to (a person, a couple, a media
    /// file) and, within it, the name, fact or association that carries the citation.
    /// </summary>
    public class LinkViewModel
    {
        public LinkType LinkType { get; set; }

        public Citation Citation { get; set; }

        public Person Person { get; set; }

        public SpouseLink Relationship { get; set; }

        public Name Name { get; set; }

        public Fact Fact { get; set; }

        public Association Association { get; set; }

        public PackagedFile PackagedFile { get; set; }

        /// <summary>
        /// The view a link entry belongs to, and the two records it joins by kind and id (the
        /// record and, when any, the name, fact or association within it).
        /// </summary>
        public string SourceControl { get; set; }

        public string IdentityA { get; set; }

        public LinkElement TypeA { get; set; }

        public string IdentityB { get; set; }

        public LinkElement TypeB { get; set; }

        /// <summary>
        /// The citations of the item the link names: its association, name or fact, else its file,
        /// couple or person (a couple's link names its first partner too).
        /// </summary>
        internal CitationCollection Citations => Association?.Citations ?? Name?.Citations ?? Fact?.Citations ?? PackagedFile?.Citations ?? Relationship?.Citations ?? Person?.Citations;

        /// <summary>The kind of the first record as text, which link lists sort by.</summary>
        public string TypeAString => TypeA.ToString();

        /// <summary>
        /// The linked records from the owner down to the item that carries the citation, the
        /// text lists and searches sort and group by.
        /// </summary>
        public override string ToString()
        {
            object[] parts = { Person, Person == null ? Relationship : null, PackagedFile, Name, Fact, Association };
            return string.Join(", ", parts.Where(part => part != null).Select(part => part.ToString()));
        }
    }
}
