/*
 * Converts story content between formats named by StringTable strings, with a WPF FlowDocument as
 * the common middle step. Stories come from LiteDB file storage through FamilyTreeContext, and
 * in-memory IFormattedText values come from their Text and Format properties. Each path copies the
 * content unchanged when the source and target formats match; otherwise it hands a stream to
 * ConvertStreamToText or ConvertStreamToBytes. Those two helpers load the stream into a TextRange
 * by source format, save it by target format, and pass some outputs through further markup
 * converters. The methods that read storage or convert content catch exceptions, log them through
 * ReportingService.SubmitLog, and return an empty or null result.
 */
namespace StoryText
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Annotations.Storage;
    using System.Windows.Documents;

    using aw;

    using Telvozo.MyFamilyTree;

    using ErrorReporting;

    using FamilyTree.Persistence;

    using LiteDB;

    using Localization3;

    using StringExtensions;

    using XmlConversion;

    using XmlTextTransform;

    /// <summary>
    /// Holds no state of its own; the methods use only their arguments, the shared database from
    /// FamilyTreeContext.Instance, and StringTable lookups.
    /// </summary>
    internal static class StoryConverter
    {
        #region Methods

        /// <summary>
        /// Maps a descriptive value to a format string. If any of four table strings appears in it,
        /// the result is the format that the converters send through ConvertHtmlToXaml; otherwise
        /// the result is the format they load as plain text.
        /// </summary>
        internal static string ResolveFormatName(object value)
        {
            // A null value is treated as an empty string, so it matches none of the four checks
            // and falls through to the plain-text format. A non-string value throws
            // InvalidCastException here, because this method has no try block.
            if (StringHelpers.Contains((string)value ?? string.Empty, StringTable.GetString(19932), StringComparison.OrdinalIgnoreCase))
            {
                return StringTable.GetString(19960);
            }

            if (StringHelpers.Contains((string)value ?? string.Empty, StringTable.GetString(19940), StringComparison.OrdinalIgnoreCase))
            {
                return StringTable.GetString(19960);
            }

            if (StringHelpers.Contains((string)value ?? string.Empty, StringTable.GetString(17408), StringComparison.OrdinalIgnoreCase))
            {
                return StringTable.GetString(19960);
            }

            if (StringHelpers.Contains((string)value ?? string.Empty, StringTable.GetString(19948), StringComparison.OrdinalIgnoreCase))
            {
                return StringTable.GetString(19960);
            }

            // This is also the format used when nothing matched, so unrecognised values are
            // handled as plain text.
            return StringTable.GetString(14472);
        }

        /// <summary>
        /// Converts each item to the plain-text format and joins the results. A single item is
        /// returned bare and trimmed. With more items, each one is run through format string 19982
        /// with a running number starting at 1, and the results are concatenated.
        /// </summary>
        internal static string JoinFormattedTexts(IEnumerable<IFormattedText> texts)
        {
            if (texts == null)
            {
                return string.Empty;
            }

            var temp = string.Empty;
            var count = 1;
            // Materialises the sequence once so that Length is known before the loop and a lazy
            // source is not enumerated twice.
            var enumerable = texts as IFormattedText[] ?? texts.ToArray();
            var len = enumerable.Length;

            // An empty sequence runs no iterations and returns the empty temp. A null item yields
            // an empty string from ExtractFormattedText, so it still takes a number.
            foreach (var x in enumerable)
            {
                var y = ExtractFormattedText(x, StringTable.GetString(14472));

                // len is fixed before the loop, so this exits on the first and only item. For
                // example, one item "  Hi  " returns "Hi" with no numbering applied.
                if (len == 1)
                {
                    return y.Trim();
                }

                // With three items, count takes the values 1, 2 and 3 across the three format
                // calls.
                temp += string.Format(CultureInfo.CurrentCulture, StringTable.GetString(19982), count, y?.Trim());
                count++;
            }

            return temp;
        }

        /// <summary>
        /// Reads the annotation store saved with a story and returns one converted string for each
        /// matching cargo. Content is read as format 13820 and converted to targetFormat.
        /// </summary>
        internal static IEnumerable<string> ReadStoryAnnotations(object story, object targetFormat)
        {
            if (story == null || !((Story)story).HasStory)
            {
                return Array.Empty<string>();
            }

            var result = new List<string>();

            try
            {
                using (var ms = new MemoryStream())
                {
                    // The check is on FileId, but the lookup below uses AnnotationsFileId. Either
                    // missing value ends with an empty list.
                    if (((Story)story).FileId == null)
                    {
                        return result;
                    }

                    // The null-conditional operators turn a missing database or file storage into
                    // a null innerFile, so the method returns an empty list instead of throwing.
                    var innerFile = FamilyTreeContext.Instance.GetDatabase()?.FileStorage?.FindById(((Story)story).AnnotationsFileId);
                    if (innerFile == null)
                    {
                        return result;
                    }

                    innerFile.CopyTo(ms);

                    var store = new XmlStreamStore(ms);
                    foreach (var annotation in store.GetAnnotations())
                    {
                        // Only cargos whose Name equals table string 325062 are used. Of each one,
                        // only the first content element is read, as base64.
                        foreach (var resource in annotation.Cargos.Where(m => m.Name == StringTable.GetString(325062)))
                        {
                            using (var ms2 = new MemoryStream(Convert.FromBase64String(resource.Contents[0].InnerText)))
                            {
                                // The decoded bytes are loaded as format 13820, the format
                                // ConvertStreamToText reads as XAML.
                                result.Add(ConvertStreamToText(ms2, StringTable.GetString(13820), targetFormat));
                            }
                        }
                    }

                    store.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The list is returned after logging, so any strings added before the failure are
                // kept.
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return result;
        }

        /// <summary>
        /// Returns the story content as bytes in targetFormat. It returns null for a null story, a
        /// story without content, a failure, or a target format the converter does not handle.
        /// </summary>
        internal static byte[] LoadStoryBytes(object story, object targetFormat)
        {
            if (story == null)
            {
                return null;
            }

            if (!((Story)story).HasStory)
            {
                return null;
            }

            try
            {
                var format = (string)((Story)story).StoryFormat;
                // If FindById finds no file, OpenRead is called on null. The resulting
                // NullReferenceException is caught below, logged, and the method returns null.
                var file = FamilyTreeContext.Instance.GetDatabase().FileStorage.FindById(((Story)story).FileId).OpenRead();

                try
                {
                    // Matching formats skip the FlowDocument round trip entirely, so the stored
                    // bytes come back unchanged.
                    if (format == (string)targetFormat)
                    {
                        using (var ms = new MemoryStream())
                        {
                            file.CopyTo(ms);

                            return ms.ToArray();
                        }
                    }

                    return ConvertStreamToBytes(file, format, targetFormat);
                }
                finally
                {
                    // Disposes the storage stream on every path, including when the converter
                    // throws.
                    file?.Dispose();
                }
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return null;
        }

        /// <summary>
        /// Byte-returning counterpart of ExtractFormattedText, with the same shortcuts. Null, empty
        /// or whitespace-only text gives null rather than an empty array.
        /// </summary>
        internal static byte[] EncodeFormattedText(object formattedText, object targetFormat)
        {
            if (formattedText == null)
            {
                return null;
            }

            var text = ((IFormattedText)formattedText).Text;

            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            try
            {
                var what = ((IFormattedText)formattedText).Format;
                var target = (string)targetFormat;

                // The shortcuts below cover only the listed pairs of target and source formats.
                // Any other pair, or a shortcut whose source does not match, falls through to the
                // full conversion at the end.
                if (target == StringTable.GetString(14098))
                {
                    if (what == StringTable.GetString(14098))
                    {
                        return Encoding.UTF8.GetBytes(text);
                    }

                    if (what == StringTable.GetString(14472))
                    {
                        // A plain-text source for target 14098 is turned into that format by
                        // TextHelper.ConvertPlainText rather than by going through a FlowDocument.
                        return Encoding.UTF8.GetBytes(TextHelper.ConvertPlainText(text));
                    }
                }
                else if (target == StringTable.GetString(14472))
                {
                    if (what == StringTable.GetString(14472))
                    {
                        return Encoding.UTF8.GetBytes(text);
                    }
                }
                else if (target == StringTable.GetString(13820))
                {
                    if (what == StringTable.GetString(13820))
                    {
                        return Encoding.UTF8.GetBytes(text);
                    }
                }

                // The text is encoded as UTF-8 and wrapped in a stream so the shared converter can
                // load it by its Format.
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                {
                    return ConvertStreamToBytes(ms, what, targetFormat);
                }
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return null;
        }

        /// <summary>
        /// Text-returning counterpart of LoadStoryBytes. Every failure, or a story without content,
        /// yields an empty string instead of null.
        /// </summary>
        internal static string ReadStoryText(object story, object targetFormat)
        {
            if (story == null)
            {
                return string.Empty;
            }

            if (!((Story)story).HasStory)
            {
                return string.Empty;
            }

            try
            {
                var format = (string)((Story)story).StoryFormat;

                using (var file = FamilyTreeContext.Instance.GetDatabase().FileStorage.FindById(((Story)story).FileId).OpenRead())
                {
                    if (format == (string)targetFormat)
                    {
                        // StreamReader still detects and skips a leading byte order mark.
                        // UTF8Encoding(false) only sets the fallback encoding.
                        using (var sr = new StreamReader(file, new UTF8Encoding(false)))
                        {
                            return sr.ReadToEnd();
                        }
                    }

                    // The using block disposes the file after the conversion returns.
                    return ConvertStreamToText(file, format, targetFormat);
                }
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the text of an IFormattedText in targetFormat. Equal formats return the text
        /// unchanged; a plain-text source aimed at format 14098 goes through
        /// TextHelper.ConvertPlainText; every other pair goes through ConvertStreamToText.
        /// </summary>
        internal static string ExtractFormattedText(object formattedText, object targetFormat)
        {
            if (formattedText == null)
            {
                return string.Empty;
            }

            var text = ((IFormattedText)formattedText).Text;

            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            try
            {
                var what = ((IFormattedText)formattedText).Format;
                var target = (string)targetFormat;

                if (target == StringTable.GetString(14098))
                {
                    if (what == StringTable.GetString(14098))
                    {
                        return text;
                    }

                    if (what == StringTable.GetString(14472))
                    {
                        return TextHelper.ConvertPlainText(text);
                    }
                }
                else if (target == StringTable.GetString(14472))
                {
                    if (what == StringTable.GetString(14472))
                    {
                        return text;
                    }
                }
                else if (target == StringTable.GetString(13820))
                {
                    if (what == StringTable.GetString(13820))
                    {
                        return text;
                    }
                }

                // For example, a source in format 13820 with target 14472 reaches this point and
                // is loaded as XAML, and the TextRange text is returned.
                using (var inMs = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                {
                    return ConvertStreamToText(inMs, what, targetFormat);
                }
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return string.Empty;
        }

        /// <summary>
        /// Loads source into an empty FlowDocument according to sourceFormat, then serialises it
        /// according to targetFormat. An unrecognised source format leaves the range empty, and an
        /// unrecognised target format returns an empty string.
        /// </summary>
        private static string ConvertStreamToText(object source, object sourceFormat, object targetFormat)
        {
            try
            {
                var document = new FlowDocument();
                // The range spans the whole empty document, so Load replaces its entire content
                // and Save writes it all out.
                var range = new TextRange(document.ContentStart, document.ContentEnd);
                var from = (string)sourceFormat;
                var to = (string)targetFormat;

                if (from == StringTable.GetString(14098))
                {
                    range.Load((Stream)source, DataFormats.Rtf);
                }
                else if (from == StringTable.GetString(14472))
                {
                    range.Load((Stream)source, DataFormats.Text);
                }
                else if (from == StringTable.GetString(13820))
                {
                    range.Load((Stream)source, DataFormats.Xaml);
                }
                else if (from == StringTable.GetString(19960))
                {
                    // Disposing this reader also closes the caller's source stream, so the stream
                    // cannot be read again after this branch.
                    using (var reader = new StreamReader((Stream)source, new UTF8Encoding(false)))
                    {
                        // Input in format 19960 is first turned into XAML by ConvertHtmlToXaml,
                        // because TextRange cannot load that format directly.
                        var xaml = XamlFromHtmlConverter.ConvertHtmlToXaml(reader.ReadToEnd(), false);
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xaml)))
                        {
                            range.Load(ms, DataFormats.Xaml);
                        }
                    }
                }

                if (to == StringTable.GetString(14098))
                {
                    using (var rtf = new MemoryStream())
                    {
                        range.Save(rtf, DataFormats.Rtf);
                        // The RTF that TextRange saves is decoded as UTF-8 to produce the returned
                        // string.
                        return Encoding.UTF8.GetString(rtf.ToArray());
                    }
                }

                if (to == StringTable.GetString(14472))
                {
                    return range.Text;
                }

                if (to == StringTable.GetString(13820))
                {
                    using (var data = new MemoryStream())
                    {
                        range.Save(data, DataFormats.Xaml);
                        return Encoding.UTF8.GetString(data.ToArray());
                    }
                }

                // Format 19960 output is produced by saving XAML and passing it through
                // XmlMarkupConverter.ConvertMarkup.
                if (to == StringTable.GetString(19960))
                {
                    using (var data = new MemoryStream())
                    {
                        range.Save(data, DataFormats.Xaml);
                        return XmlMarkupConverter.ConvertMarkup(Encoding.UTF8.GetString(data.ToArray()));
                    }
                }

                // Format 20006 output is produced the same way, but through
                // XmlTextTransformer.ConvertXmlFragment.
                if (to == StringTable.GetString(20006))
                {
                    using (var data = new MemoryStream())
                    {
                        range.Save(data, DataFormats.Xaml);
                        return XmlTextTransformer.ConvertXmlFragment(Encoding.UTF8.GetString(data.ToArray()));
                    }
                }
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return string.Empty;
        }

        /// <summary>
        /// Byte-returning twin of ConvertStreamToText, with the same loading rules. RTF and XAML
        /// come back as the raw saved bytes, and the other targets come back as UTF-8 encoded
        /// strings.
        /// </summary>
        private static byte[] ConvertStreamToBytes(object source, object sourceFormat, object targetFormat)
        {
            try
            {
                var document = new FlowDocument();
                var range = new TextRange(document.ContentStart, document.ContentEnd);
                var from = (string)sourceFormat;
                var to = (string)targetFormat;

                if (from == StringTable.GetString(14098))
                {
                    range.Load((Stream)source, DataFormats.Rtf);
                }
                else if (from == StringTable.GetString(14472))
                {
                    range.Load((Stream)source, DataFormats.Text);
                }
                else if (from == StringTable.GetString(13820))
                {
                    range.Load((Stream)source, DataFormats.Xaml);
                }
                else if (from == StringTable.GetString(19960))
                {
                    using (var reader = new StreamReader((Stream)source, new UTF8Encoding(false)))
                    {
                        var xaml = XamlFromHtmlConverter.ConvertHtmlToXaml(reader.ReadToEnd(), false);
                        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xaml)))
                        {
                            range.Load(ms, DataFormats.Xaml);
                        }
                    }
                }

                // Unlike the text version, the saved RTF bytes are returned without being decoded.
                if (to == StringTable.GetString(14098))
                {
                    using (var ms = new MemoryStream())
                    {
                        range.Save(ms, DataFormats.Rtf);
                        return ms.ToArray();
                    }
                }

                if (to == StringTable.GetString(14472))
                {
                    return Encoding.UTF8.GetBytes(range.Text);
                }

                if (to == StringTable.GetString(13820))
                {
                    using (var ms = new MemoryStream())
                    {
                        range.Save(ms, DataFormats.Xaml);
                        return ms.ToArray();
                    }
                }

                if (to == StringTable.GetString(19960))
                {
                    using (var ms = new MemoryStream())
                    {
                        range.Save(ms, DataFormats.Xaml);
                        var htmlString = XmlMarkupConverter.ConvertMarkup(Encoding.UTF8.GetString(ms.ToArray()));
                        return Encoding.UTF8.GetBytes(htmlString);
                    }
                }

                // Any target format not matched here or above falls out of the try block and
                // returns null.
                if (to == StringTable.GetString(20006))
                {
                    using (var ms = new MemoryStream())
                    {
                        range.Save(ms, DataFormats.Xaml);
                        var converted = XmlTextTransformer.ConvertXmlFragment(Encoding.UTF8.GetString(ms.ToArray()));
                        return Encoding.UTF8.GetBytes(converted);
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, the method still reaches the final return null, so callers
                // receive null on failure.
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return null;
        }

        #endregion
    }
}
