/*
 * A bill-editing form for special-release records that drives a toolbar and keyboard shortcuts
 * through Insert, Update and Browse operation states and hands data work to server operations
 * named in the designer settings. Toolbar clicks and key presses are first filtered by
 * SecurityOperation and then dispatched to one *Operation method per action. ToolState sets the
 * buttons for the current state, and ToolStateData then narrows the check-related buttons using
 * the Checker field of the loaded bill. BrowseOperation re-queries the current bill after saving,
 * deleting, quitting, paging and re-examining, so that the screen and the toolbar match the
 * server.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Sf
{
    public partial class Sf_SpecialReleaseBill : ZENLEREX.Win.Frm.FrmBill
    {
        public Sf_SpecialReleaseBill()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 工具栏状态设置
        /// </summary>
        private void ToolState()
        {
            // Only three states have a case here; in any other state, every button keeps its
            // previous Enabled value.
            switch (this.OperationState)
            {
                //增加状态
                case ZENLEREX.Win.Common.StaticVariable.OperationStatee.Insert:
                    // Insert and Update enable the same buttons: only Save and Quit are on, so the
                    // user cannot page away or check a bill while it is being edited.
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
                    ReexamineButton.Enabled = false;//复审
                    break;
                //修改状态
                case ZENLEREX.Win.Common.StaticVariable.OperationStatee.Update:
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
                    ReexamineButton.Enabled = false;//复审
                    break;
                //浏览状态
                case ZENLEREX.Win.Common.StaticVariable.OperationStatee.Browse:
                    // Browse turns all three check buttons on. Callers follow this with
                    // ToolStateData, which turns off the ones that do not fit the bill's checked
                    // status.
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
                    ReexamineButton.Enabled = true;//复审
                    break;
            }
        }
        /// <summary>
		///  工具栏根据数据状态设置
		/// </summary>
        private void ToolStateData()
        {
            // A bill counts as checked when the Checker control's trimmed text is neither empty
            // nor the literal text "null". A Checker of "null", which can come from a stored null,
            // is treated as unchecked.
            if (this.FindControl(this.CheckObjectCode).Text.Trim() != "" && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
            {
                // On a checked bill only un-checking and re-examining are allowed. On an unchecked
                // bill only checking is allowed. The two branches are mutually exclusive.
                this.CheckButton.Enabled = false;
                this.AbandonCheckButton.Enabled = true;
                this.ReexamineButton.Enabled = true;//复审
            }
            else
            {
                this.CheckButton.Enabled = true;
                this.AbandonCheckButton.Enabled = false;
                this.ReexamineButton.Enabled = false;//复审
            }
        }
        /// <summary>
		/// 数据浏览
		/// </summary>
        private void BrowseOperation()
        {
            DataSet ds;

            // The query uses the Sf_SpecialRelease_QueryOne operation. On success, the returned
            // DataSet is loaded into the input controls.
            if (this.QueryOperation(this.ServerQueryOperationObjectCode, out ds))
            {
                this.BillBrowseData(ds, false);
                // While the form is showing a copied bill, the check buttons are left as they are
                // rather than being set from the Checker field.
                if (!this.Copy) this.ToolStateData();
            }
            else
            {
                // If the query fails during Browse, the input controls are reset so that no stale
                // bill stays on screen.
                if (this.OperationState == ZENLEREX.Win.Common.StaticVariable.OperationStatee.Browse) this.BillInputControlResume();
                // A failed query may return no DataSet at all. When it does return one, the error
                // text is read from the first row of its "Exception" table.
                if (ds != null) ZENLEREX.Win.Common.MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
		/// 数据保存
		/// </summary>
        private void SaveButtonOperation()
        {
            // Save stops quietly if BillDataValidity fails; that method is left to report the
            // problem itself.
            if (!this.BillDataValidity()) return;
            DataSet returnds;
            DataSet ds = this.GetBillData;
            // The state picks the server operation: Insert saves through Sf_SpecialRelease_Insert
            // and Update through Sf_SpecialRelease_Update. In any other state nothing is saved.
            switch (this.OperationState)
            {
                //新增状态保存
                case ZENLEREX.Win.Common.StaticVariable.OperationStatee.Insert:
                    // A successful save switches the form back to Browse. On failure the message
                    // is read from the first table of returnds, which is not looked up by the name
                    // "Exception" as it is elsewhere.
                    if (this.SaveOperation(this.ServerInsertOperationObjectCode, ds, out returnds)) this.OperationState = ZENLEREX.Win.Common.StaticVariable.OperationStatee.Browse; else ZENLEREX.Win.Common.MessageWindow.Show(returnds.Tables[0].Rows[0]["Message"].ToString(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                //修改状态保存
                case ZENLEREX.Win.Common.StaticVariable.OperationStatee.Update:
                    if (this.SaveOperation(this.ServerUpdateOperationObjectCode, ds, out returnds)) this.OperationState = ZENLEREX.Win.Common.StaticVariable.OperationStatee.Browse; else ZENLEREX.Win.Common.MessageWindow.Show(returnds.Tables[0].Rows[0]["Message"].ToString(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;

            }
        }
        /// <summary>
		/// 删除
		/// </summary>
        private void DelButtonOperation()
        {
            DataSet delds;
            // A ProveID of "0" means no bill is loaded, so there is nothing to delete.
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "0")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可删除的单据！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A checked bill cannot be deleted. The same Checker test is used as in ToolStateData.
            if (this.FindControl(this.CheckObjectCode).Text.Trim() != "" && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前单据已审核,不能删除！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (this.QueryCondition == null) return;
            // The user must confirm the delete. Answering No cancels it before the server is
            // called.
            if (ZENLEREX.Win.Common.MessageWindow.Show("是否删除当前单据？", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            if (this.DeleteOperation(this.ServerDelOperationObjectCode, out delds))
            {
                // After a successful delete the controls are cleared, and another bill is browsed
                // only if a query condition is still set.
                this.BillInputControlResume();
                if (this.QueryCondition != null) this.BrowseOperation();
            }
            else ZENLEREX.Win.Common.MessageWindow.Show(delds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

        }
        /// <summary>
		/// 修改
		/// </summary>
        private void UpdateButtonOperation()
        {
            // Update needs a loaded bill (ProveID not "0") that is not yet checked. Only then does
            // it switch the form into the Update state.
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "0")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (this.FindControl(this.CheckObjectCode).Text.Trim() != "" && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前单据已审核,不能修改！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                this.OperationState = ZENLEREX.Win.Common.StaticVariable.OperationStatee.Update;

        }
        /// <summary>
		/// 放弃
		/// </summary>
        private void QuitButtonOperation()
        {
            // Quit drops the edits: it returns to Browse, clears the controls, and reloads the
            // current bill from the server when a query condition exists.
            this.OperationState = ZENLEREX.Win.Common.StaticVariable.OperationStatee.Browse;
            this.BillInputControlResume();
            if (this.QueryCondition != null) this.BrowseOperation();
        }

        /// <summary>
		/// 审核
		/// </summary>
        private void CheckButtonOperation()
        {
            DataTable conditiondt;
            DataRow dr;
            DataSet returnds;
            // As in the other actions, a ProveID of "0" blocks the check before any server call is
            // made.
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "0")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The condition table is copied so that the two extra rows below do not change
            // QueryCondition itself. The table is expected to have Name and Value columns.
            conditiondt = this.QueryCondition.Copy();
            // Two name/value pairs are added for the server: the checker is the current user's
            // code, and CheckDate is StaticVariable.NewDateTime converted to a string. For
            // example, with two existing condition rows the server receives four.
            dr = conditiondt.NewRow();
            dr["Name"] = "Checker";
            dr["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
            conditiondt.Rows.Add(dr);
            dr = conditiondt.NewRow();
            dr["Name"] = "CheckDate";
            dr["Value"] = ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
            conditiondt.Rows.Add(dr);
            // On success the checker code, checker name and check date are written straight into
            // the controls without re-querying, and ToolStateData then flips the buttons to the
            // checked state.
            if (this.CheckOperation(this.ServerCheckOperationObjectCode, conditiondt, out returnds))
            {
                ((MyInputText)(this.FindControl(this.CheckObjectCode))).TextBoxText = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
                ((MyInputText)(this.FindControl("CheckerName"))).TextBoxText = ZENLEREX.Win.Common.StaticVariable.OperationUserName;
                ((MyInputText)(this.FindControl("CheckDate"))).TextBoxText = ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
                this.ToolStateData();
            }
            else ZENLEREX.Win.Common.MessageWindow.Show(returnds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
		/// 弃审
		/// </summary>
        private void AbandonCheckButtonOperation()
        {
            // Un-checking sends the query condition unchanged through CheckOperation, but to the
            // abandon-check operation.
            DataTable conditiondt;
            DataSet returnds;
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "0")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // On success the three check fields are cleared. ToolStateData then sees an empty
            // Checker and re-enables Check.
            conditiondt = this.QueryCondition.Copy();
            if (this.CheckOperation(this.ServerAbandonCheckOperationObjectCode, conditiondt, out returnds))
            {
                ((MyInputText)(this.FindControl(this.CheckObjectCode))).TextBoxText = "";
                ((MyInputText)(this.FindControl("CheckerName"))).TextBoxText = "";
                ((MyInputText)(this.FindControl("CheckDate"))).TextBoxText = "";
                this.ToolStateData();
            }
            else ZENLEREX.Win.Common.MessageWindow.Show(returnds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
		/// 复审
		/// </summary>
        private void ReexamineButtonOperation()
        {
            // Re-examination happens in a separate modal form. That form is given the bill's
            // ProveID together with the person name and special type name as shown on screen.
            ZENLEREX.Client.Sf.Sf_SpecialReexamine frmSp_ReexamineQuery = new Sf_SpecialReexamine();
            // ProveID is read here through CommonFunction.FindControl(this, ...) rather than the
            // form's own FindControl.
            frmSp_ReexamineQuery.QueryConditionCodeText = CommonFunction.FindControl(this, "ProveID").Text.ToString().Trim();
            frmSp_ReexamineQuery.sPersonName = this.FindControl("PersonName").Text.Trim();
            frmSp_ReexamineQuery.sSpecialTypeName = this.FindControl("SpecialTypeName").Text.Trim();
            // ShowDialog blocks until the dialog closes. The bill is then re-queried and the
            // toolbar recomputed, so that any change made in the dialog appears here.
            frmSp_ReexamineQuery.ShowDialog();
            BrowseOperation();
            ToolStateData();

        }
        /// <summary>
        /// 首页显示
        /// </summary>
        private void HeadRowButtonOperation()
        {
            // The bill is reloaded only when HeadPage reports success. The same applies to EndPage
            // below.
            if (this.HeadPage()) this.BrowseOperation();
        }
        /// <summary>
        /// 尾页显示
        /// </summary>
        private void EndRowButtonOperation()
        {
            if (this.EndPage()) this.BrowseOperation();
        }
        /// <summary>
		/// 上一页显示
		/// </summary>
        private void TopRowButtonOperation()
        {
            // If stepping back fails, for example on the first bill, the form falls back to
            // HeadPage and shows the first bill instead.
            if (this.TopPage()) this.BrowseOperation();
            else
                if (this.HeadPage()) this.BrowseOperation();
        }
        /// <summary>
		/// 下一页显示
		/// </summary>
        private void DownRowButtonOperation()
        {
            // If stepping forward fails, for example on the last bill, the form falls back to
            // EndPage and shows the last bill.
            if (this.DownPage()) this.BrowseOperation();
            else
                if (this.EndPage()) this.BrowseOperation();
        }
        /// <summary>
		/// 获得单据编号
		/// </summary>
        private void GetBillIdCodeOperation()
        {
            string IdCode;
            string Code;
            // The number is requested with the company ID, this bill type's BillIdNumberCode and
            // the MakeDate text. The empty string and false are passed as given.
            if (this.GetBillIdCode(ZENLEREX.Win.Common.StaticVariable.OperationCompanyID, this.BillIdNumberCode, this.FindControl("MakeDate").Text, "", false, out IdCode, out Code))
            {
                // The generated Code goes into the SpecialReleaseCode control and the IdCode into
                // the ProveID control, as named by BillCodeObjectCode and BillIDObjectCode. On
                // failure both controls are left unchanged.
                this.FindControl(this.BillCodeObjectCode).Text = Code;
                this.FindControl(this.BillIDObjectCode).Text = IdCode;
            }

        }

        /// <summary>
        /// Handler for OperationStateChange. ToolState runs first; in Insert a new bill number is
        /// fetched, and in Browse ToolStateData then narrows the check buttons that ToolState
        /// enabled.
        /// </summary>
        private void Sf_SpecialReleaseBill_OperationStateChange(object sender, EventArgs e)
        {
            ToolState();
            if (this.OperationState == ZENLEREX.Win.Common.StaticVariable.OperationStatee.Insert) this.GetBillIdCodeOperation();//获得单据号
            if (this.OperationState == ZENLEREX.Win.Common.StaticVariable.OperationStatee.Browse) this.ToolStateData();//工具条状态设置
        }

        private void toolBarBase_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Buttons without a Tag, such as the separators, do nothing.
            if (e.Button.Tag == null) return;
            // Every tagged button passes the permission check first. Buttons that
            // SecurityOperation does not list are allowed.
            if (!this.SecurityOperation(sender, e.Button.Tag.ToString())) return;
            switch (e.Button.Tag.ToString())
            {
                case "AddButton": //新增
                    this.OperationState = ZENLEREX.Win.Common.StaticVariable.OperationStatee.Insert;
                    break;
                case "UpdateButton": //修改
                    // Update first needs a non-empty SpecialReleaseCode. UpdateButtonOperation
                    // then also checks ProveID and the checked status.
                    if (this.FindControl("SpecialReleaseCode").Text.Trim() == "")
                    {
                        ZENLEREX.Win.Common.MessageWindow.Show("无可操作的单据！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    this.UpdateButtonOperation();
                    break;
                case "QuitButton": //放弃
                    this.QuitButtonOperation();
                    break;
                case "SaveButton": //保存
                    this.SaveButtonOperation();
                    break;
                case "DelButton": //删除
                    this.DelButtonOperation();
                    break;
                case "CheckButton": //审核
                    this.CheckButtonOperation();
                    break;
                case "AbandonCheckButton": //弃审
                    this.AbandonCheckButtonOperation();
                    break;
                case "ReexamineButton"://复审
                    this.ReexamineButtonOperation();
                    break;
                case "HeadRowButton": //首页
                    this.HeadRowButtonOperation();
                    break;
                case "EndRowButton": //尾页
                    this.EndRowButtonOperation();
                    break;
                case "TopRowButton": //上一页
                    this.TopRowButtonOperation();
                    break;
                case "DownRowButton": //下一页
                    this.DownRowButtonOperation();
                    break;
                case "SysHelpButton": //帮助
                    // Help is raised by sending an F1 keystroke.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton": //退出
                    this.Close();
                    break;
                // No QuoteButton is added to the toolbar in InitializeComponent, so this case
                // matches no button defined there.
                case "QuoteButton":
                    break;
                    
            }
        }

        private void Sf_SpecialReleaseBill_Load(object sender, EventArgs e)
        {
            this.ToolState();//工具栏状态设置
            // In Browse, or when the form opens on a copied bill, the current bill is loaded. Copy
            // is reset afterwards, so later browses update the check buttons again.
            if (this.OperationState == ZENLEREX.Win.Common.StaticVariable.OperationStatee.Browse || this.Copy)
            {
                this.BrowseOperation();
                this.Copy = false;
            }
        }

        private void Sf_SpecialReleaseBill_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    // Each shortcut works only while the matching toolbar button is enabled, so
                    // ToolState and ToolStateData gate the keys as well as the buttons.
                    if (this.AddButton.Enabled)
                    {
                        // F5 and F3 run the same permission check as the toolbar. F6 and the Ctrl
                        // navigation keys go straight to their operations.
                        if (!this.SecurityOperation(sender, this.AddButton.Tag.ToString())) return;
                        this.OperationState = ZENLEREX.Win.Common.StaticVariable.OperationStatee.Insert;
                    };
                    break;
                case Keys.F3:
                    if (this.UpdateButton.Enabled)
                    {
                        if (!this.SecurityOperation(sender, this.UpdateButton.Tag.ToString())) return;
                        // F3 repeats the empty-SpecialReleaseCode check made by the toolbar's
                        // Update case.
                        if (this.FindControl("SpecialReleaseCode").Text.Trim() == "")
                        {
                            ZENLEREX.Win.Common.MessageWindow.Show("无可操作的单据！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                        this.UpdateButtonOperation();
                    }; break;
                case Keys.F6:
                    if (this.SaveButton.Enabled) this.SaveButtonOperation(); break;
                case Keys.PageDown:
                    // The navigation keys act only while Ctrl is held. For example, Ctrl+PageDown
                    // runs DownRowButtonOperation, but PageDown alone does nothing.
                    if ((ModifierKeys & Keys.Control) == Keys.Control && this.DownRowButton.Enabled) this.DownRowButtonOperation(); break;
                case Keys.PageUp:
                    if ((ModifierKeys & Keys.Control) == Keys.Control && this.TopRowButton.Enabled) this.TopRowButtonOperation(); break;
                case Keys.Home:
                    if ((ModifierKeys & Keys.Control) == Keys.Control && this.HeadRowButton.Enabled) this.HeadRowButtonOperation(); break;
                case Keys.End:
                    if ((ModifierKeys & Keys.Control) == Keys.Control && this.EndRowButton.Enabled) this.EndRowButtonOperation(); break;
                case Keys.F4:
                    break;
            }
        }

        /// <summary>
        /// Returns whether the current user may perform the action named by the button tag. Add,
        /// Update and Delete need the edit right; Check and AbandonCheck need the check right.
        /// </summary>
        private bool SecurityOperation(object sender, string KeyString)
        {
            // An empty or whitespace-only tag is always allowed.
            if (KeyString.Trim() == "") return true;
            string sEdit = "Sf_SpecialReleaseBill_Edit";
            string sCheck = "Sf_SpecialReleaseBill_Check";
            switch (KeyString)
            {
                case "AddButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sEdit);
                case "UpdateButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sEdit);
                case "DelButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sEdit);
                case "CheckButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sCheck);
                case "AbandonCheckButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sCheck);
                // Re-examination, navigation, save, quit, help and exit need no right here.
                default:
                    return true;
            }
        }
        // 初始化文本框

        private void InitNumberContronl()
        {
            // Sets the begin and end hour and minute fields to the current local hour and minute,
            // as unpadded numbers (for example 9 and 5 at 09:05).
            this.FindControl("HourBegin").Text = DateTime.Now.Hour.ToString();
            this.FindControl("MinuteBegin").Text = DateTime.Now.Minute.ToString();
            this.FindControl("HourEnd").Text = DateTime.Now.Hour.ToString();
            this.FindControl("MinuteEnd").Text = DateTime.Now.Minute.ToString();
        }
    }
}
