/*
 * Converts legacy date and relationship data on Telvozo.MyFamilyTree objects into their newer
 * fields, in place. The date helpers take an untyped object that must be a CustomDate, since each
 * casts it directly. They rewrite its start and end parts, era flags and DateDescriptor through
 * the exporter's getter and setter helpers. RewriteFactTypes stamps localized texts as the
 * obsolete type on a person's facts and spouse-relationship facts, and LinkParentAndChild records
 * a parent-child link on both people.
 */
namespace FamilyTreeExport3
{
    using System;
    using System.Linq;
    using Telvozo.MyFamilyTree;

    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// Only dates whose calendar is IcelandicCalendar are changed. For start and end
        /// separately, a month above 3 is raised by 2, and a result of 15 is folded into month 4 or
        /// 5 based on the day.
        /// </summary>
        internal static void NormalizeStartAndEndParts(object date)
        {
            Telvozo.MyFamilyTree.CustomDate customDate = (Telvozo.MyFamilyTree.CustomDate)date;
            if (GetCustomDateCalendarType(date) != Telvozo.MyFamilyTree.CalendarDescriptor.IcelandicCalendar)
                return;

            // Example: start month 13 with day 6 becomes 15, then month 5 with day 2; with day 3
            // it becomes month 4 and the day is kept. Month 10 simply becomes 12.
            if (GetCustomDateStartMonth(date) > 3)
            {
                customDate.StartMonth = GetCustomDateStartMonth(date) + 2;
                if (GetCustomDateStartMonth(date) == 15)
                {
                    SetCustomDateStartMonth(date, customDate.StartDay > 4 ? 5 : 4);
                    if (customDate.StartDay > 4)
                        customDate.StartDay = customDate.StartDay - 4;
                }
            }

            if (customDate.EndMonth > 3)
            {
                // Same rule as the start part, applied to the end month and end day.
                SetCustomDateEndMonth(date, customDate.EndMonth + 2);
                if (customDate.EndMonth == 15)
                {
                    SetCustomDateEndMonth(date, customDate.EndDay > 4 ? 5 : 4);
                    if (customDate.EndDay > 4)
                        customDate.EndDay = customDate.EndDay - 4;
                }
            }
        }

        internal static void ToggleFlagPair(object date)
        {
            GetCustomDateCalendarType(date);
            // Each part is handled on its own: a part that reads as BC gets era 0, any other gets
            // era 1, so calling this twice restores the original eras.
            SetCustomDateStartEra(date, IsCustomDateStartBc(date) ? 0 : 1);
            SetCustomDateEndEra(date, IsCustomDateEndBc(date) ? 0 : 1);
        }

        internal static void RewriteFactTypes(object person)
        {
            // Ordinary and LDS facts of the person get the same localized text as their legacy
            // type; spouse-relationship facts below get a different one.
            foreach (Telvozo.MyFamilyTree.Fact fact in (System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>)GetPersonFacts(person))
            {
                SetFactLegacyType(fact, GetLocalizedText(273732));
            }

            foreach (Telvozo.MyFamilyTree.Fact fact in (System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>)GetPersonLdsFacts(person))
            {
                fact.ObsoleteFactType = (string)GetLocalizedText(273732);
            }

            // Walks every spouse relationship of the person, so facts owned by the couple are
            // rewritten along with the person's own.
            foreach (Telvozo.MyFamilyTree.SpouseRelationship relationship in FactSource.GetSpouseRelationships(person))
            {
                foreach (Telvozo.MyFamilyTree.Fact fact in (System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>)GetSpouseRelationshipLdsFacts(relationship))
                {
                    SetFactLegacyType(fact, GetLocalizedText(96948));
                }

                foreach (Telvozo.MyFamilyTree.Fact fact in (System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>)GetSpouseRelationshipFacts(relationship))
                {
                    fact.ObsoleteFactType = (string)GetLocalizedText(96948);
                }
            }
        }

