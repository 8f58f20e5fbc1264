/*
 * Defines equality for Repository objects. Once both are non-null and the base id check passes,
 * the title, the current and last-saved note lists, and the address must all match. GetHashCode
 * folds the same four values into the id hash.
 */
using System;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace RepositoryComparers
{
  internal class RepositoryComparer : ObjectBaseComparer<Repository>
  {
    public override bool Equals(Repository a, Repository b)
    {
      if (a == null)
        return false;
      if (b == null)
        return false;
      // Differing ids end the comparison before any field comparer runs.
      if (!IsIdEqual(a, b))
        return false;
      if (StringComparers.Ordinal.Equals(a.Title, b.Title) &&
        App.Comparers.ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes) &&
        App.Comparers.ComparerRegistry.GetNoteComparer().Equals(a.LastSavedNotes.Notes, b.LastSavedNotes.Notes) &&
        Comparers2.ComparerRegistry.GetNoteComparer().Equals(a.Address, b.Address))
        return true;
      return false;
    }

    public override int GetHashCode(Repository a)
    {
      // The id hash is the seed, so repositories with different ids usually hash apart.
      int hashCode = GetIdHashCode(a);
      Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.Title));
      Fnv1aHasher.Combine(ref hashCode, Comparers2.ComparerRegistry.GetNoteComparer().GetHashCode(a.Address));
      Fnv1aHasher.Combine(ref hashCode, App.Comparers.ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));
      Fnv1aHasher.Combine(ref hashCode, App.Comparers.ComparerRegistry.GetNoteComparer().GetHashCode(a.LastSavedNotes.Notes));
      return hashCode;
    }
  }
}
