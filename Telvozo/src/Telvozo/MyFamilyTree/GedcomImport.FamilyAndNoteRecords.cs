/*
 * Reads one family or one note record from the current GEDCOM line in aesc, and stores the built
 * Fam in aesb or the Note in aerq. Each head method remembers the level of the record's first line
 * and steps forward with MoveToNextLine. It stops at the first line whose level is not deeper, or
 * when aesl is set or no lines remain. Level-1 lines are dispatched by tag. For families, primary
 * facts are marked after the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	partial class GedcomImport
	{
		// imports a family
		static void ImportFamily_Head(object passed)
		{
			Fam family;
			int? levelZero;
			int numberOfChildren;
			string tag;

			family = new Fam();
			family.Facts = new FactCollection();
			family.Facts2 = new FactCollection();
			family.Privacy = new Privacy();
			// The loop ends at the first later line whose level is not greater than this one. For
			// example, a level-0 head takes its level-1 and level-2 lines and stops at the next
			// level-0 line. A null level makes the lifted comparison false, so only the loop
			// condition then ends it.
			levelZero = ((GedcomLine)aesc).Level;

			while (HasMoreLines() && !aesl)
			{
				// The XRefId is read before the move, while the head line is still current.
				if (aevn(((GedcomLine)aesc).Tag, aevm(63938)) && ((GedcomLine)aesc).Level == 0)
					family.Reference = ((GedcomLine)aesc).XRefId;

				MoveToNextLine();

				// The break comes after the move, so the line that ends the record is left current
				// in aesc.
				if (((GedcomLine)aesc).Level <= levelZero)
					break;

				// Only level-1 lines are handled here; deeper lines not consumed by a handler are
				// passed to WriteLog and skipped.
				if (((GedcomLine)aesc).Level != 1)
				{
					WriteLog("", null);
					continue;
				}

				tag = ((GedcomLine)aesc).Tag;

				if (aevn(tag, aevm(52058))
					|| aevn(tag, aevm(52070))
					|| aevn(tag, aevm(152484))
					|| aevn(tag, aevm(46714))
					|| aevn(tag, aevm(152806))
					|| aevn(tag, aevm(22440))
					|| aevn(tag, aevm(22450))
					|| aevn(tag, aevm(22428))
					|| aevn(tag, aevm(52106))
					|| aevn(tag, aevm(52094))
					|| aevn(tag, aevm(52082))
					|| aevn(tag, aevm(52118))
					|| aevn(tag, aevm(46004))
					|| aevn(tag, aevm(22416)))
				{
					// All fourteen tags in this branch go through ReadEventFact with a null second
					// argument into Facts, not Facts2.
					family.Facts.Add(ReadEventFact(passed, null));
				}
				else if (aevn(tag, aevm(64112)))
				{
					AddUserReferenceNumber(family, ((GedcomLine)aesc).Data);
				}
				else if (aevn(tag, aevm(64134)))
				{
					family.IsFormer = true;
				}
				else if (aevn(tag, aevm(47906)))
				{
					family.Citations.Citations.Add(importCitation((DataCollection)passed));
				}
				else if (aevn(tag, aevm(152434)) || aevn(tag, aevm(150320)))
				{
					// Either of two tags replaces the Privacy created above, so the last
					// occurrence wins.
					family.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(((GedcomLine)aesc).Data);
				}
				else if (aevn(tag, aevm(46868)))
				{
					family.Husband = ((GedcomLine)aesc).XRefPointer;
				}
				else if (aevn(tag, aevm(46880)))
				{
					family.Wife = ((GedcomLine)aesc).XRefPointer;
				}
				else if (aevn(tag, aevm(22404)))
				{
					family.Facts2.Add((Fact)Produce(passed, null));
				}
				else if (aevn(tag, aevm(63994)))
				{
					// aerv gives each XRefPointer a single generated id, so a pointer seen again
					// in any record reuses the same encoded Guid.
					if (!aerv.ContainsKey(((GedcomLine)aesc).XRefPointer))
						aerv.Add(((GedcomLine)aesc).XRefPointer, GuidEncoder.Encode(Guid.NewGuid()));

					family.Authors.Add(aerv[((GedcomLine)aesc).XRefPointer]);
				}
				else if (aevn(tag, aevm(51742)))
				{
					ImportFamilyChild(family);
				}
				else if (aevn(tag, aevm(52190)))
				{
					// NumberStyles.None rejects signs, spaces and separators, so only plain digits
					// such as "3" are accepted; anything else is passed to WriteLog.
					if (int.TryParse(((GedcomLine)aesc).Data, NumberStyles.None, (IFormatProvider)GetInvariantCulture(), out numberOfChildren))
						family.NumberOfChildren = numberOfChildren;
					else
						WriteLog("", null);
				}
				else if (aevn(tag, aevm(48728)))
				{
					ReadNote(passed, family);
				}
				else if (aevn(tag, aevm(150442)))
				{
					ImportChangeDate(family);
				}
				else if (aevn(tag, aevm(149246)))
				{
					family.RecordIdentifier = ((GedcomLine)aesc).Data;
				}
				else if (aevn(tag, aevm(149052)))
				{
					ParseMultimediaObjects(passed, family);
				}
				else
				{
					WriteLog("", null);
				}
			}

			// The first fact of each of four tags is marked primary, and a tag with no matching
			// fact is skipped; Facts2 is not considered.
			SetPrimaryFact(family.Facts, aevm(46004));
			SetPrimaryFact(family.Facts, aevm(22440));
			SetPrimaryFact(family.Facts, aevm(22450));
			SetPrimaryFact(family.Facts, aevm(22428));

			// The family is stored even when the loop ended because of aesl or the end of input.
			aesb.Add(family);
		}

		// marks the first matching fact as primary
		static void SetPrimaryFact(IEnumerable<Fact> facts, object tag)
		{
			FactTagMatch match = new FactTagMatch();
			match.tag = (string)tag;

			// FactTagMatch carries the tag into the predicate, and FirstOrDefault yields null when
			// nothing matches, hence the check.
			Fact fact = facts.FirstOrDefault(new Func<Fact, bool>(match.Matches));

			if (fact != null)
				fact.IsPrimary = true;
		}

		// imports a note
		static void ImportNote_Head(object passed)
		{
			Note note;
			string xref;
			string tag;
			int? levelZero;

			note = new Note();
			levelZero = ((GedcomLine)aesc).Level;
			// xref stays as initialised unless the level-0 head passes the tag check.
			xref = string.Empty;

			while (HasMoreLines() && !aesl)
			{
				if (aevn(((GedcomLine)aesc).Tag, aevm(48728)) && ((GedcomLine)aesc).Level == 0)
				{
					xref = ((GedcomLine)aesc).XRefId;
					// The head line's own Data starts the note text.
					note.Text = (string)Concat(note.Text, ((GedcomLine)aesc).Data);
				}

				MoveToNextLine();

				if (((GedcomLine)aesc).Level <= levelZero)
					break;

				if (((GedcomLine)aesc).Level != 1)
				{
					WriteLog("", null);
					continue;
				}

				tag = ((GedcomLine)aesc).Tag;

				if (aevn(tag, aevm(64206)))
					note.Text = (string)Concat(note.Text, aevm(51274), ((GedcomLine)aesc).Data);
				else if (aevn(tag, aevm(150764)))
					note.Text = (string)Concat(note.Text, ((GedcomLine)aesc).Data);
				else if (aevn(tag, aevm(150442)))
					ImportChangeDate(note);
				else if (aevn(tag, aevm(149246)))
					note.RecordIdentifier = ((GedcomLine)aesc).Data;
				else if (aevn(tag, aevm(64112)))
					AddUserReferenceNumber(note, ((GedcomLine)aesc).Data);
				else if (aevn(tag, aevm(47906)))
					note.Citations.Citations.Add(importCitation((DataCollection)passed));
			}

			// The first note stored under an xref is kept, and later notes with the same xref are
			// dropped.
			if (!aerq.ContainsKey(xref))
				aerq.Add(xref, note);
		}
	}
}
