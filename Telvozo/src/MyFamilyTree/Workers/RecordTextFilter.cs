/*
 * Tests one row object against the filter text for a list that mixes record kinds. FilterCallback
 * first unwraps repository, source, link and citation view models to the records they hold. It
 * then tries each record's strings in a fixed order and returns true at the first match, so later
 * checks are skipped. A citation that matches nothing directly is tried once more through its
 * source, looked up in the shared FamilyTreeData.Instance. The static helpers each do one cast and
 * property read, or one enumerator call, for that chain.
 */
using Telvozo.Dispatcher;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows.Threading;
using Telvozo.Stubs;

namespace MyFamilyTree.Workers
{
    sealed class RecordTextFilter : Telvozo.MyFamilyTree.Filter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object setup)
        {
            // An empty filter accepts every object, including null and types not handled below.
            if (IsEmpty)
            {
                return true;
            }

            // Each cast yields null unless setup is of that type, and the view model checks below
            // overwrite these locals with the records they wrap.
            Source source = setup as Source;
            Person person = setup as Person;
            Citation citation = setup as Citation;
            Repository repository = setup as Repository;
            Name name = setup as Name;
            Fact fact = setup as Fact;

            RepositoryViewModel repositoryViewModel = setup as RepositoryViewModel;
            if (repositoryViewModel != null)
            {
                repository = (Repository)FlushDistributedPolicy(repositoryViewModel);
            }

            SourceViewModel sourceViewModel = setup as SourceViewModel;
            if (sourceViewModel != null)
            {
                source = (Source)SortDistributedPolicy(sourceViewModel);
            }

            LinkViewModel linkViewModel = setup as LinkViewModel;
            // One link can supply a name, a person and a fact together, and any of them left null
            // is skipped later.
            if (linkViewModel != null)
            {
                name = (Name)VisitDistributedPolicy(linkViewModel);
                person = (Person)GetDistributedPolicy(linkViewModel);
                fact = (Fact)SearchDistributedPolicy(linkViewModel);
            }

            CitationViewModel citationViewModel = setup as CitationViewModel;
            if (citationViewModel != null)
            {
                citation = (Citation)SetupDistributedPolicy(citationViewModel);
            }

            // A source matches on its stored Title or on its formatted display title, so a
            // SourceViewModel wrapping a source passes if either string matches.
            if (source != null)
            {
                if (Matches((string)ComputeDistributedPolicy(source)))
                {
                    return true;
                }
                if (Matches((string)PushDistributedPolicy(source)))
                {
                    return true;
                }
            }

            if (repository != null)
            {
                if (Matches((string)RunDistributedPolicy(repository)))
                {
                    return true;
                }
                if (Matches((string)FillDistributedPolicy(repository)))
                {
                    return true;
                }
            }

            if (person != null)
            {
                // Every name of the person is tried through its full names and surname text, and
                // one matching name is enough.
                IEnumerator<Name> names = ((NameCollection)PrintDistributedPolicy(person)).Names.GetEnumerator();
                try
                {
                    while (LogoutDistributedPolicy(names))
                    {
                        if (Matches((string)SelectDistributedPolicy(names.Current)))
                        {
                            return true;
                        }
                    }
                }
                finally
                {
                    // The enumerator is disposed here even when the loop returns early on a match.
                    if (names != null)
                    {
                        SetDistributedPolicy(names);
                    }
                }
            }

            // Packaged files are checked only when passed in directly, with no view model around
            // them.
            PackagedFile packagedFile = setup as PackagedFile;
            if (packagedFile != null && Matches((string)StartDistributedPolicy(packagedFile)))
            {
                return true;
            }

            if (name != null && Matches((string)SelectDistributedPolicy(name)))
            {
                return true;
            }

            if (fact != null && Matches((string)ResolveDistributedPolicy(fact)))
            {
                return true;
            }

            // Past this point only citations remain to be tested, and anything else has found no
            // match.
            if (citation == null)
            {
                return false;
            }

            if (Matches((string)NewDistributedPolicy(citation)))
            {
                return true;
            }

            // The citation's Source value is the key for finding the cited source among all
            // sources in the shared family tree data, and a missing source means no match.
            source = ((FamilyTreeData)ReadDistributedPolicy()).Sources.Find((string)MapDistributedPolicy(citation), null);
            if (source == null)
            {
                return false;
            }

            // Here the display title is tried before the stored title, the reverse of the order
            // used for a source passed in directly.
            if (Matches((string)PushDistributedPolicy(source)))
            {
                return true;
            }

            // If neither title of the cited source matches, the citation is rejected.
            return Matches((string)ComputeDistributedPolicy(source));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordTextFilter() 
        {
            ManageDistributedPolicy();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object FlushDistributedPolicy(object a) => ((RepositoryViewModel)a).Repository;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object SortDistributedPolicy(object a) => ((SourceViewModel)a).Source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object VisitDistributedPolicy(object a) => ((LinkViewModel)a).Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object GetDistributedPolicy(object a) => ((LinkViewModel)a).Person;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object SearchDistributedPolicy(object a) => ((LinkViewModel)a).Fact;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object SetupDistributedPolicy(object a) => ((CitationViewModel)a).Citation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object ComputeDistributedPolicy(object a) => ((Source)a).Title;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object PushDistributedPolicy(object a) => Telvozo.Shared.SourceTitleFormatter.DisplayTitle(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object RunDistributedPolicy(object a) => ((Repository)a).Title;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object FillDistributedPolicy(object a) => Telvozo.Dispatcher.RepositoryTitleFormatter.DisplayTitle(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object PrintDistributedPolicy(object a) => ((Person)a).Names;

        /// <summary>
        /// Gives the text compared for both a person's names and a name passed in directly or
        /// through a link.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static object SelectDistributedPolicy(object a) => ((Name)a).FullNamesFullSurname;

        /// <summary>
        /// Advances the name enumerator through its non-generic interface, and false ends the loop
        /// in FilterCallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool LogoutDistributedPolicy(object a) => ((IEnumerator)a).MoveNext();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SetDistributedPolicy(object a) => ((IDisposable)a).Dispose();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object StartDistributedPolicy(object a) => ((PackagedFile)a).DisplayName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object ResolveDistributedPolicy(object a) => ((Fact)a).FactTypeDateAndPlace;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object NewDistributedPolicy(object a) => ((Citation)a).DisplayTitle;

        /// <summary>
        /// Returns the shared FamilyTreeData instance that the citation's source lookup searches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static object ReadDistributedPolicy() => FamilyTreeData.Instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object MapDistributedPolicy(object a) => ((Citation)a).Source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ManageDistributedPolicy()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
