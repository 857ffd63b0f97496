/*
 * Drives a bill-entry form built on FrmBill, whose base class performs the actual query, save,
 * delete and approval calls through the Xs_Consign server operation codes set at the end of
 * InitializeComponent. Toolbar clicks and shortcut keys pass a permission check, then dispatch to
 * one operation method per button. Each method changes base.OperationState or reloads the bill,
 * and every state change raises OperationStateChange, which resets the buttons through ToolState
 * and ToolStateData. Grid cell edits recalculate one row's quantities and amounts through
 * GridChangePrice and GridChangeFor. Header fields that lose focus after a change refresh the
 * exchange-rate lock, the base-currency columns and the customer product codes for every data row.
 */
using System.Windows.Forms;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// The form is tied to one bill type only by the property values set in InitializeComponent,
	/// such as the bill ID field, the approver field and the six server operation codes. The base
	/// class reads those values in QueryOperation, SaveOperation, DeleteOperation and
	/// CheckOperation, so changing any of them changes which server routine each button reaches.
	/// </summary>
	public class Xs_StartConsign : ZENLEREX.Win.Frm.FrmBill
	{
		/// <summary>
		/// Each action button's Tag holds its own field name. toolBarBase_ButtonClick and
		/// SecurityOperation both switch on these Tag strings, so a Tag that matches no case does
		/// nothing when clicked and needs no permission.
		/// </summary>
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
		/// toolBarButton2, toolBarButton3 and toolBarButton6 are separators with no Tag, so the
		/// click handler returns at once for them.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton AbandonCheckButton;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		/// <summary>
		/// No component is ever added to this container here, so it stays null, and Dispose checks
		/// for that before using it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// The constructor only builds the controls and wires the handlers. The toolbar state and
		/// the first browse of a bill are applied in the Load handler.
		/// </summary>
		public Xs_StartConsign()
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
			// The components container is disposed only on an explicit Dispose call, not from a
			// finalizer, and the base form then releases its own resources in either case.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_StartConsign));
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
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.SaveButton,
            this.QuitButton,
            this.toolBarButton3,
            this.CheckButton,
            this.AbandonCheckButton,
            this.toolBarButton6,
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
            // Xs_StartConsign
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "ConsignCode";
            this.BillIdNumberCode = "1450";
            this.BillIDObjectCode = "ConsignMainID";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Xs_StartConsignEdit";
            this.Name = "Xs_StartConsign";
            this.QueryConditionObjectCode = "ConsignMainID";
            this.ServerAbandonCheckOperationObjectCode = "Xs_Consign_AbandonCheck";
            this.ServerCheckOperationObjectCode = "Xs_Consign_Check";
            this.ServerDelOperationObjectCode = "Xs_Consign_Delete";
            this.ServerInsertOperationObjectCode = "Xs_Consign_Insert";
            this.ServerQueryOperationObjectCode = "Xs_Consign_QueryOne";
            this.ServerUpdateOperationObjectCode = "Xs_Consign_Update";
            this.Text = "FrmBill---新增";
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Xs_StartConsign_InputGridCellEditChange);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Xs_StartConsign_KeyDown);
            this.InputTextTextChangedLeave += new System.EventHandler(this.Xs_StartConsign_InputTextTextChangedLeave);
            this.OperationStateChange += new System.EventHandler(this.Xs_StartConsign_OperationStateChange);
            this.Load += new System.EventHandler(this.Xs_StartConsign_Load);

		}
		#endregion
		//工具栏状态
		private void ToolState()
		{
			// Sets the enabled state of each action button from OperationState alone. Insert and
			// Update give the same layout, in which only Save and Quit can be used, so an edit
			// must be saved or abandoned before paging or approving. Any other state value leaves
			// the buttons as they were, and the separators, Help and Exit are never touched.
			switch(base.OperationState)
			{
				case (int)ZENLEREX.Win.Common.enumOperationState.Insert://插入状态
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
					break;
				case (int)ZENLEREX.Win.Common.enumOperationState.Update:	//修改状态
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
					break;
				// Browse mode enables both approval buttons at once. In browse mode
				// OperationStateChange then calls ToolStateData, which turns off whichever of the
				// two does not fit the approver shown on the loaded bill.
				case (int)ZENLEREX.Win.Common.enumOperationState.Readonly://浏览状态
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
					break;
			}

		}
		//工具栏数据状态
		private void ToolStateData()
		{
			//审核与弃审状态
			if(base.FindControl(base.CheckObjectCode).Text.Trim() != "" && base.FindControl(base.CheckObjectCode).Text.Trim() != "null")
			{
				// ToolStateData reads only the approver field and not OperationState. A non-empty
				// approver that is not the text "null" means the bill is approved, so only
				// revoking is offered.
				this.CheckButton.Enabled = false;
				this.AbandonCheckButton.Enabled = true;
			}
			else
			{
				// An empty approver field, or one holding the text "null", counts as not approved,
				// so only approving is offered.
				this.CheckButton.Enabled = true;
				this.AbandonCheckButton.Enabled = false;
			}
		}
		//浏览操作
		private void BrowseOperation()
		{
			// QueryOperation fills this. The failure branch tests it for null before reading the
			// error table, because a failed query may return no DataSet at all.
			System.Data.DataSet _DataSet;

			// On a failed query in browse mode, the input controls are reset. A server message is
			// shown only if a DataSet came back.
			if(base.QueryOperation(base.ServerQueryOperationObjectCode,out _DataSet))
			{
				// BillBrowseData puts the query result into the header controls and the grid. The
				// approver field read by ToolStateData is only up to date after this call, so the
				// button update must come after it.
				base.BillBrowseData(_DataSet,false);
				// When the bill is loaded as a copy, the approval buttons are not changed from the
				// loaded approver.
				if(!base.Copy)
				{
					ToolStateData();
				}
			}
			else
			{
				if(base.OperationState == (int) ZENLEREX.Win.Common.enumOperationState.Readonly)
				{
					base.BillInputControlResume();
				}
				if(_DataSet != null)
				{
					// The server's error reply is expected to carry a table named Exception with
					// at least one row holding Message. The text is trimmed before it is shown.
					ZENLEREX.Win.Common.MessageWindow.Show(_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim()
						,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}

		}

		//验证单据数据完整性
		private bool ThisBillDataValidity(ZENLEREX.Win.UserControl.GridInput _GridInput)
		{
			//Bool,验证数据完整性标志
			bool BlnFlag = true;

			// Rows below Rows.Fixed are headers, so data starts there. The row number in a message
			// is the grid index, so it is counted from the first fixed row.
			int j=_GridInput.Rows.Fixed;

			// Stops at the first row that fails and shows one message, so the user fixes problems
			// one at a time. The loop goes up to Rows.Count, so trailing empty rows are visited
			// too. An empty row passes, because both flags stay false and both customer product
			// cells are empty.
			for(int i=j ; i<_GridInput.Rows.Count;i++)
			{
				// The flags default to false, so a row whose product has no package or grade flag
				// needs neither field.
				bool bPackageManage = false;
				bool bGradeManage = false;

				// These flags are parsed with bool.Parse. A value that is neither "True" nor
				// "False" throws instead of failing validation.
				if(_GridInput[i,"IsPackageManage"] != null) 
					bPackageManage = bool.Parse(_GridInput[i,"IsPackageManage"].ToString());

				if(_GridInput[i,"IsGradeManage"] != null )
					bGradeManage = bool.Parse(_GridInput[i,"IsGradeManage"].ToString());				

				// Package code is required only for products flagged for package management. For
				// example, IsPackageManage "True" with a blank or whitespace-only PackageCode
				// stops the save.
				if(bPackageManage)
					if(_GridInput[i,"PackageCode"] == null || _GridInput[i,"PackageCode"].ToString().Trim() == "")
				{
					ZENLEREX.Win.Common.MessageWindow.Show("第"+i.ToString()+"行包装形式不能为空！"
						,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

					return false;
				}

				// Grade code follows the same rule, but is driven by IsGradeManage.
				if(bGradeManage)
					if(_GridInput[i,"GradeCode"] == null || _GridInput[i,"GradeCode"].ToString().Trim() == "")
				{
					ZENLEREX.Win.Common.MessageWindow.Show("第"+i.ToString()+"行等级不能为空！"
						,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

					return false;
				}

				// The customer product code and name must be both filled or both empty. Either one
				// alone stops the save.
				if(_GridInput[i,"CusMaterialCode"] != null && _GridInput[i,"CusMaterialCode"].ToString().Trim() != "")
				if(_GridInput[i,"CusMaterialName"] == null || _GridInput[i,"CusMaterialName"].ToString().Trim() == "")
				{
					ZENLEREX.Win.Common.MessageWindow.Show("第"+i.ToString()+"行\"客户产品名称\"不能为空！"
						,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

					return false;
				}
				if(_GridInput[i,"CusMaterialName"] != null && _GridInput[i,"CusMaterialName"].ToString().Trim() != "")
				if(_GridInput[i,"CusMaterialCode"] == null || _GridInput[i,"CusMaterialCode"].ToString().Trim() == "")
				{
					ZENLEREX.Win.Common.MessageWindow.Show("第"+i.ToString()+"行\"客户产品编码\"不能为空！"
						,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

					return false;
				}				 
			}

			// Always true at this point, because every failure above returns false early.
			return BlnFlag;
		}
		

		//保存操作
		private void SaveButtonOperation()
		{
			//验证表头数据完整性
			if(!base.BillDataValidity())
				return;

			//获取主体表格
			ZENLEREX.Win.UserControl.GridInput _GridInput =  (ZENLEREX.Win.UserControl.GridInput)base.FindControl(base.GridInputName);
			//验证单据数据完整性
			if(!ThisBillDataValidity(_GridInput))
				return;

			// Receives the server's reply to the save. On failure, the first row of its first
			// table must hold Message.
			System.Data.DataSet _BackDataSet;
			
			System.Data.DataSet _DataSet;
			// GetBillData gathers the current header and grid values into the DataSet sent to the
			// server. Both validation steps above must pass first, because nothing is checked
			// again after this point.
			_DataSet = base.GetBillData;
 			
			// Any state other than Insert or Update does nothing, so Save in browse mode is a
			// no-op. ToolState also disables the Save button in that state.
			switch(base.OperationState)
			{
				case (int)ZENLEREX.Win.Common.enumOperationState.Insert:	//插入状态
					// After a successful insert or update, the form goes back to browsing. That
					// state change raises OperationStateChange, which resets the toolbar. On
					// failure, the form stays in edit mode with the server message shown.
					if(base.SaveOperation(base.ServerInsertOperationObjectCode,_DataSet,out _BackDataSet))
					{
						base.OperationState = (int)ZENLEREX.Win.Common.enumOperationState.Readonly;
					}
					else
					{
						// Unlike the query, delete and approval paths, the save error is read from
						// Tables[0] rather than a table named Exception, and it is shown
						// untrimmed.
						ZENLEREX.Win.Common.MessageWindow.Show(_BackDataSet.Tables[0].Rows[0]["Message"].ToString()
							,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);                        
					}
					break;
				case (int)ZENLEREX.Win.Common.enumOperationState.Update:	//修改状态
					// Update follows the same flow as Insert, with the update operation code. On
					// success the form returns to browsing, and on failure it stays in edit mode.
					if(base.SaveOperation(base.ServerUpdateOperationObjectCode,_DataSet,out _BackDataSet))
					{
						base.OperationState = (int)ZENLEREX.Win.Common.enumOperationState.Readonly;
					}
					else
					{
						ZENLEREX.Win.Common.MessageWindow.Show(_BackDataSet.Tables[0].Rows[0]["Message"].ToString()
							,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);                        
					}
					break;
			}
		}
		//删除操作
		private void DelButtonOperation()
		{
			// The checks run in this order: a bill must be loaded, meaning its key field is not
			// blank; it must not be approved; a query condition must exist; and the user must
			// confirm. Only then is the server called.
			System.Data.DataSet _DataSet;

			//服务器端删除数据
			//验证数据的有效性
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim() == "")
			{
				ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！"
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

				return;
			}

			//验证当前单据是否审核
			if(base.FindControl(base.CheckObjectCode).Text.Trim() != "" && base.FindControl(base.CheckObjectCode).Text.Trim() != "null")
			{
				ZENLEREX.Win.Common.MessageWindow.Show("当前单据已审核,不能删除！"
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

				return;
			}

			// A missing query condition gives no message. The delete just does nothing.
			if(base.QueryCondition == null)
				return;

			// Answering No returns before any server call. The dialog offers only Yes and No.
			if(ZENLEREX.Win.Common.MessageWindow.Show("是否删除当前单据？",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
				return;

			// After a delete, the inputs are cleared and, while a query condition exists, the
			// record at the current position is reloaded.
			if(base.DeleteOperation(base.ServerDelOperationObjectCode,out _DataSet))
			{			
				base.BillInputControlResume();				 
				if(base.QueryCondition!=null)
					BrowseOperation();
			}
			else
			{
				// The delete error is read from the Exception table, in the same way as a failed
				// query.
				ZENLEREX.Win.Common.MessageWindow.Show(_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim()
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		//修改操作
		private void UpdateButtonOperation()
		{
			//验证数据的有效性
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim() == "")
			{
				ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！"
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

				return;
			}

			//验证当前单据是否审核
			if(base.FindControl(base.CheckObjectCode).Text.Trim() != "" && base.FindControl(base.CheckObjectCode).Text.Trim() != "null")
			{
				// An approved bill cannot be edited. The test is the same blank or "null" rule
				// that ToolStateData uses, so this check and the enabled buttons always agree.
				ZENLEREX.Win.Common.MessageWindow.Show("当前单据已审核,不能修改！"
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

				return;
			}

			//切换到修改状态
			base.OperationState = (int)ZENLEREX.Win.Common.enumOperationState.Update;
			
			// This runs after the switch to Update, so the OperationStateChange handler has
			// already run. The AccRate lock from StandardFlag is therefore applied last, once the
			// form is in edit mode.
			ControlAccRate();
		}
		//放弃操作
		private void QuitButtonOperation()
		{
			//切换到浏览状态
            base.OperationState = (int)ZENLEREX.Win.Common.enumOperationState.Readonly;
            // Readonly is set first, which fires OperationStateChange and restores the browse
            // toolbar. The inputs are then reset and the current bill is reloaded, so unsaved
            // edits are discarded.
            base.BillInputControlResume();
            // If there is no query condition, as after cancelling an insert with no bill loaded
            // yet, the form is simply left empty.
            if (base.QueryCondition != null)
                BrowseOperation();
		}
		//审核操作
		private void CheckButtonOperation()
		{
			//验证数据的有效性
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim() == "")
			{
				ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！"
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

				return;
			}
            // The approval request is a copy of the query condition with Name/Value rows added for
            // Checker and CheckDate. Copying means the base form's own QueryCondition is never
            // changed.
            System.Data.DataTable _DataTable = base.QueryCondition.Copy();

			// The copied table must already have Name and Value columns, because the two rows
			// added below fill only those.
			System.Data.DataRow _DataRow;

            _DataRow = _DataTable.NewRow();
			_DataRow["Name"] = "Checker";
            // The approver sent is OperationUserCode, and the same value is written into the
            // approver field after success.
            _DataRow["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
			_DataTable.Rows.Add(_DataRow);				
			
			//审核日期
			_DataRow = _DataTable.NewRow();
			_DataRow["Name"] = "CheckDate";
			_DataRow["Value"] = ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
			_DataTable.Rows.Add(_DataRow);

			System.Data.DataSet _DataSet;

			// Approving and revoking both go through CheckOperation. Only the operation code and
			// the condition table differ.
			if(base.CheckOperation(base.ServerCheckOperationObjectCode,_DataTable,out _DataSet))
			{
				//填充审核人和审核日期
				((ZENLEREX.Win.UserControl.MyInputText)base.FindControl(base.CheckObjectCode)).TextBoxText = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
				((ZENLEREX.Win.UserControl.MyInputText)base.FindControl("CheckerName")).TextBoxText = ZENLEREX.Win.Common.StaticVariable.OperationUserName;
				((ZENLEREX.Win.UserControl.MyInputText)base.FindControl("CheckDate")).TextBoxText = ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();

				// The local fields are filled from the client's values without querying again.
				// ToolStateData then sees a non-empty approver and swaps the two approval buttons.
				ToolStateData();
			}
			else
			{
				// The approval error is read from the Exception table and trimmed, in the same way
				// as the query and delete errors.
				ZENLEREX.Win.Common.MessageWindow.Show(_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim()
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}			
		}
		//弃审操作
		private void AbandonCheckButtonOperation()
		{
			//验证数据的有效性
			if(base.FindControl(base.QueryConditionObjectCode).Text.Trim() == "")
			{
				ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！"
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);

				return;
			}
            // Revoking approval sends only the query condition. Locally the approver fields are
            // then cleared, which switches the buttons back.
            System.Data.DataTable _DataTable = base.QueryCondition.Copy();

			System.Data.DataSet _DataSet;

			// Revoking sends the unchanged copy of the query condition, with no approver or date
			// rows.
			if(base.CheckOperation(base.ServerAbandonCheckOperationObjectCode,_DataTable,out _DataSet))
			{
				//清空审核人和审核日期
				((ZENLEREX.Win.UserControl.MyInputText)base.FindControl(base.CheckObjectCode)).TextBoxText = "";
				((ZENLEREX.Win.UserControl.MyInputText)base.FindControl("CheckerName")).TextBoxText = "";
				((ZENLEREX.Win.UserControl.MyInputText)base.FindControl("CheckDate")).TextBoxText = "";

				// With the approver now empty, ToolStateData enables Approve and disables Revoke
				// again.
				ToolStateData();
			}
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(_DataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim()
					,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}			
		}

		//首页
		private void HeadRowButtonOperation()
		{
			// HeadPage moves the base form's current position. The bill is reloaded only when that
			// move succeeds.
			if(base.HeadPage())
				BrowseOperation();
		}
		//尾页
		private void EndRowButtonOperation()
		{
			// EndPage works the same way for the last bill.
			if(base.EndPage())
				BrowseOperation();
		}
		//上页
		private void TopRowButtonOperation()
		{
			// When TopPage returns false, the code falls back to HeadPage, so a failed step
			// backward still reloads the first bill if HeadPage succeeds.
			if(base.TopPage())
				BrowseOperation();
			else
			{
				if(base.HeadPage())
					BrowseOperation();
			}
		}
		//下页
		private void DownRowButtonOperation()
		{
			// This mirrors the previous-bill step: when DownPage fails, EndPage is tried and the
			// last bill is reloaded.
			if(base.DownPage())
				BrowseOperation();
			else
			{ 
				if(base.EndPage())
					BrowseOperation();
			}
		}

		//获取单据ID和单据编码操作
		private void GetBillIdCodeOperation()
		{		
			//公司ID ：没有的话取不到单据编码号和ID号			
            ZENLEREX.Win.UserControl.InputComboBox _CompanyIDControl
				= (ZENLEREX.Win.UserControl.InputComboBox)this.FindControl("CompanyID");

			// Without a selected company no number is requested, and the bill code and ID fields
			// keep their previous text.
			if(_CompanyIDControl.SelectedValue == null)
				return;

			string sBillId,sBillCode;

		    // The company value and BillIdNumberCode are passed to the base numbering call
		    // together with two empty strings and false, which are forwarded unchanged.
		    if(base.GetBillIdCode(_CompanyIDControl.SelectedValue.ToString(),base.BillIdNumberCode
				,"","",false,out sBillId,out sBillCode))
			{
				// The bill code and ID fields are written only on success. A failure shows no
				// message here.
				base.FindControl(base.BillCodeObjectCode).Text = sBillCode;						
				base.FindControl(base.BillIDObjectCode).Text = sBillId;
			}
			
		}

		/// <summary>
		/// Buttons without a Tag, such as separators, are ignored. The permission check runs before
		/// any action.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag == null)
				return;

			if(!SecurityOperation(sender,e.Button.Tag.ToString()))
				return;

			switch(e.Button.Tag.ToString())
			{
				case "AddButton":		//增加
					// Add needs no helper method. Setting Insert fires OperationStateChange, which
					// disables the toolbar and fetches a new bill number.
					base.OperationState = (int)ZENLEREX.Win.Common.enumOperationState.Insert ;
					break;
				case "UpdateButton":	//修改
					UpdateButtonOperation();
					break;
				case "QuitButton":		//放弃
					QuitButtonOperation();
					break;
				case "SaveButton":		//保存
					SaveButtonOperation();
					break;
				case "DelButton":		//删除
					DelButtonOperation();
					break;
				case "CheckButton":		//审核
					CheckButtonOperation();
					break;
				case "AbandonCheckButton":	//弃审
					AbandonCheckButtonOperation();
					break;
				case "HeadRowButton":	//首页
					HeadRowButtonOperation();
					break;
				case "EndRowButton":	//末页
					EndRowButtonOperation();
					break;
				case "TopRowButton":	//上页
					TopRowButtonOperation();
					break;
				case "DownRowButton":	//下页
					DownRowButtonOperation();
					break;
				case "SysHelpButton":	//帮助
					// Help sends F1 as a keystroke. The KeyDown handler here does nothing for F1,
					// so the key is left to any other F1 handling.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":		//退出
					// Close ends the form without checking for unsaved edits in Insert or Update
					// mode.
					this.Close();
					break;
			}
		}

		/// <summary>
		/// Every state change resets the toolbar. Entering Insert fetches a new bill number.
		/// Entering Readonly sets the approval buttons again from the loaded bill.
		/// </summary>
		private void Xs_StartConsign_OperationStateChange(object sender, System.EventArgs e)
		{
			ToolState();

			//判断是否为新增 获取单据编号操作
			if(base.OperationState == (int)ZENLEREX.Win.Common.enumOperationState.Insert)
				GetBillIdCodeOperation();
            if (base.OperationState == (int)ZENLEREX.Win.Common.enumOperationState.Readonly)
                ToolStateData();
		}

        /// <summary>
        /// Runs once when the form loads. A form opened in browse mode or as a copy shows a bill at
        /// once. In any other state the form only gets its toolbar layout.
        /// </summary>
        private void Xs_StartConsign_Load(object sender, System.EventArgs e)
		{
			ToolState();

			//判断是否显示查询界面
            if (base.OperationState == (int)ZENLEREX.Win.Common.enumOperationState.Readonly || base.Copy)
            {				
                BrowseOperation();
                // Copy is reset after the first browse. Later queries therefore update the
                // approval buttons as usual, instead of leaving them as the copy path does.
                base.Copy = false;
            }            

			// GetKyYearPeriodDateObjectCode is cleared after the first load, so from then on
			// BillDate is no longer that object code.
			base.GetKyYearPeriodDateObjectCode ="";
		}

        /// <summary>
        /// Recalculates the other fields of one grid row after a cell edit, based on which column
        /// was edited. Rows with no MaterialCode are left alone, so amounts are never calculated
        /// for a row without a product.
        /// </summary>
        private void Xs_StartConsign_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // sender is the grid that raised the edit. Each branch below tests a different column
            // name, so exactly one branch, or none, applies to a given edit.
            ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)sender;

            if (_GridInput[e.Row, "MaterialCode"] == null)
                return;

            if (_GridInput[e.Row, "MaterialCode"].ToString().Trim() == "")
                return;

            //换算率 数量 辅助单位
            if (e.ColumnName == "MaterialCode" || e.ColumnName == "CusMaterialCode")
            {
                // The column is looked up as "AssiUnitname", with a lower-case n. When a row has
                // no secondary unit, the whole AssiQuantity column is made read-only. This affects
                // every row, not just the one being edited.
                if (_GridInput[e.Row, "AssiUnitname"] == null || _GridInput[e.Row, "AssiUnitname"].ToString().Trim() == "")
                {
                    _GridInput[e.Row, "AssiQuantity"] = null;
                    _GridInput.Cols["AssiQuantity"].AllowEditing = false;
                }
                else
                    _GridInput.Cols["AssiQuantity"].AllowEditing = true;

                // The row is recalculated only when Quantity is present and the row has a
                // secondary unit. Otherwise, choosing a product leaves the amounts as they were.
                if (_GridInput[e.Row, "Quantity"] != null && _GridInput[e.Row, "AssiUnitname"] != null && _GridInput[e.Row, "AssiUnitname"].ToString().Trim() != "")
                {
                    decimal DeciQuantity = 0;

                    if (_GridInput[e.Row, "Quantity"] != null)
                        DeciQuantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());

                    // Secondary quantity = Quantity / ConverRate. For example, 100 / 12 gives
                    // about 8.33, rounded by NumberDeci. A zero rate leaves the previous
                    // AssiQuantity in place.
                    if (DeciQuantity == 0)
                        _GridInput[e.Row, "AssiQuantity"] = null;
                    else if (_GridInput[e.Row, "ConverRate"] != null && decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()) != 0)
                        _GridInput[e.Row, "AssiQuantity"] = ZENLEREX.Win.Common.CommonFunction.NumberDeci(DeciQuantity / decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()));

                    // The price chain then rebuilds the row's amounts from the taxed unit price
                    // and this quantity, or clears them when the quantity is 0.
                    GridChangePrice(_GridInput, e.Row, DeciQuantity);
                }
            }

            // This uses the same conversion as the product branch, but it does not test the
            // secondary unit. For example, Quantity 24 with ConverRate 12 fills AssiQuantity with
            // 2, even on a row with no secondary unit name.
            if (e.ColumnName == "Quantity")//数量
            {
                decimal DeciQuantity = 0;

                if (_GridInput[e.Row, "Quantity"] != null)
                    DeciQuantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());

                if (DeciQuantity == 0)
                    _GridInput[e.Row, "AssiQuantity"] = null;
                else if (_GridInput[e.Row, "ConverRate"] != null && decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()) != 0)
                    _GridInput[e.Row, "AssiQuantity"] = ZENLEREX.Win.Common.CommonFunction.NumberDeci(DeciQuantity / decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString()));

                // Quantity itself is the driving value, so clearing it or setting it to 0 also
                // clears the four amount columns.
                GridChangePrice(_GridInput, e.Row, DeciQuantity);
            }
            //加税价  价税税额
            if (e.ColumnName == "TaxRate")//税率
            {
                decimal DeciTaxRate = 0;
                decimal DeciTaxUnitPrice = 0;
                decimal DeciQuantity = 0;

                if (_GridInput[e.Row, "TaxRate"] != null)
                    DeciTaxRate = decimal.Parse(_GridInput[e.Row, "TaxRate"].ToString());
                if (_GridInput[e.Row, "TaxUnitPrice"] != null)
                    DeciTaxUnitPrice = decimal.Parse(_GridInput[e.Row, "TaxUnitPrice"].ToString());
                if (_GridInput[e.Row, "Quantity"] != null)
                    DeciQuantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                // Changing the tax rate keeps the taxed total fixed and splits it again. If
                // Quantity is empty, DeciQuantity stays 0, and the UnitPrice division is skipped
                // only because its null check comes first.
                if (_GridInput[e.Row, "WholeMoney"] != null)
                {
                    // For example, WholeMoney 113.00 at TaxRate 0.13 gives BillMoney 100.00 and
                    // TaxMoney 13.00. With Quantity 10, UnitPrice then becomes 10.00.
                    if (_GridInput[e.Row, "WholeMoney"] != null)
                        _GridInput[e.Row, "BillMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) / (1 + DeciTaxRate));
                    if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                        _GridInput[e.Row, "UnitPrice"] = DeciQuantity == 0 ? null : (object)ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()) / DeciQuantity);
                    if (_GridInput[e.Row, "WholeMoney"] != null && _GridInput[e.Row, "BillMoney"] != null)
                        _GridInput[e.Row, "TaxMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()));
                }
                else//为空则均为空
                {
                    // Without a taxed total there is nothing to split, so the untaxed figures are
                    // cleared as well.
                    _GridInput[e.Row, "BillMoney"] = null;
                    _GridInput[e.Row, "UnitPrice"] = null;
                    _GridInput[e.Row, "TaxMoney"] = null;
                }
                // Every branch that changes an amount ends by refreshing the base-currency columns
                // from the header AccRate.
                GridChangeFor(_GridInput, e.Row);

            }
            if (e.ColumnName == "TaxUnitPrice")//含税单价
            {
                decimal DeciTaxRate = 0;
                decimal DeciTaxUnitPrice = 0;
                decimal DeciQuantity = 0;

                if (_GridInput[e.Row, "TaxRate"] != null)
                    DeciTaxRate = decimal.Parse(_GridInput[e.Row, "TaxRate"].ToString());
                if (_GridInput[e.Row, "TaxUnitPrice"] != null)
                    DeciTaxUnitPrice = decimal.Parse(_GridInput[e.Row, "TaxUnitPrice"].ToString());
                if (_GridInput[e.Row, "Quantity"] != null)
                    DeciQuantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                // A zero or empty taxed price or quantity clears every amount, including
                // WholeMoney.
                if (DeciTaxUnitPrice == 0 || DeciQuantity == 0)
                {
                    _GridInput[e.Row, "WholeMoney"] = null;
                    _GridInput[e.Row, "BillMoney"] = null;
                    _GridInput[e.Row, "UnitPrice"] = null;
                    _GridInput[e.Row, "TaxMoney"] = null;
                }
                else
                {
                    // For example, TaxUnitPrice 11.30 times Quantity 10 gives WholeMoney 113.00,
                    // which is then split in the same way as in the tax-rate branch.
                    if (_GridInput[e.Row, "TaxUnitPrice"] != null && _GridInput[e.Row, "Quantity"] != null)
                        _GridInput[e.Row, "WholeMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DeciTaxUnitPrice * DeciQuantity);
                    if (_GridInput[e.Row, "WholeMoney"] != null)
                        _GridInput[e.Row, "BillMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) / (1 + DeciTaxRate));
                    // DeciQuantity cannot be 0 in this branch, because of the test above, so the
                    // division cannot fail.
                    if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                        _GridInput[e.Row, "UnitPrice"] = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()) / DeciQuantity);
                    if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "WholeMoney"] != null)
                        _GridInput[e.Row, "TaxMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()));
                }
                GridChangeFor(_GridInput, e.Row);

            }
            if (e.ColumnName == "WholeMoney")//价税合计
            {
                decimal DeciTaxRate = 0;
                decimal DeciWholeMoney = 0;
                decimal DeciQuantity = 0;

                if (_GridInput[e.Row, "TaxRate"] != null)
                    DeciTaxRate = decimal.Parse(_GridInput[e.Row, "TaxRate"].ToString());
                if (_GridInput[e.Row, "Quantity"] != null)
                    DeciQuantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                if (_GridInput[e.Row, "WholeMoney"] != null)
                    DeciWholeMoney = decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString());
                // Editing the taxed total works back to the unit prices. For example, 226.00 over
                // 20 units gives TaxUnitPrice 11.30. A zero total or zero quantity clears the
                // derived fields.
                if (DeciWholeMoney == 0 || DeciQuantity == 0)
                {
                    _GridInput[e.Row, "TaxUnitPrice"] = null;
                    _GridInput[e.Row, "UnitPrice"] = null;
                    _GridInput[e.Row, "BillMoney"] = null;
                    _GridInput[e.Row, "TaxMoney"] = null;
                }
                else
                {
                    // TaxUnitPrice is rounded by UnitPriceDeci, while WholeMoney keeps the value
                    // the user typed. TaxUnitPrice times Quantity therefore need not give back
                    // WholeMoney exactly when the quotient is rounded.
                    if (_GridInput[e.Row, "WholeMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                        _GridInput[e.Row, "TaxUnitPrice"] = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "WholeMoney"].ToString()) / DeciQuantity);
                    if (_GridInput[e.Row, "WholeMoney"] != null)
                        _GridInput[e.Row, "BillMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DeciWholeMoney / (1 + DeciTaxRate));
                    if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "Quantity"] != null)
                        _GridInput[e.Row, "UnitPrice"] = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()) / DeciQuantity);
                    if (_GridInput[e.Row, "BillMoney"] != null && _GridInput[e.Row, "WholeMoney"] != null)
                        _GridInput[e.Row, "TaxMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DeciWholeMoney - decimal.Parse(_GridInput[e.Row, "BillMoney"].ToString()));
                }
                GridChangeFor(_GridInput, e.Row);

            }
            //换算率 数量 辅助单位
            if (e.ColumnName == "AssiQuantity")//辅助单位数量
            {
                bool bIsFloat = false;
                decimal DeciAssiQuantity = 0;
                decimal DeciConverRate = 0;

                // IsFloat is parsed with bool.Parse, so a value that is neither "True" nor "False"
                // throws.
                if (_GridInput[e.Row, "IsFloat"] != null)
                    bIsFloat = bool.Parse(_GridInput[e.Row, "IsFloat"].ToString());

                if (_GridInput[e.Row, "AssiQuantity"] != null)
                    DeciAssiQuantity = decimal.Parse(_GridInput[e.Row, "AssiQuantity"].ToString());

                if (_GridInput[e.Row, "ConverRate"] != null)
                    DeciConverRate = decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString());

                // When the conversion rate or the secondary quantity is zero, the secondary
                // quantity is cleared. If a secondary unit is set, Quantity is cleared as well, so
                // the two units cannot disagree.
                if (DeciConverRate == 0 || DeciAssiQuantity == 0)//辅助单位实收数或换算率为0 则反向判断
                {
                    if (_GridInput[e.Row, "AssiUnitCode"] == null || _GridInput[e.Row, "AssiUnitCode"].ToString().Trim() == "")
                        _GridInput[e.Row, "AssiQuantity"] = null;
                    else
                    {
                        _GridInput[e.Row, "Quantity"] = null;
                        _GridInput[e.Row, "AssiQuantity"] = null;
                    }
                }
                else//辅助单位实收不为0 反向判断
                {
                    // For rows with IsFloat set, an existing Quantity is kept and the rate is
                    // calculated from it instead. For example, Quantity 100 with AssiQuantity 8
                    // gives ConverRate 12.5. Otherwise Quantity = AssiQuantity * ConverRate.
                    if (bIsFloat)
                    {
                        decimal DecQuantity = 0;
                        if (_GridInput[e.Row, "Quantity"] != null)
                            DecQuantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                        if (DecQuantity == 0)
                            _GridInput[e.Row, "Quantity"] = ZENLEREX.Win.Common.CommonFunction.NumberDeci(DeciAssiQuantity * DeciConverRate);
                        else
                            _GridInput[e.Row, "ConverRate"] = ZENLEREX.Win.Common.CommonFunction.NumberDeci(DecQuantity / DeciAssiQuantity);
                    }
                    else
                        _GridInput[e.Row, "Quantity"] = ZENLEREX.Win.Common.CommonFunction.NumberDeci(DeciAssiQuantity * DeciConverRate);
                    // The edited AssiQuantity, not Quantity, is passed as the driving value. It is
                    // non-zero in this branch, and GridChangePrice still reads Quantity from the
                    // row for its calculation.
                    GridChangePrice(_GridInput, e.Row, DeciAssiQuantity);
                }
            }
            if (e.ColumnName == "AssiUnitCode" || e.ColumnName == "AssiUnitName")//辅助单位
            {
                if (_GridInput[e.Row, "AssiUnitname"] == null || _GridInput[e.Row, "AssiUnitname"].ToString().Trim() == "")
                {
                    _GridInput[e.Row, "AssiQuantity"] = null;
                    _GridInput.Cols["AssiQuantity"].AllowEditing = false;
                }
                else
                    _GridInput.Cols["AssiQuantity"].AllowEditing = true;

                // Amounts are not recalculated in this branch. Changing the secondary unit only
                // updates AssiQuantity.
                decimal DecQuantity = 0;
                if (_GridInput[e.Row, "Quantity"] != null)
                    DecQuantity = decimal.Parse(_GridInput[e.Row, "Quantity"].ToString());
                decimal DecConverRate = 0;
                if (_GridInput[e.Row, "ConverRate"] != null)
                    DecConverRate = decimal.Parse(_GridInput[e.Row, "ConverRate"].ToString());
                decimal DecDivisor = 0;
                // With no conversion rate, or a quotient that rounds to zero, the secondary
                // quantity is cleared instead of storing 0.
                if (DecConverRate == 0)
                    _GridInput[e.Row, "AssiQuantity"] = null;
                else
                {
                    // For example, Quantity 24 with ConverRate 12 gives AssiQuantity 2. Quantity 0
                    // gives 0, which clears the field.
                    DecDivisor = ZENLEREX.Win.Common.CommonFunction.NumberDeci(DecQuantity / DecConverRate);
                    if (DecDivisor != 0)
                        _GridInput[e.Row, "AssiQuantity"] = DecDivisor;
                    else
                        _GridInput[e.Row, "AssiQuantity"] = null;
                }
            }
        }

        /// <summary>
        /// Fills the base-currency columns of one row by multiplying by the AccRate field on the
        /// bill header. When AccRate is blank, all three are cleared. The AccRate text must parse
        /// as a decimal, or decimal.Parse throws.
        /// </summary>
        private void GridChangeFor(ZENLEREX.Win.UserControl.GridInput _GridInput, int IntRow)
        {
            // For example, AccRate 7 turns WholeMoney 113.00 into CapWholeMoney 791.00 and
            // BillMoney 100.00 into CapBillMoney 700.00. CapTaxMoney is their difference, 91.00,
            // so the base-currency figures also add up exactly.
            if (base.FindControl("AccRate").Text.ToString().Trim() != null && base.FindControl("AccRate").Text.ToString().Trim() != "")
            {
                //本位币价税合计
                if (_GridInput[IntRow, "WholeMoney"] != null)
                    _GridInput[IntRow, "CapWholeMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) * decimal.Parse(base.FindControl("AccRate").Text.ToString().Trim()));
                else
                    _GridInput[IntRow, "CapWholeMoney"] = null;
                //本位币金额
                if (_GridInput[IntRow, "BillMoney"] != null)
                    _GridInput[IntRow, "CapBillMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()) * decimal.Parse(base.FindControl("AccRate").Text.ToString().Trim()));
                else
                    _GridInput[IntRow, "CapBillMoney"] = null;
                //本位币税额
                if (_GridInput[IntRow, "CapWholeMoney"] != null && _GridInput[IntRow, "CapBillMoney"] != null)
                    _GridInput[IntRow, "CapTaxMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "CapWholeMoney"].ToString()) - decimal.Parse(_GridInput[IntRow, "CapBillMoney"].ToString()));
                else
                    _GridInput[IntRow, "CapTaxMoney"] = null;
            }
            else
            {
                // A blank rate clears the base-currency figures rather than keeping values from an
                // older rate.
                _GridInput[IntRow, "CapWholeMoney"] = null;
                _GridInput[IntRow, "CapBillMoney"] = null;
                _GridInput[IntRow, "CapTaxMoney"] = null;
            }
        }

        /// <summary>
        /// Rebuilds the row's amounts from the taxed unit price and Quantity. If TaxUnitPrice is
        /// empty or zero, it is first taken from WholeMoney / Quantity. For example, 113.00 / 10
        /// gives 11.30. DecTemp is only tested for zero, so a caller can pass a different quantity,
        /// such as AssiQuantity, to clear the amounts.
        /// </summary>
        private void GridChangePrice(ZENLEREX.Win.UserControl.GridInput _GridInput, int IntRow, decimal DecTemp)
        {
            // A missing TaxRate counts as 0. BillMoney then equals WholeMoney and TaxMoney is 0.
            decimal DeciTaxUnitPrice = 0;
            decimal DeciTaxRate = 0;
            decimal DeciQuantity = 0;

            if (_GridInput[IntRow, "TaxRate"] != null)
                DeciTaxRate = decimal.Parse(_GridInput[IntRow, "TaxRate"].ToString());
            if (_GridInput[IntRow, "Quantity"] != null)
                DeciQuantity = decimal.Parse(_GridInput[IntRow, "Quantity"].ToString());

            if (_GridInput[IntRow, "TaxUnitPrice"] != null && decimal.Parse(_GridInput[IntRow, "TaxUnitPrice"].ToString()) != 0)
                DeciTaxUnitPrice = decimal.Parse(_GridInput[IntRow, "TaxUnitPrice"].ToString());
            else if (_GridInput[IntRow, "WholeMoney"] != null && DeciQuantity != 0)
            {
                DeciTaxUnitPrice = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) / DeciQuantity);
                // The derived taxed price is written back into the row, so later edits find it
                // already filled.
                _GridInput[IntRow, "TaxUnitPrice"] = DeciTaxUnitPrice;
            }

            // A zero driving quantity clears all four amounts instead of leaving old totals that
            // no longer match the row.
            if (DecTemp == 0)
            {
                _GridInput[IntRow, "BillMoney"] = null;
                _GridInput[IntRow, "WholeMoney"] = null;
                _GridInput[IntRow, "UnitPrice"] = null;
                _GridInput[IntRow, "TaxMoney"] = null;
            }
            else if (_GridInput[IntRow, "Quantity"] != null)
            {
                // If TaxUnitPrice is still empty after the lookup above, WholeMoney is left as it
                // was, and only the split into untaxed amount and tax is redone.
                if (_GridInput[IntRow, "TaxUnitPrice"] != null)
                    _GridInput[IntRow, "WholeMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DeciTaxUnitPrice * DeciQuantity);
                // The untaxed amount is calculated from the taxed total, not the other way round.
                // For example, WholeMoney 113.00 at TaxRate 0.13 gives BillMoney 100.00. TaxRate
                // is used as a fraction, so 13% must be stored as 0.13 and not 13.
                if (_GridInput[IntRow, "WholeMoney"] != null)
                    _GridInput[IntRow, "BillMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) / (1 + DeciTaxRate));
                if (_GridInput[IntRow, "BillMoney"] != null)
                    _GridInput[IntRow, "UnitPrice"] = ZENLEREX.Win.Common.CommonFunction.UnitPriceDeci(decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()) / DeciQuantity);
                // Tax is the difference of the two rounded amounts, not BillMoney * TaxRate, so
                // BillMoney + TaxMoney always adds up to WholeMoney exactly.
                if (_GridInput[IntRow, "WholeMoney"] != null && _GridInput[IntRow, "BillMoney"] != null)
                    _GridInput[IntRow, "TaxMoney"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(decimal.Parse(_GridInput[IntRow, "WholeMoney"].ToString()) - decimal.Parse(_GridInput[IntRow, "BillMoney"].ToString()));
            }
            // The base-currency columns are refreshed on every path, including after the four
            // amounts have been cleared.
            GridChangeFor(_GridInput, IntRow);
        }

        /// <summary>
        /// The shortcut keys act only when the matching button is enabled, so they follow the same
        /// state rules as the toolbar. F5 and F3 also check permissions, but F6 does not. The
        /// paging keys need Ctrl held down.
        /// </summary>
        private void Xs_StartConsign_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5://新增
                    if (AddButton.Enabled)
                    {
                        // The button's Tag string is reused, so a key and its button share one
                        // permission rule.
                        if (!SecurityOperation(sender, AddButton.Tag.ToString()))
                            return;
                        base.OperationState = (int)ZENLEREX.Win.Common.enumOperationState.Insert;
                    }
                    break;
                case Keys.F3://修改
                    if (UpdateButton.Enabled)
                    {
                        if (!SecurityOperation(sender, UpdateButton.Tag.ToString()))
                            return;

                        UpdateButtonOperation();
                    }
                    break;
                case Keys.F6://保存
                    if (SaveButton.Enabled)
                        SaveButtonOperation();
                    break;
                case Keys.PageDown://下页
                    // Control.ModifierKeys reads the live keyboard state when the key arrives,
                    // rather than the modifiers stored in the event arguments.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && DownRowButton.Enabled)
                        DownRowButtonOperation();
                    break;
                case Keys.PageUp://上页
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && TopRowButton.Enabled)
                        TopRowButtonOperation();
                    break;
                case Keys.Home://首页
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && HeadRowButton.Enabled)
                        HeadRowButtonOperation();
                    break;
                case Keys.End://末页
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && EndRowButton.Enabled)
                        EndRowButtonOperation();
                    break;
                // F1 is deliberately left unhandled here. The Help button sends this key.
                case Keys.F1:
                    break;
            }
        }

        /// <summary>
        /// 单据安全性验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="KeyString">触发事件按钮的标记属性</param>
        /// <returns>1（true）：有安全性权限，否则没有</returns>
        private bool SecurityOperation(object sender, string KeyString)
        {
            // An empty key needs no permission.
            if (KeyString.Trim() == "")
                return true;

            //输入功能编号
            string sInput = "Xs_StartDataInput_Edit";
            string sCheck = "Xs_StartDataInput_Check";

            switch (KeyString)
            {
                case "AddButton":	//增加
                    return ZENLEREX.Win.Common.CommonFunction.Security(sInput);
                case "UpdateButton"://修改
                    return ZENLEREX.Win.Common.CommonFunction.Security(sInput);
                case "DelButton"://删除
                    return ZENLEREX.Win.Common.CommonFunction.Security(sInput);
                case "CheckButton":	//审核
                    return ZENLEREX.Win.Common.CommonFunction.Security(sCheck);
                case "AbandonCheckButton"://反审
                    return ZENLEREX.Win.Common.CommonFunction.Security(sCheck);
                // Save, Quit, paging, Help and Exit are not checked, so they are always allowed
                // once their button or key is enabled.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Fires when a header input loses focus after its text has changed. The field is
        /// identified by comparing the sender's Name with the Name of the control found for each
        /// field code.
        /// </summary>
        private void Xs_StartConsign_InputTextTextChangedLeave(object sender, System.EventArgs e)
        {
            ZENLEREX.Win.UserControl.MyInputText _MyInputText = (ZENLEREX.Win.UserControl.MyInputText)sender;
            // The grid is looked up by the fixed name "Grid", not by GridInputName as the save
            // path does. Both must refer to the same control for the recalculations to reach the
            // saved rows.
            ZENLEREX.Win.UserControl.GridInput _GridInput = (ZENLEREX.Win.UserControl.GridInput)(base.FindControl("Grid"));

            // Changing the currency may lock or unlock the exchange rate. Either a currency or a
            // rate change recalculates the base-currency columns for every data row, from
            // Rows.Fixed up to AvailabilityDataRows.
            if (_MyInputText.Name == base.FindControl("ForeignCurrCode").Name.ToString().Trim())//币种
            {
                // The newly chosen currency's StandardFlag is read again to lock or unlock AccRate
                // before the base-currency columns are refreshed.
                ControlAccRate();
                //重新计算本位币相关字段
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                    GridChangeFor(_GridInput, i);
            }

            if (_MyInputText.Name == base.FindControl("AccRate").Name.ToString().Trim())//汇率
            {
                //重新计算本位币相关字段
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                    GridChangeFor(_GridInput, i);
            }
            if (_MyInputText.Name == base.FindControl("CusCode").Name.ToString().Trim())//客户
            {
                // A customer change can also change the currency fields shown on the header, so
                // the AccRate lock is checked again here.
                ControlAccRate();

                // The customer product columns are made editable only when the customer field is
                // valid and not "null" or empty. The lookup is then run again for every row.
                if (_MyInputText.ValidityValue == string.Empty)
                    if (_MyInputText.Text != "null" && _MyInputText.Text.Trim() != "")
                    {
                        //表体的客户物料编码可编辑
                        _GridInput.Cols["CusMaterialCode"].AllowEditing = true;
                        _GridInput.Cols["CusMaterialName"].AllowEditing = true;
                    }
                    else
                    {
                        _GridInput.Cols["CusMaterialName"].AllowEditing = false;
                        _GridInput.Cols["CusMaterialCode"].AllowEditing = false;
                    }
                // Every data row's customer product cells are overwritten. Codes typed in by hand
                // are replaced by the lookup result, or cleared when no match is found.
                for (int i = _GridInput.Rows.Fixed; i < _GridInput.AvailabilityDataRows + _GridInput.Rows.Fixed; i++)
                {
                    this.RefreshCusMaterial(_GridInput, i);
                }
            }
        }

        // 自动取客户物料
        private void RefreshCusMaterial(ZENLEREX.Win.UserControl.GridInput _GridInput, int iRow)
        {
            // If the customer field is "null" or blank, or the row has no product, the matching
            // code stays empty. GetSuppMaterial then skips the server and returns false, so both
            // customer product cells become empty.
            string sCusCode = "";
            string sMaterialCode = "";
            string sCusMaterialCode = "";
            string sCusMaterialName = "";

            //客户
            if (FindControl("CusCode").Text.Trim() != "null" && FindControl("CusCode").Text.Trim() != "")
                sCusCode = FindControl("CusCode").Text.Trim();

            //物料
            if (_GridInput[iRow, "MaterialCode"] != null && _GridInput[iRow, "MaterialCode"].ToString().Trim() != "")
                sMaterialCode = _GridInput[iRow, "MaterialCode"].ToString().Trim();

            if (this.GetSuppMaterial(sCusCode, sMaterialCode, out sCusMaterialCode,
                out sCusMaterialName))
            {
                _GridInput[iRow, "CusMaterialCode"] = sCusMaterialCode;
                _GridInput[iRow, "CusMaterialName"] = sCusMaterialName;
            }
            else
            {
                // Empty strings, not null, are stored. ThisBillDataValidity trims them, so it
                // treats them as empty.
                _GridInput[iRow, "CusMaterialCode"] = "";
                _GridInput[iRow, "CusMaterialName"] = "" ;
            }
        }

        /// <summary>
        /// Asks the server for the customer's own code for a product. The server is called only
        /// when both codes are present. The first returned row is used. Returns false, with empty
        /// outputs, when there is no match.
        /// </summary>
        private bool GetSuppMaterial(string sCusCode, string sMaterialCode,out string sCusMaterialCode, out string sCusMaterialName)
        {
            sCusMaterialCode = "";
            sCusMaterialName = "";
            bool bReturn = false;
            System.Data.DataSet DataSet;

            if (sCusCode != "" && sMaterialCode != "")
            {
                // The condition table has a single row holding the two codes. Its table name and
                // column names are what the server operation receives.
                System.Data.DataTable DataTable = new System.Data.DataTable("QuoteCusMaterialCondition");
                DataTable.Columns.Add("CusCode");
                DataTable.Columns.Add("MaterialCode");
                DataTable.Rows.Add(new object[] { sCusCode, sMaterialCode });
                if (base.PublicServerOperation("Xs_StartConsign_GetCusMaterial",DataTable, out DataSet)
                    && DataSet.Tables["QuoteCusMaterial"] != null 
                    && DataSet.Tables["QuoteCusMaterial"].Rows.Count >0)
                {
                    sCusMaterialCode = DataSet.Tables["QuoteCusMaterial"].Rows[0]["CusMaterialCode"].ToString().Trim();
                    sCusMaterialName = DataSet.Tables["QuoteCusMaterial"].Rows[0]["CusMaterialName"].ToString().Trim();
                    bReturn = true;
                }
                // The reply is disposed only when one came back. The condition table is disposed
                // whether or not a match was found.
                if (DataSet != null)
                    DataSet.Dispose();
                DataTable.Dispose();
            }
            return bReturn;
        }

        /// <summary>
        /// StandardFlag 1 locks the exchange rate field, which is taken here to mark the base
        /// currency. The field text must parse as an int, or int.Parse throws.
        /// </summary>
        private void ControlAccRate()
        {
            int StandardFlag = int.Parse(this.FindControl("StandardFlag").Text);

            // Any other value, such as 0, leaves AccRate editable.
            if (StandardFlag == 1)
                ((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("AccRate")).ReadOnly = true;
            else
                ((ZENLEREX.Win.UserControl.MyInputText)this.FindControl("AccRate")).ReadOnly = false;
        }
	}
}
