using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using DateDisplay;
using Encodings;
using ErrorReporting;
using Gedcom.Io;
using Localization3;
using Parsing2;
using StringExtensions;

namespace Core
{
	/// <summary>
	/// Base for format-specific importers. All state is static, so only one import can run at a
	/// time per closed type, and ResetImportState must run between imports.
	/// </summary>
	internal abstract class GedcomImporter<TGedcomLine> where TGedcomLine : ParsedItem, new()
	{
		#region Private Fields

		/// <summary>
		/// Text writer for import log
		/// </summary>
		private static TextWriter logWriter;

		/// <summary>
		/// Whether or not to generate import log
		/// </summary>
		private static bool loggingEnabled;

		/// <summary>
		/// Log file path
		/// </summary>
		private static string logPath = string.Empty;

		/// <summary>
		/// Log entries
		/// </summary>
		private static readonly List<GedcomRecord> logEntries = new List<GedcomRecord>();

		/// <summary>
		/// File information
		/// </summary>
		private static FileHeader fileHeader = new FileHeader();

		/// <summary>
		/// File stream
		/// </summary>
		private static FileStream fileStream;

		/// <summary>
		/// File string reader
		/// </summary>
		private static GedcomStringReader reader;

		/// <summary>
		/// The length of the most recently processed line
		/// </summary>
		private static long currentLineLength;

		/// <summary>
		/// The position up to which lines have been processed
		/// </summary>
		private static long readPosition;

		/// <summary>
		/// The file format
		/// </summary>
		private static DatabaseFileType fileType;

		/// <summary>
		/// Lines that were read ahead and are still to be processed
		/// </summary>
		private static readonly Stack<string> pendingLines = new Stack<string>();

		/// <summary>
		/// The number of the line where the value being read starts
		/// </summary>
		private static long valueStartLine;

		/// <summary>
		/// The tag of the value being read
		/// </summary>
		private static string valueTag;

		/// <summary>
		/// The current record
		/// </summary>
		private static TGedcomLine currentRecord;

		/// <summary>
		/// The parser used to look at the next line
		/// </summary>
		private static TGedcomLine lineParser;

		/// <summary>
		/// The number of the current line
		/// </summary>
		private static long lineNumber;

		/// <summary>
		/// Whether or not a top level record has been reached
		/// </summary>
		private static bool isTopLevel;

		/// <summary>
		/// Whether or not the next record has to be read from the file
		/// </summary>
		private static bool continuationPending;

		/// <summary>
		/// Builder for values that span multiple lines
		/// </summary>
		private static readonly StringBuilder valueBuilder = new StringBuilder();

		#endregion

		#region Protected Methods

		/// <summary>
		/// Adds a log entry
		/// </summary>
		/// <param name="position">The number of the line that produced this entry</param>
		/// <param name="message">The message</param>
		protected internal static void AddLogEntry(long? position, string message)
		{
			// Entries are dropped while logging is off, which is until a file has been opened
			// successfully. Blank messages are also dropped.
			if (!loggingEnabled || string.IsNullOrWhiteSpace(message))
				return;

			var Item = new GedcomRecord();
			Item.SetLineNumber(position);
			Item.SetMessage(message);
			Item.SetSeverity(1);

			logEntries.Add(Item);
		}

		/// <summary>
		/// Logs the current line as unsupported, or as invalid if it has no tag
		/// </summary>
		protected internal static void ReadRecords()
		{
			// Severity 0 entries fill the unsupported-lines table in the log. A line without a tag
			// is logged instead as a severity 1 message.
			if (!loggingEnabled)
				return;

			if (string.IsNullOrWhiteSpace(GetCurrentRecord().Tag))
			{
				AddLogEntry(GetLineNumber(), Resources.Gedcom_InvalidLine);
				return;
			}

			var Item = new GedcomRecord();
			Item.SetLineNumber(GetLineNumber());
			Item.Level = GetCurrentRecord().Level;
			Item.Tag = GetCurrentRecord().Tag;
			Item.Data = GetCurrentRecord().Data;
			Item.SetSeverity(0);

			logEntries.Add(Item);
		}

