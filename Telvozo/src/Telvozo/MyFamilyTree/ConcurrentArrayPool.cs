namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Concurrent extension of <see cref="ArrayPool{T}"/>, allocations and deallocations are synchronized with locks.
	/// </summary>
	public class ConcurrentArrayPool<T> : ArrayPool<T>
	{
		/// <summary>
		/// A private lock object, so outside code cannot lock on it and deadlock the pool.
		/// </summary>
		readonly object SyncRoot = new object();

		/// <summary>
		/// Resize and AllocateDisposable route through these overrides, so they are covered by the
		/// same lock.
		/// </summary>
		internal override T[] Allocate(int size)
		{
			lock (SyncRoot)
				return base.Allocate(size);
		}

		internal override void Free(T[] array)
		{
			lock (SyncRoot)
				base.Free(array);
		}

		public override void Clear()
		{
			lock (SyncRoot)
				base.Clear();
		}
	}
}
