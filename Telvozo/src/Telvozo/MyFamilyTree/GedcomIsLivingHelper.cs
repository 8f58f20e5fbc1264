/*
 * Recomputes each person's IsLiving flag in parallel: the list is split into chunks by processor
 * count, and one shared deceased calculator judges each person in each chunk.
 */
using System.Windows;

using System.Windows.Forms;
using System.Threading.Tasks;

namespace Telvozo.MyFamilyTree
{
  internal class GedcomIsLivingHelper
  {
    internal static void UpdateLivingPeople(ObservableCollectionBase<Person> listPeople)
    {
      var deceasedDateHelper = new IsDeceasedCalculator(Telvozo.MyFamilyTree.Properties.Settings.Default.MaxLivingAge, 16, 30, 12, 51, 5, 40);
      var pop1 = listPeople.AsNonConcurrentIEnumerableChunked(ParallelOptionsHelper.GetProcessorCount());

      Parallel.ForEach(pop1, ParallelOptionsHelper.Options,
        (job) =>
      {
        foreach (var item in job)
        {
          // Anyone the calculator does not judge deceased is marked living.
          item.IsLiving = !deceasedDateHelper.IsDeceased(item);
        }
      });
    }
  }
}
