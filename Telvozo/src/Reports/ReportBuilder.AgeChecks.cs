/*
 * Produces date-consistency checks on the family tree's people for a report. Each method builds a
 * LINQ query over the people, then passes the resulting sequence to AddPersonList along with
 * reportElement, a flag read from settings, a title and true. The first four methods follow the
 * same shape using delegates from DelegateCache.SortKeySelectors: attach a date to each person,
 * keep those that have one, expand each into related people with SelectMany while pairing every
 * relative with its source, filter by comparing dates, then project back to a Person. The last two
 * methods instead filter with a single predicate on an object they configure from settings first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using Estimation;
using FamilyTree.Persistence;

namespace Reports
{
    internal partial class ReportBuilder
    {
        private void ReportParentAgeGaps(XElement reportElement)
        {
            // One shared selector cache supplies every delegate in the chain, so the wrap, filter
            // and projection steps must agree on the intermediate types they pass along.
            DelegateCache selectors = DelegateCache.SortKeySelectors;
            IEnumerable<Person> people = FamilyTreeContext.Instance.People;

            // The query is deferred, so none of these delegates run until the sequence is
            // enumerated.
            IEnumerable<Person> found = people
                .Select(selectors.WrapWithBirthDayOnly)
                .Where(selectors.HasBirthDay)
                .SelectMany(selectors.GetPersonRelations, selectors.PairWithRelative)
                .Where(selectors.IsFemaleSpouse)
                .Where(selectors.IsDeceasedSpouse)
                .Select(selectors.WrapWithDeathDayOfSpouse)
                .Where(selectors.IsDeathBeforeDay)
                .Select(selectors.GetSpouseOfDeath);

            // The title resource is cast to string before it is passed on.
            AddPersonList(GetChildAfterMotherDeathEnabled(GetSettings()), reportElement, found, (string)GetChildAfterMotherDeathTitle(), true);
        }

        private void ReportSpouseAgeGaps(XElement reportElement)
        {
            DelegateCache selectors = DelegateCache.SortKeySelectors;
            IEnumerable<Person> people = FamilyTreeContext.Instance.People;

            IEnumerable<Person> found = people
                .Select(selectors.WrapWithBirthDayOfChild)
                .Where(selectors.HasChildBirthDay)
                .SelectMany(selectors.GetChildRelations, selectors.PairWithChild)
                .Where(selectors.IsDeceasedFemaleChild)
                .Select(selectors.WrapWithBirthDayForChild)
                .Where(selectors.IsBirthAfterDay)
                .Select(selectors.GetChildOfBirth);

            AddPersonList(GetChildBeforeMotherBirthEnabled(GetSettings()), reportElement, found, (string)GetChildBeforeMotherBirthTitle(), true);
        }

        private void ReportMothersDiedBeforeChildren(XElement reportElement)
        {
            DelegateCache selectors = DelegateCache.SortKeySelectors;
            IEnumerable<Person> people = FamilyTreeContext.Instance.People;

            IEnumerable<Person> found = people
                .Where(selectors.IsEligibleFemaleParent)
                .Select(selectors.WrapWithDeathDayOfParent)
                .Where(selectors.HasParentDeathDay)
                .SelectMany(selectors.GetParentRelations, selectors.PairWithParent)
                .Select(selectors.WrapWithBirthDayOfParent)
                .Where(selectors.IsBirthOnOrAfterDay)
                .Select(selectors.GetParentOfBirth);

            // This enable flag comes directly from the Settings property rather than through a
            // getter method.
            AddPersonList(((Settings)GetSettings()).Reports_DiscrepanciesMothersWhoDiedBeforeHavingChildren, reportElement, found, (string)GetMotherDiedBeforeChildrenTitle(), true);
        }

        private void ReportPairedAgeGaps(XElement reportElement)
        {
            DelegateCache selectors = DelegateCache.SortKeySelectors;
            IEnumerable<Person> people = FamilyTreeContext.Instance.People;

            IEnumerable<Person> found = people
                .Select(selectors.WrapWithBirthDayOfSibling)
                .Where(selectors.HasSiblingBirthDay)
                .SelectMany(selectors.GetSiblingRelations, selectors.PairWithSibling)
                .Select(selectors.WrapWithSiblingBirthDay)
                .Where(selectors.IsSiblingBornAfter)
                .Select(selectors.GetSiblingOfBirth);

            AddPersonList(GetParentsBornAfterChildrenEnabled(GetSettings()), reportElement, found, (string)GetParentsBornAfterChildrenTitle(), true);
        }

        private void ReportFilteredPeople(XElement reportElement)
        {
            // Value has to be assigned before the query below is enumerated, because
            // IsAgeAboveMinimum runs lazily against this instance.
            IdCounter filter = new IdCounter();
            filter.Value = GetLifeExpectancy(GetSettings());

            // People here come from GetDataInstance cast to FamilyTreeContext, not from
            // FamilyTreeContext.Instance as in the methods above.
            IEnumerable<Person> people = ((FamilyTreeContext)GetDataInstance()).People;
            IEnumerable<Person> found = people.Where(filter.IsAgeAboveMinimum);

            AddPersonList(GetDeceasedTooOldEnabled(GetSettings()), reportElement, found, (string)GetDeceasedTooOldTitle(), true);
        }

        private void ReportLivingPeopleWhoMayBeDeceased(XElement reportElement)
        {
            RelationshipFilter filter = new RelationshipFilter();
            // The estimator is given seven limits from settings, and MatchesLivingPerson reads
            // them through filter only when the sequence is enumerated.
            filter.estimator = new DeceasedEstimator(
                GetLifeExpectancy(GetSettings()),
                GetMinMarriageAge(GetSettings()),
                GetMaxMarriageAge(GetSettings()),
                GetMinParentAge(GetSettings()),
                GetMaxParentAge(GetSettings()),
                ((Settings)GetSettings()).Reports_MaxSpouseAgeDifference,
                GetMaxSiblingAgeDifference(GetSettings()));

            IEnumerable<Person> people = ((FamilyTreeContext)GetDataInstance()).People;
            IEnumerable<Person> found = people.Where(filter.MatchesLivingPerson);

            // The title for this section comes from the localization resources rather than from a
            // title getter.
            AddPersonList(GetLivingMayBeDeceasedEnabled(GetSettings()), reportElement, found, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_LivingPeopleWhoMayBeDeceased, true);
        }
    }
}
