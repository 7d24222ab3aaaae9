/*
 * Steps and compares ID strings over three alphabets: decimal digits, uppercase letters, or digits
 * followed by letters. IncreaseOne adds one to an ID, carrying leftward through lazily built
 * character lists. IsBigger compares two IDs character by character after uppercasing them and
 * zero-padding them to equal length. CalcCount counts an inclusive range by stepping the start ID
 * with IncreaseOne until IsBigger no longer finds the end larger.
 */
using System;
using System.Collections.Generic;

namespace OrderEditor {
    public enum PigeonIDType {
        IDTYPE_0_9,
        IDTYPE_A_Z,
        IDTYPE_0_9_A_Z
    }

    class PigeonIDHelper {
        private static List<char> _0_9;
        /// <summary>
        /// Built on first access and kept for the process; the position of each character in the
        /// list defines its successor.
        /// </summary>
        private static List<char> s_0_9 {
            get {
                if (_0_9 == null) {
                    _0_9 = new List<char>();
                    for (char c = '0'; c <= '9'; c++) {
                        _0_9.Add(c);
                    }
                }
                return _0_9;
            }
        }

        private static List<char> _A_Z;
        private static List<char> s_A_Z {
            get {
                if (_A_Z == null) {
                    _A_Z = new List<char>();
                    for (char c = 'A'; c <= 'Z'; c++) {
                        _A_Z.Add(c);
                    }
                }
                return _A_Z;
            }
        }

        private static List<char> _0_9_A_Z;
        private static List<char> s_0_9_A_Z {
            get {
                if (_0_9_A_Z == null) {
                    _0_9_A_Z = new List<char>();
                    for (char c = '0'; c <= '9'; c++) {
                        _0_9_A_Z.Add(c);
                    }
                    for (char c = 'A'; c <= 'Z'; c++) {
                        _0_9_A_Z.Add(c);
                    }
                }
                return _0_9_A_Z;
            }
        }

        /// <summary>
        /// Returns the character after c in list; for the last entry it wraps to the first and sets
        /// jinWei to signal a carry. Throws if c is not in the list, e.g. a lowercase letter.
        /// </summary>
        private static char FindNextChar(List<char> list, char c, out bool jinWei) {
            for (int i = 0; i < list.Count; i++) {
                if (list[i] == c) {
                    if (i == list.Count - 1) {
                        jinWei = true;
                        return list[0];
                    }
                    else {
                        jinWei = false;
                        return list[i + 1];
                    }
                }
            }
            throw new Exception();
        }

        public static string IncreaseOne(string pigeonIDNum, PigeonIDType idType) {
            if (PigeonIDType.IDTYPE_0_9 == idType) {
                // The "d" format keeps the input width: "0099" becomes 100, formatted "d4" as
                // "0100"; a result wider than the input is not shortened.
                int next = int.Parse(pigeonIDNum) + 1;
                return next.ToString("d" + pigeonIDNum.Length);
            }
            else if (PigeonIDType.IDTYPE_A_Z == idType) {
                char[] chars = pigeonIDNum.ToCharArray();
                int index = chars.Length - 1;
                bool jinWei = false;
                // The carry moves left only while positions remain: "AZ" gives "BA", while "ZZ"
                // gives "AA" because the carry out of index 0 is dropped.
                chars[index] = FindNextChar(s_A_Z, chars[index], out jinWei);
                while (jinWei && index > 0) {
                    index--;
                    chars[index] = FindNextChar(s_A_Z, chars[index], out jinWei);
                }
                return new string(chars);
            }
            else if (PigeonIDType.IDTYPE_0_9_A_Z == idType) {
                char[] chars = pigeonIDNum.ToCharArray();
                int index = chars.Length - 1;
                bool jinWei = false;
                // Same carry as above, with digits ordered before letters, so "9" becomes "A" and
                // "1Z" becomes "20".
                chars[index] = FindNextChar(s_0_9_A_Z, chars[index], out jinWei);
                while (jinWei && index > 0) {
                    index--;
                    chars[index] = FindNextChar(s_0_9_A_Z, chars[index], out jinWei);
                }
                return new string(chars);
            }
            throw new Exception();
        }

        // id1是否大于id2
        public static bool IsBigger(string id1, string id2) {
            id1 = id1.ToUpper();
            id2 = id2.ToUpper();

            // Padding id1 and then id2 leaves both at the longer length, so "ab" against "100"
            // compares "0AB" with "100" and returns false.
            id1 = id1.PadLeft(id2.Length, '0');

            id2 = id2.PadLeft(id1.Length, '0');

            // Ordinal char comparison puts digits below letters, which matches the order of the
            // mixed alphabet.
            for (int i = 0; i < id1.Length; i++) {
                if (id1[i] > id2[i]) return true;
                else if (id1[i] < id2[i]) return false;
            }

            // 相等
            return false;
        }

        // 计算区间数,如果起始号大于结束号则返回0
        public static int CalcCount(string idBegin, string idEnd, PigeonIDType idType) {
            // Equal IDs pass this check and end with a count of 1.
            if (IsBigger(idBegin, idEnd)) return 0;
            int count = 1;
            // 与IsBigger一样按大写、同长比较, 否则长度或大小写不同的起止号永远不相等
            idBegin = idBegin.ToUpper().PadLeft(idEnd.Length, idType == PigeonIDType.IDTYPE_A_Z ? 'A' : '0');
            // Counting is inclusive: from "8" to "B" in the mixed alphabet, begin steps to 9, A
            // and B, and count ends at 4.
            while (IsBigger(idEnd, idBegin)) {
                idBegin = IncreaseOne(idBegin, idType);
                count++;
            }
            return count;
        }
    }
}
