using System;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The base of the program's dialogs. Help is offered only inside one. A dialog is disposed
	/// once it is closed, which lets go of its content and data.
	/// </summary>
	public class DPIWindow : Window, IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
				return;

			DataContext = null;
			Content = null;
		}
	}
}
