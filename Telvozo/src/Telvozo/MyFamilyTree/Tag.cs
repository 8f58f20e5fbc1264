// Stand-in for the obfuscator's hidden-string constants read by PropertyMapHelper (the markers
// stripped from text values and the true and false words). The real texts are not part of the
// tree: each constant holds the stable placeholder "s" + its number.
namespace Telvozo.MyFamilyTree
{
    internal static class Tag
    {
        internal const string s16030 = "s16030";
        internal const string s29386 = "s29386";
        internal const string s29394 = "s29394";
        internal const string s29398 = "s29398";
        internal const string s29402 = "s29402";
        internal const string s29406 = "s29406";
        internal const string s29410 = "s29410";
        internal const string s29416 = "s29416";
        internal const string s29420 = "s29420";
        internal const string s29424 = "s29424";
        internal const string s29428 = "s29428";
        internal const string p29746 = "s29746";
        internal const string t44332 = "s44332";
        internal const string ti46 = "s46";
    }
}
