/*
 * Parses, normalizes, checks and rewrites page-selection text, where commas separate items,
 * hyphens form ranges and semicolons separate groups, and counts the pages of office and PDF
 * files. strRemoveTrim is the shared cleaner: it maps full-width characters through SBCToDBC,
 * strips everything but digits and separators, drops page 0 and sorts with PageSort and its
 * myReverserClass comparer. strMergeNum and VerifyNumber both run it first, and strMergeNum then
 * merges consecutive pages with strPageMerge. GetPage expands a list into page numbers, and
 * numberDeduction produces the pages a list leaves out. verifyValidate checks typed numbers
 * against a page count and reports problems in message boxes, while filePageCountGet reads a count
 * through the Aspose libraries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using PDFConvert.bllBase;
using System.Windows.Forms;

namespace PDFConvert.bllConvert
{
    public class Fpagenum
    {
        /// <summary>
        /// Read once, when the type is first used, and lowercased; strRemoveTrim returns input
        /// equal to this value unchanged.
        /// </summary>
        private static string strLan = ini_config.read_ini("language", "App").ToLower();

        /// <summary>
        /// Expands comma-separated pages and ranges into a list in input order, keeping duplicates
        /// and only pages from 1 to count, where a count of -1 removes the upper limit. Null comes
        /// back for blank input, for input containing strTips and for any failure. Example with
        /// count 8: "1,3-5,9" gives 1, 3, 4, 5.
        /// </summary>
        public static List<int> GetPage(string pageSet, int count, string strTips)
        {
            if (string.IsNullOrEmpty(pageSet))
            {
                return null;
            }
            if (pageSet.Trim() == string.Empty)
            {
                return null;
            }
            // An empty strTips makes every call that reaches here return null, since every string
            // contains the empty string.
            if (pageSet.Contains(strTips))
            {
                return null;
            }
            List<int> pagenumArr = new List<int>();
            try
            {
                //按、分割pageset
                string[] pageArr = pageSet.Split(',');
                for (int i = 0; i < pageArr.Length; i++)
                {
                    int page = 0;
                    //如果是一个页数
                    if (!pageArr[i].Contains("-") && int.TryParse(pageArr[i].Trim(), out page))
                    {
                        // A single number outside the allowed range is skipped without failing the
                        // call.
                        if (page > 0 && (count == -1 || page <= count))
                        {
                            pagenumArr.Add(page);
                        }
                    }
                    else
                    {
                        int startPage = 0, endPage = 0;
                        // An item with no hyphen that did not parse has only one part, so reading
                        // index 1 throws and the catch returns null for the whole list: "a,2"
                        // gives null.
                        string[] startEndArr = pageArr[i].Split('-');
                        // Ends that do not parse count as 0: "2-" has end 0, is swapped to 0-2 and
                        // yields 1 and 2.
                        int.TryParse(startEndArr[0], out startPage);
                        int.TryParse(startEndArr[1], out endPage);
                        // Reversed ranges are swapped, so "5-3" yields 3, 4, 5.
                        if (startPage >= endPage)
                        {
                            int tmp = startPage;
                            startPage = endPage;
                            endPage = tmp;
                        }
                        for (int j = startPage; j <= endPage; j++)
                        {
                            if (j > 0 && (j <= count || count == -1))
                            {
                                pagenumArr.Add(j);
                            }
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
            return pagenumArr;
        }
        /// <summary>
        /// Builds the label for a block of iIntervalNum pages starting at iNum, clipped at
        /// icountNum. With 10 pages and an interval of 3, iNum 7 gives "7-9" and iNum 9 gives
        /// "9-10". An interval of 1 gives just the number, and an interval larger than the total
        /// gives an empty string.
        /// </summary>
        public static string analyzeInterval(int iNum, int icountNum, int iIntervalNum)
        {
            string strResult = string.Empty;
            if (iIntervalNum > icountNum)
            {
                return strResult;
            }
            if (iIntervalNum==1)
            {
                strResult = iNum.ToString();
            }
            else
            {
                int iTmp = icountNum;
                if (iNum + iIntervalNum > icountNum)
                {
                    iTmp = icountNum;
                }
                else
                {
                    iTmp = (iNum + iIntervalNum) - 1;
                }
                if (iTmp <= icountNum)
                {
                    strResult = string.Format("{0}-{1}", iNum, iTmp);
                }
                else
                {
                    strResult = string.Format("{0}-{1}", iNum, icountNum);
                }
            }
            return strResult;
        }
        /// <summary>
        /// Returns iNum as text when its parity matches oddEven (true for odd, false for even), and
        /// an empty string otherwise. A negative odd number has remainder -1, so it never matches
        /// true.
        /// </summary>
        public static string analyzeOddEven(int iNum,bool oddEven)
        {
            string strResult = string.Empty;
            if (iNum % 2 == 1 & oddEven)
            {
                strResult = iNum.ToString();
            }
            else if (iNum % 2 == 0 && !oddEven)
            {
                strResult = iNum.ToString();
            }
            return strResult;
        }

        /// <summary>
        /// Cleans and sorts with strRemoveTrim, then merges consecutive pages inside each semicolon
        /// group. Example: "3,1,2,5" is sorted to "1,2,3,5" and merged to "1-3,5".
        /// </summary>
        public static string strMergeNum(string strPages, bool semicolonUse=true)
        {
            if (strPages == null || strPages.Length < 1) return "";
            // The bracket expression is a character class, so each '/', 'n' and 'r' is removed.
            strPages = Regex.Replace(strPages, "[/n/r]", "");
            strPages = strRemoveTrim(strPages, semicolonUse);
            string[] strPagesArray = strPages.Split(';');
            for (int i = 0; i < strPagesArray.Length; i++)
            {
                strPagesArray[i] = strPageMerge(strPagesArray[i]);
            }
            string strResult = string.Join(";", strPagesArray);
            // A result of exactly "0" is treated as no pages.
            if (strResult == "0")
            {
                strResult = "";
            }
            return strResult;
        }
        /// <summary>
        /// Walks the comma items left to right, keeping the previous end in int_tmp, and extends
        /// the last range in str when an item starts one page after it or on it. Example: "1-3,4-6"
        /// becomes "1-6" and "1-3,3-5" becomes "1-5", while overlapping items such as "1-5,3-8"
        /// stay apart. strMergeNum passes items that strRemoveTrim has already sorted.
        /// </summary>
        private static string strPageMerge(string mergeStr)
        {
            string str = string.Empty;
            int int_last = 0; //上一个结束数字
            int startInt = 0;
            int int_tmp = 0;  //临时数

            string[] str_Array = mergeStr.Split(',');
            for (int i = 0; i < str_Array.Length; i++)
            {
                // int_tmp is refreshed only from a positive previous end, so an item that parsed
                // to 0 leaves the older end in place.
                if (int_last > 0) 
                { 
                    int_tmp = int_last; 
                }

                 string thisRange="";
                if (str_Array[i].Contains("-"))
                {
                    string[] resultArray = str_Array[i].Split('-');
                    try
                    {
                        startInt = System.Convert.ToInt32(resultArray[0]);
                    }
                    catch
                    {
                        startInt = 0;
                    }
                    try
                    {
                        int_last = System.Convert.ToInt32(resultArray[resultArray.Length-1]);
                    }
                    catch
                    {
                        int_last = 0;
                    }
                    // A range whose start is not below its end keeps only its end, so "5-5"
                    // becomes "5".
                    if (startInt < int_last)
                    {
                        thisRange = string.Format("{0}-{1}", startInt, int_last);
                    }
                    else
                    {
                        thisRange = int_last.ToString();
                    }
                }
                else
                {
                    try
                    {
                        startInt = int_last = System.Convert.ToInt32(str_Array[i]);
                    }
                    catch
                    {
                        startInt = int_last = 0;
                    }
                    thisRange = int_last.ToString();
                }
                
                if (i>0)
                {
                    //判断开始数字是否等于上一个的尾数
                    if (int_tmp != startInt)
                    { 
                        if (int_tmp == startInt - 1)
                        {
                            // The regex removes the trailing "-end" of the last range so the new
                            // end replaces it: "1-2" followed by "3" becomes "1-3". A bare "4"
                            // does not match and becomes "4-5".
                            str = string.Format("{0}-{1}", Regex.Replace(str, "-" + int_tmp + "$", ""), int_last);
                        }
                        else
                        {
                            str += "," + thisRange; 
                        }
                    }
                    else
                    {
                        // An item starting on the previous end extends the range only when it goes
                        // further, so "3" after "1-3" adds nothing.
                        if (int_last > startInt) 
                        { 
                            str = string.Format("{0}-{1}", Regex.Replace(str, "-" + int_tmp + "$", ""), int_last); 
                        }
                    }
                }
                else
                {
                    str = thisRange;
                }
            }
            return str;
        }

        /// <summary>
        /// Reduces typed page text to digits, commas, semicolons and hyphens, then sorts it with
        /// PageSort. Example: "5，0-3" becomes "5,0-3", its "0-3" loses the zero and starts at page
        /// 1, and sorting gives "1-3,5".
        /// </summary>
        public static string strRemoveTrim(string sOld,bool semicolonUse=true)
        {
            if (sOld == strLan)
            {
                return sOld;
            }
            sOld = SBCToDBC(sOld);
            sOld = Regex.Replace(sOld, @"\s+", "");
            // Collapses a run of one repeated non-digit into a single character, so ",,," becomes
            // "," and "--" becomes "-".
            sOld = Regex.Replace(sOld, @"(\D)(\1*)", @"$1");
            // SBCToDBC has already mapped the full-width comma and semicolon; the dash '—' lies
            // outside its range and is mapped here.
            sOld = sOld.Replace("，", ",").Replace("；", ";").Replace(";,", ",").Replace(",;", ",").Replace("—", "-");
            // Removing letters here can leave doubled separators: "1,a,2" becomes "1,,2", and the
            // empty item is dropped below.
            sOld = Regex.Replace(sOld, @"[^\d,;-]*", "");
            if (!semicolonUse) sOld = sOld.Replace(";", ",");
            // A separator next to a hyphen is folded into it, so "1-,5" and "1,-5" both become
            // "1-5".
            sOld = sOld.Replace("-,", "-").Replace(",-", "-");

            char[] charsToTrim = new char[] { ';', ',', '-', '?', '*' };
            sOld = sOld.Trim(charsToTrim).Trim();

            string intString = string.Empty;
            if (sOld.Contains(","))
            {
                string[] arrStr = sOld.Split(',');
                for (int i = 0; i < arrStr.Length; i++)
                {
                    // A part that zero stripping leaves empty (page 0) is dropped, and one that it
                    // leaves starting with "-" starts at page 1, so "0-5" becomes "1-5".
                    string part = arrStr[i].TrimStart('0');
                    if (part.Length > 0)
                    {
                        intString += "," + (part.StartsWith("-") ? "1" + part : part);
                    }
                }
                sOld = intString.TrimStart(',');
            }
            if (sOld.Contains(";"))
            {
                // Semicolon groups get the same zero stripping, with a leading comma also removed
                // from each group.
                string[] arrStr = sOld.Split(';');
                intString = string.Empty;
                for (int i = 0; i < arrStr.Length; i++)
                {
                    string part = arrStr[i].TrimStart('0').TrimStart(',');
                    if (part.Length > 0)
                    {
                        intString += ";" + (part.StartsWith("-") ? "1" + part : part);
                    }
                }
                sOld = intString.TrimStart(';');
            }
            return PageSort(sOld);
        }
        /// <summary>
        /// 验证字符串是否为数字
        /// </summary>
        /// <param name="sOld"></param>
        /// <returns></returns>
        public static bool VerifyNumber(string sOld,bool semicolonUse)
        {
            // True when the cleaned text is non-empty and holds only digits, commas, hyphens and,
            // when semicolonUse is true, semicolons. strRemoveTrim keeps only those characters, so
            // false here means nothing was left, or the input equalled strLan and came back
            // unchanged.
            sOld = strRemoveTrim(sOld, semicolonUse);
            if (string.IsNullOrEmpty(sOld))
            {
                return false;
            }

            if(semicolonUse)
            {
                sOld = Regex.Replace(sOld, @"[0-9,;-]", "");
            }
            else
            {
                sOld = Regex.Replace(sOld, @"[0-9,-]", "");
            }
            
            if (sOld.Length > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 页数减一
        /// </summary>
        /// <param name="numberText"></param>
        /// <returns></returns>
        public static string numberDeduction(string numberText, string strTips, int maxPageCount)
        {
            // Returns the pages from 1 to maxPageCount that an ascending comma list does not
            // cover. Text containing strTips, blank text or a one-page document gives an empty
            // string. A non-numeric item throws FormatException out of the method.
            if ((!string.IsNullOrEmpty(strTips) && numberText.Contains(strTips)) || numberText.Trim().Length == 0 || maxPageCount==1)
            {
                return string.Empty;
            }

            string strResult = string.Empty;
            string[] numArrayText = numberText.Split(',');
            // Each row holds the page before an item's start and the page after its end, which are
            // the edges of the gaps around it: "3-4" gives 2 and 5, and "7" gives 6 and 8.
            int[,] arrNum = new int[numArrayText.GetUpperBound(0) + 1, 2];

            for (int i = 0; i <= numArrayText.GetUpperBound(0); i++)
            {
                string[] numText = numArrayText[i].Split('-');
                if (numText.GetUpperBound(0) == 0)
                {
                    arrNum[i, 0] = Convert.ToInt32(numText[0]) - 1;
                    arrNum[i, 1] = Convert.ToInt32(numText[0]) + 1;
                }
                else
                {
                    arrNum[i, 0] = Convert.ToInt32(numText[0]) - 1;
                    arrNum[i, 1] = Convert.ToInt32(numText[1]) + 1;
                }
            }

            for (int i = 0; i < arrNum.GetUpperBound(0); i++)
            {
                try
                {
                    // When the next item starts at or before this item's end plus one, there is no
                    // gap and both inner edges are cleared. When the edges are equal, the gap is
                    // one page, and only the lower edge is kept so it prints as a single number.
                    if (arrNum[i + 1, 0] < arrNum[i, 1])
                    {
                        arrNum[i, 1] = 0;
                        arrNum[i + 1, 0] = 0;
                    }
                    if (arrNum[i + 1, 0] == arrNum[i, 1])
                    {
                        arrNum[i + 1, 0] = 0;
                    }
                }
                catch { }
            }

            // Zero marks a cleared edge. A start edge is written as "-n" and an end edge as ",n",
            // so they join into "n-m" gaps. Example with maxPageCount 10: "3-4,7" builds
            // "1--2,5-6,8-10", and collapsing "--" gives "1-2,5-6,8-10".
            for (int i = 0; i <= arrNum.GetUpperBound(0); i++)
            {
                if (arrNum[i, 0] != 0)
                {
                    strResult = strResult + "-" + arrNum[i, 0];
                }

                // An end edge past maxPageCount is dropped, so a list that reaches the last page
                // leaves no trailing gap.
                if (arrNum[i, 1] != 0 && arrNum[i, 1] <= maxPageCount)
                {
                    strResult = string.Format("{0},{1}", strResult, arrNum[i, 1]);
                }

                // When the first item starts at page 2 the edge is 1, and "-1" needs no prefix
                // because trimming turns it into "1".
                if (i == 0 && arrNum[0, 0] > 1)
                {
                    strResult = "1-" + strResult;
                }

                if (i == arrNum.GetUpperBound(0) && arrNum[i, 1] < maxPageCount)
                {
                    strResult = string.Format("{0}-{1}", strResult, maxPageCount);
                }
            }

            while (strResult.Contains("--"))
            {
                strResult = strResult.Replace("--", "-");
            }
            char[] charsToTrim = new char[] { ';', '；', ',', '，', '-', '?', '*' };
            strResult = strResult.Trim(charsToTrim).Trim();
            // Also writes the result to standard output.
            Console.Write(strResult);
            return strResult;
        }

        /// <summary>
        /// Counts PDF and CAJ pages, Word pages, slides or Excel worksheets, chosen by the
        /// lowercased extension. A file that cannot be opened, an unlisted extension or a load
        /// error gives "1". A slide-load error is caught on its own and also leaves 1.
        /// </summary>
        public static string filePageCountGet(string fileFullPath)
        {
            FileStream file;
            int iNum = 1;
            try
            {
                file = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                return "1";
            }
            try
            {
                string fileType = Path.GetExtension(fileFullPath).ToLower();
                if (fileType == ".pdf" || fileType == ".caj")
                {
                    Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document(file);                    
                    iNum = pdfDoc.Pages.Count;
                }
                else if (fileType == ".doc" || fileType == ".docx")
                {
                    Aspose.Words.Document docDoc = new Aspose.Words.Document(file);
                    iNum = docDoc.PageCount;
                }
                else if (fileType == ".ppt" || fileType == ".pptx")
                {
                    try
                    {
                        Aspose.Slides.Presentation pptDoc = new Aspose.Slides.Presentation(file);
                        iNum = pptDoc.Slides.Count;
                    }
                    catch { }
                }
                else if (fileType == ".xls" || fileType == ".xlsx")
                {
                    Aspose.Cells.Workbook excelDoc = new Aspose.Cells.Workbook(file);
                    iNum = excelDoc.Worksheets.Count;
                }
            }
            catch
            {
                iNum = 1;
            }
            // Every exception in the block above is caught, so the stream is closed once it has
            // been opened.
            file.Close();
            return iNum.ToString();
        }
        #region 全角转半角+public static string SBCToDBC(string input)
        /// <summary>
        /// 全角转半角
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string SBCToDBC(string input)
        {
            // The ideographic space U+3000 becomes a space, and U+FF01 to U+FF5E move down by
            // 65248 onto ASCII 33 to 126, so '１' (65297) becomes '1' (49).
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }
        #endregion

        #region 验证是否是正确的页数+public static bool verifyValidate()
        /// <summary>
        /// 验证是否是正确的页数
        /// </summary>
        /// <returns></returns>
        public static bool verifyValidate(string useLanguage, string frmName, string accessibleName, string enterNumber, int pageCount)
        {
            // Checks the digit runs of enterNumber against pageCount and returns false, after a
            // localized error box, at the first rule that fails. Example with pageCount 6: "2,5-9"
            // finds 2, 5 and 9, passes the order check, lists 9 as out of range and returns false.
            // Other characters are ignored, so "3-1" fails only the order check.
            string msgTitle = GetINI.Language_Load(useLanguage, frmName, "MSG_01");
            MatchCollection orderNumber = Regex.Matches(enterNumber,@"(\d+)");
            string strInfo = string.Empty;
            int orderInt = 0;
            if (orderNumber.Count > 0)
            {
                for (int i = 0; i < orderNumber.Count; i++)
                {
                    try
                    {
                        orderInt = Convert.ToInt32(orderNumber[i].Value);
                    }
                    catch
                    {
                        // A number too large for Int32 is out of range too.
                        orderInt = 0;
                        strInfo += ", " + orderNumber[i].Value;
                    }
                    // Numbers above 32768 are listed even when pageCount is larger, and a repeated
                    // out-of-range number is listed each time.
                    if (orderInt > pageCount || orderInt > 32768)
                    {
                        strInfo += ", " + orderInt;
                    }
                    // The order check runs inside the loop, so "9,2" with pageCount 6 shows only
                    // the order message and never the range list. Equal neighbours pass.
                    if (i + 1 < orderNumber.Count)
                    {
                        try
                        {
                            // The out-of-order message is shown at the first descending pair. A
                            // number too large for Int32 throws, and the check is then skipped.
                            if (Convert.ToInt32(orderNumber[i + 1].Value) < Convert.ToInt32(orderNumber[i].Value))
                            {
                                MessageBox.Show(GetINI.Language_Load(useLanguage, frmName, "MSG_23") + "\r\n\r\n" + accessibleName, msgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                        catch { }
                    }
                }
            }
            else
            {
                // When no digits are found at all, the message includes the entered text.
                string strTipAdd = GetINI.strReplace(GetINI.Language_Load(useLanguage, frmName, "MSG_22"), "$S", enterNumber);
                MessageBox.Show(string.Format("{0}\r\n\r\n{1}", strTipAdd, accessibleName), msgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (strInfo != string.Empty)
            {
                // strInfo starts with ", ", which the two trims remove.
                strInfo = strInfo.Trim(',').Trim();
                string strMSG = PDFConvert.bllBase.GetINI.strReplace(PDFConvert.bllBase.GetINI.Language_Load(useLanguage, frmName, "MSG_07"), "$S", strInfo, pageCount.ToString());
                MessageBox.Show(string.Format("{0}{1}{2}{3}", strMSG, System.Environment.NewLine, System.Environment.NewLine, accessibleName), msgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Sorts the items inside each semicolon group by starting page, then sorts the groups.
        /// Text with neither separator comes back as is. A number beyond the Int32 range, in a
        /// group of two or more, makes the inner sort throw InvalidOperationException out of the
        /// method.
        /// </summary>
        private static string PageSort(string pageRange)
        {
            if (pageRange.Contains(",") || pageRange.Contains(";"))
            {
                myReverserClass pageComparer = new myReverserClass();
                string[] numbers = pageRange.Split(';');
                for (int index = 0; index < numbers.Length; index++)
                {
                    string[] tmp = numbers[index].Split(',');
                    Array.Sort(tmp, pageComparer);
                    numbers[index] = string.Join(",", tmp);
                }
                // Groups compare by the text before their first hyphen. When that text holds a
                // comma, as in "5,7", it does not parse and the exception is ignored.
                try
                {
                    Array.Sort(numbers, pageComparer);
                }
                catch{}
                return string.Join(";", numbers);
            }
            return pageRange;
        }
        /// <summary>
        /// Orders page items ascending by the integer before their first hyphen, so "3" comes
        /// before "9-12" and "9-12" before "10". Items with equal starts, such as "4" and "4-6",
        /// compare equal, and Array.Sort may leave them in either order. Empty text makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public class myReverserClass : System.Collections.IComparer
        {
            int System.Collections.IComparer.Compare(Object x, Object y)
            {
                //在这里过滤
                if (x.ToString().Contains("-"))
                {
                    x = x.ToString().Split('-')[0];
                }
                if (y.ToString().Contains("-"))
                {
                    y = y.ToString().Split('-')[0];
                }
                int xInt = Convert.ToInt32(x);
                int yInt = Convert.ToInt32(y);
                if (xInt > yInt) return 1;
                else if (xInt < yInt) return -1;
                else return 0;
            }
        }
    }
}
