/*
 * Defines an attached string property, FormattedText. When it changes on a TextBlock, the block's
 * inlines are replaced with content loaded from the string as XAML and restyled with the block's
 * own font size, family and foreground. On any other element the value is stored but nothing is
 * rendered. AffectsMeasure triggers a new layout measure after each change.
 */
using System.Windows;
using System.Windows.Controls;
using FlowDocumentHelpers;
using System.Windows.Media;
namespace Telvozo.MyFamilyTree
{
	public class FormattedTextAttachedProperties
	{
		public static readonly DependencyProperty FormattedTextProperty;
		/// <summary>
		/// The argument is cast with as, so one that is not a DependencyObject becomes null and
		/// throws NullReferenceException.
		/// </summary>
		internal static void SetFormattedText(object textBlock, object value)
		{
			(textBlock as DependencyObject).SetValue(FormattedTextProperty, value);
		}
		internal static string GetFormattedText(object textBlock)
		{
			return (string)(textBlock as DependencyObject).GetValue(FormattedTextProperty);
		}

		private static void FormattedTextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// A null or non-string value is treated as empty.
			string formattedText = (e.NewValue as string) ?? string.Empty;
			TextBlock textBlock = sender as TextBlock;
			if (textBlock != null)
			{
				// Inlines are cleared first, so an empty or whitespace value leaves the block
				// blank rather than showing the old content.
				textBlock.Inlines.Clear();
				if (!string.IsNullOrWhiteSpace(formattedText))
				{
					FlowDocumentExtensions.LoadXamlIntoTextBlock(textBlock, formattedText);
					FlowDocumentExtensions.ApplyInlineFontStyle(textBlock, textBlock.FontSize, textBlock.FontFamily, textBlock.Foreground, null, textBlock.Foreground, textBlock.Foreground);
				}
			}
		}

		static FormattedTextAttachedProperties()
		{
			FormattedTextProperty = DependencyProperty.RegisterAttached("FormattedText", typeof(string), typeof(FormattedTextAttachedProperties), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure, FormattedTextChanged));
		}
	}
}
