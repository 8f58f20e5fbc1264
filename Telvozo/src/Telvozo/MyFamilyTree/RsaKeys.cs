namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The public RSA key that seals each crash report's random key: Key is the modulus and
    /// Modulus the exponent, in the order RSAEncryption.Encrypt takes them. Both are hidden
    /// strings (Base64).
    /// </summary>
    internal static class RsaKeys
    {
        internal static string Key
        {
            get { return Localization3.StringTable.GetString(282248); }
        }

        internal static string Modulus
        {
            get { return Localization3.StringTable.GetString(13314); }
        }
    }
}
