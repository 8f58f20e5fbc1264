/*
 * Converts imported family-tree records (sources, repositories and citations) into the
 * Telvozo.MyFamilyTree model objects. Each converter casts its untyped argument to the matching
 * Data2.FamilyTreeRoot record and fills a new model object through setter helpers. Source
 * conversion is the largest: it builds a string-keyed property dictionary from the record's info
 * and text fields and from its primary repository links. It then renders four note templates
 * against that dictionary to form the publisher text. The converters read shared static lookups
 * (placesById, repositoriesById, ayab, ayac, ayag) that must already be populated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace App.FamilyImport
{
    internal partial class FactMapper
    {
        // ソース変換。
        private static Source ConvertSource(object reference)
        {
            // The record is kept on an ImportState so that its methods, such as MatchesMeasurement
            // and IsPrimarySource, can be passed as predicates bound to this record. The cast
            // throws InvalidCastException if reference is not a Source.
            var state = new ImportState();
            state.aysh = (Data2.FamilyTreeRoot.Source)reference;

            var source = new Source();
            SetSourceTitle(source, state.aysh.Title);
            SetSourceAbbreviation(source, state.aysh.Abbreviation);

            ForwardTwoValues(GetSourceText(state.aysh), source);
            ImportRepositoryCitations(state.aysh.SourceId, source);
            sourceRecords.FirstOrDefault(state.MatchesMeasurement);

            // The four unit values are passed in A-to-D order. ExtractMatches reduces them to the
            // names that are then matched against ayab.
            var names = ExtractMatches(new string[]
            {
                (string)GetSourceUnitA(state.aysh),
                (string)GetSourceUnitB(state.aysh),
                (string)GetSourceUnitC(state.aysh),
                (string)GetSourceUnitD(state.aysh),
            }).ToList();
            // Info is split into 32 fields. A matched group's decimal amount is a 1-based index
            // into these fields, so an amount of 3 reads infoFields[2].
            var infoFields = SplitFields(state.aysh.Info, 32, (string)LookupCodeName(155748)).ToList();

            var properties = new Dictionary<string, string>();
            // Names with no label match in ayab are skipped. A repeated name overwrites its
            // earlier entry because the indexer is used rather than Add.
            foreach (var name in names)
            {
                var lookup = new PlaceLookup();
                lookup.ayss = name;
                var group = ayab.FirstOrDefault(lookup.MatchesLabel);
                if (group == null)
                {
                    continue;
                }

                // The converted amount must lie between 1 and the field count. An amount of 0
                // gives index -1 and throws ArgumentOutOfRangeException.
                properties[lookup.ayss] = infoFields[ConvertDecimalToInt(GetDecimalRecordAmount(group)) - 1];
            }

            properties[(string)LookupCodeName(154040)] = (string)GetSourceTitle(state.aysh);

            // Text is split into nine fields. The lines below index types[0] through types[8]
            // directly, so the split must yield at least nine entries.
            var types = SplitFields(state.aysh.Text, 9, (string)LookupCodeName(135448));

            // This key, and the one set after types[8], receive all nine fields joined with the
            // same separator.
            properties[(string)LookupCodeName(154058)] = (string)JoinTextValues(LookupCodeName(39638), types);
            properties[(string)LookupCodeName(154068)] = types[0];
            properties[(string)LookupCodeName(154080)] = types[1];
            properties[(string)LookupCodeName(154092)] = types[2];
            properties[(string)LookupCodeName(154104)] = types[3];
            properties[(string)LookupCodeName(154116)] = types[4];
            properties[(string)LookupCodeName(154128)] = types[5];
            properties[(string)LookupCodeName(154140)] = types[6];
            properties[(string)LookupCodeName(154152)] = types[7];
            properties[(string)LookupCodeName(154164)] = types[8];
            properties[Localization3.StringTable.cwao(154176)] = (string)JoinTextValues(LookupCodeName(39638), types);

            properties[(string)LookupCodeName(154192)] = types[0];
            properties[(string)LookupCodeName(154210)] = types[1];
            properties[(string)LookupCodeName(154228)] = types[2];
            properties[Localization3.StringTable.cwao(154246)] = types[3];
            properties[Localization3.StringTable.cwao(154264)] = types[4];
            properties[(string)LookupCodeName(154282)] = types[5];
            properties[Localization3.StringTable.cwao(154300)] = types[6];
            properties[(string)LookupCodeName(154318)] = types[7];
            properties[(string)LookupCodeName(154336)] = types[8];

            // ToList takes a snapshot of the primary links before the loop. Each link writes the
            // same keys, so when several links match, the last one with a known repository wins.
            foreach (var link in ayac.Where(state.IsPrimarySource).ToList())
            {
                Data2.FamilyTreeRoot.Repository repository;
                // A link whose repository id is not in repositoriesById contributes nothing.
                if (!repositoriesById.TryGetValue(GetRepositoryLinkId(link), out repository))
                {
                    continue;
                }

                // The repository note is split into nine fields the same way as the source text.
                // Only the joined form is stored, under two keys.
                var repositoryTypes = SplitFields(GetRepositoryNote(repository), 9,
                    Localization3.StringTable.cwao(135448));

                properties[(string)LookupCodeName(154354)] = (string)GetRepositoryName(repository);

                Data2.FamilyTreeRoot.Place place;
                // Address keys are written only when the repository's address id resolves to a
                // place. Otherwise they keep whatever value they already had.
                if (placesById.TryGetValue(repository.Address, out place))
                {
                    var address = (Address)ResolveRepositoryValue(place);

                    // The summary is rewritten by replacing every occurrence of one looked-up
                    // string with another, using ordinal (exact, culture-insensitive) matching.
                    properties[(string)LookupCodeName(154382)] = StringExtensions.StringHelpers.ReplaceWith(
                        (string)GetAddressTextSummary(address),
                        (string)LookupCodeName(20150), (string)LookupCodeName(39638), StringComparison.Ordinal);
                    properties[(string)LookupCodeName(154420)] = StringExtensions.StringHelpers.ReplaceWith(
                        (string)GetAddressTextSummary(address),
                        Localization3.StringTable.cwao(20150), Localization3.StringTable.cwao(39638),
                        StringComparison.Ordinal);
                }

                properties[(string)LookupCodeName(154464)] = (string)GetRepositoryCallNumber(link);
                properties[(string)LookupCodeName(154512)] = (string)JoinTextValues(LookupCodeName(39638), repositoryTypes);
                properties[(string)LookupCodeName(154524)] = (string)JoinTextValues(LookupCodeName(39638), repositoryTypes);

                properties[(string)LookupCodeName(154562)] = types[0];
                properties[(string)LookupCodeName(154576)] = types[1];
                properties[(string)LookupCodeName(154590)] = types[2];
                properties[(string)LookupCodeName(154604)] = types[3];
                properties[(string)LookupCodeName(154618)] = types[4];
                properties[(string)LookupCodeName(154632)] = types[5];
                properties[(string)LookupCodeName(154646)] = types[6];
                properties[(string)LookupCodeName(154660)] = types[7];
                properties[(string)LookupCodeName(154674)] = types[8];
                properties[Localization3.StringTable.cwao(154688)] = types[0];
                properties[(string)LookupCodeName(154728)] = types[1];
                properties[Localization3.StringTable.cwao(154768)] = types[2];
                properties[(string)LookupCodeName(154808)] = types[3];
                properties[(string)LookupCodeName(154848)] = types[4];
                properties[(string)LookupCodeName(154888)] = types[5];
                properties[Localization3.StringTable.cwao(154928)] = types[6];
                properties[Localization3.StringTable.cwao(154968)] = types[7];
                properties[(string)LookupCodeName(155008)] = types[8];
            }

            // These keys are assigned empty strings after the repository loop, so any value stored
            // under them earlier is cleared before the templates are formatted.
            properties[(string)LookupCodeName(155048)] = string.Empty;
            properties[(string)LookupCodeName(155060)] = string.Empty;
            properties[(string)LookupCodeName(155074)] = string.Empty;
            properties[(string)LookupCodeName(155088)] = string.Empty;
            properties[(string)LookupCodeName(155102)] = string.Empty;
            properties[(string)LookupCodeName(155116)] = string.Empty;
            properties[Localization3.StringTable.cwao(155130)] = string.Empty;
            properties[(string)LookupCodeName(155144)] = string.Empty;
            properties[Localization3.StringTable.cwao(155158)] = string.Empty;
            properties[(string)LookupCodeName(155172)] = string.Empty;
            properties[(string)LookupCodeName(155186)] = string.Empty;
            properties[(string)LookupCodeName(155198)] = string.Empty;
            properties[(string)LookupCodeName(155212)] = string.Empty;
            properties[(string)LookupCodeName(155226)] = string.Empty;
            properties[Localization3.StringTable.cwao(155240)] = string.Empty;
            properties[(string)LookupCodeName(155254)] = string.Empty;
            properties[(string)LookupCodeName(155268)] = string.Empty;
            properties[Localization3.StringTable.cwao(155282)] = string.Empty;
            properties[(string)LookupCodeName(155296)] = string.Empty;
            properties[Localization3.StringTable.cwao(155310)] = string.Empty;

            // All four templates see the same finished dictionary.
            var secondText = FormatNoteText(properties, GetSourceUnitB(state.aysh));
            var thirdText = FormatNoteText(properties, GetSourceUnitC(state.aysh));
            var firstText = FormatNoteText(properties, GetSourceUnitA(state.aysh));
            var fourthText = FormatNoteText(properties, GetSourceUnitD(state.aysh));

            // The joined order is B, C, A, D, followed by an empty fifth entry, and the result is
            // trimmed before being set as the publisher.
            SetSourcePublisher(source, TrimText(JoinTextValues(LookupCodeName(20128),
                new string[] { secondText, thirdText, firstText, fourthText, string.Empty })));

            ImportNoteCollection(GetSourceUnitE(state.aysh), source);
            ForwardThreeArgs(state.aysh.SourceId, source, source);
            ForwardSourceValue(GetSourceId(state.aysh), source);

            // A custom id is added only for a positive ReferenceId. Invariant formatting renders
            // 1234 as "1234" regardless of the current culture.
            if (state.aysh.ReferenceId > 0)
            {
                var customId = new CustomUniqueId();
                SetCustomUniqueId(customId, state.aysh.ReferenceId.ToString(CultureInfo.InvariantCulture));
                SetCustomUniqueIdType(customId, Localization3.StringTable.cwao(43326));
                customId.Kind = IdKind.AutomatedRecordId;
                source.CustomIds.Add(customId);
            }

            return source;
        }

        // リポジトリ変換。
        private static Repository ConvertRepository(object reference)
        {
            // The cast throws InvalidCastException if reference is not a Repository.
            var data = (Data2.FamilyTreeRoot.Repository)reference;
            var repository = new Repository();
            Data2.FamilyTreeRoot.Place place;

            SetRepositoryTitle(repository, GetRepositoryName(reference));
            // The address is converted only when data.Address resolves in placesById. Otherwise
            // the repository keeps whatever Address value the new object has.
            if (placesById.TryGetValue(data.Address, out place))
            {
                repository.Address = ConvertAddress(place);
            }

            ImportNoteCollection(data.Note, repository);

            // Mirrors the source converter's rule: an id is created only for an ordinal above
            // zero, formatted with the invariant culture.
            if (GetRepositoryOrdinal(reference) > 0)
            {
                var customId = new CustomUniqueId();
                customId.Id = GetRepositoryOrdinal(reference).ToString((IFormatProvider)GetInvariantCulture());
                SetCustomUniqueIdType(customId, LookupCodeName(43326));
                SetCustomUniqueIdKind(customId, IdKind.AutomatedRecordId);
                repository.CustomIds.Add(customId);
            }

            return repository;
        }

        // 出典変換。
        private static Citation ConvertCitation(object reference)
        {
            var data = (Data2.FamilyTreeRoot.Citation)reference;
            var citation = new Citation();

            // The page is set only when unit A is not blank. SubSource is split with
            // StringSplitOptions.None, which keeps empty segments. A value holding two separators
            // therefore yields three entries, and these are rejoined with a different separator.
            if (!IsBlankText(GetCitationUnitA(reference)))
            {
                SetCitationPage(citation, JoinTextValues(Localization3.StringTable.cwao(39638),
                    data.SubSource.Split(new string[] { (string)LookupCodeName(135448) }, StringSplitOptions.None)));
            }

            ForwardTwoValues(GetCitationNote(reference), citation);

            string sourceKey;
            // The citation is linked to a source only when its source id is a key in ayag.
            // Otherwise Source stays unset and conversion continues.
            if (ayag.TryGetValue(GetCitationSourceId(reference), out sourceKey))
            {
                SetCitationSource(citation, sourceKey);
            }

            ForwardThreeArgs(GetCitationUnitB(reference), citation, citation);

            // A non-blank unit C becomes a custom id of kind UserReferenceNumber. A blank value
            // adds no id.
            if (!IsBlankText(GetCitationUnitC(reference)))
            {
                var userReferenceNumber = new CustomUniqueId
                {
                    Id = (string)GetCitationUnitC(reference),
                    Type = Localization3.StringTable.cwao(38608),
                };
                SetCustomUniqueIdKind(userReferenceNumber, IdKind.UserReferenceNumber);
                citation.CustomIds.Add(userReferenceNumber);
            }

            // Quality is derived from units D through H, passed together in that order.
            SetCitationQuality(citation, GetCitationQuality(new string[]
            {
                (string)GetCitationUnitD(reference),
                (string)GetCitationUnitE(reference),
                (string)GetCitationUnitF(reference),
                (string)GetCitationUnitG(reference),
                (string)GetCitationUnitH(reference),
            }));

            return citation;
        }
    }
}
