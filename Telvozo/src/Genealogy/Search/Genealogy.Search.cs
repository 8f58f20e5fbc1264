/*
 * Decides whether one family-tree item, given either as an entity or as a view model that wraps
 * one, matches the filter's current search text. The callback first unwraps the view models into
 * their underlying sources, repositories, citations, names, people, facts and associations. It
 * then tests each item it found against its text fields, returning true at the first field that
 * matches. Depending on the field, the test uses spelling, plain text, phonetic or enum matching.
 * Citations also look up their cited source through the shared FamilyTreeContext instance.
 */
using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using RepositoryTitles;
using SourceTitles;
using Startup;
using System;
using System.Collections.Generic;

namespace Genealogy.Search
{
    internal sealed class EntitySearchFilter : Filter
    {
        public override bool FilterCallback(object a)
        {
            // An empty filter lets every item through, so nothing is hidden until search text is
            // entered.
            if (IsEmpty)
            {
                return true;
            }

            // Each cast is non-null only when the item has that runtime type, and the view-model
            // checks below then overwrite these variables with the entities they wrap.
            var s = a as Source;
            var c = a as Person;
            var u = a as Citation;
            var e = a as Repository;
            var n = a as Name;
            var f = a as Fact;
            var a0 = a as Association;

            if (a is RepositoryViewModel rvm)
            {
                e = rvm.Repository;
            }
            if (a is SourceViewModel svm)
            {
                s = svm.Source;
            }
            if (a is LinkViewModel lvm)
            {
                // A link view model can fill up to four variables at once, so several of the
                // branches below may test the same item.
                n = lvm.Name;
                c = lvm.Person;
                f = lvm.Fact;
                a0 = lvm.Association;
            }
            if (a is CitationViewModel cvm)
            {
                u = cvm.Citation;
            }

            if (s != null)
            {
                if (this.MatchesSpelling(s.Title)) return true;
                if (this.MatchesSpelling(SourceTitleResolver.DisplayTitle(s))) return true;
            }
            if (e != null)
            {
                if (this.MatchesSpelling(e.Title)) return true;
                if (this.MatchesSpelling(RepositoryTitleResolver.DisplayTitle(e))) return true;
            }
            if (c != null)
            {
                // A person matches if any of its names does: the full name by plain text, and the
                // first name and surname phonetically.
                IEnumerator<Name> enm = c.Names.Names.GetEnumerator();
                try
                {
                    while (enm.MoveNext())
                    {
                        var n0 = enm.Current;
                        if (this.MatchesSimple(n0.FullNamesFullSurname)) return true;
                        if (this.MatchesPhonetic(n0.FirstName)) return true;
                        if (this.MatchesPhonetic(n0.Surname)) return true;
                    }
                }
                finally
                {
                    // Disposing in finally still runs when a match returns from inside the loop.
                    if (enm != null)
                    {
                        enm.Dispose();
                    }
                }
            }
            if (a0 != null)
            {
                if (this.MatchesSpelling(a0.PersonName))
                {
                    return true;
                }
                // The role is compared case-insensitively under the current culture.
                if (this.MatchesEnum(a0.Role, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
                if (this.MatchesSimple(a0.CustomRole))
                {
                    return true;
                }
            }
            // Packaged files are tested by a direct type check and have no variable set above.
            if (a is PackagedFile pfvm)
            {
                if (this.MatchesSimple(pfvm.FileName))
                {
                    return true;
                }
            }
            if (n != null)
            {
                if (this.MatchesSimple(n.FullNamesFullSurname)) return true;
                if (this.MatchesPhonetic(n.FirstName)) return true;
                if (this.MatchesPhonetic(n.Surname)) return true;
            }
            if (f != null)
            {
                if (this.MatchesSimple(f.FactTypeDateAndPlace))
                {
                    return true;
                }
            }
            if (u != null)
            {
                if (this.MatchesSpelling(u.DisplayTitle)) return true;
                // If the cited source is not found, only the citation's own display title can
                // match.
                var cited = FamilyTreeContext.Instance.Sources.Find(u.Source, null);
                if (cited != null)
                {
                    if (this.MatchesSpelling(SourceTitleResolver.DisplayTitle(cited))) return true;
                    if (this.MatchesSpelling(cited.Title)) return true;
                }
            }
            return false;
        }

        public EntitySearchFilter() : base()
        {
            Bootstrapper.cwdq();
        }
    }
}
