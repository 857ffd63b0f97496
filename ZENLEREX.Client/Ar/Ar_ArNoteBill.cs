/*
 * Drives a form for a single note record, built on the FrmBill base, whose server operations are
 * named by the object codes set in InitializeComponent. Toolbar clicks and function keys pass a
 * permission check in SecurityOperation and then call an operation method, which calls a base
 * server call and usually reloads through BrowseOperation. OperationState (0 add, 1 edit, 2
 * browse) raises OperationStateChange. That handler runs ToolState for the broad button layout,
 * then ToolStateData narrows it from the checker field and NoteCloseTypeCode. Four settlement
 * actions open child dialogs with a copy of QueryCondition and the company ID, then reload.
 * Leaving the money, rate and currency inputs recomputes the converted amounts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// Ar_ArNoteBill 的摘要说明。
	/// </summary>
	public class Ar_ArNoteBill : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		/// <summary>
		/// toolBarButton1 to toolBarButton4 are separators, which have no Tag, so the click
		/// dispatcher ignores them.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton HeadRowButton;
		private System.Windows.Forms.ToolBarButton TopRowButton;
		private System.Windows.Forms.ToolBarButton DownRowButton;
		private System.Windows.Forms.ToolBarButton EndRowButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton AbandonCheckButton;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton EncashButton;
		private System.Windows.Forms.ToolBarButton DiscountButton;
		private System.Windows.Forms.ToolBarButton TurnOutButton;
		private System.Windows.Forms.ToolBarButton EndorseButton;
		private System.Windows.Forms.ToolBarButton BackButton;

		private System.ComponentModel.IContainer components = null;

		public Ar_ArNoteBill()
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


		/// <summary>
		/// Backs QueryState. Any nonzero value makes ToolState hide the toolbar in browse state
		/// instead of enabling it.
		/// </summary>
		private int iQueryState = 0;

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_ArNoteBill));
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
			this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.EncashButton = new System.Windows.Forms.ToolBarButton();
            this.DiscountButton = new System.Windows.Forms.ToolBarButton();
            this.TurnOutButton = new System.Windows.Forms.ToolBarButton();
            this.EndorseButton = new System.Windows.Forms.ToolBarButton();
            this.BackButton = new System.Windows.Forms.ToolBarButton();
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                            this.AddButton,
                                                                                            this.UpdateButton,
                                                                                            this.DelButton,
                                                                                            this.SaveButton,
                                                                                            this.QuitButton,
                                                                                            this.toolBarButton3,
                                                                                            this.CheckButton,
                                                                                            this.AbandonCheckButton,
                                                                                            this.toolBarButton4,
                                                                                            this.EncashButton,
                                                                                            this.DiscountButton,
                                                                                            this.TurnOutButton,
                                                                                            this.EndorseButton,
                                                                                            this.BackButton,
                                                                                            this.toolBarButton1,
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
			// AbandonCheckButton
			// 
			this.AbandonCheckButton.ImageIndex = 6;
			this.AbandonCheckButton.Tag = "AbandonCheckButton";
			this.AbandonCheckButton.Text = "弃审";
			// 
			// CheckButton
			// 
			this.CheckButton.ImageIndex = 5;
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "审核";
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// EncashButton
			// 
			this.EncashButton.ImageIndex = 16;
			this.EncashButton.Tag = "EncashButton";
			this.EncashButton.Text = "兑现";
			// 
			// DiscountButton
			// 
			this.DiscountButton.ImageIndex = 19;
			this.DiscountButton.Tag = "DiscountButton";
			this.DiscountButton.Text = "贴现";
			// 
			// TurnOutButton
			// 
			this.TurnOutButton.ImageIndex = 17;
			this.TurnOutButton.Tag = "TurnOutButton";
            this.TurnOutButton.Text = "转出";
			// 
			// EndorseButton
			// 
			this.EndorseButton.ImageIndex = 18;
			this.EndorseButton.Tag = "EndorseButton";
			this.EndorseButton.Text = "背书";
			// 
			// BackButton
			// 
			this.BackButton.ImageIndex = 20;
			this.BackButton.Tag = "BackButton";
			this.BackButton.Text = "退回";
			// 
			// Ar_ArNoteBill
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "NoteCode";
			this.BillIdNumberCode = "0201";
			this.BillIDObjectCode = "NoteID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.GetKyYearPeriodDateObjectCode = "";
			this.InputTextStylesCode = "Ar_ArNoteBill";
			this.Name = "Ar_ArNoteBill";
			this.QueryConditionObjectCode = "NoteID";
			this.ServerAbandonCheckOperationObjectCode = "Ar_Note_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Ar_Note_Check";
			this.ServerDelOperationObjectCode = "Ar_Note_Delete";
			this.ServerInsertOperationObjectCode = "Ar_Note_Insert";
			this.ServerQueryOperationObjectCode = "Ar_Note_QueryOne";
			this.ServerUpdateOperationObjectCode = "Ar_Note_Update";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_ArNoteBill_KeyDown);
			this.InputTextTextChangedLeave += new System.EventHandler(this.Ar_ArNoteBill_InputTextTextChangedLeave);
			this.OperationStateChange += new System.EventHandler(this.Ar_ArNoteBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Ar_ArNoteBill_Load);

		}
		#endregion
		#region 工具栏状态


		/// <summary>
		/// 获取或设置查询状态
		/// </summary>
		public int QueryState
		{
			get { return iQueryState; }
			set { iQueryState = value; }
		}

		/// <summary>
		/// Sheet1工具栏用户自定义属性，记录各个按钮状态
		/// </summary>
		private void ToolState()
		{
			//-------------------------控制主窗体各按钮有效性(基本各菜单录入)-------------------------
			switch(base.OperationState)
			{
				// Add (0) and edit (1) get the same layout: only Save and Quit are usable until
				// the bill is saved or abandoned.
				case 0:			//-----可操作状态-----
					AddButton.Enabled = false;
					UpdateButton.Enabled = false;
					DelButton.Enabled = false;
					SaveButton.Enabled = true;
					QuitButton.Enabled = true;
					HeadRowButton.Enabled = false;
					TopRowButton.Enabled = false;
					DownRowButton.Enabled = false;
					EndRowButton.Enabled = false;
					CheckButton.Enabled = false;
					AbandonCheckButton.Enabled = false;
					EncashButton.Enabled=false;
					DiscountButton.Enabled=false;
					TurnOutButton.Enabled=false;
					EndorseButton.Enabled=false;
					BackButton.Enabled=false;
					break;
				case 1:			//-----可操作状态-----
					AddButton.Enabled = false;
					UpdateButton.Enabled = false;
					DelButton.Enabled = false;
					SaveButton.Enabled = true;
					QuitButton.Enabled = true;
					HeadRowButton.Enabled = false;
					TopRowButton.Enabled = false;
					DownRowButton.Enabled = false;
					EndRowButton.Enabled = false;
					CheckButton.Enabled = false;
					AbandonCheckButton.Enabled = false;
					EncashButton.Enabled=false;
					DiscountButton.Enabled=false;
					TurnOutButton.Enabled=false;
					EndorseButton.Enabled=false;
					BackButton.Enabled=false;
					break;
				case 2:			//-----浏览状态-----
					// Back stays disabled even here; only ToolStateData turns it on, for a checked
					// note whose close type is not "05".
					if (QueryState==0)
					{
						AddButton.Enabled = true;
						UpdateButton.Enabled = true;
						DelButton.Enabled = true;
						SaveButton.Enabled = false;
						QuitButton.Enabled = false;
						HeadRowButton.Enabled = true;
						TopRowButton.Enabled = true;
						DownRowButton.Enabled = true;
						EndRowButton.Enabled = true;
						CheckButton.Enabled = true;
						AbandonCheckButton.Enabled = true;
						EncashButton.Enabled=true;
						DiscountButton.Enabled=true;
						TurnOutButton.Enabled=true;
						EndorseButton.Enabled=true;
						BackButton.Enabled=false;
					}
					else
					{
						// In this branch the buttons are hidden rather than disabled.
						// SysHelpButton and ExitButton are not in the list, so they remain
						// visible.
						AddButton.Visible = false;
						UpdateButton.Visible = false;
						DelButton.Visible = false;
						SaveButton.Visible = false;
						QuitButton.Visible = false;
						HeadRowButton.Visible = false;
						TopRowButton.Visible = false;
						DownRowButton.Visible = false;
						EndRowButton.Visible = false;
						CheckButton.Visible = false;
						AbandonCheckButton.Visible = false;
						EncashButton.Visible=false;
						DiscountButton.Visible=false;
						TurnOutButton.Visible=false;
						EndorseButton.Visible=false;
						BackButton.Visible=false;
						toolBarButton1.Visible=false;
						toolBarButton2.Visible=false;
						toolBarButton3.Visible=false;
						toolBarButton4.Visible = false;
					}
					break;
			}
		}

		
		/// <summary>
		/// Sheet1工具栏用户自定义属性，记录各个按钮状态
		/// </summary>
		private void ToolStateData()
		{
			// A checker value counts as set only when it is non-blank and not the literal text
			// "null". Both the delete and update guards use the same rule.
			if (FindControl(CheckObjectCode).Text.Trim()!="" &&  FindControl(CheckObjectCode).Text.Trim()!="null")	//已审核
			{
				CheckButton.Enabled=false;
				AbandonCheckButton.Enabled=true;

				//票据在办理方式@Ar_ArNoteClosure@NoteCloseTypeCode(01：托收、02：贴现、03：背书、04：转出、05：在手、99：兑现) 
				if (FindControl("NoteCloseTypeCode").Text.Trim()!="null" && FindControl("NoteCloseTypeCode").Text.Trim()=="05")
				{
					// Only close type "05" opens the four settlement actions. Every other code on
					// a checked note, including blank, enables Back instead.
					EncashButton.Enabled=true;
					DiscountButton.Enabled=true; 
					TurnOutButton.Enabled=true;
					EndorseButton.Enabled=true; 
					BackButton.Enabled=false;
				}
				else
				{
					EncashButton.Enabled=false; 
					DiscountButton.Enabled=false; 
					TurnOutButton.Enabled=false;
					EndorseButton.Enabled=false; 
					BackButton.Enabled=true;
				}

			}
			else	//未审核
			{
				// An unchecked note can only be checked: every settlement action and Back stay off
				// until CheckButtonOperation succeeds.
				CheckButton.Enabled=true;
				AbandonCheckButton.Enabled=false;
				BackButton.Enabled=false;
				EncashButton.Enabled=false; 
				DiscountButton.Enabled=false; 
				TurnOutButton.Enabled=false;
				EndorseButton.Enabled=false; 
			}
		}
		#endregion

		#region 浏览
		/// <summary>
		/// 浏览具体操作
		/// </summary>
		private void BrowseOperation()
		{
			System.Data.DataSet EventReturnDataSet = null;
			// Loads the record selected by the base QueryCondition through the Ar_Note_QueryOne
			// operation. On success BillBrowseData fills the inputs.
			if(QueryOperation(ServerQueryOperationObjectCode,out EventReturnDataSet))
			{
				BillBrowseData(EventReturnDataSet, false);
				// In copy mode the data-driven button states are skipped, and only the rate lock
				// is applied to the copied inputs.
				if (!Copy)
				{
					this.ToolStateData();
				}
				if (Copy)
				{
					ControlAccRate();
				}
			}
			else
			{
				// In browse state a failed query restores the inputs. The message is shown only
				// when the server returned a dataset, read from its "Exception" table.
				if(OperationState == 2)
				{
					BillInputControlResume();
				}
				if(EventReturnDataSet!=null)
				{
					MessageWindow.Show(EventReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
		#endregion

		#region 单据基本操作
		/// <summary>
		/// 保存具体操作
		/// </summary>
		private void SaveButtonOperation()
		{
			// Base field validation runs first; a failure returns without any server call.
			if (! base.BillDataValidity())
				return;
			DataSet ret = null;
			// The dates are compared as strings, so the order is chronological only when the date
			// text is fixed-width and year-first.
			if (FindControl("SignDate").Text.ToString().Trim().CompareTo(FindControl("ExpireDate").Text.ToString().Trim())>0)
			{
				MessageWindow.Show("到期日期不能小于签发日期！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
			}
			else
			{
				DataSet EventSendDataSet = base.GetBillData;
				// State 0 inserts and state 1 updates. Success switches to browse state, which
				// re-runs the button logic through OperationStateChange. Any other state sends
				// nothing.
				switch(OperationState)
				{
					case 0:
						if(SaveOperation(ServerInsertOperationObjectCode, EventSendDataSet, out ret))
						{
							OperationState = 2;
						}
						else
						{
							// Save failures read the message from the first table of ret, while
							// browse and delete failures read it from the "Exception" table.
							MessageWindow.Show(ret.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						break;
					case 1:
						if(SaveOperation(ServerUpdateOperationObjectCode, EventSendDataSet, out ret))
						{
							OperationState = 2;
						}
						else
						{
							MessageWindow.Show(ret.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						break;
				}
			}
		}

		/// <summary>
		/// 删除具体操作
		/// </summary>
		private void DelButtonOperation()
		{
			DataSet ret = null;
			// Checks run in order: a record must be loaded, it must be unchecked, a query
			// condition must exist, and the user must confirm. Only then is Ar_Note_Delete called.
			if(FindControl(QueryConditionObjectCode).Text.Trim() == "")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
			{
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			if(QueryCondition == null)
			{
				return;
			}
			if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			if (DeleteOperation(ServerDelOperationObjectCode, out ret))
			{
				// After a delete the inputs are cleared and the current query condition is re-run,
				// so the form shows whatever record it now selects.
				this.BillInputControlResume();
				if(QueryCondition != null)
				{
					BrowseOperation();
				}
			}
			else
			{
				MessageWindow.Show(ret.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// 修改具体操作
		/// </summary>
		private void UpdateButtonOperation()
		{
			if(FindControl(QueryConditionObjectCode).Text.Trim() == "")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
			{
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// Entering edit state first lets OperationStateChange set the edit layout.
			// ControlAccRate then locks or unlocks AccRate for the loaded currency.
			OperationState = 1;
			ControlAccRate();
		}

		/// <summary>
		/// 放弃具体操作
		/// </summary>
		private void QuitButtonOperation()
		{
			// Setting browse state before clearing and reloading restores the browse buttons; the
			// reload discards unsaved edits.
			OperationState = 2;
			this.BillInputControlResume();
			if(QueryCondition != null)
			{
				BrowseOperation();
			}
		}

		/// <summary>
		/// 审核具体操作
		/// </summary>
		private void CheckButtonOperation()
		{
			DataSet ret = null;
			if(FindControl(QueryConditionObjectCode).Text.Trim() == "")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// Works on a copy of QueryCondition so the shared condition is not changed. The copy
			// gets two extra Name/Value rows, Checker with the current user code and CheckDate
			// with the current time.
			DataTable dt = QueryCondition.Copy();
			DataRow dr = dt.NewRow();
			dr["Name"] = "Checker";
			dr["Value"] = StaticVariable.OperationUserCode;
			dt.Rows.Add(dr);
			dr = dt.NewRow();
			dr["Name"] = "CheckDate";
			dr["Value"] = StaticVariable.NewDateTime.ToString();
			dt.Rows.Add(dr);
			if (CheckOperation(ServerCheckOperationObjectCode, dt, out ret))
			{
				// On success the checker fields are filled locally instead of re-querying.
				// ToolStateData then switches to the checked layout.
				FindControl(CheckObjectCode).Text = StaticVariable.OperationUserCode;
				FindControl("CheckerName").Text = StaticVariable.OperationUserName;
				FindControl("CheckDate").Text = StaticVariable.NewDateTime.ToString();
				ToolStateData();
			}
			else
			{
				MessageWindow.Show(ret.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 弃审具体操作
		/// </summary>
		private void AbandonCheckButtonOperation()
		{
			DataSet ret = null;
			if(FindControl(QueryConditionObjectCode).Text.Trim() == "")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			DataTable dt = QueryCondition.Copy();
			// Abandoning sends the unmodified condition copy to the abandon operation. On success
			// it blanks the three checker fields, so ToolStateData treats the note as unchecked.
			if (CheckOperation(ServerAbandonCheckOperationObjectCode, dt, out ret))
			{
				FindControl(CheckObjectCode).Text = "";
				FindControl("CheckerName").Text = "";
				FindControl("CheckDate").Text = "";
				ToolStateData();
			}
			else
			{
				MessageWindow.Show(ret.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 各类按钮单击操作
		/// <summary>
		/// 操作状态发生变换时的操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Ar_ArNoteBill_OperationStateChange(object sender, System.EventArgs e)
		{
			// ToolState sets the layout for the state first. ToolStateData runs after it in browse
			// state so its data-based settings override the broad ones. In add state a new ID and
			// code are fetched.
			this.ToolState();
			if (OperationState==0) 
			{
				GetBillIdCodeOperation();
			}
			if (OperationState==2)
			{
				ToolStateData();
			}
		}

		/// <summary>
		/// 版本-首张按钮
		/// </summary>
		private void HeadRowButtonOperation()
		{
			// HeadPage moves the base query condition to the first record and reports success;
			// only then is the record loaded.
			if(HeadPage())
			{
				this.BrowseOperation();
			}
		}

		/// <summary>
		///版本-末张按钮
		/// </summary>
		private void EndRowButtonOperation()
		{
			if(EndPage())
			{
				this.BrowseOperation();
			}
		}

		/// <summary>
		/// 版本-上张按钮
		/// </summary>
		private void TopRowButtonOperation()
		{
			// When there is no previous record, the code falls back to HeadPage so that the first
			// record is still loaded.
			if(TopPage())
			{
				this.BrowseOperation();
			}
			else if (HeadPage())	//修改为在首最一张的情况下，一起获取数据集。
			{
				this.BrowseOperation();
			}
		}

		/// <summary>
		/// 版本-下张按钮
		/// </summary>
		private void DownRowButtonOperation()
		{
			// Mirrors TopRowButtonOperation: when there is no next record, EndPage loads the last
			// one.
			if(DownPage())
			{
				this.BrowseOperation();
			}
			else if (EndPage())	//修改为在首最一张的情况下，一起获取数据集。
			{
				this.BrowseOperation();
			}
		}

		/// <summary>
		/// 获取单据ID和单据编号
		/// </summary>
		private void GetBillIdCodeOperation()
		{
			InputComboBox cb = (InputComboBox)FindControl("CompanyID");
			// A company must be selected, or no ID or code is assigned. The request is keyed by
			// company, BillIdNumberCode and BillDate.
			if (cb.SelectedValue==null) return;
			string CompanyID = null;
			string BillNO = null;
			if (GetBillIdCode(cb.SelectedValue.ToString(),BillIdNumberCode,FindControl("BillDate").Text.Trim(),"",false,out CompanyID,out BillNO))
			{
				// The BillNO output goes into the NoteCode control and the other output into the
				// NoteID control.
				FindControl(this.BillCodeObjectCode).Text = BillNO;
				FindControl(this.BillIDObjectCode).Text = CompanyID;
			}
		}
		#endregion
		#region 键盘快捷操作
		/// <summary>
		/// 工具栏按钮单击操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separators have no Tag and return here. Every other button goes through
			// SecurityOperation before the dispatch.
			if(e.Button.Tag == null)
			{
				return;
			}
			//判断权限
			if(!SecurityOperation(sender, e.Button.Tag.ToString()))
			{
				return;
			}

			switch(e.Button.Tag.ToString())
			{
				case "AddButton":
					// Setting state 0 fetches a new ID and code through OperationStateChange.
					// InterestMoney is then cleared so no interest is carried over from the
					// previous record.
					OperationState = 0;
					FindControl("InterestMoney").Text="";	//利息为零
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
				case "CheckButton":
					CheckButtonOperation();
					break;
				case "AbandonCheckButton":
					AbandonCheckButtonOperation();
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
					// Help is routed through a simulated F1 keystroke; the form's own F1 case does
					// nothing, so any help handling is left to other code.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
				case "EncashButton":
					EncashButtonOperation();
					break;
                case "DiscountButton":
					DiscountButtonOperation();
					break;
                case "EndorseButton":
					EndorseButtonOperation();
					break;
                case "BackButton":
                    BackButtonOperation();
                    break;
				case "TurnOutButton":
					TurnOutButtonOperation();
					break;
			}
		}

		/// <summary>
		/// 装载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Ar_ArNoteBill_Load(object sender, System.EventArgs e)
		{
			// The button layout is set before any data loads. If the form opens in browse state or
			// as a copy, the record is loaded and Copy is cleared so later reloads use
			// ToolStateData.
			ToolState();
			if(OperationState == 2 || Copy) 
			{
				this.BrowseOperation();
				Copy = false;
			}
			//查找按初始年期查询
			GetKyYearPeriodDateObjectCode = "";
		}

		/// <summary>
		/// 快捷键操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Ar_ArNoteBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F5:		//F5
					// Each shortcut first checks the matching button's Enabled flag, so keys
					// follow the same state rules as the toolbar.
					if(AddButton.Enabled)
					{
						//判断权限
						if(!SecurityOperation(sender, AddButton.Tag.ToString()))
						{
							return;
						}
						OperationState = 0;
						FindControl("InterestMoney").Text="";	//利息为零
					}
					break;
				case Keys.F3:		//F3
					if(UpdateButton.Enabled)
					{
						//判断权限
						if(!SecurityOperation(sender, UpdateButton.Tag.ToString()))
						{
							return;
						}
						UpdateButtonOperation();
					}
					break;
				case Keys.F6:		//F6
					// F6 goes straight to save, as the toolbar Save does, since SecurityOperation
					// returns true for SaveButton.
					if(SaveButton.Enabled)
					{
						SaveButtonOperation();
					}
					break;
				case Keys.PageDown:	//下页，ctrl+pagedown
					// Navigation keys act only with Ctrl held; a plain PageDown, PageUp, Home or
					// End is left alone.
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && DownRowButton.Enabled)
					{
						DownRowButtonOperation();
					}
					break;
				case Keys.PageUp:	//上页,ctrl+pageup
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && TopRowButton.Enabled)
					{
						TopRowButtonOperation();
					}
					break;
				case Keys.Home:			//首页,ctrl+home
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && HeadRowButton.Enabled)
					{
						HeadRowButtonOperation();
					}
					break;
				case Keys.End:		//末页,ctrl+end
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && EndRowButton.Enabled)
					{
						EndRowButtonOperation();
					}
					break;
				case Keys.F1:	//F1
					break;
			}
		}
		/// <summary>
		/// 权限操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="KeyString"></param>
		/// <returns></returns>
		private bool SecurityOperation(object sender, string KeyString)
		{
			// A blank tag needs no permission.
			if (KeyString.Trim()=="")
			{
				return true;
			}
			// Add, update and delete need the edit permission. Check, abandon and all five
			// settlement and return actions need the check permission.
			string strSourceConfiguration="Ar_ArNote_Edit";
			string strCheckingConfiguration="Ar_ArNote_Check";

			switch(KeyString)
			{
				case "AddButton":	//新增
					return CommonFunction.Security(strSourceConfiguration);
				case "UpdateButton":	//修改
					return CommonFunction.Security(strSourceConfiguration);
				case "DelButton":	//删除
					return CommonFunction.Security(strSourceConfiguration);
				case "CheckButton":	//审核
					return CommonFunction.Security(strCheckingConfiguration);
				case "AbandonCheckButton":	//弃审
					return CommonFunction.Security(strCheckingConfiguration);
                case "EncashButton":	//兑现
					return CommonFunction.Security(strCheckingConfiguration);
                case "DiscountButton":	//贴现
					return CommonFunction.Security(strCheckingConfiguration);
                case "EndorseButton":	//背书
					return CommonFunction.Security(strCheckingConfiguration);
                case "TurnOutButton":	//转出
					return CommonFunction.Security(strCheckingConfiguration);
                case "BackButton":	//退回
                    return CommonFunction.Security(strCheckingConfiguration);
			}
			// Tags not listed, such as save, quit, navigation, help and exit, are always allowed.
			return true;
		}
		#endregion
		#region 录入区域

		
		/// <summary>
		/// 输入区域数据变更处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Ar_ArNoteBill_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			// The sender is matched by control name against the named inputs. BillMoney,
			// InterestMoney and AccRate trigger a recompute. ForeignCurrCode also re-applies the
			// rate lock, and CusCode only re-applies the lock.
			MyInputText myit = (MyInputText)sender;
			if (myit.Name == FindControl("BillMoney").Name.ToString().Trim())
			{
				this.ChangeFor();
			}
			if (myit.Name == FindControl("InterestMoney").Name.ToString().Trim())
			{
				this.ChangeFor();
			}
			if (myit.Name == FindControl("ForeignCurrCode").Name.ToString().Trim())
			{
				ControlAccRate();
				this.ChangeFor();
			}
			if (myit.Name == FindControl("AccRate").Name.ToString().Trim())
			{
				this.ChangeFor();
			}
			if (myit.Name == FindControl("CusCode").Name.ToString().Trim())
			{
				ControlAccRate();
			}
		}
		/// <summary>
		/// 控制汇率
		/// </summary>
		private void ControlAccRate()
		{
			// StandardFlag must hold an integer; blank text makes int.Parse throw. A value of 1
			// marks the standard currency rate, so AccRate becomes read-only.
			if (int.Parse(FindControl("StandardFlag").Text)==1)		//为本位币的汇率
			{
				((MyInputText)FindControl("AccRate")).ReadOnly=true;
			}
			else
			{
				((MyInputText)FindControl("AccRate")).ReadOnly=false;
			}
		}

		/// <summary>
		/// 自动求值
		/// </summary>
		private void ChangeFor()
		{
			// With a rate present, each non-blank amount is multiplied by it and passed through
			// MoneyDeci. For example, BillMoney 1000 at AccRate 6.5 gives 6500 before MoneyDeci.
			// Blank amounts leave their converted fields unchanged; a blank rate clears both
			// converted fields.
			if(FindControl("AccRate").Text.ToString().Trim() != null && FindControl("AccRate").Text.ToString().Trim() != "")
			{
				if(FindControl("BillMoney").Text.ToString().Trim() != null && FindControl("BillMoney").Text.ToString().Trim() != "")
				{
					FindControl("CapBillMoney").Text = CommonFunction.MoneyDeci(Decimal.Parse(FindControl("BillMoney").Text.ToString().Trim()) * Decimal.Parse(FindControl("AccRate").Text.ToString().Trim())).ToString();
				}
				if(FindControl("InterestMoney").Text.ToString().Trim() != null && FindControl("InterestMoney").Text.ToString().Trim() != "")
				{
					FindControl("CapInterestMoney").Text = CommonFunction.MoneyDeci( Decimal.Parse(FindControl("InterestMoney").Text.ToString().Trim()) * Decimal.Parse(FindControl("AccRate").Text.ToString().Trim())).ToString();
				}
			}
			else
			{
				FindControl("CapBillMoney").Text = null;
				FindControl("CapInterestMoney").Text = null;
			}
		}

	

		/// <summary>
		/// 飘兑现窗口
		/// </summary>
		private void EncashButtonOperation()
		{
			Ar_ArNoteBillEncash win = new Ar_ArNoteBillEncash();
			// Opens the encash dialog in copy mode and add state, with its own copy of this form's
			// query condition and the selected company. SelectedValue must be non-null here.
			win.Copy = true;
			win.QueryCondition=this.QueryCondition.Copy();
			win.OperationState=0;
			win.sCompanyID=(((InputComboBox)FindControl("CompanyID"))).SelectedValue.ToString();
			win.ShowDialog();
			// ShowDialog blocks until the dialog closes. The reload then picks up any close-type
			// change made there, which also refreshes the settlement buttons.
			BrowseOperation();
		}

		/// <summary>
		/// 票贴现窗口
		/// </summary>
		private void DiscountButtonOperation()
		{
			// Follows the same pattern as EncashButtonOperation, using the discount dialog.
			Ar_ArNoteBillDiscount win = new Ar_ArNoteBillDiscount();
			win.Copy = true;
			win.QueryCondition=this.QueryCondition.Copy();
			win.OperationState=0;
			win.sCompanyID=(((InputComboBox)FindControl("CompanyID"))).SelectedValue.ToString();
			win.ShowDialog();
			BrowseOperation();
		}

		/// <summary>
		/// 票据背书窗口
		/// </summary>
		private void EndorseButtonOperation()
		{
			// Follows the same pattern as EncashButtonOperation, using the endorse dialog.
			Ar_ArNoteBillEndorse win = new Ar_ArNoteBillEndorse();
			win.Copy = true;
			win.QueryCondition=this.QueryCondition.Copy();
			win.OperationState=0;
			win.sCompanyID=(((InputComboBox)FindControl("CompanyID"))).SelectedValue.ToString();
			win.ShowDialog();
			BrowseOperation();
		}

		/// <summary>
		/// 飘转出窗口
		/// </summary>
		private void TurnOutButtonOperation()
		{
			// Follows the same pattern as EncashButtonOperation, using the turn-out dialog.
			Ar_ArNoteBillTurnOut win = new Ar_ArNoteBillTurnOut();
			win.Copy = true;
			win.QueryCondition=this.QueryCondition.Copy();
			win.OperationState=0;
			win.sCompanyID=(((InputComboBox)FindControl("CompanyID"))).SelectedValue.ToString();
			win.ShowDialog();
			BrowseOperation();
		}


		/// <summary>
		/// 票据退回操作
		/// </summary>
		private void BackButtonOperation()
		{
            DataSet EventReturnDataSet = null;
            DataSet EventSendDataSet = base.GetBillData;
            // Sends the current bill data to the Ar_NoteEndorse_Back operation instead of
            // reloading. On success the close type is set to "05" on screen, so ToolStateData
            // re-enables the four settlement actions and disables Back.
            if (SaveOperation("Ar_NoteEndorse_Back", EventSendDataSet, out EventReturnDataSet))
            {
                ((MyInputText)FindControl("NoteCloseTypeCode")).TextBoxText = "05";
                MessageWindow.Show("该单据已退回！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ToolStateData();
            }
            else
            {
                MessageWindow.Show(EventReturnDataSet.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		#endregion
	}
}
