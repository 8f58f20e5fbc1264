using System;
using System.Collections.ObjectModel;

namespace Microsoft.FamilyShowLib;

/// <summary>
/// One person of a Family.Show file, with the names, dates, places, story, photos and links the
/// import copies.
/// </summary>
public class Person
{
    public string Id { get; set; }
    public string FirstName { get; set; }
    public string MiddleName { get; set; }
    public string LastName { get; set; }
    public string NickName { get; set; }
    public string Suffix { get; set; }
    public Gender Gender { get; set; }
    public bool IsLiving { get; set; }
    public DateTime? BirthDate { get; set; }
    public string BirthPlace { get; set; }
    public DateTime? DeathDate { get; set; }
    public string DeathPlace { get; set; }
    public Story Story { get; set; }
    public Collection<Photo> Photos { get; set; } = new Collection<Photo>();
    public Collection<Relationship> Relationships { get; set; } = new Collection<Relationship>();
}
