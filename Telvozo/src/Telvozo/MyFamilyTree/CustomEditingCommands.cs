using System.Windows.Input;

namespace Telvozo.MyFamilyTree;

/// <summary>
/// Custom editing commands which supplements the built-in editing commands listed in <see cref="EditingCommands"/>.
/// </summary>
public abstract class CustomEditingCommands
{
    /// <summary>
    /// Gets the value that identifies the Strikethrough command. 
    /// </summary>
    public static readonly RoutedUICommand ToggleStrikethrough = new RoutedUICommand("Strikethrough", "Strikethrough", typeof(CustomEditingCommands));

    /// <summary>
    /// Gets the value that identifies the Small Caps command. 
    /// </summary>
    public static readonly RoutedUICommand ToggleSmallCaps = new RoutedUICommand("Small Caps", "Small Caps", typeof(CustomEditingCommands));

    /// <summary>
    /// Gets the value that identifies the Apply Paragraph Flow Direction LTR command. 
    /// </summary>
    public static readonly RoutedUICommand ApplyParagraphFlowDirectionLtr = new RoutedUICommand("Left To Right", "Left To Right", typeof(CustomEditingCommands));

    /// <summary>
    /// Gets the value that identifies the Apply Paragraph Flow Direction RTL command. 
    /// </summary>
    public static readonly RoutedUICommand ApplyParagraphFlowDirectionRtl = new RoutedUICommand("Right To Left", "Right To Left", typeof(CustomEditingCommands));

    /// <summary>
    /// Gets the value that identifies the Clear Formatting command. 
    /// </summary>
    public static readonly RoutedUICommand ClearFormatting = new RoutedUICommand("Clear Formatting", "Clear Formatting", typeof(CustomEditingCommands));
}
