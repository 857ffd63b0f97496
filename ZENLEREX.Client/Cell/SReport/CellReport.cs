/*
 * Hosts a spreadsheet control for reports. On load, the form finds the report template for its
 * menu index, registers the server's custom functions and opens the latest saved report. Toolbar
 * and context-menu commands then open, create, calculate, save, delete, audit and export reports.
 * Most of these calls send a named request to the web service, with a QueryCondition table of
 * Name/Value rows, and most read the reply from ReturnTable, or from Exception when the call
 * fails. OperationState, ReportModelCode, ReportTime and sCheck are shared by all handlers, and
 * ToolButtonControl turns them into button states and grid edit rights. A calculation first needs
 * query conditions from ComphxxdFormula; the control then raises CalcFunc for each custom
 * function, and the server returns each value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using System.Data;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 电子报表窗体。
	/// </summary>
	public class CellReport : System.Windows.Forms.Form, IMenuIndex
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SelectButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton DeleteButton;
		private System.Windows.Forms.ToolBarButton CalcButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton PrintSetupButton;
		private System.Windows.Forms.ToolBarButton EditButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExpButton;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		/// <summary>
		/// The grid that holds the report. Every load, save, calculation, index scan and export
		/// goes through it, and ToolButtonControl switches its visibility and read-only flag.
		/// </summary>
		private AxCELL50Lib.AxCell axCell1;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton UnCheckButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton CancelButton;
		/// <summary>
		/// Backing value of MenuIndex. Its string form is sent as ReportIndex to find the template,
		/// and its trimmed form is the prefix of the permission keys, so it must be non-null before
		/// the form loads.
		/// </summary>
		private object _MenuIndex;
		/// <summary>
		/// Besides choosing the ToolButtonControl branch, the Flag 2 branch reads this value to
		/// keep Add disabled while it is 1.
		/// </summary>
		public int OperationState=-1;				//状态 -1 没有报表模板和报表 0 只有报表模板 1 编辑  2 单张报表
		private string ReportModelCode="";			//报表代码
		private string IndexModelName="";			//报表名称
		/// <summary>
		/// Identifies the current report in every request, together with ReportModelCode. Empty
		/// means a report created from the template and not yet saved, which makes SaveOperation
		/// send an insert instead of an update.
		/// </summary>
		private string ReportTime="";				//报表打印时间
		/// <summary>
		/// Zero means not loaded from a report; SaveOperation then substitutes
		/// StaticVariable.KjYear, and Period is handled the same way with StaticVariable.Period.
		/// </summary>
		private int KjYear=0;						//会计年
		private int Period=0;						//会计月
		private string ReportDate="";				//日期
		/// <summary>
		/// Code of the user who audited the loaded report; empty means unaudited.
		/// ToolButtonControl(2) enables Edit and Check when it is empty, and only UnCheck when it
		/// is not.
		/// </summary>
		private string sCheck="";
		private string strOldFormula=string.Empty;
		/// <summary>
		/// Query items for the template, filled by QueryConditionOperation. CalcFunc reads their
		/// Value and ReplaceContent1 to ReplaceContent5 columns to rewrite formulas.
		/// </summary>
		private DataTable dtQuery = null;
		/// <summary>
		/// Name of the query dialog to open. The server can replace it, and only when it keeps this
		/// value does ComphxxdFormula hand the dialog the full list of code/name items.
		/// </summary>
		private string sGroupInputCode = "Rep_DynamicReportQc";
		private string sLoginDate="";
		/// <summary>
		/// Set by ComphxxdFormula when the user confirms query conditions. Substitution in CalcFunc
		/// runs only while it is true and dtQuery is set.
		/// </summary>
		private bool IsLoadQuery=false;
		public CellReport()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Enables display of the cell tips written by axCell1_FormulaEdit and
			// menuItemTip_Click.
			this.axCell1.ShowCellTip =true;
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
			
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CellReport));
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetupButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.SelectButton = new System.Windows.Forms.ToolBarButton();
			this.ExpButton = new System.Windows.Forms.ToolBarButton();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.EditButton = new System.Windows.Forms.ToolBarButton();
			this.CancelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.CalcButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.DeleteButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.UnCheckButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.axCell1 = new AxCELL50Lib.AxCell();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axCell1)).BeginInit();
			this.SuspendLayout();
			// 
			// imageListBase
			// 
			this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(568, 42);
			this.panel1.TabIndex = 14;
			// 
			// toolBarBase
			// 
			this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.PrintSetupButton,
																						   this.PrintButton,
																						   this.PrintViewButton,
																						   this.toolBarButton,
																						   this.SelectButton,
																						   this.ExpButton,
																						   this.toolBarButton2,
																						   this.AddButton,
																						   this.EditButton,
																						   this.CancelButton,
																						   this.toolBarButton3,
																						   this.CalcButton,
																						   this.toolBarButton4,
																						   this.SaveButton,
																						   this.DeleteButton,
																						   this.toolBarButton1,
																						   this.CheckButton,
																						   this.UnCheckButton,
																						   this.toolBarButton5,
																						   this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
			this.toolBarBase.Divider = false;
			this.toolBarBase.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarBase.DropDownArrows = true;
			this.toolBarBase.ImageList = this.imageListBase;
			this.toolBarBase.Location = new System.Drawing.Point(10, 1);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.ShowToolTips = true;
			this.toolBarBase.Size = new System.Drawing.Size(569, 43);
			this.toolBarBase.TabIndex = 13;
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// PrintSetupButton
			// 
			this.PrintSetupButton.ImageIndex = 1;
			this.PrintSetupButton.Tag = "PrintSetupButton";
			this.PrintSetupButton.Text = "设置";
			this.PrintSetupButton.ToolTipText = "页面设置";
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
			// SelectButton
			// 
			this.SelectButton.ImageIndex = 17;
			this.SelectButton.Tag = "SelectButton";
			this.SelectButton.Text = "打开";
			// 
			// ExpButton
			// 
			this.ExpButton.DropDownMenu = this.contextMenu1;
			this.ExpButton.ImageIndex = 19;
			this.ExpButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.ExpButton.Tag = "ExpButton";
			this.ExpButton.Text = "导出";
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1,
																						 this.menuItem3,
																						 this.menuItem2,
																						 this.menuItem4,
																						 this.menuItem5});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "EXCEL文件";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "文本文件";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "报表文件";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "HTML文件";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "PDF文件";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			// 
			// EditButton
			// 
			this.EditButton.ImageIndex = 4;
			this.EditButton.Tag = "EditButton";
			this.EditButton.Text = "修改";
			// 
			// CancelButton
			// 
			this.CancelButton.ImageIndex = 20;
			this.CancelButton.Tag = "CancelButton";
			this.CancelButton.Text = "放弃";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// CalcButton
			// 
			this.CalcButton.ImageIndex = 18;
			this.CalcButton.Tag = "CalcButton";
			this.CalcButton.Text = "计算";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 14;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			// 
			// DeleteButton
			// 
			this.DeleteButton.ImageIndex = 5;
			this.DeleteButton.Tag = "DeleteButton";
			this.DeleteButton.Text = "删除";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// CheckButton
			// 
			this.CheckButton.ImageIndex = 16;
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "审核";
			// 
			// UnCheckButton
			// 
			this.UnCheckButton.ImageIndex = 15;
			this.UnCheckButton.Tag = "UnCheckButton";
			this.UnCheckButton.Text = "弃审";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// axCell1
			// 
			this.axCell1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axCell1.Enabled = true;
			this.axCell1.Location = new System.Drawing.Point(0, 42);
			this.axCell1.Name = "axCell1";
			this.axCell1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCell1.OcxState")));
			this.axCell1.Size = new System.Drawing.Size(568, 371);
			this.axCell1.TabIndex = 16;
			this.axCell1.KeyDownEvent += new AxCELL50Lib._DCell2000Events_KeyDownEventHandler(this.axCell1_KeyDownEvent);
			this.axCell1.FormulaEdit += new AxCELL50Lib._DCell2000Events_FormulaEditEventHandler(this.axCell1_FormulaEdit);
			this.axCell1.CalcFunc += new AxCELL50Lib._DCell2000Events_CalcFuncEventHandler(this.axCell1_CalcFunc);
			this.axCell1.MenuStart += new AxCELL50Lib._DCell2000Events_MenuStartEventHandler(this.Cell1_MenuStart);
			this.axCell1.MenuCommand += new AxCELL50Lib._DCell2000Events_MenuCommandEventHandler(this.Cell1_MenuCommand);
			// 
			// CellReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(568, 413);
			this.Controls.Add(this.axCell1);
			this.Controls.Add(this.panel1);
			this.Name = "CellReport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "";
			this.Text = "电子报表";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.CellReport_Load);
			this.Activated += new System.EventHandler(this.CellReport_Activated);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axCell1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region 功能索引属性
		/// <summary>
		/// Caller-supplied menu index. It must be set before Load, because QueryMenuIndex and
		/// SecurityOperation call ToString on the stored value.
		/// </summary>
		public object MenuIndex
		{
			get{return _MenuIndex;}
			set{_MenuIndex = value;}
		}
		#endregion
		#region 电子报表主体
		/// <summary>
		/// 窗体加载程序
		/// </summary>
		private void CellReport_Load(object sender, System.EventArgs e)
		{
			// The control is logged in and localized before any template or report is read into
			// it.
			int Result=this.axCell1.Login("LICENSE_USER","LICENSE_SERIAL","LICENSE_KEY");
			this.axCell1.LocalizeControl(2052);

			// Order matters. The template code is needed by every later request, functions must be
			// registered before a report's formulas run, and the grid is hidden before LastData
			// can show it by loading a report, which moves to state 2.
			QueryMenuIndex();							//查询功能索引对应的模板代码
			CreateUserDefinedFunction();				//用户自定义函数
			ToolButtonControl(-1);						//按钮控件初始显示
			LastData();									//最近报表数据
		}
		/// <summary>
		/// 工具条按钮响应事件
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are identified by their Tag string. Separators are never given a Tag, so
			// clicks on them stop here.
			if(e.Button.Tag==null)return;
			// Permission is checked before any action, so a denied Add, Edit, Delete, Save, Check
			// or UnCheck does nothing.
			if(!SecurityOperation(sender,e.Button.Tag.ToString()))return;
			string KeyString=e.Button.Tag.ToString();
			switch (KeyString)
			{
				case "ExitButton":			//关闭
					this.Close();
					break;
				case "PrintButton":			//打印
					axCell1.PrintSheet(1,axCell1.GetCurSheet());
					break;
				case "PrintViewButton":		//预览
					axCell1.PrintPreview(1,axCell1.GetCurSheet());
					break;
				case "PrintSetupButton":	//打印设置
					axCell1.PrintPageSetup();
					break;
				case "SelectButton":		//查看报表
					SelectButtonOperation(false);
					break;
				case "AddButton":			//新增报表
					AddnewOperation();
					break;
				case "CalcButton":			//计算报表
					CalcOperation();
					break;
				case "SaveButton":			//保存报表
					SaveOperation();
					break;
				case "DeleteButton":		//删除报表
					DeleteOperation();
					break;
				case "ExpButton":			//导出报表
					// Clicking the body of the drop-down Export button opens the Excel export
					// dialog directly; the other formats are offered by contextMenu1.
					axCell1.ExportExcelDlg();
					break;
				case "EditButton":			//编辑报表
					// Editing only changes state; state 1 enables Save, Calc, Delete and Cancel
					// and makes the grid writable.
					OperationState=1;
					ToolButtonControl(OperationState);
					break;
				case "CheckButton":			//审核报表
					CheckButtonOperation();
					break;
				case "UnCheckButton":		//弃审报表
					UnCheckButtonOperation();
					break;
				case "CancelButton":		//放弃状态
					// From state 0, a new unsaved report, Cancel falls back to the latest saved
					// report. Otherwise the current report is read again from the server,
					// discarding grid edits, and the form returns to state 2.
					if (OperationState==0)
						LastData();	 
					else
					{
						SelectButtonOperation(true);
						OperationState=2;
					}
					ToolButtonControl(OperationState);
					break;
			}
		}
		#region 特殊权限
		/// <summary>
		/// Maps each toolbar Tag to a permission key built from the menu index. For example, menu
		/// index R01 gives R01_Edit for Add, Edit, Delete and Save, and R01_Check for Check and
		/// UnCheck. Empty or other tags are always allowed.
		/// </summary>
		private bool SecurityOperation(object sender,string KeyString)
		{
			if(KeyString=="")return true;
			string sEditKeyString=_MenuIndex.ToString().Trim()+"_Edit";
			string sAudKeyString=_MenuIndex.ToString().Trim()+"_Check";
			switch (KeyString)
			{
				case "AddButton":
					return CommonFunction.Security(sEditKeyString);
				case "EditButton":
					return CommonFunction.Security(sEditKeyString);
				case "DeleteButton":
					return CommonFunction.Security(sEditKeyString);
				case "SaveButton":
					return CommonFunction.Security(sEditKeyString);
				case "CheckButton":
					return CommonFunction.Security(sAudKeyString);
				case "UnCheckButton":
					return CommonFunction.Security(sAudKeyString);
				default:
			        break;
			}
			return true;
		}
		#endregion
		#region 审核报表
		/// <summary>
		/// Sends the audit request for the current report with the operator's code. When the call
		/// succeeds, the code is stored as sCheck, so refreshing state 2 enables only UnCheck and
		/// locks Edit.
		/// </summary>
		private void CheckButtonOperation()
		{
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_CheckReport");	
			
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="UserCode";
			dr["Value"]=StaticVariable.OperationUserCode.Trim();
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportModelCode";
			dr["Value"]=ReportModelCode;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportTime";
			dr["Value"]=ReportTime;
			dt.Rows.Add(dr);
			InDataSet.Tables.Add(dt);

			DataSet OutDataSet=new DataSet();
			// On a failed call nothing changes locally, so the buttons stay as they were.
			if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))return;
			
			sCheck=StaticVariable.OperationUserCode.Trim();
			ToolButtonControl(2);
		}
		#endregion
		#region 弃审报表
		/// <summary>
		/// Reverses an audit for the current template and report time. On success, sCheck is
		/// cleared so state 2 re-enables Check and Edit.
		/// </summary>
		private void UnCheckButtonOperation()
		{
			AccessDataSet ds=new AccessDataSet();
			
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_UnCheckReport");	
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="ReportModelCode";
			dr["Value"]=ReportModelCode;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportTime";
			dr["Value"]=ReportTime;
			dt.Rows.Add(dr);
			InDataSet.Tables.Add(dt);

			DataSet OutDataSet=new DataSet();
			if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))return;
			
			sCheck="";
			ToolButtonControl(2);
		}
		#endregion
		#region 计算报表
		/// <summary>
		/// The sheet is recalculated only after query conditions are confirmed, because custom
		/// functions in CalcFunc depend on dtQuery and IsLoadQuery.
		/// </summary>
		private void CalcOperation()
		{
			if(ComphxxdFormula())
				axCell1.CalculateSheet(axCell1.GetCurSheet());
		}
		#endregion
		#region 最近报表数据
		/// <summary>
		/// 当前报表数据
		/// </summary>
		private void LastData()
		{
			// Asks the server for the most recent report of this template. If one exists, its
			// ReportTime is stored and the report is loaded through SelectButtonOperation(true);
			// if none exists, the form state is left unchanged.
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_QueryReportLastData");		
			//求报表时间
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="ReportModelCode";
			dr["Value"]=ReportModelCode;
			dt.Rows.Add(dr);
			InDataSet.Tables.Add(dt);

			DataSet OutDataSet=new DataSet();
			if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))return;
			
			DataTable ReturnTable=OutDataSet.Tables["ReturnTable"];
			if(ReturnTable.Rows.Count!=0)
			{
				ReportTime=ReturnTable.Rows[0]["ReportTime"].ToString();
				this.SelectButtonOperation(true);
			}
		}
		#endregion
		#region 查看报表
		/// <summary>
		/// SelectButton控件
		/// </summary>
		private void SelectButtonOperation(bool sFlag)
		{
			// False asks the user to pick a report in CellReportQC, and closing that dialog
			// without a condition aborts. True reloads the report named by the current ReportTime.
			if(!sFlag)
			{
				CellReportQC w=new CellReportQC();
				w.ReportModelCode=ReportModelCode;
				w.ShowDialog();
				if(w.QueryCondition!=null)
					ReportTime=GetQueryConditionValue.GetValue(w.QueryCondition.Tables["QueryCondition"],"ReportTime").Trim();
				else return;
			}
			#region 查询条件
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_QueryReportTime");	
			
			
			
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="UserCode";
			dr["Value"]=StaticVariable.OperationUserCode;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportModelCode";
			dr["Value"]=ReportModelCode;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportTime";
			dr["Value"]=ReportTime;
			dt.Rows.Add(dr);
			InDataSet.Tables.Add(dt);
			#endregion
			DataSet OutDataSet=new DataSet();
			if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))return;
			// The first returned row carries the Base64 content and the report's year, period,
			// date and checker; an empty result means the report is gone.
			DataTable ReturnTable= OutDataSet.Tables["ReturnTable"];
			string ReportContent="";
			if(ReturnTable.Rows.Count!=0)
			{
				ReportContent=ReturnTable.Rows[0]["ReportContent"].ToString();
				KjYear=int.Parse(ReturnTable.Rows[0]["KjYear"].ToString().Trim());
				Period=int.Parse(ReturnTable.Rows[0]["Period"].ToString().Trim());
				ReportDate=ReturnTable.Rows[0]["ReportDate"].ToString().Trim();
				sCheck=ReturnTable.Rows[0]["Checker"].ToString().Trim();
				// The server can send the literal text null for an unaudited report, which is
				// normalized to empty so ToolButtonControl treats it as unaudited.
				if(sCheck=="null")sCheck="";
			}
			else
			{
				MessageWindow.Show("报表不存在或者已被删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// The stored content is Base64 text of the control's own buffer format, the reverse of
			// the encoding in SaveOperation.
			byte[] bReportContent=Convert.FromBase64String(ReportContent);
			object buffer=bReportContent;
			this.axCell1.ReadFromBuffer(buffer);
			this.axCell1.SetNoteExtended(false);
			
			this.Text="电子报表--["+IndexModelName+"-"+ReportTime+"]";
			// A loaded report always enters state 2, read-only until Edit is pressed.
			this.OperationState=2;
			ToolButtonControl(2);
		}
		#endregion
		#region 新增报表
		/// <summary>
		/// AddButton控件
		/// </summary>
		private void AddnewOperation()
		{			
			//步骤一 读入报表模板
			if(ReportModelCode=="")
			{
				// Without a template code from QueryMenuIndex nothing can be created, so opening
				// existing reports is disabled as well.
				MessageWindow.Show("没有设置报表功能索引!",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.SelectButton.Enabled=false;
			}
			else
			{
				if(this.axCell1==null)this.axCell1=new AxCELL50Lib.AxCell();
				if(this.axCell1!=null)
				{
					#region 读入报表模板
					AccessDataSet ds=new AccessDataSet();
					// Requests the template body for this template code and user. As with reports,
					// it comes back Base64-encoded and is read into the grid in place of the
					// current sheet.
					DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_QueryReportModel");		//WebService 引用
																									//求报表模板代码
					DataTable dt=new DataTable("QueryCondition");
					dt.Columns.Add("Name");
					dt.Columns.Add("Value");
					DataRow dr=dt.NewRow();
					dr["Name"]="UserCode";
					dr["Value"]=StaticVariable.OperationUserCode;
					dt.Rows.Add(dr);
					dr=dt.NewRow();
					dr["Name"]="ReportModelCode";
					dr["Value"]=ReportModelCode;
					dt.Rows.Add(dr);
					InDataSet.Tables.Add(dt);

					DataSet OutDataSet=new DataSet();
					if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))return;
					DataTable ReturnTable=OutDataSet.Tables["ReturnTable"];
					string sModel="";
					if(ReturnTable.Rows.Count!=0)
						sModel=ReturnTable.Rows[0]["ReportModelContent"].ToString();
					else
					{
						MessageWindow.Show("模板不存在或已被删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
					
					byte[]modelbuffer=Convert.FromBase64String(sModel);
					object buffer=modelbuffer;

					this.axCell1.ReadFromBuffer(buffer);
					this.axCell1.SetNoteExtended(false);
					#endregion
					// Entering state 0 and clearing ReportTime and the report fields marks the
					// grid as a new report. SaveOperation then inserts, and it fills year, period
					// and date from StaticVariable defaults.
					this.OperationState=0;
					ToolButtonControl(this.OperationState);
					this.ReportTime="";
					this.sCheck="";this.KjYear=0;this.Period=0;this.ReportDate="";
					this.Text="电子报表--["+IndexModelName+"-新建报表]";
				}
			}
		}
		#endregion
		#region 保存报表
		/// <summary>
		/// SaveButton控件
		/// </summary>
		private void SaveOperation()
		{
			
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet;
			// Only a new report, state 0 with empty ReportTime, is inserted; every other save
			// updates the row keyed by template code and ReportTime.
			if(this.OperationState==0 && ReportTime=="")
			{
				InDataSet=ds.CreatInDataSet("XML_QueryReport_InsertReport");
			}
			else
			{
				InDataSet=ds.CreatInDataSet("XML_QueryReport_UpdateReport");
			}
			ModelReport _ModelReport=new ModelReport();
			DataTable dtCell;
			_ModelReport.OperationState=0;
			_ModelReport.IsModel=false;
			_ModelReport.ModelCode=ReportModelCode;
			_ModelReport.ModelName=IndexModelName;
			_ModelReport.ReportTime=ReportTime;
			_ModelReport.KjYear=KjYear;
			_ModelReport.Period=Period;
			// Zero year or period and an empty date fall back to the global accounting values and
			// the current date.
			if(_ModelReport.KjYear==0)_ModelReport.KjYear=StaticVariable.KjYear;
			if(_ModelReport.Period==0)_ModelReport.Period=StaticVariable.Period;
			_ModelReport.ReportDate=ReportDate;
			if(_ModelReport.ReportDate==null||_ModelReport.ReportDate=="")_ModelReport.ReportDate=StaticVariable.NewDateTime.ToShortDateString();
			frmInfomation _frmInfomation=new frmInfomation();
			// A new report gets a default name of the template name plus the report date, for
			// example Profit_X for template Profit and date X. ReportNameEn is true only in this
			// case.
			if(ReportTime=="")
			{
				_ModelReport.ReportTime=IndexModelName+"_"+_ModelReport.ReportDate;
				_frmInfomation.ReportNameEn=true;
			}
			else
			{
				_ModelReport.ReportTime=ReportTime;
				_frmInfomation.ReportNameEn=false;
			}
			// Collects every noted cell as an index row. A scan error or a duplicate index cancels
			// the save before the dialog opens.
			if(!GetRowColNotes(_ModelReport,out dtCell))return;
			if(dtCell.Rows.Count>=1)InDataSet.Tables.Add(dtCell);
			_frmInfomation.InModelReport=_ModelReport;
			_frmInfomation.Text="保存报表";
			//如果得到主键值 OKFlag=1 else=0
			_frmInfomation.ShowDialog();
			// The dialog sets OKFlag to 1 only when confirmed. Any other value ends the save with
			// nothing sent.
			if(_frmInfomation.OKFlag!=1)return;
			_ModelReport=_frmInfomation.InModelReport;
			// The dialog may have changed the report name, so every index row is given the final
			// name before upload.
			foreach(DataRow cellRow in dtCell.Rows)cellRow["ReportTime"]=_ModelReport.ReportTime.Trim();
			//读出报表缓存
			object buffer=null;
			// The whole workbook buffer is serialized and sent as Base64 text in the ReportContent
			// row.
			this.axCell1.SaveToBuffer(ref buffer);
			//将报表缓存转换为可存储的FILE类型
			byte[] reportContent=(byte[])buffer;
			string sContent=Convert.ToBase64String(reportContent,0,reportContent.Length);
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="ReportModelCode";
			dr["Value"]=_ModelReport.ModelCode;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportTime";
			dr["Value"]=_ModelReport.ReportTime;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportContent";
			dr["Value"]=sContent;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="KjYear";
			dr["Value"]=_ModelReport.KjYear;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="Period";
			dr["Value"]=_ModelReport.Period;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="ReportDate";
			dr["Value"]=_ModelReport.ReportDate;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="EndEditPerson";
			dr["Value"]=StaticVariable.OperationUserCode;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="EndEditTime";
			dr["Value"]=DateTime.Now.ToShortDateString();
			dt.Rows.Add(dr);
			InDataSet.Tables.Add(dt);

			DataSet OutDataSet=new DataSet();
			// On success, the saved name becomes the current ReportTime and the form returns to
			// read-only state 2.
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				this.OperationState=2;
				this.ReportTime=_ModelReport.ReportTime;
				ToolButtonControl(OperationState);
				this.Text="电子报表--("+this.IndexModelName+"-"+this.ReportTime+")";
				MessageWindow.Show("保存成功！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else 
			{
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				_ModelReport.ReportTime="";
				// On failure, the server message is shown and the save starts again from the
				// current fields. The information dialog reopens, and the chain ends when the user
				// cancels it or a save succeeds.
				SaveOperation();
			}
		}
		#endregion
		#region 删除报表
		/// <summary>
		/// DeleteButton控件
		/// </summary>
		private void DeleteOperation()
		{
			// Deletion needs confirmation, and it removes the report identified by the current
			// template code and ReportTime.
			if(this.axCell1==null)return;
			if(MessageWindow.Show("确实要删除报表:["+this.ReportTime+"]吗？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)return;
			//创造一个DataSet,向Web服务传递数据
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_DeleteReport");			//WebService 引用
																							//求报表模板单据
				DataTable dt=new DataTable("QueryCondition");
				dt.Columns.Add("Name");
				dt.Columns.Add("Value");
				DataRow dr=dt.NewRow();
				dr["Name"]="ReportModelCode";
				dr["Value"]=ReportModelCode;
				dt.Rows.Add(dr);
				dr=dt.NewRow();
				dr["Name"]="ReportTime";
				dr["Value"]=ReportTime;
				dt.Rows.Add(dr);
				InDataSet.Tables.Add(dt);

			DataSet OutDataSet=new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				// After a successful delete, the grid is reset to a fresh copy of the template in
				// state 0.
				AddnewOperation();
			}
			else
			{
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion
		#region 按钮状态控制
		/// <summary>
		/// 工具条按钮状态控制
		/// <param name="Flag">-1 没有报表模板和报表 0 只有报表模板 1 编辑 2 单张报表</param>
		/// </summary>
		private void ToolButtonControl(int Flag)
		{
			//没有报表模板或报表
			if(Flag==-1)
			{
				// Flag -1 hides the grid and allows only Add. Any other flag shows the grid and
				// export, and then applies the branch for its state. States 0 and 1 enable Save,
				// Calc and Cancel; state 1 also allows Delete. State 2 is read-only, and audit
				// status decides Edit, Check and UnCheck.
				AddButton.Enabled=true;
				SaveButton.Enabled=false;
				CalcButton.Enabled=false;
				EditButton.Enabled=false;
				DeleteButton.Enabled=false;
				this.CheckButton.Enabled=false;
				this.UnCheckButton.Enabled=false;
				this.CancelButton.Enabled=false;
				this.axCell1.Visible=false;
				this.ExpButton.Enabled=false;
			}
			else
			{
				this.axCell1.Visible=true;
				ExpButton.Enabled=true;
			}
			//只有报表模板
			if(Flag==0)
			{
				AddButton.Enabled=false;
				SaveButton.Enabled=true;
				CalcButton.Enabled=true;
				EditButton.Enabled=false;
				DeleteButton.Enabled=false;
				this.CheckButton.Enabled=false;
				this.UnCheckButton.Enabled=false;
				this.CancelButton.Enabled=true;
			}
			//编辑报表模板
			if(Flag==1)
			{
				AddButton.Enabled=false;
				SaveButton.Enabled=true;
				CalcButton.Enabled=true;
				EditButton.Enabled=false;
				DeleteButton.Enabled=true;
				this.CheckButton.Enabled=false;
				this.UnCheckButton.Enabled=false;
				this.CancelButton.Enabled=true;
			}
			
			//有报表
			if(Flag==2)
			{
				// Add stays disabled in state 2 only if OperationState is still 1.
				if(this.OperationState!=1)this.AddButton.Enabled=true;
				else this.AddButton.Enabled=false;
				SaveButton.Enabled=false;
				CalcButton.Enabled=false;
				DeleteButton.Enabled=false;
				this.CancelButton.Enabled=false;
				// An audited report can only be unaudited; it cannot be edited or audited again.
				if(this.sCheck !="")
				{
					this.CheckButton.Enabled=false;
					this.UnCheckButton.Enabled=true;
					EditButton.Enabled=false;
				}
				else
				{
					this.CheckButton.Enabled=true;
					this.UnCheckButton.Enabled=false;
					EditButton.Enabled=true;
				}
			}
			// Cancel is enabled only in states 0 and 1, so the grid is writable exactly in those
			// states. The FormulaEdit, key and popup-menu handlers check this flag.
			this.axCell1.WorkbookReadonly=!this.CancelButton.Enabled;
			// Refits the grid below the toolbar panel, the same sizing as CellReport_Activated.
			if(this.axCell1.Visible)this.axCell1.Size = new System.Drawing.Size(this.Width,this.Height-this.panel1.Height);
		}
		/// <summary>
		/// 报表模板信息
		/// </summary>
		private bool QueryModelOperation()
		{
			return true;
		}
		#endregion
		#region 报表模板代码
		/// <summary>
		/// 根据功能索引条件获得报表模板代码
		/// </summary>
		private void QueryMenuIndex()
		{
			// Looks up the template code and display name for this menu index. If no row is found,
			// ReportModelCode stays empty, and AddnewOperation later refuses to create a report.
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_QueryIndexModel");		//WebService 引用
																						//求报表模板单据
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="ReportIndex";
			dr["Value"]=_MenuIndex.ToString();
			dt.Rows.Add(dr);
			
			InDataSet.Tables.Add(dt);

			DataSet OutDataSet=new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				// Only the first returned row is used.
				if(OutDataSet.Tables.Count>0 && OutDataSet.Tables["ReturnTable"].Rows.Count!=0)
				{
					ReportModelCode=OutDataSet.Tables["ReturnTable"].Rows[0]["ReportCode"].ToString();
					IndexModelName=OutDataSet.Tables["ReturnTable"].Rows[0]["MenuName"].ToString();
				}
				else
				{
					
					MessageWindow.Show("没有设置报表功能索引!",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			else
			{
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion
		#region 菜单事件
		/// <summary>
		/// EXCEL导出
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			axCell1.ExportExcelDlg();
		}
		/// <summary>
		/// Text导出
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			this.axCell1.ExportTextDlg();
		}
		/// <summary>
		/// 报表文件导出
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Saves in the control's native file format through its own SaveFile call.
			SaveFileDialog dlg=new SaveFileDialog();
			dlg.Filter = "报表文件 (*.cll)|*.cll|所有文件 (*.*)|*.*" ;
			dlg.DefaultExt=".cll";
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
				axCell1.SaveFile(dlg.FileName,0);
		}
		/// <summary>
		/// HTML导出
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg=new SaveFileDialog();
			dlg.Filter = "超文本文件 (*.htm)|*.htm|所有文件 (*.*)|*.*" ;
			dlg.DefaultExt=".htm";
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
				axCell1.ExportHtmlFile(dlg.FileName);
		}
		/// <summary>
		/// PDF导出
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			// The page count of the current sheet is read before the dialog so that all its pages
			// go into the PDF.
			int curSheet=axCell1.GetCurSheet();
			int pages=axCell1.PrintGetPages(curSheet);
			SaveFileDialog dlg=new SaveFileDialog();
			dlg.Filter = "Acrobat (*.pdf)|*.pdf|所有文件 (*.*)|*.*" ;
			dlg.DefaultExt=".pdf";
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
				axCell1.ExportPdfFile(dlg.FileName,curSheet,0,pages);
		}
		#endregion
		
		#endregion
		#region 自定义函数
		/// <summary>
		/// 创造报表中用户自定义函数
		/// </summary>
		private void CreateUserDefinedFunction()
		{
			//查询报表函数
			DataTable dtFix;
			// Registers each custom function from the server with the control. Each row's short
			// name, parameter format and example become one definition string, so formulas in
			// loaded reports can call these functions and raise CalcFunc.
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_QueryReportFunction");		//WebService 引用
			DataSet OutDataSet=null;
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
				dtFix=OutDataSet.Tables["ReturnTable"].Copy();
			else
			{
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			if(dtFix==null || dtFix.Rows.Count==0)return;
			string sFunc="";
			foreach(DataRow dr in dtFix.Rows)
			{
				
				// Example: short name Q with format Q(a,b) and example text E gives "HQ" Any
				// Q(String s0,String s1), followed by lines BEGIN_HELP, E and END_HELP.
				sFunc="\"H"+dr["FunctionSortName"].ToString().Trim()+"\" Any "
					+CombineFunctionDefine(dr["FunctionFormat"].ToString().Trim());
				sFunc+="\r\nBEGIN_HELP";
				sFunc+="\r\n"+dr["FunctionExample"].ToString().Trim();
				sFunc+="\r\nEND_HELP";
				axCell1.DefineFunctions(sFunc);
			}
		}
		private string CombineFunctionDefine(string sFormat)
		{
			// Builds a signature that keeps the text up to the opening parenthesis and declares
			// one String parameter per argument. Example: Q(a,b,c) has two commas, so it becomes
			// Q(String s0,String s1,String s2).
			string sFunc=sFormat.Substring(0,sFormat.IndexOf("(")+1);
			int mFrom=0;int mTo=0;
			// Each comma found adds one parameter named after the count so far. mTo ends equal to
			// the number of commas and names the last parameter.
			for(;sFormat.IndexOf(",",mFrom)>-1;mTo++)
			{		
				mFrom=sFormat.IndexOf(",",mFrom)+1;
				sFunc+="String s"+mTo.ToString()+",";
			}
			int k1=sFormat.IndexOf("(");
			int k2=sFormat.IndexOf(")");
			// Empty parentheses yield no parameters, so Q() stays Q().
			if(sFormat.Substring(k1+1,k2-k1-1).Trim()=="")
				sFunc=sFunc+")";
			else sFunc=sFunc+"String s"+mTo.ToString()+")";
			return sFunc;
		}
		/// <summary>
		/// 执行报表中自定义函数
		/// </summary>
		private void axCell1_CalcFunc(object sender, AxCELL50Lib._DCell2000Events_CalcFuncEvent e)
		{
			// Called by the control for each custom function during calculation. It rebuilds the
			// call as text, substitutes the confirmed query values and the login date, then asks
			// the server for the result through Execute.
			int Len=0;
			
			string sFormulaString=e.name+"(";

			if(sLoginDate=="")sLoginDate=StaticVariable.NewDateTime.ToShortDateString();
			//存储公式
			for(int i=0;i<e.paranum;i++)
			{
				// Every argument is read as a string and quoted. For example, name F with
				// arguments 2024 and x becomes F("2024","x").
				sFormulaString=sFormulaString+"\""+axCell1.GetFuncStringPara(i,ref Len)+"\",";
			}
			// Removes the trailing comma; with no arguments the text is just F().
			if(e.paranum==0)sFormulaString+=")";
			else sFormulaString=sFormulaString.Substring(0,sFormulaString.Length-1)+")";
			// The unsubstituted call is kept so ConvertFormula can tell which arguments held @
			// placeholders.
			strOldFormula=sFormulaString;
			#region 加入查询条件查询条件
			if(dtQuery!=null && IsLoadQuery)
			{
				if(dtQuery.Rows.Count!=0)
				{
					foreach(DataRow item in dtQuery.Rows)
					{
						if(item["Value"].ToString()!="")
						{
							// Each query item can name up to five placeholder texts,
							// ReplaceContent1 to ReplaceContent5. Every non-empty one is replaced
							// by the item's entered value, and items with no value are skipped.
							for(int i=1;i<6;i++)
							{
								if(item["ReplaceContent"+i.ToString()].ToString().Trim()!="")
									sFormulaString=sFormulaString.Replace(item["ReplaceContent"+i.ToString()].ToString().Trim(),item["Value"].ToString().Trim());
							}
						}
					}
					// A quoted @D argument becomes the cached login date.
					sFormulaString=sFormulaString.Replace("\"@D\"","\""+this.sLoginDate+"\"");
					try
					{
					    // Any error while adjusting date arithmetic is ignored, and the
					    // substituted text is sent as it is.
					    sFormulaString=ConvertFormula(sFormulaString);
					}
					catch{}

				}
			}
			#endregion
			
			//查询数据库
			string FormulaString=Execute(sFormulaString,sLoginDate);

			//返回结果
			try
			{								
				// A numeric reply is set as a number, with 0 as the last argument. Anything that
				// does not parse is passed as text with the last argument 1.
				double d=double.Parse(FormulaString);
				this.axCell1.SetFuncResult(d,"",0);
			}
				
			catch
			{
				this.axCell1.SetFuncResult(0,FormulaString,1);
			}
		}
		/// <summary>
		/// 转换公式里日期参数
		/// </summary>
		/// <param name="s">公式字符</param>
		private string ConvertFormula(string s)
		{
			//初始化变量
			string separator=",";
			// Evaluates the date arithmetic left in the arguments after substitution. It splits
			// the call on commas and works on each argument's characters alongside the matching
			// argument of strOldFormula. Month and period results are wrapped into 1 to 12, and
			// the carry is applied to @y and @kjyear arguments.
			string PlusSign="+";//原公式中的加号
			string SubsSign="-";//原公式中的减号
			string[] Array1=s.Split(separator.ToCharArray());
			s="";
			// Array2 must line up with Array1 by index, so the substituted values must not add or
			// remove commas.
			string[] Array2=this.strOldFormula.Split(separator.ToCharArray());
			int iYear=0;
			int iPeriod=0;
			int iEnd;
			// Keeps the function name with its parenthesis, for example F( from F("1". It is put
			// back in front when the first argument was rebuilt from inside the parenthesis.
			string sFuncName=Array1[0].Substring(0,Array1[0].IndexOf("(")+1);
			bool bBracket=false;
			//由公式中的参数恢复该费用线借贷方方向,去掉公式中的@，如果结果是日期参数那么作存储
			for(int i=0;i<Array1.Length;i++)
			{			
				string sRe="";
				decimal dRe=0;
				#region 截取原公式里出现的负数
				try
				{
					sRe=Array1[i].ToString();
					string[] Array=Array1[i].Split(SubsSign.ToCharArray());
					// An argument of exactly 12 characters with two hyphens, such as a quoted
					// yyyy-mm-dd date, is marked a and left untouched. Every other argument falls
					// into the catch, which clears the marker so it is processed.
					if(Array.Length==3 && sRe.Length==12)
						sRe="a";
					else iEnd=int.Parse("a");
				}
				catch
				{
					sRe="";
				}
				#endregion
				//不是小括号（）括起得数字
				if(sRe!="a"||sRe=="")
				{
					sRe="";
					// Characters build up in sRe. A plus or minus folds the pending operand into
					// dRe and sets whether the next operand is added or subtracted, and the
					// closing quote applies the last operand. A result of zero leaves the original
					// text, quotes included.
					bool b=false;
					for(int j=0;j<Array1[i].Length;j++)
					{
						string s1=Array1[i].Substring(j,1);
						// Plus adds the operand read so far and marks the next operand for
						// addition.
						if(s1==PlusSign)//正
						{
							dRe+=decimal.Parse(sRe.Replace("\"",""));
							sRe="";
							b=true;
						}
						else if(s1==SubsSign && Array2[i].ToLower().IndexOf("@d")<0)
						{
								
							// Minus is treated as subtraction only when the original argument did
							// not hold @d, so date values keep their hyphens. An operand that
							// starts after a parenthesis, in the first argument, is read from
							// after the parenthesis and sets bBracket.
							if(sRe.IndexOf("(")>0)
							{
								dRe+=decimal.Parse(sRe.Substring(sRe.IndexOf("(")+1).Replace("\"",""));
								bBracket=true;
							}
							else
								dRe+=decimal.Parse(sRe.Replace("\"",""));
							sRe="";
							b=false;
						}
						else if(s1=="\"")
						{
							//如果dRe不是0的话，才能做加减法
							if(dRe!=0)
							{
								// Worked example: original argument "@M-1" with month 1
								// substituted gives "1-1". Minus stores 1, the closing quote
								// subtracts 1 and gives 0, the @m rule wraps it to 12 and sets
								// iYear to -1, and the argument becomes 12.
								if(b)
									dRe=decimal.Add(dRe,decimal.Parse(sRe.Replace("\"","")));
								else
									dRe=decimal.Subtract(dRe,decimal.Parse(sRe.Replace("\"","")));//会计月，会计日
								// The IndexOf checks compare against 0 because the placeholder
								// follows the argument's opening quote or parenthesis.
								if(Array2[i].ToLower().IndexOf("@m")>0 ||Array2[i].ToLower().IndexOf("@period")>0)
								{
									// Results below 1 gain 12 and results above 12 lose 12. For @m
									// the carry goes to iYear; for @period it goes to iPeriod.
									if(dRe<1)
									{
										dRe+=12;
										if(Array2[i].ToLower().IndexOf("@m")>0)
											iYear=-1;
										else
											iPeriod=-1;
									}
									else if(dRe>12)
									{
										dRe-=12;
										if(Array2[i].ToLower().IndexOf("@m")>0)
											iYear=1;
										else
											iPeriod=1;
									}
								}
								else if(dRe<0)dRe*=-1;
							}
							else
								sRe+=s1;
						}
						else
							sRe+=s1;
					}
					//dRe 不等于0 那么可以看作是日期参数
					if(dRe!=0)
						Array1[i]=dRe.ToString();
					else
						Array1[i]=sRe;
				}
			}
			//转换@y,@kjyear参数
			for(int i=0;i<Array1.Length;i++)
			{
				try
				{
				// Year arguments are shifted by the carry when they parse as numbers. Those that
				// do not parse, such as values still in quotes, stay unchanged through the empty
				// catch.
				if(Array2[i].ToLower().IndexOf("@y")>0)
					Array1[i]=System.Convert.ToString(decimal.Parse(Array1[i])+iYear);
				else if(Array2[i].ToLower().IndexOf("@kjyear")>0)
					Array1[i]=System.Convert.ToString(decimal.Parse(Array1[i])+iPeriod);
				}
				catch{}
				// When bBracket is set, the first argument is quoted again because its parenthesis
				// and opening quote were consumed. The function name is added back after the loop.
				if(s=="")
				{
					if(bBracket)
						s=s+"\""+Array1[i]+"\"";
					else
						s=s+Array1[i];
				}
				else
					s=s+","+Array1[i];
			}
			if(bBracket)
				s=sFuncName+s;
			return s;
		}
		#endregion
		#region 公式函数
		#region 查询条件框
		/// <summary>
		/// 执行查询条件操作
		/// </summary>
		private bool QueryConditionOperation()
		{
			#region 查询条件
			// Fetches the query items set up for this template. If there are none, false is
			// returned, and both whole-sheet and area calculation are refused.
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("Rep_GridReportCondition_Query");	
					
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="ReportModelCode";
			dr["Value"]=ReportModelCode;
			dt.Rows.Add(dr);
			InDataSet.Tables.Add(dt);
			#endregion
			DataSet OutDataSet=new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				if(OutDataSet.Tables["ReturnQueryItem"].Rows.Count == 0) return false;
				//得到查询窗口代码
				this.sGroupInputCode = OutDataSet.Tables["ReturnQueryItem"].Rows[0]["ConSource"].ToString().Trim();
				OutDataSet.Tables["ReturnQueryItem"].Columns.Remove("ConSource");
				dtQuery = OutDataSet.Tables["ReturnQueryItem"].Copy();
				OutDataSet.Dispose();
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Opens the query-condition dialog for the template and reports whether the user confirmed
		/// conditions. IsLoadQuery records the outcome for CalcFunc, and any exception counts as
		/// not confirmed.
		/// </summary>
		private bool ComphxxdFormula()
		{
			if(this.axCell1!=null)
			{
				if(QueryConditionOperation())
				{
					try
					{
				ZENLEREX.Client.Rep.Rep_DynamicReportQc _dynamicReportQc=new ZENLEREX.Client.Rep.Rep_DynamicReportQc(ReportModelCode,sGroupInputCode);
					
				// The full list of code/name pairs is given only to the default dialog and only
				// when query items exist; other dialogs get just the item table.
				if(dtQuery != null && dtQuery.Rows.Count>0 && sGroupInputCode == "Rep_DynamicReportQc")
				{
					System.Collections.Specialized.NameValueCollection _NameValue = new System.Collections.Specialized.NameValueCollection();
					//框架需要一句一句的添加，这样的话，如果添加的语句不符合标准，那么就会出错
					_NameValue.Add("AccCode","AccName");
					_NameValue.Add("KjYear","");
					_NameValue.Add("PeriodBegin","");
					_NameValue.Add("PeriodEnd","");
					_NameValue.Add("BillDateBegin","");
					_NameValue.Add("BillDateEnd","");
					_NameValue.Add("CusCode","CusName");
					_NameValue.Add("SupplierCode","SupplierName");
					_NameValue.Add("DeptCode","DeptName");
					_NameValue.Add("PersonCode","PersonName");
					_NameValue.Add("MaterialCode","MaterialName");
					_NameValue.Add("MaterialGroupItemCode","MaterialGroupItemName");
					_NameValue.Add("WareHouseCode","WareHouseName");
					_NameValue.Add("ExpandCon1","");
					_NameValue.Add("ExpandCon2","");
					_NameValue.Add("ExpandCon3","");
					_NameValue.Add("ExpandCon4","");
					_NameValue.Add("ExpandCon5","");
					
					_dynamicReportQc.AllQueryItem = _NameValue;
				}			
				_dynamicReportQc.QueryItem=dtQuery;
				_dynamicReportQc.ShowDialog();
				// A non-null QueryCondition after the dialog closes means the user confirmed; a
				// null one means the dialog was cancelled.
				if(((ZENLEREX.Win.Frm.FrmQueryConditionInput)_dynamicReportQc).QueryCondition!=null)
				{
					_dynamicReportQc.Dispose();
					IsLoadQuery=true;
					return true;
				}
				else
				{
					IsLoadQuery=false;
					return false;
				}
					}
					catch
					{
						IsLoadQuery=false;
						return false;
					}
				}
					
				else return false;
			}
			else return false;
		}
		

		#endregion
		#region 报表函数执行
		/// <summary>
		/// 执行报表函数公式
		/// </summary>
		/// <param name="FormulaString">公式字符</param>
		/// <param name="LoginDate">登录日期</param>
		private string Execute(string FormulaString,string LoginDate)
		{
			// Sends one substituted formula and the login date to the server and returns the
			// trimmed ReturnValue as text. A value that parses to a non-zero number is rewritten
			// in standard form, so 012.50 becomes 12.5. Zero or text is returned as received, and
			// a failed call gives 0.
			double dValue=0.0;
			string strValue="";
			AccessDataSet ds=new AccessDataSet();
			DataSet InDataSet=ds.CreatInDataSet("XML_QueryReport_GetFormulaValue");
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]="CompanyID";
			dr["Value"]="";
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="FormulaString";
			dr["Value"]=FormulaString;
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr["Name"]="LoginDate";
			dr["Value"]=LoginDate;
			dt.Rows.Add(dr);
			InDataSet.Tables.Add(dt);

			DataSet OutDataSet=new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				DataTable resultTable= OutDataSet.Tables["ReturnTable"];
				// Only the first row's ReturnValue is read.
				if(resultTable!=null&&resultTable.Rows[0]["ReturnValue"]!=null)
				{
					strValue=resultTable.Rows[0]["ReturnValue"].ToString().Trim();
					try
					{
						dValue=double.Parse(strValue);
					}
					catch{}
					if(dValue != 0) strValue = dValue.ToString();
					
				}
			}
			else
			{
				strValue="0";
			}
			return strValue;
		}
		#endregion
		#endregion
		#region 保存前数据检查
		/// <summary>
		/// 保存前数据检查
		/// </summary>
		private bool GetRowColNotes(ModelReport _ModelReport,out DataTable dtCell)
		{
			// Builds the index table sent with a save. Every cell whose note is non-empty becomes
			// a row with the template, report name, note as index, cell text as value, 1-based
			// sheet and 0-based row and column. It returns false on a control error or when the
			// same index sits in two places.
			int CurSheet=this.axCell1.GetCurSheet();
			int rows=this.axCell1.GetRows(CurSheet);
			int cols=this.axCell1.GetCols(CurSheet);

			dtCell=new DataTable("Cell1");
			dtCell.Columns.Add("ReportModelCode");
			dtCell.Columns.Add("ReportTime");
			dtCell.Columns.Add("ReportIndex");
			dtCell.Columns.Add("IndexValue");
			dtCell.Columns.Add("Sheet");
			dtCell.Columns.Add("Row");
			dtCell.Columns.Add("Col");
			try
			{
				for(int i=0;i<rows;i++)
				{
					for(int j=0;j<cols;j++)
					{
						// The control takes the column first, then the row, so j is the column and
						// i the row.
						if(axCell1.GetCellNote(j,i,CurSheet).Trim()!="")
						{
							DataRow dr=dtCell.NewRow();
							dr["ReportModelCode"]=_ModelReport.ModelCode.Trim();
							dr["ReportTime"]=_ModelReport.ReportTime.Trim();
							dr["ReportIndex"]=axCell1.GetCellNote(j,i,CurSheet).Trim();
							dr["IndexValue"]=axCell1.GetCellString(j,i,CurSheet).Trim();
							dr["Sheet"]=CurSheet+1;//从1开始
							dr["Row"]=i;
							dr["Col"]=j;
							// When the cell's plain text is empty, the value is read with
							// GetCellString2.
							if(dr["IndexValue"].ToString().Trim()=="")
								dr["IndexValue"]=axCell1.GetCellString2(j,i,CurSheet).Trim();
							dtCell.Rows.Add(dr);
						}
					}
				}
			}
			catch 
			{
				return false;
			}
			// Other sheets are scanned from sheet 0 up to ten sheets, stopping at the first sheet
			// with an empty label. The current sheet is skipped because it was scanned first.
			for(int k=0;k<10;k++)
			{
				CurSheet=k;
				if(axCell1.GetSheetLabel(k)=="")break;
				rows=this.axCell1.GetRows(CurSheet);
				cols=this.axCell1.GetCols(CurSheet);
				if(CurSheet!=this.axCell1.GetCurSheet())
				{
					try
					{
						for(int i=0;i<rows;i++)
						{
							for(int j=0;j<cols;j++)
							{
								if(axCell1.GetCellNote(j,i,CurSheet).Trim()!="")
								{
									
									DataRow dr=dtCell.NewRow();
									dr["ReportModelCode"]=_ModelReport.ModelCode.Trim();
									dr["ReportTime"]=_ModelReport.ReportTime.Trim();
									dr["ReportIndex"]=axCell1.GetCellNote(j,i,CurSheet).Trim();
									dr["IndexValue"]=axCell1.GetCellString(j,i,CurSheet).Trim();
                                    dr["Sheet"] = CurSheet + 1;//从1开始
									dr["Row"]=i;
									dr["Col"]=j;
									if(dr["IndexValue"].ToString().Trim()=="")
										dr["IndexValue"]=axCell1.GetCellString2(j,i,CurSheet).Trim();
									dtCell.Rows.Add(dr);
								}
							}
						}
						
					}
					catch 
					{
						return false;
					}
				}
			}
			//判断索引是否重复
			string sMsg=string.Empty;
			
			// Compares every pair of rows. Two rows with the same index at different sheet, row or
			// column positions add one line to the message, for example index A on sheet 1 at row
			// 2, column 3 and on sheet 2 at row 2, column 3.
			for (int t=0;t<dtCell.Rows.Count;t++)
			{
				for(int i=t+1;i<dtCell.Rows.Count;i++)
				{
					if(dtCell.Rows[i]["ReportIndex"].ToString().Trim()==dtCell.Rows[t]["ReportIndex"].ToString().Trim())
					{
						if(dtCell.Rows[i]["Sheet"].ToString().Trim()!=dtCell.Rows[t]["Sheet"].ToString().Trim()
							||dtCell.Rows[i]["Row"].ToString().Trim()!=dtCell.Rows[t]["Row"].ToString().Trim()
							||dtCell.Rows[i]["Col"].ToString().Trim()!=dtCell.Rows[t]["Col"].ToString().Trim())
						{
							sMsg=sMsg+"第 "+dtCell.Rows[t]["Sheet"].ToString().Trim()+" 报表中("+dtCell.Rows[t]["Row"].ToString().Trim()+" 行, "+dtCell.Rows[t]["Col"].ToString().Trim()+" 列) 与 第 "+dtCell.Rows[i]["Sheet"].ToString().Trim()+" 报表中("+dtCell.Rows[i]["Row"].ToString().Trim()+" 行, "+dtCell.Rows[i]["Col"].ToString().Trim()+" 列) (索引值: "+dtCell.Rows[i]["ReportIndex"].ToString().Trim()+"),\n";
						}
					}
				}
			}
			
			
			// Any duplicate blocks the save and lists all clashing pairs in one message.
			if(sMsg!=string.Empty)
			{
				sMsg+="索引重复！";
				MessageWindow.Show(sMsg,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
				dtCell.Dispose();
				return false;
			}
			else return true;
		}
		#endregion
		#region 报表公式中的注释
		/// <summary>
		/// 公式注释
		/// </summary>
		private void axCell1_FormulaEdit(object sender, AxCELL50Lib._DCell2000Events_FormulaEditEvent e)
		{
			// While the grid is editable, a new formula is copied into the cell tip with a marker
			// prefix. Clearing the formula removes the tip only if it carries that marker, so
			// hand-written notes survive.
			if(this.axCell1.WorkbookReadonly)return;
			if(e.formula!="")
			{
				axCell1.SetCellTip(e.col,e.row,axCell1.GetCurSheet(),"取数公式:"+e.formula); 
			}
			else 
			{
				if (axCell1.GetCellTip(e.col,e.row,axCell1.GetCurSheet()).IndexOf("取数公式"	)>=0)
					axCell1.SetCellTip(e.col,e.row,axCell1.GetCurSheet(),"");
			}

		}
		#endregion
        private void CellReport_Activated(object sender, System.EventArgs e)
        {
            // Refits the grid below the toolbar panel whenever the form regains focus.
            if (this.axCell1.Visible)
                this.axCell1.Size = new System.Drawing.Size(this.Width, this.Height - this.panel1.Height);
        }
		#region axCell1键盘操作
		private void axCell1_KeyDownEvent(object sender, AxCELL50Lib._DCell2000Events_KeyDownEvent e)
		{
			// Search and replace shortcuts work only while editing. Both dialogs are prefilled
			// with the current cell's text.
			if(this.axCell1.WorkbookReadonly)return;
			switch(e.keyCode)
			{
				case 70:	//ctrl+f
					if((System.Windows.Forms.Control.ModifierKeys & Keys.Control)==Keys.Control)
					{
						string sKey=axCell1.GetCellString(axCell1.GetCurrentCol(),axCell1.GetCurrentRow(),axCell1.GetCurSheet());
						axCell1.FindDialogEx(0,sKey);
					}
					break;
				case 72:	//ctrl+h
					if((System.Windows.Forms.Control.ModifierKeys & Keys.Control)==Keys.Control)
					{
						string sKey=axCell1.GetCellString(axCell1.GetCurrentCol(),axCell1.GetCurrentRow(),axCell1.GetCurSheet());
						axCell1.ReplaceDialog(sKey,"");
					}
					break;
			}
		}
		#endregion
		#region 右键菜单
		/// <summary>
		/// 右键菜单响应
		/// </summary>
		private void Cell1_MenuStart(object sender, AxCELL50Lib._DCell2000Events_MenuStartEvent e)
		{
			// Builds the custom right-click menu for the cell area, section 1, only while editing.
			// Each item id added here is handled in Cell1_MenuCommand, and the entries with empty
			// text have no action there.
			if(this.axCell1.WorkbookReadonly)return;
			if (e.section == 1)
			{
				axCell1.AddPopMenu(1000,"剪切(&T)",0);
				axCell1.AddPopMenu(1001,"复制(&C)",0);
				axCell1.AddPopMenu(1002,"粘贴(&P)",0);
				axCell1.AddPopMenu(1003,"选择性粘贴(&S)...",0);
				axCell1.AddPopMenu(1004,"",0);
				axCell1.AddPopMenu(7000,"区域计算",0);
				axCell1.AddPopMenu(7004, "", 0);
				int CurSheet=axCell1.GetCurSheet();
				axCell1.AddPopMenu(8010,"查找索引",0);
				axCell1.AddPopMenu(8011,"查看索引",0);

				// The note item keeps id 1050 either way; only its label changes, depending on
				// whether the clicked cell already has a tip.
				if (axCell1.GetCellTip(e.col,e.row,CurSheet) =="")
					axCell1.AddPopMenu(1050,"插入注释",0);
				else
					axCell1.AddPopMenu(1050,"编辑注释",0);
				
				axCell1.AddPopMenu(1006,"格式刷(&M)",0);
				axCell1.AddPopMenu(1007,"",0);
				axCell1.AddPopMenu(1008,"清除内容(&C)     Del",0);
				axCell1.AddPopMenu(1011,"",0);
				axCell1.AddPopMenu(1012,"单元格格式(&C)...",0);
				axCell1.AddPopMenu(1013,"超级链接(&H)...",0);
				
			}
		}
		/// <summary>
		/// 右键菜单响应
		/// </summary>
		private void Cell1_MenuCommand(object sender, AxCELL50Lib._DCell2000Events_MenuCommandEvent e)
		{
			// Dispatches popup item ids. Clipboard, area-calculation, index and tip ids go to
			// local handlers, and format painter, clear, cell properties and hyperlink go straight
			// to the control.
			switch(e.itemid)
			{
				case 1000:
					this.menuItemCut_Click(sender,null); 
					break;
				case 1001:
					this.menuItemCopy_Click(sender,null); 
					break;
				case 1002:
					this.menuItemPaste_Click(sender,null); 
					break;
				case 1003:
					this.menuItemSelectPaste_Click(sender,null); 
					break;
				case 1004:
					break;
				case 1005:
					break;
				case 7000:
					this.menuItemCompute_Click(sender,null);
					break;
				case 7004:
					break;
				case 8010:
					this.menuItemNote1_Click(sender, null);
					break;
				case 8011:
					this.menuItemNote2_Click(sender, null);
					break;
				case 1006:
					this.axCell1.FormatPainter();
					break;
				case 1007:
					break;
				case 1008:
					this.axCell1.Clear(1);
					break;
				case 1009:
					break;
				case 1010:
					break;
				case 1011:
					break;
				case 1012:
					this.axCell1.CellPropertyDlg();
					break;
				case 1013:
					this.axCell1.HyperlinkDlg();
					break;
				case 1050:
					this.menuItemTip_Click(sender,null); 
					break;
			}	
		}
		/// <summary>
		/// 剪切
		/// </summary>
		private void menuItemCut_Click(object sender, System.EventArgs e)
		{
			// Reads the selected rectangle as top-left and bottom-right column and row, then cuts
			// it. Copy below works the same way.
			int c1=0;
			int r1=0;
			int c2=0;
			int r2=0;
			axCell1.GetSelectRange(ref c1,ref r1,ref c2,ref r2);
			axCell1.CutRange(c1,r1,c2,r2);
		}
		/// <summary>
		/// 复制
		/// </summary>
		private void menuItemCopy_Click(object sender, System.EventArgs e)
		{
			int c1=0;
			int r1=0;
			int c2=0;
			int r2=0;
			axCell1.GetSelectRange(ref c1,ref r1,ref c2,ref r2);
			axCell1.CopyRange(c1,r1,c2,r2);
		}
		/// <summary>
		/// 粘贴
		/// </summary>
		private void menuItemPaste_Click(object sender, System.EventArgs e)
		{
			int c1=0;
			int r1=0;
			int c2=0;
			int r2=0;
			axCell1.GetSelectRange(ref c1,ref r1,ref c2,ref r2);
			// Pastes twice at the selection's top-left cell. Style 1 comes first, then style 2;
			// menuItemSelectPaste_Click maps these two styles to its formula and text options.
			axCell1.Paste(c1,r1,1,1,1);
			axCell1.Paste(c1,r1,2,1,1);
		}
		/// <summary>
		/// 选择性粘贴
		/// </summary>
		private void menuItemSelectPaste_Click(object sender, System.EventArgs e)
		{
			// Opens the paste options with All and same-size preselected, then pastes at the
			// current cell.
			dialogPaste dlg=new dialogPaste();
			dlg.radioButtonAll.Checked=true;
			dlg.checkBoxSameSize.Checked=true;
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				int ClickCol = axCell1.GetCurrentCol();
				int ClickRow = axCell1.GetCurrentRow();
				
				int nPasteStyle;
				// Style 0 is all, 1 formulas, 2 text, and any other choice 3.
				if(dlg.radioButtonAll.Checked) 
					nPasteStyle=0;
				else if(dlg.radioButtonFormula.Checked) 
					nPasteStyle=1;
				else if(dlg.radioButtonText.Checked) 
					nPasteStyle=2;
				else 
					nPasteStyle=3;
				int nSamesize;
				if(dlg.checkBoxJumpBlank.Checked) 
					nSamesize=1;
				else nSamesize=0;
				int nJump;
				if(dlg.checkBoxSameSize.Checked) 
					nJump=1;
				else nJump=0;
				
				// The same-size box feeds the fourth argument and the skip-blank box the fifth.
				axCell1.Paste(ClickCol,ClickRow,nPasteStyle,nJump,nSamesize);
			}
		}
		/// <summary>
		/// 查找索引
		/// </summary>
		private void menuItemNote1_Click(object sender, System.EventArgs e)
		{
			// Starts with the current cell's note. On OK, the current sheet is searched row by
			// row, left to right, and the cursor moves to the first cell whose note matches the
			// trimmed text.
			dialogNote dlg=new dialogNote();
			int ClickCol = axCell1.GetCurrentCol();
			int ClickRow = axCell1.GetCurrentRow();
			int CurSheet=this.axCell1.GetCurSheet();
			dlg.richTextBox1.Text=axCell1.GetCellNote(ClickCol,ClickRow,CurSheet);
			dlg.Text="查找索引";
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				for(int i=0;i<axCell1.GetRows(CurSheet);i++)
				{
					for(int j=0;j<axCell1.GetCols(CurSheet);j++)
					{
						if(dlg.richTextBox1.Text.Trim()==axCell1.GetCellNote(j,i,CurSheet).Trim())
						{
							axCell1.MoveToCell(j,i);
							return;
						}
					}
				}
			}
		}
		/// <summary>
		/// 查看索引
		/// </summary>
		private void menuItemNote2_Click(object sender, System.EventArgs e)
		{
			// Lists every noted cell of the current sheet as 0-based row and column with its
			// index, one per line. An empty result shows a message instead.
			int CurSheet=this.axCell1.GetCurSheet();
			
			string ic="";
			for(int i=0;i<axCell1.GetRows(CurSheet);i++)
			{
				for(int j=0;j<axCell1.GetCols(CurSheet);j++)
				{
					if(axCell1.GetCellNote(j,i,CurSheet).Trim()!="")
						ic+="("+i.ToString()+"行,"+j.ToString()+"列) 索引: "+axCell1.GetCellNote(j,i,CurSheet).Trim()+"\n";
				}
			}
			if(ic.Trim()==string.Empty)
				MessageWindow.Show("当前报表不存在索引！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				dialogNote dlg=new dialogNote();
				dlg.richTextBox1.Text=ic;
				dlg.Text="查看索引";
				DialogResult result = dlg.ShowDialog();
			}
		}
		/// <summary>
		/// 单元格注释
		/// </summary>
		private void menuItemTip_Click(object sender, System.EventArgs e)
		{
			// Edits the tip of the current cell. The grid is redrawn even when the dialog is
			// cancelled.
			dialogNote dlg=new dialogNote();
			dlg.Text="注释";
			dlg.label1.Text="请输入单元注释";
			int ClickCol = axCell1.GetCurrentCol();
			int ClickRow = axCell1.GetCurrentRow();
			int CurSheet=this.axCell1.GetCurSheet();
			dlg.richTextBox1.Text=axCell1.GetCellTip(ClickCol,ClickRow,CurSheet);
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				axCell1.SetCellTip(ClickCol,ClickRow,CurSheet,dlg.richTextBox1.Text);	
			}
			this.axCell1.ReDraw();
		}
		/// <summary>
		/// 区域计算
		/// </summary>
		private void menuItemCompute_Click(object sender, System.EventArgs e)
		{
			// Area calculation also needs confirmed query conditions. Each formula cell in the
			// selection, scanned column by column, is evaluated in place without recalculating the
			// whole sheet.
			try
			{
				//如果没有参数查询窗体 就不进行计算操作
				if(this.ComphxxdFormula())
				{
					int c1=-1;
					int r1=-1;
					int c2=-1;
					int r2=-1;
					int sheet=this.axCell1.GetCurSheet();
					string formula=string.Empty;
					double value=0;
					string sValue="0";
					int nStyle =-1;
					bool Calcflag=false;
					axCell1.GetSelectRange(ref c1,ref r1,ref c2,ref r2);
					for(int i=c1;i<=c2;i++)
					{
						for(int j=r1;j<=r2;j++)
						{
							formula=this.axCell1.GetFormula(i,j,sheet);
							if(formula!=string.Empty)
							{
								Calcflag=true;
								//计算单元格数据值内容
								value=this.axCell1.CalcNumFormula(formula,i,j,sheet,ref nStyle);
								// Numeric results are rounded to six decimals before storing, so
								// 0.1234567 is stored as 0.123457.
								value=Math.Round(value,6); 
								this.axCell1.SetCellDouble(i, j,sheet, value);
								//计算单元格文本内容
								if (nStyle == 1)
								{
									// When the numeric evaluation reports style 1, the cell is
									// also given the string result of the formula.
									sValue =this.axCell1.CalcStrFormula(formula,i,j,sheet,ref nStyle);
									this.axCell1.SetCellString(i,j,sheet,sValue);
								}
							}
						}
					}
					// A selection with no formulas gets an information message instead of silence.
					if (!Calcflag)
						MessageWindow.Show("选定区域内无公式！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception Ex)
			{
				MessageWindow.Show(Ex.Message,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion
		#region 快捷键操作
		/// <summary>
		/// Win32 message ids for key presses; shortcuts are handled only on these messages.
		/// </summary>
		private const int WM_KEYDOWN=0x0100;
		private const int WM_SYSKEYDOWN=0x0104;
		/// <summary>
		/// 快捷键操作
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg,System.Windows.Forms.Keys keyData)
		{
			// Ctrl+V anywhere on the form runs the two-step paste at the selection, and returning
			// true stops the key from reaching the grid. Other keys go through normal processing.
			if(msg.Msg==WM_KEYDOWN || msg.Msg==WM_SYSKEYDOWN)
			{
				switch (keyData) 
				{
					case Keys.Control | Keys.V:      
						this.menuItemPaste_Click(null,null);
						return true;
				} 
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
	}
}
