using System;
using FamilyLinks;

namespace Reports {
    internal partial class ReportBuilder {
        private sealed partial class IdCounter {
            internal bool IsAgeAboveMinimum(Telvozo.MyFamilyTree.Person p) {
                if (IsPersonLiving(p)) {
                    return false;
                }

                return p.Age.HasValue && p.Age.GetValueOrDefault() > this.Value;
            }

            internal static bool IsPersonLiving(Object a) {
                return (((Telvozo.MyFamilyTree.Person)a).IsLiving);
            }
        }

        private sealed class RelationshipFilter {
            public Estimation.DeceasedEstimator estimator;

            internal bool MatchesLivingPerson(Telvozo.MyFamilyTree.Person p) {
                if (!IsPersonLiving(p)) {
                    return false;
                }

                return MatchesPerson(this.estimator, p);
            }

            internal static bool IsPersonLiving(Object a) {
                return (((Telvozo.MyFamilyTree.Person)a).IsLiving);
            }

            internal static bool MatchesPerson(Object a, Object b) {
                return (((Estimation.DeceasedEstimator)a).IsLikelyDeceased((Telvozo.MyFamilyTree.Person)b));
            }
        }

        private sealed class PersonContext {
            public Telvozo.MyFamilyTree.Person person;

            internal bool HasSamePrimaryImage(Telvozo.MyFamilyTree.PackagedFile f) {
                return (((System.String)GetId(f)) == ((System.String)GetPrimaryImageId(this.person)));
            }

            internal static Object GetId(Object a) {
                return (((Telvozo.MyFamilyTree.ObjectBase)a).Id);
            }

            internal static Object GetPrimaryImageId(Object a) {
                return (((Telvozo.MyFamilyTree.Person)a).PrimaryImageId);
            }
        }

        private sealed class FileNameFilter {
            public System.String ExpectedFileName;

            internal bool MatchesFileName(Telvozo.MyFamilyTree.PackagedFile f) {
                return (IsSameName(GetFileName(GetRelativePath(f)), this.ExpectedFileName));
            }

            internal static Object GetRelativePath(Object a) {
                return (((Telvozo.MyFamilyTree.PackagedFile)a).RelativePath);
            }

            internal static Object GetFileName(Object a) {
                return (System.IO.Path.GetFileName(((System.String)a)));
            }

            internal static bool IsSameName(Object a, Object b) {
                return (FileIo.FileHelpers.EqualsIgnoreCase(a, b));
            }
        }

        private sealed class DateRange {
            public System.Nullable<Double> MinDays;
            public System.Nullable<Double> MaxDays;

            internal bool IsWithinDayRange(Telvozo.MyFamilyTree.OnThisDayEvent e) {
                return GetDays(e) >= this.MinDays && GetDays(e) <= this.MaxDays;
            }

            internal static Double GetDays(Object a) {
                return (((Telvozo.MyFamilyTree.OnThisDayEvent)a).Days);
            }
        }

        private sealed class PeopleSource {
            public System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Person> people;

            internal System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Person> GetPeople(Telvozo.MyFamilyTree.PackagedFile file) {
                return (this.people);
            }
        }

        private sealed class CalendarBuilder {
            public Telvozo.MyFamilyTree.CalendarDescriptor calendar;
            public System.Collections.Generic.IEnumerable<CalendarEntry> items;
            public ReportBuilder owner;
            public System.Int32 dayOffset;
            public System.Int32 cycleLength;
            public Telvozo.MyFamilyTree.CalendarDate referenceDate;

            internal System.Xml.Linq.XElement BuildDayNode(System.Int32 d) {
                return new System.Xml.Linq.XElement(ToXName(GetString(19924)), new System.Object[] {
                            new System.Xml.Linq.XAttribute(ToXName(GetString(20688)), GetString(327622)),
                            DateDisplay.DateFormatting2.FormatDayName(this.calendar, ((System.Int32?)d), false, DateDisplay.DateFormatting2.FormatStyle.Short)
                        });
            }

