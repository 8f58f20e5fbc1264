/*
 * Writes one person's detail records as GEDCOM-style tagged lines, passing an explicit level
 * number to every WriteTag, WriteText and WriteReference call so that child lines nest under their
 * parent tag. It covers biology and DNA data, facts and LDS ordinances ordered by Rank, links to
 * families, dates, source citations and multimedia links. Family links are found by scanning every
 * entry of FamilyMap. Citations are written only when their source exists in _Data's
 * SourceCollection, and their reference ID comes from SourceMap. Multimedia links depend on
 * UniqueObjeBuffer being filled before WriteMultimediaLinks runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
  internal partial class GedcomExport
  {
    private void WriteBiology(Person person)
    {
      // For each of these four values, null is passed when it is Unknown, and otherwise the enum
      // member name is passed.
      WriteText(1, (string)aeii(149388), person.Biology.HairColor != HairColor.Unknown ? person.Biology.HairColor.ToString() : null, 255, false);
      WriteText(1, (string)aeii(149402), person.Biology.LeftEyeColor != EyeColor.Unknown ? person.Biology.LeftEyeColor.ToString() : null, 255, false);
      WriteText(1, (string)aeii(149416), person.Biology.RightEyeColor != EyeColor.Unknown ? person.Biology.RightEyeColor.ToString() : null, 255, false);
      WriteText(1, (string)aeii(149430), person.Biology.BloodGroup != BloodGroup.Unknown ? person.Biology.BloodGroup.ToString() : null, 255, false);

      // Each mtDNA record opens a level-1 tag with its fields at level 2, and each SNP gets its
      // own level-2 tag with the difference at level 3. The record's notes come last at level 2,
      // after all SNPs.
      foreach (MtDNA dna in person.Biology.MtDNA)
      {
        WriteTag(1, (string)aeii(149444));
        WriteText(2, (string)aeii(149460), dna.Name, 255, false);
        WriteText(2, (string)aeii(149474), dna.Description, 255, false);
        WriteText(2, (string)aeii(149488), dna.Haplogroup, 255, false);
        WriteText(2, (string)aeii(149502), dna.FullSequence, 255, false);
        WriteText(2, (string)aeii(149516), dna.ReferenceSample, 255, false);
        foreach (MtDNASNP snp in dna.SNPs)
        {
          WriteTag(2, (string)aeii(149530));
          WriteText(3, (string)aeii(149544), snp.Difference, 255, false);
        }
        WriteNotes(dna.Notes, 2);
      }

      // Y-DNA records use the same nesting as mtDNA, but their SNPs carry RSID, position and
      // genotype, and STR tags follow after all SNP tags.
      foreach (YDNA dna in person.Biology.YDNA)
      {
        WriteTag(1, (string)aeii(149558));
        WriteText(2, (string)aeii(149574), dna.Name, 255, false);
        WriteText(2, (string)aeii(149588), dna.Description, 255, false);
        WriteText(2, (string)aeii(149602), dna.Haplogroup, 255, false);
        foreach (YDNASNP snp in dna.SNPs)
        {
          WriteTag(2, (string)aeii(149616));
          WriteText(3, (string)aeii(149630), snp.RSID, 255, false);
          WriteText(3, (string)aeii(149646), snp.Position, 255, false);
          WriteText(3, (string)aeii(149660), snp.Genotype, 255, false);
        }
        foreach (YDNASTR str in dna.STRs)
        {
          WriteTag(2, (string)aeii(149674));
          WriteText(3, (string)aeii(149688), str.Marker, 255, false);
          WriteText(3, (string)aeii(149702), str.Repeats, 255, false);
        }
        WriteNotes(dna.Notes, 2);
      }

      // Autosomal records add chromosome to each SNP and have no haplogroup, full sequence or
      // reference sample lines.
      foreach (AtDNA dna in person.Biology.AtDNA)
      {
        WriteTag(1, (string)aeii(149716));
        WriteText(2, (string)aeii(149732), dna.Name, 255, false);
        WriteText(2, (string)aeii(149746), dna.Description, 255, false);
        foreach (AtDNASNP snp in dna.SNPs)
        {
          WriteTag(2, (string)aeii(149760));
          WriteText(3, (string)aeii(149774), snp.RSID, 255, false);
          WriteText(3, (string)aeii(149790), snp.Chromosome, 255, false);
          WriteText(3, (string)aeii(149804), snp.Position, 255, false);
          WriteText(3, (string)aeii(149818), snp.Genotype, 255, false);
        }
        foreach (AtDNASTR str in dna.STRs)
        {
          WriteTag(2, (string)aeii(149832));
          WriteText(3, (string)aeii(149846), str.Marker, 255, false);
          WriteText(3, (string)aeii(149860), str.Repeats, 255, false);
        }

        WriteNotes(dna.Notes, 2);
      }
    }

    private void WriteFacts(Person person)
    {
      // Facts whose Tag equals aeii(39584) are left out, and the rest are written in ascending
      // Rank order. OrderBy is stable, so facts with equal Rank keep their collection order.
      foreach (Fact fact in person.Facts.Where(fact => fact.Tag != aeii(39584)).OrderBy<Fact, double>(fact => fact.Rank))
      {
        ExportFact(fact, 1, person, false);
      }
    }


    private void WriteLdsFacts(Person person)
    {
      // LDS facts are not filtered by tag and go through WriteOrdinance instead of ExportFact, in
      // the same Rank order.
      foreach (Fact fact in person.LDSFacts.OrderBy<Fact, double>(fact => fact.Rank))
      {
        WriteOrdinance(fact, 1, person);
      }
    }

    private void WriteChildToFamilyLinks(Person person)
    {
      foreach (Fam family in ((Dictionary<string, Fam>)FamilyMap).Values)
      {
        // When no child key matches, FirstOrDefault returns a default pair whose Value is null.
        // The null check then skips the family, and it also skips a matching key that maps to
        // null.
        KeyValuePair<string, Famc> child = family.Children.FirstOrDefault(pair => pair.Key == person.Id);
        if (child.Value == null)
        {
          continue;
        }
        WriteReference(1, (string)aeii(64042), family.Id);
        // The pedigree line is written only when it differs from the string returned by
        // aeii(48984).
        if (StringNotEquals(child.Value.Pedigree, aeii(48984)))
        {
          WriteText(2, (string)aeii(149874), child.Value.Pedigree, 255, false);
        }
        if (!IsNullOrWhiteSpace(child.Value.Status))
        {
          WriteText(2, (string)aeii(149886), child.Value.Status, 255, false);
        }
        WriteNotes(child.Value.Notes, 2);
      }
    }

    private void WriteSpouseToFamilyLinks(Person person)
    {
      foreach (Fam family in ((Dictionary<string, Fam>)FamilyMap).Values)
      {
        // Null entries in FamilyMap are skipped before their Husband or Wife is read.
        if (family == null)
        {
          continue;
        }
        // The husband and wife checks are independent, so a person matching both roles in one
        // family gets two references, each followed by the notes for that role.
        if (StringEquals(person.Id, family.Husband?.Id))
        {
          WriteReference(1, (string)aeii(64006), family.Id);
          WriteNotes(family.HusbandsNotes, 2);
        }
        if (StringEquals(person.Id, family.Wife?.Id))
        {
          WriteReference(1, (string)aeii(64006), family.Id);
          WriteNotes(family.WifesNotes, 2);
        }
      }
    }

    private void WriteDate(CustomDate date, int level, bool always = true)
    {
      string value = GedcomDateWriter.Write(date);
      string phrase = GedcomDateWriter.FormatDateTimes(date);
      // With the default always = true, both lines are always written. When always is false, a
      // date whose written value starts with aeii(51778) produces no output.
      if (!always && StartsWith(value, aeii(51778)))
      {
        return;
      }
      WriteText(level, (string)aeii(47220), value, 35, false);
      WriteText(level, (string)aeii(149898), phrase, 255, false);
    }

    private void WriteCitations(CitationCollection citations, int level)
    {
      foreach (Citation citation in citations.Citations)
      {
        WriteCitation(citation, level);
      }
    }

    private void WriteCitation(Citation citation, int level)
    {
      // A null citation leaves source null, so the method returns before anything is written.
      string source = citation != null ? citation.Source : null;
      if (IsNullOrEmpty(source))
      {
        return;
      }
      // Citations whose source cannot be found in the data are dropped entirely, so the reference
      // written next always points at an existing source.
      if (((DataCollection)_Data).SourceCollection.Find(citation.Source, null) == null)
      {
        return;
      }
      WriteReference(level, (string)aeii(47906), ((GedcomIdMap)SourceMap).GetId(citation.Source));

      WriteText(level + 1, (string)aeii(51684), citation.Page, 255, false);
      WriteText(level + 1, (string)aeii(22416), citation.Event.ToString(), 255, false);

      // Custom roles are formatted from CustomRole, Blank leaves the empty string, and any other
      // role writes its enum name. The role sits at level + 2, one level below the event line.
      string role = string.Empty;
      CitationRole citationRole = citation.RoleInEvent;
      if (citationRole == CitationRole.Custom)
      {
        role = (string)FormatOne(aeii(44002), citation.CustomRole);
      }
      else if (citationRole != CitationRole.Blank)
      {
        role = citationRole.ToString();
      }
      WriteText(level + 2, (string)aeii(51730), role, 15, false);

      // This tag opens a level + 1 block whose date and text lines nest beneath it at level + 2.
      WriteTag(level + 1, (string)aeii(50902));
      WriteDate(citation.Date, level + 2);
      WriteText(level + 2, (string)aeii(50890), citation.Text, 255, false);

      // Blank quality writes nothing. A Quality value not handled by the switch leaves quality
      // empty, but the line is still written.
      if (citation.Quality != Quality.Blank)
      {
        string quality = string.Empty;
        switch (citation.Quality)
        {
          case Quality.Satisfactory:
            {
              quality = (string)aeii(22328);
              break;
            }
          case Quality.Good:
            {
              quality = (string)aeii(22334);
              break;
            }
          case Quality.Weak:
            {
              quality = (string)aeii(30732);
              break;
            }
          case Quality.Excellent:
            {
              quality = (string)aeii(22340);
              break;
            }
        }
        WriteText(level + 1, (string)aeii(149912), quality, 255, false);
      }

      foreach (CustomTag tag in citation.CustomTags)
      {
        string name = tag.Tag;
        // Only the two tag names checked below are written, and every other custom tag is dropped.
        // They are written one level below the citation.
        if (StringEquals(name, aeii(149212)))
        {
          WriteText(level + 1, (string)aeii(149212), tag.Data, 255, false);
          continue;
        }
        if (StringEquals(name, aeii(149924)))
        {
          WriteText(level + 1, (string)aeii(149924), tag.Data, 255, false);
          continue;
        }
      }
      WriteMultimediaLinks(citation, level + 1);
      WriteNotes(citation.Notes, level + 1);
    }


    private void WriteMultimediaLinks(ObjectWithMultimediaItemBase item, int level)
    {
      // Only packaged files whose Id appears in the item's Multimedia list are considered. The
      // Where query is evaluated lazily by the loop that follows.
      var packagedFiles = ((IEnumerable<PackagedFile>)((DataCollection)_Data).PackagedFileCollection).Where(file => item.Multimedia.Contains(file.Id));
      foreach (PackagedFile packagedFile in packagedFiles)
      {
        // Files with an empty path are skipped because the path is the lookup key into UniqueObjeBuffer.
        if (IsNullOrEmpty(packagedFile.FullyQualifiedPath))
        {
          continue;
        }
        // A file is linked only if it already has an entry in UniqueObjeBuffer. Files without an entry produce
        // no link, so UniqueObjeBuffer has to be filled before this runs.
        if (UniqueObjeBuffer.ContainsKey(packagedFile.FullyQualifiedPath))
        {
          GedcomObje obje = UniqueObjeBuffer[packagedFile.FullyQualifiedPath];
          // The link uses the buffered object's Id, so different items pointing at the same file
          // path share one object reference.
          WriteReference(level, (string)aeii(149052), obje.Id);
        }
      }
    }
  }
}
