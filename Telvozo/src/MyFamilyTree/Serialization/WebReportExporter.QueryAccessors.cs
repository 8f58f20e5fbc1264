/*
 * Provides small helpers used by the web report exporter when it builds calendar, on-this-day and
 * fact pages. The static methods on PageEvent take an untyped argument, cast it to a family-tree
 * or exporter type, and return one property, or they wrap a single library call such as string
 * concatenation, XName conversion, Type lookup or dynamic-binder argument creation. Each of the
 * other nested classes holds its inputs in public fields. Callers fill those fields and then pass
 * one of the class's instance methods as a delegate to LINQ Select or Where. Because those methods
 * read the fields only when the delegate runs, the fields must be set before the resulting
 * sequences are enumerated.
 */
namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        private sealed partial class PageEvent
        {
            /// <summary>
            /// Returns the element count of a Person list passed as object. A non-list argument
            /// throws InvalidCastException, and null passes the cast but throws
            /// NullReferenceException on Count.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int PostFailureField(object target)
            {
                return ((System.Collections.Generic.List<Telvozo.MyFamilyTree.Person>)target).Count;
            }


            /// <summary>
            /// Reads Person.IsLiving from an untyped argument. As with every accessor here, a wrong
            /// runtime type throws InvalidCastException rather than returning false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CompareFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Person)target).IsLiving;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CallFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Person)target).IsTwin;
            }


            /// <summary>
            /// Forwards the integer id to CustomerCustomer.DeleteGenericInitializer and returns its
            /// result unchanged, typed as object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CreateFailureField(int id)
            {
                return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
            }


            /// <summary>
            /// Casts to string first and then to XName, so the argument must be a string at
            /// runtime; any other type fails on the first cast before XName is involved.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InterruptFailureField(object target)
            {
                return (System.Xml.Linq.XName)(string)target;
            }


            /// <summary>
            /// PublishFailureField, AddFailureField and InsertFailureField read the Month, Day and
            /// Year parts of a CalendarItem separately. Each call repeats the cast.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int PublishFailureField(object target)
            {
                return ((WebReportExporter.CalendarItem)target).Month;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int AddFailureField(object target)
            {
                return ((WebReportExporter.CalendarItem)target).Day;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int InsertFailureField(object target)
            {
                return ((WebReportExporter.CalendarItem)target).Year;
            }


            /// <summary>
            /// Returns the priority of a Task passed as object. OrderFailureField below reads the
            /// status of the same type.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.TaskPriority CalcFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Task)target).TaskPriority;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.TaskStatus OrderFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Task)target).TaskStatus;
            }


            /// <summary>
            /// Reads the Id declared on ObjectBase, so the method accepts any object whose runtime
            /// type derives from ObjectBase.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CancelFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.ObjectBase)target).Id;
            }


            /// <summary>
            /// Returns the shared Settings.Default instance without casting. That result can be
            /// passed straight to EnableFailureField, which casts it back to Settings to read one
            /// report flag.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CloneFailureField()
            {
                return Telvozo.MyFamilyTree.Properties.Settings.Default;
            }


            /// <summary>
            /// Reads the report option that controls whether completed tasks appear on the to-do
            /// list. The argument must be a Settings instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool EnableFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Properties.Settings)target).Reports_ToDoListShowCompletedTasks;
            }


            /// <summary>
            /// Joins three strings in order. string.Concat treats a null piece as empty, so ("A",
            /// null, "B") gives "AB"; a non-string argument throws InvalidCastException at its
            /// cast.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RestartFailureField(object first, object second, object third)
            {
                return string.Concat((string)first, (string)second, (string)third);
            }


            /// <summary>
            /// Returns the Content of a ContextEvent from the exporter's own nested type, cast from
            /// object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object AwakeFailureField(object target)
            {
                return ((WebReportExporter.ContextEvent)target).Content;
            }


            /// <summary>
            /// Returns true for null, for the empty string, or for text made only of whitespace.
            /// For example, "   " gives true and " a " gives false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool MoveFailureField(object target)
            {
                return string.IsNullOrWhiteSpace((string)target);
            }


            /// <summary>
            /// ListFailureField and DestroyFailureField form a two-step path: the first returns a
            /// Person's Biology, and the second reads Gender from that Biology. The first result
            /// must be a Biology for the second cast to succeed.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ListFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Person)target).Biology;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.Gender DestroyFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Biology)target).Gender;
            }


            /// <summary>
            /// Returns a Person's PrimaryName. ExcludeFailureField, CustomizeFailureField,
            /// ViewFailureField and SearchFailureField then read name parts from that Name object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PopFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Person)target).PrimaryName;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ExcludeFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Name)target).FullNamesFullSurname;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CustomizeFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Name)target).FirstName;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ViewFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Name)target).Surname;
            }


            /// <summary>
            /// InitFailureField, FindFailureField and ReflectFailureField read the death date,
            /// birth fact and death fact of a Person. The fact values can then go to
            /// UpdateFailureField or IncludeFailureField, which both expect a Fact.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InitFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Person)target).DeathDate;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FindFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Person)target).Birth;
            }


            /// <summary>
            /// Reads a Fact's PlaceDetails. ValidateFailureField reads Description and expects a
            /// Place, so the two apply to different types.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object UpdateFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Fact)target).PlaceDetails;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ValidateFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Place)target).Description;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReflectFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Person)target).Death;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ResetFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.SpouseRelationship)target).PrimaryMarriage;
            }


            /// <summary>
            /// Returns a Fact's FactDate. QueryFailureField then reads DisplayDate from a
            /// CustomDate, so that chain works only when the date object is a CustomDate.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object IncludeFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Fact)target).FactDate;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object QueryFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.CustomDate)target).DisplayDate;
            }


            /// <summary>
            /// Forwards an integer token to DispatcherStubMap.LoginFailureUtils and returns the
            /// type handle it yields. TestFailureField converts such a handle into a Type.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.RuntimeTypeHandle ConnectFailureField(int token)
            {
                return Telvozo.Maps.DispatcherStubMap.LoginFailureUtils(token);
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Type TestFailureField(System.RuntimeTypeHandle handle)
            {
                return System.Type.GetTypeFromHandle(handle);
            }


            /// <summary>
            /// Creates a dynamic-binder argument description from the given flags and name. The
            /// name argument must be a string or null at runtime.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DisableFailureField(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags flags, object name)
            {
                return Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(flags, (string)name);
            }


            /// <summary>
            /// CollectFailureField and SortFailureField read the Region and Difference of an
            /// MtDNASNP.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CollectFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.MtDNASNP)target).Region;
            }


            /// <summary>
            /// Compares by string value using ordinal, case-sensitive equality. Two nulls are
            /// equal, null against "" is not equal, and "A" against "a" is not equal; both
            /// arguments must be strings or null.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool FlushFailureField(object left, object right)
            {
                return (string)left == (string)right;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SortFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.MtDNASNP)target).Difference;
            }


            /// <summary>
            /// Formats two values into a composite format string; for example, "{0}-{1}" with 3 and
            /// 4 gives "3-4". A null format throws, and a placeholder above {1} throws
            /// FormatException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object VisitFailureField(object format, object first, object second)
            {
                return string.Format((string)format, first, second);
            }


            /// <summary>
            /// Reads the parent–child modifier of a ParentRelationship that is passed as object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.ParentChildModifier GetFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.ParentRelationship)target).ParentChildModifier;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SearchFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.Name)target).FirstNameSoundexCode;
            }
        }


        /// <summary>
        /// Holds a nullable lower bound in algoPool and a nullable upper bound in dispatcherPool.
        /// CollectTask tests each on-this-day event's Days value against these two bounds.
        /// </summary>
        private sealed class MapPredicateLicense
        {
            public System.Nullable<double> algoPool;
            public System.Nullable<double> dispatcherPool;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MapPredicateLicense()
            {
                // The constructor runs the shared ContextPublisherStub check through
                // PushFailureField before handing itself to the empty RunFailureField. The other
                // helper classes here follow the same two-step pattern.
                PushFailureField();
                RunFailureField(this);
            }

            internal static void RunFailureField(object instance)
            {
            }


            /// <summary>
            /// Tests whether an event falls inside the inclusive range from algoPool to
            /// dispatcherPool. The form GetValueOrDefault() &amp; HasValue matches lifted nullable
            /// comparison, so a null bound makes the test false instead of meaning no limit. For
            /// example, with bounds 10 and 30, Days 15 gives true, Days 10 and 30 give true, and
            /// Days 40 gives false. With algoPool null, Days 0 still gives false even though 0
            /// &gt;= 0.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CollectTask(Telvozo.MyFamilyTree.OnThisDayEvent dayEvent)
            {
                double days = FillFailureField(dayEvent);
                System.Nullable<double> bound = algoPool;
                // The non-short-circuit & evaluates both sides. Because GetValueOrDefault() on a
                // null bound returns 0, HasValue is what makes the test fail.
                if (days >= bound.GetValueOrDefault() & bound.HasValue)
                {
                    // Days is read a second time instead of reusing the first value, so both
                    // comparisons see whatever the Days property returns at each read.
                    double daysAgain = FillFailureField(dayEvent);
                    bound = dispatcherPool;
                    return daysAgain <= bound.GetValueOrDefault() & bound.HasValue;
                }
                return false;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PushFailureField()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SetupFailureField()
            {
                return true;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ComputeFailureField()
            {
                return false;
            }


            /// <summary>
            /// Reads Days from an OnThisDayEvent passed as object. A different runtime type throws
            /// InvalidCastException before either bound is checked.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static double FillFailureField(object target)
            {
                return ((Telvozo.MyFamilyTree.OnThisDayEvent)target).Days;
            }
        }


        /// <summary>
        /// Holds a person sequence in iteratorPool. ReadTask hands that sequence back when it is
        /// used as a per-file delegate.
        /// </summary>
        private sealed class MessageParamWorker
        {
            public System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Person> iteratorPool;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MessageParamWorker()
            {
                LogoutFailureField();
                SetFailureField(this);
            }

            internal static void SetFailureField(object instance)
            {
            }


            /// <summary>
            /// Returns the reference stored in iteratorPool without copying or enumerating it. The
            /// result is null until a caller assigns the field, and if that sequence is lazy,
            /// callers see its current contents each time they enumerate it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Person> ReadTask(Telvozo.MyFamilyTree.PackagedFile file)
            {
                return iteratorPool;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void LogoutFailureField()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PrintFailureField()
            {
                return true;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SelectFailureField()
            {
                return false;
            }
        }


        /// <summary>
        /// Holds the Fact in _ExpressionPool. InstantiateTask pairs that fact with each witness's
        /// person and witness type.
        /// </summary>
        private sealed class InstanceAnnotationMock
        {
            public Telvozo.MyFamilyTree.Fact _ExpressionPool;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public InstanceAnnotationMock()
            {
                NewFailureField();
                ReadFailureField(this);
            }

            internal static void ReadFailureField(object instance)
            {
            }


            /// <summary>
            /// Looks up the witness's person in the shared FamilyTreeData people collection by
            /// PersonId, passing null as Find's second argument. It then bundles the stored fact,
            /// that person and the witness type into a new RequestStubService. A null witness
            /// throws NullReferenceException before the lookup runs.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Services.RequestStubService<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.FactWitnessType> InstantiateTask(Telvozo.MyFamilyTree.FactWitness witness)
            {
                return new Telvozo.Services.RequestStubService<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.FactWitnessType>(_ExpressionPool, Telvozo.Listeners.FamilyTreeData.Instance.People.Find(witness.PersonId, null), witness.Type);
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void NewFailureField()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StartFailureField()
            {
                return true;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ResolveFailureField()
            {
                return false;
            }
        }


        /// <summary>
        /// Holds a person in _ProccesorPool and an exporter in m_RecordPool. InterruptTask uses
        /// both to turn a fact's witnesses into fact, person and type triples.
        /// </summary>
        private sealed class ReponsePublisherStub
        {
            public Telvozo.MyFamilyTree.Person _ProccesorPool;
            public WebReportExporter m_RecordPool;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReponsePublisherStub()
            {
                RemoveFailureField();
                VerifyFailureField(this);
            }

            internal static void VerifyFailureField(object instance)
            {
            }


            /// <summary>
            /// Builds a lazy query over the fact's witnesses. Witnesses pass through the exporter's
            /// CreateHelper filter and are then mapped by ErrorServiceConfig.CheckTask.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Collections.Generic.IEnumerable<Telvozo.Services.RequestStubService<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.FactWitnessType>> InterruptTask(Telvozo.MyFamilyTree.Fact fact)
            {
                // A new ErrorServiceConfig is created on each call. Each returned sequence
                // therefore keeps its own fact, and a later call cannot change the fact seen by an
                // earlier sequence.
                WebReportExporter.ErrorServiceConfig scope = new WebReportExporter.ErrorServiceConfig();
                scope.observerPool = this;
                scope.m_TemplatePool = fact;
                // The CreateHelper delegate is bound to m_RecordPool here, so m_RecordPool must be
                // set before this call. In contrast, CheckTask reads observerPool._ProccesorPool
                // only during enumeration, so a person changed after the call but before
                // enumeration appears in the results. A null Witnesses collection makes Where
                // throw at once.
                return System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.FactWitness, Telvozo.Services.RequestStubService<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.FactWitnessType>>(System.Linq.Enumerable.Where<Telvozo.MyFamilyTree.FactWitness>((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.FactWitness>)scope.m_TemplatePool.Witnesses, new System.Func<Telvozo.MyFamilyTree.FactWitness, bool>(m_RecordPool.CreateHelper)), new System.Func<Telvozo.MyFamilyTree.FactWitness, Telvozo.Services.RequestStubService<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.FactWitnessType>>(scope.CheckTask));
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void RemoveFailureField()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool MapFailureField()
            {
                return true;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ManageFailureField()
            {
                return false;
            }
        }


        /// <summary>
        /// Holds the fact and the owning ReponsePublisherStub for one InterruptTask call. CheckTask
        /// reads both fields each time Select invokes it.
        /// </summary>
        private sealed class ErrorServiceConfig
        {
            public Telvozo.MyFamilyTree.Fact m_TemplatePool;
            public WebReportExporter.ReponsePublisherStub observerPool;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ErrorServiceConfig()
            {
                CheckFailureField();
                RateFailureField(this);
            }

            internal static void RateFailureField(object instance)
            {
            }


            /// <summary>
            /// Pairs the stored fact with the person currently held by observerPool and the
            /// witness's own type. Every produced triple carries the same fact and person, and only
            /// the type varies per witness. A null observerPool throws NullReferenceException here,
            /// during enumeration.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Services.RequestStubService<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.FactWitnessType> CheckTask(Telvozo.MyFamilyTree.FactWitness item)
            {
                return new Telvozo.Services.RequestStubService<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.FactWitnessType>(m_TemplatePool, observerPool._ProccesorPool, item.Type);
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CheckFailureField()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool LoginFailureField()
            {
                return true;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool WriteFailureField()
            {
                return false;
            }
        }


        /// <summary>
        /// Holds a nullable date limit in m_DecoratorPool, the exporter in producerPool, and a list
        /// of calendar items in m_PolicyPool. IncludeTask and UpdateTask use the limit as a filter,
        /// and CallTask uses the exporter and list to build XML for a date.
        /// </summary>
        private sealed class DefinitionPool
        {
            public System.Nullable<double> m_DecoratorPool;
            public WebReportExporter producerPool;
            public System.Collections.Generic.List<WebReportExporter.CalendarItem> m_PolicyPool;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DefinitionPool()
            {
                CalculateFailureField();
                InvokeFailureField(this);
            }

            internal static void InvokeFailureField(object instance)
            {
            }


            /// <summary>
            /// Accepts an entry only if its date is a single day whose first date is strictly
            /// earlier than m_DecoratorPool. For example, with a limit of 500, a first date of 499
            /// passes and a first date of 500 fails. A null limit rejects every entry.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IncludeTask(Telvozo.Listeners.AdapterSystem<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.CustomDate> entry)
            {
                // FirstDate.Value is read only after IsSingleDay accepts the date, so the Value
                // access is guarded by that check.
                if (Telvozo.Watchers.CalendarDateHelpers.IsSingleDay(entry.bd))
                {
                    double firstDate = entry.bd.FirstDate.Value;
                    System.Nullable<double> limit = m_DecoratorPool;
                    return firstDate < limit.GetValueOrDefault() & limit.HasValue;
                }
                return false;
            }


            /// <summary>
            /// Applies the same single-day and strictly-before-limit test as IncludeTask to a
            /// different entry type. Here the date comes from FlushInitializer, which is called
            /// once for the check and again for the value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool UpdateTask(Telvozo.Services.CandidateStubService<Telvozo.Shared.FactorySystem<Telvozo.Stubs.IssuerPublisherStub<MyFamilyTree.Identifiers.RegistryBridgeID<MyFamilyTree.Workers.AttrParamWorker<Telvozo.MyFamilyTree.Family, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.SpouseLink>, Telvozo.MyFamilyTree.Fact>, Telvozo.MyFamilyTree.CustomDate> entry)
            {
                if (Telvozo.Watchers.CalendarDateHelpers.IsSingleDay(entry.FlushInitializer()))
                {
                    double firstDate = entry.FlushInitializer().FirstDate.Value;
                    System.Nullable<double> limit = m_DecoratorPool;
                    return firstDate < limit.GetValueOrDefault() & limit.HasValue;
                }
                return false;
            }


            /// <summary>
            /// Pairs the date with the XElement that the exporter's CloneAttribute builds from the
            /// stored calendar items, the report's calendar descriptor and that date. The
            /// exporter's exporterConnection must be a WebReportSettings, or the cast throws
            /// InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal MyFamilyTree.Messages.SetterErrorMessage<Telvozo.MyFamilyTree.Date, System.Xml.Linq.XElement> CallTask(Telvozo.MyFamilyTree.Date instance)
            {
                return new MyFamilyTree.Messages.SetterErrorMessage<Telvozo.MyFamilyTree.Date, System.Xml.Linq.XElement>(instance, producerPool.CloneAttribute(m_PolicyPool, ((Telvozo.Services.WebReportSettings)producerPool.exporterConnection).CalendarDescriptor, instance));
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CalculateFailureField()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InstantiateFailureField()
            {
                return true;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ForgotFailureField()
            {
                return false;
            }
        }


        private sealed partial class ValErrorMessage
        {
            /// <summary>
            /// These fields hold the calendar descriptor used for all day formatting and the
            /// calendar items to render. The remaining fields hold the exporter, two integers and a
            /// date, which this class's other members read.
            /// </summary>
            public Telvozo.MyFamilyTree.CalendarDescriptor _RegistryPool;
            public System.Collections.Generic.IEnumerable<WebReportExporter.CalendarItem> m_EventPool;
            public WebReportExporter m_ClientPool;
            public int creatorPool;
            public int poolPool;
            public Telvozo.MyFamilyTree.Date valuePool;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ValErrorMessage()
            {
                RevertFailureField();
                AssetFailureList(this);
            }

            internal static void AssetFailureList(object instance)
            {
            }


            /// <summary>
            /// Builds one element for a single day number. The element name, one attribute name and
            /// that attribute's value come from PrepareFailureList with fixed arguments, and the
            /// names pass through ChangeFailureList. The day text is formatted by the stored
            /// calendar descriptor with the leap-day flag fixed to false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Xml.Linq.XElement PushTask(int day)
            {
                return new System.Xml.Linq.XElement((System.Xml.Linq.XName)ChangeFailureList(PrepareFailureList(169276)), new object[]{new System.Xml.Linq.XAttribute((System.Xml.Linq.XName)ChangeFailureList(PrepareFailureList(169136)), PrepareFailureList(217546)), Telvozo.Authentication.CalendarDateFormatter.GetFormattedDayString(_RegistryPool, new System.Nullable<int>(day), false, Telvozo.Authentication.PiePoints.Day)});
            }


            /// <summary>
            /// Builds one day element for the given date with three content parts: the formatted
            /// day text, the value from DefineFailureList, and one entry for each calendar item
            /// that survives the pipeline below.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.Xml.Linq.XElement InsertTask(Telvozo.MyFamilyTree.Date value)
            {
                // The TokenErrorMessage instance carries this call's date and owner. Its
                // CreateTask method is the first projection in the item pipeline.
                WebReportExporter.TokenErrorMessage scope = new WebReportExporter.TokenErrorMessage();
                CountFailureField();
                // listenerPool is assigned only when RegisterFailureField returns false. Otherwise
                // that field keeps its default on this scope object.
                if (!RegisterFailureField())
                {
                    scope.listenerPool = this;
                }
                // The date is stored on the scope before the pipeline is built and run, so
                // CreateTask can see this call's date.
                scope._DicPool = value;

                object elementName = ChangeFailureList(PrepareFailureList(169276));
                object[] content = new object[3];
                Telvozo.MyFamilyTree.Date date = scope._DicPool;
                // Unlike PushTask, the leap-day flag comes from the date itself. The day is
                // converted to int before it is wrapped in a nullable.
                content[0] = Telvozo.Authentication.CalendarDateFormatter.GetFormattedDayString(_RegistryPool, new System.Nullable<int>((int)date.Day), date.IsLeapDay, Telvozo.Authentication.PiePoints.Day);
                content[1] = DefineFailureList();

                // Each calendar item is first projected by CreateTask into a value that pairs the
                // item with a double.
                var decorated = System.Linq.Enumerable.Select<WebReportExporter.CalendarItem, MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>>(m_EventPool, new System.Func<WebReportExporter.CalendarItem, MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>>(scope.CreateTask));
                // TestTask then attaches a calendar date computed from that value under the stored
                // descriptor.
                var identified = System.Linq.Enumerable.Select<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>>(decorated, new System.Func<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>>(TestTask));
                // ListTask wraps each paired value together with its date, giving the shape that
                // the shared filter expects.
                var wrapped = System.Linq.Enumerable.Select<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.Stubs.GetterPublisherStub<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.MyFamilyTree.Date>>(identified, new System.Func<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.Stubs.GetterPublisherStub<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.MyFamilyTree.Date>>(ListTask));
                // The filter delegate is created from PageEvent.m_AttrEvent.CallDescriptor on
                // first use and cached in m_ObjectEvent. Later calls reuse it without allocating a
                // new delegate.
                var filtered = System.Linq.Enumerable.Where<Telvozo.Stubs.GetterPublisherStub<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.MyFamilyTree.Date>>(wrapped, WebReportExporter.PageEvent.m_ObjectEvent ?? (WebReportExporter.PageEvent.m_ObjectEvent = new System.Func<Telvozo.Stubs.GetterPublisherStub<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.MyFamilyTree.Date>, bool>(WebReportExporter.PageEvent.m_AttrEvent.CallDescriptor)));
                // DeleteTask turns each surviving wrapper into an object array. The XElement
                // constructor enumerates this lazy sequence while it builds the element, so every
                // projection and the filter run before InsertTask returns.
                content[2] = System.Linq.Enumerable.Select<Telvozo.Stubs.GetterPublisherStub<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.MyFamilyTree.Date>, object[]>(filtered, new System.Func<Telvozo.Stubs.GetterPublisherStub<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.MyFamilyTree.Date>, object[]>(DeleteTask));

                return new System.Xml.Linq.XElement((System.Xml.Linq.XName)elementName, content);
            }


            /// <summary>
            /// Computes the date that InsertTask's pipeline attaches to an item. It passes the
            /// value found through InterruptInitializer and FindResolver to
            /// CalendarDateHelpers.GetDate with the stored calendar descriptor, then pairs that
            /// date with the original entry.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date> TestTask(MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double> entry)
            {
                return new MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>(entry, Telvozo.Watchers.CalendarDateHelpers.GetDate(_RegistryPool, entry.InterruptInitializer().FindResolver()));
            }
        }
    }
}
