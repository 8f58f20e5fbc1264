/*
 * Builds localized words for how two people in a family tree are related, using a four-dimensional
 * table of resource strings indexed by variant, up count, down count and gender. The static
 * constructor fills the table and caches the not-related text. It then subscribes to
 * LocalizationManager.LanguageChanged so both are rebuilt when the language changes.
 * FormatRelationship picks one of four CRCounts values, and RateValue sends that value's C and R
 * counts to one of seven rule methods chosen by the current UI culture name. Each rule method
 * either reads a table cell directly or uses a cell as a string.Format pattern. FormatSelf,
 * FormatSpouse and GetConnector cover the same person, spouses, and the connecting word placed
 * next to a term.
 */
using System;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using MyFamilyTree.Messages;
using System.Runtime.CompilerServices;

namespace Telvozo.States
{
    internal partial class RelationshipTermFormatter
    {
        /// <summary>
        /// The relationship table, stored as object and cast back to string[,,,] by
        /// SortDistributedParams and ValidateDistributedHelper. Its shape is [2, 5, 7, 3], indexed
        /// as [variant, up, down, gender]. QueryValue replaces the whole array on each build, so
        /// the rule methods read whichever array was stored last.
        /// </summary>
        static object eventTokenizer;
        /// <summary>
        /// Cached not-related text. QueryValue sets it at the end of each build through
        /// AssetDistributedHelper and InitDic, and GetNotRelatedText returns it without rereading
        /// resources.
        /// </summary>
        static string clientTokenizer;
        #region Methods

        /// <summary>
        /// Returns the text cached by the most recent table build. It is null only if read before
        /// the static constructor has finished its first QueryValue run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetNotRelatedText()
        {
            return clientTokenizer;
        }

        /// <summary>
        /// Stores the cached not-related text. The argument is cast with (string), so a non-string
        /// value throws InvalidCastException here, while null is stored as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitDic(object key)
        {
           clientTokenizer = (string)key;
        }