            internal DatedValue<Telvozo.MyFamilyTree.CalendarDate, Double> ToDayValue(Telvozo.MyFamilyTree.CalendarDate d) {
                return new DatedValue<Telvozo.MyFamilyTree.CalendarDate, System.Double>(d, ((System.Double)DateConversion.DateHelper.ToFixedDate(this.calendar, d).Value));
            }

            internal DatedItem<DatedValue<Telvozo.MyFamilyTree.CalendarDate, System.Double>, Telvozo.MyFamilyTree.CalendarDate> ToDayItem(
                DatedValue<Telvozo.MyFamilyTree.CalendarDate, System.Double> a) {
                return new DatedItem<DatedValue<Telvozo.MyFamilyTree.CalendarDate, System.Double>, Telvozo.MyFamilyTree.CalendarDate>(
                           a, DateConversion.DateHelper.ToCalendarDate(this.calendar, a.day));
            }

            internal System.Xml.Linq.XElement BuildMonthElement(DatedItem<DatedValue<Telvozo.MyFamilyTree.CalendarDate, System.Double>, Telvozo.MyFamilyTree.CalendarDate> a) {
                CalendarRowFilter filter;
                filter = new CalendarRowFilter();
                filter.builder = this;
                filter.dayItem = a;
                return new System.Xml.Linq.XElement(
                           ((System.Xml.Linq.XName)Localization3.StringTable.cwao(19924)),
                           new System.Object[] { DateDisplay.DateFormatting2.FormatDayName(this.calendar, ((System.Int32?)
                                                                         filter.dayItem.dayValue()
                                                                         .d.
                                                                         Day), filter.dayItem.dayValue().d.IsLeapDay, DateDisplay.DateFormatting2.FormatStyle.Short
                                                                   ), ReportBuilder.BuildEmptyElement(),
                                                 System.Linq.Enumerable.Select<CalendarEntry, System.Object[]>(System.Linq.Enumerable.Where<CalendarEntry>(items, new System.Func<CalendarEntry, System.Boolean>(filter.IsIncluded)),
                                                         new System.Func<CalendarEntry, System.Object[]>(filter.BuildRow))
                                               });
            }

            internal System.Xml.Linq.XElement BuildDayElement(System.Int32 d) {
                return new System.Xml.Linq.XElement(ToXName(GetString(19924)), new System.Object[] {
                            new System.Xml.Linq.XAttribute(ToXName(GetString(20688)), GetString(327622)),
                            DateDisplay.DateFormatting2.FormatDayName(this.calendar, ((System.Int32?)d), false, DateDisplay.DateFormatting2.FormatStyle.Short)
                        });
            }

            internal IndexPair<System.Int32, System.Int32> ToDayOfWeek(System.Int32 offset) {
                return new IndexPair<System.Int32, System.Int32>(offset, ((System.Int32)App.MathUtilities.MathHelpers.Modulo(offset + this.dayOffset, this.cycleLength)));
            }

            internal System.String FormatDayOfWeek(IndexPair<System.Int32, System.Int32> a) {
                return DateDisplay.DateFormatting2.FormatMonthNameFor(this.calendar, a.dayOfWeek, this.referenceDate.Month);
            }

            internal static Object GetString(System.Int32 id) {
                return Localization3.StringTable.cwao(id);
            }

            internal static System.Xml.Linq.XName ToXName(Object a) {
                return (System.String)a;
            }
        }

        private sealed class CalendarRowFilter {
            public DatedItem<DatedValue<Telvozo.MyFamilyTree.CalendarDate, System.Double>, Telvozo.MyFamilyTree.CalendarDate> dayItem;
            public CalendarBuilder builder;

            internal bool IsIncluded(CalendarEntry i) {
                return (MatchesDay(GetCalendar(i), i.FirstDate, this.dayItem.dayValue().day));
            }

