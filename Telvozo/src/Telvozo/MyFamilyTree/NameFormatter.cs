using System;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Turns a <see cref="Name"/> into the text a view, chart, report or export shows for it.
	/// </summary>
	public static class NameFormatter
	{
		/// <summary>
		/// Tidies one name part as typed or imported: trims it and folds runs of white space into
		/// one space. A null part gives an empty string.
		/// </summary>
		public static string Format(object namePart)
		{
			string text = (string)namePart;
			if (string.IsNullOrWhiteSpace(text))
				return string.Empty;
			return Regex.Replace(text.Trim(), @"\s+", " ");
		}

		/// <summary>
		/// The name in the form the option asks. With <paramref name="hideLiving"/> the given names
		/// of a living person give way to the word for living, and only the surname shows. A missing
		/// or blank name gives <paramref name="unknown"/>. With <paramref name="possessive"/> the
		/// language's possessive ending is added where the language has one.
		/// </summary>
		public static string FormattedName(Name name, NameTypeOption option, bool hideLiving, bool possessive, string unknown)
		{
			string text = name == null ? string.Empty : hideLiving ? Join(Resources.Living, name.FullSurname) : PartsFor(name, option);
			if (string.IsNullOrWhiteSpace(text))
				return unknown;
			if (possessive)
			{
				string withEnding = DefiniteArticleHelper.Possessive(text);
				if (!string.IsNullOrEmpty(withEnding))
					return withEnding;
			}
			return text;
		}

		private static string PartsFor(Name name, NameTypeOption option)
		{
			switch (option)
			{
				case NameTypeOption.Short:
				case NameTypeOption.ShortName:
				case NameTypeOption.Drawing:
					return name.FirstNameSurname;
				case NameTypeOption.Sort:
				case NameTypeOption.List:
					return name.SortName;
				case NameTypeOption.Chart:
				case NameTypeOption.GUI:
				case NameTypeOption.Enumerate:
				case NameTypeOption.GivenNameAndSurnameAtBirth:
				case NameTypeOption.LongestNameForInitials:
					return name.NamesSurname;
				case NameTypeOption.FamilyName:
				case NameTypeOption.Surname:
					return name.FullSurname;
				case NameTypeOption.GivenName:
					return name.GivenName;
				default:
					return name.FullNamesFullSurname;
			}
		}

		private static string Join(string first, string second)
		{
			if (string.IsNullOrWhiteSpace(second))
				return first;
			return first + " " + second.Trim();
		}
	}
}
