using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Whether a record is hidden from reports and exports (IsPrivate) and whether it may be
	/// edited (IsReadOnly).
	/// </summary>
	[Serializable]
	public class Privacy : ObjectBase
	{
		private bool isPrivate, isReadOnly;

		public bool IsPrivate
		{
			get => this.isPrivate;
			set { this.isPrivate = value; OnPropertyChanged(nameof(IsPrivate)); OnPropertyChanged(nameof(IsPrivateAndReadOnly)); }
		}

		public bool IsReadOnly
		{
			get => this.isReadOnly;
			set { this.isReadOnly = value; OnPropertyChanged(nameof(IsReadOnly)); OnPropertyChanged(nameof(IsPrivateAndReadOnly)); }
		}

		public bool IsPrivateAndReadOnly => this.isPrivate && this.isReadOnly;
	}
}
