/*
 * Reads a file's first line as ASCII and returns 4 or 5 when that line starts, ignoring case, with
 * one of two looked-up strings, or -1 otherwise; FileShare.ReadWrite lets the file be opened even
 * while another handle writes to it.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    internal static class PafVersionHelper
    {
        internal static int GetPafVersion(object fileName)
        {
            // Stays -1 when the file is empty (ReadLine returns null) or neither prefix matches.
            int result = -1;
            using (FileStream fileStream = new FileStream((string)fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                string text = (string)ReadFirstLine(new StreamReader(fileStream, Encoding.ASCII));

                if (text != null)
                {
                    // This prefix is tested first, so a line that matches both prefixes gives 4.
                    if (text.StartsWith((string)GetString(66606), StringComparison.OrdinalIgnoreCase))
                    {
                        result = 4;
                    }
                    else if (text.StartsWith((string)GetString(66624), StringComparison.OrdinalIgnoreCase))
                    {
                        result = 5;
                    }
                }
            }
            return result;
        }

        internal static object ReadFirstLine(object streamReader)
        {
            return ((StreamReader)streamReader).ReadLine();
        }

        internal static object GetString(int a)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(a);
        }
    }
}
