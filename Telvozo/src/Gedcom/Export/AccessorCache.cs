using Genealogy3;

namespace Gedcom.Export
{
	/// <summary>
	/// The shared delegates of GedcomImporter's queries over references, name parts and event
	/// types. Type values are compared with the hidden tag texts the GEDCOM 7 writer puts under
	/// TYPE, so a part typed by the writer lands back in the field it came from.
	/// </summary>
	internal sealed class AccessorCache
	{
		public static readonly AccessorCache Instance = new AccessorCache();

		/// <summary>A reference of the unique-id kind, the one whose id is a GUID.</summary>
		internal bool IsSpecifiedKind(GedcomFile.ReferenceRecord reference)
		{
			return reference.Kind == (string)GedcomImporter.LookupByIndex(43368);
		}

		internal string NameOfItem(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		internal string NameOfEntry(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		internal string GetNoteText(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		internal string RunReadFlatNote(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		internal string GetPlaceText(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		internal string GetDateText(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		internal string GetCitationText(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		internal string GetRepositoryText(GedcomFile.NamePart part)
		{
			return part.Name;
		}

		/// <summary>A given-name part typed as the first given name.</summary>
		internal bool IsTaggedAsPrimary(GedcomFile.NamePart part)
		{
			return part.Type == (string)GedcomImporter.LookupByIndex(54252);
		}

		/// <summary>A given-name part typed as a further given name.</summary>
		internal bool IsTaggedAsSecondary(GedcomFile.NamePart part)
		{
			return part.Type == (string)GedcomImporter.LookupByIndex(54268);
		}

		/// <summary>A given-name part typed as the call name.</summary>
		internal bool IsTaggedAsTertiary(GedcomFile.NamePart part)
		{
			return part.Type == (string)GedcomImporter.LookupByIndex(54286);
		}

		/// <summary>A part that carries no type.</summary>
		internal bool IsBlankValue(GedcomFile.NamePart part)
		{
			return string.IsNullOrWhiteSpace(part.Type);
		}

		/// <summary>A surname part that carries no type, so a plain surname.</summary>
		internal bool HasNonEmptyValue(GedcomFile.NamePart part)
		{
			return string.IsNullOrWhiteSpace(part.Type);
		}

		/// <summary>A surname part typed as a patronym.</summary>
		internal bool IsTypeMatch(GedcomFile.NamePart part)
		{
			return part.Type == (string)GedcomImporter.LookupByIndex(54306);
		}

		/// <summary>A surname part typed as a matronym.</summary>
		internal bool IsKindMatch(GedcomFile.NamePart part)
		{
			return part.Type == (string)GedcomImporter.LookupByIndex(54332);
		}

		/// <summary>One event keyword of a source's data, read as an event type.</summary>
		internal GedcomFile.TypeCode ParseDescriptor(string keyword)
		{
			return new GedcomFile.TypeCode { Formal = keyword };
		}
	}
}
