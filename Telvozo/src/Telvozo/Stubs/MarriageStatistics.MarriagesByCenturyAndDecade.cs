/*
 * Builds the marriagesByCentury and marriagesByDecade sequences from the People of the
 * FamilyTreeData that InitDistributedBase returns. Each method flattens every person with
 * SelectMany, projects, filters, sorts by two keys, projects again and groups the result into a
 * lookup. If the count check on that lookup returns nonzero, the first and last keys, together
 * with the value from QueryDistributedBase, go to CalendarDateHelpers.GetCenturies or GetDecades,
 * and each resulting period is mapped through a method of the scope object. The scope objects
 * carry the lookup and the queried value between these steps.
 */
using Telvozo.Watchers;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Maps;
using Telvozo.Listeners;
using MyFamilyTree.Messages;
using Telvozo.Services;
using System;
using System.Linq;

namespace Telvozo.Stubs
{
    partial class MarriageStatistics : PropertyChangedBase
    {
        #region Methods

        /// <summary>
        /// Returns early when ConnectDistributedBase gives zero for the lookup, leaving
        /// marriagesByCentury as it was.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void CalculateMarriagesByCentury()
        {
            var scope = default(FactoryStubMap);
            AlwaysFalse();
            var destroyed = AlwaysTrue();
            AlwaysFalse();
            // The scope object is created and filled only on this branch.
            if (destroyed)
            {
                scope = new FactoryStubMap();
                scope._DefinitionDic = QueryDistributedBase();
                // ToLookup enumerates the whole chain at once, so CompareProc runs during this
                // statement, after _DefinitionDic is already set on scope. The lookup keeps its
                // groups in the order their keys first appear in the sorted sequence.
                scope.m_DecoratorDic = ((FamilyTreeData)InitDistributedBase()).People
                    .SelectMany(PolicySchemaDeSerializer.instanceValue.StartObject, PolicySchemaDeSerializer.instanceValue.QueryObject)
                    .Select(PolicySchemaDeSerializer.instanceValue.ConcatObject)
                    .Select(scope.CompareProc)
                    .Where(PolicySchemaDeSerializer.instanceValue.InvokeObject)
                    .OrderBy(PolicySchemaDeSerializer.instanceValue.WriteObject)
                    .ThenBy(PolicySchemaDeSerializer.instanceValue.EnableObject)
                    .Select(PolicySchemaDeSerializer.instanceValue.RateObject)
                    .ToLookup(PolicySchemaDeSerializer.instanceValue.MapObject);
            }
            if (ConnectDistributedBase(scope.m_DecoratorDic) == 0)
                return;
            // The first and last group keys bound the range handed to GetCenturies. Select is
            // deferred, so LogoutProc runs only when marriagesByCentury is enumerated.
            marriagesByCentury = CalendarDateHelpers.GetCenturies(scope._DefinitionDic, scope.m_DecoratorDic.First().Key, scope.m_DecoratorDic.Last().Key)
                .Select(scope.LogoutProc);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void CalculateMarriagesByDecade()
        {
            // Unlike the century method, scope is created before any branch.
            var scope = new ConsumerParamWorker();
            AlwaysFalse();
            // On the false path, execution continues only when AlwaysFalse also returns
            // false, and _ProducerDic keeps its default.
            if (AlwaysTrue())
            {
                scope._ProducerDic = QueryDistributedBase();
            }
            else if (AlwaysFalse())
            {
                return;
            }
            // Same shape as the pipeline in CalculateMarriagesByCentury, but with different selectors.
            scope._PolicyDic = ((FamilyTreeData)InitDistributedBase()).People
                            .SelectMany(PolicySchemaDeSerializer.instanceValue.ForgotObject, PolicySchemaDeSerializer.instanceValue.CloneObject)
                            .Select(PolicySchemaDeSerializer.instanceValue.DisableObject)
                            .Select(scope.CreateProc)
                            .Where(PolicySchemaDeSerializer.instanceValue.CountObject)
                            .OrderBy(PolicySchemaDeSerializer.instanceValue.ComputeObject)
                            .ThenBy(PolicySchemaDeSerializer.instanceValue.RevertObject)
                            .Select(PolicySchemaDeSerializer.instanceValue.OrderProc)
                            .ToLookup(PolicySchemaDeSerializer.instanceValue.SetupProc);
            // A zero result leaves marriagesByDecade unchanged.
            if (TestDistributedBase(scope._PolicyDic) == 0)
                return;
            // DestroyProc runs each time marriagesByDecade is enumerated, including the Count call
            // below.
            marriagesByDecade = CalendarDateHelpers.GetDecades(scope._ProducerDic, scope._PolicyDic.First().Key, scope._PolicyDic.Last().Key)
                .Select(scope.DestroyProc);
            // With 30 decades, Count returns 30, which is over 25, so DisableDistributedBase is
            // called. With exactly 25, it is not called.
            if (marriagesByDecade.Count() > 25)
                DisableDistributedBase();
        }
        #endregion
    }
}
