/*
 * Checks one bill level by level. The constructor keeps the bill ID, numbering rule and server
 * check code, and builds a BillIdNumberCode condition. CheckStatusDeal loads the level rows, then
 * reads the bill through the check code's own _QueryOne to learn how many levels are done. From
 * that count and the user's rights it derives the level the user may check, the level they may
 * abandon and whether the bill may be edited or deleted. Callers use GetCheckRight before acting;
 * the Check button submits the next level and closes the form on success.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// 多级审核:按单据编号规则的审核级次(Gy_MultiCheck_QueryAll:级次、名称、权限、单据ID字段)逐级审核一张单据。
	/// 单据的已审核级次记在其CheckLevel中,审核完最后一级时再写入审核人、审核人名称和审核日期;
	/// 单据的状态由其查询操作(审核操作的实体_QueryOne)读取
	/// </summary>
	public class Gy_MultiCheck : FrmList
	{
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private int iBillID;
		private string sBillIdNumberCode;
		private string sCheckObjectCode;
		/// <summary>
		/// Taken from the first level row; it names the bill-ID condition in both the _QueryOne
		/// read and the check call.
		/// </summary>
		private string sBillIDFieldName = string.Empty;
		/// <summary>
		/// iLevelCount is the number of level rows for the numbering rule, and iCheckLevel is the
		/// highest level already checked on the bill; CheckStatusDeal resets both on each call.
		/// </summary>
		private int iLevelCount = 0;
		private int iCheckLevel = 0;
		private int iCheckStatus = 0;
		private int iAbandonCheckStatus = 0;
		private int iEditDeleteStatus = 0;
		/// <summary>
		/// 0:审核
		/// </summary>
		public int OperationState = 0;

		/// <summary>
		/// 单据ID、单据编号规则和服务器审核操作
		/// </summary>
		public Gy_MultiCheck(int iBillHeadID, string sBillIdNumberCode, string sServerCheckObjectCode)
		{
			InitializeComponent();
			this.iBillID = iBillHeadID;
			this.sBillIdNumberCode = sBillIdNumberCode;
			this.sCheckObjectCode = sServerCheckObjectCode;
			DataTable dt = NewQueryConditionTable();
			dt.Rows.Add(new object[] { "BillIdNumberCode", sBillIdNumberCode });
			QueryCondition = new DataSet();
			QueryCondition.Tables.Add(dt);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "审核";
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.CheckButton,
																						this.ExitButton});
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.ClientSize = new System.Drawing.Size(420, 240);
			this.InputControlsStylesCode = "Gy_MultiCheck";
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Gy_MultiCheck";
			this.ServerQueryOperationObjectCode = "Gy_MultiCheck_QueryAll";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "多级审核";
			this.Load += new System.EventHandler(this.Gy_MultiCheck_Load);
		}
		#endregion

		#region 审核状态
		/// <summary>
		/// 可以由当前用户审核的级次,没有时为0
		/// </summary>
		public int CheckStatus
		{
			get { return iCheckStatus; }
		}
		/// <summary>
		/// 可以由当前用户弃审的级次,没有时为0
		/// </summary>
		public int AbandonCheckStatus
		{
			get { return iAbandonCheckStatus; }
		}
		/// <summary>
		/// 还没有审核任何级次时为1,单据可以修改、删除
		/// </summary>
		public int EditDeleteStatus
		{
			get { return iEditDeleteStatus; }
		}

		/// <summary>
		/// 读取审核级次和单据的已审核级次,求出审核、弃审、修改删除状态
		/// </summary>
		public void CheckStatusDeal()
		{
			iLevelCount = 0;
			iCheckLevel = 0;
			QueryOperation();
			if (QueryReturnTable != null)
			{
				iLevelCount = QueryReturnTable.Rows.Count;
				if (iLevelCount > 0) sBillIDFieldName = QueryReturnTable.Rows[0]["BillIDFieldName"].ToString().Trim();
			}
			if (iLevelCount > 0)
			{
				DataTable dt = NewQueryConditionTable();
				dt.Rows.Add(new object[] { sBillIDFieldName, iBillID.ToString() });
				DataSet dsReturn;
				// The entity code is the check code cut at its last underscore, so X_Bill_Check
				// reads X_Bill_QueryOne; the check code must contain an underscore.
				if (Execute(sCheckObjectCode.Substring(0, sCheckObjectCode.LastIndexOf('_')) + "_QueryOne", new DataTable[] { dt }, out dsReturn))
				{
					DataTable dtBill = dsReturn.Tables["ReturnTable"];
					if (dtBill.Rows.Count > 0 && dtBill.Columns.Contains("CheckLevel") && dtBill.Rows[0]["CheckLevel"].ToString().Trim() != "")
						iCheckLevel = int.Parse(dtBill.Rows[0]["CheckLevel"].ToString());
					// A non-empty Checker marks every level as done, whatever CheckLevel holds.
					if (dtBill.Rows.Count > 0 && dtBill.Columns.Contains("Checker") && dtBill.Rows[0]["Checker"].ToString().Trim() != "")
						iCheckLevel = iLevelCount;
				}
				else
					ShowException(dsReturn);
			}
			// Example with 3 levels and CheckLevel 1: the check status is 2 if the user holds
			// level 2's right code, the abandon status is 1 if they hold level 1's, and
			// edit/delete is 0.
			iCheckStatus = iCheckLevel < iLevelCount && CommonFunction.Security(LevelRightCode(iCheckLevel + 1), false) ? iCheckLevel + 1 : 0;
			iAbandonCheckStatus = iCheckLevel > 0 && CommonFunction.Security(LevelRightCode(iCheckLevel), false) ? iCheckLevel : 0;
			iEditDeleteStatus = iCheckLevel == 0 ? 1 : 0;
			//各级次的审核状态
			if (QueryReturnTable != null)
			{
				// The CheckState column is added only once, and each level at or below iCheckLevel
				// shows 已审核.
				if (!QueryReturnTable.Columns.Contains("CheckState")) QueryReturnTable.Columns.Add("CheckState", typeof(string));
				foreach (DataRow dr in QueryReturnTable.Rows)
					dr["CheckState"] = int.Parse(dr["CheckLevel"].ToString()) <= iCheckLevel ? "已审核" : "未审核";
				gridQuery1.DataInitialize(QueryReturnTable);
			}
			CheckButton.Enabled = OperationState == 0 && iCheckStatus > 0;
		}

		/// <summary>
		/// 第iLevel级的审核权限
		/// </summary>
		private string LevelRightCode(int iLevel)
		{
			// Returns the first row whose CheckLevel matches; an unknown level gives an empty
			// right code.
			foreach (DataRow dr in QueryReturnTable.Rows)
			{
				if (dr["CheckLevel"].ToString().Trim() == iLevel.ToString()) return dr["RightCode"].ToString().Trim();
			}
			return string.Empty;
		}

		/// <summary>
		/// 当前用户能否进行操作(1修改删除,2弃审,3审核),不能时提示
		/// </summary>
		public bool GetCheckRight(int iOperation)
		{
			// Re-reads from the server on every call, so the answer reflects the bill's current
			// state.
			CheckStatusDeal();
			// 1 maps to edit/delete, 2 to abandon check, and any other value to check.
			int iStatus = iOperation == 1 ? iEditDeleteStatus : iOperation == 2 ? iAbandonCheckStatus : iCheckStatus;
			if (iStatus > 0) return true;
			MessageWindow.Show("没有您可以进行此操作的审核级次！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return false;
		}
		#endregion

		#region 审核操作
		/// <summary>
		/// 审核下一级次;审核最后一级时写入审核人、审核人名称和审核日期
		/// </summary>
		private void CheckButtonOperation()
		{
			if (iCheckStatus == 0) return;
			DataTable dt = NewQueryConditionTable();
			dt.Rows.Add(new object[] { sBillIDFieldName, iBillID.ToString() });
			dt.Rows.Add(new object[] { "CheckLevel", iCheckStatus.ToString() });
			// Only the last level also writes Checker, CheckerName and CheckDate, with the date
			// formatted as yyyy-MM-dd.
			if (iCheckStatus == iLevelCount)
			{
				dt.Rows.Add(new object[] { "Checker", StaticVariable.OperationUserCode });
				dt.Rows.Add(new object[] { "CheckerName", StaticVariable.OperationUserName });
				dt.Rows.Add(new object[] { "CheckDate", StaticVariable.NewDateTime.ToString("yyyy-MM-dd") });
			}
			DataSet dsReturn;
			// The form closes on success, so the level shown is not updated in place.
			if (Execute(sCheckObjectCode, new DataTable[] { dt }, out dsReturn))
				Close();
			else
				ShowException(dsReturn);
		}

		private void Gy_MultiCheck_Load(object sender, System.EventArgs e)
		{
			CheckStatusDeal();
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null) return;
			switch (e.Button.Tag.ToString())
			{
				case "CheckButton":
					CheckButtonOperation();
					break;
				case "ExitButton":
					Close();
					break;
			}
		}
		#endregion
	}
}
