namespace NDbfReader
{
	/// <summary>
	/// The reader's error messages.
	/// </summary>
	internal static class strings
	{
		internal static string _33 => "The table has no column of this name.";
	}
}
