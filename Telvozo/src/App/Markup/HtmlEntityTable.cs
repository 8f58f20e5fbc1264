/*
 * Holds fixed lookup data for markup handling: several string lists, a set of tag-pairing rules
 * and a map from entity names to single characters. Every string comes from StringTable.cwao by
 * numeric id, either directly or through ResolveString. The static constructor builds all of this
 * once, and the internal Run… methods can rebuild a list by assigning a new one. Callers test
 * membership through the IsIn… methods and check whether a tag and a name may pair through
 * MatchesTagRule. ContainsInEntityMap and GetEntityChar turn entity names into characters, with
 * '\0' for unknown names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Localization3;

namespace App.Markup
{
    /// <summary>
    /// The class is internal and can be instantiated, yet every data member is static, so instances
    /// carry no state of their own and only the static members answer queries.
    /// </summary>
    internal class HtmlEntityTable
    {
        /// <summary>
        /// IsInPrimaryNames checks this list with exact, case-sensitive List.Contains. Two of its
        /// ids, 17820 and 17856, are also keys of the entity map.
        /// </summary>
        private static List<string> primaryNames;
        /// <summary>
        /// IsInSecondaryNames checks this list directly. ContainsNameFallback checks it indirectly,
        /// and MatchesTagRule uses that as an extra condition in four of its cases.
        /// </summary>
        private static List<string> secondaryNames;
        /// <summary>
        /// Holds a single entry, built from the same id (19872) that MatchesTagRule compares the
        /// tag against in its containerTags case.
        /// </summary>
        private static List<string> tertiaryNames;
        /// <summary>
        /// The input is lower-cased before it is compared with these entries, but the entries
        /// themselves are not, so an entry containing upper-case letters can never match.
        /// </summary>
        private static List<string> lowercaseNames;
        /// <summary>
        /// From containerTags through longhandTags, each field is the name list for exactly one
        /// MatchesTagRule case. InitTagRules fills them all.
        /// </summary>
        private static List<string> containerTags;
        private static List<string> lineTags;
        private static List<string> blankLineTags;
        private static List<string> openingLineTags;
        private static List<string> shortTags;
        private static List<string> newLineTags;
        private static List<string> sameLineTags;
        private static List<string> singleLineTags;
        private static List<string> spacedTags;
        private static List<string> longhandTags;
        /// <summary>
        /// Stays null until InitEntityMap has added every pair, because the local table is only
        /// published at the end. Every read casts it back to Hashtable.
        /// </summary>
        private static Object entityMap; // Hashtable of HTML named entities
        private static object instance;

        /// <summary>
        /// Runs once, before any static member is used or any instance is built. InitRuntime comes
        /// first, so the Bootstrapper call happens before any StringTable lookup. The later steps
        /// fill separate fields without reading each other, so their relative order does not change
        /// the result. If any step throws, the type fails with TypeInitializationException and
        /// stays unusable for the rest of the process.
        /// </summary>
        static HtmlEntityTable()
        {
            InitRuntime();
            RunPrimaryInit();
            RunSecondaryInit();
            InitTertiaryNames();
            RunPairInit();
            RunRuleInit();
            InitEntityMap();
        }

        /// <summary>
        /// Lower-cases the input with the invariant culture before the lookup. A null input throws
        /// NullReferenceException inside ToLowerKey, and a non-string input throws
        /// InvalidCastException.
        /// </summary>
        internal static bool IsInLowercaseList(Object name)
        {
            return lowercaseNames.Contains((string)(ToLowerKey(name)));
        }

        /// <summary>
        /// Exact, case-sensitive membership test. A null input passes the cast, and Contains then
        /// returns false unless the list holds a null entry. A non-string input throws
        /// InvalidCastException.
        /// </summary>
        internal static bool IsInSecondaryNames(Object name)
        {
            return secondaryNames.Contains((string)name);
        }

        /// <summary>
        /// Same contract as IsInSecondaryNames, but checked against primaryNames.
        /// </summary>
        internal static bool IsInPrimaryNames(Object name)
        {
            return primaryNames.Contains((string)name);
        }

        /// <summary>
        /// Same contract as IsInSecondaryNames, but checked against the one-entry tertiaryNames
        /// list.
        /// </summary>
        internal static bool IsInTertiaryNames(Object name)
        {
            return tertiaryNames.Contains((string)name);
        }

        /// <summary>
        /// The tag's hash picks at most one case. That case then confirms the tag by exact string
        /// equality, because different strings can share a hash, and tests the name against the
        /// tag's own list. Example: a tag that reaches the case comparing it with id 29006 is
        /// checked against lineTags, so the name must be the string for 29006 or 29014. Through
        /// ContainsNameFallback it must also be in secondaryNames, which holds both.
        /// </summary>
        internal static bool MatchesTagRule(Object tag, Object name)
        {
            // HashOf casts the tag to string, so a non-string tag throws InvalidCastException here
            // before any case is tried.
            switch (HashOf(tag))
            {
                case 150307336u:
                    // The conditions are chained with &&, so containerTags is only searched after
                    // the tag has matched. secondaryNames is only searched after the name has been
                    // found in containerTags.
                    return AreEqualStrings(tag, ResolveString(19872)) && containerTags.Contains((string)name) && ContainsNameFallback(name);
                case 1027948613u:
                    return AreEqualStrings(tag, ResolveString(19924)) && newLineTags.Contains((string)name);
                case 1077001542u:
                    return AreEqualStrings(tag, ResolveString(18210)) && openingLineTags.Contains((string)name);
                case 1095059089u:
                    return AreEqualStrings(tag, ResolveString(29050)) && spacedTags.Contains((string)name);
                case 1195724803u:
                    return AreEqualStrings(tag, ResolveString(19916)) && longhandTags.Contains((string)name);
                case 1293727493u:
                    // cwao and ResolveString take the same id in these cases. ResolveString only
                    // forwards to cwao and returns the result typed as object, which
                    // AreEqualStrings casts back to string.
                    return AreEqualStrings(tag, StringTable.cwao(29014)) && blankLineTags.Contains((string)name) && ContainsNameFallback(name);
                case 1562169397u:
                    return AreEqualStrings(tag, ResolveString(29006)) && lineTags.Contains((string)name) && ContainsNameFallback(name);
                case 2340213611u:
                    return AreEqualStrings(tag, StringTable.cwao(19902)) && shortTags.Contains((string)name);
                case 2853211801u:
                    return AreEqualStrings(tag, ResolveString(29036)) && singleLineTags.Contains((string)name);
                case 3216274459u:
                    return AreEqualStrings(tag, StringTable.cwao(29022)) && sameLineTags.Contains((string)name);
                // The only case without a per-tag list: here the name just has to be in
                // secondaryNames.
                case 4111221743u:
                    return AreEqualStrings(tag, StringTable.cwao(18108)) && ContainsNameFallback(name);
                // Tags whose hash matches no case end here. A tag that shares a case's hash but
                // fails that case's string check is rejected inside the case, also with false.
                default:
                    return false;
            }
        }

        // Returns true if the name is a known HTML entity.
        internal static bool ContainsInEntityMap(Object name)
        {
            // Hashtable compares keys with the key's own Equals, so for string keys this match is
            // exact and case-sensitive. A null name makes Hashtable.Contains throw
            // ArgumentNullException.
            return ((Hashtable)entityMap).Contains(name);
        }

        // Returns the character for an HTML entity name, or '\0' if unknown.
        internal static char GetEntityChar(Object name)
        {
            // The key is looked up twice, once to test and once to fetch. This is needed because
            // the Hashtable indexer returns null for a missing key, and unboxing that null to char
            // would throw NullReferenceException.
            if (((Hashtable)entityMap).Contains(name))
            {
                // InitEntityMap stored every value as a boxed char, so this unboxing cast matches
                // the stored type. A value of any other type would throw InvalidCastException
                // here.
                return (char)HashtableGet(entityMap, name);
            }
            // '\0' is an unambiguous not-found marker because no stored value is zero; the
            // smallest stored code is 34.
            return '\0';
        }

        /// <summary>
        /// Builds a 36-entry list and assigns a new list on every call, so running RunPrimaryInit
        /// again replaces the list rather than appending to it. Ids 29108 and 29202 also appear in
        /// lowercaseNames, and 29350 also appears in secondaryNames.
        /// </summary>
        private static void InitPrimaryNames()
        {
            primaryNames = new List<string> { (string)(ResolveString(18090)),
                              StringTable.cwao(29058),
                              (string)(ResolveString(29070)),
                              StringTable.cwao(17728),
                              (string)(ResolveString(29088)),
                              (string)(ResolveString(29098)),
                              (string)(ResolveString(29108)),
                              (string)(ResolveString(29116)),
                              (string)(ResolveString(29132)),
                              (string)(ResolveString(29144)),
                              StringTable.cwao(29156),
                              (string)(ResolveString(29168)),
                              (string)(ResolveString(29178)),
                              StringTable.cwao(26784),
                              StringTable.cwao(29188),
                              (string)(ResolveString(17710)),
                              (string)(ResolveString(29202)),
                              (string)(ResolveString(29212)),
                              (string)(ResolveString(29222)),
                              (string)(ResolveString(29232)),
                              (string)(ResolveString(29246)),
                              (string)(ResolveString(29258)),
                              StringTable.cwao(29276),
                              (string)(ResolveString(29282)),
                              (string)(ResolveString(17764)),
                              StringTable.cwao(29294),
                              (string)(ResolveString(26636)),
                              (string)(ResolveString(18052)),
                              (string)(ResolveString(29306)),
                              (string)(ResolveString(29322)),
                              (string)(ResolveString(17820)),
                              (string)(ResolveString(17856)),
                              (string)(ResolveString(29338)),
                              StringTable.cwao(29350),
                              (string)(ResolveString(17792)),
                              (string)(ResolveString(29358))};
        }

        /// <summary>
        /// Builds 40 entries. They include the tag id of every MatchesTagRule case except 19872, so
        /// in ten of its eleven cases the tag itself is also a secondary name.
        /// </summary>
        private static void InitSecondaryNames()
        {
            secondaryNames = new List<string> {  StringTable.cwao(29368),
                               (string)(ResolveString(29386)),
                               StringTable.cwao(29404),
                               StringTable.cwao(29418),
                               (string)(ResolveString(29442)),
                               StringTable.cwao(29454),
                               (string)(ResolveString(29006)),
                               (string)(ResolveString(29474)),
                               (string)(ResolveString(18218)),
                               (string)(ResolveString(29492)),
                               StringTable.cwao(29014),
                               (string)(ResolveString(29500)),
                               (string)(ResolveString(29524)),
                               (string)(ResolveString(29540)),
                               (string)(ResolveString(29556)),
                               StringTable.cwao(29564),
                               (string)(ResolveString(29572)),
                               StringTable.cwao(29580),
                               (string)(ResolveString(29588)),
                               (string)(ResolveString(29596)),
                               StringTable.cwao(10398),
                               (string)(ResolveString(29604)),
                               (string)(ResolveString(27702)),
                               (string)(ResolveString(18210)),
                               StringTable.cwao(29620),
                               StringTable.cwao(18202),
                               StringTable.cwao(18108),
                               (string)(ResolveString(29632)),
                               (string)(ResolveString(29642)),
                               (string)(ResolveString(29660)),
                               (string)(ResolveString(9844)),
                               (string)(ResolveString(19902)),
                               (string)(ResolveString(19924)),
                               (string)(ResolveString(29678)),
                               (string)(ResolveString(29022)),
                               StringTable.cwao(29050),
                               StringTable.cwao(29036),
                               (string)(ResolveString(19916)),
                               (string)(ResolveString(29350)),
                               (string)(ResolveString(18194))};
        }

        /// <summary>
        /// Four entries. Ids 29108 and 29202 are shared with primaryNames, so those strings can be
        /// found through either list, but this one only after lower-casing the input.
        /// </summary>
        private static void InitLowercaseNames()
        {
            lowercaseNames = new List<string> {  StringTable.cwao(29108),
                                (string)(ResolveString(19892)),
                                (string)(ResolveString(29698)),
                                (string)(ResolveString(29202))};
        }

        /// <summary>
        /// The only entry, id 19872, does not appear in secondaryNames. In the containerTags case,
        /// this tag therefore fails the fallback check when it is used as the name.
        /// </summary>
        private static void InitTertiaryNames()
        {
            tertiaryNames = new List<string> { (string)(ResolveString(19872)) };
        }

        /// <summary>
        /// Every id in these lists is also one of the tag ids compared in MatchesTagRule. Each list
        /// therefore names which of those same tags may be paired with the tag that owns the list.
        /// </summary>
        private static void InitTagRules()
        {
            containerTags = new List<string> {  (string)(ResolveString(19872)),
                                (string)(ResolveString(19916)),
                                (string)(ResolveString(29036)),
                                (string)(ResolveString(29022)),
                                StringTable.cwao(19902)};

            // lineTags and blankLineTags hold the same two ids but serve different switch cases,
            // so editing one leaves the other's rule unchanged.
            lineTags = new List<string> {  (string)(ResolveString(29006)),
                                (string)(ResolveString(29014))};

            blankLineTags = new List<string> {  (string)(ResolveString(29006)),
                                (string)(ResolveString(29014))};

            // Only one entry, so the case that uses this list accepts a name only when it equals
            // that case's own tag.
            openingLineTags = new List<string> {  (string)(ResolveString(18210))};

            // Three ids. All of them also appear in longhandTags, newLineTags and spacedTags.
            shortTags = new List<string> {  (string)(ResolveString(19902)),
                                (string)(ResolveString(29036)),
                                (string)(ResolveString(29022))};

            // Holds the same four ids as containerTags minus 19872, in a different order. List
            // order does not affect Contains.
            longhandTags = new List<string> {  StringTable.cwao(29036),
                                (string)(ResolveString(29022)),
                                (string)(ResolveString(19902)),
                                (string)(ResolveString(19916))};

            // newLineTags and spacedTags list the same six ids. spacedTags mixes cwao with
            // ResolveString calls, which differ only in the static type of the result.
            newLineTags = new List<string> {  (string)(ResolveString(19924)),
                                (string)(ResolveString(29050)),
                                (string)(ResolveString(19916)),
                                (string)(ResolveString(19902)),
                                (string)(ResolveString(29022)),
                                (string)(ResolveString(29036))};

            spacedTags = new List<string> {  StringTable.cwao(19924),
                                (string)(ResolveString(29050)),
                                StringTable.cwao(19916),
                                StringTable.cwao(19902),
                                (string)(ResolveString(29022)),
                                StringTable.cwao(29036)};

            // singleLineTags and sameLineTags each hold 19902 plus a different second id: 29022
            // here and 29036 below.
            singleLineTags = new List<string> {  StringTable.cwao(19902),
                                (string)(ResolveString(29022))};

            sameLineTags = new List<string> {  (string)(ResolveString(19902)),
                                (string)(ResolveString(29036))};
        }

        // Initializes Hashtable of HTML named character entities.
        private static void InitEntityMap()
        {
            // The table is built in a local variable and only assigned to entityMap at the end.
            // The non-generic Hashtable stores each char boxed. Every value is a single UTF-16
            // code unit between 34 and 9830, so a character that needs a surrogate pair cannot be
            // stored in this map.
            Hashtable entities = new Hashtable();

            // HashtableSet uses the indexer, so if two ids resolve to the same string, the later
            // pair silently overwrites the earlier one. A null key from the lookup would throw
            // ArgumentNullException.
            HashtableSet(entities, ResolveString(29706), (char)193);
            HashtableSet(entities, ResolveString(29722), (char)225);
            HashtableSet(entities, ResolveString(29738), (char)194);
            HashtableSet(entities, ResolveString(29752), (char)226);
            HashtableSet(entities, ResolveString(29766), (char)180);
            HashtableSet(entities, ResolveString(29780), (char)198);
            HashtableSet(entities, ResolveString(29794), (char)230);
            HashtableSet(entities, ResolveString(29808), (char)192);
            HashtableSet(entities, ResolveString(29824), (char)224);
            HashtableSet(entities, ResolveString(29840), (char)8501);
            HashtableSet(entities, ResolveString(29858), (char)913);
            HashtableSet(entities, ResolveString(29872), (char)945);
            HashtableSet(entities, ResolveString(29886), (char)38);
            HashtableSet(entities, ResolveString(29896), (char)8743);
            HashtableSet(entities, ResolveString(29906), (char)8736);
            HashtableSet(entities, ResolveString(29916), (char)197);
            HashtableSet(entities, ResolveString(29930), (char)229);
            HashtableSet(entities, ResolveString(29944), (char)8776);
            HashtableSet(entities, ResolveString(29958), (char)195);
            HashtableSet(entities, ResolveString(29974), (char)227);
            HashtableSet(entities, ResolveString(29990), (char)196);
            HashtableSet(entities, ResolveString(30002), (char)228);
            HashtableSet(entities, ResolveString(30014), (char)8222);
            HashtableSet(entities, ResolveString(30028), (char)914);
            HashtableSet(entities, ResolveString(30040), (char)946);
            HashtableSet(entities, ResolveString(30052), (char)166);
            HashtableSet(entities, ResolveString(30068), (char)8226);
            HashtableSet(entities, ResolveString(30080), (char)8745);
            HashtableSet(entities, ResolveString(30090), (char)199);
            HashtableSet(entities, ResolveString(30106), (char)231);
            HashtableSet(entities, ResolveString(30122), (char)162);
            HashtableSet(entities, ResolveString(30134), (char)935);
            HashtableSet(entities, ResolveString(30144), (char)967);
            HashtableSet(entities, ResolveString(30154), (char)710);
            HashtableSet(entities, ResolveString(30166), (char)9827);
            HashtableSet(entities, ResolveString(30180), (char)8773);
            HashtableSet(entities, ResolveString(30192), (char)169);
            HashtableSet(entities, ResolveString(30204), (char)8629);
            HashtableSet(entities, ResolveString(30218), (char)8746);
            HashtableSet(entities, ResolveString(30228), (char)164);
            HashtableSet(entities, ResolveString(30244), (char)8224);
            HashtableSet(entities, ResolveString(30260), (char)8225);
            HashtableSet(entities, ResolveString(30276), (char)8595);
            HashtableSet(entities, ResolveString(30288), (char)8659);
            HashtableSet(entities, ResolveString(30300), (char)176);
            HashtableSet(entities, ResolveString(30310), (char)916);
            HashtableSet(entities, ResolveString(30324), (char)948);
            HashtableSet(entities, ResolveString(30338), (char)9830);
            HashtableSet(entities, ResolveString(30352), (char)247);
            HashtableSet(entities, ResolveString(30368), (char)201);
            HashtableSet(entities, ResolveString(30384), (char)233);
            HashtableSet(entities, ResolveString(30400), (char)202);
            HashtableSet(entities, ResolveString(30414), (char)234);
            HashtableSet(entities, ResolveString(30428), (char)200);
            HashtableSet(entities, ResolveString(30444), (char)232);
            HashtableSet(entities, ResolveString(30460), (char)8709);
            HashtableSet(entities, ResolveString(30474), (char)8195);
            HashtableSet(entities, ResolveString(30486), (char)8194);
            HashtableSet(entities, ResolveString(30498), (char)917);
            HashtableSet(entities, ResolveString(30516), (char)949);
            HashtableSet(entities, ResolveString(30534), (char)8801);
            HashtableSet(entities, ResolveString(30548), (char)919);
            HashtableSet(entities, ResolveString(30558), (char)951);
            HashtableSet(entities, ResolveString(30568), (char)208);
            HashtableSet(entities, ResolveString(30578), (char)240);
            HashtableSet(entities, ResolveString(30588), (char)203);
            HashtableSet(entities, ResolveString(30600), (char)235);
            HashtableSet(entities, ResolveString(30612), (char)8364);
            HashtableSet(entities, ResolveString(30624), (char)8707);
            HashtableSet(entities, ResolveString(30638), (char)402);
            HashtableSet(entities, ResolveString(30650), (char)8704);
            HashtableSet(entities, ResolveString(30666), (char)189);
            HashtableSet(entities, ResolveString(30682), (char)188);
            HashtableSet(entities, ResolveString(30698), (char)190);
            HashtableSet(entities, ResolveString(30714), (char)8260);
            HashtableSet(entities, ResolveString(30728), (char)915);
            HashtableSet(entities, ResolveString(30742), (char)947);
            HashtableSet(entities, ResolveString(30756), (char)8805);
            HashtableSet(entities, ResolveString(30764), (char)62);
            HashtableSet(entities, ResolveString(30772), (char)8596);
            HashtableSet(entities, ResolveString(30784), (char)8660);
            HashtableSet(entities, ResolveString(30796), (char)9829);
            HashtableSet(entities, ResolveString(30812), (char)8230);
            HashtableSet(entities, ResolveString(30828), (char)205);
            HashtableSet(entities, ResolveString(30844), (char)237);
            HashtableSet(entities, ResolveString(30860), (char)206);
            HashtableSet(entities, ResolveString(30874), (char)238);
            HashtableSet(entities, ResolveString(30888), (char)161);
            HashtableSet(entities, ResolveString(30902), (char)204);
            HashtableSet(entities, ResolveString(30918), (char)236);
            HashtableSet(entities, ResolveString(30934), (char)8465);
            HashtableSet(entities, ResolveString(30948), (char)8734);
            HashtableSet(entities, ResolveString(30962), (char)8747);
            HashtableSet(entities, ResolveString(30972), (char)921);
            HashtableSet(entities, ResolveString(30984), (char)953);
            HashtableSet(entities, ResolveString(30996), (char)191);
            HashtableSet(entities, ResolveString(31012), (char)8712);
            HashtableSet(entities, ResolveString(31024), (char)207);
            HashtableSet(entities, ResolveString(31036), (char)239);
            HashtableSet(entities, ResolveString(31048), (char)922);
            HashtableSet(entities, ResolveString(31062), (char)954);
            HashtableSet(entities, ResolveString(31076), (char)923);
            HashtableSet(entities, ResolveString(31092), (char)955);
            HashtableSet(entities, ResolveString(31108), (char)9001);
            HashtableSet(entities, ResolveString(31120), (char)171);
            HashtableSet(entities, ResolveString(31134), (char)8592);
            HashtableSet(entities, ResolveString(31146), (char)8656);
            HashtableSet(entities, ResolveString(31158), (char)8968);
            HashtableSet(entities, ResolveString(31172), (char)8220);
            HashtableSet(entities, ResolveString(31186), (char)8804);
            HashtableSet(entities, ResolveString(31194), (char)8970);
            HashtableSet(entities, ResolveString(31210), (char)8727);
            HashtableSet(entities, ResolveString(31226), (char)9674);
            HashtableSet(entities, ResolveString(31236), (char)8206);
            HashtableSet(entities, ResolveString(31246), (char)8249);
            HashtableSet(entities, ResolveString(31262), (char)8216);
            HashtableSet(entities, ResolveString(31276), (char)60);
            HashtableSet(entities, ResolveString(31284), (char)175);
            HashtableSet(entities, ResolveString(31296), (char)8212);
            HashtableSet(entities, ResolveString(31310), (char)181);
            HashtableSet(entities, ResolveString(31324), (char)183);
            HashtableSet(entities, ResolveString(31340), (char)8722);
            HashtableSet(entities, ResolveString(31354), (char)924);
            HashtableSet(entities, ResolveString(31362), (char)956);
            HashtableSet(entities, ResolveString(31370), (char)8711);
            HashtableSet(entities, ResolveString(31384), (char)160);
            HashtableSet(entities, ResolveString(31396), (char)8211);
            HashtableSet(entities, ResolveString(31410), (char)8800);
            HashtableSet(entities, ResolveString(31418), (char)8715);
            HashtableSet(entities, ResolveString(31426), (char)172);
            HashtableSet(entities, ResolveString(31436), (char)8713);
            HashtableSet(entities, ResolveString(31450), (char)8836);
            HashtableSet(entities, ResolveString(31462), (char)209);
            HashtableSet(entities, ResolveString(31478), (char)241);
            HashtableSet(entities, ResolveString(31494), (char)925);
            HashtableSet(entities, ResolveString(31502), (char)957);
            HashtableSet(entities, ResolveString(31510), (char)211);
            HashtableSet(entities, ResolveString(31526), (char)244);
            HashtableSet(entities, ResolveString(31540), (char)338);
            HashtableSet(entities, ResolveString(31554), (char)339);
            HashtableSet(entities, ResolveString(31568), (char)210);
            HashtableSet(entities, ResolveString(31584), (char)242);
            HashtableSet(entities, ResolveString(31600), (char)8254);
            HashtableSet(entities, ResolveString(31614), (char)937);
            HashtableSet(entities, ResolveString(31628), (char)969);
            HashtableSet(entities, ResolveString(31642), (char)927);
            HashtableSet(entities, ResolveString(31660), (char)959);
            HashtableSet(entities, ResolveString(31678), (char)8853);
            HashtableSet(entities, ResolveString(31692), (char)8744);
            HashtableSet(entities, ResolveString(31700), (char)170);
            HashtableSet(entities, ResolveString(31712), (char)186);
            HashtableSet(entities, ResolveString(31724), (char)216);
            HashtableSet(entities, ResolveString(31740), (char)248);
            HashtableSet(entities, ResolveString(31756), (char)213);
            HashtableSet(entities, ResolveString(31772), (char)245);
            HashtableSet(entities, ResolveString(31788), (char)8855);
            HashtableSet(entities, ResolveString(31804), (char)214);
            HashtableSet(entities, ResolveString(31816), (char)246);
            HashtableSet(entities, ResolveString(31828), (char)182);
            HashtableSet(entities, ResolveString(31840), (char)8706);
            HashtableSet(entities, ResolveString(31852), (char)8240);
            HashtableSet(entities, ResolveString(31868), (char)8869);
            HashtableSet(entities, ResolveString(31880), (char)934);
            HashtableSet(entities, ResolveString(31890), (char)966);
            HashtableSet(entities, ResolveString(31900), (char)960);
            HashtableSet(entities, ResolveString(31908), (char)982);
            HashtableSet(entities, ResolveString(31918), (char)177);
            HashtableSet(entities, ResolveString(31934), (char)163);
            HashtableSet(entities, ResolveString(31948), (char)8242);
            HashtableSet(entities, ResolveString(31962), (char)8243);
            HashtableSet(entities, ResolveString(31976), (char)8719);
            HashtableSet(entities, ResolveString(31988), (char)8733);
            HashtableSet(entities, ResolveString(32000), (char)936);
            HashtableSet(entities, ResolveString(32010), (char)968);
            HashtableSet(entities, ResolveString(32020), (char)34);
            HashtableSet(entities, ResolveString(32032), (char)8730);
            HashtableSet(entities, ResolveString(32046), (char)9002);
            HashtableSet(entities, ResolveString(32058), (char)187);
            HashtableSet(entities, ResolveString(32072), (char)8594);
            HashtableSet(entities, ResolveString(32084), (char)8658);
            HashtableSet(entities, ResolveString(32096), (char)8969);
            HashtableSet(entities, ResolveString(32110), (char)8221);
            HashtableSet(entities, ResolveString(32124), (char)8476);
            HashtableSet(entities, ResolveString(32136), (char)174);
            HashtableSet(entities, ResolveString(32146), (char)8971);
            HashtableSet(entities, ResolveString(32162), (char)929);
            HashtableSet(entities, ResolveString(32172), (char)961);
            HashtableSet(entities, ResolveString(32182), (char)8207);
            HashtableSet(entities, ResolveString(32192), (char)8250);
            HashtableSet(entities, ResolveString(32208), (char)8217);
            HashtableSet(entities, ResolveString(32222), (char)8218);
            HashtableSet(entities, ResolveString(32236), (char)352);
            HashtableSet(entities, ResolveString(32252), (char)353);
            HashtableSet(entities, ResolveString(32268), (char)8901);
            HashtableSet(entities, ResolveString(32280), (char)167);
            HashtableSet(entities, ResolveString(32292), (char)173);
            HashtableSet(entities, ResolveString(32302), (char)931);
            HashtableSet(entities, ResolveString(32316), (char)963);
            HashtableSet(entities, ResolveString(32330), (char)962);
            HashtableSet(entities, ResolveString(32346), (char)8764);
            HashtableSet(entities, ResolveString(32356), (char)9824);
            // Ids 17820 and 17856 are shared with primaryNames, so those two primary names are
            // also entity keys.
            HashtableSet(entities, ResolveString(17820), (char)8834);
            HashtableSet(entities, ResolveString(32372), (char)8838);
            HashtableSet(entities, ResolveString(32384), (char)8721);
            HashtableSet(entities, ResolveString(17856), (char)8835);
            HashtableSet(entities, ResolveString(32394), (char)185);
            HashtableSet(entities, ResolveString(32406), (char)178);
            HashtableSet(entities, ResolveString(32418), (char)179);
            HashtableSet(entities, ResolveString(32430), (char)8839);
            HashtableSet(entities, ResolveString(32442), (char)223);
            HashtableSet(entities, ResolveString(32456), (char)932);
            HashtableSet(entities, ResolveString(32466), (char)964);
            HashtableSet(entities, ResolveString(32476), (char)8756);
            HashtableSet(entities, ResolveString(32492), (char)920);
            HashtableSet(entities, ResolveString(32506), (char)952);
            HashtableSet(entities, ResolveString(32520), (char)977);
            HashtableSet(entities, ResolveString(32540), (char)8201);
            HashtableSet(entities, ResolveString(32556), (char)222);
            HashtableSet(entities, ResolveString(32570), (char)254);
            HashtableSet(entities, ResolveString(32584), (char)732);
            HashtableSet(entities, ResolveString(32598), (char)215);
            HashtableSet(entities, ResolveString(32612), (char)8482);
            HashtableSet(entities, ResolveString(32626), (char)218);
            HashtableSet(entities, ResolveString(32642), (char)250);
            HashtableSet(entities, ResolveString(32658), (char)8593);
            HashtableSet(entities, ResolveString(32670), (char)8657);
            HashtableSet(entities, ResolveString(32682), (char)219);
            HashtableSet(entities, ResolveString(32696), (char)251);
            HashtableSet(entities, ResolveString(32710), (char)217);
            HashtableSet(entities, ResolveString(32726), (char)249);
            HashtableSet(entities, ResolveString(32742), (char)168);
            HashtableSet(entities, ResolveString(32752), (char)978);
            HashtableSet(entities, ResolveString(32766), (char)933);
            HashtableSet(entities, ResolveString(32784), (char)965);
            HashtableSet(entities, ResolveString(32802), (char)220);
            HashtableSet(entities, ResolveString(32814), (char)252);
            HashtableSet(entities, ResolveString(32826), (char)8472);
            HashtableSet(entities, ResolveString(32842), (char)926);
            HashtableSet(entities, ResolveString(32850), (char)958);
            HashtableSet(entities, ResolveString(32858), (char)221);
            HashtableSet(entities, ResolveString(32874), (char)253);
            HashtableSet(entities, ResolveString(32890), (char)165);
            HashtableSet(entities, ResolveString(32900), (char)376);
            HashtableSet(entities, ResolveString(32912), (char)255);
            HashtableSet(entities, ResolveString(32924), (char)918);
            HashtableSet(entities, ResolveString(32936), (char)950);
            HashtableSet(entities, ResolveString(32948), (char)8205);
            HashtableSet(entities, ResolveString(32958), (char)8204);

            entityMap = entities;
        }

        /// <summary>
        /// The static constructor has already run by the time this body executes. Each new instance
        /// therefore triggers another Startup.Bootstrapper.cwdq call, in addition to the one made
        /// during type initialization.
        /// </summary>
        public HtmlEntityTable()
        {
            InitRuntime();
        }

        /// <summary>
        /// Only forwards the call. The static constructor invokes it before any string lookup, and
        /// each instance constructor invokes it again.
        /// </summary>
        internal static void InitRuntime()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// RunPrimaryInit, RunSecondaryInit, RunPairInit and RunRuleInit are internal entry points
        /// around the private builders. Calling one later swaps in freshly built lists without
        /// touching the others. RunPairInit builds lowercaseNames, and RunRuleInit rebuilds all ten
        /// tag lists at once.
        /// </summary>
        internal static void RunPrimaryInit()
        {
            InitPrimaryNames();
        }

        internal static void RunSecondaryInit()
        {
            InitSecondaryNames();
        }

        internal static void RunPairInit()
        {
            InitLowercaseNames();
        }

        internal static void RunRuleInit()
        {
            InitTagRules();
        }

        /// <summary>
        /// Only reads the field. It reports true while instance holds null.
        /// </summary>
        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }

        /// <summary>
        /// Casts the stored object. It returns null while the field is null and throws
        /// InvalidCastException if the field holds any other type.
        /// </summary>
        internal static HtmlEntityTable GetInstance()
        {
            return (HtmlEntityTable)instance;
        }

        /// <summary>
        /// Uses the invariant culture, so the result does not depend on the current thread's
        /// culture. The cast throws for non-string input, and null input throws
        /// NullReferenceException.
        /// </summary>
        internal static object ToLowerKey(object name)
        {
            return ((string)name).ToLowerInvariant();
        }

        /// <summary>
        /// The case constants in MatchesTagRule are fixed numbers. They only line up with their
        /// tags as long as this hash function stays as it is.
        /// </summary>
        internal static uint HashOf(object name)
        {
            return StringHasher.ComputeStringHash((string)name);
        }

        /// <summary>
        /// Returns StringTable.cwao's string typed as object. Callers that fill List&lt;string&gt;
        /// or compare strings cast it back.
        /// </summary>
        internal static object ResolveString(int id)
        {
            return StringTable.cwao(id);
        }

        /// <summary>
        /// Casts both sides to string and uses string ==, which compares contents ordinally rather
        /// than references. Two nulls compare equal; null and any string do not.
        /// </summary>
        internal static bool AreEqualStrings(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// Only delegates to IsInSecondaryNames, so editing secondaryNames changes the four
        /// MatchesTagRule cases that call this method.
        /// </summary>
        internal static bool ContainsNameFallback(object name)
        {
            return IsInSecondaryNames(name);
        }

        /// <summary>
        /// A missing key yields null, which must not be unboxed to char directly. For that reason
        /// GetEntityChar checks Contains first.
        /// </summary>
        internal static object HashtableGet(object table, object key)
        {
            return ((Hashtable)table)[key];
        }

        /// <summary>
        /// Uses the indexer rather than Add, so an existing key is replaced instead of raising a
        /// duplicate-key error. A null key throws ArgumentNullException.
        /// </summary>
        internal static void HashtableSet(object table, object key, object value)
        {
            ((Hashtable)table)[key] = value;
        }
    }
}
