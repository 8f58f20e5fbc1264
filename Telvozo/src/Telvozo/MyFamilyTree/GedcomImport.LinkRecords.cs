/*
 * Nested classes that hold family link data. Famc pairs a child string with a mother flag and two
 * pedigree linkage strings. Fams holds a spouse string. Fam gathers husband, wife, submitter, two
 * fact collections, privacy, citations, children, authors, a child count, a date flag and a type.
 * None of them has logic; each property reads or writes one backing field.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    partial class GedcomImport
    {
        private partial class Famc : ObjectBaseWithNote
        {
            public string Child
            {
                get { return this.aeyn; }
                set { this.aeyn = value; }
            }

            /// <summary>
            /// Plain flag with no checks: nothing here ties it to Child or the linkage strings.
            /// </summary>
            public bool IsMom
            {
                get { return this.aeyo; }
                set { this.aeyo = value; }
            }

            public string PedigreeLinkageType
            {
                get { return this.aeyp; }
                set { this.aeyp = value; }
            }

            /// <summary>
            /// Unlike the other Famc properties, this one can be set only from inside the assembly,
            /// though anyone can read it.
            /// </summary>
            public string PedigreeLinkageType2
            {
                get { return this.aeyq; }
                internal set { this.aeyq = value; }
            }
        }
        private class Fams : ObjectBaseWithNote
        {
            private string spouse;

            public string Spouse
            {
                get { return this.spouse; }
                set { this.spouse = value; }
            }
        }
        private partial class Fam : ObjectWithMultimediaItemBase
        {
            #region properties
            private string husband;

            public string Husband
            {
                get { return this.husband; }
                set { this.husband = value; }
            }

            private string wife;

            public string Wife
            {
                get { return this.wife; }
                set { this.wife = value; }
            }

            private string submitter;

            public string Submitter
            {
                get { return submitter; }
                set { submitter = value; }
            }

            /// <summary>
            /// Facts and Facts2 are independent collections that callers may assign or replace
            /// whole, unlike the read-only lists below.
            /// </summary>
            private FactCollection factAcceptor;
            public FactCollection Facts
            {
                get { return this.factAcceptor; }
                set { this.factAcceptor = value; }
            }
            private FactCollection factAcceptor2;
            public FactCollection Facts2
            {
                get { return this.factAcceptor2; }
                set { this.factAcceptor2 = value; }
            }
            private Privacy privacy;

            public Privacy Privacy
            {
                get { return this.privacy; }
                set { this.privacy = value; }
            }

            /// <summary>
            /// Readonly and get-only, so the collection lives as long as the Fam and callers add to
            /// it in place. Children and Authors follow the same rule.
            /// </summary>
            private readonly CitationCollection citationAcceptor = new CitationCollection();

            public CitationCollection Citations
            {
                get { return citationAcceptor; }
            }
            /// <summary>
            /// Holds Famc records rather than bare strings, so each child entry keeps its own
            /// mother flag and linkage strings.
            /// </summary>
            private readonly List<Famc> children = new List<Famc>();

            public List<Famc> Children
            {
                get { return children; }
            }
            private readonly List<string> authors = new List<string>();

            public List<string> Authors
            {
                get { return authors; }
            }
            /// <summary>
            /// Nullable so an unknown count (null) stays distinct from an explicit zero.
            /// </summary>
            private int? numberOfChildren;

            public int? NumberOfChildren
            {
                get { return this.numberOfChildren; }
                set { this.numberOfChildren = value; }
            }
            bool dateIsApproximated;

            public bool DateIsApproximated
            {
                get { return this.dateIsApproximated; }
                set { this.dateIsApproximated = value; }
            }
            string type;

            public string Type
            {
                get { return this.type; }
                set { this.type = value; }
            }
            #endregion
        }
    }
}
