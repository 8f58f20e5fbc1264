/*
 * Carries the replacement Repository to repository-content-changed handlers. The constructor sets
 * it once, and it is only readable afterwards.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	public sealed class RepositoryContentChangedEventArgs : EventArgs
	{
        private readonly Repository _newRepository = null;

        public Repository NewRepository
        {
            get { return _newRepository; }
        }

		public RepositoryContentChangedEventArgs(Repository newRepository)
		{
            _newRepository = newRepository;
		}

	}
}
