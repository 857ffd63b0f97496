/*
 * A bill form that records an asset reduction. When BrowIn is false, the user types an asset code;
 * leaving that field stores the code and enables the VarCode combo. Picking a non-empty VarCode
 * unlocks Save, Quit, the reason and the date, and locks the code. When BrowIn is true, the card
 * for the preset AssetCode is fetched and shown at load. Saving runs the base bill checks, then
 * ValidityJudge's checks against the current accounting period, then submits; on success the form
 * resets for the next entry instead of closing.
 */
using System;
using System.Data ;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm ;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// Gdzc_AssetLesson 的摘要说明。
	/// </summary>
	public class Gdzc_AssetLesson : ZENLEREX.Win.Frm.FrmBill
	{
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary>
        /// Read from the CompanyID combo on load; ValidityJudge passes it to Gdzc_Common to get the
        /// current period's dates and flags.
        /// </summary>
        private string sCompanyID;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Chooses between entry mode and browse mode in FormLoad, so it must be set before the
		/// form loads.
		/// </summary>
		private bool sBrowIn = false;
		/// <summary>
		/// Preset by the caller for browse mode, and overwritten whenever a non-blank asset code is
		/// entered.
		/// </summary>
		private string sAssetCode = string.Empty;

		public Gdzc_AssetLesson()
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_AssetLesson));
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.QuitButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.SaveButton,
            this.QuitButton,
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
            this.SaveButton.Enabled = false;
            this.SaveButton.ImageIndex = 2;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.ToolTipText = "保存单据(F6)";
            // 
            // QuitButton
            // 
            this.QuitButton.Enabled = false;
            this.QuitButton.ImageIndex = 4;
            this.QuitButton.Tag = "QuitButton";
            this.QuitButton.Text = "放弃";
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
            // Gdzc_AssetLesson
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.GridInputName = "";
            this.InputTextStylesCode = "Gdzc_AssetLessonBill";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Gdzc_AssetLesson";
            this.ServerInsertOperationObjectCode = "Gdzc_AssetLesson_InsertOperation";
            this.ServerQueryOperationObjectCode = "Gdzc_AssetLesson_QueryCard";
            this.Text = "FrmBill---新增";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gdzc_CardAddnew_KeyDown);
            this.InputTextTextChangedLeave += new System.EventHandler(this.Gdzc_AssetLesson_InputTextTextChangedLeave);
            this.InputComboBoxSelectedIndexChanged += new System.EventHandler(this.Gdzc_AssetChange_InputComboBoxSelectedIndexChanged);
            this.Load += new System.EventHandler(this.Gdzc_CardAddnew_Load);

		}
		#endregion
		/// <summary>
		/// Order matters: base bill checks first, then the period checks, and the server call only
		/// if both pass.
		/// </summary>
		private void SaveButtonOperation()
		{
			if (!this.BillDataValidity())
				return;

            if (!ValidityJudge())
                return;

			DataSet dsReceive;
			DataSet ds = this.GetBillData;
			if (this.SaveOperation(this.ServerInsertOperationObjectCode,ds,out dsReceive))
			{
				MessageWindow.Show("保存完毕！",StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				// After a successful save the inputs are reset for another entry; the form stays
				// open.
				this.QuitButtonOperation();
			}
			else
				MessageWindow.Show(dsReceive.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		/// <summary>
		/// Restores the inputs through the base form, then clears the code and name, makes the code
		/// editable again and disables VarCode.
		/// </summary>
		private void QuitButtonOperation()
		{
			this.BillInputControlResume();
			this.QuitAssetCodeState();
		}
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
				case "SaveButton":
					this.SaveButtonOperation();
					break;
				case "QuitButton":
					this.QuitButtonOperation();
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
			// Trimmed and kept for ValidityJudge; this is read after FormLoad has run.
			sCompanyID = ((InputComboBox)this.FindControl("CompanyID")).Value.ToString().Trim();
		}

		private void Gdzc_CardAddnew_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// F6 saves only while the Save button is enabled, so the shortcut follows the same
				// state as the toolbar.
				case Keys.F6:
					if (SaveButton.Enabled)
						this.SaveButtonOperation();
					break;

			}
		}
		private void FormLoad()
		{
			// Entry mode: the code can be typed, and VarCode stays disabled until a code is
			// entered.
			if(!this.BrowIn)
			{
				((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("AssetCode")).ReadOnly= false;
                ((InputComboBox)this.FindControl("VarCode")).Enabled = false;
			}
			else
			{
				// Browse mode: the card is loaded first, then VarCode is enabled.
				this.BrowseOperation();
                ((InputComboBox)this.FindControl("VarCode")).Enabled = true;
			}
			this.Text = "资产减少";
		}
		
		//查看指定资产编码的卡片信息
		private void BrowseOperation()
		{
			// Unlike the list form, this condition is a single row with an "AssetCode" column, not
			// Name/Value rows.
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("AssetCode");

			DataRow dr = dt.NewRow();
			dr["AssetCode"]=this.AssetCode;
			dt.Rows.Add(dr);

			DataSet ds = new AccessDataSet().CreatInDataSet("Gdzc_AssetLesson_QueryCard");
			ds.Tables.Add(dt);

			DataSet retDS;
			if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(ds, out retDS))
			{	
                this.BillBrowseData(retDS,false);

                // The condition table is detached before the request set is disposed, on both
                // paths.
                ds.Tables.Remove(dt);
                ds.Dispose();
			}
			else
			{
                ds.Tables.Remove(dt);
                ds.Dispose();
                MessageWindow.Show(retDS.Tables[0].Rows[0]["Message"].ToString(), 
					ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}
        private void Gdzc_AssetChange_InputComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ZENLEREX.Win.UserControl.InputComboBox cmb = (ZENLEREX.Win.UserControl.InputComboBox)sender;
            // Non-empty combo text is passed as false, meaning "not empty".
            if (cmb.Text != "")
                this.ToolInputTextStateSet(false);
			else
                this.ToolInputTextStateSet(true);
		}
		//工具栏和InputText状态设置
		private void ToolInputTextStateSet(bool ComboTextEmpty)
		{
			// A blank asset code overrides the combo: VarCode is disabled and the state is forced
			// to empty. For example, if the combo has text but the code is blank, Save and Quit
			// are disabled, the code is editable, and VarReason and BillDate are read-only.
			if (((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("AssetCode")).TextBoxText != "")
                ((InputComboBox)this.FindControl("VarCode")).Enabled = true;
			else
			{
                ((InputComboBox)this.FindControl("VarCode")).Enabled = false;
				ComboTextEmpty = true;
			}
			
			// A code and a change type are both present, so editing moves from the code to the
			// reason and date, and saving is allowed.
			if (!ComboTextEmpty)
			{
				SaveButton.Enabled = true;
				QuitButton.Enabled = true;
				((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("AssetCode")).ReadOnly = true;
				((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("VarReason")).ReadOnly = false;
				((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("BillDate")).ReadOnly = false;
			}
			else
			{
				SaveButton.Enabled = false;
				QuitButton.Enabled = false;
				((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("AssetCode")).ReadOnly = false;
				((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("VarReason")).ReadOnly = true;
				((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("BillDate")).ReadOnly = true;
			}
		}

        private void Gdzc_AssetLesson_InputTextTextChangedLeave(object sender, EventArgs e)
        {
            MyInputText temp = (MyInputText)sender;
            // Null or blank text is ignored, and only the "AssetCode" control triggers a reaction.
            if (temp.TextBoxText != null && temp.TextBoxText.Trim() != "")
            {
                switch (temp.Name)
                {
                    case "AssetCode":
                        VarCodeEditState();
                        break;
                }
            }
        }

		//输入资产编码后处理
        private void VarCodeEditState()
		{
			// Keeps the typed code in the AssetCode property and lets the user pick a change type.
			this.AssetCode = ((MyInputText)this.FindControl("AssetCode")).TextBoxText.ToString();
			((InputComboBox)this.FindControl("VarCode")).Enabled = true;
		}

        //放弃时，清除资产编码及名称文本
        private void QuitAssetCodeState()
        {
            ((MyInputText)this.FindControl("AssetCode")).TextBoxText = "";
            ((MyInputText)this.FindControl("AssetName")).TextBoxText = "";
            ((MyInputText)this.FindControl("AssetCode")).ReadOnly = false;
            ((MyInputText)this.FindControl("AssetCode")).Focus();
            ((InputComboBox)this.FindControl("VarCode")).Enabled = false;
		}

		public bool BrowIn
		{
			get{return sBrowIn;}
			set{sBrowIn =value;}
		}
		public string AssetCode
		{
			get{return sAssetCode;}
			set{sAssetCode = value;}
		}

        /// <summary>
        /// Runs its checks in order; the first check that fails shows its message and returns
        /// false.
        /// </summary>
        private bool ValidityJudge()
        {
            string data_kjyear = FindControl("KjYear").Text.Trim();
            string data_period = FindControl("Period").Text.Trim();

            if (FindControl("BillDate").Text.Trim() == "" || FindControl("BillDate").Text == null)
            {
                MessageWindow.Show("\"减少日期\"不能为空！", 
                    StaticVariable.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                FindControl("BillDate").Focus();
                return false;
            }

            // The bill date text is converted with Convert.ToDateTime before it is compared with
            // the period dates.
            DateTime date_BillDate = Convert.ToDateTime(((MyInputText)this.FindControl("BillDate")).TextBoxText.ToString());
            // Gdzc_Common, built from the company id, supplies the current begin, end and max
            // dates, the year, the period and the depreciation flag.
            Gdzc_Common cc = new Gdzc_Common(sCompanyID);
            DateTime date_BegDate = Convert.ToDateTime(cc.CurrentBeginDate);
            DateTime date_EndDate = Convert.ToDateTime(cc.CurrentEndDate);
            DateTime date_MaxDate = Convert.ToDateTime(cc.CurrentMaxDateTime);

            // The date must lie between the period's begin and end dates, both inclusive; a date
            // equal to either bound passes.
            if (date_BillDate < date_BegDate || date_BillDate > date_EndDate)
            {
                MessageWindow.Show("\"减少日期\"为非当前会计期间日期,不能进行资产减少！", 
                    StaticVariable.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ((MyInputText)this.FindControl("BillDate")).Focus();
                return false;
            }

            // Rejected when the bill's KjYear and Period match the current year and period and the
            // CardType text is "1".
            if (cc.CurrentYear.Trim() == data_kjyear && cc.CurrentPeriod.Trim() == data_period
                && this.FindControl("CardType").Text.Trim() == "1")
            {
                MessageWindow.Show("当前会计期间\"新增资产\",不能进行资产减少！", 
                    StaticVariable.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Requires CurrentDeprFlag to be true for the current period.
            if (!cc.CurrentDeprFlag())
            {
                MessageWindow.Show("当前会计期间未计提折旧,不能进行资产减少！", 
                    StaticVariable.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Combined with the earlier check, the allowed window runs from the later of the begin
            // date and the max date up to the end date.
            if (date_BillDate < date_MaxDate)
            {
                MessageWindow.Show("\"减少日期\"应在\"" + date_MaxDate.ToShortDateString() + "\"和\"" 
                    + date_EndDate.ToShortDateString() + "\"之间！", 
                    StaticVariable.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ((MyInputText)this.FindControl("BillDate")).Focus();
                return false;
            }
            return true;
        }
	}
}
