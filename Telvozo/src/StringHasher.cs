internal static class StringHasher
{
    /// <summary>
    /// The 32-bit FNV-1a hash of the string's UTF-16 code units, the hash that string switches are
    /// compiled against; null gives 0.
    /// </summary>
    internal static uint ComputeStringHash(string s)
    {
        uint hash = 0;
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
