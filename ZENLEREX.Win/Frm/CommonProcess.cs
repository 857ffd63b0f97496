/*
 * Helpers shared by list and entry forms: showing query conditions in a title bar, tracking a
 * grid's current row in a browse-condition table, pushing DataTable row changes back into the
 * grid, resetting inputs to defaults, and printing a grid. UpdateListBrowseRowQueryCondition fills
 * the (Name,Value) table whose first row UpdateQueryGridRow later uses as its lookup key. Printing
 * builds a PrintDocument whose page handler keeps a shared row cursor across pages.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 列表和录入窗体共用的处理
    /// </summary>
    public class CommonProcess
    {
        /// <summary>
        /// 把可读的查询条件显示在标题栏的子控件中
        /// </summary>
        public void BrowseRowData(Control titleBar, string sChildName, string sText)
        {
            Control c = CommonFunction.FindControl(titleBar, sChildName);
            if (c != null) c.Text = sText;
        }

        /// <summary>
        /// 条件数据集:显示其中QueryCondition表的条件值
        /// </summary>
        public void BrowseRowData(Control titleBar, string sChildName, DataSet dsQueryCondition)
        {
            string sText = string.Empty;
            if (dsQueryCondition != null && dsQueryCondition.Tables["QueryCondition"] != null)
            {
                foreach (DataRow dr in dsQueryCondition.Tables["QueryCondition"].Rows)
                {
                    // Blank values are skipped; for example, rows (Code,A01) and (Name,'') give
                    // 'Code:A01 '.
                    if (dr["Value"].ToString().Trim() != string.Empty) sText += dr["Name"] + ":" + dr["Value"] + " ";
                }
            }
            BrowseRowData(titleBar, sChildName, sText);
        }

        /// <summary>
        /// 用表格当前行的键列值更新浏览条件(Name,Value):第一行为键列,有第二键列时为第二行
        /// </summary>
        public void UpdateListBrowseRowQueryCondition(GridQuery grid, DataTable dtBrowseRowQueryCondition, string sKeyColumn, string sComKeyColumn)
        {
            // Cleared first, so an invalid current row leaves the table empty rather than holding
            // the previous row's keys.
            dtBrowseRowQueryCondition.Rows.Clear();
            // Fixed header rows and positions beyond the data count as no selection.
            if (grid.Row < grid.Rows.Fixed || grid.Row >= grid.Rows.Count) return;
            foreach (string sColumn in new string[] { sKeyColumn, sComKeyColumn })
            {
                // A null, empty or missing column adds no row, so with no second key the table
                // holds only the key column.
                if (sColumn == null || sColumn == string.Empty || grid.Cols[sColumn] == null) continue;
                DataRow dr = dtBrowseRowQueryCondition.NewRow();
                dr["Name"] = sColumn;
                dr["Value"] = grid[grid.Row, sColumn] == null ? string.Empty : grid[grid.Row, sColumn].ToString();
                dtBrowseRowQueryCondition.Rows.Add(dr);
            }
        }

        /// <summary>
        /// 数据表的行改变后,按浏览条件的键列找到表格中的对应行并更新
        /// </summary>
        public void UpdateQueryGridRow(GridQuery grid, DataTable dtBrowseRowQueryCondition, DataRowChangeEventArgs e)
        {
            if (dtBrowseRowQueryCondition == null || dtBrowseRowQueryCondition.Rows.Count == 0) return;
            string sKey = dtBrowseRowQueryCondition.Rows[0]["Name"].ToString();
            if (!e.Row.Table.Columns.Contains(sKey) || grid.Cols[sKey] == null) return;
            // Only the first condition row serves as the key, searched in that grid column from
            // the first data row; a negative result leaves the grid untouched.
            int iRow = grid.FindRow(e.Row[sKey].ToString(), grid.Rows.Fixed, grid.Cols[sKey].Index, false);
            if (iRow < 0) return;
            foreach (DataColumn dc in e.Row.Table.Columns)
            {
                // Only columns present in both the data row and the grid are copied, and DBNull is
                // stored as null.
                if (grid.Cols[dc.ColumnName] != null) grid[iRow, dc.ColumnName] = e.Row[dc] == DBNull.Value ? null : e.Row[dc];
            }
        }

        /// <summary>
        /// 输入控件恢复默认值
        /// </summary>
        public void InputControlResume(Form form)
        {
            foreach (Control c in form.Controls) Resume(c);
        }

        private static void Resume(Control c)
        {
            // A matching control type is handled and its children are not visited; only other
            // controls are searched recursively. A combo box with an empty DefaultValue keeps its
            // current selection.
            if (c is MyInputText) ((MyInputText)c).ResumeDefaultValue();
            else if (c is InputComboBox && ((InputComboBox)c).DefaultValue != string.Empty) ((InputComboBox)c).SelectedValue = MyInputText.GetDefaultValue(((InputComboBox)c).DefaultValue, 0);
            else if (c is HNumericUpDown && c.Tag is DataRow)
            {
                decimal d;
                // The default comes from the DataRow in Tag; a value that doesn't parse as decimal
                // leaves the control unchanged.
                if (decimal.TryParse(MyInputText.GetDefaultValue(((DataRow)c.Tag)["DefaultValue"].ToString(), 0), out d)) ((HNumericUpDown)c).Value = d;
            }
            else
            {
                foreach (Control child in c.Controls) Resume(child);
            }
        }

        /// <summary>
        /// 打印或预览表格:标题、各可见列和数据行
        /// </summary>
        public void ShowPrint(string sTitle, Form owner, Control grid, bool bPreview, bool bShowDialog)
        {
            PrintDocument doc = CreatePrintDocument(sTitle, grid as C1FlexGridBase);
            if (bPreview)
            {
                PrintPreviewDialog dlg = new PrintPreviewDialog();
                dlg.Document = doc;
                dlg.ShowDialog(owner);
            }
            else
            {
                PrintDialog dlg = new PrintDialog();
                dlg.Document = doc;
                // With bShowDialog false, printing starts at once with the document's default
                // settings; otherwise only an OK from the dialog prints.
                if (!bShowDialog || dlg.ShowDialog(owner) == DialogResult.OK) doc.Print();
            }
        }

        /// <summary>
        /// 表格的打印文档
        /// </summary>
        public static PrintDocument CreatePrintDocument(string sTitle, C1FlexGridBase grid)
        {
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = sTitle;
            int iRow = 0;
            // iRow is captured by both handlers and reset at BeginPrint, so a preview followed by
            // a real print starts again from row 0.
            doc.BeginPrint += delegate { iRow = 0; };
            doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                Font font = new Font(FontFamily.GenericSansSerif, 9F);
                float y = e.MarginBounds.Top;
                e.Graphics.DrawString(sTitle, new Font(font, FontStyle.Bold), Brushes.Black, e.MarginBounds.Left, y);
                y += 24;
                // A control that isn't a C1FlexGridBase becomes null through the 'as' cast in
                // ShowPrint, so only the title is printed.
                if (grid == null) return;
                // Printing starts at row 0, so fixed header rows are included; iRow keeps its
                // place between pages.
                for (; iRow < grid.Rows.Count; iRow++)
                {
                    // The title is redrawn at the top of each page. Once y passes 20 units above
                    // the bottom margin, another page is requested, and it resumes at the same
                    // iRow.
                    if (y > e.MarginBounds.Bottom - 20)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                    float x = e.MarginBounds.Left;
                    for (int c = grid.Cols.Fixed; c < grid.Cols.Count; c++)
                    {
                        if (!grid.Cols[c].Visible) continue;
                        object o = grid[iRow, c];
                        e.Graphics.DrawString(o == null ? string.Empty : o.ToString(), font, Brushes.Black, new RectangleF(x, y, grid.Cols[c].Width, 18));
                        // x advances only for visible columns, so hidden columns leave no gap.
                        x += grid.Cols[c].Width;
                    }
                    y += 18;
                }
            };
            return doc;
        }
    }
}
