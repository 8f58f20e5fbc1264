using System;
using Telvozo.MyFamilyTree;
using DateConversion;

namespace Similarity
{
   internal class DateSimilarityChecker
   {
      /// <summary>
      /// Tells whether the display dates of two facts lie within the given number of years.
      /// </summary>
      public static bool IsSimilar(object x, object y, int delta = 0)
      {
         // The casts throw when an argument is not a Fact; a null argument passes through and
         // yields false.
         Fact first = (Fact)x;
         Fact second = (Fact)y;

         double? firstDate = first?.FactDate?.DisplayDate?.FirstDate;
         if (!firstDate.HasValue)
         {
            return false;
         }

         double? secondDate = second?.FactDate?.DisplayDate?.FirstDate;
         if (!secondDate.HasValue)
         {
            return false;
         }

         double firstYear = DateHelper.GetGregorianYear(firstDate.Value);
         // Delta's sign is ignored, so -2 and 2 both accept years up to two apart.
         return Math.Abs(firstYear - DateHelper.GetGregorianYear(secondDate.Value)) <= Math.Abs(delta);
      }
   }
}
