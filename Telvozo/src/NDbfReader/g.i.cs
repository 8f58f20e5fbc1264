/*
 * Declares shared contracts and constants across several namespaces: a column and table view for
 * reading dBase files, a contravariant comparer that returns a MergeMatch, fixed RTF, GEDCOM and
 * chart-key strings, and relation, link and token enums. Nothing here holds state or runs logic,
 * apart from the three GEDCOM fields that a method call fills when their class is first
 * initialized.
 */
namespace NDbfReader
{
	public interface IColumn
	{
		string Name { get; }
		int Size { get; }
		System.Type Type { get; }
	}

	/// <summary>
	/// Each value is the ASCII code of the one-letter field type that a dBase column descriptor
	/// stores; for example 68 is 'D' for Date and 73 is 'I' for Long.
	/// </summary>
	public static class NativeColumnType
	{
		public const byte Date = 68;
		public const byte Float = 70;
		public const byte Char = 67;
		public const byte Logical = 76;
		public const byte Long = 73;
		public const byte Numeric = 78;
		public const byte Memo = 77;
	}

	internal interface IDbfTable
	{
		NDbfReader.Header Header { get; }
		System.IO.Stream GetStream();
		void EnsureOpen();
	}
}

namespace Matching2
{
	/// <summary>
	/// The in modifier makes T0 contravariant, so a comparer written for a base type can be passed
	/// where one for a derived type is expected.
	/// </summary>
	internal interface GenericComparerBase<in T0>
	{
		Telvozo.MyFamilyTree.MergeMatch IsSimilar(T0 oldItem, T0 newItem);
	}
}

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Only Spouse = 1 is named, so default(SpouseLinkKind) and any field not yet assigned hold 0,
	/// which matches no member.
	/// </summary>
	internal enum SpouseLinkKind
	{
		Spouse = 1
	}

	/// <summary>
	/// Each string opens an RTF group and switches its style on, so the styled text after it needs
	/// a closing brace to end the group; otherwise the style carries on into the rest of the
	/// document.
	/// </summary>
	internal static class RtfCodes
	{
		internal const string Bold = "{\\b";
		internal const string Italic = "{\\i";
		internal const string Underline = "{\\ul";
		internal const string Strikethrough = "{\\strike";
	}

	internal static class IdentifierTypeNames
	{
		internal const string Custom = "Custom ID";
	}

	internal static class NameTypeNames
	{
		internal const string Birth = "Birth";
		internal const string Current = "Current";
	}

	internal static class GedcomTags
	{
		internal const string Birth = "BIRT";
		internal const string Death = "DEAT";
		internal const string Description = "DSCR";
		internal const string Occupation = "OCCU";
		internal const string Property = "PROP";
		internal const string Title = "TITL";
		internal const string Height = "FACT_Height";
		/// <summary>
		/// These are GEDCOM continuation lines: CONT starts a new line of the parent value, and
		/// CONC appends to it without a line break.
		/// </summary>
		internal const string Continuation = "CONT";
		internal const string Concatonation = "CONC";
		internal const string Citation = "SOUR";
		internal const string Type = "TYPE";
		internal const string Time = "TIME";
		internal const string Place = "PLAC";
		internal const string Temple = "TEMP";
		/// <summary>
		/// FAMC is the GEDCOM tag that links a person, as a child, to a family record.
		/// </summary>
		internal const string Family = "FAMC";
		internal const string Restriction = "RESN";
		// The exporter's alias of the endowment tag (GedcomExport TAG_ENDOWMENT_ALIAS).
		internal const string AlternateEndowment = "_ENDL";
		// Hidden strings, by the numbers the other GEDCOM fact readers use: the witness reference
		// (GedcomExport.5 writes it), and the two privacy tags read beside RESN.
		internal static readonly string FactReference = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150200);
		/// <summary>
		/// Like FactReference, this is static readonly rather than const, so it gets its value only
		/// when the type initializer runs and can't be used as a switch case label or an attribute
		/// argument.
		/// </summary>
		internal static readonly string Private = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(152434);
		internal static readonly string Privacy = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(153042);
	}

	internal static class ChartDataKeys
	{
		/// <summary>
		/// Each key's text is the same as its member name, and the part before the underscore
		/// groups related keys.
		/// </summary>
		internal const string FamilyData_Sex = "FamilyData_Sex";
		internal const string FamilyData_Surnames = "FamilyData_Surnames";
		internal const string FamilyData_Birthdays = "FamilyData_Birthdays";
		internal const string FamilyData_Ages = "FamilyData_Ages";
		internal const string FamilyData_IsLiving = "FamilyData_IsLiving";
		internal const string Places_Description = "Places_Description";
	}
}

