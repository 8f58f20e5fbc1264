/*
 * Builds an eight-character token, each character picked independently from the ten digits and 26
 * uppercase letters through the app's random helper.
 */
namespace Tokens {
    internal abstract class RandomTokenGenerator {
        private static readonly char[] alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
        public static string GenerateToken()
        {
            var token = "00000000".ToCharArray();
            for (int i = 0; i < 8; i++) {
                token[i] = alphabet[App.Randomization.RandomHelper.NextInt(0, 36)];
            }
            return new string(token);
        }
    }
}
