/*
 * Decides whether a fact row stays visible under a text search. FilterCallback, the override of
 * FlagFilter, casts each item to FactViewModel and tries one field after another against the
 * inherited Matches, returning true on the first hit and false when none hit. Fourteen bool
 * fields, each with its own getter/setter pair, switch optional fields into or out of the search,
 * and a change takes effect on the next FilterCallback. The one-line static helpers at the end do
 * every cast and property read the filter needs. Before any text is compared, facts of a living
 * current person are narrowed to those flagged as living facts.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;

namespace Telvozo.Mocks
{
    using Listeners;
    using MyFamilyTree;
    using Stubs;

    /// <summary>
    /// Every flag starts false, so until setters turn more on, only the always-tried fields are
    /// searched: tag, date summary, place description, and the first date when PrepareProcess
    /// allows it.
    /// </summary>
    internal sealed class FactSearchFilter : FlagFilter
    {
        private bool m_ObjectProxy;
        private bool m_ProcProxy;
        private bool _FieldAdapter;
        private bool systemAdapter;
        private bool m_InitializerAdapter;
        private bool m_PublisherAdapter;
        private bool m_CodeAdapter;
        private bool annotationAdapter;
        private bool stubAdapter;
        private bool m_ParamAdapter;
        private bool bridgeAdapter;
        private bool schemaAdapter;
        private bool _ServiceAdapter;
        private bool errorAdapter;

        #region Mocking

        internal bool IncludeRule()
        {
            return m_ObjectProxy;
        }
        internal void UpdateRule(bool isinstance)
        {
            m_ObjectProxy = isinstance;
        }

        /// <summary>
        /// PushRule/InsertRule gate matching against Details and NumberDetails.
        /// </summary>
        internal bool PushRule()
        {
            return m_ProcProxy;
        }
        internal void InsertRule(bool appendlast)
        {
            m_ProcProxy = appendlast;
        }

        /// <summary>
        /// ListRule/DeleteRule gate matching against Cause.
        /// </summary>
        internal bool ListRule()
        {
            return _FieldAdapter;
        }
        internal void DeleteRule(bool extractspec)
        {
            _FieldAdapter = extractspec;
        }

        internal bool CompareRule()
        {
            return systemAdapter;
        }
        internal void LogoutRule(bool isparam)
        {
            systemAdapter = isparam;
        }

        internal bool DestroyRule()
        {
            return m_InitializerAdapter;
        }
        internal void ViewRule(bool insertres)
        {
            m_InitializerAdapter = insertres;
        }

        internal bool SelectRule()
        {
            return m_PublisherAdapter;
        }
        internal void StopRule(bool ignoreparam)
        {
            m_PublisherAdapter = ignoreparam;
        }

        /// <summary>
        /// LoginRule/PatchRule gate matching against ResponsibleAgency.
        /// </summary>
        internal bool LoginRule()
        {
            return m_CodeAdapter;
        }
        internal void PatchRule(bool setfirst)
        {
            m_CodeAdapter = setfirst;
        }

        /// <summary>
        /// ValidateRule/ChangeRule gate matching against ReligiousAffiliation.
        /// </summary>
        internal bool ValidateRule()
        {
            return annotationAdapter;
        }
        internal void ChangeRule(bool doi)
        {
            annotationAdapter = doi;
        }

        /// <summary>
        /// QueryRule/ConcatRule gate matching against the localized temple code, and only for LDS
        /// facts.
        /// </summary>
        internal bool QueryRule()
        {
            return stubAdapter;
        }
        internal void ConcatRule(bool isreference)
        {
            stubAdapter = isreference;
        }

        /// <summary>
        /// WriteRule/EnableRule gate the ordinance date-status checks at the end of FilterCallback;
        /// when false, any fact not matched earlier is rejected there.
        /// </summary>
        internal bool WriteRule()
        {
            return m_ParamAdapter;
        }
        internal void EnableRule(bool validateident)
        {
            m_ParamAdapter = validateident;
        }

        /// <summary>
        /// MapRule/ForgotRule gate the scan over the text of every note attached to the fact.
        /// </summary>
        internal bool MapRule()
        {
            return bridgeAdapter;
        }
        internal void ForgotRule(bool isdef)
        {
            bridgeAdapter = isdef;
        }

        internal bool DisableRule()
        {
            return schemaAdapter;
        }
        internal void CountRule(bool referencereguired)
        {
            schemaAdapter = referencereguired;
        }

        /// <summary>
        /// RevertRule/OrderIndexer gate matching against the full address summary.
        /// </summary>
        internal bool RevertRule()
        {
            return _ServiceAdapter;
        }
        internal void OrderIndexer(bool insertitem)
        {
            _ServiceAdapter = insertitem;
        }

        internal bool SetIndexer()
        {
            return errorAdapter;
        }
        internal void InitIndexer(bool loadinstance)
        {
            errorAdapter = loadinstance;
        }
        
        #endregion
        
		public override bool FilterCallback(object asset)
		{
            FactViewModel fac;
            IEnumerator<Note> noteset;
            LDSFact ldsfact;
            LDSBaptismFact baptismfact;
            LDSEndowmentFact endowmentfact;
            LDSChildSealingFact childsealingfact;
            LDSSpouseSealingFact spousesealingfact;

            // The cast throws on an item that is not a FactViewModel, while a null item passes the
            // cast and is rejected just below.
            fac = (FactViewModel)asset;
            if (fac == null)
            {
                return false;
            }
            // With no current person in the shared FamilyTreeData, every fact is hidden.
            if (((FamilyTreeData)RateDistributedTag()).People.Current == null)
            {
                return false;
            }
            // For a living person, a fact whose IsLivingFact is false is hidden even if its text
            // would match, because this check runs before the empty-filter shortcut.
            if (InstantiateDistributedTag(((FamilyTreeData)RateDistributedTag()).People.Current))
            {
                if (!CalculateDistributedTag(ForgotDistributedTag(fac)))
                {
                    return false;
                }
            }
            // An empty filter accepts every fact that got past the person checks above.
            if (IsEmpty)
            {
                return true;
            }
            // The localized tag of the underlying fact is always compared, whatever the flags say.
            if (Matches((string)InvokeDistributedTag(ForgotDistributedTag(fac))))
            {
                return true;
            }
            if (PushRule())
            {
                if (Matches((string)CountDistributedTag(fac)))
                {
                    return true;
                }
                // NumberDetails is nullable: a value of 3 is matched as the string "3", and an
                // absent value hands null to Matches.
                if (Matches(fac.NumberDetails.HasValue ? fac.NumberDetails.Value.ToString() : null))
                {
                    return true;
                }
            }
            // PrepareProcess, from the base class, decides whether the first date of the displayed
            // date is compared as a date through MatchesDate.
            if (PrepareProcess())
            {
                if (MatchesDate(((CustomDate)RevertDistributedTag(RegisterDistributedTag(fac))).FirstDate))
                {
                    return true;
                }
            }
            // The date's text summary and the place description are tried on every call, not
            // behind a flag.
            if (Matches((string)AssetDistributedServer(RevertDistributedTag(RegisterDistributedTag(fac)))))
            {
                return true;
            }
            if (Matches((string)ChangeDistributedServer(PrepareDistributedServer(fac))))
            {
                return true;
            }
            if (LoginRule())
            {
                if (Matches((string)DefineDistributedServer(fac)))
                {
                    return true;
                }
            }
            if (ValidateRule())
            {
                if (Matches((string)DeleteDistributedServer(fac)))
                {
                    return true;
                }
            }
            if (ListRule())
            {
                if (Matches((string)PatchDistributedServer(fac)))
                {
                    return true;
                }
            }
            if (MapRule())
            {
                // The try/finally disposes the note enumerator even when a match returns from
                // inside the loop.
                noteset = ((NoteCollection)StopDistributedServer(fac)).Notes.GetEnumerator();
                try
                {
                    while (PostDistributedServer(noteset))
                    {
                        var note = noteset.Current;
                        if (Matches((string)ConcatDistributedServer(note)))
                        {
                            return true;
                        }
                    }
                }
                finally
                {
                    if (noteset != null)
                    {
                        CompareDistributedServer(noteset);
                    }
                }
            }
            if (RevertRule())
            {
                if (Matches((string)CreateDistributedServer(CallDistributedServer(fac))))
                {
                    return true;
                }
            }
            if (QueryRule())
            {
                if (InterruptDistributedServer(fac))
                {
                    // Only LDSFact instances carry a temple code; for any other fact the as-cast
                    // yields null and this step is skipped.
                    if ((ldsfact = ForgotDistributedTag(fac) as LDSFact) != null)
                    {
                        if (Matches((string)AddDistributedServer((System.Enum)PublishDistributedServer(ldsfact))))
                        {
                            return true;
                        }
                    }
                }
            }
            // Past this point only ordinance date statuses remain, so a fact is rejected unless
            // WriteRule is on and it is an LDS fact.
            if (!WriteRule())
            {
                return false;
            }
            if (!InterruptDistributedServer(fac))
            {
                return false;
            }

            ForgotDistributedTag(fac);

            // Each ordinance subtype is tried in turn. Its matching Is…Fact flag must also hold
            // before its date-status enum is localized and compared. For example, an
            // LDSBaptismFact with IsBaptismFact false skips the baptism check and is still offered
            // to the later subtype checks.
            if ((baptismfact = ForgotDistributedTag(fac) as LDSBaptismFact) != null)
            {
                if (InsertDistributedServer(baptismfact))
                {
                    if (Matches((string)AddDistributedServer((System.Enum)CalcDistributedServer(baptismfact))))
                    {
                        return true;
                    }
                }
            }
            if ((endowmentfact = ForgotDistributedTag(fac) as LDSEndowmentFact) != null)
            {
                if (OrderDistributedServer(endowmentfact))
                {
                    if (Matches((string)AddDistributedServer((System.Enum)CancelDistributedServer(endowmentfact))))
                    {
                        return true;
                    }
                }
            }
            if ((childsealingfact = ForgotDistributedTag(fac) as LDSChildSealingFact) != null)
            {
                if (CloneDistributedServer(childsealingfact))
                {
                    if (Matches((string)AddDistributedServer((System.Enum)EnableDistributedServer(childsealingfact))))
                    {
                        return true;
                    }
                }
            }
            if ((spousesealingfact = ForgotDistributedTag(fac) as LDSSpouseSealingFact) != null)
            {
                if (RestartDistributedServer(spousesealingfact))
                {
                    if (Matches((string)AddDistributedServer((System.Enum)AwakeDistributedServer(spousesealingfact))))
                    {
                        return true;
                    }
                }
            }
			return false;
		}


        /// <summary>
        /// Each helper below does one cast and one property read, so a wrong object type throws
        /// InvalidCastException rather than giving null.
        /// </summary>
        internal static bool WriteDistributedTag() => true;
        internal static bool CheckDistributedTag() => false;
        /// <summary>
        /// Filtering reads the shared FamilyTreeData.Instance, so results follow whichever person
        /// is current there at the time of each call.
        /// </summary>
        internal static object RateDistributedTag() => FamilyTreeData.Instance;
        internal static bool InstantiateDistributedTag(object a) => ((Person)a).IsLiving;
        internal static object ForgotDistributedTag(object a) => ((FactViewModel)a).CurrentFact;
        internal static bool CalculateDistributedTag(object a) => ((Fact)a).IsLivingFact;
        internal static object InvokeDistributedTag(object a) => ((Fact)a).LocalizedTag;
        internal static object CountDistributedTag(object a) => ((FactViewModel)a).Details;
        internal static object RegisterDistributedTag(object a) => ((FactViewModel)a).FactDate;
        internal static object RevertDistributedTag(object a) => ((CustomDate)a).DisplayDate;
        internal static object AssetDistributedServer(object a) => ((CustomDate)a).TextSummary;
        internal static object PrepareDistributedServer(object a) => ((FactViewModel)a).PlaceDetails;
        internal static object ChangeDistributedServer(object a) => ((Place)a).Description;
        internal static object DefineDistributedServer(object a) => ((FactViewModel)a).ResponsibleAgency;
        internal static object DeleteDistributedServer(object a) => ((FactViewModel)a).ReligiousAffiliation;
        internal static object PatchDistributedServer(object a) => ((FactViewModel)a).Cause;
        internal static object StopDistributedServer(object a) => ((FactViewModel)a).Notes;
        internal static object ConcatDistributedServer(object a) => ((Note)a).Text;
        /// <summary>
        /// MoveNext and Dispose go through the non-generic IEnumerator and through IDisposable,
        /// both of which IEnumerator&lt;Note&gt; implements.
        /// </summary>
        internal static bool PostDistributedServer(object a) => ((System.Collections.IEnumerator)a).MoveNext();
        internal static void CompareDistributedServer(object a) => ((IDisposable)a).Dispose();
        internal static object CallDistributedServer(object a) => ((FactViewModel)a).FullAddress;
        internal static object CreateDistributedServer(object a) => ((Address)a).TextSummary;
        internal static bool InterruptDistributedServer(object a) => ((FactViewModel)a).IsLDSFact;
        internal static LDSTempleCode PublishDistributedServer(object a) => ((LDSFact)a).TempleCode;
        /// <summary>
        /// Enum values are turned into text with LocalizedValue, so temple codes and date statuses
        /// are matched in their localized wording, not by their member names.
        /// </summary>
        internal static object AddDistributedServer(Enum source) => global::MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(source);
        internal static bool InsertDistributedServer(object a) => ((LDSFact)a).IsBaptismFact;
        internal static LDSBaptismDateStatus CalcDistributedServer(object a) => ((LDSBaptismFact)a).BaptismDateStatus;
        internal static bool OrderDistributedServer(object a) => ((LDSFact)a).IsEndowmentFact;
        internal static LDSEndowmentDateStatus CancelDistributedServer(object a) => ((LDSEndowmentFact)a).EndowmentDateStatus;
        internal static bool CloneDistributedServer(object a) => ((LDSFact)a).IsChildSealingFact;
        internal static LDSChildSealingDateStatus EnableDistributedServer(object a) => ((LDSChildSealingFact)a).ChildSealingDateStatus;
        internal static bool RestartDistributedServer(object a) => ((LDSFact)a).IsSpouseSealingFact;
        internal static LDSSpouseSealingDateStatus AwakeDistributedServer(object a) => ((LDSSpouseSealingFact)a).SpouseSealingDateStatus;
        internal static void MoveDistributedServer() => ContextPublisherStub.VerifyFailureUtils();


        /// <summary>
        /// Construction runs MoveDistributedServer, which forwards to
        /// ContextPublisherStub.VerifyFailureUtils, before any flag is set.
        /// </summary>
        public FactSearchFilter() => MoveDistributedServer();

    }
}
