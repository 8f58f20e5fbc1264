namespace Telvozo.MyFamilyTree
{
	internal partial class WebReport
	{
		/// <summary>
		/// One attribute of an element the report writes: its name and value.
		/// </summary>
		internal sealed class HTMLAttribute
		{
			internal HTMLAttribute(string name, string value)
			{
				Name = name;
				Value = value;
			}

			internal string Name { get; private set; }

			internal string Value { get; private set; }
		}
	}
}
