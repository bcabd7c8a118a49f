/*
 * Orders strings so that runs of digits compare by numeric value, which puts "img2" before
 * "img10". Compare passes both arguments to myCompare. myCompare splits each string into
 * alternating text and number pieces, compares them pair by pair, and falls back to length
 * differences when every compared piece ties.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace LanveNor.Common
{
    // ------------------------------------------------------------
    /// <summary>
    /// 文字列比較クラス
    /// </summary>
    // ------------------------------------------------------------
    public class SortCompare : IComparer
    {
        // 比較処理の種類
        private StringComparison comparisonType = StringComparison.CurrentCultureIgnoreCase;

        public int Compare(object obj1, object obj2)
        {
            // A non-string argument makes this cast throw; null passes through as null.
            return myCompare((string)obj1, (string)obj2);
        }

        // --------------------------------------------------------------------
        /// <summary>
        /// 比較処理
        /// </summary>
        /// <param name="obj1">比較対象１</param>
        /// <param name="obj2">比較対象２</param>
        /// <returns>比較結果</returns>
        // --------------------------------------------------------------------
        private int myCompare(string obj1, string obj2)
        {
            if( obj1 == null )
            {
                if( obj2 == null )
                {
                    return 0;
                }
                return -1;
            }
            else if( obj2 == null )
            {
                return 1;
            }

            // Captured digits stay in Split's output, so "img12.jpg" gives ["img", "12", ".jpg"]:
            // even indices hold text, odd indices hold numbers, and spaces around the digits are
            // dropped.
            Regex re = new Regex("\\s*([0-9]+)\\s*");

            string[] items1 = re.Split(obj1);
            string[] items2 = re.Split(obj2);

            int min = Math.Min(items1.Length, items2.Length);
            int len = 0;

            for( int i=0 ; i < min ; i++ )
            {
                string s1 = items1[i];
                string s2 = items2[i];

                int res = string.Compare(s1, s2, comparisonType);

                if( res != 0 )
                {
                    return res;
                }

                // Steps to the number paired with the text just compared; the for loop's own i++
                // then reaches the next text piece.
                i++;

                if( i >= min )
                {
                    break;
                }

                s1 = items1[i];
                s2 = items2[i];

                double d1, d2;

                if( LanveNorUtility.doubleParse(s1, out d1) &&
                    LanveNorUtility.doubleParse(s2, out d2)
                )
                {
                    if( d1 != d2 )
                    {
                        return d1.CompareTo(d2);
                    }
                    else if( len == 0 )
                    {
                        // Equal values spelled differently, like "007" and "7", keep the first
                        // length gap, 3 - 1 = 2, so "007" sorts later if nothing else differs.
                        len = s1.Length - s2.Length;
                    }
                }
                else
                {
                    return string.Compare(s1, s2, comparisonType);
                }
            }

            if( len != 0 )
            {
                return len;
            }

            // When all pieces tie, the shorter string comes first: "a" against "a1" gives 1 - 2 =
            // -1.
            return obj1.Length - obj2.Length;
        }
    }
}
