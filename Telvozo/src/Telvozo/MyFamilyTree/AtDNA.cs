using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// An autosomal DNA test: SNPs and STR markers.
	/// </summary>
	[Serializable]
	public class AtDNA : DNATest
	{
		public ObservableCollectionBase<AtDNASNP> SNPs { get; set; } = new ObservableCollectionBase<AtDNASNP>();
		public ObservableCollectionBase<AtDNASTR> STRs { get; set; } = new ObservableCollectionBase<AtDNASTR>();
	}
}
