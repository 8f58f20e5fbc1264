/*
 * GenderFilter adds AnyGender but lacks Intersex and Transgender, which Gender has.
 */
using System;

namespace Telvozo.MyFamilyTree;

public enum GenderFilter
{
    AnyGender,
    Male,
    Female,
    Other,
    Unknown,
    NotYetKnown
}

[Serializable]
public enum Gender
{
    Male,
    Female,
    Other,
    Unknown,
    NotYetKnown,
    Intersex,
    Transgender
}
