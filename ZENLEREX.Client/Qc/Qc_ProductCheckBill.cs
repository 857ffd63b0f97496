/*
 * Drives a product inspection bill form built on FrmBill. Toolbar clicks and shortcut keys pass a
 * permission check in SecurityOperation, then go to per-button handlers. These handlers call named
 * server operations to insert, update, delete, query, check, verify and reverse a bill, then
 * refresh the fields and button states. OperationState links the steps: Add sets 0, Update sets 1,
 * and a successful save or a quit sets 2. The OperationStateChange handler reruns ToolState and,
 * for 0 or 2, fetches a new bill ID or applies the verify/check-driven ToolStateData. The
 * inspection grid gets one Grade# column per grade of the chosen material, or is reloaded from the
 * server for a browsed bill. IsRepeat locks header fields and quoting, and IsBrower hides editing
 * buttons for read-only viewing.
 */
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// Handlers read and write header fields by control name through FindControl, so the names used
	/// here ("Verifier", "ApplyIOCode", "Quantity", ...) must match the input layout loaded for
	/// this form.
	/// </summary>
	public class Qc_ProductCheckBill : ZENLEREX.Win.Frm.FrmBill
	{
		#region InitializeCmponent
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
		private System.Windows.Forms.ToolBarButton QuoteButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton VerifierButton;
		private System.Windows.Forms.ToolBarButton OperateButton;
		/// <summary>
		/// Holds the link rows between this bill and the quoted request lines. Its name matches
		/// ConsignDataTableName, and the instance is handed to BillConsignDataTable in
		/// QuoteButtonOperation.
		/// </summary>
		private DataTable DtBillConsign = new DataTable("ProductApplyRelation");
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton UnVerifierButton;

		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set by UpdateButtonOperation when the bill carries a RelaCheckMainCode, and cleared by
		/// QuitButtonOperation under the same condition. ToolState, BrowseOperation and
		/// InputTextState read it.
		/// </summary>
		private bool isRepeat=false;

		/// <summary>
		/// Setting the value does not touch any control. It only takes effect the next time
		/// ToolState, BrowseOperation or InputTextState runs.
		/// </summary>
		public bool IsRepeat
		{
			set
			{
				isRepeat=value;
			}
			get
			{
				return isRepeat;
			}
		}

		#endregion

		/// <summary>
		/// The columns are added after InitializeComponent, in this order, because
		/// QuoteButtonOperation fills rows positionally as {bill main ID, ApplyIOMainID,
		/// ApplyIOSubID}.
		/// </summary>
		public Qc_ProductCheckBill()
		{

            InitializeComponent();
            DtBillConsign.Columns.Add(new DataColumn("ProductCheckMainID", Type.GetType("System.Int32")));
            DtBillConsign.Columns.Add(new DataColumn("ApplyIOMainID", Type.GetType("System.Int32")));
            DtBillConsign.Columns.Add(new DataColumn("ApplyIOSubID", Type.GetType("System.Int32")));
		}
         
		/// <summary>
		/// Releases the designer container, then lets FrmBill dispose its own controls.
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


		/// <summary>
		/// The Tag of each button is the key that toolBarBase_ButtonClick looks up and
		/// SecurityOperation checks, so changing a Tag changes dispatch and permissions. The form
		/// properties set at the end name the server operations and key field codes that the base
		/// class and the handlers below use.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Qc_ProductCheckBill));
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
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.VerifierButton = new System.Windows.Forms.ToolBarButton();
			this.UnVerifierButton = new System.Windows.Forms.ToolBarButton();
			this.OperateButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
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
																						   this.OperateButton,
																						   this.toolBarButton7,
																						   this.QuoteButton,
																						   this.toolBarButton4,
																						   this.VerifierButton,
																						   this.UnVerifierButton,
																						   this.toolBarButton1,
																						   this.CheckButton,
																						   this.AbandonCheckButton,
																						   this.toolBarButton5,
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
			this.QuoteButton.ImageIndex = 7;
			this.QuoteButton.Tag = "QuoteButton";
			this.QuoteButton.Text = "引用";
			this.QuoteButton.ToolTipText = "引用入库申请单";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// VerifierButton
			// 
			this.VerifierButton.ImageIndex = 16;
			this.VerifierButton.Tag = "VerifierButton";
			this.VerifierButton.Text = "复核";
			// 
			// UnVerifierButton
			// 
			this.UnVerifierButton.ImageIndex = 17;
			this.UnVerifierButton.Tag = "UnVerifierButton";
			this.UnVerifierButton.Text = "弃复";
			// 
			// OperateButton
			// 
			this.OperateButton.ImageIndex = 18;
			this.OperateButton.Tag = "OperateButton";
			this.OperateButton.Text = "操作";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// Qc_ProductCheckBill
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "ProductCheckCode";
			this.BillIdNumberCode = "1531";
			this.BillIDObjectCode = "ProductCheckMainID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.ConsignDataTableName = "ProductApplyRelation";
			this.GetKyYearPeriodDateObjectCode = "ProduceDate";
			this.InputTextStylesCode = "Qc_ProductCheckBill";
			this.Name = "Qc_ProductCheckBill";
			this.QueryConditionObjectCode = "ProductCheckMainID";
			this.ServerAbandonCheckOperationObjectCode = "Qc_ProductCheck_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Qc_ProductCheck_Check";
			this.ServerDelOperationObjectCode = "Qc_ProductCheck_Delete";
			this.ServerInsertOperationObjectCode = "Qc_ProductCheck_Insert";
			this.ServerQueryOperationObjectCode = "Qc_ProductCheck_QueryOne";
			this.ServerUpdateOperationObjectCode = "Qc_ProductCheck_Update";
			this.Text = "FrmBill---新增";
			this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Qc_ProductCheckBill_InputGridCellEditChange);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Qc_ProductCheckBill_KeyDown);
			this.InputTextTextChangedLeave += new System.EventHandler(this.Qc_ProductCheckBill_InputTextTextChangedLeave);
			this.OperationStateChange += new System.EventHandler(this.Qc_ProductCheckBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Qc_ProductCheckBill_Load);

		}


		/// <summary>
		/// States 0 and 1 get identical settings: Save, Quit and Operate are enabled, and
		/// navigation plus the verify/check buttons are disabled. State 2 is the reverse, with
		/// Quote and Operate also off. Any other value leaves every button as it was. In state 2
		/// the verify/check buttons stay off here; ToolStateData enables the right ones afterwards.
		/// </summary>
		private void ToolState()
		{
			switch(this.OperationState)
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
					UnVerifierButton.Enabled = false;
					VerifierButton.Enabled = false;
					OperateButton.Enabled = true;
					// A repeat bill keeps Quote disabled while it is being edited. Otherwise Quote
					// follows the other edit buttons.
					if(IsRepeat)
						QuoteButton.Enabled=false;
					else
						QuoteButton.Enabled = true;	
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
					UnVerifierButton.Enabled = false;
					VerifierButton.Enabled = false;
					OperateButton.Enabled = true;
					if(IsRepeat)
						QuoteButton.Enabled=false;
					else
						QuoteButton.Enabled = true;	
					break;
				case 2:
					AddButton.Enabled = true;
					UpdateButton.Enabled = true;
					DelButton.Enabled = true;
					SaveButton.Enabled = false;
					QuitButton.Enabled = false;
					HeadRowButton.Enabled = true;
					TopRowButton.Enabled = true;
					DownRowButton.Enabled = true;
					EndRowButton.Enabled = true;
					CheckButton.Enabled = false;
					AbandonCheckButton.Enabled = false;
					UnVerifierButton.Enabled = false;
					VerifierButton.Enabled = false;
					OperateButton.Enabled = false;
					QuoteButton.Enabled = false;
					break;
			}
		}

		/// <summary>
		/// Enables the review buttons from the bill's status fields. If the bill is not verified,
		/// only Verify is enabled. If it is verified but not checked, UnVerify and Check are
		/// enabled. If it is both verified and checked, only AbandonCheck is enabled. A bill with a
		/// Checker but no Verifier falls into the first case.
		/// </summary>
		private void ToolStateData()
		{
			// Both an empty text and the literal text "null" count as "no value", here and in the
			// other status tests below.
			if(this.FindControl("Verifier").Text.Trim()!="" && this.FindControl("Verifier").Text.Trim()!="null")
			{
				if(this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(this.CheckObjectCode).Text.Trim()!="null")
				{
					VerifierButton.Enabled = false;
					UnVerifierButton.Enabled = false;
					CheckButton.Enabled = false;
					AbandonCheckButton.Enabled = true;
				}
				else
				{
					VerifierButton.Enabled = false;
					UnVerifierButton.Enabled = true;
					CheckButton.Enabled = true;
					AbandonCheckButton.Enabled = false;
				}
			}
			else
			{
				VerifierButton.Enabled = true;
				UnVerifierButton.Enabled = false;
				CheckButton.Enabled = false;
				AbandonCheckButton.Enabled = false;
			}
		}

		/// <summary>
		/// Loads the bill selected by the base query condition, binds it, and then reloads the grid
		/// using the main ID from the first result table that has that column and at least one row.
		/// Review buttons are refreshed only when the form is not in Copy mode.
		/// </summary>
		private void BrowseOperation()
		{
			DataSet SelectData = null;
			if(this.QueryOperation(this.ServerQueryOperationObjectCode,out SelectData))
			{
				this.BillBrowseData(SelectData,false);

				// Stops the search at the first matching table; without the flag the outer loop
				// would keep scanning the other tables.
				bool found = false;
				foreach(DataTable dt in SelectData.Tables)
				{
					foreach(DataColumn dc in dt.Columns)
					{
						if(dc.ColumnName == this.BillIDObjectCode && dt.Rows.Count > 0)
						{
							// For a repeat bill, the loaded row becomes the reference. Its ID and
							// code go into RelaCheckMainID/RelaCheckMainCode, and its request
							// fields are copied over. The row must have every named column, or the
							// DataRow indexer throws.
							if(IsRepeat==true)
							{
								InputCheckBox InputCheckBox=((InputCheckBox) this.FindControl("IsRepeatCheck"));
								InputCheckBox.Checked=false;
								this.FindControl("RelaCheckMainID").Text = dt.Rows[0][dc.ColumnName].ToString();
								this.FindControl("RelaCheckMainCode").Text = dt.Rows[0]["ProductCheckCode"].ToString();
								this.FindControl("ApplyIOCode").Text = dt.Rows[0]["ApplyIOCode"].ToString();
								this.FindControl("ApplyIOMainID").Text = dt.Rows[0]["ApplyIOMainID"].ToString();
								this.FindControl("ApplyIOSubID").Text = dt.Rows[0]["ApplyIOSubID"].ToString();
							}
							// Only row 0 is used, even if the table holds several rows.
							RefreshGridStyle(dt.Rows[0][dc.ColumnName].ToString());
							found = true;
							break;
						}
					}
					if(found)
						break;
				}
				//刷新工具条状态
				if(!this.Copy)
					ToolStateData();
				
			}
			else
			{
				// On a failed query in browse state, the inputs are reset so that a previous bill
				// is not left on screen.
				if(this.OperationState == 2)
				{ 
					this.BillInputControlResume();
				}
				// The error text comes from the first row of the "Exception" table. If the call
				// produced no DataSet, no message is shown.
				if(SelectData != null)
				{
					//窗口显示错误信息
					MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
				}
			}
			// Runs on both the success and failure paths.
			if(SelectData != null)
				SelectData.Dispose();
		}

		/// <summary>
		/// Runs nothing unless BillDataValidity passes. State 0 inserts and state 1 updates; in any
		/// other state nothing is sent. On success the form moves to state 2 and then applies the
		/// grades returned by the server.
		/// </summary>
		private void SaveButtonOperation()
		{
			if(!this.BillDataValidity())
				return;
			DataSet BillData = null;
			// The bill data is gathered once, before the state decides which server operation
			// receives it.
			DataSet ResultDataSet = this.GetBillData;
			switch(this.OperationState)
			{
				case 0:
					if(this.SaveOperation(this.ServerInsertOperationObjectCode,ResultDataSet,out BillData))
					{
						// State 2 is set before the grades are written, so the grade values land
						// on the inputs shown in browse state.
						this.OperationState = 2;
						//在这里刷新返回的判定结果
						RefreshGradeOperation(BillData.Tables["BillGrade"]);
					}
					else
						MessageWindow.Show(BillData.Tables[0].Rows[0]["Message"].ToString(),
							StaticVariable.MessageBoxTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand);
					break;
				case 1:
					if(this.SaveOperation(this.ServerUpdateOperationObjectCode,ResultDataSet,out BillData))
					{
						this.OperationState = 2;
						//在这里刷新返回的判定结果
						RefreshGradeOperation(BillData.Tables["BillGrade"]);
					}
					else
						MessageWindow.Show(BillData.Tables[0].Rows[0]["Message"].ToString(),
							StaticVariable.MessageBoxTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand);
					break;
			}
		}

		/// <summary>
		/// The header gets the first grade row's two result grade names. Then every grid data row
		/// whose trimmed CheckItemCode equals a grade row's code receives that row's five
		/// grade/result fields. Duplicate codes in the grid are all updated, and grade rows with no
		/// matching item are ignored.
		/// </summary>
		private void RefreshGradeOperation(DataTable BillGrade)
		{
			if(BillGrade.Rows.Count>0)
			{
				//内部包装等级
				this.FindControl("GradeName").Text=BillGrade.Rows[0]["ResultGradeName"].ToString().Trim();
				//对外销售等级
				this.FindControl("EnterGradeName").Text=BillGrade.Rows[0]["OutResultGradeName"].ToString().Trim();
			}
			GridInput GridInput=(GridInput) this.FindControl(this.GridInputName);
			// Data rows run from Rows.Fixed up to, but not including, this end. For example, with
			// 2 fixed rows and 5 data rows, rows 2 to 6 are scanned.
			int GridDataEndRow=GridInput.AvailabilityDataRows+GridInput.Rows.Fixed;
			for(int g=0;g<BillGrade.Rows.Count;g++)
			{
				for(int j=GridInput.Rows.Fixed;j<GridDataEndRow;j++)
				{
					// An empty grid cell is skipped before ToString so it cannot match.
					if(GridInput[j,"CheckItemCode"]!=null && GridInput[j,"CheckItemCode"].ToString().Trim()==BillGrade.Rows[g]["CheckItemCode"].ToString().Trim())
					{
						GridInput[j,"GradeCode"]=BillGrade.Rows[g]["GradeCode"].ToString().Trim();
						GridInput[j,"GradeName"]=BillGrade.Rows[g]["GradeName"].ToString().Trim();
						GridInput[j,"EnterGradeCode"]=BillGrade.Rows[g]["EnterGradeCode"].ToString().Trim();
						GridInput[j,"EnterGradeName"]=BillGrade.Rows[g]["EnterGradeName"].ToString().Trim();
						GridInput[j,"CheckResult"]=BillGrade.Rows[g]["CheckResult"].ToString().Trim();
					}
				}
			}
		}

		/// <summary>
		/// Guards run in order: no bill loaded, then already checked, then already verified. Each
		/// shows a message and stops. Only an unreviewed bill reaches the confirmation prompt and
		/// the server delete.
		/// </summary>
		private void DelButtonOperation()
		{
			DataSet ResultDataSet = null;
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else if(this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(this.CheckObjectCode).Text.Trim()!="null")
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else if(this.FindControl("Verifier").Text.Trim()!="" && this.FindControl("Verifier").Text.Trim()!="null")
				MessageWindow.Show("当前单据已复核,不能修改！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else
			{
				// A missing query condition ends the delete silently, with no message.
				if(this.QueryCondition==null)
					return;

				if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.No)
					return;

				// After a successful delete the inputs are cleared. The form browses again only if
				// the base class still holds a query condition.
				if(this.DeleteOperation(this.ServerDelOperationObjectCode,out  ResultDataSet))
				{
					this.BillInputControlResume();
					if(this.QueryCondition != null)
						this.BrowseOperation();
				}
				else
					MessageWindow.Show(ResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Uses the same three guards as delete. If they pass, it enters state 1 and refreshes the
		/// read-only flags. For a repeat bill it then re-locks the header fields.
		/// </summary>
		private void UpdateButtonOperation()
		{
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else if(this.FindControl(this.CheckObjectCode).Text.Trim()!="" && this.FindControl(this.CheckObjectCode).Text.Trim()!="null")
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else if(this.FindControl("Verifier").Text.Trim()!="" && this.FindControl("Verifier").Text.Trim()!="null")
				MessageWindow.Show("当前单据已复核,不能修改！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else
			{
				// isRepeat is only ever set to true here. A bill without a reference code keeps
				// whatever value the flag already had.
				if(this.FindControl("RelaCheckMainCode").Text.Trim()!="null" && this.FindControl("RelaCheckMainCode").Text.Trim()!="")
					isRepeat=true;
				this.OperationState = 1;
				// This must run before InputTextState. When there is no ApplyIOCode it unlocks
				// MaterialCode, Quantity and ProductNumber, and InputTextState then locks them
				// again for repeat bills.
				UptateInputControlStateData();
				if(IsRepeat)
					InputTextState();
			}
		}

		/// <summary>
		/// Abandons editing: the repeat flag is cleared for a bill with a reference code, the form
		/// returns to state 2, the inputs are reset, and the current bill is reloaded if a
		/// condition exists.
		/// </summary>
		private void QuitButtonOperation()
		{
			if(this.FindControl("RelaCheckMainCode").Text.Trim()!="null" && this.FindControl("RelaCheckMainCode").Text.Trim()!="")
				isRepeat=false;
			this.OperationState = 2;
			this.BillInputControlResume();
			if(this.QueryCondition != null)
				this.BrowseOperation();
		}

		/// <summary>
		/// Sends the current query condition plus a Verifier=current user row to the server. On
		/// success it fills the Verifier fields locally instead of reloading, so ToolStateData then
		/// reads a non-empty Verifier.
		/// </summary>
		private void VerifierButtonOperation()
		{
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else
			{
				// Works on a copy so that the added Verifier row does not stay in the form's
				// shared query condition.
				DataTable QueryCondition=this.QueryCondition.Copy();
				DataRow Dr=QueryCondition.NewRow();
				Dr["Name"] = "Verifier";
				Dr["Value"] = StaticVariable.OperationUserCode; 
				QueryCondition.Rows.Add(Dr);
				DataSet SelectData = null;
				if(this.PublicServerOperation("Qc_ProductCheck_Verifier",QueryCondition,out SelectData))
				{
					((MyInputText)this.FindControl("Verifier")).TextBoxText = StaticVariable.OperationUserCode;
					((MyInputText)this.FindControl("VerifierName")).TextBoxText = StaticVariable.OperationUserName;
					// With Verifier now set and no Checker, this leaves UnVerify and Check
					// enabled.
					ToolStateData();
				}
				else
					MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
				if(SelectData != null)
					SelectData.Dispose();
			}
		}

		/// <summary>
		/// Sends the unchanged condition to the abandon-verify operation and clears both Verifier
		/// fields on success. ToolStateData then enables only Verify.
		/// </summary>
		private void UnVerifierButtonOperation()
		{
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else
			{
				// Copied to match the other review calls, although no rows are added here.
				DataTable QueryCondition=this.QueryCondition.Copy();
				DataSet SelectData = null;
				if(this.PublicServerOperation("Qc_ProductCheck_AbandonVerifier",QueryCondition,out SelectData))
				{
					((MyInputText)this.FindControl("Verifier")).TextBoxText = "";
					((MyInputText)this.FindControl("VerifierName")).TextBoxText = "";
					ToolStateData();
				}
				else
					MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
				if(SelectData != null)
					SelectData.Dispose();
			}
		}


		/// <summary>
		/// Opens the request-picking dialog. A null SelectData (for example after cancelling)
		/// leaves the bill untouched. Otherwise the picked rows are bound as the bill, the link
		/// table is rebuilt, Quantity is summed, and the grade columns are rebuilt for the
		/// material.
		/// </summary>
		private void QuoteButtonOperation()
		{
			Qc_ProductCheckReferApplyIODsc Dsc=new Qc_ProductCheckReferApplyIODsc();
			Dsc.GridName="Grid";
			Dsc.ShowDialog();
			if(Dsc.SelectData!= null)
			{
				// The first table is renamed to MainTableName before it is passed to
				// BillBrowseData.
				Dsc.SelectData.Tables[0].TableName = this.MainTableName;
				this.BillBrowseData(Dsc.SelectData,true);
				// Clears any previously attached link table, which after an earlier quote is
				// DtBillConsign itself.
				if(this.BillConsignDataTable != null)
					this.BillConsignDataTable.Clear();
				// Clearing DtBillConsign also matters because a second quote would otherwise
				// append to the first quote's rows.
				DtBillConsign.Rows.Clear();
				// Quantity is the sum of PlanQuantity over all picked rows. For example, rows of
				// 120.5 and 80 give "200.5".
				decimal iquantity=new decimal(0);
				foreach(DataRow Dr in Dsc.SelectData.Tables[0].Rows)
				{
					// The bill ID is parsed from the field that GetBillIdCodeOperation fills on
					// entering state 0. int.Parse throws on an empty or non-numeric value.
					DtBillConsign.Rows.Add(new object[]{int.Parse(this.FindControl(this.BillIDObjectCode).Text),int.Parse(Dr["ApplyIOMainID"].ToString()),int.Parse(Dr["ApplyIOSubID"].ToString())});
					iquantity+=Convert.ToDecimal(Dr["PlanQuantity"].ToString());
				}
				this.FindControl("Quantity").Text=iquantity.ToString();
				// The same DataTable instance is attached each time; it is not copied.
				this.BillConsignDataTable = DtBillConsign;
				this.UptateInputControlStateData();
				GridInput GridInput=(GridInput) this.FindControl(this.GridInputName);
				// Set after binding and before SetGridStyle, which rebuilds the Grade# columns and
				// rebinds the grid data.
				GridInput.ReferenceDataOperation = false;
				SetGridStyle();
			}
		}

		/// <summary>
		/// A bill tied to a request (ApplyIOCode set) gets Quantity and ProductNumber locked.
		/// Otherwise MaterialCode, Quantity and ProductNumber are unlocked. The locked branch
		/// leaves MaterialCode's flag as it was.
		/// </summary>
		private void UptateInputControlStateData()
		{
			if(((MyInputText)this.FindControl("ApplyIOCode")).Text != "" && ((MyInputText)this.FindControl("ApplyIOCode")).Text != "null")
			{				
				((MyInputText)this.FindControl("Quantity")).ReadOnly = true;
				((MyInputText)this.FindControl("ProductNumber")).ReadOnly = true;
			}
			else
			{
				((MyInputText)this.FindControl("MaterialCode")).ReadOnly = false;
				((MyInputText)this.FindControl("Quantity")).ReadOnly = false;
				((MyInputText)this.FindControl("ProductNumber")).ReadOnly = false;
			}
		}

		/// <summary>
		/// Sends Checker=current user and CheckDate rows through CheckOperation. On success it
		/// fills the three check fields locally. ToolStateData then enables only AbandonCheck when
		/// the bill is verified.
		/// </summary>
		private void CheckButtonOperation()
		{
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else
			{
				// Copied so the Checker and CheckDate rows stay out of the shared condition.
				DataTable QueryCondition=this.QueryCondition.Copy();
				DataRow Dr=QueryCondition.NewRow();
				Dr["Name"] = "Checker";
				Dr["Value"] = StaticVariable.OperationUserCode; 
				QueryCondition.Rows.Add(Dr);
				Dr=QueryCondition.NewRow();
				Dr["Name"] = "CheckDate";
				Dr["Value"] = StaticVariable.NewDateTime.ToString(); 
				QueryCondition.Rows.Add(Dr);
				DataSet SelectData = null;
				if(this.CheckOperation(this.ServerCheckOperationObjectCode,QueryCondition,out SelectData))
				{
					((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText = StaticVariable.OperationUserCode;
					((MyInputText)this.FindControl("CheckerName")).TextBoxText = StaticVariable.OperationUserName;
					((MyInputText)this.FindControl("CheckDate")).TextBoxText = StaticVariable.NewDateTime.ToString();
					// Reads the Checker value written just above.
					ToolStateData();
				}
				else
					MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Reverses a check. On success the three check fields are blanked, so ToolStateData, with
		/// Verifier still set, enables UnVerify and Check.
		/// </summary>
		private void AbandonCheckButtonOperation()
		{
			if(this.FindControl(this.QueryConditionObjectCode).Text.Trim()=="")
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			else
			{
				DataTable QueryCondition=this.QueryCondition.Copy();
				DataSet SelectData = null;
				if(this.CheckOperation(this.ServerAbandonCheckOperationObjectCode,QueryCondition,out SelectData))
				{
					((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText = "";
					((MyInputText)this.FindControl("CheckerName")).TextBoxText = "";
					((MyInputText)this.FindControl("CheckDate")).TextBoxText = "";
					ToolStateData();
				}
				else
					MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
				if(SelectData != null)
					SelectData.Dispose();
			}
		}

		/// <summary>
		/// Reloads only when the base class reports that it moved to the first bill.
		/// </summary>
		private void HeadRowButtonOperation()
		{
			if(this.HeadPage())
				BrowseOperation();
		}

		/// <summary>
		/// Reloads only when the base class reports that it moved to the last bill.
		/// </summary>
		private void EndRowButtonOperation()
		{
			if(this.EndPage())
				BrowseOperation();
		}

		/// <summary>
		/// If moving back fails, it falls back to the first bill. Nothing is reloaded when both
		/// calls fail.
		/// </summary>
		private void TopRowButtonOperation()
		{
			if(this.TopPage())
				BrowseOperation();
			else if(this.HeadPage())
				BrowseOperation();
		}

		/// <summary>
		/// If moving forward fails, it falls back to the last bill.
		/// </summary>
		private void DownRowButtonOperation()
		{
			if(this.DownPage())
				BrowseOperation();
			else if(this.EndPage())
				BrowseOperation();
		}

        /// <summary>
        /// Requests a new bill ID and code for the selected company. The year-period date is taken
        /// from ProduceDate, with an empty string and false as the remaining arguments. With no
        /// company selected it returns and leaves both fields as they were.
        /// </summary>
        private void GetBillIdCodeOperation()
		{
            string iID = string.Empty;
            string BillCode = string.Empty;

            //获取申请公司内码信息
            InputComboBox objcompanyID = (InputComboBox)this.FindControl("CompanyID");

            if (objcompanyID.SelectedValue == null)
                return;

            if (this.GetBillIdCode(objcompanyID.SelectedValue.ToString().Trim(), this.BillIdNumberCode, this.FindControl(this.GetKyYearPeriodDateObjectCode).Text, "", false, out iID, out BillCode))
            {
                this.FindControl(this.BillCodeObjectCode).Text = BillCode;
                this.FindControl(this.BillIDObjectCode).Text = iID;
            }	
        }

		/// <summary>
		/// ToolState runs for every state change. State 0 also fetches a new ID and code, and state
		/// 2 applies the review buttons. State 1 leaves all verify/check buttons disabled.
		/// </summary>
		private void Qc_ProductCheckBill_OperationStateChange(object sender, System.EventArgs e)
		{
			this.ToolState();
			if(this.OperationState == 0)
				GetBillIdCodeOperation();
			if(this.OperationState == 2)
				this.ToolStateData();

		}

		/// <summary>
		/// Maps a button Tag to a handler through a lookup table. The table is built on first use
		/// and kept in SharedTables.LookupTable for later clicks. Separators, unknown tags and
		/// permission failures do nothing.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            //为了提高速度，避免使用switch，增加判断语句
            if (SharedTables.LookupTable == null)
            {
                // Capacity 34 with load factor 0.5 for the 17 tags added below.
                Hashtable htButton = new Hashtable(34, (float)0.5);
                htButton.Add("AddButton", 0);
                htButton.Add("UpdateButton", 1);
                htButton.Add("QuitButton", 2);
                htButton.Add("SaveButton", 3);
                htButton.Add("DelButton", 4);
                htButton.Add("OperateButton", 5);
                htButton.Add("QuoteButton", 6);
                htButton.Add("CheckButton", 7);
                htButton.Add("AbandonCheckButton", 8);
                htButton.Add("HeadRowButton", 9);
                htButton.Add("EndRowButton", 10);
                htButton.Add("TopRowButton", 11);
                htButton.Add("DownRowButton", 12);
                htButton.Add("SysHelpButton", 13);
                htButton.Add("ExitButton", 14);
                htButton.Add("UnVerifierButton", 15);
                htButton.Add("VerifierButton", 16);
                SharedTables.LookupTable=htButton;
      
            }

			// Separator buttons have no Tag and stop here.
			if(e.Button.Tag == null)
				return;
			else if(!this.SecurityOperation(sender,e.Button.Tag.ToString()))//权限判定操作
				return;

            string ButtonKey = string.Empty;
            ButtonKey = e.Button.Tag.ToString();
            // nIndex starts as the tag string and is then replaced by the looked-up value. A tag
            // missing from the table gives null, so no case runs.
            object nIndex = ButtonKey;
      
            if (nIndex != null)
                if ((nIndex = SharedTables.LookupTable[nIndex]) != null)
                {
                    // Every value added to the table above is a boxed int, so this unboxing
                    // matches.
                    switch ((int)nIndex)
                    {
                        // Add only switches to state 0 (the state handler then requests a new ID)
                        // and refreshes the read-only fields.
                        case 0: //"AddButton":
                            this.OperationState = 0;
                            this.UptateInputControlStateData();
                            break;
                        case 1: //"UpdateButton":
                            UpdateButtonOperation();
                            break;
                        case 2: //"QuitButton":
                            QuitButtonOperation();
                            break;
                        case 3: //"SaveButton":
                            SaveButtonOperation();
                            break;
                        case 4: //"DelButton":
                            DelButtonOperation();
                            break;
                        case 5: //"OperateButton":
                            OperateButtonOperation();
                            break;
                        case 6: //"QuoteButton":
                            QuoteButtonOperation();
                            break;
                        case 7: //"CheckButton":
                            CheckButtonOperation();
                            break;
                        case 8: //"AbandonCheckButton":
                            AbandonCheckButtonOperation();
                            break;
                        case 9: //"HeadRowButton":
                            HeadRowButtonOperation();
                            break;
                        case 10: //"EndRowButton":
                            EndRowButtonOperation();
                            break;
                        case 11: //"TopRowButton":
                            TopRowButtonOperation();
                            break;
                        case 12: //"DownRowButton":
                            DownRowButtonOperation();
                            break;
                        case 13: //"SysHelpButton":
                            // Help is raised by sending an F1 keystroke rather than by a direct
                            // call.
                            System.Windows.Forms.SendKeys.Send("{F1}");
                            break;
                        case 14: //"ExitButton":
                            this.Close();
                            break;
                        case 15:
                            UnVerifierButtonOperation();
                            break;
                        case 16:
                            VerifierButtonOperation();
                            break;
                    }

                }
			
		}

		/// <summary>
		/// In browse mode it only loads the bill. Otherwise it sets button states and the repeat
		/// locks, and loads a bill in state 2 or Copy mode. Copy is cleared only after
		/// BrowseOperation, so review buttons are not refreshed during a copied load, and the
		/// copied bill drops its link table.
		/// </summary>
		private void Qc_ProductCheckBill_Load(object sender, System.EventArgs e)
		{
			if(isbrower)
			{
				BrowseOperation();
			}
			else
			{
				this.ToolState();
				this.InputTextState();
				if(this.OperationState==2||this.Copy)
				{
					BrowseOperation();
					if(this.Copy)
						this.BillConsignDataTable = null;
					this.Copy=false;
				}
			}
		}

		/// <summary>
		/// Opens the operation-record dialog for the current material and binds the pick. It
		/// rebuilds the grade columns, then copies the result, person and operation code into each
		/// grid row whose CheckItemCode matches a picked row. Finally it locks MaterialCode.
		/// </summary>
		private void OperateButtonOperation()
		{
			Qc_ProductCheckReferOperateDsc Dsc=new Qc_ProductCheckReferOperateDsc();
			Dsc.GridName="Grid";
            Dsc.MaterialCode = this.FindControl("MaterialCode").Text;
			Dsc.ShowDialog();
			if(Dsc.SelectData!= null)
			{
				// Holds the same table object that is renamed next, so lookups still see the
				// picked rows.
				DataTable Temp=Dsc.SelectData.Tables[0];
				Dsc.SelectData.Tables[0].TableName = this.MainTableName;
				this.BillBrowseData(Dsc.SelectData,true);
				GridInput GridInput=(GridInput) this.FindControl(this.GridInputName);
				GridInput.ReferenceDataOperation = false;
				SetGridStyle();
				DataRow[] Drs;
				int GridDataEndRow=GridInput.AvailabilityDataRows+GridInput.Rows.Fixed;
				for(int i=GridInput.Rows.Fixed;i<GridDataEndRow;i++)
				{
					//通过项目的编码进行Temp表中的查询
					Drs=Temp.Select("CheckItemCode='"+GridInput[i,"CheckItemCode"].ToString().Replace("'","''")+"'");
					// Select returns an empty array when nothing matches. Only the first match is
					// used.
					if(Drs!=null && Drs.Length>=1)
					{
						GridInput[i,"CheckResult"]=Drs[0]["CheckResult"].ToString();
						GridInput[i,"CheckPersonCode"]=Drs[0]["CheckPersonCode"].ToString();
						GridInput[i,"CheckPersonName"]=Drs[0]["CheckPersonName"].ToString();
						GridInput[i,"ProductOperateCode"]=Drs[0]["ProductOperateCode"].ToString();
					}
				}
                ((MyInputText)this.FindControl("MaterialCode")).ReadOnly = true;

			}
		}

		/// <summary>
		/// Shortcuts act only when the matching toolbar button is enabled. F5 and F3 also pass
		/// SecurityOperation. F6 and the Ctrl navigation keys go straight to their handlers, and
		/// SecurityOperation allows those tags anyway. F4 does nothing.
		/// </summary>
		private void Qc_ProductCheckBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F5:
					if(this.AddButton.Enabled)
					{
						// Like the toolbar button, F5 refreshes the read-only state of the
						// request fields.
						if(!this.SecurityOperation(sender,this.AddButton.Tag.ToString()))
							return;
						this.OperationState = 0;
						this.UptateInputControlStateData();
					}
					break;
				case Keys.F3:
                    if (this.UpdateButton.Enabled)
					{
						if(!this.SecurityOperation(sender,this.UpdateButton.Tag.ToString()))
							return;
						UpdateButtonOperation();
					}
					break;
				case Keys.F6:
						if(this.SaveButton.Enabled)
							SaveButtonOperation();
					break;
				case Keys.PageDown:
					if((ModifierKeys & Keys.Control) == Keys.Control)
						if(this.DownRowButton.Enabled)
							DownRowButtonOperation();
					break;
				case Keys.PageUp:
					if((ModifierKeys & Keys.Control) == Keys.Control)
						if(this.TopRowButton.Enabled)
							TopRowButtonOperation();
					break;
				case Keys.Home:
					if((ModifierKeys & Keys.Control) == Keys.Control)
						if(this.HeadRowButton.Enabled)
							HeadRowButtonOperation();
					break;
				case Keys.End:
					if((ModifierKeys & Keys.Control) == Keys.Control)
						if(this.EndRowButton.Enabled)
							EndRowButtonOperation();
					break;
				case Keys.F4:
					break;
			}
		}

		/// <summary>
		/// An empty key is allowed. Add, Update and Delete need the edit function right, and Check
		/// and AbandonCheck need the check function right. Every other tag, including Save, Quote
		/// and the verify buttons, is allowed without a check.
		/// </summary>
		private bool SecurityOperation(object sender, string KeyString)
		{
			if(KeyString.Trim()=="")
				return true;
			string AddButtonFunction="Qc_ProductCheck_Edit";
			string CheckButtonFunction="Qc_ProductCheck_Check";
			switch(KeyString)
			{
				case "AddButton":
					return CommonFunction.Security(AddButtonFunction);
				case "UpdateButton":
					return CommonFunction.Security(AddButtonFunction);
				case "DelButton":
					return CommonFunction.Security(AddButtonFunction);
				case "CheckButton":
					return CommonFunction.Security(CheckButtonFunction);
				case "AbandonCheckButton":
					return CommonFunction.Security(CheckButtonFunction);
				default:
					return true;
			}
		}


		/// <summary>
		/// Leaving the MaterialCode input rebuilds the grade columns; other inputs are ignored. The
		/// sender is expected to be a MyInputText.
		/// </summary>
		private void Qc_ProductCheckBill_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			MyInputText InputText=(MyInputText)sender;
			if(InputText.Name=="MaterialCode")
				SetGridStyle();
		}

		/// <summary>
		/// 设置检验项目Grid的动态列
		/// </summary>
		private void SetGridStyle()
		{
			// Steps: remove the old Grade# columns, then, for a valid material, fetch its grades
			// and check items and add one column per grade.
			MyInputText InputText=(MyInputText)this.FindControl("MaterialCode");
			GridInput GridInput=(GridInput) this.FindControl(this.GridInputName);
			//先要删除以前的列，否则列表头数据会重复
			for(int i=1;i<GridInput.Cols.Count;i++)
			{
				// The prefix test ignores case. Column 0 is never checked.
				if(GridInput.Cols[i].Name.ToUpper().StartsWith("Grade#".ToUpper()))
				{
					GridInput.RemoveColumn(GridInput.Cols[i].Name);
					// Removal shifts later columns left, so the index steps back to re-examine the
					// column that moved into this slot.
					i--;
				}
			}
			// The query runs only for a non-empty, non-"null" material with an empty
			// ValidityValue. Otherwise the grid is left with its Grade# columns removed and its
			// data unchanged.
			if(InputText.Text != "null" && InputText.Text.Trim() != "" && InputText.ValidityValue==string.Empty)
			{
				// Uses the same Name/Value row shape as the form's query condition.
				DataTable QueryCondition = new DataTable("QueryCondition");
				QueryCondition.Columns.Add("Name");
				QueryCondition.Columns.Add("Value");
				DataRow Dr = QueryCondition.NewRow();
				Dr["Name"] = "MaterialCode";
				Dr["Value"] = InputText.Text; 
				QueryCondition.Rows.Add(Dr);

                //查询首检记录和末检记录的内部包装等级时要用到生产记录编码
                Dr = QueryCondition.NewRow();
                Dr["Name"] = "ProRecordCode";
                Dr["Value"] = this.FindControl("ProRecordCode").Text.ToString();
                QueryCondition.Rows.Add(Dr);

				DataSet SelectData=null;
				// On success, "MaterialGrade" lists the grades and "CheckItemAssInput" holds the
				// item rows to show.
				if(this.PublicServerOperation("Qc_ProductCheck_GradeQuery",QueryCondition,out SelectData))
				{
					if(SelectData.Tables["MaterialGrade"]!=null && SelectData.Tables["MaterialGrade"].Rows.Count>0)
					{
						//检验目标列
						C1.Win.C1FlexGrid.Column CheckTargetCol=GridInput.Cols["CheckTarget"];
						//以检验目标列为中心进行插入列
						int index=GridInput.Cols["CheckTarget"].Index;
						// Each new column is appended, styled like CheckTarget, and then moved
						// into CheckTarget's slot, which pushes CheckTarget right. For example,
						// with CheckTarget at 4, grade A goes to 4 and B to 5, and CheckTarget
						// ends at 6, so the grades appear in returned order before it.
						GridInputColumnAttribute DynamicColumnAttribute;
						foreach(DataRow grow in SelectData.Tables["MaterialGrade"].Rows)
						{
							GridInput.Cols.Count=GridInput.Cols.Count+1;
							GridInput.Cols[GridInput.Cols.Count-1].Name="Grade#"+grow["GradeCode"].ToString().Trim();
							GridInput.Cols[GridInput.Cols.Count-1].Caption=CheckTargetCol.Caption.Trim();
							// Row 1 of the new column holds the grade name, under the caption
							// copied from CheckTarget.
							GridInput[1,GridInput.Cols.Count-1]=grow["GradeName"].ToString().Trim();
							GridInput.Cols[GridInput.Cols.Count-1].AllowSorting=CheckTargetCol.AllowSorting;
							GridInput.Cols[GridInput.Cols.Count-1].AllowMerging=CheckTargetCol.AllowMerging;
							GridInput.Cols[GridInput.Cols.Count-1].Width=CheckTargetCol.Width;
							GridInput.Cols[GridInput.Cols.Count-1].DataType=CheckTargetCol.DataType;
							GridInput.Cols[GridInput.Cols.Count-1].AllowEditing=CheckTargetCol.AllowEditing;
							GridInput.Cols[GridInput.Cols.Count-1].TextAlignFixed=CheckTargetCol.TextAlignFixed;
							GridInput.Cols[GridInput.Cols.Count-1].TextAlign=CheckTargetCol.TextAlign;
							GridInput.Cols[GridInput.Cols.Count-1].Visible=true;
							GridInput.Cols[GridInput.Cols.Count-1].Move(index);
							// Re-read because the move shifted CheckTarget one place right.
							index=GridInput.Cols["CheckTarget"].Index;
							
							// Each dynamic column is also registered with GridInput as a
							// 50-character string field named like the column, so its data is
							// returned and copied.
							DynamicColumnAttribute=new GridInputColumnAttribute();
							DynamicColumnAttribute.DataType=ResultDataType.StringDataType;
							DynamicColumnAttribute.Edit=CheckTargetCol.AllowEditing;
							DynamicColumnAttribute.ReturnData=true;
							DynamicColumnAttribute.InputLength=50;
							DynamicColumnAttribute.DecimalLength=1;
							DynamicColumnAttribute.FieldsName="Grade#"+grow["GradeCode"].ToString().Trim();
							DynamicColumnAttribute.CopyData=true;
							GridInput.Colmns.Add(DynamicColumnAttribute,"Grade#"+grow["GradeCode"].ToString().Trim());

						}
					}
					// Bound after the columns exist, and bound even when the material has no
					// grades.
					GridInput.GridDataSource = SelectData.Tables["CheckItemAssInput"];
				}
				else
					MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
				if(SelectData != null)
					SelectData.Dispose();
			}
		}

		/// <summary>
		/// Asks the server for the saved grid layout and rows of one bill. A non-empty layout is
		/// applied and the grid re-initialised before the rows are bound. An empty row table leaves
		/// the previous data source in place.
		/// </summary>
		private void RefreshGridStyle(string sProductCheckMainID)
		{
			GridInput GridInput=(GridInput) this.FindControl(this.GridInputName);
			DataTable QueryCondition = new DataTable("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			DataRow Dr = QueryCondition.NewRow();
			Dr["Name"] = "ProductCheckMainID";
			Dr["Value"] = sProductCheckMainID; 
			QueryCondition.Rows.Add(Dr);
			DataSet SelectData=null;
			
			if(this.PublicServerOperation("Qc_ProductCheck_RefreshGrid",QueryCondition,out SelectData))
			{
                if (SelectData.Tables["BillGridList"] != null && SelectData.Tables["BillGridList"].Rows.Count > 0)
                {
                    // The layout must be set before GridInitialize, which builds the columns from
                    // it.
                    GridInput.StylesDataColmns = SelectData.Tables["BillGridList"];
                    GridInput.GridInitialize();
                }
                if (SelectData.Tables["BillSubDataTable"] != null && SelectData.Tables["BillSubDataTable"].Rows.Count > 0)
                    GridInput.GridDataSource = SelectData.Tables["BillSubDataTable"];
			}
			else
				MessageWindow.Show(SelectData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			if(SelectData != null)
				SelectData.Dispose();

		}

		/// <summary>
		/// Only CheckResult edits are checked. When the row's DataType is present and not "03", the
		/// value must parse as a decimal. For example, "12.5" stays, while "abc" or an empty value
		/// is cleared to null.
		/// </summary>
		private void Qc_ProductCheckBill_InputGridCellEditChange(object sender, GridInput.RowChangeEventArgs e)
		{
			GridInput GridInput=(GridInput)sender;
			if(e.ColumnName=="CheckResult")
			{
				string temp=string.Empty;
				if(GridInput[e.Row,"CheckResult"]!=null)
					temp=GridInput[e.Row,"CheckResult"].ToString();
				//如果数据类型不为字符型，判断检验结果是够合法
				if(GridInput[e.Row,"DataType"]!=null && GridInput[e.Row,"DataType"].ToString().Trim()!="03")
				{
					// decimal.Parse uses the current culture, so the accepted decimal separator
					// follows the machine settings.
					try
					{
						decimal.Parse(temp);
					}
					catch
					{
						GridInput[e.Row,"CheckResult"]=null;
					}
				}
			}
		}

		/// <summary>
		/// Locks the repeat-check box and seven header inputs for a repeat bill. It never unlocks
		/// them. When IsRepeat is false it changes nothing.
		/// </summary>
		private void InputTextState()
		{
			if(IsRepeat)
			{
				InputCheckBox InputCheckBox=((InputCheckBox) this.FindControl("IsRepeatCheck"));
				InputCheckBox.Enabled=false;
				((MyInputText)this.FindControl("ProduceDate")).ReadOnly=true;
				((MyInputText)this.FindControl("MaterialCode")).ReadOnly=true;
				((MyInputText)this.FindControl("ProductLineCode")).ReadOnly=true;
				((MyInputText)this.FindControl("ProductNumber")).ReadOnly=true;
				((MyInputText)this.FindControl("ProduceClassCode")).ReadOnly=true;
				((MyInputText)this.FindControl("Quantity")).ReadOnly=true;
				((MyInputText)this.FindControl("CheckStandardCode")).ReadOnly=true;
			}
		}

		/// <summary>
		/// Read by the Load handler, so it must be set before the form loads.
		/// </summary>
		private bool isbrower=false;

		/// <summary>
		/// Setting true hides every toolbar button except SysHelp and Exit and disables most of
		/// them. Because the navigation buttons are disabled, the Ctrl shortcuts do nothing.
		/// Setting false only stores the flag and does not show the buttons again.
		/// </summary>
		public bool IsBrower
		{
			set
			{
				isbrower=value;
				if(isbrower)
				{
					AddButton.Visible=false;
					UpdateButton.Visible=false;
					DelButton.Visible=false;
					SaveButton.Visible=false;
					QuitButton.Visible=false;
					toolBarButton3.Visible=false;
					QuoteButton.Visible=false;
					toolBarButton5.Visible=false;
					OperateButton.Visible=false;
					VerifierButton.Visible=false;
					UnVerifierButton.Visible=false;
					toolBarButton4.Visible=false;
					CheckButton.Visible=false;
					AbandonCheckButton.Visible=false;
					toolBarButton1.Visible=false;
					HeadRowButton.Visible=false;
					TopRowButton.Visible=false;
					DownRowButton.Visible=false;
					EndRowButton.Visible=false;
					toolBarButton2.Visible=false;
					toolBarButton7.Visible=false;

					AddButton.Enabled=false;
					UpdateButton.Enabled=false;
					DelButton.Enabled=false;
					SaveButton.Enabled=false;
					QuitButton.Enabled=false;
					toolBarButton3.Enabled=false;
					QuoteButton.Enabled=false;
					toolBarButton5.Enabled=false;
					OperateButton.Enabled=false;
					toolBarButton4.Enabled=false;
					CheckButton.Enabled=false;
					AbandonCheckButton.Enabled=false;
					toolBarButton1.Enabled=false;
					HeadRowButton.Enabled=false;
					TopRowButton.Enabled=false;
					DownRowButton.Enabled=false;
					EndRowButton.Enabled=false;
					toolBarButton2.Enabled=false;
				}
			}
			get{return isbrower;}
		}
	}
}
