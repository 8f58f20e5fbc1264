/*
 * Accepts an item only when it is a Person whose birth date has a display date that
 * CalendarDateHelpers reports as a single day; anything else, null included, is rejected.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Watchers;


namespace MyFamilyTree.Messages
{
    sealed class BirthdayPersonFilter : Telvozo.MyFamilyTree.Filter
    {
        public override bool FilterCallback(object last)
        {
            Person person = last as Person;
            CustomDate birthDate = person == null ? null : person.BirthDate;
            return birthDate != null
                && birthDate.DisplayDate != null
                && CalendarDateHelpers.IsSingleDay(person.BirthDate.DisplayDate);
        }

    }
}
