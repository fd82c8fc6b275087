/*
 * Builds an .xls workbook in memory from a DataTable and sends it to the current HTTP response as
 * a download. Row 0 holds the column names and each data row goes one row below its index. Every
 * cell is written as text through CellText. The response is cleared before writing and ended
 * afterwards, so only the file reaches the client.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Util
{
    /// <summary>
    /// Excel 导出（NPOI）
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// 把表格作为 fileName.xls 下载发给当前请求，并结束响应
        /// </summary>
        public static void DataTableToExcel(DataTable dt, string fileName)
        {
            byte[] bytes;
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
            }
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    row.CreateCell(c).SetCellValue(CellText(dt.Rows[r][c]));
                }
            }
            using (MemoryStream ms = new MemoryStream())
            {
                workbook.Write(ms);
                bytes = ms.ToArray();
            }

            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            // The file name is URL-encoded so that non-ASCII names survive in the header.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName + ".xls"));
            response.BinaryWrite(bytes);
            // Response.End stops the request by raising ThreadAbortException, so code after this
            // call in the caller does not run.
            response.End();
        }

        private static string CellText(object value)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                // Dates at or before DateHelper.DefaultDate become empty cells. Other dates use a
                // fixed 24-hour layout.
                return date <= DateHelper.DefaultDate ? "" : date.ToString("yyyy-MM-dd HH:mm:ss");
            }
            // Nulls and DBNull both become empty cells, and anything else uses its ToString form.
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }
    }
}
