/*
 * Edit form for a note endorsement bill, built on FrmBill and driven by the base OperationState.
 * Load copies sNoteIdString and sCompanyID into input controls. When OperationState is 2 or Copy
 * is set, it then queries and shows an existing bill. Toolbar clicks are routed by each button's
 * Tag string. Refer fills the bill from a picked record, and Save inserts it and moves to browse
 * state. Each state change refreshes the toolbar, and state 0 also requests a new bill ID and
 * code, so sCompanyID and QueryState must be set before the form is shown.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
namespace ZENLEREX.Client.Ar
{
    public class Ar_NoteListEndorse : ZENLEREX.Win.Frm.FrmBill
	{
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ToolBarButton QuitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton ReferButton;//引用按钮

        /// <summary>
        /// Copied into the NoteIdString control during Load, so it must be assigned before the form
        /// is shown.
        /// </summary>
        public string sNoteIdString;
        /// <summary>
        /// Set as the CompanyID combo value during Load; GetBillIdCodeOperation later reads that
        /// combo's SelectedValue, so a company must be selected for ID generation.
        /// </summary>
        public string sCompanyID;
		private System.ComponentModel.IContainer components = null;

		public Ar_NoteListEndorse()
		{
			InitializeComponent();
		}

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

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_NoteListEndorse));
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.QuitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.ReferButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.UpdateButton,
																						this.toolBarButton1,
																						this.SaveButton,
																						this.QuitButton,
																						this.toolBarButton2,
																						this.ReferButton,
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
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// UpdateButton
			// 
			this.UpdateButton.ImageIndex = 1;
			this.UpdateButton.Tag = "UpdateButton";
			this.UpdateButton.Text = "修改";
			this.UpdateButton.Visible = false;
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
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton1.Visible = false;
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ReferButton
			// 
			this.ReferButton.ImageIndex = 7;
			this.ReferButton.Tag = "ReferButton";
			this.ReferButton.Text = "引用";
			// 
			// Ar_NoteListEndorse
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "NoteCloseCode";
			this.BillIdNumberCode = "0243";
			this.BillIDObjectCode = "NoteCloseID";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.InputTextStylesCode = "Ar_NoteListEndorse";
			this.Name = "Ar_NoteListEndorse";
			this.ServerInsertOperationObjectCode = "Ar_NoteListEndorse_Insert";
			this.ServerQueryOperationObjectCode = "Ar_NoteCh_QueryOne";
			this.ServerUpdateOperationObjectCode = "Ar_NoteEndorse_Update";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_NoteListEndorse_KeyDown);
			this.OperationStateChange += new System.EventHandler(this.Ar_NoteListEndorse_OperationStateChange);
			this.Load += new System.EventHandler(this.Ar_NoteListEndorse_Load);

		}
        #region 按钮事件

        /// <summary>
        /// ToolState reads this only in browse state 2. With 0 the toolbar stays visible and Update
        /// is enabled; with any other value Save, Quit, Update, Refer and the three separators are
        /// hidden, leaving Help and Exit.
        /// </summary>
        private int iQueryState=0;//0表示账单查詢传递参数，1表示其他单据跳转传递账单单据查询ID
        public int QueryState
        {
            set
            {
                iQueryState = value;
            }
            get
            {
                return iQueryState;
            }
        }
        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void ToolState()
        {
            // States other than 0, 1 and 2 leave the buttons as they are; state 1 does not touch
            // ReferButton, so Refer keeps whatever enabled state it had before.
            switch(base.OperationState)
            {
                case 0://刚启动
                    this.SaveButton.Enabled=true;
                    this.QuitButton.Enabled=true;
                    this.UpdateButton.Enabled=false;
                    this.ReferButton.Enabled=true;
                    break;
                case 1://新增态
                    this.SaveButton.Enabled=true;
                    this.QuitButton.Enabled=true;
                    this.UpdateButton.Enabled=false;
                    break;
                case 2://浏览状态
                    if (QueryState == 0)
                    {
                        this.SaveButton.Enabled=false;
                        this.QuitButton.Enabled=false;
                        this.UpdateButton.Enabled=true;
                        this.ReferButton.Enabled=false;
                    }
                    else
                    {
                        this.SaveButton.Visible = false;
                        this.SaveButton.Enabled = false;
                        this.QuitButton.Visible = false;
                        this.UpdateButton.Visible = false;
                        this.ReferButton.Visible = false;
                        this.toolBarButton1.Visible = false;
                        this.toolBarButton2.Visible = false;
                        this.toolBarButton3.Visible = false;
                    }
                    break;
            }
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        private void BrowseOperation()
        {
			DataSet dsTemp=null;
            // The query goes through ServerQueryOperationObjectCode; on failure the error text is
            // taken from the first row of the returned Exception table, and nothing is shown if no
            // dataset came back.
            if (QueryOperation(ServerQueryOperationObjectCode, out dsTemp))
            {   
                BillBrowseData(dsTemp, false);
                // Load clears Copy right after this call, so AccRate is unlocked only for the
                // first browse of a copied bill.
                if (this.Copy) ControlAccRate();
            }
            else
            {
				if(dsTemp!=null)
				{
					MessageWindow.Show(dsTemp.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
            }

        }
        /// <summary>
        /// 保存按钮处理
        /// </summary>
        private void SaveButtonOperation()
        {
            // Validation runs first, so an invalid bill is never sent to the server.
            if (!BillDataValidity())
            {
                return;
            }

            DataSet dsReturn = null;
            DataSet dsData = GetBillData;

            // On success the form moves to browse state 2; on failure the message comes from the
            // first row of the first returned table.
            if (SaveOperation(ServerInsertOperationObjectCode, dsData, out dsReturn))
           {
                OperationState = 2;

            }
            else
            {
              MessageWindow.Show(dsReturn.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        
        private void Ar_NoteListEndorse_OperationStateChange(object sender, System.EventArgs e)
        {
            //工具栏
            ToolState();
            //账单流水ID
            if(OperationState==0)GetBillIdCodeOperation();
        }
        /// <summary>
        /// 单据ID和票据编码生成
        /// </summary>

        private void GetBillIdCodeOperation()
        {
            string sBillID=null,sBillCode=null;
            //除对账单审核生成外的所有单据LN生成规则
            if(GetBillIdCode(((InputComboBox)this.FindControl("CompanyID")).SelectedValue.ToString(),BillIdNumberCode,this.FindControl("BillDate").Text,"",false,out sBillID,out sBillCode))
            {
                this.FindControl(this.BillIDObjectCode).Text=sBillID;
                this.FindControl(this.BillCodeObjectCode).Text=sBillCode;
            }
        }

        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separators carry no Tag. UpdateButton and QuitButton have Tags but no case below, so
            // clicking them does nothing here.
            if(e.Button.Tag==null)
                return;

            switch(e.Button.Tag.ToString())
            {
                case "SaveButton"://保存
                    this.SaveButtonOperation();
                    break;
                case "SysHelpButton"://帮助
                    // Help is raised by sending an F1 keystroke rather than by a direct call.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ReferButton"://引用
                    ReferButtonOperation();
                    break;
                case "ExitButton"://退出
                    this.Close();
                    break;
            }
        }

        private void Ar_NoteListEndorse_Load(object sender, System.EventArgs e)
        {
            //工具栏
            ToolState();
            //传递进来的单据ID
            ((MyInputText)this.FindControl("NoteIdString")).TextBoxText=sNoteIdString;
            ((InputComboBox)this.FindControl("CompanyID")).Value=sCompanyID;
            //修改操作
            if(OperationState==2||Copy) 
            {
                BrowseOperation();
                Copy=false;
            }
            

        }

        private void ReferButtonOperation()
        {
           
            // Opens the picker modally on gridQuery1. If a record was chosen, its first table is
            // renamed to MainTableName so BillBrowseData maps it onto the main table, and
            // EndorseCusCode's editability is then refreshed.
            Ar_NoteBillRefer form=new Ar_NoteBillRefer();
            form.GridName="gridQuery1";
            form.ShowDialog();
            if(form.SelectData!=null)
            {
                form.SelectData.Tables[0].TableName=this.MainTableName;
                this.BillBrowseData(form.SelectData,true);
                //组件状态和赋值

                UptateInputControlStateData();
            }
            
     
        }

        /// <summary>
        /// 根据返回的数据，更新输入域的状态
        ///代付款单位------付款单生成（有）；票据背书（无）
        /// </summary>
        private void UptateInputControlStateData()
        {
            // A PayApplyCode that is neither empty nor the literal text "null" locks
            // EndorseCusCode; for example "" or "null" leaves it editable.
            if (this.FindControl("PayApplyCode").Text!="" && this.FindControl("PayApplyCode").Text!="null")
            {
                ((MyInputText)this.FindControl("EndorseCusCode")).ReadOnly = true;
            }
            else
            {
                ((MyInputText)this.FindControl("EndorseCusCode")).ReadOnly=false;
            }
            
        }

        private void Ar_NoteListEndorse_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F6://保存按钮有效时保存
                    // F6 follows the same enabled state that ToolState gives SaveButton, so in
                    // browse state 2 the key does nothing.
                    if (this.SaveButton.Enabled)
                        this.SaveButtonOperation();
                    break;
            }
        }
        private void ControlAccRate()
        {
            ((MyInputText)this.FindControl("AccRate")).ReadOnly=false;
        }
    }
}
