/*
 * Most accessors take untyped object arguments, cast them to a concrete model, settings or
 * view-model type, and return one property, a localized resource string, or the result of one call
 * into a relationship, story or text helper. A cast to the wrong type throws InvalidCastException,
 * and a null argument casts to null and then fails on the member read. The nested types hold
 * report data: a name/value pair, an XText node that writes its normalized value unescaped, a
 * calendar entry whose date parts are read from its CustomDate, and a row that pairs an item with
 * birth, death and marriage places and can name many kinds of item.
 */
using Text;
using StoryText;
using Conversion;
using Telvozo.MyFamilyTree;
using FamilyRelationshipText;
using Gating;
using Model;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using CRes = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;

namespace Reports
{
	internal partial class ReportBuilder
	{
		/// <summary>
		/// The argument must be a NoteReportViewModel or a subclass of it; any other type throws
		/// here instead of returning null.
		/// </summary>
		internal static object GetNoteText(object viewModel)
		{
			return ((NoteReportViewModel)viewModel).Note;
		}

		internal static object GetNoteType(object viewModel)
		{
			return ((NoteReportViewModel)viewModel).Type;
		}

		/// <summary>
		/// Clears in place, so every holder of the same list sees it empty. A list of another
		/// element type will not cast, even if the elements are Person.
		/// </summary>
		internal static void ClearPeople(object people)
		{
			((List<Person>)people).Clear();
		}

		/// <summary>
		/// The element type must match exactly, Tuple&lt;Person, string, bool&gt;; a tuple with
		/// other type arguments is a different type and the cast throws.
		/// </summary>
		internal static void ClearPersonTuples(object tuples)
		{
			((List<Tuple<Person, string, bool>>)tuples).Clear();
		}

		/// <summary>
		/// Split yields one part per gap between separators, so "a,,b" split on ',' gives three
		/// parts, the middle one empty. A null separator array makes Split break on whitespace.
		/// </summary>
		internal static object SplitText(object text, object separators)
		{
			return ((string)text).Split((char[])separators);
		}

		internal static object GetYearOfBirth(object person)
		{
			return ((Person)person).YearOfBirth;
		}

		internal static object ConvertValue2(object value)
		{
			return RelationshipPhrases.FormatCaption(value);
		}

		/// <summary>
		/// Only leading and trailing characters in the set are removed, never inner ones; a null
		/// array trims whitespace instead.
		/// </summary>
		internal static object TrimChars(object text, object trimChars)
		{
			return ((string)text).Trim((char[])trimChars);
		}

		/// <summary>
		/// The string operator compares values, not references. Two nulls count as equal, so this
		/// returns false, while null against "" returns true.
		/// </summary>
		internal static bool IsNotEqualString(object first, object second)
		{
			return (string)first != (string)second;
		}

		internal static object GetYearOfDeath(object person)
		{
			return ((Person)person).YearOfDeath;
		}

		/// <summary>
		/// Each settings read goes to the instance passed in, so the caller chooses which settings
		/// object applies.
		/// </summary>
		internal static bool GetShowAhnentafelPhotos(object settings)
		{
			return ((Settings)settings).Reports_AhnentafelShowPhotos;
		}

		internal static void ClearPersonIntTuples(object tuples)
		{
			((List<Tuple<Person, int>>)tuples).Clear();
		}

		/// <summary>
		/// The stored count is returned as is, with no range check here.
		/// </summary>
		internal static int GetAhnentafelGenerations(object settings)
		{
			return ((Settings)settings).Reports_AhnentafelNumberOfGenerations;
		}

		internal static bool GetRelativesShowBirthDate(object settings)
		{
			return ((Settings)settings).Reports_RelativesShowBirthDate;
		}

		internal static bool GetRelativesShowBirthPlace(object settings)
		{
			return ((Settings)settings).Reports_RelativesShowBirthPlace;
		}

		internal static bool GetRelativesShowDeathDate(object settings)
		{
			return ((Settings)settings).Reports_RelativesShowDeathDate;
		}

		internal static bool GetRelativesShowDeathPlace(object settings)
		{
			return ((Settings)settings).Reports_RelativesShowDeathPlace;
		}

		/// <summary>
		/// Resource strings come from the generated resource class, so the text follows the culture
		/// that class resolves.
		/// </summary>
		internal static object GetRelationshipToCurrentPersonText()
		{
			return CRes.Reports_RelationshipToCurrentPerson;
		}

