/*
 * The main MDI window of the spreadsheet report tool, where every template, report or file is
 * shown in an hbChild window whose Cell1 holds the sheet. Windows opened from the server carry a
 * ModelReport in Tag. Save reads that Tag to update either the template or the report on the
 * server, and falls back to SaveAs for windows with no Tag, such as new or file-opened ones. The
 * format toolbar starts hidden and is toggled through ShowToolBar. The Model menu opens the same
 * ModelEdit dialog in five modes, presetting the active template when there is one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 电子报表主窗口：报表窗口(hbChild)的多文档容器，带格式工具栏、公式栏和状态栏；
	/// 从这里打开报表管理、模板应用/下发/接收和报表上传/接收。
	/// </summary>
	public class MainWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemReport;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemManager;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemModel;
		private System.Windows.Forms.MenuItem menuItemModelApply;
		private System.Windows.Forms.MenuItem menuItemModelExtend;
		private System.Windows.Forms.MenuItem menuItemModelReceive;
		private System.Windows.Forms.MenuItem menuItemReportUpload;
		private System.Windows.Forms.MenuItem menuItemReportReceive;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Panel panelFormula;
		/// <summary>
		/// Lists the name of every installed font family, filled once when the window is built.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxFont;
		public System.Windows.Forms.ComboBox comboBoxFontSize;
		/// <summary>
		/// Offers zoom choices from 50% to 200% as text that includes the percent sign.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxZoom;
		public System.Windows.Forms.Label labFormula;
		public System.Windows.Forms.TextBox txtNote;
		/// <summary>
		/// Shows the operator's user name and company name, read once at construction.
		/// </summary>
		public System.Windows.Forms.StatusBar statusBar1;
		/// <summary>
		/// This and the buttons below are made by ToolButton with a short caption and a longer
		/// tooltip.
		/// </summary>
		public System.Windows.Forms.ToolBarButton toolBarButtonFreeze;
		public System.Windows.Forms.ToolBarButton toolBarButtonGridLine;
		public System.Windows.Forms.ToolBarButton toolBarButtonShowPageBreak;
		public System.Windows.Forms.ToolBarButton toolBarButtonHPageBreak;
		public System.Windows.Forms.ToolBarButton toolBarButtonVPageBreak;
		public System.Windows.Forms.ToolBarButton toolBarButtonReadOnly;
		public System.Windows.Forms.ToolBarButton toolBarButtonBold;
		public System.Windows.Forms.ToolBarButton toolBarButtonItalic;
		public System.Windows.Forms.ToolBarButton toolBarButtonUnderLine;
		public System.Windows.Forms.ToolBarButton toolBarButtonAlignLeft;
		public System.Windows.Forms.ToolBarButton toolBarButtonAlignCenter;
		public System.Windows.Forms.ToolBarButton toolBarButtonAlignRight;
		public System.Windows.Forms.ToolBarButton toolBarButtonAlignTop;
		public System.Windows.Forms.ToolBarButton toolBarButtonAlignMiddle;
		public System.Windows.Forms.ToolBarButton toolBarButtonAlignBottom;
		public System.Windows.Forms.ToolBarButton toolBarButtonWordWrap;
		public System.Windows.Forms.ToolBarButton toolBarButtonPercent;
		public System.Windows.Forms.ToolBarButton toolBarButtonComma;

		public MainWindow()
		{
			InitializeComponent();
		}

		#region 窗体
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemReport = new System.Windows.Forms.MenuItem("报表(&R)");
			this.menuItemNew = new System.Windows.Forms.MenuItem("新建(&N)", new System.EventHandler(this.menuItemNew_Click));
			this.menuItemOpen = new System.Windows.Forms.MenuItem("打开(&O)...", new System.EventHandler(this.menuItemOpen_Click));
			this.menuItemManager = new System.Windows.Forms.MenuItem("报表管理(&M)...", new System.EventHandler(this.menuItemManager_Click));
			this.menuItemExit = new System.Windows.Forms.MenuItem("退出(&X)", new System.EventHandler(this.menuItemExit_Click));
			this.menuItemModel = new System.Windows.Forms.MenuItem("模板(&T)");
			this.menuItemModelApply = new System.Windows.Forms.MenuItem("模板应用(&Y)...", new System.EventHandler(this.menuItemModelApply_Click));
			this.menuItemModelExtend = new System.Windows.Forms.MenuItem("模板下发(&D)...", new System.EventHandler(this.menuItemModelExtend_Click));
			this.menuItemModelReceive = new System.Windows.Forms.MenuItem("模板接收(&J)...", new System.EventHandler(this.menuItemModelReceive_Click));
			this.menuItemReportUpload = new System.Windows.Forms.MenuItem("报表上传(&U)...", new System.EventHandler(this.menuItemReportUpload_Click));
			this.menuItemReportReceive = new System.Windows.Forms.MenuItem("报表接收(&R)...", new System.EventHandler(this.menuItemReportReceive_Click));
			this.menuItemReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemNew, this.menuItemOpen, this.menuItemManager, new System.Windows.Forms.MenuItem("-"), this.menuItemExit});
			this.menuItemModel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemModelApply, this.menuItemModelExtend, this.menuItemModelReceive,
				new System.Windows.Forms.MenuItem("-"), this.menuItemReportUpload, this.menuItemReportReceive});
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemReport, this.menuItemModel});
			// 
			// toolBar1：按钮反映当前单元格的状态，由报表窗口刷新
			// 
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButtonFreeze = ToolButton("冻结", "不滚动行列");
			this.toolBarButtonGridLine = ToolButton("网格", "网格线");
			this.toolBarButtonShowPageBreak = ToolButton("分页", "显示分页符");
			this.toolBarButtonHPageBreak = ToolButton("行分页", "行分页符");
			this.toolBarButtonVPageBreak = ToolButton("列分页", "列分页符");
			this.toolBarButtonReadOnly = ToolButton("只读", "单元只读");
			this.toolBarButtonBold = ToolButton("粗", "粗体");
			this.toolBarButtonItalic = ToolButton("斜", "斜体");
			this.toolBarButtonUnderLine = ToolButton("线", "下划线");
			this.toolBarButtonAlignLeft = ToolButton("左", "左对齐");
			this.toolBarButtonAlignCenter = ToolButton("中", "居中");
			this.toolBarButtonAlignRight = ToolButton("右", "右对齐");
			this.toolBarButtonAlignTop = ToolButton("顶", "顶端对齐");
			this.toolBarButtonAlignMiddle = ToolButton("腰", "垂直居中");
			this.toolBarButtonAlignBottom = ToolButton("底", "底端对齐");
			this.toolBarButtonWordWrap = ToolButton("折行", "自动折行");
			this.toolBarButtonPercent = ToolButton("%", "百分比");
			this.toolBarButtonComma = ToolButton(",", "千分位");
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.toolBarButtonFreeze, this.toolBarButtonGridLine, this.toolBarButtonShowPageBreak,
				this.toolBarButtonHPageBreak, this.toolBarButtonVPageBreak, this.toolBarButtonReadOnly,
				this.toolBarButtonBold, this.toolBarButtonItalic, this.toolBarButtonUnderLine,
				this.toolBarButtonAlignLeft, this.toolBarButtonAlignCenter, this.toolBarButtonAlignRight,
				this.toolBarButtonAlignTop, this.toolBarButtonAlignMiddle, this.toolBarButtonAlignBottom,
				this.toolBarButtonWordWrap, this.toolBarButtonPercent, this.toolBarButtonComma});
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Visible = false;
			// 
			// panelFormula：字体、字号、显示比例、公式和索引
			// 
			this.panelFormula = new System.Windows.Forms.Panel();
			this.comboBoxFont = new System.Windows.Forms.ComboBox();
			this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
			this.comboBoxZoom = new System.Windows.Forms.ComboBox();
			this.labFormula = new System.Windows.Forms.Label();
			this.txtNote = new System.Windows.Forms.TextBox();
			this.comboBoxFont.SetBounds(2, 2, 130, 21);
			foreach (FontFamily ff in FontFamily.Families)
				this.comboBoxFont.Items.Add(ff.Name);
			this.comboBoxFontSize.SetBounds(134, 2, 50, 21);
			this.comboBoxFontSize.Items.AddRange(new object[] {"8", "9", "10", "11", "12", "14", "16", "18", "20", "24"});
			this.comboBoxZoom.SetBounds(186, 2, 60, 21);
			this.comboBoxZoom.Items.AddRange(new object[] {"50%", "75%", "100%", "150%", "200%"});
			this.txtNote.SetBounds(250, 2, 120, 21);
			this.txtNote.ReadOnly = true;
			this.labFormula.SetBounds(374, 2, 600, 21);
			this.labFormula.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labFormula.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labFormula.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.panelFormula.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.comboBoxFont, this.comboBoxFontSize, this.comboBoxZoom, this.txtNote, this.labFormula});
			this.panelFormula.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFormula.Height = 26;
			// 
			// statusBar1
			// 
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBar1.Text = StaticVariable.OperationUserName + "  " + StaticVariable.OperationCompanyName;
			// 
			// MainWindow
			// 
			this.ClientSize = new System.Drawing.Size(1000, 680);
			this.Controls.Add(this.panelFormula);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.statusBar1);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "MainWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "电子报表";
		}

		/// <summary>
		/// Builds a toolbar button from a caption and a tooltip; toolBar1 has ShowToolTips set, so
		/// the longer text appears on hover.
		/// </summary>
		private static System.Windows.Forms.ToolBarButton ToolButton(string sText, string sToolTip)
		{
			System.Windows.Forms.ToolBarButton button = new System.Windows.Forms.ToolBarButton(sText);
			button.ToolTipText = sToolTip;
			return button;
		}
		#endregion

		#region 报表窗口
		/// <summary>
		/// 打开模板或报表：新建报表窗口，读入内容(Base64)，ModelReport作为窗口的Tag
		/// </summary>
		/// <param name="sTitle">窗口标题</param>
		/// <param name="modelReport">模板或报表的信息</param>
		/// <param name="sContent">模板或报表内容</param>
		public void Open(string sTitle, ModelReport modelReport, string sContent)
		{
			// The content must be Base64 text of a sheet buffer, and invalid text makes
			// Convert.FromBase64String throw before the window is shown.
			hbChild child = new hbChild();
			child.MdiParent = this;
			// Save and ShowModelEdit later read this Tag back to decide how to save and what to
			// preset.
			child.Tag = modelReport;
			child.Text = sTitle;
			child.Cell1.ReadFromBuffer(Convert.FromBase64String(sContent));
			child.Show();
		}

		/// <summary>
		/// 打开报表文件
		/// </summary>
		public void FileOpen()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "报表文件 (*.cll;*.mod;*.rep)|*.cll;*.mod;*.rep|所有文件 (*.*)|*.*";
			// Cancelling the file dialog leaves everything unchanged.
			if (dlg.ShowDialog() != DialogResult.OK) return;
			// File-opened windows get no Tag, so Save on them always goes to SaveAs.
			hbChild child = new hbChild();
			child.MdiParent = this;
			child.Text = dlg.FileName;
			child.Cell1.OpenFile(dlg.FileName, "");
			child.Show();
		}

		/// <summary>
		/// 保存当前窗口：模板存为模板内容，报表存为报表内容；没有模板或报表信息的窗口另存为文件
		/// </summary>
		public void Save()
		{
			hbChild child = this.ActiveMdiChild as hbChild;
			// With no active report window, Save does nothing.
			if (child == null) return;
			ModelReport modelReport = child.Tag as ModelReport;
			if (modelReport == null)
			{
				SaveAs();
				return;
			}
			object buffer = null;
			// The sheet is written to an object buffer, cast to a byte array and sent as Base64,
			// the same form that Open reads back.
			child.Cell1.SaveToBuffer(ref buffer);
			byte[] bContent = (byte[])buffer;
			// IsModel picks both the update operation and the condition rows: templates send name
			// and content, reports send ReportTime and content, and both send ModelCode first and
			// the editor and date last.
			DataSet dsIn = new AccessDataSet().CreatInDataSet(modelReport.IsModel ? "XML_QueryReport_UpdateModel" : "XML_QueryReport_UpdateReport");
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			dt.Rows.Add(new object[] {"ReportModelCode", modelReport.ModelCode});
			if (modelReport.IsModel)
			{
				dt.Rows.Add(new object[] {"ReportModelName", modelReport.ModelName});
				dt.Rows.Add(new object[] {"ReportModelContent", Convert.ToBase64String(bContent)});
			}
			else
			{
				dt.Rows.Add(new object[] {"ReportTime", modelReport.ReportTime});
				dt.Rows.Add(new object[] {"ReportContent", Convert.ToBase64String(bContent)});
			}
			dt.Rows.Add(new object[] {"EndEditPerson", StaticVariable.OperationUserCode});
			// ToShortDateString follows the current culture, so the text of the date depends on
			// the machine's settings.
			dt.Rows.Add(new object[] {"EndEditTime", DateTime.Now.ToShortDateString()});
			dsIn.Tables.Add(dt);
			DataSet dsOut = new DataSet();
			// Both outcomes are reported in a message box, and on failure the text comes from the
			// first row of the Exception table.
			if (StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsOut))
				MessageWindow.Show("保存成功！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageWindow.Show(dsOut.Tables["Exception"].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// 当前窗口另存为文件(模板文件.mod、报表文件.rep等)
		/// </summary>
		public void SaveAs()
		{
			hbChild child = this.ActiveMdiChild as hbChild;
			if (child == null) return;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "报表文件 (*.cll)|*.cll|模板文件 (*.mod)|*.mod|报表数据文件 (*.rep)|*.rep|所有文件 (*.*)|*.*";
			dlg.DefaultExt = ".cll";
			// Cancelling leaves the sheet unsaved, and whatever type the user picks, the file is
			// written by the same SaveFile call.
			if (dlg.ShowDialog() != DialogResult.OK) return;
			child.Cell1.SaveFile(dlg.FileName, 0);
		}

		/// <summary>
		/// 退出
		/// </summary>
		public void Exit()
		{
			this.Close();
		}

		/// <summary>
		/// 显示或隐藏格式工具栏
		/// </summary>
		public void ShowToolBar(bool bShow)
		{
			toolBar1.Visible = bShow;
		}

		/// <summary>
		/// 工具栏菜单：切换格式工具栏
		/// </summary>
		public void menuItemToolBar_Click(object sender, System.EventArgs e)
		{
			// Each call flips the toolbar's current visibility.
			ShowToolBar(!toolBar1.Visible);
		}
		#endregion

		#region 菜单
		/// <summary>
		/// 报表管理：列出模板和报表，打开的模板或报表放在本窗口中
		/// </summary>
		public void ShowReportManager()
		{
			// The main window is shown first if hidden, because the manager is owned by it and
			// opens templates and reports into it.
			if (!this.Visible) this.Show();
			ReportManager manager = new ReportManager();
			manager.MainForm = this;
			manager.ShowDialog(this);
		}

		private void menuItemManager_Click(object sender, System.EventArgs e)
		{
			ShowReportManager();
		}

		private void menuItemNew_Click(object sender, System.EventArgs e)
		{
			// A blank sheet window with no Tag, so saving it asks for a file.
			hbChild child = new hbChild();
			child.MdiParent = this;
			child.Show();
		}

		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			FileOpen();
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Exit();
		}

		/// <summary>
		/// 模板应用(0)、模板下发(1)、模板接收(2)、报表上传(3)、报表接收(4)；当前窗口是模板时带上它的编码和名称
		/// </summary>
		private void ShowModelEdit(int iKinds)
		{
			// ModelEdit gets null and the mode number, and its code and name are preset only when
			// the active window holds a template.
			ModelEdit modelEdit = new ModelEdit(null, iKinds);
			modelEdit.MainForm = this;
			hbChild child = this.ActiveMdiChild as hbChild;
			// An active window that is not an hbChild, or one without a ModelReport Tag, gives
			// null here, so the dialog opens with nothing preset.
			ModelReport modelReport = child == null ? null : child.Tag as ModelReport;
			if (modelReport != null && modelReport.IsModel)
			{
				modelEdit.sModeCode = modelReport.ModelCode;
				modelEdit.sModeName = modelReport.ModelName;
			}
			modelEdit.ShowDialog(this);
		}

		private void menuItemModelApply_Click(object sender, System.EventArgs e)
		{
			ShowModelEdit(0);
		}

		private void menuItemModelExtend_Click(object sender, System.EventArgs e)
		{
			ShowModelEdit(1);
		}

		private void menuItemModelReceive_Click(object sender, System.EventArgs e)
		{
			ShowModelEdit(2);
		}

		private void menuItemReportUpload_Click(object sender, System.EventArgs e)
		{
			ShowModelEdit(3);
		}

		private void menuItemReportReceive_Click(object sender, System.EventArgs e)
		{
			ShowModelEdit(4);
		}
		#endregion
	}
}
