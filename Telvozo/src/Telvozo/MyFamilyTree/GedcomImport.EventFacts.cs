/*
 * Builds one Fact from a GEDCOM record and its subordinate lines. It saves the record line's
 * level, tag and text, then reads the following lines until it finds one at that level or
 * shallower. Each direct child (level + 1) is dispatched by its tag to a helper that fills part of
 * the fact; deeper or unmatched lines are logged and skipped. The current line is shared through
 * aesc, which the helpers also advance. A null person marks the fact as a family fact.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	internal partial class GedcomImport
	{
		/// <summary>
		/// Reads a fact record and its subordinate lines, starting at the current line.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fact ReadEventFact(object context, object person)
		{
			Fact fact = new Fact();
			// The record's level is saved now because aesc moves on as lines are read, and the
			// loop compares each later line against this value.
			int? level = ((GedcomLine)aesc).Level;
			fact.Tag = ((GedcomLine)aesc).Tag;
			fact.FactType = person == null ? FactType.Family : FactType.Individual;
			string details = ReadText();

			string tag = fact.Tag;
			// Two record tags are replaced with other tags before any child lines are read, so
			// later tag checks see the replaced value.
			if (aevn(tag, aevm(152470)))
			{
				fact.Tag = (string)aevm(22416);
			}
			else if (aevn(tag, aevm(152458)))
			{
				fact.Tag = (string)aevm(52010);
			}

			// The details are kept only if they are non-empty and their trimmed text differs from
			// both marker values.
			if (!IsNullOrEmpty(details) && StringNotEquals(Trim(details), aevm(44380)) && StringNotEquals(Trim(details), aevm(52130)))
			{
				fact.Details = details;
			}

			while (HasMoreLines())
			{
				// aesl is checked before advancing, so when it is set the loop stops without
				// consuming another line.
				if (aesl)
				{
					break;
				}

				MoveToNextLine();
				// A line at the record's level or shallower closes the record. For a record at
				// level 1, a following level 1 line ends the loop, while a level 2 line is
				// processed.
				if (LevelAtMost(level))
				{
					break;
				}

				// A line that skips a level, such as level 3 under a level 1 record, is logged and
				// ignored.
				if (((GedcomLine)aesc).Level != level + 1)
				{
					WriteLog("", default(long?));
					continue;
				}

				tag = ((GedcomLine)aesc).Tag;

				if (aevn(tag, aevm(152680)) || aevn(tag, aevm(152706)) || aevn(tag, aevm(48510))
					|| aevn(tag, aevm(48496)) || aevn(tag, aevm(48520)) || aevn(tag, aevm(152718))
					|| aevn(tag, aevm(152694)) || aevn(tag, aevm(64218)) || aevn(tag, aevm(50548))
					|| aevn(tag, aevm(152730)) || aevn(tag, aevm(152746)))
				{
					ProcessAddressContinuation(fact.FullAddress);
				}
				else if (aevn(tag, aevm(48460)))
				{
					ProcessAddress(fact.FullAddress);
				}
				else if (aevn(tag, aevm(51308)))
				{
					// The custom tag is cleared when its data repeats the fact's own tag.
					fact.CustomFactTag = aevn(fact.Tag, ((GedcomLine)aesc).Data) ? string.Empty : ((GedcomLine)aesc).Data;
				}
				else if (aevn(tag, aevm(149898)))
				{
					GedcomTypeHelper.ParseGedcomMaxTime(((GedcomLine)aesc).Data, fact.FactDate);
				}
				else if (aevn(tag, aevm(47906)))
				{
					fact.Citations.Citations.Add(importCitation((DataCollection)context));
				}
				else if (aevn(tag, aevm(152434)) || aevn(tag, aevm(150320)) || aevn(tag, aevm(153042)))
				{
					fact.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(((GedcomLine)aesc).Data);
				}
				else if (aevn(tag, aevm(149140)))
				{
					fact.ResponsibleAgency = ReadText();
				}
				else if (aevn(tag, aevm(46868)))
				{
					if (person != null)
					{
						WriteLog("", default(long?));
					}
					else
					{
						// This step advances one more line to look for an age subrecord; aesg
						// records whether one was found.
						MoveToNextLine();
						if (aevn(((GedcomLine)aesc).Tag, aevm(52150)))
						{
							AgeAtEvent age = new AgeAtEvent()
							{
								PersonId = (string)aevm(46868)
							};
							ParseAgeAtEvent(age);
							fact.Ages.Add(age);
							aesg = true;
						}
						else
						{
							aesg = false;
						}
					}
				}
				else if (aevn(tag, aevm(46880)))
				{
					if (person != null)
					{
						WriteLog("", default(long?));
					}
					else
					{
						MoveToNextLine();
						if (aevn(((GedcomLine)aesc).Tag, aevm(52150)))
						{
							AgeAtEvent age = new AgeAtEvent()
							{
								PersonId = (string)aevm(46880)
							};
							ParseAgeAtEvent(age);
							fact.Ages.Add(age);
							aesg = true;
						}
						else
						{
							aesg = false;
						}
					}
				}
				else if (aevn(tag, aevm(64042)))
				{
					// Here the tag variable is reused to test the fact's own tag, not the child
					// line's tag.
					tag = fact.Tag;
					if (aevn(tag, aevm(38822)) || aevn(tag, aevm(46644)) || aevn(tag, aevm(46702)))
					{
						ImportFactFamilyLink(fact, person);
					}
					else
					{
						WriteLog("", default(long?));
					}
				}
				else if (aevn(tag, aevm(52150)))
				{
					ParseAgeAtEvent(fact.AgeAtEvent);
				}
				else if (aevn(tag, aevm(48728)))
				{
					ReadNote(context, fact);
				}
				else if (aevn(tag, aevm(150188)))
				{
					fact.Cause = ReadText();
				}
				else if (aevn(tag, aevm(64846)))
				{
					ReadPlace(context, fact.PlaceDetails);
				}
				else if (aevn(tag, aevm(150174)))
				{
					fact.Details = ReadText();
				}
				else if (aevn(tag, aevm(47220)))
				{
					fact.FactDate = GedcomTypeHelper.ParseGedcomDate(((GedcomLine)aesc).Data);
					// A double date becomes a range, and a date with only a start or only an end
					// becomes After or Before.
					if (fact.FactDate.IsDoubleDate)
					{
						fact.FactDate.DateDescriptor = DateDescriptor.Range;
					}
					if (fact.FactDate.DateDescriptor == DateDescriptor.FromOnly)
					{
						fact.FactDate.DateDescriptor = DateDescriptor.After;
					}
					if (fact.FactDate.DateDescriptor == DateDescriptor.ToOnly)
					{
						fact.FactDate.DateDescriptor = DateDescriptor.Before;
					}
				}
				else if (aevn(tag, aevm(149052)))
				{
					ParseMultimediaObjects(context, fact);
				}
				else if (aevn(tag, aevm(150200)))
				{
					ImportFactWitnessAssociation(fact);
				}
				else
				{
					WriteLog("", default(long?));
				}
			}

			return fact;
		}
	}
}
