/*
 * Inspection bill form that builds every style and server operation code from sObjectCode, so one
 * class serves both the inspection bill and the repeat-inspection bill. In insert or update mode
 * the user can quote arrival-notice rows to fill the header, quantity and notice links, and pick
 * check-item results into the grid; Save chooses _Insert or _Update from OperationState. In browse
 * mode the user can page through bills, edit, delete, and check or abandon the check. Every state
 * change reruns ToolState. Entering state 0 fetches a new bill ID and code, and entering state 2
 * sets the check buttons from the Checker field.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// 二次检验单(单据类型1521):引用到货通知单的行填表头,按物料选择检验项目的检验结果作为明细,审核。
	/// 外观编码和操作编码由操作对象代码加后缀得到,如Qc_StockCheckBill、Qc_StockCheck_Insert
	/// </summary>
	public class Qc_StockCheckBill : ZENLEREX.Win.Frm.FrmBill
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton QuoteButton;
		private System.Windows.Forms.ToolBarButton OperateButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton AbandonCheckButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton HeadRowButton;
		private System.Windows.Forms.ToolBarButton TopRowButton;
		private System.Windows.Forms.ToolBarButton DownRowButton;
		private System.Windows.Forms.ToolBarButton EndRowButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton ExitButton;
		/// <summary>
		/// 本单检验的到货通知单行
		/// </summary>
		private DataTable DtBillConsign = new DataTable("StockInformRelation");
		/// <summary>
		/// 操作对象代码:Qc_StockCheck(检验单)或Qc_RepeatStockCheck(复检单)
		/// </summary>
		private string sObjectCode;
		/// <summary>
		/// 复检单:复制原检验单新增,记下原检验单,不引用通知单
		/// </summary>
		protected bool isRepeat = false;

		public Qc_StockCheckBill() : this("Qc_StockCheck", "1521")
		{
		}

		/// <summary>
		/// 按操作对象代码和单据编号规则建立单据
		/// </summary>
		protected Qc_StockCheckBill(string sObjectCode, string sBillIdNumberCode)
		{
			// Must be set before InitializeComponent, which derives Name, the style code and every
			// server code from it; for example, Qc_StockCheck gives Qc_StockCheckBill and
			// Qc_StockCheck_Insert.
			this.sObjectCode = sObjectCode;
			this.BillIdNumberCode = sBillIdNumberCode;
			InitializeComponent();
			// The Int32 columns match the int.Parse values added in QuoteButtonOperation.
			DtBillConsign.Columns.Add(new DataColumn("StockCheckMainID", Type.GetType("System.Int32")));
			DtBillConsign.Columns.Add(new DataColumn("InformMainID", Type.GetType("System.Int32")));
			DtBillConsign.Columns.Add(new DataColumn("InformSubID", Type.GetType("System.Int32")));
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.QuitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.QuoteButton = new System.Windows.Forms.ToolBarButton();
			this.OperateButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.HeadRowButton = new System.Windows.Forms.ToolBarButton();
			this.TopRowButton = new System.Windows.Forms.ToolBarButton();
			this.DownRowButton = new System.Windows.Forms.ToolBarButton();
			this.EndRowButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.AddButton,
																						   this.UpdateButton,
																						   this.DelButton,
																						   this.SaveButton,
																						   this.QuitButton,
																						   this.toolBarButton1,
																						   this.QuoteButton,
																						   this.OperateButton,
																						   this.toolBarButton2,
																						   this.CheckButton,
																						   this.AbandonCheckButton,
																						   this.toolBarButton3,
																						   this.HeadRowButton,
																						   this.TopRowButton,
																						   this.DownRowButton,
																						   this.EndRowButton,
																						   this.toolBarButton4,
																						   this.ExitButton});
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.UpdateButton.Tag = "UpdateButton";
			this.UpdateButton.Text = "修改";
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.QuitButton.Tag = "QuitButton";
			this.QuitButton.Text = "放弃";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.QuoteButton.Tag = "QuoteButton";
			this.QuoteButton.Text = "引用";
			this.QuoteButton.ToolTipText = "引用到货通知单";
			this.OperateButton.Tag = "OperateButton";
			this.OperateButton.Text = "操作";
			this.OperateButton.ToolTipText = "选择检验项目的检验结果";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "审核";
			this.AbandonCheckButton.Tag = "AbandonCheckButton";
			this.AbandonCheckButton.Text = "弃审";
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.HeadRowButton.Tag = "HeadRowButton";
			this.HeadRowButton.Text = "首张";
			this.TopRowButton.Tag = "TopRowButton";
			this.TopRowButton.Text = "上张";
			this.DownRowButton.Tag = "DownRowButton";
			this.DownRowButton.Text = "下张";
			this.EndRowButton.Tag = "EndRowButton";
			this.EndRowButton.Text = "末张";
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.BillCodeObjectCode = "StockCheckCode";
			this.BillIDObjectCode = "StockCheckMainID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(760, 460);
			this.ConsignDataTableName = "StockInformRelation";
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.InputTextStylesCode = sObjectCode + "Bill";
			this.Name = sObjectCode + "Bill";
			this.QueryConditionObjectCode = "StockCheckMainID";
			this.ServerAbandonCheckOperationObjectCode = sObjectCode + "_AbandonCheck";
			this.ServerCheckOperationObjectCode = sObjectCode + "_Check";
			this.ServerDelOperationObjectCode = sObjectCode + "_Delete";
			this.ServerInsertOperationObjectCode = sObjectCode + "_Insert";
			this.ServerQueryOperationObjectCode = sObjectCode + "_QueryOne";
			this.ServerUpdateOperationObjectCode = sObjectCode + "_Update";
			this.Text = "二次检验单";
			this.OperationStateChange += new System.EventHandler(this.Qc_StockCheckBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Qc_StockCheckBill_Load);
		}
		#endregion

		#region 工具栏状态
		/// <summary>
		/// 按单据状态设置工具栏:新增、修改时可保存、放弃、引用、操作;浏览时可新增、修改、删除、翻页
		/// </summary>
		private void ToolState()
		{
			bool bEdit = this.OperationState != 2;
			AddButton.Enabled = !bEdit;
			UpdateButton.Enabled = !bEdit;
			DelButton.Enabled = !bEdit;
			SaveButton.Enabled = bEdit;
			QuitButton.Enabled = bEdit;
			// Repeat bills never quote notices, so Quote stays off for them.
			QuoteButton.Enabled = bEdit && !isRepeat;
			OperateButton.Enabled = bEdit;
			// Check and Abandon Check are always disabled here; only ToolStateData turns one of
			// them on.
			CheckButton.Enabled = false;
			AbandonCheckButton.Enabled = false;
			HeadRowButton.Enabled = !bEdit;
			TopRowButton.Enabled = !bEdit;
			DownRowButton.Enabled = !bEdit;
			EndRowButton.Enabled = !bEdit;
		}

		/// <summary>
		/// 浏览时按审核人设置审核、弃审按钮
		/// </summary>
		private void ToolStateData()
		{
			bool bChecked = this.FindControl(this.CheckObjectCode).Text.Trim() != "";
			CheckButton.Enabled = !bChecked;
			AbandonCheckButton.Enabled = bChecked;
		}
		#endregion

		#region 操作
		/// <summary>
		/// 按QueryCondition读取单据;复制新增时不带原单的通知单关联,复检单记下原检验单
		/// </summary>
		private void BrowseOperation()
		{
			DataSet SelectData;
			if (this.QueryOperation(this.ServerQueryOperationObjectCode, out SelectData))
			{
				this.BillBrowseData(SelectData, false);
				if (this.Copy)
				{
					// A copy drops the source bill's notice links so the new bill is not tied to
					// them. A repeat bill also records the source bill's ID and code in
					// RelaCheckMainID and RelaCheckMainCode.
					this.BillConsignDataTable = null;
					DataTable dtMain = SelectData.Tables[this.MainTableName];
					if (isRepeat && dtMain != null && dtMain.Rows.Count > 0)
					{
						this.FindControl("RelaCheckMainID").Text = dtMain.Rows[0][this.BillIDObjectCode].ToString();
						this.FindControl("RelaCheckMainCode").Text = dtMain.Rows[0][this.BillCodeObjectCode].ToString();
					}
				}
				else
					ToolStateData();
			}
			else
			{
				if (this.OperationState == 2)
					this.BillInputControlResume();
				MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 新增时取新的单据ID和检验单号
		/// </summary>
		private void GetBillIdCodeOperation()
		{
			string sBillID;
			string sBillCode;
			// The new ID and code are based on the date in the BillDate field.
			if (this.GetBillIdCode(this.BillIdNumberCode, this.FindControl(this.GetKyYearPeriodDateObjectCode).Text, "", true, out sBillID, out sBillCode))
			{
				this.FindControl(this.BillIDObjectCode).Text = sBillID;
				this.FindControl(this.BillCodeObjectCode).Text = sBillCode;
			}
		}

		private void SaveButtonOperation()
		{
			if (!this.BillDataValidity())
				return;
			DataSet ResultDataSet;
			string sObjectCode = this.OperationState == 0 ? this.ServerInsertOperationObjectCode : this.ServerUpdateOperationObjectCode;
			if (this.SaveOperation(sObjectCode, this.GetBillData, out ResultDataSet))
				this.OperationState = 2;
			else
				MessageWindow.Show(ResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void UpdateButtonOperation()
		{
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
					this.BillInputControlResume();
					// After a delete the form reloads through the current QueryCondition, if one
					// exists.
					if (this.QueryCondition != null)
						this.BrowseOperation();
				}
				else
					MessageWindow.Show(ResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 放弃:回到浏览状态,重新读取当前单据
		/// </summary>
		private void QuitButtonOperation()
		{
			// Setting state 2 first reruns ToolState and ToolStateData; the inputs are then
			// cleared and the bill is read again.
			this.OperationState = 2;
			this.BillInputControlResume();
			if (this.QueryCondition != null)
				this.BrowseOperation();
		}

		/// <summary>
		/// 引用到货通知单:第一行填表头,数量为所选各行数量之和,所选各行记入通知单关联
		/// </summary>
		private void QuoteButtonOperation()
		{
			Qc_StockCheckReferInformDsc Dsc = new Qc_StockCheckReferInformDsc();
			Dsc.GridName = "Grid";
			Dsc.ShowDialog();
			// SelectData is null when the dialog closes without a choice, and then nothing
			// changes.
			if (Dsc.SelectData != null)
			{
				// Renamed to MainTableName so BillBrowseData fills the header from the chosen
				// rows.
				Dsc.SelectData.Tables[0].TableName = this.MainTableName;
				this.BillBrowseData(Dsc.SelectData, true);
				// Cleared first, so quoting again replaces the earlier links instead of adding to
				// them.
				DtBillConsign.Rows.Clear();
				decimal dQuantity = 0;
				foreach (DataRow Dr in Dsc.SelectData.Tables[0].Rows)
				{
					// The bill ID field must already hold a number, which it does after entering
					// insert mode; int.Parse throws on an empty field.
					DtBillConsign.Rows.Add(new object[] { int.Parse(this.FindControl(this.BillIDObjectCode).Text), int.Parse(Dr["InformMainID"].ToString()), int.Parse(Dr["InformSubID"].ToString()) });
					// For example, selected quantities of 10 and 2.5 give a header Quantity of
					// 12.5.
					dQuantity += Convert.ToDecimal(Dr["Quantity"].ToString());
				}
				this.FindControl("Quantity").Text = dQuantity.ToString();
				this.BillConsignDataTable = DtBillConsign;
			}
		}

		/// <summary>
		/// 操作:选择本物料各检验项目的检验结果,按检验项目并入明细
		/// </summary>
		private void OperateButtonOperation()
		{
			Qc_StockCheckReferStockCheckOperateDsc Dsc = new Qc_StockCheckReferStockCheckOperateDsc();
			Dsc.GridName = "Grid";
			// The dialog is limited to the material code currently in the header.
			Dsc.MaterialCode = this.FindControl("MaterialCode").Text;
			Dsc.ShowDialog();
			if (Dsc.SelectData != null)
				this.GridDataQuoteMerge((GridInput)this.FindControl(this.GridInputName), Dsc.SelectData.Tables[0], "CheckItemCode", "", "");
		}

		private void CheckButtonOperation()
		{
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
			{
				MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Copied so the Checker and CheckDate rows do not change the form's QueryCondition.
			DataTable QueryCondition = this.QueryCondition.Copy();
			QueryCondition.Rows.Add(new object[] { "Checker", StaticVariable.OperationUserCode });
			QueryCondition.Rows.Add(new object[] { "CheckDate", StaticVariable.NewDateTime.ToString() });
			DataSet SelectData;
			if (this.CheckOperation(this.ServerCheckOperationObjectCode, QueryCondition, out SelectData))
			{
				((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText = StaticVariable.OperationUserCode;
				((MyInputText)this.FindControl("CheckerName")).TextBoxText = StaticVariable.OperationUserName;
				((MyInputText)this.FindControl("CheckDate")).TextBoxText = StaticVariable.NewDateTime.ToString();
				ToolStateData();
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
			if (this.CheckOperation(this.ServerAbandonCheckOperationObjectCode, this.QueryCondition, out SelectData))
			{
				((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText = "";
				((MyInputText)this.FindControl("CheckerName")).TextBoxText = "";
				((MyInputText)this.FindControl("CheckDate")).TextBoxText = "";
				ToolStateData();
			}
			else
				MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion

		#region 事件
		private void Qc_StockCheckBill_Load(object sender, System.EventArgs e)
		{
			this.ToolState();
			// 浏览或复制新增时读取QueryCondition指向的单据
			if (this.OperationState == 2 || this.Copy)
			{
				this.BrowseOperation();
				// Cleared after the first read, so later reads from paging, Quit or Delete do not
				// drop the notice links or overwrite the Rela fields again.
				this.Copy = false;
			}
		}

		private void Qc_StockCheckBill_OperationStateChange(object sender, System.EventArgs e)
		{
			this.ToolState();
			// Entering insert fetches a new ID and code; entering browse sets the check buttons.
			if (this.OperationState == 0)
				this.GetBillIdCodeOperation();
			if (this.OperationState == 2)
				this.ToolStateData();
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null)
				return;
			if (!this.SecurityOperation(e.Button.Tag.ToString()))
				return;
			switch (e.Button.Tag.ToString())
			{
				case "AddButton":
					// Setting state 0 raises OperationStateChange, which fetches the new bill ID
					// and code.
					this.OperationState = 0;
					break;
				case "UpdateButton":
					UpdateButtonOperation();
					break;
				case "DelButton":
					DelButtonOperation();
					break;
				case "SaveButton":
					SaveButtonOperation();
					break;
				case "QuitButton":
					QuitButtonOperation();
					break;
				case "QuoteButton":
					QuoteButtonOperation();
					break;
				case "OperateButton":
					OperateButtonOperation();
					break;
				case "CheckButton":
					CheckButtonOperation();
					break;
				case "AbandonCheckButton":
					AbandonCheckButtonOperation();
					break;
				case "HeadRowButton":
					if (this.HeadPage())
						BrowseOperation();
					break;
				case "TopRowButton":
					// When TopPage returns false, HeadPage is tried, and the bill is read if
					// either call returns true.
					if (this.TopPage() || this.HeadPage())
						BrowseOperation();
					break;
				case "DownRowButton":
					if (this.DownPage() || this.EndPage())
						BrowseOperation();
					break;
				case "EndRowButton":
					if (this.EndPage())
						BrowseOperation();
					break;
				case "ExitButton":
					this.Close();
					break;
			}
		}

		/// <summary>
		/// 新增、修改、删除要有编辑权限,审核、弃审要有审核权限,如Qc_StockCheck_Edit、Qc_StockCheck_Check
		/// </summary>
		private bool SecurityOperation(string KeyString)
		{
			switch (KeyString)
			{
				case "AddButton":
				case "UpdateButton":
				case "DelButton":
					// Permission codes follow sObjectCode, so a repeat bill checks
					// Qc_RepeatStockCheck_Edit.
					return CommonFunction.Security(sObjectCode + "_Edit");
				case "CheckButton":
				case "AbandonCheckButton":
					return CommonFunction.Security(sObjectCode + "_Check");
			}
			// Save, Quit, Quote, Operate, paging and Exit need no permission here.
			return true;
		}
		#endregion
	}
}
