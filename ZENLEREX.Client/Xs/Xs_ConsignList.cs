/*
 * Lists sales consignment records in gridQuery1 and sends toolbar clicks, shortcut keys, clicks
 * and double-clicks to operations on the current row or on ticked rows. Query conditions come from
 * the Xs_ConsignQC dialog and are run through the inherited QueryOperation, so Refresh reuses the
 * last stored QueryCondition. Add, Copy and Browse each open an Xs_Consign form and hand it the
 * inherited BrowseRowQueryCondition and QueryReturnTable after UpdateBrowseRowQueryCondition has
 * run. Freight calculation collects the ID pairs of rows ticked in the Select column and sends
 * them to the web service together with conditions from Xs_ConsignFreightQC. Rights checked
 * through CommonFunction.Security control the buttons and, at load, which price columns are
 * visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 销售发货单列表
	/// </summary>
	public class Xs_ConsignList : ZENLEREX.Win.Frm.FrmList
    {
        /// <summary>
        /// Each named button's Tag equals its field name, and BaseSettoolBar_ButtonClick and
        /// SecurityOperation switch on that Tag text, so changing a Tag changes what the button
        /// does. The toolBarButtonN fields are separators with no Tag.
        /// </summary>
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton BrowseButton;
        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton ExecSButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton FreightButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        /// <summary>
        /// 设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public Xs_ConsignList()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}


		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
		    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_ConsignList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.ExecSButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.FreightButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Click += new System.EventHandler(this.gridQuery1_Click);
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.FreightButton,
            this.toolBarButton1,
            this.ExecSButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // ExecSButton
            // 
            this.ExecSButton.ImageIndex = 12;
            this.ExecSButton.Tag = "ExecSButton";
            this.ExecSButton.Text = "执行";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // FreightButton
            // 
            this.FreightButton.ImageIndex = 12;
            this.FreightButton.Tag = "FreightButton";
            this.FreightButton.Text = "运费";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Xs_ConsignList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ConsignMainID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Xs_ConsignList";
            this.Name = "Xs_ConsignList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Xs_Consign_ConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Xs_ConsignList_KeyDown);
            this.Load += new System.EventHandler(this.Xs_ConsignList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		
        #region 新增操作
        /// <summary>
        /// 新增操作
        /// </summary>
        private void AddRowOperation()
        {
            // This runs first, so whatever it sets in BrowseRowQueryCondition is in place before
            // the new form receives it.
            UpdateBrowseRowQueryCondition();

            // 新增分录
            Xs_Consign frm = new Xs_Consign();

            frm.QueryCondition = this.BrowseRowQueryCondition;

            frm.QueryData = QueryReturnTable;

            // Add passes state 0 without the Copy flag. Copy also passes 0 but sets Copy, while
            // Browse and double-click pass 2.
            frm.OperationState = 0;

            // Inside an MDI host the editor opens as a non-modal child and this method returns at
            // once. Without a host, ShowDialog blocks until the editor closes.
            if (this.MdiParent != null)
            {
                frm.MdiParent = this.MdiParent;

                frm.Show();
            }
            else
            {
                frm.ShowDialog();
            }
        }
        #endregion

        #region  浏览操作
        /// <summary>
        /// 销售物流合同浏览操作
        /// </summary>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // There is nothing to open when the grid holds only fixed rows or the cursor is on the
            // last fixed row. With one fixed row, for example, Row 0 is rejected.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed ||
                gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;

            // The key cell is the column named by BrowseQueryConditionColmnsCode (ConsignMainID).
            // A row whose key cell is null or holds 0 has no record to open, so it is ignored.
            if (this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null ||
                this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0") return;

            UpdateBrowseRowQueryCondition();

            // 编辑分录
            Xs_Consign frm = new Xs_Consign();

            frm.Copy = Copy;

            frm.QueryCondition = this.BrowseRowQueryCondition;

            frm.OperationState = OperationState;

            frm.QueryData = QueryReturnTable;

            if (this.MdiParent != null)
            {
                frm.MdiParent = this.MdiParent;

                frm.Show();
            }
            else
            {
                frm.ShowDialog();
            }
        }
        #endregion

        /// <summary>
        /// 计算运费操作
        /// </summary>
        private void FreightButtonOperation()
        {
            // The freight condition dialog is modal. The calculation goes ahead only if the dialog
            // leaves a non-null QueryCondition behind.
            Xs_ConsignFreightQC frm = new Xs_ConsignFreightQC();
            frm.ShowDialog();
            if (frm.QueryCondition != null)
            {
                // The table is copied because a DataTable can belong to only one DataSet. Adding
                // the dialog's own table to dataSetOperation would throw while it still belongs to
                // frm.QueryCondition.
                DataTable dataTableCondition = frm.QueryCondition.Tables["QueryCondition"].Copy();
                int iNumber = 0;
                // The first pass only counts rows whose Select cell reads "True", the text a bool
                // true produces. This lets an empty selection be reported before anything is
                // built.
                for (int i4 = this.gridQuery1.Rows.Fixed; i4 < this.gridQuery1.Rows.Count; i4++)
                {
                    if (this.gridQuery1[i4, "Select"] != null && this.gridQuery1[i4, "Select"].ToString().Trim() == "True")
                    {                        
                        iNumber = iNumber + 1;
                    }
                }
                if (iNumber == 0)
                {
                    MessageWindow.Show("请选择要运费计算的记录！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    #region 选择数据ID
                    DataTable dataTableSelect = new DataTable("SelectDataTable");
                    dataTableSelect.Columns.Add("ConsignMainID", typeof(Int32));
                    dataTableSelect.Columns.Add("ConsignSubID", typeof(Int32));
                    // The second pass keeps a ticked row only if both IDs are non-empty, so the
                    // table sent can be shorter than the count. With three ticked rows and one
                    // blank ConsignSubID, two rows are sent. Int32.Parse throws on ID text that is
                    // not numeric.
                    for (int i = this.gridQuery1.Rows.Fixed; i < this.gridQuery1.Rows.Count; i++)
                    {
                        if (this.gridQuery1[i, "ConsignMainID"] != null && this.gridQuery1[i, "ConsignMainID"].ToString() != "" && gridQuery1[i, "ConsignSubID"] != null && this.gridQuery1[i, "ConsignSubID"].ToString() != ""
                            && gridQuery1[i, "Select"] != null && this.gridQuery1[i, "Select"].ToString() == "True")
                        {
                            DataRow drSelect = dataTableSelect.NewRow();

                            drSelect["ConsignMainID"] = Int32.Parse(this.gridQuery1[i, "ConsignMainID"].ToString());
                            drSelect["ConsignSubID"] = Int32.Parse(this.gridQuery1[i, "ConsignSubID"].ToString());

                            dataTableSelect.Rows.Add(drSelect);
                        }
                    }
                    #endregion

                    // The set created under the code Xs_Consign_Freight carries the copied
                    // condition table and the selected ID pairs as extra tables.
                    AccessDataSet accessDataSet = new AccessDataSet();
                    DataSet dataSetOperation = accessDataSet.CreatInDataSet("Xs_Consign_Freight");

                    dataSetOperation.Tables.Add(dataTableCondition);
                    dataSetOperation.Tables.Add(dataTableSelect);

                    DataSet dataSetReturn = null;

                    // Execute reports success through its return value and fills dataSetReturn by
                    // reference. On failure, the first row of its Exception table supplies the
                    // message shown. The grid is not queried again afterwards.
                    if (StaticVariable.sZENLEREXWebService.Execute(dataSetOperation, ref dataSetReturn))
                    {
                        MessageWindow.Show("运费计算完成！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageWindow.Show(dataSetReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // dataSetReturn starts as null, so it is disposed only when Execute has set
                    // it.
                    if (dataSetReturn != null) { dataSetReturn.Dispose(); }
                }
            }
        }

        /// <summary>
        /// 查询条件输入
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            // True asks for new conditions through Xs_ConsignQC. False (Refresh) reruns with the
            // stored QueryCondition and does nothing until a first query has set one.
            if (bShowDialog)
            {
                // 查询条件
                Xs_ConsignQC frm = new Xs_ConsignQC();

                frm.ShowDialog();

                // 进行查询
                if (frm.QueryCondition != null)
                {
                    // The condition is stored on the form so that a later Refresh can reuse it.
                    this.QueryCondition = frm.QueryCondition;

                    if (this.QueryCondition != null) QueryOperation();
                }
            }
            else
            {
                if (this.QueryCondition != null) QueryOperation();
            }
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void Xs_ConsignList_Load(object sender, EventArgs e)
        {
            //加载时是否能看到运费单价、运费含税单价、含税金额、价外费金额、总金额
            bool bSecurity = false;
            // Price columns are adjusted only when FreightPrice exists in the grid layout. The
            // other five are then addressed without null checks, so they must exist alongside it.
            if (gridQuery1.Cols["FreightPrice"] != null)
            {
                bSecurity = CommonFunction.Security("Xs_ConsignInput_FreightPrice", false);
                if (!bSecurity)
                {
                    gridQuery1.Cols["FreightPrice"].Visible = false;
                    gridQuery1.Cols["TaxUnitPrice"].Visible = false;
                    gridQuery1.Cols["RecWholeMoney"].Visible = false;
                    gridQuery1.Cols["PriceStandard"].Visible = false;
                    gridQuery1.Cols["OverstepMoney"].Visible = false;
                    gridQuery1.Cols["WholeMoney"].Visible = false;
                }
                else
                {
                    gridQuery1.Cols["FreightPrice"].Visible = true;
                    gridQuery1.Cols["TaxUnitPrice"].Visible = true;
                    gridQuery1.Cols["RecWholeMoney"].Visible = true;
                    gridQuery1.Cols["PriceStandard"].Visible = true;
                    gridQuery1.Cols["OverstepMoney"].Visible = true;
                    gridQuery1.Cols["WholeMoney"].Visible = true;
                }
            }
            
            //加载时是否能看到价外费标准，判断标准是否超范围
            bSecurity = CommonFunction.Security("Xs_ConsignInput_PriceStandard", false);
            // This second check runs after the first and overrides PriceStandard and
            // OverstepMoney. With the freight-price right but without the price-standard right,
            // four columns stay visible and these two are hidden.
            if (!bSecurity)
            {
                if (gridQuery1.Cols["PriceStandard"] != null)
                    gridQuery1.Cols["PriceStandard"].Visible = false;

                if (gridQuery1.Cols["OverstepMoney"] != null)
                    gridQuery1.Cols["OverstepMoney"].Visible = false;
            }
            else
            {
                if (gridQuery1.Cols["PriceStandard"] != null)
                    gridQuery1.Cols["PriceStandard"].Visible = true;

                if (gridQuery1.Cols["OverstepMoney"] != null)
                    gridQuery1.Cols["OverstepMoney"].Visible = true;
            }
        }
        #region 窗体操作
        /// <summary>
        /// 数据录入网格列表双击选择数据返回
        /// </summary>
        private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
        {
            BrowseRowOperation(2, false);
        }

        /// <summary>
        /// 窗体列表按钮操作;
        /// </summary>
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separators have no Tag, so clicks on them end here.
            if (e.Button.Tag == null) return;

            // Every tagged button passes through SecurityOperation, and a denied right stops the
            // action before dispatch.
            if (!SecurityOperation(sender, e.Button.Tag.ToString())) return;
            switch (e.Button.Tag.ToString())
            {
                case "CopyButton":
                    BrowseRowOperation(0, true);
                    break;
                case "AddButton":
                    AddRowOperation();
                    break;
                case "BrowseButton":
                    BrowseRowOperation(2, false);
                    break;
                case "RefreshButton":
                    // Refresh reruns the last query without showing the condition dialog.
                    QueryButtonOperation(false);
                    break;
                case "ExecSButton":
                    ExecSButtonOperation();
                    break;
                case "SysHelpButton":
                    // Help is raised by sending the F1 key rather than by calling a help routine.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "FreightButton":
                    FreightButtonOperation();
                    break;
                //搜索
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 窗体按钮键值操作
        /// </summary>
        private void Xs_ConsignList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Shortcuts repeat toolbar actions after checking a button's Enabled state. F5 and
            // Ctrl+C also call SecurityOperation. Ctrl+F is gated by BrowseButton's Enabled state
            // and calls no check, which matches SecurityOperation's default result for
            // QueryButton.
            switch (e.KeyCode)
            {
                case Keys.F5:
                    if (this.AddButton.Enabled == true)
                    {
                        if (!SecurityOperation(sender, this.AddButton.Tag.ToString())) return;

                        AddRowOperation();
                    }
                    break;
                case Keys.F:
                    // ModifierKeys reads the modifier keys held at that moment, so a plain F or C
                    // falls through without action.
                    if ((ModifierKeys & Keys.Control) == Keys.Control)//CTRL+F
                    {
                        if (this.BrowseButton.Enabled == true)
                            QueryButtonOperation(true);
                    }
                    break;
                case Keys.C:
                    if ((ModifierKeys & Keys.Control) == Keys.Control)//CTRL+C
                    {
                        if (this.CopyButton.Enabled == true)
                        {
                            if (!SecurityOperation(sender, this.CopyButton.Tag.ToString())) return;
                            BrowseRowOperation(0, true);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 工具条按钮权限控制
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="KeyString">键值</param>
        /// <returns></returns>
        private bool SecurityOperation(Object sender, string KeyString)
        {
            // An empty key is allowed. Copy and Add share the edit right, and any tag not listed,
            // such as QueryButton or ExitButton, is always allowed.
            if (KeyString == "") return true;

            switch (KeyString)
            {
                case "CopyButton":
                case "AddButton":
                    {
                        return CommonFunction.Security("Xs_ConsignInput_Edit");
                    }
                case "FreightButton":
                    {
                        return CommonFunction.Security("Xs_ConsignInput_Freight");
                    }
                case "BrowseButton":
                    {
                        return CommonFunction.Security("Xs_ConsignInput_Browse");
                    }
                default:
                    return true;
            }

        }
        /// <summary>
        /// 执行情况操作
        /// </summary>
        private void ExecSButtonOperation()
        {
            // These are the same guards as in BrowseRowOperation: no data rows, the cursor on the
            // fixed row, or a null or 0 key cell end the operation silently.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed ||
                gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;

            if (this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null ||
                this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0") return;


            // 执行情况浏览
            if (gridQuery1.Row > gridQuery1.Rows.Fixed - 1)
            {
                // The new list receives the key column name and the current row's ConsignMainID,
                // CusName, ConsignCode and ForeignCurrName. Each cell is read with ToString, so
                // none of them may be null. The list opens non-modally.
                Xs_ConsignExeSList frm = new Xs_ConsignExeSList();
                frm.ConditionCode = this.BrowseQueryConditionColmnsCode;
                frm.ConditionName = this.gridQuery1[this.gridQuery1.Row, "ConsignMainID"].ToString().Trim();
                frm.CusName = this.gridQuery1[this.gridQuery1.Row, "CusName"].ToString().Trim();
                frm.ConsignCode = this.gridQuery1[this.gridQuery1.Row, "ConsignCode"].ToString().Trim();
                frm.ForeignCurrName = gridQuery1[this.gridQuery1.Row, "ForeignCurrName"].ToString().Trim();
                frm.LabTitle = "销售发货单列表_执行情况";

                frm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        /// <summary>
        /// 点击Select选中数据
        /// </summary>
        private void gridQuery1_Click(object sender, EventArgs e)
        {             
            // A click toggles the Select tick that FreightButtonOperation counts, but only on a
            // data row whose key is non-null and non-zero.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed ||
                gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;

            if (this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null ||
                this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0") return;
            // Column 0 is never toggled.
            if (this.gridQuery1.Col < 1) return;

            if (this.gridQuery1.Cols[this.gridQuery1.Col].Name == "Select")
            {
                // The test ignores case and treats null or any other text as unticked, so the
                // first click sets true. The stored bool reads "True", which matches the freight
                // count.
                if (this.gridQuery1[this.gridQuery1.Row, "Select"] != null && this.gridQuery1[this.gridQuery1.Row, "Select"].ToString().ToUpper() == "TRUE")
                {
                    this.gridQuery1[this.gridQuery1.Row, "Select"] = false; 
                }
                else
                {
                    this.gridQuery1[this.gridQuery1.Row, "Select"] = true;  
                }
            }
        }
	}
}
