/*
 * Defines value equality for Name objects on top of the id check and id hash from the
 * ObjectBaseComparer base. Equals needs both names non-null with equal ids. It then compares each
 * name string ordinally, along with the flags and enums. Privacy, translations, notes and
 * citations go to comparers fetched from the registries. GetHashCode folds those same fields into
 * the id hash with Fnv1aHasher, so names that Equals accepts also hash alike.
 */
using System;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace NameComparers
{
  internal class NameComparer : ObjectBaseComparer<Name>
  {
    public override bool Equals(Name a, Name b)
    {
      // A null on either side gives false, so even two null names compare unequal.
      if (a == null)
        return false;
      if (b == null)
        return false;
      // Ids are checked before any field, so names with different ids are rejected without running
      // the nested translation, note and citation comparers.
      if (!IsIdEqual(a, b))
        return false;
      // CustomNameType counts only when NameType is Custom; for any other type, two names that
      // differ only in their custom label still compare equal.
      if (StringComparers.Ordinal.Equals(a.Names, b.Names) &&
        a.IsPrimary == b.IsPrimary &&
        StringComparers.Ordinal.Equals(a.Nickname, b.Nickname) &&
        a.NameType == b.NameType &&
        (a.NameType != NameType.Custom || StringComparers.Ordinal.Equals(a.CustomNameType, b.CustomNameType)) &&
        StringComparers.Ordinal.Equals(a.Prefix, b.Prefix) &&
        StringComparers.Ordinal.Equals(a.Suffix, b.Suffix) &&
        StringComparers.Ordinal.Equals(a.Surname, b.Surname) &&
        StringComparers.Ordinal.Equals(a.SurnamePrefix, b.SurnamePrefix) &&
        StringComparers.Ordinal.Equals(a.Matronymic, b.Matronymic) &&
        StringComparers.Ordinal.Equals(a.Patronymic, b.Patronymic) &&
        StringComparers.Ordinal.Equals(a.CallName, b.CallName) &&
        StringComparers.Ordinal.Equals(a.CustomDisplayFormat, b.CustomDisplayFormat) &&
        a.PartOption == b.PartOption &&
        Comparers2.ComparerRegistry.GetChildRefComparer().Equals(a.Privacy, b.Privacy) &&
        App.Comparers.ComparerRegistry.GetNameTranslationComparer().Equals(a.Translations, b.Translations) &&
        App.Comparers.ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes) &&
        App.Comparers.ComparerRegistry.GetCitationComparer().Equals(a.Citations.Citations, b.Citations.Citations))
        return true;
      return false;
    }

    public override int GetHashCode(Name a)
    {
      // The name must be non-null because its properties are read directly. Fields are combined in
      // a different order than Equals checks them; what must agree is the set of fields, not their
      // order.
      int hashCode = GetIdHashCode(a);
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Names));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Nickname));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Prefix));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Suffix));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Surname));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.SurnamePrefix));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Patronymic));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Matronymic));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.CallName));
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.CustomDisplayFormat));
      Fnv1aHasher.Combine(ref hashCode, a.IsPrimary.GetHashCode());
      Fnv1aHasher.Combine(ref hashCode, a.NameType.GetHashCode());
      Fnv1aHasher.Combine(ref hashCode, a.PartOption.GetHashCode());
      Fnv1aHasher.Combine(ref hashCode, Comparers2.ComparerRegistry.GetChildRefComparer().GetHashCode(a.Privacy));
      Fnv1aHasher.Combine(ref hashCode, App.Comparers.ComparerRegistry.GetNameTranslationComparer().GetHashCode(a.Translations));
      Fnv1aHasher.Combine(ref hashCode, App.Comparers.ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));
      Fnv1aHasher.Combine(ref hashCode, App.Comparers.ComparerRegistry.GetCitationComparer().GetHashCode(a.Citations.Citations));
      // Mirrors the conditional in Equals: hashing CustomNameType for every type would give
      // different hashes to two non-custom names that differ only in a leftover custom label,
      // although Equals treats them as equal.
      if (a.NameType == NameType.Custom)
        Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.CustomNameType));
      return hashCode;
    }
  }
}
