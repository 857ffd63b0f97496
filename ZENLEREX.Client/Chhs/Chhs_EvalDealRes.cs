/*
 * Loads records from a server query into a selectable grid, and sends the whole grid to a server
 * update object once at least one row is ticked. Load fixes the server object codes and the style
 * code, runs the base input initialization and disables editing when permission is missing. The
 * first Activated event opens the condition dialog through QueryOperation(true), which stores the
 * dialog's QueryCondition and Table1 tables in dtQueryCondition and dtTable. Later re-queries and
 * SaveOperation reuse those stored tables, and a successful save re-queries with them. Toolbar
 * clicks are routed by each button's Tag string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Chhs
{
	public class Chhs_EvalDealRes : ZENLEREX.Win.Frm.FrmBaseInput
	{
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.Panel panel2;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		/// <summary>
		/// Stays 0 until the condition dialog has been opened once, then stays 1 for the life of
		/// the form; Chhs_EvalDealRes_Activated reads it so that the dialog opens automatically
		/// only once.
		/// </summary>
		private int iShowFlag;
		/// <summary>
		/// Holds the conditions from the last completed dialog and is null until then. Both a
		/// re-query and SaveOperation add a copy of it, and SaveOperation sends nothing while it is
		/// null.
		/// </summary>
		private DataTable dtQueryCondition;
		private ToolBarButton PrintSetButton;
		private ToolBarButton PrintButton;
		private ToolBarButton PrintViewButton;
		private ToolBarButton toolBarButton;
		private ToolBarButton QueryButton;
		private ToolBarButton DelButton;
		private ToolBarButton toolBarButton2;
		private ToolBarButton SaveButton;
		private ToolBarButton toolBarButton1;
		private ToolBarButton SysHelpButton;
		private ToolBarButton ExitButton;
		private Panel panel1;
		public ToolBar toolBarBase;
		private IContainer components = null;
		private string _InputControlsStylesCode = string.Empty;		
		private string _QueryConditionCode = string.Empty;
		private string _QueryConditionName = string.Empty;			
		private string _QueryConditionCodeText = string.Empty;
		private string _QueryConditionNameText = string.Empty;
		/// <summary>
		/// The four server object codes name the operation the service runs; Load assigns them, and
		/// CreatInDataSet receives the query code or the update code.
		/// </summary>
		private string _ServerQueryOperationObjectCode = string.Empty;
		private string _ServerInsertOperationObjectCode = string.Empty;
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _ServerDelOperationObjectCode = string.Empty;
		private string _OperationColumnID = string.Empty;
		/// <summary>
		/// Holds Table1 from the last completed dialog; it is resent on re-queries, but
		/// SaveOperation does not include it.
		/// </summary>
		private DataTable dtTable;
		private ToolBarButton AllSelectButton;
		private ToolBarButton AllCancelButton;
		private ToolBarButton toolBarButton3;


        public Chhs_EvalDealRes()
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
        /// <summary>
        /// Builds the toolbar and the grid. The Tag strings set here are the keys
        /// toolBarBase_ButtonClick switches on, each ImageIndex picks an image from imageListBase,
        /// and the AddRange order is the left-to-right button order. The grid fills panel2, below
        /// the 42-pixel panel1 that holds the toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Chhs_EvalDealRes));
            this.imageListBase = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
            this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
            this.PrintButton = new System.Windows.Forms.ToolBarButton();
            this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBarBase = new System.Windows.Forms.ToolBar();
            this.AllSelectButton = new System.Windows.Forms.ToolBarButton();
            this.AllCancelButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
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
            this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(221)))), ((int)(((byte)(231)))));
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
            this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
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
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\t" +
                    "Highlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highli" +
                    "ght;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppW" +
                    "orkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeCo" +
                    "lor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{Bac" +
                    "kColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;Fo" +
                    "reColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4" +
                    "{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDar" +
                    "k;ForeColor:White;}\t");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            // 
            // PrintSetButton
            // 
            this.PrintSetButton.ImageIndex = 0;
            this.PrintSetButton.Tag = "PrintSetButton";
            this.PrintSetButton.Text = "设置";
            this.PrintSetButton.ToolTipText = "打印设置";
            // 
            // PrintButton
            // 
            this.PrintButton.ImageIndex = 1;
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
            this.QueryButton.ImageIndex = 3;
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
            this.SaveButton.ImageIndex = 4;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "恢复";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 5;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 6;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.toolBarBase);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(656, 42);
            this.panel1.TabIndex = 19;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PrintSetButton,
            this.PrintButton,
            this.PrintViewButton,
            this.toolBarButton,
            this.QueryButton,
            this.DelButton,
            this.toolBarButton2,
            this.AllSelectButton,
            this.AllCancelButton,
            this.toolBarButton3,
            this.SaveButton,
            this.toolBarButton1,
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
            // AllSelectButton
            // 
            this.AllSelectButton.ImageIndex = 7;
            this.AllSelectButton.Tag = "AllSelectButton";
            this.AllSelectButton.Text = "全选";
            // 
            // AllCancelButton
            // 
            this.AllCancelButton.ImageIndex = 8;
            this.AllCancelButton.Tag = "AllCancelButton";
            this.AllCancelButton.Text = "全消";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Chhs_EvalDealRes
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "Chhs_EvalDealRes";
            this.StateExplain = false;
            this.Activated += new System.EventHandler(this.Chhs_EvalDealRes_Activated);
            this.Load += new System.EventHandler(this.Chhs_EvalDealRes_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#region 控件变量
		/// <summary>
		/// The properties below are plain wrappers over the underscore-prefixed fields; their
		/// Category and Description attributes only affect how they appear in a property grid.
		/// </summary>
		[Category("新增"), Description("控件组外观编码")]
		public string InputControlsStylesCode
		{
			set{_InputControlsStylesCode = value;}
			get{return _InputControlsStylesCode;}
		}
        [Category("新增"), Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
        public string OperationColumnID
        {
            set { _OperationColumnID = value; }
            get { return _OperationColumnID; }

        }
		[Category("新增"), Description("查询条件代码")]
		public string QueryConditionCode
		{
			set{_QueryConditionCode = value;}
			get{return _QueryConditionCode;}
		}
		[Category("新增"), Description("查询条件名称")]
		public string QueryConditionName
		{
			set{_QueryConditionName = value;}
			get{return _QueryConditionName;}
		}
		[Category("新增"), Description("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			set{_QueryConditionCodeText = value;}
			get{return _QueryConditionCodeText;}
		}
		[Category("新增"), Description("查询条件名称内容")]
		public string QueryConditionNameText
		{
			set{_QueryConditionNameText = value;}
			get {return _QueryConditionNameText;}
		}
        [Category("新增"), Description("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode
        {
            set { _ServerQueryOperationObjectCode = value; }
            get { return _ServerQueryOperationObjectCode; }
        }
        [Category("新增"), Description("Server端进行插入操作的对象代码")]
        public string ServerInsertOperationObjectCode
        {
            set { _ServerInsertOperationObjectCode = value; }
            get { return _ServerInsertOperationObjectCode; }
        }
        [Category("新增"), Description("Server端进行修改操作的对象代码")]
        public string ServerUpdateOperationObjectCode
        {
            set { _ServerUpdateOperationObjectCode = value; }
            get { return _ServerUpdateOperationObjectCode; }
        }
        [Category("新增"), Description("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode
        {
            set { _ServerDelOperationObjectCode = value; }
            get { return _ServerDelOperationObjectCode; }
        }
		#endregion

		#region 系统生成


		private void Chhs_EvalDealRes_Load(object sender, System.EventArgs e)
		{
            // The query and update codes must be set here, because Load runs before the first
            // Activated event, and that event runs the first query with them.
            OperationColumnID = "";
			this.ServerInsertOperationObjectCode = "";
			this.ServerDelOperationObjectCode = "";
            this.ServerQueryOperationObjectCode = "Chhs_EvalDealRes_QueryAll";
            this.ServerUpdateOperationObjectCode = "Chhs_EvalDealRes_Update";

			this.InputControlsStylesCode = "Chhs_EvalDealRes";

 
			base.CommonlyInputInitialize(InputControlsStylesCode,0);

            // Without permission for this menu code, grid editing, the delete button and the
            // restore button are disabled.
            if (!SecurityOperation())
            {
                this.gridInputAddRow.AllowEditing = false;
                DelButton.Enabled = false;
                SaveButton.Enabled = false;
            }
		}


		

		/// <summary>
		/// Runs the server query. With bShowFlag true the condition dialog is shown first and its
		/// result replaces the stored conditions; with false the last stored conditions are resent,
		/// or none if no query has run yet.
		/// </summary>
		public void QueryOperation(bool bShowFlag)
		{
			// CreatInDataSet builds the request for the query object; the condition tables are
			// then added to it as extra tables.
			AccessDataSet	cAccessDataSet	= new AccessDataSet();
			DataSet	pInDataSet				= cAccessDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
			if (bShowFlag)
			{
				this.iShowFlag = 1;
				Chhs_EvalDealResQc FormQuery= new Chhs_EvalDealResQc();
                FormQuery.ShowDialog();
				if (FormQuery.QueryCondition != null)
				{
					// QueryCondition is only non-null when the dialog produced conditions; a null
					// means the user backed out, so the query is skipped and the grid keeps its
					// previous data.
					dtQueryCondition					= FormQuery.QueryCondition.Tables["QueryCondition"].Copy();
                    // Copy is needed because a DataTable can belong to only one DataSet, and these
                    // tables still belong to the dialog's QueryCondition set.
                    dtTable                             = FormQuery.QueryCondition.Tables["Table1"].Copy();
                    pInDataSet.Tables.Add(dtQueryCondition);
                    pInDataSet.Tables.Add(dtTable);         
				}
				else
					return;
			}
			else
			{
				if (dtQueryCondition != null)
				{
					// A copy is added each time because the stored table must stay free to be
					// added to a later DataSet as well.
					DataTable dtQueryConditionTemp		= dtQueryCondition.Copy();
					pInDataSet.Tables.Add(dtQueryConditionTemp);
				}
                if (dtTable != null)
                {
                    DataTable dtTemp = dtTable.Copy();
                    pInDataSet.Tables.Add(dtTemp);
                }
			}
			// The condition is always true here, since pInDataSet is assigned from CreatInDataSet
			// just above.
			if (pInDataSet != null)
			{
				DataSet pOutDataSet				= new DataSet();
				// Execute reports success through its return value and fills pOutDataSet by
				// reference. On success the BaseSetDataTable table becomes the grid source;
				// otherwise the first row of the Exception table supplies the error text, and the
				// grid keeps its previous data.
				if (StaticVariable.sZENLEREXWebService.Execute(pInDataSet,ref pOutDataSet))
					gridInputAddRow.GridDataSource = pOutDataSet.Tables["BaseSetDataTable"];
				else
					MessageWindow.Show(pOutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separators have no Tag, so their clicks end here.
			if(e.Button.Tag == null)
				return;
			// The switch works on the button Tag strings set in InitializeComponent, so a renamed
			// Tag stops its button from doing anything.
			switch(((System.Windows.Forms.ToolBarButton)e.Button).Tag.ToString())
			{
				case ("QueryButton"):
					QueryOperation(true);
					break;
				case ("SaveButton"):
					SaveOperation();
					break;
				case ("AllSelectButton"):
					AllSelectOperation() ;
					break;
				case ("AllCancelButton"):
					AllCancelOperation() ;
					break;
				case ("SysHelpButton"):
					// Help is reached by sending F1 to the form instead of being called directly.
					SendKeys.Send("{F1}");
					break;
				case ("ExitButton"):
					this.gridInputAddRow.Row = 0;
					this.Close();
					break;
				case ("PrintSetButton"):
					PrintSetButtonOperation();
					break;
				case ("PrintButton"):
					PrintButtonOperation();
					break;
				case ("PrintViewButton"):
					PrintViewButtonOperation();
					break;
			}
		}

		/// <summary>
		/// The three print helpers pass InputControlsStylesCode, the same code used for the form's
		/// initialization; preview and print also pass the grid.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			PrintSetupOperation(this.InputControlsStylesCode);
		}

		private void PrintViewButtonOperation()
		{
			PrintViewOperation(InputControlsStylesCode,this.gridInputAddRow);	
		}

		private void PrintButtonOperation()
		{
			PrintOperation(InputControlsStylesCode,this.gridInputAddRow);	
		}

       /// <summary>
       /// Sends the whole grid table to the server together with the stored query conditions, but
       /// only when at least one row has "Select" equal to "True". Returns false for an empty grid
       /// or when nothing is selected.
       /// </summary>
       private bool SaveOperation()
        {
			// Rows.Count includes the fixed header rows, so data rows run from Rows.Fixed to Count
			// - 1. With one fixed row and a count of 9 they are rows 1 to 8, and equal values mean
			// an empty grid.
			int iEndRow = this.gridInputAddRow.Rows.Count;
			int iBeginRow = this.gridInputAddRow.Rows.Fixed;
			if (iEndRow == iBeginRow)
				return false;
			int iRow = iBeginRow;
			// Stops at the first selected row; iRow reaching iEndRow means no row is selected.
			for (; iRow < iEndRow; iRow++)
				if (this.gridInputAddRow[iRow,"Select"] != null && this.gridInputAddRow[iRow,"Select"].ToString() == "True")
					break;

			if (iRow >= iEndRow)
				return false;			
			
			this.gridInputAddRow.Col = 0;

			AccessDataSet cAccessDataSet		= new AccessDataSet();
			// The request is built for the update object, so the server runs the update rather
			// than the query.
			DataSet pInDataSet					= cAccessDataSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);

			// dtQueryCondition is set only by a completed query, so nothing is sent until a query
			// has run.
			if (dtQueryCondition == null)
				return false;
			DataTable dtQueryConditionTemp		= dtQueryCondition.Copy();
			pInDataSet.Tables.Add(dtQueryConditionTemp);
			// All rows are sent, selected or not, so picking out the selected rows is left to the
			// server-side update object.
			DataTable dtDataTable				= gridInputAddRow.GridDataSource.Copy();
			pInDataSet.Tables.Add(dtDataTable);
  
			DataSet pOutDataSet				= new DataSet();
			// On failure nothing is re-queried, so the grid keeps the user's selections and edits.
			if (StaticVariable.sZENLEREXWebService.Execute(pInDataSet,ref pOutDataSet))
			{
                MessageWindow.Show("恢复暂估完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Re-queries with the stored conditions so the grid shows the state after the
                // reversal.
                this.QueryOperation(false);
				return true;
			}
			else
			{
				MessageWindow.Show(pOutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			
		}

		/// <summary>
		/// Marks every non-fixed row as selected. Returns false when the grid has no data rows.
		/// </summary>
		private bool AllSelectOperation()
        {    
					
			// Uses the same bounds as SaveOperation: with Rows.Fixed 1 and Rows.Count 9 the loop
			// writes rows 1 to 8.
			int iEndRow = this.gridInputAddRow.Rows.Count;
			int iBeginRow = this.gridInputAddRow.Rows.Fixed;
			if (iEndRow == iBeginRow)
				return false;
			for (int iRow = iBeginRow; iRow < iEndRow; iRow++)
			{
				// Writes "1" and "0" into "Select", while SaveOperation tests the cell's text for
				// "True"; the two only agree if the grid column converts these values to a
				// boolean.
				this.gridInputAddRow[iRow,"Select"] = "1";	
			}
			return true;
        }

		/// <summary>
		/// Clears the selection on every non-fixed row. Returns false when the grid has no data
		/// rows.
		/// </summary>
		private bool AllCancelOperation()
        {    
					
			int iEndRow = this.gridInputAddRow.Rows.Count;
			int iBeginRow = this.gridInputAddRow.Rows.Fixed;
			if (iEndRow == iBeginRow)
				return false;
			for (int iRow = iBeginRow; iRow < iEndRow; iRow++)
			{
				// Every data row is cleared, so a following SaveOperation finds no selected row
				// and returns false without contacting the server.
				this.gridInputAddRow[iRow,"Select"] = "0";	
			}
			return true;
        }

        /// <summary>
        /// Uses the form's own name as the menu code; Load treats a false result as no permission.
        /// </summary>
        private bool SecurityOperation()
        {
            string sMenuCode = "Chhs_EvalDealRes";
            return CommonFunction.Security(sMenuCode);    
        }
        #endregion

		private void Chhs_EvalDealRes_Activated(object sender, System.EventArgs e)
		{
			// iShowFlag starts at 0 and is set to 1 before the dialog opens, so the condition
			// dialog opens automatically only on the first activation. It stays closed when the
			// focus comes back after the dialog is cancelled.
			if (this.iShowFlag == 0)
			{
				// QueryOperation(true) already sets iShowFlag to 1 before showing the dialog, so
				// this assignment only repeats it.
				this.QueryOperation(true);
				this.iShowFlag = 1;
			}
		}
    }
}
