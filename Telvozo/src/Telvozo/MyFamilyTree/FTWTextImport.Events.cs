/*
 * Reads one event record and its nested lines into a Fact. It captures the current line's level
 * and tag, remaps the tag through a fixed lookup, and keeps the line's text as the details. It
 * then walks forward through the lines, handing each direct child to a parser by its tag, which
 * fills in addresses, dates, ages, notes, citations, media and places. It shares currentLine,
 * levelZeroReached and readNextLine with the rest of the class.
 */
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
internal partial class FTWTextImport
{
[MethodImpl(MethodImplOptions.NoInlining)]
private static Fact ReadEventFact(object context, object family)
{
Fact fact = new Fact();
// This level is the reference for the whole loop: child lines must sit exactly one level deeper,
// and a line for which LevelAtMost reports true ends the fact.
int? level = ((GedcomLine)currentLine).Level;
fact.Tag = ((GedcomLine)currentLine).Tag;
fact.FactType = family == null ? FactType.Family : FactType.Individual;
string details = ReadText();
// The original tag is kept here so the remap below still has it after fact.Tag is overwritten. The
// same variable is reused in the loop for each child line's tag.
string tag = fact.Tag;

// The first matching tag wins, so order matters if two keys compare equal under StringEquals. A tag that
// matches no entry keeps the value read from the line.
if (StringEquals(tag, koo(51128))) { fact.Tag = koo(52118); }
else if (StringEquals(tag, koo(49118))) { fact.Tag = koo(51950); }
else if (StringEquals(tag, koo(49072))) { fact.Tag = koo(51938); }
else if (StringEquals(tag, koo(48360))) { fact.Tag = koo(22416); }
else if (StringEquals(tag, koo(50946))) { fact.Tag = koo(22450); }
else if (StringEquals(tag, koo(46408))) { fact.Tag = koo(46654); }
else if (StringEquals(tag, koo(48984))) { fact.Tag = koo(38822); }
else if (StringEquals(tag, koo(50968))) { fact.Tag = koo(52070); }
else if (StringEquals(tag, koo(49092))) { fact.Tag = koo(46644); }
else if (StringEquals(tag, koo(49020))) { fact.Tag = koo(46690); }
else if (StringEquals(tag, koo(49324))) { fact.Tag = koo(52022); }
else if (StringEquals(tag, koo(51040))) { fact.Tag = koo(52082); }
else if (StringEquals(tag, koo(51070))) { fact.Tag = koo(52094); }
else if (StringEquals(tag, koo(46530))) { fact.Tag = koo(46726); }
else if (StringEquals(tag, koo(46564))) { fact.Tag = koo(46004); }
else if (StringEquals(tag, koo(49382))) { fact.Tag = koo(52046); }
else if (StringEquals(tag, koo(49184))) { fact.Tag = koo(51962); }
else if (StringEquals(tag, koo(49298))) { fact.Tag = koo(52010); }
else if (StringEquals(tag, koo(46514))) { fact.Tag = koo(46714); }
else if (StringEquals(tag, koo(49218))) { fact.Tag = koo(51974); }
else if (StringEquals(tag, koo(46480))) { fact.Tag = koo(46702); }
else if (StringEquals(tag, koo(51100))) { fact.Tag = koo(52106); }
else if (StringEquals(tag, koo(49358))) { fact.Tag = koo(52034); }
else if (StringEquals(tag, koo(50998))) { fact.Tag = koo(22440); }
else if (StringEquals(tag, koo(51016))) { fact.Tag = koo(22428); }
else if (StringEquals(tag, koo(48998))) { fact.Tag = koo(51926); }
else if (StringEquals(tag, koo(49156))) { fact.Tag = koo(46666); }
else if (StringEquals(tag, koo(49046))) { fact.Tag = koo(46678); }
else if (StringEquals(tag, koo(49242))) { fact.Tag = koo(51986); }
else if (StringEquals(tag, koo(49708))) { fact.Tag = koo(52058); }
else if (StringEquals(tag, koo(49274))) { fact.Tag = koo(51998); }
else if (StringEquals(tag, koo(46500))) { fact.Tag = koo(38834); }
else if (StringEquals(tag, koo(49346))) { fact.Tag = koo(49346); }

// Details are stored only when they are non-empty and ToUpperInvariant(details) passes both StringDiffers checks.
// Otherwise Details keeps its default.
if (!IsNullOrEmpty(details) && StringDiffers(ToUpperInvariant(details), koo(44380)) && StringDiffers(ToUpperInvariant(details), koo(52130)))
{
fact.Details = details;
}

// If the lines run out, the loop ends and the fact is returned from the end of the method.
while (HasMoreLines())
{
// When levelZeroReached is set, reading stops at once and the fact is returned with only the sub-lines read so
// far.
if (levelZeroReached)
{
return fact;
}
MoveToNextLine();
// The line that ends the fact stays as currentLine, so the caller resumes at that line rather than
// after it.
if (LevelAtMost(level))
{
return fact;
}
// Lines nested two or more levels deeper are consumed by WriteLog without being interpreted.
if (((GedcomLine)currentLine).Level != level + 1)
{
WriteLog("", default(long?));
continue;
}
tag = ((GedcomLine)currentLine).Tag;

// All six of these child tags go to the same address parser, and each one writes into the shared
// fact.FullAddress.
if (StringEquals(tag, koo(50502)) || StringEquals(tag, koo(48496)) || StringEquals(tag, koo(50548)) || StringEquals(tag, koo(50538)) || StringEquals(tag, koo(50474)) || StringEquals(tag, koo(50516)))
{
ParseGedcomAddress(fact.FullAddress);
}
else if (StringEquals(tag, koo(51308)))
{
// This compares against the remapped fact.Tag. If the line's data equals it, CustomFactTag is
// empty, so it holds a value only when the data adds something beyond the tag.
fact.CustomFactTag = StringEquals(fact.Tag, ((GedcomLine)currentLine).Data) ? string.Empty : ((GedcomLine)currentLine).Data;
}
else if (StringEquals(tag, koo(48740)))
{
ReadMultimedia(context, fact);
}
else if (StringEquals(tag, koo(52136)))
{
fact.Cause = ReadText();
}
else if (StringEquals(tag, koo(50558)))
{
ParseGedcomRepository(fact.FullAddress);
}
else if (StringEquals(tag, koo(50914)))
{
if (family != null)
{
WriteLog("", default(long?));
}
else
{
// In this branch the method advances one line on its own to look at the line after the marker. So
// the loop's next MoveToNextLine starts from that line, not from the marker.
MoveToNextLine();
if (StringEquals(((GedcomLine)currentLine).Tag, koo(52150)))
{
AgeAtEvent age = new AgeAtEvent() { PersonId = koo(46868) };
ParseAgeAtEvent(age);
fact.Ages.Add(age);
// readNextLine records whether the line after the spouse marker was an age line.
readNextLine = true;
}
else
{
readNextLine = false;
}
}
}
else if (StringEquals(tag, koo(46880)))
{
if (family != null)
{
WriteLog("", default(long?));
}
else
{
MoveToNextLine();
if (StringEquals(((GedcomLine)currentLine).Tag, koo(52150)))
{
AgeAtEvent age = new AgeAtEvent() { PersonId = koo(46880) };
ParseAgeAtEvent(age);
fact.Ages.Add(age);
readNextLine = true;
}
else
{
readNextLine = false;
}
}
}
else if (StringEquals(tag, koo(52150)))
{
// An age line directly under the event fills the fact's single AgeAtEvent. The person-specific
// ages in the marker branches are added to Ages instead.
ParseAgeAtEvent(fact.AgeAtEvent);
}
else if (StringEquals(tag, koo(48728)))
{
ParseGedcomNotes(context, fact);
}
else if (StringEquals(tag, koo(49406)))
{
// Only facts whose remapped tag is one of these three lookup results take family-link data. For
// any other fact, this child line is logged and skipped.
if (StringEquals(fact.Tag, koo(38822)) || StringEquals(fact.Tag, koo(46644)) || StringEquals(fact.Tag, koo(46702)))
{
ReadFactFamC(fact, family);
}
else
{
WriteLog("", default(long?));
}
}
else if (StringEquals(tag, koo(47178)))
{
fact.Citations.Citations.Add(ReadSourceCitation(context));
}
else if (StringEquals(tag, koo(47220)))
{
// The parsed date is then normalised in order. A double date becomes Range, FromOnly becomes After
// and ToOnly becomes Before. For example, a date parsed as FromOnly leaves this block marked
// After.
fact.FactDate = GedcomTypeHelper.ParseGedcomDate(((GedcomLine)currentLine).Data);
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
else if (StringEquals(tag, koo(48948)))
{
fact.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(((GedcomLine)currentLine).Data);
}
else if (StringEquals(tag, koo(51434)))
{
fact.ResponsibleAgency = ReadText();
}
else if (StringEquals(tag, koo(48898)))
{
ReadPlace(context, fact.PlaceDetails);
}
else
{
// Direct child lines with an unrecognised tag are logged and skipped, so reading goes on with the
// next line.
WriteLog("", default(long?));
}
}
return fact;
}
}
}
