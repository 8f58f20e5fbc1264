using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A person's story. The text itself lies in the tree's file storage under FileId (and its
	/// annotations under AnnotationsFileId); the record keeps the ids, hashes and save times that
	/// tell whether it changed.
	/// </summary>
	[Serializable]
	public partial class Story : ObjectBase
	{
		public string FileId { get; set; }
		public string AnnotationsFileId { get; set; }
		public string StoryHash { get; set; }
		public string AnnotationsHash { get; set; }
		public DateTime? StoryFileLastSaved { get; set; }
		public DateTime? AnnotationFileLastSaved { get; set; }
		public string StoryFormat { get; set; }
		/// <summary>Text brought in by an import, not yet written to the file storage.</summary>
		public string ImportText { get; set; }
		public FlatNote Import { get; set; } = new FlatNote();
		/// <summary>The text read back from an encrypted file storage; not saved.</summary>
		public string DecryptedText { get; set; }
		public string ObsoleteRelativePath { get; set; }
		public string ObsoleteGedcomImportStoryText { get; set; }

		public bool HasStory => !string.IsNullOrEmpty(FileId) || !string.IsNullOrEmpty(ImportText) || !string.IsNullOrEmpty(Import?.Text);
	}
}
