using System;
using System.Linq;
using System.Text;
using App.Security.Keys;
using Localization3;

namespace App.Security.Envelope
{
     static class PayloadEncryptor
     {
         internal static string EncryptPayload(object value, object mk, int? keySize = null)
         {
            byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes((string)value);

            using (KeyDeriver Cryptor = new KeyDeriver((byte[])mk, StringTable.cwao(324582)))
             {
               using (var output = new System.IO.MemoryStream())
               {

                /* STREAM - HEADER ( empty leading bytes ): write the computed hash in post-encryption stage */
                   output.Write(new byte[(int)Cryptor.GetSignatureSize()], 0, (int)Cryptor.GetSignatureSize());

                   output.Write(Cryptor.Header, 0, (int)Cryptor.GetHeaderSize());

                   output.Write(Cryptor.GetSalt(), 0, (int)Cryptor.GetSaltSize());

                /* APPEND INITIALIZATION VECTOR */
                      output.Write(Cryptor.IV, 0, (int)Cryptor.GetIvSize());

                /* ENCRYPT BYTES TO MEMORY WHERE OUTPUT = STREAM-HEADER + IV + ENCRYPTED-BYTES */
                   using (var cs = new System.Security.Cryptography.CryptoStream(output, Cryptor.GetCipher().CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                     {
                    cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                    // The final block must be flushed before hashing, or the padded tail would be
                    // left out of the MAC.
                    cs.FlushFinalBlock();

                         /* STREAM - HEADER: SEEK past the zeroed head and hash everything after it */
                         output.Seek((long)Cryptor.GetSignatureSize(), System.IO.SeekOrigin.Begin);
                         // The MAC covers header, salt, IV and ciphertext, everything after the
                         // reserved block, so none of them can be altered unnoticed.
                         byte[] hash = Cryptor.GetMac().ComputeHash(output);

                    /* Write the hash into the zeroed head */
                         output.Seek(0, System.IO.SeekOrigin.Begin);
                         output.Write(hash, 0, (int)Cryptor.GetSignatureSize());
                         output.Flush();

                         // The result is Base64 of MAC, header, salt, IV and ciphertext, in that
                         // order.
                         return Convert.ToBase64String(output.ToArray());
                     }
                  }
            }
         }
    }
}
