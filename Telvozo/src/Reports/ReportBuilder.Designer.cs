namespace Reports {
    
    
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    
    internal partial class ReportBuilder {
        
        internal static System.Collections.Generic.IEnumerable<System.Nullable<double>> GetEventYears(object person) {
            System.Collections.Generic.List<System.Nullable<double>> dates = new System.Collections.Generic.List<System.Nullable<double>>() {
                        ((Telvozo.MyFamilyTree.Person)(person)).BirthDate?.DisplayDate?.FirstDate,
                        ((Telvozo.MyFamilyTree.Person)(person)).DeathDate?.DisplayDate?.FirstDate};
            dates.AddRange(((Telvozo.MyFamilyTree.Person)(person)).Facts.Select(DelegateCache.SortKeySelectors.GetFactFirstDate));
            return dates.Where(DelegateCache.SortKeySelectors.HasDateValue);
        }
        
        internal static System.Collections.Generic.List<System.Tuple<Telvozo.MyFamilyTree.Person, string>> GetRelatives(object person) {
            System.Collections.Generic.List<System.Tuple<Telvozo.MyFamilyTree.Person, string>> relatives = new System.Collections.Generic.List<System.Tuple<Telvozo.MyFamilyTree.Person, string>>();
            foreach (Telvozo.MyFamilyTree.ParentChildLink parentLink in Telvozo.FamilyTreeQueries.RelationshipQueries.GetParentLinksOrdered(person, true)) {
                string parentLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Parent;
                switch (parentLink.Parent.Biology.Sex) {
                    case Telvozo.MyFamilyTree.Sex.Male: {
                        parentLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Father;
                        break;
                    }
                    case Telvozo.MyFamilyTree.Sex.Female: {
                        parentLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Mother;
                        break;
                    }
                }
                if ((parentLink.ParentChildModifier != Telvozo.MyFamilyTree.ParentChildModifier.None)) {
                    string modifiedLabel;
                    switch (parentLink.ParentChildModifier) {
                        case Telvozo.MyFamilyTree.ParentChildModifier.Adopted: {
                            modifiedLabel = string.Format(System.Globalization.CultureInfo.CurrentCulture, Localization3.StringTable.GetString(13608), parentLabel, Conversion.RelationshipPhrases.GetLowercaseTerm(Telvozo.MyFamilyTreeLocalization.Properties.Resources.ParentAdopted));
                            break;
                        }
                        default: {
                            modifiedLabel = string.Format(System.Globalization.CultureInfo.CurrentCulture, Localization3.StringTable.GetString(13608), parentLabel, Conversion.RelationshipPhrases.GetLowercaseTerm(GetEnumLabel(((System.Enum)(parentLink.ParentChildModifier)), parentLink.CustomParentChildModifier, ((System.Enum)(Telvozo.MyFamilyTree.ParentChildModifier.Custom)), null)));
                            break;
                        }
                    }
                    parentLabel = modifiedLabel;
                }
                relatives.Add(new System.Tuple<Telvozo.MyFamilyTree.Person, string>(parentLink.Parent, parentLabel));
            }
            foreach (Telvozo.MyFamilyTree.Person sibling in FamilyTree.Relations.RelationExtensions.GetPeopleByRelationKind21(person)) {
                string siblingLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Sibling;
                switch (sibling.Biology.Sex) {
                    case Telvozo.MyFamilyTree.Sex.Male: {
                        siblingLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Brother;
                        break;
                    }
                    case Telvozo.MyFamilyTree.Sex.Female: {
                        siblingLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Sister;
                        break;
                    }
                }
                relatives.Add(new System.Tuple<Telvozo.MyFamilyTree.Person, string>(sibling, siblingLabel));
            }
            foreach (Telvozo.MyFamilyTree.Person halfSibling in FamilyTree.Relations.RelationExtensions.GetPeopleByRelationKind20(person)) {
                string halfSiblingLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfSibling;
                switch (halfSibling.Biology.Sex) {
                    case Telvozo.MyFamilyTree.Sex.Male: {
                        halfSiblingLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfBrother;
                        break;
                    }
                    case Telvozo.MyFamilyTree.Sex.Female: {
                        halfSiblingLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfSister;
                        break;
                    }
                }
                relatives.Add(new System.Tuple<Telvozo.MyFamilyTree.Person, string>(halfSibling, halfSiblingLabel));
            }
            foreach (Telvozo.MyFamilyTree.SpouseLink spouseLink in Telvozo.FamilyTreeQueries.RelationshipQueries.GetSpouseRelationships(person, true)) {
                if (System.Linq.Enumerable.Contains(FamilyTree.Relations.RelationExtensions.GetPeopleByRelationKind2(person), spouseLink.GetPartner(((Telvozo.MyFamilyTree.Person)(person))))) {
                    string spouseLabel = FamilyRelationshipText.RelationshipLabeler.GetCurrentSpouseLabel(spouseLink.GetPartner(((Telvozo.MyFamilyTree.Person)(person))), (Telvozo.MyFamilyTree.Person)person, false);
                    relatives.Add(new System.Tuple<Telvozo.MyFamilyTree.Person, string>(spouseLink.GetPartner(((Telvozo.MyFamilyTree.Person)(person))), spouseLabel));
                }
            }
            foreach (Telvozo.MyFamilyTree.ParentChildLink childLink in Telvozo.FamilyTreeQueries.RelationshipQueries.GetParentChildLinksOrdered(person, true)) {
                string childLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Child;
                switch (childLink.Child.Biology.Sex) {
                    case Telvozo.MyFamilyTree.Sex.Male: {
                        childLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Son;
                        break;
                    }
                    case Telvozo.MyFamilyTree.Sex.Female: {
                        childLabel = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Daughter;
                        break;
                    }
                }
                if ((childLink.ParentChildModifier != Telvozo.MyFamilyTree.ParentChildModifier.None)) {
                    string modifiedLabel;
                    switch (childLink.ParentChildModifier) {
                        case Telvozo.MyFamilyTree.ParentChildModifier.Adopted: {
                            modifiedLabel = string.Format(System.Globalization.CultureInfo.CurrentCulture, Localization3.StringTable.GetString(13608), childLabel, Conversion.RelationshipPhrases.GetLowercaseTerm(Telvozo.MyFamilyTreeLocalization.Properties.Resources.ChildAdopted));
                            break;
                        }
                        default: {
                            modifiedLabel = string.Format(System.Globalization.CultureInfo.CurrentCulture, Localization3.StringTable.GetString(13608), childLabel, Conversion.RelationshipPhrases.GetLowercaseTerm(GetEnumLabel(((System.Enum)(childLink.ParentChildModifier)), childLink.CustomParentChildModifier, ((System.Enum)(Telvozo.MyFamilyTree.ParentChildModifier.Custom)), null)));
                            break;
                        }
                    }
                    childLabel = modifiedLabel;
                }
                relatives.Add(new System.Tuple<Telvozo.MyFamilyTree.Person, string>(childLink.Child, childLabel));
            }
            return relatives;
        }
        
        internal System.Xml.Linq.XElement BuildPersonFactsReport() {
            if ((IsNotEmpty(GetSelectedPerson(reportContext)) != true)) {
                return CreateElement(GetReportText(18108), (string)(GetNoDataTitle()), false, System.Array.Empty<ReportAttribute>());
            }
            var rows = ((Telvozo.MyFamilyTree.Person)(GetSelectedPerson(reportContext))).AllFacts.SelectMany(DelegateCache.SortKeySelectors.SelectAssociationRows).ToList();
            if ((rows.Any() != true)) {
                return CreateElement(Localization3.StringTable.GetString(18108), (string)(GetNoDataTitle()), false, System.Array.Empty<ReportAttribute>());
            }
            bool[] columns = new bool[] {
                    true,
                    true,
                    true,
                    true,
                    true};
            string[] headers = new string[] {
                    Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Fact,
                    Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Date,
                    (string)(GetPlaceResource()),
                    (string)(GetAssociationsText()),
                    (string)(GetRoleText())};
            System.Xml.Linq.XElement element = CreateElement(GetReportText(9844), "", false, System.Array.Empty<ReportAttribute>());
            AddChildElement(element, BuildStringListElement(headers, columns));
            foreach (var row in Core.Linq.SequenceExtensions.DistinctBy(rows, DelegateCache.SortKeySelectors.BuildAssociationKey)) {
                string date = ((string)(GetCustomDateSummary(GetFactDate(row.Fact))));
                string place = ((Telvozo.MyFamilyTree.Place)(GetFactPlaceDetails(row.Fact))).Description;
                object participant;
                if ((row.Person != null)) {
                    participant = BuildPersonDetails(row.Person, false, false);
                }
                else {
                    participant = row.Name;
                }
                object[] values = {
                        GetFactLocalizedTag(row.Fact),
                        date,
                        place,
                        participant,
                        row.RoleInEvent};
                AddChildElement(element, BuildListElement(values, columns, null, false));
            }
            return element;
        }
        
        internal System.Xml.Linq.XElement BuildAllFactsReport() {
            if ((IsNotEmpty(GetSelectedPerson(reportContext)) != true)) {
                return CreateElement(GetReportText(18108), (string)(GetNoDataTitle()), false, System.Array.Empty<ReportAttribute>());
            }
            var rows = ((FamilyTree.Persistence.FamilyTreeContext)(GetDataInstance())).People.SelectMany(GetPersonFacts).ToList();
            if ((rows.Any() != true)) {
                return CreateElement(GetReportText(18108), (string)(GetNoDataTitle()), false, System.Array.Empty<ReportAttribute>());
            }
            bool[] columns = new bool[] {
                    true,
                    true,
                    true,
                    true,
                    true};
            string[] headers = new string[] {
                    Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Fact,
                    (string)(GetDateResource()),
                    (string)(GetPlaceResource()),
                    (string)(GetReportsPersonResource()),
                    (string)(GetRoleText())};
            System.Xml.Linq.XElement element = CreateElement(Localization3.StringTable.GetString(9844), "", false, System.Array.Empty<ReportAttribute>());
            AddChildElement(element, BuildStringListElement(headers, columns));
            foreach (var row in Core.Linq.SequenceExtensions.DistinctBy(rows, DelegateCache.SortKeySelectors.BuildFactRoleKey)) {
                string date = ((string)(GetCustomDateSummary(GetFactDate(row.Fact))));
                string place = ((string)(GetPlaceDescription(GetFactPlaceDetails(row.Fact))));
                object[] values = {
                        row.Fact.LocalizedTag,
                        date,
                        place,
                        BuildPersonDetails(row.Person, false, false),
                        row.RoleInEvent};
                AddChildElement(element, BuildListElement(values, columns, null, false));
            }
            return element;
        }
        
        private System.Collections.Generic.IEnumerable<FactEntry<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Role, string>> GetPersonFacts(Telvozo.MyFamilyTree.Person person) {
            FactParticipantSelector selector = new FactParticipantSelector();
            selector.Builder = this;
            selector.Subject = person;
            return selector.Subject.AllFacts.SelectMany(selector.SelectFactParticipants);
        }
        
        private bool IsAssociatedWithSubject(Telvozo.MyFamilyTree.Association association) {
            string personId = null;
            if ((association != null)) {
                personId = association.PersonId;
            }
            return StringEquals(personId, GetObjectId(GetSelectedPerson(reportContext)));
        }
        
        private System.Xml.Linq.XElement BuildAssociationsReport() {
            if ((PersonVisibility.PrivacyFilter.IsPersonVisible(((Model.WebReportViewModel)(reportContext)).SelectedPerson) != true)) {
                return CreateElement(GetReportText(18108), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoData, false, System.Array.Empty<ReportAttribute>());
            }
            var associations = ((Model.WebReportViewModel)(reportContext)).SelectedPerson.Associations.Select(DelegateCache.SortKeySelectors.CreateNamedPersonRow).ToList();
            if ((associations.Any() != true)) {
                return CreateElement(Localization3.StringTable.GetString(18108), (string)(GetNoDataTitle()), false, System.Array.Empty<ReportAttribute>());
            }
            bool[] columns = new bool[] {
                    true,
                    true};
            string[] headers = new string[] {
                    (string)(GetAssociationsText()),
                    (string)(GetRoleText())};
            System.Xml.Linq.XElement element = CreateElement(GetReportText(9844), "", false, System.Array.Empty<ReportAttribute>());
            element.Add(BuildStringListElement(headers, columns));
            foreach (var association in Core.Linq.SequenceExtensions.DistinctBy(associations, DelegateCache.SortKeySelectors.BuildNamedPersonKey)) {
                object participant;
                if ((association.Person != null)) {
                    participant = BuildPersonDetails(association.Person, false, false);
                }
                else {
                    participant = association.Name;
                }
                object[] values = {
                        participant,
                        association.RoleInEvent};
                AddChildElement(element, BuildListElement(values, columns, null, false));
            }
            return element;
        }
    }
}
