/*
 * Defines the public enums for family-tree data and for report, list and photo options: media and
 * parent-child kinds, roles, sex, spouse status and type, task fields, sort and group columns, and
 * web report types. Most members carry explicit numbers and several types are marked Serializable,
 * so a stored or cast value depends on the numbers, not the names. SpouseRelationshipStatus is the
 * one type whose numbers come only from member order.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	[Serializable]
	public enum PackagedFileType
	{
		Photo = 0,
		AudioVideo = 1,
		Attachment = 2,
		Image = 3
	}

	[Serializable]
	public enum ParentChildModifier
	{
		/// <summary>
		/// The birth-parent sense is spread over Natural 0, Birth 12, Bio 13 and Biological 16, and
		/// adoption over Adopted 1 and Adoptive 11, so a check for either sense must list each of
		/// its values.
		/// </summary>
		Natural = 0,
		Adopted = 1,
		Foster = 2,
		Step = 3,
		Guardian = 4,
		Sealing = 5,
		Custom = 6,
		Witness = 7,
		GodParent = 8,
		Sponsor = 9,
		None = 10,
		Adoptive = 11,
		Birth = 12,
		Bio = 13,
		NotYetKnown = 14,
		Unknown = 15,
		Biological = 16
	}

	public enum ParentageListColumnSort
	{
		PersonSortName = 0,
		PersonDisplayName = 1,
		Parents = 2,
		Status = 3
	}

	public enum PeopleListColumnSort
	{
		PersonSortName = 0,
		PersonDisplayName = 1,
		BirthDate = 2,
		BirthPlace = 3,
		DeathDate = 4,
		DeathPlace = 5,
		MarriageDate = 6,
		MarriagePlace = 7,
		FirstName = 8,
		LastName = 9,
		/// <summary>
		/// DisplayName at 10 is a separate value from PersonDisplayName at 1.
		/// </summary>
		DisplayName = 10
	}

	public enum PhotoColor
	{
		None = 0,
		GreyScale = 1,
		SepiaTone = 2,
		Kodachrome = 3,
		Lomograph = 4,
		Polaroid = 5,
		Inversion = 6
	}

	public enum PhotoRotateFlip
	{
		RotateNone = 0,
		Rotate90 = 1,
		Rotate180 = 2,
		Rotate270 = 3,
		RotateNoneFlipX = 4,
		Rotate180FlipX = 5,
		Rotate90FlipX = 6,
		Rotate270FlipX = 7,
		RotateNoneFlipY = 8
	}

	public enum PlacesColumnSort
	{
		PlaceDescription = 0,
		Frequency = 1,
		Place = 2
	}

	public enum PlacesGroup
	{
		PlaceDescription = 0,
		Person = 1,
		/// <summary>
		/// None is 2, so a PlacesGroup that hasn't been set means grouping by PlaceDescription.
		/// </summary>
		None = 2
	}

	public enum PlacesReportType
	{
		Places = 0,
		PlacesWithTimes = 1,
		Lifetimes = 2,
		PeopleMovements = 3
	}

	public enum PrintMode
	{
		Element = 0,
		Text = 1
	}

	[Serializable]
	public enum Quality
	{
		Weak = 0,
		Satisfactory = 1,
		Good = 2,
		Excellent = 3,
		/// <summary>
		/// Blank is 4, above Excellent at 3, so an ordered test such as quality &gt;= Quality.Good
		/// also lets Blank through.
		/// </summary>
		Blank = 4
	}

	[Serializable]
	public enum RelationshipType
	{
		Child = 0,
		Parent = 1,
		Sibling = 2,
		Spouse = 3
	}

	[Serializable]
	public enum Role
	{
		Witness = 0,
		GodParent = 1,
		Sponsor = 2,
		Relative = 3,
		Friend = 4,
		Bestman = 5,
		Bridesmaid = 6,
		PageBoy = 7,
		Husband = 8,
		Wife = 9,
		SpousePartner = 10,
		Father = 11,
		Mother = 12,
		Parent = 13,
		Son = 14,
		Daughter = 15,
		Child = 16,
		Brother = 17,
		Sister = 18,
		Sibling = 19,
		GrandFather = 20,
		GrandMother = 21,
		GrandParent = 22,
		GrandSon = 23,
		GrandDaughter = 24,
		GrandChild = 25,
		Cousin = 26,
		Uncle = 27,
		Aunt = 28,
		Neighbor = 29,
		Officiator = 30,
		MultipleBirth = 31,
		Clergy = 32,
		Custom = 33,
		Blank = 34
	}

	[Serializable]
	public enum Sex
	{
		Male = 0,
		Female = 1,
		Other = 2,
		Unknown = 3,
		NotYetKnown = 4
	}

	public enum SexFilterOption
	{
		/// <summary>
		/// AnySex takes 0 and moves every sex up by one compared with Sex: Male is 0 there and 1
		/// here, so the filter value for a Sex s is (int)s + 1, not a direct cast.
		/// </summary>
		AnySex = 0,
		Male = 1,
		Female = 2,
		Other = 3,
		Unknown = 4,
		NotYetKnown = 5
	}

	[Serializable]
	public enum SpouseRelationshipStatus
	{
		/// <summary>
		/// These members have no explicit numbers, so each value follows member order, from Engaged
		/// 0 and Current 1 through Dissolved 8; inserting or reordering a member changes what a
		/// stored number means.
		/// </summary>
		Engaged,
		Current,
		Separated,
		DivorceFiled,
		Deceased,
		Former,
		Divorced,
		Annulled,
		Dissolved
	}

	[Serializable]
	public enum SpouseRelationshipType
	{
		Marriage = 0,
		MarriageCivil = 1,
		MarriageReligious = 2,
		MarriageCommonLaw = 3,
		MarriageOther = 4,
		Partnership = 5,
		PartnershipRegistered = 6,
		LivingTogether = 7,
		LivingTogetherApart = 8,
		NotMarried = 9,
		OtherRelationship = 10,
		UnknownRelationship = 11
	}

	public enum TagType
	{
		Person = 0,
		Fact = 1,
		Source = 2,
		Citation = 3,
		Author = 4,
		Relationship = 5
	}

	public enum TaskPriority
	{
		Low = 0,
		Normal = 1,
		Medium = 2,
		High = 3,
		/// <summary>
		/// Custom is 4, above High at 3, so sorting by number puts custom priorities after High.
		/// </summary>
		Custom = 4
	}

	[Serializable]
	public enum TaskStatus
	{
		NotStarted = 0,
		InProgress = 1,
		Completed = 2,
		Postponed = 3,
		Canceled = 4,
		Problem = 5,
		Custom = 6,
		/// <summary>
		/// Closed and Open come after Custom at 7 and 8, so ordering by number places them last.
		/// </summary>
		Closed = 7,
		Open = 8
	}

	internal enum TimeFormat
	{
		/// <summary>
		/// Default is 0, the value a new field of this type holds.
		/// </summary>
		Default = 0,
		TwelveHour = 1,
		TwentyFourHour = 2
	}

	public enum TimelineUnit
	{
		Centuries = 0,
		Decades = 1,
		Years = 2
	}

	public enum ToDoListColumnSort
	{
		Status = 0,
		Priority = 1,
		Category = 2,
		OpenedDate = 3,
		ClosedDate = 4,
		ReviewDate = 5,
		Source = 6,
		Repository = 7
	}

	public enum ToDoListGroup
	{
		None = 0,
		Category = 1,
		Status = 2,
		Priority = 3,
		Repository = 4,
		Source = 5
	}

	public enum WebReportGroupType
	{
		ReportsPerson = 0,
		ReportsFamily = 1,
		ReportsTopic = 2,
		ReportsDiagnostic = 3
	}

	public enum WebReportType
	{
		People = 0,
		Family = 1,
		Progeny = 2,
		TreeTimeline = 3,
		Sources = 4,
		MarriageList = 5,
		ToDoList = 6,
		Places = 7,
		AnniversariesCalendar = 8,
		Anniversaries = 9,
		Ahnentafel = 10,
		Relatives = 11,
		DistinctivePeople = 12,
		Story = 13,
		Person = 14,
		PersonTimeline = 15,
		PhoneticSurnameList = 16,
		FamilyTimeline = 17,
		SurnameList = 18,
		ParentageList = 19,
		MultimediaList = 20,
		/// <summary>
		/// None is 21, not 0, so default(WebReportType) is People, and a check for no report must
		/// compare with None explicitly.
		/// </summary>
		None = 21,
		AllNotes = 22,
		Kinship = 23,
		Associations = 24,
		DatesAges = 25,
		ParentChildRelationships = 26,
		SpouseRelationships = 27,
		DNA = 28,
		TreeList = 29,
		ContactAddressList = 30,
		Witnesses = 31,
		MedicalHistory = 32
	}
}
