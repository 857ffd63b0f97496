/*
 * Loads a DataTable into a read-only C1FlexGrid whose visible columns come from a definition
 * table. DataInitialize first clears the data rows. It rebuilds the definition columns only when
 * StylesDataColmns is a different table object from the one last built. It then appends any
 * remaining result columns and copies the values cell by cell while redrawing is suspended. The
 * colmns collection mirrors the grid's columns, so the two are always cleared and filled together.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// 查询表格:只读,按列定义表StylesDataColmns显示列,DataInitialize装入查询结果;
    /// 结果中没有定义的列也装入,但隐藏。列定义中Edit为true的列(如勾选列)可以录入,此时其余的列只读
    /// </summary>
    public class GridQuery : C1FlexGrid
    {
        /// <summary>
        /// Kept in step with the grid: every column that DataInitialize adds to the grid is also
        /// added here.
        /// </summary>
        private GridInputColumnCollection colmns = new GridInputColumnCollection();
        /// <summary>
        /// The definition table the current columns were built from. It is compared by reference,
        /// so changing rows inside the same table object does not cause a rebuild.
        /// </summary>
        private DataTable dtBuiltColmns = null;

        public GridQuery()
        {
            AllowEditing = false;
            AllowSorting = AllowSortingEnum.None;
            SelectionMode = SelectionModeEnum.Row;
        }

        #region 属性
        public GridInputColumnCollection Colmns
        {
            get { return colmns; }
            // A null assignment is ignored, so colmns is never null.
            set { if (value != null) colmns = value; }
        }
        /// <summary>
        /// 列定义表
        /// </summary>
        public DataTable StylesDataColmns = null;
        public DataTable StylesData = null;
        public string InputControlsStylesCode = string.Empty;
        public string DataTableName = string.Empty;
        public short DataRowHeigth = 20;
        public short FixedRowHeigth = 20;
        public string GroupSortString = string.Empty;
        public bool IFColsChanged = false;
        public string ShowSheetObjName = string.Empty;
        public bool ShowSubtotalRow = false;
        public string SortString = string.Empty;
        public string SumLabel = string.Empty;
        public bool ZeroClear = true;
        #endregion

        /// <summary>
        /// 装入查询结果
        /// </summary>
        public void DataInitialize(DataTable dtData)
        {
            Redraw = false;
            // Drops all previous data rows and keeps the fixed header rows.
            Rows.Count = Rows.Fixed;
            // 列定义未变时保留已生成的列,窗体对列的设置(如只读)在各次查询之间不丢失
            if (StylesDataColmns == null || StylesDataColmns != dtBuiltColmns)
            {
                // When there is no definition table, this branch runs on every call, so columns
                // that come only from the result are rebuilt each time.
                Cols.Count = Cols.Fixed;
                colmns.Clear();
                dtBuiltColmns = null;
            }
            if (StylesDataColmns != null && dtBuiltColmns == null)
            {
                dtBuiltColmns = StylesDataColmns;
                bool bEditColumn = false;
                // A single row with Edit true is enough to turn on editing for the grid. Here a
                // blank Edit cell counts as false, unlike FromRow, which defaults it to true.
                foreach (DataRow dr in StylesDataColmns.Rows) bEditColumn |= bool.Parse(GridInputColumnCollection.Text(dr, "Edit", "False"));
                // This method never switches editing back off once it has been turned on.
                if (bEditColumn) AllowEditing = true;
                foreach (DataRow dr in StylesDataColmns.Rows)
                {
                    Column c = colmns.AddColumn(Cols, dr);
                    // Per-column editing is set only when some column is editable, so the other
                    // columns become read-only while the grid allows editing. c is null for a name
                    // the grid already has, and that column is left as it is.
                    if (c != null && bEditColumn) c.AllowEditing = bool.Parse(GridInputColumnCollection.Text(dr, "Edit", "False"));
                }
            }
            if (dtData != null)
            {
                foreach (DataColumn dc in dtData.Columns)
                {
                    if (Cols[dc.ColumnName] != null) continue;
                    GridInputColumnAttribute a = new GridInputColumnAttribute();
                    colmns.Add(a, dc.ColumnName);
                    Column c = Cols.Add();
                    c.Name = dc.ColumnName;
                    c.Caption = dc.ColumnName;
                    c.DataType = dc.DataType;
                    // Result columns that are missing from the definition are hidden when a
                    // definition exists and shown when there is none.
                    c.Visible = StylesDataColmns == null;
                }
                Rows.Count = Rows.Fixed + dtData.Rows.Count;
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    foreach (DataColumn dc in dtData.Columns)
                        this[Rows.Fixed + i, dc.ColumnName] = dtData.Rows[i][dc] == DBNull.Value ? null : dtData.Rows[i][dc];
                }
            }
            Redraw = true;
        }
    }
}
