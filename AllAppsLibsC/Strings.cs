/*
 * VB-style string helpers that use 1-based positions (Mid, Left, Val), plus conversions between
 * hex text, bytes and dotted IPv4 strings. Each method stands alone with no shared state. Some
 * swallow bad input and return null or 0, while others let exceptions from Substring or Convert
 * reach the caller.
 */
namespace AllAppsLibsC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Strings
    {
        public static string CRLF = "\r\n";

        public static string Mid(string input, int index, char newChar)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            var chars = input.ToCharArray();
            // Position is 1-based: index 1 replaces the first character, and 0 or a value past the
            // length throws IndexOutOfRangeException.
            chars[index - 1] = newChar;

            return new string(chars);
        }
        public static string Mid(string s, int start, int length)
        {
            // Mid("abcdef", 2, 3) gives "bcd".
            return s.Substring(start - 1, length);
        }


        public static string Mid(string s, int startPos)
        {
            return s.Substring(startPos - 1);
        }

        private static bool IsInt(string str)
        {
            var r = false;

            if (int.TryParse(str, out _))
            {
                r = true;
            }

            return r;
        }

        public static int Val(string str)
        {
            // Any text int.TryParse rejects, such as "12abc", "1.5" or a value past int range,
            // yields 0.
            var i = 0; // Val(str) returns ZERO for i
            if (IsInt(str))
            {
                int.TryParse(str, out i);
            }

            return i;
        }

        public static string Left(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // A negative length counts as its magnitude: Left("abcdef", -2) gives "ab".
            maxLength = Math.Abs(maxLength);

            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        public static byte[] StringToByteArray(string hex)
        {
            // Reads a pair of characters at each even index: "0aFF" gives {0x0A, 0xFF}; odd length
            // or a non-hex character throws.
            return Enumerable.Range(0, hex.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                .ToArray();
        }

        /// <summary>
        /// Is a string hex?
        /// </summary>
        /// <param name="myChars">A string converted to chararray</param>
        /// <returns>True for Hex, else False</returns>
        public static bool StringIsHex(char[] myChars)
        {
            // An empty array has nothing to reject and returns true.
            var hexTest = true;
            foreach (var c in myChars)
            {
                if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))
                {
                    continue;
                }

                hexTest = false;
                break;
            }

            return hexTest;
        }

        /// <summary>
        ///     Return String that has 2-digit bytes reversed:
        ///     e.g. "665544332211"
        ///     will return "112233445566"
        /// </summary>
        public static string ReverseByteString(string value)
        {
            try
            {
                char[] c1 = value.ToCharArray();
                var reversedList = new List<string>();
                // Pairs are taken from the front and an odd trailing character is dropped; null
                // input is caught below and returns null.
                for (var b = 0; b <= c1.Length - 2; b += 2)
                {
                    reversedList.Add(c1[b] + Convert.ToString(c1[b + 1]));
                }

                var reversedArray = reversedList.ToArray();
                Array.Reverse(reversedArray);
                return string.Join("", reversedArray);
            }
            catch
            {
                return null;
            }
        }

        public static bool IsNullOrWhiteSpace(string value)
        {
            var ret = false;
            if (value == null)
            {
                ret = true;
            }
            else
            {
                ret = true;
                // An empty string never enters the loop and stays true.
                for (var a = 0; a <= value.Length - 1; a++)
                {
                    if (!char.IsWhiteSpace(value[a]))
                    {
                        ret = false;
                        break;
                    }
                }
            }

            return ret;
        }

        public static string IfNullEmpty(string input)
        {
            var Result = input;
            if (string.IsNullOrEmpty(input))
            {
                Result = string.Empty;
            }

            return Result;
        }

        public static string Hex8(string c)
        {
            // The text is decimal, not hex: "255" gives "000000FF"; null or empty counts as 0, and
            // negative or non-numeric text throws.
            return Convert.ToUInt32(string.IsNullOrEmpty(c) ? "0" : c).ToString("X8");
        }

        public static string Hex8
        (
            uint u
        )
        {
            return u.ToString("X8");
        }

        public static string Hex8
        (
        long u
        )
        {
            // X8 sets a minimum width only, so values above uint.MaxValue give more digits and -1
            // gives "FFFFFFFFFFFFFFFF".
            return u.ToString("X8");
        }


        public static string Hex8
            (
            int u
            )
        {
            // Negative ints print as their 32-bit two's complement: -1 gives "FFFFFFFF".
            return u.ToString("X8");
        }


        public static byte[] FromDoubleCharArrayToByte(byte[] encoded_answer)
        {
            try
            {
                // Length 6 gives Convert.ToInt32(2.0) + 1 = 3 bytes; length 5 rounds 1.5 to 2,
                // giving 3 bytes with the last left 0.
                var cByteResult = new byte[Convert.ToInt32(encoded_answer.Length / 2.0 - 1) + 1];
                var a = 0;
                for (var b = 0; b <= encoded_answer.Length - 2; b += 2)
                {
                    var c1 = Convert.ToString(Convert.ToChar(encoded_answer[b]));
                    var c2 = Convert.ToString(Convert.ToChar(encoded_answer[b + 1]));
                    var cJoined = c1 + c2;
                    cByteResult[a] = Convert.ToByte(cJoined, 16);
                    a = a + 1;
                }

                return cByteResult;
            }
            catch
            {
                // Null input or a byte that is not an ASCII hex digit ends here as null.
                return null;
            }
        }

        /// <summary>
        ///     IP string to bytes eg. 192.168.0.134 into b0,b1,b2,b3
        /// </summary>
        public static byte[] Ip2bytearrayIP(string DottedIP)
        {
            var B = new byte[4];
            // Null is not caught here and fails at Split; fewer than four parts throw, a part
            // above 255 throws OverflowException, and parts past the fourth are ignored.
            if (DottedIP == "")
            {
                return null;
            }

            var CandL = DottedIP.Split('.');
            // IP string to bytes eg. 192.168.0.134 into b0,b1,b2,b3
            B[0] = Convert.ToByte(CandL[0]);
            B[1] = Convert.ToByte(CandL[1]);
            B[2] = Convert.ToByte(CandL[2]);
            B[3] = Convert.ToByte(CandL[3]);

            return B;
        }
    }
}
