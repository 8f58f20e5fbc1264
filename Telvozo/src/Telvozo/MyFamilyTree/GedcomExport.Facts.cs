/*
 * Writes one fact as a block of leveled lines: the tag line at the given level, then sub-lines one
 * level deeper for its type, custom tag, date, place, address, ages, agency, religion, cause,
 * privacy, witnesses, citations, media and notes. Tags are compared with strings that GetString
 * resolves from ids. The id arrays group tags by how their details are chosen and by what happens
 * to them when the fact is not visible. A hidden fact is skipped, reduced to one replacement line,
 * or written in full, depending on its tag and GedcomExport_Use55EventYFlagBehaviour.
 */
namespace Telvozo.MyFamilyTree {
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;

    internal partial class GedcomExport {
        /// <summary>
        /// Tags that are dropped entirely when the fact is hidden. Many of them also appear in
        /// DetailTagIds, so a visible fact with one of those tags writes its Details on the tag
        /// line.
        /// </summary>
        static readonly int[] HiddenTagIds = { 52226, 46128, 46274, 52058, 66420, 52284, 46116, 52274, 52180, 52190, 52238, 52250, 22416, 52202, 52262 };
        /// <summary>
        /// Tags that are dropped when hidden if GedcomExport_Use55EventYFlagBehaviour is off, and
        /// replaced by the fixed value if it is on.
        /// </summary>
        static readonly int[] RestrictedTagIds = { 46654, 46726, 46666, 52070, 46690, 46702, 46714, 51938, 22440, 22450, 22428, 51950, 51986, 52106, 52094, 52082, 52118, 49346, 52046, 52022, 83012, 51926, 52034, 46678, 51998, 51962, 52010 };
        /// <summary>
        /// Tags that are always reduced to the fixed replacement line when hidden, whatever the
        /// flag.
        /// </summary>
        static readonly int[] MarkedTagIds = { 46644, 38834, 46004 };
        static readonly int[] DetailTagIds = { 52226, 46128, 46274, 66420, 52284, 46116, 52274, 52238, 52250, 52202, 52262 };
        /// <summary>
        /// Tags whose tag-line value comes from NumberDetails, formatted, rather than from the text
        /// Details.
        /// </summary>
        static readonly int[] NumberTagIds = { 52180, 52190 };

        /// <summary>Encode and exports a fact along to the underlying container.</summary>
        /// <param name="fact">The fact data.</param>
        /// <param name="level">The line level.</param>
        /// <param name="person">The person this fact belongs.</param>
        /// <param name="placeAdopCouple">Passed on to the export state of the fact.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExportFact(Fact fact, int level, Person person, bool placeAdopCouple = false) {
            // The state bundles the fact, the exporter, the person and the flag for IsVisible and
            // for the partner-age predicates used further down.
            var state = new ExportFactState();
            state.fact = fact;
            state.export = this;
            state.person = person;
            state.adopHasFamcLink = placeAdopCouple;

            // A fact that is not a living fact produces nothing for a living person, and this is
            // checked before visibility.
            if (!state.fact.IsLivingFact && state.person.IsLiving) return;

            string handleDetails = string.Empty;
            string typeDetails = string.Empty;
            bool hidden = !state.IsVisible();
            FactType factCategoryType;
            AgeAtEvent firstAge, secondAge;
            string tag = state.fact.Tag;

            if (hidden) {
                // Dropped tags return before anything is written, so none of their sub-lines
                // appear either.
                if (IsTag(tag, HiddenTagIds) || (!GedcomExport_Use55EventYFlagBehaviour && IsTag(tag, RestrictedTagIds))) return;
                if (tag == (string)GetString(38822)) return;
                // Marked tags, and restricted tags when GedcomExport_Use55EventYFlagBehaviour is set, keep their tag
                // line but carry a fixed replacement value instead of the real details.
                if (IsTag(tag, MarkedTagIds) || (GedcomExport_Use55EventYFlagBehaviour && IsTag(tag, RestrictedTagIds))) {
                    WriteText(level, state.fact.Tag, (string)GetString(44380), 255, false);
                    return;
                }
            }

