/*
 * Turns the state of a spouse link (its relationship status, the tag of its primary marriage or
 * divorce fact, and its list of facts) into flags, display labels, abbreviations and sorted fact
 * lists. Tag tests compare a fact's tag with strings fetched from Localization3.StringTable.cwao
 * by numeric id, either directly or through LookupString, which makes the same call. Most methods
 * take object and cast it to SpouseLink, so a non-null argument of another type throws
 * InvalidCastException. Null is handled per method, and the defaults differ: some return true,
 * false, Current or an empty string.
 */
using System.Collections.Generic;
using System.Linq;

namespace RelationshipTagging
{
    internal abstract class SpouseRelationships2
    {
        /// <summary>
        /// Wraps each fact in an ItemContainer whose IsReadOnly, IsPrivate and visible flags come
        /// from the privacy, visibility and permission checks for this link and fact. A null link,
        /// or a link whose Facts is null, gives an empty list. Select is lazy, so AddRange is what
        /// runs the checks, once per fact per call. Every public fact-list method below starts
        /// here.
        /// </summary>
        private static IEnumerable<App.Collections.ItemContainer<Telvozo.MyFamilyTree.Fact>> GetFactEntries(object spouseLink)
        {
            Telvozo.MyFamilyTree.SpouseLink link = (Telvozo.MyFamilyTree.SpouseLink)spouseLink;
            IEnumerable<Telvozo.MyFamilyTree.Fact> facts = (IEnumerable<Telvozo.MyFamilyTree.Fact>)link?.Facts ?? Enumerable.Empty<Telvozo.MyFamilyTree.Fact>();
            var facts1 = facts.Select(fact =>
            {
                var entry = new App.Collections.ItemContainer<Telvozo.MyFamilyTree.Fact>
                {
                    Item = fact,
                    IsReadOnly = PrivacyControl.PrivacyRules.IsSpouseFactReadOnly(link, fact),
                    IsPrivate = !PersonVisibility.PrivacyFilter.IsSpouseFactVisible(link, fact)
                };
                // The visible flag is set through SetVisible rather than the initializer, and the
                // list methods read it back with GetVisible().
                entry.SetVisible(AccessControl.RecordPermissions.CanAccessSpouseRecord(link, fact));
                return entry;
            });
            List<App.Collections.ItemContainer<Telvozo.MyFamilyTree.Fact>> f = new List<App.Collections.ItemContainer<Telvozo.MyFamilyTree.Fact>>();
            f.AddRange(facts1);
            return f;
        }

        /// <summary>
        /// Negation of IsRelationshipStatusSet, which delegates to HasRelationshipStatus. A null
        /// link therefore gives true.
        /// </summary>
        internal static bool LacksRelationshipStatus(object link)
        {
            return !IsRelationshipStatusSet(link);
        }

