/*
 * Answers two yes-or-no questions about facts with plain boolean logic. The inputs are a fact's
 * Tag, LDS and living flags, a relationship's SpouseModifier, a person's IsLiving and the
 * EnableLDSEditor setting. ResolveService compares the fact's tag as a string with the values
 * CustomerCustomer.DeleteGenericInitializer returns for fixed indexes, then picks a rule by spouse
 * modifier. ConnectService combines the living and LDS flags with the same setting. Each step goes
 * through a one-line helper that casts its object parameter to the model type.
 */
namespace Telvozo.Services
{
    using Telvozo.MyFamilyTree;
    using Telvozo.MyFamilyTree.Properties;
    using global::MyFamilyTree.Workers;
    using System.Runtime.CompilerServices;
    internal static class QueueStubService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveService(object relationship, object fact)
        {
            object tag = MoveSupportedRequest(fact);
            // A tag equal to the value for index 29274 passes at once while EnableLDSEditor is
            // off; with the setting on, the call falls through to the modifier rules.
            if (DestroySupportedRequest(tag, ListSupportedRequest(29274)) && !ExcludeSupportedRequest(PopSupportedRequest()))
            {
                return true;
            }
            switch (CustomizeSupportedRequest(relationship))
            {
                case SpouseModifier.Current:
                case SpouseModifier.Former:
                case SpouseModifier.Deceased:
                case SpouseModifier.Separated:
                    // Current, former, deceased and separated couples pass when the tag
                    // equals either 29310 or 29320.
                    return DestroySupportedRequest(tag, ListSupportedRequest(29310)) || DestroySupportedRequest(tag, ListSupportedRequest(29320));
                case SpouseModifier.Engaged:
                    return ViewSupportedRequest(tag, ListSupportedRequest(29298));
                case SpouseModifier.Unmarried:
                    // Unmarried couples pass only when the tag differs from both values. With
                    // EnableLDSEditor on, a tag equal to the value for 29274 gets past the first
                    // check but fails here, because the second comparison is false; with the
                    // setting off, the same tag already returned true above.
                    return ViewSupportedRequest(tag, ListSupportedRequest(29286)) && ViewSupportedRequest(tag, ListSupportedRequest(29274));
                // Any modifier without a case here fails.
                default:
                    return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectService(object person, object fact)
        {
            // The person is cast and read only when the fact is not a living fact. For example, a
            // non-living fact on a living person returns true whatever the setting.
            if (!InitSupportedRequest(fact) && FindSupportedRequest(person))
            {
                return true;
            }
            // Past this point a non-LDS fact fails, and an LDS fact passes only while
            // EnableLDSEditor is off.
            if (!UpdateSupportedRequest(fact))
            {
                return false;
            }
            return !ExcludeSupportedRequest(PopSupportedRequest());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveSupportedRequest(object fact)
        {
            return ((Fact)fact).Tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListSupportedRequest(int index)
        {
            return CustomerCustomer.DeleteGenericInitializer(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DestroySupportedRequest(object left, object right)
        {
            // Both sides are cast to string, so == compares the text by value rather than by
            // object identity. Two nulls compare equal, and a tag that is not a string throws
            // InvalidCastException.
            return (string)left == (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopSupportedRequest()
        {
            // Reads Settings.Default on every call, so each check sees the value EnableLDSEditor
            // holds at that moment.
            return Settings.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExcludeSupportedRequest(object settings)
        {
            return ((Settings)settings).EnableLDSEditor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SpouseModifier CustomizeSupportedRequest(object relationship)
        {
            return ((SpouseRelationship)relationship).SpouseModifier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ViewSupportedRequest(object left, object right)
        {
            return (string)left != (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RestartSupportedRequest()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AwakeSupportedRequest()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitSupportedRequest(object fact)
        {
            return ((Fact)fact).IsLivingFact;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindSupportedRequest(object person)
        {
            return ((Person)person).IsLiving;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateSupportedRequest(object fact)
        {
            return ((Fact)fact).IsLDS;
        }
    }
}
