/*
 * Compares witness view models by Id alone: Equals and GetHashCode both read only Id, so
 * hash-based collections given this comparer group witnesses by that Id.
 */
namespace Telvozo.MyFamilyTree
{
    internal class WitnessViewModelEqualityComparer
        : System.Collections.Generic.IEqualityComparer<WitnessViewModel>
    {
        public bool Equals

(
            WitnessViewModel a,
            WitnessViewModel b)

        {


            if 

            (

                a == null          || b == null
            )

            {
                // Two null witnesses are also reported as unequal here.
                return false;
            }

            return a.Id.EqualsOrBothEmpty

(
                b.Id,
                false
)
            ;
        }


        public int GetHashCode

(
            WitnessViewModel a)

        {
            return a.Id.GetHashCode

            (
            )
            ;
        }

        public WitnessViewModelEqualityComparer

()

        {
        }

    }
}
