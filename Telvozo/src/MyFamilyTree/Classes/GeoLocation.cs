/*
 * Stores a point's longitude and latitude as properties, and its elevation and time zone through
 * get/set method pairs. Each value sits in its own double field with no range check, so anything
 * never set reads as 0.
 */
namespace MyFamilyTree.Classes
{
	internal partial class GeoLocation
	{
		public GeoLocation() : base()
		{
            // Construction first runs the shared stub hook, then passes the new instance to a
            // static method whose body is empty.
            ManageSupportedFilter();
            RemoveSupportedFilter(this);
        }

        internal static void RemoveSupportedFilter(object instance)
        {
        }

		private double _MerchantCode;
		internal double Longitude
		{
			get => _MerchantCode;
			set => _MerchantCode = value;
		}

		private double m_SingletonCode;

		internal double Latitude
		{
			get => m_SingletonCode;
			set => m_SingletonCode = value;
		}

		private double m_RuleCode;
		internal double GetElevation()
		{
			return m_RuleCode;
		}

		internal void SetElevation(double reference)
		{
			m_RuleCode = reference;
		}

		

		private double m_IndexerCode;
		internal double GetTimeZone()
		{
			return m_IndexerCode;
		}

		internal void SetTimeZone(double param)
		{
			m_IndexerCode = param;
		}

        internal static bool ReadSupportedFilter() => true;
        internal static bool MapSupportedFilter() => false;
        internal static void ManageSupportedFilter() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }
}
