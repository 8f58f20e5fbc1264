/*
 * Normalises facts and dates loaded in an older family-tree format: it rewrites age-at-event
 * values, Icelandic months, era flags, date descriptors and fact owner types in place, and turns
 * LDS ordinance facts into plain individual facts. Most helpers take an object and cast it to the
 * expected type, so a caller passing the wrong type gets an invalid-cast exception. The date
 * helpers each change one CustomDate and read only fields of that date, except ConvertDateRange
 * and ConvertTextOnlyDate, which both write DateDescriptor, so whichever runs last decides it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        /// <summary>
        /// Rewrites an age type as a custom age. Stillborn becomes zero days and returns at once;
        /// Infant or Child becomes years 8 with the LessThan prefix; any other type is left
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertAgeAtEvent(object fact)
        {
            AgeAtEventType ageType = ((Fact)fact).AgeAtEvent.Type;
            if (ageType == AgeAtEventType.Stillborn)
            {
                ((Fact)fact).AgeAtEvent.Kind = AgeAtEventKind.Custom;
                ((Fact)fact).AgeAtEvent.Days = 0;
                return;
            }
            if (ageType == AgeAtEventType.Infant || ageType == AgeAtEventType.Child)
            {
                ((Fact)fact).AgeAtEvent.Kind = AgeAtEventKind.Custom;
                ((Fact)fact).AgeAtEvent.Years = 8;
                ((Fact)fact).AgeAtEvent.Prefix = AgeAtEventPrefix.LessThan;
            }
        }

        /// <summary>
        /// Adds a custom unique id with the given type to the owner's CustomIds. A null or blank
        /// value adds nothing, so the list never gets empty ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCustomId(object owner, object value, object idType)
        {
            if (IsNullOrWhiteSpace(value))
                return;
            CustomUniqueId customId = new CustomUniqueId();
            SetCustomUniqueIdValue(customId, value);
            customId.Type = (string)idType;
            ((ObjectBase)owner).CustomIds.Add(customId);
        }

        /// <summary>
        /// Builds a new individual fact from an LDS fact: a custom tag chosen from the old tag, the
        /// place, the date, notes and citations, and for the four LDS fact subtypes a status text
        /// that replaces the date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Fact ConvertLDSFact(object source)
        {
            Fact oldFact = (Fact)source;
            string customTag = string.Empty;
            string factType = (string)GetFactTag(source);
            if (factType != null)
            {
                // First matching tag wins; a tag matching none of the six, or a null tag, leaves
                // the custom tag empty.
                if (StringsEqual(factType, bhjy(44896)))
                    customTag = (string)bhjy(30982);
                else if (StringsEqual(factType, vf.cgl.bxef(31658)))
                    customTag = (string)bhjy(30928);
                else if (StringsEqual(factType, bhjy(54782)))
                    customTag = vf.cgl.bxef(54792);
                else if (factType == vf.cgl.bxef(45024))
                    customTag = (string)bhjy(30806);
                else if (factType == (string)bhjy(215972))
                    customTag = vf.cgl.bxef(31158);
                else if (factType == (string)bhjy(46858))
                    customTag = vf.cgl.bxef(31070);
            }

            Fact fact = new Fact();
            SetFactType(fact, FactType.Individual);
            SetFactTag(fact, bhjy(30770));
            fact.CustomFactTag = customTag;
            fact.ReligiousAffiliation = (string)bhjy(30854);

            // A nonzero value from GetTempleCodeNumber picks an entry from the akna list for the place; zero
            // means the place details are copied from the old fact instead.
            if ((int)GetTempleCodeNumber(source) != 0)
                SetTemplePlace(fact.PlaceDetails, (LDSTempleCode)GetTempleCodeNumber(source));
            else
                CopyPlace(oldFact.PlaceDetails, fact.PlaceDetails);

            // The date is copied before the status checks below, so a Blank status keeps the
            // copied date.
            CustomDate.CopyDate(fact.FactDate, oldFact.FactDate);
            AddNotes(GetNoteCollection(fact), GetNoteCollection(source));
            fact.Citations.AddRange(oldFact.Citations);

            // Only the first subtype that matches is handled. When its status is not Blank, the
            // copied date is turned into TextOnly whose text is the localized status name; other
            // source types return the fact unchanged.
            LDSBaptismFact baptism = source as LDSBaptismFact;
            if (baptism != null)
            {
                if (baptism.BaptismDateStatus == LDSBaptismDateStatus.Blank)
                    return fact;
                fact.FactDate.DateDescriptor = DateDescriptor.TextOnly;
                fact.FactDate.Text = Enums.EnumLocalization.LocalizedValue((Enum)baptism.BaptismDateStatus);
                return fact;
            }

            LDSEndowmentFact endowment = source as LDSEndowmentFact;
            if (endowment != null)
            {
                if (endowment.EndowmentDateStatus == LDSEndowmentDateStatus.Blank)
                    return fact;
                fact.FactDate.DateDescriptor = DateDescriptor.TextOnly;
                fact.FactDate.Text = EnumExtensions.LocalizedValue((Enum)endowment.EndowmentDateStatus);
                return fact;
            }

            LDSChildSealingFact childSealing = source as LDSChildSealingFact;
            if (childSealing != null)
            {
                if (childSealing.ChildSealingDateStatus == LDSChildSealingDateStatus.Blank)
                    return fact;
                fact.FactDate.DateDescriptor = DateDescriptor.TextOnly;
                fact.FactDate.Text = Enums.EnumLocalization.LocalizedValue((Enum)childSealing.ChildSealingDateStatus);
                return fact;
            }

            LDSSpouseSealingFact spouseSealing = source as LDSSpouseSealingFact;
            if (spouseSealing == null)
                return fact;
            if (spouseSealing.SpouseSealingDateStatus == LDSSpouseSealingDateStatus.Blank)
                return fact;
            fact.FactDate.DateDescriptor = DateDescriptor.TextOnly;
            fact.FactDate.Text = Enums.EnumLocalization.LocalizedValue((Enum)spouseSealing.SpouseSealingDateStatus);
            return fact;
        }

        /// <summary>
        /// Wraps a nullable DateTime as an exact Gregorian date. For null, year and day stay null
        /// and month becomes 0; for 2001-03-04 the start is year 2001, month 3, day 4. End fields
        /// are not set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CustomDate ToCustomDate(DateTime? value)
        {
            return new CustomDate()
            {
                DateDescriptor = DateDescriptor.Exact, 
                StartYear = value?.Year, 
                StartMonth = (value?.Month ?? 0), 
                StartDay = value?.Day, 
                CalendarType = CalendarDescriptor.GregorianCalendar
            };
        }

        /// <summary>
        /// Shifts Icelandic month numbers in place; other calendars return untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertIcelandicDate(object value)
        {
            CustomDate date = (CustomDate)value;
            if (date.CalendarType != CalendarDescriptor.IcelandicCalendar)
                return;

            // Months 1 to 3 keep their number and higher ones move up by two, so 4 becomes 6.
            if (date.StartMonth > 3)
                date.StartMonth += 2;
            // Only a starting month of 13 reaches 15. It is split by day: month 13 day 6 becomes
            // month 5 day 2, and month 13 day 3 becomes month 4 day 3.
            if (date.StartMonth == 15)
            {
                date.StartMonth = date.StartDay > 4 ? 5 : 4;
                if (date.StartDay > 4)
                    date.StartDay -= 4;
            }

            // The end month gets the same shift. An end month of 3 or less, which includes an
            // unset 0, stops here.
            if (date.EndMonth <= 3)
                return;
            date.EndMonth += 2;
            if (date.EndMonth != 15)
                return;
            date.EndMonth = date.EndDay > 4 ? 5 : 4;
            if (date.EndDay > 4)
                date.EndDay -= 4;
        }

        /// <summary>
        /// Maps the old BC flags onto era numbers: a set flag gives era 0, a clear flag gives era
        /// 1. Both eras are always written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertBCFlags(object value)
        {
            CustomDate date = (CustomDate)value;
            date.StartEra = date.ObsoleteIsStartBC ? 0 : 1;
            date.EndEra = date.ObsoleteIsEndBC ? 0 : 1;
        }

        /// <summary>
        /// Sets the FactType of every fact a person owns, based on where the fact is held and, for
        /// the person's own facts, on its tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssignFactOwnerTypes(object value)
        {
            Person person = (Person)value;
            // Tags in this 14-entry list mark a person fact as an attribute.
            string[] attributeTags = new string[14];
            attributeTags[0] = vf.cgl.bxef(38786);
            attributeTags[1] = (string)bhjy(30748);
            attributeTags[2] = (string)bhjy(38946);
            attributeTags[3] = (string)bhjy(31460);
            attributeTags[4] = (string)bhjy(30782);
            attributeTags[5] = (string)bhjy(38774);
            attributeTags[6] = (string)bhjy(49708);
            attributeTags[7] = vf.cgl.bxef(50072);
            attributeTags[8] = (string)bhjy(38822);
            attributeTags[9] = (string)bhjy(38870);
            attributeTags[10] = (string)bhjy(38894);
            attributeTags[11] = vf.cgl.bxef(38922);
            attributeTags[12] = (string)bhjy(31450);
            attributeTags[13] = (string)bhjy(45444);

            foreach (Fact fact in person.Facts)
            {
                // The tag is trimmed before a case-sensitive exact match against the list, so
                // surrounding spaces do not change the result; any unmatched tag becomes
                // Individual.
                if (attributeTags.Contains((string)TrimString(GetFactTag(fact))))
                    SetFactType(fact, FactType.Attribute);
                else
                    SetFactType(fact, FactType.Individual);
            }

            // Facts in the person's obsolete LDS collection get LDS regardless of their tag.
            foreach (Fact fact in (Collection<Fact>)GetObsoleteLdsFacts(person))
                SetFactType(fact, FactType.LDS);

            // Facts held on each spouse relationship get family types: FamilyLDS for its obsolete
            // LDS facts and Family for its ordinary facts.
            foreach (SpouseRelationship relationship in person.SpouseRelationships)
            {
                foreach (Fact fact in relationship.ObsoleteLDSFacts)
                    SetFactType(fact, FactType.FamilyLDS);
                foreach (Fact fact in relationship.Facts)
                    SetFactType(fact, FactType.Family);
            }
        }

        /// <summary>
        /// A date whose interpreted text is null or blank is marked TextOnly; any other date keeps
        /// its descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertTextOnlyDate(object value)
        {
            CustomDate date = (CustomDate)value;
            if (IsNullOrWhiteSpace(date.InterpretedText))
                date.DateDescriptor = DateDescriptor.TextOnly;
        }

        /// <summary>
        /// Dates already flagged as ranges return unchanged. Any other date with an end month other
        /// than 0, or an end day or end year set, becomes a Span; one with no end part keeps its
        /// descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertDateRange(object value)
        {
            CustomDate date = (CustomDate)value;
            if (date.ObsoleteIsDateRange)
                return;
            if (date.EndMonth != 0 || date.EndDay.HasValue || date.EndYear.HasValue)
                date.DateDescriptor = DateDescriptor.Span;
        }

        // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
        internal static string GetResourceString(int id)
        {
            // Shares the same lookup as bhjy, so the same id gives the same string through either
            // method.
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }

        // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
        internal static string bhjy(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
    }
}
