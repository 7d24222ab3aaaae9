/*
 * Converts between values and text for the rest of the program. The list and dictionary helpers
 * write every item followed by a semicolon, and the matching parsers split on semicolons and drop
 * empty pieces, so items must not contain ';'. Scalar conversions return a default instead of
 * throwing: string overloads use TryParse, and object overloads catch Convert exceptions. It also
 * packs short arrays into high-byte-first bytes and back, renders SHA-1 hashes as decimal text,
 * and maps text to GB2312 hex and back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MelleLin.Net;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Globalization;
namespace MelleLin.Misc
{
    /// <summary>
    /// 用于处理类型转换
    /// </summary>
    public static class ConvertEx
    {
        /// <summary>
        /// 是否以数字开始
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsStartedWithNumber(string s)
        {
            // Only the ASCII digits 0 to 9 count; null and empty strings return false.
            if (s != null && s.Length > 0)
            {
                char c = s[0];
                if (c >= '0' && c <= '9') return true;
            }
            return false;
        }

        /// <summary>
        /// 除去以数字开头的字符串前面的数字
        /// </summary>
        public static string TrimLeftNumber(string s)
        {
            // Strips one leading digit per pass: "12abc" becomes "abc", "123" becomes an empty
            // string, and null stays null.
            while (IsStartedWithNumber(s))
            {
                s = s.Remove(0, 1);
            }
            return s;
        }

        /// <summary>
        /// 将消息数组转为字符串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToString(object[] s)
        {
            // s must not be null, because the List constructor throws on a null array.
            return ToString(new List<object>(s));
        }

        /// <summary>
        /// 将消息List转为字符串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToString(List<object> s)
        {
            // Each item is followed by ';', so [1, 2] gives "1;2;". Null and empty lists give an
            // empty string, and a null item throws when ToString is called on it.
            string rs = "";
            if (s == null || s.Count == 0) return rs;
            foreach (object o in s)
                rs += o.ToString() + ";";
            return rs;
        }

        /// <summary>
        /// 将消息List转为字符串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToString(List<long> s)
        {
            string rs = "";
            if (s == null) return rs;
            foreach (long o in s)
                rs += o.ToString() + ";";
            return rs;
        }

        /// <summary>
        /// 将Dictionary(long,int)转为字符串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToString(Dictionary<long, int> s)
        {
            // The text starts with ';' even when the dictionary is empty, so {5:2} gives ";5;2;";
            // ToLong2Int drops the empty leading piece when splitting.
            string rs = ";";
            if (s == null) return rs;
            foreach (KeyValuePair<long, int> vp in s)
                rs += vp.Key.ToString() + ";" + vp.Value.ToString() + ";";
            return rs;
        }
        /// <summary>
        /// 将消息List转为字符串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToString(List<string> s)
        {
            // Items containing ';' and empty items do not survive ToStringList: ["a", "", "b"]
            // writes "a;;b;" and reads back as ["a", "b"].
            string rs = "";
            if (s == null) return rs;
            foreach (string o in s)
                rs += o + ";";
            return rs;
        }

        /// <summary>
        /// 将List(IPEndPoint)转为字符串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToString(List<IPEndPoint> s)
        {
            // s must not be null. Each endpoint is written in IPEndPoint.ToString form and ended
            // with ';', matching what the list overload of ToIPEndPoint splits.
            string rs = "";
            foreach (IPEndPoint ep in s)
                rs += ep.ToString() + ";";
            return rs;
        }

        /// <summary>
        /// char转型
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static char ToChar(object s)
        {
            // Goes through Convert.ToChar; a string argument selects the string overload below
            // instead, which uses char.TryParse.
            return ToChar(s, '\0');
        }
        /// <summary>
        /// char转型
        /// </summary>
        public static char ToChar(object s, char defaultReturnValue)
        {
            try
            {
                // Any conversion exception, for instance from a string of several characters,
                // yields defaultReturnValue.
                return Convert.ToChar(s);
            }
            catch
            {
                return defaultReturnValue;
            } 
        }
        /// <summary>
        /// char转型
        /// </summary>
        public static char ToChar(string s)
        { 
            return ToChar(s, '\0');
        }
        /// <summary>
        /// char转型
        /// </summary>
        public static char ToChar(string s, char defaultReturnValue)
        {
            char rs;
            // TryParse succeeds only for a string of exactly one character, so "ab", empty and
            // null return defaultReturnValue.
            if (char.TryParse(s, out rs))
                return rs;
            else
                return defaultReturnValue;
        }

        /// <summary>
        /// 将字符串IP转为IPEndPoint
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static IPEndPoint ToIPEndPoint(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            // Expects "address:port" with exactly one colon. Anything else, including IPv6 text
            // with several colons, returns null, while a bad address or port in a two-part string
            // throws from Parse.
            string[] ss = s.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (ss.Length == 2)
                return new IPEndPoint(IPAddress.Parse(ss[0]), int.Parse(ss[1]));
            return null;
        }

        /// <summary>
        /// 将字符串转为IPEndPoint列表
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool ToIPEndPoint(string s, out List<IPEndPoint> ipports)
        {
            // Returns false when any ';'-separated entry did not split into two colon parts, and
            // the list still holds a null for each such entry; s must not be null.
            ipports = new List<IPEndPoint>();
            string[] srcs = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string src in srcs)
                ipports.Add(ToIPEndPoint(src));
            return !ipports.Contains(null);
        }

        /// <summary>
        /// 转为日期
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static DateTime ToDateTime(object s, DateTime defaultReturnValue)
        {
            try
            {
                // Convert.ToDateTime parses strings with the current culture; any exception yields
                // defaultReturnValue, which the one-argument overload sets to DateTime.MinValue.
                return Convert.ToDateTime(s);
            }
            catch
            {
                return defaultReturnValue;
            }
        }
        public static DateTime ToDateTime(object s) 
        {
            return ToDateTime(s, DateTime.MinValue);
        }

        #region ToShort
        /// <summary>
        /// 将字符串转为short
        /// </summary>
        /// <param name="s"></param>
        /// <returns>转换失败时返回值default(short)</returns>
        public static short ToShort(string s)
        {
            // Returns 0 for null, non-numeric or out-of-range text such as "40000".
            return ToShort(s, 0);
        }

        /// <summary>
        /// 将字符串转为short
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static short ToShort(string s, short defaultReturnValue)
        {
            short retVal;
            if (short.TryParse(s, out retVal))
                return retVal;
            else
                return defaultReturnValue;
        }

        #endregion

        #region ToInt
        /// <summary>
        /// 将字符串转为int
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int ToInt(string s, int defaultReturnValue)
        {
            int retVal;
            // TryParse fails on null, blank, decimal or out-of-range text, and the default comes
            // back instead; "12" gives 12, and "1.5" gives the default.
            if (int.TryParse(s, out retVal))
                return retVal;
            else
                return defaultReturnValue;
        }
        public static int ToInt(string s)
        {
            return ToInt(s, 0);
        }
        /// <summary>
        /// 将object转为int
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int ToInt(object s, int defaultReturnValue)
        {
            try
            {
                // Convert.ToInt32 rounds doubles to the nearest even integer, so 2.5 gives 2;
                // strings that are not integers throw and return the default.
                return Convert.ToInt32(s);
            }
            catch
            {
                return defaultReturnValue;
            }
        }

        public static int ToInt(object s)
        {
            return ToInt(s, 0);
        }
        #endregion

        #region ToLong
        /// <summary>
        /// 将字符串转为long
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static long ToLong(string s, long defaultReturnValue)
        {
            long retVal;
            if (long.TryParse(s, out retVal))
                return retVal;
            else
                return defaultReturnValue;
        }

        public static long ToLong(object s, long defaultReturnValue)
        {
            try
            {
                // Object values go through Convert.ToInt64, so numeric types and integer strings
                // convert; any exception, such as overflow, yields the default.
                return Convert.ToInt64(s);
            }
            catch { return defaultReturnValue; }
        }

        public static long ToLong(this object s)
        {
            return ToLong(s, 0);
        }

        public static long ToLong(string s)
        {
            return ToLong(s, 0);
        }
        #endregion

        #region ToLongList

        /// <summary>
        /// 将字符串转换为long List
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static List<long> ToLongList(this string s)
        {
            // Entries that do not parse as long are skipped, so "1;x;3;" gives [1, 3]; null or
            // empty text gives an empty list.
            if (String.IsNullOrEmpty(s)) return new List<long>();
            var retVal = new List<long>();
            string[] source = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            long item;
            foreach (string s1 in source)
                if (long.TryParse(s1, out item))
                    retVal.Add(item);
            return retVal;
        }

        #endregion

        #region ToStringList

        /// <summary>
        /// 将字符串转换为string List
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static List<string> ToStringList(string s)
        {
            if (String.IsNullOrEmpty(s)) return new List<string>();
            var retVal = new List<string>();
            // Empty pieces are removed, so ";a;;b" gives ["a", "b"].
            retVal.AddRange(s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            return retVal;
        }

        #endregion

        #region ToIntList

        /// <summary>
        /// 将字符串转换为int List
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static List<int> ToIntList(string s)
        {
            var retVal = new List<int>();
            // s must not be null. Unlike in ToLongList, unparseable entries become 0 rather than
            // being skipped, so "1;x" gives [1, 0].
            string[] source = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in source)
                retVal.Add(ToInt(item));
            return retVal;
        }

        #endregion

        #region ToLong2Int

        /// <summary>
        /// 将字符串转换为Dictionary(long,int)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static Dictionary<long, int> ToLong2Int(this string s)
        {
            var retVal = new Dictionary<long, int>();
            if (String.IsNullOrEmpty(s)) return retVal;
            string[] pieces = s.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            // Pieces are taken as key, value pairs, and an odd trailing piece is ignored, so
            // ";5;2;7;" gives {5:2}. A repeated key or a non-numeric piece throws.
            for (int i = 0; i < pieces.Length - 1; i += 2)
            {
                retVal.Add(long.Parse(pieces[i]), int.Parse(pieces[i + 1]));
            }
            return retVal;
        }

        #endregion


        #region ShortArray and ByteArray

        /// <summary>
        /// 将byteArray转为short[]
        /// </summary>
        /// <param name="source"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static short[] ToShortArray(byte[] source, int sourceLength)
        {
            if (source == null) return null;
            // An odd byte count throws, since every short needs two bytes; only the first
            // sourceLength bytes are read.
            if (sourceLength / 2 * 2 != sourceLength) throw new Exception();
            short[] result = new short[sourceLength / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = (short)((source[2 * i] << 8) + source[2 * i + 1]);
            return result;
        }

        /// <summary>
        /// 基于2字节高位在前的方式把short[]转为byte[]
        /// </summary>
        /// <param name="source">short数组</param>
        /// <param name="sourceLength">数组长度</param>
        /// <returns></returns>
        public static byte[] ToByteArray(short[] source, int sourceLength)
        {
            if (source == null) return null;
            //按照2字节高位在前的方式
            byte[] result = new byte[sourceLength * 2];
            for (int i = 0; i < sourceLength; i++)
            {
                // Shifting right by 8 keeps the high byte, and the cast to byte keeps the low
                // eight bits, so 0x1234 gives 0x12 then 0x34, and -2 gives 0xFF then 0xFE.
                result[2 * i] = (byte)(source[i] >> 8);
                result[2 * i + 1] = (byte)((source[i] << 8) >> 8);
            }
            return result;
        }

        #endregion

        #region Hash
        public static string ToHashString(object data)
        {
            if (data == null) throw new ArgumentNullException("data不允许为空");
            byte[] sourceData = null;
            // Byte arrays are hashed as is, strings through Encoding.Default (the machine's ANSI
            // code page), and other objects only if they implement ISerializable. The
            // [Serializable] attribute alone is not enough, and such objects throw
            // ArgumentException.
            if (data is byte[])
                sourceData = data as byte[];
            else if (data is string)
                sourceData = Encoding.Default.GetBytes(data as string);
            else if (data is ISerializable)
            {
                MemoryStream ms = new MemoryStream();
                new BinaryFormatter().Serialize(ms, data);
                sourceData = ms.ToArray();
            }
            else//not support
                throw new ArgumentException("data不支持串行化，无法获取hash值");
            byte[] hashData = new SHA1Managed().ComputeHash(sourceData);
            string s = "";
            // Each of the 20 SHA-1 bytes is written in decimal followed by '-', so bytes 10 and
            // 255 give "10-255-".
            foreach (byte b in hashData)
                s += string.Format("{0}-", b);
            return s;
        }
        #endregion

        #region GetHexFromChs,GetChsFromHex
        /// <summary>
        /// 将字符串转为Hex串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetHexFromChs(string s)
        {
            // A string with an odd number of characters gets a trailing space first: "A" becomes
            // "A ", which encodes in GB2312 as 0x41 0x20 and is output as "4120".
            if (s.Length % 2 != 0)
            {
                s += " ";
            }
            Encoding chs = System.Text.Encoding.GetEncoding("gb2312");
            byte[] bytes = chs.GetBytes(s);
            string result = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                result += string.Format("{0:X2}", bytes[i]);
            }
            return result;
        }

        /// <summary>
        /// 将Hex串转为字符串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetChsFromHex(string hex)
        {
            if (hex == null)
                throw new System.ArgumentNullException("hex");
            if (hex.Length % 2 != 0)
            {
                hex += "20";//空格
            }
            // 需要将 hex 转换成 byte 数组。 
            byte[] bytes = new byte[hex.Length / 2];

            // Every two hex characters make one byte, so "4142" becomes bytes 0x41 0x42 and
            // decodes as "AB". A pair that is not hex throws ArgumentException with parameter name
            // "hex".
            for (int i = 0; i < bytes.Length; i++)
            {
                try
                {
                    // 每两个字符是一个 byte。 
                    bytes[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    // Rethrow an exception with custom message. 
                    throw new System.ArgumentException("hex is not a valid hex number!", "hex");
                }
            }
            // Decoding uses GB2312, the same code page GetHexFromChs encodes with.
            System.Text.Encoding chs = System.Text.Encoding.GetEncoding("gb2312");
            return chs.GetString(bytes);
        }
        #endregion
    }
}
