/*
 * Draws one person as a node in a family chart and reports the points that connectors attach to.
 * It picks a control template and colour brushes from the person's sex, photo setting, living
 * state and node type. The constructor builds a NodeLogic, subscribes to its changes, stores the
 * scale and then initializes the node. LoadTemplate fills every brush property before it assigns a
 * template, and OnApplyTemplate then resizes named template parts when the scale is not 1.
 * TopCenter and Center read named parts of the applied template, so they only add offsets once a
 * template with those parts is in place.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using App.MathUtilities;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Diagram;
using FadeEffects;
using FamilyTree.Charts;
using FamilyTree.Persistence;
using Localization3;
using TreeDrawing;

namespace FamilyChartNodes
{
    /// <summary>
    /// A chart node whose look depends on NodeType, on whether NodeLogic shows a photo and on
    /// whether the person shows as living.
    /// </summary>
    internal sealed class FamilyChartNode : TreeNode
    {
        // CONSTRUCTORS

        public FamilyChartNode(NodeType aNodeType, string aNodeLogicTabText, double aScale)
        {
            NodeType = aNodeType;
            // Only a Primary node type passes true as NodeLogic's second argument.
            NodeLogic = new NodeLogic(aNodeLogicTabText, aNodeType == NodeType.Primary);
            NodeLogic.PropertyChanged += NodeLogic_PropertyChanged;
            Scale = aScale;
            InitializeNode();
        }

        // FIELDS and properties

        private double myScale = 1.0;

        /// <summary>
        /// Held for layout code outside this class; it is only read and written through
        /// GetLayoutOffset and SetLayoutOffset.
        /// </summary>
        private double layoutOffset;

        public Brush NodeFill
        {
            get => (Brush) GetValue(NodeFillProperty);
            set
            {
                SetValue(NodeFillProperty, value);
            }
        }

        /// <summary>
        /// Each brush wrapper goes through GetValue and SetValue, so template bindings and code
        /// read the same value; LoadTemplate assigns all six brushes.
        /// </summary>
        public static readonly DependencyProperty NodeFillProperty = DependencyProperty.Register(StringTable.GetString(265734), typeof(Brush), typeof(FamilyChartNode));

        public Brush NodeHoverFill
        {
            get => (Brush) GetValue(NodeHoverFillProperty);
            set
            {
                SetValue(NodeHoverFillProperty, value);
            }
        }

        public static readonly DependencyProperty NodeHoverFillProperty = DependencyProperty.Register("NodeHoverFill", typeof(Brush), typeof(FamilyChartNode));

        public Brush NodeStroke
        {
            get => (Brush) GetValue(NodeStrokeProperty);
            set
            {
                SetValue(NodeStrokeProperty, value);
            }
        }
        public static readonly DependencyProperty NodeStrokeProperty = DependencyProperty.Register(StringTable.GetString(265754), typeof(Brush), typeof(FamilyChartNode));

        public Brush NodeTextFill
        {
            get => (Brush)GetValue(NodeTextFillProperty);
            set
            {
                SetValue(NodeTextFillProperty, value);
            }
        }

        public static readonly DependencyProperty NodeTextFillProperty = DependencyProperty.Register("NodeTextFill", typeof(Brush), typeof(FamilyChartNode));

        public Brush NodeSubTextFill
        {
            get => (Brush) GetValue(NodeSubTextFillProperty);
            set
            {
                SetValue(NodeSubTextFillProperty, value);
            }
        }
        public static readonly DependencyProperty NodeSubTextFillProperty = DependencyProperty.Register(StringTable.GetString(265844), typeof(Brush), typeof(FamilyChartNode));

        public Brush NodeIconFill
        {
            get => (Brush) GetValue(NodeIconFillProperty);
            set
            {
                SetValue(NodeIconFillProperty, value);
            }
        }

        public static readonly DependencyProperty NodeIconFillProperty = DependencyProperty.Register(StringTable.GetString(307790), typeof(Brush), typeof(FamilyChartNode));

        public Brush NodeStarFill
        {
            get => (Brush) GetValue(NodeStarFillProperty);
            set
            {
                SetValue(NodeStarFillProperty, value);
            }
        }
        public static readonly DependencyProperty NodeStarFillProperty = DependencyProperty.Register(StringTable.GetString(307818), typeof(Brush), typeof(FamilyChartNode));

        public override double Scale
        {
            get { return myScale; }
            set
            {
                // Values of 0.5 and up pass through unchanged, so 1.5 stays 1.5.
                myScale = MathHelpers.Clamp(value, 0.5, value);
            }
        }

        public double GetLayoutOffset()
        {
            return layoutOffset;
        }

        public void SetLayoutOffset(double aOffset)
        {
            layoutOffset = aOffset;
        }

        internal override Point TopCenter
        {
            get
            {
                // Starts from Location, the node's top-left, and adds the offset of a named
                // template part.
                Point retVal = new Point(Location.X, Location.Y);

                // ** get optional template, if any
                string templateName = (NodeLogic.ShowPhoto) ? StringTable.GetString(265580) : StringTable.GetString(307624);
                // The part looked up depends on ShowPhoto; with no template, or no part by that
                // name, the result is just Location.
                FrameworkElement templateThingsTop = (this.Template == null ? null : this.Template.FindName(templateName, this)) as FrameworkElement;

                // ** add offset from top-left of nodes to top-center point, using templates
                if (templateThingsTop != null)
                {
                    Point templateOffset = templateThingsTop.TranslatePoint(TreeRenderer.OriginPoint, this);
                    // For example, a part at X 10 with ActualWidth 80 and Scale 1.5 gives
                    // Location.X + 10 + 60, while Y only gains the part's top offset.
                    retVal.X += templateOffset.X + templateThingsTop.ActualWidth * Scale / 2.0;
                    retVal.Y += templateOffset.Y; 
                }

                return retVal;
            }
        }

        internal override Point Center
        {
            get
            {
                // Without a photo the base class centre is used, so only the photo layout looks up
                // a template part.
                if (!NodeLogic.ShowPhoto) return base.Center;

                Point retVal = new Point(Location.X, Location.Y);

                // ** get optional template, if any
                FrameworkElement templateBig = (this.Template == null ? null : this.Template.FindName(StringTable.GetString(307648), this)) as FrameworkElement;

                // ** add offset from top-left of nodes to center point, using templates
                if (templateBig != null)
                {
                    // The point (1, 0) of the part is mapped into node coordinates, and its X
                    // becomes the horizontal offset.
                    Point templateOffset = templateBig.TranslatePoint(new Point(1.0, 0.0), this);
                    // Worked example: a part at Y offset 20, with ActualHeight 100 and Scale 0.8,
                    // gives Location.Y + 20 + 40.
                    retVal.X += templateOffset.X;
                    // The vertical center is the part's offset plus half of its scaled height,
                    // added to Location.Y.
                    retVal.Y += templateOffset.Y + templateBig.ActualHeight * Scale * 0.5;
                }

                return retVal;
            }
        }

        // ** callbacks

        protected override void Node_HandleClickOrTouch(object sender, System.Windows.RoutedEventArgs e)
        {
            if (e != null) // ignores GotTouchCapture
            {
                // Clicks on the Primary node are ignored, so they never change the current person.
                if (NodeType == NodeType.Primary) return;
                // Makes this node's person current in the shared context; a null NodeLogic sets
                // Current to null.
                FamilyTreeContext.Instance.People.Current = this.NodeLogic?.Person;
            }
        }

        // FUNCTIONS

        public override void OnApplyTemplate()
        {
            // Scaling is skipped when Scale is close to 1, so unscaled nodes keep the template's
            // own sizes.
            if (!DoubleUtil.AreClose(Scale, 1.0))
            {
                // ** get optional templates, if existing
                FrameworkElement templateBig = (this.Template == null ? null : this.Template.FindName(StringTable.GetString(13468), this)) as FrameworkElement;

                // ** perform any node-level scaling
                if (templateBig != null) templateBig.LayoutTransform = new ScaleTransform(Scale, Scale);

                FrameworkElement templateSmall = (this.Template == null ? null : this.Template.FindName(StringTable.GetString(307674), this)) as FrameworkElement;
                // LayoutTransform is used, so layout measures and arranges the parts at their
                // scaled size.
                if (templateSmall != null) templateSmall.LayoutTransform = new ScaleTransform(Scale, Scale);

                // ** account for partial scaling
                Path path = (this.Template == null ? null : this.Template.FindName(StringTable.GetString(307698), this)) as Path;
                // Dividing by Scale offsets any scale applied above the path: at Scale 2 with
                // connector thickness 2, the stroke is set to 1.
                if (path != null) path.StrokeThickness = ChartViewModel.GetConnectorThickness() / Scale;

                Path path2 = (this.Template == null ? null : this.Template.FindName(StringTable.GetString(307712), this)) as Path;
                if (path2 != null) path2.StrokeThickness = ChartViewModel.GetConnectorThickness() / Scale;
            }

            // The base call runs after the named parts have been resized.
            base.OnApplyTemplate();
        }

        protected override void LoadTemplate()
        {
            // ** flush out remaining defaults
            NodeFill = MakeBrush(StringTable.GetString(51540));
            NodeHoverFill = MakeBrush(StringTable.GetString(307726));
            NodeStroke = MakeBrush(StringTable.GetString(51552));
            NodeTextFill = TreeRenderer.FindBrush(StringTable.GetString(50444), true);
            // When the setting is off, sub-text uses the same brush key as the main text.
            NodeSubTextFill = ChartViewModel.GetShowSubTextInDifferentStyle() ? TreeRenderer.FindBrush(StringTable.GetString(50476), true) : TreeRenderer.FindBrush(StringTable.GetString(50444), true);
            NodeIconFill = TreeRenderer.FindBrush(StringTable.GetString(68788), true);
            NodeStarFill = TreeRenderer.FindBrush(StringTable.GetString(68840), true);

            // If NodeLogic or Person is null, or Sex has no value, the node gets no template.
            Sex? sex = NodeLogic?.Person?.Biology.Sex;
            if (!sex.HasValue)
            {
                Template = null;
            }
            else if (NodeLogic.ShowPhoto)
            {
                // Photo nodes use one template whatever the sex.
                Template = ChartViewModel.GetControlTemplateDictionary()[StringTable.GetString(68126)];
            }
            else
            {
                switch (sex.Value)
                {
                    case Sex.Male:
                        Template = ChartViewModel.GetControlTemplateDictionary()[StringTable.GetString(68246)];
                        break;
                    case Sex.Female:
                        Template = ChartViewModel.GetControlTemplateDictionary()[StringTable.GetString(68206)];
                        break;
                    // Other, Unknown and NotYetKnown share one template; a Sex value outside the
                    // listed cases leaves Template as it was.
                    case Sex.Other:
                    case Sex.Unknown:
                    case Sex.NotYetKnown:
                        Template = ChartViewModel.GetControlTemplateDictionary()[StringTable.GetString(68164)];
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a resource key from NodeType, the living state and the given key, with special
        /// cases for the stroke and fill keys that LoadTemplate passes in.
        /// </summary>
        private Brush MakeBrush(string aKeyBrush)
        {
            bool isLiving = NodeLogic.ShowAsLiving;

            // For the NodeStroke key, photo nodes use a key built from NodeType and the key, and
            // living nodes without a photo get a transparent stroke.
            if (aKeyBrush == StringTable.GetString(51552))
            {
                if (NodeLogic.ShowPhoto)
                {
                    return TreeRenderer.FindBrush(string.Format(CultureInfo.InvariantCulture, StringTable.GetString(307748), NodeType, aKeyBrush), true);
                }
                if (isLiving)
                {
                    return Brushes.Transparent;
                }
            }
            else if (aKeyBrush == StringTable.GetString(51540))
            {
                // For the NodeFill key, every non-living node gets one fixed brush, whatever its
                // NodeType.
                if (!isLiving)
                {
                    return TreeRenderer.FindBrush(StringTable.GetString(71698), true);
                }
            }

            string state = isLiving ? StringTable.GetString(307774) : StringTable.GetString(195450);
            // Every other case formats NodeType, a living or non-living part and the key with the
            // invariant culture, so the key does not vary with the user's locale.
            return TreeRenderer.FindBrush(string.Format(CultureInfo.InvariantCulture, StringTable.GetString(56512), NodeType, state, aKeyBrush), true);
        }

        protected override void FilterNode()
        {
            // Only nodes that are already faded in are dimmed here; others get their filtered
            // opacity when FadeInNode runs.
            if (IsFadedIn()) OpacityHelper.ApplyDimmedOpacity(this, NodeLogic.IsFiltered, 0);
        }

        internal override void FadeInNode()
        {
            // The faded-in flag stops the animation from repeating, and the node is made visible
            // before its opacity animates toward the level that IsFiltered selects.
            if (!IsFadedIn())
            {
                Visibility = Visibility.Visible;
                OpacityHelper.AnimateOpacity(this, NodeLogic.IsFiltered, 0);
                SetFadedIn(true);
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Gives accessibility tools a localized, fixed control name for every node.
            return new CustomNameAutomationPeer(this, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Control_FamilyChartNode);
        }
    }
}
