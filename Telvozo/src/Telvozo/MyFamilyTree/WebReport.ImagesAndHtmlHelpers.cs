/*
 * Builds the HTML pieces of a family-tree web report as XElement trees: picture elements,
 * paragraph lists, table rows and the page header. HTMLOutput is the one element factory the other
 * builders call; it splits text into lines with break elements and attaches only attributes that
 * have a name. A picture request flows from the person-based InsertImage, which picks the real or
 * a stock file, into the path-based InsertImage, which either embeds the bytes as base64 or copies
 * the file through CopyImageToMultimediaFolder and links to it. Options are read from the shared
 * _options field cast to WebReportOptions, and the helpers at the end cast object-typed arguments
 * before calling the framework.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Telvozo.MyFamilyTree
{
	internal partial class WebReport
	{
		/// <summary>
		/// Ids of strings naming stock picture files; CopyImageToMultimediaFolder never copies a
		/// file whose name equals one of them, and InsertImage picks its gender pictures from the
		/// first three ids.
		/// </summary>
		private static readonly int[] c_builtInImageIds = { 130436, 130470, 130508, 130544, 130564, 130590, 130614, 130636, 130674, 130718, 130760, 130800, 130834 };

		#region Constructors
		/// <summary>
		/// Both calls made here have empty bodies, so construction does nothing beyond field
		/// initializers.
		/// </summary>
		public WebReport()
		{	ahgd();
			ahge(this);
		}

		internal static void ahge(object instance)
		{
		}
		#endregion
		#region Private methods
		#region Image and media methods
		/// <summary>
		/// Returns the person's primary picture when the person and the picture both pass the
		/// privacy checks and the file passes FileExists; otherwise falls back to a stock picture chosen
		/// by gender. Returns null for a null person or when the stock folder cannot be resolved.
		/// </summary>
		private XElement InsertImage(Person person, string className = "avatar")
		{
			if (person == null)
				return null;
			// Any failure in this chain (no multimedia entry with the id, a hidden file, no file
			// on disk) falls through to the stock picture rather than returning null.
			if (person.HasPrimaryImage && PrivacyHelper.IsPersonVisible(person))
			{
				// Looks the picture up by id in the shared multimedia list; on duplicate ids the
				// first entry wins.
				PackagedFile imageFile = Data.Instance.Multimedia.FirstOrDefault(mf => mf.Id == person.PrimaryImageId);
				if (imageFile != null
				 && PrivacyHelper.IsFileVisible(imageFile, false)
				 && FileExists(imageFile.FullyQualifiedPath))
					return InsertImage(imageFile.FullyQualifiedPath, className, "", "");
			}
			WebReportOptions options = (WebReportOptions)_options;
			// Stock pictures are looked up inside the output folder, with any extension on its
			// last segment dropped: SafeFolder C:\out\report.v1 gives baseFolder C:\out and
			// folderName report, so the path becomes C:\out\report\<name>.
			string baseFolder = (string)GetDirectoryName(options.SafeFolder);
			string folderName = (string)GetFileNameWithoutExtension(options.SafeFolder);
			// A root path yields no directory name, so no picture is produced at all.
			if (IsNullOrEmpty(baseFolder) || IsNullOrEmpty(folderName))
				return null;
			string source = string.Empty;
			// GetFileName keeps only the name part of each stock string, dropping any folder in
			// it.
			switch (person.Biology.Gender)
			{
				case Gender.Female:
					source = (string)CombinePaths(CombinePaths(baseFolder, folderName), GetFileName(GetString(130470)));
					break;
				case Gender.Male:
					source = (string)CombinePaths(CombinePaths(baseFolder, folderName), GetFileName(GetString(130436)));
					break;
				case Gender.Other:
				case Gender.Unknown:
				case Gender.NotYetKnown:
					source = (string)CombinePaths(CombinePaths(baseFolder, folderName), GetFileName(GetString(130508)));
					break;
			}
			// The stock picture goes through the same path-based overload, so its privacy and
			// embed-or-copy handling is the same as for a real one.
			return InsertImage(source, className, "", "");
		}

		private XElement InsertImage(string source, string className = "", string href = "", string id = "")
		{
			WebReportOptions options = (WebReportOptions)_options;
			string imageFileName = (string)GetFileName(source);
			string imageSource = string.Empty;
			HTMLAttribute attribWidth = null;

			// The privacy check matches entries by file name alone, compared case-sensitively, so
			// a hidden entry in another folder with the same name hides this picture, while a file
			// with no entry at all is shown.
			PackagedFile imageFile = Data.Instance.Multimedia.FirstOrDefault(mf => StringEquals(GetFileName(mf.FullyQualifiedPath), imageFileName));
			if (imageFile != null && !PrivacyHelper.IsFileVisible(imageFile, false))
				return null;

			// Embedding reads the whole file into memory and writes no copy; a missing file makes
			// the FileStream constructor throw.
			if (options.CanEmbed)
			{
				FileStream stream = new FileStream(source, FileMode.Open, FileAccess.Read);
				try
				{
					byte[] imgBytes = new byte[GetStreamLength(stream)];
					ReadStream(stream, imgBytes, 0, (int)GetStreamLength(stream));
					// The src value is a prefix string followed by the base64 text; for example 3
					// bytes become 4 base64 characters.
					imageSource = (string)ConcatPair(GetString(163068), ToBase64String(imgBytes));
				}
				finally
				{
					// Runs even when reading throws, so the file handle is released either way.
					if (stream != null)
						DisposeObject(stream);
				}
			}
			else
			{
				// The copy is attempted before the empty-name check; CopyImageToMultimediaFolder
				// returns early on an empty name itself.
				CopyImageToMultimediaFolder(source);
				if (IsNullOrEmpty(imageFileName))
					return null;
				DirectoryInfo dirInfo = new DirectoryInfo(options.SafeFolder);
				// The folder part of the link depends on option ainz, choosing between GetDirectoryInfoName and
				// GetDirectoryFullName of the output directory.
				object folder = options.HasJavaScript ? GetDirectoryInfoName(dirInfo) : GetDirectoryFullName(dirInfo);
				// Every occurrence of the searched text in the joined path is replaced, the folder
				// part included.
				imageSource = (string)ReplaceText(CombinePaths(folder, imageFileName), GetString(46892), GetString(64840));
			}

			// Widths are added only with JavaScript: className is tested against six class names
			// in turn and the first match picks one of six width fields, formatted with the
			// invariant culture so no locale grouping or decimal marks appear. Any other class
			// leaves attribWidth null, which HTMLOutput skips.
			if (options.HasJavaScript)
			{
				IFormatProvider formatProvider = (IFormatProvider)GetInvariantCulture();
				if (StringEquals(className, GetString(162312)))
					attribWidth = new HTMLAttribute((string)GetString(160562), _b150.ToString(formatProvider));
				else if (StringEquals(className, GetString(162296)))
					attribWidth = new HTMLAttribute((string)GetString(160562), _b40.ToString(formatProvider));
				else if (StringEquals(className, GetString(163116)))
					attribWidth = new HTMLAttribute((string)GetString(160562), _b60.ToString(formatProvider));
				else if (StringEquals(className, GetString(163142)))
					attribWidth = new HTMLAttribute((string)GetString(160562), _b40B.ToString(formatProvider));
				else if (StringEquals(className, GetString(162700)))
					attribWidth = new HTMLAttribute((string)GetString(160562), _b16.ToString(formatProvider));
				else if (StringEquals(className, GetString(162562)))
					attribWidth = new HTMLAttribute((string)GetString(160562), _b58.ToString(formatProvider));
			}

			HTMLAttribute attribSrc = new HTMLAttribute((string)GetString(163156), imageSource);
			// With no explicit href the link falls back to GetFileNameWithoutExtension of the source path.
			HTMLAttribute imageLinkAttribHref = new HTMLAttribute((string)GetString(163166), (string)(IsNullOrEmpty(href) ? GetFileNameWithoutExtension(source) : href));
			// An empty className falls back to the same class that maps to the _b40B width.
			HTMLAttribute attribCss = new HTMLAttribute((string)GetString(162210), (string)(IsNullOrEmpty(className) ? GetString(163142) : className));
			// HTMLOutput checks only attribute names, so an empty id or href is still written, as
			// an attribute with an empty value.
			HTMLAttribute attribId = new HTMLAttribute((string)GetString(160456), id);

			// Passing true for innerElements gives the element no text content.
			return HTMLOutput(GetString(163176), null, true, imageLinkAttribHref, attribCss, attribSrc, attribWidth, attribId);
		}

		/// <summary>
		/// Copies a picture next to the report unless nothing is written there (text-only or
		/// embedded output), the path has no file name, or the name equals a stock picture name.
		/// The false argument is passed through to IOHelper.Copy unchanged.
		/// </summary>
		private void CopyImageToMultimediaFolder(string source)
		{
			WebReportOptions options = (WebReportOptions)_options;
			if (options.IsTextOnly || options.CanEmbed)
				return;
			string fileName = (string)GetFileName(source);
			if (IsNullOrEmpty(fileName))
				return;
			foreach (int imageId in c_builtInImageIds)
				if (StringEquals(fileName, GetString(imageId)))
					return;
			string destination = (string)CombinePaths(options.SafeFolder, fileName);
			IOHelper.Copy(source, destination, false);
		}
		#endregion
		#region General output methods
		private static XElement HTMLOutput(object tagName, string innerText = "", bool innerElements = false
		                  , params HTMLAttribute[] attributes)
		{
			// With innerElements the text is dropped so callers can add child elements; otherwise
			// null or empty text becomes an empty string.
			if (innerElements)
				innerText = null;
			else if (IsNullOrEmpty(innerText))
				innerText = string.Empty;
			var element = new XElement((XName)ToXName(tagName), (object)innerText);
			if (innerText != null)
			{
				// The text given to the constructor is cleared and added again piece by piece so
				// that each piece can be normalized and separated by break elements.
				SetElementValue(element, string.Empty);
				// For one tag name the text is kept whole; for all others it is split on
				// Environment.NewLine, and "a", newline, "b" becomes text a, a break, then text b.
				if (StringEquals(tagName, GetString(162536)))
					AddContent(element, NormalizeText(innerText, NormalizationForm.FormC));
				else
				{
					string[] lines = (string[])SplitText(innerText, ToSeparatorArray(GetNewLine()));
					// next runs one ahead of the piece just added, so a break follows every piece
					// but the last; a trailing newline therefore ends in a break and an empty
					// piece.
					int next = 1;
					foreach (string line in lines)
					{
						AddContent(element, NormalizeText(line, NormalizationForm.FormC));
						if (next < lines.Length)
							AddContent(element, HTMLLineBreak());
						next++;
					}
				}
			}
			// Null attributes and attributes without a name are skipped, which lets callers pass
			// optional attributes as null; a null Value removes the attribute under
			// XElement.SetAttributeValue.
			foreach (HTMLAttribute att in attributes)
			{
				string attName = att == null ? null : att.Name;
				if (!IsNullOrEmpty(attName))
					SetAttributeValue(element, ToXName(att.Name), att.Value);
			}
			return element;
		}

		private XElement HTMLPageHeader()
		{
			WebReportOptions options = (WebReportOptions)_options;
			// The container receives, in this order, the noscript element, the report title and
			// the version line.
			XElement printSetup = HTMLOutput(GetString(163186), "", false);
			XElement pageHeader = HTMLOutput(GetString(163198), options.ReportTitle, false);
			HTMLAttribute header = new HTMLAttribute((string)GetString(162224), (string)GetString(163212));
			HTMLAttribute noscript = new HTMLAttribute((string)GetString(163264), (string)GetString(163288));
			XElement htmlNoScript = HTMLOutput(GetString(163316), null, true, header, noscript);
			// Prefix, optional JavaScript marker and assembly version are joined with no separator
			// between them.
			string subversion = (string)JoinStrings(string.Empty, new string[] { (string)GetString(163328), (string)(options.HasJavaScript ? GetString(167290) : string.Empty), GetProgramVersion() });
			XElement pageDownload = HTMLOutput(GetString(160442), subversion, false);
			AddContents(printSetup, new object[] { htmlNoScript, pageHeader, pageDownload });
			return printSetup;
		}

		/// <summary>
		/// Collects items into one container element. filter bytes and classes are indexed by each
		/// item's position, skipped items included, so both must be at least as long as strings.
		/// Items must be strings or XElements, since any other item is cast to XElement. With
		/// doClasses the first shown item is added as a different tag or as is, and later ones go
		/// through the paragraph path.
		/// </summary>
		private static XElement HTMLArrayOutput(IEnumerable<object> strings, object filter, string[] classes = null, bool doClasses = false)
		{
			XElement div = HTMLOutput(GetString(162342), "", false), p;
			int idx = 0;
			bool clsApplied = !doClasses;
			if (strings == null)
				return div;
			foreach (object str in strings)
			{	if (str != null)
				{	if (filter == null || ((byte[])filter)[idx] != 0)
					{	string text = str as string;
						// With no classes, cls stays null and HTMLOutput leaves out the class
						// attribute.
						HTMLAttribute cls = classes == null ? null : new HTMLAttribute((string)GetString(162210), classes[idx]);
						if (clsApplied)
						{	if (text != null)
								div.Add(HTMLOutput(GetString(162350), text, false, cls));
							else if (((XElement)str).Name == (string)GetString(162350))
								div.Add(str);
							else
							{	p = HTMLOutput(GetString(162350), null, false, cls);
								// An element that is not itself a paragraph is wrapped in a new
								// one that carries the class.
								p.Add(str);
								div.Add(p);
							}
						}
						else
						{	if (text != null)
								div.Add(HTMLOutput(GetString(154864), text, false, cls));
							else
								div.Add(str);
							// Only the first shown item takes this branch; filtered or null items
							// do not use it up.
							clsApplied = true;
						}
					}
				}
				// Advances for null and filtered items too, keeping filter and classes aligned
				// with positions in strings.
				idx++;
			}
			return div;
		}

		private static XElement HTMLStringsOutput(IEnumerable<string> strings, object filter)
		{
			// Each kept string becomes its own element inside one inner container, which is
			// wrapped by an outer one; filter is indexed by position.
			XElement container = HTMLOutput(GetString(162624), "", false), div = HTMLOutput(GetString(162342), "", false);
			int idx = 0;
			foreach (string str in strings)
			{	if (filter == null || ((byte[])filter)[idx] != 0)
					div.Add(HTMLOutput(GetString(154864), str, false));
				idx++;
			}
			container.Add(div);
			return container;
		}

		private static void AddChild(XElement parent, object child)
		{
			parent.Add(child);
		}

		private static XElement HTMLBreak()
		{
			var hrClass = new HTMLAttribute((string)GetString(162210), (string)GetString(167716));
			// The element has no content, only a fixed class.
			return HTMLOutput(GetString(162242), null, false, hrClass);
		}

		private static XElement HTMLLineBreak()
		{
			// The empty element that HTMLOutput places between lines of text.
			return HTMLOutput(GetString(162906), null, true);
		}

		/// <summary>
		/// The person's name as the report shows it (privacy rules applied unless diagnostic),
		/// in an element that carries the person's id.
		/// </summary>
		private static XElement GetPersonText(Person person, bool shortName, bool isDiagnostic)
		{
			if (person == null)
				return null;
			XElement name = HTMLOutput("span", GetName(person, shortName, false, isDiagnostic), false);
			name.SetAttributeValue("id", person.Id);
			return name;
		}

		/// <summary>
		/// One table row of the given values, skipping the columns whose flag is false. Values are
		/// texts or elements; with isHeader the first shown cell is a header cell. headers, when
		/// given, names each column in its cell's title.
		/// </summary>
		private static XElement GetHTMLRow(IEnumerable<object> values, bool[] columns, string[] headers, bool isHeader)
		{
			XElement row = HTMLOutput("tr", null, true);
			int index = 0;
			bool first = true;
			foreach (object value in values)
			{
				// columns and headers are indexed by the value's position, hidden columns
				// included.
				if (columns == null || columns[index])
				{
					// Strings become cell text; any other non-null value is added as a child and
					// the cell gets no text. With values Ann, an element and null, columns true,
					// false, true and isHeader, the row is a th holding Ann followed by an empty
					// td.
					XElement cell = HTMLOutput(isHeader && first ? "th" : "td", value as string, value != null && !(value is string));
					if (value != null && !(value is string))
						cell.Add(value);
					if (headers != null && !string.IsNullOrEmpty(headers[index]))
						cell.SetAttributeValue("title", headers[index]);
					row.Add(cell);
					// Cleared only after a shown cell, so the header cell is the first visible
					// value, not the first value.
					first = false;
				}
				index++;
			}
			return row;
		}

		/// <summary>
		/// The heading row of a table: one header cell per label whose column flag is true.
		/// </summary>
		private static XElement GetHTMLHeaderRow(string[] labels, bool[] columns)
		{
			XElement row = HTMLOutput("tr", null, true);
			// The loop follows labels, so columns must be at least as long as labels.
			for (int index = 0; index < labels.Length; index++)
			{
				if (columns == null || columns[index])
					row.Add(HTMLOutput("th", labels[index], false));
			}
			return row;
		}
		#endregion
		#region Person-based methods
		private IEnumerable<cj<Fact, Person, FactWitnessType>> EnumerateFactsWithWitnesses(Person person)
		{
			// Yields one entry per witness of each of the person's facts, leaving out witnesses
			// who are the person or the selected person; each entry holds the fact, this person
			// and the witness type.
			return person.AllIndividualFacts.SelectMany(fact => fact.Witnesses
				.Where(witness => person.Id != witness.PersonId && !IsSelectedPersonIdProtagonist(witness))
				.Select(witness => new cj<Fact, Person, FactWitnessType>(fact, person, witness.Type)));
		}

		/// <summary>
		/// Reads SelectedPerson.Id, so a selected person must be set before this is called.
		/// </summary>
		private bool IsSelectedPersonIdProtagonist(FactWitness witness)
		{	return StringExtensions.EqualsOrBothEmpty(witness.PersonId, ((WebReportOptions)_options).SelectedPerson.Id, false);
		}

		private dn<au<Person, Person>, Age> CreateNewPersonPairWithAge(au<Person, Person> pair)
		{	return new dn<au<Person, Person>, Age>(pair, AgeCalculator.CalculateDifference(pair.p.BirthDate, pair.s.BirthDate, ((WebReportOptions)_options).CalendarDescriptor));
		}
		#endregion
		#region Helpers
		internal static object GetInvariantCulture() => CultureInfo.InvariantCulture;

		internal static object GetString(int id) => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);

		internal static object FormatString(object provider, object format, object args) => string.Format((IFormatProvider)provider, (string)format, (object[])args);

		internal static object ConcatStrings(object values) => string.Concat((string[])values);

		internal static bool AlwaysTrue() => true;

		internal static bool AlwaysFalse() => false;

		internal static Guid NewGuid() => Guid.NewGuid();

		internal static object CombinePaths(object first, object second) => Path.Combine((string)first, (string)second);

		/// <summary>
		/// Uses string equality, which is ordinal and case-sensitive; two nulls compare equal.
		/// </summary>
		internal static bool StringEquals(object first, object second) => (string)first == (string)second;

		/// <summary>
		/// Any non-string argument throws InvalidCastException at the cast.
		/// </summary>
		internal static bool IsNullOrEmpty(object value) => string.IsNullOrEmpty((string)value);

		/// <summary>Stands for the call to the base object constructor.</summary>
		private static void ahgd()
		{
		}

		/// <summary>
		/// File.Exists returns false rather than throwing for a null or invalid path.
		/// </summary>
		internal static bool FileExists(object path) => File.Exists((string)path);

		internal static long GetStreamLength(object stream) => ((Stream)stream).Length;

		internal static int ReadStream(object stream, byte[] buffer, int offset, int count) => ((Stream)stream).Read(buffer, offset, count);

		internal static object ConcatPair(object first, object second) => string.Concat((string)first, (string)second);

		internal static object ToBase64String(byte[] bytes) => Convert.ToBase64String(bytes);

		internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();

		internal static object GetDirectoryName(object path) => Path.GetDirectoryName((string)path);

		internal static object GetFileNameWithoutExtension(object path) => Path.GetFileNameWithoutExtension((string)path);

		internal static object GetFileName(object path) => Path.GetFileName((string)path);

		internal static object GetDirectoryInfoName(DirectoryInfo directory) => directory.Name;

		internal static object GetDirectoryFullName(DirectoryInfo directory) => directory.FullName;

		internal static object ReplaceText(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);

		internal static XName ToXName(object name) => (string)name;

		internal static void SetElementValue(XElement element, string value) => element.Value = value;

		internal static void AddContent(XElement element, object content) => element.Add(content);

		internal static string NormalizeText(string text, NormalizationForm form) => text.Normalize(form);

		internal static object GetNewLine() => Environment.NewLine;

		internal static object ToSeparatorArray(object separator) => new string[] { (string)separator };

		/// <summary>
		/// StringSplitOptions.None keeps empty entries, so two newlines in a row give an empty
		/// piece and an extra break.
		/// </summary>
		internal static object SplitText(string text, object separators) => text.Split((string[])separators, StringSplitOptions.None);

		internal static void SetAttributeValue(XElement element, XName name, string value) => element.SetAttributeValue(name, value);

		internal static object JoinStrings(string separator, string[] values) => string.Join(separator, values);

		internal static void AddContents(XElement element, object[] content) => element.Add(content);

		/// <summary>The program's version, written in the page header.</summary>
		internal static string GetProgramVersion() => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		#endregion
		#endregion
	}
}
