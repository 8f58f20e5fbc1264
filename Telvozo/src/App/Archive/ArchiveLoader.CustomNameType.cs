/*
 * Sets a Name's custom name type from two untyped arguments.
 */
using Telvozo.MyFamilyTree;

namespace App.Archive
{

	internal partial class ArchiveLoader
	{

		/// <summary>
		/// Throws InvalidCastException unless a is a Name and b is a string or null.
		/// </summary>
		internal static void SetCustomNameType(object a, object b)
		{
			((Name)a).CustomNameType = (string)b;
		}

	}

}
