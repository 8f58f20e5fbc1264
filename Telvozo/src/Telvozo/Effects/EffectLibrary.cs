/*
 * Builds pack URIs that locate compiled shader files in the Shaders folder of the assembly holding
 * these effects, using its simple name cached once.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telvozo.Effects
{
    internal static class EffectLibrary
    {
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Mutable stuff.")]
        static EffectLibrary()
        {
            // The full assembly display name lists name, version, culture and key separated by
            // commas, so the part before the first comma is the simple name.
            Name = typeof(EffectLibrary).Assembly.ToString().Split(',')[0];
        }

        public static Uri GetPackUri(string relativeUri)
        {
            return new Uri("pack://application:,,,/" + Name + ";component/Shaders/" + relativeUri);
        }

        static string Name;
    }
}