            internal System.Object[] BuildRow(CalendarEntry i) {
                return new System.Object[] { GetDefaultLabel(), this.builder.owner.BuildTimelineEntry(i, this.dayItem.dayValue().day) };
            }

            internal static Telvozo.MyFamilyTree.CalendarDescriptor GetCalendar(Object a) {
                return (((CalendarEntry)a).Calendar);
            }

            internal static bool MatchesDay(Telvozo.MyFamilyTree.CalendarDescriptor a, System.Double b, System.Double c) {
                return (DateConversion.DateHelper.IsFixedDateRoundTrip(a, b, c));
            }

            internal static Object GetDefaultLabel() {
                return ReportBuilder.BuildEmptyElement();
            }
        }

        private sealed class ReportItemFilter {
            public System.Int32 scale;
            public Telvozo.MyFamilyTree.Person rootPerson;
            public System.Double RangeStart;
            public System.Double RangeEnd;

            internal System.Nullable<System.Double> GetScaledStart(PersonFactDatePair<PersonFactPair<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate> a) {
                Double? start = a.startDate.FirstDate;
                if (start == null) {
                    return null;
                }

                return new System.Nullable<System.Double>(start.GetValueOrDefault() * this.scale);
            }

            internal Telvozo.MyFamilyTree.ReportDataItem BuildReportItem(PersonFactDatePair<PersonFactPair<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate> a) {
                return (new Telvozo.MyFamilyTree.ReportDataItem() {
                    FixedDate = a.startDate.FirstDate.Value,
                    Decade = Telvozo.MyFamilyTree.DateHelpers.Decade(DateDisplay.DateFormatting2.GetCurrentCalendarDescriptor(), a.item().f.FactDate.DisplayDate),
                    Date = a.item().f.FactDate,
                    Person = a.item().p,
                    Description = a.item().f.LocalizedTag,
                    Details =
                                          ((a.item().f.IsAttribute) ? a.item().f.Details : System.String.Empty),
                    IsAttribute = a.item().f.IsAttribute,
                    Tag = a.item().f.Tag,
                    Place = a.item().f.PlaceDetails.Description,
                    Relationship =
                                          ((a.item().p.Id == this.rootPerson?.Id) ? null : ReportBuilder.GetRelationshipText(a.item().p, this.rootPerson).Trim())
                });
            }

            internal bool IsInRange(Telvozo.MyFamilyTree.ReportDataItem f) {
                return f.FixedDate >= this.RangeStart && f.FixedDate <= this.RangeEnd;
            }
        }

        private sealed class ReportRowContext {
            public Telvozo.MyFamilyTree.ReportDataItem item;

            internal bool IsSamePerson(Telvozo.MyFamilyTree.Person p) {
                return (AreIdsEqual(p.Id, GetId(this.item.Person)));
            }

            internal static Object GetId(Object a) {
                return (((Telvozo.MyFamilyTree.ObjectBase)a).Id);
            }

            internal static bool AreIdsEqual(Object a, Object b) {
                return (((System.String)a) == ((System.String)b));
            }
        }

        private sealed class SourceFilter {
            public Telvozo.MyFamilyTree.Source source;

            internal bool HasSourceCitation(ReportRow ig) {
                Telvozo.MyFamilyTree.Citation citation = GetItem(ig) as Telvozo.MyFamilyTree.Citation;
                if (citation == null) {
                    return (false);
                }

                return (AreSourcesEqual(citation.Source, this.source.Id));
            }

            internal static Object GetItem(Object a) {
                return (((ReportRow)a).Item);
            }

            internal static bool AreSourcesEqual(Object a, Object b) {
                return (((System.String)a) == ((System.String)b));
            }
        }

        private sealed class PlaceFilter {
            public System.Boolean includeWithCoordinates;
            public System.Boolean includeWithoutCoordinates;

