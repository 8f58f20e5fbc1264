using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	internal static class TreeHelper
	{
		/// <summary>
		/// Returns three stacks in the order pre, mid, post; the caller sees each as a sequence.
		/// </summary>
		/// <summary>
		/// Walks down from start, visiting each node before its children (depth first), and
		/// returns for every node the path from start to it. A node already on the path is not
		/// entered again, so a loop in the data ends the walk there.
		/// </summary>
		internal static IEnumerable<IEnumerable<T>> EnumerateHierarchyPreorderDepthFirst<T>(T start, System.Func<T, IEnumerable<T>> getChildren)
		{
			var path = new List<T> { start };
			return Walk(path, getChildren);
		}

		private static IEnumerable<IEnumerable<T>> Walk<T>(List<T> path, System.Func<T, IEnumerable<T>> getChildren)
		{
			yield return path.ToArray();
			foreach (T child in getChildren(path[path.Count - 1]) ?? new T[0])
			{
				if (path.Contains(child))
					continue;
				path.Add(child);
				foreach (IEnumerable<T> item in Walk(path, getChildren))
					yield return item;
				path.RemoveAt(path.Count - 1);
			}
		}

		internal static IEnumerable<IEnumerable<T>> TreeTraversals<T>(T start, System.Func<T, IEnumerable<T>> getNeighbours)
		{
			var pre = new Stack<T>();
			var mid = new Stack<T>();
			var post = new Stack<T>();

			return new[] { pre, mid, post };//return sequence
		}
	}
}
