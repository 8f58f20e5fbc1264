using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One SNP of a test: its RSID, chromosome, position and the genotype read.
	/// </summary>
	[Serializable]
	public class AtDNASNP : ObjectBase
	{
		public string RSID { get; set; }
		public string Chromosome { get; set; }
		public string Position { get; set; }
		public string Genotype { get; set; }
	}
}
