/// <summary>
/// The string hash the C# compiler emits for a switch over strings (32-bit FNV-1a over the UTF-16
/// code units, 0 for null); the decompiled switches compare against its values.
/// </summary>
internal static class StringHasher
{
	internal static uint ComputeStringHash(string s)
	{
		uint hash = 0u;
		if (s != null)
		{
			hash = 2166136261u;
			for (int i = 0; i < s.Length; i++)
			{
				hash = (s[i] ^ hash) * 16777619u;
			}
		}
		return hash;
	}
}
