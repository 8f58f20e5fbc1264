using System.Windows;
using System.Windows.Media;
namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Attached slots where a text element's foreground, background and font family are kept while
	/// they are shown otherwise, so they can be put back afterwards.
	/// </summary>
	public class TextElementAttachedProperties
	{
		public static readonly DependencyProperty CachedForegroundProperty = DependencyProperty.RegisterAttached("CachedForeground", typeof(Brush), typeof(TextElementAttachedProperties), new PropertyMetadata(null));
		public static readonly DependencyProperty CachedBackgroundProperty = DependencyProperty.RegisterAttached("CachedBackground", typeof(Brush), typeof(TextElementAttachedProperties), new PropertyMetadata(null));
		public static readonly DependencyProperty CachedFontFamilyProperty = DependencyProperty.RegisterAttached("CachedFontFamily", typeof(FontFamily), typeof(TextElementAttachedProperties), new PropertyMetadata(null));
	}
}
