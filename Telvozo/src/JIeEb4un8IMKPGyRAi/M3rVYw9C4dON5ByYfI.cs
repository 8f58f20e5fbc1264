// Stand-in for the obfuscator's metadata-token lookup: gives the type that a type token names in
// this assembly's module. Tokens written into the code by the obfuscator named types of the
// original assembly; callers that hard-code one reach their type by typeof instead.
using System;

namespace JIeEb4un8IMKPGyRAi
{
	internal static class M3rVYw9C4dON5ByYfI
	{
		internal static RuntimeTypeHandle apse(int token)
		{
			return typeof(M3rVYw9C4dON5ByYfI).Module.ModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}
	}
}
