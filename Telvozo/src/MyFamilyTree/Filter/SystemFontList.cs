/*
 * Builds a read-only list of installed font families and leaves out any family whose FamilyNames
 * property throws ArgumentException. If enumerating the system fonts fails, it returns the
 * families gathered up to that point. The constructor runs the shared stub check, and the other
 * helpers return constants.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace MyFamilyTree.Filter
{
    partial class SystemFontList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal ReadOnlyCollection<FontFamily> GetSystemFontFamilies()
        {
            //Get all installed Font Families, skipping those whose names cannot be read
            List<FontFamily> fontFamilies = new List<FontFamily>();
            // This catch ends enumeration on any error and keeps the families already added, so
            // callers may get a partial or empty list.
            try
            {
                foreach (FontFamily family in Fonts.SystemFontFamilies)
                {
                    try
                    {
                        // Reading FamilyNames only probes the family: the value is unused, and the
                        // family is added only when the read does not throw.
                        LanguageSpecificStringDictionary familyNames = family.FamilyNames;
                        fontFamilies.Add(family);
                    }
                    catch (System.ArgumentException)
                    {
                    }
                }
            }
            catch
            {
            }
            // AsReadOnly wraps the list without copying it.
            return fontFamilies.AsReadOnly();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemFontList()
        {
            ChangeDistributedRegistry();
            DefineDistributedRegistry(this);
        }

        internal static void DefineDistributedRegistry(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeDistributedRegistry()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AssetDistributedRegistry()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareDistributedRegistry()
        {
            return false;
        }
    }
}