        internal static void ApplyTextOnlyDescriptor(object date)
        {
            // Blank text leaves the descriptor untouched; any other text forces TextOnly,
            // replacing whatever descriptor the date had.
            if (IsBlankString(((Telvozo.MyFamilyTree.CustomDate)date).Text))
                return;
            SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.TextOnly);
        }

        internal static void ApplySpanDescriptor(object date)
        {
            Telvozo.MyFamilyTree.CustomDate customDate = (Telvozo.MyFamilyTree.CustomDate)date;
            // A legacy range flag is left for ParseLegacyDateRange to resolve. Otherwise any end
            // month, day or year turns the date into a Span.
            if (customDate.ObsoleteIsDateRange)
                return;
            if (GetCustomDateEndMonth(date) != 0 || customDate.EndDay.HasValue || customDate.EndYear.HasValue)
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.Span);
        }

        internal static void ParseLegacyDateRange(object date)
        {
            Telvozo.MyFamilyTree.CustomDate customDate = (Telvozo.MyFamilyTree.CustomDate)date;
            // A missing legacy start leaves day and year null and month 0.
            customDate.StartDay = customDate.ObsoleteStartDate?.Day;
            SetCustomDateStartMonth(date, customDate.ObsoleteStartDate?.Month ?? 0);
            customDate.StartYear = customDate.ObsoleteStartDate?.Year;
            // Only the clock part is kept, on 1 January of year 1; a missing component becomes 0.
            customDate.StartTime = new DateTime(1, 1, 1, customDate.ObsoleteStartDate?.Hour ?? 0, customDate.ObsoleteStartDate?.Minute ?? 0, customDate.ObsoleteStartDate?.Second ?? 0);
            customDate.EndDay = customDate.ObsoleteEndDate?.Day;
            SetCustomDateEndMonth(date, customDate.ObsoleteEndDate?.Month ?? 0);
            customDate.EndYear = customDate.ObsoleteEndDate?.Year;
            customDate.EndTime = new DateTime(1, 1, 1, customDate.ObsoleteEndDate?.Hour ?? 0, customDate.ObsoleteEndDate?.Minute ?? 0, customDate.ObsoleteEndDate?.Second ?? 0);
            // Cleared only after both sides were copied, because every line above reads these
            // fields.
            customDate.ObsoleteStartDate = null;
            customDate.ObsoleteEndDate = null;

            // For legacy ranges, the start descriptor text picks Range or Span. Any other text
            // keeps the current descriptor, and the single-date mapping below is skipped.
            if (customDate.ObsoleteIsDateRange)
            {
                string rangeDescriptor = customDate.ObsoleteStartDateDescriptor.ToString();
                if (AreStringsEqual(rangeDescriptor, GetLocalizedText(274318)))
                    SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.Range);
                else if (AreStringsEqual(rangeDescriptor, GetLocalizedText(274336)))
                    customDate.DateDescriptor = Telvozo.MyFamilyTree.DateDescriptor.Span;
                return;
            }

            // Text dates become TextOnly before the descriptor text is looked at.
            if (IsCustomDateTextDate(date))
            {
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.TextOnly);
                return;
            }

            // Tested in order and the first match wins; unmatched text leaves the descriptor
            // unchanged. The text tested against 274336 maps to Span for ranges but to FromOnly
            // here.
            string descriptor = GetCustomDateDescriptor(date).ToString();
            if (descriptor == (string)GetLocalizedText(274336))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.FromOnly);
            else if (descriptor == (string)GetLocalizedText(274376))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.Before);
            else if (AreStringsEqual(descriptor, GetLocalizedText(16998)))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.Exact);
            else if (AreStringsEqual(descriptor, GetLocalizedText(274464)))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.ToOnly);
            else if (AreStringsEqual(descriptor, GetLocalizedText(274392)))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.Calculated);
            else if (descriptor == Localization3.StringTable.GetString(274348))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.About);
            else if (AreStringsEqual(descriptor, GetLocalizedText(274438)))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.Interpreted);
            else if (AreStringsEqual(descriptor, GetLocalizedText(274416)))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.Estimated);
            else if (descriptor == (string)GetLocalizedText(274362))
                SetCustomDateDescriptor(date, Telvozo.MyFamilyTree.DateDescriptor.After);
        }

        internal static void LinkParentAndChild(object owner, object parent, object child, Telvozo.MyFamilyTree.ParentChildModifier modifier)
        {
            // Holds both people so its predicates can test relationships against them.
            PersonPair pair = new PersonPair();
            pair.child = (Telvozo.MyFamilyTree.Person)child;
            pair.person = (Telvozo.MyFamilyTree.Person)parent;
            // Each side is checked and added separately, so a link that exists on only one person
            // is completed and repeated calls add no duplicates.
            if (FactSource.GetChildRelationships(pair.person).All(pair.DoesNotReferenceChild))
                pair.person.ObsoleteRelationships.Add(new Telvozo.MyFamilyTree.ChildRelationship(pair.child, modifier));
            if (FactSource.GetParentRelationships(pair.child).All(pair.DoesNotReferenceParent))
                pair.child.ObsoleteRelationships.Add(new Telvozo.MyFamilyTree.ParentRelationship(pair.person, modifier));
        }
    }
}
