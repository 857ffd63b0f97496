/*
 * Edits the opening balances of the accounts for the current accounting year. Load sets the server
 * object codes and grid styles, fills the grid from the server, colours rows by account type, then
 * asks the server whether entry is already finished. An edited row is saved to the server when the
 * user leaves it, and the rows the server reports as changed are written back into the grid.
 * Toolbar clicks are routed by button Tag to handlers that open sub-ledger, trial-balance,
 * reconciliation and lookup dialogs, or that print. Three private flags carry state between
 * handlers: Finish needs IsBalance and IsCheckRight, and IsFinished locks editing and disables the
 * balance, check and finish buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// The base input form supplies CommonlyInputInitialize and the print, preview and print-setup
	/// operations that this form calls with its styles code.
	/// </summary>
	public class Cwzz_StartBalance:ZENLEREX.Win.Frm.FrmBaseInput
	{
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		/// <summary>
		/// The click handler tells these buttons apart by their Tag strings, not by these fields.
		/// The three unnamed toolBarButton fields are separators and have no Tag.
		/// </summary>
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton AssButton;
		private System.Windows.Forms.ToolBarButton BalanceButton;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton FinishButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton AccCodeGotoButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		/// <summary>
		/// The single data grid. Its cells are read and written by column name: AccCode, AccName,
		/// the flag columns and the twelve Money, Quan and FMoney columns.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputFixedRow;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Written only by BalanceButtonOperation, from the modal balance dialog.
		/// FinishButtonOperation reads it.
		/// </summary>
		private bool IsBalance = false;//试算是否平衡
		/// <summary>
		/// Written only by CheckButtonOperation, which copies the check window's IsRight as soon as
		/// the window is shown.
		/// </summary>
		private bool IsCheckRight = false;//对账是否正确
		/// <summary>
		/// Set to true by Load when the server reports the year as finished, or by
		/// FinishButtonOperation after the server accepts the finish. Nothing in this class sets it
		/// back to false.
		/// </summary>
		private bool IsFinished = false;//是否已经全部录入完成
		
		/// <summary>
		/// These backing fields hold the server object codes and the styles code, which Load fills
		/// with fixed values.
		/// </summary>
		private string _InputControlsStylesCode = string.Empty;
		private string _ServerQueryOperationObjectCode = string.Empty;
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _OperationColumnID = string.Empty;

		/// <summary>
		/// The constructor only builds the designer controls. Data loading and the finish check
		/// wait for the Load event.
		/// </summary>
		public Cwzz_StartBalance()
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
			// The image list was created inside the components container, so disposing components
			// also releases it.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_StartBalance));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.AssButton = new System.Windows.Forms.ToolBarButton();
			this.BalanceButton = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.FinishButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.AccCodeGotoButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.gridInputFixedRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInputFixedRow)).BeginInit();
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
			this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.PrintSetButton,
																							this.PrintButton,
																							this.PrintViewButton,
																							this.toolBarButton,
																							this.AssButton,
																							this.BalanceButton,
																							this.CheckButton,
																							this.FinishButton,
																							this.toolBarButton1,
																							this.RefreshButton,
																							this.AccCodeGotoButton,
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
			// AssButton
			// 
			this.AssButton.ImageIndex = 12;
			this.AssButton.Tag = "AssButton";
			this.AssButton.Text = "辅助";
			// 
			// BalanceButton
			// 
			this.BalanceButton.ImageIndex = 13;
			this.BalanceButton.Tag = "BalanceButton";
			this.BalanceButton.Text = "平衡";
			// 
			// CheckButton
			// 
			this.CheckButton.ImageIndex = 15;
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "对账";
			// 
			// FinishButton
			// 
			this.FinishButton.ImageIndex = 14;
			this.FinishButton.Tag = "FinishButton";
			this.FinishButton.Text = "完成";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.ToolTipText = "刷新";
			// 
			// AccCodeGotoButton
			// 
			this.AccCodeGotoButton.ImageIndex = 11;
			this.AccCodeGotoButton.Tag = "AccCodeGotoButton";
			this.AccCodeGotoButton.Text = "定位";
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
			// gridInputFixedRow
			// 
			this.gridInputFixedRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
			this.gridInputFixedRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputFixedRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputFixedRow.CellButtonImage")));
			this.gridInputFixedRow.Colmns = null;
			this.gridInputFixedRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			this.gridInputFixedRow.CopyOperation = false;
			this.gridInputFixedRow.DataRows = 8;
			this.gridInputFixedRow.DataTableName = "";
			this.gridInputFixedRow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInputFixedRow.FixedRowHeigth = 21;
			this.gridInputFixedRow.GridDataSource = null;
			this.gridInputFixedRow.GridStylesCode = "";
			this.gridInputFixedRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInputFixedRow.Location = new System.Drawing.Point(0, 42);
			this.gridInputFixedRow.Name = "gridInputFixedRow";
			this.gridInputFixedRow.OperationState = 0;
			this.gridInputFixedRow.Print = false;
			this.gridInputFixedRow.ReferenceDataOperation = false;
			this.gridInputFixedRow.Resume = true;
			this.gridInputFixedRow.ReturnData = true;
			this.gridInputFixedRow.RowHeigth = 21;
			this.gridInputFixedRow.Rows.Count = 9;
			this.gridInputFixedRow.Rows.DefaultSize = 18;
			this.gridInputFixedRow.SelectColumnName = "";
			this.gridInputFixedRow.ShowDelete = false;
			this.gridInputFixedRow.ShowErrMessage = false;
			this.gridInputFixedRow.ShowFixedRowInput = false;
			this.gridInputFixedRow.ShowInsert = false;
			this.gridInputFixedRow.ShowSelectColumn = false;
			this.gridInputFixedRow.ShowSumGrid = false;
			this.gridInputFixedRow.Size = new System.Drawing.Size(656, 387);
			this.gridInputFixedRow.StylesData = null;
			this.gridInputFixedRow.StylesDataColmns = null;
			this.gridInputFixedRow.StylesDatas = null;
			this.gridInputFixedRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputFixedRow.SumLabel = "";
			this.gridInputFixedRow.TabIndex = 16;
			this.gridInputFixedRow.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridInputFixedRow_BeforeEdit);
			this.gridInputFixedRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputFixedRow_RowEditChange);
			// 
			// Cwzz_StartBalance
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.gridInputFixedRow);
			this.Controls.Add(this.panel1);
			this.Name = "Cwzz_StartBalance";
			this.StateExplain = false;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Cwzz_StartBalance_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputFixedRow)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		//控件外观编码
		[System.ComponentModel.Category("新增")]
		[System.ComponentModel.Description("控件组外观编码")]
		public string InputControlsStylesCode
		{
			// Load assigns "Cwzz_StartBalance" before base initialisation, so any value set at
			// design time is overwritten. Print setup, preview and print all pass this value to
			// the base form.
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode = value;}
		}
		//数据查询的操作对象代码
		[System.ComponentModel.Description("Server端进行查询操作的对象代码")]
		[System.ComponentModel.Category("新增")]
		public string ServerQueryOperationObjectCode
		{
			// Load sets this to "Cwzz_StartBalance_QueryAll". QueryOperation builds its request
			// from it, both at load time and when Refresh is pressed.
			get{return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode = value;}
		}
		//数据更新的操作对象代码
		[System.ComponentModel.Category("新增")]
		[System.ComponentModel.Description("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			// Load sets this to "Cwzz_StartBalance_Update". SaveRow names its server request after
			// it.
			get{return _ServerUpdateOperationObjectCode;}
			set{_ServerUpdateOperationObjectCode = value;}
		}
		/// <summary>
		/// Works on the grid's current row. It packs the account's code, name and flags into a
		/// one-row table, opens the sub-ledger dialog modally, and then, unless entry is finished,
		/// fetches the account's totals from the server, writes them into the row, saves the row
		/// and refreshes the affected rows.
		/// </summary>
		private void AssButtonOperation()
		{
			int iRow = gridInputFixedRow.Row;
			// A missing or blank account code, such as the cursor on an empty row, ends the method
			// before any flag is parsed.
			if(gridInputFixedRow[iRow,"AccCode"] == null ||
				gridInputFixedRow[iRow,"AccCode"].ToString().Trim() == "")
				return;
			// A missing flag counts as false. A present value must be "True" or "False" (any
			// case), or bool.Parse throws.
			bool CusFlag = bool.Parse(gridInputFixedRow[iRow,"CusFlag"] == null ? "False"
				:gridInputFixedRow[iRow,"CusFlag"].ToString().Trim());
			bool SupplierFlag = bool.Parse(gridInputFixedRow[iRow,"SupplierFlag"] == null ? "False"
				:gridInputFixedRow[iRow,"SupplierFlag"].ToString().Trim());
			bool DeptFlag = bool.Parse(gridInputFixedRow[iRow,"DeptFlag"] == null ? "False"
				:gridInputFixedRow[iRow,"DeptFlag"].ToString().Trim());
			bool PersonFlag = bool.Parse(gridInputFixedRow[iRow,"PersonFlag"] == null ? "False"
				:gridInputFixedRow[iRow,"PersonFlag"].ToString().Trim());
			bool ProjectFlag = bool.Parse(gridInputFixedRow[iRow,"ProjectFlag"] == null ? "False"
				:gridInputFixedRow[iRow,"ProjectFlag"].ToString().Trim());
			bool ItemFlag = bool.Parse(gridInputFixedRow[iRow,"ItemFlag"] == null ? "False"
				:gridInputFixedRow[iRow,"ItemFlag"].ToString().Trim());
			bool EndFlag = bool.Parse(gridInputFixedRow[iRow,"EndFlag"] == null ? "False"
				:gridInputFixedRow[iRow,"EndFlag"].ToString().Trim());
			// Sub-ledger detail opens only for a leaf account (EndFlag) that carries at least one
			// tracking flag. Any other row does nothing.
			if(CusFlag || SupplierFlag || DeptFlag || PersonFlag || ProjectFlag || ItemFlag)
				if(EndFlag)//是明细科目
				{
					string AccCode = gridInputFixedRow[iRow,"AccCode"].ToString().Trim();
					string AccName = gridInputFixedRow[iRow,"AccName"].ToString().Trim();
					bool QuantityFlag = bool.Parse(gridInputFixedRow[iRow,"QuantityFlag"] == null ? "False"
						:gridInputFixedRow[iRow,"QuantityFlag"].ToString().Trim());
					bool ForeignFlag = bool.Parse(gridInputFixedRow[iRow,"ForeignFlag"] == null ? "False"
						:gridInputFixedRow[iRow,"ForeignFlag"].ToString().Trim());
					// The columns are added without a type, so they are string columns. Each flag
					// therefore travels as the text "True" or "False" from bool.ToString.
					System.Data.DataTable AccCodeParameter = new DataTable("AccCodeParameter");
					AccCodeParameter.Columns.Add("AccCode");
					AccCodeParameter.Columns.Add("AccName");
					AccCodeParameter.Columns.Add("CusFlag");
					AccCodeParameter.Columns.Add("SupplierFlag");
					AccCodeParameter.Columns.Add("DeptFlag");
					AccCodeParameter.Columns.Add("PersonFlag");
					AccCodeParameter.Columns.Add("ProjectFlag");
					AccCodeParameter.Columns.Add("ItemFlag");
					AccCodeParameter.Columns.Add("QuantityFlag");
					AccCodeParameter.Columns.Add("ForeignFlag");
					System.Data.DataRow ReDr = AccCodeParameter.NewRow();
					ReDr["AccCode"] = AccCode;
					// The name is prefixed with the code, for example "1001-Cash", and any \x01
					// characters are trimmed from its ends first.
					ReDr["AccName"] = AccCode+"-"+AccName.Trim('\x01');
					ReDr["CusFlag"] = CusFlag.ToString();
					ReDr["SupplierFlag"] = SupplierFlag.ToString();
					ReDr["DeptFlag"] = DeptFlag.ToString();
					ReDr["PersonFlag"] = PersonFlag.ToString();
					ReDr["ProjectFlag"] = ProjectFlag.ToString();
					ReDr["ItemFlag"] = ItemFlag.ToString();
					ReDr["QuantityFlag"] = QuantityFlag.ToString();
					ReDr["ForeignFlag"] = ForeignFlag.ToString();
					AccCodeParameter.Rows.Add(ReDr);
					
					// ShowDialog blocks until the sub-ledger dialog closes. The server query below
					// runs only after that point.
					Cwzz_StartAssBalance AssFrom = new Cwzz_StartAssBalance();
					AssFrom.SetAccCodeParameter = AccCodeParameter;
					AssFrom.IsFinished = IsFinished;
					AssFrom.ShowDialog();
					DataTable dt = AssFrom.GetAssistSumData;
					
					// The sub-ledger dialog is opened read-only after completion. Nothing is
					// reloaded or saved here, so a finished year's balances never change through
					// this path.
					if(IsFinished)
						return;

					// The request holds the account code and the accounting year as Name/Value
					// rows, the same condition pattern the other server calls in this form use.
					System.Data.DataSet QueryTable = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cwzz_StartBalance_AssReturnIni");
					System.Data.DataTable AccCodeCon = new System.Data.DataTable("dtQueryCondition");
					AccCodeCon.Columns.Add("Name");
					AccCodeCon.Columns.Add("Value");
					ReDr = AccCodeCon.NewRow();
					ReDr["Name"] = "AccCode";
					ReDr["Value"] = AccCode;
					AccCodeCon.Rows.Add(ReDr);
				
					ReDr = AccCodeCon.NewRow();
					ReDr["Name"] = "KjYear";
					ReDr["Value"] = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
					AccCodeCon.Rows.Add(ReDr);
					
					
					QueryTable.Tables.Add(AccCodeCon);
					
					System.Data.DataSet ds = null;
					// Execute reports success through its return value and fills ds through the
					// ref parameter. On failure, the message is read from the Exception table of
					// the returned set.
					if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(QueryTable,ref ds))
					{
						// An empty result means no detail exists for this account, so all twelve
						// money, quantity and foreign-currency columns are reset to 0.
						if(ds.Tables["ReturnTable"].Rows.Count != 0)
						{
							// The values are written as trimmed text straight from the server's
							// first returned row. Extra rows are ignored.
							gridInputFixedRow[iRow,"MoneyStart"]	=	ds.Tables["ReturnTable"].Rows[0]["MoneyStart"].ToString().Trim();
							gridInputFixedRow[iRow,"MoneySumDR"]	=	ds.Tables["ReturnTable"].Rows[0]["MoneySumDR"].ToString().Trim();
							gridInputFixedRow[iRow,"MoneySumCR"]	=	ds.Tables["ReturnTable"].Rows[0]["MoneySumCR"].ToString().Trim();
							gridInputFixedRow[iRow,"MoneyEnd"]		=	ds.Tables["ReturnTable"].Rows[0]["MoneyEnd"].ToString().Trim();
							gridInputFixedRow[iRow,"QuanStart"]		=	ds.Tables["ReturnTable"].Rows[0]["QuanStart"].ToString().Trim();
							gridInputFixedRow[iRow,"QuanSumDR"]		=	ds.Tables["ReturnTable"].Rows[0]["QuanSumDR"].ToString().Trim();
							gridInputFixedRow[iRow,"QuanSumCR"]		=	ds.Tables["ReturnTable"].Rows[0]["QuanSumCR"].ToString().Trim();
							gridInputFixedRow[iRow,"QuanEnd"]		=	ds.Tables["ReturnTable"].Rows[0]["QuanEnd"].ToString().Trim();
							gridInputFixedRow[iRow,"FMoneyStart"]	=	ds.Tables["ReturnTable"].Rows[0]["FMoneyStart"].ToString().Trim();
							gridInputFixedRow[iRow,"FMoneySumDR"]	=	ds.Tables["ReturnTable"].Rows[0]["FMoneySumDR"].ToString().Trim();
							gridInputFixedRow[iRow,"FMoneySumCR"]	=	ds.Tables["ReturnTable"].Rows[0]["FMoneySumCR"].ToString().Trim();
							gridInputFixedRow[iRow,"FMoneyEnd"]		=	ds.Tables["ReturnTable"].Rows[0]["FMoneyEnd"].ToString().Trim();
						}
						else
						{
							// Zero is written as a number here, while UpdateGridRows later turns
							// stored zeros into empty cells.
							gridInputFixedRow[iRow,"MoneyStart"]	=	0;
							gridInputFixedRow[iRow,"MoneySumDR"]	=	0;
							gridInputFixedRow[iRow,"MoneySumCR"]	=	0;
							gridInputFixedRow[iRow,"MoneyEnd"]		=	0;
							gridInputFixedRow[iRow,"QuanStart"]		=	0;
							gridInputFixedRow[iRow,"QuanSumDR"]		=	0;
							gridInputFixedRow[iRow,"QuanSumCR"]		=	0;
							gridInputFixedRow[iRow,"QuanEnd"]		=	0;
							gridInputFixedRow[iRow,"FMoneyStart"]	=	0;
							gridInputFixedRow[iRow,"FMoneySumDR"]	=	0;
							gridInputFixedRow[iRow,"FMoneySumCR"]	=	0;
							gridInputFixedRow[iRow,"FMoneyEnd"]		=	0;	
						}
						// The totals loaded from the sub-ledger are persisted like a hand edit,
						// then the grid is refreshed from the server so dependent rows pick up the
						// new figures. A refused save has shown its message in SaveRow.
						if(SaveRow(iRow))
							UpdateGridRows(iRow);
					}
					else
					{
						ZENLEREX.Win.Common.MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
							ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
		}
		/// <summary>
		/// The button is already disabled once entry is finished. The IsFinished check is a second
		/// guard for the same state.
		/// </summary>
		private void BalanceButtonOperation()
		{
			if(IsFinished)
				return;
			// Year and period are passed as strings, for example KjYear 2023 becomes "2023".
			Cwzz_StartBalanceBalance Balance = new Cwzz_StartBalanceBalance();
			Balance.KjYear = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
			Balance.Period = "1";
			// The dialog is modal, so IsBalance holds the result after the user closes it. Period
			// is fixed at "1" because opening balances belong to the first period.
			Balance.ShowDialog();
			IsBalance = Balance.IsBalance;
		}
		/// <summary>
		/// Like the balance operation, this returns early once entry is finished and always queries
		/// period "1".
		/// </summary>
		private void CheckButtonOperation()
		{
			if(IsFinished)
				return;
			Cwzz_StartBalanceCheckList CheckList = new Cwzz_StartBalanceCheckList();
			CheckList.KjYear = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
			CheckList.Period = "1";
			// This window is opened modeless, so IsRight is read at once, before the user works
			// with it.
			CheckList.Show();
			IsCheckRight = CheckList.IsRight;
		}
		/// <summary>
		/// This is the only place in the form where a user action can set IsFinished. It happens
		/// only after both checks pass, the user confirms with Yes, and InitializeFinish succeeds.
		/// </summary>
		private void FinishButtonOperation()
		{
			// Completion needs both a balanced trial run and a correct reconciliation in this
			// session. Both flags start false and are set only by their dialogs.
			if(!IsBalance)
				ZENLEREX.Win.Common.MessageWindow.Show("试算不平衡,不能进行完成操作！",
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if(!IsCheckRight)
				ZENLEREX.Win.Common.MessageWindow.Show("对帐不正确,不能进行完成操作！",
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				if(ZENLEREX.Win.Common.MessageWindow.Show("确实要完成期初录入吗？",
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,
					MessageBoxButtons.YesNo,MessageBoxIcon.Question)== DialogResult.Yes)
				{
					// The form locks only after the server accepts the finish. Balance, check,
					// finish and grid editing are then disabled, the same state Load applies when
					// the year is already finished.
					if(InitializeFinish())
					{
						IsFinished = true;
						BalanceButton.Enabled = false;
						CheckButton.Enabled = false;
						FinishButton.Enabled = false;
						gridInputFixedRow.AllowEditing = false;
					}				
				}
			}
		}
		/// <summary>
		/// The current row is remembered before the modal lookup dialog, so the cursor can be
		/// restored if the search fails.
		/// </summary>
		private void AccCodeGotoButtonOperation()
		{
			int iRow = gridInputFixedRow.Row;
			Cwzz_StartBalanceGoto GotoFrm = new Cwzz_StartBalanceGoto();
			GotoFrm.ShowDialog();
			string AccCode = GotoFrm.AccCode;
			int AccColumn = gridInputFixedRow.Cols["AccCode"].Index;
			// If the code is not found, FindRow returns -1. After the Select, the cursor falls
			// back to the row that was current before the lookup.
			int found_find = gridInputFixedRow.FindRow(AccCode,0, AccColumn,false);
			gridInputFixedRow.Select(found_find,AccColumn);
			if(gridInputFixedRow.Row < 0)
				gridInputFixedRow.Row = iRow;
		}
		/// <summary>
		/// Asks the server object Cwzz_StartBalance_InitializeFinish to close opening-balance
		/// entry. The request sends the year, period "1" and the current operator code as the
		/// maker. Returns true on success; otherwise it shows the server's message and returns
		/// false.
		/// </summary>
		private bool InitializeFinish()
		{
			System.Data.DataSet QueryDataSet = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cwzz_StartBalance_InitializeFinish");
			System.Data.DataTable QueryCon = new System.Data.DataTable("QueryCondition");
			QueryCon.Columns.Add("Name");
			QueryCon.Columns.Add("Value");
			
			System.Data.DataRow dr = QueryCon.NewRow();
			dr["Name"] = "KjYear";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
			QueryCon.Rows.Add(dr);

			dr = QueryCon.NewRow();
			dr["Name"] = "Period";
			dr["Value"] = "1";
			QueryCon.Rows.Add(dr);
			
		
			dr = QueryCon.NewRow();
			dr["Name"] = "Maker";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
			QueryCon.Rows.Add(dr);
			
			QueryDataSet.Tables.Add(QueryCon);

			System.Data.DataSet ReturnDataSet = new DataSet();
			// Nothing in the success result is read. The return value alone decides whether the
			// caller locks the form.
			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref ReturnDataSet))
			{
				return true;
			}
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

		}
		/// <summary>
		/// After a row is saved, asks Cwzz_StartBalance_QueryUpdatedRows for the rows affected by
		/// the change, keyed by year, the saved row's account code and the company ID. The twelve
		/// amount columns of each returned account are then overwritten in the grid.
		/// </summary>
		private void UpdateGridRows(int CurrentRow)
		{
			System.Data.DataSet QueryDataSet = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cwzz_StartBalance_QueryUpdatedRows");
			System.Data.DataTable QueryCon = new System.Data.DataTable("QueryCondition");
			QueryCon.Columns.Add("Name");
			QueryCon.Columns.Add("Value");
			
			System.Data.DataRow dr = QueryCon.NewRow();
			dr["Name"] = "KjYear";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
			QueryCon.Rows.Add(dr);

			dr = QueryCon.NewRow();
			dr["Name"] = "AccCode";
			dr["Value"] = gridInputFixedRow[CurrentRow,"AccCode"].ToString().Trim();
			QueryCon.Rows.Add(dr);
			
		
			dr = QueryCon.NewRow();
			dr["Name"] = "CompanyID";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationCompanyID.ToString();
			QueryCon.Rows.Add(dr);
			
			QueryDataSet.Tables.Add(QueryCon);

			System.Data.DataSet ReturnDataSet = new DataSet();
			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref ReturnDataSet))
			{
				// The table must be named "UpdatedRows" in the reply. Its rows are matched to grid
				// rows by AccCode, not by position.
				System.Data.DataTable UpdatedRows = ReturnDataSet.Tables["UpdatedRows"];
				foreach(System.Data.DataRow QueryRow in UpdatedRows.Rows)
				{
					string AccCode = QueryRow["AccCode"].ToString().Trim();
					int AccColumn = gridInputFixedRow.Cols["AccCode"].Index;
					// FindRow searches from row 0 on the AccCode column only. Each returned row is
					// matched by account code, so a refresh after one save can also update other
					// rows the server returns, such as parent accounts whose totals changed.
					int found_find = gridInputFixedRow.FindRow(AccCode,0, AccColumn,false);
					// A stored zero is written back as null, so zero amounts show as empty cells
					// rather than "0". Every returned field must be a parseable decimal or this
					// throws.
					gridInputFixedRow[found_find,"MoneyStart"]		=	decimal.Parse(QueryRow["MoneyStart"].ToString()) == 0 ? null:QueryRow["MoneyStart"];
					gridInputFixedRow[found_find,"MoneySumDR"]		=	decimal.Parse(QueryRow["MoneySumDR"].ToString()) == 0 ? null:QueryRow["MoneySumDR"];
					gridInputFixedRow[found_find,"MoneySumCR"]		=	decimal.Parse(QueryRow["MoneySumCR"].ToString()) == 0 ? null:QueryRow["MoneySumCR"];
					gridInputFixedRow[found_find,"MoneyEnd"]		=	decimal.Parse(QueryRow["MoneyEnd"].ToString()) == 0 ? null:QueryRow["MoneyEnd"];
					gridInputFixedRow[found_find,"QuanStart"]		=	decimal.Parse(QueryRow["QuanStart"].ToString()) == 0 ? null:QueryRow["QuanStart"];
					gridInputFixedRow[found_find,"QuanSumDR"]		=	decimal.Parse(QueryRow["QuanSumDR"].ToString()) == 0 ? null:QueryRow["QuanSumDR"];
					gridInputFixedRow[found_find,"QuanSumCR"]		=	decimal.Parse(QueryRow["QuanSumCR"].ToString()) == 0 ? null:QueryRow["QuanSumCR"];
					gridInputFixedRow[found_find,"QuanEnd"]			=	decimal.Parse(QueryRow["QuanEnd"].ToString()) == 0 ? null:QueryRow["QuanEnd"];
					gridInputFixedRow[found_find,"FMoneyStart"]		=	decimal.Parse(QueryRow["FMoneyStart"].ToString()) == 0 ? null:QueryRow["FMoneyStart"];
					gridInputFixedRow[found_find,"FMoneySumDR"]		=	decimal.Parse(QueryRow["FMoneySumDR"].ToString()) == 0 ? null:QueryRow["FMoneySumDR"];
					gridInputFixedRow[found_find,"FMoneySumCR"]		=	decimal.Parse(QueryRow["FMoneySumCR"].ToString()) == 0 ? null:QueryRow["FMoneySumCR"];
					gridInputFixedRow[found_find,"FMoneyEnd"]		=	decimal.Parse(QueryRow["FMoneyEnd"].ToString()) == 0 ? null:QueryRow["FMoneyEnd"];
				}
				
			}
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}
		/// <summary>
		/// Treats a null or blank cell as 0; any other text must parse as a decimal or
		/// decimal.Parse throws.
		/// </summary>
		private decimal GetCellValue(int iRow,string sCol)
		{
			// Example: null or "  " gives 0, and "12.50" gives 12.50.
			decimal returnValue = 0;
			if(gridInputFixedRow[iRow,sCol] != null &&
				gridInputFixedRow[iRow,sCol].ToString().Trim() !="")
				returnValue = decimal.Parse(gridInputFixedRow[iRow,sCol].ToString().Trim());
			return returnValue;
		}
		// 设置某一行背景颜色 
		private void SetRowBackColor(int iRow,System.Drawing.Color _Color) 
		{ 
			CellStyle stylNew = null;
			// Each style is named after its row index, so one style exists per row and is reused
			// when colours are set again.
			stylNew = gridInputFixedRow.Styles.Add(iRow.ToString()); 
			stylNew.BackColor = _Color; 
			// Assigning the named style replaces whatever style the row had before.
			gridInputFixedRow.Rows[iRow].Style = stylNew; 
		} 
		/// <summary>
		/// Runs after each full query. The colours mirror the edit rules. PaleTurquoise rows are
		/// the non-leaf rows that BeforeEdit locks, and PeachPuff rows are the leaf rows for which
		/// AssButtonOperation opens the sub-ledger dialog.
		/// </summary>
		private void SetBackColor()
		{
			// The flags are declared outside the loop but reassigned on every pass, so no value
			// carries over from one row to the next.
			bool EndFlag = false ;
			bool CusFlag = false;
			bool SupplierFlag = false;
			bool DeptFlag	= false;
			bool PersonFlag = false;
			bool ProjectFlag = false;
			bool ItemFlag = false;
			// The loop runs from the first data row through AvailabilityDataRows inclusive, which
			// assumes a single fixed header row. Leaf accounts with tracking get PeachPuff, other
			// leaf rows keep the default style, and all non-leaf rows get PaleTurquoise.
			for(int i=gridInputFixedRow.Rows.Fixed;i<gridInputFixedRow.AvailabilityDataRows+1;i++)
			{
 				// Each flag uses the same parsing as AssButtonOperation: null counts as False, and
 				// any text other than True or False throws.
 				EndFlag = bool.Parse(gridInputFixedRow[i,"EndFlag"] == null ? "False":gridInputFixedRow[i,"EndFlag"].ToString().Trim());
 				CusFlag = bool.Parse(gridInputFixedRow[i,"CusFlag"] == null ? "False":gridInputFixedRow[i,"CusFlag"].ToString().Trim());
 				SupplierFlag = bool.Parse(gridInputFixedRow[i,"SupplierFlag"] == null ? "False":gridInputFixedRow[i,"SupplierFlag"].ToString().Trim());
 				DeptFlag = bool.Parse(gridInputFixedRow[i,"DeptFlag"] == null ? "False":gridInputFixedRow[i,"DeptFlag"].ToString().Trim());
 				PersonFlag = bool.Parse(gridInputFixedRow[i,"PersonFlag"] == null ? "False":gridInputFixedRow[i,"PersonFlag"].ToString().Trim());
 				ProjectFlag = bool.Parse(gridInputFixedRow[i,"ProjectFlag"] == null ? "False":gridInputFixedRow[i,"ProjectFlag"].ToString().Trim());
 				ItemFlag = bool.Parse(gridInputFixedRow[i,"ItemFlag"] == null ? "False":gridInputFixedRow[i,"ItemFlag"].ToString().Trim());
				
				
				if(EndFlag)//明细科目
				{
					if(CusFlag ||SupplierFlag || DeptFlag || PersonFlag || ProjectFlag || ItemFlag)
						SetRowBackColor(i,System.Drawing.Color.PeachPuff);
				}
				else
				{
					SetRowBackColor(i,System.Drawing.Color.PaleTurquoise);
				}
			}
		}

		/// <summary>
		/// Example: editing QuanSumDR on a leaf row whose QuantityFlag is False is cancelled by the
		/// quantity check. The same column on a non-leaf row is cancelled by the EndFlag check even
		/// if QuantityFlag is True. Cancel is only ever set to true, so any failing check wins
		/// whatever the order.
		/// </summary>
		private void gridInputFixedRow_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			ZENLEREX.Win.UserControl.GridInput GridInput = (ZENLEREX.Win.UserControl.GridInput)sender;
			
			// The column name is trimmed before the comparison, so the names below must match the
			// grid's column names exactly apart from spaces.
			string ColName = GridInput.Cols[e.Col].Name.Trim();
			// Only the start and debit/credit columns are guarded here. The End columns are not in
			// this list and are filled from server results.
			if(ColName != "MoneyStart" &&
				ColName != "MoneySumDR" &&
				ColName != "MoneySumCR" &&
				ColName != "QuanStart" &&
				ColName != "QuanSumDR" &&
				ColName != "QuanSumCR" &&
				ColName != "FMoneyStart" &&
				ColName != "FMoneySumDR" &&
				ColName != "FMoneySumCR"
				)
				return;
			bool QuantityFlag = bool.Parse(GridInput[e.Row,"QuantityFlag"] == null ? "False"
				:GridInput[e.Row,"QuantityFlag"].ToString().Trim());
			bool ForeignFlag = bool.Parse(GridInput[e.Row,"ForeignFlag"] == null ? "False"
				:GridInput[e.Row,"ForeignFlag"].ToString().Trim());
			bool EndFlag = bool.Parse(GridInput[e.Row,"EndFlag"] == null ? "False"
				:GridInput[e.Row,"EndFlag"].ToString().Trim());	
			
			// Quantity columns stay editable only when QuantityFlag is set, and foreign-currency
			// columns only when ForeignFlag is set. Non-leaf rows are locked for every guarded
			// column because their values come from child accounts.
			if(ColName == "QuanStart" ||
			ColName == "QuanSumDR" ||
			ColName == "QuanSumCR")
			{
				if(!QuantityFlag)
					e.Cancel = true;
			}
			if(ColName == "FMoneyStart" ||
				ColName == "FMoneySumDR" ||
				ColName == "FMoneySumCR")
			{
				if(!ForeignFlag)
					e.Cancel = true;
			}
			if(!EndFlag)
				e.Cancel = true;
		}

		/// <summary>
		/// Order matters here. The codes are set first, then the base form is initialised with the
		/// styles code, then the grid is filled. The finish check comes last, so locking applies to
		/// a grid that already holds data.
		/// </summary>
		private void Cwzz_StartBalance_Load(object sender, System.EventArgs e)
		{
			ServerQueryOperationObjectCode = @"Cwzz_StartBalance_QueryAll";
			ServerUpdateOperationObjectCode = @"Cwzz_StartBalance_Update";
			InputControlsStylesCode = @"Cwzz_StartBalance";
			// The styles code must be set before initialisation and the query, because the grid
			// layout and print settings depend on it.
			base.CommonlyInputInitialize(InputControlsStylesCode,0);	
			QueryOperation();
			//判断是否完成初始化录入
			System.Data.DataSet QueryDataSet = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cwzz_StartFinish");
			System.Data.DataTable QueryCon = new System.Data.DataTable("QueryCondition");
			QueryCon.Columns.Add("Name");
			QueryCon.Columns.Add("Value");
			System.Data.DataRow dr = QueryCon.NewRow();
			dr["Name"] = "CompanyID";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationCompanyID.ToString();
			QueryCon.Rows.Add(dr);

			dr = QueryCon.NewRow();
			dr["Name"] = "KjYear";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
			QueryCon.Rows.Add(dr);
			
			QueryDataSet.Tables.Add(QueryCon);

			System.Data.DataSet ReturnDataSet = new DataSet();
			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref ReturnDataSet))
			{
				System.Data.DataTable CheckTable = new DataTable();
				CheckTable = ReturnDataSet.Tables["ReturnTable"];
				// Any returned row counts as finished, and its contents are not read. An empty
				// table leaves the form editable.
				if(CheckTable.Rows.Count != 0 )
				{
					IsFinished = true;
				    BalanceButton.Enabled = false;
					CheckButton.Enabled = false;
					FinishButton.Enabled = false;
					gridInputFixedRow.AllowEditing = false;
				}
			}
			else
			{
				// If the finish check fails, the message is shown and IsFinished stays false, so
				// the form remains editable.
				ZENLEREX.Win.Common.MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Reloads all rows for the year and company and replaces the grid's whole data source. The
		/// Refresh button uses it too. On failure, only the message is shown and the grid keeps its
		/// previous data.
		/// </summary>
		private void QueryOperation()
		{
			//传入查询Server端对象
			System.Data.DataSet QueryDataSet = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);
			
			System.Data.DataTable QueryCon = new System.Data.DataTable("QueryCondition");
			QueryCon.Columns.Add("Name");
			QueryCon.Columns.Add("Value");
			
			System.Data.DataRow dr = QueryCon.NewRow();
			dr["Name"] = "KjYear";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
			QueryCon.Rows.Add(dr);

			dr = QueryCon.NewRow();
			dr["Name"] = "CompanyID";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationCompanyID.ToString();
			QueryCon.Rows.Add(dr);

			QueryDataSet.Tables.Add(QueryCon);

			System.Data.DataSet ReturnDataSet = new DataSet();
			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref ReturnDataSet))
			{
				// The data must be bound before SetBackColor runs, because that method reads the
				// flag cells from the grid.
				gridInputFixedRow.GridDataSource = ReturnDataSet.Tables["BaseSetDataTable"];
				SetBackColor();
				
			}
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// A button with a Tag that matches none of the cases does nothing.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are dispatched by Tag. Separators have no Tag and are ignored.
			if(e.Button.Tag == null) 
				return;	
			switch(e.Button.Tag.ToString())
			{ 
				case "PrintSetButton": 
					PrintSetButtonOperation(); 
					break;
				case "PrintButton": 
					PrintButtonOperation(); 
					break;
				case "PrintViewButton": 
					PrintViewButtonOperation(); 
					break; 
				case "AssButton": 
					AssButtonOperation();
					break;
				case "BalanceButton": 
					BalanceButtonOperation();
					break;
				case "CheckButton": 
					CheckButtonOperation();
					break;
				case "FinishButton": 
					FinishButtonOperation();
					break;
				case "RefreshButton": 
					QueryOperation();
					break;
				case "AccCodeGotoButton": 
					AccCodeGotoButtonOperation();
					break;
				case "SysHelpButton": 
					// This sends an F1 keystroke to the active window, so help comes from whatever
					// handles F1 there.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton": 
					// Moving the grid to row 0 before closing makes the grid leave the current
					// row, so a pending row edit can fire RowEditChange and be saved.
					gridInputFixedRow.Row=0;
					// If leaving the row triggers a save that fails, RowEditChange cancels and
					// puts the cursor back on the edited row. Row is then not 0, and the form
					// stays open so the row can be corrected.
					if(gridInputFixedRow.Row==0)
						this.Close();
					break; 
			} 
		}
		
		/// <summary>
		/// The three print handlers pass the styles code to the base form. Preview and print also
		/// hand over the grid as the control to print.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(InputControlsStylesCode);
		}
        
        private void PrintViewButtonOperation()
        {
            Control TempCon = gridInputFixedRow;
            base.PrintViewOperation(InputControlsStylesCode,TempCon);
        }

        private void PrintButtonOperation()
        {
            Control TempCon = gridInputFixedRow;
            base.PrintOperation(InputControlsStylesCode,TempCon);
        }
		/// <summary>
		/// Wired to the grid's RowEditChange event. e.Row is the row being left, and its values are
		/// the ones saved.
		/// </summary>
		private void gridInputFixedRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			// Runs when the user leaves an edited row. On a failed save the row change is
			// cancelled and the cursor is put back on the same row, so the user cannot move on
			// until the row saves.
			if(SaveRow(e.Row))
				UpdateGridRows(e.Row);
			else
			{
				e.Cancel = true;
				gridInputFixedRow.Row = e.Row;
			}
			
		}
		/// <summary>
		/// Sends the given row to the server update object, keyed by year and company ID. It is
		/// called when the user leaves an edited row and after sub-ledger totals are loaded.
		/// Returns true on success; otherwise it shows the server's message and returns false, so
		/// callers refresh only saved rows.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			System.Data.DataSet QueryDataSet = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet(ServerUpdateOperationObjectCode);
			System.Data.DataTable QueryCon = new System.Data.DataTable("QueryCondition");
			QueryCon.Columns.Add("Name");
			QueryCon.Columns.Add("Value");
			System.Data.DataRow dr = QueryCon.NewRow();
			dr["Name"] = "KjYear";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.KjYear.ToString();
			QueryCon.Rows.Add(dr);
			dr = QueryCon.NewRow();
			dr["Name"] = "CompanyID";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationCompanyID.ToString();
			QueryCon.Rows.Add(dr);
			QueryDataSet.Tables.Add(QueryCon);
			// Only the current grid row's data is sent, together with the year and company keys.
			QueryDataSet.Tables.Add(gridInputFixedRow.GetGridRowData(CurrentRow));

			System.Data.DataSet ReturnDataSet = new DataSet();
			
			// On success, the reply is not read. Fresh values come from the separate
			// UpdateGridRows call that the callers make.
			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(QueryDataSet,ref ReturnDataSet))
			{
				return true;
			}
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}
	}
}
