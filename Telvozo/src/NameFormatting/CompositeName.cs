/*
 * Holds a label, a list of normalized pattern strings and an enabled flag. When enabled,
 * DisplayName and ToString fill a table format string with the label and the joined parts;
 * otherwise they return the bare label. The parameterized constructor splits its input on a table
 * separator and normalizes each piece. Both constructors run EnsureLoaded first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace NameFormatting
{
	internal class CompositeName
	{
		private object displayName;

		private readonly Collection<string> nameParts;

		private bool enabled;

		internal CompositeName()
		{
			// Runs before any field is set; the parameterized constructor chains here, so it runs
			// this too.
			CompositeName.EnsureLoaded();
			this.enabled = true;
			this.nameParts = new Collection<string>();
		}

		/// <summary>
		/// A filter entry: its label, its patterns (each part stripped of its wildcard and dot
		/// markers) and whether the label shows the parts.
		/// </summary>
		internal CompositeName(string displayName, string nameParts, bool enabled) : this()
		{
			this.DisplayName = displayName;
			// RemoveEmptyEntries means adjacent or trailing separators add no empty parts.
			foreach (string part in nameParts.Split(new[] { Localization3.StringTable.cwao(20702) }, StringSplitOptions.RemoveEmptyEntries))
			{
				this.nameParts.Add(CompositeName.NormalizeName(part));
			}
			// Set last, replacing the true set by the chained constructor.
			this.enabled = enabled;
		}

		internal string DisplayName
		{
			get
			{
				if (this.GetEnabled())
				{
					return string.Format(CultureInfo.InvariantCulture, Localization3.StringTable.cwao(13608), this.displayName, CompositeName.JoinParts(this.GetNameParts()));
				}
				return (string)this.displayName;
			}
			set
			{
				// A null label and an empty label both raise ArgumentNullException.
				if (string.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException(Localization3.StringTable.cwao(135058));
				}
				this.displayName = value;
			}
		}

		/// <summary>
		/// Returns the live collection, so changes made through it alter what DisplayName and
		/// ToString show.
		/// </summary>
		internal Collection<string> GetNameParts()
		{
			return this.nameParts;
		}

		internal bool GetEnabled()
		{
			return this.enabled;
		}

		internal void SetEnabled(bool value)
		{
			this.enabled = value;
		}

		private static string NormalizeName(object value)
		{
			value = ((string)value).Trim();
			value = StringExtensions.StringHelpers.ReplaceWith((string)value, Localization3.StringTable.cwao(268446), null, StringComparison.Ordinal);
			value = StringExtensions.StringHelpers.ReplaceWith((string)value, Localization3.StringTable.cwao(9712), null, StringComparison.Ordinal);
			return (string)value;
		}

		private static string JoinParts(IEnumerable<string> parts)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (string value in parts)
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append(Localization3.StringTable.cwao(39638));
				}
				// The same table string that NormalizeName removes is put back once before each
				// part, with the separator only between entries; three parts give marker+a, sep,
				// marker+b, sep, marker+c, and no parts give an empty string.
				stringBuilder.Append(Localization3.StringTable.cwao(268446));
				stringBuilder.Append(value);
			}
			return stringBuilder.ToString();
		}

		public override string ToString()
		{
			if (this.GetEnabled())
			{
				return string.Format(CultureInfo.InvariantCulture, Localization3.StringTable.cwao(13608), this.displayName, CompositeName.JoinParts(this.GetNameParts()));
			}
			return (string)this.displayName;
		}

		internal static void EnsureLoaded()
		{
			Startup.Bootstrapper.cwdq();
		}
	}
}