        /// <summary>
        /// Runs once per type initialization in a fixed order: the stub check, an empty table of
        /// the final shape, a first full build, and then the language-change subscription. Because
        /// the build comes before the subscription, the table is filled before any rebuild handler
        /// can run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RelationshipTermFormatter()
        {
            DisableDistributedParams();
            // Gives the field an array of the right shape before the first build. The next line
            // replaces it with a filled array.
            eventTokenizer = new string[2, 5, 7, 3];
            // First build. It fills the table and caches the not-related text from whatever the
            // resource properties return at type initialization.
            CollectDistributedParams();
            // Subscribes StartValue so a language change rebuilds the table. StartValue's second
            // parameter is typed object, which the EventHandler delegate accepts through parameter
            // contravariance.
            FlushDistributedParams(new EventHandler(StartValue));
        }
        /// <summary>
        /// LanguageChanged handler. It ignores the sender and event arguments and simply rebuilds
        /// the table and the cached not-related text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StartValue(object param, object connection)
        {
            CollectDistributedParams();
        }
        /// <summary>
        /// Builds a fresh table from the resource getters, one SortDistributedParams call per cell,
        /// ordered by variant, then up, then down, then gender. For the same variant, up and down,
        /// the three cells are filled in gender order 0, 1, 2, which ForgotValue maps from female,
        /// male and any other gender. It then publishes the array and caches the not-related text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void QueryValue()
        {
// The build writes into a local array and assigns it to eventTokenizer only once it is complete.
// Lookups that go through the field therefore never see a table that is only half filled.
string[,,,] strArray = new string[2, 5, 7, 3];
// The cell at up 0, down 0 stays empty in both variants, so a direct lookup of those counts
// returns an empty string. FormatSelf handles the same-person case instead of going through the
// table.
SortDistributedParams(strArray, 0, 0, 0, 0, string.Empty);
SortDistributedParams(strArray, 0, 0, 0, 1, string.Empty);
SortDistributedParams(strArray, 0, 0, 0, 2, string.Empty);
// Variant 0 with up 0 fills down 1 to 6. Down 6 is the cell that rule methods use as a
// one-argument format pattern once down goes past the direct range.
SortDistributedParams(strArray, 0, 0, 1, 0, VisitDistributedParams());
SortDistributedParams(strArray, 0, 0, 1, 1, GetDistributedParams());
SortDistributedParams(strArray, 0, 0, 1, 2, SearchDistributedParams());
SortDistributedParams(strArray, 0, 0, 2, 0, SetupDistributedParams());
SortDistributedParams(strArray, 0, 0, 2, 1, ComputeDistributedParams());
SortDistributedParams(strArray, 0, 0, 2, 2, PushDistributedParams());
SortDistributedParams(strArray, 0, 0, 3, 0, RunDistributedParams());
SortDistributedParams(strArray, 0, 0, 3, 1, FillDistributedParams());
SortDistributedParams(strArray, 0, 0, 3, 2, PrintDistributedParams());
SortDistributedParams(strArray, 0, 0, 4, 0, SelectDistributedParams());
SortDistributedParams(strArray, 0, 0, 4, 1, LogoutDistributedParams());
SortDistributedParams(strArray, 0, 0, 4, 2, SetDistributedParams());
// Down 5 is filled only when up is 0, in both variants. For up 1 to 4 the down-5 cells are left
// empty and the rule methods use the down-6 pattern for larger down counts.
SortDistributedParams(strArray, 0, 0, 5, 0, StartDistributedParams());
SortDistributedParams(strArray, 0, 0, 5, 1, ResolveDistributedParams());
SortDistributedParams(strArray, 0, 0, 5, 2, NewDistributedParams());
// Cells [0, 0, 6, *] are patterns. For example, CloneValue with up 0 and down 5 formats this cell
// with the number 3.
SortDistributedParams(strArray, 0, 0, 6, 0, ReadDistributedParams());
SortDistributedParams(strArray, 0, 0, 6, 1, MapDistributedParams());
SortDistributedParams(strArray, 0, 0, 6, 2, ManageDistributedParams());
// Variant 0, up 1: down 0 to 4 are direct terms and down 6 is a pattern. CloneValue and
// DisableValue format that pattern with down minus 1 when down is 4 or more.
SortDistributedParams(strArray, 0, 1, 0, 0, RemoveDistributedParams());
SortDistributedParams(strArray, 0, 1, 0, 1, VerifyDistributedParams());
SortDistributedParams(strArray, 0, 1, 0, 2, LoginDistributedParams());
SortDistributedParams(strArray, 0, 1, 1, 0, WriteDistributedParams());
SortDistributedParams(strArray, 0, 1, 1, 1, CheckDistributedParams());
SortDistributedParams(strArray, 0, 1, 1, 2, RateDistributedParams());
SortDistributedParams(strArray, 0, 1, 2, 0, InstantiateDistributedParams());
SortDistributedParams(strArray, 0, 1, 2, 1, ForgotDistributedParams());
SortDistributedParams(strArray, 0, 1, 2, 2, CalculateDistributedParams());
SortDistributedParams(strArray, 0, 1, 3, 0, InvokeDistributedParams());
SortDistributedParams(strArray, 0, 1, 3, 1, CountDistributedParams());
SortDistributedParams(strArray, 0, 1, 3, 2, RegisterDistributedParams());
SortDistributedParams(strArray, 0, 1, 4, 0, RevertDistributedParams());
SortDistributedParams(strArray, 0, 1, 4, 1, AssetDistributedSystem());
SortDistributedParams(strArray, 0, 1, 4, 2, PrepareDistributedSystem());
// Down 5 is left empty for up 1, as it is for up 2 to 4 in both variants.
SortDistributedParams(strArray, 0, 1, 5, 0, string.Empty);
SortDistributedParams(strArray, 0, 1, 5, 1, string.Empty);
SortDistributedParams(strArray, 0, 1, 5, 2, string.Empty);
SortDistributedParams(strArray, 0, 1, 6, 0, ChangeDistributedSystem());
SortDistributedParams(strArray, 0, 1, 6, 1, DefineDistributedSystem());
SortDistributedParams(strArray, 0, 1, 6, 2, DeleteDistributedSystem());
// Variant 0, up 2. Several rule methods read [t, 2, 0, g] directly when down is 0. CountValue and
// SetupDic reach more of this row.
SortDistributedParams(strArray, 0, 2, 0, 0, PatchDistributedSystem());
SortDistributedParams(strArray, 0, 2, 0, 1, StopDistributedSystem());
SortDistributedParams(strArray, 0, 2, 0, 2, ConcatDistributedSystem());
SortDistributedParams(strArray, 0, 2, 1, 0, PostDistributedSystem());
SortDistributedParams(strArray, 0, 2, 1, 1, CompareDistributedSystem());
SortDistributedParams(strArray, 0, 2, 1, 2, CallDistributedSystem());
SortDistributedParams(strArray, 0, 2, 2, 0, CreateDistributedSystem());
SortDistributedParams(strArray, 0, 2, 2, 1, InterruptDistributedSystem());
SortDistributedParams(strArray, 0, 2, 2, 2, PublishDistributedSystem());
SortDistributedParams(strArray, 0, 2, 3, 0, AddDistributedSystem());
SortDistributedParams(strArray, 0, 2, 3, 1, InsertDistributedSystem());
SortDistributedParams(strArray, 0, 2, 3, 2, CalcDistributedSystem());
SortDistributedParams(strArray, 0, 2, 4, 0, OrderDistributedSystem());
SortDistributedParams(strArray, 0, 2, 4, 1, CancelDistributedSystem());
SortDistributedParams(strArray, 0, 2, 4, 2, CloneDistributedSystem());
SortDistributedParams(strArray, 0, 2, 5, 0, string.Empty);
SortDistributedParams(strArray, 0, 2, 5, 1, string.Empty);
SortDistributedParams(strArray, 0, 2, 5, 2, string.Empty);
SortDistributedParams(strArray, 0, 2, 6, 0, EnableDistributedSystem());
SortDistributedParams(strArray, 0, 2, 6, 1, RestartDistributedSystem());
SortDistributedParams(strArray, 0, 2, 6, 2, AwakeDistributedSystem());
// Variant 0, up 3. SetupDic reads down 0 to 4 directly, and CountValue reads down 0 directly and
// uses down 6 as a pattern that takes an ordinal.
SortDistributedParams(strArray, 0, 3, 0, 0, MoveDistributedSystem());
SortDistributedParams(strArray, 0, 3, 0, 1, ListDistributedSystem());
SortDistributedParams(strArray, 0, 3, 0, 2, DestroyDistributedSystem());
SortDistributedParams(strArray, 0, 3, 1, 0, PopDistributedSystem());
SortDistributedParams(strArray, 0, 3, 1, 1, ExcludeDistributedSystem());
SortDistributedParams(strArray, 0, 3, 1, 2, CustomizeDistributedSystem());
SortDistributedParams(strArray, 0, 3, 2, 0, ViewDistributedSystem());
SortDistributedParams(strArray, 0, 3, 2, 1, InitDistributedSystem());
SortDistributedParams(strArray, 0, 3, 2, 2, FindDistributedSystem());
SortDistributedParams(strArray, 0, 3, 3, 0, UpdateDistributedSystem());
SortDistributedParams(strArray, 0, 3, 3, 1, ValidateDistributedSystem());
SortDistributedParams(strArray, 0, 3, 3, 2, ReflectDistributedSystem());
SortDistributedParams(strArray, 0, 3, 4, 0, ResetDistributedSystem());
SortDistributedParams(strArray, 0, 3, 4, 1, IncludeDistributedSystem());
SortDistributedParams(strArray, 0, 3, 4, 2, QueryDistributedSystem());
SortDistributedParams(strArray, 0, 3, 5, 0, string.Empty);
SortDistributedParams(strArray, 0, 3, 5, 1, string.Empty);
SortDistributedParams(strArray, 0, 3, 5, 2, string.Empty);
SortDistributedParams(strArray, 0, 3, 6, 0, ConnectDistributedSystem());
SortDistributedParams(strArray, 0, 3, 6, 1, TestDistributedSystem());
SortDistributedParams(strArray, 0, 3, 6, 2, DisableDistributedSystem());
// Up 4 is the last row. Rule methods use its cells as patterns for any up count of 4 or more, and
// several use them for smaller up counts as well. For example, DisableValue with up 3 and down 0
// formats [t, 4, 0, g] with 2.
SortDistributedParams(strArray, 0, 4, 0, 0, CollectDistributedSystem());
SortDistributedParams(strArray, 0, 4, 0, 1, FlushDistributedSystem());
SortDistributedParams(strArray, 0, 4, 0, 2, SortDistributedSystem());
SortDistributedParams(strArray, 0, 4, 1, 0, VisitDistributedSystem());
SortDistributedParams(strArray, 0, 4, 1, 1, GetDistributedSystem());
SortDistributedParams(strArray, 0, 4, 1, 2, SearchDistributedSystem());
SortDistributedParams(strArray, 0, 4, 2, 0, SetupDistributedSystem());
SortDistributedParams(strArray, 0, 4, 2, 1, ComputeDistributedSystem());
SortDistributedParams(strArray, 0, 4, 2, 2, PushDistributedSystem());
SortDistributedParams(strArray, 0, 4, 3, 0, RunDistributedSystem());
SortDistributedParams(strArray, 0, 4, 3, 1, FillDistributedSystem());
SortDistributedParams(strArray, 0, 4, 3, 2, PrintDistributedSystem());
SortDistributedParams(strArray, 0, 4, 4, 0, SelectDistributedSystem());
SortDistributedParams(strArray, 0, 4, 4, 1, LogoutDistributedSystem());
SortDistributedParams(strArray, 0, 4, 4, 2, SetDistributedSystem());
SortDistributedParams(strArray, 0, 4, 5, 0, string.Empty);
SortDistributedParams(strArray, 0, 4, 5, 1, string.Empty);
SortDistributedParams(strArray, 0, 4, 5, 2, string.Empty);
// Cells [0, 4, 6, *] are the two-argument patterns used when both counts are past the direct
// cells. DisableValue with up 3 and down 2 formats this cell with 2 and 2.
SortDistributedParams(strArray, 0, 4, 6, 0, StartDistributedSystem());
SortDistributedParams(strArray, 0, 4, 6, 1, ResolveDistributedSystem());
SortDistributedParams(strArray, 0, 4, 6, 2, NewDistributedSystem());
// Variant 1 starts here with the same layout as variant 0: up 0, down 0 is empty, down 5 is filled
// only for up 0, and down 6 and up 4 hold patterns.
SortDistributedParams(strArray, 1, 0, 0, 0, string.Empty);
SortDistributedParams(strArray, 1, 0, 0, 1, string.Empty);
SortDistributedParams(strArray, 1, 0, 0, 2, string.Empty);
SortDistributedParams(strArray, 1, 0, 1, 0, ReadDistributedSystem());
SortDistributedParams(strArray, 1, 0, 1, 1, MapDistributedSystem());
SortDistributedParams(strArray, 1, 0, 1, 2, ManageDistributedSystem());
SortDistributedParams(strArray, 1, 0, 2, 0, RemoveDistributedSystem());
SortDistributedParams(strArray, 1, 0, 2, 1, VerifyDistributedSystem());
SortDistributedParams(strArray, 1, 0, 2, 2, LoginDistributedSystem());
SortDistributedParams(strArray, 1, 0, 3, 0, WriteDistributedSystem());
SortDistributedParams(strArray, 1, 0, 3, 1, CheckDistributedSystem());
SortDistributedParams(strArray, 1, 0, 3, 2, RateDistributedSystem());
SortDistributedParams(strArray, 1, 0, 4, 0, InstantiateDistributedSystem());
SortDistributedParams(strArray, 1, 0, 4, 1, ForgotDistributedSystem());
SortDistributedParams(strArray, 1, 0, 4, 2, CalculateDistributedSystem());
SortDistributedParams(strArray, 1, 0, 5, 0, InvokeDistributedSystem());
SortDistributedParams(strArray, 1, 0, 5, 1, CountDistributedSystem());
SortDistributedParams(strArray, 1, 0, 5, 2, RegisterDistributedSystem());
// Cells [1, 0, 6, *] are the variant-1 one-argument patterns for large down counts with up 0.
SortDistributedParams(strArray, 1, 0, 6, 0, RevertDistributedSystem());
SortDistributedParams(strArray, 1, 0, 6, 1, AssetDistributedRole());
SortDistributedParams(strArray, 1, 0, 6, 2, PrepareDistributedRole());
// Variant 1, up 1. The rule methods pick variant 1 when isVariant is true, through MapValue.
SortDistributedParams(strArray, 1, 1, 0, 0, ChangeDistributedRole());
SortDistributedParams(strArray, 1, 1, 0, 1, DefineDistributedRole());
SortDistributedParams(strArray, 1, 1, 0, 2, DeleteDistributedRole());
SortDistributedParams(strArray, 1, 1, 1, 0, PatchDistributedRole());
SortDistributedParams(strArray, 1, 1, 1, 1, StopDistributedRole());
SortDistributedParams(strArray, 1, 1, 1, 2, ConcatDistributedRole());
SortDistributedParams(strArray, 1, 1, 2, 0, PostDistributedRole());
SortDistributedParams(strArray, 1, 1, 2, 1, CompareDistributedRole());
SortDistributedParams(strArray, 1, 1, 2, 2, CallDistributedRole());
SortDistributedParams(strArray, 1, 1, 3, 0, CreateDistributedRole());
SortDistributedParams(strArray, 1, 1, 3, 1, InterruptDistributedRole());
SortDistributedParams(strArray, 1, 1, 3, 2, PublishDistributedRole());
SortDistributedParams(strArray, 1, 1, 4, 0, AddDistributedRole());
SortDistributedParams(strArray, 1, 1, 4, 1, InsertDistributedRole());
SortDistributedParams(strArray, 1, 1, 4, 2, CalcDistributedRole());
SortDistributedParams(strArray, 1, 1, 5, 0, string.Empty);
SortDistributedParams(strArray, 1, 1, 5, 1, string.Empty);
SortDistributedParams(strArray, 1, 1, 5, 2, string.Empty);
SortDistributedParams(strArray, 1, 1, 6, 0, OrderDistributedRole());
SortDistributedParams(strArray, 1, 1, 6, 1, CancelDistributedRole());
SortDistributedParams(strArray, 1, 1, 6, 2, CloneDistributedRole());
// Variant 1, up 2, in the same down order 0 to 4, then 6.
SortDistributedParams(strArray, 1, 2, 0, 0, EnableDistributedRole());
SortDistributedParams(strArray, 1, 2, 0, 1, RestartDistributedRole());
SortDistributedParams(strArray, 1, 2, 0, 2, AwakeDistributedRole());
SortDistributedParams(strArray, 1, 2, 1, 0, MoveDistributedRole());
SortDistributedParams(strArray, 1, 2, 1, 1, ListDistributedRole());
SortDistributedParams(strArray, 1, 2, 1, 2, DestroyDistributedRole());
SortDistributedParams(strArray, 1, 2, 2, 0, PopDistributedRole());
SortDistributedParams(strArray, 1, 2, 2, 1, ExcludeDistributedRole());
SortDistributedParams(strArray, 1, 2, 2, 2, CustomizeDistributedRole());
SortDistributedParams(strArray, 1, 2, 3, 0, ViewDistributedRole());
SortDistributedParams(strArray, 1, 2, 3, 1, InitDistributedRole());
SortDistributedParams(strArray, 1, 2, 3, 2, FindDistributedRole());
SortDistributedParams(strArray, 1, 2, 4, 0, UpdateDistributedRole());
SortDistributedParams(strArray, 1, 2, 4, 1, ValidateDistributedRole());
SortDistributedParams(strArray, 1, 2, 4, 2, ReflectDistributedRole());
SortDistributedParams(strArray, 1, 2, 5, 0, string.Empty);
SortDistributedParams(strArray, 1, 2, 5, 1, string.Empty);
SortDistributedParams(strArray, 1, 2, 5, 2, string.Empty);
SortDistributedParams(strArray, 1, 2, 6, 0, ResetDistributedRole());
SortDistributedParams(strArray, 1, 2, 6, 1, IncludeDistributedRole());
SortDistributedParams(strArray, 1, 2, 6, 2, QueryDistributedRole());
// Variant 1, up 3.
SortDistributedParams(strArray, 1, 3, 0, 0, ConnectDistributedRole());
SortDistributedParams(strArray, 1, 3, 0, 1, TestDistributedRole());
SortDistributedParams(strArray, 1, 3, 0, 2, DisableDistributedRole());
SortDistributedParams(strArray, 1, 3, 1, 0, CollectDistributedRole());
SortDistributedParams(strArray, 1, 3, 1, 1, FlushDistributedRole());
SortDistributedParams(strArray, 1, 3, 1, 2, SortDistributedRole());
SortDistributedParams(strArray, 1, 3, 2, 0, VisitDistributedRole());
SortDistributedParams(strArray, 1, 3, 2, 1, GetDistributedRole());
SortDistributedParams(strArray, 1, 3, 2, 2, SearchDistributedRole());
SortDistributedParams(strArray, 1, 3, 3, 0, SetupDistributedRole());
SortDistributedParams(strArray, 1, 3, 3, 1, ComputeDistributedRole());
SortDistributedParams(strArray, 1, 3, 3, 2, PushDistributedRole());
SortDistributedParams(strArray, 1, 3, 4, 0, RunDistributedRole());
SortDistributedParams(strArray, 1, 3, 4, 1, FillDistributedRole());
SortDistributedParams(strArray, 1, 3, 4, 2, PrintDistributedRole());
SortDistributedParams(strArray, 1, 3, 5, 0, string.Empty);
SortDistributedParams(strArray, 1, 3, 5, 1, string.Empty);
SortDistributedParams(strArray, 1, 3, 5, 2, string.Empty);
SortDistributedParams(strArray, 1, 3, 6, 0, SelectDistributedRole());
SortDistributedParams(strArray, 1, 3, 6, 1, LogoutDistributedRole());
SortDistributedParams(strArray, 1, 3, 6, 2, SetDistributedRole());
// Variant 1, up 4, the pattern row for variant 1. [1, 4, 6, *] at the end is the two-argument
// pattern.
SortDistributedParams(strArray, 1, 4, 0, 0, StartDistributedRole());
SortDistributedParams(strArray, 1, 4, 0, 1, ResolveDistributedRole());
SortDistributedParams(strArray, 1, 4, 0, 2, NewDistributedRole());
SortDistributedParams(strArray, 1, 4, 1, 0, ReadDistributedRole());
SortDistributedParams(strArray, 1, 4, 1, 1, MapDistributedRole());
SortDistributedParams(strArray, 1, 4, 1, 2, ManageDistributedRole());
SortDistributedParams(strArray, 1, 4, 2, 0, RemoveDistributedRole());
SortDistributedParams(strArray, 1, 4, 2, 1, VerifyDistributedRole());
SortDistributedParams(strArray, 1, 4, 2, 2, LoginDistributedRole());
SortDistributedParams(strArray, 1, 4, 3, 0, WriteDistributedRole());
SortDistributedParams(strArray, 1, 4, 3, 1, CheckDistributedRole());
SortDistributedParams(strArray, 1, 4, 3, 2, RateDistributedRole());
SortDistributedParams(strArray, 1, 4, 4, 0, InstantiateDistributedRole());
SortDistributedParams(strArray, 1, 4, 4, 1, ForgotDistributedRole());
SortDistributedParams(strArray, 1, 4, 4, 2, CalculateDistributedRole());
SortDistributedParams(strArray, 1, 4, 5, 0, string.Empty);
SortDistributedParams(strArray, 1, 4, 5, 1, string.Empty);
SortDistributedParams(strArray, 1, 4, 5, 2, string.Empty);
SortDistributedParams(strArray, 1, 4, 6, 0, InvokeDistributedRole());
SortDistributedParams(strArray, 1, 4, 6, 1, CountDistributedRole());
SortDistributedParams(strArray, 1, 4, 6, 2, RegisterDistributedRole());
// Publishes the finished table in one assignment. The not-related text is cached after this.
eventTokenizer = strArray;
// The not-related text is cached after the table is rebuilt, so GetNotRelatedText follows a language change
// too.
AssetDistributedHelper(RevertDistributedRole());
        }

