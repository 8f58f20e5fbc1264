using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A mitochondrial DNA test: haplogroup, the reference sample it is read against, the full
	/// sequence and the differences found.
	/// </summary>
	[Serializable]
	public class MtDNA : DNATest
	{
		public string Haplogroup { get; set; }
		public string ReferenceSample { get; set; }
		public string FullSequence { get; set; }
		public ObservableCollectionBase<MtDNASNP> SNPs { get; set; } = new ObservableCollectionBase<MtDNASNP>();
	}
}
