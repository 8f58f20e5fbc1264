/*
 * Manages the spell-check language list and a user word list for text boxes, keeping the word list
 * in the settings collection, in a word file on disk and, in some cases, in copies in the temp
 * directory and a registry list. Two environment checks, InsertDistributedAdvisor and
 * CalcDistributedAdvisor, choose between two routes. One route reads installed keyboard layouts
 * and touches temp files and the registry. The other uses four fixed parent-culture names and a
 * settings flag. The add, remove and clear methods change Settings.Default.CustomDictionary first
 * and then call ViewDistributedAdvisor, which rewrites the word file through
 * CreateCustomDictionary; AddCustomDictionary attaches that file to a text box.
 */
namespace MyFamilyTree.Properties
{
    using System;
    using Telvozo.MyFamilyTree;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Printing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telvozo.MyFamilyTree.Properties;
    using Telvozo.MyFamilyTreeLocalization;
    using Microsoft.Win32;
    using MyFamilyTree.Configurations;
    using MyFamilyTree.Identifiers;
    using MyFamilyTree.Messages;
    using Telvozo.Listeners;
    using Telvozo.Stubs;
    using Telvozo.Mocks;
    using MyFamilyTree.Workers;
    using Telvozo.States;
    using MyFamilyTree.Classes;
    using System.Management;

    internal sealed partial class SpellCheckDictionaryManager
    {
        /// <summary>
        /// Holds the single instance behind Instance; it is typed as object, so the getter casts it
        /// back.
        /// </summary>
        private static object mockFilter;
        /// <summary>
        /// Cache for AvailableDictionaries; it stays null until the first read, then keeps the
        /// first computed list for the rest of the process.
        /// </summary>
        private static ReadOnlyCollection<CultureInfoViewModel> configFilter;
        /// <summary>
        /// Full path of the word file, set once in the static constructor; AddCustomDictionary
        /// checks that it exists before turning it into a Uri, and CreateCustomDictionary writes to
        /// it.
        /// </summary>
        static readonly object _BaseFilter;

