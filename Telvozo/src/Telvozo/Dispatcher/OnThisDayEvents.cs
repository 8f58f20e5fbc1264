/*
 * Keeps a single, lazily created list of on-this-day events, loaded from an XML file for the
 * current UI culture and reloaded whenever LocalizationManager raises LanguageChanged.
 * ReloadEvents clears the list, picks a culture name, builds the file path below the application
 * directory and deserializes the file into that same collection. The culture name is replaced by a
 * fixed one when the parent culture's name matches either of two values. A missing file or a
 * failed read leaves the list empty, and read failures are logged rather than thrown. Callers get
 * the live collection from GetEvents, so they see each reload as it happens.
 */
namespace Telvozo.Dispatcher {
	using global::Telvozo.Mocks;
	using global::Telvozo.MyFamilyTree;
	using global::Telvozo.MyFamilyTreeLocalization;
	using global::Telvozo.Services;
	using global::Telvozo.Stubs;
	using global::MyFamilyTree.Classes;
	using global::MyFamilyTree.Messages;
	using global::MyFamilyTree.Workers;
	using System;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Runtime.CompilerServices;
	using global::Telvozo.Listeners;


	internal sealed partial class OnThisDayEvents {
		/// <summary>
		/// On this day events
		/// </summary>
		private ObservableCollection<OnThisDayEvent> events;

		public static OnThisDayEvents Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (OnThisDayEvents)(OnThisDayEvents.m_DicTokenizer ?? (OnThisDayEvents.m_DicTokenizer = new OnThisDayEvents())); }
		}


		/// <summary>
		/// Gets the on this day event list.
		/// </summary>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public ObservableCollection<OnThisDayEvent> GetEvents() {
            // Returns the one collection created in the constructor, not a new one, so whoever
            // holds it sees the contents change after each reload.
            return this.events;
        }



		/// <summary>
		/// Initializes a new instance of the <see cref="OnThisDayEvents" /> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private OnThisDayEvents() {
            // The order matters: the collection must exist before ReloadEvents fills it, and the
            // language handler is attached last so a change cannot fire before the first load.
            OnThisDayEvents.SortDistributedHelper();
            OnThisDayEvents.VisitDistributedHelper(this);
            this.events = new ObservableCollection<OnThisDayEvent>();
            this.ReloadEvents();
            OnThisDayEvents.GetDistributedHelper(new EventHandler(this.OnLanguageChanged));
		}

		internal static void VisitDistributedHelper(object instance)
		{
		}



		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLanguageChanged(object i, EventArgs token) {
            // Both arguments are ignored; every language change triggers a full reload from disk.
            this.ReloadEvents();
        }



		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReloadEvents() {
            // The list is emptied first, so if the file is missing or unreadable it stays empty
            // instead of keeping the previous language's events.
            OnThisDayEvents.SearchDistributedHelper(this.events);
            string cultureName = (string)OnThisDayEvents.ComputeDistributedHelper(OnThisDayEvents.SetupDistributedHelper());
            // The parent culture's name, not the current culture's own name, is compared with two
            // values through TextExtensions.AreEqual. A match swaps cultureName for a fixed value,
            // which then sets both the subfolder and the file name.
            if (TextExtensions.AreEqual(OnThisDayEvents.ComputeDistributedHelper(OnThisDayEvents.PushDistributedHelper(OnThisDayEvents.SetupDistributedHelper())), OnThisDayEvents.RunDistributedHelper(38102), false)
                || TextExtensions.AreEqual(OnThisDayEvents.ComputeDistributedHelper(OnThisDayEvents.PushDistributedHelper(OnThisDayEvents.SetupDistributedHelper())), OnThisDayEvents.RunDistributedHelper(148722), false)) {
                cultureName = (string)OnThisDayEvents.RunDistributedHelper(148604);
            }

            // The path is the program folder, then the culture name as a subfolder,
            // then a file name built from a prefix, the culture name and a suffix.
            string filePath = (string)OnThisDayEvents.PrintDistributedHelper(OnThisDayEvents.FillDistributedHelper(), cultureName);
            filePath = (string)OnThisDayEvents.PrintDistributedHelper(filePath, OnThisDayEvents.SelectDistributedHelper(OnThisDayEvents.RunDistributedHelper(148730), cultureName, OnThisDayEvents.RunDistributedHelper(148754)));

            try
            {
                // Returning here is silent: nothing is logged when the file does not exist.
                if (!OnThisDayEvents.LogoutDistributedHelper(filePath))
                    return;
                // The file is read as UTF-8, and the using block closes the reader even when
                // deserialization throws.
                using (TextReader textReader = new StreamReader(filePath, (Encoding)OnThisDayEvents.SetDistributedHelper()))
                {
                    // The parsed collection's items are added into the existing instance, so
                    // bindings to the list returned by GetEvents keep working.
                    CollectionHelpers.ReplaceContents<OnThisDayEvent>(this.events, XmlSerialization.DeserializeXml<ObservableCollection<OnThisDayEvent>>(textReader));
                }
            }
            catch (Exception ex)
            {
                // Errors in opening or parsing the file are logged and swallowed here, so neither
                // the constructor nor the language-change handler sees them.
                Telvozo.MyFamilyTree.Logger.Log(ex, true);
            }
		}

		/// <summary>
		/// Holds the shared instance. It is typed as object, so Instance casts it back on every
		/// access.
		/// </summary>
		private static object m_DicTokenizer;

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectDistributedHelper() { return true; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushDistributedHelper() { return false; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortDistributedHelper() { ContextPublisherStub.VerifyFailureUtils(); }

		/// <summary>
		/// Subscribes to a static event, so the instance stays referenced for as long as
		/// LocalizationManager keeps the handler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetDistributedHelper(object a) { LocalizationManager.LanguageChanged += (EventHandler)a; }

		/// <summary>
		/// ObservableCollection derives from Collection, so the cast succeeds, and Clear raises a
		/// single reset notification for bound views.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchDistributedHelper(object a) { ((Collection<OnThisDayEvent>)a).Clear(); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedHelper() { return LocalizationManager.CurrentUICulture; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedHelper(object a) { return ((CultureInfo)a).Name; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedHelper(object a) { return ((CultureInfo)a).Parent; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunDistributedHelper(int info_Y) { return CustomerCustomer.DeleteGenericInitializer(info_Y); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDistributedHelper() { return FoldersManager.ApplicationDirectory; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintDistributedHelper(object a, object b) { return Path.Combine((string)a, (string)b); }

		/// <summary>
		/// string.Concat treats a null part as empty, so a missing prefix or suffix shortens the
		/// file name instead of throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedHelper(object a, object b, object c) { return string.Concat((string)a, (string)b, (string)c); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutDistributedHelper(object a) { return File.Exists((string)a); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedHelper() { return Encoding.UTF8; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartDistributedHelper(object a) { ((IDisposable)a).Dispose(); }
	}
}
