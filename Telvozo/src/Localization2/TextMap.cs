/*
 * Normalizes free-form input strings against a fixed table of string pairs. The tables are a
 * forward map from forward keys to forward values, a reverse map built from it, and an alias map
 * that folds alternate spellings onto forward keys. Every string in the three tables is fetched by
 * number through LookupText while the type initializer runs, so the tables are complete before any
 * method body executes. Translate turns input into a forward value through an exact alias lookup
 * and then prefix matching in both directions, and otherwise hands the input back. TranslateUpper
 * yields an upper-cased forward key or null. The methods that take an object cast it to string, so
 * any non-string argument throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Localization2
{
    /// <summary>
    /// Declared abstract with only static members, so it is used without instances. All state lives
    /// in the three static readonly fields below. Those fields are never reassigned, but the
    /// dictionaries they hold are themselves mutable.
    /// </summary>
    internal abstract class TextMap
    {
        #region Static Dictionaries
        /// <summary>
        /// Maps each forward key to its forward value. The collection initializer calls Add for
        /// each pair, so two entries whose keys come out as the same string would throw
        /// ArgumentException during type initialization. That surfaces as
        /// TypeInitializationException on the first use of TextMap. The default comparer is
        /// case-sensitive ordinal, so an exact lookup here only succeeds when the case matches.
        /// </summary>
        private static readonly Dictionary<string, string> forwardNames = new Dictionary<string, string>
        {
            { LookupText(a: 184208), LookupText(a: 184222) },
            { LookupText(a: 151076), LookupText(a: 184256) },
            { LookupText(a: 150480), LookupText(a: 184286) },
            { LookupText(a: 151508), LookupText(a: 184320) },
            { LookupText(a: 150782), LookupText(a: 184368) },
            { LookupText(a: 150894), LookupText(a: 184406) },
            { LookupText(a: 151536), LookupText(a: 184444) },
            { LookupText(a: 150620), LookupText(a: 184480) },
            { LookupText(a: 150034), LookupText(a: 184520) },
            { LookupText(a: 150088), LookupText(a: 184570) },
            { LookupText(a: 150690), LookupText(a: 184612) },
            { LookupText(a: 151646), LookupText(a: 184664) },
            { LookupText(a: 150756), LookupText(a: 184714) },
            { LookupText(a: 151132), LookupText(a: 184776) },
            { LookupText(a: 150796), LookupText(a: 184834) },
            { LookupText(a: 151146), LookupText(a: 184880) },
            { LookupText(a: 151174), LookupText(a: 184934) },
            { LookupText(a: 151328), LookupText(a: 184972) },
            { LookupText(a: 151786), LookupText(a: 185010) },
            { LookupText(a: 151578), LookupText(a: 185058) },
            { LookupText(a: 151716), LookupText(a: 185108) },
            { LookupText(a: 151480), LookupText(a: 185148) },
            { LookupText(a: 150718), LookupText(a: 185202) },
            { LookupText(a: 150116), LookupText(a: 185254) },
            { LookupText(a: 150076), LookupText(a: 185302) },
            { LookupText(a: 151104), LookupText(a: 185340) },
            { LookupText(a: 151424), LookupText(a: 185390) },
            { LookupText(a: 151258), LookupText(a: 185436) },
            { LookupText(a: 150964), LookupText(a: 185482) },
            { LookupText(a: 150200), LookupText(a: 185536) },
            { LookupText(a: 151660), LookupText(a: 185576) },
            { LookupText(a: 150880), LookupText(a: 185626) },
            { LookupText(a: 150424), LookupText(a: 185680) },
            { LookupText(a: 151674), LookupText(a: 185722) },
            { LookupText(a: 150564), LookupText(a: 185766) },
            { LookupText(a: 150508), LookupText(a: 185832) },
            { LookupText(a: 151620), LookupText(a: 185882) },
            { LookupText(a: 150298), LookupText(a: 185932) },
            { LookupText(a: 150704), LookupText(a: 185982) },
            { LookupText(a: 151494), LookupText(a: 186050) },
            { LookupText(a: 150770), LookupText(a: 186090) },
            { LookupText(a: 150130), LookupText(a: 186126) },
            { LookupText(a: 150438), LookupText(a: 186188) },
            { LookupText(a: 150494), LookupText(a: 186236) },
            { LookupText(a: 151300), LookupText(a: 186288) },
            { LookupText(a: 150838), LookupText(a: 186336) },
            { LookupText(a: 151730), LookupText(a: 186386) },
            { LookupText(a: 151452), LookupText(a: 186434) },
            { LookupText(a: 151202), LookupText(a: 186492) },
            { LookupText(a: 150228), LookupText(a: 186540) },
            { LookupText(a: 150662), LookupText(a: 186586) },
            { LookupText(a: 151034), LookupText(a: 186634) },
            { LookupText(a: 151550), LookupText(a: 186694) },
            { LookupText(a: 151758), LookupText(a: 186748) },
            { LookupText(a: 151314), LookupText(a: 186788) },
            { LookupText(a: 151006), LookupText(a: 186836) },
            { LookupText(a: 150062), LookupText(a: 186884) },
            { LookupText(a: 150340), LookupText(a: 186934) },
            { LookupText(a: 150852), LookupText(a: 187014) },
            { LookupText(a: 150186), LookupText(a: 187056) },
            { LookupText(a: 150578), LookupText(a: 187104) },
            { LookupText(a: 151606), LookupText(a: 187156) },
            { LookupText(a: 150368), LookupText(a: 187210) },
            { LookupText(a: 150172), LookupText(a: 187254) },
            { LookupText(a: 150354), LookupText(a: 187314) },
            { LookupText(a: 150452), LookupText(a: 187378) },
            { LookupText(a: 150606), LookupText(a: 187428) },
            { LookupText(a: 151384), LookupText(a: 187484) },
            { LookupText(a: 150144), LookupText(a: 187540) },
            { LookupText(a: 150466), LookupText(a: 187590) },
            { LookupText(a: 151342), LookupText(a: 187640) },
            { LookupText(a: 151592), LookupText(a: 187702) },
            { LookupText(a: 150744), LookupText(a: 187756) },
            { LookupText(a: 150312), LookupText(a: 187796) },
            { LookupText(a: 150648), LookupText(a: 187854) },
            { LookupText(a: 150048), LookupText(a: 187920) },
            { LookupText(a: 151160), LookupText(a: 187982) },
            { LookupText(a: 151702), LookupText(a: 188026) },
            { LookupText(a: 150810), LookupText(a: 188090) },
            { LookupText(a: 151230), LookupText(a: 188146) },
            { LookupText(a: 150522), LookupText(a: 188196) },
            { LookupText(a: 150908), LookupText(a: 188248) },
            { LookupText(a: 150936), LookupText(a: 188294) },
            { LookupText(a: 151398), LookupText(a: 188346) },
            { LookupText(a: 150326), LookupText(a: 188386) },
            { LookupText(a: 151688), LookupText(a: 188440) },
            { LookupText(a: 151048), LookupText(a: 188486) },
            { LookupText(a: 151772), LookupText(a: 188542) },
            { LookupText(a: 151020), LookupText(a: 188598) },
            { LookupText(a: 151522), LookupText(a: 188646) },
            { LookupText(a: 150536), LookupText(a: 188702) },
            { LookupText(a: 150020), LookupText(a: 188746) },
            { LookupText(a: 150922), LookupText(a: 188800) },
            { LookupText(a: 151634), LookupText(a: 188856) },
            { LookupText(a: 150950), LookupText(a: 188892) },
            { LookupText(a: 151744), LookupText(a: 188936) },
            { LookupText(a: 150256), LookupText(a: 188984) },
            { LookupText(a: 151188), LookupText(a: 189044) },
            { LookupText(a: 150284), LookupText(a: 189106) },
            { LookupText(a: 150676), LookupText(a: 189158) },
            { LookupText(a: 150158), LookupText(a: 189202) },
            { LookupText(a: 151466), LookupText(a: 189256) },
            { LookupText(a: 150214), LookupText(a: 189338) },
            { LookupText(a: 151356), LookupText(a: 189396) },
            { LookupText(a: 151216), LookupText(a: 189440) },
            { LookupText(a: 150978), LookupText(a: 189496) },
            { LookupText(a: 151800), LookupText(a: 189550) },
            { LookupText(a: 150550), LookupText(a: 189616) },
            { LookupText(a: 151272), LookupText(a: 189670) },
            { LookupText(a: 150396), LookupText(a: 189718) },
            { LookupText(a: 151564), LookupText(a: 189786) },
            { LookupText(a: 150824), LookupText(a: 189838) },
            { LookupText(a: 150992), LookupText(a: 189882) },
            { LookupText(a: 150270), LookupText(a: 189932) },
            { LookupText(a: 150102), LookupText(a: 189980) },
            { LookupText(a: 151062), LookupText(a: 190032) },
            { LookupText(a: 150592), LookupText(a: 190080) },
            { LookupText(a: 150242), LookupText(a: 190140) },
            { LookupText(a: 151370), LookupText(a: 190194) },
            { LookupText(a: 150006), LookupText(a: 190250) },
            { LookupText(a: 150382), LookupText(a: 190290) },
            { LookupText(a: 150866), LookupText(a: 190344) },
            { LookupText(a: 151438), LookupText(a: 190398) },
            { LookupText(a: 149996), LookupText(a: 190450) },
            { LookupText(a: 151090), LookupText(a: 190490) },
            { LookupText(a: 151410), LookupText(a: 190556) },
            { LookupText(a: 150634), LookupText(a: 190616) },
            { LookupText(a: 151870), LookupText(a: 190666) },
            { LookupText(a: 150410), LookupText(a: 190710) },
            { LookupText(a: 151244), LookupText(a: 190758) },
            { LookupText(a: 151898), LookupText(a: 190812) },
            { LookupText(a: 151828), LookupText(a: 190862) },
            { LookupText(a: 151842), LookupText(a: 190902) },
            { LookupText(a: 151912), LookupText(a: 190962) },
            { LookupText(a: 191032), LookupText(a: 191046) },
            { LookupText(a: 151814), LookupText(a: 191110) },
            { LookupText(a: 191170), LookupText(a: 191182) },
            { LookupText(a: 191224), LookupText(a: 191238) },
            { LookupText(a: 151856), LookupText(a: 191304) },
            { LookupText(a: 191370), LookupText(a: 191384) },
            { LookupText(a: 191442), LookupText(a: 191456) },
            { LookupText(a: 191500), LookupText(a: 191514) },
            { LookupText(a: 191566), LookupText(a: 191580) },
            { LookupText(a: 151884), LookupText(a: 191628) },
            { LookupText(a: 191686), LookupText(a: 191700) },
            { LookupText(a: 191748), LookupText(a: 191762) },
            { LookupText(a: 191826), LookupText(a: 191840) },
            { LookupText(a: 191888), LookupText(a: 191902) },
            { LookupText(a: 191954), LookupText(a: 191968) },
            { LookupText(a: 192008), LookupText(a: 192022) },
            { LookupText(a: 192066), LookupText(a: 192080) },
            { LookupText(a: 192138), LookupText(a: 192152) },
            { LookupText(a: 192198), LookupText(a: 192212) },
            { LookupText(a: 192264), LookupText(a: 192278) },
            { LookupText(a: 192322), LookupText(a: 192336) },
            { LookupText(a: 192404), LookupText(a: 192418) },
            { LookupText(a: 192478), LookupText(a: 192492) },
            { LookupText(a: 192548), LookupText(a: 192562) },
            { LookupText(a: 192620), LookupText(a: 192634) },
            { LookupText(a: 192676), LookupText(a: 192690) },
            { LookupText(a: 192736), LookupText(a: 192750) },
            { LookupText(a: 192796), LookupText(a: 192810) },
            { LookupText(a: 192858), LookupText(a: 192872) },
            { LookupText(a: 192922), LookupText(a: 192936) },
            { LookupText(a: 192996), LookupText(a: 193010) },
            { LookupText(a: 193048), LookupText(a: 193062) },
            { LookupText(a: 193162), LookupText(a: 193176) },
            { LookupText(a: 193226), LookupText(a: 193240) },
            { LookupText(a: 193298), LookupText(a: 193312) },
            { LookupText(a: 193360), LookupText(a: 193374) },
            { LookupText(a: 193418), LookupText(a: 193432) },
            { LookupText(a: 193488), LookupText(a: 193502) },
            { LookupText(a: 193554), LookupText(a: 193568) },
            { LookupText(a: 193628), LookupText(a: 193642) },
            { LookupText(a: 193702), LookupText(a: 193716) },
            { LookupText(a: 193774), LookupText(a: 193788) },
            { LookupText(a: 193838), LookupText(a: 193852) },
            { LookupText(a: 193900), LookupText(a: 193914) },
            { LookupText(a: 193958), LookupText(a: 193972) },
            { LookupText(a: 194030), LookupText(a: 194044) },
            { LookupText(a: 194086), LookupText(a: 194100) },
            { LookupText(a: 194160), LookupText(a: 194174) },
            { LookupText(a: 194222), LookupText(a: 194236) },
            { LookupText(a: 194284), LookupText(a: 194298) },
            { LookupText(a: 151118), LookupText(a: 194342) },
            { LookupText(a: 194396), LookupText(a: 194410) },
            { LookupText(a: 151286), LookupText(a: 194446) },
            { LookupText(a: 39032), LookupText(a: 103202) },
            { LookupText(a: 194484), LookupText(a: 22528) }
        };

        /// <summary>
        /// Inverts forwardNames so that a forward value leads back to its key. It must stay
        /// declared after forwardNames, because static initializers run in textual order. Before
        /// forwardNames is assigned, GetForward returns null and ToDictionary would throw.
        /// ToDictionary also throws ArgumentException if two forward keys share one value, so
        /// forward values must be unique. The map is built once, and later edits to the dictionary
        /// returned by GetForward are not reflected here.
        /// </summary>
        private static readonly Dictionary<string, string> reverseNames = GetForward().ToDictionary(keySelector: i => i.Value, elementSelector: i => i.Key);
        /// <summary>
        /// Maps accepted input strings to forward keys. Many entries map a forward key to itself,
        /// so an exact forward key also passes the alias lookup. The other entries fold an
        /// alternate spelling onto a forward key, and several alternates may share one target.
        /// Translate indexes forwardNames with each value, so a value that is not a forward key
        /// would throw KeyNotFoundException there. As with the other tables, duplicate keys throw
        /// during type initialization and lookups are case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, string> aliasNames = new Dictionary<string, string>
        {
            { LookupText(a: 149996), LookupText(a: 149996) },
            { LookupText(a: 193628), LookupText(a: 193628) },
            { LookupText(a: 150006), LookupText(a: 150006) },
            { LookupText(a: 150020), LookupText(a: 150020) },
            { LookupText(a: 194498), LookupText(a: 150034) },
            { LookupText(a: 150034), LookupText(a: 150034) },
            { LookupText(a: 194506), LookupText(a: 150034) },
            { LookupText(a: 150048), LookupText(a: 150048) },
            { LookupText(a: 150062), LookupText(a: 150062) },
            { LookupText(a: 178984), LookupText(a: 150076) },
            { LookupText(a: 150076), LookupText(a: 150076) },
            { LookupText(a: 193360), LookupText(a: 193360) },
            { LookupText(a: 150088), LookupText(a: 150088) },
            { LookupText(a: 150102), LookupText(a: 150102) },
            { LookupText(a: 194518), LookupText(a: 150116) },
            { LookupText(a: 150116), LookupText(a: 150116) },
            { LookupText(a: 194526), LookupText(a: 150088) },
            { LookupText(a: 194534), LookupText(a: 150130) },
            { LookupText(a: 150130), LookupText(a: 150130) },
            { LookupText(a: 193774), LookupText(a: 193774) },
            { LookupText(a: 194542), LookupText(a: 193774) },
            { LookupText(a: 192922), LookupText(a: 192922) },
            { LookupText(a: 194030), LookupText(a: 194030) },
            { LookupText(a: 150144), LookupText(a: 150144) },
            { LookupText(a: 150158), LookupText(a: 150158) },
            { LookupText(a: 150172), LookupText(a: 150172) },
            { LookupText(a: 194556), LookupText(a: 150200) },
            { LookupText(a: 150186), LookupText(a: 150186) },
            { LookupText(a: 150200), LookupText(a: 150200) },
            { LookupText(a: 150214), LookupText(a: 150214) },
            { LookupText(a: 150228), LookupText(a: 150228) },
            { LookupText(a: 194222), LookupText(a: 194222) },
            { LookupText(a: 191500), LookupText(a: 191500) },
            { LookupText(a: 150242), LookupText(a: 150242) },
            { LookupText(a: 150256), LookupText(a: 150256) },
            { LookupText(a: 191566), LookupText(a: 191566) },
            { LookupText(a: 150270), LookupText(a: 150270) },
            { LookupText(a: 150284), LookupText(a: 150284) },
            { LookupText(a: 194564), LookupText(a: 151814) },
            { LookupText(a: 151814), LookupText(a: 151814) },
            { LookupText(a: 192796), LookupText(a: 192796) },
            { LookupText(a: 194576), LookupText(a: 150298) },
            { LookupText(a: 150298), LookupText(a: 150298) },
            { LookupText(a: 150312), LookupText(a: 150312) },
            { LookupText(a: 150326), LookupText(a: 150326) },
            { LookupText(a: 150340), LookupText(a: 150340) },
            { LookupText(a: 150354), LookupText(a: 150354) },
            { LookupText(a: 150368), LookupText(a: 150368) },
            { LookupText(a: 192858), LookupText(a: 192858) },
            { LookupText(a: 150382), LookupText(a: 150382) },
            { LookupText(a: 191888), LookupText(a: 191888) },
            { LookupText(a: 150396), LookupText(a: 150396) },
            { LookupText(a: 150410), LookupText(a: 150410) },
            { LookupText(a: 40444), LookupText(a: 150424) },
            { LookupText(a: 150424), LookupText(a: 150424) },
            { LookupText(a: 150438), LookupText(a: 150438) },
            { LookupText(a: 150452), LookupText(a: 150452) },
            { LookupText(a: 151828), LookupText(a: 151828) },
            { LookupText(a: 193418), LookupText(a: 193418) },
            { LookupText(a: 194584), LookupText(a: 150438) },
            { LookupText(a: 150466), LookupText(a: 150466) },
            { LookupText(a: 194592), LookupText(a: 150480) },
            { LookupText(a: 150480), LookupText(a: 150480) },
            { LookupText(a: 194600), LookupText(a: 150508) },
            { LookupText(a: 193162), LookupText(a: 193162) },
            { LookupText(a: 192404), LookupText(a: 192404) },
            { LookupText(a: 191748), LookupText(a: 191748) },
            { LookupText(a: 181344), LookupText(a: 150494) },
            { LookupText(a: 150494), LookupText(a: 150494) },
            { LookupText(a: 150508), LookupText(a: 150508) },
            { LookupText(a: 150522), LookupText(a: 150522) },
            { LookupText(a: 150536), LookupText(a: 150536) },
            { LookupText(a: 194608), LookupText(a: 150564) },
            { LookupText(a: 191032), LookupText(a: 191032) },
            { LookupText(a: 191686), LookupText(a: 191686) },
            { LookupText(a: 194616), LookupText(a: 150564) },
            { LookupText(a: 150550), LookupText(a: 150550) },
            { LookupText(a: 150564), LookupText(a: 150564) },
            { LookupText(a: 150578), LookupText(a: 150578) },
            { LookupText(a: 194624), LookupText(a: 191032) },
            { LookupText(a: 97308), LookupText(a: 150620) },
            { LookupText(a: 150592), LookupText(a: 150592) },
            { LookupText(a: 150606), LookupText(a: 150606) },
            { LookupText(a: 194160), LookupText(a: 194160) },
            { LookupText(a: 194638), LookupText(a: 194160) },
            { LookupText(a: 194652), LookupText(a: 151118) },
            { LookupText(a: 151118), LookupText(a: 151118) },
            { LookupText(a: 192548), LookupText(a: 192548) },
            { LookupText(a: 150620), LookupText(a: 150620) },
            { LookupText(a: 150634), LookupText(a: 150634) },
            { LookupText(a: 150648), LookupText(a: 150648) },
            { LookupText(a: 150662), LookupText(a: 150662) },
            { LookupText(a: 97292), LookupText(a: 194396) },
            { LookupText(a: 194396), LookupText(a: 194396) },
            { LookupText(a: 150676), LookupText(a: 150676) },
            { LookupText(a: 194666), LookupText(a: 150690) },
            { LookupText(a: 150690), LookupText(a: 150690) },
            { LookupText(a: 192066), LookupText(a: 192066) },
            { LookupText(a: 194674), LookupText(a: 150704) },
            { LookupText(a: 150704), LookupText(a: 150704) },
            { LookupText(a: 181824), LookupText(a: 150718) },
            { LookupText(a: 150718), LookupText(a: 150718) },
            { LookupText(a: 191370), LookupText(a: 191370) },
            { LookupText(a: 150732), LookupText(a: 191170) },
            { LookupText(a: 193048), LookupText(a: 193048) },
            { LookupText(a: 184208), LookupText(a: 184208) },
            { LookupText(a: 150744), LookupText(a: 150744) },
            { LookupText(a: 191170), LookupText(a: 191170) },
            { LookupText(a: 194682), LookupText(a: 150756) },
            { LookupText(a: 150756), LookupText(a: 150756) },
            { LookupText(a: 194690), LookupText(a: 150796) },
            { LookupText(a: 194698), LookupText(a: 150782) },
            { LookupText(a: 194706), LookupText(a: 150770) },
            { LookupText(a: 150770), LookupText(a: 150770) },
            { LookupText(a: 193958), LookupText(a: 193958) },
            { LookupText(a: 193298), LookupText(a: 193298) },
            { LookupText(a: 150782), LookupText(a: 150782) },
            { LookupText(a: 150796), LookupText(a: 150796) },
            { LookupText(a: 150810), LookupText(a: 150810) },
            { LookupText(a: 150824), LookupText(a: 150824) },
            { LookupText(a: 194714), LookupText(a: 150838) },
            { LookupText(a: 150838), LookupText(a: 150838) },
            { LookupText(a: 181860), LookupText(a: 150880) },
            { LookupText(a: 150852), LookupText(a: 150852) },
            { LookupText(a: 191442), LookupText(a: 191442) },
            { LookupText(a: 150866), LookupText(a: 150866) },
            { LookupText(a: 150880), LookupText(a: 150880) },
            { LookupText(a: 150894), LookupText(a: 150894) },
            { LookupText(a: 150908), LookupText(a: 150908) },
            { LookupText(a: 150922), LookupText(a: 150922) },
            { LookupText(a: 150936), LookupText(a: 150936) },
            { LookupText(a: 194722), LookupText(a: 192736) },
            { LookupText(a: 150950), LookupText(a: 150950) },
            { LookupText(a: 150964), LookupText(a: 150964) },
            { LookupText(a: 192736), LookupText(a: 192736) },
            { LookupText(a: 150978), LookupText(a: 150978) },
            { LookupText(a: 150992), LookupText(a: 150992) },
            { LookupText(a: 151006), LookupText(a: 151006) },
            { LookupText(a: 151020), LookupText(a: 151020) },
            { LookupText(a: 194734), LookupText(a: 150894) },
            { LookupText(a: 151034), LookupText(a: 151034) },
            { LookupText(a: 194742), LookupText(a: 150964) },
            { LookupText(a: 194284), LookupText(a: 194284) },
            { LookupText(a: 151048), LookupText(a: 151048) },
            { LookupText(a: 151062), LookupText(a: 151062) },
            { LookupText(a: 151076), LookupText(a: 151076) },
            { LookupText(a: 151090), LookupText(a: 151090) },
            { LookupText(a: 151104), LookupText(a: 151104) },
            { LookupText(a: 194750), LookupText(a: 151076) },
            { LookupText(a: 194758), LookupText(a: 151132) },
            { LookupText(a: 151132), LookupText(a: 151132) },
            { LookupText(a: 151146), LookupText(a: 151146) },
            { LookupText(a: 151160), LookupText(a: 151160) },
            { LookupText(a: 194766), LookupText(a: 151174) },
            { LookupText(a: 151174), LookupText(a: 151174) },
            { LookupText(a: 194774), LookupText(a: 151146) },
            { LookupText(a: 151188), LookupText(a: 151188) },
            { LookupText(a: 151842), LookupText(a: 151842) },
            { LookupText(a: 151202), LookupText(a: 151202) },
            { LookupText(a: 39032), LookupText(a: 39032) },
            { LookupText(a: 151216), LookupText(a: 151216) },
            { LookupText(a: 151230), LookupText(a: 151230) },
            { LookupText(a: 151244), LookupText(a: 151244) },
            { LookupText(a: 151258), LookupText(a: 151258) },
            { LookupText(a: 192620), LookupText(a: 192620) },
            { LookupText(a: 191954), LookupText(a: 191954) },
            { LookupText(a: 151272), LookupText(a: 151272) },
            { LookupText(a: 192322), LookupText(a: 192322) },
            { LookupText(a: 191826), LookupText(a: 191826) },
            { LookupText(a: 194782), LookupText(a: 151286) },
            { LookupText(a: 151286), LookupText(a: 151286) },
            { LookupText(a: 193838), LookupText(a: 193838) },
            { LookupText(a: 193226), LookupText(a: 193226) },
            { LookupText(a: 151300), LookupText(a: 151300) },
            { LookupText(a: 151314), LookupText(a: 151314) },
            { LookupText(a: 192198), LookupText(a: 192198) },
            { LookupText(a: 151328), LookupText(a: 151328) },
            { LookupText(a: 194790), LookupText(a: 151300) },
            { LookupText(a: 194798), LookupText(a: 151328) },
            { LookupText(a: 151856), LookupText(a: 151856) },
            { LookupText(a: 193900), LookupText(a: 193900) },
            { LookupText(a: 151342), LookupText(a: 151342) },
            { LookupText(a: 151356), LookupText(a: 151356) },
            { LookupText(a: 151370), LookupText(a: 151370) },
            { LookupText(a: 151384), LookupText(a: 151384) },
            { LookupText(a: 151398), LookupText(a: 151398) },
            { LookupText(a: 151870), LookupText(a: 151870) },
            { LookupText(a: 193554), LookupText(a: 193554) },
            { LookupText(a: 194806), LookupText(a: 192996) },
            { LookupText(a: 192996), LookupText(a: 192996) },
            { LookupText(a: 194818), LookupText(a: 151452) },
            { LookupText(a: 151410), LookupText(a: 151410) },
            { LookupText(a: 194826), LookupText(a: 150076) },
            { LookupText(a: 191224), LookupText(a: 191224) },
            { LookupText(a: 151424), LookupText(a: 151424) },
            { LookupText(a: 151438), LookupText(a: 151438) },
            { LookupText(a: 192264), LookupText(a: 192264) },
            { LookupText(a: 194086), LookupText(a: 194086) },
            { LookupText(a: 194840), LookupText(a: 151660) },
            { LookupText(a: 151452), LookupText(a: 151452) },
            { LookupText(a: 151466), LookupText(a: 151466) },
            { LookupText(a: 81498), LookupText(a: 151480) },
            { LookupText(a: 151480), LookupText(a: 151480) },
            { LookupText(a: 151494), LookupText(a: 151494) },
            { LookupText(a: 194848), LookupText(a: 151508) },
            { LookupText(a: 151508), LookupText(a: 151508) },
            { LookupText(a: 151522), LookupText(a: 151522) },
            { LookupText(a: 194856), LookupText(a: 151536) },
            { LookupText(a: 151536), LookupText(a: 151536) },
            { LookupText(a: 151550), LookupText(a: 151550) },
            { LookupText(a: 194864), LookupText(a: 151424) },
            { LookupText(a: 151564), LookupText(a: 151564) },
            { LookupText(a: 194872), LookupText(a: 151494) },
            { LookupText(a: 194880), LookupText(a: 151578) },
            { LookupText(a: 151578), LookupText(a: 151578) },
            { LookupText(a: 151592), LookupText(a: 151592) },
            { LookupText(a: 151606), LookupText(a: 151606) },
            { LookupText(a: 194888), LookupText(a: 191224) },
            { LookupText(a: 97388), LookupText(a: 151620) },
            { LookupText(a: 192478), LookupText(a: 192478) },
            { LookupText(a: 151620), LookupText(a: 151620) },
            { LookupText(a: 151634), LookupText(a: 151634) },
            { LookupText(a: 194902), LookupText(a: 151646) },
            { LookupText(a: 151646), LookupText(a: 151646) },
            { LookupText(a: 151660), LookupText(a: 151660) },
            { LookupText(a: 194910), LookupText(a: 151258) },
            { LookupText(a: 151674), LookupText(a: 151674) },
            { LookupText(a: 151688), LookupText(a: 151688) },
            { LookupText(a: 151884), LookupText(a: 151884) },
            { LookupText(a: 194918), LookupText(a: 151898) },
            { LookupText(a: 194932), LookupText(a: 151104) },
            { LookupText(a: 151702), LookupText(a: 151702) },
            { LookupText(a: 192138), LookupText(a: 192138) },
            { LookupText(a: 194940), LookupText(a: 151716) },
            { LookupText(a: 151716), LookupText(a: 151716) },
            { LookupText(a: 194948), LookupText(a: 151730) },
            { LookupText(a: 151730), LookupText(a: 151730) },
            { LookupText(a: 194962), LookupText(a: 151674) },
            { LookupText(a: 194970), LookupText(a: 151730) },
            { LookupText(a: 192008), LookupText(a: 192008) },
            { LookupText(a: 192676), LookupText(a: 192676) },
            { LookupText(a: 151898), LookupText(a: 151898) },
            { LookupText(a: 193702), LookupText(a: 193702) },
            { LookupText(a: 151912), LookupText(a: 151912) },
            { LookupText(a: 151744), LookupText(a: 151744) },
            { LookupText(a: 151758), LookupText(a: 151758) },
            { LookupText(a: 151772), LookupText(a: 151772) },
            { LookupText(a: 194978), LookupText(a: 151786) },
            { LookupText(a: 151786), LookupText(a: 151786) },
            { LookupText(a: 193488), LookupText(a: 193488) },
            { LookupText(a: 151800), LookupText(a: 151800) },
            { LookupText(a: 194986), LookupText(a: 151800) }
        };

        #endregion

        #region Country Methods

        /// <summary>
        /// Resolves input to a forward value in four steps and stops at the first hit: an exact
        /// alias lookup, a length gate, forward values that start with the input, then alias keys
        /// that the input starts with. Unmatched input comes back unchanged rather than null, so a
        /// caller cannot tell a miss from an input that was already a forward value. Only blank
        /// input yields null.
        /// </summary>
        internal static string Translate(object a)
        {
            // A non-string argument throws InvalidCastException here. A null argument passes the
            // cast and is then handled by the blank check.
            var value = (string)a;
            // Null, empty and whitespace-only input all count as blank, so a string of three
            // spaces yields null instead of being searched.
            if (IsBlank(a: value))
            {
                return null;
            }

            // Exact, case-sensitive match against alias keys, covering both alternate spellings
            // and the forward keys mapped to themselves. A hit is resolved in two hops: first
            // alias key to forward key, then forward key to forward value.
            if (GetAliases().TryGetValue(key: value, value: out var st))
            {
                // Uses the indexer rather than TryGetValue, so it throws KeyNotFoundException if
                // the alias value has no forward entry. Every alias value must therefore be a
                // forward key.
                return GetForward()[key: st];
            }

            // Inputs of five characters or fewer that missed the exact alias lookup get no prefix
            // search at all. For example, a three-character string that differs from an alias key
            // only in case falls through here and comes back unchanged. Surrounding whitespace
            // counts toward the length, because nothing trims the input.
            if (GetLength(a: value) <= 5)
            {
                // The caller gets its own string back as given, not null.
                return value;
            }

            // Case-insensitive search for a forward value that begins with the input, so here the
            // input is the prefix. For a six-character input, any forward value whose first six
            // characters equal it, ignoring case, matches. If several match, the first in the
            // reverse dictionary's enumeration order wins, so reordering the forward table can
            // change the result.
            var first = System.Linq.Enumerable.FirstOrDefault<string>(source: GetReverse().Keys, predicate: k => k.StartsWith(value: value, comparisonType: StringComparison.OrdinalIgnoreCase));
            // FirstOrDefault gives null when nothing matched. IsBlank treats null as blank, so
            // control then moves on to the alias prefix search.
            if (!IsBlank(a: first))
            {
                // The match is a key of the reverse map, which is a forward value, so no further
                // mapping is needed.
                return first;
            }

            // Here the direction is reversed: an alias key matches when the input begins with it,
            // ignoring case. Alias keys shorter than five characters are skipped, so a short key
            // cannot claim a longer input. For example, a nine-character input whose first five
            // characters equal a five-character alias key matches. Among several matches, the
            // first in the alias dictionary's enumeration order wins.
            var second = System.Linq.Enumerable.FirstOrDefault<string>(source: GetAliases().Keys, predicate: k => GetLength(a: k) >= 5 && value.StartsWith(value: k, comparisonType: StringComparison.OrdinalIgnoreCase));
            // A hit goes through the same two hops as the exact alias case, and the inner indexer
            // lookups throw under the same conditions. With no hit, the original input is returned
            // unchanged.
            return !IsBlank(a: second) ? GetForward()[key: GetAliases()[key: second]] : value;
        }

        /// <summary>
        /// Maps input toward a forward key instead of a forward value. Unlike Translate it has no
        /// length gate, so even a one-character input is prefix-searched against the forward
        /// values. It also returns null instead of the input on a miss. An exact alias hit returns
        /// the stored alias value as it is, while a prefix hit returns the forward key upper-cased.
        /// </summary>
        internal static string TranslateUpper(object a)
        {
            // Same cast as in Translate: a non-string argument throws InvalidCastException, and
            // null passes through to the blank check.
            var value = (string)a;
            // Blank input gives null, the same as in Translate.
            if (IsBlank(a: value))
            {
                return null;
            }

            // Exact, case-sensitive alias lookup. The value returned is the forward key the alias
            // points to, and ToUpperValue is not applied on this path.
            if (GetAliases().TryGetValue(key: value, value: out var result))
            {
                return result;
            }

            // Case-insensitive search for a forward value that starts with the input. The first
            // match in enumeration order wins, and null means no forward value did.
            var match = GetReverse()
                .Keys
                .FirstOrDefault(predicate: k => k.StartsWith(value: value, comparisonType: StringComparison.OrdinalIgnoreCase));
            // The matched standard name is mapped back to its forward key through the reverse map.
            // With no match the method returns null.
            // The empty-string fallback avoids passing null to TryGetValue, which would throw
            // ArgumentNullException when no prefix matched.
            if (GetReverse().TryGetValue(key: match ?? string.Empty, value: out var resultPart))
            {
                // Always reached when match is non-null, because match was taken from the reverse
                // map's own keys. The result is the forward key behind that value, and the cast is
                // needed because ToUpperValue returns object.
                return (string)ToUpperValue(a: resultPart);
            }

            return null;
        }

        /// <summary>
        /// Casts the argument and delegates to string.IsNullOrWhiteSpace, so it is true for null,
        /// empty or all-whitespace text. It is used both on caller input and on FirstOrDefault
        /// results, where null stands for no match.
        /// </summary>
        internal static bool IsBlank(object a)
        {
            return string.IsNullOrWhiteSpace(value: (string)a);
        }

        /// <summary>
        /// Throws NullReferenceException on null, since nothing here checks for it. Translate calls
        /// it only after the blank check or on dictionary keys, and Dictionary never holds a null
        /// key.
        /// </summary>
        internal static int GetLength(object a)
        {
            return ((string)a).Length;
        }

        /// <summary>
        /// Upper-cases with the invariant culture, so the output is the same on every machine
        /// whatever the current culture is. It returns object, so callers cast the result back to
        /// string.
        /// </summary>
        internal static object ToUpperValue(object a)
        {
            return ((string)a).ToUpperInvariant();
        }

        /// <summary>
        /// Fetches a string by integer index through Localization3.StringTable.cwao. All three
        /// dictionaries are filled through this call while the type initializer runs. An exception
        /// thrown here therefore makes every use of TextMap throw TypeInitializationException.
        /// </summary>
        internal static string LookupText(int a)
        {
            return Localization3.StringTable.cwao(a);
        }

        /// <summary>
        /// Internal, and it returns the live field itself, so code outside this class can read the
        /// forward table and also modify it. The reverse map is built once and would not follow
        /// such changes, after which a value found by prefix could fail to map back, or a new value
        /// would never be found.
        /// </summary>
        internal static Dictionary<string, string> GetForward()
        {
            return forwardNames;
        }

        /// <summary>
        /// Private accessor for the reverse map. It serves the prefix search over forward values in
        /// both Translate and TranslateUpper, and TranslateUpper's mapping back to forward keys.
        /// </summary>
        private static Dictionary<string, string> GetReverse()
        {
            return reverseNames;
        }

        /// <summary>
        /// Private accessor for the alias table. Translate and TranslateUpper reach aliasNames only
        /// through it, for both exact lookups and the key-prefix search.
        /// </summary>
        private static Dictionary<string, string> GetAliases()
        {
            return aliasNames;
        }

        #endregion
    }
}
