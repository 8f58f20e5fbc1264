using Genealogy3;

namespace Gedcom.Export
{
	/// <summary>
	/// Holds one family record while GedcomImporter links its couple and children, so the
	/// queries over the members' family links and events can name the family.
	/// </summary>
	internal sealed class EventFilter
	{
		public GedcomFile.FamilyRecord Family;

		/// <summary>A spouse-family link of the husband that points at this family.</summary>
		internal bool MatchesRecordFamily(GedcomFile.Annotation link)
		{
			return link.Id == Family.Id;
		}

		/// <summary>A spouse-family link of the wife that points at this family.</summary>
		internal bool MatchesRecordId(GedcomFile.Annotation link)
		{
			return link.Id == Family.Id;
		}

		/// <summary>An event of the child whose family link points at this family.</summary>
		internal bool MatchesEventFamily2(GedcomFile.Event ev)
		{
			return ev.Family.Href == Family.Id;
		}

		/// <summary>A child-family link of the child that points at this family.</summary>
		internal bool MatchesLinkId(GedcomFile.TaskRecord link)
		{
			return link.Id == Family.Id;
		}

		/// <summary>An adoption event.</summary>
		internal bool IsFamilyEvent(GedcomFile.Event ev)
		{
			return ev.Tag == (string)GedcomImporter.LookupByIndex(39584);
		}

		/// <summary>A birth event.</summary>
		internal bool IsFamilyEventTag(GedcomFile.Event ev)
		{
			return ev.Tag == (string)GedcomImporter.LookupByIndex(37236);
		}

		/// <summary>A sealing to the parents.</summary>
		internal bool IsLinkedFamily(GedcomFile.Event ev)
		{
			return ev.Tag == (string)GedcomImporter.LookupByIndex(43582);
		}

		/// <summary>The adoption event whose code names the adopting parents.</summary>
		internal bool IsTaggedEvent(GedcomFile.Event ev)
		{
			return ev.Tag == (string)GedcomImporter.LookupByIndex(39584);
		}
	}
}