        /// <summary>
        /// Returns the self term in lower case, or an empty string when either argument is null or
        /// when they are different objects. Both parameters are typed object, so != compares
        /// references; two separate Person instances with the same data return an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatSelf(object person, object other)
        {
            if (person == null || other == null)
            {
                return string.Empty;
            }
            if (person != other)
            {
                return string.Empty;
            }
            // Reads the person's gender from Biology and passes it with the Relationships_Self
            // resource to DefiniteArticleText.Self. The result is then lowercased with the current
            // UI culture, so casing follows that culture's rules.
            return (string)StopDistributedHelper(DeleteDistributedHelper(ChangeDistributedHelper(PrepareDistributedHelper(person)), DefineDistributedHelper()), PatchDistributedHelper());
        }

        /// <summary>
        /// Returns the spouse term for current spouses and a formatted former-spouse term for
        /// previous spouses, lowercased with the current UI culture. It returns an empty string for
        /// null arguments or when other is in neither list. Both arguments are cast to Person, so
        /// other object types throw InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatSpouse(object person, object other)
        {
            if (person == null || other == null)
            {
                return string.Empty;
            }
            // Current spouses are checked first, so someone in both CurrentSpouses and
            // PreviousSpouses gets the plain spouse term.
            if (((Person)person).CurrentSpouses.Contains((Person)other))
            {
                return (string)StopDistributedHelper(ConcatDistributedHelper(), PatchDistributedHelper());
            }
            if (((Person)person).PreviousSpouses.Contains((Person)other))
            {
                // A pattern looked up by id is formatted with the Former resource as argument 0
                // and the SpousePartner resource as argument 1, and the whole result is then
                // lowercased.
                return (string)StopDistributedHelper(CallDistributedHelper(PostDistributedHelper(29816), CompareDistributedHelper(), ConcatDistributedHelper()), PatchDistributedHelper());
            }
            return string.Empty;
        }

