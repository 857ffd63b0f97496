/*
 * A send-record bill form that drives the base FrmBill through the server operation codes set in
 * InitializeComponent: query, insert, update, delete, check and abandon-check. Toolbar clicks and
 * shortcut keys are dispatched on each button's Tag string and first pass through
 * SecurityOperation. OperationState 0 means add, 1 means edit and 2 means browse. The
 * OperationStateChange handler resets the toolbar for each state and then gets a new bill id and
 * code for add, or applies the check status for browse. A bill counts as checked when the Checker
 * control holds text other than an empty string or "null". Quoting opens Ft_SendExportDsc and
 * loads the returned rows into the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// 发货记录单据
	/// </summary>
	public class Ft_SendRecordBill : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// toolBarBase_ButtonClick and SecurityOperation switch on the Tag strings set in
		/// InitializeComponent, not on these field names. Changing a Tag breaks the dispatch.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		/// <summary>
		/// toolBarButton1 to toolBarButton5 are separators with no Tag.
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
		private System.Windows.Forms.ToolBarButton QuoteButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton FinishButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		/// <summary>
		/// Attached only as QuoteButton's DropDownMenu.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.ToolBarButton SetButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary> 
		private System.ComponentModel.IContainer components = null;
		
		public Ft_SendRecordBill()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
 
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_SendRecordBill));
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
			this.QuoteButton = new System.Windows.Forms.ToolBarButton();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.FinishButton = new System.Windows.Forms.ToolBarButton();    
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SetButton = new System.Windows.Forms.ToolBarButton();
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
                        this.QuoteButton,
                        this.toolBarButton4,
                        this.FinishButton,
                        this.SetButton,
                        this.toolBarButton5,
                        this.CheckButton,
                        this.AbandonCheckButton,
                        this.toolBarButton1,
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
			// QuoteButton
			//
			this.QuoteButton.DropDownMenu = this.contextMenu1;
			this.QuoteButton.ImageIndex = 16;
			this.QuoteButton.Tag = "QuoteButton";
			this.QuoteButton.Text = "引用";
			//
			// toolBarButton5
			//
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton5.Visible = false;
			//
			// FinishButton
			//
			this.FinishButton.ImageIndex = 19;
			this.FinishButton.Tag = "FinishButton";
			this.FinishButton.Text = "完成";
			this.FinishButton.Visible = false;
			//
			// toolBarButton4
			//
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			//
			// SetButton
			//
			this.SetButton.ImageIndex = 16;
			this.SetButton.Tag = "SetButton";
			this.SetButton.Text = "发货";
			this.SetButton.Visible = false;

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "SendRecordCode";
			this.BillIdNumberCode = "6251";
			this.BillIDObjectCode = "SendRecordMainID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.InputTextStylesCode = "Ft_SendRecordBill";
			this.Name = "Ft_SendRecordBill";
			this.QueryConditionObjectCode = "SendRecordMainID";
			this.ServerAbandonCheckOperationObjectCode = "Ft_SendRecord_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Ft_SendRecord_Check";
			this.ServerDelOperationObjectCode = "Ft_SendRecord_Delete";
			this.ServerInsertOperationObjectCode = "Ft_SendRecord_Insert";
			this.ServerQueryOperationObjectCode = "Ft_SendRecord_QueryOne";
			this.ServerUpdateOperationObjectCode = "Ft_SendRecord_Update";

			this.Text = "FrmBill---新增";
			this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Ft_SendRecordBill_InputGridCellEditChange);
			this.OperationStateChange += new System.EventHandler(this.Ft_SendRecordBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Ft_SendRecordBill_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_SendRecordBill_KeyDown);

		}
		#endregion 

		//--------------Tool状态设置------------------------------
		private void ToolState()
		{
			// States 0 and 1 get the same layout: only Save, Quit and Quote are enabled, so
			// navigation and checking are locked while a bill is edited. Any other state value
			// leaves the buttons as they are.
			switch (this.OperationState)
			{
				case 0: //新增
					this.AddButton.Enabled = false;
					this.UpdateButton.Enabled = false;
					this.DelButton.Enabled = false;
					this.SaveButton.Enabled = true;
					this.QuitButton.Enabled = true;
					this.HeadRowButton.Enabled = false;
					this.TopRowButton.Enabled = false;
					this.DownRowButton.Enabled = false;
					this.EndRowButton.Enabled = false;
					this.CheckButton.Enabled = false;
					this.AbandonCheckButton.Enabled = false;
					this.QuoteButton.Enabled = true;
					this.FinishButton.Enabled = false;
					this.SetButton.Enabled = false;
					break;
				case 1: //修改
					this.AddButton.Enabled = false;
					this.UpdateButton.Enabled = false;
					this.DelButton.Enabled = false;
					this.SaveButton.Enabled = true;
					this.QuitButton.Enabled = true;
					this.HeadRowButton.Enabled = false;
					this.TopRowButton.Enabled = false;
					this.DownRowButton.Enabled = false;
					this.EndRowButton.Enabled = false;
					this.CheckButton.Enabled = false;
					this.AbandonCheckButton.Enabled = false;
					this.QuoteButton.Enabled = true;
					this.FinishButton.Enabled = false;
					this.SetButton.Enabled = false;
					break;
				case 2: //浏览
					this.AddButton.Enabled = true;
					this.UpdateButton.Enabled = true;
					this.DelButton.Enabled = true;
					this.SaveButton.Enabled = false;
					this.QuitButton.Enabled = false;
					this.HeadRowButton.Enabled = true;
					this.TopRowButton.Enabled = true;
					this.DownRowButton.Enabled = true;
					this.EndRowButton.Enabled = true;
					this.CheckButton.Enabled = true;
					this.AbandonCheckButton.Enabled = true;
					this.QuoteButton.Enabled = false;
					// Browse enables both Check and AbandonCheck and leaves Finish and Set
					// untouched. ToolStateData has to run afterwards to narrow these to the bill's
					// check status.
					break;
				default:
					break;
			}
		}

		private void ToolStateData()
		{
			// For example, Checker text "" or "null" counts as unchecked and enables Check. Any
			// other text counts as checked and enables AbandonCheck, Finish and Set.
			if(this.FindControl(this.CheckObjectCode).Text.Trim()!=""&&this.FindControl(this.CheckObjectCode).Text.Trim()!="null")
			{
				this.CheckButton.Enabled=false;
				this.AbandonCheckButton.Enabled=true;
				this.FinishButton.Enabled=true;
				this.SetButton.Enabled=true;
			}
			else
			{
				this.CheckButton.Enabled=true;
				this.AbandonCheckButton.Enabled=false;
				this.FinishButton.Enabled=false;
				this.SetButton.Enabled=false;
			}
		}

		// 浏览单据信息 ------------
		private void BrowseOperation()
		{
			System.Data.DataSet dataSource=null;
			// Loads the bill selected by the current query condition through the
			// "Ft_SendRecord_QueryOne" operation.
			if(this.QueryOperation(this.ServerQueryOperationObjectCode,out dataSource))
			{				
				this.BillBrowseData(dataSource,false);
				// When Copy is set, the check-status buttons keep the layout ToolState gave them.
				if(!this.Copy)
				{
					this.ToolStateData();
				}
			}
			else
			{
				// On failure in browse state the inputs are reset. The error text is the Message
				// column of the first row of the "Exception" table.
				if(this.OperationState==2)
					this.BillInputControlResume();
				if(dataSource!=null)
					MessageWindow.Show(dataSource.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			// The result set is disposed on both the success and the failure path, after its data
			// has been used.
			if(dataSource!=null)
				dataSource.Dispose();

			// Row heights are refitted after every browse, whether or not the query succeeded.
			ZENLEREX.Win.UserControl.GridInput myGrid=((GridInput)this.FindControl("Grid"));
			myGrid.AutoSizeRows();
		}

		// 保存--------------------
		private void SaveButtonOperation()
		{
			//保存的数据有效性判断
			if(!this.BillDataValidity())
				return;
			System.Data.DataSet resultDataSource=null;
			// The bill data is read before the switch, so insert and update post the same
			// snapshot.
			System.Data.DataSet postDataSource=this.GetBillData;
			// State 0 inserts and state 1 updates. A successful save switches to browse, and other
			// states do nothing. On failure the message comes from the first table of the result,
			// not from a table named "Exception".
			switch (this.OperationState)
			{
				case 0:
					if(this.SaveOperation(this.ServerInsertOperationObjectCode,postDataSource,out resultDataSource))
						this.OperationState = 2;
					else
						MessageWindow.Show(resultDataSource.Tables[0].Rows[0]["Message"].ToString(),
							StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case 1:
					if(this.SaveOperation(this.ServerUpdateOperationObjectCode,postDataSource,out resultDataSource))
						this.OperationState = 2;
					else
						MessageWindow.Show(resultDataSource.Tables[0].Rows[0]["Message"].ToString(),
							StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				default:
					break;
			}
		}

		// 删除原则 ---------------
		private void DelButtonOperation()
		{
			System.Data.DataSet resultDataSource=null;
			// Delete is refused when no bill id is shown or the bill is checked. A null
			// QueryCondition then returns silently, before the confirmation prompt.
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if(this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(this.CheckObjectCode).Text.Trim()!= "null")
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				if(this.QueryCondition==null)
					return;
				if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.No)
					return;
				if(this.DeleteOperation(this.ServerDelOperationObjectCode,out resultDataSource))
				{
					this.BillInputControlResume();
					// QueryCondition is tested again after the delete, and the form browses only
					// if a condition is still present.
					if(this.QueryCondition!=null)
						this.BrowseOperation();
				}
				else
					MessageWindow.Show(resultDataSource.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		//修改操作------------
		private void UpdateButtonOperation()
		{
			// Uses the same guards as delete: an empty id or a checked bill blocks editing.
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if(this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(this.CheckObjectCode).Text.Trim() != "null" )
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				// Switching to edit locks the toolbar through the state handler. The maker fields
				// are then overwritten with the current user and StaticVariable.NewDateTime.
				this.OperationState = 1;
				//修改人
				this.FindControl("Maker").Text=ZENLEREX.Win.Common.StaticVariable.OperationUserCode.Trim();
				this.FindControl("MakerName").Text=ZENLEREX.Win.Common.StaticVariable.OperationUserName.Trim();
				//修改时间
				this.FindControl("MakeDate").Text = ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
			}
		}

		// 放弃 --------------
		private void QuitButtonOperation()
		{
			// Returns to browse, clears the inputs and reloads the current bill if a condition
			// exists, which discards any unsaved edits.
			this.OperationState =2;
			this.BillInputControlResume();
			if(this.QueryCondition!=null)
				this.BrowseOperation();
		}
		
		// 审核 ---------------
		private void CheckButtonOperation()
		{
			// An empty bill id shows a message and stops. Otherwise QueryCondition is copied, so
			// the Checker and CheckDate rows added below do not change the form's own condition
			// table. Each row is a Name/Value pair.
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				//主表的传入的值只能通过QueryCondition属性方式体现
				System.Data.DataTable condition=this.QueryCondition.Copy();

				//审核人
				System.Data.DataRow myDataRow = condition.NewRow(); 
				myDataRow["Name"] = "Checker";
				myDataRow["Value"]=ZENLEREX.Win.Common.StaticVariable.OperationUserCode ;
				condition.Rows.Add(myDataRow);
 
				//本次审核日期
				myDataRow = condition.NewRow(); 
				myDataRow["Name"] = "CheckDate"; 
				myDataRow["Value"]=ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString() ;
				condition.Rows.Add(myDataRow);

				//审核
				System.Data.DataSet resultDataSource=null;
				if(this.CheckOperation(this.ServerCheckOperationObjectCode,condition,out resultDataSource))
				{ 
					// On success the checker fields are filled in locally rather than by
					// re-querying, and ToolStateData then swaps the enabled Check and AbandonCheck
					// buttons.
					this.FindControl(this.CheckObjectCode).Text=ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
					this.FindControl("CheckerName").Text=ZENLEREX.Win.Common.StaticVariable.OperationUserName;
					this.FindControl("CheckDate").Text=ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
					this.ToolStateData();
				}
				else
					MessageWindow.Show(resultDataSource.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
 
		// 弃审 ----------------
		private void AbandonCheckButtonOperation()
		{
			// Abandon-check sends the condition copy unchanged. On success it clears the three
			// checker fields, so ToolStateData sees an empty Checker and enables Check again.
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				//主表的传入的值只能通过QueryCondition属性方式体现
				System.Data.DataTable condition=this.QueryCondition.Copy();

				System.Data.DataSet resultDataSource=null;
				if(this.CheckOperation(this.ServerAbandonCheckOperationObjectCode,condition,out resultDataSource))
				{
					this.FindControl(this.CheckObjectCode).Text="";
					this.FindControl("CheckerName").Text="";
					this.FindControl("CheckDate").Text="";
					this.ToolStateData();
				}
				else
					MessageWindow.Show(resultDataSource.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				// The result set is disposed whether the call succeeded or not.
				if(resultDataSource!=null)
					resultDataSource.Dispose();
			}
		}

		// 首张 ----------------
		private void HeadRowButtonOperation()
		{
			// The bill is reloaded only when the move succeeded.
			if(this.HeadPage())
				this.BrowseOperation();
		}

		// 末张 ----------------
		private void EndRowButtonOperation()
		{
			if(this.EndPage())
				this.BrowseOperation();
		}

		// 上张 ----------------
		private void TopRowButtonOperation()
		{
			// If there is no previous bill, the form falls back to the first one. For example,
			// when TopPage returns false, HeadPage runs and the first bill is browsed.
			if(this.TopPage())
				this.BrowseOperation();
			else if(this.HeadPage())
				this.BrowseOperation();
		}

		// 下张 ----------------
		private void DownRowButtonOperation()
		{
			// Mirrors the previous-bill case: if there is no next bill, the form falls back to the
			// last one.
			if(this.DownPage())
				this.BrowseOperation();
			else if(this.EndPage())
				this.BrowseOperation();
		}

		// 获取单据ID和单号--------------
		private void GetBillIdCodeOperation()
		{
			// Without a selected company no id or code is generated, and the id and code controls
			// keep their text.
			ZENLEREX.Win.UserControl.InputComboBox comboboxCompanyId = (ZENLEREX.Win.UserControl.InputComboBox)this.FindControl("CompanyID");
			if(comboboxCompanyId.SelectedValue == null)
				return;
			//为新增单据生成单据Id和单据号
			string strBillId,strBillCode;
			// The id and code are generated from the company, BillIdNumberCode and the BillDate
			// text. On success they fill the SendRecordCode and SendRecordMainID controls.
			if(this.GetBillIdCode(comboboxCompanyId.SelectedValue.ToString(),this.BillIdNumberCode,this.FindControl("BillDate").Text.ToString(),"" ,false,out strBillId,out strBillCode))
			{
				this.FindControl(this.BillCodeObjectCode).Text=strBillCode;
				this.FindControl(this.BillIDObjectCode).Text=strBillId;
			}
		}

		// FrmBill 事件 --------------
		/// 系统操作状态改变    
		private void Ft_SendRecordBill_OperationStateChange(object sender, System.EventArgs e)
		{
			// ToolState must run before ToolStateData, because ToolState enables both check
			// buttons in browse state.
			this.ToolState();
			if(this.OperationState==0)
				this.GetBillIdCodeOperation(); 
			if(this.OperationState==2)
				this.ToolStateData();
		}

		// 窗体载入 ------------------
		private void Ft_SendRecordBill_Load(object sender, System.EventArgs e)
		{
			ToolState();
			// Copy is cleared after the first browse, so later browses apply the check-status
			// buttons again.
			if (this.OperationState==2 || this.Copy)
			{
				BrowseOperation();
				this.Copy=false;		
			}
		}

		// 单据工具 ------------------
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// A button without a Tag, such as a separator, is ignored.
			if(e.Button.Tag == null)
				return;
            
			// The permission check runs before any action. A denied action simply does nothing
			// here.
			if(!SecurityOperation(sender,e.Button.Tag.ToString()))
				return;

			switch(e.Button.Tag.ToString())
			{
				case "AddButton":
					this.OperationState=0;
					break;
				case "UpdateButton":
					this.UpdateButtonOperation();
					break;
				case "QuitButton":
					this.QuitButtonOperation();
					break;
				case "SaveButton":
					this.SaveButtonOperation();
					break;
				case "DelButton":
					this.DelButtonOperation();
					break;
				case "QuoteButton":
					this.QuoteButtonOperation();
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
					// Sends the F1 key, so help goes through the same key handling as a pressed
					// F1.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
			}
		}

		// 快捷键 --------------------
		private void Ft_SendRecordBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Each shortcut acts only while its toolbar button is enabled, so the same state rules
			// apply as for clicks. Only F5 and F3 call SecurityOperation; F6 and the navigation
			// keys skip it.
			switch(e.KeyCode)
			{
				case Keys.F5:
					if(this.AddButton.Enabled)
					{ 
						if(!SecurityOperation(sender,this.AddButton.Tag.ToString()))
							return;
						this.OperationState =0; 
					}
					break;
				case Keys.F3:
					if(this.UpdateButton.Enabled)
					{
						if(!SecurityOperation(sender,this.UpdateButton.Tag.ToString()))
							return;
						this.UpdateButtonOperation(); 
					}
					break;
				case Keys.F6:
					if(this.SaveButton.Enabled)
						this.SaveButtonOperation();
					break;
				case Keys.PageDown:
					// Tests the Control bit of the held modifiers, so PageDown alone does nothing
					// and Ctrl+PageDown moves to the next bill.
					if(((int)Control.ModifierKeys & (int)Keys.Control) == (int)Keys.Control)
						if(this.DownRowButton.Enabled)
							this.DownRowButtonOperation(); 
					break;
				case Keys.PageUp:
					if(((int)Control.ModifierKeys & (int)Keys.Control) == (int)Keys.Control)
						if(this.TopRowButton.Enabled)
							this.TopRowButtonOperation(); 
					break;
				case Keys.Home:
					if(((int)Control.ModifierKeys & (int)Keys.Control) == (int)Keys.Control)
						if(this.HeadRowButton.Enabled)
							this.HeadRowButtonOperation(); 
					break;
				case Keys.End:
					if(((int)Control.ModifierKeys & (int)Keys.Control) == (int)Keys.Control)
						if(this.EndRowButton.Enabled)
							this.EndRowButtonOperation();
					break;
				case Keys.F1:
					break;
				default:
					break;
			}
		}

		// 单据引用 --------------------
		private void QuoteButtonOperation()
		{
            Ft_SendExportDsc myConsult = new Ft_SendExportDsc();
            // GridName is set before ShowDialog, because the dialog's OK handler uses it to find
            // its grid.
            myConsult.GridName = "Grid";
            myConsult.ShowDialog();
			// SelectData is non-null only when the dialog returned rows.
			if(myConsult.SelectData != null)
			{
				GridInput gridFrom = (GridInput)this.FindControl(this.GridInputName);
                // ReferenceDataOperation is true only while the grid's data source is replaced.
                gridFrom.ReferenceDataOperation = true;
				gridFrom.GridDataSource = myConsult.SelectData.Tables[0];
                // The table is renamed to MainTableName before BillBrowseData, which runs with its
                // second argument set to true. The totals and row heights are then refreshed for
                // the new rows.
                myConsult.SelectData.Tables[0].TableName = this.MainTableName;
                gridFrom.ReferenceDataOperation = false;
                this.BillBrowseData(myConsult.SelectData,true);
				gridFrom.SumOperation();
                gridFrom.AutoSizeRows();
			}
		}

		/// <summary>
		/// An empty key is allowed. Add, update and delete need the "Ft_SendRecordBill_Edit" right,
		/// and check and abandon need the "Ft_SendRecordBill_Check" right. Any other key, for
		/// example "SaveButton", returns true.
		/// </summary>
		private bool SecurityOperation(object sender,string KeyString)
		{
			//导航按钮的状态由状态决定
			if(KeyString.Trim()=="")
				return true;
            
			string securityAddAndUpdateString = "Ft_SendRecordBill_Edit";
			string securityCheckAndAbandonString="Ft_SendRecordBill_Check";
            
            switch(KeyString)
            {
                case "AddButton":
				{
					return CommonFunction.Security(securityAddAndUpdateString);
				}
				case "UpdateButton":
				{
					return CommonFunction.Security(securityAddAndUpdateString);
				}
                case "DelButton":
                {
					return CommonFunction.Security(securityAddAndUpdateString);
                }
				case "CheckButton":
				{
					return CommonFunction.Security(securityCheckAndAbandonString);
				}
				case "AbandonCheckButton":
				{
					return CommonFunction.Security(securityCheckAndAbandonString);
				}
			} 
			return true;
		}

		/// <summary>
		/// Refits row heights after each cell edit so that changed text stays visible.
		/// </summary>
		private void Ft_SendRecordBill_InputGridCellEditChange(object sender,ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			ZENLEREX.Win.UserControl.GridInput myGrid=((GridInput)this.FindControl(this.GridInputName));
			myGrid.AutoSizeRows();
		}
	}
}