		/// <summary>
		/// Adds a log entry indicating a line with an invalid value
		/// </summary>
		/// <param name="position">The number of the line</param>
		/// <param name="tag">The line tag</param>
		/// <param name="data">The line value</param>
		protected internal static void LogInvalidValue(long? position, string tag, string data)
		{
			// A blank value is never logged as invalid or unsupported.
			if (!loggingEnabled || string.IsNullOrWhiteSpace(data))
				return;

			var Item = new GedcomRecord();
			Item.SetLineNumber(position);
			Item.SetMessage(string.Format(CultureInfo.CurrentCulture, Resources.Gedcom_InvalidValue, tag, data));
			Item.SetSeverity(1);

			logEntries.Add(Item);
		}

		/// <summary>
		/// Adds a log entry indicating a line with an unsupported value
		/// </summary>
		/// <param name="position">The number of the line</param>
		/// <param name="tag">The line tag</param>
		/// <param name="data">The line value</param>
		protected internal static void LogUnsupportedValue(long? position, string tag, string data)
		{
			if (!loggingEnabled || string.IsNullOrWhiteSpace(data))
				return;

			var Item = new GedcomRecord();
			Item.SetLineNumber(position);
			Item.SetMessage(string.Format(CultureInfo.CurrentCulture, Resources.Gedcom_UnsupportedValue, tag, data));
			Item.SetSeverity(1);

			logEntries.Add(Item);
		}

		/// <summary>
		/// Writes the log file
		/// </summary>
		protected internal static void WriteLog()
		{
			List<GedcomRecord> InfoItems, ErrorItems;
			object Missing;

			// No log file is created when nothing was recorded. An existing file at logPath is
			// overwritten.
			if (!loggingEnabled || !logEntries.Any())
				return;

			// Placeholder written for entries without a level, tag or line number.
			Missing = '-';

			logWriter = new StreamWriter(logPath, false, Encoding.UTF8);

			logWriter?.WriteLine(Resources.Gedcom_ImportLog);
			logWriter?.WriteLine(DateFormatting2.FormatTimeStamp(DateTime.Now, false));
			logWriter?.WriteLine();
			logWriter?.WriteLine(Resources.Gedcom_FileInformation);
			logWriter?.WriteLine(StringTable.GetString(92878), Resources.Gedcom_FileName, fileHeader.GetFileName());
			logWriter?.WriteLine(StringTable.GetString(92904), Resources.Gedcom_Encoding, fileHeader.Encoding, fileHeader.GetEncodingUncertain() ? string.Format(CultureInfo.CurrentCulture, StringTable.GetString(92936), Resources.Gedcom_Uncertain) : string.Empty);
			logWriter?.WriteLine(StringTable.GetString(92878), Resources.Gedcom_Version, fileHeader.Version);
			logWriter?.WriteLine();

			// Entries are sorted by line. Entries without a line number sort first as -1. OrderBy
			// is stable, so entries on the same line keep the order they were added in.
			InfoItems = logEntries.Where(i => i.GetSeverity() == 0).OrderBy(i => i.GetLineNumber() ?? -1).ToList();

			if (InfoItems.Any())
			{
				logWriter?.WriteLine(Resources.Gedcom_UnsupportedLines);
				logWriter?.WriteLine();
				logWriter?.WriteLine(StringTable.GetString(92952), Resources.Gedcom_Line, Resources.Gedcom_Level, Resources.Gedcom_Tag, Resources.Gedcom_Data);

				foreach (var Item in InfoItems)
					logWriter?.WriteLine(StringTable.GetString(92952), Item.GetLineNumber(), Item.Level ?? Missing, Item.Tag ?? Missing, Item.Data);

				logWriter?.WriteLine();
			}

			ErrorItems = logEntries.Where(i => i.GetSeverity() == 1).OrderBy(i => i.GetLineNumber() ?? -1).ToList();

			if (ErrorItems.Any())
			{
				logWriter?.WriteLine(Resources.Gedcom_UnsupportedValues);
				logWriter?.WriteLine();
				logWriter?.WriteLine(StringTable.GetString(93010), Resources.Gedcom_Line, Resources.Gedcom_Data);

				foreach (var Item in ErrorItems)
					logWriter?.WriteLine(StringTable.GetString(93010), Item.GetLineNumber() ?? Missing, Item.GetMessage());
			}

			logWriter?.Close();
		}

