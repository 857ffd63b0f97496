/*
 * On each text change, moves QuickGrid's selection to the first non-fixed row whose cell in the
 * search column matches the typed text. Both sides are trimmed and upper-cased, so case is
 * ignored; a match is a prefix match unless IsMultiQuery asks for the text anywhere in the cell.
 */
using System;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// 快速定位:输入文字后,表格QuickGrid移到QueryColName列(为空时为QueryColIndex列,再为空时为当前列)
    /// 以该文字开头的第一行;IsMultiQuery时包含该文字即可
    /// </summary>
    public class QuickLocateMyInputText : MyInputText
    {
        public bool IsMultiQuery = false;
        public string QueryColName = string.Empty;
        public int QueryColIndex = -1;
        public C1FlexGrid QuickGrid = null;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            string sKey = TextBoxText.Trim().ToUpper();
            if (QuickGrid == null || sKey == string.Empty) return;
            // Uses the column named by QueryColName if that name exists, else QueryColIndex if it
            // is not a fixed column, else the grid's current column. For example, with one fixed
            // column a QueryColIndex of 0 falls through to QuickGrid.Col.
            int iCol = QueryColName != string.Empty && QuickGrid.Cols[QueryColName] != null ? QuickGrid.Cols[QueryColName].Index
                : QueryColIndex >= QuickGrid.Cols.Fixed ? QueryColIndex : QuickGrid.Col;
            if (iCol < 0 || iCol >= QuickGrid.Cols.Count) return;
            for (int r = QuickGrid.Rows.Fixed; r < QuickGrid.Rows.Count; r++)
            {
                object o = QuickGrid[r, iCol];
                string sValue = o == null ? string.Empty : o.ToString().Trim().ToUpper();
                // Stops at the first match, top down; when no row matches, the selection is left
                // where it was.
                if (IsMultiQuery ? sValue.IndexOf(sKey) >= 0 : sValue.StartsWith(sKey))
                {
                    QuickGrid.Select(r, iCol);
                    return;
                }
            }
        }
    }
}
