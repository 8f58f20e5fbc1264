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
        }
    }
}
