/*
 * Queues a full, blocking garbage collection onto the WPF application's dispatcher, and skips the
 * request when there is no current application or dispatcher. It also skips it while a queued
 * collection is running. A public static GCSettings property named ForceGC is looked up once by
 * reflection. When that property is present, it is set before each of the two forced collections.
 */
using System;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Telvozo.MyFamilyTree {
    internal static class GarbageCollectorHelper {
        private static readonly PropertyInfo forceGarbageCollectionProperty;
        /// <summary>
        /// Cleared only for the duration of the queued delegate, so calls made while it runs return
        /// without queuing more work.
        /// </summary>
        private static bool isCollectionAllowed;

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    static GarbageCollectorHelper() {
			checked {
				isCollectionAllowed = true;
				// GetProperty returns null when no such property exists, which makes
				// ForceGarbageCollection do nothing.
				forceGarbageCollectionProperty = typeof(GCSettings).GetProperty("ForceGC", BindingFlags.Static | BindingFlags.Public);
			}
		}

	    [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StartForceWithDispatcher() {
			checked {
				if (!isCollectionAllowed) {
					return;
				}

				Application application = Application.Current;
				if (application == null) {
					return;
				}

				System.Windows.Threading.Dispatcher dispatcher = application.Dispatcher;
				if (dispatcher == null) {
					return;
				}

				dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate {
					isCollectionAllowed = false;
					ForceGarbageCollection();
					GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
					// Waiting for finalizers between the two passes lets the second collection
					// reclaim objects released by finalizers.
					GC.WaitForPendingFinalizers();
					ForceGarbageCollection();
					GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
					isCollectionAllowed = true;
				}));
			}
		}

	    [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ForceGarbageCollection() {
			forceGarbageCollectionProperty?.SetValue(null, 2, null);
		}
	}
}
