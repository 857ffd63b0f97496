/*
 * Loads one note onto a bill form and records it as a new close entry through the insert operation
 * configured in InitializeComponent. Load chooses the path: ChangeFlag 1 fetches the note by
 * NoteID and sets its close type to "01", and state 2 or a set Copy flag browses through the base
 * query operation. Entering state 0 requests a new bill ID and code, and a successful save
 * switches to state 2. Clicks and F6 are routed by button tag to save, help or exit, and ToolState
 * adjusts Save for the current OperationState and QueryState.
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
	/// 单据票据兑现
	/// </summary>
	public class Ar_NoteBillEncash : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// Enabled in state 0, then disabled or hidden in state 2 by ToolState. F6 saves only while
		/// it is enabled.
		/// </summary>
		private System.Windows.Forms.ToolBarButton SaveButton;
		/// <summary>
		/// Separator beside Save, hidden along with it when QueryState is not 0 in state 2.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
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
        /// Must be set before Load. When it is 1, Load calls ChangeOperation and skips the browse
        /// path.
        /// </summary>
        private int iChangeFlag = 0;	//修改标志

        /// <summary>
        /// 票据ID
        /// </summary>
        private string sNoteID = ""; 

		#region 构造函数
		public Ar_NoteBillEncash()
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
				if( components != null )
					components.Dispose();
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
			// Needed only to pull the toolbar image stream from this form's resources.
			System . Resources . ResourceManager r = new System . Resources . ResourceManager ( typeof ( Ar_NoteBillEncash ) ) ;
			this . SaveButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . toolBarButton2 = new System . Windows . Forms . ToolBarButton ( ) ;
			this . ExitButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . SysHelpButton = new System . Windows . Forms . ToolBarButton ( ) ;
			this . imageListBase . ImageStream = ( ( System . Windows . Forms . ImageListStreamer ) ( r . GetObject ( "imageListBase.ImageStream" ) ) ) ;
			// The buttons appear as Save, separator, Help, Exit, which is not their creation
			// order.
			this . toolBarBase . Buttons . AddRange ( new System . Windows . Forms . ToolBarButton [ ] { this . SaveButton , this . toolBarButton2 , this . SysHelpButton , this . ExitButton } ) ;
			this . toolBarBase . ButtonSize = new System . Drawing . Size ( 27 , 26 ) ;
			this . toolBarBase . Name = "toolBarBase" ;
			this . toolBarBase . Size = new System . Drawing . Size ( 678 , 43 ) ;
			this . toolBarBase . ButtonClick += new System . Windows . Forms . ToolBarButtonClickEventHandler ( this . toolBarBase_ButtonClick ) ;
			this . SaveButton . ImageIndex = 2 ;
			// The click handler matches these tag strings, so the tags must stay in step with its
			// switch.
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
			this . AutoScaleBaseSize = new System . Drawing . Size ( 6 , 14 ) ;
			// The close ID and code fields filled by GetBillIdCodeOperation, and the number code
			// "0240" passed to it, are set here.
			this . BillCodeObjectCode = "NoteCloseCode" ;
			this . BillIdNumberCode = "0240" ;
			this . BillIDObjectCode = "NoteCloseID" ;
			this . ClientSize = new System . Drawing . Size ( 680 , 403 ) ;
			this . GetKyYearPeriodDateObjectCode = "BillDate" ;
			this . InputTextStylesCode = "Ar_NoteBillEncash" ;
			this . Name = "Ar_NoteBillEncash" ;
			this . QueryConditionComObjectCode = "" ;
			this . QueryConditionObjectCode = "" ;
			// State 0 saves go to this insert operation, and BrowseOperation reads through the
			// query operation.
			this . ServerInsertOperationObjectCode = "Ar_NoteEncash_Insert" ;
			this . ServerQueryOperationObjectCode = "Ar_NoteCh_QueryOne" ;
			this . Text = "FrmBill---新增" ;
			// These subscriptions connect F6 saving, state-change handling and the Load dispatch.
			this . KeyDown += new System . Windows . Forms . KeyEventHandler ( this . Ar_NoteBillEncash_KeyDown ) ;
			this . OperationStateChange += new System . EventHandler ( this . Ar_NoteBillEncash_OperationStateChange ) ;
			this . Load += new System . EventHandler ( this . Ar_NoteBillEncash_Load ) ;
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
		/// Load compares this with 1 only. Any other value is treated as not an edit.
		/// </summary>
		public int ChangeFlag
		{
			set
			{
				iChangeFlag = value ;
			}
			get
			{
				return iChangeFlag ;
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
			// States other than 0 and 2 make no toolbar change.
			switch(OperationState)
			{
				case 0:
					SaveButton.Enabled = true;
					break;
				case 2:
					// QueryState 0 only disables Save. Any other value hides Save and the
					// separator, so the toolbar shows Help and Exit alone.
					if(QueryState == 0)
					{
						SaveButton.Enabled = false;
					}
					else
					{
						SaveButton.Visible = false;
						toolBarButton2.Visible = false;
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
			// A false result with a non-null set expects an "Exception" table and shows its first
			// Message. A null set produces no message.
			if(QueryOperation(ServerQueryOperationObjectCode, out GetDataSet))
			{
				BillBrowseData(GetDataSet,false);
				// ControlAccRate runs only for a copy, so a normal browse leaves AccRate's
				// read-only state alone.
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
			// Only state 0 has a save branch, so other states ignore Save and nothing is ever
			// updated from this form.
			int SaveType=OperationState;
			switch(SaveType)
			{
				case 0:
					// Success moves to state 2. Failure shows the Message from the first row of
					// the returned set's first table.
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
				default:
					break;
			}
		}
		#endregion

		#region 操作状态改变时操作
		/// <summary>
		/// 操作状态改变时操作
		/// </summary>
		private void Ar_NoteBillEncash_OperationStateChange(object sender, System.EventArgs e)
		{
			//工具栏状态
			ToolState();
			
			// Numbering happens on entering state 0, before any save.
			if(OperationState == 0)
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
			// Requires a selected CompanyID value and the BillDate text. If GetBillIdCode returns
			// false, both fields keep whatever they held.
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
			// Separators carry no tag and are skipped here.
			if(e.Button.Tag==null)
				return;

			switch(e.Button.Tag.ToString())
			{
				case "SaveButton":
					SaveButtonOperation();
					break;
				case "SysHelpButton":
					// Sends an F1 keystroke to reach help instead of handling it directly.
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

		#region Ar_NoteBillEncash_Load
		private void Ar_NoteBillEncash_Load(object sender, System.EventArgs e)
		{
			// Sets the toolbar for the opening state without waiting for a state change.
			ToolState();
			//修改
			if(ChangeFlag==1)
			{
				ChangeOperation();
				//修改后恢复复制状态
				Copy = false;
			}
			//浏览
			else if(OperationState == 2 || Copy)
			{
				// Runs only when ChangeFlag is not 1 and the form is in state 2 or is a copy.
				// Otherwise nothing more happens on Load.
				BrowseOperation();
				// Reset so BrowseOperation, if called again later, skips ControlAccRate.
				Copy = false;
			}
		}
		#endregion

		#region Ar_NoteBillEncash_KeyDown
		private void Ar_NoteBillEncash_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F6:
					// The key respects the Save button's Enabled state set by ToolState.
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
		/// StandardFlag text must parse as an integer, or int.Parse throws. 1 locks AccRate, and
		/// any other value, for example 2, unlocks it.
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
		#region 修改操作
		/// <summary>
		/// Sends the Ar_Note_QueryOne request with a single QueryCondition row, NoteID = the NoteID
		/// property, through the web service. Only on success does it fill the form and set the
		/// close type to "01".
		/// </summary>
		private void ChangeOperation()
		{
			//取得表结构
			AccessDataSet aTempAcess = new AccessDataSet();
			DataSet GetDataSetForChangeOperation = aTempAcess.CreatInDataSet("Ar_Note_QueryOne");
			DataTable QueryCondition = new DataTable("QueryCondition");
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
				FindControl("NoteCloseTypeCode").Text = "01" ;
				// Replaces the loaded bill date with StaticVariable.NewDateTime through the field
				// named by GetKyYearPeriodDateObjectCode.
				FindControl(GetKyYearPeriodDateObjectCode).Text = StaticVariable.NewDateTime.ToString();
			}
		}
		#endregion
	}
}
