using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The program's command line: <c>/o "path"</c> (as the jump list passes it) or a bare path
	/// names the tree to open; the jump list's tasks pass <c>/n</c>, <c>/o</c> or <c>/i</c> alone.
	/// </summary>
	internal static class CommandLine
	{
		internal static readonly Option New = new Option("n");
		internal static readonly Option Open = new Option("o");
		internal static readonly Option Import = new Option("i");

		/// <summary>
		/// The tree named on the command line, or null when none is named.
		/// </summary>
		internal static string GetFileName(string[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				if (string.Equals(args[i], "/" + Open.ShortName, StringComparison.OrdinalIgnoreCase))
				{
					return i + 1 < args.Length ? args[i + 1] : null;
				}
				if (!args[i].StartsWith("/", StringComparison.Ordinal))
				{
					return args[i];
				}
			}
			return null;
		}

		/// <summary>
		/// True when the option stands on the command line.
		/// </summary>
		internal static bool HasOption(string[] args, Option option)
		{
			return Array.Exists(args, arg => string.Equals(arg, "/" + option.ShortName, StringComparison.OrdinalIgnoreCase));
		}

		internal sealed class Option
		{
			internal Option(string shortName)
			{
				ShortName = shortName;
			}

			internal string ShortName { get; }
		}
	}
}
