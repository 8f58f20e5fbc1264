/*
 * Exposes one public factory for SHA-512 hashers, chosen once in the static constructor between a
 * managed and a CryptoServiceProvider implementation.
 */
using System;
using System.Security.Cryptography;

namespace Telvozo.Mocks
{
    internal static class AdvisorAnnotationMock
    {
        private static readonly Func<SHA512> managedFactory;
        private static readonly Func<SHA512> fipsFactory;

        public static readonly Func<SHA512> ruleItem;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static AdvisorAnnotationMock()
        {
            Stubs.ContextPublisherStub.VerifyFailureUtils();
            AdvisorAnnotationMock.managedFactory = () => new SHA512Managed();
            AdvisorAnnotationMock.fipsFactory = () => new SHA512CryptoServiceProvider();
            // The FIPS-only policy is read once at type initialisation; when it is on, the
            // CryptoServiceProvider factory is used, since SHA512Managed throws under that policy.
            AdvisorAnnotationMock.ruleItem = CryptoConfig.AllowOnlyFipsAlgorithms
                ? AdvisorAnnotationMock.fipsFactory
                : AdvisorAnnotationMock.managedFactory;
        }
    }
}
