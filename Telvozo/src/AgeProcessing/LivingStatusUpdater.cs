/*
 * Marks as not living every person whom the age estimator judges likely deceased. The collection
 * is tested in parallel partitions, and the flags are set afterwards on the calling thread.
 */
#pragma warning disable CS1591

namespace AgeProcessing
{
	using Telvozo.MyFamilyTree;
	using Properties = Telvozo.MyFamilyTree.Properties;
	using Core.Linq;
	using Estimation;
	using ro;
	using System.Collections.Concurrent;
	using System.Linq;
	using System.Threading.Tasks;

	internal class LivingStatusUpdater
	{
		internal static void MarkNonLiving(ObservableCollectionBase<Person> a)
		{
			var ageModel = new DeceasedEstimator(Properties.Settings.Default.Ages_MaxLivingAge, 16, 30, 12, 51, 5, 40);
			// A concurrent bag is needed because several partition workers add matches at the same
			// time.
			var results = new ConcurrentBag<Person>();
			Parallel.ForEach(SequenceExtensions.Partition<Person>(a, AppOptions.GetPartitionCount()), AppOptions.Options, job =>
			{
				foreach (var match in job.Where(person => ageModel.IsLikelyDeceased(person)).ToList())
				{
					results.Add(match);
				}
			});
			// Parallel.ForEach has returned by this point, so all flag writes happen here, after
			// every estimate is done, and none happen inside the workers.
			foreach (var person in results)
			{
				person.IsLiving = false;
			}
		}
	}
}
