// Replaces the file format and the exports of the Cell ActiveX spreadsheet control
// (AxCELL50Lib.AxCell, CELL50 OCX), which is not available here. This small stand-in, written
// from this project's calls, has a format of its own, plain UTF-8 XML, used alike for files
// (OpenFile/SaveFile/SaveSheet/AppendSheetFromFile) and buffers (a byte[] for
// SaveToBuffer/ReadFromBuffer):
//
//   <CellWorkbook format="AxCell-standin" version="1" current="0">
//     <Sheet label="Sheet1" rows="31" cols="11" fixedRows="0 0" fixedCols="0 0" protect="0"
//            password="" sheetLabel="1" topLabel="1" sideLabel="1" hScroll="1" vScroll="1"
//            gridLine="1">
//       <RowHeights>20 20 ...</RowHeights>   one per row, row 0 (the label row) first
//       <ColWidths>40 72 ...</ColWidths>     one per column, column 0 first
//       <HiddenRows>3 4</HiddenRows>         optional
//       <HiddenCols>2</HiddenCols>           optional
//       <Merge col1="1" row1="1" col2="3" row2="1"/>
//       <Cell col="1" row="1" text="..." number="12.5" formula="..." note="..." tip="..."/>
//     </Sheet>
//   </CellWorkbook>
//
// A cell carries only the attributes it has; numbers are written with the invariant culture.
// It also writes the plain HTML and CSV renderings of ExportHtmlFile and ExportCSVFile.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace AxCELL50Lib
{
    internal static class WorkbookFormat
    {
        private const string RootName = "CellWorkbook";
        private const string FormatName = "AxCell-standin";

        public static byte[] ToBytes(Workbook book)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Write(book, stream);
                return stream.ToArray();
            }
        }

        public static Workbook FromBytes(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data, false))
            {
                return Read(stream);
            }
        }

        public static void Write(Workbook book, Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.CheckCharacters = false;
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement(RootName);
                w.WriteAttributeString("format", FormatName);
                w.WriteAttributeString("version", "1");
                w.WriteAttributeString("current", Num(book.Current));
                foreach (Sheet sheet in book.Sheets)
                {
                    WriteSheet(w, sheet);
                }
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        private static void WriteSheet(XmlWriter w, Sheet sheet)
        {
            w.WriteStartElement("Sheet");
            w.WriteAttributeString("label", sheet.Label);
            w.WriteAttributeString("rows", Num(sheet.Rows));
            w.WriteAttributeString("cols", Num(sheet.Cols));
            w.WriteAttributeString("fixedRows", Num(sheet.FixedRow1) + " " + Num(sheet.FixedRow2));
            w.WriteAttributeString("fixedCols", Num(sheet.FixedCol1) + " " + Num(sheet.FixedCol2));
            w.WriteAttributeString("protect", Flag(sheet.Protected));
            w.WriteAttributeString("password", sheet.Password ?? "");
            w.WriteAttributeString("sheetLabel", Flag(sheet.ShowSheetLabel));
            w.WriteAttributeString("topLabel", Flag(sheet.ShowTopLabel));
            w.WriteAttributeString("sideLabel", Flag(sheet.ShowSideLabel));
            w.WriteAttributeString("hScroll", Flag(sheet.ShowHScroll));
            w.WriteAttributeString("vScroll", Flag(sheet.ShowVScroll));
            w.WriteAttributeString("gridLine", Flag(sheet.ShowGridLine));
            w.WriteElementString("RowHeights", JoinInts(sheet.RowHeights));
            w.WriteElementString("ColWidths", JoinInts(sheet.ColWidths));
            string hiddenRows = JoinTrueIndexes(sheet.RowHidden);
            if (hiddenRows.Length > 0)
            {
                w.WriteElementString("HiddenRows", hiddenRows);
            }
            string hiddenCols = JoinTrueIndexes(sheet.ColHidden);
            if (hiddenCols.Length > 0)
            {
                w.WriteElementString("HiddenCols", hiddenCols);
            }
            foreach (MergeRange merge in sheet.Merges)
            {
                w.WriteStartElement("Merge");
                w.WriteAttributeString("col1", Num(merge.Col1));
                w.WriteAttributeString("row1", Num(merge.Row1));
                w.WriteAttributeString("col2", Num(merge.Col2));
                w.WriteAttributeString("row2", Num(merge.Row2));
                w.WriteEndElement();
            }
            List<long> keys = new List<long>(sheet.Cells.Keys);
            keys.Sort();
            foreach (long key in keys)
            {
                CellData cell = sheet.Cells[key];
                if (cell.IsEmpty)
                {
                    continue;
                }
                w.WriteStartElement("Cell");
                w.WriteAttributeString("col", Num(Sheet.KeyCol(key)));
                w.WriteAttributeString("row", Num(Sheet.KeyRow(key)));
                if (cell.Text != null)
                {
                    w.WriteAttributeString("text", cell.Text);
                }
                if (cell.Number != null)
                {
                    w.WriteAttributeString("number", cell.Number.Value.ToString("R", CultureInfo.InvariantCulture));
                }
                if (cell.Formula != null)
                {
                    w.WriteAttributeString("formula", cell.Formula);
                }
                if (cell.Note != null)
                {
                    w.WriteAttributeString("note", cell.Note);
                }
                if (cell.Tip != null)
                {
                    w.WriteAttributeString("tip", cell.Tip);
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        /// <summary>
        /// Reads a workbook written by <see cref="Write"/>; throws on anything else.
        /// </summary>
        public static Workbook Read(Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            settings.CheckCharacters = false;
            XmlDocument doc = new XmlDocument();
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                doc.Load(reader);
            }
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != RootName || root.GetAttribute("format") != FormatName)
            {
                throw new FormatException("Not a workbook of this Cell stand-in.");
            }
            Workbook book = new Workbook();
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == "Sheet")
                {
                    book.Sheets.Add(ReadSheet(element));
                }
            }
            if (book.Sheets.Count == 0)
            {
                throw new FormatException("The workbook has no sheet.");
            }
            book.Current = Math.Max(0, Math.Min(book.Sheets.Count - 1, IntAttr(root, "current", 0)));
            return book;
        }

        private static Sheet ReadSheet(XmlElement e)
        {
            Sheet sheet = new Sheet(e.GetAttribute("label"), IntAttr(e, "rows", Sheet.DefaultRows),
                IntAttr(e, "cols", Sheet.DefaultCols));
            int[] fixedRows = ParseInts(e.GetAttribute("fixedRows"));
            if (fixedRows.Length == 2)
            {
                sheet.FixedRow1 = fixedRows[0];
                sheet.FixedRow2 = fixedRows[1];
            }
            int[] fixedCols = ParseInts(e.GetAttribute("fixedCols"));
            if (fixedCols.Length == 2)
            {
                sheet.FixedCol1 = fixedCols[0];
                sheet.FixedCol2 = fixedCols[1];
            }
            sheet.Protected = e.GetAttribute("protect") == "1";
            sheet.Password = e.GetAttribute("password");
            sheet.ShowSheetLabel = e.GetAttribute("sheetLabel") != "0";
            sheet.ShowTopLabel = e.GetAttribute("topLabel") != "0";
            sheet.ShowSideLabel = e.GetAttribute("sideLabel") != "0";
            sheet.ShowHScroll = e.GetAttribute("hScroll") != "0";
            sheet.ShowVScroll = e.GetAttribute("vScroll") != "0";
            sheet.ShowGridLine = e.GetAttribute("gridLine") != "0";
            foreach (XmlNode node in e.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                switch (child.Name)
                {
                    case "RowHeights":
                        CopySizes(ParseInts(child.InnerText), sheet.RowHeights);
                        break;
                    case "ColWidths":
                        CopySizes(ParseInts(child.InnerText), sheet.ColWidths);
                        break;
                    case "HiddenRows":
                        SetFlags(ParseInts(child.InnerText), sheet.RowHidden);
                        break;
                    case "HiddenCols":
                        SetFlags(ParseInts(child.InnerText), sheet.ColHidden);
                        break;
                    case "Merge":
                        MergeRange merge = new MergeRange(IntAttr(child, "col1", 0), IntAttr(child, "row1", 0),
                            IntAttr(child, "col2", 0), IntAttr(child, "row2", 0));
                        if (merge.Col2 < sheet.Cols && merge.Row2 < sheet.Rows)
                        {
                            sheet.Merges.Add(merge);
                        }
                        break;
                    case "Cell":
                        ReadCell(child, sheet);
                        break;
                }
            }
            return sheet;
        }

        private static void ReadCell(XmlElement e, Sheet sheet)
        {
            int col = IntAttr(e, "col", -1);
            int row = IntAttr(e, "row", -1);
            if (!sheet.InRange(col, row))
            {
                return;
            }
            CellData cell = new CellData();
            cell.Text = StrAttr(e, "text");
            string number = StrAttr(e, "number");
            double value;
            if (number != null && double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                cell.Number = value;
            }
            cell.Formula = StrAttr(e, "formula");
            cell.Note = StrAttr(e, "note");
            cell.Tip = StrAttr(e, "tip");
            sheet.Put(col, row, cell);
        }

        /// <summary>
        /// The used part of a sheet (from row/column 1 to the last non-empty value) as an HTML
        /// table, merged ranges as row/column spans, hidden rows and columns left out.
        /// </summary>
        public static string ToHtml(Sheet sheet)
        {
            int lastCol;
            int lastRow;
            UsedRange(sheet, out lastCol, out lastRow);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(sheet.Label) + "</title></head>");
            sb.AppendLine("<body>");
            sb.AppendLine("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse:collapse\">");
            for (int row = 1; row <= lastRow; row++)
            {
                if (sheet.RowHidden[row])
                {
                    continue;
                }
                sb.Append("<tr style=\"height:" + Num(sheet.RowHeights[row]) + "px\">");
                for (int col = 1; col <= lastCol; col++)
                {
                    if (sheet.ColHidden[col])
                    {
                        continue;
                    }
                    MergeRange merge = sheet.MergeAt(col, row);
                    string span = "";
                    if (merge != null)
                    {
                        if (merge.Col1 != col || merge.Row1 != row)
                        {
                            continue;
                        }
                        int rowSpan = CountVisible(sheet.RowHidden, merge.Row1, Math.Min(merge.Row2, lastRow));
                        int colSpan = CountVisible(sheet.ColHidden, merge.Col1, Math.Min(merge.Col2, lastCol));
                        if (rowSpan > 1)
                        {
                            span += " rowspan=\"" + Num(rowSpan) + "\"";
                        }
                        if (colSpan > 1)
                        {
                            span += " colspan=\"" + Num(colSpan) + "\"";
                        }
                    }
                    CellData cell = sheet.Get(col, row);
                    string align = cell != null && cell.Text == null && cell.Number != null ? " align=\"right\"" : "";
                    sb.Append("<td" + span + align + ">");
                    sb.Append(WebUtility.HtmlEncode(DisplayText(cell)).Replace("\n", "<br>"));
                    sb.Append("</td>");
                }
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("</table>");
            sb.AppendLine("</body></html>");
            return sb.ToString();
        }

        /// <summary>
        /// The used part of a sheet as comma-separated values, one line per row.
        /// </summary>
        public static string ToCsv(Sheet sheet)
        {
            int lastCol;
            int lastRow;
            UsedRange(sheet, out lastCol, out lastRow);
            StringBuilder sb = new StringBuilder();
            for (int row = 1; row <= lastRow; row++)
            {
                for (int col = 1; col <= lastCol; col++)
                {
                    if (col > 1)
                    {
                        sb.Append(',');
                    }
                    string text = DisplayText(sheet.Get(col, row));
                    if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                    {
                        text = "\"" + text.Replace("\"", "\"\"") + "\"";
                    }
                    sb.Append(text);
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// The text a cell shows: its text, else its number (invariant culture, 15 digits).
        /// </summary>
        public static string DisplayText(CellData cell)
        {
            if (cell == null)
            {
                return "";
            }
            if (cell.Text != null)
            {
                return cell.Text;
            }
            if (cell.Number != null)
            {
                return cell.Number.Value.ToString("G15", CultureInfo.InvariantCulture);
            }
            return "";
        }

        private static void UsedRange(Sheet sheet, out int lastCol, out int lastRow)
        {
            lastCol = 0;
            lastRow = 0;
            foreach (KeyValuePair<long, CellData> pair in sheet.Cells)
            {
                if (!pair.Value.HasValue)
                {
                    continue;
                }
                lastCol = Math.Max(lastCol, Sheet.KeyCol(pair.Key));
                lastRow = Math.Max(lastRow, Sheet.KeyRow(pair.Key));
            }
            foreach (MergeRange merge in sheet.Merges)
            {
                if (sheet.Get(merge.Col1, merge.Row1) != null)
                {
                    lastCol = Math.Max(lastCol, merge.Col2);
                    lastRow = Math.Max(lastRow, merge.Row2);
                }
            }
        }

        private static int CountVisible(List<bool> hidden, int first, int last)
        {
            int count = 0;
            for (int i = first; i <= last; i++)
            {
                if (!hidden[i])
                {
                    count++;
                }
            }
            return count;
        }

        private static void CopySizes(int[] sizes, List<int> target)
        {
            for (int i = 0; i < sizes.Length && i < target.Count; i++)
            {
                if (sizes[i] >= 0)
                {
                    target[i] = sizes[i];
                }
            }
        }

        private static void SetFlags(int[] indexes, List<bool> target)
        {
            foreach (int index in indexes)
            {
                if (index >= 0 && index < target.Count)
                {
                    target[index] = true;
                }
            }
        }

        private static string JoinInts(List<int> values)
        {
            StringBuilder sb = new StringBuilder();
            foreach (int value in values)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(Num(value));
            }
            return sb.ToString();
        }

        private static string JoinTrueIndexes(List<bool> flags)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < flags.Count; i++)
            {
                if (flags[i])
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }
                    sb.Append(Num(i));
                }
            }
            return sb.ToString();
        }

        private static int[] ParseInts(string text)
        {
            List<int> values = new List<int>();
            foreach (string part in (text ?? "").Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int value;
                if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    values.Add(value);
                }
            }
            return values.ToArray();
        }

        private static int IntAttr(XmlElement e, string name, int fallback)
        {
            int value;
            return int.TryParse(e.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value
                : fallback;
        }

        private static string StrAttr(XmlElement e, string name)
        {
            return e.HasAttribute(name) ? e.GetAttribute(name) : null;
        }

        private static string Num(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string Flag(bool value)
        {
            return value ? "1" : "0";
        }
    }
}
