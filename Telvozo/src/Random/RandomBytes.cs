/*
 * Fills a new array of the requested length from a cryptographic random number generator, creating
 * and disposing one generator on each call.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Random
{
    internal class RandomBytes
    {
        protected internal static byte[] GenerateBytes(int length)
        {
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[length];
                generator.GetBytes(bytes);
                return bytes;
            }
        }
    }
}
