/*
 * Runs a settlement screen that loads two grids of lines from a server query, lets the user tick
 * rows and adjust quantities, and sends the ticked data back to the server for settlement or for a
 * matching check. A modal condition dialog supplies QueryCondition, and QueryOperation copies its
 * tables into the request and binds the returned tables to gridInput1 and gridInput2. The edit and
 * bulk-button handlers keep each row's tick and quantity cells consistent and recompute the grid
 * sums. DisposalOperation and GjOperation read copies of both grid tables through
 * ReturnDataProject, move those copies into a new request set, add Name and Value option rows, and
 * call the same web service. Load must run InitAttributeValue first, and a query must have bound
 * both grids before either server operation can read their data sources.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Kf
{
    /// <summary>
	/// Kf_HandBalance 的摘要说明。
	/// </summary>
	public class Kf_HandBalance : FrmBaseList
	{
		private System.Windows.Forms.ImageList imageListTree;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton tbnHelp;
		private System.Windows.Forms.ToolBarButton tbnExit;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton BalanceButton;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private ZENLEREX.Win.UserControl.GridInput gridInput1;
		private System.Windows.Forms.Panel panel5;
		private ZENLEREX.Win.UserControl.GridInput gridInput2;
		private ZENLEREX.Win.UserControl.XPButton AllGrid1SelectButton;
		private ZENLEREX.Win.UserControl.XPButton AllGrid2SelectButton;
		private ZENLEREX.Win.UserControl.XPButton AllGrid1ClearButton;
		private ZENLEREX.Win.UserControl.XPButton AllGrid2ClearButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton Quantityradio;
		private System.Windows.Forms.RadioButton Moneyradio;
		/// <summary>
		/// Holds the server result table that is bound to gridInput1. It is the grid's live data
		/// source, not a copy, so edits in the grid show up in it.
		/// </summary>
		public System.Data.DataTable gridInput1ReturnTable;
		/// <summary>
		/// Holds the server result table bound to gridInput2, assigned in QueryOperation in the
		/// same way as gridInput1ReturnTable.
		/// </summary>
		public System.Data.DataTable gridInput2ReturnTable;
		/// <summary>
		/// Set only by GjOperation from the matching result, and then handed to the matching
		/// dialog.
		/// </summary>
		public System.Data.DataTable gridInput3ReturnTable;
		public System.Data.DataTable BrowseRowQueryCondition;
		/// <summary>
		/// The last condition set accepted from the query dialog. Every query and re-query copies
		/// its tables into the request, and the form disposes it.
		/// </summary>
		public System.Data.DataSet QueryCondition;
		/// <summary>
		/// Row bounds of gridInput1's selection at the last mouse-up. The select-column edit
		/// handler ticks or clears every row from the top row to this row.
		/// </summary>
		private int gridInput1MouseBottomRow;
		private int gridInput1MouseTopRow;
		/// <summary>
		/// Row bounds of gridInput2's selection at the last mouse-up, read by gridInput2's
		/// select-column handler together with gridInput2MouseTopRow.
		/// </summary>
		private int gridInput2MouseBottomRow;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private ZENLEREX.Win.UserControl.GridInput gridInput3;
		private System.Windows.Forms.ToolBarButton GjButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.CheckBox SupplierCheckBox;
		/// <summary>
		/// Top row of gridInput2's last mouse selection. It is written only by the shared MouseUp
		/// handler.
		/// </summary>
		private int gridInput2MouseTopRow;
		/// <summary>
		/// 设计器变量
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Styles code passed to CommonlyInputInitialize at load. InitAttributeValue sets it before
		/// that call.
		/// </summary>
		private string _InputControlsStylesCode = string.Empty;  
		/// <summary>
		/// These initial table names are replaced at load by InitAttributeValue, so the server
		/// result is looked up by the load-time names and not by these.
		/// </summary>
		private string _gridInput1ReturnTableName = "gridInput1ReturnTableName"; 		
		private string _gridInput2ReturnTableName = "gridInput2ReturnTableName";				
		private string _gridInput3ReturnTableName = "gridInput3ReturnTableName";				
		/// <summary>
		/// Object codes that choose the server operation. Each one is passed to
		/// AccessDataSet.CreatInDataSet to build the request set.
		/// </summary>
		private string _ServerQueryOperationObjectCode = string.Empty;  
		private string _ServerGridQueryOperationObjectCode = string.Empty;  
		private string _ServerGjQueryOperationObjectCode = string.Empty;  
		/// <summary>
		/// Name of the tick column shared by both grids. InitAttributeValue leaves it unchanged, so
		/// it stays "Select" unless a caller assigns another name.
		/// </summary>
		private string _SelectColumnName = "Select";

		/// <summary>
		/// The designer layout is built first, and the empty condition table is created afterwards.
		/// </summary>
		public Kf_HandBalance()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
	
			// Condition rows are Name and Value pairs, the same shape that is sent to the server.
			BrowseRowQueryCondition = new DataTable("QueryCondition");
			BrowseRowQueryCondition.Columns.Add("Name");
			BrowseRowQueryCondition.Columns.Add("Value");
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// QueryCondition is disposed on both the disposing path and the finalizer path.
			if( QueryCondition != null)
				QueryCondition.Dispose();
			if( disposing )
			{
				if(components != null)
				{	
					components.Dispose();
				}
			}
			// The base form is disposed last, after this form's own resources.
			base.Dispose( disposing );
		}
		
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Kf_HandBalance));
			this.imageListTree = new System.Windows.Forms.ImageList(this.components);
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.tbnHelp = new System.Windows.Forms.ToolBarButton();
			this.tbnExit = new System.Windows.Forms.ToolBarButton();
			this.BalanceButton = new System.Windows.Forms.ToolBarButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.SupplierCheckBox = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Moneyradio = new System.Windows.Forms.RadioButton();
			this.Quantityradio = new System.Windows.Forms.RadioButton();
			this.AllGrid1ClearButton = new ZENLEREX.Win.UserControl.XPButton();
			this.AllGrid1SelectButton = new ZENLEREX.Win.UserControl.XPButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this.gridInput1 = new ZENLEREX.Win.UserControl.GridInput();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.AllGrid2ClearButton = new ZENLEREX.Win.UserControl.XPButton();
			this.AllGrid2SelectButton = new ZENLEREX.Win.UserControl.XPButton();
			this.panel5 = new System.Windows.Forms.Panel();
			this.gridInput2 = new ZENLEREX.Win.UserControl.GridInput();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.gridInput3 = new ZENLEREX.Win.UserControl.GridInput();
			this.GjButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInput1)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInput2)).BeginInit();
			this.panel6.SuspendLayout();
			this.panel7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInput3)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.QueryButton,
																							this.BalanceButton,
																							this.toolBarButton2,
																							this.GjButton,
																							this.toolBarButton1,
																							this.tbnHelp,
																							this.tbnExit});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(7008, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(672, 8);
			// 
			// imageListTree
			// 
			this.imageListTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageListTree.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
			this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "查询(Ctrl+F)";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbnHelp
			// 
			this.tbnHelp.ImageIndex = 9;
			this.tbnHelp.Tag = "HelpButton";
			this.tbnHelp.Text = "帮助";
			// 
			// tbnExit
			// 
			this.tbnExit.ImageIndex = 10;
			this.tbnExit.Tag = "ExitButton";
			this.tbnExit.Text = "退出";
			// 
			// BalanceButton
			// 
			this.BalanceButton.ImageIndex = 13;
			this.BalanceButton.Tag = "BalanceButton";
			this.BalanceButton.Text = "结算";
			this.BalanceButton.ToolTipText = "结算处理过程";
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.SupplierCheckBox,
																				 this.label1,
																				 this.Moneyradio,
																				 this.Quantityradio,
																				 this.AllGrid1ClearButton,
																				 this.AllGrid1SelectButton,
																				 this.panel4});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 50);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(672, 158);
			this.panel2.TabIndex = 15;
			// 
			// SupplierCheckBox
			// 
			this.SupplierCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SupplierCheckBox.Enabled = false;
			this.SupplierCheckBox.Location = new System.Drawing.Point(272, 134);
			this.SupplierCheckBox.Name = "SupplierCheckBox";
			this.SupplierCheckBox.Size = new System.Drawing.Size(112, 24);
			this.SupplierCheckBox.TabIndex = 6;
			this.SupplierCheckBox.Text = "不同供应商结算";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(400, 138);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "费用分摊方式:";
			// 
			// Moneyradio
			// 
			this.Moneyradio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Moneyradio.Location = new System.Drawing.Point(576, 134);
			this.Moneyradio.Name = "Moneyradio";
			this.Moneyradio.Size = new System.Drawing.Size(72, 24);
			this.Moneyradio.TabIndex = 4;
			this.Moneyradio.Text = "金额分摊";
			// 
			// Quantityradio
			// 
			this.Quantityradio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Quantityradio.Checked = true;
			this.Quantityradio.Location = new System.Drawing.Point(496, 134);
			this.Quantityradio.Name = "Quantityradio";
			this.Quantityradio.Size = new System.Drawing.Size(72, 24);
			this.Quantityradio.TabIndex = 3;
			this.Quantityradio.TabStop = true;
			this.Quantityradio.Text = "数量分摊";
			// 
			// AllGrid1ClearButton
			// 
			this.AllGrid1ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AllGrid1ClearButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
			this.AllGrid1ClearButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.NORMAL;
			this.AllGrid1ClearButton.Location = new System.Drawing.Point(88, 135);
			this.AllGrid1ClearButton.Name = "AllGrid1ClearButton";
			this.AllGrid1ClearButton.OperationState = 0;
			this.AllGrid1ClearButton.Size = new System.Drawing.Size(77, 22);
			this.AllGrid1ClearButton.StateAdd = false;
			this.AllGrid1ClearButton.StateBrowse = false;
			this.AllGrid1ClearButton.StateUpdate = false;
			this.AllGrid1ClearButton.TabIndex = 2;
			this.AllGrid1ClearButton.Text = "全清";
			this.AllGrid1ClearButton.Click += new System.EventHandler(this.AllGrid1ClearButton_Click);
			// 
			// AllGrid1SelectButton
			// 
			this.AllGrid1SelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AllGrid1SelectButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
			this.AllGrid1SelectButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.NORMAL;
			this.AllGrid1SelectButton.Location = new System.Drawing.Point(8, 135);
			this.AllGrid1SelectButton.Name = "AllGrid1SelectButton";
			this.AllGrid1SelectButton.OperationState = 0;
			this.AllGrid1SelectButton.Size = new System.Drawing.Size(77, 22);
			this.AllGrid1SelectButton.StateAdd = false;
			this.AllGrid1SelectButton.StateBrowse = false;
			this.AllGrid1SelectButton.StateUpdate = false;
			this.AllGrid1SelectButton.TabIndex = 1;
			this.AllGrid1SelectButton.Text = "全选";
			this.AllGrid1SelectButton.Click += new System.EventHandler(this.AllGrid1SelectButton_Click);
			// 
			// panel4
			// 
			this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel4.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.gridInput1});
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(676, 134);
			this.panel4.TabIndex = 0;
			// 
			// gridInput1
			// 
			this.gridInput1.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInput1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInput1.BackColor = System.Drawing.Color.White;
			this.gridInput1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
			this.gridInput1.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInput1.CellButtonImage")));
			this.gridInput1.Colmns = null;
			this.gridInput1.ColumnInfo = "1,1,0,0,0,75,Columns:";
			this.gridInput1.CopyOperation = false;
			this.gridInput1.DataRows = 8;
			this.gridInput1.DataTableName = "";
			this.gridInput1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInput1.FixedRowHeigth = 21;
			this.gridInput1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridInput1.GridDataSource = null;
			this.gridInput1.GridStylesCode = "";
			this.gridInput1.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInput1.Location = new System.Drawing.Point(0, 0);
			this.gridInput1.Name = "gridInput1";
			this.gridInput1.OperationState = 0;
			this.gridInput1.Print = false;
			this.gridInput1.ReferenceDataOperation = false;
			this.gridInput1.Resume = true;
			this.gridInput1.ReturnData = true;
			this.gridInput1.RowHeigth = 21;
			this.gridInput1.Rows.Count = 1;
			this.gridInput1.SelectColumnName = "";
			this.gridInput1.ShowDelete = false;
			this.gridInput1.ShowErrMessage = false;
			this.gridInput1.ShowFixedRowInput = false;
			this.gridInput1.ShowInsert = false;
			this.gridInput1.ShowSelectColumn = false;
			this.gridInput1.ShowSumGrid = false;
			this.gridInput1.Size = new System.Drawing.Size(676, 134);
			this.gridInput1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{BackColor:White;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,C" +
				"ontrolDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearc" +
				"h{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea" +
				"{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColo" +
				"r:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}" +
				"\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:Contro" +
				"lDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White" +
				";}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:Con" +
				"trolDarkDark;ForeColor:White;}\t");
			this.gridInput1.StylesData = null;
			this.gridInput1.StylesDataColmns = null;
			this.gridInput1.StylesDatas = null;
			this.gridInput1.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInput1.SumLabel = "";
			this.gridInput1.TabIndex = 0;
			this.gridInput1.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Kf_HandBalance_gridInput1CellEditChange);
			this.gridInput1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Kf_HandBalance_gridInputMouseUp);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.White;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 208);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(672, 5);
			this.splitter1.TabIndex = 16;
			this.splitter1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.AllGrid2ClearButton,
																				 this.AllGrid2SelectButton,
																				 this.panel5});
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 213);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(672, 208);
			this.panel3.TabIndex = 17;
			// 
			// AllGrid2ClearButton
			// 
			this.AllGrid2ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AllGrid2ClearButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
			this.AllGrid2ClearButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.NORMAL;
			this.AllGrid2ClearButton.Location = new System.Drawing.Point(88, 183);
			this.AllGrid2ClearButton.Name = "AllGrid2ClearButton";
			this.AllGrid2ClearButton.OperationState = 0;
			this.AllGrid2ClearButton.Size = new System.Drawing.Size(77, 22);
			this.AllGrid2ClearButton.StateAdd = false;
			this.AllGrid2ClearButton.StateBrowse = false;
			this.AllGrid2ClearButton.StateUpdate = false;
			this.AllGrid2ClearButton.TabIndex = 7;
			this.AllGrid2ClearButton.Text = "全清";
			this.AllGrid2ClearButton.Click += new System.EventHandler(this.AllGrid2ClearButton_Click);
			// 
			// AllGrid2SelectButton
			// 
			this.AllGrid2SelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AllGrid2SelectButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
			this.AllGrid2SelectButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.NORMAL;
			this.AllGrid2SelectButton.Location = new System.Drawing.Point(8, 183);
			this.AllGrid2SelectButton.Name = "AllGrid2SelectButton";
			this.AllGrid2SelectButton.OperationState = 0;
			this.AllGrid2SelectButton.Size = new System.Drawing.Size(77, 22);
			this.AllGrid2SelectButton.StateAdd = false;
			this.AllGrid2SelectButton.StateBrowse = false;
			this.AllGrid2SelectButton.StateUpdate = false;
			this.AllGrid2SelectButton.TabIndex = 6;
			this.AllGrid2SelectButton.Text = "全选";
			this.AllGrid2SelectButton.Click += new System.EventHandler(this.AllGrid2SelectButton_Click);
			// 
			// panel5
			// 
			this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel5.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.gridInput2});
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(676, 182);
			this.panel5.TabIndex = 1;
			// 
			// gridInput2
			// 
			this.gridInput2.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInput2.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInput2.BackColor = System.Drawing.Color.White;
			this.gridInput2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
			this.gridInput2.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInput2.CellButtonImage")));
			this.gridInput2.Colmns = null;
			this.gridInput2.ColumnInfo = "1,1,0,0,0,75,Columns:";
			this.gridInput2.CopyOperation = false;
			this.gridInput2.DataRows = 8;
			this.gridInput2.DataTableName = "";
			this.gridInput2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInput2.FixedRowHeigth = 21;
			this.gridInput2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridInput2.GridDataSource = null;
			this.gridInput2.GridStylesCode = "";
			this.gridInput2.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInput2.Location = new System.Drawing.Point(0, 0);
			this.gridInput2.Name = "gridInput2";
			this.gridInput2.OperationState = 0;
			this.gridInput2.Print = false;
			this.gridInput2.ReferenceDataOperation = false;
			this.gridInput2.Resume = true;
			this.gridInput2.ReturnData = true;
			this.gridInput2.RowHeigth = 21;
			this.gridInput2.Rows.Count = 1;
			this.gridInput2.SelectColumnName = "";
			this.gridInput2.ShowDelete = false;
			this.gridInput2.ShowErrMessage = false;
			this.gridInput2.ShowFixedRowInput = false;
			this.gridInput2.ShowInsert = false;
			this.gridInput2.ShowSelectColumn = false;
			this.gridInput2.ShowSumGrid = false;
			this.gridInput2.Size = new System.Drawing.Size(676, 182);
			this.gridInput2.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{BackColor:White;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,C" +
				"ontrolDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearc" +
				"h{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea" +
				"{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColo" +
				"r:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}" +
				"\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:Contro" +
				"lDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White" +
				";}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:Con" +
				"trolDarkDark;ForeColor:White;}\t");
			this.gridInput2.StylesData = null;
			this.gridInput2.StylesDataColmns = null;
			this.gridInput2.StylesDatas = null;
			this.gridInput2.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInput2.SumLabel = "";
			this.gridInput2.TabIndex = 5;
			this.gridInput2.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Kf_HandBalance_gridInput2CellEditChange);
			this.gridInput2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Kf_HandBalance_gridInputMouseUp);
			// 
			// panel6
			// 
			this.panel6.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.panel7});
			this.panel6.Location = new System.Drawing.Point(0, 528);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(672, 8);
			this.panel6.TabIndex = 19;
			this.panel6.Visible = false;
			// 
			// panel7
			// 
			this.panel7.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel7.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.gridInput3});
			this.panel7.Location = new System.Drawing.Point(0, -168);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(672, 272);
			this.panel7.TabIndex = 0;
			this.panel7.Visible = false;
			// 
			// gridInput3
			// 
			this.gridInput3.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInput3.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInput3.BackColor = System.Drawing.Color.White;
			this.gridInput3.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
			this.gridInput3.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInput3.CellButtonImage")));
			this.gridInput3.Colmns = null;
			this.gridInput3.ColumnInfo = "1,1,0,0,0,75,Columns:";
			this.gridInput3.CopyOperation = false;
			this.gridInput3.DataRows = 8;
			this.gridInput3.DataTableName = "";
			this.gridInput3.FixedRowHeigth = 21;
			this.gridInput3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridInput3.GridDataSource = null;
			this.gridInput3.GridStylesCode = "";
			this.gridInput3.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInput3.Location = new System.Drawing.Point(96, 72);
			this.gridInput3.Name = "gridInput3";
			this.gridInput3.OperationState = 0;
			this.gridInput3.Print = false;
			this.gridInput3.ReferenceDataOperation = false;
			this.gridInput3.Resume = true;
			this.gridInput3.ReturnData = true;
			this.gridInput3.RowHeigth = 21;
			this.gridInput3.Rows.Count = 1;
			this.gridInput3.SelectColumnName = "";
			this.gridInput3.ShowDelete = false;
			this.gridInput3.ShowErrMessage = false;
			this.gridInput3.ShowFixedRowInput = false;
			this.gridInput3.ShowInsert = false;
			this.gridInput3.ShowSelectColumn = false;
			this.gridInput3.ShowSumGrid = false;
			this.gridInput3.Size = new System.Drawing.Size(376, 72);
			this.gridInput3.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{BackColor:White;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,C" +
				"ontrolDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearc" +
				"h{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea" +
				"{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColo" +
				"r:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}" +
				"\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:Contro" +
				"lDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White" +
				";}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:Con" +
				"trolDarkDark;ForeColor:White;}\t");
			this.gridInput3.StylesData = null;
			this.gridInput3.StylesDataColmns = null;
			this.gridInput3.StylesDatas = null;
			this.gridInput3.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInput3.SumLabel = "";
			this.gridInput3.TabIndex = 6;
			this.gridInput3.Visible = false;
			// 
			// GjButton
			// 
			this.GjButton.ImageIndex = 14;
			this.GjButton.Tag = "GjButton";
			this.GjButton.Text = "勾稽";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// Kf_HandBalance
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(672, 421);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel6,
																		  this.panel3,
																		  this.splitter1,
																		  this.panel2});
			this.Name = "Kf_HandBalance";
			this.ShowPrintButton = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Kf_HandBalance_KeyDown);
			this.Load += new System.EventHandler(this.Kf_HandBalance_Load);
			this.Controls.SetChildIndex(this.TitleBar, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.Controls.SetChildIndex(this.splitter1, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.panel6, 0);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInput1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInput2)).EndInit();
			this.panel6.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInput3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region 属性

		#region 入口参数
		/// <summary>
		/// The styles code that Load hands to CommonlyInputInitialize. Load overwrites any value
		/// set before it through InitAttributeValue.
		/// </summary>
		[Category("新增")]
		[Description("控件组外观编码")]
		public string InputControlsStylesCode
		{ 
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode = value;}
		}
		/// <summary>
		/// Name of the table in the query result that QueryOperation binds to gridInput1. If no
		/// table has this name, the lookup yields null and the grid gets no data source.
		/// </summary>
		[Category("新增")]
		[Description("查询返回表名")]
		public string gridInput1ReturnTableName
		{ 
			get{return _gridInput1ReturnTableName;}
			set{_gridInput1ReturnTableName = value;}
		}
		/// <summary>
		/// Name of the table in the query result that QueryOperation binds to gridInput2.
		/// </summary>
		[Category("新增")]
		[Description("查询返回表名")]
		public string gridInput2ReturnTableName
		{ 
			get{return _gridInput2ReturnTableName;}
			set{_gridInput2ReturnTableName = value;}
		}	
		/// <summary>
		/// Name of the table in the matching result that GjOperation passes to the matching dialog.
		/// </summary>
		[Category("新增")]
		[Description("查询返回表名")]
		public string gridInput3ReturnTableName
		{ 
			get{return _gridInput3ReturnTableName;}
			set{_gridInput3ReturnTableName = value;}
		}					
		/// <summary>
		/// Object code of the server operation that QueryOperation calls.
		/// </summary>
		[Category("新增")]
		[Description("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get{return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode = value;}
		}
		/// <summary>
		/// Object code that the settlement toolbar button passes to DisposalOperation.
		/// </summary>
		[Category("新增")]
		[Description("Server端进行查询操作的对象代码")]
		public string ServerGridQueryOperationObjectCode
		{
			get{return _ServerGridQueryOperationObjectCode;}
			set{_ServerGridQueryOperationObjectCode = value;}
		}
		/// <summary>
		/// Object code that the matching toolbar button passes to GjOperation.
		/// </summary>
		[Category("新增")]
		[Description("Server端进行查询操作的对象代码")]
		public string ServerGjQueryOperationObjectCode
		{
			get{return _ServerGjQueryOperationObjectCode;}
			set{_ServerGjQueryOperationObjectCode = value;}
		}
		/// <summary>
		/// Used as the grid indexer's column name in every handler, so it must match a column in
		/// both result tables.
		/// </summary>
		[Category("新增")]
		[Description("选定列名称")]
		public string SelectColumnName
		{ 
			get{return _SelectColumnName;}
			set{_SelectColumnName = value;}
		}
		#endregion

		#region 出口参数
		/// <summary>
		/// Each read builds a new DataSet through ReurnData, so two reads give two separate sets of
		/// copies.
		/// </summary>
		[Category("新增")]
		[Description("单据数据")]
		[Browsable(false)]
		public DataSet ReturnDataProject
		{
			get
			{
				//主页面所有数据
				return ReurnData();
			}
		}
		#endregion
		#endregion

		#region 属性赋初值
		/// <summary>
		/// This runs at load and overwrites these property values, so values assigned before the
		/// form loads are replaced.
		/// </summary>
		private void InitAttributeValue()
		{	
			// Each table name gets its load-time value here, and QueryOperation and GjOperation
			// look up the server results by these names.
			gridInput1ReturnTableName = "gridInput1ReturnTable";
			gridInput2ReturnTableName = "gridInput2ReturnTable";
			gridInput3ReturnTableName = "gridInput3ReturnTable";
			// The three server object codes are fixed here: one for the query, one for settlement
			// and one for matching.
			ServerQueryOperationObjectCode = "Kf_HandBalance_QueryCondition";
			ServerGridQueryOperationObjectCode = "Kf_HandBalance_DisPosalOperation";
			ServerGjQueryOperationObjectCode = "Kf_HandBalance_GjOperation";
			// This must be set before Load calls CommonlyInputInitialize, which is why Load calls
			// this method first.
			InputControlsStylesCode = "Kf_HandBalance";
		}
		#endregion

		#region 返回当前页面所有数据表
		public DataSet ReurnData()
		{
			// Table order is fixed: index 0 holds gridInput1's data and index 1 holds
			// gridInput2's. DisposalOperation picks which grid to focus by that index.
			DataSet ds = new DataSet();
			// Copies are returned, so edits to the returned tables do not reach the grids. A null
			// GridDataSource would throw here.
			DataTable dtgridInput1 = gridInput1.GridDataSource.Copy();
			DataTable dtgridInput2 = gridInput2.GridDataSource.Copy();
			// Both copies keep the names of their source tables, and those names reach the server
			// when the tables are moved into a request.
			ds.Tables.Add(dtgridInput1);
			ds.Tables.Add(dtgridInput2);
			return ds;
		}
		#endregion

		#region GridInput查询Server端操作
		/// <summary>
		/// GridInput查询Server端操作
		/// </summary>
		public void QueryOperation()
		{
			//获取序列化的控件组数据源
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);

			#region 串入客户端查询条件
			//串入客户端查询条件
			if (QueryCondition != null)
			{
				// The loop walks backwards and adds copies, because the originals stay owned by
				// QueryCondition. The tables therefore reach InDataSet in reverse order, last
				// table first.
				for(int i=QueryCondition.Tables.Count;i>0;i--)
				{
					// Copy is required because a DataTable can belong to only one DataSet, and the
					// original stays in QueryCondition for later re-queries.
					DataTable dt = QueryCondition.Tables[i-1].Copy();
					InDataSet.Tables.Add(dt);
				}
			}
			#endregion

			//从数据库中读取出ds
			DataSet outPutDataSet = new DataSet();
			// The grid tables are looked up by name, so the server must return tables named after
			// the ReturnTableName properties.
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref outPutDataSet))
			{
				// The tables are read from the result set by name. If the server returns no table
				// with the configured name, the grid's data source becomes null.
				gridInput1ReturnTable = outPutDataSet.Tables[gridInput1ReturnTableName];
				gridInput2ReturnTable = outPutDataSet.Tables[gridInput2ReturnTableName];
				// The tick column is named and shown on both grids before the data sources are
				// assigned, so binding takes place with the tick column already set up.
				gridInput1.SelectColumnName = SelectColumnName;
				gridInput1.ShowSelectColumn = true;
				gridInput2.SelectColumnName = SelectColumnName;
				gridInput2.ShowSelectColumn = true;

				// The grids bind the server tables themselves. gridInput1ReturnTable and
				// gridInput1.GridDataSource therefore refer to the same table.
				gridInput1.GridDataSource = gridInput1ReturnTable;
				gridInput2.GridDataSource = gridInput2ReturnTable;
			}
			else
				MessageWindow.Show(outPutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 

			//合计行
			this.gridInput1.SumOperation();
			// The sums of both grids are recomputed even when the query fails, so the sums reflect
			// whatever the grids still hold.
			this.gridInput2.SumOperation();
			// Only the request set is disposed here. The result tables remain in use as grid data
			// sources.
			InDataSet.Dispose();
		}
		#endregion 

		#region 查询按钮处理过程
		/// <summary>
		/// With bShowDialog true, the condition dialog opens. With false, the stored condition is
		/// reused without asking.
		/// </summary>
		private void QueryButtonOperation(bool bShowDialog)
		{
			// Stays "0" unless the dialog returns a condition, in which case it takes the dialog's
			// supplier flag.
			string Isbox="0";
					
			if (bShowDialog)
			{	
				Kf_HandBalanceQc win = new Kf_HandBalanceQc();
				// ShowDialog blocks until the dialog closes, so the code below reads the dialog's
				// final values.
				win.ShowDialog();
				//当关闭查询窗体后调用查询过程
				if (win.QueryCondition != null)
				{
					// Only a dialog closed with a condition replaces QueryCondition and reruns the
					// query.
					QueryCondition = win.QueryCondition;
					// The supplier checkbox is ticked only when supplierboxName is "1".
					Isbox = win.supplierboxName;
					if(Isbox =="1")
						this.SupplierCheckBox.Checked=true;
					else
						this.SupplierCheckBox.Checked=false;
					// Runs only after QueryCondition and the supplier checkbox have been updated,
					// so the new query and any later settlement use the new choices.
					QueryOperation();	
				}
			}
			else
			{
				// Without a dialog, the query is rerun only when an earlier condition exists.
				if (QueryCondition != null)
					QueryOperation();
			}
		}
		#endregion 

		#region 结算处理
		/// <summary>
		/// 结算处理
		/// </summary>
		/// <param name="ObjectCode">调用中间类名称</param>
		/// <returns>true:结算成功;false:结算失败</returns>
		public bool DisposalOperation(string ObjectCode,out DataSet OutDataSet)
		{
			// OutDataSet is set at once, so callers always receive a value, even on early returns.
			OutDataSet = null;
			//为焦点设定在gridinput的序时簿之外
			this.AllGrid1SelectButton.Focus();

			//返回编辑后的所有数据集
			DataSet dsGet = ReturnDataProject;
			// The count is taken once and reused by the moving loop below, which shrinks it as
			// tables leave dsGet.
			int cnt0 = dsGet.Tables.Count;
			
			//判断是否有可行项目集
			for ( int i=0; i<cnt0; i++)
			{
				// The emptiness check reads a copy, so dsGet itself is not changed at this step.
				DataTable dt0 = dsGet.Tables[i].Copy();
				// Both the invoice table and the settlement table must hold rows. An empty table
				// stops the settlement and focuses its grid: index 0 is gridInput1 and any other
				// index is gridInput2.
				if(dt0.Rows.Count==0)
				{
					// The message is shown before focus moves to the empty grid, so the user sees
					// which grid to fill.
					MessageWindow.Show("请选定一条分录！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					if (i==0)
						this.gridInput1.Focus();
					else
						this.gridInput2.Focus();
					return false;
				}
			}

			//如果结算日期小于核算当前日期，就给出提示信息不允许结算
			DataSet InDataSet0 = null;
			// The date check is a separate server call made before any data is sent.
			InDataSet0 = new AccessDataSet().CreatInDataSet("Kf_Handbalance_JudgeHandbalanceDate");
			// The date check sends its condition in the same Name and Value shape as the
			// settlement options below.
			DataTable ProDateCondition = new DataTable("QueryCondition");
			ProDateCondition.Columns.Add("Name");
			ProDateCondition.Columns.Add("Value");
			DataRow DateRa = ProDateCondition.NewRow();
			DateRa["Name"] = "MakeDate";
			// The make date sent here is StaticVariable.NewDateTime, the same value later sent as
			// MakeDate with the settlement.
			DateRa["Value"] = StaticVariable.NewDateTime;
			ProDateCondition.Rows.Add(DateRa); 
			InDataSet0.Tables.Add(ProDateCondition);     			
			// OutDataSet is reused here. Any row in ReturnTable means the make date falls before
			// the open accounting period, and that stops the settlement. If the call itself fails,
			// the error is shown and settlement continues.
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet0,ref OutDataSet))
			{
				// The date-check result must contain a table named ReturnTable. Its first row's
				// Kjyear and Period fields form the period shown in the warning.
				if (OutDataSet.Tables["ReturnTable"].Rows.Count>0)
				{
					MessageWindow.Show("结算日期不允许小于核算当前会计期间("+OutDataSet.Tables["ReturnTable"].Rows[0]["Kjyear"].ToString().Trim()+"."+OutDataSet.Tables["ReturnTable"].Rows[0]["Period"].ToString().Trim()+")！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			else
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

			//验证必录项、特殊类型数据项
			int iRowCnt;
			// The validation loops start at Rows.Fixed, so header rows are never checked.
			int iFixed;
			//发票信息界面gridInput1数据验证
			iRowCnt = gridInput1.Rows.Count;
			iFixed = gridInput1.Rows.Fixed;
			// Each data row of both grids is validated, and the first failing row stops the
			// settlement.
			for ( int i=iFixed; i<iRowCnt; i++)
			{
				// JudgeGridRowCol shows its own message and focuses the failing cell, so this
				// method only returns.
				if (!JudgeGridRowCol(gridInput1,i))
					return false;
			}
			//结算界面gridInput2数据验证
			iRowCnt = this.gridInput2.Rows.Count;
			iFixed = this.gridInput2.Rows.Fixed;
			for ( int i=iFixed; i<iRowCnt; i++)
			{
				if (!JudgeGridRowCol(gridInput2,i))
					return false;
			}
			//序列化数据
			DataSet InDataSet = null;
			// The request set is created from the object code the caller passes. The settlement
			// toolbar button passes ServerGridQueryOperationObjectCode.
			InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
			// A DataTable can belong to only one DataSet, so each table is removed from dsGet
			// before it is added to InDataSet. Because removal shifts the next table down to index
			// 0, i and cnt0 are both decremented. With two tables, the first pass moves table 0, i
			// goes back to 0 and cnt0 drops to 1, and the second pass moves the remaining table
			// and ends the loop.
			for ( int i=0; i<cnt0; i++)
			{
				//增加到总串入数据集中
				DataTable dt1 = dsGet.Tables[i];
				// Remove comes before Add because adding a table that still belongs to dsGet would
				// throw. After the loop, dsGet is empty.
				dsGet.Tables.Remove(dt1);
				InDataSet.Tables.Add(dt1);
				i--;
				cnt0--;
			}
			#region 是否按金额分摊
			//是否按金额分摊
			int moneyradio=0; 
			//判断是否最能去不同供应商进行结算
			int issupplier=0;
			// This local table hides the QueryCondition field and holds only the settlement
			// options.
			DataTable QueryCondition = new DataTable("QueryCondition");
			// Same Name and Value shape as the query condition. Rows are added in order: MakeDate,
			// Maker, Moneyradio and SupplierCheckBox.
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			DataRow temRow = QueryCondition.NewRow();
			temRow["Name"] = "MakeDate";
			temRow["Value"] = StaticVariable.NewDateTime;
			QueryCondition.Rows.Add(temRow); 
			temRow = QueryCondition.NewRow();
			temRow["Name"] = "Maker";
			// The current operator's code is sent as Maker with each settlement.
			temRow["Value"] = StaticVariable.OperationUserCode;
			QueryCondition.Rows.Add(temRow); 

			// The value 1 means costs are split by amount, and 0 means they are split by quantity.
			// The server reads these options as Name and Value rows.
			if (Moneyradio.Checked)
				moneyradio= 1;
			else
				moneyradio = 0;
			temRow = QueryCondition.NewRow();
			// Sent as the number 1 or 0 into an untyped column, the same as the supplier flag
			// below.
			temRow["Name"] = "Moneyradio";
			temRow["Value"] = moneyradio;
			QueryCondition.Rows.Add(temRow);
			// issupplier stays 0 unless the checkbox is ticked. The checkbox is disabled, so only
			// the query dialog's result sets it.
			if(this.SupplierCheckBox.Checked)
				issupplier=1;
			temRow = QueryCondition.NewRow();
			temRow["Name"] = "SupplierCheckBox";
			temRow["Value"] = issupplier;
			QueryCondition.Rows.Add(temRow); 
				
			// The options table is added after the grid tables, so the request holds the grid
			// tables followed by QueryCondition.
			InDataSet.Tables.Add(QueryCondition); 
			#endregion
			// On failure, the error message is read from the first table of OutDataSet.
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				// The request set is disposed on both the success path and the failure path.
				// OutDataSet goes back to the caller.
				InDataSet.Dispose();
				return true;
			}
			else
			{
				InDataSet.Dispose();
				// Unlike the date check, the error here is read from the first table of the result
				// and not from a table named Exception.
				if (OutDataSet != null)
					MessageWindow.Show(OutDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}
		#endregion

		#region 勾稽
		/// <summary>
		/// 勾稽
		/// </summary>
		/// <param name="ObjectCode">调用中间类名称</param>
		/// <returns>1:勾稽成功;0:勾稽失败</returns>
		public bool GjOperation(string ObjectCode,out DataSet OutDataSet)
		{			
			// OutDataSet starts as null, so an early return leaves the caller with null.
			OutDataSet = null;
			//为焦点设定在gridinput的序时簿之外
			this.AllGrid1SelectButton.Focus();
			//返回编辑后的所有数据集
			DataSet dsGet = ReturnDataProject;
			// Unlike settlement, there is no date check and no row validation before the tables
			// are sent.
			int cnt0 = dsGet.Tables.Count;
			
			//判断是否有可行项目集
			int isSelectRows= 0;//判断下边的表中是否至少有一行选定
			// The loop stops at the first table that holds rows. Example: an empty gridInput1
			// table with a nonempty gridInput2 table still sets isSelectRows to 1.
			for ( int i=0; i<cnt0; i++)
			{
				DataTable dt0 = dsGet.Tables[i].Copy();
				// For matching, one nonempty table is enough, unlike settlement, which needs rows
				// in both tables.
				if(dt0.Rows.Count!=0)
				{		
					isSelectRows = 1;	
					break;
				}
			}
			//list中没有任何选定的行时
			if (isSelectRows == 0)
			{
				// When nothing is selected, the content of gridInput3 is cleared and its sums are
				// recomputed before returning.
				this.gridInput3.Clear(C1.Win.C1FlexGrid.ClearFlags.Content,this.gridInput3.Rows.Fixed,this.gridInput3.Cols.Fixed,this.gridInput3.Rows.Count-1,this.gridInput3.Cols.Count-1);
				// Cleared from the first data cell to the last row and column, so the fixed header
				// cells keep their content.
				this.gridInput3.SumOperation();
				return false;
			}
			
			//序列化数据
			DataSet InDataSet = null;
			// The request is built from the object code the caller passes. The toolbar passes
			// ServerGjQueryOperationObjectCode.
			InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
			// Each table is moved out of dsGet and into InDataSet, because a table cannot sit in
			// two DataSets at once. The i-- and cnt0-- keep reading index 0 while the collection
			// shrinks.
			for ( int i=0; i<cnt0; i++)
			{
				//增加到总串入数据集中
				DataTable dt1 = dsGet.Tables[i];
				dsGet.Tables.Remove(dt1);
				InDataSet.Tables.Add(dt1);
				i--;
				cnt0--;
			}
			//判断是否最能去不同供应商进行结算
			int issupplier=0;
			// The supplier flag is the only option sent with matching. The make date, maker and
			// cost-split options are not sent.
			if(this.SupplierCheckBox.Checked)
				issupplier=1;
			DataTable QueryCondition = new DataTable("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			DataRow temRow = QueryCondition.NewRow();
			// The row is named SupplierCheckBox, the same as in settlement, so the server reads it
			// by that name.
			temRow["Name"] = "SupplierCheckBox";
			temRow["Value"] = issupplier;
			QueryCondition.Rows.Add(temRow); 
			InDataSet.Tables.Add(QueryCondition);

			#region 从数据库中读取
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				// The result table is looked up by gridInput3ReturnTableName and shown in a modal
				// matching dialog.
				gridInput3ReturnTable = OutDataSet.Tables[gridInput3ReturnTableName];
				Kf_HandbalanceMatching win = new Kf_HandbalanceMatching();
				win.dtDataTable = gridInput3ReturnTable;
				// The method returns true only after the matching dialog is closed.
				win.ShowDialog();
				InDataSet.Dispose();
				return true;
			}
			else
			{
				InDataSet.Dispose();
				// On failure, the error text comes from the first row of the first result table,
				// as in settlement.
				if (OutDataSet!= null)
					MessageWindow.Show(OutDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			#endregion	
		}
		#endregion

		#region 事件
		private void Kf_HandBalance_Load(object sender, System.EventArgs e)
		{
			// Properties are reset first so that the styles code below has its load-time value.
			InitAttributeValue();
			this.StateExplain = false;	
			CommonlyInputInitialize(InputControlsStylesCode,0);
			// The grid height is half of the form height less the toolbar, minus 50. Example: a
			// height of 500 with a 43-pixel toolbar gives 457/2 - 50 = 178.
			this.gridInput1.Height = (this.Height-toolBarBase.Height)/2 - 50;
			// RowRange selection lets a mouse drag cover several rows. The recorded top and bottom
			// rows then drive multi-row ticking.
			this.gridInput1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;//操作的选定区域
			this.gridInput2.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
		}
		//工具栏的处理过程
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			//MIS4.0统一的查询按钮帮助层相应处理过程
			//工具栏传递过来的TAG
			if (e.Button.Tag == null)return;
			// Receives the server result of settlement or matching, but nothing here reads it
			// afterwards.
			DataSet ds = null;
			
			switch (e.Button.Tag.ToString())
			{
				case "QueryButton":
					// The toolbar always opens the condition dialog and never reruns the stored
					// condition silently.
					QueryButtonOperation(true);
					break;
				case "BalanceButton":
					// After a successful settlement, the grids are reloaded with the same query
					// condition.
					if(DisposalOperation(ServerGridQueryOperationObjectCode,out ds))
					{					
						MessageWindow.Show("结算处理完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
						// QueryOperation reruns with the stored QueryCondition, so the grids show
						// the data as it stands after settlement.
						QueryOperation();
					}
					break;
				case "GjButton":
					// The result and the returned set are not used. Any feedback comes from
					// GjOperation's own dialog or message.
					GjOperation(ServerGjQueryOperationObjectCode,out ds);
					break;
				case "HelpButton":
					// F1 is sent as a keystroke to the focused control, so help is handled the
					// same way as a key press.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					// Closing the form goes through Dispose, which disposes QueryCondition.
					Close();
					break;
			}
		}
		private void Kf_HandBalance_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only the F key is handled, and it must be combined with Control.
			Keys kc = e.KeyCode;
			switch(kc)
			{
				case Keys.F:
					// Ctrl+F opens the query dialog, but only while the query button is enabled.
					if((System.Windows.Forms.Control.ModifierKeys&Keys.Control) == Keys.Control)
					{
						// The shortcut checks the same Enabled state that governs the toolbar
						// button, so the two paths stay consistent.
						if(QueryButton.Enabled)
							QueryButtonOperation(true);							
					}
					break;
			}
		}
		private void AllGrid1SelectButton_Click(object sender, System.EventArgs e)
		{
			// The count is read once. The cell writes below do not add rows, so the bound stays
			// valid.
			int iRowCnt = gridInput1.Rows.Count;
			int iFixed = gridInput1.Rows.Fixed;
			
			// The loop stops at the first row that does not allow editing. Rows below that row are
			// left unchanged.
			for ( int i=iFixed; i<iRowCnt; i++)
			{
				if (!gridInput1.Rows[i].AllowEditing)
				{
					break;
				}
				// The tick is set before AllSelectClearOperation runs, and that method then sets
				// the quantities by the button's Name.
				this.gridInput1[i,SelectColumnName]=true;
				AllSelectClearOperation(sender,e,i,gridInput1);
			}
			// The sum is recomputed once after the loop and not per row.
			this.gridInput1.SumOperation();
		}
		private void AllGrid1ClearButton_Click(object sender, System.EventArgs e)
		{
			int iRowCnt = gridInput1.Rows.Count;
			int iFixed = gridInput1.Rows.Fixed;
			
			// The loop stops at the first row that does not allow editing.
			for ( int i=iFixed; i<iRowCnt; i++)
			{
				if (!gridInput1.Rows[i].AllowEditing)
				{
					break;
				}
				// Clearing sets the tick to false first, and AllSelectClearOperation then blanks
				// BalanceQuantity for the row.
				this.gridInput1[i,SelectColumnName]=false;
				AllSelectClearOperation(sender,e,i,gridInput1);
			}
			this.gridInput1.SumOperation();
		}
		private void AllGrid2SelectButton_Click(object sender, System.EventArgs e)
		{
			int iRowCnt = gridInput2.Rows.Count;
			int iFixed = gridInput2.Rows.Fixed;
			
			// The loop stops at the first row that does not allow editing. The quantity defaults
			// are filled in for each row by AllSelectClearOperation.
			for ( int i=iFixed; i<iRowCnt; i++)
			{
				if (!gridInput2.Rows[i].AllowEditing)
				{
					break;
				}
				// Ticking comes first here too. For gridInput2, AllSelectClearOperation fills in
				// BcQuantity from the row's quantities.
				this.gridInput2[i,SelectColumnName]=true;
				AllSelectClearOperation(sender,e,i,gridInput2);
			}
			this.gridInput2.SumOperation();
		}

		private void AllGrid2ClearButton_Click(object sender, System.EventArgs e)
		{
			int iRowCnt = gridInput2.Rows.Count;
			int iFixed = gridInput2.Rows.Fixed;
			
			// The loop stops at the first row that does not allow editing, as in the other bulk
			// buttons.
			for ( int i=iFixed; i<iRowCnt; i++)
			{
				if (!gridInput2.Rows[i].AllowEditing)
				{
					break;
				}
				// For gridInput2, the clear branch blanks ReasonWasteQuan, NoReasonWasteQuan and
				// BcQuantity on every cleared row.
				this.gridInput2[i,SelectColumnName]=false;
				AllSelectClearOperation(sender,e,i,gridInput2);
			}
			this.gridInput2.SumOperation();
		}
		private void Kf_HandBalance_gridInput1CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			// A tick on the select column is applied to every row between the top and bottom rows
			// of the last mouse selection, not only to the edited row.
			if(e.ColumnName==this.SelectColumnName)
			{
				//当进行多行的选择时，上下行之间的选中列全都进行改变
				for(int i=this.gridInput1MouseTopRow;i<=this.gridInput1MouseBottomRow;i++)
					ChangeGridRowCol(this.gridInput1,i,this.SelectColumnName);				
				// The sum runs after every row in the range has been updated.
				this.gridInput1.SumOperation();
			}
			// A quantity edit goes through the same method with the column name, which may tick or
			// clear the row.
			if(e.ColumnName=="BalanceQuantity")
				ChangeGridRowCol(this.gridInput1,e.Row,e.ColumnName);
		}

		private void Kf_HandBalance_gridInput2CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			// In the settlement grid, ticking goes through ChangeGridRowCol1, so every row with
			// the same nonzero InvoiceMainID is ticked or cleared along with the rows of the mouse
			// range.
			if(e.ColumnName==this.SelectColumnName)
			{
				//当进行多行的选择时，上下行之间的选中列全都进行改变
				for(int i=this.gridInput2MouseTopRow;i<=this.gridInput2MouseBottomRow;i++)
					ChangeGridRowCol1(this.gridInput2,i,e.ColumnName);								
				// The sum runs after every row and every linked row has been updated.
				this.gridInput2.SumOperation();
			}			
			// Waste edits go through ChangeGridRowCol, not ChangeGridRowCol1, so they do not
			// spread to other rows with the same InvoiceMainID.
			if(e.ColumnName=="ReasonWasteQuan")
				ChangeGridRowCol(this.gridInput2,e.Row,e.ColumnName);
			if(e.ColumnName=="NoReasonWasteQuan")
				ChangeGridRowCol(this.gridInput2,e.Row,e.ColumnName);
		}
		/// <summary>
		/// Both grids share this handler, so every mouse-up records the selected row range of both
		/// grids. The CellEditChange handlers tick every row in that range. The range is refreshed
		/// only on mouse-up, not when the selection moves by keyboard.
		/// </summary>
		private void Kf_HandBalance_gridInputMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CellRange cr1 = this.gridInput1.Selection;
			CellRange cr2 = this.gridInput2.Selection;
			// Both grids' ranges are read at each mouse-up on either grid. The other grid's range
			// therefore also updates from its current selection.
			gridInput1MouseTopRow = cr1.TopRow;
			gridInput1MouseBottomRow = cr1.BottomRow;
			gridInput2MouseTopRow = cr2.TopRow;
			gridInput2MouseBottomRow = cr2.BottomRow;
		}

		#region 修改行处理
		/// <summary>
		/// 根据修改的不同控件做出相应改变
		/// </summary>
		private void ChangeGridRowCol1(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow,string sColName)
		{
			// These quantities default to 0 whenever their cells are empty or zero.
			decimal ReasonWasteQuantity = 0;
			decimal NoReasonWasteQuantity = 0;
			decimal InvoiceQuantity = 0;
			decimal balDefquantity = 0;
			// Defaults to "true", which never equals "False", so the BcQuantity formula is used
			// only when a row's ischarge text reads "False".
			string ischarge = "true";
			if(sColName == this.SelectColumnName)
			{
				//当该行是可结算行时
				int _InvoiceMainID = 0;
				// Holds the id of the row being scanned in the loops below. It is compared against
				// the edited row's id, _InvoiceMainID.
				int InvoiceMainID = 0;
				// Rows are grouped by InvoiceMainID. A zero or empty id leaves _InvoiceMainID at
				// 0, so no other row is linked to this one. The cell text must parse as an
				// integer.
				if(_GridInput[iRow,"InvoiceMainID"] != null&&int.Parse(_GridInput[iRow,"InvoiceMainID"].ToString())!=0)
					_InvoiceMainID = int.Parse(_GridInput[iRow,"InvoiceMainID"].ToString());
				// An empty or false tick on the edited row takes the clearing path, which clears
				// every row in the same id group.
				if(_GridInput[iRow,this.SelectColumnName] == null || bool.Parse(_GridInput[iRow,this.SelectColumnName].ToString())==false)
				{
					// Only gridInput2 is handled. For any other grid, the select path changes
					// nothing.
					if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
					{						
						// The loop is bounded to data rows: it starts after the fixed rows and
						// covers AvailabilityDataRows rows.
						for(int j=_GridInput.Rows.Fixed;j<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed;j++)
						{
							// Every data row is parsed on each pass, even rows outside the group.
							// A nonnumeric cell text would throw.
							if(_GridInput[j,"ReasonWasteQuan"] != null&&decimal.Parse(_GridInput[j,"ReasonWasteQuan"].ToString())!= 0)
								ReasonWasteQuantity = decimal.Parse(_GridInput[j,"ReasonWasteQuan"].ToString());
							else
								ReasonWasteQuantity = 0;
							
							if(_GridInput[j,"NoReasonWasteQuan"] != null&&decimal.Parse(_GridInput[j,"NoReasonWasteQuan"].ToString())!= 0)
								NoReasonWasteQuantity = decimal.Parse(_GridInput[j,"NoReasonWasteQuan"].ToString());
							else
								NoReasonWasteQuantity = 0;
							if(_GridInput[j,"Quantity"] != null&&decimal.Parse(_GridInput[j,"Quantity"].ToString())!= 0)
								InvoiceQuantity = decimal.Parse(_GridInput[j,"Quantity"].ToString());
							else
								InvoiceQuantity = 0;
							if(_GridInput[j,"InvoiceMainID"] != null&&int.Parse(_GridInput[j,"InvoiceMainID"].ToString())!=0)
								InvoiceMainID = int.Parse(_GridInput[j,"InvoiceMainID"].ToString());
							else
								InvoiceMainID = 0;
							//当是不入库可结算行时，改变其他不入库可结算行的情况
							if(_InvoiceMainID!=0&&_InvoiceMainID == InvoiceMainID)
							{
								// Clearing a group row also blanks its waste and BcQuantity cells,
								// so an unticked group contributes nothing to the sums.
								_GridInput[j,this.SelectColumnName] = false;
								_GridInput[j,"ReasonWasteQuan"] = null;
								_GridInput[j,"NoReasonWasteQuan"] = null;
								_GridInput[j,"BcQuantity"] = null;
							}
						}
					}				
				}
				else//!=null
				{
					// A true tick takes this path, which ticks every row whose InvoiceMainID
					// equals the edited row's.
					if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
					{						
						for(int j=_GridInput.Rows.Fixed;j<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed;j++)
						{
							// When the ischarge cell is empty, ischarge keeps the value read from
							// an earlier row. It is not reset on each pass.
							if(_GridInput[j,"ischarge"] != null)
								ischarge =_GridInput[j,"ischarge"].ToString();
							// Each row's waste and invoice quantities are read fresh, so the
							// BcQuantity written below uses that row's own values.
							if(_GridInput[j,"ReasonWasteQuan"] != null&&decimal.Parse(_GridInput[j,"ReasonWasteQuan"].ToString())!= 0)
								ReasonWasteQuantity = decimal.Parse(_GridInput[j,"ReasonWasteQuan"].ToString());
							else
								ReasonWasteQuantity = 0;
							
							if(_GridInput[j,"NoReasonWasteQuan"] != null&&decimal.Parse(_GridInput[j,"NoReasonWasteQuan"].ToString())!= 0)
								NoReasonWasteQuantity = decimal.Parse(_GridInput[j,"NoReasonWasteQuan"].ToString());
							else
								NoReasonWasteQuantity = 0;
							if(_GridInput[j,"Quantity"] != null&&decimal.Parse(_GridInput[j,"Quantity"].ToString())!= 0)
								InvoiceQuantity = decimal.Parse(_GridInput[j,"Quantity"].ToString());
							else
								InvoiceQuantity = 0;
							if(_GridInput[j,"InvoiceMainID"] != null&&int.Parse(_GridInput[j,"InvoiceMainID"].ToString())!=0)
								InvoiceMainID = int.Parse(_GridInput[j,"InvoiceMainID"].ToString());
							else
								InvoiceMainID = 0;
							//当是不入库可结算行时，改变其他不入库可结算行的情况
							if(_InvoiceMainID!=0&&_InvoiceMainID == InvoiceMainID)
							{
								_GridInput[j,this.SelectColumnName] = true;
								// ischarge holds the cell's text, and a boolean cell renders as
								// "False". The match is case-sensitive, and the "true" default
								// never matches. Example: Quantity 100, ReasonWasteQuan 3 and
								// NoReasonWasteQuan 2 give a BcQuantity of 95.
								if(ischarge == "False")//按金额分摊
									_GridInput[j,"BcQuantity"] = InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity;
								else
									_GridInput[j,"BcQuantity"] = null;
							}
						}
					}				
				}
			}
			// After a waste edit, the row is ticked when either waste quantity is nonzero. It is
			// cleared only when both waste quantities and BcQuantity are empty or zero.
			if(sColName == "ReasonWasteQuan" || sColName == "NoReasonWasteQuan")
			{
				//当有合理损耗和非合理损耗数量时，对应选中，当没有时，看有无结算数量，最后置不选择
				if(_GridInput[iRow,"ReasonWasteQuan"] == null || decimal.Parse(_GridInput[iRow,"ReasonWasteQuan"].ToString()) == 0)
				{					
					// In the waste path, ischarge is read from the edited row itself.
					if(_GridInput[iRow,"ischarge"] != null)
						ischarge =_GridInput[iRow,"ischarge"].ToString();
					if(_GridInput[iRow,"NoReasonWasteQuan"] == null || decimal.Parse(_GridInput[iRow,"NoReasonWasteQuan"].ToString()) == 0)
					{
						if(_GridInput[iRow,"BcQuantity"] == null || decimal.Parse(_GridInput[iRow,"BcQuantity"].ToString()) == 0)
							_GridInput[iRow,this.SelectColumnName]=false;
					}
					else
					{
						_GridInput[iRow,this.SelectColumnName]=true;
						// The result here goes through CommonFunction.NumberDeci, while the select
						// path writes the unrounded difference.
						if(ischarge == "False")//按金额分摊
							_GridInput[iRow,"BcQuantity"] = CommonFunction.NumberDeci(InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity);
						else
							_GridInput[iRow,"BcQuantity"] = null;
					}
				}
				else
				{
					_GridInput[iRow,this.SelectColumnName]=true;
					if(ischarge == "False")//按金额分摊
						_GridInput[iRow,"BcQuantity"] = CommonFunction.NumberDeci(InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity);
					else
						_GridInput[iRow,"BcQuantity"] = null;
				}
				// The settlement grid's sums are recomputed after every waste edit.
				gridInput2.SumOperation();
			}
		}
		/// <summary>
		/// 根据修改的不同控件做出相应改变
		/// </summary>
		private void ChangeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow,string sColName)
		{
			// These locals start at 0, and only the branch for the given grid fills them, so
			// gridInput1 rows never use the waste values.
			decimal ReasonWasteQuantity = 0;
			decimal NoReasonWasteQuantity = 0;
			decimal InvoiceQuantity = 0;
			decimal balDefquantity = 0;
			string ischarge = "true";
			// Only settlement-grid rows carry waste and invoice quantities. Empty or zero cells
			// leave the values at 0.
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
			{
				if(_GridInput[iRow,"ReasonWasteQuan"] != null&&decimal.Parse(_GridInput[iRow,"ReasonWasteQuan"].ToString())!= 0)
					ReasonWasteQuantity = decimal.Parse(_GridInput[iRow,"ReasonWasteQuan"].ToString());
				if(_GridInput[iRow,"NoReasonWasteQuan"] != null&&decimal.Parse(_GridInput[iRow,"NoReasonWasteQuan"].ToString())!= 0)
					NoReasonWasteQuantity = decimal.Parse(_GridInput[iRow,"NoReasonWasteQuan"].ToString());
				if(_GridInput[iRow,"Quantity"] != null&&decimal.Parse(_GridInput[iRow,"Quantity"].ToString())!= 0)
					InvoiceQuantity = decimal.Parse(_GridInput[iRow,"Quantity"].ToString());
				// The settlement grid's column is "ischarge", while the invoice grid's column is
				// "IsCharge". The grid indexer is addressed by name, so each grid must use its own
				// spelling.
				if(_GridInput[iRow,"ischarge"] != null)
					ischarge =_GridInput[iRow,"ischarge"].ToString();
			}
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)
			{
				// BalanceDefaultQuantity is the quantity that ticking copies into BalanceQuantity
				// when IsCharge reads "False".
				if(_GridInput[iRow,"BalanceDefaultQuantity"] != null&&decimal.Parse(_GridInput[iRow,"BalanceDefaultQuantity"].ToString())!= 0)
					balDefquantity = decimal.Parse(_GridInput[iRow,"BalanceDefaultQuantity"].ToString());
				if(_GridInput[iRow,"IsCharge"] != null)
					ischarge =_GridInput[iRow,"IsCharge"].ToString();
			}
			// The select column is handled first. The quantity and waste branches below check for
			// other column names.
			if(sColName == this.SelectColumnName)
			{
				// Unticking a row blanks the quantities it contributed, so the sums and the data
				// sent to the server drop that row's entries.
				if(_GridInput[iRow,this.SelectColumnName] == null || bool.Parse(_GridInput[iRow,this.SelectColumnName].ToString())==false)
				{
					// Unticking on gridInput2 blanks the waste cells and BcQuantity. On
					// gridInput1, only BalanceQuantity is blanked.
					if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
					{
						_GridInput[iRow,"ReasonWasteQuan"] = null;
						_GridInput[iRow,"NoReasonWasteQuan"] = null;
						_GridInput[iRow,"BcQuantity"] = null;
					}
					if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)
						_GridInput[iRow,"BalanceQuantity"] = null;
				}
				else//!=Null
				{
					// Example: BalanceDefaultQuantity 40 with IsCharge "False" makes a tick write
					// 40 into BalanceQuantity. Any other IsCharge text blanks it.
					if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)
					{
						if(ischarge == "False")//按数量分摊
							_GridInput[iRow,"BalanceQuantity"] = balDefquantity;
						else
							_GridInput[iRow,"BalanceQuantity"] = null;
					}
					if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
					{
						// The difference is written here without NumberDeci. Example: Quantity 100
						// with waste 3 and 2 gives 95.
						if(ischarge == "False")//按金额分摊
							_GridInput[iRow,"BcQuantity"] = InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity;
						else
							_GridInput[iRow,"BcQuantity"] = null;
					}
				}
			}
			// The tick follows the entered quantity only when IsCharge reads "False". For other
			// rows, the quantity edit leaves the tick unchanged.
			if(sColName == "BalanceQuantity")
			{
				//当本次结算数量不是按金额分摊时，有结算数量则选中，没有则不选中
				if(ischarge == "False")//按金额分摊
				{
					// A blank or zero quantity clears the tick, and any nonzero quantity, negative
					// included, sets it.
					if(_GridInput[iRow,"BalanceQuantity"] == null || decimal.Parse(_GridInput[iRow,"BalanceQuantity"].ToString()) == 0)
						_GridInput[iRow,this.SelectColumnName]=false;
					else
						_GridInput[iRow,this.SelectColumnName]=true;
				}
				// The invoice grid's sums are recomputed after every quantity edit.
				this.gridInput1.SumOperation();
			}
			// Waste edits read the quantities of the edited row. Example: Quantity 50,
			// ReasonWasteQuan 0 and NoReasonWasteQuan 4 with ischarge "False" tick the row and
			// write NumberDeci of 46.
			if(sColName == "ReasonWasteQuan" || sColName == "NoReasonWasteQuan")
			{
				//当有合理损耗和非合理损耗数量时，对应选中，当没有时，看有无结算数量，最后置不选择
				if(_GridInput[iRow,"ReasonWasteQuan"] == null || decimal.Parse(_GridInput[iRow,"ReasonWasteQuan"].ToString()) == 0)
				{					
					// The tick is cleared only when both waste quantities and BcQuantity are empty
					// or zero.
					if(_GridInput[iRow,"NoReasonWasteQuan"] == null || decimal.Parse(_GridInput[iRow,"NoReasonWasteQuan"].ToString()) == 0)
					{
						if(_GridInput[iRow,"BcQuantity"] == null || decimal.Parse(_GridInput[iRow,"BcQuantity"].ToString()) == 0)
							_GridInput[iRow,this.SelectColumnName]=false;
					}
					else
					{
						_GridInput[iRow,this.SelectColumnName]=true;
						if(ischarge == "False")//按金额分摊
							_GridInput[iRow,"BcQuantity"] = CommonFunction.NumberDeci(InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity);
						else
							_GridInput[iRow,"BcQuantity"] = null;
					}
				}
				else
				{
					_GridInput[iRow,this.SelectColumnName]=true;
					if(ischarge == "False")//按金额分摊
						_GridInput[iRow,"BcQuantity"] = CommonFunction.NumberDeci(InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity);
					else
						_GridInput[iRow,"BcQuantity"] = null;
				}
				// The sum is refreshed on gridInput2 directly, the grid that has the waste
				// columns.
				gridInput2.SumOperation();
			}
		}		
		#endregion

		#region 判断项是否录入
		/// <summary>
		/// 判断项是否录入
		/// </summary>
		/// <returns>false:不通过;true:通过</returns>
		private bool JudgeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow)
		{
			// The row label is 1-based over data rows. Example: iRow 3 with one fixed row gives
			// "第(3)行".
			string sFlag = "第("+Convert.ToString(iRow-_GridInput.Rows.Fixed+1).Trim()+")行,";
			// Blank or zero cells leave these at 0, so an empty row compares 0 against 0 and
			// passes.
			decimal ReasonWasteQuantity = 0;
			decimal NoReasonWasteQuantity = 0;
			decimal InvoiceQuantity = 0;
			decimal balDefquantity = 0;
			decimal balquantity = 0;
			// Only the quantities of the grid being checked are read, so each grid's rule below
			// uses its own columns.
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
			{
				if(_GridInput[iRow,"ReasonWasteQuan"] != null&&decimal.Parse(_GridInput[iRow,"ReasonWasteQuan"].ToString())!= 0)
					ReasonWasteQuantity = decimal.Parse(_GridInput[iRow,"ReasonWasteQuan"].ToString());
				if(_GridInput[iRow,"NoReasonWasteQuan"] != null&&decimal.Parse(_GridInput[iRow,"NoReasonWasteQuan"].ToString())!= 0)
					NoReasonWasteQuantity = decimal.Parse(_GridInput[iRow,"NoReasonWasteQuan"].ToString());
				if(_GridInput[iRow,"Quantity"] != null&&decimal.Parse(_GridInput[iRow,"Quantity"].ToString())!= 0)
					InvoiceQuantity = decimal.Parse(_GridInput[iRow,"Quantity"].ToString());
			}
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)
			{
				if(_GridInput[iRow,"BalanceDefaultQuantity"] != null&&decimal.Parse(_GridInput[iRow,"BalanceDefaultQuantity"].ToString())!= 0)
					balDefquantity = decimal.Parse(_GridInput[iRow,"BalanceDefaultQuantity"].ToString());
				if(_GridInput[iRow,"BalanceQuantity"] != null&&decimal.Parse(_GridInput[iRow,"BalanceQuantity"].ToString())!= 0)
					balquantity = decimal.Parse(_GridInput[iRow,"BalanceQuantity"].ToString());
			}
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
			{
				if(_GridInput[iRow,this.SelectColumnName] != null && bool.Parse(_GridInput[iRow,this.SelectColumnName].ToString())==true)
				{
					// The row fails when the remainder after waste exceeds the invoice quantity in
					// absolute value. Example: Quantity 10 with ReasonWasteQuan -3 gives 13, which
					// is rejected, while waste of 3 and 2 gives 5, which passes.
					if(Math.Abs(InvoiceQuantity)<Math.Abs(InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity))
					{
						MessageWindow.Show(sFlag+"\"本次结算数量\"的绝对值不能大于\"发票数量\"的绝对值！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
						_GridInput.Focus();
						// The cell in the BalanceQuantity column is selected, and a space is then
						// sent by SendKeys to put the cell into editing.
						_GridInput.Select(iRow,((C1.Win.C1FlexGrid.RowCol)_GridInput.Cols["BalanceQuantity"]).Index);
						// The space is sent after the message closes and focus has moved back to
						// the grid, so it goes to the selected cell.
						SendKeys.Send(' '.ToString());
						return false;
					}
				}
			}
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)
			{
				// Unticked rows on gridInput1 pass without a check.
				if(_GridInput[iRow,this.SelectColumnName] != null && bool.Parse(_GridInput[iRow,this.SelectColumnName].ToString())==true)
				{
					// Absolute values are compared so that negative lines are checked the same
					// way. Example: an unsettled quantity of -10 with an entered quantity of -12
					// is rejected.
					if(Math.Abs(balquantity)>Math.Abs(balDefquantity))
					{
						MessageWindow.Show(sFlag+"\"本次结算数量\"的绝对值不能大于\"未结算数量\"的绝对值！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
						_GridInput.Focus();
						// The grid is focused before the cell is selected, so that the space sent
						// next goes to this grid.
						_GridInput.Select(iRow,((C1.Win.C1FlexGrid.RowCol)_GridInput.Cols["BalanceQuantity"]).Index);
						SendKeys.Send(' '.ToString());
						return false;
					}
				}
			}
			// Reached when the row is unticked or within its limit.
			return true;
		}
		#endregion

		#region
		//对行进行全选/全清时的处理
		private void AllSelectClearOperation(object sender,System.EventArgs e,int iRow,ZENLEREX.Win.UserControl.GridInput _GridInput)
		{
			// Locals start at 0 or "true". Only the grid being processed fills them in.
			decimal ReasonWasteQuantity = 0;
			decimal NoReasonWasteQuantity = 0;
			decimal InvoiceQuantity = 0;
			decimal balDefquantity = 0;
			string ischarge = "true";
			// In this branch, this.gridInput2 and _GridInput are the same grid, so reading either
			// gives the same cells.
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
			{
				if(this.gridInput2[iRow,"ReasonWasteQuan"] != null&&decimal.Parse(this.gridInput2[iRow,"ReasonWasteQuan"].ToString())!= 0)
					ReasonWasteQuantity = decimal.Parse(this.gridInput2[iRow,"ReasonWasteQuan"].ToString());
				if(this.gridInput2[iRow,"NoReasonWasteQuan"] != null&&decimal.Parse(this.gridInput2[iRow,"NoReasonWasteQuan"].ToString())!= 0)
					NoReasonWasteQuantity = decimal.Parse(this.gridInput2[iRow,"NoReasonWasteQuan"].ToString());
				if(this.gridInput2[iRow,"Quantity"] != null&&decimal.Parse(this.gridInput2[iRow,"Quantity"].ToString())!= 0)
					InvoiceQuantity = decimal.Parse(this.gridInput2[iRow,"Quantity"].ToString());
				if(_GridInput[iRow,"ischarge"] != null)
					ischarge =_GridInput[iRow,"ischarge"].ToString();
			}
			if(_GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)
			{
				if(this.gridInput1[iRow,"BalanceDefaultQuantity"] != null&&decimal.Parse(this.gridInput1[iRow,"BalanceDefaultQuantity"].ToString())!= 0)
					balDefquantity = decimal.Parse(this.gridInput1[iRow,"BalanceDefaultQuantity"].ToString());
				if(_GridInput[iRow,"IsCharge"] != null)
					ischarge =_GridInput[iRow,"IsCharge"].ToString();
			}
			// The action is chosen by comparing the button's Name, so renaming a button disables
			// its branch here.
			if(sender is ZENLEREX.Win.UserControl.XPButton)
			{					
				// Select-all on gridInput1 copies BalanceDefaultQuantity into BalanceQuantity when
				// IsCharge reads "False", as a single tick does.
				if(((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid1SelectButton" && _GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)//按数量分摊
				{
					if(ischarge == "False")
						_GridInput[iRow,"BalanceQuantity"] = balDefquantity;
					else
						_GridInput[iRow,"BalanceQuantity"] = null;
				}
				
				// Clear-all blanks BalanceQuantity whatever IsCharge holds.
				if(((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid1ClearButton"  && _GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput1)
					_GridInput[iRow,"BalanceQuantity"] = null;
				
				// Select-all recomputes BcQuantity from the row's own quantities, rounded by
				// NumberDeci. Example: 100 - 3 - 2 gives 95.
				if(((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid2SelectButton" && _GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
				{					
					// Select-all leaves the waste cells as they are and only recomputes BcQuantity
					// from them.
					if(ischarge == "False")
						_GridInput[iRow,"BcQuantity"] = CommonFunction.NumberDeci(InvoiceQuantity-ReasonWasteQuantity-NoReasonWasteQuantity);
					else
						_GridInput[iRow,"BcQuantity"] = null;
				}
				
				// Clear-all on gridInput2 blanks the same three cells as a single untick.
				if(((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid2ClearButton" && _GridInput == (ZENLEREX.Win.UserControl.GridInput)this.gridInput2)
				{
					_GridInput[iRow,"ReasonWasteQuan"] = null;
					_GridInput[iRow,"NoReasonWasteQuan"] = null;
					_GridInput[iRow,"BcQuantity"] = null;
				}
			}
		}
		#endregion
		#endregion
	}
}
