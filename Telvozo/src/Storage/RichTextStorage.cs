/*
 * Converts story and formatted text between RTF bytes, plain text and the tree database's file
 * storage. ReplaceText edits RTF by loading it into a FlowDocument, swapping one character range
 * and saving the result. The Read methods return a plain/RTF pair, or two nulls when there is
 * nothing to read or conversion throws.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using Telvozo.MyFamilyTree;
using ErrorReporting;
using FamilyTree.Persistence;
using FlowDocumentHelpers;
using LiteDB;
using StoryText;

namespace Storage
{
  abstract class RichTextStorage
  {
    internal static (string plain, byte[] rtf) ReplaceText(string plain, byte[] bytes, int index, int length, string replacement)
    {
      var document = new FlowDocument();
      var range = new TextRange(document.ContentStart, document.ContentEnd);
      using (var stream = new MemoryStream(bytes))
        range.Load(stream, DataFormats.Rtf);

      // Offsets count characters in the loaded document; for example, index 3 with length 2
      // selects the two characters that follow the first three.
      var selectionStart = FlowDocumentExtensions.GetPointerAtOffset(document, index);
      var selectionEnd = FlowDocumentExtensions.GetPointerAtOffset(document, index + length);
      // If either offset cannot be mapped to a pointer, nothing is replaced and the loaded content
      // is saved back unchanged.
      if (selectionStart is not null && selectionEnd is not null)
      {
        range.Select(selectionStart, selectionEnd);
        // A null replacement deletes the selected range.
        range.Text = replacement ?? string.Empty;
      }
      // Reselecting the whole document makes the returned text and the saved RTF cover everything,
      // not just the edited span.
      range.Select(document.ContentStart, document.ContentEnd);

      using var memoryStream = new MemoryStream();
      range.Save(memoryStream, DataFormats.Rtf);

      return (range.Text, memoryStream.ToArray());
    }

    /// <summary>
    /// Does nothing when there is no database, story or stored file. Otherwise it writes the bytes
    /// into the existing file entry and sets the story's hash.
    /// </summary>
    internal static void WriteStoryFile(Story story, byte[] rtfBytes)
    {
      // Each step is null-conditional, so a missing database, story or file entry leaves stream
      // null and triggers the early return.
      var storage = FamilyTreeContext.Instance.GetDatabase()?.FileStorage;
      var fileInfo = storage?.FindById(story?.FileId);
      LiteFileStream stream = fileInfo?.OpenWrite();
      if (stream is null)
        return;

      using (stream)
      using (var memoryStream = new MemoryStream(rtfBytes))
        memoryStream.CopyTo(stream);
      // The tree's change check reads the story's hash, so it is taken of what was written.
      story.StoryHash = FileHashing.PathResolver.ComputeFileHash(new MemoryStream(rtfBytes));
    }

    internal static (string plainText, byte[] rtfBytes) ReadStory(Story story)
    {
      // Only a non-null story without content returns early; a null story still goes on to the
      // converter.
      if (story is not null && !story.HasStory)
        return (null, null);

      try
      {
        var plainText = StoryConverter.ReadStoryText(story, DataFormats.Text);
        var rtfBytes = StoryConverter.LoadStoryBytes(story, DataFormats.Rtf);
        return (plainText, rtfBytes);
      }
      catch (Exception ex)
      {
        // Conversion failures are logged and become a pair of nulls instead of propagating.
        ReportingService.SubmitLog(ex, true, null, null, null, null);
        return (null, null);
      }
    }

    internal static (string plainText, byte[] rtfBytes) ReadFormattedText(IFormattedText text)
    {
      // Empty or whitespace-only text skips conversion and yields a pair of nulls.
      if (string.IsNullOrWhiteSpace(text.Text))
        return (null, null);

      try
      {
        var plainText = StoryConverter.ExtractFormattedText(text, DataFormats.Text);
        var rtfBytes = StoryConverter.EncodeFormattedText(text, DataFormats.Rtf);
        return (plainText, rtfBytes);
      }
      catch (Exception ex)
      {
        ReportingService.SubmitLog(ex, true, null, null, null, null);
        return (null, null);
      }
    }
  }
}
