using System;

using Telvozo.MyFamilyTree;

using FamilyLinks;
using Startup;

using LiteDB;

namespace FamilyTree.Persistence
{
	/// <summary>
	/// Shared access point to the family data, the file loader and the data queries.
	/// </summary>
	sealed internal class FamilyTreeContext : IDisposable
	{

		private readonly DataCollection familyData;
		private readonly FileLoader fileLoader;
		private readonly FamilyDataQueries queries;

		/// <summary>
		/// Holds the single context, typed as object and cast back in Instance; it stays null until
		/// the first Instance read.
		/// </summary>
		private static object current;

		/// <summary>
		/// Private constructor to initialize the shared context.
		/// </summary>
		private FamilyTreeContext( )
		{
			// Called before any data or loader object is built in this constructor.
			Bootstrapper.cwdq();

			familyData = new DataCollection();
			fileLoader = new FileLoader("");

			(fileLoader).bscg(true);

			// Runs after familyData is assigned, because Family returns that field and the queries
			// are built over the same collection.
			queries = new FamilyDataQueries(Family);
		}

		/// <summary>
		/// Singleton pattern to get the instance of the shared context.
		/// </summary>
		public static FamilyTreeContext Instance
		{
			get
			{
				// Creates the context on first read only; there is no lock, so two threads reading
				// it at once for the first time can each build one.
				return (FamilyTreeContext)(current ?? (current = new FamilyTreeContext()));
			}
		}

		/// <summary>
		/// Dispose the object and release resources.
		/// </summary>
		/// <param name="disposing">Indicates whether the method is called from Dispose or finalizer.</param>
		private void Dispose(bool disposing)
		{
			// The loader is closed only on an explicit Dispose; the finalizer path passes nothing
			// and releases nothing.
			if (disposing)
			{
				(FileLoader).Dispose();
			}
		}

		/// <summary>
		/// Finalizer.
		/// </summary>
		~FamilyTreeContext( )
		{
		}

		/// <summary>
		/// Dispose the object and release resources.
		/// </summary>
		public void Dispose( )
		{
			Dispose(true);

			// Dispose has already closed the loader, so the finalizer has no work left.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Get the Family data collection.
		/// </summary>
		public DataCollection Family
		{
			get
			{
				return (familyData);
			}
		}

		/// <summary>
		/// Get the People observable collection.
		/// </summary>
		public ObservableCollectionBase<Person> People
		{
			get
			{
				return (Family.PeopleCollection);
			}
		}

		/// <summary>
		/// Get the Repositories observable collection.
		/// </summary>
		public ObservableCollectionBase<Repository> Repositories
		{
			get
			{
				return (Family.RepositoryCollection);
			}
		}

		/// <summary>
		/// Get the Sources observable collection.
		/// </summary>
		public ObservableCollectionBase<Source> Sources
		{
			get
			{
				return (Family.SourceCollection);
			}
		}

		/// <summary>
		/// Get the Multimedia observable collection.
		/// </summary>
		public ObservableCollectionBase<PackagedFile> Multimedia
		{
			get
			{
				return (Family.PackagedFileCollection);
			}
		}

		/// <summary>
		/// Get the Authors observable collection.
		/// </summary>
		public ObservableCollectionBase<Author> Authors
		{
			get
			{
				return (Family.AuthorCollection);
			}
		}

		/// <summary>
		/// Get the Tasks observable collection.
		/// </summary>
		public ObservableCollectionBase<Task> Tasks
		{
			get
			{
				return (Family.TaskCollection);
			}
		}

		/// <summary>
		/// Get the Relationships observable collection.
		/// </summary>
		public ObservableCollectionBase<RelationshipLink> Relationships
		{
			get
			{
				return (Family.RelationshipCollection);
			}
		}

		/// <summary>
		/// Get the FileLoader object.
		/// </summary>
		public FileLoader FileLoader
		{
			get
			{
				return (this.fileLoader);
			}
		}

		/// <summary>
		/// Get the database object from the FileLoader.
		/// </summary>
		public LiteDatabase GetDatabase()
		{
			// Hands out the loader's database as it stands; after Dispose it belongs to a closed
			// loader.
			return FileLoader.bsch();
		}

		/// <summary>
		/// Get the family data queries.
		/// </summary>
		public FamilyDataQueries GetFamilyView()
		{
			return (this.queries);
		}
	}

}
