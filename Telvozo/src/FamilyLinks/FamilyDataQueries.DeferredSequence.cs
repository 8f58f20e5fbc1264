/*
 * Gathers every individual fact and spouse-relationship fact from a DataCollection into
 * flag-carrying wrappers, and builds a repository note report entry whose name is the repository's
 * display title. DeferredSequence pairs one item with read-only, hidden and private flags, all
 * false until set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using RepositoryTitles;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        #region ReportIndexFacts
        /// <summary>
        /// The argument is cast directly to DataCollection, so any other type throws
        /// InvalidCastException. People facts are added before spouse-relationship facts.
        /// </summary>
        private static IEnumerable<DeferredSequence<Fact>> CollectFacts(object obj)
        {
            var pr = (DataCollection)obj;
            // Only relationships that are SpouseLink contribute; the query runs when AddRange
            // enumerates it below.
            var xs = from r in pr.RelationshipCollection.OfType<SpouseLink>() from f in r.Facts select new DeferredSequence<Fact>(){Item = f};
            var ps = from p in pr.PeopleCollection from f in p.AllIndividualFacts select new DeferredSequence<Fact>(){Item = f};
            var all = new List<DeferredSequence<Fact>>();
            all.AddRange(ps);
            all.AddRange(xs);
            return all;
        }
        #endregion
        #region BuildReportRepositoryViewModel
        private NoteReportViewModel CreateNoteReport(LinkNotePair<SourceRepositoryPair<Source, SourceRepositoryCitation>, Note> noteJunction)
        {
            // The citation's Repository value (Item1.Item2) is looked up in the collection, and
            // the found repository's display title becomes the row name.
            return new NoteReportViewModel() { Note = noteJunction.Item2, Name = RepositoryTitleResolver.DisplayTitle(((DataCollection)dataCollection).RepositoryCollection.Find(noteJunction.Item1.Item2.Repository, null)), Type = Resources.Type_Repository };
        }
        #endregion

        internal class DeferredSequence<T>
        {
            private T item;
            private bool isReadOnly;
            private bool isHidden;
            private bool isPrivateFlag;

            public T Item
            {
                get { return item; }
                set { item = value; }
            }

            public bool IsReadOnly
            {
                get { return isReadOnly; }
                set { isReadOnly = value; }
            }

            /// <summary>
            /// Hidden is read and written through this method pair rather than a property.
            /// </summary>
            public bool ReadHidden()
            {
                return isHidden;
            }

            public void WriteHidden(bool value)
            {
                isHidden = value;
            }

            public bool IsPrivate
            {
                get { return isPrivateFlag; }
                set { isPrivateFlag = value; }
            }
        }
    }
}
