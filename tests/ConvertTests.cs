/*
 * Runs the ebook conversion, the watermarking and the command runner end to end, each test in its
 * own new folder under the temp directory. The constructor makes the folder, moves the current
 * directory back to the program folder and replaces the static watermark settings with defaults,
 * so nothing carries over from an earlier test; Dispose undoes the directory change and deletes
 * the folder. The PDF results are checked with the poppler tools pdftotext and pdfimages, run as
 * processes, and dialogs are caught through Dialogs.Shown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Pdf;
using PDFConvert.bllConvert;
using Xunit;

namespace PDFConvert.Tests
{
    /// <summary>
    /// Runs in the test output folder, where .ci/run places Calibre's converter at the Windows path
    /// (stubs/calibre-links.sh), with stubs/ on PATH for cmd.exe.
    /// </summary>
    public class ConvertTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh random folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ConvertTests()
        {
            Directory.CreateDirectory(folder);
            // CheckHasFile is expected to be true from this folder and false from an empty one
            // (see MissingConverterIsReported), so the current directory has to be reset before
            // each test.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // Replacing the static settings clears a watermark mode or text that an earlier test
            // set.
            Fconstant.g_WaterSettings = new Fconstant.tWaterSettings();
        }
        public void Dispose()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The PDF's text, a string a page.
        /// </summary>
        private static string[] PdfPages(string pdf)
        {
            ProcessStartInfo info = new ProcessStartInfo("pdftotext", "-raw \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process pdftotext = Process.Start(info))
            {
                // pdftotext ends each page with a form feed, so trailing ones are trimmed before
                // splitting: "a\fb\f" gives ["a", "b"].
                return pdftotext.StandardOutput.ReadToEnd().TrimEnd('\f').Split('\f');
            }
        }

        [Fact]
        public void EbookToPdfWithTextWatermark()
        {
            string book = Path.Combine(folder, "book.epub");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "book.epub"), book);
            // Mode 1 is the text stamp, the same value Program picks when the watermark argument
            // is not an existing file.
            Fconstant.g_WaterSettings.int_mode = 1;
            Fconstant.g_WaterSettings.textStamp = "DRAFT";
            // The output path is passed without an extension; the returned path is expected to be
            // it plus ".pdf".
            string pdf = new EbookConvert().EBOOK(book, ".pdf", Path.Combine(folder, "book"));
            Assert.Equal(Path.Combine(folder, "book.pdf"), pdf);
            string[] pages = PdfPages(pdf);
            Assert.Contains("clocks were striking thirteen", string.Join(" ", pages));
            // The stamp is turned, so pdftotext gives it a letter a line.
            Assert.All(pages, page => Assert.Contains("DRAFT", page.Replace("\n", "")));
        }

        [Fact]
        public void ImageWatermarkOnEveryPage()
        {
            // A blank two-page PDF, so any image that pdfimages finds can only come from the
            // watermark.
            string pdf = Path.Combine(folder, "two.pdf");
            PdfSharp.Pdf.PdfDocument two = new PdfSharp.Pdf.PdfDocument();
            two.AddPage();
            two.AddPage();
            two.Save(pdf);
            string png = Path.Combine(folder, "mark.png");
            using (Bitmap bitmap = new Bitmap(40, 12))
            {
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }
            // Document reads the whole file into memory, which lets Save write back over the same
            // path.
            Fwatermark.PdfWaterMark(new Document(pdf), null, new ImageStamp(png)).Save(pdf);
            ProcessStartInfo info = new ProcessStartInfo("pdfimages", "-list \"" + pdf + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process pdfimages = Process.Start(info))
            {
                // After two heading lines, a line an image: its page, number and type first.
                string[][] images = pdfimages.StandardOutput.ReadToEnd().Trim().Split('\n').Skip(2)
                    .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
                // Only "image" rows are kept, so mask rows for the PNG's alpha are not counted;
                // one image per page is expected.
                Assert.Equal(new[] { "1", "2" }, images.Where(image => image[2] == "image").Select(image => image[0]));
            }
        }

        [Fact]
        public void MissingConverterIsReported()
        {
            int showFun;
            bool ifDownEbook;
            Fconstant.FORMAT format;
            Assert.True(Fconstant.CheckHasFile());
            Fconstant.GetFunMenuFormat("lblEpdf", out showFun, out ifDownEbook, out format);
            Assert.False(ifDownEbook);
            Assert.Empty(Dialogs.Shown(() => Assert.True(new EbookConvert().eBook_checkCoreExist())));

            // In the empty folder the converter is not found: ifDownEbook turns true while the
            // format stays EBOOKpdf, and the check shows exactly one dialog and returns false.
            Directory.SetCurrentDirectory(folder);
            Assert.False(Fconstant.CheckHasFile());
            Fconstant.GetFunMenuFormat("lblEpdf", out showFun, out ifDownEbook, out format);
            Assert.True(ifDownEbook);
            Assert.Equal(Fconstant.FORMAT.EBOOKpdf, format);
            Assert.Equal(new[] { "提示: 电子书转换组件未安装，请先下载安装。" },
                Dialogs.Shown(() => Assert.False(new EbookConvert().eBook_checkCoreExist())));
        }

        [Fact]
        public void ExecuteDosRunsTheCommand()
        {
            string mark = Path.Combine(folder, "mark.txt");
            // The file written by the redirect proves that the command really ran.
            Assert.Equal("success", new EbookConvert().ExecuteDos("echo done > \"" + mark + "\""));
            Assert.Equal("done", File.ReadAllText(mark).Trim());
        }
    }
}
