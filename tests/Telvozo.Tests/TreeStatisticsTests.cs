using System.Linq;
using FamilyTree.Persistence;
using Statistics;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The most common surnames and the facts-and-names count of the open tree, as the statistics view shows them.
	public class TreeStatisticsTests
	{
		[Fact]
		public void MostCommonSurnamesAreCountedOverTheTree()
		{
			var people = FamilyTreeContext.Instance.People;
			people.Clear();
			people.Add(new Person("John", "Smith"));
			people.Add(new Person("Mary", "Smith "));
			people.Add(new Person("Anne", "Smith"));
			people.Add(new Person("Peter", "Brown"));
			people.Add(new Person("Paul", "Brown"));
			people.Add(new Person("Ruth", "Green"));
			people.Add(new Person("Eve", ""));

			var top = new Demographics().GetTopNames().ToList();

			// A surname held by one person only is left out; surnames are trimmed before counting.
			Assert.Equal(new[] { "Smith", "Brown" }, top.Select(n => n.Name));
			Assert.Equal(new[] { 3, 2 }, top.Select(n => n.Count));
			Assert.All(top, n => Assert.Equal(2.5, n.Average));
			Assert.All(top, n => Assert.Equal(2, n.Min));
			Assert.All(top, n => Assert.Equal(3, n.Max));
		}

		[Fact]
		public void EachKnownNameAndFactCountsOnceAmongFactsAndNames()
		{
			var people = FamilyTreeContext.Instance.People;
			people.Clear();
			FamilyTreeContext.Instance.Relationships.Clear();
			foreach (var (given, surname) in new[] { ("John", "Smith"), ("Mary", "Brown") })
			{
				var person = new Person();
				person.Names.Add(new Name(given, surname, true));
				people.Add(person);
			}

			FamilyTreeStatistics2.TreeStatistics.RecalculateStatistics();
			Assert.Equal("2", FamilyTreeStatistics2.TreeStatistics.Instance.FactAndNameCount);
			// The summary counts count each name once too.
			global::MyFamilyTree.Workers.ParallelLoopOptions.Initialize();
			global::MyFamilyTree.Configurations.SummaryCountStatistics.CalculateStatistics();
			Assert.Equal("2", global::MyFamilyTree.Configurations.SummaryCountStatistics.Instance.GetNamesCount());

			// A fact beyond birth and death counts once too.
			people[0].Facts.Add(new Fact());
			FamilyTreeStatistics2.TreeStatistics.RecalculateStatistics();
			Assert.Equal("3", FamilyTreeStatistics2.TreeStatistics.Instance.FactAndNameCount);
		}
	}
}
