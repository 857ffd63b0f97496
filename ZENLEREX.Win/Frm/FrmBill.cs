/*
 * Runs a single bill form: a header panel of generated input controls, one detail grid, and server
 * calls to query, save, delete, check and number bills. OperationState drives editing: it locks or
 * unlocks the grid and controls, clears input for a fresh add and raises OperationStateChange.
 * QueryCondition's first row holds the key of the bill on screen, and QueryData holds the list
 * that bill came from. Saving, deleting and paging keep the two in step, but paging only moves the
 * key, so the caller must query and show the bill afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 单据状态
    /// </summary>
    public enum VBOperationState
    {
        /// <summary>
        /// Uses the same 0/1/2 numbering as OperationState.
        /// </summary>
        AddOperationState = 0,
        UpdateOperationState = 1,
        ViewOperationState = 2
    }

    /// <summary>
    /// 单据操作
    /// </summary>
    public class FrmBillOperation
    {
        public enum enumOperationState
        {
            /// <summary>
            /// Uses the same 0/1/2 numbering as OperationState.
            /// </summary>
            ufs_InsertState = 0,
            ufs_UpdateState = 1,
            ufs_BrowseState = 2
        }
    }

    /// <summary>
    /// 单据:表头输入控件和明细表格由外观编码InputTextStylesCode生成。
    /// OperationState:0新增,1修改,2浏览,每次设置都发生OperationStateChange;
    /// QueryCondition(Name,Value)的第一行是当前单据的键,QueryData是列表的结果,用于翻页
    /// </summary>
    public class FrmBill : FrmBase
    {
        /// <summary>
        /// 单据状态
        /// </summary>
        public enum OperationStateType
        {
            /// <summary>
            /// Uses the same 0/1/2 numbering as OperationState.
            /// </summary>
            Add = 0,
            Edit = 1,
            Browse = 2
        }

        /// <summary>
        /// Raised on every OperationState assignment, even when the value does not change.
        /// </summary>
        public event EventHandler OperationStateChange;

        public System.Windows.Forms.ToolBar toolBarBase;
        public System.Windows.Forms.ImageList imageListBase;
        public System.Windows.Forms.ToolBarButton PrintButton;
        public System.Windows.Forms.ToolBarButton PrintViewButton;
        /// <summary>
        /// 表头
        /// </summary>
        protected System.Windows.Forms.Panel panelHead;

        private string sInputTextStylesCode = string.Empty;
        private int iOperationState = 0;
        /// <summary>
        /// When true, switching to add keeps the data on screen, and BillBrowseData fills only
        /// copyable values.
        /// </summary>
        private bool bCopy = false;
        /// <summary>
        /// Its first row holds Name, the key field, and Value, the current bill's key;
        /// DeleteOperation sets it to null when no bill is left.
        /// </summary>
        private DataTable dtQueryCondition = null;
        /// <summary>
        /// The list that paging walks and that SaveOperation and DeleteOperation keep up to date.
        /// </summary>
        private DataTable dtQueryData = null;

        public FrmBill()
        {
            toolBarBase = FrmList.NewToolBar();
            imageListBase = new ImageList();
            toolBarBase.ImageList = imageListBase;
            PrintButton = new ToolBarButton();
            PrintViewButton = new ToolBarButton();
            panelHead = new Panel();
            panelHead.Name = "panelHead";
            panelHead.Dock = DockStyle.Top;
            // Height 8 is also the minimum that BuildHeadStyles keeps.
            panelHead.Height = 8;
            Controls.Add(panelHead);
            Controls.Add(toolBarBase);
        }

        #region 属性
        /// <summary>
        /// 外观编码:生成表头控件和明细表格
        /// </summary>
        public string InputTextStylesCode
        {
            get { return sInputTextStylesCode; }
            set
            {
                sInputTextStylesCode = value;
                // Setting the code builds the header at once, so the form should already have its
                // final width. Setting it again finds existing controls by name and does not
                // recreate them.
                BuildHeadStyles(value, panelHead);
                // When the toolbar is docked, sending it to the back makes it dock first, so it
                // stays above the head panel that BuildHeadStyles also sent back.
                toolBarBase.SendToBack();
                ResumeInputControls();
                SetInputControlsState(iOperationState);
            }
        }
        public string ServerQueryOperationObjectCode = string.Empty;
        public string ServerInsertOperationObjectCode = string.Empty;
        public string ServerUpdateOperationObjectCode = string.Empty;
        public string ServerDelOperationObjectCode = string.Empty;
        public string ServerCheckOperationObjectCode = string.Empty;
        public string ServerAbandonCheckOperationObjectCode = string.Empty;
        /// <summary>
        /// 保存单据键的控件
        /// </summary>
        public string QueryConditionObjectCode = string.Empty;
        public string QueryConditionComObjectCode = string.Empty;
        /// <summary>
        /// 接收单据ID和单据号的控件
        /// </summary>
        public string BillIDObjectCode = string.Empty;
        public string BillCodeObjectCode = string.Empty;
        /// <summary>
        /// 单据编号规则
        /// </summary>
        public string BillIdNumberCode = string.Empty;
        /// <summary>
        /// 取会计年度期间的日期控件
        /// </summary>
        public string GetKyYearPeriodDateObjectCode = string.Empty;
        /// <summary>
        /// 审核人控件
        /// </summary>
        public string CheckObjectCode = string.Empty;
        /// <summary>
        /// 明细表格的名称
        /// </summary>
        public string GridInputName = "Grid";
        /// <summary>
        /// 随单据保存的关联表名称和数据
        /// </summary>
        public string ConsignDataTableName = string.Empty;
        public DataTable BillConsignDataTable = null;
        /// <summary>
        /// 已引用到表格中的行
        /// </summary>
        public DataTable AddDataTable = null;
        /// <summary>
        /// 单据表头表名
        /// </summary>
        public string MainTableName
        {
            get { return "BillMainDataTable"; }
        }
        /// <summary>
        /// 单据明细表名
        /// </summary>
        public string SubTableName
        {
            get { return "BillSubDataTable"; }
        }
        /// <summary>
        /// 单据状态:0新增,1修改,2浏览;新增(非复制)时先清空输入
        /// </summary>
        public int OperationState
        {
            get { return iOperationState; }
            set
            {
                iOperationState = value;
                // The grid is found by GridInputName; without such a grid the grid steps are
                // skipped.
                GridInput grid = FindControl(GridInputName) as GridInput;
                if (grid != null) grid.AllowEditing = value != 2;
                // 浏览后修改:可以录入的表格末尾有一个空行,如同可以录入时装入的数据
                if (grid != null && value != 2 && !grid.ShowFixedRowInput && grid.Rows.Count == grid.Rows.Fixed + grid.AvailabilityDataRows) grid.Rows.Count++;
                // Input is cleared before the controls are locked or unlocked, so a fresh add
                // starts from defaults with an empty grid.
                if (value == 0 && !bCopy) BillInputControlResume();
                SetInputControlsState(value);
                if (OperationStateChange != null) OperationStateChange(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 复制当前单据新增
        /// </summary>
        public bool Copy
        {
            get { return bCopy; }
            set { bCopy = value; }
        }
        /// <summary>
        /// 当前单据的键(Name,Value)
        /// </summary>
        public DataTable QueryCondition
        {
            get { return dtQueryCondition; }
            set { dtQueryCondition = value; }
        }
        /// <summary>
        /// 列表的查询结果
        /// </summary>
        public DataTable QueryData
        {
            get { return dtQueryData; }
            set { dtQueryData = value; }
        }
        #endregion

        #region 服务器操作
        /// <summary>
        /// 查询当前单据
        /// </summary>
        public bool QueryOperation(string sObjectCode, out DataSet dsReturn)
        {
            return FrmList.Execute(sObjectCode, new DataTable[] { dtQueryCondition }, out dsReturn);
        }

        /// <summary>
        /// 保存单据:新增时不带条件,成功后用新单据的键更新QueryCondition;修改时带上当前单据的键。
        /// 成功后把表头写回列表的结果QueryData
        /// </summary>
        public bool SaveOperation(string sObjectCode, DataSet dsBill, out DataSet dsReturn)
        {
            DataTable[] dtIn = new DataTable[dsBill.Tables.Count + 1];
            dsBill.Tables.CopyTo(dtIn, 0);
            // Example: a set holding the main and sub tables becomes [main, sub, null] for an add,
            // or [main, sub, QueryCondition] for an update.
            if (iOperationState != 0) dtIn[dtIn.Length - 1] = dtQueryCondition;
            if (!FrmList.Execute(sObjectCode, dtIn, out dsReturn)) return false;
            Control cKey = FindControl(QueryConditionObjectCode);
            if (iOperationState == 0 && cKey != null)
            {
                // A key already typed is kept; otherwise the first row of the server's CurrentID
                // table supplies it.
                if (cKey.Text.Trim() == string.Empty && dsReturn.Tables["CurrentID"] != null && dsReturn.Tables["CurrentID"].Rows.Count > 0)
                    cKey.Text = dsReturn.Tables["CurrentID"].Rows[0]["Value"].ToString();
                if (dtQueryCondition == null) dtQueryCondition = FrmList.NewQueryConditionTable();
                if (dtQueryCondition.Rows.Count == 0) dtQueryCondition.Rows.Add(new object[] { QueryConditionObjectCode, string.Empty });
                dtQueryCondition.Rows[0]["Name"] = QueryConditionObjectCode;
                dtQueryCondition.Rows[0]["Value"] = cKey.Text.Trim();
            }
            DataTable dtMain = dsBill.Tables[MainTableName];
            if (dtQueryData != null && dtMain != null && dtMain.Rows.Count > 0)
            {
                // 列表还没有查到数据时结果表可能没有列,先补上表头的列
                foreach (DataColumn dc in dtMain.Columns)
                    if (!dtQueryData.Columns.Contains(dc.ColumnName)) dtQueryData.Columns.Add(dc.ColumnName, dc.DataType);
                // The saved header replaces the matching list row, or is appended when the bill is
                // not in the list yet.
                int i = CurrentIndex();
                DataRow dr = i < 0 ? dtQueryData.NewRow() : dtQueryData.Rows[i];
                foreach (DataColumn dc in dtMain.Columns)
                {
                    if (dtQueryData.Columns.Contains(dc.ColumnName))
                    {
                        // Values the list column rejects with ArgumentException are skipped, so
                        // the remaining columns are still copied.
                        try { dr[dc.ColumnName] = dtMain.Rows[0][dc]; }
                        catch (ArgumentException) { }
                    }
                }
                if (i < 0) dtQueryData.Rows.Add(dr);
            }
            return true;
        }

        /// <summary>
        /// 删除当前单据;成功后QueryCondition指向列表中的下一张(或上一张),没有时为null
        /// </summary>
        public bool DeleteOperation(string sObjectCode, out DataSet dsReturn)
        {
            if (!FrmList.Execute(sObjectCode, new DataTable[] { dtQueryCondition }, out dsReturn)) return false;
            int i = CurrentIndex();
            // Example: with 5 rows, deleting index 4 moves to the new last row, index 3, while
            // deleting index 2 moves to index 2, the former next bill. A bill not in the list
            // clears QueryCondition.
            if (i >= 0) dtQueryData.Rows.RemoveAt(i);
            if (dtQueryData != null && dtQueryData.Rows.Count > 0 && i >= 0)
                MoveTo(Math.Min(i, dtQueryData.Rows.Count - 1));
            else
                dtQueryCondition = null;
            return true;
        }

        /// <summary>
        /// 审核或弃审,条件为单据键加上审核人、审核日期
        /// </summary>
        public bool CheckOperation(string sObjectCode, DataTable dtCondition, out DataSet dsReturn)
        {
            return PublicServerOperation(sObjectCode, dtCondition, out dsReturn);
        }

        /// <summary>
        /// 带条件表的服务器操作
        /// </summary>
        public bool PublicServerOperation(string sObjectCode, DataTable dtCondition, out DataSet dsReturn)
        {
            // The copy is renamed QueryCondition, so the caller's table keeps its own name; a null
            // condition sends a null slot.
            DataTable dt = dtCondition == null ? null : dtCondition.Copy();
            if (dt != null) dt.TableName = "QueryCondition";
            return FrmList.Execute(sObjectCode, new DataTable[] { dt }, out dsReturn);
        }

        /// <summary>
        /// 按公司、编号规则和日期取新的单据ID和单据号,失败时两者不变
        /// </summary>
        public bool GetBillIdCode(string sCompanyID, string sBillIdNumberCode, string sDate, string sPrefix, bool bShowMessage, out string sBillID, out string sBillCode)
        {
            // Both outputs start empty, so on failure the caller receives empty strings.
            sBillID = string.Empty;
            sBillCode = string.Empty;
            DataTable dt = FrmList.NewQueryConditionTable();
            dt.Rows.Add(new object[] { "CompanyID", sCompanyID });
            dt.Rows.Add(new object[] { "BillIdNumberCode", sBillIdNumberCode });
            dt.Rows.Add(new object[] { "BillDate", sDate });
            DataSet dsReturn;
            if (!FrmList.Execute("Gy_BillIdCode_Get", new DataTable[] { dt }, out dsReturn))
            {
                if (bShowMessage) FrmList.ShowException(dsReturn);
                return false;
            }
            sBillID = dsReturn.Tables["ReturnTable"].Rows[0]["BillID"].ToString();
            // The prefix goes in front of the server's number; for example "PO" and "0001" give
            // "PO0001".
            sBillCode = sPrefix + dsReturn.Tables["ReturnTable"].Rows[0]["BillCode"].ToString();
            return true;
        }

        /// <summary>
        /// 当前公司的新单据ID和单据号
        /// </summary>
        public bool GetBillIdCode(string sBillIdNumberCode, string sDate, string sPrefix, bool bShowMessage, out string sBillID, out string sBillCode)
        {
            // Uses the company in StaticVariable.OperationCompanyID.
            return GetBillIdCode(StaticVariable.OperationCompanyID, sBillIdNumberCode, sDate, sPrefix, bShowMessage, out sBillID, out sBillCode);
        }
        #endregion

        #region 单据数据
        /// <summary>
        /// 单据数据:表头表MainTableName(一行)和明细表BillSubDataTable,明细行带上单据键;有关联表时一并带上
        /// </summary>
        public DataSet GetBillData
        {
            get
            {
                DataSet ds = new DataSet();
                // The header is one row built from the input controls, typed by their values.
                DataTable dtMain = InputControlsData(MainTableName);
                DataRow drMain = dtMain.Rows[0];
                ds.Tables.Add(dtMain);
                GridInput grid = FindControl(GridInputName) as GridInput;
                if (grid != null)
                {
                    DataTable dtSub = grid.GridDataSource;
                    dtSub.TableName = SubTableName;
                    string sKey = QueryConditionObjectCode;
                    // When the key field is one of the header columns, every detail row gets the
                    // header's key value, adding the column if needed.
                    if (sKey != string.Empty && dtMain.Columns.Contains(sKey))
                    {
                        if (!dtSub.Columns.Contains(sKey)) dtSub.Columns.Add(sKey, dtMain.Columns[sKey].DataType);
                        foreach (DataRow dr in dtSub.Rows) dr[sKey] = drMain[sKey];
                    }
                    ds.Tables.Add(dtSub);
                }
                if (ConsignDataTableName != string.Empty && BillConsignDataTable != null)
                {
                    DataTable dt = BillConsignDataTable.Copy();
                    dt.TableName = ConsignDataTableName;
                    ds.Tables.Add(dt);
                }
                return ds;
            }
        }

        /// <summary>
        /// 显示单据:表头取MainTableName表的第一行;bReference为false时明细取BillSubDataTable表,
        /// 为true(引用来的行)时只填表头。复制时只填可复制的控件和列
        /// </summary>
        public void BillBrowseData(DataSet dsBill, bool bReference)
        {
            DataTable dtMain = dsBill.Tables[MainTableName];
            if (dtMain != null && dtMain.Rows.Count > 0)
            {
                foreach (Control c in alInputControl)
                {
                    string sField = FieldOf(c);
                    if (!dtMain.Columns.Contains(sField)) continue;
                    // When copying, boxes with CopyData off keep their values. When referencing,
                    // null source values keep the current values.
                    if (bCopy && c is MyInputText && !((MyInputText)c).CopyData) continue;
                    if (bReference && dtMain.Rows[0][sField] == DBNull.Value) continue;
                    SetValueOf(c, dtMain.Rows[0][sField]);
                }
            }
            if (bReference) return;
            GridInput grid = FindControl(GridInputName) as GridInput;
            if (grid != null)
            {
                grid.GridDataSource = dsBill.Tables[SubTableName];
                if (bCopy)
                {
                    foreach (GridInputColumnAttribute a in grid.Colmns)
                    {
                        // When copying, grid columns with CopyData off are cleared in every row
                        // below the fixed rows.
                        if (a.CopyData || grid.Cols[a.Name] == null) continue;
                        for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++) grid[r, a.Name] = null;
                    }
                }
            }
            // The related table is replaced by the set's table of that name, which is null when
            // the set lacks it.
            if (ConsignDataTableName != string.Empty) BillConsignDataTable = dsBill.Tables[ConsignDataTableName];
        }

        /// <summary>
        /// 检查表头和明细
        /// </summary>
        public bool BillDataValidity()
        {
            // The header is checked first, and the grid is checked only if the header passes.
            if (!InputControlsValidity()) return false;
            GridInput grid = FindControl(GridInputName) as GridInput;
            return grid == null || grid.DataValidity();
        }

        /// <summary>
        /// 表头恢复默认值,清空明细
        /// </summary>
        public void BillInputControlResume()
        {
            ResumeInputControls();
            GridInput grid = FindControl(GridInputName) as GridInput;
            // A null data source empties the detail grid.
            if (grid != null) grid.GridDataSource = null;
            if (BillConsignDataTable != null) BillConsignDataTable.Clear();
        }

        /// <summary>
        /// 把引用的行按键列合并到表格:键相同的行更新,其他的行追加
        /// </summary>
        public void GridDataQuoteMerge(GridInput grid, DataTable dtQuote, string sKey1, string sKey2, string sKey3)
        {
            string[] keys = new string[] { sKey1, sKey2, sKey3 };
            // The flag is on only while the quoted rows are written into the grid.
            grid.ReferenceDataOperation = true;
            foreach (DataRow drQuote in dtQuote.Rows)
            {
                int iRow = -1;
                for (int r = grid.Rows.Fixed; r < grid.Rows.Fixed + grid.AvailabilityDataRows && iRow < 0; r++)
                {
                    bool bSame = true;
                    foreach (string k in keys)
                    {
                        // A key is skipped when it is blank or missing from either the quote table
                        // or the grid. Keys compare by their string forms, with null taken as
                        // empty.
                        if (k == null || k == string.Empty || !dtQuote.Columns.Contains(k) || grid.Cols[k] == null) continue;
                        if ((grid[r, k] == null ? string.Empty : grid[r, k].ToString()) != drQuote[k].ToString()) bSame = false;
                    }
                    // An empty first key never matches, so every quoted row is appended.
                    if (bSame && keys[0] != string.Empty) iRow = r;
                }
                if (iRow < 0)
                {
                    // New rows go right after the last data row, and the grid grows only when that
                    // row does not exist yet.
                    iRow = grid.Rows.Fixed + grid.AvailabilityDataRows;
                    if (iRow >= grid.Rows.Count) grid.Rows.Count = iRow + 1;
                }
                foreach (DataColumn dc in dtQuote.Columns)
                {
                    if (grid.Cols[dc.ColumnName] != null) grid[iRow, dc.ColumnName] = drQuote[dc] == DBNull.Value ? null : drQuote[dc];
                }
            }
            // An editable grid without fixed-row input gets back its blank trailing row.
            if (grid.AllowEditing && !grid.ShowFixedRowInput && grid.Rows.Count == grid.Rows.Fixed + grid.AvailabilityDataRows) grid.Rows.Count++;
            grid.ReferenceDataOperation = false;
            // AddDataTable gathers every quoted row across calls, using the schema of the first
            // quote table.
            if (AddDataTable == null) AddDataTable = dtQuote.Clone();
            foreach (DataRow dr in dtQuote.Rows) AddDataTable.ImportRow(dr);
        }
        #endregion

        #region 翻页
        /// <summary>
        /// 当前单据在QueryData中的行号,没有时为-1
        /// </summary>
        private int CurrentIndex()
        {
            // Returns -1 with no list or key, or when the key column is missing from the list.
            if (dtQueryData == null || dtQueryCondition == null || dtQueryCondition.Rows.Count == 0) return -1;
            string sName = dtQueryCondition.Rows[0]["Name"].ToString();
            string sValue = dtQueryCondition.Rows[0]["Value"].ToString();
            if (!dtQueryData.Columns.Contains(sName)) return -1;
            for (int i = 0; i < dtQueryData.Rows.Count; i++)
            {
                // Values compare as strings, so a key of 5 matches "5".
                if (dtQueryData.Rows[i][sName].ToString() == sValue) return i;
            }
            return -1;
        }

        /// <summary>
        /// QueryCondition指向QueryData的第i行
        /// </summary>
        private bool MoveTo(int i)
        {
            // An index outside the list changes nothing and returns false.
            if (dtQueryData == null || i < 0 || i >= dtQueryData.Rows.Count) return false;
            if (dtQueryCondition == null) dtQueryCondition = FrmList.NewQueryConditionTable();
            // A new condition uses QueryConditionObjectCode as its key name.
            if (dtQueryCondition.Rows.Count == 0) dtQueryCondition.Rows.Add(new object[] { QueryConditionObjectCode, string.Empty });
            string sName = dtQueryCondition.Rows[0]["Name"].ToString();
            if (!dtQueryData.Columns.Contains(sName)) return false;
            dtQueryCondition.Rows[0]["Value"] = dtQueryData.Rows[i][sName].ToString();
            return true;
        }

        /// <summary>
        /// 首张
        /// </summary>
        public bool HeadPage()
        {
            return MoveTo(0);
        }
        /// <summary>
        /// 上一张,已是第一张时返回false
        /// </summary>
        public bool TopPage()
        {
            int i = CurrentIndex();
            // Returns false on the first bill or when the current bill is not in the list.
            return i > 0 && MoveTo(i - 1);
        }
        /// <summary>
        /// 下一张,已是最后一张时返回false
        /// </summary>
        public bool DownPage()
        {
            int i = CurrentIndex();
            // On the last bill MoveTo(Count) is out of range, so this returns false.
            return i >= 0 && MoveTo(i + 1);
        }
        /// <summary>
        /// 末张
        /// </summary>
        public bool EndPage()
        {
            // An empty list gives MoveTo(-1), which returns false.
            return dtQueryData != null && MoveTo(dtQueryData.Rows.Count - 1);
        }
        #endregion
    }
}
