/*
 * Two private instance predicates each run a fixed chain of uma calls, and the rest of this part
 * is a set of small static forwarders over string and StringBuilder operations. Each predicate
 * passes start 0, a length argument that rises step by step, and a fresh array of entries, each
 * fetched by numeric ID through GetString. It returns true at the first call that returns true, so
 * the arrays for later lengths are never built once an earlier call succeeds. The forwarders take
 * and return object and cast inside, so callers must pass real string or StringBuilder instances.
 * No field is read or written in this part.
 */
namespace Telvozo.MyFamilyTree
{
	public partial class Metaphone3
	{
		/// <summary>
		/// NoInlining makes the JIT keep this as a separate call rather than merging it into its
		/// caller. The method runs eleven uma calls with start 0 and lengths 3 through 13, in that
		/// order, and returns true at the first that returns true. It yields false only when every
		/// call fails, because the length-13 result is returned as is. Each call it reaches builds
		/// a new array and calls GetString once per entry, so a miss costs the most: every array is
		/// built and every ID fetched.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool StartsWithFirstPrefixGroup()
		{
			// Every array in both predicates ends with a string.Empty entry after the fetched
			// texts. Keep that shape when adding or removing entries, so each list matches the
			// others that uma receives.
			if (uma(0, 3, new string[]
			{
				(string)GetString(117890),
				(string)GetString(117900),
				(string)GetString(117910),
				string.Empty
			}))
			{
				// Returning here skips building all remaining arrays, so no GetString calls are
				// made for lengths 4 through 13.
				return true;
			}
			// IDs 87624 and 87612 sit outside the run of evenly spaced neighbouring IDs in this
			// array, but they are fetched and passed exactly like the rest.
			if (uma(0, 4, new string[]
			{
				(string)GetString(117920),
				(string)GetString(117932),
				(string)GetString(117944),
				(string)GetString(117956),
				(string)GetString(117968),
				(string)GetString(117980),
				(string)GetString(87624),
				(string)GetString(117992),
				(string)GetString(118004),
				(string)GetString(118016),
				(string)GetString(118028),
				(string)GetString(118040),
				(string)GetString(118052),
				(string)GetString(118064),
				(string)GetString(118076),
				(string)GetString(118088),
				(string)GetString(118100),
				(string)GetString(118112),
				(string)GetString(118124),
				(string)GetString(118136),
				(string)GetString(118148),
				(string)GetString(118160),
				(string)GetString(118172),
				(string)GetString(118184),
				(string)GetString(118196),
				(string)GetString(118208),
				(string)GetString(118220),
				(string)GetString(118232),
				(string)GetString(87612),
				string.Empty
			}))
			{
				// A true from the length-4 call ends the method before the length-5 array is
				// allocated.
				return true;
			}
			// IDs 100324 and 105946 break the otherwise regular sequence here, but each still goes
			// through GetString like its neighbours.
			if (uma(0, 5, new string[]
			{
				(string)GetString(118244),
				(string)GetString(118258),
				(string)GetString(118272),
				(string)GetString(118286),
				(string)GetString(118300),
				(string)GetString(118314),
				(string)GetString(118328),
				(string)GetString(118342),
				(string)GetString(118356),
				(string)GetString(118370),
				(string)GetString(118384),
				(string)GetString(118398),
				(string)GetString(118412),
				(string)GetString(118426),
				(string)GetString(118440),
				(string)GetString(118454),
				(string)GetString(118468),
				(string)GetString(118482),
				(string)GetString(100324),
				(string)GetString(118496),
				(string)GetString(118510),
				(string)GetString(118524),
				(string)GetString(118538),
				(string)GetString(118552),
				(string)GetString(118566),
				(string)GetString(118580),
				(string)GetString(118594),
				(string)GetString(118608),
				(string)GetString(118622),
				(string)GetString(118636),
				(string)GetString(118650),
				(string)GetString(118664),
				(string)GetString(105946),
				(string)GetString(118678),
				(string)GetString(118692),
				(string)GetString(118706),
				(string)GetString(118720),
				(string)GetString(118734),
				(string)GetString(118748),
				(string)GetString(118762),
				(string)GetString(118776),
				(string)GetString(118790),
				(string)GetString(118804),
				(string)GetString(118818),
				(string)GetString(118832),
				(string)GetString(118846),
				(string)GetString(118860),
				(string)GetString(118874),
				(string)GetString(118888),
				(string)GetString(118902),
				(string)GetString(118916),
				(string)GetString(118930),
				(string)GetString(118944),
				string.Empty
			}))
			{
				return true;
			}
			// The length-6 array mixes the running sequence with IDs 100026 and 101384. Order
			// inside the array does not change which call runs; only the order of the if
			// statements decides that.
			if (uma(0, 6, new string[]
			{
				(string)GetString(118958),
				(string)GetString(118974),
				(string)GetString(118990),
				(string)GetString(119006),
				(string)GetString(119022),
				(string)GetString(100026),
				(string)GetString(119038),
				(string)GetString(119054),
				(string)GetString(119070),
				(string)GetString(119086),
				(string)GetString(119102),
				(string)GetString(119118),
				(string)GetString(119134),
				(string)GetString(119150),
				(string)GetString(119166),
				(string)GetString(101384),
				(string)GetString(119182),
				(string)GetString(119198),
				(string)GetString(119214),
				(string)GetString(119230),
				(string)GetString(119246),
				(string)GetString(119262),
				(string)GetString(119278),
				(string)GetString(119294),
				(string)GetString(119310),
				(string)GetString(119326),
				(string)GetString(119342),
				(string)GetString(119358),
				(string)GetString(119374),
				(string)GetString(119390),
				(string)GetString(119406),
				(string)GetString(119422),
				(string)GetString(119438),
				(string)GetString(119454),
				(string)GetString(119470),
				(string)GetString(119486),
				(string)GetString(119502),
				(string)GetString(119518),
				(string)GetString(119534),
				(string)GetString(119550),
				(string)GetString(119566),
				(string)GetString(119582),
				(string)GetString(119598),
				(string)GetString(119614),
				(string)GetString(119630),
				(string)GetString(119646),
				(string)GetString(119662),
				(string)GetString(119678),
				(string)GetString(119694),
				(string)GetString(119710),
				(string)GetString(119726),
				(string)GetString(119742),
				(string)GetString(119758),
				(string)GetString(119774),
				(string)GetString(119790),
				(string)GetString(119806),
				(string)GetString(119822),
				(string)GetString(119838),
				(string)GetString(119854),
				(string)GetString(119870),
				(string)GetString(119886),
				(string)GetString(119902),
				(string)GetString(119918),
				(string)GetString(119934),
				(string)GetString(119950),
				(string)GetString(119966),
				(string)GetString(119982),
				(string)GetString(119998),
				(string)GetString(120014),
				(string)GetString(120030),
				(string)GetString(120046),
				(string)GetString(120062),
				(string)GetString(120078),
				(string)GetString(120094),
				(string)GetString(120110),
				(string)GetString(120126),
				(string)GetString(120142),
				string.Empty
			}))
			{
				return true;
			}
			// IDs 120950 through 121040 appear twice in a row in this array, so each of those six
			// IDs is fetched twice whenever this length-7 call is reached.
			if (uma(0, 7, new string[]
			{
				(string)GetString(120158),
				(string)GetString(120176),
				(string)GetString(120194),
				(string)GetString(120212),
				(string)GetString(120230),
				(string)GetString(120248),
				(string)GetString(120266),
				(string)GetString(120284),
				(string)GetString(120302),
				(string)GetString(120320),
				(string)GetString(120338),
				(string)GetString(120356),
				(string)GetString(120374),
				(string)GetString(120392),
				(string)GetString(120410),
				(string)GetString(120428),
				(string)GetString(120446),
				(string)GetString(120464),
				(string)GetString(120482),
				(string)GetString(120500),
				(string)GetString(120518),
				(string)GetString(120536),
				(string)GetString(120554),
				(string)GetString(120572),
				(string)GetString(120590),
				(string)GetString(120608),
				(string)GetString(120626),
				(string)GetString(120644),
				(string)GetString(120662),
				(string)GetString(120680),
				(string)GetString(120698),
				(string)GetString(120716),
				(string)GetString(120734),
				(string)GetString(120752),
				(string)GetString(120770),
				(string)GetString(120788),
				(string)GetString(120806),
				(string)GetString(120824),
				(string)GetString(120842),
				(string)GetString(120860),
				(string)GetString(120878),
				(string)GetString(120896),
				(string)GetString(120914),
				(string)GetString(120932),
				(string)GetString(120950),
				(string)GetString(120968),
				(string)GetString(120986),
				(string)GetString(121004),
				(string)GetString(121022),
				(string)GetString(121040),
				(string)GetString(120950),
				(string)GetString(120968),
				(string)GetString(120986),
				(string)GetString(121004),
				(string)GetString(121022),
				(string)GetString(121040),
				(string)GetString(121058),
				(string)GetString(121076),
				(string)GetString(121094),
				(string)GetString(121112),
				(string)GetString(121130),
				(string)GetString(121148),
				(string)GetString(121166),
				(string)GetString(121184),
				(string)GetString(121202),
				(string)GetString(121220),
				(string)GetString(121238),
				(string)GetString(121256),
				(string)GetString(121274),
				(string)GetString(121292),
				(string)GetString(121310),
				(string)GetString(121328),
				(string)GetString(121346),
				(string)GetString(121364),
				(string)GetString(121382),
				(string)GetString(121400),
				(string)GetString(121418),
				(string)GetString(121436),
				(string)GetString(121454),
				(string)GetString(121472),
				(string)GetString(121490),
				(string)GetString(121508),
				(string)GetString(121526),
				(string)GetString(121544),
				(string)GetString(121562),
				(string)GetString(121580),
				(string)GetString(121598),
				(string)GetString(121616),
				(string)GetString(121634),
				(string)GetString(121652),
				(string)GetString(121670),
				(string)GetString(121688),
				string.Empty
			}))
			{
				return true;
			}
			// ID 110870 is the one entry in the length-8 array taken from outside the consecutive
			// block.
			if (uma(0, 8, new string[]
			{
				(string)GetString(121706),
				(string)GetString(121726),
				(string)GetString(121746),
				(string)GetString(121766),
				(string)GetString(121786),
				(string)GetString(121806),
				(string)GetString(121826),
				(string)GetString(121846),
				(string)GetString(121866),
				(string)GetString(121886),
				(string)GetString(121906),
				(string)GetString(121926),
				(string)GetString(121946),
				(string)GetString(121966),
				(string)GetString(121986),
				(string)GetString(122006),
				(string)GetString(122026),
				(string)GetString(110870),
				(string)GetString(122046),
				(string)GetString(122066),
				(string)GetString(122086),
				(string)GetString(122106),
				(string)GetString(122126),
				(string)GetString(122146),
				(string)GetString(122166),
				(string)GetString(122186),
				(string)GetString(122206),
				(string)GetString(122226),
				(string)GetString(122246),
				(string)GetString(122266),
				(string)GetString(122286),
				string.Empty
			}))
			{
				return true;
			}
			// The length-9 and length-10 calls are reached only after lengths 3 through 8 have all
			// returned false.
			if (uma(0, 9, new string[]
			{
				(string)GetString(122306),
				(string)GetString(122328),
				(string)GetString(122350),
				(string)GetString(122372),
				(string)GetString(122394),
				(string)GetString(122416),
				(string)GetString(122438),
				(string)GetString(122460),
				(string)GetString(122482),
				(string)GetString(122504),
				(string)GetString(122526),
				(string)GetString(122548),
				(string)GetString(122570),
				(string)GetString(122592),
				(string)GetString(122614),
				(string)GetString(122636),
				(string)GetString(122658),
				(string)GetString(122680),
				(string)GetString(122702),
				string.Empty
			}))
			{
				return true;
			}
			// Like every array here, this one is built anew on each call; no array is cached
			// between calls of the method.
			if (uma(0, 10, new string[]
			{
				(string)GetString(122724),
				(string)GetString(122748),
				(string)GetString(122772),
				(string)GetString(122796),
				(string)GetString(122820),
				(string)GetString(122844),
				(string)GetString(122868),
				(string)GetString(122892),
				(string)GetString(122916),
				(string)GetString(122940),
				(string)GetString(122964),
				(string)GetString(122988),
				(string)GetString(123012),
				(string)GetString(123036),
				(string)GetString(123060),
				(string)GetString(123084),
				(string)GetString(123108),
				(string)GetString(123132),
				string.Empty
			}))
			{
				return true;
			}
			// Only three IDs feed the length-11 call, so the chain gets cheaper per step near its
			// end.
			if (uma(0, 11, new string[]
			{
				(string)GetString(123156),
				(string)GetString(123182),
				(string)GetString(123208),
				string.Empty
			}))
			{
				return true;
			}
			// Lengths 12 and 13 each pass a single fetched ID plus the trailing empty entry.
			if (uma(0, 12, new string[]
			{
				(string)GetString(123234),
				string.Empty
			}))
			{
				return true;
			}
			// The last call's result is returned directly instead of going through an if, which
			// keeps the method's false outcome tied to this final call.
			return uma(0, 13, new string[]
			{
				(string)GetString(123262),
				string.Empty
			});
		}
		/// <summary>
		/// Same structure as StartsWithFirstPrefixGroup with a separate table. Eight uma calls with
		/// start 0 and lengths 3 through 10 run in ascending order, returning true at the first hit
		/// and otherwise whatever the length-10 call returns. Neither predicate calls the other, so
		/// a caller that needs both runs them separately, and each repeats its own allocation and
		/// GetString work.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool StartsWithSecondPrefixGroup()
		{
			// ID 65640 is listed twice in this length-3 array, so it is fetched twice each time
			// this call is reached.
			if (uma(0, 3, new string[]
			{
				(string)GetString(65640),
				(string)GetString(123292),
				(string)GetString(65640),
				(string)GetString(123302),
				(string)GetString(123312),
				string.Empty
			}))
			{
				return true;
			}
			// IDs 123346, 123358, 99594, 123382 and 123562 each occur twice in this array, and
			// every occurrence costs its own GetString call.
			if (uma(0, 4, new string[]
			{
				(string)GetString(123322),
				(string)GetString(123334),
				(string)GetString(123346),
				(string)GetString(123358),
				(string)GetString(123370),
				(string)GetString(123382),
				(string)GetString(123394),
				(string)GetString(123406),
				(string)GetString(123418),
				(string)GetString(123430),
				(string)GetString(99594),
				(string)GetString(123442),
				(string)GetString(123454),
				(string)GetString(123466),
				(string)GetString(123346),
				(string)GetString(123478),
				(string)GetString(123490),
				(string)GetString(123502),
				(string)GetString(123514),
				(string)GetString(123526),
				(string)GetString(123538),
				(string)GetString(123358),
				(string)GetString(123550),
				(string)GetString(99594),
				(string)GetString(123562),
				(string)GetString(123574),
				(string)GetString(123586),
				(string)GetString(123598),
				(string)GetString(123610),
				(string)GetString(123622),
				(string)GetString(123634),
				(string)GetString(123382),
				(string)GetString(123562),
				string.Empty
			}))
			{
				return true;
			}
			// IDs 123828 and 124066 are each listed twice among the length-5 entries.
			if (uma(0, 5, new string[]
			{
				(string)GetString(123646),
				(string)GetString(123660),
				(string)GetString(123674),
				(string)GetString(123688),
				(string)GetString(123702),
				(string)GetString(123716),
				(string)GetString(123730),
				(string)GetString(123744),
				(string)GetString(123758),
				(string)GetString(123772),
				(string)GetString(123786),
				(string)GetString(123800),
				(string)GetString(123814),
				(string)GetString(123828),
				(string)GetString(123842),
				(string)GetString(123856),
				(string)GetString(123870),
				(string)GetString(123884),
				(string)GetString(123898),
				(string)GetString(123912),
				(string)GetString(123926),
				(string)GetString(123940),
				(string)GetString(123954),
				(string)GetString(123968),
				(string)GetString(86328),
				(string)GetString(123982),
				(string)GetString(123996),
				(string)GetString(124010),
				(string)GetString(124024),
				(string)GetString(124038),
				(string)GetString(124052),
				(string)GetString(124066),
				(string)GetString(124080),
				(string)GetString(124094),
				(string)GetString(124108),
				(string)GetString(124122),
				(string)GetString(124136),
				(string)GetString(124150),
				(string)GetString(124164),
				(string)GetString(123828),
				(string)GetString(124178),
				(string)GetString(124192),
				(string)GetString(124206),
				(string)GetString(124066),
				(string)GetString(124220),
				(string)GetString(124234),
				(string)GetString(124248),
				(string)GetString(124262),
				(string)GetString(124276),
				(string)GetString(124290),
				(string)GetString(124304),
				(string)GetString(124318),
				(string)GetString(124332),
				(string)GetString(124346),
				string.Empty
			}))
			{
				return true;
			}
			// This is the largest array in the method, and several IDs recur in it. 124392, 124408
			// and 124472 appear three times each, and 124360, 124376, 124456, 124488, 124536,
			// 124664, 124696 and 125160 twice each. All occurrences are fetched separately.
			if (uma(0, 6, new string[]
			{
				(string)GetString(124360),
				(string)GetString(124376),
				(string)GetString(124392),
				(string)GetString(124408),
				(string)GetString(124424),
				(string)GetString(124440),
				(string)GetString(124456),
				(string)GetString(124472),
				(string)GetString(124488),
				(string)GetString(45126),
				(string)GetString(124504),
				(string)GetString(124520),
				(string)GetString(124536),
				(string)GetString(124552),
				(string)GetString(124568),
				(string)GetString(124584),
				(string)GetString(124600),
				(string)GetString(124616),
				(string)GetString(124632),
				(string)GetString(124648),
				(string)GetString(124664),
				(string)GetString(124680),
				(string)GetString(124696),
				(string)GetString(124712),
				(string)GetString(124728),
				(string)GetString(124744),
				(string)GetString(124760),
				(string)GetString(124776),
				(string)GetString(124392),
				(string)GetString(124792),
				(string)GetString(124808),
				(string)GetString(124824),
				(string)GetString(124840),
				(string)GetString(124856),
				(string)GetString(124536),
				(string)GetString(124872),
				(string)GetString(124696),
				(string)GetString(124888),
				(string)GetString(124904),
				(string)GetString(124920),
				(string)GetString(124936),
				(string)GetString(124952),
				(string)GetString(124968),
				(string)GetString(124984),
				(string)GetString(124472),
				(string)GetString(125000),
				(string)GetString(125016),
				(string)GetString(125032),
				(string)GetString(125048),
				(string)GetString(125064),
				(string)GetString(124408),
				(string)GetString(125080),
				(string)GetString(125096),
				(string)GetString(125112),
				(string)GetString(125128),
				(string)GetString(125144),
				(string)GetString(124360),
				(string)GetString(125160),
				(string)GetString(125176),
				(string)GetString(124392),
				(string)GetString(125192),
				(string)GetString(124376),
				(string)GetString(124472),
				(string)GetString(100452),
				(string)GetString(125208),
				(string)GetString(125224),
				(string)GetString(125240),
				(string)GetString(125256),
				(string)GetString(125272),
				(string)GetString(125288),
				(string)GetString(125304),
				(string)GetString(125320),
				(string)GetString(124408),
				(string)GetString(125336),
				(string)GetString(124488),
				(string)GetString(125352),
				(string)GetString(125368),
				(string)GetString(124456),
				(string)GetString(125384),
				(string)GetString(125400),
				(string)GetString(125416),
				(string)GetString(125432),
				(string)GetString(125448),
				(string)GetString(125464),
				(string)GetString(125480),
				(string)GetString(125496),
				(string)GetString(125512),
				(string)GetString(124664),
				(string)GetString(125528),
				(string)GetString(125544),
				(string)GetString(125560),
				(string)GetString(125576),
				(string)GetString(102420),
				(string)GetString(125160),
				(string)GetString(125592),
				string.Empty
			}))
			{
				return true;
			}
			// IDs 125608, 125626 and 125698 each appear twice in the length-7 array.
			if (uma(0, 7, new string[]
			{
				(string)GetString(125608),
				(string)GetString(125626),
				(string)GetString(125644),
				(string)GetString(125662),
				(string)GetString(125680),
				(string)GetString(125698),
				(string)GetString(125716),
				(string)GetString(125734),
				(string)GetString(125752),
				(string)GetString(125770),
				(string)GetString(125788),
				(string)GetString(125806),
				(string)GetString(125824),
				(string)GetString(125842),
				(string)GetString(125860),
				(string)GetString(125878),
				(string)GetString(125896),
				(string)GetString(125914),
				(string)GetString(125932),
				(string)GetString(125950),
				(string)GetString(125968),
				(string)GetString(125986),
				(string)GetString(126004),
				(string)GetString(126022),
				(string)GetString(126040),
				(string)GetString(126058),
				(string)GetString(126076),
				(string)GetString(126094),
				(string)GetString(126112),
				(string)GetString(126130),
				(string)GetString(126148),
				(string)GetString(126166),
				(string)GetString(126184),
				(string)GetString(126202),
				(string)GetString(126220),
				(string)GetString(125608),
				(string)GetString(126238),
				(string)GetString(126256),
				(string)GetString(126274),
				(string)GetString(126292),
				(string)GetString(126310),
				(string)GetString(126328),
				(string)GetString(126346),
				(string)GetString(126364),
				(string)GetString(126382),
				(string)GetString(126400),
				(string)GetString(126418),
				(string)GetString(126436),
				(string)GetString(126454),
				(string)GetString(126472),
				(string)GetString(126490),
				(string)GetString(126508),
				(string)GetString(125698),
				(string)GetString(126526),
				(string)GetString(126544),
				(string)GetString(126562),
				(string)GetString(125626),
				string.Empty
			}))
			{
				return true;
			}
			// ID 89156 is the one entry here drawn from outside the consecutive block of length-8
			// IDs.
			if (uma(0, 8, new string[]
			{
				(string)GetString(126580),
				(string)GetString(126600),
				(string)GetString(126620),
				(string)GetString(126640),
				(string)GetString(126660),
				(string)GetString(126680),
				(string)GetString(126700),
				(string)GetString(126720),
				(string)GetString(126740),
				(string)GetString(126760),
				(string)GetString(126780),
				(string)GetString(126800),
				(string)GetString(126820),
				(string)GetString(126840),
				(string)GetString(126860),
				(string)GetString(126880),
				(string)GetString(126900),
				(string)GetString(126920),
				(string)GetString(126940),
				(string)GetString(126960),
				(string)GetString(126980),
				(string)GetString(127000),
				(string)GetString(127020),
				(string)GetString(127040),
				(string)GetString(127060),
				(string)GetString(127080),
				(string)GetString(89156),
				(string)GetString(127100),
				(string)GetString(127120),
				(string)GetString(127140),
				(string)GetString(127160),
				(string)GetString(127180),
				(string)GetString(127200),
				(string)GetString(127220),
				string.Empty
			}))
			{
				return true;
			}
			// Reached only when lengths 3 through 8 all returned false.
			if (uma(0, 9, new string[]
			{
				(string)GetString(127240),
				(string)GetString(127262),
				(string)GetString(127284),
				(string)GetString(127306),
				(string)GetString(127328),
				(string)GetString(127350),
				(string)GetString(127372),
				(string)GetString(127394),
				(string)GetString(127416),
				(string)GetString(127438),
				(string)GetString(127460),
				(string)GetString(127482),
				(string)GetString(127504),
				(string)GetString(127526),
				(string)GetString(127548),
				(string)GetString(127570),
				(string)GetString(127592),
				string.Empty
			}))
			{
				return true;
			}
			// A single fetched ID decides the result when every shorter call has failed.
			return uma(0, 10, new string[]
			{
				(string)GetString(127614),
				string.Empty
			});
		}
		/// <summary>
		/// Calls apsb on cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT with no arguments and discards
		/// nothing, since apsb returns void here. Any effect this method has is entirely that of
		/// apsb.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
		}
		/// <summary>
		/// Returns the constant true. Because of NoInlining the JIT must emit a real call, so the
		/// value cannot be folded into a caller's condition at compile time.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}
		/// <summary>
		/// Returns the constant false, also kept as a real call by NoInlining, so a branch that
		/// tests it is not removed by the JIT.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}
		/// <summary>
		/// The cast to string throws InvalidCastException for any other type, and a null argument
		/// passes the cast but throws NullReferenceException at ToUpper. ToUpper with no argument
		/// uses the current culture, so the same input can uppercase differently under different
		/// cultures, as with the Turkish dotted and dotless i.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ToUpperText(object text)
		{
			return ((string)text).ToUpper();
		}
		/// <summary>
		/// Counts UTF-16 code units, not visible letters, so a character outside the Basic
		/// Multilingual Plane adds 2. For example, "SMITH" gives 5.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetTextLength(object text)
		{
			return ((string)text).Length;
		}
		/// <summary>
		/// The index must lie from 0 to Length - 1, or the string indexer throws
		/// IndexOutOfRangeException. For "ABC", index 2 returns 'C'.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static char GetTextChar(object text, int index)
		{
			return ((string)text)[index];
		}
		/// <summary>
		/// A start equal to the length returns an empty string, while a negative start or one past
		/// the length throws ArgumentOutOfRangeException. For example, "SMITH" from 2 gives "ITH".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SubstringFrom(object text, int start)
		{
			return ((string)text).Substring(start);
		}
		/// <summary>
		/// StringBuilder.Append returns the same builder, so the object returned is the instance
		/// passed in, now longer. A null text appends nothing and leaves the length unchanged.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object AppendText(object builder, object text)
		{
			return ((global::System.Text.StringBuilder)builder).Append((string)text);
		}
		/// <summary>
		/// Every numeric ID used by the two predicates above is resolved here. The ID goes
		/// unchanged to appo, and its result comes back as object for the caller to cast to string.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetString(int id)
		{
			return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
		/// <summary>
		/// string.Concat treats a null argument as empty, so null and "AB" give "AB". A non-string
		/// argument still throws at the cast, before Concat runs.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ConcatText(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}
		/// <summary>
		/// string.Equals(string) compares ordinally and case-sensitively, so "ab" and "AB" are not
		/// equal. A null first argument throws NullReferenceException, while a null second argument
		/// simply returns false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool TextEquals(object first, object second)
		{
			return ((string)first).Equals((string)second);
		}
		/// <summary>
		/// Both start and start + length must stay within the text, or Substring throws
		/// ArgumentOutOfRangeException. For example, "SCHMIDT" with start 1 and length 3 gives
		/// "CHM", and a length of 0 gives an empty string.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SubstringRange(object text, int start, int length)
		{
			return ((string)text).Substring(start, length);
		}
		/// <summary>
		/// A smaller length drops characters from the end, a larger one pads with '\0' characters,
		/// and a negative one throws ArgumentOutOfRangeException. For example, a builder holding
		/// "KNT" set to 2 then holds "KN".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetBuilderLength(object builder, int length)
		{
			((global::System.Text.StringBuilder)builder).Length = length;
		}
		/// <summary>
		/// Reads the builder's current character count without building a string, so it is cheap to
		/// call after each append or truncation.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetBuilderLength(object builder)
		{
			return ((global::System.Text.StringBuilder)builder).Length;
		}
		/// <summary>
		/// Reads one character in place, which is valid only from 0 to Length - 1. For example, a
		/// builder holding "KN" gives 'N' at index 1.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static char GetBuilderChar(object builder, int index)
		{
			return ((global::System.Text.StringBuilder)builder)[index];
		}
		/// <summary>
		/// Returns the zero-based position of the first match under the given comparison, or -1
		/// when there is none, and an empty value returns 0. For example, "BAKER" searched for "KE"
		/// with StringComparison.Ordinal gives 2, while "ke" gives -1 unless an IgnoreCase
		/// comparison is passed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int IndexOfText(object text, object value, global::System.StringComparison comparison)
		{
			return ((string)text).IndexOf((string)value, comparison);
		}
	}
}
