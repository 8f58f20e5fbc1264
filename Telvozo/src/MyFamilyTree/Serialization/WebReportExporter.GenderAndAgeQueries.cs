/*
 * Evaluates people in a family tree for report queries: it counts group members, tests gender and
 * living status, compares age at first child with the MinParentAge and MaxParentAge settings, and
 * compares birth and death dates of parents and children. Most methods either wrap a Person in a
 * small pair object with a computed value (an age, or a date from GetMinFixedDate or
 * GetMaxFixedDate), or read that pair back as a bool test or as the original Person. Pairs built
 * by one method are read by a later one, such as ConcatException then InvokeException then
 * WriteException. All methods are marked NoInlining, so the JIT keeps each one as a separate call
 * and stack frame.
 */
namespace MyFamilyTree.Serialization {
    using System;
    using System.Linq;
    using Telvozo.MyFamilyTree;
    
    
    internal partial class WebReportExporter {
        
        private sealed partial class PageEvent {
            
            /// <summary>
            /// True only when the group holds two or more people; Enumerable.Count walks the whole
            /// grouping, so a group of 3 gives true and a single-member group gives false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool StopException(IGrouping<string, Person> instance) {
                return (Enumerable.Count(instance) > 1);
            }
            
            /// <summary>
            /// Passes the person's NaturalChildren to PostFailureField and is true only when that
            /// result is above 1, so a result of 0 or 1 gives false; a null person throws on the
            /// member access.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ResetException(Person setup) {
                return (PostFailureField(setup.NaturalChildren) > 1);
            }
            
