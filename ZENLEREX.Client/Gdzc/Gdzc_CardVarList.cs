/*
 * Four Windows Forms screens for fixed-asset change records: two list forms built on FrmList, each
 * paired with a query-condition dialog built on FrmQueryConditionInput. Each list form sends
 * toolbar clicks, matched on the button's Tag string, to query, refresh, delete or generate
 * operations. Querying either opens the matching dialog and copies its QueryCondition onto the
 * list, or reuses the condition already held, then runs the inherited QueryOperation. Delete and
 * generate build a DataSet from AccessDataSet, add a "QueryCondition" table of Name/Value rows,
 * and send it through StaticVariable.sZENLEREXWebService.Execute. On failure they show the message
 * carried in the returned DataSet.
 */
using System ;
using System.Windows.Forms ;
using System.ComponentModel ;
using System.Data ;
using System.Drawing ;
using ZENLEREX.Win.Frm ;
using ZENLEREX.Win.Common ;
using ZENLEREX.Win.UserControl.InputBox;
using ZENLEREX.Win.UserControl.InputText;


namespace ZENLEREX.Client.Gdzc
{
	//资产卡片变动列表
	public class Gdzc_CardVarList : FrmList
	{
		/// <summary>
		/// The Tag strings given to these buttons in InitializeComponent are what
		/// BaseSettoolBar_ButtonClick switches on, so a Tag and its case label must change
		/// together.
		/// </summary>
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton RefreshButton;

		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolBarButton DeleteButton;
        /// <summary>
        /// Backing fields for the CardID, AssetCode, AssetName and Model properties; each starts as
        /// an empty string rather than null.
        /// </summary>
        private string sCardID = string.Empty; 
        private string _AssetCode = string.Empty;
        private string _AssetName = string.Empty;
        private string _Model = string.Empty;

