/*
 * Parses text into enum values without regard to case, and looks up localized display strings for
 * enum members. Each enum type's name-to-value map is built once and kept in a process-wide
 * concurrent cache.
 */
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;
using Telvozo.MyFamilyTreeLocalization;

namespace Enums
{
    // КЭШИРОВАНИЕ!!!
    internal static class EnumLocalization
    {
        private static readonly ConcurrentDictionary<Type, Dictionary<string, Enum>> enumValuesCache;

        internal static string? LocalizedValue(this Enum source)
        {
            return (string)GetLocalizedString(source.ToString());
        }

        internal static bool TryParseEnumValue<T>(object? text, out T result) where T : Enum
        {
            if (!enumValuesCache.TryGetValue(typeof(T), out Dictionary<string, Enum>? data))
            {
                // Keys are member names in upper invariant case, so only names match, not numeric
                // text. If two threads miss at once, each builds the same map and the later write
                // replaces the earlier.
                data = Enum.GetValues(typeof(T)).Cast<T>().ToDictionary(t => t.ToString().ToUpperInvariant(), t => (Enum)t);
                enumValuesCache[typeof(T)] = data;
            }
            // Null or blank text fails before the cast and upper-casing, and result is left at
            // default.
            if (!string.IsNullOrWhiteSpace((string?)text) && data.TryGetValue(((string)text).ToUpperInvariant(), out Enum? _result))
            {
                result = (T)_result;
                return true;
            }
            result = default;
            return false;
        }

        internal static T ParseEnumOrDefault<T>(object? text, T fallback) where T : Enum
        {
            if (TryParseEnumValue<T>(text, out T result))
            {
                return result;
            }
            else
            {
                return fallback;
            }
        }

        static EnumLocalization()
        {
            enumValuesCache = new ConcurrentDictionary<Type, Dictionary<string, Enum>>();
        }

        internal static object GetLocalizedString(object text)
        {
            return LocalizationManager.GetStringWithFallBack((string)text);
        }
    }
}
