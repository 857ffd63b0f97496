/*
 * Shows the material rows of one approval record in an editable grid, saving each row to a server
 * through StaticVariable.sZENLEREXWebService.Execute as the user leaves it. On Load it sets the
 * server object codes and the query key, loads rows, copies the caller-set public string fields
 * into disabled header controls, and then limits editing based on SecurityOperation, sCherker and
 * sBecome. Editing Quantity or TaxUnitPrice recomputes that row's WholeMoney and WholeMoneyCap and
 * the column sums. On exit or close, RecordCount fills sMaterialItem, and the WholeMoney sum goes
 * into dInMoney and sInWholeMoneyCap, public fields the caller can read afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
using ZENLEREX.Client.Ft;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// Ft_Material 的摘要说明。
	/// </summary>
	public class Ft_Material : ZENLEREX.Win.Frm.FrmBaseInput
	{
		/// <summary>
		/// Grid of material rows; a null value in the OperationColumnID cell marks a row that has
		/// not been inserted on the server yet.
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
		private System.Windows.Forms.ToolBarButton CastButton;
		/// <summary>
		/// Header values the caller sets before the form loads; Load copies them into controls by
		/// name and disables those controls.
		/// </summary>
		public string sCompanyName;
		public string sInForeignCurrName;
		public string sBookNumber;
		/// <summary>
		/// Output only: RecordCount stores the server's count here as a trimmed string.
		/// </summary>
		public string sMaterialItem;
		/// <summary>
		/// Any value other than "" (null included, since null != "" is true) makes Load restrict
		/// editing, with sBecome choosing how much.
		/// </summary>
		public string sCherker;
		/// <summary>
		/// Parsed with decimal.Parse for every WholeMoneyCap and sInWholeMoneyCap calculation, so
		/// it must hold a decimal string whenever those run.
		/// </summary>
		public string sInAccRate;
		public string sBecome;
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
		/// <summary>
		/// Sum of the WholeMoney column, refreshed after each Quantity or TaxUnitPrice edit and
		/// again on exit and close.
		/// </summary>
		public decimal dInMoney = new decimal(0);
		/// <summary>
		/// String of dInMoney times sInAccRate, set only on exit and close; stays "0" if the
		/// WholeMoney sum is null.
		/// </summary>
		public string sInWholeMoneyCap = "0";
			
		#region 属性列表
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[Description("控件组外观编码"),Category("新增")]
		public string InputControlsStylesCode
		{
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode=value;}
		}
		/// <summary>
		/// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同"),Category("新增")]
		public string OperationColumnID
		{
			// SaveRow and DeleteRowOperation read this column to choose insert or update and local
			// or server delete.
			get{return _OperationColumnID;}
			set{_OperationColumnID=value;}
		}
		/// <summary>
		/// 查询条件代码
		/// </summary>
		[Description("查询条件代码"),Category("新增")]
		public string QueryConditionCode
		{
			get{return _QueryConditionCode;}
			set{_QueryConditionCode=value;}
		}
		/// <summary>
		/// 查询条件名称
		/// </summary>
		[Description("查询条件名称"),Category("新增")]
		public string QueryConditionName
		{
			get{return _QueryConditionName;}
			set{_QueryConditionName=value;}
		}
		/// <summary>
		/// 查询条件代码内容
		/// </summary>
		[Description("查询条件代码内容"),Category("新增")]
		public string QueryConditionCodeText
		{
			get{return _QueryConditionCodeText;}
			set{_QueryConditionCodeText=value;}
		}
		/// <summary>
		/// 查询条件名称内容
		/// </summary>
		[Description("查询条件名称内容"),Category("新增")]
		public string QueryConditionNameText
		{
			get{return _QueryConditionNameText;}
			set{_QueryConditionNameText=value;}
		}
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[Description("Server端进行查询操作的对象代码"),Category("新增")]
		public string ServerQueryOperationObjectCode
		{
			get{return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode=value;}
		}
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[Description("Server端进行插入操作的对象代码"),Category("新增")]
		public string ServerInsertOperationObjectCode
		{
			get{return _ServerInsertOperationObjectCode;}
			set{_ServerInsertOperationObjectCode=value;}
		}
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[Description("Server端进行修改操作的对象代码"),Category("新增")]
		public string ServerUpdateOperationObjectCode
		{
			get{return _ServerUpdateOperationObjectCode;}
			set{_ServerUpdateOperationObjectCode=value;}
		}
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[Description("Server端进行删除操作的对象代码"),Category("新增")]
		public string ServerDelOperationObjectCode
		{
			get{return _ServerDelOperationObjectCode;}
			set{_ServerDelOperationObjectCode=value;}
		}
		#endregion
		public Ft_Material()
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
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_Material));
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
			this.CastButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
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
			this.gridInputAddRow.Size = new System.Drawing.Size(464, 224);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;" +
				"}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highl" +
				"ight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:Ap" +
				"pWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;Fore" +
				"Color:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{" +
				"BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark" +
				";ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubto" +
				"tal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDar" +
				"kDark;ForeColor:White;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.gridInputAddRow.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridInputAddRow_BeforeEdit);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Location = new System.Drawing.Point(0, 72);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(464, 224);
			this.panel2.TabIndex = 17;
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
			this.panel1.Size = new System.Drawing.Size(464, 42);
			this.panel1.TabIndex = 18;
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
																							this.DelButton,
																							this.CastButton,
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
			// CastButton
			// 
			this.CastButton.ImageIndex = 12;
			this.CastButton.Tag = "CastButton";
			this.CastButton.Text = "计算";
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
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(464, 293);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "Ft_Material";
			this.StateExplain = false;
			this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Ft_Material_InputGridCellEditChange);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Ft_Material_Closing);
			this.Load += new System.EventHandler(this.Ft_Material_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// The order matters: the codes must be set before initialization and querying.
		/// QueryOperation can already lock the grid when no rows come back, and the checks below
		/// only lock it further, apart from per-column settings.
		/// </summary>
		private void Ft_Material_Load(object sender, System.EventArgs e)
		{
			//每个窗体必须经过的控件初始化顺序
			//第一步验证查询条件之前进行必须进行的各控件的属性赋值,如果没有取值请设置""或null
			QueryConditionCode="ApproveMainID";				//查询条件控件名称
			QueryConditionName="";						//查询条件描述的名称
			OperationColumnID="ApproveMaterialSubID";			//操作表唯一的ID标识					
			ServerQueryOperationObjectCode="Ft_Material_QueryAll";	//Server端进行查询操作的对象代码
			ServerInsertOperationObjectCode="Ft_Material_Insert";		//Server端进行插入操作的对象代码
			ServerUpdateOperationObjectCode="Ft_Material_Update";		//Server端进行修改操作的对象代码
			ServerDelOperationObjectCode="Ft_Material_Delete";		//Server端进行删除操作的对象代码
			InputControlsStylesCode="Ft_Material";				//控件组外观编码
			CommonlyInputInitialize(InputControlsStylesCode,0);	//控件组初始化

			//第二步进行查询操作
			QueryOperation();
			//第三步对查询条件进行赋值操作
			CommonFunction.FindControl(this,QueryConditionCode).Text = QueryConditionCodeText;
			// The key control shows the record being edited and is disabled so the key cannot
			// change under rows saved against it.
			CommonFunction.FindControl(this,QueryConditionCode).Enabled=false;
			CommonFunction.FindControl(this,"CompanyName").Text = sCompanyName;
			CommonFunction.FindControl(this,"CompanyName").Enabled=false;
			CommonFunction.FindControl(this,"BookNumber").Text = sBookNumber;
			CommonFunction.FindControl(this,"BookNumber").Enabled=false;
			CommonFunction.FindControl(this,"InForeignCurrName").Text = sInForeignCurrName;
			CommonFunction.FindControl(this,"InForeignCurrName").Enabled=false;			
			CommonFunction.FindControl(this,"InAccRate").Text = sInAccRate;
			CommonFunction.FindControl(this,"InAccRate").Enabled=false;

			//第四步安全性判断
			#region 安全性判断			
			//安全性操作事件处理
			if(!SecurityOperation())
			{//true有权限,false无权限
				// No edit permission: the grid becomes read-only and the delete and calculate
				// buttons are turned off.
				gridInputAddRow.AllowEditing=false;
				DelButton.Enabled =false;
				CastButton.Enabled =false;
			}
			// With sCherker set and sBecome not "OK", the form is fully read-only, the same as
			// without permission.
			if(sCherker != "" && sBecome != "OK")
			{
				gridInputAddRow.AllowEditing=false;
				DelButton.Enabled =false;
				CastButton.Enabled =false;
			}
			// With sCherker set and sBecome "OK", only the Quantity and TaxUnitPrice columns stay
			// editable. The grid-level AllowEditing set by earlier steps is left untouched.
			if(sCherker != "" && sBecome == "OK")
			{
				CastButton.Enabled =false;
				DelButton.Enabled =false;
				for(int i=0;i<gridInputAddRow.Cols.Count;i++)
				{
					// Column names are trimmed before comparison, so a padded name still matches.
					if(gridInputAddRow.Cols[i].Name.ToString().Trim()=="Quantity" || gridInputAddRow.Cols[i].Name.ToString().Trim()=="TaxUnitPrice")
					{
						gridInputAddRow.Cols[i].AllowEditing = true;
					} 
					else
					{
						gridInputAddRow.Cols[i].AllowEditing = false;
					}
				}
			}
			#endregion

		}

		#region 方法列表
		/// <summary>
		/// 查询操作
		/// </summary>
		public void QueryOperation()
		{
			//通用客户端访问数据集
			AccessDataSet CustomerDataSet =new AccessDataSet();
			//利用通用客户端访问数据集创建返回在线查询的数据结构
			DataSet QueryDataSet =CustomerDataSet.CreatInDataSet(ServerQueryOperationObjectCode);

			//利用Server传递过来的参数构建的查询内容
			DataTable QueryCondition =new DataTable("QueryCondition");
			//构建查询条件的字段
			QueryCondition.Columns.Add("Name");
			// The request carries one Name/Value row: QueryConditionCode as the name and
			// QueryConditionCodeText as the value, e.g. ApproveMainID and the caller's key.
			QueryCondition.Columns.Add("Value");
			//构建查询条件的字段值
			DataRow QueryRow =QueryCondition.NewRow();	//填入查询条件
			QueryRow["Name"]= QueryConditionCode;
			QueryRow["Value"]= QueryConditionCodeText;
			QueryCondition.Rows.Add(QueryRow);				//将构建的数据行追加到数据表中
			QueryDataSet.Tables.Add(QueryCondition);			//将构建的数据表追加到远程数据查询客户端中
			//利用web服务进行查询操作
			DataSet Return_DataSet =new DataSet();			//返回执行执行后的结果集
			//调用Server中的服务对象来实现数据查询操作
			if(StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref Return_DataSet))
			{
				//服务器端查询操作成功事件处理
				gridInputAddRow.GridDataSource = Return_DataSet.Tables["BaseSetDataTable"];
				// The grid is filled from BaseSetDataTable, but an empty ReturnDataTable is what
				// locks editing and disables delete and calculate.
				if(Return_DataSet.Tables["ReturnDataTable"].Rows.Count==0)
				{
					//不允许任何修改操作
					gridInputAddRow.AllowEditing=false;
					DelButton.Enabled =false;
					CastButton.Enabled =false; 
				}
			}
			else
			{
				//服务器端查询操作失败事件处理
				MessageWindow.Show(Return_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}		
		}
		#endregion
		#region 工具条事件处理
		/// <summary>
		/// Buttons are told apart by their Tag string; separators have no Tag and end the handler
		/// at the null check.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag==null)
				return;
			switch(e.Button.Tag.ToString())
			{
				case "CastButton":		
					CastButtonOperation();
					break;
				case "DelButton":		
					DeleteRowOperation();
					break;
				case "SysHelpButton":	
					SendKeys.Send("{F1}");
					break;
				case "ExitButton": 
					// Moving the cursor to the fixed row leaves the edited data row. If that
					// raises RowEditChange and SaveRow fails, the handler puts Row back on that
					// row, so the check below sees a non-zero row and exit stops.
					gridInputAddRow.Row = 0;
					if(gridInputAddRow.Row != 0)
						break;
					RecordCount();
					if(gridInputAddRow.GetSumColmnValue("WholeMoney")!=null)
					{
						// The sum is parsed back from its string form. Unlike the per-row
						// MoneyDeci results, the product with the rate is not rounded. For
						// example, a sum of 100.50 at rate 6.5 gives "653.250".
						dInMoney=decimal.Parse(gridInputAddRow.GetSumColmnValue("WholeMoney").ToString());
						sInWholeMoneyCap=System.Convert.ToString(dInMoney*decimal.Parse(sInAccRate));
					}
					// Close raises Closing, which runs RecordCount and the same total calculation
					// a second time.
					Close();
					break;
				case "PrintSetButton":		//设置
					PrintSetButtonOperation();
					break;
				case "PrintButton":			//打印
					PrintButtonOperation();
					break;
				case "PrintViewButton":		//预览
					PrintViewButtonOperation();
					break;
			}
		}
		/// <summary>
		/// The print helpers pass InputControlsStylesCode so the base class works with this form's
		/// style set; preview and print also get the grid.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(this.InputControlsStylesCode);
		}
		private void PrintViewButtonOperation()
		{
			base.PrintViewOperation(this.InputControlsStylesCode,this.gridInputAddRow);
		}
		private void PrintButtonOperation()
		{
			base.PrintOperation(this.InputControlsStylesCode,this.gridInputAddRow);
		}

		#endregion
		#region 网格录入行改变事件
		/// <summary>
		/// Saves the row being left; on failure the move is cancelled and the cursor returns to
		/// that row so the data is not left unsaved.
		/// </summary>
		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			if(!SaveRow(e.Row))
			{
				e.Cancel=true;
				gridInputAddRow.Row=e.Row;
			}
		}
		#endregion
		#region 模式化的添加和修改网格行中的数据
		private bool SaveRow(int CurrentRow)
		{		
			// A null ID means insert, otherwise update; the row's data is sent as the table
			// GetGridRowData builds for that row.
			if(gridInputAddRow[CurrentRow,OperationColumnID]==null)
			{
				//添加
				DataSet AdddatSet=new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);
				// After a successful insert, the ID returned in the CurrentID table is written
				// into the row. Later saves of that row become updates, and deleting it goes to
				// the server.
				AdddatSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet dsReturnAdd = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(AdddatSet,ref dsReturnAdd))  
				{
					//保存事件成功的后继处理
					//显示增加后的ID
					gridInputAddRow[CurrentRow,OperationColumnID] = dsReturnAdd.Tables["CurrentID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
					//保存事件失败的后继处理
					MessageWindow.Show(dsReturnAdd.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				//修改
				DataSet UpdatedatSet=new AccessDataSet().CreatInDataSet(ServerUpdateOperationObjectCode);
				// An update only reports success; nothing in the grid changes afterwards.
				UpdatedatSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet dsReturnUpdate = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(UpdatedatSet,ref dsReturnUpdate))  
				{
					//保存事件成功的后继处理
					return true;
				}
				else
				{
					//保存事件失败的后继处理
					MessageWindow.Show(dsReturnUpdate.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}	

		}
		#endregion
		#region 计算操作事件
		/// <summary>
		/// Sends the same key to the Ft_Material_Cast object and reloads the grid with the result.
		/// </summary>
		private void CastButtonOperation()
		{
			//通用客户端访问数据集
			AccessDataSet CustomerDataSet =new AccessDataSet();
			//利用通用客户端访问数据集创建返回在线查询的数据结构
			DataSet QueryDataSet =CustomerDataSet.CreatInDataSet("Ft_Material_Cast");

			// The condition table has the same Name/Value layout as in QueryOperation, so the
			// server reads it the same way.
			DataTable QueryCondition =new DataTable("QueryCondition");
			//构建查询条件的字段
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			//构建查询条件的字段值
			DataRow QueryRow =QueryCondition.NewRow();	//填入查询条件
			QueryRow["Name"]= QueryConditionCode;
			QueryRow["Value"]= QueryConditionCodeText;
			QueryCondition.Rows.Add(QueryRow);				//将构建的数据行追加到数据表中
			QueryDataSet.Tables.Add(QueryCondition);			//将构建的数据表追加到远程数据查询客户端中
			DataSet Return_DataSet =new DataSet();			//返回执行执行后的结果集
			if(StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref Return_DataSet))				//调用Server中的服务对象来实现数据查询操作
			{
				// Unlike QueryOperation, ReturnDataTable is not checked here, so recalculation
				// never locks editing.
				gridInputAddRow.GridDataSource = Return_DataSet.Tables["BaseSetDataTable"];			
			}
			else
			{
				//服务器端查询操作失败事件处理
				MessageWindow.Show(Return_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}		
		}
		#endregion

		#region 删行操作
		private void DeleteRowOperation()
		{
			// Nothing happens when there are no data rows or the cursor is on the last fixed row.
			// With one fixed row, Rows.Count 1 or Row 0 returns at once.
			if(gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed || gridInputAddRow.Row == (gridInputAddRow.Rows.Fixed-1))
				return;
			// A row that was never inserted is only removed from the grid; no server call is made.
			if(gridInputAddRow[gridInputAddRow.Row,OperationColumnID]==null)
			{
				//如果ID没有值,则直接删除行
				gridInputAddRow.DelRow(gridInputAddRow.Row);
			}
			else
			{
				//如果ID有值,则删除正式表的相应行
				
				//通用客户端访问数据集
				AccessDataSet CustomerDataSet =new AccessDataSet();
				//利用通用客户端访问数据集创建返回在线查询的数据结构
				DataSet DelDataSet =CustomerDataSet.CreatInDataSet(ServerDelOperationObjectCode);

				//查询条件的数据表,利用Server传递过来的参数构建的查询内容
				DataTable QueryCondition =new DataTable("QueryCondition");
				//构建查询条件的字段
				QueryCondition.Columns.Add("Name");
				QueryCondition.Columns.Add("Value");

				DataRow QueryRow;
				QueryRow =QueryCondition.NewRow();
				// The delete request holds two condition rows: first the row's own ID, then the
				// record key.
				QueryRow["Name"]= OperationColumnID;
				QueryRow["Value"]=gridInputAddRow[gridInputAddRow.Row,OperationColumnID];
				QueryCondition.Rows.Add(QueryRow);


				QueryRow =QueryCondition.NewRow();	//填入查询条件
				QueryRow["Name"]= this.QueryConditionCode;
				QueryRow["Value"]= this.QueryConditionCodeText;
				QueryCondition.Rows.Add(QueryRow);				//将构建的数据行追加到数据表中

				DelDataSet.Tables.Add(QueryCondition);					//将构建的数据表追加到远程数据查询客户端中

				DataSet Return_DataSet =new DataSet();					//返回执行执行后的结果集
				if(StaticVariable.sZENLEREXWebService.Execute(DelDataSet,ref Return_DataSet))		//调用Server中的服务对象来实现数据查询操作
				{
					// The grid row is removed only after the server delete succeeds; on failure it
					// stays and the message is shown.
					gridInputAddRow.DelRow(gridInputAddRow.Row);
				}
				else
				{
					//服务器端查询操作失败事件处理
					MessageWindow.Show(Return_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}				
			}
		}
		#endregion
		#region gridInput行处理操作
		/// <summary>
		/// 对当前行数据进行有效性验证
		/// </summary>
		/// <param name="CurrentRow">当前行</param>
		/// <returns>验证有效返回True,验证无效返回False</returns>
		private bool ThisBillDataValidity(int CurrentRow)
		{
			// IsDefault may be edited on a row whose value is already "True", or when no row is
			// "True". For rows 1 to 3 with row 2 "True", editing row 2 is allowed and rows 1 and 3
			// are refused, so at most one row can be switched on.
			bool bRetValue = true;
			int FixedRow = gridInputAddRow.Rows.Fixed;
			int CheckCount=0;
			if(gridInputAddRow[CurrentRow,"IsDefault"]!=null && gridInputAddRow[CurrentRow,"IsDefault"].ToString().Trim()=="True")
					return true;
			else
			{
				// Counts "True" values over all data rows, starting after the fixed rows.
				for(int i=FixedRow;i<gridInputAddRow.Rows.Count;i++)
				{
					if(gridInputAddRow[i,"IsDefault"]!=null && gridInputAddRow[i,"IsDefault"].ToString().Trim()=="True")
						CheckCount++;
				}
				if(CheckCount>0)
					return false;
				else
					return bRetValue;
			}
		}

		/// <summary>
		/// Only the IsDefault column is checked; cancelling stops the editor from opening.
		/// </summary>
		private void gridInputAddRow_BeforeEdit(object sender, RowColEventArgs e)
		{
			if(gridInputAddRow.Cols[e.Col].Name.Trim()=="IsDefault")
				if(!ThisBillDataValidity(e.Row))
					e.Cancel=true;
		}
		#endregion
		#region 安全性操作
		/// <summary>
		/// Asks CommonFunction.Security about the permission code "Ft_Approve_Edit"; Load treats
		/// false as no permission.
		/// </summary>
		private bool SecurityOperation()
		{
			string sStatusConent = "Ft_Approve_Edit";

			return CommonFunction.Security(sStatusConent);
		}

		#endregion

		#region 网格编辑x行x列数值操作
		/// <summary>
		/// Both branches do the same work, so editing either Quantity or TaxUnitPrice recomputes
		/// the row. Empty Quantity or TaxUnitPrice cells count as zero; any other column name does
		/// nothing.
		/// </summary>
		private void ChangeGridRowCol(GridInput _GridInput,int iRow,string sColName)
		{
			if(sColName == "TaxUnitPrice")
			{
				decimal dQuantity = new decimal(0);
				if(_GridInput[iRow,"Quantity"] != null)
					dQuantity = decimal.Parse(_GridInput[iRow,"Quantity"].ToString());//数量
				decimal dTaxUnitPrice = new decimal(0);
				if(_GridInput[iRow,"TaxUnitPrice"] != null)
					dTaxUnitPrice = decimal.Parse(_GridInput[iRow,"TaxUnitPrice"].ToString());//单价
				decimal dWholeMoney = new decimal(0);
				if(_GridInput[iRow,"WholeMoney"] != null)
					dWholeMoney = decimal.Parse(_GridInput[iRow,"WholeMoney"].ToString());//金额
				decimal dWholeMoneyCap = new decimal(0);
				if(_GridInput[iRow,"WholeMoneyCap"] != null)
					dWholeMoneyCap = decimal.Parse(_GridInput[iRow,"WholeMoneyCap"].ToString());//本位币

				// Amount is price times quantity, passed through MoneyDeci. Quantity 3 at 12.5
				// gives 37.5 before that step.
				dWholeMoney=CommonFunction.MoneyDeci(dTaxUnitPrice*dQuantity);//金额=单价*数量
				// A zero result is stored as null so the cell shows blank instead of 0.
				if(dWholeMoney!=0)
					_GridInput[iRow,"WholeMoney"] = dWholeMoney;
				else
					_GridInput[iRow,"WholeMoney"] = null;
				// The base-currency value is the new amount times sInAccRate, e.g. 37.5 at 6.5
				// gives 243.75 before MoneyDeci; the old cell value read above is overwritten.
				dWholeMoneyCap=CommonFunction.MoneyDeci(dWholeMoney*decimal.Parse(this.sInAccRate));//本位币=金额*汇率
				if(dWholeMoneyCap!=0)
					_GridInput[iRow,"WholeMoneyCap"] = dWholeMoneyCap;
				else
					_GridInput[iRow,"WholeMoneyCap"] = null;
				// Sums are recomputed right after the cell change so dInMoney follows the edit;
				// sInWholeMoneyCap is not updated here.
				_GridInput.SumOperation();
				if(_GridInput.GetSumColmnValue("WholeMoney")!=null)
				{
					this.dInMoney=decimal.Parse(_GridInput.GetSumColmnValue("WholeMoney").ToString());
				}
			}
			// Same calculation as the TaxUnitPrice branch.
			if(sColName == "Quantity")
			{
				decimal dQuantity = new decimal(0);
				if(_GridInput[iRow,"Quantity"] != null)
					dQuantity = decimal.Parse(_GridInput[iRow,"Quantity"].ToString());//数量
				decimal dTaxUnitPrice = new decimal(0);
				if(_GridInput[iRow,"TaxUnitPrice"] != null)
					dTaxUnitPrice = decimal.Parse(_GridInput[iRow,"TaxUnitPrice"].ToString());//单价
				decimal dWholeMoney = new decimal(0);
				if(_GridInput[iRow,"WholeMoney"] != null)
					dWholeMoney = decimal.Parse(_GridInput[iRow,"WholeMoney"].ToString());//金额
				decimal dWholeMoneyCap = new decimal(0);
				if(_GridInput[iRow,"WholeMoneyCap"] != null)
					dWholeMoneyCap = decimal.Parse(_GridInput[iRow,"WholeMoneyCap"].ToString());//本位币

				dWholeMoney=CommonFunction.MoneyDeci(dTaxUnitPrice*dQuantity);//金额=单价*数量
				if(dWholeMoney!=0)
					_GridInput[iRow,"WholeMoney"] = dWholeMoney;
				else
					_GridInput[iRow,"WholeMoney"] = null;
				dWholeMoneyCap=CommonFunction.MoneyDeci(dWholeMoney*decimal.Parse(this.sInAccRate));//本位币=金额*汇率
				if(dWholeMoneyCap!=0)
					_GridInput[iRow,"WholeMoneyCap"] = dWholeMoneyCap;
				else
					_GridInput[iRow,"WholeMoneyCap"] = null;
				_GridInput.SumOperation();
				if(_GridInput.GetSumColmnValue("WholeMoney")!=null)
				{
					this.dInMoney=decimal.Parse(_GridInput.GetSumColmnValue("WholeMoney").ToString());
				}
			}
		}
		#endregion

		private void Ft_Material_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			ZENLEREX.Win.UserControl.GridInput dg = (ZENLEREX.Win.UserControl.GridInput)sender;
			// Cell changes that arrive with an empty column name are ignored.
			if(e.ColumnName != "")
				ChangeGridRowCol(dg,e.Row,e.ColumnName);
		}

		/// <summary>
		/// The close is never cancelled here; the counting and totals only leave results in the
		/// public fields.
		/// </summary>
		private void Ft_Material_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RecordCount();
			if(gridInputAddRow.GetSumColmnValue("WholeMoney")!=null)
			{
				this.dInMoney=decimal.Parse(gridInputAddRow.GetSumColmnValue("WholeMoney").ToString());
				this.sInWholeMoneyCap=System.Convert.ToString(this.dInMoney*decimal.Parse(this.sInAccRate));
			}
		}

		/// <summary>
		/// Asks the Ft_Material_Record object for a count for the current record and stores it in
		/// sMaterialItem.
		/// </summary>
		private void RecordCount()
		{
			//通用客户端访问数据集
			AccessDataSet CustomerDataSet =new AccessDataSet();
			//利用通用客户端访问数据集创建返回在线查询的数据结构
			DataSet QueryDataSet =CustomerDataSet.CreatInDataSet("Ft_Material_Record");

			//利用Server传递过来的参数构建的查询内容
			DataTable QueryCondition =new DataTable("QueryCondition");
			//构建查询条件的字段
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			//构建查询条件的字段值
			DataRow QueryRow =QueryCondition.NewRow();	//填入查询条件
			QueryRow["Name"]= "ApproveMainID";
			// The key is read from the ApproveMainID control's trimmed text, not from
			// QueryConditionCodeText.
			QueryRow["Value"]= CommonFunction.FindControl(this,"ApproveMainID").Text.ToString().Trim();
			QueryCondition.Rows.Add(QueryRow);				//将构建的数据行追加到数据表中


			QueryDataSet.Tables.Add(QueryCondition);			//将构建的数据表追加到远程数据查询客户端中
			//利用web服务进行查询操作
			DataSet Return_DataSet =new DataSet();			//返回执行执行后的结果集
			//调用Server中的服务对象来实现数据查询操作
			if(StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref Return_DataSet))
			{
				// Only the first row's Count value of the ReturnCount table is used.
				this.sMaterialItem = Return_DataSet.Tables["ReturnCount"].Rows[0]["Count"].ToString().Trim();
			}
			else
			{
				//服务器端查询操作失败事件处理
				MessageWindow.Show(Return_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}		
		}
	}
}
