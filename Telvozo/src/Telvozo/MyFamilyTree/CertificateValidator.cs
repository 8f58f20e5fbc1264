using System.Security.Cryptography.X509Certificates;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Validates an x509 certificate.
	/// </summary>
	internal class CertificateValidator
	{
		/// <summary>
		/// Determines whether the thumbprint of an x509 certificate matches the expected one.
		/// </summary>
		/// <param name="pTarget">The file name of the certificate.</param>
		/// <returns>true if the x509 certificate matches; otherwise, false.</returns>
		internal static bool CertificateMatches(string pTarget)
        {
			bool valid = false;
			try
			{
				// A missing file or unreadable certificate throws and is caught below, giving
				// false.
				using (X509Certificate2 cert = new X509Certificate2(pTarget))
				{
					// GetCertHashString returns upper-case hex with no separators, so the stored
					// Thumbprint must use that same form to match.
					if (cert.GetCertHashString() == Telvozo.MyFamilyTree.Properties.Settings.Default.Thumbprint)
					{
						valid = true;
					}
				}
			}
			catch
			{ }
			return valid;
        }
    }
}
