/*
 * Decides whether a source view model stays visible in a filtered list. Entries without a source
 * are dropped, and so is an entry whose source Id equals this filter's Id. The rest pass when the
 * filter is empty or its text matches the title or the display title. The small static helpers
 * each do one cast-and-read step, and FilterCallback chains them together.
 */
using Telvozo.MyFamilyTree;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows.Threading;
using Telvozo.Dispatcher;
using Telvozo.Listeners;
using System.Security.AccessControl;
using System.Security.Cryptography;
using Telvozo.Shared;
using Telvozo.Stubs;

namespace MyFamilyTree.Exceptions
{
    sealed class SourceCandidateFilter : Telvozo.MyFamilyTree.Filter
    {
        /// <summary>
        /// Backing field for Id, which holds the Id of the source that FilterCallback excludes from
        /// the results.
        /// </summary>
        private string paramsProcess;

        public string Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return paramsProcess;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                paramsProcess = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object res)
        {
            SourceViewModel viewModel = res as SourceViewModel;
            if (viewModel == null)
            {
                return false;
            }

            Source source = viewModel.Source;
            if (source == null)
            {
                return false;
            }

            // The Id exclusion runs before the IsEmpty check, so that source stays hidden even
            // when no text is entered. The comparison is by string value, so a null Id also
            // excludes a source whose Id is null.
            if (DestroyDistributedMethod(ListDistributedMethod(MoveDistributedMethod(viewModel)), this.Id))
            {
                return false;
            }

            if (IsEmpty)
            {
                return true;
            }

            if (Matches((string)PopDistributedMethod(viewModel)))
            {
                return true;
            }

            // Title is tried first, and DisplayTitle decides only when Title does not match.
            return Matches((string)ExcludeDistributedMethod(viewModel));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SourceCandidateFilter() 
        {
            CustomizeDistributedMethod();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object MoveDistributedMethod(object a) => ((SourceViewModel)a).Source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object ListDistributedMethod(object a) => ((ObjectBase)a).Id;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool DestroyDistributedMethod(object a, object b) => (string)a == (string)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object PopDistributedMethod(object a) => ((SourceViewModel)a).Title;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static object ExcludeDistributedMethod(object a) => ((SourceViewModel)a).DisplayTitle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CustomizeDistributedMethod()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
