/*
 * Decides whether two facts have dates within a tolerance of each other by comparing the first
 * date of each fact's display date. Creating an instance runs the startup bootstrapper first.
 */
using System;


namespace FamilyTree.DateMatching
{
	internal class DateMatcher
	{
		internal static object Instance;
		
		//Dates are similar when their first dates differ by no more than delta
		public static bool IsSimilar(object x, object y, int delta = 0)
		{
			// Each fact is followed step by step from FactDate to DisplayDate to FirstDate. A null
			// fact, date or first date at any step makes the result false instead of throwing.
			double? a = null;
			if (x != null)
			{
				var fD = ((Telvozo.MyFamilyTree.Fact)x).FactDate;
				if (fD != null)
				{
					var dD = fD.DisplayDate;
					if (dD != null)
						a = dD.FirstDate;
				}
			}
			if (!a.HasValue)
				return false;

			double? c = null;
			if (y != null)
			{
				var fD2 = ((Telvozo.MyFamilyTree.Fact)y).FactDate;
				if (fD2 != null)
				{
					var dD = fD2.DisplayDate;
					if (dD != null)
						c = dD.FirstDate;
				}
			}
			if (!c.HasValue)
				return false;

			// Both first dates were checked non-null above. The sign of delta is dropped, so -3
			// acts as 3: first dates 10.0 and 12.5 differ by 2.5, which is within 3, giving true.
			double b = ((Telvozo.MyFamilyTree.CustomDate)GetDisplayDate(GetFactDate(x))).FirstDate.Value;
			return AbsValue(b - ((Telvozo.MyFamilyTree.CustomDate)GetDisplayDate(GetFactDate(y))).FirstDate.Value) <= AbsInt(delta);
		}
		    
		internal static object GetFactDate(object a)
		{
			return ((Telvozo.MyFamilyTree.Fact)a).FactDate;
		}
		
		internal static object GetDisplayDate(object a)
		{
			return ((Telvozo.MyFamilyTree.CustomDate)a).DisplayDate;
		}

		internal static double AbsValue(double a)
		{
			return Math.Abs(a);
		}
		
		internal static int AbsInt(int a)
		{
			return Math.Abs(a);
		}

		internal static bool IsInstanceNull()
		{
			return Instance == null;
		}
		
		internal static DateMatcher GetInstance()
		{
			return ((DateMatcher)(Instance));
		}
		
		internal static void EnsureStartup()
		{
			Startup.Bootstrapper.Initialize();
		}
		
		/// <summary>
		/// Only construction triggers the bootstrapper; the static IsSimilar does not.
		/// </summary>
		public DateMatcher()
		{
			EnsureStartup();
		}
	}
}
