/*
 * Holds the shared formats, settings and helpers behind the conversion menu. GetFunMenuFormat maps
 * a menu label name to a FORMAT value, and that value then selects the open-file filter
 * (GetFileFilter), the accepted upper-case input extensions (IsMatched), the output-extension
 * check (ChekFileExt) and the localized task title (GetTaskName). The static fields
 * g_splitsettings and g_WaterSettings carry split and watermark options across the program, and
 * GetFunMenuFormat itself rewrites the split mode. The remaining helpers test whether a file is
 * locked or the ebook-convert program exists, and ask the runtime and Windows to release memory.
 */
using System;
using PDFConvert.bllBase;
using PDFConvert.bllConvert;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
namespace PDFConvert.bllConvert
{
    public class Fconstant
    {
		/// <summary>
        /// 格式枚举
        /// </summary>
        public enum FORMAT
        {
            /// <summary>
            /// Members are numbered from 0 in declaration order, so File2WORD is both the default
            /// value of the enum and the fallback GetFunMenuFormat returns for an unknown label.
            /// </summary>
            File2WORD,
            File2EXCEL,
            File2PPT,
            File2HTML,
            File2TXT,
            File2IMG,
            IMG2PDF,			
            DOC2PDF,
            Excel2PDF,
            PPT2PDF,
            PDFSplit,
            PDFMerge,
            PDFCompress,
            PDFDecode,
            PDFGetImg,
            EBOOKpdf,
            EBOOKword,
            EBOOKtxt,
            EBOOKmobi,
            EBOOKepub,
            Caj2Word,
            Caj2PDF,
            /// <summary>
            /// Cad2PDF has no branch in ChekFileExt, IsMatched, GetFileFilter or GetTaskName, so it
            /// gets false or an empty string from each of them.
            /// </summary>
            Cad2PDF
        }
        /// <summary>
        /// 检查文件格式
        /// </summary>
        /// <param name="fileext"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static bool ChekFileExt(string fileext, Fconstant.FORMAT format)
        {
            // Each list is wrapped in commas and the extension is wrapped the same way, so only
            // whole entries match: ".doc" becomes ",.doc," and is found in ",.doc,.docx,", while
            // ".do" becomes ",.do," and is not. The test is case-sensitive, so ".DOC" matches
            // nothing, and an empty or null extension becomes ",," and matches nothing.
            switch (format)
            {
                // For conversions to another format the result is false when the extension already
                // belongs to the target format and true otherwise; File2WORD with ".docx" gives
                // false, with ".pdf" true.
                case Fconstant.FORMAT.File2WORD:
                    if (",.doc,.docx,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.File2EXCEL:
                    if (",.xls,.xlsx,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.File2PPT:
                    if (",.ppt,.pptx,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.File2HTML:
                    if (",.html,.htm,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.IMG2PDF:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.File2TXT:
                    if (",.txt,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.File2IMG:
                    // Only this exact set of image extensions gives false here; an image extension
                    // missing from the list, such as ".tif", still gives true.
                    if (",.bmp,.pcx,.tiff,.gif,.jpg,.jpeg,.tga,.exif,.fpx,.svg,.psd,.cdr,.pcd,.dxf,.ufo,.eps,.ai,.png,.hdri,.raw,".
                        IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true; 
                case Fconstant.FORMAT.DOC2PDF:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.PPT2PDF:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.Excel2PDF:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                // For the PDF tools the sense is reversed: the result is true only when the
                // extension is ".pdf".
                case Fconstant.FORMAT.PDFSplit:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return true;
                    }
                    return false;
                case Fconstant.FORMAT.PDFDecode:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return true;
                    }
                    return false;
                case Fconstant.FORMAT.PDFCompress:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return true;
                    }
                    return false;
                case Fconstant.FORMAT.PDFMerge:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return true;
                    }
                    return false;
                case Fconstant.FORMAT.PDFGetImg:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return true;
                    }
                    return false;
                case Fconstant.FORMAT.EBOOKpdf:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.EBOOKword:
                    if (",.doc,.docx,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.EBOOKtxt:
                    if (",.txt,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.EBOOKmobi:
                    if (",.mobi,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.EBOOKepub:
                    if (",.epub,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.Caj2Word:
                    if (",.doc,.docx,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                case Fconstant.FORMAT.Caj2PDF:
                    if (",.pdf,".IndexOf(string.Format(",{0},", fileext))>=0)
                    {
                        return false;
                    }
                    return true;
                // Cad2PDF and any value outside the enum land here and give false.
                default:
                    return false;
            }
        }
        /// <summary>
        /// 根据功能菜单名获取转换格式
        /// </summary>
        /// <param name="FuncName"></param>
        /// <param name="showFun"></param>
        /// <param name="ifDownEbook"></param>
        /// <param name="format"></param>
        public static void GetFunMenuFormat(string FuncName, out int showFun, out bool ifDownEbook, out Fconstant.FORMAT format)
        {
            // The out values start as 0, false and File2WORD, so a label name not listed below
            // returns exactly these defaults.
            showFun = 0;
            ifDownEbook = false;
            format = Fconstant.FORMAT.File2WORD;
            switch (FuncName)
            {
                case "lblPword":
                    format = Fconstant.FORMAT.File2WORD;
                    // showFun is 1 only for this label and 2 only for lblOimg; every other label
                    // leaves it 0.
                    showFun = 1;
                    break;
                case "lblPexcel":
                    format = Fconstant.FORMAT.File2EXCEL;
                    break;
                case "lblPppt":
                    format = Fconstant.FORMAT.File2PPT;
                    break;
                case "lblPhtml":
                    format = Fconstant.FORMAT.File2HTML;
                    break;
                case "lblPtxt":
                    format = Fconstant.FORMAT.File2TXT;
                    break;
                case "lblPimg":
                    format = Fconstant.FORMAT.File2IMG;
                    break;
                case "lblOimg":
                    format = Fconstant.FORMAT.IMG2PDF;
                    showFun = 2;
                    break;
                case "lblOword":
                    format = Fconstant.FORMAT.DOC2PDF;
                    break;
                case "lblOexcel":
                    format = Fconstant.FORMAT.Excel2PDF;
                    break;
                case "lblOppt":
                    format = Fconstant.FORMAT.PPT2PDF;
                    break;
                case "lblPSsplit":
                    // Choosing split writes to the shared static g_splitsettings: a spCustomize
                    // mode is reset to spEveryPage and any other mode is kept, and the change is
                    // seen by every later reader of that field.
                    if (g_splitsettings.split_page_mode == tsplitpagemode.spCustomize)
                    {
                        g_splitsettings.split_page_mode = tsplitpagemode.spEveryPage;
                    }
                    format = Fconstant.FORMAT.PDFSplit;
                    break;
                case "lblPSmerge":
                    format = Fconstant.FORMAT.PDFMerge;
                    break;
                case "lblPScompress":
                    format = Fconstant.FORMAT.PDFCompress;
                    break;
                case "lblPSdecode":
                    format = Fconstant.FORMAT.PDFDecode;
                    break;
                case "lblPSgetimg":
                    format = Fconstant.FORMAT.PDFGetImg;
                    break;
                case "lblEpdf":
                    // For each of the five e-book labels ifDownEbook becomes true when
                    // ebook-convert is not at its fixed path; the format is set either way.
                    if (!CheckHasFile())
                    {
                        ifDownEbook = true;
                    }
                    format = Fconstant.FORMAT.EBOOKpdf;
                    break;
                case "lblEword":
                    if (!CheckHasFile())
                    {
                        ifDownEbook = true;
                    }
                    format = Fconstant.FORMAT.EBOOKword;
                    break;
                case "lblEtxt":
                    if (!CheckHasFile())
                    {
                        ifDownEbook = true;
                    }
                    format = Fconstant.FORMAT.EBOOKtxt;
                    break;
                case "lblEmobi":
                    if (!CheckHasFile())
                    {
                        ifDownEbook = true;
                    }
                    format = Fconstant.FORMAT.EBOOKmobi;
                    break;
                case "lblEepub":
                    if (!CheckHasFile())
                    {
                        ifDownEbook = true;
                    }
                    format = Fconstant.FORMAT.EBOOKepub;
                    break;
                case "lblCword":
                    format = Fconstant.FORMAT.Caj2Word;
                    break;
                case "lblCajpdf":
                    format = Fconstant.FORMAT.Caj2PDF;
                    break;
            }
        }
        /// <summary>
        /// 文件选择框中的过滤条件
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string GetFileFilter(Fconstant.FORMAT format)
        {
            // Filters use the file-dialog form "label|patterns" with patterns separated by
            // semicolons; Cad2PDF matches no branch and gets the empty string.
            string result = "";
            // For every format the patterns here list the same extensions that IsMatched accepts,
            // so a file picked through this filter passes that check once its extension is
            // upper-cased.
            if (format == Fconstant.FORMAT.File2WORD)
            {
                result = "Any(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;";
            }
            else if (format == Fconstant.FORMAT.File2EXCEL)
            {
                result = "Any(*.pdf,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.ppt;*.pptx;*.doc;*.docx";
            }
            else if (format == Fconstant.FORMAT.File2PPT)
            {
                result = "Any(*.pdf,*.xls,*.xlsx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.doc;*.docx";
            }
            else if (format == Fconstant.FORMAT.File2HTML || format == Fconstant.FORMAT.File2TXT || format == Fconstant.FORMAT.File2IMG)
            {
                result = "Any(*.pdf,*.ppt,*.pptx,*.doc,*.docx,*.xls,*.xlsx)|*.pdf;*.ppt;*.pptx;*.doc;*.docx;*.xls;*.xlsx";
            }
            else if (format == Fconstant.FORMAT.IMG2PDF)
            {
                result = "Picture(*.jpg,*.jpeg,*.gif,*.bmp,*.png,*.tif,*.tiff)|*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff";
            }
            else if (format == Fconstant.FORMAT.DOC2PDF)
            {
                result = "Word(*.doc,*.docx)|*.doc;*.docx";
            }
            else if (format == Fconstant.FORMAT.Excel2PDF)
            {
                result = "Excel(*.xls,*.xlsx)|*.xls;*.xlsx";
            }
            else if (format == Fconstant.FORMAT.PPT2PDF)
            {
                result = "PowerPoint(*.ppt,*.pptx)|*.ppt;*.pptx";
            }
            else if (format == Fconstant.FORMAT.PDFSplit)
            {
                result = "PDF(*.pdf)|*.pdf";
            }
            else if (format == Fconstant.FORMAT.PDFMerge)
            {
                result = "PDF(*.pdf)|*.pdf";
            }
            else if (format == Fconstant.FORMAT.PDFCompress)
            {
                result = "PDF(*.pdf)|*.pdf";
            }
            else if (format == Fconstant.FORMAT.PDFDecode)
            {
                result = "PDF(*.pdf)|*.pdf";
            }
            else if (format == Fconstant.FORMAT.PDFGetImg)
            {
                result = "PDF(*.pdf)|*.pdf";
            }
            else if (format == Fconstant.FORMAT.EBOOKpdf)
            {
                // The PDF, Word and TXT e-book targets accept both MOBI and EPUB, while the MOBI
                // target accepts only EPUB and the EPUB target only MOBI, so source and target
                // always differ.
                result = "Ebook(*.mobi,*.epub)|*.mobi;*.epub";
            }
            else if (format == Fconstant.FORMAT.EBOOKword)
            {
                result = "Ebook(*.mobi,*.epub)|*.mobi;*.epub";
            }
            else if (format == Fconstant.FORMAT.EBOOKtxt)
            {
                result = "Ebook(*.mobi,*.epub)|*.mobi;*.epub";
            }
            else if (format == Fconstant.FORMAT.EBOOKmobi)
            {
                result = "Ebook(*.epub)|*.epub";
            }
            else if (format == Fconstant.FORMAT.EBOOKepub)
            {
                result = "Ebook(*.mobi)|*.mobi";
            }
            else if (format == Fconstant.FORMAT.Caj2Word || format == Fconstant.FORMAT.Caj2PDF)
            {
                result = "CAJ(*.caj)|*.caj";
            }
            return result;
        }

        /// <summary>
        /// Compares with exact, case-sensitive equality against upper-case extensions with a
        /// leading dot, so callers must pass e.g. ".PDF"; ".pdf" or "PDF" gives false. result
        /// starts false, so Cad2PDF and any format without a case also give false.
        /// </summary>
        public static bool IsMatched(string suffix, Fconstant.FORMAT format)
		{
			bool result = false;
			switch (format)
			{
			case Fconstant.FORMAT.File2WORD:
				if (suffix == ".PDF" || suffix == ".XLS" || suffix == ".XLSX" || suffix == ".PPT" || suffix == ".PPTX")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.File2EXCEL:
				if (suffix == ".PDF" || suffix == ".DOC" || suffix == ".DOCX" || suffix == ".PPT" || suffix == ".PPTX")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.File2PPT:
				if (suffix == ".PDF" || suffix == ".DOC" || suffix == ".DOCX" || suffix == ".XLS" || suffix == ".XLSX")
				{
					result = true;
				}
				break;
			// File2HTML, File2TXT and File2IMG share one list of seven office and PDF extensions
			// through stacked case labels.
			case Fconstant.FORMAT.File2HTML:
			case Fconstant.FORMAT.File2TXT:
			case Fconstant.FORMAT.File2IMG:
				if (suffix == ".PDF" || suffix == ".DOC" || suffix == ".DOCX" || suffix == ".PPT" || suffix == ".PPTX" || suffix == ".XLS" || suffix == ".XLSX")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.IMG2PDF:
				if (suffix == ".JPG" || suffix == ".JPEG" || suffix == ".GIF" || suffix == ".BMP" || suffix == ".PNG" || suffix == ".TIF" || suffix == ".TIFF")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.DOC2PDF:
				if (suffix == ".DOC" || suffix == ".DOCX")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.Excel2PDF:
				if (suffix == ".XLS" || suffix == ".XLSX")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.PPT2PDF:
				if (suffix == ".PPT" || suffix == ".PPTX")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.PDFSplit:
				if (suffix == ".PDF")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.PDFDecode:
				if (suffix == ".PDF")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.PDFMerge:
				if (suffix == ".PDF")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.PDFCompress:
				if (suffix == ".PDF")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.PDFGetImg:
				if (suffix == ".PDF")
				{
					result = true;
				}
				break;
			// The three e-book targets other than MOBI and EPUB accept either e-book input.
			case Fconstant.FORMAT.EBOOKpdf:
				if (suffix == ".MOBI" || suffix == ".EPUB")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.EBOOKword:
				if (suffix == ".MOBI" || suffix == ".EPUB")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.EBOOKtxt:
				if (suffix == ".MOBI" || suffix == ".EPUB")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.EBOOKmobi:
				if (suffix == ".EPUB")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.EBOOKepub:
				if (suffix == ".MOBI")
				{
					result = true;
				}
				break;
			case Fconstant.FORMAT.Caj2Word:
            // Both CAJ formats accept only ".CAJ".
            case Fconstant.FORMAT.Caj2PDF:
				if (suffix == ".CAJ")
				{
					result = true;
				}
				break;
			}
			return result;
		}
		/// <summary>
		/// 获取任务名称
		/// </summary>
		/// <param name="format"></param>
		/// <param name="applang"></param>
		/// <param name="frmName"></param>
		/// <returns></returns>
		public static string GetTaskName(Fconstant.FORMAT format, string applang, string frmName)
		{
			// Fourteen keys are requested but only positions 0 to 9 are read below, and the last
			// four entries are empty. The switch reads the loaded texts by position, so this order
			// decides which key each index uses: index 4 is MSG_25 and index 9 is MSG_36.
			string[] keySts = new string[]
			{
				"MSG_11",
				"MSG_12",
				"MSG_13",
				"MSG_14",
				"MSG_25",
				"MSG_32",
				"MSG_33",
				"MSG_34",
				"MSG_35",
				"MSG_36",
				"",
				"",
				"",
				""
			};
			// applang picks the language and frmName the resource section, both passed straight
			// through to the lookup.
			string[] taskWords = GetINI.Language_Load(applang, frmName, keySts);
			string result = "";
			switch (format)
			{
			case Fconstant.FORMAT.File2WORD:
				// Conversion titles join a localized word with a fixed format name; File2WORD
				// yields the MSG_11 text followed by " Word".
				result = taskWords[0] + " Word";
				break;
			case Fconstant.FORMAT.File2EXCEL:
				result = taskWords[0] + " EXCEL";
				break;
			case Fconstant.FORMAT.File2PPT:
				result = taskWords[0] + " PPT";
				break;
			case Fconstant.FORMAT.File2HTML:
				result = taskWords[0] + " HTML";
				break;
			case Fconstant.FORMAT.IMG2PDF:
				// IMG2PDF puts the MSG_13 text directly before the MSG_12 text, with no space
				// between them, then appends " PDF".
				result = string.Format("{0}{1} PDF", taskWords[2], taskWords[1]);
				break;
			case Fconstant.FORMAT.File2TXT:
				result = taskWords[0] + " TXT";
				break;
			case Fconstant.FORMAT.File2IMG:
				// File2IMG joins the MSG_11 and MSG_13 texts with no separator.
				result = taskWords[0] + taskWords[2];
				break;
			case Fconstant.FORMAT.DOC2PDF:
				result = string.Format("Word {0} PDF", taskWords[1]);
				break;
			case Fconstant.FORMAT.PPT2PDF:
				result = string.Format("PPT {0} PDF", taskWords[1]);
				break;
			case Fconstant.FORMAT.PDFSplit:
				// The PDF tool titles keep a trailing space after the localized word.
				result = string.Format("PDF {0} ", taskWords[5]);
				break;
			case Fconstant.FORMAT.PDFDecode:
				result = string.Format("PDF {0} ", taskWords[8]);
				break;
			case Fconstant.FORMAT.PDFMerge:
				// PDFMerge uses the MSG_14 text alone, without a "PDF" prefix.
				result = taskWords[3];
				break;
			case Fconstant.FORMAT.PDFCompress:
				result = string.Format("PDF {0} ", taskWords[6]);
				break;
			case Fconstant.FORMAT.Excel2PDF:
				result = string.Format("Excel {0} PDF", taskWords[1]);
				break;
			case Fconstant.FORMAT.PDFGetImg:
				result = string.Format("PDF {0} ", taskWords[7]);
				break;
			case Fconstant.FORMAT.EBOOKpdf:
				// All five e-book titles start with the MSG_25 text followed by the target name.
				result = taskWords[4] + " PDF";
				break;
			case Fconstant.FORMAT.EBOOKword:
				result = taskWords[4] + " WORD";
				break;
			case Fconstant.FORMAT.EBOOKtxt:
				result = taskWords[4] + " TXT";
				break;
			case Fconstant.FORMAT.EBOOKmobi:
				result = taskWords[4] + " MOBI";
				break;
			case Fconstant.FORMAT.EBOOKepub:
				result = taskWords[4] + " EPUB";
				break;
			case Fconstant.FORMAT.Caj2Word:
            case Fconstant.FORMAT.Caj2PDF:
				// Both CAJ formats share one title; Cad2PDF has no case here and returns the empty
				// string.
				result = "CAJ " + taskWords[9];
				break;
			}
			return result;
		}
        /// <summary>
        /// 转换图片格式
        /// </summary>
        public enum picFormat
        {
            /// <summary>
            /// Members start at 0, so picFormatBMP is the value the static pictureFormat holds
            /// until it is assigned.
            /// </summary>
            picFormatBMP,
            picFormatEMF,
            picFormatGIF,
            picFormatJPG,
            picFormatPNG,
            picFormatTIF,
            picFormatWMF
        }
        /// <summary>
        /// 分割模式：每一页，偶数页，奇数页，间隔，自定义
        /// </summary>
        public enum tsplitpagemode
        {
            /// <summary>
            /// Numbering starts at 1, so a default-initialized value, such as the mode in
            /// g_splitsettings before anything sets it, is 0 and equals no named member.
            /// </summary>
            spEveryPage = 1,
            spOddPage,
            spEvenPage,
            spCustomize,
            spSpecifyInterval
        }
        public struct tpagesitem
        {
            public int startIndex;
            public int endIndex;
            /// <summary>
            /// subPages is a reference field and is null in a default tpagesitem until assigned.
            /// </summary>
            public ArrayList subPages;
        }
        /// <summary>
        /// 分割参数
        /// </summary>
        public struct tsplitsettings
        {
            public tsplitpagemode split_page_mode;
            public int split_page_interval;
            /// <summary>
            /// As with any struct field, customizePages is null and split_page_interval is 0 until
            /// assigned.
            /// </summary>
            public ArrayList customizePages;
        }
        /// <summary>
        /// 水印
        /// </summary>
        public struct tWaterSettings
        {
            /// <summary>
            /// EbookConvert.EBOOK treats 1 as a text watermark and 2 as an image watermark, and
            /// builds neither stamp for any other value.
            /// </summary>
            public int int_mode;
            /// <summary>
            /// textStamp is the stamp text and imageStamp is handed to the Aspose ImageStamp
            /// constructor as an image file path; both are null until set.
            /// </summary>
            public string textStamp;
            public string imageStamp;
        }
        public static picFormat pictureFormat;//图片格式
        /// <summary>
        /// Being static struct fields, these settings are shared by the whole program and are
        /// changed in place, as GetFunMenuFormat does with the split mode.
        /// </summary>
        public static tsplitsettings g_splitsettings;
        public static tWaterSettings g_WaterSettings;//水印参数
        /// <summary>
        /// 清理内存
        /// </summary>
        /// <param name="objClass"></param>
        public static void memoryDispose(object objClass)
        {
            // A full collection runs first; SuppressFinalize then stops the finalizer of objClass
            // from running, and throws ArgumentNullException if objClass is null.
            GC.Collect();
            GC.SuppressFinalize(objClass);
            // Passing -1 for both sizes asks Windows to trim the working set of this process,
            // paging its memory out of physical RAM; this is done only on NT platforms.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
            }
        }
        /// <summary>
        /// 释放一部分被占用的内存
        /// </summary>
        /// <param name="process"></param>
        /// <param name="minimumWorkingSetSize"></param>
        /// <param name="maximumWorkingSetSize"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);
        /// <summary>
        /// Reports whether the file is held elsewhere by trying to open it for read and write with
        /// FileShare.None. A missing file gives false, and any failure to open, including a sharing
        /// violation or denied access, gives true.
        /// </summary>
        public static bool FileIsUsed(string fileFullName)
        {
            bool result = false;
            if (!File.Exists(fileFullName))
            {
                result = false;
            }
            else
            {
                FileStream fileStream = null;
                try
                {
                    // A successful exclusive open is closed at once, so the check leaves no lock
                    // behind.
                    fileStream = File.Open(fileFullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                    result = false;
                }
                catch
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 检查电子书转换库是否存在
        /// </summary>
        /// <returns></returns>
        public static bool CheckHasFile()
        {
            // Same fixed path that EbookConvert checks and runs; unlike eBook_checkCoreExist this
            // shows no message, and GetFunMenuFormat uses it to set ifDownEbook.
            string exePath = "C:\\Calibre2\\ebook-convert.exe";
            try
            {
                if (File.Exists(exePath))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