        /// <summary>
        /// Creates the instance on first read through the ?? assignment and returns the same object
        /// afterwards; the private constructor makes this the only way to get one.
        /// </summary>
        internal static SpellCheckDictionaryManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (SpellCheckDictionaryManager)(mockFilter ?? (mockFilter = new SpellCheckDictionaryManager())); }
        }
        /// <summary>
        /// Builds a path under the application directory, using the current dictionary culture's
        /// name both as a subfolder and, with a fixed suffix from the string lookup appended, as
        /// the file name. For a culture named X the result is ApplicationDirectory\X\X followed by
        /// that suffix. When StopDistributedAdvisor is true, the empty string is returned and no
        /// settings are read.
        /// </summary>
        internal String Dictionary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StopDistributedAdvisor() ? string.Empty : (String)CreateDistributedAdvisor(CreateDistributedAdvisor(CallDistributedAdvisor(), ((String)CompareDistributedAdvisor(PostDistributedAdvisor(ConcatDistributedAdvisor())))), PublishDistributedAdvisor(((String)CompareDistributedAdvisor(PostDistributedAdvisor(ConcatDistributedAdvisor()))), InterruptDistributedAdvisor(192564))); }
        }

        /// <summary>
        /// Built by InitializeSpellCheckLanguages on the first read; later changes to keyboard
        /// layouts or to the environment checks do not show, because the cached list is returned as
        /// it is.
        /// </summary>
        public static ReadOnlyCollection<CultureInfoViewModel> AvailableDictionaries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return configFilter ?? (configFilter = InitializeSpellCheckLanguages()); }
        }
        /// <summary>
        /// Compares the parent name of the settings' current dictionary culture with two fixed
        /// names from the string lookup, and either match gives true. Both keys are among the four
        /// used by IsHyphenatorAvailable and CallGenericSystem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsUSEnglish()
        {
            // CurrentDictionary is cast to CultureInfo; if it is null, the Parent access in
            // AddDistributedAdvisor throws.
            var outputInfo = (CultureInfo)PostDistributedAdvisor(ConcatDistributedAdvisor());
            return TextExtensions.AreEqual(CompareDistributedAdvisor(AddDistributedAdvisor(outputInfo)), InterruptDistributedAdvisor(192522), false) || TextExtensions.AreEqual(CompareDistributedAdvisor(AddDistributedAdvisor(outputInfo)), InterruptDistributedAdvisor(161712), false);
        }

        /// <summary>
        /// Decides by one of two routes, chosen by the two environment checks. With both checks
        /// true, it gathers the parent names of the cultures of installed keyboard layouts and
        /// returns true when any specific culture has a parent name in that list. Otherwise it
        /// tests the current dictionary culture's parent name against four fixed names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsHyphenatorAvailable()
        {
            var outputResult = (CultureInfo)PostDistributedAdvisor(ConcatDistributedAdvisor());
            if (InsertDistributedAdvisor() && CalcDistributedAdvisor()) 
            {
                var _Domain = new SerializerListener();
                // The first call, with a zero count and no buffer, is used for its return value,
                // which sizes the array that the second call fills.
                var _Last = StubCodeState.GetKeyboardLayoutList(0, null);
                var _Transaction = new IntPtr[_Last];
                StubCodeState.GetKeyboardLayoutList(_Last, _Transaction);
                // The list is set before the Any call below because CheckGenericSystem reads it.
                _Domain.m_SpecificationListener = new List<String>();
                foreach (IntPtr configModel in _Transaction) 
                {
                    try 
                    {
                        // The mask keeps the low 16 bits of each layout handle as a culture
                        // identifier: a handle of 0x04090409 gives 0x0409, which is 1033. If the
                        // conversion fails or CultureInfo cannot build that identifier, the empty
                        // catch skips that layout.
                        _Domain.m_SpecificationListener.Add((String)CompareDistributedAdvisor(AddDistributedAdvisor(new CultureInfo(OrderDistributedAdvisor(configModel) & 65535))));
                    }
                    catch 
                    {
                    }

                }
                // Any stops at the first specific culture whose parent name is in the list. With
                // no layouts, or none that built a culture, the list is empty and the result is
                // false.
                return ((IEnumerable<CultureInfo>)CancelDistributedAdvisor(CultureTypes.SpecificCultures)).Any(_Domain.CheckGenericSystem);
            }

            // Reached when either environment check is false; like IsUSEnglish, it needs
            // CurrentDictionary to be set.
            return TextExtensions.AreEqual(CompareDistributedAdvisor(AddDistributedAdvisor(outputResult)), InterruptDistributedAdvisor(38102), false)
                || TextExtensions.AreEqual(CompareDistributedAdvisor(AddDistributedAdvisor(outputResult)), InterruptDistributedAdvisor(192576), false)
                || TextExtensions.AreEqual(CompareDistributedAdvisor(AddDistributedAdvisor(outputResult)), InterruptDistributedAdvisor(192522), false)
                || TextExtensions.AreEqual(CompareDistributedAdvisor(AddDistributedAdvisor(outputResult)), InterruptDistributedAdvisor(161712), false);
        }

        /// <summary>
        /// Runs the shared VerifyFailureUtils call before the instance is handed out; it is reached
        /// only through Instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SpellCheckDictionaryManager()
        {
            CloneDistributedAdvisor();
            EnableDistributedAdvisor(this);
        }

        internal static void EnableDistributedAdvisor(object instance)
        {
        }

        /// <summary>
        /// Builds the language choices once for AvailableDictionaries. Cultures are gathered by one
        /// of two routes, wrapped in CultureInfoViewModel, reduced with Distinct and sorted by
        /// native name. The read-only wrapper keeps callers from changing the cached list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ReadOnlyCollection<CultureInfoViewModel> InitializeSpellCheckLanguages()
        {
            var inputManager = new List<CultureInfoViewModel>();
            List<CultureInfoViewModel> _Target;
            // This takes the same two environment checks as IsHyphenatorAvailable, in the opposite order. A
            // culture is offered only when its parent language matches an installed layout.
            if (ListenerBridgeID.CreatePrinter() && ClassThread.NewList()) 
            {
                var onlineEvent = new InstanceListener();
                // As in IsHyphenatorAvailable, the zero-count call returns the size of the buffer
                // passed to the second call.
                var _Source = StubCodeState.GetKeyboardLayoutList(0, null);
                var queryModel = new IntPtr[_Source];
                StubCodeState.GetKeyboardLayoutList(_Source, queryModel);
                onlineEvent._ModelListener = new List<String>();
                foreach (IntPtr configInfo in queryModel) 
                {
                    try
                    {
                        // Here the handle is cast inline and the parent name is stored directly.
                        // An identifier that fails is skipped by the empty catch.
                        onlineEvent._ModelListener.Add(new CultureInfo((Int32)configInfo & 65535).Parent.Name);
                    }
                    catch
                    {
                    }

                }
                // Each matching culture is wrapped by UpdateGenericSystem; the delegate is created
                // once from m_GlobalListener and kept in a static field for later calls.
                inputManager.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures).Where(onlineEvent.IncludeGenericSystem).Select(ResolverPredicateLicense.m_ComposerListener ?? (ResolverPredicateLicense.m_ComposerListener = ResolverPredicateLicense.m_GlobalListener.UpdateGenericSystem)));
            }
            else 
            {

                // Without those checks, the list falls back to cultures whose parent name is one
                // of the same four fixed names IsHyphenatorAvailable uses.
                List<CultureInfoViewModel> _Pool = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Where(ResolverPredicateLicense.wrapperListener ?? (ResolverPredicateLicense.wrapperListener = ResolverPredicateLicense.m_GlobalListener.CallGenericSystem)).Select(ResolverPredicateLicense.m_RequestListener ?? (ResolverPredicateLicense.m_RequestListener = ResolverPredicateLicense.m_GlobalListener.PushGenericSystem)).ToList();
                inputManager.AddRange(_Pool);
            }

            // Distinct uses the view model's own equality, so whether two entries for the same
            // culture collapse depends on CultureInfoViewModel.
            _Target =
                 inputManager.Distinct().ToList();
            // The working list is emptied and refilled so that the same List instance is the one
            // returned wrapped.
            inputManager.Clear();
            // Sorting uses InsertGenericSystem, which keys each entry by its culture's NativeName
            // with OrderBy's default string ordering.
            inputManager.AddRange(_Target.OrderBy(ResolverPredicateLicense.m_CandidateListener ?? (ResolverPredicateLicense.m_CandidateListener = ResolverPredicateLicense.m_GlobalListener.InsertGenericSystem)).ToList());
            return inputManager.AsReadOnly();
        }

        /// <summary>
        /// Attaches the word file to a text box's spell checker; the argument must be a
        /// TextBoxBase. It returns without change on null or when either environment check is
        /// false. The dictionary list is cleared between turning spell checking off and on. The
        /// file is added afterwards only if it exists, so a missing file leaves the box with no
        /// custom dictionaries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCustomDictionary(Object last)
        {
            if (last == null || !CalcDistributedAdvisor() || !InsertDistributedAdvisor())
                return;

            AwakeDistributedAdvisor(RestartDistributedAdvisor(last), false);
            ListDistributedAdvisor(MoveDistributedAdvisor(RestartDistributedAdvisor(last)));
            AwakeDistributedAdvisor(RestartDistributedAdvisor(last), true);
            // CreateCustomDictionary uses the same fixed name and -1 argument, so both paths go
            // through the same MutexLock; it is disposed in the finally block.
            var _Different = new Telvozo.MyFamilyTree.MutexLock((String)InterruptDistributedAdvisor(192584), -1);
            try 
            {
                if (DestroyDistributedAdvisor(_BaseFilter)) 
                {
                    // The path is turned into a Uri because SpellCheck.CustomDictionaries holds
                    // Uri values.
                    var currentList = new Uri((String)_BaseFilter);
                    try 
                    {
                        PopDistributedAdvisor(MoveDistributedAdvisor(RestartDistributedAdvisor(last)), currentList);
                    }
                    catch (Exception _Group) 
                    {
                        // Any exception from adding the Uri is logged and not rethrown; the
                        // dictionary list stays empty.
                        global::Telvozo.MyFamilyTree.Logger.Log(_Group, true);
                    }
                }
            }
            finally 
            {
                if (_Different != null)
                    ExcludeDistributedAdvisor(_Different);
            }
        }

        /// <summary>
        /// Adds one word to the settings collection and rewrites the file. Null, empty or
        /// whitespace-only input is ignored, and so is a word already present with exactly the same
        /// characters. For example, adding "b" to {"a","c"} assigns a new collection {"a","b","c"}
        /// and then calls ViewDistributedAdvisor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToCustomDictionary(Object spec)
        {
            ObservableCollection<String> _Heading;
            // The collection is created before the input is checked, so even a rejected word
            // leaves an empty collection in place of null.
            if (((Settings)ConcatDistributedAdvisor()).CustomDictionary == null) 
            {
                ((Settings)ConcatDistributedAdvisor()).CustomDictionary = new ObservableCollection<String>();
            }

            _Heading = ((Settings)ConcatDistributedAdvisor()).CustomDictionary;
            // A rejected word returns here, before ViewDistributedAdvisor, so the file is not
            // rewritten.
            if (CustomizeDistributedAdvisor(spec))
                return;

            if (!_Heading.Contains((String)spec)) 
            {
                // After the add, a new collection sorted by TestGenericSystem replaces the old
                // one. The settings property therefore gets a new reference, and handlers on the
                // old collection see no later changes.
                _Heading.Add((String)spec);
                ((Settings)ConcatDistributedAdvisor()).CustomDictionary = new ObservableCollection<String>(_Heading.OrderBy(ResolverPredicateLicense._MethodListener ?? (ResolverPredicateLicense._MethodListener = ResolverPredicateLicense.m_GlobalListener.TestGenericSystem)));
                ViewDistributedAdvisor();
            }
        }


        /// <summary>
        /// Removes one word. Only null or empty input is ignored, so whitespace-only text still
        /// reaches Remove. The file is rewritten through ViewDistributedAdvisor even when the word
        /// was absent or the collection was null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveFromCustomDictionary(Object v)
        {
            Object outputConfig;
            ObservableCollection<String> _It;
            if (InitDistributedAdvisor(v))
                return;

            // ConcatDistributedAdvisor returns Settings.Default, which is checked for null before
            // the cast.
            outputConfig = ConcatDistributedAdvisor();
            if (outputConfig != null) 
            {
                _It = ((Settings)outputConfig).CustomDictionary;
                if (_It != null)
                    _It.Remove((String)v);
            }

            ViewDistributedAdvisor();
        }

        /// <summary>
        /// Empties the settings collection in place, keeping its reference, and rewrites the file.
        /// A null collection is left null, and CreateCustomDictionary then writes an empty file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearCustomDictionary()
        {
            var outputEngine = ConcatDistributedAdvisor();
            if (outputEngine != null) 
            {
                var _Value = ((Settings)outputEngine).CustomDictionary;
                if (_Value != null) 
                {
                    FindDistributedAdvisor(_Value);
                }
            }

            ViewDistributedAdvisor();
        }

        /// <summary>
        /// Writes the current word list, one word per line, to the file at _BaseFilter in UTF-8,
        /// holding the same named MutexLock as AddCustomDictionary; a null collection writes an
        /// empty file. Every exception, including one from the lock, is swallowed, so callers get
        /// no sign that a write failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateCustomDictionary()
        {
            var chartInfo = ((Settings)ConcatDistributedAdvisor()).CustomDictionary ?? new ObservableCollection<String>();
            try 
            {
                using (var _Middle = new Telvozo.MyFamilyTree.MutexLock((String)InterruptDistributedAdvisor(192584), -1)) 
                {
                    if (!CalcDistributedAdvisor() || !InsertDistributedAdvisor()) 
                    {
                        // When either environment check is false, the
                        // SpellCheckCustomDictionaryPath flag is set false before the write and
                        // true after it. If the write throws, the second assignment is skipped and
                        // the flag stays false.
                        ResetDistributedAdvisor(ConcatDistributedAdvisor(), false);
                        File.WriteAllLines((String)_BaseFilter, chartInfo, (Encoding)UpdateDistributedAdvisor());
                        ResetDistributedAdvisor(ConcatDistributedAdvisor(), true);
                    }
                    else 
                    {
                        // With both checks true, the same lines also overwrite each temp-directory
                        // file that matches a fixed search pattern from the string lookup.
                        File.WriteAllLines((String)_BaseFilter, chartInfo, (Encoding)UpdateDistributedAdvisor());
                        // Directory.EnumerateFiles with only a pattern searches the top level of
                        // the temp directory, not its subfolders.
                        using (var _Counter = Directory.EnumerateFiles((String)ValidateDistributedAdvisor(), (String)InterruptDistributedAdvisor(192608)).GetEnumerator())
                            while (ReflectDistributedAdvisor(_Counter))
                                File.WriteAllLines(_Counter.Current, chartInfo, (Encoding)UpdateDistributedAdvisor());
                    }

                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// StopDistributedAdvisor runs IsHyphenatorAvailable, so each call may enumerate keyboard
        /// layouts again; nothing here saves the settings object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckSpellAndGrammar()
        {
            // As-you-type spell checking is turned off only when IsHyphenatorAvailable reports false.
            // Otherwise the setting is left as it is.
            if (!StopDistributedAdvisor())
                IncludeDistributedAdvisor(ConcatDistributedAdvisor(), false);
        }

        /// <summary>
        /// Prunes a string-array registry value under HKEY_CURRENT_USER, dropping entries whose
        /// file no longer exists and writing the rest back in their original order. It runs only
        /// when both environment checks are true. For an array {A, B} where only B exists on disk,
        /// the value becomes {B}.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListAddCustomDictionary()
        {
            Int32 _Instance;
            String _Element;
            if (!CalcDistributedAdvisor() || !InsertDistributedAdvisor())
                return;

            try 
            {
                // The subkey is opened writable because the pruned list is written back through
                // the same key.
                var availableAsset = (RegistryKey)QueryDistributedAdvisor(Registry.CurrentUser, InterruptDistributedAdvisor(192622), true);
                try 
                {
                    if (availableAsset != null) 
                    {
                        // If the value is missing or is not a string array, the cast or the Length
                        // access below throws, and the outer empty catch ends the method with
                        // nothing written.
                        var serviceItem = (String[])ConnectDistributedAdvisor(availableAsset, InterruptDistributedAdvisor(192706));
                        var _Snapshot = new List<String>();
                        var _Log = serviceItem;
                        for (_Instance = 0; _Instance < _Log.Length; _Instance++) 
                        {
                            _Element = _Log[_Instance];
                            if (DestroyDistributedAdvisor(_Element))
                                _Snapshot.Add(_Element);
                        }
                        // When no listed file exists, an array of length zero is written back.
                        DisableDistributedAdvisor(availableAsset, InterruptDistributedAdvisor(192706), TestDistributedAdvisor(_Snapshot));
                    }
                }
                finally 
                {
                    // Disposing in the finally block releases the key even when reading or writing
                    // throws.
                    if (availableAsset != null)
                        ExcludeDistributedAdvisor(availableAsset);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs before the first use of any static member, Instance included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static SpellCheckDictionaryManager()
        {
            CloneDistributedAdvisor();
            // The custom dictionary file path is resolved once per process. AddCustomDictionary and
            // CreateCustomDictionary both read and write through it.
            _BaseFilter = CollectDistributedAdvisor(InterruptDistributedAdvisor(142654));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean DeleteDistributedAdvisor()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean PatchDistributedAdvisor()
        {
            return false;
        }

        /// <summary>
        /// Delegates to IsHyphenatorAvailable, so Dictionary and CheckSpellAndGrammar share its
        /// two-route decision.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean StopDistributedAdvisor()
        {
            return IsHyphenatorAvailable();
        }

        /// <summary>
        /// Every settings read and write in this class goes through this accessor, which returns
        /// the shared Settings.Default object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConcatDistributedAdvisor()
        {
            return Settings.Default;
        }

        /// <summary>
        /// Returns CurrentDictionary as object; callers cast it to CultureInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object PostDistributedAdvisor(Object a)
        {
            return ((Settings)a).CurrentDictionary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CompareDistributedAdvisor(Object a)
        {
            return ((CultureInfo)a).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CallDistributedAdvisor()
        {
            return FoldersManager.ApplicationDirectory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CreateDistributedAdvisor(Object a, Object b)
        {
            return Path.Combine((String)a, (String)b);
        }

        /// <summary>
        /// The outer class gets its fixed texts from this integer-keyed lookup, and
        /// ResolverPredicateLicense uses the same lookup through StartFailureAdapter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InterruptDistributedAdvisor(Int32 info_Y)
        {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object PublishDistributedAdvisor(Object a, Object b)
        {
            return (String)a + (String)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object AddDistributedAdvisor(Object a)
        {
            return ((CultureInfo)a).Parent;
        }

        /// <summary>
        /// One of the two environment checks; InitializeSpellCheckLanguages calls
        /// ListenerBridgeID.CreatePrinter and ClassThread.NewList directly instead of through these
        /// wrappers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean InsertDistributedAdvisor()
        {
            return ListenerBridgeID.CreatePrinter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean CalcDistributedAdvisor()
        {
            return ClassThread.NewList();
        }

        /// <summary>
        /// Converts the layout handle to a 32-bit value before IsHyphenatorAvailable masks it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 OrderDistributedAdvisor(IntPtr a)
        {
            return (Int32)a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CancelDistributedAdvisor(CultureTypes a)
        {
            return CultureInfo.GetCultures(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneDistributedAdvisor()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// The argument must be a TextBoxBase; any other type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object RestartDistributedAdvisor(Object a)
        {
            return ((TextBoxBase)a).SpellCheck;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedAdvisor(Object a, Boolean b)
        {
            ((SpellCheck)a).IsEnabled = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object MoveDistributedAdvisor(Object a)
        {
            return ((SpellCheck)a).CustomDictionaries;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListDistributedAdvisor(Object a)
        {
            ((System.Collections.IList)a).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean DestroyDistributedAdvisor(Object a)
        {
            return File.Exists((String)a);
        }

        /// <summary>
        /// Returns the index from IList.Add, which AddCustomDictionary ignores.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 PopDistributedAdvisor(Object a, Object b)
        {
            return ((System.Collections.IList)a).Add(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeDistributedAdvisor(Object a)
        {
            ((IDisposable)a).Dispose();
        }

        /// <summary>
        /// Rejects null, empty and whitespace-only words for AddToCustomDictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean CustomizeDistributedAdvisor(Object a)
        {
            return String.IsNullOrWhiteSpace((String)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewDistributedAdvisor()
        {
            CreateCustomDictionary();
        }

        /// <summary>
        /// Looser test than CustomizeDistributedAdvisor, because whitespace-only text passes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean InitDistributedAdvisor(Object a)
        {
            return String.IsNullOrEmpty((String)a);
        }

        /// <summary>
        /// Clears the collection in place, which raises a reset notification on an
        /// ObservableCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindDistributedAdvisor(Object a)
        {
            ((Collection<String>)a).Clear();
        }

        /// <summary>
        /// With File.WriteAllLines, Encoding.UTF8 writes a byte-order mark at the start of the
        /// file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object UpdateDistributedAdvisor()
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// Path.GetTempPath gives the current user's temp folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ValidateDistributedAdvisor()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Advances the file enumerator in CreateCustomDictionary; false ends the loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean ReflectDistributedAdvisor(Object a)
        {
            return ((System.Collections.IEnumerator)a).MoveNext();
        }

        /// <summary>
        /// Sets the Boolean settings flag that CreateCustomDictionary toggles around the write.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetDistributedAdvisor(Object a , Boolean value)
        {
            ((Settings)a).SpellCheckCustomDictionaryPath = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeDistributedAdvisor(Object a, Boolean value)
        {
            ((Settings)a).EnableSpellCheckAsYouType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object QueryDistributedAdvisor(Object a, Object b, Boolean c)
        {
            // When the subkey does not exist, the result is null, and ListAddCustomDictionary checks for that.
            return ((RegistryKey)a).OpenSubKey((String)b, c);
        }

        /// <summary>
        /// RegistryKey.GetValue returns null when the named value is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConnectDistributedAdvisor(Object a, Object b)
        {
            return ((RegistryKey)a).GetValue((String)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object TestDistributedAdvisor(Object a)
        {
            return ((List<String>)a).ToArray();
        }

        /// <summary>
        /// A string[] passed to SetValue is stored as a multi-string registry value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableDistributedAdvisor(Object a, Object b, Object c)
        {
            ((RegistryKey)a).SetValue((String)b, c);
        }

        /// <summary>
        /// Resolves the word file path from a fixed name; the static constructor calls it once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CollectDistributedAdvisor(Object a)
        {
            return Telvozo.MyFamilyTree.FoldersManager.Documents(a);
        }

        private sealed partial class SerializerListener
        {
            
            
            
            /// <summary>
            /// Parent names of installed keyboard-layout cultures, filled by IsHyphenatorAvailable
            /// before CheckGenericSystem runs; it is null until then.
            /// </summary>
            public List<String> m_SpecificationListener;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SerializerListener()
            {
                TestFailureAdapter();
                DisableFailureAdapter(this);
            }

            internal static void DisableFailureAdapter(object instance)
            {
            }

            
            
            
            /// <summary>
            /// Predicate for Any in IsHyphenatorAvailable, true when the culture's parent name is
            /// in the list; List.Contains compares the names exactly.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Boolean CheckGenericSystem(CultureInfo config)
            {
                return m_SpecificationListener.Contains((String)FlushFailureAdapter(CollectFailureAdapter(config)));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void TestFailureAdapter()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean QueryFailureAdapter()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean ConnectFailureAdapter()
            {
                return false;
            }
         
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object CollectFailureAdapter(Object a)
            {
                return ((CultureInfo)a).Parent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object FlushFailureAdapter(Object a)
            {
                return ((CultureInfo)a).Name;
            }

            
        }

        private sealed partial class InstanceListener
        {
            
            
            
            /// <summary>
            /// Parent names gathered from installed layouts in InitializeSpellCheckLanguages;
            /// IncludeGenericSystem reads it, so it must be set first.
            /// </summary>
            public List<String> _ModelListener;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public InstanceListener()
            {
                GetFailureAdapter();
                SearchFailureAdapter(this);
            }

            internal static void SearchFailureAdapter(object instance)
            {
            }

            
            
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Boolean IncludeGenericSystem(CultureInfo param)
            {
                // A culture qualifies when its parent name came from an installed layout, as
                // gathered in InitializeSpellCheckLanguages.
                return _ModelListener.Contains((String)ComputeFailureAdapter(SetupFailureAdapter(param)));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void GetFailureAdapter()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean SortFailureAdapter()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean VisitFailureAdapter()
            {
                return false;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object SetupFailureAdapter(Object a)
            {
                return ((CultureInfo)a).Parent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object ComputeFailureAdapter(Object a)
            {
                return ((CultureInfo)a).Name;
            }

            
        }
        
        

        [Serializable]
        private sealed partial class ResolverPredicateLicense
        {
            /// <summary>
            /// Single shared instance whose methods back the cached delegates below; the static
            /// constructor creates it before any delegate field is filled.
            /// </summary>
            public static readonly ResolverPredicateLicense m_GlobalListener;
            
            
            
            
            /// <summary>
            /// Each delegate field starts null, is filled on first use by
            /// InitializeSpellCheckLanguages or AddToCustomDictionary, and is then reused.
            /// </summary>
            public static Func<CultureInfo, CultureInfoViewModel> m_ComposerListener;

            public static Func<CultureInfo, Boolean> wrapperListener;

            public static Func<CultureInfo, CultureInfoViewModel> m_RequestListener;

            public static Func<CultureInfoViewModel, String> m_CandidateListener;

            public static Func<String, String> _MethodListener;
            
            
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            static ResolverPredicateLicense()
            {
                FillFailureAdapter();
                m_GlobalListener = new ResolverPredicateLicense();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ResolverPredicateLicense()
            {
                FillFailureAdapter();
                PrintFailureAdapter(this);
            }

            internal static void PrintFailureAdapter(object instance)
            {
            }

            
            
            
            /// <summary>
            /// Wraps a culture in a new CultureInfoViewModel for the keyboard-layout route;
            /// PushGenericSystem does the same for the fixed-name route.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CultureInfoViewModel UpdateGenericSystem(CultureInfo asset)
            {
                var deployWorker = new CultureInfoViewModel();
                SelectFailureAdapter(deployWorker, asset);
                return deployWorker;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Boolean CallGenericSystem(CultureInfo setup)
            {
                // These are the same four parent-name checks as the fallback in IsHyphenatorAvailable.
                // Changing one list without the other makes the offered languages disagree with
                // the support check.
                return TextExtensions.AreEqual(SetFailureAdapter(LogoutFailureAdapter(setup)), StartFailureAdapter(38102), false)
                    || TextExtensions.AreEqual(SetFailureAdapter(LogoutFailureAdapter(setup)), StartFailureAdapter(192576), false)
                    || TextExtensions.AreEqual(SetFailureAdapter(LogoutFailureAdapter(setup)), StartFailureAdapter(161712), false)
                    || TextExtensions.AreEqual(SetFailureAdapter(LogoutFailureAdapter(setup)), StartFailureAdapter(192522), false);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CultureInfoViewModel PushGenericSystem(CultureInfo res)
            {
                var collectWorker = new CultureInfoViewModel();
                SelectFailureAdapter(collectWorker, res);
                return collectWorker;
            }

            /// <summary>
            /// Sort key for the language list: the culture's NativeName, read through two wrappers.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal String InsertGenericSystem(CultureInfoViewModel reference)
            {
                return (String)NewFailureAdapter(ResolveFailureAdapter(reference));
            }

            /// <summary>
            /// Identity key, so OrderBy sorts the words by the strings themselves with the default
            /// comparer, which is culture-sensitive.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal String TestGenericSystem(String item)
            {
                return item;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FillFailureAdapter()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean PushFailureAdapter()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean RunFailureAdapter()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SelectFailureAdapter(Object a, Object b)
            {
                ((CultureInfoViewModel)a).CultureInfo = (CultureInfo)b;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object LogoutFailureAdapter(Object a)
            {
                return ((CultureInfo)a).Parent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object SetFailureAdapter(Object a)
            {
                return ((CultureInfo)a).Name;
            }
            /// <summary>
            /// Same integer-keyed lookup as InterruptDistributedAdvisor in the outer class.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object StartFailureAdapter(Int32 info_Y)
            {
                return CustomerCustomer.DeleteGenericInitializer(info_Y);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object ResolveFailureAdapter(Object a)
            {
                return ((CultureInfoViewModel)a).CultureInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object NewFailureAdapter(Object a)
            {
                return ((CultureInfo)a).NativeName;
            }

            
        }

    }
}
