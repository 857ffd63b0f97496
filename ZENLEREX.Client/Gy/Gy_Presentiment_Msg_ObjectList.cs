/*
 * Shows and edits, in one grid, the object rows that belong to a warning message identified by
 * MsgCode and MsgLevel, and saves each row to the server when the grid raises RowEditChange for
 * it. On Load the form fixes the server operation codes and the grid column that holds the
 * server-assigned row ID, sets up the controls from a style code, checks edit rights, and queries
 * the list when MsgCode is set. SaveRow inserts a row whose ID cell is empty and updates one that
 * has an ID; a failed save cancels the row move. The toolbar dispatches on each button's Tag
 * string to the delete, print, help and exit handlers. Every server call goes through
 * StaticVariable.sZENLEREXWebService.Execute with a request DataSet built by
 * AccessDataSet.CreatInDataSet, and on failure shows the Message of the first row of the reply's
 * Exception table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// Set MsgCode and MsgLevel before the form loads: Load reads MsgCode to decide whether to
	/// query, and every query, insert and update request carries both values.
	/// </summary>
	public class Gy_Presentiment_Msg_ObjectList : ZENLEREX.Win.Frm.FrmBaseInput
	{
		private System.Windows.Forms.Panel panel1;
		public  System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public  System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// The only data grid. Its column named by OperationColumnID holds the server ID, which is
		/// null for rows not yet inserted.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ReferButton;
		private System.ComponentModel.IContainer components = null;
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
        private string _MsgCode = string.Empty;
        private string _MsgLevel = string.Empty;
        /// <summary>
        /// Holds the Code from the Exception row of the last failed update. RowEditChange checks it
        /// for "206" and then resets it; a failed insert leaves it unchanged.
        /// </summary>
        private string ErrorCode="";


        public Gy_Presentiment_Msg_ObjectList()
		{
			// 该调用是 Windows 窗体设计器所必需的。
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_Presentiment_Msg_ObjectList));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.ReferButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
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
			this.toolBarBase.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.PrintSetButton,
																						   this.PrintButton,
																						   this.PrintViewButton,
																						   this.toolBarButton,
																						   this.DelButton,
																						   this.toolBarButton1,
																						   this.ReferButton,
																						   this.toolBarButton2,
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
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton1.Visible = false;
			// 
			// ReferButton
			// 
			this.ReferButton.ImageIndex = 7;
			this.ReferButton.Tag = "ReferButton";
			this.ReferButton.Text = "引用";
			this.ReferButton.Visible = false;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
			// panel2
			// 
			this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 360);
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
			this.gridInputAddRow.Resume = true;
			this.gridInputAddRow.ReturnData = true;
			this.gridInputAddRow.RowHeigth = 21;
			this.gridInputAddRow.Rows.Count = 9;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Size = new System.Drawing.Size(656, 360);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Bo" +
				"th;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:H" +
				"ighlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:" +
				"AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;Fo" +
				"reColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1" +
				"{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark" +
				";ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtot" +
				"al4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDa" +
				"rk;ForeColor:White;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.gridInputAddRow.Click += new System.EventHandler(this.gridInputAddRow_Click);
			// 
			// Gy_Presentiment_Msg_ObjectList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "Gy_Presentiment_Msg_ObjectList";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Gy_Presentiment_Msg_ObjectList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion		
         #region 预警编码属性
        /// <summary>
        /// An empty value skips the initial query in AddQueryMsgCode. The value is sent as its own
        /// table with each query, insert and update request, but not with a delete.
        /// </summary>
        [DescriptionAttribute("预警编码"), CategoryAttribute("新增")]
        #endregion
        public String MsgCode 
        {
            get { return _MsgCode; }
            set { _MsgCode = value; }
        }

          #region 预警级次属性
        [DescriptionAttribute("预警级次"), CategoryAttribute("新增")]
        #endregion
        public String MsgLevel 
        {
            get { return _MsgLevel; }
            set { _MsgLevel = value; }
        }

        #region 控件组外观编码属性
        [DescriptionAttribute("控件组外观编码"), CategoryAttribute("新增")]
        #endregion
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }

        }
        #region 行表示某操作表唯一ID标识ID属性
        /// <summary>
        /// Load sets this to "ObjectID". A null in that grid cell makes SaveRow insert rather than
        /// update, and makes DeleteRowOperation drop the row locally without calling the server.
        /// </summary>
        [DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同"), CategoryAttribute("新增")]
        #endregion
        public string OperationColumnID
        {
            get { return _OperationColumnID; }
            set { _OperationColumnID = value; }

        }
        #region 查询条件代码属性
        [DescriptionAttribute("查询条件代码"), CategoryAttribute("新增")]
        #endregion
        public string QueryConditionCode
        {
            get { return _QueryConditionCode; }
            set { _QueryConditionCode = value; }

        }
        #region 查询条件名称属性
        [DescriptionAttribute("查询条件名称"), CategoryAttribute("新增")]
        #endregion
        public string QueryConditionName
        {
            get { return _QueryConditionName; }
            set { _QueryConditionName = value; }

        }
        #region 查询条件代码内容属性
        [DescriptionAttribute("查询条件代码内容"), CategoryAttribute("新增")]
        #endregion
        public string QueryConditionCodeText
        {
            get { return _QueryConditionCodeText; }
            set { _QueryConditionCodeText = value; }

        }
        #region 查询条件名称内容属性
        [DescriptionAttribute("查询条件名称内容"), CategoryAttribute("新增")]
        #endregion
        public string QueryConditionNameText
        {
            get { return _QueryConditionNameText; }
            set { _QueryConditionNameText = value; }

        }
        #region Server端进行查询操作的对象代码属性
        [DescriptionAttribute("Server端进行查询操作的对象代码"), CategoryAttribute("新增")]
        #endregion
        public string ServerQueryOperationObjectCode
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }
        #region Server端进行插入操作的对象代码属性
        [DescriptionAttribute("Server端进行插入操作的对象代码"), CategoryAttribute("新增")]
        #endregion
        public string ServerInsertOperationObjectCode
        {
            get { return _ServerInsertOperationObjectCode; }
            set { _ServerInsertOperationObjectCode = value; }

        }
        #region Server端进行修改操作的对象代码属性
        [DescriptionAttribute("Server端进行修改操作的对象代码"), CategoryAttribute("新增")]
        #endregion
        public string ServerUpdateOperationObjectCode
        {
            get { return _ServerUpdateOperationObjectCode; }
            set { _ServerUpdateOperationObjectCode = value; }

        }
        #region Server端进行删除操作的对象代码属性
        [DescriptionAttribute("Server端进行删除操作的对象代码"), CategoryAttribute("新增")]
        #endregion
        public string ServerDelOperationObjectCode
        {
            get { return _ServerDelOperationObjectCode; }
            set { _ServerDelOperationObjectCode = value; }

        }

        #region 事件


        private void Gy_Presentiment_Msg_ObjectList_Load(object sender, System.EventArgs e)
        {
            // These are assigned on every Load, so any values a caller set before the form was
            // shown are replaced.
            OperationColumnID = "ObjectID";
            ServerQueryOperationObjectCode = "Gy_Presentiment_Msg_Object_QueryAll";
            ServerInsertOperationObjectCode = "Gy_Presentiment_Msg_Object_Insert";
            ServerUpdateOperationObjectCode = "Gy_Presentiment_Msg_Object_Update";
            ServerDelOperationObjectCode = "Gy_Presentiment_Msg_Object_Delete";

            InputControlsStylesCode = "Gy_Presentiment_Msg_ObjectList";
           
            // Setup uses InputControlsStylesCode, which is also the key passed to the print setup,
            // preview and print calls.
            CommonlyInputInitialize(InputControlsStylesCode, 0);


            // Rights are checked against the edit style name used in SecurityOperation, not
            // against this form's style code. Without those rights the grid becomes read-only and
            // delete is disabled, but the list is still queried.
            if (!SecurityOperation())
            {
                gridInputAddRow.AllowEditing = false;
                DelButton.Enabled = false;
            }
            AddQueryMsgCode();

        }


        /// <summary>
        /// Public so that it can be called again to reload; on success it replaces the grid's data
        /// source with the reply's BaseSetDataTable. MsgCode and MsgLevel are added to the request
        /// as two extra tables, so a direct call with an empty MsgCode still sends a request.
        /// </summary>
        public void QueryOperation()
        {

            AccessDataSet objectAccessDataSet = new AccessDataSet();
            DataSet tmpOutputData = objectAccessDataSet.CreatInDataSet(ServerQueryOperationObjectCode);

            tmpOutputData.Tables.Add(new Gy_BaseAddMsgCode().AddMsgCode(MsgCode));
            tmpOutputData.Tables.Add(new Gy_BaseAddMsgLevel().AddMsgLevel(MsgLevel));
            DataSet outputdata = new DataSet();


            // On failure the grid keeps its previous data and only the first Exception message is
            // shown.
            if (StaticVariable.sZENLEREXWebService.Execute(tmpOutputData, ref  outputdata))//调用Server端的查询操作
            {
                gridInputAddRow.GridDataSource = outputdata.Tables["BaseSetDataTable"];                  //将查询得到的返回数据加入到相应的控件视图
            }
            else
                MessageWindow.Show(outputdata.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region 工具条"ButtonClick"事件
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separators have no Tag and end here. Dispatch is by Tag string, so changing a Tag in
            // InitializeComponent stops its case from matching.
            if (e.Button.Tag == null)
                return;
            switch (e.Button.Tag.ToString())
            {
                case "DelButton":                                       //删除操作
                    {
                        DeleteRowOperation();
                        break;
                    }
                case "ReferButton":                                  //引用操作
                    {
                        ReferButtonOperation();
                        break;
                    }

                case "SysHelpButton":                               //系统帮助信息
                    {
                        // Sends F1 to the focused control, so help follows the same path as
                        // pressing the key.
                        SendKeys.Send("{F1}");
                        break;
                    }
                case "ExitButton":
                    {
                        // Moving to row 0 takes the grid off the current row, which can raise
                        // RowEditChange. If that save fails, the handler cancels and sets Row back
                        // to the edited row, and this check keeps the form open with the unsaved
                        // edit.
                        gridInputAddRow.Row = 0;
                        if (gridInputAddRow.Row != 0)
                            break;
                        this.Close();
                        break;
                    }
                case "PrintSetButton"://打印工具栏（设置）
                    {
                        PrintSetButtonOperation();
                        break;
                    }
                case "PrintButton":
                    {
                        PrintButtonOperation();
                        break;
                    }
                case "PrintViewButton":
                    {
                        PrintViewButtonOperation();
                        break;
                    }

            }
        }
        #endregion

        private void PrintSetButtonOperation()
        {
            PrintSetupOperation(this.InputControlsStylesCode);
        }


        private void PrintViewButtonOperation()
        {
            PrintViewOperation(this.InputControlsStylesCode, gridInputAddRow);//传入需要打印的网格

        }

        private void PrintButtonOperation()
        {
            PrintOperation(this.InputControlsStylesCode, gridInputAddRow);//传入需要打印的网格
        }

        #region 控件级事件

        #region "RowChange"事件
        /// <summary>
        /// e.Row is the row being left. On a failed save the move is cancelled and the cursor stays
        /// on that row. For example, an update that fails with Code 206 puts the cursor on that row
        /// in the column named 数量, which the grid must have, and clears ErrorCode so that a later
        /// failure with another code does not move the column.
        /// </summary>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {

            if (!SaveRow(e.Row))
            {
                e.Cancel = true;
                gridInputAddRow.Row = e.Row;
                if (ErrorCode == "206")//插入数据冲突
                {
                    gridInputAddRow.Col = gridInputAddRow.Cols["数量"].Index;
                    ErrorCode = "";
                }
            }

        }
        #endregion

        #region 插入或修改数据
        /// <summary>
        /// Returns true when the server accepts the row. Both paths send the row from
        /// GetGridRowData followed by MsgCode and MsgLevel tables.
        /// </summary>
        private bool SaveRow(int CurrentRow)
        {
            if (gridInputAddRow[CurrentRow, OperationColumnID] == null)
            {
                AccessDataSet objectAccessDataSet = new AccessDataSet();
                DataSet tmpDataset = objectAccessDataSet.CreatInDataSet(ServerInsertOperationObjectCode);
                tmpDataset.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
                tmpDataset.Tables.Add(new Gy_BaseAddMsgCode().AddMsgCode(MsgCode));//传入预警编码
                tmpDataset.Tables.Add(new Gy_BaseAddMsgLevel().AddMsgLevel(MsgLevel));//传入预警级次
                DataSet outputdata = new DataSet();


                if (StaticVariable.sZENLEREXWebService.Execute(tmpDataset, ref  outputdata))//与Server进行交换的返回数据
                {
                    // The insert reply carries the new ID in the Value column of row 0 of its
                    // ObjectID table. Writing it back into the ID cell makes the next save of the
                    // same row take the update path instead of inserting a duplicate.
                    gridInputAddRow[CurrentRow, OperationColumnID] = outputdata.Tables["ObjectID"].Rows[0]["Value"].ToString(); //成功插入后Server返回的ObjectID

                    return true;
                }
                else
                {
                    MessageWindow.Show(outputdata.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                AccessDataSet objectAccessDataSet = new AccessDataSet();
                DataSet tmpDataset = objectAccessDataSet.CreatInDataSet(ServerUpdateOperationObjectCode);
                tmpDataset.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));  //增加需要修改的行数据
                tmpDataset.Tables.Add(new Gy_BaseAddMsgCode().AddMsgCode(MsgCode));//传入预警编码
                tmpDataset.Tables.Add(new Gy_BaseAddMsgLevel().AddMsgLevel(MsgLevel));//传入预警级次

                DataSet outputdata = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(tmpDataset, ref  outputdata))//Server操作成功标志
                    return true;
                else
                {
                    MessageWindow.Show(outputdata.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Only the update path records the code, so the 206 handling in RowEditChange
                    // applies to failed updates alone.
                    ErrorCode = outputdata.Tables["Exception"].Rows[0]["Code"].ToString().Trim();//输出代码，判断数据数据冲突
                    return false;
                }
            }

        }
        #endregion



        #region 删除行事件
        /// <summary>
        /// Removes the current row. A row with an ID is removed from the grid only after the server
        /// confirms the delete, so a failed delete leaves the grid still matching the server.
        /// </summary>
        private void DeleteRowOperation()
        {


            // Nothing to delete when the grid holds only fixed rows.
            if (gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed)
                return;
            // With one fixed row this is row 0, the control row, which is never deleted.
            if (gridInputAddRow.Row == gridInputAddRow.Rows.Fixed - 1)  //如果当前行为控制行（第一行为控制行）
                return;
            if (gridInputAddRow[gridInputAddRow.Row, OperationColumnID] == null)
                gridInputAddRow.DelRow(gridInputAddRow.Row);
            else
            {
                AccessDataSet objectAccessDataSet = new AccessDataSet();
                DataSet tmpOutputData = objectAccessDataSet.CreatInDataSet(ServerDelOperationObjectCode);

                // The delete request names the row through a QueryCondition table with one
                // Name/Value pair: Name is always "ObjectID" and Value is the current cell of the
                // OperationColumnID column. MsgCode and MsgLevel are not sent.
                DataTable myQueryConditionTable = new DataTable("QueryCondition");
                myQueryConditionTable.Columns.Add("Name"); myQueryConditionTable.Columns.Add("Value");
                DataRow myRow = myQueryConditionTable.NewRow();
                myRow["Name"] = "ObjectID";
                myRow["Value"] = gridInputAddRow[gridInputAddRow.Row, OperationColumnID];
                myQueryConditionTable.Rows.Add(myRow);
                tmpOutputData.Tables.Add(myQueryConditionTable);

                DataSet outputdata = new DataSet();

                if (StaticVariable.sZENLEREXWebService.Execute(tmpOutputData, ref  outputdata))//Server返回操作成功
                    gridInputAddRow.DelRow(gridInputAddRow.Row);
                else
                    MessageWindow.Show(outputdata.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        #endregion

        #region 引用行事件
        /// <summary>
        /// Opens Gy_SendObjectRefer as a modal dialog for the grid name "gridQuery1". ReferButton
        /// is hidden in InitializeComponent, so this runs only if the button is made visible.
        /// </summary>
        private void ReferButtonOperation()
        {
            Gy_SendObjectRefer ObjectRefer = new Gy_SendObjectRefer();
            ObjectRefer.GridName = "gridQuery1";
            ObjectRefer.ShowDialog();
            if (ObjectRefer.SelectData != null)
            {
            }
        }
        #endregion
        #region 操作员权限控制
        /// <summary>
        /// Returns the result of CommonFunction.Security for the fixed edit style name; Load uses
        /// it to turn editing and delete on or off.
        /// </summary>
        private bool SecurityOperation()
        {
            string StyleName = "Gy_Presentiment_Msg_ObjectEdit";
            return CommonFunction.Security(StyleName, false);
        }
        #endregion


        private void gridInputAddRow_Click(object sender, System.EventArgs e)
        {
        }

        private void gridInputAddRow_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            GridInput ObjGrid = (GridInput)sender;
            string PreStr = "";
            if (ObjGrid[e.Row, e.Col] != null)
                PreStr = ObjGrid[e.Row, e.Col].ToString().Trim();
            if ((ObjGrid.Cols[e.Col].Name == "上限") || (ObjGrid.Cols[e.Col].Name == "下限"))
            {
                Gy_Presentiment_Msg_ObjectList ObjectRefer = new Gy_Presentiment_Msg_ObjectList();
            }
        }
        #endregion


        #region 预警添加编码
        /// <summary>
        /// Runs the initial query only when MsgCode is not blank after trimming; otherwise the grid
        /// stays as initialized. MsgCode starts as string.Empty, and a null assigned by a caller
        /// raises NullReferenceException at ToString.
        /// </summary>
        private void AddQueryMsgCode()
        {
            if (MsgCode.ToString().Trim() != "")//判断是否预警添加明细数据
            {
                 QueryOperation();
            }
        }
        #endregion
        #endregion
    }
}