namespace cx
{
	/// <summary>
	/// Natural is 0, so it is the value of any LinkKind that hasn't been assigned.
	/// </summary>
	internal enum LinkKind
	{
		Natural = 0,
		Care = 1,
		Child = 2
	}
}

namespace jy
{
	/// <summary>
	/// From 0 to 17 the members come in threes of male, female and neutral, so value % 3 gives the
	/// form: HalfSister is 16, and 16 % 3 = 1, the female form. The spouse terms from 23 don't
	/// follow this alignment, since Husband is 23 and 23 % 3 = 2.
	/// </summary>
	internal enum RelationKind
	{
		Father = 0,
		Mother = 1,
		Parent = 2,
		AdoptiveFather = 3,
		AdoptiveMother = 4,
		AdoptiveParent = 5,
		Brother = 6,
		Sister = 7,
		Sibling = 8,
		Son = 9,
		Daughter = 10,
		Child = 11,
		AdoptedSon = 12,
		AdoptedDaughter = 13,
		AdoptedChild = 14,
		HalfBrother = 15,
		HalfSister = 16,
		HalfSibling = 17,
		/// <summary>
		/// None through NotMarried (18 to 22) name the state of a relationship rather than a kind
		/// of relative.
		/// </summary>
		None = 18,
		Former = 19,
		Current = 20,
		Engaged = 21,
		NotMarried = 22,
		Husband = 23,
		Wife = 24,
		Spouse = 25,
		PartnerM = 26,
		PartnerF = 27,
		PartnerX = 28,
		Relationship = 29
	}
}

namespace dk
{
	/// <summary>
	/// The relatives RelationshipQueries.GetPersonsByRelation lists; each value is the number in
	/// the name of the RelationExtensions member that passes it. "Unordered" kinds keep link order.
	/// </summary>
	internal enum RelationKind
	{
		Spouses = 0,
		SpousesUnordered = 1,
		MarriedSpouses = 2,
		CurrentSpouses = 3,
		EngagedSpouses = 4,
		FormerSpouses = 5,
		FormerSpousesUnordered = 6,
		Parents = 7,
		ParentsUnordered = 8,
		BiologicalParents = 9,
		BiologicalParentsUnordered = 10,
		AdoptedParents = 11,
		FosterParents = 12,
		Children = 13,
		ChildrenUnordered = 14,
		BiologicalChildren = 15,
		BiologicalChildrenUnordered = 16,
		AdoptedChildren = 17,
		Siblings = 18,
		SiblingsUnordered = 19,
		HalfSiblings = 20,
		FullSiblings = 21,
		FullSiblingsUnordered = 22,
		Twins = 23,
		ParentsAndSpouses = 24,
		BiologicalParentsAndSpouses = 25
	}
}

namespace bc
{
	/// <summary>
	/// These are the token kinds of a tag-based markup: openers for start and end tags, the two
	/// ways a tag can close, attribute name, equals sign and value, text and comment, with
	/// EndOfFile marking the end of input.
	/// </summary>
	internal enum TokenKind
	{
		TagOpen = 0,
		EndTagOpen = 1,
		TagClose = 2,
		EmptyTagClose = 3,
		EqualSign = 4,
		Name = 5,
		Value = 6,
		Text = 7,
		Comment = 8,
		EndOfFile = 9
	}
}
