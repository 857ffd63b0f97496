/*
 * Runs a purchase order bill form built on FrmBill. The toolbar, the function keys and the quote
 * menu send each command through SecurityOperation to an operation method. That method calls a
 * named server operation, then reloads the bill or patches the header controls. OperationState (0
 * adding, 1 editing, 2 browsing) picks the button layout in ToolState, and ToolStateData narrows
 * it from the Checker and ClosedownFlag controls, so every method that changes check or close
 * state writes those controls before calling it. Grid edits go through the cell-edit handler and
 * ComputeMoneyCols, which derive net, tax and total amounts in the original currency (Yb) and
 * multiply them by AccRate for the base currency (Bb). A change session on a checked bill lives in
 * bBGengFlag, dtSubID and dtMaxSubID: BGengButtonOperation fills them, the row-enter and
 * row-delete handlers read them, and SaveButtonOperation sends them to the server.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// 采购订单单据。
	/// </summary>
	public class Cg_OrderBill : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// Each toolbar button's Tag is matched as a string by a case in toolBarBase_ButtonClick
		/// and, for protected commands, by a test in SecurityOperation. A renamed Tag has to be
		/// changed in both places, or the click is ignored or loses its permission check.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		/// <summary>
		/// The numbered toolBarButton fields are separators. They have no Tag, so
		/// toolBarBase_ButtonClick returns at once when one of them is clicked.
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
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton CloseButton;
		private System.Windows.Forms.ToolBarButton OpenButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton QuoteButton;
		private System.Windows.Forms.ToolBarButton PriceButton;
		private System.Windows.Forms.ToolBarButton TPiButton;
		private System.Windows.Forms.ToolBarButton BGengButton;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		/// <summary>
		/// Drop-down menu attached to QuoteButton. Its two items call the plan and
		/// quotation-approval imports directly from their Click handlers instead of through
		/// toolBarBase_ButtonClick.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem PlanButton;
		private System.Windows.Forms.MenuItem ConfirmButton;
		/// <summary>
		/// Created anew by BGengButtonOperation for each change session. It holds the OrderSubID of
		/// every saved line deleted during the session, and SaveButtonOperation sends a copy with
		/// the Cg_Order_Change request.
		/// </summary>
		private System.Data.DataTable dtSubID;
		/// <summary>
		/// One-row table with the single column MaxID, holding the highest OrderSubID on the bill
		/// when the change session began. It is rebuilt each time a session starts.
		/// </summary>
		private System.Data.DataTable dtMaxSubID;
		/// <summary>
		/// Hidden in InitializeComponent together with its separator, but toolBarBase_ButtonClick
		/// still handles its Tag by opening PlanSumEdit.
		/// </summary>
		private System.Windows.Forms.ToolBarButton PlanSumButton;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
        private System.Windows.Forms.ToolBarButton toolBarButton6;
        /// <summary>
		/// 设计器变量
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// True only while a change session is open. BGengButtonOperation sets it and a successful
		/// BrowseOperation clears it. While it is set, SaveButtonOperation takes the change path,
		/// AfterRowColChange locks columns on saved lines and BeforeDeleteRow records deleted IDs.
		/// </summary>
		private bool bBGengFlag = false;
		/// <summary>
		/// Filled in Cg_OrderBill_Load from Cg_OrderCheckLprice: "0" runs the price checks on save
		/// and "1" runs them on check. Before the load it is empty, which matches neither value, so
		/// no price check runs.
		/// </summary>
		private string sOrderCheckLprice = String.Empty;		//订单超最高限价控制;
		/// <summary>
		/// Filled in Cg_OrderBill_Load from Cg_OrderLPriceSequence. ValidateOrderSubPrice switches
		/// on its trimmed value, "0" to "5", to choose which reference prices each line's
		/// TaxPriceYb is compared against.
		/// </summary>
		private string sOrderLPriceSequence = String.Empty;     //订单单价控制比较;
		/// <summary>
		/// Filled in Cg_OrderBill_Load from Cg_OrderMetaUpLPrice. "0" disables the price checks in
		/// both places. Inside ValidateOrderSubPrice, "1" asks the user, "2" blocks, and any other
		/// value lets a higher price pass without a message.
		/// </summary>
		private string sOrderMetaUpLPrice = String.Empty;       //订单单价高于控制方式;

		#region 构造
		/// <summary>
		/// Only builds the designer layout. The bill's server operation codes and its key control
		/// names (OrderCode, OrderMainID, Checker, BillDate) are assigned as properties inside
		/// InitializeComponent.
		/// </summary>
		public Cg_OrderBill()
		{
            InitializeComponent();
		}
		#endregion

		#region 释放
		/// <summary>
		/// The designer container is disposed only when the call comes from Dispose and not from a
		/// finalizer. The base form then releases its own resources in both cases.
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


        #region 设计器生成的代

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_OrderBill));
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
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.CloseButton = new System.Windows.Forms.ToolBarButton();
            this.OpenButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.QuoteButton = new System.Windows.Forms.ToolBarButton();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.PlanButton = new System.Windows.Forms.MenuItem();
            this.ConfirmButton = new System.Windows.Forms.MenuItem();
            this.PriceButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.TPiButton = new System.Windows.Forms.ToolBarButton();
            this.BGengButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
            this.PlanSumButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                              this.AddButton,
                                                                                              this.UpdateButton,
                                                                                              this.DelButton,
                                                                                              this.SaveButton,
                                                                                              this.QuitButton,
                                                                                              this.toolBarButton3,
                                                                                              this.QuoteButton,
                                                                                              this.toolBarButton5,
                                                                                              this.CheckButton,
                                                                                              this.AbandonCheckButton,
                                                                                              this.toolBarButton1,
                                                                                              this.PlanSumButton,
                                                                                              this.toolBarButton8,
                                                                                              this.TPiButton,
                                                                                              this.BGengButton,
                                                                                              this.toolBarButton7,
                                                                                              this.CloseButton,
                                                                                              this.OpenButton,
                                                                                              this.toolBarButton4,
                                                                                              this.PriceButton,
                                                                                              this.toolBarButton6,
                                                                                              this.HeadRowButton,
                                                                                              this.TopRowButton,
                                                                                              this.DownRowButton,
                                                                                              this.EndRowButton,
                                                                                              this.toolBarButton2,
                                                                                              this.SysHelpButton,
                                                                                              this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Location = new System.Drawing.Point(16, 1);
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
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // CloseButton
            // 
            this.CloseButton.ImageIndex = 17;
            this.CloseButton.Tag = "CloseButton";
            this.CloseButton.Text = "关闭";
            // 
            // OpenButton
            // 
            this.OpenButton.ImageIndex = 16;
            this.OpenButton.Tag = "OpenButton";
            this.OpenButton.Text = "打开";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // QuoteButton
            // 
            this.QuoteButton.DropDownMenu = this.contextMenu1;
            this.QuoteButton.ImageIndex = 7;
            this.QuoteButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.QuoteButton.Tag = "QuoteButton";
            this.QuoteButton.Text = "引用";
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                            this.PlanButton,
                                                                                            this.ConfirmButton});
            // 
            // PlanButton
            // 
            this.PlanButton.Index = 0;
            this.PlanButton.Text = "采购计划";
            this.PlanButton.Click += new System.EventHandler(this.PlanButton_Click);
            // 
            // ConfirmButton
            // 
            this.ConfirmButton.Index = 1;
            this.ConfirmButton.Text = "采购询价审批单";
            this.ConfirmButton.Click += new System.EventHandler(this.ConfirmButton_Click);
            // 
            // PriceButton
            // 
            this.PriceButton.ImageIndex = 18;
            this.PriceButton.Tag = "PriceButton";
            this.PriceButton.Text = "价格";
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // TPiButton
            // 
            this.TPiButton.ImageIndex = 20;
            this.TPiButton.Tag = "TPiButton";
            this.TPiButton.Text = "特批";
            // 
            // BGengButton
            // 
            this.BGengButton.ImageIndex = 21;
            this.BGengButton.Tag = "BGengButton";
            this.BGengButton.Text = "变更";
            // 
            // toolBarButton7
            // 
            this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // PlanSumButton
            // 
            this.PlanSumButton.ImageIndex = 22;
            this.PlanSumButton.Tag = "PlanSumButton";
            this.PlanSumButton.Text = "需求";
            this.PlanSumButton.Visible = false;
            // 
            // toolBarButton8
            // 
            this.toolBarButton8.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton8.Visible = false;
            // 
            // Cg_OrderBill
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "OrderCode";
            this.BillIdNumberCode = "1130";
            this.BillIDObjectCode = "OrderMainID";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Cg_OrderBill";
            this.Name = "Cg_OrderBill";
            this.QueryConditionObjectCode = "OrderMainID";
            this.ServerAbandonCheckOperationObjectCode = "Cg_Order_AbandonCheck";
            this.ServerCheckOperationObjectCode = "Cg_Order_Check";
            this.ServerDelOperationObjectCode = "Cg_Order_Delete";
            this.ServerInsertOperationObjectCode = "Cg_Order_Insert";
            this.ServerQueryOperationObjectCode = "Cg_Order_QueryOne";
            this.ServerUpdateOperationObjectCode = "Cg_Order_Update";
            this.Text = "FrmBill---新增";
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Cg_OrderBill_InputGridCellEditChange);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_OrderBill_KeyDown);
            this.InputGridBeforeDeleteRow += new ZENLEREX.Win.UserControl.GridInput.RowEventHandler(this.Cg_OrderBill_InputGridBeforeDeleteRow);
            this.InputTextTextChangedLeave += new System.EventHandler(this.Cg_OrderBill_InputTextTextChangedLeave);
            this.OperationStateChange += new System.EventHandler(this.Cg_OrderBill_OperationStateChange);
            this.Load += new System.EventHandler(this.Cg_OrderBill_Load);
            this.InputGridAfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.Cg_OrderBill_InputGridAfterRowColChange);

        }
        #endregion

        /// <summary>
        /// Sets the toolbar for the OperationState values: 0 is adding, 1 is editing, 2 is
        /// browsing. Adding and editing share one layout. Check and close states are applied
        /// afterwards by ToolStateData.
        /// </summary>
        private void ToolState()
        {
            // Values other than 0, 1 and 2 leave every button as it was.
            switch(OperationState) 
            {
                case 0:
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
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = false;
                    // Quoting is offered only while adding or editing, because both imports write
                    // lines into the grid and values into the header.
                    QuoteButton.Enabled = true;
                    // Special approval and change are never offered while a bill is being entered
                    // or edited.
                    TPiButton.Enabled = false;
                    BGengButton.Enabled = false;
                    break;
                case 1:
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
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = false;
                    QuoteButton.Enabled = true;
                    TPiButton.Enabled = false;
                    BGengButton.Enabled = false;
                    break;
                case 2:
                    // Browsing enables both Check and AbandonCheck here. ToolStateData runs
                    // afterwards on the loaded bill and disables whichever one does not apply.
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
                    // In every state, Close and Open stay off here until ToolStateData reads
                    // ClosedownFlag.
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = false;
                    QuoteButton.Enabled = false; 
                    TPiButton.Enabled = true;
                    BGengButton.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Refines the toolbar from the loaded bill. An empty Checker, or the text "null", means
        /// the bill is unchecked.
        /// </summary>
        private void ToolStateData() 
        {
            #region 数据状态刷新
            // The checked state is read from the Checker control on every call. Callers that
            // check, uncheck or specially approve must write the new Checker value into that
            // control before calling this method.
            if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
            {
                CheckButton.Enabled=false;
                AbandonCheckButton.Enabled=true;
                // Special approval fills Checker too, so once a bill counts as checked it cannot
                // be specially approved again.
                TPiButton.Enabled=false;
            }
            else
            {
                TPiButton.Enabled = true;
                CheckButton.Enabled=true;
                AbandonCheckButton.Enabled=false;
            }

            // ClosedownFlag must be numeric, or int.Parse throws. 0 is open, and only a checked
            // open bill can be closed or changed. 2 is set by CloseButtonOperation and allows
            // reopening. For 1, closing, opening and unchecking are all disabled.
            switch(int.Parse(FindControl("ClosedownFlag").Text))
            {
                // This test relies on CheckButton.Enabled having just been set from Checker above,
                // so this switch must stay after the Checker block. Any flag other than 0, 1 or 2
                // leaves Close, Open and BGeng as ToolState set them.
                case 0:
                    if(CheckButton.Enabled)
                    {
                        CloseButton.Enabled=false;
                        BGengButton.Enabled = false;
                    }
                    else
                    {
                        CloseButton.Enabled=true;
                        BGengButton.Enabled = true;
                    }
                    // Open applies only to a closed bill, so it is off for every flag-0 bill
                    // whether checked or not.
                    OpenButton.Enabled=false;
                    break;
                case 1:
                    CloseButton.Enabled=false;
                    OpenButton.Enabled=false;
                    AbandonCheckButton.Enabled=false;
                    BGengButton.Enabled = false;
                    break;
                case 2:
                    CloseButton.Enabled=false;
                    OpenButton.Enabled=true;
                    AbandonCheckButton.Enabled=false;
                    BGengButton.Enabled = false;
                    break;
            }
            #endregion
        }

        #region 浏览
        /// <summary>
        /// Loads the bill named by QueryCondition and binds it to the form.
        /// </summary>
        private void BrowseOperation()
        {
            // The query fills this even when it fails. It may then carry an Exception table whose
            // first row holds the message shown to the user.
            DataSet dsReturn = null;

            //调用查询操作
            if(this.QueryOperation(ServerQueryOperationObjectCode,out dsReturn))
            {
                //数据绑定
                this.BillBrowseData(dsReturn,false);
                // While the bill is being copied, the toolbar is not refreshed from the source
                // bill's check and close state.
                if(! Copy)
                {
                    ToolStateData();
                }
                // Any reload ends a pending change session, so later saves go through the normal
                // insert or update path.
                bBGengFlag = false;
            }
            else
            {
                // On a failed load while browsing, the input controls are reset so no stale bill
                // is left on screen.
                if(OperationState==2)				//重置单据界面状态
                    this.BillInputControlResume();
                // A failed query that returns no data set shows no message. Only the optional
                // reset of the controls above happens.
                if(dsReturn!=null)
                    MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            // The reply is disposed on both the success and failure paths, after its data has been
            // bound or its message shown.
            if(dsReturn != null)
            {
                dsReturn.Dispose();
            }
        }
        #endregion


        #region 新增和修改
        /// <summary>
        /// 保存操作
        /// </summary>
        private void SaveButtonOperation()
        {
            // Holds the server reply. On failure, the Message of the first row of its first table
            // is shown. This differs from BrowseOperation, which looks up the Exception table by
            // name.
            DataSet dsReturn = null;
            // Used only on the change path. The normal path below builds its own data set from
            // GetBillData.
            DataSet dsSave = null;

            #region 变更
            // Saving during a change session (set by BGengButtonOperation) uses the
            // Cg_Order_Change operation. It sends the bill together with the deleted line IDs
            // (dtSubID) and the highest existing line ID (dtMaxSubID). The line-date and price
            // checks below are not run on this path.
            if(OperationState == 2 && bBGengFlag)
            {
                // The change path runs the same header validation as a normal save and stops here
                // when it fails.
                if(!this.BillDataValidity())
                {
                    return;
                }
                // The bill data from GetBillData becomes the request, and the two session tables
                // are appended after the bill's own tables.
                dsSave = GetBillData;
                // Copies are added because a DataTable can belong to only one DataSet, and the
                // originals stay in use for the rest of the session.
                dsSave.Tables.Add(this.dtSubID.Copy());
                dsSave.Tables.Add(this.dtMaxSubID.Copy());
                // Cg_Order_Change is named here directly. The insert and update operations are
                // taken from the Server…OperationObjectCode properties set in InitializeComponent.
                if(SaveOperation("Cg_Order_Change",dsSave,out dsReturn))
                {
                    // The form stays in the browsing state. BrowseOperation then reloads the bill
                    // and, if the load succeeds, clears bBGengFlag to end the session.
                    OperationState = 2;
                    this.BillInputControlResume();
                    if(QueryCondition!=null)
                        this.BrowseOperation();
                }
                else
                    MessageWindow.Show(dsReturn.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                // The change path never reaches the per-row checks, the price control or the
                // insert and update switch below.
                return;
            }
            #endregion

            // GridInputName names the line grid. The cast throws if that control is not a
            // GridInput.
            ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)FindControl(GridInputName);
            //数据的验证操作
            if(!this.BillDataValidity())
            {
                return;
            }
            // Every data row must pass JudgeGridRowCol. The first failing row stops the save and
            // is selected for the user.
            for(int iRow = _GridInput.Rows.Fixed; iRow < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; iRow++) 
            {
                // JudgeGridRowCol shows its own message and selects the bad cell, so this loop
                // only stops the save.
                if(!JudgeGridRowCol(_GridInput, iRow))
                {
                    return;
                }
            }
            #region 价格录入控制
            // Price checks run at save time only when Cg_OrderCheckLprice is "0". When it is "1",
            // they run at check time instead. A Cg_OrderMetaUpLPrice of "0" turns them off in both
            // places.
            if(sOrderMetaUpLPrice.Trim()!="0" && sOrderCheckLprice.Trim()=="0" && !ValidateOrderSubPrice(_GridInput))
            {
                return;
            }
            #endregion

            //处理数据
            DataSet dsSaveMonth = this.GetBillData;

            // OperationState 0 inserts and 1 updates. After success, the form returns to browsing
            // and reloads the saved bill from the server.
            switch(this.OperationState) 
            {
                // Adding inserts through Cg_Order_Insert. On success the state goes back to
                // browsing before the reload, so a failed reload still resets the controls.
                case 0:
                    if(this.SaveOperation(this.ServerInsertOperationObjectCode,dsSaveMonth,out dsReturn))
                    {
                        OperationState = 2;
                        BrowseOperation();
                    }
                    else
                    {
                        MessageWindow.Show(dsReturn.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                    break;
                // Editing updates through Cg_Order_Update. In state 2 outside a change session
                // neither case matches, so the save ends after the checks without calling the
                // server.
                case 1:
                    if(this.SaveOperation(this.ServerUpdateOperationObjectCode,dsSaveMonth,out dsReturn))
                    {
                        OperationState = 2;
                        BrowseOperation();
                    }
                    else
                    {
                        MessageWindow.Show(dsReturn.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                    break;
            }
        }
        #endregion


        #region 删除
        /// <summary>
        /// Deletion needs a loaded bill that is open (ClosedownFlag 0) and not yet checked, plus
        /// the user's confirmation.
        /// </summary>
        private void DelButtonOperation()
        {
            // Filled by DeleteOperation. On failure, its Exception table's first row holds the
            // message.
            DataSet dsReturn = null;

            // OrderMainID is empty when no bill is loaded, for example on a fresh add form after a
            // reset.
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            // ClosedownFlag must hold a number here, or int.Parse throws before any message is
            // shown.
            if(int.Parse(FindControl("ClosedownFlag").Text)!=0)
            {
                MessageWindow.Show("当前单据已关闭,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
            {
                MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            // Tested after the field checks, so a form whose OrderMainID is filled but whose
            // QueryCondition is null does nothing and shows no message.
            if(QueryCondition == null)
                return;
            // Only a Yes answer continues. No leaves the bill and the form untouched.
            if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
                return;

            // After a delete, the form reloads whatever QueryCondition now points to, if anything.
            if(this.DeleteOperation(this.ServerDelOperationObjectCode,out dsReturn))
            {
                // The controls are reset before any reload, so if no bill remains to load, the
                // form is left with empty fields.
                this.BillInputControlResume();
                if(QueryCondition!=null)
                    BrowseOperation();
            }
            else
            {
                MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
        #endregion


        #region 修改
        /// <summary>
        /// Editing is allowed only on an open, unchecked bill. Entering state 1 also reapplies the
        /// column locks from UptateInputControlStateData.
        /// </summary>
        private void UpdateButtonOperation()
        {
            // Same three preconditions as deletion: a loaded bill, ClosedownFlag 0 and an empty
            // (or "null") Checker.
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            if(int.Parse(FindControl("ClosedownFlag").Text)!=0)
            {
                MessageWindow.Show("当前单据已关闭,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
            {
                MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            // The state must change before UptateInputControlStateData, because the ControlAccRate
            // call inside it unlocks AccRate only outside browsing and only when StandardFlag is
            // not 1.
            OperationState = 1;
            UptateInputControlStateData();
        }
        #endregion


        #region 放弃
        /// <summary>
        /// Discards the edits by returning to browsing and reloading the current bill from the
        /// server.
        /// </summary>
        private void QuitButtonOperation()
        {
            // Browsing is set first because BrowseOperation resets the controls after a failed
            // load only when OperationState is 2.
            OperationState = 2;
            // The reset runs even when QueryCondition is null, so abandoning an unsaved new bill
            // leaves empty fields and loads nothing.
            this.BillInputControlResume();
            if(QueryCondition!=null)
                BrowseOperation();
        }
        #endregion

        #region 审核\取消操作
        /// <summary>
        /// Checks (approves) the bill. The condition table is a copy of QueryCondition with
        /// Checker, CheckDate and OrderCode added, and the same table is used for the history price
        /// query and the check call.
        /// </summary>
        private void CheckButtonOperation()
        {
            // Used twice: first for the history price reply, then for the check reply, whose
            // Exception table supplies any error message.
            DataSet dsReturn = null;

            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            // Needed only for the price check that follows.
            ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)this.FindControl(GridInputName);

            #region 价格录入控制
            // Price checks run here only when Cg_OrderCheckLprice is "1", which mirrors the
            // save-time rule.
            if(sOrderMetaUpLPrice.Trim()!="0" && sOrderCheckLprice.Trim()=="1" && !ValidateOrderSubPrice(_GridInput))
            {
                return;
            }
            #endregion

            // The extra Checker, CheckDate and OrderCode rows go into a copy, so the form's own
            // QueryCondition keeps its original rows for the other operations that copy and send
            // it.
            DataTable QueryConditionTable = QueryCondition.Copy();
            DataRow row_ = QueryConditionTable.NewRow();
            row_["Name"] = "Checker";
            // The current user's code becomes the checker. The same value is written into the
            // Checker control after a successful check.
            row_["Value"] = StaticVariable.OperationUserCode;
            QueryConditionTable.Rows.Add(row_);
            row_ = QueryConditionTable.NewRow();
            row_["Name"] = "CheckDate";
            row_["Value"] = StaticVariable.NewDateTime.ToString();
            QueryConditionTable.Rows.Add(row_);
            
            #region 检查历史采购价格是否超幅度比较
            row_ = QueryConditionTable.NewRow();
            row_["Name"] = "OrderCode";
            row_["Value"] = this.FindControl("OrderCode").Text.Trim();
            QueryConditionTable.Rows.Add(row_);
            // The return value is ignored. Only whether rows come back decides if the history
            // dialog appears, so a failed query lets the check go on to the server.
            this.PublicServerOperation("Cg_OrderHistoryPriceBill_Query"
                ,QueryConditionTable,out dsReturn);
            // If the server returns history price rows, the user must confirm the
            // Cg_OrderHistoryPriceList dialog with OK. Any other result cancels the check.
            if(dsReturn !=null && dsReturn.Tables["ReturnDataTableName"] != null 
                && dsReturn.Tables["ReturnDataTableName"].Rows.Count>0)
            {
                Cg_OrderHistoryPriceList _Cg_OrderHistPriceList = 
                    new Cg_OrderHistoryPriceList();
                // The returned history rows are not passed to the dialog. It receives only the
                // OrderCode condition name and the current order code.
                _Cg_OrderHistPriceList.ConditionCode = "OrderCode";
                _Cg_OrderHistPriceList.ConditionName = this.FindControl("OrderCode").Text.Trim();
                if(_Cg_OrderHistPriceList.ShowDialog()!=DialogResult.OK)
                {
                    return;
                }
            }
            #endregion

            #region 审核操作
            // The check sends the same extended condition table, including the OrderCode row that
            // was added for the history query.
            if(this.CheckOperation(this.ServerCheckOperationObjectCode
                ,QueryConditionTable,out dsReturn)) 
            {
                // On success, the checker fields are filled on the client so the toolbar can
                // update without a reload.
                FindControl(CheckObjectCode).Text = StaticVariable.OperationUserCode;
                // CheckerName and CheckDate come from the client's user and clock, not from the
                // server reply, so the header can differ from the stored values until the next
                // reload.
                FindControl("CheckerName").Text = StaticVariable.OperationUserName;
                FindControl("CheckDate").Text = StaticVariable.NewDateTime.ToString();
                ToolStateData();
                
            }
            else
            {
                MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            #endregion
        }

        /// <summary>
        /// Unchecks the bill and clears the checker fields. The toolbar then allows editing again.
        /// </summary>
        private void AbandonCheckButtonOperation()
        {
            // Disposed at the end whether or not the uncheck succeeded.
            DataSet dsReturn = null;

            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            // A plain copy of the condition. Unlike checking, no user, date or order code rows are
            // added.
            DataTable dt=this.QueryCondition.Copy();
            if(this.CheckOperation(this.ServerAbandonCheckOperationObjectCode
                ,dt,out dsReturn)) 
            {
                // An empty Checker makes ToolStateData enable Check and special approval again and
                // disable uncheck.
                FindControl(CheckObjectCode).Text = "";
                FindControl("CheckerName").Text = "";
                FindControl("CheckDate").Text = "";
                ToolStateData();
                 
            }
            else
            {
                MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            if(dsReturn!=null)
            {
                dsReturn.Dispose();
            }
        }
        #endregion

        #region 关闭\打开
        /// <summary>
        /// The Cg_OrderBillClose dialog performs the close on the server through Cg_Order_Close.
        /// Only a _ResultDiaglog of "1" means it succeeded.
        /// </summary>
        private void CloseButtonOperation()
        {
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            // The dialog is set up like a bill form in add state. The close operation code is
            // handed over through its ServerInsertOperationObjectCode.
            Cg_OrderBillClose _Cg_OrderBillClose = new Cg_OrderBillClose();
            _Cg_OrderBillClose.ServerInsertOperationObjectCode = "Cg_Order_Close";
            _Cg_OrderBillClose.OperationState = 0;
            // A copy, so nothing the dialog does to its condition table changes this form's
            // QueryCondition.
            _Cg_OrderBillClose.QueryCondition = this.QueryCondition.Copy();

            // TextBoxText is read from each header control through a MyInputText cast, so the
            // casts throw if any of these controls is of another type.
            _Cg_OrderBillClose.sOrderCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("OrderCode")).TextBoxText;
            _Cg_OrderBillClose.sBillDate = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("BillDate")).TextBoxText;
            _Cg_OrderBillClose.sSupplierCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierCode")).TextBoxText;
            _Cg_OrderBillClose.sSupplierName = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierName")).TextBoxText;
            _Cg_OrderBillClose.sPersonCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("PersonCode")).TextBoxText;
            _Cg_OrderBillClose.sPersonName = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("PersonName")).TextBoxText;
            _Cg_OrderBillClose.sDeptCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("DeptCode")).TextBoxText;
            _Cg_OrderBillClose.sDeptName = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("DeptName")).TextBoxText;

            // The DialogResult is ignored. The dialog's _ResultDiaglog field alone tells whether
            // the close succeeded.
            _Cg_OrderBillClose.ShowDialog();
            if(_Cg_OrderBillClose._ResultDiaglog=="1")
            {
                // Flag 2 marks a bill closed by the user. ToolStateData then enables only Open for
                // it.
                FindControl("ClosedownFlag").Text ="2";
                // The closer fields are set from the client's user and clock, so the header shows
                // the close without a reload.
                FindControl("Closer").Text =StaticVariable.OperationUserCode;
                FindControl("CloserName").Text =StaticVariable.OperationUserName;
                FindControl("CloseDate").Text =StaticVariable.NewDateTime.ToString().Trim();
                // The reason entered in the dialog is copied back into the header.
                FindControl("CloseReason").Text =_Cg_OrderBillClose.sCloseReason;

                ToolStateData();
            }
        }

        /// <summary>
        /// Reopening uses the same dialog with Cg_Order_Open. The existing close reason is shown to
        /// the user.
        /// </summary>
        private void OpenButtonOperation()
        {
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            Cg_OrderBillClose _Cg_OrderBillClose = new Cg_OrderBillClose();
            // Same dialog and setup as closing, with Cg_Order_Open as the operation.
            _Cg_OrderBillClose.ServerInsertOperationObjectCode = "Cg_Order_Open";
            _Cg_OrderBillClose.OperationState = 0;
            _Cg_OrderBillClose.QueryCondition = this.QueryCondition.Copy();
            _Cg_OrderBillClose.sOrderCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("OrderCode")).TextBoxText;
            _Cg_OrderBillClose.sBillDate = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("BillDate")).TextBoxText;
            _Cg_OrderBillClose.sSupplierCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierCode")).TextBoxText;
            _Cg_OrderBillClose.sSupplierName = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierName")).TextBoxText;
            _Cg_OrderBillClose.sPersonCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("PersonCode")).TextBoxText;
            _Cg_OrderBillClose.sPersonName = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("PersonName")).TextBoxText;
            _Cg_OrderBillClose.sDeptCode = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("DeptCode")).TextBoxText;
            _Cg_OrderBillClose.sDeptName = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("DeptName")).TextBoxText;
            // Only the open path passes the current close reason into the dialog. Closing leaves
            // sCloseReason unset.
            _Cg_OrderBillClose.sCloseReason = ((ZENLEREX.Win.UserControl.MyInputText)FindControl("CloseReason")).TextBoxText;

            _Cg_OrderBillClose.ShowDialog();
            if(_Cg_OrderBillClose._ResultDiaglog=="1")
            {
                // Flag 0 returns the bill to the open state. The close reason field is not
                // cleared.
                FindControl("ClosedownFlag").Text ="0";
                // The closer fields are cleared so the header no longer shows who closed the
                // reopened bill.
                FindControl("Closer").Text ="";
                FindControl("CloserName").Text ="";
                FindControl("CloseDate").Text ="";

                // With flag 0, ToolStateData enables Close and change again only while the bill is
                // still checked.
                ToolStateData();
            }
        }
        #endregion
    
        #region 特批
        /// <summary>
        /// Special approval (Cg_Order_Pass). On success it fills the Passer fields and the Checker
        /// fields with the current user, so the bill then counts as checked.
        /// </summary>
        private void TPiButtonOperation()
        {
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            
            // Disposed after the call on both paths. On failure its Exception table supplies the
            // message.
            DataSet dsReturn=null;

            // The same three extra rows as in CheckButtonOperation are added to a copy. No price
            // check or history dialog comes before this call.
            DataTable QueryConditionTable=this.QueryCondition.Copy();
            DataRow row1 = QueryConditionTable.NewRow();
            row1["Name"] = "Checker";
            row1["Value"] = StaticVariable.OperationUserCode;
            QueryConditionTable.Rows.Add(row1);
            DataRow row2 = QueryConditionTable.NewRow();
            row2["Name"] = "CheckDate";
            row2["Value"] = StaticVariable.NewDateTime.ToString();
            QueryConditionTable.Rows.Add(row2);
            DataRow row3 = QueryConditionTable.NewRow();
            row3["Name"] = "OrderCode";
            row3["Value"] = this.FindControl("OrderCode").Text.Trim();
            QueryConditionTable.Rows.Add(row3);

            #region 特批操作
            // Cg_Order_Pass goes through the generic PublicServerOperation, not CheckOperation.
            if(this.PublicServerOperation("Cg_Order_Pass",QueryConditionTable,out dsReturn)) 
            {
                FindControl("Passer").Text = StaticVariable.OperationUserCode;
                FindControl("PasserName").Text = StaticVariable.OperationUserName;
                FindControl("PassDate").Text = StaticVariable.NewDateTime.ToString();
                // Once Checker is written, ToolStateData treats the bill exactly as after a normal
                // check: Check and special approval turn off and uncheck turns on, subject to
                // ClosedownFlag.
                FindControl(CheckObjectCode).Text = StaticVariable.OperationUserCode;
                FindControl("CheckerName").Text = StaticVariable.OperationUserName;
                FindControl("CheckDate").Text = StaticVariable.NewDateTime.ToString();
                ToolStateData();
                
            }
            else
            {
                MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            if(dsReturn!=null)
            {
                dsReturn.Dispose();
            }
            #endregion
        }

        #endregion

        #region 订单引用发放

        /// <summary>
        /// Pulls lines from purchase plans and merges them into the grid by the PlanMainID and
        /// PlanSubID keys.
        /// </summary>
        private void QuoteButtonOperation()
        {
            ZENLEREX.Win.UserControl.GridInput _GridInput 
                = (ZENLEREX.Win.UserControl.GridInput)this.FindControl(GridInputName);
            // The plan picker is given the target grid name and the merge keys before it opens.
            Cg_OrderReferPlanDsc _Cg_OrderReferPlanDsc = new Cg_OrderReferPlanDsc();
            _Cg_OrderReferPlanDsc.GridName = "Grid";
            // SetQuoteMergePara receives the grid, AddDataTable and the PlanMainID and PlanSubID
            // key columns. GridDataQuoteMerge below uses the same key columns, so the two calls
            // must stay in step.
            _Cg_OrderReferPlanDsc.SetQuoteMergePara(_GridInput,this.AddDataTable
                ,"PlanMainID","PlanSubID","");
            _Cg_OrderReferPlanDsc.ShowDialog();
            // SelectData stays null when nothing was chosen, and the grid and header are then left
            // as they were.
            if(_Cg_OrderReferPlanDsc.SelectData!=null) 
            {
                // Set to false before the merge, while the quotation import sets it true only
                // while it swaps the data source.
                _GridInput.ReferenceDataOperation = false;
                this.GridDataQuoteMerge(_GridInput,
                    _Cg_OrderReferPlanDsc.SelectData.Tables[0]
                    ,"PlanMainID","PlanSubID","");
                // The selection is renamed to the main table so that BillBrowseData binds it to
                // the header controls.
                _Cg_OrderReferPlanDsc.SelectData.Tables[0].TableName=this.MainTableName;
                // The second argument is true here and in the quotation import, and false in
                // BrowseOperation, which binds a complete loaded bill.
                this.BillBrowseData(_Cg_OrderReferPlanDsc.SelectData,true);
                // Rerun so the grid's insert and column locks match the PlanCode now bound to the
                // header.
                UptateInputControlStateData();
                
                // Supplier material codes depend on the header supplier, so they are refreshed for
                // every line after the merge.
                for(int iRow=_GridInput.Rows.Fixed;iRow<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed;iRow++) 
                {
                    RefreshSuppMaterial(_GridInput,iRow);
                }
                // Totals are recomputed once, after every line has been merged and refreshed.
                _GridInput.SumOperation();
            }

        }

        /// <summary>
        /// Replaces the grid contents with lines from a quotation approval. The amounts are then
        /// recomputed with the bill's exchange rate.
        /// </summary>
        private void QuoteConfirmButtonOperation()
        {
            // Unlike the plan picker, this dialog gets no merge parameters, because its selection
            // replaces the grid contents.
            Cg_OrderReferConfirmDsc _Cg_OrderReferConfirmDsc = new Cg_OrderReferConfirmDsc();
            _Cg_OrderReferConfirmDsc.GridName = "Grid";
            _Cg_OrderReferConfirmDsc.ShowDialog();
            // A null SelectData means nothing was picked, and the form is left unchanged.
            if(_Cg_OrderReferConfirmDsc.SelectData!=null) 
            {
                ZENLEREX.Win.UserControl.GridInput _GridInput 
                    = (ZENLEREX.Win.UserControl.GridInput)this.FindControl(GridInputName);
                // ReferenceDataOperation is held true only while the data source is swapped, and
                // is set back to false before the other controls are bound.
                _GridInput.ReferenceDataOperation = true;
                // Assigning GridDataSource replaces every existing line instead of merging with
                // it.
                _GridInput.GridDataSource = _Cg_OrderReferConfirmDsc.SelectData.Tables[0];
                // The same table object serves as the grid's source and, after the rename, as the
                // header data bound below.
                _Cg_OrderReferConfirmDsc.SelectData.Tables[0].TableName=this.MainTableName;
                _GridInput.ReferenceDataOperation = false;
                this.BillBrowseData(_Cg_OrderReferConfirmDsc.SelectData,true);
                UptateInputControlStateData();
                
                for(int iRow=_GridInput.Rows.Fixed;iRow<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed;iRow++) 
                {
                    RefreshSuppMaterial(_GridInput,iRow);
                }
                // The currency lookup has to run before ControlAccRate and before AccRate is read,
                // because it can fill in the rate. AccRate must then hold a number, or
                // decimal.Parse throws.
                ExecuteJuageOjbectSql();
                ControlAccRate();
                decimal AccRate=decimal.Parse(FindControl("AccRate").Text.Trim());
                // The whole-grid pass rebuilds all amount columns of the imported lines from their
                // TaxPriceYb, Quantity and TaxRate, using the rate just read.
                this.ComputeMoneyCols(_GridInput,AccRate,false);
                _GridInput.SumOperation();
            }
        }

        #region 表体金额计算
        /// <summary>
        /// Rebuilds the amount columns of the lines from the tax-inclusive unit price (TaxPriceYb),
        /// the quantity and the tax rate. Columns ending in Yb are in the original currency; Bb
        /// columns are Yb times AccRate. With ComputeOneRow set, only the given row is recomputed;
        /// otherwise every data row is.
        /// </summary>
        internal void ComputeMoneyCols(ZENLEREX.Win.UserControl.GridInput _GridInput,decimal AccRate,bool ComputeOneRow,int row)
        {
            // An empty grid has nothing to compute.
            if(_GridInput==null||_GridInput.AvailabilityDataRows<1)
                return;
            // All intermediate values are decimal, so the arithmetic is done in base 10 before
            // MoneyDeci, NumberDeci or UnitPriceDeci round the results.
            decimal TaxRate = 0;			//税率
            decimal Quantity = 0;			//订单数量
            decimal UnitPrice = 0;			//无税订单单价
            decimal DealUnitPrice = 0;		//处理后无税订单金额
            decimal DealUnitMoney = 0;		//处理后价税合计
            decimal TaxPriceYb = 0;			//原币含税单价
            decimal TaxMoney = 0;			//税额

            // ComputeOneRow chooses between one row and every data row. The row argument is read
            // only on this branch.
            if(ComputeOneRow)
            {
                // Rows above Rows.Fixed are header rows and never hold line data.
                if(row<_GridInput.Rows.Fixed)
                    return;
                // A row without a quantity is left untouched and keeps whatever amounts it already
                // had.
                if(_GridInput[row,"Quantity"]!=null)
                    Quantity=ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[row,"Quantity"].ToString()));
                else
                    return;
                // A missing tax rate counts as 0, so the net amount equals the total and the tax
                // columns become null.
                if(_GridInput[row,"TaxRate"]!=null)
                    TaxRate=decimal.Parse(_GridInput[row,"TaxRate"].ToString());
                // A missing price counts as 0. Every amount then becomes 0, so all the amount
                // columns are cleared.
                if(_GridInput[row,"TaxPriceYb"]!=null)
                    TaxPriceYb=ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[row,"TaxPriceYb"].ToString()));
                // Example: TaxPriceYb 11.3 × Quantity 10 = MoneyTotalYb 113. With TaxRate 0.13,
                // MoneyYb = 113 / 1.13 = 100, TaxMoneyYb = 13 and PriceYb = 100 / 10 = 10. With
                // AccRate 7, MoneyBb = 700.
                DealUnitMoney=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxPriceYb*Quantity);
                // A TaxRate of -1 would make the divisor 1 + TaxRate zero. In that case the net
                // amount stays 0 and the whole total counts as tax.
                if(TaxRate!=-1)
                    DealUnitPrice=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney/(1+TaxRate));
                TaxMoney=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney-DealUnitPrice);
                // With a zero quantity, UnitPrice stays 0 and PriceYb is cleared below.
                if(Quantity!=0)
                    UnitPrice=ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice/Quantity);
                // A zero result is stored as null rather than 0, so the cell shows as empty. The
                // same rule applies to every amount column below.
                if(DealUnitPrice!=0)
                {
                    // The original-currency amount is stored as computed. The base-currency amount
                    // is rounded again with MoneyDeci after it is multiplied by AccRate.
                    _GridInput[row,"MoneyYb"]=DealUnitPrice;
                    _GridInput[row,"MoneyBb"]=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice*AccRate);
                }
                else
                {
                    _GridInput[row,"MoneyYb"]=null;
                    _GridInput[row,"MoneyBb"]=null;
                }
                if(TaxMoney!=0)
                {
                    _GridInput[row,"TaxMoneyYb"]=TaxMoney;
                    _GridInput[row,"TaxMoneyBb"]=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney*AccRate);
                }
                else
                {
                    _GridInput[row,"TaxMoneyYb"]=null;
                    _GridInput[row,"TaxMoneyBb"]=null;
                }
                if(DealUnitMoney!=0)
                {
                    _GridInput[row,"MoneyTotalYb"]=DealUnitMoney;
                    _GridInput[row,"MoneyTotalBb"]=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney*AccRate);
                }
                else
                {
                    _GridInput[row,"MoneyTotalYb"]=null;
                    _GridInput[row,"MoneyTotalBb"]=null;
                }
                if(UnitPrice!=0)
                {
                    // TaxPriceYb is an input on this path and is never written back.
                    _GridInput[row,"PriceYb"]=UnitPrice;
                }
                else
                    _GridInput[row,"PriceYb"]=null;
            }
            else
            {
                // AvailabilityDataRows counts only data rows, so the upper bound is offset by
                // Rows.Fixed to cover every row below the fixed header rows.
                for(int i=_GridInput.Rows.Fixed ;i<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed ;i++) 
                {
                    // These values are reset for each row so that one row's values never carry
                    // into the next. Quantity is always reassigned or the row is skipped.
                    TaxRate = 0;
                    TaxPriceYb = 0;
                    DealUnitPrice = 0;
                    UnitPrice = 0;
                    if(_GridInput[i,"Quantity"]!= null)
                    {
                        Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[i,"Quantity"].ToString()));
                    }
                    else
                    {
                        // As on the single-row path, a line without a quantity keeps its old
                        // amounts.
                        continue;
                    }
                    if(_GridInput[i,"TaxRate"] != null)
                    {
                        TaxRate = decimal.Parse(_GridInput[i,"TaxRate"].ToString());
                    }
                    if(_GridInput[i,"TaxPriceYb"] != null)
                    {
                        TaxPriceYb = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[i,"TaxPriceYb"].ToString()));
                    }
                    // Same formulas as the single-row path. The worked example there applies to
                    // each row here.
                    DealUnitMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxPriceYb * Quantity);
                    if(TaxRate!=-1)
                    {
                        DealUnitPrice = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney/(1 + TaxRate));
                    }
                    TaxMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney - DealUnitPrice);
                    if(Quantity!=0)
                    {
                        UnitPrice = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice/Quantity);
                    }
                    if(DealUnitPrice != 0)
                    {
                        _GridInput[i,"MoneyYb"] = DealUnitPrice;
                        _GridInput[i,"MoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice * AccRate);
                    }
                    else
                    {
                        _GridInput[i,"MoneyYb"] = null;
                        _GridInput[i,"MoneyBb"] = null;
                    }
                    if(TaxMoney!=0)
                    {
                        _GridInput[i,"TaxMoneyYb"] = TaxMoney;
                        _GridInput[i,"TaxMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[i,"TaxMoneyYb"] = null;
                        _GridInput[i,"TaxMoneyBb"] = null;
                    }
                    if(DealUnitMoney != 0)
                    {
                        _GridInput[i,"MoneyTotalYb"] = DealUnitMoney;
                        _GridInput[i,"MoneyTotalBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[i,"MoneyTotalYb"] = null;
                        _GridInput[i,"MoneyTotalBb"] = null;
                    }
                    if(UnitPrice !=  0)
                    {
                        _GridInput[i,"PriceYb"] = UnitPrice;
                    }
                    else
                        _GridInput[i,"PriceYb"] = null;
                }
            }

        }
        /// <summary>
        /// Convenience overload for the whole-grid pass. The row argument 0 is ignored when
        /// ComputeOneRow is false.
        /// </summary>
        internal void ComputeMoneyCols(ZENLEREX.Win.UserControl.GridInput _GridInput,decimal AccRate,bool ComputeOneRow)
        {
            ComputeMoneyCols(_GridInput,AccRate,ComputeOneRow,0);
        }
        #endregion
        #endregion


        #region 多币汇率控制

        /// <summary>
        /// The rate is read-only when StandardFlag is 1 or when browsing.
        /// </summary>
        private void ControlAccRate()
        {
            // StandardFlag must hold a number, or int.Parse throws. The lock is applied again on
            // load, in UptateInputControlStateData and after a currency change.
            if(int.Parse(FindControl("StandardFlag").Text)==1 || OperationState == 2)
            {
                ((MyInputText)FindControl("AccRate")).ReadOnly=true;
            }
            else
            {
                ((MyInputText)FindControl("AccRate")).ReadOnly=false;
            }
        }

        /// <summary>
        /// Recomputes only the base-currency (Bb) amounts, from the existing original-currency (Yb)
        /// amounts and the current rate. An empty rate counts as 0, so the Bb cells become 0.
        /// </summary>
        private void AccRateChange()
        {
            // These are reset for each row, so a null Yb cell always gives a null Bb cell and
            // never reuses the previous row's value.
            decimal MoneyYb=0;					//无税订单金额
            decimal TaxMoneyYb=0;				//税额
            decimal MoneyTotalYb=0;				//价税合计

            decimal AccRate=0;
            // Both the text "null" and empty text mean no rate. Any other text must be numeric, or
            // decimal.Parse throws.
            if(FindControl("AccRate").Text.Trim()!="null" && FindControl("AccRate").Text.Trim()!="")
            {
                AccRate=decimal.Parse(FindControl("AccRate").Text.Trim());
            }
                
            ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)FindControl(GridInputName);

            // Only the Bb columns are written. Quantities, prices and Yb amounts stay as they are.
            for(int iRow=_GridInput.Rows.Fixed ;iRow<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed ;iRow++) 
            {
                MoneyYb = 0;
                TaxMoneyYb = 0;
                MoneyTotalYb = 0;
                if(_GridInput[iRow,"MoneyYb"] != null)
                {
                    MoneyYb = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[iRow,"MoneyYb"].ToString()));
                }
                if(_GridInput[iRow,"MoneyTotalYb"] != null)
                {
                    MoneyTotalYb = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[iRow,"MoneyTotalYb"].ToString()));
                }
                if(_GridInput[iRow,"TaxMoneyYb"] != null)
                {
                    TaxMoneyYb = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[iRow,"TaxMoneyYb"].ToString()));
                }
                // Example: MoneyYb 100 with AccRate 6.5 gives MoneyBb 650. A null or zero MoneyYb
                // gives a null MoneyBb whatever the rate.
                if(MoneyYb != 0)
                {
                    _GridInput[iRow,"MoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(MoneyYb * AccRate);
                }
                else
                {
                    _GridInput[iRow,"MoneyBb"] = null;
                }
                if(TaxMoneyYb != 0)
                {
                    _GridInput[iRow,"TaxMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoneyYb * AccRate);
                }
                else
                {
                    _GridInput[iRow,"TaxMoneyBb"] = null;
                }
                if(MoneyTotalYb != 0)
                {
                    _GridInput[iRow,"MoneyTotalBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(MoneyTotalYb * AccRate);
                }
                else
                {
                    _GridInput[iRow,"MoneyTotalBb"] = null;
                }
            }
        }

        /// <summary>
        /// 表体界面刷新
        /// </summary>
        /// <param name="_GridInput"></param>
        /// <param name="iRow"></param>
        private void RefreshSuppMaterial(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow)
        {
            // Because these start empty, a missing supplier or material makes GetSuppMaterial skip
            // the server call and return false.
            string SupplierCode = "";
            string MaterialCode = "";
            string SupMaterialCode = "";
            string SupMaterialName = "";
            if(FindControl("SupplierCode").Text.Trim()!="null" && FindControl("SupplierCode").Text.Trim()!="")
            {
                    SupplierCode = FindControl("SupplierCode").Text.Trim();
            }
            // The material comes from the given row and the supplier from the header, so one
            // supplier applies to every line.
            if(_GridInput[iRow,"MaterialCode"] != null && _GridInput[iRow,"MaterialCode"].ToString().Trim()!="")
            {
                MaterialCode = _GridInput[iRow,"MaterialCode"].ToString().Trim();
            }
            if(GetSuppMaterial(SupplierCode,MaterialCode,out SupMaterialCode,out SupMaterialName))
            {
                _GridInput[iRow,"SupMaterialCode"] = SupMaterialCode;
                _GridInput[iRow,"SupMaterialName"] = SupMaterialName;
            }
            else
            {
                // With no match, both cells are set to empty strings rather than null.
                // AfterRowColChange treats an empty string the same as null.
                _GridInput[iRow,"SupMaterialCode"] = "";
                _GridInput[iRow,"SupMaterialName"] = "";
            }
        }

        /// <summary>
        /// 供应商物料
        /// </summary>
        private bool GetSuppMaterial(string sSupplierCode,string sMaterialCode
            ,out string sSupMaterialCode,out string sSupMaterialName)
        {
            // The out parameters are assigned first, so they hold empty strings on every false
            // return.
            sSupMaterialCode = "";
            sSupMaterialName = "";
            bool bReturn = false;
            
            DataSet dsQueryReturn=null;
            // Without both a supplier and a material there is nothing to look up, so no server
            // call is made and false is returned.
            if(sSupplierCode!="" && sMaterialCode!="")
            {
                // The condition is a one-row table with the supplier and material codes as its two
                // columns.
                DataTable DTCondition = new DataTable("QuoteSuppMaterialCondition");
                DTCondition.Columns.Add("SupplierCode");
                DTCondition.Columns.Add("MaterialCode");
                DTCondition.Rows.Add(new object[]{sSupplierCode,sMaterialCode});
                // Success also needs a QuoteSuppMaterial table with at least one row in the reply.
                // Otherwise the outputs stay empty and false is returned.
                if(this.PublicServerOperation("Cg_Order_GetSuppMaterial"
                    ,DTCondition,out dsQueryReturn)
                    && dsQueryReturn.Tables["QuoteSuppMaterial"] != null
                    && dsQueryReturn.Tables["QuoteSuppMaterial"].Rows.Count>0)
                {
                    // Only the first matching row is used.
                    sSupMaterialCode = dsQueryReturn.Tables["QuoteSuppMaterial"].Rows[0]["SupMaterialCode"].ToString().Trim();
                    sSupMaterialName = dsQueryReturn.Tables["QuoteSuppMaterial"].Rows[0]["SupMaterialName"].ToString().Trim();
                    bReturn = true;
                }
                // The reply and the condition table are disposed whether or not a match was found.
                if(dsQueryReturn!=null)
                    dsQueryReturn.Dispose();
                if(DTCondition!=null)
                    DTCondition.Dispose();

            }
            return bReturn;
        }
        #endregion

        #region UptateInputControlStateData 修改控制录入状态
        /// <summary>
        /// 修改控制录入状态
        /// </summary>
        private void UptateInputControlStateData()
        {
            // A bill created from a plan keeps the plan's materials. Inserting lines and editing
            // the material and supplier material columns are turned off.
            if(((ZENLEREX.Win.UserControl.MyInputText)FindControl("PlanCode")).Text!="" && ((ZENLEREX.Win.UserControl.MyInputText)FindControl("PlanCode")).Text!="null")
            {
                ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)FindControl(GridInputName);
                // The fixed input row is shown for a plan-based bill and hidden otherwise.
                _GridInput.ShowFixedRowInput=true;
                _GridInput.ShowInsert=false;
                (_GridInput.Cols["MaterialCode"]).AllowEditing=false;
                (_GridInput.Cols["SupMaterialName"]).AllowEditing=false;
                (_GridInput.Cols["SupMaterialCode"]).AllowEditing=false;
            }
            else
            {
                ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)FindControl(GridInputName);
                _GridInput.ShowFixedRowInput=false;
                // On a bill not taken from a plan, the material column is always editable.
                _GridInput.ShowInsert=true;
                (_GridInput.Cols["MaterialCode"]).AllowEditing=true;
                // Supplier material columns are editable only when a supplier is present and
                // passed validation, which is shown by an empty ValidityValue.
                if(((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierCode")).Text=="null" ||
                    ((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierCode")).Text=="" || 
                    ((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierCode")).ValidityValue!=string.Empty)
                {
                    (_GridInput.Cols["SupMaterialName"]).AllowEditing=false;
                    (_GridInput.Cols["SupMaterialCode"]).AllowEditing=false;
                }
                else
                {
                    (_GridInput.Cols["SupMaterialName"]).AllowEditing=true;
                    (_GridInput.Cols["SupMaterialCode"]).AllowEditing=true;
                }
            }
            // Runs last, so the AccRate lock follows the state the caller has just set, for
            // example read-only again after returning to browsing.
            ControlAccRate();
        }
        #endregion

        #region HeadRowButtonOperation 首页
        /// <summary>
        /// 首页
        /// </summary>
        private void HeadRowButtonOperation()
        {
            // HeadPage reports whether there is a first bill to go to. The form reloads only when
            // it returns true.
            if(this.HeadPage())
            {
                BrowseOperation();
            }
        }
        #endregion

        #region EndRowButtonOperation 末页
        /// <summary>
        /// 末页
        /// </summary>
        private void EndRowButtonOperation()
        {
            // As with the first bill, nothing is reloaded when EndPage returns false.
            if(this.EndPage())
            {
                BrowseOperation();
            }
        }
        #endregion

        #region TopRowButtonOperation 上页
        /// <summary>
        /// 上页
        /// </summary>
        private void TopRowButtonOperation()
        {
            // If there is no previous bill, the form goes to the first one instead. Next and last
            // work the same way.
            if(this.TopPage())
            {
                BrowseOperation();
            }
            else
            {
                if(this.HeadPage())
                {
                    BrowseOperation();
                }
            }
        }
        #endregion

        #region DownRowButtonOperation 下页
        /// <summary>
        /// 下页
        /// </summary>
        private void DownRowButtonOperation()
        {
            if(this.DownPage())
            {
                BrowseOperation();
            }
            else
            {
                if(this.EndPage())
                {
                    BrowseOperation();
                }
            }
        }
        #endregion

        #region GetBillIdCodeOperation 获取单据流水号
        /// <summary>
        /// 获取单据流水号
        /// </summary>
        private void GetBillIdCodeOperation()
        {
            // The bill number depends on the selected company, so the CompanyID combo box must
            // have a selection.
            InputComboBox _InputComboBox=(InputComboBox)FindControl("CompanyID");
            // With no company selected, the number fields keep their current text.
            if(_InputComboBox.SelectedValue==null)
                return;
            string ID=null,Code=null;
            // The request passes the company, BillIdNumberCode, the BillDate text, an empty string
            // and false. ID and Code are written only when the call returns true.
            if(this.GetBillIdCode(_InputComboBox.SelectedValue.ToString(),BillIdNumberCode,FindControl(this.GetKyYearPeriodDateObjectCode).Text,"",false,out ID,out Code))
            {
                // BillCodeObjectCode and BillIDObjectCode name the OrderCode and OrderMainID
                // controls, as set in InitializeComponent.
                FindControl(this.BillCodeObjectCode).Text=Code;
                FindControl(this.BillIDObjectCode).Text=ID;
            }
        }
        #endregion

        #region OrderPrice 订单分析
        /// <summary>
        /// Opens the price analysis window for the current line's material, package and grade with
        /// the header supplier. BillCode is always "01" here.
        /// </summary>
        private void OrderPrice()
        {
            // All codes default to empty, so the price window opens even with no supplier and no
            // lines.
            string MaterialCode="";
            string BillCode="01";
            string SupplierCode="";
            string PackageCode="";
            string GradeCode="";

            // The literal text "null" in the supplier control counts as no supplier.
            if(this.FindControl("SupplierCode").Text=="null" || this.FindControl("SupplierCode").Text.Trim()=="")
                SupplierCode="";
            else
                SupplierCode=this.FindControl("SupplierCode").Text.Trim();

            ZENLEREX.Win.UserControl.GridInput _GridInput
                = (ZENLEREX.Win.UserControl.GridInput)FindControl(this.GridInputName);
            // With no data rows, the material, package and grade codes stay empty.
            if(_GridInput.AvailabilityDataRows!=0)
            {
                // All line values come from the grid's current row (_GridInput.Row).
                if(_GridInput[_GridInput.Row,"MaterialCode"]!=null&&_GridInput[_GridInput.Row,"MaterialCode"].ToString().Trim()!="")
                    MaterialCode=_GridInput[_GridInput.Row,"MaterialCode"].ToString().Trim();
                // PackageCode and GradeCode are read only when the grid has those columns.
                // MaterialCode is read without that test.
                if(_GridInput.Cols["PackageCode"]!=null&&_GridInput[_GridInput.Row,"PackageCode"]!=null&&_GridInput[_GridInput.Row,"PackageCode"].ToString().Trim()!="")
                    PackageCode=_GridInput[_GridInput.Row,"PackageCode"].ToString().Trim();
                if(_GridInput.Cols["GradeCode"]!=null&&_GridInput[_GridInput.Row,"GradeCode"]!=null&&_GridInput[_GridInput.Row,"GradeCode"].ToString().Trim()!="")
                    GradeCode=_GridInput[_GridInput.Row,"GradeCode"].ToString().Trim();
            }

            // The five columns form the condition layout that the price list window receives in
            // its QueryCondition data set.
            DataTable QueryConditionDataTable = new DataTable("QueryCondition");
            QueryConditionDataTable.Columns.Add("Name");
            QueryConditionDataTable.Columns.Add("Value");
            QueryConditionDataTable.Columns.Add("FieldName");
            QueryConditionDataTable.Columns.Add("DataType");
            QueryConditionDataTable.Columns.Add("QueryConnectionType");
            DataRow row_ = QueryConditionDataTable.NewRow();
            row_["Name"]="MaterialCode";
            row_["Value"]=MaterialCode;
            row_["FieldName"]="MaterialCode";
            // All three condition rows carry the same DataType and QueryConnectionType values.
            row_["DataType"]="0";
            row_["QueryConnectionType"]="3";
            QueryConditionDataTable.Rows.Add(row_);
            row_ = QueryConditionDataTable.NewRow();
            row_["Name"]="SupplierCode";
            row_["Value"]=SupplierCode;
            row_["FieldName"]="SupplierCode";
            row_["DataType"]="0";
            row_["QueryConnectionType"]="3";
            QueryConditionDataTable.Rows.Add(row_);
            row_ = QueryConditionDataTable.NewRow();
            row_["Name"]="BillCode";
            row_["Value"]=BillCode;
            row_["FieldName"]="BillCode";
            row_["DataType"]="0";
            row_["QueryConnectionType"]="3";
            QueryConditionDataTable.Rows.Add(row_);
            // The condition table is wrapped in a new data set, which becomes the window's
            // QueryCondition.
            DataSet ds = new DataSet();
            ds.Tables.Add(QueryConditionDataTable);
            // QueryOtherCondition carries one row per field, and only that field is set in each
            // row.
            DataTable dt_QueryOtherCondition=new DataTable("QueryOtherCondition");
            dt_QueryOtherCondition.Columns.Add("MaterialCode");
            dt_QueryOtherCondition.Columns.Add("SupplierCode");
            dt_QueryOtherCondition.Columns.Add("PackageCode");
            dt_QueryOtherCondition.Columns.Add("GradeCode");
            DataRow dr_QueryOtherCondition=dt_QueryOtherCondition.NewRow();
            dr_QueryOtherCondition["MaterialCode"]=MaterialCode;
            dt_QueryOtherCondition.Rows.Add(dr_QueryOtherCondition);
            dr_QueryOtherCondition=dt_QueryOtherCondition.NewRow();
            dr_QueryOtherCondition["SupplierCode"]=SupplierCode;
            dt_QueryOtherCondition.Rows.Add(dr_QueryOtherCondition);
            dr_QueryOtherCondition=dt_QueryOtherCondition.NewRow();
            dr_QueryOtherCondition["GradeCode"]=GradeCode;
            dt_QueryOtherCondition.Rows.Add(dr_QueryOtherCondition);
            dr_QueryOtherCondition=dt_QueryOtherCondition.NewRow();
            dr_QueryOtherCondition["PackageCode"]=PackageCode;
            dt_QueryOtherCondition.Rows.Add(dr_QueryOtherCondition);
            // Opened with Show, not ShowDialog, so the user can keep working on the bill while it
            // is open.
            Cg_OrderPriceList OrderPriceFrm = new Cg_OrderPriceList();
            OrderPriceFrm.QueryCondition=ds;
            // Package and grade are passed only in this second table, not in the main condition.
            OrderPriceFrm.QueryOtherCondition = dt_QueryOtherCondition.Copy();
            OrderPriceFrm.Show();
        }
        #endregion

        #region FrmBill控件事件
        /// <summary>
        /// Entering the add state assigns a new bill number and reruns the foreign-currency lookup
        /// so default currency fields are filled.
        /// </summary>
        private void Cg_OrderBill_OperationStateChange(object sender, System.EventArgs e)
        {
            // ToolState runs for every state change. ToolStateData follows only for browsing,
            // because it reads the loaded bill's Checker and ClosedownFlag.
            ToolState();
            if(this.OperationState==0)
            {
                // A new bill number is requested every time the form enters the add state.
                this.GetBillIdCodeOperation();
                ExecuteJuageOjbectSql();
            }
            if(this.OperationState==2)
            {
                ToolStateData();
            }
        }

        #region 栏位buttonTool按键事件
        /// <summary>
        /// Buttons with no Tag are ignored. Every tagged button passes SecurityOperation first.
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if(e.Button.Tag == null)
                return;

            // SecurityOperation allows any Tag it does not list, such as SaveButton, QuitButton
            // and the navigation buttons.
            if(!this.SecurityOperation(sender,e.Button.Tag.ToString()))
                return;

            switch(e.Button.Tag.ToString()) 
            {
                case "AddButton":
                    // The add state is set before the column locks, so ControlAccRate inside
                    // UptateInputControlStateData sees a non-browsing state and unlocks AccRate
                    // unless StandardFlag is 1.
                    this.OperationState = 0;
                    UptateInputControlStateData();
                    break;
                case "UpdateButton":
                    this.UpdateButtonOperation();
                    break;
                case "QuitButton":
                    this.QuitButtonOperation();
                    // Runs after the reload, so the fields that the ForeignCurrCode lookup fills
                    // are taken from the bill now shown.
                    ExecuteJuageOjbectSql();
                    break;
                case "SaveButton":
                    this.SaveButtonOperation();
                    break;
                case "DelButton":
                    this.DelButtonOperation();
                    break;
                case "CheckButton":
                    this.CheckButtonOperation();
                    break;
                case "AbandonCheckButton":
                    this.AbandonCheckButtonOperation();
                    break;
                case "HeadRowButton":
                    this.HeadRowButtonOperation();
                    break;
                case "EndRowButton":
                    this.EndRowButtonOperation();
                    break;
                case "TopRowButton":
                    this.TopRowButtonOperation();
                    break;
                case "DownRowButton":
                    this.DownRowButtonOperation();
                    break;
                case "SysHelpButton":
                    // Help is opened by sending the F1 key to the active window, not by calling a
                    // help method.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "TPiButton":
                    TPiButtonOperation();
                    break;
                case "BGengButton":
                    this.BGengButtonOperation();
                    break;
                case "CloseButton":
                    this.CloseButtonOperation();
                    break;
                case "OpenButton":
                    this.OpenButtonOperation();
                    break;
                case "QuoteButton":
                    this.QuoteButtonOperation();
                    break;
                case "PriceButton":
                    this.OrderPrice();
                    break;
                case "PlanSumButton":
                    PlanSumEdit();
                    break;
            }	
        }
        #endregion
        #region 需求修改
        /// <summary>
        /// Opens the requirement editor for the current line's PlanSumMainID. A missing ID is sent
        /// as "0".
        /// </summary>
        private void PlanSumEdit()
        {
            string sPlanSumMainID = "";
            ZENLEREX.Win.UserControl.GridInput _GridInput 
                = (ZENLEREX.Win.UserControl.GridInput)this.FindControl(GridInputName);
            // Read from the grid's current row. A null cell becomes "0".
            if(_GridInput[_GridInput.Row,"PlanSumMainID"]!=null)
                sPlanSumMainID = _GridInput[_GridInput.Row,"PlanSumMainID"].ToString();
            else
                sPlanSumMainID="0";
            // An ID ending in "0" is divided by 10 and rounded up. Example: "120" becomes "12",
            // and "0" stays "0". double.Parse throws on a non-numeric cell.
            if(sPlanSumMainID.EndsWith("0"))
                sPlanSumMainID = Math.Ceiling(double.Parse(sPlanSumMainID)/10).ToString();
            // The editor opens modally, and nothing on this form is refreshed after it closes.
            Cg_PlanSumEdit _Cg_PlanSumEdit = new Cg_PlanSumEdit();
            _Cg_PlanSumEdit.sPlanSumMainID = sPlanSumMainID;
            _Cg_PlanSumEdit.ShowDialog();
        }
        #endregion

        #region FrmBill控件Load
        /// <summary>
        /// Copy is cleared after the first load so that later reloads refresh the toolbar normally.
        /// </summary>
        private void Cg_OrderBill_Load(object sender, System.EventArgs e)
        {
            // The rate lock and the toolbar are set before any bill is loaded.
            ControlAccRate();
            ToolState();
            // A copied bill is loaded even when the form opens in a state other than browsing.
            if(this.OperationState==2||Copy) 
            {
                this.BrowseOperation();
                this.Copy=false;
            }

            // The price control settings are read only once, when the form loads.
            sOrderMetaUpLPrice = ZENLEREX.Win.Common.StaticVariable.GetAccInformation("Cg_OrderMetaUpLPrice");
            sOrderCheckLprice = ZENLEREX.Win.Common.StaticVariable.GetAccInformation("Cg_OrderCheckLprice");
            sOrderLPriceSequence = ZENLEREX.Win.Common.StaticVariable.GetAccInformation("Cg_OrderLPriceSequence");
        }
        #endregion

        /// <summary>
        /// Runs the validity check that belongs to the foreign-currency control on the server, then
        /// writes the returned fields into the controls that the result names.
        /// </summary>
        private void ExecuteJuageOjbectSql() 
        {
            #region 执行判断
            // The cast assumes ForeignCurrCode is a MyInputText.
            MyInputText controlSender=(MyInputText)this.FindControl("ForeignCurrCode");
            // ValidityCheckCode names the server-side check. An empty code or an empty currency
            // value skips the whole lookup and writes nothing.
            string OperationSqlCode=controlSender.ValidityCheckCode;
            string SenderCodeValue=controlSender.TextBoxText.Trim();
            if(OperationSqlCode.Trim()!=""&&SenderCodeValue!="")
            {
                #region 数据准备
                // InOperation holds one row telling the service to run the ValidityCheck object
                // with that code.
                DataTable JudgeCodeInOperation=new DataTable("InOperation");
                JudgeCodeInOperation.Columns.Add(new DataColumn("ObjectCode"));
                JudgeCodeInOperation.Columns.Add(new DataColumn("JudgeCode"));
                DataRow row=JudgeCodeInOperation.NewRow();
                row["ObjectCode"]="ValidityCheck";
                row["JudgeCode"]=OperationSqlCode;
                JudgeCodeInOperation.Rows.Add(row);

                // Starts as an empty ConsultQueryParameter and is replaced by a copy of the
                // control's own parameter table when the control has one.
                DataTable JudgeConditionTable=new ZENLEREX.Win.Common.ConsultQueryParameter();
                if(controlSender.ValidityCheckParameter!=null)
                {
                    JudgeConditionTable=((DataTable)controlSender.ValidityCheckParameter).Copy();
                }
                // The currency code is always added as the Code parameter, after any rows copied
                // from the control's parameter table.
                DataRow row1 = JudgeConditionTable.NewRow();
                row1["Name"] = "Code";
                row1["Value"] = SenderCodeValue.Trim();
                JudgeConditionTable.Rows.Add(row1);
                #region 参数确定
                ZENLEREX.Win.Common.DecomposeObjectName _DecomposeObjectName = 
                    new ZENLEREX.Win.Common.DecomposeObjectName();
                // Each control named in ValidityCheckSql is added as a parameter, with its current
                // value. Only MyInputText and InputComboBox supply a value; any other control
                // sends an empty string.
                Hashtable hs = 
                    _DecomposeObjectName.Execute(controlSender.ValidityCheckSql);
                if(hs.Count>0)
                {
                    for(int i=0;i<hs.Count;i++)
                    {
                        // The table is read by integer keys 0 to Count - 1, so Execute must return
                        // it keyed that way. A missing key gives null, and ToString then throws.
                        string ControlObjectName=hs[i].ToString().Trim();
                        Control uc = ZENLEREX.Win.Common.CommonFunction.FindControl(
                            this,ControlObjectName);
                        string ControlObjectValue = "";
                        // The types are compared exactly, so a subclass of either control type is
                        // sent with an empty value.
                        if(uc.GetType()==new ZENLEREX.Win.UserControl.MyInputText().GetType())
                            ControlObjectValue=uc.Text;
                        if(uc.GetType()==new ZENLEREX.Win.UserControl.InputComboBox().GetType())
                            ControlObjectValue=((ZENLEREX.Win.UserControl.InputComboBox)uc).Value;
                        DataRow row_=JudgeConditionTable.NewRow();
                        row_["Name"]=ControlObjectName;
                        row_["Value"]=ControlObjectValue;
                        JudgeConditionTable.Rows.Add(row_);
                    }
                }
                #endregion
                // The request data set holds the operation table first and the parameter table
                // second.
                DataSet dsJudgeSql=new DataSet();
                dsJudgeSql.Tables.Add(JudgeCodeInOperation);
                dsJudgeSql.Tables.Add(JudgeConditionTable);
                #endregion
                #region 执行查询和进行数据校验
                DataSet dsReturn = null;
                // The call goes straight to the shared web service instead of through a bill
                // operation helper. On failure nothing is written to the controls.
                if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(dsJudgeSql,ref dsReturn))
                {
                    // Only the first returned data row is used. A DataField of "null" clears the
                    // target control.
                    DataView dv=dsReturn.Tables["JudgeData"].DefaultView;
                    // Each row of System_JudgeReturnObject names a target control (ObjectName) and
                    // the column of JudgeData (DataField) to copy into it.
                    DataView ucdv=dsReturn.Tables["System_JudgeReturnObject"].DefaultView;
                    for(int i=0;i<ucdv.Count;i++) 
                    {
                        string ControlObjectName=ucdv[i]["ObjectName"].ToString().Trim();
                        string DataFieldName=ucdv[i]["DataField"].ToString().Trim();
                        Control uc=ZENLEREX.Win.Common.CommonFunction.FindControl(this,ControlObjectName);
                        // MyInputText targets are written through TextBoxText, and any other
                        // control through Text.
                        if(uc.GetType()==new ZENLEREX.Win.UserControl.MyInputText().GetType())
                        {
                            ZENLEREX.Win.UserControl.MyInputText _uc=(ZENLEREX.Win.UserControl.MyInputText)uc;
                            if(DataFieldName=="null") 
                                _uc.TextBoxText="";
                            else
                                _uc.TextBoxText=dv[0][DataFieldName].ToString().Trim();
                        }
                        else 
                        {
                            if(DataFieldName=="null") 
                                uc.Text="";
                            else
                                uc.Text=dv[0][DataFieldName].ToString().Trim();
                        }
                    }
                }
                dsJudgeSql.Dispose();
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Maps F5, F3, F6 and Ctrl with Home, End, PageUp or PageDown to the same operations as
        /// the toolbar. Each key acts only while the matching button is enabled.
        /// </summary>
        private void Cg_OrderBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch(e.KeyCode) 
            {
                // F5 sets the add state and reruns the rate lock. Like the toolbar button, it
                // calls UptateInputControlStateData.
                case Keys.F5:
                    // Testing Enabled keeps the shortcut in step with the toolbar state set by
                    // ToolState and ToolStateData.
                    if(AddButton.Enabled) 
                    {
                        if(!this.SecurityOperation(sender,AddButton.Tag.ToString()))
                            return;
                        OperationState=0;
                        UptateInputControlStateData();
                        ControlAccRate();
						
                    }
                    break;
                case Keys.F3:
                    if(UpdateButton.Enabled) 
                    {
                        if(!this.SecurityOperation(sender,UpdateButton.Tag.ToString()))
                            return;
                        UpdateButtonOperation();
                    }
                    break;
                // Save needs no SecurityOperation call here, because SecurityOperation returns
                // true for the SaveButton tag.
                case Keys.F6:
                    if(SaveButton.Enabled)
                        SaveButtonOperation();
                    break;
                case Keys.PageDown:
                    // The modifier state is read when the key event arrives, so PageDown without
                    // Ctrl does nothing.
                    if((System.Windows.Forms.Control.ModifierKeys & Keys.Control)==Keys.Control && DownRowButton.Enabled)
                    {
                        this.DownRowButtonOperation();
                    }
                    break;
                case Keys.PageUp:
                    if((System.Windows.Forms.Control.ModifierKeys & Keys.Control)==Keys.Control && TopRowButton.Enabled)
                    {
                        this.TopRowButtonOperation();
                    }
                    break;
                case Keys.Home:
                    if((System.Windows.Forms.Control.ModifierKeys & Keys.Control)==Keys.Control && HeadRowButton.Enabled)
                    {
                        this.HeadRowButtonOperation();
                    }
                    break;
                case Keys.End:
                    if((System.Windows.Forms.Control.ModifierKeys & Keys.Control)==Keys.Control && EndRowButton.Enabled)
                    {
                        this.EndRowButtonOperation();
                    }
                    break;
            }		
        }

        /// <summary>
        /// Keeps one line's quantities, prices, tax and currency amounts consistent after the user
        /// edits one of them. The edited column decides which values are inputs and which are
        /// derived.
        /// </summary>
        private void Cg_OrderBill_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // The sender is the grid that raised the edit, cast to GridInput.
            ZENLEREX.Win.UserControl.GridInput _GridInput = 
                (ZENLEREX.Win.UserControl.GridInput)sender;

            decimal TaxRate = 0;		//税率
            decimal Quantity = 0;		//数量
            decimal AssiQuantity = 0;	//辅助数量
            decimal ConverRate = 0;		//转率
            decimal UnitPrice = 0;		//无税单价
            decimal DealUnitPrice = 0;	//处理后无税的金额
            decimal DealUnitMoney = 0;	//处理后含税的总金额
            decimal TaxPriceYb = 0;		//原币含税单价
            decimal TaxMoney = 0;		//税额
            decimal AccRate = 0;
            // IsFloat is read only in the auxiliary-quantity branch.
            bool bIsFloat = false;

            // ConverRate is read before the branches, so each branch that does not reread it uses
            // the rate stored in the row when the edit began.
            if(_GridInput[e.Row,"ConverRate"] != null)
            {
                ConverRate = decimal.Parse(_GridInput[e.Row,"ConverRate"].ToString());
            }
            // Both "null" and empty text leave AccRate at 0, which sets off the clearing rule
            // below for quantity and amount edits.
            if(FindControl("AccRate").Text.Trim()!="null" && FindControl("AccRate").Text.Trim()!="")
            {
                AccRate=decimal.Parse(FindControl("AccRate").Text.Trim());
            }
            // The tax rate is used as a fraction: totals are divided by 1 + TaxRate and net
            // amounts are multiplied by TaxRate.
            if(_GridInput[e.Row,"TaxRate"] != null)
            {
                    TaxRate = decimal.Parse(_GridInput[e.Row,"TaxRate"].ToString());
            }
            // A tax rate of 0 is shown as an empty cell. It still counts as 0 in the calculations
            // below.
            if(TaxRate == 0)    //没有税率时
                _GridInput[e.Row,"TaxRate"]= null;

            // The clearing applies only to these seven columns. Edits to other columns go on even
            // when there is no rate.
            if(e.ColumnName == "Quantity" || e.ColumnName == "AssiQuantity" 
                || e.ColumnName == "PriceYb" || e.ColumnName == "TaxPriceYb" 
                || e.ColumnName == "MoneyTotalYb" || e.ColumnName == "MoneyYb" 
                || e.ColumnName == "TaxRate") 
            {
                // With no exchange rate (AccRate 0), the base-currency amounts cannot be derived.
                // Editing any amount or quantity column then clears the whole line's quantities
                // and amounts.
                if(AccRate == 0)
                {
                    _GridInput[e.Row,"Quantity"] = null;
                    _GridInput[e.Row,"AssiQuantity"] = null;
                    _GridInput[e.Row,"PriceYb"] = null;
                    _GridInput[e.Row,"TaxPriceYb"] = null;
                    _GridInput[e.Row,"MoneyYb"] = null;
                    _GridInput[e.Row,"TaxMoneyYb"] = null;
                    _GridInput[e.Row,"MoneyTotalYb"] = null;
                    _GridInput[e.Row,"MoneyBb"] = null;
                    _GridInput[e.Row,"TaxMoneyBb"] = null;
                    _GridInput[e.Row,"MoneyTotalBb"] = null;
                    return;
                }
            }

                #region Quantity
                // Editing the quantity keeps TaxPriceYb fixed and recomputes every amount from it,
                // with the same formulas as ComputeMoneyCols.
                if(e.ColumnName == "Quantity") 
                {
                    if(_GridInput[e.Row,"Quantity"] != null)
                    {
                        Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(
                                    decimal.Parse(_GridInput[e.Row,"Quantity"].ToString()));
                        // The auxiliary quantity is the quantity divided by the conversion rate.
                        // Example: Quantity 120 and ConverRate 12 give AssiQuantity 10.
                        if(ConverRate != 0)
                            AssiQuantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(Quantity / ConverRate);
                    }
                    // A missing price counts as 0, which makes all amounts 0 and clears their
                    // cells.
                    if(_GridInput[e.Row,"TaxPriceYb"] != null)
                    {
                        TaxPriceYb = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(
                                    decimal.Parse(_GridInput[e.Row,"TaxPriceYb"].ToString()));
                    }
                    DealUnitMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxPriceYb * Quantity);
                    if(TaxRate!=-1)
                        DealUnitPrice = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney/(1 + TaxRate));
                    TaxMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney - DealUnitPrice);
                    if(Quantity != 0)
                        UnitPrice = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice/Quantity);
                    
                    // A zero quantity is shown as an empty cell, like the zero amounts.
                    if(Quantity == 0)
                        _GridInput[e.Row,"Quantity"] = null;
                    // A line without an auxiliary unit never keeps an auxiliary quantity.
                    if(_GridInput[e.Row,"AssiUnitname"]==null||_GridInput[e.Row,"AssiUnitname"].ToString().Trim()=="")
                        _GridInput[e.Row,"AssiQuantity"]=null;
                    else
                        _GridInput[e.Row,"AssiQuantity"] = AssiQuantity;
                    #region 金额
                    if(DealUnitPrice != 0)
                    {
                        _GridInput[e.Row,"MoneyYb"] = DealUnitPrice;
                        _GridInput[e.Row,"MoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyYb"] = null;
                        _GridInput[e.Row,"MoneyBb"] = null;
                    }
                    if(TaxMoney!=0)
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = TaxMoney;
                        _GridInput[e.Row,"TaxMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = null;
                        _GridInput[e.Row,"TaxMoneyBb"] = null;
                    }
                    if(DealUnitMoney != 0)
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = DealUnitMoney;
                        _GridInput[e.Row,"MoneyTotalBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = null;
                        _GridInput[e.Row,"MoneyTotalBb"] = null;
                    }
                    #endregion
                    if(UnitPrice !=  0)
                    {
                        _GridInput[e.Row,"PriceYb"] = UnitPrice;
                    }
                    else
                        _GridInput[e.Row,"PriceYb"] = null;
                }
                    #endregion

                    #region AssiQuantity
                else if(e.ColumnName == "AssiQuantity") 
                {
                    // IsFloat marks a line whose conversion rate may change. When it is set, an
                    // auxiliary quantity edit can keep the existing quantity and recompute the
                    // rate instead.
                    if(_GridInput[e.Row, "IsFloat"] != null)
                        bIsFloat=bool.Parse(_GridInput[e.Row, "IsFloat"].ToString());

                    // The auxiliary quantity is taken as entered, without NumberDeci rounding.
                    if(_GridInput[e.Row,"AssiQuantity"] != null)
                        AssiQuantity = decimal.Parse(_GridInput[e.Row,"AssiQuantity"].ToString());
                    // For a line with a fixed rate, a zero rate or a zero auxiliary quantity
                    // leaves no quantity to derive, so the line's amounts are cleared.
                    if(ConverRate == 0 || AssiQuantity == 0) 
                    {
                        // A floating-rate line skips this clearing and goes on, even with a zero
                        // rate or a zero auxiliary quantity.
                        if(!bIsFloat)
                        {
                            _GridInput[e.Row,"Quantity"] = null;
                            _GridInput[e.Row,"AssiQuantity"] = null;
                            _GridInput[e.Row,"MoneyYb"] = null;
                            _GridInput[e.Row,"TaxMoneyYb"] = null;
                            _GridInput[e.Row,"MoneyTotalYb"] = null;
                            _GridInput[e.Row,"MoneyBb"] = null;
                            _GridInput[e.Row,"TaxMoneyBb"] = null;
                            _GridInput[e.Row,"MoneyTotalBb"] = null;
                            return;
                        }
                    }
                    if(bIsFloat)
                    {
                            
                        if(_GridInput[e.Row,"Quantity"] != null)
                            Quantity = decimal.Parse(_GridInput[e.Row,"Quantity"].ToString());
                        // Floating rate: with no quantity yet, Quantity = AssiQuantity ×
                        // ConverRate. Otherwise the quantity is kept and ConverRate = Quantity /
                        // AssiQuantity, for example 120 / 10 = 12.
                        if(Quantity == 0)
                        {
                            // Example: AssiQuantity 10 at ConverRate 12 gives Quantity 120. With
                            // ConverRate 0 the quantity becomes 0.
                            Quantity=ZENLEREX.Win.Common.CommonFunction.NumberDeci(AssiQuantity * ConverRate);
                            _GridInput[e.Row,"Quantity"]=Quantity;
                        }
                        else
                        {
                            // A zero auxiliary quantity leaves the stored rate unchanged, which
                            // avoids a division by zero.
                            if(AssiQuantity!=0)
                                _GridInput[e.Row,"ConverRate"]=ZENLEREX.Win.Common.CommonFunction.NumberDeci(Quantity/AssiQuantity);
                        }
                    }
                    else
                    {
                        // Fixed rate: the quantity always follows the auxiliary quantity. It is
                        // read back from the cell so the rounded value is used below.
                        _GridInput[e.Row,"Quantity"]=ZENLEREX.Win.Common.CommonFunction.NumberDeci(AssiQuantity * ConverRate);
                        // Example: AssiQuantity 10 at ConverRate 12 writes Quantity 120, which is
                        // then read back for the amounts.
                        Quantity=decimal.Parse(_GridInput[e.Row,"Quantity"].ToString());
                    }

                    // From here the amounts follow the same price-driven formulas as the quantity
                    // branch.
                    if(_GridInput[e.Row,"TaxPriceYb"] != null)
                        TaxPriceYb = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row,"TaxPriceYb"].ToString()));
                    DealUnitMoney =ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxPriceYb * Quantity);
                    if(TaxRate!=-1)
                        DealUnitPrice = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney/(1 + TaxRate));
                    TaxMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney - DealUnitPrice);
                    if(Quantity != 0)
                    {
                        UnitPrice = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice/Quantity);
                    }
                    #region 金额
                    if(DealUnitPrice != 0)
                    {
                        _GridInput[e.Row,"MoneyYb"] = DealUnitPrice;
                        _GridInput[e.Row,"MoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyYb"] = null;
                        _GridInput[e.Row,"MoneyBb"] = null;
                    }
                    if(TaxMoney!=0)
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = TaxMoney;
                        _GridInput[e.Row,"TaxMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = null;
                        _GridInput[e.Row,"TaxMoneyBb"] = null;
                    }
                    if(DealUnitMoney != 0)
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = DealUnitMoney;
                        _GridInput[e.Row,"MoneyTotalBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = null;
                        _GridInput[e.Row,"MoneyTotalBb"] = null;
                    }
                    #endregion
                    if(UnitPrice !=  0)
                    {
                        // PriceYb is rounded once more with UnitPriceDeci before it is stored.
                        _GridInput[e.Row,"PriceYb"] = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(UnitPrice);
                    }
                    else
                        _GridInput[e.Row,"PriceYb"] = null;
                }
                    #endregion

                    #region TaxPriceYb
                else if(e.ColumnName == "TaxPriceYb") 
                {
                    // Editing TaxPriceYb keeps the quantity and recomputes net, tax, total and
                    // PriceYb. Example: 11.3 × 10 gives a total of 113.
                    if(_GridInput[e.Row,"Quantity"] != null)
                        Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[e.Row,"Quantity"].ToString()));
                    if(_GridInput[e.Row,"TaxPriceYb"] != null)
                        TaxPriceYb = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row,"TaxPriceYb"].ToString()));
                    DealUnitMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxPriceYb * Quantity);
                    if(TaxRate!=-1)
                        DealUnitPrice = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney/(1 + TaxRate));
                    TaxMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney - DealUnitPrice);
                    if(Quantity != 0)
                        UnitPrice =ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice / Quantity);
                    #region 金额
                    if(DealUnitPrice != 0)
                    {
                        _GridInput[e.Row,"MoneyYb"] = DealUnitPrice;
                        _GridInput[e.Row,"MoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyYb"] = null;
                        _GridInput[e.Row,"MoneyBb"] = null;
                    }
                    if(TaxMoney!=0)
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = TaxMoney;
                        _GridInput[e.Row,"TaxMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = null;
                        _GridInput[e.Row,"TaxMoneyBb"] = null;
                    }
                    if(DealUnitMoney != 0)
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = DealUnitMoney;
                        _GridInput[e.Row,"MoneyTotalBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = null;
                        _GridInput[e.Row,"MoneyTotalBb"] = null;
                    }
                    #endregion
                    if(UnitPrice !=  0)
                    {
                        _GridInput[e.Row,"PriceYb"] = UnitPrice;
                    }
                    else
                        _GridInput[e.Row,"PriceYb"] = null;
                    // A zero price is cleared from its cell after the amounts are set.
                    if(TaxPriceYb == 0)
                        _GridInput[e.Row,"TaxPriceYb"] = null;
                }
                    #endregion

                    #region MoneyYb
                else if(e.ColumnName == "MoneyYb") 
                {
                    // When the net amount is entered, tax is calculated forward. Example: MoneyYb
                    // 100 at TaxRate 0.13 gives tax 13 and total 113. With Quantity 10, that is
                    // PriceYb 10 and TaxPriceYb 11.3.
                    if(_GridInput[e.Row,"Quantity"] != null)
                        Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[e.Row,"Quantity"].ToString()));
                    // On this branch, DealUnitPrice holds the entered net amount, not a price.
                    if(_GridInput[e.Row,"MoneyYb"] != null)
                        DealUnitPrice = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row,"MoneyYb"].ToString()));
                    // With no quantity, the unit prices cannot be derived and are cleared.
                    if(Quantity != 0) 
                        UnitPrice =ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice/Quantity);
                    // Tax is net times rate, so a missing rate gives no tax and the total equals
                    // the net amount.
                    TaxMoney=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice * TaxRate);
                    DealUnitMoney=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney + DealUnitPrice);
                    if(Quantity!=0)
                        TaxPriceYb=ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitMoney / Quantity);
                    if(DealUnitPrice != 0 ) 
                    {
                        _GridInput[e.Row,"MoneyYb"] = DealUnitPrice;
                        _GridInput[e.Row,"MoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice *AccRate);
                    }
                    else 
                    {
                        _GridInput[e.Row,"MoneyYb"] = null;
                        _GridInput[e.Row,"MoneyBb"] = null;
                    }
                    if(TaxMoney !=0) 
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = TaxMoney;
                        _GridInput[e.Row,"TaxMoneyBb"] = TaxMoney * AccRate;
                    }
                    else 
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = null;
                        _GridInput[e.Row,"TaxMoneyBb"] = null;
                    }
                    if(DealUnitMoney != 0) 
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = DealUnitMoney;
                        _GridInput[e.Row,"MoneyTotalBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney * AccRate);
                    }
                    else 
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = null;
                        _GridInput[e.Row,"MoneyTotalBb"] = null;
                    }
                    if(UnitPrice != 0)
                        _GridInput[e.Row,"PriceYb"] = UnitPrice;
                    else
                        _GridInput[e.Row,"PriceYb"] = null;
                    // TaxPriceYb is derived on this branch, unlike the price-driven branches where
                    // it is an input.
                    if(TaxPriceYb != 0)
                        _GridInput[e.Row,"TaxPriceYb"] = TaxPriceYb;
                    else
                        _GridInput[e.Row,"TaxPriceYb"] = null;
                }
                    #endregion

                    #region MoneyTotalYb
                else if(e.ColumnName == "MoneyTotalYb") 
                {
                    // When the total is entered, it is split backward. Example: 113 at 0.13 gives
                    // net 100 and tax 13. With Quantity 10, that is TaxPriceYb 11.3 and PriceYb
                    // 10.
                    if(_GridInput[e.Row,"Quantity"] != null)
                        Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[e.Row,"Quantity"].ToString()));
                    // On this branch, DealUnitMoney holds the entered total.
                    if(_GridInput[e.Row,"MoneyTotalYb"] != null)
                        DealUnitMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row,"MoneyTotalYb"].ToString()));
                    if(_GridInput[e.Row,"Quantity"] != null)
                        Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[e.Row,"Quantity"].ToString()));
                    // With TaxRate -1, the net amount stays 0 and the whole total counts as tax,
                    // as in ComputeMoneyCols.
                    if(TaxRate!=-1)
                        DealUnitPrice=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney / (1 + TaxRate));
                    TaxMoney=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney - DealUnitPrice);
                    // With no quantity, both unit prices stay 0 and their cells are cleared.
                    if(Quantity!=0)
                        TaxPriceYb=ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitMoney/ Quantity);
                    if(Quantity!=0)
                        UnitPrice=ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice/Quantity);

                    if(DealUnitPrice != 0 ) 
                    {
                        _GridInput[e.Row,"MoneyYb"] = DealUnitPrice;
                        _GridInput[e.Row,"MoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice * AccRate);
                    }
                    else 
                    {
                        _GridInput[e.Row,"MoneyYb"] = null;
                        _GridInput[e.Row,"MoneyBb"] = null;
                    }
                    if(TaxMoney !=0) 
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = TaxMoney;
                        _GridInput[e.Row,"TaxMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney * AccRate);
                    }
                    else 
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] = null;
                        _GridInput[e.Row,"TaxMoneyBb"] = null;
                    }
                    if(DealUnitMoney != 0) 
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = DealUnitMoney;
                        _GridInput[e.Row,"MoneyTotalBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney * AccRate);
                    }
                    else 
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] = null;
                        _GridInput[e.Row,"MoneyTotalBb"] = null;
                    }
                    if(UnitPrice != 0)
                        _GridInput[e.Row,"PriceYb"] = UnitPrice;
                    else
                        _GridInput[e.Row,"PriceYb"] = null;
                    if(TaxPriceYb != 0)
                        _GridInput[e.Row,"TaxPriceYb"] = TaxPriceYb;
                    else
                        _GridInput[e.Row,"TaxPriceYb"] = null;
                }
                    #endregion

                    #region AssiUnitCode 和 AssiUnitname 辅助单位
                else if(e.ColumnName == "AssiUnitCode" || e.ColumnName == "AssiUnitName") 
                {
                    // When the unit name is empty, the auxiliary quantity is cleared first. The
                    // code below can still fill it again when a rate is present.
                    if(_GridInput[e.Row,"AssiUnitname"]==null||_GridInput[e.Row,"AssiUnitname"].ToString().Trim()=="")
                        _GridInput[e.Row,"AssiQuantity"]=null;
                    if(_GridInput[e.Row,"Quantity"] != null)
                        Quantity = decimal.Parse(_GridInput[e.Row,"Quantity"].ToString());
                    // The rate is read from the cell again here rather than taken from the value
                    // read at the start of the handler.
                    if(_GridInput[e.Row,"ConverRate"] != null)
                        ConverRate = decimal.Parse(_GridInput[e.Row,"ConverRate"].ToString());
                    if(ConverRate == 0) 
                        _GridInput[e.Row,"AssiQuantity"] = null;
                    else 
                    {
                        // Example: Quantity 120 at ConverRate 12 gives AssiQuantity 10.
                        AssiQuantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(Quantity / ConverRate);
                        if(AssiQuantity != 0)
                            _GridInput[e.Row,"AssiQuantity"] = AssiQuantity;
                        else
                            _GridInput[e.Row,"AssiQuantity"] = null;
                    }
                    // This is the only branch of the handler that recomputes the grid totals
                    // itself.
                    _GridInput.SumOperation();
                }
                    #endregion

                    #region 税率
                else if(e.ColumnName == "TaxRate") 
                {
                    // A tax rate change keeps the tax-inclusive total fixed and re-splits it into
                    // net amount and tax. TaxPriceYb is left as it is. Example: total 113 at a new
                    // rate of 0.10 gives net 102.73 and tax 10.27, assuming MoneyDeci rounds to
                    // two places.
                    if(_GridInput[e.Row,"Quantity"] != null)
                        Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[e.Row,"Quantity"].ToString()));
                    // The total comes from the cell, so a line without MoneyTotalYb ends up with
                    // all its amount cells and PriceYb cleared.
                    if(_GridInput[e.Row,"MoneyTotalYb"] != null)
                        DealUnitMoney=ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row,"MoneyTotalYb"].ToString()));
                    DealUnitPrice = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney /(1+TaxRate));
                    TaxMoney = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney - DealUnitPrice);
                    if(Quantity!=0)
                        UnitPrice=ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(DealUnitPrice / Quantity);
                    if(TaxMoney!=0)
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] =  TaxMoney;
                        _GridInput[e.Row,"TaxMoneyBb"] =  ZENLEREX.Win.Common.CommonFunction.MoneyDeci(TaxMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"TaxMoneyYb"] =  null;
                        _GridInput[e.Row,"TaxMoneyBb"] =  null;
                    }
                    if(DealUnitMoney!=0)
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] =  DealUnitMoney;
                        _GridInput[e.Row,"MoneyTotalBb"] =  ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitMoney * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyTotalYb"] =  null;
                        _GridInput[e.Row,"MoneyTotalBb"] =  null;
                    }
                    if(DealUnitPrice!=0)
                    {
                        _GridInput[e.Row,"MoneyYb"] =  DealUnitPrice;
                        _GridInput[e.Row,"MoneyBb"] =  ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DealUnitPrice * AccRate);
                    }
                    else
                    {
                        _GridInput[e.Row,"MoneyYb"] =  null;
                        _GridInput[e.Row,"MoneyBb"] =  null;
                    }
                    if(UnitPrice !=  0)
                    {
                        _GridInput[e.Row,"PriceYb"] =  UnitPrice;
                    }
                    else
                        _GridInput[e.Row,"PriceYb"] =  null;
                }
                    #endregion

                    #region 供应商物料
                // The auxiliary quantity is refreshed only when the edited material column passed
                // its validity check, which is shown by an empty ValidityValue for the row key
                // "{row}".
                if(e.ColumnName == "SupMaterialCode" || e.ColumnName == "SupMaterialName" || e.ColumnName == "MaterialCode") 
                {
                    if(_GridInput.Colmns[e.ColumnName].ValidityValue["{"+ e.Row.ToString() + "}"] == string.Empty) 
                    {
                        if(_GridInput[e.Row,"Quantity"] != null)
                            Quantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(decimal.Parse(_GridInput[e.Row,"Quantity"].ToString()));
                        // Uses the ConverRate read at the start of this handler.
                        if(ConverRate == 0) 
                            _GridInput[e.Row,"AssiQuantity"] = null;
                        else 
                        {
                            AssiQuantity = ZENLEREX.Win.Common.CommonFunction.NumberDeci(Quantity / ConverRate);
                            if(AssiQuantity != 0)
                                _GridInput[e.Row,"AssiQuantity"] = AssiQuantity;
                            else
                                _GridInput[e.Row,"AssiQuantity"] = null;
                        }
                    }
                }
                #endregion
        }

        /// <summary>
        /// During a change session, lines that already have an OrderSubID keep their material,
        /// package, grade, unit, tax rate and IsPonderation. Only new lines can edit these columns.
        /// </summary>
        private void Cg_OrderBill_InputGridAfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            ZENLEREX.Win.UserControl.GridInput _GridInput = 
                (ZENLEREX.Win.UserControl.GridInput)sender;
            // Row 0 and column 0 are ignored. BGengButtonOperation moves the cursor to column 0,
            // so that move changes no locks by itself.
            if(_GridInput.Row <= 0 || _GridInput.Col <= 0)
                return;
            // OrderSubID marks a line that was saved before the session. Lines added during the
            // session have none.
            if(bBGengFlag && _GridInput[_GridInput.Row,"OrderSubID"]!=null)
            {
                _GridInput.Cols["MaterialCode"].AllowEditing=false;
                _GridInput.Cols["PackageName"].AllowEditing=false;
                _GridInput.Cols["GradeName"].AllowEditing=false;
                _GridInput.Cols["AssiUnitName"].AllowEditing=false;
                // TaxRate is locked with the others, so an existing line's tax rate cannot be
                // edited during the session.
                _GridInput.Cols["TaxRate"].AllowEditing=false;
                _GridInput.Cols["IsPonderation"].AllowEditing=false;
            }
            else
            {
                // Outside a change session, or on a new line, the six columns are unlocked each
                // time the cell changes, which lifts locks set on a saved line.
                _GridInput.Cols["MaterialCode"].AllowEditing=true;
                _GridInput.Cols["PackageName"].AllowEditing=true;
                _GridInput.Cols["GradeName"].AllowEditing=true;
                _GridInput.Cols["AssiUnitName"].AllowEditing=true;
                _GridInput.Cols["TaxRate"].AllowEditing=true;
                _GridInput.Cols["IsPonderation"].AllowEditing=true;
                #region 进入某些控件时的特殊处理
                
                // The columns below can be edited only when the line supports them: an auxiliary
                // unit for AssiQuantity, and IsPackageManage or IsGradeManage for package and
                // grade.
                string sCol = _GridInput.Cols[_GridInput.Col].Name.Trim();
                // Column names are compared after Trim. The checks apply only to the column the
                // cursor has just entered.
                if(sCol == "AssiQuantity")
                {
                    if(_GridInput[_GridInput.Row,"AssiUnitname"] != null && _GridInput[_GridInput.Row,"AssiUnitname"].ToString().Trim() != "")
                        _GridInput.Cols[sCol].AllowEditing = true;
                    else
                        _GridInput.Cols[sCol].AllowEditing = false;
                }
                else if(sCol == "PackageCode" || sCol == "PackageName")
                {
                    if(_GridInput[_GridInput.Row,"IsPackageManage"] != null && _GridInput[_GridInput.Row,"IsPackageManage"].ToString().Trim()!= "")
                    {
                        // bool.Parse accepts only "true" or "false", ignoring case and surrounding
                        // spaces. Any other text in IsPackageManage throws.
                        if(bool.Parse(_GridInput[_GridInput.Row,"IsPackageManage"].ToString().Trim()))
                            _GridInput.Cols[sCol].AllowEditing = true;
                        else
                            _GridInput.Cols[sCol].AllowEditing = false;
                    }
                    else
                        _GridInput.Cols[sCol].AllowEditing = false;
                }
                else if(sCol == "GradeCode" || sCol == "GradeName")
                {
                    // Same rule as for packages, driven by IsGradeManage.
                    if(_GridInput[_GridInput.Row,"IsGradeManage"] != null && _GridInput[_GridInput.Row,"IsGradeManage"].ToString().Trim()!= "")
                    {
                        if(bool.Parse(_GridInput[_GridInput.Row,"IsGradeManage"].ToString().Trim()))
                            _GridInput.Cols[sCol].AllowEditing = true;
                        else
                            _GridInput.Cols[sCol].AllowEditing = false;
                    }
                    else
                        _GridInput.Cols[sCol].AllowEditing = false;
                }
                else if(sCol == "SupMaterialCode" || sCol == "SupMaterialName")
                {
                    // Either supplier-material column opens only when the header supplier passed
                    // validation (empty ValidityValue) and is not empty.
                    if(((ZENLEREX.Win.UserControl.MyInputText)FindControl("SupplierCode")).ValidityValue==string.Empty)
                    {
                        if(FindControl("SupplierCode").Text.Trim()!="null" && FindControl("SupplierCode").Text.Trim()!="")
                        {
                            // On a bill with no plan, supplier material is locked when a valid
                            // material is present and its cell is empty. That empty state comes
                            // from RefreshSuppMaterial finding no match.
                            if(FindControl("PlanCode").Text=="null" || FindControl("PlanCode").Text=="")
                            {
                                if(_GridInput[_GridInput.Row,"MaterialCode"]!=null && _GridInput[_GridInput.Row,"MaterialCode"].ToString().Trim()!="" 
                                    && _GridInput.Colmns["MaterialCode"].ValidityValue["{"+ _GridInput.Row.ToString()+ "}"] == string.Empty
                                    && (_GridInput[_GridInput.Row,sCol]==null 
                                    || _GridInput[_GridInput.Row,sCol].ToString().Trim()==""))
                                    _GridInput.Cols[sCol].AllowEditing=false;
                                else
                                    _GridInput.Cols[sCol].AllowEditing=true;
                            }
                            else
                                _GridInput.Cols[sCol].AllowEditing=false;
                        }
                        else
                            _GridInput.Cols[sCol].AllowEditing=false;
                    }
                    else
                        _GridInput.Cols[sCol].AllowEditing=false;
                }
                #endregion
            }
        }

        /// <summary>
        /// A supplier change re-fetches supplier material for every line. A currency or rate change
        /// recomputes the base-currency amounts.
        /// </summary>
        private void Cg_OrderBill_InputTextTextChangedLeave(object sender, System.EventArgs e)
        {
            // The sender is the header control the user has just left after changing it.
            ZENLEREX.Win.UserControl.MyInputText _txtBase=(ZENLEREX.Win.UserControl.MyInputText)sender;
            ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)FindControl(GridInputName);
            if(_txtBase.Name=="SupplierCode")
            {
                // A supplier that failed validation leaves the column locks as they were, but
                // every line is still refreshed below.
                if(_txtBase.ValidityValue==string.Empty)
                {
                    if(_txtBase.Text!="null" && _txtBase.Text.Trim()!="")
                    {
                        // A plan-based bill keeps supplier material locked, as
                        // UptateInputControlStateData does.
                        if(FindControl("PlanCode").Text=="null" || FindControl("PlanCode").Text=="")
                        {
                            _GridInput.Cols["SupMaterialCode"].AllowEditing=true;
                            _GridInput.Cols["SupMaterialName"].AllowEditing=true;
                        }
                        else
                        {
                            _GridInput.Cols["SupMaterialName"].AllowEditing=false;
                            _GridInput.Cols["SupMaterialCode"].AllowEditing=false;
                        }
                    }
                    else
                    {
                        _GridInput.Cols["SupMaterialName"].AllowEditing=false;
                        _GridInput.Cols["SupMaterialCode"].AllowEditing=false;
                    }
                }
                // RefreshSuppMaterial makes one server call for each line that has a material, as
                // long as a supplier is set.
                for(int iRow=_GridInput.Rows.Fixed;iRow<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed;iRow++) 
                {
                    RefreshSuppMaterial(_GridInput,iRow);
                }
            }
            // The currency control is matched by the Name of the control that FindControl returns
            // for ForeignCurrCode.
            if(_txtBase.Name == FindControl("ForeignCurrCode").Name.ToString().Trim())
            {
                // A currency change applies the rate lock again before recomputing the Bb amounts
                // with the current AccRate.
                ControlAccRate();
                AccRateChange();
            }
            if(_txtBase.Name == "AccRate")
            {
                AccRateChange();
            }
        }
        #endregion

        #region 私有方法

        #region JudgeGridRowCol 判断表格行列值
        /// <summary>
        /// 判断表格行列值
        /// </summary>
        /// <param name="_GridInput"></param>
        /// <param name="iRow"></param>
        private bool JudgeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput, int iRow)
        {
            #region 交货日期不可小于订单日期
            // The delivery date is checked only when its column is visible, and only when both
            // dates are filled in.
            if(_GridInput.Cols["DeliveryDate"].Visible)
            {
                // The bill date comes from the BillDate control named by
                // GetKyYearPeriodDateObjectCode.
                string BillDate = FindControl(GetKyYearPeriodDateObjectCode).Text.Trim();
                // Convert.ToDateTime throws if either text is not a date in the current culture.
                if(_GridInput[iRow, "DeliveryDate"] != null 
                    && _GridInput[iRow, "DeliveryDate"].ToString().Trim() != ""
                    && BillDate!=""
                    && System.Convert.ToDateTime(_GridInput[iRow, "DeliveryDate"]) < System.Convert.ToDateTime(BillDate))
                {
                    MessageWindow.Show("\"交货日期\"不可小于\"订单日期\"！",
                        StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    _GridInput.Select(iRow, _GridInput.Cols["DeliveryDate"].Index);
                    // The space key opens the delivery date cell for editing so the user can
                    // correct it at once.
                    System.Windows.Forms.SendKeys.Send(' '.ToString());
                    // Returning false stops the save loop at this row. Later rows are not checked.
                    return false;
                }
            }
            #endregion
            // Only the delivery date is tested, so with its column hidden every row passes.
            return true;
        }
        #endregion


        #region 订单拟定价格控制
        /// <summary>
        /// Checks each line's tax-inclusive price (TaxPriceYb) against the supplier limit price,
        /// the last order price (OrderBillPrice) and the plan price (PlanPrice), in the order set
        /// by sOrderLPriceSequence. Returns false when the bill must not go on.
        /// </summary>
        private bool ValidateOrderSubPrice(ZENLEREX.Win.UserControl.GridInput _GridInput)
        {
            DataSet dsReturn=null;
            // The row index as text, used as the SubID of the request row.
            String iRow="";
            String BillDate=FindControl("BillDate").Text.Trim();
            String MaterialID="";
            String PackageCode="";
            String GradeCode="";
            decimal TaxPriceYb=0;   //订单单价
            decimal PlanPrice=0;    //计划询价单价
            decimal LastPrice=0;    //最近一次订单单价
            decimal LimitPrice=0;   //供应商限价
            
            //检查订单是否有询价单
            String sConfirmCode = FindControl("ConfirmCode").Text.Trim();
            // A bill linked to a quotation approval (ConfirmCode filled) is accepted with no price
            // check and no server call.
            if(sConfirmCode != "")
            {
                return true;
            }

            // SubID holds the grid row index as text. The server echoes it back, so each returned
            // limit price can be written to the same grid row.
            DataTable tempFindDataTable_Predelivery = new DataTable("SubTable");
            tempFindDataTable_Predelivery.Columns.Add("SubID");
            tempFindDataTable_Predelivery.Columns.Add("BillDate");
            tempFindDataTable_Predelivery.Columns.Add("MaterialCode");
            tempFindDataTable_Predelivery.Columns.Add("PackageCode");
            tempFindDataTable_Predelivery.Columns.Add("GradeCode");
            // One request row is built for every data row, with BillDate and that line's material,
            // package and grade codes.
            for(int iCurRow=_GridInput.Rows.Fixed ;iCurRow<_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed ;iCurRow++) 
            {
                iRow=iCurRow.ToString();
                if(_GridInput[iCurRow,"MaterialCode"]!=null)
                    MaterialID = _GridInput[iCurRow,"MaterialCode"].ToString().Trim();
                if(_GridInput[iCurRow,"PackageCode"]!=null)
                    PackageCode = _GridInput[iCurRow,"PackageCode"].ToString().Trim();
                if(_GridInput[iCurRow,"GradeCode"]!=null)
                    GradeCode = _GridInput[iCurRow,"GradeCode"].ToString().Trim();

                DataRow dr1 = tempFindDataTable_Predelivery.NewRow();
                dr1["SubID"]=iRow;
                dr1["BillDate"]=BillDate;
                dr1["MaterialCode"]=MaterialID;
                dr1["PackageCode"]=PackageCode;
                dr1["GradeCode"]=GradeCode;
                tempFindDataTable_Predelivery.Rows.Add(dr1);
            }

            // A failed limit query shows the server message and returns false, so a save or check
            // that depends on it also stops.
            if(PublicServerOperation("Cg_Order_SupplierLimit" ,tempFindDataTable_Predelivery, out dsReturn)) 
            {
                // The reply must contain ReturnTable, or Copy is called on null and throws.
                DataTable dt = dsReturn.Tables["ReturnTable"].Copy();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // CurRow comes from the echoed SubId. It must be a valid grid row index,
                    // because it is used directly as a grid row.
                    int CurRow = int.Parse(dt.Rows[i]["SubId"].ToString());
                    // Reset for each row. A line with an empty price cell compares as 0, which
                    // never exceeds a positive reference price.
                    TaxPriceYb=0;
                    PlanPrice=0;
                    LastPrice=0;
                    // The server's limit price is written into the grid row even when the chosen
                    // sequence does not use it.
                    _GridInput[CurRow,"LimitPrice"]=dt.Rows[i]["LimitPrice"];
                    if(_GridInput[CurRow,"TaxPriceYb"] != null && _GridInput[CurRow,"TaxPriceYb"].ToString().Trim()!="") 
                    {
                        TaxPriceYb = decimal.Parse(_GridInput[CurRow,"TaxPriceYb"].ToString().Trim());
                    }
                    if(_GridInput[CurRow,"PlanPrice"]!=null && _GridInput[CurRow,"PlanPrice"].ToString().Trim()!="") 
                    {
                        PlanPrice=decimal.Parse(_GridInput[CurRow,"PlanPrice"].ToString().Trim());
                    }
                    if(_GridInput[CurRow,"OrderBillPrice"]!=null && _GridInput[CurRow,"OrderBillPrice"].ToString().Trim()!="") 
                    {
                        LastPrice = decimal.Parse(_GridInput[CurRow,"OrderBillPrice"].ToString().Trim());
                    }
                    // A LimitPrice of 0 means no limit. The case then falls through to the next
                    // price source for that sequence.
                    LimitPrice=decimal.Parse(dt.Rows[i]["LimitPrice"].ToString());
                    // Builds the row label at the start of each message from the grid row index.
                    string sRow="第("+System.Convert.ToString(CurRow).Trim()+")行,";
                    // Sequence "0": limit price, falling back to last order price. "1": limit,
                    // then plan price. "2": last order price, then plan. "3": plan price only.
                    // "4": last order price only. "5": limit price only. Any other value checks
                    // nothing.
                    switch(sOrderLPriceSequence.Trim())
                    {
                        case "0":
                        {
                            if(LimitPrice!=0)
                            {
                                if(TaxPriceYb > LimitPrice)
                                {
                                    // sOrderMetaUpLPrice "1" asks the user, and answering Yes
                                    // accepts the whole bill at once. "2" blocks with a message.
                                    // Any other value lets the higher price pass.
                                    if(sOrderMetaUpLPrice.Trim()=="1")
                                    {
								
                                        if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最高限价,是否继续？"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                            return true;
                                        return false;
                                    }
                                    else if(sOrderMetaUpLPrice.Trim()=="2")
                                    {
                                        MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最高限价！"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                        return false;
                                    }
                                }

                            }
                            else
                            {
                                if(LastPrice!=0)
                                {
                                    if(TaxPriceYb > LastPrice)
                                    {
                                        if(sOrderMetaUpLPrice.Trim()=="1")
                                        {
								
                                            if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最新订单单价,是否继续？"
                                                ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                                return true;
                                            return false;
                                        }
                                        else if(sOrderMetaUpLPrice.Trim()=="2")
                                        {
                                            MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最新订单单价！"
                                                ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                            return false;
                                        }
                                    }
                                }
                                // When the fallback comparison does not stop the bill, the next
                                // row is examined.
                                continue;
                            }
                            // Both break and continue move on to the next returned row, because
                            // nothing follows the switch inside the loop.
                            break;
                        }
                        case "1":
                        {
                            if(LimitPrice!=0)
                            {
                                if(TaxPriceYb > LimitPrice)
                                {
                                    if(sOrderMetaUpLPrice.Trim()=="1")
                                    {
								
                                        if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最高限价,是否继续？"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                            return true;
                                        return false;
                                    }
                                    else if(sOrderMetaUpLPrice.Trim()=="2")
                                    {
                                        MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最高限价！"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                if(PlanPrice!=0)
                                {
                                    if(TaxPriceYb > PlanPrice)
                                    {
                                        if(sOrderMetaUpLPrice.Trim()=="1")
                                        {
								
                                            if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于计划单价,是否继续？"
                                                ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                                return true;
                                            return false;
                                        }
                                        else if(sOrderMetaUpLPrice.Trim()=="2")
                                        {
                                            MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于计划单价！"
                                                ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                            return false;
                                        }
                                    }
                                }
                                continue;
                            }
                            break;
                        }
                        case "2":
                        {
                            if(LastPrice!=0)
                            {
                                if(TaxPriceYb > LastPrice)
                                {
                                    if(sOrderMetaUpLPrice.Trim()=="1")
                                    {
								
                                        if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最新订单单价,是否继续？"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                            return true;
                                        return false;
                                    }
                                    else if(sOrderMetaUpLPrice.Trim()=="2")
                                    {
                                        MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最新订单单价！"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                if(PlanPrice!=0)
                                {
                                    if(TaxPriceYb > PlanPrice)
                                    {
                                        if(sOrderMetaUpLPrice.Trim()=="1")
                                        {
								
                                            if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于计划单价,是否继续？"
                                                ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                                return true;
                                            return false;
                                        }
                                        else if(sOrderMetaUpLPrice.Trim()=="2")
                                        {
                                            MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于计划单价！"
                                                ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                            return false;
                                        }
                                    }
                                }
                                continue;
                            }
                            break;
                        }
                        case "3":
                        {
                            // Sequence "3" compares only with the plan price. A zero plan price
                            // skips the row.
                            if(PlanPrice!=0)
                            {
                                if(TaxPriceYb > PlanPrice)
                                {
                                    if(sOrderMetaUpLPrice.Trim()=="1")
                                    {
								
                                        if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于计划单价,是否继续？"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                            return true;
                                        return false;
                                    }
                                    else if(sOrderMetaUpLPrice.Trim()=="2")
                                    {
                                        MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于计划单价！"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                        return false;
                                    }
                                }
                            }
                            else
                                continue;

                            break;
                        }
                        case "4":
                        {
                            // Sequence "4" compares only with the last order price. A zero price
                            // skips the row.
                            if(LastPrice!=0)
                            {
                                if(TaxPriceYb > LastPrice)
                                {
                                    if(sOrderMetaUpLPrice.Trim()=="1")
                                    {
								
                                        if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最新订单单价,是否继续？"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                            return true;
                                        return false;
                                    }
                                    else if(sOrderMetaUpLPrice.Trim()=="2")
                                    {
                                        MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最新订单单价！"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                        return false;
                                    }
                                }
                            }
                            else
                                continue;
                            break;
                        }
                        case "5":
                        {
                            // Sequence "5" compares only with the supplier limit. A zero limit
                            // skips the row.
                            if(LimitPrice!=0)
                            {
                                if(TaxPriceYb > LimitPrice)
                                {
                                    if(sOrderMetaUpLPrice.Trim()=="1")
                                    {
								
                                        if(MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最高限价,是否继续？"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.Yes)
                                            return true;
                                        return false;
                                    }
                                    else if(sOrderMetaUpLPrice.Trim()=="2")
                                    {
                                        MessageWindow.Show(sRow+"("+MaterialID+")"+"物料的订单单价高于最高限价！"
                                            ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                                        return false;
                                    }
                                }
                            }
                            else
                                continue;
                            break;
                        }
                    }
                }
            }
            else
            {
                // On failure, the Exception table's first row supplies the message.
                MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim()
                    ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return false;
            }
            if(dsReturn!=null)
            {
                dsReturn.Dispose();
            }
            // Reached when no row stopped the bill, also when the server sends back no rows or the
            // sequence value matches no case.
            return true;
        }
        #endregion
        #region SecurityOperation 权限
        /// <summary>
        /// 权限
        /// </summary>
        /// <param name="KeyString">按钮Tag标识</param>
        /// <returns></returns>
        private bool SecurityOperation(object sender,string KeyString)
        {
            // An empty or blank Tag needs no permission.
            if(KeyString.Trim()=="")
                return true;
            // Four permission codes: Edit covers add, update and delete. Check covers check and
            // uncheck. Pass covers special approval, and Change covers the change session.
            string Edit="Cg_OrderInput_Edit";
            string Check="Cg_OrderInput_Check";
            string Pass="Cg_OrderInput_Pass";
            string Change="Cg_OrderInput_Change";

            if(KeyString=="AddButton") 
            {
                return ZENLEREX.Win.Common.CommonFunction.Security(Edit);
            }
            if(KeyString=="UpdateButton") 
            {
                return ZENLEREX.Win.Common.CommonFunction.Security(Edit);
            }
            if(KeyString=="DelButton") 
            {
                return ZENLEREX.Win.Common.CommonFunction.Security(Edit);
            }
            if(KeyString=="CheckButton") 
            {
                return ZENLEREX.Win.Common.CommonFunction.Security(Check);
            }
            if(KeyString=="AbandonCheckButton") 
            {
                return ZENLEREX.Win.Common.CommonFunction.Security(Check);
            }
            if(KeyString=="TPiButton") 
            {
                return ZENLEREX.Win.Common.CommonFunction.Security(Pass);
            }
            if(KeyString=="BGengButton") 
            {
                return ZENLEREX.Win.Common.CommonFunction.Security(Change);
            }
            // Every other Tag, including Save, Quit, Close, Open, Quote, Price, PlanSum and
            // navigation, is allowed without a permission check.
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Calls the plan import directly. The toolbar path would allow it anyway, since
        /// SecurityOperation does not list QuoteButton.
        /// </summary>
        private void PlanButton_Click(object sender, System.EventArgs e)
        {
            this.QuoteButtonOperation();
        }

        /// <summary>
        /// The quotation-approval import has no toolbar button of its own and is reached only from
        /// this menu item.
        /// </summary>
        private void ConfirmButton_Click(object sender, System.EventArgs e)
        {
            this.QuoteConfirmButtonOperation();
        }

        #region 订单的变更
        /// <summary>
        /// Starts a change session on a checked bill. Edits are saved through Cg_Order_Change by
        /// SaveButtonOperation.
        /// </summary>
        private void BGengButtonOperation()
        {
            ZENLEREX.Win.UserControl.GridInput _GridInput=(ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridInputName);
            // Set first, so the grid handlers treat the bill as in a change session as soon as the
            // user touches a cell.
            bBGengFlag=true;
            // The session runs in the browsing state. Together with bBGengFlag, that is how
            // SaveButtonOperation recognises it.
            this.OperationState=2;
            // The buttons are set directly rather than through ToolState, so Save and Quit become
            // available while the state stays 2.
            AddButton.Enabled=false;
            DelButton.Enabled=false;
            UpdateButton.Enabled=false;
            AbandonCheckButton.Enabled=false;
            CloseButton.Enabled=false;


            SaveButton.Enabled=true;
            QuitButton.Enabled=true;

            // The whole grid is opened for editing. The per-column locks come from
            // AfterRowColChange as the cursor moves.
            _GridInput.AllowEditing=true;
            _GridInput.ShowFixedRowInput=false;

            // The changer fields are filled on the client when the session starts, from the
            // current user and clock.
            FindControl("Changer").Text=StaticVariable.OperationUserCode;
            FindControl("ChangerName").Text=StaticVariable.OperationUserName;
            FindControl("ChangeDate").Text=StaticVariable.NewDateTime.ToString();

            // dtSubID collects the OrderSubIDs of existing lines that are deleted during the
            // change session.
            dtSubID=new DataTable("SubID");
            // One column, ID. BeforeDeleteRow adds a row for each saved line deleted during the
            // session.
            dtSubID.Columns.Add("ID");

            // OldMaxID stays 0 when no line has an OrderSubID.
            int OldMaxID=0;
            int NewID=0;

            // The highest existing OrderSubID is sent with the save, so lines added during the
            // change can be told apart from lines that already existed.
            for(int iRow=_GridInput.Rows.Fixed ;iRow <_GridInput.AvailabilityDataRows+_GridInput.Rows.Fixed ;iRow++) 
            {
                // OrderSubID must be an integer, or int.Parse throws. Example: IDs 3, 7 and 5 give
                // MaxID 7.
                if(_GridInput[iRow,"OrderSubID"]!=null && _GridInput[iRow,"OrderSubID"].ToString()!="")
                {
                    NewID=int.Parse(_GridInput[iRow,"OrderSubID"].ToString());
                    if(NewID>OldMaxID)
                        OldMaxID=NewID;
                }
            }
            dtMaxSubID=new DataTable("MaxSubID");
            dtMaxSubID.Columns.Add("MaxID");
            DataRow dr=dtMaxSubID.NewRow();
            dr["MaxID"]=OldMaxID;
            dtMaxSubID.Rows.Add(dr);
            

            // Moving to column 0 makes the next cell entry raise AfterRowColChange, which applies
            // the change-session column locks.
            _GridInput.Col=0;
        }
        #endregion

        /// <summary>
        /// Outside a change session, deletions are not tracked or blocked here.
        /// </summary>
        private void Cg_OrderBill_InputGridBeforeDeleteRow(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // The grid is looked up by name instead of being taken from the sender.
            ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridInputName);
            if(bBGengFlag==false)
                return;
            // A line that already has arrival, stock in or out, or invoice quantities cannot be
            // deleted.
            if((_GridInput[e.Row,"ArriveQuantity"]!=null && _GridInput[e.Row,"ArriveQuantity"].ToString()!="")
                || (_GridInput[e.Row,"InOutQuantity"]!=null && _GridInput[e.Row,"InOutQuantity"].ToString()!="" )
                ||(_GridInput[e.Row,"InvoiceQuantity"]!=null && _GridInput[e.Row,"InvoiceQuantity"].ToString()!=""))
            {
                MessageWindow.Show("当前行已经被收料单、入库单或发票引用，不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                // Setting Cancel keeps the row in the grid, and nothing is recorded in dtSubID.
                e.Cancel =true;
            }
            else
            {
                int SubID=0;
                // OrderSubID must be an integer when present. A null cell leaves SubID at 0.
                if(_GridInput[e.Row,"OrderSubID"]!=null)
                    SubID=int.Parse(_GridInput[e.Row,"OrderSubID"].ToString());
                // Lines without an OrderSubID are new in this session, so there is nothing to
                // record for the server.
                if(SubID!=0)
                {
                    // Adds one row per deleted saved line, and a copy of the table is sent by the
                    // change save.
                    DataRow dr=dtSubID.NewRow();
                    dr["ID"]=SubID;
                    dtSubID.Rows.Add(dr);
                }
            }
            
        }


    }
}
