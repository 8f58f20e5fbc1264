/*
 * Decides whether a fact's sources need review during export. A nested helper pairs a fact with
 * its writer and checks the fact's date, notes and citations against writer state and the writer's
 * source collection.
 */
using Telvozo.MyFamilyTree;
using FamilyTreeDates;
using System;
using System.Linq;
using DateFormatter = FamilyTreeDates.DateFormatter;

namespace FamilyTreeExport4 {
    internal partial class GedcomWriter : IDisposable {
        private sealed class FactSourceCheck {
            public Fact Fact;
            public GedcomWriter Writer;

            internal bool NeedsSourceReview() {
                bool isApproximate;
                bool dateNeedsReview;
                // A blank formatted date counts only when it is approximate and the writer's cjun
                // flag is set. Any non-blank date text counts at once.
                if (string.IsNullOrWhiteSpace(DateFormatter.FormatCustomDate(Fact.FactDatePeriod, out isApproximate))) {
                    dateNeedsReview = isApproximate && Writer.cjun;
                } else {
                    dateNeedsReview = true;
                }
                bool hasNotes = Fact.Notes.Notes.Any(DelegateCache.DelegateHost.HasTextContent);
                bool hasListedSource = Fact.Citations.Citations.Any(IsSourceMissing);
                return dateNeedsReview | hasNotes | hasListedSource;
            }

            internal bool IsSourceMissing(Citation citation) {
                // A citation with a blank source never counts. Otherwise the result is true only
                // when the writer's source collection finds that source.
                if (string.IsNullOrWhiteSpace(citation.Source)) {
                    return false;
                }
                return Writer.dataCollection.SourceCollection.Find(citation.Source, null) != null;
            }
        }
    }
}
