/*
 * Computes parent-child statistics over the people in FamilyTreeData.Instance: the youngest and
 * oldest fathers and mothers by first-child data, the mother and father with the most natural
 * children, a histogram of natural-child counts, and age-at-first-child histograms for fathers and
 * for mothers. Refresh runs nine static calculations in parallel, and each replaces exactly one
 * static field. The singleton's read-only properties return those fields, so every instance
 * exposes the same values. Text, culture, casts and the people source all go through the small
 * Distributed Base helpers at the end of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Shared;
using Telvozo.Mocks;
using Telvozo.Maps;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using MyFamilyTree.Licensing;
using MyFamilyTree.Properties;
using LocalizationResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace MyFamilyTree.Factories
{
    internal class ParentChildrenStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Ascending lower bounds for age groups. An age is filed under the last bound it reaches,
        /// and Max() gives the top, open-ended group. LINQ Last throws InvalidOperationException if
        /// an age is below every bound.
        /// </summary>
        private static readonly IEnumerable<int> _ObjectConnection;
        /// <summary>
        /// Lower bounds for natural-child counts, used like _ObjectConnection. For example, with
        /// bounds 1, 2 and 5, counts 3 and 4 would file under 2, and 7 under 5.
        /// </summary>
        private static readonly IEnumerable<int> _ProcConnection;
        /// <summary>
        /// Each PersonCount field below is replaced by a new object in its own Set method and read
        /// back unchanged by the matching instance property.
        /// </summary>
        private static PersonCount m_FieldProxy;
        private static PersonCount m_SystemProxy;
        private static PersonCount initializerProxy;
        private static PersonCount _PublisherProxy;
        private static PersonCount _CodeProxy;
        private static PersonCount annotationProxy;
        /// <summary>
        /// The three series fields are rebuilt as new NameCountSeries objects on each Refresh,
        /// never cleared and refilled.
        /// </summary>
        private static NameCountSeries _StubProxy;
        private static NameCountSeries paramProxy;
        private static NameCountSeries m_BridgeProxy;
        private static ParentChildrenStatistics _SchemaProxy;

        /// <summary>
        /// Singleton
        /// </summary>
        public static ParentChildrenStatistics Instance
        {
            // Created lazily on first access. Its constructor runs MoveDistributedBase, as any
            // other construction does.
            get { return _SchemaProxy ?? (_SchemaProxy = new ParentChildrenStatistics()); }
        }

        /// <summary>
        /// Youngest male parent and his age at the birth of the child
        /// </summary>
        public PersonCount YoungestMaleParent
        {
            // Like the other statistic properties, this returns a static field, so its value
            // changes only after Refresh and is announced only by RefreshBindings.
            get { return m_FieldProxy; }
        }
        /// <summary>
        /// Youngest female parent and her age at the birth of the child
        /// </summary>
        public PersonCount YoungestFemaleParent
        {
            get { return m_SystemProxy; }
        }
        /// <summary>
        /// Oldest male parent and his age at the birth of the child
        /// </summary>
        public PersonCount OldestMaleParent
        {
            get { return initializerProxy; }
        }
        /// <summary>
        /// Oldest female parent and her age at the birth of the child
        /// </summary>
        public PersonCount OldestFemaleParent
        {
            get { return _PublisherProxy; }
        }
        /// <summary>
        /// Mother with max children and amount of her natural children
        /// </summary>
        public PersonCount MotherWithMostChildren
        {
            get { return _CodeProxy; }
        }
        /// <summary>
        /// Father with max children and amount of his natural children
        /// </summary>
        public PersonCount FatherWithMostChildren
        {
            get { return annotationProxy; }
        }
        /// <summary>
        /// Distribution of the number of natural children per parent
        /// </summary>
        public NameCountSeries ChildrenPerPersonCount
        {
            get { return _StubProxy; }
        }
        /// <summary>
        /// Age group distributions of fathers and of mothers
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> AgeAtFirstChildCount
        {
            get 
            {
                // A new list is built on every get, with fathers first and mothers second. A
                // series that was never computed appears as a null element rather than being left
                // out.
                return new List<NameCountSeries>()
                {                    
                    paramProxy,
                    m_BridgeProxy
                };
            }
        }      

        public ParentChildrenStatistics()
        {
            // Runs ContextPublisherStub.VerifyFailureUtils through MoveDistributedBase on every
            // construction.
            MoveDistributedBase();
        }

        /// <summary>
        /// Raises change notifications for all statistics
        /// </summary>
        internal void RefreshBindings()
        {
            // Each property name comes from CallDistributedBase. There are eight notifications for
            // nine calculations because both age series are published through the single
            // AgeAtFirstChildCount property.
            CreateDistributedBase(this, CallDistributedBase(175630));
            CreateDistributedBase(this, CallDistributedBase(175678));
            CreateDistributedBase(this, CallDistributedBase(175722));
            CreateDistributedBase(this, CallDistributedBase(175766));
            CreateDistributedBase(this, CallDistributedBase(175806));
            CreateDistributedBase(this, CallDistributedBase(175846));
            CreateDistributedBase(this, CallDistributedBase(175882));
            CreateDistributedBase(this, CallDistributedBase(175930));
        }

        /// <summary>
        /// Runs all nine calculations at once on the Task Parallel Library and returns only after
        /// every one has finished. Each calculation writes a different static field, so they share
        /// no result. Call RefreshBindings afterwards so bindings pick up the new values.
        /// </summary>
        internal static void Refresh()
        {
            // The delegates are passed as object and cast back to Action[] inside
            // InterruptDistributedBase.
            var parallelTasks = new Action[]
            {   
                SetYoungestMaleParent,
                SetYoungestFemaleParent,
                SetOldestMaleParent,
                SetOldestFemaleParent,
                SetMotherWithMostChildren,
                SetFatherWithMostChildren,
                SetChildrenPerPersonCount,
                SetFatherAgeAtFirstChildCount,
                SetMotherAgeAtFirstChildCount
            };
            // Parallel.Invoke blocks until all delegates finish. If any throw, their exceptions
            // come back together in an AggregateException after the rest complete.
            InterruptDistributedBase(parallelTasks);
        }

        static void SetYoungestMaleParent()
        {
            // Visible males with a non-null GetFirstChild tuple are sorted ascending by Item2 and
            // the first is kept. OrderBy is stable, so ties go to the one earliest in People. The
            // kept entry is rewrapped with the person, Item1 and Item3 to supply Age and Person.
            var candidate = ((FamilyTreeData)PublishDistributedBase())
            .People
            .Where(person => PrivacyVisibility.IsPersonVisible(person) && person.Biology.Gender == Gender.Male)
            .Select(person => new TestsPrototypeProperty<Person, Tuple<Person, double, double>>(person, AgeCalculations.GetFirstChild(person)))
            .Where(entry => entry.InitCode() != null)
            .OrderBy(entry => entry.InitCode().Item2)
            .Select(entry => new TaskListener<Person, Person, double>(entry.p, entry.InitCode().Item1, entry.InitCode().Item3))
            .FirstOrDefault();
            // With no candidate, the label is the QuestionMark resource. Otherwise the age is
            // formatted in the UI culture with the father text as the single argument.
            var description = (string)(candidate == null
                    ? AddDistributedBase()
                    : OrderDistributedBase(InsertDistributedBase(), CalcDistributedBase(), new object[] { candidate.Age }));
            // A candidate can still carry a null Person. Only the surname of the primary name is
            // shown.
            var label2 = candidate == null || candidate.Person == null
                    ? null
                    : (string)CancelDistributedBase(candidate.Person.PrimaryName);
            var pc = new PersonCount();
            pc.Label1 = description;
            pc.Label2 = label2;
            m_FieldProxy = pc;
        }
        
        static void SetYoungestFemaleParent()
        {           
            // Same query as SetYoungestMaleParent, restricted to females. It is formatted with the
            // mother text from CloneDistributedBase.
            var candidatesBirth = ((FamilyTreeData)PublishDistributedBase())
            .People
            .Where(person => PrivacyVisibility.IsPersonVisible(person) && person.Biology.Gender == Gender.Female)
            .Select(person => new TestsPrototypeProperty<Person, Tuple<Person, double, double>>(person, AgeCalculations.GetFirstChild(person)))
            .Where(entry => entry.InitCode() != null)
            .OrderBy(entry => entry.InitCode().Item2)
            .Select(entry => new TaskListener<Person, Person, double>(entry.p, entry.InitCode().Item1, entry.InitCode().Item3));
            var candidate = candidatesBirth
                .FirstOrDefault();

            var description = (string)(candidate == null
                ? AddDistributedBase()
                : OrderDistributedBase(InsertDistributedBase(), CloneDistributedBase(), new object[] { candidate.Age }));

            var label2 = candidate == null || candidate.Person == null
                ? null
                : (string)CancelDistributedBase(candidate.Person.PrimaryName);

            //Gui
            var pc = new PersonCount();
            pc.Label1 = description;
            pc.Label2 = label2;
            m_SystemProxy = pc;
        }

        static void SetOldestMaleParent()
        {
            // OrderByDescending on Item2 keeps the highest value instead of the lowest. Ties still
            // go to the earliest person in People.
            var candidatesAge1 = ((FamilyTreeData)PublishDistributedBase())
            .People
            .Where(person => PrivacyVisibility.IsPersonVisible(person) && person.Biology.Gender == Gender.Male)
            .Select(person => new TestsPrototypeProperty<Person, Tuple<Person, double, double>>(person, AgeCalculations.GetFirstChild(person)))
            .Where(entry => entry.InitCode() != null)
            .OrderByDescending(entry => entry.InitCode().Item2)
            .Select(entry => new TaskListener<Person, Person, double>(entry.p, entry.InitCode().Item1, entry.InitCode().Item3));
            var candidate = candidatesAge1.FirstOrDefault();
            var description = (string)(candidate == null
                ? AddDistributedBase()
                : OrderDistributedBase(InsertDistributedBase(), CalcDistributedBase(), new object[] { candidate.Age }));

            var label2 = candidate == null || candidate.Person == null
                ? null
                : (string)CancelDistributedBase(candidate.Person.PrimaryName);

            //Gui
            var pc = new PersonCount();
            pc.Label1 = description;
            pc.Label2 = label2;
            initializerProxy = pc;
        }

        static void SetOldestFemaleParent()
        {
            // Female counterpart of SetOldestMaleParent, using the mother text.
            var candidatesAge2 = ((FamilyTreeData)PublishDistributedBase())
            .People
            .Where(person => PrivacyVisibility.IsPersonVisible(person) && person.Biology.Gender == Gender.Female)
            .Select(person => new TestsPrototypeProperty<Person, Tuple<Person, double, double>>(person, AgeCalculations.GetFirstChild(person)))
            .Where(entry => entry.InitCode() != null)
            .OrderByDescending(entry => entry.InitCode().Item2)
            .Select(entry => new TaskListener<Person, Person, double>(entry.p, entry.InitCode().Item1, entry.InitCode().Item3));
            var candidate = candidatesAge2.FirstOrDefault();
            var description = (string)(candidate == null
               ? AddDistributedBase()
               : OrderDistributedBase(InsertDistributedBase(), CloneDistributedBase(), new object[] { candidate.Age }));

            var label2 = candidate == null || candidate.Person == null
                ? null
                : (string)CancelDistributedBase(candidate.Person.PrimaryName);

            //Gui
            var pc = new PersonCount();
            pc.Label1 = description;
            pc.Label2 = label2;
            _PublisherProxy = pc;
        }
        
        static void SetMotherWithMostChildren()
        {
            // Visible women with at least one natural child, ordered by child count descending. On
            // a tie, the earliest in People wins.
            var selectedMotherWithMaxkids = ((FamilyTreeData)PublishDistributedBase())
              .People
              .Where(person => PrivacyVisibility.IsPersonVisible(person))
              .Where(person => person.Biology.Gender == Gender.Female)
              .Where(person => person.NaturalChildren.Count > 0)
              .OrderByDescending(person => person.NaturalChildren.Count)
              .FirstOrDefault();
            var generation = selectedMotherWithMaxkids == null
              ? null
              : (string)CancelDistributedBase(selectedMotherWithMaxkids.PrimaryName);
            // The count comes from RestartDistributedBase, which casts NaturalChildren to
            // List<Person>, so another collection type throws InvalidCastException.
            var result1 = (string)(selectedMotherWithMaxkids == null
              ? AddDistributedBase()
              : OrderDistributedBase(InsertDistributedBase(), EnableDistributedBase(), new object[] { RestartDistributedBase(selectedMotherWithMaxkids.NaturalChildren) }));

            // Label3 is filled only here and in SetFatherWithMostChildren. The four age-based
            // labels leave it unset.
            var information = selectedMotherWithMaxkids == null
                ? null
                : selectedMotherWithMaxkids.ChildrenRelationshipText;

            //Gui
            var pc = new PersonCount();
            pc.Label1 = result1;
            pc.Label2 = generation;
            pc.Label3 = information;
            _CodeProxy = pc;
        }

        static void SetFatherWithMostChildren()
        {            
            // Mirrors SetMotherWithMostChildren for visible men, with the same tie-breaking by
            // People order.
            var selectedFatherWithMaxkids = ((FamilyTreeData)PublishDistributedBase())
            .People
            .Where(person => PrivacyVisibility.IsPersonVisible(person))
            .Where(person => person.Biology.Gender == Gender.Male)
            .Where(person => person.NaturalChildren.Count > 0)
            .OrderByDescending(person => person.NaturalChildren.Count)
            .FirstOrDefault();
            var name = selectedFatherWithMaxkids == null
              ? null
              : (string)CancelDistributedBase(selectedFatherWithMaxkids.PrimaryName);
            // Formatted with the father text from AwakeDistributedBase around the same child
            // count.
            var result2 = (string)(selectedFatherWithMaxkids == null
              ? AddDistributedBase()
              : OrderDistributedBase(InsertDistributedBase(), AwakeDistributedBase(), new object[] { RestartDistributedBase(selectedFatherWithMaxkids.NaturalChildren) }));
            string information2 = null;
            if (selectedFatherWithMaxkids != null)            
                information2 = selectedFatherWithMaxkids.ChildrenRelationshipText;          
            var config = new PersonCount();
            config.Label1 = result2;
            config.Label2 = name;
            config.Label3 = information2;            
            annotationProxy = config;
        }

        static void SetChildrenPerPersonCount()
        {
            // Unlike the parent queries above, this one filters by neither gender nor
            // IsPersonVisible. It counts every person who has at least one natural child.
            var countLookup = ((FamilyTreeData)PublishDistributedBase())
             .People
             .Where(person => person.NaturalChildren.Any())
             .Select(person => person.NaturalChildren.Count)
             .ToList();
            // The helper object holds the lookup and top bucket that CompareObject reads, so both
            // must be set before the rows are enumerated.
            var f = new FilterSystemListener();
            // Groups raw counts by bucket bound. For example, with bounds 1, 2 and 5, the counts
            // 1, 3, 4 and 7 give key 1 once, key 2 twice and key 5 once.
            f.m_ManagerValue = countLookup.ToLookup(count => _ProcConnection.Last(bucket => count >= bucket));
            f._ProductValue = _ProcConnection.Max();

            // Rows run from 1 through the top bound one integer at a time. Integers that are not
            // bounds get a zero count, and a top bound below 1 yields no rows. The Select is
            // deferred, so CompareObject runs only when the sequence is enumerated.
            var dataCounted = Enumerable.Range(1, f._ProductValue).Select(f.CompareObject);                     

            // The average is over the raw counts, not the buckets, and 0.0 stands in for an empty
            // list because Enumerable.Average throws on one.
            _StubProxy = new NameCountSeries()
            {
                Average = countLookup.Any() == false
               ? 0.0
               : countLookup.Average()
            };            
            CollectionHelpers.AddItems<NameCount>(_StubProxy, dataCounted);
        }

        static void SetFatherAgeAtFirstChildCount()
        {            
            // Every male with an age from AgeAtFirstChild is included, and there is no
            // IsPersonVisible filter here. People whose age is null are skipped.
            var fatherAges = ((FamilyTreeData)PublishDistributedBase())
                    .People
                    .Where(person => person.Biology.Gender == Gender.Male)
                    .Select(person => new TokenizerSystem<Person, int?>(person, AgeCalculations.AgeAtFirstChild(person)))
                    .Where(entry => entry.age.HasValue)
                    .Select(entry => entry.age)
                    .ToList();
            // Holds the father-age lookup and top group read by CreateObject.
            var valctx = new ValValue();
            // Each age is keyed by its group bound. For example, with bounds 10, 20 and 30, an age
            // of 27 files under 20.
            valctx.workerValue = fatherAges.ToLookup(age => _ObjectConnection.Last(bucket => age >= bucket));
            valctx.tokenValue = _ObjectConnection.Max();
            // Rows are keyed by the values StepSequence.Range yields. Each one is looked up
            // directly, so a yielded value that is not a bound shows zero, and a bound not yielded
            // has no row.
            var dataCounted = StepSequence.Range(10, valctx.tokenValue, 10).Select(valctx.CreateObject);                        

            // Averages the exact ages, not the group bounds, and uses 0.0 when no male has an age.
            paramProxy = new NameCountSeries()
            {
                Average = fatherAges.Any() == false
                    ? 0.0
                    : fatherAges.Average()
            }; 
            CollectionHelpers.AddItems<NameCount>(paramProxy, dataCounted);
        }

        static void SetMotherAgeAtFirstChildCount()
        {            
            // Female counterpart of the father query, with the same lack of a visibility filter
            // and the same skipping of null ages.
            var motherAges = ((FamilyTreeData)PublishDistributedBase())
                    .People
                    .Where(person => person.Biology.Gender == Gender.Female)
                    .Select(person => new TokenizerSystem<Person, int?>(person, AgeCalculations.AgeAtFirstChild(person)))
                    .Where(entry => entry.age.HasValue)
                    .Select(entry => entry.age)
                    .ToList();
            // ContextBridgeID plays the same role for mothers that ValValue plays for fathers.
            var valctx = new ContextBridgeID();
            valctx.specificationValue = motherAges.ToLookup(age => _ObjectConnection.Last(bucket => age >= bucket));
            valctx.m_SerializerValue = _ObjectConnection.Max();

            // Uses the same group bounds and row keys as the father series, so the two series line
            // up row for row.
            var dataCounted = StepSequence.Range(10, valctx.m_SerializerValue, 10).Select(valctx.ViewObject);
            
            m_BridgeProxy = new NameCountSeries()
            {
                Average = motherAges.Any() == false
                    ? 0.0
                    : motherAges.Average()
            }; 
            CollectionHelpers.AddItems<NameCount>(m_BridgeProxy, dataCounted);                       
        }

        /// <summary>
        /// Captures the count lookup and top bucket so CompareObject can be passed to Select as a
        /// method group.
        /// </summary>
        private sealed class FilterSystemListener
        {
            public int _ProductValue;
            public ILookup<int, int> m_ManagerValue;

            /// <summary>
            /// The label text from CallDistributedBase receives the row value. Only the top row
            /// also gets a second string, and every other row passes string.Empty. An ILookup
            /// indexer returns an empty sequence for a missing key, so such rows count zero instead
            /// of throwing.
            /// </summary>
            internal NameCount CompareObject(int value)
            {
                return new NameCount()
                {
                    Name = string.Format(LocalizationManager.CurrentUICulture, (string)CallDistributedBase(27000), value, value == _ProductValue ? (string)CallDistributedBase(35492) : string.Empty),
                    Count = m_ManagerValue[value].Count()
                };
            }
        }

        private sealed class ValValue
        {
            public int tokenValue;
            public ILookup<int, int?> workerValue;

            /// <summary>
            /// The top group gets a one-value label. Any other group gets a range, for example 30
            /// formats with 30 and 39. Missing keys count zero through the ILookup indexer.
            /// </summary>
            internal NameCount CreateObject(int ageGroup)
            {
                return new NameCount()
                {
                    Name = ageGroup == tokenValue
                        ? string.Format(LocalizationManager.CurrentUICulture, (string)CallDistributedBase(217584), ageGroup)
                        : string.Format(LocalizationManager.CurrentUICulture, (string)CallDistributedBase(217566), ageGroup, ageGroup + 9)
                    , Count = workerValue[ageGroup].Count()
                };
            }
        }

        private sealed class ContextBridgeID
        {
            public int m_SerializerValue;
            public ILookup<int, int?> specificationValue;

            /// <summary>
            /// Same labelling and counting as ValValue.CreateObject, over the mother-age lookup.
            /// </summary>
            internal NameCount ViewObject(int ageGroup)
            {
                return new NameCount()
                {
                    Name = ageGroup == m_SerializerValue
                        ? string.Format(LocalizationManager.CurrentUICulture, (string)CallDistributedBase(217584), ageGroup)
                        : string.Format(LocalizationManager.CurrentUICulture, (string)CallDistributedBase(217566), ageGroup, ageGroup + 9)
                    , Count = specificationValue[ageGroup].Count()
                };
            }
        }        

        #region Distributed Base
        /// <summary>
        /// Every property name and label text looked up by number goes through here. Callers cast
        /// the result to string, so a non-string result throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CallDistributedBase(int stringId)
        {
            return CustomerCustomer.DeleteGenericInitializer(stringId);
        }
                
        /// <summary>
        /// Argument a must be a ParentChildrenStatistics and b must be a property name string, or the
        /// casts throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CreateDistributedBase(object a, object b)
        {
            ((ParentChildrenStatistics)a).OnPropertyChanged((string)b);
        }
     
        /// <summary>
        /// The argument must be an Action[], or the cast throws before any calculation starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InterruptDistributedBase(object a)
        {
            Parallel.Invoke((Action[])a);
        }
      
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object PublishDistributedBase()
        {
            // Returned as object, so each caller casts it back to FamilyTreeData before reading
            // People.
            return FamilyTreeData.Instance;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object AddDistributedBase()
        {
            // The fallback label used whenever a query finds no candidate.
            return LocalizationResources.QuestionMark;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object InsertDistributedBase()
        {
            // Supplies the UI culture that is passed into OrderDistributedBase as the format
            // provider.
            return LocalizationManager.CurrentUICulture;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CalcDistributedBase()
        {
            // The father format string, filled with a one-element array holding the age.
            return LocalizationResources.Statistics_AFatherAtXYears;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object OrderDistributedBase(object a, object b, object c)
        {
            // Argument a must be an IFormatProvider, b a format string and c an object array.
            // string.Format throws FormatException if b refers to more arguments than c holds.
            return string.Format((System.IFormatProvider)a, (string)b, (object[])c);
        }
       
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CancelDistributedBase(object a)
        {
            // Argument a must be a Name. Only its surname reaches the labels, not the full name.
            return ((Name)a).NamesSurname;
        }
       
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CloneDistributedBase()
        {
            // The mother format string for the youngest and oldest mother labels.
            return LocalizationResources.Statistics_AMotherAtXYears;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object EnableDistributedBase()
        {
            // The mother format string for the most-children label, filled with the child count.
            return LocalizationResources.Statistics_AMotherXTimes;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int RestartDistributedBase(object a)
        {
            // Argument a must be exactly a List<Person>, and the result is its Count.
            return ((System.Collections.Generic.List<Person>)a).Count;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object AwakeDistributedBase()
        {
            // The father format string for the most-children label, filled with the child count.
            return LocalizationResources.Statistics_AFatherXTimes;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void MoveDistributedBase()
        {
            // Called only from the constructor.
            ContextPublisherStub.VerifyFailureUtils();
        }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ListDistributedBase(object a, System.RuntimeFieldHandle b)
        {
            // Fills array a from the static data behind field handle b. Argument a must be an
            // Array whose element type and length match that data.
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((Array)a, b);
        }

        #endregion
    }
}
