using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One language offered for the spelling dictionaries. Two entries are equal when they hold
    /// the same culture, so a list of them can drop repeats.
    /// </summary>
    public class CultureInfoViewModel
    {
        public CultureInfo CultureInfo { get; set; }

        public override bool Equals(object obj)
        {
            CultureInfoViewModel other = obj as CultureInfoViewModel;
            return other != null && Equals(this.CultureInfo, other.CultureInfo);
        }

        public override int GetHashCode()
        {
            return this.CultureInfo == null ? 0 : this.CultureInfo.GetHashCode();
        }
    }
}