        /// <summary>
        /// Chooses one of four CRCounts, turns its C and R counts into a term through RateValue,
        /// and may add a prefix and a suffix. Rule order: the half-sibling case first, then info;
        /// result, state and fallback are tried only when the culture name matches. A rule that is
        /// not measured leads to an empty string for spouses or the not-related text for everyone
        /// else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatRelationship(CRCounts info, CRCounts result, CRCounts state, CRCounts fallback, object person, object relative)
        {
            if (person == null || relative == null)
            {
                return string.Empty;
            }

            // Stays at the default value when none of the four inputs is chosen below. The
            // not-measured check then decides the result.
            CRCounts rule = default(CRCounts);
            // True when the current UI culture name contains, by ordinal comparison, a value
            // looked up by id. Only then are result, state and fallback considered.
            bool matchesCulture = InterruptDistributedHelper(CreateDistributedHelper(PatchDistributedHelper()), PostDistributedHelper(38102));
            bool withPrefix = false;
            bool withSuffix = false;

            // Counts C 1 and R 0 together with membership in HalfSiblings give a half-sibling term
            // straight away, before any rule selection or prefix and suffix handling.
            if (info.C == 1 && info.R == 0 && ((Person)person).HalfSiblings.Contains((Person)relative))
            {
                // The gendered word follows person's gender, not relative's. Male gives the
                // half-brother resource, Female the half-sister resource, and any other value the
                // neutral half-sibling resource.
                Gender gender = ChangeDistributedHelper(PrepareDistributedHelper(person));
                if (gender == Gender.Male)
                {
                    return (string)AddDistributedHelper();
                }
                if (gender != Gender.Female)
                {
                    return (string)InsertDistributedHelper();
                }
                return (string)PublishDistributedHelper();
            }

            // A measured info always wins. When the culture name does not match, info is also used
            // even if it is not measured, which then leads to the not-measured branch below.
            if (info.ShouldBeMeasured() || !matchesCulture)
            {
                rule = info;
            }
            else if (result.ShouldBeMeasured() && !state.ShouldBeMeasured())
            {
                // Result is chosen only while state is not measured; a measured state takes the
                // next branch even when result is also measured. This choice adds only the suffix.
                rule = result;
                withSuffix = true;
            }
            else if (state.ShouldBeMeasured())
            {
                // State adds only the prefix.
                rule = state;
                withPrefix = true;
            }
            else if (fallback.ShouldBeMeasured())
            {
                // Fallback is the last choice and adds both the prefix and the suffix.
                rule = fallback;
                withPrefix = true;
                withSuffix = true;
            }

            // Reached when the chosen rule, or the default one, is not measured.
            if (!rule.ShouldBeMeasured())
            {
                // A spouse with no measured blood rule gets an empty string rather than the
                // not-related text, which leaves spouse wording to FormatSpouse.
                if (((Person)person).Spouses.Contains((Person)relative))
                {
                    return string.Empty;
                }
                // Reads the resource afresh instead of the cached clientTokenizer, so the value is
                // the resource's current text.
                return (string)RevertDistributedRole();
            }

            // C is passed as up and R as down. The relative's gender is passed as otherGender and
            // the person's gender as gender, and gender is what the rule methods turn into the
            // table's gender index. rule.CalcDic() selects variant 1 when true.
            string text = (string)CalcDistributedHelper(rule.C, rule.R, ChangeDistributedHelper(PrepareDistributedHelper(relative)), ChangeDistributedHelper(PrepareDistributedHelper(person)), rule.CalcDic());
            // When the Relationships_Concat resource equals a value looked up by id, the bare term
            // is returned and the prefix and suffix flags are ignored.
            if (CancelDistributedHelper(OrderDistributedHelper(), PostDistributedHelper(148438)))
            {
                return text;
            }

            // Both extra pieces are values looked up by id. Unused pieces become empty strings, so
            // string.Concat adds nothing for them.
            string suffix = withSuffix ? (string)PostDistributedHelper(148450) : string.Empty;
            string prefix = withPrefix ? (string)PostDistributedHelper(148478) : string.Empty;
            // Joins the pieces in prefix, term, suffix order. For example, a chosen result rule
            // with an unmeasured state sets only withSuffix, giving the term followed by the
            // suffix text.
            return (string)CloneDistributedHelper(prefix, text, suffix);
        }

