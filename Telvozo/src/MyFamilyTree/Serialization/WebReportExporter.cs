/*
 * Exports the current family tree report to an XML file. CompareAttribute stores the
 * WebReportSettings in exporterConnection, runs a setup sequence when GetDistributedWatcher is
 * false, and builds a MyFamilyTreeExportFile root from InsertHelper and DestroyAttribute before
 * writing it to disk. DestroyAttribute picks a report body by report type, either from a
 * partial-class builder or from a ReportBuilder made by ReportTwin, and wraps it in header and
 * footer elements. FindAttribute reads the same stored settings to size six layout fields and
 * build a formatted string. Every member that reads exporterConnection depends on CompareAttribute
 * having set it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Services;
using MyFamilyTree.Classes;
using MyFamilyTree.Configurations;
using MyFamilyTree.Properties;
using MyFamilyTree.Workers;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace MyFamilyTree.Serialization
{
    partial class WebReportExporter
    {
        /// <summary>
        /// Layout sizes set only by FindAttribute. Each is a fixed base times the scale factor when
        /// SortDistributedCandidate holds and SearchDistributedWatcher does not, and 0 otherwise.
        /// The bases are 150, 40, 60, 40, 16 and 58, in field order.
        /// </summary>
        double pageConnection;
        double _AttrConnection;
        double _CallbackConnection;
        double interpreterConnection;
        double infoConnection;
        double identifierConnection;
        /// <summary>
        /// The settings for the export in progress. CompareAttribute assigns it, and FindAttribute,
        /// DestroyAttribute, ReportTwin and the catch-block cleanup read it, so any of them called
        /// before CompareAttribute sees null.
        /// </summary>
        WebReportSettings exporterConnection;

        #region Attribute
        /// <summary>
        /// ReportBuilder over a view model copied from exporterConnection: the report bodies this
        /// twin shares with the HTML report are built there. The WebReportSettings flags map onto
        /// the view model's in field order (notes, sources, children, subtitle, compact).
        /// </summary>
        Reports.ReportBuilder ReportTwin()
        {
            // The cast changes nothing, since the field already has this type. A null
            // exporterConnection fails here on the first property read.
            var info = (WebReportSettings)exporterConnection;
            return new Reports.ReportBuilder(new Model.WebReportViewModel
            {
                SelectedPerson = info.SelectedPerson,
                SelectedFamily = info.SelectedFamily,
                ReportType = info.ReportType,
                IncludeNotes = info.ConcatHelper(),
                IncludeSources = info.IsPrinting,
                IncludeChildren = info.MapHelper(),
                ReportSubtitle = info.DisableHelper(),
                IsCompact = info.SetupReg(),
                CalendarDescriptor = info.CalendarDescriptor
            });
        }

        /// <summary>
        /// Computes two scale factors, stores the six layout fields, and returns seven formatted
        /// pieces joined together. The first piece uses baseArray and the rest use the same
        /// multiples as the fields.
        /// </summary>
        string FindAttribute()
        {
            // Both factors fall back to 1 unless SortDistributedCandidate is true and
            // SearchDistributedWatcher is false. In that case the two values come from separate
            // getters, so they can differ.
            double settingsArray = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection)
                                       ? SetupDistributedWatcher(exporterConnection)
                                       : 1;
            double baseArray = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection)
                                   ? ComputeDistributedWatcher(exporterConnection)
                                   : 1;

            // The fields collapse to 0 when the condition fails, but the returned string below
            // still uses the multiples. With settingsArray 1, pageConnection is 0 while the second
            // piece is still formatted with 150. With a factor of 2 and the condition true, the
            // fields become 300, 80, 120, 80, 32 and 116.
            pageConnection = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection) ? 150 * settingsArray : 0;
            _AttrConnection = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection) ? 40 * settingsArray : 0;
            _CallbackConnection = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection) ? 60 * settingsArray : 0;
            interpreterConnection = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection) ? 40 * settingsArray : 0;
            infoConnection = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection) ? 16 * settingsArray : 0;
            identifierConnection = SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection) ? 58 * settingsArray : 0;

            // Each piece goes through the same format string from PushDistributedWatcher, with a
            // different first argument from RunDistributedWatcher. The pieces follow the field
            // order after the baseArray piece.
            return string.Concat(
                string.Format((string)PushDistributedWatcher(), RunDistributedWatcher(168100), baseArray),
                string.Format((string)PushDistributedWatcher(), RunDistributedWatcher(168148), 150 * settingsArray),
                string.Format((string)PushDistributedWatcher(), RunDistributedWatcher(168254), 40 * settingsArray),
                string.Format((string)PushDistributedWatcher(), RunDistributedWatcher(168362), 60 * settingsArray),
                string.Format((string)PushDistributedWatcher(), RunDistributedWatcher(168532), 40 * settingsArray),
                string.Format((string)PushDistributedWatcher(), RunDistributedWatcher(168654), 16 * settingsArray),
                string.Format((string)PushDistributedWatcher(), RunDistributedWatcher(168838), 58 * settingsArray));
        }

        /// <summary>
        /// Writes the report for info to the file at pol and returns true. On any exception it
        /// logs, runs cleanup, deletes pol and returns false, so no exception reaches the caller.
        /// </summary>
        internal bool CompareAttribute(WebReportSettings info, string pol)
        {
            try
            {
                // This must be the first step, because every later call here reads the settings
                // through exporterConnection.
                exporterConnection = info;
                SetDistributedWatcher(exporterConnection, LogoutDistributedWatcher(SelectDistributedWatcher()));
                // The setup block runs only when GetDistributedWatcher is false. Each step reads a
                // value from ManageDistributedWatcher, selects part of it with a
                // RunDistributedWatcher key, and passes it on with a source value. The steps run
                // in a fixed order.
                if (!GetDistributedWatcher(exporterConnection))
                {
                    ReadDistributedWatcher(exporterConnection, FileSystemHelper.Rename(ResolveDistributedWatcher(), NewDistributedWatcher().ToString(), false));
                    VerifyDistributedWatcher(MapDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137466)));
                    CheckDistributedWatcher(LoginDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137500)), WriteDistributedWatcher());
                    CheckDistributedWatcher(RateDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137538)), WriteDistributedWatcher());
                    CheckDistributedWatcher(InstantiateDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137574)), WriteDistributedWatcher());
                    CheckDistributedWatcher(ForgotDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137594)), WriteDistributedWatcher());
                    CheckDistributedWatcher(CalculateDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137620)), WriteDistributedWatcher());
                    CheckDistributedWatcher(InvokeDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137644)), WriteDistributedWatcher());
                    // These four steps pass info directly rather than exporterConnection. Since
                    // both refer to the same object after the assignment above, the result is the
                    // same.
                    CheckDistributedWatcher(CountDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(info), RunDistributedWatcher(137666)), WriteDistributedWatcher());
                    CheckDistributedWatcher(RegisterDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(info), RunDistributedWatcher(137704)), WriteDistributedWatcher());
                    CheckDistributedWatcher(RevertDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(info), RunDistributedWatcher(137748)), WriteDistributedWatcher());
                    CheckDistributedWatcher(RegisterDistributedWatcher(), RemoveDistributedWatcher(ManageDistributedWatcher(info), RunDistributedWatcher(137790)), WriteDistributedWatcher());
                    CheckDistributedWatcher(AssetDistributedVal(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137830)), WriteDistributedWatcher());
                    CheckDistributedWatcher(PrepareDistributedVal(), RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), RunDistributedWatcher(137864)), WriteDistributedWatcher());
                }
                // When SortDistributedCandidate is false, convertProto is null. The array passed
                // on then holds a single null entry.
                var convertProto = SortDistributedCandidate(exporterConnection) ? new ListenerPrototypeFilter("xmlns", "http://www.w3.org/2001/XMLSchema") : null;
                XElement valueAttr = PushHelper("MyFamilyTreeExportFile", null, false, new[] { convertProto });

                XElement optionalAttr = InsertHelper();

                XElement uniqueAttr = DestroyAttribute();

                // The root gets the InsertHelper element first and the DestroyAttribute body
                // second, so that is their order in the file.
                valueAttr.Add(optionalAttr, uniqueAttr);

                // Indents with a tab, keeps the XML declaration, and uses UTF-8 without a
                // byte-order mark.
                XmlWriterSettings settingsArray = new XmlWriterSettings()
                                                      {
                                                          Indent = true,
                                                          IndentChars = "	",
                                                          NewLineOnAttributes = false,
                                                          OmitXmlDeclaration = false,
                                                          Encoding = new UTF8Encoding(false)

                                                      };

                // Makes sure the file exists. The StreamWriter below opens with append set to
                // false, so any existing content is replaced.
                if (!File.Exists(pol))
                {
                    File.Create(pol).Dispose();
                }
                using (TextWriter textFileConnection = new StreamWriter(pol, false, new UTF8Encoding(false)))
                {
                    using (XmlWriter xmlWriterConnection = XmlWriter.Create(textFileConnection, settingsArray))
                    {
                        // Writes a DOCTYPE named MyFamilyTree ahead of the root. The nested using
                        // blocks flush and close the XmlWriter before the StreamWriter.
                        new XDocument(new XDocumentType("MyFamilyTree", null, null, null), valueAttr).WriteTo(xmlWriterConnection);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {

                // The catch covers every step above, including the setup block and the element
                // builders. A failure anywhere leaves no partial file behind.
                global::Telvozo.MyFamilyTree.Logger.Log(ex, true);

                // Cleanup gets the same ManageDistributedWatcher value that the setup steps read,
                // and runs before the output file is deleted.
                PublishDistributedVal(ManageDistributedWatcher(exporterConnection));
                File.Delete(pol);
                return false;
            }
        }

        /// <summary>
        /// Formats the primary name of person, which must be a Person in every branch except the
        /// stub-message branch. shortName picks NameTypeOption.Drawing, and otherwise GUI.
        /// isPossessive is passed through unchanged.
        /// </summary>
        private static string GetName(object person,
                                      bool shortName = false,
                                      bool isPossessive = false,
                                      bool isDiagnostic = false)

        {
            NameTypeOption settingsArray = shortName
                                               ? NameTypeOption.Drawing
                                               : NameTypeOption.GUI;

            // The checks run in order and the first match wins. isDiagnostic and
            // CalcDistributedVal both return the plain formatted name, skipping the privacy-style
            // checks below.
            if (isDiagnostic)
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, settingsArray, false, isPossessive, "");
            }
            if (CalcDistributedVal(person))
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, settingsArray, false, isPossessive, "");
            }
            // When both OrderDistributedVal and CancelDistributedVal hold, the name is replaced
            // entirely by the localized stub message.
            if (OrderDistributedVal(person) && CancelDistributedVal(SelectDistributedWatcher()))
            {
                return Resources.MessageWindowStub;
            }
            // This is the only branch that passes true as the third argument to FormattedName.
            // Every other path passes false.
            if (EnableDistributedVal(person) && RestartDistributedVal(SelectDistributedWatcher()))
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, settingsArray, true, isPossessive, "");
            }

            return NameFormatter.FormattedName(((Person)person).PrimaryName, settingsArray, false, isPossessive, "");
        }
        #endregion

        #region Helper
        /// <summary>
        /// Builds a list of relatives with a localized label for each. The order is parents,
        /// natural siblings, half siblings, non-private spouses, then children. v must be a Person,
        /// since every as-cast result is dereferenced.
        /// </summary>
        static List<Tuple<Person, string>> LogoutAttribute(Object v)
        {
            var query = new List<Tuple<Person, string>>();
            foreach (ParentRelationship parentRelationship in (v as Person).ParentRelationships)
            {
                // Each label starts gender-neutral and is replaced only for Male or Female, so any
                // other gender keeps the neutral word.
                string _rel = Resources.Parent;
                switch (parentRelationship.RelationTo.Biology.Gender)
                {
                    case Gender.Male:
                        _rel = Resources.Father;
                        break;
                    case Gender.Female:
                        _rel = Resources.Mother;
                        break;
                }
                // Adopted parents get the lowercased ParentAdopted text combined through the
                // shared format string. None leaves the label alone, and any other modifier uses
                // its lowercased localized name.
                switch (parentRelationship.ParentChildModifier)
                {
                    case ParentChildModifier.Adopted:
                        _rel = string.Format((string)CustomerCustomer.DeleteGenericInitializer(147730), _rel, Resources.ParentAdopted.ToLower());
                        break;
                    case ParentChildModifier.None:
                        break;
                    default:
                        _rel = string.Format((string)CustomerCustomer.DeleteGenericInitializer(147730), _rel, Telvozo.MyFamilyTree.EnumExtensions.LocalizedValue(parentRelationship.ParentChildModifier).ToLower());
                        break;
                }

                query.Add(new Tuple<Person, string>(parentRelationship.RelationTo, _rel));
            }
            foreach (Person sibling in (v as Person).NaturalSiblings)
            {
                string _rel = Resources.Sibling;
                switch (sibling.Biology.Gender)
                {
                    case Gender.Male:
                        _rel = Resources.Brother;
                        break;
                    case Gender.Female:
                        _rel = Resources.Sister;
                        break;
                }

                query.Add(new Tuple<Person, string>(sibling, _rel));
            }
            foreach (Person halfSibling in (v as Person).HalfSiblings)
            {
                string _rel = Resources.Relationships_HalfSibling;
                switch (halfSibling.Biology.Gender)
                {
                    case Gender.Male:
                        _rel = Resources.Relationships_HalfBrother;
                        break;
                    case Gender.Female:
                        _rel = Resources.Relationships_HalfSister;
                        break;
                }

                query.Add(new Tuple<Person, string>(halfSibling, _rel));
            }
            foreach (SpouseRelationship spouseRelationship in (v as Person).SpouseRelationships)
            {
                // Spouses not in NonPrivateSpouses are skipped entirely, so they get no entry in
                // the list.
                if ((v as Person).NonPrivateSpouses.Contains(spouseRelationship.RelationTo))
                {
                    string _rel = Resources.SpousePartner;
                    switch (spouseRelationship.RelationTo.Biology.Gender)
                    {
                        case Gender.Male:
                            _rel = Resources.Husband;
                            break;
                        case Gender.Female:
                            _rel = Resources.Wife;
                            break;
                    }
                    // Only a non-current relationship gets its SpouseModifier text added. A
                    // current spouse keeps the plain label.
                    if (!spouseRelationship.IsCurrent)
                    {
                        _rel = string.Format((string)CustomerCustomer.DeleteGenericInitializer(147730), _rel, Telvozo.MyFamilyTree.EnumExtensions.LocalizedValue(spouseRelationship.SpouseModifier).ToLower());
                    }

                    query.Add(new Tuple<Person, string>(spouseRelationship.RelationTo, _rel));
                }
            }
            foreach (ChildRelationship childRelationship in (v as Person).ChildRelationships)
            {
                string _rel = Resources.Child;
                switch (childRelationship.RelationTo.Biology.Gender)
                {
                    case Gender.Male:
                        _rel = Resources.Son;
                        break;
                    case Gender.Female:
                        _rel = Resources.Daughter;
                        break;
                }
                // Unlike the parent loop, children have no Adopted case. Every modifier other than
                // None, including Adopted, uses its lowercased localized name.
                switch (childRelationship.ParentChildModifier)
                {
                    case ParentChildModifier.None:
                        break;
                    default:
                        _rel = string.Format((string)CustomerCustomer.DeleteGenericInitializer(147730), _rel, Telvozo.MyFamilyTree.EnumExtensions.LocalizedValue(childRelationship.ParentChildModifier).ToLower());
                        break;
                }

                query.Add(new Tuple<Person, string>(childRelationship.RelationTo, _rel));
            }

            return query;
        }

        /// <summary>
        /// Collects every tree list from all people. HashSet&lt;List&lt;Person&gt;&gt; compares
        /// lists by reference, so it keeps every list. The PersonListEqualityComparer comparer in
        /// Distinct does the real de-duplication.
        /// </summary>
        static IEnumerable<IEnumerable<Person>> CreateAttribute()
        {
            HashSet<List<Person>> v = new HashSet<List<Person>>();
            foreach (var person in FamilyTreeData.Instance.People)
            {
                // Every person contributes each level list that GraphWalk.ExpandLevels yields
                // under the WriteResolver, so the same group can appear many times before
                // de-duplication.
                foreach (IEnumerable<Person> tree in Graphs.GraphWalk.ExpandLevels(person, PageEvent.m_AttrEvent.WriteResolver))
                {
                    v.Add(tree.ToList());
                }
            }

            // Distinct is deferred, so the comparer runs again each time the caller enumerates the
            // result.
            return v.Distinct(new PersonListEqualityComparer());
        }

        /// <summary>
        /// Builds the report element: a root holding a content element with an xsi namespace
        /// attribute. The content holds a header, the ViewDistributedVal part, the body chosen by
        /// report type, and a footer, in that order.
        /// </summary>
        XElement DestroyAttribute()
        {
            XElement element = null;
            XElement root = PushHelper(RunDistributedWatcher(169124), "", false, new ListenerPrototypeFilter[0]);
            var optionProto = new ListenerPrototypeFilter("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            XElement contentTag = PushHelper(RunDistributedWatcher(169168), null, false, new[] { optionProto });
            XElement headerTag = RevertAttribute();
            XElement footerTag = null;

            WebReportType reportProperty;
            reportProperty = AwakeDistributedVal(exporterConnection);
            // Each report type maps to one body builder. Types whose body is shared with the HTML
            // report go through ReportTwin, which builds a new ReportBuilder on each call.
            switch (reportProperty)
            {
                case WebReportType.DNA:
                    element = ReportTwin().BuildDnaReport();
                    break;

                case WebReportType.DistinctivePeople:
                    element = QueryAttribute();
                    break;
                case WebReportType.PhoneticSurnameList:
                    element = (XElement)MoveDistributedVal();
                    break;

                case WebReportType.ToDoList:
                    element = (XElement)ListDistributedVal();
                    break;
                case WebReportType.SpouseRelationships:
                    element = AssetAttribute();
                    break;
                case WebReportType.DatesAges:
                    element = SelectAttribute();
                    break;
                case WebReportType.Anniversaries:
                    element = ReportTwin().BuildAnniversariesReport();
                    break;
                case WebReportType.Kinship:
                    element = ReportTwin().BuildKinshipReport();
                    break;
                case WebReportType.MarriageList:
                    element = ReportTwin().BuildMarriageListReport();
                    break;
                case WebReportType.Person:
                    element = ValidateAttribute();
                    break;
                case WebReportType.MultimediaList:
                    element = ReportTwin().BuildMultimediaReport();
                    break;
                case WebReportType.Relatives:
                    element = ReportTwin().BuildRelativesReport();
                    break;
                case WebReportType.AllNotes:
                    element = (XElement)DestroyDistributedVal();
                    break;
                case WebReportType.Ahnentafel:
                    element = InitHelper();
                    break;
                case WebReportType.Story:
                    element = InvokeAttribute();
                    break;
                case WebReportType.TreeTimeline:
                    element = RunHelper();
                    break;
                case WebReportType.AnniversariesCalendar:
                    element = ForgotAttribute();
                    // The anniversaries calendar is the only type that drops the RevertAttribute
                    // header.
                    headerTag = null;
                    break;
                case WebReportType.Sources:
                    element = ReportTwin().BuildSourcesReport();
                    break;
                case WebReportType.Places:
                    element = PopHelper();
                    break;
                case WebReportType.PersonTimeline:
                    element = ReflectHelper();
                    break;
                case WebReportType.FamilyTimeline:
                    element = AwakeHelper();
                    break;
                case WebReportType.ParentageList:
                    element = ReportTwin().BuildParentageReport();
                    break;
                case WebReportType.SurnameList:
                    element = ReportTwin().BuildSurnameReport();
                    break;
                case WebReportType.Family:
                    element = ResetAttribute();
                    break;
                case WebReportType.Witnesses:
                    element = EnableAttribute();
                    break;
                case WebReportType.People:
                    element = CalcHelper();
                    break;
                case WebReportType.ParentChildRelationships:
                    element = ViewAttribute();
                    break;
                // MedicalHistory and None leave element null, so the fallback below supplies the
                // body.
                case WebReportType.MedicalHistory:
                case WebReportType.None:
                    break;
            }

            reportProperty = AwakeDistributedVal(exporterConnection);
            int reportNumber = (int)reportProperty;
            // These report types need a selected subject. A report numbered 13, for example, falls
            // within the 12 to 14 range and is checked, while 11 is not. DNA is added by name.
            bool needsSubject = reportNumber == 9
                                || reportNumber == 10
                                || (reportNumber >= 12 && reportNumber <= 14)
                                || reportNumber == 22
                                || reportNumber == 23
                                || reportProperty == WebReportType.DNA;
            // When a subject is required and CalcDistributedVal is false for PopDistributedVal's
            // value, any built body is discarded and replaced by the fallback element.
            if (needsSubject && !CalcDistributedVal(PopDistributedVal(exporterConnection)))
            {
                element = PushHelper(RunDistributedWatcher(169178), (string)ExcludeDistributedVal(), false, new ListenerPrototypeFilter[0]);
            }
            // A body left null by the switch or by a builder gets the same fallback element, so
            // content always has a body.
            if (element == null)
            {
                element = PushHelper(RunDistributedWatcher(169178), (string)ExcludeDistributedVal(), false, new ListenerPrototypeFilter[0]);
            }

            footerTag = (XElement)CustomizeDistributedVal();
            // The footer is dropped under the same condition that makes FindAttribute give its
            // layout fields non-zero sizes.
            if (SortDistributedCandidate(exporterConnection) && !SearchDistributedWatcher(exporterConnection))
            {
                footerTag = null;
            }

            // XContainer.Add ignores null arguments, so a header removed for the calendar or a
            // footer removed above is simply left out.
            contentTag.Add(headerTag, ViewDistributedVal(), element, footerTag);
            root.Add(contentTag);

            return root;
        }
        #endregion
    }
}
