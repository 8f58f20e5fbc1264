/*
 * Holds the values of one media record: form, title, description, date, file, media type, source
 * path, path, file name, rating, citations, a linked object id and an import line. Each value has
 * its own getter and setter that store or return the field with no checking or conversion. Note
 * handling comes from ObjectBaseWithNote. Every accessor is marked NoInlining, so each read and
 * write stays a real call, and since no setter touches another field, callers may fill values in
 * any order.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.Watchers {
  internal sealed class GedcomMediaObject : ObjectBaseWithNote {
    #region Variables

    private string form;
    private string title;
    private string description;
    /// <summary>
    /// Nullable, so null stands for "no date" instead of a default DateTime value.
    /// </summary>
    private DateTime? date;
    private string mediaFile;
    private SourceMediaType mediaType;
    private string sourcePath;
    private string path;
    private string fileName;
    /// <summary>
    /// Null means no rating was set, which keeps an unset value apart from a rating of 0.
    /// </summary>
    private double? rating;
    /// <summary>
    /// Readonly and exposed only through the getter-only Citations property, so every read returns
    /// the same reference and callers cannot swap in another collection.
    /// </summary>
    private readonly CitationCollection citations;
    private string linkedObjectId;
    /// <summary>
    /// Stays 0 until SetImportLine is called, so an unset value looks the same as an explicit 0.
    /// </summary>
    private long importLine;

    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetMediaForm() {
      return form;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMediaForm(string res) {
      form = res;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetMediaTitle() {
      return title;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMediaTitle(string param) {
      title = param;
    }

    public string Description {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return description;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        description = value;
      }
    }

    public DateTime? Date {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return date;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        date = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetMediaFile() {
      return mediaFile;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMediaFile(string task) {
      mediaFile = task;
    }

    public SourceMediaType MediaType {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return mediaType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        mediaType = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetSourcePath() {
      return sourcePath;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSourcePath(string spec) {
      sourcePath = spec;
    }

    public string Path {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return path;
      }
      // Only code in this assembly can assign Path; the same restriction holds for FileName,
      // Rating, the linked object id and the import line, while the other setters are public.
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal set {
        path = value;
      }
    }

    public string FileName {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return fileName;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal set {
        fileName = value;
      }
    }

    public double? Rating {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return rating;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal set {
        rating = value;
      }
    }

    public CitationCollection Citations {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return citations;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetLinkedObjectId() {
      return linkedObjectId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetLinkedObjectId(string def) {
      linkedObjectId = def;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetImportLine() {
      return importLine;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetImportLine(long removeTASKAt) {
      importLine = removeTASKAt;
    }


    /// <summary>
    /// Takes no input and returns true on every call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Boolean NewDistributedProducer() {
      return true;
    }

    /// <summary>
    /// Returns false on every call without reading any state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Boolean ReadDistributedProducer() {
      return false;
    }

    /// <summary>
    /// Only forwards to ContextPublisherStub.VerifyFailureUtils; no field of this class is read or
    /// changed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void MapDistributedProducer() {
      Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }


  }
}
