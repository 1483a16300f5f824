// The README's example: one console program that does what a form does with the library.
using System;
using System.IO;
using PDFConvert.bllBase;
using PDFConvert.bllConvert;

namespace PDFConvert.Example
{
    static class Program
    {
        /// <summary>
        /// Example.exe MENU FILE [WATERMARK]: MENU is a menu name such as lblEpdf or lblPSsplit,
        /// WATERMARK a text or an image file stamped on a converted PDF.
        /// </summary>
        static void Main(string[] args)
        {
            int showFun;
            bool ifDownEbook;
            Fconstant.FORMAT format;
            Fconstant.GetFunMenuFormat(args[0], out showFun, out ifDownEbook, out format);
            string filePath = Path.GetFullPath(args[1]);
            string fileExt = Path.GetExtension(filePath);
            Console.WriteLine("format: {0}, converter missing: {1}", format, ifDownEbook);
            Console.WriteLine("task: " + Fconstant.GetTaskName(format, ini_config.read_ini("language", "App"), "frmMain.cs"));
            Console.WriteLine("accepted input: " + Fconstant.IsMatched(fileExt.ToUpper(), format));
            Console.WriteLine("needs converting: " + Fconstant.ChekFileExt(fileExt.ToLower(), format));
            Console.WriteLine("pages: " + Fpagenum.filePageCountGet(filePath));
            string target = format == Fconstant.FORMAT.EBOOKpdf ? ".pdf" : format == Fconstant.FORMAT.EBOOKword ? ".docx"
                : format == Fconstant.FORMAT.EBOOKtxt ? ".txt" : format == Fconstant.FORMAT.EBOOKmobi ? ".mobi"
                : format == Fconstant.FORMAT.EBOOKepub ? ".epub" : null;
            if (target != null)
            {
                if (args.Length > 2)
                {
                    Fconstant.g_WaterSettings.int_mode = File.Exists(args[2]) ? 2 : 1;
                    Fconstant.g_WaterSettings.textStamp = args[2];
                    Fconstant.g_WaterSettings.imageStamp = Path.GetFullPath(args[2]);
                }
                string outPath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));
                Console.WriteLine("output: " + new EbookConvert().EBOOK(filePath, target, outPath));
            }
        }
    }
}
