/*
 * Builds the discrepancy part of a web report. Each detector runs a LINQ query over
 * Data.Instance.People to find records whose dates contradict each other or the configured limits.
 * It then hands the matches to RenderSection. RenderSection removes duplicates and materialises
 * the sequence. If the section's setting is on, it appends an h2 header and a list into the shared
 * output element. Each list entry comes from PersonListItemHTML, which can add birth, death and
 * age details and a relationship link. Every call appends to output, so the order in which the
 * detectors are called sets the order of the sections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.MyFamilyTree.Properties;
using System;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;

namespace Telvozo.MyFamilyTree
{
    partial class WebReport
    {
        #region discrepancy detectors

        /// <summary>
        /// Candidates are people whose own Mother link is set. Their age at the earliest dated
        /// child's birth must be known and below Reports_MinParentAge to be listed.
        /// </summary>
        private void DiscrepanciesMothersWhoBoreChildrenTooYoung(XElement output)
        {
            // For each person, take the earliest dated child by BirthDate (the model holds no
            // conception date). The mother's age at that date is computed with 365.25-day
            // years and truncated by the int cast. For example, 7,300 days gives 19.98, which
            // becomes 19. If no child has a date, FirstOrDefault returns null, and people without
            // a birth date also get null. Both cases are dropped by the age != null filter.
            IEnumerable<Person> mothersWhoBoreChildrenTooYoung = Data.Instance.People.Where(mother => mother.Mother != null).Select
                (
                    mother => new
                    {
                        mother,
                        age = mother.BirthDate != null
                        ? mother.Children.Select(
                            firstBornChild => firstBornChild.BirthDate != null ? firstBornChild.BirthDate.Date.DateTime.Value : (DateTime?)null)
                            .Where(dateOfConception => dateOfConception != null)
                            .OrderBy(dateOfConception => dateOfConception)
                            .Select(dateOfConception => (int?)((dateOfConception.Value - mother.BirthDate.Date.DateTime.Value).TotalDays / 365.25))
                            .FirstOrDefault()
                        : null
                    }
                ).Where(result => result.age != null && result.age < Settings.Default.Reports_MinParentAge).Select(result => result.mother);
            // Every detector passes true, so entries show the last-first-middle name with born,
            // died and age details.
            RenderSection(Settings.Default.Reports_DiscrepanciesMothersWhoBoreChildrenTooYoung, output, mothersWhoBoreChildrenTooYoung, Resources.Reports_MothersWhoBoreChildrenTooYoung, true);
        }
        private void DiscrepanciesChildrenBornAfterMothersDeath(XElement output)
        {
            // Pairs each person who has a death date with each of their children whose Mother is
            // that same person, which leaves fathers out. A child is listed when the gap between
            // its first birth date and the mother's first death date is greater than
            // Reports_PregnancyRangeDays. For example, death at 1000, birth at 1300 and a range of
            // 270 give a gap of 300, which is flagged. A gap exactly equal to the range is not
            // flagged.
            IEnumerable<Person> childrenBornAfterMothersDeath = Data.Instance.People.Select(mother =>
                new
                {
                    mother,
                    mothersDeathDate = mother.DeathDate != null ? mother.DeathDate.FirstDate.Value : (double?)null,
                })
                .Where(arg => arg.mothersDeathDate != null)
                .SelectMany(arg => arg.mother.Children, (arg, child) => new { arg, child })
                .Where(arg => arg.child.Mother == arg.arg.mother)
                .Where(arg => arg.child.BirthDate != null)
                .Select(arg => new
                {
                    arg,
                    afterMothersDeath = arg.child.BirthDate.FirstDate.Value - arg.arg.mothersDeathDate,
                })
                .Where(arg => arg.afterMothersDeath > Settings.Default.Reports_PregnancyRangeDays)
                .Select(arg => arg.arg.child);
            RenderSection(Settings.Default.Reports_DiscrepanciesChildrenBornAfterMothersDeath, output, childrenBornAfterMothersDeath, Resources.Reports_ChildrenBornAfterMothersDeath, true);
        }
        private void DiscrepanciesChildrenBornBeforeMothersBirth(XElement output)
        {
            // Uses the same mother and child pairing as the previous detector, but measures
            // against the mother's birth. A child whose first birth date is strictly earlier gives
            // a negative difference and is listed. Equal values give 0 and are not listed.
            IEnumerable<Person> childrenBornBeforeMothersBirth = Data.Instance.People.Select(mother =>
                new
                {
                    mother,
                    mothersBirthDate = mother.BirthDate != null ? mother.BirthDate.FirstDate.Value : (double?)null,
                })
               .Where(arg => arg.mothersBirthDate != null)
               .SelectMany(arg => arg.mother.Children, (arg, child) => new { arg, child })
               .Where(arg => arg.child.Mother == arg.arg.mother && arg.child.BirthDate != null)
               .Select(arg => new
               {
                   arg,
                   beforeMothersBirth = arg.child.BirthDate.FirstDate.Value - arg.arg.mothersBirthDate,
               })
               .Where(arg => arg.beforeMothersBirth < 0)
               .Select(arg => arg.arg.child);
            RenderSection(Settings.Default.Reports_DiscrepanciesChildrenBornBeforeMothersBirth, output, childrenBornBeforeMothersBirth, Resources.Reports_ChildrenBornBeforeMothersBirth, true);
        }
        private void DiscrepanciesMothersWhoDiedBeforeHavingChildren(XElement output)
        {
            // Each child is dated by birth (the model holds no conception date). When it is not
            // known, the lifted arithmetic yields null and null > 0 is false, so that child is
            // skipped. The pregnancy range is added to the death date, so only dates past that
            // window count.
            IEnumerable<Person> mothersWhoDiedBeforeHavingChildren = Data.Instance.People.Where(mother => mother.Mother != null)
                .Select(mother => new
                {
                    mother,
                    mothersDeathDate = mother.DeathDate != null ? mother.DeathDate.FirstDate.Value : (double?)null,
                })
                .Where(arg => arg.mothersDeathDate != null)
                .SelectMany(arg => arg.mother.Children, (arg, child) => new { arg, child })
                .Select(arg => new
                {
                    arg,
                    afterDeath = (arg.child.BirthDate != null ? arg.child.BirthDate.FirstDate.Value : (double?)null)
                        - (arg.arg.mothersDeathDate + Settings.Default.Reports_PregnancyRangeDays),
                })
                .Where(result => result.afterDeath > 0)
                .Select(result => result.arg.arg.mother);
            // A mother is yielded once for each late child, so she can appear several times until
            // the Distinct in RenderSection collapses the repeats.
            RenderSection(Settings.Default.Reports_DiscrepanciesMothersWhoDiedBeforeHavingChildren, output, mothersWhoDiedBeforeHavingChildren, Resources.Reports_MothersWhoDiedBeforeHavingChildren, true);
        }
        private void DiscrepanciesParentsBornAfterHavingChildren(XElement output)
        {
            // Uses every parent link, not only mothers. Parent birth minus child birth above zero
            // means the parent was born later. For example, a parent at 5000 and a child at 4000
            // give 1000, so the parent is listed. A missing child birth date yields null, which
            // fails the > 0 test.
            IEnumerable<Person> parentsBornAfterHavingChildren = Data.Instance.People.Select(parent => new
                {
                    parent,
                    parentBirthdate = parent.BirthDate != null ? parent.BirthDate.FirstDate.Value : (double?)null,
                })
               .Where(parent_age => parent_age.parentBirthdate != null)
               .SelectMany(parent_age => parent_age.parent.Children, (parent_age, child) => new { parent_age, child })
               .Select(child_age => new
               {
                   child_age,
                   age = child_age.child.BirthDate != null ? child_age.parent_age.parentBirthdate - child_age.child.BirthDate.FirstDate.Value : null
               })
               .Where(parent_age => parent_age.age > 0)
               .Select(parent_age => parent_age.child_age.parent_age.parent);
            RenderSection(Settings.Default.Reports_DiscrepanciesParentsBornAfterHavingChildren, output, parentsBornAfterHavingChildren, Resources.Reports_ParentsBornAfterHavingChildren, true);
        }
        private void DiscrepanciesDeceasedPeopleWhoseAgeIsTooLarge(XElement output)
        {
            // The limit is read once here rather than inside the lambda for each person.
            var lifeExpectancy = Settings.Default.Reports_LifeExpectancy;
            // Only people marked as not living with a known Age qualify. Age is cast to double for
            // the comparison, so an age equal to the limit is not flagged.
            IEnumerable<Person> deceasedPeopleWhoseAgeIsTooLarge = Data.Instance.People.Where(person => (
                person.IsLiving == false && person.Age != null && (double)person.Age > lifeExpectancy));
            RenderSection(Settings.Default.Reports_DiscrepanciesDeceasedPeopleWhoseAgeIsTooLarge, output, deceasedPeopleWhoseAgeIsTooLarge, Resources.Reports_DeceasedPeopleWhoseAgeIsTooLarge, true);
        }
        private void DiscrepanciesLivingPeopleWhoMayBeDeceased(XElement output)
        {
            // The calculator receives seven age limits from settings in this constructor order.
            // Its IsDeceased result is the last test in the query below.
            IsDeceasedCalculator deceasedDateHelper = new IsDeceasedCalculator(
                Settings.Default.Reports_LifeExpectancy, Settings.Default.Reports_MinMarriageAge, Settings.Default.Reports_MaxMarriageAge,
                Settings.Default.Reports_MinParentAge, Settings.Default.Reports_MaxParentAge,
                Settings.Default.Reports_MaxSpouseAgeDifference, Settings.Default.Reports_MaxSiblingAgeDifference
                );
            // The checks before IsDeceased mean it is called only for living people whose Age and
            // BirthDate are both known. The section flag is tested here too, so a disabled section
            // matches nobody, even though RenderSection still enumerates the query.
            IEnumerable<Person> livingPeopleWhoMayBeDeceased = Data.Instance.People.Where(person =>
                Settings.Default.Reports_DiscrepanciesLivingPeopleWhoMayBeDeceased && person.IsLiving == true && person.Age != null && person.BirthDate != null && deceasedDateHelper.IsDeceased(person));
            RenderSection(Settings.Default.Reports_DiscrepanciesLivingPeopleWhoMayBeDeceased, output, livingPeopleWhoMayBeDeceased, Resources.Reports_LivingPeopleWhoMayBeDeceased, true);
        }
        private void DiscrepanciesPeopleBornAfterTheyDied(XElement output)
        {
            // Both dates are required up front, so the later DeathDate null check always takes the
            // non-null branch. Only a strictly later birth is flagged; equal values give 0 and are
            // not.
            IEnumerable<Person> peopleBornAfterTheyDied = Data.Instance.People.Where(person => person.BirthDate != null && person.DeathDate != null).Select(
                person => new
                {
                    person,
                    personDeathDate = person.DeathDate != null ? person.DeathDate.FirstDate.Value : (double?)null
                }).Select(arg => new
                {
                    arg,
                    afterDeath = arg.person.BirthDate.FirstDate.Value - arg.personDeathDate
                }).Where(arg => arg.afterDeath > 0)
                .Select(arg => arg.arg.person);
            RenderSection(Settings.Default.Reports_DiscrepanciesPeopleBornAfterTheyDied, output, peopleBornAfterTheyDied, Resources.Reports_PeopleBornAfterTheyDied, true);
        }

        #endregion discrepancy detectors

        /// <summary>
        /// Appends one section to output. When enabled, the section is an h2 holding the title,
        /// followed by either a ul of person entries or a ul holding the no-results text.
        /// </summary>
        private void RenderSection(bool renderOption, XElement output, IEnumerable<Person> people, string sectionTitle, bool nameIsLastFirstMiddle = false)
        {
            // The deferred query is executed here, before the option check, so it runs even for a
            // disabled section. Duplicates from the detectors that yield one row per child are
            // removed at this point.
            people = people.Distinct().ToList();
            // A disabled section adds nothing to output, not even its header.
            if (renderOption == false)
            {
                return;
            }
            XElement resultList = HTMLOutput("ul", "", false);
            XElement header = HTMLOutput("h2", sectionTitle, false);
            output.Add(header);
            if (people.Any())
            {
                foreach (Person person in people)
                {
                    resultList.Add(PersonListItemHTML(person, includingParents: false, nameIsLastFirstMiddle: nameIsLastFirstMiddle));
                    // A line-break element follows each list item.
                    resultList.Add(GetNewLine());
                }
                output.Add(resultList);
            }
            else
            {
                // An empty result still produces a list element, which holds only the localized
                // no-results message.
                output.Add(HTMLOutput("ul", Resources.Reports_NoResultsFound, false));
            }
        }

        /// <summary>
        /// Builds one li whose text is the person's name and whose PersonID attribute carries their
        /// Id. It may then nest a details list and append a relationship link.
        /// </summary>
        private XElement PersonListItemHTML(Person person, bool includingParents = false, bool nameIsLastFirstMiddle = false)
        {
            XElement output;
            string name = GetName(person, false, includingParents, nameIsLastFirstMiddle);
            string details;
            string temp, linkPrefix, linkSuffix;
            int? age;
            Gender gender;
            output = new XElement("li", name);
            output.SetAttributeValue("PersonID", person.Id);
            // Details are built only for the last-first-middle layout. Each part gets a comma
            // separator when something precedes it. For example, known birth and age but no death
            // give "Born: X, Age: 80" with the localized labels.
            if (nameIsLastFirstMiddle)
            {
                details = string.Empty;
                if (!string.IsNullOrEmpty(person.BirthDate?.TextSummary))
                {
                    details += !string.IsNullOrEmpty(details) ? ", " : string.Empty;
                    details += Resources.Reports_Born + ": " + person.BirthDate.TextSummary;
                }
                if (!string.IsNullOrEmpty(person.DeathDate?.TextSummary))
                {
                    details += !string.IsNullOrEmpty(details) ? ", " : string.Empty;
                    details += Resources.Reports_Died + ": " + person.DeathDate?.TextSummary;
                }
                age = person.Age;
                if (age != null)
                {
                    details += !string.IsNullOrEmpty(details) ? ", " : string.Empty;
                    details += Resources.Reports_Age + ": " + age;
                }
                if (!string.IsNullOrEmpty(details))
                {
                    output.Add(HTMLOutput("ul", details, false));
                }
            }
            // The _options field must hold a WebReportOptions, or this cast throws. The
            // person-link settings are fetched twice, once for each part.
            linkPrefix = (string)((WebReportOptions)_options).GetPersonLinks().Prefix;
            linkSuffix = (string)((WebReportOptions)_options).GetPersonLinks().Suffix;
            // If either the prefix or the suffix is missing, no link is added and the item is
            // returned as built so far.
            if (string.IsNullOrEmpty(linkPrefix) || string.IsNullOrEmpty(linkSuffix))
            {
                return output;
            }
            temp = string.Empty;
            // The label depends on gender and IsLiving. A gender value not listed in the switch
            // leaves the label empty, but the link is still added.
            gender = person.Biology.Gender;
            switch (gender)
            {
                case Gender.Unknown:
                case Gender.NotYetKnown:
                    if (person.IsLiving)
                    {
                        temp = Resources.Reports_PartnerMaleSlashFemale;
                    }
                    else
                    {
                        temp = Resources.Reports_ParentsMaleSlashFemale;
                    }
                    break;
                case Gender.Male:
                    if (person.IsLiving)
                    {
                        temp = Resources.Reports_FatherMale;
                    }
                    else
                    {
                        temp = Resources.Reports_PartnerMale;
                    }
                    break;
                case Gender.Female:
                    if (person.IsLiving)
                    {
                        temp = Resources.Reports_MotherFemale;
                    }
                    else
                    {
                        temp = Resources.Reports_PartnerFemale;
                    }
                    break;
                case Gender.Other:
                    if (person.IsLiving)
                    {
                        temp = Resources.Reports_Parent;
                    }
                    else
                    {
                        temp = Resources.Reports_PartnerOther;
                    }
                    break;
            }
            // The chosen label is wrapped between the prefix and suffix before it becomes a link
            // carrying the person's Id.
            temp = linkPrefix + temp + linkSuffix;
            output.Add(HTML_PersonLink(temp, "relationship", string.Empty, person.Id));
            return output;
        }
    }
}
