/*
 * Draws the connector lines that join an ancestor container, a descendant container and a child
 * container onto a WPF DrawingContext. RenderRelationship hands off to DrawLines, which first sets
 * the shared _isProband and _relation fields for the spouse line, reads Pen and draws a vertical
 * segment chosen by which end is a placeholder. It then resets those fields for the child line and
 * draws a horizontal line from the child to that segment. Pen reads the fields, so each must be
 * set before Pen is read.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Telvozo.MyFamilyTree;

public class AncestralSpouseChildConnector
{
    /// <summary>
    /// The spouse line's state from the previous draw, compared with the current one so the
    /// animation knows whether it changed.
    /// </summary>
    bool _previousAncestorIsProband;

    /// <summary>
    /// The child line's state from the previous draw, kept apart from the spouse line's so the two
    /// lines do not affect each other.
    /// </summary>
    bool _previousProbandIsAdd;

    bool _isProband;

    ConnectorRelation _relation;

    Pen Pen
    {
        get
        {
            // A null Pen1 gives a null pen, and the drawing code treats a null pen as zero
            // thickness.
            return Pen1 is not null
                ? App.CurrentSettings.SettingsT.WidthAndColor.Pen(Pen1, ColorOpacityAnimation, ProbandIsAdd, !App.CurrentSettings.SettingsT.ShowAddMarriageButtons)
                : null;
        }
    }

    Pen Pen1
    {
        get
        {
            // Every relation other than the two proband cases, Child included, uses the same
            // style.
            return _relation switch
            {
                ConnectorRelation.ProbandPartner => App.CurrentSettings.SettingsT.PoProbandSpPTdRelationshipStyle.Pen(),
                ConnectorRelation.PartnerProband => App.CurrentSettings.SettingsT.PoSpPaProbandTdRelationshipStyle.Pen(),
                _ => App.CurrentSettings.SettingsT.PoSpPaPaTdRelationshipStyle.Pen(),
            };
        }
    }

    DoubleAnimation ColorOpacityAnimation { get; set; }

    bool ProbandIsAdd { get; set; }

    bool IsRendered { get; set; }

    readonly GroupNodeContainer GroupNodeContainerAncestor;
    readonly GroupNodeContainer GroupNodeContainerDescendant;
    readonly GroupNodeContainer GroupNodeContainerChild;

    internal SpouseRelationship Relationship { get; }

    internal double HorizontalDistance => GroupNodeContainerAncestor.HorizontalDistanceTo(GroupNodeContainerDescendant);

    internal double VerticalDistance => GroupNodeContainerAncestor.VerticalDistanceTo(GroupNodeContainerDescendant);

    public AncestralSpouseChildConnector(
        GroupNodeContainer startContainer,
        GroupNodeContainer endContainer,
        GroupNodeContainer childContainer)
    {
        GroupNodeContainerAncestor = startContainer;
        GroupNodeContainerDescendant = endContainer;
        GroupNodeContainerChild = childContainer;
        // Worked out once here, and the null-conditional chain passes null persons when a
        // container or node is missing.
        Relationship = RelationshipHelper.GetSpouseRelationship(GroupNodeContainerAncestor?.Node?.Person, GroupNodeContainerDescendant?.Node?.Person);
    }

    internal void RenderRelationship(DrawingContext dc)
    {
        // Returning early leaves IsRendered false, so the next real draw still counts as the
        // first.
        if (dc is null) return;

        DrawLines(dc);

        IsRendered = true;
    }

    void DrawLines(DrawingContext dc)
    {
        bool ancestorIsAdd = IsOrAddType(GroupNodeContainerAncestor?.Node);
        bool descendantIsAdd = IsOrAddType(GroupNodeContainerDescendant?.Node);

        _isProband = AncestorIsProband();
        UpdateHotTrackItems();
        _relation = GetRelation();

        // Read only after the state and relation above are set, otherwise it would carry the
        // previous draw's style.
        var pen = Pen;

        // Both ends real gives one straight line. One placeholder gives a vertical segment from
        // the real end to the child's right-centre height, offset by half the pen width. With
        // thickness 2 and child Y 100, the downward segment ends at 101 and the upward one at 99.
        if (!ancestorIsAdd && !descendantIsAdd)
        {
            dc.DrawLine(pen, GroupNodeContainerAncestor.BottomCenter, GroupNodeContainerDescendant.TopCenter);
        }
        else if (!ancestorIsAdd)
        {
            dc.DrawLine(pen, GroupNodeContainerAncestor.BottomCenter, new Point(GroupNodeContainerAncestor.BottomCenter.X, GroupNodeContainerChild.RightCenter.Y + (pen?.Thickness ?? 0) * 0.5));
        }
        else if (!descendantIsAdd)
        {
            dc.DrawLine(pen, GroupNodeContainerDescendant.TopCenter, new Point(GroupNodeContainerDescendant.TopCenter.X, GroupNodeContainerChild.RightCenter.Y - (pen?.Thickness ?? 0) * 0.5));
        }
        else
        {
            // With both ends placeholders nothing is drawn and the child line state is left as it
            // was.
            return;
        }

        _isProband = IsAdd();
        UpdateChildHotTrackItems();
        _relation = GetChildRelation();

        var childPen = Pen;

        // Reaches the X of whichever vertical segment was drawn, stopping half a pen width short
        // of it.
        double lineX = descendantIsAdd ? GroupNodeContainerAncestor.BottomCenter.X : GroupNodeContainerDescendant.TopCenter.X;
        dc.DrawLine(childPen, GroupNodeContainerChild.RightCenter, new Point(lineX - (childPen?.Thickness ?? 0) * 0.5, GroupNodeContainerChild.RightCenter.Y));
    }

    static bool IsOrAddType(object node)
    {
        // The node must be a non-null GroupNode. Empty kinds always count, while Add kinds count
        // only when add-marriage buttons are shown.
        if (((GroupNode)node).NodeType == NodeType.SmallEmpty) return true;
        if (((GroupNode)node).NodeType == NodeType.Empty) return true;
        if (((GroupNode)node).NodeType == NodeType.MediumEmpty) return true;
        if (!App.CurrentSettings.SettingsT.ShowAddMarriageButtons) return false;
        if (((GroupNode)node).NodeType == NodeType.Add) return true;

        return ((GroupNode)node).NodeType == NodeType.SmallAdd || ((GroupNode)node).NodeType == NodeType.MediumAdd;
    }

    void UpdateChildHotTrackItems()
    {
        ProbandIsAdd = _isProband;

        ColorOpacityAnimation = App.CurrentSettings.SettingsT.WidthAndColor.ColorOpacityAnimation(IsRendered, _isProband, _isProband != _previousProbandIsAdd, 0);
        _previousProbandIsAdd = _isProband;
    }

    void UpdateHotTrackItems()
    {
        ProbandIsAdd = _isProband;

        ColorOpacityAnimation = App.CurrentSettings.SettingsT.WidthAndColor.ColorOpacityAnimation(IsRendered, _isProband, _isProband != _previousAncestorIsProband, 0);
        _previousAncestorIsProband = _isProband;
    }

    ConnectorRelation GetRelation()
    {
        GroupNode? ancestralProbandGroup = GroupNodeContainerAncestor?.Node;
        GroupNode? proband = GroupNodeContainerDescendant?.Node;

        return ancestralProbandGroup.GetConnectorRelation(proband);
    }

    static ConnectorRelation GetChildRelation()
    {
        return ConnectorRelation.Child;
    }

    bool AncestorIsProband()
    {
        GroupNodeContainer? probandContainerAncestor = GroupNodeContainerAncestor as GroupNodeContainer;
        GroupNode? ancestralProbandGroup = probandContainerAncestor?.Node;

        GroupNodeContainer probandContainerDescendant = GroupNodeContainerDescendant;
        GroupNode? proband = probandContainerDescendant?.Node;

        // An add group wins first, then any existing relationship forces false, and otherwise the
        // child's filter state decides.
        if (ancestralProbandGroup.IsAddGroup(proband)) return true;
        if (Relationship is not null) return false;

        return GroupNodeContainerChild.Node.NodeLogic.IsFiltered;
    }

    bool IsAdd()
    {
        // The child line's state depends only on whether the child node is filtered.
        return GroupNodeContainerChild.Node.NodeLogic.IsFiltered;
    }
}
