/*
 * Turns a DateDescriptorOption coming from a binding into the DateDescriptor choices the bound
 * control may offer. The constructor builds four fixed arrays of EnumValuePair once for each
 * converter instance. Each entry holds the enum type and the member's name as text. Convert picks
 * one array by the option and returns a fresh copy, so the cached arrays themselves never leave
 * the class. A null value leaves the binding target unchanged, and an option that matches none of
 * the four named cases gets the full list.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Telvozo.MyFamilyTree
{
	//-------------------------------------------
	public class DateDescriptorOptionConverter : ConverterMarkupExtension<DateDescriptorOptionConverter>
	{
		#region Constants and Definitions
		//-------------------------------------------
		private readonly EnumValuePair[] _AllowedDescriptors;
		/// <summary>
		/// Returned for PeriodOnly: just the three members ToOnly, FromOnly and Span, in that
		/// order.
		/// </summary>
		private readonly EnumValuePair[] _AllowedDescriptorsPeriodOnly;
		/// <summary>
		/// Returned for DisallowPeriod: the full list without ToOnly, FromOnly and Span, which
		/// leaves nine members, Range among them.
		/// </summary>
		private readonly EnumValuePair[] _AllowedDescriptorsDisallowPeriod;
		/// <summary>
		/// Returned for DisallowRange: the full list without After, Before and Range, which leaves
		/// nine members; unlike the DisallowPeriod list, ToOnly, FromOnly and Span stay in.
		/// </summary>
		private readonly EnumValuePair[] _AllowedDescriptorsDisallowRange;
		#endregion

		//-------------------------------------------
		#region Constructor

		public DateDescriptorOptionConverter()
		{
			// The full set of twelve members. The binding receives them in this array order. The
			// names come from Enum.GetName, so renaming an enum member changes the text stored
			// here without any edit to these lines.
			_AllowedDescriptors =
				new EnumValuePair[]
				{
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Exact ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.About ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.After ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Before ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Estimated ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Calculated ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Interpreted ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.ToOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.FromOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.TextOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Range ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Span ) },
				};
			_AllowedDescriptorsPeriodOnly =
				new EnumValuePair[]
				{
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.ToOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.FromOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Span ) },
				};
			// Each subset keeps the relative order of the full list, so a choice keeps its place
			// among its neighbours whichever option is active.
			_AllowedDescriptorsDisallowPeriod =
				new EnumValuePair[]
				{
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Exact ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.About ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.After ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Before ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Estimated ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Calculated ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Interpreted ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.TextOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Range ) },
				};
			_AllowedDescriptorsDisallowRange =
				new EnumValuePair[]
				{
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Exact ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.About ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Estimated ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Calculated ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Interpreted ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.ToOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.FromOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.TextOnly ) },
					new EnumValuePair(){ Type = typeof( DateDescriptor ), Name = Enum.GetName( typeof( DateDescriptor ), DateDescriptor.Span ) },
				};
		}
		#endregion

		//-------------------------------------------
		#region Converter

		public override object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// The cast unboxes the value, so a non-null value of an unrelated type throws
			// InvalidCastException here instead of falling back to the full list.
			DateDescriptorOption option;
			// Binding.DoNothing tells WPF to keep the target's current value, so a null source
			// leaves the list already shown in place.
			if( value != null ) option = (DateDescriptorOption)value; else return System.Windows.Data.Binding.DoNothing;

			switch( option )
			{
				// Clone makes a shallow copy. The caller may reorder or replace entries in its own
				// array without touching the cached one, but the EnumValuePair objects are shared
				// with every other caller.
				case DateDescriptorOption.All:            return _AllowedDescriptors.Clone();
				case DateDescriptorOption.PeriodOnly:     return _AllowedDescriptorsPeriodOnly.Clone();
				case DateDescriptorOption.DisallowPeriod: return _AllowedDescriptorsDisallowPeriod.Clone();
				case DateDescriptorOption.DisallowRange:  return _AllowedDescriptorsDisallowRange.Clone();
			}

			// Reached for any numeric option outside the four named cases; for example
			// (DateDescriptorOption)99 yields the full twelve-member list.
			return _AllowedDescriptors.Clone();
		}
		#endregion
	}
}
