/*
 * Upgrades the loaded family-tree data in place when the file version is below 12, and does
 * nothing otherwise. The steps run in a fixed order. The family crest, if any, is packaged and
 * linked to each person. Legacy place, media-type and role text is copied or mapped into the newer
 * fields. Author custom tags with a given localized tag become languages, and facts of a given
 * localized type are marked as family facts.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telvozo.MyFamilyTree;
using Enums;
using Localization3;
using PackagedFileHelpers;

namespace FamilyTreeExport3
{
	internal abstract partial class FamilyTreeExporter
	{
		private static void UpgradeToVersion120(object data, object factSource, double fileVersion)
		{
			// Any version of 12 or more is treated as already upgraded, so for example 12.0
			// returns at once while 11.5 runs every step below.
			if (fileVersion >= 12d)
			{
				return;
			}
			// These casts throw InvalidCastException if the callers pass other types.
			DataCollection collection = (DataCollection)data;
			FactSource facts = (FactSource)factSource;

			Photo crest = (Photo)GetFamilyCrest(GetFamilyProperties(data));
			if (crest != null)
			{
				PackagedFile crestFile = PackagedFileUtil.CreatePackagedFile(crest.FullyQualifiedPath, data, null, null, null);
				// Only a resolved packaged file is added and linked; if it is unresolved, no
				// person is changed.
				if (crestFile != null && crestFile.IsResolved)
				{
					SetPackagedFileName(crestFile, PackagedFileUtil.ResolveFileName(GetPackagedFileName(crestFile), crest.FileName, data));
					collection.PackagedFileCollection.Add(crestFile);
					// Grouping by Id keeps the first person of each Id, so two entries with Id
					// "I1" give only one crest link.
					List<Person> people = (from person in collection.PeopleCollection
					group person by person.Id into entry
					select entry.FirstOrDefault<Person>()).ToList<Person>();
					foreach (Person member in people)
					{
						member.Multimedia.Add((string)GetObjectId(crestFile));
						SetPersonCrestId(member, crestFile.Id);
					}
				}
			}

			foreach (Source source in collection.SourceCollection)
			{
				foreach (SourceDataEvent dataEvent in source.DataEvents)
				{
					SetPlaceDescription(GetEventPlaceDetails(dataEvent), GetEventLegacyPlace(dataEvent));
				}
			}

			// Legacy place text is copied over any existing description.
			foreach (PackagedFile packagedFile in collection.PackagedFileCollection)
			{
				((Place)GetPropertiesPlaceDetails(packagedFile.Properties)).Description = (string)GetPropertiesLegacyPlace(packagedFile.Properties);
			}

			foreach (Author author in (Collection<Author>)GetAuthorCollection(data))
			{
				// The tag list is copied first, so removing tags inside the loop does not break
				// the enumeration.
				foreach (CustomTag customTag in author.CustomTags.ToList<CustomTag>())
				{
					if (AreStringsEqual(customTag.Tag, GetLocalizedText(273372)))
					{
						author.Languages.Add((string)GetCustomTagData(customTag));
						author.CustomTags.Remove(customTag);
					}
				}
			}

			foreach (PackagedFile packagedFile in collection.PackagedFileCollection)
			{
				SetMultimediaType(GetPackagedProperties(packagedFile), GetMultimediaType(GetLegacyMediaType(GetPackagedProperties(packagedFile))));
			}

			foreach (Source source in collection.SourceCollection)
			{
				foreach (SourceRepositoryCitation repositoryCitation in source.Repositories)
				{
					SetCitationMultimediaType(repositoryCitation, GetMultimediaType(GetCitationLegacyMediaType(repositoryCitation)));
				}
			}

			foreach (Fact fact in facts.GetFacts())
			{
				if (AreStringsEqual(GetFactType(fact), GetLocalizedText(96948)))
				{
					SetFactFamily(fact, true);
				}
			}

			foreach (Citation citation in facts.GetCitations())
			{
				string legacyRole = (string)GetCitationLegacyRole(citation);
				// The first matching text decides the role, and a legacy role that matches none of
				// the texts leaves the citation's role unchanged.
				if (AreStringsEqual(legacyRole, GetLocalizedText(273466)))
				{
					citation.Role = Role.Husband;
				}
				else if (AreStringsEqual(legacyRole, GetLocalizedText(273574)))
				{
					SetCitationRole(citation, Role.Wife);
				}
				else if (AreStringsEqual(legacyRole, GetLocalizedText(182694)))
				{
					SetCitationRole(citation, Role.Blank);
				}
				else if (AreStringsEqual(legacyRole, GetLocalizedText(273502)))
				{
					SetCitationRole(citation, Role.Mother);
				}
				else if (AreStringsEqual(legacyRole, StringTable.cwao(273538)))
				{
					SetCitationRole(citation, Role.SpousePartner);
				}
				else if (AreStringsEqual(legacyRole, StringTable.cwao(212944)))
				{
					SetCitationRole(citation, Role.Custom);
				}
				else if (AreStringsEqual(legacyRole, StringTable.cwao(273430)))
				{
					SetCitationRole(citation, Role.Father);
				}
				else if (AreStringsEqual(legacyRole, GetLocalizedText(273394)))
				{
					SetCitationRole(citation, Role.Child);
				}
			}

			foreach (FactWitness witness in facts.GetFactWitnesses())
			{
				// An obsolete type that does not parse as a Role becomes Role.Custom, and the
				// legacy type is still copied into the custom role either way.
				SetWitnessRole(witness, EnumLocalization.ParseEnumOrDefault<Role>(witness.ObsoleteType, Role.Custom));
				SetWitnessCustomRole(witness, GetWitnessLegacyType(witness));
			}
		}
	}
}
