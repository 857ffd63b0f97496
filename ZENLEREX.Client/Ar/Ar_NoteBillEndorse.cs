/*
 * Shows one note on a bill form that saves it either as a new record or, after Update, through a
 * separate update operation. OperationState drives the flow: 0 inserts, 1 updates, and 2 is
 * reached after any successful save or after Quit. On Load, ChangeFlag 1 fetches the note by
 * NoteID and sets its close type to "04", while state 2 or Copy browses through the base query
 * operation. Refer imports a note chosen in an Ar_NoteBillRefer dialog and then locks
 * EndorseCusCode when PayApplyCode holds a value. ToolState sets which of Update, Save, Quit and
 * Refer can be used in each state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime ;
using System.Resources ;
	
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// 单据票据背书
	/// </summary>
	public class Ar_NoteBillEndorse : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// Enabled in states 0 and 1, and disabled or hidden in state 2. F6 saves only while it is
		/// enabled.
		/// </summary>
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary>
		/// Puts the form into edit state 1 unless a voucher condition is recorded. ToolState
		/// enables it only in state 2 with QueryState 0.
		/// </summary>
		private System.Windows.Forms.ToolBarButton UpdateButton;
		/// <summary>
		/// Abandons edits, returning the form to state 2 and restoring its input controls.
		/// </summary>
		private System.Windows.Forms.ToolBarButton QuitButton;
		/// <summary>
		/// Separator after Update. It is created hidden and hidden again in query mode.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		/// <summary>
		/// Opens the reference dialog. ToolState enables it in state 0, disables it in state 2 with
		/// QueryState 0, and otherwise hides it.
		/// </summary>
		private System.Windows.Forms.ToolBarButton ReferButton;
		/// <summary>
		/// 必要的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// 用户所在的公司代码
		/// </summary>
		public string sCompanyID = "";

		private int iQueryState = 0;	//当前状态2：为从查询框打开的(不能修改保存)
		/// <summary>
		/// Must be set before Load. The value 1 makes Load call ChangeOperation.
		/// </summary>
		private int iChangeFlag = 0;	//修改标志

		/// <summary>
		/// 票据ID
		/// </summary>
		private string sNoteID = "" ;

		#region 构造函数
		public Ar_NoteBillEndorse()
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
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
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent ()
		{
			// Used only to load the toolbar image stream.
			System . Resources . ResourceManager r = new System . Resources . ResourceManager ( typeof ( Ar_NoteBillEndorse ) ) ;
			this . SaveButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . toolBarButton2 = new System . Windows . Forms . ToolBarButton ( ) ;
			this . ExitButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . SysHelpButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . UpdateButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . QuitButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . toolBarButton1 = new System . Windows . Forms . ToolBarButton ( ) ;
			this . toolBarButton3 = new System . Windows . Forms . ToolBarButton ( ) ;
			this . ReferButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . imageListBase . ImageStream = ( ( System . Windows . Forms . ImageListStreamer ) ( r . GetObject ( "imageListBase.ImageStream" ) ) ) ;
			// Toolbar order: Update, separator, Save, Quit, separator, Refer, separator, Help,
			// Exit.
			this . toolBarBase . Buttons . AddRange ( new System . Windows . Forms . ToolBarButton [ ] { this . UpdateButton , this . toolBarButton1 , this . SaveButton , this . QuitButton , this . toolBarButton2 , this . ReferButton , this . toolBarButton3 , this . SysHelpButton , this . ExitButton } ) ;
			this . toolBarBase . ButtonSize = new System . Drawing . Size ( 27 , 26 ) ;
			this . toolBarBase . Name = "toolBarBase" ;
			this . toolBarBase . Size = new System . Drawing . Size ( 678 , 43 ) ;
			this . toolBarBase . ButtonClick += new System . Windows . Forms . ToolBarButtonClickEventHandler ( this . toolBarBase_ButtonClick ) ;
			this . SaveButton . ImageIndex = 2 ;
			// toolBarBase_ButtonClick dispatches on these tag strings, so each tag must match a
			// case there.
			this . SaveButton . Tag = "SaveButton" ;
			this . SaveButton . Text = "保存" ;
			this . SaveButton . ToolTipText = "保存单据(F6)" ;
			this . toolBarButton2 . Pushed = true ;
			this . toolBarButton2 . Style = System . Windows . Forms . ToolBarButtonStyle . Separator ;
			this . ExitButton . ImageIndex = 13 ;
			this . ExitButton . Tag = "ExitButton" ;
			this . ExitButton . Text = "退出" ;
			this . SysHelpButton . ImageIndex = 12 ;
			this . SysHelpButton . Tag = "SysHelpButton" ;
			this . SysHelpButton . Text = "帮助" ;
			this . SysHelpButton . ToolTipText = "系统帮助信息(F1)" ;
			this . UpdateButton . ImageIndex = 1 ;
			this . UpdateButton . Tag = "UpdateButton" ;
			this . UpdateButton . Text = "修改" ;
			this . UpdateButton . Visible = true ;
			this . QuitButton . ImageIndex = 4 ;
			this . QuitButton . Tag = "QuitButton" ;
			this . QuitButton . Text = "放弃" ;
			this . QuitButton . Visible = true ;
			this . toolBarButton1 . Style = System . Windows . Forms . ToolBarButtonStyle . Separator ;
			this . toolBarButton1 . Visible = false ;
			this . toolBarButton3 . Style = System . Windows . Forms . ToolBarButtonStyle . Separator ;
			this . ReferButton . ImageIndex = 17 ;
			this . ReferButton . Tag = "ReferButton" ;
			this . ReferButton . Text = "引用" ;
			this . AutoScaleBaseSize = new System . Drawing . Size ( 6 , 14 ) ;
			// The close ID and code fields filled by GetBillIdCodeOperation, and the number code
			// "0243" it passes, are set here.
			this . BillCodeObjectCode = "NoteCloseCode" ;
			this . BillIdNumberCode = "0243" ;
			this . BillIDObjectCode = "NoteCloseID" ;
			this . ClientSize = new System . Drawing . Size ( 680 , 403 ) ;
			this . GetKyYearPeriodDateObjectCode = "BillDate" ;
			this . InputTextStylesCode = "Ar_NoteBillEndorse" ;
			this . Name = "Ar_NoteBillEndorse" ;
			this . ServerInsertOperationObjectCode = "Ar_NoteEndorse_Insert" ;
			this . ServerQueryOperationObjectCode = "Ar_NoteCh_QueryOne" ;
			// This update operation name is what SaveButtonOperation uses in state 1. Insert is
			// used in state 0, and the query operation by BrowseOperation.
			this . ServerUpdateOperationObjectCode = "Ar_NoteEndorse_Update" ;
			this . Text = "FrmBill---新增" ;
			// These subscriptions connect F6 saving, state-change handling and the Load dispatch.
			this . KeyDown += new System . Windows . Forms . KeyEventHandler ( this . Ar_NoteBillEndorse_KeyDown ) ;
			this . OperationStateChange += new System . EventHandler ( this . Ar_NoteBillEndorse_OperationStateChange ) ;
			this . Load += new System . EventHandler ( this . Ar_NoteBillEndorse_Load ) ;
		}
		#endregion

		#region 窗体属性
		/// <summary>
		/// 当前状态2：为从查询框打开的(不能修改保存)
		/// </summary>
		public int QueryState
		{
			set
			{
				iQueryState = value;
			}
			get
			{
				return iQueryState ;
			}
		}

		/// <summary>
		/// Only the value 1 is acted on by Load.
		/// </summary>
		public int ChangeFlag
		{
			set
			{
				iChangeFlag = value;
			}
			get
			{
				return iChangeFlag;
			}
		}
		/// <summary>
		/// 票据ID
		/// </summary>
		public string NoteID
		{
			set
			{
				sNoteID = value ;
			}
			get
			{
				return sNoteID ;
			}
		}
		#endregion

		#region 工具栏状态
		/// <summary>
		/// 工具栏状态
		/// </summary>
		private void ToolState()
		{
			switch(OperationState )
			{
				// A new entry can save, quit or import through Refer, but cannot enter edit mode.
				case 0:
					SaveButton.Enabled = true;
					QuitButton.Enabled = true;
					UpdateButton.Enabled = false;
					ReferButton.Enabled = true;
					break;
				// State 1 does not touch Refer, so a form coming from state 2 keeps Refer disabled
				// while editing.
				case 1:
					SaveButton.Enabled = true;
					QuitButton.Enabled = true;
					UpdateButton.Enabled = false;
					break;
				case 2:
					// QueryState 0 leaves Update as the only usable edit button. Any other value
					// hides every edit button and separator, leaving Help and Exit.
					if(QueryState == 0)
					{
						SaveButton.Enabled = false;
						QuitButton.Enabled = false;
						UpdateButton.Enabled = true;
						ReferButton.Enabled = false;
					}
					else
					{
						SaveButton.Visible = false;
						QuitButton.Visible = false;
						UpdateButton.Visible = false;
						ReferButton.Visible = false;
						toolBarButton1.Visible = false;
						toolBarButton2.Visible = false;
						toolBarButton3.Visible = false;
					}
					break;
				default:
					break;
			}		
		}
		#endregion

		#region 浏览操作
		/// <summary>
		/// 浏览操作
		/// </summary>
		private void BrowseOperation()
		{
			DataSet GetDataSet=null;
			// A false result with a non-null set shows the first Message from its "Exception"
			// table. A null set shows nothing.
			if(QueryOperation(ServerQueryOperationObjectCode, out GetDataSet))
			{
				BillBrowseData(GetDataSet,false);
				// AccRate's read-only state is set here only for a copy. After Refer it is set by
				// UptateInputControlStateData instead.
				if(Copy)
					ControlAccRate();
			}
			else
			{
				if(GetDataSet!=null)
				{
					MessageWindow.Show(GetDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion

		#region 保存操作
		/// <summary>
		/// 保存操作
		/// </summary>
		private void SaveButtonOperation()
		{
			//单据数据是否合法
			if(!BillDataValidity())
				return;
			//保存
			DataSet ReturnDS=null;
			DataSet SaveDataSet = GetBillData; //Get Bill Data
			// State 0 inserts and state 1 updates. Both move to state 2 on success and show the
			// first Message row of the returned set on failure. State 2 does nothing.
			switch(OperationState)
			{
				case 0:
					if(SaveOperation(ServerInsertOperationObjectCode, SaveDataSet, out ReturnDS))
                    {
                        OperationState = 2;
                    }
					else
					{
						MessageWindow.Show(ReturnDS.Tables[0].Rows[0]["Message"].ToString(),
							StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					break;
				case 1:
					if(SaveOperation(ServerUpdateOperationObjectCode, SaveDataSet, out ReturnDS))
                    {
                        OperationState = 2;
                    }
					else
					{
						MessageWindow.Show(ReturnDS.Tables[0].Rows[0]["Message"].ToString(),
							StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					break;
				default:
					break;
			}
		}
		#endregion

		#region 操作状态改变时操作
		/// <summary>
		/// 操作状态改变时操作
		/// </summary>
		private void Ar_NoteBillEndorse_OperationStateChange(object sender, System.EventArgs e)
		{
			//工具栏状态
			ToolState();
			
			// A bill ID and code are requested only on entering state 0, not on entering edit
			// state 1, so an edited record keeps its number.
			if(OperationState==0)
			{
				GetBillIdCodeOperation();
			}
		}
		#endregion

		#region 取得单据号操作
		/// <summary>
		/// 取得单据号操作
		/// </summary>
		private void GetBillIdCodeOperation()
		{
			string sBillID,sBillCode;
			// Needs a selected CompanyID value and the BillDate text. If GetBillIdCode returns
			// false, both fields keep their previous text.
			if(GetBillIdCode(((InputComboBox)FindControl("CompanyID")).SelectedValue.ToString(),BillIdNumberCode,FindControl("BillDate").Text,"",false,out sBillID,out sBillCode))
			{
				FindControl(BillIDObjectCode).Text = sBillID;
				FindControl(BillCodeObjectCode).Text = sBillCode;
			}
		}
		#endregion

		#region toolBarBase_ButtonClick
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separators have no tag and are ignored.
			if(e.Button.Tag==null)
				return;

			switch(e.Button.Tag.ToString())
			{
				case "UpdateButton":
					UpdateButtonOperation();
					break;
				case "QuitButton":
					QuitButtonOperation();
					break;
				case "SaveButton":
					SaveButtonOperation();
					break;
				case "ReferButton":
					ReferButtonOperation();
					break;
				
				case "SysHelpButton":
					// Help is reached by sending an F1 keystroke.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					Close();
					break;
				default:
					break;
			}	
		}
		#endregion

		#region 修改操作
		private void UpdateButtonOperation()
		{
			// Any non-blank text after trimming blocks editing, and an error is shown saying a
			// voucher has already been generated. Blank text moves the form to state 1, where Save
			// calls the update operation.
			string sVoucherCondition=((MyInputText)FindControl("VoucherCondition")).TextBoxText.ToString().Trim();
			if(sVoucherCondition!="")
				MessageWindow.Show("该背书单已生成凭证！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
				OperationState = 1;
		}
		#endregion
		#region ChangeOperation
		/// <summary>
		/// Builds an Ar_NoteBillEndorse request from the Ar_Note_QueryOne dataset plus a
		/// QueryCondition table with one row: Name "NoteID", Value the NoteID property. It runs the
		/// request through the web service. A false return leaves the form unchanged with no
		/// message.
		/// </summary>
		private void ChangeOperation()
		{
			//取得表结构
			AccessDataSet aTempAcess=new AccessDataSet();
			DataSet GetDataSetForChangeOperation=new DataSet();
			GetDataSetForChangeOperation=aTempAcess.CreatInDataSet("Ar_Note_QueryOne");
			DataTable QueryCondition=new DataTable("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			DataRow Row1 = QueryCondition.NewRow();
			Row1["Name"] = "NoteID";
			Row1["Value"] = NoteID.ToString();
			QueryCondition.Rows.Add(Row1);		
			GetDataSetForChangeOperation.Tables.Add(QueryCondition);

			DataSet ReturnDataSet;
			if(StaticVariable.sZENLEREXWebService.Execute(GetDataSetForChangeOperation, out ReturnDataSet))
			{
				BillBrowseData(ReturnDataSet, false);
				
				//票据状态 
				FindControl("NoteCloseTypeCode").Text = "04" ;
				// Overwrites the loaded bill date with StaticVariable.NewDateTime through the
				// field named by GetKyYearPeriodDateObjectCode.
				FindControl(GetKyYearPeriodDateObjectCode).Text = StaticVariable.NewDateTime.ToString();
			}
		}
		#endregion
		private void ReferButtonOperation()
		{
			// The dialog is shown modally. A null SelectData after it closes leaves the form
			// unchanged.
			Ar_NoteBillRefer tempFrmNoteBillRefer=new Ar_NoteBillRefer();
			tempFrmNoteBillRefer.GridName="gridQuery1";
			tempFrmNoteBillRefer.ShowDialog();
			if(tempFrmNoteBillRefer.SelectData!=null)
			{
				// The first table of the selection is renamed to MainTableName so its name matches
				// the form's main table before BillBrowseData reads it.
				tempFrmNoteBillRefer.SelectData.Tables[0].TableName=MainTableName;
				BillBrowseData(tempFrmNoteBillRefer.SelectData, true);

				// The field locks depend on the imported values, so they are recomputed right
				// after loading.
				UptateInputControlStateData();
			}
		}
		private void UptateInputControlStateData()
		{
			// EndorseCusCode becomes read-only when PayApplyCode holds anything other than an
			// empty string or the literal text "null". For example, a loaded "null" leaves it
			// editable.
			if(((MyInputText)FindControl("PayApplyCode")).Text!="" && ((MyInputText)FindControl("PayApplyCode")).Text!="null")
				((MyInputText)FindControl("EndorseCusCode")).ReadOnly=true;
			else
				((MyInputText)FindControl("EndorseCusCode")).ReadOnly=false;
			
			/*
			 * 币别为标本位币时不能修改手工汇率
			 */
			ControlAccRate();
		}

		#region Ar_NoteBillEndorse_Load
		private void Ar_NoteBillEndorse_Load(object sender, System.EventArgs e)
		{
			// Sets the toolbar for the opening state directly, before any state change.
			ToolState();
			//修改
			if(ChangeFlag==1)
			{
				ChangeOperation();
				//修改后恢复复制状态
				Copy = false;
			}
			//浏览
			else if(OperationState==2 || Copy)
			{
				// Runs only when ChangeFlag is not 1 and the form is in state 2 or is a copy.
				// Clearing Copy afterwards stops later browses, such as the one in
				// QuitButtonOperation, from calling ControlAccRate.
				BrowseOperation();
				Copy = false;
			}
		}
		#endregion

		#region 放弃操作
		private void QuitButtonOperation()
		{
			// Returns to state 2 and restores the input controls. The record is re-read through
			// BrowseOperation only when the base's QueryCondition is not null, so otherwise
			// nothing is reloaded from the server.
			OperationState = 2;
			BillInputControlResume();
			//放弃后修改控件状态
			if(QueryCondition!=null)
				BrowseOperation();//浏览操作
		}
		#endregion

		#region Ar_NoteBillEndorse_KeyDown
		private void Ar_NoteBillEndorse_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F6:
					// F6 follows the toolbar and saves only while Save is enabled.
					if(SaveButton.Enabled)
						SaveButtonOperation();
					break;
				default:
					break;
			}
		}
		#endregion

		#region 控制手工汇率
		/// <summary>
		/// StandardFlag must hold integer text, or int.Parse throws. 1 makes AccRate read-only, and
		/// any other value, such as 0, leaves it editable.
		/// </summary>
		private void ControlAccRate()
		{
			/*
			 * 参数表中标本位币时不能修改手工汇率
			 */
			if(int.Parse(FindControl("StandardFlag").Text)==1)
				((MyInputText)FindControl("AccRate")).ReadOnly = true;
			else
				((MyInputText)FindControl("AccRate")).ReadOnly = false;
		}
		#endregion
	}
}
