/*
 * Tests sources, repositories, people, names, facts, citations, packaged files and the view models
 * that wrap some of them against the filter text. Each wrapper is unwrapped into the same local
 * that a direct object of that type would fill. Each non-null local is then checked in turn, and
 * the first matching text returns true. Items of any other type pass only when the filter text is
 * empty.
 */
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    public sealed class CitationsFilter : Filter
    {
        public override bool FilterCallback(object item)
        {
            // With no filter text every item is shown, including items of types this method does
            // not otherwise recognise.
            if (IsEmpty)
                return true;

            Source source = item as Source;
            Person p = item as Person;
            Citation citation = item as Citation;
            Repository repository = item as Repository;
            Name n = item as Name;
            Fact f = item as Fact;

            RepositoryViewModel r = item as RepositoryViewModel;
            if (r != null)
            {
                repository = r.Repository;
            }

            SourceViewModel svm = item as SourceViewModel;
            if (svm != null)
            {
                source = svm.Source;
            }

            // One link fills three locals, so it matches on its name, its person or its fact.
            LinkViewModel l = item as LinkViewModel;
            if (l != null)
            {
                n = l.Name;
                p = l.Person;
                f = l.Fact;
            }

            CitationViewModel c = item as CitationViewModel;
            if (c != null)
            {
                citation = c.Citation;
            }

            if (source != null)
            {
                if (Matches(source.Title))
                {
                    return true;
                }
                if (Matches(SourceHelper.DisplayTitle(source)))
                {
                    return true;
                }
            }

            if (repository != null)
            {
                if (Matches(repository.Title))
                {
                    return true;
                }
                if (Matches(RepositoryHelper.DisplayTitle(repository)))
                {
                    return true;
                }
            }

            if (p != null)
            {
                // A person matches when any one of its names matches, not only the first.
                foreach (Name surname in p.Names.Names)
                {
                    if (Matches(surname.FullNamesFullSurname))
                        return true;
                }
            }

            // Packaged files are only checked as themselves, with no wrapper to unwrap.
            PackagedFile file = item as PackagedFile;
            if (file != null)
            {
                if (Matches(file.DisplayName))
                {
                    return true;
                }
            }

            if (n != null)
            {
                if (Matches(n.FullNamesFullSurname))
                {
                    return true;
                }
            }

            if (f != null)
            {
                if (Matches(f.FactTypeDateAndPlace))
                {
                    return true;
                }
            }

            if (citation != null)
            {
                if (Matches(citation.DisplayTitle))
                {
                    return true;
                }

                // The citation holds its source as a key, which is looked up in the shared
                // Data.Instance.Sources collection; when nothing is found, only the citation's own
                // title was tested.
                Source s = Data.Instance.Sources.Find(citation.Source, null);

                if (s != null)
                {
                    if (Matches(SourceHelper.DisplayTitle(s)))
                    {
                        return true;
                    }
                    if (Matches(s.Title))
                    {
                        return true;
                    }
                }
            }
            // Reached by items that are of no recognised type or whose texts all fail to match.
            return false;
        }
    }
}
