/*
 * Supplies the 32-bit FNV-1a offset basis and combine step.
 */
namespace App.Hashing
{
	internal abstract class Fnv1aHasher
	{
		internal static int Offset
		{
			get
			{
				return -2128831035;
			}
		}
		internal static void Combine(ref int hash, int value)
		{
			hash = ((hash ^ value) * 16777619);
		}
	}
}
