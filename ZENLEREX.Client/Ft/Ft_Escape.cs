/*
 * Lets a user view and edit the product rows of one approval record in a GridInput grid. The
 * record is picked by the key passed in QueryConditionCodeText, and every read and write goes
 * through StaticVariable.sZENLEREXWebService.Execute using the operation codes set in Load. Load
 * sets up the input controls, loads rows through QueryOperation, shows the caller's header values
 * read-only and limits editing by permission and by the sCherker/sBecome flags. Each row is saved
 * when the grid reports a row edit change: an insert when its ID cell is empty, an update
 * otherwise. Quantity or TaxUnitPrice edits recompute the row amounts and the grid total. On exit
 * or close, RecordCount and the WholeMoney sum fill sProductItem, dMoney and sOutWholeMoneyCap for
 * the caller to read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ft
{
	public class Ft_Escape : FrmBaseInput
	{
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
		private System.Windows.Forms.ToolBarButton LossButton;
		/// <summary>
		/// Header values the caller sets before showing the form; Load copies them into named
		/// controls and disables those controls.
		/// </summary>
		public string sCompanyName;
        public string sOutForeignCurrName;
		public string sBookNumber;
		/// <summary>
		/// Output filled by RecordCount with the trimmed count text returned by the server; it
		/// keeps its old value when that call fails.
		/// </summary>
		public string sProductItem;
        /// <summary>
        /// When sCherker is not "" the grid is locked unless sBecome is "OK", in which case only
        /// Quantity and TaxUnitPrice stay editable. A null sCherker counts as non-empty, since only
        /// "" is excluded. Both values are also handed to the Ft_Product dialog.
        /// </summary>
        public string sCherker;
        /// <summary>
        /// Read with decimal.Parse in every amount recalculation and on exit, so it must hold a
        /// decimal string whenever a total exists or a price or quantity is edited; otherwise the
        /// parse throws.
        /// </summary>
        public string sOutAccRate;
        public string sBecome;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Backing fields for the properties below. Load overwrites all of them except the two
		/// query text fields, so values set on the others before the form loads are replaced.
		/// </summary>
		private string _InputControlsStylesCode=string.Empty;
		private string _QueryConditionCode=string.Empty;
		private string _QueryConditionName=string.Empty;
		private string _QueryConditionCodeText=string.Empty;
		private string _QueryConditionNameText=string.Empty;
		private string _ServerQueryOperationObjectCode=string.Empty;
		private string _ServerInsertOperationObjectCode=string.Empty;
		private string _ServerUpdateOperationObjectCode=string.Empty;
		private string _ServerDelOperationObjectCode=string.Empty;
		
		/// <summary>
		/// Names the grid column that holds the row's database key. An empty cell in that column
		/// marks a row not yet inserted, which makes SaveRow insert it and DeleteRowOperation
		/// remove it locally only.
		/// </summary>
		private string _OperationColumnID=string.Empty;
		
		/// <summary>
		/// Outputs for the caller: dMoney follows the grid's WholeMoney sum, and sOutWholeMoneyCap
		/// is that sum times sOutAccRate as a string. Both keep their earlier values when the sum
		/// is null.
		/// </summary>
		public decimal dMoney=0;
		public string sOutWholeMoneyCap="0";
		
		public Ft_Escape()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns imageListBase, which was created with it, so disposing components
			// releases the toolbar images; this happens only on an explicit Dispose, not during
			// finalization.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_Escape));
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
            this.LossButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridInputAddRow
            // 
            this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Custom;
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
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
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
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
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
            this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PrintSetButton,
            this.PrintButton,
            this.PrintViewButton,
            this.toolBarButton,
            this.DelButton,
            this.LossButton,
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
            // LossButton
            // 
            this.LossButton.ImageIndex = 11;
            this.LossButton.Tag = "LossButton";
            this.LossButton.Text = "单耗";
            // 
            // Ft_Escape
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(464, 293);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "Ft_Escape";
            this.StateExplain = false;
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Ft_Escape_InputGridCellEditChange);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Ft_Escape_Closing);
            this.Load += new System.EventHandler(this.Ft_Escape_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		[Category("新增"),Description("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get{return this._InputControlsStylesCode;}
			set{this._InputControlsStylesCode=value;}
		}
		
		[Category("新增"),Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get{return this._OperationColumnID;}
			set{this._OperationColumnID=value;}
		}
		
		[Category("新增"),Description("查询条件代码")]
		public string QueryConditionCode
		{
			get{return this._QueryConditionCode;}
			set{this._QueryConditionCode=value;}
		}
		
		[Category("新增"),Description("查询条件名称")]
		public string QueryConditionName
		{
			get{return this._QueryConditionName;}
			set{this._QueryConditionName=value;}
		}

		/// <summary>
		/// The one query value Load does not overwrite: the caller sets it to the record key,
		/// QueryOperation sends it and Load shows it in the ApproveMainID control, whose text
		/// RecordCount and LossButtonOperation read back later.
		/// </summary>
		[Category("新增"),Description("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			get{return this._QueryConditionCodeText;}
			set{this._QueryConditionCodeText=value;}
		}
		
		[Category("新增"),Description("查询条件名称内容")]
		public string QueryConditionNameText
		{
			get{return this._QueryConditionNameText;}
			set{this._QueryConditionNameText=value;}
		}
		[Category("新增"),Description("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get{return this._ServerQueryOperationObjectCode;}
			set{this._ServerQueryOperationObjectCode=value;}
		}
		
		[Category("新增"),Description("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get{return this._ServerInsertOperationObjectCode;}
			set{this._ServerInsertOperationObjectCode=value;}
		}
		
		[Category("新增"),Description("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get{return this._ServerUpdateOperationObjectCode;}
			set{this._ServerUpdateOperationObjectCode=value;}
		}
		
		[Category("新增"),Description("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get{return this._ServerDelOperationObjectCode;}
			set{this._ServerDelOperationObjectCode=value;}
		}

		private void Ft_Escape_Load(object sender, System.EventArgs e)
		{
			// These codes are assigned before CommonlyInputInitialize and QueryOperation run,
			// because both use InputControlsStylesCode and ServerQueryOperationObjectCode.
			QueryConditionCode="ApproveMainID";
			QueryConditionName="";
			OperationColumnID="ApproveProductSubID";

			ServerQueryOperationObjectCode="Ft_Escape_QueryAll";
			ServerInsertOperationObjectCode="Ft_Escape_Insert";
			ServerUpdateOperationObjectCode="Ft_Escape_Update";
			ServerDelOperationObjectCode="Ft_Escape_Delete";

			InputControlsStylesCode="Ft_Escape";      //控件组外观编码

			//初始化录入界面控件
			CommonlyInputInitialize(InputControlsStylesCode,0);
			QueryOperation();

			// Header controls are found by name after initialization; each one gets its caller
			// value and is disabled so the key and rate cannot be changed here.
			CommonFunction.FindControl(this,QueryConditionCode).Text=QueryConditionCodeText;
			CommonFunction.FindControl(this,QueryConditionCode).Enabled=false;
			CommonFunction.FindControl(this,"CompanyName").Text=this.sCompanyName;
			CommonFunction.FindControl(this,"CompanyName").Enabled=false;
			CommonFunction.FindControl(this,"BookNumber").Text=this.sBookNumber;
			CommonFunction.FindControl(this,"BookNumber").Enabled=false;
            CommonFunction.FindControl(this, "OutForeignCurrName").Text = this.sOutForeignCurrName;
            CommonFunction.FindControl(this, "OutForeignCurrName").Enabled = false;
            CommonFunction.FindControl(this, "OutAccRate").Text = this.sOutAccRate;
            CommonFunction.FindControl(this, "OutAccRate").Enabled = false;
			// These locks come after QueryOperation, which may already have locked the grid and
			// the delete button when no rows came back.
			if(SecurityOperation()==false)
			{
				this.gridInputAddRow.AllowEditing=false;	
				this.DelButton.Enabled=false;
			}
            if (this.sCherker != "" && this.sBecome !="OK")
            {
                this.gridInputAddRow.AllowEditing = false;
                this.DelButton.Enabled = false;
            }
            // A checked record marked "OK" allows no deletes, and every column except Quantity and
            // TaxUnitPrice becomes read-only. Those two are the inputs that ChangeGridRowCol
            // recalculates from, and column names are compared after Trim.
            if (this.sCherker != "" && this.sBecome == "OK")
            {
                this.DelButton.Enabled = false ;
                for (int i = 0; i < this.gridInputAddRow.Cols.Count; i++)
                {
                    if ((this.gridInputAddRow.Cols[i].Name.ToString().Trim()=="Quantity")||(this.gridInputAddRow.Cols[i].Name.ToString().Trim() =="TaxUnitPrice"))
                        this.gridInputAddRow.Cols[i].AllowEditing = true;
                    else
                        this.gridInputAddRow.Cols[i].AllowEditing = false;
                }
            }

		}
		
		#region 查询界面数据
		public void QueryOperation()
		{
			AccessDataSet _AccessDataSet = new AccessDataSet();
			// The request carries one QueryCondition row: Name is the key column (ApproveMainID)
			// and Value is the caller's key text.
			DataSet inSet = _AccessDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);

			//创建数据集对象别名
			DataTable QueryConditionTable = new DataTable("QueryCondition");
			QueryConditionTable.Columns.Add("Name");
			QueryConditionTable.Columns.Add("Value");
			DataRow relationCapitalOperationFlowDataRow = QueryConditionTable.NewRow();
			
			relationCapitalOperationFlowDataRow["Name"] = this.QueryConditionCode;
			relationCapitalOperationFlowDataRow["Value"] = this.QueryConditionCodeText;
			QueryConditionTable.Rows.Add(relationCapitalOperationFlowDataRow);
			inSet.Tables.Add(QueryConditionTable);
			
			DataSet outSet = new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(inSet,ref outSet))
			{
				// On success the grid binds to BaseSetDataTable, while an empty ReturnDataTable
				// locks editing and deleting. On failure only the first Exception row's message is
				// shown and the grid keeps its previous contents.
				this.gridInputAddRow.GridDataSource=outSet.Tables["BaseSetDataTable"];
				if (outSet.Tables["ReturnDataTable"].Rows.Count == 0)
				{
					this.gridInputAddRow.AllowEditing = false;
					this.DelButton.Enabled = false;
				}
			}
			else
			{
                ZENLEREX.Win.Common.MessageWindow.Show(outSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
		
		#region 工具栏事件管理
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are dispatched by their Tag string, so the separators, which have no Tag,
			// are ignored; a Tag that matches no case label does nothing.
			if(e.Button.Tag==null) return;
			switch( e.Button.Tag.ToString() )
			{
				case "LossButton":
					LossButtonOperation();
					break;
				case "DelButton":
					DeleteRowOperation();             //删除记录
					break;
				case "SysHelpButton":
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
                    // Moving to fixed row 0 leaves the edited row. If that raises RowEditChange
                    // and SaveRow fails, the handler moves Row back to the failed row, Row is not
                    // 0, and the form stays open.
                    this.gridInputAddRow.Row = 0;
					if (this.gridInputAddRow.Row != 0)
						break;
					RecordCount();
					if (this.gridInputAddRow.GetSumColmnValue("WholeMoney") != null)
					{
						// Example: a WholeMoney sum of 125.50 and sOutAccRate "6.8" give dMoney
						// 125.50 and sOutWholeMoneyCap "853.400", since this product does not pass
						// through MoneyDeci.
						this.dMoney = decimal.Parse(this.gridInputAddRow.GetSumColmnValue("WholeMoney").ToString());
						this.sOutWholeMoneyCap =Convert.ToString(this.dMoney*decimal.Parse(sOutAccRate));
					}
					
					// Close raises Ft_Escape_Closing, which runs RecordCount and the same total
					// calculation again.
					this.Close();
					break;
				case "PrintSetButton":
					PrintSetButtonOperation();
					break;
				case "PrintButton":
					PrintButtonOperation();
					break;
				case "PrintViewButton":
					PrintViewButtonOperation();
					break;				
			}

		}
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(InputControlsStylesCode);
		}
		private void PrintViewButtonOperation()
		{
            
			base.PrintViewOperation(InputControlsStylesCode,this.gridInputAddRow);	
		}
		private void PrintButtonOperation()
		{
			base.PrintOperation(InputControlsStylesCode,this.gridInputAddRow);		
		}
		#endregion

		#region 表格编辑时处理事件
		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
            // A failed save cancels the row change and puts the cursor back on that row so the
            // user can correct it before leaving.
            if (SaveRow(e.Row) == false)
            {
                e.Cancel = true;
                this.gridInputAddRow.Row = e.Row; 
            }
		}
		/// <summary>
		/// Sends the row built by GetGridRowData and chooses insert or update by whether the
		/// OperationColumnID cell is null; true means the server accepted it.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			//保存数据
			if(this.gridInputAddRow[CurrentRow,this.OperationColumnID]==null)
			{
				AccessDataSet _AccessDataSet = new AccessDataSet();
				DataSet _InDataSet = _AccessDataSet.CreatInDataSet(this.ServerInsertOperationObjectCode);
				_InDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
			
				DataSet _OutDataSet=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(_InDataSet,ref _OutDataSet))
				{
					// The new key from the CurrentID table is written into the ID column, so later
					// saves of this row become updates and a delete goes to the server.
					this.gridInputAddRow[CurrentRow,this.OperationColumnID]=_OutDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
                    ZENLEREX.Win.Common.MessageWindow.Show(_OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			else //修改操作
			{
				AccessDataSet _AccessDataSet = new AccessDataSet();
				DataSet _InDataSet = _AccessDataSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);
				_InDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet _OutDataSet=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(_InDataSet,ref _OutDataSet))
				{
					return true;
				}
				else
				{
                    ZENLEREX.Win.Common.MessageWindow.Show(_OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
		}

		/// <summary>
		/// Opens Ft_Product modally for the selected row, but only after that row has been saved
		/// and has an ApproveProductSubID. The dialog gets that ID as its query key, the material
		/// code and name when present, the book number and main ID from the header controls, and
		/// both checker flags.
		/// </summary>
		private void LossButtonOperation()
		{
			if(this.gridInputAddRow[this.gridInputAddRow.Row,"ApproveProductSubID"]!=null)
			{
				Ft_Product _Ft_Product=new Ft_Product();
				_Ft_Product.QueryConditionCodeText=this.gridInputAddRow[this.gridInputAddRow.Row,"ApproveProductSubID"].ToString().Trim();
				if(this.gridInputAddRow[this.gridInputAddRow.Row,"CustomsMaterialCode"]!=null) _Ft_Product.sCustomsMaterialCode=this.gridInputAddRow[this.gridInputAddRow.Row,"CustomsMaterialCode"].ToString().Trim();
				if(this.gridInputAddRow[this.gridInputAddRow.Row,"CustomsMaterialName"]!=null) _Ft_Product.sCustomsMaterialName=this.gridInputAddRow[this.gridInputAddRow.Row,"CustomsMaterialName"].ToString().Trim();
				_Ft_Product.sBookNumber=CommonFunction.FindControl(this,"BookNumber").Text.ToString().Trim();
				_Ft_Product.sApproveMainID=CommonFunction.FindControl(this,"ApproveMainID").Text.ToString().Trim();
				_Ft_Product.sCherker = sCherker;
				_Ft_Product.sBecome = sBecome;
				_Ft_Product.ShowDialog();
			}
		}
		private void DeleteRowOperation()
		{
			// Nothing happens when only fixed rows exist or the cursor is on the last fixed row;
			// with Rows.Fixed = 1, a Count of 1 or a Row of 0 returns at once.
			if(this.gridInputAddRow.Rows.Count==this.gridInputAddRow.Rows.Fixed || this.gridInputAddRow.Row==(this.gridInputAddRow.Rows.Fixed-1)) return ;
			if(this.gridInputAddRow[this.gridInputAddRow.Row,this.OperationColumnID]==null)
				this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
			else
			{
				//创建执行数据集对象
				AccessDataSet _AccessDataSet = new AccessDataSet();
				DataSet inSet=_AccessDataSet.CreatInDataSet(this.ServerDelOperationObjectCode);

				//创建数据集对象别名
				DataTable QueryConditionTable = new DataTable("QueryCondition");
				QueryConditionTable.Columns.Add("Name");
				QueryConditionTable.Columns.Add("Value");
				DataRow newRow=QueryConditionTable.NewRow();
				// The key is sent under its column name, and the grid row is removed only after
				// the server confirms, so a failed delete leaves the row visible.
				newRow["Name"]=this.OperationColumnID;
				newRow["Value"]=this.gridInputAddRow[this.gridInputAddRow.Row,this.OperationColumnID];

				QueryConditionTable.Rows.Add(newRow);
				inSet.Tables.Add(QueryConditionTable);

				DataSet outSet = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(inSet,ref outSet))
				{
					this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
				}
				else
				{
                    ZENLEREX.Win.Common.MessageWindow.Show(outSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		/// <summary>
		/// Keeps at most one row marked default. A row whose IsDefault is already "True" may always
		/// be edited, so it can be cleared; any other row is blocked while some row is "True".
		/// Example: with row 2 True, editing row 3 counts 1 and returns false, while editing row 2
		/// returns true at once.
		/// </summary>
		private bool ThisBillDataValidity(int CurrentRow)
		{
			bool IsValidity=true;
			int FixedRow=this.gridInputAddRow.Rows.Fixed;
			int IsDefaultCount=0;
			if(this.gridInputAddRow[CurrentRow,"IsDefault"]!=null && this.gridInputAddRow[CurrentRow,"IsDefault"].ToString().Trim()=="True") return true;
			for(int i=FixedRow;i<this.gridInputAddRow.Rows.Count;i++)
			{
				if(this.gridInputAddRow[i,"IsDefault"]!=null && this.gridInputAddRow[i,"IsDefault"].ToString().Trim()=="True") IsDefaultCount++;
			}
			if(IsDefaultCount>0) return false;
			return IsValidity;
		}

		private void gridInputAddRow_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Only the IsDefault column is checked, and cancelling here stops the edit before the
			// cell changes.
			if(this.gridInputAddRow.Cols[e.Col].Name.Trim()=="IsDefault" && !ThisBillDataValidity(e.Row)) e.Cancel=true;
		}
		
        #endregion

        #region 编辑状态下检查按钮使用状态
        private bool SecurityOperation()
        {
            
            string _PublicSecurity = "Ft_Approve_Edit";

            // Edit rights are checked against the fixed right code "Ft_Approve_Edit".
            return CommonFunction.Security(_PublicSecurity);
        }
        #endregion
        
		#region 计算金额

		/// <summary>
		/// Recomputes a row when Quantity or TaxUnitPrice changes: WholeMoney = MoneyDeci(Quantity
		/// × TaxUnitPrice) and WholeMoneyCap = MoneyDeci(WholeMoney × sOutAccRate). Empty inputs
		/// count as 0 and a zero result clears the cell. Example: Quantity 10 and TaxUnitPrice 2.5
		/// give MoneyDeci(25). Edits to other columns change nothing.
		/// </summary>
		private void ChangeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow,string sColName)
		{
			if(sColName=="TaxUnitPrice")
			{
				decimal RateProportion1=0;
				if(_GridInput[iRow,"Quantity"]!=null) RateProportion1=decimal.Parse(_GridInput[iRow,"Quantity"].ToString());

				decimal RateProportion2=0;
				if(_GridInput[iRow,"TaxUnitPrice"]!=null) RateProportion2=decimal.Parse(_GridInput[iRow,"TaxUnitPrice"].ToString());
				
				decimal ProductCost=0;
				if(_GridInput[iRow,"WholeMoney"]!=null) ProductCost=decimal.Parse(_GridInput[iRow,"WholeMoney"].ToString());
				decimal MnteriaCost=0;
				if(_GridInput[iRow,"WholeMoneyCap"]!=null) ProductCost=decimal.Parse(_GridInput[iRow,"WholeMoneyCap"].ToString());

				ProductCost=CommonFunction.MoneyDeci(RateProportion2 * RateProportion1);
				if(ProductCost!=0) _GridInput[iRow,"WholeMoney"]=ProductCost ;
				else _GridInput[iRow,"WholeMoney"]=null;

				// WholeMoneyCap uses the freshly computed WholeMoney, not the old cell value, so
				// the two stay consistent with the current inputs.
				MnteriaCost=CommonFunction.MoneyDeci(ProductCost * decimal.Parse(this.sOutAccRate));
				if(MnteriaCost!=0) _GridInput[iRow,"WholeMoneyCap"]=MnteriaCost;
				else _GridInput[iRow,"WholeMoneyCap"]=null;
				
				
                // SumOperation refreshes the totals that GetSumColmnValue reads; dMoney is left as
                // it was when the sum is null.
                _GridInput.SumOperation();
				if(_GridInput.GetSumColmnValue("WholeMoney")!=null)
				{
					this.dMoney=decimal.Parse(_GridInput.GetSumColmnValue("WholeMoney").ToString());
				}
			}
            // Same calculation as the TaxUnitPrice branch, so a change to either input refreshes
            // both amounts and the total.
            if (sColName == "Quantity")
            {
                decimal RateProportion1 = 0;
                if (_GridInput[iRow, "Quantity"] != null) RateProportion1 = decimal.Parse(_GridInput[iRow, "Quantity"].ToString());

                decimal RateProportion2 = 0;
                if (_GridInput[iRow, "TaxUnitPrice"] != null) RateProportion2 = decimal.Parse(_GridInput[iRow, "TaxUnitPrice"].ToString());

                decimal ProductCost = 0;
                if (_GridInput[iRow, "WholeMoney"] != null) ProductCost = decimal.Parse(_GridInput[iRow, "WholeMoney"].ToString());
                decimal MnteriaCost = 0;
                if (_GridInput[iRow, "WholeMoneyCap"] != null) ProductCost = decimal.Parse(_GridInput[iRow, "WholeMoneyCap"].ToString());

                ProductCost = CommonFunction.MoneyDeci(RateProportion2 * RateProportion1);
                if (ProductCost != 0) _GridInput[iRow, "WholeMoney"] = ProductCost;
                else _GridInput[iRow, "WholeMoney"] = null;

                MnteriaCost = CommonFunction.MoneyDeci(ProductCost * decimal.Parse(this.sOutAccRate));
                if (MnteriaCost != 0) _GridInput[iRow, "WholeMoneyCap"] = MnteriaCost;
                else _GridInput[iRow, "WholeMoneyCap"] = null;


                _GridInput.SumOperation();
                if (_GridInput.GetSumColmnValue("WholeMoney") != null)
                {
                    this.dMoney = decimal.Parse(_GridInput.GetSumColmnValue("WholeMoney").ToString());
                }
            }
				
		}
		#endregion

		private void Ft_Escape_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			// The cast assumes the event comes from a GridInput; an empty column name skips the
			// recalculation.
			ZENLEREX.Win.UserControl.GridInput _GridInput=(ZENLEREX.Win.UserControl.GridInput)sender;
			if(e.ColumnName!="")
				ChangeGridRowCol(_GridInput,e.Row,e.ColumnName);
		}

		private void Ft_Escape_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing fires for any close, including the window's close box, so the count and
			// totals are filled even without the Exit button; the close is never cancelled here.
			RecordCount();
			if (this.gridInputAddRow.GetSumColmnValue("WholeMoney") != null)
			{
				this.dMoney = decimal.Parse(this.gridInputAddRow.GetSumColmnValue("WholeMoney").ToString());
				this.sOutWholeMoneyCap =Convert.ToString((this.dMoney*decimal.Parse(sOutAccRate)));
			
			}
		}
		private void RecordCount()
		{
			//创建执行数据集对象
			AccessDataSet _AccessDataSet = new AccessDataSet();
			// Asks the Ft_Escape_Record operation for a count tied to the ApproveMainID shown in
			// the header.
			DataSet inSet=_AccessDataSet.CreatInDataSet("Ft_Escape_Record");

			//创建数据集对象别名
			DataTable QueryTable = new DataTable("QueryCondition");
			QueryTable.Columns.Add("Name");
			QueryTable.Columns.Add("Value");
			DataRow newRow=QueryTable.NewRow();
			newRow["Name"]="ApproveMainID";
			newRow["Value"]=CommonFunction.FindControl(this,"ApproveMainID").Text.ToString().Trim();
				
			QueryTable.Rows.Add(newRow);
			inSet.Tables.Add(QueryTable);

			DataSet outSet = new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(inSet,ref outSet))
			{
				// Only the first ReturnCount row is read; on failure the server message is shown
				// and sProductItem keeps its previous value.
				this.sProductItem=outSet.Tables["ReturnCount"].Rows[0]["Count"].ToString().Trim();
			}
			else
			{
                ZENLEREX.Win.Common.MessageWindow.Show(outSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