            /// <summary>
            /// Runs the person through ListFailureField and then DestroyFailureField and checks the
            /// result against Gender.Female; QueryException, EnableException and RestartTask's
            /// first condition use the same chain.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool LoginException(Person res) {
                return (DestroyFailureField(ListFailureField(res)) == Gender.Female);
            }
            
            /// <summary>
            /// The chained result is cast to string, so a null result passes through as null, while
            /// a non-string object throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string PatchException(Person i) {
                return ((string)(SearchFailureField(PopFailureField(i))));
            }
            
            /// <summary>
            /// Same test as StopException: a grouping counts only when it has at least two members.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool VisitException(IGrouping<string, Person> item) {
                return (Enumerable.Count(item) > 1);
            }
            
            /// <summary>
            /// Uses the same chain as LoginException but matches Gender.Male; any other gender
            /// value gives false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ValidateException(Person def) {
                return (DestroyFailureField(ListFailureField(def)) == Gender.Male);
            }
            
            /// <summary>
            /// Same chain and string cast as PatchException, with the same InvalidCastException on
            /// a non-string result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string ChangeException(Person def) {
                return ((string)(SearchFailureField(PopFailureField(def))));
            }
            
            /// <summary>
            /// Another at-least-two-members test on a grouping; an empty or single-member group
            /// gives false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool StartException(IGrouping<string, Person> v) {
                return (Enumerable.Count(v) > 1);
            }
            
            /// <summary>
            /// Female test through the ListFailureField and DestroyFailureField chain, like
            /// LoginException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool QueryException(Person ident) {
                return (DestroyFailureField(ListFailureField(ident)) == Gender.Female);
            }
            
            /// <summary>
            /// Pairs the person with AgeAtFirstChild; the age is int?, so it may be null, and
            /// InvokeException reads it back as age while WriteException reads the person as p.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Properties.TokenizerSystem<Person, int?> ConcatException(Person def) {
                return new Properties.TokenizerSystem<Person, int?>(def, Telvozo.Shared.AgeCalculations.AgeAtFirstChild(def));
            }
            
            /// <summary>
            /// Null ages give false before any comparison. The bound is inclusive: with a
            /// MaxParentAge setting of 60, an age of 60 gives true and 59 gives false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool InvokeException(Properties.TokenizerSystem<Person, int?> setup) {
                return ((setup.age.HasValue && setup.age.GetValueOrDefault() >= Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_MaxParentAge));
            }
            
            /// <summary>
            /// Returns the Person held in the pair, so the value tested by InvokeException maps
            /// back to the person.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person WriteException(Properties.TokenizerSystem<Person, int?> def) {
                return def.p;
            }
            
            /// <summary>
            /// Female test through the same chain as LoginException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool EnableException(Person ident) {
                return (DestroyFailureField(ListFailureField(ident)) == Gender.Female);
            }
            
            /// <summary>
            /// Builds the same person and age-at-first-child pair as ConcatException; MapException
            /// tests the result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Properties.TokenizerSystem<Person, int?> RateException(Person spec) {
                return new Properties.TokenizerSystem<Person, int?>(spec, Telvozo.Shared.AgeCalculations.AgeAtFirstChild(spec));
            }
            
            /// <summary>
            /// True only for a known age from 0 up to Reports_MinParentAge, both ends inclusive;
            /// HasValue is checked first, so GetValueOrDefault never substitutes 0 for a missing
            /// age. With a setting of 12, ages 0 and 12 pass, while 13 and -1 fail.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MapException(Properties.TokenizerSystem<Person, int?> param) {
                return ((param.age.HasValue && (param.age.GetValueOrDefault() >= 0)) 
                            && (param.age.GetValueOrDefault() <= Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_MinParentAge));
            }
            
            /// <summary>
            /// Returns p from the pair, the same read as WriteException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person ForgotException(Properties.TokenizerSystem<Person, int?> v) {
                return v.p;
            }
            
            /// <summary>
            /// Pairs the person with GetMinFixedDate of the birth date's DisplayDate; when
            /// BirthDate is null, the ?. operator passes null to the helper.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Shared.ComposerSystem<Person, double?> CloneException(Person def) {
                return new Telvozo.Shared.ComposerSystem<Person, double?>(def, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(def.BirthDate?.DisplayDate));
            }
            
            /// <summary>
            /// True when CancelPublisher on the pair returns a value; this is the only null check
            /// on that value before SetTask and ResolveTask compare against it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool DisableException(Telvozo.Shared.ComposerSystem<Person, double?> def) {
                return def.CancelPublisher().HasValue;
            }
            
            /// <summary>
            /// Returns NaturalParents of the pair's person c, so each parent can then be paired
            /// with the same pair by ComputeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<Person> CountException(Telvozo.Shared.ComposerSystem<Person, double?> key) {
                return key.c.NaturalParents;
            }
            
            /// <summary>
            /// Combines the dated pair with one Person into an ExceptionListener, and later tests
            /// read that Person back as p.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person> ComputeException(
                        Telvozo.Shared.ComposerSystem<Person, double?> task, Person token) {
                return new Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>(task, token);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RevertException(Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person> setup) {
                // True when the listener's person p has Biology.Gender Female; the Biology member
                // is read with no null check.
                return (setup.p.Biology.Gender == Gender.Female);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool OrderTask(Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person> init) {
                // Negates IsLiving, so only people not marked living pass.
                return !init.p.IsLiving;
            }
            
            /// <summary>
            /// Pairs the listener with GetMaxFixedDate of p's death date; a null DeathDate sends
            /// null to the helper, which is the only value SetTask guards.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Shared.UtilsSystem<
                        Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                        double?> SetupTask(Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person> ident) {
                return new Telvozo.Shared.UtilsSystem<
                            Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                            double?>(ident, Telvozo.Watchers.CalendarDateHelpers.GetMaxFixedDate(ident.p.DeathDate?.DisplayDate));
            }
            
            /// <summary>
            /// IncludePublisher must have a value and be strictly below the date reached through
            /// InterruptPublisher, CollectPublisher and CancelPublisher. C# lifted &lt; on double?
            /// gives false when either side is null, so a missing right side also gives false.
            /// Equal dates give false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool SetTask(Telvozo.Shared.UtilsSystem<
                        Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                        double?> dates) {
                return (dates.IncludePublisher().HasValue 
                            && (dates.IncludePublisher() < dates.InterruptPublisher().CollectPublisher().CancelPublisher()));
            }
            
            /// <summary>
            /// Follows the same chain as SetTask down to c, the person from the first dated pair,
            /// not the paired person p.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person InitTask(Telvozo.Shared.UtilsSystem<
                        Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                        double?> last) {
                return last.InterruptPublisher().CollectPublisher().c;
            }
            
            /// <summary>
            /// Same construction as CloneException: the person plus GetMinFixedDate of the birth
            /// date.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Shared.ComposerSystem<Person, double?> AwakeTask(Person param) {
                return new Telvozo.Shared.ComposerSystem<Person, double?>(param, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(param.BirthDate?.DisplayDate));
            }
            
            /// <summary>
            /// True when CancelPublisher on the pair has a value; same test as DisableException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RunTask(Telvozo.Shared.ComposerSystem<Person, double?> instance) {
                return instance.CancelPublisher().HasValue;
            }
            
            /// <summary>
            /// NaturalParents of c, as in CountException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<Person> ReflectTask(Telvozo.Shared.ComposerSystem<Person, double?> setup) {
                return setup.c.NaturalParents;
            }
            
            /// <summary>
            /// Same pairing as ComputeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person> PostTask(
                        Telvozo.Shared.ComposerSystem<Person, double?> last, Person cont) {
                return new Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>(last, cont);
            }
            
            /// <summary>
            /// Folds the female and not-living checks of RevertException and OrderTask into one
            /// test, and both must hold.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool PopTask(Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person> v) {
                return (v.p.Biology.Gender == Gender.Female 
                            && !v.p.IsLiving);
            }
            
            /// <summary>
            /// Pairs the listener with GetMinFixedDate of p's birth date, and ResolveTask compares
            /// that value against the first pair's date.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.States.InitializerCodeState<
                        Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                        double?> CalcTask(Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person> pair) {
                return new Telvozo.States.InitializerCodeState<Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                            double?>(pair, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(pair.p.BirthDate?.DisplayDate));
            }
            
            /// <summary>
            /// Strict &gt; between the two dates; lifted comparison yields false if either double?
            /// is null, so equal dates and missing dates both give false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ResolveTask(Telvozo.States.InitializerCodeState<
                        Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                        double?> task) {
                return (task.InsertPublisher().HasValue 
                            && (task.InsertPublisher() > task.CallPublisher().CollectPublisher().CancelPublisher()));
            }
            
            /// <summary>
            /// Returns c through CallPublisher and CollectPublisher, the person the chain started
            /// from.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person ConnectTask(Telvozo.States.InitializerCodeState<
                        Telvozo.Listeners.ExceptionListener<Telvozo.Shared.ComposerSystem<Person, double?>, Person>, 
                        double?> info) {
                return info.CallPublisher().CollectPublisher().c;
            }
            
            /// <summary>
            /// Needs both the Female chain result and a false result from CompareFailureField;
            /// FlushTask uses the same negated call alone.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RestartTask(Person i) {
                return ((DestroyFailureField(ListFailureField(i)) == Gender.Female) 
                            && !CompareFailureField(i));
            }
            
            /// <summary>
            /// A null DeathDate reaches GetMaxFixedDate as null through the ?. operator, and
            /// NewTask then tests DefinePublisher for a value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.DatedPerson<Person, double?> PrintTask(Person i) {
                // The death date goes through GetMaxFixedDate, whereas birth dates go through
                // GetMinFixedDate; the two conversions are different calls and should not be swapped
                // when a check is edited.
                return new Telvozo.Mocks.DatedPerson<Person, double?>(i, Telvozo.Watchers.CalendarDateHelpers.GetMaxFixedDate(i.DeathDate?.DisplayDate));
            }
            
            /// <summary>
            /// True when DefinePublisher on the DatedPerson has a value. PrintTask and ExcludeTask
            /// fill that type with different dates, so the test does not tell which one it holds.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool NewTask(Telvozo.Mocks.DatedPerson<Person, double?> item) {
                return item.DefinePublisher().HasValue;
            }
            
            /// <summary>
            /// Returns NaturalChildren of the DatedPerson's p.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<Person> MoveTask(Telvozo.Mocks.DatedPerson<Person, double?> item) {
                return item.p.NaturalChildren;
            }
            
            /// <summary>
            /// Combines the DatedPerson with one Person into a ResolverPrototypeProperty.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person> PrepareTask(
                        Telvozo.Mocks.DatedPerson<Person, double?> def, Person visitor) {
                return new Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>(def, visitor);
            }
            
            /// <summary>
            /// Reads BirthDate from the property's Attribute and pairs it through GetMinFixedDate,
            /// and RegisterTask then compares it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.States.InitializerCodeState<
                        Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                        double?> DefineTask(Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person> setup) {
                return new Telvozo.States.InitializerCodeState<
                            Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                            double?>(setup, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(setup.Attribute.BirthDate?.DisplayDate));
            }
            
            /// <summary>
            /// Inclusive &gt;=: equal dates count as a match, unlike the strict comparison in
            /// CustomizeTask. A null on either side gives false through lifted comparison.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RegisterTask(Telvozo.States.InitializerCodeState<
                        Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                        double?> config) {
                return (config.InsertPublisher().HasValue 
                            && (config.InsertPublisher() >= config.CallPublisher().ChangeField().DefinePublisher()));
            }
            
            /// <summary>
            /// Returns p of the DatedPerson reached through CallPublisher and ChangeField.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person PublishTask(Telvozo.States.InitializerCodeState<
                        Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                        double?> task) {
                return task.CallPublisher().ChangeField().p;
            }
            
            /// <summary>
            /// Uses the birth date through GetMinFixedDate, whereas PrintTask stores a death date
            /// in the same DatedPerson type.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Mocks.DatedPerson<Person, double?> ExcludeTask(Person item) {
                return new Telvozo.Mocks.DatedPerson<Person, double?>(item, 
                            Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(item.BirthDate?.DisplayDate));
            }
            
            /// <summary>
            /// True when DefinePublisher has a value, as in NewTask.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool SearchTask(Telvozo.Mocks.DatedPerson<Person, double?> value) {
                return value.DefinePublisher().HasValue;
            }
            
            /// <summary>
            /// NaturalChildren of p, as in MoveTask.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<Person> SortTask(Telvozo.Mocks.DatedPerson<Person, double?> info) {
                return info.p.NaturalChildren;
            }
            
            /// <summary>
            /// Same pairing as PrepareTask.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person> ManageTask(
                        Telvozo.Mocks.DatedPerson<Person, double?> i, Person selection) {
                return new Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>(i, selection);
            }
            
            /// <summary>
            /// Same construction as DefineTask, with Attribute's birth date through
            /// GetMinFixedDate.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.States.InitializerCodeState<
                        Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                        double?> GetTask(Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person> v) {
                return new Telvozo.States.InitializerCodeState<
                            Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                            double?>(v, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(v.Attribute.BirthDate?.DisplayDate));
            }
            
            /// <summary>
            /// Operands are reversed relative to RegisterTask: the DatedPerson date must be
            /// strictly greater than the inserted date. An equal value or a null on either side
            /// gives false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CustomizeTask(Telvozo.States.InitializerCodeState<
                        Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                        double?> ident) {
                return (ident.InsertPublisher().HasValue 
                            && (ident.CallPublisher().ChangeField().DefinePublisher() > ident.InsertPublisher()));
            }
            
            /// <summary>
            /// Returns p through CallPublisher and ChangeField, like PublishTask.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person VerifyTask(Telvozo.States.InitializerCodeState<
                        Properties.ResolverPrototypeProperty<Telvozo.Mocks.DatedPerson<Person, double?>, Person>, 
                        double?> init) {
                return init.CallPublisher().ChangeField().p;
            }
            
            /// <summary>
            /// Simple negation of CompareFailureField for the given person.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool FlushTask(Person asset) {
                return !(CompareFailureField(asset));
            }
            
            /// <summary>
            /// Pairs the person with GetMinFixedDate of the birth date, and RemoveTask then adds
            /// the death date.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Factories.VisitorSystem<Person, double?> FillTask(Person value) {
                return new Factories.VisitorSystem<Person, double?>(value, Telvozo.Watchers.CalendarDateHelpers.GetMinFixedDate(value.BirthDate?.DisplayDate));
            }
            
            /// <summary>
            /// Wraps the birth pair with GetMaxFixedDate of p's death date, so CancelTask can
            /// compare both values.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Licensing.ProductPredicateLicense<Factories.VisitorSystem<Person, double?>, double?> RemoveTask(Factories.VisitorSystem<Person, double?> res) {
                return new Licensing.ProductPredicateLicense<Factories.VisitorSystem<Person, double?>, double?>(res, Telvozo.Watchers.CalendarDateHelpers.GetMaxFixedDate(res.p.DeathDate?.DisplayDate));
            }
            
            /// <summary>
            /// Both dates must be present before GetValueOrDefault is used, so the default 0 never
            /// takes part. The DeletePublisher value must be strictly greater, so equal values give
            /// false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CancelTask(Licensing.ProductPredicateLicense<Factories.VisitorSystem<Person, double?>, double?> first) {
                return ((first.ComparePublisher().DeletePublisher().HasValue && first.CreatePublisher().HasValue) 
                            && (first.ComparePublisher().DeletePublisher().GetValueOrDefault() > first.CreatePublisher().GetValueOrDefault()));
            }
            
            /// <summary>
            /// Returns p from the inner pair.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person CalculateTask(Licensing.ProductPredicateLicense<Factories.VisitorSystem<Person, double?>, double?> asset) {
                return asset.ComparePublisher().p;
            }
            
            /// <summary>
            /// Static call forwarded to ContextPublisherStub.VerifyFailureUtils with no arguments
            /// and no result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AssetFailureField() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            
            /// <summary>
            /// Constant true whatever the state.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RegisterFailurePrinter() {
                return true;
            }
            
            /// <summary>
            /// Constant false whatever the state.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RevertFailurePrinter() {
                return false;
            }
            
            /// <summary>
            /// The cast throws InvalidCastException for a non-Person object. A null argument casts
            /// to null and then throws NullReferenceException on BirthDate.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ChangeFailureField(object person) {
                return ((Person)(person)).BirthDate;
            }
            
            /// <summary>
            /// Guid.NewGuid gives a new random value on every call, so two calls never return the
            /// same identifier in practice.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Guid DefineFailureField() {
                return System.Guid.NewGuid();
            }
            
            /// <summary>
            /// Casts to OnThisDayEvent and returns Days as a double; a different type throws
            /// InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static double DeleteFailureField(object dayEvent) {
                return ((OnThisDayEvent)(dayEvent)).Days;
            }
            
            /// <summary>
            /// Casts to PackagedFile and returns FileName as object; a null or other type throws.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PatchFailureField(object file) {
                return ((PackagedFile)(file)).FileName;
            }
            
            /// <summary>
            /// Forwards the untyped value to FileExtensionChecks.IsPrimaryExtension and returns its
            /// result unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StopFailureField(object value) {
                return Classes.FileExtensionChecks.IsPrimaryExtension(value);
            }
            
            /// <summary>
            /// Forwards the untyped value to PrivacyVisibility.IsPersonVisible and returns its
            /// result unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConcatFailureField(object value) {
                return Licensing.PrivacyVisibility.IsPersonVisible(value);
            }
        }
    }
}
