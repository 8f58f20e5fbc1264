/*
 * Supplies the small per-element steps that calendar and family report queries chain together.
 * Each step pairs an input with one derived value, filters, builds a CalendarItem or
 * ReportDataItem, or returns a sort or group key. For birth and death entries, a pairing step
 * attaches the person's display date, and a builder then copies its first date, start day, month
 * and year and the event place into a CalendarItem. Anniversaries use a longer chain from wife to
 * husband, spouse relationship and primary marriage fact, which SelectDescriptor tests before the
 * item is built. Builders read back the paired values, so each pairing step must run before its
 * builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Records;
using Telvozo.Services;
using Telvozo.Shared;
using Telvozo.States;
using Telvozo.Stubs;
using Telvozo.Watchers;
using MyFamilyTree.Configurations;
using MyFamilyTree.Filter;
using MyFamilyTree.Identifiers;
using MyFamilyTree.Licensing;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        private sealed partial class PageEvent
        {
            /// <summary>
            /// Pairs a person with the display form of their death date. A null person or a missing
            /// DeathDate gives a null date, and DeleteDescriptor reads that date without a null
            /// check, so such a pair must not reach it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal InvocationSchemaDeSerializer<Person, CustomDate> ListDescriptor(Person instance)
            {
                Person person = instance;
                Person source = instance;
                // The instance null test short-circuits before source.DeathDate is read, and ?.
                // covers a person who has no death date.
                CustomDate deathDate = instance == null ? null : source.DeathDate?.DisplayDate;

                return new InvocationSchemaDeSerializer<Person, CustomDate>(person, deathDate);

            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CalendarItem DeleteDescriptor(InvocationSchemaDeSerializer<Person, CustomDate> res)
            {
                // The tag text comes from DeleteGenericInitializer with a fixed number. The string
                // cast throws InvalidCastException if that call returns a non-string object.
                CalendarItem item = new CalendarItem { Person = res.person, Tag = (string)CustomerCustomer.DeleteGenericInitializer(45648) };
                // FirstDate, StartDay and StartYear are nullable and read with .Value, so a date
                // missing any of them throws InvalidOperationException here. StartMonth is copied
                // without .Value.
                item.CompareResolver(res.dd.FirstDate.Value);
                item.Day = res.dd.StartDay.Value;
                item.Month = res.dd.StartMonth;
                item.Year = res.dd.StartYear.Value;
                // The path Death.PlaceDetails.Description has no null checks, so a person without
                // death details throws here.
                item.Place = res.person.Death.PlaceDetails.Description;

                return item;

            }

            /// <summary>
            /// Passes only when both FailureField checks succeed and birth information is visible.
            /// Because &amp;&amp; short-circuits, the visibility lookup runs only after the first
            /// two checks pass.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FindDescriptor(Person init) => CompareFailureField(init) && ConcatFailureField(init) && (bool)PrivacyVisibility.IsBirthInformationVisible(init, false);

            /// <summary>
            /// Birth-date counterpart of ListDescriptor: it pairs the person with the display form
            /// of their birth date, or with null when the person or BirthDate is null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal AdapterSystem<Person, CustomDate> CompareDescriptor(Person task)
            {
                Person person = task;
                Person to = task;
                CustomDate birthDate;
                if (task == null)
                    birthDate = null;
                else
                {
                    birthDate = to.BirthDate?.DisplayDate;
                }
                return new AdapterSystem<Person, CustomDate>(person, birthDate);

            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CalendarItem LogoutDescriptor(AdapterSystem<Person, CustomDate> value)
            {
                // Copies fields the same way as DeleteDescriptor, with the same .Value rules, but
                // takes them from the birth date and Birth place. A different fixed number selects
                // the tag.
                CalendarItem item = new CalendarItem { Person = value.person, Tag = (string)CustomerCustomer.DeleteGenericInitializer(45636) };
                item.CompareResolver(value.bd.FirstDate.Value);
                item.Day = value.bd.StartDay.Value;
                item.Month = value.bd.StartMonth;
                item.Year = value.bd.StartYear.Value;
                item.Place = value.person.Birth.PlaceDetails.Description;

                return item;

            }

            /// <summary>
            /// Starts the family chain by pairing the family with its wife. def must be non-null
            /// because Wife is read directly.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal AttrParamWorker<Family, Person> CreateDescriptor(Family def) => new AttrParamWorker<Family, Person>(def, def.Wife);

            /// <summary>
            /// Adds the husband, which is read back through the family stored in the pair.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RegistryBridgeID<AttrParamWorker<Family, Person>, Person> DestroyDescriptor(AttrParamWorker<Family, Person> reference) => new RegistryBridgeID<AttrParamWorker<Family, Person>, Person>(reference, reference.family.Husband);

            /// <summary>
            /// Adds the family's SpouseRelationship, reached through PrintInitializer on the pair
            /// built above.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink> ViewDescriptor(RegistryBridgeID<AttrParamWorker<Family, Person>, Person> setup) => new IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>(setup, setup.PrintInitializer().family.SpouseRelationship);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact> AssetDescriptor(
                IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink> config)
            {
                // ?. gives a null fact when the relationship is null. SelectDescriptor rejects
                // such a chain before any step reads the fact.
                return new FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>(config, config.PublishInitializer()?.PrimaryMarriage);

            }

            /// <summary>
            /// Order matters here. The null test on the relationship must come before any member
            /// access on it, and the null test on the marriage fact must come before
            /// IsFactVisible. Both spouses must pass IsPersonVisible and be living, and the
            /// relationship must be SpouseModifier.After. Reordering these terms can cause a
            /// NullReferenceException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SelectDescriptor(FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact> res) => (res.SearchInitializer().PublishInitializer() != null) && ((bool)PrivacyVisibility.IsRelationshipVisible(res.SearchInitializer().PublishInitializer())) && (res.SearchInitializer().PublishInitializer().SpouseModifier == SpouseModifier.After) && ((bool)PrivacyVisibility.IsPersonVisible(res.SearchInitializer().DefineInitializer().PrintInitializer().RestartInitializer())) && res.SearchInitializer().DefineInitializer().PrintInitializer().RestartInitializer().IsLiving && ((bool)PrivacyVisibility.IsPersonVisible(res.SearchInitializer().DefineInitializer().MoveInitializer())) && res.SearchInitializer().DefineInitializer().MoveInitializer().IsLiving && (res.ManageInitializer() != null) && ((bool)PrivacyVisibility.IsFactVisible(res.SearchInitializer().DefineInitializer().MoveInitializer(), res.ManageInitializer()));


            /// <summary>
            /// Pairs the chain with the marriage fact's display date. FactDate is read without a
            /// null check, so this step depends on SelectDescriptor having already confirmed that
            /// the fact is non-null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CandidateStubService<FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>, CustomDate> StopDescriptor(
                FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact> v) => new CandidateStubService<FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>, CustomDate>(v, v.ManageInitializer().FactDate.DisplayDate);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CalendarItem ResetDescriptor(CandidateStubService<FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>, CustomDate> reference)
            {
                // The item's Person is the husband and its Spouse is the wife. Both are read from
                // the family at the bottom of the nested chain.
                CalendarItem item = new CalendarItem { Person = reference.CustomizeInitializer().SearchInitializer().DefineInitializer().PrintInitializer().family.Husband, Spouse = reference.CustomizeInitializer().SearchInitializer().DefineInitializer().PrintInitializer().family.Wife, Tag = (string)CustomerCustomer.DeleteGenericInitializer(52838) };
                // The date fields come from the paired display date and follow the same .Value
                // rules as the birth and death builders.
                item.CompareResolver(reference.FlushInitializer().FirstDate.Value);
                item.Day = reference.FlushInitializer().StartDay.Value;
                item.Month = reference.FlushInitializer().StartMonth;
                item.Year = reference.FlushInitializer().StartYear.Value;
                // Unlike the person builders, the place comes from the marriage fact itself.
                item.Place = reference.CustomizeInitializer().ManageInitializer().PlaceDetails.Description;

                return item;

            }

            /// <summary>
            /// Each of these three methods returns, unchanged, the int that its FailureField helper
            /// computes for the item.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal int LoginDescriptor(CalendarItem info)
            {
                return PublishFailureField(info);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal int PatchDescriptor(CalendarItem ident)
            {
                return AddFailureField(ident);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal int VisitDescriptor(CalendarItem init)
            {
                return InsertFailureField(init);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<SpouseRelationship> ValidateDescriptor(Person i)
            {
                return i.SpouseRelationships;
            }

            /// <summary>
            /// Pairs a person with one of their spouse relationships, so later steps can filter,
            /// sort and project each relationship.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FacadePredicateLicense<Person, SpouseRelationship> ChangeDescriptor(
                Person value,
                SpouseRelationship ord)
            {
                return new FacadePredicateLicense<Person, SpouseRelationship>(value, ord);

            }

            /// <summary>
            /// Filter step that keeps only relationships which PrivacyVisibility reports as
            /// visible.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool StartDescriptor(FacadePredicateLicense<Person, SpouseRelationship> instance)
                => PrivacyVisibility.IsRelationshipVisible(instance.StopInitializer());

            /// <summary>
            /// Sort key taken from the primary marriage's first date. An undated marriage maps to
            /// double.MaxValue, so keys such as 2.0 and null order as 2.0 then MaxValue, putting
            /// undated marriages last. PrimaryMarriage and FactDate are not null-checked.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double QueryDescriptor(FacadePredicateLicense<Person, SpouseRelationship> item)
                => item.StopInitializer().PrimaryMarriage.FactDate.DisplayDate.FirstDate ?? double.MaxValue;

            /// <summary>
            /// Carries the same person and relationship forward into a SetterSystem pair.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SetterSystem<Person, SpouseRelationship> ConcatDescriptor(FacadePredicateLicense<Person, SpouseRelationship> ident)
               => new SetterSystem<Person, SpouseRelationship>(ident.person, ident.StopInitializer());

            /// <summary>
            /// Sort key for tasks, boxed as object. A task with no StartDate maps to
            /// DateTime.MaxValue, so it comes after every dated task in an ascending sort.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object InvokeDescriptor(Task setup)
            {
                DateTime? startDate = setup.StartDate;

                return startDate ?? DateTime.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object WriteDescriptor(Task res)
            {
                return CalcFailureField(res);

            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object EnableDescriptor(Task task)
            {
                return OrderFailureField(task);

            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object RateDescriptor(Task setup)
            {
                return CancelFailureField(setup);

            }

            /// <summary>
            /// True when EnableFailureField accepts the CloneFailureField value, or when
            /// OrderFailureField gives a non-zero result for the task. || skips the
            /// OrderFailureField call when the first test is already true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MapDescriptor(Task config) => EnableFailureField(CloneFailureField()) || (OrderFailureField(config) != 0);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ForgotDescriptor(PackagedFile file) =>
              PrivacyVisibility.IsFileVisible(file, false);

            /// <summary>
            /// The as cast turns any non-string result into null. "Description" is passed as a
            /// fixed middle argument.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string CloneDescriptor(string item, string map)
            {
                return RestartFailureField(item, "Description", map) as string;

            }

            /// <summary>
            /// Inverts the MoveFailureField result for the value that AwakeFailureField returns.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool DisableDescriptor(ContextEvent value)
                => !MoveFailureField(AwakeFailureField(value));

            /// <summary>
            /// Male test on the looked-up gender. ComputeDescriptor below tests for female, so a
            /// person with any other Gender value passes neither test.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CountDescriptor(Person asset)
                => DestroyFailureField(ListFailureField(asset)) == Gender.Male;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ComputeDescriptor(Person info)
                => DestroyFailureField(ListFailureField(info)) == Gender.Female;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool RevertDescriptor(Person param)
                => ConcatFailureField(param);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> OrderRole(Person instance) => instance.AllIndividualFacts;

            /// <summary>
            /// Pairs a person with one of their individual facts for the filtering and projection
            /// steps that follow.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal BroadcasterPrototypeFilter<Person, Fact> SetupRole(Person asset, Fact attr)
                => new BroadcasterPrototypeFilter<Person, Fact>(asset, attr);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SetRole(BroadcasterPrototypeFilter<Person, Fact> first) => !first.f.IsAttribute;

            /// <summary>
            /// Keeps only facts whose display date falls within a single decade of the current
            /// calendar, so RunRole can assign each fact one decade.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InitRole(BroadcasterPrototypeFilter<Person, Fact> setup) => !CalendarDateHelpers.HasNoSingleDecade(CalendarDateFormatter.CurrentCalendarDescriptor, setup.f.FactDate.DisplayDate);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal MessageSchemaConfig<BroadcasterPrototypeFilter<Person, Fact>, CustomDate> AwakeRole(BroadcasterPrototypeFilter<Person, Fact> res)
                => new MessageSchemaConfig<BroadcasterPrototypeFilter<Person, Fact>, CustomDate>(res, res.f.FactDate.DisplayDate);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ReportDataItem RunRole(MessageSchemaConfig<BroadcasterPrototypeFilter<Person, Fact>, CustomDate> init)
            {
                // FixedDate reads FirstDate.Value, so a fact date without a first date throws
                // here. Decade is recomputed from the fact's own FactDate.DisplayDate, which is
                // the same source as the paired date.
                return new ReportDataItem
                {
                    FixedDate = init.ChangeInitializer().FirstDate.Value,
                    Decade = CalendarDateHelpers.Decade(CalendarDateFormatter.CurrentCalendarDescriptor, init.VisitInitializer().f.FactDate.DisplayDate),
                    Date = init.ChangeInitializer(),
                    Person = init.VisitInitializer().p,
                    Description = init.VisitInitializer().f.LocalizedTag,
                    Place = init.VisitInitializer().f.PlaceDetails.Description
                };

            }

            /// <summary>
            /// ReflectRole and PostRole below both return FixedDate, for use as sort keys.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double ReflectRole(ReportDataItem task)
                => task.FixedDate;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double PostRole(ReportDataItem ident)
                => ident.FixedDate;

            /// <summary>
            /// The decade tuple serves as the group key. The item is copied to a local and its
            /// Decade returned unchanged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Tuple<int, int?, int> PopRole(ReportDataItem init)
            {
                ReportDataItem item = init;
                return item.Decade;

            }

            /// <summary>
            /// Identity projection that passes each decade group through unchanged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IGrouping<Tuple<int, int?, int>, ReportDataItem> CalcRole(IGrouping<Tuple<int, int?, int>, ReportDataItem> setup) => setup;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ResolveRole(Person first)
               => ConcatFailureField(first);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> ConnectRole(Person item) => item.AllIndividualFacts;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Mapping<Person, Fact> RestartRole(Person def, Fact col)
                => new Mapping<Person, Fact>(def, col);

            /// <summary>
            /// Builds a fact row without the decade step, so any dated or undated fact can pass
            /// through here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ReportDataItem AddRole(Mapping<Person, Fact> spec)
            {
                ReportDataItem item = new ReportDataItem();
                item.Place = spec.RemoveSystem().PlaceDetails.Description;
                item.Person = spec.person;
                item.Description = spec.RemoveSystem().LocalizedTag;
                // An undated fact gets double.MinValue, so it sorts before every dated one in
                // ascending order. QueryDescriptor does the opposite and pushes undated marriages
                // last.
                item.FixedDate = spec.RemoveSystem().FactDate.DisplayDate.FirstDate ?? double.MinValue;
                item.Date = spec.RemoveSystem().FactDate.DisplayDate;

                return item;

            }

            /// <summary>
            /// PrintRole and NewRole box a place group's key and its item count as object. Count
            /// walks the whole group each time it is called.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object PrintRole(IGrouping<string, ReportDataItem> setup) => setup.Key;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object NewRole(IGrouping<string, ReportDataItem> setup) => setup.Count();

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string MoveRole(ReportDataItem v) => v.Place;

            /// <summary>
            /// Returns null when the value from ExcludeFailureField is not a string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string PrepareRole(ReportDataItem ident)
                => ExcludeFailureField(PopFailureField(ident.Person)) as string;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double DefineRole(ReportDataItem param) => param.FixedDate;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object RegisterRole(Person last) => CustomizeFailureField(PopFailureField(last));

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object PublishRole(Person i) => ViewFailureField(PopFailureField(i));

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object ExcludeRole(Person reference)
                => ExcludeFailureField(PopFailureField(reference));

            /// <summary>
            /// Death-date sort key boxed as object. A person with no DeathDate, or whose display
            /// date has no first date, returns double.MaxValue and so sorts after everyone with a
            /// dated death.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object SearchRole(Person config)
            {
                double? firstDate;

                // DeathDate is held as object and cast back to CustomDate before DisplayDate is
                // read.
                object deathDate = config.DeathDate;
                if (deathDate != null)
                    firstDate = ((CustomDate)deathDate).DisplayDate.FirstDate;
                else
                    firstDate = null;

                // GetValueOrDefault is reached only when firstDate has a value, so it returns that
                // value, not zero.
                if (firstDate == null)

                    return double.MaxValue;
                else
                    return firstDate.GetValueOrDefault();

            }
        }
    }
}
