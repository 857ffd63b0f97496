/*
 * The freight bill form for one bill, switching between state 2 (browse) and state 0 (new). The
 * toolbar enables Add in browse, and Save and Quit in new. Entering new fetches a fresh bill ID
 * and code. A successful save returns to browse and reloads the bill through QueryCondition. On
 * Load, a browse form, or a copy, shows the current bill.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 运费单:承运单位和各发货单的运费。由运费单列表打开:0新增(复制时带入当前运费单的内容),2浏览
	/// </summary>
	public class Xs_FreightBill : FrmBill
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		private System.Windows.Forms.ToolBarButton ExitButton;

		public Xs_FreightBill()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.QuitButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.QuitButton.Tag = "QuitButton";
			this.QuitButton.Text = "放弃";
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.AddButton,
																						this.SaveButton,
																						this.QuitButton,
																						this.ExitButton});
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.BillCodeObjectCode = "FreightBillCode";
			this.BillIdNumberCode = "1460";
			this.BillIDObjectCode = "FreightBillID";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.InputTextStylesCode = "Xs_FreightBill";
			this.Name = "Xs_FreightBill";
			this.QueryConditionObjectCode = "FreightBillID";
			this.ServerInsertOperationObjectCode = "Xs_FreightBill_Insert";
			this.ServerQueryOperationObjectCode = "Xs_FreightBill_QueryOne";
			this.Text = "运费单";
			this.OperationStateChange += new System.EventHandler(this.Xs_FreightBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Xs_FreightBill_Load);
		}
		#endregion

		/// <summary>
		/// 浏览时可以新增,新增时可以保存和放弃
		/// </summary>
		private void ToolState()
		{
			// Add works only in browse (2); Save and Quit work only in new (0).
			AddButton.Enabled = OperationState == 2;
			SaveButton.Enabled = OperationState == 0;
			QuitButton.Enabled = OperationState == 0;
		}

		/// <summary>
		/// 调出当前运费单
		/// </summary>
		private void BrowseOperation()
		{
			DataSet ds;
			if (QueryOperation(ServerQueryOperationObjectCode, out ds))
				BillBrowseData(ds, false);
			else
				FrmList.ShowException(ds);
		}

		/// <summary>
		/// 保存新增的运费单,成功后浏览
		/// </summary>
		private void SaveButtonOperation()
		{
			// Invalid input leaves the form in new state with nothing sent.
			if (!BillDataValidity()) return;
			DataSet ds;
			if (SaveOperation(ServerInsertOperationObjectCode, GetBillData, out ds))
			{
				// The state goes back to browse before the saved bill is reloaded.
				OperationState = 2;
				BrowseOperation();
			}
			else
				FrmList.ShowException(ds);
		}

		/// <summary>
		/// 放弃新增,有当前运费单时重新调出
		/// </summary>
		private void QuitButtonOperation()
		{
			OperationState = 2;
			BillInputControlResume();
			// With no stored condition there is no bill to reload, so the cleared inputs stay
			// empty.
			if (QueryCondition != null && QueryCondition.Rows.Count > 0)
				BrowseOperation();
		}

		/// <summary>
		/// 新增时取新的单据ID和单据号
		/// </summary>
		private void Xs_FreightBill_OperationStateChange(object sender, System.EventArgs e)
		{
			ToolState();
			string sBillID, sBillCode;
			// Only new state asks for an ID and code, passing number code 1460 and the current
			// BillDate text; if the call fails, both fields keep their old text.
			if (OperationState == 0 && GetBillIdCode(BillIdNumberCode, FindControl("BillDate").Text, "", false, out sBillID, out sBillCode))
			{
				FindControl(BillIDObjectCode).Text = sBillID;
				FindControl(BillCodeObjectCode).Text = sBillCode;
			}
		}

		private void Xs_FreightBill_Load(object sender, System.EventArgs e)
		{
			ToolState();
			// For a copy the current bill is loaded into the new form, and Copy is then cleared so
			// it applies to this one load only.
			if (OperationState == 2 || Copy)
			{
				BrowseOperation();
				Copy = false;
			}
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null) return;
			switch (e.Button.Tag.ToString())
			{
				case "AddButton":
					// Without the Xs_FreightBill_Edit right the state stays at browse.
					if (CommonFunction.Security("Xs_FreightBill_Edit")) OperationState = 0;
					break;
				case "SaveButton":
					SaveButtonOperation();
					break;
				case "QuitButton":
					QuitButtonOperation();
					break;
				case "ExitButton":
					Close();
					break;
			}
		}
	}
}