		/// <summary>
		/// Both arguments pass through unchanged; the story converter decides how source and
		/// context are read.
		/// </summary>
		internal static object ResolveValue(object source, object context)
		{
			return StoryConverter.ReadStoryText(source, context);
		}

		internal static object ToElement(object value)
		{
			return ConvertToElement(value);
		}

		internal static object GetFormattedText(object formattedText)
		{
			return ((IFormattedText)formattedText).Text;
		}

		internal static object GetTextFormat(object formattedText)
		{
			return ((IFormattedText)formattedText).Format;
		}

		internal static bool GetPersonIncludeRelatives(object settings)
		{
			return ((Settings)settings).Reports_PersonIncludeRelatives;
		}

		internal static object GetRelativesText()
		{
			return CRes.Reports_Relatives;
		}

		internal static bool GetPersonIncludePhotos(object settings)
		{
			return ((Settings)settings).Reports_PersonIncludePhotos;
		}

		internal static bool GetPersonIncludeWorldHistory(object settings)
		{
			return ((Settings)settings).Reports_PersonIncludeWorldHistory;
		}

		internal static bool GetPersonIncludeStory(object settings)
		{
			return ((Settings)settings).Reports_PersonIncludeStory;
		}

		/// <summary>
		/// Both arguments must be Person, and they are passed in the order received, so swapping
		/// them may change the label.
		/// </summary>
		internal static object CalculateRelationship(object first, object second)
		{
			return RelationshipLabeler.GetSelfRelationship((Person)first, (Person)second);
		}

		/// <summary>
		/// The five guard states reach the sentence builder in the same order they arrive, followed
		/// by the two people.
		/// </summary>
		internal static object CalculateRelationshipFromFive(GuardState first, GuardState second, GuardState third, GuardState fourth, GuardState fifth, object person, object relative)
		{
			return RelationshipLabeler.BuildRelationshipSentence(first, second, third, fourth, fifth, (Person)person, (Person)relative);
		}

		internal static object GetNotRelatedText()
		{
			return CRes.RelationshipCalculator_NotRelated;
		}

		internal static KinshipListColumnSort GetKinshipSortOrder(object settings)
		{
			return ((Settings)settings).Reports_KinshipListColumnSortOrder;
		}

		internal static bool GetKinshipSortDescending(object settings)
		{
			return ((Settings)settings).Reports_KinshipListSortDescending;
		}

		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		/// <summary>
		/// CSharpArgumentInfo describes one argument of a runtime-bound call. The name may be null
		/// for a positional argument.
		/// </summary>
		internal static object CreateArgumentInfo(CSharpArgumentInfoFlags flags, object name)
		{
			return CSharpArgumentInfo.Create(flags, (string)name);
		}

		internal static object GetAssociationsWithEventsText()
		{
			return CRes.Reports_AssociationsWithEventsInvolving;
		}

		internal static object GetFullName2(object name)
		{
			return ((Name)name).FullNamesFullSurname;
		}

		internal static object GetMitochondrialDnaText()
		{
			return CRes.Reports_MitochondrialDNA;
		}

		internal static object GetTestNameText()
		{
			return CRes.Reports_TestName;
		}

		internal static object GetDnaTestName(object test)
		{
			return ((DNATest)test).Name;
		}

		internal static object GetTestDescriptionText()
		{
			return CRes.Reports_TestDescription;
		}

		internal static object GetDnaTestDescription(object test)
		{
			return ((DNATest)test).Description;
		}

		internal static object GetHaplogroupText()
		{
			return CRes.Reports_Haplogroup;
		}

		internal static object GetMtDnaHaplogroup(object mtDna)
		{
			return ((MtDNA)mtDna).Haplogroup;
		}

		internal static object GetRegionText()
		{
			return CRes.Reports_Region;
		}

		internal static object GetHvr1Text()
		{
			return CRes.Reports_HVR1;
		}

		internal static object GetHvr2Text()
		{
			return CRes.Reports_HVR2;
		}

		internal static object GetCodingRegionText()
		{
			return CRes.Reports_CodingRegion;
		}

		internal static object GetDifferencesFromText()
		{
			return CRes.Reports_DifferencesFrom;
		}

		internal static object GetReferenceSample(object mtDna)
		{
			return ((MtDNA)mtDna).ReferenceSample;
		}

		internal static object GetFullSequence(object mtDna)
		{
			return ((MtDNA)mtDna).FullSequence;
		}

		internal static object GetFullSequenceText()
		{
			return CRes.Reports_FullSequence;
		}

		internal static object GetDnaTestNotes(object test)
		{
			return ((DNATest)test).Notes;
		}

