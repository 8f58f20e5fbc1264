/*
 * Decides which people and families pass a surname filter. A person passes when Matches accepts
 * the Surname or NamesSurname of any of its names, and a family passes when its wife or husband
 * would. Both pass whenever IsEmpty is true.
 */
namespace Telvozo.MyFamilyTree
{
    public sealed class ReportPrivacyFilter : Filter
    {
        public override bool FilterCallback(object item)
        {
            Person person;
            if ((person = item as Person) != null)
            {
                // An empty filter lets every person through without looking at names.
                if (IsEmpty) return true;

                foreach (Name name in person.Names.Names)
                {
                    if (Matches(name.Surname)
                        || Matches(name.NamesSurname)) return true;
                }
                return false;
            }

            Family family;
            if ((family = item as Family) != null)
            {
                if (IsEmpty) return true;

                // The wife is checked first and a match returns at once, so the husband is scanned
                // only when no wife name matched or her name list is missing.
                if (family.Wife != null && family.Wife.Names != null && family.Wife.Names.Names != null)
                {
                    foreach (Name name in family.Wife.Names.Names)
                    {
                        if (Matches(name.Surname) || Matches(name.NamesSurname))
                        {
                            return true;
                        }
                    }
                }

                if (family.Husband != null && family.Husband.Names != null && family.Husband.Names.Names != null)
                {
                    foreach (Name name in family.Husband.Names.Names)
                    {
                        if (Matches(name.Surname) || Matches(name.NamesSurname))
                        {
                            return true;
                        }
                    }
                }
            }
            // Reached by families with no matching spouse and by items that are neither Person nor
            // Family.
            return false;
        }
    }
}
