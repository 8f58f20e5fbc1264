/*
 * Works out date facts about a chart node's spouse relationships. It checks whether a node's date
 * falls before a spouse's birth or the marriage, picks the Former, Current or Future mode to draw
 * a spouse in, builds the marriage and end-of-marriage label lines, and finds the earliest and
 * latest dates across marriage and divorce. Nodes arrive as object and are cast to Node or
 * NodeAnchor through small wrappers. Each public method looks up the SpouseLink between the two
 * persons again through RelationshipQueries.FindSpouseLink. Marriage and end dates come from
 * GetMarriageDate and GetEndDate, which return null when there is no link or the privacy filter
 * hides the fact.
 */
using System.Collections.Generic;
using System.Linq;
using Calculations;
using ChartLabels;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using Conversion;
using DateConversion;
using DateDisplay;
using FamilyTree.Charts;
using Layout;
using PersonVisibility;
using AgeCalculator = Calculations.AgeCalculator;

namespace Genealogy4
{
    /// <summary>
    /// Has only static members and no fields, so each result depends only on the arguments, the
    /// relationship data and the ChartViewModel settings read during that call.
    /// </summary>
    internal abstract class SpouseDateHelpers
    {
        /// <summary>
        /// Returns true when either node is missing, when the node is filtered, or when the node's
        /// own person was born after the node's date. Otherwise it returns true only if the spouse
        /// was born after the node's date. It returns false when either of those two dates is
        /// unknown.
        /// </summary>
        internal static bool IsBirthOrderValid(object node, object spouseNode)
        {
            if (node == null || spouseNode == null)
            {
                return true;
            }
            if (((NodeLogic)GetNodeLogic(node)).IsFiltered)
            {
                return true;
            }
            double? nodeDate = ((NodeLogic)GetNodeLogic(node)).DisplayDate;
            double? birthDate = ((Person)GetNodePerson(node))?.BirthDate?.DisplayDate?.FirstDate;
            double? spouseBirthDate = ((Person)GetNodePerson(spouseNode))?.BirthDate?.DisplayDate?.FirstDate;
            // Lifted comparisons on double? yield false when either side is null, so an unknown
            // birth date never takes this early exit.
            if (birthDate.HasValue && nodeDate.HasValue && birthDate > nodeDate)
            {
                return true;
            }
            if (!spouseBirthDate.HasValue || !nodeDate.HasValue)
            {
                return false;
            }
            return spouseBirthDate > nodeDate;
        }

        /// <summary>
        /// Expects both arguments to be non-null Node instances, because the filter checks cast
        /// them before any date is read. If either node is filtered, the check is waived and the
        /// method returns true.
        /// </summary>
        internal static bool IsDateWithinSpouseRange(object node, object spouseNode)
        {
            if (IsNodeFiltered(GetNodeLogic(node)))
            {
                return true;
            }
            if (IsNodeFiltered(GetNodeLogic(spouseNode)))
            {
                return true;
            }
            double? nodeDate = ((NodeLogic)GetNodeLogic(node)).DisplayDate;
            bool isApproximate;
            double? marriageDate = GetMarriageDate(node, spouseNode, out isApproximate)?.FirstDate;
            // This is false when either date is null. An unknown or hidden marriage therefore
            // never counts as lying after the node's date.
            return nodeDate < marriageDate;
        }

