/*
 * A bill form built on FrmBill that loads, creates, edits, checks, closes, reopens and changes one
 * record at a time. Toolbar clicks and function keys pass a permission check and then go to one
 * method per action. Each action either calls a FrmBill server operation named in
 * InitializeComponent, or opens a child dialog and posts the result through the web service.
 * Setting base.OperationState raises OperationStateChange, which recomputes the toolbar: ToolState
 * works from the state, and ToolStateData then works from the checker, "Closer" and "Become"
 * fields on screen. State 0 also fetches a new bill ID and code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// Ft_ApproveEdit模板
	/// </summary>
	public class Ft_ApproveEdit : ZENLEREX.Win.Frm.FrmBill
	{
		#region 设计器变量
		/// <summary>
		/// Toolbar buttons. Each Tag string is the key that toolBarBase_ButtonClick and
		/// SecurityOperation switch on, so a Tag must stay in step with those case labels.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		private System.Windows.Forms.ToolBarButton HeadRowButton;
		private System.Windows.Forms.ToolBarButton TopRowButton;
		private System.Windows.Forms.ToolBarButton DownRowButton;
		private System.Windows.Forms.ToolBarButton EndRowButton;
		/// <summary>
		/// toolBarButton1 to toolBarButton6 are separators with no Tag, so the click handler
		/// ignores them.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton AbandonCheckButton;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton EscapeButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton EntranceButton;
		private System.Windows.Forms.ToolBarButton ConsumeButton;
		private System.Windows.Forms.ToolBarButton CloseButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton OpenButton;
		private System.Windows.Forms.ToolBarButton BecomeButton;
		private System.Windows.Forms.ToolBarButton toolBarButton6;

		private System.ComponentModel.IContainer components=null;
		public Ft_ApproveEdit()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// Adds the buttons in display order with separators between groups. ImageIndex values
		/// point into the inherited imageListBase. The FrmBill properties set here name the
		/// controls and server operations the base methods use: SaveButtonOperation inserts through
		/// ServerInsertOperationObjectCode, and the ID/code lookup uses BillIdNumberCode.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_ApproveEdit));
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.QuitButton = new System.Windows.Forms.ToolBarButton();
			this.HeadRowButton = new System.Windows.Forms.ToolBarButton();
			this.TopRowButton = new System.Windows.Forms.ToolBarButton();
			this.DownRowButton = new System.Windows.Forms.ToolBarButton();
			this.EndRowButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.EscapeButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.EntranceButton = new System.Windows.Forms.ToolBarButton();
			this.ConsumeButton = new System.Windows.Forms.ToolBarButton();
			this.CloseButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.OpenButton = new System.Windows.Forms.ToolBarButton();
			this.BecomeButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							AddButton,
																							UpdateButton,
																							DelButton,
																							SaveButton,
																							QuitButton,
																							this.toolBarButton3,
																							EscapeButton,
																							EntranceButton,
																							ConsumeButton,
																							this.toolBarButton1,
																							CheckButton,
																							AbandonCheckButton,
																							this.toolBarButton4,
																							BecomeButton,
																							this.toolBarButton6,
																							CloseButton,
																							OpenButton,
																							this.toolBarButton5,
																							HeadRowButton,
																							TopRowButton,
																							DownRowButton,
																							EndRowButton,
																							toolBarButton2,
																							SysHelpButton,
																							ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(678, 121);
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
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// EscapeButton
			// 
			this.EscapeButton.ImageIndex = 7;
			this.EscapeButton.Tag = "EscapeButton";
			this.EscapeButton.Text = "出口";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// EntranceButton
			// 
			this.EntranceButton.ImageIndex = 7;
			this.EntranceButton.Tag = "EntranceButton";
			this.EntranceButton.Text = "进口";
			// 
			// ConsumeButton
			// 
			this.ConsumeButton.ImageIndex = 7;
			this.ConsumeButton.Tag = "ConsumeButton";
			this.ConsumeButton.Text = "单耗";
			// 
			// CloseButton
			// 
			this.CloseButton.ImageIndex = 7;
			this.CloseButton.Tag = "CloseButton";
			this.CloseButton.Text = "关闭";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// OpenButton
			// 
			this.OpenButton.ImageIndex = 7;
			this.OpenButton.Tag = "OpenButton";
			this.OpenButton.Text = "打开";
			// 
			// BecomeButton
			// 
			this.BecomeButton.ImageIndex = 7;
			this.BecomeButton.Tag = "BecomeButton";
			this.BecomeButton.Text = "变更";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// Ft_ApproveEdit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "ApproveCode";
			this.BillIdNumberCode = "6210";
			this.BillIDObjectCode = "ApproveMainID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.InputTextStylesCode = "Ft_ApproveEdit";
			this.Name = "Ft_ApproveEdit";
			this.QueryConditionObjectCode = "ApproveMainID";
			this.ServerAbandonCheckOperationObjectCode = "Ft_Approve_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Ft_Approve_Check";
			this.ServerDelOperationObjectCode = "Ft_Approve_Delete";
			this.ServerInsertOperationObjectCode = "Ft_Approve_Insert";
			this.ServerQueryOperationObjectCode = "Ft_Approve_QueryOne";
			this.ServerUpdateOperationObjectCode = "Ft_Approve_Update";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_ApproveEdit_KeyDown);
			this.OperationStateChange += new System.EventHandler(this.Ft_ApproveEdit_OperationStateChange);
			this.Load += new System.EventHandler(this.Ft_ApproveEdit_Load);

		}
		#endregion

		#region 新增重载方法
		/// <summary>
		/// Sets enablement from OperationState alone. State 3, which BecomeButtonOperation sets,
		/// matches no case, so buttons keep their previous values until ToolStateData runs.
		/// </summary>
		private void ToolState()            //工具栏的按钮的控制
		{
			switch (base.OperationState)
			{
				// New record: only Save and Quit are usable. The detail dialogs stay off because
				// the record has no saved ID yet.
				case 0://构造状态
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
					EscapeButton.Enabled = false;
					EntranceButton.Enabled = false;
					ConsumeButton.Enabled = false;
					OpenButton.Enabled = false;
					CloseButton.Enabled = false;
					BecomeButton.Enabled = false;
					break;
				// Editing: the same as new, except the Escape, Entrance and Consume dialogs stay
				// available for the existing record.
				case 1://修改状态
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
					EscapeButton.Enabled = true;
					EntranceButton.Enabled = true;
					ConsumeButton.Enabled = true;
					OpenButton.Enabled = false;
					CloseButton.Enabled = false;
					BecomeButton.Enabled = false;
					break;
				// Browsing: everything is on here, and ToolStateData then narrows the set by the
				// record's check and close status.
				case 2://浏览状态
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
					EscapeButton.Enabled = true;
					EntranceButton.Enabled = true;
					ConsumeButton.Enabled = true;
					OpenButton.Enabled = true;
					CloseButton.Enabled = true;
					BecomeButton.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// Recomputes buttons from field contents in three passes, each overriding the one before.
		/// A field counts as set when its trimmed text is neither empty nor the literal "null".
		/// Example: checked, closed, Become empty, state 2 gives Check, Abandon, Close and Become
		/// off, Open on, Save off, and Add/Update/Delete on.
		/// </summary>
		private void ToolStateData()            //工具栏的按钮的控制
		{
			if( base.FindControl(base.CheckObjectCode).Text.Trim()!="" && base.FindControl(base.CheckObjectCode).Text.Trim()!="null")
			{
				CheckButton.Enabled = false;
				AbandonCheckButton.Enabled = true;
				CloseButton.Enabled=true;
				OpenButton.Enabled=true;
				BecomeButton.Enabled=true;
			}
			else
			{
				CheckButton.Enabled = true;
				AbandonCheckButton.Enabled = false;
				CloseButton.Enabled=false;
				OpenButton.Enabled=false;
				BecomeButton.Enabled=false;
			}
			// Second pass: a checked and closed record can only be reopened, not unchecked or
			// changed. A checked but open record can be closed or changed.
			if(base.FindControl(base.CheckObjectCode).Text.Trim()!="" && base.FindControl(base.CheckObjectCode).Text.Trim()!="null" && base.FindControl("Closer").Text.Trim()!="" && base.FindControl("Closer").Text.Trim()!="null" )
			{
				CloseButton.Enabled=false;
				OpenButton.Enabled=true;
				AbandonCheckButton.Enabled=false;
				BecomeButton.Enabled=false;
			}
			else if(base.FindControl(base.CheckObjectCode).Text.Trim()!="" && base.FindControl(base.CheckObjectCode).Text.Trim()!="null")
			{
				CloseButton.Enabled=true;
				OpenButton.Enabled=false;
				BecomeButton.Enabled=true;
			}


			// Third pass: Become "OK" outside browse state means change mode, so ValidDate becomes
			// editable and only Save/Quit work. Otherwise Update and Delete are re-enabled even
			// for a checked record, and their own methods refuse that case.
			if(base.FindControl("Become").Text=="OK" && base.OperationState!=2)
			{
				((MyInputText)base.FindControl("ValidDate")).ReadOnly=false;
				SaveButton.Enabled = true;
				AddButton.Enabled = false;
				UpdateButton.Enabled = false;
				DelButton.Enabled = false;
				CloseButton.Enabled=false;
				CheckButton.Enabled=false;
				AbandonCheckButton.Enabled=false;
				OpenButton.Enabled=false;
				QuitButton.Enabled = true;
			}
			else
			{
				((MyInputText)base.FindControl("ValidDate")).ReadOnly=true;
				SaveButton.Enabled = false;
				AddButton.Enabled = true;
				UpdateButton.Enabled = true;
				DelButton.Enabled = true;
				QuitButton.Enabled = false;
			}
		}

		/// <summary>
		/// Loads the record matching the base QueryCondition into the controls. ToolStateData is
		/// skipped while Copy is set, so a copy keeps the buttons ToolState gave it.
		/// </summary>
		private void BrowseOperation()          //浏览单据数据
		{
			System.Data.DataSet dsReturn;
			if(base.QueryOperation(base.ServerQueryOperationObjectCode,out dsReturn))  
			{
				base.BillBrowseData(dsReturn,false);
				if(!base.Copy) ToolStateData();
			}
			else
			{
				// On a failed query in browse state the controls are cleared. The message is shown
				// only when the server returned a dataset, read from its "Exception" table.
				if(base.OperationState==2)
				{
					base.BillInputControlResume();	
				}
				if(dsReturn!=null)
				{
					MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
				}
			}
		}

		/// <summary>
		/// Validation runs first and aborts the save on failure. A successful save sets state 2,
		/// whose change handler refreshes the toolbar. State 2 itself matches no case and saves
		/// nothing.
		/// </summary>
		private void SaveButtonOperation()      //保存
		{
			if(!(base.BillDataValidity())) return;	//进行数据合法性检查
			System.Data.DataSet dsReturn;
			System.Data.DataSet dsPost=base.GetBillData;

			switch(base.OperationState)
			{
				// A new record is inserted. On failure the message is read from the first row of
				// the first returned table.
				case 0://构造
					if(base.SaveOperation(base.ServerInsertOperationObjectCode,dsPost,out dsReturn)) 
						base.OperationState=2; 
					else
						MessageWindow.Show(dsReturn.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case 1://修改
					if(base.SaveOperation(base.ServerUpdateOperationObjectCode,dsPost,out dsReturn)) 
						base.OperationState=2; 
					else
						MessageWindow.Show(dsReturn.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

					break;
				// Change mode, set by BecomeButtonOperation, also saves through the update
				// operation.
				case 3:
					if(base.SaveOperation(base.ServerUpdateOperationObjectCode,dsPost,out dsReturn))
						base.OperationState=2;
					else
						MessageWindow.Show(dsReturn.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
			}
		}

		/// <summary>
		/// Refuses when there is no record ID or the record is checked. Returns silently when the
		/// base has no QueryCondition, and otherwise asks for confirmation before deleting.
		/// </summary>
		private void DelButtonOperation()       //删除
		{
			System.Data.DataSet dsReturn;
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else if(base.FindControl(base.CheckObjectCode).Text.Trim()!="" && base.FindControl(base.CheckObjectCode).Text.Trim()!="null")//检查该单据是否已经被审核
			{
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else 
			{
				if(base.QueryCondition==null) return;
				if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No) return;
				// After a successful delete the controls are cleared and a browse runs with
				// whatever QueryCondition the base now holds.
				if(base.DeleteOperation(base.ServerDelOperationObjectCode,out dsReturn))
				{
					base.BillInputControlResume();	//清空控件的数据VALUE值
					if(base.QueryCondition!=null) BrowseOperation();       //刷新浏览
				}
				else
				{
					if(dsReturn!=null)
					{
						MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
					}
				}
			}
		}

		/// <summary>
		/// Only an existing, unchecked record may enter edit state 1. Setting the state raises the
		/// handler that disables navigation.
		/// </summary>
		private void UpdateButtonOperation()    //修改
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else if(base.FindControl(base.CheckObjectCode).Text.Trim()!="" && base.FindControl(base.CheckObjectCode).Text.Trim()!="null")//检查该单据是否已经被审核
			{
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else
			{
				base.OperationState=1;
			}
		}

		/// <summary>
		/// State 2 is set first so the toolbar leaves edit mode. The controls are then cleared and
		/// the record is re-read from the server, dropping unsaved edits.
		/// </summary>
		private void QuitButtonOperation()      //放弃
		{
			base.OperationState=2;
			base.BillInputControlResume();	//清空控件的数据VALUE值
			if(base.QueryCondition!=null)  BrowseOperation();       //刷新浏览
		}

		/// <summary>
		/// Opens the export dialog with header values. sBecome is passed only in change mode. Once
		/// the dialog closes, its totals are copied back and posted at once, without going through
		/// SaveOperation, so OperationState does not change.
		/// </summary>
		private void EscapeButtonOperation()	//出口的操作
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else 
			{
				Ft_Escape _Escape=new Ft_Escape();
				_Escape.QueryConditionCodeText=((MyInputText)base.FindControl("ApproveMainID")).Text.ToString().Trim();
				_Escape.sOutForeignCurrName=((MyInputText)base.FindControl("OutForeignCurrName")).Text.ToString().Trim();
				_Escape.sBookNumber=((MyInputText)base.FindControl("BookNumber")).Text.ToString().Trim();
				_Escape.sCompanyName=((InputComboBox)base.FindControl("CompanyID")).Text.ToString().Trim();
				_Escape.sCherker=((MyInputText)base.FindControl("Checker")).Text.ToString().Trim();
				_Escape.sOutAccRate =((MyInputText)base.FindControl("OutAccRate")).Text.ToString().Trim();
				if(base.FindControl("Become").Text=="OK")
				{
					_Escape.sBecome="OK";
				}
			
			
				_Escape.ShowDialog();
				// Explicit cast of the dialog's dMoney to decimal before it is written into
				// OutWholeMoney.
				decimal dOutWholeMoney=(decimal)_Escape.dMoney;
				((MyInputText)base.FindControl("OutWholeMoney")).Text=dOutWholeMoney.ToString();
				((MyInputText)base.FindControl("ProductItem")).Text=_Escape.sProductItem.ToString();
				((MyInputText)base.FindControl("OutWholeMoneyCap")).Text=_Escape.sOutWholeMoneyCap.ToString();
				// The request dataset is created for "Ft_Approve_UpdataMoney" and carries a copy
				// of the main table. A DataTable can belong to only one DataSet, so adding the
				// form's own table would throw.
				AccessDataSet da=new AccessDataSet();
				DataSet dsChange=da.CreatInDataSet("Ft_Approve_UpdataMoney");
				dsChange.Tables.Add(base.GetBillData.Tables["BillMainDataTable"].Copy());
				DataSet dsReturn;
				// Success needs no further step, because the controls were already updated before
				// the post.
				if(StaticVariable.sZENLEREXWebService.Execute(dsChange,out dsReturn)==true)
				{
					
				}
				else
				{
					ZENLEREX.Win.Common.MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
					return ;
				}
			}

		}

		/// <summary>
		/// Import-side twin of EscapeButtonOperation. It passes the In* currency and rate fields,
		/// then writes InWholeMoney, MaterialItem and InWholeMoneyCap back and posts the same money
		/// update.
		/// </summary>
		private void EntranceButtonOperation()	//进口的操作
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else 
			{
				Ft_Material _Material=new Ft_Material();
				_Material.QueryConditionCodeText=((MyInputText)base.FindControl("ApproveMainID")).Text.ToString().Trim();
				_Material.sInForeignCurrName=((MyInputText)base.FindControl("InForeignCurrName")).Text.ToString().Trim();
				_Material.sBookNumber=((MyInputText)base.FindControl("BookNumber")).Text.ToString().Trim();
				_Material.sCompanyName=((InputComboBox)base.FindControl("CompanyID")).Text.ToString().Trim();
				_Material.sCherker=((MyInputText)base.FindControl("Checker")).Text.ToString().Trim();
				_Material.sInAccRate =((MyInputText)base.FindControl("InAccRate")).Text.ToString().Trim();
				if(base.FindControl("Become").Text=="OK")
				{
					_Material.sBecome="OK";
				}
				_Material.ShowDialog();
				decimal dInWholeMoney=(decimal)_Material.dInMoney;
				((MyInputText)base.FindControl("InWholeMoney")).Text=dInWholeMoney.ToString();
				((MyInputText)base.FindControl("MaterialItem")).Text=_Material.sMaterialItem.ToString();
				((MyInputText)base.FindControl("InWholeMoneyCap")).Text=_Material.sInWholeMoneyCap.ToString();

				AccessDataSet da=new AccessDataSet();
				DataSet dsChange=da.CreatInDataSet("Ft_Approve_UpdataMoney");
				dsChange.Tables.Add(base.GetBillData.Tables["BillMainDataTable"].Copy());
				DataSet dsReturn;
				if(StaticVariable.sZENLEREXWebService.Execute(dsChange,out dsReturn)==true)
				{
					
				}
				else
				{
					ZENLEREX.Win.Common.MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
					return ;
				}
			}
		}

		/// <summary>
		/// The copy leaves the base QueryCondition untouched. The copy gains Name/Value rows for
		/// Checker (current user code) and CheckDate (now) before the check operation runs.
		/// </summary>
		private void CheckButtonOperation()     //审核
		{
			System.Data.DataSet dsReturn;
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else 
			{
				DataTable dtQueryCondition=base.QueryCondition.Copy();		
				DataRow dr;				
				dr=dtQueryCondition.NewRow();  
				dr["Name"]="Checker";
				dr["Value"]=StaticVariable.OperationUserCode;
				dtQueryCondition.Rows.Add(dr);
				dr=dtQueryCondition.NewRow();  
				dr["Name"]="CheckDate";
				dr["Value"]=StaticVariable.NewDateTime.ToString();
				dtQueryCondition.Rows.Add(dr);
				// On success the same values are written into the controls without re-querying.
				// ToolStateData then sees a checker, turns Check off and turns Abandon, Close and
				// Become on.
				if(base.CheckOperation(base.ServerCheckOperationObjectCode,dtQueryCondition,out dsReturn))
				{
					((MyInputText)base.FindControl(base.CheckObjectCode)).TextBoxText=StaticVariable.OperationUserCode;
					((MyInputText)base.FindControl("CheckerName")).TextBoxText=StaticVariable.OperationUserName;
					((MyInputText)base.FindControl("CheckDate")).TextBoxText=StaticVariable.NewDateTime.ToString();
					ToolStateData();
				}
				else 
				{
					MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
				}
			}
		}

		/// <summary>
		/// Opens the consumption dialog for this record and book number. Nothing is read back from
		/// it.
		/// </summary>
		private void ConsumeButtonOperation()	//单耗
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else 
			{
				Ft_WasteList _WasteList=new Ft_WasteList();
				_WasteList.sApproveMainID=base.FindControl("ApproveMainID").Text.ToString().Trim();
				_WasteList.sBookNumber=base.FindControl("BookNumber").Text.ToString().Trim();
				_WasteList.ShowDialog();
			}
		}

		/// <summary>
		/// Here only empty Closer text counts as open. After the dialog closes its close fields are
		/// copied back, and Become is cleared so change mode ends before the toolbar is recomputed.
		/// </summary>
		private void CloseButtonOperation()
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else if(base.FindControl("Closer").Text.Trim()!="")//检查该单据是否已经关闭
			{
				MessageWindow.Show("此单据已关闭！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}
			else 
			{
				Ft_Close _Close=new Ft_Close();
				_Close.sApproveMainID=base.FindControl("ApproveMainID").Text.ToString().Trim();
				_Close.ShowDialog();
				base.FindControl("Closer").Text=_Close.sCloser;
				base.FindControl("CloserName").Text=_Close.sCloserName;
				base.FindControl("CloseReasonCode").Text=_Close.sCloseReasonCode;
				base.FindControl("CloseDate").Text=_Close.sCloseDate;
				base.FindControl("CloseReasonName").Text=_Close.sCloseReasonName;
				base.FindControl("Become").Text="";
				ToolStateData();
			}
		}

		/// <summary>
		/// Builds its own one-row QueryCondition holding ApproveMainID and posts it as
		/// "Ft_Approve_Open". On success the close fields are cleared. The toolbar is recomputed
		/// whether or not the call succeeded.
		/// </summary>
		private void OpenButtonOperation()	//打开
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else
			{
				AccessDataSet da=new AccessDataSet();
				DataSet dsPost=da.CreatInDataSet("Ft_Approve_Open");
				DataTable dtQueryCondition=new DataTable("QueryCondition");	
				dtQueryCondition.Columns.Add("Name");
				dtQueryCondition.Columns.Add("Value");
				DataRow dr;				
				dr=dtQueryCondition.NewRow();  
				dr["Name"]="ApproveMainID";
				dr["Value"]=base.FindControl("ApproveMainID").Text.ToString().Trim();
				dtQueryCondition.Rows.Add(dr);
				dsPost.Tables.Add(dtQueryCondition);
				// The new DataSet is replaced by the out argument of Execute.
				DataSet dsReturn=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dsPost,out dsReturn))
				{
					base.FindControl("Closer").Text="";
					base.FindControl("CloserName").Text="";
					base.FindControl("CloseReasonCode").Text="";
					base.FindControl("CloseDate").Text="";
					base.FindControl("CloseReasonName").Text="";
				}
				else
				{
					MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
				}
				ToolStateData();
			}
				
		}

		/// <summary>
		/// Sends the unchanged QueryCondition copy to the abandon operation. On success the checker
		/// fields are blanked, and ToolStateData then re-enables Check.
		/// </summary>
		private void AbandonCheckButtonOperation() //弃审
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else 
			{
				System.Data.DataTable dtQueryCondition=base.QueryCondition.Copy();		
				DataSet dsReturn;
				if(base.CheckOperation(base.ServerAbandonCheckOperationObjectCode,dtQueryCondition,out dsReturn))
				{
					((MyInputText)base.FindControl(base.CheckObjectCode)).TextBoxText="";
					((MyInputText)base.FindControl("CheckerName")).TextBoxText="";
					((MyInputText)base.FindControl("CheckDate")).TextBoxText="";
					ToolStateData();
				}
				else 
				{
					MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
				}
			}
		}

		/// <summary>
		/// Enters change mode: stamps BecomeDate, unlocks ValidDate, marks Become "OK" and sets
		/// state 3. The state handler calls ToolStateData only for state 2, so it is called here
		/// directly to turn Save and Quit on.
		/// </summary>
		private void BecomeButtonOperation()	//变更
		{
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim()=="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);          
			}
			else
			{
				base.FindControl("BecomeDate").Text=StaticVariable.NewDateTime.ToString();
				((MyInputText)base.FindControl("ValidDate")).ReadOnly=false;
				base.FindControl("Become").Text="OK";
				base.OperationState=3;
				ToolStateData();
			}
		}
        
		/// <summary>
		/// Each navigation method clears Become first, so moving to another record always leaves
		/// change mode before the browse runs.
		/// </summary>
		private void HeadRowButtonOperation()   //首记录
		{
			base.FindControl("Become").Text="";		// 恢复正常状态 
			if(base.HeadPage())
				BrowseOperation();
		}

		private void EndRowButtonOperation()    //末记录
		{
			base.FindControl("Become").Text="";		// 恢复正常状态 
			if(base.EndPage()) 
				BrowseOperation();
		}

		/// <summary>
		/// When TopPage reports false, the method falls back to HeadPage and browses if that
		/// succeeds. DownRowButtonOperation does the same with EndPage.
		/// </summary>
		private void TopRowButtonOperation()    //上一条记录
		{
			base.FindControl("Become").Text="";		// 恢复正常状态 
			if(base.TopPage()) 
				BrowseOperation();
			else if(base.HeadPage())
				BrowseOperation();
		}

		private void DownRowButtonOperation()   //下一条记录
		{
			base.FindControl("Become").Text="";		// 恢复正常状态 
			if(base.DownPage()) 
				BrowseOperation();
			else if(base.EndPage())
				BrowseOperation();
		}

		/// <summary>
		/// Requests a new ID and code for the selected company and writes them into the controls
		/// named by BillIDObjectCode and BillCodeObjectCode. A company must be selected, because
		/// SelectedValue.ToString() needs a non-null value.
		/// </summary>
		private void GetBillIdCodeOperation()	//获取单据编号和ID
		{
			ZENLEREX.Win.UserControl.InputComboBox com=(ZENLEREX.Win.UserControl.InputComboBox)base.FindControl("CompanyID");
			string strBillId;
			string strBillCode;
			if(base.GetBillIdCode(com.SelectedValue.ToString(),base.BillIdNumberCode,"","",false,out strBillId,out strBillCode))
			{
				base.FindControl(base.BillCodeObjectCode).Text=strBillCode;
				base.FindControl(base.BillIDObjectCode).Text=strBillId;
			}
		}
		/// <summary>
		/// Order matters: ToolState sets the state defaults, then state 0 fetches a fresh ID, and
		/// state 2 lets ToolStateData refine by record status.
		/// </summary>
		private void Ft_ApproveEdit_OperationStateChange(object sender, System.EventArgs e)
		{
			ToolState();  //修改按钮的状态
			if(base.OperationState==0) //构造
			{
				GetBillIdCodeOperation();
			}
			if(base.OperationState==2) //浏览
			{
				ToolStateData();
			}
		}

		/// <summary>
		/// A button with no Tag is ignored. Every other click passes SecurityOperation before
		/// dispatch. Add only sets state 0, and the state handler does the rest.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag==null) return;
			if(SecurityOperation(sender,e.Button.Tag.ToString())==false) return;			
			string key=e.Button.Tag.ToString();  
			switch (key)
			{
				case "AddButton":
					base.OperationState=0;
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
				case "EscapeButton":
					EscapeButtonOperation();
					break;
				case "EntranceButton":
					EntranceButtonOperation();
					break;
				case "ConsumeButton":
					ConsumeButtonOperation();
					break;
				case "CheckButton":
					CheckButtonOperation();
					break;
				case "AbandonCheckButton":
					AbandonCheckButtonOperation();
					break;
				case "BecomeButton":
					BecomeButtonOperation();
					break;
				case "CloseButton":
					CloseButtonOperation();
					break;
				case "OpenButton":
					OpenButtonOperation();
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
				// Help is raised by sending an F1 keystroke rather than calling a method.
				case "SysHelpButton":
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					base.Close();
					break;
			}
		}

		/// <summary>
		/// ToolState runs before any data loads. The form browses when opened in browse state or as
		/// a copy, then clears Copy so later browses recompute the toolbar.
		/// </summary>
		private void Ft_ApproveEdit_Load(object sender, System.EventArgs e)
		{
			ToolState();  //修改按钮的状态
			if(base.OperationState==2 || base.Copy)
			{
				BrowseOperation();
				base.Copy=false;
			}
		}

		/// <summary>
		/// Shortcuts act only when the matching toolbar button is enabled, mirroring the toolbar.
		/// F5 and F3 repeat the permission check, while F6 and the Ctrl navigation keys go straight
		/// to their methods. F4 is caught and does nothing.
		/// </summary>
		private void Ft_ApproveEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F5:
					if(AddButton.Enabled==true)
					{
						if(SecurityOperation(sender,AddButton.Tag.ToString())==false) return;			
						base.OperationState=0;
					}
					break;
				case Keys.F3:
					if(UpdateButton.Enabled==true)
					{
						if(SecurityOperation(sender,UpdateButton.Tag.ToString())==false) return;			
						UpdateButtonOperation();
					}
					break;
				case Keys.F6:
					if(SaveButton.Enabled==true)
						SaveButtonOperation();
					break;
				case Keys.PageDown:	//Ctrl PageDown
					if((Control.ModifierKeys & Keys.Control)==Keys.Control && DownRowButton.Enabled==true)
						DownRowButtonOperation();
					break;
				case Keys.PageUp:	//Ctrl PageUp
					if((Control.ModifierKeys & Keys.Control)==Keys.Control && TopRowButton.Enabled==true)
						TopRowButtonOperation();
					break;
				case Keys.Home:	//Ctrl Home
					if((Control.ModifierKeys & Keys.Control)==Keys.Control && HeadRowButton.Enabled==true)
						HeadRowButtonOperation();
					break;
				case Keys.End:	//Ctrl End
					if((Control.ModifierKeys & Keys.Control)==Keys.Control && EndRowButton.Enabled==true)
						EndRowButtonOperation();
					break;
				case Keys.F4:
					break;
			}
		}
		/// <summary>
		/// Maps button tags to four permission codes. Add, Update and Delete share the edit code;
		/// Check and Abandon share one code, as do Close and Open; Become has its own. Every other
		/// tag, and an empty one, is allowed.
		/// </summary>
		private bool SecurityOperation(object sender, string KeyString)
		{
			if(KeyString.Trim()=="") return true;
			string sAddOperationCode="Ft_Approve_Edit";
			string sCheckOperationCode="Ft_Approve_Check";
			string sCloseOperationCode="Ft_Approve_Close";
			string sBecomeOperationCode="Ft_Approve_Become";
			switch(KeyString)
			{
				case "AddButton"://新增
					return CommonFunction.Security(sAddOperationCode);
				case "UpdateButton"://修改
					return CommonFunction.Security(sAddOperationCode);
				case "DelButton"://删除
					return CommonFunction.Security(sAddOperationCode);
				case "CheckButton"://审核
					return CommonFunction.Security(sCheckOperationCode);
				case "AbandonCheckButton"://弃审
					return CommonFunction.Security(sCheckOperationCode);
				case "CloseButton":
					return CommonFunction.Security(sCloseOperationCode);
				case "OpenButton":
					return CommonFunction.Security(sCloseOperationCode);
				case "BecomeButton":
					return CommonFunction.Security(sBecomeOperationCode);
			}
			return true;
		}
		#endregion 
	}
}
