/*
 * Adds a text watermark, an image watermark or both to a PDF document, giving each stamp fixed
 * placement, rotation and opacity before adding it to every page. The document passed in is
 * changed and returned, and a null stamp is skipped.
 */
using Aspose.Pdf;
 

namespace PDFConvert.bllConvert
{
    public class Fwatermark
    {
        /// <summary>
        /// 文字水印
        /// </summary>
        /// <param name="pdfTmp"></param>
        /// <param name="textStamp"></param>
        /// <param name="imageStamp"></param>
        public static Document PdfWaterMark(Document pdfTmp, TextStamp textStamp, ImageStamp imageStamp)
        {
            // The caller's stamp objects are changed in place, so any values they carried for
            // these properties are overwritten.
            if (textStamp != null)
            {
                textStamp.Background = true;//是否置于页面内容下面
                textStamp.XIndent = 100;//页面内容边距
                textStamp.YIndent = 100;
                textStamp.Rotate = Aspose.Pdf.Rotation.on270;//旋转
                textStamp.RotateAngle = 55;//旋转角度
                textStamp.Opacity = 0.5;//透明度
                //文字
                textStamp.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont("Arial");
                textStamp.TextState.FontSize = 80f;//大小
                textStamp.TextState.FontStyle = Aspose.Pdf.Text.FontStyles.Bold;//粗体
                textStamp.TextState.FontStyle = Aspose.Pdf.Text.FontStyles.Italic;//斜体
                textStamp.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(System.Drawing.Color.Aqua);
                // The same stamp instance is added to each page in turn.
                foreach (Page page in pdfTmp.Pages)
                {
                    page.AddStamp(textStamp);
                }
            }

            // Both blocks run when both stamps are given, so every page then carries the text and
            // the image watermark together.
            if (imageStamp != null)
            {
                imageStamp.Background = true;          //水印意是否放于内容之下
                imageStamp.XIndent = 100;                //设定页面的边距   
                imageStamp.YIndent = 100;
                imageStamp.Height = 120;               //object水印的  
                imageStamp.Width = 400;                //宽度和高度   
                imageStamp.Rotate = Aspose.Pdf.Rotation.on90;             //旋转角度   
                imageStamp.Opacity = 0.5;                //设定透明度   
                imageStamp.RotateAngle = 55;             //旋转角度  
                foreach (Page page in pdfTmp.Pages)
               {
                    page.AddStamp(imageStamp);
               }
            }
            return pdfTmp;
        }

       
    }
}
