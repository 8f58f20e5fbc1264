/*
 * Decides whether a fact item passes a list filter. The hide flags first drop whole fact
 * categories. If the base filter is empty, every remaining fact passes. Otherwise the fact's
 * display string goes to Matches.
 */
using System;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Exceptions
{
    sealed class FactTypeFilter : Telvozo.MyFamilyTree.Filter
    {
        internal bool HideIndividualFacts { get; set; }

        internal bool HideLdsFacts { get; set; }

        internal bool HideFamilyFacts { get; set; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object instance)
        {
            // An argument of another type makes this cast throw; only null reaches the false
            // return below.
            FactItem fact = (FactItem)instance;
            if (fact == null)
            {
                return false;
            }

            FactType type = GetFactType(fact);
            // FamilyLDS counts as both family and LDS, so either flag hides it; with HideLdsFacts
            // true and HideFamilyFacts false, a FamilyLDS fact still returns false at the LDS
            // check.
            if (HideFamilyFacts && (type == FactType.Family || type == FactType.FamilyLDS))
            {
                return false;
            }
            // The default FactType value is treated as an individual fact and hidden with them.
            if (HideIndividualFacts && (type == default(FactType) || type == FactType.Individual))
            {
                return false;
            }
            if (HideLdsFacts && (type == FactType.LDS || type == FactType.FamilyLDS))
            {
                return false;
            }
            // Only facts that no hide flag removed get here, and an empty filter keeps all of
            // them.
            if (IsEmpty)
            {
                return true;
            }
            return Matches((string)GetDisplayString(fact));
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public FactTypeFilter()
        {
            VerifyFailures();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static FactType GetFactType(object fact)
        {
            return ((FactItem)fact).Type;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetDisplayString(object fact)
        {
            return ((FactItem)fact).DisplayString;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void VerifyFailures()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
