/*
 * Builds three top-ten rankings over the people in FamilyTreeData: female first names, male first
 * names and surnames, each as NameCount entries ordered by how many people share the value.
 * RefreshData runs the three refresh methods through Parallel.Invoke, and each one writes only its
 * own static field. UpdateStatistics then raises one notice per list so bindings reread them
 * through the instance properties. The nested filter decides who counts: people passing
 * IsPersonVisible, first names that are not blank and differ from the localized Unknown text, and
 * surnames that are not blank, trimmed before grouping.
 */
using System;
using System.Linq;

namespace Telvozo.Records
{
    partial class NameStatistics : MyFamilyTree.PropertyChangedBase
    {
        #region Fields

        /// <summary>
        /// Top-ten female first names; null until RefreshData has run, and shared by every
        /// instance because it is static.
        /// </summary>
        static System.Collections.Generic.IEnumerable<MyFamilyTree.NameCount> femaleNamesCount;
        /// <summary>
        /// Top-ten male first names, filled by RefreshMaleNamesCount.
        /// </summary>
        static System.Collections.Generic.IEnumerable<MyFamilyTree.NameCount> maleNamesCount;
        /// <summary>
        /// Top-ten surnames, filled by RefreshSurnamesCount.
        /// </summary>
        static System.Collections.Generic.IEnumerable<MyFamilyTree.NameCount> surnamesCount;
        /// <summary>
        /// Holds the single NameStatistics, typed as object, created on the first read of Instance.
        /// </summary>
        static object instance;

        #endregion

        #region Properties

        /// <summary>
        /// Each of these properties reads a static field, so any NameStatistics object returns the
        /// same lists as Instance.
        /// </summary>
        public System.Collections.Generic.IEnumerable<MyFamilyTree.NameCount> FemaleNamesCount
        {
            get { return NameStatistics.femaleNamesCount; }
        }

        public System.Collections.Generic.IEnumerable<MyFamilyTree.NameCount> MaleNamesCount
        {
            get { return NameStatistics.maleNamesCount; }
        }

        public System.Collections.Generic.IEnumerable<MyFamilyTree.NameCount> SurnamesCount
        {
            get { return NameStatistics.surnamesCount; }
        }

        #endregion

        #region Singleton

        public static NameStatistics Instance
        {
            // The ?? assignment creates the object once and hands back the stored one afterwards.
            get { return (NameStatistics)(NameStatistics.instance ?? (NameStatistics.instance = new NameStatistics())); }
        }

        #endregion

        #region Parallel calculation

        #region - Compute

        /// <summary>
        /// Raises a change notice for each of the three lists, so call it after RefreshData has
        /// finished or bindings reread stale or null values.
        /// </summary>
        internal void UpdateStatistics()
        {
            // FillDistributedReg turns each number into a property name, giving one notice per
            // list; the order of the three calls has no effect on the stored data.
            NameStatistics.PrintDistributedReg(this, NameStatistics.FillDistributedReg(177450));
            NameStatistics.PrintDistributedReg(this, NameStatistics.FillDistributedReg(177482));
            NameStatistics.PrintDistributedReg(this, NameStatistics.FillDistributedReg(176894));
        }

        /// <summary>
        /// Blocks until all three refreshes return. Because each assigns a different field, they
        /// can run at the same time without touching each other's result. An exception in any of
        /// them reaches the caller wrapped in an AggregateException.
        /// </summary>
        internal static void RefreshData()
        {
            NameStatistics.SelectDistributedReg(new Action[] { NameStatistics.RefreshFemaleNamesCount, NameStatistics.RefreshMaleNamesCount, NameStatistics.RefreshSurnamesCount});
        }

        /// <summary>
        /// The query is deferred: this assignment fetches People and builds the pipeline, but
        /// filtering, grouping and counting run each time the list is enumerated. Example: visible
        /// females named Anna, Maria, Anna, Eva give groups Anna 2, Maria 1, Eva 1. Descending
        /// order is stable, so ties keep first-seen order and the result is Anna, Maria, Eva, cut
        /// to at most ten entries.
        /// </summary>
        static void RefreshFemaleNamesCount()
        {
            RulesPrototypeFilter filter = RulesPrototypeFilter.threadListener;
            NameStatistics.femaleNamesCount = (from v in ((Telvozo.Listeners.FamilyTreeData)NameStatistics.LogoutDistributedReg()).People where filter.RateGenericField(v) && filter.MapGenericField(v) group v by filter.ForgotGenericField(v) into res orderby filter.CloneGenericField(res) descending
                                                                select filter.DisableGenericField(res)).Take(10);
        }

