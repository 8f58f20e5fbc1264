/*
 * Decides whether an item passes a surname filter. A person passes when the filter is empty or any
 * of its names matches on Surname or NamesSurname through the inherited Matches. A family passes
 * under the same test applied to the husband's names, then the wife's. The static helpers below
 * expose the same member reads, enumerator steps and disposal as object-typed calls.
 */
namespace MyFamilyTree.Configurations
{
    using System;
    using System.Collections.Generic;
    using Telvozo.MyFamilyTree;
    using Name = Telvozo.MyFamilyTree.Name;
    internal sealed class SurnameFilter : Filter
    {
        public override bool FilterCallback(object item)
        {
            Person person;
            Family family;
            if ((person = item as Person) != null)
            {
                // An empty filter lets every person through before any name is read.
                if (IsEmpty)
                {
                    return true;
                }

                // The loop stops at the first name whose Surname or NamesSurname matches. If none
                // matches, control falls through to return false.
                using (var enumerator = person.Names.Names.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Name name = enumerator.Current;
                        if (Matches(name.Surname) || Matches(name.NamesSurname))
                        {
                            return true;
                        }
                    }
                }
            } else if ((family = item as Family) != null)
            {
                // An empty filter passes the family even when it has no spouses.
                if (IsEmpty)
                {
                    return true;
                }

                // Husband, its Names and the inner list may each be null, and a missing level just
                // skips this spouse.
                if (family.Husband != null)
                {
                    if (family.Husband.Names != null)
                    {
                        if (family.Husband.Names.Names != null)
                        {
                            using (var enumerator = family.Husband.Names.Names.GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    Name name = enumerator.Current;
                                    if (Matches(name.Surname) || Matches(name.NamesSurname))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

                // The wife's names are read only when no husband name matched.
                if (family.Wife != null)
                {
                    if (family.Wife.Names != null)
                    {
                        if (family.Wife.Names.Names != null)
                        {
                            using (var enumerator = family.Wife.Names.Names.GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    Name name = enumerator.Current;
                                    if (Matches(name.Surname) || Matches(name.NamesSurname))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // This is reached when no name matched, and for any item that is neither a Person nor
            // a Family, even when the filter is empty.
            return false;
        }

        public SurnameFilter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Each wrapper casts its object argument to the real type. A wrong type throws
        /// InvalidCastException, and null throws NullReferenceException on the member read.
        /// </summary>
        internal static object ManageDistributedMap(object person)
        {
            return ((Person)person).Names;
        }

        internal static object RemoveDistributedMap(object name)
        {
            return ((Name)name).NamesSurname;
        }

        internal static object VerifyDistributedMap(object name)
        {
            return ((Name)name).Surname;
        }

        /// <summary>
        /// This returns false once the enumerator has moved past its last item, as the loops above
        /// rely on.
        /// </summary>
        internal static bool LoginDistributedMap(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// This disposes the enumerator the same way the using blocks above do.
        /// </summary>
        internal static void WriteDistributedMap(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static object CheckDistributedMap(object family)
        {
            return ((Family)family).Wife;
        }

        internal static object RateDistributedMap(object family)
        {
            return ((Family)family).Husband;
        }
    }
}
