using System;
using Telvozo.MyFamilyTree;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// The one shared instance whose methods the queries use as delegates.
            /// </summary>
            internal static readonly DelegateCache Instance = new DelegateCache();

            // Sort keys and selectors, each made from the shared instance on first use.
            internal static Func<string, string> FamilySpouseNameKey;
            internal static Func<string, string> FamilyChildNameKey;
            internal static Func<string, string> NoteTextIdentity7;
            internal static Func<SourceDataEvent, CustomDate> SourceDataDateSelector;
        }

        internal static bool IsEligibleObject(object a) { return PersonVisibility.PrivacyFilter.IsPersonVisible(a); }
        internal static bool IsSpouseLinkObject(object a) { return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(a); }
    }
}
