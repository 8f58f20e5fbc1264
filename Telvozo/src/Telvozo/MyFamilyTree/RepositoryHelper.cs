/*
 * Turns a repository object into a one-line display label, falling back to a localized no-title
 * text.
 */
using System;
using System.Linq;

using MyFamilyTreeLocalization = Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree {
	class RepositoryHelper {
		private static readonly char[] s_Delimiter = new char[] { '\r', '\n' };

		/// <summary>
		/// Only a null or empty first line triggers the fallback, so a whitespace-only line is
		/// returned as is. Example: title " \nX" yields " ".
		/// </summary>
		internal static string DisplayTitle(object repository) {
			string firstLine = null;

			if (repository != null) {
				string repositoryTitle = ((Repository)repository).Title;

				if (repositoryTitle != null)
					firstLine = repositoryTitle.Split(s_Delimiter, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
			}

			if (string.IsNullOrEmpty(firstLine))
				return MyFamilyTreeLocalization.Properties.Resources.Repositories_NoTitle;
			else
				return firstLine;
		}
	}
}
