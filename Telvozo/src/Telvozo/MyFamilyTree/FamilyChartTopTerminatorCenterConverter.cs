/*
 * Converts a bound size into half of it less 3, returned as a double; for example, 40 gives 17.
 */
using System;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
	//-------------------------------------------
	public class FamilyChartTopTerminatorCenterConverter : ConverterMarkupExtension<FamilyChartTopTerminatorCenterConverter>
	{
		//-------------------------------------------
		#region Constructor

		public FamilyChartTopTerminatorCenterConverter()
		{
		}
		#endregion

		//-------------------------------------------
		#region Converter

		public override object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// A null value counts as 0.0 and gives -3.0. A boxed int or any other non-double value
			// makes the unboxing cast throw.
			var num = (double)( value ?? 0.0 ) * 0.50 - 3.0;
			return     (double)num;
		}
		#endregion
	}
}
