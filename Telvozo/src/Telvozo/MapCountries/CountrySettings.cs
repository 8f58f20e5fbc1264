using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using CollectionUtilities;
using Core.Linq;
using FileCaching;
using Genealogy.Shell;
using GeocodingCache = Telvozo.MyFamilyTree.SearchResultsCache;
using Localization3;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using WPFMapControl;
using LocalizationResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Properties = Telvozo.MyFamilyTree.Properties;

namespace Telvozo.MapCountries
{
	/// <summary>
	/// Provides the possible countries to filter by when searching for locations.
	/// </summary>
	internal sealed class CountrySettings
	{
		#region Countries

		/// <summary>
		/// Represents a country with a two-letter ISO 3166 name.
		/// https://docs.microsoft.com/en-us/previous-versions/windows/embedded/ms932481(v=msdn.10)
		/// </summary>
		internal class CountryInfo: PropertyChangedBase
        {
			private RegionInfo mRegion;

			/// <summary>
			/// The two-letter ISO 3166 name of the country.
			/// </summary>
			public string Name
            {
				// Lower-cased so it compares equal to the value stored in MapSearch_Country; the
				// entry with no region gives null here.
				get => mRegion is null ? null : mRegion.TwoLetterISORegionName.ToLowerInvariant();
            }

			/// <summary>
			/// The localized name of the country.
			/// </summary>
			public string LocalizedValue
            {
				// A CountryInfo with no region stands for the whole world, so it shows the
				// localized "World" text.
				get => mRegion is null ? LocalizationResources.World : mRegion.DisplayName;
            }

			/// <summary>
			/// Initializes a new instance of CountryInfo.
			/// </summary>
			public CountryInfo()
            {
				// Each instance subscribes and never unsubscribes, so the handler keeps instances
				// alive while LocalizationManager lives.
				LocalizationManager.LanguageChanged += LocalizationManager_LanguageChanged;
            }

			private void LocalizationManager_LanguageChanged(object sender, EventArgs e)
            {
				// DisplayName follows the current UI language, so bindings must re-read it after a
				// language switch.
				OnPropertyChanged(nameof(LocalizedValue));
            }

			/// <inheritdoc/>
			public override string ToString()
            {
				return LocalizedValue;
            }

			/// <summary>
			/// Gets the region of the country.
			/// </summary>
			public RegionInfo GetRegion()
            {
				return mRegion;
            }

			/// <summary>
			/// Sets the region of the country.
			/// </summary>
			public void SetRegion(RegionInfo pRegion)
            {
				mRegion = pRegion;
            }
		}

		/// <summary>
		/// Gets the available countries in .NET.
		/// </summary>
		public static System.Collections.ObjectModel.ReadOnlyCollection<CountryInfo> AvailableCountries
        {
			// Built lazily on first use and then kept; the list is not rebuilt when the culture
			// set or the language changes.
			get => mAvailableCountries ?? (mAvailableCountries = GetAvailableCountries());
        }
		private static System.Collections.ObjectModel.ReadOnlyCollection<CountryInfo> mAvailableCountries = null;

		/// <summary>
		/// Gets the selected country.
		/// </summary>
		public static CountryInfo GetSelectedCountry()
        {
			return (CountryInfo)mSelectedCountry;
        }

		/// <summary>
		/// Sets the selected country and stores its name in the settings.
		/// </summary>
		public static void SetSelectedCountry(object value)
        {
			mSelectedCountry = value;
			// Throws if value is not a CountryInfo; the world entry stores null as the country
			// name.
			Properties.Settings.Default.MapSearch_Country = ((CountryInfo)value).Name;
		}

		private static object mSelectedCountry = null;
		#endregion

		private static CountrySettings _Instance = null;

		/// <summary>
		/// Gets the one-and-only instance of CountrySettings.
		/// </summary>
		public static CountrySettings Instance
        {
			get
            {
                // Not thread-safe; two first calls at the same time could each build an instance
                // and subscribe twice.
                if (null == _Instance)
                {
					_Instance = new CountrySettings();
                }
				return _Instance;
            }
        }

