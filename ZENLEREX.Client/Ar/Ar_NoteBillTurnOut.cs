/*
 * Form for entering and saving a note transfer-out bill, and for showing an existing one. On load
 * it first sets the toolbar through ToolState, then takes one of two paths: when ChangeFlag equals
 * FrmADList.Changeing, ChangeOperation loads the note named by NoteID; otherwise, in BROWSE state
 * or when Copy is set, BrowseOperation loads the bill. Entering ADD state reruns ToolState and
 * fetches a fresh bill ID and code. Saving from the toolbar or F6 validates the bill, inserts it
 * through ServerInsertOperationObjectCode and switches to BROWSE on success. Load reads
 * QueryState, ChangeFlag and NoteID, so callers set them before showing the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	///  销售管理系统－》票据管理－》票据转出１新增票据转出单
	/// </summary>
	public partial class Ar_NoteBillTurnOut : FrmBill
	{
        #region 变量

        ///<summary>
        ///公司ID
        ///</summary>
        public string sCompanyID = "";

        //附加变量
        //（1）查询状态
        //0——没有查询过   1——查询  
        private int iQueryState = 0;

        //（2）更新标志
        //0——保存后不更新  1——保存后更新
        private int iChangeFlag = 0;

        //（3）票据id
        private string sNoteID = "";

        #endregion //变量

        public Ar_NoteBillTurnOut()
		{
			InitializeComponent();		
		}

        #region 属性

        /// <summary>
        /// Read by ToolState in BROWSE state: 0 only disables Save, and any other value hides Save
        /// and its separator.
        /// </summary>
        public int QueryState
        {
            get{ return iQueryState; }

            set{ iQueryState = value; }
        }

        /// <summary>
        /// Load compares this with FrmADList.Changeing, and a match makes the form load a note by
        /// NoteID instead of browsing a bill.
        /// </summary>
        public int ChangeFlag
        {
            get{ return iChangeFlag; }

            set{ iChangeFlag = value; }
        }

        /// <summary>
        /// Sent as the single NoteID query condition by ChangeOperation.
        /// </summary>
        public string NoteID
        {
            get{ return sNoteID; }

            set{ sNoteID = value; }
        }

        #endregion //属性

        #region 过程

        /// <summary>
        /// ADD enables Save and BROWSE disables or hides it, while every other state leaves the
        /// buttons as they are.
        /// </summary>
        private void ToolState()
        {
            switch (this.OperationState)
            {
                case (int)PublicStaticConstant.OperationState.ADD:
                    SaveButton.Enabled = true;
                    break;
                case (int)PublicStaticConstant.OperationState.BROWSE:
                    if (QueryState == 0)
                        SaveButton.Enabled = false;
                    else
                    {
                        SaveButton.Visible = false;
                        toolBarButton2.Visible = false;
                    }

                    break;
            }
        }

        //浏览票据转出单
        private void BrowseOperation()
        {
            System.Data.DataSet ReturnData;
            // QueryOperation uses the form's QueryCondition, and on failure the error table is
            // read only when ReturnData is not null.
            if (QueryOperation(ServerQueryOperationObjectCode, out ReturnData))
            {
                //显示表内容
                BillBrowseData(ReturnData, false);
                // Customer code and name are filled from row 0 of BillMainDataTable after
                // BillBrowseData, so a successful query must return at least one main row.
                FindControl("CusCode").Text = ReturnData.Tables["BillMainDataTable"].Rows[0]["CusCode"].ToString().Trim();
                FindControl("CusName").Text = ReturnData.Tables["BillMainDataTable"].Rows[0]["CusName"].ToString().Trim();

                // AccRate editability is set from StandardFlag only when the form was opened as a
                // copy.
                if (this.Copy)
                    ControlAccRate();
            }
            else
                if (ReturnData != null)
                MessageWindow.Show(ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //保存票据转出单
        private void SaveButtonOperation()
        {
            //判断单据数据有效性
            if (!BillDataValidity()) return;

            System.Data.DataSet ReturnData;
            System.Data.DataSet SaveData = GetBillData;

            // Only ADD saves, so in any other state this method validates and then does nothing.
            switch (this.OperationState)
            {
                case (int)PublicStaticConstant.OperationState.ADD:
                    // On success the form moves to BROWSE, and on failure it shows the Message
                    // from the first row of the first returned table.
                    if (SaveOperation(this.ServerInsertOperationObjectCode, SaveData, out ReturnData))
                    {
                        this.OperationState = (int)PublicStaticConstant.OperationState.BROWSE;
                    }
                    else
                        MessageWindow.Show(ReturnData.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        #endregion //过程

        // 系统状态变化处理
		private void Ar_NoteBillTurnOut_OperationStateChange(object sender, EventArgs e)
		{
			// ToolState runs first, and entering ADD then asks for a new bill ID and code based on
			// the company and bill date controls.
			ToolState();
			if(this.OperationState==(int)PublicStaticConstant.OperationState.ADD)
				GetBillIdCodeOperation();
		}

        private void GetBillIdCodeOperation()
        {
            string sIdValue, sCodeValue;

            // The inputs are the selected CompanyID value, BillIdNumberCode and the BillDate text;
            // on success the two results fill the controls named by BillIDObjectCode and
            // BillCodeObjectCode, and on failure those controls keep their values.
            if (GetBillIdCode(((InputComboBox)FindControl("CompanyID")).SelectedValue.ToString(),
                this.BillIdNumberCode, FindControl("BillDate").Text, "",false,
                out sIdValue, out sCodeValue))
            {
                FindControl(this.BillIDObjectCode).Text = sIdValue;
                FindControl(this.BillCodeObjectCode).Text = sCodeValue;
            }
        }

        // 按钮处理
        private void toolBarBase_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Buttons without a Tag, such as the separator, are ignored, and the others are
            // dispatched by the Tag string set in the designer.
            if (e.Button.Tag == null) return;

            switch (e.Button.Tag.ToString())
            {
                case "SaveButton":				//保存单据
                    SaveButtonOperation(); break;
                case "SysHelpButton":			//帮助信息
                    // Help is raised by sending F1 as a keystroke.
                    SendKeys.Send("{F1}"); break;
                case "ExitButton":				//退出
                    this.Close(); break;				
            }
        }

        //窗体加载
        private void Ar_NoteBillTurnOut_Load(object sender, EventArgs e)
        {
            // Buttons are set before any data loads, and change mode wins over browse and copy.
            // Copy is cleared only after the branch runs, so BrowseOperation still sees it and can
            // call ControlAccRate.
            ToolState();
            if (ChangeFlag == (int)PublicStaticConstant.FrmADList.Changeing)
            {
                ChangeOperation();
                Copy = false;
            }
            else if(this.OperationState==(int)PublicStaticConstant.OperationState.BROWSE||Copy)
            {
                BrowseOperation();
                Copy = false;
            }
        }

        //处理快捷键
        private void Ar_NoteBillTurnOut_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F6:
                    // F6 saves only while the Save button is enabled, so the key follows the same
                    // rules ToolState applies to the button.
                    if (SaveButton.Enabled == true) { SaveButtonOperation(); return; }
                    break;
            }
        }

        private void ControlAccRate()
        {
            // StandardFlag must hold integer text, since int.Parse throws otherwise. A value of 1
            // locks AccRate, and any other number unlocks it.
            if (int.Parse(FindControl("StandardFlag").Text) == 1)
                ((MyInputText)FindControl("AccRate")).ReadOnly = true;
            else
                ((MyInputText)FindControl("AccRate")).ReadOnly = false;
        }

        //转出修改
        private void ChangeOperation()
        {
            // Builds an Ar_Note_QueryOne request with a QueryCondition table of one Name/Value row
            // (NoteID and its value) and sends it straight through the shared web service rather
            // than through QueryOperation.
            AccessDataSet accessDataSet = new AccessDataSet();
            DataSet dataSet = accessDataSet.CreatInDataSet("Ar_Note_QueryOne");

            DataTable auxiliaryDataTable = new DataTable("QueryCondition");
            auxiliaryDataTable.Columns.Add("Name");
            auxiliaryDataTable.Columns.Add("Value");

            DataRow auxiliaryDataRow = auxiliaryDataTable.NewRow();
            auxiliaryDataRow["Name"] = "NoteID";
            auxiliaryDataRow["Value"] = NoteID.ToString();
            auxiliaryDataTable.Rows.Add(auxiliaryDataRow);

            dataSet.Tables.Add(auxiliaryDataTable);

            DataSet ReturnData;
            if (StaticVariable.sZENLEREXWebService.Execute(dataSet, out ReturnData))
            {
                BillBrowseData(ReturnData, false);

                // After the note fills the form, the close type is forced to "02", the code the
                // list form opens with this form, and the date control takes
                // StaticVariable.NewDateTime; if Execute fails, nothing is filled and no message
                // appears.
                FindControl("NoteCloseTypeCode").Text = "02";
                FindControl(GetKyYearPeriodDateObjectCode).Text = StaticVariable.NewDateTime.ToString();
            }
        }
    }
}