            // A hidden fact whose tag matched none of the lists above falls through to here and is
            // exported in full.
            if (IsTag(tag, DetailTagIds)) {
                handleDetails = state.fact.Details;
            } else if (IsTag(tag, NumberTagIds)) {
                int? number = state.fact.NumberDetails;
                string numberText = null;
                if (number.HasValue)
                    numberText = number.GetValueOrDefault().ToString((string)GetString(64834), new CultureInfo((string)GetString(141572), false));
                handleDetails = numberText ?? string.Empty;
            } else if (tag == (string)GetString(22416)) {
                factCategoryType = state.fact.FactType;
                // For this tag, individual facts put their details either on the fact line or on
                // the type sub-line depending on GedcomExport_UseIndiEvenLineValue; family facts always use the
                // fact line, other categories write none.
                if (factCategoryType == FactType.Individual) {
                    if (GedcomExport_UseIndiEvenLineValue) handleDetails = state.fact.Details;
                    else typeDetails = state.fact.Details;
                } else if (factCategoryType == FactType.Family) {
                    handleDetails = state.fact.Details;
                }
            }

            // This tag is in no detail list, so its Details go only on the type sub-line, and its
            // tag line has an empty value.
            if (state.fact.Tag == (string)GetString(52058)) typeDetails = state.fact.Details;

            WriteText(level, state.fact.Tag, handleDetails, 90, true);
            WriteText(level + 1, (string)GetString(150174), typeDetails, 255, false);
            WriteText(level + 1, (string)GetString(51308), state.fact.CustomFactTag, 90, false);
            WriteDate(state.fact.FactDate, level + 1, true);
            WritePlaceDetails(state.fact.PlaceDetails, level + 1);
            WriteAddress(state.fact.FullAddress, level + 1, false);

            factCategoryType = state.fact.FactType;
            if (factCategoryType == FactType.Family) {
                // For a family fact, each partner's age is the first age the matching state
                // predicate accepts. A missing age, or one whose Kind is the default value, writes
                // neither the wrapper tag nor the age.
                firstAge = ((IEnumerable<AgeAtEvent>)state.fact.Ages).FirstOrDefault(state.IsFirstPartnerAge);
                if (firstAge != null && firstAge.Kind != default(AgeAtEventKind)) {
                    WriteTag(level + 1, (string)GetString(46868));
                    WriteAgeAtEvent(firstAge, level + 2);
                }
                secondAge = ((IEnumerable<AgeAtEvent>)state.fact.Ages).FirstOrDefault(state.IsSecondPartnerAge);
                if (secondAge != null && secondAge.Kind != default(AgeAtEventKind)) {
                    WriteTag(level + 1, (string)GetString(46880));
                    WriteAgeAtEvent(secondAge, level + 2);
                }
            } else {
                // Facts that are not family facts write their single AgeAtEvent one level down,
                // with no wrapper tag.
                WriteAgeAtEvent(state.fact.AgeAtEvent, level + 1);
            }

            WriteText(level + 1, (string)GetString(149140), state.fact.ResponsibleAgency, 120, false);
            WriteText(level + 1, (string)GetString(52262), state.fact.ReligiousAffiliation, 90, false);
            WriteText(level + 1, (string)GetString(150188), state.fact.Cause, 90, false);
            WritePrivacy(state.fact.Privacy, level + 1);

            foreach (FactWitness witness in state.fact.Witnesses) {
                // Each witness becomes a reference line holding the id that IndividualMap maps
                // from PersonId. It is followed by a sub-line with the witness type name
                // upper-cased invariantly, so a type named Witness is written as WITNESS.
                WriteReference(level + 1, (string)GetString(150200), ((GedcomIdMap)IndividualMap).GetId(witness.PersonId));
                WriteText(level + 2, (string)GetString(150214), (string)ToUpperInvariant(witness.Type.ToString()), 255, false);
            }

            WriteCitations(state.fact.Citations, level + 1);
            WriteMultimediaLinks(state.fact, level + 1);
            WriteNotes(state.fact.Notes, level + 1);
        }

        /// <summary>
        /// Scans the ids in order and resolves each one on every call. It returns true at the first
        /// string that equals the tag, and false for an empty array.
        /// </summary>
        bool IsTag(string tag, int[] stringIds) {
            foreach (int id in stringIds)
                if (tag == (string)GetString(id)) return true;
            return false;
        }
    }
}
