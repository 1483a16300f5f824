/*
 * Checks Fconstant's static lookups: a menu name gives the format, the show mode and a reset split
 * mode, and a format gives its file filter, its accepted extensions and its task name from the
 * language file. The last test checks that a file locked by another open stream is reported as in
 * use.
 */
using System.IO;
using PDFConvert.bllBase;
using PDFConvert.bllConvert;
using Xunit;

namespace PDFConvert.Tests
{
    public class FconstantTests
    {
        [Fact]
        public void MenuNameGivesFormatFilterAndInputRules()
        {
            int showFun;
            bool ifDownEbook;
            Fconstant.FORMAT format;
            // Presetting spCustomize shows that choosing lblPSsplit resets the shared split mode
            // to spEveryPage instead of keeping it.
            Fconstant.g_splitsettings.split_page_mode = Fconstant.tsplitpagemode.spCustomize;
            Fconstant.GetFunMenuFormat("lblPSsplit", out showFun, out ifDownEbook, out format);
            Assert.Equal(Fconstant.FORMAT.PDFSplit, format);
            Assert.Equal(Fconstant.tsplitpagemode.spEveryPage, Fconstant.g_splitsettings.split_page_mode);

            Fconstant.GetFunMenuFormat("lblOimg", out showFun, out ifDownEbook, out format);
            Assert.Equal(Fconstant.FORMAT.IMG2PDF, format);
            Assert.Equal(2, showFun);
            Assert.Equal("Picture(*.jpg,*.jpeg,*.gif,*.bmp,*.png,*.tif,*.tiff)|*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff", Fconstant.GetFileFilter(format));
            // Matching is case-sensitive and expects upper case, which is why Program passes the
            // extension through ToUpper.
            Assert.True(Fconstant.IsMatched(".PNG", format));
            Assert.False(Fconstant.IsMatched(".png", format));

            // Conversions refuse what is already in the target format; the PDF tools want a PDF.
            Assert.False(Fconstant.ChekFileExt(".pdf", Fconstant.FORMAT.DOC2PDF));
            // ChekFileExt gets lower-case extensions, and ".do" passes for File2WORD while ".docx"
            // is refused.
            Assert.True(Fconstant.ChekFileExt(".doc", Fconstant.FORMAT.DOC2PDF));
            Assert.True(Fconstant.ChekFileExt(".pdf", Fconstant.FORMAT.PDFMerge));
            Assert.False(Fconstant.ChekFileExt(".doc", Fconstant.FORMAT.PDFMerge));
            Assert.False(Fconstant.ChekFileExt(".docx", Fconstant.FORMAT.File2WORD));
            Assert.True(Fconstant.ChekFileExt(".do", Fconstant.FORMAT.File2WORD));
        }

        [Fact]
        public void TaskNamesComeFromTheLanguageFile()
        {
            // The expected names depend on the language set in config.ini and on that language's
            // file. The comparison is exact, so the trailing space in the PDFSplit name is part of
            // the expected text.
            string language = ini_config.read_ini("language", "App");
            Assert.Equal("图片转 PDF", Fconstant.GetTaskName(Fconstant.FORMAT.IMG2PDF, language, "frmMain.cs"));
            Assert.Equal("文件转图片", Fconstant.GetTaskName(Fconstant.FORMAT.File2IMG, language, "frmMain.cs"));
            Assert.Equal("PDF 分割 ", Fconstant.GetTaskName(Fconstant.FORMAT.PDFSplit, language, "frmMain.cs"));
            Assert.Equal("电子书转 MOBI", Fconstant.GetTaskName(Fconstant.FORMAT.EBOOKmobi, language, "frmMain.cs"));
            Assert.Equal("CAJ 转换", Fconstant.GetTaskName(Fconstant.FORMAT.Caj2PDF, language, "frmMain.cs"));
        }

        [Fact]
        public void FileIsUsedWhileAnotherHolderLocksIt()
        {
            string file = Path.GetTempFileName();
            // FileShare.None keeps every other opener out until the stream is disposed. After that
            // the file is free, and a deleted file is not reported as in use.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(Fconstant.FileIsUsed(file));
            }
            Assert.False(Fconstant.FileIsUsed(file));
            File.Delete(file);
            Assert.False(Fconstant.FileIsUsed(file));
        }
    }
}
