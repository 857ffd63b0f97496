/*
 * Edits the parameter rows attached to one report paragraph, shown in a bill-style form with a
 * grid. On load it sends the first Name/Value pair of ModelParaDscQuery to the query service,
 * shows the result in the grid, and fills the TargetSortCode and TargetSortName inputs from the
 * first result row. OperationState drives the toolbar: 0 means nothing was found and the form is
 * adding, 1 is editing after Update, and 2 is browsing saved data with Save disabled. Saving
 * writes the current TargetSortCode into ModelParaDscQuery and sends that table plus a copy of the
 * grid data to the insert or update service, chosen by OperationState. ModelParaDscQuery must hold
 * at least one row before the form loads, and GraphMode "03" changes how grid edits keep ItemCode
 * and TargetCode in step across rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Resources;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Pre
{
	/// <summary>
	/// 自动生成一个单据录入窗体，事件，方法基本完成，用户修改相应方法，添加自己的代码，可实现功能
	/// </summary>
	public class Pre_ModelParaDsc : FrmBill
	{
		//--------------------------------------------------------------
		// 增加修改删除ToolBar
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary>
		/// The detail grid; Load and DelButtonOperation re-fetch it by name through FindControl,
		/// and its GridDataSource is what Save sends to the server.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		//--------------------------------------------------------------
		#region 代码自动生成 定义变量及初始化变量 保留修改

	private string _GraphMode = String.Empty;// 再取得此变量，
	/// <summary>
	/// Backs ModelParaDscQuery, a Name/Value table whose row 0 is the query key sent on load and
	/// shown in Paragraph; Save adds or updates a TargetSortCode row in it before sending it.
	/// </summary>
	private DataTable _ModelParaDscQuery = null;
	/// <summary>
	/// Pre_ModelParaDsc构造函数
	/// </summary>
	public Pre_ModelParaDsc()
	{
		InitializeComponent();
	}
	#endregion
    #region Disponse

        /// <summary>
        /// 资源清理
        /// </summary>
        protected override void Dispose(bool disposing)
	{
		if( disposing )
		{
			if(components != null)
				components.Dispose();
		}
			base.Dispose( disposing );
		}
    #endregion

    #region InitializeComponent
    /// <summary>
    /// 屏幕Designer构造函数及属性
    /// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Besides layout, this binds the four server object codes that the query, insert, update and
	/// delete calls pass to CreatInDataSet, and wires the toolbar, F6 key, state-change and
	/// grid-edit handlers.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Pre_ModelParaDsc));
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.SaveButton,
																						   this.UpdateButton,
																						   this.DelButton,
																						   this.toolBarButton1,
																						   this.SysHelpButton,
																						   this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(678, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 2;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.SaveButton.ToolTipText = "保存单据(F6)";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Pushed = true;
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 13;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// gridInputAddRow
			// 
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
			this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			this.gridInputAddRow.Colmns = null;
			this.gridInputAddRow.ColumnInfo = "1,1,0,0,0,75,Columns:";
			this.gridInputAddRow.CopyOperation = false;
			this.gridInputAddRow.DataRows = 8;
			this.gridInputAddRow.DataTableName = "";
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
			this.gridInputAddRow.Rows.Count = 1;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;WordWrap:True;Border:Flat,1,Control" +
				"Dark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{Back" +
				"Color:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{B" +
				"ackColor:AppWorkspace;Border:Flat,1,ControlDar" +
				"kDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:C" +
				"ontrolDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:" +
				"White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackCol" +
				"or:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeCol" +
				"or:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 0;

			// 
			// UpdateButton
			// 
			this.UpdateButton.ImageIndex = 1;
			this.UpdateButton.Tag = "UpdateButton";
			this.UpdateButton.Text = "修改";
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 3;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
			this.DelButton.ToolTipText = "删除一条纪录";
			// 
			// Pre_ModelParaDsc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.GridInputName = "gridInputAddRow";
			this.InputTextStylesCode = "Pre_ModelParaDsc";
			this.Name = "Pre_ModelParaDsc";
			this.ServerDelOperationObjectCode = "Pre_ModelParaDsc_Delete";
			this.ServerInsertOperationObjectCode = "Pre_ModelParaDsc_Insert";
			this.ServerQueryOperationObjectCode = "Pre_ModelParaDsc_QueryAll";
			this.ServerUpdateOperationObjectCode = "Pre_ModelParaDsc_Update";
			this.Text = "FrmBill---新增";
			this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Pre_ModelParaDsc_InputGridCellEditChange);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Pre_ModelParaDsc_KeyDown);
			this.OperationStateChange += new System.EventHandler(this.Pre_ModelParaDsc_OperationStateChange);
			this.Load += new System.EventHandler(this.Pre_ModelParaDsc_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();

		}
    #endregion


        #region FrmBill 公共方法 保留修改
        #region 1._QueryOperation 查询操作内部调用函数
		/// <summary>
		/// 查询操作内部调用
		/// </summary>
        public void QueryOperation()
        {
            //调用查询数据服务端方法
            AccessDataSet objAccessDataSet = new AccessDataSet();//服务询问数据集
            // CreatInDataSet builds the request for the named server object; the condition table
            // built below is added to it before Execute.
            DataSet objQueryCondition = objAccessDataSet.CreatInDataSet(ServerQueryOperationObjectCode);//取得所有服务需要的对象

            DataTable QueryConditionTable = new DataTable("QueryCondition");//服务查询约束条件
            QueryConditionTable.Columns.Add("Name");
            QueryConditionTable.Columns.Add("Value");

            DataRow NewRow = QueryConditionTable.NewRow();
            // Only row 0 of ModelParaDscQuery is used as the query condition, whatever other rows
            // the table holds.
            NewRow["Name"] = ModelParaDscQuery.Rows[0]["Name"];
            NewRow["Value"] = ModelParaDscQuery.Rows[0]["Value"];
            QueryConditionTable.Rows.Add(NewRow);
            objQueryCondition.Tables.Add(QueryConditionTable);

            DataSet objOutDataSet = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(objQueryCondition, ref objOutDataSet))
            {
                // The service returns its rows in a table named BaseSetDataTable; one or more rows
                // means saved parameters exist.
                if (objOutDataSet.Tables["BaseSetDataTable"].Rows.Count >= 1)//有数据
                {
                    BillBrowseData(objOutDataSet, false);
                    //显示默认值
                    MyInputText txtTargetSortCode = (MyInputText)CommonFunction.FindControl(this, "TargetSortCode");
                    // The target sort code and name are read only from the first result row.
                    txtTargetSortCode.Text = objOutDataSet.Tables["BaseSetDataTable"].Rows[0]["TargetSortCode"].ToString();

                    txtTargetSortCode = (MyInputText)CommonFunction.FindControl(this, "TargetSortName");
                    txtTargetSortCode.Text = objOutDataSet.Tables["BaseSetDataTable"].Rows[0]["TargetSortName"].ToString();

                    // State 2 is browse mode; Load and Pre_ModelParaDsc_OperationStateChange set
                    // the buttons from this value.
                    OperationState = 2;

                }
                else OperationState = 0;					//无数据
            }
            else
            {
                // On failure the reply carries an Exception table whose first row holds the
                // message, and OperationState is left as it was.
                MessageWindow.Show(objOutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
        #region 2.1 保存操作按钮 增加 修改保存
        /// <summary>
        /// 保存操作按钮
        /// </summary>
        private void SaveButtonOperation()
        {
            // Checks run in this order, and each failure returns before any server call: base bill
            // validation, no parameter table, an empty Paragraph, then an empty TargetSortCode.
            if (!BillDataValidity())							//FrmBill类的方法
                return;

            if (_ModelParaDscQuery == null)
                return;

            // The literal text "null" is treated the same as a blank value.
            if (FindControl("Paragraph").Text == "null" || FindControl("Paragraph").Text.Trim() == "")
            {
                MessageWindow.Show("请刷新报告段落列表！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (FindControl("TargetSortCode").Text == "null" || FindControl("TargetSortCode").Text.Trim() == "")
            {
                MessageWindow.Show("指标类型不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //add
            DataRow[] existRows = _ModelParaDscQuery.Select("Name = 'TargetSortCode'");
            // Update-or-add: the first row named TargetSortCode gets the new value, else one is
            // appended, so repeated saves change that row instead of adding more.
            if (existRows.Length > 0)
                existRows[0]["Value"] = FindControl("TargetSortCode").Text;
            else
            {
                DataRow newRow = _ModelParaDscQuery.NewRow();
                newRow["Name"] = "TargetSortCode";
                newRow["Value"] = FindControl("TargetSortCode").Text;
                _ModelParaDscQuery.Rows.Add(newRow);
            }

            //------------------------------------------------
            if (OperationState == 0)//增加状态
            {
                //调用数据保存服务端方法
                AccessDataSet objAccessDataSet = new AccessDataSet();			//服务询问数据集
                // Insert request; copies are added because a DataTable can belong to only one
                // DataSet, so the form's own tables stay usable after this request is disposed.
                DataSet objPreRecDiseaseDsc = objAccessDataSet.CreatInDataSet(ServerInsertOperationObjectCode);//取得所有服务需要的对象
                objPreRecDiseaseDsc.Tables.Add(_ModelParaDscQuery.Copy());
                objPreRecDiseaseDsc.Tables.Add(((GridInput)FindControl("gridInputAddRow")).GridDataSource.Copy());
                DataSet objOutDataSet = null;
                if (StaticVariable.sZENLEREXWebService.Execute(objPreRecDiseaseDsc, ref objOutDataSet))
                {
                    MessageWindow.Show("保存成功！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Reloading after an insert refreshes the grid from the server;
                    // DelButtonOperation treats a row as saved only when its ParaId is non-null.
                    QueryOperation();
                    OperationState = 2;
                }
                else MessageWindow.Show(objOutDataSet.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Both DataSets exist only for this one call and are disposed here.
                if (objOutDataSet != null) objOutDataSet.Dispose();
                objPreRecDiseaseDsc.Dispose();
            }

                //----------------------
            else//修改状态
            {
                // Update path, taken for any OperationState other than 0; unlike insert it does
                // not reload the grid afterwards.
                AccessDataSet objAccessDataSet = new AccessDataSet();			//服务询问数据集
                DataSet objPreRecDiseaseDsc = objAccessDataSet.CreatInDataSet(ServerUpdateOperationObjectCode);//取得所有服务需要的对象
                objPreRecDiseaseDsc.Tables.Add(_ModelParaDscQuery.Copy());
                objPreRecDiseaseDsc.Tables.Add(((GridInput)FindControl("gridInputAddRow")).GridDataSource.Copy());

                DataSet objOutDataSet = null;
                if (StaticVariable.sZENLEREXWebService.Execute(objPreRecDiseaseDsc, ref objOutDataSet))
                {
                    MessageWindow.Show("保存成功！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.OperationState = 2;
                }
                else MessageWindow.Show(objOutDataSet.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (objOutDataSet != null) objOutDataSet.Dispose();
                objPreRecDiseaseDsc.Dispose();
            }
        }
        #endregion
        #region 2.2 修改操作按钮触发的方法
        /// <summary>
		/// 修改操作按钮触发的方法
		/// </summary>
		private void UpdateButtonOperation()
		{
			// State 1 makes the next Save take the update branch; Update is disabled until a
			// successful save sets state 2 again.
			this.OperationState = 1;
			this.SaveButton.Enabled = true;
			this.UpdateButton.Enabled = false;
		}
		#endregion
		#region 2.3 删除操作按钮 注意修改
		/// <summary>
		/// 删除操作按钮
		/// </summary>
		private void DelButtonOperation()
		{
			//检查更改状态
			gridInputAddRow= (GridInput)FindControl("gridInputAddRow");
            //增加点击表头判断
            if (gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed || gridInputAddRow.Row == gridInputAddRow.Rows.Fixed - 1)
                return;


            // A row with no ParaId was never saved, so it is removed from the grid without a
            // server call.
            if (gridInputAddRow[gridInputAddRow.Row, "ParaId"] == null)//新增
            {
                gridInputAddRow.DelRow(gridInputAddRow.Row);
                return;
            }

            AccessDataSet objAccessDataSet = new AccessDataSet();			//服务询问数据集
            // The delete request carries the row's ParaId as its condition plus a copy of the
            // paragraph parameter table.
            DataSet objQueryCondition = objAccessDataSet.CreatInDataSet(ServerDelOperationObjectCode);//取得所有服务需要的对象

            DataTable QueryConditionTable = new DataTable("QueryCondition");//服务查询约束条件
            QueryConditionTable.Columns.Add("Name");
            QueryConditionTable.Columns.Add("Value");

            DataRow NewRow = QueryConditionTable.NewRow();
            NewRow["Name"] = "ParaId";
            NewRow["Value"] = gridInputAddRow[gridInputAddRow.Row, "ParaId"];
            QueryConditionTable.Rows.Add(NewRow);
            objQueryCondition.Tables.Add(QueryConditionTable);
            objQueryCondition.Tables.Add(_ModelParaDscQuery.Copy());
            DataSet objOutDataSet = null;
            // The grid row is removed only when the server call succeeds; otherwise it stays in
            // place.
            if (StaticVariable.sZENLEREXWebService.Execute(objQueryCondition, ref objOutDataSet))
                gridInputAddRow.DelRow(gridInputAddRow.Row);
        }
        #endregion
        #endregion

        #region 被父窗口隐藏，隐藏的方式参照父窗体
        /// <summary>
        /// Buttons are told apart by the Tag strings set in InitializeComponent; a button without a
        /// Tag, such as the separator, does nothing.
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null) return;

			switch(e.Button.Tag.ToString())
			{
				case "SaveButton":			//保存操作按钮
					SaveButtonOperation();
					break;
				case "UpdateButton":		//更改操作按钮
					UpdateButtonOperation();
					break;
				case "DelButton":			//删除操作按钮
					DelButtonOperation();
					break;
				case "SysHelpButton":		//帮助
					// Help is raised by sending an F1 keystroke to the active window.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":			//关闭操作按钮
					this.Close();
					break;

			}	
		}
		//------------------------------------
		#region 默认方法

	
		private void Pre_ModelParaDsc_Load(object sender, System.EventArgs e)
		{
			// Order matters here: the grid is fetched, then QueryOperation sets OperationState to
			// 0 or 2, and only then are the buttons set from that state and from the rights check.
			gridInputAddRow = (GridInput)FindControl("gridInputAddRow");
			QueryOperation();

            #region 增加小的特殊处理
            // Paragraph shows the value of row 0 of ModelParaDscQuery and is locked against
            // editing.
            MyInputText txt = (MyInputText)CommonFunction.FindControl(this, "Paragraph");
            txt.Text = ModelParaDscQuery.Rows[0]["Value"].ToString();
            txt.Enabled = false;
            #endregion
            bool blnSecurity = SecurityOperation();

			if (!blnSecurity) 
			{
				gridInputAddRow.AllowEditing=false;
				this.UpdateButton.Enabled = false;
			}
			

			// Example: with data found and rights granted, the grid is read-only, Save is off, and
			// Update and Delete are on; with no data, the grid and Save follow the rights, and
			// Update and Delete are off.
			if (this.OperationState==2)//没有删除，<1>查询结果为空时状态为0；<2>查询结果不为空
			{
				gridInputAddRow.AllowEditing=false;
				this.SaveButton.Enabled = false;
				this.UpdateButton.Enabled = blnSecurity;
				this.DelButton.Enabled = true;
			}
			else
			{
				gridInputAddRow.AllowEditing=blnSecurity;
				this.SaveButton.Enabled = blnSecurity;
				this.UpdateButton.Enabled = false;
				this.DelButton.Enabled = false;
			}//operationstate
		}
		#endregion



		private void Pre_ModelParaDsc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Keys eKeyCode = e.KeyCode;

			switch(eKeyCode)
			{

				// F6 saves only while the Save button is enabled, so the shortcut obeys the same
				// state and rights as the toolbar.
				case Keys.F6: 


					if (this.SaveButton.Enabled) SaveButtonOperation();
					break;
			}//switch		
		}

        private void Pre_ModelParaDsc_OperationStateChange(object sender, System.EventArgs e)
        {
            // Only state 2 is handled; in other states the buttons keep whatever was set earlier.
            if (this.OperationState == 2)//屏蔽保存按钮
            {
                this.SaveButton.Enabled = false;
                this.UpdateButton.Enabled = true;
                this.DelButton.Enabled = true;
            }
        }

        #region GridCellEditChange
        /// <summary>
        /// Keeps the item and target cells of an edited row aligned with grid row 1 after a
        /// TargetCode or ItemCode edit. In GraphMode "03" all rows share one item: a target edit on
        /// a row with no item copies row 1's item, and a changed item prompts to apply it upward or
        /// revert. In other modes, a row whose target differs from row 1 gets row 1's item, and one
        /// whose item differs gets row 1's target.
        /// </summary>
        private void Pre_ModelParaDsc_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            GridInput gridInput1 = (GridInput)sender;

            // Row 0 is the header; row 1 is the reference row that the edited row is compared
            // with.
            if (e.Row >= 1)
            {
                bool blnInputTargetName = false, blnInputItemName = false; ;
                // These flags test the name cells of the edited row, and they are read before any
                // copying below.
                if (gridInput1[e.Row, "TargetName"] != null) blnInputTargetName = true;
                if (gridInput1[e.Row, "ItemName"] != null) blnInputItemName = true;

                if (gridInput1.Cols[e.Col].Name == "TargetCode")
                {
                    if (this.GraphMode == "03")
                    {
                        if ((blnInputTargetName == true) && (blnInputItemName == false))
                        {
                            gridInput1[e.Row, "ItemCode"] = gridInput1[1, "ItemCode"];
                            gridInput1[e.Row, "ItemName"] = gridInput1[1, "ItemName"];
                        }
                    }
                    else
                    {
                        if ((blnInputTargetName == true) && !object.Equals(gridInput1[e.Row, "TargetCode"], gridInput1[1, "TargetCode"]))
                        {
                            gridInput1[e.Row, "ItemCode"] = gridInput1[1, "ItemCode"];
                            gridInput1[e.Row, "ItemName"] = gridInput1[1, "ItemName"];
                        }
                    }
                }
                if (gridInput1.Cols[e.Col].Name == "ItemCode")
                {
                    if (this.GraphMode == "03")
                    {
                        if (blnInputItemName == true && !object.Equals(gridInput1[e.Row, "ItemCode"], gridInput1[1, "ItemCode"]))
                        {
                            // Example: rows 1 to 3 hold item A and the user sets row 3 to B; Yes
                            // writes B into rows 1 to 3, while No puts A back into row 3.
                            if (MessageBox.Show("只能有一个项目，是否改变？", StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // If the user confirms, rows 1 through the edited row take the new
                                // item. Rows below the edited row keep their old item.
                                for (int i = 1; i <= e.Row; i++)
                                {
                                    gridInput1[i, "ItemCode"] = gridInput1[e.Row, "ItemCode"];
                                    gridInput1[i, "ItemName"] = gridInput1[e.Row, "ItemName"];
                                }
                            }
                            else
                            {
                                gridInput1[e.Row, "ItemCode"] = gridInput1[1, "ItemCode"];
                                gridInput1[e.Row, "ItemName"] = gridInput1[1, "ItemName"];
                            }
                        }
                    }
                    else
                    {
                        if (blnInputItemName == true && !object.Equals(gridInput1[e.Row, "ItemCode"], gridInput1[1, "ItemCode"]))
                        {
                            gridInput1[e.Row, "TargetCode"] = gridInput1[1, "TargetCode"];
                            gridInput1[e.Row, "TargetName"] = gridInput1[1, "TargetName"];
                        }
                    }
                }
            }
        }

        #endregion
        #endregion

        //--------------------------------------------------------------
        private bool SecurityOperation()
		{
			// Rights are checked against the code "Pre_ModelPara"; a false result makes Load lock
			// the grid and disable Save and Update.
			string SecurityObjectCode = "Pre_ModelPara";
			return CommonFunction.Security(SecurityObjectCode, false);
		}

		//system proc

		#region 系统属性GraphMode
		public string GraphMode
		{
			get{return _GraphMode;}
			set{_GraphMode=value;}
		}
		#endregion
		
		#region 系统属性ModelParaDscQuery
		/// <summary>
		/// Must hold at least one Name/Value row before Load, because Load and QueryOperation both
		/// read row 0.
		/// </summary>
		public DataTable ModelParaDscQuery
		{
			get{return _ModelParaDscQuery;}
			set{_ModelParaDscQuery=value;}
		}
		#endregion

	}//class
}//namespace
