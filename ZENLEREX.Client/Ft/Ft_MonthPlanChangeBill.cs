/*
 * A month plan change bill screen built on FrmBill. The designer setup names the server operations
 * and field codes used by the base class's query, save, delete and check calls. Toolbar clicks and
 * shortcut keys pass through a permission check, then reach private operation methods. Those
 * methods move OperationState between Add, Edit and Browse and reload or clear the bill as needed.
 * The OperationStateChange and Load handlers set the toolbar from that state and from the Checker
 * field. A grid handler keeps PlanMoney equal to PlanAmount times PlanPrice on each body row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
//此模块需要添加引用的公共操作类模块
using ZENLEREX.Win.UserControl;
using C1.Win.C1FlexGrid;



namespace ZENLEREX.Client.Ft
{
    /// <summary>
    /// Ft_MonthPlanChangeBill 的摘要说明。
    /// </summary>
    public class Ft_MonthPlanChangeBill : ZENLEREX.Win.Frm.FrmBill
    {
        /// <summary>
        /// Each button's Tag string is the key that toolBarBase_ButtonClick and SecurityOperation
        /// switch on, so a changed Tag stops the button from doing anything.
        /// </summary>
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton QuitButton;
        /// <summary>
        /// toolBarButton1, toolBarButton2 and toolBarButton3 are separators with no Tag, so the
        /// click handler returns at once for them.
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

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent sets the server operation codes and wires the Load, KeyDown,
        /// state-change and grid handlers, so all of this is in place before Load runs.
        /// </summary>
        public Ft_MonthPlanChangeBill()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the rest of the cleanup is left to the
            // base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_MonthPlanChangeBill));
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
            // Ft_MonthPlanChangeBill
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "MonthPlanCode";
            this.BillIdNumberCode = "6264";
            this.BillIDObjectCode = "MonthPlanMainID" +
    "";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Ft_MonthPlanChangeBill";
            this.Name = "Ft_MonthPlanChangeBill";
            this.QueryConditionObjectCode = "MonthPlanMainID";
            this.ServerAbandonCheckOperationObjectCode = "Ft_MonthPlanChange_AbandonCheck";
            this.ServerCheckOperationObjectCode = "Ft_MonthPlanChange_Check";
            this.ServerDelOperationObjectCode = "Ft_MonthPlanChange_Delete";
            this.ServerInsertOperationObjectCode = "Ft_MonthPlanChange_Insert";
            this.ServerQueryOperationObjectCode = "Ft_MonthPlanChange_QueryOne";
            this.ServerUpdateOperationObjectCode = "Ft_MonthPlanChange_Update";
            this.Text = "FrmBill---新增";
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Ft_MonthPlanChangeBill_InputGridCellEditChange);
            this.OperationStateChange += new System.EventHandler(this.Ft_MonthPlanChangeBill_OperationStateChange);
            this.Load += new System.EventHandler(this.Ft_MonthPlanChangeBill_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_MonthPlanChangeBill_KeyDown);

        }
        #endregion

        //工具栏按钮状态设置
        private void ToolState()
        {
            // Add and Edit enable only Save and Quit; Browse enables the reverse set. Check and
            // Abandon are both switched on in Browse, and ToolStateData later narrows them to one.
            // Any other state value leaves every button as it was.
            switch (this.OperationState)
            {
                case (int)FrmBill.OperationStateType.Add:
                    //工具栏按钮状态处理
                    AddButton.Enabled=false;
					UpdateButton.Enabled=false;
					DelButton.Enabled=false;
					SaveButton.Enabled=true;			
					QuitButton.Enabled=true;							
					HeadRowButton.Enabled=false;
					TopRowButton.Enabled=false;
					DownRowButton.Enabled=false;
					EndRowButton.Enabled=false;
                    CheckButton.Enabled = false;
                    AbandonCheckButton.Enabled = false;
                    break;
                case (int)FrmBill.OperationStateType.Edit:
                    //工具栏按钮状态处理
                    AddButton.Enabled=false;
					UpdateButton.Enabled=false;
					DelButton.Enabled=false;
					SaveButton.Enabled=true;
					QuitButton.Enabled=true;				
					HeadRowButton.Enabled=false;
					TopRowButton.Enabled=false;
					DownRowButton.Enabled=false;
					EndRowButton.Enabled=false;
                    CheckButton.Enabled = false;
                    AbandonCheckButton.Enabled = false;
                    break;
                case (int)FrmBill.OperationStateType.Browse:
                    //工具栏按钮状态处理
                    AddButton.Enabled=true;
					UpdateButton.Enabled=true;
					DelButton.Enabled=true;
					SaveButton.Enabled=false;
					QuitButton.Enabled=false;	   							
					HeadRowButton.Enabled=true;
					TopRowButton.Enabled=true;
					DownRowButton.Enabled=true;
					EndRowButton.Enabled=true;
                    CheckButton.Enabled = true;
                    AbandonCheckButton.Enabled = true;
                    break;
            }
        }

        private void ToolStateData()
        {
            // A bill counts as checked when the Checker field's trimmed text is neither empty nor
            // the literal text "null". For example, a stored user code disables Check and enables
            // Abandon, while "" or "null" does the opposite. DelButtonOperation and
            // UpdateButtonOperation use the same test.
            if (this.FindControl(this.CheckObjectCode).Text.Trim() != ""
                && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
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

        //浏览单据
        private void BrowseOperation()
        {
            // QueryOperation fills PageData through the out parameter. On failure PageData may
            // still hold an Exception table, and that table's message is shown.
            DataSet PageData = null;
            if (this.QueryOperation(this.ServerQueryOperationObjectCode,out PageData))
            {
                this.BillBrowseData(PageData, false);
                // While Copy is set (only during Load), the check buttons are left as ToolState
                // set them.
                if (!this.Copy) { ToolStateData(); }
            }
            else
            {
                // A failed query in Browse state clears the input controls, so stale data from an
                // earlier bill is not left on screen.
                if (this.OperationState == (int)FrmBill.OperationStateType.Browse)
                {
                    this.BillInputControlResume();
                }
                if (PageData != null)
                {
                    MessageWindow.Show(PageData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        //保存操作
        private void SaveButtonOperation()
        {
            // Validation runs before anything is posted, so an invalid bill never reaches the
            // server.
            if(!this.BillDataValidity())
                  return;

            DataSet ReturnDataSet = null;
            // The bill data is read once, before the switch, and that snapshot is what gets
            // posted.
            DataSet postData=this.GetBillData;
            // Only Add and Edit post anything. In Browse the method does nothing, and Save is
            // disabled there anyway; F6 also checks that Save is enabled.
            switch(this.OperationState)
            {
                case (int)FrmBill.OperationStateType.Add:
                    // On success the form drops back to Browse. On failure it stays in Add with
                    // the user's input intact and shows the message from the first row of the
                    // first returned table.
                    if(this.SaveOperation(this.ServerInsertOperationObjectCode,postData,out ReturnDataSet))
                        this.OperationState=(int)FrmBill.OperationStateType.Browse;
                    else
                        MessageWindow.Show(ReturnDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    break;
                case (int)FrmBill.OperationStateType.Edit:
                    // An Edit save uses the update operation, with the same success and failure
                    // handling as Add.
                    if(this.SaveOperation(ServerUpdateOperationObjectCode,postData,out ReturnDataSet))
                        this.OperationState=(int)FrmBill.OperationStateType.Browse;
                    else
                        MessageWindow.Show(ReturnDataSet.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    break;
            }
        }

        //删除单据
        private void DelButtonOperation()
        {
            DataSet ReturnDataSet = null;
            // Deletion is refused when the ID field is empty or the bill is checked, using the
            // same Checker test as ToolStateData.
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (this.FindControl(this.CheckObjectCode).Text.Trim() != ""
                && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
            {
                MessageWindow.Show("当前单据已审核,不能删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                // With no query condition the method returns without a message.
                if(this.QueryCondition==null)
                    return;
                if(MessageWindow.Show("是否删除当前单据？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
                    return;
                // After a successful delete the inputs are cleared. If a query condition is still
                // present, BrowseOperation reloads whatever bill that condition now selects.
                if(this.DeleteOperation(this.ServerDelOperationObjectCode,out ReturnDataSet))
                {
                    this.BillInputControlResume();
                    if(this.QueryCondition!=null)
                        this.BrowseOperation();
                }
                else
                    MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
        //修改单据
        private void UpdateButtonOperation()
        {
            // Editing has the same two guards as delete. Passing them only switches to Edit;
            // nothing reaches the server until Save.
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (this.FindControl(this.CheckObjectCode).Text.Trim() != ""
                && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
            {
                MessageWindow.Show("当前单据已审核,不能修改！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                this.OperationState=(int)FrmBill.OperationStateType.Edit;
            }
        }

        //放弃退出
        private void QuitButtonOperation()
        {
            // Quitting returns to Browse and clears the inputs. It then re-queries the server when
            // a condition exists, so unsaved edits are thrown away and the stored bill is shown
            // again.
            this.OperationState = (int)FrmBill.OperationStateType.Browse;
            this.BillInputControlResume();
            if (this.QueryCondition != null)
                this.BrowseOperation();
        }

        //审核
        private void CheckButtonOperation()
        {
            DataSet ReturnDataSet = null;
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The query condition table is copied so the Checker and CheckDate rows added below go
            // only to the server call and do not change the form's own condition. Each row is a
            // Name and Value pair.
            DataTable PostDataTable=this.QueryCondition.Copy();

            DataRow NewRow;
            NewRow=PostDataTable.NewRow();
            NewRow["Name"]="Checker";
            NewRow["Value"]=StaticVariable.OperationUserCode;
            PostDataTable.Rows.Add(NewRow);

            NewRow=PostDataTable.NewRow();
            NewRow["Name"]="CheckDate";
            NewRow["Value"]=StaticVariable.NewDateTime.ToString();
            PostDataTable.Rows.Add(NewRow);

            // Unlike update and delete, this method has no already-checked guard; ToolStateData's
            // button state is what stops a second check. On success the checker code, checker name
            // and date fields are filled in locally, with no re-query.
            if(this.CheckOperation(this.ServerCheckOperationObjectCode,PostDataTable,out ReturnDataSet))
            {
                ((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText=StaticVariable.OperationUserCode;
                ((MyInputText)this.FindControl("CheckerName")).TextBoxText=StaticVariable.OperationUserName;
                ((MyInputText)this.FindControl("CheckDate")).TextBoxText=StaticVariable.NewDateTime.ToString();
                // Checker is now non-empty, so this disables Check and enables Abandon.
                ToolStateData();
            }
            else
                MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        //弃审
        private void AbandonCheckButtonOperation()
        {
            DataSet ReturnDataSet = null;
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Abandoning sends only the bill's condition rows, with no user or date rows added.
            DataTable PostDataTable=this.QueryCondition.Copy();
            if(this.CheckOperation(this.ServerAbandonCheckOperationObjectCode,PostDataTable,out ReturnDataSet))
            {
                ((MyInputText)this.FindControl(this.CheckObjectCode)).TextBoxText="";
                ((MyInputText)this.FindControl("CheckerName")).TextBoxText="";
                ((MyInputText)this.FindControl("CheckDate")).TextBoxText="";
                // The three check fields were just cleared, so the Checker test now fails,
                // enabling Check and disabling Abandon.
                ToolStateData();
            }
            else
                MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }

        //首页
        private void HeadRowButtonOperation()
        {
            // The bill is reloaded only when HeadPage reports true; the same holds for EndPage
            // below.
            if (this.HeadPage())
                this.BrowseOperation();
        }
        //尾页
        private void EndRowButtonOperation()
        {
            if (this.EndPage())
                this.BrowseOperation();
        }
        //上一页
        private void TopRowButtonOperation()
        {
            // When TopPage reports false, HeadPage is tried instead, and the bill is browsed if
            // that succeeds.
            if(this.TopPage())
                this.BrowseOperation();
            else
            if (this.HeadPage())
                this.BrowseOperation();
        }
        //下一页
        private void DownRowButtonOperation()
        {
            // When DownPage reports false, EndPage is tried instead, mirroring the previous-bill
            // case.
            if(this.DownPage())
                this.BrowseOperation();
            else
            if (this.EndPage())
                this.BrowseOperation();
        }

        //取单据编码
        private void GetBillIdCodeOperation()
        {
            // GetBillIdCode takes the bill number code and the BillDate field's text. It returns
            // an ID and a code, which are written into the MonthPlanMainID and MonthPlanCode
            // fields. On failure both fields keep their old text.
            string IDValue = null;
            string CodeValue = null;
            if (this.GetBillIdCode(this.BillIdNumberCode, this.FindControl(this.GetKyYearPeriodDateObjectCode).Text,"", false, out IDValue, out  CodeValue))
            {
                this.FindControl(this.BillCodeObjectCode).Text = CodeValue;
                this.FindControl(this.BillIDObjectCode).Text = IDValue;
            }
        }

        //工具栏单击
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons without a Tag are ignored. The permission check comes before every action,
            // and a denied action simply returns.
            if(e.Button.Tag==null)
                return;
            if(!SecurityOperation(sender,e.Button.Tag.ToString()))
                return;
            switch(e.Button.Tag.ToString())
            {
                // Add needs no helper; only the state changes, and the state-change handler then
                // fetches a new ID and code.
                case "AddButton": this.OperationState=(int)FrmBill.OperationStateType.Add;
                    break;
                case "UpdateButton": this.UpdateButtonOperation();
                    break;
                case "QuitButton": this.QuitButtonOperation();
                    break;
                case "SaveButton": this.SaveButtonOperation();
                    break;
                case "DelButton": this.DelButtonOperation();
                    break;
                case "CheckButton": this.CheckButtonOperation();
                    break;
                case "AbandonCheckButton": this.AbandonCheckButtonOperation();
                    break;
                case "HeadRowButton": this.HeadRowButtonOperation();
                    break;
                case "EndRowButton": this.EndRowButtonOperation();
                    break;
                case "TopRowButton": this.TopRowButtonOperation();
                    break;
                case "DownRowButton": this.DownRowButtonOperation();
                    break;
                // Help is raised by sending an F1 keystroke rather than by calling a help method
                // here.
                case "SysHelpButton": SendKeys.Send("{F1}");
                    break;
                case "ExitButton": this.Close();
                    break;
            }
        }

        //操作状态改变事件
        private void Ft_MonthPlanChangeBill_OperationStateChange(object sender, System.EventArgs e)
        {
            // The order matters here. ToolState runs first, so in Browse ToolStateData can narrow
            // Check and Abandon after ToolState has enabled both. Add triggers the fetch of a
            // fresh bill ID and code.
            ToolState();
            if (this.OperationState == (int)FrmBill.OperationStateType.Add)
                GetBillIdCodeOperation();
            if (this.OperationState == (int)FrmBill.OperationStateType.Browse)
                ToolStateData();
        }

        //单据加载事件
        private void Ft_MonthPlanChangeBill_Load(object sender, System.EventArgs e)
        {
            // The form browses on load when it opens in Browse or as a copy. Copy is reset
            // afterwards, so every later browse adjusts the check buttons.
            ToolState();
            if (this.OperationState == (int)FrmBill.OperationStateType.Browse || this.Copy)
            {
                BrowseOperation();
                this.Copy = false;
            }
        }

        //单据键盘事件
        private void Ft_MonthPlanChangeBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //键盘命令监控
            switch (e.KeyCode)
            {
                // Shortcut keys act only when the matching toolbar button is enabled, so the same
                // state rules apply to keys and clicks. F5 and F3 repeat the permission check
                // because they bypass the click handler.
                case Keys.F5://新增
                    if(AddButton.Enabled)
                    {
                        if(!SecurityOperation(sender,AddButton.Tag.ToString()))
                            return;
                        this.OperationState=(int)FrmBill.OperationStateType.Add;
                    }
                    break;
                case Keys.F3://修改
                    if(UpdateButton.Enabled)
                    {
                        if(!SecurityOperation(sender,UpdateButton.Tag.ToString()))
                            return;
                        this.UpdateButtonOperation();                      
                    }
                    break;
                // Save and the navigation keys skip SecurityOperation, which would allow their
                // Tags anyway.
                case Keys.F6://保存
                    if(SaveButton.Enabled)
                        this.SaveButtonOperation();
                    break;
                case Keys.PageDown://下页
                    // The paging keys act only when Ctrl is held, read from Control.ModifierKeys
                    // when the key is pressed; for example, PageDown alone does nothing.
                    if((Control.ModifierKeys&Keys.Control)==Keys.Control&&DownRowButton.Enabled)
                        this.DownRowButtonOperation();
                    break;
                case Keys.PageUp://上页
                    if((Control.ModifierKeys&Keys.Control)==Keys.Control&&TopRowButton.Enabled)
                        this.TopRowButtonOperation();
                    break;
                case Keys.Home://首页
                    if((Control.ModifierKeys&Keys.Control)==Keys.Control&&HeadRowButton.Enabled)
                        this.HeadRowButtonOperation();
                    break;
                case Keys.End://尾页
                    if((Control.ModifierKeys&Keys.Control)==Keys.Control&&EndRowButton.Enabled)
                        this.EndRowButtonOperation();
                    break;
                // F4 is caught but does nothing.
                case Keys.F4://帮助
                    break;
            }
        }

        //权限控制
        private bool SecurityOperation(object sender,string KeyString)
        {
            // An empty key is allowed. Add, Update and Delete need the edit right, and Check and
            // Abandon need the check right. Save, Quit, navigation, Help and Exit fall to the
            // default and are always allowed.
            if (KeyString.Trim() == "")
                return true;

            //配置数据库中的按钮的操作标识
            string TtatusBeConductProperty_EditStr= "Ft_MonthPlanChange_Edit";
            string TtatusBeConductProperty_CheckStr = "Ft_MonthPlanChange_Check";

            switch (KeyString)
            {
                case "AddButton":
                    return CommonFunction.Security(TtatusBeConductProperty_EditStr);
                case "UpdateButton":
                    return CommonFunction.Security(TtatusBeConductProperty_EditStr);
                case "DelButton":
                    return CommonFunction.Security(TtatusBeConductProperty_EditStr);
                case "CheckButton":
                    return CommonFunction.Security(TtatusBeConductProperty_CheckStr);
                case "AbandonCheckButton":
                    return CommonFunction.Security(TtatusBeConductProperty_CheckStr);
                default:
                    return true;

            }
        }

        //表体改变事件
        private void Ft_MonthPlanChangeBill_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // The sender is the grid whose cell was edited, and e.Row and e.ColumnName locate that
            // cell.
            ZENLEREX.Win.UserControl.GridInput GridInputMy = (ZENLEREX.Win.UserControl.GridInput)sender;

            // Empty cells count as zero. Non-empty cells go through decimal.Parse on their text,
            // so text that is not a number throws a FormatException.
            decimal PlanAmountvar = 0;
            decimal PlanPricevar = 0;
            decimal PlanMoneyvar = 0;

            if (GridInputMy[e.Row, "PlanAmount"] != null)
                PlanAmountvar = decimal.Parse(GridInputMy[e.Row, "PlanAmount"].ToString());
            if (GridInputMy[e.Row, "PlanPrice"] != null)
                PlanPricevar = decimal.Parse(GridInputMy[e.Row, "PlanPrice"].ToString());
            if (GridInputMy[e.Row, "PlanMoney"] != null)
                PlanMoneyvar = decimal.Parse(GridInputMy[e.Row, "PlanMoney"].ToString());

            
             #region 金额与数量和单价的计算关系
                // When amount or price changes, money becomes MoneyDeci of their product, or null
                // if either is zero. For example, amount 12 and price 3.5 give 42 before
                // MoneyDeci's rounding, and amount 0 clears the money cell.
                if (e.ColumnName == "PlanAmount")
                {
                    if (PlanAmountvar == 0 || PlanPricevar == 0)
                    {
                        GridInputMy[e.Row, "PlanMoney"] = null;
                        
                    }
                    else
                    {
                        GridInputMy[e.Row, "PlanMoney"] =
                            CommonFunction.MoneyDeci(PlanAmountvar * PlanPricevar);
                    }
                }
                // A price edit follows the same rule as an amount edit, so the two columns always
                // drive money the same way.
                if (e.ColumnName == "PlanPrice")
                {
                    if (PlanAmountvar == 0 || PlanPricevar == 0)
                    {
                        GridInputMy[e.Row, "PlanMoney"] = null;
                    }
                    else
                    {
                        GridInputMy[e.Row, "PlanMoney"] =
                            CommonFunction.MoneyDeci(PlanAmountvar * PlanPricevar);
                        
                    }
                }
                // Editing money works backwards to price through UnitPriceDeci of money divided by
                // amount; amount 12 and money 42 give 3.5. A zero amount clears the price, which
                // also keeps the division from dividing by zero, while zero money with a non-zero
                // amount gives price 0.
                if (e.ColumnName == "PlanMoney")
                {
                    if (PlanAmountvar == 0)
                    {
                       
                        GridInputMy[e.Row, "PlanPrice"] = null;
                    }
                    else
                    {
                        GridInputMy[e.Row, "PlanPrice"] =
                           CommonFunction.UnitPriceDeci((PlanMoneyvar / PlanAmountvar));

                    }
                }
                
            #endregion
        }
    }
}
