/*
 * Imports GEDCOM multimedia objects and DNA records into a DataCollection. HandleMediaObject
 * checks and resolves the referenced file, creates a photo, audio/video or attachment entry, gives
 * it a unique file name, and copies over its metadata, citations and notes. It then links the
 * entry to its owner, or records its GEDCOM ID in aeru when it has no owner. The DNA handlers all
 * read from a shared cursor, aesc, which MoveToNextLine advances. Each handler starts on its
 * record's own line and collects child lines until the input ends, aesl is set, or a line's level
 * is no deeper than the starting line. Nested handlers are called for SNP and STR sub-records.
 */
namespace Telvozo.MyFamilyTree
{
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

	/// <summary>
	/// Class for importing GEDCOM line handling to supported classes.
	/// </summary>
	internal partial class GedcomImport
	{
		private static void HandleMediaObject(DataCollection dataCollection, ObjectWithMultimediaItemBase owningMediaObject, GedcomObje gedcomObject)
		{
			// The extension of the GEDCOM file name is checked before the path is resolved, so an
			// unsupported file is logged and skipped without touching the disk.
			if (!FileExtensions.FileExtensionFilter.IsNotExcludedExtension(gedcomObject.FileName))
			{
				WriteLog(string.Format(Resources.Gedcom_FileNotSupported, gedcomObject.FileName), gedcomObject.GetImportId());
				return;
			}

			string filePath = gedcomObject.FileName;
			// filePath is passed by ref, so it may be rewritten using aesh; the resolved path, not
			// the GEDCOM name, is what the checks and constructors below receive.
			if (!IOHelper.ValidateFilePath(ref filePath, aesh))
			{
				//There's no file at all
				WriteLog(string.Format(Resources.Gedcom_FileNotFound, gedcomObject.FileName), gedcomObject.GetImportId());
				return;
			}

			// Order matters: a photo match wins over audio/video, which wins over attachment; if
			// none match, packagedFile stays null and the method returns without logging.
			bool isPhoto = PackagedFile.IsImageFileName(filePath);
			bool isAudioVideo = FileExtensions.FileExtensionFilter.IsSecondaryExtension(filePath);
			bool isAttachment = FileExtensions.FileExtensionFilter.IsNotExcludedExtension(filePath);

			PackagedFile packagedFile = null;

			try
			{
				if (isPhoto)
					packagedFile = new Photo(filePath, dataCollection);
				else if (isAudioVideo)
					packagedFile = new AudioVideo(filePath, dataCollection);
				else if (isAttachment)
					packagedFile = new Attachment(filePath, dataCollection);
			}
			catch
			{
				// Any exception from a constructor is logged as file-not-found and leaves
				// packagedFile null.
				WriteLog(string.Format(Resources.Gedcom_FileNotFound, gedcomObject.FileName), gedcomObject.GetImportId());
			}

			if (packagedFile == null)
			{
				return;
			}

			if (!string.IsNullOrEmpty(gedcomObject.FileName))
			{
				// The stored name comes from the GEDCOM file name, not the resolved path. If
				// "a.jpg" and "a_1.jpg" already exist, the loop tries "a_1.jpg", then settles on
				// "a_2.jpg". The comparison uses ==, so it is case-sensitive.
				int index = 1;
				packagedFile.FileName = gedcomObject.FileName;
				string newFileName = gedcomObject.FileName;
				string extension = Path.GetExtension(gedcomObject.FileName);
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(newFileName);
				// loop until a non-existing file name was found
				while (dataCollection.PackagedFileCollection.Any(f => f.FileName == newFileName))
				{
					newFileName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}{2}", fileNameWithoutExtension, index, extension);
					index++;
				}

				packagedFile.FileName = newFileName;
			}

			packagedFile.Properties.DateTaken = gedcomObject.Date;
			packagedFile.Properties.Title = gedcomObject.Title;
			packagedFile.Properties.Description = gedcomObject.Description;
			packagedFile.Properties.MediaType = gedcomObject.MediaType;
			packagedFile.LastSaved = gedcomObject.LastSaved;
			packagedFile.Properties.Rating = gedcomObject.Rating;

			foreach (var citation in gedcomObject.Citations.Citations)
			{
				packagedFile.Citations.Add(citation);
			}

			foreach (var note in gedcomObject.Notes.Notes)
			{
				packagedFile.Notes.Add(note);
			}

			// The file is added to the collection before it is linked, so it is stored whether or
			// not it has an owner.
			dataCollection.PackagedFileCollection.Add(packagedFile);

			// The link goes both ways: the file's tags hold the owner's Id, and the owner's
			// Multimedia list holds the file's Id.
			if (owningMediaObject != null)
			{
				packagedFile.Properties.Tags.Add(owningMediaObject.Id);
				owningMediaObject.Multimedia.Add(packagedFile.Id);
				return;
			}

			// store GEDCOM ID of media objects without owner
			if (aeru.ContainsKey(packagedFile.Id)) return;

			aeru.Add(packagedFile.Id, gedcomObject.Id);
		}

		/// <summary>
		/// Expects aesc on the chromosome line and reads its level-2 children into a new AtDNA,
		/// which is added to owner even if no children were read.
		/// </summary>
		private static void HandleChromosome(Biology owner, DataCollection dataCollection)
		{
			int? firstLevel = aesc.Level;
			AtDNA Chromosome = new AtDNA();

			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(firstLevel))
				{
					break;
				}

