/*
 * Runs a two-grid write-off screen, where rows returned by a server query are ticked and given
 * BcMoney amounts, and the result is posted back to the server. The query dialog's condition set
 * is sent to the service, and the two returned tables are bound to gridInput1 and gridInput2.
 * Ticking, the select-all and clear-all buttons, and BcMoney edits all keep each row's Select flag
 * and BcMoney in step. They then refresh both grid sums and the difference label, which is the
 * gridInput2 total minus the gridInput1 total. The Balance button validates every ticked row,
 * moves copies of both grids into a new request with the CompanyID and CapFlag values captured by
 * the last query, and re-queries on success. Load must run InitAttributeValue first, because the
 * object codes and return table names it sets are used by every later call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using C1.Win.C1FlexGrid;
namespace ZENLEREX.Client.Ar
{
	public class Ar_BillCancel : FrmBaseList
	{
		private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private ToolBarButton tbnHelp;
        private ToolBarButton tbnExit;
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
		/// Tables taken from the last successful query reply by gridInput1ReturnTableName and
		/// gridInput2ReturnTableName, then bound as the grids' data sources.
		/// </summary>
		public System.Data.DataTable gridInput1ReturnTable;
		public System.Data.DataTable gridInput2ReturnTable;
		/// <summary>
		/// Name/Value table built in the constructor, with the same shape as the QueryCondition
		/// table that DisposalOperation builds.
		/// </summary>
		public System.Data.DataTable BrowseRowQueryCondition;
        /// <summary>
        /// Condition set supplied by the Ar_BillCancelQc dialog; it is kept so the same conditions
        /// can be re-run after a write-off.
        /// </summary>
        public DataSet QueryCondition;
		/// <summary>
		/// The four mouse-row fields hold the top and bottom rows of each grid's selection at the
		/// last mouse-up; the Select-column edit handlers apply the change to that whole range.
		/// </summary>
		int gridInput1MouseBottomRow = 0;
		int gridInput1MouseTopRow = 0;
		int gridInput2MouseBottomRow = 0;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label CusCode;
		private System.Windows.Forms.Label CusName;
		private System.Windows.Forms.CheckBox AutoCheckBox;
		int gridInput2MouseTopRow = 0;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Filled from the CompanyID entry of the query condition and sent back, trimmed, when
        /// posting, so a post uses the company of the last query.
        /// </summary>
        private string sCompanyID = "";//公司ID变量
        //核销方式
        private string sCapFlag = "0";//默认为原币核销
        /// <summary>
        /// 控件组外观编码
        /// </summary>
        private string _InputControlsStylesCode = string.Empty;
        /// <summary>
        /// 服务端表返回名称
        /// </summary>
        private string _gridInput1ReturnTableName = "gridInput1ReturnTableName";
        /// <summary>
        /// 服务端表返回名称
        /// </summary>
        private string _gridInput2ReturnTableName = "gridInput2ReturnTableName";
        /// <summary>
        /// Server端进行查询操作的对象代码
        /// </summary>
        private string _ServerQueryOperationObjectCode = string.Empty;
        /// <summary>
        /// Server端进行Grid数据操作的对象代码
        /// </summary>
        private string _ServerGridQueryOperationObjectCode = string.Empty;
        /// <summary>
        /// 选定列名称
        /// </summary>
        private string _SelectColumnName = "Select";
        /// <summary>
        /// Builds the controls, then creates the Name/Value table that other code can fill with
        /// condition pairs.
        /// </summary>
        public Ar_BillCancel()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            //查询对象的初始化
            BrowseRowQueryCondition = new DataTable("QueryCondition");
            BrowseRowQueryCondition.Columns.Add("Name");
            BrowseRowQueryCondition.Columns.Add("Value");
        }

        protected override void Dispose( bool disposing )
        {
            // QueryCondition is released whatever disposing is, before the components container
            // and the base form are released.
            if (QueryCondition != null)
                QueryCondition.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_BillCancel));
			this.imageListTree = new System.Windows.Forms.ImageList(this.components);
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.tbnHelp = new System.Windows.Forms.ToolBarButton();
			this.tbnExit = new System.Windows.Forms.ToolBarButton();
			this.BalanceButton = new System.Windows.Forms.ToolBarButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.AutoCheckBox = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.Moneyradio = new System.Windows.Forms.RadioButton();
			this.Quantityradio = new System.Windows.Forms.RadioButton();
			this.AllGrid1ClearButton = new ZENLEREX.Win.UserControl.XPButton();
			this.AllGrid1SelectButton = new ZENLEREX.Win.UserControl.XPButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this.gridInput1 = new ZENLEREX.Win.UserControl.GridInput();
			this.label2 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.CusName = new System.Windows.Forms.Label();
			this.CusCode = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.AllGrid2ClearButton = new ZENLEREX.Win.UserControl.XPButton();
			this.AllGrid2SelectButton = new ZENLEREX.Win.UserControl.XPButton();
			this.panel5 = new System.Windows.Forms.Panel();
			this.gridInput2 = new ZENLEREX.Win.UserControl.GridInput();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInput1)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInput2)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[]
																						  {
																							  this.QueryButton,
																							  this.BalanceButton,
																							  this.toolBarButton2,
																							  this.tbnHelp,
																							  this.tbnExit});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(7536, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(976, 22);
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
			this.BalanceButton.Text = "核销";
			this.BalanceButton.ToolTipText = "核销处理过程";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.AutoCheckBox);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.Moneyradio);
			this.panel2.Controls.Add(this.Quantityradio);
			this.panel2.Controls.Add(this.AllGrid1ClearButton);
			this.panel2.Controls.Add(this.AllGrid1SelectButton);
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 64);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(976, 242);
			this.panel2.TabIndex = 15;
			// 
			// AutoCheckBox
			// 
			this.AutoCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AutoCheckBox.Location = new System.Drawing.Point(648, 217);
			this.AutoCheckBox.Name = "AutoCheckBox";
			this.AutoCheckBox.Size = new System.Drawing.Size(80, 18);
			this.AutoCheckBox.TabIndex = 8;
			this.AutoCheckBox.Text = "自动计算";
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(576, 218);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(11, 17);
			this.label3.TabIndex = 7;
			this.label3.Text = "0";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Enabled = false;
			this.label1.Location = new System.Drawing.Point(188, 218);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "币别核销方式:";
			// 
			// Moneyradio
			// 
			this.Moneyradio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Moneyradio.Enabled = false;
			this.Moneyradio.Location = new System.Drawing.Point(360, 214);
			this.Moneyradio.Name = "Moneyradio";
			this.Moneyradio.Size = new System.Drawing.Size(72, 24);
			this.Moneyradio.TabIndex = 4;
			this.Moneyradio.Text = "本币核销";
			// 
			// Quantityradio
			// 
			this.Quantityradio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Quantityradio.Checked = true;
			this.Quantityradio.Enabled = false;
			this.Quantityradio.Location = new System.Drawing.Point(280, 214);
			this.Quantityradio.Name = "Quantityradio";
			this.Quantityradio.Size = new System.Drawing.Size(72, 24);
			this.Quantityradio.TabIndex = 3;
			this.Quantityradio.TabStop = true;
			this.Quantityradio.Text = "原币核销";
			// 
			// AllGrid1ClearButton
			// 
			this.AllGrid1ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AllGrid1ClearButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Ellipse;
			this.AllGrid1ClearButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.AllGrid1ClearButton.Location = new System.Drawing.Point(92, 214);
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
			this.AllGrid1SelectButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Ellipse;
			this.AllGrid1SelectButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.AllGrid1SelectButton.Location = new System.Drawing.Point(8, 214);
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
			this.panel4.Controls.Add(this.gridInput1);
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(980, 202);
			this.panel4.TabIndex = 0;
			// 
			// gridInput1
			// 
			this.gridInput1.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInput1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInput1.BackColor = System.Drawing.Color.White;
			this.gridInput1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.gridInput1.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInput1.CellButtonImage")));
			this.gridInput1.Colmns = null;
			this.gridInput1.ColumnInfo = "1,1,0,0,0,75,Columns:";
			this.gridInput1.CopyOperation = false;
			this.gridInput1.DataRows = 8;
			this.gridInput1.DataTableName = "";
			this.gridInput1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInput1.FixedRowHeigth = 21;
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
			this.gridInput1.Rows.DefaultSize = 18;
			this.gridInput1.SelectColumnName = "";
			this.gridInput1.ShowDelete = false;
			this.gridInput1.ShowErrMessage = false;
			this.gridInput1.ShowFixedRowInput = false;
			this.gridInput1.ShowInsert = false;
			this.gridInput1.ShowSelectColumn = false;
			this.gridInput1.ShowSumGrid = false;
			this.gridInput1.Size = new System.Drawing.Size(980, 202);
			this.gridInput1.StyleInfo = @"Normal{Font:宋体, 9pt;BackColor:White;}	Alternate{}	Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Focus{}	Editor{}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	NewRow{}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	";
			this.gridInput1.StylesData = null;
			this.gridInput1.StylesDataColmns = null;
			this.gridInput1.StylesDatas = null;
			this.gridInput1.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInput1.SumLabel = "";
			this.gridInput1.TabIndex = 0;
			this.gridInput1.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Ar_BillCancel_gridInput1CellEditChange);
			this.gridInput1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Ar_BillCancel_gridInputMouseUp);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(448, 218);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 17);
			this.label2.TabIndex = 6;
			this.label2.Text = "核销差额(实收-应收):";
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.White;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 306);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(976, 5);
			this.splitter1.TabIndex = 16;
			this.splitter1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.CusName);
			this.panel3.Controls.Add(this.CusCode);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.AllGrid2ClearButton);
			this.panel3.Controls.Add(this.AllGrid2SelectButton);
			this.panel3.Controls.Add(this.panel5);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 311);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(976, 158);
			this.panel3.TabIndex = 17;
			// 
			// CusName
			// 
			this.CusName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.CusName.Location = new System.Drawing.Point(296, 136);
			this.CusName.Name = "CusName";
			this.CusName.Size = new System.Drawing.Size(176, 16);
			this.CusName.TabIndex = 10;
			// 
			// CusCode
			// 
			this.CusCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.CusCode.Location = new System.Drawing.Point(248, 136);
			this.CusCode.Name = "CusCode";
			this.CusCode.Size = new System.Drawing.Size(48, 16);
			this.CusCode.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.Location = new System.Drawing.Point(208, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "客户:";
			// 
			// AllGrid2ClearButton
			// 
			this.AllGrid2ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AllGrid2ClearButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Ellipse;
			this.AllGrid2ClearButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.AllGrid2ClearButton.Location = new System.Drawing.Point(92, 131);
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
			this.AllGrid2SelectButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Ellipse;
			this.AllGrid2SelectButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.AllGrid2SelectButton.Location = new System.Drawing.Point(8, 131);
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
			this.panel5.Controls.Add(this.gridInput2);
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(980, 121);
			this.panel5.TabIndex = 1;
			// 
			// gridInput2
			// 
			this.gridInput2.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInput2.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInput2.BackColor = System.Drawing.Color.White;
			this.gridInput2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.gridInput2.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInput2.CellButtonImage")));
			this.gridInput2.Colmns = null;
			this.gridInput2.ColumnInfo = "1,1,0,0,0,75,Columns:";
			this.gridInput2.CopyOperation = false;
			this.gridInput2.DataRows = 8;
			this.gridInput2.DataTableName = "";
			this.gridInput2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInput2.FixedRowHeigth = 21;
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
			this.gridInput2.Rows.DefaultSize = 18;
			this.gridInput2.SelectColumnName = "";
			this.gridInput2.ShowDelete = false;
			this.gridInput2.ShowErrMessage = false;
			this.gridInput2.ShowFixedRowInput = false;
			this.gridInput2.ShowInsert = false;
			this.gridInput2.ShowSelectColumn = false;
			this.gridInput2.ShowSumGrid = false;
			this.gridInput2.Size = new System.Drawing.Size(980, 121);
			this.gridInput2.StyleInfo = @"Normal{Font:宋体, 9pt;BackColor:White;}	Alternate{}	Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Focus{}	Editor{}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	NewRow{}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	";
			this.gridInput2.StylesData = null;
			this.gridInput2.StylesDataColmns = null;
			this.gridInput2.StylesDatas = null;
			this.gridInput2.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInput2.SumLabel = "";
			this.gridInput2.TabIndex = 5;
			this.gridInput2.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Ar_BillCancel_gridInput2CellEditChange);
			this.gridInput2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Ar_BillCancel_gridInputMouseUp);
			// 
			// Ar_BillCancel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(976, 469);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel2);
			this.Name = "Ar_BillCancel";
			this.ShowPrintButton = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_BillCancel_KeyDown);
			this.Load += new System.EventHandler(this.Ar_BillCancel_Load);
			this.Controls.SetChildIndex(this.TitleBar, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.Controls.SetChildIndex(this.splitter1, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInput1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInput2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
        #region 属性
        /// <summary>
		/// 控件组外观编码
		/// </summary>
		[Description("控件组外观编码"),Category("新增")]
		public string InputControlsStylesCode
		{
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
		}
		/// <summary>
		/// Server端返回表名称
		/// </summary>
		[Description("查询返回表名"),Category("新增")]
		public string gridInput1ReturnTableName
		{
            get { return _gridInput1ReturnTableName; }
            set { _gridInput1ReturnTableName = value; }
		}
		/// <summary>
		/// Server端返回表名称
		/// </summary>
		[Description("查询返回表名"),Category("新增")]
		public string gridInput2ReturnTableName
		{
            get { return _gridInput2ReturnTableName; }
            set { _gridInput2ReturnTableName = value; }
		}
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[Description("Server端进行查询操作的对象代码"),Category("新增")]
		public string ServerQueryOperationObjectCode
		{
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
		}
		
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[Description("Server端进行查询操作的对象代码"),Category("新增")]
		public string ServerGridQueryOperationObjectCode
		{
            get { return _ServerGridQueryOperationObjectCode; }
            set { _ServerGridQueryOperationObjectCode = value; }
		}
		/// <summary>
		/// 选定列名称
		/// </summary>
		[Description("选定列名称"),Category("新增")]
		public string SelectColumnName
		{
            get { return _SelectColumnName; }
            set { _SelectColumnName = value; }
		}		
        [Browsable(false),Description("单据数据"),Category("新增")]
        public DataSet ReturnDataProject
        {
            get
            { 
                // Each read builds a new DataSet of fresh copies, so callers may change or move
                // its tables without touching the grids' bound tables.
                return ReurnData();
            }
        }
        #endregion
        #region 自定义方法
        /// <summary>
        /// 初始化属性
        /// </summary>
        private void InitAttributeValue()
        {
            // These names must match the table names the server returns, because QueryOperation
            // looks the tables up by them and Will_Fact and Will_FactChange find the copies by the
            // same literal names.
            gridInput1ReturnTableName = "gridInput1ReturnTable";
            gridInput2ReturnTableName = "gridInput2ReturnTable";
            ServerQueryOperationObjectCode = "Ar_BillCancel_QueryCondition";
            ServerGridQueryOperationObjectCode = "Ar_BillCancel_DisPosalOperation";
            InputControlsStylesCode = "Ar_BillCancel";
        }
        /// <summary>
        /// 返回窗体数据对象
        /// </summary>
        /// <returns></returns>
        public DataSet ReurnData()
        {
            DataSet InDataProject = new DataSet();//窗体数据对象
            //表头数据
            DataTable InDataTable1= gridInput1.GridDataSource.Copy();
            DataTable InDataTable2 = gridInput2.GridDataSource.Copy();
            InDataProject.Tables.Add(InDataTable1);
            InDataProject.Tables.Add(InDataTable2);            
            return InDataProject;
        }
        /// <summary>
        /// 查询操作窗口
        /// </summary>
        public void QueryOperation()
        {
            // The request DataSet comes from CreatInDataSet keyed by the query object code; the
            // condition tables are then appended to it.
            ZENLEREX.Win.Common.AccessDataSet TempInDataSet1 = new ZENLEREX.Win.Common.AccessDataSet();
            DataSet InDataProject = TempInDataSet1.CreatInDataSet(this.ServerQueryOperationObjectCode);//创建新数据集

            //增加查询对象
            int _QueryConditionCount;
            int i;
            DataTable MyTable;
            if(QueryCondition != null)
            {
                //获取公司ID
                sCompanyID = GetQueryConditionValue.GetValue(QueryCondition.Tables["QueryCondition"],"CompanyID");
                _QueryConditionCount = QueryCondition.Tables.Count;
                for(i=0;i< _QueryConditionCount;i--,_QueryConditionCount--,i++)
                {
                    MyTable = QueryCondition.Tables[i].Copy();
                    InDataProject.Tables.Add(MyTable);
                }
                //取得核销方式
                DataTable myQTable = QueryCondition.Tables["QueryCondition"].Copy();
                // CapFlag, CusCode and CusName are only updated when the condition table has rows;
                // otherwise the radios and customer labels keep their earlier values.
                if(myQTable!=null && myQTable.Rows.Count >0)
                {
                    sCapFlag = GetQueryConditionValue.GetValue(myQTable,"CapFlag");
                    switch(sCapFlag)
                    {
                        case "1":
                            Moneyradio.Checked = true;
                            break;
                        default:
                            Quantityradio.Checked = true;
                            break;
                    }
                    //显示客户编码和名称
                    CusCode.Text = GetQueryConditionValue.GetValue(myQTable,"CusCode");
                    CusName.Text = GetQueryConditionValue.GetValue(myQTable,"CusName");
                }
            }
            DataSet OutDataProject = new DataSet();

            // On success both tables are picked from the reply by name, and the Select column is
            // named and shown on each grid before binding, so the bound rows get the tick column.
            if(StaticVariable.sZENLEREXWebService.Execute(InDataProject,ref OutDataProject))
            {
                gridInput1ReturnTable = OutDataProject.Tables[gridInput1ReturnTableName];
                gridInput2ReturnTable = OutDataProject.Tables[gridInput2ReturnTableName];
                gridInput1.SelectColumnName = this.SelectColumnName;
                	gridInput1.ShowSelectColumn = true;
				gridInput2.SelectColumnName = this.SelectColumnName;
					gridInput2.ShowSelectColumn = true;
                gridInput1.GridDataSource = gridInput1ReturnTable;
                gridInput2.GridDataSource = gridInput2ReturnTable;
            }
            else
            {
                // A failed call is expected to carry its error text in the first row of an
                // "Exception" table in the reply.
                MessageWindow.Show(OutDataProject.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);  
            }
            InDataProject.Dispose();
        }
        /// <summary>
        /// 查询按钮触发操作
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if(bShowDialog)
            {
                Ar_BillCancelQc frm = new Ar_BillCancelQc();
                frm.ShowDialog();
                if(frm.QueryCondition != null)
                {
                    this.QueryCondition = frm.QueryCondition;
                    QueryOperation();
                }
            }
            else
            {
                if(QueryCondition != null)
                {
                    QueryOperation();
                }
            }
        }

        /// <summary>
        /// 增、改操作进行验证
        /// </summary>
        /// <returns></returns>
        public bool DisposalOperation(string ObjectCode,out DataSet OutDataSet)
        {
            OutDataSet = null;
            // The row checks below read the grids themselves, while InDataProject holds the copies
            // that will be posted.
            DataSet InDataProject = ReturnDataProject;
            int _Count;
            _Count = InDataProject.Tables.Count;
            int LRow;
            int RRow;
            RRow = gridInput1.Rows.Count;
            for(LRow=gridInput1.Rows.Fixed;LRow<RRow;LRow++)
            {
               //进行写操作验证
               if(!JudgeGridRowCol(gridInput1,LRow))
               {
                   return false;
               }
            }
			RRow = gridInput2.Rows.Count;
			for(LRow=gridInput2.Rows.Fixed;LRow<RRow;LRow++)
			{
				//进行写操作验证
				if(!JudgeGridRowCol(gridInput2,LRow))
				{
					return false;
				}
			}
            ZENLEREX.Win.Common.AccessDataSet WorkStationQuery = new ZENLEREX.Win.Common.AccessDataSet();
            DataSet InDataProject1 = WorkStationQuery.CreatInDataSet(this.ServerGridQueryOperationObjectCode);//新建数据集
            // RRow is stepped back and forward in each pass, so it stays 0 while _Count counts
            // down. Each pass therefore moves the current first table, and all tables are moved.
            // The table is removed before it is added because a DataTable cannot sit in two
            // DataSets. For example, with two tables, the first pass moves gridInput1's copy, the
            // second pass moves gridInput2's copy, and then _Count reaches 0.
            for(RRow=0;RRow<_Count;RRow--,_Count--,RRow++)
            {
                //将拷贝序号从业务数据集中删除
                DataTable MyTable;
                MyTable = InDataProject.Tables[RRow];
                InDataProject.Tables.Remove(MyTable);
                InDataProject1.Tables.Add(MyTable);
            }
            //加入sql调用必须参数
            DataTable WorkStationTable = new DataTable("QueryCondition");
            WorkStationTable.Columns.Add("Name");
            WorkStationTable.Columns.Add("Value");
            DataRow WorkStationRow = WorkStationTable.NewRow();
            WorkStationRow["Name"] ="MakeDate";
            WorkStationRow["Value"] = StaticVariable.NewDateTime;
            WorkStationTable.Rows.Add(WorkStationRow);

            WorkStationRow = WorkStationTable.NewRow();		
            WorkStationRow["Name"] ="Maker";
            WorkStationRow["Value"] = StaticVariable.OperationUserCode;
            WorkStationTable.Rows.Add(WorkStationRow);

            WorkStationRow = WorkStationTable.NewRow();		
            WorkStationRow["Name"] ="CapFlag";
            WorkStationRow["Value"] = sCapFlag;
            WorkStationTable.Rows.Add(WorkStationRow);

            WorkStationRow = WorkStationTable.NewRow();		
            WorkStationRow["Name"] ="CompanyID";
            WorkStationRow["Value"] = sCompanyID.Trim();
            WorkStationTable.Rows.Add(WorkStationRow);

            InDataProject1.Tables.Add(WorkStationTable);
            
            if (StaticVariable.sZENLEREXWebService.Execute(InDataProject1,ref OutDataSet))
            {
                InDataProject1.Dispose();
                return true;
            }
            else
            {
                InDataProject1.Dispose();
                // On failure the message is taken from the first table of the reply, when a reply
                // exists.
                if(OutDataSet!=null)
                    MessageWindow.Show(OutDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);	
                return false;
            }
        }
        #endregion

        #region 系统事件区
        private void Ar_BillCancel_Load(object sender, System.EventArgs e)
        {
            // The attribute values must be set before CommonlyInputInitialize, which is passed
            // InputControlsStylesCode.
            InitAttributeValue();
            //配置该窗口在状态栏显示说明，默认为false
            this.StateExplain = false;
            base.CommonlyInputInitialize(this.InputControlsStylesCode,0);	//各输入操作控件初始化
            //Grid1进行布局设置
           
            gridInput1.Height = (this.Height - toolBarBase.Height)/2-50;
            // Row-range selection lets a drag cover several rows; MouseUp records that range and
            // the tick handlers use it.
            gridInput1.SelectionMode = SelectionModeEnum.RowRange;
            gridInput2.SelectionMode = SelectionModeEnum.RowRange;
        }
        /// <summary>
        /// 处理Toolbar上按钮的操作
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            DataSet OutDataProject = null;
            // Buttons are matched by their Tag strings, and a button without a Tag is ignored.
            if(e.Button.Tag == null)
                return ;
            switch (e.Button.Tag.ToString())
            {
                case "QueryButton":								//查询
                    QueryButtonOperation(true);					//查询处理过程
                    break;
                case "BalanceButton":
                    // Ending any open edit first means the value being typed is in the grid before
                    // validation and posting.
                    GridEditVality();
                    if(DisposalOperation(this.ServerGridQueryOperationObjectCode,out OutDataProject))
                    {
                        MessageWindow.Show("核销处理完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
                        // After a successful post, the last conditions are re-queried so the grids
                        // show the remaining open amounts.
                        QueryOperation();
                    }
                    break;
                case "HelpButton":
                    // Help is reached by sending F1, so whatever handles F1 for the form opens it.
                    System.Windows.Forms.SendKeys.Send("{F1}");	//打开帮助文档
                    break;
                case "ExitButton":								//退出
                    this.Close();
                    break;
            }
        }
        #region 快捷键设置
        private void Ar_BillCancel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch(e.KeyCode)
            {
                case System.Windows.Forms.Keys.F:
                    // Ctrl+F opens the query dialog only while the toolbar query button is
                    // enabled.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if(QueryButton.Enabled)
                            QueryButtonOperation(true);					//查询处理过程
                    }
                    break;
            }
        }
        #endregion
        /// <summary>
        /// 全选grid1
        /// </summary>
        private void AllGrid1SelectButton_Click(object sender, System.EventArgs e)
        {
            // Rows from the first fixed-free row onward are ticked, and the loop stops at the
            // first row that does not allow editing, so rows after it stay as they were.
            int RRow;
            int LRow;
            RRow = gridInput1.Rows.Count;
            LRow = gridInput1.Rows.Fixed;
            for(int i=LRow;i<RRow;i++)
            {
                if(!gridInput1.Rows[i].AllowEditing)
                {
                    break;
                }
                gridInput1[i,this.SelectColumnName] = true;
                //计算总金额
                AllSelectClearOperation(sender,e,i,this.gridInput1);
            }
            // Both sums and the difference label are refreshed once, after the loop.
            gridInput1.SumOperation();
            gridInput2.SumOperation();
            Will_Fact();
        }
        /// <summary>
        /// 全清grid1
        /// </summary>
        private void AllGrid1ClearButton_Click(object sender, System.EventArgs e)
        {
            //清除全部记录
            int RRow;
            int LRow;
            RRow = gridInput1.Rows.Count;
            LRow = gridInput1.Rows.Fixed;
            for(int i=LRow;i<RRow;i++)
            {
                if(!gridInput1.Rows[i].AllowEditing)
                {
                    break;
                }
                // Clearing unticks the rows and blanks their BcMoney, again stopping at the first
                // row that does not allow editing.
                gridInput1[i,this.SelectColumnName] = false;
                //计算总金额
                AllSelectClearOperation(sender,e,i,this.gridInput1);
            }
            gridInput1.SumOperation();
            gridInput2.SumOperation();
            Will_Fact();
        }
        /// <summary>
        /// 全选grid2
        /// </summary>
        private void AllGrid2SelectButton_Click(object sender, System.EventArgs e)
        {
            //选定全部记录
            int RRow;
            int LRow;
            RRow = gridInput2.Rows.Count;
            LRow = gridInput2.Rows.Fixed;
            for(int i=LRow;i<RRow;i++)
            {
                if(!gridInput2.Rows[i].AllowEditing)
                {
                    break;
                }
                // Same as the gridInput1 select-all: tick each row, set BcMoney to NoMoney, stop
                // at the first row that does not allow editing.
                gridInput2[i,this.SelectColumnName] = true;
                //计算总金额
                AllSelectClearOperation(sender,e,i,this.gridInput2);
            }
            gridInput1.SumOperation();
            gridInput2.SumOperation();	
            Will_Fact();
        }
        /// <summary>
        /// 全清grid2
        /// </summary>
        private void AllGrid2ClearButton_Click(object sender, System.EventArgs e)
        {
            int RRow;
            int LRow;
            RRow = gridInput2.Rows.Count;
            LRow = gridInput2.Rows.Fixed;
            for(int i=LRow;i<RRow;i++)
            {
                if(!gridInput2.Rows[i].AllowEditing)
                {
                    break;
                }
                // Unticks gridInput2 rows and blanks their BcMoney.
                gridInput2[i,this.SelectColumnName] = false;
                //计算总金额
                AllSelectClearOperation(sender,e,i,this.gridInput2);
            }
            gridInput1.SumOperation();
            gridInput2.SumOperation();	
            Will_Fact();
        }
        /// <summary>
        /// grid1编辑后触发事件
        /// </summary>
        private void Ar_BillCancel_gridInput1CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // A tick change is applied to every row between the stored mouse top row and bottom
            // row, so a row-range drag followed by one tick changes the whole range.
            if (e.ColumnName == this.SelectColumnName)
            {
                for(int i=gridInput1MouseTopRow;i<=gridInput1MouseBottomRow;i++)
                    ChangeGridRowCol(gridInput1,i, this.SelectColumnName);
                gridInput1.SumOperation();
                gridInput2.SumOperation();	
                Will_Fact();
            }
            // For a BcMoney edit with auto calculation on, the row is first synced, then adjusted
            // by Will_FactChange, then synced again so the tick flag and label match the adjusted
            // amount. Without auto calculation, only the sync runs.
            if(e.ColumnName == "BcMoney")
                if(AutoCheckBox.Checked )
                {
                    ChangeGridRowCol(gridInput1,e.Row,e.ColumnName);
                    Will_FactChange(gridInput1,"gridInput1",e.Row,e.ColumnName);
                    ChangeGridRowCol(gridInput1,e.Row,e.ColumnName);
                }else
                    ChangeGridRowCol(gridInput1,e.Row,e.ColumnName);
        }
        /// <summary>
        /// 计算核销差额(实收-应收)
        /// </summary>
        /// <param name="_GridInput"></param>
        private void Will_FactChange(ZENLEREX.Win.UserControl.GridInput _GridInput, string GridInputName,int iRow,string sColName)
        {
            decimal temp;
            decimal oneTemp;
            decimal iTemp = 0;
            decimal bcMoney = 0;
            decimal NoMoney = 0;
            temp = 0;
            oneTemp = 0;
            DataSet InDataProject = ReturnDataProject;
            for(int i=0;i<InDataProject.Tables.Count;i++)
            {
                if(InDataProject.Tables[i].TableName.ToString()=="gridInput1ReturnTable")
                {
                    DataTable gridInput1Table = InDataProject.Tables["gridInput1ReturnTable"];
                    if(gridInput1Table.Rows.Count>0)
                    {
                        for (int jTable = 0; jTable < gridInput1Table.Rows.Count; jTable++)
                            temp +=decimal.Round(decimal.Parse(gridInput1Table.Rows[jTable]["BcMoney"].ToString()),6);
                    }
                }
                if(InDataProject.Tables[i].TableName.ToString()=="gridInput2ReturnTable")
                {
                    DataTable gridInput2Table = InDataProject.Tables["gridInput2ReturnTable"];
                    if(gridInput2Table.Rows.Count>0)
                    {
                        for (int jTable = 0; jTable < gridInput2Table.Rows.Count; jTable++)
                            oneTemp +=decimal.Round(decimal.Parse(gridInput2Table.Rows[jTable]["BcMoney"].ToString()),6);
                    }
                }
            }
            //去除一笔是负数时，一笔是正数时的问题
            if(_GridInput.Name =="gridInput1" && sColName == "BcMoney")
            {
                if(_GridInput[iRow,"BcMoney"]!=null)
                    bcMoney= decimal.Parse(_GridInput[iRow,"BcMoney"].ToString());
                if(_GridInput[iRow,"NoMoney"]!=null)
                    NoMoney = decimal.Parse(_GridInput[iRow,"NoMoney"].ToString());
                iTemp = oneTemp - temp;
                bcMoney = iTemp + bcMoney;
                // The new value is written only when it has the same sign as NoMoney (zero counts
                // as either sign), and then the smaller of the new value and NoMoney is used. A
                // result of the opposite sign leaves the cell as it was.
                if((NoMoney >=0 && bcMoney>=0)||(NoMoney <=0 && bcMoney<=0))
                    _GridInput[iRow,"BcMoney"] = bcMoney>NoMoney?NoMoney:bcMoney;

            }
            if(_GridInput.Name =="gridInput2" && sColName == "BcMoney")
            {
                if(_GridInput[iRow,"BcMoney"]!=null)
                    bcMoney= decimal.Parse(_GridInput[iRow,"BcMoney"].ToString());
                if(_GridInput[iRow,"NoMoney"]!=null)
                    NoMoney = decimal.Parse(_GridInput[iRow,"NoMoney"].ToString());
                // For a gridInput2 row the gap runs the other way, gridInput1 total minus
                // gridInput2 total, with the same sign check and cap.
                iTemp = temp - oneTemp;
                bcMoney = iTemp + bcMoney;
 
                if((NoMoney >=0 && bcMoney>=0)||(NoMoney <=0 && bcMoney<=0))
                    _GridInput[iRow,"BcMoney"] = bcMoney>NoMoney?NoMoney:bcMoney;
            }


        }

        /// <summary>
        /// grid2编辑后触发事件
        /// </summary>
        private void Ar_BillCancel_gridInput2CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            if (e.ColumnName == this.SelectColumnName)
            {
                // Only the stored mouse range is used here, and the column passed on is
                // e.ColumnName, which equals the Select column name in this branch.
                for(int i=gridInput2MouseTopRow;i<=gridInput2MouseBottomRow;i++)
                    ChangeGridRowCol(gridInput2,i,e.ColumnName);
                gridInput1.SumOperation();
                gridInput2.SumOperation();	
                Will_Fact();
            }
            if(e.ColumnName == "BcMoney")
                if(AutoCheckBox.Checked)
                {
                    ChangeGridRowCol(gridInput2,e.Row,e.ColumnName);
                    Will_FactChange(gridInput2,"gridInput2",e.Row,e.ColumnName);
                    ChangeGridRowCol(gridInput2,e.Row,e.ColumnName);
                }else
                    ChangeGridRowCol(gridInput2,e.Row,e.ColumnName);
        }
        private void Ar_BillCancel_gridInputMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Both grids' selections are read whichever grid raised the event, so each grid's
            // range is refreshed on any mouse-up in either grid.
            CellRange MyrabgeSelection = ((C1FlexGridBase)this.gridInput1).Selection;
            CellRange MyrabgeSelection1 = ((C1FlexGridBase)this.gridInput2).Selection;
            gridInput1MouseTopRow = MyrabgeSelection.TopRow;
            gridInput1MouseBottomRow = MyrabgeSelection.BottomRow;
            gridInput2MouseTopRow = MyrabgeSelection1.TopRow;
            gridInput2MouseBottomRow = MyrabgeSelection1.BottomRow;
        }
        #region 自定义方法区
        /// <summary>
        /// 重新计算grid的一行
        /// </summary>
        private void ChangeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow,string sColName)
        {
            decimal sOneMoney=0;
            if(_GridInput[iRow,"NoMoney"] !=null && decimal.Parse(_GridInput[iRow,"NoMoney"].ToString())!=0)
                sOneMoney = decimal.Parse(_GridInput[iRow,"NoMoney"].ToString());
 
            if(sColName == this.SelectColumnName )
                if(_GridInput[iRow,this.SelectColumnName]== null || (!bool.Parse(_GridInput[iRow,this.SelectColumnName].ToString())))
                    _GridInput[iRow,"BcMoney"]= null;
                else
                    _GridInput[iRow,"BcMoney"]=sOneMoney;
            if(sColName == "BcMoney")
            {
                if(_GridInput[iRow,"BcMoney"]== null || (decimal.Parse(_GridInput[iRow,"BcMoney"].ToString())==0) )
                    _GridInput[iRow,this.SelectColumnName]= false;
                else
                    _GridInput[iRow,this.SelectColumnName]= true;
                gridInput1.SumOperation();
                gridInput2.SumOperation();	
                Will_Fact();
            }
        }
        /// <summary>
        /// 判断grid指定行列数据正确性；
        /// 1.本次金额应在0到（实际金额-前次金额）之间
        /// </summary>
        /// <param name="_GridInput"></param>
        /// <param name="iRow"></param>
        /// <returns></returns>
        private bool JudgeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow)
        {
            string sReturn;
            // The message prefix numbers data rows from 1, counting after the fixed rows.
            sReturn = "第(" + System.Convert.ToString(iRow-_GridInput.Rows.Fixed +1).Trim() +")行,";
            decimal yingshou = 0;
            decimal shishou = 0;
            if(_GridInput[iRow,"NoMoney"] !=null && decimal.Parse(_GridInput[iRow,"NoMoney"].ToString())!=0)
                yingshou = decimal.Parse(_GridInput[iRow,"NoMoney"].ToString());
            if(_GridInput[iRow,"BcMoney"] !=null && decimal.Parse(_GridInput[iRow,"BcMoney"].ToString())!=0)
                shishou = decimal.Parse(_GridInput[iRow,"BcMoney"].ToString());
            if(_GridInput[iRow,this.SelectColumnName] !=null && bool.Parse(_GridInput[iRow,this.SelectColumnName].ToString()))
            {
                if(yingshou>0)
                {
                    if(shishou>0)
                    {
                        if(yingshou<shishou)
                        {
                            MessageWindow.Show(sReturn + "\"本次核销金额\"不能大于\"未核销金额\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);  
                            // On failure the grid gets focus, the BcMoney cell is selected, and a
                            // space keystroke is sent to it before false is returned.
                            _GridInput.Focus();
                            _GridInput.Select(iRow,((RowCol)_GridInput.Cols["BcMoney"]).Index);
                            System.Windows.Forms.SendKeys.Send(' '.ToString());
                            return false;
                        }
                    }
                    else if(shishou <0)
                    {
                        MessageWindow.Show(sReturn + "\"本次核销金额\"应填入正数！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);  
                        _GridInput.Focus();
                        _GridInput.Select(iRow,((RowCol)_GridInput.Cols["BcMoney"]).Index);
                        System.Windows.Forms.SendKeys.Send(' '.ToString());
                        
                        return false;
                    }
                }
                else if(shishou<0)
                {
                    if(yingshou>shishou)
                    {
                        MessageWindow.Show(sReturn + "\"本次核销金额\"不能大于\"未核销金额\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);  
                        _GridInput.Focus();
                        _GridInput.Select(iRow,((RowCol)_GridInput.Cols["BcMoney"]).Index);
                        System.Windows.Forms.SendKeys.Send(' '.ToString());
                        return false;
                    }
                }
                else if(shishou >0)
                {
                    MessageWindow.Show(sReturn + "\"本次核销金额\"应填入负数！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);  
                    _GridInput.Focus();
                    _GridInput.Select(iRow,((RowCol)_GridInput.Cols["BcMoney"]).Index);
                    System.Windows.Forms.SendKeys.Send(' '.ToString());
                    
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 全选、全清操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="iRow"></param>
        /// <param name="_GridInput"></param>
        private void AllSelectClearOperation(object sender, System.EventArgs e, int iRow,ZENLEREX.Win.UserControl.GridInput _GridInput)
        {
            decimal sOneMoney=0;
            if(_GridInput[iRow,"NoMoney"] !=null && decimal.Parse(_GridInput[iRow,"NoMoney"].ToString())!=0)
                sOneMoney = decimal.Parse(_GridInput[iRow,"NoMoney"].ToString());
            if(sender is ZENLEREX.Win.UserControl.XPButton && ((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid1SelectButton")
                _GridInput[iRow,"BcMoney"]= sOneMoney;
            if(sender is ZENLEREX.Win.UserControl.XPButton && ((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid1ClearButton")
                _GridInput[iRow,"BcMoney"]=null;
            if(sender is ZENLEREX.Win.UserControl.XPButton && ((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid2SelectButton")
                _GridInput[iRow,"BcMoney"]=sOneMoney;
            if(sender is ZENLEREX.Win.UserControl.XPButton && ((ZENLEREX.Win.UserControl.XPButton)sender).Name == "AllGrid2ClearButton")
                _GridInput[iRow,"BcMoney"]=null;
        }
        /// <summary>
        /// grid等操作前验证其中数据的有效性
        /// </summary>
        private void GridEditVality()
        {
            //如果有编辑，则结束编辑
            ((C1FlexGridBase)this.gridInput1).Select(0,-1);
            ((C1FlexGridBase)this.gridInput2).Select(0,-1);
        }
        /// <summary>
        /// 计算核销差额
        /// </summary>
        private void Will_Fact()
        {
            decimal temp; //核销金额
            decimal oneTemp;//实际金额
            temp = 0;
            oneTemp = 0;
            DataSet InDataProject = ReturnDataProject;
            for(int i=0;i<InDataProject.Tables.Count;i++)
            {
                if(InDataProject.Tables[i].TableName.ToString()=="gridInput1ReturnTable")
                {
                    DataTable gridInput1Table = InDataProject.Tables["gridInput1ReturnTable"];
                    if(gridInput1Table.Rows.Count>0)
                    {
                        for (int jTable = 0; jTable < gridInput1Table.Rows.Count; jTable++)
                            temp +=decimal.Round(decimal.Parse(gridInput1Table.Rows[jTable]["BcMoney"].ToString()),6);
                    }
                }
                if(InDataProject.Tables[i].TableName.ToString()=="gridInput2ReturnTable")
                {
                    DataTable gridInput2Table = InDataProject.Tables["gridInput2ReturnTable"];
                    if(gridInput2Table.Rows.Count>0)
                    {
                        for (int jTable = 0; jTable < gridInput2Table.Rows.Count; jTable++)
                            oneTemp +=decimal.Round(decimal.Parse(gridInput2Table.Rows[jTable]["BcMoney"].ToString()),6);
                    }
                }
            }
            label3.Text=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(oneTemp-temp).ToString();
        }
        #endregion
        #endregion
    }
}
