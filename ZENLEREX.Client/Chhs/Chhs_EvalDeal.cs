/*
 * A WinForms input form that fetches rows from a server query object into a grid, lets the user
 * tick rows, and sends the grid back to a server update object. On the first activation it opens a
 * query-condition dialog. The two tables that dialog returns are kept in fields and reused,
 * without the dialog, when refreshing after a save. Toolbar clicks are dispatched by each button's
 * Tag string. A permission check at load turns off grid editing and the delete and save buttons
 * when it fails.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;


namespace ZENLEREX.Client.Chhs
{
	public class Chhs_EvalDeal : FrmBaseInput
	{		
		#region 自动增加的内容
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.Panel panel2;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		/// <summary>
		/// Stays 0 until a query dialog has been opened; Chhs_EvalDeal_Activated reads it so the
		/// dialog opens automatically only once.
		/// </summary>
		private int iShowFlag;
		/// <summary>
		/// Copy of the dialog's "QueryCondition" table from the last accepted query; refresh
		/// queries resend it, and SaveOperation adds it to the update request.
		/// </summary>
		private System.Data.DataTable dtQueryCondition;
		#endregion
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.ToolBar toolBarBase;
        private System.Windows.Forms.ToolBarButton PrintSetButton;
        private System.Windows.Forms.ToolBarButton PrintButton;
        private System.Windows.Forms.ToolBarButton PrintViewButton;
        private System.Windows.Forms.ToolBarButton toolBarButton;
        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton AllSelectButton;
        private System.Windows.Forms.ToolBarButton AllCancelButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        /// <summary>
        /// Copy of the dialog's "Table1" table, resent alongside dtQueryCondition on refresh
        /// queries.
        /// </summary>
        private System.Data.DataTable dtTable;        
        private System.ComponentModel.IContainer components = null;
		#region 自动增加的内容
		private string _InputControlsStylesCode = string.Empty;
		private string _QueryConditionCode = string.Empty;
		private string _QueryConditionName = string.Empty;
		private string _QueryConditionCodeText = string.Empty;
		private string _QueryConditionNameText = string.Empty;
		private string _ServerQueryOperationObjectCode = string.Empty;
		private string _ServerInsertOperationObjectCode = string.Empty;
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _ServerDelOperationObjectCode = string.Empty;
		private string _OperationColumnID = string.Empty;

		#endregion 自动增加的内容

		public Chhs_EvalDeal()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Chhs_EvalDeal));
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.AllSelectButton = new System.Windows.Forms.ToolBarButton();
			this.AllCancelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListBase
			// 
			this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 42);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 387);
			this.panel2.TabIndex = 17;
			// 
			// gridInputAddRow
			// 
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
			this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			this.gridInputAddRow.Colmns = null;
			this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			this.gridInputAddRow.CopyOperation = false;
			this.gridInputAddRow.DataRows = 8;
			this.gridInputAddRow.DataTableName = "";
			this.gridInputAddRow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInputAddRow.FixedRowHeigth = 21;
			this.gridInputAddRow.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridInputAddRow.GridDataSource = null;
			this.gridInputAddRow.GridStylesCode = "";
			this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInputAddRow.Location = new System.Drawing.Point(0, 0);
			this.gridInputAddRow.Name = "gridInputAddRow";
			this.gridInputAddRow.OperationState = 0;
			this.gridInputAddRow.Print = false;
			this.gridInputAddRow.ReferenceDataOperation = false;
			this.gridInputAddRow.Resume = false;
			this.gridInputAddRow.ReturnData = true;
			this.gridInputAddRow.RowHeigth = 21;
			this.gridInputAddRow.Rows.Count = 9;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = true;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Size = new System.Drawing.Size(656, 387);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFr" +
				"ozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDa" +
				"rkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:" +
				"ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor" +
				":White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackCo" +
				"lor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;Fore" +
				"Color:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(656, 42);
			this.panel1.TabIndex = 18;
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
																							this.QueryButton,
																							this.DelButton,
																							this.toolBarButton2,
																							this.SaveButton,
																							this.toolBarButton1,
																							this.AllSelectButton,
																							this.AllCancelButton,
																							this.toolBarButton3,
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
			this.PrintButton.ToolTipText = "打印当前表格内容";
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
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 9;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "录入查询条件";
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			this.DelButton.Visible = false;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 11;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "暂估";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// AllSelectButton
			// 
			this.AllSelectButton.ImageIndex = 13;
			this.AllSelectButton.Tag = "AllSelectButton";
			this.AllSelectButton.Text = "全选";
			// 
			// AllCancelButton
			// 
			this.AllCancelButton.ImageIndex = 14;
			this.AllCancelButton.Tag = "AllCancelButton";
			this.AllCancelButton.Text = "全消";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 7;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 8;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// Chhs_EvalDeal
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "Chhs_EvalDeal";
			this.StateExplain = false;
			this.Activated += new System.EventHandler(this.Chhs_EvalDeal_Activated);
			this.Load += new System.EventHandler(this.Chhs_EvalDeal_Load);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 自动增加的内容
		#region 外观编码属性
		/// <summary>
		/// Key passed to CommonlyInputInitialize at load and to the print setup, preview and print
		/// routines of the base form.
		/// </summary>
		[Description("控件组外观编码"),Category("新增")]
		public string InputControlsStylesCode
		{
			get
			{
				return _InputControlsStylesCode;
			}
			set
			{
				_InputControlsStylesCode = value;
			}
		}

		[Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同"),Category("新增")]
		public string OperationColumnID
		{
			get
			{
				return _OperationColumnID;
			}
			set
			{
				_OperationColumnID = value;
			}
		}

		[Category("新增"),Description("查询条件代码")]
		public string QueryConditionCode
		{
			get
			{
				return _QueryConditionCode;
			}
			set
			{
				_QueryConditionCode = value;
			}
		}
		[Description("查询条件名称"),Category("新增")]
		public string QueryConditionName
		{
			get
			{
				return _QueryConditionName;
			}
			set
			{
				_QueryConditionName = value;
			}
		}
		[Description("查询条件代码内容"),Category("新增")]
		public string QueryConditionCodeText
		{
			get
			{
				return _QueryConditionCodeText;
			}
			set
			{
				_QueryConditionCodeText = value;
			}
		}
		[Category("新增"),Description("查询条件名称内容")]
		public string QueryConditionNameText
		{
			get
			{
				return _QueryConditionNameText;
			}
			set
			{
				_QueryConditionNameText = value;
			}
		}
		[Category("新增"),Description("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get
			{
				return _ServerQueryOperationObjectCode;
			}
			set
			{
				_ServerQueryOperationObjectCode = value;
			}
		}
		[Category("新增"),Description("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get
			{
				return _ServerInsertOperationObjectCode;
			}
			set
			{
				_ServerInsertOperationObjectCode = value;
			}
		}
		[Category("新增"),Description("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get
			{
				return _ServerUpdateOperationObjectCode;
			}
			set
			{
				_ServerUpdateOperationObjectCode = value;
			}
		}
		[Category("新增"),Description("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get
			{
				return _ServerDelOperationObjectCode;
			}
			set
			{
				_ServerDelOperationObjectCode = value;
			}
		}
		#endregion

		#region 初始化内容
		/// <summary>
		/// Sets the server object codes and the styles code before CommonlyInputInitialize runs.
		/// The insert and delete codes stay empty, since this form only queries and updates.
		/// </summary>
		private void Chhs_EvalDeal_Load(object sender, System.EventArgs e)
		{
			OperationColumnID = "";
			ServerInsertOperationObjectCode = "";
			ServerDelOperationObjectCode = "";
			ServerQueryOperationObjectCode = "Chhs_EvalDeal_QueryAll";
			ServerUpdateOperationObjectCode = "Chhs_EvalDeal_Update";
			InputControlsStylesCode = "Chhs_EvalDeal";
			CommonlyInputInitialize(this.InputControlsStylesCode,0);
			// When the permission check fails, the grid becomes read-only and the delete and save
			// buttons are disabled, leaving query, selection and printing available.
			if(!SecurityOperation())
			{
				this.gridInputAddRow.AllowEditing = false;
				this.DelButton.Enabled = false;
				this.SaveButton.Enabled = false;
			}

		}
		#endregion
		#region 查询操作
		/// <summary>
		/// Builds a request DataSet for the query object, adds the condition tables, runs it
		/// through the web service, and binds the "BaseSetDataTable" result to the grid. With
		/// bShowFlag true the conditions come from a new dialog; otherwise the stored ones are
		/// reused.
		/// </summary>
		public void QueryOperation(bool bShowFlag)
		{	
			ZENLEREX.Win.Common.AccessDataSet accessDataSet = new ZENLEREX.Win.Common.AccessDataSet();
			DataSet queryDataSet = accessDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
			if(bShowFlag)
			{
				iShowFlag = 1;
				Chhs_EvalDealQc bf = new Chhs_EvalDealQc();
				bf.ShowDialog();

				// A null QueryCondition means the dialog produced no conditions, so the method
				// returns and the grid keeps its current data.
				if(bf.QueryCondition != null)
				{
					// Copies are taken because a DataTable can belong to only one DataSet, and
					// these tables already belong to the dialog's DataSet.
					dtQueryCondition = bf.QueryCondition.Tables["QueryCondition"].Copy();
					dtTable = bf.QueryCondition.Tables["Table1"].Copy();
					queryDataSet.Tables.Add(dtQueryCondition);
					queryDataSet.Tables.Add(dtTable);
				}
				else
				{
					return ;
				}
			}
			else
			{
				if(dtQueryCondition != null)
				{
					// Copies again so the stored tables stay free to be added to later requests.
					DataTable tbTempQc = dtQueryCondition.Copy();
					queryDataSet.Tables.Add(tbTempQc);
				}
				if (dtTable != null)
				{
					DataTable tbTempDemo = dtTable.Copy();
					queryDataSet.Tables.Add(tbTempDemo);
				}
			}
			if(queryDataSet != null)
			{
				DataSet masterDataSet = new DataSet();
				// Execute fills masterDataSet by reference and returns false on failure. In that
				// case the first row's Message of its "Exception" table is shown and the grid is
				// left unchanged.
				if(StaticVariable.sZENLEREXWebService.Execute(queryDataSet,ref masterDataSet))
				{
					gridInputAddRow.GridDataSource = masterDataSet.Tables["BaseSetDataTable"];
				}
				else
				{
					MessageWindow.Show(masterDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
		#endregion 
		
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separator buttons have no Tag, so clicks on them are ignored here.
			if (e.Button.Tag == null)
				return ;
			switch (e.Button.Tag.ToString())
			{
				case "QueryButton" :
					QueryOperation(true);
					break ;
				case "SaveButton" :
					SaveOperation();
					break ;
				case "AllSelectButton" :
					AllSelectOperation();
					break ;
				case "AllCancelButton" :
					AllCancelOperation();
					break ;
				case "SysHelpButton" :
					// Help is raised by sending an F1 keystroke, so it follows the same path as
					// pressing F1.
					SendKeys.Send("{F1}");
					break ;
				case "ExitButton" :
					this.gridInputAddRow.Row = 0;
					Close();
					break ;
				case "PrintSetButton":
					PrintSetButtonOperation();
					break ;
				case "PrintButton":
					PrintButtonOperation();
					break ;
				case "PrintViewButton":
					PrintViewButtonOperation();
					break ;
			}
		}

		#region 打印模块
		/// <summary>
		/// The print routines receive the styles code together with the grid, so print layout
		/// follows the same code used for the input controls.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(InputControlsStylesCode);
		}

		private void PrintViewButtonOperation()
		{
			base.PrintViewOperation(InputControlsStylesCode,gridInputAddRow);
		}

		private void PrintButtonOperation()
		{
			base.PrintOperation(InputControlsStylesCode,gridInputAddRow);
		}
		#endregion

		/// <summary>
		/// Returns false without a message when the grid has no data rows or no row's "Select" cell
		/// reads "True". With Rows.Count 9 and Fixed 1, rows 1 to 8 are scanned, and a tick on row
		/// 3 stops the loop at 3, which is below 9, so the save continues.
		/// </summary>
		private bool SaveOperation()
		{
			int iRows = this.gridInputAddRow.Rows.Count;
			int iFixed = this.gridInputAddRow.Rows.Fixed;
			if(iFixed == iRows)
			{
				return false;
			}
			int iRow;
			for(iRow = iFixed; iRow < iRows; iRow++) 
			{
				if(this.gridInputAddRow[iRow,"Select"] != null)
				{
					if(this.gridInputAddRow[iRow,"Select"].ToString() == "True")
					break;
				}
			}
			if(iRow>=iRows)
			{
				return false;
			}

			this.gridInputAddRow.Col=0;
			ZENLEREX.Win.Common.AccessDataSet accessDataSet = new ZENLEREX.Win.Common.AccessDataSet();
			DataSet objectOperationDataSet = new DataSet();
			objectOperationDataSet = accessDataSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);
			// The whole bound table is copied, ticked and unticked rows alike, and sent with the
			// stored condition table to the update object.
			DataTable tbTempQc = dtQueryCondition.Copy();
			objectOperationDataSet.Tables.Add(tbTempQc);
			DataTable tbTemp = this.gridInputAddRow.GridDataSource.Copy();
			objectOperationDataSet.Tables.Add(tbTemp);
			DataSet resultDataSet = new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(objectOperationDataSet,ref resultDataSet))
			{
				MessageWindow.Show("暂估完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
				// After a successful save, the grid is refreshed with the stored conditions
				// instead of reopening the dialog.
				QueryOperation(false);
				return true;
			}
			else
			{
				MessageWindow.Show(resultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Writes "1" into the "Select" cell of every non-fixed row. It returns false only when
		/// there are no data rows.
		/// </summary>
		private bool AllSelectOperation()
		{
			int iRows = this.gridInputAddRow.Rows.Count;
			int iFixed = this.gridInputAddRow.Rows.Fixed;
			if(iFixed == iRows)
			{
				return false;
			}
			for(int iRow = iFixed; iRow < iRows; iRow++)
			{
				this.gridInputAddRow[iRow,"Select"] = "1";
			}
			return true;

		}

		/// <summary>
		/// Same loop as AllSelectOperation, writing "0" instead.
		/// </summary>
		private bool AllCancelOperation()
		{
			int iRows = this.gridInputAddRow.Rows.Count;
			int iFixed = this.gridInputAddRow.Rows.Fixed;
			if(iFixed == iRows)
			{
				return false;
			}
			for(int iRow = iFixed; iRow < iRows; iRow++)
			{
				this.gridInputAddRow[iRow,"Select"] = "0";
			}
			return true;
		}

		#region 权限操作

		/// <summary>
		/// Permission is looked up by the literal form name, not by this.Name.
		/// </summary>
		private bool SecurityOperation()
		{
			string sFormName = "Chhs_EvalDeal";
			return CommonFunction.Security(sFormName);
		}
		#endregion

		#endregion

		/// <summary>
		/// Activated fires every time the form regains focus. QueryOperation(true) sets the flag
		/// before it shows the dialog, so even a cancelled dialog is not reopened on later
		/// activations.
		/// </summary>
		private void Chhs_EvalDeal_Activated(object sender, System.EventArgs e)
		{
			if(iShowFlag == 0 )
			{
				QueryOperation(true);
				iShowFlag = 1;
			}
		}
	}
}
