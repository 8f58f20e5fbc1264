/*
 * Supplies small predicates and projections over Person objects for marriage statistics: gender
 * tests, spouse counts, pairings of a person with each spouse relationship, primary-marriage
 * display dates, ages at first marriage and first-marriage tuples. The helpers come in
 * near-identical groups, usually one Male and one Female variant. Within a group, one helper wraps
 * a person with a derived value, a filter tests that value for null or HasValue, and later helpers
 * read it back without checking, so the filter has to run first. Three helpers store a number in a
 * new holder object and return the last element of a shared integer sequence that the holder's
 * test accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;



using MyFamilyTree.Messages;
using MyFamilyTree.Licensing;
using MyFamilyTree.Exceptions;

namespace Telvozo.Stubs
{
  partial class MarriageStatistics : Telvozo.MyFamilyTree.PropertyChangedBase
  {
    sealed partial class PolicySchemaDeSerializer {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public PolicySchemaDeSerializer()
      {
        // Both calls run inside the constructor in this order, so OrderFailureValue receives this
        // instance only after CalcFailureValue has returned.
        CalcFailureValue();
        OrderFailureValue(this);
      }

      /// <summary>
      /// Accepts a person exactly when CancelFailureValue returns true; PatchObject has the same
      /// body.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool SelectObject(Telvozo.MyFamilyTree.Person v) { return CancelFailureValue(v); }

      /// <summary>
      /// Male test: the person goes through CloneFailureValue, that result goes through
      /// EnableFailureValue, and the outcome is compared with Gender.Male; VisitObject runs the
      /// same chain against Gender.Female.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool StopObject(Telvozo.MyFamilyTree.Person first) { return EnableFailureValue(CloneFailureValue(first)) == Telvozo.MyFamilyTree.Gender.Male; }

      /// <summary>
      /// True only when RestartFailureValue gives a figure above zero for NonPrivateSpouses, so
      /// zero or a negative figure gives false; LoginObject returns that same figure without the
      /// comparison.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool ResetObject(Telvozo.MyFamilyTree.Person res) { return RestartFailureValue(res.NonPrivateSpouses) > 0; }

      /// <summary>
      /// Returns the figure that ResetObject compares with zero; for example, if
      /// RestartFailureValue yields 3 here, ResetObject gives true and this gives 3.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int LoginObject(Telvozo.MyFamilyTree.Person spec) { return RestartFailureValue(spec.NonPrivateSpouses); }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool PatchObject(Telvozo.MyFamilyTree.Person param) { return CancelFailureValue(param); }

      /// <summary>
      /// Female counterpart of StopObject, built from the same CloneFailureValue and
      /// EnableFailureValue chain.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool VisitObject(Telvozo.MyFamilyTree.Person info) { return EnableFailureValue(CloneFailureValue(info)) == Telvozo.MyFamilyTree.Gender.Female; }

      /// <summary>
      /// Same body as ResetObject, and ChangeObject mirrors LoginObject, so the Female group
      /// applies the same spouse-count rule as the Male one.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool ValidateObject(Telvozo.MyFamilyTree.Person init) { return RestartFailureValue(init.NonPrivateSpouses) > 0; }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int ChangeObject(Telvozo.MyFamilyTree.Person task) { return RestartFailureValue(task.NonPrivateSpouses); }

      /// <summary>
      /// Returns SpouseRelationships as is, with no filtering, so relationships without a usable
      /// marriage date still reach ConcatObject.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IEnumerable<Telvozo.MyFamilyTree.SpouseRelationship> StartObject(Telvozo.MyFamilyTree.Person ident) { return ident.SpouseRelationships; }

      /// <summary>
      /// Pairs the owning person, passed first, with one of that person's spouse relationships;
      /// ConcatObject later reaches the relationship's data through CalcCode on this pair.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> QueryObject(Telvozo.MyFamilyTree.Person info, Telvozo.MyFamilyTree.SpouseRelationship counter)
      { return new Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>(info, counter); }

      /// <summary>
      /// Attaches a date to the pair by reading CalcCode().PrimaryMarriage.FactDate.DisplayDate in
      /// one chain, with no null checks between the steps, so each step must be present for every
      /// relationship passed in.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate> ConcatObject(Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> first)
      { return new Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>(first, first.CalcCode().PrimaryMarriage.FactDate.DisplayDate); }

      /// <summary>
      /// Keeps only entries whose MoveCode result, a Tuple&lt;int, int?, int&gt;, is non-null;
      /// WriteObject, EnableObject and RateObject call MoveCode again and use the tuple directly,
      /// so this test must come first.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool InvokeObject(Telvozo.States.PublisherCodeState<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> item) { return item.MoveCode() != null; }

      /// <summary>
      /// Item1 of the MoveCode tuple; a null tuple raises NullReferenceException here, which
      /// InvokeObject's test rules out when it runs first.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int WriteObject(Telvozo.States.PublisherCodeState<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> reference) { return reference.MoveCode().Item1; }

      /// <summary>
      /// Item3 of the same tuple; the nullable Item2 is read by neither this accessor nor
      /// WriteObject.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int EnableObject(Telvozo.States.PublisherCodeState<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> item) { return item.MoveCode().Item3; }

      /// <summary>
      /// Builds the result pair from the relationship, recovered through PrintCode, then
      /// ConnectCode, then CalcCode, and from the tuple returned by MoveCode; MapObject reads the
      /// tuple back out.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal AlgoPublisherStub<Telvozo.MyFamilyTree.SpouseRelationship, Tuple<int, int?, int>> RateObject(Telvozo.States.PublisherCodeState<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> reference)
      { return new AlgoPublisherStub<Telvozo.MyFamilyTree.SpouseRelationship, Tuple<int, int?, int>>(reference.PrintCode().ConnectCode().CalcCode(), reference.MoveCode()); }

      /// <summary>
      /// Returns the tuple stored in the stub through PublishCode.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Tuple<int, int?, int> MapObject(AlgoPublisherStub<Telvozo.MyFamilyTree.SpouseRelationship, Tuple<int, int?, int>> stub) { return stub.PublishCode(); }

      /// <summary>
      /// Same as StartObject; this group reads the tuple from the decade field instead of from a
      /// method call.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IEnumerable<Telvozo.MyFamilyTree.SpouseRelationship> ForgotObject(Telvozo.MyFamilyTree.Person init) { return init.SpouseRelationships; }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> CloneObject(Telvozo.MyFamilyTree.Person v, Telvozo.MyFamilyTree.SpouseRelationship cfg)
      { return new Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>(v, cfg); }

      /// <summary>
      /// Same date chain as ConcatObject: PrimaryMarriage, FactDate and DisplayDate are read with
      /// no null checks between them.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate> DisableObject(Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> def)
      { return new Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>(def, def.CalcCode().PrimaryMarriage.FactDate.DisplayDate); }

      /// <summary>
      /// Tests the decade field directly; ComputeObject, RevertObject and OrderProc read decade's
      /// items or pass it on without a check, so this test must come first.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool CountObject(PrinterErrorMessage<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> instance) { return instance.decade != null; }

      /// <summary>
      /// Item1 of decade; a null decade throws NullReferenceException here.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int ComputeObject(PrinterErrorMessage<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> spec) { return spec.decade.Item1; }

      /// <summary>
      /// Item3 of decade; the nullable Item2 is skipped here as well.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int RevertObject(PrinterErrorMessage<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> setup) { return setup.decade.Item3; }

      /// <summary>
      /// Recovers the relationship through SearchCode, then ConnectCode, then CalcCode, and pairs
      /// it with the same decade tuple the preceding filter checked.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Mocks.TagAnnotationMock<Telvozo.MyFamilyTree.SpouseRelationship, Tuple<int, int?, int>> OrderProc(PrinterErrorMessage<Telvozo.Listeners.WriterInitializer<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, Tuple<int, int?, int>> v)
      { return new Telvozo.Mocks.TagAnnotationMock<Telvozo.MyFamilyTree.SpouseRelationship, Tuple<int, int?, int>>(v.SearchCode().ConnectCode().CalcCode(), v.decade); }

      /// <summary>
      /// Returns the decade field of the mock as is, so a tuple whose Item2 is null passes through
      /// unchanged.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Tuple<int, int?, int> SetupProc(Telvozo.Mocks.TagAnnotationMock<Telvozo.MyFamilyTree.SpouseRelationship, Tuple<int, int?, int>> asset) { return asset.decade; }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IEnumerable<Telvozo.MyFamilyTree.SpouseRelationship> SetProc(Telvozo.MyFamilyTree.Person first) { return first.SpouseRelationships; }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> InitProc(Telvozo.MyFamilyTree.Person value, Telvozo.MyFamilyTree.SpouseRelationship cfg) { return new Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>(value, cfg); }

      /// <summary>
      /// Same display-date chain as ConcatObject, wrapped in a ManagerPredicateLicense for the
      /// string-valued group that follows.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal ManagerPredicateLicense<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate> AwakeProc(Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship> res)
      { return new ManagerPredicateLicense<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>(res, res.CalcCode().PrimaryMarriage.FactDate.DisplayDate); }

      /// <summary>
      /// Accepts an entry only when CollectCode returns a non-null string; ReflectProc calls
      /// CollectCode again and stores that string.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool RunProc(Telvozo.Mocks.TestAnnotationMock<ManagerPredicateLicense<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, string> v) { return v.CollectCode() != null; }

      /// <summary>
      /// Recovers the relationship through CancelCode, then FlushCode, then CalcCode, and pairs it
      /// with the CollectCode string.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.States.CodeCodeState<Telvozo.MyFamilyTree.SpouseRelationship, string> ReflectProc(Telvozo.Mocks.TestAnnotationMock<ManagerPredicateLicense<Telvozo.Maps.InvocationInitializer<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.SpouseRelationship>, Telvozo.MyFamilyTree.CustomDate>, string> last)
      { return new Telvozo.States.CodeCodeState<Telvozo.MyFamilyTree.SpouseRelationship, string>(last.CancelCode().FlushCode().CalcCode(), last.CollectCode()); }

      /// <summary>
      /// Returns the string held in the state through CheckCode.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal string PostProc(Telvozo.States.CodeCodeState<Telvozo.MyFamilyTree.SpouseRelationship, string> config) { return config.CheckCode(); }

      /// <summary>
      /// Negates AwakeFailureValue, so a string is kept exactly when AwakeFailureValue rejects it;
      /// the string is passed on without a null check.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool PopProc(string item) { return !AwakeFailureValue(item); }

      /// <summary>
      /// Male test with the same chain as StopObject, used by the spouse-count group below.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool CalcProc(Telvozo.MyFamilyTree.Person value) { return EnableFailureValue(CloneFailureValue(value)) == Telvozo.MyFamilyTree.Gender.Male; }

      /// <summary>
      /// Captures Spouses.Count when the wrapper is built; the count is an int value, so spouses
      /// added afterwards do not change the number stored.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Shared.FactoryInitializer<Telvozo.MyFamilyTree.Person, int> ResolveProc(Telvozo.MyFamilyTree.Person asset) { return new Telvozo.Shared.FactoryInitializer<Telvozo.MyFamilyTree.Person, int>(asset, asset.Spouses.Count); }

      /// <summary>
      /// Returns the stored int through CallCode.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int ConnectProc(Telvozo.Shared.FactoryInitializer<Telvozo.MyFamilyTree.Person, int> key) { return key.CallCode(); }

      /// <summary>
      /// Stores the argument in a new holder and returns the last element of errorProxy that the
      /// holder's ResetProc accepts. Last goes through the whole sequence; for example, if
      /// errorProxy yields 10, 20 and 30 and ResetProc accepts only 10 and 20, the result is 20. If
      /// no element is accepted, or the sequence is empty, Last throws InvalidOperationException.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int RestartProc(int start_value) {
        // A new holder is created on every call, so the predicate uses this call's value and
        // separate calls never share an age.
        RegistrySchemaDeSerializer registrySchemaDeSerializer = new RegistrySchemaDeSerializer();
        registrySchemaDeSerializer.age = start_value;
        return ((System.Collections.Generic.IEnumerable<int>)errorProxy).Last(_ => registrySchemaDeSerializer.ResetProc(_));
      }

      /// <summary>
      /// Female counterpart of CalcProc, with the same CloneFailureValue and EnableFailureValue
      /// chain.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool AddProc(Telvozo.MyFamilyTree.Person res) { return EnableFailureValue(CloneFailureValue(res)) == Telvozo.MyFamilyTree.Gender.Female; }

      /// <summary>
      /// Same as ResolveProc: the spouse count is fixed when this wrapper is created.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal Telvozo.Shared.FactoryInitializer<Telvozo.MyFamilyTree.Person, int> PrintProc(Telvozo.MyFamilyTree.Person person) { return new Telvozo.Shared.FactoryInitializer<Telvozo.MyFamilyTree.Person, int>(person, person.Spouses.Count); }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int NewProc(Telvozo.Shared.FactoryInitializer<Telvozo.MyFamilyTree.Person, int> spec) { return spec.CallCode(); }

      /// <summary>
      /// Same shape as RestartProc, except that the holder is an ItemSystemListener and its
      /// PatchProc is the test. The last accepted element of errorProxy is returned, and Last
      /// throws InvalidOperationException when no element is accepted.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int MoveProc(int idxident) {
        ItemSystemListener itemSystemListener = new ItemSystemListener();
        itemSystemListener.age = idxident;
        return ((System.Collections.Generic.IEnumerable<int>)errorProxy).Last(_ => itemSystemListener.PatchProc(_));
      }

      /// <summary>
      /// Male filter for the age-at-first-marriage group that follows.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool PrepareProc(Telvozo.MyFamilyTree.Person item) { return EnableFailureValue(CloneFailureValue(item)) == Telvozo.MyFamilyTree.Gender.Male; }

      /// <summary>
      /// AgeAtFirstMarriage may yield null; RegisterProc and PublishProc read that nullable value.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?> DefineProc(Telvozo.MyFamilyTree.Person item) { return new global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?>(item, Telvozo.Shared.AgeCalculations.AgeAtFirstMarriage(item)); }

      /// <summary>
      /// False when AgeAtFirstMarriage produced no value for this person.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool RegisterProc(global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?> tokenizer) { return tokenizer.age.HasValue; }

      /// <summary>
      /// Returns the nullable age unchanged; RegisterProc is the check that separates persons with
      /// and without a value.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int? PublishProc(global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?> value) { return value.age; }

      /// <summary>
      /// Takes int? so a missing age can still reach RulesDic. The last element of m_ServiceProxy
      /// that ValidateProc accepts is returned, and Last throws InvalidOperationException when none
      /// is accepted.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int ExcludeProc(int? age) {
        RulesDic rulesDic = new RulesDic();
        rulesDic.age = age;
        return ((System.Collections.Generic.IEnumerable<int>)m_ServiceProxy).Last(_ => rulesDic.ValidateProc(_));
      }

      /// <summary>
      /// Female filter for the second age-at-first-marriage group.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool SearchProc(Telvozo.MyFamilyTree.Person task) { return EnableFailureValue(CloneFailureValue(task)) == Telvozo.MyFamilyTree.Gender.Female; }

      /// <summary>
      /// Same as DefineProc: the person is paired with AgeAtFirstMarriage for that person.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?> SortProc(Telvozo.MyFamilyTree.Person v) { return new global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?>(v, Telvozo.Shared.AgeCalculations.AgeAtFirstMarriage(v)); }

      /// <summary>
      /// Same check as RegisterProc: false when no age was produced.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool ManageProc(global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?> asset) { return asset.age.HasValue; }

      /// <summary>
      /// Returns the nullable age unchanged, as PublishProc does.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int? GetProc(global::MyFamilyTree.Properties.TokenizerSystem<Telvozo.MyFamilyTree.Person, int?> init) { return init.age; }

      /// <summary>
      /// Same pattern as ExcludeProc, with PrinterDic.StartProc as the test over m_ServiceProxy;
      /// InvalidOperationException is thrown when no element is accepted.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal int CustomizeProc(int? setup) {
        PrinterDic printerDic = new PrinterDic();
        printerDic.age = setup;
        return ((System.Collections.Generic.IEnumerable<int>)m_ServiceProxy).Last(_ => printerDic.StartProc(_));
      }

      /// <summary>
      /// The &amp;&amp; stops early, so the gender chain runs only for persons that
      /// CancelFailureValue accepts.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool VerifyProc(Telvozo.MyFamilyTree.Person first) { return CancelFailureValue(first) && EnableFailureValue(CloneFailureValue(first)) == Telvozo.MyFamilyTree.Gender.Male; }

      /// <summary>
      /// The tuple from GetFirstMarriage is read by FillProc, RemoveProc and CancelProc. Only
      /// FillProc checks it for null.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> FlushProc(Telvozo.MyFamilyTree.Person info) { return new IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>>(info, Telvozo.Shared.AgeCalculations.GetFirstMarriage(info)); }

      /// <summary>
      /// Null test on the value that TestCode returns.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool FillProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> key) { return key.TestCode() != null; }

      /// <summary>
      /// Item2, a double, read from TestCode with no null check, so FillProc must have passed
      /// first.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal double RemoveProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> i) { return i.TestCode().Item2; }

      /// <summary>
      /// Builds a StrategyProcessException value and returns it without throwing it. The value
      /// carries the wrapper's p field, Item1 (a Person) and Item3 (a double), and Item2 is left
      /// out. TestCode is called once for each item used.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal StrategyProcessException<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Person, double> CancelProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> iterator) { return new StrategyProcessException<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Person, double>(iterator.p, iterator.TestCode().Item1, iterator.TestCode().Item3); }

      /// <summary>
      /// Female variant of VerifyProc, with the same early stop when CancelFailureValue returns
      /// false.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool CalculateProc(Telvozo.MyFamilyTree.Person instance) { return CancelFailureValue(instance) && EnableFailureValue(CloneFailureValue(instance)) == Telvozo.MyFamilyTree.Gender.Female; }

      /// <summary>
      /// Same as FlushProc: the person is paired with GetFirstMarriage for that person.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> CollectProc(Telvozo.MyFamilyTree.Person param) { return new IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>>(param, Telvozo.Shared.AgeCalculations.GetFirstMarriage(param)); }

      /// <summary>
      /// Null test for this group; InstantiateProc and InterruptProc read TestCode without checking
      /// it.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool ReadProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> config) { return config.TestCode() != null; }

      /// <summary>
      /// Item2 of the first-marriage tuple; NullReferenceException results if ReadProc has not
      /// ruled out a null tuple.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal double InstantiateProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> item) { return item.TestCode().Item2; }

      /// <summary>
      /// Same construction as CancelProc: p, then Item1, then Item3.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal StrategyProcessException<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Person, double> InterruptProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> res) { return new StrategyProcessException<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Person, double>(res.p, res.TestCode().Item1, res.TestCode().Item3); }

      /// <summary>
      /// Male filter for the third first-marriage group, with the same short-circuit as VerifyProc.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool CheckProc(Telvozo.MyFamilyTree.Person ident) { return CancelFailureValue(ident) && EnableFailureValue(CloneFailureValue(ident)) == Telvozo.MyFamilyTree.Gender.Male; }

      /// <summary>
      /// Same as FlushProc and CollectProc.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> IncludeProc(Telvozo.MyFamilyTree.Person spec) { return new IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>>(spec, Telvozo.Shared.AgeCalculations.GetFirstMarriage(spec)); }

      /// <summary>
      /// Null test that CallProc and PushProc depend on.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool UpdateProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> init) { return init.TestCode() != null; }

      /// <summary>
      /// Item2 of the tuple, read without a null check.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal double CallProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> iterator) { return iterator.TestCode().Item2; }

      /// <summary>
      /// Same construction as CancelProc: p, then Item1, then Item3.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal StrategyProcessException<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Person, double> PushProc(IteratorInitializer<Telvozo.MyFamilyTree.Person, Tuple<Telvozo.MyFamilyTree.Person, double, double>> setup) { return new StrategyProcessException<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Person, double>(setup.p, setup.TestCode().Item1, setup.TestCode().Item3); }

      /// <summary>
      /// Female filter with the same short-circuit as CheckProc; the gender chain is skipped when
      /// CancelFailureValue returns false.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal bool InsertProc(Telvozo.MyFamilyTree.Person person) { return CancelFailureValue(person) && EnableFailureValue(CloneFailureValue(person)) == Telvozo.MyFamilyTree.Gender.Female; }

    }
  }
}
