/*
 * Runs the fixed-asset card window as a bill form. Toolbar buttons and keyboard shortcuts
 * dispatch, by tag or key, to operation methods that add, edit, save, delete, page through and
 * reload cards through the server operation codes set on the form. The operation state (0 add, 1
 * edit, 2 browse) that these methods set drives ToolState, which the OperationStateChange handler
 * reruns to enable or hide buttons. As the user leaves input fields, the leave handler recomputes
 * derived values such as home-currency cost, salvage value, net value and depreciation periods,
 * and BillDataValidated checks their ranges before each save. Ledger settings come from a
 * Gdzc_Common built per call from sCompanyID, which the Load handler reads first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Client.Gdzc;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// ZENLEREX_Gdzc_CardAddnew 的摘要说明。
	/// </summary>
	public class Gdzc_CardAddNew : FrmBill
	{
		#region 按钮
		/// <summary>
		/// Each button's Tag string, set in InitializeComponent, is the key that
		/// toolBarBase_ButtonClick and SecurityOperation switch on. A Tag that matches no case in
		/// the click handler leaves the button doing nothing.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
        /// <summary>
        /// toolBarButton1, toolBarButton2 and toolBarButton3 are separators with no Tag, so the
        /// click handler ignores them.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton HeadRowButton;
		private System.Windows.Forms.ToolBarButton TopRowButton;
		private System.Windows.Forms.ToolBarButton DownRowButton;
		private System.Windows.Forms.ToolBarButton EndRowButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		#endregion
		#region 变量
		/// <summary>
		/// The ledger's foreign currency code, filled by CurrentDefault. The leave handler and
		/// InputTextEditState compare it with the ForeignCurrCode input box to decide whether
		/// AccRate is read-only. It is distinct from the _ForeignCurrCode backing field below.
		/// </summary>
		private string ForeignCurrCode;
		private string _SortCode = "";
		public string sSortCode
		{
			get
			{
				return _SortCode;
			}
			set
			{
				_SortCode = value;
			}
		}
		private string _ForeignCurrCode;
		private string _ForeignCurrName;
		public string sForeignCurrCode
		{
			get
			{
				return _ForeignCurrCode;
			}
			set
			{
				_ForeignCurrCode = value;
			}
		}
		public string sForeignCurrName
		{
			get
			{
				return _ForeignCurrName;
			}
			set
			{
				_ForeignCurrName = value;
			}
		}
		/// <summary>
		/// Company key read from the CompanyID combo in the Load handler. Every Gdzc_Common built
		/// in this class receives it, so the ledger lookups depend on Load having run first.
		/// </summary>
		private string sCompanyID;
		#endregion

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set through QueryState. Any nonzero value makes ToolState hide the editing and paging
		/// buttons while in browse state.
		/// </summary>
		private int iQueryState=0;//0没查询和保存状态1已查询状态
		public Gdzc_CardAddNew()
		{
			InitializeComponent();
		}      

		/// <summary>
		/// Designer components are disposed only on an explicit dispose; FrmBill then releases its
		/// own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Adds the toolbar buttons in display order: the add, update and delete group, a
		/// separator, save and abandon, a separator, the four paging buttons, a separator, then
		/// help and exit. It also sets the form's object codes, which are the control names and
		/// server operation codes this class passes to QueryOperation, SaveOperation,
		/// DeleteOperation, GetBillIdCode and FindControl.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_CardAddNew));
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.UpdateButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.QuitButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.HeadRowButton = new System.Windows.Forms.ToolBarButton();
            this.TopRowButton = new System.Windows.Forms.ToolBarButton();
            this.DownRowButton = new System.Windows.Forms.ToolBarButton();
            this.EndRowButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.toolBarButton1,
            this.SaveButton,
            this.QuitButton,
            this.toolBarButton3,
            this.HeadRowButton,
            this.TopRowButton,
            this.DownRowButton,
            this.EndRowButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(678, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 0;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // UpdateButton
            // 
            this.UpdateButton.ImageIndex = 1;
            this.UpdateButton.Tag = "UpdateButton";
            this.UpdateButton.Text = "修改";
            this.UpdateButton.ToolTipText = "修改当前单据(F3)";
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 3;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删除";
            // 
            // SaveButton
            // 
            this.SaveButton.ImageIndex = 2;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.ToolTipText = "保存单据(F6)";
            // 
            // QuitButton
            // 
            this.QuitButton.ImageIndex = 4;
            this.QuitButton.Tag = "QuitButton";
            this.QuitButton.Text = "放弃";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Pushed = true;
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // HeadRowButton
            // 
            this.HeadRowButton.ImageIndex = 8;
            this.HeadRowButton.Tag = "HeadRowButton";
            this.HeadRowButton.Text = "首张";
            this.HeadRowButton.ToolTipText = "定位首张单据(Ctrl+Home)";
            // 
            // TopRowButton
            // 
            this.TopRowButton.ImageIndex = 9;
            this.TopRowButton.Tag = "TopRowButton";
            this.TopRowButton.Text = "上张";
            this.TopRowButton.ToolTipText = "定位上张单据(Ctrl+PageUp)";
            // 
            // DownRowButton
            // 
            this.DownRowButton.ImageIndex = 10;
            this.DownRowButton.Tag = "DownRowButton";
            this.DownRowButton.Text = "下张";
            this.DownRowButton.ToolTipText = "定位下张单据(Ctrl+PageDown)";
            // 
            // EndRowButton
            // 
            this.EndRowButton.ImageIndex = 11;
            this.EndRowButton.Tag = "EndRowButton";
            this.EndRowButton.Text = "末张";
            this.EndRowButton.ToolTipText = "定位末张单据(Ctrl+End)";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Pushed = true;
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 13;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 12;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // Gdzc_CardAddNew
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "AssetCode";
            this.BillIDObjectCode = "CardID";
            this.BillIdNumberCode = "0501";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.GetKyYearPeriodDateObjectCode = "KjYearPeriodDate";
            this.GridInputName = "";
            this.InputTextStylesCode = "Gdzc_Card";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Gdzc_CardAddNew";
            this.QueryConditionComObjectCode = "CardID";
            this.QueryConditionObjectCode = "CardID";
            this.ServerDelOperationObjectCode = "Gdzc_CardAddnew_DeleteOperation";
            this.ServerInsertOperationObjectCode = "Gdzc_CardAddnew_InsertOperation";
            this.ServerQueryOperationObjectCode = "Gdzc_CardAddnew_QueryOneOperation";
            this.ServerUpdateOperationObjectCode = "Gdzc_CardAddnew_UpdateOperation";
            this.Text = "FrmBill---新增";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gdzc_CardAddnew_KeyDown);
            this.InputTextTextChangedLeave += new System.EventHandler(this.Gdzc_CardAddnew_InputTextTextChangedLeave);
            this.Load += new System.EventHandler(this.Gdzc_CardAddnew_Load);
            this.OperationStateChange += new System.EventHandler(this.Gdzc_CardAddnew_OperationStateChange);
            this.ButtonClick += new System.EventHandler(this.Gdzc_CardAddNew_ButtonClick);

		}

		#region 自定义函数
		/// <summary>
		/// Lets a caller set iQueryState; ToolState reads it each time it runs.
		/// </summary>
		public int QueryState
		{
			get
			{
				return iQueryState;
			}
			set
			{
				iQueryState=value;
			}
		}
		/// <summary>
		/// Sets the toolbar for the current OperationState. Add (0) and edit (1) allow only save
		/// and abandon, while browse (2) allows add, update, delete and paging. In browse with a
		/// nonzero query state the buttons are hidden instead, leaving only help and exit visible,
		/// and nothing in this class makes them visible again. Any other state value changes
		/// nothing.
		/// </summary>
		private  void ToolState()
		{
			switch (this.OperationState)//增加状态
			{
				case 0:
					this.AddButton.Enabled=false;
					this.UpdateButton.Enabled =false;
					this.DelButton.Enabled =false;
					this.SaveButton.Enabled =true;
					this.QuitButton.Enabled =true;
					this.HeadRowButton.Enabled =false;
					this.TopRowButton.Enabled =false;
					this.DownRowButton.Enabled =false;
					this.EndRowButton.Enabled =false;
					break;
				case 1://编辑状态
					this.AddButton.Enabled=false;
					this.UpdateButton.Enabled =false;
					this.DelButton.Enabled =false;
					this.SaveButton.Enabled =true;
					this.QuitButton.Enabled =true;
					this.HeadRowButton.Enabled =false;
					this.TopRowButton.Enabled =false;
					this.DownRowButton.Enabled =false;
					this.EndRowButton.Enabled =false;
					break;
				case 2://浏览状态
					if(iQueryState==0)
					{
						this.AddButton.Enabled=true;
						this.UpdateButton.Enabled =true;
						this.DelButton.Enabled =true;
						this.SaveButton.Enabled =false;
						this.QuitButton.Enabled =false;
						this.HeadRowButton.Enabled =true;
						this.TopRowButton.Enabled =true;
						this.DownRowButton.Enabled =true;
						this.EndRowButton.Enabled =true;
					}
					else
					{
						AddButton.Visible = false;
						UpdateButton.Visible = false;
						DelButton.Visible = false;
						SaveButton.Visible = false;
						QuitButton.Visible = false;
						HeadRowButton.Visible = false;
						TopRowButton.Visible = false;
						DownRowButton.Visible = false;
						EndRowButton.Visible = false;
						toolBarButton1.Visible = false;
                        toolBarButton2.Visible = false;
                        toolBarButton3.Visible = false;
						toolBarButton3.Visible = false;
					}
					break;
			}
		}
		/// <summary>
		/// Loads the card named by the current query condition through the server query operation
		/// and displays it. If the load fails in browse state, the inputs are reset before the
		/// server's Exception message is shown. If the call returned no dataset at all, no message
		/// is shown.
		/// </summary>
		private void  BrowseOperation()
		{
			DataSet curQueryDataSet,MaxDataSet;
			DataTable curSortCodeTable;
			DataRow SortCodeRow;
			if (this.QueryOperation(ServerQueryOperationObjectCode,out curQueryDataSet))
			{
				this.BillBrowseData(curQueryDataSet,false);
			
#region Copy状态时，可以新增资产日志
				// When copying a card, the copy gets the asset code the server returns for its
				// SortCode instead of keeping the source card's code.
				if (this.Copy)
				{
					// The request carries the operation name plus a QueryCondition table of
					// Name/Value rows. Here that table holds the single pair SortCode = trimmed
					// SortCode text, the same request that MaxBillCode builds.
					MaxDataSet = new AccessDataSet().CreatInDataSet("Gdzc_CardAddnew_GetMaxAssetCodeOperation");
					curSortCodeTable = new DataTable("QueryCondition");
					curSortCodeTable.Columns.Add("Name");
					curSortCodeTable.Columns.Add("Value");
					SortCodeRow = curSortCodeTable.NewRow();
					SortCodeRow["Name"] = "SortCode";
					SortCodeRow["Value"] = this.FindControl("SortCode").Text.Trim();
					curSortCodeTable.Rows.Add(SortCodeRow);
					MaxDataSet.Tables.Add(curSortCodeTable);
					DataSet MaxDataSetRead;
					if (StaticVariable.sZENLEREXWebService.Execute(MaxDataSet,out MaxDataSetRead)==true)
					{
						((MyInputText)this.FindControl("AssetCode")).TextBoxText=MaxDataSetRead.Tables["MaxAssetCode"].Rows[0]["AssetCode"].ToString().Trim();
					}
					else
					{
						MessageWindow.Show(MaxDataSetRead.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
#endregion
			}
			else
			{
				// Inputs are reset after a failed load only in browse state; in add state the
				// entered data is left in place.
				if (OperationState==2)
					this.BillInputControlResume();
				if (curQueryDataSet!=null)
					MessageWindow.Show(curQueryDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}
		/// <summary>
		/// Saving passes two gates: the base BillDataValidity check, then the card-specific
		/// BillDataValidated. If either fails, the method returns and nothing is sent. State 0
		/// inserts, states 1 and 2 update, and a successful save returns the form to browse state
		/// 2. A failed save shows the Message in the first row of the reply's first table.
		/// </summary>
		private void  SaveButtonOperation()
		{
			if (!BillDataValidity())
				return;

			// 自定义数据有效性检查
			if (!BillDataValidated())
				return;

			DataSet curSaveDataSet;
			// Bill data is captured only after validation, because BillDataValidated can write
			// KjYearPeriodDate and the saved bill must include that value.
			DataSet curBill=GetBillData;

			switch (OperationState)
			{
				case 0:		//添加状态
					if (SaveOperation(ServerInsertOperationObjectCode,curBill,out curSaveDataSet))
					    OperationState=2;
					else
						MessageWindow.Show(curSaveDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case 1:		//编辑状态
					if (SaveOperation(ServerUpdateOperationObjectCode,curBill,out curSaveDataSet))
						OperationState=2;
					else
						MessageWindow.Show(curSaveDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case 2:		//浏览状态
					if (SaveOperation(ServerUpdateOperationObjectCode,curBill,out curSaveDataSet))
						OperationState=2;
					else
						MessageWindow.Show(curSaveDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
			}
		}
		/// <summary>
		/// Deletes the loaded card after the user confirms. A CardID control holding the text
		/// "null" means no card is loaded, and an empty query condition makes the method return
		/// silently. After a successful delete, the inputs are reset and, if a query condition is
		/// still present, BrowseOperation reloads from it.
		/// </summary>
		private void DelButtonOperation()
		{
			DataSet curDeleteDataSet;
			if (FindControl(QueryConditionObjectCode).Text.Trim()=="null")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				if (QueryCondition==null)
					return;
				if (MessageWindow.Show("是否删除当前卡片？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
					return;

				if (this.DeleteOperation(ServerDelOperationObjectCode,out curDeleteDataSet))
				{
					BillInputControlResume();
					if (QueryCondition!=null)
						BrowseOperation();
					
				}
				else
					MessageWindow.Show(curDeleteDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);	
			}
		}
		/// <summary>
		/// Editing starts only when a card is loaded; InputTextEditState then decides how much of
		/// the card may change.
		/// </summary>
		private void UpdateButtonOperation()
		{
			
			if (FindControl(QueryConditionObjectCode).Text.Trim()=="null")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				InputTextEditState();
			}
			
		}
		/// <summary>
		/// Abandons an add or edit by returning to browse state, resetting the inputs and reloading
		/// the current card if there is one. This discards unsaved changes from the screen.
		/// </summary>
		private void QuitButtonOperation()
		{
			OperationState=2;
			BillInputControlResume();
			if (QueryCondition!=null)
				BrowseOperation();
		}
        /// <summary>
        /// Keeps the toolbar in step with each operation state change that the form reports.
        /// </summary>
        private void Gdzc_CardAddnew_OperationStateChange(object sender, EventArgs e)
        {
            ToolState();
        }
		/// <summary>
		/// Each paging method moves the base record pointer and reloads only when the move
		/// succeeded.
		/// </summary>
		private void HeadRowButtonOperation()
		{
			if (HeadPage())
				BrowseOperation();		
		}
		private void EndRowButtonOperation()
		{
			if (EndPage())
				BrowseOperation();	
		}
		/// <summary>
		/// If stepping back fails, the pointer is moved to the first card and that card is shown,
		/// so a failed step still lands on a card.
		/// </summary>
		private void TopRowButtonOperation()
		{
			if (TopPage())
				BrowseOperation();
			else if (HeadPage())	// 调整指针成功
				BrowseOperation();
				
		}
		/// <summary>
		/// Mirrors the previous method: if stepping forward fails, the method falls back to the
		/// last card.
		/// </summary>
		private void DownRowButtonOperation()
		{
			if (DownPage())
				BrowseOperation();
			else if (EndPage())		// 调整指针成功
				BrowseOperation();
		}
		#endregion

		#region 事件函数
		/// <summary>
		/// Dispatches toolbar clicks by the button's Tag. Every tagged click passes
		/// SecurityOperation first, which restricts only add, update and delete. Help is raised by
		/// sending F1 to the focused control, and exit closes the form.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag==null) 
				return;
			if (SecurityOperation(sender,e.Button.Tag.ToString())==false)
				return;
			switch(e.Button.Tag.ToString())
			{
				case "AddButton":
					this.OperationState=0;
					// A new bill ID is fetched before defaults are applied. F5 does the same.
					GetBillIdCodeOperation();
					CurrentDefault();
					break;
				case "UpdateButton":
                    UpdateButtonOperation();
					break;
				case "QuitButton":
					QuitButtonOperation();
					break;
				case "SaveButton":
					SaveButtonOperation();
					break;
				case "DelButton":
					DelButtonOperation();
					break;
				case "HeadRowButton":
					HeadRowButtonOperation();
					break;
				case "EndRowButton":
					EndRowButtonOperation();
					break;
				case "TopRowButton":
					TopRowButtonOperation();
					break;
				case "DownRowButton":
					DownRowButtonOperation();
					break;
				case "SysHelpButton":
                    SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
			}
			
		}

		/// <summary>
		/// The order of steps matters here. ToolState runs first so the toolbar matches the initial
		/// state, and sCompanyID is read before any Gdzc_Common is built. A card opened in browse
		/// or copy mode is loaded, and copy mode is then switched off so later reloads do not
		/// replace AssetCode again. Ledger currency defaults come next, and a new card also gets a
		/// bill ID and its accounting period.
		/// </summary>
		private void Gdzc_CardAddnew_Load(object sender, System.EventArgs e)
		{
			ToolState();
			sCompanyID=((InputComboBox)FindControl("CompanyID")).Value.ToString().Trim();
			if(OperationState==2 || this.Copy)
			{
				BrowseOperation();
					// A copied card whose DeprMethodCode is "05" needs its workload fields
					// writable, in the same way DeprMethod unlocks them.
					if (Copy && ((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim() == "05")
				{
					((MyInputText)FindControl("JobUnit")).ReadOnly=false;
					((MyInputText)FindControl("JobTotal")).ReadOnly=false;
					((MyInputText)FindControl("UsedJobTotal")).ReadOnly=false;
				}
                Copy = false;
			}

			CurrentDefault();
			if(OperationState==0)
			{
				GetBillIdCodeOperation();
				Gdzc_Common obj=new Gdzc_Common(sCompanyID);
				string CurrentYear=obj.CurrentYear;
				// Adding 100 pads the period to two digits. Period 3 gives 103, and Substring(1,2)
				// yields "03", so the field reads the year followed by ".03"; period 12 gives 112
				// and "12".
				int CurrentPeriodInt=100+int.Parse(obj.CurrentPeriod);
				FindControl("KjYearPeriod").Text=CurrentYear.Trim()+"."+CurrentPeriodInt.ToString().Trim().Substring(1,2);

			}
		}

		/// <summary>
		/// Keyboard equivalents of the toolbar. Each key acts only while its matching button is
		/// enabled, so the shortcuts follow ToolState. F5 and F3 check permission as the toolbar
		/// does. F6 saves without calling SecurityOperation, which would pass a save anyway. The
		/// paging keys require Ctrl to be held.
		/// </summary>
		private void Gdzc_CardAddnew_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) 
			{
				case Keys.F5:
					if (this.AddButton.Enabled==true)
					{
						if (SecurityOperation(sender,this.AddButton.Tag.ToString())==false)
							return;
						this.OperationState=0;
						GetBillIdCodeOperation();
						CurrentDefault();
					}
					break;
				case Keys.F3:
					if (this.UpdateButton.Enabled==true)
					{
						if (SecurityOperation(sender,this.UpdateButton.Tag.ToString())==false)
							return;
						
						UpdateButtonOperation();

					}
					break;
				case Keys.F6:
					if (this.SaveButton.Enabled==true)
						SaveButtonOperation();
					break;
				case Keys.PageDown:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						if (this.DownRowButton.Enabled==true)
							DownRowButtonOperation();
					}
					break;
				case Keys.PageUp:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						if (this.TopRowButton.Enabled==true)
							TopRowButtonOperation();
					}
					break;
				case Keys.Home:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						if (this.HeadRowButton.Enabled==true)
							this.HeadRowButtonOperation();
					}
					break;
				case Keys.End:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						if (this.EndRowButton.Enabled==true)
							EndRowButtonOperation();
					}
					break;
				// F1 does nothing in this handler; the help button raises this key through
				// SendKeys.
				case Keys.F1:
					break;
			}
		}
		/// <summary>
		/// Card-specific save checks run in order, and the first failure shows a message and
		/// returns false, usually after clearing and focusing the offending field. In add or edit
		/// state the accounting period is checked by JudgeCurrentPeriod. In browse state an empty
		/// KjYearPeriodDate is filled with the current period's begin date.
		/// </summary>
		private bool BillDataValidated()
		{
			//核算期
			if (this.OperationState!=2)
			{
				if (!JudgeCurrentPeriod())
					return false;
			}
			else
			{
				Gdzc_Common obj=new Gdzc_Common(sCompanyID);
				if (this.FindControl("KjYearPeriodDate").Text==null || this.FindControl("KjYearPeriodDate").Text=="")
					this.FindControl("KjYearPeriodDate").Text=obj.CurrentBeginDate;
			}

			//判断是否折旧期间不能大于使用年限
			if(((MyInputText)FindControl("DeprPeriods")).TextBoxText.Trim()!="" && ((MyInputText)FindControl("UseYears")).TextBoxText.Trim()!="")
			{
				// Depreciated periods may not exceed the useful life in months. For example,
				// UseYears 5 and UseMonths 6 allow 66, so 67 is rejected. An empty UseMonths
				// counts as 0, and the check is skipped when DeprPeriods or UseYears is empty.
				int UseMonth=0;
				if(((MyInputText)FindControl("UseMonths")).TextBoxText.ToString()!="")
					UseMonth=int.Parse(((MyInputText)FindControl("UseMonths")).TextBoxText.ToString());

				if(int.Parse(((MyInputText)FindControl("DeprPeriods")).TextBoxText.ToString()) > int.Parse(((MyInputText)FindControl("UseYears")).TextBoxText.ToString())*12+UseMonth)
				{
					MessageWindow.Show("已折旧期间数不能大于使用年限！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					((MyInputText)FindControl("DeprPeriods")).TextBoxText="";
					((MyInputText)FindControl("DeprPeriods")).Focus();
					return false;
				}
			}
			// ComputeOne sets Equity to FaValue minus DeprSum, so a negative value means
			// accumulated depreciation exceeds cost. That is why DeprSum is the field cleared
			// here.
			if (decimal.Parse(((MyInputText)FindControl("Equity")).TextBoxText.ToString())<0)
			{
				MessageWindow.Show("累计折旧不能大于原值本币！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((MyInputText)FindControl("DeprSum")).TextBoxText="";
				((MyInputText)FindControl("DeprSum")).Focus();
				return false;
			}
			// Impairment is compared with net value only when both are positive. For example,
			// DeValue 900 against Equity 800 fails.
			if (decimal.Parse(((MyInputText)FindControl("DeValue")).TextBoxText.ToString())>0 && decimal.Parse(((MyInputText)FindControl("Equity")).TextBoxText.ToString())>0 && decimal.Parse(((MyInputText)FindControl("DeValue")).TextBoxText.ToString())>decimal.Parse(((MyInputText)FindControl("Equity")).TextBoxText.ToString()))
			{
				MessageWindow.Show("\"减值准备\"不能大于\"资产净值\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((MyInputText)FindControl("DeValue")).TextBoxText="";
				((MyInputText)FindControl("DeValue")).Focus();
				return false;
			}
			// Used workload must stay within total workload, but only when DeprMethodCode is "05"
			// and both workloads are positive.
			if (((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim()=="05" && decimal.Parse(((MyInputText)FindControl("UsedJobTotal")).TextBoxText.ToString())>0 && decimal.Parse(((MyInputText)FindControl("JobTotal")).TextBoxText.ToString())>0 && decimal.Parse(((MyInputText)FindControl("UsedJobTotal")).TextBoxText.ToString())>decimal.Parse(((MyInputText)FindControl("JobTotal")).TextBoxText.ToString()))
			{
				MessageWindow.Show("\"累计工作量\"不能大于\"工作总量\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((MyInputText)FindControl("UsedJobTotal")).TextBoxText="";
				((MyInputText)FindControl("UsedJobTotal")).Focus();
				return false;
			}
			// ComputeOne sets SalvageValue to FaValue × SalvageRate. So for a positive FaValue,
			// any SalvageRate above 1 trips this check before the rate range check below.
			if (decimal.Parse(((MyInputText)FindControl("SalvageValue")).TextBoxText.ToString())>decimal.Parse(((MyInputText)FindControl("FaValue")).TextBoxText.ToString()))
			{
				MessageWindow.Show("\"净残值\"不能大于\"原值本币\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((MyInputText)FindControl("SalvageValue")).TextBoxText="";
				((MyInputText)FindControl("SalvageValue")).Focus();
				return false;
			}

			//残值率和折旧率的范围
			if (decimal.Parse(((MyInputText)FindControl("SalvageRate")).TextBoxText.ToString())>1 || decimal.Parse(((MyInputText)FindControl("SalvageRate")).TextBoxText.ToString())<0)
			{
				// The accepted range is 0 to 1 inclusive, and rates below 0 also land on this
				// message.
				MessageWindow.Show("\"净残值率\"不能大于1！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((MyInputText)FindControl("SalvageRate")).TextBoxText="";
				((MyInputText)FindControl("SalvageRate")).Focus();
				return false;
			}
			// A nonzero DeprRate must lie between 0 and 1. A zero rate is accepted unless
			// DeprMethodCode is "03", which requires a rate.
			if (decimal.Parse(FindControl("DeprRate").Text.Trim())!=0)
			{
				if (decimal.Parse(((MyInputText)FindControl("DeprRate")).TextBoxText.ToString())>1 || decimal.Parse(((MyInputText)FindControl("DeprRate")).TextBoxText.ToString())<0)
				{
					MessageWindow.Show("\"月折旧率\"不能大于1！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					((MyInputText)FindControl("DeprRate")).TextBoxText="";
					((MyInputText)FindControl("DeprRate")).Focus();
					return false;
				}
			}
			else if(FindControl("DeprMethodCode").Text.Trim()=="03")
			{
                MessageWindow.Show("\"月折旧率\"不能为空、零！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				FindControl("DeprRate").Focus();
				return false;
			}
            return true;
		}
		#region 核算时期
		/// <summary>
		/// Used only for add and edit saves. It requires an entry date and refuses when the current
		/// period has already been depreciated and CardType is at index 0. On success it stamps
		/// KjYearPeriodDate with the current period's begin date, so the saved card is dated in
		/// that period.
		/// </summary>
		bool JudgeCurrentPeriod()
		{
			if(FindControl("EnterAccCountDate").Text.ToString().Trim()=="" || FindControl("EnterAccCountDate").Text==null)
			{
				MessageWindow.Show("\"入帐日期\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				FindControl("EnterAccCountDate").Focus();
				return false;
			}

			DateTime bDate=Convert.ToDateTime(((MyInputText)FindControl("EnterAccCountDate")).TextBoxText.ToString());
			Gdzc_Common obj=new Gdzc_Common(sCompanyID);
			DateTime sDate=Convert.ToDateTime(obj.CurrentBeginDate);
			DateTime eDate=Convert.ToDateTime(obj.CurrentEndDate);

			DateTime MAxTime=Convert.ToDateTime(obj.CurrentMaxDateTime);

			if(obj.CurrentDeprFlag()==true && ((InputComboBox)FindControl("CardType")).SelectedIndex==0)
			{
				MessageWindow.Show("当前会计期间已经计提折旧,不能保存！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			FindControl("KjYearPeriodDate").Text=sDate.ToShortDateString();
			return true;
		}
		#endregion

		#endregion
		/// <summary>
		/// 事件处理函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		#region 事件处理函数
		private void Gdzc_CardAddnew_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			// Recomputes dependent fields when an input loses focus after a change, choosing the
			// work by the control's Name. The order within a case matters: ComputeFaValue runs
			// before ComputeOne because ComputeOne reads the FaValue that ComputeFaValue writes. A
			// change of SortCode also reapplies the workload-field locking from DeprMethod and
			// fetches a new AssetCode.
			MyInputText oInputText =(MyInputText)sender;
			string strKey = oInputText.Name;
			switch(strKey)
			{
				case "SortCode":
					DeprMethod();
					ComputeOne();
					MaxBillCode();
					break;

				case "ForeignCurrCode":
					// AccRate is locked when the chosen currency is the ledger's foreign currency,
					// whose rate CurrentDefault filled. It stays editable for any other currency,
					// including whenever ForeignCurrCode is null.
					if(ForeignCurrCode!=null && ((MyInputText)FindControl("ForeignCurrCode")).TextBoxText.Trim()==ForeignCurrCode.Trim())
						((MyInputText)FindControl("AccRate")).ReadOnly=true;
					else
						((MyInputText)FindControl("AccRate")).ReadOnly=false;
					ComputeFaValue();
					ComputeOne();
					break;

				case "AccRate":
					ComputeFaValue();
					ComputeOne();
					break;
				case "FaValueForeign":
					ComputeFaValue();
					ComputeOne();
					break;
				case "SalvageRate":
					ComputeOne();
					break;
				case "FaValue":
					ComputeOne();
					break;
				case "DeprSum":
					ComputeOne();
					break;
				case "DeValue":
					ComputeOne();
					break;
				case "DeprMethodCode":
					DeprMethod();
					break;
				case "JobTotal":
					ComputeLeftJob();
					break;
				case "UsedJobTotal":
					ComputeLeftJob();
					break;
				case "DeptCode":
					break;
				case "StartUseDate":
					GetDeprPeriods();
					break;
				case "EnterAccCountDate":
					ComputeDeprPeriods();
					break;
			}
		
		}
		//单张卡片的累计折旧
		private void ComputeOne()
		{
			//原值本币
			decimal FVal=decimal.Parse(((MyInputText)this.FindControl("FaValue")).TextBoxText.ToString());
			//累计折旧
			decimal Dsum=decimal.Parse(((MyInputText)this.FindControl("DeprSum")).TextBoxText.ToString());
			// Worked example: FaValue 10000, DeprSum 2000, DeValue 500 and SalvageRate 0.05 give
			// SalvageValue 500, Equity 8000 and AccountValue 7500. All four inputs are parsed with
			// decimal.Parse on every call.
			decimal Dvalue=decimal.Parse(((MyInputText)this.FindControl("DeValue")).TextBoxText.ToString());
			//残值率
			decimal SVal=decimal.Parse(((MyInputText)this.FindControl("SalvageRate")).TextBoxText.ToString());
			//净残值
			decimal SalValue=FVal*SVal;
            // Only the salvage value passes through MoneyDeci; Equity and AccountValue are written
            // as computed.
            SalValue = CommonFunction.MoneyDeci(SalValue);
			FindControl("SalvageValue").Text=SalValue.ToString();

			//资产净值
			decimal EValue=FVal-Dsum;
			// BillDataValidated reads this Equity value to detect depreciation above cost and to
			// bound DeValue.
			FindControl("Equity").Text=EValue.ToString();

            //资产账面值(Dvalue:是减值准备)
			decimal AValue=FVal-Dsum-Dvalue;
			FindControl("AccountValue").Text=AValue.ToString();
		}
		//原币转换计算原值本币
		private void ComputeFaValue()
		{
			//账套汇率
			decimal accRate=decimal.Parse(((MyInputText)this.FindControl("AccRate")).TextBoxText.ToString());

			//原值原币
			decimal ofaValue=decimal.Parse(((MyInputText)this.FindControl("FaValueForeign")).TextBoxText.ToString());

			//始值本币
			decimal Value=ofaValue*accRate;
            // Home-currency cost is the foreign cost times AccRate, so 1000 at a rate of 6.5 gives
            // 6500, which then passes through MoneyDeci before being written to FaValue.
            Value = CommonFunction.MoneyDeci(Value);
			FindControl("FaValue").Text=Value.ToString();
		}

		private void ComputeLeftJob()
		{
			//工作总量
			decimal JobTotal=decimal.Parse(((MyInputText)this.FindControl("JobTotal")).TextBoxText.ToString());

			//累计工作量
			decimal UsedJob=decimal.Parse(((MyInputText)this.FindControl("UsedJobTotal")).TextBoxText.ToString());

			//剩余工作总量
			decimal LeftJobTotal=JobTotal-UsedJob;
			// Remaining workload is total minus used, so 1000 − 300 writes 700. A negative result
			// is written as it is.
			FindControl("LeftJobTotal").Text=LeftJobTotal.ToString();
		}

		//折旧方法
		private void DeprMethod()
		{
			// Method "05" unlocks the three workload fields and makes JobUnit and JobTotal
			// required. Any other method clears, locks and un-requires them, so switching away
			// from "05" discards any workload values already entered.
			if(((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim()=="05")
			{
				((MyInputText)FindControl("JobUnit")).ReadOnly=false;
				((MyInputText)FindControl("JobTotal")).ReadOnly=false;
				((MyInputText)FindControl("UsedJobTotal")).ReadOnly=false;

				((MyInputText)FindControl("JobUnit")).NotAllowEmpty=true;
				((MyInputText)FindControl("JobTotal")).NotAllowEmpty=true;
			}
			else
			{
				((MyInputText)FindControl("JobUnit")).TextBoxText="";
				((MyInputText)FindControl("JobTotal")).TextBoxText="";
				((MyInputText)FindControl("UsedJobTotal")).TextBoxText="";
				((MyInputText)FindControl("JobUnit")).ReadOnly=true;
				((MyInputText)FindControl("JobTotal")).ReadOnly=true;
				((MyInputText)FindControl("UsedJobTotal")).ReadOnly=true;
				((MyInputText)FindControl("JobUnit")).NotAllowEmpty=false;
				((MyInputText)FindControl("JobTotal")).NotAllowEmpty=false;
			}
		}
		//根据会计日期判断录入状态
		private void InputTextEditState()
		{
			// Decides how much of a loaded card may be edited. If its period date lies within the
			// current period (begin and end inclusive), and either that period is not yet
			// depreciated or CardType is not at index 0, full editing starts with EditState "0".
			// In all other cases EditState becomes "1" and only descriptive fields such as Model,
			// Supplier, StartUseDate and Memo are unlocked. Saving from that limited mode goes
			// through the update path in SaveButtonOperation's case 2.
			DateTime bDate=Convert.ToDateTime(((MyInputText)FindControl("KjYearPeriodDate")).TextBoxText.ToString());
			Gdzc_Common obj=new Gdzc_Common(sCompanyID);
			DateTime sDate=Convert.ToDateTime(obj.CurrentBeginDate);
			DateTime eDate=Convert.ToDateTime(obj.CurrentEndDate);

			if(bDate>=sDate && bDate<=eDate)
			{
                if (obj.CurrentDeprFlag() == true && ((InputComboBox)FindControl("CardType")).SelectedIndex == 0)
                {
#region 折旧后
                    ((MyInputText)FindControl("EditState")).TextBoxText = "1";
                    ((MyInputText)FindControl("Model")).ReadOnly = false;
                    ((MyInputText)FindControl("Unit")).ReadOnly = false;
                    ((MyInputText)FindControl("Supplier")).ReadOnly = false;
                    ((MyInputText)FindControl("StartUseDate")).ReadOnly = false;
                    ((MyInputText)FindControl("DevCode")).ReadOnly = false;
                    ((MyInputText)FindControl("Memo")).ReadOnly = false;
                    ((MyInputText)FindControl("AssetCount")).ReadOnly = false;
                    ((MyInputText)FindControl("HouseCode")).ReadOnly = false;
                    ((MyInputText)FindControl("HouseQuantity")).ReadOnly = false;
                    ((MyInputText)FindControl("HouseUnitCode")).ReadOnly = false;
                    ((MyInputText)FindControl("TractCode")).ReadOnly = false;
                    ((MyInputText)FindControl("TractQuantity")).ReadOnly = false;
                    ((MyInputText)FindControl("TractUnitCode")).ReadOnly = false;
                    if (((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim() == "05")
                        ((MyInputText)FindControl("JobUnit")).ReadOnly = false;

                    this.AddButton.Enabled = false;
                    this.UpdateButton.Enabled = false;
                    this.DelButton.Enabled = false;
                    this.SaveButton.Enabled = true;
                    this.QuitButton.Enabled = true;
                    this.HeadRowButton.Enabled = false;
                    this.TopRowButton.Enabled = false;
                    this.DownRowButton.Enabled = false;
                    this.EndRowButton.Enabled = false;
#endregion
                }
                else
                {
#region 折旧前
                    ((MyInputText)FindControl("EditState")).TextBoxText = "0";
                    // Only this branch changes OperationState; the limited branches set the
                    // toolbar buttons directly instead.
                    base.OperationState = 1;
                    if (((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim() == "05")
                    {
                        ((MyInputText)FindControl("JobUnit")).ReadOnly = false;
                        ((MyInputText)FindControl("JobTotal")).ReadOnly = false;
                        ((MyInputText)FindControl("UsedJobTotal")).ReadOnly = false;
                    }
#endregion
                }
                // This applies the same currency rule as the leave handler, but only when the date
                // lies within the current period.
                if (ForeignCurrCode != null && ((MyInputText)FindControl("ForeignCurrCode")).TextBoxText.Trim() == ForeignCurrCode.Trim())
                    ((MyInputText)FindControl("AccRate")).ReadOnly = true;
                else
                    ((MyInputText)FindControl("AccRate")).ReadOnly = false;

			}
			else//会计日期不属于当前会计期间
			{
				((MyInputText)FindControl("EditState")).TextBoxText="1";
				((MyInputText)FindControl("Model")).ReadOnly=false;
				((MyInputText)FindControl("Unit")).ReadOnly=false;
				((MyInputText)FindControl("Supplier")).ReadOnly=false;
				((MyInputText)FindControl("StartUseDate")).ReadOnly=false;
				((MyInputText)FindControl("DevCode")).ReadOnly=false;
				((MyInputText)FindControl("Memo")).ReadOnly=false;
				((MyInputText)FindControl("AssetCount")).ReadOnly=false;
				((MyInputText)FindControl("HouseCode")).ReadOnly=false;
				((MyInputText)FindControl("HouseQuantity")).ReadOnly=false;
				((MyInputText)FindControl("HouseUnitCode")).ReadOnly=false;
				((MyInputText)FindControl("TractCode")).ReadOnly=false;
				((MyInputText)FindControl("TractQuantity")).ReadOnly=false;
				((MyInputText)FindControl("TractUnitCode")).ReadOnly=false;
				// Under method "05" only JobUnit is unlocked here; JobTotal and UsedJobTotal stay
				// locked, unlike in the full-edit branch.
				if (((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim()=="05")
					((MyInputText)FindControl("JobUnit")).ReadOnly=false;
				this.AddButton.Enabled=false;
				this.UpdateButton.Enabled =false;
				this.DelButton.Enabled =false;
				this.SaveButton.Enabled =true;
				this.QuitButton.Enabled =true;
				this.HeadRowButton.Enabled =false;
				this.TopRowButton.Enabled =false;
				this.DownRowButton.Enabled =false;
				this.EndRowButton.Enabled =false;
			}
		}
		//当前帐套设置
		private void CurrentDefault()
		{
			Gdzc_Common obj=new Gdzc_Common(sCompanyID);
			// Currency defaults apply only when the ledger uses a foreign currency. Otherwise
			// ForeignCurrCode stays null, and the currency comparisons then treat it as differing.
			if (obj.StandForeign())
			{
				ForeignCurrCode=obj.ForeignCurrCode;
				// Currency fields are filled only for a new card, so a loaded card keeps its own
				// currency and rate. OldAccRate receives the same NumberDeci-formatted ledger rate
				// as AccRate.
				if (this.OperationState==0)
				{
					((MyInputText)this.FindControl("ForeignCurrCode")).TextBoxText=obj.ForeignCurrCode;
					((MyInputText)this.FindControl("ForeignCurrName")).TextBoxText=obj.ForeignCurrName;
                    ((MyInputText)this.FindControl("AccRate")).TextBoxText = CommonFunction.NumberDeci(decimal.Parse(obj.AccRate)).ToString();
                    ((MyInputText)this.FindControl("OldAccRate")).TextBoxText = CommonFunction.NumberDeci(decimal.Parse(obj.AccRate)).ToString();
                    ((MyInputText)this.FindControl("AccRate")).ReadOnly = true;
				}
			}
		}
		//卡片变动记录
		private void VariationButton()
		{
			// The change history opens only for a loaded card: CardID must not be the text "null"
			// and must parse to a nonzero number. The modal dialog receives the card's ID, code,
			// name and model.
			if (((MyInputText)FindControl("CardID")).TextBoxText!="null" && decimal.Parse(((MyInputText)FindControl("CardID")).TextBoxText.ToString())!=0)
			{
				
				string CardID=FindControl("CardID").Text;
				Gdzc_AssetChangeList AssetChangeList=new Gdzc_AssetChangeList();
				AssetChangeList.CardID=CardID;
				AssetChangeList.AssetCode=FindControl("AssetCode").Text;
				AssetChangeList.AssetName=FindControl("AssetName").Text;
				AssetChangeList.Model=FindControl("Model").Text;
				AssetChangeList.ShowDialog();
			}
		}
		#endregion

		/// <summary>
		/// Handles the form's own XPButton clicks; only the button named Variation is acted on.
		/// </summary>
		private void Gdzc_CardAddNew_ButtonClick(object sender, System.EventArgs e)
		{
			XPButton oButton =(XPButton)sender;
			switch(oButton.Name)
			{
				case "Variation":	//卡片变动记录
					VariationButton();
					break;
			}
		}

		// 权限判断
		private bool SecurityOperation(object sender,string KeyString)
		{
			// An empty key passes. Add, update and delete all require the single permission named
			// in QXMK, and every other key passes without a check.
			if (KeyString.Trim()=="")
				return true;
			
			string QXMK="Gdzc_CardAddnew_Edit";
			
			switch (KeyString)
			{
				case "AddButton":
				 	return CommonFunction.Security(QXMK);
				case "UpdateButton":
					return CommonFunction.Security(QXMK);
				case "DelButton":
					return CommonFunction.Security(QXMK);
			}
			return true;
		}
		#region 获得排号

		/// <summary>
		/// Requests a bill ID for BillIdNumberCode and the date in the KjYearPeriodDate control.
		/// The ID is written into the CardID control only when the request succeeds.
		/// </summary>
		private void GetBillIdCodeOperation()
		{
			string outBillID,outBillCode;
			if (base.GetBillIdCode(base.BillIdNumberCode,base.FindControl(base.GetKyYearPeriodDateObjectCode).Text,"",false,out outBillID,out outBillCode))
				base.FindControl(base.BillIDObjectCode).Text=outBillID;
				
		}
		#endregion

		#region 自动产生资产编码
		//根据类别取得资产最大编码
		private void MaxBillCode()
		{
			// Builds the same request BrowseOperation uses in copy mode: the operation name plus a
			// QueryCondition table holding SortCode. On success, the AssetCode from the returned
			// MaxAssetCode row replaces the AssetCode field. On failure, the server's Exception
			// message is shown.
			DataSet QuerySet=new AccessDataSet().CreatInDataSet("Gdzc_CardAddnew_GetMaxAssetCodeOperation");
			DataTable QueryTable=new DataTable("QueryCondition");
			QueryTable.Columns.Add("Name");
			QueryTable.Columns.Add("Value");

			DataRow NewRow;
			NewRow = QueryTable.NewRow();
			NewRow["Name"]="SortCode";
			NewRow["Value"]=this.FindControl("SortCode").Text.Trim();
			QueryTable.Rows.Add(NewRow);
			
			QuerySet.Tables.Add(QueryTable);
			DataSet queryDataSet;
			if (StaticVariable.sZENLEREXWebService.Execute(QuerySet,out queryDataSet))
			{
				((MyInputText)this.FindControl("AssetCode")).TextBoxText=queryDataSet.Tables["MaxAssetCode"].Rows[0]["AssetCode"].ToString().Trim();
			}
			else
			{
				MessageWindow.Show(queryDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion
		#region 折旧期间
		private void GetDeprPeriods()
		{
			// The try block only tests whether StartUseDate parses; an unparsable or empty date
			// leaves DeprPeriods untouched.
			try
			{
				DateTime dts=DateTime.Parse(this.FindControl("StartUseDate").Text);
			}
			catch
			{
				return;
			}
			
			// Counts the months from the start-use month to the current ledger period, minus one.
			// For example, starting in month 10 of the year before KjYear with Period 3 gives 12 +
			// (3 − 10) − 1 = 4. A zero or negative result leaves DeprPeriods unchanged.
			int deprPeriod=(StaticVariable.KjYear-DateTime.Parse(this.FindControl("StartUseDate").Text).Year)*12+(StaticVariable.Period-DateTime.Parse(this.FindControl("StartUseDate").Text).Month)-1;
			if (deprPeriod>0)
				this.FindControl("DeprPeriods").Text=deprPeriod.ToString();

		}
		private void ComputeDeprPeriods()
		{
			try
			{
				DateTime dteEnd=DateTime.Parse(this.FindControl("EnterAccCountDate").Text);
			}
			catch
			{
				return;
			}

			// Counts whole months from the entry month to the month of StaticVariable.NewDateTime,
			// ignoring days. For example, an entry in month 11 of the previous year and a current
			// month of 2 give 12 + 2 − 11 = 3. Unlike GetDeprPeriods, this subtracts no extra
			// month and also writes zero or negative results.
			DateTime dteNow=StaticVariable.NewDateTime;
			DateTime dteEnter=DateTime.Parse(this.FindControl("EnterAccCountDate").Text.ToString());
			int deprPeriod=dteNow.Year*12+dteNow.Month-dteEnter.Year*12-dteEnter.Month;
			this.FindControl("DeprPeriods").Text=deprPeriod.ToString();

		}

		#endregion
	}

}