		/// <summary>
		/// Sets the last saved and home person of the family tree
		/// </summary>
		/// <param name="familyTree">The <see cref="DataCollection"/> to update information for</param>
		/// <param name="firstSavedPersonId">The ID of the person to use; or <see langword="null"/> to use the first person</param>
		protected internal static void SetHomePersonId(DataCollection familyTree, string firstSavedPersonId = null)
		{
			// An empty tree leaves both IDs unchanged. With a given ID, both IDs are set to it
			// without checking that the person exists.
			if (familyTree.PeopleCollection.Count > 0)
			{
				familyTree.FamilyProperties.LastSavedPersonId = firstSavedPersonId ?? familyTree.PeopleCollection[0].Id;
				familyTree.FamilyProperties.HomePersonId = firstSavedPersonId ?? familyTree.PeopleCollection[0].Id;
			}
		}

		/// <summary>
		/// Gets the current record
		/// </summary>
		protected internal static TGedcomLine GetCurrentRecord() => currentRecord;

		/// <summary>
		/// Sets the current record
		/// </summary>
		protected internal static void SetCurrentRecord(TGedcomLine line) => currentRecord = line;

		/// <summary>
		/// Gets the parser used to look at the next line
		/// </summary>
		protected internal static TGedcomLine GetLineParser() => lineParser;

		/// <summary>
		/// Sets the parser used to look at the next line
		/// </summary>
		protected internal static void SetLineParser(TGedcomLine line) => lineParser = line;

		/// <summary>
		/// Gets the number of the current line
		/// </summary>
		protected internal static long GetLineNumber() => lineNumber;

		/// <summary>
		/// Sets the number of the current line
		/// </summary>
		protected internal static void SetLineNumber(long position) => lineNumber = position;

		/// <summary>
		/// Gets whether a top level record has been reached
		/// </summary>
		protected internal static bool GetIsTopLevel() => isTopLevel;

		/// <summary>
		/// Sets whether a top level record has been reached
		/// </summary>
		protected internal static void SetIsTopLevel(bool value) => isTopLevel = value;

		/// <summary>
		/// Gets whether the next record has to be read from the file
		/// </summary>
		protected internal static bool GetContinuationPending() => continuationPending;

		/// <summary>
		/// Sets whether the next record has to be read from the file
		/// </summary>
		protected internal static void SetContinuationPending(bool value) => continuationPending = value;

		/// <summary>
		/// Opens an FTW text file
		/// </summary>
		private static bool LoadFtwTextFile(string filePath, Encoding encoding, string logFilePath)
		{
			FTWTextFileInfo Info;

			try
			{
				// Both failure kinds are reported and give false before any state is changed, so
				// logging stays off and no stream is opened.
				Info = FTWTextFileInfo.Read(filePath, encoding);
			}
			catch (NotAFTWTextFileException ex)
			{
				ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}
			catch (Exception ex)
			{
				ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}

			// Logging is turned on only once the file has been recognised.
			loggingEnabled = true;
			logPath = logFilePath;
			fileHeader.SetFileName(filePath);
			fileHeader.Encoding = EncodingLookup.FindCodePageName(Info.Encoding);
			fileHeader.SetEncodingUncertain(Info.IsEncodingUncertain);
			fileHeader.Version = Info.Version;
			GedcomFileReader.OpenWithEncoding(filePath, Info.Encoding);
			// FileShare.ReadWrite lets the file be opened while another process holds it for
			// writing.
			fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			reader = new GedcomStringReader(fileStream, Info.Encoding, true);
			SetCurrentRecord(new TGedcomLine());
			SetLineParser(new TGedcomLine());
			return true;
		}

