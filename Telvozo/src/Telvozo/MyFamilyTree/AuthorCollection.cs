using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The authors (submitters) of the tree. One of them is the primary author, written as the
    /// submitter of an exported file.
    /// </summary>
    [Serializable]
    public class AuthorCollection : ObservableCollectionBase<Author>
    {
        /// <summary>
        /// The author marked primary, else the first one; null when there is none.
        /// </summary>
        public Author PrimaryAuthor => this.FirstOrDefault(a => a.IsPrimary) ?? this.FirstOrDefault();

        public Author CurrentAuthor
        {
            get => this.Current;
            set => this.Current = value;
        }

        /// <summary>
        /// Makes the author the only primary one.
        /// </summary>
        public void SetAsPrimary(Author author)
        {
            foreach (Author item in this)
            {
                item.IsPrimary = ReferenceEquals(item, author);
            }
        }
    }
}
