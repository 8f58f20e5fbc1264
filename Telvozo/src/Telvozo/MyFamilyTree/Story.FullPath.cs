using System.IO;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The story's old file path made whole. It leans on the tree's folders and stands apart so
	/// the rest of the story does not wait on them.
	/// </summary>
	public partial class Story
	{
		/// <summary>The full path of the old story file under the tree's folder; empty when there is none.</summary>
		public string FullyQualifiedPath => string.IsNullOrEmpty(ObsoleteRelativePath) ? string.Empty : Path.Combine(FoldersManager.InstanceDirectory, ObsoleteRelativePath);
	}
}
