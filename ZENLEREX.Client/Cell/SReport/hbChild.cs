/*
 * Hosts one report in an MDI child window built around the Cell control Cell1. Menu and popup
 * handlers mostly read the current sheet, cell or selection from Cell1 and then call one control
 * method or open one dialog. Popup ids built in Cell1_MenuStart are dispatched by
 * Cell1_MenuCommand to the same handlers the menu bar uses. Custom functions are fetched from the
 * service on load and evaluated in Cell1_CalcFunc. That method builds a call string, may rewrite
 * it with query conditions from ComphxxdFormula and ConvertFormula, and sends it to the service
 * through Execute. Many handlers cast ParentForm or MdiParent to MainWindow to reach its toolbar,
 * status bar, formula bar and note box, so the window has to run inside that parent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// hbChild 的摘要说明。
	/// </summary>
	public class hbChild : System.Windows.Forms.Form
	{
		/// <summary>
		/// Id one past the last sheet entry of the most recent sheet-list popup. Cell1_MenuCommand
		/// uses it as its loop bound.
		/// </summary>
		private int m_lTotalMenu ;
		/// <summary>
		/// The menu item fields are built and wired in InitializeComponent. The view toggles below
		/// use their Checked flags as their only record of on or off, and the tip and note items
		/// have their Text rewritten as the cursor moves.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.MenuItem menuItemSaveAs;
		private System.Windows.Forms.MenuItem menuItemSaveSheet;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItemImport;
		private System.Windows.Forms.MenuItem menuItemExport;
		private System.Windows.Forms.MenuItem menuItemImportExcel;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItemExportText;
		private System.Windows.Forms.MenuItem menuItemExportCSV;
		private System.Windows.Forms.MenuItem menuItemExportHTML;
		private System.Windows.Forms.MenuItem menuItemExportExcel;
		private System.Windows.Forms.MenuItem menuItemExportPDF;
		private System.Windows.Forms.MenuItem menuItem25;
		private System.Windows.Forms.MenuItem menuItemPageSetup;
		private System.Windows.Forms.MenuItem menuItemPrintPreview;
		private System.Windows.Forms.MenuItem menuItemPrint;
		private System.Windows.Forms.MenuItem menuItemQuit;
		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemUndo;
		private System.Windows.Forms.MenuItem menuItemRedo;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem menuItemCut;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemPaste;
		private System.Windows.Forms.MenuItem menuItemSelectPaste;
		private System.Windows.Forms.MenuItem menuItemFind;
		private System.Windows.Forms.MenuItem menuItemReplace;
		private System.Windows.Forms.MenuItem menuItemLocate;
		private System.Windows.Forms.MenuItem menuItemSelectAll;
		private System.Windows.Forms.MenuItem menuItemClear;
		private System.Windows.Forms.MenuItem menuItemFill;
		private System.Windows.Forms.MenuItem menuItemFillBetweenSheet;
		private System.Windows.Forms.MenuItem menuItemHyperLink;
		private System.Windows.Forms.MenuItem menuItemFillDown;
		private System.Windows.Forms.MenuItem menuItemFillRight;
		private System.Windows.Forms.MenuItem menuItemFillUp;
		private System.Windows.Forms.MenuItem menuItemFillLeft;
		private System.Windows.Forms.MenuItem menuItemFillRepeat;
		private System.Windows.Forms.MenuItem menuItemFillLear;
		private System.Windows.Forms.MenuItem menuItemFillGrowth;
		private System.Windows.Forms.MenuItem menuItemFillSerial;
		private System.Windows.Forms.MenuItem menuItemClearImage;
		private System.Windows.Forms.MenuItem menuItemClearFormat;
		private System.Windows.Forms.MenuItem menuItemClearAll;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemToolBar;
		private System.Windows.Forms.MenuItem menuItemBackImage;
		private System.Windows.Forms.MenuItem menuItemFixedRowCol;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemSheetLabel;
		private System.Windows.Forms.MenuItem menuItemRowLabel;
		private System.Windows.Forms.MenuItem menuItemColLabel;
		private System.Windows.Forms.MenuItem menuItemHScroll;
		private System.Windows.Forms.MenuItem menuItemVScroll;
		private System.Windows.Forms.MenuItem menuItemFormatCell;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItemSheetSize;
		private System.Windows.Forms.MenuItem menuItemRow;
		private System.Windows.Forms.MenuItem menuItemRowInsert;
		private System.Windows.Forms.MenuItem menuItemRowDelete;
		private System.Windows.Forms.MenuItem menuItemRowAppend;
		private System.Windows.Forms.MenuItem menuItemRowHeight;
		private System.Windows.Forms.MenuItem menuItemRowHidden;
		private System.Windows.Forms.MenuItem menuItemRowUnHidden;
		private System.Windows.Forms.MenuItem menuItemColInsert;
		private System.Windows.Forms.MenuItem menuItemColDelete;
		private System.Windows.Forms.MenuItem menuItemColAppend;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItemColWidth;
		private System.Windows.Forms.MenuItem menuItemColHidden;
		private System.Windows.Forms.MenuItem menuItemColUnHidden;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItemNote;
		private System.Windows.Forms.MenuItem menuItemTip;
		private System.Windows.Forms.MenuItem menuItemFormatLine;
		private System.Windows.Forms.MenuItem menuItemInsertImage;
		private System.Windows.Forms.MenuItem menuItemDeleteImage;
		private System.Windows.Forms.MenuItem menuItem24;
		private System.Windows.Forms.MenuItem menuItem29;
		private System.Windows.Forms.MenuItem menuItem32;
		private System.Windows.Forms.MenuItem menuItemMerge;
		private System.Windows.Forms.MenuItem menuItemUnMerge;
		private System.Windows.Forms.MenuItem menuItemCompage;
		private System.Windows.Forms.MenuItem menuItemCompageAddCol;
		private System.Windows.Forms.MenuItem menuItemCompageDeleteCol;
		private System.Windows.Forms.MenuItem menuItemCompageAddRow;
		private System.Windows.Forms.MenuItem menuItemCompageDeleteRow;
		private System.Windows.Forms.MenuItem menuItemCompageDeleteAll;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem menuItemFormula;
		private System.Windows.Forms.MenuItem menuItemFormulaShow;
		private System.Windows.Forms.MenuItem menuItemFormulaColor;
		private System.Windows.Forms.MenuItem menuItemFormulaCalculateAll;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem26;
		private System.Windows.Forms.MenuItem menuItemFormat;
		private System.Windows.Forms.MenuItem menuItemSheet;
		private System.Windows.Forms.MenuItem menuItemSheetSet;
		private System.Windows.Forms.MenuItem menuItemSheetProtect;
		private System.Windows.Forms.MenuItem menuItemSheetInsert;
		private System.Windows.Forms.MenuItem menuItemSheetDelete;
		private System.Windows.Forms.MenuItem menuItemSheetAppend;
		private System.Windows.Forms.MenuItem menuItemStyleSheetSort;
		private System.Windows.Forms.MenuItem menuItemValueSheetSort;
		private System.Windows.Forms.MenuItem menuItemData;
		private System.Windows.Forms.MenuItem menuItemDataExchange;
		private System.Windows.Forms.MenuItem menuItemDataBalance;
		private System.Windows.Forms.MenuItem menuItemDataRangeSort;
		private System.Windows.Forms.MenuItem menuItemDataRangeClassSum;
		private System.Windows.Forms.MenuItem menuItemDataRangeQuery;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemTool;
		private System.Windows.Forms.MenuItem menuItemWzdBigFont;
		private System.Windows.Forms.MenuItem menuItemWzdLabel;
		private System.Windows.Forms.MenuItem menuItemWzdBarCode;
		private System.Windows.Forms.MenuItem menuItemWzdChart;
		private System.Windows.Forms.MenuItem menuItemCol;
		private System.Windows.Forms.MenuItem menuItem27;
		private System.Windows.Forms.MenuItem menuItemSimpleRangeClassSum;
		private System.Windows.Forms.MenuItem menuItemSheetRangeClassSum;
		private System.Windows.Forms.MenuItem menuItemSheetRange3DView;
		private System.Windows.Forms.MenuItem menuItemSheetRange3DQuery;
		private System.Windows.Forms.MenuItem menuItemDefineVar;
		/// <summary>
		/// Assigned as this form's Menu in InitializeComponent. It is protected, while the other
		/// menu fields are private.
		/// </summary>
		protected System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItemCasCade;
		private System.Windows.Forms.MenuItem menuItemHorizontal;
		private System.Windows.Forms.MenuItem menuItemVertical;
		private System.Windows.Forms.MenuItem menuItemStatusBar;
		private System.Windows.Forms.MenuItem menuItemWindow;
		private System.Windows.Forms.MenuItem menuItemClearText;
		private System.Windows.Forms.MenuItem menuItemClearFormula;
		private System.Windows.Forms.MenuItem menuItemRowBestHeight;
		private System.Windows.Forms.MenuItem menuItemColBestWidth;
		private System.Windows.Forms.MenuItem menuItemSpecialFont;
		private System.Windows.Forms.MenuItem menuItemSheetRangeQuery;

		private System.ComponentModel.Container components = null;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItemOpen;
    private System.Windows.Forms.MenuItem menuItem15;
		/// <summary>
		/// Name/Value rows substituted into custom function calls. Null until a conditions file
		/// with at least one row has been loaded.
		/// </summary>
		private System.Data.DataTable dtQuery = null;
		/// <summary>
		/// The report control that holds every sheet of this window. Most calls pass GetCurSheet()
		/// explicitly, but several, such as GetColBestWidth, GetRowBestHeight, IsRowPageBreak,
		/// SetRowHidden, Clear and Fill, take no sheet argument and work from the control's own
		/// current state.
		/// </summary>
		public AxCELL50Lib.AxCell Cell1;

		private System.Windows.Forms.MenuItem menuItem18;
		/// <summary>
		/// Date sent with every custom function evaluation. Empty means it is not yet chosen.
		/// </summary>
		private string sLoginDate = "";

		/// <summary>
		/// Set true only when the query dialog in ComphxxdFormula returns OK, and reset to false
		/// every time that dialog is shown. Cell1_CalcFunc substitutes query conditions only while
		/// this flag is true.
		/// </summary>
		private bool IsLoadQuery = false;
		public hbChild()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(hbChild));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItemSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItemSaveSheet = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItemImport = new System.Windows.Forms.MenuItem();
			this.menuItemImportExcel = new System.Windows.Forms.MenuItem();
			this.menuItemExport = new System.Windows.Forms.MenuItem();
			this.menuItemExportText = new System.Windows.Forms.MenuItem();
			this.menuItemExportCSV = new System.Windows.Forms.MenuItem();
			this.menuItemExportHTML = new System.Windows.Forms.MenuItem();
			this.menuItemExportExcel = new System.Windows.Forms.MenuItem();
			this.menuItemExportPDF = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.menuItemPageSetup = new System.Windows.Forms.MenuItem();
			this.menuItemPrintPreview = new System.Windows.Forms.MenuItem();
			this.menuItemPrint = new System.Windows.Forms.MenuItem();
			this.menuItem25 = new System.Windows.Forms.MenuItem();
			this.menuItemQuit = new System.Windows.Forms.MenuItem();
			this.menuItemEdit = new System.Windows.Forms.MenuItem();
			this.menuItemUndo = new System.Windows.Forms.MenuItem();
			this.menuItemRedo = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemCut = new System.Windows.Forms.MenuItem();
			this.menuItemCopy = new System.Windows.Forms.MenuItem();
			this.menuItemPaste = new System.Windows.Forms.MenuItem();
			this.menuItemSelectPaste = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItemFind = new System.Windows.Forms.MenuItem();
			this.menuItemReplace = new System.Windows.Forms.MenuItem();
			this.menuItemLocate = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItemSelectAll = new System.Windows.Forms.MenuItem();
			this.menuItemClear = new System.Windows.Forms.MenuItem();
			this.menuItemClearText = new System.Windows.Forms.MenuItem();
			this.menuItemClearImage = new System.Windows.Forms.MenuItem();
			this.menuItemClearFormula = new System.Windows.Forms.MenuItem();
			this.menuItemClearFormat = new System.Windows.Forms.MenuItem();
			this.menuItemClearAll = new System.Windows.Forms.MenuItem();
			this.menuItemFill = new System.Windows.Forms.MenuItem();
			this.menuItemFillDown = new System.Windows.Forms.MenuItem();
			this.menuItemFillRight = new System.Windows.Forms.MenuItem();
			this.menuItemFillUp = new System.Windows.Forms.MenuItem();
			this.menuItemFillLeft = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.menuItemFillRepeat = new System.Windows.Forms.MenuItem();
			this.menuItemFillLear = new System.Windows.Forms.MenuItem();
			this.menuItemFillGrowth = new System.Windows.Forms.MenuItem();
			this.menuItemFillSerial = new System.Windows.Forms.MenuItem();
			this.menuItemFillBetweenSheet = new System.Windows.Forms.MenuItem();
			this.menuItemSpecialFont = new System.Windows.Forms.MenuItem();
			this.menuItemHyperLink = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemToolBar = new System.Windows.Forms.MenuItem();
			this.menuItemBackImage = new System.Windows.Forms.MenuItem();
			this.menuItemFixedRowCol = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemStatusBar = new System.Windows.Forms.MenuItem();
			this.menuItemSheetLabel = new System.Windows.Forms.MenuItem();
			this.menuItemRowLabel = new System.Windows.Forms.MenuItem();
			this.menuItemColLabel = new System.Windows.Forms.MenuItem();
			this.menuItemHScroll = new System.Windows.Forms.MenuItem();
			this.menuItemVScroll = new System.Windows.Forms.MenuItem();
			this.menuItemFormat = new System.Windows.Forms.MenuItem();
			this.menuItemFormatCell = new System.Windows.Forms.MenuItem();
			this.menuItemSheetSize = new System.Windows.Forms.MenuItem();
			this.menuItemRow = new System.Windows.Forms.MenuItem();
			this.menuItemRowInsert = new System.Windows.Forms.MenuItem();
			this.menuItemRowDelete = new System.Windows.Forms.MenuItem();
			this.menuItemRowAppend = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.menuItemRowHeight = new System.Windows.Forms.MenuItem();
			this.menuItemRowBestHeight = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItemRowHidden = new System.Windows.Forms.MenuItem();
			this.menuItemRowUnHidden = new System.Windows.Forms.MenuItem();
			this.menuItemCol = new System.Windows.Forms.MenuItem();
			this.menuItemColInsert = new System.Windows.Forms.MenuItem();
			this.menuItemColDelete = new System.Windows.Forms.MenuItem();
			this.menuItemColAppend = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemColWidth = new System.Windows.Forms.MenuItem();
			this.menuItemColBestWidth = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItemColHidden = new System.Windows.Forms.MenuItem();
			this.menuItemColUnHidden = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItemNote = new System.Windows.Forms.MenuItem();
			this.menuItemTip = new System.Windows.Forms.MenuItem();
			this.menuItemFormatLine = new System.Windows.Forms.MenuItem();
			this.menuItemInsertImage = new System.Windows.Forms.MenuItem();
			this.menuItemDeleteImage = new System.Windows.Forms.MenuItem();
			this.menuItemMerge = new System.Windows.Forms.MenuItem();
			this.menuItemUnMerge = new System.Windows.Forms.MenuItem();
			this.menuItem24 = new System.Windows.Forms.MenuItem();
			this.menuItemCompage = new System.Windows.Forms.MenuItem();
			this.menuItemCompageAddCol = new System.Windows.Forms.MenuItem();
			this.menuItemCompageDeleteCol = new System.Windows.Forms.MenuItem();
			this.menuItem29 = new System.Windows.Forms.MenuItem();
			this.menuItemCompageAddRow = new System.Windows.Forms.MenuItem();
			this.menuItemCompageDeleteRow = new System.Windows.Forms.MenuItem();
			this.menuItem32 = new System.Windows.Forms.MenuItem();
			this.menuItemCompageDeleteAll = new System.Windows.Forms.MenuItem();
			this.menuItemFormula = new System.Windows.Forms.MenuItem();
			this.menuItemFormulaCalculateAll = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.menuItemFormulaShow = new System.Windows.Forms.MenuItem();
			this.menuItemFormulaColor = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItemSheet = new System.Windows.Forms.MenuItem();
			this.menuItemSheetSet = new System.Windows.Forms.MenuItem();
			this.menuItemSheetProtect = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItemSheetInsert = new System.Windows.Forms.MenuItem();
			this.menuItemSheetDelete = new System.Windows.Forms.MenuItem();
			this.menuItemSheetAppend = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.menuItemStyleSheetSort = new System.Windows.Forms.MenuItem();
			this.menuItemValueSheetSort = new System.Windows.Forms.MenuItem();
			this.menuItemData = new System.Windows.Forms.MenuItem();
			this.menuItemDataExchange = new System.Windows.Forms.MenuItem();
			this.menuItemDataBalance = new System.Windows.Forms.MenuItem();
			this.menuItemDataRangeSort = new System.Windows.Forms.MenuItem();
			this.menuItemDataRangeClassSum = new System.Windows.Forms.MenuItem();
			this.menuItemDataRangeQuery = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemSimpleRangeClassSum = new System.Windows.Forms.MenuItem();
			this.menuItemSheetRangeClassSum = new System.Windows.Forms.MenuItem();
			this.menuItemSheetRange3DView = new System.Windows.Forms.MenuItem();
			this.menuItemSheetRange3DQuery = new System.Windows.Forms.MenuItem();
			this.menuItemSheetRangeQuery = new System.Windows.Forms.MenuItem();
			this.menuItem27 = new System.Windows.Forms.MenuItem();
			this.menuItemDefineVar = new System.Windows.Forms.MenuItem();
			this.menuItemTool = new System.Windows.Forms.MenuItem();
			this.menuItemWzdBigFont = new System.Windows.Forms.MenuItem();
			this.menuItemWzdLabel = new System.Windows.Forms.MenuItem();
			this.menuItemWzdBarCode = new System.Windows.Forms.MenuItem();
			this.menuItemWzdChart = new System.Windows.Forms.MenuItem();
			this.menuItemWindow = new System.Windows.Forms.MenuItem();
			this.menuItemCasCade = new System.Windows.Forms.MenuItem();
			this.menuItemHorizontal = new System.Windows.Forms.MenuItem();
			this.menuItemVertical = new System.Windows.Forms.MenuItem();
			this.Cell1 = new AxCELL50Lib.AxCell();
			((System.ComponentModel.ISupportInitialize)(this.Cell1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.menuItemFile,
																					this.menuItemEdit,
																					this.menuItemView,
																					this.menuItemFormat,
																					this.menuItemFormula,
																					this.menuItemSheet,
																					this.menuItemData,
																					this.menuItemTool,
																					this.menuItemWindow});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemOpen,
																						 this.menuItemClose,
																						 this.menuItem5,
																						 this.menuItemSave,
																						 this.menuItemSaveAs,
																						 this.menuItemSaveSheet,
																						 this.menuItem9,
																						 this.menuItemImport,
																						 this.menuItemExport,
																						 this.menuItem16,
																						 this.menuItemPageSetup,
																						 this.menuItemPrintPreview,
																						 this.menuItemPrint,
																						 this.menuItem25,
																						 this.menuItemQuit});
			this.menuItemFile.Text = "文件(&F)";
			// 
			// menuItemOpen
			// 
			this.menuItemOpen.Index = 0;
			this.menuItemOpen.Text = "打开(&O)";
			this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			// 
			// menuItemClose
			// 
			this.menuItemClose.Index = 1;
			this.menuItemClose.Text = "关闭(&C)";
			this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// menuItemSave
			// 
			this.menuItemSave.Index = 3;
			this.menuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemSave.Text = "保存(&S)";
			this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
			// 
			// menuItemSaveAs
			// 
			this.menuItemSaveAs.Index = 4;
			this.menuItemSaveAs.Text = "另存为(&A)...";
			this.menuItemSaveAs.Click += new System.EventHandler(this.menuItemSaveAs_Click);
			// 
			// menuItemSaveSheet
			// 
			this.menuItemSaveSheet.Index = 5;
			this.menuItemSaveSheet.Text = "表页另存为(&H)...";
			this.menuItemSaveSheet.Click += new System.EventHandler(this.menuItemSaveSheet_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 6;
			this.menuItem9.Text = "-";
			// 
			// menuItemImport
			// 
			this.menuItemImport.Index = 7;
			this.menuItemImport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItemImportExcel});
			this.menuItemImport.Text = "读入文件(&I)";
			// 
			// menuItemImportExcel
			// 
			this.menuItemImportExcel.Index = 0;
			this.menuItemImportExcel.Text = "读入Excel文件(&E)...";
			this.menuItemImportExcel.Click += new System.EventHandler(this.menuItemImportExcel_Click);
			// 
			// menuItemExport
			// 
			this.menuItemExport.Index = 8;
			this.menuItemExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItemExportText,
																						   this.menuItemExportCSV,
																						   this.menuItemExportHTML,
																						   this.menuItemExportExcel,
																						   this.menuItemExportPDF});
			this.menuItemExport.Text = "输出文件(&E)";
			// 
			// menuItemExportText
			// 
			this.menuItemExportText.Index = 0;
			this.menuItemExportText.Text = "输出纯文本文件(&T)...";
			this.menuItemExportText.Click += new System.EventHandler(this.menuItemExportText_Click);
			// 
			// menuItemExportCSV
			// 
			this.menuItemExportCSV.Index = 1;
			this.menuItemExportCSV.Text = "CSV文件(&C)...";
			this.menuItemExportCSV.Click += new System.EventHandler(this.menuItemExportCSV_Click);
			// 
			// menuItemExportHTML
			// 
			this.menuItemExportHTML.Index = 2;
			this.menuItemExportHTML.Text = "输出HTML文件(&H)...";
			this.menuItemExportHTML.Click += new System.EventHandler(this.menuItemExportHTML_Click);
			// 
			// menuItemExportExcel
			// 
			this.menuItemExportExcel.Index = 3;
			this.menuItemExportExcel.Text = "输出Excel文件(&E)...";
			this.menuItemExportExcel.Click += new System.EventHandler(this.menuItemExportExcel_Click);
			// 
			// menuItemExportPDF
			// 
			this.menuItemExportPDF.Index = 4;
			this.menuItemExportPDF.Text = "PDF文件(&P)...";
			this.menuItemExportPDF.Click += new System.EventHandler(this.menuItemExportPDF_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 9;
			this.menuItem16.Text = "-";
			// 
			// menuItemPageSetup
			// 
			this.menuItemPageSetup.Index = 10;
			this.menuItemPageSetup.Text = "页面设置(&G)...";
			this.menuItemPageSetup.Click += new System.EventHandler(this.menuItemPageSetup_Click);
			// 
			// menuItemPrintPreview
			// 
			this.menuItemPrintPreview.Index = 11;
			this.menuItemPrintPreview.Text = "打印预览(&V)...";
			this.menuItemPrintPreview.Click += new System.EventHandler(this.menuItemPrintPreview_Click);
			// 
			// menuItemPrint
			// 
			this.menuItemPrint.Index = 12;
			this.menuItemPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuItemPrint.Text = "打印(&P)...";
			this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
			// 
			// menuItem25
			// 
			this.menuItem25.Index = 13;
			this.menuItem25.Text = "-";
			// 
			// menuItemQuit
			// 
			this.menuItemQuit.Index = 14;
			this.menuItemQuit.Text = "退出(&X)";
			this.menuItemQuit.Click += new System.EventHandler(this.menuItemQuit_Click);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Index = 1;
			this.menuItemEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemUndo,
																						 this.menuItemRedo,
																						 this.menuItem4,
																						 this.menuItemCut,
																						 this.menuItemCopy,
																						 this.menuItemPaste,
																						 this.menuItemSelectPaste,
																						 this.menuItem7,
																						 this.menuItemFind,
																						 this.menuItemReplace,
																						 this.menuItemLocate,
																						 this.menuItem12,
																						 this.menuItemSelectAll,
																						 this.menuItemClear,
																						 this.menuItemFill,
																						 this.menuItemFillBetweenSheet,
																						 this.menuItemSpecialFont,
																						 this.menuItemHyperLink});
			this.menuItemEdit.Text = "编辑(&E)";
			// 
			// menuItemUndo
			// 
			this.menuItemUndo.Index = 0;
			this.menuItemUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.menuItemUndo.Text = "撤销(&U)";
			this.menuItemUndo.Click += new System.EventHandler(this.menuItemUndo_Click);
			// 
			// menuItemRedo
			// 
			this.menuItemRedo.Index = 1;
			this.menuItemRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.menuItemRedo.Text = "重做(&R)";
			this.menuItemRedo.Click += new System.EventHandler(this.menuItemRedo_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "-";
			// 
			// menuItemCut
			// 
			this.menuItemCut.Index = 3;
			this.menuItemCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.menuItemCut.Text = "剪切(&T)";
			this.menuItemCut.Click += new System.EventHandler(this.menuItemCut_Click);
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Index = 4;
			this.menuItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuItemCopy.Text = "复制(&C)";
			this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
			// 
			// menuItemPaste
			// 
			this.menuItemPaste.Index = 5;
			this.menuItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.menuItemPaste.Text = "粘贴(&P)";
			this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
			// 
			// menuItemSelectPaste
			// 
			this.menuItemSelectPaste.Index = 6;
			this.menuItemSelectPaste.Text = "选择性粘贴(&S)...";
			this.menuItemSelectPaste.Click += new System.EventHandler(this.menuItemSelectPaste_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 7;
			this.menuItem7.Text = "-";
			// 
			// menuItemFind
			// 
			this.menuItemFind.Index = 8;
			this.menuItemFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.menuItemFind.Text = "查找(&F)...";
			this.menuItemFind.Click += new System.EventHandler(this.menuItemFind_Click);
			// 
			// menuItemReplace
			// 
			this.menuItemReplace.Index = 9;
			this.menuItemReplace.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.menuItemReplace.Text = "替换(&H)...";
			this.menuItemReplace.Click += new System.EventHandler(this.menuItemReplace_Click);
			// 
			// menuItemLocate
			// 
			this.menuItemLocate.Index = 10;
			this.menuItemLocate.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.menuItemLocate.Text = "定位(&G)...";
			this.menuItemLocate.Click += new System.EventHandler(this.menuItemLocate_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 11;
			this.menuItem12.Text = "-";
			// 
			// menuItemSelectAll
			// 
			this.menuItemSelectAll.Index = 12;
			this.menuItemSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.menuItemSelectAll.Text = "全选(&A)";
			this.menuItemSelectAll.Click += new System.EventHandler(this.menuItemSelectAll_Click);
			// 
			// menuItemClear
			// 
			this.menuItemClear.Index = 13;
			this.menuItemClear.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemClearText,
																						  this.menuItemClearImage,
																						  this.menuItemClearFormula,
																						  this.menuItemClearFormat,
																						  this.menuItemClearAll});
			this.menuItemClear.Text = "清除(R)";
			// 
			// menuItemClearText
			// 
			this.menuItemClearText.Index = 0;
			this.menuItemClearText.Text = "清除文字(&T)";
			this.menuItemClearText.Click += new System.EventHandler(this.menuItemClearText_Click);
			// 
			// menuItemClearImage
			// 
			this.menuItemClearImage.Index = 1;
			this.menuItemClearImage.Text = "清除图像(&G)";
			this.menuItemClearImage.Click += new System.EventHandler(this.menuItemClearImage_Click);
			// 
			// menuItemClearFormula
			// 
			this.menuItemClearFormula.Index = 2;
			this.menuItemClearFormula.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.menuItemClearFormula.Text = "清除公式(&L)";
			this.menuItemClearFormula.Click += new System.EventHandler(this.menuItemClearFormula_Click);
			// 
			// menuItemClearFormat
			// 
			this.menuItemClearFormat.Index = 3;
			this.menuItemClearFormat.Text = "清除格式(&F)";
			this.menuItemClearFormat.Click += new System.EventHandler(this.menuItemClearFormat_Click);
			// 
			// menuItemClearAll
			// 
			this.menuItemClearAll.Index = 4;
			this.menuItemClearAll.Text = "清除全部(&A)";
			this.menuItemClearAll.Click += new System.EventHandler(this.menuItemClearAll_Click);
			// 
			// menuItemFill
			// 
			this.menuItemFill.Index = 14;
			this.menuItemFill.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemFillDown,
																						 this.menuItemFillRight,
																						 this.menuItemFillUp,
																						 this.menuItemFillLeft,
																						 this.menuItem23,
																						 this.menuItemFillRepeat,
																						 this.menuItemFillLear,
																						 this.menuItemFillGrowth,
																						 this.menuItemFillSerial});
			this.menuItemFill.Text = "填充(&F)";
			// 
			// menuItemFillDown
			// 
			this.menuItemFillDown.Index = 0;
			this.menuItemFillDown.Text = "向下填充(&D)";
			this.menuItemFillDown.Click += new System.EventHandler(this.menuItemFillDown_Click);
			// 
			// menuItemFillRight
			// 
			this.menuItemFillRight.Index = 1;
			this.menuItemFillRight.Text = "向右填充(&R)";
			this.menuItemFillRight.Click += new System.EventHandler(this.menuItemFillRight_Click);
			// 
			// menuItemFillUp
			// 
			this.menuItemFillUp.Index = 2;
			this.menuItemFillUp.Text = "向上填充(&U)";
			this.menuItemFillUp.Click += new System.EventHandler(this.menuItemFillUp_Click);
			// 
			// menuItemFillLeft
			// 
			this.menuItemFillLeft.Index = 3;
			this.menuItemFillLeft.Text = "向左填充(&L)";
			this.menuItemFillLeft.Click += new System.EventHandler(this.menuItemFillLeft_Click);
			// 
			// menuItem23
			// 
			this.menuItem23.Index = 4;
			this.menuItem23.Text = "-";
			// 
			// menuItemFillRepeat
			// 
			this.menuItemFillRepeat.Index = 5;
			this.menuItemFillRepeat.Text = "重复填充(&P)";
			this.menuItemFillRepeat.Click += new System.EventHandler(this.menuItemFillRepeat_Click);
			// 
			// menuItemFillLear
			// 
			this.menuItemFillLear.Index = 6;
			this.menuItemFillLear.Text = "等差填充(&A)";
			this.menuItemFillLear.Click += new System.EventHandler(this.menuItemFillLear_Click);
			// 
			// menuItemFillGrowth
			// 
			this.menuItemFillGrowth.Index = 7;
			this.menuItemFillGrowth.Text = "等比填充(&G)";
			this.menuItemFillGrowth.Click += new System.EventHandler(this.menuItemFillGrowth_Click);
			// 
			// menuItemFillSerial
			// 
			this.menuItemFillSerial.Index = 8;
			this.menuItemFillSerial.Text = "序列填充(&S)";
			this.menuItemFillSerial.Click += new System.EventHandler(this.menuItemFillSerial_Click);
			// 
			// menuItemFillBetweenSheet
			// 
			this.menuItemFillBetweenSheet.Index = 15;
			this.menuItemFillBetweenSheet.Text = "垂直填充(&W)";
			this.menuItemFillBetweenSheet.Click += new System.EventHandler(this.menuItemFillBetweenSheet_Click);
			// 
			// menuItemSpecialFont
			// 
			this.menuItemSpecialFont.Index = 16;
			this.menuItemSpecialFont.Text = "插入特殊字符(&Y)...";
			this.menuItemSpecialFont.Click += new System.EventHandler(this.menuItemSpecialFont_Click);
			// 
			// menuItemHyperLink
			// 
			this.menuItemHyperLink.Index = 17;
			this.menuItemHyperLink.Shortcut = System.Windows.Forms.Shortcut.CtrlK;
			this.menuItemHyperLink.Text = "超级链接(&H)";
			this.menuItemHyperLink.Click += new System.EventHandler(this.menuItemHyperLink_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 2;
			this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemToolBar,
																						 this.menuItemBackImage,
																						 this.menuItemFixedRowCol,
																						 this.menuItem1,
																						 this.menuItemStatusBar,
																						 this.menuItemSheetLabel,
																						 this.menuItemRowLabel,
																						 this.menuItemColLabel,
																						 this.menuItemHScroll,
																						 this.menuItemVScroll});
			this.menuItemView.Text = "视图(&V)";
			// 
			// menuItemToolBar
			// 
			this.menuItemToolBar.Index = 0;
			this.menuItemToolBar.Text = "工具栏...(&T)";
			this.menuItemToolBar.Click += new System.EventHandler(this.menuItemToolBar_Click);
			// 
			// menuItemBackImage
			// 
			this.menuItemBackImage.Index = 1;
			this.menuItemBackImage.Text = "表格背景图片(&B)...";
			this.menuItemBackImage.Click += new System.EventHandler(this.menuItemBackImage_Click);
			// 
			// menuItemFixedRowCol
			// 
			this.menuItemFixedRowCol.Index = 2;
			this.menuItemFixedRowCol.Text = "不滚动行列(&F)";
			this.menuItemFixedRowCol.Click += new System.EventHandler(this.menuItemFixedRowCol_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// menuItemStatusBar
			// 
			this.menuItemStatusBar.Index = 4;
			this.menuItemStatusBar.Text = "状态栏(&S)";
			this.menuItemStatusBar.Click += new System.EventHandler(this.menuItemStatusBar_Click);
			// 
			// menuItemSheetLabel
			// 
			this.menuItemSheetLabel.Index = 5;
			this.menuItemSheetLabel.Text = "页签(&S)";
			this.menuItemSheetLabel.Click += new System.EventHandler(this.menuItemSheetLabel_Click);
			// 
			// menuItemRowLabel
			// 
			this.menuItemRowLabel.Index = 6;
			this.menuItemRowLabel.Text = "行标(&R)";
			this.menuItemRowLabel.Click += new System.EventHandler(this.menuItemRowLabel_Click);
			// 
			// menuItemColLabel
			// 
			this.menuItemColLabel.Index = 7;
			this.menuItemColLabel.Text = "列标(&C)";
			this.menuItemColLabel.Click += new System.EventHandler(this.menuItemColLabel_Click);
			// 
			// menuItemHScroll
			// 
			this.menuItemHScroll.Index = 8;
			this.menuItemHScroll.Text = "水平滚卷条(&H)";
			this.menuItemHScroll.Click += new System.EventHandler(this.menuItemHScroll_Click);
			// 
			// menuItemVScroll
			// 
			this.menuItemVScroll.Index = 9;
			this.menuItemVScroll.Text = "垂直滚卷条(&V)";
			this.menuItemVScroll.Click += new System.EventHandler(this.menuItemVScroll_Click);
			// 
			// menuItemFormat
			// 
			this.menuItemFormat.Index = 3;
			this.menuItemFormat.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItemFormatCell,
																						   this.menuItemSheetSize,
																						   this.menuItemRow,
																						   this.menuItemCol,
																						   this.menuItem8,
																						   this.menuItemNote,
																						   this.menuItemTip,
																						   this.menuItemFormatLine,
																						   this.menuItemInsertImage,
																						   this.menuItemDeleteImage,
																						   this.menuItemMerge,
																						   this.menuItemUnMerge,
																						   this.menuItem24,
																						   this.menuItemCompage});
			this.menuItemFormat.Text = "格式(&F)";
			// 
			// menuItemFormatCell
			// 
			this.menuItemFormatCell.Index = 0;
			this.menuItemFormatCell.Text = "单元格(&C)...";
			this.menuItemFormatCell.Click += new System.EventHandler(this.menuItemFormatCell_Click);
			// 
			// menuItemSheetSize
			// 
			this.menuItemSheetSize.Index = 1;
			this.menuItemSheetSize.Text = "表页尺寸(&S)...";
			// 
			// menuItemRow
			// 
			this.menuItemRow.Index = 2;
			this.menuItemRow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemRowInsert,
																						this.menuItemRowDelete,
																						this.menuItemRowAppend,
																						this.menuItem17,
																						this.menuItemRowHeight,
																						this.menuItemRowBestHeight,
																						this.menuItem13,
																						this.menuItemRowHidden,
																						this.menuItemRowUnHidden});
			this.menuItemRow.Text = "表行(&R)";
			// 
			// menuItemRowInsert
			// 
			this.menuItemRowInsert.Index = 0;
			this.menuItemRowInsert.Text = "插入表行(&I)";
			this.menuItemRowInsert.Click += new System.EventHandler(this.menuItemRowInsert_Click);
			// 
			// menuItemRowDelete
			// 
			this.menuItemRowDelete.Index = 1;
			this.menuItemRowDelete.Text = "删除表行(&D)";
			this.menuItemRowDelete.Click += new System.EventHandler(this.menuItemRowDelete_Click);
			// 
			// menuItemRowAppend
			// 
			this.menuItemRowAppend.Index = 2;
			this.menuItemRowAppend.Text = "追加表行(&A)";
			this.menuItemRowAppend.Click += new System.EventHandler(this.menuItemRowAppend_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 3;
			this.menuItem17.Text = "-";
			// 
			// menuItemRowHeight
			// 
			this.menuItemRowHeight.Index = 4;
			this.menuItemRowHeight.Text = "行高(&H)...";
			this.menuItemRowHeight.Click += new System.EventHandler(this.menuItemRowHeight_Click);
			// 
			// menuItemRowBestHeight
			// 
			this.menuItemRowBestHeight.Index = 5;
			this.menuItemRowBestHeight.Text = "最适合行高(&B)";
			this.menuItemRowBestHeight.Click += new System.EventHandler(this.menuItemRowBestHeight_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 6;
			this.menuItem13.Text = "-";
			// 
			// menuItemRowHidden
			// 
			this.menuItemRowHidden.Index = 7;
			this.menuItemRowHidden.Text = "隐藏(&N)";
			this.menuItemRowHidden.Click += new System.EventHandler(this.menuItemRowHidden_Click);
			// 
			// menuItemRowUnHidden
			// 
			this.menuItemRowUnHidden.Index = 8;
			this.menuItemRowUnHidden.Text = "取消隐藏(&U)";
			this.menuItemRowUnHidden.Click += new System.EventHandler(this.menuItemRowUnHidden_Click);
			// 
			// menuItemCol
			// 
			this.menuItemCol.Index = 3;
			this.menuItemCol.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemColInsert,
																						this.menuItemColDelete,
																						this.menuItemColAppend,
																						this.menuItem6,
																						this.menuItemColWidth,
																						this.menuItemColBestWidth,
																						this.menuItem18,
																						this.menuItemColHidden,
																						this.menuItemColUnHidden});
			this.menuItemCol.Text = "表列(&L)";
			// 
			// menuItemColInsert
			// 
			this.menuItemColInsert.Index = 0;
			this.menuItemColInsert.Text = "插入表列(&I)";
			this.menuItemColInsert.Click += new System.EventHandler(this.menuItemColInsert_Click);
			// 
			// menuItemColDelete
			// 
			this.menuItemColDelete.Index = 1;
			this.menuItemColDelete.Text = "删除表列(&D)";
			this.menuItemColDelete.Click += new System.EventHandler(this.menuItemColDelete_Click);
			// 
			// menuItemColAppend
			// 
			this.menuItemColAppend.Index = 2;
			this.menuItemColAppend.Text = "追加表列(&A)";
			this.menuItemColAppend.Click += new System.EventHandler(this.menuItemColAppend_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 3;
			this.menuItem6.Text = "-";
			// 
			// menuItemColWidth
			// 
			this.menuItemColWidth.Index = 4;
			this.menuItemColWidth.Text = "列宽(&W)...";
			this.menuItemColWidth.Click += new System.EventHandler(this.menuItemColWidth_Click);
			// 
			// menuItemColBestWidth
			// 
			this.menuItemColBestWidth.Index = 5;
			this.menuItemColBestWidth.Text = "最适合列宽(&B)";
			this.menuItemColBestWidth.Click += new System.EventHandler(this.menuItemColBestWidth_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 6;
			this.menuItem18.Text = "-";
			// 
			// menuItemColHidden
			// 
			this.menuItemColHidden.Index = 7;
			this.menuItemColHidden.Text = "隐藏(&N)";
			this.menuItemColHidden.Click += new System.EventHandler(this.menuItemColHidden_Click);
			// 
			// menuItemColUnHidden
			// 
			this.menuItemColUnHidden.Index = 8;
			this.menuItemColUnHidden.Text = "取消隐藏(&U)";
			this.menuItemColUnHidden.Click += new System.EventHandler(this.menuItemColUnHidden_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 4;
			this.menuItem8.Text = "-";
			// 
			// menuItemNote
			// 
			this.menuItemNote.Index = 5;
			this.menuItemNote.Text = "插入索引(&I)...";
			this.menuItemNote.Click += new System.EventHandler(this.menuItemNote_Click);
			// 
			// menuItemTip
			// 
			this.menuItemTip.Index = 6;
			this.menuItemTip.Text = "插入注释(&T)...";
			this.menuItemTip.Click += new System.EventHandler(this.menuItemTip_Click);
			// 
			// menuItemFormatLine
			// 
			this.menuItemFormatLine.Index = 7;
			this.menuItemFormatLine.Text = "画线/抹线(&D)...";
			this.menuItemFormatLine.Click += new System.EventHandler(this.menuItemFormatLine_Click);
			// 
			// menuItemInsertImage
			// 
			this.menuItemInsertImage.Index = 8;
			this.menuItemInsertImage.Text = "插入图片(&P)...";
			this.menuItemInsertImage.Click += new System.EventHandler(this.menuItemInsertImage_Click);
			// 
			// menuItemDeleteImage
			// 
			this.menuItemDeleteImage.Index = 9;
			this.menuItemDeleteImage.Text = "删除图片(&L)...";
			// 
			// menuItemMerge
			// 
			this.menuItemMerge.Index = 10;
			this.menuItemMerge.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.menuItemMerge.Text = "设置组合(&M)";
			this.menuItemMerge.Click += new System.EventHandler(this.menuItemMerge_Click);
			// 
			// menuItemUnMerge
			// 
			this.menuItemUnMerge.Index = 11;
			this.menuItemUnMerge.Text = "取消组合(&U)";
			this.menuItemUnMerge.Click += new System.EventHandler(this.menuItemUnMerge_Click);
			// 
			// menuItem24
			// 
			this.menuItem24.Index = 12;
			this.menuItem24.Text = "-";
			// 
			// menuItemCompage
			// 
			this.menuItemCompage.Index = 13;
			this.menuItemCompage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemCompageAddCol,
																							this.menuItemCompageDeleteCol,
																							this.menuItem29,
																							this.menuItemCompageAddRow,
																							this.menuItemCompageDeleteRow,
																							this.menuItem32,
																							this.menuItemCompageDeleteAll});
			this.menuItemCompage.Text = "分级显示(&G)";
			// 
			// menuItemCompageAddCol
			// 
			this.menuItemCompageAddCol.Index = 0;
			this.menuItemCompageAddCol.Text = "增加列分级显示(&A)";
			this.menuItemCompageAddCol.Click += new System.EventHandler(this.menuItemCompageAddCol_Click);
			// 
			// menuItemCompageDeleteCol
			// 
			this.menuItemCompageDeleteCol.Index = 1;
			this.menuItemCompageDeleteCol.Text = "删除列分级显示(&C)";
			this.menuItemCompageDeleteCol.Click += new System.EventHandler(this.menuItemCompageDeleteCol_Click);
			// 
			// menuItem29
			// 
			this.menuItem29.Index = 2;
			this.menuItem29.Text = "-";
			// 
			// menuItemCompageAddRow
			// 
			this.menuItemCompageAddRow.Index = 3;
			this.menuItemCompageAddRow.Text = "增加行分级显示(&B)";
			this.menuItemCompageAddRow.Click += new System.EventHandler(this.menuItemCompageAddRow_Click);
			// 
			// menuItemCompageDeleteRow
			// 
			this.menuItemCompageDeleteRow.Index = 4;
			this.menuItemCompageDeleteRow.Text = "删除行分级显示(&D)";
			this.menuItemCompageDeleteRow.Click += new System.EventHandler(this.menuItemCompageDeleteRow_Click);
			// 
			// menuItem32
			// 
			this.menuItem32.Index = 5;
			this.menuItem32.Text = "-";
			// 
			// menuItemCompageDeleteAll
			// 
			this.menuItemCompageDeleteAll.Index = 6;
			this.menuItemCompageDeleteAll.Text = "清除所有分级显示(&E)";
			this.menuItemCompageDeleteAll.Click += new System.EventHandler(this.menuItemCompageDeleteAll_Click);
			// 
			// menuItemFormula
			// 
			this.menuItemFormula.Index = 4;
			this.menuItemFormula.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemFormulaCalculateAll,
																							this.menuItem21,
																							this.menuItemFormulaShow,
																							this.menuItemFormulaColor,
																							this.menuItem2,
																							this.menuItem10,
																							this.menuItem11,
																							this.menuItem15});
			this.menuItemFormula.Text = "公式(&M)";
			// 
			// menuItemFormulaCalculateAll
			// 
			this.menuItemFormulaCalculateAll.Index = 0;
			this.menuItemFormulaCalculateAll.Text = "重算全表(&C)";
			this.menuItemFormulaCalculateAll.Click += new System.EventHandler(this.menuItemFormulaCalculateAll_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 1;
			this.menuItem21.Text = "-";
			this.menuItem21.Visible = false;
			// 
			// menuItemFormulaShow
			// 
			this.menuItemFormulaShow.Index = 2;
			this.menuItemFormulaShow.Text = "定义单元格显示公式(&D)...";
			this.menuItemFormulaShow.Visible = false;
			// 
			// menuItemFormulaColor
			// 
			this.menuItemFormulaColor.Index = 3;
			this.menuItemFormulaColor.Text = "定义单元格格式公式(&E)...";
			this.menuItemFormulaColor.Visible = false;
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 4;
			this.menuItem2.Text = "-";
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 5;
			this.menuItem10.Text = "批量公式录入";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 6;
			this.menuItem11.Text = "公式列表";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 7;
			this.menuItem15.Text = "取数公式计算";
			this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
			// 
			// menuItemSheet
			// 
			this.menuItemSheet.Index = 5;
			this.menuItemSheet.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemSheetSet,
																						  this.menuItemSheetProtect,
																						  this.menuItem14,
																						  this.menuItemSheetInsert,
																						  this.menuItemSheetDelete,
																						  this.menuItemSheetAppend,
																						  this.menuItem26,
																						  this.menuItemStyleSheetSort,
																						  this.menuItemValueSheetSort});
			this.menuItemSheet.Text = "表页(&S)";
			// 
			// menuItemSheetSet
			// 
			this.menuItemSheetSet.Index = 0;
			this.menuItemSheetSet.Text = "设置页签(&M)...";
			this.menuItemSheetSet.Click += new System.EventHandler(this.menuItemSheetSet_Click);
			// 
			// menuItemSheetProtect
			// 
			this.menuItemSheetProtect.Index = 1;
			this.menuItemSheetProtect.Text = "表页保护(&P)...";
			this.menuItemSheetProtect.Click += new System.EventHandler(this.menuItemSheetProtect_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 2;
			this.menuItem14.Text = "-";
			// 
			// menuItemSheetInsert
			// 
			this.menuItemSheetInsert.Index = 3;
			this.menuItemSheetInsert.Text = "插入表页(&I)...";
			this.menuItemSheetInsert.Click += new System.EventHandler(this.menuItemSheetInsert_Click);
			// 
			// menuItemSheetDelete
			// 
			this.menuItemSheetDelete.Index = 4;
			this.menuItemSheetDelete.Text = "删除表页(&D)...";
			this.menuItemSheetDelete.Click += new System.EventHandler(this.menuItemSheetDelete_Click);
			// 
			// menuItemSheetAppend
			// 
			this.menuItemSheetAppend.Index = 5;
			this.menuItemSheetAppend.Text = "追加表页(&A)...";
			this.menuItemSheetAppend.Click += new System.EventHandler(this.menuItemSheetAppend_Click);
			// 
			// menuItem26
			// 
			this.menuItem26.Index = 6;
			this.menuItem26.Text = "-";
			// 
			// menuItemStyleSheetSort
			// 
			this.menuItemStyleSheetSort.Index = 7;
			this.menuItemStyleSheetSort.Text = "格式页排序(&S)...";
			this.menuItemStyleSheetSort.Click += new System.EventHandler(this.menuItemStyleSheetSort_Click);
			// 
			// menuItemValueSheetSort
			// 
			this.menuItemValueSheetSort.Index = 8;
			this.menuItemValueSheetSort.Text = "数据页排序(&U)...";
			this.menuItemValueSheetSort.Click += new System.EventHandler(this.menuItemValueSheetSort_Click);
			// 
			// menuItemData
			// 
			this.menuItemData.Index = 6;
			this.menuItemData.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemDataExchange,
																						 this.menuItemDataBalance,
																						 this.menuItemDataRangeSort,
																						 this.menuItemDataRangeClassSum,
																						 this.menuItemDataRangeQuery,
																						 this.menuItem3,
																						 this.menuItemSimpleRangeClassSum,
																						 this.menuItemSheetRangeClassSum,
																						 this.menuItemSheetRange3DView,
																						 this.menuItemSheetRange3DQuery,
																						 this.menuItemSheetRangeQuery,
																						 this.menuItem27,
																						 this.menuItemDefineVar});
			this.menuItemData.Text = "数据(&D)";
			// 
			// menuItemDataExchange
			// 
			this.menuItemDataExchange.Index = 0;
			this.menuItemDataExchange.Text = "数据置换(&R)...";
			this.menuItemDataExchange.Click += new System.EventHandler(this.menuItemDataExchange_Click);
			// 
			// menuItemDataBalance
			// 
			this.menuItemDataBalance.Index = 1;
			this.menuItemDataBalance.Text = "舍位平衡(&B)...";
			this.menuItemDataBalance.Click += new System.EventHandler(this.menuItemDataBalance_Click);
			// 
			// menuItemDataRangeSort
			// 
			this.menuItemDataRangeSort.Index = 2;
			this.menuItemDataRangeSort.Text = "区域排序(&S)...";
			this.menuItemDataRangeSort.Click += new System.EventHandler(this.menuItemDataRangeSort_Click);
			// 
			// menuItemDataRangeClassSum
			// 
			this.menuItemDataRangeClassSum.Index = 3;
			this.menuItemDataRangeClassSum.Text = "区域分类汇总(&C)...";
			this.menuItemDataRangeClassSum.Click += new System.EventHandler(this.menuItemDataRangeClassSum_Click);
			// 
			// menuItemDataRangeQuery
			// 
			this.menuItemDataRangeQuery.Index = 4;
			this.menuItemDataRangeQuery.Text = "区域查询(&Q)...";
			this.menuItemDataRangeQuery.Click += new System.EventHandler(this.menuItemDataRangeQuery_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 5;
			this.menuItem3.Text = "-";
			// 
			// menuItemSimpleRangeClassSum
			// 
			this.menuItemSimpleRangeClassSum.Index = 6;
			this.menuItemSimpleRangeClassSum.Text = "简单区域汇总(&T)...";
			this.menuItemSimpleRangeClassSum.Click += new System.EventHandler(this.menuItemSimpleRangeClassSum_Click);
			// 
			// menuItemSheetRangeClassSum
			// 
			this.menuItemSheetRangeClassSum.Index = 7;
			this.menuItemSheetRangeClassSum.Text = "页间区域汇总(&Y)...";
			this.menuItemSheetRangeClassSum.Click += new System.EventHandler(this.menuItemSheetRangeClassSum_Click);
			// 
			// menuItemSheetRange3DView
			// 
			this.menuItemSheetRange3DView.Index = 8;
			this.menuItemSheetRange3DView.Text = "页间区域透视(&R)...";
			this.menuItemSheetRange3DView.Click += new System.EventHandler(this.menuItemSheetRange3DView_Click);
			// 
			// menuItemSheetRange3DQuery
			// 
			this.menuItemSheetRange3DQuery.Index = 9;
			this.menuItemSheetRange3DQuery.Text = "页间区域查询(&V)...";
			this.menuItemSheetRange3DQuery.Click += new System.EventHandler(this.menuItemSheetRange3DQuery_Click);
			// 
			// menuItemSheetRangeQuery
			// 
			this.menuItemSheetRangeQuery.Index = 10;
			this.menuItemSheetRangeQuery.Text = "表间区域查询(&X)...";
			this.menuItemSheetRangeQuery.Click += new System.EventHandler(this.menuItemSheetRangeQuery_Click);
			// 
			// menuItem27
			// 
			this.menuItem27.Index = 11;
			this.menuItem27.Text = "-";
			// 
			// menuItemDefineVar
			// 
			this.menuItemDefineVar.Index = 12;
			this.menuItemDefineVar.Text = "名称定义(&N)...";
			this.menuItemDefineVar.Click += new System.EventHandler(this.menuItemDefineVar_Click);
			// 
			// menuItemTool
			// 
			this.menuItemTool.Index = 7;
			this.menuItemTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemWzdBigFont,
																						 this.menuItemWzdLabel,
																						 this.menuItemWzdBarCode,
																						 this.menuItemWzdChart});
			this.menuItemTool.Text = "工具(&T)";
			// 
			// menuItemWzdBigFont
			// 
			this.menuItemWzdBigFont.Index = 0;
			this.menuItemWzdBigFont.Text = "大字体向导(&F)...";
			this.menuItemWzdBigFont.Click += new System.EventHandler(this.menuItemWzdBigFont_Click);
			// 
			// menuItemWzdLabel
			// 
			this.menuItemWzdLabel.Index = 1;
			this.menuItemWzdLabel.Text = "标签向导(&L)...";
			this.menuItemWzdLabel.Click += new System.EventHandler(this.menuItemWzdLabel_Click);
			// 
			// menuItemWzdBarCode
			// 
			this.menuItemWzdBarCode.Index = 2;
			this.menuItemWzdBarCode.Text = "条形码向导(&B)...";
			this.menuItemWzdBarCode.Click += new System.EventHandler(this.menuItemWzdBarCode_Click);
			// 
			// menuItemWzdChart
			// 
			this.menuItemWzdChart.Index = 3;
			this.menuItemWzdChart.Text = "图表向导(&C)...";
			this.menuItemWzdChart.Click += new System.EventHandler(this.menuItemWzdChart_Click);
			// 
			// menuItemWindow
			// 
			this.menuItemWindow.Index = 8;
			this.menuItemWindow.MdiList = true;
			this.menuItemWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItemCasCade,
																						   this.menuItemHorizontal,
																						   this.menuItemVertical});
			this.menuItemWindow.Text = "窗口(&W)";
			// 
			// menuItemCasCade
			// 
			this.menuItemCasCade.Index = 0;
			this.menuItemCasCade.Text = "层叠(&C)";
			this.menuItemCasCade.Click += new System.EventHandler(this.menuItemCasCade_Click);
			// 
			// menuItemHorizontal
			// 
			this.menuItemHorizontal.Index = 1;
			this.menuItemHorizontal.Text = "水平平铺(&H)";
			this.menuItemHorizontal.Click += new System.EventHandler(this.menuItemHorizontal_Click);
			// 
			// menuItemVertical
			// 
			this.menuItemVertical.Index = 2;
			this.menuItemVertical.Text = "垂直平铺(&V)";
			this.menuItemVertical.Click += new System.EventHandler(this.menuItemVertical_Click);
			// 
			// Cell1
			// 
			this.Cell1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Cell1.Enabled = true;
			this.Cell1.Location = new System.Drawing.Point(0, 0);
			this.Cell1.Name = "Cell1";
			this.Cell1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Cell1.OcxState")));
			this.Cell1.Size = new System.Drawing.Size(697, 430);
			this.Cell1.TabIndex = 0;
			this.Cell1.AllowMove += new AxCELL50Lib._DCell2000Events_AllowMoveEventHandler(this.Cell1_AllowMove);
			this.Cell1.FormulaEdit += new AxCELL50Lib._DCell2000Events_FormulaEditEventHandler(this.Cell1_FormulaEdit);
			this.Cell1.MenuStart += new AxCELL50Lib._DCell2000Events_MenuStartEventHandler(this.Cell1_MenuStart);
			this.Cell1.MouseLClick += new AxCELL50Lib._DCell2000Events_MouseLClickEventHandler(this.Cell1_MouseLClick);
			this.Cell1.SelChanged += new AxCELL50Lib._DCell2000Events_SelChangedEventHandler(this.Cell1_ChangeCell);
			this.Cell1.MenuCommand += new AxCELL50Lib._DCell2000Events_MenuCommandEventHandler(this.Cell1_MenuCommand);
			this.Cell1.CalcFunc += new AxCELL50Lib._DCell2000Events_CalcFuncEventHandler(this.Cell1_CalcFunc);
			// 
			// hbChild
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(697, 430);
			this.Controls.Add(this.Cell1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "hbChild";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "新报表";
			this.TransparencyKey = System.Drawing.Color.Transparent;
			this.Resize += new System.EventHandler(this.hbChild_Resize);
			this.Load += new System.EventHandler(this.hbChild_Load);
			this.Closed += new System.EventHandler(this.hbChild_Closed);
			((System.ComponentModel.ISupportInitialize)(this.Cell1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The window must be an MDI child of MainWindow, because ParentForm is cast without a
		/// check. Functions are defined after Login, and each opened window makes its own service
		/// call for them.
		/// </summary>
		private void hbChild_Load(object sender, System.EventArgs e)
		{
			// Turns on the control's undo history, which menuItemUndo_Click and menuItemRedo_Click
			// work through.
			Cell1.EnableUndo(1);
			// The cast throws if the parent is not a MainWindow. ParentForm is null for a form
			// with no parent, and ShowToolBar would then fail.
			MainWindow mainForm = (MainWindow)this.ParentForm;
			mainForm.ShowToolBar(true);
			mainForm.Activate();
			int iRet = Cell1.Login("LICENSE_USER", "LICENSE_SERIAL", "LICENSE_KEY");
			Cell1.LocalizeControl(2052);

			// A failed service call shows its message and returns, so the window still opens, just
			// without custom functions.
			CreateUserDefinedFunction();

			// When Tag is set it must be a ModelReport, or the cast throws. Cell1_MenuStart
			// repeats the same cast every time a cell popup is built.
			if( this.Tag != null )
			{
				ModelReport modelReport = ( ModelReport )this.Tag;
				if( modelReport.IsModel )
				{
					// A model template (Tag is a ModelReport with IsModel) allows batch formula
					// input but not full recalculation, and a data report the reverse. With no
					// Tag, both keep their designer state.
					menuItemFormulaCalculateAll.Enabled = false ;
					menuItem10.Enabled = true ;
				}
				else
				{
					menuItemFormulaCalculateAll.Enabled = true ;
					menuItem10.Enabled = false ;
				}
			}
		}

		private void hbChild_Closed(object sender, System.EventArgs e)
		{
			MainWindow mainForm = (MainWindow)this.ParentForm;
			// The shared toolbar is hidden only when this window is the first entry in the
			// parent's MdiChildren.
			if(mainForm.MdiChildren[0] == this) mainForm.ShowToolBar(false);
		}

		private void hbChild_Resize(object sender, System.EventArgs e)
		{
			// sender is always this form, because this handler is attached only to its own Resize
			// event.
			Form curForm = (Form)sender ;
			// Keeps the control the size of the client area in addition to its Fill docking.
			Cell1.Size = curForm.ClientSize;
		}

		private void menuItemFormatCell_Click(object sender, System.EventArgs e)
		{
			Cell1.CellPropertyDlg();
		}

		private void menuItemSheetRangeClassSum_Click(object sender, System.EventArgs e)
		{
			Cell1.Range3DSumDlg();
		}

		private void menuItemExportHTML_Click(object sender, System.EventArgs e)
		{
			// Nothing is written when the dialog is cancelled. DefaultExt adds .htm to a name
			// typed without an extension.
			SaveFileDialog dlg = new SaveFileDialog();	
			dlg.Filter="超文本文件 (*.htm)|*.htm|所有文件 (*.*)|*.*" ;
			dlg.DefaultExt = ".htm" ;	
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
				Cell1.ExportHtmlFile(dlg.FileName);
		}
		/// <summary>
		/// The three window-arrangement handlers act on every MDI child of the parent, not only on
		/// report windows.
		/// </summary>
		private void menuItemCasCade_Click(object sender, System.EventArgs e)
		{
			this.ParentForm.LayoutMdi(MdiLayout.Cascade) ;
		}

		private void menuItemHorizontal_Click(object sender, System.EventArgs e)
		{
			this.ParentForm.LayoutMdi(MdiLayout.TileHorizontal) ;
		}

		private void menuItemVertical_Click(object sender, System.EventArgs e)
		{
			this.ParentForm.LayoutMdi(MdiLayout.TileVertical) ;
		}
		private void menuItemStatusBar_Click(object sender, System.EventArgs e)
		{
			// The status bar belongs to the parent, so hiding it here hides it for every report
			// window. UpdateToolbarState later resets each window's check from the bar's real
			// visibility.
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			if(menuItemStatusBar.Checked)
			{
				parentForm.statusBar1.Visible = false ;
				menuItemStatusBar.Checked = false;
			}
			else
			{
				parentForm.statusBar1.Visible = true ;
				menuItemStatusBar.Checked = true ;
			}
		}

		private void menuItemQuit_Click(object sender, System.EventArgs e)
		{
			// Hands off to MainWindow.Exit without doing anything to this window first.
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			parentForm.Exit();
		}

		/// <summary>
		/// Builds the control's popup per clicked area. The section numbers select cell, row,
		/// column, sheet and sheet-list menus. Every id added here needs a matching case in
		/// Cell1_MenuCommand. Entries with empty text use ids that have no case there.
		/// </summary>
		private void Cell1_MenuStart(object sender, AxCELL50Lib._DCell2000Events_MenuStartEvent e)
		{
			// Sections other than 1, 2, 3, 5 and 6 add no entries here.
			if(e.section==1)
			{
				Cell1.AddPopMenu(1000,"剪切(&T)",0);
				Cell1.AddPopMenu(1001,"复制(&C)",0);
				Cell1.AddPopMenu(1002,"粘贴(&P)",0);
				Cell1.AddPopMenu(1003,"选择性粘贴(&S)...",0);
				Cell1.AddPopMenu(1004,"",0);
				// Read once for the note and tip captions below. Those captions test the clicked
				// cell e.col, e.row, not the control's current cell.
				int iCurSheet = Cell1.GetCurSheet();
				// With no Tag, none of formula input, note insertion or recalculation is offered.
				// A model template gets formula input, the extended formula input 8008 and note
				// editing, while a data report gets only 重算全表.
				if( this.Tag != null )
				{
					ModelReport modelReport = ( ModelReport )this.Tag ;
					if( modelReport.IsModel )
					{
						Cell1.AddPopMenu(1005,"输入公式(&I)",0);
						Cell1.AddPopMenu( 8008 , "输入取数公式" , 0 );
						Cell1.AddPopMenu(1081,"",0);
						// Ids 8009 and 1050 keep one id but change caption depending on whether
						// the cell already has a note or a tip.
						if( Cell1.GetCellNote(e.col,e.row,iCurSheet) == "" )
						Cell1.AddPopMenu(8009,"插入索引",0);
						else
						Cell1.AddPopMenu(8009,"编辑索引",0);
					}
					else
						Cell1.AddPopMenu( 8007 , "重算全表" , 0 ) ;
				}
				// Finding and listing notes are offered to every report, including data reports
				// where this popup cannot insert a note.
				Cell1.AddPopMenu(8010,"查找索引",0);
				Cell1.AddPopMenu(8011,"查看索引",0);
				if(Cell1.GetCellTip(e.col,e.row,iCurSheet)=="")
					Cell1.AddPopMenu(1050,"插入注释",0);
				else
					Cell1.AddPopMenu(1050,"编辑注释",0);
				Cell1.AddPopMenu(1006,"格式刷(&M)",0);
				Cell1.AddPopMenu(1007,"",0);
				Cell1.AddPopMenu(1008,"清除内容(&C)     Del",0);
				// Clear formula and clear all appear only for model templates, while clear content
				// (1008) is always present.
				if( this.Tag != null )
				{
					ModelReport modelReport = ( ModelReport )this.Tag ;
					if( modelReport.IsModel )
					{
						Cell1.AddPopMenu(1009,"清除公式(&L)",0);
						Cell1.AddPopMenu(1010,"清除全部(&A)",0);
					}
				}
				Cell1.AddPopMenu(1011,"",0);				
				Cell1.AddPopMenu(1012,"单元格格式(&C)...",0);
				Cell1.AddPopMenu(1013,"超级链接(&H)...",0);
			}
			else if(e.section==2)
			{
				// Row-header popup. Its clipboard ids 1014..1017 differ from the cell popup's
				// 1000..1003, but Cell1_MenuCommand routes both sets to the same handlers.
				Cell1.AddPopMenu(1014,"剪切(&T)",0);
				Cell1.AddPopMenu(1015,"复制(&C)",0);
				Cell1.AddPopMenu(1016,"粘贴(&P)",0);
				Cell1.AddPopMenu(1017,"选择性粘贴(&S)...",0);
				Cell1.AddPopMenu(1018,"",0);
				Cell1.AddPopMenu(1019,"插入表行(&I)",0);
				Cell1.AddPopMenu(1020,"删除表行(&D)",0);
				Cell1.AddPopMenu(1021,"追加表行(&A)",0);
				Cell1.AddPopMenu(1022,"",0);	
				Cell1.AddPopMenu(1023,"行高(&H)...",0);
				Cell1.AddPopMenu(1024,"最适合行高(&B)",0);
				Cell1.AddPopMenu(1025,"隐藏(&N)",0);
				Cell1.AddPopMenu(1026,"取消隐藏(&U)",0);
			}
			else if (e.section==3)
			{
				// Column-header popup using ids 1027..1039. It is laid out like the row popup and
				// routed to the column handlers.
				Cell1.AddPopMenu(1027,"剪切(&T)",0);
				Cell1.AddPopMenu(1028,"复制(&C)",0);
				Cell1.AddPopMenu(1029,"粘贴(&P)",0);
				Cell1.AddPopMenu(1030,"选择性粘贴(&S)...",0);
				Cell1.AddPopMenu(1031,"",0);
				Cell1.AddPopMenu(1032,"插入表列(&I)",0);
				Cell1.AddPopMenu(1033,"删除表列(&D)",0);
				Cell1.AddPopMenu(1034,"追加表列(&A)",0);
				Cell1.AddPopMenu(1035,"",0);		
				Cell1.AddPopMenu(1036,"列宽(&W)",0);
				Cell1.AddPopMenu(1037,"最适合列宽(&W)",0);
				Cell1.AddPopMenu(1038,"隐藏(&N)",0);
				Cell1.AddPopMenu(1039,"取消隐藏(&U)",0);			
			}
			else if(e.section==5)
			{
				// Sheet-tab popup. Id 1047 (sheet size) is handled inline in Cell1_MenuCommand
				// rather than by calling a menu handler.
				Cell1.AddPopMenu(1040,"插入表页(&I)...",0);
				Cell1.AddPopMenu(1041,"删除表页(&D)...",0);
				Cell1.AddPopMenu(1042,"追加表页(&A)...",0);
				Cell1.AddPopMenu(1043,"",0);	
				Cell1.AddPopMenu(1044,"重命名(&R)...",0);
				Cell1.AddPopMenu(1045,"表页排序(&S)...",0);
				Cell1.AddPopMenu(1046,"",0);	
				Cell1.AddPopMenu(1047,"表尺寸(&F)...",0);
				Cell1.AddPopMenu(1048,"表页另存为(&O)...",0);

				// The caption offers unlock or protect depending on the current sheet's state, but
				// both route to the same dialog through id 1049.
				if(Cell1.IsSheetProtect(Cell1.GetCurSheet())==1)
					Cell1.AddPopMenu(1049,"表页解锁(&L)...",0);
				else
					Cell1.AddPopMenu(1049,"表页保护(&L)...",0);
			}
			else if(e.section == 6 )
			{
				// Declared outside the loop so that its final value, the sheet count, is still
				// available after the loop ends.
				int i;
				for( i = 0 ; i < Cell1.GetTotalSheets() ; i++ )
				{
					// The current sheet is added with a different flag than the others. The id
					// still encodes the sheet index.
					if( i == Cell1.GetCurSheet() )
						Cell1.AddPopMenu( 1051 + i , Cell1.GetSheetLabel( i ) , 8 );
					else
						Cell1.AddPopMenu( 1051 + i , Cell1.GetSheetLabel( i ) , 0 ) ;
				}
				// Sheet entries use ids 1051 + sheet index. With 3 sheets they are 1051..1053, and
				// m_lTotalMenu becomes 1054.
				m_lTotalMenu = 1051 + i ;
			}
		}

		private void Cell1_MenuCommand(object sender, AxCELL50Lib._DCell2000Events_MenuCommandEvent e)
		{
			// Cases pass null for EventArgs, and 8007 also passes null for sender. None of the
			// called handlers reads either argument.
			switch (e.itemid)
			{ 			
				case 1000://剪切
					menuItemCut_Click(sender,null);
					break;
				case 1001://复制
					menuItemCopy_Click(sender,null);
					break;
				case 1002://粘贴
					menuItemPaste_Click(sender,null);
					break;
				case 1003://选择性粘贴
					menuItemSelectPaste_Click(sender,null);	
					break;
				case 1005://输入公式
					menuItemFormulaInput_Click(sender,null);				
					break;
				case 8008://输入公式扩展
					// Opens the external Dzbb_Formula dialog on the current cell's formula,
					// instead of the control's own wizard that 1005 opens.
					UserDefineFormulaForm();
					break;
        case 8009://插入索引
					menuItemNote_Click(sender,null);
					break;
				case 8010://查找索引
					menuItemNote1_Click(sender,null);				
					break;
				case 8011://索引列表
					menuItemNote2_Click(sender,null);				
					break;
        case 8007:
					menuItemFormulaCalculateAll_Click( null , null );
					break;
				case 1006://格式刷
					Cell1.FormatPainter();
					break;
				case 1008://清除文字
					menuItemClearText_Click(sender,null);
					break;
				case 1009://清除公式
					menuItemClearFormula_Click(sender,null);
					break;
				case 1010://清除全部
					menuItemClearAll_Click(sender,null);
					break;
				case 1012://单元格属性
					menuItemFormatCell_Click(sender,null);					
					break;
				case 1013://超级链接
					menuItemHyperLink_Click(sender,null);					
					break;
				case 1014://剪切
					menuItemCut_Click(sender,null);
					break;
				case 1015://复制
					menuItemCopy_Click(sender,null);
					break;
				case 1016://粘贴
					menuItemPaste_Click(sender,null);
					break;
				case 1017://选择性粘贴
					menuItemSelectPaste_Click(sender,null);	
					break;
				case 1019://插入表行
					menuItemRowInsert_Click(sender,null);					
					break;
				case 1020://删除表行
					menuItemRowDelete_Click(sender,null);					
					break;
				case 1021://追加表行
					menuItemRowAppend_Click(sender,null);					
					break;
				case 1023://行高
					menuItemRowHeight_Click(sender,null);					
					break;
				case 1024://最适合行高
					menuItemRowBestHeight_Click(sender,null);					
					break;
				case 1025://隐藏
					menuItemRowHidden_Click(sender,null);					
					break;
				case 1026://取消隐藏
					menuItemRowUnHidden_Click(sender,null);					
					break;
				case 1027://剪切
					menuItemCut_Click(sender,null);
					break;
				case 1028://复制
					menuItemCopy_Click(sender,null);
					break;
				case 1029://粘贴
					menuItemPaste_Click(sender,null);
					break;
				case 1030://选择性粘贴
					menuItemSelectPaste_Click(sender,null);	
					break;
				case 1032://插入表列
					menuItemColInsert_Click(sender,null);					
					break;
				case 1033://删除表列
					menuItemColDelete_Click(sender,null);					
					break;
				case 1034://追加表列
					menuItemColAppend_Click(sender,null);					
					break;
				case 1036://列宽
					menuItemColWidth_Click(sender,null);					
					break;
				case 1037://最适合列宽
					menuItemColBestWidth_Click(sender,null);					
					break;
				case 1038://隐藏
					menuItemColHidden_Click(sender,null);					
					break;
				case 1039://取消隐藏
					menuItemColUnHidden_Click(sender,null);					
					break;
				case 1040://插入表页
					menuItemSheetInsert_Click(sender,null);					
					break;
				case 1041://删除表页
					menuItemSheetDelete_Click(sender,null);					
					break;
				case 1042://追加表页
					menuItemSheetAppend_Click(sender,null);					
					break;						
				case 1044://重命名
					menuItemSheetSet_Click(sender,null);					
					break;
				case 1045://表页排序
					menuItemStyleSheetSort_Click(sender,null);					
					break;
				case 1047://表尺寸
					dialogSheetSize dlgSheetSize = new dialogSheetSize();
					// Read once, so the dialog's starting values and the later SetCols/SetRows
					// calls all refer to the same sheet.
					int iCurSheet = Cell1.GetCurSheet();
					// The dialog shows one less than the control's column and row counts, and 1775
					// adds one back. For example, GetCols 11 shows 10, and OK with 10 sets 11.
					// This matches SelectAll, which uses indexes 1..count-1.
					dlgSheetSize.numericUpDownCol.Value = Convert.ToDecimal(Cell1.GetCols(iCurSheet)-1);
					dlgSheetSize.numericUpDownRow.Value = Convert.ToDecimal(Cell1.GetRows(iCurSheet)-1);
					DialogResult resultSheetSize = dlgSheetSize.ShowDialog() ;	
					if (resultSheetSize == DialogResult.OK)
					{
						// The spinner holds whole numbers, so the text of Value parses as an int
						// before one is added back.
						Cell1.SetCols(int.Parse(dlgSheetSize.numericUpDownCol.Value.ToString())+1,iCurSheet);
						Cell1.SetRows(int.Parse(dlgSheetSize.numericUpDownRow.Value.ToString())+1,iCurSheet);
					}
					break;				
				case 1048://表页另存为
					menuItemSaveSheet_Click(sender,null);					
					break;
				case 1049://表页保护				
					menuItemSheetProtect_Click(sender,null);
					break;
				case 1050:
					menuItemTip_Click(sender,null);
					break;
				// Sheet-list ids from 1051 upward land here and are handled by the loop after the
				// switch.
				default:
					break;                            
			}

			//
			// 选择工作表
			//
			int i;
			// The loop bound is the stored id, not the sheet count, so every id from 1051 to 1050
			// + m_lTotalMenu is read as a sheet index. Fixed popup ids must stay outside that
			// range. Until a sheet-tab popup has been shown, m_lTotalMenu is 0 and nothing is
			// switched.
			for( i=0;i<m_lTotalMenu;i++ )
			{
				if( e.itemid == 1051+i)
					Cell1.SetCurSheet(i);
			}
		}

		public void menuItemCut_Click(object sender, System.EventArgs e)
		{
			// The bounds start at zero only because ref arguments must be assigned first.
			// GetSelectRange overwrites all four.
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Cut and copy act on the whole selected block, while the paste handlers use only a
			// starting cell.
			Cell1.CutRange( col1 , row1 , col2 , row2 );
		}

		public void menuItemCopy_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			Cell1.CopyRange( col1 , row1 , col2 , row2 );
		}

		public void menuItemPaste_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Pastes at the top-left of the selection twice. Type 1 and then type 2 are the values
			// the selective-paste dialog maps to formula and text. Type 0 ("all") is not used
			// here.
			Cell1.Paste(col1,row1,1,1,1);
			Cell1.Paste(col1,row1,2,1,1);
		}

		private void menuItemSelectPaste_Click(object sender, System.EventArgs e)
		{
			// The dialog starts on paste-all with the size check on. The skip-blank box keeps
			// whatever initial state dialogPaste gives it.
			dialogPaste dlgPaste = new dialogPaste();
			dlgPaste.radioButtonAll.Checked = true ;
			dlgPaste.checkBoxSameSize.Checked = true ;
			DialogResult result = dlgPaste.ShowDialog() ;
			if( result == DialogResult.OK )
			{
				// Selective paste starts at the current cell, whereas menuItemPaste_Click starts
				// at the selection's top-left corner.
				int iCurCol = Cell1.GetCurrentCol();
				int iCurRow = Cell1.GetCurrentRow();
				int iPasteType ;
				// These codes are the Paste type argument: 0 all, 1 formula, 2 text, 3 the
				// remaining option. The Paste call below expects size check before skip-blank, in that
				// order.
				if( dlgPaste.radioButtonAll.Checked )
					iPasteType = 0 ;
				else if( dlgPaste.radioButtonFormula.Checked )
					iPasteType = 1 ;
				else if( dlgPaste.radioButtonText.Checked )
					iPasteType = 2 ;
				else
					iPasteType = 3 ;

				// Both check boxes are turned into 1 or 0 because they are passed to Paste as
				// ints.
				int iTempCheckSize ;
				int iTempJumpBlank ;

				if( dlgPaste.checkBoxJumpBlank.Checked )
					iTempJumpBlank = 1 ;
				else
					iTempJumpBlank = 0 ;

				if( dlgPaste.checkBoxSameSize.Checked )
					iTempCheckSize = 1 ;
				else
					iTempCheckSize = 0 ;

				Cell1.Paste( iCurCol , iCurRow , iPasteType , iTempCheckSize , iTempJumpBlank );
			}
		}

		public void UserDefineFormulaForm(){
			// Cell and sheet are captured before the dialog opens, so SetFormula writes back to
			// the same cell that was read.
			int iCol = Cell1.GetCurrentCol();
			int iRow = Cell1.GetCurrentRow();
			int iCurSheet = Cell1.GetCurSheet();
			// Edits the current cell's formula in an external dialog. The cell and labFormula
			// change only when DialogOK is 1.
			string sFormula = Cell1.GetFormula( iCol , iRow , iCurSheet );
			ZENLEREX.Client.Dzbb.Dzbb_Formula dlgFormula = new ZENLEREX.Client.Dzbb.Dzbb_Formula();				
			dlgFormula.FormulaString = sFormula;
			dlgFormula.ShowDialog();
			if( dlgFormula.DialogOK == 1 )
			{
				Cell1.SetFormula( iCol , iRow , iCurSheet , dlgFormula.FormulaString );
				// As in the other handlers, ParentForm is cast to MainWindow, here to show the
				// accepted formula in its formula bar.
				MainWindow parentForm = (MainWindow)this.ParentForm ;
				parentForm.labFormula.Text = dlgFormula.FormulaString ;
			}
		}

		public void menuItemFormulaInput_Click(object sender, System.EventArgs e)
		{
			Cell1.FormulaWizard( Cell1.GetCurrentCol() ,Cell1.GetCurrentRow() );
		}

		private void menuItemClearText_Click(object sender, System.EventArgs e)
		{			
			// The clear handlers differ only in the one value they pass to Clear: 1 for text, 16
			// for images, 2 for formulas, 8 for formats and 32 for all. None of them passes a
			// range.
			Cell1.Clear(1);
		}

		private void menuItemClearImage_Click(object sender, System.EventArgs e)
		{			
			Cell1.Clear(16);
		}

		private void menuItemClearFormula_Click(object sender, System.EventArgs e)
		{			
			Cell1.Clear(2);
			// Cell1_FormulaEdit stores "取数公式:" plus the formula in the cell tip. Clearing formulas
			// removes that tip so it does not outlive the formula. Only the current cell's tip is
			// checked, and other tips are kept.
			if(Cell1.GetCellTip(Cell1.GetCurrentCol(),Cell1.GetCurrentRow(),Cell1.GetCurSheet()).IndexOf("取数公式") >= 0)
				Cell1.SetCellTip(Cell1.GetCurrentCol(),Cell1.GetCurrentRow(),Cell1.GetCurSheet(),"");
		}

		private void menuItemClearFormat_Click(object sender, System.EventArgs e)
		{			
			Cell1.Clear(8);
		}

		private void menuItemClearAll_Click(object sender, System.EventArgs e)
		{			
			Cell1.Clear(32);
		}

		private void menuItemHyperLink_Click(object sender, System.EventArgs e)
		{
			Cell1.HyperlinkDlg();
		}

		private void menuItemRowInsert_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// The number of rows equals the selection height. Selecting rows 3..5 inserts 3 rows
			// at row 3.
			Cell1.InsertRow( row1 , row2 - row1 + 1 , Cell1.GetCurSheet() );
		}

		private void menuItemRowDelete_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Deletes as many rows as the selection is tall, starting at its top row: selecting
			// rows 3..5 deletes 3 rows at row 3.
			Cell1.DeleteRow( row1 , row2 - row1 + 1 , Cell1.GetCurSheet() );
		}

		private void menuItemRowAppend_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			int iCurSheet = Cell1.GetCurSheet();
			// Appending inserts at the current row count, after the last row, as many rows as the
			// selection is tall.
			int iPos = Cell1.GetRows( iCurSheet );
			Cell1.InsertRow( iPos , row2 - row1 + 1 , iCurSheet );
		}

		private void menuItemColInsert_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Follows the row-insert rule using the selection's width: selecting columns 2..4
			// inserts 3 columns at column 2.
			Cell1.InsertCol( col1 , col2 - col1 + 1 , Cell1.GetCurSheet() );
		}

		private void menuItemColDelete_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Deletes col2 - col1 + 1 columns starting at col1, which is exactly the selected
			// span.
			Cell1.DeleteCol( col1 , col2 - col1 + 1 , Cell1.GetCurSheet() );
		}

		private void menuItemColAppend_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			int iCurSheet = Cell1.GetCurSheet();
			// Appending inserts at the current column count as many columns as the selection is
			// wide.
			int iPos = Cell1.GetCols( iCurSheet );
			Cell1.InsertCol( iPos , col2 - col1 + 1 , iCurSheet );
		}

		private void menuItemRowHeight_Click(object sender, System.EventArgs e)
		{
			int iRow = Cell1.GetCurrentRow();
			int iCurSheet = Cell1.GetCurSheet();
			// The constructor receives the row's height read in mode 1 first and then in mode 0.
			dialogHeight dlgSetHeight = new dialogHeight(Cell1.GetRowHeight(1,iRow,iCurSheet),Cell1.GetRowHeight(0,iRow,iCurSheet));
			// The combo index is passed as the first argument of GetRowHeight and SetRowHeight, so
			// the combo's item order must match the control's height modes. The dialog starts on
			// index 1.
			dlgSetHeight.comboBox1.SelectedIndex = 1 ;
			dlgSetHeight.textBox1.Text = Cell1.GetRowHeight(dlgSetHeight.comboBox1.SelectedIndex,iRow,iCurSheet).ToString() ;
			DialogResult result = dlgSetHeight.ShowDialog() ;
			// On OK the chosen combo index becomes the height mode. The text box must hold an
			// integer, because int.Parse throws on anything else.
			if (result == DialogResult.OK)
				Cell1.SetRowHeight(dlgSetHeight.comboBox1.SelectedIndex,int.Parse(dlgSetHeight.textBox1.Text),iRow,iCurSheet);
		}

		private void menuItemRowHidden_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Hides rows row1..row2 of the selection. SetRowHidden takes no sheet index.
			Cell1.SetRowHidden(row1,row2);
		}

		private void menuItemRowUnHidden_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			Cell1.SetRowUnhidden(row1,row2);
		}

		private void menuItemColWidth_Click(object sender, System.EventArgs e)
		{
			int iCol = Cell1.GetCurrentCol();
			int iCurSheet = Cell1.GetCurSheet();
			// Built like the row height dialog: the width in mode 1 first, then in mode 0.
			dialogWidth dlgSetWidth = new dialogWidth(Cell1.GetColWidth(1,iCol,iCurSheet), 
				Cell1.GetColWidth(0,iCol,iCurSheet));
			// The combo index is the width mode passed to SetColWidth. It starts on index 1, the
			// same mode the best-width loop uses.
			dlgSetWidth.comboBox1.SelectedIndex = 1 ;
			dlgSetWidth.textBox1.Text = Cell1.GetColWidth(dlgSetWidth.comboBox1.SelectedIndex,iCol,iCurSheet).ToString() ;
			DialogResult result = dlgSetWidth.ShowDialog() ;
			// The same parsing rule as row height applies: the text has to be an integer, and the
			// combo index is passed as the mode.
			if (result == DialogResult.OK)
				Cell1.SetColWidth(dlgSetWidth.comboBox1.SelectedIndex,int.Parse(dlgSetWidth.textBox1.Text),iCol,iCurSheet) ;
		}

		private void menuItemColBestWidth_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 , best;
			int iCurSheet = Cell1.GetCurSheet();
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			for(int col = col1 ; col <= col2 ; col++ )
			{
				// Each selected column is sized separately, and the control is repainted once
				// after the loop.
				best = Cell1.GetColBestWidth(col);
				Cell1.SetColWidth(1 ,best ,col, iCurSheet );
			}
			Cell1.Invalidate();
		}

		private void menuItemColHidden_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Hides the selected column span. As with rows, no sheet index is passed.
			Cell1.SetColHidden(col1,col2);
		}

		private void menuItemColUnHidden_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			Cell1.SetColUnhidden(col1,col2);
		}

		private void menuItemRowBestHeight_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 , best;
			int iCurSheet = Cell1.GetCurSheet();
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			for(int row = row1 ; row <= row2 ; row++ )
			{
				// Each selected row gets its own best height, and the single Invalidate after the
				// loop repaints once.
				best = Cell1.GetRowBestHeight(row) ;
				// Mode 1 matches the mode the row height dialog opens in. GetCurSheet is read
				// again on every pass.
				Cell1.SetRowHeight(1 ,best, row, Cell1.GetCurSheet() );
			}
			Cell1.Invalidate();
		}

		/// <summary>
		/// The wizard, data and query handlers from here on each open one of the control's built-in
		/// dialogs and add no logic of their own.
		/// </summary>
		private void menuItemWzdBigFont_Click(object sender, System.EventArgs e)
		{
			Cell1.WzdBigFontDlg();
		}

		private void menuItemWzdLabel_Click(object sender, System.EventArgs e)
		{
			Cell1.WzdLabelDlg();
		}

		private void menuItemWzdBarCode_Click(object sender, System.EventArgs e)
		{
			Cell1.WzdBarCodeDlg();
		}

		public void menuItemWzdChart_Click(object sender, System.EventArgs e)
		{
			Cell1.WzdChartDlg();
		}

		private void menuItemSpecialFont_Click(object sender, System.EventArgs e)
		{
			Cell1.InsertSpecialCharDlg();
		}

		private void menuItemDataExchange_Click(object sender, System.EventArgs e)
		{
			Cell1.RangeRotateDlg();
		}

		private void menuItemDataBalance_Click(object sender, System.EventArgs e)
		{
			Cell1.BlanceDlg();
		}

		public void menuItemDataRangeSort_Click(object sender, System.EventArgs e)
		{
			Cell1.RangeSortDlg();
		}

		private void menuItemDataRangeClassSum_Click(object sender, System.EventArgs e)
		{
			Cell1.RangeClassSumDlg();
		}

		private void menuItemDataRangeQuery_Click(object sender, System.EventArgs e)
		{
			Cell1.RangeQueryDlg();
		}

		private void menuItemSimpleRangeClassSum_Click(object sender, System.EventArgs e)
		{
			Cell1.Range3DEasySumDlg();
		}

		private void menuItemSheetRange3DView_Click(object sender, System.EventArgs e)
		{
			Cell1.Range3DViewDlg();
		}

		private void menuItemSheetRange3DQuery_Click(object sender, System.EventArgs e)
		{
			Cell1.Sheet3DQueryDlg();			
		}
		
		private void menuItemSheetRangeQuery_Click(object sender, System.EventArgs e)
		{
			// 表间区域查询 opens the same RangeQueryDlg that 区域查询 opens.
			Cell1.RangeQueryDlg();
		}

		private void menuItemDefineVar_Click(object sender, System.EventArgs e)
		{
			Cell1.DefineVariableDlg();
		}

		public void menuItemInsertImage_Click(object sender, System.EventArgs e)
		{
			// ReDraw repaints the sheet after the image dialog, whether or not an image was set.
			Cell1.SetCellImageDlg();
			Cell1.ReDraw();
		}

		private void menuItemImportExcel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from the import dialog is caught and replaced by a single error
				// message, and no detail of the exception is shown.
				Cell1.ImportExcelDlg();
			}
			catch
			{
				ZENLEREX.Win.Common.MessageWindow.Show("Excel文件导入出错,稍后用Excel2000以上版本保存后再试！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}
		}

		private void menuItemExportText_Click(object sender, System.EventArgs e)
		{
			Cell1.ExportTextDlg();
		}

		private void menuItemExportCSV_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();	
			dlg.Filter="CSV Files (*.csv)|*.csv|所有文件 (*.*)|*.*" ;
			dlg.DefaultExt = ".csv" ;	
			DialogResult result = dlg.ShowDialog();
			// Only the current sheet is written to the CSV file. Cancelling writes nothing.
			if(result == DialogResult.OK)
				Cell1.ExportCSVFile(dlg.FileName,Cell1.GetCurSheet());
		}

		private void menuItemExportExcel_Click(object sender, System.EventArgs e)
		{
			Cell1.ExportExcelDlg();
		}

		private void menuItemExportPDF_Click(object sender, System.EventArgs e)
		{
			int iCurSheet = Cell1.GetCurSheet();
			// The page count is read for the current sheet before the dialog, and pages 0..iPages
			// of that sheet are exported.
			int iPages = Cell1.PrintGetPages(iCurSheet);
			SaveFileDialog dlg = new SaveFileDialog();	
			dlg.Filter="Acrobat (*.pdf)|*.pdf|所有文件 (*.*)|*.*" ;
			dlg.DefaultExt = ".pdf" ;	
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
				Cell1.ExportPdfFile(dlg.FileName,iCurSheet,0,iPages);
		}

		public void menuItemPrintPreview_Click(object sender, System.EventArgs e)
		{
			// Preview and print pass the same arguments: 1 and the current sheet index.
			Cell1.PrintPreview(1,Cell1.GetCurSheet());
		}

		public void menuItemPrint_Click(object sender, System.EventArgs e)
		{
			Cell1.PrintSheet(1,Cell1.GetCurSheet());
		}

		public void menuItemPageSetup_Click(object sender, System.EventArgs e)
		{
			Cell1.PrintPageSetup( );
		}

		public void menuItemUndo_Click(object sender, System.EventArgs e)
		{
			Cell1.Undo( );
		}

		public void menuItemRedo_Click(object sender, System.EventArgs e)
		{
			Cell1.Redo( );
		}

		public void menuItemFind_Click(object sender, System.EventArgs e)
		{
			// The current cell's text seeds the find box. 定位 below opens the same dialog with the
			// same seed.
			string value = Cell1.GetCellString(Cell1.GetCurrentCol(),Cell1.GetCurrentRow(),Cell1.GetCurSheet());
			Cell1.FindDialogEx(0,value);
		}

		private void menuItemReplace_Click(object sender, System.EventArgs e)
		{
			string value = Cell1.GetCellString(Cell1.GetCurrentCol(),Cell1.GetCurrentRow(),Cell1.GetCurSheet());
			// Seeds the search text from the current cell and leaves the replacement text empty.
			Cell1.ReplaceDialog(value,"");
		}

		private void menuItemLocate_Click(object sender, System.EventArgs e)
		{
			string cellname = Cell1.GetCellString(Cell1.GetCurrentCol(),Cell1.GetCurrentRow(),Cell1.GetCurSheet());
			Cell1.FindDialogEx(0,cellname);
		}

		private void menuItemSelectAll_Click(object sender, System.EventArgs e)
		{
			int iCol,iRow;
			int iCurSheet = Cell1.GetCurSheet();
			iCol = Cell1.GetCols(iCurSheet) ;			
			iRow = Cell1.GetRows(iCurSheet) ;			
			// Selects from index 1 to count-1, so the row and column at index 0 are never part of
			// the selection.
			Cell1.SelectRange(1,1,iCol-1,iRow-1);
		}

		private void menuItemFillDown_Click(object sender, System.EventArgs e)
		{
			// Each fill handler passes a single bit: down 1, right 2, up 4, left 8, repeat 16, 等差
			// 32 and 等比 64. Only 序列填充 opens a dialog.
			Cell1.Fill(1);
		}
		
		private void menuItemFillRight_Click(object sender, System.EventArgs e)
		{
			Cell1.Fill(2);
		}
		
		private void menuItemFillUp_Click(object sender, System.EventArgs e)
		{
			Cell1.Fill(4);
		}
		
		private void menuItemFillLeft_Click(object sender, System.EventArgs e)
		{
			Cell1.Fill(8);
		}
		
		private void menuItemFillRepeat_Click(object sender, System.EventArgs e)
		{
			Cell1.Fill(16);
		}
		
		private void menuItemFillLear_Click(object sender, System.EventArgs e)
		{
			Cell1.Fill(32);
		}
		
		private void menuItemFillGrowth_Click(object sender, System.EventArgs e)
		{
			Cell1.Fill(64);
		}
		
		private void menuItemFillSerial_Click(object sender, System.EventArgs e)
		{
			Cell1.FillSerialDlg();
		}

		private void menuItemFillBetweenSheet_Click(object sender, System.EventArgs e)
		{
			Cell1.FillBetweenSheet();
		}

		private void menuItemBackImage_Click(object sender, System.EventArgs e)
		{
			Cell1.SetGridBackImageDlg();
		}

		public void menuItemFixedRowCol_Click(object sender, System.EventArgs e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			// The menu check is taken as the current freeze state. UpdateMenuState rebuilds it
			// from the control's fixed column and row ranges.
			if(menuItemFixedRowCol.Checked)
			{
				// Arguments (0,-1) remove any frozen columns and rows. The toolbar freeze button
				// is kept in step with the menu check.
				Cell1.SetFixedCol(0,-1);
				Cell1.SetFixedRow(0,-1);
				menuItemFixedRowCol.Checked = false;
				parentForm.toolBarButtonFreeze.Pushed = false ;
			}
			else
			{
				// Freezes everything above and to the left of the current cell. With the current
				// cell in column 3, row 5, columns 1..2 and rows 1..4 stay fixed.
				Cell1.SetFixedCol(1,Cell1.GetCurrentCol()-1);
				Cell1.SetFixedRow(1,Cell1.GetCurrentRow()-1);
				menuItemFixedRowCol.Checked = true;
				parentForm.toolBarButtonFreeze.Pushed = true ;
			}
		}

		private void menuItemFormulaBatchInput_Click(object sender, System.EventArgs e)
		{
			Cell1.BatchInputFormulaDlg();
		}

		private void menuItemFormulaFillSerial_Click(object sender, System.EventArgs e)
		{
			Cell1.FormulaFillSerial();
		}

		private void menuItemFormulaList_Click(object sender, System.EventArgs e)
		{
			Cell1.FormulaListDlg();
		}

		private void menuItemFormulaCalculateAll_Click(object sender, System.EventArgs e)
		{
			// The message appears after CalculateAll returns. Custom functions are evaluated on
			// the service during that call.
			Cell1.CalculateAll();
			ZENLEREX.Win.Common.MessageWindow.Show("计算完毕", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void menuItemStyleSheetSort_Click(object sender, System.EventArgs e)
		{
			Cell1.SortStyleSheetDlg();
		}

		private void menuItemValueSheetSort_Click(object sender, System.EventArgs e)
		{
			Cell1.SortValueSheetDlg();
		}

		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			// Closes the parent's active child, which is this window only when it has focus.
			parentForm.ActiveMdiChild.Close() ;	
		}

		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			// Saving is done entirely by MainWindow.Save. Nothing in this window reads Cell1
			// beforehand.
			parentForm.Save();
		}

		private void menuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			parentForm.SaveAs();
		}

		private void menuItemSaveSheet_Click(object sender, System.EventArgs e)
		{
			Cell1.SaveSheet(Cell1.GetCurSheet(),"");
		}

		private void menuItemSheetLabel_Click(object sender, System.EventArgs e)
		{
			// Each view toggle inverts its menu check and sends 0 to hide or 1 to show, for the
			// current sheet only. After a sheet switch the checks may describe the previous sheet
			// until UpdateMenuState runs.
			if(menuItemSheetLabel.Checked)
			{
				Cell1.ShowSheetLabel(0,Cell1.GetCurSheet());
				menuItemSheetLabel.Checked = false;
			}
			else
			{
				Cell1.ShowSheetLabel(1,Cell1.GetCurSheet());
				menuItemSheetLabel.Checked = true;
			}
		}

		private void menuItemRowLabel_Click(object sender, System.EventArgs e)
		{
			if(menuItemRowLabel.Checked)
			{
				Cell1.ShowSideLabel(0,Cell1.GetCurSheet());
				menuItemRowLabel.Checked = false;
			}
			else
			{
				Cell1.ShowSideLabel(1,Cell1.GetCurSheet());
				menuItemRowLabel.Checked = true;
			}
		}

		private void menuItemColLabel_Click(object sender, System.EventArgs e)
		{
			if(menuItemColLabel.Checked)
			{
				Cell1.ShowTopLabel(0,Cell1.GetCurSheet());
				menuItemColLabel.Checked = false;
			}
			else
			{
				Cell1.ShowTopLabel(1,Cell1.GetCurSheet());
				menuItemColLabel.Checked = true;
			}
		}

		private void menuItemHScroll_Click(object sender, System.EventArgs e)
		{
			if(menuItemHScroll.Checked)
			{
				Cell1.ShowHScroll(0,Cell1.GetCurSheet());
				menuItemHScroll.Checked = false;
			}
			else
			{
				Cell1.ShowHScroll(1,Cell1.GetCurSheet());
				menuItemHScroll.Checked = true;
			}
		}

		private void menuItemVScroll_Click(object sender, System.EventArgs e)
		{
			if(menuItemVScroll.Checked)
			{
				Cell1.ShowVScroll(0,Cell1.GetCurSheet());
				menuItemVScroll.Checked = false;
			}
			else
			{
				Cell1.ShowVScroll(1,Cell1.GetCurSheet());
				menuItemVScroll.Checked = true;
			}
		}

		private void menuItemMerge_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			// Merges the whole selected block into a single merged range.
			Cell1.MergeCells(col1,row1,col2,row2);
		}

		private void menuItemUnMerge_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			int newcol1 = 0 , newrow1 = 0 , newcol2 = 0 , newrow2 = 0 ;
			// Visits every selected cell and unmerges the block GetMergeRange reports for it. A
			// merged block that reaches past the selection is unmerged whole, and a block covering
			// several selected cells is visited once for each of them.
			for( int i = col1 ; i <= col2 ; i++ )
				for( int j = row1 ; j <= row2 ; j++ )
				{
					Cell1.GetMergeRange(i,j,ref newcol1,ref newrow1,ref newcol2,ref newrow2);
					Cell1.UnmergeCells(newcol1,newrow1,newcol2,newrow2);
				}
		
		}

		public void UpdateMenuState()
		{
			int col1 = 0, row1 = 0, col2 = 0, row2 = 0;
			// The fixed column and row ranges are read without a sheet argument.
			int currentSheet = Cell1.GetCurSheet();
			Cell1.GetFixedCol(ref col1, ref col2);
			Cell1.GetFixedRow(ref row1, ref row2);
			// Freezing counts as on when either the column pair or the row pair has two non-zero
			// ends. UpdateToolbarState uses the same test.
			if( (col1 != 0 && col2 != 0) || (row1 != 0 && row2 != 0) )
				menuItemFixedRowCol.Checked = true;
			else
				menuItemFixedRowCol.Checked = false;
			// The view menu checks hold no state of their own. This method rebuilds them from the
			// current sheet's settings, and the toggle handlers above rely on them being in step.
			if(Cell1.GetSheetLabelState(currentSheet)==1)
				menuItemSheetLabel.Checked = true;
			else
				menuItemSheetLabel.Checked = false;
			if(Cell1.GetTopLabelState(currentSheet)==1)
				menuItemColLabel.Checked = true;
			else
				menuItemColLabel.Checked = false;
			if(Cell1.GetSideLabelState(currentSheet)==1)
				menuItemRowLabel.Checked = true;
			else
				menuItemRowLabel.Checked = false;
			if(Cell1.GetHScrollState(currentSheet)==1)
				menuItemHScroll.Checked = true;
			else
				menuItemHScroll.Checked = false;
			if(Cell1.GetVScrollState(currentSheet)==1)
				menuItemVScroll.Checked = true;
			else
				menuItemVScroll.Checked = false;
		}

		public void UpdateToolbarState()
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;			

			// The status bar belongs to the parent and is shared by all children, so the check is
			// refreshed from its visibility.
			if(parentForm.statusBar1.Visible)
				menuItemStatusBar.Checked = true ;
			else
				menuItemStatusBar.Checked = false ;

			int col1 = 0, row1 = 0, col2 = 0, row2 = 0;
			int currentSheet = Cell1.GetCurSheet();
			Cell1.GetFixedCol(ref col1, ref col2);
			Cell1.GetFixedRow(ref row1, ref row2);
			if( (col1 != 0 && col2 != 0) || (row1 != 0 && row2 != 0) )
				parentForm.toolBarButtonFreeze.Pushed = true;
			else
				parentForm.toolBarButtonFreeze.Pushed = false;

			// Grid lines are read for the current sheet, but page breaks are read without a sheet
			// argument.
			if(Cell1.GetGridLineState(currentSheet)==1)
				parentForm.toolBarButtonGridLine.Pushed = true;
			else
				parentForm.toolBarButtonGridLine.Pushed = false;

			if(Cell1.GetPageBreakState()==1)
				parentForm.toolBarButtonShowPageBreak.Pushed = true;
			else
				parentForm.toolBarButtonShowPageBreak.Pushed = false;
			
		}

		/// <summary>
		/// Refreshes the parent's toolbar and menu captions from the current cell each time the
		/// cursor moves.
		/// </summary>
		private void Cell1_AllowMove(object sender, AxCELL50Lib._DCell2000Events_AllowMoveEvent e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;			
			// Row, column and sheet come from the control rather than from the event arguments.
			int row = Cell1.GetCurrentRow();
			int col = Cell1.GetCurrentCol();
			// Further down, control codes map to buttons. Input mode 5 pushes read-only, text
			// style 2 pushes word wrap, number type 5 pushes percent, and any separator value
			// other than 0 or 1 pushes the comma button. Zoom is shown as a percentage, so a scale
			// of 0.75 shows 75%. The font loop reads the cell's font again for every combo item,
			// so when several items are equal the last one sets Text.
			int currentSheet = Cell1.GetCurSheet();
			//　获取分页符状态刷新工具条
			if(Cell1.IsRowPageBreak(row)==1)
				parentForm.toolBarButtonHPageBreak.Pushed = true;
			else
				parentForm.toolBarButtonHPageBreak.Pushed = false;
			if(Cell1.IsColPageBreak(col)==1)
				parentForm.toolBarButtonVPageBreak.Pushed = true;
			else
				parentForm.toolBarButtonVPageBreak.Pushed = false;
			//	单元可读状态
			if(Cell1.GetCellInput(col,row,currentSheet)==5)
				parentForm.toolBarButtonReadOnly.Pushed = true;
			else
				parentForm.toolBarButtonReadOnly.Pushed = false;
			//　字体风格
			int fontstyle = Cell1.GetCellFontStyle(col,row,currentSheet);
			// Font style bits: 2 bold, 4 italic, 8 underline. Each is tested separately, so
			// several buttons can be pushed together.
			if( (fontstyle & 2)==2)
				parentForm.toolBarButtonBold.Pushed = true;
			else
				parentForm.toolBarButtonBold.Pushed = false;
			if( (fontstyle & 4)==4)
				parentForm.toolBarButtonItalic.Pushed = true;
			else		
				parentForm.toolBarButtonItalic.Pushed = false;
			if( (fontstyle & 8)==8)
				parentForm.toolBarButtonUnderLine.Pushed = true;
			else		
				parentForm.toolBarButtonUnderLine.Pushed = false;
			//	对齐方式
			int cellalign = Cell1.GetCellAlign(col,row,currentSheet);
			// An alignment of 0 is shown as 17 (1 + 16), which this code maps to left and bottom.
			if(cellalign==0)
				cellalign = 17;
			// The horizontal bits (1, 2, 4) and vertical bits (8, 16, 32) are tested in order. If
			// two bits of the same group are set, the later test decides the pushed button.
			if((cellalign & 1)==1)
			{
				parentForm.toolBarButtonAlignLeft.Pushed = true;
				parentForm.toolBarButtonAlignRight.Pushed = false;
				parentForm.toolBarButtonAlignCenter.Pushed = false;
			}
			if((cellalign & 2)==2)
			{
				parentForm.toolBarButtonAlignLeft.Pushed = false;
				parentForm.toolBarButtonAlignRight.Pushed = true;
				parentForm.toolBarButtonAlignCenter.Pushed = false;
			}
			if((cellalign & 4)==4)
			{
				parentForm.toolBarButtonAlignLeft.Pushed = false;
				parentForm.toolBarButtonAlignRight.Pushed = false;
				parentForm.toolBarButtonAlignCenter.Pushed = true;
			}
			if((cellalign & 8)==8)
			{
				parentForm.toolBarButtonAlignTop.Pushed = true;
				parentForm.toolBarButtonAlignBottom.Pushed = false;
				parentForm.toolBarButtonAlignMiddle.Pushed = false;
			}
			if((cellalign & 16)==16)
			{
				parentForm.toolBarButtonAlignTop.Pushed = false;
				parentForm.toolBarButtonAlignBottom.Pushed = true;
				parentForm.toolBarButtonAlignMiddle.Pushed = false;
			}
			if((cellalign & 32)==32)
			{
				parentForm.toolBarButtonAlignTop.Pushed = false;
				parentForm.toolBarButtonAlignBottom.Pushed = false;
				parentForm.toolBarButtonAlignMiddle.Pushed = true;
			}
			//　文本风格
			if(Cell1.GetCellTextStyle(col,row,currentSheet)==2)
				parentForm.toolBarButtonWordWrap.Pushed = true;
			else
				parentForm.toolBarButtonWordWrap.Pushed = false;
			//　获取注释状态刷新菜单
			if(Cell1.GetCellTip(col,row,currentSheet)!="")
				menuItemTip.Text = "编辑注释(&T)...";
			else
				menuItemTip.Text = "插入注释(&T)...";
			//　获取索引状态刷新菜单
			if(Cell1.GetCellNote(col,row,currentSheet)!="")
				menuItemNote.Text = "编辑索引(&I)...";
			else
				menuItemNote.Text = "插入索引(&I)...";
			//　获取百分比状态刷新工具条
			if(Cell1.GetCellNumType(col,row,currentSheet)==5)
				parentForm.toolBarButtonPercent.Pushed = true;
			else		
				parentForm.toolBarButtonPercent.Pushed = false;
			//　获取千分位分隔符状态刷新工具条	
			if((Cell1.GetCellSeparator(col,row,currentSheet)!=1)
				&&(Cell1.GetCellSeparator(col,row,currentSheet)!=0))
				parentForm.toolBarButtonComma.Pushed = true;
			else		
				parentForm.toolBarButtonComma.Pushed = false;	
			//　获取现实比例
			parentForm.comboBoxZoom.Text = (Cell1.GetScreenScale(currentSheet)*100)+"%";
			//　获取字体和字号
			for(int i=0;i<parentForm.comboBoxFont.Items.Count;i++)
				if(Cell1.GetFontName(Cell1.GetCellFont(col,row,currentSheet))==parentForm.comboBoxFont.Items[i].ToString())
					parentForm.comboBoxFont.Text = parentForm.comboBoxFont.Items[i].ToString();
			// The font combo changes only when the cell's font name equals one of its items. The
			// size is always written.
			parentForm.comboBoxFontSize.Text = Cell1.GetCellFontSize(col,row,currentSheet).ToString();
		}

		private void menuItemToolBar_Click(object sender, System.EventArgs e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;			
			// Forwards to the parent's handler with this menu item as sender and null EventArgs.
			parentForm.menuItemToolBar_Click(sender,null);
		}

		private void menuItemSheetSet_Click(object sender, System.EventArgs e)
		{
			dialogSheetLabel dlg = new dialogSheetLabel();
			int iCurSheet = Cell1.GetCurSheet();
			// The dialog opens with the current label. Whatever text comes back on OK, even an
			// empty string, is passed to SetSheetLabel.
			dlg.textBox1.Text=Cell1.GetSheetLabel(iCurSheet);
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
				Cell1.SetSheetLabel(iCurSheet,dlg.textBox1.Text);
		}

		private void menuItemSheetProtect_Click(object sender, System.EventArgs e)
		{
			// Popup id 1049 opens this dialog under both its protect and unlock captions, and OK
			// always calls ProtectSheet.
			dialogSheetProtect dlg = new dialogSheetProtect();
			int iCurSheet = Cell1.GetCurSheet();
			DialogResult result = dlg.ShowDialog();
			// The sheet is protected only when both password fields match. On a mismatch nothing
			// changes after the warning.
			if(result == DialogResult.OK)
				if(dlg.textBox1.Text==dlg.textBox2.Text)
					Cell1.ProtectSheet(iCurSheet,dlg.textBox1.Text);
				else
					ZENLEREX.Win.Common.MessageWindow.Show("两次输入的密码不同，请重新输入!",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		private void menuItemSheetInsert_Click(object sender, System.EventArgs e)
		{
			dialogSheetInsert dlg = new dialogSheetInsert();
			int iCurSheet = Cell1.GetCurSheet();
			// Blank is preselected, so pressing OK without another choice inserts empty sheets.
			dlg.radioButtonBlank.Checked = true ;			
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
			{
				// The decimal's text parses as an int because the spinner holds whole numbers in
				// 1..99.
				int amount = int.Parse(dlg.numericUpDown1.Value.ToString());
				Cell1.InsertSheet(iCurSheet,amount);
				// InsertSheet puts the new sheets at the current index, which pushes the original
				// to iCurSheet + amount. With current sheet 2 and amount 3, new sheets are 2..4
				// and the original is 5.
				if( dlg.radioButtonBlank.Checked )
					return ;
				// Each new slot receives a copy of the original sheet at its shifted index.
				if(dlg.radioButtonCurrent.Checked)
					for(int i=iCurSheet;i <iCurSheet+amount;i++)
						Cell1.CopySheet(i,iCurSheet+amount);
				else if( dlg.radioButtonFile.Checked )
				{
					// File sheets are appended at the end, copied into the new slots, and then the
					// appended sheets are deleted. The window caption becomes the file name.
					Cell1.AppendSheetFromFile(dlg.m_strFileName,0,amount);
					this.Text=dlg.m_strFileName;
					for( int i = 0 ; i < amount ; i++ )
						Cell1.CopySheet(i+iCurSheet,Cell1.GetTotalSheets()-amount+i);
					// Removes the amount sheets that were appended at the end, which brings the
					// total back to the count right after InsertSheet.
					Cell1.DeleteSheet(Cell1.GetTotalSheets()-amount,amount);
				}
			}
		}

		private void menuItemSheetDelete_Click(object sender, System.EventArgs e)
		{
			dialogSheetDelete dlg = new dialogSheetDelete();

			// Both ends start at the current sheet, shown 1-based, so pressing OK alone deletes
			// only that sheet.
			dlg.numericUpDown1.Value = Cell1.GetCurSheet() + 1;
			dlg.numericUpDown2.Value = Cell1.GetCurSheet() + 1;

			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
			{
				// The dialog shows 1-based sheet numbers. Deleting 2..4 calls DeleteSheet(1, 3).
				int start = (int)dlg.numericUpDown1.Value;
				int end = (int)dlg.numericUpDown2.Value;
				Cell1.DeleteSheet(start-1,end-start+1);
			}
		}

		private void menuItemSheetAppend_Click(object sender, System.EventArgs e)
		{
			dialogSheetInsert dlg = new dialogSheetInsert();
			int iCurSheet = Cell1.GetCurSheet();
			// Counted before inserting, so it is the index of the first new sheet. With 4 sheets
			// and amount 2, the new sheets are 4 and 5.
			int tatalsheets = Cell1.GetTotalSheets();
			dlg.radioButtonBlank.Checked = true ;
			dlg.Text = "追加表页";			
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
			{
				int amount = int.Parse(dlg.numericUpDown1.Value.ToString());
				// The new sheets go after the last one, so the current sheet keeps its index for
				// the copies below.
				Cell1.InsertSheet(tatalsheets,amount);
				if( dlg.radioButtonBlank.Checked )
					return ;

				if(dlg.radioButtonCurrent.Checked)
					for(int i=tatalsheets;i <tatalsheets+amount;i++)
						Cell1.CopySheet(i,iCurSheet);
				else if( dlg.radioButtonFile.Checked )
				{
					// The file sheets are appended after the blank ones, and then the blanks are
					// deleted so the file sheets move into their place. With 4 sheets and amount
					// 2, the blanks are 4..5 and the file sheets 6..7; deleting 2 sheets at 4
					// leaves the file sheets at 4..5. Unlike insert, this does not change the
					// window caption.
					Cell1.AppendSheetFromFile(dlg.m_strFileName,0,amount);
					Cell1.DeleteSheet(tatalsheets,amount);
				}
			}
		}

		private void menuItemNote_Click(object sender, System.EventArgs e)
		{
			// This method reads the MDI parent through MdiParent, while most handlers use
			// ParentForm.
			MainWindow parentForm = (MainWindow)this.MdiParent;
			dialogNote dlg = new dialogNote();
			int iCol = Cell1.GetCurrentCol();
			int iRow = Cell1.GetCurrentRow();
			int iCurSheet = Cell1.GetCurSheet();
			dlg.richTextBox1.Text=Cell1.GetCellNote(iCol,iRow,iCurSheet);
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
			{
				Cell1.SetCellNote(iCol,iRow,iCurSheet,dlg.richTextBox1.Text);
				// The caption changes at once. Cell1_AllowMove sets it again from the cell's note
				// on the next cursor move.
				menuItemNote.Text = "编辑标注(&I)...";
				// The parent's note box shows the saved text, even when that text is empty.
				parentForm.txtNote.Text = dlg.richTextBox1.Text;
			}
		}

		private void menuItemNote1_Click(object sender, System.EventArgs e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			// The note dialog is reused as a search box. It opens with the current cell's note,
			// and OK searches the sheet for the edited text.
			dialogNote dlg = new dialogNote();
			int iCol = Cell1.GetCurrentCol();
			int iRow = Cell1.GetCurrentRow();
			int iCurSheet = Cell1.GetCurSheet();
			dlg.richTextBox1.Text=Cell1.GetCellNote(iCol,iRow,iCurSheet);
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
			{
				// Row and column indexes start at 0 and are passed unchanged to GetCellNote and
				// MoveToCell.
				for( int i=0; i < Cell1.GetRows(iCurSheet); i++ )
				{
					for( int j=0; j < Cell1.GetCols(iCurSheet); j++ )
					{
						// Scans row by row from row 0, column 0, and moves to the first cell whose
						// trimmed note equals the trimmed text. With no match nothing happens.
						if( dlg.richTextBox1.Text.Trim() == Cell1.GetCellNote(j, i,iCurSheet).Trim() )
						{
							Cell1.MoveToCell(j, i);
							parentForm.txtNote.Text = dlg.richTextBox1.Text;
							return;
						}
					}
				}
			}
		}
 
		private void menuItemNote2_Click(object sender, System.EventArgs e)
		{
			dialogNote dlg = new dialogNote();
			int iCurSheet = Cell1.GetCurSheet();
			// Built by concatenation, with one line per noted cell in row-major order.
			string note = "";
			for( int i=0; i < Cell1.GetRows(iCurSheet); i++ )
			{
				for( int j=0; j < Cell1.GetCols(iCurSheet); j++ )
				{
					// Lists every non-blank note with its raw row and column indexes as the
					// control numbers them.
					if( Cell1.GetCellNote(j,i,iCurSheet).Trim() != "" )
						note += "(" + i.ToString() + "行," + j.ToString() + "列)" + " 索引: " + Cell1.GetCellNote(j, i,iCurSheet).Trim() + "\n";
				}
			}
			if( note.Trim() == "" )
				ZENLEREX.Win.Common.MessageWindow.Show("当前报表不存在索引！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				dlg.richTextBox1.Text = note;
				// The list is only displayed. The dialog result is not read, so edits made in the
				// dialog change nothing.
				DialogResult result = dlg.ShowDialog();
			}
		}

		private void menuItemTip_Click(object sender, System.EventArgs e)
		{
			// Reuses the note dialog, with a different title and label, to edit the cell tip.
			// Cell1_FormulaEdit writes formulas into that same tip.
			dialogNote dlg = new dialogNote();
			dlg.Text="注释";
			dlg.label1.Text="请输入单元注释";
			int iCol = Cell1.GetCurrentCol();
			int iRow = Cell1.GetCurrentRow();
			int iCurSheet = Cell1.GetCurSheet();
			dlg.richTextBox1.Text=Cell1.GetCellTip(iCol,iRow,iCurSheet);
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
			{
				Cell1.SetCellTip(iCol,iRow,iCurSheet,dlg.richTextBox1.Text);
				menuItemTip.Text = "编辑注释(&T)...";
			}
			// Redraws whether or not the tip was changed.
			Cell1.ReDraw();
		}

		private void menuItemCompageAddCol_Click(object sender, System.EventArgs e)
		{
			// The outline handlers use only the selection's column pair or row pair.
			// RemoveAllCompages needs no selection at all.
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			Cell1.AddColCompages(col1,col2);		
		}

		private void menuItemCompageDeleteCol_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			Cell1.DeleteColCompages(col1,col2);	
		}

		private void menuItemCompageAddRow_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			Cell1.AddRowCompages(row1,row2);	
		}

		private void menuItemCompageDeleteRow_Click(object sender, System.EventArgs e)
		{
			int col1 = 0 , row1 = 0 , col2 = 0 , row2 = 0 ;
			Cell1.GetSelectRange( ref col1 ,ref row1 , ref col2 , ref row2 );
			Cell1.DeleteRowCompages(row1,row2);	
		}

		private void menuItemCompageDeleteAll_Click(object sender, System.EventArgs e)
		{
			Cell1.RemoveAllCompages();			
		}

		private void menuItemFormatLine_Click(object sender, System.EventArgs e)
		{
			Cell1.DrawLineDlg();
		}

		private void Cell1_MouseLClick(object sender, AxCELL50Lib._DCell2000Events_MouseLClickEvent e)
		{
			// Activating on click makes this window the parent's ActiveMdiChild, which is the
			// window menuItemClose_Click closes.
			this.Activate();
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			// menuItem10 (批量公式录入) and menuItem11 (公式列表) call the same control dialogs as
			// menuItemFormulaBatchInput_Click and menuItemFormulaList_Click.
			Cell1.BatchInputFormulaDlg();
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			Cell1.FormulaListDlg();
		}

		/// <summary>
		/// 添加函数定义到Cell控件中,这里定义的第一个字符要大写,以防和计价６函数库中的名字冲突
		/// </summary>
		private void CreateUserDefinedFunction()
		{
			DataTable dtFunction;
			ZENLEREX.Win.Common.AccessDataSet AccessDataSet = new ZENLEREX.Win.Common.AccessDataSet();
			System.Data.DataSet ZENLEREXDataSetPara = AccessDataSet.CreatInDataSet("XML_QueryReport_QueryReportFunction"); //获取函数存储过程的定义及其参数定义
			DataSet ZENLEREXDataSetRetu;
			if(StaticVariable.sZENLEREXWebService.Execute(ZENLEREXDataSetPara,out ZENLEREXDataSetRetu))//从中间服务器中获取函数定义及其参数
			{
				// Copy makes the function table independent of the reply DataSet.
				dtFunction = ZENLEREXDataSetRetu.Tables["ReturnTable"].Copy();
			}
			else
			{
				// On failure the service's exception message is shown and no functions are defined
				// for this window.
				ZENLEREX.Win.Common.MessageWindow.Show(ZENLEREXDataSetRetu.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// An empty function list leaves the control with only its built-in functions.
			if(dtFunction == null || dtFunction.Rows.Count == 0) return;
			string sFunction = "";
			foreach( DataRow dr in dtFunction.Rows )
			{
				// Each service row becomes one function definition named "H" plus
				// FunctionSortName. The name is quoted, returns Any, and carries FunctionExample
				// as its help block. The summary above gives the reason for the uppercase first
				// letter.
				sFunction = "\""+"H"+dr["FunctionSortName"].ToString().Trim() + "\"" + " Any " + this.CombineFunctionDefine(dr["FunctionFormat"].ToString().Trim());
				// For FunctionSortName X and FunctionFormat Q(a,b), the definition begins "HX" Any
				// Q(String s0,String s1), followed by BEGIN_HELP, the example text and END_HELP,
				// each on its own line.
				sFunction += "\r\nBEGIN_HELP";
				sFunction += "\r\n" + dr["FunctionExample"].ToString().Trim();
				sFunction += "\r\nEND_HELP";
				// Definitions are sent to the control one call per function row.
				Cell1.DefineFunctions(sFunction);
			}
		}
		//根据定义组合出函数的格式
		private string CombineFunctionDefine(string sFormat)
		{
			// Turns a format into a signature with one string parameter per argument. "F(a,b,c)"
			// gives "F(String s0,String s1,String s2)", and "F()" gives "F()". The format must
			// contain "(" and ")".
			string str1 = sFormat.Substring(0,sFormat.IndexOf("(")+1);
			// str1 starts as everything up to and including the first '(', so 'F(a,b)' begins as
			// 'F('.
			int firstindex=0,i=0;
			// Every comma in the whole format adds a parameter, including commas outside the
			// parentheses.
			while(sFormat.IndexOf(",",firstindex)>-1)
			{
				// The search resumes one character past each comma found, so every comma is
				// counted once. 'F(a,b)' adds s0 and leaves i at 1 for the last parameter.
				firstindex=sFormat.IndexOf(",",firstindex)+1;
				str1=str1+"String s"+i.ToString()+",";
				i++;
			}
			int firstspace=sFormat.IndexOf("(");
			int lastspace=sFormat.IndexOf(")") ;
			// Empty or blank text between the parentheses means no parameters. Otherwise the last
			// parameter, which has no trailing comma, is added.
			if(sFormat.Substring(firstspace+1,lastspace-firstspace-1).Trim()=="")
			{
				str1=str1+")";
			}
			else
			{
				str1=str1+"String s"+i.ToString()+")";
			}
			return str1;
		}

		//处理取数公式计算
		private void Cell1_CalcFunc(object sender, AxCELL50Lib._DCell2000Events_CalcFuncEvent e)
		{
			// 传到服务器上进行计算
			// 根据函数的定义传入参数并且将返回值返回进去
			int paratype = 0 ;
			// Rebuilds the call as name("p0","p1",...) with every parameter quoted. For example,
			// HX with A and B gives HX("A","B"), and a call with no parameters gives HX().
			string formulastring = e.name + "(";
			// Until a query date has been chosen, evaluation uses the short date form of
			// StaticVariable.NewDateTime. The value is then kept for later calls.
			if( this.sLoginDate == "" )
				this.sLoginDate = StaticVariable.NewDateTime.ToShortDateString() ;
			// The control fills paratype for each parameter, but every parameter is quoted as text
			// regardless of its type.
			for( int i = 0 ; i < e.paranum ; i++ )
				formulastring += "\"" + Cell1.GetFuncStringPara(i,ref paratype) + "\",";
			if( e.paranum == 0 )
				formulastring += ")";
			else
				formulastring = formulastring.Substring(0,formulastring.Length-1) + ")";
			// Query substitution runs only when conditions were loaded and the flag is set. Each
			// Name is replaced by its Value as plain text, so a name that is a substring of
			// another can replace part of it.
			if( this.dtQuery!=null && this.IsLoadQuery == true && this.dtQuery.Rows.Count != 0 )
			{
				foreach( DataRow dr in this.dtQuery.Rows )
					formulastring = formulastring.Replace( dr["Name"].ToString().Trim() , dr["Value"].ToString().Trim() ) ;
				// Only the quoted token "@D" is replaced, so it must appear as a whole parameter.
				formulastring = formulastring.Replace( "\"@D\"" ,  "\"" + this.sLoginDate + "\"" );
				// ConvertFormula runs only in this branch, after the names and @D have been
				// replaced.
				formulastring = this.ConvertFormula( formulastring );
			}
			// Execute returns "-1" when the service call fails. That parses as a number, so the
			// cell shows -1 rather than text.
			string result = Execute(formulastring, this.sLoginDate);
			// 传回获取值
			double temp1 = 0;
			try
			{
				// A numeric reply becomes a numeric result. Any other reply is passed as text with
				// flag 1.
				temp1 = double.Parse(result);
				Cell1.SetFuncResult(  temp1 ,"",0);
			}
			catch
			{
				Cell1.SetFuncResult( 0,result ,1);
			}
		}

		//此方法中格式化轮次、月份、会计年
		private string ConvertFormula( string s )
		{
			// Operators are matched as one-character strings while each piece is scanned.
			string TmpComma = "," ;
			string TmpPlus = "+" ;
			string TmpMinus = "-" ;
			// Splits the built call at commas and pairs each piece with the piece at the same
			// index of the current cell's own formula. Both must split into at least as many
			// pieces, or the index into tmpformulastring runs past its end.
			string[] strpara = s.Split( TmpComma.ToCharArray() );
			s = "";
			// The cell formula decides how each piece is treated: "@d" keeps minus signs literal,
			// "@m" and "@period" get month wrapping, and "@y" and "@kjyear" take the carry.
			string[] tmpformulastring = Cell1.GetFormula(Cell1.GetCurrentCol(), Cell1.GetCurrentRow() , Cell1.GetCurSheet() ).Split( TmpComma.ToCharArray() );
			// The carries are shared by all pieces. If two month pieces both wrap, the later
			// piece's carry replaces the earlier one.
			int tmpmonth = 0 , tmpkjyear = 0 ;
			// For each piece, text gathers in tmp, a plus or minus folds tmp into tmphun, and a
			// closing quote applies the last operand with the sign of the last operator.
			for( int i = 0 ; i < strpara.Length ; i++ )
			{
				string tmp = "";
				decimal tmphun = 0;
				bool blPlus =false ;
				for( int j=0; j < strpara[i].Length; j++ )
				{
					string tempstr = strpara[i].Substring( j , 1 );
					if( tempstr == TmpPlus )
					{
						// Quotes are stripped before parsing, so the text before an operator must
						// be a number apart from its quotes, or decimal.Parse throws.
						tmphun = tmphun + decimal.Parse( tmp.Replace("\"","") );
						tmp = "";
						blPlus = true;
					}
					else if( tempstr == TmpMinus && tmpformulastring[i].ToLower().IndexOf("@d") < 0 )
					{
						// A minus counts as an operator only when the matching formula piece has
						// no "@d". This keeps the dashes of a date parameter as text.
						tmphun = tmphun + decimal.Parse( tmp.Replace("\"","") );
						tmp = "";
						blPlus = false;
					}
					else if( tempstr == "\"" )
					{
						// A quote seen before any operator, such as the opening quote, is kept as
						// text in tmp.
						if(tmphun != 0)
						{
							// For the piece "1-2" with a formula piece holding @m, the minus
							// stores 1 and the closing quote subtracts 2, giving -1. Wrapping then
							// makes it 11 and sets tmpmonth to -1. For "3+2", the plus stores 3
							// and the quote adds 2, giving 5.
							if( blPlus )
								tmphun = decimal.Add( tmphun , decimal.Parse( tmp.Replace("\"","") ) );
							else
								tmphun = decimal.Subtract( tmphun , decimal.Parse( tmp.Replace("\"","") ) );

							// IndexOf(...) > 0 matches only when the token is not the very first
							// character of the piece.
							if((tmpformulastring[i].ToLower().IndexOf("@m") > 0) || (tmpformulastring[i].ToLower().IndexOf("@period") > 0))
							{
								// Month wrapping keeps the value in 1..12 and records a one-step
								// carry. For example, 0 becomes 12 and 13 becomes 1. An "@m" carry
								// is applied later to the "@y" piece, and an "@period" carry to
								// the "@kjyear" piece.
								if( tmphun < 1 )
								{
									tmphun = tmphun + 12;
									if( tmpformulastring[i].ToLower().IndexOf("@m") > 0 )
										tmpmonth = -1 ;
									else
										tmpkjyear = -1 ;
								}
								else if( tmphun > 12 )
								{
									tmphun = tmphun - 12;
									if( tmpformulastring[i].ToLower().IndexOf("@m") > 0 )
										tmpmonth = 1 ;
									else
										tmpkjyear = 1 ;
								}
							}
							else
							{
								// Pieces that are not months keep only the magnitude of the
								// computed offset.
								if( tmphun < 0 )
									tmphun = tmphun * -1 ;
							}

						}
						else
							tmp = tmp + tempstr;
					}
					else
						tmp = tmp + tempstr;
				}
				// A computed value of exactly zero cannot be told apart from "no arithmetic", so
				// the piece falls back to its collected raw text.
				if( tmphun != 0 )
					strpara[i] = tmphun.ToString();
				else
					strpara[i] = tmp;
			}
			for( int i = 0 ; i < strpara.Length ; i++ )
			{
				// The second pass adds the carry, for example -1 after a month wrapped from 0 to
				// 12. It requires the year piece to parse as a decimal.
				if( tmpformulastring[i].ToLower().IndexOf("@y") > 0 )
					strpara[i] = Convert.ToString( decimal.Parse( strpara[i] ) + tmpmonth );
				else if ( tmpformulastring[i].ToLower().IndexOf("@kjyear") > 0 )
					strpara[i] = Convert.ToString( decimal.Parse( strpara[i] ) + tmpkjyear );
				// The pieces are joined back with commas, and the computed pieces no longer carry
				// their quotes.
				if( s == "" ) 
					s += strpara[i];
				else
					s += "," + strpara[i];
			}
			return s;
		}

		/// <summary>
		/// 设置、修改查询条件
		/// </summary>
		private void ComphxxdFormula()
		{
			// Loads query conditions from SReportQuery.xml in the process's current directory. A
			// missing or unreadable file is ignored, and dtQuery then keeps its earlier value.
			if( this.Cell1 == null )
				return ;
			DataSet tmpds = new DataSet();
			// The path is built from the process's current directory, which can differ from the
			// program's own folder.
			string filename = System.IO.Directory.GetCurrentDirectory() + "\\SReportQuery.xml";
			//判断文件是否存在
			try
			{
				tmpds.ReadXml(filename);
			}
			catch{}
			if( tmpds.Tables.Count == 0 )
				return;
			if(tmpds.Tables[0].Rows.Count ==0)
				return;
			//将所有的关系式取过来
			this.dtQuery = tmpds.Tables[ 0 ].Copy();
			// dtQuery is a copy, so disposing tmpds afterwards leaves it intact.
			tmpds.Dispose();
			ZENLEREX.Client.Rep.DynamicReport.frmQuery dlg = new ZENLEREX.Client.Rep.DynamicReport.frmQuery();
			// The dialog receives dtQuery itself, and on OK its TabControls table replaces
			// dtQuery.
			dlg.TabControls = this.dtQuery;
			//加载并显示所有的查询条件
			dlg.ShowDialog();
			// Cleared before the result is checked, so cancelling turns substitution off even if
			// conditions were active before. dtQuery still holds the rows just read from the file.
			this.IsLoadQuery = false ;

			//获取确定是否为点击了确定
			if( dlg.IsOk )
			{
				// On OK, the edited conditions and the chosen query date replace the stored ones.
				// That date is sent with every later evaluation.
				this.dtQuery = dlg.TabControls;
				this.IsLoadQuery = true ;
				this.sLoginDate = dlg.QueryDate ; 
			}
		}

		private string Execute( string FormulaString , string LoginDate )
		{
			double temp1 = 0 ;
			string result = "";
			ZENLEREX.Win.Common.AccessDataSet AccessDataSet = new ZENLEREX.Win.Common.AccessDataSet();
			// The request names the service procedure, and the QueryCondition table built below is
			// attached to it.
			System.Data.DataSet DataSetPara = AccessDataSet.CreatInDataSet("XML_QueryReport_GetFormulaValue" );

			// The service reads three name/value conditions: CompanyID (sent empty), FormulaString
			// and LoginDate.
			System.Data.DataTable dt2 = new DataTable("QueryCondition");
			dt2.Columns.Add("Name");
			dt2.Columns.Add("Value");
			DataRow dr2 = dt2.NewRow();
			dr2["Name"] = "CompanyID";
			dr2["Value"]="";
			dt2.Rows.Add(dr2);
			dr2 = dt2.NewRow();
			dr2["Name"] = "FormulaString";
			dr2["Value"] = FormulaString;
			dt2.Rows.Add(dr2);
			dr2 = dt2.NewRow();
			dr2["Name"] = "LoginDate" ;
			dr2["Value"] = LoginDate ;
			dt2.Rows.Add( dr2 ) ;
			DataSetPara.Tables.Add(dt2) ;
			DataSet ZENLEREXDataSetRetu = new DataSet();
			if( StaticVariable.sZENLEREXWebService.Execute( DataSetPara, out ZENLEREXDataSetRetu)==true )
			{
				System.Data.DataTable dtReturn = ZENLEREXDataSetRetu.Tables[ "ReturnTable" ];
				// A reply without ReturnTable leaves result empty, and Cell1_CalcFunc then passes
				// that empty text on with the text flag.
				if(dtReturn != null)
				{
					// Only the first row of ReturnTable is read.
					if(dtReturn.Rows[0]["ReturnValue"] != null)
					{
						result = dtReturn.Rows[0]["ReturnValue"].ToString().Trim();
						try
						{
							temp1 = double.Parse(result);
							// Nonzero numbers are reformatted through double, so "12.50" is
							// returned as "12.5". Zero and non-numeric replies are returned as
							// trimmed text, so "0.00" stays "0.00".
							if(temp1 != 0)
							{
								result = temp1.ToString();
							}
						}
						catch
						{
							
						}
					}
				}
			}
			else
			{
				// On service failure the reply is "-1", the same text a real value of -1 would
				// give.
				result = "-1";
			}
			return result;
		}

		private void Cell1_ChangeCell(object sender, AxCELL50Lib._DCell2000Events_SelChangedEvent e)
		{
			// The new cell comes from the event arguments, while the sheet is read from the
			// control.
			int curColumnIndex = e.newcol;
			int curRowIndex = e.newrow;
			int curSheet = Cell1.GetCurSheet();
			string formulaStr = Cell1.GetFormula( curColumnIndex, curRowIndex , curSheet );
			string valueStr = Cell1.GetCellString( curColumnIndex, curRowIndex , curSheet );
			string noteStr = Cell1.GetCellNote( curColumnIndex, curRowIndex , curSheet );
			if(this.MdiParent != null)
			{
				MainWindow parentForm = (MainWindow)this.MdiParent ;
				// The formula bar shows the formula when there is one and the displayed value
				// otherwise. Nothing is updated unless the window has an MDI parent.
				if(formulaStr == null || formulaStr.Trim()=="" )
					parentForm.labFormula.Text = valueStr;
				else
					parentForm.labFormula.Text = formulaStr;
				// A blank or whitespace-only note clears the parent's note box.
				if(noteStr.Trim() != "")
					parentForm.txtNote.Text = noteStr;
				else
					parentForm.txtNote.Text = "";
			}
		}

		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			MainWindow parentForm = (MainWindow)this.ParentForm ;
			// Opening a file is handled entirely by MainWindow.FileOpen.
			parentForm.FileOpen();	
		}

		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			// Asks for query conditions first, then recalculates only the current sheet so its
			// custom functions run with them.
			ComphxxdFormula();
			Cell1.CalculateSheet(Cell1.GetCurSheet());
		}

		private void Cell1_FormulaEdit(object sender, AxCELL50Lib._DCell2000Events_FormulaEditEvent e)
		{
			// A non-empty formula is recorded in the cell tip with the "取数公式" prefix that the
			// clear-formula handler searches for. An empty formula removes only a tip carrying
			// that prefix.
			if(e.formula!="")
				Cell1.SetCellTip(e.col,e.row,Cell1.GetCurSheet(),"取数公式:"+e.formula);
			else
				if(Cell1.GetCellTip(e.col,e.row,Cell1.GetCurSheet()).IndexOf("取数公式") >= 0)
					Cell1.SetCellTip(e.col,e.row,Cell1.GetCurSheet(),"");
		}

		protected override bool ProcessCmdKey( ref Message msg , Keys keyData )
		{
			// Ctrl+V is taken here on both key-down kinds and returns true. Neither the control
			// nor the menu shortcut handles it again, so one keystroke pastes once through
			// menuItemPaste_Click.
			if( msg.Msg == 0x0100 /* WM_KEYDOWN */ || msg.Msg == 0x0104 /* WM_SYSKEYDOWN */ )
			{
				switch( keyData )
				{
					//Ctrl + V 粘贴
					case Keys.Control | Keys.V:
						this.menuItemPaste_Click( null , null );
						// Returning true marks the key as handled, so base.ProcessCmdKey is
						// skipped for it.
						return true ;

				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}



	}
}