		/// <summary>
		/// Opens a GEDCOM file
		/// </summary>
		private static bool LoadGedcomFile(string filePath, Encoding encoding, string logFilePath)
		{
			GedcomFileInfo Info;
			string Path;

			try
			{
				Info = GedcomFileInfo.Read(filePath, encoding);
			}
			catch (NotAGedcomFileException ex)
			{
				ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}
			catch (Exception ex)
			{
				ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}

			loggingEnabled = true;
			logPath = logFilePath;
			fileHeader.SetFileName(filePath);
			fileHeader.Encoding = EncodingLookup.FindCodePageName(Info.Encoding);
			fileHeader.SetEncodingUncertain(Info.IsEncodingUncertain);
			fileHeader.Version = Info.Version;
			// The path opened for reading comes from the header information, not the path passed
			// in.
			Path = Info.GetFilePath();
			GedcomFileReader.OpenWithEncoding(Path, Info.Encoding);
			fileStream = new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			reader = new GedcomStringReader(fileStream, Info.Encoding, true);
			SetCurrentRecord(new TGedcomLine());
			SetLineParser(new TGedcomLine());
			return true;
		}

		/// <summary>
		/// Opens a file for import
		/// </summary>
		/// <param name="filePath">The file to import</param>
		/// <param name="encoding">The encoding to assume</param>
		/// <param name="logFilePath">The path of the import log</param>
		/// <param name="type">The file format</param>
		/// <returns>Whether or not the file could be opened</returns>
		protected internal static bool ImportFile(string filePath, Encoding encoding, string logFilePath, DatabaseFileType type)
		{
			// fileType is stored before the switch, because ReadValueInternal and ReadNextRecord
			// branch on it for the rest of the import.
			fileType = type;

			switch (fileType)
			{
				case DatabaseFileType.Gedcom:
				case DatabaseFileType.Gedcom1:
				case DatabaseFileType.Gedcom2:
				case DatabaseFileType.GedcomUnknown:
					return LoadGedcomFile(filePath, encoding, logFilePath);
				case DatabaseFileType.FTWText:
					return LoadFtwTextFile(filePath, encoding, logFilePath);
				// Unknown formats open nothing and give false.
				default:
					return false;
			}
		}

