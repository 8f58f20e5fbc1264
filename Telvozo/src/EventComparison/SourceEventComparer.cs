/*
 * Decides whether two source data events match by id, date period, descriptor and place details,
 * with date and place compared through comparers from ComparerRegistry.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;
using Comparers2;

namespace EventComparison
{
   internal class SourceEventComparer : ObjectBaseComparer<SourceDataEvent>
   {
      public override bool Equals(SourceDataEvent a, SourceDataEvent b)
      {
         // Two null events are also treated as unequal.
         if (a == null || b == null)
         {
            return false;
         }

         return IsIdEqual(a, b)
            && ComparerRegistry.GetResearchComparer().Equals(a.DatePeriod, b.DatePeriod)
            && a.Descriptor == b.Descriptor
            && ComparerRegistry.GetCitationComparer().Equals(a.PlaceDetails, b.PlaceDetails);
      }

      public override int GetHashCode(SourceDataEvent a)
      {
         // Hashes the same four parts that Equals compares, so equal events hash alike; a part
         // added to one must be added to the other.
         int hash = GetIdHashCode(a);
         EventType descriptor = a.Descriptor;
         Fnv1aHasher.Combine(ref hash, descriptor.GetHashCode());
         Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetResearchComparer().GetHashCode(a.DatePeriod));
         Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetCitationComparer().GetHashCode(a.PlaceDetails));
         return hash;
      }
   }
}
