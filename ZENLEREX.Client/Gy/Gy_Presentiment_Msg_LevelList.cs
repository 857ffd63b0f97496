/*
 * A WinForms screen that lists the alert levels of one message code in an editable grid and saves
 * each row through the web service as the user leaves it. On load it sets the server object codes
 * and the ID column, applies styles through the base class, turns off editing and deleting when
 * the permission check fails, and runs the query only if MsgCode is non-blank. Leaving an edited
 * row calls SaveRow, which checks the limits and then inserts (no ID yet) or updates. A failed
 * save cancels the row move. Toolbar buttons are dispatched by Tag to delete, print, help, exit,
 * or a modal object list for the selected level.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// 预警对象设置
	/// </summary>
	public class Gy_Presentiment_Msg_LevelList : ZENLEREX.Win.Frm.FrmBaseInput 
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
		private System.Windows.Forms.Panel panel2;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.ToolBarButton ObjectButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		/// <summary>
		/// Owns the image list; Dispose releases it together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Gy_Presentiment_Msg_LevelList()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// Designer setup: each button's Tag string set here is the key that
		/// toolBarBase_ButtonClick switches on, so renaming a Tag breaks its action.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_Presentiment_Msg_LevelList));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.ObjectButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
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
																							this.toolBarButton1,
																							this.ObjectButton,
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
			// ObjectButton
			// 
			this.ObjectButton.ImageIndex = 8;
			this.ObjectButton.Tag = "ObjectButton";
			this.ObjectButton.Text = " 对象";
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
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.gridInputAddRow});
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 360);
			this.panel2.TabIndex = 17;
			// 
			// gridInputAddRow
			// 
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.ColumnsAndCells;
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
			this.gridInputAddRow.Size = new System.Drawing.Size(656, 360);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highl" +
				"ight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;Fore" +
				"Color:HighlightText;}	Frozen{BackColor:Beige;}	EmptyArea{BackColor:AppWorkspace" +
				";Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Sub" +
				"total0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{Bac" +
				"kColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDar" +
				"k;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Sub" +
				"total4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDar" +
				"kDark;ForeColor:White;}	");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.gridInputAddRow.Click += new System.EventHandler(this.gridInputAddRow_Click);
			// 
			// Gy_Presentiment_Msg_LevelList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "Gy_Presentiment_Msg_LevelList";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Gy_Presentiment_Msg_LevelList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region 属性
		/// <summary>
		/// 预警编码
		/// </summary>
		[Category("新增"),Description("预警编码")]
		public string MsgCode
		{
			// Must be assigned before the form loads, because Load decides whether to query from
			// it; every query, insert, update and delete request also sends it as an extra table.
			set
			{
				_MsgCode = value;
			}
			get
			{
				return _MsgCode;
			}
		}
		
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[Category("新增"),Description("控件组外观编码")]
		public string InputControlsStylesCode
		{
			set 
			{
				_InputControlsStylesCode = value;
			}
			get 
			{
				return _InputControlsStylesCode;
			}
		}
		/// <summary>
		/// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[Category("新增"),Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			set 
			{
				_OperationColumnID = value;
			}
			get 
			{
				return _OperationColumnID;
			}
		}
		/// <summary>
		/// 查询条件代码
		/// </summary>
		[Category("新增"),Description("查询条件代码")]
		public string QueryConditionCode
		{
			set 
			{
				_QueryConditionCode = value;
			}
			get 
			{
				return _QueryConditionCode;
			}
		}

		/// <summary>
		/// 查询条件名称
		/// </summary>
		[Category("新增"),Description("查询条件名称")]
		public string QueryConditionName
		{
			set 
			{
				_QueryConditionName = value;
			}
			get 
			{
				return _QueryConditionName;
			}
		}
		/// <summary>
		/// 查询条件代码内容
		/// </summary>
		[Category("新增"),Description("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			set 
			{
				_QueryConditionCodeText = value;
			}
			get 
			{
				return _QueryConditionCodeText;
			}
		}

		/// <summary>
		/// 查询条件名称内容
		/// </summary>
		[Category("新增"),Description("查询条件名称内容")]
		public string QueryConditionNameText
		{
			set 
			{
				_QueryConditionNameText = value;
			}
			get 
			{
				return _QueryConditionNameText;
			}
		}
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			set 
			{
				_ServerQueryOperationObjectCode = value;
			}
			get 
			{
				return _ServerQueryOperationObjectCode;
			}
		}
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			set 
			{
				_ServerInsertOperationObjectCode = value;
			}
			get 
			{
				return _ServerInsertOperationObjectCode;
			}
		}
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			set 
			{
				_ServerUpdateOperationObjectCode = value;
			}
			get 
			{
				return _ServerUpdateOperationObjectCode;
			}
		}
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			set 
			{
				_ServerDelOperationObjectCode = value;
			}
			get 
			{
				return _ServerDelOperationObjectCode;
			}
		}
		#endregion
		//变量定义
		private string _InputControlsStylesCode = String.Empty;
		private string _QueryConditionCode = String.Empty;
		private string _QueryConditionName = String.Empty;
		private string _QueryConditionCodeText = String.Empty;
		private string _QueryConditionNameText = String.Empty;
		private string _ServerQueryOperationObjectCode = String.Empty;
		private string _ServerInsertOperationObjectCode = String.Empty;
		private string _ServerUpdateOperationObjectCode = String.Empty;
		private string _ServerDelOperationObjectCode = String.Empty;
		private string _OperationColumnID = String.Empty;
		private string _MsgCode = String.Empty;
		/// <summary>
		/// Set only when an update fails, from the Code column of the server's Exception table;
		/// RowEditChange reads it and clears it after acting on "206".
		/// </summary>
		private string ErrorCode = ""; 

		#region 方法
		/// <summary>
		/// 窗体Load事件
		/// </summary>
		private void Gy_Presentiment_Msg_LevelList_Load(object sender, System.EventArgs e)
		{
			//操作表唯一ID标识
			OperationColumnID = "MsgID";
			//对象代码
			ServerQueryOperationObjectCode = "Gy_Presentiment_Msg_Level_QueryAll";
			// These object codes tell the web service which server operation each request runs;
			// SaveRow and DeleteRowOperation pick among them.
			ServerInsertOperationObjectCode = "Gy_Presentiment_Msg_Level_Insert";
			ServerUpdateOperationObjectCode = "Gy_Presentiment_Msg_Level_Update";
			ServerDelOperationObjectCode = "Gy_Presentiment_Msg_Level_Delete";

			//控件组外观控制
			InputControlsStylesCode = "Gy_Presentiment_Msg_LevelList";
			// Uses the same code the print operations later pass, so styles and print layout share
			// one key.
			base.CommonlyInputInitialize(InputControlsStylesCode, 0);
			
			//权限(对保存、删除控制权限)
			if(SecurityOperation()==false)
			{
				//禁止删除代码
				gridInputAddRow.AllowEditing = false;
				// Without permission the grid becomes read-only and delete is disabled, so no save
				// or delete request can be started from here.
				DelButton.Enabled = false;
				
			}
			//单据数据
			AddQueryMsgCode();
		}
		/// <summary>
		/// 查询
		/// </summary>

		public void QueryOperation()
		{
			// Builds a request named by the query object code, adds the message code table, and on
			// success binds the returned "BaseSetDataTable" straight to the grid.
			AccessDataSet accessDataSet = new AccessDataSet();
			//选DataSet
			DataSet dataSetOut = null;
			DataSet dataSetQueryIn = accessDataSet.CreatInDataSet(ServerQueryOperationObjectCode);
			dataSetQueryIn.Tables.Add(new Gy_BaseAddMsgCode().AddMsgCode(MsgCode));
			dataSetOut = new DataSet();
			
			// Execute reports success as a bool and fills dataSetOut by ref; on failure the first
			// row of its Exception table carries the message shown below.
			if(StaticVariable.sZENLEREXWebService.Execute(dataSetQueryIn,ref dataSetOut))
			{
				gridInputAddRow.GridDataSource = dataSetOut.Tables["BaseSetDataTable"];
			}
			else
			{					
				MessageWindow.Show(dataSetOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 工具(顶部菜单)
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The separator buttons have no Tag, so clicks on them stop here.
			if (e.Button.Tag == null)
				return;
		
			switch(e.Button.Tag.ToString())
			{
				case "DelButton":					//删除(a)
					DeleteRowOperation();
					break;
				case "ObjectButton":
					ObjectButtonOperation();
					break;
				case "SysHelpButton":				//帮助(s)
					// Sends an F1 keystroke so that help goes through the same handling as
					// pressing the key.
					SendKeys.Send("{F1}");
					break;

				case "ExitButton":					//退出(x)
					// Moving the cursor to row 0 leaves the current row first. If that row's save
					// fails, RowEditChange puts the cursor back on it, Row is no longer 0, and the
					// form stays open instead of losing the edit.
					gridInputAddRow.Row=0;
					if(gridInputAddRow.Row==0)
						this.Close();
					break;

				case "PrintSetButton":				//设置打印

					this.PrintSetButtonOperation();
					break;

				case "PrintButton":					//打印(p)
					this.PrintButtonOperation();
					break;

				case "PrintViewButton":			//打印预览(v)
					this.PrintViewButtonOperation();
					break;
				
			}
		}
		/// <summary>
		/// 打开对象功能界面
		/// </summary>
		private void ObjectButtonOperation()
		{
			string msgCode=MsgCode.ToString().ToString();
			string msgLevel="";
			// A null MsgLevel cell (e.g. on a blank row) leaves msgLevel empty, and the check
			// below then returns without opening anything.
			if(gridInputAddRow[gridInputAddRow.Row,"MsgLevel"]!=null)
				msgLevel=gridInputAddRow[gridInputAddRow.Row,"MsgLevel"].ToString();
			if(msgCode.Trim()=="" || msgLevel.Trim()=="")
				return;
			Gy_Presentiment_Msg_ObjectList form=new Gy_Presentiment_Msg_ObjectList();
			form.MsgCode=this.MsgCode;
			form.MsgLevel=msgLevel;
			// Modal, so this form waits until the object list is closed.
			form.ShowDialog();
		}
		/// <summary>
		/// 设置打印操作
		/// </summary>
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(InputControlsStylesCode);
		}
		/// <summary>
		/// 打印预览操作
		/// </summary>
		private void PrintViewButtonOperation()
		{
			// Preview and print take the grid as the content source; print setup only needs the
			// styles code.
			base.PrintViewOperation(InputControlsStylesCode,gridInputAddRow);
		}
		/// <summary>
		/// 打印操作
		/// </summary>
		private void PrintButtonOperation()
		{
			base.PrintOperation(InputControlsStylesCode,gridInputAddRow);
		}
		/// <summary>
		/// 单元格类型为选择器时，当打开选择器时，触发此事件
		/// </summary>
		private void gridInputAddRow_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			ZENLEREX.Win.UserControl.GridInput gridInputTemp =(ZENLEREX.Win.UserControl.GridInput)sender;
			string temp="";
			if(gridInputTemp[e.Row,e.Col]!=null)
				temp=gridInputTemp[e.Row,e.Col].ToString().Trim();
			
			if(gridInputTemp.Cols[e.Col].Name == "上限" || gridInputTemp.Cols[e.Col].Name == "下限")
			{
				Gy_Presentiment_Msg_LevelList form = new Gy_Presentiment_Msg_LevelList();
			}
		}
		/// <summary>
		/// 保存行
		/// </summary>
		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			//保存操作		
			if(SaveRow(e.Row) == false)
			{
				//不保存
				e.Cancel = true;
				// Cancelling the change and resetting Row keeps the cursor on the row that failed,
				// so the user fixes it before moving on.
				gridInputAddRow.Row = e.Row;
				if(ErrorCode == "206")
				{
					// For this server error code the cursor also jumps to the "图表" column;
					// clearing ErrorCode makes this happen once per failure.
					gridInputAddRow.Col =gridInputAddRow.Cols["图表"].Index;
					ErrorCode = "";	
				}
				
			}
	
		}
		/// <summary>
		/// 保存行
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{			
			// Both limits are read from the UpperLimit and DownLimit columns of the row being
			// left.
			float upperLimit=0;     //上限
			float downLimit=0;	    //下线
			// An empty limit cell fails validation here; non-numeric text still throws on Parse.
			if(gridInputAddRow[CurrentRow,"UpperLimit"] == null || gridInputAddRow[CurrentRow,"UpperLimit"].ToString().Trim() == ""
				|| gridInputAddRow[CurrentRow,"DownLimit"] == null || gridInputAddRow[CurrentRow,"DownLimit"].ToString().Trim() == "")
			{
				// Returning false here makes RowEditChange cancel the move.
				MessageWindow.Show("上限和下限不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			upperLimit=float.Parse(gridInputAddRow[CurrentRow,"UpperLimit"].ToString());
			downLimit=float.Parse(gridInputAddRow[CurrentRow,"DownLimit"].ToString());
			
			//上限必须高于下限
			if(downLimit>=upperLimit)
			{
                // Equal values are rejected too: DownLimit 10 with UpperLimit 10 fails, while 5
                // and 10 pass on to the save.
                MessageWindow.Show("上限必须大于下限！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
				//ID为空，则为插入操作
			else if(gridInputAddRow[CurrentRow,OperationColumnID] == null)
			{
				AccessDataSet accessDataSet = new AccessDataSet();
				DataSet dataSetUpdateIn = accessDataSet.CreatInDataSet(ServerInsertOperationObjectCode);
				// The request carries the row's grid data first and the message code table second,
				// the same order as the update branch below.
				dataSetUpdateIn.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				dataSetUpdateIn.Tables.Add(new Gy_BaseAddMsgCode().AddMsgCode(MsgCode));
				DataSet dataSetOut = new DataSet();
				//获取最大行ID
				if(StaticVariable.sZENLEREXWebService.Execute(dataSetUpdateIn,ref dataSetOut))
				{
					// The server returns the new ID in a table named after the ID column (MsgID),
					// first row, column "Value". Writing it into the row means later edits of that
					// row go through update and delete goes to the server.
					gridInputAddRow[CurrentRow,OperationColumnID] = dataSetOut.Tables[OperationColumnID].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
                    MessageWindow.Show(dataSetOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				//更新操作
				AccessDataSet accessDataSet = new AccessDataSet();
				// Rows that already have an ID are sent as an update with the same two tables.
				DataSet dataSetUpdateIn = accessDataSet.CreatInDataSet(ServerUpdateOperationObjectCode);
				dataSetUpdateIn.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				dataSetUpdateIn.Tables.Add(new Gy_BaseAddMsgCode().AddMsgCode(MsgCode));
				DataSet dataSetOut = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dataSetUpdateIn,ref dataSetOut))
				{
					return true;
				}
				else
				{
                    MessageWindow.Show(dataSetOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					// Only this update failure records ErrorCode; a failed insert shows its
					// message but leaves ErrorCode unchanged.
					ErrorCode = dataSetOut.Tables["Exception"].Rows[0]["Code"].ToString().Trim();
					return false;
				}
			}
		}
		/// <summary>
		/// 删除行
		/// </summary>
		private void DeleteRowOperation()
		{
			//没有行可删除
			if(gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed || gridInputAddRow.Row == gridInputAddRow.Rows.Fixed - 1 )
			{
				// Nothing is done when the grid has only fixed rows, or when the cursor is on the
				// last fixed row (with one fixed row, row 0).
				return;
			}
			//删除新添行
			if(gridInputAddRow[gridInputAddRow.Row,OperationColumnID] == null)
			{
				// A row with no ID was never saved, so it is removed from the grid only and
				// nothing is sent to the server.
				gridInputAddRow.DelRow(gridInputAddRow.Row);
			}
			else
			{
				AccessDataSet accessDataSet = new AccessDataSet();
				DataSet dataSetUpdateIn = accessDataSet.CreatInDataSet(ServerDelOperationObjectCode);
				// The delete condition is a single Name/Value pair: "MsgID" and the row's ID,
				// which matches the ID column set in Load.
				DataTable dataTable=new DataTable("QueryCondition");
				dataTable.Columns.Add("Name");
				dataTable.Columns.Add("Value");
				DataRow dataRow=dataTable.NewRow();
				dataRow["Name"]="MsgID";
				dataRow["Value"]=gridInputAddRow[gridInputAddRow.Row,OperationColumnID];
				dataTable.Rows.Add(dataRow);
				dataSetUpdateIn.Tables.Add(dataTable);
				dataSetUpdateIn.Tables.Add(new Gy_BaseAddMsgCode().AddMsgCode(MsgCode));
				DataSet dataSetOut = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dataSetUpdateIn,ref dataSetOut)  == true)
				{
					// The grid row is removed only after the server confirms the delete; on
					// failure it stays and the message is shown.
					gridInputAddRow.DelRow(gridInputAddRow.Row);
				}
				else
				{
                    MessageWindow.Show(dataSetOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
		/// <summary>
		/// 权限(对保存、删除控制权限)
		/// </summary>
		private bool SecurityOperation()
		{
			string objCode = "Gy_Presentiment_Msg_LevelEdit";
			// A false result disables editing and deleting in Load.
			return CommonFunction.Security(objCode, false);
			
		}
		/// <summary>
		/// 添加信息代码
		/// </summary>
		private void AddQueryMsgCode()
		{
			// With a blank message code no query runs and the grid keeps its designer-set empty
			// rows.
			if(MsgCode.ToString().Trim()!="")
				QueryOperation();
		}

		private void gridInputAddRow_Click(object sender, System.EventArgs e)
		{
		}


		#endregion


	}
}