		/// <summary>
		/// Prevents a default instance of the CountrySettings class from being created.
		/// </summary>
		private CountrySettings()
        {
			// Settings changes arrive through the file-opened hub with the setting name carried in
			// e.Path.
			ApplicationHub.Instance.AddFileOpened(Default_PropertyChanged);

			if (AvailableCountries != null)
            {
				// Falls back to the first entry, which is always the world entry, when the stored
				// name matches no country.
				if (AvailableCountries.FirstOrDefault(c => c.Name == Properties.Settings.Default.MapSearch_Country) is CountryInfo country)
					mSelectedCountry = country;
				else
					mSelectedCountry = AvailableCountries.FirstOrDefault();
            }
        }

		private void Default_PropertyChanged(object sender, PathEventArgs e)
        {
			string propertyName = e.Path;

			if (propertyName == nameof(Properties.Settings.Default.MapSearch_Key))
            {
				SearchProvider.SearchKey = Properties.Settings.Default.MapSearch_Key;
			}
			else if (propertyName == nameof(Properties.Settings.Default.MapSearch_Country))
            {
				SearchProvider.SearchCountry = Properties.Settings.Default.MapSearch_Country;
				// Cached lookups were made with the old country filter, so they are dropped to
				// avoid stale results.
				GeocodingCache.Instance.Clear();
			}
			else if (propertyName == nameof(Properties.Settings.Default.MapSearch_Size))
            {
				SearchProvider.SearchSize = Properties.Settings.Default.MapSearch_Size;
				// Result size changes what a lookup returns, so earlier cached results no longer
				// match.
				GeocodingCache.Instance.Clear();
			}
        }

		#region Methods

		/// <summary>
		/// Gets the available .NET countries.
		/// </summary>
		private static System.Collections.ObjectModel.ReadOnlyCollection<CountryInfo> GetAvailableCountries()
        {
			List<CountryInfo> availableCountries = new List<CountryInfo>();

			// Only specific cultures carry a region; several cultures share one region, for
			// example en-US and es-US both give US.
			foreach (CultureInfo c in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
				try
                {
					// The catch below skips cultures whose name cannot form a RegionInfo.
					RegionInfo region = new RegionInfo(c.Name);
					// Exclude if two-letter ISO 3166 name starts with a number (['003'] to ['999'])
					// or three-letter ISO 3166 name (['003'] to ['999'])
					if (Char.IsDigit(region.TwoLetterISORegionName[0]) || region.TwoLetterISORegionName.Length > 2)
						continue;
					CountryInfo country = new CountryInfo();
					country.SetRegion(region);
					availableCountries.Add(country);
				}
				catch
                { }
            }
			// Keeps one entry per two-letter code, then sorts by display name in the current
			// language.
			CollectionUtilities.CollectionExtensions.ReplaceAll(availableCountries, SequenceExtensions.DistinctBy(availableCountries, country => country.GetRegion()?.TwoLetterISORegionName).OrderBy(country => country.GetRegion()?.DisplayName).ToList());
			// Inserted after sorting so the world entry always stays first.
			availableCountries.Insert(0, new CountryInfo());
			return availableCountries.AsReadOnly();
        }

		/// <summary>
		/// Applies the map search settings to the MapControl.SearchProvider and sets the map tiles cache folder.
		/// </summary>
		internal static void ApplyMapSearchSettings()
        {
			SearchProvider.SearchKey = Properties.Settings.Default.MapSearch_Key;
			SearchProvider.SearchCountry = Properties.Settings.Default.MapSearch_Country;
			SearchProvider.SearchSize = Properties.Settings.Default.MapSearch_Size;

			// The tile cache goes to the local cache path, separate from the geocoding settings
			// above.
			TileGenerator.MapTilesCacheFolder = AppStorage.LocalCachePath;
        }

		/// <summary>
		/// Initializes the map data.
		/// </summary>
		internal static void InitializeMapData()
        {
			FeatureFlags.SetCacheRoot(StringTable.GetString(172894));
        }

		/// <summary>
		/// Initializes the cache folder.
		/// </summary>
		internal static void InitializeCacheFolder()
        {
			FeatureFlags.SetCacheDirectory(Path.Combine(AppStorage.CacheFilePath, StringTable.GetString(172972)));
        }
        #endregion
    }
}