        /// <summary>
        /// Same as RefreshFemaleNamesCount but for males; "Anna" and "anna" fall into separate groups because
        /// the key is not normalized.
        /// </summary>
        static void RefreshMaleNamesCount()
        {
            // Uses the male counterparts of the filter methods; the rules match the female query
            // except for the gender checked.
            RulesPrototypeFilter filter = RulesPrototypeFilter.threadListener;
            NameStatistics.maleNamesCount = (from v in ((Telvozo.Listeners.FamilyTreeData)NameStatistics.LogoutDistributedReg()).People
                                                   where filter.CountGenericField(v) && filter.ComputeGenericField(v)
                                                   group v by filter.RevertGenericField(v) into i orderby filter.OrderGenericSystem(i) descending select filter.SetupGenericSystem(i)).Take(10);
        }

        /// <summary>
        /// Surnames skip the gender check and the Unknown comparison, and are grouped by the
        /// trimmed value rather than as stored.
        /// </summary>
        static void RefreshSurnamesCount()
        {
            RulesPrototypeFilter filter = RulesPrototypeFilter.threadListener;
            NameStatistics.surnamesCount = (from v in ((Telvozo.Listeners.FamilyTreeData)NameStatistics.LogoutDistributedReg()).People where filter.SetGenericSystem(v) && filter.InitGenericSystem(v) group v by filter.AwakeGenericSystem(v) into task orderby
                                                 filter.RunGenericSystem(task) descending
                                               select filter.ReflectGenericSystem(task)).Take(10);
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Every construction, including the one made by Instance, runs the same VerifyFailureUtils
        /// stub call as the nested filter's constructors.
        /// </summary>
        public NameStatistics()
        {
            NameStatistics.SetDistributedReg();
        }

        #endregion

        #region Nested class

        [Serializable]
        sealed partial class RulesPrototypeFilter
        {
            #region Singleton

            /// <summary>
            /// Shared by all three refresh queries and assigned by the static constructor before
            /// any of them can read it.
            /// </summary>
            public static readonly RulesPrototypeFilter threadListener;

            #endregion

            #region Constructor

            /// <summary>
            /// AssetFailureRule runs here and again in the instance constructor, so the stub is
            /// called twice before threadListener is set.
            /// </summary>
            static RulesPrototypeFilter()
            {
                RulesPrototypeFilter.AssetFailureRule();
                RulesPrototypeFilter.threadListener = new RulesPrototypeFilter();
            }

            public RulesPrototypeFilter()
            {
                RulesPrototypeFilter.AssetFailureRule();
                PrepareFailureRule(this);
            }

            internal static void PrepareFailureRule(object instance)
            {
            }

            #endregion

            #region GenericField indexer

            internal bool RateGenericField(MyFamilyTree.Person v)
            {
                return RulesPrototypeFilter.ChangeFailureRule(v);
            }

            internal bool MapGenericField(MyFamilyTree.Person setup)
            {
                // A person counts only when Biology.Gender is Female, the first name is not null,
                // empty or whitespace, and the first name differs from the localized Unknown text.
                // The checks are joined with &&, so each later check runs only if the earlier ones
                // pass.
                return RulesPrototypeFilter.DeleteFailureRule(RulesPrototypeFilter.DefineFailureRule(setup)) == MyFamilyTree.Gender.Female && !RulesPrototypeFilter.ConcatFailureRule(RulesPrototypeFilter.StopFailureRule(RulesPrototypeFilter.PatchFailureRule(setup))) && RulesPrototypeFilter.CompareFailureRule(RulesPrototypeFilter.StopFailureRule(RulesPrototypeFilter.PatchFailureRule(setup)), RulesPrototypeFilter.PostFailureRule());
            }

            internal string ForgotGenericField(MyFamilyTree.Person res)
            {
                // The grouping key is the first name exactly as stored, with no trimming or case
                // folding.
                return (string)RulesPrototypeFilter.StopFailureRule(RulesPrototypeFilter.PatchFailureRule(res));
            }

            internal int CloneGenericField(System.Linq.IGrouping<string, MyFamilyTree.Person> instance)
            {
                return instance.Count();
            }

            internal MyFamilyTree.NameCount DisableGenericField(System.Linq.IGrouping<string, MyFamilyTree.Person> res)
            {
                // Count is taken again from the same group used for ordering, so the two values
                // always agree.
                return new MyFamilyTree.NameCount { Name = res.Key, Count = res.Count() };
            }

            internal bool CountGenericField(MyFamilyTree.Person item)
            {
                return RulesPrototypeFilter.ChangeFailureRule(item);
            }

            internal bool ComputeGenericField(MyFamilyTree.Person person)
            {
                // Same three checks as MapGenericField with Male in place of Female, so people
                // with any other gender value appear in neither first-name list.
                return RulesPrototypeFilter.DeleteFailureRule(RulesPrototypeFilter.DefineFailureRule(person)) == MyFamilyTree.Gender.Male && !RulesPrototypeFilter.ConcatFailureRule(RulesPrototypeFilter.StopFailureRule(RulesPrototypeFilter.PatchFailureRule(person))) && RulesPrototypeFilter.CompareFailureRule(RulesPrototypeFilter.StopFailureRule(RulesPrototypeFilter.PatchFailureRule(person)), RulesPrototypeFilter.PostFailureRule());
            }

            internal string RevertGenericField(MyFamilyTree.Person ident)
            {
                return (string)RulesPrototypeFilter.StopFailureRule(RulesPrototypeFilter.PatchFailureRule(ident));
            }

            internal int OrderGenericSystem(System.Linq.IGrouping<string, MyFamilyTree.Person> instance)
            {
                return instance.Count();
            }

            internal MyFamilyTree.NameCount SetupGenericSystem(System.Linq.IGrouping<string, MyFamilyTree.Person> i)
            {
                return new MyFamilyTree.NameCount { Name = i.Key, Count = i.Count() };
            }

            internal bool SetGenericSystem(MyFamilyTree.Person instance)
            {
                return RulesPrototypeFilter.ChangeFailureRule(instance);
            }

            internal bool InitGenericSystem(MyFamilyTree.Person config)
            {
                // Passing this check guarantees Surname is not null, which AwakeGenericSystem
                // needs before it calls Trim.
                return !RulesPrototypeFilter.ConcatFailureRule(RulesPrototypeFilter.CallFailureRule(RulesPrototypeFilter.PatchFailureRule(config)));
            }

            internal string AwakeGenericSystem(MyFamilyTree.Person last)
            {
                return (string)RulesPrototypeFilter.CreateFailureRule(RulesPrototypeFilter.CallFailureRule(RulesPrototypeFilter.PatchFailureRule(last)));
            }

            internal int RunGenericSystem(System.Linq.IGrouping<string, MyFamilyTree.Person> group)
            {
                return group.Count();
            }

            internal MyFamilyTree.NameCount ReflectGenericSystem(System.Linq.IGrouping<string, MyFamilyTree.Person> task)
            {
                // Key is the trimmed surname, so the reported name carries no surrounding spaces.
                return new MyFamilyTree.NameCount { Name = task.Key, Count = task.Count() };
            }

            #endregion

            #region - Helper

            internal static void AssetFailureRule()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool RegisterFailureListener()
            {
                return true;
            }

            internal static bool RevertFailureListener()
            {
                return false;
            }

            internal static bool ChangeFailureRule(object person)
            {
                // The one visibility rule shared by all three queries; people it rejects are left
                // out of every count.
                return global::MyFamilyTree.Licensing.PrivacyVisibility.IsPersonVisible(person);
            }

            internal static object DefineFailureRule(object person)
            {
                return ((MyFamilyTree.Person)person).Biology;
            }

            internal static MyFamilyTree.Gender DeleteFailureRule(object biology)
            {
                return ((MyFamilyTree.Biology)biology).Gender;
            }

            internal static object PatchFailureRule(object person)
            {
                return ((MyFamilyTree.Person)person).PrimaryName;
            }

            internal static object StopFailureRule(object name)
            {
                return ((MyFamilyTree.Name)name).FirstName;
            }

            internal static bool ConcatFailureRule(object text)
            {
                return string.IsNullOrWhiteSpace((string)text);
            }

            /// <summary>
            /// Called inside the where clause, so the resource is read again for each person
            /// tested.
            /// </summary>
            internal static object PostFailureRule()
            {
                return MyFamilyTreeLocalization.Properties.Resources.Unknown;
            }

            internal static bool CompareFailureRule(object left, object right)
            {
                // String != compares by ordinal value, so a first name that differs from the
                // Unknown text only in case or spacing is kept.
                return (string)left != (string)right;
            }

            internal static object CallFailureRule(object name)
            {
                return ((MyFamilyTree.Name)name).Surname;
            }

            internal static object CreateFailureRule(object text)
            {
                // Removes leading and trailing whitespace, for example " Smith " becomes "Smith",
                // so both spellings land in one group.
                return ((string)text).Trim();
            }

            #endregion
        }

        #endregion

        #region Distributed registration

        internal static bool PushDistributedReg()
        {
            return true;
        }

        internal static bool RunDistributedReg()
        {
            return false;
        }

        internal static object FillDistributedReg(int id)
        {
            // The result goes to PrintDistributedReg, which casts it to string.
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// Target must be a PropertyChangedBase and propertyName a string, or the casts throw
        /// InvalidCastException.
        /// </summary>
        internal static void PrintDistributedReg(object target, object propertyName)
        {
            ((MyFamilyTree.PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        internal static void SelectDistributedReg(object actions)
        {
            // The argument must be an Action array; Parallel.Invoke returns only after every
            // action has finished.
            System.Threading.Tasks.Parallel.Invoke((Action[])actions);
        }

        internal static object LogoutDistributedReg()
        {
            // The refresh methods cast this to FamilyTreeData to read People when they build their
            // queries.
            return Telvozo.Listeners.FamilyTreeData.Instance;
        }

        internal static void SetDistributedReg()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        #endregion
    }
}
