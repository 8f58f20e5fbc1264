/*
 * Compares Note values and hashes them from the same fields: the chart-note flag, Format,
 * Language, Text, translations and citations. Translations and citations are checked by comparers
 * from ComparerRegistry. Equals needs the base-class Id check to pass, then checks each field in
 * turn and returns false at the first mismatch or when either note is null. String fields are
 * compared ordinal and case-insensitive, so Text "Born abroad" equals "born abroad".
 */
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace Comparers.Notes
{
    internal class NoteComparer : ObjectBaseComparer<Note>
    {
        public override bool Equals(Note a, Note b)
        {
            if (a != null)
            {
                if (b != null)
                {
                    // both a and b are not null
                    if (IsIdEqual(a, b))
                    {
                        // all created notes that do not yet have been added will have that Id as well, so need to compare property values anyway
                        if (a.IsChartNote == b.IsChartNote)
                        {
                            if (StringComparers.OrdinalIgnoreCase.Equals(a.Format, b.Format))
                            {
                                if (StringComparers.OrdinalIgnoreCase.Equals(a.Language, b.Language))
                                {
                                    if (StringComparers.OrdinalIgnoreCase.Equals(a.Text, b.Text))
                                    {
                                        // Translations go to the flat note comparer, not to this
                                        // comparer.
                                        if (ComparerRegistry.GetFlatNoteComparer().Equals(a.Translations, b.Translations))
                                        {
                                            // Citations is dereferenced, so both notes need a
                                            // non-null Citations object.
                                            if (ComparerRegistry.GetCitationComparer().Equals(a.Citations.Citations, b.Citations.Citations))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override int GetHashCode(Note a)
        {
            int hash = GetIdHashCode(a);
            // Case-insensitive string hashes match the case-insensitive comparisons in Equals, so
            // text that differs only in case hashes alike.
            Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.Format));
            Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.Language));
            Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.Text));
            Fnv1aHasher.Combine(ref hash, a.IsChartNote.GetHashCode());
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetFlatNoteComparer().GetHashCode(a.Translations));
            // a and its Citations must be non-null here, since both are dereferenced directly.
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetCitationComparer().GetHashCode(a.Citations.Citations));
            return hash;
        }
    }
}