        /// <summary>
        /// Decides the order of checks below. An ended relationship comes first, then a marriage
        /// that is still ahead or in progress, then the link status alone. Missing dates make each
        /// date comparison false, so a pair with no dates falls through to the status switch.
        /// </summary>
        internal static cz.ChartMode GetSpouseStatusLevel(object node, object spouseNode)
        {
            SpouseLink link = (SpouseLink)FindSpouseLinkFor(GetNodePerson(node), ((Node)spouseNode).Person);
            double? nodeDate = ((Node)node).NodeLogic.DisplayDate;
            bool endIsApproximate;
            bool isDeath;
            double? endDate = GetEndDate(node, spouseNode, out endIsApproximate, out isDeath)?.FirstDate;
            bool marriageIsApproximate;
            double? marriageDate = GetMarriageDate(node, spouseNode, out marriageIsApproximate)?.FirstDate;

            // Example: end 250, node date 300. A Divorced link gives Former and a Deceased link
            // gives Current. Any other status, such as Engaged, falls through to the checks below.
            if (endDate < nodeDate && link != null)
            {
                switch (link.SpouseRelationshipStatus)
                {
                    case SpouseRelationshipStatus.Separated:
                    case SpouseRelationshipStatus.DivorceFiled:
                    case SpouseRelationshipStatus.Former:
                    case SpouseRelationshipStatus.Divorced:
                    case SpouseRelationshipStatus.Annulled:
                    case SpouseRelationshipStatus.Dissolved:
                        return cz.ChartMode.Former;
                    case SpouseRelationshipStatus.Deceased:
                        return cz.ChartMode.Current;
                }
            }

            // Example: marriage 400, node date 300. A link whose status is the enum's default
            // value gives Future. Any other status, or no link, gives Current.
            if (marriageDate > nodeDate)
            {
                return link != null && link.SpouseRelationshipStatus == default(SpouseRelationshipStatus)
                    ? cz.ChartMode.Future
                    : cz.ChartMode.Current;
            }

            // This covers a node date inside the span from marriage to end, such as marriage 200,
            // end 400 and node 300. The status test matches the branch above.
            if (marriageDate <= nodeDate && endDate >= nodeDate)
            {
                return link != null && link.SpouseRelationshipStatus == default(SpouseRelationshipStatus)
                    ? cz.ChartMode.Future
                    : cz.ChartMode.Current;
            }

            if (link == null)
            {
                return cz.ChartMode.Current;
            }
            // Any status not listed here, including the ended ones that did not match the date
            // check above, is drawn as Former.
            switch (link.SpouseRelationshipStatus)
            {
                case SpouseRelationshipStatus.Engaged:
                    return cz.ChartMode.Future;
                case SpouseRelationshipStatus.Current:
                case SpouseRelationshipStatus.Deceased:
                    return cz.ChartMode.Current;
                default:
                    return cz.ChartMode.Former;
            }
        }

        /// <summary>
        /// Returns null when the persons have no link or the marriage date is missing or hidden.
        /// Otherwise it joins the relationship label, the formatted date and, if enabled, the
        /// marriage place into one line.
        /// </summary>
        internal static string GetMarriageDescription(object node, object spouseNode)
        {
            SpouseLink link = RelationshipQueries.FindSpouseLink(GetNodePerson(node), GetNodePerson(spouseNode));
            if (link == null)
            {
                return null;
            }
            bool isApproximate;
            CustomDate date = GetMarriageDate(node, spouseNode, out isApproximate);
            if (date == null)
            {
                return null;
            }
            bool abbreviations = GetDescriptionMode() == ChartDateDescriptionMode.Abbreviations;
            bool symbols = GetDescriptionMode() == ChartDateDescriptionMode.Symbols;
            bool yearOnly = GetDisplayMode() == ChartDateDisplayMode.YearOnly;
            bool showPlaces = IsDateFlagEnabled();
            string label = RelationshipPhrases.GetDateOrPlaceText(link, abbreviations, symbols);
            // A date is formatted as approximate if the event date is itself approximate or the
            // chart shows years only.
            string dateText = DateFormatting2.FormatDateValue(date, isApproximate | yearOnly);
            string place;
            if (showPlaces)
            {
                Fact marriage = link.PrimaryMarriage;
                place = marriage != null ? marriage.PlaceDetails.Description : null;
                // A marriage with no place description still passes an empty string, so
                // BuildDateLine gets the same place value as when places are turned off.
                if (place == null)
                {
                    place = string.Empty;
                }
            }
            else
            {
                place = string.Empty;
            }
            return PersonLabelFormatter.BuildDateLine(dateText, place, null, label, null, null, false);
        }

        /// <summary>
        /// Works like GetMarriageDescription but for the end of the relationship. It passes no
        /// place, and the label depends on whether the end came from a death or a divorce.
        /// </summary>
        internal static string GetDivorceDescription(object node, object spouseNode)
        {
            SpouseLink link = RelationshipQueries.FindSpouseLink(GetNodePerson(node), GetNodePerson(spouseNode));
            if (link == null)
            {
                return null;
            }
            bool isApproximate;
            bool isDeath;
            CustomDate date = GetEndDate(node, spouseNode, out isApproximate, out isDeath);
            if (date == null)
            {
                return null;
            }
            bool abbreviations = ChartViewModel.GetDateDescriptionMode() == ChartDateDescriptionMode.Abbreviations;
            bool symbols = GetDescriptionMode() == ChartDateDescriptionMode.Symbols;
            bool yearOnly = GetDisplayMode() == ChartDateDisplayMode.YearOnly;
            // A death-based end uses the sex label with a null person. A divorce-based end uses
            // the divorce phrase for this link.
            string label = isDeath
                ? RelationshipPhrases.GetPersonSexLabel(null, abbreviations, symbols)
                : RelationshipPhrases.Divorced(link, abbreviations, symbols);
            return PersonLabelFormatter.BuildDateLine(DateFormatting2.FormatDateValue(date, isApproximate | yearOnly), null, null, label, null, null, false);
        }

