using System.Globalization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A spell-check language offered in the settings; two entries of the same culture are equal,
	/// so Distinct drops repeats.
	/// </summary>
	public class CultureInfoViewModel
	{
		public CultureInfo CultureInfo { get; set; }

		public override bool Equals(object obj)
		{
			return obj is CultureInfoViewModel other && Equals(this.CultureInfo, other.CultureInfo);
		}

		public override int GetHashCode()
		{
			return this.CultureInfo?.GetHashCode() ?? 0;
		}
	}
}
