/*
 * Caches geocoding search results per query text in a dictionary that is read from an encrypted
 * file when the single instance is first built and written back after each addition. Find returns
 * the stored array for the text, or asks the search provider and stores the answer through Add.
 * Add skips blank or already-present keys and keeps at most 100 entries by evicting the one with
 * the earliest first-result date. On construction, Load fills the dictionary before RemoveExpired
 * drops empty or stale entries.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree.Crypto;
using WPFMapControl;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	///     Simple cache for geocoding results. Stored encrypted.
	/// </summary>
	internal sealed class SearchResultsCache
	{
		private const string FileName = "GeocodingCache.xml";
		private const string Key = "YOUR_CACHE_ENCRYPTION_KEY";

		/// <summary>
		/// Created on the first read of Instance, so loading and expiry run at that moment.
		/// </summary>
		private static SearchResultsCache instance;
		private readonly string path;
		private readonly SearchProvider searchProvider;

		public static SearchResultsCache Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return instance ?? (instance = new SearchResultsCache()); }
		}

		public SerializableDictionary<string, SearchResult[]> Results { get; private set; }

		public SearchProvider Provider
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.searchProvider; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SearchResultsCache()
		{
			this.searchProvider = new SearchProvider();
			this.path = (string)FoldersManager.GetCopyTarget(GetString(135724));
			this.Load();
			// Runs after Load, which guarantees Results is non-null here.
			this.RemoveExpired();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Add(string key, SearchResult[] value)
		{
			if (string.IsNullOrWhiteSpace(key))
				return;
			if (this.Results.ContainsKey(key))
				return;

			// At 100 entries, adding a new key first removes one entry, so the count stays at 100.
			if (this.Results.Count >= 100)
			{
				var now = DateTime.Now;
				// Entries sort by the Date of their first result, and an empty array sorts as now;
				// an entry dated yesterday is evicted before one with no results.
				var oldestKey = this.Results.OrderBy(s => s.Value.Any() ? s.Value.First().Date : now).First().Key;
				this.Results.Remove(oldestKey);
			}

			this.Results.Add(key, value);
			// The whole dictionary is rewritten on every successful addition.
			this.Save();
		}

		/// <summary>
		/// The places found for the text: the cached ones, else the search provider's, which are
		/// then cached.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SearchResult[] Find(string text)
		{
			SearchResult[] results;
			// A blank text is searched each time because Add ignores it; an empty result array is
			// cached until the next startup's expiry pass.
			if (!this.Results.TryGetValue(text, out results))
			{
				results = this.searchProvider.Search(text);
				this.Add(text, results);
			}
			return results;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Clear()
		{
			this.Results.Clear();
			IOHelper.DeleteFile(this.path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Load()
		{
			using (var encryption = new ASEXmlEncryption<SerializableDictionary<string, SearchResult[]>>(GetString(135764)))
			{
				this.Results = encryption.Read(this.path, default(int?));
			}

			// A null from Read leaves an empty dictionary, so later lookups and additions need no
			// null checks.
			if (this.Results == null)
				this.Results = new SerializableDictionary<string, SearchResult[]>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Save()
		{
			using (var encryption = new ASEXmlEncryption<SerializableDictionary<string, SearchResult[]>>(GetString(135764)))
			{
				// If writing fails, both the in-memory results and the file are discarded.
				if (!encryption.Write(this.Results, this.path))
					this.Clear();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveExpired()
		{
			var threeDaysAgo = DateTime.Now.AddDays(-3);
			// For example, an entry whose first result is four days old is removed; ToList
			// collects the matches before any removal, so the dictionary is not changed while
			// being enumerated.
			var expired = this.Results.Where(s => !s.Value.Any() || s.Value.First().Date < threeDaysAgo).ToList();
			CollectionExtensions.Remove(this.Results, expired);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetString(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
	}
}
