/*
 * Turns parsed media and family records into packaged files and relationships inside a
 * DataCollection. ImportBlobs joins each chained blob record's pieces and writes them to a file in
 * the instance directory. It then passes each written file to HandleMediaObject with no owner, so
 * the file is queued in fileOwners. LinkFamilies resolves spouses and children through personIds
 * and creates empty-named placeholder partners. It then adds spouse and parent-child links whose
 * modifiers and status come from facts, childLinks and factChildLinks. These methods only read
 * objectRecords, familyRecords, personIds, childLinks and factChildLinks, so those tables must be
 * filled before the methods run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	internal partial class FTWTextImport
	{
		/// <summary>
		/// Builds a packaged file from one media record, copies its details, citations and notes,
		/// and links it to the owner; media with no owner are queued in fileOwners by file id.
		/// </summary>
		static void HandleMediaObject(object data, object owner, object source)
		{
			// The casts throw InvalidCastException unless data is a DataCollection and source is a
			// GedcomObje.
			var collection = (DataCollection)data;
			var media = (GedcomObje)source;
			string filePath;
			PackagedFile file = null;

			// The extension check uses the path as written in the record, before any folder
			// resolution.
			if (!FileExtensions.FileExtensionFilter.IsNotExcludedExtension(media.Path))
			{
				WriteLog(string.Format(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileNotSupported, media.Path), null);
				return;
			}
			filePath = media.Path;
			// ValidateFilePath can rewrite filePath against fileFolder; the rewritten path is used
			// from here on, while log messages keep showing media.Path.
			if (!IOHelper.ValidateFilePath(ref filePath, fileFolder))
			{
				WriteLog(string.Format(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileNotFound, media.Path), null);
				return;
			}

			// The three tests are tried in order Photo, AudioVideo, Attachment, and the first one
			// that is true picks the file type.
			bool isPhoto = PackagedFile.acxd(filePath);
			bool isAudioVideo = FileExtensions.FileExtensionFilter.IsSecondaryExtension(filePath);
			bool isAttachment = FileExtensions.FileExtensionFilter.IsNotExcludedExtension(filePath);

			// Any exception from a constructor or from Add is logged as file-not-found, file stays
			// null, and the method returns at the null check below.
			try
			{
				if (isPhoto)
				{
					file = new Photo(filePath, collection);
				}
				else if (isAudioVideo)
				{
					file = new AudioVideo(filePath, collection);
				}
				else if (isAttachment)
				{
					file = new Attachment(filePath, collection);
				}
				collection.PackagedFileCollection.Add(file);
			}
			catch
			{
				WriteLog(string.Format(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileNotFound, media.Path), null);
			}

			if (file == null)
			{
				return;
			}

			if (!string.IsNullOrEmpty(media.FileName))
			{
				var rename = new FTWTextImport.FileNameMatch();
				rename.newFileName = media.FileName;
				string extension = Path.GetExtension(media.FileName);
				string baseName = Path.GetFileNameWithoutExtension(rename.newFileName);
				int counter = 1;
				// Each collision tries the next name, built by formatting baseName, the counter
				// (1, 2, 3 and so on) and the extension. The loop stops once HasSameName matches
				// no packaged file.
				while (collection.PackagedFileCollection.Any(rename.HasSameName))
				{
					rename.newFileName = string.Format(CultureInfo.CurrentCulture, koo(52880), baseName, counter, extension);
					counter++;
				}
				file.FileName = rename.newFileName;
			}

			file.Properties.DateTaken = media.Date;
			file.Properties.Title = media.Title;
			file.Properties.Description = media.Description;
			file.Properties.MediaType = media.MediaType;
			// LastSaved is read through the ObjectBase view of source rather than from the media
			// fields.
			file.LastSaved = ((ObjectBase)source).LastSaved;
			file.Properties.Rating = media.Rating;

			foreach (Citation citation in media.Citations.Citations)
			{
				file.Citations.Add(citation);
			}
			foreach (Note note in ((ObjectBaseWithNote)source).Notes.Notes)
			{
				file.Notes.Add(note);
			}

			// Media with an owner are tagged and linked right away and are never queued in fileOwners.
			if (owner != null)
			{
				// The owner must be an ObjectWithMultimediaItemBase; the file is tagged with the
				// owner's Id, and the owner records the file's Id.
				file.Properties.Tags.Add(((ObjectBase)owner).Id);
				((ObjectWithMultimediaItemBase)owner).Multimedia.Add(file.Id);
				return;
			}
			// When a file id is already queued, the first owner entry is kept and later ones are
			// ignored.
			if (!fileOwners.ContainsKey(file.Id))
			{
				fileOwners.Add(file.Id, ((ObjectBase)source).Id);
			}
		}

		static void ImportBlobs(object data)
		{
			// blobs is evaluated lazily during the foreach, while continuations is materialised
			// once so it can be searched on every step of the chain.
			IEnumerable<GedcomObje> blobs = objectRecords.Where(FTWTextImport.BlobFilters.Instance.IsChainStart).Select(FTWTextImport.BlobFilters.Instance.ChainStartRecord);
			List<GedcomObje> continuations = objectRecords.Where(FTWTextImport.BlobFilters.Instance.IsContinuation).Select(FTWTextImport.BlobFilters.Instance.ContinuationRecord).ToList();

			foreach (GedcomObje blob in blobs)
			{
				var link = new FTWTextImport.ContinuationMatch();
				link.nextId = blob.Id;
				GedcomObje next;
				// Each found continuation's Path is put in front of the text built so far. For
				// example, a start Path "C" followed by continuations "B" and then "A" gives "BC"
				// and then "ABC".
				do
				{
					next = continuations.FirstOrDefault(link.IsNextContinuation);
					if (next != null)
					{
						blob.Path = string.Concat(next.Path, blob.Path);
						link.nextId = next.Id;
					}
				}
				while (continuations.Any(link.HasNextContinuation));

				GedcomObje target = blob;
				// next holds whatever the final pass of the loop found. If that pass found a
				// record, the joined Path moves onto it and its Id names the output file;
				// otherwise the start record is used.
				if (!string.IsNullOrEmpty(next != null ? next.Id : null))
				{
					target = next;
					target.Path = blob.Path;
				}

				// The output file sits in a folder under FoldersManager.InstanceDirectory and is
				// named from the target's Id and its SourceType as the extension.
				string path = string.Concat(IOHelper.Combine(FoldersManager.InstanceDirectory, koo(52906), true), koo(9638), target.Id, Constants.ExtensionDelimiter, target.SourceType);
				if (!GedcomBlob.WriteToFile(target.Path, path))
				{
					WriteLog(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidBLOBDetected, target.GetImportId());
					// A blob that cannot be written is logged and skipped, and it never reaches
					// HandleMediaObject.
					continue;
				}
				target.Path = path;
				// Passing a null owner makes HandleMediaObject queue the file in fileOwners under
				// the record's Id.
				HandleMediaObject(data, null, target);
			}
		}

		static void LinkFamilies(object data)
		{
			var collection = (DataCollection)data;
			foreach (FTWTextImport.Fam family in familyRecords)
			{
				FTWTextImport.FamilyScope scope = new FTWTextImport.FamilyScope();
				scope.f = family;
				// A partner is null when its id is null, empty, missing from personIds, or not
				// found by Find. The ?? keeps a null id out of the ContainsKey call.
				Person husband = !personIds.ContainsKey(scope.f.GetHusband() ?? string.Empty) || string.IsNullOrEmpty(scope.f.GetHusband()) ? null : collection.PeopleCollection.Find(personIds[scope.f.GetHusband()], null);
				Person wife = !personIds.ContainsKey(scope.f.GetWife() ?? string.Empty) || string.IsNullOrEmpty(scope.f.GetWife()) ? null : collection.PeopleCollection.Find(personIds[scope.f.GetWife()], null);
				// Placeholder partners with empty names are created only when IsCouple accepts the
				// family, so a one-partner family can still form a couple.
				if (husband == null && IsCouple(scope.f))
				{
					husband = new Person(string.Empty, string.Empty);
					husband.Biology.Gender = Gender.Male;
					collection.PeopleCollection.Add(husband);
				}
				if (wife == null && IsCouple(scope.f))
				{
					wife = new Person(string.Empty, string.Empty);
					wife.Biology.Gender = Gender.Female;
					collection.PeopleCollection.Add(wife);
				}
				if (husband != null && wife != null)
				{
					// The modifier starts as Married or Unmarried from IsProcessed. No facts
					// forces Unmarried, and any div fact wins over annul. Engaged is chosen only
					// when every fact is eng; for example, facts {eng, marr} stay Married.
					SpouseModifier spouseModifier = scope.f.IsProcessed() ? SpouseModifier.Married : SpouseModifier.Unmarried;
					if (!scope.f.Facts.Any())
					{
						spouseModifier = SpouseModifier.Unmarried;
					}
					else if (scope.f.Facts.Any((x) => new[] { "div" }.Contains(((Fact)x).Tag.ToLower())))
					{
						spouseModifier = SpouseModifier.Divorced;
					}
					else if (scope.f.Facts.Any((x) => new[] { "annul" }.Contains(((Fact)x).Tag.ToLower())))
					{
						spouseModifier = SpouseModifier.Annulled;
					}
					else if (scope.f.Facts.All((x) => new[] { "eng" }.Contains(((Fact)x).Tag.ToLower())))
					{
						spouseModifier = SpouseModifier.Engaged;
					}
					// The link is added in both directions, each time labelled with the other
					// partner's role.
					AddSpouseRelationship(husband, wife, scope.f, data, spouseModifier, "wife");
					AddSpouseRelationship(wife, husband, scope.f, data, spouseModifier, "husband");
				}
				foreach (FTWTextImport.Famc childLink in scope.f.Children)
				{
					// A child that has no id mapping or that is not found in the collection is
					// skipped entirely.
					if (!personIds.ContainsKey(childLink.GetChild()))
					{
						continue;
					}
					Person child = collection.PeopleCollection.Find(personIds[childLink.GetChild()], null);
					if (child == null)
					{
						continue;
					}

					foreach (KeyValuePair<string, FTWTextImport.Famc> entry in factChildLinks.Where(scope.IsFactLinkToFamily))
					{
						FTWTextImport.FactLinkMatch match = new FTWTextImport.FactLinkMatch();
						match.k = entry;
						Fact fact = child.AllIndividualFacts.FirstOrDefault(match.IsLinkedFact);
						if (fact == null)
						{
							continue;
						}
						// Matching facts point at the resolved or placeholder partners, and a
						// missing side becomes null.
						fact.ParentId = husband != null ? husband.Id : null;
						fact.OtherParentId = wife != null ? wife.Id : null;
					}

					var familyId = scope.f.GetReference();
					var childId = child.Id;
					// The childLinks key is the child id followed directly by the family
					// reference, for example "P1" and "F2" give "P1F2".
					FTWTextImport.Famc parentLink = childLinks.ContainsKey($"{childId}{familyId}") ? childLinks[$"{childId}{familyId}"] : null;
					NoteCollection notes = parentLink != null ? parentLink.Notes : new NoteCollection();
					string status = parentLink != null ? parentLink.Status : string.Empty;
					string relation = parentLink != null ? parentLink.GetPedigree() ?? string.Empty : string.Empty;
					// Adoption can come from a keyed entry in factChildLinks, from the child link's own flag,
					// or from the relation text.
					bool isAdopted = factChildLinks.ContainsKey($"{childId}adopted{familyId}") || childLink.IsPreferred() || new[] { "adopted", "adopt" }.Contains(relation.ToLower());
					bool isSealed = factChildLinks.ContainsKey($"{childId}sealed{familyId}") || new[] { "sealed", "seal" }.Contains(relation.ToLower());
					bool isGuardian = factChildLinks.ContainsKey($"{childId}guard{familyId}") || new[] { "guard", "guardian" }.Contains(relation.ToLower());
					bool isFostered = new[] { "fostered", "foster" }.Contains(relation.ToLower());
					ParentChildModifier firstModifier = ParentChildModifier.Natural;
					ParentChildModifier secondModifier = ParentChildModifier.Natural;
					if (isAdopted)
					{
						// A missing keyed entry yields "Blank", which matches neither list, so
						// both parents are marked Adopted. A sequence of "Mother" marks only the
						// wife.
						string adoptedBy = factChildLinks.ContainsKey($"{childId}adopted{familyId}") ? factChildLinks[$"{childId}adopted{familyId}"].GetSequence() : "Blank";
						if (new[] { "wife", "mother" }.Contains(adoptedBy.ToLower()))
						{
							secondModifier = ParentChildModifier.Adopted;
						}
						else if (new[] { "husband", "father" }.Contains(adoptedBy.ToLower()))
						{
							firstModifier = ParentChildModifier.Adopted;
						}
						else
						{
							firstModifier = ParentChildModifier.Adopted;
							secondModifier = ParentChildModifier.Adopted;
						}
					}
					else if (isSealed)
					{
						// Sealed maps to Natural for both parents but still blocks the guardian,
						// foster and per-parent branches.
						firstModifier = ParentChildModifier.Natural;
						secondModifier = ParentChildModifier.Natural;
					}
					else if (isGuardian)
					{
						firstModifier = ParentChildModifier.Guardian;
						secondModifier = ParentChildModifier.Guardian;
					}
					else if (isFostered)
					{
						firstModifier = ParentChildModifier.Foster;
						secondModifier = ParentChildModifier.Foster;
					}
					else
					{
						// Only when no family-wide flag applies do the two parents get separate
						// modifiers from their own relationship values.
						secondModifier = ParseParentChildModifier(childLink.GetMotherRelationship());
						firstModifier = ParseParentChildModifier(childLink.GetFatherRelationship());
					}
					ParentChildStatus childStatus = ParentChildStatus.Blank;
					// Unlike relation, status is not lowercased, so only these exact lowercase
					// words are matched; anything else leaves Blank.
					if (new[] { "confirmed", "confirm" }.Contains(status))
					{
						childStatus = ParentChildStatus.Proven;
					}
					else if (new[] { "rejected", "reject" }.Contains(status))
					{
						childStatus = ParentChildStatus.Disproven;
					}
					else if (new[] { "challenged", "challenge" }.Contains(status))
					{
						childStatus = ParentChildStatus.Challenged;
					}
					// The husband gets firstModifier and the wife gets secondModifier.
					if (wife != null)
					{
						// The wife's link is added before the husband's, and both links share the
						// same status and notes.
						AddParentChildRelationship(wife, child, secondModifier, scope.f, childStatus, notes);
					}
					if (husband != null)
					{
						AddParentChildRelationship(husband, child, firstModifier, scope.f, childStatus, notes);
					}
				}
			}
		}

		static ParentChildModifier ParseParentChildModifier(object value)
		{
			// A null value or unrecognised text falls through to Natural. Matching is done after
			// lowercasing, so "Adopted" returns Adopted.
			string relation = value == null ? string.Empty : (value.ToString() ?? string.Empty).ToLower();
			if (new[] { "adopted", "adopt" }.Contains(relation))
			{
				return ParentChildModifier.Adopted;
			}
			if (new[] { "sealed", "seal" }.Contains(relation))
			{
				return ParentChildModifier.Natural;
			}
			if (new[] { "guard", "guardian" }.Contains(relation))
			{
				return ParentChildModifier.Guardian;
			}
			if (new[] { "fostered", "foster" }.Contains(relation))
			{
				return ParentChildModifier.Foster;
			}
			return ParentChildModifier.Natural;
		}

		internal static bool StringEquals(object first, object second)
		{
			// The string casts throw for non-string arguments. == then compares ordinally, and two
			// nulls count as equal.
			return (string)first == (string)second;
		}

		// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
		internal static string koo(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}

		// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
		internal static string GetTagText(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}

		// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
		internal static string GetText(int id)
		{
			// All three lookups pass the id to the same call, so a given id gives the same text
			// whichever one is used.
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
	}
}
