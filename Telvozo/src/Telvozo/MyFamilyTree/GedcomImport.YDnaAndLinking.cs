/*
 * Turns Y-DNA records from GEDCOM lines into YDNA objects, writes embedded media data out to
 * files, and links imported families into spouse and parent-child relationships. The three Read
 * methods follow one pattern: each keeps the level of the current line in aesc, advances with
 * MoveToNextLine, and stops on aesl, at end of input, or when LevelAtMost(depth) holds. ReadYDna
 * hands YSTR and YSNP lines to the nested readers, which add their result to the YDNA object it
 * passes in. ImportBlobs and LinkFamilies read the shared collections aerr, aero, aesb, aery and
 * aerx, and add to the DataCollection passed as c.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Windows;

using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
	internal partial class GedcomImport
	{
		#region Parsing support

		/// <summary>
		/// d must be a Biology and q is only passed on to ReadNote; the YDNA is added after the
		/// loop ends, so a record with no usable children still adds an empty YDNA.
		/// </summary>
		static void ReadYDna(object d, object q)
		{
			// depth is the level of the line that opened the record; later lines are compared
			// against it to find where the record ends.
			Nullable<int> depth = ((GedcomLine)aesc).Level;
			YDNA y = new YDNA();
			int inLevel = 2;

			// DNA
			while (HasMoreLines())
			{
				if (aesl)
					break;

				MoveToNextLine();
				if (LevelAtMost(depth))
					break;

				// Lines not at the expected child level are passed to WriteLog and no tag is read from
				// them.
				if (((GedcomLine)aesc).Level != inLevel)
				{
					WriteLog("", null);
					continue;
				}

				string tag = ((GedcomLine)aesc).Tag;

				// A tag that appears twice overwrites the earlier value, so the last one wins.
				if (tag == "YHG") y.Haplogroup = ((GedcomLine)aesc).Data;
				else if (tag == "YDN") y.Description = ((GedcomLine)aesc).Data;
				else if (tag == "YND") y.Name = ((GedcomLine)aesc).Data;
				else if (tag == "YSTR") ReadYDnaStr(y);
				else if (tag == "YSNP") ReadYDnaSnp(y);
				else if (tag == aevm(48728)) ReadNote(q, y);
				else WriteLog("", null);
			}

			((Biology)d).YDNA.Add(y);
		}

		/// <summary>
		/// Reads the level-3 MARKER and REPEATS children of a YSTR line into one YDNASTR and adds
		/// it to the YDNA passed as d; any other tag or level is logged.
		/// </summary>
		static void ReadYDnaStr(object d)
		{
			Nullable<int> depth = ((GedcomLine)aesc).Level;
			YDNASTR s = new YDNASTR();
			int inLevel = 3;

			while (HasMoreLines())
			{
				if (aesl)
					break;

				MoveToNextLine();
				if (LevelAtMost(depth))
					break;

				if (((GedcomLine)aesc).Level != inLevel)
				{
					WriteLog("", null);
					continue;
				}

				string tag = ((GedcomLine)aesc).Tag;

				if (tag == "MARKER") s.Marker = ((GedcomLine)aesc).Data;
				else if (tag == "REPEATS") s.Repeats = ((GedcomLine)aesc).Data;
				else WriteLog("", null);
			}

			((YDNA)d).STRs.Add(s);
		}

		/// <summary>
		/// Reads the level-3 RSID, POSITION and GENOTYPE children of a YSNP line into one YDNASNP
		/// for the YDNA passed as d; any other tag or level is logged.
		/// </summary>
		static void ReadYDnaSnp(object d)
		{
			Nullable<int> depth = ((GedcomLine)aesc).Level;
			YDNASNP s = new YDNASNP();
			int inLevel = 3;

			while (HasMoreLines())
			{
				if (aesl)
					break;

				MoveToNextLine();
				if (LevelAtMost(depth))
					break;

				if (((GedcomLine)aesc).Level != inLevel)
				{
					WriteLog("", null);
					continue;
				}

				string tag = ((GedcomLine)aesc).Tag;

				if (tag == "RSID") s.RSID = ((GedcomLine)aesc).Data;
				else if (tag == "POSITION") s.Position = ((GedcomLine)aesc).Data;
				else if (tag == "GENOTYPE") s.Genotype = ((GedcomLine)aesc).Data;
				else WriteLog("", null);
			}

			((YDNA)d).SNPs.Add(s);
		}

		#endregion

		static void ImportBlobs(object c)
		{
			// Entries are split by whether GetLinkedObject is empty: the empty ones start a chain,
			// and the others may be appended to it.
			IEnumerable<GedcomObje> oldObjes = aerr.Where(p0 => string.IsNullOrEmpty(p0.Value.GetLinkedObject())).Select(p0 => p0.Value);
			List<GedcomObje> newObjes = aerr.Where(p0 => !string.IsNullOrEmpty(p0.Value.GetLinkedObject())).Select(p0 => p0.Value).ToList();

			foreach (GedcomObje o in oldObjes)
			{
				string nextId = o.Id;
				GedcomObje newObje;

				do
				{
					// FirstOrDefault takes the first entry in list order whose Id sorts ordinally
					// after nextId, and that entry's Path goes in front. Example: old O1 has path
					// c, and the list holds O2 (path b), then O3 (path a). The first pass gives
					// bc, the second gives abc, and nothing sorts after O3.
					newObje = newObjes.FirstOrDefault(p1 => string.CompareOrdinal(p1.Id, nextId) > 0);
					if (newObje != null)
					{
						o.Path = newObje.Path + o.Path;
						nextId = newObje.Id;
					}
				}
				while (newObjes.Any(p2 => string.CompareOrdinal(p2.Id, nextId) > 0));

				GedcomObje target = o;
				// newObje is null only when no entry sorts after o.Id; otherwise the last match
				// takes the joined data and is imported in o's place.
				if (!string.IsNullOrEmpty(newObje?.Id))
				{
					target = newObje;
					target.Path = o.Path;
				}

				string fn = IOHelper.Combine(FoldersManager.InstanceDirectory, "Multimedia", true) + "BLOBs" + target.SourceType;
				// When the write fails, the object is logged and skipped, and no media is added.
				if (!GedcomBlob.WriteToFile(target.Path, fn))
				{
					WriteLog(Resources.Gedcom_InvalidBLOBDetected, target.GetImportId());
					continue;
				}

				target.Path = fn;
				HandleMediaObject((DataCollection)c, null, (GedcomObje)target);
			}
		}

		static void LinkFamilies(object c)
		{
			foreach (Fam u in aesb)
			{
				// An empty or unknown husband reference gives null; the ?? keeps ContainsKey from
				// ever receiving null.
				Person h = (!aero.ContainsKey(u.Husband ?? string.Empty))
					|| string.IsNullOrEmpty(u.Husband) ? null : ((DataCollection)c).PeopleCollection.Find(aero[u.Husband]);
				Person w = (!aero.ContainsKey(u.Wife ?? string.Empty))
					|| string.IsNullOrEmpty(u.Wife) ? null : ((DataCollection)c).PeopleCollection.Find(aero[u.Wife]);

				// A missing spouse is replaced by an empty placeholder of the matching gender only
				// when HasData(u) holds.
				if (h == null && HasData(u))
				{
					h = new Person(string.Empty, string.Empty);
					h.Biology.Gender = Gender.Male;
					((DataCollection)c).PeopleCollection.Add(h);
				}

				if (w == null && HasData(u))
				{
					w = new Person(string.Empty, string.Empty);
					w.Biology.Gender = Gender.Female;
					((DataCollection)c).PeopleCollection.Add(w);
				}

				if (h != null && w != null)
				{
					// The facts decide the modifier, checked in this order. No facts gives
					// Unmarried. DIV or SEPA gives Divorced, ahead of ANUL or DIVF. Facts that are
					// all ENGA give Engaged. Otherwise IsFormer decides. Example: MARR plus DIV
					// gives Divorced even when IsFormer is false.
					SpouseModifier sm = u.IsFormer ? SpouseModifier.Former : SpouseModifier.Current;

					if (!u.Facts.Any())
						sm = SpouseModifier.Unmarried;
					else if (u.Facts.Any(f1 => f1.Tag == "DIV" || f1.Tag == "SEPA"))
						sm = SpouseModifier.Divorced;
					else if (u.Facts.Any(f1 => f1.Tag == "ANUL" || f1.Tag == "DIVF"))
						sm = SpouseModifier.Annulled;
					else if (u.Facts.All(f1 => f1.Tag == "ENGA"))
						sm = SpouseModifier.Engaged;

					// The relationship is imported once in each direction, with the first person's
					// side named by the last argument.
					ImportSpouseRelationship(h, w, u, c, sm, "MALE");
					ImportSpouseRelationship(w, h, u, c, sm, "FEMALE");
				}

				foreach (Famc c2 in u.Children)
				{
					if (aero.ContainsKey(c2.Child))
					{
						var i = ((DataCollection)c).PeopleCollection.Find(aero[c2.Child]);
						if (i != null)
						{
							// Each aery key that ends with the family reference points to a child
							// fact with the Id "F" plus the key from its fourth character on; for
							// example, ABCX7 gives FCX7. Matched facts get both parent Ids, with
							// null for a missing parent.
							foreach (var j in aery.Where(p0 => p0.Key.EndsWith(u.Reference)))
							{
								Fact k = i.AllIndividualFacts.FirstOrDefault(p1 => p1.Id == ("F" + j.Key.Substring(3)));
								if (k != null)
								{
									k.ParentId = h?.Id;
									k.OtherParentId = w?.Id;
								}
							}

							string fid = u.Reference;
							string iid = i.Id;
							// Per-child link data is keyed by child Id followed by family
							// reference; when it is absent, the notes are empty and the status and
							// pedigree are empty strings.
							Famc r = aerx.ContainsKey(iid + fid) ? aerx[iid + fid] : null;
							NoteCollection n = r != null ? r.Notes : new NoteCollection();
							string r2 = r?.Status ?? string.Empty;
							string r3 = r?.Pedigree ?? string.Empty;
							bool r1s1 = aery.ContainsKey(iid + "ADOP" + fid) || c2.IsAdopted || r3 == "ADOPT";
							bool r1s2 = aery.ContainsKey(iid + "BIRT" + fid) || r3 == "BIRTH";
							bool r1s3 = r3 == "Guardian";
							bool r1s4 = aery.ContainsKey(iid + "FOST" + fid) || r3 == "Foster";
							ParentChildModifier r1s, r1w;
							// Adoption is checked before birth, guardian and foster, so a child
							// marked both adopted and born counts as adopted. AdoptedBy values
							// other than MALE or FEMALE, including the BOTH default, make both
							// sides Adopted.
							if (r1s1)
							{
								var r4 = (aery.ContainsKey(iid + "ADOP" + fid)) ? aery[iid + "ADOP" + fid].AdoptedBy : "BOTH";
								if (r4 == "MALE") { r1s = ParentChildModifier.Natural; r1w = ParentChildModifier.Adopted; }
								else if (r4 == "FEMALE") { r1s = ParentChildModifier.Adopted; r1w = ParentChildModifier.Natural; }
								else { r1s = ParentChildModifier.Adopted; r1w = ParentChildModifier.Adopted; }
							}
							else if (r1s2)
							{
								r1s = ParentChildModifier.Natural;
								r1w = ParentChildModifier.Natural;
							}
							else if (r1s3)
							{
								r1s = ParentChildModifier.Guardian;
								r1w = ParentChildModifier.Guardian;
							}
							else if (r1s4)
							{
								r1s = ParentChildModifier.Foster;
								r1w = ParentChildModifier.Foster;
							}
							else
							{
								// With no marker, each side is parsed separately from the Famc
								// relation texts.
								r1w = ParseParentChildModifier(c2.RelationToMother);
								r1s = ParseParentChildModifier(c2.RelationToFather);
							}

							// The comparison is case-sensitive, and any unmatched text, including
							// empty, stays Blank.
							ParentChildStatus r5 = ParentChildStatus.Blank;
							if (r2 == "challenged") r5 = ParentChildStatus.Challenged;
							else if (r2 == "disproven") r5 = ParentChildStatus.Disproven;
							else if (r2 == "proven") r5 = ParentChildStatus.Proven;

							// Only parents that are present get a relationship, each with the same
							// status and notes.
							if (w != null)
								AddParentChildRelationship(w, i, r1s, u, r5, n);

							if (h != null)
								AddParentChildRelationship(h, i, r1w, u, r5, n);
						}
					}
				}
			}
		}

		/// <summary>
		/// Null input, and any text that is not an exact case-sensitive match, returns Natural, the
		/// same result as BIRTH.
		/// </summary>
		static ParentChildModifier ParseParentChildModifier(object v)
		{
			string s = (string)(v != null ? Trim(v) : null);
			if (s == "BIRTH") return ParentChildModifier.Natural;
			else if (s == "ADOPT") return ParentChildModifier.Adopted;
			else if (s == "Guardian") return ParentChildModifier.Guardian;
			else if (s == "Foster") return ParentChildModifier.Foster;

			return ParentChildModifier.Natural;
		}
	}
}
