using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One incoming record of a merge with the records of the open tree it may match: the user
	/// picks one of the candidates and what to do with it.
	/// </summary>
	public class MatchViewModel : ViewModelBase
	{
		private MergeMatch selectedObject;
		private MergeOption option;

		/// <summary>
		/// The candidates are ranked as the similarity rankers grade them: the lowest Rank, the
		/// closest match, is selected first.
		/// </summary>
		public MatchViewModel(IGrouping<ObjectBase, MergeMatch> match)
		{
			this.Match = match;
			this.Type = GetMatchType(match.Key);
			this.selectedObject = match.OrderBy(candidate => candidate.Rank).FirstOrDefault();
		}

		/// <summary>
		/// The incoming record (the key) with its candidate pairs.
		/// </summary>
		public IGrouping<ObjectBase, MergeMatch> Match { get; }

		public MatchType Type { get; }

		public MergeMatch SelectedObject
		{
			get { return this.selectedObject; }
			set
			{
				this.selectedObject = value;
				OnPropertyChanged(nameof(SelectedObject));
			}
		}

		public MergeOption Option
		{
			get { return this.option; }
			set
			{
				this.option = value;
				OnPropertyChanged(nameof(Option));
			}
		}

		private static MatchType GetMatchType(ObjectBase record)
		{
			if (record is Repository)
			{
				return MatchType.Repository;
			}
			if (record is PackagedFile)
			{
				return MatchType.Multimedia;
			}
			if (record is Author)
			{
				return MatchType.Author;
			}
			if (record is Source)
			{
				return MatchType.Source;
			}
			if (record is Task)
			{
				return MatchType.Task;
			}
			return MatchType.Person;
		}
	}
}