            internal bool HasPlaceFilter(PersonFactPair2<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Fact> a) {
                return (!System.String.IsNullOrWhiteSpace(a.fact.PlaceDetails.Description) &&
                        (a.fact.PlaceDetails.HasValidCoordinates && this.includeWithCoordinates ||
                         !a.fact.PlaceDetails.HasValidCoordinates && this.includeWithoutCoordinates));
            }
        }

        private sealed class CalendarSection {
            public System.Nullable<Double> endDate;
            public System.Nullable<Double> startDate;
            public ReportBuilder owner;
            public System.Collections.Generic.List<CalendarEntry> entries;

            internal bool IsWithinRange(Telvozo.MyFamilyTree.CustomDate cd) {
                return IsDisplayable(cd?.DisplayDate)
                       && cd?.DisplayDate?.FirstDate.Value < this.endDate
                       && cd?.DisplayDate?.FirstDate.Value >= this.startDate;
            }

            internal bool IsBeforeRange(Telvozo.MyFamilyTree.CustomDate cd) {
                return IsDisplayable(cd?.DisplayDate)
                       && cd?.DisplayDate?.FirstDate.Value < this.endDate;
            }

            internal bool IsDeathInRange(Telvozo.MyFamilyTree.Person person) {
                return (this.IsWithinRange(person?.DeathDate));
            }

            internal bool IsBirthBeforeRange(Telvozo.MyFamilyTree.Person person) {
                return (this.IsBeforeRange(person?.BirthDate));
            }

            internal bool IsDeathOrBirthInRange(Telvozo.MyFamilyTree.Person person) {
                return this.IsWithinRange(person?.DeathDate) && this.IsBeforeRange(person?.BirthDate);
            }

            internal bool IsMarriageInRange(
                MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact> a) {
                return (this.IsBeforeRange(a.marriage.FactDate));
            }

            internal bool IsEndedMarriageInRange(
                MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Fact> a) {
                if (a.couple().link().relationship != null && PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(a.couple().link().relationship)) {
                    Telvozo.MyFamilyTree.SpouseRelationshipStatus status = a.couple().link().relationship.SpouseRelationshipStatus;
                    if (status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current || status == Telvozo.MyFamilyTree.SpouseRelationshipStatus.Deceased) {
                        if (this.IsWithinRange(a.couple().wife.DeathDate) || this.IsWithinRange(a.couple().link().husband.DeathDate)) {
                            if (PersonVisibility.PrivacyFilter.IsPersonVisible(a.couple().wife)
                                && PersonVisibility.PrivacyFilter.IsPersonVisible(a.couple().link().husband)
                                && a.marriage != null
                                && PersonVisibility.PrivacyFilter.IsSpouseFactVisible(a.couple().link().relationship, a.marriage)) {
                                return (this.IsBeforeRange(a.marriage.FactDate));
                            }
                        }
                    }
                }

                return (false);
            }

            internal CalendarMonthValue<Telvozo.MyFamilyTree.CalendarDate, System.Xml.Linq.XElement> BuildMonthGroup(Telvozo.MyFamilyTree.CalendarDate month) {
                return new CalendarMonthValue<Telvozo.MyFamilyTree.CalendarDate, System.Xml.Linq.XElement>(
                           month, this.owner.BuildCalendarElement(this.entries, ((Model.WebReportViewModel)this.owner.reportContext).CalendarDescriptor, month));
            }

            internal static bool IsDisplayable(Object a) {
                return (DateConversion.DateHelper.IsValidDate((Telvozo.MyFamilyTree.CustomDate)a));
            }
        }

        private sealed partial class DateRangeFilter {
            public System.Nullable<Double> CachedFirstDate;
            public System.Nullable<Double> maxDays;
            internal static DateRangeFilter Instance;

            internal bool IsWithinSpan(Telvozo.MyFamilyTree.CustomDate cd) {
                return IsKnownDate(cd?.DisplayDate)
                       && cd?.DisplayDate?.FirstDate.Value < this.CachedFirstDate
                       && cd?.DisplayDate?.FirstDate.Value >= this.maxDays;
            }
        }
    }
}
