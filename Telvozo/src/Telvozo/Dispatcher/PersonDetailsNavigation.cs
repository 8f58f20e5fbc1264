/*
 * Keeps a stack of person-details views behind a lazily created singleton, and the current view is
 * always the top of that stack. Setting CurrentView pushes a new view and notifies listeners.
 * ReturnToBaseView unwinds the stack to the nearest view listed in returnViews and makes that view
 * current again. CurrentAddAction is a separate notifying property that holds the chosen
 * add-relationship option.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
    internal class PersonDetailsNavigation : ObjectBase
    {
        public enum DetailsView : int
        {
            DetailsNormal = 0,
            DetailsEdit = 1,
            DetailsEditFacts = 2,
            DetailsAddFact = 3,
            DetailsEditRelationships = 4,
            DetailsEditGenetics = 5,
            DetailsAddRelationship = 6,
            DetailsAddExistingRelationship = 7,
            DetailsNames = 8,
            DetailsBirthOrder = 9,
            DetailsReplacePerson = 10
        }

        /// <summary>
        /// Value outside the named views; pushed only by ReturnToBaseView so a pop cannot expose the view
        /// being left.
        /// </summary>
        private const DetailsView PlaceholderView = (DetailsView)11;

        /// <summary>
        /// Views at which ReturnToBaseView stops popping. The list is filled once, in the static
        /// constructor.
        /// </summary>
        private static readonly List<DetailsView> returnViews;

        /// <summary>
        /// Backing field for the singleton instance.
        /// </summary>
        private static object instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static PersonDetailsNavigation Instance => (PersonDetailsNavigation)(instance ?? (instance = new PersonDetailsNavigation()));

        /// <summary>
        /// Gets or sets the current application state.
        /// </summary>
        /// <value>The current application state.</value>
        public DetailsView CurrentView
        {
            // Stack.Peek throws on an empty stack, so a view must be set before this getter is
            // read.
            get => viewStack.Peek();
            set
            {
                // Setting the view that is already on top does nothing: the stack does not grow
                // and no notification is raised.
                if (viewStack.Count != 0 && value == viewStack.Peek())
                {
                    return;
                }
                // Runs before the push, and only when the view actually changes.
                DestroyWorkerService();
                viewStack.Push(value);
                RaisePropertyChanged(this, GetString(29590));
            }
        }

        private Stack<DetailsView> viewStack;

        /// <summary>
        /// Gets or sets the current add action.
        /// </summary>
        /// <value>The current add action.</value>
        private Telvozo.MyFamilyTree.AddRelationshipOption currentAddAction;

        public Telvozo.MyFamilyTree.AddRelationshipOption CurrentAddAction
        {
            get => currentAddAction;
            set
            {
                currentAddAction = value;
                // Raises the notification on every set, even when the value is unchanged.
                RaisePropertyChanged(this, GetString(187740));
            }
        }

        /// <summary>
        /// Goes to previous state.
        /// </summary>
        internal static void ReturnToBaseView()
        {
            // Keeps at least one entry. For example, [Normal, Edit, EditFacts] pops EditFacts and
            // stops at Edit.
            while (Instance.viewStack.Count > 1 && !returnViews.Contains(Instance.viewStack.Peek()))
            {
                Instance.viewStack.Pop();
            }

            DetailsView previous = Instance.viewStack.Peek();
            // A non-normal view is swapped for PlaceholderView so the setter sees a different top
            // and pushes the view again, giving [Normal, placeholder, Edit]. For Normal the stack
            // is cleared, and the setter rebuilds it as [Normal].
            if (previous != DetailsView.DetailsNormal)
            {
                Instance.viewStack.Pop();
                Instance.viewStack.Push(PlaceholderView);
            }
            else
            {
                Instance.viewStack.Clear();
            }
            Instance.CurrentView = previous;
        }

        static PersonDetailsNavigation()
        {
            VerifyContext();
            returnViews = new List<DetailsView>
            {
                DetailsView.DetailsEdit,
                DetailsView.DetailsEditRelationships,
                DetailsView.DetailsNormal
            };
        }

        internal static void DestroyWorkerService() => global::MyFamilyTree.Workers.FocusHelper.CommitFocusedTextBox();

        internal static object GetString(int id) => global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);

        /// <summary>
        /// Throws InvalidCastException when target is not a PropertyChangedBase.
        /// </summary>
        internal static void RaisePropertyChanged(object target, object propertyName) => ((PropertyChangedBase)target).OnPropertyChanged((string)propertyName);

        internal static void VerifyContext() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }
}
