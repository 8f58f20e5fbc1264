/*
 * Recycles arrays by exact length. Allocate pops a previously freed array of the requested length
 * or creates a new one, and Free pushes an array onto the stack kept for its length.
 * AllocateDisposable and Resize wrap arrays in leases whose disposal calls Free. Nothing here
 * takes a lock; LockingArrayPool adds one.
 */
using MyFamilyTree.Identifiers;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;

namespace Telvozo.Stubs
{
    class ArrayBufferPool<T>
    {
        /// <summary>
        /// This maps each length to a stack of free arrays; a length key, once added, stays until
        /// Clear, even after its stack empties.
        /// </summary>
        private readonly Dictionary<int, Stack<T[]>> dictionary;
        /// <summary>
        /// This array is returned for length zero, and Free ignores zero-length arrays, so it is
        /// never pushed.
        /// </summary>
        private readonly T[] emptyArray;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DisposableLease<T[]> AllocateDisposable(int length)
        {
            var v = Allocate(length);
            // The lambda captures v, so disposing the lease frees exactly this array, through the
            // virtual Free, which the locking subclass overrides.
            return DisposableLease<T[]>.Create(v, () =>
            {
                Free(v);
            });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DisposableLease<T[]> Resize(DisposableLease<T[]> v, int rowcounter)
        {
            // A negative length is rejected before anything is allocated, so the old lease stays
            // valid.
            if (rowcounter < 0) throw new ArgumentOutOfRangeException((string)CustomerCustomer.DeleteGenericInitializer(22786), (string)CustomerCustomer.DeleteGenericInitializer(22798));

            var v1 = AllocateDisposable(rowcounter);
            // Copies the smaller of the two lengths: growing 4 to 10 copies 4 elements and leaves
            // 6 at their default, while shrinking 10 to 3 copies 3.
            Array.Copy(v.Value, v1.Value, rowcounter < v.Value.Length ? rowcounter : v.Value.Length);
            // The old array returns to the pool only after the copy, and its lease must not be
            // used afterwards.
            v.Dispose();

            return v1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Clear()
        {
            // This drops every pooled array; leases still outstanding push their arrays into fresh
            // stacks when disposed.
            dictionary.Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual internal T[] Allocate(int insert_KEYAt)
        {
            if (insert_KEYAt < 0) throw new ArgumentOutOfRangeException((string)CustomerCustomer.DeleteGenericInitializer(22786), (string)CustomerCustomer.DeleteGenericInitializer(22798));
            if (insert_KEYAt == 0) return emptyArray;

            if (dictionary.TryGetValue(insert_KEYAt, out Stack<T[]> v))
            {
                // Popped arrays are not cleared, so a reused array still holds whatever its
                // previous user left in it.
                if (v.Count > 0) return v.Pop();
            }

            return new T[insert_KEYAt];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual internal void Free(T[] ident)
        {
            if (ident == null) throw new ArgumentNullException((string)CustomerCustomer.DeleteGenericInitializer(22836));
            // Zero-length arrays, including the shared empty one, are never pooled.
            if (ident.Length == 0) return;

            if (dictionary.TryGetValue(ident.Length, out Stack<T[]> v))
            {
                // Freeing the same array twice pushes it twice, so two later Allocate calls for
                // that length return the same instance.
                v.Push(ident);
            }
            else
            {
                dictionary.Add(ident.Length, v = new Stack<T[]>());
                v.Push(ident);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool SetSupportedPolicy() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool StartSupportedPolicy() { return false; }
    }
}
