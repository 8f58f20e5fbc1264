/*
 * Shows or collapses an element according to whether the OpenDyslexic3 font is installed, and
 * ignores the bound value and the parameter.
 */
using System;
using System.Drawing;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
	//-------------------------------------------
	public class OpenDyslexicInstalledVisibilityConverter : ConverterMarkupExtension<OpenDyslexicInstalledVisibilityConverter>
	{
		//-------------------------------------------
		#region Constructor

		public OpenDyslexicInstalledVisibilityConverter()
		{
		}
		#endregion

		//-------------------------------------------
		#region Converter

		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// When a family is missing, System.Drawing substitutes a default font and Font.Name
			// reports the substitute, so a matching name means the font was found. The Font is
			// disposed as soon as the check is done.
			using (var font = new Font("OpenDyslexic3", 8))
				return (font.Name.Equals("OpenDyslexic3", StringComparison.InvariantCultureIgnoreCase) ? Visibility.Visible : Visibility.Collapsed);
		}
		#endregion
	}
}
