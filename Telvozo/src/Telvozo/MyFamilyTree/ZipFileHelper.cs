/*
 * Uses reflection to find a static archive-creation method and a compression-level value in an
 * assembly and type named by string-table entries, then calls that method to zip a directory. The
 * lookup runs lazily from IsAvailable or CreateFromDirectory and caches its results in static
 * fields. When OSInfo.RunningOnVista is false, nothing is looked up.
 */
using Localization3;
using System;
using System.Reflection;
using System.Text;
namespace Telvozo.MyFamilyTree
{
    class ZipFileHelper
    {
        private static object _compressionLevel = null;
        private static MethodInfo _createFromDirectoryMethod = null;
        private static bool _initialized = false;

        private static void Initialize

()
        {
            Type zipFileType = null;


            ParameterInfo compressionLevelParameter = null;
            // This returns before _initialized is set, so every later IsAvailable or
            // CreateFromDirectory call repeats the check.
            if 

            (

                !

                (

                    OSInfo.RunningOnVista

                )

            )

            {
                return;
            }
            try 
            {
                Assembly assembly = Assembly.Load

                    (

                        (string)StringTable.Get

                        (32308)
                    )
                ;

                zipFileType = assembly != null
                    ? assembly.GetType

                    (
                        (string)StringTable.Get

                        (32522)
                    )
                    : null;

                // The method at index 5 of GetMethods is used only to read the type of its
                // parameter at index 2, which becomes the compression-level enum type. The call
                // itself is resolved by name and exact signature below.
                MethodInfo method = zipFileType != null
                    ? zipFileType.GetMethods()[5]
                    : null;

                compressionLevelParameter = method != null
                    ? method.GetParameters()[2]
                    : null;

                if 

                (

                    compressionLevelParameter != null
                )

                {
                    // Enum.Parse throws if entry 32584 is not a member name of that enum, which
                    // lands in the catch.
                    _compressionLevel = Enum.Parse

                    (
                        compressionLevelParameter.ParameterType,
                        (string)StringTable.Get

                        (32584)
                    )
                    ;

                    _createFromDirectoryMethod = zipFileType != null
                        ? zipFileType.GetMethod

                        (
                            (string)StringTable.Get

                            (32602),
                            new Type[]
                            {
                                typeof(string),
                                typeof(string),
                                compressionLevelParameter.ParameterType,
                                typeof(bool),
                                typeof(Encoding)
                            }
                        )
                        : null;
                }

                // Also reached when no parameter was found, which leaves
                // _createFromDirectoryMethod null. IsAvailable then reports false without
                // retrying.
                _initialized = true;
            }


            catch


            {
                // Any failure clears both cached values and leaves _initialized false, so the
                // lookup is tried again on the next use.
                _compressionLevel = null;
                _createFromDirectoryMethod = null;
                _initialized = false;
            }
        }


        internal static bool IsAvailable
        {
            get
            {
                if 

                (

                    !_initialized
                )

                {
                    Initialize();
                }

                return _createFromDirectoryMethod != null;
            }
        }


        internal static void CreateFromDirectory

(
            string sourceDirectoryName,
            string destinationArchiveFileName)

        {
            if 

            (

                !_initialized
            )

            {
                Initialize();
            }

            MethodInfo method = _createFromDirectoryMethod;

            if 

            (

                method == null
            )

            {
                // Returns silently when no method was resolved. IsAvailable tells beforehand
                // whether a call will do anything.
                return;
            }

            // The method is invoked with no target instance, as a static method. The fixed false
            // and UTF-8 fill its bool and Encoding parameters. Exceptions thrown inside the method
            // arrive wrapped in TargetInvocationException.
            method.Invoke

                (
                    null,
                    new object[]
                    {
                        sourceDirectoryName,
                        destinationArchiveFileName,
                        _compressionLevel,
                        false,
                        Encoding.UTF8
                    }
                )
            ;
        }


        public ZipFileHelper

()


        {
        }

    }
}