        public Gdzc_CardVarList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_CardVarList));
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.DeleteButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Location = new System.Drawing.Point(0, 90);
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.gridQuery1.Size = new System.Drawing.Size(616, 267);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AddButton,
            this.DeleteButton,
            this.toolBarButton1,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1272, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(616, 48);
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
			// AddButton
			// 
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.AddButton.Visible = false;
			// 
			// DeleteButton
			// 
			this.DeleteButton.ImageIndex = 5;
			this.DeleteButton.Tag = "DeleteButton";
			this.DeleteButton.Text = "删除";
			this.DeleteButton.Visible = true;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton1.Visible = false;
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// Gdzc_CardVarList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(616, 357);
			this.BrowseQueryConditionColmnsCode = "CardID";
			this.InputControlsStylesCode = "Gdzc_CardVarList";
			this.Name = "Gdzc_CardVarList";
			this.ServerDelOperationObjectCode = "Gdzc_Change_Delete";
			this.ServerQueryOperationObjectCode = "Gdzc_CardVarList_QueryAll";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.Model_OrderStatList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion


		#region 窗体属性

        public String CardID
        {
            get { return sCardID; }
            set { sCardID = value; }
        }

		public string AssetCode
		{			set { _AssetCode = value; }			 get { return _AssetCode; }		}

		public string AssetName
		{			set { _AssetName = value; }			get { return _AssetName; }		}
		
        public string Model
		{			set { _Model = value; }			 get { return _Model; }		}
		#endregion

		#region Button Operation Fuction
		/// <summary>
		/// With bShowDialog true the modal dialog is shown, and the method returns early when its
		/// QueryCondition is null, leaving the grid as it was. Otherwise the condition is copied
		/// here and the dialog's TitleCondition is written into TitleBar. With false (Refresh, or
		/// Load when ShowFormQuery is set) the current condition is reused.
		/// </summary>
		private   void QueryButtonOperation(bool bShowDialog)
		{
			if (bShowDialog)
			{   
				Gdzc_CardVarListQc oDialog = new Gdzc_CardVarListQc();
				oDialog.ShowDialog();
				if (oDialog.QueryCondition!=null)
				{
					this.QueryCondition = oDialog.QueryCondition;
					CommonProcess oCommonProcess = new CommonProcess();
					oCommonProcess.BrowseRowData(this.TitleBar  , "QueryCondition", oDialog.TitleCondition );   
				}
				else
					return;
			}

			// This guard makes Refresh do nothing until some query condition has been set.
			if (this.QueryCondition != null) 
				this.QueryOperation();
			
		}
		
		private   void DeleteButtonOperation()
		{
			// Returns when the grid holds only its fixed header rows, or when the cursor sits on
			// the last fixed row. For example, with Rows.Fixed = 1 and Rows.Count = 1 there is no
			// data row to delete.
			if ((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)||
				(this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)) return;

			if (MessageWindow.Show("请确认是否删除当前记录？",StaticVariable.MessageBoxTitle,
				MessageBoxButtons.OKCancel,MessageBoxIcon.Question ) != DialogResult.OK)
				return;


			// The operation code passed here is the same one set as ServerDelOperationObjectCode
			// in InitializeComponent.
			DataSet lDataSet = new AccessDataSet().CreatInDataSet("Gdzc_Change_Delete");

			DataTable myDataTable = new DataTable("QueryCondition");
			myDataTable.Columns.Add("Name"); 
			myDataTable.Columns.Add("Value"); 

			DataRow myDataRow;
			myDataRow = myDataTable.NewRow();
			myDataRow["Name"]  = "ChangeID";
            // A null ChangeID cell is sent as an empty string instead of calling ToString on null.
            if (this.gridQuery1[this.gridQuery1.Row, "ChangeID"] != null)
				myDataRow["Value"] = this.gridQuery1[this.gridQuery1.Row, "ChangeID"].ToString().Trim();
			else
				myDataRow["Value"] = "";
			myDataTable.Rows.Add(myDataRow);


			myDataRow = myDataTable.NewRow();
			myDataRow["Name"]  = "DetailID";
			myDataRow["Value"] = this.gridQuery1[this.gridQuery1.Row, "DetailID"].ToString().Trim();
			myDataTable.Rows.Add(myDataRow);

			lDataSet.Tables.Add(myDataTable);

			DataSet lReturnDataSet = null;
			// Execute returns true on success. The row is then removed from the grid locally
			// rather than requeried. On failure the text comes from the first row of the returned
			// "Exception" table.
			if (StaticVariable.sZENLEREXWebService.Execute(lDataSet, ref  lReturnDataSet))
			{
				this.gridQuery1.Rows.Remove (this.gridQuery1.Row);
			}
			else
			{
				MessageWindow.Show(lReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK,	MessageBoxIcon.Stop);
			}
		}

		#endregion

		#region 事件处理
		/// <summary>
		/// Buttons with a null Tag, such as the separators, are ignored. Tags with no case, such as
		/// the hidden AddButton, fall through and do nothing.
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag==null) return;
			
			switch(e.Button.Tag.ToString())
			{
				case "QueryButton" :       
					this.QueryButtonOperation(true);
					break;
				case "RefreshButton":       
					this.QueryButtonOperation(false);
					break;
				case "DeleteButton":       
					this.DeleteButtonOperation();
					break;
				case "SysHelpButton":
					// Sends an F1 keystroke, so help goes through the same path as pressing F1.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":        
					this.Close();
					break;
			}
		}


		/// <summary>
		/// When ShowFormQuery is set, the list is filled from the existing condition without a
		/// dialog and the handler stops. Otherwise the query dialog opens as soon as the form
		/// loads.
		/// </summary>
		private void Model_OrderStatList_Load(object sender, System.EventArgs e)
		{
			if (this.ShowFormQuery) this.QueryButtonOperation(false);
			if (this.ShowFormQuery) return;
			this.QueryButtonOperation(true);			
		}

		#endregion
	}

	//资产卡片变动列表查询条件
	public class Gdzc_CardVarListQc : FrmQueryConditionInput
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Gdzc_CardVarListQc()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// DefaultButton
			// 
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// Gdzc_CardVarListQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Gdzc_CardVarListQc";
			this.Name = "Gdzc_CardVarListQc";
			this.StateExplain = false;
			this.Text = "资产卡片变动列表查询条件";

		}
		#endregion


		#region 事件
		/// <summary>
		/// Restores the dialog's input controls through the inherited InputControlResume.
		/// </summary>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
		}

		/// <summary>
		/// The dialog closes only when CreateQueryConditionString reports success; otherwise it
		/// stays open for correction.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if (this.CreateQueryConditionString()) this.Close();
		}
		#endregion
	}

	//设备变动单查询
	public class Gdzc_DevVariList : FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton SeparatorButton1;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton AbandonCheckButton;
		private System.Windows.Forms.ToolBarButton SeparatorButton2;


        private string sKjYear;
        private string sPeriod;

		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DataSet dsQueryConditionForm = new DataSet();

		public Gdzc_DevVariList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_DevVariList));
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.SeparatorButton1 = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
			this.SeparatorButton2 = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Location = new System.Drawing.Point(0, 90);
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.gridQuery1.Size = new System.Drawing.Size(592, 233);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.QueryButton,
            this.SeparatorButton1,
            this.CheckButton,
            this.AbandonCheckButton,
            this.SeparatorButton2,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(592, 48);
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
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
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "录入查询条件";
			// 
			// SeparatorButton1
			// 
			this.SeparatorButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// CheckButton
			// 
			this.CheckButton.ImageIndex = 14;
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "生成";
			// 
			// AbandonCheckButton
			// 
			this.AbandonCheckButton.ImageIndex = 15;
			this.AbandonCheckButton.Tag = "AbandonCheckButton";
			this.AbandonCheckButton.Text = "弃审";
			this.AbandonCheckButton.Visible = false;
			// 
			// SeparatorButton2
			// 
			this.SeparatorButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// Gdzc_DevVariList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Gdzc_DevVariList";
			this.Name = "Gdzc_DevVariList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Gdzc_DevVari_ConditionQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.Gdzc_DevVariList_Activated);
			this.Load += new System.EventHandler(this.Gdzc_DevVariList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		#region Button Operation Fuction
		/// <summary>
		/// Unlike the card list, refresh here calls QueryOperation without checking for a null
		/// condition. The TitleBar is also filled from QueryCondition itself rather than from a
		/// TitleCondition.
		/// </summary>
		private void QueryButtonOperation(bool bShowDialog)
		{
			if (bShowDialog)
			{   
				Gdzc_DevVariQc oDialog = new Gdzc_DevVariQc();
				oDialog.ShowDialog();
				if (oDialog.QueryCondition!=null)
				{
					this.QueryCondition = oDialog.QueryCondition;
					CommonProcess oCommonProcess = new CommonProcess();
					oCommonProcess.BrowseRowData(this.TitleBar  , "QueryCondition", oDialog.QueryCondition );   
				}
				else
					return;
			}

			this.QueryOperation();

		}
		#endregion

		#region 事件处理

		/// <summary>
		/// This list has no delete case. AbandonCheckButton is hidden and has no case, so it is
		/// never dispatched.
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag==null) return;
			
			switch(e.Button.Tag.ToString())
			{
				case "QueryButton" :       
					this.QueryButtonOperation(true);
					break;
				case "CheckButton":        
					this.CheckButtonOperation();
					break;
				case "RefreshButton":
					this.QueryButtonOperation(false);
					break;
				case "SysHelpButton":
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":        
					this.Close();
					break;
			}
		}

		/// <summary>
		/// Activated fires every time the form gains focus. IsFirstLoad limits the dialog to the
		/// first activation, and only when ShowFormQuery is off, because Load handles that case.
		/// Refresh repaints the form before the modal dialog covers it.
		/// </summary>
		private void Gdzc_DevVariList_Activated(object sender, System.EventArgs e)
		{
			if (this.ShowFormQuery) return;
			
			if (this.IsFirstLoad == true ) 
			{
				this.Refresh();
				this.IsFirstLoad = false;
				this.QueryButtonOperation(true);
			}
		}

		private void Gdzc_DevVariList_Load(object sender, System.EventArgs e)
		{
			if (this.ShowFormQuery) this.QueryButtonOperation(false);
		}


		#endregion

        /// <summary>
        /// Generates the change bill in the selected row. It checks in turn that data rows exist,
        /// that CheckerName is empty, that the bill date lies inclusively within the company's
        /// current period, and that the date is not before CurrentMaxDateTime. Only then does it
        /// send Gdzc_DevVariList_Check.
        /// </summary>
        private void CheckButtonOperation() 
        {

            // Unlike the delete check, this one does not test whether the cursor sits on a fixed
            // row.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed) return;

            // A non-empty CheckerName marks a bill that has already been generated, so it is
            // refused.
            if (this.gridQuery1[this.gridQuery1.Row, "CheckerName"].ToString() != "")
            {
                MessageWindow.Show("当前变动单已生成，不能再次生成！", StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

			// Convert.ToDateTime throws FormatException when the cell text cannot be parsed as a
			// date.
			DateTime lBillDate = System.Convert.ToDateTime(this.gridQuery1[this.gridQuery1.Row, "BillDate"].ToString().Trim()); 

			// Period boundaries come from a Gdzc_Common built for the selected row's company, so
			// different companies can have different current periods.
			string CompanyID = this.gridQuery1.Rows[this.gridQuery1.Row]["CompanyID"].ToString().Trim();
            Gdzc_Common myCommon = new Gdzc_Common(CompanyID);

			DateTime lBeginDate = System.Convert.ToDateTime(myCommon.CurrentBeginDate);
			DateTime lEndDate = System.Convert.ToDateTime(myCommon.CurrentEndDate);
			DateTime lMaxDateTime = System.Convert.ToDateTime(myCommon.CurrentMaxDateTime);

			//检查日期有效性
			if (lBillDate < lBeginDate || lBillDate > lEndDate)
			{
				MessageWindow.Show("\"变动日期\"为非当前会计期间日期,不能进行资产变动！",StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK,MessageBoxIcon.Stop ); 
				return;
			}

			// This test runs after the period check. For example, a bill dated on day 5 of the
			// current period is still refused if CurrentMaxDateTime is day 10 of that period.
			if (lBillDate < lMaxDateTime)
			{
				MessageWindow.Show("\"变动日期\"小于计提折旧日期,不能进行资产变动！",StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK,MessageBoxIcon.Stop ); 
				return;
			}

 

			DataTable myDataTable = new DataTable("QueryCondition");
            myDataTable.Columns.Add("Name");
            myDataTable.Columns.Add("Value");

            DataRow myDataRow;

            myDataRow = myDataTable.NewRow();
            myDataRow["Name"]  = "ChangeID";
            myDataRow["Value"] = this.gridQuery1[this.gridQuery1.Row, "ChangeID"].ToString();
            myDataTable.Rows.Add(myDataRow);

			//增加标志位表示 是验收变动单还是其他
			myDataRow = myDataTable.NewRow();
			myDataRow["Name"]  = "ReduceFlag";
			myDataRow["Value"] = this.gridQuery1[this.gridQuery1.Row, "ReduceFlag"].ToString();
			myDataTable.Rows.Add(myDataRow);

            myDataRow = myDataTable.NewRow();
            myDataRow["Name"]  = "BillDate";
            myDataRow["Value"] = this.gridQuery1[this.gridQuery1.Row, "BillDate"].ToString();
            myDataTable.Rows.Add(myDataRow);

            myDataRow = myDataTable.NewRow();
            myDataRow["Name"]  = "KjYear";
            // KjYear and Period are taken from the company's current period, not derived from the
            // bill date.
            myDataRow["Value"] = myCommon.CurrentYear;
            myDataTable.Rows.Add(myDataRow);

            myDataRow = myDataTable.NewRow();
            myDataRow["Name"]  = "Period";
            myDataRow["Value"] = myCommon.CurrentPeriod;
            myDataTable.Rows.Add(myDataRow);

            myDataRow = myDataTable.NewRow();
            myDataRow["Name"]  = "Checker";
            // The current operator code and StaticVariable.NewDateTime are sent as the checker and
            // the check date.
            myDataRow["Value"] = StaticVariable.OperationUserCode;
            myDataTable.Rows.Add(myDataRow);

            myDataRow = myDataTable.NewRow();
            myDataRow["Name"]  = "CheckDate";
            myDataRow["Value"] = StaticVariable.NewDateTime.ToString(); 
            myDataTable.Rows.Add(myDataRow);

			DataSet lDataSet = new AccessDataSet().CreatInDataSet("Gdzc_DevVariList_Check");

			lDataSet.Tables.Add(myDataTable);

			DataSet lReturnDataSet = null;
			// On success the list is requeried so the new CheckerName shows, which blocks a second
			// generate. On failure the message comes from the first table of the returned DataSet.
			if (StaticVariable.sZENLEREXWebService.Execute(lDataSet, ref  lReturnDataSet))
			{

				this.QueryOperation();

				MessageWindow.Show("生成完毕！",StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);

				lDataSet.Dispose();
			}
			else
			{
				lDataSet.Dispose();
				MessageWindow.Show(lReturnDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK,	MessageBoxIcon.Stop);
			}
        }


	}


	public class Gdzc_DevVariQc : FrmQueryConditionInput
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Gdzc_DevVariQc()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// OkButton
			// 
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// Gdzc_DevVariQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Gdzc_DevVariQc";
			this.Name = "Gdzc_DevVariQc";
			this.StateExplain = false;
			this.Text = "设备变动单查询条件";

		}
		#endregion

		#region 事件
		/// <summary>
		/// Resets the condition inputs through InputControlResume.
		/// </summary>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
		}

		/// <summary>
		/// The dialog closes only when CreateQueryConditionString succeeds, matching how
		/// Gdzc_DevVariList reads QueryCondition afterwards.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if (this.CreateQueryConditionString()) this.Close();
		}
		#endregion


	}
}