        /// <summary>
        /// The out flag is set before any early return, so callers always get false when no date is
        /// returned. The date comes only from the primary marriage, and only when the privacy
        /// filter shows it for this link.
        /// </summary>
        private static CustomDate GetMarriageDate(object node, object spouseNode, out bool isApproximate)
        {
            isApproximate = false;
            SpouseLink link = RelationshipQueries.FindSpouseLink(((Node)node).Person, ((Node)spouseNode).Person);
            if (link == null)
            {
                return null;
            }
            if (!AreEquivalent(link, GetPrimaryMarriage(link)))
            {
                return null;
            }
            return AgeCalculator.GetEventDate(GetNodePerson(node), GetPrimaryMarriage(link), out isApproximate);
        }

        /// <summary>
        /// For any status other than Deceased, it returns the visible primary divorce date. For
        /// Deceased, it returns a death date and sets isDeath. On that path isApproximate stays
        /// false.
        /// </summary>
        private static CustomDate GetEndDate(object node, object spouseNode, out bool isApproximate, out bool isDeath)
        {
            isApproximate = false;
            isDeath = false;
            SpouseLink link = RelationshipQueries.FindSpouseLink(GetNodePerson(node), ((Node)spouseNode).Person);
            if (link == null)
            {
                return null;
            }
            if (link.SpouseRelationshipStatus != SpouseRelationshipStatus.Deceased)
            {
                if (!AreEquivalent(link, GetPrimaryDivorce(link)))
                {
                    return null;
                }
                return AgeCalculator.GetEventDate(GetNodePerson(node), link.PrimaryDivorce, out isApproximate);
            }

            isDeath = true;
            Person person = ((Node)node).Person;
            CustomDate deathDate = person != null ? person.DeathDate : null;
            Person spouse = ((Node)spouseNode).Person;
            CustomDate spouseDeathDate = spouse != null ? spouse.DeathDate : null;
            double? firstDeath = deathDate?.DisplayDate?.FirstDate;
            bool hasDeathDate = firstDeath.HasValue;
            double? firstSpouseDeath = spouseDeathDate?.DisplayDate?.FirstDate;
            bool hasSpouseDeathDate = firstSpouseDeath.HasValue;

            // When both deaths are dated, the earlier one ends the relationship. Example: person
            // 300, spouse 250 gives the spouse's display date of 250. A tie returns the person's
            // own date.
            if (hasDeathDate && hasSpouseDeathDate)
            {
                if (((CustomDate)GetDisplayDate(deathDate)).FirstDate > ((CustomDate)GetDisplayDate(spouseDeathDate)).FirstDate)
                {
                    return (CustomDate)GetDisplayDate(spouseDeathDate);
                }
                return (CustomDate)GetDisplayDate(deathDate);
            }
            // A lone death date counts only if the other partner is marked living. If both are
            // dead but one date is unknown, the method falls through and returns null.
            if (hasDeathDate)
            {
                Person livingSpouse = ((Node)spouseNode).Person;
                if (livingSpouse != null && livingSpouse.IsLiving)
                {
                    return (CustomDate)GetDisplayDate(deathDate);
                }
            }
            if (hasSpouseDeathDate)
            {
                object livingPerson = GetNodePerson(node);
                if (livingPerson != null && ((Person)livingPerson).IsLiving)
                {
                    return spouseDeathDate.DisplayDate;
                }
            }
            return null;
        }

        /// <summary>
        /// The list is seeded with today's date, and today also replaces any missing marriage or
        /// divorce date. Example: marriage 100, no divorce and today 500 give a minimum of 100 and
        /// a maximum of 500.
        /// </summary>
        internal static double GetMinimumSpouseDate(object anchor, object spouseAnchor)
        {
            List<double> dates = new List<double>();
            double defaultDate = GetDefaultDate();
            dates.AddRange(GetSpouseEventDates(anchor, spouseAnchor, defaultDate));
            return dates.Min();
        }

