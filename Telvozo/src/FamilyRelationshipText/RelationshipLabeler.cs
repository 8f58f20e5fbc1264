/*
 * Turns two people, and path states computed elsewhere, into localized relationship text. A static
 * constructor fills a dictionary that maps keys read from a string table to resource labels, and
 * it rebuilds that dictionary whenever the language changes. BuildRelationshipSentence picks one
 * path by a fixed priority and passes its two counts and p1's sex to GetRelationshipTerm.
 * GetRelationshipTerm chooses a rule method by the exact current culture name. Each rule method
 * either looks a label up directly or fetches a label with placeholders and fills it with numbers
 * derived from the counts. Spouse labels come from the spouse link instead, and every culture
 * comparison reads CultureInfo.CurrentCulture at call time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Conversion;
using Enums;
using FamilyTree.Relations;
using Gating;
using Localization3;
using NumberFormatting;
using RelationshipTagging;
using StringExtensions;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace FamilyRelationshipText
{
    /// <summary>
    /// A utility class that describes, in words, the relationship between two people.
    /// </summary>
    internal class RelationshipLabeler
    {
        /// <summary>
        /// Maps keys built by GetLookupKey to localized labels. The object initializer finishes
        /// adding all entries before the field is reassigned, so readers get either the previous
        /// dictionary or the complete new one. Keys must be distinct, because a repeated key makes
        /// the initializer throw during Add.
        /// </summary>
        private static Dictionary<String, String> Relationships = new Dictionary<String, String>();

        /// <summary>
        /// Localized "not related" text, refreshed in the same Initialize call as the labels so
        /// both share one language.
        /// </summary>
        private static String notRelated;


        /// <summary>
        /// Runs once, before the class is first used, so the dictionary is filled before any
        /// lookup.
        /// </summary>
        static RelationshipLabeler()
        {
            Initialize();
            // Rebuilds every label on each language change. Without this, the values would stay in
            // whatever language was active when the class was first touched.
            LocalizationManager.LanguageChanged += delegate { RelationshipLabeler.Initialize(); };
        }


        /// <summary>
        /// Updates the internal dictionary of relationships.
        /// </summary>
        private static void Initialize()
        {
            // Holds 180 entries, three per combination. Each value is read from Resources at the
            // moment Initialize runs. Each key string must match, character for character, what
            // GetLookupKey produces from its template, or the lookup falls through to an empty
            // string.
            Relationships = new Dictionary<String, String>()
            {
                { LookupString(268714), Resources.Relationships_01FA },
                { LookupString(268726), Resources.Relationships_01MA },
                { LookupString(268738), Resources.Relationships_01XA },
                { LookupString(268750), Resources.Relationships_02FA },
                { LookupString(268762), Resources.Relationships_02MA },
                { LookupString(268774), Resources.Relationships_02XA },
                { LookupString(268786), Resources.Relationships_03FA },
                { LookupString(268798), Resources.Relationships_03MA },
                { LookupString(268810), Resources.Relationships_03XA },
                { LookupString(268822), Resources.Relationships_04FA },
                { LookupString(268834), Resources.Relationships_04MA },
                { LookupString(268846), Resources.Relationships_04XA },
                { LookupString(268858), Resources.Relationships_05FA },
                { LookupString(268870), Resources.Relationships_05MA },
                { LookupString(268882), Resources.Relationships_05XA },
                { LookupString(268894), Resources.Relationships_0NFA },
                { LookupString(268906), Resources.Relationships_0NMA },
                { LookupString(268918), Resources.Relationships_0NXA },
                { LookupString(268930), Resources.Relationships_10FA },
                { LookupString(268942), Resources.Relationships_10MA },
                { LookupString(268954), Resources.Relationships_10XA },
                { LookupString(268966), Resources.Relationships_11FA },
                { LookupString(268978), Resources.Relationships_11MA },
                { LookupString(268990), Resources.Relationships_11XA },
                { LookupString(269002), Resources.Relationships_12FA },
                { LookupString(269014), Resources.Relationships_12MA },
                { LookupString(269026), Resources.Relationships_12XA },
                { LookupString(269038), Resources.Relationships_13FA },
                { LookupString(269050), Resources.Relationships_13MA },
                { LookupString(269062), Resources.Relationships_13XA },
                { LookupString(269074), Resources.Relationships_14FA },
                { LookupString(269086), Resources.Relationships_14MA },
                { LookupString(269098), Resources.Relationships_14XA },
                { LookupString(269110), Resources.Relationships_1NFA },
                { LookupString(269122), Resources.Relationships_1NMA },
                { LookupString(269134), Resources.Relationships_1NXA },
                { LookupString(269146), Resources.Relationships_20FA },
                { LookupString(269158), Resources.Relationships_20MA },
                { LookupString(269170), Resources.Relationships_20XA },
                { LookupString(269182), Resources.Relationships_21FA },
                { LookupString(269194), Resources.Relationships_21MA },
                { LookupString(269206), Resources.Relationships_21XA },
                { LookupString(269218), Resources.Relationships_22FA },
                { LookupString(269230), Resources.Relationships_22MA },
                { LookupString(269242), Resources.Relationships_22XA },
                { LookupString(269254), Resources.Relationships_23FA },
                { LookupString(269266), Resources.Relationships_23MA },
                { LookupString(269278), Resources.Relationships_23XA },
                { LookupString(269290), Resources.Relationships_24FA },
                { LookupString(269302), Resources.Relationships_24MA },
                { LookupString(269314), Resources.Relationships_24XA },
                { LookupString(269326), Resources.Relationships_2NFA },
                { LookupString(269338), Resources.Relationships_2NMA },
                { LookupString(269350), Resources.Relationships_2NXA },
                { LookupString(269362), Resources.Relationships_30FA },
                { LookupString(269374), Resources.Relationships_30MA },
                { LookupString(269386), Resources.Relationships_30XA },
                { LookupString(269398), Resources.Relationships_31FA },
                { LookupString(269410), Resources.Relationships_31MA },
                { LookupString(269422), Resources.Relationships_31XA },
                { LookupString(269434), Resources.Relationships_32FA },
                { LookupString(269446), Resources.Relationships_32MA },
                { LookupString(269458), Resources.Relationships_32XA },
                { LookupString(269470), Resources.Relationships_33FA },
                { LookupString(269482), Resources.Relationships_33MA },
                { LookupString(269494), Resources.Relationships_33XA },
                { LookupString(269506), Resources.Relationships_34FA },
                { LookupString(269518), Resources.Relationships_34MA },
                { LookupString(269530), Resources.Relationships_34XA },
                { LookupString(269542), Resources.Relationships_3NFA },
                { LookupString(269554), Resources.Relationships_3NMA },
                { LookupString(269566), Resources.Relationships_3NXA },
                { LookupString(269578), Resources.Relationships_N0FA },
                { LookupString(269590), Resources.Relationships_N0MA },
                { LookupString(269602), Resources.Relationships_N0XA },
                { LookupString(269614), Resources.Relationships_N1FA },
                { LookupString(269626), Resources.Relationships_N1MA },
                { LookupString(269638), Resources.Relationships_N1XA },
                { LookupString(269650), Resources.Relationships_N2FA },
                { LookupString(269662), Resources.Relationships_N2MA },
                { LookupString(269674), Resources.Relationships_N2XA },
                { LookupString(269686), Resources.Relationships_N3FA },
                { LookupString(269698), Resources.Relationships_N3MA },
                { LookupString(269710), Resources.Relationships_N3XA },
                { LookupString(269722), Resources.Relationships_N4FA },
                { LookupString(269734), Resources.Relationships_N4MA },
                { LookupString(269746), Resources.Relationships_N4XA },
                { LookupString(269758), Resources.Relationships_NNFA },
                { LookupString(269770), Resources.Relationships_NNMA },
                { LookupString(269782), Resources.Relationships_NNXA },
                { LookupString(269794), Resources.Relationships_01FD },
                { LookupString(269806), Resources.Relationships_01MD },
                { LookupString(269818), Resources.Relationships_01XD },
                { LookupString(269830), Resources.Relationships_02FD },
                { LookupString(269842), Resources.Relationships_02MD },
                { LookupString(269854), Resources.Relationships_02XD },
                { LookupString(269866), Resources.Relationships_03FD },
                { LookupString(269878), Resources.Relationships_03MD },
                { LookupString(269890), Resources.Relationships_03XD },
                { LookupString(269902), Resources.Relationships_04FD },
                { LookupString(269914), Resources.Relationships_04MD },
                { LookupString(269926), Resources.Relationships_04XD },
                { LookupString(269938), Resources.Relationships_05FD },
                { LookupString(269950), Resources.Relationships_05MD },
                { LookupString(269962), Resources.Relationships_05XD },
                { LookupString(269974), Resources.Relationships_0NFD },
                { LookupString(269986), Resources.Relationships_0NMD },
                { LookupString(269998), Resources.Relationships_0NXD },
                { LookupString(270010), Resources.Relationships_10FD },
                { LookupString(270022), Resources.Relationships_10MD },
                { LookupString(270034), Resources.Relationships_10XD },
                { LookupString(270046), Resources.Relationships_11FD },
                { LookupString(270058), Resources.Relationships_11MD },
                { LookupString(270070), Resources.Relationships_11XD },
                { LookupString(270082), Resources.Relationships_12FD },
                { LookupString(270094), Resources.Relationships_12MD },
                { LookupString(270106), Resources.Relationships_12XD },
                { LookupString(270118), Resources.Relationships_13FD },
                { LookupString(270130), Resources.Relationships_13MD },
                { LookupString(270142), Resources.Relationships_13XD },
                { LookupString(270154), Resources.Relationships_14FD },
                { LookupString(270166), Resources.Relationships_14MD },
                { LookupString(270178), Resources.Relationships_14XD },
                { LookupString(270190), Resources.Relationships_1NFD },
                { LookupString(270202), Resources.Relationships_1NMD },
                { LookupString(270214), Resources.Relationships_1NXD },
                { LookupString(270226), Resources.Relationships_20FD },
                { LookupString(270238), Resources.Relationships_20MD },
                { LookupString(270250), Resources.Relationships_20XD },
                { LookupString(270262), Resources.Relationships_21FD },
                { LookupString(270274), Resources.Relationships_21MD },
                { LookupString(270286), Resources.Relationships_21XD },
                { LookupString(270298), Resources.Relationships_22FD },
                { LookupString(270310), Resources.Relationships_22MD },
                { LookupString(270322), Resources.Relationships_22XD },
                { LookupString(270334), Resources.Relationships_23FD },
                { LookupString(270346), Resources.Relationships_23MD },
                { LookupString(270358), Resources.Relationships_23XD },
                { LookupString(270370), Resources.Relationships_24FD },
                { LookupString(270382), Resources.Relationships_24MD },
                { LookupString(270394), Resources.Relationships_24XD },
                { LookupString(270406), Resources.Relationships_2NFD },
                { LookupString(270418), Resources.Relationships_2NMD },
                { LookupString(270430), Resources.Relationships_2NXD },
                { LookupString(270442), Resources.Relationships_30FD },
                { LookupString(270454), Resources.Relationships_30MD },
                { LookupString(270466), Resources.Relationships_30XD },
                { LookupString(270478), Resources.Relationships_31FD },
                { LookupString(270490), Resources.Relationships_31MD },
                { LookupString(270502), Resources.Relationships_31XD },
                { LookupString(270514), Resources.Relationships_32FD },
                { LookupString(270526), Resources.Relationships_32MD },
                { LookupString(270538), Resources.Relationships_32XD },
                { LookupString(270550), Resources.Relationships_33FD },
                { LookupString(270562), Resources.Relationships_33MD },
                { LookupString(270574), Resources.Relationships_33XD },
                { LookupString(270586), Resources.Relationships_34FD },
                { LookupString(270598), Resources.Relationships_34MD },
                { LookupString(270610), Resources.Relationships_34XD },
                { LookupString(270622), Resources.Relationships_3NFD },
                { LookupString(270634), Resources.Relationships_3NMD },
                { LookupString(270646), Resources.Relationships_3NXD },
                { LookupString(270658), Resources.Relationships_N0FD },
                { LookupString(270670), Resources.Relationships_N0MD },
                { LookupString(270682), Resources.Relationships_N0XD },
                { LookupString(270694), Resources.Relationships_N1FD },
                { LookupString(270706), Resources.Relationships_N1MD },
                { LookupString(270718), Resources.Relationships_N1XD },
                { LookupString(270730), Resources.Relationships_N2FD },
                { LookupString(270742), Resources.Relationships_N2MD },
                { LookupString(270754), Resources.Relationships_N2XD },
                { LookupString(270766), Resources.Relationships_N3FD },
                { LookupString(270778), Resources.Relationships_N3MD },
                { LookupString(270790), Resources.Relationships_N3XD },
                { LookupString(270802), Resources.Relationships_N4FD },
                { LookupString(270814), Resources.Relationships_N4MD },
                { LookupString(270826), Resources.Relationships_N4XD },
                { LookupString(270838), Resources.Relationships_NNFD },
                { LookupString(270850), Resources.Relationships_NNMD },
                { LookupString(270862), Resources.Relationships_NNXD },
            };

            // Assigned after the dictionary so that GetLastMessage reflects the same language
            // switch as the labels.
            notRelated = Resources.RelationshipCalculator_NotRelated;
        }


        /// <summary>
        /// Returns the localized "not related" text loaded with the relationship labels.
        /// </summary>
        internal static String GetLastMessage()
        {
            // Returns the text captured by the most recent Initialize. It does not depend on any
            // earlier call to BuildRelationshipSentence.
            return notRelated;
        }


        internal static void ClearState()
        {
        }


        /// <summary>
        /// Returns the "self" label when both parameters refer to the same person.
        /// </summary>
        internal static String GetSelfRelationship(Person p1, Person p2)
        {
            // Same identity is decided by Id, not by reference. Any null argument or differing Ids
            // yield an empty string, never the self label.
            if (p1 == null)
                return String.Empty;

            if (p2 == null)
                return String.Empty;

            if (p1.Id != p2.Id)
                return String.Empty;

            // The self label is shaped by p1's sex and built from the lowercase form of the Self
            // resource.
            return (String)RelationshipPhrases.Self(p1.Biology.Sex, RelationshipPhrases.GetLowercaseTerm(Resources.Relationships_Self));
        }


        /// <summary>
        /// Returns the spouse label of p1 towards p2, qualified by the status of the relationship when it is not current.
        /// </summary>
        internal static String GetCurrentSpouseLabel(Person p1, Person p2, bool lowercase = false)
        {
            // Return an empty string if either parameter is null
            if (p1 == null || p2 == null)
                return String.Empty;


            // Obtain the spouse-relationship, if one exists
            SpouseLink link = (SpouseLink)RelationshipQueries.FindSpouseLink(p1, p2);

            // Without a spouse link there is no label at all, so this returns empty rather than a
            // "not related" text.
            if (link == null)
                return String.Empty;


            // GetSpouseLabel looks the link up a second time and picks the base label from the
            // link status, the marriage type and p1's sex.
            String relationship = GetSpouseLabel(p1, p2);

            // Lowercasing is applied to the base label before any status is added, so the status
            // wording is lowercased separately below.
            if (lowercase)
                relationship = (String)RelationshipPhrases.GetLowercaseTerm(relationship);


            // A current relationship is returned as the bare label, with no status qualifier.
            if (link.SpouseRelationshipStatus == SpouseRelationshipStatus.Current)
                return relationship;


            // Obtain a textual representation of the status of the relationship
            String status = (String)EnumLocalization.LocalizedValue(link.SpouseRelationshipStatus);

            // For any other status, the stored format string receives the label as argument 0 and
            // the lowercased localized status as argument 1.
            return String.Format(CultureInfo.CurrentCulture, LookupString(13608), relationship, RelationshipPhrases.GetLowercaseTerm(status));
        }


        /// <summary>
        /// Returns the spouse or partner label of p1, based on the type of the primary marriage.
        /// </summary>
        internal static String GetSpouseLabel(Person p1, Person p2)
        {
            if (p1 == null || p2 == null)
                return String.Empty;


            // Track the spouse-link between them, if one exists
            SpouseLink link = (SpouseLink)RelationshipQueries.FindSpouseLink(p1, p2);

            if (link == null)
                return String.Empty;

            // A status equal to the enum's default (zero) value returns the generic Partner
            // resource, whatever the marriage type or sex.
            if (link.SpouseRelationshipStatus == default(SpouseRelationshipStatus))
                return Resources.Partner;


            // Obtain the primary marriage event
            String marriageType = link.PrimaryMarriage?.Tag;


            // Based on the marriage type...
            switch (SpouseRelationships2.ParseRelationshipType(marriageType))
            {
                // The five marriage types give a sex-specific married label. A missing primary
                // marriage passes a null tag to ParseRelationshipType, and the value it returns
                // decides the branch.
                case SpouseRelationshipType.Marriage:
                case SpouseRelationshipType.MarriageCivil:
                case SpouseRelationshipType.MarriageReligious:
                case SpouseRelationshipType.MarriageCommonLaw:
                case SpouseRelationshipType.MarriageOther:
                    // Male gives Husband, Female gives Wife, and any other Sex value gives the
                    // neutral Spouse.
                    switch (p1.Biology.Sex)
                    {
                        case Sex.Male:
                            return Resources.Husband;

                        case Sex.Female:
                            return Resources.Wife;

                        default:
                            return Resources.Spouse;
                    }

                // Every partnership-style type, and any type value not listed at all, falls into
                // the partner labels.
                case SpouseRelationshipType.Partnership:
                case SpouseRelationshipType.PartnershipRegistered:
                case SpouseRelationshipType.LivingTogether:
                case SpouseRelationshipType.LivingTogetherApart:
                case SpouseRelationshipType.NotMarried:
                case SpouseRelationshipType.OtherRelationship:
                case SpouseRelationshipType.UnknownRelationship:
                default:
                    // Male gives PartnerM, Female gives PartnerF, and any other Sex value gives
                    // PartnerX.
                    switch (p1.Biology.Sex)
                    {
                        case Sex.Male:
                            return Resources.PartnerM;

                        case Sex.Female:
                            return Resources.PartnerF;

                        default:
                            return Resources.PartnerX;
                    }
            }
        }


        /// <summary>
        /// Builds the full relationship text of p1 towards p2 from the first usable path.
        /// </summary>
        internal static String BuildRelationshipSentence(GuardState bloodPath, GuardState marriagePath, GuardState stepPath, GuardState otherPath, GuardState stepMarriagePath, Person p1, Person p2)
        {
            // Either person missing returns empty, before any path is inspected.
            if (p1 == null || p2 == null)
                return String.Empty;

            // Stays at its default value when none of the selection branches below applies. The
            // no-path check then runs CanProceed on this default value.
            GuardState path = default(GuardState);
            // These two flags only decide whether the step word and the by-marriage word are
            // inserted into the final sentence.
            Boolean isStep = false;
            Boolean isByMarriage = false;


            // Half siblings
            if (bloodPath.Secondary == 1 && bloodPath.Primary == 0 && RelationExtensions.GetPeopleByRelationKind20(p1).Contains(p2))
            {
                // Reached when bloodPath has Secondary 1 and Primary 0 and p2 is in p1's
                // GetPeopleByRelationKind20 set. The label is chosen by p1's sex and returned
                // before any path priority or culture rule is applied.
                switch (p1.Biology.Sex)
                {
                    case Sex.Male:
                        return Resources.Relationships_HalfBrother;

                    case Sex.Female:
                        return Resources.Relationships_HalfSister;

                    default:
                        return Resources.Relationships_HalfSibling;
                }
            }


            // Priority: the blood path wins whenever it can proceed. The marriage path is used
            // only if neither the step path nor otherPath can proceed. The step path comes next,
            // and the step-marriage path is used only if otherPath cannot proceed. otherPath is
            // never chosen itself; it only blocks the marriage options. Example: blood false,
            // marriage true, step true gives the step path with isStep set.
            if (bloodPath.CanProceed())
            {
                path = bloodPath;
            }
            else if (marriagePath.CanProceed() && !stepPath.CanProceed() && !otherPath.CanProceed())
            {
                path = marriagePath;
                isByMarriage = true;
            }
            else if (stepPath.CanProceed())
            {
                path = stepPath;
                isStep = true;
            }
            else if (stepMarriagePath.CanProceed() && !otherPath.CanProceed())
            {
                path = stepMarriagePath;
                isStep = true;
                isByMarriage = true;
            }


            // With no usable path, p2 being in p1's GetPeopleByRelationKind1 set yields an empty
            // string instead of the not-related text.
            if (!path.CanProceed())
            {
                if (RelationExtensions.GetPeopleByRelationKind1(p1).Contains(p2))
                    return String.Empty;

                return Resources.RelationshipCalculator_NotRelated;
            }


            // Secondary is passed as the first count and Primary as the second. p1's sex selects
            // the label form, and p2's sex is passed as otherSex.
            String relationship = GetRelationshipTerm(path.Secondary, path.Primary, p2.Biology.Sex, p1.Biology.Sex, path.IsActive);

            // When the sentence resource equals this stored string, the bare term is returned,
            // with no step or by-marriage words added.
            if (Resources.Sentence_XIsTheRelationshipOfY == LookupString(169250))
                return relationship;


            String byMarriage = isByMarriage ? Resources.Relationships_ByMarriage : String.Empty;
            String step = isStep ? Resources.Relationships_Step : String.Empty;
            String cultureName = CultureInfo.CurrentCulture.Name;

            if (cultureName != null)
            {
                // A step term containing '|' must split into exactly two parts, and its second
                // part is used as a ready-made step form with an empty step argument. For example,
                // "a|b" formats "b" with the by-marriage word. Any other part count returns the
                // not-related text.
                if (isStep && StringHelpers.Contains(relationship, '|', StringComparison.Ordinal))
                {
                    String[] parts = relationship.Split('|');

                    if (parts.Length != 2)
                        return Resources.RelationshipCalculator_NotRelated;

                    return String.Format(CultureInfo.CurrentCulture, Resources.Relationships_Format, String.Empty, parts[1], byMarriage).Trim();
                }

                // In this one culture, the step word is inserted into each '/'-separated word of
                // the lowercased term: directly after the first '×' if the word has one, otherwise
                // at its start.
                if (isStep && cultureName == LookupString(149096))
                {
                    String combined = String.Empty;
                    String[] words = relationship.ToLower(CultureInfo.CurrentCulture).Split('/');
                    // The separator is added only when the term has exactly two words, and then
                    // only once, after the first word. For "x/y" without '×', the result is
                    // step+"x", separator, step+"y". Three or more words are joined with no
                    // separator.
                    Boolean addSeparator = words.Length == 2;

                    for (Int32 index = 0; index < words.Length; index++)
                    {
                        String word = words[index];
                        Int32 position = StringHelpers.IndexOfCharCompare(word, '×', StringComparison.Ordinal);

                        if (position > -1)
                            combined = combined + word.Insert(position + 1, step);
                        else
                            combined = combined + word.Insert(0, step);

                        if (addSeparator)
                        {
                            combined = combined + LookupString(54246);
                            addSeparator = false;
                        }
                    }

                    return String.Format(CultureInfo.CurrentCulture, Resources.Relationships_Format, String.Empty, combined, byMarriage).Trim();
                }

                // A step relationship in any other culture whose name lacks this stored substring
                // gets the not-related text rather than a step label.
                if (isStep && !StringHelpers.Contains(cultureName, LookupString(148954), StringComparison.Ordinal))
                    return Resources.RelationshipCalculator_NotRelated;
            }

            // The text before any '|' is used, or the whole term when there is none. Trim removes
            // leading or trailing whitespace, such as spacing left around an empty step or
            // by-marriage argument. An empty term from a failed lookup still reaches this line and
            // produces only that surrounding text.
            return String.Format(CultureInfo.CurrentCulture, Resources.Relationships_Format, step, relationship.Split('|')[0], byMarriage).Trim();
        }


        /// <summary>
        /// Returns the linking word ("of"/"to") used in a relationship sentence about p2.
        /// </summary>
        internal static String GetRelationshipWord(GuardState bloodPath, GuardState marriagePath, GuardState stepPath, GuardState otherPath, GuardState stepMarriagePath, Person p1, Person p2)
        {
            // Null inputs give an empty linking word, matching the empty sentence that
            // BuildRelationshipSentence returns for them.
            if (p1 == null)
                return String.Empty;

            if (p2 == null)
                return String.Empty;

            GuardState path = default(GuardState);
            // When the culture name lacks this substring, the blood path is used even if it cannot
            // proceed. Path priority therefore applies only to cultures that contain it.
            Boolean cultureMatches = StringHelpers.Contains(CultureInfo.CurrentCulture.Name, LookupString(148954), StringComparison.Ordinal);

            // Half siblings, detected by the same test as in BuildRelationshipSentence, always
            // take the Sentence_Of word, regardless of culture.
            if (bloodPath.Secondary == 1 && bloodPath.Primary == 0 && RelationExtensions.GetPeopleByRelationKind20(p1).Contains(p2))
                return Resources.Sentence_Of;


            // Otherwise the selection mirrors BuildRelationshipSentence: blood, then marriage if
            // neither step nor otherPath can proceed, then step, then step-marriage if otherPath
            // cannot proceed.
            if (bloodPath.CanProceed() || !cultureMatches)
                path = bloodPath;
            else if (marriagePath.CanProceed() && !stepPath.CanProceed() && !otherPath.CanProceed())
                path = marriagePath;
            else if (stepPath.CanProceed())
                path = stepPath;
            else if (stepMarriagePath.CanProceed() && !otherPath.CanProceed())
                path = stepMarriagePath;


            // Every culture except this one gets the of-phrase for p2's sex. The chosen path
            // matters only for that single culture.
            if (CultureInfo.CurrentCulture.Name != LookupString(158900))
                return RelationshipPhrases.GetOfPhrase(p2.Biology.Sex);

            // In that culture an active path takes the of-phrase, and any other path, including
            // the unchosen default, takes the to-phrase.
            if (path.IsActive)
                return RelationshipPhrases.GetOfPhrase(p2.Biology.Sex);

            return (String)RelationshipPhrases.GetToPhrase(p2.Biology.Sex);
        }


        /// <summary>
        /// Chooses the term rules of the current language and returns the relationship term.
        /// </summary>
        private static String GetRelationshipTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            // Dispatch is by exact, case-sensitive culture name, so a name that matches none of
            // the stored ones gets no rule method.
            String cultureName = CultureInfo.CurrentCulture.Name;

            // These eleven names use plain numbers in their far-relationship labels. One of them
            // is also the culture that gets the special '/' step handling in
            // BuildRelationshipSentence.
            if (cultureName == LookupString(270874) || cultureName == LookupString(270902) || cultureName == LookupString(17230) ||
                cultureName == LookupString(149096) || cultureName == LookupString(270888) || cultureName == LookupString(17244) ||
                cultureName == LookupString(169022) || cultureName == LookupString(158886) || cultureName == LookupString(270916) ||
                cultureName == LookupString(76446) || cultureName == LookupString(158914))
                return GetNumberedTerm(first, second, otherSex, sex, isActive);

            // These six names fill their far-relationship labels with ordinal words.
            if (cultureName == LookupString(88098) || cultureName == LookupString(270944) || cultureName == LookupString(270972) ||
                cultureName == LookupString(270930) || cultureName == LookupString(55532) || cultureName == LookupString(270958))
                return GetOrdinalTerm(first, second, otherSex, sex, isActive);

            // These three names share the collateral rule, which has no special case for a first
            // count of 1 with a large second count.
            if (cultureName == LookupString(76488) || cultureName == LookupString(76418) || cultureName == LookupString(76432))
                return GetCollateralTerm(first, second, otherSex, sex, isActive);

            if (cultureName == LookupString(158872))
                return GetOrdinalDistanceTerm(first, second, otherSex, sex, isActive);

            // This name is also the only culture for which GetRelationshipWord looks at the chosen
            // path.
            if (cultureName == LookupString(158900))
                return GetShiftedTerm(first, second, otherSex, sex, isActive);

            if (cultureName == LookupString(76460))
                return GetExtendedCollateralTerm(first, second, otherSex, sex, isActive);

            if (cultureName == LookupString(76474))
                return GetWideRangeTerm(first, second, otherSex, sex, isActive);

            // An unmatched culture gets no dictionary label. A stored template is filled with the
            // raw counts and with one of two stored strings chosen by isActive, all using
            // invariant formatting.
            return String.Format(CultureInfo.InvariantCulture, LookupString(271056), first, second, isActive ? LookupString(79014) : LookupString(18090));
        }


        /// <summary>
        /// Maps isActive to the flag slot of the key: true gives 1 and false gives 0.
        /// </summary>
        private static Int32 GetBoolIndex(Boolean value)
        {
            if (value)
                return 1;

            return 0;
        }


        /// <summary>
        /// Male gives 1 and Female gives 0. Any other value, including unknown, gives 2, which
        /// selects the third sex text in GetLookupKey.
        /// </summary>
        private static Int32 GetSexIndex(Sex sex)
        {
            if (sex == Sex.Male)
                return 1;

            if (sex == Sex.Female)
                return 0;

            return 2;
        }


        /// <summary>
        /// Builds the dictionary key for the given values and returns the matching label, or an empty string.
        /// </summary>
        private static String GetLookupKey(Int32 flagIndex, Int32 first, Int32 second, Int32 sexIndex)
        {
            // The key is filled into a stored template in the order first, second, sex text, flag
            // text. A -1 count is replaced by a placeholder string so that generic entries, whose
            // labels contain format slots, are found. Digits use the invariant culture so keys
            // stay the same in every language. For example, (1, 2, male, active) gives firstText
            // "1", secondText "2", sexIndex 1 and flagIndex 1.
            String sexText;

            if (sexIndex == 0)
                sexText = LookupString(37224);
            else if (sexIndex == 1)
                sexText = LookupString(37218);
            else
                sexText = LookupString(54240);

            // Only a flagIndex of 0 picks the first text; any other value picks the second.
            String flagText = flagIndex == 0 ? LookupString(75074) : LookupString(40406);
            String firstText = first == -1 ? LookupString(38602) : first.ToString(CultureInfo.InvariantCulture);
            String secondText = second == -1 ? LookupString(38602) : second.ToString(CultureInfo.InvariantCulture);

            String key = String.Format(CultureInfo.InvariantCulture, LookupString(56484), new object[] { firstText, secondText, sexText, flagText });

            // A missing key returns empty. A caller that formats an empty label also gets empty,
            // since String.Format ignores unused arguments.
            if (Relationships.TryGetValue(key, out String relationship))
                return relationship;

            return String.Empty;
        }


        /// <summary>
        /// Shares its branch order with the other rule methods. Small counts are looked up
        /// directly, and larger ones use a key with a placeholder in the growing slot, whose label
        /// is a format string filled with derived numbers.
        /// </summary>
        private static String GetOrdinalTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            Int32 sexIndex = GetSexIndex(sex);
            Int32 flagIndex = GetBoolIndex(isActive);

            // Direct lookups cover first 0–1 with second 0–3, for example (1,3).
            if (first < 2 && second < 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 2 && second == 0)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            // For first 0 and second 4 or more, argument 0 is second-2, so second 5 gives 3.
            if (first == 0 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 2);

            // For first 1 and second 4 or more, argument 0 is second-1, so second 4 gives 3.
            if (first == 1 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 1);

            // Reached only with first 3 or more, since (2,0) and first below 2 return earlier. For
            // example, first 3 fills the label with ToOrdinal(2).
            if (second == 0)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), OrdinalNumbers.ToOrdinal(first - 1, Sex.Unknown));

            // Covers first 2 or more with second 1 or more. For example, (3,1) fills the label
            // with ToOrdinal(2) and ToOrdinalSuffix(1).
            return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, -1, sexIndex), OrdinalNumbers.ToOrdinal(first - 1, Sex.Unknown), OrdinalNumbers.ToOrdinalSuffix(second));
        }


        /// <summary>
        /// Same branches as GetOrdinalTerm, but the labels receive plain integers instead of
        /// ordinal words.
        /// </summary>
        private static String GetNumberedTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            Int32 sexIndex = GetSexIndex(sex);
            Int32 flagIndex = GetBoolIndex(isActive);

            if (first < 2 && second < 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 2 && second == 0)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 0 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 2);

            if (first == 1 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 1);

            // For first 3 or more with second 0, argument 0 is first-1, so first 4 gives 3.
            if (second == 0)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first - 1);

            // For example, (4,2) fills the label with 3 and 2.
            return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, -1, sexIndex), first - 1, second);
        }


        private static String GetOrdinalDistanceTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            Int32 sexIndex = GetSexIndex(sex);
            Int32 flagIndex = GetBoolIndex(isActive);

            // Direct lookups cover first 0–1 with second 0–3.
            if (first < 2 && second < 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            // Also direct for first 2–3 with second 0, a wider range than the other rule methods
            // use.
            if (second == 0 && first < 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 0 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 2);

            if (first == 1 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 1);

            // Reached only for first 2 or 3 with second 1 or more. The key keeps first, and the
            // label gets ToOrdinal(second); for example, (2,1) gives ToOrdinal(1).
            if (first < 4 && second >= 1)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), OrdinalNumbers.ToOrdinal(second, Sex.Unknown));

            // For first 4 or more with second 0, argument 0 is first-2, so first 5 gives 3.
            if (second == 0)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first - 2);

            // For example, (4,2) fills the label with 2 and ToOrdinal(2).
            return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, -1, sexIndex), first - 2, OrdinalNumbers.ToOrdinal(second, Sex.Unknown));
        }


        /// <summary>
        /// Like GetNumberedTerm, but each subtraction is one larger, and second 1 shares the
        /// second-0 branch.
        /// </summary>
        private static String GetShiftedTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            Int32 sexIndex = GetSexIndex(sex);
            Int32 flagIndex = GetBoolIndex(isActive);

            if (first < 2 && second < 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 2 && second == 0)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            // For first 0 and second 4 or more, argument 0 is second-3, so second 5 gives 2.
            if (first == 0 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 3);

            // For first 1 and second 4 or more, argument 0 is second-2, so second 4 gives 2.
            if (first == 1 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 2);

            // Reached for first 2 or more, except (2,0). For example, (2,1) uses key (-1,1) and
            // argument 1.
            if (second == 0 || second == 1)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first - 1);

            // Covers first 2 or more with second 2 or more. For example, (3,2) fills the label
            // with 2 and 2.
            return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, -1, sexIndex), first - 1, second);
        }


        /// <summary>
        /// Has no separate first-1 branch, so (1,5) falls through to the generic key with arguments
        /// 1 and 4.
        /// </summary>
        private static String GetCollateralTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            Int32 sexIndex = GetSexIndex(sex);
            Int32 flagIndex = GetBoolIndex(isActive);

            if (first < 2 && second < 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 2 && second == 0)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            // For first 0 and second 4 or more, argument 0 is second-2.
            if (first == 0 && second >= 4)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 2);

            // For first 3 or more with second 0, argument 0 is first-1, so first 3 gives 2.
            if (second == 0)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first - 1);

            // Here the count is passed unchanged, so (2,1) fills the label with 2 rather than 1.
            if (second == 1)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first);

            // For example, (2,2) fills the label with 2 and 1.
            return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, -1, sexIndex), first, second - 1);
        }


        /// <summary>
        /// Like GetCollateralTerm, but with (0,4) also looked up directly, so the derived first-0
        /// branch starts at second 5.
        /// </summary>
        private static String GetExtendedCollateralTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            Int32 sexIndex = GetSexIndex(sex);
            Int32 flagIndex = GetBoolIndex(isActive);

            if (first < 2 && second < 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 0 && second == 4)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 2 && second == 0)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            // For first 0 and second 5 or more, argument 0 is second-2, so second 6 gives 4.
            if (first == 0 && second >= 5)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 2);

            if (second == 0)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first - 1);

            if (second == 1)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first);

            // Also reached by (1,4), which becomes the generic key with arguments 1 and 3.
            return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, -1, sexIndex), first, second - 1);
        }


        /// <summary>
        /// Uses the widest direct table: first 0–3 with second 0–4, plus (0,5).
        /// </summary>
        private static String GetWideRangeTerm(Int32 first, Int32 second, Sex otherSex, Sex sex, Boolean isActive)
        {
            Int32 sexIndex = GetSexIndex(sex);
            Int32 flagIndex = GetBoolIndex(isActive);

            if (first < 4 && second < 5)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            if (first == 0 && second == 5)
                return GetLookupKey(flagIndex, first, second, sexIndex);

            // For first 0 and second 6 or more, argument 0 is second-1, so second 6 gives 5.
            if (first == 0 && second >= 6)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second - 1);

            // For first 1–3 and second 5 or more, second is passed unchanged. For example, (2,5)
            // uses key (2,-1) with argument 5.
            if (first < 4 && second >= 5)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, first, -1, sexIndex), second);

            // For first 4 or more with second 0–4, argument 0 is first-1, so (4,2) uses key (-1,2)
            // with argument 3.
            if (first >= 4 && second < 5)
                return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, second, sexIndex), first - 1);

            // Covers first 4 or more with second 5 or more. For example, (4,5) fills the label
            // with 3 and 5.
            return String.Format(CultureInfo.CurrentCulture, GetLookupKey(flagIndex, -1, -1, sexIndex), first - 1, second);
        }


        /// <summary>
        /// Every dictionary key, culture name, separator and template in this class is read through
        /// this one call, so changing a string-table entry changes the matching here.
        /// </summary>
        private static String LookupString(Int32 id)
        {
            return StringTable.GetString(id);
        }
    }
}
