/*
 * Shows and edits the bank-book starting entries for one account and, optionally, one accounting
 * year and period. The caller sets the QueryCondition*Text values, QueryConditionCode1Name and
 * QueryConditionStatus before the form loads. On load the form fixes the condition column names
 * and server operation codes, fills and locks the header controls, and fills the grid through
 * QueryOperation. Moving off an edited row runs SaveRow. SaveRow inserts a row that has no
 * BankBookID and updates one that has, then the grid is reloaded. The toolbar's delete removes
 * unsaved rows locally and saved rows through the server.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cwzz
{
	public class Cwzz_BankBookStartList : FrmBaseInput
	{
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;		
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		string sAccCode="";
		string sAccName="";
		/// <summary>
		/// Parsed from QueryConditionCode2Text at load. When it and iPeriod are both 0, the
		/// year-period display is hidden.
		/// </summary>
		int iKjYear=0;
		int iPeriod=0;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.ComponentModel.IContainer components = null;
		
		#region//自定义 属性
		
		//控件组外观编码
		private string _InputControlsStylesCode = string.Empty;
		/// <summary>
		/// Style key passed to CommonlyInputInitialize and to every print operation. The Load
		/// handler overwrites whatever value was set beforehand.
		/// </summary>
		[Category("新增")]
		[Description("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode = value;}
		}
		/// <summary>
		/// Each Code field holds a condition column name and its Text partner holds the value.
		/// QueryOperation sends all three pairs to the server as they stand.
		/// </summary>
		private string _QueryConditionCode1 = string.Empty;
		private string _QueryConditionCode2 = string.Empty;
		private string _QueryConditionCode1Text = string.Empty;
		private string _QueryConditionCode2Text = string.Empty;
		private string _ServerQueryOperationObjectCode = string.Empty;
		private string _ServerInsertOperationObjectCode = string.Empty;
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _ServerDelOperationObjectCode = string.Empty;
		private string _OperationColumnID = string.Empty;
		private string _QueryConditionCode3 = string.Empty;
		private string _QueryConditionCode3Text = string.Empty;
		
		/// <summary>
		/// Grid column holding the stored row's key. SaveRow and DeleteRowOperation treat a null
		/// cell here as a row the server has not stored yet.
		/// </summary>
		[Category("新增")]
		[Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get {return _OperationColumnID;}
			set{_OperationColumnID = value;}
		}
		[Description("查询条件代码1")]
		[Category("新增")]
		public string QueryConditionCode1
		{
			get{return _QueryConditionCode1;}
			set{_QueryConditionCode1 = value;}

		}

		[Category("新增")]
		[Description("查询条件代码2")]

		public string QueryConditionCode2
		{
			get{return _QueryConditionCode2;}
			set{_QueryConditionCode2 = value;}

		}

		[Description("查询条件代码1内容")]
		[Category("新增")]
		public string QueryConditionCode1Text
		{
			get{return _QueryConditionCode1Text;}
			set{_QueryConditionCode1Text = value;}
		}

		[Description("查询条件代码2内容")]
		[Category("新增")]
		public string QueryConditionCode2Text
		{
			get{return _QueryConditionCode2Text;}
			set{_QueryConditionCode2Text = value;}

		}
		[Category("新增")]
		[Description("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get {return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode = value;}
		}
		[Description("Server端进行插入操作的对象代码")]
		[Category("新增")]
		public string ServerInsertOperationObjectCode
		{
			get{return _ServerInsertOperationObjectCode;}
			set{_ServerInsertOperationObjectCode = value;}
		}

		[Category("新增")]
		[Description("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get{return _ServerUpdateOperationObjectCode;}
			set{_ServerUpdateOperationObjectCode = value;}
		}
		[Category("新增")]
		[Description("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get{return _ServerDelOperationObjectCode;}
			set{_ServerDelOperationObjectCode = value;}
		}
		/// <summary>
		/// Only 1 makes the grid editable, and 3 disables the delete button. Any other value gives
		/// a read-only grid with delete enabled.
		/// </summary>
		private int _QueryConditionStatus;
		[Category("编辑")]
		[Description("该单据可编辑状态")]
		public int QueryConditionStatus
		{
			get{return _QueryConditionStatus;}
			set{_QueryConditionStatus = value;}
		}
		/// <summary>
		/// Shown after the account code in the AccName header control, separated by a space.
		/// </summary>
		private string _QueryConditionCode1Name=string.Empty;
		[Description("该银行帐户对应的科目名称")]
		[Category("编辑")]
		public string QueryConditionCode1Name
		{
			get{return _QueryConditionCode1Name;}
			set{_QueryConditionCode1Name = value;}
		}
		[Category("新增")]
		[Description("查询条件3代码")]
		public string QueryConditionCode3
		{
			get{return _QueryConditionCode3;}
			set{_QueryConditionCode3 = value;}
	
		}
		[Description("查询条件3值")]
		[Category("新增")]
		public string QueryConditionCode3Text
		{
			get{return _QueryConditionCode3Text;}
			set{_QueryConditionCode3Text = value;}

		}
		#endregion

		public Cwzz_BankBookStartList()
		{
			// Windows 窗体设计器支持所必需的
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_BankBookStartList));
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
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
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
			this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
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
			// DelButton
			// 
			this.DelButton.ImageIndex = 12;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
			this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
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
			this.gridInputAddRow.Location = new System.Drawing.Point(0, 72);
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
			this.gridInputAddRow.Size = new System.Drawing.Size(657, 336);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Hi"+
				"ghlight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;ForeCo"+
				"lor:HighlightText;}	Frozen{BackColor:Beige;}	EmptyArea{BackColor:AppWorkspace;Borde"+
				"r:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subto"+
				"tal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;"+
				"ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackCo"+
				"lor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor"+
				":White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.gridInputAddRow.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_CellEditChange);
			// 
			// Cwzz_BankBookStartList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.panel1);
			this.Name = "Cwzz_BankBookStartList";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Cwzz_BankBookStartList_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The condition column names must be assigned before the values are read and before
		/// QueryOperation builds its condition rows. The header controls are looked up by name only
		/// after CommonlyInputInitialize has run with the style code.
		/// </summary>
		private void Cwzz_BankBookStartList_Load(object sender, System.EventArgs e)
		{
			QueryConditionCode1="AccCode";
			QueryConditionCode2="KjYear";
			QueryConditionCode3="Period";
			OperationColumnID="BankBookID";
			//取出查询字段中的传入值
			sAccCode=QueryConditionCode1Text;
			sAccName=QueryConditionCode1Text+" "+QueryConditionCode1Name;
			// int.Parse throws FormatException on empty or non-numeric text, so the caller must
			// pass numbers in Code2Text and Code3Text or the load fails.
			iKjYear=int.Parse(QueryConditionCode2Text);
			iPeriod=int.Parse(QueryConditionCode3Text);
			
			ServerQueryOperationObjectCode="Cwzz_BankBookStart_QueryAll";
			ServerUpdateOperationObjectCode="Cwzz_BankBookStart_Update";
			ServerDelOperationObjectCode="Cwzz_BankBookStart_Delete";
			ServerInsertOperationObjectCode="Cwzz_BankBookStart_Insert";
			InputControlsStylesCode="Cwzz_BankBookStartList";//读取外观
			//外观结构的读入，窗口表格的样式设置
			base.CommonlyInputInitialize(InputControlsStylesCode,0);
			//给查询条件-进行传值
			//1、绑定账户名称 
			CommonFunction.FindControl(this,"AccName").Text=sAccName;
			// Header values are fixed here: bill source "01" and the maker code of the current
			// operator.
			CommonFunction.FindControl(this,"BillSource").Text="01";
			CommonFunction.FindControl(this,"MakerCode").Text=StaticVariable.OperationUserCode;
			CommonFunction.FindControl(this,QueryConditionCode1).Text=sAccCode;
			CommonFunction.FindControl(this,QueryConditionCode2).Text=iKjYear.ToString();
			CommonFunction.FindControl(this,QueryConditionCode3).Text=iPeriod.ToString();
			// The condition fields are shown but locked, so the user cannot change which account,
			// year or period this form works on.
			CommonFunction.FindControl(this,QueryConditionCode1).Enabled=false;
			CommonFunction.FindControl(this,QueryConditionCode2).Enabled=false;
			CommonFunction.FindControl(this,QueryConditionCode3).Enabled=false;
			// Both flags are evaluated with the non-short-circuit &, but the result equals &&.
			// Only year 0 together with period 0 hides the display.
			if(iKjYear==0&iPeriod==0)
			{
				CommonFunction.FindControl(this,"lblKjYearPeriod").Visible=false;
				CommonFunction.FindControl(this,"KjYearPeriod").Visible=false;
				CommonFunction.FindControl(this,"KjYearPeriod").Text="";
			}
			else
			{
				CommonFunction.FindControl(this,"lblKjYearPeriod").Visible=true;
				CommonFunction.FindControl(this,"KjYearPeriod").Visible=true;
				// Adding 100 and dropping the first digit pads the period to two digits. Period 3
				// gives "103", whose Substring(1,2) is "03", so year Y shows as "Y.03". Period 12
				// gives "112", which shows as "12".
				CommonFunction.FindControl(this,"KjYearPeriod").Text=iKjYear.ToString()+"."+(iPeriod+100).ToString().Substring(1,2);
			}
			QueryOperation();
			if(this._QueryConditionStatus!=1)
				gridInputAddRow.AllowEditing=false; 
			else
				gridInputAddRow.AllowEditing=true; 
			if(QueryConditionStatus==3)	//已结账
				DelButton.Enabled=false; //删除行不可用
			else
				DelButton.Enabled=true; //删除行可用
		
		}
		/// <summary>
		/// 查询数据库
		/// </summary>
		public void QueryOperation()
		{	
			
			//定义一个数据集（存储数据）
			AccessDataSet myDataSet=new AccessDataSet();
			// The request is the server object code plus a "QueryCondition" table of Name/Value
			// rows, one per condition.
			DataSet OutDataSet=myDataSet.CreatInDataSet(ServerQueryOperationObjectCode);
			DataTable queryConditionTable=new DataTable("QueryCondition");
			queryConditionTable.Columns.Add("Name");
			queryConditionTable.Columns.Add("Value");
			//DataRow 即行，行的集合 是 DataRowCollection
			//一个DataTable 是由行列组成的,其中一个DataRow就是表中的一行
			DataRow aRow=queryConditionTable.NewRow();//生成一个新行
			aRow["Name"]=QueryConditionCode1;//第一个查询条件
			aRow["Value"]=QueryConditionCode1Text;//查询条件值
			queryConditionTable.Rows.Add(aRow);
			aRow=queryConditionTable.NewRow();//生成一个新行
			aRow["Name"]=QueryConditionCode2;//第二个查询条件
			aRow["Value"]=QueryConditionCode2Text;//查询条件值
			queryConditionTable.Rows.Add(aRow);
			aRow=queryConditionTable.NewRow();//生成一个新行
			aRow["Name"]=QueryConditionCode3;//第三个查询条件
			aRow["Value"]=QueryConditionCode3Text;//查询条件值
			queryConditionTable.Rows.Add(aRow);
			OutDataSet.Tables.Add(queryConditionTable);

			DataSet tempDataSet=new DataSet();
			//调用服务器端webservice 得到返回的数据集
			if(StaticVariable.sZENLEREXWebService.Execute(OutDataSet,ref tempDataSet))
			{
				// On success the grid's source is replaced with the returned "BaseSetDataTable".
				// Any unsaved edits in the grid are lost at this point.
				gridInputAddRow.GridDataSource=tempDataSet.Tables["BaseSetDataTable"];
			}
			else
			{
				// On failure the server reply carries an "Exception" table, and the first row's
				// message is shown.
				MessageWindow.Show(tempDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		//菜单动作
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separator buttons have no Tag, so clicks on them are ignored.
			if(e.Button.Tag==null)
				return;
			switch(e.Button.Tag.ToString())
			{
				case "PrintSetButton":	//打印设置
					PrintSetButtonOperation();
					break;
				case "PrintButton":		//打印
					PrintButtonOperation();
					break;
				case "PrintViewButton":	//打印预览
					PrintViewButtonOperation();
					break;
				case "DelButton":	//删除
					DeleteRowOperation();
					break;
				case "SysHelpButton":	//帮助
					// Sends the F1 key so that help goes through the same handling as the keyboard
					// shortcut.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":	//关闭
					// The form closes only if the grid's row is still 0 after the assignment. If
					// the row is moved back during it, as the failed-save path of
					// gridInputAddRow_RowEditChange does, the form stays open.
					gridInputAddRow.Row=0;
					if(gridInputAddRow.Row==0)
						this.Close();
					break; 
			}
		}
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(InputControlsStylesCode);
		}
		private void PrintViewButtonOperation()
		{
			// The grid is looked up by its control name and passed to the base print routine
			// together with the style key.
			Control ctrlTmp=CommonFunction.FindControl(this,"gridInputAddRow");
			base.PrintViewOperation(InputControlsStylesCode,ctrlTmp);
		}
		private void PrintButtonOperation()
		{
			Control ctrlTmp=CommonFunction.FindControl(this,"gridInputAddRow");
			base.PrintOperation(InputControlsStylesCode,ctrlTmp);
		}
		#region //gridInputAddRow控件事务
		//当前行改变,在gridInputAddRow控件中自动添加行，自动保存已修改的行
		private void gridInputAddRow_RowEditChange(object sender,ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			//保存数据
			if(!SaveRow(e.Row))
			{
				// When the save fails, the row change is cancelled and the cursor stays on the
				// same row so the user can correct it.
				e.Cancel=true;
				this.gridInputAddRow.Row=e.Row;
			}
			else
			{
				// After a successful save the whole grid is reloaded from the server so that new
				// keys and server-side values appear. The cursor then moves to the next row; row 3
				// saved goes to row 4.
				QueryOperation();	
				this.gridInputAddRow.Row=e.Row+1;
			}
		}
		#endregion
		//根据当前行是否有主键判断是新行还是修改行
		bool SaveRow(int CurrentRow)
		{
			// A row must carry a debit or a credit amount. Because gridInputAddRow_CellEditChange
			// clears the opposite side, normally exactly one of them is filled.
			if(gridInputAddRow[CurrentRow,"FMoneyDR"]==null&&gridInputAddRow[CurrentRow,"FMoneyCR"]== null)
			{
				MessageWindow.Show("借贷方不能同时没有数据！",
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}			
			else if (gridInputAddRow[CurrentRow,this.OperationColumnID]== null) //主键为空，是新行，插入该行记录
			{
				// Insert path: the current row is sent as a table from GetGridRowData under the
				// insert object code.
				AccessDataSet InsertMyDataSet=new AccessDataSet();
				DataSet InsertOutDataSet=InsertMyDataSet.CreatInDataSet(ServerInsertOperationObjectCode);//调用服务器端插入行方法
				//往需要插入的数据集中添行
				InsertOutDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet InsertInDataSet=new DataSet();
				//调用Execute方法,传该新行数据
				if(StaticVariable.sZENLEREXWebService.Execute(InsertOutDataSet,ref InsertInDataSet))
				{
					// The new key comes back in the "CurrentID" table and is written into the key
					// column. A later save of the same row therefore takes the update branch
					// instead of inserting again.
					gridInputAddRow[CurrentRow,this.OperationColumnID]=InsertInDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
					MessageWindow.Show(InsertInDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
			else//为已有行，修改行
			{
				// Update path: the current row is sent with the update object code. No value is
				// written back here, because the caller reloads the grid after success.
				AccessDataSet MyDataSetUpdate=new AccessDataSet();
				//调用Server端修改服务方法
				DataSet OutDataSetUpdate=MyDataSetUpdate.CreatInDataSet(ServerUpdateOperationObjectCode);
				//往需要更新的数据集添加修改行
				OutDataSetUpdate.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet InDataSetUpdate=new DataSet();
				//调用Execute方法,传修改后的数据
				if(StaticVariable.sZENLEREXWebService.Execute(OutDataSetUpdate,ref InDataSetUpdate))
				{
					return true;
				}
				else
				{
					MessageWindow.Show(InDataSetUpdate.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
		}
		//删行操作
		private void DeleteRowOperation()
		{
			// Nothing happens when the grid has only fixed rows, or when the cursor sits on the
			// last fixed row. For example, with one fixed row, row 0 is the header.
			if(this.gridInputAddRow.Rows.Count ==this.gridInputAddRow.Rows.Fixed||this.gridInputAddRow.Row==gridInputAddRow.Rows.Fixed-1)
				return;

			//判断是否已核对
			if(this.gridInputAddRow[this.gridInputAddRow.Row,"CheckFlag"]!=null&&this.gridInputAddRow[this.gridInputAddRow.Row,"CheckFlag"].ToString()=="True")
			{
				// Each flag is tested through ToString() == "True", which matches a cell holding
				// boolean true. The checks run in order (checked, carried to the next period,
				// carried in from the previous period), and the first set flag blocks the delete.
				MessageWindow.Show("当前记录已经核对完毕,不能删除！",
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			//判断是否已转至下期
			else if(this.gridInputAddRow[this.gridInputAddRow.Row,"TranFlag"]!=null&&this.gridInputAddRow[this.gridInputAddRow.Row,"TranFlag"].ToString()=="True")
			{
				MessageWindow.Show("当前记录已经转至下期,不能删除！",
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
				//判断是否是上期结转过来
			else if(this.gridInputAddRow[this.gridInputAddRow.Row,"JzFlag"]!=null&&this.gridInputAddRow[this.gridInputAddRow.Row,"JzFlag"].ToString()=="True")
			{
				MessageWindow.Show("当前记录由上期转来,不能删除！",
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				DialogResult myDialogResult=MessageWindow.Show("请确认是否删除当前记录！",
					StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				// The delete happens only on Yes. Any No answer leaves the row unchanged.
				if(myDialogResult ==DialogResult.No)
					return;

				// A row never stored on the server has no key, so it is only removed from the
				// grid.
				if (this.gridInputAddRow[this.gridInputAddRow.Row,this.OperationColumnID]== null) //主键为空，是新行，直接删除该行
				{
					gridInputAddRow.DelRow(this.gridInputAddRow.Row);
				}
				else //已保存行			
				{
					//定义一个数据集（存储数据）
					AccessDataSet MyDataSetDelete=new AccessDataSet();
					// The delete request carries one "QueryCondition" row naming the key column
					// and holding the row's key value.
					DataSet OutDataSetDelete=MyDataSetDelete.CreatInDataSet(ServerDelOperationObjectCode);
					//传入字段名、操作值
					DataTable delConditionTable=new DataTable("QueryCondition");
					delConditionTable.Columns.Add("Name");//删除条件的字段名
					delConditionTable.Columns.Add("Value");//服务器端将从该数据集中提取查询条件
					//DataRow 即行，行的集合 是 DataRowCollection
					DataRow aRow=delConditionTable.NewRow();//生成一个新行
					aRow["Name"]=this.OperationColumnID;//第一个删除条件,也就是要删除的主键值
					aRow["Value"]=this.gridInputAddRow[this.gridInputAddRow.Row,this.OperationColumnID];
					delConditionTable.Rows.Add(aRow);
					OutDataSetDelete.Tables.Add(delConditionTable);
					DataSet InDataSetDelete=new DataSet();
					//调用Server端删除服务方法
					if(StaticVariable.sZENLEREXWebService.Execute(OutDataSetDelete,ref InDataSetDelete))
					{
						//删除当前行
						gridInputAddRow.DelRow(this.gridInputAddRow.Row);
					}
					else
					{
						// When the server delete fails, the row stays in the grid and the server's
						// first exception message is shown.
						MessageWindow.Show(InDataSetDelete.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
							StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Debit and credit are kept mutually exclusive. Entering a non-empty value on one side
		/// nulls the other. For example, typing 100 into FMoneyDR while FMoneyCR holds 50 leaves
		/// FMoneyCR null. Clearing a cell does not touch the other side.
		/// </summary>
		private void gridInputAddRow_CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			int iRow=e.Row;
			if(e.ColumnName=="FMoneyDR")
			{
				if(gridInputAddRow[iRow,"FMoneyDR"]!=null && gridInputAddRow[iRow,"FMoneyDR"].ToString()!="")
					gridInputAddRow[iRow,"FMoneyCR"]=null;
			}
			if(e.ColumnName=="FMoneyCR")
			{
				if(gridInputAddRow[iRow,"FMoneyCR"]!=null && gridInputAddRow[iRow,"FMoneyCR"].ToString()!="")
					gridInputAddRow[iRow,"FMoneyDR"]=null;
			}
		}



	}

}
