/*
 * Shows a bank adjustment start-balance list for one account, year and period. The caller must
 * fill the condition text properties before the form loads. Load fixes the condition names, parses
 * the year and period, and labels the account. It then calls QueryOperationAdjust, which sends the
 * three conditions to the web service and binds the returned table to the grid. The toolbar
 * handler re-runs that same query on Refresh.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Cwzz
{
	public class Cwzz_BankAdjustStartList : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		//查询条件1
		private string 			_QueryConditionCode1      	= string.Empty;
		private string 			_QueryConditionCode2      	= string.Empty;
		private string 			_QueryConditionCode3      	= string.Empty;
		private string 			_QueryConditionCode1Text  	= string.Empty;
		private string 			_QueryConditionCode2Text  	= string.Empty;
		private string 			_QueryConditionCode3Text  	= string.Empty;
		private string 			_QueryConditionCode1Name 	= string.Empty;
		/// <summary>
		/// These four values are copied from the public condition properties at Load and are what
		/// every later query sends.
		/// </summary>
		private string			sAccCode;
		private int				iKjYear;
		private int				iPeriod;
		private ToolBarButton toolBarButton1;
		private string			sAccName;
		private int				_QueryConditionStatus     	= 0;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		[Category("新增")]
		[Description("查询条件1代码")]
		public  string QueryConditionCode1
		{
			get{ return _QueryConditionCode1;}
			set{ _QueryConditionCode1 = value;}
		}
		[Category("新增")]
		[Description("查询条件2代码")]
		public  string QueryConditionCode2
		{
			get{ return _QueryConditionCode2;}
			set{ _QueryConditionCode2 = value;}
		}
		[Category("新增")]
		[Description("查询条件3代码")]
		public  string QueryConditionCode3
		{
			get{ return _QueryConditionCode3;}
			set{ _QueryConditionCode3 = value;}
		}
		[Category("新增")]
		[Description("查询条件代码1内容")]
		public  string QueryConditionCode1Text
		{
			get{ return _QueryConditionCode1Text;}
			set{ _QueryConditionCode1Text = value;}
		}
		[Category("新增")]
		[Description("查询条件代码2内容")]
		public  string QueryConditionCode2Text
		{
			get{ return _QueryConditionCode2Text;}
			set{ _QueryConditionCode2Text = value;}
		}
		[Category("新增")]
		[Description("查询条件代码3内容")]
		public  string QueryConditionCode3Text
		{
			get{ return _QueryConditionCode3Text;}
			set{ _QueryConditionCode3Text = value;}
		}

		[Category("新增")]
		[Description("查询条件1编码对应名称")]
		public  string QueryConditionCode1Name
		{
			get{ return _QueryConditionCode1Name;}
			set{ _QueryConditionCode1Name = value;}
		}
		/// <summary>
		/// Only the value 1 leaves the grid editable; the default 0 and any other value lock it at
		/// Load.
		/// </summary>
		[Category("编辑")]
		[Description("该单据可编辑状态")]
		public int QueryConditionStatus
		{
			get{return _QueryConditionStatus;}
			set{_QueryConditionStatus = value;}
		}
		public Cwzz_BankAdjustStartList()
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_BankAdjustStartList));
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.RefreshButton,
																							this.toolBarButton1,
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.ButtonClick += new ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.ToolTipText = "刷新当前表格内容";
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
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// Cwzz_BankAdjustStartList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "AccCode";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Cwzz_BankAdjustStartList";
			this.MinimizeBox = false;
			this.Name = "Cwzz_BankAdjustStartList";
			this.ServerQueryOperationObjectCode = "Cwzz_BankAccStart_QueryAdjustBalance";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.Cwzz_BankAdjustStartList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		private void Cwzz_BankAdjustStartList_Load(object sender, System.EventArgs e)
		{
			// These assignments overwrite whatever the caller set; they become the Name column
			// values sent to the server.
			QueryConditionCode1 = "AccCode";
			QueryConditionCode2 = "KjYear";
			QueryConditionCode3 = "Period";
			sAccCode = QueryConditionCode1Text;
			sAccName = QueryConditionCode1Name;
			// The year and period texts must hold integer strings before the form loads; the empty
			// default makes int.Parse throw FormatException.
			iKjYear = int.Parse(QueryConditionCode2Text.ToString());
			iPeriod = int.Parse(QueryConditionCode3Text.ToString());
			// The label shows code and name joined by a space, for example code "1002" and name
			// "Cash" give "1002 Cash".
			CommonFunction.FindControl(this,"AccName").Text = sAccCode +" " + sAccName;

			//单据不可编辑，修改表格属性
			if(this.QueryConditionStatus != 1)
				gridQuery1.AllowEditing = false;
			// The query runs after the editing flag is applied, so the grid is filled with its
			// final editability.
			QueryOperationAdjust();
		}

		private void BaseSettoolBar_ButtonClick (object sender, ToolBarButtonClickEventArgs e)
		{
			// The separator button has no Tag, so clicks on it stop here.
			if (e.Button.Tag==null) return;
			switch (e.Button.Tag.ToString())
			{
				case "RefreshButton":
					QueryOperationAdjust();
					break;
				case "SysHelpButton":
					// Help is raised by sending an F1 keystroke rather than by opening help
					// directly.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
			}
		}
		public void QueryOperationAdjust()
		{
			// The request dataset is created for this operation code, and the condition table is
			// then attached to it.
			DataSet QuerydataSetIn = new AccessDataSet().CreatInDataSet("Cwzz_BankAdjust_QueryAdjustBalance");
			DataTable tableIn = new DataTable("QueryCondition"); 
			// The columns have no declared type, so they default to string; an iPeriod of 3 is
			// stored as "3".
			tableIn.Columns.Add("Name");
			tableIn.Columns.Add("Value");
		
			// Rows are added in the order account, year, period, each as one Name/Value pair.
			DataRow tempRow = tableIn.NewRow();
			tempRow["Name"] = QueryConditionCode1;
			tempRow["Value"] = sAccCode;
			tableIn.Rows.Add(tempRow);	

			tempRow = tableIn.NewRow();
			tempRow["Name"] = QueryConditionCode2;
			tempRow["Value"] = iKjYear;
			tableIn.Rows.Add(tempRow);
			
			tempRow = tableIn.NewRow();
			tempRow["Name"] = QueryConditionCode3;
			tempRow["Value"] = iPeriod;
			tableIn.Rows.Add(tempRow);

			QuerydataSetIn.Tables.Add(tableIn);

			DataSet QuerydataSetOut = new DataSet();
			// Execute returns false on failure. In that case the output dataset carries an
			// Exception table, and the message in its first row is shown trimmed.
			if (StaticVariable.sZENLEREXWebService.Execute(QuerydataSetIn, ref QuerydataSetOut))
				this.gridQuery1.DataInitialize(QuerydataSetOut.Tables["ReturnTable"]);
			else
				MessageWindow.Show(QuerydataSetOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

	}
}
