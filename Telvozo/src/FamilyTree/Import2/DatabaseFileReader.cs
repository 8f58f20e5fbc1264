/*
 * Loads a set of three sibling files that share a base name into static dictionaries, imports
 * them, and then empties that shared state. TryLoadFiles builds the three paths from the given
 * path and checks that each can be opened. It then stores the target object and encoding, reads
 * the files, and imports them through ImportAll. TryPrepareFiles builds the same paths and scans
 * them, keeping the given list in a static field only for the duration of the call. Both methods
 * report any exception and return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows;

namespace FamilyTree.Import2
{
    partial class DatabaseFileReader
    {
        /// <summary>
        /// These dictionaries are static and shared across calls, so at the end of each
        /// TryLoadFiles call every one is either cleared directly or passed to a matching Clear
        /// method.
        /// </summary>
        private static Dictionary<int?, PersonRecord> PersonRecords;

        private static Dictionary<int?, LinkRecord> LinkRecords;

        private static Dictionary<int?, FamilyRecord> FamiliesById;

        private static Dictionary<int?, ResidenceRecord> ResidenceRecords;

        private static Dictionary<int?, AddressRecord> AddressRecords;

        private static Dictionary<int?, CitationRecord> LinksById;

        private static Dictionary<int?, EventRecord> ReferencesById;

        private static Dictionary<int?, DatedEventRecord> DatedEventsById;

        private static Dictionary<int?, ErrorBuffer> ResidencesById;

        private static Dictionary<int?, TitleRecord> TitlesById;

        private static Dictionary<int?, MilitaryRecord> MilitaryById;

        private static Dictionary<int?, DiagnosisPeriod> MedicalById;

        private static Dictionary<int, string> TextById;

        /// <summary>
        /// Holds the second argument of TryLoadFiles while a load runs; it is reset to null in the
        /// finally block.
        /// </summary>
        private static object dataCollection;

        private static List<string> pendingPaths;

        /// <summary>
        /// Holds either the caller's encoding or SyncRoot when no encoding is passed.
        /// </summary>
        private static object TextEncoding;

        private static readonly object SyncRoot;

        internal static object Instance;

        public static bool TryLoadFiles(object a, object b, Encoding c = null)
        {
            try
            {
                string d = (string)GetDirectoryName(a);

                // A null directory becomes an exception, which the catch block reports before
                // returning false.
                if (d == null)
                {
                    throw new DirectoryNotFoundException();
                }

                string e = (string)GetFileNameWithoutExtension(a);

                // The three paths share the directory and base name of the input and differ only
                // by the suffix looked up from each text id.
                string[] k = new string[]
                    {
                    (string)CombinePaths(d, ConcatStrings(e, LookupText(182784))),
                    (string)CombinePaths(d, ConcatStrings(e, LookupText(182796))),
                    Path.Combine(d, (string)ConcatStrings(e, LookupText(182808)))
                    };

                // All three files are checked before any static state is set, so if one is
                // unavailable the load stops before anything is read.
                foreach (string path in k)
                {
                    if (!IsOpenableFile(path))
                    {
                        throw new Telvozo.MyFamilyTree.OneDriveFileNotAvailableException();
                    }
                }

                dataCollection = b;

                TextEncoding = c ?? SyncRoot;

                // The files are read from the last path in the array to the first, and the import
                // runs only after all three have been read.
                RunLoadExtendedRecords(k[2]);

                RunLoadRecords(k[1]);

                RunParseFile(k[0]);

                // ImportAll runs ImportPeople and then RunImportFamilies, so people are imported only
                // after all three files have loaded, and true is returned only if that import did
                // not throw.
                ImportAll();

                return true;
            }
            catch (Exception exception)
            {
                ErrorReporting.ReportingService.SubmitLog(exception, true, null, null, null, null);

                return false;
            }
            finally
            {
                // This block runs on both success and failure, so no records carry over into the
                // next call.
                ClearPersons(PersonRecords);

                ClearNotes(LinkRecords);

                FamiliesById.Clear();

                ClearSources(ResidenceRecords);

                ClearEvents(AddressRecords);

                FamiliesById.Clear();

                LinksById.Clear();

                ClearReferences(ReferencesById);

                ClearDatedEvents(DatedEventsById);

                ResidencesById.Clear();

                ClearTitles(TitlesById);

                ClearMilitary(MilitaryById);

                MedicalById.Clear();

                ClearText(TextById);

                dataCollection = null;
            }
        }

        public static bool TryPrepareFiles(object a, List<string> b, Encoding c = null)
        {
            try
            {
                string d = Path.GetDirectoryName((string)a);

                // Unlike TryLoadFiles, a null directory here returns false directly without
                // reporting anything.
                if (d == null)
                {
                    return false;
                }

                string e = Path.GetFileNameWithoutExtension((string)a);

                // These use the same text ids as TryLoadFiles, so both methods work on the same
                // three files.
                string[] g = new string[]
                    {
                    Path.Combine(d, e + Localization3.StringTable.GetString(182784)),
                    Path.Combine(d, e + Localization3.StringTable.GetString(182796)),
                    Path.Combine(d, e + Localization3.StringTable.GetString(182808))
                    };

                pendingPaths = b;

                TextEncoding = c ?? SyncRoot;

                // These files are scanned in array order, with no availability check beforehand.
                ScanRecordsFile(g[0]);

                ScanSectionsFile(g[1]);

                ScanDataFile(g[2]);

                return true;
            }
            catch (Exception exception)
            {
                ErrorReporting.ReportingService.SubmitLog(exception, true, null, null, null, null);
                return false;
            }
            finally
            {
                // The list reference is dropped even when scanning throws.
                pendingPaths = null;
            }
        }

        private static void ImportAll()
        {
            ImportPeople();
            
            RunImportFamilies();
        }
    }
}
