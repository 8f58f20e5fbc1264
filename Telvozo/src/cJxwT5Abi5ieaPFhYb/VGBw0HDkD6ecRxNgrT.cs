// Stand-in for the obfuscator's runtime hooks: the InitializeRuntime wrappers and some constructors
// call these first. The obfuscator's own runtime (anti-tamper set-up) is not part of the tree and
// nothing a caller reads comes from it, so both hooks do nothing.
namespace cJxwT5Abi5ieaPFhYb
{
	internal static class VGBw0HDkD6ecRxNgrT
	{
		internal static void apsb()
		{
		}

		internal static void aesi()
		{
		}
	}
}
