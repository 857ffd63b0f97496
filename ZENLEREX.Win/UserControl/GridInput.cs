using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// 录入表格:列由列定义表StylesDataColmns生成,数据通过GridDataSource交换。
    /// 空行不算数据,最后一行录入后自动增加空行(ShowFixedRowInput时不增加);有选择列时只返回选中的行;
    /// 录入有参照(ConsultCode)的列后按编码查询,填入同名的各列;
    /// Ctrl+Insert插入行(ShowInsert),Ctrl+Delete删除行(ShowDelete)
    /// </summary>
    public class GridInput : C1FlexGrid
    {
        #region 事件类型
        public class RowChangeEventArgs : EventArgs
        {
            private int iRow;
            private int iCol;
            private string sColumnName;
            public bool Cancel = false;

            public RowChangeEventArgs(int row, int col, string columnName)
            {
                iRow = row;
                iCol = col;
                sColumnName = columnName;
            }
            public int Row { get { return iRow; } }
            public int Col { get { return iCol; } }
            public string ColumnName { get { return sColumnName; } }
        }
        public delegate void RowChangeEventHandler(object sender, RowChangeEventArgs e);
        public delegate void RowEventHandler(object sender, RowChangeEventArgs e);
        /// <summary>
        /// 列数据类型,取值同GridInputColumnAttribute.DataType
        /// </summary>
        public enum EnumDataType { String = 0, Float = 2, Date = 3 }

        /// <summary>
        /// 离开修改过的行时发生,Cancel为true时留在该行
        /// </summary>
        public event RowChangeEventHandler RowEditChange;
        /// <summary>
        /// 单元格录入后发生
        /// </summary>
        public event RowChangeEventHandler CellEditChange;
        /// <summary>
        /// 当前行改变后发生
        /// </summary>
        public event RowChangeEventHandler RowChange;
        /// <summary>
        /// 删除行之前发生,Cancel为true时不删除
        /// </summary>
        public event RowEventHandler BeforeDeleteRow;
        #endregion

        private GridInputColumnCollection colmns = new GridInputColumnCollection();
        private DataTable dtStylesDataColmns = null;
        private string sTableName = "BaseSetDataTable";
        private bool bRowEdited = false;
        private bool bLoading = false;
        private Hashtable htSum = new Hashtable();
        private C1FlexGrid sumGrid = null;

        public GridInput()
        {
            KeyActionEnter = KeyActionEnum.MoveAcross;
            AllowSorting = AllowSortingEnum.None;
        }

        #region 属性
        /// <summary>
        /// 列属性
        /// </summary>
        public GridInputColumnCollection Colmns
        {
            get { return colmns; }
            set { if (value != null) colmns = value; }
        }
        /// <summary>
        /// 列定义表
        /// </summary>
        public DataTable StylesDataColmns
        {
            get { return dtStylesDataColmns; }
            set { dtStylesDataColmns = value; }
        }
        public DataTable StylesData = null;
        public DataSet StylesDatas = null;
        /// <summary>
        /// 数据表名称
        /// </summary>
        public string DataTableName
        {
            get { return sTableName; }
            set { if (value != null && value != string.Empty) sTableName = value; }
        }
        public bool CopyOperation = false;
        public int DataRows = 8;
        public short FixedRowHeigth = 21;
        public short RowHeigth = 21;
        public string GridStylesCode = string.Empty;
        public int OperationState = 0;
        public bool Print = false;
        public bool Resume = true;
        public bool ReturnData = true;
        public bool ShowErrMessage = true;
        public Color SumGridBackColor = Color.Empty;
        public string SumLabel = string.Empty;
        /// <summary>
        /// 引用数据时为true,此时不发生录入事件
        /// </summary>
        public bool ReferenceDataOperation = false;
        /// <summary>
        /// 可以插入行
        /// </summary>
        public bool ShowInsert = true;
        /// <summary>
        /// 可以删除行
        /// </summary>
        public bool ShowDelete = true;
        private bool bShowFixedRowInput = false;
        /// <summary>
        /// 只能录入已有的行,不自动增加空行;取消时空的录入表格得到一个空行
        /// </summary>
        public bool ShowFixedRowInput
        {
            get { return bShowFixedRowInput; }
            set
            {
                bShowFixedRowInput = value;
                if (!value && AllowEditing && Rows.Count == Rows.Fixed) Rows.Count = Rows.Fixed + 1;
            }
        }
        /// <summary>
        /// 显示选择列SelectColumnName
        /// </summary>
        public bool ShowSelectColumn = false;
        public string SelectColumnName = string.Empty;
        /// <summary>
        /// 表头的输入控件:其值随每行数据(GetGridRowData)返回,表格中没有的列增加,空单元格取表头的值
        /// </summary>
        public ArrayList HeadControls = null;
        private bool bShowSumGrid = false;
        /// <summary>
        /// 显示合计行
        /// </summary>
        public bool ShowSumGrid
        {
            get { return bShowSumGrid; }
            set { bShowSumGrid = value; if (value || sumGrid != null) Sum_FlexGrid.Visible = value; }
        }
        /// <summary>
        /// 合计行
        /// </summary>
        public C1FlexGrid Sum_FlexGrid
        {
            get
            {
                if (sumGrid == null)
                {
                    sumGrid = new C1FlexGrid();
                    sumGrid.Dock = DockStyle.Bottom;
                    sumGrid.Height = 22;
                    sumGrid.AllowEditing = false;
                    sumGrid.Rows.Count = 1;
                    sumGrid.Rows.Fixed = 0;
                    sumGrid.Visible = bShowSumGrid;
                    Controls.Add(sumGrid);
                    SyncSumGrid();
                }
                return sumGrid;
            }
        }
        /// <summary>
        /// 有数据的行数:从Rows.Fixed起到最后一个有数据的行
        /// </summary>
        public int AvailabilityDataRows
        {
            get
            {
                for (int r = Rows.Count - 1; r >= Rows.Fixed; r--)
                {
                    if (!IsEmptyRow(r)) return r - Rows.Fixed + 1;
                }
                return 0;
            }
        }
        /// <summary>
        /// 表格数据:读取时生成新表,空行不算;设置时装入各列
        /// </summary>
        public DataTable GridDataSource
        {
            get
            {
                DataTable dt = CreateDataTable();
                for (int r = Rows.Fixed; r < Rows.Count; r++)
                {
                    if (!IsEmptyRow(r) && IsSelectedRow(r)) AddDataRow(dt, r);
                }
                return dt;
            }
            set
            {
                bLoading = true;
                try
                {
                    // 先清除原有的行,新数据比原来少时不留下旧值
                    Rows.Count = Rows.Fixed;
                    if (value == null)
                    {
                        Rows.Count = Rows.Fixed + (AllowEditing && !ShowFixedRowInput ? 1 : 0);
                    }
                    else
                    {
                        if (value.TableName != string.Empty) sTableName = value.TableName;
                        foreach (DataColumn dc in value.Columns)
                        {
                            if (Cols[dc.ColumnName] == null)
                            {
                                Column c = Cols.Add();
                                c.Name = dc.ColumnName;
                                c.Caption = dc.ColumnName;
                                c.DataType = dc.DataType;
                                c.Visible = colmns.Count == 0;
                            }
                        }
                        Rows.Count = Rows.Fixed + value.Rows.Count + (AllowEditing && !ShowFixedRowInput ? 1 : 0);
                        for (int i = 0; i < value.Rows.Count; i++)
                        {
                            for (int c = Cols.Fixed; c < Cols.Count; c++)
                            {
                                string sName = Cols[c].Name;
                                if (sName != null && value.Columns.Contains(sName))
                                    this[Rows.Fixed + i, c] = value.Rows[i][sName] == DBNull.Value ? null : value.Rows[i][sName];
                            }
                        }
                    }
                    bRowEdited = false;
                    SumOperation();
                }
                finally
                {
                    bLoading = false;
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 按列定义表生成各列
        /// </summary>
        public void GridInitialize()
        {
            if (dtStylesDataColmns == null) return;
            colmns.Clear();
            bLoading = true;
            Cols.Count = Cols.Fixed;
            if (ShowSelectColumn && SelectColumnName != string.Empty)
            {
                Column c = Cols.Add();
                c.Name = SelectColumnName;
                c.Caption = "选择";
                c.DataType = typeof(bool);
                c.Width = 40;
                GridInputColumnAttribute a = new GridInputColumnAttribute();
                a.DataType = ResultDataType.BooleanDataType;
                colmns.Add(a, SelectColumnName);
            }
            foreach (DataRow dr in dtStylesDataColmns.Rows)
            {
                Column c = colmns.AddColumn(Cols, dr);
                if (c == null) continue;
                c.AllowEditing = colmns[c.Name].Edit;
                c.ComboList = GridInputColumnCollection.Text(dr, "ComboList", null);
            }
            if (Rows.Count <= Rows.Fixed && AllowEditing && !ShowFixedRowInput) Rows.Count = Rows.Fixed + 1;
            bLoading = false;
            SyncSumGrid();
        }
        /// <summary>
        /// 清除数据,恢复初始的空行
        /// </summary>
        public void GridResume()
        {
            GridDataSource = null;
            Rows.Count = Math.Max(Rows.Count, Rows.Fixed + DataRows);
        }
        /// <summary>
        /// 删除列
        /// </summary>
        public void RemoveColumn(string sName)
        {
            Column c = Cols[sName];
            if (c != null) Cols.Remove(c.Index);
            colmns.Remove(sName);
        }
        /// <summary>
        /// 一行数据组成的表
        /// </summary>
        public DataTable GetGridRowData(int iRow)
        {
            DataTable dt = CreateDataTable();
            AddDataRow(dt, iRow);
            if (HeadControls == null) return dt;
            foreach (Control c in HeadControls)
            {
                MyInputText it = c as MyInputText;
                if (it == null || !it.ReturnData || it.Text.Trim() == string.Empty) continue;
                string sName = it.FieldName != string.Empty ? it.FieldName : it.Name;
                if (!dt.Columns.Contains(sName)) dt.Columns.Add(sName, typeof(string));
                object o = Convert(it.Text.Trim(), dt.Columns[sName].DataType);
                if (dt.Rows[0][sName] == DBNull.Value && o != null) dt.Rows[0][sName] = o;
            }
            return dt;
        }
        /// <summary>
        /// 删除行
        /// </summary>
        public void DelRow(int iRow)
        {
            if (iRow < Rows.Fixed || iRow >= Rows.Count) return;
            RowChangeEventArgs e = new RowChangeEventArgs(iRow, Col, ColumnName(Col));
            if (BeforeDeleteRow != null) BeforeDeleteRow(this, e);
            if (e.Cancel) return;
            Rows.Remove(iRow);
            if (Rows.Count == Rows.Fixed && AllowEditing && !ShowFixedRowInput) Rows.Count = Rows.Fixed + 1;
            bRowEdited = false;
            SumOperation();
        }
        /// <summary>
        /// 如手工勾选一样设置勾选列的单元格:值改变时发生BeforeEdit(可取消)和AfterEdit(CellEditChange)
        /// </summary>
        public void SetCheck(int iRow, int iCol, bool bCheck)
        {
            if (this[iRow, iCol] is bool ? (bool)this[iRow, iCol] == bCheck : !bCheck) return;
            RowColEventArgs e = new RowColEventArgs(iRow, iCol);
            OnBeforeEdit(e);
            if (e.Cancel) return;
            this[iRow, iCol] = bCheck;
            OnAfterEdit(e);
        }
        /// <summary>
        /// 合计数值列
        /// </summary>
        public void SumOperation()
        {
            htSum.Clear();
            for (int c = Cols.Fixed; c < Cols.Count; c++)
            {
                Type t = Cols[c].DataType;
                if (Cols[c].Name == null || !(t == typeof(decimal) || t == typeof(int) || t == typeof(double))) continue;
                decimal dSum = 0;
                for (int r = Rows.Fixed; r < Rows.Count; r++)
                {
                    decimal d;
                    if (this[r, c] != null && decimal.TryParse(this[r, c].ToString(), out d)) dSum += d;
                }
                htSum[Cols[c].Name] = dSum;
                if (sumGrid != null && sumGrid.Cols[Cols[c].Name] != null) sumGrid[0, Cols[c].Name] = dSum;
            }
        }
        /// <summary>
        /// 列的合计值,不是数值列时为null
        /// </summary>
        public object GetSumColmnValue(string sName)
        {
            return htSum[sName];
        }
        /// <summary>
        /// 检查各数据行:不允许为空的列必须有值,数值和日期列必须能转换
        /// </summary>
        public bool DataValidity()
        {
            FinishEditing();
            for (int r = Rows.Fixed; r < Rows.Count; r++)
            {
                if (IsEmptyRow(r) || !IsSelectedRow(r)) continue;
                foreach (GridInputColumnAttribute a in colmns)
                {
                    Column c = Cols[a.Name];
                    if (c == null) continue;
                    object o = this[r, c.Index];
                    string sError = null;
                    if (a.NotAllowEmpty && (o == null || o.ToString().Trim() == string.Empty))
                        sError = "不能为空！";
                    else if (o != null && o.ToString().Trim() != string.Empty && Convert(o, c.DataType) == null)
                        sError = "数据格式错误！";
                    a.ValidityValue["{" + r.ToString() + "}"] = sError == null ? string.Empty : sError;
                    if (sError != null)
                    {
                        Select(r, c.Index);
                        MessageWindow.Show("第" + (r - Rows.Fixed + 1).ToString() + "行" + a.Caption + sError, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region 内部处理
        private string ColumnName(int iCol)
        {
            return iCol >= 0 && iCol < Cols.Count ? Cols[iCol].Name : null;
        }

        private bool IsEmptyRow(int iRow)
        {
            for (int c = Cols.Fixed; c < Cols.Count; c++)
            {
                if (Cols[c].Name == SelectColumnName && SelectColumnName != string.Empty) continue;
                object o = this[iRow, c];
                if (o != null && o.ToString().Trim() != string.Empty) return false;
            }
            return true;
        }

        /// <summary>
        /// 没有选择列,或该行已选中
        /// </summary>
        private bool IsSelectedRow(int iRow)
        {
            if (!ShowSelectColumn || SelectColumnName == string.Empty || Cols[SelectColumnName] == null) return true;
            object o = this[iRow, SelectColumnName];
            return o != null && o.ToString() == "True";
        }

        private DataTable CreateDataTable()
        {
            DataTable dt = new DataTable(sTableName);
            for (int c = Cols.Fixed; c < Cols.Count; c++)
            {
                string sName = Cols[c].Name;
                if (sName == null || sName == string.Empty || dt.Columns.Contains(sName)) continue;
                dt.Columns.Add(sName, Cols[c].DataType == null ? typeof(string) : Cols[c].DataType);
            }
            return dt;
        }

        private void AddDataRow(DataTable dt, int iRow)
        {
            DataRow dr = dt.NewRow();
            foreach (DataColumn dc in dt.Columns)
            {
                object o = Convert(this[iRow, dc.ColumnName], dc.DataType);
                dr[dc] = o == null ? DBNull.Value : o;
            }
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// 转换为列的类型,不能转换或为空时返回null
        /// </summary>
        private static object Convert(object o, Type t)
        {
            if (o == null || o.ToString().Trim() == string.Empty) return null;
            if (t == null || t == typeof(string)) return o.ToString();
            if (t.IsInstanceOfType(o)) return o;
            try
            {
                return System.Convert.ChangeType(o.ToString().Trim(), t);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (InvalidCastException)
            {
                return null;
            }
            catch (OverflowException)
            {
                return null;
            }
        }

        private void SyncSumGrid()
        {
            if (sumGrid == null) return;
            sumGrid.Cols.Count = Cols.Count;
            sumGrid.Cols.Fixed = Cols.Fixed;
            for (int c = 0; c < Cols.Count; c++)
            {
                sumGrid.Cols[c].Name = Cols[c].Name;
                sumGrid.Cols[c].Width = Cols[c].Width;
                sumGrid.Cols[c].Visible = Cols[c].Visible;
            }
            if (Cols.Fixed > 0) sumGrid[0, 0] = SumLabel == string.Empty ? "合计" : SumLabel;
        }

        /// <summary>
        /// 参照:录入了有ConsultCode的列后,按该编码查询,把结果第一行填入表格中同名的各列(有ReferenceFieldName时只填这些列);查不到时提示
        /// </summary>
        private void Consult(int iRow, int iCol)
        {
            GridInputColumnAttribute a = colmns[ColumnName(iCol)];
            object o = this[iRow, iCol];
            if (a == null || a.ConsultCode == string.Empty || o == null || o.ToString().Trim() == string.Empty || StaticVariable.sZENLEREXWebService == null) return;
            DataSet dsIn = new AccessDataSet().CreatInDataSet(a.ConsultCode);
            DataTable dt = dsIn.Tables.Add("QueryCondition");
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");
            dt.Rows.Add(new object[] { a.Name, o.ToString().Trim() });
            DataSet dsReturn = null;
            if (!StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsReturn)) return;
            DataTable dtReturn = dsReturn.Tables["ReturnTable"];
            if (dtReturn.Rows.Count == 0)
            {
                MessageWindow.Show(a.Caption + o.ToString().Trim() + "不存在！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (DataColumn dc in dtReturn.Columns)
            {
                if (dc.ColumnName != a.Name && Cols[dc.ColumnName] != null
                    && (a.ReferenceFieldName == string.Empty || Array.IndexOf(a.ReferenceFieldName.Split(';'), dc.ColumnName) >= 0))
                    this[iRow, dc.ColumnName] = dtReturn.Rows[0][dc] == DBNull.Value ? null : dtReturn.Rows[0][dc];
            }
        }

        protected override void OnBeforeEdit(RowColEventArgs e)
        {
            // 列的类型可在运行时由Colmns[列名].DataType改变,录入时按它转换
            GridInputColumnAttribute a = colmns[ColumnName(e.Col)];
            if (a != null) Cols[e.Col].DataType = a.ColumnType;
            base.OnBeforeEdit(e);
        }

        protected override void OnAfterEdit(RowColEventArgs e)
        {
            base.OnAfterEdit(e);
            if (bLoading) return;
            bRowEdited = true;
            Consult(e.Row, e.Col);
            if (e.Row == Rows.Count - 1 && AllowEditing && !ShowFixedRowInput && !IsEmptyRow(e.Row)) Rows.Count = Rows.Count + 1;
            if (!ReferenceDataOperation && CellEditChange != null) CellEditChange(this, new RowChangeEventArgs(e.Row, e.Col, ColumnName(e.Col)));
            SumOperation();
        }

        protected override void OnBeforeRowColChange(RangeEventArgs e)
        {
            base.OnBeforeRowColChange(e);
            if (e.Cancel || bLoading || ReferenceDataOperation || !bRowEdited || e.NewRange.TopRow == e.OldRange.TopRow) return;
            RowChangeEventArgs args = new RowChangeEventArgs(e.OldRange.TopRow, e.OldRange.LeftCol, ColumnName(e.OldRange.LeftCol));
            if (RowEditChange != null) RowEditChange(this, args);
            if (args.Cancel) e.Cancel = true;
            else bRowEdited = false;
        }

        protected override void OnAfterRowColChange(RangeEventArgs e)
        {
            base.OnAfterRowColChange(e);
            if (!bLoading && !ReferenceDataOperation && e.NewRange.TopRow != e.OldRange.TopRow && RowChange != null)
                RowChange(this, new RowChangeEventArgs(Row, Col, ColumnName(Col)));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Delete && ShowDelete && AllowEditing)
            {
                DelRow(Row);
                e.Handled = true;
                return;
            }
            if (e.Control && e.KeyCode == Keys.Insert && ShowInsert && AllowEditing && !ShowFixedRowInput && Row >= Rows.Fixed)
            {
                Rows.Insert(Row);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
        #endregion
    }
}
