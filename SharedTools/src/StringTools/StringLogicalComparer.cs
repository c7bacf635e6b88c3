/*
 * Sorts strings in natural order, where runs of digits compare by numeric value, and applies that
 * order to DataGridView rows. Compare walks both strings one position at a time. When both
 * positions hold digits, it hands off to CompareNum, which uses ScanNumEnd to find each digit run
 * and its first non-zero digit. NumericComparer reads one cell from each row and passes the values
 * to Compare as strings, flipping the sign for descending order.
 */
namespace SharedTools.StringTools
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    public class StringLogicalComparer
    {
        public static int Compare(string s1, string s2)
        {
            // Null sorts before any string, and an empty string sorts before any non-empty one.
            if ((s1 == null) && (s2 == null))
                return 0;
            else if (s1 == null)
                return -1;
            else if (s2 == null)
                return 1;

            if (s1.Equals(string.Empty) && s2.Equals(string.Empty))
                return 0;
            else if (s1.Equals(string.Empty))
                return -1;
            else if (s2.Equals(string.Empty))
                return 1;

            // Only the first character is checked here: a string that opens with a symbol or space
            // sorts before one that opens with a letter or digit.
            bool isDigit1 = Char.IsLetterOrDigit(s1, 0);
            bool isDigit2 = Char.IsLetterOrDigit(s2, 0);

            if (isDigit1 && !isDigit2)
                return 1;
            else if (!isDigit1 && isDigit2)
                return -1;

            int pos1 = 0, pos2 = 0;
            int cmp = 0;

            while (true)
            {
                isDigit1 = Char.IsDigit(s1, pos1);
                isDigit2 = Char.IsDigit(s2, pos2);

                if (!isDigit1 && !isDigit2)
                {
                    bool isAlpha1 = Char.IsLetter(s1, pos1);
                    bool isAlpha2 = Char.IsLetter(s2, pos2);
                    // Two letters compare ignoring case, two non-letters compare by char code, and
                    // otherwise the non-letter comes first.
                    if ((isAlpha1 && isAlpha2) || (!isAlpha1 && !isAlpha2))
                    {
                        if (isAlpha1 && isAlpha2)
                        {
                            cmp = Char.ToLower(s1[pos1]).CompareTo(Char.ToLower(s2[pos2]));
                        }
                        else
                        {
                            cmp = s1[pos1].CompareTo(s2[pos2]);
                        }
                        if (cmp != 0)
                            return cmp;
                    }
                    else
                    {
                        if (!isAlpha1 && isAlpha2)
                            return -1;
                        else if (isAlpha1 && !isAlpha2)
                            return 1;
                    }
                }
                else if (isDigit1 && isDigit2)
                {
                    // CompareNum leaves pos1 and pos2 on the last digit of each run, so the
                    // increments below step past the numbers. For "file10" against "file9", "10"
                    // has two significant digits and "9" has one, so "file9" comes first.
                    cmp = CompareNum(s1, ref pos1, s2, ref pos2);
                    if (cmp != 0)
                        return cmp;
                }
                else if (isDigit1 && !isDigit2)
                {
                    // A digit sorts before a non-digit at the same position.
                    return -1;
                }
                else if (!isDigit1 && isDigit2)
                {
                    return 1;
                }

                pos1++;
                pos2++;

                // When every compared character is equal, the string that runs out first sorts
                // first.
                if (pos1 >= s1.Length && pos2 >= s2.Length)
                {
                    return 0;
                }
                else if (pos1 >= s1.Length)
                    return -1;
                else if (pos2 >= s2.Length)
                    return 1;
            }
        }

        private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
        {
            int nzStart1 = i1, nzStart2 = i2; // nz = non zero
            int end1 = i1, end2 = i2;

            ScanNumEnd(s1, i1, ref end1, ref nzStart1);
            ScanNumEnd(s2, i2, ref end2, ref nzStart2);
            int start1 = i1; i1 = end1 - 1;
            int start2 = i2; i2 = end2 - 1;

            int nzLength1 = end1 - nzStart1;
            int nzLength2 = end2 - nzStart2;

            // More significant digits means a larger number, so lengths are compared before any
            // digit.
            if (nzLength1 < nzLength2)
                return -1;
            else if (nzLength1 > nzLength2)
                return 1;

            int cmp;
            int j1 = nzStart1, j2 = nzStart2;
            while (j1 <= i1)
            {
                cmp = s1[j1].CompareTo(s2[j2]);
                if (cmp != 0)
                    return cmp;
                j1++; j2++;
            }
            // Equal values differ only in leading zeros, and the run with more zeros sorts first,
            // so "007" comes before "7".
            int fl1 = end1 - start1, fl2 = end2 - start2;
            if (fl1 == fl2)
                return 0;
            else if (fl1 > fl2)
                return -1;
            else
                return 1;
        }

        private static void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
        {
            nzStart = start;
            end = start;
            bool countZeros = true;
            // The length check stops the scan at the end of the string, where IsDigit would throw.
            // Leading zeros move nzStart up to the first non-zero digit, so "0" gives nzStart
            // equal to end.
            while (char.IsDigit(s, end))
            {
                if (countZeros && s[end].Equals('0'))
                    nzStart++;
                else
                    countZeros = false;

                end++;
                if (end >= s.Length)
                    break;
            }
        }
    }   //  END CLASS

    public class NumericComparer : IComparer
    {
        /// <summary>
        /// These fields are static, so every NumericComparer shares them and the last constructor
        /// call sets the order and column for all of them.
        /// </summary>
        static int sortOrderModifier = 1;
        static int column;

        public NumericComparer(SortOrder sortOrder, int col)
        {
            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }

            column = col;

        }

        public int Compare(Object x, Object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;

            // Null cell values become null strings, which Compare places first before the sign is
            // applied.
            object value1 = DataGridViewRow1.Cells[column].Value;
            object value2 = DataGridViewRow2.Cells[column].Value;

            // Compare the two items
            int result = StringLogicalComparer.Compare(value1 == null ? null : value1.ToString(), value2 == null ? null : value2.ToString());

            return result * sortOrderModifier;
        }
    }  //  END CLASS
}
