/*
 * Decides whether two AgeAtEvent values are equal and hashes them to match. Equality needs the
 * base class Id check to pass and the same Kind. It then compares only the fields that matter for
 * that Kind: Prefix and the four duration parts for Custom, Text for TextOnly, and nothing more
 * for other kinds. GetHashCode combines the same per-Kind fields into the Id hash with
 * Fnv1aHasher, so the field part of the hash agrees with Equals.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace Comparers.AgeAtEvents
{
    internal class AgeAtEventComparer : ObjectBaseComparer<AgeAtEvent>
    {
        public override bool Equals(AgeAtEvent a, AgeAtEvent b)
        {
            // A null argument gives false, even when both arguments are null.
            if (a != null)
            {
                if (b != null)
                {
                    // both a and b are not null
                    if (IsIdEqual(a, b))
                    {
                        if (a.Kind == b.Kind)
                        {
                            // all created ages at event that do not yet have been added will have that Id as well, so need to compare property values anyway

                            if (a.Kind == AgeAtEventKind.Custom)
                            {
                                // Custom ages are compared field by field and the first mismatch
                                // returns false. A full match falls through to the return true
                                // below, because the TextOnly branch cannot apply to a Custom
                                // kind.
                                if (a.Prefix != b.Prefix)
                                {
                                    return false;
                                }

                                if (a.Years != b.Years)
                                {
                                    return false;
                                }

                                if (a.Months != b.Months)
                                {
                                    return false;
                                }

                                if (a.Weeks != b.Weeks)
                                {
                                    return false;
                                }

                                if (a.Days != b.Days)
                                {
                                    return false;
                                }
                            }

                            if (a.Kind == AgeAtEventKind.TextOnly)
                            {
                                // Text is compared ordinal and case-insensitive, so "about 5" and
                                // "About 5" are equal.
                                return StringComparers.OrdinalIgnoreCase.Equals(a.Text, b.Text);
                            }

                            // Kinds other than Custom and TextOnly are equal on Id and Kind alone.
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public override int GetHashCode(AgeAtEvent a)
        {
            // a must not be null, because its Kind is read directly after this.
            int hash = GetIdHashCode(a);

            var kind = a.Kind;
            Fnv1aHasher.Combine(ref hash, kind.GetHashCode());

            // Text is hashed with the same case-insensitive comparer that Equals uses, so "about
            // 5" and "About 5" get the same hash.
            if (kind == AgeAtEventKind.TextOnly)
            {
                Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.Text));
            }

            if (kind == AgeAtEventKind.Custom)
            {
                // Fields are combined in a different order than Equals checks them. Only the set
                // of fields has to match Equals, not the order.
                var prefix = a.Prefix;
                Fnv1aHasher.Combine(ref hash, prefix.GetHashCode());

                var weeks = a.Weeks;
                Fnv1aHasher.Combine(ref hash, weeks.GetHashCode());

                var days = a.Days;
                Fnv1aHasher.Combine(ref hash, days.GetHashCode());

                var months = a.Months;
                Fnv1aHasher.Combine(ref hash, months.GetHashCode());

                var years = a.Years;
                Fnv1aHasher.Combine(ref hash, years.GetHashCode());
            }

            return hash;
        }
    }
}
