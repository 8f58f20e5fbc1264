/*
 * Upgrades a loaded family tree in place when its stored version is below 11.5. It rewrites some
 * fact tags and turns each person's contact address, blood group, eye colours and hair colour into
 * new primary facts. It then assigns automated record ids across the record collections, rebuilds
 * each address's details from its separate fields, and changes some Hebrew-calendar month numbers.
 * Facts, addresses and custom dates come from the fact source, while people and the other
 * collections come from the data collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CalendarConversion2;
using Telvozo.MyFamilyTree;
using DistanceCalculators;
using Localization3;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// matrix must be a DataCollection and book a FactSource, or the casts below throw
        /// InvalidCastException; the method returns nothing and changes only the objects it is
        /// given.
        /// </summary>
        private static void UpgradeToVersion115(object matrix, object book, double version)
        {
            // The negated test runs the upgrade for 11.4, skips it for 11.5 or higher, and also
            // runs it for NaN, which fails every comparison.
            if(!(version >= 11.5))
            {
                DataCollection data = (DataCollection)matrix;
                FactSource source = (FactSource)book;

                // ToList takes a snapshot, so the loop walks a fixed list of facts while their
                // tags are rewritten.
                foreach(Fact item in source.GetFacts().ToList())
                {
                    string tag = (string)GetFactTag(item);
                    // The else-if chain gives each fact at most one rewrite, the first looked-up
                    // tag it matches; a fact that matches none keeps its tag.
                    if(tag == (string)GetLocalizedText(273622))
                    {
                        SetFactTag(item, GetLocalizedText(43582));
                    }
                    else if(AreStringsEqual(tag, StringTable.cwao(273644)))
                    {
                        SetFactTag(item, GetLocalizedText(57816));
                    }
                    else if(tag == (string)GetLocalizedText(273666))
                    {
                        item.Tag = (string)GetLocalizedText(57828);
                    }
                    else if(AreStringsEqual(tag, StringTable.cwao(273688)))
                    {
                        SetFactTag(item, GetLocalizedText(57840));
                    }
                    else if(AreStringsEqual(tag, GetLocalizedText(273710)))
                    {
                        item.Tag = StringTable.cwao(57978);
                    }
                }

                foreach(Person p in data.PeopleCollection)
                {
                    // The primary fact is chosen among the person's existing facts only, because
                    // the facts added below, each already marked primary, do not exist yet.
                    FactValidator.ChoosePrimaryFact((IEnumerable<Fact>)GetPersonFacts(p), GetLocalizedText(13512));

                    object contactAddress = GetContactAddress(p);
                    // An address is turned into a fact only when it is present and not empty; a
                    // null or empty address adds nothing.
                    if(contactAddress != null && !((Address)contactAddress).IsEmpty)
                    {
                        Fact fact = new Fact();
                        fact.Tag = (string)GetLocalizedText(37260);
                        SetFactLegacyType(fact, GetLocalizedText(273732));
                        SetFactAddress(fact, GetContactAddress(p));
                        SetFactPrimary(fact, true);
                        ((Collection<Fact>)GetPersonFacts(p)).Add(fact);
                    }
                    // The address is cleared for every person, whether or not a fact was made, and
                    // only after the new fact has read it.
                    p.ObsoleteContactAddress = null;

                    // Each biology value becomes a new primary fact only when it differs from both
                    // looked-up strings; unlike the contact address, the obsolete biology fields
                    // are not cleared here.
                    if(NotEqualStrings(GetBiologyBloodGroup(GetPersonBiology(p)), StringTable.cwao(171930))
                        && ((Biology)GetPersonBiology(p)).ObsoleteBloodGroup != (string)GetLocalizedText(9522))
                    {
                        Fact fact2 = new Fact();
                        SetFactTag(fact2, StringTable.cwao(43862));
                        SetFactLegacyType(fact2, GetLocalizedText(273732));
                        fact2.Details = (string)GetBiologyBloodGroup(GetPersonBiology(p));
                        SetFactPrimary(fact2, true);
                        p.Facts.Add(fact2);
                    }

                    // The right and left eye colours are tested separately, so a person can gain
                    // two eye-colour facts.
                    if((string)GetBiologyRightEyeColor(GetPersonBiology(p)) != (string)GetLocalizedText(171930)
                        && NotEqualStrings(GetBiologyRightEyeColor(GetPersonBiology(p)), GetLocalizedText(9522)))
                    {
                        Fact fact3 = new Fact();
                        SetFactTag(fact3, GetLocalizedText(43784));
                        SetFactLegacyType(fact3, GetLocalizedText(273732));
                        SetFactDetails(fact3, GetBiologyRightEyeColor(p.Biology));
                        SetFactPrimary(fact3, true);
                        ((Collection<Fact>)GetPersonFacts(p)).Add(fact3);
                    }

                    if(NotEqualStrings(GetBiologyLeftEyeColor(GetPersonBiology(p)), GetLocalizedText(171930))
                        && NotEqualStrings(GetBiologyLeftEyeColor(GetPersonBiology(p)), GetLocalizedText(9522)))
                    {
                        Fact fact4 = new Fact();
                        SetFactTag(fact4, StringTable.cwao(43824));
                        SetFactLegacyType(fact4, GetLocalizedText(273732));
                        SetFactDetails(fact4, GetBiologyLeftEyeColor(GetPersonBiology(p)));
                        SetFactPrimary(fact4, true);
                        p.Facts.Add(fact4);
                    }

                    if((string)GetBiologyHairColor(GetPersonBiology(p)) != (string)GetLocalizedText(171930)
                        && ((Biology)GetPersonBiology(p)).ObsoleteHairColor != (string)GetLocalizedText(9522))
                    {
                        Fact fact5 = new Fact();
                        SetFactTag(fact5, GetLocalizedText(37378));
                        SetFactLegacyType(fact5, GetLocalizedText(273732));
                        SetFactDetails(fact5, GetBiologyHairColor(GetPersonBiology(p)));
                        SetFactPrimary(fact5, true);
                        ((Collection<Fact>)GetPersonFacts(p)).Add(fact5);
                    }
                }

                GetObjectBaseCreated(GetFamilyProperties(data));
                // Record ids are added to people, authors, sources, repositories, packaged files
                // and finally the family properties.
                foreach(Person p2 in data.PeopleCollection)
                {
                    AddAutomatedRecordId(p2);
                }
                foreach(Author item2 in data.AuthorCollection)
                {
                    RunAddAutomatedRecordId(item2);
                }
                foreach(Source item3 in data.SourceCollection)
                {
                    AddAutomatedRecordId(item3);
                }
                foreach(Repository t in data.RepositoryCollection)
                {
                    RunAddAutomatedRecordId(t);
                }
                foreach(PackagedFile item4 in data.PackagedFileCollection)
                {
                    AddAutomatedRecordId(item4);
                }
                RunAddAutomatedRecordId(GetFamilyProperties(data));

                foreach(Address address in source.GetAddresses())
                {
                    SetAddressDetails(address, StringExtensions.StringHelpers.JoinNonBlankValues((string)GetLocalizedText(20150), new string[]
                    {
                        address.ObsoleteContactName,
                        (string)GetAddressLine1(address),
                        (string)GetAddressLine2(address),
                        address.ObsoleteLine3,
                        (string)GetAddressCity(address),
                        (string)GetAddressState(address),
                        (string)GetAddressPostalCode(address),
                        address.ObsoleteCountry
                    }));
                }

                // The Hebrew dates are gathered into a list once, and the same converter serves
                // every date in the loop.
                List<CustomDate> hebrewDates = source.GetCustomDates().Where(DelegateCache.Selectors.IsHebrewCalendar).ToList();
                CalendarConverter me = (CalendarConverter)ConvertCalendarDescriptor(CalendarDescriptor.HebrewCalendar);
                foreach(CustomDate date in hebrewDates)
                {
                    // A null StartYear fails the > 0 test, so .Value is read only when a year is
                    // present; for example, a start month of 6 becomes 7 when IsLeapYear returns
                    // false for that year and stays 6 when it returns true.
                    if(date.StartYear > 0 && GetCustomDateStartEra(date) > 0 && GetCustomDateStartMonth(date) == 6
                        && !me.IsLeapYear(date.StartYear.Value))
                    {
                        SetCustomDateStartMonth(date, 7);
                    }
                    // The end of the range gets the same change to 7, gated on CheckValueInRange
                    // returning false for the end year.
                    if(date.EndYear > 0 && GetCustomDateEndEra(date) > 0 && GetCustomDateEndMonth(date) == 6
                        && !CheckValueInRange(me, date.EndYear.Value))
                    {
                        date.EndMonth = 7;
                    }
                }

                // This loop covers every custom date, not only the Hebrew ones, and copies each
                // date's calendar type onto both its start and end calendars.
                foreach(CustomDate date in source.GetCustomDates())
                {
                    SetCustomDateStartCalendar(date, GetCustomDateCalendarType(date));
                    SetCustomDateEndCalendar(date, GetCustomDateCalendarType(date));
                }
            }
        }
    }
}