        /// <summary>
        /// Returns the connecting word that goes with a relationship term, either the Definitive_Of
        /// or the Definitive_To resource. It returns an empty string only when either argument is
        /// null. Rule selection mirrors FormatRelationship without prefix or suffix flags, and it
        /// matters here only through rule.CalcDic() at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetConnector(CRCounts info, CRCounts result, CRCounts state, CRCounts fallback, object person, object relative)
        {
            if (person == null || relative == null)
            {
                return string.Empty;
            }

            CRCounts rule = default(CRCounts);
            // Same culture check as in FormatRelationship. It decides whether result, state and
            // fallback are considered.
            bool matchesCulture = InterruptDistributedHelper(CreateDistributedHelper(PatchDistributedHelper()), PostDistributedHelper(38102));

            // The half-sibling case, with C 1 and R 0, always gets the Definitive_Of resource.
            if (info.C == 1 && info.R == 0 && ((Person)person).HalfSiblings.Contains((Person)relative))
            {
                return (string)EnableDistributedHelper();
            }

            // Same priority as FormatRelationship: info, then result while state is not measured,
            // then state, then fallback. If none applies, rule stays at its default value.
            if (info.ShouldBeMeasured() || !matchesCulture)
            {
                rule = info;
            }
            else if (result.ShouldBeMeasured() && !state.ShouldBeMeasured())
            {
                rule = result;
            }
            else if (state.ShouldBeMeasured())
            {
                rule = state;
            }
            else if (fallback.ShouldBeMeasured())
            {
                rule = fallback;
            }

            string cultureName = (string)CreateDistributedHelper(PatchDistributedHelper());
            // Definitive_To is returned only when the culture name equals the value looked up by
            // id 38366 and rule.CalcDic() is false; every other combination gives Definitive_Of.
            if (!CancelDistributedHelper(cultureName, PostDistributedHelper(38366)) || rule.CalcDic())
            {
                return (string)EnableDistributedHelper();
            }
            return (string)RestartDistributedHelper();
        }

