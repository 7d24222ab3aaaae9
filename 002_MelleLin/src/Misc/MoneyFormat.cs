/*
 * Turns money amounts into words, either as Chinese capital numerals with 元, 角, 分 and 厘 units or
 * as English words with Thousand, Million and Billion groups and a Cents part. The Chinese path
 * runs in two stages: ToChineseMoneyMachine spells every digit with its place unit, four digits
 * per group, and ToChineseMoney then rewrites that raw text, cutting zero units and squeezing
 * repeated 零. ToEnglishMoney splits the rounded integer into three-digit groups and spells each
 * one with DecodeHundred. Left, Right and Len are string helpers shared by all paths.
 */
using System;
using System.Collections.Generic;

namespace MelleLin.Misc
{
    /// <summary>
    /// 用于金额格式转换的类
    /// 提供英文与中文转换
    /// </summary>
    public static class MoneyFormat
    {
        /// <summary>
        /// Chinese money formate : for example :
        /// 传入 1234.54，返回 壹千贰百叁拾肆元伍角肆分。
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string ToChineseMoney_Test(string num)
        {
            #region
            //定义变量：num--数字，intgral--整数部分，units--整数部分的单位
            //Fraction--分数部分，tmpStr--转变的中间变量
            //tmpStr总的转换结果

            //设置基本变量
            string intgral = "";
            string Fraction = "";
            // The input must hold only digits and at most one dot, because each digit is read with
            // int.Parse; the text is split at the first dot.
            int dIndex = num.IndexOf(".");//判断是否有小数点
            if (dIndex > 0)//如果存在小数点
            {
                intgral = num.Substring(0, dIndex);
                Fraction = num.Substring(dIndex + 1);
            }
            else intgral = num;

            // The integer part may have at most five digits, since its units are the last len
            // entries of ArrUnit; for "1234" the start index is 5 - 4 = 1, and the units become 千,
            // 百, 拾, 元.
            int len = intgral.Length;
            // 利用数组，进行整数的转换
            string[] units = new string[len];
            int j = 0;
            //取出units
            for (int i = ArrUnit.Length - len; i < ArrUnit.Length; i++)
            {
                units[j] = ArrUnit[i];
                j++;
            }

            string tmpStr = "";
            for (int i = 0; i < intgral.Length; i++)
            {
                string tmpIntgral = intgral.Substring(i, 1);
                // Each digit is spelled and followed by its unit with no zero handling, so "1005"
                // gives 壹千零百零拾伍元.
                tmpStr = tmpStr + ArrMoney[int.Parse(tmpIntgral)] + units[i];
            }

            //处理小数的转换

            if (dIndex > 0)
            {
                // Fraction digits take 角 and then 分 from ArrXUnit, so at most two are allowed;
                // "1234.54" ends with 伍角肆分.
                for (int j1 = 0; j1 < Fraction.Length; j1++)
                {
                    string tmpFraction = Fraction.Substring(j1, 1);
                    tmpStr = tmpStr + ArrMoney[int.Parse(tmpFraction)] + ArrXUnit[j1];
                }
            }
            return tmpStr;
            #endregion
        }


