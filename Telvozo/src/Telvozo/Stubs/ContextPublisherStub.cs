using System.Runtime.CompilerServices;

namespace Telvozo.Stubs
{
	internal partial class ContextPublisherStub
	{
		private static bool m_Flag;

		/// <summary>
		/// Left empty so callers can invoke it without side effects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		/// <summary>
		/// The obfuscator's check that constructors run first. Its runtime is not part of the tree
		/// and nothing a caller reads comes from it, so it does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void VerifyFailureUtils()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContextPublisherStub()
		{
			ViewFailureManager(this);
		}

		internal static void ViewFailureManager(object instance)
		{
		}

		/// <summary>
		/// Empty, so static initialisation sets nothing, including m_Flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static ContextPublisherStub()
		{
		}
	}
}
