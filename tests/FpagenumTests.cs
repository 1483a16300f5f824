/*
 * Checks the static helpers that turn page-number text into page lists and back: expanding sets,
 * cleaning, sorting and merging, finding the pages left out, labelling split parts and validating
 * with error dialogs. The last two tests count pages in PDF and Office files, and expect "1" for a
 * missing or unreadable file.
 */
using System;
using System.IO;
using System.IO.Compression;
using PDFConvert.bllBase;
using PDFConvert.bllConvert;
using Xunit;

namespace PDFConvert.Tests
{
    public class FpagenumTests
    {
        [Fact]
        public void GetPageExpandsPageSets()
        {
            // With a total of 10, "5-3" comes out ascending, 12 is dropped and "8-12" is cut to
            // 8-10. A total of -1 keeps 40, so no upper limit applies.
            Assert.Equal(new[] { 1, 3, 4, 5 }, Fpagenum.GetPage("1,3-5", 10, "tip"));
            Assert.Equal(new[] { 3, 4, 5 }, Fpagenum.GetPage("5-3", 10, "tip"));
            Assert.Equal(new[] { 2, 8, 9, 10 }, Fpagenum.GetPage("2,12,8-12", 10, "tip"));
            Assert.Equal(new[] { 40 }, Fpagenum.GetPage("40", -1, "tip"));
            Assert.Null(Fpagenum.GetPage(" ", 10, "tip"));
            // Blank text, text containing the tip passed as the third argument, and any non-number
            // all give null.
            Assert.Null(Fpagenum.GetPage("tip: 1-3", 10, "tip"));
            Assert.Null(Fpagenum.GetPage("1,x", 10, "tip"));
        }

        [Fact]
        public void PageTextIsCleanedSortedAndMerged()
        {
            // Full-width digits, commas and dashes become ASCII.
            Assert.Equal("1,3-5", Fpagenum.strRemoveTrim("１，３－５"));
            // Empty entries and spaces are dropped and "5,2" is sorted to "2,5", while the
            // semicolon stays. Passing false turns it into a comma.
            Assert.Equal("2,5;9", Fpagenum.strRemoveTrim(" 5,,2 ; 9"));
            Assert.Equal("2,5,9", Fpagenum.strRemoveTrim("5,2;9", false));
            // A zero page is dropped, and a range from zero starts at page 1.
            Assert.Equal("1-5,7", Fpagenum.strRemoveTrim("7,0,0-5"));
            // Consecutive pages fold into a range: 1, 2, 3 become "1-3" and 5 stays alone.
            // Adjacent ranges such as 1-3 and 4-6 join into "1-6".
            Assert.Equal("1-3,5", Fpagenum.strMergeNum("3,1,2,5"));
            Assert.Equal("1-6", Fpagenum.strMergeNum("4-6,1-3"));
            Assert.True(Fpagenum.VerifyNumber("1,3-5;7", true));
            Assert.False(Fpagenum.VerifyNumber("abc", true));
            // The UI language code read from config.ini is passed through untouched.
            string language = ini_config.read_ini("language", "App").ToLower();
            Assert.Equal(language, Fpagenum.strRemoveTrim(language));
        }

        [Fact]
        public void NumberDeductionGivesThePagesLeftOut()
        {
            // The pages of 1 to 10 that the text leaves out: removing 3-5 and 8 leaves
            // "1-2,6-7,9-10". When nothing is left, or the text is the tip itself, the result is
            // "".
            Assert.Equal("1-2,6-7,9-10", Fpagenum.numberDeduction("3-5,8", "tip", 10));
            Assert.Equal("3,5-10", Fpagenum.numberDeduction("1-2,4", "tip", 10));
            Assert.Equal("", Fpagenum.numberDeduction("1", "tip", 1));
            Assert.Equal("", Fpagenum.numberDeduction("tip", "tip", 10));
        }

        [Fact]
        public void SplitLabels()
        {
            // The label of the part that starts at the page: 9 with size 4 would reach 12, so it
            // is cut at the total, giving "9-10". Size 4 over a 3-page total gives "".
            Assert.Equal("9-10", Fpagenum.analyzeInterval(9, 10, 4));
            Assert.Equal("1-4", Fpagenum.analyzeInterval(1, 10, 4));
            Assert.Equal("3", Fpagenum.analyzeInterval(3, 10, 1));
            Assert.Equal("", Fpagenum.analyzeInterval(1, 3, 4));
            // The page comes back only when its parity matches the flag: true for odd, false for
            // even.
            Assert.Equal("3", Fpagenum.analyzeOddEven(3, true));
            Assert.Equal("", Fpagenum.analyzeOddEven(3, false));
            Assert.Equal("4", Fpagenum.analyzeOddEven(4, false));
        }

        [Fact]
        public void VerifyValidateShowsTheErrorDialogs()
        {
            string language = ini_config.read_ini("language", "App");
            bool result = true;
            // Valid text shows no dialog and returns true. Each invalid case shows one dialog, its
            // message followed by two line breaks and the title from the third argument, and
            // returns false.
            Assert.Empty(Dialogs.Shown(() => result = Fpagenum.verifyValidate(language, "frmMain.cs", "拆分", "1,3-5", 10)));
            Assert.True(result);
            Assert.Equal(new[] { "提示: 页码 12 超出了文件的总页数 10。" + Environment.NewLine + Environment.NewLine + "拆分" },
                Dialogs.Shown(() => result = Fpagenum.verifyValidate(language, "frmMain.cs", "拆分", "2,12", 10)));
            Assert.False(result);
            Assert.Equal(new[] { "提示: “abc”中没有页码。\r\n\r\n拆分" },
                Dialogs.Shown(() => result = Fpagenum.verifyValidate(language, "frmMain.cs", "拆分", "abc", 10)));
            Assert.False(result);
            Assert.Equal(new[] { "提示: 页码须从小到大输入。\r\n\r\n拆分" },
                Dialogs.Shown(() => result = Fpagenum.verifyValidate(language, "frmMain.cs", "拆分", "5,3", 10)));
            Assert.False(result);
        }

        [Fact]
        public void PageCountOfPdfAndOfficeFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The files come from data/office.zip, extracted to a new temp folder that is removed
            // at the end.
            ZipFile.ExtractToDirectory(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", "office.zip"), folder);
            Assert.Equal("3", Fpagenum.filePageCountGet(Path.Combine(folder, "doc.pdf")));
            Assert.Equal("3", Fpagenum.filePageCountGet(Path.Combine(folder, "doc.docx")));
            Assert.Equal("3", Fpagenum.filePageCountGet(Path.Combine(folder, "doc.doc")));
            Assert.Equal("4", Fpagenum.filePageCountGet(Path.Combine(folder, "deck.pptx")));
            Assert.Equal("4", Fpagenum.filePageCountGet(Path.Combine(folder, "deck.ppt")));
            Assert.Equal("3", Fpagenum.filePageCountGet(Path.Combine(folder, "book.xlsx")));
            Assert.Equal("3", Fpagenum.filePageCountGet(Path.Combine(folder, "book.xls")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PageCountIsOneForMissingOrUnreadableFiles()
        {
            // The appended ".pdf" names a file that does not exist yet, so the first count is for
            // a missing file and the second for a file that is not a PDF.
            string file = Path.GetTempFileName() + ".pdf";
            Assert.Equal("1", Fpagenum.filePageCountGet(file));
            File.WriteAllText(file, "not a PDF");
            Assert.Equal("1", Fpagenum.filePageCountGet(file));
            File.Delete(file);
        }
    }
}
