using Telvozo.MyFamilyTree;

namespace FindReplace
{
    internal abstract partial class FindReplaceScanner
    {
        private static void MapRecordFields(object item)
        {
            // The hard cast throws InvalidCastException if the item is not a FindReplaceItem.
            // Every branch below depends on that object for its Type or its field label.
            FindReplaceItem replaceItem = (FindReplaceItem) item;
            // Story is checked before ApplyReplaceItem runs and before the ObjectBase cast at line
            // 22. A story match never computes replacement text here and never needs to be an
            // ObjectBase. Keep this block first.
            if (csgo(item) is Story)
            {
                // Like ParentChildLink, Author and SourceRepositoryCitation, this branch tests
                // replaceItem.Type rather than the field label from csgy. Switching it to the
                // other source would change which matches are written.
                if (AreStringsEqual(replaceItem.Type, Localization3.StringTable.cwao(58856)))
                    csgw(item);
                return;
            }

            // The replacement text is worked out once, before the record type is known. It is
            // computed even when no field below matches and nothing gets written.
            string text = ApplyReplaceItem(item);
            // This cast throws for any target that is neither a Story nor an ObjectBase. Each
            // branch after this one uses "as", so a target of an unlisted type falls through and
            // nothing is written.
            ObjectBase target = (ObjectBase) csgo(item);
            string field;

            // The type tests run in order, and the first match returns. If one listed type derives
            // from another, the branch that comes first handles it. New types must be placed with
            // that in mind.
            ParentChildLink parentChildLink = target as ParentChildLink;
            if (parentChildLink != null)
            {
                // Here, as at 53, 92 and other places, == is an exact ordinal comparison of the
                // strings. Elsewhere the code uses AreStringsEqual. Changing one form to the other
                // can change which labels match.
                if (replaceItem.Type == (string) GetCatalogEntry(140536))
                    csgx(parentChildLink, text);
                return;
            }

            FamilyChildLink familyChildLink = target as FamilyChildLink;
            if (familyChildLink != null)
            {
                // A field label that matches none of the entries in a branch writes nothing and
                // still returns. An unknown field is silently skipped rather than passed on to a
                // later type.
                if (AreStringsEqual(csgy(item), GetCatalogEntry(140590)))
                    familyChildLink.CustomStatus = text;
                return;
            }

            MtDNASNP mtDnaSnp = target as MtDNASNP;
            if (mtDnaSnp != null)
            {
                if (AreStringsEqual(csgy(item), GetCatalogEntry(181100)))
                    csgz(mtDnaSnp, text);
                return;
            }

            YDNASNP yDnaSnp = target as YDNASNP;
            if (yDnaSnp != null)
            {
                // Each DNA record type has its own set of labels. Several catalog ids, such as
                // 180896, 180932 and 180952, are shared between the Y and autosomal SNP branches,
                // so the record type and the label together pick the setter.
                field = (string) csgy(item);
                if (field == (string) GetCatalogEntry(180896))
                    csha(yDnaSnp, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180932)))
                    cshb(yDnaSnp, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180952)))
                    yDnaSnp.Genotype = text;
                return;
            }

            AtDNASNP atDnaSnp = target as AtDNASNP;
            if (atDnaSnp != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, GetCatalogEntry(180896)))
                    cshc(atDnaSnp, text);
                else if (field == Localization3.StringTable.cwao(180908))
                    cshd(atDnaSnp, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(180932)))
                    cshe(atDnaSnp, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180952)))
                    atDnaSnp.Genotype = text;
                return;
            }

            YDNASTR yDnaStr = target as YDNASTR;
            if (yDnaStr != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(180990)))
                    cshf(yDnaStr, text);
                else if (AreStringsEqual(field, GetCatalogEntry(180972)))
                    cshg(yDnaStr, text);
                return;
            }

            AtDNASTR atDnaStr = target as AtDNASTR;
            if (atDnaStr != null)
            {
                field = (string) csgy(item);
                if (field == (string) GetCatalogEntry(180990))
                    cshh(atDnaStr, text);
                else if (field == (string) GetCatalogEntry(180972))
                    cshi(atDnaStr, text);
                return;
            }

            MtDNA mtDna = target as MtDNA;
            if (mtDna != null)
            {
                field = (string) csgy(item);
                // cshj is called with MtDNA, YDNA and AtDNA targets, so any change to it affects
                // all three DNA record kinds.
                if (AreStringsEqual(field, GetCatalogEntry(50098)))
                    cshj(mtDna, text);
                else if (AreStringsEqual(field, GetCatalogEntry(49730)))
                    mtDna.Description = text;
                else if (AreStringsEqual(field, GetCatalogEntry(156430)))
                    cshk(mtDna, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181034)))
                    mtDna.ReferenceSample = text;
                else if (AreStringsEqual(field, GetCatalogEntry(181006)))
                    cshl(mtDna, text);
                return;
            }

            YDNA yDna = target as YDNA;
            if (yDna != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, GetCatalogEntry(50098)))
                    cshj(yDna, text);
                else if (field == (string) GetCatalogEntry(49730))
                    cshm(yDna, text);
                else if (AreStringsEqual(field, GetCatalogEntry(156430)))
                    cshn(yDna, text);
                return;
            }

            AtDNA atDna = target as AtDNA;
            if (atDna != null)
            {
                field = (string) csgy(item);
                if (field == Localization3.StringTable.cwao(50098))
                    cshj(atDna, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(49730)))
                    cshm(atDna, text);
                return;
            }

            Author author = target as Author;
            if (author != null)
            {
                // Author uses replaceItem.Type, not csgy(item), so only the match type decides
                // whether csho is called.
                if (AreStringsEqual(replaceItem.Type, Localization3.StringTable.cwao(50098)))
                    csho(author, text);
                return;
            }

            Place place = target as Place;
            if (place != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, GetCatalogEntry(261992)))
                    cshp(place, text);
                else if (field == (string) GetCatalogEntry(262012))
                    cshq(place, text);
                else if (field == Localization3.StringTable.cwao(49730))
                    place.Description = text;
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(261976)))
                    cshr(place, text);
                else if (AreStringsEqual(field, GetCatalogEntry(140422)))
                    cshs(place, text);
                return;
            }

            Association association = target as Association;
            if (association != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(181220)))
                    csht(association, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181256)))
                    cshu(association, text);
                return;
            }

            Address address = target as Address;
            if (address != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(49532)))
                    cshv(address, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(156384)))
                    cshw(address, text);
                else if (field == (string) GetCatalogEntry(49272))
                    cshx(address, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(262066)))
                    address.Fax = text;
                else if (AreStringsEqual(field, GetCatalogEntry(49286)))
                    cshy(address, text);
                return;
            }

            FamilyProperties familyProperties = target as FamilyProperties;
            if (familyProperties != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, GetCatalogEntry(168640)))
                    familyProperties.Title = text;
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(257126)))
                    familyProperties.Copyright = text;
                else if (field == (string) GetCatalogEntry(140422))
                    cshz(familyProperties, text);
                else if (AreStringsEqual(field, GetCatalogEntry(274498)))
                    csia(familyProperties, text);
                return;
            }

            Name name = target as Name;
            if (name != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(257332)))
                    csie(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257378)))
                    csii(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257348)))
                    csig(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257298)))
                    csib(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257426)))
                    csih(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257402)))
                    csij(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181204)))
                    csid(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257312)))
                    csic(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(49412)))
                    csif(name, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257446)))
                    csik(name, text);
                return;
            }

            FlatNote note = target as FlatNote;
            if (note != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, GetCatalogEntry(49782)))
                    csil(note, text);
                else if (AreStringsEqual(field, GetCatalogEntry(140422)))
                    note.Language = text;
                return;
            }

            Citation citation = target as Citation;
            if (citation != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, GetCatalogEntry(154028)))
                    csim(citation, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181256)))
                    csin(citation, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(257512)))
                    citation.CustomEvent = text;
                else if (AreStringsEqual(field, GetCatalogEntry(257478)))
                    csio(citation, text);
                return;
            }

            SourceRepositoryCitation sourceRepositoryCitation = target as SourceRepositoryCitation;
            if (sourceRepositoryCitation != null)
            {
                // Like the Story, ParentChildLink and Author branches, this one takes the label
                // from replaceItem.Type instead of csgy(item).
                field = replaceItem.Type;
                if (field == Localization3.StringTable.cwao(154004))
                    csip(sourceRepositoryCitation, text);
                else if (AreStringsEqual(field, GetCatalogEntry(182740)))
                    csiq(sourceRepositoryCitation, text);
                return;
            }

            Source source = target as Source;
            if (source != null)
            {
                field = (string) csgy(item);
                if (field == Localization3.StringTable.cwao(257218))
                    csir(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(153448)))
                    csis(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(153642)))
                    csit(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(168640)))
                    csiu(source, text);
                else if (AreStringsEqual(field, GetCatalogEntry(213066)))
                    csiv(source, text);
                return;
            }

            Fact fact = target as Fact;
            if (fact != null)
            {
                field = (string) csgy(item);
                // The field for id 49532 is written only when csfa(fact) returns true. Otherwise
                // the match is dropped, and the other Fact labels are not tried because this is an
                // else-if chain.
                if (AreStringsEqual(field, GetCatalogEntry(49532)))
                {
                    if (csfa(fact))
                        csiw(fact, text);
                }
                else if (AreStringsEqual(field, GetCatalogEntry(213148)))
                    csix(fact, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(212772)))
                    csiy(fact, text);
                else if (AreStringsEqual(field, GetCatalogEntry(213066)))
                    csiz(fact, text);
                else if (AreStringsEqual(field, GetCatalogEntry(213104)))
                    csja(fact, text);
                return;
            }

            Repository repository = target as Repository;
            if (repository != null)
            {
                if ((string) csgy(item) == Localization3.StringTable.cwao(168640))
                    csjb(repository, text);
                return;
            }

            Task task = target as Task;
            if (task != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, Localization3.StringTable.cwao(168640)))
                    task.Title = text;
                else if (AreStringsEqual(field, GetCatalogEntry(257166)))
                    csjc(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(153664)))
                    task.Location = text;
                else if (field == Localization3.StringTable.cwao(49730))
                    task.Description = text;
                else if (AreStringsEqual(field, GetCatalogEntry(257186)))
                    csjh(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(257148)))
                    csjd(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(302792)))
                    csje(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(181140)))
                    csjf(task, text);
                else if (AreStringsEqual(field, GetCatalogEntry(140590)))
                    csjg(task, text);
                return;
            }

            PackagedFile file = target as PackagedFile;
            if (file != null)
            {
                field = (string) csgy(item);
                // The title and description go through csfy(file), but the 182740 field is written
                // to file.Properties directly. The description path also casts csfy's result to
                // PackagedFileProperties and throws if it is anything else.
                if (AreStringsEqual(field, GetCatalogEntry(168640)))
                    csji(csfy(file), text);
                else if (AreStringsEqual(field, GetCatalogEntry(49730)))
                    ((PackagedFileProperties) csfy(file)).Description = text;
                else if (AreStringsEqual(field, GetCatalogEntry(182740)))
                    csjj(file.Properties, text);
                return;
            }

            // CustomDate and AgeAtEvent both use id 49782, the same label as FlatNote at 239. For
            // a CustomDate it writes Text directly, while for AgeAtEvent it goes through csjl.
            CustomDate customDate = target as CustomDate;
            if (customDate != null)
            {
                field = (string) csgy(item);
                if (AreStringsEqual(field, GetCatalogEntry(166492)))
                    csjk(customDate, text);
                else if (AreStringsEqual(field, Localization3.StringTable.cwao(49782)))
                    customDate.Text = text;
                return;
            }

            AgeAtEvent ageAtEvent = target as AgeAtEvent;
            if (ageAtEvent != null)
            {
                // AgeAtEvent is the last branch, so it needs no return. Any branch added after it
                // must not assume an AgeAtEvent target reaches that point.
                if (AreStringsEqual(csgy(item), GetCatalogEntry(49782)))
                    csjl(ageAtEvent, text);
            }
        }
    }
}
