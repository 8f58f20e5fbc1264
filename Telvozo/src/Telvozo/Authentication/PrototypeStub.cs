using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;


namespace Telvozo.Authentication
{
    /// <summary>
    ///     Adapter-класс для реализации контракта.
    /// </summary>
    internal static class PrototypeStub
    {
        // ReSharper restore InconsistentNaming
        /// <summary>
        ///     Проверяет на условие
        /// </summary>
        /// <param name="config">Относительно каких данных</param>
        /// <param name="col">Позиция 1</param>
        /// <param name="state">Позиция 2</param>
        /// <returns>Результат проверки на условие</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<TimelineEvent> CheckAccount(this IEnumerable<TimelineEvent> config, double col, double state) =>
            config.Where(interpreter => interpreter.InRange(col, state));

        /// <summary>
        ///     Вызвать делегат для каждого значения словаря
        /// </summary>
        /// <typeparam name="T">Ключ</typeparam>
        /// <typeparam name="TT">Значение</typeparam>
        /// <param name="item">Словарь</param>
        /// <param name="visitor">Делегат, который будет вызван для значений словаря</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateAccount<T, TT>(this Dictionary<T, TT> item, Action<TT> visitor)
        {
            // A null dictionary is skipped silently; a null visitor turns each iteration into a
            // no-op, so values are enumerated but nothing is called.
            if (item != null)
                // ReSharper disable once PossibleInvalidOperationException
                foreach (var iteratorLED in item.Values)
                    visitor?.Invoke(iteratorLED);
        }

        /// <summary>
        ///     Вызвать делегат для каждого ключа словаря
        /// </summary>
        /// <typeparam name="T">Ключ</typeparam>
        /// <typeparam name="TT">Значение</typeparam>
        /// <param name="config">Словарь</param>
        /// <param name="attr">Делегат, который будет вызван для ключей словаря</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadAccount<T, TT>(this Dictionary<T, TT> config, Action<T> attr)
        {
            // Same contract as the value walk: null dictionary does nothing, null delegate is
            // tolerated per key.
            if (config != null)
                // ReSharper disable once PossibleInvalidOperationException
                foreach (var key in config.Keys)
                    attr?.Invoke(key);
        }

        /// <summary>
        ///     Вызвать делегат для каждого элемента последовательности
        /// </summary>
        /// <typeparam name="T">Любой тип</typeparam>
        /// <param name="value">Последовательность</param>
        /// <param name="vis">Делегат, который будет вызван для элементов</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptAccount<T>(this IEnumerable<T> value, Action<T> vis)
        {
            // Unlike the dictionary walks, the delegate is invoked without a null check, so a null
            // delegate throws on the first element of a non-empty sequence.
            if (value != null)
                foreach (var element in value)
                    vis(element);
        }

        /// <summary>
        ///     Исключить события, попадающие в диапазон
        /// </summary>
        /// <param name="spec">События</param>
        /// <param name="b">Позиция 1</param>
        /// <param name="third">Позиция 2</param>
        /// <returns>События вне диапазона</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<TimelineEvent> IncludeAccount(this IEnumerable<TimelineEvent> spec, double b, double third) =>
            spec.Where(reference => !reference.InRange(b, third));


        /// <summary>
        ///     Циклически сдвинуть массив
        /// </summary>
        /// <typeparam name="T">Любой тип</typeparam>
        /// <param name="asset">Массив</param>
        /// <param name="counterPosition">Величина сдвига</param>
        /// <param name="control">результат</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateAccount<T>(this object asset, long counterPosition, out T[] control)
        {
            // A null array or a zero shift yields a null result, not a copy of the input, so
            // callers must handle null even for a valid array.
            if (asset != null && counterPosition != 0)
            {
                // The input is typed as object and cast to Array here and to T[] below; an array
                // of another element type throws InvalidCastException.
                var length = ((Array)asset).Length;
                // The result is always a new array of the same length; the input is never
                // modified.
                control = new T[length];
                // ReSharper disable once ConvertIfToOrExpression
                if (counterPosition < 0)
                {
                    // Left-shift
                    counterPosition = -counterPosition + length;
                    // Adding length keeps the index non-negative before the modulo. Example:
                    // length 5, shift -2 gives offset 7, so control[0] = asset[2], control[3] =
                    // asset[0]. A left shift larger than the length still works since the modulo
                    // wraps it.
                    for (long i = 0; i < length; ++i) control[i] = ((T[])asset)[(i + counterPosition) % length];
                }
                else
                {
                    // Right-shift
                    for (long i = 0; i < length; ++i) control[(i + counterPosition) % length] = ((T[])asset)[i];
                }

                // Returns before the null assignment so the filled array is the out value.
                return;
            }

            control = null;
        }
    }
}