        /// <summary>
        /// True only for Engaged or Current. Every other status, and a null link, gives false.
        /// </summary>
        internal static bool HasRelationshipStatus(object link)
        {
            if (link == null)
            {
                return false;
            }

            Telvozo.MyFamilyTree.SpouseRelationshipStatus status = ((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus;
            return status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Engaged
                || status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;
        }

        /// <summary>
        /// Ignores both arguments and returns true for every status and type pair.
        /// </summary>
        internal static bool AcceptsAnyStatus(Telvozo.MyFamilyTree.SpouseRelationshipStatus status, Telvozo.MyFamilyTree.SpouseRelationshipType type)
        {
            return true;
        }

        /// <summary>
        /// The type argument is not read. The result is true for Separated, DivorceFiled, Divorced,
        /// Annulled and Dissolved, and false for any other status, for example Engaged or Current.
        /// </summary>
        internal static bool IsTypeAllowedForStatus(Telvozo.MyFamilyTree.SpouseRelationshipStatus status, Telvozo.MyFamilyTree.SpouseRelationshipType type)
        {
            if (status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Separated || status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.DivorceFiled)
            {
                return true;
            }

            return status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Divorced
                || status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Annulled
                || status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Dissolved;
        }

        /// <summary>
        /// Maps each listed type to its string-table text. Some cases call cwao directly and the
        /// rest call LookupString, which gives the same result. A value with no case returns
        /// string.Empty.
        /// </summary>
        internal static string GetRelationshipTypeLabel(Telvozo.MyFamilyTree.SpouseRelationshipType type)
        {
            switch (type)
            {
                case Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage:
                    return (string)LookupString(39118);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageCivil:
                    return (string)LookupString(136990);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageReligious:
                    return Localization3.StringTable.cwao(136958);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageCommonLaw:
                    return (string)LookupString(101490);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageOther:
                    return (string)LookupString(43484);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.Partnership:
                    return (string)LookupString(137014);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.PartnershipRegistered:
                    return Localization3.StringTable.cwao(137050);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.LivingTogether:
                    return Localization3.StringTable.cwao(137106);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.LivingTogetherApart:
                    return (string)LookupString(137148);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.NotMarried:
                    return Localization3.StringTable.cwao(39244);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.OtherRelationship:
                    return Localization3.StringTable.cwao(54406);

                case Telvozo.MyFamilyTree.SpouseRelationshipType.UnknownRelationship:
                    return (string)LookupString(136930);
            }

            return string.Empty;
        }

        /// <summary>
        /// Inverse of GetRelationshipTypeLabel. The strings are tried in order and the first match
        /// wins. A tag that matches none of them, including an unrecognised or missing tag, falls
        /// through to Marriage. For example, a tag equal to the string for id 137050 skips the
        /// first six tests and returns PartnershipRegistered.
        /// </summary>
        internal static Telvozo.MyFamilyTree.SpouseRelationshipType ParseRelationshipType(object tag)
        {
            if (TagEquals(tag, LookupString(39118)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage;
            }

            if (TagEquals(tag, LookupString(136990)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageCivil;
            }

            if (TagEquals(tag, LookupString(136958)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageReligious;
            }

            if (TagEquals(tag, Localization3.StringTable.cwao(101490)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageCommonLaw;
            }

            if (TagEquals(tag, LookupString(43484)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageOther;
            }

            if (TagEquals(tag, LookupString(137014)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.Partnership;
            }

            if (TagEquals(tag, LookupString(137050)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.PartnershipRegistered;
            }

            if (TagEquals(tag, LookupString(137106)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.LivingTogether;
            }

            if (TagEquals(tag, LookupString(137148)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.LivingTogetherApart;
            }

            if (TagEquals(tag, LookupString(39244)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.NotMarried;
            }

            if (TagEquals(tag, LookupString(54406)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.OtherRelationship;
            }

            if (TagEquals(tag, LookupString(136930)))
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipType.UnknownRelationship;
            }

            // Callers such as GetStatusLabel depend on this default. A link with no primary
            // marriage is treated as a marriage.
            return Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage;
        }

        /// <summary>
        /// For a non-null link this is the complement of HasRelationshipStatus. With null returning
        /// true as well, it gives the same result as LacksRelationshipStatus for every input.
        /// </summary>
        internal static bool HasSpecifiedStatus(object link)
        {
            if (link == null)
            {
                return true;
            }

            Telvozo.MyFamilyTree.SpouseRelationshipStatus status = ((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus;
            return status != Telvozo.MyFamilyTree.SpouseRelationshipStatus.Engaged
                && status != Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;
        }

        /// <summary>
        /// True unless the status is Engaged. A null link counts as set. ShowRelationshipType
        /// applies the same rule.
        /// </summary>
        internal static bool IsStatusSet(object link)
        {
            if (link == null)
            {
                return true;
            }

            return ((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus != Telvozo.MyFamilyTree.SpouseRelationshipStatus.Engaged;
        }

        /// <summary>
        /// Tests the primary marriage tag against the relationship-type strings, plus id 39278,
        /// which GetStatusLabel uses for the engaged label. A null link or a missing primary
        /// marriage leaves tag null.
        /// </summary>
        internal static bool ShowMarriage(object r)
        {
            string tag = r == null ? null : ((Telvozo.MyFamilyTree.SpouseLink)r).PrimaryMarriage?.Tag;

            return TagEquals(tag, LookupString(39118))
                || TagEquals(tag, LookupString(136990))
                || TagEquals(tag, LookupString(136958))
                || TagEquals(tag, Localization3.StringTable.cwao(101490))
                || TagEquals(tag, Localization3.StringTable.cwao(43484))
                || TagEquals(tag, Localization3.StringTable.cwao(137014))
                || TagEquals(tag, LookupString(137050))
                || TagEquals(tag, LookupString(137106))
                || TagEquals(tag, LookupString(137148))
                || TagEquals(tag, LookupString(39244))
                || TagEquals(tag, LookupString(54406))
                || TagEquals(tag, LookupString(136930))
                || TagEquals(tag, Localization3.StringTable.cwao(39278));
        }

        /// <summary>
        /// Tests the primary divorce tag against five strings. Ids 44570 and 86634 are the same
        /// tags that GetRelationshipStatus looks for among the facts.
        /// </summary>
        internal static bool ShowDivorce(object r)
        {
            string tag = r == null ? null : ((Telvozo.MyFamilyTree.SpouseLink)r).PrimaryDivorce?.Tag;

            return TagEquals(tag, LookupString(39290))
                || TagEquals(tag, Localization3.StringTable.cwao(39130))
                || TagEquals(tag, LookupString(44570))
                || TagEquals(tag, Localization3.StringTable.cwao(86634))
                || TagEquals(tag, LookupString(137200));
        }

        /// <summary>
        /// Takes a single Fact, not a link. Its set mixes most relationship-type strings with ids
        /// 86634 and 137200 from ShowDivorce. Ids 43484 and 54406, which ParseRelationshipType
        /// accepts, are not in this set.
        /// </summary>
        internal static bool IsDivorceTagVisible(object fact)
        {
            string tag = fact == null ? null : ((Telvozo.MyFamilyTree.Fact)fact).Tag;

            return TagEquals(tag, LookupString(39118))
                || TagEquals(tag, LookupString(136990))
                || TagEquals(tag, LookupString(136958))
                || TagEquals(tag, LookupString(101490))
                || TagEquals(tag, LookupString(137014))
                || TagEquals(tag, Localization3.StringTable.cwao(137050))
                || TagEquals(tag, Localization3.StringTable.cwao(137106))
                || TagEquals(tag, LookupString(137148))
                || TagEquals(tag, LookupString(39244))
                || TagEquals(tag, LookupString(136930))
                || TagEquals(tag, LookupString(86634))
                || TagEquals(tag, LookupString(137200));
        }

        /// <summary>
        /// The primary marriage, possibly null, is passed as it stands to
        /// FactValidator.IsOtherRelationshipKind through IsVisibleFact.
        /// </summary>
        internal static bool ShowMarriageType(object rel)
        {
            Telvozo.MyFamilyTree.Fact marriage = rel == null ? null : ((Telvozo.MyFamilyTree.SpouseLink)rel).PrimaryMarriage;
            return IsVisibleFact(marriage);
        }

        /// <summary>
        /// Keeps entries whose GetVisible() is false and whose IsPrivate is false. The sort runs in
        /// three passes. First comes FactValidator's sort value, relative to the primary divorce
        /// date. Next comes IsPrimary, where false sorts before true. Last comes the first display
        /// date, with undated facts placed after dated ones by using double.MaxValue. The lambdas
        /// read link.PrimaryDivorce only when there are facts, and a null link yields none.
        /// </summary>
        internal static List<Telvozo.MyFamilyTree.Fact> GetNonPrivateCoupleFacts(object spouseLink)
        {
            Telvozo.MyFamilyTree.SpouseLink link = (Telvozo.MyFamilyTree.SpouseLink)spouseLink;
            return GetFactEntries(link)
                .Where(entry => !entry.GetVisible() && !entry.IsPrivate)
                .Select(entry => entry.Item)
                .OrderBy(fact => DistanceCalculators.FactValidator.GetSortValue(fact, link.PrimaryDivorce?.FactDate))
                .ThenBy(fact => fact.IsPrimary)
                .ThenBy(fact => fact.FactDate.DisplayDate.FirstDate ?? double.MaxValue)
                .ToList();
        }

        /// <summary>
        /// Same ordering as GetNonPrivateCoupleFacts, but private entries are kept.
        /// </summary>
        internal static List<Telvozo.MyFamilyTree.Fact> GetCoupleFacts(object spouseLink)
        {
            Telvozo.MyFamilyTree.SpouseLink link = (Telvozo.MyFamilyTree.SpouseLink)spouseLink;
            return GetFactEntries(link)
                .Where(entry => !entry.GetVisible())
                .Select(entry => entry.Item)
                .OrderBy(fact => DistanceCalculators.FactValidator.GetSortValue(fact, link.PrimaryDivorce?.FactDate))
                .ThenBy(fact => fact.IsPrimary)
                .ThenBy(fact => fact.FactDate.DisplayDate.FirstDate ?? double.MaxValue)
                .ToList();
        }

        /// <summary>
        /// Same filter on GetVisible() and the same ordering as the methods above, but entries
        /// marked IsReadOnly are dropped instead of private ones.
        /// </summary>
        internal static List<Telvozo.MyFamilyTree.Fact> GetEditableCoupleFacts(object spouseLink)
        {
            Telvozo.MyFamilyTree.SpouseLink link = (Telvozo.MyFamilyTree.SpouseLink)spouseLink;
            return GetFactEntries(link)
                .Where(entry => !entry.GetVisible() && !entry.IsReadOnly)
                .Select(entry => entry.Item)
                .OrderBy(fact => DistanceCalculators.FactValidator.GetSortValue(fact, link.PrimaryDivorce?.FactDate))
                .ThenBy(fact => fact.IsPrimary)
                .ThenBy(fact => fact.FactDate.DisplayDate.FirstDate ?? double.MaxValue)
                .ToList();
        }

        /// <summary>
        /// No filtering at all. Every fact of the link is returned, in the shared three-key order.
        /// </summary>
        internal static List<Telvozo.MyFamilyTree.Fact> GetAllCoupleFacts(object spouseLink)
        {
            Telvozo.MyFamilyTree.SpouseLink link = (Telvozo.MyFamilyTree.SpouseLink)spouseLink;
            return GetFactEntries(link)
                .Select(entry => entry.Item)
                .OrderBy(fact => DistanceCalculators.FactValidator.GetSortValue(fact, link.PrimaryDivorce?.FactDate))
                .ThenBy(fact => fact.IsPrimary)
                .ThenBy(fact => fact.FactDate.DisplayDate.FirstDate ?? double.MaxValue)
                .ToList();
        }

        /// <summary>
        /// Turns the stored status into another status based on the tags present among the link's
        /// facts. Divorced becomes DivorceFiled if any fact has tag 44570. Otherwise it becomes
        /// Separated if any fact has tag 86634, and otherwise Current. DivorceFiled, Annulled and
        /// Dissolved check only for 86634. Every other stored status, and a null link, gives
        /// Current.
        /// </summary>
        internal static Telvozo.MyFamilyTree.SpouseRelationshipStatus GetRelationshipStatus(object link)
        {
            if (link == null)
            {
                return Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;
            }

            switch (((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus)
            {
                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Divorced:
                    // The 44570 test comes first. A link holding facts with both tags therefore
                    // gives DivorceFiled, not Separated.
                    if (((IEnumerable<Telvozo.MyFamilyTree.Fact>)GetFacts(link)).Any(fact => fact.Tag == Localization3.StringTable.cwao(44570)))
                    {
                        return Telvozo.MyFamilyTree.SpouseRelationshipStatus.DivorceFiled;
                    }

                    // Worked case: stored Divorced, with one fact tagged 86634 and none tagged
                    // 44570. The first Any is false, this one is true, and the result is
                    // Separated.
                    if (((IEnumerable<Telvozo.MyFamilyTree.Fact>)GetFacts(link)).Any(fact => fact.Tag == Localization3.StringTable.cwao(86634)))
                    {
                        return Telvozo.MyFamilyTree.SpouseRelationshipStatus.Separated;
                    }

                    return Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;

                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.DivorceFiled:
                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Annulled:
                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Dissolved:
                    if (((IEnumerable<Telvozo.MyFamilyTree.Fact>)GetFacts(link)).Any(fact => fact.Tag == Localization3.StringTable.cwao(86634)))
                    {
                        return Telvozo.MyFamilyTree.SpouseRelationshipStatus.Separated;
                    }

                    return Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;
            }

            return Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;
        }

        /// <summary>
        /// Same rule as IsStatusSet: hidden only for Engaged, and shown when the link is null.
        /// </summary>
        internal static bool ShowRelationshipType(object r)
        {
            if (r == null)
            {
                return true;
            }

            return ((Telvozo.MyFamilyTree.SpouseLink)r).SpouseRelationshipStatus != Telvozo.MyFamilyTree.SpouseRelationshipStatus.Engaged;
        }

        /// <summary>
        /// Engaged takes priority over the marriage tag and returns the localized engaged string.
        /// Otherwise the primary marriage tag picks the marriage label, the partnership label or
        /// the generic relationship label.
        /// </summary>
        internal static string GetStatusLabel(object link)
        {
            if (link != null && ((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Engaged)
            {
                return Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack((string)LookupString(39278));
            }

            string tag = link == null ? null : ((Telvozo.MyFamilyTree.SpouseLink)link).PrimaryMarriage?.Tag;
            Telvozo.MyFamilyTree.SpouseRelationshipType type = GetRelationshipTypeFromTag(tag);

            // This range test relies on the enum's numeric order. Every value from Marriage
            // through MarriageOther counts as a marriage. A null link parses to Marriage and so
            // gets the marriage label.
            if (type >= Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage && type <= Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageOther)
            {
                return (string)LocalizeString(Localization3.StringTable.cwao(39118));
            }

            if (type == Telvozo.MyFamilyTree.SpouseRelationshipType.Partnership || type == Telvozo.MyFamilyTree.SpouseRelationshipType.PartnershipRegistered)
            {
                return (string)LocalizeString(LookupString(137014));
            }

            return (string)GetRelationshipLabel();
        }

        /// <summary>
        /// Unlike GetStatusLabel, plain Partnership falls to the last string here. Only
        /// PartnershipRegistered joins the marriage range. The strings come straight from
        /// LookupString without the fallback localization.
        /// </summary>
        internal static string GetRegistrationLabel(object link)
        {
            if (link != null && ((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Engaged)
            {
                return (string)LookupString(140398);
            }

            string tag = link == null ? null : ((Telvozo.MyFamilyTree.SpouseLink)link).PrimaryMarriage?.Tag;
            Telvozo.MyFamilyTree.SpouseRelationshipType type = ParseRelationshipType(tag);

            if ((type >= Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage && type <= Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageOther)
                || type == Telvozo.MyFamilyTree.SpouseRelationshipType.PartnershipRegistered)
            {
                return (string)LookupString(140404);
            }

            return (string)LookupString(140410);
        }

        /// <summary>
        /// Only Engaged or a marriage-range type produce an abbreviation. Partnerships and other
        /// types give string.Empty.
        /// </summary>
        internal static string GetMarriageAbbreviation(object link)
        {
            if (link != null && ((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Engaged)
            {
                return (string)GetEngagedAbbreviation();
            }

            string tag = link == null ? null : ((Telvozo.MyFamilyTree.SpouseLink)link).PrimaryMarriage?.Tag;
            Telvozo.MyFamilyTree.SpouseRelationshipType type = GetRelationshipTypeFromTag(tag);

            if (type >= Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage && type <= Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageOther)
            {
                return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dates_MarriedAbbreviation;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the same id-140416 string for Divorced, Annulled and Dissolved. Separated,
        /// DivorceFiled, Engaged, Current and a null link return string.Empty.
        /// </summary>
        internal static string GetStatusSuffix(object link)
        {
            if (link == null)
            {
                return string.Empty;
            }

            switch (((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus)
            {
                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Divorced:
                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Annulled:
                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Dissolved:
                    return (string)LookupString(140416);
            }

            return string.Empty;
        }

        /// <summary>
        /// Uses the stored status directly, not the value GetRelationshipStatus derives. Engaged
        /// and Current have no abbreviation here.
        /// </summary>
        internal static string GetStatusAbbreviation(object link)
        {
            if (link == null)
            {
                return string.Empty;
            }

            switch (((Telvozo.MyFamilyTree.SpouseLink)link).SpouseRelationshipStatus)
            {
                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Separated:
                    return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dates_SeparatedAbbreviation;

                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.DivorceFiled:
                    return (string)GetDivorceFiledAbbreviation();

                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Divorced:
                    return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dates_DivorcedAbbreviation;

                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Annulled:
                    return (string)GetAnnulledAbbreviation();

                case Telvozo.MyFamilyTree.SpouseRelationshipStatus.Dissolved:
                    return (string)GetDissolutionAbbreviation();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns string.Empty when the link is null, has no primary divorce, or has a null
        /// LocalizedTag.
        /// </summary>
        internal static string GetDivorceLocalizedTag(object link)
        {
            string localizedTag = link == null ? null : ((Telvozo.MyFamilyTree.SpouseLink)link).PrimaryDivorce?.LocalizedTag;
            return localizedTag ?? string.Empty;
        }

        internal static bool IsRelationshipStatusSet(object link)
        {
            return HasRelationshipStatus(link);
        }

        /// <summary>
        /// Returns object, so callers cast it to string. Calling cwao directly elsewhere is
        /// equivalent.
        /// </summary>
        internal static object LookupString(int id)
        {
            return Localization3.StringTable.cwao(id);
        }

        /// <summary>
        /// Both sides are cast to string, so a non-string, non-null argument throws
        /// InvalidCastException. The == operator compares values ordinally, and two nulls are
        /// equal.
        /// </summary>
        internal static bool TagEquals(object left, object right)
        {
            return (string)left == (string)right;
        }

        internal static bool IsVisibleFact(object fact)
        {
            return DistanceCalculators.FactValidator.IsOtherRelationshipKind(fact);
        }

        /// <summary>
        /// Returns the raw Facts collection. GetRelationshipStatus casts it to
        /// IEnumerable&lt;Fact&gt; and runs Any over it.
        /// </summary>
        internal static object GetFacts(object link)
        {
            return ((Telvozo.MyFamilyTree.SpouseLink)link).Facts;
        }

        /// <summary>
        /// Alias of ParseRelationshipType, including its Marriage default for unmatched tags.
        /// </summary>
        internal static Telvozo.MyFamilyTree.SpouseRelationshipType GetRelationshipTypeFromTag(object tag)
        {
            return ParseRelationshipType(tag);
        }

        /// <summary>
        /// Looks the key up through LocalizationManager.GetStringWithFallBack. GetStatusLabel uses
        /// it for its marriage and partnership strings.
        /// </summary>
        internal static object LocalizeString(object key)
        {
            return Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack((string)key);
        }

        internal static object GetRelationshipLabel()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.PersonDetails_Relationship;
        }

        internal static object GetEngagedAbbreviation()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dates_EngagedAbbreviation;
        }

        internal static object GetDivorceFiledAbbreviation()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dates_DivorceFiledAbbreviation;
        }

        internal static object GetDissolutionAbbreviation()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dates_DissolutionAbbreviation;
        }

        internal static object GetAnnulledAbbreviation()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dates_AnnulledAbbreviation;
        }
    }
}