				// Lines at any other level are logged with an empty message and skipped, including
				// deeper lines that no sub-handler consumed.
				if (aesc.Level != 2)
				{
					WriteLog("", null);
					continue;
				}

				string tag = aesc.Tag;
				if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/DSC")
				{
					Chromosome.Description = aesc.Data;
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/NAM")
				{
					Chromosome.Name = aesc.Data;
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/SNP")
				{
					// The SNP and STR sub-handlers read their own level-3 lines and return when
					// they reach a line at level 2 or above.
					HandleChromosomeSNP(Chromosome);
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/STR")
				{
					HandleChromosomeSTR(Chromosome);
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/NOTE")
				{
					ReadNote(dataCollection, Chromosome);
				}
				else
				{
					WriteLog("", null);
				}
			}

			owner.AtDNA.Add(Chromosome);
		}

		/// <summary>
		/// Builds one STR entry from its level-3 marker and repeat lines; a repeated tag overwrites
		/// the earlier value, and the entry is added even if it stays empty.
		/// </summary>
		private static void HandleChromosomeSTR(AtDNA atDNA)
		{
			int? firstLevel = aesc.Level;
			AtDNASTR str = new AtDNASTR();

			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(firstLevel))
				{
					break;
				}

				if (aesc.Level != 3)
				{
					WriteLog("", null);
					continue;
				}

				string tag = aesc.Tag;
				if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/STR")
				{
					str.Marker = aesc.Data;
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/STV")
				{
					str.Repeats = aesc.Data;
				}
				else
				{
					WriteLog("", null);
				}
			}

			atDNA.STRs.Add(str);
		}

		/// <summary>
		/// Builds one SNP entry from its level-3 ID, chromosome, position and genotype lines; a
		/// repeated tag overwrites the earlier value.
		/// </summary>
		private static void HandleChromosomeSNP(AtDNA atDNA)
		{
			int? firstLevel = aesc.Level;
			AtDNASNP SNP = new AtDNASNP();

			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(firstLevel))
				{
					break;
				}

				if (aesc.Level != 3)
				{
					WriteLog("", null);
					continue;
				}

				string tag = aesc.Tag;
				if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/RSI")
				{
					SNP.RSID = aesc.Data;
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/CHR")
				{
					SNP.Chromosome = aesc.Data;
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/POS")
				{
					SNP.Position = aesc.Data;
				}
				else if (tag == "http://www.familysearch.org/specs/dna/v1.0/tags/GEN")
				{
					SNP.Genotype = aesc.Data;
				}
				else
				{
					WriteLog("", null);
				}
			}

			atDNA.SNPs.Add(SNP);
		}

		/// <summary>
		/// Works like HandleChromosome, but fills an MtDNA from level-2 children.
		/// </summary>
		private static void HandleMitochondrialDNA(Biology owner, DataCollection dataCollection)
		{
			int? firstLevel = aesc.Level;
			MtDNA MitochondrialDNA = new MtDNA();

			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(firstLevel))
				{
					break;
				}

				if (aesc.Level != 2)
				{
					WriteLog("", null);
					continue;
				}

				switch (aesc.Tag)
				{
					case "http://www.familysearch.org/specs/dna/v1.0/tags/NAM":
						MitochondrialDNA.Name = aesc.Data;
						break;
					case "http://www.familysearch.org/specs/dna/v1.0/tags/DSC":
						MitochondrialDNA.Description = aesc.Data;
						break;
					case "http://www.familysearch.org/specs/dna/v1.0/tags/HGRP":
						MitochondrialDNA.Haplogroup = aesc.Data;
						break;
					case "http://www.familysearch.org/specs/dna/v1.0/tags/SEQ":
						// The sequence is read with ReadText rather than taken from the line's
						// Data, unlike the other fields.
						MitochondrialDNA.FullSequence = ReadText();
						break;
					case "http://www.familysearch.org/specs/dna/v1.0/tags/MTI":
						MitochondrialDNA.ReferenceSample = aesc.Data;
						break;
					case "http://www.familysearch.org/specs/dna/v1.0/tags/SNP":
						HandleMitochondrialDNASNP(MitochondrialDNA);
						break;
					case "http://www.familysearch.org/specs/dna/v1.0/tags/NOTE":
						ReadNote(dataCollection, MitochondrialDNA);
						break;
					default:
						WriteLog("", null);
						break;
				}
			}

			owner.MtDNA.Add(MitochondrialDNA);
		}

		/// <summary>
		/// Only the DIF tag is read; every other level-3 tag is logged and ignored. The SNP is
		/// added to mitochondrialDNA even if no DIF line was found.
		/// </summary>
		private static void HandleMitochondrialDNASNP(MtDNA mitochondrialDNA)
		{
			int? firstLevel = aesc.Level;
			MtDNASNP mtdnaSNP = new MtDNASNP();

			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(firstLevel))
				{
					break;
				}

				if (aesc.Level != 3)
				{
					WriteLog("", null);
					continue;
				}

				if (aesc.Tag == "http://www.familysearch.org/specs/dna/v1.0/tags/DIF")
				{
					mtdnaSNP.Difference = aesc.Data;
				}
				else
				{
					WriteLog("", null);
				}
			}

			mitochondrialDNA.SNPs.Add(mtdnaSNP);
		}
	}
}
