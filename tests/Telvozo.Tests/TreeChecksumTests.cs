using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The checksum of the open tree, compared to tell whether the tree changed since it was saved,
	// and the collection rules it rests on.
	public class TreeChecksumTests
	{
		[Fact]
		public void ChecksumChangesWithTheRecordsButNotWithTheirOrder()
		{
			var checksum = new DataCollectionComparer();
			var saved = new DataCollection();
			var open = new DataCollection();
			Assert.Equal(checksum.GetHashCode(saved), checksum.GetHashCode(open));

			var first = new Repository { Title = "Archives" };
			var second = new Repository { Title = "Library" };
			open.RepositoryCollection.Add(first);
			Assert.NotEqual(checksum.GetHashCode(saved), checksum.GetHashCode(open));

			open.RepositoryCollection.Add(second);
			saved.RepositoryCollection.Add(second);
			saved.RepositoryCollection.Add(first);
			Assert.Equal(checksum.GetHashCode(saved), checksum.GetHashCode(open));
		}

		[Fact]
		public void ListsAreEqualWhenTheyHoldTheSameItemsAsOftenInAnyOrder()
		{
			var lists = new CollectionComparer<CustomUniqueId> { Comparer = new Comparers.CustomIds.CustomUniqueIdComparer() };
			CustomUniqueId afn = new CustomUniqueId { Id = "1234-567", Type = "AFN", Kind = IdKind.AncestralFileNumber };
			CustomUniqueId uid = new CustomUniqueId { Id = "abc", Type = "UID", Kind = IdKind.Uid };
			CustomUniqueId sameAfn = new CustomUniqueId { Id = "1234-567", Type = "AFN", Kind = IdKind.AncestralFileNumber };

			Assert.True(lists.Equals(new[] { afn, uid }, new[] { uid, sameAfn }));
			Assert.Equal(lists.GetHashCode(new[] { afn, uid }), lists.GetHashCode(new[] { uid, sameAfn }));
			Assert.False(lists.Equals(new[] { afn, afn }, new[] { afn, uid }));
			Assert.False(lists.Equals(new[] { afn }, new[] { afn, uid }));
		}

		[Fact]
		public void RecordsAreFoundByIdAgainAfterTheirIdsAreRenumbered()
		{
			var names = new ObservableCollectionBase<NameTranslation>();
			var name = new NameTranslation { Name = "Jan" };
			var other = new NameTranslation { Name = "Piet" };
			names.Add(name);
			names.Add(other);
			Assert.NotEqual(name.Id, other.Id);
			Assert.Same(other, names.Find(other.Id));

			names.ClearIndex();
			name.Id = "renumbered";
			names.Reindex();
			Assert.Same(name, names.Find("renumbered"));
			Assert.Null(names.Find("missing"));
		}
	}
}
