/*
 * Helpers for one part of the writer. It picks a media format code for a packaged file and writes
 * a family's child and spouse lines. For a spouse link it also writes the link's facts, status,
 * authors, privacy, notes, citations and multimedia. It builds one display name string from many
 * name parts and writes at most three non-blank lines of multi-line text. The rest are thin static
 * accessors: they cast an object argument to a concrete type and read a property, read export
 * settings, or hand off to file deletion helpers. Person and author ids are mapped to output
 * references through the personXrefs and authorXrefs caches by Translate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvozo.MyFamilyTree;

using StringExtensions;
using Localization3;
using FileIo;
using Caching;
using PackagedFileHelpers;
using FamilyTree.Relations;


namespace FamilyTreeExport4
{

    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// Starts from a default resource value and overrides it by source. A resolved file uses
        /// its own FileExtension, and unresolved video or photo files use fixed resource values.
        /// Any other file uses the extension of its ResolveInfo. With useFileExtension the chosen
        /// value is only lowercased. Without it, the value is mapped through fixed resource lists:
        /// five values keep their own lowercased form, two groups of two each collapse to one code,
        /// and anything else yields an empty string.
        /// </summary>
        internal static string GetMediaFormatCode(object packagedFile, bool useFileExtension)
        {
            string format = (string)GetResource(277310);
            if (IsFileResolved(packagedFile))
            {
                format = (string)IndexOfText(((PackagedFile)packagedFile).FileExtension, GetResource(9712), string.Empty, StringComparison.Ordinal);
            }
            else if (PackagedFileUtil.IsVideoFile(GetPackagedFileResolveInfo(packagedFile)))
            {
                format = (string)GetResource(277330);
            }
            else if (PackagedFileUtil.IsPhotoFile(GetPackagedFileResolveInfo(packagedFile)))
            {
                format = (string)GetResource(277344);
            }
            else
            {
                // Any exception thrown by the cast or the extension lookup is swallowed, and
                // format keeps the default from the first line. The assignment runs only after
                // both calls succeed.
                try
                {
                    // A null ResolveInfo is treated as an empty path rather than passed on.
                    string resolveInfo = ((PackagedFile)packagedFile).ResolveInfo ?? string.Empty;
                    format = StringHelpers.ReplaceWith((string)GetPathExtension(resolveInfo), (string)GetResource(9712), string.Empty, StringComparison.Ordinal);
                }
                catch
                {
                }
            }

            if (useFileExtension)
            {
                // Applies to every branch above, including the fixed video and photo values.
                return (string)ToLowerInvariantText(format);
            }

            // Comparisons use an uppercased copy. When one of the first five values matches, the
            // original format is returned in lowercase.
            string upperFormat = (string)ToUpperInvariantText(format);
            if (upperFormat == (string)GetResource(217128)
                || upperFormat == (string)GetResource(277384)
                || upperFormat == (string)GetResource(277354)
                || upperFormat == (string)GetResource(277374)
                || upperFormat == (string)GetResource(277364))
            {
                return format.ToLowerInvariant();
            }
            if (upperFormat == (string)GetResource(277428) || upperFormat == (string)GetResource(277416))
            {
                return (string)GetResource(156048);
            }
            if (upperFormat == (string)GetResource(277406) || upperFormat == (string)GetResource(277394))
            {
                return (string)GetResource(156038);
            }
            // An unmatched value yields an empty string, not the default from the top of the
            // method.
            return string.Empty;
        }

        /// <summary>
        /// Writes one level-1 line per child id, in the order GetChildIds returns them, with each
        /// id mapped through personXrefs.
        /// </summary>
        private void WriteChildLinks(GedcomWriter.FamilyLink a)
        {
            foreach (var id in a.GetChildIds())
            {
                WriteFormatted(1, (string)GetResource(44630), (string)Translate(personXrefs, id));
            }
        }

        /// <summary>
        /// Husband and wife reference lines are written whenever that partner exists. Everything
        /// after them is written only when all of these hold: both partners exist, each one lists
        /// the other among GetPeopleByRelationKind1, and a.Relationship is non-null. filter.Spouse
        /// is read from the link before those checks.
        /// </summary>
        private void WriteSpouseRecord(GedcomWriter.FamilyLink a)
        {
            SpouseFilter filter = new SpouseFilter();
            Person wife = (Person)GetFamilyLinkWife(a);
            Person husband = (Person)GetFamilyLinkHusband(a);
            filter.Spouse = (SpouseLink)GetFamilyLinkRelationship(a);

            if (husband != null)
            {
                WriteFormatted(1, (string)GetResource(43658), (string)Translate(personXrefs, GetObjectId(husband)));
            }
            if (wife != null)
            {
                WriteFormatted(1, (string)GetResource(43646), (string)Translate(personXrefs, GetObjectId(wife)));
            }
            // A family with one partner stops here after writing just that partner's reference
            // line.
            if (husband == null || wife == null)
            {
                return;
            }
            // Both directions are checked, so a relation recorded on only one person's side writes
            // no facts or status.
            if (!RelationExtensions.GetPeopleByRelationKind1(husband).Contains(wife))
            {
                return;
            }
            if (!RelationExtensions.GetPeopleByRelationKind1(wife).Contains(husband))
            {
                return;
            }
            if (a.Relationship == null)
            {
                return;
            }

            // Keeps the link's facts that pass filter.IsNotSpouse and sorts them by the double key
            // from GetFirstDateOrMax. OrderBy is stable, so facts with equal keys keep their
            // source order. ToList materializes the result once before writing.
            List<Fact> facts = ((IEnumerable<Fact>)GetSpouseLinkFacts(filter.Spouse))
                .Where(filter.IsNotSpouse)
                .OrderBy<Fact, double>(DelegateCache.DelegateHost.GetFirstDateOrMax)
                .ToList();
            // Each fact makes three level-1 calls in turn: first with the husband and wife as
            // context, then the fact alone, then its details.
            foreach (Fact fact in facts)
            {
                WriteFact(1, fact, husband, wife, false);
                WriteFact(1, fact);
                WriteFactDetails(1, fact);
            }

            // Each listed status writes its own resource text under the same tag, wrapped at width
            // 255. A status not listed here writes nothing.
            switch (GetSpouseLinkRelationshipStatus(filter.Spouse))
            {
                case SpouseRelationshipStatus.Engaged:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277564), 255, false);
                    break;
                case SpouseRelationshipStatus.Current:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277504), 255, false);
                    break;
                case SpouseRelationshipStatus.Separated:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277582), 255, false);
                    break;
                case SpouseRelationshipStatus.DivorceFiled:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277458), 255, false);
                    break;
                case SpouseRelationshipStatus.Deceased:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(39942), 255, false);
                    break;
                case SpouseRelationshipStatus.Former:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277488), 255, false);
                    break;
                case SpouseRelationshipStatus.Divorced:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277438), 255, false);
                    break;
                case SpouseRelationshipStatus.Annulled:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277522), 255, false);
                    break;
                case SpouseRelationshipStatus.Dissolved:
                    WriteWrappedBlock(1, (string)GetResource(96438), (string)GetResource(277542), 255, false);
                    break;
            }

            // One line per author in Authors order, with each author key mapped through
            // authorXrefs.
            foreach (string author in filter.Spouse.Authors)
            {
                WriteFormatted(1, (string)GetResource(45974), (string)Translate(authorXrefs, author));
            }

            // Privacy, notes, citations and multimedia always follow the status and author lines,
            // in this fixed order.
            WritePrivacy(1, (Privacy)GetSpouseLinkPrivacy(filter.Spouse));
            WriteNoteCollection(1, (NoteCollection)GetRelationshipLinkNotes(filter.Spouse));
            WriteCitations(1, (CitationCollection)GetSpouseLinkCitations(filter.Spouse));
            WriteMultimediaLinks(1, filter.Spouse.Multimedia);
        }

        private bool IsExcludedName(string a)
        {
            return ExcludedNames.Contains(a);
        }

        /// <summary>
        /// Collects nine name parts into three groups. Forenames are prefix, given names, nickname
        /// and call name. Surnames are patronymic, matronymic, surname prefix and surname. The
        /// suffix stands alone. Nickname and call name go through the sanitizing step, and the rest
        /// through the null-keeping conversion. The three group strings fill a resource format
        /// string under the invariant culture, and FormatName post-processes the result.
        /// </summary>
        internal static string BuildFullName(object name)
        {
            string prefix = ToNullableString(GetNamePrefix(name));
            string givenNames = (string)RunToNullableString(((Name)name).Names);
            string nickname = (string)RunSanitizeValue(GetNameNickname(name));
            string callName = (string)RunSanitizeValue(((Name)name).CallName);
            string surnamePrefix = ToNullableString(((Name)name).SurnamePrefix);
            string patronymic = (string)RunToNullableString(GetNamePatronymic(name));
            string matronymic = (string)RunToNullableString(GetNameMatronymic(name));
            string surname = (string)RunToNullableString(((Name)name).Surname);
            string suffix = (string)RunToNullableString(GetNameSuffix(name));

            string forenames = JoinNonEmpty(new string[] { prefix, givenNames, nickname, callName });
            string surnames = (string)RunJoinNonEmpty(new string[] { patronymic, matronymic, surnamePrefix, surname });
            // The suffix is joined on its own so that it gets the same blank handling as the other
            // two groups.
            string suffixes = JoinNonEmpty(new string[] { suffix });
            return (string)FormatName(FormatTextFiveArgs(GetInvariantCulture(), GetResource(277604), forenames, surnames, suffixes));
        }

        /// <summary>
        /// Joins with the separator from resource 19724 through StringHelpers.JoinNonBlankValues.
        /// The argument must be a string array, or the cast throws.
        /// </summary>
        internal static string JoinNonEmpty(object a)
        {
            return StringHelpers.JoinNonBlankValues((string)GetResource(19724), (string[])a);
        }

        /// <summary>
        /// Null stays null instead of becoming empty. Any other value has the resource 54246 text
        /// removed through ReplaceFirstText.
        /// </summary>
        internal static string ToNullableString(object a)
        {
            if (a == null)
            {
                return null;
            }
            return (string)ReplaceFirstText(a, GetResource(54246), string.Empty);
        }

        /// <summary>
        /// Null, empty or whitespace input returns an empty string. Other input has two resource
        /// texts removed and is then placed into the resource 277634 format under the invariant
        /// culture. The argument must be a string, or the cast throws.
        /// </summary>
        internal static string SanitizeValue(object a)
        {
            if (!string.IsNullOrWhiteSpace((string)a))
            {
                return (string)FormatText2(GetInvariantCulture(), GetResource(277634), ((string)ReplaceSecondText(a, GetResource(54246), string.Empty)).Replace((string)GetResource(22276), string.Empty));
            }
            return string.Empty;
        }

        /// <summary>
        /// Parameter a is the text, b the tag, c the wrap width and d the level, in the same order
        /// WriteWrappedBlock takes them. The text is split on '\n' only, so a '\r' from CRLF text
        /// stays at the end of each part.
        /// </summary>
        private void WriteMultiline(string a, string b, int c, int d)
        {
            if (IsBlankText(a))
            {
                return;
            }
            string[] parts = (string[])SplitByChars(a, new char[] { '\n' });
            int written = 0;
            for (int i = 0; i < parts.Length; ++i)
            {
                string part = parts[i];
                // Checked before writing, so at most three parts are written. Blank parts are
                // skipped and don't count. Example: "a\n\nb\nc\nd" writes a, b and c, and d is
                // dropped.
                if (written >= 3)
                {
                    return;
                }
                if (!IsBlankText(part))
                {
                    WriteWrappedBlock(d, b, part, c, false);
                    written++;
                }
            }
        }

        /// <summary>
        /// Any length other than 1 returns true, including empty. A single character returns false
        /// when it is whitespace or U+200D, the zero-width joiner. So "x" gives true and " " gives
        /// false.
        /// </summary>
        internal static bool HasNoLeadingJoiner(object a)
        {
            if (GetStringLength(a) != 1)
            {
                return true;
            }
            if (IsWhiteSpaceChar(GetCharAt(a, 0)))
            {
                return false;
            }
            return GetCharAt(a, 0) != '\u200D';
        }

        /// <summary>
        /// Returns the application's default settings object. The Should* accessors below cast
        /// their argument to that settings type, so they expect this result.
        /// </summary>
        internal static object GetSettings()
        {
            return Telvozo.MyFamilyTree.Properties.Settings.Default;
        }

        internal static bool ShouldUseXSexValue(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseXSexValue;
        }

        internal static bool ShouldUseLongMultimediaLines(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseLongLineValuesForMultimediaFileReference;
        }

        internal static bool ShouldUseFileExtensionsForMultimedia(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseFileExtensionsForMultimediaFormat;
        }

        internal static bool ShouldUseEvenLineValue(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseEvenLineValue;
        }

        internal static bool ShouldUseResiLineValue(object a)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)a).GedcomExport_UseResiLineValue;
        }

        /// <summary>
        /// Uses Path.GetFileNameWithoutExtension: "dir/photo.jpg" gives "photo", and null gives
        /// null.
        /// </summary>
        internal static object GetBaseFileName(object a)
        {
            return (object)Path.GetFileNameWithoutExtension((string)a);
        }

        internal static void CloseWriter(object a)
        {
            ((TextWriter)a).Close();
        }

        internal static void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }

        /// <summary>
        /// Deletes a whole directory tree.
        /// </summary>
        internal static void DeleteDirectoryTree(object a)
        {
            FileHelpers.DeleteDirectoryRecursive(a);
        }

        /// <summary>
        /// Deletes files recursively under the given path through FileHelpers.
        /// </summary>
        internal static void ReleaseResource(object a)
        {
            FileHelpers.DeleteFilesRecursively(a);
        }

        /// <summary>
        /// Deletes a single file through FileHelpers.DeleteFileIfNotBlank.
        /// </summary>
        internal static void DetachResource(object a)
        {
            FileHelpers.DeleteFileIfNotBlank(a);
        }

        internal static bool HasNoInstance()
        {
            return Instance == null;
        }

        /// <summary>
        /// Returns null when no instance is set, so callers can test with HasNoInstance first.
        /// </summary>
        internal static GedcomWriter GetInstance()
        {
            return (GedcomWriter)Instance;
        }
        internal static object GetObjectId(object a)
        {
            return (object)((ObjectBase)a).Id;
        }

        /// <summary>
        /// Looks up string key b in the KeyedStringCache a through GetOrFormat. The record writers
        /// use it to turn person and author ids into references.
        /// </summary>
        internal static object Translate(object a, object b)
        {
            return (object)((KeyedStringCache)a).GetOrFormat((string)b);
        }

        internal static bool MoveNextItem(object a)
        {
            return ((System.Collections.IEnumerator)a).MoveNext();
        }

        internal static bool GetIsTranslation(object a)
        {
            return ((PackagedFile)a).IsTranslation;
        }

        internal static bool IsFileResolved(object a)
        {
            return ((PackagedFile)a).IsResolved;
        }

        internal static object GetFileName(object a)
        {
            return (object)((PackagedFile)a).FileName;
        }

        internal static void BuildIndex(object a, object b)
        {
            ((FamilyIndex)a).Build((DataCollection)b);
        }

        /// <summary>
        /// All resource text in this class comes from StringTable.GetString by integer id.
        /// </summary>
        internal static object GetResource(int a)
        {
            return StringTable.GetString(a);
        }

        internal static object GetAssemblyName(object a)
        {
            return (object)((System.Reflection.Assembly)a).GetName();
        }

        internal static object GetNameVersion(object a)
        {
            return (object)((System.Reflection.AssemblyName)a).Version;
        }

        internal static object GetInvariantCulture()
        {
            return (object)System.Globalization.CultureInfo.InvariantCulture;
        }

        internal static int GetVersionMajor(object a)
        {
            return ((System.Version)a).Major;
        }

        /// <summary>
        /// System.Version reports Build and Revision as -1 when the version was created without
        /// them.
        /// </summary>
        internal static int GetVersionBuild(object a)
        {
            return ((System.Version)a).Build;
        }

        internal static int GetVersionRevision(object a)
        {
            return ((System.Version)a).Revision;
        }

        /// <summary>
        /// The argument c is passed as the params array of String.Format, so it must be an object[]
        /// or the cast throws.
        /// </summary>
        internal static object FormatText(object a, object b, object c)
        {
            return System.String.Format((System.IFormatProvider)a, (string)b, (object[])c);
        }

        internal static object GetAuthorCollection(object a)
        {
            return (object)((DataCollection)a).AuthorCollection;
        }

        internal static object GetPrimaryAuthor(object a)
        {
            return (object)((AuthorCollection)a).PrimaryAuthor;
        }

        internal static object GetFamilyProperties(object a)
        {
            return (object)((DataCollection)a).FamilyProperties;
        }

        /// <summary>
        /// Local time, not UTC.
        /// </summary>
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        internal static object GetPathFileName(object a)
        {
            return (object)Path.GetFileName((string)a);
        }

        internal static object GetCopyright(object a)
        {
            return (object)((FamilyProperties)a).Copyright;
        }

        internal static object GetComment(object a)
        {
            return (object)((FamilyProperties)a).Comment;
        }

        internal static object GetPlaceFormat(object a)
        {
            return (object)((FamilyProperties)a).PlaceFormat;
        }

        /// <summary>
        /// Only null or "" count as empty here: " " gives false, unlike IsBlankText.
        /// </summary>
        internal static bool IsEmptyText(object a)
        {
            return System.String.IsNullOrEmpty((string)a);
        }

        internal static object GetTitle(object a)
        {
            return (object)((FamilyProperties)a).Title;
        }
        internal static object GetPrivacy(object a)
        {
            return (object)((Person)a).Privacy;
        }

        internal static object GetPrimaryName(object a)
        {
            return (object)((Person)a).PrimaryName;
        }

        internal static object GetNames(object a)
        {
            return (object)((Person)a).Names;
        }

        /// <summary>
        /// Compares string values ordinally. Two nulls are not different, and null against "" is
        /// different.
        /// </summary>
        internal static bool IsDifferentText(object a, object b)
        {
            return (string)a != (string)b;
        }

        internal static bool IsTreeEnd(object a)
        {
            return ((Person)a).IsEndOfTree;
        }

        internal static object GetPersonId(object a)
        {
            return (object)((Association)a).PersonId;
        }

        /// <summary>
        /// Null, empty and whitespace-only strings all count as blank.
        /// </summary>
        internal static bool IsBlankText(object a)
        {
            return System.String.IsNullOrWhiteSpace((string)a);
        }

        internal static object GetCustomRole(object a)
        {
            return (object)((Association)a).CustomRole;
        }

        internal static object GetAssociationNotes(object a)
        {
            return (object)((Association)a).Notes;
        }

        internal static object GetStory(object a)
        {
            return (object)((Person)a).Story;
        }
    }
}
