/*
 * Decides whether two names are equal part by part through TextExtensions.AreEqual. It compares
 * names, nickname, prefix, suffix, surname and surname prefix in that order. A static getter reads
 * each part by casting its argument to Name. The isres flag is passed unchanged to every one of
 * the six comparisons, so all parts are matched under the same setting.
 */
using System.Runtime.CompilerServices;
using MyFamilyTree.Messages;

namespace MyFamilyTree.Identifiers
{
    partial class NamePartsComparer
    {
        /// <summary>
        /// isres defaults to false, so a call with two arguments compares every part with
        /// AreEqual's false setting.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool Compare(Telvozo.MyFamilyTree.Name value, Telvozo.MyFamilyTree.Name visitor, bool isres = false)
        {
            // Returns false at the first part that differs, and later parts are not read; true
            // needs all six parts to compare equal.
            if (!TextExtensions.AreEqual(GetNames(value), GetNames(visitor), isres))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetNickname(value), GetNickname(visitor), isres))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetPrefix(value), GetPrefix(visitor), isres))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetSuffix(value), GetSuffix(visitor), isres))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetSurname(value), GetSurname(visitor), isres))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetSurnamePrefix(value), GetSurnamePrefix(visitor), isres))
            {
                return false;
            }
            // Reached only when each of the six AreEqual calls returned true.
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public NamePartsComparer()
        {
            VerifyFailures();
            ResolveSupportedTask(this);
        }

        internal static void ResolveSupportedTask(object instance)
        {
        }

        /// <summary>
        /// The getters take and return object, so a non-Name argument throws InvalidCastException
        /// at the cast before any comparison runs.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetNames(object name)
        {
            return ((Telvozo.MyFamilyTree.Name)name).Names;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetNickname(object name)
        {
            return ((Telvozo.MyFamilyTree.Name)name).Nickname;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetPrefix(object name)
        {
            return ((Telvozo.MyFamilyTree.Name)name).Prefix;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetSuffix(object name)
        {
            return ((Telvozo.MyFamilyTree.Name)name).Suffix;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetSurname(object name)
        {
            return ((Telvozo.MyFamilyTree.Name)name).Surname;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetSurnamePrefix(object name)
        {
            return ((Telvozo.MyFamilyTree.Name)name).SurnamePrefix;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void VerifyFailures()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
