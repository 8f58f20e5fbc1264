/*
 * Accepts an item only when it is a Person with a birth date whose display date passes
 * DateHelpers.IsBirthdayOnFuturePeriod; non-persons and missing dates are rejected.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	public sealed class BirthdayFilter : Filter
	{
		public override bool FilterCallback(object item)
		{
			Person person = item as Person;

			CustomDate birthDateV = person == null ? null : person.BirthDate;
			DateTime? date = birthDateV == null ? (DateTime?)null : birthDateV.DisplayDate;

			return date != null && DateHelpers.IsBirthdayOnFuturePeriod(birthDateV.DisplayDate);
		}
	}
}
