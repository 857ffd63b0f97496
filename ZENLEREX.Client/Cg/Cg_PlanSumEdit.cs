/*
 * Grid editor for one purchase plan summary, identified by sPlanSumMainID, that lets permitted
 * operators enter deduction quantities and send the whole grid back to the server. On load it
 * fixes the server object codes and the style code, empties the grid, sets editing rights from the
 * security check, and then queries the rows for the summary ID. The toolbar routes each click by
 * the button's Tag string to print, save, help, exit or deduct actions. Deduct and Save alternate:
 * Deduct unlocks the DetainQuan column and enables Save, and a successful save locks the column
 * again and re-enables Deduct.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_PlanSumEdit
	/// </summary>
    public class Cg_PlanSumEdit : FrmBaseInput
    {
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.ToolBar toolBarBase;
        private System.Windows.Forms.ToolBarButton PrintSetButton;
        private System.Windows.Forms.ToolBarButton PrintButton;
        private System.Windows.Forms.ToolBarButton PrintViewButton;
        private System.Windows.Forms.ToolBarButton toolBarButton;
        public System.Windows.Forms.ImageList imageListBase;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton DetainButton;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ID of the summary to show; the caller must set it before the form loads, because the
        /// load-time query sends it as the PlanSumMainID condition. If it is left empty, the query
        /// is sent with an empty value.
        /// </summary>
        public string sPlanSumMainID = "";

        /// <summary>
        /// Backing fields for the designer-visible properties below; Cg_PlanSumEdit_Load overwrites
        /// all of them except the two Text values, so values a caller sets before load do not
        /// survive.
        /// </summary>
        string _InputControlsStylesCode = string.Empty;
        string _QueryConditionCode = string.Empty;
        string _QueryConditionName = string.Empty;
        string _QueryConditionCodeText = string.Empty;
        string _QueryConditionNameText = string.Empty;
        string _ServerQueryOperationObjectCode = string.Empty;
        string _ServerInsertOperationObjectCode = string.Empty;
        string _ServerUpdateOperationObjectCode = string.Empty;
        string _ServerDelOperationObjectCode = string.Empty;
        string _OperationColumnID = string.Empty;
        public Cg_PlanSumEdit()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Designer generated code

        /// <summary>
        /// Each toolbar button's Tag string is what toolBarBase_ButtonClick switches on, so a
        /// changed Tag leaves that button doing nothing; separators have no Tag and are ignored.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_PlanSumEdit));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBarBase = new System.Windows.Forms.ToolBar();
            this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
            this.PrintButton = new System.Windows.Forms.ToolBarButton();
            this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.imageListBase = new System.Windows.Forms.ImageList(this.components);
            this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
            this.DetainButton = new System.Windows.Forms.ToolBarButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.toolBarBase);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(656, 42);
            this.panel1.TabIndex = 13;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PrintSetButton,
            this.PrintButton,
            this.PrintViewButton,
            this.toolBarButton,
            this.DetainButton,
            this.SaveButton,
            this.toolBarButton4,
            this.RefreshButton,
            this.toolBarButton5,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
            this.toolBarBase.Divider = false;
            this.toolBarBase.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarBase.DropDownArrows = true;
            this.toolBarBase.ImageList = this.imageListBase;
            this.toolBarBase.Location = new System.Drawing.Point(10, 1);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.ShowToolTips = true;
            this.toolBarBase.Size = new System.Drawing.Size(657, 43);
            this.toolBarBase.TabIndex = 13;
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // PrintSetButton
            // 
            this.PrintSetButton.ImageIndex = 1;
            this.PrintSetButton.Tag = "PrintSetButton";
            this.PrintSetButton.Text = "设置";
            this.PrintSetButton.ToolTipText = "打印设置";
            // 
            // PrintButton
            // 
            this.PrintButton.ImageIndex = 0;
            this.PrintButton.Tag = "PrintButton";
            this.PrintButton.Text = "打印";
            this.PrintButton.ToolTipText = "打印当前表格内容(Ctrl+P)";
            // 
            // PrintViewButton
            // 
            this.PrintViewButton.ImageIndex = 2;
            this.PrintViewButton.Tag = "PrintViewButton";
            this.PrintViewButton.Text = "预览";
            this.PrintViewButton.ToolTipText = "打印预览";
            // 
            // toolBarButton
            // 
            this.toolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SaveButton
            // 
            this.SaveButton.ImageIndex = 14;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.Visible = false;
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton5.Visible = false;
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
            // imageListBase
            // 
            this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
            // 
            // gridInputAddRow
            // 
            this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridInputAddRow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
            this.gridInputAddRow.Colmns = null;
            this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
            this.gridInputAddRow.CopyOperation = false;
            this.gridInputAddRow.DataRows = 8;
            this.gridInputAddRow.DataTableName = "";
            this.gridInputAddRow.FixedRowHeigth = 21;
            this.gridInputAddRow.GridDataSource = null;
            this.gridInputAddRow.GridStylesCode = "";
            this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridInputAddRow.Location = new System.Drawing.Point(8, 72);
            this.gridInputAddRow.Name = "gridInputAddRow";
            this.gridInputAddRow.OperationState = 0;
            this.gridInputAddRow.Print = false;
            this.gridInputAddRow.ReferenceDataOperation = false;
            this.gridInputAddRow.Resume = true;
            this.gridInputAddRow.ReturnData = true;
            this.gridInputAddRow.RowHeigth = 21;
            this.gridInputAddRow.Rows.Count = 9;
            this.gridInputAddRow.Rows.DefaultSize = 18;
            this.gridInputAddRow.SelectColumnName = "";
            this.gridInputAddRow.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridInputAddRow.ShowDelete = false;
            this.gridInputAddRow.ShowErrMessage = false;
            this.gridInputAddRow.ShowFixedRowInput = false;
            this.gridInputAddRow.ShowInsert = false;
            this.gridInputAddRow.ShowSelectColumn = false;
            this.gridInputAddRow.ShowSumGrid = false;
            this.gridInputAddRow.Size = new System.Drawing.Size(657, 336);
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            // 
            // DetainButton
            // 
            this.DetainButton.ImageIndex = 13;
            this.DetainButton.Tag = "DetainButton";
            this.DetainButton.Text = "扣减";
            // 
            // Cg_PlanSumEdit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.gridInputAddRow);
            this.Controls.Add(this.panel1);
            this.Name = "Cg_PlanSumEdit";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Cg_PlanSumEdit_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        [CategoryAttribute("新增"), Description("控件组外观编码")]
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
        }
        [CategoryAttribute("新增"), Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
        public string OperationColumnID
        {
            get { return _OperationColumnID; }
            set { _OperationColumnID = value; }
        }
        [CategoryAttribute("新增"), Description("查询条件代码")]
        public string QueryConditionCode
        {
            get { return _QueryConditionCode; }
            set { _QueryConditionCode = value; }
        }
        [CategoryAttribute("新增"), Description("查询条件名称")]
        public string QueryConditionName
        {
            get { return _QueryConditionName; }
            set { _QueryConditionName = value; }
        }
        [CategoryAttribute("新增"), Description("查询条件代码内容")]
        public string QueryConditionCodeText
        {
            get { return _QueryConditionCodeText; }
            set { _QueryConditionCodeText = value; }
        }
        [CategoryAttribute("新增"), Description("查询条件名称内容")]
        public string QueryConditionNameText
        {
            get { return _QueryConditionNameText; }
            set { _QueryConditionNameText = value; }
        }
        [CategoryAttribute("新增"), Description("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }
        [CategoryAttribute("新增"), Description("Server端进行插入操作的对象代码")]
        public string ServerInsertOperationObjectCode
        {
            get { return _ServerInsertOperationObjectCode; }
            set { _ServerInsertOperationObjectCode = value; }
        }
        [CategoryAttribute("新增"), Description("Server端进行修改操作的对象代码")]
        public string ServerUpdateOperationObjectCode
        {
            get { return _ServerUpdateOperationObjectCode; }
            set { _ServerUpdateOperationObjectCode = value; }
        }
        [CategoryAttribute("新增"), Description("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode
        {
            get { return _ServerDelOperationObjectCode; }
            set { _ServerDelOperationObjectCode = value; }
        }

        private void Cg_PlanSumEdit_Load(object sender, System.EventArgs e)
        {
            QueryConditionCode = "";
            QueryConditionName = "";
            OperationColumnID = "";
            ServerQueryOperationObjectCode = "Cg_PlanSumEdit_QueryAll";
            ServerInsertOperationObjectCode = "Cg_PlanSumEdit_Update";
            ServerUpdateOperationObjectCode = "";
            ServerDelOperationObjectCode = "";
            InputControlsStylesCode = "Cg_PlanSumEdit";
            // The style code "Cg_PlanSumEdit" drives the base form's input initialization, and the
            // same code is used later for print setup, preview and printing.
            CommonlyInputInitialize(InputControlsStylesCode, 0);
            // Drops every data row and leaves only the fixed rows, so nothing shows until the
            // query result is bound.
            gridInputAddRow.Rows.Count = gridInputAddRow.Rows.Fixed;
            // Operators without the deduction permission get a read-only grid and a disabled
            // Deduct button; because only Deduct enables Save, they can never save.
            if (SecurityOperation() == false)
            {
                gridInputAddRow.AllowEditing = false;
                DetainButton.Enabled = false;
            }
            else
            {
                gridInputAddRow.AllowEditing = true;
                DetainButton.Enabled = true;
            }
            SaveButton.Enabled = false;
            gridInputAddRow.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            QueryOperation();
        }
        public void QueryOperation()
        {
            // The request pairs the query object code with a QueryCondition table of Name/Value
            // rows holding the single condition PlanSumMainID = sPlanSumMainID.
            DataSet dsIn = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);
            DataTable dtQuery = new DataTable("QueryCondition");
            dtQuery.Columns.Add("Name");
            dtQuery.Columns.Add("Value");
            DataRow dr = dtQuery.NewRow();
            dr["Name"] = "PlanSumMainID";
            dr["Value"] = sPlanSumMainID;
            dtQuery.Rows.Add(dr);
            dsIn.Tables.Add(dtQuery);
            DataSet dsOut = new DataSet();
            //如果返回的行集不为空则行集添加到列表
            if (StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsOut))
                gridInputAddRow.GridDataSource = dsOut.Tables["BaseSetDataTable"];
            else
                MessageWindow.Show(dsOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);


        }
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separators carry no Tag, so clicks on them end here.
            if (e.Button.Tag == null)
                return;
            switch (e.Button.Tag.ToString())
            {
                case "PrintSetButton":
                    PrintSetButtonOperation();
                    break;
                case "PrintViewButton":
                    PrintViewButtonOperation();
                    break;
                case "PrintButton":
                    PrintButtonOperation();
                    break;
                case "SaveButton":
                    SaveButtonOperation();
                    break;
                case "SysHelpButton":
                    // Raises an F1 key press through SendKeys rather than calling help directly,
                    // so whatever handles F1 for the active window responds.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    gridInputAddRow.Row = 0;
                    this.Close();
                    break;
                case "DetainButton":
                    // Only the DetainQuan column becomes editable, and Deduct stays disabled until
                    // a save succeeds, so it cannot be triggered again in the middle of an edit.
                    gridInputAddRow.Cols["DetainQuan"].AllowEditing = true;
                    DetainButton.Enabled = false;
                    SaveButton.Enabled = true;
                    break;
            }
        }
        private void SaveButtonOperation()
        {
            // Rows.Count equal to Rows.Fixed means the grid holds only fixed rows and no data.
            if (gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed)
                MessageWindow.Show("数据行不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                gridInputAddRow.Select(0, -1);//失去焦点;
                // An invalid grid returns here with Save still enabled, so the operator can
                // correct the values and retry.
                if (!gridInputAddRow.DataValidity())
                    return;
                DataSet dsIn = new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);
                // The first data row's table is copied and renamed BaseSetDataTable, matching the
                // table name the query reply uses, and each later data row is imported into it.
                // For example, with Fixed = 1 and Count = 4, row 1 gives the copy and rows 2 and 3
                // are imported, so three rows are sent.
                DataTable gridDataTable = gridInputAddRow.GetGridRowData(gridInputAddRow.Rows.Fixed).Copy();
                gridDataTable.TableName = "BaseSetDataTable";
                for (int i = gridInputAddRow.Rows.Fixed + 1; i < gridInputAddRow.Rows.Count; i++)
                    gridDataTable.ImportRow(gridInputAddRow.GetGridRowData(i).Rows[0]);
                dsIn.Tables.Add(gridDataTable);
                DataSet dsOut = new DataSet();
                // On failure Save stays enabled and the column stays editable, so the same edits
                // can be sent again.
                if (StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsOut))
                {
                    MessageWindow.Show("保存成功！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    gridInputAddRow.Cols["DetainQuan"].AllowEditing = false;
                    DetainButton.Enabled = true;
                    SaveButton.Enabled = false;
                }
                else
                    MessageWindow.Show(dsOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        private void PrintSetButtonOperation()
        {
            PrintSetupOperation(InputControlsStylesCode);

        }
        private void PrintViewButtonOperation()
        {
            // Looks the grid up by the name string "gridInputAddRow" and passes it, with the
            // form's style code, as the object to print.
            Control c = CommonFunction.FindControl(this, "gridInputAddRow");//打印对象
            PrintViewOperation(InputControlsStylesCode, c);
        }
        private void PrintButtonOperation()
        {
            Control c = CommonFunction.FindControl(this, "gridInputAddRow");//打印对象
            PrintOperation(InputControlsStylesCode, c);
        }
        private bool SecurityOperation()
        {
            //操作员对该功能是否有权限
            const string SecurityCode = "PP_MRPHandle_Detain";
            // The result decides at load whether the grid and the Deduct button are enabled for
            // this operator.
            return CommonFunction.Security(SecurityCode, false);
        }
    }
}
