// Stand-in for Aspose.Pdf, a paid library that no registry here serves: only the members that
// PDFConvert calls. The PDF work is handed on to PDFsharp, which opens, counts, draws on and saves
// the document; fontconfig (fc-match) finds the font files.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    /// <summary>
    /// A PDF read whole into memory, so that it can be saved over the file it came from. A file
    /// that is not a PDF makes the constructor throw.
    /// </summary>
    public class Document
    {
        private readonly PdfDocument pdf;

        static Document()
        {
            GlobalFontSettings.FontResolver = new Text.FontRepository();
        }
        public Document(string path) : this(new MemoryStream(File.ReadAllBytes(path)))
        {
        }
        public Document(Stream stream)
        {
            pdf = PdfReader.Open(stream, PdfDocumentOpenMode.Modify);
            Pages = new PageCollection(pdf);
        }
        public PageCollection Pages { get; private set; }
        public void Save(string path)
        {
            pdf.Save(path);
        }
    }

    public class PageCollection : IEnumerable<Page>
    {
        private readonly PdfDocument pdf;

        internal PageCollection(PdfDocument document)
        {
            pdf = document;
        }
        public int Count
        {
            get { return pdf.PageCount; }
        }
        public IEnumerator<Page> GetEnumerator()
        {
            foreach (PdfPage page in pdf.Pages)
            {
                yield return new Page(page);
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Page
    {
        private readonly PdfPage page;

        internal Page(PdfPage pdfPage)
        {
            page = pdfPage;
        }
        /// <summary>
        /// Draws the stamp on this page now, with the settings it has.
        /// </summary>
        public void AddStamp(Stamp stamp)
        {
            XGraphicsPdfPageOptions options = stamp.Background ? XGraphicsPdfPageOptions.Prepend : XGraphicsPdfPageOptions.Append;
            using (XGraphics gfx = XGraphics.FromPdfPage(page, options))
            {
                // The indents count from the page's lower left corner; XGraphics counts down from
                // the top. The stamp turns counterclockwise about that corner.
                XPoint origin = new XPoint(stamp.XIndent, page.Height.Point - stamp.YIndent);
                gfx.RotateAtTransform(-(stamp.RotateAngle != 0 ? stamp.RotateAngle : 90 * (int)stamp.Rotate), origin);
                stamp.Draw(gfx, origin);
            }
        }
    }

    public enum Rotation
    {
        None,
        on90,
        on180,
        on270
    }

    public abstract class Stamp
    {
        protected Stamp()
        {
            Opacity = 1;
        }
        /// <summary>
        /// True puts the stamp under the page's content.
        /// </summary>
        public bool Background { get; set; }
        public double XIndent { get; set; }
        public double YIndent { get; set; }
        /// <summary>
        /// A quarter turn, used when RotateAngle is 0.
        /// </summary>
        public Rotation Rotate { get; set; }
        public double RotateAngle { get; set; }
        public double Opacity { get; set; }
        /// <summary>
        /// Draws the stamp with its lower left corner at origin.
        /// </summary>
        internal abstract void Draw(XGraphics gfx, XPoint origin);
    }

    public class TextStamp : Stamp
    {
        private readonly string text;

        public TextStamp(string value)
        {
            text = value;
            TextState = new Text.TextState();
        }
        public Text.TextState TextState { get; private set; }
        internal override void Draw(XGraphics gfx, XPoint origin)
        {
            XFont font = new XFont(TextState.Font.FontName, TextState.FontSize, (XFontStyleEx)TextState.FontStyle);
            Color color = TextState.ForegroundColor;
            XBrush brush = new XSolidBrush(XColor.FromArgb((int)(Opacity * 255), color.R, color.G, color.B));
            gfx.DrawString(text, font, brush, origin, XStringFormats.BaseLineLeft);
        }
    }

    /// <summary>
    /// Drawn opaque: PDFsharp's XGraphics has no opacity for images.
    /// </summary>
    public class ImageStamp : Stamp
    {
        private readonly string imageFile;

        public ImageStamp(string file)
        {
            imageFile = file;
        }
        public double Height { get; set; }
        public double Width { get; set; }
        internal override void Draw(XGraphics gfx, XPoint origin)
        {
            using (XImage image = XImage.FromFile(imageFile))
            {
                gfx.DrawImage(image, origin.X, origin.Y - Height, Width, Height);
            }
        }
    }

    public class Color
    {
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
        public static Color FromRgb(System.Drawing.Color color)
        {
            return new Color { R = color.R, G = color.G, B = color.B };
        }
    }
}

namespace Aspose.Pdf.Text
{
    /// <summary>
    /// Bits as in XFontStyleEx, which they are cast to.
    /// </summary>
    public enum FontStyles
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    public class Font
    {
        public string FontName { get; internal set; }
    }

    public class TextState
    {
        public Font Font { get; set; }
        public float FontSize { get; set; }
        public FontStyles FontStyle { get; set; }
        public Color ForegroundColor { get; set; }
    }

    /// <summary>
    /// Finds fonts by family name; as PDFsharp's font resolver it asks fontconfig for the file that
    /// stands for a family and style (on Debian, Liberation Sans for Arial).
    /// </summary>
    public class FontRepository : IFontResolver
    {
        public static Font FindFont(string fontName)
        {
            return new Font { FontName = fontName };
        }
        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string pattern = familyName + (bold ? ":bold" : "") + (italic ? ":italic" : "");
            ProcessStartInfo info = new ProcessStartInfo("fc-match", "--format=%{file} \"" + pattern + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process fcMatch = Process.Start(info))
            {
                string file = fcMatch.StandardOutput.ReadToEnd().Trim();
                fcMatch.WaitForExit();
                return file.Length > 0 ? new FontResolverInfo(file) : null;
            }
        }
        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }
    }
}
