using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using ZENLEREX.Client.Gy;
using C1.Win.C1FlexGrid;


namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 销售发货单。
	/// </summary>
	public class Xs_Consign : FrmBill
	{

        #region 控件与变量定义
        /// <summary>
        /// Each button's Tag string below is used as a key twice: toolBarBase_ButtonClick picks the
        /// operation by it, and SecurityOperation picks the permission by it. If a Tag is changed
        /// in the designer without updating both switches, the button either does nothing after the
        /// permission check or runs without a permission check.
        /// </summary>
        private System.Windows.Forms.ToolBarButton PrtButton;
        private System.Windows.Forms.ToolBarButton PrtViewButton;
        private System.Windows.Forms.ToolBarButton PrtFlagButton;
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton QuitButton;
        private System.Windows.Forms.ToolBarButton HeadRowButton;
        private System.Windows.Forms.ToolBarButton TopRowButton;
        private System.Windows.Forms.ToolBarButton DownRowButton;
        private System.Windows.Forms.ToolBarButton EndRowButton;
        /// <summary>
        /// toolBarButton1 to toolBarButton6 are separators with no Tag. A click that reaches the
        /// handler with one of them ends at the null-Tag test before any permission or operation
        /// code runs.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton AbandonCheckButton;
        private System.Windows.Forms.ToolBarButton CheckButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton6;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        /// <summary>
        /// ReferButton is a drop-down button whose menu holds ReferOrder and ReferQuotation. A
        /// click on the button face goes through the Tag switch and runs the order reference, so a
        /// quotation can only be referenced through the menu.
        /// </summary>
        private System.Windows.Forms.ToolBarButton ReferButton;
        private System.Windows.Forms.MenuItem ReferQuotation;
        private System.Windows.Forms.MenuItem ReferOrder;
        private System.Windows.Forms.ToolBarButton KfNowQuanButton;
        private System.Windows.Forms.ToolBarButton AdjustPriceButton;
        private System.Windows.Forms.ToolBarButton AdjustQuanButton;
        private System.Windows.Forms.ToolBarButton UniteQuanButton;
        private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton FreightButton;
        private System.Windows.Forms.ToolBarButton AbandonFreightButton;
        /// <summary>
        /// Edit mode of the grid, shared by StopButtonOperation, TrainNoButtonOperation and the
        /// cell-edit handler. It starts at 0, so a newly opened form treats every cell edit as
        /// ordinary line entry until one of those two buttons is pressed. It is reset to 0 after
        /// the next edit in either special mode.
        /// </summary>
        private int iStopFlag = 0;
        private System.Windows.Forms.ToolBarButton StopButton;
        private System.Windows.Forms.ToolBarButton TrainNoButton;
        private System.Windows.Forms.ToolBarButton PresentimentButton;
        /// <summary>
        /// CheckButton1 and AbandonCheckButton1 are the confirm and undo-confirm steps. ToolState
        /// never sets them, so their enabled state comes only from ToolStateData, which reads the
        /// Checker1 and Checker header texts.
        /// </summary>
        private System.Windows.Forms.ToolBarButton CheckButton1;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton AbandonCheckButton1;
		/// <summary>
		/// Holds the multi-level check helper for the note that was checked last. ToolStateData and
		/// CheckButtonOperation each replace it with a new instance built from the current header
		/// ID, so its status always belongs to the note that is loaded when it is created.
		/// </summary>
		private Gy.Gy_MultiCheck _Gy_MultiCheck;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 构造函数
        /// <summary>
        /// Only builds the designer controls. Loading the note and setting up buttons and column
        /// permissions wait for Xs_Consign_Load, which reads OperationState and Copy at that point.
        /// </summary>
        public Xs_Consign()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
        }
		#endregion

		#region 清理所有正在使用的资源
		/// <summary>
		/// The designer container is disposed only on an explicit dispose, not during finalization.
		/// The base form always gets to release its own resources afterwards.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_Consign));
            this.PrtButton = new System.Windows.Forms.ToolBarButton();
            this.PrtViewButton = new System.Windows.Forms.ToolBarButton();
            this.PrtFlagButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.UpdateButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.QuitButton = new System.Windows.Forms.ToolBarButton();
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
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.ReferButton = new System.Windows.Forms.ToolBarButton();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.ReferOrder = new System.Windows.Forms.MenuItem();
            this.ReferQuotation = new System.Windows.Forms.MenuItem();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.KfNowQuanButton = new System.Windows.Forms.ToolBarButton();
            this.AdjustPriceButton = new System.Windows.Forms.ToolBarButton();
            this.AdjustQuanButton = new System.Windows.Forms.ToolBarButton();
            this.UniteQuanButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.FreightButton = new System.Windows.Forms.ToolBarButton();
            this.AbandonFreightButton = new System.Windows.Forms.ToolBarButton();
            this.StopButton = new System.Windows.Forms.ToolBarButton();
            this.TrainNoButton = new System.Windows.Forms.ToolBarButton();
            this.PresentimentButton = new System.Windows.Forms.ToolBarButton();
            this.CheckButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.AbandonCheckButton1 = new System.Windows.Forms.ToolBarButton();
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PrtButton,
            this.PrtViewButton,
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.SaveButton,
            this.QuitButton,
            this.toolBarButton3,
            this.CheckButton1,
            this.AbandonCheckButton1,
            this.toolBarButton4,
            this.ReferButton,
            this.KfNowQuanButton,
            this.toolBarButton5,
            this.CheckButton,
            this.AbandonCheckButton,
            this.AdjustPriceButton,
            this.AdjustQuanButton,
            this.UniteQuanButton,
            this.toolBarButton6,
            this.StopButton,
            this.FreightButton,
            this.AbandonFreightButton,
            this.TrainNoButton,
            this.PresentimentButton,
            this.toolBarButton1,
            this.PrtFlagButton,
            this.HeadRowButton,
            this.TopRowButton,
            this.DownRowButton,
            this.EndRowButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1910, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // PrintButton
            // 
            this.PrintButton.Visible = false;
            // 
            // PrintViewButton
            // 
            this.PrintViewButton.Visible = false;
            // 
            // PrtButton
            // 
            this.PrtButton.ImageIndex = 14;
            this.PrtButton.Tag = "PrtButton";
            this.PrtButton.Text = "打印";
            this.PrtButton.ToolTipText = "单据打印";
            // 
            // PrtViewButton
            // 
            this.PrtViewButton.ImageIndex = 15;
            this.PrtViewButton.Tag = "PrtViewButton";
            this.PrtViewButton.Text = "预览";
            this.PrtViewButton.ToolTipText = "单据打印预览";
            // 
            // PrtFlagButton
            // 
            this.PrtFlagButton.ImageIndex = 14;
            this.PrtFlagButton.Tag = "PrtFlagButton";
            this.PrtFlagButton.Text = "重打";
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
            // toolBarButton6
            // 
            this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // ReferButton
            // 
            this.ReferButton.DropDownMenu = this.contextMenu1;
            this.ReferButton.ImageIndex = 7;
            this.ReferButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.ReferButton.Tag = "ReferButton";
            this.ReferButton.Text = "引用";
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ReferOrder,
            this.ReferQuotation});
            // 
            // ReferOrder
            // 
            this.ReferOrder.Index = 0;
            this.ReferOrder.Text = "销售订单";
            this.ReferOrder.Click += new System.EventHandler(this.ReferOrder_Click);
            // 
            // ReferQuotation
            // 
            this.ReferQuotation.Index = 1;
            this.ReferQuotation.Text = "销售报价单";
            this.ReferQuotation.Click += new System.EventHandler(this.ReferQuotation_Click);
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // KfNowQuanButton
            // 
            this.KfNowQuanButton.ImageIndex = 18;
            this.KfNowQuanButton.Tag = "KfNowQuanButton";
            this.KfNowQuanButton.Text = "库存";
            // 
            // AdjustPriceButton
            // 
            this.AdjustPriceButton.ImageIndex = 19;
            this.AdjustPriceButton.Tag = "AdjustPriceButton";
            this.AdjustPriceButton.Text = "调价";
            // 
            // AdjustQuanButton
            // 
            this.AdjustQuanButton.ImageIndex = 20;
            this.AdjustQuanButton.Tag = "AdjustQuanButton";
            this.AdjustQuanButton.Text = "分解";
            // 
            // UniteQuanButton
            // 
            this.UniteQuanButton.ImageIndex = 21;
            this.UniteQuanButton.Tag = "UniteQuanButton";
            this.UniteQuanButton.Text = "合并";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // FreightButton
            // 
            this.FreightButton.ImageIndex = 19;
            this.FreightButton.Tag = "FreightButton";
            this.FreightButton.Text = "运费";
            // 
            // AbandonFreightButton
            // 
            this.AbandonFreightButton.ImageIndex = 4;
            this.AbandonFreightButton.Tag = "AbandonFreightButton";
            this.AbandonFreightButton.Text = "取消";
            // 
            // StopButton
            // 
            this.StopButton.ImageIndex = 22;
            this.StopButton.Tag = "StopButton";
            this.StopButton.Text = "到站";
            // 
            // TrainNoButton
            // 
            this.TrainNoButton.ImageIndex = 23;
            this.TrainNoButton.Tag = "TrainNoButton";
            this.TrainNoButton.Text = "车号";
            // 
            // PresentimentButton
            // 
            this.PresentimentButton.ImageIndex = 17;
            this.PresentimentButton.Tag = "PresentimentButton";
            this.PresentimentButton.Text = "预警";
            // 
            // CheckButton1
            // 
            this.CheckButton1.ImageIndex = 24;
            this.CheckButton1.Tag = "CheckButton1";
            this.CheckButton1.Text = "确认";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // AbandonCheckButton1
            // 
            this.AbandonCheckButton1.ImageIndex = 25;
            this.AbandonCheckButton1.Tag = "AbandonCheckButton1";
            this.AbandonCheckButton1.Text = "反确";
            // 
            // Xs_Consign
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "ConsignCode";
            this.BillIdNumberCode = "1450";
            this.BillIDObjectCode = "ConsignMainID";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(1016, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Xs_ConsignEdit";
            this.Name = "Xs_Consign";
            this.QueryConditionObjectCode = "ConsignMainID";
            this.ServerAbandonCheckOperationObjectCode = "Xs_Consign_AbandonCheck";
            this.ServerCheckOperationObjectCode = "Xs_Consign_Check";
            this.ServerDelOperationObjectCode = "Xs_Consign_Delete";
            this.ServerInsertOperationObjectCode = "Xs_Consign_Insert";
            this.ServerQueryOperationObjectCode = "Xs_Consign_QueryOne";
            this.ServerUpdateOperationObjectCode = "Xs_Consign_Update";
            this.Text = "FrmBill---新增";
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Xs_Consign_InputGridCellEditChange);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Xs_Consign_KeyDown);
            this.InputTextTextChangedLeave += new System.EventHandler(this.Xs_Consign_InputTextTextChangedLeave);
            this.OperationStateChange += new System.EventHandler(this.Xs_Consign_OperationStateChange);
            this.Load += new System.EventHandler(this.Xs_Consign_Load);

		}
        #endregion

        #region 控制工具栏
		/// <summary>
		/// Sets the toolbar for the current OperationState. Add (0) and edit (1) get identical
		/// settings: only Save, Quit and Refer stay on, so no navigation, approval, freight or line
		/// operation can run over unsaved input. Browse (2) turns the record buttons back on and
		/// Refer off. Any other state value leaves every button as it was.
		/// </summary>
		private void ToolState()
		{
			switch (OperationState)
			{
				case 0://新增
				{
					this.AddButton.Enabled=false;
					this.UpdateButton.Enabled=false;
					this.DelButton.Enabled=false;
					this.SaveButton.Enabled=true;
					this.QuitButton.Enabled=true;
					//单据浏览工具
					this.HeadRowButton.Enabled=false;
					this.TopRowButton.Enabled=false;
					this.DownRowButton.Enabled=false;
					this.EndRowButton.Enabled=false;
					//审核控制
					this.CheckButton.Enabled=false;
					this.AbandonCheckButton.Enabled=false;

					//引用
					this.ReferButton.Enabled=true;
					//价格调整
					this.AdjustPriceButton.Enabled=false;
					//数量分解
					this.AdjustQuanButton.Enabled=false;
					//数量合并
					this.UniteQuanButton.Enabled=false;
				    //运费
					this.FreightButton.Enabled=false;
					//取消运费
					this.AbandonFreightButton.Enabled=false;
                    //到站
                    this.StopButton.Enabled=false;
					break;
				}
				// Edit mode disables the same buttons as add mode. Refer stays available, so an
				// edited note can still take lines from an order or quotation.
				case 1://修改
				{
					this.AddButton.Enabled=false;
					this.UpdateButton.Enabled=false;
					this.DelButton.Enabled=false;
					this.SaveButton.Enabled=true;
					this.QuitButton.Enabled=true;
					//单据浏览工具
					this.HeadRowButton.Enabled=false;
					this.TopRowButton.Enabled=false;
					this.DownRowButton.Enabled=false;
					this.EndRowButton.Enabled=false;
					//审核控制
					this.CheckButton.Enabled=false;
					this.AbandonCheckButton.Enabled=false;

                    //引用
                    this.ReferButton.Enabled=true;
					//价格调整
					this.AdjustPriceButton.Enabled=false;
					//数量分解
					this.AdjustQuanButton.Enabled=false;
					//数量合并
					this.UniteQuanButton.Enabled=false;
					//运费
					this.FreightButton.Enabled=false;
					//取消运费
					this.AbandonFreightButton.Enabled=false;
                    //到站
                    this.StopButton.Enabled=false;
					break;
				}

				// In browse, Check and AbandonCheck are switched on broadly here. When a note with
				// an ID is loaded, ToolStateData narrows them to what the note's approval state
				// allows.
				case 2://浏览
				{
					this.AddButton.Enabled=true;
					this.UpdateButton.Enabled=true;
					this.DelButton.Enabled=true;
					this.SaveButton.Enabled=false;
					this.QuitButton.Enabled=false;
					//单据浏览工具
					this.HeadRowButton.Enabled=true;
					this.TopRowButton.Enabled=true;
					this.DownRowButton.Enabled=true;
					this.EndRowButton.Enabled=true;
					//审核控制
					this.CheckButton.Enabled=true;
					this.AbandonCheckButton.Enabled=true;

                    //引用销售订单明细
                    this.ReferButton.Enabled=false;
					//运费
					this.FreightButton.Enabled=true;
					//取消运费
					this.AbandonFreightButton.Enabled=true;
                    //到站
                    this.StopButton.Enabled=true;

					break;
				}
			}
		}
		#endregion

		#region 控制显示工具栏的可见和不可见
		/// <summary>
		/// Refines approval and edit buttons for the loaded note in two stages. In browse it first
		/// asks the server-side check helper and enables Check, AbandonCheck, Update and Delete
		/// from its status numbers. The second stage runs in every state and, from the Checker1 and
		/// Checker texts, sets the four approval buttons again. For Check and AbandonCheck the
		/// local fields therefore have the last word over the server status.
		/// </summary>
		private void ToolStateData()
		{
			//初始化时的单据状态,主要是针对审核功能有权限控制
			if (OperationState == 2)
			{
				//根据单据头的ID，取得对应的单据审核状态（各控件可见性由系统的其它地方决定）
				int iTempBillHeadID = int.Parse(FindControl(this.BillIDObjectCode).Text);

				//单据的审核状态(审核使用,一般均不变动)
				_Gy_MultiCheck = new Gy_MultiCheck(iTempBillHeadID,this.BillIdNumberCode,this.ServerCheckOperationObjectCode);
				// The check status is loaded from the server for the note's ID. Check and
				// AbandonCheck modes above zero enable their buttons.
				_Gy_MultiCheck.CheckStatusDeal();

				//审核与弃审按钮控制
				int CheckMode = _Gy_MultiCheck.CheckStatus;
				// Both buttons are switched off before the status tests. A status of zero or below
				// therefore leaves them off, even if ToolState had enabled them for browse.
				CheckButton.Enabled = false;
				AbandonCheckButton.Enabled = false;
				if (CheckMode > 0)
					CheckButton.Enabled = true;
				int AbandonCheckMode = _Gy_MultiCheck.AbandonCheckStatus;
				if (AbandonCheckMode > 0)
					AbandonCheckButton.Enabled = true;

				//修改与删除按钮控制
				int dEditDelete = _Gy_MultiCheck.EditDeleteStatus;
				// A positive edit/delete status enables Update and Delete together; any other
				// value disables both. This overrides the browse defaults that ToolState set just
				// before.
				if (dEditDelete > 0)
				{
					this.UpdateButton.Enabled=true;
					this.DelButton.Enabled=true;
				}
				else
				{
					this.UpdateButton.Enabled=false;
					this.DelButton.Enabled=false;
				}
					
			}

			// Two-step approval: Checker1 is the confirmation, Checker the final approval, and
			// empty or "null" means unset. Not confirmed: only Confirm is available. Confirmed but
			// not approved: Approve and Undo Confirm. Approved: only Undo Approval.
			if (FindControl("Checker1").Text.Trim() != "" && FindControl("Checker1").Text.Trim() != "null")
			{
				if (FindControl("Checker").Text.Trim() != "" && FindControl("Checker").Text.Trim() != "null")
				{
					CheckButton.Enabled = false;
					AbandonCheckButton.Enabled = true;
					CheckButton1.Enabled = false;
					AbandonCheckButton1.Enabled = false;
				}
				else 
				{
					CheckButton.Enabled = true;
					AbandonCheckButton.Enabled = false;
					CheckButton1.Enabled = false;
					AbandonCheckButton1.Enabled = true;
				}
			}
			else
			{
				CheckButton1.Enabled = true;
				AbandonCheckButton1.Enabled = false;
				
				CheckButton.Enabled = false;
				AbandonCheckButton.Enabled = false;
			}
		}
		#endregion

		#region 浏览操作
		/// <summary调出单据操作
		/// 
		/// </summary>
		private void BrowseOperation()
		{
            DataSet sBrowseData;//定义变量
			// QueryOperation runs the single-note query under the form's query operation code. On
			// success its DataSet fills the header and grid. On failure the same out DataSet
			// carries the server's Exception table, if a reply arrived at all.
			if(this.QueryOperation(this.ServerQueryOperationObjectCode,out sBrowseData))
			{
				this.BillBrowseData(sBrowseData,false);
				// While the form shows a copy, approval buttons are not recomputed from the copied
				// data. An empty ID also skips ToolStateData, whose int.Parse would otherwise
				// throw.
				if (!Copy && FindControl(this.BillIDObjectCode).Text != "")
					ToolStateData();
			}
			else
			{
				// A failed reload in browse clears the inputs, so the previous note's values do
				// not stay on screen beside an error.
				if(OperationState==2)
				this.BillInputControlResume();
				// A null result means there is no server message to show, so the failure stays
				// silent in that case.
				if(sBrowseData!=null)
				{
					MessageWindow.Show(sBrowseData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK ,MessageBoxIcon.Error );
				}
			}
			//打印模式判定
			if (FindControl("PrintFlag").Text.Trim() == "False")
				this.PrtButton.Enabled =false;
			else
				this.PrtButton.Enabled =true;
		}
		#endregion

        #region 数据校验
        /// <summary>
        /// Checks the grid lines that the base validation does not cover: package and grade when
        /// the line's flags require them, and the customer code and name pair. It stops at the
        /// first failing line, shows one message naming that line's grid index, and returns false.
        /// The save caller then returns without sending anything.
        /// </summary>
        private bool ThisBillDataValidity(GridInput _GridInput)
        {
            bool flag = true;
            //检验明细表数据
            int rFixed = _GridInput.Rows.Fixed;
            // Rows from Fixed to the end are checked. Row numbers in the messages are grid
            // indexes, which include the fixed header rows.
            for (int i = rFixed; i < _GridInput.Rows.Count; i++)//行循环
            {
                // Missing flag cells count as false. A cell holding text other than True or False
                // makes Boolean.Parse throw rather than being treated as false.
                bool bIsPackageManage = false, bIsGradeManage = false;
                if (_GridInput[i, "IsPackageManage"] != null)
                    bIsPackageManage = Boolean.Parse(_GridInput[i, "IsPackageManage"].ToString());
                if (_GridInput[i, "IsGradeManage"] != null)
                    bIsGradeManage = Boolean.Parse(_GridInput[i, "IsGradeManage"].ToString());
                // Package and grade are required only when the line's material is flagged for that
                // kind of management.
                if (bIsPackageManage)
                {
                    // Because of the Trim, a code of only spaces counts as empty and fails just as
                    // a missing cell does.
                    if (_GridInput[i, "PackageCode"] == null || _GridInput[i, "PackageCode"].ToString().Trim() == "")
                    {
                        MessageWindow.Show("第" + i.ToString() + "行\"包装形式\"不能为空！", StaticVariable.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                if (bIsGradeManage)
                {
                    if (_GridInput[i, "GradeCode"] == null || _GridInput[i, "GradeCode"].ToString().Trim()=="")
                    {
                        MessageWindow.Show("第" + i.ToString() + "行\"等级\"不能为空！", StaticVariable.MessageBoxTitle,
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                // Customer material code and name must be given together; either one alone is
                // rejected.
                if (_GridInput[i, "CusMaterialCode"] != null && _GridInput[i, "CusMaterialCode"].ToString().Trim() != "")
                {
                    if (_GridInput[i, "CusMaterialName"] == null || _GridInput[i, "CusMaterialName"].ToString().Trim() == "")
                    {
                        MessageWindow.Show("第" + i.ToString() + "行\"客户产品名称\"不能为空！", StaticVariable.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                if (_GridInput[i, "CusMaterialName"] != null && _GridInput[i, "CusMaterialName"].ToString().Trim() != "")
                {
                    if (_GridInput[i, "CusMaterialCode"] == null || _GridInput[i, "CusMaterialCode"].ToString().Trim() == "")
                    {
                        MessageWindow.Show("第" + i.ToString() + "行\"客户产品编码\"不能为空！", StaticVariable.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            // Reached only when every line has passed all four checks. An empty grid passes at
            // once, because the loop body never runs.
            return flag;
        }

        #endregion

		#region 保存及删除等操作

		/// <summary保存操作
		/// 按钮:保存的时候调用
		/// 步骤:
		/// (1)判断操作状态
		/// (2)保存操作成功后，将操作状态恢复到“浏览”，并对该单据数据
		/// 通过浏览操作重新调出，这样可以锁定此次保存数据
		/// </summary>
		private void SaveButtonOperation()
		{
            // Checks run in order: base validation, the price floor, then the line rules. The save
            // is sent only after all have run.
            if (!BillDataValidity())
                return;
            //价格最低限定判定
            if (IfLimitPrice()) return;
            // The grid is looked up by GridInputName and cast directly, so that name must refer to
            // a GridInput control or the cast throws.
            GridInput _GridInput = (GridInput)FindControl(this.GridInputName);
            if (!this.ThisBillDataValidity(_GridInput))
                return;
			DataSet sSaveResult;			
			// Bill data is collected after validation, so a failed check sends nothing.
			DataSet sSaveData = this.GetBillData;
			//保存单据数据
			switch (OperationState)
			{
				// Add mode uses the insert operation. Edit mode below uses the update operation
				// with the same collected data. In any other state nothing is sent, even though
				// all the validations have already run.
				case 0://插入
				{
					if(this.SaveOperation(this.ServerInsertOperationObjectCode,sSaveData,out sSaveResult))
					{
						// After a successful save the state returns to browse and the note is
						// reloaded. The screen then shows the stored values, including
						// server-assigned fields.
						OperationState = 2;
						this.BrowseOperation();
					}
					else
						MessageWindow.Show(sSaveResult.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				}
				// Same steps as the insert branch; only the server operation code differs. On
				// success the state is set to browse and the stored note is reloaded.
				case 1://修改
				{
					if(this.SaveOperation(this.ServerUpdateOperationObjectCode,sSaveData,out sSaveResult))
					{
						OperationState = 2;
						this.BrowseOperation();
					}
					else
						MessageWindow.Show(sSaveResult.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				}
			}
		}

		/// <summary删除操作
		/// 按钮:删除的时候调用
		/// 步骤:
		/// (1)获得单据头表中的单据头ID(面向单头单体表);从单表头上获得单据ID，主要用于
		/// 单头单身表中。
		/// (2)如果单表头上没有查询条件，则不能单据未知，还没显示，显示“单据没有调用”
		/// (3)如果已经审核，则不能删除
		/// (4)手工删除前提示：“是否删除当前单据？”
		/// </summary>
		private void DelButtonOperation()
		{
			// Receives the reply of the delete call. It is read only for the error message when
			// the delete fails.
			DataSet sBrowseData;

			// Deletion is refused when no note is loaded or the note is approved.
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
				if (this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(this.CheckObjectCode).Text.Trim()!="null")
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				// A missing query condition is a silent no-op, so there is no confirmation prompt
				// for an unloaded note.
				if (this.QueryCondition==null)
					return;
				// Answering No leaves the note untouched and skips the server call. Only Yes
				// reaches DeleteOperation.
				if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo ,MessageBoxIcon.Question)==DialogResult.No)
					return;

				if (this.DeleteOperation(ServerDelOperationObjectCode,out sBrowseData)==true)
				{
					// After deleting, the inputs are reset and the current condition is reloaded
					// if one is still set.
					BillInputControlResume();
					if (this.QueryCondition!=null)
						BrowseOperation();
				}
				else
				{
					// On failure the message comes from the reply's Exception table. The note
					// stays loaded and OperationState is unchanged, so the user can go on browsing
					// it.
					MessageWindow.Show(sBrowseData.Tables["Exception"].Rows[0]["Message"].ToString().Trim() ,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		/// <summary修改操作
		/// 
		/// </summary>
		private void UpdateButtonOperation()
		{
			// The two guards mirror DelButtonOperation. A blank query condition means no note is
			// loaded, and any Checker text other than empty or the text "null" counts as approved.
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK ,MessageBoxIcon.Error);
			else
				if (this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(this.CheckObjectCode).Text.Trim()!="null")
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK ,MessageBoxIcon.Error);
			else
			{			

				// Edit mode is refused for approved notes. The rate lock and column locks are set
				// again on entering edit.
				this.OperationState=1;
                // ControlAccRate makes the rate read-only when StandardFlag is 1 and editable
                // otherwise. UptateInputControlStateData then decides the column locks from
                // whether a quotation or order code is present, and it calls ControlAccRate again
                // at its end.
                ControlAccRate();


				//主表编辑
				UptateInputControlStateData();


			}
		}

		/// <summary放弃
		/// 
		/// </summary>
		private void QuitButtonOperation()
		{
			// Cancel returns to browse first, so the reload below shows the saved copy rather than
			// the edited one.
			this.OperationState=2;
			//放弃单据
			this.BillInputControlResume();
			// The reload runs only if a query condition still exists. Without one, the cleared
			// inputs are the final result of the cancel.
			if (this.QueryCondition!=null)
				BrowseOperation();
		}

		/// <summary审核操作
		/// 
		/// </summary>
		private void CheckButtonOperation()
		{
			// A blank query condition means no note is loaded. Nothing else, such as the
			// confirmation state, is checked here before the approval dialog is prepared.
			if (FindControl(QueryConditionObjectCode).Text.Trim() == "")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK ,MessageBoxIcon.Error);
			else
			{				
				// The header ID identifies the note for the multi-check helper. int.Parse throws
				// if the ID text is empty or not numeric.
				int iTempBillHeadID = int.Parse(FindControl(this.BillIDObjectCode).Text);
				
				_Gy_MultiCheck = new Gy_MultiCheck(iTempBillHeadID,this.BillIdNumberCode,this.ServerCheckOperationObjectCode);
				// GetCheckRight(3) must allow it before the multi-level approval dialog opens.
				if (!_Gy_MultiCheck.GetCheckRight(3))
					return;
				// The helper is put into state 0 before ShowDialog. The modal dialog blocks until
				// the user closes it, and only then are the buttons and data refreshed, whatever
				// the user did inside it.
				_Gy_MultiCheck.OperationState = 0;
				_Gy_MultiCheck.ShowDialog();

				//根据单据的审核状态，控制审核、弃审按钮的可见与不可见
				ToolStateData();
				// ToolStateData first runs on the current header texts. BrowseOperation then
				// reloads the note and, when the form is not showing a copy, runs ToolStateData
				// again on the freshly loaded Checker values.
				this.BrowseOperation();
			}
		}

        /// <summary二级审核操作
        /// 
        /// </summary>
        private void CheckButtonOperation1()
        {
            // Besides a loaded note, confirmation requires CreditControlOperation to return true.
            // Depending on the account settings, that method may pass silently, ask the user, or
            // block.
            if (FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            else
            {
                // Confirmation is refused when the credit check returns false.
                if (CreditControlOperation())
                {
                    //增加审核人编码的条件
                    DataSet sCheckResult;
                    // The query condition is copied before the confirmer and date are appended, so
                    // the form's own condition is left unchanged.
                    DataTable CheckData = this.QueryCondition.Copy();
                    // Each appended row follows the Name/Value layout of the query condition. The
                    // checker is the logged-in user's code, and the date is
                    // StaticVariable.NewDateTime converted to text.
                    DataRow rwCheck = CheckData.NewRow();
                    rwCheck["Name"] = "Checker";
                    rwCheck["Value"] = StaticVariable.OperationUserCode;
                    CheckData.Rows.Add(rwCheck);
                    rwCheck = CheckData.NewRow();
                    rwCheck["Name"] = "CheckDate";
                    rwCheck["Value"] = StaticVariable.NewDateTime.ToString();
                    CheckData.Rows.Add(rwCheck);
                    //能审核的状态(传递服务调用)
                    if (this.CheckOperation("Xs_Consign_Check1", CheckData, out sCheckResult))
                    {
                        (FindControl("Checker1") as MyInputText).TextBoxText = StaticVariable.OperationUserCode;
                        (FindControl("CheckerName1") as MyInputText).TextBoxText = StaticVariable.OperationUserName;
                        (FindControl("CheckDate1") as MyInputText).TextBoxText = StaticVariable.NewDateTime.ToString();
                        // The confirmer fields are filled locally instead of reloading the note,
                        // and ToolStateData then reads them. With Checker1 set and Checker empty,
                        // that enables Approve and Undo Confirm and disables Confirm.
                        ToolStateData();
                    }
                    else
                        MessageWindow.Show(sCheckResult.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                        StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

		/// <summary弃审操作
		/// 
		/// </summary>
		private void AbandonCheckButtonOperation()
		{
			// Undoing the approval sends the copy of the query condition as it is, without user or
			// date rows. On success the three approval fields are blanked and the note is
			// reloaded, which recomputes the buttons.
			if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK ,MessageBoxIcon.Error);
			else
			{
				//根据记录ID号增加对应的表明，这里尤其要注意是那个表的记录ID号
				DataTable QueryData=this.QueryCondition.Copy();

				DataSet sAbandonCheckResult;
				//能审核的状态(传递服务调用)
				if(this.CheckOperation(this.ServerAbandonCheckOperationObjectCode,QueryData,out sAbandonCheckResult))
				{
					(FindControl(this.CheckObjectCode) as ZENLEREX.Win.UserControl.MyInputText).TextBoxText="";
					(FindControl("CheckerName") as ZENLEREX.Win.UserControl.MyInputText).TextBoxText="";
					(FindControl("CheckDate") as ZENLEREX.Win.UserControl.MyInputText).TextBoxText="";
					
					//单据弃审以后，控制审核、弃审按钮的可见与不可见
					this.BrowseOperation();
				}
				else
					MessageWindow.Show(sAbandonCheckResult.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}


        /// <summary二级弃审操作
        /// 
        /// </summary>
        private void AbandonCheckButtonOperation1()
        {
            // Undo confirm mirrors AbandonCheckButtonOperation but uses the fixed operation name
            // for the confirmation step and clears the Checker1 fields. Afterwards ToolStateData
            // runs on the cleared Checker1 text, which leaves only Confirm enabled; the note is
            // not reloaded.
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            else
            {
                //根据记录ID号增加对应的表明，这里尤其要注意是那个表的记录ID号
                DataTable QueryData = this.QueryCondition.Copy();

                DataSet sAbandonCheckResult;
                //能审核的状态(传递服务调用)
                if (this.CheckOperation("Xs_Consign_AbandonCheck1", QueryData, out sAbandonCheckResult))
                {
                    (FindControl("Checker1") as MyInputText).TextBoxText = "";
                    (FindControl("CheckerName1") as MyInputText).TextBoxText = "";
                    (FindControl("CheckDate1") as MyInputText).TextBoxText = "";

                    //单据弃审以后，控制审核、弃审按钮的可见与不可见
                    ToolStateData();
                }
                else
                    MessageWindow.Show(sAbandonCheckResult.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary首张
		/// 
		/// </summary>
		private void HeadRowButtonOperation()
		{
			// The navigation helpers report whether they moved. The note is reloaded only then, so
			// a failed move keeps the current note on screen without a query.
			if (this.HeadPage()==true)
			{
				BrowseOperation();
			}
		}

		/// <summary末张
		/// 
		/// </summary>
		private void EndRowButtonOperation()
		{
			if (this.EndPage()==true)
			{
				BrowseOperation();
			}
		}

		/// <summary上张
		/// 
		/// </summary>
		private void TopRowButtonOperation()
		{
			if (this.TopPage()==true)
			{
				BrowseOperation();
			}
			else
			{
				// Stepping back past the first note falls back to the first note.
				if (this.HeadPage()==true)
				{
					BrowseOperation();
				}
			}
		}

		/// <summary下张
		/// 
		/// </summary>
		private void DownRowButtonOperation()
		{
			if (this.DownPage()==true)
			{
				this.BrowseOperation();
			}
			else
			{
				// Stepping forward past the last note falls back to the last note.
				if (this.EndPage()==true)
				{
					this.BrowseOperation();
				}
			}
		}

        /// <summary调用单据内码以及单据编码
        /// 
        /// </summary>
        private void GetBillIdCodeOperation()
        {
            // The control named CompanyID is cast directly to InputComboBox. Its selected value is
            // passed to GetBillIdCode as the company the new number belongs to.
            InputComboBox CompanyID = (InputComboBox)FindControl("CompanyID");
            // No bill number is requested until a company is selected.
            if (CompanyID.SelectedValue == null)
                return;
            string BillId;//本单据的最新单据内码值
            string BillCode;//本单据的最新单据编码值
            // The new ID and number depend on the company and the bill date's period, so they are
            // taken when entering add mode.
            if (this.GetBillIdCode(CompanyID.SelectedValue.ToString(), BillIdNumberCode, this.FindControl(this.GetKyYearPeriodDateObjectCode).Text, "", false, out BillId, out BillCode))
            {
                // On success both header fields are overwritten with the new values. On failure
                // the previous code and ID stay as they were.
                this.FindControl(this.BillCodeObjectCode).Text = BillCode;
                this.FindControl(this.BillIDObjectCode).Text = BillId;
            }
        }

        #endregion

		#region 按钮操作
		/// <summary>
		/// Dispatches toolbar clicks by Tag. Permission is checked before the switch, so a refused
		/// permission stops the action before any of the operation's own guards or messages. A Tag
		/// with no case does nothing after passing the permission check.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			//指定ToolBar的Button的Tag属性值与窗体中各个控件的映射关系
			//保证工具栏中按钮的名称与操作
			if(e.Button.Tag==null)return;
			//权限控制
			if (!SecurityOperation(sender,e.Button.Tag.ToString()))
				return;


			switch(e.Button.Tag.ToString())
			{
				// Add mode is set first and the column locks are applied after it.
				// UptateInputControlStateData reads the quotation and order code fields, so
				// whatever they hold at this moment decides which columns are editable.
				case "AddButton":
				{
					this.OperationState=0;
					//编辑
					UptateInputControlStateData();
					break;
				}
				case "UpdateButton":
				{
					this.UpdateButtonOperation();
					break;
				}
				case "QuitButton":
				{
					this.QuitButtonOperation();
					break;
				}
				case "SaveButton":
				{
					this.SaveButtonOperation();
					break;
				}
                case "DelButton":
                    {
                        this.DelButtonOperation();
                        break;
                    }
                case "ReferButton":
                    {
                        // Clicking the Refer button itself references a sales order. A quotation
                        // needs the drop-down.
                        this.OrderButtonOperation();
                        break;
                    }
                // The stock lookup opens a separate window for the current line's material and
                // does not change the note.
                case "KfNowQuanButton":
                {
                    this.KfNowQuan();
                    break;
                }
				case "CheckButton":
				{
					this.CheckButtonOperation();
					break;
				}
				case "AbandonCheckButton":
				{
					this.AbandonCheckButtonOperation();
					break;
				}
				case "HeadRowButton":
				{
					this.HeadRowButtonOperation();
					break;
				}
				case "EndRowButton":
				{
					this.EndRowButtonOperation();
					break;
				}
				case "TopRowButton":
				{
					this.TopRowButtonOperation();
					break;
				}
				case "DownRowButton":
				{
					this.DownRowButtonOperation();
					break;
				}
				// Help is raised by sending an F1 keystroke to the focused window, so it follows
				// the same path as a real F1 press.
				case "SysHelpButton":
				{
					SendKeys.Send("{F1}");
					break;
				}
				case "ExitButton":
				{
					this.Close();
					break;
				}
				case "AdjustPriceButton":
				{
					this.AdjustPriceButtonOperation();
					break;
				}
				case "AdjustQuanButton":
				{
					this.AdjustQuanButtonOperation();
					break;
				}
				case "UniteQuanButton":
				{
					this.UniteQuanButtonOperation();
					break;
				}
				case "FreightButton":
				{
					this.FreightButtonOperation();
					break;
				}
				case "AbandonFreightButton":
				{
					this.AbandonFreightOperation();
					break;
				}
                case "StopButton":
                {
                    this.StopButtonOperation();
                    break;
                }
                case "TrainNoButton":
                {
                    this.TrainNoButtonOperation();
                    break;
                }
                case "PresentimentButton":
                {
                    this.PresentimentButtonOperation();
                    break;
                }
                case "PrtViewButton":
				{
					// true selects preview only. The print case below passes false, which also
					// marks the note as printed on the server.
					this.PrinButtonOperation(true);
					break;
				}
				case "PrtButton":
				{
					this.PrinButtonOperation(false);
					break;
				}
				case "PrtFlagButton":
				{
					this.PrtFlagButtonOperation();
					break;
				}
				case "CheckButton1":
				{
					this.CheckButtonOperation1();
					break;
				}
				case "AbandonCheckButton1":
				{
					this.AbandonCheckButtonOperation1();
					break;
				}
			}
		}
        /// <summary运费计算操作
        /// 
        /// </summary>
        private void FreightButtonOperation()
        {
            // The freight dialog is modal; its QueryCondition DataSet is read only after the
            // dialog closes.
            Xs_ConsignFreightQC query = new Xs_ConsignFreightQC();
            query.ShowDialog();
            // A null QueryCondition ends the method without counting selections and without a
            // server call.
            if (query.QueryCondition != null)
            {
                // The table is copied because a DataTable can belong to only one DataSet, and this
                // one is added to the request DataSet below.
                DataTable QueryCondition = query.QueryCondition.Tables["QueryCondition"].Copy();
                GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
                //选择数据判定
                int SelectNumber = 0;
                // Counting selections first allows an early message. Rows without a saved main or
                // sub ID are then skipped when building the list.
                for (int i = _GridInput.Rows.Fixed; i <= _GridInput.AvailabilityDataRows; i++)
                {
                    // The Select cell is compared with the text "True", so only ticked boxes
                    // count. Rows run from Fixed to AvailabilityDataRows inclusive; with one fixed
                    // row and three data lines, that is rows 1 to 3.
                    if (_GridInput[i, "Select"] != null && _GridInput[i, "Select"].ToString().Trim() == "True")
                        SelectNumber++;
                }
                if (SelectNumber == 0)
                {
                    MessageWindow.Show("请选择要运费计算的记录！", StaticVariable.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The line list has two int columns. Each ID text is parsed with int.Parse, so an
                // ID cell holding non-numeric text throws.
                DataTable SelectData = new DataTable("SelectDataTable");
                SelectData.Columns.Add("ConsignMainID", typeof(int));
                SelectData.Columns.Add("ConsignSubID", typeof(int));
                for (int i = _GridInput.Rows.Fixed; i <= _GridInput.AvailabilityDataRows; i++)
                {
                    if (_GridInput[i, "ConsignMainID"] != null && _GridInput[i, "ConsignMainID"].ToString() != "" &&
                        _GridInput[i, "ConsignSubID"] != null && _GridInput[i, "ConsignSubID"].ToString() != "" &&
                        _GridInput[i, "Select"] != null && _GridInput[i, "Select"].ToString() == "True")
                    {
                        DataRow rw = SelectData.NewRow();
                        rw["ConsignMainID"] = int.Parse(_GridInput[i, "ConsignMainID"].ToString());
                        rw["ConsignSubID"] = int.Parse(_GridInput[i, "ConsignSubID"].ToString());
                        SelectData.Rows.Add(rw);
                    }
                }
                // The request DataSet comes from CreatInDataSet with the operation name. The
                // condition table and the line table are both attached to it before Execute.
                AccessDataSet accessData = new AccessDataSet();
                // The freight request carries both the dialog's conditions and the selected line
                // IDs.
                DataSet ds = accessData.CreatInDataSet("Xs_Consign_Freight");
                ds.Tables.Add(QueryCondition);
                ds.Tables.Add(SelectData);
                DataSet ConsignData;
                // On success the note is reloaded so freight flags and amounts show the server's
                // result.
                if (StaticVariable.sZENLEREXWebService.Execute(ds, out ConsignData))
                {
                    this.BrowseOperation();
                    MessageWindow.Show("运费计算完成！", StaticVariable.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageWindow.Show(ConsignData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                        StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The reply is disposed after either branch has used it; a null reply is skipped.
                if (ConsignData != null)
                    ConsignData.Dispose(); 
            }
        }

        /// <summary到站操作
        /// 
        /// </summary>
        private void StopButtonOperation()
        {
            // The check uses the grid's current row, not the ticked Select boxes. A row without a
            // saved main ID cannot enter station mode.
            GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
            if (_GridInput[_GridInput.Row, "ConsignMainID"] == null || _GridInput[_GridInput.Row, "ConsignMainID"].ToString() == "")
            {
                MessageWindow.Show("请选择要做到站处理的的记录！", StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Only the station column is opened for editing. The save itself happens in the
            // cell-edit handler once iStopFlag is 1.
            _GridInput.Cols["StopName"].AllowEditing = true;
            iStopFlag = 1;
        }

        /// <summary车号操作
        /// 
        /// </summary>
        private void TrainNoButtonOperation()
        {
            GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
            if (_GridInput[_GridInput.Row, "ConsignMainID"] == null || _GridInput[_GridInput.Row, "ConsignMainID"].ToString() == "")
            {
                MessageWindow.Show("请选择要填写车号的的记录！", StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Sets wagon-number mode. The value is saved by the cell-edit handler when the TrainNo
            // cell changes.
            _GridInput.Cols["TrainNo"].AllowEditing = true;
            // Both modes share iStopFlag, so whichever of Stop and TrainNo was pressed last
            // decides how the next cell edit is saved.
            iStopFlag = 2;
        }

        /// <summary取消运费
        /// 
        /// </summary>
        private void AbandonFreightOperation()
        {
            // Cancelling freight uses the same selection count and line rules as
            // FreightButtonOperation, but it opens no dialog and sends only the line IDs.
            GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
            //选择数据判定
            int SelectNumber = 0;
            for (int i = _GridInput.Rows.Fixed; i <= _GridInput.AvailabilityDataRows; i++)
            {
                if (_GridInput[i, "Select"] != null && _GridInput[i, "Select"].ToString().Trim() == "True")
                    SelectNumber++;
            }
            if (SelectNumber == 0)
            {
                MessageWindow.Show("请选择要取消运费计算的记录！", StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataTable SelectData = new DataTable("SelectDataTable");
            SelectData.Columns.Add("ConsignMainID", typeof(int));
            SelectData.Columns.Add("ConsignSubID", typeof(int));
            for (int i = _GridInput.Rows.Fixed; i <= _GridInput.AvailabilityDataRows; i++)
            {
                if (_GridInput[i, "ConsignMainID"] != null && _GridInput[i, "ConsignMainID"].ToString() != "" &&
                    _GridInput[i, "ConsignSubID"] != null && _GridInput[i, "ConsignSubID"].ToString() != "" &&
                    _GridInput[i, "Select"] != null && _GridInput[i, "Select"].ToString() == "True")
                {
                    DataRow rw = SelectData.NewRow();
                    rw["ConsignMainID"] = int.Parse(_GridInput[i, "ConsignMainID"].ToString());
                    rw["ConsignSubID"] = int.Parse(_GridInput[i, "ConsignSubID"].ToString());
                    SelectData.Rows.Add(rw);
                }
            }
            AccessDataSet accessData = new AccessDataSet();
            DataSet ds = accessData.CreatInDataSet("Xs_Consign_AbandonFreight");
            ds.Tables.Add(SelectData);
            DataSet ConsignData;
            // On success the note is reloaded before the confirmation message, so the cleared
            // freight values are already visible when the message appears.
            if (StaticVariable.sZENLEREXWebService.Execute(ds, out ConsignData))
            {
                this.BrowseOperation();
                MessageWindow.Show("取消运费计算完成！", StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageWindow.Show(ConsignData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                     StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (ConsignData != null)
                ConsignData.Dispose(); 
        }

		/// <summary价格调整
		/// 
		/// </summary>
		private void AdjustPriceButtonOperation()
		{
			GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
			// Row 0 is the header, so no line is current.
			if(_GridInput.Row==0) return;
			// The price dialog is modal. An empty or null TaxUnitPrice afterwards, or a current
			// row without saved main and sub IDs, ends the method with no server call.
			Xs_ConAdjustPrice query = new Xs_ConAdjustPrice();
			query.ShowDialog();
			//过滤条件
			if (query.TaxUnitPrice=="" || query.TaxUnitPrice==null || _GridInput[_GridInput.Row,"ConsignMainID"]==null || _GridInput[_GridInput.Row,"ConsignMainID"].ToString()=="" 
				|| _GridInput[_GridInput.Row,"ConsignSubID"]==null || _GridInput[_GridInput.Row,"ConsignSubID"].ToString()=="") return;
			//数据源
			DataTable SelectData = new DataTable("SelectDataTable");
			SelectData.Columns.Add("ConsignMainID",typeof(int));
			SelectData.Columns.Add("ConsignSubID",typeof(int));
			// Only the current row is sent: one DataRow holding both IDs and the tax-inclusive
			// price from the dialog.
			SelectData.Columns.Add("TaxUnitPrice",typeof(decimal));
			DataRow rw = SelectData.NewRow();
			rw["ConsignMainID"] = int.Parse(_GridInput[_GridInput.Row,"ConsignMainID"].ToString());
			rw["ConsignSubID"] = int.Parse(_GridInput[_GridInput.Row,"ConsignSubID"].ToString());
			rw["TaxUnitPrice"] = query.TaxUnitPrice;
			SelectData.Rows.Add(rw);
			AccessDataSet accessData = new AccessDataSet();
			DataSet ds = accessData.CreatInDataSet("Xs_Consign_AdjustPrice");
			ds.Tables.Add(SelectData);
			DataSet TransferData;
			// Unlike the freight path, success shows its message before the reload. The reply is
			// disposed on both paths.
			if(StaticVariable.sZENLEREXWebService.Execute(ds,out TransferData))
			{
				MessageWindow.Show("调价成功！", StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.BrowseOperation();
			}
			else
				MessageWindow.Show(TransferData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			
			if(TransferData!=null)
				TransferData.Dispose(); 
		}

		/// <summary数量分解
		/// 
		/// </summary>
		private void AdjustQuanButtonOperation()
		{
			// Row 0 is the header row, so nothing is split when no data line is current.
			GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
			if(_GridInput.Row==0) return;
			Xs_ConAdjustQuan query = new Xs_ConAdjustQuan();
			query.ShowDialog();
			//过滤条件
			if (query.Quantity=="" || query.Quantity==null || _GridInput[_GridInput.Row,"ConsignMainID"]==null || _GridInput[_GridInput.Row,"ConsignMainID"].ToString()=="" 
				|| _GridInput[_GridInput.Row,"ConsignSubID"]==null || _GridInput[_GridInput.Row,"ConsignSubID"].ToString()=="") return;
			//加入数量大小判断
			if (decimal.Parse(_GridInput[_GridInput.Row,"Quantity"].ToString())<= decimal.Parse(query.Quantity))
			{
				// The split quantity must be strictly below the line's quantity. With a line of
				// 10, splitting 10 or more is refused and splitting 4 is sent. The line's Quantity
				// cell must hold a number here, because it is parsed without a null test.
				MessageWindow.Show("拆分数量不能大于等于原记录数量！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK ,MessageBoxIcon.Error);
				return;
			}
			//数据源
			DataTable SelectData = new DataTable("SelectDataTable");
			SelectData.Columns.Add("ConsignMainID",typeof(int));
			SelectData.Columns.Add("ConsignSubID",typeof(int));
			SelectData.Columns.Add("Quantity",typeof(decimal));
			DataRow rw = SelectData.NewRow();
			rw["ConsignMainID"] = int.Parse(_GridInput[_GridInput.Row,"ConsignMainID"].ToString());
			rw["ConsignSubID"] = int.Parse(_GridInput[_GridInput.Row,"ConsignSubID"].ToString());
			// query.Quantity is a string; it is placed in the decimal Quantity column of the
			// request table.
			rw["Quantity"] = query.Quantity;
			SelectData.Rows.Add(rw);
			AccessDataSet accessData = new AccessDataSet();
			DataSet ds = accessData.CreatInDataSet("Xs_Consign_AdjustQuan");
			ds.Tables.Add(SelectData);
			DataSet TransferData;
			if(StaticVariable.sZENLEREXWebService.Execute(ds,out TransferData))
			{
				MessageWindow.Show("拆分成功！", StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.BrowseOperation();
			}
			else
				MessageWindow.Show(TransferData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

			if(TransferData!=null)
				TransferData.Dispose(); 
		}

		/// <summary数量合并
		/// 
		/// </summary>
		private void UniteQuanButtonOperation()
		{
			GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
			//选择数据判定
			int SelectNumber = 0;
			// A grid with no data rows beyond the fixed ones has nothing to merge.
			if (_GridInput.AvailabilityDataRows == _GridInput.Rows.Fixed) return;
			// Select ticks are counted from Fixed to AvailabilityDataRows inclusive, the same
			// range FreightButtonOperation uses.
			for (int i=_GridInput.Rows.Fixed; i<= _GridInput.AvailabilityDataRows; i++)
			{
				if (_GridInput[i,"Select"]!=null && _GridInput[i,"Select"].ToString().Trim()=="True")
					SelectNumber++;
			}
			//过滤条件
			if (SelectNumber == 0)
			{
				MessageWindow.Show("请选择要合并的记录！", StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Merging needs at least two selected lines.
			if (SelectNumber == 1)
			{
				MessageWindow.Show("请选择两条以上要合并的记录！", StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			//数据源
			DataTable SelectData = new DataTable("SelectDataTable");
			SelectData.Columns.Add("ConsignMainID",typeof(int));
			SelectData.Columns.Add("ConsignSubID",typeof(int));
			// Only ticked rows with saved main and sub IDs are sent. A ticked new line counts
			// toward the minimum of two above but is left out here, so the count above may exceed
			// the rows sent.
			for (int i=_GridInput.Rows.Fixed; i<= _GridInput.AvailabilityDataRows; i++)
			{
				if (_GridInput[i,"ConsignMainID"]!=null && _GridInput[i,"ConsignMainID"].ToString()!="" && _GridInput[i,"ConsignSubID"]!=null && _GridInput[i,"ConsignSubID"].ToString()!=""
					&& _GridInput[i,"Select"]!=null && _GridInput[i,"Select"].ToString()=="True")
				{
					DataRow rw = SelectData.NewRow();
					rw["ConsignMainID"] = int.Parse(_GridInput[i,"ConsignMainID"].ToString());
					rw["ConsignSubID"] = int.Parse(_GridInput[i,"ConsignSubID"].ToString());
					SelectData.Rows.Add(rw);
				}
			}
			AccessDataSet accessData = new AccessDataSet();
			DataSet ds = accessData.CreatInDataSet("Xs_Consign_UniteQuan");
			ds.Tables.Add(SelectData);
			DataSet TransferData;
			if(StaticVariable.sZENLEREXWebService.Execute(ds,out TransferData))
			{
				MessageWindow.Show("合并成功！", StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.BrowseOperation();
			}
			else
				MessageWindow.Show(TransferData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

			if(TransferData!=null)
				TransferData.Dispose(); 
		}


        /// <summary操作状态改变的时候
        /// 
        /// </summary>
        private void Xs_Consign_OperationStateChange(object sender, System.EventArgs e)
        {
            // ToolState runs first, so the ID fetch and ToolStateData work on the default button
            // layout for the new state.
            ToolState();
            // Entering add mode fetches a fresh bill ID and number. Entering browse recomputes the
            // approval buttons.
            if (OperationState == 0)
                GetBillIdCodeOperation();
            if (OperationState == 2 && FindControl(this.BillIDObjectCode).Text != "")
                ToolStateData();
        }

        /// <summary窗体加载
        /// 
        /// </summary>
        private void Xs_Consign_Load(object sender, System.EventArgs e)
        {
            // Buttons are set for the initial state before any data is loaded or permissions are
            // applied.
            ToolState();
            GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
            // In browse, or when opened as a copy, the note is loaded first. Copy is reset, so
            // later reloads do recompute approval buttons.
            if (OperationState == 2 || Copy)
            {
                BrowseOperation();
                Copy = false;
                if (OperationState == 2)
                {
                    if (OperationState == 2)
                    {
                        // While browsing, only the Select column is editable, which lets lines be
                        // ticked for freight and merge.
                        if (_GridInput.Cols["Select"].Index > 0)
                        {
                            _GridInput.AllowEditing = true;
                            // Column 0 is skipped. From column 1 on, Select alone is made editable
                            // and every other column read-only, so browsing cannot change line
                            // data.
                            for (int i = 1; i < _GridInput.Cols.Count; i++)
                            {
                                if (_GridInput.Cols[i].Name == "Select")
                                    _GridInput.Cols[i].AllowEditing = true;
                                else
                                    _GridInput.Cols[i].AllowEditing = false;
                            }
                        }
                    }
                }
            }
            //价格模式获取
            //价格模式
            this.FindControl("PriceMode").Text = StaticVariable.GetAccInformation("Xs_IfPrice");
            //最低限定价格控制判定
            this.FindControl("Xs_IfLimitPrice").Text = StaticVariable.GetAccInformation("Xs_IfLimitPrice");

            //权限控制
            bool Falg = false;
            //运费单价
            Falg = CommonFunction.Security("Xs_ConsignInput_FreightPrice", false); 
            // Price and amount columns are hidden per user permission. Calculations still fill
            // them.
            if (!Falg)
                _GridInput.Cols["FreightPrice"].Visible = false;
            else
                _GridInput.Cols["FreightPrice"].Visible = true;

        //含税单价
            Falg=CommonFunction.Security("Xs_ConsignInput_UnitPrice",false);//含税单价
            // Without the unit-price permission, the two unit prices and the three
            // document-currency money columns are hidden together. The local-currency Cap columns
            // are not touched here.
            if (!Falg)
            {
                _GridInput.Cols["TaxUnitPrice"].Visible = false;
                _GridInput.Cols["UnitPrice"].Visible = false;
                _GridInput.Cols["BillMoney"].Visible = false;
                _GridInput.Cols["TaxMoney"].Visible = false;
                _GridInput.Cols["WholeMoney"].Visible = false;
            }
            else
            {
                _GridInput.Cols["TaxUnitPrice"].Visible = true;
                _GridInput.Cols["UnitPrice"].Visible = true;
                _GridInput.Cols["BillMoney"].Visible = true;
                _GridInput.Cols["TaxMoney"].Visible = true;
                _GridInput.Cols["WholeMoney"].Visible = true;
            }
            // PriceStandard and OverstepMoney share a single permission and are shown or hidden
            // together.
            Falg=CommonFunction.Security("Xs_ConsignInput_PriceStandard",false);//计价标准
            if (!Falg)
            {
                _GridInput.Cols["PriceStandard"].Visible = false;
                _GridInput.Cols["OverstepMoney"].Visible = false;
            }
            else
            {
                _GridInput.Cols["PriceStandard"].Visible = true;
                _GridInput.Cols["OverstepMoney"].Visible = true;
            }

        }


		/// <summary
		/// 对于带勾选项的单据，当修改明细表中的数据时候需要进行的及联刷新
		/// 根据实际情况做相应的修改
		/// </summary>
		private void Xs_Consign_InputGridCellEditChange(object sender, GridInput.RowChangeEventArgs e)
		{
			// The sender is the grid that raised the edit. e gives the edited row and column name,
			// and every branch below tests e.ColumnName separately.
			GridInput _GridInput = (GridInput)sender;
			// iStopFlag selects what a cell edit means. 0 is normal line entry with pricing. 1
			// saves the arrival station. 2 saves the wagon number. Flags 1 and 2 are set by their
			// toolbar buttons and reset after a single edit.
			if (iStopFlag == 0)
            {
                // Lines without a material code never trigger any recalculation.
                if (_GridInput[e.Row, "MaterialCode"] == null) return;
                if (_GridInput[e.Row, "MaterialCode"].ToString().Trim() == "") return;
                // Choosing a material or a customer material code re-reads the line's
                // auxiliary-unit setup and re-prices the line through the price policy.
                if (e.ColumnName == "MaterialCode" || e.ColumnName == "CusMaterialCode")
                {
                    // The auxiliary-quantity column is editable only when the line has an
                    // auxiliary unit. Without one, any stale auxiliary quantity is cleared. The
                    // AllowEditing setting is per column, so the last edited line decides it for
                    // all rows.
                    if (_GridInput[e.Row, "AssiUnitname"] == null || _GridInput[e.Row, "AssiUnitname"].ToString().Trim() == "")
                    {
                        _GridInput[e.Row, "AssiQuantity"] = null;
                        _GridInput.Cols["AssiQuantity"].AllowEditing = false;
                    }
                    else
                        _GridInput.Cols["AssiQuantity"].AllowEditing = true;
                    // The auxiliary quantity is derived only when a quantity exists and the line
                    // has an auxiliary unit: AssiQuantity = Quantity / ConverRate, for example 100
                    // / 25 = 4. A zero quantity clears it, and a missing or zero rate leaves it
                    // unchanged.
                    if (_GridInput[e.Row, "Quantity"] != null && _GridInput[e.Row, "AssiUnitname"] != null
                        && _GridInput[e.Row, "AssiUnitname"].ToString().Trim() != "")
                    {
                        decimal quantity = 0;
                        if (_GridInput[e.Row, "Quantity"] != null)
                            quantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                        if (quantity == 0)
                            _GridInput[e.Row, "AssiQuantity"] = null;
                        else
                            if (_GridInput[e.Row, "ConverRate"] != null && decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()) != 0)
                                _GridInput[e.Row, "AssiQuantity"] = CommonFunction.NumberDeci(quantity / decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()));
                        // The policy price is fetched before amounts are recomputed, so
                        // GridChangePrice works from the new price.
                        PricePolicyOperation(true, e.Row);
                        GridChangePrice(_GridInput, e.Row, quantity);
                    }
                    else
                        PricePolicyOperation(true, e.Row);
                }
                // A quantity edit keeps the auxiliary quantity in step by the same division, then
                // recomputes the amounts from the row's price. An empty cell counts as 0, which
                // makes GridChangePrice clear the money cells.
                if (e.ColumnName == "Quantity")
                {
                    decimal quantity = 0;
                    if (_GridInput[e.Row, "Quantity"] != null)
                        quantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                    if (quantity == 0)
                        _GridInput[e.Row, "AssiQuantity"] = null;
                    else
                        if (_GridInput[e.Row, "ConverRate"] != null && decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()) != 0)
                            _GridInput[e.Row, "AssiQuantity"] = CommonFunction.NumberDeci(quantity / decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()));
                    GridChangePrice(_GridInput, e.Row, quantity);
                }
                //如果一行中的关键数据发生变化，那么需要针对该行进行公式刷新
                if (e.ColumnName == "TaxRate")//税率
                {
                    //需要刷新的部分:含税单价，单价,含税金额，金额，税额
                    decimal TaxRate = 0, TaxUnitPrice = 0, Quantity = 0;
                    // Empty TaxRate, TaxUnitPrice or Quantity cells count as 0. Because amounts
                    // are divided by 1 + TaxRate, a TaxRate of 0.13 means 13%.
                    if (_GridInput[e.Row, "TaxRate"] != null)
                        TaxRate = decimal.Parse(_GridInput[e.Row, "TaxRate"].ToString());
                    if (_GridInput[e.Row, "TaxUnitPrice"] != null)
                        TaxUnitPrice = decimal.Parse(_GridInput[e.Row, "TaxUnitPrice"].ToString());
                    if (_GridInput[e.Row, "Quantity"] != null)
                        Quantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                    // A tax-rate change keeps WholeMoney fixed and re-splits it into net and tax.
                    // Example: 113 at 13% gives BillMoney 100 and TaxMoney 13.
                    if (_GridInput[e.Row, "WholeMoney"] != null)
                    {
                        if (_GridInput[e.Row, "WholeMoney"] != null)
                            _GridInput[e.Row, "BillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) / (1 + TaxRate));
                        // UnitPrice is BillMoney / Quantity. A zero quantity stores null instead
                        // of dividing.
                        if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                            _GridInput[e.Row, "UnitPrice"] = Quantity == 0 ? null : (object)CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()) / Quantity);
                        if (_GridInput[e.Row, "WholeMoney"] != null && _GridInput[e.Row, "BillMoney"] != null)
                            _GridInput[e.Row, "TaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()));
                    }
                    else
                    {
                        // Without a total, the net amount, unit price and tax cells are cleared
                        // rather than kept from the old rate.
                        _GridInput[e.Row, "BillMoney"] = null;
                        _GridInput[e.Row, "UnitPrice"] = null;
                        _GridInput[e.Row, "TaxMoney"] = null;
                    }
                    // The local-currency columns follow every tax-rate change, because BillMoney
                    // and TaxMoney may have moved.
                    GridChangeFor(_GridInput, e.Row);
                }
                // Editing the tax-inclusive price drives everything forward: WholeMoney = price ×
                // quantity, then the net/tax split. Example at TaxRate 0.13: 11.3 × 10 = 113,
                // BillMoney 113 / 1.13 = 100, UnitPrice 100 / 10 = 10, TaxMoney 113 − 100 = 13.
                if (e.ColumnName == "TaxUnitPrice")//含税单价
                {
                    decimal TaxRate = 0, TaxUnitPrice = 0, Quantity = 0;
                    if (_GridInput[e.Row, "TaxRate"] != null)
                        TaxRate = decimal.Parse(_GridInput[e.Row, "TaxRate"].ToString());
                    if (_GridInput[e.Row, "TaxUnitPrice"] != null)
                        TaxUnitPrice = decimal.Parse(_GridInput[e.Row, "TaxUnitPrice"].ToString());
                    if (_GridInput[e.Row, "Quantity"] != null)
                        Quantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                    // A zero price or zero quantity clears all derived money instead of storing
                    // zeros.
                    if (TaxUnitPrice == 0 || Quantity == 0)
                    {
                        _GridInput[e.Row, "WholeMoney"] = null;
                        _GridInput[e.Row, "BillMoney"] = null;
                        _GridInput[e.Row, "UnitPrice"] = null;
                        _GridInput[e.Row, "TaxMoney"] = null;
                    }
                    else
                    {
                        if (_GridInput[e.Row, "TaxUnitPrice"] != null && _GridInput[e.Row, "Quantity"] != null)
                            _GridInput[e.Row, "WholeMoney"] = CommonFunction.MoneyDeci(TaxUnitPrice * Quantity);
                        if (_GridInput[e.Row, "WholeMoney"] != null)
                            _GridInput[e.Row, "BillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) / (1 + TaxRate));
                        if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                            _GridInput[e.Row, "UnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()) / Quantity);
                        if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "WholeMoney"] != null)
                            _GridInput[e.Row, "TaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()));
                    }
                    GridChangeFor(_GridInput, e.Row);
                }
                if (e.ColumnName == "WholeMoney")//含税金额
                {
                    decimal TaxRate = 0, WholeMoney = 0, Quantity = 0;
                    if (_GridInput[e.Row, "TaxRate"] != null)
                        TaxRate = decimal.Parse(_GridInput[e.Row, "TaxRate"].ToString());
                    if (_GridInput[e.Row, "Quantity"] != null)
                        Quantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                    if (_GridInput[e.Row, "WholeMoney"] != null)
                        WholeMoney = decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString());
                    // Editing the tax-inclusive total works backwards. TaxUnitPrice = WholeMoney /
                    // Quantity, e.g. 113 / 10 = 11.3, then the same net/tax split as above.
                    if (WholeMoney == 0 || Quantity == 0)
                    {
                        _GridInput[e.Row, "TaxUnitPrice"] = null;
                        _GridInput[e.Row, "UnitPrice"] = null;
                        _GridInput[e.Row, "BillMoney"] = null;
                        _GridInput[e.Row, "TaxMoney"] = null;
                    }
                    else
                    {
                        // TaxUnitPrice is rounded with the unit-price precision while the money
                        // columns use MoneyDeci, so the new price times the quantity need not give
                        // back the edited total exactly.
                        if (_GridInput[e.Row, "WholeMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                            _GridInput[e.Row, "TaxUnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) / Quantity);
                        if (_GridInput[e.Row, "WholeMoney"] != null)
                            _GridInput[e.Row, "BillMoney"] = CommonFunction.MoneyDeci(WholeMoney / (1 + TaxRate));
                        if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                            _GridInput[e.Row, "UnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()) / Quantity);
                        if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "WholeMoney"] != null)
                            _GridInput[e.Row, "TaxMoney"] = CommonFunction.MoneyDeci(WholeMoney - decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()));
                    }
                    GridChangeFor(_GridInput, e.Row);
                }

                if (e.ColumnName == "AssiQuantity")
                {
                    // IsFloat marks a line with a variable conversion rate; a missing cell means
                    // the rate is fixed.
                    bool IsFloat = false;
                    if (_GridInput[e.Row, "IsFloat"] != null)
                        IsFloat = Boolean.Parse(_GridInput[e.Row, "IsFloat"].ToString());
                    // iAlterRate holds the AssiQuantity cell value, and ConverRate the row's
                    // conversion rate. Empty cells count as 0, which sends them into the clearing
                    // branch below.
                    decimal iAlterRate = 0, ConverRate = 0;
                    if (_GridInput[e.Row, "AssiQuantity"] != null)
                        iAlterRate = decimal.Parse(_GridInput[e.Row, "AssiQuantity"].ToString());
                    if (_GridInput[e.Row, "ConverRate"] != null)
                        ConverRate = decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString());
                    // A zero auxiliary quantity or zero conversion rate cannot drive Quantity.
                    // With no auxiliary unit only the auxiliary value is cleared. With a unit,
                    // Quantity is cleared as well, so the two never disagree.
                    if (ConverRate == 0 || iAlterRate == 0)
                    {
                        if (_GridInput[e.Row, "AssiUnitCode"] == null || _GridInput[e.Row, "AssiUnitCode"].ToString().Trim() == "")
                        {
                            _GridInput[e.Row, "AssiQuantity"] = null;
                            return;
                        }
                        else
                        {
                            _GridInput[e.Row, "Quantity"] = null;
                            _GridInput[e.Row, "AssiQuantity"] = null;
                            return;
                        }
                    }
                    // For a floating-rate item that already has a quantity, the quantity is kept
                    // and the conversion rate is re-derived as Quantity / AssiQuantity. Example:
                    // 100 / 4 gives 25. Otherwise Quantity = AssiQuantity × ConverRate.
                    if (IsFloat)
                    {
                        decimal quantity = 0;
                        if (_GridInput[e.Row, "Quantity"] != null)
                            quantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                        if (quantity == 0)
                            _GridInput[e.Row, "Quantity"] = CommonFunction.NumberDeci(iAlterRate * ConverRate);
                        else
                            _GridInput[e.Row, "ConverRate"] = CommonFunction.NumberDeci(quantity / iAlterRate);
                    }
                    else
                        _GridInput[e.Row, "Quantity"] = CommonFunction.NumberDeci(iAlterRate * ConverRate);
                    // Once Quantity is set, the policy price is fetched for the new quantity
                    // before the amounts are recomputed.
                    PricePolicyOperation(true, e.Row);
                    // GridChangePrice receives the auxiliary quantity here. It only tests it for
                    // zero; amounts still use Quantity from the row.
                    GridChangePrice(_GridInput, e.Row, iAlterRate);
                }
                // Changing the auxiliary unit recomputes AssiQuantity from the existing Quantity
                // rather than the other way round. For example, Quantity 100 at ConverRate 25
                // gives 4.
                if (e.ColumnName == "AssiUnitCode" || e.ColumnName == "AssiUnitName")
                {
                    if (_GridInput[e.Row, "AssiUnitname"] == null || _GridInput[e.Row, "AssiUnitname"].ToString().Trim() == "")
                    {
                        _GridInput[e.Row, "AssiQuantity"] = null;
                        _GridInput.Cols["AssiQuantity"].AllowEditing = false;
                    }
                    else
                        _GridInput.Cols["AssiQuantity"].AllowEditing = true;
                    //带出辅计量数量信息
                    decimal Quantity = 0;
                    if (_GridInput[e.Row, "Quantity"] != null)
                        Quantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                    decimal ConverRate = 0;
                    if (_GridInput[e.Row, "ConverRate"] != null)
                        ConverRate = decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString());
                    decimal AssiQuantity = 0;
                    // With no conversion rate, the auxiliary quantity is cleared. A result that
                    // rounds to zero is also shown as empty rather than 0.
                    if (ConverRate == 0)
                        _GridInput[e.Row, "AssiQuantity"] = null;

                    else
                    {
                        AssiQuantity = CommonFunction.NumberDeci(Quantity / ConverRate);
                        if (AssiQuantity != 0)
                            _GridInput[e.Row, "AssiQuantity"] = AssiQuantity;
                        else
                            _GridInput[e.Row, "AssiQuantity"] = null;
                    }

                }
            }
            else//运费计算的时候
            {
                if (iStopFlag == 1)//到站
                {
                    // The arrival-station edit acts on the grid's current row, which must be a
                    // saved line. Otherwise the mode is left and the column locked again.
                    if (_GridInput[_GridInput.Row, "ConsignMainID"] == null || _GridInput[_GridInput.Row, "ConsignMainID"].ToString() == "")
                    {
                        _GridInput.Cols["StopName"].AllowEditing = false;
                        iStopFlag = 0; 
                        MessageWindow.Show("被选择要做到站处理的的记录无效！", StaticVariable.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // Lines whose freight is already calculated cannot change arrival station. The
                    // mode is cancelled so the next edit is treated as normal entry.
                    if (_GridInput[_GridInput.Row, "FreightFlag"] != null && _GridInput[_GridInput.Row, "FreightFlag"].ToString().Trim() == "True")
                    {
                        _GridInput.Cols["StopName"].AllowEditing = false;
                        iStopFlag = 0;
                        MessageWindow.Show("该的记录已进行运费计算，不能到站处理！", StaticVariable.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // One-row request holding both IDs and the station code. An empty station is
                    // sent as the text "null".
                    DataTable SelectData = new DataTable("SelectDataTable");
                    SelectData.Columns.Add("ConsignMainID", typeof(int));
                    SelectData.Columns.Add("ConsignSubID", typeof(int));
                    SelectData.Columns.Add("StopCode", typeof(string));
                    if (_GridInput[_GridInput.Row, "ConsignMainID"] != null && _GridInput[_GridInput.Row, "ConsignMainID"].ToString() != ""
                        && _GridInput[_GridInput.Row, "ConsignSubID"] != null && _GridInput[_GridInput.Row, "ConsignSubID"].ToString() != "")
                    {
                        DataRow rw = SelectData.NewRow();
                        rw["ConsignMainID"] = int.Parse(_GridInput[_GridInput.Row, "ConsignMainID"].ToString());
                        rw["ConsignSubID"] = int.Parse(_GridInput[_GridInput.Row, "ConsignSubID"].ToString());
                        if (_GridInput[_GridInput.Row, "StopCode"] != null && _GridInput[_GridInput.Row, "StopCode"].ToString() != "")
                            rw["StopCode"] = _GridInput[_GridInput.Row, "StopCode"].ToString();
                        else
                            rw["StopCode"] = "null";
                        SelectData.Rows.Add(rw);
                    }
                    AccessDataSet accessData = new AccessDataSet();
                    DataSet ds = accessData.CreatInDataSet("Xs_Consign_Stop");
                    // The server is called only when the current row had both IDs; otherwise the
                    // mode simply ends below.
                    if(SelectData.Rows.Count>0)
                    {
                        ds.Tables.Add(SelectData);
                        DataSet ConsignData;
                        // On success nothing else happens here; only a failure shows the server's
                        // message.
                        if (StaticVariable.sZENLEREXWebService.Execute(ds, out ConsignData))
                        {
                        }
                        else
                            MessageWindow.Show(ConsignData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                                StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        if (ConsignData != null)
                            ConsignData.Dispose();
                    }
                    // The mode always ends after one edit, whether the server call succeeds or
                    // fails.
                    _GridInput.Cols["StopName"].AllowEditing = false;
                    iStopFlag = 0; 
                }
                // Wagon-number mode has no freight-flag check and no ID precheck. A row without
                // both IDs sends nothing, and the mode ends either way.
                if (iStopFlag == 2)//车号
                {
                    DataTable SelectData = new DataTable("SelectDataTable");
                    SelectData.Columns.Add("ConsignMainID", typeof(int));
                    SelectData.Columns.Add("ConsignSubID", typeof(int));
                    SelectData.Columns.Add("TrainNo", typeof(string));
                    if (_GridInput[_GridInput.Row, "ConsignMainID"] != null && _GridInput[_GridInput.Row, "ConsignMainID"].ToString() != ""
                        && _GridInput[_GridInput.Row, "ConsignSubID"] != null && _GridInput[_GridInput.Row, "ConsignSubID"].ToString() != "")
                    {
                        DataRow rw = SelectData.NewRow();
                        rw["ConsignMainID"] = int.Parse(_GridInput[_GridInput.Row, "ConsignMainID"].ToString());
                        rw["ConsignSubID"] = int.Parse(_GridInput[_GridInput.Row, "ConsignSubID"].ToString());
                        if (_GridInput[_GridInput.Row, "TrainNo"] != null && _GridInput[_GridInput.Row, "TrainNo"].ToString() != "")
                            rw["TrainNo"] = _GridInput[_GridInput.Row, "TrainNo"].ToString();
                        else
                            rw["TrainNo"] = "null";
                        SelectData.Rows.Add(rw);
                    }
                    AccessDataSet accessData = new AccessDataSet();
                    DataSet ds = accessData.CreatInDataSet("Xs_Consign_TrainNo");
                    if (SelectData.Rows.Count > 0)
                    {
                        ds.Tables.Add(SelectData);
                        DataSet ConsignData;
                        if (StaticVariable.sZENLEREXWebService.Execute(ds, out ConsignData))
                        {
                        }
                        else
                            MessageWindow.Show(ConsignData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                                StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        if (ConsignData != null)
                            ConsignData.Dispose();
                    }
                    // Wagon-number mode also ends after a single edit.
                    _GridInput.Cols["TrainNo"].AllowEditing = false;
                    iStopFlag = 0;
                }
            }
		}
		#endregion

        #region 表格中与账户本位币有关的运算
        /// <summary
        /// 表格中与账户本位币有关的运算
        /// </summary>
        /// <param name="_GridInput">表格对象</param>
        /// <param name="IntRow">当前的行号</param>
        private void GridChangeFor(GridInput _GridInput, int IntRow)
        {
            // Local-currency amounts are the document-currency amounts multiplied by the header
            // rate. Example: WholeMoney 100 at rate 7 gives CapWholeMoney 700. CapTaxMoney is the
            // difference of the two rounded local values, not TaxMoney × rate, so it always
            // balances against them.
            if (FindControl("AccRate").Text.ToString().Trim() != null && FindControl("AccRate").Text.ToString().Trim() != "")
            {
                // Each local value is recomputed from the current document value. A missing
                // document value clears its local counterpart instead of keeping an old one.
                if (_GridInput[IntRow, "WholeMoney"] != null)
                    _GridInput[IntRow, "CapWholeMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) * decimal.Parse(this.FindControl("AccRate").Text.ToString().Trim()));
                else
                    _GridInput[IntRow, "CapWholeMoney"] = null;


                if (_GridInput[IntRow, "BillMoney"] != null)
                    _GridInput[IntRow, "CapBillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()) * decimal.Parse(this.FindControl("AccRate").Text.ToString().Trim()));
                else
                    _GridInput[IntRow, "CapBillMoney"] = null;

                if (_GridInput[IntRow, "CapWholeMoney"] != null && _GridInput[IntRow, "CapBillMoney"] != null)
                    _GridInput[IntRow, "CapTaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "CapWholeMoney"].ToString()) - decimal.Parse(_GridInput[IntRow, "CapBillMoney"].ToString()));
                else
                    _GridInput[IntRow, "CapTaxMoney"] = null;

            }
            else
            {
                // A blank rate clears all three local-currency cells, so no local amount is shown
                // without a rate.
                _GridInput[IntRow, "CapWholeMoney"] = null;
                _GridInput[IntRow, "CapBillMoney"] = null;
                _GridInput[IntRow, "CapTaxMoney"] = null;
            }
        }
        /// <summary
        /// 根据数量进行价格带出
        /// </summary>
        /// <param name="_GridInput">表格对象</param>
        /// <param name="IntRow">当前的行号</param>
        /// <param name="DecTemp">数量</param>
        private void GridChangePrice(GridInput _GridInput, int IntRow, decimal DecTemp)
        {
            // Starting values of 0 mean an empty price, rate or quantity cell counts as zero in
            // the formulas below.
            decimal dTaxUnitPrice = 0;
            //税率的记算优先顺序变为首先用单据中的税率值来计算 
            decimal dTaxRate = 0;
            decimal quantity = 0;
            if (_GridInput[IntRow, "TaxRate"] != null)
                dTaxRate = decimal.Parse(_GridInput[IntRow, "TaxRate"].ToString());
            if (_GridInput[IntRow, "Quantity"] != null)
                quantity = decimal.Parse(_GridInput[IntRow, "Quantity"].ToString());
            // A non-zero price already in the row wins. Only when the price is empty or zero is it
            // recovered from WholeMoney / quantity. Example: WholeMoney 113 and quantity 10 give
            // 11.3. The recovered price is written back so later steps find it in the row.
            if (_GridInput[IntRow, "TaxUnitPrice"] != null && decimal.Parse(_GridInput[IntRow, "TaxUnitPrice"].ToString()) != 0)
            {
                dTaxUnitPrice = decimal.Parse(_GridInput[IntRow, "TaxUnitPrice"].ToString());
            }
            else if (_GridInput[IntRow, "WholeMoney"] != null && quantity != 0)
            {
                dTaxUnitPrice = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) / quantity);
                _GridInput[IntRow, "TaxUnitPrice"] = dTaxUnitPrice;
            }
            //进行联动计算价格
            if (DecTemp == 0)
            {
                // A zero driving value clears the net amount, total, unit price and tax.
                // TaxUnitPrice itself is not cleared.
                _GridInput[IntRow, "BillMoney"] = null;
                _GridInput[IntRow, "WholeMoney"] = null;
                _GridInput[IntRow, "UnitPrice"] = null;
                _GridInput[IntRow, "TaxMoney"] = null;
            }
            else
                if (_GridInput[IntRow, "Quantity"] != null)
                {
                    // WholeMoney is written only if the price cell is non-null. With price 11.3
                    // and quantity 10 it becomes 113, and at TaxRate 0.13 the next steps give 100
                    // net, unit price 10 and tax 13.
                    if (_GridInput[IntRow, "TaxUnitPrice"] != null)
                        _GridInput[IntRow, "WholeMoney"] = CommonFunction.MoneyDeci(dTaxUnitPrice * quantity);
                    // BillMoney must be rounded before UnitPrice and TaxMoney read it back. Both
                    // are computed from the rounded cell, so BillMoney + TaxMoney always equals
                    // WholeMoney exactly.
                    if (_GridInput[IntRow, "WholeMoney"] != null)
                        _GridInput[IntRow, "BillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) / (1 + dTaxRate));
                    // UnitPrice is the net amount per unit, taken from the rounded BillMoney and
                    // divided by the Quantity value read at the start.
                    if (_GridInput[IntRow, "BillMoney"] != null)
                        _GridInput[IntRow, "UnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()) / quantity);
                    if (_GridInput[IntRow, "WholeMoney"] != null && _GridInput[IntRow, "BillMoney"] != null)
                        _GridInput[IntRow, "TaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()));
                }
            // Local-currency columns are refreshed last, so they always follow the money values
            // just written.
            GridChangeFor(_GridInput, IntRow);
        }
	    #endregion

        #region 快捷键
        /// <summary>
        /// Shortcut keys mirror toolbar buttons and act only while the matching button is enabled,
        /// so they follow the same state rules that ToolState and ToolStateData set.
        /// </summary>
        private void Xs_Consign_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
                case Keys.F5://新增
                    {
                        if (this.AddButton.Enabled == true)
                        {
                            // Keyboard shortcuts pass the same permission checks as their buttons
                            // and act only while the button is enabled.
                            if (!SecurityOperation(sender,this.AddButton.Tag.ToString()))
								return;
                            // F5 repeats the toolbar Add case: add mode first, then the column
                            // locks.
                            OperationState = 0;
                            UptateInputControlStateData();
                        }
                        else
                            return;
                        break;
                    }
				case Keys.F3://修改
					if(this.UpdateButton.Enabled==true)
					{
						if (!SecurityOperation(sender,this.UpdateButton.Tag.ToString()))
							return;
						UpdateButtonOperation();
					}
					else
						return;
					break;

				// Save has no case in SecurityOperation, so the shortcut checks only that Save is
				// enabled before running the full validation and save.
				case Keys.F6://保存
					if(this.SaveButton.Enabled==true)
						SaveButtonOperation();
					break;
				case Keys.PageDown:
					// Paging keys act only when Ctrl is held.
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.DownRowButton.Enabled==true)
						DownRowButtonOperation();
					break;
				case Keys.PageUp:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.TopRowButton.Enabled==true)
						TopRowButtonOperation();
					break;

				case Keys.Home:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.HeadRowButton.Enabled==true)
						HeadRowButtonOperation();
					break;
				case Keys.End:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.EndRowButton.Enabled==true)
						EndRowButtonOperation();
					break;

				// F1 is listed in the switch but does nothing in this handler.
				case Keys.F1:
					break;
                   


            }//switch结束
		}


		/// <summary库存
		/// 
		/// </summary>
		private void KfNowQuan()
		{
            GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
            //过滤条件
            string MaterialCode = "";
            string ShowMode = "1";
            // Shows live stock for the current line's material, or for an empty code when the line
            // has none.
            if (_GridInput[_GridInput.Row,"MaterialCode"]==null) MaterialCode = "";
            else MaterialCode = _GridInput[_GridInput.Row,"MaterialCode"].ToString().Trim();
		
            //查询条件数据表
            DataTable QueryConditionDataTable = new DataTable("QueryCondition");
            // The condition table has five columns and gets a single row, for the material code.
            QueryConditionDataTable.Columns.Add("Name");
            QueryConditionDataTable.Columns.Add("Value");
            QueryConditionDataTable.Columns.Add("FieldName");
            QueryConditionDataTable.Columns.Add("DataType");
            QueryConditionDataTable.Columns.Add("QueryConnectionType");

            //实际库存数控制
            //物料编码
            DataRow QueryConditionTempRow1 = QueryConditionDataTable.NewRow();
            QueryConditionTempRow1["Name"] = "MaterialCode";
            QueryConditionTempRow1["Value"] = MaterialCode;
            QueryConditionTempRow1["FieldName"] = "MaterialCode";
            QueryConditionTempRow1["DataType"] = "0";
            QueryConditionTempRow1["QueryConnectionType"] = "3";
            QueryConditionDataTable.Rows.Add(QueryConditionTempRow1);
          
            DataSet QueryConditionDataSet = new DataSet();
            QueryConditionDataSet.Tables.Add(QueryConditionDataTable);

            // The condition is set before Show. Show does not block, so the consignment form stays
            // usable while the stock list is open.
            Kf.Kf_NowQuantityList KfNowQuanList = new ZENLEREX.Client.Kf.Kf_NowQuantityList();
            KfNowQuanList.QueryCondition = QueryConditionDataSet;
            KfNowQuanList.Show();
		}

		/// <summary
		/// 该方法将对用户当前权限对工具条中的各个按钮做出在程序意义上的删除
		/// 为此，开发者可以根据方法的效果，在工具条的“Tag”属性里添加键名称用于
		/// 指定该功能的权限项
		/// </summary>
		private bool SecurityOperation(object sender,string KeyString)
		{
			//安全策略例子
			//检查Button的属性是否有键，如果有开始检查权限，如果没有就不检查
			if(KeyString.Trim()=="") return true;
			// Approve and undo share one permission; confirm and undo confirm share another.
			switch(KeyString)
			{
				// Each case returns the permission result for one Tag. Add, Update and Delete
				// share the edit permission.
				case "AddButton":
					return CommonFunction.Security("Xs_ConsignInput_Edit");
				case "UpdateButton":
					return CommonFunction.Security("Xs_ConsignInput_Edit");
				case "DelButton":
					return CommonFunction.Security("Xs_ConsignInput_Edit");
				case "CheckButton":
					return CommonFunction.Security("Xs_ConsignInput_Check");
				case "AbandonCheckButton":
					return CommonFunction.Security("Xs_ConsignInput_Check");
				case "AdjustPriceButton":
					return CommonFunction.Security("Xs_ConsignInput_AdjustPrice");
				case "AdjustQuanButton":
					return CommonFunction.Security("Xs_ConsignInput_AdjustQuan");
				case "UniteQuanButton":
					return CommonFunction.Security("Xs_ConsignInput_UniteQuan");
				case "FreightButton":
					return CommonFunction.Security("Xs_ConsignInput_Freight");
				case "AbandonFreightButton":
					return CommonFunction.Security("Xs_ConsignInput_AbandonFreight");
                case "StopButton":
                    return CommonFunction.Security("Xs_ConsignInput_Stop");
                case "PresentimentButton":
                    return CommonFunction.Security("Xs_ConsignInput_Presentiment");
                case "PrtFlagButton":
                    return CommonFunction.Security("Xs_ConsignInput_PrintFlag");
                case "CheckButton1":
                    return CommonFunction.Security("Xs_ConsignInput_Check1");
                case "AbandonCheckButton1":
                    return CommonFunction.Security("Xs_ConsignInput_Check1");
			}
			// Tags without a case pass without a permission check. These include SaveButton,
			// QuitButton, ReferButton, KfNowQuanButton, TrainNoButton, the print, preview and
			// navigation buttons, help and exit.
			return true;
		}

        /// <summary
        /// 输入框leave事件
        /// 
        /// 主要用于标准单价根据日期、客户、运费等变化刷新问题
        /// </summary>
        private void Xs_Consign_InputTextTextChangedLeave(object sender, System.EventArgs e)
        {
            // Runs when a header input loses focus after its text changed. The sender's Name
            // decides which refreshes apply, and the customer code takes both the re-pricing and
            // the customer-material steps.
            MyInputText temp = (MyInputText)sender;
            // The grid is found here by the fixed name "Grid", not by GridInputName.
            GridInput _GridInput = (GridInput)this.FindControl("Grid");
            // Changing the customer re-prices every line only in price mode "0". In other modes
            // existing prices are kept.
            if ((sender as MyInputText).Name == "CusCode" && FindControl("PriceMode").Text.ToString().Trim() == "0")
                PricePolicyOperation(false, 0);
            //汇率控制
            if (temp.Name == FindControl("ForeignCurrCode").Name.ToString().Trim())
            {
                // The rate's read-only state is re-read from StandardFlag before the local amounts
                // of every line are recomputed.
                ControlAccRate(); 
                // After a currency or rate change, every data row's local-currency columns are
                // recomputed. Rows run from Fixed for AvailabilityDataRows rows.
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                    GridChangeFor(_GridInput, i);
            }
            // A direct rate edit recomputes only the local amounts; document-currency amounts
            // stay. For example, WholeMoney 100 with a new rate of 6.5 gives CapWholeMoney 650.
            if (temp.Name == FindControl("AccRate").Name.ToString().Trim())
            {
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                    GridChangeFor(_GridInput, i);
            }

            //增加客户与物料信息的带出
            if (temp.Name == FindControl("CusCode").Name.ToString().Trim())
            {
                //汇率控制
                ControlAccRate();
                // Customer-material columns are unlocked only when the customer code passed
                // validation and is neither empty nor the text "null".
                if (temp.ValidityValue == string.Empty)
                {
                    if (temp.Text != "null" && temp.Text.Trim() != "")
                    {
                        _GridInput.Cols["CusMaterialCode"].AllowEditing = true;
                        _GridInput.Cols["CusMaterialName"].AllowEditing = true;
                    }
                    else
                    {
                        _GridInput.Cols["CusMaterialName"].AllowEditing = false;
                        _GridInput.Cols["CusMaterialCode"].AllowEditing = false;
                    }
                }
                // Every line's customer-material code and name is looked up again for the new
                // customer. A line with no match is blanked, not kept.
                for (int j = _GridInput.Rows.Fixed; j < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; j++)
                {
                    RefreshCusMaterial(_GridInput, j);
                }
            }
        }
        /// <summary
        /// 刷新单据中客户物料信息
        /// </summary>
        /// <param name="_GridInput">表格控件</param>
        /// <param name="iRow">行号</param>
        private void RefreshCusMaterial(GridInput _GridInput, int iRow)
        {
            // Empty strings stand for an unknown customer or material. In that case
            // GetSuppMaterial skips the server and reports no match.
            string sCusCode = "";
            string sMaterialCode = "";
            string sCusMaterialCode = "";
            string sCusMaterialName = "";
            //客户编码
            if (FindControl("CusCode").Text.Trim() != "null" && FindControl("CusCode").Text.Trim() != "")
                sCusCode = FindControl("CusCode").Text.Trim();
            //物料编码
            if (_GridInput[iRow, "MaterialCode"] != null && _GridInput[iRow, "MaterialCode"].ToString().Trim() != "")
                sMaterialCode = _GridInput[iRow, "MaterialCode"].ToString().Trim();
            //传递参数和查询客户物料信息
            if (GetSuppMaterial(sCusCode, sMaterialCode, out sCusMaterialCode, out sCusMaterialName))
            {
                _GridInput[iRow, "CusMaterialCode"] = sCusMaterialCode;
                _GridInput[iRow, "CusMaterialName"] = sCusMaterialName;
            }
            else
            {
                // No match writes empty strings, not nulls, into both cells.
                _GridInput[iRow, "CusMaterialCode"] = "";
                _GridInput[iRow, "CusMaterialName"] = "";
            }
        }

        /// <summary
        /// 用于获取客户物料编码和客户物料名称
        /// </summary>
        private bool GetSuppMaterial(string sCusCode, string sMaterialCode, out string sCusMaterialCode, out string sCusMaterialName)
        {
            // The outputs are cleared first, so every return path leaves them defined.
            sCusMaterialCode = "";
            sCusMaterialName = "";
            bool bFalg = false;
            DataSet ds;
            // The server is queried only when both customer and material are known. Otherwise the
            // method returns false with both outputs empty, and the caller then blanks the cells.
            if (sCusCode != "" && sMaterialCode != "")
            {
                //查询条件数据表
                DataTable QueryConditionDataTable = new DataTable("QuoteCusMaterialCondition");
                QueryConditionDataTable.Columns.Add("CusCode");
                QueryConditionDataTable.Columns.Add("MaterialCode");
                QueryConditionDataTable.Rows.Add(new object[] { sCusCode, sMaterialCode });
                //inputdataset
                if (PublicServerOperation("Xs_Consign_GetCusMaterial", QueryConditionDataTable, out ds))
                {
                    // When several mappings exist, only the first returned row is used.
                    if (ds.Tables["QuoteCusMaterial"] != null && ds.Tables["QuoteCusMaterial"].Rows.Count > 0)
                    {
                        sCusMaterialCode = ds.Tables["QuoteCusMaterial"].Rows[0]["CusMaterialCode"].ToString().Trim();
                        sCusMaterialName = ds.Tables["QuoteCusMaterial"].Rows[0]["CusMaterialName"].ToString().Trim();
                        bFalg = true;
                    }
                }
                // The reply and the condition table are disposed whether or not a mapping was
                // found.
                if (ds != null)
                    ds.Dispose();
                if (QueryConditionDataTable != null)
                    QueryConditionDataTable.Dispose();
            }
            return bFalg;
        }
        #endregion

        #region 价格政策
        /// <summary
        /// 用于带出根据价格政策匹配的价格
        /// </summary>
        /// <param name="TextRow">用户减少与明细表中行记录的重新获取</param>
        /// <param name="IntRow">行号</param>
        private void PricePolicyOperation(bool TextRow, int IntRow)
        {
            // Asks the server for policy prices and writes them into the grid. With TextRow true
            // it sends one condition row for IntRow; with false it sends one row per data line and
            // applies result row k to grid row Fixed + k. Where a non-zero price comes back and
            // the rate is non-zero, the tax-inclusive price is set and the line and local amounts
            // are recomputed.
            DataSet Price;
            DataTable Querydata = new DataTable("QueryCondition");
            //客户编码
            DataColumn TempRow1 = new DataColumn();
            TempRow1.DataType = System.Type.GetType("System.String");
            TempRow1.ColumnName = "CusCode";
            Querydata.Columns.Add(TempRow1);
            //销售价格组
            DataColumn TempRow2 = new DataColumn();
            TempRow2.DataType = System.Type.GetType("System.String");
            TempRow2.ColumnName = "CusPriceCode";
            Querydata.Columns.Add(TempRow2);
            //物料编码
            DataColumn TempRow3 = new DataColumn();
            TempRow3.DataType = System.Type.GetType("System.String");
            TempRow3.ColumnName = "MaterialCode";
            Querydata.Columns.Add(TempRow3);
            //日期
            DataColumn TempRow4 = new DataColumn();
            TempRow4.DataType = System.Type.GetType("System.String");
            TempRow4.ColumnName = "BillDate";
            Querydata.Columns.Add(TempRow4);
            //数量
            DataColumn TempRow5 = new DataColumn();
            TempRow5.DataType = System.Type.GetType("System.Decimal");
            TempRow5.ColumnName = "Quantity";
            Querydata.Columns.Add(TempRow5);
            //价格模式
            DataColumn TempRow6 = new DataColumn();
            TempRow6.DataType = System.Type.GetType("System.Int16");
            TempRow6.ColumnName = "PriceMode";
            Querydata.Columns.Add(TempRow6);
            //等级
            DataColumn TempRow8 = new DataColumn();
            TempRow8.DataType = System.Type.GetType("System.String");
            TempRow8.ColumnName = "GradeCode";
            Querydata.Columns.Add(TempRow8);
            //包装形式
            DataColumn TempRow9 = new DataColumn();
            TempRow9.DataType = System.Type.GetType("System.String");
            TempRow9.ColumnName = "PackageCode";
            Querydata.Columns.Add(TempRow9);
            GridInput _GridInput = (GridInput)this.FindControl("Grid");
            // Single-line mode, reached from the cell-edit handler for the edited row.
            if (TextRow == true)
            {
                DataRow TempRow = Querydata.NewRow();
                TempRow["CusCode"] = this.FindControl("CusCode").Text.Trim();
                TempRow["CusPriceCode"] = this.FindControl("CusPriceCode").Text.Trim();
                // MaterialCode is read without a null check. Callers only reach here after
                // confirming the row's material code is set.
                TempRow["MaterialCode"] = ((GridInput)this.FindControl("Grid"))[IntRow, "MaterialCode"].ToString().Trim();
                // A missing grade or package is sent as an empty string rather than null.
                if (_GridInput[IntRow, "GradeCode"] != null)
                    TempRow["GradeCode"] = ((GridInput)this.FindControl("Grid"))[IntRow, "GradeCode"].ToString().Trim();
                else
                    TempRow["GradeCode"] = "";
                if (_GridInput[IntRow, "PackageCode"] != null)
                    TempRow["PackageCode"] = ((GridInput)this.FindControl("Grid"))[IntRow, "PackageCode"].ToString().Trim();
                else
                    TempRow["PackageCode"] = "";
                TempRow["BillDate"] = this.FindControl("BillDate").Text.Trim();
                if (_GridInput[IntRow, "Quantity"] != null)
                    TempRow["Quantity"] = decimal.Parse(_GridInput[IntRow, "Quantity"].ToString());
                else
                    TempRow["Quantity"] = 0;
                // PriceMode is filled from account settings on load. An empty or non-numeric value
                // makes short.Parse throw here.
                TempRow["PriceMode"] = short.Parse(this.FindControl("PriceMode").Text.Trim());
                Querydata.Rows.Add(TempRow);
            }
            else//先删除原则的数据在插入
            {
                // Whole-grid mode, used when the customer changes in price mode 0. Each data
                // line's material code must be set, because it is read without a null test.
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                {
                    DataRow TempRow = Querydata.NewRow();
                    TempRow["CusCode"] = this.FindControl("CusCode").Text.Trim();
                    TempRow["CusPriceCode"] = this.FindControl("CusPriceCode").Text.Trim();
                    TempRow["MaterialCode"] = ((GridInput)this.FindControl("Grid"))[i, "MaterialCode"].ToString().Trim();
                    if (_GridInput[i, "GradeCode"] != null)
                        TempRow["GradeCode"] = ((GridInput)this.FindControl("Grid"))[i, "GradeCode"].ToString().Trim();
                    else
                        TempRow["GradeCode"] = "";
                    if (_GridInput[i, "PackageCode"] != null)
                        TempRow["PackageCode"] = ((GridInput)this.FindControl("Grid"))[i, "PackageCode"].ToString().Trim();
                    else
                        TempRow["PackageCode"] = "";
                    TempRow["BillDate"] = this.FindControl("BillDate").Text.Trim();
                    if (_GridInput[i, "Quantity"] != null)
                        TempRow["Quantity"] = decimal.Parse(_GridInput[i, "Quantity"].ToString());
                    else
                        TempRow["Quantity"] = 0;
                    TempRow["PriceMode"] = short.Parse(this.FindControl("PriceMode").Text.Trim());
                    Querydata.Rows.Add(TempRow);
                }
            }
            // An empty grid still sends one row with only customer, price group, date and price
            // mode, so the server never gets an empty condition table.
            if (_GridInput.AvailabilityDataRows == 0)
            {
                DataRow TempRow = Querydata.NewRow();
                TempRow["CusCode"] = this.FindControl("CusCode").Text.Trim();
                TempRow["CusPriceCode"] = this.FindControl("CusPriceCode").Text.Trim();
                TempRow["MaterialCode"] = "";
                TempRow["GradeCode"] = "";
                TempRow["PackageCode"] = "";
                TempRow["BillDate"] = this.FindControl("BillDate").Text.Trim();
                TempRow["Quantity"] = 0;
                TempRow["PriceMode"] = short.Parse(this.FindControl("PriceMode").Text.Trim());
                Querydata.Rows.Add(TempRow);
            }

            // Working values reused across result rows; they are reset before each line is
            // recomputed.
            decimal TaxUnitPrice = 0;
            decimal TaxRate = 0;
            decimal Quantity = 0;
            if (PublicServerOperation("Xs_Consign_PricePolicy", Querydata, out Price))
            {
                // The count test reads the table named DataTable, while the loop below reads
                // Tables[0].
                if (Price.Tables["DataTable"].Rows.Count > 0)
                {
                    // The loop index counts result rows of the reply.
                    for (int TempColumn = 0; TempColumn < Price.Tables[0].Rows.Count; TempColumn++)
                    {
                        // In single-line mode every result row is applied to IntRow, so with
                        // several results the last one carrying a non-zero price decides the
                        // values.
                        if (TextRow == true)//明细表刷新标准价
                        {
                            // A policy price that rounds to zero counts as "no standard price".
                            // The row is then left exactly as the user typed it.
                            if (CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["Price"].ToString())) != 0)//有标准价
                            {
                                // PriceStandard keeps the policy price as returned, without the
                                // rate division applied to TaxUnitPrice.
                                _GridInput[IntRow, "PriceStandard"] = CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["Price"].ToString()));

                                if (FindControl("AccRate").Text != null && decimal.Parse(FindControl("AccRate").Text.ToString().Trim()) != 0)
                                {
                                    // The policy price is in local currency, so it is divided by
                                    // the rate to get the document-currency tax-inclusive price.
                                    // Example: policy price 700 at rate 7 gives 100. A zero rate
                                    // skips this branch and so avoids dividing by zero.
                                    _GridInput[IntRow, "TaxUnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["Price"].ToString()) / decimal.Parse(((MyInputText)this.FindControl("AccRate")).Text.ToString().Trim()));
                                    //计算含税金额和金额
                                    TaxUnitPrice = 0;
                                    TaxRate = 0;
                                    Quantity = 0;
                                    if (_GridInput[IntRow, "TaxRate"] != null)
                                        TaxRate = decimal.Parse(_GridInput[IntRow, "TaxRate"].ToString());
                                    if (_GridInput[IntRow, "TaxUnitPrice"] != null)
                                        TaxUnitPrice = decimal.Parse(_GridInput[IntRow, "TaxUnitPrice"].ToString());
                                    if (_GridInput[IntRow, "Quantity"] != null)
                                        Quantity = decimal.Parse(_GridInput[IntRow, "Quantity"].ToString());
                                    // A zero price or zero quantity clears the four money cells,
                                    // as a manual edit of TaxUnitPrice does.
                                    if (TaxUnitPrice == 0 || Quantity == 0)
                                    {
                                        _GridInput[IntRow, "WholeMoney"] = null;
                                        _GridInput[IntRow, "BillMoney"] = null;
                                        _GridInput[IntRow, "UnitPrice"] = null;
                                        _GridInput[IntRow, "TaxMoney"] = null;
                                    }
                                    else
                                    {
                                        if (_GridInput[IntRow, "TaxUnitPrice"] != null && _GridInput[IntRow, "Quantity"] != null)
                                            _GridInput[IntRow, "WholeMoney"] = CommonFunction.MoneyDeci(TaxUnitPrice * Quantity);
                                        if (_GridInput[IntRow, "WholeMoney"] != null)
                                            _GridInput[IntRow, "BillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) / (1 + TaxRate));
                                        if (_GridInput[IntRow, "BillMoney"] != null && _GridInput[IntRow, "Quantity"] != null)
                                            _GridInput[IntRow, "UnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()) / Quantity);
                                        if (_GridInput[IntRow, "BillMoney"] != null && _GridInput[IntRow, "WholeMoney"] != null)
                                            _GridInput[IntRow, "TaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()));
                                    }
                                    // Local amounts are refreshed before LimitePrice is stored.
                                    // LimitePrice is stored as returned, and IfLimitPrice later
                                    // divides it by the rate.
                                    GridChangeFor(_GridInput, IntRow);
                                    //带出最低限定价格
                                    _GridInput[IntRow, "LimitePrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["LimitePrice"].ToString()));
                                }
                                else
                                {
                                    // This branch clears the grid's current row, not IntRow. The
                                    // two are the same row only when the edit came from the
                                    // current row.
                                    _GridInput[_GridInput.Row, "TaxUnitPrice"] = null;
                                    _GridInput[_GridInput.Row, "UnitPrice"] = null;
                                    _GridInput[_GridInput.Row, "BillMoney"] = null;
                                    _GridInput[_GridInput.Row, "TaxMoney"] = null;
                                    _GridInput[_GridInput.Row, "CapWholeMoney"] = null;
                                    _GridInput[_GridInput.Row, "CapBillMoney"] = null;
                                    _GridInput[_GridInput.Row, "CapTaxMoney"] = null;
                                }
                            }
                        }
                        else//增加明细表刷新标准价
                        {
                            // Whole-grid mode repeats the single-line steps for grid row Fixed +
                            // k.
                            if (CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["Price"].ToString())) != 0)//有标准价
                            {
                                // In whole-bill mode, result row k is written to grid row Fixed +
                                // k. The server reply must therefore come back in the order the
                                // rows were sent, one result per grid row.
                                _GridInput[_GridInput.Rows.Fixed + TempColumn, "PriceStandard"] = CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["Price"].ToString()));

                                if (FindControl("AccRate").Text != null && decimal.Parse(FindControl("AccRate").Text.ToString().Trim()) != 0)
                                {
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxUnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["Price"].ToString()) / decimal.Parse(((MyInputText)this.FindControl("AccRate")).Text.ToString().Trim()));
                                    //计算含税金额和金额
                                    TaxUnitPrice = 0;
                                    TaxRate = 0;
                                    Quantity = 0;
                                    if (_GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxRate"] != null)
                                        TaxRate = decimal.Parse(_GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxRate"].ToString());
                                    if (_GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxUnitPrice"] != null)
                                        TaxUnitPrice = decimal.Parse(_GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxUnitPrice"].ToString());
                                    if (_GridInput[_GridInput.Rows.Fixed + TempColumn, "Quantity"] != null)
                                        Quantity = decimal.Parse(_GridInput[_GridInput.Rows.Fixed + TempColumn, "Quantity"].ToString());
                                    if (TaxUnitPrice == 0 || Quantity == 0)
                                    {
                                        _GridInput[_GridInput.Rows.Fixed + TempColumn, "WholeMoney"] = null;
                                        _GridInput[_GridInput.Rows.Fixed + TempColumn, "BillMoney"] = null;
                                        _GridInput[_GridInput.Rows.Fixed + TempColumn, "UnitPrice"] = null;
                                        _GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxMoney"] = null;
                                    }
                                    else
                                    {
                                        if (_GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxUnitPrice"] != null && _GridInput[_GridInput.Rows.Fixed + TempColumn, "Quantity"] != null)
                                            _GridInput[_GridInput.Rows.Fixed + TempColumn, "WholeMoney"] = CommonFunction.MoneyDeci(TaxUnitPrice * Quantity);
                                        if (_GridInput[_GridInput.Rows.Fixed + TempColumn, "WholeMoney"] != null)
                                            _GridInput[_GridInput.Rows.Fixed + TempColumn, "BillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[_GridInput.Rows.Fixed + TempColumn, "WholeMoney"].ToString()) / (1 + TaxRate));
                                        if (_GridInput[_GridInput.Rows.Fixed + TempColumn, "BillMoney"] != null && _GridInput[_GridInput.Rows.Fixed + TempColumn, "Quantity"] != null)
                                            _GridInput[_GridInput.Rows.Fixed + TempColumn, "UnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[_GridInput.Rows.Fixed + TempColumn, "BillMoney"].ToString()) / Quantity);
                                        if (_GridInput[_GridInput.Rows.Fixed + TempColumn, "BillMoney"] != null && _GridInput[_GridInput.Rows.Fixed + TempColumn, "WholeMoney"] != null)
                                            _GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[_GridInput.Rows.Fixed + TempColumn, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[_GridInput.Rows.Fixed + TempColumn, "BillMoney"].ToString()));
                                    }
                                    GridChangeFor(_GridInput, _GridInput.Rows.Fixed + TempColumn);
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "LimitePrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(Price.Tables[0].Rows[TempColumn]["LimitePrice"].ToString()));
                                }
                                else
                                {
                                    // With a zero rate, the row's prices, net, tax and local money
                                    // cells are cleared; WholeMoney is not among them.
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxUnitPrice"] = null;
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "UnitPrice"] = null;
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "BillMoney"] = null;
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "TaxMoney"] = null;
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "CapWholeMoney"] = null;
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "CapBillMoney"] = null;
                                    _GridInput[_GridInput.Rows.Fixed + TempColumn, "CapTaxMoney"] = null;
                                }
                            }
                        }
                    }//for (int TempColumn=0; TempColumn<Price.Tables[0].Rows.Count; TempColumn++)
                }
            }
            else
                MessageWindow.Show(Price.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The reply is disposed on both paths; on failure its Exception table supplied the
            // message above.
            if (Price != null)
                Price.Dispose();
        }


        /// <summary
        /// 判定是否有产品价格小于指定的最低限定价格
        /// </summary>
        private bool IfLimitPrice()
        {
            // The check runs only when the account setting is "1". It stops at the first line
            // whose tax-inclusive price is below the floor price converted by the rate. Example:
            // floor 700 at rate 7 gives 100, so 99 fails.
            if (FindControl("Xs_IfLimitPrice").Text == "1")
            {
                GridInput _GridInput = (GridInput)this.FindControl("Grid");
                // Rows run from Fixed for AvailabilityDataRows rows. With one fixed row and three
                // lines, i runs from 1 to 3, and the message shows that grid index.
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                {
                    decimal iTaxUnitPrice = 0;
                    decimal iTempTaxUnitPrice = 0;
                    if (_GridInput[i, "TaxUnitPrice"] != null)
                        iTaxUnitPrice = decimal.Parse(_GridInput[i, "TaxUnitPrice"].ToString());
                    // Without a floor price or without a rate the floor stays 0, so that line can
                    // never fail the check.
                    if (_GridInput[i, "LimitePrice"] != null)
                        if (FindControl("AccRate").Text.ToString().Trim() != null && FindControl("AccRate").Text.ToString().Trim() != "")
                            iTempTaxUnitPrice = decimal.Parse(_GridInput[i, "LimitePrice"].ToString()) / decimal.Parse(this.FindControl("AccRate").Text.ToString().Trim());
                    if (iTaxUnitPrice < iTempTaxUnitPrice)//提示信息
                    {
                        // The number format uses the account's unit-price decimal count.
                        string iTempString = iTempTaxUnitPrice.ToString("###,###." + new String(Char.Parse("0"), int.Parse(StaticVariable.GetAccInformation("Gy_UnitPriceDecimalDigits"))));
                        // With two unit-price digits the format is "###,###.00", so 99.5 is shown
                        // as 99.50.
                        string iTempString1 = iTaxUnitPrice.ToString("###,###." + new String(Char.Parse("0"), int.Parse(StaticVariable.GetAccInformation("Gy_UnitPriceDecimalDigits"))));
                        MessageWindow.Show("第(" + i + ")行产品的含税单价(" + iTempString1 + ")小于最低单价(" + iTempString + ")！", StaticVariable.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Returning true means a price is too low. SaveButtonOperation then stops
                        // before the line validation and before any server call.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary
        ///  ControlAccRate
        /// </summary>
        private void ControlAccRate()
        {
            //标准汇率不能被修改
            if (int.Parse(FindControl("StandardFlag").Text) == 1)
                ((MyInputText)this.FindControl("AccRate")).ReadOnly = true;
            else
                ((MyInputText)this.FindControl("AccRate")).ReadOnly = false;
        }
		#endregion

		#region 报价单引用
		/// <summary
		/// 销售报价单
		/// </summary>
		private void QuotationButtonOperation()
		{
			//显示列表 带选择框的列表
			Xs_ConsignReferQuotationDsc List = new Xs_ConsignReferQuotationDsc();
			//为SelectData制定数据网格（触发运算刷新等）
			List.GridName = "Grid";
			// The quotation picker is modal. A null SelectData afterwards means nothing was
			// chosen, and the form is left unchanged.
			List.ShowDialog();

			if (List.SelectData == null) return;
			GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
			// The flag brackets the data-source swap so the grid treats the load as referenced
			// data. It is cleared right after.
			_GridInput.ReferenceDataOperation = true;
			_GridInput.GridDataSource = List.SelectData.Tables[0];
            // The source table is renamed to the form's MainTableName after binding and before the
            // same DataSet is passed to BillBrowseData.
            List.SelectData.Tables[0].TableName = this.MainTableName;
			_GridInput.ReferenceDataOperation = false;

			// The referenced header is loaded as well. Edit locks are set for referenced lines,
			// then amounts are recomputed from their prices and totals summed.
			BillBrowseData(List.SelectData,true);
			// Locks are applied after the data load, so UptateInputControlStateData sees the
			// reference codes the load left in the header.
			UptateInputControlStateData();

			// GridReferMoney fills the money columns from the referenced prices before
			// SumOperation runs, so the sum reads the freshly computed cells.
			GridReferMoney();
			// After the sum, the order code field is cleared, so only the quotation code remains
			// as the note's source.
			_GridInput.SumOperation();
            ((MyInputText)FindControl("OrderCode")).Text="";
		}

		/// <summary
		/// 销售订单
		/// </summary>
		private void OrderButtonOperation()
		{
			//显示列表 带选择框的列表
			Xs_ConsignReferOrderDsc List = new Xs_ConsignReferOrderDsc();
			//为SelectData制定数据网格（触发运算刷新等）
			List.GridName = "Grid";
			// Same steps as the quotation reference, using the order picker. At the end the
			// quotation code is cleared instead, so only the order code remains.
			List.ShowDialog();

			if (List.SelectData == null) return;
			GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
			_GridInput.ReferenceDataOperation = true;
			_GridInput.GridDataSource = List.SelectData.Tables[0];
			List.SelectData.Tables[0].TableName = this.MainTableName;
			_GridInput.ReferenceDataOperation = false;

			BillBrowseData(List.SelectData,true);
			UptateInputControlStateData();

			GridReferMoney();
			_GridInput.SumOperation();
            ((MyInputText)FindControl("QuotationCode")).Text="";
		}

		/// <summary
		/// 编辑状态选择判定
		/// </summary>
		private void UptateInputControlStateData()
		{
			// The test is true when either reference code is non-empty, i.e. the lines came from a
			// quotation or order. Such lines lock material, customer-material, price and selection
			// columns, and the customer and currency.
			if ((FindControl("QuotationCode") as MyInputText).Text != "" || (FindControl("QuotationCode") as MyInputText).Text != string.Empty
			    || (FindControl("OrderCode") as MyInputText).Text != "" || (FindControl("OrderCode") as MyInputText).Text != string.Empty)
			{
				GridInput _GridInput = (GridInput) FindControl(this.GridInputName);
				// Referenced mode shows the fixed input row and hides line insertion, so new lines
				// cannot be typed into a referenced note.
				_GridInput.ShowFixedRowInput=true;
				_GridInput.ShowInsert=false;
				// Column 0 is skipped in both loops. Only the listed source columns are locked;
				// quantity and the other columns stay editable.
				for (int i = 1; i < _GridInput.Cols.Count; i ++)
				{
					if (_GridInput.Cols[i].Name == "MaterialCode" || _GridInput.Cols[i].Name == "CusMaterialCode" || _GridInput.Cols[i].Name == "CusMaterialName" || _GridInput.Cols[i].Name == "Select"
						|| _GridInput.Cols[i].Name == "TaxUnitPrice" || _GridInput.Cols[i].Name == "UnitPrice")
						_GridInput.Cols[i].AllowEditing = false;
					else
						_GridInput.Cols[i].AllowEditing = true;
				}
				(this.FindControl("CusCode") as MyInputText).ReadOnly = true;
				(this.FindControl("ForeignCurrCode") as MyInputText).ReadOnly = true;
			}
			else
			{
				// Free-entry mode also re-enables SellTypeCode, which the referenced branch leaves
				// as it was.
				GridInput _GridInput = (GridInput) FindControl(this.GridInputName);
				_GridInput.ShowFixedRowInput=false;
				_GridInput.ShowInsert=true;
				// Free entry: every column except Select is editable.
				for (int i = 1; i < _GridInput.Cols.Count; i ++)
				{
					if (_GridInput.Cols[i].Name == "Select")
						_GridInput.Cols[i].AllowEditing = false;
					else
						_GridInput.Cols[i].AllowEditing = true;
				}
				(this.FindControl("CusCode") as MyInputText).ReadOnly = false;
				(this.FindControl("ForeignCurrCode") as MyInputText).ReadOnly = false;
				((InputComboBox)this.FindControl("SellTypeCode")).Enabled = true;
			}
            //汇率控制
            ControlAccRate();
		}

		/// <summary
		/// 引用金额重新计算
		/// </summary>
		private void GridReferMoney()
		{
			GridInput _GridInput = (GridInput)this.FindControl("Grid");
			// Example: UnitPrice 10, TaxUnitPrice 11.3 and Quantity 10 give BillMoney 100,
			// WholeMoney 113 and TaxMoney 13. Lines without a quantity are skipped entirely.
			for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
			{
				// Net amount = UnitPrice × Quantity and total = TaxUnitPrice × Quantity, each from
				// the referenced prices. Tax is their difference; the net/total split is not
				// re-derived from the tax rate.
				if (_GridInput[i, "Quantity"] != null)
				{
					//公式字段
					//计算金额
					if (_GridInput[i, "UnitPrice"] != null && _GridInput[i, "Quantity"] != null)
						_GridInput[i, "BillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[i, "UnitPrice"].ToString()) * decimal.Parse(_GridInput[i, "Quantity"].ToString()));
					//计算含税金额
					if (_GridInput[i, "TaxUnitPrice"] != null && _GridInput[i, "Quantity"] != null)
						_GridInput[i, "WholeMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[i, "TaxUnitPrice"].ToString()) * decimal.Parse(_GridInput[i, "Quantity"].ToString()));
					//计算税额
					if (_GridInput[i, "WholeMoney"] != null && _GridInput[i, "BillMoney"] != null)
						_GridInput[i, "TaxMoney"] =  CommonFunction.MoneyDeci(decimal.Parse(_GridInput[i, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[i, "BillMoney"].ToString()));
					//在做一遍本位币的相关换算
					GridChangeFor(_GridInput, i);
				}
			}
		}
		#endregion

		#region 报价单引用菜单事件处理
		private void ReferQuotation_Click(object sender, System.EventArgs e)
		{
			QuotationButtonOperation();
		}
		private void ReferOrder_Click(object sender, System.EventArgs e)
		{
			OrderButtonOperation();
		}
		#endregion
   
        #region 信用控制
        #region>>>>>判定函数
        /// <summary>
        /// Returns true when the operation may go on. It sends the customer code and the sum of all
        /// lines' CapWholeMoney to the server credit check. A true ReturnValue makes the account
        /// setting decide whether to ask, block or pass.
        /// </summary>
        private bool CreditControlOperation()
        {
            DataSet ds;
            // Credit control is skipped when the flag is "0" or "False".
            if (FindControl("CreditControl").Text.Trim() == "0" || FindControl("CreditControl").Text.Trim() == "False")
                return true;

            //查询条件数据表
            DataTable QueryConditionDataTable = new DataTable("QueryCondition");
            DataColumn QueryCondition = new DataColumn();
            //客户编码
            QueryCondition.DataType = System.Type.GetType("System.String");
            QueryCondition.ColumnName = "CusCode";
            QueryConditionDataTable.Columns.Add(QueryCondition);


            // The variable is reused for a second, new DataColumn, because the first one already
            // belongs to the table.
            QueryCondition = new DataColumn();
            //本位币含税金额
            QueryCondition.DataType = System.Type.GetType("System.Decimal");
            QueryCondition.ColumnName = "CapWholeMoney";
            QueryConditionDataTable.Columns.Add(QueryCondition);

            //数据表
            GridInput _GridInput = (GridInput)this.FindControl("Grid");
            decimal Temp = 0;
            DataRow QueryConditionTempRow1 = QueryConditionDataTable.NewRow();
            //客户编码控制
            QueryConditionTempRow1["CusCode"] = this.FindControl("CusCode").Text.Trim();
            // With no lines the amount sent is 0. For example, lines of 700 and 300 plus one empty
            // line send 1000.
            if (_GridInput.AvailabilityDataRows == 0)
                QueryConditionTempRow1["CapWholeMoney"] = 0;
            else
            {
                // The amount checked is the sum of all lines' local-currency totals. Empty cells
                // count as zero.
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                {
                    if (_GridInput[i, "CapWholeMoney"] != null)
                        Temp = Temp + decimal.Parse(_GridInput[i, "CapWholeMoney"].ToString());
                }
                QueryConditionTempRow1["CapWholeMoney"] = Temp;
            }
            QueryConditionDataTable.Rows.Add(QueryConditionTempRow1);
            if (PublicServerOperation("Xs_Consign_CreditControl", QueryConditionDataTable, out ds))
            {
                //无限制正常控制
                if (ds.Tables["DataTable"].Rows.Count > 0)
                {

                    //量值转指定类型
                    if (Boolean.Parse(ds.Tables["DataTable"].Rows[0]["ReturnValue"].ToString()))
                    {
                        // Setting "1" only warns, and the user may continue. Setting "2" blocks
                        // the operation. Any other setting lets it through.
                        if (StaticVariable.GetAccInformation("Xs_CreditControl") == "1")//提醒可以保存
                        {
                            // Yes continues and No stops; the server's message is shown with a
                            // continue question appended.
                            if (MessageWindow.Show(ds.Tables["DataTable"].Rows[0]["ReturnMessage"].ToString().Trim() + "是否继续！",
                                StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                return true;
                            else
                                return false;//用户控制
                        }
                        if (StaticVariable.GetAccInformation("Xs_CreditControl") == "2")//禁止保存
                        {
                            MessageWindow.Show(ds.Tables["DataTable"].Rows[0]["ReturnMessage"].ToString().Trim() + "禁止交易！",
                                StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;//不需要做进一步处理
                        }
                    }
                    else
                        return true;
                }
            }
            else
                MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                     StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (ds != null)
                ds.Dispose();
            // An error reply from the server, or an empty result, does not block the operation.
            return true;
		}
		#endregion
		#endregion

        #region 打印浏览操作
        /// <summary
        /// 打印预览操作
        /// </summary>
        private void PrinButtonOperation(bool PrivewPrint)
        {
            //打印处理接口
            CommonProcess Print = new CommonProcess();
            GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
            //template为模板名称
            string template = "销售发货单";
            Print.ShowPrint(template, this, this.FindControl(this.GridInputName), PrivewPrint, true);
            // Only a real print marks the note printed on the server and disables Print. Preview
            // changes nothing.
            if (!PrivewPrint)
            {
                // Print is disabled right after printing, before the server call. A reload whose
                // PrintFlag is not False enables it again, and so does Reprint.
                PrtButton.Enabled = false;
                // Row 0 is the header row, so without a current data line the printed flag is not
                // sent.
                if (_GridInput.Row == 0) return;
                DataTable SelectData = new DataTable("SelectDataTable");
                SelectData.Columns.Add("ConsignMainID", typeof(int));
                DataRow rw = SelectData.NewRow();
                // The current line's main ID text is parsed with int.Parse, so that line must
                // already be saved.
                rw["ConsignMainID"] = int.Parse(_GridInput[_GridInput.Row, "ConsignMainID"].ToString());
                SelectData.Rows.Add(rw);
                AccessDataSet accessData = new AccessDataSet();
                DataSet ds = accessData.CreatInDataSet("Xs_Consign_Print");
                ds.Tables.Add(SelectData);
                DataSet TransferData;
                if (StaticVariable.sZENLEREXWebService.Execute(ds, out TransferData))
                {
                    this.BrowseOperation();
                }
                else
                    MessageWindow.Show(TransferData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (TransferData != null)
                    TransferData.Dispose();
            }
            
           
        }
        /// <summary重打操作
        /// 
        /// </summary>
        private void PrtFlagButtonOperation()
        {
            // Reprint re-enables Print locally, then clears the printed flag on the server for the
            // current line's note.
            PrtButton.Enabled = true;
            GridInput _GridInput = (GridInput)this.FindControl(this.GridInputName);
            // Print stays enabled even when no line is current and nothing is sent.
            if (_GridInput.Row == 0) return;
            DataTable SelectData = new DataTable("SelectDataTable");
            SelectData.Columns.Add("ConsignMainID", typeof(int));
            DataRow rw = SelectData.NewRow();
            rw["ConsignMainID"] = int.Parse(_GridInput[_GridInput.Row, "ConsignMainID"].ToString());
            SelectData.Rows.Add(rw);
            AccessDataSet accessData = new AccessDataSet();
            DataSet ds = accessData.CreatInDataSet("Xs_Consign_PrintFlag");
            ds.Tables.Add(SelectData);
            DataSet PrintFlagData;
            if (StaticVariable.sZENLEREXWebService.Execute(ds, out PrintFlagData))
            {
                // A successful reset reloads the note, and BrowseOperation then sets Print again
                // from the reloaded PrintFlag.
                this.BrowseOperation();
            }
            else
                MessageWindow.Show(PrintFlagData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (PrintFlagData != null)
                PrintFlagData.Dispose();
        }

        #endregion

        #region 预警操作
        /// <summary预警操作
        /// 
        /// </summary>
        private void PresentimentButtonOperation()
        {
            // A blank query condition means no note is loaded, so no warning request is sent.
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK ,MessageBoxIcon.Error);
            else
            {
                // The note code is appended to a copy of the query condition for the warning
                // request.
                DataTable Querydata=this.QueryCondition.Copy();
                DataRow TempRow = Querydata.NewRow();
                TempRow["Name"] = "ConsignCode";
                TempRow["Value"] = FindControl("ConsignCode").Text.ToString().Trim();
                Querydata.Rows.Add(TempRow);

                DataSet ds;

                //预警(传递服务调用)
                if(this.PublicServerOperation("Xs_Consign_Presentiment",Querydata,out ds))
                {
                    //预警标记
                    (FindControl("PresentimentFlag") as InputCheckBox).Checked = true;
                    // The warning flag is set on screen only; the note is not reloaded after the
                    // warning.
                    MessageWindow.Show("预警完成！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
                else
                {
                    MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    if (ds != null)
                        ds.Dispose();
                }
            }
        }
        #endregion
	}
}
