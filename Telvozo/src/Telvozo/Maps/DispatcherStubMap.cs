/*
 * Resolves metadata tokens into runtime type and field handles within the module that declares
 * this class. The static constructor finds that module once, through small non-inlined reflection
 * wrappers, and stores its handle in a shared static field that both resolvers read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Telvozo.Maps
{
	internal partial class DispatcherStubMap
	{
		internal static ModuleHandle moduleHandle;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle LoginFailureUtils(int token)
		{
			// The runtime throws if the token does not name a type in the stored module.
			return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DispatcherStubMap()
		{
			UpdateFailureManager(this);
		}

		internal static void UpdateFailureManager(object instance)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DispatcherStubMap()
		{
			// Uses the first module that GetModules returns for this class's assembly, so tokens
			// passed to the resolvers must belong to that module.
			moduleHandle = GetModuleHandle(((Object[])GetModules(GetTypeFromHandle(typeof(DispatcherStubMap).TypeHandle).Assembly))[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModules(object assembly)
		{
			return ((Assembly)assembly).GetModules();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModuleHandle GetModuleHandle(object module)
		{
			return ((Module)module).ModuleHandle;
		}
	}
}
