/*
 * Builds the XML fragments of the person summary in the web report. PatchAttribute turns one
 * Person into an element of label-and-value rows. ChangeAttribute picks up to ten on-this-day
 * events that fall in a date window derived from that person's birth and death dates.
 * ValidateAttribute strings these and other section builders into one container. Every element
 * comes from PushHelper with a tag from RunDistributedWatcher and is nested through
 * InitDistributedVal, container first and child second; a section builder that returns null is
 * left out together with its heading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Dispatcher;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        /// <summary>
        /// Returns null for a null person, which ValidateAttribute treats as no section. Otherwise
        /// it returns one 169200 element with a single filter, holding rows in this order: person
        /// and name, age, the birth-gated value, the death-gated value (unless EnableDistributedVal
        /// is true), and natural parents. Each row is a 169268 element with a 161772 label child
        /// followed by 169276 value children.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XElement PatchAttribute(Person spec)
        {
            if (spec == null)
                return null;
            // The name element is built up front so it can be nested into the sort cell of the
            // first row further down.
            XElement xName = UpdateHelper(spec, ((string)RunDistributedWatcher(169238)));
            XElement xSpec = IncludeHelper(spec, false, false);

            // Nullable ToString yields an empty string when Age has no value, so an unknown age
            // gives the same blank cell as the case where CalculateDistributedVal is false.
            string strAgeVero;
            if (CalculateDistributedVal(spec))
            {
                Int32? iAge = spec.Age;
                strAgeVero = iAge.ToString();
            }
            else
            {
                strAgeVero = "";
            }

            string strDeathVero;
            // The && stops before QueryDistributedVal and InvokeDistributedVal run when
            // IsBirthInformationVisible fails; the row is still emitted later, just with an empty
            // value.
            if (MyFamilyTree.Licensing.PrivacyVisibility.IsBirthInformationVisible(spec, false) && QueryDistributedVal(spec, InvokeDistributedVal(spec)))
                strDeathVero = (string)CountDistributedVal(spec);
            else
                strDeathVero = "";

            string strComment;
            // This value is gated by IsDeathInformationVisible, and RegisterDistributedVal is only
            // called when that check passes.
            if (MyFamilyTree.Licensing.PrivacyVisibility.IsDeathInformationVisible(spec, false) && QueryDistributedVal(spec, RegisterDistributedVal(spec)))
                strComment = (string)RevertDistributedVal(spec);
            else
                strComment = "";

            var strLinkVero = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(169136), (string)RunDistributedWatcher(169252));
            XElement xAttr = PushHelper(RunDistributedWatcher(169200), null, false, new WebReportExporter.ListenerPrototypeFilter[] { strLinkVero });

            // The first row gets two value cells: xSelf with the IncludeHelper element, then xSort
            // with the name element. The row order inside xAttr follows the order of the
            // InitDistributedVal(xAttr, ...) calls, not the order in which the rows are built.
            XElement xBirth = PushHelper(RunDistributedWatcher(169268), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
            InitDistributedVal(xBirth, PushHelper(RunDistributedWatcher(161772), ((string)AssetDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
            XElement xSelf = PushHelper(RunDistributedWatcher(169276), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
            InitDistributedVal(xSelf, xSpec);
            InitDistributedVal(xBirth, xSelf);

            // The same EnableDistributedVal test also drops the comment row below, so for a given
            // person both choices flip together.
            string strSort = (string)(EnableDistributedVal(spec) ? RunDistributedWatcher(29110) : RunDistributedWatcher(29116));
            var strLinkBirth = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(169284), strSort);
            XElement xSort = PushHelper(RunDistributedWatcher(169276), null, false, new WebReportExporter.ListenerPrototypeFilter[] { strLinkBirth });
            InitDistributedVal(xSort, xName);
            InitDistributedVal(xBirth, xSort);
            InitDistributedVal(xAttr, xBirth);

            XElement xAge = PushHelper(RunDistributedWatcher(169268), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
            InitDistributedVal(xAge, PushHelper(RunDistributedWatcher(161772), ((string)PrepareDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
            InitDistributedVal(xAge, PushHelper(RunDistributedWatcher(169276), strAgeVero, false, new WebReportExporter.ListenerPrototypeFilter[0]));
            InitDistributedVal(xAttr, xAge);

            XElement xDeath = PushHelper(RunDistributedWatcher(169268), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
            InitDistributedVal(xDeath, PushHelper(RunDistributedWatcher(161772), ((string)ChangeDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
            InitDistributedVal(xDeath, PushHelper(RunDistributedWatcher(169276), strDeathVero, false, new WebReportExporter.ListenerPrototypeFilter[0]));
            InitDistributedVal(xAttr, xDeath);

            // When EnableDistributedVal is true this row is omitted entirely, leaving xAttr with
            // four rows instead of five.
            if (!EnableDistributedVal(spec))
            {
                XElement xComment = PushHelper(RunDistributedWatcher(169268), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
                InitDistributedVal(xComment, PushHelper(RunDistributedWatcher(161772), ((string)DefineDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
                InitDistributedVal(xComment, PushHelper(RunDistributedWatcher(169276), strComment, false, new WebReportExporter.ListenerPrototypeFilter[0]));
                InitDistributedVal(xAttr, xComment);
            }

            XElement xLink = PushHelper(RunDistributedWatcher(169268), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
            InitDistributedVal(xLink, PushHelper(RunDistributedWatcher(161772), ((string)DeleteDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
            XElement xParents = PushHelper(RunDistributedWatcher(169276), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
            // Each natural parent is rendered by IncludeHelper and followed by a
            // LogoutDistributedVal element, so two parents give four children in xParents. With no
            // parents the value cell stays empty but the row is still added.
            List<Person>.Enumerator enPerson = spec.NaturalParents.GetEnumerator();
            try
            {
                while (enPerson.MoveNext())
                {
                    var p = enPerson.Current;
                    InitDistributedVal(xParents, IncludeHelper(p, false, false));
                    InitDistributedVal(xParents, LogoutDistributedVal());
                }
            }
            finally
            {
                // Disposing in finally releases the enumerator even if IncludeHelper throws
                // partway through the list.
                enPerson.Dispose();
            }
            InitDistributedVal(xLink, xParents);
            InitDistributedVal(xAttr, xLink);
            return xAttr;
        }

        /// <summary>
        /// Each block tests one flag on SelectDistributedWatcher() and builds its section. Only if
        /// that section is non-null does it append a 169214 heading, the section and a
        /// LogoutDistributedVal element. The block order fixes the section order, and with every
        /// flag off or every builder returning null the empty 169168 container is still returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XElement ValidateAttribute()
        {
            XElement xData = PushHelper(RunDistributedWatcher(169168), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);

            if (RestartDistributedCreator(SelectDistributedWatcher()))
            {
                // The object from PopDistributedVal(exporterConnection) is cast to Person; if it
                // is null, PatchAttribute returns null and this section and its heading are
                // skipped.
                XElement xContent = PatchAttribute((Person)PopDistributedVal(exporterConnection));
                if (xContent != null)
                {
                    InitDistributedVal(xData, PushHelper(RunDistributedWatcher(169214), ((string)ConcatDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
                    InitDistributedVal(xData, xContent);
                    InitDistributedVal(xData, LogoutDistributedVal());
                }
            }

            if (AwakeDistributedCreator(SelectDistributedWatcher()))
            {
                XElement xComment = ReportTwin().BuildRelativesReport();
                if (xComment != null)
                {
                    InitDistributedVal(xData, PushHelper(RunDistributedWatcher(169214), ((string)MoveDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
                    InitDistributedVal(xData, xComment);
                    InitDistributedVal(xData, LogoutDistributedVal());
                }
            }

            if (ListDistributedCreator(SelectDistributedWatcher()))
            {
                // Unlike the other sections, this one is appended without a heading element.
                XElement xSort = EnableAttribute();
                if (xSort != null)
                {
                    InitDistributedVal(xData, xSort);
                    InitDistributedVal(xData, LogoutDistributedVal());
                }
            }

            if (DestroyDistributedCreator(SelectDistributedWatcher()))
            {
                // StartAttribute receives a one-element list holding the same person object used
                // for the summary section.
                XElement xValidata = StartAttribute(new List<Person>() { (Person)PopDistributedVal(exporterConnection) });
                if (xValidata != null)
                {
                    InitDistributedVal(xData, PushHelper(RunDistributedWatcher(169214), ((string)WriteDistributedVal()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
                    InitDistributedVal(xData, xValidata);
                    InitDistributedVal(xData, LogoutDistributedVal());
                }
            }

            if (PopDistributedCreator(SelectDistributedWatcher()))
            {
                // ChangeAttribute returns null when the dates are hidden or unknown, which drops
                // this section and its heading.
                XElement xEvents = ChangeAttribute();
                if (xEvents != null)
                {
                    InitDistributedVal(xData, PushHelper(RunDistributedWatcher(169214), ((string)ExcludeDistributedCreator()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
                    InitDistributedVal(xData, xEvents);
                    InitDistributedVal(xData, LogoutDistributedVal());
                }
            }

            if (CustomizeDistributedCreator(SelectDistributedWatcher()))
            {
                XElement xImage = InvokeAttribute();
                if (xImage != null)
                {
                    InitDistributedVal(xData, PushHelper(RunDistributedWatcher(169214), ((string)RateDistributedVal()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
                    InitDistributedVal(xData, xImage);
                    InitDistributedVal(xData, LogoutDistributedVal());
                }
            }

            if (ViewDistributedCreator(SelectDistributedWatcher()))
            {
                XElement xVisit = ReportTwin().BuildFactsReport();
                if (xVisit != null)
                {
                    InitDistributedVal(xData, PushHelper(RunDistributedWatcher(169214), ((string)ForgotDistributedVal()), false, new WebReportExporter.ListenerPrototypeFilter[0]));
                    InitDistributedVal(xData, xVisit);
                    InitDistributedVal(xData, LogoutDistributedVal());
                }
            }

            return xData;
        }

        /// <summary>
        /// Fills a MapPredicateLicense with a window of FirstDate day values from the current
        /// person, and its CollectTask then filters the OnThisDayEvents. Returns null when
        /// CalcDistributedVal fails, when either privacy check fails, or when neither date is
        /// known.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XElement ChangeAttribute()
        {
            var redSet = new MapPredicateLicense();
            if (!CalcDistributedVal(PopDistributedVal(exporterConnection)))
                return null;
            if (!MyFamilyTree.Licensing.PrivacyVisibility.IsBirthInformationVisible(PopDistributedVal(exporterConnection), false))
                return null;
            if (!MyFamilyTree.Licensing.PrivacyVisibility.IsDeathInformationVisible(PopDistributedVal(exporterConnection), false))
                return null;

            var birthDate = (CustomDate)InitDistributedCreator(PopDistributedVal(exporterConnection));
            // algoPool becomes the window start and dispatcherPool the end; a missing date leaves
            // its bound null until the filling step below.
            redSet.algoPool = birthDate == null ? (double?)null : birthDate.DisplayDate.FirstDate;
            var deathDate = (CustomDate)FindDistributedCreator(PopDistributedVal(exporterConnection));
            redSet.dispatcherPool = deathDate == null ? (double?)null : deathDate.DisplayDate.FirstDate;

            if (!redSet.algoPool.HasValue && !redSet.dispatcherPool.HasValue)
                return null;

            // Only a single missing bound is filled. With just a start, the end comes from
            // UpdateDistributedCreator when EnableDistributedVal is true. Otherwise the end is the
            // start plus ValidateDistributedCreator years in days, but only when Age exceeds that
            // year count; a null Age makes the lifted comparison false and leaves the end null.
            if (redSet.algoPool.HasValue)
            {
                if (!redSet.dispatcherPool.HasValue)
                {
                    if (EnableDistributedVal(PopDistributedVal(exporterConnection)))
                    {
                        redSet.dispatcherPool = UpdateDistributedCreator();
                    }
                    else
                    {
                        Int32? iAgeSpec = ((Person)PopDistributedVal(exporterConnection)).Age;
                        int iYears = ValidateDistributedCreator(SelectDistributedWatcher());
                        // If ValidateDistributedCreator returns 80, the span is 80 * 365.2524 =
                        // 29220.192 days added to the start.
                        if (iAgeSpec > iYears)
                            redSet.dispatcherPool = redSet.algoPool + ValidateDistributedCreator(SelectDistributedWatcher()) * 365.2524;
                    }
                }
            }
            else
            {
                // With only an end, the start is set that many years earlier: an end of 700000 and
                // 80 years gives a start of 670779.808.
                redSet.algoPool = redSet.dispatcherPool - ValidateDistributedCreator(SelectDistributedWatcher()) * 365.2524;
            }

            XElement xEvents = PushHelper(RunDistributedWatcher(169168), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
            // The query filters by the window, orders by a Guid key, keeps the first ten, then
            // re-sorts those ten by a double key. At most ten events appear, and they are chosen
            // by the Guid order, not the double order. The query is lazy and runs during the
            // enumeration below.
            var recordList = ((OnThisDayEvents)ReflectDistributedCreator()).GetEvents()
                .Where(redSet.CollectTask)
                .OrderBy<OnThisDayEvent, Guid>(WebReportExporter.PageEvent.m_AttrEvent.MapResolver)
                .Take(10)
                .OrderBy<OnThisDayEvent, double>(WebReportExporter.PageEvent.m_AttrEvent.ForgotResolver);
            IEnumerator<OnThisDayEvent> ienum = recordList.GetEnumerator();
            try
            {
                // Each event becomes a 169178 element holding an icon element, the date formatted
                // by CalendarDateFormatter.FormatEpoch, a LogoutDistributedVal element and the
                // QueryDistributedCreator content.
                while (EnableDistributedCreator(ienum))
                {
                    OnThisDayEvent oneEvent = ienum.Current;
                    XElement xContent = PushHelper(RunDistributedWatcher(169178), "", false, new WebReportExporter.ListenerPrototypeFilter[0]);
                    var eventFilter = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(169136), (string)RunDistributedWatcher(169302));
                    XElement xIcon = PushHelper(RunDistributedWatcher(169314), (string)RunDistributedWatcher(169326), false, new WebReportExporter.ListenerPrototypeFilter[] { eventFilter });
                    InitDistributedVal(xContent, xIcon);
                    InitDistributedVal(xContent, Telvozo.Authentication.CalendarDateFormatter.FormatEpoch(ResetDistributedCreator(oneEvent), IncludeDistributedCreator(exporterConnection), false, false, 1));
                    InitDistributedVal(xContent, LogoutDistributedVal());
                    InitDistributedVal(xContent, QueryDistributedCreator(oneEvent));
                    InitDistributedVal(xEvents, xContent);
                }
            }
            finally
            {
                // InterruptDistributedVal runs in finally, so the enumerator is released even if
                // building an entry throws.
                if (ienum != null)
                    InterruptDistributedVal(ienum);
            }

            // The footer is appended after the events, so even with no matching events the
            // returned container holds the footer.
            var footerFilter = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(169136), (string)RunDistributedWatcher(169332));
            XElement xFooter = PushHelper(RunDistributedWatcher(169178), null, false, new WebReportExporter.ListenerPrototypeFilter[] { footerFilter });
            InitDistributedVal(xFooter, RunDistributedWatcher(169348));
            InitDistributedVal(xEvents, xFooter);
            return xEvents;
        }
    }
}
