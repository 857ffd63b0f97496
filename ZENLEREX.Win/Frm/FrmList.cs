using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 列表的公共部分:工具栏、标题栏(查询条件和记录数)和查询表格gridQuery1。
    /// 查询结果QueryReturnTable传给明细窗体,明细窗体修改或增加其中的行后表格随之更新
    /// </summary>
    public class FrmListBase : FrmBase
    {
        public System.Windows.Forms.ToolBar toolBarBase;
        public System.Windows.Forms.ImageList imageListBase;
        public ZENLEREX.Win.UserControl.GridQuery gridQuery1;
        public System.Windows.Forms.Panel TitleBar;
        /// <summary>
        /// 当前行的浏览条件(Name,Value),传给明细窗体作为其QueryCondition
        /// </summary>
        public System.Data.DataTable BrowseRowQueryCondition;

        private string sInputControlsStylesCode = string.Empty;
        private DataTable dtQueryReturnTable = null;
        private DataSet dsQueryReturnAllInfo = null;

        public FrmListBase()
        {
            toolBarBase = NewToolBar();
            imageListBase = new ImageList();
            toolBarBase.ImageList = imageListBase;
            gridQuery1 = new GridQuery();
            gridQuery1.Name = "gridQuery1";
            gridQuery1.Dock = DockStyle.Fill;
            TitleBar = NewTitleBar();
            BrowseRowQueryCondition = NewQueryConditionTable();
            Controls.Add(gridQuery1);
            Controls.Add(TitleBar);
            Controls.Add(toolBarBase);
        }

        private bool bShown = false;

        /// <summary>
        /// 显示时即激活一次(如Windows,窗体在Show之中激活):打开者在Show之后立即读取激活时的结果
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (!value || bShown || Modal) return;
            bShown = true;
            OnActivated(EventArgs.Empty);
        }

        #region 公共部分
        /// <summary>
        /// 工具栏
        /// </summary>
        public static ToolBar NewToolBar()
        {
            ToolBar tb = new ToolBar();
            tb.Name = "toolBarBase";
            tb.Appearance = ToolBarAppearance.Flat;
            tb.TextAlign = ToolBarTextAlign.Right;
            tb.ShowToolTips = true;
            tb.Dock = DockStyle.Top;
            return tb;
        }

        /// <summary>
        /// 标题栏:QueryCondition显示查询条件,BillCount显示记录数
        /// </summary>
        public static Panel NewTitleBar()
        {
            Panel p = new Panel();
            p.Name = "TitleBar";
            p.Dock = DockStyle.Top;
            p.Height = 26;
            Label lbCount = new Label();
            lbCount.Name = "BillCount";
            lbCount.Dock = DockStyle.Right;
            lbCount.Width = 120;
            lbCount.TextAlign = ContentAlignment.MiddleRight;
            Label lbCondition = new Label();
            lbCondition.Name = "QueryCondition";
            lbCondition.Dock = DockStyle.Fill;
            lbCondition.TextAlign = ContentAlignment.MiddleLeft;
            p.Controls.Add(lbCondition);
            p.Controls.Add(lbCount);
            return p;
        }

        /// <summary>
        /// 条件表QueryCondition(Name,Value)
        /// </summary>
        public static DataTable NewQueryConditionTable()
        {
            DataTable dt = new DataTable("QueryCondition");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            return dt;
        }

        /// <summary>
        /// 服务器查询:操作编码加上条件表的副本
        /// </summary>
        public static bool Execute(string sObjectCode, DataTable[] dtCondition, out DataSet dsReturn)
        {
            DataSet dsIn = new AccessDataSet().CreatInDataSet(sObjectCode);
            foreach (DataTable dt in dtCondition)
            {
                if (dt != null) dsIn.Tables.Add(dt.Copy());
            }
            dsReturn = null;
            bool bReturn = StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsReturn);
            dsIn.Dispose();
            return bReturn;
        }

        /// <summary>
        /// 显示应答中的错误信息
        /// </summary>
        public static void ShowException(DataSet dsReturn)
        {
            if (dsReturn != null && dsReturn.Tables["Exception"] != null)
                MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 外观编码:定义查询表格的列
        /// </summary>
        public string InputControlsStylesCode
        {
            get { return sInputControlsStylesCode; }
            set
            {
                sInputControlsStylesCode = value;
                BuildStyles(value, this);
            }
        }
        public string ServerQueryOperationObjectCode = string.Empty;
        public string ServerDelOperationObjectCode = string.Empty;
        /// <summary>
        /// 应答中显示在表格中的表
        /// </summary>
        public string QueryReturnTableName = "ReturnTable";
        /// <summary>
        /// 浏览条件的键列和第二键列
        /// </summary>
        public string BrowseQueryConditionColmnsCode = string.Empty;
        public string BrowseQueryConditionComColmnsCode = string.Empty;
        /// <summary>
        /// 打开时不显示查询对话框
        /// </summary>
        public bool ShowFormQuery = false;
        /// <summary>
        /// 第一次激活之前为true
        /// </summary>
        public bool IsFirstLoad = true;
        /// <summary>
        /// 最近一次查询的结果
        /// </summary>
        public DataTable QueryReturnTable
        {
            get { return dtQueryReturnTable; }
            set
            {
                dtQueryReturnTable = value;
                if (value == null) return;
                value.RowChanged += new DataRowChangeEventHandler(QueryReturnTable_RowChanged);
                value.RowDeleting += new DataRowChangeEventHandler(QueryReturnTable_RowDeleting);
            }
        }
        /// <summary>
        /// 最近一次查询的整个应答
        /// </summary>
        public DataSet QueryReturnAllInfo
        {
            get { return dsQueryReturnAllInfo; }
        }
        /// <summary>
        /// 显示查询结果
        /// </summary>
        protected void ShowQueryReturn(DataSet dsReturn)
        {
            dsQueryReturnAllInfo = dsReturn;
            QueryReturnTable = dsReturn.Tables[QueryReturnTableName];
            gridQuery1.DataInitialize(QueryReturnTable);
            ShowRowCount();
        }
        #endregion

        #region 操作
        /// <summary>
        /// 按表格当前行更新浏览条件
        /// </summary>
        public void UpdateBrowseRowQueryCondition()
        {
            new CommonProcess().UpdateListBrowseRowQueryCondition(gridQuery1, BrowseRowQueryCondition, BrowseQueryConditionColmnsCode, BrowseQueryConditionComColmnsCode);
        }

        /// <summary>
        /// 确认后删除当前行
        /// </summary>
        public void DeleteOperation()
        {
            if (gridQuery1.Row < gridQuery1.Rows.Fixed) return;
            if (MessageWindow.Show("是否删除当前记录？", StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            UpdateBrowseRowQueryCondition();
            DataSet dsReturn;
            if (Execute(ServerDelOperationObjectCode, new DataTable[] { BrowseRowQueryCondition }, out dsReturn))
            {
                // 从结果中删去该行,表格随之删去(见QueryReturnTable_RowDeleting);结果中没有时直接删去表格行
                int iRows = gridQuery1.Rows.Count;
                string sKey = BrowseRowQueryCondition.Rows.Count > 0 ? BrowseRowQueryCondition.Rows[0]["Value"].ToString() : null;
                if (dtQueryReturnTable != null && sKey != null && dtQueryReturnTable.Columns.Contains(BrowseQueryConditionColmnsCode))
                {
                    foreach (DataRow dr in dtQueryReturnTable.Select())
                    {
                        if (dr[BrowseQueryConditionColmnsCode].ToString() == sKey) dtQueryReturnTable.Rows.Remove(dr);
                    }
                }
                if (gridQuery1.Rows.Count == iRows) gridQuery1.Rows.Remove(gridQuery1.Row);
                ShowRowCount();
            }
            else
                ShowException(dsReturn);
        }

        private void ShowRowCount()
        {
            Control c = CommonFunction.FindControl(TitleBar, "BillCount");
            if (c != null) c.Text = "共" + (gridQuery1.Rows.Count - gridQuery1.Rows.Fixed).ToString() + "条";
        }

        /// <summary>
        /// 明细窗体修改、增加或删除了结果中的行:更新、增加或删除表格行
        /// </summary>
        private void QueryReturnTable_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            string sKey = BrowseQueryConditionColmnsCode;
            if (sKey == string.Empty || !e.Row.Table.Columns.Contains(sKey) || gridQuery1.Cols[sKey] == null) return;
            int iRow = gridQuery1.FindRow(e.Row[sKey].ToString(), gridQuery1.Rows.Fixed, gridQuery1.Cols[sKey].Index, false);
            if (iRow < 0) return;
            gridQuery1.Rows.Remove(iRow);
            ShowRowCount();
        }

        private void QueryReturnTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Change)
            {
                // 明细窗体正使用BrowseRowQueryCondition,这里只用键列名另建条件
                DataTable dtKey = NewQueryConditionTable();
                dtKey.Rows.Add(new object[] { BrowseQueryConditionColmnsCode, string.Empty });
                new CommonProcess().UpdateQueryGridRow(gridQuery1, dtKey, e);
            }
            else if (e.Action == DataRowAction.Add)
            {
                int iRow = gridQuery1.Rows.Count;
                gridQuery1.Rows.Count = iRow + 1;
                foreach (DataColumn dc in e.Row.Table.Columns)
                {
                    if (gridQuery1.Cols[dc.ColumnName] != null) gridQuery1[iRow, dc.ColumnName] = e.Row[dc] == DBNull.Value ? null : e.Row[dc];
                }
                ShowRowCount();
            }
        }
        #endregion
    }

    /// <summary>
    /// 单据列表:QueryOperation按条件对话框返回的QueryCondition查询,结果显示在gridQuery1
    /// </summary>
    public class FrmList : FrmListBase
    {
        private DataSet dsQueryCondition = null;

        /// <summary>
        /// 查询条件,没有查询过时为null
        /// </summary>
        public DataSet QueryCondition
        {
            get { return dsQueryCondition; }
            set { dsQueryCondition = value; }
        }

        /// <summary>
        /// 按QueryCondition中的各表查询,结果显示在表格
        /// </summary>
        public void QueryOperation()
        {
            DataTable[] dtCondition = new DataTable[dsQueryCondition == null ? 0 : dsQueryCondition.Tables.Count];
            if (dsQueryCondition != null) dsQueryCondition.Tables.CopyTo(dtCondition, 0);
            DataSet dsReturn;
            if (Execute(ServerQueryOperationObjectCode, dtCondition, out dsReturn))
                ShowQueryReturn(dsReturn);
            else
                ShowException(dsReturn);
        }
    }
}
