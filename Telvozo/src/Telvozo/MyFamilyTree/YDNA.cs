using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A Y-chromosome DNA test: haplogroup, SNPs and STR markers.
	/// </summary>
	[Serializable]
	public class YDNA : DNATest
	{
		public string Haplogroup { get; set; }
		public ObservableCollectionBase<YDNASNP> SNPs { get; set; } = new ObservableCollectionBase<YDNASNP>();
		public ObservableCollectionBase<YDNASTR> STRs { get; set; } = new ObservableCollectionBase<YDNASTR>();
	}
}
