/*
 * Provides an edit form for one material record on top of FrmCommonlyInput, which supplies the
 * operation state, the query condition and the generic get-data and browse-data helpers. On load,
 * it wires three buttons that open the grade, package and unit forms. For state 1, state 2 or a
 * copy, it then reloads the record from the server, and afterwards it syncs the fields that depend
 * on three check boxes. Saving runs the base validity check, then SaveJudge's cross-field rules,
 * then sends an insert or update request chosen by the state, and on success re-queries so the
 * caller's list gets the saved row. Server calls go through
 * StaticVariable.sZENLEREXWebService.Execute, and failures are shown from the first row of the
 * reply's Exception table.
 */
namespace ZENLEREX.Client.Kf
{
    #region using

    using System;
    using System.Data;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using Crownwood.Magic.Common;
    using Crownwood.Magic.Common.Collections;
    using Crownwood.Magic.Controls;
    using ZENLEREX.Win.UserControl;
    using ZENLEREX.Win.Frm;
    using ZENLEREX.Win.Common;
    using TabControl = Crownwood.Magic.Controls.TabControl;

    #endregion

    /// <summary>
    /// Gy_MaterialEdit 的摘要说明。
    /// </summary>
    public class Gy_MaterialEdit : FrmCommonlyInput 
    {
        /// <summary>
        /// 必要的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Gy_MaterialEdit 的构造函数
        /// </summary>
        public Gy_MaterialEdit()
        {
            // Sets the insert, update and query object codes and the MaterialCode query condition
            // field, which the save and browse paths below read back through the base properties.
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on explicit disposal, but the base call runs
            // on both paths so the inherited form still cleans up.
            if( disposing )
            {
                if (components != null) components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 代码

        #region Windows Form Designer Generated Code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.CancelOperationButton.Location = new System.Drawing.Point(303, 14);
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.CancelOperationButton.Click += new EventHandler(this.CancelOperationButton_Click);
            this.SaveButton.Location = new System.Drawing.Point(221, 14);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(410, 271);
            this.InputControlsStylesCode = "Gy_MaterialEdit";
            this.Name = "Gy_MaterialEdit";
            this.QueryConditionObjectCode = "MaterialCode";
            this.ServerInsertOperationObjectCode = "Gy_Material_Insert";
            this.ServerQueryOperationObjectCode = "Gy_Material_QueryOne";
            this.ServerUpdateOperationObjectCode = "Gy_Material_Update";
            this.Text = "FrmCommonlyInput---新增";
            this.OperationStateChange += new System.EventHandler(this.Gy_MaterialEdit_OperationStateChange);
            this.Load += new System.EventHandler(this.Gy_MaterialEdit_Load);
        }

        /// <summary>
        ///保存
        /// </summary>
        /// <returns></returns>
        private bool SaveOperation()
        {
            // Base validation runs first, so the material-specific rules in SaveJudge only see
            // input that already passed the generic checks.
            if (!base.CommonlyInputDataValidity())
                return false;

            bool _isOperationSuccessed = false;

            DataSet _accessInDataSet = null;
            DataSet _accessOutDataSet = null;

            if (!SaveJudge())
                return false;

            // State 0 builds an insert request and state 1 builds an update request;
            // CommonlyInputGetData copies the form's field values into the request set created for
            // that object code.
            if (base.OperationState == 0)
            {
                _accessInDataSet = new AccessDataSet().CreatInDataSet(base.ServerInsertOperationObjectCode);
                base.CommonlyInputGetData(_accessInDataSet);
            }

            if (base.OperationState == 1)
            {
                _accessInDataSet = new AccessDataSet().CreatInDataSet(base.ServerUpdateOperationObjectCode);
                base.CommonlyInputGetData(_accessInDataSet);
            }

            // On success the out set is not read; on failure, the first row of its Exception table
            // supplies the text shown to the user.
            if (StaticVariable.sZENLEREXWebService.Execute(_accessInDataSet, ref _accessOutDataSet))
            {
                // The list data is refreshed only when the caller handed one in. The query
                // condition is rebuilt from the current fields first, so the re-query fetches the
                // row just saved, and the reply's main table is passed to UpdateQueryData.
                if (base.QueryData != null)
                {
                    base.UpdateQueryCondition();

                    DataSet _queryDataSet;

                    if (this.QueryOperation(base.ServerQueryOperationObjectCode, out _queryDataSet))
                        base.UpdateQueryData(_queryDataSet.Tables[base.MainTableName]);
                }

                // The result is true even if the re-query above fails, since the save itself
                // already succeeded.
                _isOperationSuccessed = true;

                MessageWindow.Show("保存完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageWindow.Show(_accessOutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);


            return _isOperationSuccessed;
        }

        /// <summary>
        /// 查询操作
        /// </summary>
        private bool BrowseOperation()
        {
            DataSet _queryDataSet;

            // QueryOperation already reports server errors itself, so a failed call just returns
            // false here.
            if (this.QueryOperation(base.ServerQueryOperationObjectCode, out _queryDataSet))
            {
                // An empty main table means no record matches the current query condition on the
                // server; Load then turns IsAllowOperation off.
                if (_queryDataSet.Tables[base.MainTableName].Rows.Count == 0)
                {
                    MessageWindow.Show("当前记录已被删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    return false;
                }

                // Hands the whole reply set to the base, which fills the input controls from it.
                base.CommonlyInputBrowseData(_queryDataSet);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 服务器查询操作
        /// </summary>
        private bool QueryOperation(string ObjectCode, out DataSet OutDataSet)
        {
            // A ref argument must be definitely assigned, so the out parameter is cleared before
            // Execute fills it.
            OutDataSet = null;
            DataSet _inDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
            // The form's single QueryCondition table is attached to a fresh request set on each
            // call.
            _inDataSet.Tables.Add(this.QueryCondition);

            if (StaticVariable.sZENLEREXWebService.Execute(_inDataSet, ref OutDataSet))
            {
                // A DataTable can belong to only one DataSet, so the condition table is detached
                // before disposal on both paths, letting the next call add it again. Removing it
                // by name expects the table to be called QueryCondition.
                _inDataSet.Tables.Remove("QueryCondition");
                _inDataSet.Dispose();

                return true;
            }
            else
            {
                _inDataSet.Tables.Remove("QueryCondition");
                _inDataSet.Dispose();

                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                return false;
            }
        }
        #endregion

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void Gy_MaterialEdit_Load(object sender, System.EventArgs e)
        {
            #region 自定义

            // Each dialog button is looked up by name, hooked to its handler and brought to the
            // front so it sits above any overlapping controls.
            Button mGradeButton = (Button)FindControl("GradeButton");
            mGradeButton.Click += new EventHandler(this._GradeButton_Click);
            mGradeButton.BringToFront();

            Button mPackageButton = (Button)FindControl("PackageButton");
            mPackageButton.Click += new EventHandler(this._PackageButton_Click);
            mPackageButton.BringToFront();

            Button mUnitButton = (Button)FindControl("UnitButton");
            mUnitButton.Click += new EventHandler(this._UnitButton_Click);
            mUnitButton.BringToFront();

            // State 1, state 2 and copies need the stored record; if it can't be loaded, the base
            // is told to disallow further operation.
            if (base.OperationState == 1 || base.OperationState == 2 || base.Copy)
            {
                if (this.BrowseOperation() == false)
                    base.IsAllowOperation = false;
            }

            // The check-box handlers are called once with null arguments after the record is
            // loaded. This makes the dependent fields match the loaded check states before the
            // user clicks anything; the handlers don't read their arguments.
            InputCheckBox DiffCheckBox = (InputCheckBox)FindControl("DiffFlag");
            DiffCheckBox.Click += new EventHandler(this._InputCheckBoxButtonDiff_Click);
            this._InputCheckBoxButtonDiff_Click(null, null);

            InputCheckBox ChargeCheckBox = (InputCheckBox)FindControl("IsCharge");
            ChargeCheckBox.Click += new EventHandler(this._InputCheckBoxButtonCharge_Click);
            this._InputCheckBoxButtonCharge_Click(null, null);

            InputCheckBox PonderationCheckBox = (InputCheckBox)FindControl("IsPonderation");
            PonderationCheckBox.Click += new EventHandler(this._InputCheckBoxButtonPonderation_Click);
            this._InputCheckBoxButtonPonderation_Click(null, null);
            #endregion
        }

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            // After a successful save in state 0, the form stays open and the state is assigned 0
            // again through the base property, ready for another entry. In other states the form
            // closes. A failed save leaves the form as it is.
            if (this.SaveOperation())
            {
                if (base.OperationState == 0)
                {
                    base.OperationState = 0;
                }
                else
                {
                    base.Close();
                }
            }
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        private void CancelOperationButton_Click(object sender, System.EventArgs e)
        {
            // Closes without saving, so nothing entered here is sent to the server.
            this.Close();
        }

        /// <summary>
        /// 操作状态改变事件
        /// </summary>
        private void Gy_MaterialEdit_OperationStateChange(object sender, System.EventArgs e)
        {
            // This handler only turns Save off in state 2 and never turns it back on.
            if (base.OperationState == 2)
                this.SaveButton.Enabled = false;
        }

        /// <summary>
        /// 质量等级窗体跳转
        /// </summary>
        private void _GradeButton_Click(object sender, System.EventArgs e)
        {
            // The child form receives the current state, plus this material's trimmed code, name,
            // model, primary unit code and primary unit name as its query condition. It opens
            // modally, so this form waits until it closes.
            Gy_MaterialGrade Gy_MaterialGrade = new Gy_MaterialGrade();
            Gy_MaterialGrade.OperationState = base.OperationState;
            Gy_MaterialGrade.QueryConditionCodeText = CommonFunction.FindControl(this, "MaterialCode").Text.ToString().Trim();
            Gy_MaterialGrade.QueryConditionNameText = CommonFunction.FindControl(this, "MaterialName").Text.ToString().Trim();
            Gy_MaterialGrade.QueryConditionContent1 = CommonFunction.FindControl(this, "Model").Text.ToString().Trim();
            Gy_MaterialGrade.QueryConditionContent2 = CommonFunction.FindControl(this, "PrimaryUnitCode").Text.ToString().Trim();
            Gy_MaterialGrade.QueryConditionContent3 = CommonFunction.FindControl(this, "PrimaryUnitName").Text.ToString().Trim();
            Gy_MaterialGrade.ShowDialog();
        }

        /// <summary>
        /// 包装物窗体跳转
        /// </summary>
        private void _PackageButton_Click(object sender, System.EventArgs e)
        {
            // Same hand-off as the grade form, here for the package form.
            Gy_MaterialPackage Gy_MaterialPackage = new Gy_MaterialPackage();
            Gy_MaterialPackage.OperationState = base.OperationState;
            Gy_MaterialPackage.QueryConditionCodeText = CommonFunction.FindControl(this, "MaterialCode").Text.ToString().Trim();
            Gy_MaterialPackage.QueryConditionNameText = CommonFunction.FindControl(this, "MaterialName").Text.ToString().Trim();
            Gy_MaterialPackage.QueryConditionContent1 = CommonFunction.FindControl(this, "Model").Text.ToString().Trim();
            Gy_MaterialPackage.QueryConditionContent2 = CommonFunction.FindControl(this, "PrimaryUnitCode").Text.ToString().Trim();
            Gy_MaterialPackage.QueryConditionContent3 = CommonFunction.FindControl(this, "PrimaryUnitName").Text.ToString().Trim();
            Gy_MaterialPackage.ShowDialog();
        }

        /// <summary>
        /// 辅助单位窗体跳转
        /// </summary>
        private void _UnitButton_Click(object sender, System.EventArgs e)
        {
            // Same hand-off as the grade form, here for the unit form.
            Gy_MaterialUnit Gy_MaterialUnit = new Gy_MaterialUnit();
            Gy_MaterialUnit.OperationState = base.OperationState;
            Gy_MaterialUnit.QueryConditionCodeText = CommonFunction.FindControl(this, "MaterialCode").Text.ToString().Trim();
            Gy_MaterialUnit.QueryConditionNameText = CommonFunction.FindControl(this, "MaterialName").Text.ToString().Trim();
            Gy_MaterialUnit.QueryConditionContent1 = CommonFunction.FindControl(this, "Model").Text.ToString().Trim();
            Gy_MaterialUnit.QueryConditionContent2 = CommonFunction.FindControl(this, "PrimaryUnitCode").Text.ToString().Trim();
            Gy_MaterialUnit.QueryConditionContent3 = CommonFunction.FindControl(this, "PrimaryUnitName").Text.ToString().Trim();
            Gy_MaterialUnit.ShowDialog();
        }

        /// <summary>
        /// 物料属性费用,费用类型不可用
        /// </summary>
        private void _InputCheckBoxButtonCharge_Click(object sender, System.EventArgs e)
        {
            // In state 2, where Save is disabled, the handler does nothing, so the fields keep
            // their loaded values and enabled state.
            if (this.OperationState != 2)
            {
                // Unchecking IsCharge disables ChargeSort and clears its text so no stale charge
                // type stays behind. Checking it only re-enables the combo and leaves the choice
                // to the user.
                if (((InputCheckBox)FindControl("IsCharge")).Checked == false)
                {
                    ((InputComboBox)FindControl("ChargeSort")).Enabled = false;
                    ((InputComboBox)FindControl("ChargeSort")).Text = null;
                }
                else
                {
                    ((InputComboBox)FindControl("ChargeSort")).Enabled = true;
                }
            }
        }

        /// <summary>
        /// 差异率按分类计算,差异分类不可用
        /// </summary>
        private void _InputCheckBoxButtonDiff_Click(object sender, System.EventArgs e)
        {
            // Skipped in state 2 for the same reason as the charge handler.
            if (this.OperationState != 2)
            {
                // An unchecked DiffFlag makes DiffSortCode read-only and clears both the code and
                // its name; checking it makes the code editable again without filling it.
                if (((InputCheckBox)FindControl("DiffFlag")).Checked == false)
                {
                    ((MyInputText)FindControl("DiffSortCode")).ReadOnly = true;
                    ((MyInputText)FindControl("DiffSortCode")).TextBoxText = null;
                    ((MyInputText)FindControl("DiffSortName")).TextBoxText = null;
                }
                else
                {
                    ((MyInputText)FindControl("DiffSortCode")).ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// 物料过磅管理,换算率可用
        /// </summary>
        private void _InputCheckBoxButtonPonderation_Click(object sender, System.EventArgs e)
        {
            if (this.OperationState != 2)
            {
                // An unchecked IsPonderation makes the rate read-only and clears it.
                if (((InputCheckBox)FindControl("IsPonderation")).Checked == false)
                {
                    ((MyInputText)FindControl("PonderationRate")).ReadOnly = true;
                    ((MyInputText)FindControl("PonderationRate")).TextBoxText = null;
                }
                else
                {
                    ((MyInputText)FindControl("PonderationRate")).ReadOnly = false;
                    // When the box is checked, a rate that is null, empty, "null" or "0" is
                    // replaced by the default 1000. For example, "0" becomes "1000", while an
                    // existing "25" is kept.
                    if (FindControl("PonderationRate").Text == null || FindControl("PonderationRate").Text == "null" || FindControl("PonderationRate").Text == "0" || FindControl("PonderationRate").Text == "")
                    {
                        ((MyInputText)FindControl("PonderationRate")).TextBoxText = "1000";
                    }
                }
            }
        }

        /// <summary>
        /// 判断
        /// </summary>
        /// <returns></returns>
        private bool SaveJudge()
        {
            //物料差异率按分类计算,差异分类为空
            if (((InputCheckBox)FindControl("DiffFlag")).Checked == true)
            {
                // An unset code reads as an empty text.
                if (((MyInputText)FindControl("DiffSortCode")).TextBoxText.ToString().Trim() == "")
                {
                    // Each failing rule shows its message, switches SSTab to the page holding the
                    // field and focuses that field. Rules are checked in order and the first
                    // failure returns, so only one message appears per save attempt.
                    MessageWindow.Show("物料差异率按分类计算时,差异分类不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    TabControl SSTab = (TabControl)FindControl("SSTab");
                    SSTab.SelectedIndex = 1;
                    FindControl("DiffSortCode").Focus();
                    return false;
                }
            }

            //物料属性为费用时,费用分类不能为空
            if (((InputCheckBox)FindControl("IsCharge")).Checked == true)
            {
                // A missing charge type is detected by the value's text being "null"; any other
                // text, including an empty one, passes this check.
                if (((InputComboBox)FindControl("ChargeSort")).Value.ToString().Trim() == "null")
                {
                    MessageWindow.Show("物料属性为费用时,费用分类不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    TabControl SSTab = (TabControl)FindControl("SSTab");
                    SSTab.SelectedIndex = 0;
                    FindControl("ChargeSort").Focus();
                    return false;
                }
            }

            //是否主计划类物料不可选择本身为物料主计划类物料
            string _MaterialCode = ((MyInputText)FindControl("MaterialCode")).TextBoxText.ToString();
            string _PlanSortMaterialCode = ((MyInputText)FindControl("PlanSortMaterialCode")).TextBoxText.ToString();
            // A material can't name itself as its plan-sort material. The comparison is exact and
            // untrimmed, so "A01" against "A01" is rejected while "A01 " against "A01" is not.
            if (_MaterialCode == _PlanSortMaterialCode)
            {
                MessageWindow.Show("计划类物料不可以选择本身！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                TabControl SSTab = (TabControl)FindControl("SSTab");
                SSTab.SelectedIndex = 1;
                FindControl("PlanSortMaterialCode").Focus();
                return false;
            }

            //物料属性至少选择一个
            string _IsPurchase = ((InputCheckBox)FindControl("IsPurchase")).Checked.ToString();
            string _IsProduct = ((InputCheckBox)FindControl("IsProduct")).Checked.ToString();
            string _IsSale = ((InputCheckBox)FindControl("IsSale")).Checked.ToString();
            string _IsCharge = ((InputCheckBox)FindControl("IsCharge")).Checked.ToString();
            string _IsSpare = ((InputCheckBox)FindControl("IsSpare")).Checked.ToString();
            string _IsPlanSort = ((InputCheckBox)FindControl("IsPlanSort")).Checked.ToString();
            string _IsLaborInsurance = ((InputCheckBox)FindControl("IsLaborInsurance")).Checked.ToString();
            string _IsLube = ((InputCheckBox)FindControl("IsLube")).Checked.ToString();
            if (_IsPurchase == "False" && _IsProduct == "False" && _IsSale == "False" && _IsCharge == "False" && _IsSpare == "False" && _IsPlanSort == "False" &&
                _IsLaborInsurance == "False" && _IsLube == "False")
            {
                MessageWindow.Show("物料属性至少选择一个！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                TabControl SSTab = (TabControl)FindControl("SSTab");
                SSTab.SelectedIndex = 0;
                FindControl("IsPurchase").Focus();
                return false;
            }

            //物料过磅管理时,换算率不能为空
            if (((InputCheckBox)FindControl("IsPonderation")).Checked == true)
            {
                // Mirrors the default set by the IsPonderation handler: a missing control, empty
                // text, "null" or "0" all count as no rate. A user who clears the defaulted 1000
                // is stopped here.
                if (FindControl("PonderationRate") == null || FindControl("PonderationRate").Text == "null" || FindControl("PonderationRate").Text == "" || FindControl("PonderationRate").Text == "0")
                {
                    MessageWindow.Show("物料过磅管理时,换算率不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    TabControl SSTab = (TabControl)FindControl("SSTab");
                    SSTab.SelectedIndex = 1;
                    FindControl("PonderationRate").Focus();
                    return false;
                }
            }

            // Reached only after every rule above has passed.
            return true;
        }
        #endregion
    }
}
