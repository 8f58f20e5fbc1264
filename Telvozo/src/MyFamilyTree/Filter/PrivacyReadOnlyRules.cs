/*
 * Decides whether a person, fact, spouse relationship or packaged file is read-only, with true
 * meaning read-only. Each entry point treats a null object as read-only. Otherwise it reads the
 * IsReadOnly flag of the object's Privacy, through one-line helpers that cast the object
 * parameters to their model types. A fact is checked in a fixed order: its owner person first,
 * then, for family facts, the spouse relationship holding it and that relationship's partner, and
 * only last its own privacy. The nested ContainerParameter carries the fact into the LINQ
 * predicate that finds the holding relationship.
 */
namespace MyFamilyTree.Filter
{
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    internal static partial class PrivacyReadOnlyRules
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPersonReadOnly(object person)
        {
            // A missing person counts as read-only, so IsFactReadOnly, which reaches this method
            // through QuerySupportedRequest, blocks edits instead of dereferencing null.
            if (person == null)
            {
                return true;
            }
            if (IncludeSupportedRequest(ResetSupportedRequest(person)))
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFactReadOnly(object person, object fact)
        {
            ContainerParameter parameter = new ContainerParameter();
            // The cast yields null for a null fact, which the next check turns into read-only; an
            // object of any other type throws InvalidCastException here.
            parameter.exporterParameter = (Fact)fact;
            if (parameter.exporterParameter == null)
            {
                return true;
            }
            // A read-only owner makes every fact of that person read-only, whatever the fact's own
            // privacy says.
            if (QuerySupportedRequest(person))
            {
                return true;
            }
            FactType factType = ConnectSupportedRequest(parameter.exporterParameter);
            // Only family facts, ordinary or LDS, are looked up in a spouse relationship, so only
            // they take the two extra checks below.
            if (factType == FactType.Family || factType == FactType.FamilyLDS)
            {
                // Finds the first relationship whose Facts or LDSFacts collection contains this
                // fact; if none matches, FirstOrDefault gives null.
                SpouseRelationship spouseRelationship = ((Person)person).SpouseRelationships.Where(parameter.FillCallback).FirstOrDefault();
                // A null relationship counts as read-only through IsRelationshipReadOnly, which
                // also keeps the RelationTo access below from running on null.
                if (TestSupportedRequest(spouseRelationship))
                {
                    return true;
                }
                // The partner's privacy also locks a shared family fact, so an editable person
                // married to a read-only partner gets true for their marriage fact.
                if (QuerySupportedRequest(spouseRelationship.RelationTo))
                {
                    return true;
                }
            }
            // Reached only when every earlier check passed, so here the fact's own privacy
            // decides.
            return IncludeSupportedRequest(DisableSupportedRequest(parameter.exporterParameter));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsRelationshipReadOnly(object relationship)
        {
            if (relationship == null)
            {
                return true;
            }
            if (IncludeSupportedRequest(CollectSupportedRequest(relationship)))
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPackagedFileReadOnly(object file, bool strict = false)
        {
            if (file == null)
            {
                return true;
            }
            return IncludeSupportedRequest(FlushSupportedRequest(file));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetSupportedRequest(object person)
        {
            return ((Person)person).Privacy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IncludeSupportedRequest(object privacy)
        {
            // Every entry point gets its final answer from this cast and flag read.
            return ((Privacy)privacy).IsReadOnly;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateSupportedRequest()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectSupportedRequest()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QuerySupportedRequest(object person)
        {
            return IsPersonReadOnly(person);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FactType ConnectSupportedRequest(object fact)
        {
            return ((Fact)fact).FactType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestSupportedRequest(object relationship)
        {
            return IsRelationshipReadOnly(relationship);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableSupportedRequest(object fact)
        {
            return ((Fact)fact).Privacy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectSupportedRequest(object relationship)
        {
            return ((SpouseRelationship)relationship).Privacy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushSupportedRequest(object file)
        {
            return ((PackagedFile)file).Privacy;
        }

        private sealed partial class ContainerParameter
        {
            /// <summary>
            /// IsFactReadOnly sets this before the Where call, and FillCallback reads it for each
            /// relationship, so it must be assigned before the query is enumerated.
            /// </summary>
            public Fact exporterParameter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ContainerParameter()
            {
                LoginFailureConfig();
                WriteFailureConfig(this);
            }

            internal static void WriteFailureConfig(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FillCallback(SpouseRelationship relationship)
            {
                // Matches with Collection.Contains, which uses the fact's equality, testing
                // ordinary facts first; with ||, the LDS collection is searched only when the
                // first lookup misses.
                return ((Collection<Fact>)CheckFailureConfig(relationship)).Contains(exporterParameter) || ((Collection<Fact>)RateFailureConfig(relationship)).Contains(exporterParameter);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void LoginFailureConfig()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RemoveFailureConfig()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyFailureConfig()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CheckFailureConfig(object relationship)
            {
                return ((SpouseRelationship)relationship).Facts;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RateFailureConfig(object relationship)
            {
                return ((SpouseRelationship)relationship).LDSFacts;
            }
        }
    }
}
