/*
 * Walks a graph or hierarchy depth-first from a root node, asking a caller-supplied function for
 * each node's neighbours. After each node is expanded it lazily yields the growing set of
 * discovered nodes, so nothing runs until the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.CompilerServices;
using System.Security.Cryptography;


namespace MyFamilyTree.Properties
{
    static class HierarchyTraversal
    {

        /// <summary>
        /// Implements Depth-first search algorithm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal IEnumerable<IEnumerable<T>> EnumerateHierarchyPreorderDepthFirst<T>(T def, Func<T, IEnumerable<T>> pol)
        {

            // Nodes are marked visited when pushed, not only when popped, so each node enters the
            // stack at most once even when several parents list it.
            HashSet<T> visited = new HashSet<T>();
            Stack<T> checkedStack = new Stack<T>();
            Stack<T> notCheckedStack = new Stack<T>();
            Stack<T> toCheck = new Stack<T>();
            checkedStack.Push(def);
            T pivot = def;

            // notCheckedStack counts expanded nodes, and the walk stops once 1000 have been
            // expanded even if nodes remain on the stack.
            while (checkedStack.Count != 0 && notCheckedStack.Count < 1000) {
                pivot = checkedStack.Pop();
                visited.Add(pivot);
                notCheckedStack.Push(pivot);
                // pol must return a non-null sequence, because foreach over null throws.
                IEnumerable<T> neighbors = pol(pivot);
                foreach (T item in neighbors) {
                    if (!visited.Contains(item)) {
                        checkedStack.Push(item);
                        visited.Add(item);
                    }

                }
                // Every yield returns the same live HashSet, not a snapshot, so a caller holding
                // an earlier result sees it grow. For a root R with children A and B, the first
                // yield already holds R, A and B.
                yield return visited.AsEnumerable<T>() as IEnumerable<T>;
            }
            yield break;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool SelectFailurePrinter()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool LogoutFailurePrinter()
        {
            return false;
        }
    }
}
