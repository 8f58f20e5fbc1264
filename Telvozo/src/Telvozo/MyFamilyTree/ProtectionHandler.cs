/*
 * Manages the ownership marker kept in DataCollection.FamilyId. NewOwnership stores a hash of a
 * password there, and VerifyOrSetOwnership resets the marker to the default limited hash once a
 * matching password is given. HasOwner reports whether the marker differs from both unowned forms.
 * A password is checked first through PasswordHasher and, if that fails, against a SHA-1 based
 * GUID string built by GetPasswordKey and ComputeSha1Guid.
 */
using Localization3;
using Telvozo.MyFamilyTree.Crypto;
using System;
using System.Security.Cryptography;
using System.Text;
namespace Telvozo.MyFamilyTree

{
    internal static class ProtectionHandler

    {
        /// <summary>
        /// Computed the same way as the value VerifyOrSetOwnership writes when it clears ownership:
        /// a limited hash of string-table entry 32094.
        /// </summary>
        internal static string Default()

        {
            return PasswordHasher.HashLimitedPassword

(
                (string)StringTable.Get

(32094)
);
        }



        internal static void VerifyOrSetOwnership

(
            DataCollection DataCollection,
            string sPassword)

        {
            bool bVerified = PasswordHasher.CheckPassword

(
                sPassword,
                DataCollection.FamilyId
            );


            // This fallback covers markers in GUID form. The password's Unicode bytes go through
            // GetPasswordKey, and the result must equal FamilyId exactly, case included.
            if 

(

                !

(

                    bVerified
                )

            )
            {
                bVerified = DataCollection.FamilyId == GetPasswordKey

(
                    sPassword
                );
            }


            // A matching password clears ownership by writing the default marker. A wrong one
            // leaves FamilyId untouched, and the caller is not told which happened.
            if 

(

                bVerified
            )
            {
                DataCollection.FamilyId =
                    PasswordHasher.HashLimitedPassword

(
                        (string)StringTable.Get

(32094)
                    )
                ;
            }
        }



        internal static void NewOwnership

(
            DataCollection DataCollection,
            string sPassword)

        {
            // Replaces any existing marker without checking the previous owner's password.
            DataCollection.FamilyId =
                PasswordHasher.HashPassword

(
                    sPassword
                )
            ;
        }



        internal static bool HasOwner

(
            DataCollection DataCollection)

        {
            // The marker counts as unowned when it matches the default limited hash or equals the
            // GUID text key of entry 32224. Any other value means an owner is set.
            if 

            (

                PasswordHasher.CheckLimitedPassword

(
                    (string)StringTable.Get

(32094),
                    DataCollection.FamilyId
                )
            )
            {
                return false;
            }

            if 

            (

                DataCollection.FamilyId == GetTextKey

(
                    (string)StringTable.Get

(32224)
                )
            )
            {
                return false;
            }
            return true;
        }



        private static string GetTextKey

(
            string strToHash)

        {
            return ComputeSha1Guid

(
                Encoding.ASCII.GetBytes

(
                    strToHash
                )
            );
        }
        /// <summary>
        /// Differs from GetTextKey only in using Unicode rather than ASCII bytes, so keys from the
        /// two methods for the same text are not interchangeable.
        /// </summary>
        private static string GetPasswordKey

(
            string text)

        {
            return ComputeSha1Guid

(
                CryptoExtensions.ToUnicodeByteArray

(
                    text
                    )
                );
        }



        //A SHA1 Hash can be represented as a GUID

        //Hash the data

        //Take the first 32 hex characters of the hash

        //Use this to create a GUID

        private static string ComputeSha1Guid

(
            byte[] data)

        {
            // The input is combined with the ASCII bytes of entry 32224 before hashing. Each
            // digest byte is formatted with entry 32300, and the first 32 characters are parsed by
            // the Guid constructor, which throws unless they form 32 hex digits. With two
            // characters per byte, the 20-byte SHA-1 digest gives 40 characters, so only the first
            // 16 bytes are used. The result is Guid.ToString's default hyphenated lowercase form.
            SHA1CryptoServiceProvider OSHA1 = new SHA1CryptoServiceProvider();

            try

            {
                OSHA1.ComputeHash

(
                    CryptoExtensions.Combine

(
                        data,
                        Encoding.ASCII.GetBytes

(
                            (string)StringTable.Get

(32224)
                        )
                    )
                );
                byte[] arrHash = OSHA1.Hash;


                StringBuilder stringBuilder = new StringBuilder();

                int nLoopIndex = 0;

                while
                
                (
                    nLoopIndex < arrHash.Length
                )

                {
                    byte bHashByte = arrHash[nLoopIndex];

                    stringBuilder.Append
                    
                    (
                        bHashByte.ToString

                        (
                            (string)StringTable.Get

                            (32300)
                        )
                    )
                    ;
                    nLoopIndex += 1;
                }
                return new Guid

                        (stringBuilder.ToString

().Substring

(
                            0,
                            32
                        )).ToString();
                

            }

            finally


            {

                // Runs whether hashing succeeded or threw, so the provider is always released.
                if

                (

                    OSHA1 != null
                )

                {
                    ((IDisposable)OSHA1).Dispose

                    ();
                }
            }

        }
    }
}
