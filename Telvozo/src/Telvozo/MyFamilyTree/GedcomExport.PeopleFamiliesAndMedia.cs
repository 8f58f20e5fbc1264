/*
 * Writes GEDCOM records for multimedia objects, families and a person's child-in-family links, and
 * builds multimedia objects from packaged files. ExportMultimedia(PackagedFile) fills a GedcomObje
 * and copies the file into the export folder, and ExportMultimedia(GedcomObje) writes that object
 * as a record. ExportFam writes spouse and child references, then couple facts and details when
 * both spouses list each other. ExportPerson writes FAMC links, some under ADOP, for the families
 * a person belongs to as a child. IndividualMap, FamilyMap and AuthorMap are read by indexer or
 * enumeration here, so they need their entries before these methods run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	internal partial class GedcomExport : IDisposable
	{
		#region GedcomExportHelpers
		private void ExportMultimedia(GedcomObje person)
		{
			WriteRecord(0, person.Id, "@IMG");
			// The path length limit is 255 when GedcomExport_UseLongLineValuesForMultimediaFileReference is set and 30 otherwise.
			WriteText(1, "FILE", person.ImageRelPath, GedcomExport_UseLongLineValuesForMultimediaFileReference ? 255 : 30);
			// The date uses day, short month name and year, so a photo taken on 5 March 1998 gives
			// "05 Mar 1998"; the month name follows the current culture.
			WriteText(2, "_DATE", person.Date.HasValue ? person.Date.Value.ToString("dd MMM yyyy") : null, 255);
			// The stored rating is multiplied by 5 before writing, so a rating of 2 is written as
			// 10.
			WriteText(2, "_RATING", person.Rating.HasValue ? (person.Rating.Value * 5).ToString() : null, 255);
			WriteText(2, "FORM", person.ImageType, 255);
			// TYPE is written at level 3 so it sits under the level-2 FORM line.
			WriteText(3, "TYPE", GetMediaType(person), 255);
			WriteText(2, "TITL", person.Title, 255);
			WriteNotes(person.Notes, 1);
			WriteCitations(person.Citations, 1);
			WriteChangeDate(person.LastSaved, 1);
		}

		/// <summary>
		/// The argument is cast to GedcomObje, so a non-null value of another type throws; null and
		/// a Blank media type both give an empty string, otherwise the enum name.
		/// </summary>
		private static string GetMediaType(object a)
		{
			if (a != null)
			{
				var mediaType = ((GedcomObje)a).MediaType;
				if (mediaType != SourceMediaType.Blank)
				{
					return mediaType.ToString();
				}
			}

			return string.Empty;
		}

		private GedcomObje ExportMultimedia(PackagedFile file)
		{
			var res = new GedcomObje();
			res.Path = file.FullyQualifiedPath;
			res.ImageRelPath = (string)(Path.Combine(_MultimediaDirectory, file.FileName));
			// Dots are removed and the rest uppercased, so ".jpg" becomes "JPG", which is also the
			// key looked up in mediaFormatsByImageType below.
			res.ImageType = (string)(file.FileExtension.Replace(".", string.Empty).ToUpper());
			// An empty title is stored as null rather than as an empty string.
			res.Title = string.IsNullOrEmpty(file.Properties.Title) ? null : file.Properties.Title;
			res.MediaType = file.Properties.MediaType;
			res.LastSaved = file.LastSaved;
			res.FileName = file.FileName;
			res.Date = file.Properties.DateTaken;
			res.Rating = file.Properties.Rating;
			string imageType;
			// Maps the extension to another format name through the lookup table unless the GedcomExport_UseFileExtensionsForMultimediaFormat
			// flag is set. Extensions not in the table keep their uppercased form.
			if (!GedcomExport_UseFileExtensionsForMultimediaFormat && mediaFormatsByImageType.TryGetValue(res.ImageType, out imageType))
			{
				res.ImageType = imageType;
			}

			res.Notes.Notes.Add(file.Notes.Notes);
			res.Citations.Citations.Add(file.Citations.Citations);
			// Path.GetFileName drops any directory part, and gives an empty string when FileName
			// ends in a separator.
			var fileName = Path.GetFileName(file.FileName);
			// The file is copied into the export folder only when a file name can be taken from
			// the path. The record is returned either way. With no media folder it is copied
			// beside the GEDCOM file.
			if (!string.IsNullOrEmpty(fileName))
			{
				IOHelper.Copy(file.FullyQualifiedPath, (string)Path.Combine(Path.GetDirectoryName(filepath), _MultimediaDirectory, Path.GetFileName(fileName)), false);
			}

			return res;
		}

		private void ExportFam(Fam a)
		{
			WriteRecord(0, a.Id, "@FAM");
			// ExportEvents writes the HUSB and WIFE references first, so they come before the CHIL
			// lines from ExportFamilyData.
			ExportEvents(a);
			ExportFamilyData(a);
			if (a.Relationship != null)
			{
				var num = a.Relationship.NumberOfChildren;
				// NCHI is written from the relationship's NumberOfChildren, or null when it has no
				// value.
				WriteText(1, "NCHI", num.HasValue ? num.Value.ToString() : null, 255);
				if (GedcomExport_UseDepreciatedFeatures)
				{
					// Authors are written only when GedcomExport_UseDepreciatedFeatures is set. Each author must have an entry in
					// AuthorMap.
					foreach (var author in a.Relationship.Authors)
						WriteText(1, "_MFTAUTH", AuthorMap[author], 255);
				}
			}

			WriteChangeDate(a.LastSaved, 1);
		}

		private void ExportFamilyData(Fam a)
		{
			foreach (var child in a.Children)
			{
				// Each child is written by the ID it maps to in IndividualMap. A child missing from that
				// map throws.
				WriteReference(1, "CHIL", IndividualMap[child.Value.Child.Id]);
			}
		}

		private void ExportEvents(Fam a)
		{
			var wife = a.Wife;
			var husband = a.Husband;
			var relationship = a.Relationship;
			if (husband != null)
			{
				WriteReference(1, "HUSB", IndividualMap[husband.Id]);
			}

			if (wife != null)
			{
				WriteReference(1, "WIFE", IndividualMap[wife.Id]);
			}

			// Facts, ordinances, privacy, citations, notes and status are written only when both
			// spouses exist, each lists the other in Spouses and a relationship exists; otherwise
			// the record holds just the references.
			if (husband == null || wife == null || !husband.Spouses.Contains(wife) || !wife.Spouses.Contains(husband) || a.Relationship == null)
				return;

			// Facts go out in Rank order, each passed to ExportFact with the husband as its
			// person.
			foreach (var fact in relationship.Facts.OrderBy(x => x.Rank))
			{
				var tag = fact.Tag;
				// A DIV or DIVF fact is dropped unless SpouseModifier is Former, so a divorce fact
				// on a couple marked Current is not written.
				if (tag == "DIV" || tag == "DIVF")
				{
					if (relationship.SpouseModifier == SpouseModifier.Former)
						ExportFact(fact, 1, husband, false);
				}
				else
				{
					ExportFact(fact, 1, husband, false);
				}
			}

			foreach (var fact in relationship.LDSFacts.OrderBy(x => x.Rank))
			{
				WriteOrdinance(fact, 1, null);
			}

			WritePrivacy(relationship.Privacy, 1);
			WriteCitations(relationship.Citations, 1);
			WriteNotes(relationship.Notes, 1);
			WriteRelationshipDetails(relationship, 1);
		}

		/// <summary>
		/// Writes the couple's relationship status as one line; a status not listed writes none.
		/// </summary>
		private void WriteRelationshipDetails(SpouseRelationship relationship, int level)
		{
			int value;
			// Each listed status picks a numeric key for aeii; the tag comes from the fixed key
			// 96438.
			switch (relationship.SpouseRelationshipStatus)
			{
				case SpouseRelationshipStatus.Engaged: value = 277564; break;
				case SpouseRelationshipStatus.Current: value = 277504; break;
				case SpouseRelationshipStatus.Separated: value = 277582; break;
				case SpouseRelationshipStatus.DivorceFiled: value = 277458; break;
				case SpouseRelationshipStatus.Deceased: value = 39942; break;
				case SpouseRelationshipStatus.Former: value = 277488; break;
				case SpouseRelationshipStatus.Divorced: value = 277438; break;
				case SpouseRelationshipStatus.Annulled: value = 277522; break;
				case SpouseRelationshipStatus.Dissolved: value = 277542; break;
				default: return;
			}

			WriteText(level, aeii(96438), aeii(value), 255, false);
		}

		private void ExportPerson(Person a)
		{
			// pi carries this exporter and the person into the FindAdoptedChildren and AddFam
			// callbacks.
			var pi = new PersonInfo() {exporter = this};
			pi.person = a;
			// Collects adoption entries from every family in FamilyMap; the query is lazy and runs
			// when enumerated at the loop below.
			pi.adoptedChildren = FamilyMap.Values.SelectMany(pi.FindAdoptedChildren);
			// Only facts whose tag is in PersonFact.CommonAttributes are used, sorted by Rank.
			var commonFacts = pi.person.Facts.Where(x=>PersonFact.CommonAttributes.Contains(x.Tag)).OrderBy(x=>x.Rank).ToList();
			var regularFams = commonFacts.SelectMany(pi.AddFam).ToList();
			// Facts that AddFam did not pair with a family are written last without a FAMC link.
			var asChildInFam = commonFacts.Except(regularFams.Select(x => x.Fact)).ToList();
			// Adoptions already covered by a fact and family pair are removed so the same FAMC
			// link is not written twice.
			var adoptedChildren = pi.adoptedChildren.Where(x => !regularFams.Any(r => r.Family == x.Family && r.Child == x.Child));
			foreach (var regularFam in regularFams)
			{
				ExportFact(regularFam.Fact, 1, pi.person, true);
				WriteReference(2, "FAMC", regularFam.Family.Id);
				WriteText(3, "ADOP", regularFam.Child.AdoptedBy, 255);
			}

			foreach (var adopted in adoptedChildren)
			{
				// An adoption with no matching fact gets a bare ADOP tag above its FAMC reference.
				WriteTag(1, "ADOP");
				WriteReference(2, "FAMC", adopted.Family.Id);
				WriteText(3, "ADOP", adopted.Child.AdoptedBy, 255);
			}

			foreach (var fact in asChildInFam)
			{
				ExportFact(fact, 1, pi.person, false);
			}
		}

		private void WriteName(Name ni, int level)
		{
			// Each non-empty part is followed by a space, the surname prefix joins the surname
			// with a space only when both are set, and the suffix is preceded by one; Prefix "Dr",
			// Names "Ann", SurnamePrefix "van", Surname "Berg" gives "Dr Ann van Berg".
			WriteText(level, "NAME", $"{(string.IsNullOrEmpty(ni.Prefix) ? string.Empty : ni.Prefix)}{(string.IsNullOrEmpty(ni.Prefix) ? string.Empty : " ")}{(string.IsNullOrEmpty(ni.Names) ? string.Empty : ni.Names)}{(string.IsNullOrEmpty(ni.Names) ? string.Empty : " ")}{(string.IsNullOrEmpty(ni.Patronymic) ? string.Empty : ni.Patronymic)}{(string.IsNullOrEmpty(ni.Patronymic) ? string.Empty : " ")}{(string.IsNullOrEmpty(ni.Matronymic) ? string.Empty : ni.Matronymic)}{(string.IsNullOrEmpty(ni.Matronymic) ? string.Empty : " ")}{ni.SurnamePrefix}{(string.IsNullOrEmpty(ni.SurnamePrefix) || string.IsNullOrEmpty(ni.Surname) ? string.Empty : " ")}{ni.Surname}{(string.IsNullOrEmpty(ni.Suffix) ? string.Empty : " ")}{ni.Suffix}", 120);
			if (ni.NameType == NameType.Custom)
			{
				// A Custom name type with no custom text is written as "Custom".
				WriteText(level + 1, "TYPE", string.IsNullOrEmpty(ni.CustomNameType) ? "Custom" : ni.CustomNameType, 30);
			}
			else
			{
				WriteText(level + 1, "TYPE", ni.NameType.ToString(), 30);
			}

			// Prefix goes to TITL and SurnamePrefix to NPFX, while Patronymic and Matronymic go to
			// _MIDN and _MATN.
			WriteText(level + 1, "TITL", ni.Prefix, 30);
			WriteText(level + 1, "GIVN", ni.Names, 120);
			WriteText(level + 1, "NICK", ni.Nickname, 30);
			WriteText(level + 1, "NPFX", ni.SurnamePrefix, 30);
			WriteText(level + 1, "SURN", ni.Surname, 120);
			WriteText(level + 1, "NSFX", ni.Suffix, 30);
			WriteText(level + 1, "_MIDN", ni.Patronymic, 120);
			WriteText(level + 1, "_MATN", ni.Matronymic, 120);
			WriteCitations(ni.Citations, level + 1);
			WriteNotes(ni.Notes, level + 1);
		}

        #endregion
	}
}
