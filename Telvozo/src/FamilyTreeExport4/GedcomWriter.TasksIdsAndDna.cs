/*
 * Writes task records, custom identifier lines, DNA test data and a trailer entry as
 * level-numbered lines through the shared AppendLine, WriteEntry, WriteWrappedBlock and
 * WriteFormatted helpers. Task and DNA output is skipped entirely when the cjun flag is false, and
 * WriteCustomIds checks the same flag before writing the record's own unique id. Links to tasks,
 * sources, repositories and people are turned into reference text through the per-kind xref
 * objects. Tag text comes from numbered resource lookups rather than literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppEnvironment;
using Caching;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport4
{
    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// Emits one level-0 record per task, followed by its identifiers and level-1 fields, and
        /// ends each record with a level-1 change date built from LastSaved and its notes.
        /// </summary>
        private void WriteTasks()
        {
            if (!cjun)
            {
                return;
            }

            DataCollection data = dataCollection;
            // An empty task collection returns before anything is written, so no task record
            // appears at all.
            if (!data.TaskCollection.Any())
            {
                return;
            }

            foreach (Task task in data.TaskCollection)
            {
                // The record line's reference text is the task's object id translated through
                // taskXrefs, so the same object id always yields the same reference.
                AppendLine(0, (string)Translate(taskXrefs, GetObjectId(task)), (string)GetResource(53610));
                // Level 0 is passed because WriteCustomIds adds one, which puts the identifiers at
                // level 1 beside the other task fields.
                WriteCustomIds(0, task.CustomIds, (string)GetObjectId(task), true);
                WriteWrappedBlock(1, (string)GetResource(101774), (string)GetTaskDescription(task), 255, false);
                WriteWrappedBlock(1, (string)GetResource(101802), (string)GetTaskTitle(task), 255, false);
                WriteWrappedBlock(1, Localization3.StringTable.cwao(101942), (string)GetTaskComments(task), 255, false);
                WriteWrappedBlock(1, (string)GetResource(101928), (string)GetTaskResults(task), 255, false);
                WriteWrappedBlock(1, (string)GetResource(101886), (string)GetTaskLocation(task), 255, false);
                // The open, review and closed dates are task values converted to strings by
                // ConvertObject before wrapping, not passed as text like the fields above.
                WriteWrappedBlock(1, Localization3.StringTable.cwao(101816), (string)ConvertObject(GetTaskOpenDate(task)), 255, false);
                WriteWrappedBlock(1, (string)GetResource(101830), (string)ConvertObject(GetTaskReviewDate(task)), 255, false);
                WriteWrappedBlock(1, Localization3.StringTable.cwao(101844), (string)ConvertObject(GetTaskClosedDate(task)), 255, false);
                // Status and priority each pass the enum value, the task's custom text and that
                // enum's Custom member to FormatEnumName, which builds the written value.
                WriteWrappedBlock(1, (string)GetResource(101858), FormatEnumName((Enum)GetTaskStatus(task), (string)GetTaskCustomStatus(task), TaskStatus.Custom, null, true, false), 255, false);
                WriteWrappedBlock(1, (string)GetResource(101872), FormatEnumName((Enum)GetTaskPriority(task), (string)GetTaskCustomPriority(task), TaskPriority.Custom, null, true, false), 255, false);
                WriteWrappedBlock(1, (string)GetResource(101900), task.Category, 255, false);
                WriteWrappedBlock(1, (string)GetResource(101914), (string)GetTaskType(task), 255, false);

                // The source link is written only when IsEmptyText rejects the id, so a task
                // without a source gets no source line.
                if (!IsEmptyText(GetTaskSourceId(task)))
                {
                    WriteFormatted(1, Localization3.StringTable.cwao(45892), ((KeyedStringCache)sourceXrefs).GetOrFormat((string)GetTaskSourceId(task)));
                }

                if (!string.IsNullOrEmpty((string)GetTaskRepositoryId(task)))
                {
                    WriteFormatted(1, (string)GetResource(45904), ((KeyedStringCache)repositoryXrefs).GetOrFormat(task.RepositoryId));
                }

                // One person line is written per entry in People, in collection order. Each id
                // goes through the personXrefs cache, and an id listed twice produces two lines.
                if (task.People.Any())
                {
                    foreach (string person in task.People)
                    {
                        WriteFormatted(1, (string)GetResource(45880), ((KeyedStringCache)personXrefs).GetOrFormat(person));
                    }
                }

                WriteChangeDate(1, task.LastSaved, (NoteCollection)GetTaskLastSavedNotes(task));
            }
        }

        /// <summary>
        /// Writes a single level-0 entry with no value.
        /// </summary>
        private void WriteTrailer()
        {
            WriteEntry(0, (string)GetResource(45938));
        }

        /// <summary>
        /// Writes the identifier lines for a record opened at the given level, with every line
        /// placed at least one level deeper. For example, at level 0 a user reference goes on level
        /// 1 and its type on level 2.
        /// </summary>
        private void WriteCustomIds(int level, IEnumerable<CustomUniqueId> ids, string uniqueId = null, bool writeUniqueId = true)
        {
            // The record's own unique id is written first and only when cjun is set, writeUniqueId
            // is true and the id has visible text. It is reformatted by
            // GuidEncoder.ToFormattedString before wrapping.
            if (cjun && writeUniqueId && !string.IsNullOrWhiteSpace(uniqueId))
            {
                WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(46094), AppEnvironment.GuidEncoder.ToFormattedString(uniqueId, true), 255, false);
            }

            foreach (CustomUniqueId id in ids)
            {
                // Blank or whitespace ids are skipped, so an identifier that has only a kind and a
                // type is dropped along with its type.
                if (string.IsNullOrWhiteSpace(id.Id))
                {
                    continue;
                }

                // Each kind maps to its own resource tag, and the fourth argument also differs by
                // kind: 12, 12, 90, 20, then 255. Kinds not listed here write nothing.
                switch (id.Kind)
                {
                    case IdKind.AutomatedRecordId:
                        WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(46084), id.Id, 12, false);
                        break;
                    case IdKind.AncestralFileNumber:
                        WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(98630), id.Id, 12, false);
                        break;
                    case IdKind.PermanentRecordFileNumber:
                        WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(97770), id.Id, 90, false);
                        break;
                    case IdKind.UserReferenceNumber:
                    // User reference numbers and external reference ids share one tag, and only
                    // these kinds add a nested line with the id's Type.
                    case IdKind.ExternalReferenceId:
                        WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(53958), id.Id, 20, false);
                        WriteWrappedBlock(level + 2, Localization3.StringTable.cwao(46938), id.Type, 40, false);
                        break;
                    case IdKind.Uid:
                        WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(46094), id.Id, 255, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes every mtDNA test, then every Y-DNA test, then every atDNA test. Each test is a
        /// level-1 entry with level-2 fields, and its markers are level-2 entries with level-3
        /// values.
        /// </summary>
        private void WriteDnaData(Person person)
        {
            if (!cjun)
            {
                return;
            }

            // Entries start at level 1, so they nest under the level-0 line the caller wrote last.
            foreach (MtDNA test in ((Biology)GetPersonBiology(person)).MtDNA)
            {
                WriteEntry(1, Localization3.StringTable.cwao(101304));
                WriteWrappedBlock(2, (string)GetResource(103516), (string)GetDnaTestName(test), 255, false);
                WriteWrappedBlock(2, (string)GetResource(103502), (string)GetDnaTestDescription(test), 255, false);
                WriteWrappedBlock(2, (string)GetResource(103530), (string)GetMtDnaHaplogroup(test), 255, false);
                WriteWrappedBlock(2, (string)GetResource(103544), (string)GetMtDnaFullSequence(test), 255, false);
                WriteWrappedBlock(2, (string)GetResource(103558), (string)GetMtDnaReferenceSample(test), 255, false);

                // Each SNP becomes its own level-2 entry holding only the Difference value, and it
                // comes before the test's notes.
                foreach (MtDNASNP snp in test.SNPs)
                {
                    WriteEntry(2, (string)GetResource(103572));
                    WriteWrappedBlock(3, Localization3.StringTable.cwao(103586), snp.Difference, 255, false);
                }

                WriteNoteCollection(2, (NoteCollection)GetDnaTestNotes(test));
            }

            // For example, one Y-DNA test with two STR markers gives a level-1 entry, three
            // level-2 fields, two level-2 STR entries each with two level-3 lines, and then the
            // notes.
            foreach (YDNA test in ((Biology)GetPersonBiology(person)).YDNA)
            {
                WriteEntry(1, Localization3.StringTable.cwao(101288));
                WriteWrappedBlock(2, (string)GetResource(103614), (string)GetDnaTestName(test), 255, false);
                WriteWrappedBlock(2, (string)GetResource(103600), test.Description, 255, false);
                WriteWrappedBlock(2, (string)GetResource(103628), test.Haplogroup, 255, false);

                foreach (YDNASNP snp in test.SNPs)
                {
                    WriteEntry(2, (string)GetResource(103642));
                    WriteWrappedBlock(3, (string)GetResource(103698), (string)GetYDnaSnpRsid(snp), 255, false);
                    WriteWrappedBlock(3, (string)GetResource(103714), (string)GetYDnaSnpPosition(snp), 255, false);
                    WriteWrappedBlock(3, (string)GetResource(103728), (string)GetYDnaSnpGenotype(snp), 255, false);
                }

                foreach (YDNASTR marker in test.STRs)
                {
                    WriteEntry(2, (string)GetResource(103656));
                    WriteWrappedBlock(3, (string)GetResource(103670), marker.Marker, 255, false);
                    WriteWrappedBlock(3, (string)GetResource(103684), (string)GetYDnaStrRepeats(marker), 255, false);
                }

                WriteNoteCollection(2, test.Notes);
            }

            // atDNA SNPs carry four values, RSID, chromosome, position and genotype, while Y-DNA
            // SNPs carry three.
            foreach (AtDNA test in ((Biology)GetPersonBiology(person)).AtDNA)
            {
                WriteEntry(1, (string)GetResource(101320));
                WriteWrappedBlock(2, (string)GetResource(103374), (string)GetDnaTestName(test), 255, false);
                WriteWrappedBlock(2, (string)GetResource(103360), (string)GetDnaTestDescription(test), 255, false);

                foreach (AtDNASNP snp in test.SNPs)
                {
                    WriteEntry(2, (string)GetResource(103388));
                    WriteWrappedBlock(3, (string)GetResource(103444), snp.RSID, 255, false);
                    WriteWrappedBlock(3, Localization3.StringTable.cwao(103460), snp.Chromosome, 255, false);
                    WriteWrappedBlock(3, (string)GetResource(103474), (string)GetAtDnaSnpPosition(snp), 255, false);
                    WriteWrappedBlock(3, (string)GetResource(103488), (string)GetAtDnaSnpGenotype(snp), 255, false);
                }

                foreach (AtDNASTR marker in test.STRs)
                {
                    WriteEntry(2, Localization3.StringTable.cwao(103402));
                    WriteWrappedBlock(3, (string)GetResource(103416), (string)GetAtDnaStrMarker(marker), 255, false);
                    WriteWrappedBlock(3, Localization3.StringTable.cwao(103430), (string)GetAtDnaStrRepeats(marker), 255, false);
                }

                // Notes are written after all of the test's markers, still at level 2.
                WriteNoteCollection(2, (NoteCollection)GetDnaTestNotes(test));
            }
        }
    }
}
