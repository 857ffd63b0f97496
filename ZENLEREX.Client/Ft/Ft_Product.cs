/*
 * Shows and edits the product detail rows that belong to one parent record, and saves each grid
 * row to the server as soon as the user leaves it. On Load the form fixes the server object codes
 * and key column names, builds its input controls, and fetches the rows filtered by
 * QueryConditionCodeText. It then fills and locks the header controls from the public s-prefixed
 * fields and narrows editing by a permission check and by sCherker and sBecome. Leaving a row
 * calls SaveRow, which inserts when the row's OperationColumnID cell is empty and updates
 * otherwise; DeleteRowOperation removes rows on the server and in the grid. Every server call goes
 * through StaticVariable.sZENLEREXWebService.Execute with a request DataSet from
 * AccessDataSet.CreatInDataSet, and a failure shows the first message of the reply's Exception
 * table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using System.Resources;

namespace ZENLEREX.Client.Ft
{
    /// <summary>
    ///  报关物料资料
    /// </summary>
	public class Ft_Product : FrmBaseInput
	{
		/// <summary>
		/// The only data grid on the form; all queries, saves, deletes and printing work on its
		/// rows, addressed by column name.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;

		private System.Windows.Forms.Panel panel2;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 控件组外观编码
		/// </summary>		
		private string _InputControlsStylesCode=string.Empty;
		/// <summary>
		/// 查询条件代码
		/// </summary>		
		private string _QueryConditionCode=string.Empty;
		/// <summary>
		/// 查询条件名称
		/// </summary>		
		private string _QueryConditionName=string.Empty;
		/// <summary>
		/// 查询条件代码内容
		/// </summary>		
		private string _QueryConditionCodeText=string.Empty;
		/// <summary>
		/// 查询条件名称内容
		/// </summary>		
		private string _QueryConditionNameText=string.Empty;
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>		
		private string _ServerQueryOperationObjectCode=string.Empty;
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>		
		private string _ServerInsertOperationObjectCode=string.Empty;
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>		
		private string _ServerUpdateOperationObjectCode=string.Empty;
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>		
		private string _ServerDelOperationObjectCode=string.Empty;
		/// <summary>
		/// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>		
		private string _OperationColumnID=string.Empty;
        /// <summary>
        /// These values are copied into read-only header controls of the same name on Load, which
        /// reads them once, so they must be assigned before the form is shown.
        /// </summary>
        public string sCustomsMaterialCode;
        public string sCustomsMaterialName;
        public string sBookNumber;
        public string sApproveMainID;
        /// <summary>
        /// sCherker and sBecome decide editability on Load: when sCherker is not empty and sBecome
        /// is not "OK" the grid is locked, and when sCherker is not empty and sBecome is "OK" only
        /// FormQuantity and WasteQuantity stay editable.
        /// </summary>
        public string sCherker;
        public string sBecome;

		#region　设计器中的构造函数
		public Ft_Product()
		{
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Frees the designer container, which owns imageListBase, before the base form releases
		/// its own resources.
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
        #region　设计器变量
		/// <summary>
		/// The toolbar sits in a panel docked at the top and the grid fills a second panel below
		/// it; toolBarBase_ButtonClick tells the buttons apart by their Tag strings, not by object.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_Product));
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel2 = new System.Windows.Forms.Panel();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
			gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			gridInputAddRow.Colmns = null;
			gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			gridInputAddRow.CopyOperation = false;
			gridInputAddRow.DataRows = 8;
			gridInputAddRow.DataTableName = "";
            gridInputAddRow.Dock = System.Windows.Forms.DockStyle.Fill;
			gridInputAddRow.FixedRowHeigth = 21;
			gridInputAddRow.ForeColor = System.Drawing.SystemColors.WindowText;
			gridInputAddRow.GridDataSource = null;
			gridInputAddRow.GridStylesCode = "";
			gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			gridInputAddRow.Location = new System.Drawing.Point(0, 0);
			gridInputAddRow.Name = "gridInputAddRow";
			gridInputAddRow.OperationState = 0;
			gridInputAddRow.Print = false;
			gridInputAddRow.ReferenceDataOperation = false;
			gridInputAddRow.Resume = true;
			gridInputAddRow.ReturnData = true;
			gridInputAddRow.RowHeigth = 21;
			gridInputAddRow.Rows.Count = 9;
			gridInputAddRow.SelectColumnName = "";
			gridInputAddRow.ShowDelete = false;
			gridInputAddRow.ShowErrMessage = false;
			gridInputAddRow.ShowFixedRowInput = false;
			gridInputAddRow.ShowInsert = false;
			gridInputAddRow.ShowSelectColumn = false;
			gridInputAddRow.ShowSumGrid = false;
			gridInputAddRow.Size = new System.Drawing.Size(464, 224);
			gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighl" +
				"ight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;Fo" +
				"reColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspac" +
				"e;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:Whit" +
				"e;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:C" +
				"ontrolDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:W" +
				"hite;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColo" +
				"r:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColo" +
				"r:White;}\t");
			gridInputAddRow.StylesData = null;
			gridInputAddRow.StylesDataColmns = null;
			gridInputAddRow.StylesDatas = null;
			gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			gridInputAddRow.SumLabel = "";
			gridInputAddRow.TabIndex = 16;
			gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			gridInputAddRow.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridInputAddRow_BeforeEdit);
			this.panel2.Anchor = ((AnchorStyles)((((AnchorStyles.Top 
				| AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Location = new System.Drawing.Point(0, 72);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(464, 224);
			this.panel2.TabIndex = 17;
			this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 42);
			this.panel1.TabIndex = 18;
			this.toolBarBase.Anchor = ((AnchorStyles)((((AnchorStyles.Top 
				| AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                            this.PrintSetButton,
                                                                                            this.PrintButton,
                                                                                            this.PrintViewButton,
                                                                                            this.toolBarButton,
                                                                                            this.DelButton,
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
			this.toolBarBase.Size = new System.Drawing.Size(465, 43);
			this.toolBarBase.TabIndex = 13;
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.PrintSetButton.ImageIndex = 1;
			this.PrintSetButton.Tag = "PrintSetButton";
			this.PrintSetButton.Text = "设置";
			this.PrintSetButton.ToolTipText = "打印设置";
			this.PrintButton.ImageIndex = 0;
			this.PrintButton.Tag = "PrintButton";
			this.PrintButton.Text = "打印";
			this.PrintButton.ToolTipText = "打印当前表格内容";
			this.PrintViewButton.ImageIndex = 2;
			this.PrintViewButton.Tag = "PrintViewButton";
			this.PrintViewButton.Text = "预览";
			this.PrintViewButton.ToolTipText = "打印预览";
			this.toolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(464, 293);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "Ft_Product";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Ft_Product_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
        #endregion

		#region　属性页显示代码
        /// <summary>
        /// 控件组外观编码
        /// </summary>		
        [Category("新增"), Description("控件组外观编码")]
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
        }
        /// <summary>
        /// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
        /// </summary>		
        [Category("新增"), Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
        public string OperationColumnID
        {
            get { return _OperationColumnID; }
            set { _OperationColumnID = value; }
        }
        /// <summary>
        /// 查询条件代码
        /// </summary>		
        [Category("新增"), Description("查询条件代码")]
        public string QueryConditionCode
        {
            get { return _QueryConditionCode; }
            set { _QueryConditionCode = value; }
        }
        /// <summary>
        /// 查询条件名称
        /// </summary>		
        [Category("新增"), Description("查询条件名称")]
        public string QueryConditionName
        {
            get { return _QueryConditionName; }
            set { _QueryConditionName = value; }
        }
        /// <summary>
        /// 查询条件代码内容
        /// </summary>		
        [Category("新增"), Description("查询条件代码内容")]
        public string QueryConditionCodeText
        {
            // This is the parent key value sent with every query and delete request and shown in
            // the locked ApproveProductSubID control; nothing in this class assigns it, so it
            // stays empty unless set before Load.
            get { return _QueryConditionCodeText; }
            set { _QueryConditionCodeText = value; }
        }
        /// <summary>
        /// 查询条件名称内容
        /// </summary>		
        [Category("新增"), Description("查询条件名称内容")]
        public string QueryConditionNameText
        {
            get { return _QueryConditionNameText; }
            set { _QueryConditionNameText = value; }
        }
        /// <summary>
        /// Server端进行查询操作的对象代码
        /// </summary>		
        [Category("新增"), Description("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }
        /// <summary>
        /// Server端进行插入操作的对象代码
        /// </summary>		
        [Category("新增"), Description("Server端进行插入操作的对象代码")]
        public string ServerInsertOperationObjectCode
        {
            get { return _ServerInsertOperationObjectCode; }
            set { _ServerInsertOperationObjectCode = value; }
        }
        /// <summary>
        /// Server端进行修改操作的对象代码
        /// </summary>		
        [Category("新增"), Description("Server端进行修改操作的对象代码")]
        public string ServerUpdateOperationObjectCode
        {
            get { return _ServerUpdateOperationObjectCode; }
            set { _ServerUpdateOperationObjectCode = value; }
        }
        /// <summary>
        /// Server端进行删除操作的对象代码
        /// </summary>		
        [Category("新增"), Description("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode
        {
            get { return _ServerDelOperationObjectCode; }
            set { _ServerDelOperationObjectCode = value; }
        }
		#endregion

		#region　查询前，基础设置
		private void Ft_Product_Load(object sender, System.EventArgs e)
		{
            // These assignments run on every Load and overwrite whatever was set through the
            // properties, so the server object codes and key columns are fixed for this form;
            // QueryConditionCodeText is the one condition value not set here.
            QueryConditionCode = "ApproveProductSubID";
			QueryConditionName = "";
            OperationColumnID = "ApproveProductFormSubID";
            ServerQueryOperationObjectCode = "Ft_Product_QueryAll";
            ServerInsertOperationObjectCode = "Ft_Product_Insert";
            ServerUpdateOperationObjectCode = "Ft_Product_Update";
            ServerDelOperationObjectCode = "Ft_Product_Delete";
            InputControlsStylesCode = "Ft_Product";

			//初始化管制选择项
			base.CommonlyInputInitialize(InputControlsStylesCode,0);

            // The query runs before the header controls are filled, and it filters by
            // QueryConditionCodeText, not by any control's text.
            QueryOperation();
            // FindControl results are used without a null check, so a control with each of these
            // names must exist on the form by this point; each is filled and then disabled so the
            // parent values cannot be edited here.
            CommonFunction.FindControl(this, QueryConditionCode).Text = QueryConditionCodeText;
            CommonFunction.FindControl(this, QueryConditionCode).Enabled = false;

            CommonFunction.FindControl(this, "CustomsMaterialCode").Text = sCustomsMaterialCode;
            CommonFunction.FindControl(this, "CustomsMaterialCode").Enabled = false;

            CommonFunction.FindControl(this, "BookNumber").Text = sBookNumber;
            CommonFunction.FindControl(this, "BookNumber").Enabled = false;

            CommonFunction.FindControl(this, "CustomsMaterialName").Text = sCustomsMaterialName;
            CommonFunction.FindControl(this, "CustomsMaterialName").Enabled = false;

            CommonFunction.FindControl(this, "ApproveMainID").Text = sApproveMainID;
            CommonFunction.FindControl(this, "ApproveMainID").Enabled = false;

            // Without the Ft_Approve_Edit right the grid becomes read-only and row deletion is
            // blocked; the checks below can narrow this further, but nothing in this class sets
            // the grid-level AllowEditing back to true.
            if (SecurityOperation() == false)
            {
                this.gridInputAddRow.AllowEditing = false;
                this.DelButton.Enabled = false;
            }

            //明细物料登入核对及是否核准后不能修改
            if (sCherker != "" && sBecome != "OK")
            {
                this.gridInputAddRow.AllowEditing = false;
                this.DelButton.Enabled = false;
            }

            if (sCherker != "" && sBecome == "OK")
            {
                this.DelButton.Enabled = false;
                // Column names are trimmed before comparing; every column other than the two
                // quantity columns is made read-only, key columns included.
                for (int i = 0; i < this.gridInputAddRow.Cols.Count; i++)//完成数量
                {
                    if (this.gridInputAddRow.Cols[i].Name.ToString().Trim() == "FormQuantity")
                    {
                        this.gridInputAddRow.Cols[i].AllowEditing = true;
                    }
                    else if (this.gridInputAddRow.Cols[i].Name.ToString().Trim() == "WasteQuantity")//报废数量
                    {
                        this.gridInputAddRow.Cols[i].AllowEditing = true;
                    }
                    else
                    {
                        this.gridInputAddRow.Cols[i].AllowEditing = false;
                    }
                }
            }
		}

		#endregion

        #region 查询操作
        /// <summary>
        /// 基础设置查询操作
        /// </summary>
        public void QueryOperation()
        {
            // CreatInDataSet builds the request DataSet for the named server object; the condition
            // table added below is what the server filters on.
            AccessDataSet m_AccessDataSet = new AccessDataSet();
            DataSet outDataSet = m_AccessDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);

              
            DataTable QueryConditionTable = new DataTable("QueryCondition");
            QueryConditionTable.Columns.Add("Name");
            QueryConditionTable.Columns.Add("Value");

            // A single condition row pairs the key column name with its value, for example
            // ApproveProductSubID with QueryConditionCodeText.
            DataRow row = QueryConditionTable.NewRow();
            row["Name"] = this.QueryConditionCode;
            row["Value"] = this.QueryConditionCodeText;
            QueryConditionTable.Rows.Add(row);
            outDataSet.Tables.Add(QueryConditionTable);//增加查询条件
 
            DataSet inDataSet = new DataSet();
            //调用服务器上函数取数据
            if (!StaticVariable.sZENLEREXWebService.Execute(outDataSet, ref inDataSet))
            {
                // Execute returns false on failure and leaves an Exception table in the reply; its
                // first row's Message is shown and the grid is left unchanged.
                MessageWindow.Show(inDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An empty result does not rebind the grid, so any rows already shown stay in place.
            if (inDataSet.Tables["BaseSetDataTable"].Rows.Count > 0)
            {
                this.gridInputAddRow.GridDataSource = inDataSet.Tables["BaseSetDataTable"];
            }
        }
        #endregion

        #region 工具条操作
        //工具条事件
        private void toolBarBase_ButtonClick(System.Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separator buttons have no Tag, so clicks on them stop here.
            if (e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString())
            {
                case ("DelButton"):
                    {
                        DeleteRowOperation();
                        break;
                    }
                case ("SysHelpButton"):
                    {
                        // Help is reached by sending the F1 keystroke, so it goes through the same
                        // handling as pressing F1.
                        System.Windows.Forms.SendKeys.Send("{F1}");
                        break;
                    }
                // Moving the grid to row 0 takes the cursor off the edited row so its pending edit
                // can be saved; if that move is refused, as when gridInputAddRow_RowEditChange
                // puts Row back after a failed SaveRow, Row is not 0 and the form stays open.
                case ("ExitButton"):
                    {
                        //清空表格焦点(以便让数据写入数据库)
                        this.gridInputAddRow.Row = 0;
                        //关闭窗体对象
                        if (this.gridInputAddRow.Row == 0)
                            this.Close();
                        break;
                    }
                case ("PrintSetButton"):
                    {
                        PrintSetButtonOperation();
                        break;
                    }
                case ("PrintButton"):
                    {
                        PrintButtonOperation();
                        break;
                    }
                case ("PrintViewButton"):
                    {
                        PrintViewButtonOperation();
                        break;
                    }
            }
        }

        //打印设置
        private void PrintSetButtonOperation()
        {
            // Print setup, preview and printing are all keyed by the same style code used to build
            // the input controls.
            base.PrintSetupOperation(this.InputControlsStylesCode);
        }

        //打印预览
        private void PrintViewButtonOperation()
        {
            base.PrintViewOperation(this.InputControlsStylesCode, this.gridInputAddRow);
        }

        //打印
        private void PrintButtonOperation()
        {
            base.PrintOperation(this.InputControlsStylesCode, this.gridInputAddRow);
        }

        #endregion

        #region 新增操作
        /// <summary>
        /// 行状态改变事件处理(一旦行改变状态，直接保存当前行数据到数据库)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // A failed save cancels the row change and puts the cursor back on the same row, so
            // the user cannot leave a row the server rejected.
            if (!SaveRow(e.Row))
            {
                e.Cancel = true;
                this.gridInputAddRow.Row = e.Row;
            }
        }
        /// <summary>
        /// 保存行数据(产生新ID,形成插入操作，如果已经存在ID，则形成修改操作)
        /// </summary>
        /// <param name="CurrentRow"></param>
        private bool SaveRow(int CurrentRow)
        {
            //OperationColumnID列是控制是数据插入还是是数据更新的唯一ID,
            if (this.gridInputAddRow[CurrentRow, this.OperationColumnID] == null)//插入数据操作
            {
                AccessDataSet m_AccessDataSet = new AccessDataSet();
                DataSet outDataSet = m_AccessDataSet.CreatInDataSet(this.ServerInsertOperationObjectCode);	//获取一个已经定义好的服务器执行方法
                // GetGridRowData supplies the row's cells as a table added to the request, and the
                // server answers with a CurrentID table holding the new key.
                outDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));

                DataSet inDataSet = new DataSet();
                //调用服务器上函数取数据
                try
                {
                    if (!StaticVariable.sZENLEREXWebService.Execute(outDataSet, ref inDataSet))
                    {
                        MessageWindow.Show(inDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Writing the new key into the ID column turns the next save of this row into
                    // an update instead of a second insert.
                    this.gridInputAddRow[CurrentRow, this.OperationColumnID] = inDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
                }
                catch (Exception ex)
                {
                    // Exceptions here are shown as messages and reported as a failed save; a reply
                    // lacking the CurrentID table, for instance, ends up in this branch.
                    MessageWindow.Show(ex.Message , StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else//修改数据操作
            {
                AccessDataSet m_AccessDataSet = new AccessDataSet();
                DataSet outDataSet = m_AccessDataSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);
                // An update sends the whole row, key included; the reply carries no new key, so
                // only success or failure matters.
                outDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));

                DataSet inDataSet = new DataSet();
                //调用服务器上函数取数据
                if (!StaticVariable.sZENLEREXWebService.Execute(outDataSet, ref inDataSet))
                {
                    MessageWindow.Show(inDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // Reached after either a successful insert or a successful update.
            return true;

        }
        #endregion

        #region 删除操作
        /// <summary>
        /// 删除选择行(首先判断数据库中是否存在数据,存在则直接删除,然后再删除本地表格行)
        /// </summary>
        private void DeleteRowOperation()
        {
            // There is nothing to delete when the grid holds only fixed rows or the cursor sits on
            // the last fixed row; with one fixed row, a Count of 1 or a Row of 0 returns at once.
            if ((this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed) || (this.gridInputAddRow.Row == this.gridInputAddRow.Rows.Fixed - 1)) return;
            // A row with a key exists on the server and is deleted there first; a row without one
            // was never saved, so it is only removed from the grid.
            if (this.gridInputAddRow[this.gridInputAddRow.Row, this.OperationColumnID] != null)
            {
                AccessDataSet m_AccessDataSet = new AccessDataSet();
                DataSet outDataSet = m_AccessDataSet.CreatInDataSet(this.ServerDelOperationObjectCode);

                DataTable QueryConditionTable = new DataTable("QueryCondition");
                QueryConditionTable.Columns.Add("Name");
                QueryConditionTable.Columns.Add("Value");

                DataRow row = QueryConditionTable.NewRow();
                row["Name"] = this.OperationColumnID;
                row["Value"] = this.gridInputAddRow[this.gridInputAddRow.Row, this.OperationColumnID];
                QueryConditionTable.Rows.Add(row);

                // The parent key is sent as a second condition row alongside the row's own key.
                row = QueryConditionTable.NewRow();
                row["Name"] = this.QueryConditionCode;
                row["Value"] = this.QueryConditionCodeText;
                QueryConditionTable.Rows.Add(row);
                outDataSet.Tables.Add(QueryConditionTable);//增加查询条件

                DataSet inDataSet = new DataSet();
                //调用服务器上函数取数据
                if (!StaticVariable.sZENLEREXWebService.Execute(outDataSet, ref inDataSet))
                {
                    MessageWindow.Show(inDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // On a server failure the grid row is kept, so the grid and the database stay
                    // in step.
                    return;
                }

                this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
            }
            else this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
            
        }


        /// <summary>
        /// 判断单据数据的合法性，非法返回False
        /// </summary>
        private bool ThisBillDataValidity(int CurrentRow)
        {
            // Only one row may have IsDefault set to True; the result says whether the IsDefault
            // cell of CurrentRow may be edited.
            bool LegitimacyBool = true;
        
            int NumRows = this.gridInputAddRow.Rows.Fixed;

            int iCount = 0;
            // The row that already holds the default may always be edited, which lets the user
            // clear it.
            if (this.gridInputAddRow[CurrentRow, "IsDefault"] != null)
            {
                if (this.gridInputAddRow[CurrentRow, "IsDefault"].ToString().Trim() == "True")
                {
                    return true;
                }
            }


            // Counts trimmed "True" values over the data rows after the fixed rows; with rows 1 to
            // 3 and row 2 True, editing row 3 finds an iCount of 1 and returns false, while
            // editing row 2 already returned true above.
            for (int i = NumRows; i < this.gridInputAddRow.Rows.Count; i++)//代表一行一行的循环
            {
                if (this.gridInputAddRow[i, "IsDefault"] != null)
                {
                    if (this.gridInputAddRow[i, "IsDefault"].ToString().Trim() == "True")
                    {
                        iCount = iCount + 1;
                    }
                }
            }
            if (iCount > 0)
            {
                return false;
            }
            return LegitimacyBool;
        }
        #endregion


        private void gridInputAddRow_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only edits to the IsDefault column are checked, and cancelling here stops the cell
            // editor from opening.
            if (this.gridInputAddRow.Cols[e.Col].Name.Trim() == "IsDefault")
            {
                if (!ThisBillDataValidity(e.Row))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private bool SecurityOperation()
        {
            // The edit right is checked under this function code, and on Load the result decides
            // whether the grid and the delete button stay enabled.
            string FunctionCode = "Ft_Approve_Edit";
            return CommonFunction.Security(FunctionCode);
        }
    }
}
