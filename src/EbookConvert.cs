/*
 * Converts an e-book with the external ebook-convert program at a fixed path, then stamps a text
 * or image watermark on the result through Aspose.Pdf. The constructor reads the UI language,
 * which eBook_checkCoreExist uses to localize its warning. EBOOK runs the converter only when that
 * check passes, then reopens the output to stamp it and returns the output path either way.
 */
using System;
using Aspose.Pdf;
using PDFConvert.bllBase;
using PDFConvert.bllConvert;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
namespace PDFConvert.bllConvert
{
    /// <summary>
    /// 介绍电子书转换
    /// </summary>
    public class EbookConvert
    {
        string iniLanguage;
        public EbookConvert() //构造函数
        {
            iniLanguage = ini_config.read_ini("language", "App");
        }
        /// <summary>
        /// 电子书转换
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="strExt">后缀名</param>
        /// <param name="outPath">输出目录</param>
        /// <param name="lv">获取转换后的文件</param>
        /// <returns></returns>
        public string EBOOK(string filePath, string strExt, string outPath = null, ListViewItem lv = null)
        {
            Path.GetFileName(filePath);
            // The extension is appended to outPath as is: outPath "D:\out\book" with strExt ".pdf"
            // gives "D:\out\book.pdf", and a null outPath leaves just strExt.
            string outputPath = outPath + strExt;
            // When the check fails the user sees a warning, but the watermark step below still
            // runs on whatever file is at outputPath.
            bool ifCoreExist = eBook_checkCoreExist();
            if (ifCoreExist)
            {
                // Each path is wrapped in double quotes so a path with spaces reaches the
                // converter as one argument.
                ExecuteProgram("C:\\Calibre2\\ebook-convert.exe", string.Format("\"{0}\" \"{1}\"", filePath, outputPath));
            }
            try
            {
                TextStamp textStamp = null;
                // int_mode 1 selects a text stamp and 2 an image stamp, so at most one of the two
                // is non-null; an empty setting leaves its stamp null.
                if (Fconstant.g_WaterSettings.int_mode == 1 && Fconstant.g_WaterSettings.textStamp.Length > 0)
                {
                    textStamp = new TextStamp(Fconstant.g_WaterSettings.textStamp);
                }
                ImageStamp imageStamp = null;
                if (Fconstant.g_WaterSettings.int_mode == 2 && Fconstant.g_WaterSettings.imageStamp.Length > 0)
                {
                    imageStamp = new ImageStamp(Fconstant.g_WaterSettings.imageStamp);
                }
                // The stamped document overwrites the converted file in place; any exception from
                // loading, stamping or saving is swallowed, so the returned path does not show
                // whether stamping succeeded.
                Fwatermark.PdfWaterMark(new Document(outputPath), textStamp, imageStamp).Save(outputPath);
            }
            catch { }
            return outputPath;

        }
        /// <summary>
        /// 检测内核是否可用
        /// </summary>
        /// <returns></returns>
        public bool eBook_checkCoreExist()
        {
            try
            {
                if (!File.Exists("C:\\Calibre2\\ebook-convert.exe"))
                {
                    // Both texts come from the "Convert.cs" language section: MSG_01 is the title
                    // and MSG_17 the body.
                    string msgTitle = GetINI.Language_Load(iniLanguage, "Convert.cs", "MSG_01");
                    MessageBox.Show(GetINI.Language_Load(iniLanguage, "Convert.cs", "MSG_17"), msgTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// CMD
        /// </summary>
        /// <param name="dosCommand"></param>
        /// <returns></returns>
        public string ExecuteDos(string dosCommand)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;

                p.Start();   //启动程序
                p.BeginErrorReadLine();      //读走错误输出，免得管道写满后命令卡住
                // Appending "&exit" makes cmd quit after the command, so ReadToEnd below can reach
                // the end of output; "success" is returned whatever the command's own outcome.
                p.StandardInput.WriteLine(dosCommand + "&exit");
                p.StandardInput.AutoFlush = true;        //向cmd窗口写入命令
                p.StandardOutput.ReadToEnd();      //获取cmd窗口的输出信息
                return "success";
            }
            catch
            {
                return "fail";
            }
        }
        /// <summary>
        /// 直接启动程序，参数不经过cmd解析
        /// </summary>
        /// <param name="fileName">程序路径</param>
        /// <param name="arguments">参数</param>
        /// <returns></returns>
        private string ExecuteProgram(string fileName, string arguments)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = fileName;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;

                p.Start();   //启动程序
                // Output is read to the end before WaitForExit so the child cannot block on a full
                // pipe; the exit code is ignored, and EBOOK ignores this return value.
                p.StandardOutput.ReadToEnd();      //获取输出信息
                p.WaitForExit();
                p.Close();
                return "success";
            }
            catch
            {
                return "fail";
            }
        }
    }
}