        /// <summary>
        /// Chooses the rule method for the current UI culture and returns its term. The switch
        /// looks at the name's hash first and then confirms with an exact ordinal comparison.
        /// Eighteen hash cases lead to seven rule methods, and eight of those cases go to
        /// DisableValue. A name with no case, or a hash match whose name differs, falls to the
        /// generic pattern at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RateValue(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            // Name is both hashed for the switch and compared in each case. Two cultures with
            // different names therefore never share a branch, even if their hashes are equal.
            string cultureName = (string)CreateDistributedHelper(PatchDistributedHelper());
            // Hashes the name with StringHasher.ComputeStringHash. The case labels must be hashes
            // produced by that same function, or no case matches.
            switch (AwakeDistributedHelper(cultureName))
            {
                // Cases are ordered by hash value, not by rule method. Each one calls one of the
                // helper wrappers, which forward to CountValue, DisableValue, RevertValue,
                // CloneValue, ComputeValue, OrderDic or SetupDic.
                case 376747596u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148590)))
                    {
                        return (string)ListDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 637978675u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148492)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 688776277u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148674)))
                    {
                        return (string)ExcludeDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 1137391956u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148534)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 1434653370u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148506)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 1651338786u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(38132)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 1664981344u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148646)))
                    {
                        return (string)ExcludeDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 1969244152u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148660)))
                    {
                        return (string)ExcludeDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 2194893224u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(38160)))
                    {
                        return (string)CustomizeDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 2196609786u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148520)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 2570315020u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148618)))
                    {
                        return (string)DestroyDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 2698194840u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148562)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 2723579257u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148604)))
                    {
                        return (string)DestroyDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                // Id 38366 is also the one GetConnector compares against, so the culture sent to
                // ComputeValue is the only one that can get Definitive_To there.
                case 2798045916u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(38366)))
                    {
                        return (string)PopDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 3408057608u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(38146)))
                    {
                        return (string)ViewDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 3754111534u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148548)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 4097372539u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148632)))
                    {
                        return (string)DestroyDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
                case 4272085775u:
                    if (CancelDistributedHelper(cultureName, PostDistributedHelper(148576)))
                    {
                        return (string)MoveDistributedHelper(up, down, otherGender, gender, isVariant);
                    }
                    break;
            }
            // Generic result for any other culture: a pattern looked up by id, formatted with up,
            // down, and one of two values looked up by id depending on isVariant. The table is not
            // read here.
            return (string)InitDistributedHelper(PostDistributedHelper(148688), up, down, isVariant ? PostDistributedHelper(45736) : PostDistributedHelper(73136));
        }

        /// <summary>
        /// Maps isVariant to the table's first index: false gives 0, true gives 1. Index 1 holds
        /// the second set of resources filled in QueryValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int MapValue(bool isVariant)
        {
            if (!isVariant)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Maps gender to the table's last index. Male gives 1, Female gives 0, and any other value
        /// gives 2, so every input yields an index in the 0 to 2 range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int ForgotValue(Gender gender)
        {
            if (gender == Gender.Male)
            {
                return 1;
            }
            if (gender == Gender.Female)
            {
                return 0;
            }
            return 2;
        }

        /// <summary>
        /// Rule set that puts generation words into the patterns. Small counts read cells directly,
        /// up 0 or 1 with large down counts use a down-6 pattern with a number, and the remaining
        /// cases use row 4 patterns. The counts are expected to be non-negative, since a negative
        /// value that passes the first test indexes the table out of range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CloneValue(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            int genderIndex = FindDistributedHelper(gender);
            int tableIndex = UpdateDistributedHelper(isVariant);
            // Direct cells cover up 0 to 1 with down 0 to 3. For example, up 1 and down 2 returns
            // [t, 1, 2, g] unchanged; up 0 and down 0 returns the empty cell.
            if (up < 2 && down < 4)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // Up 2 with down 0 is the one direct cell used from row 2.
            if (up == 2 && down == 0)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // Formats [t, 0, 6, g] with down minus 2. For example, down 5 gives the number 3,
            // formatted with the current UI culture.
            if (up == 0 && down >= 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 2 });
            }
            // Formats [t, 1, 6, g] with down minus 1. For example, down 4 gives 3.
            if (up == 1 && down >= 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 1 });
            }
            // Ancestors beyond the grandparent level use the row 4 template with a generation
            // word. Example: up 3 passes FormatOrdinal(2).
            if (down == 0)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { Telvozo.Watchers.OrdinalFormatter.FormatOrdinal(up - 1, Gender.Unknown) });
            }
            // Both counts are words here. FormatOrdinal gets up minus 1, and FormatOrdinalText gets down
            // unchanged.
            return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, 6, genderIndex), new object[] { Telvozo.Watchers.OrdinalFormatter.FormatOrdinal(up - 1, Gender.Unknown), ResetDistributedHelper(down) });
        }

        /// <summary>
        /// Rule set used by eight culture cases. It has the same direct cells and down-6 patterns
        /// as CloneValue, but passes plain numbers to the row 4 patterns instead of ordinal words.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DisableValue(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            int genderIndex = FindDistributedHelper(gender);
            int tableIndex = UpdateDistributedHelper(isVariant);
            // Direct lookup for up 0 to 1 with down 0 to 3, plus up 2 with down 0 on the next
            // test.
            if (up < 2 && down < 4)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            if (up == 2 && down == 0)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // For example, up 0 and down 6 formats [t, 0, 6, g] with 4.
            if (up == 0 && down >= 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 2 });
            }
            // For example, up 1 and down 5 formats [t, 1, 6, g] with 4.
            if (up == 1 && down >= 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 1 });
            }
            // Reached with up 3 or more when down is 0. For example, up 3 formats [t, 4, 0, g]
            // with 2.
            if (down == 0)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up - 1 });
            }
            // Every other case, including up 2 with down 1, uses the two-argument pattern. For
            // example, up 2 and down 1 passes 1 and 1; up 3 and down 2 passes 2 and 2.
            return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, 6, genderIndex), new object[] { up - 1, down });
        }

        /// <summary>
        /// Rule set sent a single culture case. It reads direct cells for up 0 to 1 with down 0 to
        /// 3 and for up 2 to 3 with down 0. Up 2 to 3 with larger down counts use their own row's
        /// down-6 pattern with an ordinal, and up 4 or more uses row 4 with up minus 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CountValue(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            int genderIndex = FindDistributedHelper(gender);
            int tableIndex = UpdateDistributedHelper(isVariant);
            // For example, up 0 and down 3 returns [t, 0, 3, g].
            if (up < 2 && down < 4)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // Covers up 2 and 3 with down 0. Up 2 or 3 with down 1 or more does not use the direct
            // cells and goes to the ordinal pattern further down.
            if (up >= 2 && up < 4 && down == 0)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // Only down 4 or more reaches here with up 0. For example, down 4 formats [t, 0, 6, g]
            // with 2.
            if (up == 0)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 2 });
            }
            // Only down 4 or more reaches here with up 1. For example, down 5 formats [t, 1, 6, g]
            // with 4.
            if (up == 1)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 1 });
            }
            // Up is 2 or 3 here. For example, up 3 and down 2 formats [t, 3, 6, g] with
            // FormatOrdinal(2, Gender.Unknown).
            if (up < 4 && down >= 1)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { Telvozo.Watchers.OrdinalFormatter.FormatOrdinal(down, Gender.Unknown) });
            }
            // Up is 4 or more. For example, up 5 and down 0 formats [t, 4, 0, g] with 3.
            if (down == 0)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up - 2 });
            }
            // Up 4 or more with down 1 or more. For example, up 4 and down 1 passes 2 and
            // FormatOrdinal(1, Gender.Unknown).
            return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, 6, genderIndex), new object[] { up - 2, Telvozo.Watchers.OrdinalFormatter.FormatOrdinal(down, Gender.Unknown) });
        }

        /// <summary>
        /// Rule set sent the culture whose id GetConnector also checks. It offsets down by one more
        /// than DisableValue for up 0 and 1, and it reads row 4 at down 0 and down 1 before the
        /// two-argument pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ComputeValue(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            int genderIndex = FindDistributedHelper(gender);
            int tableIndex = UpdateDistributedHelper(isVariant);
            if (up < 2 && down < 4)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            if (up == 2 && down == 0)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // For example, down 4 formats [t, 0, 6, g] with 1, and down 6 with 3.
            if (up == 0 && down >= 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 3 });
            }
            // For example, up 1 and down 4 formats [t, 1, 6, g] with 2.
            if (up == 1 && down >= 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 2 });
            }
            // Up 2 or more with down 0 or 1, apart from up 2 with down 0. For example, up 3 and
            // down 1 formats [t, 4, 1, g] with 2.
            if (down == 0 || down == 1)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up - 1 });
            }
            // For example, up 2 and down 2 passes 1 and 2 to [t, 4, 6, g].
            return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, 6, genderIndex), new object[] { up - 1, down });
        }

        /// <summary>
        /// Rule set used by three culture cases. Up 0 uses the down-6 pattern for large down
        /// counts, but up 1 with a large down count goes to the row 4 two-argument pattern. The
        /// arguments there are up itself and down minus 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RevertValue(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            int genderIndex = FindDistributedHelper(gender);
            int tableIndex = UpdateDistributedHelper(isVariant);
            if (up < 2 && down < 4)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            if (up == 2 && down == 0)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // For example, down 5 formats [t, 0, 6, g] with 3.
            if (up == 0 && down >= 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 2 });
            }
            // Up 3 or more with down 0. For example, up 3 formats [t, 4, 0, g] with 2.
            if (down == 0)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up - 1 });
            }
            // Here up itself is passed, not up minus 1. For example, up 2 and down 1 formats [t,
            // 4, 1, g] with 2.
            if (down == 1)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up });
            }
            // Also reached by up 1 with down 4 or more. For example, up 1 and down 5 passes 1 and
            // 4; up 2 and down 3 passes 2 and 2.
            return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, 6, genderIndex), new object[] { up, down - 1 });
        }

        /// <summary>
        /// Rule set sent a single culture case. It matches RevertValue but also reads [t, 0, 4, g]
        /// directly and starts the up-0 pattern at down 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string OrderDic(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            int genderIndex = FindDistributedHelper(gender);
            int tableIndex = UpdateDistributedHelper(isVariant);
            if (up < 2 && down < 4)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // The direct cell for up 0 with down 4. Other rule sets format the down-6 pattern at
            // this point.
            if (up == 0 && down == 4)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            if (up == 2 && down == 0)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // For example, down 5 formats [t, 0, 6, g] with 3.
            if (up == 0 && down >= 5)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 2 });
            }
            // For example, up 4 and down 0 formats [t, 4, 0, g] with 3.
            if (down == 0)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up - 1 });
            }
            // For example, up 3 and down 1 formats [t, 4, 1, g] with 3.
            if (down == 1)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up });
            }
            // Also covers up 1 with down 4 or more. For example, up 1 and down 4 passes 1 and 3.
            return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, 6, genderIndex), new object[] { up, down - 1 });
        }

        /// <summary>
        /// Rule set sent a single culture case, with the widest direct range: up 0 to 3 with down 0
        /// to 4, plus up 0 with down 5. Rows up 1 to 3 use their own down-6 pattern with down
        /// unchanged, and up 4 or more uses row 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SetupDic(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            int genderIndex = FindDistributedHelper(gender);
            int tableIndex = UpdateDistributedHelper(isVariant);
            // For example, up 3 and down 4 returns [t, 3, 4, g]. Up 4 is excluded, so row 4 cells
            // are never returned unformatted here.
            if (up < 4 && down < 5)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // Reads the down-5 cell, which is filled only for up 0.
            if (up == 0 && down == 5)
            {
                return (string)ValidateDistributedHelper(eventTokenizer, tableIndex, up, down, genderIndex);
            }
            // Down is 6 or more here. For example, down 7 formats [t, 0, 6, g] with 6.
            if (up == 0)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down - 1 });
            }
            // Up 1 to 3 with down 5 or more. For example, up 2 and down 6 formats [t, 2, 6, g]
            // with 6.
            if (up < 4)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, up, 6, genderIndex), new object[] { down });
            }
            // Up 4 or more with down 0 to 4. For example, up 5 and down 2 formats [t, 4, 2, g]
            // with 4.
            if (down < 5)
            {
                return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, down, genderIndex), new object[] { up - 1 });
            }
            // For example, up 4 and down 7 passes 3 and 7 to [t, 4, 6, g].
            return (string)ReflectDistributedHelper(PatchDistributedHelper(), ValidateDistributedHelper(eventTokenizer, tableIndex, 4, 6, genderIndex), new object[] { up - 1, down });
        }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Runs the same stub call as the static constructor and passes the new instance to
        /// IncludeDistributedHelper. All formatting members are static, so an instance carries no
        /// state of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelationshipTermFormatter()
        {
            DisableDistributedParams();
            IncludeDistributedHelper(this);
        }

        /// <summary>
        /// Has an empty body, so a call to it has no effect.
        /// </summary>
        internal static void IncludeDistributedHelper(object instance)
        {
        }

        #endregion

        /// <summary>
        /// Called first by both constructors. It only forwards to
        /// ContextPublisherStub.VerifyFailureUtils.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableDistributedParams()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        /// <summary>
        /// Builds and publishes a new table and not-related text. It is used by the static
        /// constructor and by the language-change handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectDistributedParams()
        {
            QueryValue();
        }
        /// <summary>
        /// Casts its argument to EventHandler and adds it to LanguageChanged. Each call adds
        /// another subscription; in the code shown it is called once, from the static constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushDistributedParams(object a)
        {
            LocalizationManager.LanguageChanged += (EventHandler)a;
        }
        /// <summary>
        /// Returns true, whatever the state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectDistributedParams()
        {
            return true;
        }
        /// <summary>
        /// Returns false, whatever the state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestDistributedParams()
        {
            return false;
        }
        /// <summary>
        /// This getter and the seventeen after it supply variant 0, up 0, down 1 to 6, three per
        /// down index in gender order 0, 1, 2. Each reads its resource property when QueryValue
        /// runs, so a rebuild takes what the property returns at that moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NFA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NMA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NXA;
        }
        /// <summary>
        /// From here to DeleteDistributedSystem the getters supply variant 0, up 1: down 0 to 4,
        /// then down 6. The last three are the pattern cells.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifyDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertDistributedParams()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NFA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NMA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NXA;
        }
        /// <summary>
        /// From here to AwakeDistributedSystem the getters supply variant 0, up 2: down 0 to 4,
        /// then the down-6 pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NFA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NMA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NXA;
        }
        /// <summary>
        /// From here to DisableDistributedSystem the getters supply variant 0, up 3, in the same
        /// down order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ViewDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NFA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NMA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NXA;
        }
        /// <summary>
        /// From here to NewDistributedSystem the getters supply variant 0, up 4. The rule methods
        /// use these cells as patterns for large up counts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4FA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4MA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4XA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNFA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNMA;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNXA;
        }
        /// <summary>
        /// From here to PrepareDistributedRole the getters supply variant 1, up 0: down 1 to 5
        /// direct cells and the down-6 pattern last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifyDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertDistributedSystem()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NFD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NMD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NXD;
        }
        /// <summary>
        /// From here to CloneDistributedRole the getters supply variant 1, up 1: down 0 to 4, then
        /// down 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NFD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NMD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NXD;
        }
        /// <summary>
        /// From here to QueryDistributedRole the getters supply variant 1, up 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ViewDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NFD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NMD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NXD;
        }
        /// <summary>
        /// From here to SetDistributedRole the getters supply variant 1, up 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NFD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NMD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NXD;
        }
        /// <summary>
        /// From here to RegisterDistributedRole the getters supply variant 1, up 4. The last three
        /// are the variant-1 two-argument patterns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifyDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4FD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4MD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4XD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNFD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNMD;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNXD;
        }
        /// <summary>
        /// Not-related text. It is read during each build for the cache, and again directly by
        /// FormatRelationship when no measured rule is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertDistributedRole()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.RelationshipCalculator_NotRelated;
        }
        /// <summary>
        /// Forwards to InitDic, which casts the value to string and caches it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetDistributedHelper(object a)
        {
            InitDic(a);
        }
        /// <summary>
        /// Casts to Person and returns its Biology. A non-Person argument throws
        /// InvalidCastException; the callers pass the person or relative they were given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedHelper(object a)
        {
            return ((Person)a).Biology;
        }
        /// <summary>
        /// Casts to Biology and returns its Gender. The result feeds ForgotValue's index mapping
        /// and the half-sibling choice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Gender ChangeDistributedHelper(object a)
        {
            return ((Biology)a).Gender;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_Self;
        }
        /// <summary>
        /// Passes the gender and the self resource to DefiniteArticleText.Self and returns its
        /// result unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedHelper(Gender g, object a)
        {
            return global::MyFamilyTree.Licensing.DefiniteArticleText.Self(g, a);
        }
        /// <summary>
        /// Current UI culture from LocalizationManager. Callers cast it to CultureInfo or
        /// IFormatProvider, so it must be a CultureInfo for lowercasing, Name and formatting to
        /// work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchDistributedHelper()
        {
            return LocalizationManager.CurrentUICulture;
        }
        /// <summary>
        /// Lowercases with the given culture's casing rules. A null string throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopDistributedHelper(object a, object b)
        {
            return ((string)a).ToLower((System.Globalization.CultureInfo)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.SpousePartner;
        }
        /// <summary>
        /// Forwards the id to CustomerCustomer.DeleteGenericInitializer and returns its result as
        /// object. Callers cast the result to string or compare it as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostDistributedHelper(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Former;
        }
        /// <summary>
        /// string.Format with two arguments, used for the former-spouse text. The pattern's
        /// placeholders {0} and {1} receive b and c.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallDistributedHelper(object a, object b, object c)
        {
            return string.Format((string)a, b, c);
        }
        /// <summary>
        /// Returns CultureInfo.Name, which RateValue hashes and GetConnector and FormatRelationship
        /// compare against.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDistributedHelper(object a)
        {
            return ((System.Globalization.CultureInfo)a).Name;
        }
        /// <summary>
        /// Ordinal, case-sensitive substring test, as string.Contains(string) is. A null value for
        /// a throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InterruptDistributedHelper(object a, object b)
        {
            return ((string)a).Contains((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfSister;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfBrother;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfSibling;
        }
        /// <summary>
        /// Entry from FormatRelationship into RateValue. The arguments are passed through
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return RateValue(up, down, otherGender, gender, isVariant);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_Concat;
        }
        /// <summary>
        /// Ordinal value equality via string ==. Two nulls are equal and a null never equals a
        /// non-null string, so no exception is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CancelDistributedHelper(object a, object b)
        {
            return (string)a == (string)b;
        }
        /// <summary>
        /// string.Concat treats null pieces as empty, so missing prefix or suffix values add
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneDistributedHelper(object a, object b, object c)
        {
            return string.Concat((string)a, (string)b, (string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_Of;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartDistributedHelper()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To;
        }
        /// <summary>
        /// Hash used by RateValue's switch. Its case labels depend on this exact function.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint AwakeDistributedHelper(object a)
        {
            return StringHasher.ComputeStringHash((string)a);
        }
        /// <summary>
        /// The wrappers from here down to ViewDistributedHelper each forward to one rule method
        /// unchanged: Move to DisableValue, List to CountValue, Destroy to CloneValue, Pop to
        /// ComputeValue, Exclude to RevertValue, Customize to OrderDic and View to SetupDic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return DisableValue(up, down, otherGender, gender, isVariant);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return CountValue(up, down, otherGender, gender, isVariant);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return CloneValue(up, down, otherGender, gender, isVariant);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return ComputeValue(up, down, otherGender, gender, isVariant);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return RevertValue(up, down, otherGender, gender, isVariant);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return OrderDic(up, down, otherGender, gender, isVariant);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ViewDistributedHelper(int up, int down, Gender otherGender, Gender gender, bool isVariant)
        {
            return SetupDic(up, down, otherGender, gender, isVariant);
        }
        /// <summary>
        /// string.Format with three arguments, used for RateValue's generic result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedHelper(object a, object b, object c, object d)
        {
            return string.Format((string)a, b, c, d);
        }
        /// <summary>
        /// Gender to index 0 to 2 via ForgotValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FindDistributedHelper(Gender gender)
        {
            return ForgotValue(gender);
        }
        /// <summary>
        /// isVariant to index 0 or 1 via MapValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int UpdateDistributedHelper(bool isVariant)
        {
            return MapValue(isVariant);
        }
        /// <summary>
        /// Formats a table pattern with the culture as provider, so numeric arguments follow that
        /// culture's number formatting. The pattern needs as many placeholders as the array has
        /// items, or string.Format throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedHelper(object a, object b, object c)
        {
            return string.Format((System.IFormatProvider)a, (string)b, (object[])c);
        }
        /// <summary>
        /// Forwards to OrdinalFormatter.FormatOrdinalText. CloneValue uses the result as the second
        /// argument of the two-argument pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedHelper(int value)
        {
            return Telvozo.Watchers.OrdinalFormatter.FormatOrdinalText(value);
        }
        /// <summary>
        /// Writes one cell in [variant, up, down, gender] order. Any index outside [2, 5, 7, 3]
        /// throws IndexOutOfRangeException, and a non-string value throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortDistributedParams(object a, int variant, int up, int down, int gender, object value)
        {
            ((string[,,,])a)[variant, up, down, gender] = (string)value;
        }
        /// <summary>
        /// Reads one cell in the same index order as SortDistributedParams. Empty cells return an
        /// empty string, and a negative or too-large count throws IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedHelper(object a, int variant, int up, int down, int gender)
        {
            return ((string[,,,])a)[variant, up, down, gender];
        }
    }
}