		/// <summary>
		/// Reads the next record
		/// </summary>
		protected internal static void ReadNextRecord()
		{
			string Line, NextLine, Tag;
			int? Level;

			// When a value reader has stopped on a line that belongs to the caller,
			// continuationPending is false. This call then only re-arms the flag and keeps the
			// current record, so that line is handled once more rather than lost.
			if (!GetContinuationPending())
				SetContinuationPending(true);
			else
				while (true)
				{
					// Only one line is ever held back: each pass pops at most one pending line and
					// pushes at most one lookahead line, so the stack never holds more than one
					// entry.
					Line = pendingLines.Any() ? pendingLines.Pop() : reader.ReadLine();
					ProcessLine(Line);

					if (HasMoreLines())
					{
						NextLine = reader.ReadLine();

						// A lookahead line with neither a valid parse nor a level is treated as a
						// wrapped part of the current value. It is given a level so it parses as a
						// continuation line. For one tag that level is one below the current
						// record. For the other two it is the same level as the current record,
						// because the current record is then already a continuation line.
						if (!GetLineParser().Parse(NextLine) && !GetLineParser().Level.HasValue)
						{
							Level = GetCurrentRecord().Level + 1;
							Tag = GetCurrentRecord().Tag;

							if (Tag == StringTable.GetString(45926))
								NextLine = string.Format(CultureInfo.InvariantCulture, StringTable.GetString(93044), Level, NextLine);
							else if (Tag == StringTable.GetString(46546) || Tag == StringTable.GetString(46534))
								NextLine = string.Format(CultureInfo.InvariantCulture, StringTable.GetString(93044), Level - 1, NextLine);
						}

						// The lookahead line is pushed back rather than parsed here. That way the
						// line counter and log positions advance only in ProcessLine.
						pendingLines.Push(NextLine);
					}

					// A blank line, or one without a level or tag, does not end the loop. It is
					// logged through ReadRecords and skipped, so callers only ever see well-formed
					// records unless the file runs out.
					if (!string.IsNullOrWhiteSpace(Line) && GetCurrentRecord().Level.HasValue && !string.IsNullOrWhiteSpace(GetCurrentRecord().Tag))
						break;

					ReadRecords();

					if (!HasMoreLines())
						break;
				}

			// For the general format, records whose tag contains this text are skipped by reading
			// on recursively. A long run of them deepens the recursion by one call each.
			if (fileType == DatabaseFileType.Gedcom && StringHelpers.Contains(GetCurrentRecord().Tag, StringTable.GetString(93072), StringComparison.Ordinal))
				ReadNextRecord();
		}

