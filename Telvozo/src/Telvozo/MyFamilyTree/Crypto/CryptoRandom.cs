using System.Security.Cryptography;
using System.Text;

namespace Telvozo.MyFamilyTree.Crypto
{
	/// <summary>
	/// A utility class for handling cryptographucally secure randomable changes.
	/// </summary>
    class CryptoRandom
    {

		/// <summary>
		/// A protected helpr method that hels derived classes get their random nu,bers.
		/// </summary>
		/// <param name="capacity"></param>
		/// <returns></returns>
		protected internal static byte[] GetRandomNumbers(int capacity)
		{
			// Each call creates and disposes its own provider, so no state is shared between
			// callers.
			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
			using (rng)
			{
				// capacity is the number of bytes returned; zero gives an empty array and a
				// negative value throws.
				byte[] keys = new byte[capacity];

				rng.GetBytes(keys);

				return keys;
			}
		}
    }
}
