using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Classes
{
    /// <summary>
    ///     Класс для определения коэффициента увеличения при помощи колеса мыши
    /// </summary>
    internal partial class ZoomFactorEventArgs : EventArgs
    {
        /// <summary>
        ///     Хранит коэффициент увеличения
        /// </summary>
        private readonly double m_SerializerStub;
        /// <summary>
        ///     Gets коэффициент увеличения
        /// </summary>
        public double Zoom
        {
            // Read-only; the factor is fixed when the event data is created.
            [MethodImpl(MethodImplOptions.NoInlining)] get => m_SerializerStub;
        }

        /// <summary>
        ///     Конструктор класса для передачи коэффициента увеличения
        /// </summary>
        /// <param name="config">Коэффициент увеличения</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZoomFactorEventArgs(double config)
        {
            ValidateSupportedStub();
            ReflectSupportedStub(this);
            // The factor is stored as given, with no range check, so zero or negative values pass
            // through to handlers.
            m_SerializerStub = config;
        }

        internal static void ReflectSupportedStub(object instance)
        {
        }
        // ReSharper disable once ArrangeModifiersOrder
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateSupportedStub() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindSupportedStub() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateSupportedStub() => false;
    }
}
