// Stand-in for Aspose.Cells, a paid library that no registry here serves: only the members that
// PDFConvert calls. NPOI reads the workbook, .xls or .xlsx.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Workbook
    {
        public Workbook(Stream stream)
        {
            IWorkbook workbook = WorkbookFactory.Create(stream, true);
            List<string> names = new List<string>();
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                names.Add(workbook.GetSheetName(i));
            }
            Worksheets = names;
        }
        /// <summary>
        /// The worksheets' names.
        /// </summary>
        public ICollection Worksheets { get; private set; }
    }
}
