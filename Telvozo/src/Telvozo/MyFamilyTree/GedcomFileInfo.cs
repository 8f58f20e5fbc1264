using System;
using System.IO;
using System.Text;
using FileFormatDetection;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// What the header of a GEDCOM file tells before the import: its encoding (and whether it had
	/// to be guessed), the GEDCOM version, the program that wrote it, and whether the file ends
	/// with its trailer.
	/// </summary>
	public class GedcomFileInfo
	{
		public string Path { get; protected set; }

		public Encoding Encoding { get; protected set; }

		public bool IsEncodingUncertain { get; protected set; }

		public string Version { get; protected set; }

		public string Source { get; protected set; }

		public bool IsComplete { get; protected set; }

		/// <summary>
		/// The path the import reads from.
		/// </summary>
		public string GetFilePath()
		{
			return Path;
		}

		/// <summary>
		/// Reads the header of a GEDCOM file. With no encoding given, the encoding is detected
		/// from the file.
		/// </summary>
		public static GedcomFileInfo Read(string path, Encoding encoding)
		{
			DatabaseFileType type = DetectType(path);
			if (!IsGedcomText(type))
			{
				throw new NotAGedcomFileException();
			}

			GedcomFileInfo info = new GedcomFileInfo();
			info.ReadHeader(path, type, encoding);
			return info;
		}

		/// <summary>
		/// The type of the file; a file that cannot be read raises GedcomFileAccessException.
		/// </summary>
		internal static DatabaseFileType DetectType(string path)
		{
			DatabaseFileType type = FileFormatDetector.DetectFormat(path);
			if (type == DatabaseFileType.CannotAccess)
			{
				throw new GedcomFileAccessException(path);
			}
			return type;
		}

		internal void ReadHeader(string path, DatabaseFileType type, Encoding encoding)
		{
			Path = path;
			IsComplete = type != DatabaseFileType.GedcomIncomplete && type != DatabaseFileType.FTWTextIncomplete;

			try
			{
				if (encoding != null)
				{
					Encoding = encoding;
					IsEncodingUncertain = false;
				}
				else
				{
					EncodingInformation detected = GedcomEncodingHelper.DetectEncoding(path);
					Encoding = detected.DetectedEncoding;
					IsEncodingUncertain = !string.IsNullOrEmpty(detected.Comment);
				}

				Version = GedcomTagHelper.GetCustomTagLine(path, (string)GedcomTagHelper.GetString(31994), 1, Encoding);
				// The program that wrote the file, from the header's level-1 SOUR line.
				Source = GedcomTagHelper.GetGedcomLangTag(path, "1 SOUR", Encoding);
			}
			catch (IOException ex)
			{
				throw new GedcomFileAccessException(ex.Message);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new GedcomFileAccessException(ex.Message);
			}
		}

		private static bool IsGedcomText(DatabaseFileType type)
		{
			switch (type)
			{
				case DatabaseFileType.Gedcom1:
				case DatabaseFileType.Gedcom2:
				case DatabaseFileType.Gedcom21to54:
				case DatabaseFileType.Gedcom55:
				case DatabaseFileType.Gedcom551:
				case DatabaseFileType.Gedcom555:
				case DatabaseFileType.Gedcom56:
				case DatabaseFileType.Gedcom70:
				case DatabaseFileType.GedcomMyFamilyTree:
				case DatabaseFileType.GedcomUnknown:
				case DatabaseFileType.GedcomUnsupportedVersion:
				case DatabaseFileType.GedcomIncomplete:
				case DatabaseFileType.FTWText:
				case DatabaseFileType.FTWTextIncomplete:
					return true;
				default:
					return false;
			}
		}
	}
}
