using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
	// small helper class for fonts
	internal class FontHelper
	{
		/// <summary>
		/// Lists usable system font families; fonts that fail to load are left out, and an
		/// enumeration failure returns whatever was gathered so far.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ReadOnlyCollection<FontFamily> GetSystemFontFamilies()
		{
			List<FontFamily> fontList = new List<FontFamily>();

			try
			{
				foreach (FontFamily fontFamily in Fonts.SystemFontFamilies)
				{
					try
					{
						// reading the family names throws for fonts that fail to load, so those fonts are skipped
						var names = fontFamily.FamilyNames;

						// Added only after the name read succeeded.
						fontList.Add(fontFamily);
					}
					catch (ArgumentException)
					{
						continue;
					}
				}
			}
			catch
			{
			}

			// Never null; empty when no font could be read.
			return fontList.AsReadOnly();
		}

	} // closes FontHelper - small helper class for fonts
} // closes MyFamilyTree
