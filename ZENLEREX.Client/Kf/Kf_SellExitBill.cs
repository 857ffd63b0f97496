using System; 
using System.Drawing; 
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Data; 

using ZENLEREX.Win.UserControl; 
using ZENLEREX.Win.Common; 
using ZENLEREX.Win.Frm; 

namespace ZENLEREX.Client.Kf
{
	/// <summary>
	/// SellExitBill 的摘要说明。
	/// </summary>
	public class Kf_SellExitBill : FrmBill
	{
		/// <summary>
		/// The toolbar buttons are told apart by their Tag strings in toolBarBase_ButtonClick and
		/// SecurityOperation, so a changed Tag must be changed in both switches. toolBarButton1 to
		/// toolBarButton4 are separators with no Tag, and the click handler ignores them.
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

		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The grid's right-click menu, attached in Load, offers stock lookups and row copy/paste.
		/// In menuItemNowQuantity_Click a local decimal with the same name hides this field.
		/// </summary>
		private System.Windows.Forms.ContextMenu NowQuantity;
		private System.Windows.Forms.MenuItem menuItemNowQuantity;
		private System.Windows.Forms.MenuItem menuAllNowQuantity;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuCopy;
		private System.Windows.Forms.MenuItem menuPlaster;
		private System.Windows.Forms.ToolBarButton QuoteButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		/// <summary>
		/// Becomes the drop-down of QuoteButton in Load. Its two items open different selection
		/// dialogs that fill the grid.
		/// </summary>
		private System.Windows.Forms.ContextMenu QuoteMenu;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuOut;
		
		/// <summary>
		/// Zero gives the normal toolbar in ToolState's state 2. Any other value hides every
		/// editing, navigation and check button and all four separators, which leaves only help and
		/// exit visible. Only ToolState reads it, so it must be set before Load or before the next
		/// state change to take effect.
		/// </summary>
		private int iQueryState = 0;
		public int QueryState
		{
			set {iQueryState = value;}
			get {return iQueryState;}
		}
		
