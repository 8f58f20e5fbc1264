/*
 * Turns stored story content into plain text, and plain text into RTF. GetAllText prefers the
 * story's import text. Otherwise it reads the stored RTF file and lets a WinForms RichTextBox
 * strip the formatting. GetAllAnnotations reads the annotations file as an XML annotation store
 * and collects the text of each "text" cargo. Read failures are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Annotations;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Annotations.Storage;

namespace Telvozo.MyFamilyTree
{
	class RichTextHelper
	{
		internal static string GetAllText(Story s)
		{
			// A story flagged as having no content yields null, but a null story passes this
			// check.
			if (s != null && !s.HasStory)
				return null;
			// use the import text where present
			if (!string.IsNullOrWhiteSpace(s?.ImportText))
				return s.ImportText;

			// get richtext content from FileStorage
			try
			{
				using (var rtb = new System.Windows.Forms.RichTextBox())
				using (var source = Data.Instance.StoriesDb.FileStorage.FindById(s?.FileId).OpenRead())
				using (var sr = new StreamReader(source, Encoding.UTF8))
				{
					rtb.Rtf = sr.ReadToEnd();
					return rtb.Text;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex, true);
			}
			// This line is reached only after a logged failure, so an error gives an empty string
			// while a story without content gives null.
			return string.Empty;
		}

		internal static List<string> GetAllAnnotations(Story s)
		{
			var result = new List<string>();
			if (s != null && !s.HasStory)
				return result;

			try
			{
				using (var annotations = new MemoryStream())
				{
					if (s == null || s.FileId == null)
						return result;
					var file = Data.Instance.StoriesDb?.FileStorage?.FindById(s?.AnnotationsFileId);
					if (file == null)
						return result;

					file.CopyTo(annotations);
					var store = new XmlStreamStore(annotations);
					foreach (Annotation annotation in store?.GetAnnotations())
						foreach (AnnotationResource annotationText in annotation.Cargos.Where(c => c.Name == "text"))
						{
							var doc = new FlowDocument();
							var richTextRange = new TextRange(doc.ContentStart, doc.ContentEnd);
							// Only the first content node of each cargo is read. It holds base64
							// XAML, which is loaded into a fresh FlowDocument to extract its plain
							// text.
							using (var memorystream = new MemoryStream(Convert.FromBase64String(annotationText.Contents[0].InnerText)))
								richTextRange.Load(memorystream, DataFormats.Xaml);
							if (!richTextRange.IsEmpty)
								result.Add(richTextRange.Text);
						}
				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex, true);
			}
			return result;
		}

		internal static string ToRtf(string text)
		{
			// build rtf from plain text and convert unicode to escaped ascii
			var sb = new StringBuilder();
			sb.Append("RTF_HEADER");
			string nextString = text;
			for (int i = 0; i < nextString.Length; i++)
			{
				char c = nextString[i];
				switch (c)
				{
					case '\\':
					case '{':
					case '}':
						sb.Append('\\').Append(c);
						break;
					case '\n':
						sb.Append("RTF_LINE_BREAK");
						break;
					// Carriage returns are dropped so that a CRLF pair yields a single line break.
					case '\r':
						break;
					default:
						if (c > 127)
							sb.Append('\\').Append('u').Append(Convert.ToUInt32(c)).Append('?');
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append("RTF_FOOTER");
			return sb.ToString();
		}
	}
}