		/// <summary>
		/// Returns whether the current record's level is at or below the given level
		/// </summary>
		/// <param name="level">The level to compare with</param>
		protected internal static bool IsLevelAtOrBelow(int? level)
		{
			// Level is nullable, so a missing level on either side makes the comparison false and
			// the record is treated as deeper.
			if (GetCurrentRecord().Level <= level)
			{
				// A level 0 record starts a new top-level record. It stops every value loop
				// through GetIsTopLevel.
				if (GetCurrentRecord().Level == 0)
					SetIsTopLevel(true);

				// Any other ending line is kept as the current record, so the next ReadNextRecord
				// call returns it instead of reading past it.
				if (GetCurrentRecord().Level != 0)
					SetContinuationPending(false);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks if there are more lines to read
		/// </summary>
		protected internal static bool HasMoreLines() => !reader.EndOfStream || pendingLines.Any();

		/// <summary>
		/// Reads the value of the current record, keeping line breaks
		/// </summary>
		protected internal static string ReadFullValue() => ReadValueInternal(true, true);

		/// <summary>
		/// Reads the value of the current record
		/// </summary>
		protected internal static string ReadValue() => ReadValueInternal(true, false);

		/// <summary>
		/// Reads the value of the current record, including its continuation lines
		/// </summary>
		/// <param name="allowMultipleLines">Whether continuation lines may be joined with line breaks</param>
		/// <param name="keepLineBreaks">Whether to keep line breaks between continuation lines</param>
		protected internal static string ReadValueInternal(bool allowMultipleLines = false, bool keepLineBreaks = false)
		{
			valueTag = GetCurrentRecord().Tag;
			valueStartLine = GetLineNumber();

			switch (fileType)
			{
				case DatabaseFileType.Gedcom:
				case DatabaseFileType.GedcomUnknown:
					return ReadGenericValue(allowMultipleLines, keepLineBreaks);
				case DatabaseFileType.FTWText:
					return ReadFtwTextValue(allowMultipleLines, keepLineBreaks);
				case DatabaseFileType.Gedcom1:
					// GEDCOM 1 values have trailing whitespace removed after joining. The other
					// formats return the value as joined.
					return ReadGedcom1Value(allowMultipleLines, keepLineBreaks)?.TrimEnd();
				case DatabaseFileType.Gedcom2:
					return ReadGedcom2Value(allowMultipleLines, keepLineBreaks);
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Reads a value with its continuation lines
		/// <para>GEDCOM 1</para>
		/// </summary>
		private static string ReadGedcom1Value(bool allowMultipleLines = false, bool keepLineBreaks = false)
		{
			byte? StartLevel = GetCurrentRecord().Level;
			bool Logged = false;
			string FirstData = GetCurrentRecord().Data;
			bool Combined = false;

			// GEDCOM 1 and 2 compare with StartLevel - 1. Lines at the start level are still
			// checked as continuation lines, and only a shallower line ends the value. For a level
			// 0 start the bound is -1, which no level meets.
			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				if (IsLevelAtOrBelow(StartLevel - 1))
					break;

				// Any other tag ends the value. The line is kept pending for the caller.
				if (GetCurrentRecord().Tag != StringTable.GetString(93080))
				{
					SetContinuationPending(false);
					break;
				}

				if (keepLineBreaks)
				{
					// Line breaks are requested but joining is not allowed. Only the first line is
					// returned, and the continuation line is left for the caller.
					if (!allowMultipleLines)
					{
						SetContinuationPending(false);
						break;
					}

					// valueBuilder is shared and static. It is cleared only when the first
					// continuation line arrives. Values with no continuation return FirstData
					// untouched.
					if (!Combined)
					{
						valueBuilder.Clear();
						valueBuilder.Append(FirstData);
						Combined = true;
					}

					valueBuilder.AppendLine();
					valueBuilder.Append(GetCurrentRecord().Data);
				}
				else
				{
					// Joining without line breaks is logged once per value, at the value's first
					// line, whatever number of lines follow.
					if (!Logged)
					{
						Logged = true;
						AddLogEntry(valueStartLine, string.Format(CultureInfo.CurrentCulture, Resources.Gedcom_MultipleLines, valueTag));
					}

					if (!Combined)
					{
						valueBuilder.Clear();
						valueBuilder.Append(FirstData);
						Combined = true;
					}

					valueBuilder.Append(GetCurrentRecord().Data);
				}

				// IsLevelAtOrBelow or a tag check may have cleared the flag. In that case the
				// current record belongs to the caller.
				if (!GetContinuationPending())
					break;
			}

			return Combined ? valueBuilder.ToString() : FirstData;
		}

		/// <summary>
		/// Reads a value with its continuation lines
		/// <para>GEDCOM 2</para>
		/// </summary>
		private static string ReadGedcom2Value(bool allowMultipleLines = false, bool keepLineBreaks = false)
		{
			byte? StartLevel = GetCurrentRecord().Level;
			bool Logged = false;
			string FirstData = GetCurrentRecord().Data;
			bool Combined = false;
			string Tag;

			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				if (IsLevelAtOrBelow(StartLevel - 1))
					break;

				Tag = GetCurrentRecord().Tag;

				if (Tag != StringTable.GetString(46534) && Tag != StringTable.GetString(93088))
				{
					SetContinuationPending(false);
					break;
				}

				if (keepLineBreaks)
				{
					if (!allowMultipleLines)
					{
						SetContinuationPending(false);
						break;
					}

					if (!Combined)
					{
						valueBuilder.Clear();
						valueBuilder.Append(FirstData);
						Combined = true;
					}

					valueBuilder.AppendLine();
					valueBuilder.Append(GetCurrentRecord().Data);
				}
				else
				{
					if (!Logged)
					{
						Logged = true;
						AddLogEntry(valueStartLine, string.Format(CultureInfo.CurrentCulture, Resources.Gedcom_MultipleLines, valueTag));
					}

					if (!Combined)
					{
						valueBuilder.Clear();
						valueBuilder.Append(FirstData);
						Combined = true;
					}

					valueBuilder.Append(GetCurrentRecord().Data);
				}

				if (!GetContinuationPending())
					break;
			}

			return Combined ? valueBuilder.ToString() : FirstData;
		}

		/// <summary>
		/// Reads a value with its continuation and concatenation lines
		/// <para>GEDCOM of a general or unknown version</para>
		/// </summary>
		private static string ReadGenericValue(bool allowMultipleLines = false, bool keepLineBreaks = false)
		{
			byte? StartLevel = GetCurrentRecord().Level;
			bool Logged = false;
			string FirstData = GetCurrentRecord().Data;
			bool Combined = false;
			string Tag;

			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				// The general and FTW formats end a value at any line at or above the start level.
				// Only deeper lines are continuation candidates.
				if (IsLevelAtOrBelow(StartLevel))
					break;

				Tag = GetCurrentRecord().Tag;

				// The first tag joins with a line break, or is logged and joined directly. The
				// second tag always joins directly with no log entry.
				if (Tag == StringTable.GetString(46534))
				{
					if (keepLineBreaks)
					{
						if (!allowMultipleLines)
						{
							SetContinuationPending(false);
							break;
						}

						if (!Combined)
						{
							valueBuilder.Clear();
							valueBuilder.Append(FirstData);
							Combined = true;
						}

						valueBuilder.AppendLine();
						valueBuilder.Append(GetCurrentRecord().Data);
					}
					else
					{
						if (!Logged)
						{
							Logged = true;
							AddLogEntry(valueStartLine, string.Format(CultureInfo.CurrentCulture, Resources.Gedcom_MultipleLines, valueTag));
						}

						if (!Combined)
						{
							valueBuilder.Clear();
							valueBuilder.Append(FirstData);
							Combined = true;
						}

						valueBuilder.Append(GetCurrentRecord().Data);
					}
				}
				else if (Tag == StringTable.GetString(46546))
				{
					if (!Combined)
					{
						valueBuilder.Clear();
						valueBuilder.Append(FirstData);
						Combined = true;
					}

					valueBuilder.Append(GetCurrentRecord().Data);
				}
				else
				{
					SetContinuationPending(false);
					break;
				}

				if (!GetContinuationPending())
					break;
			}

			return Combined ? valueBuilder.ToString() : FirstData;
		}

		/// <summary>
		/// Reads a value with its continuation and concatenation lines
		/// <para>FTW's text format</para>
		/// </summary>
		private static string ReadFtwTextValue(bool allowMultipleLines = false, bool keepLineBreaks = false)
		{
			byte? StartLevel = GetCurrentRecord().Level;
			bool Logged = false;
			string FirstData = GetCurrentRecord().Data;
			bool Combined = false;
			string Tag;

			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				if (IsLevelAtOrBelow(StartLevel))
					break;

				Tag = GetCurrentRecord().Tag;

				// FTW text has two tags for each kind of join. They are handled the same way as
				// the general format's pair.
				if (Tag == StringTable.GetString(93100) || Tag == StringTable.GetString(93128))
				{
					if (keepLineBreaks)
					{
						if (!allowMultipleLines)
						{
							SetContinuationPending(false);
							break;
						}

						if (!Combined)
						{
							valueBuilder.Clear();
							valueBuilder.Append(FirstData);
							Combined = true;
						}

						valueBuilder.AppendLine();
						valueBuilder.Append(GetCurrentRecord().Data);
					}
					else
					{
						if (!Logged)
						{
							Logged = true;
							AddLogEntry(valueStartLine, string.Format(CultureInfo.CurrentCulture, Resources.Gedcom_MultipleLines, valueTag));
						}

						if (!Combined)
						{
							valueBuilder.Clear();
							valueBuilder.Append(FirstData);
							Combined = true;
						}

						valueBuilder.Append(GetCurrentRecord().Data);
					}
				}
				else if (Tag == StringTable.GetString(93150) || Tag == StringTable.GetString(93180))
				{
					if (!Combined)
					{
						valueBuilder.Clear();
						valueBuilder.Append(FirstData);
						Combined = true;
					}

					valueBuilder.Append(GetCurrentRecord().Data);
				}
				else
				{
					SetContinuationPending(false);
					break;
				}

				if (!GetContinuationPending())
					break;
			}

			return Combined ? valueBuilder.ToString() : FirstData;
		}

