/*
 * Upgrades data from older formats before export by moving values out of obsolete address, record
 * identifier and age fields into their newer structured forms, and by mapping localized multimedia
 * type names to enum values. ConvertAuthorAndRepositoryAddresses works over a whole DataCollection
 * and FactSource at once, while the other methods each act on one object. Most conversions copy
 * the old value first and then clear the obsolete field. Sources that match the missing-repository
 * filter get an empty repository string instead.
 */
namespace FamilyTreeExport3
{
    using System.Linq;

    using Telvozo.MyFamilyTree;

    internal abstract partial class FamilyTreeExporter
    {

        private static void ConvertAuthorAndRepositoryAddresses                         (             object data,
                                                                      object       factSource, double version)
        {
            // The state holds the cast collection, and its HasMissingRepository predicate filters
            // sources further down.
            var state = new UpgradeState();
            state.Data = (DataCollection)data;

            // A version of 1.1 goes on to convert, while 1.2 or higher returns with nothing
            // changed.
            if (version >= 1.2)
            {
                return;
            }

            // ToList applies the filter to every fact before the loop clears any address text, so
            // clearing text cannot change which facts are visited.
            foreach (Fact fact in ((FactSource)factSource).GetFacts()
                .                           Where(DelegateCache.Selectors.HasNoAddress)
                .                           ToList())
            {
                // The old address text is copied into the fact's address details and then cleared
                // on the next line.
                SetAddressDetails(GetFactAddress(fact), GetFactAddressText(fact));
                SetFactAddressText(fact, null);
            }

            foreach (Repository repository in state.Data.RepositoryCollection
                .                           Where(DelegateCache.Selectors.HasRepositoryAddress))
            {
                repository.Address.Details    = (string)GetRepositoryAddressText(repository);
                repository.ObsoleteAddress    = null;
            }

            Author author = (Author)GetDataCollectionAuthor(state.Data);
            if (!string.IsNullOrEmpty(author?.ObsoleteAddress))
            {
                ((Address)GetAuthorAddress(state.Data.ObsoleteAuthor)).Details = state.Data.ObsoleteAuthor.ObsoleteAddress;
                ((Author)GetDataCollectionAuthor(state.Data)).ObsoleteAddress  = null;
            }

            // Matching sources get an empty string rather than null in the obsolete repository
            // field.
            foreach (Source source in state.Data.SourceCollection
                .                           Where(state.HasMissingRepository))
            {
                source.ObsoleteRepository     = string.Empty;
            }
        }
        internal static MultimediaType ParseMultimediaType             (object value)
        {
            string text = (string)value;

            // The comparisons run in order and the first matching localized name wins. Text that
            // matches none of the fourteen names falls through to Custom.
            if (AreStringsEqual(text, GetLocalizedText(274086)))         return MultimediaType.Audio;
            if (AreStringsEqual(text, GetLocalizedText(182694)))         return MultimediaType.Blank;
            if (AreStringsEqual(text, GetLocalizedText(274100)))         return MultimediaType.Book;
            if (AreStringsEqual(text, Localization3.StringTable.cwao(274112))) return MultimediaType.Card;
            if (AreStringsEqual(text, GetLocalizedText(274124)))         return MultimediaType.Electronic;
            if (AreStringsEqual(text, GetLocalizedText(274148)))         return MultimediaType.Fiche;
            if (AreStringsEqual(text, Localization3.StringTable.cwao(274162))) return MultimediaType.Film;
            if (AreStringsEqual(text, Localization3.StringTable.cwao(274174))) return MultimediaType.Magazine;
            if (AreStringsEqual(text, Localization3.StringTable.cwao(274194))) return MultimediaType.Manuscript;
            if (AreStringsEqual(text, Localization3.StringTable.cwao(274218))) return MultimediaType.Map;
            if (AreStringsEqual(text, GetLocalizedText(274228)))         return MultimediaType.Newspaper;
            if (AreStringsEqual(text, GetLocalizedText(148690)))         return MultimediaType.Photo;
            if (AreStringsEqual(text, Localization3.StringTable.cwao(274250))) return MultimediaType.Tombstone;
            if (AreStringsEqual(text, GetLocalizedText(274272)))         return MultimediaType.Video;

            return MultimediaType.Custom;
        }
        internal static void AddAutomatedRecordId                     (             object item)
        {
            // An item with a blank record identifier gets no custom id, and nothing on it is
            // cleared.
            if (IsBlankString(GetObjectBaseRecordIdentifier(item)))
            {
                return;
            }

            var id = new CustomUniqueId();
            SetCustomUniqueIdId  (id, ((ObjectBase)item).ObsoleteRecordIdentifier);
            SetCustomUniqueIdType(id, GetLocalizedText(43326));
            id.Kind = IdKind.AutomatedRecordId;
            ((ObjectBase)item).CustomIds.Add(id);

            // Because the field is cleared only after the new id is added, the identifier ends up
            // only in CustomIds.
            SetObjectBaseRecordIdentifier(item, null);
        }
        internal static void NormalizeAgeText                         (             object fact)
        {
            string ageText = (string)GetAgeAtEventType(fact);

            // The age text is checked against three localized texts. On the first match the age
            // becomes text-only, and its text is replaced by the localized form. An age that
            // matches none is left as it is.
            foreach (int textId in new[] { 9492, 79100, 79134 })
            {
                object knownText = GetLocalizedText(textId);
                if (AreStringsEqual(ageText, knownText))
                {
                    SetAgeAtEventKind(fact, AgeAtEventKind.TextOnly);
                    SetAgeAtEventText(fact, knownText);
                    return;
                }
            }
        }
        internal static void AddUserReferenceId                       (             object item,
                                                                      object       value, object type)
        {
            // A blank value adds nothing, so items without a reference number never get an empty
            // id entry.
            if (IsBlankString(value))
            {
                return;
            }

            var id = new CustomUniqueId();
            SetCustomUniqueIdId  (id, value);
            SetCustomUniqueIdType(id, type);
            SetCustomUniqueIdKind(id, IdKind.UserReferenceNumber);
            ((ObjectBase)item).CustomIds.Add(id);
        }
    }
}
