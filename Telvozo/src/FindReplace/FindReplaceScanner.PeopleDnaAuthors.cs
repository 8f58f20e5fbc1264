/*
 * Walks a person's records and passes each searchable text field to Match, together with the
 * field's property name, a localized label, the object that owns the field and the person, so that
 * hits collect in the shared items collection. Person scanning covers facts, non-primary names,
 * associations, family links, the story, notes, citations and last-saved data. DNA tests are
 * scanned only when the IncludeBiology option is set. Each DNA overload handles the test's notes
 * first, then its header fields, then every STR or SNP row. Authors are scanned only when
 * IncludeAuthors is set.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace FindReplace
{
    internal abstract partial class FindReplaceScanner
    {
        private static RegexOptions regexOptions;
        /// <summary>
        /// The methods here cast this field straight to FindReplaceOptions, so it must hold one
        /// before any of them run; a null value or a different type makes those casts throw.
        /// </summary>
        private static object Options;
        private static object CachedStateOne;
        private static object CachedStateTwo;
        private static object CurrentState;

        private static void Process(Person p, ref CustomObservableCollection<FindReplaceItem> items)
        {
            foreach (Fact fact in p.EventsFactsList)
            {
                Process(fact, ref items, p);
            }

            // Names
            foreach (Name name in p.NameCollection.Names.Where(x => !x.IsPrimary).ToList())
            {
                // Primary names are filtered out here. ToList takes a snapshot of the filtered
                // names before the loop starts.
                Process(name, ref items);
            }

            foreach (Association association in p.Associations)
            {
                Process(association, ref items, p);
            }

            foreach (FamilySpouseLink familySpouseLink in p.FamilySpouseLinks)
            {
                Process(familySpouseLink, ref items);
            }

            foreach (FamilyChildLink familyChildLink in p.FamilyChildLinks)
            {
                Process(familyChildLink, ref items);
            }

            // The pattern match fails when Story is null or is not a Story, so the story is
            // scanned only when it exists and HasStory is true.
            if (p.Story is Story s && s.HasStory)
            {
                Process(s, ref items, p);
            }

            // The casts choose the INote, ICitation and ILastSaved overloads for the same person
            // object.
            Process((INote)p, ref items, p, null);
            Process((ICitation)p, ref items, p);
            Process((ILastSaved)p, ref items, p);

            // Notes on the biology object and all three DNA test lists are skipped unless this
            // option is on.
            if (((FindReplaceOptions)Options).IncludeBiology)
            {
                Process((INote)p.Biology, ref items, p, null);

                foreach (AtDNA aTDNA in p.Biology.AtDNA)
                {
                    Process(aTDNA, ref items, p);
                }

                foreach (MtDNA mtDNA in p.Biology.MtDNA)
                {
                    Process(mtDNA, ref items, p);
                }

                foreach (YDNA yDNA in p.Biology.YDNA)
                {
                    Process(yDNA, ref items, p);
                }
            }
        }

        private static void Process(YDNA dna, ref CustomObservableCollection<FindReplaceItem> items, Person p)
        {
            Process((INote)dna, ref items, p, null);

            // Each Match call receives the value, its property name, the label, the owning object
            // (here the test itself), the person, and null.
            Match(dna.TestName, ref items, nameof(YDNA.TestName), Resources.PersonDetails_TestName, dna, p, null);
            Match(dna.TestDescription, ref items, nameof(YDNA.TestDescription), Resources.PersonDetails_TestDescription, dna, p, null);
            Match(dna.Haplogroup, ref items, nameof(YDNA.Haplogroup), Resources.PersonDetails_Haplogroup, dna, p, null);

            // STRs:
            foreach (YDNASTR str in dna.STRs)
            {
                // For STR rows, the row object is passed as the owner rather than the test, so a
                // hit points at that specific row.
                Match(str.Marker, ref items, nameof(YDNASTR.Marker), Resources.PersonDetails_Marker, str, p, null);
                Match(str.Repeats, ref items, nameof(YDNASTR.Repeats), Resources.PersonDetails_Repeats, str, p, null);
            }

            // SNPs
            foreach (YDNASNP snp in dna.SNPs)
            {
                Match(snp.RSID, ref items, nameof(YDNASNP.RSID), GetRsidResource(), snp, p, null);
                Match(snp.Position, ref items, nameof(YDNASNP.Position), GetPositionResource(), snp, p, null);
                Match(snp.Genotype, ref items, nameof(YDNASNP.Genotype), GetGenotypeResource(), snp, p, null);
            }
        }

        private static void Process(MtDNA dna, ref CustomObservableCollection<FindReplaceItem> items, Person p)
        {
            Process((INote)dna, ref items, p, null);

            Match(dna.TestName, ref items, nameof(MtDNA.TestName), Resources.PersonDetails_TestName, dna, p, null);
            // MtDNA stores its description in a property named Description, but the shared
            // TestDescription label is still used for it.
            Match(dna.Description, ref items, nameof(MtDNA.Description), Resources.PersonDetails_TestDescription, dna, p, null);
            Match(dna.Haplogroup, ref items, nameof(MtDNA.Haplogroup), Resources.PersonDetails_Haplogroup, dna, p, null);

            foreach (MtDNASNP snp in dna.SNPs)
            {
                Match(snp.Value, ref items, nameof(MtDNASNP.Value), GetValueResource(), snp, p, null);
            }
        }

        private static void Process(AtDNA dna, ref CustomObservableCollection<FindReplaceItem> items, Person p)
        {
            Process((INote)dna, ref items, p, null);

            Match(dna.TestName, ref items, nameof(AtDNA.TestName), Resources.PersonDetails_TestName, dna, p, null);
            Match(dna.TestDescription, ref items, nameof(AtDNA.TestDescription), Resources.PersonDetails_TestDescription, dna, p, null);

            foreach (AtDNASTR str in dna.STRs)
            {
                Match(str.Marker, ref items, nameof(AtDNASTR.Marker), Resources.PersonDetails_Marker, str, p, null);
                Match(str.Repeats, ref items, nameof(AtDNASTR.Repeats), Resources.PersonDetails_Repeats, str, p, null);
            }
            foreach (AtDNASNP snp in dna.SNPs)
            {
                Match(snp.RSID, ref items, nameof(AtDNASNP.RSID), GetRsidResource(), snp, p, null);
                // Unlike the YDNA SNP loop, the autosomal SNP loop also matches the Chromosome
                // field.
                Match(snp.Chromosome, ref items, nameof(AtDNASNP.Chromosome), Resources.PersonDetails_Chromosome, snp, p, null);
                Match(snp.Position, ref items, nameof(AtDNASNP.Position), GetPositionResource(), snp, p, null);
                Match(snp.Genotype, ref items, nameof(AtDNASNP.Genotype), GetGenotypeResource(), snp, p, null);
            }
        }

        private static void Process(Author a, ref CustomObservableCollection<FindReplaceItem> items)
        {
            if (((FindReplaceOptions)Options).IncludeAuthors)
            {
                // An author has no person, so null is passed in that position, and the author
                // itself is the owner for its name, notes, address and last-saved data.
                Match(a.Name, ref items, nameof(Author.Name), GetAuthorsNameResource(), a, null, null);
                Process((INote)a, ref items, a, null);
                Process(a.Address, ref items, a);
                Process((ILastSaved)a, ref items, a);
            }
        }
    }
}
