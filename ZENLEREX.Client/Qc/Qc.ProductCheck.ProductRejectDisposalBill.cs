/*
 * Runs the toolbar of a quality-control form for reviewing and handling rejected products. The
 * form supports editing, deleting, approving, withdrawing approval and browsing bills, and
 * inherits its storage and server calls from FrmBill. Toolbar clicks and keyboard shortcuts first
 * pass a permission check, then go to one handler per operation. Each handler calls a server
 * operation named by the object-code properties set in InitializeComponent. OperationState is
 * shared by all of them: 0 is a new bill (saved by insert), 1 is an edited bill (saved by update)
 * and 2 is browsing. The OperationStateChange handler rebuilds which buttons are enabled for that
 * state and, while browsing, for whether the current bill is approved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Remoting;
using System.Resources;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// Qc_ProductRejectDisposalBill 的摘要说明。
	/// 产品不合格评审处理BILL
	/// </summary>
	public class Qc_ProductRejectDisposalBill : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// AddButton and QuitButton are made invisible in InitializeComponent, and ToolState
		/// disables both of them in each of the states 0, 1 and 2.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		/// <summary>
		/// toolBarButton1, toolBarButton2 and toolBarButton3 are separators with no Tag, so
		/// toolBarBase_ButtonClick returns early when they are clicked.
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
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region 构造、析构
		public Qc_ProductRejectDisposalBill()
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
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Qc_ProductRejectDisposalBill));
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
			this.AddButton.Visible = false;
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
			this.QuitButton.Visible = false;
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
			// Qc_ProductRejectDisposalBill
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "ProductCheckCode";
			this.BillIdNumberCode = "1534";
			this.BillIDObjectCode = "ProductCheckMainID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.InputTextStylesCode = "Qc_ProductRejectDisposalBill";
			this.Name = "Qc_ProductRejectDisposalBill";
			this.QueryConditionObjectCode = "ProductCheckMainID";
			this.ServerAbandonCheckOperationObjectCode = "Qc_ProductRejectDisposal_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Qc_ProductRejectDisposal_Check";
			this.ServerDelOperationObjectCode = "Qc_ProductRejectDisposal_Delete";
			this.ServerInsertOperationObjectCode = "Qc_ProductRejectDisposal_Insert";
			this.ServerQueryOperationObjectCode = "Qc_ProductRejectDisposal_QueryOne";
			this.ServerUpdateOperationObjectCode = "Qc_ProductRejectDisposal_Update";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Qc_ProductRejectDisposalBill_KeyDown);
			this.OperationStateChange += new System.EventHandler(this.Qc_ProductRejectDisposalBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Qc_ProductRejectDisposalBill_Load);

		}
		#endregion

		#region 自定义
		//工具栏按钮状态
		private void ToolState()
		{
			// Any OperationState other than 0, 1 or 2 leaves every button as it was.
			switch(OperationState)
			{
				// States 0 and 1 leave only Save enabled, so a bill being entered or edited can't
				// be left by navigating away, deleted or approved.
				case 0 :
				{
					AddButton.Enabled = false;
					UpdateButton.Enabled = false;
					DelButton.Enabled = false;
					SaveButton.Enabled = true;
					QuitButton.Enabled = false;
					HeadRowButton.Enabled = false;
					TopRowButton.Enabled = false;
					DownRowButton.Enabled = false;
					EndRowButton.Enabled = false;
					CheckButton.Enabled = false;
					AbandonCheckButton.Enabled = false;
					break;
				}
				case 1 :
				{
					AddButton.Enabled = false;
					UpdateButton.Enabled = false;
					DelButton.Enabled = false;
					SaveButton.Enabled = true;
					QuitButton.Enabled = false;
					HeadRowButton.Enabled = false;
					TopRowButton.Enabled = false;
					DownRowButton.Enabled = false;
					EndRowButton.Enabled = false;
					CheckButton.Enabled = false;
					AbandonCheckButton.Enabled = false;
					break;
				}
				// Check and AbandonCheck both come on here, and the state-change handler then
				// narrows them to one with ToolStateData.
				case 2 :
				{
					AddButton.Enabled = false;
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
					break;
				}
			}
		}
		//工具栏按钮状态审核中间处理
		private void ToolStateData()
		{
			// A checker field holding the literal text "null" counts as not approved. For example,
			// "null" enables Check and disables AbandonCheck, while "U01" does the opposite.
			if(FindControl(CheckObjectCode).Text.Trim() != "" && FindControl(CheckObjectCode).Text.Trim() != "null")
			{
				CheckButton.Enabled = false;
				AbandonCheckButton.Enabled = true;
			}
			else
			{
				CheckButton.Enabled = true;
				AbandonCheckButton.Enabled = false;
			}
		}
		//访问服务端，刷新单据
		private void BrowseOperation()
		{
			DataSet DataValue;
			// Asks the server for the current bill through the active query object code, which the
			// Load handler may have switched to the copy query.
			if(QueryOperation(this.ServerQueryOperationObjectCode, out DataValue))
			{
				foreach(DataTable DataTableValue in DataValue.Tables)
				{
					foreach(DataColumn DataColumnValue in DataTableValue.Columns)
					{
						// The break only leaves the column loop, so each returned table that has
						// the bill-ID column and at least one row triggers its own grid refresh,
						// using that table's first row.
						if(DataColumnValue.ColumnName == this.BillIDObjectCode && DataTableValue.Rows.Count > 0)
						{
							RefreshGridStyle(DataTableValue.Rows[0][DataColumnValue.ColumnName].ToString());
							break;
						}
					}
				}
				BillBrowseData(DataValue,false);
				// During a copy-load the approval fields come from the source bill, so the
				// approval buttons are not adjusted.
				if(!Copy)
					ToolStateData();//工具栏按钮状态审核处理
			}
			else
			{
				// When a browse fails, the input controls are restored first, and then the
				// server's message from the "Exception" table is shown.
				if(OperationState == 2)
					BillInputControlResume();
				if(DataValue != null)
					MessageWindow.Show(DataValue.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			if(DataValue != null)
				DataValue.Dispose();
		}
		//保存操作
		private void SaveButtonOperation()
		{
			// Nothing is sent when validation fails, and OperationState stays as it is.
			if(!BillDataValidity())//有效性验证
				return;
			DataSet result;
			DataSet InsertDataValue = this.GetBillData;//其中包括了从格录入控件得到的结果
			// State 0 saves by insert and state 1 saves by update. State 2 has no case, so saving
			// while browsing does nothing.
			switch(OperationState)
			{
				case 0 :
				{
					if(SaveOperation(this.ServerInsertOperationObjectCode, InsertDataValue, out result))
					{
						// On success the form returns to browsing. On failure it stays in the
						// entry state so the user can correct the bill and save again.
						OperationState = 2;
					}
					else
					{
						// The error text is read from the first table of the result, not from a
						// table named "Exception".
						MessageWindow.Show(result.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				}
				case 1 :
				{				
					if(SaveOperation(this.ServerUpdateOperationObjectCode, InsertDataValue, out result))
					{
						OperationState = 2;
					}
					else
					{
						MessageWindow.Show(result.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				}
			}
		}
		//删除操作
		private void DelButtonOperation()
		{
			DataSet DeleteDataRequest;
			// An empty bill-ID control means no bill is loaded, and an approved bill (as judged in
			// ToolStateData) can't be deleted.
			if(FindControl(QueryConditionObjectCode).Text.Trim() == "")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if(FindControl(CheckObjectCode).Text.Trim() != "" && FindControl(CheckObjectCode).Text.Trim() != "null")
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				if(QueryCondition==null)
					return;
				// Only an explicit No cancels; the dialog offers only Yes and No.
				if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
					return;
				// After a successful delete the inputs are restored and the form browses again, as
				// long as a query condition still exists.
				if(DeleteOperation(this.ServerDelOperationObjectCode, out DeleteDataRequest))
				{
					BillInputControlResume();
					if(QueryCondition!=null)
						BrowseOperation();
				}
				else
				{
					MessageWindow.Show(DeleteDataRequest.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
		//修改操作
		private void UpdateButtonOperation()
		{
			// Uses the same guards as delete. Passing them only switches the state to 1; nothing
			// is sent to the server until Save.
			if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if(FindControl(CheckObjectCode).Text.Trim() != "" && FindControl(CheckObjectCode).Text.Trim() != "null")
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
				OperationState = 1;
		}
		//退出操作
		private void QuitButtonOperation()
		{
			// Discards the current edit by returning to browse state, restoring the inputs and
			// reloading the bill from the server.
			OperationState=2;//呈状态
			BillInputControlResume();//InputText内容复原
			if(QueryCondition!=null)
				BrowseOperation();
		}
		//审核操作
		private void CheckButtonOperation()
		{
			if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				// The request is a copy of the QueryCondition Name/Value table, so the rows added
				// here do not change the form's own query condition.
				DataTable CheckOutDataRequest=QueryCondition.Copy();
				DataRow InsertRow;
				InsertRow = CheckOutDataRequest.NewRow();
				InsertRow["Name"] = "Checker";
				InsertRow["Value"] = StaticVariable.OperationUserCode;
				CheckOutDataRequest.Rows.Add(InsertRow);
				InsertRow = CheckOutDataRequest.NewRow();
				// CheckDate is sent as the default string form of StaticVariable.NewDateTime.
				InsertRow["Name"] = "CheckDate";
				InsertRow["Value"] = StaticVariable.NewDateTime.ToString();
				CheckOutDataRequest.Rows.Add(InsertRow);
				DataSet CheckOutDataValue;
				// On success the approver's code, name and date are written straight into the
				// controls, so no reload from the server is needed.
				if(CheckOperation(this.ServerCheckOperationObjectCode, CheckOutDataRequest, out CheckOutDataValue))
				{
					((MyInputText)FindControl(CheckObjectCode)).TextBoxText=StaticVariable.OperationUserCode;
					((MyInputText)FindControl("CheckerName")).TextBoxText=StaticVariable.OperationUserName;
					((MyInputText)FindControl("CheckDate")).TextBoxText=StaticVariable.NewDateTime.ToString();
					ToolStateData();	
				}
				else
					MessageWindow.Show(CheckOutDataValue.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		//弃审操作
		private void AbandonCheckButtonOperation()
		{
			if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				// Withdrawing approval sends only the bill's query condition. On success the three
				// approval fields are cleared, which re-enables Check.
				DataTable AbandonCheckOperationDataRequest=QueryCondition.Copy();
				DataSet AbandonCheckOperationDataValue;
				if(CheckOperation(this.ServerAbandonCheckOperationObjectCode, AbandonCheckOperationDataRequest, out AbandonCheckOperationDataValue))
				{
					((MyInputText)FindControl(CheckObjectCode)).TextBoxText="";
					((MyInputText)FindControl("CheckerName")).TextBoxText="";
					((MyInputText)FindControl("CheckDate")).TextBoxText="";
					ToolStateData();
				}
				else
					MessageWindow.Show(AbandonCheckOperationDataValue.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				// The result is disposed whether the call succeeded or failed.
				if(AbandonCheckOperationDataValue!=null)
					AbandonCheckOperationDataValue.Dispose();
			}
		}
		//首单操作
		private void HeadRowButtonOperation()
		{
			if(this.HeadPage())
				BrowseOperation();
		}
		//末张操作
		private void EndRowButtonOperation()
		{
			if(this.EndPage())
				BrowseOperation();
		}
		//上张操作
		private void TopRowButtonOperation()
		{
			// When TopPage returns false, falls back to HeadPage and browses only if that returns
			// true.
			if(this.TopPage())
				BrowseOperation();
			else
				if(this.HeadPage())
				BrowseOperation();
		}
		//下张操作
		private void DownRowButtonOperation()
		{
			// Mirrors TopRowButtonOperation: when DownPage returns false, tries EndPage.
			if(this.DownPage())
				BrowseOperation();
			else
				if(this.EndPage())
				BrowseOperation();
		}
		#endregion

		#region 事件
		//状态改变
		private void Qc_ProductRejectDisposalBill_OperationStateChange(object sender, System.EventArgs e)
		{
			ToolState();
			// Approval buttons depend on the loaded bill's checker field only while browsing;
			// ToolState alone decides them in the entry states.
			if(OperationState==2)
				ToolStateData();
		}
		//工具栏
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Tag is used both as the permission key and as the dispatch key, so each button's Tag
			// must match a case in SecurityOperation and in this switch.
			if (e.Button.Tag == null)
				return;
			if(!SecurityOperation(sender,e.Button.Tag.ToString()))
				return;
			switch( e.Button.Tag.ToString() )
			{
				case "AddButton" :OperationState=0;
					break;
				case "UpdateButton" :UpdateButtonOperation();
					break;
				case "QuitButton" :QuitButtonOperation();
					break;
				case "SaveButton" :SaveButtonOperation();
					break;
				case "DelButton" :DelButtonOperation();
					break;
				case "CheckButton" :CheckButtonOperation();
					break;
				case "AbandonCheckButton" :AbandonCheckButtonOperation();
					break;
				case "HeadRowButton" :HeadRowButtonOperation();
					break;
				case "EndRowButton" :EndRowButtonOperation();
					break;
				case "TopRowButton" :TopRowButtonOperation();
					break;
				case "DownRowButton" :DownRowButtonOperation();
					break;
				// Help is reached by sending an F1 keystroke.
				case "SysHelpButton" :SendKeys.Send("{F1}");
					break;
				case "ExitButton" :this.Close();
					break;
			}
		}
		//窗体加载
		private void Qc_ProductRejectDisposalBill_Load(object sender, System.EventArgs e)
		{
			//工具栏按钮状态
			ToolState();

			//入口处理
			if(OperationState == 2 || this.Copy)
			{
				// A copy-load fetches its data through the AddQueryOne operation. Afterwards the
				// Copy flag and the query code are reset, so later browses load normally.
				if(this.Copy)
					this.ServerQueryOperationObjectCode = "Qc_ProductRejectDisposal_AddQueryOne";
				else
					this.ServerQueryOperationObjectCode = "Qc_ProductRejectDisposal_QueryOne";

				BrowseOperation();
				this.Copy = false;
				this.ServerQueryOperationObjectCode = "Qc_ProductRejectDisposal_QueryOne";
			}
			((GroupRadioButton)FindControl("DealWithType")).Anchor = AnchorStyles.Bottom ;
		}
		//键盘事件
		private void Qc_ProductRejectDisposalBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch( e.KeyCode )
			{
				// F5 and F3 act only when the matching button is enabled and its permission check
				// passes, just as a toolbar click would.
				case Keys.F5:
				{
					if(AddButton.Enabled)
					{
						if(!SecurityOperation(sender,AddButton.Tag.ToString()))
							return;
						OperationState = 0;
					}
					break;
				}
				case Keys.F3:
				{
					if(UpdateButton.Enabled)
					{
						if(!SecurityOperation(sender,UpdateButton.Tag.ToString()))
							return;
						UpdateButtonOperation();
					}
					break;
				}
				// F6 skips the permission check. SaveButton's tag has no case in
				// SecurityOperation, so a click would pass that check anyway.
				case Keys.F6 :
				{
					if(SaveButton.Enabled)
						SaveButtonOperation();
					break;
				}
				case Keys.PageDown :
				{
					// Each navigation key acts only with Ctrl held and only when its button is
					// enabled, so the shortcuts follow the same state rules as the toolbar.
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && DownRowButton.Enabled)
						DownRowButtonOperation();
					break;
				}
				case Keys.PageUp :
				{
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && TopRowButton.Enabled)
						TopRowButtonOperation();
					break;
				}
				case Keys.Home :
				{
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && HeadRowButton.Enabled)
						HeadRowButtonOperation();
					break;
				}
				case Keys.End :
				{
					if((Control.ModifierKeys & Keys.Control) == Keys.Control && EndRowButton.Enabled)
						EndRowButtonOperation();
					break;
				}
				// F4 is caught here and does nothing.
				case Keys.F4 :
					break;
			}
		}
		#endregion

		#region 权限
		//权限判断
		private bool SecurityOperation(object sender,string KeyString)
		{
			// An empty or blank key is allowed. The switch below compares the untrimmed key.
			if(KeyString.Trim()=="")
				return true;
			string EditSecurity;//操作
			string CheckSecurity;//审核
			EditSecurity = "Qc_ProductRejectDisposal_Edit";
			CheckSecurity = "Qc_ProductRejectDisposal_Check";
			// Add, Update and Delete require the edit permission, and Check and AbandonCheck
			// require the check permission. Any other tag is allowed.
			switch(KeyString)
			{
				case "AddButton" :
					return CommonFunction.Security(EditSecurity);

				case "UpdateButton" :
					return CommonFunction.Security(EditSecurity);

				case "DelButton" :
					return CommonFunction.Security(EditSecurity);

				case "CheckButton" :
					return CommonFunction.Security(CheckSecurity);

				case "AbandonCheckButton" :
					return CommonFunction.Security(CheckSecurity);
			}
			return true;
		}
		#endregion
		//子表样式刷新
		private void RefreshGridStyle(string sProductCheckMainID)
		{
			// The grid control is located by GridInputName and is cast without a null check.
			GridInput testGrid=(GridInput)FindControl(GridInputName);
			// Builds the single-row Name/Value query-condition table that the server operation
			// expects, keyed by ProductCheckMainID.
			DataTable QueryData = new DataTable("QueryCondition");
			QueryData.Columns.Add("Name");
			QueryData.Columns.Add("Value");
			DataRow row = QueryData.NewRow();
			row["Name"] = "ProductCheckMainID";
			row["Value"] = sProductCheckMainID;
			QueryData.Rows.Add(row);
			DataSet result;
			if(PublicServerOperation ("Qc_ProductRejectDisposal_RefreshGrid", QueryData, out result))
			{
				// The grid is reinitialised only when a non-empty layout table is returned, and
				// rebound whenever a detail table is returned. An empty layout table leaves the
				// previous layout in place.
				if(result.Tables["BillGridList"] != null && result.Tables["BillGridList"].Rows.Count > 0)
				{
					testGrid.StylesDataColmns = result.Tables["BillGridList"];
					testGrid.GridInitialize();	
				}

				if(result.Tables["BillSubDataTable"] != null)
					testGrid.GridDataSource = result.Tables["BillSubDataTable"];
			}
			else
				MessageWindow.Show(result.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			// The result is disposed after both success and failure.
			if(result != null)
				result.Dispose();
		}
	}
}
