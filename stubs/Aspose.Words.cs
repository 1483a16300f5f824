// Stand-in for Aspose.Words, a paid library that no registry here serves: only the members that
// PDFConvert calls. NPOI opens the file; the page count is the one that the document records.
using System;
using System.IO;
using NPOI;
using NPOI.OpenXml4Net.OPC;
using NPOI.POIFS.FileSystem;

namespace Aspose.Words
{
    public class Document
    {
        /// <summary>
        /// Reads the page count of a .doc (its document properties) or a .docx (its extended
        /// properties).
        /// </summary>
        public Document(Stream stream)
        {
            DirectoryNode root = Ole2.Open(stream);
            if (root != null)
            {
                // Bit 9 of the FIB's flags at 0x0A names the table stream; fcDop at 0x192 places the
                // document properties (DOP) in it, and the DOP's cPg at 0x2E is the page count.
                byte[] word = Ole2.Read(root, "WordDocument");
                byte[] table = Ole2.Read(root, (BitConverter.ToUInt16(word, 0x0A) & 0x0200) != 0 ? "1Table" : "0Table");
                PageCount = BitConverter.ToInt16(table, BitConverter.ToInt32(word, 0x192) + 0x2E);
            }
            else
            {
                PageCount = new POIXMLProperties(OPCPackage.Open(stream)).ExtendedProperties.GetUnderlyingProperties().Pages;
            }
        }
        public int PageCount { get; private set; }
    }
}