		internal static object GetRsidText()
		{
			return CRes.Reports_RSID;
		}

		internal static object GetChromosomeText()
		{
			return CRes.Reports_Chromosome;
		}

		internal static object GetPositionText()
		{
			return CRes.Reports_Position;
		}

		internal static object GetGenotypeText()
		{
			return CRes.Reports_Genotype;
		}

		/// <summary>
		/// Position comes back boxed as object, whatever its declared type, so callers must cast or
		/// format it themselves.
		/// </summary>
		internal static object GetAtDnaSnpRsid(object snp)
		{
			return ((AtDNASNP)snp).RSID;
		}

		internal static object GetAtDnaSnpChromosome(object snp)
		{
			return ((AtDNASNP)snp).Chromosome;
		}

		internal static object GetAtDnaSnpPosition(object snp)
		{
			return ((AtDNASNP)snp).Position;
		}

		internal static object GetShortTandemRepeatsText()
		{
			return CRes.Reports_ShortTandemRepeats;
		}

		internal static object GetMarkerText()
		{
			return CRes.Reports_Marker;
		}

		internal static object GetRepeatsText()
		{
			return CRes.Reports_Repeats;
		}

		internal static object GetAtDnaStrMarker(object str)
		{
			return ((AtDNASTR)str).Marker;
		}

		internal static object GetYChromosomeDnaText()
		{
			return CRes.Reports_YChromosomeDNA;
		}

		internal static object GetYDnaHaplogroup(object yDna)
		{
			return ((YDNA)yDna).Haplogroup;
		}

		internal static object GetSnpsText()
		{
			return CRes.Reports_SingleNucleotidePolymorphisms;
		}

		internal static object GetYDnaSnpRsid(object snp)
		{
			return ((YDNASNP)snp).RSID;
		}

		internal static object GetYDnaSnpChromosome(object snp)
		{
			return ((YDNASNP)snp).Chromosome;
		}

		internal static object GetYDnaStrMarker(object str)
		{
			return ((YDNASTR)str).Marker;
		}

		/// <summary>
		/// Both identifiers are read from the same WebReportViewModel, so they describe one task.
		/// </summary>
		internal static object GetTaskSourceId2(object viewModel)
		{
			return ((WebReportViewModel)viewModel).TaskSourceId;
		}

		internal static object GetTaskRepositoryId2(object viewModel)
		{
			return ((WebReportViewModel)viewModel).TaskRepositoryId;
		}

		internal static object GetAssociationsText()
		{
			return CRes.Reports_Associations;
		}

		internal static object GetRoleText()
		{
			return CRes.Reports_Role;
		}

		internal static object GetRelationshipPerson1(object link)
		{
			return ((RelationshipLink)link).Person1;
		}

		internal static object GetRelationshipPerson2(object link)
		{
			return ((RelationshipLink)link).Person2;
		}

		internal static object GetMarriageDateText()
		{
			return CRes.Reports_MarriageDate;
		}

		internal static object GetAssociationPersonId(object association)
		{
			return ((Association)association).PersonId;
		}

		/// <summary>
		/// A mutable name/value pair. The parameterless constructor leaves both strings null.
		/// </summary>
		private class ReportAttribute
		{
			private string attributeValue;

			private string attributeName;

			internal string Value
			{
				get
				{
					return this.attributeValue;
				}
				set
				{
					this.attributeValue = value;
				}
			}

			internal string Name
			{
				get
				{
					return this.attributeName;
				}
				set
				{
					this.attributeName = value;
				}
			}

			internal ReportAttribute()
			{
			}

			internal ReportAttribute(string name, string value)
			{
				this.Name = name;
				this.Value = value;
			}
		}

		/// <summary>
		/// Overrides WriteTo so the normalized value is written raw rather than escaped. Any markup
		/// in the result reaches the output unchanged, so it must form a valid fragment or the
		/// surrounding XML is malformed.
		/// </summary>
		public class ContentItem : XText
		{
			private readonly bool secondFlag;

			private readonly bool firstFlag;

			/// <summary>
			/// The base constructor copies the value of the given XText node. The two flags are
			/// stored only to be passed to the normalizer at write time.
			/// </summary>
			public ContentItem(XText text, bool firstFlag = false, bool secondFlag = false) : base(text)
			{
				this.firstFlag = firstFlag;
				this.secondFlag = secondFlag;
			}

