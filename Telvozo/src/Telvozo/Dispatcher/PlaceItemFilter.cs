/*
 * Tests a place row against the filter: null fails, an empty filter passes all, a description
 * match passes, else FilterText naming the resolved group picks resolved places and a prefixed
 * name picks unresolved ones.
 */
using System;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using MyFamilyTree.Workers;


namespace Telvozo.Dispatcher
{
    sealed class PlaceItemFilter : Filter
    {
        public override bool FilterCallback(object first)
        {
            // A direct cast, so an argument of another type throws instead of returning false.
            PlaceViewModel place = (PlaceViewModel)first;
            if (place == null)
            {
                return false;
            }

            if (IsEmpty)
            {
                return true;
            }

            if (Matches(place.Description))
            {
                return true;
            }

            // Compared ignoring case under the current culture.
            if (string.Equals(FilterText, Resources.Places_ResolvedGroup, StringComparison.CurrentCultureIgnoreCase))
            {
                return place.IsResolved;
            }

            // The prefixed group name inverts the test, keeping only unresolved places.
            if (string.Equals(FilterText, (string)CustomerCustomer.DeleteGenericInitializer(35486) + Resources.Places_ResolvedGroup, StringComparison.CurrentCultureIgnoreCase))
            {
                return !place.IsResolved;
            }

            return false;
        }

    }

}