		/// <summary>
		/// Reads the value of the current record
		/// </summary>
		protected internal static string ReadSimpleValue() => ReadValue();

		/// <summary>
		/// Gets the data of the current record
		/// </summary>
		protected internal static string GetCurrentData() => GetCurrentRecord().Data;

		/// <summary>
		/// Gets the name of the current record
		/// </summary>
		protected internal static string ReadCurrentName() => GetCurrentRecord().GetUrl();

		/// <summary>
		/// Gets the key of the current record
		/// </summary>
		protected internal static string ReadCurrentKey() => GetCurrentRecord().GetNotes();

		/// <summary>
		/// Gets the key of the current record if it is not yet in use; otherwise a new unique key
		/// </summary>
		/// <param name="items">The items whose keys are already in use</param>
		protected static string GetUniqueKeyOrDefault<TValue>(Dictionary<string, TValue> items)
		{
			string Key = ReadCurrentKey();

			// A blank key, or one already in items, is replaced with a new GUID string so keys
			// stay unique.
			if (!string.IsNullOrWhiteSpace(Key) && !items.ContainsKey(Key))
				return Key;

			return AppEnvironment.GuidEncoder.NewGuidString();
		}

		/// <summary>
		/// Resets the import state and releases the file
		/// </summary>
		protected internal static void ResetImportState()
		{
			SetLineNumber(0);
			// Set to true so the first ReadNextRecord reads a line instead of keeping the empty
			// current record.
			SetContinuationPending(true);
			currentLineLength = 0;
			readPosition = 0;
			pendingLines.Clear();
			// The stream is disposed but the field keeps its reference until the next file is
			// opened.
			fileStream?.Dispose();
			valueBuilder?.Clear();
			valueTag = null;
			valueStartLine = 0;
			logPath = string.Empty;
			logEntries.Clear();
			fileHeader = new FileHeader();
			GedcomFileReader.Close();
		}

