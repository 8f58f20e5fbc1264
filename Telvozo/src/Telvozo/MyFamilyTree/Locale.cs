using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    class Locale
    {
        /// <summary>
        /// East is positive
        /// West is negative
        /// </summary>
        internal double Longitude { get; set; }
        /// <summary>
        /// The property name keeps its spelling; callers bind to "Lattitude", so renaming it breaks
        /// them.
        /// </summary>
        double latitude;
        /// <summary>
        /// North is positive
        /// South is negative
        /// </summary>
        internal double Lattitude { get { return latitude; } set { latitude = value; } }
    }
}
