/*
 * Carries two repositories and a merge option from whoever raises a repository merge event to its
 * handlers. It is a plain holder with no checks.
 */
using System;

namespace App.MergeEvents
{
    /// <summary>
    /// レポジトリ合併時の引数
    /// </summary>
    internal class RepositoryMergeEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until SetPrimaryRepository is called; the getter returns whatever was last
        /// set, including null.
        /// </summary>
        private Telvozo.MyFamilyTree.Repository primaryRepository;

        /// <summary>
        /// Follows the same rules as the primary field, holding the repository to be merged.
        /// </summary>
        private Telvozo.MyFamilyTree.Repository secondaryRepository;

        /// <summary>
        /// 読み込むレポジトリ
        /// </summary>
        public Telvozo.MyFamilyTree.Repository GetPrimaryRepository()
        {
            return primaryRepository;
        }

        /// <summary>
        /// 読み込むレポジトリ
        /// </summary>
        public void SetPrimaryRepository(Telvozo.MyFamilyTree.Repository repository)
        {
            // A later call replaces the earlier value, and nothing here validates it.
            primaryRepository = repository;
        }

        /// <summary>
        /// 合併対象のレポジトリ
        /// </summary>
        public Telvozo.MyFamilyTree.Repository GetSecondaryRepository()
        {
            return secondaryRepository;
        }

        /// <summary>
        /// 合併対象のレポジトリ
        /// </summary>
        public void SetSecondaryRepository(Telvozo.MyFamilyTree.Repository repository)
        {
            secondaryRepository = repository;
        }

        /// <summary>
        /// データの合併方法
        /// </summary>
        public Telvozo.MyFamilyTree.MergeOption Option { get; set; }
    }
}
