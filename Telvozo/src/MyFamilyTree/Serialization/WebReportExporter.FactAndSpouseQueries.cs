namespace MyFamilyTree.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telvozo.MyFamilyTree;

    /// <summary>
    ///     WebReportExporter class.
    /// </summary>
    internal partial class WebReportExporter
    {
        /// <summary>
        ///     Page related event
        /// </summary>
        private sealed partial class PageEvent
        {
            /// <summary>
            ///     Computes tests.
            /// </summary>
            /// <param name="reference">The reference.</param>
            /// <param name="connection">The connection.</param>
            /// <returns>A <see cref="string" /> instance.</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string ComputeTests(string reference, string connection)
            {
                return ((string)(VisitFailureField((CreateFailureField(40694)), reference, connection)));
            }

            /// <summary>
            ///     Reverts tests.
            /// </summary>
            /// <param name="item">The item.</param>
            /// <returns>A <see cref="object" /> instance.</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal object RevertTests(Person item)
            {
                return ViewFailureField((PopFailureField(item)));
            }

            /// <summary>
            ///     Orders the exception.
            /// </summary>
            /// <param name="first">
            ///     The first.
            /// </param>
            /// <returns>
            ///     A <see cref="ParentChildModifier" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal ParentChildModifier OrderException(ParentRelationship first)
            {
                return GetFailureField(first);
            }

            /// <summary>
            ///     Setups the exception.
            /// </summary>
            /// <param name="def">
            ///     The definition.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool SetupException(Person def)
            {
                // This is the inverse of MoveFailureField applied to the same value that
                // RevertTests and SetException return.
                return !MoveFailureField((ViewFailureField((PopFailureField(def)))));
            }

            /// <summary>
            ///     Sets the exception.
            /// </summary>
            /// <param name="setup">
            ///     The setup.
            /// </param>
            /// <returns>
            ///     A <see cref="string" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string SetException(Person setup)
            {
                return ((string)(ViewFailureField((PopFailureField(setup)))));
            }

            /// <summary>
            ///     Initializes the exception.
            /// </summary>
            /// <param name="param">
            ///     The parameters.
            /// </param>
            /// <returns>
            ///     A <see cref="IEnumerable{Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> InitException(Person param)
            {
                return param.AllIndividualFacts;
            }

            /// <summary>
            ///     Awakes the exception.
            /// </summary>
            /// <param name="asset">
            ///     The asset.
            /// </param>
            /// <param name="ord">
            ///     The ord.
            /// </param>
            /// <returns>
            ///     A <see cref="MyFamilyTree.Filter.BroadcasterPrototypeFilter{Person, Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact> AwakeException(Person asset, Fact ord)
            {
                return new MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact>(asset, ord);
            }

            /// <summary>
            ///     Runs the exception.
            /// </summary>
            /// <param name="info">
            ///     The info.
            /// </param>
            /// <returns>
            ///     A <see cref="IEnumerable{Citation}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> RunException(MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact> info)
            {
                // This returns one entry per citation on the fact. A fact with several citations
                // therefore produces several report items.
                return info.f.Citations.Citations;
            }

            /// <summary>
            ///     Reflects the exception.
            /// </summary>
            /// <param name="v">
            ///     The v.
            /// </param>
            /// <param name="counter">
            ///     The counter.
            /// </param>
            /// <returns>
            ///     A <see cref="MyFamilyTree.Properties.ResolverPrototypeProperty" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal MyFamilyTree.Properties.ResolverPrototypeProperty<MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact>, Citation> ReflectException(MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact> v, Citation counter)
            {
                return new MyFamilyTree.Properties.ResolverPrototypeProperty<MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact>, Citation>(v, counter);
            }

            /// <summary>
            ///     Posts the exception.
            /// </summary>
            /// <param name="def">
            ///     The definition.
            /// </param>
            /// <returns>
            ///     A <see cref="ReportDataItem" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal ReportDataItem PostException(
                MyFamilyTree.Properties.ResolverPrototypeProperty<MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact>, Citation> def)
            {
                // ChangeField is called twice, once for the person and once for the fact tag. Both
                // must refer to the same pair for a report line to match its person.
                return new ReportDataItem
                           {
                               Person = def.ChangeField().p, 
                               Description = def.ChangeField().f.LocalizedTag
                           };
            }

            /// <summary>
            ///     Pops the exception.
            /// </summary>
            /// <param name="config">
            ///     The configuration.
            /// </param>
            /// <returns>
            ///     A <see cref="MyFamilyTree.Properties.TokenizerSystem{Person, int?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal MyFamilyTree.Properties.TokenizerSystem<Person, int?> PopException(Person config)
            {
                // The pair holds the person together with an age from AgeAtLastMarriage.
                // ConnectException builds the same kind of pair with AgeAtFirstMarriage, and those
                // results go to the maximum-age and minimum-age checks.
                return new MyFamilyTree.Properties.TokenizerSystem<Person, int?>(config, Telvozo.Shared.AgeCalculations.AgeAtLastMarriage(config));
            }

            /// <summary>
            ///     Calcs the exception.
            /// </summary>
            /// <param name="task">
            ///     The task.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CalcException(MyFamilyTree.Properties.TokenizerSystem<Person, int?> task)
            {
                if (task.age.HasValue)
                {
                    // This limit is inclusive, so an age equal to Reports_MaxMarriageAge is
                    // reported. For example, with a setting of 60, an age of 60 is reported. An
                    // unknown age never matches, which keeps people without dates out of the
                    // report.
                    return (task.age.Value >= Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_MaxMarriageAge);
                }

                return false;
            }

            /// <summary>
            ///     Resolves the exception.
            /// </summary>
            /// <param name="i">
            ///     The i.
            /// </param>
            /// <returns>
            ///     A <see cref="Person" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person ResolveException(MyFamilyTree.Properties.TokenizerSystem<Person, int?> i)
            {
                return i.p;
            }

            /// <summary>
            ///     Connects the exception.
            /// </summary>
            /// <param name="last">
            ///     The last.
            /// </param>
            /// <returns>
            ///     A <see cref="MyFamilyTree.Properties.TokenizerSystem{Person, int?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal MyFamilyTree.Properties.TokenizerSystem<Person, int?> ConnectException(Person last)
            {
                return new MyFamilyTree.Properties.TokenizerSystem<Person, int?>(
                    last, Telvozo.Shared.AgeCalculations.AgeAtFirstMarriage(last));
            }

            /// <summary>
            ///     Restarts the exception.
            /// </summary>
            /// <param name="param">
            ///     The parameters.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RestartException(MyFamilyTree.Properties.TokenizerSystem<Person, int?> param)
            {
                if (param.age.HasValue)
                {
                    // This limit is exclusive, the opposite of the maximum check. With a setting
                    // of 16, an age of 15 is reported and an age of 16 is not. An unknown age
                    // returns false.
                    return (param.age.Value < Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_MinMarriageAge);
                }

                return false;
            }

            /// <summary>
            ///     Adds the exception.
            /// </summary>
            /// <param name="entry">
            ///     The entry.
            /// </param>
            /// <returns>
            ///     A <see cref="Person" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person AddException(MyFamilyTree.Properties.TokenizerSystem<Person, int?> entry)
            {
                return entry.p;
            }

            /// <summary>
            ///     Prints the exception.
            /// </summary>
            /// <param name="config">
            ///     The configuration.
            /// </param>
            /// <returns>
            ///     A <see cref="IEnumerable{Person}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Person> PrintException(Person config)
            {
                return config.Spouses;
            }

            /// <summary>
            ///     News the exception.
            /// </summary>
            /// <param name="task">
            ///     The task.
            /// </param>
            /// <param name="token">
            ///     The token.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Stubs.AuthenticationPublisherStub{Person, Person}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Stubs.AuthenticationPublisherStub<Person, Person> NewException(Person task, Person token)
            {
                return new Telvozo.Stubs.AuthenticationPublisherStub<Person, Person>(task, token);
            }

            /// <summary>
            ///     Moves the exception.
            /// </summary>
            /// <param name="first">
            ///     The first.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MoveException(
                MyFamilyTree.Messages.ComparatorErrorMessage<Telvozo.Stubs.AuthenticationPublisherStub<Person, Person>, Age> first)
            {
                // NewPublisher is checked for null before its Years is read, so a spouse pair with
                // no computed age gap is never reported. The limit is exclusive: with a setting of
                // 20, a gap of 21 years is reported and a gap of exactly 20 is not.
                return (((first.NewPublisher() != null) && (first.NewPublisher().Years > Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_MaxSpouseAgeDifference)));
            }

            /// <summary>
            ///     Prepares the exception.
            /// </summary>
            /// <param name="info">
            ///     The information.
            /// </param>
            /// <returns>
            ///     A <see cref="Person" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person PrepareException(
                MyFamilyTree.Messages.ComparatorErrorMessage<Telvozo.Stubs.AuthenticationPublisherStub<Person, Person>, Age> info)
            {
                return info.AddPublisher().Interceptor;
            }

            /// <summary>
            ///     Defines the exception.
            /// </summary>
            /// <param name="ident">The ident.</param>
            /// <returns>A <see cref="bool" /> instance.</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool DefineException(Person ident)
            {
                // This reports people whose natural parent count is more than two. A count of
                // exactly two passes, and RegisterException handles a count of one. A count of
                // zero is left to CreateException.
                return PostFailureField((ident.NaturalParents)) > 2;
            }

            /// <summary>
            ///     Registers the exception.
            /// </summary>
            /// <param name="param">
            ///     The parameters.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RegisterException(Person param)
            {
                // Only a count of exactly one is reported here. Zero parents is covered separately
                // by CreateException, so those people are not reported twice.
                return PostFailureField((param.NaturalParents)) == 1;
            }

            /// <summary>
            ///     Publishes the exception.
            /// </summary>
            /// <param name="param">
            ///     The parameters.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Mocks.DatedPerson{Person, double?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.DatedPerson<Person, double?> PublishException(Person param)
            {
                // The birth date is read with GetMinFixedDate, and the fact dates compared against it
                // are read with GetMaxFixedDate in GetException. A missing birth date gives a null
                // value, which ExcludeException then filters out.
                return
                    new Telvozo.Mocks.DatedPerson<Person, double?>(
                        param, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(param.BirthDate?.DisplayDate));
            }

            /// <summary>
            ///     Excludes the exception.
            /// </summary>
            /// <param name="config">
            ///     The configuration.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ExcludeException(Telvozo.Mocks.DatedPerson<Person, double?> config)
            {
                // People with no usable birth value are dropped at this point. Later steps can
                // therefore read the stored value without checking whether it is there.
                return config.DefinePublisher().HasValue;
            }

            /// <summary>
            ///     Searches the exception.
            /// </summary>
            /// <param name="asset">
            ///     The asset.
            /// </param>
            /// <returns>
            ///     A <see cref="IEnumerable{Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> SearchException(Telvozo.Mocks.DatedPerson<Person, double?> asset)
            {
                return asset.p.AllIndividualFacts;
            }

            /// <summary>
            ///     Sorts the exception.
            /// </summary>
            /// <param name="init">
            ///     The initialize.
            /// </param>
            /// <param name="b">
            ///     The b.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Dispatcher.ProccesorOrderDispatcher{Telvozo.Mocks.DatedPerson{Person, System.Nullable{double}}, Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> SortException(
                Telvozo.Mocks.DatedPerson<Person, double?> init, Fact b)
            {
                return
                    new Telvozo.Dispatcher.ProccesorOrderDispatcher
                        <Telvozo.Mocks.DatedPerson<Person, double?>, Fact>(init, b);
            }

            /// <summary>
            ///     Manages the exception.
            /// </summary>
            /// <param name="instance">
            ///     The instance.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ManageException(
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> instance)
            {
                // One tag is excluded before the birth-date comparison, so facts with that tag are
                // never checked against the birth date.
                return (instance.SearchPublisher().Tag != Workers.CustomerCustomer.DeleteGenericInitializer(45636));
            }

            /// <summary>
            ///     Gets the exception.
            /// </summary>
            /// <param name="init">
            ///     The initialize.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Services.MethodStubService{Telvozo.Dispatcher.ProccesorOrderDispatcher{Telvozo.Mocks.DatedPerson{Person, double?}, Fact}, double?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Services.MethodStubService<
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> GetException(
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> init)
            {
                return
                    new Telvozo.Services.MethodStubService
                        <Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, 
                            double?>(
                        init, Telvozo.Watchers.CalendarDateHelpers.GetMaxFixedDate(init.SearchPublisher()?.FactDate?.DisplayDate));
            }

            /// <summary>
            ///     customizes the exception.
            /// </summary>
            /// <param name="v">
            ///     The v.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CustomizeException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> v)
            {
                // The first read only serves as a presence check, so a fact with no usable date is
                // never compared. The value is read again inside the branch, so CustomizePublisher
                // must give the same result on each call.
                double? a = v.CustomizePublisher();
                if (a.HasValue)
                {
                    a = v.CustomizePublisher();
                    double? b = v.ManagePublisher().PublishPublisher().DefinePublisher();
                    // Both values must be present for a match, because GetValueOrDefault turns a
                    // missing value into 0 and 0 could otherwise win the comparison. The left
                    // value comes from the fact's date and the right value from the value stored
                    // with the person. For example, a fact value of 1880.5 against a person value
                    // of 1885.0 returns true, but a fact value of 1880.5 against a missing person
                    // value returns false.
                    return (((a.GetValueOrDefault() < b.GetValueOrDefault()) && (a.HasValue && b.HasValue)));
                }

                return false;
            }

            /// <summary>
            ///     Verifies the exception.
            /// </summary>
            /// <param name="spec">
            ///     The specified.
            /// </param>
            /// <returns>
            ///     A <see cref="Person" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person VerifyException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> spec)
            {
                return spec.ManagePublisher().PublishPublisher().p;
            }

            /// <summary>
            ///     Flushes the exception.
            /// </summary>
            /// <param name="value">
            ///     The value.
            /// </param>
            /// <returns>
            ///     A <see cref="Fact" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Fact FlushException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> value)
            {
                return value.ManagePublisher().SearchPublisher();
            }

            /// <summary>
            ///     Fills the exception.
            /// </summary>
            /// <param name="info">
            ///     The information.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Mocks.PersonFactsPair{Person, List{Fact}}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.PersonFactsPair<Person, List<Fact>> FillException(IGrouping<Person, Fact> info)
            {
                // The grouped facts are copied into a list, so each person appears once along with
                // all of that person's facts.
                return new Telvozo.Mocks.PersonFactsPair<Person, List<Fact>>(info.Key, info.ToList());
            }

            /// <summary>
            ///     Removes the exception.
            /// </summary>
            /// <param name="spec">
            ///     The specified.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Mocks.DatedPerson{Person, double?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.DatedPerson<Person, double?> RemoveException(Person spec)
            {
                // The death date here uses GetMaxFixedDate, while CallException reads it with
                // GetMinFixedDate. The two date checks therefore read the death date through different
                // calls.
                return
                    new Telvozo.Mocks.DatedPerson<Person, double?>(
                        spec, Telvozo.Watchers.CalendarDateHelpers.GetMaxFixedDate(spec.DeathDate?.DisplayDate));
            }

            /// <summary>
            ///     Cancels the exception.
            /// </summary>
            /// <param name="param">
            ///     The parameters.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CancelException(Telvozo.Mocks.DatedPerson<Person, double?> param)
            {
                // People with no usable death value are dropped before their facts are compared.
                return param.DefinePublisher().HasValue;
            }

            /// <summary>
            ///     Calculates the exception.
            /// </summary>
            /// <param name="setup">
            ///     The setup.
            /// </param>
            /// <returns>
            ///     A <see cref="IEnumerable{Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> CalculateException(Telvozo.Mocks.DatedPerson<Person, double?> setup)
            {
                return setup.p.AllIndividualFacts;
            }

            /// <summary>
            ///     Collects the exception.
            /// </summary>
            /// <param name="last">
            ///     The last.
            /// </param>
            /// <param name="cfg">
            ///     The CFG.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Dispatcher.ProccesorOrderDispatcher{Telvozo.Mocks.DatedPerson{Person, System.Nullable{double}}, Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> CollectException(
                Telvozo.Mocks.DatedPerson<Person, double?> last, Fact cfg)
            {
                return
                    new Telvozo.Dispatcher.ProccesorOrderDispatcher
                        <Telvozo.Mocks.DatedPerson<Person, double?>, Fact>(last, cfg);
            }

            /// <summary>
            ///     Reads the exception.
            /// </summary>
            /// <param name="entry">
            ///     The entry.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ReadException(
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> entry)
            {
                // A fact is kept only when it is a living fact and its tag differs from the
                // excluded tag. In TestException the same test is inverted to select non-living
                // facts, so each fact can fall into at most one of those two paths.
                return entry.SearchPublisher().IsLivingFact && entry.SearchPublisher().Tag != Workers.CustomerCustomer.DeleteGenericInitializer(58720);
            }

            /// <summary>
            ///     Instantiates the exception.
            /// </summary>
            /// <param name="instance">
            ///     The instance.
            /// </param>
            /// <returns>
            ///     A <see cref="MethodStubService{ProccesorOrderDispatcher{DatedPerson{Person, double?}, Fact}, double?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Services.MethodStubService<
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> InstantiateException(
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> instance)
            {
                return
                    new Telvozo.Services.MethodStubService
                        <Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, 
                            double?>(
                        instance, 
                        Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(instance.SearchPublisher()?.FactDate?.DisplayDate));
            }

            /// <summary>
            ///     Interrupts the exception.
            /// </summary>
            /// <param name="entry">
            ///     The entry.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool InterruptException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> entry)
            {
                // A missing fact value ends the check here with false. No person is reported for
                // an undated fact.
                double? a = entry.CustomizePublisher();
                if (a.HasValue)
                {
                    a = entry.CustomizePublisher();
                    double? b = entry.ManagePublisher().PublishPublisher().DefinePublisher();
                    // This is the mirror of the check in CustomizeException. It returns true only
                    // when both values are present and the fact's value is greater than the
                    // person's stored value. For example, a fact value of 1902.0 against a person
                    // value of 1900.25 returns true. When the person's value is missing it returns
                    // false, even though the substituted default of 0 would compare as smaller.
                    return (((a.GetValueOrDefault() > b.GetValueOrDefault()) && (a.HasValue && b.HasValue)));
                }

                return false;
            }

            /// <summary>
            ///     Checks the exception.
            /// </summary>
            /// <param name="spec">
            ///     The specified.
            /// </param>
            /// <returns>
            ///     A <see cref="Person" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person CheckException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> spec)
            {
                return spec.ManagePublisher().PublishPublisher().p;
            }

            /// <summary>
            ///     Includes the exception.
            /// </summary>
            /// <param name="task">
            ///     The task.
            /// </param>
            /// <returns>
            ///     A <see cref="Fact" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Fact IncludeException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> task)
            {
                return task.ManagePublisher().SearchPublisher();
            }

            /// <summary>
            ///     Updates the exception.
            /// </summary>
            /// <param name="value">
            ///     The value.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Mocks.PersonFactsPair{Person, List{Fact}}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.PersonFactsPair<Person, List<Fact>> UpdateException(IGrouping<Person, Fact> value)
            {
                return new Telvozo.Mocks.PersonFactsPair<Person, List<Fact>>(value.Key, value.ToList());
            }

            /// <summary>
            ///     Calls the exception.
            /// </summary>
            /// <param name="asset">
            ///     The asset.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Mocks.DatedPerson{Person, double?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.DatedPerson<Person, double?> CallException(Person asset)
            {
                // This uses GetMinFixedDate on the death date, pairing with the GetMaxFixedDate reading
                // of the fact date in ListException.
                return
                    new Telvozo.Mocks.DatedPerson<Person, double?>(
                        asset, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(asset.DeathDate?.DisplayDate));
            }

            /// <summary>
            ///     Pushes the exception.
            /// </summary>
            /// <param name="info">
            ///     The information.
            /// </param>
            /// <returns>
            ///     A <see cref="IEnumerable{Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> PushException(Telvozo.Mocks.DatedPerson<Person, double?> info)
            {
                return info.p.AllIndividualFacts;
            }

            /// <summary>
            ///     Inserts the exception.
            /// </summary>
            /// <param name="reference">
            ///     The reference.
            /// </param>
            /// <param name="pred">
            ///     The pred.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Dispatcher.ProccesorOrderDispatcher{Telvozo.Mocks.DatedPerson{Person, System.Nullable{double}}, Fact}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> InsertException(
                Telvozo.Mocks.DatedPerson<Person, double?> reference, Fact pred)
            {
                return
                    new Telvozo.Dispatcher.ProccesorOrderDispatcher
                        <Telvozo.Mocks.DatedPerson<Person, double?>, Fact>(reference, pred);
            }

            /// <summary>
            ///     Tests the exception.
            /// </summary>
            /// <param name="first">
            ///     The first.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool TestException(
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> first)
            {
                // Only facts that are not living facts are kept here, with one tag excluded. These
                // facts are then compared with the person's death-date value.
                return first.SearchPublisher().Tag != Workers.CustomerCustomer.DeleteGenericInitializer(45648) && !first.SearchPublisher().IsLivingFact;
            }

            /// <summary>
            ///     Lists the exception.
            /// </summary>
            /// <param name="spec">
            ///     The specified.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Services.MethodStubService{ProccesorOrderDispatcher{DatedPerson{Person, double?}, Fact}, double?}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Services.MethodStubService<
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> ListException(
                Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact> spec)
            {
                return
                    new Telvozo.Services.MethodStubService
                        <Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, 
                            double?>(
                        spec, Telvozo.Watchers.CalendarDateHelpers.GetMaxFixedDate(spec.SearchPublisher()?.FactDate?.DisplayDate));
            }

            /// <summary>
            ///     Deletes the exception.
            /// </summary>
            /// <param name="v">
            ///     The v.
            /// </param>
            /// <returns>
            ///     A <see cref="bool" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool DeleteException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> v)
            {
                // Facts without a usable date are skipped in the same way as in the other date
                // checks.
                double? a = v.CustomizePublisher();
                if (a.HasValue)
                {
                    a = v.CustomizePublisher();
                    double? b = v.ManagePublisher().PublishPublisher().DefinePublisher();
                    // This uses the same less-than rule as CustomizeException, and both values
                    // must be present. The fact's value goes through GetMaxFixedDate, while the
                    // person's value was built from the death date by GetMinFixedDate in
                    // CallException. Swapping either call changes which side of each date is
                    // compared.
                    return (((a.GetValueOrDefault() < b.GetValueOrDefault()) && (a.HasValue && b.HasValue)));
                }

                return false;
            }

            /// <summary>
            ///     Finds the exception.
            /// </summary>
            /// <param name="spec">
            ///     The specified.
            /// </param>
            /// <returns>
            ///     A <see cref="Person" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person FindException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> spec)
            {
                return spec.ManagePublisher().PublishPublisher().p;
            }

            /// <summary>
            ///     Compares the exception.
            /// </summary>
            /// <param name="item">
            ///     The item.
            /// </param>
            /// <returns>
            ///     A <see cref="Fact" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Fact CompareException(
                Telvozo.Services.MethodStubService<
                    Telvozo.Dispatcher.ProccesorOrderDispatcher<Telvozo.Mocks.DatedPerson<Person, double?>, Fact>, double?> item)
            {
                return item.ManagePublisher().SearchPublisher();
            }

            /// <summary>
            ///     Logouts the exception.
            /// </summary>
            /// <param name="setup">
            ///     The setup.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Mocks.PersonFactsPair{Person, List{Fact}}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.PersonFactsPair<Person, List<Fact>> LogoutException(IGrouping<Person, Fact> setup)
            {
                return new Telvozo.Mocks.PersonFactsPair<Person, List<Fact>>(setup.Key, setup.ToList());
            }

            /// <summary>
            ///     Creates the exception.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>A <see cref="bool" /> instance.</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CreateException(Person value)
            {
                // This is true when the person has no natural parents at all. It is the empty case
                // that the parent-count checks above leave out.
                return !value.NaturalParents.Any();
            }

            /// <summary>
            ///     Destroys the exception.
            /// </summary>
            /// <param name="init">
            ///     The initialize.
            /// </param>
            /// <returns>
            ///     A <see cref="IEnumerable{Person}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Person> DestroyException(Person init)
            {
                return init.NaturalChildren;
            }

            /// <summary>
            ///     Views the exception.
            /// </summary>
            /// <param name="setup">
            ///     The setup.
            /// </param>
            /// <param name="connection">
            ///     The connection.
            /// </param>
            /// <returns>
            ///     A <see cref="Telvozo.Mocks.ParentAndChildPair{Person, Person}" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.ParentAndChildPair<Person, Person> ViewException(Person setup, Person connection)
            {
                return new Telvozo.Mocks.ParentAndChildPair<Person, Person>(setup, connection);
            }

            /// <summary>
            ///     Assets the exception.
            /// </summary>
            /// <param name="def">
            ///     The definition.
            /// </param>
            /// <returns>
            ///     A <see cref="string" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string AssetException(Telvozo.Mocks.ParentAndChildPair<Person, Person> def)
            {
                // The child's first-name sound code is the value used to compare the children of
                // the same parent.
                return def.c.PrimaryName.FirstNameSoundexCode;
            }

            /// <summary>
            ///     Selects the exception.
            /// </summary>
            /// <param name="config">
            ///     The configuration.
            /// </param>
            /// <returns>
            ///     A <see cref="Person" /> instance.
            /// </returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person SelectException(Telvozo.Mocks.ParentAndChildPair<Person, Person> config)
            {
                return config.p;
            }
        }
    }
}
