using System.Collections.ObjectModel;

namespace Microsoft.FamilyShowLib;

/// <summary>
/// The root of a Family.Show people file: every person in it.
/// </summary>
public class People
{
    public Collection<Person> PeopleCollection { get; set; } = new Collection<Person>();
}
