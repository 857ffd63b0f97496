/*
 * A bill form that applies one kind of change to a batch of asset cards. The caller supplies their
 * ids in CardIDTable. The VarCode combo picks the change type: every change field is first locked,
 * then only the fields for the chosen code are unlocked. Saving runs the base checks, then checks
 * that the unlocked field for that code is filled, then sends the bill data with a copy of the
 * card table. On success the form sets OperationState to 2 and closes.
 */
using System ;
using System.Data ;
using System.Drawing ;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLEREX.Win.UserControl ;
using ZENLEREX.Win.Frm ;
using ZENLEREX.Win.Common ;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// Gdzc_BatchAssetChange 的摘要说明。
	/// </summary>
	public class Gdzc_BatchAssetChange : ZENLEREX.Win.Frm.FrmBill
	{
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.ComponentModel.IContainer components = null;
        private System.Data.DataSet CardBrowDS = new DataSet();
        /// <summary>
        /// Card ids supplied by the caller; a copy of this table is added to the request on save.
        /// </summary>
        private System.Data.DataTable _CardIDTable = null;

		public Gdzc_BatchAssetChange()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_BatchAssetChange));
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.SaveButton,
																							this.toolBarButton3,
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(678, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 2;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.SaveButton.ToolTipText = "保存单据(F6)";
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
			// Gdzc_BatchAssetChange
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.GridInputName = "";
			this.InputTextStylesCode = "Gdzc_BatchAssetChangeBill";
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Gdzc_BatchAssetChange";
			this.ServerInsertOperationObjectCode = "Gdzc_BatchAssetChange_InsertOperation";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gdzc_CardAddnew_KeyDown);
			this.InputComboBoxSelectedIndexChanged += new System.EventHandler(this.Gdzc_BatchAssetChange_InputComboBoxSelectedIndexChanged);
			this.Load += new System.EventHandler(this.Gdzc_CardAddnew_Load);

		}
		#endregion
		private void SaveButtonOperation()
		{
			if (!this.BillDataValidity())
				return;

			if(!ValidityJudge())
				return;

            DataSet dsReceive;
			DataSet ds=this.GetBillData;
            // A copy is added because a DataTable can belong to only one DataSet at a time; the
            // caller's table stays unattached.
            ds.Tables.Add(this.CardIDTable.Copy());
			if (this.SaveOperation(this.ServerInsertOperationObjectCode,ds,out dsReceive))
			{
				MessageWindow.Show("批量变动保存完毕！",StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The state value 2 is recorded before the form closes.
				this.OperationState = 2;
				this.Close();
			}
			else
				MessageWindow.Show(dsReceive.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
				case "SaveButton":
					this.SaveButtonOperation();
					break;
				case "SysHelpButton":
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
				default: break;
			}
		}

		private void Gdzc_CardAddnew_Load(object sender, System.EventArgs e)
		{
			this.FormLoad();
		}

		private void Gdzc_CardAddnew_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F6:
					if (SaveButton.Enabled)
						this.SaveButtonOperation();
					break;

			}
		}
		private bool ValidityJudge()
		{
			// An empty string means the bill is valid; any other text is the error to show.
			string strErrorInfo = this.BillDataValidated();

			if(strErrorInfo == "")
				return true;
			else
			{
				MessageWindow.Show(strErrorInfo, StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
		private string BillDataValidated()
		{
			// The field that gets checked depends on the VarCode value; an empty combo or any
			// other code passes.
			ZENLEREX.Win.UserControl.InputComboBox cmb = (ZENLEREX.Win.UserControl.InputComboBox)this.FindControl("VarCode");
            if (cmb.Text != "")
			{
				switch (cmb.Value.Trim())
				{
                    case "302":
						if (this.FindControl("DeptCode").Text.Trim() == "")
							return "部门不能为空！";
						return "";
                    case "303":
                        if (this.FindControl("StateCode").Text.Trim() == "")
                            return "使用状况不能为空！";
                        return "";
                    case "304":
                        if (this.FindControl("DeprMethodCode").Text.Trim() == "")
                            return "折旧方法不能为空！";
                        return "";
                    case "306":
                        // For "306" the UseYears text must be neither empty nor "0".
                        if (this.FindControl("UseYears").Text.Trim() == "" || this.FindControl("UseYears").Text.Trim() == "0")
                            return "使用年限不能为空、零！";
						return "";
                    default:
						return "";
				}
			}
			return "";
		}

		private void Gdzc_BatchAssetChange_InputComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ZENLEREX.Win.UserControl.InputComboBox cmb = (ZENLEREX.Win.UserControl.InputComboBox)sender;
			if (cmb.Text != "")
			{
				// All fields are relocked first, so switching the type leaves only the new type's
				// fields editable. For example, switching from "302" to "303" locks DeptCode and
				// unlocks StateCode.
				this.ReadOnlySet();

				switch (cmb.Value.Trim())
				{
                    case "302":
						this.DeptTransfer();
						break;
                    case "303":
						this.StateAdjust();
						break;
                    case "304":
                        this.DeprMethodAdjust();
						break;
					case "306":
						this.UseYearsAdjust();
						break;
				}
			}
			else
				this.ReadOnlySet();
		}

		private void DeptTransfer()
		{
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("DeptCode")).ReadOnly = false;
		}
		private void StateAdjust()
		{
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("StateCode")).ReadOnly = false;
		}
		private void DeprMethodAdjust()
		{
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("DeprMethodCode")).ReadOnly = false;
		}
		/// <summary>
		/// This type unlocks both UseYears and UseMonths, while validation checks only UseYears.
		/// </summary>
		private void UseYearsAdjust()
		{
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("UseYears")).ReadOnly = false;
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("UseMonths")).ReadOnly = false;
		}

        public System.Data.DataTable CardIDTable
        {
            get { return _CardIDTable; }
            set { _CardIDTable = value; }
        }

		private void FormLoad()
		{
			this.ReadOnlySet();
		}

		/// <summary>
		/// Runs on load and on every combo change, so every change field starts read-only until a
		/// type unlocks its own fields.
		/// </summary>
		private void ReadOnlySet()
		{
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("DeptCode")).ReadOnly = true;
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("StateCode")).ReadOnly = true;
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("DeprMethodCode")).ReadOnly = true;
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("UseYears")).ReadOnly = true;
			((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("UseMonths")).ReadOnly = true;
			this.Text = "资产批量变动";
		}
	}

}
