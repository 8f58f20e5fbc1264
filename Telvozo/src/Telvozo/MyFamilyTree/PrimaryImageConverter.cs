/*
 * Turns a multimedia Id into a thumbnail. It looks the Id up in Data.Instance.Multimedia, then
 * loads that file through PhotoThumbnailHelper, using the converter parameter as the size.
 */
using System;
using System.Linq;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
	//-------------------------------------------
	public class PrimaryImageConverter : ConverterMarkupExtension<PrimaryImageConverter>
	{
		//-------------------------------------------
		#region Constructor

		public PrimaryImageConverter()
		{
		}
		#endregion

		//-------------------------------------------
		#region Converter

		public override object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// A parameter that is not a string, or is a string that is not an integer, gives size
			// 0.
			if( !( parameter is string ) || !int.TryParse( (string)parameter, out int size ) )
				size = 0;

			// A value that is not a string is compared as null. If several items share an Id, the
			// first one wins.
			var file = Data.Instance.Multimedia.FirstOrDefault( p => p.Id == ( value as string ) );
			var path = ( file != null ) ? file.FullyQualifiedPath : null;

			// UnsetValue makes the binding use its FallbackValue, or the property's default, when
			// no item matches or its path is blank.
			if( string.IsNullOrWhiteSpace( path ) ) return DependencyProperty.UnsetValue;
			else                                    return PhotoThumbnailHelper.LoadPhotoThumbnail( file.FullyQualifiedPath, size, false );
		}
		#endregion
	}
}
