/*
 * Recycles arrays by exact length: Allocate pops a previously freed array of the requested length
 * or creates a new one, and Free pushes an array onto the stack kept for its length.
 * AllocateDisposable and Resize wrap arrays so that disposing the wrapper returns them to the
 * pool. Zero length shares one empty array that is never stored.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	public class ArrayPool<T>
	{
		private readonly Dictionary<int, Stack<T[]>> dictionary = new Dictionary<int, Stack<T[]>>();
		private readonly T[] emptyArray = new T[0];

		public DisposableValue<T[]> AllocateDisposable(int size)
		{
			var array = Allocate(size);
			return DisposableValue<T[]>.Create(array, () => Free(array));
		}

		public DisposableValue<T[]> Resize(DisposableValue<T[]> source, int size)
		{
			if (size < 0) throw new ArgumentOutOfRangeException("size");

			DisposableValue<T[]> res = AllocateDisposable(size);
			// Copies the smaller of the two lengths, so resizing 8 elements to 5 keeps the first
			// 5; the source goes back to the pool only after the copy.
			Array.Copy(source.Value, res.Value, size < source.Value.Length ? size : source.Value.Length);
			source.Dispose();

			return res;
		}

		public virtual void Clear()
		{
			dictionary.Clear();
		}

		virtual internal T[] Allocate(int size)
		{
			if (size < 0) throw new ArgumentOutOfRangeException("size");

			if (size == 0)
				return emptyArray;

			Stack<T[]> stack;
			if (!dictionary.TryGetValue(size, out stack) || stack.Count <= 0)
				return new T[size];

			// Popped arrays are not cleared, so they still hold whatever their previous user left
			// in them.
			return stack.Pop();
		}

		virtual internal void Free(T[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			if (array.Length == 0)
				return;

			Stack<T[]> stack;
			if (!dictionary.TryGetValue(array.Length, out stack))
				dictionary.Add(array.Length, stack = new Stack<T[]>());

			stack.Push(array);
		}
	}
}
