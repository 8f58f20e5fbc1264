/*
 * Two filters decide, item by item, whether a tag or a media item passes the filter text held by
 * the inherited Filter base. Each FilterCallback runs a fixed sequence of text checks and returns
 * true on the first match, or false if none matches. The tag filter rejects read-only tags and
 * tags whose linked item id is in its list before it looks at the filter text. The media filter
 * passes everything when the filter is empty, then checks the packaged file and whichever of
 * person, citation, source or fact the item wraps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Telvozo.MyFamilyTree;
using System.Windows.Media.Animation;
using SourceTitles;

namespace NameFilters
{
    internal sealed class NameTagFilter : Filter
    {
        private readonly List<string> allowedNames;

        internal List<string> GetAllowedNames()
        {
            return allowedNames;
        }

        public override bool FilterCallback(object item)
        {
            // A direct cast: a null item becomes null and returns false below, while an object of
            // another type throws instead of being filtered out.
            TagViewModel tag = (TagViewModel)item;
            if (tag == null) return false;
            // Read-only and listed tags are rejected before the IsEmpty test, so they stay hidden
            // even when no filter text is set.
            if (tag.IsReadOnly)
                return false;
            if (GetAllowedNames().Contains((string)tag.LinkedItemId))
                return false;
            if (IsEmpty) return true;
            if (tag.Person != null)
            {
                foreach (Name name in tag.Person.Names.Names)
                {
                    if (MatchesName(name))
                        return true;
                }
            }
            if (tag.Name != null)
            {
                if (MatchesName(tag.Name))
                    return true;
            }
            // For a spouse link both partners' names are tried, so text matching either partner
            // keeps the tag.
            if (tag.Relationship != null)
            {
                SpouseLink link = tag.Relationship;
                foreach (Name name in link.Person.Names.Names)
                {
                    if (MatchesName(name))
                        return true;
                }
                foreach (Name name in link.Spouse.Names.Names)
                {
                    if (MatchesName(name))
                        return true;
                }
            }
            // These are the last checks: the displayed text, then the tag type compared
            // case-insensitively in the current culture.
            if (MatchesSimple(tag.DisplayText))
                return true;
            if (MatchesEnum(tag.TagType, StringComparison.CurrentCultureIgnoreCase))
                return true;
            return false;
        }

        /// <summary>
        /// Tries the combined name forms with simple matching first, then nickname, surname and
        /// first name with phonetic matching; the first hit wins.
        /// </summary>
        private bool MatchesName(Name name)
        {
            if (MatchesSimple(name.FullNamesFullSurname))
                return true;
            if (MatchesSimple(name.FirstNameSurname))
                return true;
            if (MatchesSimple(name.NamesSurname))
                return true;
            if (MatchesSimple(name.Names))
                return true;
            if (MatchesPhonetic(name.Nickname))
                return true;
            if (MatchesPhonetic(name.Surname))
                return true;
            if (MatchesPhonetic(name.FirstName))
                return true;
            return false;
        }
    }
}

namespace MediaFilters
{
    internal sealed class MediaSourceFilter : Filter
    {
        public override bool FilterCallback(object item)
        {
            // An empty filter passes every item, even a null or non-media one.
            if (IsEmpty)
                return true;
            MultimediaItemViewModel media = item as MultimediaItemViewModel;
            // Each later test reads media through a null check, so a non-media item falls through
            // all of them and ends with false.
            PackagedFile file = media != null ? media.PackagedFile : null;
            if (file != null)
            {
                if (MatchesSimple(file.FileName))
                    return true;
                if (MatchesSimple(file.Properties.Date.TextSummary))
                    return true;
            }
            // An as-cast yields null when Item is not of that type, which skips that block.
            Person person = (media != null ? media.Item : null) as Person;
            if (person != null)
            {
                foreach (Name name in person.Names.Names)
                {
                    if (MatchesSimple(name.FullNamesFullSurname))
                        return true;
                    if (MatchesPhonetic(name.FirstName))
                        return true;
                    if (MatchesPhonetic(name.Surname))
                        return true;
                }
            }
            Citation citation = (media != null ? media.Item : null) as Citation;
            if (citation != null && MatchesSpelling(citation.DisplayTitle))
                return true;
            Source source = (media != null ? media.Item : null) as Source;
            // The source's title is resolved through SourceTitleResolver before the spelling
            // match.
            if (source != null && MatchesSpelling(SourceTitleResolver.DisplayTitle(source)))
                return true;
            Fact fact = (media != null ? media.Item : null) as Fact;
            if (fact != null && MatchesSimple(fact.FactDateAndPlace))
                return true;
            return false;
        }
    }
}
