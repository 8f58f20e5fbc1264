/*
 * Builds an LDS ordinance fact from the current GEDCOM line and the lines beneath it. The current
 * tag picks the fact class and its fundamental type. The loop then reads lines exactly one level
 * deeper to set status, date, time, place, temple, citations, privacy and links, and logs lines at
 * other levels or with unhandled tags. The code reads and moves through the shared reader state
 * (aesc, aesl, aesg) with MoveToNextLine.
 */
using System;
using Telvozo.MyFamilyTree.Properties;

namespace Telvozo.MyFamilyTree {
	partial class GedcomImport {
		/// <summary>
		/// Create a new Fact Object out of a GEDCOM event.
		/// </summary>
		static LDSFact Produce(Object result, object sourceObject) {
			dynamic factResult;
			string factTag = aesc.Tag;
			switch (factTag) {
				case "BAPL":
				case "CONL":
					factResult = new LDSBaptismFact(aesc.Tag);
					factResult.FundamentalType = FactType.LDS;
					break;
				case "ENDL":
				case GedcomTags.AlternateEndowment:
					factResult = new LDSEndowmentFact(aesc.Tag);
					factResult.FundamentalType = FactType.LDS;
					break;
				case "SLGS":
					factResult = new LDSSpouseSealingFact(aesc.Tag);
					factResult.FundamentalType = FactType.FamilyLDS;
					break;
				case "SLGC":
					factResult = new LDSChildSealingFact(aesc.Tag);
					factResult.FundamentalType = FactType.LDS;
					break;
				// Any other tag still produces a baptism fact with the LDS type, so the method
				// always returns a fact.
				default:
					factResult = new LDSBaptismFact(aesc.Tag);
					factResult.FundamentalType = FactType.LDS;
					break;
			}
			// Child lines must sit at factLevel + 1; under a level-1 fact, tags are read at level
			// 2.
			int? factLevel = aesc.Level;
			while (HasMoreLines() && !aesl) {
				MoveToNextLine();
				if (LevelAtMost(factLevel)) {
					break;
				}
				// Deeper lines, such as level 3 under a level-1 fact, are logged and skipped
				// instead of being read.
				if (aesc.Level != factLevel + 1) {
					WriteLog("", null);
					continue;
				}
				switch (aesc.Tag) {
					case "STAT":
						// An alternate endowment is made an endowment fact above, so its status is read as one.
						switch (factTag) {
							case "BAPL":
							case "CONL":
								factResult.DateStatus = ParseEnum<LDSBaptismDateStatus>(aesc.Data, LDSBaptismDateStatus.Blank);
								break;
							case "ENDL":
							case GedcomTags.AlternateEndowment:
								factResult.DateStatus = ParseEnum<LDSEndowmentDateStatus>(aesc.Data, LDSEndowmentDateStatus.Blank);
								break;
							case "SLGS":
								factResult.DateStatus = ParseEnum<LDSSpouseSealingDateStatus>(aesc.Data, LDSSpouseSealingDateStatus.Blank);
								break;
							case "SLGC":
								factResult.DateStatus = ParseEnum<LDSChildSealingDateStatus>(aesc.Data, LDSChildSealingDateStatus.Blank);
								break;
						}
						// After the status, the next line is checked: a level factLevel + 2 DATE
						// is logged, otherwise aesg is cleared.
						MoveToNextLine();
						if (aesc.Tag == "DATE" && aesc.Level == factLevel + 2) {
							WriteLog("", null);
						} else {
							aesg = false;
						}
						break;
					case "DATE":
						factResult.Date = GedcomTypeHelper.ParseGedcomDate(aesc.Data);
						break;
					case GedcomTags.Time:
						// The time is parsed against the Date already set, so it relies on an
						// earlier DATE line.
						GedcomTypeHelper.ParseGedcomMinTime(aesc.Data, factResult.Date);
						break;
					case GedcomTags.Place:
						factResult.Place.Name = ReadText();
						break;
					case GedcomTags.Temple:
						factResult.Temple = ReadTempleCode();
						break;
					case "SORC":
						// result must be a DataCollection here, or the cast throws.
						factResult.Citations.Citations.Add(importCitation((DataCollection)result));
						break;
					case var t when t == GedcomTags.FactReference:
						ImportFactWitnessAssociation(factResult as Fact);
						break;
					case GedcomTags.Family:
						// Only child sealings keep a family link; for every other fact tag the
						// line is logged.
						if (factTag == "SLGC") {
							ImportFactFamilyLink(factResult as Fact, sourceObject);
						} else {
							WriteLog("", null);
						}
						break;
					case GedcomTags.Restriction:
					case var t2 when t2 == GedcomTags.Private:
					case var t3 when t3 == GedcomTags.Privacy:
						factResult.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(aesc.Data);
						break;
					case GedcomTags.Ignored:
					default:
						WriteLog("", null);
						break;
				}
			}
			// factResult is dynamic, so its conversion to LDSFact is checked at run time.
			return factResult;
		}
	}
}
