using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A person's box in a chart. It is a button: a click (or a touch capture, handed on with a
    /// null event argument) goes to Node_HandleClickOrTouch. The kinds of chart fill in the
    /// template, filtering and fading through the virtual members; the person comes from the node
    /// itself or, where none was given, from its NodeLogic. Each node gets its own id when
    /// created, so a chart can find the entry of one node among several showing the same person.
    /// </summary>
    public class Node : Button
    {
        private static int lastId;

        private NodeType nodeType;
        private double scale = 1.0;
        private Person person;
        private double? displayDay;
        private bool fadedIn;

        public Node()
        {
            Id = Interlocked.Increment(ref lastId).ToString(CultureInfo.InvariantCulture);
        }

        public string Id { get; }

        public virtual NodeType NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        public virtual double Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Person Person
        {
            get { return person ?? NodeLogic?.Person; }
            set { person = value; }
        }

        public NodeLogic NodeLogic { get; set; }

        /// <summary>
        /// The date the chart is shown at; it is handed on to the NodeLogic, whose change of the
        /// filter state filters the node again.
        /// </summary>
        public double? DisplayDay
        {
            get { return displayDay; }
            set
            {
                displayDay = value;
                NodeLogic?.uaf(value);
            }
        }

        /// <summary>The cursor shown over the node.</summary>
        public virtual Cursor NodeCursor
        {
            get { return Cursors.Hand; }
        }

        /// <summary>
        /// Hooks the click and touch handling and loads the template for the current state.
        /// </summary>
        protected void InitializeNode()
        {
            Click += Node_HandleClickOrTouch;
            GotTouchCapture += (sender, e) => Node_HandleClickOrTouch(sender, null);
            LoadTemplate();
        }

        /// <summary>
        /// Lets go of the NodeLogic's changes when the node is taken out of its panel.
        /// </summary>
        internal void Clear()
        {
            if (NodeLogic != null) NodeLogic.PropertyChanged -= NodeLogic_PropertyChanged;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            Cursor = NodeCursor;
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// A change of the filter state filters the node again; any other change reloads the
        /// template.
        /// </summary>
        protected void NodeLogic_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Telvozo.MyFamilyTree.NodeLogic.IsFiltered))
                FilterNode();
            else
                LoadTemplate();
        }

        protected virtual void Node_HandleClickOrTouch(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void LoadTemplate()
        {
        }

        protected virtual void FilterNode()
        {
        }

        internal virtual void FadeInNode()
        {
            Visibility = Visibility.Visible;
            Opacity = 1;
            SetFadedIn(true);
        }

        protected bool IsFadedIn()
        {
            return fadedIn;
        }

        protected void SetFadedIn(bool value)
        {
            fadedIn = value;
        }
    }
}