        /// <summary>
        /// Starts from today, so an empty anchor list returns today and Min never runs on an empty
        /// sequence.
        /// </summary>
        internal static double GetMinimumDateForNodes(object anchor, List<NodeAnchor> spouseAnchors)
        {
            double today = DateHelper.GetTodayFixedDate();
            List<double> dates = new List<double>() { today };
            foreach (NodeAnchor spouseAnchor in spouseAnchors)
            {
                dates.AddRange(GetSpouseEventDates(anchor, spouseAnchor, today));
            }
            return dates.Min();
        }

        /// <summary>
        /// Mirrors GetMinimumSpouseDate with Max. A marriage or divorce dated after today becomes
        /// the result.
        /// </summary>
        internal static double GetMaximumSpouseDate(object anchor, object spouseAnchor)
        {
            List<double> dates = new List<double>();
            double defaultDate = GetDefaultDate();
            dates.AddRange(GetSpouseEventDates(anchor, spouseAnchor, defaultDate));
            return dates.Max();
        }

        internal static double GetMaximumDateForNodes(object anchor, List<NodeAnchor> spouseAnchors)
        {
            double today = DateHelper.GetTodayFixedDate();
            List<double> dates = new List<double>() { today };
            foreach (NodeAnchor spouseAnchor in spouseAnchors)
            {
                dates.AddRange(GetSpouseEventDates(anchor, spouseAnchor, today));
            }
            return dates.Max();
        }

        /// <summary>
        /// Always yields three values: the default date, then the marriage date, then the divorce
        /// date, with the default taking the place of any missing one. Unlike GetMarriageDate, it
        /// reads the fact dates directly without the privacy check.
        /// </summary>
        private static IEnumerable<double> GetSpouseEventDates(object anchor, object spouseAnchor, double defaultDate)
        {
            List<double> dates = new List<double>() { defaultDate };
            SpouseLink link = RelationshipQueries.FindSpouseLink(((NodeAnchor)anchor).Node.Person, ((NodeAnchor)spouseAnchor).Node.Person);
            double? date = link?.PrimaryMarriage?.FactDate?.DisplayDate?.FirstDate;
            dates.Add(date.HasValue ? date.GetValueOrDefault() : defaultDate);
            date = link?.PrimaryDivorce?.FactDate?.DisplayDate?.FirstDate;
            dates.Add(date.HasValue ? date.GetValueOrDefault() : defaultDate);
            return dates;
        }

        /// <summary>
        /// Each wrapper below casts its argument directly. A value of the wrong type throws
        /// InvalidCastException rather than returning null.
        /// </summary>
        internal static object GetNodeLogic(object node)
        {
            return ((Node)node).NodeLogic;
        }

        internal static object GetNodePerson(object node)
        {
            return ((Node)node).Person;
        }

        internal static bool IsNodeFiltered(object nodeLogic)
        {
            return ((NodeLogic)nodeLogic).IsFiltered;
        }

        internal static object FindSpouseLinkFor(object person, object spouse)
        {
            return RelationshipQueries.FindSpouseLink(person, spouse);
        }

        internal static ChartDateDescriptionMode GetDescriptionMode()
        {
            return ChartViewModel.GetDateDescriptionMode();
        }

        internal static ChartDateDisplayMode GetDisplayMode()
        {
            return ChartViewModel.GetDateDisplayMode();
        }

        internal static bool IsDateFlagEnabled()
        {
            return ChartViewModel.GetDisplayPlacesWithDates();
        }

        internal static object GetPrimaryMarriage(object link)
        {
            return ((SpouseLink)link).PrimaryMarriage;
        }

        /// <summary>
        /// Despite its name, this only asks the privacy filter whether the fact is visible for the
        /// link.
        /// </summary>
        internal static bool AreEquivalent(object link, object fact)
        {
            return PrivacyFilter.IsSpouseFactVisible(link, fact);
        }

        internal static object GetDisplayDate(object date)
        {
            return ((CustomDate)date).DisplayDate;
        }

        internal static object GetPrimaryDivorce(object link)
        {
            return ((SpouseLink)link).PrimaryDivorce;
        }

        /// <summary>
        /// Used as the fallback date in the spouse date range, so missing dates collapse to today.
        /// </summary>
        internal static double GetDefaultDate()
        {
            return DateHelper.GetTodayFixedDate();
        }
    }
}
