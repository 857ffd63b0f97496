/*
 * A window that edits the rights rows of one report model. The caller sets ReportModelCode and
 * ReportModelName before the form loads. On load, the form sets its server and style codes, runs
 * the base input setup, and queries the server; the result fills the grid. When the grid's current
 * row changes, the row being left is sent to the update operation, and a failed save keeps the
 * cursor on that row. The toolbar hands printing to the base form and handles help and exit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;

namespace ZENLEREX.Client.GR
{
	/// <summary>
	/// CR_ReportModelRight 的摘要说明。
	/// </summary>
	public class CR_ReportModelRight : ZENLEREX.Win.Frm.FrmBaseInput
	{
		#region Designer generated code

		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private ZENLEREX.Win.UserControl.GridInput gridInputFixedRow;
		private System.Windows.Forms.Panel panel2;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		/// <summary>
		/// Set by the opener before Load. It goes into the window title and is the only condition
		/// sent with both the query and each row update.
		/// </summary>
		public string		ReportModelCode	="";
		public string		ReportModelName	="";

		/// <summary>
		/// InputControlsStylesCode
		/// </summary>
		private string _InputControlsStylesCode=string.Empty; 


		/// <summary>
		/// Server端进行查询操作类名
		/// </summary>
		private string _ServerQueryOperationObjectCode = string.Empty;

		/// <summary>
		/// ServerUpdateOperationObjectCode
		/// </summary>
		private string _ServerUpdateOperationObjectCode = string.Empty; 


		private string _OperationColumnID=string.Empty;
		
		public CR_ReportModelRight()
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CR_ReportModelRight));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.gridInputFixedRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInputFixedRow)).BeginInit();
			this.panel2.SuspendLayout();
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
			this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.PrintSetButton,
																						   this.PrintButton,
																						   this.PrintViewButton,
																						   this.toolBarButton,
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
			this.gridInputFixedRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInputFixedRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputFixedRow.BackColor = System.Drawing.SystemColors.Window;
			this.gridInputFixedRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputFixedRow.CellButtonImage")));
			this.gridInputFixedRow.Colmns = null;
			this.gridInputFixedRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			this.gridInputFixedRow.CopyOperation = false;
			this.gridInputFixedRow.DataRows = 8;
			this.gridInputFixedRow.DataTableName = "";
			this.gridInputFixedRow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInputFixedRow.FixedRowHeigth = 21;
			this.gridInputFixedRow.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridInputFixedRow.GridDataSource = null;
			this.gridInputFixedRow.GridStylesCode = "";
			this.gridInputFixedRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInputFixedRow.Location = new System.Drawing.Point(0, 0);
			this.gridInputFixedRow.Name = "gridInputFixedRow";
			this.gridInputFixedRow.OperationState = 0;
			this.gridInputFixedRow.Print = false;
			this.gridInputFixedRow.ReferenceDataOperation = false;
			this.gridInputFixedRow.Resume = true;
			this.gridInputFixedRow.ReturnData = true;
			this.gridInputFixedRow.RowHeigth = 21;
			this.gridInputFixedRow.Rows.Count = 9;
			this.gridInputFixedRow.SelectColumnName = "";
			this.gridInputFixedRow.ShowDelete = false;
			this.gridInputFixedRow.ShowErrMessage = false;
			this.gridInputFixedRow.ShowFixedRowInput = false;
			this.gridInputFixedRow.ShowInsert = false;
			this.gridInputFixedRow.ShowSelectColumn = false;
			this.gridInputFixedRow.ShowSumGrid = false;
			this.gridInputFixedRow.Size = new System.Drawing.Size(656, 387);
			this.gridInputFixedRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tH" +
				"ighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight" +
				";ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorks" +
				"pace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:W" +
				"hite;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor" +
				":ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor" +
				":White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackCol" +
				"or:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColo" +
				"r:White;}\t");
			this.gridInputFixedRow.StylesData = null;
			this.gridInputFixedRow.StylesDataColmns = null;
			this.gridInputFixedRow.StylesDatas = null;
			this.gridInputFixedRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputFixedRow.SumLabel = "";
			this.gridInputFixedRow.TabIndex = 16;
			this.gridInputFixedRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputFixedRow_RowEditChange);
			this.gridInputFixedRow.Leave += new System.EventHandler(this.gridInputFixedRow_Leave);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridInputFixedRow);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 42);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 387);
			this.panel2.TabIndex = 17;
			// 
			// CR_ReportModelRight
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "CR_ReportModelRight";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.CR_ReportModelRight_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputFixedRow)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 公共功能

		#region InputControlsStylesCode
		/// <summary>
		/// Load sets this to a fixed value. It is passed to the base input setup and to each of the
		/// three print operations.
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("控件组外观编码")]
		public string InputControlsStylesCode
		{
			set {this._InputControlsStylesCode=value;}
			get {return this._InputControlsStylesCode;}
		}

		#endregion 


		#region ServerQueryOperationObjectCode
		/// <summary>
		/// Server端进行查询操作类名
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode 
		{
			set {_ServerQueryOperationObjectCode = value;}
			get {return  _ServerQueryOperationObjectCode;} 
		}
		#endregion
 

		#region ServerUpdateOperationObjectCode
		/// <summary>
		/// ServerUpdateOperationObjectCode
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode 
		{
			set {this._ServerUpdateOperationObjectCode=value;}
			get {return this._ServerUpdateOperationObjectCode;} 
		}
		#endregion 


		#region CR_ReportModelRight_Load
		/// <summary>
		/// The codes must be assigned before CommonlyInputInitialize and QueryOperation, because
		/// both read them.
		/// </summary>
		private void CR_ReportModelRight_Load(object sender, System.EventArgs e)
		{
			ServerQueryOperationObjectCode = "CR_ReportModelRight_QueryAll";
			ServerUpdateOperationObjectCode = "CR_ReportModelRight_Update";

			InputControlsStylesCode = "CR_ReportModelRight";
		
			base.CommonlyInputInitialize(InputControlsStylesCode,0);

			// For example, a title "Rights" with code "R01" and name "Sales" becomes
			// "Rights->[模板编码：R01,模板名称：Sales]".
			this.Text = this.Text +"->[模板编码："+ ReportModelCode + ",模板名称："+ReportModelName +"]";

			QueryOperation();
		}
		#endregion 


		#region QueryOperation
		/// <summary>
		/// The request is the DataSet from CreatInDataSet plus a "QueryCondition" table of
		/// Name/Value rows holding the single ReportModelCode entry. On success the grid is bound
		/// to the "BaseSetDataTable" table of the reply. On failure the message in the first row of
		/// the reply's "Exception" table is shown, and the grid keeps its previous data.
		/// </summary>
		public void QueryOperation()
		{
			ZENLEREX.Win.Common.AccessDataSet  sAccess=new ZENLEREX.Win.Common.AccessDataSet();

			DataSet  sIn=sAccess.CreatInDataSet(ServerQueryOperationObjectCode);
			DataTable  sInParam=new DataTable("QueryCondition");
			sInParam.Columns.Add("Name");
			sInParam.Columns.Add("Value");

			DataRow  Row=sInParam.NewRow();
			Row["Name"]="ReportModelCode";
			Row["Value"]=ReportModelCode;
			sInParam.Rows.Add(Row);

			sIn.Tables.Add(sInParam);

			DataSet sOut=new DataSet();

			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(sIn, out sOut))
			{
				gridInputFixedRow.GridDataSource=sOut.Tables["BaseSetDataTable"];
			}
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(sOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}
		#endregion

		#endregion 

		#region 按钮功能

		#region 按钮事件
		/// <summary>
		/// Buttons are told apart by their Tag string. The separator has no Tag and returns at
		/// once, and any Tag not listed falls through the switch and does nothing.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag==null) return;
			switch(e.Button.Tag.ToString())
			{
				case "SysHelpButton":
					// Sends an F1 keystroke, so the help button goes through the same key handling
					// as pressing F1.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					// Setting the row to 0 before closing makes the row being edited fire its
					// save. If that save fails, the row is selected again, and the form stays
					// open.
					gridInputFixedRow.Row=0;
					if(gridInputFixedRow.Row==0)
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

		#endregion

		#region 打印设置
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(InputControlsStylesCode);
		}
		#endregion

		#region 预览
		private void PrintViewButtonOperation()
		{
			base.PrintViewOperation(InputControlsStylesCode,gridInputFixedRow);
		}
		#endregion

		#region 打印
		private void PrintButtonOperation()
		{
			base.PrintOperation(InputControlsStylesCode,gridInputFixedRow);
		}
		#endregion

		#endregion

		#region GridInputFixedRow事件

		#region 编辑改变事件
		/// <summary>
		/// When the save fails, the event is cancelled and the cursor is moved back to the unsaved
		/// row, so the user cannot move off a row the server rejected.
		/// </summary>
		private void gridInputFixedRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			if(!SaveRow(e.Row))
			{
				e.Cancel=true;
				gridInputFixedRow.Row=e.Row;
			}
		}
		#endregion

		#region 检查是否为空
		/// <summary>
		/// Returns true without calling the server when the grid's current row is 0. Otherwise it
		/// sends the same request shape as QueryOperation under the update code, with the row's
		/// data added. The result is false only when the server call fails, after the error message
		/// has been shown.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			if(gridInputFixedRow.Row==0)
				return true;

			ZENLEREX.Win.Common.AccessDataSet  sAccess=new ZENLEREX.Win.Common.AccessDataSet();


			DataSet  sIn=sAccess.CreatInDataSet(ServerUpdateOperationObjectCode);
			DataTable  sInParam=new DataTable("QueryCondition");
			sInParam.Columns.Add("Name");
			sInParam.Columns.Add("Value");

			DataRow  Row=sInParam.NewRow();
			Row["Name"]="ReportModelCode";
			Row["Value"]=ReportModelCode;
			sInParam.Rows.Add(Row);

			sIn.Tables.Add(sInParam);

			// The edited row is added as a second table after QueryCondition and is taken from
			// CurrentRow, the row being left.
			sIn.Tables.Add(gridInputFixedRow.GetGridRowData(CurrentRow));

			DataSet sOut=new DataSet();

			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(sIn, out sOut))
			{
				return true;
			}
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(sOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		
				return false;
			}
		}
		#endregion

		#region 行发生改变
		/// <summary>
		/// Moving to row 0 when focus leaves the grid raises RowEditChange for the row being
		/// edited, so its save runs before the user works elsewhere. A failed save selects that row
		/// again.
		/// </summary>
		private void gridInputFixedRow_Leave(object sender, System.EventArgs e)
		{
			this.gridInputFixedRow.Row = 0;
		}
		#endregion


		#endregion 

	}
}