		/// <summary>
		/// Parses a line into the current record and logs any reading problem
		/// </summary>
		/// <param name="line">The line to parse</param>
		internal static void ProcessLine(string line)
		{
			string Message;

			GetCurrentRecord().Parse(line);
			// Line numbers start at 1, because ResetImportState sets the counter to 0 and it is
			// raised before any use.
			SetLineNumber(GetLineNumber() + 1);

			// The line length is the distance the reader has moved since the previous call.
			// GedcomFileReader reads the same span in parallel to report encoding or reading
			// problems for this line.
			currentLineLength = reader.Position - readPosition;
			readPosition += currentLineLength;

			Message = GedcomFileReader.ReadString(currentLineLength);

			if (!string.IsNullOrEmpty(Message))
				AddLogEntry(GetLineNumber(), Message);
		}

		#endregion

		/// <summary>
		/// An import log entry
		/// </summary>
		private class GedcomRecord
		{
			private long? lineNumber;
			private string message;
			private byte severity;

			public long? GetLineNumber() => lineNumber;

			public void SetLineNumber(long? value) => lineNumber = value;

			public byte? Level { get; set; }

			public string Tag { get; set; }

			public string Data { get; set; }

			public string GetMessage() => message;

			public void SetMessage(string value) => message = value;

			public byte GetSeverity() => severity;

			public void SetSeverity(byte value) => severity = value;
		}

		/// <summary>
		/// Information about the imported file
		/// </summary>
		private class FileHeader
		{
			private string fileName;
			private bool encodingUncertain;

			public string GetFileName() => fileName;

			public void SetFileName(string value) => fileName = value;

			public string Encoding { get; set; }

			public bool GetEncodingUncertain() => encodingUncertain;

			public void SetEncodingUncertain(bool value) => encodingUncertain = value;

			public string Version { get; set; }
		}
	}
}