        #region "English formate"
        /// <summary>
        /// StrNO holds One to Nineteen, so a value v from 1 to 19 is StrNO[v - 1].
        /// </summary>
        private static readonly string[] StrNO = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        /// <summary>
        /// Entries are picked by index: 0 to 2 are group names used as Unit[groupsLeft - 1], 3 is
        /// Hundred, 4 is the empty text used when there are no cents, and 7 is the And that joins
        /// parts.
        /// </summary>
        private static readonly string[] Unit = { "Thousand", "Million", "Billion", "Hundred", "", "Point", "Cent", "And" };
        /// <summary>
        /// StrTens[t - 1] spells the tens digit t, so 50 gives Fifty.
        /// </summary>
        private static readonly string[] StrTens = { "Ten", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        /// <summary>
        /// English form
        /// 如：123.54  返回  One Hundred And Twenty-Three And Cents Fifty-Four
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        public static string ToEnglishMoney(double Number)
        {
            // After rounding to two places the fraction has at most two digits, and
            // Convert.ToString drops trailing zeros, so 12.50 becomes "12.5"; the single digit is
            // padded again further down.
            string NumberString = Convert.ToString(Math.Round(Number, 2));//四舍五入得到的字符串
            string sInt;//整数
            string sFraction;//分数
            if (NumberString.IndexOf(".") == -1)
            {
                sInt = NumberString;
                sFraction = "";
            }
            else
            {
                sInt = NumberString.Substring(0, NumberString.IndexOf("."));
                sFraction = NumberString.Substring(NumberString.IndexOf(".") + 1, NumberString.Length - NumberString.IndexOf(".") - 1);
            }
            // More than twelve integer digits would need a group name beyond Billion, so null is
            // returned.
            if (sInt.Length > 12)//暂不支持
            {
                return null;
            }
            else
            {
                NumberString = "";
                // The integer is consumed from the left. The first chunk takes Len % 3 digits, or
                // three when the length divides evenly, so every later chunk is a full group of
                // three. lenUnit counts the groups still to the right and picks Thousand, Million
                // or Billion. For 1234 the chunks are "1" with one group left, giving One
                // Thousand, and then "234".
                while (sInt.Length > 0)
                {
                    int iIntLength = Len(sInt);
                    string strHundred;
                    if (iIntLength % 3 == 0)
                    {
                        strHundred = Left(sInt, 3);
                        sInt = Right(sInt, iIntLength - 3);
                    }
                    else
                    {
                        strHundred = Left(sInt, iIntLength % 3);
                        sInt = Right(sInt, iIntLength - iIntLength % 3);
                    }
                    int lenUnit = Len(sInt) / 3;
                    string sHundred = DecodeHundred(strHundred);
                    // An all-zero group adds no words, no group name and no And.
                    if (sHundred == "")
                        continue;
                    // For the last full group, when both the hundreds digit and the last two
                    // digits are non-zero, DecodeHundred already holds Hundred And and only a
                    // space is added after Hundred; otherwise And goes in front of the group, so
                    // 1050 ends with "050" as And Fifty, giving One Thousand And Fifty.
                    if ((sInt == Len(sInt).ToString() || lenUnit == 0) && (Len(strHundred) == 3))
                        if ((Convert.ToInt32(Left(strHundred, 1)) != 0) & (Convert.ToInt32(Right(strHundred, 2)) != 0))
                        {
                            sHundred = Left(sHundred, sHundred.IndexOf(Unit[3]) + Len(Unit[3])) + " " + Right(sHundred, Len(sHundred) - (sHundred.IndexOf(Unit[3]) + Len(Unit[3])));
                        }
                        else
                        {
                            sHundred = " " + Unit[7] + " " + sHundred;
                        }


                    if (lenUnit == 0)
                    {
                        NumberString = (NumberString + " " + sHundred).Trim();
                    }
                    else
                    {
                        NumberString = (NumberString + " " + sHundred + " " + Unit[lenUnit - 1]).Trim();
                    }
                    // A text that begins with And has those three letters cut off, so the words
                    // never open with the joining And.
                    if (Left(NumberString, 3) == Unit[7])
                    {
                        NumberString = Right(NumberString, Len(NumberString) - 3).Trim();
                    }
                    if (sInt == Len(sInt).ToString())
                    {
                        return "";
                    }

                }
                sInt = NumberString;
                // One fraction digit means tenths, so "5" is padded to "50" and read as Cents
                // Fifty; DecodeHundred parses "05" as a single value and gives Five.
                if (sFraction.Length == 1)
                {
                    sFraction = sFraction + "0";
                }
                else if (sFraction.Length > 2)
                {
                    sFraction = Left(sFraction, 2);
                }

                if (Len(sFraction) > 0)
                {
                    sFraction = "Cents " + DecodeHundred(sFraction);
                }
                else
                {
                    // Unit[4] is empty, so without a fraction the integer words stand alone, with
                    // no trailing And.
                    sFraction = Unit[4];
                }
                string strRetValue = "";
                // A zero integer part leaves sInt empty, so 0.5 returns only Cents Fifty; for 0
                // both parts are empty, and the result falls through to Zero below.
                if (!string.IsNullOrEmpty(sInt))
                {
                    if (sFraction != "")
                    {
                        strRetValue = sInt + " " + Unit[7] + " " + sFraction;
                    }
                    else
                        strRetValue = sInt;
                }
                else
                {
                    strRetValue = sFraction;
                }
                // A comma follows every Million that is not last, and runs of spaces left by the joins are squeezed
                // to single spaces, so 123.54 ends as One Hundred And Twenty-Three And Cents
                // Fifty-Four.
                strRetValue = strRetValue.Replace("Million", "Million,").TrimEnd(',');

                while (strRetValue.Contains("  "))
                    strRetValue = strRetValue.Replace("  ", " ");

                if (strRetValue == "")
                    strRetValue = "Zero";

                return strRetValue;

            }
        }
        /// <summary>
        /// Spells one to three digits and returns an empty text for a zero value or for any other
        /// length. Two digits below 20 come straight from StrNO, and higher ones as a tens word
        /// plus a hyphenated unit word. Three digits recurse on the last two and join them with
        /// Hundred And when they are non-zero; a leading zero falls to the two-digit case, so "023"
        /// gives Twenty-Three and "123" gives One Hundred And Twenty-Three.
        /// </summary>
        private static string DecodeHundred(string HundredString)//defined as Private method 
        {
            int iValue;
            string callnum = "";
            if (Len(HundredString) > 0 && Len(HundredString) <= 3)
            {
                switch (Len(HundredString))
                {
                    case 1:
                        iValue = Convert.ToInt32(HundredString);
                        if (iValue != 0)
                        {
                            callnum = StrNO[iValue - 1];
                        }
                        break;
                    case 2:
                        iValue = Convert.ToInt32(HundredString);
                        if (iValue != 0)
                        {
                            if (iValue < 20)
                            {
                                callnum = StrNO[iValue - 1];
                            }
                            else
                            {
                                if (Convert.ToInt32(Right(HundredString, 1)) == 0)
                                {
                                    callnum = StrTens[iValue / 10 - 1];
                                }
                                else
                                {
                                    callnum = StrTens[iValue / 10 - 1] + "-" + StrNO[Convert.ToInt32(Right(HundredString, 1)) - 1];
                                }


                            }
                        }
                        break;
                    case 3:
                        if (Convert.ToInt32(Left(HundredString, 1)) != 0)
                        {
                            string sHundredsDigit = StrNO[Convert.ToInt32(Left(HundredString, 1)) - 1];
                            string sHundredWord = Unit[3];
                            string sTensAndUnits = DecodeHundred(Right(HundredString, 2));
                            if (sTensAndUnits != "")
                            {
                                callnum = sHundredsDigit + " " + sHundredWord + " " + Unit[7] + " " + sTensAndUnits;
                            }
                            else
                                callnum = sHundredsDigit + " " + sHundredWord;
                        }
                        else
                        {
                            callnum = DecodeHundred(Right(HundredString, 2));
                        }
                        break;
                }
            }
            return callnum;
        }
        #endregion//English formate

        #region "private function"
        /// <summary>
        /// Left and Right return an empty text, not a shorter piece, when n exceeds the length;
        /// Right with n equal to 0 also gives an empty text, which is how the English loop empties
        /// sInt.
        /// </summary>
        private static string Left(string str, int n)
        {
            if (str.Length >= n)
                return str.Substring(0, n);
            else
                return "";
        }
        private static string Right(string str, int n)
        {
            if (str.Length >= n)
                return str.Substring(str.Length - n, n);
            else
                return "";
        }
        private static int Len(string str)
        {
            return str.Length;
        }
        #endregion


        #region "Chinese formate"
        /// <summary>
        /// ArrMoney maps a digit d to ArrMoney[d]; ArrUnit holds the place names for up to five
        /// integer digits, read from its end, and ArrXUnit holds the two fraction places.
        /// </summary>
        private static readonly string[] ArrMoney = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖", "拾" };
        private static readonly string[] ArrUnit = { "万", "千", "百", "拾", "元" };
        private static readonly string[] ArrXUnit = { "角", "分" };

        #region 金额转中文 第二个版本

        /// <summary>
        /// 金额转中文调试版1
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        public static string ToChineseMoneyMachine(double Number)
        {
            string strChange;
            string strNumber;     //代表完整的整数的值
            string strNumberBack;    //代表的是小数点之后的几位

            strChange = Number.ToString();     //得到 字符串
            strNumber = "";
            strNumberBack = "";

            //从左向右匹配“.”        以确定小数点之前几位之后几位
            int iCount = strChange.IndexOf(".");
            // The text from double.ToString is split at the dot into the integer digits and the
            // digits after it.
            if (!(iCount == -1))     //如果包含小数点的话
            {
                strNumber = Left(strChange, iCount);      //去的完整的整数
                strNumberBack = Right(strChange, strChange.Length - iCount - 1);      //取得 小数点后的值
            }
            else
            {
                strNumber = strChange;      //如果不包含小数点的话    ，那么整数就等于它自已
                strNumberBack = "";
            }
            //---------------------判断位数------------------
            if (strNumber.Length > 12)
            {
                // Only the rightmost twelve integer digits are kept, the most that 亿, 万 and the
                // units within a group can name.
                strNumber = Right(strNumber, 12);
            }//最大十二位
            if (strNumberBack.Length > 3)
            {
                // The fraction keeps its first three digits, cut rather than rounded, so .4567 is
                // read as 456.
                strNumberBack = Left(strNumberBack, 3);
            }//后面保留三位
            //---------------------格式化数据------------------
            //-----------------处理格式整数部分---------------
            List<string> strList = new List<string>();
            //第一步 取得整数部分
            string str = strNumber;

            //第二步 处理每四个字符串，并保存到数组
            string sTemp = "";
            // Digits are taken from the right end and prepended to sTemp, and a full group of four
            // is stored before the next digit joins, so strList holds the groups lowest first:
            // "123456" becomes "3456", then "12".
            while (str.Length > 0)
            {
                if (sTemp.Length == 4)
                {
                    strList.Add(sTemp);
                    sTemp = "";
                }
                sTemp = str.Substring(str.Length - 1, 1) + sTemp;
                str = str.Remove(str.Length - 1, 1);
            }
            if (sTemp != "")
            {
                strList.Add(sTemp);
                sTemp = "";
            }
            //------------End整数格式转换---------------------------
            string integral = "";//最终转换结构为integral

            integral = DecodeThousand_For_ToChineseMoneyMachine(strList[0]);
            // Groups are joined from the lowest upwards, each higher group followed by ArrUnit2[2
            // - i], which is 万 for i = 1 and 亿 for i = 2; twelve digits make at most three groups.
            // For 123456.78 this gives 壹拾贰万叁千肆百伍拾陆, then 元 and 柒角捌分.
            for (int i = 1; i < strList.Count; i++)
            {
                integral = DecodeThousand_For_ToChineseMoneyMachine(strList[i]) + ArrUnit2[2 - i] + integral;
            }



            string fractional = "";
            //strNumberBack = 109 需要对应  壹角 贰分 玖厘
            for (int i = 0; i < strNumberBack.Length; i++)
            {
                // Each fraction digit gets 角, 分 or 厘 in turn, matching the three-digit limit set
                // above.
                fractional = fractional + ArrMoney2[int.Parse(strNumberBack.Substring(i, 1))] + ArrXUnit2[i];
            }

            // Zero digits keep their units here, for example 零百 or 零元; ToChineseMoney removes them
            // afterwards.
            return integral + ArrUnit2[5] + fractional;

        }


        #region Static Chinese
        private static readonly string[] ArrMoney2 = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖", "拾" };
        private static readonly string[] ArrUnit2 = { "亿", "万", "千", "百", "拾", "元" };
        private static readonly string[] ArrXUnit2 = { "角", "分", "厘" };
        #endregion

        /// <summary>
        /// 金额转换 成功版
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        public static string ToChineseMoney(double Number)
        {
            // The raw text is cleaned in fixed steps. Zero place units become a bare 零, the text
            // is cut at 亿, 万 and 元 into sections, and zero fraction places are dropped. The pieces
            // are then glued back together and repeated 零 is squeezed. For 1005 the raw 壹千零百零拾伍元
            // ends as 壹千零伍元.
            string strTemp = ToChineseMoneyMachine(Number);

            #region 替换后都是+
            strTemp = strTemp.Replace("零百", "零");
            strTemp = strTemp.Replace("零拾", "零");
            strTemp = strTemp.Replace("零百零拾", "零");
            strTemp = strTemp.Replace("零千", "零");
            strTemp = strTemp.Replace("零百", "零");
            strTemp = strTemp.Replace("零拾", "零");
            while (strTemp.Contains("零零"))
                strTemp = strTemp.Replace("零零", "零");
            // 零元 loses its 零, so a zero units digit leaves nothing before 元; for 0.5 the raw 零元伍角
            // becomes 元伍角, and with an empty integer section the result is just 伍角.
            strTemp = strTemp.Replace("零元", "元");
            #endregion


            string yidanhou = "";
            // A 零 in front of 亿 comes from a top group ending in 0, as in 壹拾零亿 for ten digits
            // starting with 10, and is removed to give 壹拾亿; a section that is only 零亿 is dropped.
            // The 万 section below works the same way, except that an all-zero 万 section with digits
            // after it leaves one 零, as in 壹亿零伍千元.
            if (strTemp.Contains("亿"))
            {
                yidanhou = Left(strTemp, strTemp.IndexOf("亿") + 1);
                strTemp = Right(strTemp, strTemp.Length - yidanhou.Length);
                if (yidanhou == "零亿")
                    yidanhou = "";
                else
                    yidanhou = yidanhou.Replace("零亿", "亿");

            }

            string wan = "";
            if (strTemp.Contains("万"))
            {
                wan = Left(strTemp, strTemp.IndexOf("万") + 1);
                strTemp = Right(strTemp, strTemp.Length - wan.Length);
                if (wan == "零万")
                    wan = strTemp.StartsWith("元") ? "" : "零";
                else
                    wan = wan.Replace("零万", "万");
            }

            string yuan = "";
            if (strTemp.Contains("元"))
            {
                yuan = Left(strTemp, strTemp.IndexOf("元") + 1);
                strTemp = Right(strTemp, strTemp.Length - yuan.Length);
                // The section below 万 is kept without its 元, since a single 元 is added back after
                // all integer sections are joined.
                yuan = yuan.Replace("元", "");
            }


            // Zero fraction places vanish entirely, so 0.05 leaves only 伍分.
            string sJiaoFenLi = strTemp;
            sJiaoFenLi = sJiaoFenLi.Replace("零角", "");
            sJiaoFenLi = sJiaoFenLi.Replace("零分", "");
            sJiaoFenLi = sJiaoFenLi.Replace("零厘", "");



            string integral = yidanhou + wan + yuan;
            if (integral != "")
                integral += "元";

            // A 零 is put between 元 and the fraction whenever both parts exist, so 1234.5 comes out
            // as 壹千贰百叁拾肆元零伍角; the final loop squeezes runs such as 零零零 to one 零.
            if (integral != "" && sJiaoFenLi != "")
                sJiaoFenLi = "零" + sJiaoFenLi;

            string result = integral + sJiaoFenLi;

            while (result.Contains("零零"))
                result = result.Replace("零零", "零");

            return result;
        }

        /// <summary>
        /// 此方法隶属于方法 ToChineseMoneyMachine 为专用转换四位整数部分的方法
        /// [内部转换]
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string DecodeThousand_For_ToChineseMoneyMachine(string value)
        {
            // Spells a group of up to four digits. It takes the first digit with the unit
            // ArrUnit2[6 - length], which is 千 for four digits, 百 for three and 拾 for two, and
            // recurses on the rest. The last digit gets no unit, and zeros are spelled too, so
            // "3456" gives 叁千肆百伍拾陆 and "0000" gives 零千零百零拾零. Longer texts return an empty text.
            string result = "";
            if (string.IsNullOrEmpty(value))
                return result;

            if (value.Length <= 4 && value.Length >= 2)
            {
                result = result + ArrMoney2[int.Parse(value.Substring(0, 1))] + ArrUnit2[6 - value.Length];
                return result + DecodeThousand_For_ToChineseMoneyMachine(value.Remove(0, 1));
            }
            else if (value.Length == 1)
            {
                result = result + ArrMoney2[int.Parse(value.Substring(0, 1))];
                return result;
            }
            else
            {
                return "";
            }

        }
        #endregion
        #endregion
    }
}
