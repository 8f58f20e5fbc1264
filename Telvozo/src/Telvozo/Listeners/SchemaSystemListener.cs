/*
 * Provides cryptographically random byte arrays through CheckPage, which MapperItem uses for its
 * salt, plus small wrappers that cast their object arguments to the expected types.
 */
#nullable restore
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Telvozo.Listeners;

internal partial class SchemaSystemListener
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal static byte[] CheckPage(int instance_counter)
    {
        // The generator is disposed when this block ends, after the array is filled and returned.
        using (var rng = new RNGCryptoServiceProvider())
        {
            // A negative count throws here; zero yields an empty array.
            var bytes = new byte[instance_counter];
            // RunFailureGetter always returns false, so the array is always filled.
            if (!RunFailureGetter())
            {
                FillFailureGetter(rng, bytes);
            }
            return bytes;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PushFailureGetter() => true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RunFailureGetter() => false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FillFailureGetter(object generator, object buffer) => ((RandomNumberGenerator)generator).GetBytes((byte[])buffer);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PrintFailureGetter(object disposable) => ((IDisposable)disposable).Dispose();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SelectFailureGetter() => Stubs.ContextPublisherStub.VerifyFailureUtils();


    /// <summary>
    /// Calls the stub check, then LogoutFailureGetter, whose body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SchemaSystemListener()
    {
        SelectFailureGetter();
        LogoutFailureGetter(this);
    }

    internal static void LogoutFailureGetter(object instance)
    {
    }
}
