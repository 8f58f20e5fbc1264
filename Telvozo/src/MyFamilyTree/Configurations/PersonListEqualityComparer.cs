/*
 * Compares lists of Person by membership rather than by order, for use wherever an
 * IEqualityComparer<List<Person>> is accepted. Equals checks for nulls, compares counts and takes
 * a set difference. GetHashCode sorts the people by Id, joins the Ids into one string and hashes
 * that string. The nested AdvisorInitializerAuth keeps one shared instance, and its methods supply
 * the sort-key, projection and join delegates, which are cached in static fields the first time a
 * list is hashed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;


namespace MyFamilyTree.Configurations
{
    partial class PersonListEqualityComparer : IEqualityComparer<List<Person>>
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IEqualityComparer<List<Person>>.Equals(List<Person> def, List<Person> connection)
        {
            // Both lists must be non-null, so two null lists are unequal. Except uses Person's own
            // equality and works as a set, so order and repeats are ignored once the counts match:
            // [A, A, B] and [A, B, B] both have three items and leave nothing after Except, so
            // they count as equal.
            if (def != null && connection != null && def.Count == connection.Count && !def.Except(connection).Any())
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IEqualityComparer<List<Person>>.GetHashCode(List<Person> persons)
        {
            // Null and empty lists share the hash 0.
            if (persons == null || persons.Count == 0)
            {
                return 0;
            }
            // Sorting by Id first makes the hash independent of list order: Ids "b" and "a" sort
            // to "a", "b", join to "ab", and the result is "ab".GetHashCode(). Each delegate is
            // created once and stored, and if two threads race, each stores an equivalent
            // delegate.
            return persons.OrderBy(AdvisorInitializerAuth.m_ComparatorEvent ?? (AdvisorInitializerAuth.m_ComparatorEvent = AdvisorInitializerAuth.m_SetterEvent.CheckResolver))
                .Select(AdvisorInitializerAuth._PrinterEvent ?? (AdvisorInitializerAuth._PrinterEvent = AdvisorInitializerAuth.m_SetterEvent.IncludeResolver))
                .Aggregate(AdvisorInitializerAuth._AttributeEvent ?? (AdvisorInitializerAuth._AttributeEvent = AdvisorInitializerAuth.m_SetterEvent.UpdateResolver))
                .GetHashCode();
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public PersonListEqualityComparer()
        {
            // The stub check runs before the instance is passed to the registration hook, whose
            // body is empty.
            ResetDistributedWatcher();
            IncludeDistributedWatcher(this);
        }

        internal static void IncludeDistributedWatcher(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetDistributedWatcher()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateDistributedWatcher()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectDistributedWatcher() {
            return false;
        }

        [Serializable]
        sealed partial class AdvisorInitializerAuth
        {
            public static readonly AdvisorInitializerAuth m_SetterEvent;

            public static System.Func<Person, string> m_ComparatorEvent;

            public static System.Func<Person, string> _PrinterEvent;

            public static System.Func<string, string, string> _AttributeEvent;

            [MethodImpl(MethodImplOptions.NoInlining)]
            static AdvisorInitializerAuth()
            {
                // The static constructor publishes the single shared instance in m_SetterEvent.
                // The instance constructor also calls ResolveFailurePrinter, so the stub check
                // runs twice during type initialization.
                ResolveFailurePrinter();
                m_SetterEvent = new AdvisorInitializerAuth();
            }


            [MethodImpl(MethodImplOptions.NoInlining)]
            public AdvisorInitializerAuth()
            {
                ResolveFailurePrinter();
                NewFailurePrinter(this);
            }

            internal static void NewFailurePrinter(object instance)
            {
            }

            
            /// <summary>
            /// CheckResolver, used as the sort key, and IncludeResolver, used as the projection,
            /// both return the person's Id as a string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string CheckResolver(Person item)
            {
                return (string)ReadFailurePrinter(item);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string IncludeResolver(Person item)
            {
                return (string)ReadFailurePrinter(item);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string UpdateResolver(string def, string token)
            {
                return (string)MapFailurePrinter(def, token);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ResolveFailurePrinter()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SetFailurePrinter()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StartFailurePrinter()
            {
                return false;
            }
            
            /// <summary>
            /// The item must be an ObjectBase whose Id is a string or null, otherwise the casts
            /// throw InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadFailurePrinter(object a)
            {
                return ((ObjectBase)a).Id;
            }

            /// <summary>
            /// string.Concat treats a null argument as empty, so a null Id adds nothing to the
            /// joined key.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object MapFailurePrinter(object a, object b)
            {
                return string.Concat((string)a, (string)b);
            }

        }
    
    }

}
