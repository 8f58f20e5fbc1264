/*
 * Walks a graph depth-first from one start node using an explicit stack, and lazily yields the
 * nodes found to have no unvisited neighbours, oldest first.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Graphs
{
    internal static class GraphWalk
    {
        /// <returns>Vsa rjesenja, svako rjesenje je element tipa IEnumerable</returns>
        internal static IEnumerable<IEnumerable<T>> ExpandLevels<T>(T start, Func<T, IEnumerable<T>> getNeighbours)
        {
            var visited = new HashSet<T>();
            var stack = new Stack<T>();
            // Receives each node that had no unvisited neighbours on its first visit, with the
            // newest on top.
            var finishedNodes = new Stack<T>();
            stack.Push(start);

            while (stack.Any())
            {
                var s = stack.Peek();

                // Add returns false for a node that was already visited, so a repeated stack entry
                // falls to the else branch.
                if (visited.Add(s))
                {
                    foreach (var n in getNeighbours(s))
                    {
                        if (!visited.Contains(n))
                            stack.Push(n);
                    }

                    if (s.Equals(stack.Peek())) // If neighbours exist, they occupy top of the stack
                    {
                        stack.Pop();
                        finishedNodes.Push(s);
                    }
                }
                else
                {
                    stack.Pop();
                    // A yield happens only when a duplicate stack entry of the latest finished
                    // node is popped. For example, with A->B, A->C and C->B, node B is pushed
                    // twice, and once B finishes, its second copy yields [B].
                    if (finishedNodes.Any() && s.Equals(finishedNodes.Peek()))
                        yield return finishedNodes.Reverse();
                }
            }
        }
    }
}
