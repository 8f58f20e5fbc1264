using System;
using LiteDB;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Holds all of the data for this application
	/// Maintains a series of collections, that contain all of the
	/// data items for this application
	/// </summary>
	sealed class Data : IDisposable {

		private static Data _instance;

		private FileLoader _fileLoader;

		private readonly DataCollection _family;

		/// <summary>
		/// Holds all of the family data for this application
		/// </summary>
		public DataCollection Family {
			get { return _family; }
		}

		/// <summary>
		///Holds all of the Persons in this application
		/// </summary>
		public ObservableCollectionBase<Person> People {
			get { return Family.PeopleCollection; }
		}

		/// <summary>
		/// Holds all of the Repositories in this application
		/// </summary>
		public ObservableCollectionBase<Repository> Repositories {
			get { return Family.RepositoryCollection; }
		}

		/// <summary>
		///Holds all of the Sources in this application
		/// </summary>
		public ObservableCollectionBase<Source> Sources {
			get { return Family.SourceCollection; }
		}

		/// <summary>
		/// Multimedia items are the family's packaged files.
		/// </summary>
		public ObservableCollectionBase<PackagedFile> Multimedia {
			get { return Family.PackagedFileCollection; }
		}

		/// <summary>
		/// Holds the Authors in this application
		/// </summary>
		public ObservableCollectionBase<Author> Authors {
			get { return Family.AuthorCollection; }
		}

		/// <summary>
		/// Holds the Tasks in this application
		/// </summary>
		public ObservableCollectionBase<Task> Tasks {
			get { return Family.TaskCollection; }
		}

		/// <summary>
		/// Gets the FileLoader class for this application
		/// </summary>
		public FileLoader FileLoader {
			get { return _fileLoader; }
		}

		/// <summary>
		/// Gets the LiteDatabase that contains the stories
		/// </summary>
		public LiteDatabase StoriesDb {
			// Fetched from the file loader on every read rather than cached, so it follows
			// whichever loader state is current.
			get { return FileLoader.qul(); }
		}

		/// <summary>
		/// Gets the singleton instance
		/// </summary>
		public static Data Instance {
			get {
				// Created on first access and never reset, so every caller shares one family,
				// loader and stories database. The null check has no lock, so first access is
				// assumed to happen on one thread.
				return _instance ?? (_instance = new Data());
			}
		}

		/// <summary>
		/// Creates a new instance
		/// </summary>
		private Data() {
			_family = global::FamilyTree.Persistence.FamilyTreeContext.Instance.Family;
			// The loader starts with an empty path, so no file is bound until one is loaded.
			_fileLoader = global::FamilyTree.Persistence.FamilyTreeContext.Instance.FileLoader;
		}

		/// <summary>
		/// Only the file loader is released, and only when called with true.
		/// </summary>
		public void Dispose(bool disposing) {
			if (disposing)
				_fileLoader.Dispose();
		}

		public void Dispose() {
			Dispose(true);
			// No finalizer is declared here, so this only prevents a derived finalizer from
			// running again.
			GC.SuppressFinalize(this);
		}
	}
}
