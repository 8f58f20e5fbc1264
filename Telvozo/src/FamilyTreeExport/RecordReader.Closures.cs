using System;

using Telvozo.MyFamilyTree;
using Core;
using Core.Contexts;
using Gedcom2;

namespace FamilyTreeExport
{
  /// <summary>
  /// GEDCOM Importer.
  /// </summary>
  internal partial class RecordReader : GedcomImporter<SpacedTextParser>
  {
    #region nested types

    /// <summary>
    /// Accessors for packaged files and objects.
    /// </summary>
    private sealed partial class PackagedFileAccessors
    {
      /// <summary>
      /// Each accessor takes an object, and its cast throws InvalidCastException when the argument
      /// is of another type.
      /// </summary>
      internal static bool IsPackageResolved( object file )
      {
        return ( (PackagedFile)file ).IsResolved;
      }

      internal static PackagedFileType GetFileType( object file )
      {
        return ( (PackagedFile)file ).Type;
      }

      internal static object GetObjectId( object item )
      {
        return ( (ObjectBase)item ).Id;
      }

      /// <summary>
      /// This compares string values rather than references, and two nulls count as equal.
      /// </summary>
      internal static bool AreStringsEqual( object first, object second )
      {
        return (string)first == (string)second;
      }
    }

    /// <summary>
    /// Builds typed values from descriptors of a source event.
    /// </summary>
    private sealed class DescriptorBuilder
    {
      /// <summary>
      /// Source must be set before BuildDescriptor is called.
      /// </summary>
      public Gedcom5.SourceEvent Source;
      public Func<string, Gedcom5.TypedValue> Factory;

      /// <summary>
      /// Parse variable descriptor.
      /// </summary>
      /// <param name="descriptor">Descriptor string to be parsed.</param>
      /// <returns>Typed value.</returns>
      internal Gedcom5.TypedValue BuildDescriptor( string descriptor )
      {
        // The descriptor is trimmed of surrounding whitespace, and the number always comes from
        // the source event's type, never from the descriptor text.
        Gedcom5.TypedValue value = new Gedcom5.TypedValue();
        value.SetText( descriptor.Trim() );
        value.SetNumber( Source.Type.GetNumber() );
        return value;
      }
    }

    /// <summary>
    /// Finds the BLOB record that points to the one named by FilterValue.
    /// </summary>
    private sealed class ItemMatcher
    {
      public string FilterValue;

      internal bool MatchesValue(Gedcom5.MultimediaRecord r) { return r.GetMediaKind() == FilterValue; }

      internal bool MatchesValueEquals(Gedcom5.MultimediaRecord r) { return string.Equals(r.GetMediaKind(), FilterValue); }
    }

    /// <summary>
    /// Holds one file reference of a media record, so the warning can name it later.
    /// </summary>
    private sealed class FileContext
    {
      public Gedcom5.MediaFile FileReference;

      internal void WriteReferenceWarning()
      {
        AddLogEntry(FileReference.GetFileSize(), string.Format(System.Globalization.CultureInfo.CurrentCulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileReferenceNotSupported, FileReference.Reference));
      }
    }

    /// <summary>
    /// Holds the photo made from a file reference, to find a file of the collection that was
    /// resolved from the same place.
    /// </summary>
    private sealed class PackageContext
    {
      public Photo ReferencePhoto;

      internal bool MatchesResolveInfo(PackagedFile file) { return file.ResolveInfo == ReferencePhoto.ResolveInfo; }
    }

    /// <summary>
    /// Limits the alias, event and family-link lookups of ImportFamilies to one family.
    /// </summary>
    private sealed class EventFilterClosure
    {
      public Gedcom5.Family2 Family;

      internal bool MatchesSourceChangeId(Gedcom5.Alias a) { return a.GetAlias() == Family.Id; }

      internal bool MatchesSourceChangeFamily(Gedcom5.Alias a) { return a.GetAlias() == Family.Id; }

      internal bool MatchesEventFamily(Gedcom5.Event e) { return e.Family == Family.Id; }

      internal bool MatchesStatusFamily(Gedcom5.FamilyLink l) { return l.GetFamilyId() == Family.Id; }

      /// <summary>An adoption event into this family.</summary>
      internal bool MatchesEventFamilyAndTag(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(39584) && e.Family == Family.Id; }

      /// <summary>A birth event into this family.</summary>
      internal bool MatchesEventId(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(37236) && e.Family == Family.Id; }

      /// <summary>A christening event into this family.</summary>
      internal bool MatchesEventTagAndFamily(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(39526) && e.Family == Family.Id; }

      internal bool MatchesEventTag(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(39584) && e.Family == Family.Id; }
    }

    #endregion
  }
}
