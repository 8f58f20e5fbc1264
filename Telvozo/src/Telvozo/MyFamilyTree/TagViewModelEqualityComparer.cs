/*
 * Compares tag view models by their Id alone, so collections and LINQ set operations given this
 * comparer treat two tags with matching Ids as the same item.
 */
using System.Collections.Generic;
namespace Telvozo.MyFamilyTree
{
    internal class TagViewModelEqualityComparer
        : System.Collections.Generic.IEqualityComparer<TagViewModel>
    {
        public bool Equals

(
TagViewModel a,
TagViewModel b
)

        {


            if 

            (

                a == null          || b == null
                        )

            {
                // Any null argument makes the pair unequal, even when both are null.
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

            TagViewModel a
        )

        {
            return a.Id.GetHashCode

            (
            )
            ;
        }

        public TagViewModelEqualityComparer

()

        {
        }

    }
}
