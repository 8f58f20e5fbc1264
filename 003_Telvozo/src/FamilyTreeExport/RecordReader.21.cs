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

    #endregion
  }
}
