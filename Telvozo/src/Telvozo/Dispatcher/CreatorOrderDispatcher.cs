using System;
using System.Collections.Generic;
using System.Globalization;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace Telvozo.Dispatcher {
	internal partial class CreatorOrderDispatcher {
		private readonly Dictionary<string, string> exporterThread;

		private int m_PageThread;

		private readonly object attrThread;

		/// <summary>
		/// Counts the distinct keys cached so far.
		/// </summary>
		internal int Count {
			get {
				return ListDistributedParser(exporterThread);
			}
		}

		public CreatorOrderDispatcher(string asset) {
			DestroyDistributedParser();
			PopDistributedParser(this);
			// The initial capacity avoids rehashing until 2048 keys have been stored.
			exporterThread = new Dictionary<string, string>(2048);
			attrThread = asset;
		}

		internal static void PopDistributedParser(object instance)
		{
		}

		/// <summary>
		/// Returns the same name for a repeated key; a new name is built only on the first request.
		/// </summary>
		public string StartRules(string item) {
			if (exporterThread.ContainsKey(item)) {
				return exporterThread[item];
			}
			// The counter rises only on a cache miss, so names for distinct keys are numbered 0,
			// 1, 2 and so on without gaps. Invariant culture keeps the numbers the same on every
			// machine.
			string name = (string)ViewDistributedParser(ExcludeDistributedParser(), CustomizeDistributedParser(27000), new object[]{ attrThread, m_PageThread++
			});
			exporterThread[item] = name;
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
