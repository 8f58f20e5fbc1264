using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	internal static class TreeHelper
	{
		/// <summary>
		/// Returns three stacks in the order pre, mid, post; the caller sees each as a sequence.
		/// </summary>
		internal static IEnumerable<IEnumerable<T>> TreeTraversals<T>(T start, System.Func<T, IEnumerable<T>> getNeighbours)
		{
			var pre = new Stack<T>();
			var mid = new Stack<T>();
			var post = new Stack<T>();

			return new[] { pre, mid, post };//return sequence
		}
	}
}
