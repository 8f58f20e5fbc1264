/*
 * Converts records from the Data2.FamilyTreeRoot model into Telvozo.MyFamilyTree Source,
 * Repository and Citation objects. CreateSource does the most work. It copies the title,
 * abbreviation and text. It then fills a dictionary of placeholder keys from split location text,
 * split source text and each matching repository link, and uses that dictionary to expand the
 * date, place and second-form templates into a publisher string. The factories read shared static
 * lookups (repositories, places, RepositoryLinks, CategoryCodes and formatVersion), so the
 * contents of those lookups decide which optional data each result gets.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Accessors
{
    partial class Accessors2
    {
        /// <summary>
        /// Builds a Source from a record that must be a Data2.FamilyTreeRoot.Source; any other type
        /// makes the cast below throw InvalidCastException.
        /// </summary>
        private static Source CreateSource(Object record)
		{
			var context = new ConversionContext();
			context.SourceRef = (Data2.FamilyTreeRoot.Source)record;
			var source = new Source
			{
				Title = (string)GetSourceTitle(context.SourceRef),
			};
			SetSourceAbbreviation(source, GetSourceAbbreviation(context.SourceRef));
			StorePlace(GetSourceText(context.SourceRef), source);
			ImportRepositoryCitations(GetSourceId(context.SourceRef), source);
			ExtractTokens(new string[] { context.SourceRef.BibliographyForm, context.SourceRef.FirstForm, (string)GetSourceAuthor(context.SourceRef) }).ToList();
			// Maps placeholder keys, each fetched by numeric id through LookupText or
			// Localization3.StringTable.cwao, to the text that replaces them in the source's
			// templates.
			var values = new Dictionary<string, string>();
			// Location text is split with a count of 29. The 3.5-and-later branch reads indexes up
			// to 27 and the older branch up to 10, so the returned array must be at least that
			// long or the indexer throws IndexOutOfRangeException.
			string[] locationParts = SplitValues(GetSourceLocation(context.SourceRef), 29, null);
			// formatVersion selects the layout of the location parts. From 3.5 on, the parts map
			// to one set of keys, and indexes 16, 18, 19 and 21 are not read. Before 3.5, only the
			// first eleven parts are used, under a different set of keys.
			if (formatVersion >= 3.5)
			{
				values[Localization3.StringTable.cwao(153448)] = locationParts[0];
				values[(string)LookupText(97610)] = locationParts[1];
				values[(string)LookupText(153464)] = locationParts[2];
				values[Localization3.StringTable.cwao(153484)] = locationParts[3];
				values[Localization3.StringTable.cwao(153500)] = locationParts[4];
				values[(string)LookupText(153528)] = locationParts[5];
				values[(string)LookupText(153548)] = locationParts[6];
				values[Localization3.StringTable.cwao(153564)] = locationParts[7];
				values[(string)LookupText(153580)] = locationParts[8];
				values[(string)LookupText(105294)] = locationParts[9];
				values[(string)LookupText(153598)] = locationParts[10];
				values[(string)LookupText(13842)] = locationParts[11];
				values[(string)LookupText(153618)] = locationParts[12];
				values[Localization3.StringTable.cwao(153642)] = locationParts[13];
				values[(string)LookupText(153664)] = locationParts[14];
				values[(string)LookupText(153684)] = locationParts[15];
				values[(string)LookupText(153722)] = locationParts[17];
				values[(string)LookupText(153754)] = locationParts[20];
				values[(string)LookupText(58774)] = locationParts[22];
				values[(string)LookupText(153778)] = locationParts[23];
				values[(string)LookupText(153792)] = locationParts[24];
				values[Localization3.StringTable.cwao(153820)] = locationParts[25];
				values[(string)LookupText(153844)] = locationParts[26];
				values[(string)LookupText(153868)] = locationParts[27];
			}
			else
			{
				values[(string)LookupText(153898)] = locationParts[0];
				values[(string)LookupText(153922)] = locationParts[1];
				values[(string)LookupText(153642)] = locationParts[2];
				values[(string)LookupText(153946)] = locationParts[3];
				values[Localization3.StringTable.cwao(153564)] = locationParts[4];
				values[(string)LookupText(153972)] = locationParts[5];
				values[(string)LookupText(153580)] = locationParts[6];
				values[(string)LookupText(154004)] = locationParts[7];
				values[(string)LookupText(153820)] = locationParts[8];
				values[Localization3.StringTable.cwao(154028)] = locationParts[9];
				values[(string)LookupText(153548)] = locationParts[10];
			}
			values[(string)LookupText(154040)] = (string)GetSourceTitle(context.SourceRef);
			// Source text is split into nine parts. Both the whole text, rejoined, and each part
			// by position are exposed as placeholders, in two parallel key sets.
			string[] textParts = SplitValues(GetSourceText(context.SourceRef), 9, (string)LookupText(135448));
			values[(string)LookupText(154058)] = (string)JoinStrings(LookupText(39638), textParts);
			values[(string)LookupText(154068)] = textParts[0];
			values[(string)LookupText(154080)] = textParts[1];
			values[(string)LookupText(154092)] = textParts[2];
			values[(string)LookupText(154104)] = textParts[3];
			values[(string)LookupText(154116)] = textParts[4];
			values[(string)LookupText(154128)] = textParts[5];
			values[Localization3.StringTable.cwao(154140)] = textParts[6];
			values[(string)LookupText(154152)] = textParts[7];
			values[Localization3.StringTable.cwao(154164)] = textParts[8];
			values[(string)LookupText(154176)] = (string)JoinStrings(LookupText(39638), textParts);
			values[(string)LookupText(154192)] = textParts[0];
			values[(string)LookupText(154210)] = textParts[1];
			values[Localization3.StringTable.cwao(154228)] = textParts[2];
			values[(string)LookupText(154246)] = textParts[3];
			values[(string)LookupText(154264)] = textParts[4];
			values[(string)LookupText(154282)] = textParts[5];
			values[(string)LookupText(154300)] = textParts[6];
			values[(string)LookupText(154318)] = textParts[7];
			values[(string)LookupText(154336)] = textParts[8];
			Data2.FamilyTreeRoot.Repository repository;
			Data2.FamilyTreeRoot.Place place;
			// Links are filtered by context.Matches against the current source and copied with
			// ToList before the loop. The dictionary indexer overwrites, so when several links
			// match, each key keeps the value from the last resolvable link that set it.
			foreach (var link in RepositoryLinks.Where(context.Matches).ToList())
			{
				// A link whose repository id is not in repositories is skipped, leaving that link's
				// placeholders untouched.
				if (!repositories.TryGetValue(GetRepositoryRefId(link), out repository))
				{
					continue;
				}
				string[] repositoryParts = SplitValues(GetRepositoryNote(repository), 9, (string)LookupText(135448));
				values[Localization3.StringTable.cwao(154354)] = (string)GetRepositoryName(repository);
				// Address keys are set only when the repository's kind key resolves in places;
				// otherwise any values set by an earlier link stay.
				if (places.TryGetValue(GetRepositoryKind(repository), out place))
				{
					var address = ReadAddress(place);
					// Every occurrence of one looked-up string in the address summary is replaced
					// by another, using ordinal comparison, and the same result is stored under
					// two keys.
					values[(string)LookupText(154382)] = (string)ReplaceWith(GetAddressSummary(address), LookupText(20150), LookupText(39638), StringComparison.Ordinal);
					values[(string)LookupText(154420)] = (string)ReplaceWith(GetAddressSummary(address), LookupText(20150), LookupText(39638), StringComparison.Ordinal);
				}
				values[(string)LookupText(154464)] = (string)GetCallNumber(link);
				values[(string)LookupText(154512)] = (string)JoinStrings(LookupText(39638), repositoryParts);
				values[(string)LookupText(154524)] = (string)JoinStrings(LookupText(39638), repositoryParts);
				values[(string)LookupText(154562)] = textParts[0];
				values[(string)LookupText(154576)] = textParts[1];
				values[(string)LookupText(154590)] = textParts[2];
				values[Localization3.StringTable.cwao(154604)] = textParts[3];
				values[(string)LookupText(154618)] = textParts[4];
				values[(string)LookupText(154632)] = textParts[5];
				values[Localization3.StringTable.cwao(154646)] = textParts[6];
				values[(string)LookupText(154660)] = textParts[7];
				values[(string)LookupText(154674)] = textParts[8];
				values[Localization3.StringTable.cwao(154688)] = textParts[0];
				values[(string)LookupText(154728)] = textParts[1];
				values[(string)LookupText(154768)] = textParts[2];
				values[(string)LookupText(154808)] = textParts[3];
				values[(string)LookupText(154848)] = textParts[4];
				values[(string)LookupText(154888)] = textParts[5];
				values[(string)LookupText(154928)] = textParts[6];
				values[(string)LookupText(154968)] = textParts[7];
				values[Localization3.StringTable.cwao(155008)] = textParts[8];
			}
			// These keys are set to empty after the link loop, so whatever was assigned to them
			// earlier is replaced and their placeholders expand to nothing in the templates below.
			values[Localization3.StringTable.cwao(155048)] = string.Empty;
			values[(string)LookupText(155060)] = string.Empty;
			values[(string)LookupText(155074)] = string.Empty;
			values[(string)LookupText(155088)] = string.Empty;
			values[(string)LookupText(155102)] = string.Empty;
			values[(string)LookupText(155116)] = string.Empty;
			values[(string)LookupText(155130)] = string.Empty;
			values[(string)LookupText(155144)] = string.Empty;
			values[(string)LookupText(155158)] = string.Empty;
			values[Localization3.StringTable.cwao(155172)] = string.Empty;
			values[(string)LookupText(155186)] = string.Empty;
			values[(string)LookupText(155198)] = string.Empty;
			values[(string)LookupText(155212)] = string.Empty;
			values[(string)LookupText(155226)] = string.Empty;
			values[Localization3.StringTable.cwao(155240)] = string.Empty;
			values[Localization3.StringTable.cwao(155254)] = string.Empty;
			values[(string)LookupText(155268)] = string.Empty;
			values[(string)LookupText(155282)] = string.Empty;
			values[(string)LookupText(155296)] = string.Empty;
			values[(string)LookupText(155310)] = string.Empty;
			// The date, place and second-form templates are each expanded against the same
			// dictionary. They are then joined in place, second form, date order, followed by an
			// empty piece.
			string dateText = ReplacePlaceholders(values, GetSourceDate(context.SourceRef));
			string placeText = ReplacePlaceholders(values, GetSourcePlace(context.SourceRef));
			string secondFormText = ReplacePlaceholders(values, context.SourceRef.SecondForm);
			object publisher = JoinStrings(Localization3.StringTable.cwao(20128), new string[] { placeText, secondFormText, dateText, string.Empty });
			// A null join result leaves the publisher null; otherwise the result is trimmed first.
			SetSourcePublisher(source, publisher != null ? TrimText(publisher) : null);
			StorePlace(context.SourceRef.Reminders, source);
			StoreEntry(GetSourceId(context.SourceRef), source, source);
			ImportRepositoryCitations(context.SourceRef.SourceId, source);
			// Only a positive page count becomes a custom id. For 250 pages the value is the
			// invariant-culture string 250, typed with a looked-up label and marked as an
			// automated record id.
			if (GetSourcePages(context.SourceRef) > 0)
			{
				var customIds = source.CustomIds;
				var customId = new CustomUniqueId();
				int pages = GetSourcePages(context.SourceRef);
				SetCustomUniqueIdValue(customId, pages.ToString(CultureInfo.InvariantCulture));
				customId.Type = (string)LookupText(43326);
				SetCustomUniqueIdKind(customId, IdKind.AutomatedRecordId);
				customIds.Add(customId);
			}
			return source;
		}

		/// <summary>
		/// Builds a Repository from a record that must be a Data2.FamilyTreeRoot.Repository. It
		/// sets the title, an optional address, the note and, when applicable, an automated custom
		/// id.
		/// </summary>
		private static Repository CreateRepository(Object record)
		{
			var repository = new Repository();
			SetRepositoryTitle(repository, GetRepositoryName(record));
			// The address is attached only when the repository's address key resolves in places;
			// otherwise Address stays unset.
			if (places.TryGetValue(((Data2.FamilyTreeRoot.Repository)record).Address, out Data2.FamilyTreeRoot.Place place))
			{
				repository.Address = (Address)ResolveRepository(place);
			}
			StorePlace(GetRepositoryNote(record), repository);
			// The custom id is added only when GetRepositoryCount is positive, but its value comes
			// from ReferenceId, formatted through the provider returned by GetInvariantCulture.
			if (GetRepositoryCount(record) > 0)
			{
				var customIds = repository.CustomIds;
				var customId = new CustomUniqueId();
				int referenceId = ((Data2.FamilyTreeRoot.Repository)record).ReferenceId;
				SetCustomUniqueIdValue(customId, referenceId.ToString((IFormatProvider)GetInvariantCulture()));
				SetCustomUniqueIdType(customId, LookupText(43326));
				SetCustomUniqueIdKind(customId, IdKind.AutomatedRecordId);
				customIds.Add(customId);
			}
			return repository;
		}

		/// <summary>
		/// Builds a Citation from a record. Page, source category and user reference id are each
		/// set only when their input is nonblank or resolves, while the note and quality are set on
		/// every call.
		/// </summary>
		private static Citation CreateCitation(Object record)
		{
			string category;
			var citation = new Citation();
			if (!IsBlank(GetCitationDate(record)))
			{
				// The citation date is split with a count of 0 and rejoined with a looked-up
				// separator before it becomes the page text.
				SetCitationPage(citation, JoinStrings(LookupText(39638), SplitValues(GetCitationDate(record), 0, (string)LookupText(135448))));
			}
			StorePlace(GetCitationNote(record), citation);
			// A source id missing from CategoryCodes leaves the citation's source unset instead of
			// throwing.
			if (CategoryCodes.TryGetValue(GetCitationSourceId(record), out category))
			{
				SetCitationSource(citation, category);
			}
			// A nonblank snippet is kept as a user reference number, not as an automated record id
			// as sources and repositories use.
			if (!IsBlank(GetCitationSnippet(record)))
			{
				var customIds = citation.CustomIds;
				var customId = new CustomUniqueId();
				SetCustomUniqueIdValue(customId, GetCitationSnippet(record));
				SetCustomUniqueIdType(customId, LookupText(38608));
				customId.Kind = IdKind.UserReferenceNumber;
				customIds.Add(customId);
			}
			// Five record fields are passed in a fixed order, so reordering them changes which
			// value GetCitationQuality sees in each position.
			SetCitationQuality(citation, GetCitationQuality(new string[] {
				(string)GetCitationExtra(record),
				(string)GetCitationSecondary(record),
				(string)GetCitationTertiary(record),
				((Data2.FamilyTreeRoot.Citation)record).PlaceCertainty,
				(string)GetCitationQuaternary(record)
			}));
			return citation;
		}
	}
}
