using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Disposable helper for <see langword="struct"/>s in <see langword="using"/> block.
	/// </summary>
	public class DisposableValue<T> : IDisposable
	{
		readonly Action dispose;
		readonly T value;

		/// <summary>
		/// Creates disposable helper class
		/// </summary>
		/// <param name="value">value, which is pass out as <see cref="Value"/> property</param>
		/// <param name="dispose">dispose delecage - will be called when <see cref="Dispose()"/> was called.</param>
		public DisposableValue(T value, Action dispose)
		{
			this.dispose = dispose;
			this.value = value;
		}

		/// <summary>
		/// Value itself
		/// </summary>
		public T Value
		{
			get
			{
				return value;
			}
		}

		/// <summary>
		/// Disposes the value
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// With disposing false nothing is run; no finalizer is declared here, so only explicit
		/// Dispose calls the delegate.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				dispose();
		}

		/// <summary>
		/// Same as constructor, but allows to use type argument inference, helps to reduce number of generic parameters in code.
		/// </summary>
		/// <param name="value">value, which is pass out as <see cref="Value"/> property</param>
		/// <param name="dispose">dispose delecage - will be called when <see cref="Dispose()"/> was called.</param>
		public static DisposableValue<T> Create(T value, Action dispose)
		{
			return new DisposableValue<T>(value, dispose);
		}
	}
}
