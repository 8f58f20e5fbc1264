/*
 * Gives each distinct input string a short name built from a fixed prefix and a running counter,
 * and caches the name so repeated inputs get the same result. Names are formatted with the
 * invariant culture, so output does not depend on the current culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace Telvozo.Dispatcher {
	internal partial class PrefixedIdCache {
		private readonly Dictionary<string, string> cache;

		private int counter;

		private readonly object prefix;

		internal int Count {
			get {
				return ListDistributedParser(cache);
			}
		}

		public PrefixedIdCache(string asset) {
			DestroyDistributedParser();
			PopDistributedParser(this);
			// Starts with room for 2048 entries, and the dictionary grows past that if needed.
			cache = new Dictionary<string, string>(2048);
			prefix = asset;
		}

		internal static void PopDistributedParser(object instance)
		{
		}

		public string GetOrFormat(string item) {
			// A null item throws ArgumentNullException here, since Dictionary rejects null keys.
			if (cache.ContainsKey(item)) {
				return cache[item];
			}
			// The counter only advances on a cache miss. The first new item is formatted with
			// (prefix, 0) and the next with (prefix, 1), while repeating the first item returns
			// its cached name and leaves the counter at 2.
			string name = (string)ViewDistributedParser(ExcludeDistributedParser(), CustomizeDistributedParser(27000), new object[]{ prefix, counter++
			});
			cache[item] = name;
			return name;
		}

		internal static int ListDistributedParser(object dictionary) {
			return ((Dictionary<string, string>)dictionary).Count;
		}

		internal static bool AwakeDistributedParser() {
			return true;
		}

		internal static bool MoveDistributedParser() {
			return false;
		}

		internal static void DestroyDistributedParser() {
			ContextPublisherStub.VerifyFailureUtils();
		}

		internal static object ExcludeDistributedParser() {
			return CultureInfo.InvariantCulture;
		}

		internal static object CustomizeDistributedParser(int index) {
			return CustomerCustomer.DeleteGenericInitializer(index);
		}

		internal static object ViewDistributedParser(object provider, object format, object args) {
			return string.Format((IFormatProvider)provider, (string)format, (object[])args);
		}
	}
}
