/*
 * Compares Association values field by field and hashes them from the same fields, handing nested
 * notes and citations to shared comparers from ComparerRegistry. Equals runs a chain of checks:
 * the base Id test, a case-insensitive Id match, person id and name, Role, the custom role text
 * when Role is Custom, then notes and citations. Any failing step ends in false, and so does a
 * null on either side.
 */
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace Comparers.Associations
{
    internal class AssociationComparer : ObjectBaseComparer<Association>
    {
        public override bool Equals(Association a, Association b)
        {
            if (a != null)
            {
                if (b != null)
                {
                    // both a and b are not null
                    if (IsIdEqual(a, b))
                    {
                        // all created associations that do not yet have been added will have that Id as well, so need to compare property values anyway
                        if (StringComparers.OrdinalIgnoreCase.Equals(a.Id, b.Id))
                        {
                            // Person id and name are matched ordinal and case-insensitive, so
                            // "Smith" and "SMITH" count as the same name.
                            if (StringComparers.OrdinalIgnoreCase.Equals(a.PersonId, b.PersonId))
                            {
                                if (StringComparers.OrdinalIgnoreCase.Equals(a.PersonName, b.PersonName))
                                {
                                    if (a.Role == b.Role)
                                    {
                                        // CustomRole only matters for Role.Custom. For any other
                                        // role, different CustomRole text is ignored.
                                        if (a.Role == Role.Custom)
                                        {
                                            if (StringComparers.OrdinalIgnoreCase.Equals(a.CustomRole, b.CustomRole) == false)
                                            {
                                                return false;
                                            }
                                        }

                                        // Notes and Citations are dereferenced, so each argument
                                        // must have both set. Their inner collections are compared
                                        // by the registry comparers.
                                        if (ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes))
                                        {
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

        public override int GetHashCode(Association a)
        {
            int hash = GetIdHashCode(a);

            // Ordinal-ignore-case hashing matches the ordinal-ignore-case comparison in Equals, so
            // names that differ only in case get equal hashes.
            Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.PersonId));
            Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.PersonName));
            var role = a.Role;
            Fnv1aHasher.Combine(ref hash, role.GetHashCode());

            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetCitationComparer().GetHashCode(a.Citations.Citations));

            // CustomRole joins the hash only for Role.Custom, as in Equals. Leftover CustomRole
            // text on a non-custom role therefore cannot split values that are otherwise equal.
            if (a.Role == Role.Custom)
            {
                Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.CustomRole));
            }

            return hash;
        }
    }
}