			public override void WriteTo(XmlWriter writer)
			{
				// The flags go to the normalizer as firstFlag, then secondFlag, which is the
				// reverse of their field declaration order.
				writer.WriteRaw(TextNormalizer.NormalizeText(base.Value, this.firstFlag, this.secondFlag));
			}
		}

		/// <summary>
		/// One dated event tied to a person and optionally a spouse. The read-only properties all
		/// reach through Date, so Date must be set before they are read.
		/// </summary>
		private class CalendarEntry
		{
			private Person person;

			private Person spouse;

			private CustomDate date;

			private string tag;

			private string description;

			private string place;

			public Person Person
			{
				get
				{
					return this.person;
				}
				set
				{
					this.person = value;
				}
			}

			public Person Spouse
			{
				get
				{
					return this.spouse;
				}
				set
				{
					this.spouse = value;
				}
			}

			public CustomDate Date
			{
				get
				{
					return this.date;
				}
				set
				{
					this.date = value;
				}
			}

			public string Tag
			{
				get
				{
					return this.tag;
				}
				set
				{
					this.tag = value;
				}
			}

			public string Description
			{
				get
				{
					return this.description;
				}
				set
				{
					this.description = value;
				}
			}

			public string Place
			{
				get
				{
					return this.place;
				}
				set
				{
					this.place = value;
				}
			}

			/// <summary>
			/// FirstDate, Day and Year unwrap with .Value, so they need those parts of the date to
			/// be present; Month and Calendar are read directly.
			/// </summary>
			public double FirstDate
			{
				get
				{
					return this.Date.FirstDate.Value;
				}
			}

			public CalendarDescriptor Calendar
			{
				get
				{
					return this.Date.StartCalendar;
				}
			}

			public int Day
			{
				get
				{
					return this.Date.StartDay.Value;
				}
			}

			public int Month
			{
				get
				{
					return this.Date.StartMonth;
				}
			}

			public int Year
			{
				get
				{
					return this.Date.StartYear.Value;
				}
			}
		}

		/// <summary>
		/// Pairs a report item with the objects for its birth, death and marriage places and a type
		/// string. Each field is set separately, and any field may be left null.
		/// </summary>
		private class ReportRow
		{
			private ObjectBase item;

			private ObjectBase bornAt;

			private ObjectBase diedAt;

			private ObjectBase marriedAt;

			private string type;

			public ObjectBase Item
			{
				get
				{
					return this.item;
				}
				set
				{
					this.item = value;
				}
			}

			public ObjectBase BornAt
			{
				get
				{
					return this.bornAt;
				}
				set
				{
					this.bornAt = value;
				}
			}

			public ObjectBase DiedAt
			{
				get
				{
					return this.diedAt;
				}
				set
				{
					this.diedAt = value;
				}
			}

			public ObjectBase MarriedAt
			{
				get
				{
					return this.marriedAt;
				}
				set
				{
					this.marriedAt = value;
				}
			}

			public string Type
			{
				get
				{
					return this.type;
				}
				set
				{
					this.type = value;
				}
			}

			/// <summary>
			/// The checks run in a fixed order and the first match wins. A null or unrecognized
			/// item gives an empty string, not null. For an Association this returns its PersonId,
			/// an identifier, rather than a display name.
			/// </summary>
			internal static string GetItemName(object item)
			{
				Person person = item as Person;
				if (person != null)
				{
					return person.PrimaryName.FullNamesFullSurname;
				}
				SpouseLink spouseLink = item as SpouseLink;
				if (spouseLink != null)
				{
					// For a person named "Ann Lee" whose spouse is named "Tom Ray", the result is
					// "Ann Lee", a space, the localized spouse word, a space, then "Tom Ray". Both
					// Person and Spouse must be set, or reading their primary names fails.
					return string.Concat(new[]
					{
						spouseLink.Person.PrimaryName.FullNamesFullSurname,
						" ",
						CRes.Reports_Spouse,
						" ",
						spouseLink.Spouse.PrimaryName.FullNamesFullSurname
					});
				}
				Name name = item as Name;
				if (name != null)
				{
					return name.FullNamesFullSurname;
				}
				Fact fact = item as Fact;
				if (fact != null)
				{
					// A fact is named by its localized tag, so the text changes with the active
					// culture.
					return fact.LocalizedTag;
				}
				Place place = item as Place;
				if (place != null)
				{
					return place.Description;
				}
				PackagedFile packagedFile = item as PackagedFile;
				if (packagedFile != null)
				{
					return packagedFile.FileName;
				}
				Association association = item as Association;
				if (association != null)
				{
					return association.PersonId;
				}
				return string.Empty;
			}
		}
	}
}
