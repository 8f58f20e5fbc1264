/*
 * Models a file-dialog filter entry: a display name plus extension patterns, with a flag that
 * decides whether the formatted pattern list is appended to the name. The parameterized
 * constructor splits a ';'-separated string and normalizes each piece through InterruptValue
 * before storing it. DisplayName and ToString rebuild their text on every read, using
 * string.Format with the invariant culture, a format string looked up by numeric key, and
 * FormatExtensions. Most string work passes through small static wrappers that take and return
 * object, so each wrapper casts back to the concrete type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Telvozo.Stubs;

namespace Telvozo.Services
{
    internal partial class DialogFileFilter
    {
        /// <summary>
        /// Created in the constructor and never reassigned; callers reach it through GetExtensions.
        /// </summary>
        private readonly Collection<string> _AuthenticationTokenizer;

        /// <summary>
        /// Raw display name as last assigned through the DisplayName setter; it stays null after
        /// the parameterless constructor until a name is set.
        /// </summary>
        private object _IssuerTokenizer;

        /// <summary>
        /// When true, DisplayName and ToString append the formatted extension list; the
        /// parameterless constructor sets it to true.
        /// </summary>
        private bool getterTokenizer;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DialogFileFilter()
        {
            // Runs before any field is assigned, so the collection below does not yet exist during
            // this call.
            InvokeDistributedRegistry();
            getterTokenizer = true;
            // CountDistributedRegistry has an empty body, so passing this partially built instance
            // has no effect.
            CountDistributedRegistry(this);
            // Initialize default collections.
            _AuthenticationTokenizer = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// A dialog filter from its display name and its extension patterns separated by ';'; each
        /// pattern is kept trimmed and without its wildcard prefix.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DialogFileFilter(string displayName, string extensions, bool showExtensions) : this()
        {
            // Goes through the setter, so a null or empty displayName throws ArgumentNullException
            // before any extension is parsed.
            DisplayName = displayName;
            getterTokenizer = showExtensions;
            // Split keeps empty entries: "a;;b" yields three items and an empty string yields one,
            // and each is stored after normalization. A null extensions string fails on Split with
            // a NullReferenceException.
            foreach (string extension in (string[])AssetDistributedObject(extensions, new char[] { ';' }))
            {
                // Each piece is trimmed and then has two looked-up substrings removed, so the
                // stored value can differ from the caller's text.
                _AuthenticationTokenizer.Add((string)PrepareDistributedObject(extension));
            }
        }

        internal static void CountDistributedRegistry(object instance)
        {
        }

        internal string DisplayName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (getterTokenizer)
                {
                    // Format arguments are the raw name as {0} and the joined extension list as
                    // {1}; a null name formats as empty text rather than throwing.
                    return (string)DefineDistributedObject(ChangeDistributedObject(), RevertDistributedRegistry(147730), new object[] { _IssuerTokenizer, FormatExtensions(_AuthenticationTokenizer) });
                }
                // With the flag off, the raw name comes back unchanged, including null if no name
                // was ever set.
                return (string) _IssuerTokenizer;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Rejects both null and "" because RegisterDistributedRegistry is
                // string.IsNullOrEmpty.
                if (RegisterDistributedRegistry(value))
                {
                    throw new ArgumentNullException((string)RevertDistributedRegistry(42778));
                }

                _IssuerTokenizer = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal Collection<string> GetExtensions()
        {
            // Returns the live collection rather than a copy, so adding or removing items changes
            // what later DisplayName and ToString calls produce.
            return _AuthenticationTokenizer;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal bool GetShowExtensionsInDisplayName()
        {
            return getterTokenizer;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal void SetShowExtensionsInDisplayName(bool explicitfirst)
        {
            // Takes effect on the next DisplayName or ToString read, because neither caches its
            // result.
            getterTokenizer = explicitfirst;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string InterruptValue(object value)
        {
            // Trimming first means whitespace around ';' in the constructor input is dropped
            // before the removals run.
            value = DeleteDistributedObject(value);
            // Passing null as the replacement removes every occurrence of the looked-up text
            // instead of substituting anything.
            value = PatchDistributedObject(value, RevertDistributedRegistry(147752), null);
            value = PatchDistributedObject(value, RevertDistributedRegistry(16402), null);
            return ((string)value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string FormatExtensions(IEnumerable<string> spec)
        {
            // Joins the patterns into one string: each item gets the key-147752 prefix, and the
            // key-38380 separator goes between items only.
            var names = new StringBuilder();

            foreach (var name in spec)
            {
                // A non-empty builder means an item was already written, so the separator is never
                // placed before the first item. For two items the result is prefix, first,
                // separator, prefix, second.
                if (names.Length > 0)
                {
                    names.Append(global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(38380));
                }
                // This is the same key that InterruptValue strips, so text removed during
                // construction is put back in front of each pattern here.
                names.Append(global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(147752));
                names.Append(name);
            }
            // An empty collection yields "", so the appended part of the display text is empty.
            return names.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {

            // Duplicates the DisplayName getter, so the two must change together to keep ToString
            // and DisplayName in agreement.
            if (getterTokenizer)
            {
                return (string)DefineDistributedObject(ChangeDistributedObject(), RevertDistributedRegistry(147730), new object[] { _IssuerTokenizer, FormatExtensions(_AuthenticationTokenizer) });
            }

            return (string) _IssuerTokenizer;
        }

        #region object-oriented methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeDistributedRegistry()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ForgotDistributedRegistry()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CalculateDistributedRegistry()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RegisterDistributedRegistry(object a)
        {
            // The cast means a non-string argument throws InvalidCastException instead of
            // returning false.
            return string.IsNullOrEmpty((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RevertDistributedRegistry(int info_Y)
        {
            // Every looked-up string in this class is fetched through this single call by numeric
            // key.
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AssetDistributedObject(object a, object b)
        {
            return ((string)a).Split((char[])b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedObject(object a)
        {
            return InterruptValue(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedObject()
        {
            // The invariant culture keeps formatting independent of the current thread's culture.
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DefineDistributedObject(object a, object b, object c)
        {
            // A format string whose placeholders go beyond {1} would throw FormatException, since
            // only two arguments are ever passed.
            return string.Format((System.IFormatProvider)a, (string)b, (System.Object[])c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedObject(object a)
        {
            return ((string)a).Trim();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchDistributedObject(object a, object b, object c)
        {
            return ((string)a).Replace((string)b, (string)c);
        }
        #endregion
    }
}
