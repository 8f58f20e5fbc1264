/*
 * Holds an observable list of NameCount items plus a nullable Average that nothing here computes,
 * so Average stays null until assigned. The constructor runs CallSupportedInstance and then
 * CreateSupportedInstance, which does nothing.
 */
using System.Collections.ObjectModel;

namespace Telvozo.Shared
{
    internal partial class NameCountSeries : ObservableCollection<Telvozo.MyFamilyTree.NameCount>
    {
        public double? Average { get; set; }

        public NameCountSeries()
        {
            CallSupportedInstance();
            CreateSupportedInstance(this);
        }

        internal static void CreateSupportedInstance(object instance)
        {
        }

        internal static void CallSupportedInstance()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
