/*
 * Turns the rows of a DataTable into a report. AddRep appends column settings to a list, and
 * GetLines turns that list into one caption line plus one text line per row. ShowReportOutput
 * renders those lines as HTML table markup returned to the caller. ShowReportOutputPDF lays them
 * out in a PDF built by hand and writes it straight into the response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;

namespace AISWebCommon
{
    /// <summary>
    /// Reports of a table's rows: AddRep collects the columns, ShowReportOutput gives them as an
    /// HTML table that Excel and Word open, ShowReportOutputPDF sends them as a PDF file.
    /// </summary>
    public class clsAisReportSetting
    {
        public string Caption;
        /// <summary>
        /// A column name looked up in each row; a name the table lacks makes the DataRow indexer
        /// throw.
        /// </summary>
        public string Field;
        public int Width;

        /// <summary>
        /// Each call adds one column, and the order of calls is the order of the report's columns.
        /// </summary>
        public static void AddRep(ArrayList list, string caption, string field, int width, bool flag)
        {
            clsAisReportSetting column = new clsAisReportSetting();
            column.Caption = caption;
            column.Field = field;
            column.Width = width;
            list.Add(column);
        }

        /// <summary>
        /// The caption line always comes first, so an empty table still gives one line. start and
        /// end are clamped to the table: start -5 and end 100 on 10 rows give rows 0 to 9.
        /// </summary>
        private static List<string[]> GetLines(ArrayList columns, DataTable data, int start, int end)
        {
            List<string[]> lines = new List<string[]>();
            string[] line = new string[columns.Count];
            for (int c = 0; c < columns.Count; c++)
            {
                line[c] = ((clsAisReportSetting)columns[c]).Caption;
            }
            lines.Add(line);
            for (int r = Math.Max(start, 0); r < Math.Min(end, data.Rows.Count); r++)
            {
                line = new string[columns.Count];
                for (int c = 0; c < columns.Count; c++)
                {
                    line[c] = Common.MyCStr(data.Rows[r][((clsAisReportSetting)columns[c]).Field]);
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// The title, then a table of the columns' captions and the fields of rows start to end - 1.
        /// </summary>
        public static StringBuilder ShowReportOutput(string outputType, string reportName, ArrayList columns, DataTable data, string title, ArrayList groups, ArrayList totals, string filter1, string filter2, string filter3, string filter4, string filter5, string filter6, int start, int end, bool showTotal, bool landscape)
        {
            // The title is HTML-encoded, and the meta tag declares UTF-8 for the markup.
            StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><h3>" + HttpUtility.HtmlEncode(title) + "</h3><table border=\"1\">");
            List<string[]> lines = GetLines(columns, data, start, end);
            for (int l = 0; l < lines.Count; l++)
            {
                sb.Append("<tr>");
                foreach (string cell in lines[l])
                {
                    // The first line becomes header cells. Every cell is HTML-encoded, so a "<" in
                    // the data stays literal text.
                    sb.Append(l == 0 ? "<th>" : "<td>").Append(HttpUtility.HtmlEncode(cell)).Append(l == 0 ? "</th>" : "</td>");
                }
                sb.Append("</tr>");
            }
            return sb.Append("</table></body></html>");
        }

        /// <summary>
        /// Writes the report as a PDF attachment named fileName.pdf into the current response and ends it.
        /// </summary>
        public static void ShowReportOutputPDF(string outputType, string fileName, ArrayList columns, DataTable data, string title, ArrayList groups, ArrayList totals, string filter1, string filter2, object value1, object value2, string filter3, string filter4, object value3, object value4, string filter5, string filter6, object value5, object value6, string filter7, string filter8, object value7, object value8, bool showTotal, bool landscape)
        {
            // Clears anything already buffered, so the PDF bytes are the whole body.
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/pdf";
            response.AddHeader("content-disposition", "attachment;filename=" + fileName + ".pdf");
            // Every row is included; the PDF has no start or end range.
            response.BinaryWrite(GetPdf(title, GetLines(columns, data, 0, data.Rows.Count)));
            // Ends the request, so nothing in the page after this call runs.
            response.End();
        }

        private static string PdfText(string text, int maxChars)
        {
            // Text is cut to maxChars so it stays within its column.
            if (text.Length > maxChars)
            {
                text = text.Substring(0, maxChars);
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
                // Characters above 255 become "?", because the file is encoded as Latin-1, one
                // byte per character.
                sb.Append(ch > 255 ? '?' : ch);
            }
            // The backslash is escaped first; doing it after the parentheses would double the
            // backslashes added for them.
            return sb.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").ToString();
        }

        /// <summary>
        /// A landscape A4 PDF in standard Helvetica: the title on each page, then 40 lines a page.
        /// </summary>
        public static byte[] GetPdf(string title, List<string[]> lines)
        {
            // The caption line is lines[0], so only the first page carries column captions; later
            // pages show 40 data lines.
            const int perPage = 40;
            // 780 points are shared among the columns: 4 columns get 195 points each and at most
            // 39 characters each.
            float width = 780f / Math.Max(lines[0].Length, 1);
            List<string> objects = new List<string>();
            // Index i holds object i + 1: object 1 is the catalog, 2 the page tree (filled in
            // after the loop), and 3 the font. Each page then adds a page object and its content
            // stream.
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            StringBuilder kids = new StringBuilder();
            for (int first = 0; first < lines.Count; first += perPage)
            {
                // Title at y = 560 in 14 point. Lines start at y = 535 and drop 12 points each, so
                // the 40th line of a page sits at y = 67.
                StringBuilder content = new StringBuilder("BT /F1 14 Tf 30 560 Td (" + PdfText(title, 100) + ") Tj ET\n");
                for (int l = first; l < Math.Min(first + perPage, lines.Count); l++)
                {
                    for (int c = 0; c < lines[l].Length; c++)
                    {
                        content.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 9 Tf {0:0.#} {1} Td ({2}) Tj ET\n", 30 + c * width, 535 - (l - first) * 12, PdfText(lines[l][c], (int)(width / 5)));
                    }
                }
                // With k objects so far, this page becomes object k + 1 and its stream k + 2; the
                // first page is object 4, with stream 5.
                kids.Append(objects.Count + 1).Append(" 0 R ");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 842 595] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                // Length counts characters, which equals bytes because every character encodes to
                // one byte.
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "endstream");
            }
            // Objects after the first three come in pairs, one pair per page: 7 objects give a
            // count of 2.
            objects[1] = "<< /Type /Pages /Kids [" + kids + "] /Count " + (objects.Count - 3) / 2 + " >>";
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            // Entry 0 is the free-list head, so the table has one entry more than there are
            // objects.
            StringBuilder xref = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Count; i++)
            {
                // Each object's offset is recorded before it is appended; the string length equals
                // the byte offset under Latin-1.
                xref.Append(pdf.Length.ToString("0000000000")).Append(" 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            // startxref must give the byte offset of the "xref" keyword.
            int xrefAt = pdf.Length;
            pdf.Append(xref).Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xrefAt + "\n%%EOF\n");
            return Encoding.GetEncoding("iso-8859-1").GetBytes(pdf.ToString());
        }
    }
}
