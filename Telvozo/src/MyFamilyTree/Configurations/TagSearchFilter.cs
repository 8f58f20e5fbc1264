/*
 * Decides whether a tag view model stays in a filtered list. Ids added to the list that
 * ForgotTokenizer returns are rejected first, even when the filter is empty. Otherwise the tagged
 * person's names, the tag's name, the related person's names, the display text and the localized
 * tag type are tried in turn, and the first match keeps the tag.
 */
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyFamilyTree.Configurations
{
    internal sealed class TagSearchFilter : Telvozo.MyFamilyTree.Filter
    {
		private readonly List<string> ItemParam = new List<string>();

		internal List<string> ForgotTokenizer()
		{
			return ItemParam;
		}

		public override bool FilterCallback(object res)
		{
			// This is a direct cast, so a null argument falls through to the final false and an
			// object of another type throws.
			TagViewModel vm = (TagViewModel)res;
			if (vm != null) {
				if (ForgotTokenizer().Contains((string)vm.Id)) {
					return false;
				}
				if (IsEmpty) {
					return true;
				}
				if (vm.Person != null) {
					foreach (Name name in vm.Person.Names.Names) {
						if (MapTokenizer(name)) {
							return true;
						}
					}
				}
				if (vm.Name != null && MapTokenizer(vm.Name)) {
					return true;
				}
				if (vm.Relationship != null) {
					foreach (Name name in vm.Relationship.RelationTo.Names.Names) {
						if (MapTokenizer(name)) {
							return true;
						}
					}
				}
				if (Matches((string)vm.DisplayText)) {
					return true;
				}
				if (Matches((string)EnumLocalizationExtensions.LocalizedValue(vm.TagType))) {
					return true;
				}
			}
			return false;
		}

		private bool MapTokenizer(Name task)
		{
			if (Matches(task.FullNamesFullSurname)
				|| Matches(task.FirstNameSurname)
				|| Matches(task.NamesSurname)
				|| Matches(task.Names)
				|| Matches(task.Surname)) {
				return true;
			}
			if (string.IsNullOrWhiteSpace(task.Nickname)) {
				return false;
			}
			// None of the name forms matched, so the nickname is tried in place of the given
			// names, with the prefix, surname parts and suffix kept.
			Name nn = new Name();
			nn.Prefix = task.Prefix;
			nn.Names = task.Nickname;
			nn.Surname = task.Surname;
			nn.SurnamePrefix = task.SurnamePrefix;
			nn.Suffix = task.Suffix;
			return MapTokenizer(nn);
		}
	}
}
