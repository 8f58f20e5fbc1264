/*
 * Carries the replacement Source to source-content-changed handlers. The constructor sets it once,
 * and it is only readable afterwards.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	public sealed class SourceContentChangedEventArgs : EventArgs
	{
        private readonly Source _newSource = null;

        public Source NewSource
        {
            get { return _newSource; }
        }

		public SourceContentChangedEventArgs(Source newSource)
		{
            _newSource = newSource;
		}

	}

}
