/*
 * Shows a sales dispatch bill inside the FrmBill framework, lets the user browse between bills,
 * and records a receipt against the current one. InitializeComponent sets the framework codes: the
 * query operation is Xs_Consign_QueryOne, the update operation is Xs_Consign_Disp, and
 * ConsignMainID is the query key. Toolbar clicks and key presses both go to the same operation
 * methods. Each of those methods changes OperationState (0 new, 1 receipt/edit, 2 browse), and the
 * OperationStateChange handler then resets the toolbar through ToolState. Browsing loads the bill
 * from the server and retitles the form from the PreFlag checkbox. Editing receipt quantities in
 * the grid recalculates the row's assistant quantity, tax-inclusive and tax-exclusive amounts,
 * tax, and accounting-currency amounts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// Xs_ConsignDispBill 的摘要说明。
	/// </summary>
	public class Xs_ConsignDispBill : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// Toolbar buttons; the Tag string set on each one in InitializeComponent is the key that
		/// toolBarBase_ButtonClick switches on, so a renamed Tag silently stops its button from
		/// working.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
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
        private System.Windows.Forms.ToolBarButton OpenButton;
		private System.Windows.Forms.ToolBarButton ReferButton;
		/// <summary>
		/// Designer container for components; Dispose releases it only when disposing is true and
		/// it has been created.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the toolbar and binds the framework codes and event handlers; the form loads no
		/// data until its Load event runs.
		/// </summary>
		public Xs_ConsignDispBill()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose; the base class is
			// called in every case so it can release its own resources.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_ConsignDispBill));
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
            this.ReferButton = new System.Windows.Forms.ToolBarButton();
            this.OpenButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.SaveButton,
            this.QuitButton,
            this.toolBarButton3,
            this.CheckButton,
            this.AbandonCheckButton,
            this.toolBarButton1,
            this.ReferButton,
            this.OpenButton,
            this.toolBarButton4,
            this.HeadRowButton,
            this.TopRowButton,
            this.DownRowButton,
            this.EndRowButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(678, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 0;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            this.AddButton.Visible = false;
            // 
            // UpdateButton
            // 
            this.UpdateButton.ImageIndex = 1;
            this.UpdateButton.Tag = "UpdateButton";
            this.UpdateButton.Text = "回执";
            this.UpdateButton.ToolTipText = "回执当前单据(F3)";
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 3;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删除";
            this.DelButton.Visible = false;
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
            this.toolBarButton1.Visible = false;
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
            this.toolBarButton3.Visible = false;
            // 
            // AbandonCheckButton
            // 
            this.AbandonCheckButton.ImageIndex = 6;
            this.AbandonCheckButton.Tag = "AbandonCheckButton";
            this.AbandonCheckButton.Text = "弃审";
            this.AbandonCheckButton.Visible = false;
            // 
            // CheckButton
            // 
            this.CheckButton.ImageIndex = 5;
            this.CheckButton.Tag = "CheckButton";
            this.CheckButton.Text = "审核";
            this.CheckButton.Visible = false;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 12;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ReferButton
            // 
            this.ReferButton.ImageIndex = 7;
            this.ReferButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.ReferButton.Tag = "ReferButton";
            this.ReferButton.Text = "引用";
            this.ReferButton.Visible = false;
            // 
            // OpenButton
            // 
            this.OpenButton.Tag = "OpenButton";
            this.OpenButton.Text = "打开";
            this.OpenButton.Visible = false;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Xs_ConsignDispBill
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "ConsignCode";
            this.BillIDObjectCode = "ConsignMainID";
            this.BillIdNumberCode = "1450";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Xs_ConsignDispEdit";
            this.Name = "Xs_ConsignDispBill";
            this.QueryConditionObjectCode = "ConsignMainID";
            this.ServerQueryOperationObjectCode = "Xs_Consign_QueryOne";
            this.ServerUpdateOperationObjectCode = "Xs_Consign_Disp";
            this.Text = "FrmBill---新增";
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Xs_ConsignDispBill_InputGridCellEditChange);
            this.OperationStateChange += new System.EventHandler(this.Xs_ConsignDispBill_OperationStateChange);
            this.Load += new System.EventHandler(this.Xs_ConsignDispBill_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Xs_ConsignDispBill_KeyDown);
            this.ResumeLayout(false);

        }
		#endregion

		#region 工具栏按钮状态设置
		/// <summary>
		/// ToolState 工具栏状态变化
		/// </summary>
		private void ToolState()
		{  
			// Enables toolbar buttons for the current OperationState: new (0) and receipt (1)
			// allow only Save and Quit, and new also allows Refer; browse (2) enables navigation,
			// update, check and delete. Any other value leaves the buttons as they were.
			switch(OperationState)
			{  
				case 0: //新增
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
					ReferButton.Enabled = true;
					OpenButton.Enabled = false;
					break;   
				case 1: //编辑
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
					ReferButton.Enabled = false;
					OpenButton.Enabled = false;
					break;   
				case 2: //浏览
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
					ReferButton.Enabled = false;
					OpenButton.Enabled = false;
					break;
			}
		}
		#endregion

		#region 操作

		#region 浏览调用方法
		/// <summary>
		/// BrowseOperation 浏览调用方法
		/// </summary>
		private void BrowseOperation()
		{  
			DataSet ds;
			// Loads the bill selected by the framework's query condition; on success the data set
			// is shown through BillBrowseData, and the second argument false must be supplied by
			// the developer for this bill type.
			if(QueryOperation(ServerQueryOperationObjectCode,out ds)==true)
			{   
				BillBrowseData(ds,false);              //单据类型开发人员必须给出第二个参数
			}
			else
			{    
				// On a failed query in browse state, the input controls are restored so stale data
				// is not left on screen.
				if(OperationState==2)		
				{  
					BillInputControlResume();
				}
				// A failed query returns its error text in the Exception table; with no data set
				// at all, the failure is silent.
				if(ds!=null)
				{ 
					MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			// The data set is disposed on both paths, then the title is refreshed because the
			// loaded bill may have a different PreFlag value.
			if(ds!=null)
			{
				ds.Dispose();
			}
            PreFlagChange();
		}
		#endregion

		#region 保存按钮操作
		/// <summary>
		/// SaveButtonOperation 保存按钮编辑调用方法
		/// </summary>
		private void SaveButtonOperation()
		{ 
			// Nothing is sent to the server unless the framework's input validation passes.
			if(BillDataValidity()==false)
			{ 
				return;                                     
			}
			DataSet ds;
			// GetBillData is read once here and the same snapshot is passed to whichever save
			// operation the state selects.
			DataSet RetDS = GetBillData;
			// State 0 inserts and state 1 (a receipt started by UpdateButtonOperation) updates
			// through Xs_Consign_Disp; in browse state no branch matches and the save does
			// nothing.
			switch (OperationState)
			{ 
				//
				// 根据不同情况来选择新增或修改操作
				//
				
				case 0:
					//
					//新增
					//
					if(SaveOperation(ServerInsertOperationObjectCode,RetDS,out ds)==true)
					{ 
						// Setting OperationState fires OperationStateChange, which resets the
						// toolbar to browse mode.
						OperationState = 2;					//新增，保存成功后，进入浏览状态
					}
					else
					{  
						// On failure the state is unchanged, so the user stays in edit mode and
						// can correct the data and save again.
						MessageWindow.Show(ds.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
					}
					break;
				case 1: 
					//
					//修改
					//
					if(SaveOperation(ServerUpdateOperationObjectCode,RetDS,out ds)==true)
					{   
						OperationState = 2;                //修改，保存成功后，进入浏览状态
					}
					else
					{  
						MessageWindow.Show(ds.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
			}		
		}
		#endregion

		#region 删除按钮操作
		/// <summary>
		/// DelButtonOperation 删除按钮操作，删除节点时注意节点间的参照关系
		/// </summary>
		private void DelButtonOperation()
		{ 
			DataSet ds;
			//
			//进行单据控制判断
			//
			if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
			{  
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else if( FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null" )
			{ 
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{   
				// Deleting is possible only while the framework holds a query condition; without
				// one, the method returns with no message.
				if(QueryCondition==null)
				{  
					return;
				}
				if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
				{ 
					return;
				}
				// After a successful delete the inputs are cleared, and the next bill is browsed
				// only if the framework still has a query condition.
				if(DeleteOperation(ServerDelOperationObjectCode,out ds)==true)
				{ 
					BillInputControlResume();
					// QueryCondition is checked again because the delete may have left no bill to
					// show.
					if(QueryCondition!=null)
					{ 
						BrowseOperation();
					}
				}
				else
				{ 
					MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
		#endregion

		#region 修改按钮操作
		/// <summary>
		/// Starts a receipt: a bill must be loaded, which is judged by ConsignMainID being
		/// non-empty.
		/// </summary>
		private void UpdateButtonOperation()
		{
			if(FindControl(QueryConditionObjectCode).Text.Trim() == "")
			{  
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{   
				// The state is set before the fields are filled, so OperationStateChange has
				// already switched the toolbar and PreFlagChange shows the receipt title.
				OperationState = 1;   
                PreFlagChange();
				// Stamps the receiver code, name and current time from StaticVariable into the
				// bill; saving then sends them through the update operation.
				FindControl("Receiver").Text = StaticVariable.OperationUserCode;
				FindControl("ReceiverName").Text = StaticVariable.OperationUserName;
				FindControl("ReceiveDate").Text = StaticVariable.NewDateTime.ToString();
			}
		}
		#endregion

		#region 放弃按钮操作
		/// <summary>
		/// QuitButtonOperation 取消按钮操作
		/// </summary>
		private void QuitButtonOperation()
		{
			//
			//单据界面在录入和修改操作状态下取消时要恢复到操作前的状态
			//
			OperationState = 2;	
			// Leaves edit mode by resetting the inputs and reloading the current bill from the
			// server, which discards any unsaved receipt entries.
			BillInputControlResume();
			if(QueryCondition!=null)
			{  
				BrowseOperation();       //在有查询条件的前提下刷新界面
			}
		}
		#endregion

		#region 首张按钮操作
		/// <summary>
		/// HeadRowButtonOperation 首张按钮操作
		/// </summary>
		private void HeadRowButtonOperation()
		{  
			// HeadPage, EndPage, TopPage and DownPage return true only when they move to another
			// bill, and only then is the bill reloaded.
			if(HeadPage()==true)
			{   
				BrowseOperation();
			}
		}
		#endregion

		#region 末张按钮操作
		/// <summary>
		/// EndRowButtonOperation 末张按钮操作
		/// </summary>
		private void EndRowButtonOperation()
		{
			if(EndPage()==true)
			{  
				BrowseOperation();
			}
		}
		#endregion

		#region 上张按钮操作
		/// <summary>
		/// TopRowButtonOperation 上张按钮操作
		/// </summary>
		private void TopRowButtonOperation()
		{   
			// When no previous bill is available, the form falls back to the first bill, so
			// pressing Previous at the start still refreshes the view.
			if(TopPage()==true)
			{  
				BrowseOperation();
			}
			else if(HeadPage()==true)
			{  
				BrowseOperation();
			}
		}
		#endregion

		#region 下张按钮操作
		/// <summary>
		/// DownRowButtonOperation 下张按钮操作
		/// </summary>
		private void DownRowButtonOperation()
		{    
			// When no next bill is available, the form falls back to the last bill.
			if(DownPage()==true)
			{   
				BrowseOperation();
			}
			else if(EndPage()==true)
			{  
				BrowseOperation();
			}
		}
		#endregion

		#region 自动获取单据编码
		/// <summary>
		/// GetBillIdCodeOperation 自动获取单据编码
		/// </summary>
		private void GetBillIdCodeOperation()
		{
			// Requests a bill number for number type 1450 based on the BillDate text; on success
			// the returned code fills ConsignCode and the id fills ConsignMainID.
			string IdNumber;
			string Code;
			//
			//自动获取单据编码
			//
			if(GetBillIdCode(BillIdNumberCode,	
							FindControl(GetKyYearPeriodDateObjectCode).Text,
							"",
							false,
							out IdNumber,
							out Code
							)==true)
			{ 
				// If GetBillIdCode fails, both fields keep their previous values.
				FindControl(BillCodeObjectCode).Text = Code;
				FindControl(BillIDObjectCode).Text = IdNumber;
			}
		}

		/// <summary>
		/// 单据日期发生变化时调用业务单据单号自动获取的方法。
		/// 但这种做法不适应于单据制作和库存下账的日期不一致情况
		/// </summary>
		/// <param name="sender">日历控件</param>
		/// <param name="e">事件参数</param>
		private void RefreshBillIdCode(Object sender, EventArgs e)
		{ 
			// Event-handler form of GetBillIdCodeOperation, matching the sender and EventArgs
			// signature that a date control's change event uses.
			GetBillIdCodeOperation();
		}

		#endregion

		#endregion

		#region 事件

		#region 操作状态变化事件
		/// <summary>
		/// Runs on every OperationState assignment: the toolbar is refreshed first, and a new bill
		/// number is requested only when entering new state.
		/// </summary>
		private void Xs_ConsignDispBill_OperationStateChange(object sender, System.EventArgs e)
		{  
			ToolState();
			if(OperationState==0)
			{  
				GetBillIdCodeOperation();		//是新增操作时调用获取编码的方法
			}
		}
		#endregion
			
		#region 工具栏按钮事件
		/// <summary>
		/// toolBar按钮事件响应方法
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{  
			//
			//基于该模板的标准界面：新增编辑浏览形式，若只是浏览表单，则将新增，编辑按钮置为Visable=false
			//

			if(e.Button.Tag == null)  return;
			// Dispatch is by Tag rather than by button reference; buttons with no case (Delete,
			// Check, Refer, Open) do nothing here.
			string sTag=e.Button.Tag.ToString();
			switch(sTag)
			{
				case "AddButton": //新增
					OperationState = 0;
					break;
				case "UpdateButton": //修改
					UpdateButtonOperation();
					break;
				case "QuitButton": //放弃
					QuitButtonOperation();
					break;
				case "SaveButton": //保存
					SaveButtonOperation();
					break;
				case "HeadRowButton": //首张
					HeadRowButtonOperation();
					break;
				case "EndRowButton": //末张
					EndRowButtonOperation();
					break;
				case "TopRowButton": //上张
					TopRowButtonOperation();
					break;
				case "DownRowButton": //下张
					DownRowButtonOperation();
					break;
				case "SysHelpButton": //帮助
					SendKeys.Send("{F1}");  
					break;
				case "ExitButton": //退出
					this.Close();
					break;
			}
		}
		#endregion

		#region 界面加载事件
		private void Xs_ConsignDispBill_Load(object sender, System.EventArgs e)
		{
			ToolState();
			// Loads data on open when the form starts in browse state or the framework's Copy flag
			// is set; Copy is cleared afterwards so it acts only once.
			if( OperationState==2 || Copy )
			{ 
				BrowseOperation();
				Copy = false;
			}
			
			// Fills PriceMode from the account setting Xs_IfPrice each time the form loads.
			FindControl("PriceMode").Text = StaticVariable.GetAccInformation("Xs_IfPrice");
            PreFlagChange();
		}


		/// <summary>
		/// Keyboard shortcuts mirror the toolbar and act only when the matching button is enabled,
		/// so the shortcuts follow the rules set in ToolState; navigation keys also require Ctrl.
		/// </summary>
		private void Xs_ConsignDispBill_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F5:  //F5: 新增
					if(AddButton.Enabled) OperationState = 0; 
					break; 
				case Keys.F3:  //F3: 回执
					if(UpdateButton.Enabled) UpdateButtonOperation();
					break;
				case Keys.F6:  //F6: 保存
					if(SaveButton.Enabled) SaveButtonOperation();	
					break; 
				case Keys.PageDown: //Ctrl+PageDown: 下张
					// ModifierKeys reads the live keyboard state rather than e.Modifiers.
					if((ModifierKeys & Keys.Control) == Keys.Control && DownRowButton.Enabled) DownRowButtonOperation();
					break; 
				case Keys.PageUp:  //Ctrl+PageUp: 上张
					if((ModifierKeys & Keys.Control) == Keys.Control && TopRowButton.Enabled) TopRowButtonOperation();
					break; 
				case Keys.Home:  //Ctrl+Home: 首张
					if((ModifierKeys & Keys.Control) == Keys.Control && HeadRowButton.Enabled) HeadRowButtonOperation();
					break; 
				case Keys.End:  //Ctrl+End: 末张
					if((ModifierKeys & Keys.Control) == Keys.Control && EndRowButton.Enabled) EndRowButtonOperation();
					break; 
				case Keys.F1:  //F1: 帮助
					break; 
				default:
					break; 
			} 
		}
		#endregion
		#endregion
        /// <summary>
        /// 各行数量变化时处理各行金额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Xs_ConsignDispBill_InputGridCellEditChange(object sender, GridInput.RowChangeEventArgs e)
        {

            // Keeps a row's two receipt quantities in step through ConverRate and then reprices
            // the row.
            ZENLEREX.Win.UserControl.GridInput GridInput = (GridInput)sender;
            // Example: RecQuantity 12 with ConverRate 4 gives RecAssiQuantity 3 (after NumberDeci
            // rounding); a RecQuantity of 0 or empty clears RecAssiQuantity.
            if (e.ColumnName == "RecQuantity")
            {
                decimal decTemp = new decimal(0);
                if (GridInput[e.Row, "RecQuantity"] != null)
                    decTemp = decimal.Parse(GridInput[e.Row, "RecQuantity"].ToString());
                if (decTemp == 0)
                    GridInput[e.Row, "RecAssiQuantity"] = null;
                else if (GridInput[e.Row, "ConverRate"] != null)
                {
                    // With a zero ConverRate there is no division, and RecAssiQuantity keeps its
                    // old value.
                    if (decimal.Parse(GridInput[e.Row, "ConverRate"].ToString()) != 0)
                        GridInput[e.Row, "RecAssiQuantity"] = CommonFunction.NumberDeci(decTemp / decimal.Parse(GridInput[e.Row, "ConverRate"].ToString()));
                }
                GridChangePrice(GridInput, e.Row, decTemp);
            }
            // Reverse direction: RecAssiQuantity 3 with ConverRate 4 sets RecQuantity to 12.
            if (e.ColumnName == "RecAssiQuantity")
            {
                decimal rate = new decimal(0);
                decimal decTemp = new decimal(0);
                if (GridInput[e.Row, "ConverRate"] != null)
                    rate = decimal.Parse(GridInput[e.Row, "ConverRate"].ToString());
                if (GridInput[e.Row, "RecAssiQuantity"] != null)
                    decTemp = decimal.Parse(GridInput[e.Row, "RecAssiQuantity"].ToString());
                // If the rate or the assistant quantity is zero: rows with no AssiUnitCode clear
                // only the assistant quantity, while rows with an assistant unit clear both
                // quantities, and no repricing happens.
                if (rate == 0 || decTemp == 0)
                    if (GridInput[e.Row, "AssiUnitCode"] == null || GridInput[e.Row, "AssiUnitCode"].ToString().Trim() == "")
                        GridInput[e.Row, "RecAssiQuantity"] = null;
                    else
                    {
                        GridInput[e.Row, "RecQuantity"] = null;
                        GridInput[e.Row, "RecAssiQuantity"] = null;
                    }
                else
                {
                    if (GridInput[e.Row, "ConverRate"] != null)
                    {
                        if (decimal.Parse(GridInput[e.Row, "ConverRate"].ToString()) != 0)
                            GridInput[e.Row, "RecQuantity"] = CommonFunction.NumberDeci(decTemp * decimal.Parse(GridInput[e.Row, "ConverRate"].ToString()));
                    }
                    // The assistant quantity is passed as DecTemp, and GridChangePrice tests it
                    // only for zero; the amounts are worked out from the RecQuantity set just
                    // above.
                    GridChangePrice(GridInput, e.Row, decTemp);
                }
            }
        }
        /// <summary>
        /// Converts row amounts using the header AccRate: RecWholeMoney 113, RecBillMoney 100 and
        /// AccRate 7 give 791, 700 and a converted tax of 91.
        /// </summary>
        private void GridChangeFor(GridInput _GridInput, int IntRow)
        {
            // A non-empty AccRate must parse as a decimal, because decimal.Parse is applied to it
            // directly.
            if (FindControl("AccRate").Text.ToString().Trim() != null && FindControl("AccRate").Text.ToString().Trim() != "")
            {
                if (_GridInput[IntRow, "RecWholeMoney"] != null)
                    _GridInput[IntRow, "RecCapWholeMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "RecWholeMoney"].ToString()) * decimal.Parse(FindControl("AccRate").Text.ToString().Trim()));
                else
                    _GridInput[IntRow, "RecCapWholeMoney"] = null;
                if (_GridInput[IntRow, "RecBillMoney"] != null)
                    _GridInput[IntRow, "RecCapBillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "RecBillMoney"].ToString()) * decimal.Parse(FindControl("AccRate").Text.ToString().Trim()));
                else
                    _GridInput[IntRow, "RecCapBillMoney"] = null;
                if (_GridInput[IntRow, "RecCapWholeMoney"] != null && _GridInput[IntRow, "RecCapBillMoney"] != null)
                    _GridInput[IntRow, "RecCapTaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "RecCapWholeMoney"].ToString()) - decimal.Parse(_GridInput[IntRow, "RecCapBillMoney"].ToString()));
                else
                    _GridInput[IntRow, "RecCapTaxMoney"] = null;
            }
            else
            {
                // With no AccRate, all three converted amounts are cleared rather than left stale.
                _GridInput[IntRow, "RecCapWholeMoney"] = null;
                _GridInput[IntRow, "RecCapBillMoney"] = null;
                _GridInput[IntRow, "RecCapTaxMoney"] = null;
            }
        }

        //数量发生变化时处理金额
        /// <summary>
        /// GridChangePrice
        /// </summary>
        /// <param name="_GridInput"></param>
        /// <param name="IntRow"></param>
        /// <param name="DecTemp"></param>
        private void GridChangePrice(GridInput _GridInput, int IntRow, decimal DecTemp)
        {
            // Recomputes a row's amounts from TaxUnitPrice, RecQuantity and TaxRate, where TaxRate
            // is a fraction (0.13 means 13%); DecTemp only decides whether the amounts are
            // cleared.
            decimal decTemp = new decimal(0);
            decimal decRate = new decimal(0);

            decimal Quantity = new decimal(0);
            if (_GridInput[IntRow, "TaxRate"] != null)
                decRate = decimal.Parse(_GridInput[IntRow, "TaxRate"].ToString());
            if (_GridInput[IntRow, "RecQuantity"] != null)
                Quantity = decimal.Parse(_GridInput[IntRow, "RecQuantity"].ToString());

            // A non-zero TaxUnitPrice is used as the price; otherwise it is derived from
            // RecWholeMoney divided by the quantity and written back, for example 113 / 10 = 11.3.
            if (_GridInput[IntRow, "TaxUnitPrice"] != null && decimal.Parse(_GridInput[IntRow, "TaxUnitPrice"].ToString()) != 0)
                decTemp = decimal.Parse(_GridInput[IntRow, "TaxUnitPrice"].ToString());
            else if (_GridInput[IntRow, "RecWholeMoney"] != null && Quantity != 0)
            {
                decTemp = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[IntRow, "RecWholeMoney"].ToString()) / Quantity);
                _GridInput[IntRow, "TaxUnitPrice"] = decTemp;
            }
            // A zero quantity clears all four amount columns, but GridChangeFor still runs
            // afterwards and clears the converted columns.
            if (DecTemp == 0)
            {
                _GridInput[IntRow, "RecBillMoney"] = null;
                _GridInput[IntRow, "RecWholeMoney"] = null;
                _GridInput[IntRow, "UnitPrice"] = null;
                _GridInput[IntRow, "RecTaxMoney"] = null;
            }
            else
                if (_GridInput[IntRow, "RecQuantity"] != null)
                {
                    // Example: TaxUnitPrice 11.3 times quantity 10 gives RecWholeMoney 113.
                    if (_GridInput[IntRow, "TaxUnitPrice"] != null)
                        _GridInput[IntRow, "RecWholeMoney"] = CommonFunction.MoneyDeci(decTemp * Quantity);
                    // Tax is removed by dividing by 1 + TaxRate: 113 / 1.13 = 100; each later step
                    // runs only if its source cell is non-null.
                    if (_GridInput[IntRow, "RecWholeMoney"] != null)
                        _GridInput[IntRow, "RecBillMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "RecWholeMoney"].ToString()) / (new decimal(1) + decRate));
                    // UnitPrice 100 / 10 = 10, and then RecTaxMoney is 113 - 100 = 13.
                    if (_GridInput[IntRow, "RecBillMoney"] != null)
                        _GridInput[IntRow, "UnitPrice"] = CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[IntRow, "RecBillMoney"].ToString()) / Quantity);
                    if (_GridInput[IntRow, "RecWholeMoney"] != null && _GridInput[IntRow, "RecBillMoney"] != null)
                        _GridInput[IntRow, "RecTaxMoney"] = CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "RecWholeMoney"].ToString()) - decimal.Parse(_GridInput[IntRow, "RecBillMoney"].ToString()));
                }

            GridChangeFor(_GridInput, IntRow);
        }

        /// <summary>
        /// Sets the window caption and the Title control from the PreFlag checkbox; the
        /// opening-balance wording is used when it is checked, and the receipt wording only in
        /// state 1.
        /// </summary>
        private void PreFlagChange()
        {
            InputCheckBox t1 = (InputCheckBox)FindControl("PreFlag");
            // FindControl("PreFlag") must return an InputCheckBox, otherwise the cast throws.
            if (t1.Checked.ToString().Trim() == "True")
            {
                if (OperationState != 1)
                    this.Text = "期初销售发货单---浏览";
                else
                    this.Text = "期初销售发货单---回执";
                FindControl("Title").Text = "期初销售发货单";
            }
            else
            {
                if (OperationState != 1)
                    this.Text = "销售发货单---浏览";
                else
                    this.Text = "销售发货单---回执";
                FindControl("Title").Text = "销售发货单";
            }
        }
	}
}
