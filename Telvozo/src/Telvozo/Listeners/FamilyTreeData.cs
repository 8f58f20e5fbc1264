using System;
using LiteDB;

namespace Telvozo.Listeners
{
    internal sealed partial class FamilyTreeData : IDisposable
    {
        /// <summary>
        /// Created lazily on first access with no locking, so two threads reaching Instance at once
        /// could each build an instance.
        /// </summary>
        private static object instance;
        private object fileLoader;
        private readonly Telvozo.MyFamilyTree.DataCollection family;

        /// <summary>
        /// Gets the family.
        /// </summary>
        /// <value>The family.</value>
        public Telvozo.MyFamilyTree.DataCollection Family => family;

        /// <summary>
        /// Gets the people.
        /// </summary>
        /// <value>The people.</value>
        public Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Person> People => Family.PeopleCollection;

        /// <summary>
        /// Gets the repositories.
        /// </summary>
        /// <value>The repositories.</value>
        public Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Repository> Repositories => Family.RepositoryCollection;

        /// <summary>
        /// Gets the sources.
        /// </summary>
        /// <value>The sources.</value>
        public Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Source> Sources => Family.SourceCollection;

        /// <summary>
        /// Gets the multimedia.
        /// </summary>
        /// <value>The multimedia.</value>
        public Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.PackagedFile> Multimedia => Family.PackagedFileCollection;
        
        /// <summary>
        /// Gets the authors.
        /// </summary>
        /// <value>The authors.</value>
        public Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Author> Authors => Family.AuthorCollection;

        /// <summary>
        /// Gets the tasks.
        /// </summary>
        /// <value>The tasks.</value>
        public Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Task> Tasks => Family.TaskCollection;

        /// <summary>
        /// Gets the file loader.
        /// </summary>
        /// <value>The file loader.</value>
        public Telvozo.MyFamilyTree.FileLoader FileLoader => (Telvozo.MyFamilyTree.FileLoader)fileLoader;

        /// <summary>
        /// Gets the litedb database.
        /// </summary>
        /// <returns>LiteDB.LiteDatabase.</returns>
        public LiteDB.LiteDatabase GetStoriesDb()
            => (LiteDB.LiteDatabase)GetDatabase(FileLoader);

        /// <summary>
        /// Any instance built is kept for the process lifetime; Dispose releases the file loader
        /// but leaves this reference in place.
        /// </summary>
        public static FamilyTreeData Instance => (FamilyTreeData)(instance ?? (instance = new FamilyTreeData()));

        private FamilyTreeData()
        {
            VerifyContext();
            ListDistributedProduct(this);
            // The collection is created once; Family and the collection properties always return
            // the same objects.
            family = global::FamilyTree.Persistence.FamilyTreeContext.Instance.Family;
            // Starts with an empty path; no file is loaded here.
            fileLoader = global::FamilyTree.Persistence.FamilyTreeContext.Instance.FileLoader;
        }

        internal static void ListDistributedProduct(object instance)
        {
        }

        // *************** Methods ***************************************************

        public void Dispose(bool isconfig)
        {
            // With false nothing happens; with true the file loader is disposed but the field
            // keeps the reference, so FileLoader and GetStoriesDb still return it afterwards.
            if (isconfig)
                DisposeFileLoader(fileLoader);
        }

        public void Dispose()
        {
            // Disposing also releases the database held by the file loader.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // *************** Helper Methods ********************************************
        internal static object GetDatabase(object loader) => ((Telvozo.MyFamilyTree.FileLoader)loader).ExcludeGetter();

        internal static void VerifyContext() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();

        internal static void DisposeFileLoader(object loader) => ((Telvozo.MyFamilyTree.FileLoader)loader).Dispose();
    }
}
