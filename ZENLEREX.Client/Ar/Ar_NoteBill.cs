/*
 * A Windows Forms bill form for a single note record, built on FrmBill. The designer code sets the
 * server operation names and control codes that the base-class calls use. The handlers move the
 * form between new (0), modify (1) and browse (2) operation states. Toolbar clicks check
 * permission through SecurityOperation, keyed by each button's Tag, and then dispatch to one
 * method per button. The OperationStateChange handler resets the toolbar with ToolState; in browse
 * state, ToolStateData then enables actions based on the loaded record's Checker and
 * NoteCloseTypeCode fields. BrowseOperation reloads the current record after navigation,
 * cancelling, deleting and each note-change dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// Ar_NoteBill 的摘要说明。
	/// </summary>
	public class Ar_NoteBill : FrmBill
	{
		/// <summary>
		/// Each button's Tag string, set in InitializeComponent, is the key that
		/// toolBarBase_ButtonClick and SecurityOperation switch on, so renaming a Tag means editing
		/// both switches.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		/// <summary>
		/// toolBarButton1 to toolBarButton4 are separators with no Tag; the click handler ignores
		/// them, and ToolState only changes their visibility.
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
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Backing field for QueryState; the default 0 gives the normal browse toolbar, and any
		/// other value makes ToolState hide the bill buttons in browse state.
		/// </summary>
		private int iQueryState=0;

		public Ar_NoteBill()
		{
			InitializeComponent();
		}
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the toolbar buttons belong to the base
			// toolBarBase.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Besides building the buttons, this assigns the base-class settings: the server operation
		/// names for insert, update, delete, query, check and abandon-check, and the control codes
		/// for bill code, bill ID and checker. The later methods read these through the base
		/// properties. ImageIndex values index imageListBase. Display order comes from the AddRange
		/// array, not from the order of the field declarations.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof (Ar_NoteBill));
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
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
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
			this.DiscountButton.ImageIndex = 18;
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
			this.EndorseButton.ImageIndex = 19;
			this.EndorseButton.Tag = "EndorseButton";
			this.EndorseButton.Text = "背书";
			// 
			// BackButton
			// 
			this.BackButton.ImageIndex = 20;
			this.BackButton.Tag = "BackButton";
			this.BackButton.Text = "退回";
			// 
			// Ar_NoteBill
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "NoteCode";
			this.BillIDObjectCode = "NoteID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.InputTextStylesCode = "Ar_NoteBill";
			this.Name = "Ar_NoteBill";
			this.QueryConditionObjectCode = "NoteID";
			this.BillIdNumberCode = "0201";
			this.ServerAbandonCheckOperationObjectCode = "Ar_Note_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Ar_Note_Check";
			this.ServerDelOperationObjectCode = "Ar_Note_Delete";
			this.ServerInsertOperationObjectCode = "Ar_Note_Insert";
			this.ServerQueryOperationObjectCode = "Ar_Note_QueryOne";
			this.ServerUpdateOperationObjectCode = "Ar_Note_Update";
			this.Text = "FrmBill---新增";
			this.InputTextTextChangedLeave += new System.EventHandler(this.Ar_NoteBill_InputTextTextChangedLeave);
			this.OperationStateChange += new System.EventHandler(this.Ar_NoteBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Ar_NoteBill_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_NoteBill_KeyDown);

		}
		#endregion

		/// <summary>
		/// Read by ToolState only when OperationState is 2, so a new value takes effect at the next
		/// ToolState call.
		/// </summary>
		public int QueryState
		{
			get
			{
				return this.iQueryState;
			}
			set
			{
				this.iQueryState=value;
			}
		}
		/// <summary>
		/// Sets the button states for the current OperationState. The new and modify cases are
		/// identical and leave only Save and Quit usable. In browse state the result is coarse:
		/// ToolStateData runs after this in the state-change handler and narrows the check and
		/// note-change buttons. Help and Exit are never changed here.
		/// </summary>
		private void ToolState()
		{
			switch (this.OperationState)
			{
				case 0: //新增状态
					this.AddButton.Enabled=false;
					this.UpdateButton.Enabled=false;
					this.DelButton.Enabled=false;
					this.SaveButton.Enabled=true;
					this.QuitButton.Enabled=true;
					this.HeadRowButton.Enabled=false;
					this.TopRowButton.Enabled=false;
					this.DownRowButton.Enabled=false;
					this.EndRowButton.Enabled=false;
					this.CheckButton.Enabled=false;
					this.AbandonCheckButton.Enabled=false;
					this.EncashButton.Enabled=false;
					this.DiscountButton.Enabled=false;
					this.TurnOutButton.Enabled=false;
					this.EndorseButton.Enabled=false;
					this.BackButton.Enabled=false;
					break;
				case 1:	//修改状态
					this.AddButton.Enabled=false;
					this.UpdateButton.Enabled=false;
					this.DelButton.Enabled=false;
					this.SaveButton.Enabled=true;
					this.QuitButton.Enabled=true;
					this.HeadRowButton.Enabled=false;
					this.TopRowButton.Enabled=false;
					this.DownRowButton.Enabled=false;
					this.EndRowButton.Enabled=false;
					this.CheckButton.Enabled=false;
					this.AbandonCheckButton.Enabled=false;
					this.EncashButton.Enabled=false;
					this.DiscountButton.Enabled=false;
					this.TurnOutButton.Enabled=false;
					this.EndorseButton.Enabled=false;
					this.BackButton.Enabled=false;
					break;
				// With QueryState nonzero the buttons are hidden instead of disabled, leaving only
				// Help and Exit on the toolbar.
				case 2:	//浏览状态
					if(this.QueryState==0)
					{
						this.AddButton.Enabled=true;
						this.UpdateButton.Enabled=true;
						this.DelButton.Enabled=true;
						this.SaveButton.Enabled=false;
						this.QuitButton.Enabled=false;
						this.HeadRowButton.Enabled=true;
						this.TopRowButton.Enabled=true;
						this.DownRowButton.Enabled=true;
						this.EndRowButton.Enabled=true;
						this.CheckButton.Enabled=true;
						this.AbandonCheckButton.Enabled=true;
						this.EncashButton.Enabled=true;
						this.DiscountButton.Enabled=true;
						this.TurnOutButton.Enabled=true;
						this.EndorseButton.Enabled=true;
						this.BackButton.Enabled=false;
					}
					else
					{
						this.AddButton.Visible=false;
						this.UpdateButton.Visible=false;
						this.DelButton.Visible=false;
						this.SaveButton.Visible=false;
						this.QuitButton.Visible=false;
						this.HeadRowButton.Visible=false;
						this.TopRowButton.Visible=false;
						this.DownRowButton.Visible=false;
						this.EndRowButton.Visible=false;
						this.CheckButton.Visible=false;
						this.AbandonCheckButton.Visible=false;
						this.EncashButton.Visible=false;
						this.DiscountButton.Visible=false;
						this.TurnOutButton.Visible=false;
						this.EndorseButton.Visible=false;
						this.BackButton.Visible=false;
						this.toolBarButton1.Visible=false;
						this.toolBarButton2.Visible=false;
						this.toolBarButton3.Visible=false;
						this.toolBarButton4.Visible=false;
						
					}
					break;
			}
		}
		
		/// <summary>
		/// The Checker control counts as checked when its trimmed text is neither empty nor the
		/// literal text null. For a checked note whose NoteCloseTypeCode is "05", Encash, Discount,
		/// TurnOut and Endorse are enabled and Back is disabled; any other code reverses this.
		/// Example: after BackButtonOperation writes "05", this call re-enables the four change
		/// buttons and disables Back.
		/// </summary>
		private void ToolStateData()
		{
			if (this.FindControl(CheckObjectCode).Text.Trim()!="" && this.FindControl(CheckObjectCode).Text.Trim()!="null")	//审核状态
			{
				CheckButton.Enabled=false;
				AbandonCheckButton.Enabled=true;
				if (this.FindControl("NoteCloseTypeCode").Text.Trim()!="null" && this.FindControl("NoteCloseTypeCode").Text.Trim()=="05") 
				{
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
			else
			{
				CheckButton.Enabled=true;
				AbandonCheckButton.Enabled=false;
				EncashButton.Enabled=false;
				DiscountButton.Enabled=false;
				TurnOutButton.Enabled=false;
				EndorseButton.Enabled=false;	
			}

		}


		/// <summary>
		/// QueryOperation fills mds for the current query condition, and BillBrowseData copies it
		/// into the controls. Backer and NewDate are then overwritten with the current user and
		/// time, not the stored values.
		/// </summary>
		private void BrowseOperation()
		{
			DataSet mds;

			if (this.QueryOperation(this.ServerQueryOperationObjectCode,out mds))
			{
				this.BillBrowseData(mds,false);
				((MyInputText)this.FindControl("Backer")).TextBoxText = StaticVariable.OperationUserCode.ToString();
				((MyInputText)this.FindControl("NewDate")).TextBoxText = StaticVariable.NewDateTime.ToString();
				// A copied bill gets only the AccRate read-only rule; an ordinary one gets
				// record-based button states.
				if (!this.Copy) ToolStateData();

				if(this.Copy)
					ControlAccRate();
			}
			else
			{
				// On failure in browse state the controls are reset, but Backer is refilled so it
				// keeps showing the current user. The message comes from row 0 of the Exception
				// table, so a failing server call must return that table with a Message column.
				if (this.OperationState==2)
				{
					this.BillInputControlResume();
					((MyInputText)this.FindControl("Backer")).TextBoxText = StaticVariable.OperationUserCode.ToString();
				}
				//提示错误信息
				if (mds!=null)
					MessageWindow.Show(mds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Runs BillDataValidity before anything else. Insert or update is chosen from
		/// OperationState; any other state does nothing. Only a successful save moves the form back
		/// to browse state, so a failed save leaves the user's edits on screen.
		/// </summary>
		private void SaveButtonOperation()
		{
			if (!this.BillDataValidity()) return;
			DataSet mds;
			
			// The two dates are compared as text, so the check orders them correctly only when
			// both use the same zero-padded year-first format.
			if(this.FindControl("SignDate").Text.ToString().Trim().CompareTo(this.FindControl("ExpireDate").Text.ToString().Trim())>0)
				MessageWindow.Show("到期日期不能小于签发日期！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				//获取数据容器
				DataSet ds=this.GetBillData;
				switch (this.OperationState)
				{
					case 0:
						if(this.SaveOperation(this.ServerInsertOperationObjectCode,ds,out mds))
						{
							this.OperationState=2;
						}
						else
						{
							MessageWindow.Show(mds.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						break;
					case 1:
						if(this.SaveOperation(this.ServerUpdateOperationObjectCode,ds,out mds))
						{
							this.OperationState=2;
						}
						else
						{
							MessageWindow.Show(mds.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						break;
				}
			}
		}

		/// <summary>
		/// The rules are checked in order: a record must be loaded, the note must be unchecked, a
		/// query condition must exist, and the user must confirm. Only then is the server delete
		/// called.
		/// </summary>
		private void DelButtonOperation()
		{
			DataSet mds;
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if (this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(CheckObjectCode).Text.Trim()!="null")
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				if (this.QueryCondition==null) return;
				if (MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No) return;
				
				if(this.DeleteOperation(this.ServerDelOperationObjectCode,out mds))
				{
					this.BillInputControlResume();
					//判断是否已经无单据可以删除了，如果无单据可删除，则清除界面控件值
					if (this.QueryCondition!=null)
						this.BrowseOperation();
				}
				else
				{
					MessageWindow.Show(mds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// The same two guards as deletion apply. After switching to modify state, ControlAccRate
		/// re-applies the AccRate read-only rule for the loaded record.
		/// </summary>
		private void UpdateButtonOperation()
		{
			//浏览状态打开表,如果没有数据不允许修改
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				//已审核单据不允许修改
			else if (this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(CheckObjectCode).Text.Trim()!="null")
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				this.OperationState=1; 
				ControlAccRate();
			}
		}

		/// <summary>
		/// Cancelling always returns to browse state and clears the inputs; the record is reloaded
		/// only when a query condition still exists, so the screen does not keep the discarded
		/// edits.
		/// </summary>
		private void QuitButtonOperation()
		{
			this.OperationState=2;
			this.BillInputControlResume();
			if (this.QueryCondition!=null)
				this.BrowseOperation();
		}
		
		/// <summary>
		/// The Checker and CheckDate rows are appended to a copy of QueryCondition, which is a
		/// Name/Value table. The form's own condition is therefore left without them for later
		/// queries.
		/// </summary>
		private void CheckButtonOperation()
		{
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				DataSet mds;
				DataTable dt=this.QueryCondition.Copy();
				DataRow dr;
				dr=dt.NewRow();
				dr["Name"]="Checker";
				dr["Value"]=StaticVariable.OperationUserCode;
				dt.Rows.Add(dr);
				dr=dt.NewRow();
				dr["Name"]="CheckDate";
				dr["Value"]=StaticVariable.NewDateTime.ToString();
				dt.Rows.Add(dr);
				if(this.CheckOperation(this.ServerCheckOperationObjectCode,dt,out mds))
				{
					// On success the checker fields are filled locally instead of reloading the
					// record, and ToolStateData then sees a non-empty Checker and swaps Check for
					// AbandonCheck.
					this.FindControl(CheckObjectCode).Text=StaticVariable.OperationUserCode;
					this.FindControl("CheckerName").Text=StaticVariable.OperationUserName;
					this.FindControl("CheckDate").Text=StaticVariable.NewDateTime.ToString();
					this.ToolStateData();
				}
				else
				{
					MessageWindow.Show(mds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Abandon-check sends only the unchanged query condition. On success, clearing Checker
		/// makes ToolStateData enable Check and disable every note-change button.
		/// </summary>
		private void AbandonCheckButtonOperation()
		{
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				DataSet mds;
				DataTable dt=this.QueryCondition.Copy();
				if(this.CheckOperation(this.ServerAbandonCheckOperationObjectCode,dt,out mds))
				{
					this.FindControl(CheckObjectCode).Text="";
					this.FindControl("CheckerName").Text="";
					this.FindControl("CheckDate").Text="";
					this.ToolStateData();
				}
				else
				{
					MessageWindow.Show(mds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		
		/// <summary>
		/// This order matters: ToolState first sets the coarse state, then state 0 fetches a new
		/// bill number, and state 2 refines the buttons from the record.
		/// </summary>
		private void Ar_NoteBill_OperationStateChange(object sender, System.EventArgs e)
		{
			this.ToolState();
			if (this.OperationState==0)	//新增状态获取单据号
				GetBillIdCodeOperation();
			if (this.OperationState==2)	//浏览状态按单据数据设置按钮
				ToolStateData();
		}

		/// <summary>
		/// The base paging call returns false when it cannot move, and then nothing is reloaded.
		/// </summary>
		private void HeadRowButtonOperation()
		{
			if (this.HeadPage()) 
				this.BrowseOperation();
		}

		private void EndRowButtonOperation()
		{
			if (this.EndPage()) 
				this.BrowseOperation();
		}

		/// <summary>
		/// At the first record TopPage fails, so HeadPage reloads the first record instead of doing
		/// nothing.
		/// </summary>
		private void TopRowButtonOperation()
		{
			if (this.TopPage()) 
				this.BrowseOperation();
			else
			{
				//如果已经到了首行，再按上一行向前移动，则直接到首行
				if (this.HeadPage())
					this.BrowseOperation();
			}
		}
		
		/// <summary>
		/// Mirror of TopRowButtonOperation: at the last record DownPage fails and EndPage reloads
		/// the last record.
		/// </summary>
		private void DownRowButtonOperation()
		{
			if (this.DownPage())
				this.BrowseOperation();
			else
			{
				//如果已经到了末尾，再按下一行向后移动，则直接到末尾
				if (this.EndPage())
					this.BrowseOperation();
			}
		}
		
		/// <summary>
		/// 获取单据号
		/// </summary>
		private void GetBillIdCodeOperation()
		{
			// The number depends on the selected CompanyID, BillIdNumberCode ("0201" from the
			// designer) and the BillDate text. A CompanyID combo with no selected value makes
			// ToString fail. On success the code and ID go to the NoteCode and NoteID controls.
			string tempBillID;
			string tempBillCode;
			if (this.GetBillIdCode(((InputComboBox)this.FindControl("CompanyID")).SelectedValue.ToString(),this.BillIdNumberCode,this.FindControl(GetKyYearPeriodDateObjectCode).Text,"",false,out tempBillID,out tempBillCode))
			{
				this.FindControl(this.BillCodeObjectCode).Text=tempBillCode;
				this.FindControl(this.BillIDObjectCode).Text=tempBillID;
			}
		}

		/// <summary>
		/// Separators have no Tag and are skipped. Permission is checked before any action, so a
		/// refused button does nothing. The Add case only sets OperationState to 0; the bill number
		/// and button states come from the OperationStateChange handler.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag==null) return;
			if (!this.SecurityOperation(sender,e.Button.Tag.ToString())) return;
			switch(e.Button.Tag.ToString()) 
			{
				case "AddButton":
					this.OperationState=0;
					break;
				case "UpdateButton":
					this.UpdateButtonOperation();
					break;
				case "QuitButton":
					this.QuitButtonOperation();
					break;
				case "SaveButton":
					this.SaveButtonOperation();
					break;
				case "DelButton":
					this.DelButtonOperation();
					break;
				case "CheckButton":
					this.CheckButtonOperation();
					break;
				case "AbandonCheckButton":
					this.AbandonCheckButtonOperation();
					break;
				case "HeadRowButton":
					this.HeadRowButtonOperation();
					break;
				case "EndRowButton":
					this.EndRowButtonOperation();
					break;
				case "TopRowButton":
					this.TopRowButtonOperation();
					break;
				case "DownRowButton":
					this.DownRowButtonOperation();
					break;
				// Help is raised by sending an F1 keystroke; the form's own KeyDown handler
				// ignores F1.
				case "SysHelpButton":
					//帮助
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
				case "EncashButton":
					//兑现
					this.EncashButtonOperation();
					break;
				case "DiscountButton":
					//贴现
					this.DiscountButtonOperation();
					break;
				case "EndorseButton":
					//背书
					this.EndorseButtonOperation();
					break;
				// Back is the only action that asks for confirmation before its method runs.
				case "BackButton":
					//退回
					if (MessageWindow.Show("此操作请慎重执行,请确定执行,是否继续？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
						this.BackButtonOperation();
					break;
				case "TurnOutButton":
					//转出
					this.TurnOutButtonOperation();
					break;
			}
		}

		/// <summary>
		/// ToolState runs before any data is loaded. Copy is cleared after the first browse, so
		/// later calls to BrowseOperation set the buttons through ToolStateData rather than
		/// ControlAccRate.
		/// </summary>
		private void Ar_NoteBill_Load(object sender, System.EventArgs e)
		{
			this.ToolState();
			if (this.OperationState==2 || this.Copy)	//浏览状态调用浏览单据
			{
				this.BrowseOperation();
				//按功能设置模式,进入窗体后自动调用第一张单据
				this.Copy=false;
			}
		}

		/// <summary>
		/// Each shortcut acts only while its button is enabled, so the keys follow the same state
		/// rules as the toolbar. Only F5 and F3 call SecurityOperation; Save and the navigation
		/// tags would return true there anyway.
		/// </summary>
		private void Ar_NoteBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) 
			{	
				case Keys.F5:							
					//新增
					if(this.AddButton.Enabled)
					{
						if (!this.SecurityOperation(sender,this.AddButton.Tag.ToString())) return;
						this.OperationState=0;
					}
					break;
				case Keys.F3:							
					//修改
					if(this.UpdateButton.Enabled)
					{
						if (!this.SecurityOperation(sender,this.UpdateButton.Tag.ToString())) return;
						this.UpdateButtonOperation();
					}
					break;
				case Keys.F6:
					//保存
					if(this.SaveButton.Enabled)
						this.SaveButtonOperation();
					break;
				// Paging keys need Ctrl held, read from ModifierKeys at the moment of the key
				// press.
				case Keys.PageDown:
					//下一张
					if ((ModifierKeys & Keys.Control)==Keys.Control)
						if (this.DownRowButton.Enabled)
							this.DownRowButtonOperation();
					break;
				case Keys.PageUp:
					//上一张
					if ((ModifierKeys & Keys.Control)==Keys.Control)
						if (this.TopRowButton.Enabled)
							this.TopRowButtonOperation();
					break;
				case Keys.Home:
					//第一张
					if ((ModifierKeys & Keys.Control)==Keys.Control)
						if (this.HeadRowButton.Enabled)
							this.HeadRowButtonOperation();
					break;
				case Keys.End:
					//最末张
					if ((ModifierKeys & Keys.Control)==Keys.Control)
						if (this.EndRowButton.Enabled)
							this.EndRowButtonOperation();
					break;
				case Keys.F1:	//帮助
					break;
			}
		}

		/// <summary>
		/// An empty key passes. Add, Update and Delete need the Ar_Note_Edit permission; Check,
		/// AbandonCheck and every note-change button, Back included, need Ar_Note_Check. Any other
		/// tag, such as Save, the navigation buttons, Help or Exit, is allowed.
		/// </summary>
		private bool SecurityOperation(object sender,string KeyString)
		{
			if (KeyString.Trim()=="") return true;
			string operation="Ar_Note_Edit";	//录入
			string operationCheck="Ar_Note_Check";	//审核
			switch(KeyString) 
			{
				case "AddButton":
					return CommonFunction.Security(operation);
				case "UpdateButton":
					return CommonFunction.Security(operation);
				case "DelButton":
					return CommonFunction.Security(operation);
				case "CheckButton":
					return CommonFunction.Security(operationCheck);
				case "AbandonCheckButton":
					return CommonFunction.Security(operationCheck);
				case "EncashButton":
					return CommonFunction.Security(operationCheck);
				case "DiscountButton":
					return CommonFunction.Security(operationCheck);
				case "EndorseButton":
					return CommonFunction.Security(operationCheck);
				case "TurnOutButton":
					return CommonFunction.Security(operationCheck);
				case "BackButton":
					return CommonFunction.Security(operationCheck);
			}
			return true;
		}

		/// <summary>
		/// The sender is matched by control name. The money and rate fields recompute the converted
		/// amounts. ForeignCurrCode first re-applies the AccRate read-only rule and then
		/// recomputes. CusCode only re-applies the rule.
		/// </summary>
		private void Ar_NoteBill_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			MyInputText tempInputText=(MyInputText)sender;
			if (tempInputText.Name==this.FindControl("BillMoney").Name.ToString().Trim())
				this.ChangeFor();
			if (tempInputText.Name==this.FindControl("InterestMoney").Name.ToString().Trim())
				this.ChangeFor();
			if (tempInputText.Name==this.FindControl("ForeignCurrCode").Name.ToString().Trim())
			{
				this.ControlAccRate();
				this.ChangeFor();
			}
			if (tempInputText.Name==this.FindControl("AccRate").Name.ToString().Trim())
				this.ChangeFor();
			
			if (tempInputText.Name==this.FindControl("CusCode").Name.ToString().Trim())
			{
				this.ControlAccRate();
			}
		}


		/// <summary>
		/// StandardFlag 1 locks AccRate; any other integer unlocks it. The text must parse as an
		/// integer, or Int32.Parse throws.
		/// </summary>
		private void ControlAccRate()	//业务流程需要
		{
			if(Int32.Parse(this.FindControl("StandardFlag").Text)==1)
				((MyInputText)this.FindControl("AccRate")).ReadOnly=true;
			else
				((MyInputText)this.FindControl("AccRate")).ReadOnly=false;
		}
		
		/// <summary>
		/// Each converted amount is the source amount times AccRate, passed through
		/// CommonFunction.MoneyDeci. Example: BillMoney 1000 and AccRate 6.5 give 6500 before
		/// MoneyDeci. An empty AccRate clears both results. An empty source amount leaves its
		/// result unchanged. Non-numeric text makes Decimal.Parse throw.
		/// </summary>
		private void ChangeFor()	//业务流程需要
		{
			if(this.FindControl("AccRate").Text.ToString().Trim()!=null && this.FindControl("AccRate").Text.ToString().Trim()!="")
			{
				if (this.FindControl("BillMoney").Text.ToString().Trim()!=null && this.FindControl("BillMoney").Text.ToString().Trim()!="")
					this.FindControl("CapBillMoney").Text=CommonFunction.MoneyDeci(Decimal.Parse(this.FindControl("BillMoney").Text.ToString().Trim())*Decimal.Parse(this.FindControl("AccRate").Text.ToString().Trim())).ToString();
				if (this.FindControl("InterestMoney").Text.ToString().Trim()!=null && this.FindControl("InterestMoney").Text.ToString().Trim()!="")
					this.FindControl("CapInterestMoney").Text=CommonFunction.MoneyDeci(Decimal.Parse(this.FindControl("InterestMoney").Text.ToString().Trim())*Decimal.Parse(this.FindControl("AccRate").Text.ToString().Trim())).ToString();		
			}
			else
			{
				this.FindControl("CapBillMoney").Text=null;
				this.FindControl("CapInterestMoney").Text=null;
			}
		}

		/// <summary>
		/// A Voucher text of exactly "0" blocks every note change. Each change method opens its
		/// dialog modally with ChangeFlag 1, the NoteID and a copy of the query condition, then
		/// reloads the record once the dialog closes.
		/// </summary>
		private void EncashButtonOperation()//兑现
		{
			if (((MyInputText)this.FindControl("Voucher")).Text=="0")
				MessageWindow.Show("应收票据未生成凭证,不能做票据变动！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				Ar_NoteBillEncash tempfrm=new Ar_NoteBillEncash();
				tempfrm.QueryCondition=this.QueryCondition.Copy();
				tempfrm.ChangeFlag=1;		//表示自单据上进入
				tempfrm.NoteID=this.FindControl("NoteID").Text.ToString();
				tempfrm.OperationState=0;
				tempfrm.ShowDialog();
				this.BrowseOperation();
			}
		}

		private void DiscountButtonOperation()//贴现
		{
			if (((MyInputText)this.FindControl("Voucher")).Text=="0")
				MessageWindow.Show("应收票据未生成凭证,不能做票据变动！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				Ar_NoteBillDiscount tempfrm=new Ar_NoteBillDiscount();
				tempfrm.ChangeFlag=1;		//表示自单据上进入
				tempfrm.NoteID=this.FindControl("NoteID").Text.ToString();
				tempfrm.QueryCondition=this.QueryCondition.Copy();
				tempfrm.OperationState=0;
				tempfrm.ShowDialog();
				this.BrowseOperation();
			}
		}

		/// <summary>
		/// The extra ToolStateData call after reloading recomputes the buttons from the refreshed
		/// Checker and NoteCloseTypeCode.
		/// </summary>
		private void EndorseButtonOperation()//背书
		{
			if (((MyInputText)this.FindControl("Voucher")).Text=="0")
				MessageWindow.Show("应收票据未生成凭证,不能做票据变动！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				Ar_NoteBillEndorse tempfrm=new Ar_NoteBillEndorse();
				tempfrm.ChangeFlag=1;
				tempfrm.NoteID=this.FindControl("NoteID").Text.ToString();
				tempfrm.QueryCondition=this.QueryCondition.Copy();
				tempfrm.OperationState=0;
				tempfrm.ShowDialog();
				this.BrowseOperation();
				ToolStateData();
			}
		}

		private void TurnOutButtonOperation()//转出
		{
			if (((MyInputText)this.FindControl("Voucher")).Text=="0")
				MessageWindow.Show("应收票据未生成凭证,不能做票据变动！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				Ar_NoteBillTurnOut tempfrm=new Ar_NoteBillTurnOut();
				tempfrm.ChangeFlag=1;
				tempfrm.NoteID=this.FindControl("NoteID").Text.ToString();
				tempfrm.QueryCondition=this.QueryCondition.Copy();
				tempfrm.OperationState=0;
				tempfrm.ShowDialog();
				this.BrowseOperation();
			}
		}

		/// <summary>
		/// The whole bill is sent through the Ar_NoteEndorse_Back operation. On success only
		/// NoteCloseTypeCode is updated on screen, to "05", without a reload, which lets
		/// ToolStateData re-enable the change buttons.
		/// </summary>
		private void BackButtonOperation()	//退回
		{
			DataSet mds;
			DataSet ds=this.GetBillData;
			if(this.SaveOperation("Ar_NoteEndorse_Back",ds,out mds))
			{
				//修改票据变动类型
				((MyInputText)this.FindControl("NoteCloseTypeCode")).TextBoxText="05";
				MessageWindow.Show("该单据已退回！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
				ToolStateData();
			}
			else
			{
				MessageWindow.Show(mds.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}