		/// <summary>
		/// Builds only the designer controls. Server operation codes and event wiring come from
		/// InitializeComponent, and no data is loaded until the Load event.
		/// </summary>
		public Kf_SellExitBill()
		{
			// 
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on managed disposal; the base form's Dispose
			// is called in both cases.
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
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Kf_SellExitBill));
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
			this.NowQuantity = new System.Windows.Forms.ContextMenu();
			this.menuItemNowQuantity = new System.Windows.Forms.MenuItem();
			this.menuAllNowQuantity = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuCopy = new System.Windows.Forms.MenuItem();
			this.menuPlaster = new System.Windows.Forms.MenuItem();
			this.QuoteButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.QuoteMenu = new System.Windows.Forms.ContextMenu();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuOut = new System.Windows.Forms.MenuItem();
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
																							this.QuoteButton,
																							this.toolBarButton4,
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
			// NowQuantity
			// 
			this.NowQuantity.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemNowQuantity,
																						this.menuAllNowQuantity,
																						this.menuItem1,
																						this.menuCopy,
																						this.menuPlaster});
			// 
			// menuItemNowQuantity
			// 
			this.menuItemNowQuantity.Index = 0;
			this.menuItemNowQuantity.Text = "现有库存量";
			this.menuItemNowQuantity.Click += new System.EventHandler(this.menuItemNowQuantity_Click);
			// 
			// menuAllNowQuantity
			// 
			this.menuAllNowQuantity.Index = 1;
			this.menuAllNowQuantity.Text = "现有库存量查询";
			this.menuAllNowQuantity.Click += new System.EventHandler(this.menuAllNowQuantity_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuCopy
			// 
			this.menuCopy.Index = 3;
			this.menuCopy.Text = "复制";
			this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
			// 
			// menuPlaster
			// 
			this.menuPlaster.Index = 4;
			this.menuPlaster.Text = "粘贴";
			this.menuPlaster.Click += new System.EventHandler(this.menuPlaster_Click);
			// 
			// QuoteButton
			// 
			this.QuoteButton.ImageIndex = 16;
			this.QuoteButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.QuoteButton.Tag = "QuoteButton";
			this.QuoteButton.Text = "引用";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// QuoteMenu
			// 
			this.QuoteMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuExit,
																					  this.menuOut});
			// 
			// menuExit
			// 
			this.menuExit.Index = 0;
			this.menuExit.Text = "销售退货单";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuOut
			// 
			this.menuOut.Index = 1;
			this.menuOut.Text = "销售出库单";
			this.menuOut.Click += new System.EventHandler(this.menuOut_Click);
			// 
			// Kf_SellExitBill
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BillCodeObjectCode = "InOutCode";
			this.BillIdNumberCode = "1223";
			this.BillIDObjectCode = "InOutMainID";
			this.CheckObjectCode = "Checker";
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.InputTextStylesCode = "Kf_SellExitBill";
			this.Name = "Kf_SellExitBill";
			this.QueryConditionObjectCode = "InOutMainID";
			this.ServerAbandonCheckOperationObjectCode = "Kf_SellExitBill_AbandonCheck";
			this.ServerCheckOperationObjectCode = "Kf_SellExitBill_Check";
			this.ServerDelOperationObjectCode = "Kf_SellExitBill_Delete";
			this.ServerInsertOperationObjectCode = "Kf_SellExitBill_Insert";
			this.ServerQueryOperationObjectCode = "Kf_SellExitBill_QueryOne";
			this.ServerUpdateOperationObjectCode = "Kf_SellExitBill_Update";
			this.Text = "FrmBill---新增";
			this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Kf_SellExitBill_InputGridCellEditChange);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Kf_SellExitBill_KeyDown);
			this.InputTextTextChangedLeave += new System.EventHandler(this.Kf_SellExitBill_InputTextTextChangedLeave);
			this.OperationStateChange += new System.EventHandler(this.Kf_SellExitBill_OperationStateChange);
			this.Load += new System.EventHandler(this.Kf_SellExitBill_Load);
			this.InputGridAfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.Kf_SellExitBill_InputGridAfterRowColChange);

		}
		#endregion
		
		/// <summary>
		/// Sets Enabled or Visible on toolbar buttons from OperationState. Cases 0 and 1 give the
		/// same editing layout, in which only Save, Quit and Quote are usable. Case 2 with
		/// QueryState 0 enables add, update, delete, navigation and both check buttons and disables
		/// save, quit and quote; case 2 with any other QueryState hides the buttons instead. Any
		/// other state value changes nothing, and Help and Exit are never touched here.
		/// </summary>
		private void ToolState()
		{
			switch (OperationState)
			{
				case 0:
				{
					AddButton.Enabled = false;	//新增按钮
					UpdateButton.Enabled = false;//修改按钮
					DelButton.Enabled = false;	//删除按钮
					SaveButton.Enabled = true;	//保存按钮
					QuitButton.Enabled = true;	//放弃按钮		

					HeadRowButton.Enabled = false;//首张按钮
					TopRowButton.Enabled = false;//上张按钮
					DownRowButton.Enabled = false;//下张按钮
					EndRowButton.Enabled = false;//末张按钮
					
					CheckButton.Enabled = false;//审核按钮
					AbandonCheckButton.Enabled = false;//弃审按钮	
					QuoteButton.Enabled =true;  //引用按钮
					break;
				}
				case 1:
				{
					AddButton.Enabled = false;	//新增按钮
					UpdateButton.Enabled = false;//修改按钮
					DelButton.Enabled = false;	//删除按钮
					SaveButton.Enabled = true;	//保存按钮
					QuitButton.Enabled = true;	//放弃按钮		

					HeadRowButton.Enabled = false;//首张按钮
					TopRowButton.Enabled = false;//上张按钮
					DownRowButton.Enabled = false;//下张按钮
					EndRowButton.Enabled = false;//末张按钮
					
					CheckButton.Enabled = false;//审核按钮
					AbandonCheckButton.Enabled = false;//弃审按钮	
					QuoteButton.Enabled =true;  //引用按钮
					break;
				}
				case 2:
				{
					// Both check buttons are enabled here. ToolStateData, run after a bill loads
					// and on view-state changes, then leaves only one of them enabled, based on
					// the checker field.
					if (QueryState == 0)
					{
						AddButton.Enabled = true;	//新增按钮
						UpdateButton.Enabled = true;//修改按钮
						DelButton.Enabled = true;	//删除按钮
						SaveButton.Enabled = false;	//保存按钮
						QuitButton.Enabled = false;	//放弃按钮		

						HeadRowButton.Enabled = true;//首张按钮
						TopRowButton.Enabled = true;//上张按钮
						DownRowButton.Enabled = true;//下张按钮
						EndRowButton.Enabled = true;//末张按钮
					
						CheckButton.Enabled = true;//审核按钮
						AbandonCheckButton.Enabled = true;//弃审按钮	
						QuoteButton.Enabled = false;  //引用按钮
					}
					else
					{
						// Hiding is one-way: no branch in this method sets Visible back to true,
						// so once hidden these buttons stay hidden for the life of the form.
						AddButton.Visible = false;    //新增按钮
						UpdateButton.Visible = false; //修改按钮
						DelButton.Visible = false;	  //删除按钮
						SaveButton.Visible = false;	  //保存按钮
						QuitButton.Visible = false;	  //放弃按钮		
						HeadRowButton.Visible = false;//首张按钮
						TopRowButton.Visible = false; //上张按钮
						DownRowButton.Visible = false;//下张按钮
						EndRowButton.Visible = false; //末张按钮
						CheckButton.Visible = false;  //审核按钮
						AbandonCheckButton.Visible = false; //弃审按钮	
						QuoteButton.Visible = false; //引用按钮
						toolBarButton1.Visible= false;//分隔器1
						toolBarButton2.Visible = false;//分隔器2
						toolBarButton3.Visible = false;//分隔器3
						toolBarButton4.Visible = false;//分隔器4
					}
					break;
				}
			}
		}

		/// <summary>
		/// Chooses between Check and AbandonCheck from the checker field's text. Non-empty text
		/// other than the literal "null" counts as checked and enables only AbandonCheck. Blank
		/// text or "null" enables only Check. UpdateButtonOperation and DelButtonOperation apply
		/// the same test to refuse checked bills.
		/// </summary>
		private void ToolStateData()
		{
			if(FindControl(CheckObjectCode).Text.Trim() != "" && FindControl(CheckObjectCode).Text.Trim() != "null")
			{
				CheckButton.Enabled = false;
				AbandonCheckButton.Enabled = true;
			}
			else
			{
				CheckButton.Enabled = true;
				AbandonCheckButton.Enabled = false;
			}
		}

		/// <summary>
		/// Reloads the bill named by the base form's query condition through the query server
		/// operation. On success BillBrowseData fills the controls, and the check buttons are
		/// refreshed unless Copy is set; Load clears Copy after its own call. On failure, a form in
		/// view state has its inputs reset, and the server message is shown only when a result set
		/// came back.
		/// </summary>
		private void BrowseOperation()
		{
			DataSet data;
			if(QueryOperation(ServerQueryOperationObjectCode,out data))
			{
				BillBrowseData(data,false);
				if (!Copy)
                {
					ToolStateData();
				}
			}
			else
			{
				if(OperationState == (int)VBOperationState.ViewOperationState)
				{
					this.BillInputControlResume();
				}
				if (data != null)
				{
					MessageWindow.Show(data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
				}
			}
		}

		//保存按钮操作
		private void SaveButtonOperation()
		{
			// Save runs in three stages: whole-bill checks in BillDataValidity, per-row checks,
			// and then the server call chosen by the current state.
			if (!BillDataValidity()) return;

			//分批判断
			GridInput gridinput = (GridInput)FindControl(GridInputName);
			// Visits only the filled data rows. With one fixed row and three data rows it checks
			// grid rows 1, 2 and 3. The first failing row stops the save, and rows checked before
			// it may already have had fields cleared by JudgeGridRowCol.
			for(int i = gridinput.Rows.Fixed;i<(gridinput.AvailabilityDataRows+gridinput.Rows.Fixed);i++) //循环需要判断的行
			{
				if(!JudgeGridRowCol(gridinput,i))
				{
					return;
				}
			}

			DataSet data;
			// The bill data is read after the row checks, so values that JudgeGridRowCol cleared
			// are already gone from what is sent.
			DataSet dsa=this.GetBillData;
			// Only the add and update states send anything. In any other state the method returns
			// after validation without saving. On success the form moves to view state.
			switch(OperationState)
			{
				case (int)VBOperationState.AddOperationState:
				{
					if(SaveOperation(ServerInsertOperationObjectCode,dsa,out data))
					{
						OperationState = (int)VBOperationState.ViewOperationState;
					}
					else
					{
						// Insert and update failures read the message from the first table of the
						// result, not from a table named Exception as the other operations do.
						MessageWindow.Show(data.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
					}
					break;
				}
				case (int)VBOperationState.UpdateOperationState:
				{
					if(SaveOperation(ServerUpdateOperationObjectCode,dsa,out data))
					{
						OperationState = (int)VBOperationState.ViewOperationState;
					}
					else
					{
						MessageWindow.Show(data.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
					}
					break;
				}
			}
		}

		//删除按钮操作
		private void DelButtonOperation()
		{
			// The guards run in this order, and each can stop the delete: a blank bill ID, a
			// checked bill, missing warehouse rights, a null query condition, and finally the
			// user's confirmation. After a successful delete the inputs are cleared and, if a
			// query condition is still set, BrowseOperation loads whatever bill it now names.
			DataSet data;
			// The bill ID control (InOutMainID, the QueryConditionObjectCode) is blank when no
			// saved bill is on screen.
			if(FindControl(this.QueryConditionObjectCode).Text.Trim() =="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else if(FindControl(this.CheckObjectCode).Text.Trim() != "" && FindControl(this.CheckObjectCode).Text.Trim() != "null")
			{
				MessageWindow.Show("当前单据已审核,不能删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);	
			}
			else
			{
				if(!UserWareHouse()) return;
				
				// A null query condition ends the delete with no message, after the
				// warehouse-rights query has already run.
				if(this.QueryCondition == null) return;
				if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No) return;
				
				if(DeleteOperation(ServerDelOperationObjectCode,out data))
				{
					BillInputControlResume();
					if(this.QueryCondition != null)
					{
						BrowseOperation();
					}
				}
				else
				{
					MessageWindow.Show(data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		//修改按钮操作
		private void UpdateButtonOperation()
		{
			// Uses the same blank-ID and checked-bill guards as delete, then the warehouse-rights
			// query. Only when all three pass does the form enter update state and reapply number
			// formatting and field locks to the loaded rows.
			if(FindControl(this.QueryConditionObjectCode).Text.Trim() =="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else if(FindControl(this.CheckObjectCode).Text.Trim() != "" && FindControl(this.CheckObjectCode).Text.Trim() != "null")
			{
				MessageWindow.Show("当前单据已审核,不能修改！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);	
			}
			else
			{
				if(!UserWareHouse()) return;
				OperationState = (int)VBOperationState.UpdateOperationState;
				// Runs after the state change, so the ConsignCode and OutBillCode locks apply to
				// the edit session.
				UptateInputControlStateData();
			}
		}

		//放弃按钮操作
		private void QuitButtonOperation()
		{
			// Discards edits by returning to view state and clearing the inputs. It reloads the
			// current bill from the server only when a query condition exists.
			OperationState = (int)VBOperationState.ViewOperationState;
			BillInputControlResume();
			if(this.QueryCondition != null)
			{
				BrowseOperation();
			}
		}

		//审核按钮操作
		private void CheckButtonOperation()
		{
			// Checking needs a bill ID and warehouse rights. The server receives the current query
			// condition plus two extra rows naming the checker and the check date.
			if(FindControl(this.QueryConditionObjectCode).Text.Trim() =="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			DataSet SaveInformation = null;
			
			if(!UserWareHouse()) return;
			// Works on a copy, so the added Checker and CheckDate rows do not remain in the form's
			// own QueryCondition table.
			DataTable QueryCondition = this.QueryCondition.Copy();
			DataRow drQueryCondition;
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "Checker";
			drQueryCondition["Value"] = StaticVariable.OperationUserCode;
			QueryCondition.Rows.Add(drQueryCondition);
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "CheckDate";
			drQueryCondition["Value"] = StaticVariable.NewDateTime.ToString();
			QueryCondition.Rows.Add(drQueryCondition);

			if(CheckOperation(ServerCheckOperationObjectCode,QueryCondition,out SaveInformation))
			{
				// On success the header fields are updated in place instead of reloading the bill.
				// ToolStateData then switches to AbandonCheck because the checker field is now
				// filled.
				FindControl(CheckObjectCode).Text = StaticVariable.OperationUserCode;
				FindControl("CheckerName").Text = StaticVariable.OperationUserName.ToString();
				FindControl("CheckDate").Text = StaticVariable.NewDateTime.ToString();
				ToolStateData();
			}
			else
			{
				MessageWindow.Show(SaveInformation.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		//弃审按钮操作
		private void AbandonCheckButtonOperation()
		{
			// Abandoning a check sends the query condition unchanged. On success the checker,
			// checker-name and check-date fields are blanked, so ToolStateData enables Check
			// again. The result set is disposed on both the success and the failure path.
			if(FindControl(this.QueryConditionObjectCode).Text.Trim() =="")
			{
				MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			DataSet SaveInformation = null;
			if(!UserWareHouse()) return;
			DataTable QueryCondition = this.QueryCondition.Copy();
			if(CheckOperation(ServerAbandonCheckOperationObjectCode,QueryCondition,out SaveInformation))
			{
				FindControl(CheckObjectCode).Text = "";
				FindControl("CheckerName").Text = "";
				FindControl("CheckDate").Text = "";
				ToolStateData();
			}
			else
			{
				MessageWindow.Show(SaveInformation.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			
			// Disposal comes after the message box, so the error message is read from the
			// exception table before that table is released.
			if(SaveInformation != null) SaveInformation.Dispose();
		}

		//引用按钮操作
		private void QuoteButtonOperation()
		{
			// Focus moves to BillDate before the dialog opens and to WareHouseCode after it
			// closes, whether or not rows were selected. This path runs the same load steps as
			// menuExit_Click but does not blank ConsignCode and OutBillCode first.
			FindControl("BillDate").Focus();
			Kf_SellExitBillDsc kf_SellExitBillDsc = new Kf_SellExitBillDsc();
			kf_SellExitBillDsc.GridName = "Grid";
			kf_SellExitBillDsc.CusCode = FindControl("CusCode").Text.ToString();
			kf_SellExitBillDsc.CusName = FindControl("CusName").Text.ToString();
			kf_SellExitBillDsc.ShowDialog();
			FindControl("WareHouseCode").Focus();
			if(kf_SellExitBillDsc.SelectData != null)
			{
				GridInput gridInput = (GridInput)FindControl(GridInputName);
				// ReferenceDataOperation is raised only around the GridDataSource assignment and
				// lowered again before BillBrowseData runs. The table is renamed to MainTableName
				// after binding and before BillBrowseData receives the whole selected DataSet.
				gridInput.ReferenceDataOperation = true;
				gridInput.GridDataSource = kf_SellExitBillDsc.SelectData.Tables[0];
				kf_SellExitBillDsc.SelectData.Tables[0].TableName = MainTableName;
				gridInput.ReferenceDataOperation = false;
				BillBrowseData(kf_SellExitBillDsc.SelectData,true);
				// Runs after the data is in place, so formats and locks are worked out from the
				// newly loaded ConsignCode and OutBillCode. SumOperation runs last, on the final
				// grid contents.
				UptateInputControlStateData();
				gridInput.SumOperation();
			}
		}

		//录入界面控件状态更新
		private void UptateInputControlStateData()
		{
			// Does two jobs. First it rounds the quantity and money columns of every row through
			// CommonFunction.NumberDeci and MoneyDeci. Then it sets which header fields and grid
			// columns can be edited, depending on whether the bill has a ConsignCode, an
			// OutBillCode, or neither. Every load path calls it after the header codes are set.
			GridInput gridInput = (GridInput)FindControl(GridInputName);
			int Rows= gridInput.GridDataSource.Rows.Count ;
			int FixedRow = ((C1.Win.C1FlexGrid.RowColCollection)(gridInput.Rows)).Fixed;
			decimal FactOutQuantity = 0;
			decimal ShallOutQuantity = 0;
			decimal AssiQuantity = 0;
			decimal PlanMoney = 0;
			decimal FactOutMoney = 0;

			// Relies on a single fixed row and an inclusive upper bound: with one fixed row and
			// three source rows it visits grid rows 1 to 3. Null cells are skipped, and any
			// non-null cell must parse as a decimal.
			for (int i=FixedRow;i<=Rows;i++)
			{
				if (gridInput[i,"ShallOutQuantity"] != null)
				{ShallOutQuantity = decimal.Parse(gridInput[i,"ShallOutQuantity"].ToString());gridInput[i,"ShallOutQuantity"] = CommonFunction.NumberDeci(ShallOutQuantity);}
				if (gridInput[i,"FactOutQuantity"] != null)
				{FactOutQuantity = decimal.Parse(gridInput[i,"FactOutQuantity"].ToString());gridInput[i,"FactOutQuantity"] = CommonFunction.NumberDeci(FactOutQuantity);}
				if (gridInput[i,"FactOutMoney"] != null)
				{FactOutMoney = decimal.Parse(gridInput[i,"FactOutMoney"].ToString());gridInput[i,"FactOutMoney"] = CommonFunction.MoneyDeci(FactOutMoney);}
				if (gridInput[i,"AssiQuantity"] != null)
				{AssiQuantity = decimal.Parse(gridInput[i,"AssiQuantity"].ToString());gridInput[i,"AssiQuantity"] = CommonFunction.NumberDeci(AssiQuantity);}
				if (gridInput[i,"PlanMoney"] != null)
				{PlanMoney = decimal.Parse(gridInput[i,"PlanMoney"].ToString());gridInput[i,"PlanMoney"] = CommonFunction.MoneyDeci(PlanMoney);}
			}

			
			// A ConsignCode locks the customer and the MaterialCode column and turns off row
			// insertion. WareHouseCode and the other columns keep whatever lock state they already
			// had.
			if (FindControl("ConsignCode").Text != null && FindControl("ConsignCode").Text.ToString() != "")
			{
				((MyInputText)FindControl("CusCode")).ReadOnly = true;
				gridInput.ShowFixedRowInput = true;
				gridInput.ShowInsert = false;
				gridInput.Cols["MaterialCode"].AllowEditing = false;
			}
			else
			{
				((MyInputText)FindControl("CusCode")).ReadOnly = false;
				gridInput.ShowFixedRowInput = false;
				gridInput.ShowInsert = true;
				gridInput.Cols["MaterialCode"].AllowEditing = true;

				// An OutBillCode without a ConsignCode locks more: customer and warehouse, row
				// insertion, and the material, area, package, grade and batch columns. With
				// neither code all of these are unlocked again.
				if (FindControl("OutBillCode").Text != null && FindControl("OutBillCode").Text.ToString() != "")
				{
					((MyInputText)FindControl("CusCode")).ReadOnly = true;
					((MyInputText)FindControl("WareHouseCode")).ReadOnly =true;
					gridInput.ShowFixedRowInput = true;
					gridInput.ShowInsert = false;	
					gridInput.Cols["MaterialCode"].AllowEditing = false;
					gridInput.Cols["MaterialAreaCode"].AllowEditing = false;
					gridInput.Cols["MaterialAreaName"].AllowEditing = false;
					gridInput.Cols["PackageCode"].AllowEditing = false;
					gridInput.Cols["PackageName"].AllowEditing = false;
					gridInput.Cols["GradeCode"].AllowEditing = false;
					gridInput.Cols["GradeName"].AllowEditing = false;
					gridInput.Cols["ProductNumber"].AllowEditing = false;
				}
				else
				{
					((MyInputText)FindControl("CusCode")).ReadOnly = false;
					((MyInputText)FindControl("WareHouseCode")).ReadOnly =false;
					gridInput.ShowFixedRowInput = false;
					gridInput.ShowInsert = true;	
					gridInput.Cols["MaterialCode"].AllowEditing = true;
					gridInput.Cols["MaterialAreaCode"].AllowEditing = true;
					gridInput.Cols["MaterialAreaName"].AllowEditing = true;
					gridInput.Cols["PackageCode"].AllowEditing = true;
					gridInput.Cols["PackageName"].AllowEditing = true;
					gridInput.Cols["GradeCode"].AllowEditing = true;
					gridInput.Cols["GradeName"].AllowEditing = true;
					gridInput.Cols["ProductNumber"].AllowEditing = true;
				}
			}
		}

		//首张按钮操作
		private void HeadRowButtonOperation()
		{
			// The bill is reloaded only when HeadPage reports success; EndRowButtonOperation
			// follows the same pattern with EndPage.
			if(HeadPage())
			{
				BrowseOperation();
			}
		}

		//末张按钮操作
		private void EndRowButtonOperation()
		{
			if(EndPage())
			{
				BrowseOperation();
			}
		}

		//上张按钮操作
		private void TopRowButtonOperation()
		{
			// When TopPage fails, HeadPage is tried and, if it succeeds, that bill is loaded
			// instead.
			if(TopPage())
			{
				BrowseOperation();
			}
			else
			{
				if(HeadPage())
				{
					BrowseOperation();
				}
			}
		}

		//下张按钮操作
		private void DownRowButtonOperation()
		{
			// Mirrors the previous-bill logic: when DownPage fails, EndPage is tried and its bill
			// is loaded if it succeeds.
			if(DownPage())
			{
				BrowseOperation();
			}
			else
			{
				if(EndPage())
				{
					BrowseOperation();
				}
			}
		}
		
		//编号操作
		private void GetBillIdCodeOperation()
		{
			// Requests a new bill ID and code for the selected company, passing BillIdNumberCode
			// and the text of the BillDate control, and writes the results into InOutMainID and
			// InOutCode. With no company selected nothing is requested and both fields keep their
			// old values.
			InputComboBox CompanyID = (InputComboBox)FindControl("CompanyID");
			if(CompanyID.SelectedValue == null) return;
			string BillID , BillCode ;
			if(this.GetBillIdCode(CompanyID.SelectedValue.ToString(),this.BillIdNumberCode,FindControl(GetKyYearPeriodDateObjectCode).Text,"",false,out BillID,out BillCode ))
			{
				FindControl(BillIDObjectCode).Text = BillID;
				FindControl(BillCodeObjectCode).Text = BillCode;
			}
		}
		#region 菜单及右键操作
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separators have no Tag, so clicks on them end here. Every tagged button must pass
			// SecurityOperation before dispatch, and tags that method does not list are always
			// allowed.
			if(e.Button.Tag == null) return;
			if(!SecurityOperation(sender,e.Button.Tag.ToString())) return;
			string buttonTag = e.Button.Tag.ToString();
			switch(buttonTag)
			{
				case "AddButton":
				{
					// Add sets the state and then recomputes formats and locks for whatever the
					// grid holds at that moment.
					OperationState = (int)VBOperationState.AddOperationState;
					UptateInputControlStateData();
					break;
				}
				case "UpdateButton":
				{
					UpdateButtonOperation();
					break;
				}
				case "QuitButton":
				{
					QuitButtonOperation();
					break;
				}
				case "SaveButton":
				{
					SaveButtonOperation();
					break;
				}
				case "DelButton":
				{
					DelButtonOperation();
					break;
				}
				case "CheckButton":
				{
					CheckButtonOperation();
					break;
				}
				case "AbandonCheckButton":
				{
					AbandonCheckButtonOperation();
					break;
				}
				case "HeadRowButton":
				{
					HeadRowButtonOperation();
					break;
				}
				case "EndRowButton":
				{
					EndRowButtonOperation();
					break;
				}
				case "TopRowButton":
				{
					TopRowButtonOperation();
					break;
				}
				case "DownRowButton":
				{
					DownRowButtonOperation();
					break;
				}
				case "SysHelpButton":
				{
					// Help works by sending an F1 keystroke to the active window. The form's own
					// KeyDown handler does nothing for F1.
					SendKeys.Send("{F1}");
					break;
				}
				case "ExitButton":
				{
					Close();
					break;
				}
				case "QuoteButton":
				{
					QuoteButtonOperation();
					break;
				}
				default:
				{
					break;
				}
			}
		}
		#endregion	

		//Form数据载入事件
		private void Kf_SellExitBill_Load(object sender, System.EventArgs e)
		{
			// Attaches the two menus, draws the toolbar for the starting state, and loads a bill
			// when the form opens in view state or as a copy. Copy is cleared only after that
			// load, so during this first BrowseOperation the check buttons are not refreshed from
			// the checker field.
			GridInput gridinput = (GridInput)FindControl("Grid");
			gridinput.ContextMenu = NowQuantity;
			QuoteButton.DropDownMenu = QuoteMenu;
			this.ToolState();
			if(OperationState == (int)VBOperationState.ViewOperationState || this.Copy)
			{
				this.BrowseOperation();
				this.Copy = false;
			}
		}

		//销售出库单表格编辑事件
		private void Kf_SellExitBill_InputGridCellEditChange(object sender,ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			GridInput gridInput = (GridInput)sender;
			// Events with an empty column name are skipped; otherwise the columns that depend on
			// the edited cell are recomputed.
			if(e.ColumnName != "") this.ChangeGridRowCol(gridInput,e.Row,e.ColumnName);
		}

		//销售出库单界面按键事件
		private void Kf_SellExitBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Each shortcut acts only when its matching toolbar button is enabled, so ToolState
			// governs the keyboard as well. F5 and F3 run the same rights check as the toolbar. F6
			// skips it, and SecurityOperation would allow the save tag anyway. The navigation keys
			// act only while Ctrl is held.
			switch(e.KeyCode)
			{
				case(Keys.F5):
				{
					if(AddButton.Enabled)
					{
						if(!SecurityOperation(sender,AddButton.Tag.ToString())) return;
						this.OperationState =(int)VBOperationState.AddOperationState;
					}
					break;
				}
				case(Keys.F3):
				{
					if(UpdateButton.Enabled)
					{
						if(!SecurityOperation(sender,UpdateButton.Tag.ToString())) return;
						UpdateButtonOperation();
					}
					break;
				}
				case(Keys.F6):
				{
					if(SaveButton.Enabled)
					{
						SaveButtonOperation();
					}
					break;
				}
				case(Keys.PageDown):
				{
					if((ModifierKeys & Keys.Control) == Keys.Control)
					{
						if(this.DownRowButton.Enabled == true) this.DownRowButtonOperation();
					}
					break;
				}
				case(Keys.PageUp):
				{
					if((ModifierKeys & Keys.Control) == Keys.Control)
					{
						if(this.TopRowButton.Enabled == true) this.TopRowButtonOperation();
					}
					break;
				}
				case(Keys.Home):
				{
					if((ModifierKeys & Keys.Control) == Keys.Control)
					{
						if(this.HeadRowButton.Enabled == true)this.HeadRowButtonOperation();
					}
					break;
				}
				case(Keys.End):
				{
					if((ModifierKeys & Keys.Control) == Keys.Control)
					{
						if(this.EndRowButton.Enabled == true)this.EndRowButtonOperation();
					}
					break;
				}
				case(Keys.F1):
				{
					break;
				}
			}
		}

		private bool SecurityOperation(object sender,string KeyString)
		{
			// Maps a button tag to a rights block. Add, update and delete share the edit block,
			// and check and abandon-check share the check block. Every other tag, including save,
			// quit, navigation and quote, is allowed, and a blank tag is allowed without any
			// lookup.
			if(KeyString.Trim() == "") return true;
			string AddEditSecurity = "Kf_SellExit_Edit";//增加修改功能权限块
			string CheckSecurity = "Kf_SellExit_Check";   //审核权限块
			switch (KeyString)
			{
				case "AddButton":
				{					
					return CommonFunction.Security(AddEditSecurity);
				}
				case "UpdateButton":
				{
					return CommonFunction.Security(AddEditSecurity);
				}
				case "DelButton":
				{
					return CommonFunction.Security(AddEditSecurity);
				}
				case "CheckButton":
				{	
					return CommonFunction.Security(CheckSecurity);
				}
				case "AbandonCheckButton":
				{	
					return CommonFunction.Security(CheckSecurity);
				}
				default :  
				{
					return true;
				}
			}
		}

		private void Kf_SellExitBill_OperationStateChange(object sender, System.EventArgs e)
		{
			// ToolState runs first for every state change. The add state then requests a fresh
			// bill number, and the view state reapplies the checker-based choice between Check and
			// AbandonCheck over what ToolState set.
			ToolState();
			if(OperationState == (int)VBOperationState.AddOperationState)
			{
				GetBillIdCodeOperation();
			}
			if(OperationState == (int)VBOperationState.ViewOperationState)
			{
				ToolStateData();
			}
		}

		private void Kf_SellExitBill_InputGridAfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			GridInput gridInput = (GridInput)sender;
			// Runs on every cursor move, so column editability follows the row the cursor is on.
			// Positions at index 0 or below are ignored.
			if(gridInput.Row <= 0 || gridInput.Col <= 0) return;
			string ColName = gridInput.Cols[gridInput.Col].Name.Trim();
			if(!this.EditGridRowCol(gridInput,gridInput.Row,ColName))
			{
			}
		}

		private void Kf_SellExitBill_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			MyInputText MyinputText = (MyInputText)sender;
			// Only the WareHouseCode box is handled here.
			if(MyinputText.Name == "WareHouseCode" )
			{
				// When the warehouse's validated value is empty, the area code and name are
				// cleared on every data row, and their per-row validity markers, keyed as "{row}",
				// are set to "Empty", so no area from the old warehouse remains.
				if(MyinputText.ValidityValue == System.String.Empty)
				{
					GridInput gridInput = (GridInput)FindControl(GridInputName);
					int FixedRows = gridInput.Rows.Fixed;
					int tempRow = gridInput.AvailabilityDataRows + gridInput.Rows.Fixed;
					//清除货区信息
					for(int i = FixedRows;i < tempRow;i++)
					{
						gridInput[i,"MaterialAreaName"] = null;
						gridInput[i,"MaterialAreaCode"] = null;
						gridInput.Colmns["MaterialAreaCode"].ValidityValue["{" + i.ToString() + "}"] = "Empty";
						gridInput.Colmns["MaterialAreaName"].ValidityValue["{" + i.ToString() + "}"] = "Empty";
					}
					// Called with row 0 only to recompute whether the MaterialAreaName column is
					// editable. The area branch of EditGridRowCol reads just IsBatchManage from
					// the row it is given.
					this.EditGridRowCol(gridInput,0,"MaterialAreaCode");
				}
			}
		}

		private bool JudgeGridRowCol(GridInput _GridInput,int iRow)
		{
			// Validates one data row before a save and may change it. The message prefix numbers
			// rows from 1, so with one fixed row grid row 1 is reported as row (1). On each
			// failure it shows a message, focuses and selects the offending cell, sends a space
			// keystroke to the grid, and returns false. Manage flags are compared with the text
			// "True", and a null flag counts as not managed.
			string RowColName = "第(" + Convert.ToString(iRow - _GridInput.Rows.Fixed+1).Trim() + ")行,";
			
			bool IsThisBatchManage = false;
			if(_GridInput[iRow,"IsBatchManage"] != null) IsThisBatchManage = _GridInput[iRow,"IsBatchManage"].ToString()=="True" ? true:false;
			else IsThisBatchManage = false;

			if(IsThisBatchManage == true)
			{
				if(_GridInput[iRow,"ProductNumber"] == null || _GridInput[iRow,"ProductNumber"].ToString() == "")
				{
					MessageWindow.Show(RowColName + "\"批号\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					_GridInput.Focus();
					_GridInput.Select(iRow,_GridInput.Cols["ProductNumber"].Index);
					SendKeys.Send(" ");
					return false;
				}
			}
			else
			{
				// Rows whose material has no batch management lose any batch number, so none is
				// saved.
				_GridInput[iRow,"ProductNumber"] = null;
			}

			// The area rule comes from the header IsMaterialAreaManage box, not from the row. When
			// it is off, the row's area code and name are cleared.
			if(((MyInputText)FindControl("IsMaterialAreaManage")).TextBoxText.Trim() == "True")
			{
				if(_GridInput[iRow,"MaterialAreaName"] == null || _GridInput[iRow,"MaterialAreaName"].ToString().Trim() == "")
				{
					MessageWindow.Show(RowColName + "\"货区\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					_GridInput.Focus();
					_GridInput.Select(iRow,_GridInput.Cols["MaterialAreaName"].Index);
					SendKeys.Send(" ");
					return false;
				}
			}
			else
			{
				_GridInput[iRow,"MaterialAreaCode"] = null;
				_GridInput[iRow,"MaterialAreaName"] = null;
			}

			bool IsThisPackageManage = false;
			if(_GridInput[iRow,"IsPackageManage"] != null) IsThisPackageManage = _GridInput[iRow,"IsPackageManage"].ToString()=="True" ? true:false;
			else IsThisPackageManage = false; 
			if(IsThisPackageManage == true)
			{
				if(_GridInput[iRow,"PackageCode"] == null || _GridInput[iRow,"PackageName"].ToString() == "")
				{
					MessageWindow.Show(RowColName + "\"包装形式\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					_GridInput.Focus();
					_GridInput.Select(iRow,_GridInput.Cols["PackageName"].Index);
					SendKeys.Send(" ");
					return false;
				}
			}

			bool IsThisGradeManage = false;
			if(_GridInput[iRow,"IsGradeManage"] != null) IsThisGradeManage = _GridInput[iRow,"IsGradeManage"].ToString()=="True" ? true:false;
			else IsThisGradeManage = false; 
			if(IsThisGradeManage == true)
			{
				if(_GridInput[iRow,"GradeCode"] == null || _GridInput[iRow,"GradeName"].ToString() == "")
				{
					MessageWindow.Show(RowColName + "\"等级\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					_GridInput.Focus();
					_GridInput.Select(iRow,_GridInput.Cols["GradeName"].Index);
					SendKeys.Send(" ");
					return false;
				}
			}
			// RefreshAccInformation is called for every row before the Kf_DefaultWareHouse setting
			// is read. When that setting is neither empty nor "0", a row whose default warehouse
			// is missing or differs from the header warehouse prompts the user, and any answer
			// other than Yes fails the row.
			StaticVariable.RefreshAccInformation();
			if(StaticVariable.GetAccInformation("Kf_DefaultWareHouse") != string.Empty && StaticVariable.GetAccInformation("Kf_DefaultWareHouse").ToString() != "0")
			{
				string sWareHouse = FindControl("WareHouseCode").Text.Trim();
				if(_GridInput[iRow,"DefaultWareHouseCode"] == null || _GridInput[iRow,"DefaultWareHouseCode"].ToString() == "" || _GridInput[iRow,"DefaultWareHouseCode"].ToString().Trim() != sWareHouse.Trim())
				{
					if(MessageWindow.Show(RowColName + "物料默认仓库与单据录入仓库不一致,是否继续？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)
					{
						_GridInput.Focus();
						_GridInput.Select(iRow,_GridInput.Cols["MaterialCode"].Index);
						SendKeys.Send(" ");
						return false;
					}
				}
			}
			return true;
		}
		
		#region 菜单右键操作
		private void menuItemNowQuantity_Click(object sender, System.EventArgs e)
		{			
			// Shows the stock on hand for the current row's material in the header warehouse. The
			// area is sent when the row has one. Grade, package and batch are sent only when the
			// value is present and the row's matching manage flag is "True". Each value goes with
			// an Is flag of "1" when supplied and "0" when blank.
			DataRow drQueryCondition;
			GridInput gridInput = (GridInput)FindControl(GridInputName);

			
			//仓库
			string sWareHouseCode = FindControl("WareHouseCode").Text.ToString().Trim();
			string sIsWareHouse = "0";
			if(sWareHouseCode != "") sIsWareHouse = "1";

			//物料
			string sMaterialCode = "";
			string sIsMaterial = "0";
			if(gridInput[gridInput.Row,"MaterialCode"] == null || gridInput[gridInput.Row,"MaterialCode"].ToString() == "")
			{sMaterialCode = "";}
			else
			{sMaterialCode = gridInput[gridInput.Row,"MaterialCode"].ToString().Trim();sIsMaterial = "1";}
			
			//货区
			string sMaterialAreaCode = "";
			string sIsMaterialArea	 = "0";
			if(gridInput[gridInput.Row,"MaterialAreaCode"] == null || gridInput[gridInput.Row,"MaterialAreaCode"].ToString() == "")
			{sMaterialAreaCode = "";}
			else
			{sMaterialAreaCode = gridInput[gridInput.Row,"MaterialAreaCode"].ToString().Trim();sIsMaterialArea = "1";}

			//等级
			string sGradeCode = "";
			string sIsGrade	 = "0";
			bool bGrade = false;
			if(gridInput[gridInput.Row,"IsGradeManage"] != null) bGrade = gridInput[gridInput.Row,"IsGradeManage"].ToString() == "True" ? true : false;
			if(gridInput[gridInput.Row,"GradeCode"] == null || gridInput[gridInput.Row,"GradeCode"].ToString() == "" || !bGrade)
			{sGradeCode = "";}
			else
			{sGradeCode = gridInput[gridInput.Row,"GradeCode"].ToString().Trim();sIsGrade = "1";}

			//包装形式
			string sPackageCode = "";
			string sIsPackage	 = "0";
			bool bPackage = false;
			if(gridInput[gridInput.Row,"IsPackageManage"] != null) bPackage = gridInput[gridInput.Row,"IsPackageManage"].ToString() == "True" ? true : false;
			if(gridInput[gridInput.Row,"PackageCode"] == null || gridInput[gridInput.Row,"PackageCode"].ToString() == "" || !bPackage)
			{sPackageCode = "";}
			else
			{sPackageCode = gridInput[gridInput.Row,"PackageCode"].ToString().Trim();sIsPackage = "1";}

			//批号
			string sProductNumber = "";
			string sIsProductNumber	 = "0";
			bool bProduct = false;
			if(gridInput[gridInput.Row,"IsBatchManage"] != null) bProduct = gridInput[gridInput.Row,"IsBatchManage"].ToString() == "True" ? true : false;
			if(gridInput[gridInput.Row,"ProductNumber"] == null || gridInput[gridInput.Row,"ProductNumber"].ToString() == "" || !bProduct)
			{sProductNumber = "";}
			else
			{sProductNumber = gridInput[gridInput.Row,"ProductNumber"].ToString().Trim();sIsProductNumber = "1";}
			// All values are gathered first. A missing warehouse or material then shows a message
			// and sends nothing.
			if(sWareHouseCode == "" || sMaterialCode == "")
			{
				MessageWindow.Show("输入信息不全(仓库和物料不能为空),无法统计库存量！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				// Every condition row uses the same text for Name and FieldName, and DataType "0".
				DataTable QueryCondition = new DataTable("QueryCondition");
				
				QueryCondition.Columns.Add("Name");
				QueryCondition.Columns.Add("Value");
				QueryCondition.Columns.Add("FieldName");
				QueryCondition.Columns.Add("DataType");
				QueryCondition.Columns.Add("QueryConnectionType");

				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "WareHouseCode";
				drQueryCondition["Value"] = sWareHouseCode;
				drQueryCondition["FieldName"] = "WareHouseCode";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
							
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "IsWareHouse";
				drQueryCondition["Value"] = sIsWareHouse;
				drQueryCondition["FieldName"] = "IsWareHouse";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
						
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "MaterialCode";
				drQueryCondition["Value"] = sMaterialCode;
				drQueryCondition["FieldName"] = "MaterialCode";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
			
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "IsMaterial";
				drQueryCondition["Value"] = sIsMaterial;
				drQueryCondition["FieldName"] = "IsMaterial";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);

				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "MaterialAreaCode";
				drQueryCondition["Value"] = sMaterialAreaCode;
				drQueryCondition["FieldName"] = "MaterialAreaCode";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
			
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "IsMaterialArea";
				drQueryCondition["Value"] = sIsMaterialArea;
				drQueryCondition["FieldName"] = "IsMaterialArea";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
			

				//等级
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "GradeCode";
				drQueryCondition["Value"] = sGradeCode;
				drQueryCondition["FieldName"] = "GradeCode";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
			
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "IsGrade";
				drQueryCondition["Value"] = sIsGrade;
				drQueryCondition["FieldName"] = "IsGrade";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);


				//包装形式
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "PackageCode";
				drQueryCondition["Value"] = sPackageCode;
				drQueryCondition["FieldName"] = "PackageCode";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
			
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "IsPackage";
				drQueryCondition["Value"] = sIsPackage;
				drQueryCondition["FieldName"] = "IsPackage";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);


				//批号
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "ProductNumber";
				drQueryCondition["Value"] = sProductNumber;
				drQueryCondition["FieldName"] = "ProductNumber";
				drQueryCondition["DataType"] = "0";
				// ProductNumber is the only condition sent with QueryConnectionType "4"; all the
				// others use "3".
				drQueryCondition["QueryConnectionType"] = "4";
				QueryCondition.Rows.Add(drQueryCondition);
			
				drQueryCondition = QueryCondition.NewRow();
				drQueryCondition["Name"] = "IsProductNumber";
				drQueryCondition["Value"] = sIsProductNumber;
				drQueryCondition["FieldName"] = "IsProductNumber";
				drQueryCondition["DataType"] = "0";
				drQueryCondition["QueryConnectionType"] = "3";
				QueryCondition.Rows.Add(drQueryCondition);
			
				// The request is a DataSet created for Kf_NowQuantityList_Query with the condition
				// table added, run through the web service. The figure comes from the first row of
				// the result's ReturnTable.
				DataSet accessDataSet = new AccessDataSet().CreatInDataSet("Kf_NowQuantityList_Query");
				accessDataSet.Tables.Add(QueryCondition);
				
			
				DataSet ReturnDataSet;
				if (StaticVariable.sZENLEREXWebService.Execute( accessDataSet , out ReturnDataSet))
				{		
					// Inside this method the local decimal hides the NowQuantity context-menu
					// field. The message lists each supplied part with a trailing comma before the
					// figure. An empty ReturnTable shows zero, and the "#0.0000" format shows 12.5
					// as 12.5000.
					decimal  NowQuantity = 0;
					string showMesage = "";
					if(sWareHouseCode != "") showMesage = showMesage + "仓库(" + sWareHouseCode + "),";
					if(sMaterialAreaCode != "") showMesage = showMesage + "货区(" + sMaterialAreaCode + "),";
					if(sMaterialCode != "") showMesage = showMesage + "物料(" + sMaterialCode + "),";
					if(sPackageCode != "") showMesage = showMesage + "包装形式(" + sPackageCode + "),";
					if(sGradeCode != "") showMesage = showMesage + "等级(" + sGradeCode + "),";
					if(sProductNumber != "") showMesage = showMesage + "批号(" + sProductNumber + "),";
					
					if(ReturnDataSet.Tables["ReturnTable"].Rows.Count > 0)
					{
						NowQuantity = decimal.Parse(ReturnDataSet.Tables["ReturnTable"].Rows[0]["NowQuantity"].ToString().Trim());
				
					}
					MessageWindow.Show(showMesage + "现有库存量为: " + NowQuantity.ToString("#0.0000") + "！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					// On failure the message comes from the Exception table of the returned
					// DataSet.
					MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		private void menuAllNowQuantity_Click(object sender, System.EventArgs e)
		{
			DataRow drQueryCondition;
			GridInput gridInput = (GridInput)FindControl(GridInputName);

			//仓库
			string sWareHouseCode = FindControl("WareHouseCode").Text.ToString().Trim();
			string sIsWareHouse = "0";
			if(sWareHouseCode != "") sIsWareHouse = "1";

			
			//物料
			string sMaterialCode = "";
			string sIsMaterial = "0";
			if(gridInput[gridInput.Row,"MaterialCode"] == null || gridInput[gridInput.Row,"MaterialCode"].ToString() == "")
			{sMaterialCode = "";}
			else
			{sMaterialCode = gridInput[gridInput.Row,"MaterialCode"].ToString().Trim();sIsMaterial = "1";}
			
			//货区
			string sMaterialAreaCode = "";
			string sIsMaterialArea	 = "0";
			if(gridInput[gridInput.Row,"MaterialAreaCode"] == null || gridInput[gridInput.Row,"MaterialAreaCode"].ToString() == "")
			{sMaterialAreaCode = "";}
			else
			{sMaterialAreaCode = gridInput[gridInput.Row,"MaterialAreaCode"].ToString().Trim();sIsMaterialArea = "1";}

			//等级
			string sGradeCode = "";
			string sIsGrade	 = "0";
			bool bGrade = false;
			if(gridInput[gridInput.Row,"IsGradeManage"] != null) bGrade = gridInput[gridInput.Row,"IsGradeManage"].ToString() == "True" ? true : false;
			if(gridInput[gridInput.Row,"GradeCode"] == null || gridInput[gridInput.Row,"GradeCode"].ToString() == "" || !bGrade)
			{sGradeCode = "";}
			else
			{sGradeCode = gridInput[gridInput.Row,"GradeCode"].ToString().Trim();sIsGrade = "1";}

			//包装形式
			string sPackageCode = "";
			string sIsPackage	 = "0";
			bool bPackage = false;
			if(gridInput[gridInput.Row,"IsPackageManage"] != null) bPackage = gridInput[gridInput.Row,"IsPackageManage"].ToString() == "True" ? true : false;
			if(gridInput[gridInput.Row,"PackageCode"] == null || gridInput[gridInput.Row,"PackageCode"].ToString() == "" || !bPackage)
			{sPackageCode = "";}
			else
			{sPackageCode = gridInput[gridInput.Row,"PackageCode"].ToString().Trim();sIsPackage = "1";}

			//批号
			string sProductNumber = "";
			string sIsProductNumber	 = "0";
			bool bProduct = false;
			if(gridInput[gridInput.Row,"IsBatchManage"] != null) bProduct = gridInput[gridInput.Row,"IsBatchManage"].ToString() == "True" ? true : false;
			if(gridInput[gridInput.Row,"ProductNumber"] == null || gridInput[gridInput.Row,"ProductNumber"].ToString() == "" || !bProduct)
			{sProductNumber = "";}
			else
			{sProductNumber = gridInput[gridInput.Row,"ProductNumber"].ToString().Trim();sIsProductNumber = "1";}

			DataTable QueryCondition = new DataTable("QueryCondition");
				
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			QueryCondition.Columns.Add("FieldName");
			QueryCondition.Columns.Add("DataType");
			QueryCondition.Columns.Add("QueryConnectionType");

			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "WareHouseCode";
			drQueryCondition["Value"] = sWareHouseCode;
			drQueryCondition["FieldName"] = "WareHouseCode";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
							
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "IsWareHouse";
			drQueryCondition["Value"] = sIsWareHouse;
			drQueryCondition["FieldName"] = "IsWareHouse";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
						
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "MaterialCode";
			drQueryCondition["Value"] = sMaterialCode;
			drQueryCondition["FieldName"] = "MaterialCode";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
			
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "IsMaterial";
			drQueryCondition["Value"] = sIsMaterial;
			drQueryCondition["FieldName"] = "IsMaterial";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);

			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "MaterialAreaCode";
			drQueryCondition["Value"] = sMaterialAreaCode;
			drQueryCondition["FieldName"] = "MaterialAreaCode";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
			
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "IsMaterialArea";
			drQueryCondition["Value"] = sIsMaterialArea;
			drQueryCondition["FieldName"] = "IsMaterialArea";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
			

			//等级
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "GradeCode";
			drQueryCondition["Value"] = sGradeCode;
			drQueryCondition["FieldName"] = "GradeCode";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
			
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "IsGrade";
			drQueryCondition["Value"] = sIsGrade;
			drQueryCondition["FieldName"] = "IsGrade";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);


			//包装形式
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "PackageCode";
			drQueryCondition["Value"] = sPackageCode;
			drQueryCondition["FieldName"] = "PackageCode";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
			
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "IsPackage";
			drQueryCondition["Value"] = sIsPackage;
			drQueryCondition["FieldName"] = "IsPackage";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);


			//批号
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "ProductNumber";
			drQueryCondition["Value"] = sProductNumber;
			drQueryCondition["FieldName"] = "ProductNumber";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "4";
			QueryCondition.Rows.Add(drQueryCondition);
			
			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "IsProductNumber";
			drQueryCondition["Value"] = sIsProductNumber;
			drQueryCondition["FieldName"] = "IsProductNumber";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);

			// Unlike the single-figure lookup, this DataSet is a plain one, not built by
			// AccessDataSet.
			DataSet CreatQSoureDataSet = new DataSet();
			CreatQSoureDataSet.Tables.Add(QueryCondition);
			Kf_NowQuantityList Kf_NowQuantityList = new Kf_NowQuantityList();
			Kf_NowQuantityList.QueryCondition = CreatQSoureDataSet;
			Kf_NowQuantityList.ShowDialog();
		}

		private bool EditGridRowCol(GridInput _GridInput,int iRow,string sColName)
		{
			// Sets AllowEditing on whole columns from the flags of one row, so the lock follows
			// whichever row the cursor is on. Returns false for the area, batch, grade and package
			// columns it handles and true for any other column.
			bool bBatchManage = false;
			if(sColName == "MaterialAreaName" || sColName == "MaterialAreaCode")
			{
				// The area name is editable only when the header enables area management and the
				// row is not batch-managed.
				if(((MyInputText)FindControl("IsMaterialAreaManage")).Text.Trim() == "True")
				{
					if(_GridInput[iRow,"IsBatchManage"] == null || _GridInput[iRow,"IsBatchManage"].ToString() != "True")
					{
						_GridInput.Cols["MaterialAreaName"].AllowEditing = true;
					}
					else
					{
						_GridInput.Cols["MaterialAreaName"].AllowEditing = false;
					}
				}
				else
				{
					_GridInput.Cols["MaterialAreaName"].AllowEditing = false;
				}

				return false;
			}
			else if(sColName == "ProductNumber")
			{
				// Entering the batch cell on a batch-managed row makes the batch number editable
				// and locks the grade, package and area columns. On any other row the batch cell
				// is locked and those columns are unlocked.
				if(_GridInput[iRow,"IsBatchManage"] != null) bBatchManage = _GridInput[iRow,"IsBatchManage"].ToString()=="True" ? true:false;
				if(bBatchManage == true)
				{
					_GridInput.Cols["ProductNumber"].AllowEditing = true;
					_GridInput.Cols["GradeCode"].AllowEditing = false;
					_GridInput.Cols["GradeName"].AllowEditing = false;
					_GridInput.Cols["PackageCode"].AllowEditing = false;
					_GridInput.Cols["PackageName"].AllowEditing = false;
					_GridInput.Cols["MaterialAreaCode"].AllowEditing = false;
					_GridInput.Cols["MaterialAreaName"].AllowEditing = false;
				}
				else
				{
					_GridInput.Cols["ProductNumber"].AllowEditing = false;
					_GridInput.Cols["GradeCode"].AllowEditing = true;
					_GridInput.Cols["GradeName"].AllowEditing = true;
					_GridInput.Cols["PackageCode"].AllowEditing = true;
					_GridInput.Cols["PackageName"].AllowEditing = true;
					_GridInput.Cols["MaterialAreaCode"].AllowEditing = true;
					_GridInput.Cols["MaterialAreaName"].AllowEditing = true;
				}
				
				return false;
			}
			else if(sColName == "GradeCode" || sColName == "GradeName")
			{
				// The grade columns here, and the package columns in the next branch, are locked
				// on batch-managed rows and open on all others.
				if(_GridInput[iRow,"IsBatchManage"] != null) bBatchManage = _GridInput[iRow,"IsBatchManage"].ToString()=="True" ? true:false;
				if(bBatchManage == true)
				{
					_GridInput.Cols["GradeCode"].AllowEditing = false;
					_GridInput.Cols["GradeName"].AllowEditing = false;
				}
				else
				{
					_GridInput.Cols["GradeCode"].AllowEditing = true;
					_GridInput.Cols["GradeName"].AllowEditing = true;
				}

				return false;
			}
			else if(sColName == "PackageCode" || sColName == "PackageName")
			{
				if(_GridInput[iRow,"IsBatchManage"] != null) bBatchManage = _GridInput[iRow,"IsBatchManage"].ToString()=="True" ? true:false;
				if(bBatchManage == true)
				{
					_GridInput.Cols["PackageCode"].AllowEditing = false;
					_GridInput.Cols["PackageName"].AllowEditing = false;
				}
				else
				{
					_GridInput.Cols["PackageCode"].AllowEditing = true;
					_GridInput.Cols["PackageName"].AllowEditing = true;
				}

				return false;
			}
			return true;
		}
		#endregion//菜单右键操作
		
		//Grid单元格修改值触发事件
		private void ChangeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput,int iRow,string sColName)
		{
			// Each branch recomputes the columns that depend on the edited one, reading blank
			// cells as 0 and writing blank instead of 0. With quantity 10, price 2.5 and plan
			// price 3, the money becomes 25 and the plan money 30. With a conversion rate of 4,
			// AssiQuantity becomes 2.5, and a rate of 0 clears AssiQuantity instead of dividing.
			if (sColName == "FactOutQuantity")
			{
				decimal FactOutQuantity = 0;
				if ( _GridInput[iRow, "FactOutQuantity"] != null ) { FactOutQuantity = decimal.Parse( _GridInput[iRow, "FactOutQuantity"].ToString() ); }
				decimal FactPrice = 0;
				if ( _GridInput[iRow, "FactPrice"] != null ) { FactPrice = decimal.Parse( _GridInput[iRow, "FactPrice"].ToString() ); }
				decimal PlanPrice = 0;
				if ( _GridInput[iRow, "PlanPrice"] != null ) { PlanPrice = decimal.Parse( _GridInput[iRow, "PlanPrice"].ToString() ); }
				decimal ConverRate = 0;
				if ( _GridInput[iRow, "ConverRate"] != null ) { ConverRate = decimal.Parse( _GridInput[iRow, "ConverRate"].ToString() ); }
				decimal AssiQuantity = 0;

				decimal FactOutMoney = CommonFunction.MoneyDeci(FactOutQuantity * FactPrice);
				if(FactOutMoney != 0) _GridInput[iRow,"FactOutMoney"] = FactOutMoney; else _GridInput[iRow,"FactOutMoney"] = null;
				decimal PlanMoney = CommonFunction.MoneyDeci(FactOutQuantity * PlanPrice);
				if(PlanMoney != 0) _GridInput[iRow,"PlanMoney"] = PlanMoney; else _GridInput[iRow,"PlanMoney"] = null;
				if(ConverRate == 0)
				{_GridInput[iRow,"AssiQuantity"] = null;}
				else 
				{
					AssiQuantity = CommonFunction.NumberDeci(FactOutQuantity / ConverRate);
					if(AssiQuantity != 0) _GridInput[iRow,"AssiQuantity"] = AssiQuantity; else _GridInput[iRow,"AssiQuantity"] = null;
				}
	
			}

			// A price edit updates only the actual money; plan money and AssiQuantity are left
			// alone.
			if (sColName == "FactPrice")
			{
				decimal FactOutQuantity = 0;
				if ( _GridInput[iRow, "FactOutQuantity"] != null ) { FactOutQuantity = decimal.Parse( _GridInput[iRow, "FactOutQuantity"].ToString() ); }
				decimal FactPrice = 0;
				if ( _GridInput[iRow, "FactPrice"] != null ) { FactPrice = decimal.Parse( _GridInput[iRow, "FactPrice"].ToString() ); }
				decimal FactOutMoney = CommonFunction.MoneyDeci(FactOutQuantity * FactPrice);
				if(FactOutMoney != 0) _GridInput[iRow,"FactOutMoney"] = FactOutMoney; else _GridInput[iRow,"FactOutMoney"] = null;
			}
			
			// A money edit works the unit price back out: money 25 over quantity 10 gives 2.5,
			// rounded by UnitPriceDeci. A zero quantity clears the price instead of dividing.
			if (sColName == "FactOutMoney")
			{
				decimal FactOutQuantity = 0;
				if ( _GridInput[iRow, "FactOutQuantity"] != null ) { FactOutQuantity = decimal.Parse( _GridInput[iRow, "FactOutQuantity"].ToString() ); }
				decimal FactOutMoney = 0;
				if ( _GridInput[iRow, "FactOutMoney"] != null ) { FactOutMoney = decimal.Parse( _GridInput[iRow, "FactOutMoney"].ToString() ); }
				if(FactOutQuantity == 0) 
				{
					_GridInput[iRow,"FactPrice"] = null;
				}
				else
				{
					decimal FactOutPrice = CommonFunction.UnitPriceDeci(FactOutMoney / FactOutQuantity);
					if(FactOutPrice != 0) _GridInput[iRow,"FactPrice"] = FactOutPrice; else _GridInput[iRow,"FactPrice"] = null;
				}
			}


			// The result depends on the row's IsFloat text. With "False" the rate is fixed:
			// quantity = AssiQuantity × rate, e.g. 3 × 4 = 12, and both money columns follow. With
			// "True" an empty quantity is worked out the same way, but an existing quantity keeps
			// its value and the rate is recomputed instead, e.g. 12 / 5 = 2.4. Any other IsFloat
			// text changes nothing, and a zero rate blanks the entered AssiQuantity.
			if (sColName == "AssiQuantity")
			{
				string IsFloat = "";
				if(_GridInput[iRow, "IsFloat"] != null) IsFloat = _GridInput[iRow, "IsFloat"].ToString().Trim();
				decimal AssiQuantity = 0;
				if ( _GridInput[iRow, "AssiQuantity"] != null ) { AssiQuantity = decimal.Parse( _GridInput[iRow, "AssiQuantity"].ToString() ); }
				decimal ConverRate = 0;
				if ( _GridInput[iRow, "ConverRate"] != null ) { ConverRate = decimal.Parse( _GridInput[iRow, "ConverRate"].ToString() ); }
				decimal FactPrice = 0;
				if ( _GridInput[iRow, "FactPrice"] != null ) { FactPrice = decimal.Parse( _GridInput[iRow, "FactPrice"].ToString() ); }
				decimal PlanPrice = 0;
				if ( _GridInput[iRow, "PlanPrice"] != null ) { PlanPrice = decimal.Parse( _GridInput[iRow, "PlanPrice"].ToString() ); }
				decimal FactOutQuantity = 0;
				decimal FactOutMoney = 0;
				decimal PlanMoney = 0;
				if(ConverRate == 0) 
				{
					_GridInput[iRow,"AssiQuantity"] = null;
				}
				else
				{
					switch(IsFloat)
					{
						case("False"):
						{
							FactOutQuantity = CommonFunction.NumberDeci(AssiQuantity * ConverRate);
							if(FactOutQuantity != 0) _GridInput[iRow,"FactOutQuantity"] = FactOutQuantity; else _GridInput[iRow,"FactOutQuantity"] = null;
							if(FactOutQuantity == 0) _GridInput[iRow,"FactOutMoney"] = null;
							else 
							{
								FactOutMoney = CommonFunction.MoneyDeci(FactOutQuantity * FactPrice);	
								if(FactOutMoney != 0) _GridInput[iRow,"FactOutMoney"] = FactOutMoney; else _GridInput[iRow,"FactOutMoney"] = null;
							}
							PlanMoney = CommonFunction.MoneyDeci(FactOutQuantity * PlanPrice);
							if(PlanMoney != 0) _GridInput[iRow,"PlanMoney"] = PlanMoney; else _GridInput[iRow,"PlanMoney"] = null;
							break;
						}

						case("True"):
						{
							if ( _GridInput[iRow, "FactOutQuantity"] != null ) { FactOutQuantity = decimal.Parse( _GridInput[iRow, "FactOutQuantity"].ToString() ); }
							if(FactOutQuantity == 0)
							{	
								FactOutQuantity = CommonFunction.NumberDeci(AssiQuantity * ConverRate);
								if(FactOutQuantity != 0) _GridInput[iRow,"FactOutQuantity"] = FactOutQuantity; else _GridInput[iRow,"FactOutQuantity"] = null;
								if(FactOutQuantity == 0) _GridInput[iRow,"FactOutMoney"] = null;
								else 
								{
									FactOutMoney = CommonFunction.MoneyDeci(FactOutQuantity * FactPrice);	
									if(FactOutMoney != 0) _GridInput[iRow,"FactOutMoney"] = FactOutMoney; else _GridInput[iRow,"FactOutMoney"] = null;
								}
								PlanMoney = CommonFunction.MoneyDeci(FactOutQuantity * PlanPrice);
								if(PlanMoney != 0) _GridInput[iRow,"PlanMoney"] = PlanMoney; else _GridInput[iRow,"PlanMoney"] = null;
							}
							else
							{
								// The recomputed rate is stored without rounding.
								if(AssiQuantity != 0) _GridInput[iRow, "ConverRate"] = FactOutQuantity / AssiQuantity; else _GridInput[iRow, "ConverRate"] = null;
							}
							break;
						}
					}//switch
				}
			}

			// Changing the assistant unit recomputes AssiQuantity from the existing quantity and
			// rate; the quantity itself does not change.
			if(sColName == "AssiUnitCode" || sColName == "AssiUnitName")
			{
				decimal FactOutQuantity = 0;
				if ( _GridInput[iRow, "FactOutQuantity"] != null ) { FactOutQuantity = decimal.Parse( _GridInput[iRow, "FactOutQuantity"].ToString() ); }
				decimal ConverRate = 0;
				if ( _GridInput[iRow, "ConverRate"] != null ) { ConverRate = decimal.Parse( _GridInput[iRow, "ConverRate"].ToString() ); }
				decimal AssiQuantity = 0;

				if(ConverRate == 0)
				{
					_GridInput[iRow,"AssiQuantity"] = null;
				}
				else
				{
					AssiQuantity = CommonFunction.NumberDeci(FactOutQuantity / ConverRate);
					if(AssiQuantity != 0) _GridInput[iRow,"AssiQuantity"] = AssiQuantity; else _GridInput[iRow,"AssiQuantity"] = null;
				}
			}

			// A plan price of 0 is blanked. Plan money and AssiQuantity are recomputed, but actual
			// money is not. The batch number is dropped for non-batch materials, and the expiry
			// date is set from ValidityDay.
			if(sColName == "MaterialCode")
			{
				decimal PlanPrice = 0;
				if ( _GridInput[iRow, "PlanPrice"] != null ) { PlanPrice = decimal.Parse( _GridInput[iRow, "PlanPrice"].ToString() ); }
				if(PlanPrice == 0)
				{
					_GridInput[iRow,"PlanPrice"] = null;
				}
				decimal FactOutQuantity = 0;
				if ( _GridInput[iRow, "FactOutQuantity"] != null ) { FactOutQuantity = decimal.Parse( _GridInput[iRow, "FactOutQuantity"].ToString() ); }
				decimal ConverRate = 0;
				if ( _GridInput[iRow, "ConverRate"] != null ) { ConverRate = decimal.Parse( _GridInput[iRow, "ConverRate"].ToString() ); }
				decimal AssiQuantity = 0;

				decimal PlanMoney = CommonFunction.MoneyDeci(FactOutQuantity * PlanPrice);
				if(PlanMoney != 0) _GridInput[iRow,"PlanMoney"] = PlanMoney; else _GridInput[iRow,"PlanMoney"] = null;
				if(ConverRate == 0)
				{_GridInput[iRow,"AssiQuantity"] = null;}
				else 
				{
					AssiQuantity = CommonFunction.NumberDeci(FactOutQuantity / ConverRate);
					if(AssiQuantity != 0) _GridInput[iRow,"AssiQuantity"] = AssiQuantity; else _GridInput[iRow,"AssiQuantity"] = null;
				}

				bool bBatchManage = false;
				if(_GridInput[iRow,"IsBatchManage"] != null) bBatchManage = _GridInput[iRow,"IsBatchManage"].ToString()=="True" ? true:false;
				if(bBatchManage == false)
				{
					_GridInput[iRow,"ProductNumber"] = null;
				}
				
				// Expiry is the production date plus ValidityDay days. A ValidityDay of 0, or a
				// missing one, blanks both fields. This branch writes the date in the current
				// culture's short-date pattern, while the ProductDate branch uses yyyy-MM-dd with
				// invariant formatting.
				if(_GridInput[iRow, "ValidityDay"] != null)
				{
					double ValidityDay = double.Parse(_GridInput[iRow, "ValidityDay"].ToString());
					if(ValidityDay == 0)
					{
						_GridInput[iRow, "ValidityDay"] = null;
						_GridInput[iRow, "InValidityDate"] = null;
					}					
					else if(_GridInput[iRow, "ProductDate"] != null && _GridInput[iRow, "ProductDate"].ToString() != "")
					{
						DateTime ProductDate = DateTime.Parse(_GridInput[iRow, "ProductDate"].ToString());
						_GridInput[iRow, "InValidityDate"] = ProductDate.AddDays(ValidityDay).ToShortDateString();
					}
				}
				else
				{
					_GridInput[iRow, "ValidityDay"] = null;
					_GridInput[iRow, "InValidityDate"] = null;
				}
			}

			// Expiry is recomputed only when a production date and a nonzero ValidityDay are both
			// present; otherwise it is cleared. The date text must parse with DateTime.Parse.
			if(sColName == "ProductDate")
			{
				double ValidityDay = 0;
				if(_GridInput[iRow, "ValidityDay"] != null) ValidityDay = double.Parse(_GridInput[iRow, "ValidityDay"].ToString());
				if(_GridInput[iRow, "ProductDate"] != null && _GridInput[iRow, "ProductDate"].ToString() != "" && ValidityDay != 0)
				{
					DateTime ProductDate = DateTime.Parse(_GridInput[iRow, "ProductDate"].ToString());
					DateTime InValidityDate = ProductDate.AddDays(ValidityDay);
					_GridInput[iRow, "InValidityDate"] = InValidityDate.ToString("yyyy-MM-dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				}
				else
				{
					_GridInput[iRow, "InValidityDate"] = null;
				}
			}
		}
		#region 取得当前仓库权限
		/// <summary>
		/// Asks the server whether the current user, sent as Maker from OperationUserCode, has
		/// rights to the header warehouse. Any returned row grants access. An empty ReturnTable or
		/// a failed call shows a message and returns false. Update, delete, check and abandon-check
		/// all call this before acting, so each costs one extra server round trip.
		/// </summary>
		private bool UserWareHouse()
		{
			string sWareHouseCode = FindControl("WareHouseCode").Text.ToString().Trim();
			string sMaker = StaticVariable.OperationUserCode;

			DataRow drQueryCondition;
			DataTable QueryCondition = new DataTable("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			QueryCondition.Columns.Add("FieldName");
			QueryCondition.Columns.Add("DataType");
			QueryCondition.Columns.Add("QueryConnectionType");

			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "WareHouseCode";
			drQueryCondition["Value"] = sWareHouseCode;
			drQueryCondition["FieldName"] = "WareHouseCode";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);

			drQueryCondition = QueryCondition.NewRow();
			drQueryCondition["Name"] = "Maker";
			drQueryCondition["Value"] = sMaker;
			drQueryCondition["FieldName"] = "Maker";
			drQueryCondition["DataType"] = "0";
			drQueryCondition["QueryConnectionType"] = "3";
			QueryCondition.Rows.Add(drQueryCondition);
			
			// The query name Kf_SellExitBill_UserWareHouse selects the server-side lookup; the
			// condition table has the same five-column layout as the stock queries.
			DataSet accessDataSet = new AccessDataSet().CreatInDataSet("Kf_SellExitBill_UserWareHouse");
			accessDataSet.Tables.Add(QueryCondition);		
			
			DataSet ReturnDataSet;
			if (StaticVariable.sZENLEREXWebService.Execute( accessDataSet , out ReturnDataSet))
			{				
				if(ReturnDataSet.Tables["ReturnTable"].Rows.Count <= 0)
				{						
					MessageWindow.Show("无此仓库权限！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			else
			{
				MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			return true;		
		}
		#endregion
		#region 菜单栏
		#region 出库单
		/// <summary>
		/// Follows the same load sequence as QuoteButtonOperation, but blanks ConsignCode and
		/// OutBillCode first, even when the dialog returns nothing. The lock state worked out
		/// afterwards therefore reflects only what BillBrowseData writes back into those two
		/// fields.
		/// </summary>
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			FindControl("BillDate").Focus();
			Kf_SellExitBillDsc kf_SellExitBillDsc = new Kf_SellExitBillDsc();
			kf_SellExitBillDsc.GridName = "Grid";
			kf_SellExitBillDsc.CusCode = FindControl("CusCode").Text.ToString();
			kf_SellExitBillDsc.CusName = FindControl("CusName").Text.ToString();
			kf_SellExitBillDsc.ShowDialog();
			FindControl("WareHouseCode").Focus();
			((MyInputText)FindControl("ConsignCode")).Text = "";
			((MyInputText)FindControl("OutBillCode")).Text = "";
			if(kf_SellExitBillDsc.SelectData != null)
			{
				GridInput gridInput = (GridInput)FindControl(GridInputName);
				gridInput.ReferenceDataOperation = true;
				gridInput.GridDataSource = kf_SellExitBillDsc.SelectData.Tables[0];
				kf_SellExitBillDsc.SelectData.Tables[0].TableName = MainTableName;
				gridInput.ReferenceDataOperation = false;
				BillBrowseData(kf_SellExitBillDsc.SelectData,true);
				UptateInputControlStateData();
				gridInput.SumOperation();
			}
		}

		/// <summary>
		/// Uses the second selection dialog and passes it the maker, customer, and warehouse code
		/// and name from the header. The rest follows menuExit_Click, including blanking
		/// ConsignCode and OutBillCode.
		/// </summary>
		private void menuOut_Click(object sender, System.EventArgs e)
		{
			FindControl("BillDate").Focus();
			Kf_SellExitBillOutDsc kf_SellExitBillOutDsc = new Kf_SellExitBillOutDsc();
			kf_SellExitBillOutDsc.GridName = "Grid";
			kf_SellExitBillOutDsc.Maker = FindControl("Maker").Text.ToString();
			kf_SellExitBillOutDsc.CusCode = FindControl("CusCode").Text.ToString();
			kf_SellExitBillOutDsc.CusName = FindControl("CusName").Text.ToString();
			kf_SellExitBillOutDsc.WareHouseCode = FindControl("WareHouseCode").Text.ToString();
			kf_SellExitBillOutDsc.WareHouseName = FindControl("WareHouseName").Text.ToString();
			kf_SellExitBillOutDsc.ShowDialog();
			FindControl("WareHouseCode").Focus();
			((MyInputText)FindControl("ConsignCode")).Text = "";
			((MyInputText)FindControl("OutBillCode")).Text = "";
			if(kf_SellExitBillOutDsc.SelectData != null)
			{
				GridInput gridInput = (GridInput)FindControl(GridInputName);
				gridInput.ReferenceDataOperation = true;
				gridInput.GridDataSource = kf_SellExitBillOutDsc.SelectData.Tables[0];
				kf_SellExitBillOutDsc.SelectData.Tables[0].TableName = MainTableName;
				gridInput.ReferenceDataOperation = false;
				BillBrowseData(kf_SellExitBillOutDsc.SelectData,true);
				UptateInputControlStateData();
				gridInput.SumOperation();
			}
		}

		#endregion 

		#region 复制与粘贴方法
		/// <summary>
		/// Holds the row last copied with menuCopy. It comes from a copy of the grid's data table,
		/// so later grid edits do not change it, and it stays set until another copy replaces it.
		/// </summary>
		DataRow drGridCopyRow;
		/// <summary>
		/// Does nothing in view state. The grid row maps to table index Row minus the fixed rows:
		/// with one fixed row, grid row 3 is table row 2, and it is copied only when the table has
		/// more than 2 rows.
		/// </summary>
		private void menuCopy_Click(object sender, System.EventArgs e)
		{
			if(OperationState == (int)VBOperationState.ViewOperationState) return;
			GridInput gridInput = (GridInput)FindControl(GridInputName);
			DataTable _tb = gridInput.GridDataSource.Copy();
			if(gridInput.Row >= gridInput.Rows.Fixed && _tb.Rows.Count > 0 && _tb.Rows.Count > (gridInput.Row - gridInput.Rows.Fixed))
				drGridCopyRow = _tb.Rows[gridInput.Row - gridInput.Rows.Fixed];
		}

		/// <summary>
		/// Pastes the copied row as a new last row, not at the cursor; the cursor only has to be on
		/// a data row. Values that are null, blank or the text "null" are not copied.
		/// ProductNumber, InOutMainID, InOutSubId, FactOutQuantity and AssiQuantity are always left
		/// empty, so the pasted line starts without IDs, batch number or quantities.
		/// </summary>
		private void menuPlaster_Click(object sender, System.EventArgs e)
		{
			if(OperationState == (int)VBOperationState.ViewOperationState) return;
			GridInput gridInput = (GridInput)FindControl(GridInputName);
			DataTable _tb = gridInput.GridDataSource.Copy();
			DataRow _dr = _tb.NewRow();
			int ipos = gridInput.Row;
			if(drGridCopyRow != null && ipos >= gridInput.Rows.Fixed)
			{
				gridInput.ReferenceDataOperation = true;
				//复制前面行的信息(不包括：批号，单据ID，实出数量，辅数量).
				for(int _col = 0;_col < _tb.Columns.Count ;_col++)
				{
					if(drGridCopyRow[_tb.Columns[_col].ColumnName] != null && drGridCopyRow[_tb.Columns[_col].ColumnName].ToString().Trim() != "null" && drGridCopyRow[_tb.Columns[_col].ColumnName].ToString().Trim() !="")
					{
						switch (_tb.Columns[_col].ColumnName.ToString().Trim())
						{
							case "ProductNumber":
							case "InOutMainID":
							case "InOutSubId":
							case "FactOutQuantity":
							case "AssiQuantity":
								break;

							default:
								_dr[_tb.Columns[_col].ColumnName] = drGridCopyRow[_tb.Columns[_col].ColumnName];
								break;
						}
					}
				}
				// The new row is added only when the table already has rows, so pasting into an
				// empty grid does nothing.
				if(_tb.Rows.Count > 0)
				{
					_tb.Rows.Add(_dr);
					// The whole table is rebound while ReferenceDataOperation is raised, the same
					// pattern used when referenced rows are loaded.
					gridInput.GridDataSource = _tb;
				}

				// After rebinding, every grid cell whose text is "null" is replaced with an empty
				// string, across all data rows including the new one.
				gridInput.ReferenceDataOperation = false;
				//将表格中值为"null"的项改为String.Empty形式
				for(int i = gridInput.Rows.Fixed;i < gridInput.Rows.Count;i++)
				{
					for(int j =0;j < gridInput.Cols.Count;j++)
					{
						if(gridInput[i,j] != null && gridInput[i,j].ToString().Trim() == "null")
							gridInput[i,j] = string.Empty;
					}
				}
				// Formats and locks are then recomputed, and SumOperation runs on the new
				// contents.
				UptateInputControlStateData();
				gridInput.SumOperation();
			}
		}
			
		#endregion 
		#endregion 
	}
}
