/*
 * Review form for a nonconforming inspection, keyed by the inspection bill's StockCheckMainID. It
 * opens either to browse an existing review or, with Copy set, to create one from an inspection
 * bill through Qc_RejectDisposal_AddQueryOne; there is no Add button. ToolState runs on every
 * OperationState change (2 browse, 0 insert, otherwise update) and enables buttons by state and by
 * whether Checker is filled. A toolbar click first passes SecurityOperation, then goes to an
 * operation method, which shows the server's Exception message if it fails.
 */
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// 不合格评审单:复制检验单(Qc_RejectDisposal_AddQueryOne)新增,以检验单的ID为键,录入处理方式,审核
	/// </summary>
	public class Qc_RejectDisposalBill : ZENLEREX.Win.Frm.FrmBill
	{
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton AbandonCheckButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExitButton;

		public Qc_RejectDisposalBill()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.UpdateButton,
																						   this.DelButton,
																						   this.SaveButton,
																						   this.toolBarButton1,
																						   this.CheckButton,
																						   this.AbandonCheckButton,
																						   this.toolBarButton2,
																						   this.ExitButton});
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.UpdateButton.Tag = "UpdateButton";
			this.UpdateButton.Text = "修改";
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "审核";
			this.AbandonCheckButton.Tag = "AbandonCheckButton";
			this.AbandonCheckButton.Text = "弃审";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.BillCodeObjectCode = "StockCheckCode";
			this.BillIDObjectCode = "StockCheckMainID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(760, 420);
			this.InputTextStylesCode = "Qc_RejectDisposalBill";
			this.Name = "Qc_RejectDisposalBill";
			this.QueryConditionObjectCode = "StockCheckMainID";
			this.ServerAbandonCheckOperationObjectCode = "Qc_RejectDisposal_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Qc_RejectDisposal_Check";
			this.ServerDelOperationObjectCode = "Qc_RejectDisposal_Delete";
			this.ServerInsertOperationObjectCode = "Qc_RejectDisposal_Insert";
			this.ServerQueryOperationObjectCode = "Qc_RejectDisposal_QueryOne";
			this.ServerUpdateOperationObjectCode = "Qc_RejectDisposal_Update";
			this.Text = "不合格评审单";
			this.OperationStateChange += new System.EventHandler(this.Qc_RejectDisposalBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Qc_RejectDisposalBill_Load);
		}
		#endregion

		#region 工具栏状态
		/// <summary>
		/// 新增、修改时只能保存;浏览时可修改、删除,审核、弃审按审核人
		/// </summary>
		private void ToolState()
		{
			// Any state other than 2 counts as editing, and in editing only Save is enabled.
			bool bEdit = this.OperationState != 2;
			UpdateButton.Enabled = !bEdit;
			DelButton.Enabled = !bEdit;
			SaveButton.Enabled = bEdit;
			CheckButton.Enabled = false;
			AbandonCheckButton.Enabled = false;
			if (!bEdit)
			{
				// A bill counts as checked when the Checker field is non-empty, so Check and
				// Abandon Check are never enabled together.
				bool bChecked = this.FindControl(this.CheckObjectCode).Text.Trim() != "";
				CheckButton.Enabled = !bChecked;
				AbandonCheckButton.Enabled = bChecked;
			}
		}
		#endregion

		#region 操作
		/// <summary>
		/// 读取单据;复制新增时读取检验单
		/// </summary>
		private void BrowseOperation()
		{
			DataSet SelectData;
			if (this.QueryOperation(this.ServerQueryOperationObjectCode, out SelectData))
			{
				this.BillBrowseData(SelectData, false);
				this.ToolState();
			}
			else
			{
				// A failed read while browsing resets the inputs, so the screen does not keep the
				// previous bill.
				if (this.OperationState == 2)
					this.BillInputControlResume();
				MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void SaveButtonOperation()
		{
			if (!this.BillDataValidity())
				return;
			DataSet ResultDataSet;
			// State 0 saves through the insert operation and any other state through the update
			// operation.
			string sObjectCode = this.OperationState == 0 ? this.ServerInsertOperationObjectCode : this.ServerUpdateOperationObjectCode;
			if (this.SaveOperation(sObjectCode, this.GetBillData, out ResultDataSet))
				this.OperationState = 2;
			else
				MessageWindow.Show(ResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void UpdateButtonOperation()
		{
			// An empty StockCheckMainID field means no bill is loaded.
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
				MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else if (this.FindControl(this.CheckObjectCode).Text.Trim() != "")
				MessageWindow.Show("当前单据已审核,不能修改！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
				this.OperationState = 1;
		}

		private void DelButtonOperation()
		{
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
				MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else if (this.FindControl(this.CheckObjectCode).Text.Trim() != "")
				MessageWindow.Show("当前单据已审核,不能删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
				if (MessageWindow.Show("是否删除当前单据？", StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				DataSet ResultDataSet;
				if (this.DeleteOperation(this.ServerDelOperationObjectCode, out ResultDataSet))
				{
					// The state stays 2 after a delete, so Update and Delete remain enabled, but
					// both stop on the empty-ID check.
					this.BillInputControlResume();
					this.ToolState();
				}
				else
					MessageWindow.Show(ResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void CheckButtonOperation()
		{
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
			{
				MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Works on a copy so the added Checker and CheckDate rows do not change the form's own
			// QueryCondition.
			DataTable QueryCondition = this.QueryCondition.Copy();
			QueryCondition.Rows.Add(new object[] { "Checker", StaticVariable.OperationUserCode });
			// The date is sent as NewDateTime.ToString(), which depends on the current culture.
			QueryCondition.Rows.Add(new object[] { "CheckDate", StaticVariable.NewDateTime.ToString() });
			DataSet SelectData;
			if (this.CheckOperation(this.ServerCheckOperationObjectCode, QueryCondition, out SelectData))
			{
				((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText = StaticVariable.OperationUserCode;
				((MyInputText)this.FindControl("CheckerName")).TextBoxText = StaticVariable.OperationUserName;
				((MyInputText)this.FindControl("CheckDate")).TextBoxText = StaticVariable.NewDateTime.ToString();
				this.ToolState();
			}
			else
				MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void AbandonCheckButtonOperation()
		{
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
			{
				MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DataSet SelectData;
			// Abandon sends the condition unchanged and, on success, clears the three check
			// fields.
			if (this.CheckOperation(this.ServerAbandonCheckOperationObjectCode, this.QueryCondition, out SelectData))
			{
				((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText = "";
				((MyInputText)this.FindControl("CheckerName")).TextBoxText = "";
				((MyInputText)this.FindControl("CheckDate")).TextBoxText = "";
				this.ToolState();
			}
			else
				MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion

		#region 事件
		private void Qc_RejectDisposalBill_Load(object sender, System.EventArgs e)
		{
			this.ToolState();
			// 浏览时读取评审单;复制新增时读取QueryCondition指向的检验单
			if (this.OperationState == 2 || this.Copy)
			{
				if (this.Copy)
					this.ServerQueryOperationObjectCode = "Qc_RejectDisposal_AddQueryOne";
				this.BrowseOperation();
				this.Copy = false;
				this.ServerQueryOperationObjectCode = "Qc_RejectDisposal_QueryOne";
			}
		}

		private void Qc_RejectDisposalBill_OperationStateChange(object sender, System.EventArgs e)
		{
			this.ToolState();
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null)
				return;
			// A failed permission check stops the click before dispatch.
			if (!this.SecurityOperation(e.Button.Tag.ToString()))
				return;
			switch (e.Button.Tag.ToString())
			{
				case "UpdateButton":
					UpdateButtonOperation();
					break;
				case "DelButton":
					DelButtonOperation();
					break;
				case "SaveButton":
					SaveButtonOperation();
					break;
				case "CheckButton":
					CheckButtonOperation();
					break;
				case "AbandonCheckButton":
					AbandonCheckButtonOperation();
					break;
				case "ExitButton":
					this.Close();
					break;
			}
		}

		/// <summary>
		/// 修改、删除要有评审的编辑权限,审核、弃审要有评审的审核权限
		/// </summary>
		private bool SecurityOperation(string KeyString)
		{
			switch (KeyString)
			{
				case "UpdateButton":
				case "DelButton":
					return CommonFunction.Security("Qc_RejectDisposal_Edit");
				case "CheckButton":
				case "AbandonCheckButton":
					return CommonFunction.Security("Qc_RejectDisposal_Check");
			}
			// Save, Exit and any other tag need no permission here.
			return true;
		}
		#endregion
	}
}
