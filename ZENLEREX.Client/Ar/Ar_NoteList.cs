/*
 * Runs a query-driven list of records in a grid. Through the bill form Ar_NoteBill it adds, copies
 * or browses the current row, and it collects ticked rows into an endorsement form. Toolbar clicks
 * and hotkeys both pass SecurityOperation before dispatch, so the permission rules live in one
 * place. Ticks in the "Select" column and the text of the control named "CapBillMoney" are shared
 * state: every toggle adjusts that total, and every query resets it to "0". The query condition,
 * result table and browse condition come from the FrmList base and are handed to each opened form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// The designer block sets the base-class codes this list relies on: "Ar_Note_ConditionQuery"
	/// as the server query, "NoteID" as the browse key column and "ReturnTable" as the result table
	/// name.
	/// </summary>
	public class Ar_NoteList : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton EndorseButton;
		private ZENLEREX.Win.UserControl.QuickLocateMyInputText QuickLocate;
		/// <summary>
		/// InitializeComponent never assigns this, so the null check in Dispose skips it and only
		/// base.Dispose runs.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Ar_NoteList()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each button's Tag is the key that BaseSettoolBar_ButtonClick and SecurityOperation
		/// switch on, so a renamed Tag silently drops that button's action. The AddRange order is
		/// the on-screen button order.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_NoteList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.EndorseButton = new System.Windows.Forms.ToolBarButton();
            this.QuickLocate = new ZENLEREX.Win.UserControl.QuickLocateMyInputText();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            this.gridQuery1.Rows.DefaultSize = 18;
            this.gridQuery1.Size = new System.Drawing.Size(536, 219);
            this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.EndorseButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(952, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(536, 48);
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // EndorseButton
            // 
            this.EndorseButton.ImageIndex = 4;
            this.EndorseButton.Tag = "EndorseButton";
            this.EndorseButton.Text = "背书";
            // 
            // QuickLocate
            // 
            this.QuickLocate.BackColor = System.Drawing.Color.Transparent;
            this.QuickLocate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(147)))), ((int)(((byte)(175)))));
            this.QuickLocate.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.QuickLocate.ConsultCode = "";
            this.QuickLocate.ConsultParameter = null;
            this.QuickLocate.ConsultSql = "";
            this.QuickLocate.CopyData = true;
            this.QuickLocate.DataType = ZENLEREX.Win.UserControl.MyInputText.MyDataType.String;
            this.QuickLocate.DecimalLength = 4;
            this.QuickLocate.DefaultValue = "";
            this.QuickLocate.ErrorMessageName = "";
            this.QuickLocate.ExpressionCode = "";
            this.QuickLocate.FieldName = "";
            this.QuickLocate.HelpButton = false;
            this.QuickLocate.HelpButtonEnabled = true;
            this.QuickLocate.InputAllChar = false;
            this.QuickLocate.IntLength = 7;
            this.QuickLocate.IsMultiQuery = false;
            this.QuickLocate.LabelAlign = true;
            this.QuickLocate.LabelText = "";
            this.QuickLocate.Location = new System.Drawing.Point(376, 56);
            this.QuickLocate.MaxLength = 32767;
            this.QuickLocate.MaxLimit = 0;
            this.QuickLocate.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.QuickLocate.MinLimit = 0;
            this.QuickLocate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.QuickLocate.MoveFocus = "";
            this.QuickLocate.Multiline = false;
            this.QuickLocate.Name = "QuickLocate";
            this.QuickLocate.NotAllowEmpty = false;
            this.QuickLocate.OperationState = 0;
            this.QuickLocate.PasswordChar = '\0';
            this.QuickLocate.Positive = true;
            this.QuickLocate.QueryColName = "";
            this.QuickLocate.QueryConnectionType = ZENLEREX.Win.UserControl.MyInputText.QueryConnection.PrefixValueSuffix;
            this.QuickLocate.ReadOnly = false;
            this.QuickLocate.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(227)))), ((int)(((byte)(239)))));
            this.QuickLocate.ReferenceFieldName = "";
            this.QuickLocate.ReferenceMerge = false;
            this.QuickLocate.Resume = true;
            this.QuickLocate.ReturnData = true;
            this.QuickLocate.ReturnNull = false;
            this.QuickLocate.ShowDefaultValue = false;
            this.QuickLocate.ShowValidityMessage = true;
            this.QuickLocate.Size = new System.Drawing.Size(100, 24);
            this.QuickLocate.StateAdd = false;
            this.QuickLocate.StateUpdate = false;
            this.QuickLocate.TabIndex = 15;
            this.QuickLocate.TextBoxEnabled = true;
            this.QuickLocate.TextBoxReadOnly = false;
            this.QuickLocate.TextBoxText = "";
            this.QuickLocate.ValidityCheckCode = "";
            this.QuickLocate.ValidityCheckParameter = null;
            this.QuickLocate.ValidityCheckSql = "";
            this.QuickLocate.ValidityValue = "";
            this.QuickLocate.ZeroClear = true;
            // 
            // Ar_NoteList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "NoteID";
            this.ClientSize = new System.Drawing.Size(536, 309);
            this.Controls.Add(this.QuickLocate);
            this.InputControlsStylesCode = "Ar_NoteList";
            this.Name = "Ar_NoteList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ar_Note_ConditionQuery";
            this.ShowFormQuery = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_NoteList_KeyDown);
            this.Load += new System.EventHandler(this.Ar_NoteList_Load);
            this.Controls.SetChildIndex(this.TitleBar, 0);
            this.Controls.SetChildIndex(this.gridQuery1, 0);
            this.Controls.SetChildIndex(this.QuickLocate, 0);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
            this.ResumeLayout(false);

		}
		#region 数据操作

        /// <summary>
        /// 新增单据
        /// </summary>
        private void AddRowOperation()
        {
            // Runs before the condition is assigned, so the bill receives the condition for the
            // current row and not a stale one.
            UpdateBrowseRowQueryCondition();

            Ar_NoteBill frmBill = new Ar_NoteBill();
            frmBill.QueryCondition = BrowseRowQueryCondition;
            // Passing the list's result table gives the bill the same rows the grid shows.
            frmBill.QueryData = QueryReturnTable;
            // State 0 with Copy left unset is the plain add case. Copy uses state 0 with Copy
            // true, and browse uses state 2.
            frmBill.OperationState = 0;
            // Inside an MDI host the bill opens as a non-modal child. Without one it opens modally
            // over this list.
            if (this.MdiParent != null)
            {
                frmBill.MdiParent = this.MdiParent;
                frmBill.Show();
            }
            else
            {
                frmBill.ShowDialog();
            }
        }

		/// <summary>
        /// 浏览、复制行单据
		/// </summary>
        /// <param name="OperationState">操作状态</param>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // Stops when the grid holds only fixed rows or the cursor is on the last fixed row, so
            // a header row never opens a bill.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed||gridQuery1.Row == gridQuery1.Rows.Fixed-1) return;
            // A row with an empty key cannot form a browse condition, so no bill form is opened
            // for it.
            if (gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode].ToString().Trim() == "")
                return;

            UpdateBrowseRowQueryCondition();// 更新查询条件(行数据)

            Ar_NoteBill frmBill = new Ar_NoteBill();
            // The callers pass only two combinations: (0, true) for copy and (2, false) for browse
            // and double-click.
            frmBill.Copy = Copy;
            frmBill.QueryCondition = BrowseRowQueryCondition;
            frmBill.OperationState = OperationState;
            frmBill.QueryData = QueryReturnTable;
            if (this.MdiParent != null)
            {
                frmBill.MdiParent = this.MdiParent;
                frmBill.Show();
            }
            else
            {
                frmBill.ShowDialog();
            }
        }

		/// <summary>
        /// 条件查询操作
		/// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            // True comes from the Query button and Ctrl+F and opens the condition dialog. False
            // comes from Refresh and reruns the stored condition. With no stored condition, a
            // refresh does nothing.
            if (bShowDialog)
            {
                Ar_NoteQc frmQc = new Ar_NoteQc();
                // ShowDialog blocks until the dialog closes, so QueryCondition is read only after
                // the user has finished.
                frmQc.ShowDialog();
                // Treats a null QueryCondition as a cancelled dialog. The current grid and title
                // are then left unchanged.
                if (frmQc.QueryCondition != null)
                {
                    QueryCondition = frmQc.QueryCondition;

                    // 更新标题条件
                    CommonProcess cp = new CommonProcess();
                    // Writes the dialog's readable condition into the title bar's "QueryCondition"
                    // field, so the title describes the rows now shown.
                    cp.BrowseRowData(TitleBar, "QueryCondition", frmQc.TitleCondition);

                    QueryOperation();

                    // A new query reloads the grid and drops every tick, so the running total is
                    // reset to match.
                    CommonFunction.FindControl(this, "CapBillMoney").Text = "0";
                }
            }
            else if (QueryCondition != null)
            {
                QueryOperation();

                // A refresh also reloads the grid without ticks, so the total is reset here too.
                CommonFunction.FindControl(this, "CapBillMoney").Text = "0";
            }
        }
		#endregion

		#region 其它事件操作

        /// <summary>
        /// 双击表格
        /// </summary>
        private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
        {
            // The same guards as BrowseRowOperation. They are repeated here because the "Select"
            // branch below toggles ticks and never reaches them.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return; // 判断是否当前页是否有数据
            if (gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode].ToString().Trim() == "") return;

            // A double-click on any column except "Select" opens the bill for browsing (state 2).
            // Only the "Select" column toggles the endorsement tick.
            if (this.gridQuery1.Cols[gridQuery1.Col].Name != "Select") BrowseRowOperation(2, false);

            else if (this.gridQuery1.Cols[gridQuery1.Col].Name == "Select")//双击“Select”列，切换该票据的选择状态并更新合计金额
            {
                string Note_ID = "";
                // The toggle works on RowSel. The guards above check Row.
                int RowSel = this.gridQuery1.RowSel;
                // Rows whose unnamed key column holds 0 are skipped; the double-click then neither
                // toggles the tick nor changes the running total.
                if (System.Object.Equals(gridQuery1[RowSel, 0], 0)) return;
                // The tick state of the selected row decides the direction: a ticked row unticks
                // its whole group, and an unticked row ticks it.
                if (System.Object.Equals(gridQuery1[RowSel, "Select"], true))
                {
                    Note_ID = gridQuery1[RowSel, "NoteID"].ToString();
                    // Every row with the same NoteID is unticked. Each matching row subtracts its
                    // own amount from the total, so a bill shown on two rows takes off its amount
                    // twice.
                    for (int i = 0; i < gridQuery1.Rows.Count; i++)
                    {
                        // Object.Equals compares the boxed cell values, so rows match only when
                        // their NoteID values are equal.
                        if (System.Object.Equals(gridQuery1[i, "NoteID"], gridQuery1[RowSel, "NoteID"]))
                        {
                            gridQuery1[i, "Select"] = false;
                            string bType = CommonFunction.FindControl(this, "CapBillMoney").Text;
                            // An empty total box counts as 0. Any other text that decimal.Parse
                            // cannot read throws here.
                            if (bType.Trim() == "") bType = "0";
                            decimal catch_one = decimal.Parse(bType);
                            decimal catch_two = 0;
                            // A blank or null amount counts as 0, so the tick state still changes
                            // and the total stays as it was.
                            if (gridQuery1[i, "CapBillMoney"] != null && gridQuery1[i, "CapBillMoney"].ToString() != "")
                                catch_two = decimal.Parse(gridQuery1[i, "CapBillMoney"].ToString());
                            // Example: total text "150.5" and row amount "50" give 100.5, which is
                            // written back as the new total.
                            catch_one -= catch_two;
                            CommonFunction.FindControl(this, "CapBillMoney").Text = catch_one.ToString();
                        }    
                    }
                }
                else if (gridQuery1[RowSel, "NoteID"] != null)//未选择时选中该票据并累加金额
                {
                    Note_ID = gridQuery1[RowSel, "NoteID"].ToString();
                    // Mirrors the untick loop. Each row sharing the NoteID is ticked and adds its
                    // amount to the shown total.
                    for (int i = 0; i < gridQuery1.Rows.Count; i++)
                    {
                        if (System.Object.Equals(gridQuery1[i, "NoteID"], gridQuery1[RowSel, "NoteID"]))
                        {
                            gridQuery1[i, "Select"] = true;
                            string bType = CommonFunction.FindControl(this, "CapBillMoney").Text;
                            if (bType.Trim() == "") bType = "0";
                            decimal catch_one = decimal.Parse(bType);
                            decimal catch_two = 0;
                            if (gridQuery1[i, "CapBillMoney"] != null && gridQuery1[i, "CapBillMoney"].ToString() != "")
                                catch_two = decimal.Parse(gridQuery1[i, "CapBillMoney"].ToString());
                            // Example: total "" counts as 0; two rows sharing a NoteID with
                            // amounts 20 and 30 raise it to 20, then to 50.
                            catch_one += catch_two;
                            CommonFunction.FindControl(this, "CapBillMoney").Text = catch_one.ToString();

                        }
                    }
                }
            }
        }

        #endregion

		#region 事件处理

		// 公共的按钮操作
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            // The two separator buttons have no Tag, so a click on them ends here.
            if (e.Button.Tag == null) return;
            // The permission check runs before the button is dispatched. A refusal ends the click
            // with no action.
            if (!SecurityOperation(sender, e.Button.Tag.ToString()))return;
			// These cases match the Tag strings set in InitializeComponent. An unknown Tag falls
			// through with no action.
			switch ( e.Button.Tag.ToString() )
			{
				case "CopyButton":
					BrowseRowOperation(0,true);
					break;
				case "AddButton":
					AddRowOperation();
					break;
				case "BrowseButton":
					BrowseRowOperation(2,false);
					break;
				case "RefreshButton":
					QueryButtonOperation(false);
					break;
				// No permission check beyond SecurityOperation's default applies, so endorsement
				// is open to any user who can click it.
				case "EndorseButton":
                    EndorseButtonOperation();
					break;
				case "SysHelpButton":
					// Help is raised by re-sending F1 to the focused control instead of opening it
					// directly.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					Close();
					break;
				case "QueryButton":
					QueryButtonOperation(true);
					break;
			}
		}

        private void EndorseButtonOperation()
        {
            // With only fixed rows there is nothing to tick, so no message is shown either.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed) return;
            // The list is seeded with "0" so every ID can be appended as ",id" without a special
            // case for the first. If the text is still exactly "0", nothing was ticked.
            string NoteList = "0";
            string CompanyID = "";
            for (int i = 0; i < gridQuery1.Rows.Count; i++)
            {
                if (System.Object.Equals(gridQuery1[i, "Select"], true))
                {
                    // Example: ticked NoteIDs 12 and 15 build "0,12,15". The leading "0" stays in
                    // the string passed to the endorsement form.
                    NoteList += "," + gridQuery1[i, "NoteID"].ToString();
                    // The last ticked row decides the company passed on. Ticked rows from other
                    // companies are not checked here.
                    CompanyID = gridQuery1[i, "CompanyID"].ToString();
                }
            }
            if (NoteList.Trim() == "0")
            {
                MessageWindow.Show("请至少选择一张单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The endorsement form opens modally with Copy set and state 0. It gets only the
                // ID string and one company, not the grid.
                Ar_NoteListEndorse frmEndorse = new Ar_NoteListEndorse();
                frmEndorse.Copy = true;
                frmEndorse.OperationState = 0;
                frmEndorse.sNoteIdString = NoteList;
                frmEndorse.sCompanyID = CompanyID;
                frmEndorse.ShowDialog();
            }
        }

		// 公共热键
		private void Ar_NoteList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyCode is cast to int so the cases can be written as int constants.
			switch ( (int)e.KeyCode )
			{
				// F5 增加窗口
				case (int)System.Windows.Forms.Keys.F5:
					// Mirrors the toolbar path. A disabled Add button blocks F5 even for a
					// permitted user, and the permission check still runs afterwards.
					if ( AddButton.Enabled )
					{
						if ( !SecurityOperation(sender, AddButton.Tag.ToString() ) )return;
						AddRowOperation();
					}
					break;
				case (int)System.Windows.Forms.Keys.F:
					if ( (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control )
					{
						// 查询
						if ( BrowseButton.Enabled ) QueryButtonOperation(true);
							// With Ctrl held, the handler returns here whether or not the query
							// ran.
							return;
					}
					break;
				case (int)System.Windows.Forms.Keys.C:
					// Ctrl + C
					if ( (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control )
					{
						// Same gate and permission check as the toolbar Copy button, then the same
						// copy call.
						if ( CopyButton.Enabled )
						{
							if ( !SecurityOperation(sender, CopyButton.Tag.ToString() ) )return;
							BrowseRowOperation(0,true);
						}
					}
					break;
			}
		}

		#endregion

		#region 窗体公共成员

		/// <summary>
		/// Returns true when the action may proceed. Callers stop without feedback from this method
		/// when it returns false.
		/// </summary>
		private bool SecurityOperation(object sender, string KeyString)
		{
			// An empty key needs no permission. Only copy and add check the "Ar_Note_Edit" right;
			// every other button passes.
			if( KeyString == "" ) return true;
			string StrType = "Ar_Note_Edit";
			switch (KeyString)
			{
				case "CopyButton":
					// Copy and add share the one "Ar_Note_Edit" right, so granting either grants
					// both.
					return CommonFunction.Security(StrType);
				case "AddButton":
					return CommonFunction.Security(StrType);
				default:
					return true;
			}
		}
		#endregion

        private void Ar_NoteList_Load(object sender, System.EventArgs e)
        {
            // The quick-locate box searches this grid by the "BankBillNo" column at index 6. The
            // name and the index must stay in step with the grid layout.
            QuickLocate.QuickGrid = this.gridQuery1;
            // Single-column search: only the one grid column set below is matched.
            QuickLocate.IsMultiQuery = false;
            QuickLocate.QueryColIndex = 6;
            QuickLocate.QueryColName = "BankBillNo";
        }

	}
}
